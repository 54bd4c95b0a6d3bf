/*
 * Builds and animates a pop-up list of menu buttons for one building type, given as a long from 1
 * to 5, and sends each button click to a handler for that building entry. UpdateButton is the
 * entry point. It clears the old buttons and clones one button per filled menu column of the
 * BuildingBasic table, then labels them and grays out entries the player cannot use yet. It wires
 * click handlers by method name, places the panel beside the matching building button on g2_3 and
 * slides the buttons in. mIsLeft and mIsTop are set during placement and drive both the slide-in
 * and the slide-out that closes the pop-up and then deletes it.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

using LanvoTra.PlayerData;

#pragma warning disable 0108

/*
	g2_10_0	램프 메뉴 팝업.
	g2_10_0_0	리스트 템플릿

	g2_10_0_Panel	버튼을 포함할 패널

	g2_10_1_0_BG	투명한 자체 BG

	각 메뉴의 순서는 건물과 정해져 있다. (별명에 Number가 뒤에 붙는 건과 일치한다.)
	성 : 건설(Castle0).보병(Castle1).전술(Castle2).토벌(Castle3)
	상점 : 말상점(Shop0).피부상점(Shop1).개인상점(Shop2)
	병영 : 정보(Barrack0).유닛도감(Barrack1).트레이닝(Barrack2).게시판(Barrack3).방어(Barrack4)
	살롱 : 운세(Saloon0).클럽(Saloon1)
	대장간 : 아이템(Workshop0).사용자 강화(Workshop1).용병 강화(Workshop2)
*/

public class CSG2_10 : UIManager2
{
	/// <summary>
	/// The transparent background; ResetMenuPosition fades its alpha to 0, and the fade's
	/// completion deletes the pop-up.
	/// </summary>
	GameObject mBG;
	GameObject m_Mask;
	/// <summary>
	/// Parent of the cloned buttons; it is moved next to the building button, and its UIPanel view
	/// width sets how far the buttons slide.
	/// </summary>
	GameObject mPanel;
	/// <summary>
	/// The button prefab inside the pop-up. It stays inactive except while cloning, and its sprite
	/// width and height feed the panel offset and the row spacing.
	/// </summary>
	GameObject mTemplateObj;
	/// <summary>
	/// Cloned buttons in menu order; index i pairs with handler OnClick{Building}{i} and with the
	/// name suffix {Building}{i}.
	/// </summary>
	List<GameObject> mMenuObjList = new List<GameObject>();
	/// <summary>
	/// Buttons grayed out by OnUpdateLimitLevel; OnRegisterNotify skips them when registering
	/// alarms.
	/// </summary>
	List<GameObject> mAlarmDisableList = new List<GameObject>();
	/// <summary>
	/// Written by SetPanelPosition and read by both slide animations. Every shown building type
	/// sets mIsLeft false, so buttons enter from and leave towards the positive x side.
	/// </summary>
	bool mIsLeft = true;
	bool mIsTop = true;
	/// <summary>
	/// Each button tweens for 0.2 s, and delayTerm staggers successive buttons by 0.05 s: with four
	/// buttons the last one starts after 0.15 s.
	/// </summary>
	float tweenTime = 0.2f;
	float delayTerm = 0.05f;

	/// <summary>
	/// Closes the alarm for every button, including grayed ones that OnRegisterNotify never
	/// registered.
	/// </summary>
	protected override void OnDestroy()
	{
		Release();
		OnCloseNotify();
	}

	protected override void InitUIManager()
	{
		base.InitUIManager();

		InitButtonHandler();

		// These lookups must run before UpdateButton, which uses all three objects.
		mPanel = GetUIGameObject("g2_10_0_Panel").gameObject;
		mTemplateObj = GetUIGameObject("g2_10_0_0_MenuBtn").gameObject;
		mBG = GetUIGameObject("g2_10_1_0_BG").gameObject;
	}

	//구버전 BackButton에서 함수호출
	public override void OnBackButton()
	{
		// Back behaves like a background tap: the slide-out runs, and the pop-up deletes itself
		// when the background fade ends.
		OnClickBG();
	}

	protected void InitButtonHandler()
	{
		EventButtonAdder("g2_10_1_0_BG", "OnClickBG");
	}

	void OnClickBG()
	{
		ResetMenuPosition();
	}

