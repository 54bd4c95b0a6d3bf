/*
 * Runs a guild area scene: Enter plays background music, loads a 3D map, opens the top-bar UI,
 * points the main camera's view, and builds attack and defend team objects for the player's
 * current dungeon. It then starts a coroutine that refreshes both teams once per second while
 * _isUpdate is true. Reset clears that flag, stops the coroutine by name, releases sprites and
 * character objects, and drops the camera bindings. Exit deletes this scene's UI prefabs before
 * base.Exit. Dungeon data and the agit ID are wiped only when the scene manager's current scene is
 * LOBBY.
 */
using UnityEngine;
using System.Collections;
using LanvoTra;
using LanvoTra.PlayerData;

public class GuildAreaScene : BaseScene
{

    public GuildAreaScene()
    {
    }

    public override void Caching()
    {
        base.Caching();
    }

    protected override void Register()
    {
    }

    public override void Enter()
    {
        base.Enter();

        //사운드 
        TSingleton<CSSoundManager>.Instance.OnPlaySoundBGDirectly("External/Sound/BGMHime/M15");

        // 3d map Load
        GameObject house = TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>("External/3DMap_ForScenes/GuildAgit/GuildAgitMap01");
        // A failed map load is logged only when CSUtils.IsDebug() is true; Enter carries on and
        // still sets up UI, camera and teams without the map.
        if (house == null)
        {
            if (CSUtils.IsDebug())
                Debug.Log("MapLoad Failed guild");

        } //if

        //길드 상단바 UI
        UIManager2 gui = TSingleton<UIPrefabManager>.Instance.SecondOpen("g1_24", 0,0);
        // The grid update names the "g1_24" prefab opened on the line above, so it has to run
        // after SecondOpen.
        TSingleton<UIPrefabManager>.Instance.UpdateGrid("g1_24", "g1_24_0_AgitFlagGroup", 0);
        UIPanel panel = gui.GetComponent<UIPanel>();
        // NGUI draws panels in depth order, so depth 0 puts this top bar under any panel with a
        // higher depth.
        panel.depth = 0;

        // 카메라 설정
        GameObject cameraGO = GameObject.FindWithTag("MainCamera");
        // If no object has the MainCamera tag, or it has no CSInputCamera, the view rect is simply
        // left as it was.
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
        // Teams are built only when CurDunID resolves to a dungeon; both teams get the same mode
        // so they match that dungeon's type.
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
        // The coroutine is started by its name string so that Reset can stop it with
        // StopCoroutine("IEnum_Update_Sprite"); Unity stops a coroutine by string only if it was
        // started by that string.
        StartCoroutine("IEnum_Update_Sprite");

        TSingleton<UIPrefabManager>.Instance.UIDelete("g1_28");

        TSingleton<UIPrefabManager>.Instance.UIOpen("g1_16");

        // Any positive chaos guild ID is reset to 0 on entry; zero or negative values are left
        // alone.
        if (GuildManager.Instance.CurChaosGuildID > 0)
        {
            GuildManager.Instance.CurChaosGuildID = 0;
        } //if 

        TSingleton<CSSoundManager>.Instance.OnPlaySoundUIDirection("External/Sound/UI2/UI_StatusUp_02");

        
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
        TSingleton<CSAlarmManager>.Instance.OnRemoveAlarms();
        TSingleton<UIPrefabManager>.Instance.UIDelete("g1_12"); 
        TSingleton<UIPrefabManager>.Instance.UIDelete("g1_16");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g1_24");

        //결혼식을 나갈시 결혼식상단 UI를 닫는다. 
        if (GuildManager.Instance.CurChaosGuildID > 0)
        {
            TSingleton<UIPrefabManager>.Instance.UIClose("g1_34");
        } //if 

        // Unlike the unconditional deletes above, "g1_35" is deleted only when IsUIManger reports
        // it is present.
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g1_35"))
        {
            TSingleton<UIPrefabManager>.Instance.UIDelete("g1_35");
        } //if 

        TSingleton<CSUIManagerUtils>.Instance.IsGuildHubInit = false;

        base.Exit();
    }

    public override void Reset()
    {
        // The flag is cleared before the stop, so even without StopCoroutine the while check would
        // end the loop after its current one-second wait.
        _isUpdate = false;
        base.StopCoroutine("IEnum_Update_Sprite");

        CSManagedSpriteMgr.Instance.ReleaseAllSpriteMG();
        CSCharacterObjectInfoManager.Instance.DeleteAllSpriteObject();
        CSCharacterObjectInfoManager.Instance.SelectObectID = 0;
        CSCharacterObjectInfoManager.Instance.Reset();
        TSingleton<CS2DAssetManager>.Instance.DestroyClones("g1_15");

        // Dungeon data and CurAgitID survive any Reset that happens while the current scene is
        // something other than LOBBY.
        if ( TSingleton<CSSceneManager>.Instance.eCurrentScene == eGameScene.LOBBY)
        {
            LanvoTra.PlayerData.DungeonManager.Instance.Reset();
            GuildManager.Instance.CurAgitID = 0;
        }

        TSingleton<CSCameraManager>.Instance.SetMainCamera(null);
        TSingleton<CSCameraManager>.Instance.SetInputCamera(null);
    } //Reset()

    /// <summary>
    /// Refreshes first and waits afterwards, so a refresh runs on the frame the coroutine starts
    /// and then about every second (t = 0, 1, 2, ...).
    /// </summary>
    private IEnumerator IEnum_Update_Sprite()
    {
        while (_isUpdate)
        {
            // The dungeon is fetched again on each tick, so a changed CurDunID is picked up; a
            // null result only skips that tick and the loop keeps running.
            LanvoTra.PlayerData.Dungeon  curDun = DungeonManager.Instance.GetDungeon(CSPlayer.Instance.CurDunID);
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
    /// A single WaitForSeconds instance is reused on every iteration rather than a new one being
    /// created each second.
    /// </summary>
    private WaitForSeconds _waitSecond = new WaitForSeconds(1.0f);


}
