/*
 * Drives app startup as a chain of coroutines: Enter sets up config and server URLs, starts
 * RequestPermission, then configures and starts the GLink widget. Each step ends with yield return
 * StartCoroutine on the next step, going from permission to text bundle, publisher splash, terms
 * agreement and finally the intro UI with asset bundle loading. InitTextBundle stops the chain
 * when the server-state or client-version check fails. ForcedProcess deletes two popups and starts
 * the chain again from PublisherSplash. Exit closes the intro and initializes store, sign-in and
 * social SDK managers.
 */
using System.Collections;

using UnityEngine;


public class IntroScene : BaseScene
{

    // 초기값 설정
    public IntroScene()
    {
    }

    // Scene 초기화 

    //배경 이미지 로딩
    //씬 카메라의 기본값 설정
    //이벤트 등록
    protected override void Register()
    {
    }

    // Message 
    public override void Enter()
    {
        base.Enter();

        // Message 
        TSingleton<CSConfigManager>.Instance.InitApplication();

        // 서버 URL 셋팅
        TSingleton<CSConfigManager>.Instance.SettingStrURL();

        // StartCoroutine runs RequestPermission up to its first yield right away, so the
        // permission UI is opened before the GLink calls below run.
        base.StartCoroutine("RequestPermission");

        GLink.sharedInstance().setChannelCode("ko");
        //mr koPublisher에서 records 가 작동 안함.
        GLink.sharedInstance().setUseWidgetVideoRecord(false);
        GLink.sharedInstance().startWidget();
    }


    // UI 로딩 
    // Scene이 1회만 실행되도록 사용한다
    public override void Exit()
    {
        //EUI로딩 완료후 인트로 유아이 종료
        CloseIntro();
        base.Exit();
    }

    private IEnumerator RequestPermission()
    {
        //메니저 객체 생성 및 초기화
        bool isOpened = false;
        Debug.Log("Start RequestPermission");
        CSPermissionUIManager manager = (CSPermissionUIManager)TSingleton<UIPrefabManager>.Instance.UIOpen("Internal/UI/2D/Permission/0006_Info");

        // If the permission UI can't be opened as a CSPermissionUIManager, the wait is skipped and
        // startup goes straight on.
        if (manager != null)
        {
            Debug.Log("RequestPermission");
            //체크해보고 권한 있으면 넘어간다.
            if (manager.CheckPermission() == false)
            {
                isOpened = true;
            }

            // Polls once per frame with no timeout; the chain stays here until IsGranted becomes
            // true.
            while (manager.IsGranted == false)
            {
                yield return null;
            }
        }
        Debug.Log("Complete Permission Check");

        // The permission UI is deleted whether or not it was opened successfully.
        TSingleton<UIPrefabManager>.Instance.UIDelete("Internal/UI/2D/Permission/0006_Info");

        // 기존 버퍼 날리기기
        GL.Clear(true, true, Color.black, 0);

        // Yielding on the started coroutine makes this coroutine finish only after the whole rest
        // of the chain has finished.
        yield return StartCoroutine("InitTextBundle");
    }



    private IEnumerator InitTextBundle()
    {
        //terms를 위한 text를 요청한다.
        TSingleton<CSBundleManager>.Instance.InitTextBundle();

        // Polls once per frame until the text download reports complete, with no timeout.
        while (TSingleton<CSBundleManager>.Instance.IsTextDownloadComplete == false)
        {
            yield return null;
        }

       

        //서버 연동 체크

        //클라이언트 버전 체크 

        if (!TSingleton<CSBundleManager>.Instance.CheckServerState())
        {
            //스탑, 강제 종료 예외처리 발생
            yield break;
        }

        // Like the server-state check above, yield break ends the chain without starting the
        // splash, and nothing here reports the failure.
        if (!TSingleton<CSBundleManager>.Instance.CheckDownLoadClientVersion())
        {
            //스탑, 강제 종료 예외처리 발생
            yield break;
        }
        
        yield return StartCoroutine("PublisherSplash");
        
    }

    private IEnumerator PublisherSplash()
    {
        string titleUI = "Internal/UI/2D/0000_TitleUI";
        // The title UI clone is destroyed before the splash is shown.
        TSingleton<CS2DAssetManager>.Instance.DestroyClone(titleUI, titleUI);

        // 기존 버퍼 날리기기
        GL.Clear(true, true, Color.black, 0);

        TSingleton<SGIgawManager>.Instance.FirstTime("splash_image");	// 출시마켓 이미지 컴포넌트 변환으로 인한 IGAW_QUEST_FIRST_TIME 강제 설정

        // If OpenClone returns null, go is null, the wait loop below is skipped and the terms
        // check starts at once.
        GameObject go = TSingleton<CS2DAssetManager>.Instance.OpenClone("Internal/Movie/MoviePlayer");
        if (go != null)
        {
            go.name = "pubSplash";

            MoviePlayer moviePlayer = go.GetComponent<MoviePlayer>();
            if (moviePlayer != null)
                moviePlayer.SetTexture("Internal/UI/Image/smart_games");
        }

        // After 2.5 s the clone named "pubSplash" is destroyed; Unity's overloaded == then makes
        // the captured go compare equal to null, which ends the wait loop.
        LeanTween.delayedCall(2.5f, () =>
        {
            if (go != null)
                TSingleton<CS2DAssetManager>.Instance.DestroyClone("Internal/Movie/MoviePlayer", "pubSplash");

        });

        while (go != null)
            yield return null;

        yield return StartCoroutine("CheckTermsAgreement");
    }

