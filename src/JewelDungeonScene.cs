/*
 * Runs a jewel dungeon scene: Enter plays music, loads a 3D map, points the main camera's view,
 * builds attack and defend team objects for the current dungeon, and opens the "g46_4" top bar.
 * Two flags on DungeonManager, IsRewardAct and IsOpenReviveUI, are each used up on entry: the
 * matching popup opens and the flag goes back to false. A coroutine refreshes the teams once per
 * second until Reset clears _isUpdate and stops it by name. Reset also destroys clones for "g1_15"
 * and "g46_11", and clears dungeon, agit and jewel state only when the current scene is LOBBY or
 * JEWELNATION.
 */
using System.Collections;
using UnityEngine;
using LanvoTra;
using LanvoTra.PlayerData;

public class JewelDungeonScene : BaseScene
{

    public JewelDungeonScene()
    {
    }

    //배경 이미지 로딩
    public override void Caching()
    {
        base.Caching();
    }

    //이벤트 등록
    protected override void Register()
    {
    }

    public override void Enter()
    {
        base.Enter();

        //사운드 재생?
        TSingleton<CSSoundManager>.Instance.OnPlaySoundBGDirectly("External/Sound/BGMHime/M17");

        //3d map Load
        GameObject house = TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>("External/3DMap_ForScenes/JewelDungeon/JewelDungeon01");
        // On a failed map load only a debug log is written; setup goes on without the map.
        if (house == null)
        {
            if (CSUtils.IsDebug())
                Debug.Log("MapLoad Failed guild");

        } //if

        // 카메라 설정
        GameObject cameraGO = GameObject.FindWithTag("MainCamera");
        // A missing MainCamera tag or CSInputCamera component leaves the view rect unchanged.
        if (cameraGO != null)
        {
            CSInputCamera cameraController = cameraGO.GetComponent<CSInputCamera>();
            if (cameraController != null)
            {
                cameraController.SetRect_View(2);
            }
        }

        // login user sprite 
        LanvoTra.PlayerData.Dungeon curDun = DungeonManager.Instance.GetDungeon(CSPlayer.Instance.CurDunID);
        // Teams are built only when CurDunID resolves to a dungeon, both with that dungeon's mode.
        if (curDun != null)
        {
            DUNGEON_TYPE type = curDun.GetMode();
            DunTeam fTeam = curDun.GetDunTeam(DungeonTeamType.ATTACK_TEAM);
            fTeam.MakeDungeonTeamObject(type);

            DunTeam sTeam = curDun.GetDunTeam(DungeonTeamType.DEFEND_TEAM);
            sTeam.MakeDungeonTeamObject(type);
        }

        // update sprite 
        _isUpdate = true;
        // Started by name so Reset's StopCoroutine("IEnum_Update_Sprite") can stop it.
        StartCoroutine("IEnum_Update_Sprite");

         //던전 상단바UI
        TSingleton<UIPrefabManager>.Instance.UIOpen("g46_4");

        //던전을 클리어하고 돌아왔을 때 보상 팝업 
        if (DungeonManager.Instance.IsRewardAct)
        {
            // IsRewardAct is cleared right after the popup opens, so entering again won't show the
            // reward popup a second time.
            CSS5_1 ui = (CSS5_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s5_1");
            ui.InitUI();

            //필요없으므로 
            DungeonManager.Instance.IsRewardAct = false;
        }//if

        //던전 결과를 보고 죽었을 경우 부활 때문에 돌아왔을 때
        if(DungeonManager.Instance.IsOpenReviveUI)
        {
            // Each flag is checked separately, so the reward popup and the revive UI can both open
            // on the same entry.
            TSingleton<UIPrefabManager>.Instance.UIOpen("g46_9");
            DungeonManager.Instance.IsOpenReviveUI = false;
        }//if

    }

    /// <summary>
    /// 카메라 설정
    /// </summary>
    protected override void InitCamera()
    {
        base.InitCamera();

        GameObject camera = GameObject.FindWithTag("MainCamera");
        if (camera != null)
        {
            CSInputCamera inputCamera = camera.GetComponent<CSInputCamera>();
            TSingleton<CSCameraManager>.Instance.SetInputCamera(inputCamera);
            TSingleton<CSCameraManager>.Instance.Set_3DImage();
        } //if 
    }


    public override void UpdateScene()
    {

    }


    public override void Exit()
    {
        base.Exit();
    }

    public override void Reset()
    {
        // Clearing the flag before StopCoroutine means the loop would also end at its next check.
        _isUpdate = false;
        base.StopCoroutine("IEnum_Update_Sprite");

        CSManagedSpriteMgr.Instance.ReleaseAllSpriteMG();
        CSCharacterObjectInfoManager.Instance.DeleteAllSpriteObject();
        CSCharacterObjectInfoManager.Instance.SelectObectID = 0;
        CSCharacterObjectInfoManager.Instance.Reset();
        TSingleton<CS2DAssetManager>.Instance.DestroyClones("g1_15");
        TSingleton<CS2DAssetManager>.Instance.DestroyClones("g46_11");

        // For any other current scene, the dungeon data, agit ID, JewelNationTID and raid UI flag
        // are all kept, so the jewel state lasts until the lobby or jewel nation scene is current.
        if ( (TSingleton<CSSceneManager>.Instance.eCurrentScene == eGameScene.LOBBY) || (TSingleton<CSSceneManager>.Instance.eCurrentScene == eGameScene.JEWELNATION))
        {
            LanvoTra.PlayerData.DungeonManager.Instance.Reset();
            GuildManager.Instance.CurAgitID = 0;
            DungeonManager.Instance.JewelNationTID = 0;
            CSRaidInfo.Instance.IsOpenJewelRaidUI = false;
        }

        TSingleton<CSCameraManager>.Instance.SetMainCamera(null);
        TSingleton<CSCameraManager>.Instance.SetInputCamera(null);
    }

    /// <summary>
    /// Refreshes first and then waits, so the first refresh runs the moment Enter starts the
    /// coroutine, right after the teams were built.
    /// </summary>
    private IEnumerator IEnum_Update_Sprite()
    {
        while (_isUpdate)
        {
            LanvoTra.PlayerData.Dungeon curDun = DungeonManager.Instance.GetDungeon(CSPlayer.Instance.CurDunID);
            if (curDun != null)
            {
                DUNGEON_TYPE type = curDun.GetMode();

                DunTeam fTeam = curDun.GetDunTeam(DungeonTeamType.ATTACK_TEAM);
                if (fTeam != null) fTeam.Update_TeamOjbect(type);

                DunTeam sTeam = curDun.GetDunTeam(DungeonTeamType.DEFEND_TEAM);
                if (sTeam != null) sTeam.Update_TeamOjbect(type);
            }

            yield return _waitSecond;
        }
    }


    private bool _isUpdate = false;
    /// <summary>
    /// One WaitForSeconds instance is shared by every iteration rather than a new one being created
    /// each second.
    /// </summary>
    private WaitForSeconds _waitSecond = new WaitForSeconds(1.0f);
}
