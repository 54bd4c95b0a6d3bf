/*
 * Drives a name tag that follows a dungeon troop on screen. SetDunTroopsObj must be called first:
 * it stores the troop and the main camera, shows the rank flag, and starts the HP bar. Set_Name
 * and Update_Position depend on that stored troop and camera. The HP bar is refreshed by a
 * coroutine that polls the troop every 0.3 seconds until it reaches state 3.
 */
using UnityEngine;
using LanvoTra;
using LanvoTra.PlayerData;
using System.Collections;

/// <summary>
/// 기초 이름표 
/// </summary>
public class CSG1_15 : MonoBehaviour
{
    /// <summary>
    /// These are the variable keys passed to the troop's GetVarValue to read its account ID, NPC
    /// ID, unit type, current HP and state.
    /// </summary>
    private const long KEY_TROOPS_AID = 16304L;
    private const long KEY_NPC_ID = 16305L;
    private const long KEY_UNIT_TYPE = 16307L;
    private const long KEY_CUR_HP = 16309L;
    private const long KEY_STATE = 16311L;

    private UILabel _lbl;
    private UIRoot _root;

    private Camera _camera;
    private GameObject _flagObj;
    private UISprite _bgSprite;
    private UISlider _hpSlider; 

    private DunTroopsObject _dunTroopsObj;


    void Awake()
    {
        _root = TSingleton<CS2DAssetManager>.Instance.UIMainRoot.GetComponent<UIRoot>();
        _lbl = GetComponent<UILabel>();

        // The flag child may be absent here, but _bgSprite is found under the same flag path.
        // SetRank stops when _bgSprite is null, so it only touches _flagObj when the flag was
        // found.
        Transform flagObjTransform = UtilHelper.Find<Transform>(transform, "g1_15_0_Flag");
        if (flagObjTransform)
        {
            _flagObj = flagObjTransform.gameObject;
        }

        _bgSprite = UtilHelper.Find<UISprite>(transform, "g1_15_0_Flag/g1_15_0_1_BG");
        _hpSlider = UtilHelper.Find<UISlider>(transform, "g1_15_1_HP");

    }

    void OnDestroy()
    {
        _bgSprite = null;
        _flagObj = null;
        _lbl = null;
        _root = null;
        _camera = null;
        StopCoroutine("UpdateHP");

    }

    public void SetDunTroopsObj(DunTroopsObject obj)
    {
        // The camera is captured here rather than in Awake, so Update_Position does nothing until
        // this method has run.
        _camera = TSingleton<CSCameraManager>.Instance._MainCamera;
        _dunTroopsObj = obj;
        SetRank();
        SetHP(); 
    }

    /// <summary>
    /// 적군에게 깃발을 표시함 
    /// </summary>
    private void SetRank()
    {
        if (_bgSprite == null) return;
        if (_dunTroopsObj == null) return;

        DUNGEON_TYPE dt = DungeonManager.Instance.GetCurDungeonType();

        // 현재 던전이 명예의 전당이 아닐 경우 이하 로직을 진행하지 않음. 
        if (dt != DUNGEON_TYPE.PVP && dt != DUNGEON_TYPE.BATTLE1) return;
        
        // Only PVP and BATTLE1 reach this point. Player units take the player's last max power,
        // and NPC units take it from the TroopsPosition table. Any other unit type keeps power at
        // 0, which hides the flag.
        long unitType = _dunTroopsObj.GetVarValue(KEY_UNIT_TYPE);

        long power = 0;
        
        if (unitType == (long)DUNTROOPS_TYPE.PLAYER_UNIT) // 일반 전투
        {
            long aid = _dunTroopsObj.GetVarValue(KEY_TROOPS_AID); 
            power = CSPlayer.Instance.GetLastMaxPower(aid); 
        }
        else if (unitType == (long)DUNTROOPS_TYPE.NPC_UNIT) // 베네마보 
        {
            long npcID = _dunTroopsObj.GetVarValue(KEY_NPC_ID); 
            power = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_POWER", npcID);
        }
        
        // 값이 있는 경우 (MaxPower가 0일 이하일 수 없음, 초기값 예외 처리를 위해 넣은 로직)
        if (power > 0)
        {
            _flagObj.SetActive(true);

            string rank = string.Empty; 
            // The rank sprite name doubles as the animation prefix, so the animation plays sprites
            // whose names start with the rank and an underscore, at 5 frames per second.
            rank = TSingleton<CSUtilManager>.Instance.GetPowerSpriteName(power); 
            TSingleton<CSUtilManager>.Instance.SetUISprite(_bgSprite.gameObject, rank); 

            UISpriteAnimation ani = _bgSprite.GetComponent<UISpriteAnimation>();
            if (ani) { 
                ani.namePrefix = rank + "_"; 
                ani.framesPerSecond = 5; 
                ani.Play(); 
            }
        }
        else
        {
            _flagObj.SetActive(false); 
        }
    }