	/// <summary>
	/// RegisterButtonHandler binds these handlers by name, so renaming any OnClick{Building}{n}
	/// method leaves its button without an action. The quest event string is the clone name that
	/// Replace builds.
	/// </summary>
	void OnClickCastle0()
	{
		//건설
		TSingleton<UIPrefabManager>.Instance.UIOpen("g18_1", true, false);

		// 호감도 퀘스트 연결
		TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered(1512, 0, "g2_10_0_0_MenuBtnCastle0");
	}
	void OnClickCastle1()
	{
		//보병
		CSG13_3 userInfo = (CSG13_3)TSingleton<UIPrefabManager>.Instance.UIOpen("g13_3", true, false);
		userInfo.InitUI();

		// 호감도 퀘스트 연결
		TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered(1512, 0, "g2_10_0_0_MenuBtnCastle1");
	}
	/// <summary>
	/// Does nothing below the tactics open level; OnUpdateLimitLevel grays this entry using the
	/// same threshold, so the label and the click agree.
	/// </summary>
	void OnClickCastle2()
	{
		//전술
		long level = CSUsersInfo.Instance.GetPlayerLevel();
		long limitLevel = CSReadOnly.DEF_TACTICS_OPEN_LEVEL;

		if (level >= limitLevel)
		{
			CSG45_1 tacticsUI = (CSG45_1)TSingleton<UIPrefabManager>.Instance.UIOpen("g45_1", true, false);
			if (tacticsUI != null)
			{
				tacticsUI.InitUI();
			}
		}
	}
	void OnClickCastle3()
	{
		//토벌
		TSingleton<UIPrefabManager>.Instance.UIValOpen("g13_2", 0, 1001L);
	}

	void OnClickBarrack0()
	{
		//정보
		TSingleton<CSGamePacket>.Instance.OnReq_SpiritShopList();

		// 호감도 퀘스트 연결
		TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered(1512, 0, "g2_10_0_0_MenuBtnBarrack0");
	}

	/// <summary>
	/// Opens the unit book only when quest record 209 exists and its variable 807 is not 1; with no
	/// record, nothing happens. OnUpdateLimitLevel grays this entry on the same value-1 test.
	/// </summary>
	void OnClickBarrack1()
	{
		//유닛도감
		QuestIng ing = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetQuestIng(209);

		//잠금해제안되어있으면 무시
		if (ing != null)
		{
			long keyValue = ing.GetVarValue(807L);
			if (keyValue == 1)
			{
				return;
			}

			UIManager2 mg = TSingleton<UIPrefabManager>.Instance.UIOpen("g32_1", true, false);
			if (mg != null)
			{
				((CSG32_1)mg).InitUI();
			}

			// 호감도 퀘스트 연결
			TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered(1512, 0, "g2_10_0_0_MenuBtnBarrack1");

			// 일러스트 도감 액티브 유저 체크.
			TSingleton<SGIgawManager>.Instance.Retention("act_illustrated");
		}
	}

	void OnClickBarrack2()
	{
		//트레이닝
		UIManager2 ui = TSingleton<UIPrefabManager>.Instance.UIOpen("g33_1", false, false);
		if (ui != null)
		{
			((CSG33_1)ui).OnOpenUI(0, 0, 0);
		}

		// 호감도 퀘스트 연결
		TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered(1512, 0, "g2_10_0_0_MenuBtnBarrack2");
	}

	void OnClickBarrack3()
	{
		//게시판
	}

	void OnClickBarrack4()
	{
		//방어
		TSingleton<UIPrefabManager>.Instance.UIValOpen("g13_2", 0, 2001L);

	}

