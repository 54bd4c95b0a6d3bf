/*
 * Drives a stage-selection screen around one selected nation TID and its group (act) GID, both
 * read from CSV tables and kept in two fields that the callbacks read. InitUI sets the selection
 * and calls UpdateUI, which messages the right half (scene header, star and mission rewards,
 * troops grid) and the left half (act header, map icon clones) so their bound callbacks re-run.
 * InitUIManager and InitButtonHandler bind control names to those callbacks and to click handlers.
 * Clicks change the selection, send reward requests or open other windows, then redraw one or both
 * halves. Star reward states come from the player's troop star values through GetStarRewardState.
 * A repeating invoke and a coroutine keep the chance timer and order time labels current until
 * OnDestroy stops them.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Each Onxxx callback shares one signature: it receives the bound control (cgo) and a key value,
/// returns a string, and sets resultType (ImageName, StringName or None) to tell the caller how to
/// use that string. None is used where the callback changes the control itself. Cell callbacks in
/// the troops grid get the troops position TID as keyValue; the others ignore it and read the two
/// nation fields.
/// </summary>
public class CSG10_1 : CSHUDController 
{
    // 어느쪽이 그려지고 있는지 체크
    private bool m_IsUsedBuffer = false;

    /// <summary>
    /// Name of the background clone in the "9902_globalsprite" set that the background callback
    /// destroys, if present, before drawing a new one.
    /// </summary>
    private string m_strBG = string.Empty;
	
	/// <summary>
	/// Selected nation (scene) TID; right-half callbacks show empty text or default states while it
	/// is 0 or below.
	/// </summary>
	private long m_NationTID = 0;
	/// <summary>
	/// Group (act) of the selected nation, normally read from the NAT_INDEX column of the nation's
	/// row; the act buttons set it first and derive the TID from it instead.
	/// </summary>
	private long m_NationGID = 0;

    #region 별보상 관련
    /// <summary>
    /// Derived in GetStarRewardState. None means the required star count exceeds what the nation's
    /// troop positions can hold. Ing and Finished come from comparing earned and required stars,
    /// and a Finished step is then refined to Gained or Gainable by the nation's reward step.
    /// </summary>
    private enum StarRewardState
    {
        None,
        Ing,            // 진행중
        Finished,       // 완료 (미획득)
        Gainable,       // 완료 (획득가능)
        Gained,         // 완료(획득완료)
    }
    #endregion

    /// <summary>
    /// Destroys the map icon clones, the g10_4 popup and the background clones. It then stops the
    /// chance-timer invoke, the order-time coroutine and the LeanTweens on this object so none of
    /// them calls back into a destroyed controller, and runs Release last.
    /// </summary>
    protected override void OnDestroy ()
    {
        if (TSingleton<CS2DAssetManager>.Instance.IsClones("g10_2")){
            TSingleton<CS2DAssetManager>.Instance.DestroyClones("g10_2");
        }
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g10_4")){
            TSingleton<UIPrefabManager>.Instance.UIDelete("g10_4");
        }
        if (TSingleton<CS2DAssetManager>.Instance.IsClones("9902_globalsprite")){
            TSingleton<CS2DAssetManager>.Instance.DestroyClones("9902_globalsprite");
        }
        CancelInvoke("OnRemainTimerEvent");
		StopCoroutine("OnUpdateOrderTimeCoroutine");
		TSingleton<CSUtilManager>.Instance.CancelLeanTween(this.gameObject, true );
		Release ();
	}
	
	/// <summary>
	/// Binds control names to callbacks. The binding goes by the key string, so a key and its
	/// handler's name need not match: the g10_1_2_* keys use g10_1_3_* handlers. Toggle and button
	/// bindings are added after the callbacks.
	/// </summary>
	protected override void InitUIManager()
	{
        SpecialControlHandler.Add("g10_1_2_0_1_Label", Onxxx_g10_1_3_7_2_Label);
        SpecialControlHandler.Add("g10_1_2_1_1_Label", Onxxx_g10_1_3_8_2_Label);

        SpecialControlHandler.Add("g10_1_2_2_ChanceBtn", Onxxx_g10_1_3_13_ChanceBtn);
        SpecialControlHandler.Add("g10_1_2_2_0_Icon", Onxxx_g10_1_3_13_1_Icon);
        SpecialControlHandler.Add("g10_1_2_2_1_Label", Onxxx_g10_1_3_13_2_Label);
        SpecialControlHandler.Add("g10_1_2_2_2_RefreshTime", Onxxx_g10_1_3_13_3_RefreshTime);
        SpecialControlHandler.Add("g10_1_2_2_2_0_Label", Onxxx_g10_1_3_13_3_1_Label);
        SpecialControlHandler.Add("g10_1_2_2_3_Lock", Onxxx_g10_1_3_13_4_Lock);
        
        SpecialControlHandler.Add("g10_1_1_0_0_0_Name", Onxxx_g10_1_1_0_0_0_Name);
        SpecialControlHandler.Add("g10_1_1_0_0_1_Name", Onxxx_g10_1_1_0_0_1_Name);
        SpecialControlHandler.Add("g10_1_1_0_1_LeftBtn", Onxxx_g10_1_1_0_1_LeftBtn);
        SpecialControlHandler.Add("g10_1_1_0_2_RightBtn", Onxxx_g10_1_1_0_2_RightBtn);

        SpecialControlHandler.Add("g10_1_3_0_0_1_LeftBtn", Onxxx_g10_1_3_0_0_1_LeftBtn);
        SpecialControlHandler.Add("g10_1_3_0_0_2_RightBtn", Onxxx_g10_1_3_0_0_2_RightBtn);
        SpecialControlHandler.Add("g10_1_3_0_0_3_Label", Onxxx_g10_1_3_0_0_3_Label);
		SpecialControlHandler.Add("g10_1_3_0_0_4_Label", Onxxx_g10_1_3_0_0_4_Label);

		SpecialControlHandler.Add("g10_1_3_0_1_1_Label", Onxxx_g10_1_3_0_1_1_Label);
		SpecialControlHandler.Add("g10_1_3_0_1_2_Label", Onxxx_g10_1_3_0_1_2_Label);

		SpecialControlHandler.Add("g10_1_3_0_1_3_1_0_0_Icon", Onxxx_g10_1_3_0_1_3_1_0_0_Icon);
		SpecialControlHandler.Add("g10_1_3_0_1_3_1_0_1_Label", Onxxx_g10_1_3_0_1_3_1_0_1_Label);
		SpecialControlHandler.Add("g10_1_3_0_1_3_1_0_2_Alarm", Onxxx_g10_1_3_0_1_3_1_0_2_Alarm);
		
		SpecialControlHandler.Add("g10_1_3_0_1_3_1_1_0_Icon", Onxxx_g10_1_3_0_1_3_1_1_0_Icon);
		SpecialControlHandler.Add("g10_1_3_0_1_3_1_1_1_Label", Onxxx_g10_1_3_0_1_3_1_1_1_Label);
		SpecialControlHandler.Add("g10_1_3_0_1_3_1_1_2_Alarm", Onxxx_g10_1_3_0_1_3_1_1_2_Alarm);
		
		SpecialControlHandler.Add("g10_1_3_0_1_3_1_2_0_Icon", Onxxx_g10_1_3_0_1_3_1_2_0_Icon);
		SpecialControlHandler.Add("g10_1_3_0_1_3_1_2_1_Label", Onxxx_g10_1_3_0_1_3_1_2_1_Label);
		SpecialControlHandler.Add("g10_1_3_0_1_3_1_2_2_Alarm", Onxxx_g10_1_3_0_1_3_1_2_2_Alarm);

        SpecialControlHandler.Add("g10_1_3_0_1_4_0_0_0_Icon", Onxxx_g10_1_3_0_1_4_0_0_0_Icon);
        SpecialControlHandler.Add("g10_1_3_0_1_4_0_0_1_Grade", Onxxx_g10_1_3_0_1_4_0_0_1_Grade);
        SpecialControlHandler.Add("g10_1_3_0_1_4_0_1_Amount", Onxxx_g10_1_3_0_1_4_0_1_Amount);
        SpecialControlHandler.Add("g10_1_3_0_1_4_0_2_Mask", Onxxx_g10_1_3_0_1_4_0_2_Mask);
        SpecialControlHandler.Add("g10_1_3_0_1_4_0_3_Alarm", Onxxx_g10_1_3_0_1_4_0_3_Alarm);
		
		SpecialControlHandler.Add("g10_1_3_1_0_0_0_0_BG", Onxxx_g10_1_3_1_0_0_0_0_BG);
		SpecialControlHandler.Add("g10_1_3_1_0_0_0_1_Sprite", Onxxx_g10_1_3_1_0_0_0_1_Sprite);
		SpecialControlHandler.Add("g10_1_3_1_0_0_0_2_Label", Onxxx_g10_1_3_1_0_0_0_2_Label);
        SpecialControlHandler.Add("g10_1_3_1_0_0_0_3_Star", Onxxx_g10_1_3_1_0_0_0_3_Star);
		SpecialControlHandler.Add("g10_1_3_1_0_0_0_4_Btn", Onxxx_g10_1_3_1_0_0_0_4_Btn);
		SpecialControlHandler.Add("g10_1_3_1_0_0_0_4_0_Label", Onxxx_g10_1_3_1_0_0_0_4_0_Label);
		SpecialControlHandler.Add("g10_1_3_1_0_0_0_5_WinImage", Onxxx_g10_1_3_1_0_0_0_5_WinImage);
		SpecialControlHandler.Add("g10_1_3_1_0_0_0_6_Current", Onxxx_g10_1_3_1_0_0_0_6_Current);

		InitToggleHandler ();
		InitButtonHandler ();
	}
	
	protected void InitToggleHandler()
	{
	}
	
	/// <summary>
	/// Buttons are bound by handler method name given as a string, so renaming a handler needs the
	/// matching string changed here. The troops battle button passes its GameObject so the handler
	/// can read the cell's key, and the three star icons pass steps 1, 2 and 3 to one shared
	/// handler.
	/// </summary>
	protected void InitButtonHandler()
	{
		EventButtonAdder ("g10_1_1_0_1_LeftBtn", "OnClick_LeftActBtn");
		EventButtonAdder ("g10_1_1_0_2_RightBtn", "OnClick_RightActBtn");
		
        EventButtonAdder ("g10_1_3_0_0_1_LeftBtn", "OnClick_LeftSceneBtn");
        EventButtonAdder ("g10_1_3_0_0_2_RightBtn", "OnClick_RightSceneBtn");
		
		EventButtonAdder_ParamGameObject ("g10_1_3_1_0_0_0_4_Btn", "OnClick_TroopsBattleBtn");

        EventButtonAdder("g10_1_2_0_InventoryBtn", "OnClick_g10_1_3_7_InventoryBtn");
        EventButtonAdder("g10_1_2_1_ChampionBtn", "OnClick_g10_1_3_8_ChampionBtn");
		EventButtonAdder ("g10_1_2_2_ChanceBtn", "OnClick_ChanceBtn");
		
        EventButtonAdder("g10_1_3_0_1_4_0_MissionBtn", "OnClick_MissionRewardBtn");

        EventButtonAdder("g10_1_3_0_1_3_1_0_0_Icon", "OnClick_StarRewardBtn", 1);
        EventButtonAdder("g10_1_3_0_1_3_1_1_0_Icon", "OnClick_StarRewardBtn", 2);
        EventButtonAdder("g10_1_3_0_1_3_1_2_0_Icon", "OnClick_StarRewardBtn", 3);
	}
	
	/// <summary>
	/// Runs the base back handling, closes the g10_3 popup if it is open and opens the lobby.
	/// Unlike OnClick_g10_1_2_1_BackBtn, it does not delete this UI here.
	/// </summary>
	public override void OnBackButton ()
	{
		base.OnBackButton ();
		
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g10_3")){
			TSingleton<UIPrefabManager>.Instance.UIDelete("g10_3");
		}

		TSingleton<CSOpenUIManager>.Instance.OnOpenUI_Lobby();
	}
	
	/// <summary>
	/// Runs each second while the repeating invoke started by the chance button callback is active.
	/// The message re-runs the callbacks under the refresh-time control, and one of them cancels
	/// this invoke once less than one second remains.
	/// </summary>
	private void OnRemainTimerEvent()
	{
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g10_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g10_1_2_2_2_RefreshTime");
	}
	
	/// <summary>
	/// Closes g10_3 if open, opens the lobby, then deletes this UI by its GameObject name.
	/// </summary>
	private void OnClick_g10_1_2_1_BackBtn()
	{
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g10_3")){
			TSingleton<UIPrefabManager>.Instance.UIDelete("g10_3");
		}
		
		TSingleton<CSOpenUIManager>.Instance.OnOpenUI_Lobby();

		TSingleton<UIPrefabManager>.Instance.UIDelete(this.gameObject.name);
	}
	
	/// <summary>
	/// Moves to the previous act. It looks up the current group's act number, finds the group with
	/// that number minus one, switches to that group's first nation TID and redraws both halves.
	/// For act 3 it looks for act 2; if no class-1 group has that number, GetSelectNationGID
	/// returns 0 and nothing changes.
	/// </summary>
	private void OnClick_LeftActBtn()
	{
		long nationGID = m_NationGID;
		if (nationGID > 0){
			// 현재 선택한 막
			long actNum = CSVDataParser.Instance.GetCSVIntData("NationGroup", "NATG_NUM", nationGID);
			if (actNum > 0){
				long selectNationGID = GetSelectNationGID(actNum-1);
				if (selectNationGID > 0){
					m_NationGID = selectNationGID;
					m_NationTID = TSingleton<CSUtilManager>.Instance.GetFirstNationTIDByNationGID(m_NationGID);
					UpdateUI();
				}
			}
		}
	}
	
	/// <summary>
	/// Works like OnClick_LeftActBtn with act number plus one. For act 3 it needs a class-1 group
	/// numbered 4, otherwise the selection stays.
	/// </summary>
	private void OnClick_RightActBtn()
	{
		long nationGID = m_NationGID;
		if (nationGID > 0){
			// 현재 선택한 막
			long actNum = CSVDataParser.Instance.GetCSVIntData("NationGroup", "NATG_NUM", nationGID);
			if (actNum > 0){
				long selectNationGID = GetSelectNationGID(actNum+1);
				if (selectNationGID > 0){
					m_NationGID = selectNationGID;
					m_NationTID = TSingleton<CSUtilManager>.Instance.GetFirstNationTIDByNationGID(m_NationGID);
					UpdateUI();
				}
			}
		}
	}
	
    /// <summary>
    /// Steps back to the nearest lower nation TID that has a NAT_INDEX, then re-reads its group.
    /// Only the right half is redrawn when the group is unchanged; a group change also redraws the
    /// left half (act header, map icons).
    /// </summary>
    private void OnClick_LeftSceneBtn()
    {
		long order = GetPrevOrderNationTID();
		if (order > 0){
			long saveNationGID = m_NationGID;
			long nationGID = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", order);
			m_NationTID = order;
			m_NationGID = nationGID;
			if (saveNationGID == nationGID){
				UpdateRightUI();	
			}
			else{
				UpdateUI();	
			}
		}
	}
	
	/// <summary>
	/// Advances only when GetNextNationList returns exactly one nation; an empty list or several
	/// candidates leave the selection unchanged. The redraw follows the same same-group rule as the
	/// left scene button.
	/// </summary>
	private void OnClick_RightSceneBtn()
	{
		List<long> list = TSingleton<CSUtilManager>.Instance.GetNextNationList(m_NationTID);
		if (list.Count == 1) {
			long order = list[0];
			long saveNationGID = m_NationGID;
			long nationGID = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", order);
			m_NationTID = order;
			m_NationGID = nationGID;
			if (saveNationGID == nationGID){
				UpdateRightUI();	
			}
			else{
				UpdateUI();	
			}
		}
	}
	
	/// <summary>
	/// The cell's key value is the troops position TID that UpdateTroopsList stored, and its
	/// TPOS_NAT column gives the nation. The squad UI and quest event open only when that nation
	/// TID is positive. A GameObject without UIContents does nothing.
	/// </summary>
	private void OnClick_TroopsBattleBtn (GameObject go)
    {
        UIContents contents = go.GetComponent<UIContents>();
        if (contents != null)
        {
            long troopsTID = contents.GetKeyValue();
            long nationTID = CSVDataParser.Instance.GetCSVIntData ("TroopsPosition", "TPOS_NAT", troopsTID);
            if (nationTID > 0){
                TSingleton<CSOpenUIManager>.Instance.OnOpenUI_Squad (nationTID, troopsTID, 10);

                TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered (1511, troopsTID, string.Empty);
                
            }
        }
	}
	
	/// <summary>
	/// Opens g10_4 with the selected nation TID as its value.
	/// </summary>
	private void OnClick_g10_1_3_5_0_BG()
	{
		TSingleton<UIPrefabManager>.Instance.UIValOpen ("g10_4", 0, m_NationTID);
	}

	/// <summary>
	/// Stores the selected nation TID in the client cache, opens g10_3 with the nation's group
	/// (NAT_INDEX) and refreshes that popup's grid. Nothing happens while no nation is selected.
	/// </summary>
	private void OnClick_g10_1_3_6_PopupBtn()
	{
		if (m_NationTID > 0){
			TSingleton<CSClientCaching>.Instance.m_NationTID = m_NationTID;

            long nationnum = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", m_NationTID);
			TSingleton<UIPrefabManager>.Instance.UIValOpen ("g10_3", 0, nationnum);
			
			TSingleton<UIPrefabManager>.Instance.UpdateGrid("g10_3", "g10_3_2_3_Grid", 0);
		}
	}
	
    /// <summary>
    /// UIOpen returns the base UIManager2, which is cast to CSG4_1 to open the equipment window.
    /// The quest event fires only when the window opened.
    /// </summary>
    private void OnClick_g10_1_3_7_InventoryBtn()
    {
		UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.UIOpen ("g4_1", true);
		if (uiManager != null) 
        {
			((CSG4_1)uiManager).OnOpenUI (CSEnum.INVENTORY.WINDOW_TYPE.EQUIP, false );
            TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered (1512, 0, "g2_3_3_3_InventoryBtn");
        }
    }

    /// <summary>
    /// Same pattern as the inventory button, casting to CSG3_1 and sending the champion button's
    /// name with the quest event.
    /// </summary>
    private void OnClick_g10_1_3_8_ChampionBtn()
    {
		UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.UIOpen ("g3_1", true);
		if (uiManager != null) 
        {
			((CSG3_1)uiManager).OnOpenUI (CSEnum.COMMANDER.WINDOW_TYPE.NONE);
            TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered (1512, 0, "g2_3_3_4_ChampionBtn");
		}
	}
	
	private void OnClick_HelpBtn ()
    {
		UIManager2 uimanager = TSingleton<UIPrefabManager>.Instance.UIOpen ("g42_1", true);
		if (uimanager != null) 
        {
            CSG42_1 g42_1 = (CSG42_1)uimanager;
            g42_1.InitUI(WelcomeInfoType.Notice);
        }
    }
	
    private void OnClick_ChanceBtn()
    {
        TSingleton<CSUIManagerUtils>.Instance.OpenChanceUI();
    }
	
	private void OnClick_g10_1_3_10_SurveyBtn()
	{
	}

	/// <summary>
	/// Acts on the value stored under key 807 of the player's quest progress. Value 2 requests the
	/// reward from the server. Value 1 shows the reward tooltip plus a not-cleared message whose
	/// parameter is the nation's last troops TID. Value 5 shows an already-received message. Any
	/// other value, a missing quest, or a nation without a mission does nothing. The same values
	/// drive the mission button, mask and alarm callbacks.
	/// </summary>
	private void OnClick_MissionRewardBtn()
	{
        if (m_NationTID > 0)
        {
            long missionTID = TSingleton<CSDicDataManager>.Instance.GetQuestIDInNation(m_NationTID);
            if (missionTID > 0) {
				LanvoTra.PlayerData.QuestIng questIng = CSPlayer.Instance.GetPlayerNation().GetQuestIng(missionTID);
				if (questIng != null) {
					long level = 0;
					questIng.GetData(807, out level);
					if (level == 2) {
						TSingleton<CSGamePacket>.Instance.RequestGainQuest(missionTID, 1);
					}else if (level == 1) {
						OpenRewardTooltip(missionTID);

						long troopsTID = TSingleton<CSUtilManager>.Instance.GetLastTroops(m_NationTID);
						List<long> parameters = new List<long>();
						parameters.Add(troopsTID);
						MsgSystem2.Instance.OnMessage("TEXTBOX_QWEST_NONCLEAR", 0, 0, null, parameters, null);
					}else if (level == 5) {
						MsgSystem2.Instance.OnMessage("TEXTBOX_REWARD_ALREADY", 0, 0, null, null, null);
					}
				}
			}
		}
	}

	/// <summary>
	/// param is the star step 1, 2 or 3 set in InitButtonHandler. Gainable sends a claim for the
	/// nation without sending the step, and Finished shows a not-yet-receivable message. Ing
	/// previews the step's reward from the NAT_WINCON_TYPE and NAT_WINCON_ID columns with the step
	/// appended, e.g. step 2 reads NAT_WINCON_TYPE2. Gained and None do nothing.
	/// </summary>
	private void OnClick_StarRewardBtn(int param)
	{
		StarRewardState state = GetStarRewardState(param);
		if (StarRewardState.Gainable == state) {
			TSingleton<CSGamePacket>.Instance.RequestGainStarReward (m_NationTID);
		}else if (StarRewardState.Finished == state) {
			MsgSystem2.Instance.OnMessage("TEXTBOX_WINCON_REWARD_NONRECEIVE", 0, 0, null, null, null);
		}else if (StarRewardState.Ing == state) {
			string rewardTypeValue = "NAT_WINCON_TYPE" + param;
			string rewardIDValue = "NAT_WINCON_ID" + param;
			long rewardType = CSVDataParser.Instance.GetCSVIntData("Nation", rewardTypeValue, m_NationTID);
			long rewardID = CSVDataParser.Instance.GetCSVIntData("Nation", rewardIDValue, m_NationTID);
			// Reward type 1 opens s4_4 with the reward ID; every other type opens g10_18 with the
			// step and nation, positioned by the step.
			if (rewardType == 1){
				TSingleton<UIPrefabManager>.Instance.UIValOpen ("s4_4", 0, rewardID);
			}else{
				CSG10_18 netWindow = (CSG10_18)TSingleton<UIPrefabManager>.Instance.UIValOpen ("g10_18", param, m_NationTID);
				netWindow.SetPosition(param);
			}
		}
    }
	
    /// <summary>
    /// Draws the nation background into two stacked child sprites used in turn. The sprite that
    /// receives the new image is raised to depth 1, the other is lowered to 0, and m_IsUsedBuffer
    /// flips. Starting from false, the first call draws into child 0, the second into child 1 and
    /// the third into child 0 again. The control needs at least two children. An empty NAT_BG
    /// leaves both sprites and the flag untouched.
    /// </summary>
    private string Onxxx_g10_1_1_1_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
		resultType = ScriptNameType.None;
		string strResult = string.Empty;
        if (keyValue > 0){
			if (TSingleton<CS2DAssetManager>.Instance.IsClone("9902_globalsprite", m_strBG)){
				TSingleton<CS2DAssetManager>.Instance.DestroyClone("9902_globalsprite", m_strBG);
			}
            string strBG = CSVDataParser.Instance.GetCSVData("Nation", "NAT_BG", keyValue);
            if (!string.IsNullOrEmpty(strBG)){
                Transform trans1 = cgo.transform.GetChild(0);
                Transform trans2 = cgo.transform.GetChild(1);
                
                UISprite sprite1 = trans1.GetComponent<UISprite>();
                UISprite sprite2 = trans2.GetComponent<UISprite>();
                if (m_IsUsedBuffer == false) {
                    if (sprite1 != null) {
                        TSingleton<CSUtilManager>.Instance.SetUISprite(trans1.gameObject, strBG);
                        sprite1.depth = 1;
                    }
                    if (sprite2 != null) {
                        sprite2.depth = 0;
                    }
                    m_IsUsedBuffer = true;
                } else {
                    if (sprite2 != null) {
                        TSingleton<CSUtilManager>.Instance.SetUISprite(trans2.gameObject, strBG);
                        sprite2.depth = 1;
                    }
                    if (sprite1 != null) {
                        sprite1.depth = 0;
                    }
                    m_IsUsedBuffer = false;
                }
            }
        }
        return strResult;
    }

    #region 메인 퀘스트
    private string Onxxx_g10_1_2_2_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;

        return CSReadOnly.DEF_NAME_UI_1012;
    }

    private string Onxxx_g10_1_2_2_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;

        string strResult = string.Empty;
        // Negative gold gives an empty label; otherwise the amount uses N0 grouping, e.g. 1234567
        // becomes "1,234,567" under a culture with comma separators.
        long gold = CSPlayer.Instance.GetMyGold();
        if (gold >= 0)
        {
            strResult = string.Format("{0:N0}", gold);
        }

        return strResult;
    }

    #endregion

    #region 은화
    private string Onxxx_g10_1_2_2_2_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;

        return CSReadOnly.DEF_NAME_UI_1011;
    }

    private string Onxxx_g10_1_2_2_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;

        string strResult = string.Empty;
        // Same rule as the gold label: a negative silver amount gives an empty label, otherwise N0
        // grouping.
        long silver = CSPlayer.Instance.GetMySilver();
        if (silver >= 0)
        {
            strResult = string.Format("{0:N0}", silver);
        }

        return strResult;
    }
    #endregion

    #region 사령부 은화
    private string Onxxx_g10_1_2_2_3_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;

        return CSReadOnly.DEF_NAME_UI_1010;
    }

    private string Onxxx_g10_1_2_2_3_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;

        // The label sits at y = -2 once the current order count has reached the maximum and at y =
        // 6 below it; a negative count leaves the position alone. The text is always
        // GetString_AllOrder.
        long myOrder = CSPlayer.Instance.GetMyOrder();
        if (myOrder >= 0) {
            if (myOrder >= CSPlayer.Instance.GetMaxOrder()) {
                Vector3 position = cgo.transform.localPosition;
                position.y = -2;
                cgo.transform.localPosition = position;
            } else {
                Vector3 position = cgo.transform.localPosition;
                position.y = 6;
                cgo.transform.localPosition = position;
            }
        }

        return CSPlayer.Instance.GetString_AllOrder();
    }

    /// <summary>
    /// Restarts the order-time coroutine for this label. Stopping it by name first keeps at most
    /// one instance running, since each refresh of the control calls this again.
    /// </summary>
    private string Onxxx_g10_1_2_2_3_4_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.None;

        StopCoroutine("OnUpdateOrderTimeCoroutine");
        StartCoroutine("OnUpdateOrderTimeCoroutine", cgo);

        return string.Empty;
    }

    /// <summary>
    /// While the order is below the maximum, writes the rest time of user command 31, passed
    /// through FirstNextSTR, into the label once a second. When the maximum is reached the loop
    /// ends and the label is cleared. A missing label component leaves things untouched, and a
    /// missing user command clears the label at once.
    /// </summary>
    IEnumerator OnUpdateOrderTimeCoroutine(GameObject a_GO)
    {
        if (a_GO != null) {
            UILabel a_Label = a_GO.GetComponent<UILabel>();
            if (a_Label != null) {
                long userCommandUID = 31; // 사령부 은화 생산
                LanvoTra.PlayerData.UserCommand userCommand = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetUserCommand(userCommandUID);
                if (userCommand != null) {
                    while (true) {
                        if (CSPlayer.Instance.IsMaxOrder() == false) {
                            string timeString = userCommand.GetRestTimeSTR();
                            a_Label.text = CSUtilManager.FirstNextSTR(timeString, ":");
                        }else{
                            break;
                        }
                        yield return new WaitForSeconds(1.0F);
                    }
                }
                a_Label.text = string.Empty;
            }
        }

        yield return null;
    }

    #endregion
	
	#region 오르쿠스 Title
	private string Onxxx_g10_1_2_6_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString ("CSG10_1__1");
	}
	#endregion

	#region 맵 정보
	/// <summary>
	/// Shows GetNationMode for the key value; a non-positive key gives an empty name.
	/// </summary>
	private string Onxxx_g10_1_3_5_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar){
		resultType = ScriptNameType.StringName;
		string strResult=string.Empty;
		if(keyValue>0){
			strResult = TSingleton<CSUtilManager>.Instance.GetNationMode(keyValue);
		}
		return strResult;
	}
	#endregion
	
	#region 부대
	private string Onxxx_g10_1_3_6_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar){
		resultType = ScriptNameType.StringName;
		
		return CSUtils.GetLocalString ("CSG10_1__2");
	}
	#endregion
	
	#region 인벤토리
	private string Onxxx_g10_1_3_7_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
		resultType = ScriptNameType.ImageName;
		return CSReadOnly.DEF_NAME_UI_1017;
	}

	private string Onxxx_g10_1_3_7_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
		resultType = ScriptNameType.StringName;
		
		string strResult = CSUtils.GetLocalString ("CSG10_1__3");
		
		return strResult;
	}
	#endregion

	#region 장수
	private string Onxxx_g10_1_3_8_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
		resultType = ScriptNameType.ImageName;
		return CSReadOnly.DEF_NAME_UI_1016;
	}

	private string Onxxx_g10_1_3_8_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
		resultType = ScriptNameType.StringName;
		
		string strResult = CSUtils.GetLocalString ("CSG10_1__4");
		
		return strResult;
	}
	#endregion

	#region 의견수렴
	private string Onxxx_g10_1_3_9_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
		resultType = ScriptNameType.ImageName;
		
		return "UI_1772";
	}

	private string Onxxx_g10_1_3_9_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
		resultType = ScriptNameType.StringName;
		
		string strResult = CSUtils.GetLocalString ("CSG10_1__7");
		
		return strResult;
	}
	#endregion

	#region 기연
	/// <summary>
	/// Cancels any running refresh invoke first, so repeated updates never stack timers. At or
	/// above DEF_CHANCE_OPEN_LEVEL it starts the once-a-second refresh (first after 1 s) and
	/// registers normal and time alarms for this control. The background is set at every level.
	/// Returns null with resultType None.
	/// </summary>
	private string Onxxx_g10_1_3_13_ChanceBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.None;
		
		// 이미 실행중이면 종료
        CancelInvoke("OnRemainTimerEvent");

        long level = CSUsersInfo.Instance.GetPlayerLevel(0);
        if (level >= CSReadOnly.DEF_CHANCE_OPEN_LEVEL)
        { 
            InvokeRepeating("OnRemainTimerEvent", 1, 1.0f);
		
            TSingleton<CSAlarmManager>.Instance.OnRegisterAlarm(this.gameObject.name, cgo.name, CSAlarmManager.AlarmType.Normal);
            TSingleton<CSAlarmManager>.Instance.OnRegisterAlarm(this.gameObject.name, cgo.name, CSAlarmManager.AlarmType.Time);
        }
		
        TSingleton<CSUIManagerUtils>.Instance.SetChanceBtnBG(cgo);
        return null;
    }

    private string Onxxx_g10_1_3_13_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.None;

        TSingleton<CSUIManagerUtils>.Instance.SetChanceIcon(cgo);

        return null;
    }

    private string Onxxx_g10_1_3_13_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.None;

        TSingleton<CSUIManagerUtils>.Instance.SetChanceBtnLabel(cgo);

        return null;
    }
    
    /// <summary>
    /// Reads the player's stored time under key 10148. When it is positive and fewer than one
    /// second remain, it updates the chance button alarm and stops the repeating refresh; a zero
    /// time leaves the invoke running.
    /// </summary>
    private string Onxxx_g10_1_3_13_3_RefreshTime(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
		resultType = ScriptNameType.None;
		
		long time = 0;
		time = CSPlayer.Instance.GetPlayerData(0, 10148);
        if (time > 0)
        {
            double totalSec = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(time);
			if (totalSec < 1.0f) {
				TSingleton<CSAlarmManager>.Instance.OnUpdateAlarm("g10_1", "g10_1_2_2_ChanceBtn");
				CancelInvoke("OnRemainTimerEvent");
			}
        }

        return null;
    }
	
	/// <summary>
	/// Shows a positive time with at least one second left by adding the remaining seconds to a
	/// default DateTime and formatting it with localized string CSG2_3__20. For 3725 seconds the
	/// value has hour 1, minute 2 and second 5, and the format string decides which parts appear; a
	/// full day or more moves into the date part. A zero time or under one second returns null.
	/// </summary>
	private string Onxxx_g10_1_3_13_3_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
		resultType = ScriptNameType.StringName;
		
		long time = 0;
		time = CSPlayer.Instance.GetPlayerData(0, 10148);
        if (time > 0)
        {
            double totalSec = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(time);
			if (totalSec < 1.0f) {
				return null;
			}
			
			DateTime diffDateTime = new DateTime();
			diffDateTime = diffDateTime.AddSeconds(totalSec);
			
			string localString = CSUtils.GetLocalString("CSG2_3__20");
			return string.Format(localString, diffDateTime);
        }

        return null;
    }

    private string Onxxx_g10_1_3_13_4_Lock(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.None;

        TSingleton<CSUIManagerUtils>.Instance.SetChanceBtnLockIcon(cgo);

        return null;
    }
    #endregion


    #region 상단 공통 UI
    #region 상단 맵 정보
    /// <summary>
    /// Formats the selected group's act number into localized string CSG10_1__14; it stays empty
    /// while no group is selected.
    /// </summary>
    private string Onxxx_g10_1_1_0_0_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar){
		resultType = ScriptNameType.StringName;
		string strResult=string.Empty;
        if (m_NationGID > 0){
            long actNum = CSVDataParser.Instance.GetCSVIntData("NationGroup", "NATG_NUM", m_NationGID);
            strResult = CSUtils.GetLocalString("CSG10_1__14");
			strResult = string.Format(strResult, actNum);
		}
		return strResult;
	}
	
	private string Onxxx_g10_1_1_0_0_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar){
		resultType = ScriptNameType.StringName;
		string strResult=string.Empty;
        if (m_NationGID > 0){
            strResult = CSVDataParser.Instance.GetKoreanName("NationGroup", "NATG_NAME", m_NationGID);
		}
		return strResult;
	}
	
	/// <summary>
	/// Enabled when the act number minus one is positive, so act 1 disables it and act 2 or higher
	/// enables it. Without a group, or without both UIButton and BoxCollider, the button is set
	/// inactive.
	/// </summary>
	private string Onxxx_g10_1_1_0_1_LeftBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar){
		resultType = ScriptNameType.None;
		string strResult = string.Empty;
		
		bool bButtonActive = false;
		if (m_NationGID > 0){
			UIButton btn = cgo.GetComponent<UIButton>();
			BoxCollider col = cgo.GetComponent<BoxCollider>();
			if (col != null && btn != null){
				long saveGID = m_NationGID;
				if (saveGID > 0){	// 현재 선택한 막
					long actNum = CSVDataParser.Instance.GetCSVIntData ("NationGroup", "NATG_NUM", saveGID);
					if (actNum-1 > 0){
						bButtonActive = true; 
					}
					else{
						bButtonActive = false;
					}
				}
			}
		}
		
		TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, bButtonActive);
		return strResult;
	}
	
	/// <summary>
	/// Enabled only when a class-1 group with the next act number exists. It is found the same way
	/// OnClick_RightActBtn finds it, so the button state matches what a click would do.
	/// </summary>
	private string Onxxx_g10_1_1_0_2_RightBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar){
		resultType = ScriptNameType.None;
		string strResult = string.Empty;
		
		bool bButtonActive = false;
		if (m_NationGID > 0){
			UIButton btn = cgo.GetComponent<UIButton>();
			BoxCollider col = cgo.GetComponent<BoxCollider>();
			if (col != null && btn != null){
				long saveGID = m_NationGID;
				if (saveGID > 0){	// 현재 선택한 막
					long actNum = CSVDataParser.Instance.GetCSVIntData ("NationGroup", "NATG_NUM", saveGID);
					if (actNum > 0){
						long selectGID = GetSelectNationGID(actNum+1);
						if (selectGID > 0){
							bButtonActive = true;
						}
						else{
							bButtonActive = false;
						}
					}
				}
			}
		}
		
		TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, bButtonActive);
		return strResult;
	}
	#endregion
	
	#region 상단 퀘스트(씬) 정보
	/// <summary>
	/// Active when GetPrevOrderNationTID finds an earlier nation, the same search
	/// OnClick_LeftSceneBtn uses. The button component and sprite stay enabled in both cases, so
	/// the inactive look comes from SetButtonState. The control is expected to carry UISprite,
	/// UIButton and BoxCollider.
	/// </summary>
	private string Onxxx_g10_1_3_0_0_1_LeftBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
		resultType = ScriptNameType.None;
		string strResult = string.Empty;
		
		bool bButtonActive = false;
        if (m_NationTID > 0){
			UISprite sprite = cgo.GetComponent<UISprite>();
			UIButton btn = cgo.GetComponent<UIButton>();
			BoxCollider col = cgo.GetComponent<BoxCollider>();
			if (col != null && btn != null){
				long order = GetPrevOrderNationTID();
				if (order > 0){
					bButtonActive = true;
					btn.enabled = true;
					sprite.enabled = true;
				}
				else{
                    bButtonActive = false;
				}
			}
			btn.enabled = true;
			sprite.enabled = true;
		}

		TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, bButtonActive);
		return strResult;
	}
	
	/// <summary>
	/// With no next nation, the button component and its sprite are disabled outright and
	/// SetButtonState is skipped; otherwise the button stays enabled and active. While no nation is
	/// selected, the defaults leave it active.
	/// </summary>
	private string Onxxx_g10_1_3_0_0_2_RightBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar){
		resultType = ScriptNameType.None;
		string strResult = string.Empty;
		
		bool bButtonActive = true;
		bool bEnabled = true;
        if (m_NationTID > 0){
			UISprite sprite = cgo.GetComponent<UISprite>();
			UIButton btn = cgo.GetComponent<UIButton>();
			BoxCollider col = cgo.GetComponent<BoxCollider>();
			if (col != null && btn != null){
				List<long> list = TSingleton<CSUtilManager>.Instance.GetNextNationList(m_NationTID);
				if (list.Count <= 0) {
					bButtonActive = false;
					bEnabled = false;
				}
                else if (list.Count == 1) {
				}
			}
			btn.enabled = bEnabled;
			sprite.enabled = bEnabled;
		}
        if (bEnabled) {
            TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, bButtonActive);
        }
		return strResult;
	}
	
    /// <summary>
    /// Formats the nation's NAT_MAP_NUM scene number into localized string CSG10_1__13; it stays
    /// empty while no nation is selected.
    /// </summary>
    private string Onxxx_g10_1_3_0_0_3_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar){
		resultType = ScriptNameType.StringName;
		string strResult=string.Empty;
        if (m_NationTID > 0){
            long actNum = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_MAP_NUM", m_NationTID);
            strResult = CSUtils.GetLocalString("CSG10_1__13");
			strResult = string.Format(strResult, actNum);
		}
		return strResult;
	}
	
	private string Onxxx_g10_1_3_0_0_4_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar){
		resultType = ScriptNameType.StringName;
		string strResult=string.Empty;
        if (m_NationTID > 0){
            strResult = CSVDataParser.Instance.GetKoreanName("Nation", "NAT_PARTS_STRING", m_NationTID);
		}
		return strResult;
	}
	#endregion

	private string Onxxx_g10_1_3_0_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
		resultType = ScriptNameType.StringName;
		string strResult = string.Empty;
		strResult = CSUtils.GetLocalString ("CSG10_1__11");
		return strResult;
	}
	
	private string Onxxx_g10_1_3_0_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
		resultType = ScriptNameType.StringName;
		string strResult = string.Empty;
		strResult = CSUtils.GetLocalString ("CSG10_1__12");
		return strResult;
	}

	#region 별 보상
	
	/// <summary>
	/// Shows the star reward widget fully except for nation TIDs 101, 10101 and 100101, where it
	/// becomes transparent. Alpha is reset to 1 first, so moving away from those nations shows it
	/// again.
	/// </summary>
	private string Onxxx_g10_1_3_11_StarReward(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1){
		resultType = ScriptNameType.None;
		string strResult = string.Empty;
		
		TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 1.0f);
        if (m_NationTID > 0){
            if (m_NationTID == 101 || m_NationTID == 10101 || m_NationTID == 100101){
				TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 0.0f);
			}
		}
		return strResult;
	}

	/// <summary>
	/// Steps that are in progress, gainable or finished share the step's own sprite, and a gained
	/// step uses a common sprite. None, where the requirement exceeds what the troops can hold,
	/// shows a locked sprite and makes the button inactive. Nothing changes while no nation is
	/// selected.
	/// </summary>
	private string Onxxx_g10_1_3_0_1_3_1_0_0_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
		resultType = ScriptNameType.None;
		string strResult = string.Empty;
		
        if (m_NationTID > 0){
			bool bButtonActive = true;
			StarRewardState state = GetStarRewardState(1);
			if (state == StarRewardState.Ing){
				strResult = "Scenario_1017";
			}else if (state == StarRewardState.Gainable){
				strResult = "Scenario_1017";
			}else if (state == StarRewardState.Finished){
				strResult = "Scenario_1017";
			}else if (state == StarRewardState.Gained){
				strResult = "Scenario_1016";
			}else {
				// 잠김..
				strResult = "Scenario_1042";
				bButtonActive = false;
			}
			TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, strResult, bButtonActive);
		}
		return strResult;
	}
	
	/// <summary>
	/// Raw required star count for step 1 from the nation row, the same column GetStarRewardState
	/// compares against.
	/// </summary>
	private string Onxxx_g10_1_3_0_1_3_1_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
		resultType = ScriptNameType.StringName;
		string strResult = string.Empty;
        if (m_NationTID > 0) {
            strResult = CSVDataParser.Instance.GetCSVData("Nation", "NAT_WINCON_REQ_STAR_COUNT1", m_NationTID);
		}
		return strResult;
	}

	/// <summary>
	/// Shows and pulses the marker only when step 1 is Gainable. Otherwise it hides the marker,
	/// stops the TweenScale and resets the scale to the tween's start so it does not freeze
	/// mid-pulse. The control needs both TweenScale and UISprite.
	/// </summary>
	private string Onxxx_g10_1_3_0_1_3_1_0_2_Alarm(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
		resultType = ScriptNameType.None;
        string strResult = string.Empty;

        bool gainable = false;
        if (m_NationTID > 0) {
			StarRewardState state = GetStarRewardState (1);
            if (state == StarRewardState.Gainable) {
				gainable = true;
			}
		}

		TweenScale tweenScale = cgo.GetComponent<TweenScale>();
		UISprite uiSprite = cgo.GetComponent<UISprite>();
		if (gainable){
			uiSprite.enabled = true;
			tweenScale.enabled = true;
		}else{
			uiSprite.enabled = false;
			tweenScale.enabled = false;
			tweenScale.transform.localScale = tweenScale.from;
		}

        return strResult;
    }

	/// <summary>
	/// Step 2 version of the step 1 icon, using its own step sprite and the same shared gained and
	/// locked sprites.
	/// </summary>
	private string Onxxx_g10_1_3_0_1_3_1_1_0_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
		resultType = ScriptNameType.None;
		string strResult = string.Empty;
		
        if (m_NationTID > 0){
			bool bButtonActive = true;
			StarRewardState state = GetStarRewardState(2);
			if (state == StarRewardState.Ing){
				strResult = "Scenario_1018";
			}else if (state == StarRewardState.Gainable) {
				strResult = "Scenario_1018";
			}else if (state == StarRewardState.Finished){
				strResult = "Scenario_1018";
			}else if (state == StarRewardState.Gained){
				strResult = "Scenario_1016";
			}else {
				// 잠김..
				strResult = "Scenario_1042";
				bButtonActive = false;
			}
			TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, strResult, bButtonActive);
		}
		return strResult;
	}
	
	/// <summary>
	/// Raw required star count for step 2.
	/// </summary>
	private string Onxxx_g10_1_3_0_1_3_1_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
		resultType = ScriptNameType.StringName;
		string strResult = string.Empty;
        if (m_NationTID > 0) {
            strResult = CSVDataParser.Instance.GetCSVData("Nation", "NAT_WINCON_REQ_STAR_COUNT2", m_NationTID);
		}
		return strResult;
	}

	/// <summary>
	/// Step 2 marker, with the same show, pulse and reset rules as step 1.
	/// </summary>
	private string Onxxx_g10_1_3_0_1_3_1_1_2_Alarm(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
		resultType = ScriptNameType.None;
        string strResult = string.Empty;

        bool gainable = false;
        if (m_NationTID > 0) {
			StarRewardState state = GetStarRewardState (2);
            if (state == StarRewardState.Gainable) {
				gainable = true;
			}
		}

		TweenScale tweenScale = cgo.GetComponent<TweenScale>();
		UISprite uiSprite = cgo.GetComponent<UISprite>();
		if (gainable){
			uiSprite.enabled = true;
			tweenScale.enabled = true;
		}else{
			uiSprite.enabled = false;
			tweenScale.enabled = false;
			tweenScale.transform.localScale = tweenScale.from;
		}

        return strResult;
    }

	/// <summary>
	/// Step 3 version of the star icon, with its own step sprite.
	/// </summary>
	private string Onxxx_g10_1_3_0_1_3_1_2_0_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
		resultType = ScriptNameType.None;
		string strResult = string.Empty;
		
        if (m_NationTID > 0){
			bool bButtonActive = true;
			StarRewardState state = GetStarRewardState(3);
			if (state == StarRewardState.Ing){
				strResult = "Scenario_1019";
			}else if (state == StarRewardState.Gainable){
				strResult = "Scenario_1019";
			}else if (state == StarRewardState.Finished){
				strResult = "Scenario_1019";
			}else if (state == StarRewardState.Gained){
				strResult = "Scenario_1016";
			}else {
				// 잠김..
				strResult = "Scenario_1042";
				bButtonActive = false;
			}
			TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, strResult, bButtonActive);
		}
		return strResult;
	}
	
	/// <summary>
	/// Raw required star count for step 3.
	/// </summary>
	private string Onxxx_g10_1_3_0_1_3_1_2_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
		resultType = ScriptNameType.StringName;
		string strResult = string.Empty;
        if (m_NationTID > 0) {
            strResult = CSVDataParser.Instance.GetCSVData("Nation", "NAT_WINCON_REQ_STAR_COUNT3", m_NationTID);
		}
		return strResult;
	}

	/// <summary>
	/// Step 3 marker, with the same rules as steps 1 and 2.
	/// </summary>
	private string Onxxx_g10_1_3_0_1_3_1_2_2_Alarm(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
		resultType = ScriptNameType.None;
        string strResult = string.Empty;

        bool gainable = false;
        if (m_NationTID > 0) {
			StarRewardState state = GetStarRewardState (3);
            if (state == StarRewardState.Gainable) {
				gainable = true;
			}
		}

		TweenScale tweenScale = cgo.GetComponent<TweenScale>();
		UISprite uiSprite = cgo.GetComponent<UISprite>();
		if (gainable){
			uiSprite.enabled = true;
			tweenScale.enabled = true;
		}else{
			uiSprite.enabled = false;
			tweenScale.enabled = false;
			tweenScale.transform.localScale = tweenScale.from;
		}
        
		return strResult;
	}
	
	#endregion
	#region 미션 보상 (획득, 보상보기)
	/// <summary>
	/// Transparent when the quest value is 5, or when the nation has a mission but no quest
	/// progress. It is visible otherwise, including when no mission is found or no nation is
	/// selected.
	/// </summary>
	private string Onxxx_g10_1_3_0_1_4_MissionBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
		resultType = ScriptNameType.None;
		string strResult = string.Empty;
        
		bool bActive = true;
        if (m_NationTID > 0){
            long missionTID = TSingleton<CSDicDataManager>.Instance.GetQuestIDInNation(m_NationTID);
			if (missionTID > 0) {
				LanvoTra.PlayerData.QuestIng questIng = CSPlayer.Instance.GetPlayerNation().GetQuestIng(missionTID);
				if (questIng != null) {
					long level = 0;
					questIng.GetData(807, out level);
					if (level == 5){
						bActive = false;
					}
				}else{
					bActive = false;
				}
			}
		}
		if (bActive){
			TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 1.0f);
		}else{
			TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 0.0f);
		}
		return strResult;
	}
	
	/// <summary>
	/// Picks the reward icon in the same priority OpenRewardTooltip uses: money type first, then
	/// item icon, then commander portrait. A mission with none of these gives an empty name.
	/// </summary>
	private string Onxxx_g10_1_3_0_1_4_0_0_0_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;
        string strResult = string.Empty;

        if (m_NationTID > 0){
			long missionTID = TSingleton<CSDicDataManager>.Instance.GetQuestIDInNation(m_NationTID);
			if (missionTID > 0) {
				long itemTID = CSVDataParser.Instance.GetCSVIntData("Mission", "MISSION_REWARD_ITEM", missionTID);
				long rewardMoneyIndex = CSVDataParser.Instance.GetCSVIntData("Mission", "MISSION_REWARD_MONEY_TYPE", missionTID);
				long rewardCommanderTID = CSVDataParser.Instance.GetCSVIntData("Mission", "MISSION_REWARD_COMMANDER", missionTID);
				if (rewardMoneyIndex > 0){
					strResult = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((LanvoTra.MoneyType)rewardMoneyIndex);
				}else if (itemTID > 0){
					strResult = CSVDataParser.Instance.GetCSVData ("Item", "ITEM_ICON", itemTID);
				}else if (rewardCommanderTID > 0){
					strResult = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", rewardCommanderTID);
				}
			}
		}
        return strResult;
	}
	
	/// <summary>
	/// Stars come from the item's current grade only for equipment, or from the commander's grade.
	/// Money rewards and non-equipment items get grade 0, and the count is passed as 0 in every
	/// case.
	/// </summary>
	private string Onxxx_g10_1_3_0_1_4_0_0_1_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.None;
        string strResult = string.Empty;

		long grade = 0;
		long count = 0;
        if (m_NationTID > 0){
			long missionTID = TSingleton<CSDicDataManager>.Instance.GetQuestIDInNation(m_NationTID);
			if (missionTID > 0) {
				long itemTID = CSVDataParser.Instance.GetCSVIntData("Mission", "MISSION_REWARD_ITEM", missionTID);
				long rewardCommanderTID = CSVDataParser.Instance.GetCSVIntData("Mission", "MISSION_REWARD_COMMANDER", missionTID);
				if (itemTID > 0){
					bool bEquip = CSItemBasicInfo.Instance.IsEquipType(itemTID);
					if (bEquip) {
						grade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(itemTID);
					}
				}else if (rewardCommanderTID > 0){
					grade = CSCMDBasicInfo.Instance.GetCMDGrade_BYTID(rewardCommanderTID);
				}
			}
		}
		
		TSingleton<CSUIManagerUtils>.Instance.UpdateStarGrid(cgo, grade, count);
        return strResult;
	}
	
	/// <summary>
	/// Shows the money amount for money rewards or the item count for item rewards, with N0
	/// grouping. Zero or negative amounts and commander rewards give an empty label.
	/// </summary>
	private string Onxxx_g10_1_3_0_1_4_0_1_Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string strResult = string.Empty;

        if (m_NationTID > 0){
			long missionTID = TSingleton<CSDicDataManager>.Instance.GetQuestIDInNation(m_NationTID);
			if (missionTID > 0) {
				long itemTID = CSVDataParser.Instance.GetCSVIntData(LanvoTra.PlayerData.Nation.Const_Mission, "MISSION_REWARD_ITEM", missionTID);
				long rewardMoneyIndex = CSVDataParser.Instance.GetCSVIntData(LanvoTra.PlayerData.Nation.Const_Mission, "MISSION_REWARD_MONEY_TYPE", missionTID);
				if (rewardMoneyIndex > 0){
					long money = CSVDataParser.Instance.GetCSVIntData(LanvoTra.PlayerData.Nation.Const_Mission, "MISSION_REWARD_MONEY_AMOUNT", missionTID);
					if (money <= 0){
						strResult = string.Empty;
					}else{
						strResult = string.Format("{0:N0}", money);
					}
				}else if (itemTID > 0){
					long itemCount = CSVDataParser.Instance.GetCSVIntData(LanvoTra.PlayerData.Nation.Const_Mission, "MISSION_REWARD_ITEM_COUNT", missionTID);
					if (itemCount <= 0){
						strResult = string.Empty;
					}else{
						strResult = string.Format("{0:N0}", itemCount);
					}
				}
			}
		}
        return strResult;
	}
	
	/// <summary>
	/// The mask is opaque only when the quest value is 5, the value on which
	/// OnClick_MissionRewardBtn reports the reward as already received.
	/// </summary>
	private string Onxxx_g10_1_3_0_1_4_0_2_Mask(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
		resultType = ScriptNameType.None;
        string strResult = string.Empty;

		bool gainable = false;
		if (m_NationTID > 0){
			long missionTID = TSingleton<CSDicDataManager>.Instance.GetQuestIDInNation(m_NationTID);
			if (missionTID > 0) {
				LanvoTra.PlayerData.QuestIng questIng = CSPlayer.Instance.GetPlayerNation().GetQuestIng(missionTID);
				if (questIng != null) {
					long level = 0;
					questIng.GetData(807, out level);
					if (level == 5){
						gainable = true;
					}
				}else{
					gainable = false;
				}
			}
		}
		
		if (gainable){
			TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 1.0f);
		}else{
			TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 0.0f);
		}
		return strResult;
	}
	
	/// <summary>
	/// The marker shows and pulses only for quest value 2, the value on which a click sends
	/// RequestGainQuest. Hiding it resets the scale as the star markers do.
	/// </summary>
	private string Onxxx_g10_1_3_0_1_4_0_3_Alarm(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string strResult = string.Empty;
        
		bool gainable = false;
		if (m_NationTID > 0){
			long missionTID = TSingleton<CSDicDataManager>.Instance.GetQuestIDInNation(m_NationTID);
			if (missionTID > 0) {
				LanvoTra.PlayerData.QuestIng questIng = CSPlayer.Instance.GetPlayerNation().GetQuestIng(missionTID);
				if (questIng != null) {
					long level = 0;
					questIng.GetData(807, out level);
					if (level == 2){
						gainable = true;
					}
				}
			}
		}

		TweenScale tweenScale = cgo.GetComponent<TweenScale>();
		UISprite uiSprite = cgo.GetComponent<UISprite>();
		if (gainable){
			uiSprite.enabled = true;
			tweenScale.enabled = true;
		}else{
			uiSprite.enabled = false;
			tweenScale.enabled = false;
			tweenScale.transform.localScale = tweenScale.from;
		}
        return strResult;
	}
	#endregion
	#region 전투준비 UI
	/// <summary>
	/// keyValue is the cell's troops position TID. An openable position with a positive player
	/// value 404 keeps the first sprite, an openable one at 0 or below uses the second, and a
	/// position that cannot be opened uses the third. The same three-way test colours the name
	/// label and drives the win image and current marker.
	/// </summary>
	private string Onxxx_g10_1_3_1_0_0_0_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
		resultType = ScriptNameType.ImageName;
        string strResult = string.Empty;
		strResult = "Scenario_1029";
		long troopsTID = keyValue;

        if (TSingleton<CSUtilManager>.Instance.IsOpenableTroopsTID(troopsTID)){
			long nResult = CSPlayer.Instance.myPlayerInfoManager.GetPlayerData(troopsTID, 404);
			if (nResult > 0){
				strResult = "Scenario_1029";
			}else{
				// 활성화이고 미클리어
				strResult = "Scenario_1030";
			}
		}else{
			strResult = "Scenario_1031";
        }

		return strResult;
	}
	/// <summary>
	/// Icon of the commander named in the position's TPOS_GENERAL_CMD column.
	/// </summary>
	private string Onxxx_g10_1_3_1_0_0_0_1_Sprite(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
		resultType = ScriptNameType.ImageName;
		string strResult = string.Empty;
		long troopsTID = keyValue;
		long cmdTID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_GENERAL_CMD", troopsTID);
		strResult = CSCMDBasicInfo.Instance.GetCMDIconName_TID(cmdTID);
		return strResult;
	}
	/// <summary>
	/// Wraps the position name in colour tags closed by [-]. It uses [EDC67BFF] when value 404 is
	/// positive, white when the position is openable otherwise, and grey [616161FF] when it cannot
	/// be opened.
	/// </summary>
	private string Onxxx_g10_1_3_1_0_0_0_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
		resultType = ScriptNameType.StringName;
		string strResult = string.Empty;

		long troopsTID = keyValue;
		strResult = CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_STRING", troopsTID);

		string color = string.Empty;		
        string endColor = "[-]";
        if (TSingleton<CSUtilManager>.Instance.IsOpenableTroopsTID(troopsTID)){
			long nResult = CSPlayer.Instance.myPlayerInfoManager.GetPlayerData(troopsTID, 404);
			if (nResult > 0){
				color = "[EDC67BFF]";
			}else{
				color = "[FFFFFFFF]";
			}
		}else{
			color = "[616161FF]";
		}
		
		strResult = color + strResult + endColor;
		return strResult;
	}

	/// <summary>
	/// Fills the first grade star children and empties the rest, where grade is the position's
	/// value 406. For example, grade 2 over three children gives two filled stars and one empty. A
	/// missing position gives grade 0, so all stars are empty.
	/// </summary>
	private string Onxxx_g10_1_3_1_0_0_0_3_Star(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
		resultType = ScriptNameType.None;
		string strResult = string.Empty;
		
		long troopsTID = keyValue;
		long nationTID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NAT", troopsTID);
		long grade = 0;
		LanvoTra.PlayerData.TroopsPos troopsPos = CSPlayer.Instance.GetPlayerInfo(0).GetTroopsPos(nationTID, troopsTID);
		if (troopsPos != null) {
			long level = troopsPos.GetVarValue(406);
			grade = level;
		}
		
		int count = cgo.transform.childCount;
		for (int i = 0; i < cgo.transform.childCount; i++) {
			Transform child = cgo.transform.GetChild(i);
			if (i < grade){
				TSingleton<CSUtilManager>.Instance.SetUISprite (child.gameObject, "Scenario_1026");
			}else{
				TSingleton<CSUtilManager>.Instance.SetUISprite (child.gameObject, "Scenario_1025");
			}
		}
		return strResult;
	}
	
	/// <summary>
	/// The battle button is active exactly when IsOpenableTroopsTID accepts the position.
	/// </summary>
	private string Onxxx_g10_1_3_1_0_0_0_4_Btn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
		resultType = ScriptNameType.None;
		string strResult = string.Empty;
		bool bActive = false;
		long troopsTID = keyValue;
		if (TSingleton<CSUtilManager>.Instance.IsOpenableTroopsTID(troopsTID)){
			bActive = true;
		}else{
			bActive = false;
		}
		TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, bActive);
		return strResult;
	}
	
	/// <summary>
	/// Stacks the localized caption vertically by putting a newline between characters. For
	/// example, "ABC" becomes "A\nB\nC" with no trailing newline, and an empty string stays empty.
	/// </summary>
	private string Onxxx_g10_1_3_1_0_0_0_4_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
		resultType = ScriptNameType.StringName;
		string strResult = string.Empty;
		
		System.Text.StringBuilder str = new System.Text.StringBuilder();
		strResult = CSUtils.GetLocalString ("CSG10_1__10");
		
		char[] charResult = strResult.ToCharArray();
        for (int i = 0; i < charResult.Length; i++)
        {
            str.Append(charResult[i]);
            if (charResult.Length != (i+1)) {
				str.Append("\n");
			}
        }
		
		strResult = str.ToString();
		return strResult;
	}
	
	/// <summary>
	/// Returns the image name only for openable positions with a positive value 404; otherwise it
	/// returns an empty name.
	/// </summary>
	private string Onxxx_g10_1_3_1_0_0_0_5_WinImage(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
		resultType = ScriptNameType.ImageName;
		string strResult = string.Empty;
		bool bActive = false;
		long troopsTID = keyValue;
		if (TSingleton<CSUtilManager>.Instance.IsOpenableTroopsTID(troopsTID)){
			long nResult = CSPlayer.Instance.myPlayerInfoManager.GetPlayerData(troopsTID, 404);
			if (nResult > 0){
				bActive = true;
			}
		}
		
		if (bActive){
			strResult = "LOCALIZE_UI_1014";
		}
		return strResult;
	}
	
	/// <summary>
	/// The marker is opaque only for openable positions whose value 404 is 0 or below, the reverse
	/// of the win image test, so at most one of the two shows per cell.
	/// </summary>
	private string Onxxx_g10_1_3_1_0_0_0_6_Current(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
		resultType = ScriptNameType.None;
		string strResult = string.Empty;
		
		bool bActive = false;
		long troopsTID = keyValue;
		if (TSingleton<CSUtilManager>.Instance.IsOpenableTroopsTID(troopsTID)){
			long nResult = CSPlayer.Instance.myPlayerInfoManager.GetPlayerData(troopsTID, 404);
			if (nResult <= 0){
				bActive = true;
			}
		}
		
		if (bActive){
			TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 1.0f);
		}else{
			TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 0.0f);
		}
		return strResult;
	}
	
	#endregion 전투준비 UI
	#endregion
    #region 미션 보상
    /// <summary>
    /// Opens a reward preview in the same priority as the mission icon. Money opens s4_1 with the
    /// resource description. An item opens s4_6 by item TID, except ITEM_EXTRA, which shows
    /// localized text CSG10_5__39 in s4_1. A commander opens s4_4. A non-positive mission TID, or a
    /// mission without reward columns, opens nothing.
    /// </summary>
    public void OpenRewardTooltip(long missionTID)
    {
        if (missionTID > 0)
        {
			long itemTID = CSVDataParser.Instance.GetCSVIntData("Mission", "MISSION_REWARD_ITEM", missionTID);
            long rewardMoneyIndex = CSVDataParser.Instance.GetCSVIntData("Mission", "MISSION_REWARD_MONEY_TYPE", missionTID);
            long rewardCommanderTID = CSVDataParser.Instance.GetCSVIntData("Mission", "MISSION_REWARD_COMMANDER", missionTID);
            if (rewardMoneyIndex > 0)
            {
                CSS4_1 s4_1 = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1", true);
                if (s4_1 != null)
                {
                    string rewardMoneyDecs = TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc((LanvoTra.MoneyType)rewardMoneyIndex);
                    s4_1.SetText(rewardMoneyDecs);
                }
            }
            else if (itemTID > 0)
            {
                long itemType = CSItemBasicInfo.Instance.GetItemType_TID (itemTID);
				switch ((LanvoTra.ItemType)itemType) {
				case LanvoTra.ItemType.ITEM_ACC:
					TSingleton<UIPrefabManager>.Instance.UIValOpen ("s4_6", 0, itemTID);
					break;
				case LanvoTra.ItemType.ITEM_EXTRA:	// 군량
					{
                        string localString = CSUtils.GetLocalString("CSG10_5__39");
                        CSS4_1 s4_1 = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1", true);
						if (s4_1 != null)
						{
							s4_1.SetText(localString);
						}
					}
					break;
				default:
					TSingleton<UIPrefabManager>.Instance.UIValOpen ("s4_6", 0, itemTID);
					break;
				}
            }
            else if (rewardCommanderTID > 0)
            {
                TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_4", 0, rewardCommanderTID);
            }
        }
    }
    #endregion

	/// <summary>
	/// Creates one map icon clone under the parent, renames it to the nation TID and passes the TID
	/// to its CSG10_2 component. It runs as a coroutine but does all its work before its single
	/// yield.
	/// </summary>
	private IEnumerator CreateChildCoroutine(long a_NationTID, Transform a_Parent)
    {
		GameObject go = TSingleton<CS2DAssetManager>.Instance.OpenClone ("g10_2", a_Parent, Vector3.zero);
		if (go != null) {
			go.name = a_NationTID.ToString();
			CSG10_2 g10_2 = go.GetComponent<CSG10_2>();
			if (g10_2 != null){
				g10_2.SetData(a_NationTID);
			}
		}
		
		yield return null;
	}
	
	/// <summary>
	/// Walks down from the current TID one step at a time, for up to 99 steps, and returns the
	/// first TID whose row has a positive NAT_INDEX. From 10105 it tries 10104, then 10103, and so
	/// on. It returns 0 once the candidate drops below 100 or after 99 misses.
	/// </summary>
	private long GetPrevOrderNationTID() {
        for (int i = 1; i < 100; i++) {
			long temp = m_NationTID - i;
			if (temp < 100) {
				return 0;
			}
			long actNum = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", temp);
			if (actNum > 0) {
				return temp;
			}
		}
		
		return 0;
	}
	
    /// <summary>
    /// Same search upward from the given TID, for up to 99 steps, without a range limit; it returns
    /// 0 when nothing is found.
    /// </summary>
    private long GetNextOrderNationTID1(long a_NTID) {
        for (int i = 1; i < 100; i++) {
			long temp = a_NTID + i;
			long actNum = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", temp);
			if (actNum > 0) {
				return temp;
			}
		}
		
		return 0;
	}
	
	/// <summary>
	/// All three TID ranges apply the same check: the next existing nation TID is returned only
	/// when IsOpenableNationTID accepts it, otherwise 0.
	/// </summary>
	private long GetNextOrderOpenedNationTID() {
		if (m_NationTID < CSReadOnly.Con_N_NatStartID)
        {
            long nextNationTID = GetNextOrderNationTID1(m_NationTID);
			if (TSingleton<CSUtilManager>.Instance.IsOpenableNationTID(nextNationTID)) {
				return nextNationTID;
			}
            return 0;
		} else if (m_NationTID < CSReadOnly.Con_H_NatStartID){
			// N일 때
            long nextNationTID = GetNextOrderNationTID1(m_NationTID);
			if (TSingleton<CSUtilManager>.Instance.IsOpenableNationTID(nextNationTID))
            {
                // 다음꺼가 열려있는지 체크
				return nextNationTID;
			}
		}else{
			// H일 때
            long nextNationTID = GetNextOrderNationTID1(m_NationTID);
			if (TSingleton<CSUtilManager>.Instance.IsOpenableNationTID(nextNationTID))
            {
                // 다음꺼가 열려있는지 체크
				return nextNationTID;
			}
		}
		
		return 0;
	}
	
	/// <summary>
	/// Maps a TID in the H or N range onto the E range by keeping its offset from the range start.
	/// Both tests are strict, so a TID equal to a start ID is not shifted by that branch.
	/// </summary>
	private long GetEasyModeNationTID(long a_nationID)
    {
		if (a_nationID > CSReadOnly.Con_H_NatStartID) {
			return (a_nationID-CSReadOnly.Con_H_NatStartID) + CSReadOnly.Con_E_NatStartID;
		}else if (a_nationID > CSReadOnly.Con_N_NatStartID) {
			return (a_nationID-CSReadOnly.Con_N_NatStartID) + CSReadOnly.Con_E_NatStartID;
		}
		
		return a_nationID;
	}
        
	/// <summary>
	/// Maps an H-range TID onto the N range by the same offset rule; other TIDs return unchanged.
	/// </summary>
	private long GetNormalModeNationTID(long a_nationID)
    {
		if (a_nationID > CSReadOnly.Con_H_NatStartID){
			return (a_nationID-CSReadOnly.Con_H_NatStartID) + CSReadOnly.Con_N_NatStartID;
		}
		
		return a_nationID;
	}

	/// <summary>
	/// Scans the class-1 NationGroup rows and returns the first whose NATG_NUM equals the act
	/// index. It returns 0 for an index of 0 or below, or when no row matches.
	/// </summary>
	private long GetSelectNationGID(long a_NationIndex)
    {
		long result = 0;
        if (a_NationIndex > 0)
        {
			List<long> listNationGID = CSVDataParser.Instance.GetColumnSameList("NationGroup", "NATG_CLASS", "1");
            for (int i = 0; i < listNationGID.Count; i++){
				long actNum = CSVDataParser.Instance.GetCSVIntData("NationGroup", "NATG_NUM", listNationGID[i]);
				if (actNum == a_NationIndex){
					result = listNationGID[i];
					break;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Sums value 406 over the nation's troop positions as earned stars, skipping negative values,
	/// and allows 3 stars per position. Example: 4 positions hold at most 12. With 9 required and
	/// 10 earned, the result is Finished, and with reward step value 306 at 1, step 1 becomes
	/// Gained and step 2 Gainable. A met step 3 stays Finished. A requirement of 15 returns None,
	/// and a nation missing from the player's data counts as Ing.
	/// </summary>
	private CSG10_1.StarRewardState GetStarRewardState(long step)
    {
		StarRewardState state = StarRewardState.None;
		
		long clearStarCount = 0;
		// 현재 보상 단계
		long starStep = 0;

		// 보유할 수 있는 최대 스타 갯수
		long maxStarCount = 0;

		// 전체 필요한 스타 갯수
		long requiredVarCount  = 0;

		LanvoTra.PlayerData.Nation nation = CSPlayer.Instance.GetPlayerInfo(0).GetNation(m_NationTID);
		if (nation != null) {
			// 현재보상 단계 체크
			starStep = nation.GetVarValue(306);
			
			List<long> troopsPosList = nation.GetTroopsPosList();
			for (int i = 0; i < troopsPosList.Count; i++){
				long troopsTID = troopsPosList[i];
				LanvoTra.PlayerData.TroopsPos troopsPos = CSPlayer.Instance.GetPlayerInfo(0).GetTroopsPos(m_NationTID, troopsTID);
				if (troopsPos != null) {
					long star = troopsPos.GetVarValue(406);
					if (star >= 0){
						clearStarCount = clearStarCount + star;
					}
				}
			}
			
			maxStarCount = 3*troopsPosList.Count;
			
			// 보유할 수 있는 스타 갯수보다 많이 요구하면 끝
			requiredVarCount = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_WINCON_REQ_STAR_COUNT"+step, m_NationTID);
			if (requiredVarCount > maxStarCount){
				return state;
			}
			
			if (clearStarCount >= requiredVarCount){
				state = StarRewardState.Finished;
			}else{
				state = StarRewardState.Ing;
			}
			
			// 완료된 상태
			if (state == StarRewardState.Finished){
				if (step <= starStep){
					state = StarRewardState.Gained;
				} else if (step == starStep+1) {
					state = StarRewardState.Gainable;
				}
			}	
		} else {
			state = StarRewardState.Ing;
		}

		return state;
	}
	
	/// <summary>
	/// Refills the troops grid for the selected nation. It initializes the grid once, clears it,
	/// adds one cell per position keyed by its TID with its index as parameter, refreshes all cells
	/// together and resets the scroll position. A missing grid object or component stops early, and
	/// a null list leaves the grid empty.
	/// </summary>
	private void UpdateTroopsList()
    {
		GameObject obj = GetGameObject("g10_1_3_1_0_0_Grid");
        if (obj == null)
        {
			return;
		}
		
		UIReuseGrid reuseGrid = obj.GetComponent<UIReuseGrid>();
		if (reuseGrid == null)
        {
			return;
		}
		
		if (reuseGrid.IsInit() == false)
        {
			// 데이타 초기화.
			reuseGrid.InitData();
		}

		reuseGrid.ClearItem(false);
		List<long> listTroopsPosTID = TSingleton<CSUtilManager>.Instance.GetTroopsList(m_NationTID);
		if (listTroopsPosTID != null)
        {
			for (int i = 0; i < listTroopsPosTID.Count; i++)
            {
				UIReuseContentsData reuseData = new UIReuseContentsData();
				reuseData.SetKeyValue(listTroopsPosTID[i]);
				reuseData.SetParam(i);
				reuseGrid.AddItem(reuseData, false);
			}
			reuseGrid.UpdateAllCellData();
		}
		
		UIReuseScrollView reuseScrollView = reuseGrid.GetComponentInParent<UIReuseScrollView>();
		if (reuseScrollView)
        {
			reuseScrollView.ResetPosition ();							// 스크롤바 위치 처리
		}
	}
	
	/// <summary>
	/// Rebuilds the left map icons: it destroys every existing g10_2 clone, then starts one
	/// creation coroutine per nation whose NAT_INDEX equals the selected group.
	/// </summary>
	private void UpdateMapIconList()
    {
		if (TSingleton<CS2DAssetManager>.Instance.IsClones("g10_2")){
			TSingleton<CS2DAssetManager>.Instance.DestroyClones("g10_2");
		}
		
		GameObject parent = GetGameObject ("g10_1_1_1_1_IconList");
		if (parent && m_NationGID > 0) {
            List<long> list = CSVDataParser.Instance.GetColumnSameList("Nation", "NAT_INDEX", m_NationGID.ToString());
			if (list != null){
				for (int i = 0; i < list.Count; i++) {
					StartCoroutine (CreateChildCoroutine(list[i], parent.transform));
				}
			}
		}
	}
	
	/// <summary>
	/// Re-runs the callbacks under the right half's top block, then rebuilds the troops grid.
	/// </summary>
	private void UpdateRightUI()
    {
		TSingleton<UIPrefabManager>.Instance.SendMsg ("uimainroot", "g10_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g10_1_3_0_Top");
		UpdateTroopsList ();
	}
	
	/// <summary>
	/// Re-runs the act header and its buttons, then rebuilds the map icons.
	/// </summary>
	private void UpdateLeftUI()
    {
		TSingleton<UIPrefabManager>.Instance.SendMsg ("uimainroot", "g10_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g10_1_1_0_TopUI");
		UpdateMapIconList ();
	}
	
	/// <summary>
	/// Public so other code can re-run only the three star reward icons, labels and markers for the
	/// current nation.
	/// </summary>
	public void UpdateStarRewardUI()
    {
		TSingleton<UIPrefabManager>.Instance.SendMsg ("uimainroot", "g10_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g10_1_3_0_1_3_StarReward");
	}
	
	/// <summary>
	/// Public so other code can re-run only the mission reward button and its children.
	/// </summary>
	public void UpdateMissionRewardUI()
    {
		TSingleton<UIPrefabManager>.Instance.SendMsg ("uimainroot", "g10_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g10_1_3_0_1_4_MissionBtn");
	}
    /// <summary>
    /// Redraws the right half first, then the left half, both from the current selection fields.
    /// </summary>
    public void UpdateUI()
    {
		UpdateRightUI ();
		UpdateLeftUI ();
    }
	
	/// <summary>
	/// Changes the selected nation and re-reads its group, but redraws only the right half; the
	/// left half keeps what it last drew.
	/// </summary>
	public void UpdateNation(long nationTID) {
		m_NationTID = nationTID;
		m_NationGID = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", m_NationTID);
		UpdateRightUI();
	}
	
	/// <summary>
	/// Scrolls the troops list to the cell holding the given troops TID by tweening the vertical
	/// scrollbar over 0.5 s with ease-out cubic. The target is index / (count - 1), so index 2 of 5
	/// cells scrolls to 0.5. An unknown TID leaves the index at 0 and scrolls to the top. With one
	/// cell or none, nothing moves.
	/// </summary>
	public void OnUpdateScroll(long troopsTID){
		if (troopsTID <= 0) {
			return;
		}
		
		GameObject obj = GetGameObject("g10_1_3_1_0_0_Grid");
        if (obj == null)
        {
			return;
		}
		
		UIReuseGrid reuseGrid = obj.GetComponent<UIReuseGrid>();
		if (reuseGrid == null)
        {
			return;
		}
		
		GameObject scroll = GetGameObject("g10_1_3_1_0_ScrollView");
		if (scroll == null){
			return;
		}
		UIReuseScrollView scrollView = scroll.GetComponent<UIReuseScrollView> ();
		if (scrollView == null){
			return;
		}
		
		long maxCount = 0;
		long index = 0;
		List<IReuseCellData> listTemp = reuseGrid.DataList;
		if (listTemp != null) {
			maxCount = listTemp.Count;
			for (int i = 0; i < listTemp.Count; i++) {
				UIReuseContentsData cellData = (UIReuseContentsData)listTemp[i];
				long targetTroopsID = cellData.GetKeyValue ();
				if (targetTroopsID == troopsTID) {
					index = i;
					break;
				}
			}
		}
		if (maxCount > 1) {
			if (scrollView.verticalScrollBar) {
                float targetValue = (float)index / (float)(maxCount - 1);
				LeanTween.value (scrollView.verticalScrollBar.gameObject, delegate(float value) {
					scrollView.verticalScrollBar.value = value;
				}, 0, targetValue, 0.5f).setEase (LeanTweenType.easeOutCubic);
			}
		}
	}

    /// <summary>
    /// Sets the nation and its group before UpdateUI, so every callback reads the new selection. It
    /// then sets the localized title and opens the default top HUD.
    /// </summary>
    public void InitUI(long nationTID)
    {
		m_NationTID = nationTID;
		m_NationGID = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", m_NationTID);
		

        UpdateUI();

        string localString = CSUtils.GetLocalString("CSG10_1__1");
        SetTitle(localString);

        TSingleton<CSOpenUIManager>.Instance.OnOpenUI_TopHUD(this, HUDType.Default);
    }
}
