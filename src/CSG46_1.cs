/*
 * Drives a HUD screen for one nation class, filling its controls through handlers registered under
 * control names and binding its buttons to methods by name. InitUI stores the nation class id and
 * then sends a UI_UPDATE message for this screen. The background and group-list handlers read that
 * id. The background alternates between two child sprites, and the list rebuilds one "g46_2" clone
 * per matching NationGroup row. The label handlers read player counters and format them, and a
 * coroutine refreshes the order timer once a second until orders reach the maximum.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CSG46_1 : CSHUDController
{
	#region Private : 변수
	/// <summary>
	/// Selects which background child receives the next image: false means the first child, true
	/// means the second.
	/// </summary>
	private bool m_IsUsedBuffer = false;
	/// <summary>
	/// Nation class id set by InitUI; while it is 0 or negative, the background and group-list
	/// handlers do nothing.
	/// </summary>
	private long m_nationClassTID = 0L;

	private string m_strBG = string.Empty;
	#endregion

	#region MonoBehaviour
	/// <summary>
	/// 언로드시에 자식 클론이 전부 해제 될수있도록 구현함. 
	/// </summary>
	protected override void OnDestroy()
	{
		// The group entries are "g46_2" clones, so they are destroyed here before Release().
		if (TSingleton<CS2DAssetManager>.Instance.IsClones("g46_2"))
		{
			TSingleton<CS2DAssetManager>.Instance.DestroyClones("g46_2");
		}
		Release();
	}
	#endregion

	#region Protected : UIManager2
	/// <summary>
	/// Each key is a control name; the paired handler supplies that control's text or image or
	/// updates it directly.
	/// </summary>
	protected override void InitUIManager()
	{
		// Background 
		SpecialControlHandler.Add("g46_1_0_0_BG", new UIManager2.ProcessSpecialControlFn(Onxxx_g46_1_0_0_BG));
		// Group List
		SpecialControlHandler.Add("g46_1_0_1_IconList", new UIManager2.ProcessSpecialControlFn(Onxxx_g46_1_0_1_IconList));

		{
			SpecialControlHandler.Add("g46_1_1_0_0_2_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_TroopsCountLabel));

			// 수령대기병력 
			SpecialControlHandler.Add("g46_1_1_0_1_2_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_OrderCountLabel));
			SpecialControlHandler.Add("g46_1_1_0_1_4_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_OrderTimeLabel));

			SpecialControlHandler.Add("g46_1_1_0_2_2_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_GoldCountLabel));

			SpecialControlHandler.Add("g46_1_1_0_3_2_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_SilverCheckCountLabel));

			SpecialControlHandler.Add("g46_1_1_0_4_2_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_SilverCountLabel));

			// OK  버튼 Label 
			SpecialControlHandler.Add("g46_1_1_5_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_BackBtnLabel));
		}

		{
			// Inventory 버튼 Label 
			SpecialControlHandler.Add("g46_1_2_0_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_1_3_7_2_Label));

			// Hero 버튼 Label 
			SpecialControlHandler.Add("g46_1_2_1_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_1_3_8_2_Label));
		}

		InitButtonHandler();
	}

	/// <summary>
	/// Buttons are bound by method name strings, so renaming any target method means changing its
	/// string here too.
	/// </summary>
	protected void InitButtonHandler()
	{
		EventButtonAdder("g46_1_1_0_0_3_Btn",	"OnClickRefillSoldier");	// 상점 이동
		EventButtonAdder("g46_1_1_0_1_3_Btn",	"OnClickMoneyPlus", 40);	// 쥬엘 구매
		EventButtonAdder("g46_1_1_0_2_3_Btn",	"OnClickMoneyPlus", 100);	// 골드 구매
		EventButtonAdder("g46_1_1_0_3_3_Btn",	"OnClickMoneyPlus", 100);	// 실버체크 구매
		EventButtonAdder("g46_1_1_0_4_3_Btn",	"OnClickMoneyPlus", 20);	// 실버 구매

		EventButtonAdder("g46_1_1_1_ChatBtn",	"OnClickChatting");			// Chatting Button
		EventButtonAdder("g46_1_1_2_OptionBtn", "OnClickOption");			// Option Button
		EventButtonAdder("g46_1_1_3_MessageBtn","OnClickMail");				// Mail Button
		EventButtonAdder("g46_1_1_4_BackBtn",	"OnBackButton");

		EventButtonAdder("g46_1_2_0_Inventory",	"OnClick_InventoryBtn");	// Inventory Btn
		EventButtonAdder("g46_1_2_1_Commander",	"OnClick_ChampionBtn");		// Commander Btn
	}
	#endregion

	#region Public : CSUI
	public override void OnBackButton()
	{
		// Leaves this screen for the lobby city scene.
		TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_City);
	}

	#endregion
	
	#region Private : Event Button
	/// <summary>
	/// 용병 충원 상점 위치 이동해서 보여줌. 
	/// </summary>
	private void OnClickRefillSoldier()
	{
		// Opens the "g46_6" window.
		TSingleton<UIPrefabManager>.Instance.UIOpen("g46_6", true, false);		// 용병 충원창 
	}

	/// <summary>
	/// 쥬엘 주문 상점 UI 호출
	/// </summary>
	private void OnClickJewelOrderShop()
	{
		// Opens the store on the GOLD billing type with the default list.
		TSingleton<CSUIManagerUtils>.Instance.OpenStore(BillingShopType.GOLD,
																					ShopListType.DEFAULT,
																					false);
	}

	#endregion

	#region Event HUD Button
	private void OnClick_ToLobbyBtn()
	{
		TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_City);
	}

	private void OnClick_InventoryBtn()
	{
		// The quest event below is sent only if the inventory window actually opened.
		UIManager2 a_Node = TSingleton<UIPrefabManager>.Instance.UIOpen("g4_1", true, false);
		if (a_Node != null)
		{
			((CSG4_1)a_Node).OnOpenUI(CSEnum.INVENTORY.WINDOW_TYPE.EQUIP, false);										// 인벤토리창 

			TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered(1512, 0, "g2_3_3_3_InventoryBtn");
		}
	}

	private void OnClick_ChampionBtn()
	{
		// As with inventory, the quest event fires only when the commander window opened.
		UIManager2 a_Node = TSingleton<UIPrefabManager>.Instance.UIOpen("g3_1", true, false);
		if (a_Node != null)
		{
			((CSG3_1)a_Node).OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.NONE);										// 커맨더창 

			TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered(1512, 0, "g2_3_3_4_ChampionBtn");
		}
	}
	#endregion
	// Background 
	private string Onxxx_g46_1_0_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
	{
		#region 사전 작업 
		resultType = ScriptNameType.None;
		string returnString = string.Empty;
		#endregion

		// The background handler returns an empty string with resultType None, because it sets
		// sprites directly instead of returning a name.
		if (m_nationClassTID > 0)
		{
			// BG 이미지 TID로 검색해 봄. 
			string strImg = CSVDataParser.Instance.GetCSVData(
				"NationClass",
				"NATC_BG",
				m_nationClassTID
			);

			if (string.IsNullOrEmpty(strImg) == false)
			{
				// Needs at least two children under the background object, used as a front and
				// back buffer.
				Transform cFirstTransform = cgo.transform.GetChild(0);
				Transform cSecondTransform = cgo.transform.GetChild(1);

				UISprite cFirstSprite = cFirstTransform.GetComponent<UISprite>();
				UISprite cSecondSprite = cSecondTransform.GetComponent<UISprite>();

				// Example: on the first update the first child gets the image at depth 1 and the
				// second drops to 0. On the next update the second child gets the new image and
				// moves in front. The flag flips each time an image is found.
				if(m_IsUsedBuffer == false)
				{
					if(cFirstSprite != null)
					{
						TSingleton<CSUtilManager>.Instance.SetUISprite(cFirstTransform.gameObject, strImg);
						cFirstSprite.depth = 1;
					}

					if(cSecondSprite != null)
					{
						cSecondSprite.depth = 0;
					}

					m_IsUsedBuffer = true;
				}
				else
				{
					if(cSecondSprite != null)
					{
						TSingleton<CSUtilManager>.Instance.SetUISprite(cSecondTransform.gameObject, strImg);
						cSecondSprite.depth = 1;
					}

					if(cFirstSprite != null)
					{						
						cFirstSprite.depth = 0;
					}

					m_IsUsedBuffer = false;
				}
			}
		}

		return returnString;
	}

	// Group List 
	private string Onxxx_g46_1_0_1_IconList(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
	{
		#region 사전 작업 
		resultType = ScriptNameType.None;
		#endregion

		// Clearing earlier clones first keeps repeated updates from stacking duplicate group
		// entries.
		if (TSingleton<CS2DAssetManager>.Instance.IsClones("g46_2"))
		{
			TSingleton<CS2DAssetManager>.Instance.DestroyClones("g46_2");
		}

		if(m_nationClassTID > 0)
		{
			// The class id is compared as a string against the NATG_CLASS column of NationGroup;
			// each returned id becomes one child entry.
			List<long> tidList = CSVDataParser.Instance.GetColumnSameList(
				"NationGroup", 
				"NATG_CLASS", 
				m_nationClassTID.ToString()
			);

			if(tidList != null)
			{
				for(int i=0; i<tidList.Count; i++)
				{
					// The coroutine has nothing before its only yield, so each clone is created
					// during this StartCoroutine call.
					StartCoroutine(CreateChildCoroutine(tidList[i], cgo.transform));
				}
			}			
		}

		return string.Empty;
	}

	private string Onxxx_GoldIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		// Icon handlers report ImageName, so the returned string is treated as an image name
		// rather than as label text.
		resultType = ScriptNameType.ImageName;

		return CSReadOnly.DEF_NAME_UI_1012;
	}

	private string	Onxxx_GoldCountLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		resultType = ScriptNameType.StringName;
		string returnString = string.Empty;

		long lGold = CSPlayer.Instance.GetMyGold();

		// A negative gold value leaves the label empty. Otherwise N0 adds group separators and no
		// decimals, so 1234567 shows as "1,234,567" in a culture that uses commas.
		if (lGold >= 0)
		{
			returnString = string.Format("{0:N0}", lGold);
		}

		return returnString;
	}

	private string Onxxx_SilverCheckCountLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		resultType = ScriptNameType.StringName;
		string returnString = string.Empty;

		long check = CSPlayer.Instance.GetMySilverCheck();

		// Same rule as gold: negative gives an empty label, otherwise it is formatted with N0.
		if(check >= 0)
		{
			returnString = string.Format("{0:N0}", check);
		}

		return returnString;
	}

	private string Onxxx_SilverIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		resultType = ScriptNameType.ImageName;

		return CSReadOnly.DEF_NAME_UI_1011; 
	}

	private string Onxxx_SilverCountLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		resultType = ScriptNameType.StringName;
		string returnString = string.Empty;

		long lSilver = CSPlayer.Instance.GetMySilver();
		// Same rule as gold: negative gives an empty label, otherwise it is formatted with N0.
		if (lSilver >= 0)
		{
			returnString = string.Format("{0:N0}", lSilver);
		}
		return returnString;
	}

	private string Onxxx_TroopsIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		resultType = ScriptNameType.ImageName;

		return "UI_1883";
	}

	private string	Onxxx_TroopsCountLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		resultType = ScriptNameType.StringName;
		string		returnString = string.Empty;

		long nTroops = CSPlayer.Instance.GetMyReserveTroops();
		// Same rule as gold: negative gives an empty label, otherwise it is formatted with N0.
		if (nTroops >= 0)
		{
			returnString = string.Format("{0:N0}", nTroops);
		}

		return returnString;
	}

	private string Onxxx_OrderCountLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		resultType = ScriptNameType.StringName;
		string returnString = string.Empty;

		// The text always comes from GetString_AllOrder; the order count only moves the label
		// vertically.
		returnString = CSPlayer.Instance.GetString_AllOrder();

		long lOrder = CSPlayer.Instance.GetMyOrder();
		if (lOrder >= 0)
		{
			// At or above the maximum the label sits at y = -2, below it at y = 6. A negative
			// count leaves the position unchanged.
			if (lOrder >= CSPlayer.Instance.GetMaxOrder())
			{
				Vector3 vTemp = cgo.transform.localPosition;
				vTemp.y = -2.0f;
				cgo.transform.localPosition = vTemp;
			}
			else
			{
				Vector3 vTemp = cgo.transform.localPosition;
				vTemp.y = 6.0f;
				cgo.transform.localPosition = vTemp;
			}
		}

		return returnString;
	}

	private string Onxxx_OrderTimeLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		resultType = ScriptNameType.None;

		// Start and stop both use the string overload, since stopping by name only affects
		// coroutines started by name. This leaves one timer loop writing the label after each
		// refresh.
		StopCoroutine("OnUpdateOrderTimeCoroutine");
		StartCoroutine("OnUpdateOrderTimeCoroutine", cgo);

		return string.Empty;
	}

	private string Onxxx_BackBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		resultType = ScriptNameType.StringName;
		string returnString = string.Empty;
		// Shows the localized text under key "CSG46_4__1" on the back button label.
		returnString = CSUtils.GetLocalString("CSG46_4__1"); 
		return returnString;
	}

	private string Onxxx_g10_1_3_7_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		resultType = ScriptNameType.ImageName;

		return CSReadOnly.DEF_NAME_UI_1017;
	}

	private string Onxxx_g10_1_3_7_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		resultType = ScriptNameType.StringName;

		// Localized text for the inventory button label.
		string		resultLabel	= CSUtils.GetLocalString("CSG10_1__3");
		return		resultLabel;
	}

	private string Onxxx_g10_1_3_8_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		resultType = ScriptNameType.ImageName;

		return CSReadOnly.DEF_NAME_UI_1016;
	}

	private string Onxxx_g10_1_3_8_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		resultType = ScriptNameType.StringName;

		// Localized text for the hero button label.
		string resultLabel = CSUtils.GetLocalString("CSG10_1__4");
		return resultLabel;
	}

	/// <summary>
	/// 받을 대기병력 시간 출력 코루틴
	/// </summary>
	/// <param name="a_GO"></param>
	/// <returns></returns>
	private IEnumerator OnUpdateOrderTimeCoroutine(GameObject a_GO)
	{
		if(a_GO != null)
		{
			UILabel a_Label = a_GO.GetComponent<UILabel>();
			if(a_Label != null)
			{
				// The rest time comes from the nation's user command with this fixed UID.
				long userCommandUID = 31L;
				LanvoTra.PlayerData.UserCommand a_UserCommand = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetUserCommand(userCommandUID);
				if(a_UserCommand != null)
				{
					// Rewrites the label once a second while orders are below the maximum. If the
					// command is missing or orders are already at the maximum, the label is
					// cleared at once.
					while(CSPlayer.Instance.IsMaxOrder() == false)
					{
						string strTime = a_UserCommand.GetRestTimeSTR();
						a_Label.text = CSUtilManager.FirstNextSTR(strTime, ":");
						
						yield return new WaitForSeconds(1.0f);
					}
				}

				// Reached when the loop ends or the command is null, so no stale time stays on
				// screen.
				a_Label.text = string.Empty;
			}
		}

		yield return null;
	}
	
	private IEnumerator CreateChildCoroutine(long a_NationGID, Transform a_Parent)
	{		
		// Each clone is placed under the list object at local zero and named after its group id,
		// then given that id through SetData.
		GameObject go = TSingleton<CS2DAssetManager>.Instance.OpenClone("g46_2", a_Parent, Vector3.zero);
		if(go != null)
		{
			go.name = a_NationGID.ToString();
			CSG46_2 script = go.GetComponent<CSG46_2>();

			if(script != null)
			{
				script.SetData(a_NationGID);
			}
		}

		yield return null;
	}

	public void InitUI(long mNationClassTID)
	{
		// The id is stored before the update message is sent, so handlers run after this call see
		// the new class.
		m_nationClassTID = mNationClassTID;		
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", name, UIMessage.UI_UPDATE, 0L, 0L, name);
	}
}
