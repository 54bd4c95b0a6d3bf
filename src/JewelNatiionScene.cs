
/// <summary>
/// Nation picker scene: opens the choice UI for the default gem nation class ID; a null UI throws
/// in Enter.
/// </summary>
public class JewelNationScene : BaseScene
{

    public JewelNationScene()
    {
    }

    //배경 이미지 로딩
    //씬 카메라의 기본값 설정
    //이벤트 등록
    protected override void Register()
    {
    }

    public override void Enter()
    {
        base.Enter();

         //사운드 재생?
        TSingleton<CSSoundManager>.Instance.OnPlaySoundBGDirectly("External/Sound/BGMHime/M17");

        //선택 UI
        CSG46_1 ui = (CSG46_1)TSingleton<UIPrefabManager>.Instance.UIOpen("g46_1");
        ui.InitUI(CSReadOnly.DEF_JEWEL_NATIONCLASS_TID );

    }


    public override void Exit()
    {
        base.Exit();
    }


}
