/*
 * Shows a waiting screen while a free war is in its ready state, and closes it once the global
 * quit state leaves that state. A character camera is set up to match the 2D UI camera. Its target
 * texture is shown in a UITexture, and the player's leader commander sprite is created for it. An
 * effect is played once at a marker control. Cancelling sends two requests and closes the screen.
 * OnDestroy removes the effect and the sprite using the key stored when the sprite was made.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SGSharedWrapperDll;

public class CSG23_5 : UIManager2
{
    /// <summary>
    /// Key of the character sprite created in Onxxx_g23_5_2_3_LoadingImage. It is set only when
    /// creation succeeds and is used by OnDestroy to delete that sprite.
    /// </summary>
    string mSpriteKey = string.Empty;
    private GameObject m_EffectGO = null;

    public CSG23_5() { }

    protected override void OnDestroy()
    {
        base.Release();
        UnityEngine.Object.Destroy(m_EffectGO);

        CSCharacterObjectInfoManager.Instance.DeleteSpriteObject(mSpriteKey, 0.0f);
    }

    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g23_5_2_1_Desc", Onxxx_g23_5_2_1_Desc);
        SpecialControlHandler.Add("g23_5_2_2_1_Name", Onxxx_g23_5_2_2_1_Name);
        SpecialControlHandler.Add("g23_5_2_3_LoadingImage", Onxxx_g23_5_2_3_LoadingImage);
        SpecialControlHandler.Add("g23_5_2_4_EffectPos", Onxxx_g23_5_2_4_EffectPos);
        SpecialControlHandler.Add("g23_5_4_CharacterCamera", Onxxx_g23_5_4_CharacterCamera);
        
        InitButtonHandler();
    }

    /// <summary>
    /// Restarts the quit-state poll on every message, so only one poll loop runs. Stopping by name
    /// works here because the coroutine is also started by name.
    /// </summary>
    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        base.StopCoroutine("OnUpdateFreeWarQuitCoroutine");
        base.StartCoroutine("OnUpdateFreeWarQuitCoroutine");
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }

    protected void InitButtonHandler()
    {
        EventButtonAdder_ParamGameObject("g23_5_2_2_CancelBtn", "OnClick_g23_5_2_2_CancelBtn");
    }

    /// <summary>
    /// Sends a join-free-war request with parameter 0 and an onboard request, then closes this
    /// screen.
    /// </summary>
    void OnClick_g23_5_2_2_CancelBtn(GameObject go)
    {
        TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQUEST_JOIN_FREEWAR_PAR1(0);
        TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_FREEWAR_ONBOARD_BIN_VAR0();

        string a_UILayer = gameObject.name;
        TSingleton<UIPrefabManager>.Instance.UIDelete(a_UILayer);
    }

    string Onxxx_g23_5_2_1_Desc(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null) { resultType = ScriptNameType.StringName; return CSUtils.GetLocalString("CSG23_5__1"); }
    string Onxxx_g23_5_2_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null) { resultType = ScriptNameType.StringName; return CSUtils.GetLocalString("CSG23_5__2"); }

    /// <summary>
    /// Shows the character camera's render texture in this control's UITexture. It then builds the
    /// sprite path from the leader commander's CMD_3DSPR value in the Commander CSV data. The
    /// sprite key is that path plus "_" plus the player's own AID. The image name it returns is
    /// empty.
    /// </summary>
    string Onxxx_g23_5_2_3_LoadingImage(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        resultType = ScriptNameType.ImageName;
        string result = string.Empty;

        UITexture imgLoading = cgo.GetComponent<UITexture>();
        if (imgLoading)
        {
            GameObject characterCameraGO = GetGameObject("g23_5_4_CharacterCamera");
            if (characterCameraGO)
            {
                Camera characterCamera = characterCameraGO.GetComponent<Camera>();
                if (characterCamera)
                {
                    imgLoading.mainTexture = characterCamera.targetTexture;
                }
            }
        }

        long resultCount = CSPlayer.Instance.GetLeaderCommander();
        string Spr = "External/SpriteCharacter/SHime_2DCharacter/" + CSVDataParser.Instance.GetCSVData("Commander", "CMD_3DSPR", resultCount);

        string spriteKey = Spr + "_" + CSPlayer.Instance.GetMyAID();

        CSAnimatedSprite teamSprite = CSCharacterObjectInfoManager.Instance.MakeAnimatedSprite(Spr, spriteKey) as CSAnimatedSprite;
        if (teamSprite != null)
        {
            mSpriteKey = spriteKey;

            NGUITools.SetLayer(teamSprite.gameObject, LayerMask.NameToLayer("Object"));
            teamSprite.transform.position = new Vector3(0.0f, -0.5f, 0.0f);
            teamSprite.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        }

        return result;
    }

    /// <summary>
    /// Plays the effect only when none exists yet, so repeated refreshes do not stack effects. The
    /// effect is parented to cgo's transform.
    /// </summary>
    string Onxxx_g23_5_2_4_EffectPos(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
    {
        resultType = ScriptNameType.None;

        if (m_EffectGO == null)
        {
            m_EffectGO = TSingleton<CSEffectManager>.Instance.OnPlay("eff_timepvp_icon", Vector3.zero, cgo.transform);

            m_EffectGO.transform.localScale = Vector3.one;
            m_EffectGO.transform.localPosition = new Vector3(cgo.transform.position.x, cgo.transform.position.y, cgo.transform.position.z);
        }

        return string.Empty;
    }

    /// <summary>
    /// Copies the 2D UI camera's viewport rect and orthographic size onto this camera, so the
    /// character view lines up with the UI. Nothing changes if either camera is missing.
    /// </summary>
    string Onxxx_g23_5_4_CharacterCamera(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        resultType = ScriptNameType.None;
        string result = string.Empty;

        Camera camera2dUI = TSingleton<CS2DAssetManager>.Instance.UICamera2D;
        if (camera2dUI)
        {
            Camera uiCamera = cgo.GetComponent<Camera>();
            if (uiCamera)
            {
                uiCamera.rect = camera2dUI.rect;
                uiCamera.orthographicSize = camera2dUI.orthographicSize;
            }
        }

        return result;
    }

    /// <summary>
    /// Reads the free war quit state and polls it once per second while it equals ReadyFreeWar. If
    /// the state already differs on the first read, there is no wait. After the loop it waits one
    /// frame and then deletes this screen's layer.
    /// </summary>
    IEnumerator OnUpdateFreeWarQuitCoroutine()
    {
        long state = 0;
        LanvoTra.PlayerData.GlobalInfo.Instance.GetData((long)LanvoTra.PlayerData.GlobalInfo.enTableColumn.GlobalState_FreeWarQuitState, out state);
        while (state == (long)FreeWarTimeState.ReadyFreeWar)
        {
            yield return new WaitForSeconds(1);
            LanvoTra.PlayerData.GlobalInfo.Instance.GetData((long)LanvoTra.PlayerData.GlobalInfo.enTableColumn.GlobalState_FreeWarQuitState, out state);
        }

        yield return null;

        string a_UILayer = gameObject.name;
        TSingleton<UIPrefabManager>.Instance.UIDelete(a_UILayer);
    }
}
