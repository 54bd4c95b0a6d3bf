/*
 * Fills a dungeon troop info panel for the troop object whose id arrives as the key value. Each
 * control handler registered in InitUIManager looks up the DunTroopsObject and branches on its
 * group type (value 16307). Type 1 reads rows of the TroopsPosition table keyed by the position
 * value 16305, and type 0 reads data of the owner id in value 16304. The HP handler restarts the
 * UpdateHP coroutine, which polls the object and drives the slider; OnDestroy and OnDisable stop
 * it by name. The attack and info buttons read the troop id from the clicked button's UIContents
 * and lead to an attack, an info page or a scout request.
 */
using System.Collections;
using System.Collections.Generic;
using LanvoTra.PlayerData;
using UnityEngine;

public class CSG46_5 : CSHUDController {
    private long m_TargetAID;
    private long m_TargetTOID;

    public CSG46_5() {
    }

    /// <summary>
    /// Release runs first, then UpdateHP is stopped by its string name, which matches only
    /// coroutines started with the string overload of StartCoroutine, as the HP handler does.
    /// </summary>
    protected override void OnDestroy() {
        this.Release();
        base.StopCoroutine("UpdateHP");
    }

    /// <summary>
    /// Disabling just this behaviour does not halt its coroutines in Unity, so the explicit stop
    /// keeps UpdateHP from writing to the slider while the panel is disabled.
    /// </summary>
    public void OnDisable() {
        base.StopCoroutine("UpdateHP");
    }

    /// <summary>
    /// Maps control names to value providers, and several g46_5 controls reuse handlers named after
    /// g38_3 controls. Each handler returns a string and sets a ScriptNameType that marks how that
    /// string is used.
    /// </summary>
    protected override void InitUIManager() {
        this.SpecialControlHandler.Add("g46_5_0_1_1_Icon",
            new ProcessSpecialControlFn(this.Onxxx_g46_5_0_1_1_Icon));
        this.SpecialControlHandler.Add("g46_5_0_2_RankIcon",
            new ProcessSpecialControlFn(this.Onxxx_g38_3_4_6_2_RankIcon));
        this.SpecialControlHandler.Add("g46_5_0_3_Name",
            new ProcessSpecialControlFn(this.Onxxx_g38_3_4_6_3_Name));
        this.SpecialControlHandler.Add("g46_5_0_4_Power",
            new ProcessSpecialControlFn(this.Onxxx_g38_3_4_6_4_Power));
        this.SpecialControlHandler.Add("g46_5_0_5_HP",
            new ProcessSpecialControlFn(this.Onxxx_g38_3_4_6_5_HP));

        this.SpecialControlHandler.Add("g46_5_0_6_0_Name",
            new ProcessSpecialControlFn(this.Onxxx_g38_3_4_6_6_0_Name));
        this.SpecialControlHandler.Add("g46_5_0_7_0_Name",
            new ProcessSpecialControlFn(this.Onxxx_g38_3_4_6_7_0_Name));

        this.SpecialControlHandler.Add("g46_5_0_6_1_Icon",
            new ProcessSpecialControlFn(this.Onxxx_g46_5_0_6_1_Icon));
        this.SpecialControlHandler.Add("g46_5_0_6_2_Count",
            new ProcessSpecialControlFn(this.Onxxx_g46_5_0_6_2_Count));

        this.InitButtonHandler();
    }

