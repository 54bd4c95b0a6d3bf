/*
 * Drives a dungeon HUD. InitUIManager maps each named UI control to a callback that returns a
 * text, an image name or nothing (the out resultType says which), and then InitButtonHandler wires
 * clicks to handlers by method name. The chance-ticket callbacks run a one-second repeating
 * OnRemainTimerEvent that refreshes the refresh-time control. That control's callback cancels the
 * repeat once the ticket timer has run out, and OnDestroy cancels it too. The order-time label is
 * driven by a coroutine instead. m_ReputeEffect carries the maximum-reputation effect from one
 * refresh of the reputation slider to the next.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LanvoTra;
using LanvoTra.PlayerData;

public class CSG46_4 : CSHUDController
{
	/// <summary>
	/// Effect spawned by Onxxx_ReputationProgress once reputation reaches the maximum. It is kept
	/// so later refreshes do not spawn a second copy, and it is destroyed when reputation is below
	/// the maximum again.
	/// </summary>
	private GameObject m_ReputeEffect = null;
	

	#region MonoBehaviour
	protected override void OnDestroy()
	{
		this.Release();
		// Stops the one-second repeat started in Onxxx_g2_3_3_13_ChanceBtn.
		CancelInvoke("OnRemainTimerEvent");
	}	
	#endregion MonoBehaviour
	

	#region overide	
	public override void OnBackButton()
	{
		// Leaving goes through the dungeon-exit message rather than closing this HUD directly.
		MsgSystem2.Instance.OnMessage(MsgKey.SYS_DUNGEON_EXIT_BUTTON);
	}
	
	protected override void InitUIManager()
	{
		// Each key is a UI control name and each value is the callback that fills that control on
		// refresh.
		SpecialControlHandler.Add("g46_4_0_0_0_2_Label", Onxxx_TroopsCountLabel);
		SpecialControlHandler.Add("g46_4_0_0_1_2_Label", Onxxx_OrderCountLabel);
		SpecialControlHandler.Add("g46_4_0_0_1_4_Label", Onxxx_OrderTimeLabel);
		SpecialControlHandler.Add("g46_4_0_0_2_2_Label", Onxxx_GoldCountLabel);
		SpecialControlHandler.Add("g46_4_0_0_3_2_Label", Onxxx_SilverCheckCountLabel);
		SpecialControlHandler.Add("g46_4_0_0_4_2_Label", Onxxx_SilverCountLabel);		
		SpecialControlHandler.Add("g46_4_0_5_Label", Onxxx_BackBtnLabel);
		SpecialControlHandler.Add("g46_4_0_6_Label", Onxxx_NationNameLabel);
		SpecialControlHandler.Add("g46_4_0_7_Buff", Onxxx_Buff);
		SpecialControlHandler.Add("g46_4_0_7_1_Label", Onxxx_BuffLabel);
		SpecialControlHandler.Add("g46_4_0_8_HotTime", Onxxx_HotTime);
		SpecialControlHandler.Add("g46_4_0_8_1_Label", Onxxx_HotTimeLabel);
		
		SpecialControlHandler.Add("g46_4_1_0_0_1_Icon", Onxxx_BossIcon);
		SpecialControlHandler.Add("g46_4_1_0_1_Slider",	Onxxx_ReputationProgress);
		SpecialControlHandler.Add("g46_4_1_0_1_2_Value",Onxxx_ReputationValue);
		SpecialControlHandler.Add("g46_4_1_1_1_Label", Onxxx_g2_3_3_3_2_Label);
		SpecialControlHandler.Add("g46_4_1_2_1_Label", Onxxx_g2_3_3_4_2_Label);
		SpecialControlHandler.Add("g46_4_1_3_ChanceBtn", Onxxx_g2_3_3_13_ChanceBtn);
		SpecialControlHandler.Add("g46_4_1_3_0_Icon", Onxxx_g2_3_3_13_1_Icon);
		SpecialControlHandler.Add("g46_4_1_3_1_Label", Onxxx_g2_3_3_13_2_Label);
		SpecialControlHandler.Add("g46_4_1_3_2_RefreshTime", Onxxx_g2_3_3_13_3_RefreshTime);
		SpecialControlHandler.Add("g46_4_1_3_2_0_Sprite", Onxxx_g2_3_3_13_3_0_Sprite);
		SpecialControlHandler.Add("g46_4_1_3_2_1_Label", Onxxx_g2_3_3_13_3_1_Label);
		SpecialControlHandler.Add("g46_4_1_3_3_Lock", Onxxx_g46_4_1_3_3_Lock);
		
		SpecialControlHandler.Add("g46_4_0_3_MessageBtn", Onxxx_OnRegisterAlarm);
		
		// Button handlers are registered after the control callbacks are in place.
		InitButtonHandler();
	}

	#region 주기적으로 업데이트
	void OnRemainTimerEvent()
	{
		// Sends UI_UPDATE_IN_CHILDRENS to g46_4 under uimainroot for the refresh-time control, so
		// Onxxx_g2_3_3_13_3_RefreshTime runs again; that callback ends this repeat once the timer
		// expires.
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot",
													"g46_4", 
													UIMessage.UI_UPDATE_IN_CHILDRENS, 
													0, 
													0, 
													"g46_4_1_3_2_RefreshTime");			
	}
		
	#endregion //주기적으로 업데이트
	#endregion overide


	#region Init	
	protected void InitButtonHandler()
	{
		// Handlers are given by method name as strings, so renaming a handler method silently
		// breaks its button.
		EventButtonAdder("g46_4_0_4_BackBtn", "OnBackButton");
		
		EventButtonAdder("g46_4_0_0_0_3_Btn", "OnClickRefillSoldier");
		// The four currency buttons share OnClickMoneyPlus and differ only in the long value
		// registered with each.
		EventButtonAdder("g46_4_0_0_1_3_Btn", "OnClickMoneyPlus", (long)40); //원정력
		EventButtonAdder("g46_4_0_0_2_3_Btn", "OnClickMoneyPlus", (long)100);//골드
		EventButtonAdder("g46_4_0_0_3_3_Btn", "OnClickMoneyPlus", (long)100);//은검인증서
		EventButtonAdder("g46_4_0_0_4_3_Btn", "OnClickMoneyPlus", (long)20);//용맹의인장
		EventButtonAdder("g46_4_0_1_ChatBtn", "OnClickChatting");
		EventButtonAdder("g46_4_0_2_OptionBtn", "OnClickOption");
		EventButtonAdder("g46_4_0_3_MessageBtn", "OnClickMail");
		EventButtonAdder("g46_4_0_7_0_BuffBtn", "OnClick_BuffBtn");
		EventButtonAdder("g46_4_0_8_0_HotTimeBtn", "OnClick_HotTimeBtn");
		
		EventButtonAdder("g46_4_1_0_0_0_BG", "OnClickReputeIcon");
		EventButtonAdder("g46_4_1_1_InventoryBtn", "OnClick_InventoryBtn");
		EventButtonAdder("g46_4_1_2_ChampionBtn", "OnClick_ChampionBtn");
		EventButtonAdder("g46_4_1_3_ChanceBtn", "OnClick_ChanceBtn");
		EventButtonAdder("g46_4_1_4_AutoSelectBtn", "OnClick_AutoSelectBtn");
	}	
	#endregion Init

	
	
	void OnClickRefillSoldier()
	{
		TSingleton<UIPrefabManager>.Instance.UIOpen("g46_6",true);	
	}
	
	void OnClickJewelOrderShop()
	{
		// Opens the gold billing store with the default shop list.
		TSingleton<CSUIManagerUtils>.Instance.OpenStore(BillingShopType.GOLD, LanvoTra.Flag.ShopListType.DEFAULT, false);
	}
	
	void OnClick_BuffBtn()
	{
		// The explicit cast throws if g2_15 opens as another type; a null result passes the cast
		// and skips InitUI.
		CSG2_15 buffUI =  (CSG2_15)TSingleton<UIPrefabManager>.Instance.UIOpen("g2_15",true);
		if(buffUI != null)
		{
			buffUI.InitUI();
		}
	}
	
	void OnClick_HotTimeBtn()
	{
		CSG35_1 hotTimeUI = (CSG35_1)TSingleton<UIPrefabManager>.Instance.UIOpen("g35_1", true);
		
		if(hotTimeUI != null)
		{
			hotTimeUI.InitUI();
		}
	}
	
	void OnClickReputeIcon()
	{		
		// Returns without a popup when there is no jewel nation (TID 0 or less).
		long jewelNationTID = DungeonManager.Instance.JewelNationTID;
		if(jewelNationTID > 0)
		{			
			// The jewel nation TID is first mapped through Nation.NAT_INDEX; the reputation lookup
			// uses the mapped value.
			long nationTID = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", jewelNationTID);
			int reputation_max_value = 10000;
			int reputation_value = 0;
			CSReputation repute = CSPlayer.Instance.GetPlayerNation().GetReputation(nationTID);
			// With no reputation record the value stays 0, so the regular popup is shown. The
			// value is not clamped here, but anything from 10000 up still picks the max popup.
			if(repute != null) 
				reputation_value = (int)repute.GetVarValue((int)VarType.subNationRank_VALUE);
			
			
			if(reputation_value >= reputation_max_value)
			{
				//명성획득 팝업(최대)			
				MsgSystem2.Instance.OnMessage(MsgKey.TEXTBOX_DUNGEON_REPUTE_MAX);
			}
			else
			{
				//명성획득 팝업(일반)
				MsgSystem2.Instance.OnMessage(MsgKey.TEXTBOX_DUNGEON_REPUTE);
				
			}						
		}
		
	}
	
	void OnClick_InventoryBtn()
	{
		// Opens the inventory on the equipment tab.
		UIManager2 ui = TSingleton<UIPrefabManager>.Instance.UIOpen("g4_1", true);		
		//pop-up 이 아니고 열기만 하면 되는 것은 위와 같은 코드에 둡시다. 
		if(ui != null) ((CSG4_1)ui).OnOpenUI(CSEnum.INVENTORY.WINDOW_TYPE.EQUIP, false);
	}
	
	void OnClick_ChampionBtn()
	{
		UIManager2 ui = TSingleton<UIPrefabManager>.Instance.UIOpen("g3_1", true);
		
		if(ui != null)
		{
			((CSG3_1)ui).OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.NONE);
			
			// Command TID 20 is fixed. Its current squad is looked up and pushed into the champion
			// window after it opens.
			long commandTID = 20;
			//현재 스쿼드 TID
			long squadTID = CSPlayer.Instance.GetPlayerNation().GetCurrentSquadTID(commandTID);							
			((CSG3_1)ui).OnUpdateUI(commandTID, squadTID);			
			((CSG3_1)ui).OnUpdateSquad();
		}
	}	
	
	void OnClick_ChanceBtn()
	{
		TSingleton<CSUIManagerUtils>.Instance.OpenChanceUI();
	}
	
	void OnClick_AutoSelectBtn()
	{		
		if(CSUtils.IsDebug())
			Debug.LogError("가까운 적 선택 버튼");	
		// The log line is written only when CSUtils.IsDebug() is true; the selection happens
		// either way.
		CSCharacterObjectInfoManager.Instance.SelectNearestObject();
	}
	
	#region callback
	string Onxxx_GoldIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,List<long> par1)
	{
		resultType = ScriptNameType.ImageName;
		// Returns an image name, so resultType is ImageName.
		return CSReadOnly.DEF_NAME_UI_1012;	
	}
	string Onxxx_GoldCountLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		string str = string.Empty;
		// A negative amount leaves the label empty. Otherwise N0 adds group separators and drops
		// decimals, e.g. 1234567 becomes "1,234,567" in an en-US culture.
		long money = CSPlayer.Instance.GetMyGoldOnly();
		if(money >= 0)
		{
			str = string.Format("{0:N0}", money);
		}
		return str;							
	}
	
	string Onxxx_SilverCheckCountLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		string str = string.Empty;
		long money = CSPlayer.Instance.GetMySilverCheck();
		if(money >= 0)
		{
			str = string.Format("{0:N0}", money);
		}
		return str;							
	}
	string Onxxx_SilverIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,List<long> par1)
	{
		resultType = ScriptNameType.ImageName;
		return CSReadOnly.DEF_NAME_UI_1011;	
	}
	string Onxxx_SilverCountLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		string str = string.Empty;
		long money = CSPlayer.Instance.GetMySilver();
		if(money >= 0)
		{
			str = string.Format("{0:N0}", money);
		}
		return str;							
	}
	string Onxxx_TroopsIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,List<long> par1)
	{
		resultType = ScriptNameType.ImageName;
		return "UI_1883";	
	}
	string Onxxx_TroopsCountLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		string str = string.Empty;
		long money = CSPlayer.Instance.GetMyReserveTroops();
		if(money >= 0)
		{
			str = string.Format("{0:N0}", money);
		}
		return str;							
	}
	string Onxxx_OrderCountLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		string str = string.Empty;

		// The label text always comes from GetString_AllOrder. The order amount below only decides
		// the label's vertical position.
		str = CSPlayer.Instance.GetString_AllOrder();
		
		long money = CSPlayer.Instance.GetMyOrder();
		if(money >= 0)
		{
			UILabel label = cgo.GetComponent<UILabel>();
			// At or above the maximum the label sits at y = -2, below it at y = 6. A negative
			// amount leaves the position unchanged.
			if(money >= CSPlayer.Instance.GetMaxOrder())
			{
				Vector3 pos = cgo.transform.localPosition;
				pos.y = -2;
				cgo.transform.localPosition = pos;
			}
			else
			{
				Vector3 pos = cgo.transform.localPosition;
				pos.y = 6;
				cgo.transform.localPosition = pos;
			}
		}
		return str;							
	}
	
	
	string Onxxx_OrderTimeLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.None;
		// Stopping by name before starting means each refresh leaves only one timer coroutine
		// running. This works because the coroutine is started by its string name.
		StopCoroutine("OnUpdateOrderTimeCoroutine");
		StartCoroutine("OnUpdateOrderTimeCoroutine", cgo);
		return string.Empty;
	}
	
	string Onxxx_BackBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{		
		resultType = ScriptNameType.StringName;
		string str = string.Empty;
		str = CSUtils.GetLocalString("CSG46_4__1");		
		return str;	
	}
	
	string Onxxx_NationNameLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		
		resultType = ScriptNameType.StringName;
		string str = string.Empty;
		
		// Unlike the reputation callbacks, the name lookup uses JewelNationTID directly, without
		// the NAT_INDEX mapping.
		long nationTID = DungeonManager.Instance.JewelNationTID;
		if(nationTID > 0)
		{
			str = CSVDataParser.Instance.GetKoreanName("Nation", "NAT_PARTS_STRING", nationTID);
		}
		return str;
	}

	string Onxxx_HotTime(GameObject a_GO, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.None;
		
		// The hot-time icon state is delegated to CSUIManagerUtils. This callback returns no text.
		TSingleton<CSUIManagerUtils>.Instance.UpdateHotTimeIcon();
		return string.Empty;
	}
	
	string Onxxx_HotTimeLabel(GameObject a_GO, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		string str = string.Empty;
		str = CSUtils.GetLocalString("CSG2_1__6");		
		return str;		
	}
	
	string Onxxx_Buff(GameObject a_GO, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.None;
		
		long gameServerID = (long)GlobalConfig.Instance.CurGameServerID;
		CSGlobalGameServerInfo.GameServerData data = CSGlobalGameServerInfo.Instance.GetGameServerData(gameServerID);
		
		// Only game-server-type servers can show the buff icon. On any other server type it is
		// hidden and the hot-time icon is not moved.
		if(data.ServerType == ServerRoleType.GameServerType)
		{
			if(CSPlayer.Instance.GetPlayerNation().IsExistPrivateBuff() == true)
			{
				// With a private buff the buff icon is shown and the hot-time icon sits at x =
				// -371. Without one the buff is hidden and hot time moves to x = -435, taking the
				// buff's slot.
				TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 1.0f);
				Transform t = GetUIGameObject("g46_4_0_8_HotTime");
				if(t != null)
				{
					t.localPosition = new Vector3(-371, -78, 0);
				}
			}
			else
			{
				TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 0.0f);
				Transform t = GetUIGameObject("g46_4_0_8_HotTime");
				if(t != null)
				{
					t.localPosition = new Vector3(-435, -78, 0);
				}
			}
		}
		else
		{
			TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 0.0f);
		}
		return string.Empty;
	}
	
	string Onxxx_BuffLabel(GameObject a_GO, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		
		return CSUtils.GetLocalString("CSG2_1__7");
	}
	
	
	string Onxxx_BossIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,List<long> par1)
	{
		resultType = ScriptNameType.ImageName;
		string imagename=string.Empty;
		
		// Returns an empty image name when there is no jewel nation. Otherwise the image comes
		// from NationGroup.NATG_IMG_REPUTE, keyed by the NAT_INDEX-mapped TID.
		long jewelNationTID = DungeonManager.Instance.JewelNationTID;
		if(jewelNationTID > 0)
		{
			long nationTID = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", jewelNationTID);
			imagename = CSVDataParser.Instance.GetCSVData("NationGroup", "NATG_IMG_REPUTE", nationTID);
		}
		return imagename;
	}
	
	
	string Onxxx_ReputationProgress(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,List<long> par1)
	{
		resultType = ScriptNameType.None;
		string str = string.Empty;

		long jewelNationTID = DungeonManager.Instance.JewelNationTID;
		if(jewelNationTID > 0)
		{
			long nationTID = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", jewelNationTID);
			int reputation_max_value = 10000;
			int reputation_value = 0;
			CSReputation repute = CSPlayer.Instance.GetPlayerNation().GetReputation(nationTID);
			if(repute != null) 
			{
				
				reputation_value = (int)repute.GetVarValue((int)VarType.subNationRank_VALUE);
				// Clamped to 0..10000, so the slider stays in 0..1. For example, a value of 2500
				// gives a slider value of 0.25.
				reputation_value = Mathf.Clamp(reputation_value, 0, reputation_max_value);				
			}
						
			UISlider label = cgo.GetComponent<UISlider>();
			if(label)
			{
				label.value = (float)reputation_value / (float)reputation_max_value;
			}

			
			// check repution max
			if(reputation_value >= reputation_max_value)
			{	
				// Spawns the effect only once. After DestroyImmediate, Unity's overloaded == makes
				// the field compare equal to null, so it can be spawned again later.
				if(m_ReputeEffect==null)
				{
					m_ReputeEffect = TSingleton<CSEffectManager>.Instance.OnPlay("eff_timepvp_icon", Vector3.zero);
					m_ReputeEffect.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
					// The effect's local position is copied from the control's world position.
					m_ReputeEffect.transform.localPosition= new Vector3(cgo.transform.position.x, cgo.transform.position.y, cgo.transform.position.z);
				}	

			}else
			{
				if(m_ReputeEffect!=null)DestroyImmediate(m_ReputeEffect);
			}
		}
		return str;
	}
	
	string Onxxx_ReputationValue(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		string str = string.Empty;
				
		long jewelNationTID = DungeonManager.Instance.JewelNationTID;
		if(jewelNationTID > 0)
		{
			long nationTID = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", jewelNationTID);
			int reputation_max_value = 10000;
			int reputation_value = 0;
			CSReputation repute = CSPlayer.Instance.GetPlayerNation().GetReputation(nationTID);
			if(repute != null) 
			{
				reputation_value = (int)repute.GetVarValue((int)VarType.subNationRank_VALUE);
				reputation_value = Mathf.Clamp(reputation_value, 0, reputation_max_value);
			}
						
			// The float result is truncated toward zero. For example, 9999 gives 99.99, shown as
			// "99%"; only 10000 gives "100%".
			long percent = (long)( ( (float)reputation_value / (float)reputation_max_value) * 100.0f  );			
			
			str = percent + "%";
		}
		return str;
	}
	
	string Onxxx_g2_3_3_3_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		return CSReadOnly.DEF_NAME_UI_1017;
	}
	
	string Onxxx_g2_3_3_3_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string str = CSUtils.GetLocalString("CSG2_3__3");	
		return str;
	}
	
	string Onxxx_g2_3_3_4_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		return CSReadOnly.DEF_NAME_UI_1016;
	}
	
	string Onxxx_g2_3_3_4_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string str = CSUtils.GetLocalString("CSG2_3__4");	
		return str;
	}
	
	string Onxxx_g2_3_3_13_ChanceBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{		
		resultType = ScriptNameType.None;
		
		
		// Cancels any earlier repeat first, so repeated refreshes of this button do not stack
		// timers.
		CancelInvoke("OnRemainTimerEvent");


		//기회 티켓 
		long PlayerLevel = CSUsersInfo.Instance.GetPlayerLevel();			
		// Below the chance open level no timer or alarms are set, but the button background is
		// still updated.
		if(PlayerLevel < CSReadOnly.DEF_CHANCE_OPEN_LEVEL)
		{
		}
		else
		{
			// The first tick comes after one second, then one every second after that.
			InvokeRepeating("OnRemainTimerEvent", 1, 1);

			// Registers both a Normal and a Time alarm, keyed by this HUD's object name and the
			// button's name.
			TSingleton<CSAlarmManager>.Instance.OnRegisterAlarm(gameObject.name, cgo.name, CSAlarmManager.AlarmType.Normal);
			TSingleton<CSAlarmManager>.Instance.OnRegisterAlarm(gameObject.name, cgo.name, CSAlarmManager.AlarmType.Time);
		}
		
		TSingleton<CSUIManagerUtils>.Instance.SetChanceBtnBG(cgo);		
		return null;
	}
	
	string Onxxx_g2_3_3_13_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{		
		resultType = ScriptNameType.None;
		TSingleton<CSUIManagerUtils>.Instance.SetChanceIcon(cgo);
		return null;
	}
	
	string Onxxx_g46_4_1_3_3_Lock(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{		
		resultType = ScriptNameType.None;
		
		TSingleton<CSUIManagerUtils>.Instance.SetChanceBtnLockIcon(cgo);

		return null;
	}
	
	string Onxxx_g2_3_3_13_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		
		TSingleton<CSUIManagerUtils>.Instance.SetChanceBtnLabel(cgo);
		return null;
	}
	
	string Onxxx_g2_3_3_13_3_RefreshTime(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		
		long refreshTimeTick = 0;		
		// The chance-ticket supply time is read as a tick value. A value of 0 or less skips the
		// check, so the repeat keeps running.
		refreshTimeTick = CSPlayer.Instance.GetPlayerData(LanvoTra.EffectExhaust.TIME_TICK, (int)DataType.TICKET10_SUPPLY_TIME_VALUE);
		if(refreshTimeTick > 0)
		{
			double remainTime = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(refreshTimeTick);
			// Less than one second left counts as expired: the chance-button alarm is updated and
			// the per-second repeat stops.
			if(remainTime < 1)			
			{
				TSingleton<CSAlarmManager>.Instance.OnUpdateAlarm("g46_4", "g46_4_1_3_ChanceBtn");
				CancelInvoke("OnRemainTimerEvent");
			}
		}
		
		return null;
	}
	
	string Onxxx_g2_3_3_13_3_0_Sprite(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{		
		resultType = ScriptNameType.ImageName;
		
		
		long refreshTimeTick = 0;
		refreshTimeTick = CSPlayer.Instance.GetPlayerData(LanvoTra.EffectExhaust.TIME_TICK, (int)DataType.TICKET10_SUPPLY_TIME_VALUE);
		if(refreshTimeTick > 0)
		{
			double remainTime = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(refreshTimeTick);
			if(remainTime < 1)			
			{
				// An expired timer returns a null image name. With no supply tick at all, the
				// UI_1818 sprite is still returned.
				return null;
			}
		}				
		return "UI_1818";
	}
	
	string Onxxx_g2_3_3_13_3_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		long refreshTimeTick = 0;		
		refreshTimeTick = CSPlayer.Instance.GetPlayerData(LanvoTra.EffectExhaust.TIME_TICK, (int)DataType.TICKET10_SUPPLY_TIME_VALUE);
		if(refreshTimeTick > 0)
		{
			double remainTime = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(refreshTimeTick);
			
			if(remainTime < 1)
			{
				return null;
				
			}
			DateTime dt;
				
			// The remaining seconds are added to DateTime's minimum value, so the localized
			// format's time parts show a duration. For example, 3725 seconds reads as 1 hour, 2
			// minutes and 5 seconds. A duration of a day or more rolls into the day component.
			dt = (new DateTime()).AddSeconds(remainTime);
			
			
			string str = CSUtils.GetLocalString("CSG2_3__20");
			return string.Format(str, dt);
				
		}		
		
		// With no supply tick, the label gets a null text.
		return null;
	}
	#endregion
		
	/// <summary>
	/// Updates the order-time label once per second while orders are below the maximum, then clears
	/// it. Onxxx_OrderTimeLabel stops any earlier run before starting a new one.
	/// </summary>
	IEnumerator OnUpdateOrderTimeCoroutine(GameObject a_GO)
	{
		if(a_GO != null)
		{
			UILabel a_Label = a_GO.GetComponent<UILabel>();
			if(a_Label != null)
			{
				// User command 31 is fixed. If it does not exist, the loop is skipped and the
				// label is cleared at once.
				long userCommandUID = 31;
				UserCommand userCommand = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetUserCommand(userCommandUID);				
				if(userCommand != null)
				{
					while(CSPlayer.Instance.IsMaxOrder() == false)
					{
						// 남은 시간 갱신
						string sRemainTimeText = userCommand.GetRestTimeSTR();
						// Only the part of the remaining-time text chosen by FirstNextSTR with ":"
						// is shown.
						a_Label.text = CSUtilManager.FirstNextSTR(sRemainTimeText, ":");
					
						yield return new WaitForSeconds(1.0f);
					}
				}
				
				// Clears the label once orders reach the maximum, so no countdown is left on
				// screen.
				a_Label.text = string.Empty;
			}
		}
		yield return null;
	}	
	
}