	void OnClickSaloon0()
	{
		//운세 
		CSGameConnector.Instance.Reqeust_LuckyTempleList();
	}
	void OnClickSaloon1()
	{
		//클럽
		TSingleton<UIPrefabManager>.Instance.UIValOpen("g13_2", 0, 3001L);
	}
	void OnClickShop0()
	{
		//말상점
		CSGameConnector.Instance.RequestNikeShopList();
	}
	void OnClickShop1()
	{
		//피부상점
		TSingleton<UIPrefabManager>.Instance.UIValOpen("g13_2", 0, 4001L);
	}
	void OnClickShop2()
	{
		//개인상점
	}
	/// <summary>
	/// Below the smithy open level the click is ignored, which matches the gray level label that
	/// OnUpdateLimitLevel sets for this entry.
	/// </summary>
	void OnClickWorkshop0()
	{
		//대장간
		long level = CSUsersInfo.Instance.GetPlayerLevel();
		long limitLevel = CSReadOnly.DEF_SMITHY_FAB_OPEN_LEVEL;

		if (level >= limitLevel)
		{
			TSingleton<UIPrefabManager>.Instance.UIOpen("g39_1", true, false);

			//그리드 스크롤 초기화
			TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g39_1", "g39_1_2_1_1_1_Grid", 0);

			// 대장간 진입
			TSingleton<SGIgawManager>.Instance.Retention("act_blacksmith_in");
		}
	}
	void OnClickWorkshop1()
	{
		//사용자강화
		TSingleton<UIPrefabManager>.Instance.UIValOpen("g13_2", 0, 5001L);
	}
	void OnClickWorkshop2()
	{
		//용병강화
		//미구현
		MsgSystem2.Instance.OnMessage("SYS_NOT_YET");
	}

	/// <summary>
	/// Counts entries in BuildingBasic row type*1000+1 by probing BLD_BASIC_MENU_EID_1, _2 and so
	/// on until one is empty. Example: type 2 reads row 2001; if EID_1 to EID_5 hold data and EID_6
	/// is empty, it returns 5. A gap ends the count, so entries after an empty column are never
	/// shown.
	/// </summary>
	long MenuCount(long type)
	{
		long count = 0;
		while (true)
		{
			string keyStr = "BLD_BASIC_MENU_EID_" + (count + 1);
			string CSVData = CSVDataParser.Instance.GetCSVData("BuildingBasic", keyStr, type * 1000 + 1);
			if (CSVDataParser.Instance.IsEmptyData(CSVData) == true)
			{
				break;
			}
			count++;
		}

		return count;

	}

	/// <summary>
	/// Suffix for the clone names; it must match the handler name part chosen in
	/// RegisterButtonHandler. Any type outside 1 to 5 gives an empty string.
	/// </summary>
	string PostFixName(long type)
	{
		string postFix = string.Empty;

		if (type == 1)
		{
			postFix = "Castle";
		}
		else if (type == 2)
		{
			postFix = "Barrack";
		}
		else if (type == 3)
		{
			postFix = "Saloon";
		}
		else if (type == 4)
		{
			postFix = "Shop";
		}
		else if (type == 5)
		{
			postFix = "Workshop";
		}

		return postFix;
	}

	/// <summary>
	/// Puts the panel beside the building's button by adding RightUI's local position to that
	/// button's. Example with a 100-wide building sprite, a 200-wide template, mIsLeft false and
	/// mIsTop true: x shifts by -50, -100 and -5 (-155 in total) and y by +6. For an unknown type
	/// refObj stays null, the panel is not moved and the flags keep their earlier values.
	/// </summary>
	void SetPanelPosition(long type)
	{
		GameObject refObj = null;
		Vector3 vPanelPosition = Vector3.zero;

		if (type == 1)
		{
			//성
			refObj = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("g2_3", "g2_3_2_0_Btn");
			mIsLeft = false;
			mIsTop = true;
		}
		else if (type == 2)
		{
			//병영
			refObj = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("g2_3", "g2_3_2_3_Btn");
			mIsLeft = false;
			mIsTop = false;
		}
		else if (type == 3)
		{
			//살롱
			refObj = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("g2_3", "g2_3_2_2_Btn");
			mIsLeft = false;
			mIsTop = true;
		}
		else if (type == 4)
		{
			//상점
			refObj = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("g2_3", "g2_3_2_1_Btn");
			mIsLeft = false;
			mIsTop = true;
		}
		else if (type == 5)
		{
			//대장간
			refObj = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("g2_3", "g2_3_2_4_Btn");
			mIsLeft = false;
			mIsTop = false;
		}

		if (refObj)
		{
			GameObject RightUI = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("g2_3", "g2_3_2_RightUI");
			vPanelPosition = refObj.transform.localPosition + RightUI.transform.localPosition;

			float fBeginX = 0.0f;
			float fConstantX = 5f;
			float fConstantY = 6f;
			UISprite sprite = refObj.GetComponent<UISprite>();

			if (sprite)
			{
				fBeginX = sprite.width / 2f;
			}

			if (mIsLeft == false)
			{
				fBeginX *= -1;
				fConstantX *= -1;
			}

			if (mIsTop == false)
			{
				fConstantY *= -1;
			}

			vPanelPosition.x += fBeginX;

			if (mTemplateObj)
			{
				sprite = mTemplateObj.GetComponent<UISprite>();
				if (sprite)
				{
					fBeginX = sprite.width / 2f;
				}

				if (mIsLeft == false)
				{
					fBeginX *= -1;
				}

				vPanelPosition.x += fBeginX;
			}

			vPanelPosition.x += fConstantX;
			vPanelPosition.y += fConstantY;

			mPanel.transform.localPosition = vPanelPosition;
		}
	}