    /// <summary>
    /// Every message first removes this panel from the UI stack by its GameObject name, and only
    /// then does the base class handle it.
    /// </summary>
    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par) {
        TSingleton<UIPrefabManager>.Instance.RemoveUIStack(base.name);
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }

    /// <summary>
    /// Both buttons pass their own GameObject to the handler, and the handler reads the troop id
    /// from that object's UIContents.
    /// </summary>
    protected void InitButtonHandler() {
        base.EventButtonAdder_ParamGameObject("g46_5_0_6_AttackBtn", "OnClick_AttackBtn");
        base.EventButtonAdder_ParamGameObject("g46_5_0_7_InfoBtn", "OnClick_Info");
    }

    /// <summary>
    /// An attack needs the squad returned for argument 20 to have at least one commander in
    /// formation; with none, a formation-fail message shows and nothing else runs. For a troop
    /// whose state is not 3, group type 1 also needs the player's order count to reach the
    /// TPOS_NEED_ORDER value of its position: 5 against a need of 3 attacks, while 2 against 3
    /// shows SYS_DUNGEON_NOSUPPRESS. Group type 0 attacks without that check, and other types, a
    /// missing UIContents or a missing object do nothing.
    /// </summary>
    private void OnClick_AttackBtn(GameObject a_GO) {
        long currentSquadTID = CSPlayer.Instance.GetPlayerNation().GetCurrentSquadTID(20);
        long mainNationDetachmentMCount =
            CSPlayer.Instance.GetPlayerNation().GetSquadCommanderCount_Formation(currentSquadTID);
        if (mainNationDetachmentMCount <= 0) {
            MsgSystem2.Instance.OnMessage("TEXTBOX_JEWEL_NPC_FORMATION_FAIL", 0, 0, null, null, null);
            return;
        }

        UIContents contents = a_GO.GetComponent<UIContents>();
        if (contents != null) {
            long keyValue = contents.GetKeyValue();
            DunTroopsObject dunTroopsObject = DungeonManager.Instance.GetDunTroopsObject(keyValue);
            if (dunTroopsObject != null) {
                long state = dunTroopsObject.GetVarValue(16311);
                if (state != 3) {
                    long groupType = dunTroopsObject.GetVarValue(16307);
                    if (groupType == 1) {
                        long position = dunTroopsObject.GetVarValue(16305);

                        long m_Data1 = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NEED_ORDER",
                            position);
                        long myOrderCount = CSPlayer.Instance.GetMyOrder();
                        if (myOrderCount >= m_Data1) {
                            CSCharacterObjectInfoManager.Instance.AttackTroopsObject();
                        }
                        else {
                            MsgSystem2.Instance.OnMessage("SYS_DUNGEON_NOSUPPRESS", 0, 0, null, null, null);
                        }
                    }
                    else if (groupType == 0) {
                        CSCharacterObjectInfoManager.Instance.AttackTroopsObject();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Group type 1 opens page g25_1, fills it from the position id with a second argument of 2 and
    /// refreshes its tabs; the manager registered as g25_1 must be a CSG25_1 or the cast throws.
    /// Group type 0 requests scout info through CSGameConnector, but only when the owner id found
    /// is above zero.
    /// </summary>
    private void OnClick_Info(GameObject a_GO) {
        UIContents contents = a_GO.GetComponent<UIContents>();
        if (contents != null) {
            long keyValue = contents.GetKeyValue();
            DunTroopsObject dunTroopsObject = DungeonManager.Instance.GetDunTroopsObject(keyValue);
            if (dunTroopsObject != null) {
                long groupType = dunTroopsObject.GetVarValue(16307);
                if (groupType == 1) {
                    long position = dunTroopsObject.GetVarValue(16305);

                    TSingleton<UIPrefabManager>.Instance.UIOpen("g25_1", true, false);
                    CSG25_1 a_Page = (CSG25_1)TSingleton<UIPrefabManager>.Instance.GetUIManager("g25_1");
                    a_Page.UpdateUserInfo(position, 2);
                    a_Page.UpdateTab();
                }
                else if (groupType == 0) {
                    long userAId = DungeonManager.Instance.GetUserAIDByDunTroopsObject(keyValue);
                    if (userAId > 0) {
                        CSGameConnector.Instance.RequestScoutUserInfo(userAId);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Group type 1 maps the position to a TPOS_GENERAL_CMD commander TID and uses its
    /// CMD_PORTRAIT_MR image only when the TID is positive. Group type 0 reads player data (0,
    /// 10084) of the owner id and looks that TID up the same way. The result is empty when the
    /// object, the player info or a known group type is missing.
    /// </summary>
    private string Onxxx_g46_5_0_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue,
        out ScriptNameType a_ResultType, List<long> a_Par) {
        a_ResultType = ScriptNameType.ImageName;

        string ret = string.Empty;
        DunTroopsObject a2 = DungeonManager.Instance.GetDunTroopsObject(a_KeyValue);
        if (a2 != null) {
            long groupType = a2.GetVarValue(16307);
            if (groupType == 1) {
                long position = a2.GetVarValue(16305);
                long generalCmdTid = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_GENERAL_CMD",
                    position);
                if (generalCmdTid > 0)
                    ret = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", generalCmdTid);
            }
            else if (groupType == 0) {
                var userAId = a2.GetVarValue(16304);
                PlayerInfoManager userInfo = CSPlayer.Instance.GetPlayerInfo(userAId);
                if (userInfo != null) {
                    long importantCmdTid = CSPlayer.Instance.GetPlayerInfo(userAId)
                        .GetPlayerData(0, 10084);

                    ret = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", importantCmdTid);
                }
            }
        }

        return ret;
    }

    /// <summary>
    /// Picks the first ClassIcon row, in GetColumnKeyList order, whose GWAR_CLSICON_CLASSMAX is at
    /// least the power. With maxima of 1000, 5000 and 20000, a power of 3000 stops at the second
    /// row. A power above every maximum leaves the icon empty. An unknown group type keeps the
    /// power at 0, which matches the first row whose maximum is not negative.
    /// </summary>
    private string Onxxx_g38_3_4_6_2_RankIcon(GameObject a_GO, long a_KeyName, long a_KeyValue,
        out ScriptNameType a_ResultType, List<long> a_Par) {
        a_ResultType = ScriptNameType.ImageName;

        string ret = string.Empty;
        DunTroopsObject a2 = DungeonManager.Instance.GetDunTroopsObject(a_KeyValue);
        if (a2 != null) {
            long power = 0;

            long groupType = a2.GetVarValue(16307);
            if (groupType == 1) {
                long position = a2.GetVarValue(16305);
                power = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_POWER", position);
            }
            else if (groupType == 0) {
                var userAId = a2.GetVarValue(16304);
                power = CSPlayer.Instance.GetLastMaxPower(userAId);
            }

            string iconName = string.Empty;
            List<long> csv = CSVDataParser.Instance.GetColumnKeyList("ClassIcon");
            for (int ii = 0; ii < csv.Count; ++ii) {
                long classMax = CSVDataParser.Instance.GetCSVIntData("ClassIcon", "GWAR_CLSICON_CLASSMAX", csv[ii]);
                if (power <= classMax) {
                    iconName = CSVDataParser.Instance.GetCSVData("ClassIcon", "GWAR_CLSICON_ICON", csv[ii]);
                    break;
                }
            }

            ret = iconName;
        }

        return ret;
    }

    /// <summary>
    /// Group type 1 shows the GetKoreanName text of TPOS_STRING for the position, group type 0
    /// shows the owner's player name, and other types show an empty string.
    /// </summary>
    private string Onxxx_g38_3_4_6_3_Name(GameObject a_GO, long a_KeyName, long a_KeyValue,
        out ScriptNameType a_ResultType, List<long> a_Par) {
        a_ResultType = ScriptNameType.StringName;

        string ret = string.Empty;
        DunTroopsObject a2 = DungeonManager.Instance.GetDunTroopsObject(a_KeyValue);
        if (a2 != null) {
            long groupType = a2.GetVarValue(16307);
            if (groupType == 1) {
                long position = a2.GetVarValue(16305);
                ret = CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_STRING", position);
            }
            else if (groupType == 0) {
                var userAId = a2.GetVarValue(16304);
                ret = CSUsersInfo.Instance.GetPlayerName(userAId);
            }
        }

        return ret;
    }

    /// <summary>
    /// Uses the same power sources as the rank icon, formats the power with GetString_Currency and
    /// places it into the CSG38_3__21 local format string. A power of 0 from an unknown group type
    /// is still formatted and shown.
    /// </summary>
    private string Onxxx_g38_3_4_6_4_Power(GameObject a_GO, long a_KeyName, long a_KeyValue,
        out ScriptNameType a_ResultType, List<long> a_Par) {
        a_ResultType = ScriptNameType.StringName;

        string ret = string.Empty;
        DunTroopsObject a2 = DungeonManager.Instance.GetDunTroopsObject(a_KeyValue);
        if (a2 != null) {
            long power = 0;

            long groupType = a2.GetVarValue(16307);
            if (groupType == 1) {
                long position = a2.GetVarValue(16305);
                power = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_POWER", position);
            }
            else if (groupType == 0) {

                var userAId = a2.GetVarValue(16304);
                power = CSPlayer.Instance.GetLastMaxPower(userAId);
            }

            ret = CSUtils.Instance.GetString_Currency(power);
            ret = string.Format(CSUtils.GetLocalString("CSG38_3__21"), ret);
        }

        return ret;
    }

    /// <summary>
    /// Returns an empty string with ScriptNameType.None, because the slider is driven by UpdateHP
    /// and not by this return value. The running coroutine is stopped first, so a refresh or a new
    /// troop id does not leave two pollers writing the same slider. It is restarted only for group
    /// types 1 and 0.
    /// </summary>
    private string Onxxx_g38_3_4_6_5_HP(GameObject a_GO, long a_KeyName, long a_KeyValue,
        out ScriptNameType a_ResultType, List<long> a_Par) {
        a_ResultType = ScriptNameType.None;

        string ret = string.Empty;

        base.StopCoroutine("UpdateHP");

        DunTroopsObject toObj = DungeonManager.Instance.GetDunTroopsObject(a_KeyValue);
        if (toObj != null) {
            long groupType = toObj.GetVarValue(16307);

            if (groupType == 1) {
                base.StartCoroutine("UpdateHP", a_KeyValue);
            }
            else if (groupType == 0) {
                base.StartCoroutine("UpdateHP", a_KeyValue);
            }
        }

        return ret;
    }

    /// <summary>
    /// The text is always the CSG38_3__3 local string; only the layout depends on the group type.
    /// Type 1 gets font size 14 at local y 8, and type 0 gets size 18 at the origin. Without a
    /// UILabel or a troop object the layout is left as it was.
    /// </summary>
    private string Onxxx_g38_3_4_6_6_0_Name(GameObject a_GO, long a_KeyName, long a_KeyValue,
        out ScriptNameType a_ResultType, List<long> a_Par) {
        a_ResultType = ScriptNameType.StringName;

        UILabel comp = a_GO.GetComponent<UILabel>();
        if (comp) {
            DunTroopsObject a2 = DungeonManager.Instance.GetDunTroopsObject(a_KeyValue);
            if (a2 != null) {
                long groupType = a2.GetVarValue(16307);
                if (groupType == 1) {
                    comp.fontSize = 14;
                    a_GO.transform.localPosition = new Vector3(0, 8, 0);
                }
                else if (groupType == 0) {
                    comp.fontSize = 18;
                    a_GO.transform.localPosition = Vector3.zero;
                }
            }
        }

        return CSUtils.GetLocalString("CSG38_3__3");
    }

    private string Onxxx_g38_3_4_6_7_0_Name(GameObject a_GO, long a_KeyName, long a_KeyValue,
        out ScriptNameType a_ResultType, List<long> a_Par) {
        a_ResultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG38_3__4");
    }

    /// <summary>
    /// The Common_1008 image is set only for group type 1; every other type gets an empty image
    /// name.
    /// </summary>
    private string Onxxx_g46_5_0_6_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue,
        out ScriptNameType a_ResultType, List<long> a_Par) {
        a_ResultType = ScriptNameType.ImageName;

        string ret = string.Empty;
        DunTroopsObject a2 = DungeonManager.Instance.GetDunTroopsObject(a_KeyValue);
        if (a2 != null) {
            long groupType = a2.GetVarValue(16307);
            if (groupType == 1) {
                ret = "Common_1008";
            }
            else if (groupType == 0) {
            }
        }

        return ret;
    }

    /// <summary>
    /// For group type 1 this shows the raw TPOS_NEED_ORDER text, the same column OnClick_AttackBtn
    /// compares with the player's order count; other types show nothing.
    /// </summary>
    private string Onxxx_g46_5_0_6_2_Count(GameObject a_GO, long a_KeyName, long a_KeyValue,
        out ScriptNameType a_ResultType, List<long> a_Par) {
        a_ResultType = ScriptNameType.StringName;

        string ret = string.Empty;
        DunTroopsObject a2 = DungeonManager.Instance.GetDunTroopsObject(a_KeyValue);
        if (a2 != null) {
            long groupType = a2.GetVarValue(16307);
            if (groupType == 1) {
                long position = a2.GetVarValue(16305);
                ret = CSVDataParser.Instance.GetCSVData("TroopsPosition", "TPOS_NEED_ORDER", position);
            }
            else if (groupType == 0) {
            }
        }

        return ret;
    }

    /// <summary>
    /// A missing object, HP control or UISlider ends the coroutine before anything is drawn. Each
    /// poll divides value 16309 by 100, so 45 sets the slider to 0.45 and 100 fills it. The loop
    /// ends only when the state value reads 3, which empties the slider, or when the coroutine is
    /// stopped by name.
    /// </summary>
    private IEnumerator UpdateHP(long a_TargetTOID) {
        var toObj = DungeonManager.Instance.GetDunTroopsObject(a_TargetTOID);
        if (toObj == null)
            yield break;

        var hpSliderObj = GetGameObject("g46_5_0_5_HP");
        if (hpSliderObj == null)
            yield break;

        var slider = hpSliderObj.GetComponent<UISlider>();
        if (slider == null)
            yield break;

        slider.value = 0f;

        long hp = toObj.GetVarValue(16309);

        // A single WaitForSeconds is reused for every 0.3-second poll instead of allocating a new
        // one each time.
        WaitForSeconds delay = new WaitForSeconds(0.3f);

        while (toObj != null) {
            long state = toObj.GetVarValue(16311);
            if (state == 3) {
                slider.value = 0f;
                break;
            }

            hp = toObj.GetVarValue(16309);
            slider.value = hp / 100f;

            yield return delay;
        }

        yield return null;
    }
}
