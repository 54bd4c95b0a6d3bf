/*
 * Runs a guild war scene with the same lifecycle as the guild area scene: Enter plays music, loads
 * a 3D map, opens and initializes the "g48_2" top tab, and builds attack and defend team objects
 * for the current dungeon. When GuildManager reports guild-war state entries, it also initializes
 * the "g48_3" info UI, reusing an open instance if there is one. A coroutine refreshes the teams
 * each second until Reset clears _isUpdate and stops it by name. Exit only calls base.Exit, so
 * teardown happens in Reset, which clears dungeon data and the agit ID only when the current scene
 * is LOBBY.
 */
using System.Collections;
using UnityEngine;
using LanvoTra;
using LanvoTra.PlayerData;

public class GuildWarScene : BaseScene
{

    public GuildWarScene()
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
        TSingleton<CSSoundManager>.Instance.OnPlaySoundBGDirectly("External/Sound/BGMHime/M04");

        //3d map Load
        GameObject house = TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>("External/3DMap_ForScenes/GuildWar/GuildWarMap01");
        if (house == null)
        {
            if (CSUtils.IsDebug())
                Debug.Log("MapLoad Failed guild");

        } //if

        //상단 탭
        CSG48_2 gui = (CSG48_2)TSingleton<UIPrefabManager>.Instance.UIOpen("g48_2");

        // The cast result is checked here, so InitUI is skipped if UIOpen gave back nothing of
        // type CSG48_2.
        if (gui != null)
        {
            gui.InitUI();
           
        } //if 

        // A count of zero skips the info UI entirely.
        int stateCount = GuildManager.Instance.GetGwarStateInfoCount();
        if (stateCount > 0)
        {
            //정보 보기 UI
            CSG48_3 ui = (CSG48_3)TSingleton<UIPrefabManager>.Instance.GetUIManager("g48_3");  
            // An already open "g48_3" instance is reused and InitUI runs on it again, so it is not
            // opened a second time.
            if(ui == null)
            {
                ui = (CSG48_3)TSingleton<UIPrefabManager>.Instance.UIOpen("g48_3"); 
            }//if
            ui.InitUI();

        } //if 

        // login user sprite 
        LanvoTra.PlayerData.Dungeon curDun = DungeonManager.Instance.GetDungeon(CSPlayer.Instance.CurDunID);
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
        // Started by name so that Reset's StopCoroutine("IEnum_Update_Sprite") can end it.
        StartCoroutine("IEnum_Update_Sprite");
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


    /// <summary>
    /// Unlike GuildAreaScene.Exit, no alarms or UI prefabs are removed here.
    /// </summary>
    public override void Exit()
    {
        base.Exit();
    }

    public override void Reset()
    {
        _isUpdate = false;
        base.StopCoroutine("IEnum_Update_Sprite");

        CSManagedSpriteMgr.Instance.ReleaseAllSpriteMG();
        CSCharacterObjectInfoManager.Instance.DeleteAllSpriteObject();
        CSCharacterObjectInfoManager.Instance.SelectObectID = 0;
        // Unlike the area and jewel dungeon scenes, CSCharacterObjectInfoManager.Reset() is not
        // called here, only its selection ID is zeroed.
        TSingleton<CS2DAssetManager>.Instance.DestroyClones("g1_15");

        if (TSingleton<CSSceneManager>.Instance.eCurrentScene == eGameScene.LOBBY)
        {
            GuildManager.Instance.CurAgitID = 0;
            DungeonManager.Instance.Reset();
        }



        TSingleton<CSCameraManager>.Instance.SetMainCamera(null);
        TSingleton<CSCameraManager>.Instance.SetInputCamera(null);
    }

    /// <summary>
    /// Waits before refreshing, so the first refresh comes about one second after Enter, which has
    /// already built the team objects itself.
    /// </summary>
    private IEnumerator IEnum_Update_Sprite()
    {
        while (_isUpdate)
        {
            // _isUpdate is checked only after a refresh, so the flag alone would still allow one
            // more refresh after the wait; Reset's StopCoroutine ends the loop at once.
            yield return _waitSecond;

            LanvoTra.PlayerData.Dungeon curDun = DungeonManager.Instance.GetDungeon(CSPlayer.Instance.CurDunID);
            if (curDun != null)
            {
                DUNGEON_TYPE type = curDun.GetMode();

                DunTeam fTeam = curDun.GetDunTeam(DungeonTeamType.ATTACK_TEAM);
                if (fTeam != null) fTeam.Update_TeamOjbect(type);

                DunTeam sTeam = curDun.GetDunTeam(DungeonTeamType.DEFEND_TEAM);
                if (sTeam != null) sTeam.Update_TeamOjbect(type);
            }
        }
    }

    private bool _isUpdate = false;
    private WaitForSeconds _waitSecond = new WaitForSeconds(1.0f);
}