	/// <summary>
	/// Each button gets three delegates in this order: its own action, then OnClickBG to start
	/// closing, then the click sound. EventDelegate finds methods by name, so index i must line up
	/// with the numbered methods; for example, the four Castle buttons call OnClickCastle0 to
	/// OnClickCastle3.
	/// </summary>
	void RegisterButtonHandler(long type)
	{
		string funcStr = "OnClick";

		if (type == 1)
		{
			//성
			funcStr += "Castle";
		}
		else if (type == 2)
		{
			//병영
			funcStr += "Barrack";
		}
		else if (type == 3)
		{
			//살롱
			funcStr += "Saloon";
		}
		else if (type == 4)
		{
			//상점
			funcStr += "Shop";
		}
		else if (type == 5)
		{
			//대장간
			funcStr += "Workshop";
		}

		for (int i = 0; i < mMenuObjList.Count; i++)
		{
			string funcPostNumber = funcStr + i.ToString();

			UIButton pButton = mMenuObjList[i].GetComponent<UIButton>();

            EventDelegate d = new EventDelegate(this, funcPostNumber);
            EventDelegate.Add(pButton.onClick, d);
            d = new EventDelegate(this, "OnClickBG");
            EventDelegate.Add(pButton.onClick, d);
            d = new EventDelegate(this, "OnPlaySoundUI");
            EventDelegate.Add(pButton.onClick, d);
        }
    }

    void OnPlaySoundUI()
    {
        TSingleton<CSSoundManager>.Instance.OnPlaySoundUI("10010");
    }

	/// <summary>
	/// Skips labeling when the button count differs from the table count for this type. Label keys
	/// are BLD_BASIC_MENU_{i+1}, one-based like the EID keys that MenuCount probes.
	/// </summary>
	void SetButtonLabel(long type)
	{
		if (mMenuObjList.Count != MenuCount(type))
		{
			return;
		}

		for (int i = 0; i < mMenuObjList.Count; i++)
		{
			string keyStr = "BLD_BASIC_MENU_" + (i + 1);
			string korStr = CSVDataParser.Instance.GetKoreanName("BuildingBasic", keyStr, type * 1000 + 1);

			UILabel label = mMenuObjList[i].GetComponentInChildren<UILabel>();
			if (label != null)
			{
				label.text = korStr;
			}
		}
	}

