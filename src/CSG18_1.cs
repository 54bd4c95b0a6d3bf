/*
 * Runs the silver building popup, showing the stored silver against storage capacity, the hourly
 * output and a countdown until collection is allowed. Opening the popup requests the current
 * stored amount and starts the countdown coroutine from the building's last production time.
 * Server replies reach OnReceiveRequestAccum or OnReceiveHarvest, which store the amount and send
 * a message that refreshes the amount label. Collecting disables the button until the countdown
 * enables it again, and when the countdown ends it requests the stored amount again.
 */
using System;
using System.Collections;
using System.Text;

using UnityEngine;
using DralaTec;
using LanvoTra;
using LanvoTra.PlayerData;

public class CSG18_1 : UIManager2
{
    /// <summary>
    /// Amount shown at the last redraw of the amount label; the progress bar tweens from it to
    /// mCurrRemain.
    /// </summary>
    long mPrevRemain;
    long mCurrRemain;
    long mTodayAccumation;
    long mPlayerLevel;
    
    /// <summary>
    /// Time value of the last production, read from the silver building's data under key 607; the
    /// time manager turns it into elapsed seconds.
    /// </summary>
    long mLastProdSeconds;
    long mLastPassedSeconds;
    long mCurrPassedSeconds;
    long mLastUpdateSeconds;

    float mProdValuePerLv;  
    float mProdValuePerSecond;

    /// <summary>
    /// Collect button; it stays disabled while the countdown runs and after a collect request.
    /// </summary>
    UIButton mCollectBtn;
    #region[Unity Lifecycle]
    protected override void OnDestroy()
    {
        Release();
    }
    #endregion


    #region[Initialize]
    protected override void InitUIManager()
    {
        base.InitUIManager();
        SpecialControlHandler.Add("g18_1_0_1_Title", Onxxx_g18_1_0_1_Title);
        SpecialControlHandler.Add("g18_1_1_1_0_Label", Onxxx_g18_1_1_1_0_Label);
        SpecialControlHandler.Add("g18_1_1_3_0_Label", Onxxx_g18_1_1_3_0_Label);
        SpecialControlHandler.Add("g18_1_1_1_1_Label", Onxxx_g18_1_1_1_1_Label);
        SpecialControlHandler.Add("g18_1_1_1_0_2_Label", Onxxx_g18_1_1_1_0_2_Label);
        SpecialControlHandler.Add("g18_1_1_1_3_Label", Onxxx_g18_1_1_1_3_Label);
        SpecialControlHandler.Add("g18_1_1_1_5_Label", Onxxx_g18_1_1_1_5_Label);
        
        
        InitButtonHandler();

        Transform collectBtn = GetUIGameObject("g18_1_1_3_CollectBtn");

        if(collectBtn != null)
        {
            mCollectBtn = collectBtn.GetComponent<UIButton>();
        }

        // The reply to this request arrives through OnReceiveRequestAccum and fills in the amount.
        RequestAccumu();
        long nationUid = CSPlayer.Instance.GetPlayerNation().GetBuilingUIDByGID(CSReadOnly.DEF_SILVER_BUILDING_GID);
        UserBuilding building = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetUserBuilding(nationUid);
        long lastProdSeconds;
        building.GetData(607, out lastProdSeconds);
        
        mLastProdSeconds = lastProdSeconds;

        // Stopping by name first keeps a single countdown running if one was already started.
        StopCoroutine("HarvestAvailableCheck");
        StartCoroutine("HarvestAvailableCheck");
    }

    protected void InitButtonHandler()
    {
        EventButtonAdder("g18_1_0_3_CloseBtn", "OnClickCloseBtn");
        EventButtonAdder("g18_1_1_3_CollectBtn", "OnClickCollectBtn");
    }
    #endregion

    #region[Button Event]

    void OnClickCloseBtn()
    {
        StopCoroutine("HarvestAvailableCheck");
        TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
    }
    void OnClickCollectBtn()
    {
        // Disabled at once so the request is not sent again while waiting; the countdown restarted
        // in OnReceiveHarvest handles the button after that.
        mCollectBtn.isEnabled = false;
        TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_HARVEST_BIN_VAR1(CSReadOnly.DEF_SILVER_BUILDING_TID);
    }

    #endregion

    #region Localize Call Back