    /// <summary>
    /// Same pattern as PublisherSplash, but it looks up an existing clone named "devSplash" instead
    /// of opening one, and destroys it after 1.5 s; a missing clone skips the wait.
    /// </summary>
    private IEnumerator DeveloperSplash()
    {
        // 스플래시 이미지
        GameObject go = TSingleton<CS2DAssetManager>.Instance.GetClone("Internal/Movie/MoviePlayer", "devSplash");

        if (go != null)
        {
            MoviePlayer moviePlayer = go.GetComponent<MoviePlayer>();
            if (moviePlayer != null)
                moviePlayer.SetTexture("Internal/UI/Image/smart_games");
        }

        LeanTween.delayedCall(1.5f, () =>
        {
            if (go != null)
                TSingleton<CS2DAssetManager>.Instance.DestroyClone("Internal/Movie/MoviePlayer", "devSplash");

        });

        while (go != null)
            yield return null;

        yield return StartCoroutine("CheckTermsAgreement");
    }

    private IEnumerator CheckTermsAgreement()
    {
        // 약관 체크 안했으면 약관 체크 화면으로 진행한다.
        if (!PlayerPrefsInfo.Instance.GetTermsState())
        {
            TSingleton<UIPrefabManager>.Instance.UIOpen("Internal/UI/2D/0005_Terms");
        } //if 

        // If the terms were already accepted, no UI was opened and this loop exits at once;
        // otherwise it polls once per frame until the terms state turns true.
        while (!PlayerPrefsInfo.Instance.GetTermsState())
        {
            yield return null;
        }

        TSingleton<SGIgawManager>.Instance.FirstTime("term_agree");
        // 약관 체크를 하지 않았더라면 terms 유아이 UI가 펼쳐졌을 것.
        yield return StartCoroutine("IntroStartCoroutine");
    }

    private IEnumerator IntroStartCoroutine()
    {
        // intro UI 활성화

        OpenIntro();

        // OpenIntro's effect and UI get 1.5 s on screen before asset bundle loading starts.
        yield return new WaitForSeconds(1.5f);

        TSingleton<CSBundleManager>.Instance.InitAssetBundle();
    }

    private void OpenIntro()
    {
        // DontDestroyOnLoad keeps this effect alive across scene loads; NGUITools.SetLayer moves
        // it and its children to the "3DEffect" layer.
        GameObject timeFx = TSingleton<CS2DAssetManager>.Instance.OpenClone("Internal/Effect/FX_Title_ver01", null, Vector3.zero);
        if(timeFx != null)
        {
            GameObject.DontDestroyOnLoad(timeFx);
            timeFx.transform.localScale = new Vector3(23.83395f, 23.83395f, 23.83395f);
            int layer = LayerMask.NameToLayer("3DEffect");
            NGUITools.SetLayer(timeFx, layer);
        }
    

        GameObject introUi = TSingleton<CS2DAssetManager>.Instance.OpenGO("Internal/UI/2D/0001_intro");
        if( introUi != null)
        {
            // Setting transform.parent keeps the world scale, so localScale is reset to one
            // afterwards to match the UI root.
            introUi.transform.parent = TSingleton<CS2DAssetManager>.Instance.UIBaseRoot.transform;
            introUi.transform.localScale = Vector3.one;

            CSIntroUIManager introManager = introUi.GetComponent<CSIntroUIManager>();
        }

        TSingleton<CSSoundManager>.Instance.OnPlaySoundBGDirectly("Internal/Sound/BGMHime/M20");
    }

    private void CloseIntro()
    {
        string titleUI = "Internal/UI/2D/0000_TitleUI";
        TSingleton<CS2DAssetManager>.Instance.DestroyClone(titleUI, titleUI);

        TSingleton<SGAndroidManager>.Instance.Init();
        TSingleton<SGGoogleManager>.Instance.Init();
        TSingleton<SGFaceBookManager>.Instance.init();

        // The OneStore IAP manager is set up only for OneStore builds: test servers pass true,
        // live servers pass false, and any other server type leaves it uninitialized.
        if (GlobalConfig.Instance.StoreType == LanvoTra.StoreType.ONESTORE)
        {
            ServerType type = GlobalConfig.Instance.GetServerType();
            //원스토어 인앱 등록방식 변경으로 인하여 테스트와 라이브 서버 분기
            if (type == ServerType.SGH2_REVOLTEST || type == ServerType.SGH2_HUNGRYTEST)
            {
                TSingleton<SGOneStoreIapManager>.Instance.Init(true);
            }
            else if (type == ServerType.SGH2_REVOLLIVE || type == ServerType.SGH2_HUNGRYLIVE)
            {
                TSingleton<SGOneStoreIapManager>.Instance.Init(false);
            }
            
        }

        TSingleton<SGGoogleSignInManager>.Instance.Init();
        TSingleton<SGTwitterManager>.Instance.Init();
    }

    /// <summary>
    /// Starts the chain again from PublisherSplash, skipping the permission and text bundle steps,
    /// after removing two popups.
    /// </summary>
    public void ForcedProcess()
    {
        TSingleton<UIPrefabManager>.Instance.UIDelete("Internal/UI/2D/0004_popup");
        TSingleton<UIPrefabManager>.Instance.UIDelete("Internal/UI/2D/0007_Hidden");
        StartCoroutine("PublisherSplash");
    }

}
