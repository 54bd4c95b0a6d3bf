/*
 * Drives the guild skill window: a grid lists the guild's buildings, and each building ID doubles
 * as the GuildSkill CSV row key for that row's icon, name, level, price and buttons.
 * UpdateGridControls rebuilds the grid, maps each key to its row object in mGridObjDic and
 * restarts one timer coroutine per row in mSkillTimerDic. Each timer shows a remaining-time label
 * while the skill's buff is active, then removes its own entry. Use, upgrade and alarm decisions
 * all go through IsUsable, IsUpgradable and IsUsingSkill, which read CSV rows and live player,
 * nation-item and guild data on every call.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using LanvoTra;
using LanvoTra.PlayerData;

public class CSG1_30 : CSHUDController
{
    /// <summary>
    /// Maps a GuildSkill key to its grid row object; filled only in UpdateGridControls, and
    /// UpdateSkillTimer and UpdateSkillTimerUI depend on the key being present.
    /// </summary>
    private Dictionary<long, GameObject> mGridObjDic = new Dictionary<long, GameObject>();
    /// <summary>
    /// Maps a GuildSkill key to its running UpdateSkillTimerUI coroutine; an entry is removed by
    /// the coroutine itself when the buff ends, and all entries are stopped and cleared on each
    /// grid rebuild.
    /// </summary>
    private Dictionary<long, Coroutine> mSkillTimerDic = new Dictionary<long, Coroutine>();

    public CSG1_30()
    {

    }

    /// <summary>
    /// Release runs first, then the refresh loop started under the name "UpdateRemainTime" is
    /// stopped by that same string name.
    /// </summary>
    protected override void OnDestroy()
    {
        Release();

        StopCoroutine("UpdateRemainTime");
    }

    /// <summary>
    /// Registers control-name to handler bindings after the base setup; each handler returns a
    /// string plus a resultType telling the caller whether the string is text (StringName), a
    /// sprite name (ImageName), or ignored (None) because the handler changed the control itself.
    /// </summary>
    protected override void InitUIManager()
    {
        base.InitUIManager();

        SpecialControlHandler.Add("g1_30_1_2_Title", this.Onxxx_TitleLabel);
        SpecialControlHandler.Add("g1_30_2_1_1_1_Icon", this.Onxxx_g1_30_2_1_1_1_Icon);
        SpecialControlHandler.Add("g1_30_2_1_0_2_Label", this.Onxxx_GuildPoint);
        SpecialControlHandler.Add("g1_30_2_1_1_2_Label", this.Onxxx_GuildMemberPoint);


        SpecialControlHandler.Add("g1_30_2_2_1_0_0_1_UseBtn", this.Onxxx_UseBtn);
        SpecialControlHandler.Add("g1_30_2_2_1_0_0_2_UpgradeBtn", this.Onxxx_UpgradeBtn);
        SpecialControlHandler.Add("g1_30_2_2_1_0_0_1_0_Label", this.Onxxx_UseBtnLabel);
        SpecialControlHandler.Add("g1_30_2_2_1_0_0_2_0_Label", this.Onxxx_UpgradeBtnLabel);
        SpecialControlHandler.Add("g1_30_2_2_1_0_0_3_0_Icon", this.Onxxx_GuildSkillIcon);
        SpecialControlHandler.Add("g1_30_2_2_1_0_0_4_Name", this.Onxxx_GuildSkillName);
        SpecialControlHandler.Add("g1_30_2_2_1_0_0_5_Level", this.Onxxx_GuildSkillLevel);        
        SpecialControlHandler.Add("g1_30_2_2_1_0_0_7_Label", this.Onxxx_GuildSkillPrice);
        SpecialControlHandler.Add("g1_30_2_2_1_0_0_1_1_0_Label", this.Onxxx_UseStateLabel);
        

        SpecialControlHandler.Add("g1_30_2_3_Label", this.Onxxx_TipLabel);
        

        InitButtonHandler();
    }

    /// <summary>
    /// The close button takes no argument, while the use and upgrade buttons pass their GameObject
    /// so the handler can read the row key from its UIContents.
    /// </summary>
    void InitButtonHandler()
    {
        EventButtonAdder("g1_30_1_1_Close", "OnClick_CloseBtn");
        EventButtonAdder_ParamGameObject("g1_30_2_2_1_0_0_1_UseBtn", "OnClick_UseBtn");
        EventButtonAdder_ParamGameObject("g1_30_2_2_1_0_0_2_UpgradeBtn", "OnClick_UpgradeBtn");
    }

    /// <summary>
    /// Opens window g1_33 for the clicked skill key and initialises it; the cast assumes UIValOpen
    /// returned a CSG1_33 for that name.
    /// </summary>
    void OnClickSkillIcon(GameObject go, long keyValue)
    {
        var content = go.GetComponent<UIContents>();
        var uiManager = TSingleton<UIPrefabManager>.Instance.UIValOpen("g1_33", 0L, keyValue);

        if (uiManager != null) ((CSG1_33)uiManager).InitUI();
    }

    /// <summary>
    /// Rebuild order matters: old row data is reset, all row timers are stopped before their
    /// dictionary is cleared, rows are added in building-list order, the table is built, and only
    /// then are children looked up by index to restart timers. The player's guild must be found
    /// here, since its building list is read without a null check.
    /// </summary>
    public override void UpdateGridControls( GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

        if (a_GO.name == "g1_30_2_2_1_0_Grid")
        {
            a_GridBuilder.InitDataWithoutDelete(this);

            mGridObjDic.Clear();

            // Only stops the coroutines; the dictionary is not modified inside the loop, so
            // enumerating its keys is allowed.
            foreach (long key in mSkillTimerDic.Keys)
            {
                Coroutine timer = mSkillTimerDic[key];

                StopCoroutine(timer);
            }

            mSkillTimerDic.Clear();
            
            long aGuildID = CSPlayer.Instance.Get_GuildID_Me();
            Guild guild = GuildManager.Instance.Find_Guild(aGuildID);

            List<long> buildingIDList = guild.GetBuildingList();
            for (int i = 0; i < buildingIDList.Count; i++)
            {
                SortingData2 data = new SortingData2();
                data.KeyValue = buildingIDList[i];

                a_GridBuilder.AddData(i, data);
            }

            a_GridBuilder.AddMakeTable(this);
           
            // Rows are read back by index after AddMakeTable, and the row's own sorted key is used
            // rather than buildingIDList[i].
            for (int i = 0; i < buildingIDList.Count; i++)
            {
                GameObject child = a_GridBuilder.GetChild(i);
                long keyValue = a_GridBuilder.GetSortData_KeyValue(i);
                mGridObjDic[keyValue] = child;
                // mGridObjDic[keyValue] is set on the line above, which UpdateSkillTimer needs
                // before it indexes the dictionary.
                UpdateSkillTimer(keyValue);

                GameObject iconCenterTransform = child.GetComponentInChildren<UIToggle>().gameObject;
                UIContents content = child.GetComponent<UIContents>();
                
                // The icon's previous tooltip event is removed before a new click handler is
                // bound, which routes to OnClickSkillIcon with the row's UIContents key.
                TSingleton<CSTooltipManager>.Instance.OnDelEvent(iconCenterTransform);
                TSingleton<CSTooltipManager>.Instance.OnAddEvent(content.GetKeyValue(), iconCenterTransform, "OnClickSkillIcon", CSEnum.INPUT.EVENT_TYPE.CLICK, this);                
            }
        }
    }

    string Onxxx_TitleLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string val_All = string.Empty;
        
        //길드 스킬
        val_All = CSUtils.GetLocalString("CSG1_30__1");

        return val_All;
    }

    string Onxxx_TipLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string val_All = string.Empty;

        //군단원의 포인트를 사용해 강력한 효과를 얻을 수 있습니다.
        val_All = CSUtils.GetLocalString("CSG1_30__2");
        
        return val_All;
    }


    string Onxxx_g1_30_2_1_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        return CSReadOnly.DEF_NAME_UI_1348;
    }

    /// <summary>
    /// Shows the icon of item 71026, the same nation item whose variable 11 is read by
    /// Onxxx_GuildMemberPoint and IsUsable.
    /// </summary>
    string Onxxx_g1_30_2_1_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        return CSItemBasicInfo.Instance.GetItemIconName_TID(71026L);
    }

    /// <summary>
    /// Shows guild variable 18006 formatted as currency, or 0 when the player's guild is not found;
    /// IsUpgradable compares that same variable with the next level's cost.
    /// </summary>
    string Onxxx_GuildPoint(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string val_All = string.Empty;
        
        long aGuildID = CSPlayer.Instance.Get_GuildID_Me();
        Guild guild = GuildManager.Instance.Find_Guild(aGuildID);
        long value = 0;
        if (guild != null)
        {
            value = (long)guild.GetVarValue(18006L);
        }

        val_All = CSUtils.Instance.GetString_Currency(value);

        return val_All;
    }

    /// <summary>
    /// Shows variable 11 of nation item 71026, the balance IsUsable compares with the skill's
    /// GLDSKL_REQ_PRES price; it shows 0 when the item is absent.
    /// </summary>
    string Onxxx_GuildMemberPoint(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string val_All = string.Empty;

        long value = 0;

        ItemComponent itemData = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetItemByID(71026L);

        if (itemData != null)
        {
            value = itemData.GetVarValue(11L);
        }

        val_All = CSUtils.Instance.GetString_Currency(value);

        return val_All;
    }

    string Onxxx_UseBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        if (IsUsable(keyValue))
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, "GuildSkill_1078", true);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, "GuildSkill_1078", true);
        }
        
        return string.Empty;
    }

    /// <summary>
    /// Enables or disables the upgrade button from IsUpgradable and sets its visual state to match;
    /// the check is repeated at click time in OnClick_UpgradeBtn.
    /// </summary>
    string Onxxx_UpgradeBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        UIButton button = cgo.GetComponent<UIButton>();
        if(IsUpgradable(keyValue))
        {
            button.isEnabled = true;
            //버튼 상태 업.
            TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, "GuildSkill_1078", true);
        }
        else
        {
            button.isEnabled = false;
            //버튼 상태 다운.
            TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, "GuildSkill_1076", false);
        }

        return string.Empty;
    }

    /// <summary>
    /// The default text applies when keyValue is 0 or less; for a real key an unaffordable skill
    /// gets replacement text in bright red, and an affordable one resets the label to white.
    /// </summary>
    string Onxxx_UseBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string val_All = string.Empty;

        val_All = CSUtils.GetLocalString("CSG1_30__3"); 


        if (keyValue > 0)
        {
            UILabel label = cgo.GetComponent<UILabel>();
            if(!IsUsable(keyValue))
            {
                Color c;
                // The color constant is stored without a leading '#', so one is prepended for
                // HTML-style parsing.
                ColorUtility.TryParseHtmlString("#" + CSReadOnly.COLOR_HEX_RED_BRIGHT, out c);

                val_All = CSUtils.GetLocalString("CSG1_30__12");

                label.color = c;
            }
            else
            {
                label.color = Color.white;
            }
        }
        

        return val_All;
    }

    string Onxxx_UpgradeBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string val_All = string.Empty;

        //스킬 업그레이드
        val_All = CSUtils.GetLocalString("CSG1_30__5");
        
        return val_All;
    }

    /// <summary>
    /// Icon, name, level and price handlers leave the control empty for keyValue 0 or less, and
    /// otherwise read the GuildSkill row with that key.
    /// </summary>
    string Onxxx_GuildSkillIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string val_All = string.Empty;

        if ( keyValue > 0 )
        {
            val_All = CSVDataParser.Instance.GetCSVData("GuildSkill", "GLDSKL_ICON", keyValue);
        }

        return val_All;
    }

    string Onxxx_GuildSkillName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string val_All = string.Empty;

        if ( keyValue > 0 )
        {
            val_All = CSVDataParser.Instance.GetKoreanName("GuildSkill", "GLDSKL_NAME", keyValue);
        }
        
        return val_All;
    }

    string Onxxx_GuildSkillLevel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string val_All = string.Empty;
        
        if ( keyValue > 0 )
        {
            val_All = string.Format("Lv. {0}", CSVDataParser.Instance.GetCSVIntData("GuildSkill", "GLDSKL_CURLV", keyValue));
        }

        return val_All;
    }

    /// <summary>
    /// The formatted price is wrapped in an NGUI color tag, white when IsUsable holds and bright
    /// red otherwise; the tag is closed with "[-]" before the localized suffix, so the suffix keeps
    /// the label's default color.
    /// </summary>
    string Onxxx_GuildSkillPrice(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string val_All = string.Empty;


        if ( keyValue > 0 )
        {
            long price = CSVDataParser.Instance.GetCSVIntData("GuildSkill", "GLDSKL_REQ_PRES", keyValue);

            if (IsUsable(keyValue))
            {
                val_All += "[";
                val_All += CSReadOnly.COLOR_HEX_WHITE;
                val_All += "]";
            }
            else
            {
                val_All += "[";
                val_All += CSReadOnly.COLOR_HEX_RED_BRIGHT;
                val_All += "]";
            }

            val_All += CSUtils.Instance.GetString_Currency(price);
            val_All += "[-]";

            //당
            val_All += CSUtils.GetLocalString("CSG1_30__6");
        }

        return val_All;
    }

    /// <summary>
    /// Shows the sprite fully opaque while the player holds the buff named by the skill's
    /// GLDSKL_PBUF column, and hides it with alpha 0 otherwise.
    /// </summary>
    string Onxxx_UseState(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
		string val_All = string.Empty;
        
        if (keyValue > 0)
        {
            long bufID = CSVDataParser.Instance.GetCSVIntData("GuildSkill", "GLDSKL_PBUF", keyValue);

            PlayerBuf buf = CSPlayer.Instance.GetMyPlayerBuf(bufID);

            if(buf != null)
            {
                UISprite sprite = cgo.GetComponent<UISprite>();
                sprite.alpha = 1;
            }
            else
            {
                UISprite sprite = cgo.GetComponent<UISprite>();
                sprite.alpha = 0;
            }
        }
            
        return val_All;
    }

    string Onxxx_UseStateLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string val_All = string.Empty;

        //USE
        val_All = CSUtils.GetLocalString("CSG1_30__7");

        return val_All;
    }

    /// <summary>
    /// Formats the remaining buff time the same way as GetBuffTimeLabel, but with different
    /// localized day and hour suffixes.
    /// </summary>
    string Onxxx_UseStateTime(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
		string val_All = string.Empty;

        if (keyValue > 0)
        {
            long bufID = CSVDataParser.Instance.GetCSVIntData("GuildSkill", "GLDSKL_PBUF", keyValue);

            PlayerBuf buf = CSPlayer.Instance.GetMyPlayerBuf(bufID);

            if (buf != null)
            {
                long aGuildID = CSPlayer.Instance.Get_GuildID_Me();
                Guild guild = GuildManager.Instance.Find_Guild(aGuildID);

                if (guild != null)
                {
                    GuildBuilding building = guild.FindBuilding(keyValue);

                    long value;
                    buf.GetData(10505L, out value);
                    DateTime dateTime = CSUtils.GetConvertedDateTimeFromLong(value);

                    TimeSpan? diff = dateTime - TSingleton<CSTimeManager>.Instance.GetCurSyncTime();

                    if (diff.HasValue)
                    {
                        if (diff.Value.CompareTo(TimeSpan.Zero) > 0)
                        {
                            if (diff.Value.TotalHours > 24)
                            {
                                val_All = diff.Value.Days.ToString();
                                val_All += CSUtils.GetLocalString("CSG1_30__8");

                                val_All += diff.Value.Hours.ToString();
                                val_All += CSUtils.GetLocalString("CSG1_30__9");
                            }
                            else
                            {
                                string resultTime = string.Format("{0:00}:{1:00}:{2:00}", diff.Value.Hours, diff.Value.Minutes, diff.Value.Seconds);
                                string remove0 = resultTime.Substring(0, 3);

                                if (remove0 == "00:")
                                {
                                    resultTime = resultTime.Substring(3, resultTime.Length - 3);
                                }
                                val_All += string.Format("({0})", resultTime);
                            }
                        }
                    }
                }
            }
        }
		
        return val_All;
    }

    /// <summary>
    /// Refreshes the resource list and the skill grid every half second until it is stopped by name
    /// in OnDestroy.
    /// </summary>
    IEnumerator UpdateRemainTime()
    {
        while (true)
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g1_30", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g1_30_2_1_ResourceList");
            TSingleton<UIPrefabManager>.Instance.UpdateGrid("g1_30", "g1_30_2_2_1_0_Grid", 0);

            yield return new WaitForSeconds(0.5f);
        }
    }


    void OnClick_CloseBtn()
    {
        OnBackButton();
    }

    /// <summary>
    /// A GuildSkillUseBtn notice for this window opens g1_32 with the key instead of acting;
    /// otherwise the skill is used immediately and its row timer restarts so the active-time
    /// display begins.
    /// </summary>
    void OnClick_UseBtn(GameObject go)
    {
        UIContents content = go.GetComponent<UIContents>();
        long keyValue = content.GetKeyValue();

        if (IsUsable(keyValue))
        {
            if (TSingleton<CSNoticeWrapper>.Instance.IsNotice(name, "GuildSkillUseBtn"))
            {
                TSingleton<UIPrefabManager>.Instance.UIValOpen("g1_32", 0, keyValue);
            }
            else
            {
                GuildManager.Instance.ActUseGuildSkill(keyValue);
                UpdateSkillTimer(keyValue);
            }
        }
        else
        {
            //MessageBox
            MsgSystem2.Instance.OnMessage("SYS_LACK_GUILDMONEY_NoSelec");
        }
    }

    /// <summary>
    /// The failing branch only logs in debug builds, so the user gets no message here.
    /// </summary>
    void OnClick_UpgradeBtn(GameObject go)
    {
        UIContents content = go.GetComponent<UIContents>();
        long keyValue = content.GetKeyValue();

        if (IsUpgradable(keyValue))
        {
            TSingleton<UIPrefabManager>.Instance.UIValOpen("g1_31", 0, keyValue);
        }
        else
        {
            if (CSUtils.IsDebug())
            {
                Debug.Log("군단 레벨이 낮아서 할 수 없습니다.");
            }
        }
    }

    /// <summary>
    /// Affordability means variable 11 of nation item 71026 is at least the skill's
    /// GLDSKL_REQ_PRES. Example: price 500 with balance 499 gives false, and 500 gives true. When
    /// the item is missing the balance is 0, so the check passes only for a price of 0 or less.
    /// </summary>
    bool IsUsable(long guildSkillID)
    {
        bool result = false;
        long price = CSVDataParser.Instance.GetCSVIntData("GuildSkill", "GLDSKL_REQ_PRES", guildSkillID);
        long value = 0;

        ItemComponent itemData = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetItemByID(71026L);

        if (itemData != null)
        {
            value = itemData.GetVarValue(11L);
        }

        if (value >= price) result = true;

        return result;
    }

    /// <summary>
    /// Checks run in order, and the first failure returns false: current level below max, guild
    /// variable 18003 at least the required level, guild variable 18006 at least the required cost,
    /// and member variable 18103 exactly 1. Requirements come from the next level's row, key + 1;
    /// for key 3001 they are read from row 3002. When the guild or member is not found, the checks
    /// that need it are skipped rather than failed.
    /// </summary>
    bool IsUpgradable(long guildSkillID)
    {
        bool result = false;

        //혹시 최대치이면..
        long curLevel = CSVDataParser.Instance.GetCSVIntData("GuildSkill", "GLDSKL_CURLV", guildSkillID);
        long maxLevel = CSVDataParser.Instance.GetCSVIntData("GuildSkill", "GLDSKL_MAXLV", guildSkillID);

        if(curLevel >= maxLevel)
        {
            return false;
        }

        //군단 레벨이 해당하는 길드부지 레벨보다 낮으면..
        long requireLevel = CSVDataParser.Instance.GetCSVIntData("GuildSkill", "GLDSKL_LV_VALUE", guildSkillID + 1);
        long aGuildID = CSPlayer.Instance.Get_GuildID_Me();
        Guild guild = GuildManager.Instance.Find_Guild(aGuildID);

        if (guild != null)
        {
            long guildLevel = guild.GetVarValue(18003L);

            if (guildLevel < requireLevel)
            {
                return false;
            }
        }

        //필요한 길드포인트가 모잘라도..
        long requirePoint = CSVDataParser.Instance.GetCSVIntData("GuildSkill", "GLDSKL_COST_VALUE", guildSkillID + 1);
        long aGuildPoint = 0;

        if (guild != null)
        {
            aGuildPoint = guild.GetVarValue(18006L);

            if (aGuildPoint < requirePoint)
            {
                return false;
            }
        }

        
        //권한이 없으면
        GuildMember member = GuildManager.Instance.Find_GuildMember(aGuildID, CSPlayer.Instance.GetMyAID());

        if (member != null)
        {
            long gmLevel = member.GetVarValue(18103L);

            if (gmLevel != 1)
            {
                return false;
            }
        }
        
        return true;
    }
    

    /// <summary>
    /// Shows the row's Use overlay at once; while the buff lasts, it refreshes alarms once and then
    /// updates the time label every half second. When the buff ends, the overlay is hidden and the
    /// coroutine removes its own mSkillTimerDic entry. If the skill is not active at start, the
    /// loop is skipped and the overlay is shown and hidden in the same frame.
    /// </summary>
    IEnumerator UpdateSkillTimerUI(long keyValue)
    {
        GameObject go = mGridObjDic[keyValue];
        bool isAlarmUpdate = false;
        bool isUsing = IsUsingSkill(keyValue);

        // These child paths must exist under the row, because .gameObject and GetComponent are
        // called on the results without null checks.
        GameObject useObj = go.transform.Find("g1_30_2_2_1_0_0_1_UseBtn/g1_30_2_2_1_0_0_1_1_Use").gameObject;
        GameObject alarmObj = go.transform.Find("g1_30_2_2_1_0_0_1_UseBtn/g1_30_2_2_1_0_0_1_2_Alarm").gameObject;
        UILabel timeLabel = useObj.transform.Find("g1_30_2_2_1_0_0_1_1_1_Time").GetComponent<UILabel>();

        OnUpdateAlarm(alarmObj, keyValue);
        useObj.SetActive(true);
        
        while (isUsing)
        {
            if (!isAlarmUpdate)
            {
                // Runs only on the first active pass, so the global alarm refresh happens once per
                // timer rather than every half second.
                TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
                OnUpdateAlarm(alarmObj, keyValue);
                isAlarmUpdate = true;
            }

            timeLabel.text = GetBuffTimeLabel(keyValue);

            yield return new WaitForSeconds(0.5f);

            isUsing = IsUsingSkill(keyValue);
        }

        useObj.SetActive(false);
        mSkillTimerDic.Remove(keyValue);

        yield return null;
    }

    /// <summary>
    /// Remaining time is the buff's end value (data 10505, converted to DateTime) minus the synced
    /// current time, and nothing is shown once it reaches zero. Above 24 hours it shows days and
    /// hours, e.g. 30h gives 1 day and 6 hours. Otherwise it shows "(hh:mm:ss)" with a leading
    /// "00:" stripped, e.g. 0h12m7s becomes "(12:07)" and 1h5m3s stays "(01:05:03)".
    /// </summary>
    string GetBuffTimeLabel(long keyValue)
    {
        string val_All = string.Empty;

        if (keyValue > 0)
        {
            long bufID = CSVDataParser.Instance.GetCSVIntData("GuildSkill", "GLDSKL_PBUF", keyValue);

            PlayerBuf buf = CSPlayer.Instance.GetMyPlayerBuf(bufID);

            if (buf != null)
            {
                long aGuildID = CSPlayer.Instance.Get_GuildID_Me();
                Guild guild = GuildManager.Instance.Find_Guild(aGuildID);

                if (guild != null)
                {
                    GuildBuilding building = guild.FindBuilding(keyValue);

                    long value;
                    buf.GetData(10505L, out value);
                    DateTime dateTime = CSUtils.GetConvertedDateTimeFromLong(value);

                    TimeSpan? diff = dateTime - TSingleton<CSTimeManager>.Instance.GetCurSyncTime();

                    if (diff.HasValue)
                    {
                        if (diff.Value.CompareTo(TimeSpan.Zero) > 0)
                        {
                            if (diff.Value.TotalHours > 24)
                            {
                                val_All = diff.Value.Days.ToString();
                                val_All += CSUtils.GetLocalString("CSG1_30__10");

                                val_All += diff.Value.Hours.ToString();
                                val_All += CSUtils.GetLocalString("CSG1_30__11");
                            }
                            else
                            {
                                string resultTime = string.Format("{0:00}:{1:00}:{2:00}", diff.Value.Hours, diff.Value.Minutes, diff.Value.Seconds);
                                string remove0 = resultTime.Substring(0, 3);

                                if (remove0 == "00:")
                                {
                                    resultTime = resultTime.Substring(3, resultTime.Length - 3);
                                }

                                val_All += string.Format("({0})", resultTime);
                            }
                        }
                    }
                }
            }
        }

        return val_All;
    }

    /// <summary>
    /// A skill counts as in use exactly when the player holds the buff ID stored in the skill's
    /// GLDSKL_PBUF column.
    /// </summary>
    bool IsUsingSkill(long keyValue)
    {
        bool result = false;

        if (keyValue > 0)
        {
            long bufID = CSVDataParser.Instance.GetCSVIntData("GuildSkill", "GLDSKL_PBUF", keyValue);

            PlayerBuf buf = CSPlayer.Instance.GetMyPlayerBuf(bufID);

            if (buf != null)
            {
                result = true;
            }
        }

        return result;
    }

    /// <summary>
    /// Walks every grid child and refreshes any alarm it finds, tolerating a missing grid object,
    /// builder, child or alarm at each step.
    /// </summary>
    void OnUpdateGridAlarm()
    {
        GameObject go = GetGameObject("g1_30_2_2_1_0_Grid");

        if (go == null) return;

        NGUIGridBuilder grid = go.GetComponent<NGUIGridBuilder>();

        if (grid != null)
        {
            int childCount = grid.GetChildCount();

            for (int i = 0; i < childCount; i++)
            {
                GameObject parent = grid.GetChild_Par1(i);

                if (parent != null)
                {
                    Transform alarmObj = parent.transform.Find("g1_30_2_2_1_0_0_1_2_Alarm");

                    if (alarmObj != null)
                    {
                        long keyValue = grid.GetSortData_KeyValue(i);

                        OnUpdateAlarm(alarmObj.gameObject, keyValue);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The alarm shows only when the skill is affordable and not already active. When hidden, the
    /// scale is reset to the tween's start value so the icon does not stay at a mid-animation size.
    /// The object must carry both a TweenScale and a UISprite.
    /// </summary>
    void OnUpdateAlarm(GameObject a_GO, long guildSkillID)
    {
        if (a_GO == null) return;

        bool result = false;

        if(IsUsable(guildSkillID))
        {
            result = !IsUsingSkill(guildSkillID);
        }

        TweenScale tween = a_GO.GetComponent<TweenScale>();
        UISprite sprite = a_GO.GetComponent<UISprite>();

        if (result)
        {
            sprite.enabled = true;
            tween.enabled = true;
        }
        else
        {
            sprite.enabled = false;
            tween.enabled = false;
            tween.transform.localScale = tween.from;
        }
    }

    /// <summary>
    /// Performs the same one-time refresh that UpdateRemainTime repeats on its interval.
    /// </summary>
    public void InitUI()
    {
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g1_30", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g1_30_2_1_ResourceList");
        TSingleton<UIPrefabManager>.Instance.UpdateGrid("g1_30", "g1_30_2_2_1_0_Grid", 0);
    }

    /// <summary>
    /// keyValue must already be in mGridObjDic, since the indexer throws for a missing key. Any
    /// running timer for the key is stopped before a new one replaces its entry, so each row has at
    /// most one timer.
    /// </summary>
    public void UpdateSkillTimer(long keyValue)
    {
        GameObject go = mGridObjDic[keyValue];

        if (go == null) return;

        if (mSkillTimerDic.ContainsKey(keyValue) && mSkillTimerDic[keyValue] != null)
        {
            StopCoroutine(mSkillTimerDic[keyValue]);
        }

        mSkillTimerDic[keyValue] = StartCoroutine("UpdateSkillTimerUI", keyValue);
    }
}
