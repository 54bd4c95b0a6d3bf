


/// <summary>
/// Loading scene; Enter and Exit add nothing to BaseScene, so any behaviour here comes from the
/// base class.
/// </summary>
public class LoadScene : BaseScene
{



    // 초기값 설정
    public LoadScene()
    {
    }



    // Scene 초기화 
    // 이미지 & 로딩 UI 등록


    // 이벤트 등록
    // Message 
    protected override void Register()
    {
    }

    // UI 로딩 
    // Scene이 1회만 실행되도록 사용한다
    public override void Enter()
    {
        base.Enter();
    }

    // 현재에는 에셋번들 다운로드가 없어 할일이 없다.
    public override void Exit()
    {
        base.Exit();
    }
}