    string Onxxx_g18_1_0_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, System.Collections.Generic.List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG18_1__1");
    }

    string Onxxx_g18_1_1_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, System.Collections.Generic.List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG18_1__2");
    }

    string Onxxx_g18_1_1_3_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, System.Collections.Generic.List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG18_1__3");
    }

    string Onxxx_g18_1_1_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, System.Collections.Generic.List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG18_1__4");
    }

    string Onxxx_g18_1_1_1_0_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, System.Collections.Generic.List<long> xxxPar)
    {
       
        
        resultType = ScriptNameType.StringName;
        StringBuilder sb = new StringBuilder();

        long remain = mCurrRemain;
        long storage = 1;

        long nation = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0, 10030);
        long basicStorge = CSVDataParser.Instance.GetCSVIntData("BuildingBasic", "BLD_SPE_PAR5", 1001);
        long addStorge = CSVDataParser.Instance.GetCSVIntData("BuildingBasic", "BLD_SPE_PAR6", 1001);

        // Capacity grows linearly with the player value read above. For example, a base of 10000,
        // an increase of 5000 and a value of 3 give 5000 * 3 + 10000 = 25000, shown as
        // remain/25000.
        storage = addStorge * nation + basicStorge;
        sb.Append(CSUtils.Instance.GetString_Currency(remain));
        sb.Append("/");
        sb.Append(CSUtils.Instance.GetString_Currency(storage));

        Transform prog = GetUIGameObject("g18_1_1_1_0_ProgressBar");

        if (prog != null)
        {
            UIProgressBar progress = prog.GetComponent<UIProgressBar>();

            // Casting before dividing keeps the fill a fraction; plain long division would give 0
            // for any amount below capacity.
            float startValue = (float)mPrevRemain / storage;
            float endValue = (float)remain / storage;
            

            // Tweens the bar over one second from the previous fill to the new one; the callback
            // checks the bar object before setting its value.
            LeanTween.value(progress.gameObject, (float value) => {

                if (progress.gameObject != null)
                {
                    progress.value = value;
                }

            }, startValue, endValue, 1f);
            startValue = endValue;
        }
          
        // The next redraw animates from the amount shown now.
        mPrevRemain = mCurrRemain;

        return sb.ToString();
    }

    string Onxxx_g18_1_1_1_3_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, System.Collections.Generic.List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

       
        StringBuilder sb = new StringBuilder();
        long nation = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0, 10030);

        double baseProd = CSVDataParser.Instance.GetDoubleData("BuildingBasic", "BLD_SPE_PAR3", 1001);
        double addProd = CSVDataParser.Instance.GetDoubleData("BuildingBasic", "BLD_SPE_PAR4", 1001);

        // The table output is per second, so it is multiplied by 3600 and truncated to a whole
        // number. For example, a base of 0.5, an increase of 0.25 and a value of 2 give (0.25 * 2
        // + 0.5) * 3600 = 3600 per hour.
        long mineraProdPerHour = (long)((addProd * nation + baseProd) * 3600);

        sb.Append(CSUtils.GetLocalString("CSG18_1__5"));
        sb.Append(CSUtils.Instance.GetString_Currency(mineraProdPerHour));
        return sb.ToString();
    }

    string Onxxx_g18_1_1_1_5_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, System.Collections.Generic.List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
       
        return ")";
    }
    #endregion


    void UpdateAccumulation(long remain)
    {
        mCurrRemain = remain;        

        // Sends an update message naming the amount label, so that label's handler runs again and
        // reads the new mCurrRemain.
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g18_1", UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, 0, "g18_1_1_1_0_2_Label");
        if (CSUtils.IsDebug())
            Debug.Log("Current remain Update");
    }

    public void RequestAccumu()
    {
        if (CSUtils.IsDebug())
            Debug.Log("PCCOMMAND_CG_REQ_COLLECTION_INFO_SILVER_VAR0");

        byte[] data = new byte[VarParser.PACKETSIZE_1024];
        COutputBuffer buffer = new COutputBuffer(data);
        CSGameConnector.Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_REQ_COLLECTION_INFO_SILVER_VAR0, buffer.Length(), data);
    }

    /// <summary>
    /// Handles the harvest reply: stores the new amount, rereads the last production time, restarts
    /// the countdown from it, clears the full flag and refreshes alarms.
    /// </summary>
    public void OnReceiveHarvest(long resourceType, long resourceValue, long accum)
    {
        

        UpdateAccumulation(accum);

        long nationUid = CSPlayer.Instance.GetPlayerNation().GetBuilingUIDByGID(CSReadOnly.DEF_SILVER_BUILDING_GID);
        UserBuilding building = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetUserBuilding(nationUid);
        long lastProdSeconds;
        building.GetData(607, out lastProdSeconds);

        mLastProdSeconds = lastProdSeconds;

        if (CSUtils.IsDebug())
            Debug.Log(TSingleton<CSTimeManager>.Instance.GetConvertedStrDateTimeFromLong(mLastProdSeconds));
        

        StopCoroutine("HarvestAvailableCheck");
        StartCoroutine("HarvestAvailableCheck");

        CSPlayer.Instance.IsFullSilver = false;
        TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
    }

    public void OnReceiveRequestAccum(long remain)
    {
        UpdateAccumulation(remain);
    }

    /// <summary>
    /// Counts down 600 seconds from the last production time, updating the label once per second
    /// and keeping the button disabled. Once more than 600 seconds have passed, it enables the
    /// button, clears the label and requests the stored amount again. If that is already true at
    /// the start, the loop body never runs.
    /// </summary>
    private IEnumerator HarvestAvailableCheck()
    {
        double currPassedSeconds = TSingleton<CSTimeManager>.Instance.GetPassedSeconds(mLastProdSeconds);
        UILabel label = GetUIGameObject("g18_1_1_6_Time").GetComponent<UILabel>();
        while (currPassedSeconds <= 600)
        {
            currPassedSeconds = TSingleton<CSTimeManager>.Instance.GetPassedSeconds(mLastProdSeconds);
            DateTime remainTime = new DateTime();
            remainTime.AddSeconds(currPassedSeconds);

            // Remaining time is clamped to 0 through 600; 125 seconds passed gives 475, shown as 7
            // minutes 55 seconds.
            int remain = Mathf.Clamp(600 - (int)currPassedSeconds, 0, 600);
            int minute = remain / 60;
            int second = remain % 60;
            StringBuilder strBuilder = new StringBuilder();
            strBuilder.Append(CSUtils.GetLocalString("CSG18_1__6"));
            strBuilder.Append(minute);
            strBuilder.Append(CSUtils.GetLocalString("CSG18_1__7"));
            strBuilder.Append(second);
            strBuilder.Append(CSUtils.GetLocalString("CSG18_1__8"));
            label.text = strBuilder.ToString();
            mCollectBtn.isEnabled = false;
            yield return new WaitForSeconds(1f);
        }
        mCollectBtn.isEnabled = true;
        label.text = string.Format(string.Empty);

        RequestAccumu();
    }
}
