/*
 * Drives two endless coroutines once OnInitialize is called. A one-second tick advances the
 * client's copy of server time and fires staged requests, but only while IsTitleScene is false. A
 * fast network pump drains the login connector (title scene only), the game connector and the
 * player's command queue. The class also reports app pause and resume to the server and clears the
 * quick-login server ID on quit.
 */
using UnityEngine;

using System.Collections;
using LanvoTra;


public class CSGameUpdator : TSingleton<CSGameUpdator>
{
    public long m_reqPingRef = 0L;

    private long _playingSecCount = 0L;
    private bool _isTitleScene = true;
    private readonly float diffUpdatetime = 1.0f;

    // singleton
    protected override void Awake()
    {
        // Keeps one live instance across scene loads: if another object of this type already
        // exists, this copy destroys its own GameObject before it can be marked persistent.
        if (FindObjectsOfType(GetType()).Length > 1)
        {
			Destroy(this.gameObject);
			return;
        }
		
		DontDestroyOnLoad(this.gameObject);
    }

    public long PlayingSecCount
    {
        get { return _playingSecCount; }
        set { _playingSecCount = value; }
    }

    public bool IsTitleScene
    {
        get { return _isTitleScene; }
        set { _isTitleScene = value; }
    }


    public void OnInitialize()
    {
        // Call once; each call starts another pair of loops, so a second call would double both
        // the clock advance and the polling rate.
        StartCoroutine(PassOneSecond());
        StartCoroutine(ProcessNetWork());
    }

    IEnumerator PassOneSecond()
    {
        while (true)
        {
            if (!IsTitleScene)
            {
                OneSecondComplete();
            }
            
            // The wait uses the same diffUpdatetime that OneSecondComplete adds to server time, so
            // the local clock moves about one second per real second.
            yield return new WaitForSeconds(diffUpdatetime);
        }
    }

    IEnumerator ProcessNetWork()
    {
        while (true)
        {
            UpdatePlayerSub();

            // 0.08 s between passes gives about 12.5 network polls per second.
            yield return new WaitForSeconds(0.08f);
        }
    }
    
    private void UpdatePlayerSub()
    {
        // Login traffic is pumped only on the title scene; game traffic and queued player commands
        // are pumped on every pass.
        if (TSingleton<CSGameUpdator>.Instance.IsTitleScene)
        {
            CSLoginConnector.Instance.ProcessNetwork();
        }

        CSGameConnector.Instance.ProcessNetwork();

        CSPlayer.Instance.m_CMDQueue.CheckCommand();
    }

    private void OnApplicationPause(bool flag)
    {
        if (flag)
        {
            bool dataBind = false;
            bool log = true;
			// The chat notice appears only for the SGH2_SMART server type; the pause packet is
			// sent in every case.
			if (GlobalConfig.Instance.GetServerType() == ServerType.SGH2_SMART)
			{
            	CSChatManager.Instance.OnUpdateChat(CSEnum.CHAT.OUTPUT_TYPE.NORMAL, "Start Sleep Mode ", AccountUserGrade.AUG_USER, dataBind, log);
			}

            //1. Paused적용
            CSGameConnector.Instance.SendSerialPacket(PacketCommandID.PCID_SETAPPSTATUS_PAUSE, 0, null);
        }
        else
        {
            bool dataBind = false;
            bool log = true;
			if (GlobalConfig.Instance.GetServerType() == ServerType.SGH2_SMART)
			{
            	CSChatManager.Instance.OnUpdateChat(CSEnum.CHAT.OUTPUT_TYPE.NORMAL, "End Sleep Mode ", AccountUserGrade.AUG_USER, dataBind, log);
			}
			
            //1. Resume적용
            CSGameConnector.Instance.SendSerialPacket(PacketCommandID.PCID_SETAPPSTATUS_RESUME, 0, null);
        }
    }

    private void OnApplicationQuit()
    {
    	GlobalConfig.Instance.QuickLoginServerID = 0;
    }

    #region 서버 시간에 따른 처리
    private void OneSecondComplete()
    {
        TSingleton<CSTimeManager>.Instance.AddSecondsToServerTime(diffUpdatetime);

        // Counts ticks outside the title scene, so mail is requested on the second such tick and
        // not again unless PlayingSecCount is reset through the property.
        PlayingSecCount++;
        if (PlayingSecCount == 1)
        {
            
        }
        else if (PlayingSecCount == 2)
        {
            //메일 수신 가져오기
            CSGameConnector.Instance.RequestLoadMailOnLogin();
        }
		else if (PlayingSecCount == 3)
        {
            if (!TSingleton<CSUIManagerUtils>.Instance.IsForceRefresh())
            {
            }
        }
    }
    #endregion


}
