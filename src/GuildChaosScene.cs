/*
 * Runs a guild chaos scene: Enter plays background music and opens two UI prefabs, each given the
 * chaos guild ID held by GuildManager. When GuildManager also holds a positive ChaosUserID, a
 * "g30_4" UI is opened and set up for that user, and the ID is then set back to 0. Exit deletes
 * the two prefabs; Reset does nothing.
 */
using LanvoTra.PlayerData;

public class GuildChaosScene : BaseScene
{

    public GuildChaosScene()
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
        TSingleton<CSSoundManager>.Instance.OnPlaySoundBGDirectly("External/Sound/BGMHime/M13");


        // The same guild ID goes to both UIValOpen calls, with "g30_2" opened before "g30_1".
        long guildID = GuildManager.Instance.CurChaosGuildID;

        TSingleton<UIPrefabManager>.Instance.UIValOpen("g30_2", 0, guildID);
        TSingleton<UIPrefabManager>.Instance.UIValOpen("g30_1", 0, guildID);

        long UserID = GuildManager.Instance.ChaosUserID;
        // Setting ChaosUserID back to 0 after InitUI means entering again won't reopen "g30_4"
        // unless something sets the ID again.
        if (UserID > 0)
        {
            CSG30_4 ui = (CSG30_4)TSingleton<UIPrefabManager>.Instance.UIOpen("g30_4");
            ui.InitUI(UserID);

            GuildManager.Instance.ChaosUserID = 0;
        }//if 
      



    }

    public override void UpdateScene()
    {

    }


    public override void Exit()
    {
        TSingleton<UIPrefabManager>.Instance.UIDelete("g30_1");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g30_2");

        base.Exit();
    }

    public override void Reset()
    {
    }

}
