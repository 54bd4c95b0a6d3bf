using UnityEngine;



public class CSGameBeginning : MonoBehaviour
{
    /// <summary>
    /// Order matters: config is loaded before the scene manager and updater use it.
    /// </summary>
    private void Start()
    {
        GlobalConfig.Instance.InitConfig();
        TSingleton<CSSceneManager>.Instance.GameBeginning();

        // 업데이터 초기화
        TSingleton<CSGameUpdator>.Instance.OnInitialize();

        // Igaworks initializing (AutoStart)
        TSingleton<SGIgawManager>.Instance.Initialize();
        
        // Log on Igaworks that user is new user or old user
        TSingleton<SGIgawManager>.Instance.FirstTime("new_user");
    }
}