    public void Set_Name(SelectType type, Vector3 pos, string name)
    {
        // 0: Normal Troops
        // 1: Npc Troops 
        long dununitType = _dunTroopsObj.GetVarValue(KEY_UNIT_TYPE);

        // Player units are colored by the relation passed in, and NPC units always use the NPC
        // color. A unit type matching neither keeps its current color but still gets the new text.
        if (dununitType == (long)DUNTROOPS_TYPE.PLAYER_UNIT)
        {
            switch (type)
            {
                case SelectType.HIMSELF:
                    _lbl.color = CSReadOnly.COLOR_RGBA_SKYBLUE_BRIGHT;
                    break;

                case SelectType.MYTEAM:
                    _lbl.color = CSReadOnly.COLOR_RGBA_GREEN_BRIGHT;
                    break;

                case SelectType.ANOTHER:
                    Color newCol;
                    ColorUtility.TryParseHtmlString("#" + CSReadOnly.COLOR_HEX_DUN_ENEMY_NAME, out newCol);
                    _lbl.color = newCol;
                    break;
            }
        }
        else if (dununitType == (long)DUNTROOPS_TYPE.NPC_UNIT)
        {
            Color newCol;
            ColorUtility.TryParseHtmlString("#" + CSReadOnly.COLOR_HEX_DUN_NPC_NAME, out newCol);
            _lbl.color = newCol;
        }
   
        _lbl.text = name;
    }

    /// <summary>
    /// 월드 좌표를 UI 좌표로 변환하여 위치를 갱신함 
    /// </summary>
    /// <param name="pos"></param>
    public void Update_Position(Vector3 pos)
    {
        if (_root != null && _camera != null)
        {
            // Converts the world position through the UI root and the main camera into this tag's
            // local position.
            this.transform.localPosition = TSingleton<CSUtilManager>.Instance.GetWorldToScreenPosition(_root, _camera, pos);
        }
    }

    /// <summary>
    /// HP를 표시함 
    /// </summary>
    private void SetHP()
    {
        // The bar starts hidden and stays hidden outside PVP, BATTLE1 and DEFENCE.
        _hpSlider.gameObject.SetActive(false);

        DUNGEON_TYPE dt = DungeonManager.Instance.GetCurDungeonType();
        if (dt != DUNGEON_TYPE.PVP && dt != DUNGEON_TYPE.BATTLE1 && dt != DUNGEON_TYPE.DEFENCE) return;
        // == end of 처리 필요 없음 


        long state = _dunTroopsObj.GetVarValue(KEY_STATE);

        // 퇴장 상태 
        if (state == 3)
        {
            _hpSlider.gameObject.SetActive(false);
        }
        else
        {
            _hpSlider.gameObject.SetActive(true);

            // Stopping the coroutine by name before starting it keeps only one polling loop
            // running when a troop is assigned again.
            StopCoroutine("UpdateHP");
            StartCoroutine("UpdateHP");
        }
    }

    /// <summary>
    /// 수치에 따른 연출 
    /// 처음에 0을 유지하다가 hp갱신 
    /// </summary>
    /// <returns></returns>
    IEnumerator UpdateHP()
    {
        if (_dunTroopsObj == null) yield break;

        // The slider is reset to 0, but the first loop pass sets it from the current HP before any
        // wait.
        _hpSlider.value = 0;
        long hp = _dunTroopsObj.GetVarValue(KEY_CUR_HP);
        WaitForSeconds waitSeconds = new WaitForSeconds(0.3f); 
        // 퇴장 상태가 될 때까지 반복 
        while(_dunTroopsObj != null)
        {
            long state = _dunTroopsObj.GetVarValue(KEY_STATE);
            // 퇴장 상태 
            if(state == 3)
            {
                _hpSlider.value = 0; 
                _hpSlider.gameObject.SetActive(false);  
                break; 
            }

            hp = _dunTroopsObj.GetVarValue(KEY_CUR_HP);
            // HP is divided by 100 for the slider, so an HP of 45 shows as 0.45.
            _hpSlider.value = ((float)hp) / 100.0f;

            yield return waitSeconds; 
        }

        yield return null; 
    }


}