	/// <summary>
	/// Only three entries can be gated: Castle index 2 and Workshop index 0 by level, and Barrack
	/// index 1 by the quest value. Every other entry keeps limitLevel 0. Must run after
	/// SetButtonLabel, because it overwrites labels.
	/// </summary>
	void OnUpdateLimitLevel(long type)
	{
		if (mMenuObjList.Count != MenuCount(type))
		{
			return;
		}

		long level = CSUsersInfo.Instance.GetPlayerLevel();

		for (int i = 0; i < mMenuObjList.Count; i++)
		{
			bool bActiveSetting = true;

			long limitLevel = 0;

			if (type == 1)
			{
				if (i == 2)
				{
					limitLevel = CSReadOnly.DEF_TACTICS_OPEN_LEVEL;
				}
			}
			else if (type == 2)
			{
				if (i == 1)
				{
					//유닛도감.
					QuestIng ing = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetQuestIng(209);

					//잠금해제안되어있으면 무시
					if (ing != null)
					{
						long keyValue = ing.GetVarValue(807L);
						if (keyValue == 1)
						{
							bActiveSetting = false;
						}
					}
				}
			}
			else if (type == 5)
			{
				if (i == 0)
				{
					limitLevel = CSReadOnly.DEF_SMITHY_FAB_OPEN_LEVEL;
				}
			}

			//타입별 제한레벨이상 클릭가능
			if (level < limitLevel)
			{
				UILabel label = mMenuObjList[i].GetComponentInChildren<UILabel>();

				if (label != null)
				{
					string korStr = CSUtils.GetLocalString("CSG2_10__1");
					korStr = string.Format(korStr, limitLevel);

					StringBuilder sb = new StringBuilder();
					sb.Append(CSReadOnly.LBL_COLOR_HEX_BASE_GRAY);
					sb.Append(korStr);
					sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);

					label.text = sb.ToString();
				}

				// Listing the button keeps OnRegisterNotify from registering an alarm for it.
				if (mAlarmDisableList.Contains(mMenuObjList[i]) == false)
				{
					mAlarmDisableList.Add(mMenuObjList[i]);
				}
			}
			else if (bActiveSetting == false)
			{
				string keyStr = "BLD_BASIC_MENU_" + (i + 1);
				string korStr = CSVDataParser.Instance.GetKoreanName("BuildingBasic", keyStr, type * 1000 + 1);

				UILabel label = mMenuObjList[i].GetComponentInChildren<UILabel>();

				if (label != null)
				{
					StringBuilder sb = new StringBuilder();
					sb.Append(CSReadOnly.LBL_COLOR_HEX_BASE_GRAY);
					sb.Append(korStr);
					sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);

					label.text = sb.ToString();
				}

				if (mAlarmDisableList.Contains(mMenuObjList[i]) == false)
				{
					mAlarmDisableList.Add(mMenuObjList[i]);
				}
			}
		}
	}

	/// <summary>
	/// Slides the buttons in along x to 0, starting from the panel's view width. Rows are spaced by
	/// the template height plus 5, and when mIsTop the step is negative so rows go downward.
	/// Example with height 40 and three buttons, top: items 0, 1 and 2 sit at y 0, -45 and -90.
	/// Bottom: the index is reversed, so item 2 sits at y 0 and item 0 at y 90, which keeps item 0
	/// on top either way.
	/// </summary>
	void SetMenuPosition()
	{
		if (mTemplateObj != null)
		{
			Vector2 vSize = TSingleton<CSUtilManager>.Instance.GetUISpriteSize(mTemplateObj);
			float fBeginY = vSize.y;
			float fConstantY = 5f;
			float fBeginPosition = 0f;
			float fConstantX = 0f;

			fBeginY += fConstantY;

			if (mPanel)
			{
				UIPanel panel = mPanel.GetComponent<UIPanel>();
				if (panel)
				{
					fConstantX = panel.GetViewSize().x;
				}
			}

			if (mIsTop == true)
			{
				fBeginY *= -1;
			}

			float fDelayTime = 0f;
			int index = 0;

			for (int i = 0; i < mMenuObjList.Count; i++)
			{
				index = i;
				if (mIsTop == false)
				{
					index = mMenuObjList.Count - i - 1;
				}

				Transform child = mMenuObjList[index].transform;

				if (child != null)
				{
					float fPositionY = fBeginY * i + fBeginPosition;
					float fPositionX = fConstantX;

					if (mIsLeft == true)
					{
						fPositionX = -fPositionX;
					}

					Vector3 pos = new Vector3(fPositionX, fPositionY, 0f);

					//애니메이션
					child.localPosition = pos;
					LeanTween.moveLocalX(((Component)child).gameObject, 0f, tweenTime).setDelay(fDelayTime).setEase(LeanTweenType.easeSpring);
					// The row nearest the panel starts first, and each following row starts 0.05 s
					// later.
					fDelayTime += delayTerm;
				}
			}
		}
	}

	/// <summary>
	/// Reverses SetMenuPosition. Each button tweens to x = +view width when mIsLeft is false, or
	/// -width when it is true, in the same order and stagger. The background then fades from 1 to 0
	/// over Count × 0.05 s (0.2 s for four buttons). When the fade completes, the pop-up deletes
	/// itself if UIPrefabManager still tracks it by this object's name. OnClickBG ignores the
	/// returned delay.
	/// </summary>
	float ResetMenuPosition()
	{
		float fConstantX = 0f;

		if (mPanel)
		{
			UIPanel panel = mPanel.GetComponent<UIPanel>();
			if (panel)
			{
				fConstantX = panel.GetViewSize().x;
			}
		}

		if (mIsLeft == false)
		{
			fConstantX *= -1;
		}

		float fDelayTime = 0f;
		int index = 0;

		for (int i = 0; i < mMenuObjList.Count; i++)
		{
			index = i;
			if (mIsTop == false)
			{
				index = mMenuObjList.Count - i - 1;
			}

			//애니메이션
			LeanTween.moveLocalX(mMenuObjList[index], -fConstantX, tweenTime).setDelay(fDelayTime).setEase(LeanTweenType.easeSpring);
			fDelayTime += delayTerm;
		}

		//BG페이드아웃
		UIWidget widget = mBG.GetComponent<UIWidget>();
		LeanTween.value(((Component)widget).gameObject, delegate (float value)
		{
			if (((Component)widget).gameObject != null)
			{
				widget.alpha = value;
			}
		}, 1f, 0f, fDelayTime)
		.setOnComplete(delegate ()
		{
			if (TSingleton<UIPrefabManager>.Instance.IsUIManger(((UnityEngine.Object)gameObject).name))
			{
				TSingleton<UIPrefabManager>.Instance.UIDelete(((UnityEngine.Object)gameObject).name);
			}
		});

		return fDelayTime;
	}

	void OnRemoveChildrens()
	{
		for (int i = 0; i < mMenuObjList.Count; i++)
		{
			//즉시 지우지 않으면 생성 등록한 ButtonHandler에서 걸림
			NGUITools.DestroyImmediate(mMenuObjList[i]);
		}
		mMenuObjList.Clear();
	}

	/// <summary>
	/// The template is active only while cloning, so the clones start active and the template is
	/// hidden again afterwards. Each clone is renamed with the building suffix and its index, added
	/// to mMenuObjList in menu order and registered through AddUIGameObject. Nothing is built when
	/// the template is missing.
	/// </summary>
	void OnCreateChildrens(long a_Type)
	{
		if (mTemplateObj != null)
		{
			mTemplateObj.SetActive(true);

			long childCount = MenuCount(a_Type);
			string postFix = PostFixName(a_Type);

			for (int i = 0; i < childCount; ++i)
			{
				GameObject child = NGUITools.AddChild(mPanel, mTemplateObj);
				Replace(child.transform, postFix + i);
				mMenuObjList.Add(child);
				AddUIGameObject(child.transform);
			}

			mTemplateObj.SetActive(false);
		}
	}

	/// <summary>
	/// Recursively appends postFix to the object's name and to every descendant's name, removing
	/// "(Clone)". Example: g2_10_0_0_MenuBtn(Clone) with Castle0 becomes g2_10_0_0_MenuBtnCastle0,
	/// the name the quest events use.
	/// </summary>
	void Replace(Transform trans, string postFix)
	{
		string name = trans.name + postFix;
		name = name.Replace("(Clone)", string.Empty);
		trans.name = name;

		int iCount = trans.childCount;

		for (int i = 0; i < iCount; ++i)
		{
			Transform t = trans.GetChild(i);
			Replace(t, postFix);
		}
	}

	void OnRegisterNotify()
	{
		for (int i = 0; i < mMenuObjList.Count; ++i)
		{
			if (mAlarmDisableList.Contains(mMenuObjList[i]) == true)
			{
				continue;
			}

			// Uses each button's second child as the alarm target, so the button prefab needs at
			// least two children. Alarms are keyed by this pop-up's object name plus that child's
			// name.
			Transform button = mMenuObjList[i].transform.GetChild(1);
			TSingleton<CSAlarmManager>.Instance.OnRegisterAlarm(((UnityEngine.Object)gameObject).name, button.name, CSAlarmManager.AlarmType.Normal);
		}
	}
	void OnCloseNotify()
	{
		for (int i = 0; i < mMenuObjList.Count; ++i)
		{
			Transform button = mMenuObjList[i].transform.GetChild(1);
			TSingleton<CSAlarmManager>.Instance.OnCloseAlarm(((UnityEngine.Object)gameObject).name, button.name, CSAlarmManager.AlarmType.Normal);
		}
	}
	/// <summary>
	/// Call order matters. Labels come before level gating, which overwrites them. SetPanelPosition
	/// comes before SetMenuPosition, which reads mIsTop and mIsLeft. OnUpdateLimitLevel comes
	/// before OnRegisterNotify, which reads the disabled list.
	/// </summary>
	public void UpdateButton(long type)
	{
		OnRemoveChildrens();

		OnCreateChildrens(type);

		SetButtonLabel(type);

		OnUpdateLimitLevel(type);

		RegisterButtonHandler(type);

		SetPanelPosition(type);

		SetMenuPosition();

		OnRegisterNotify();
	}
}
