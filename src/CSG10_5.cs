/*
 * Sets up and tears down one HUD screen derived from CSHUDController. InitUIManager first
 * registers display callbacks keyed by control name. It then binds toggles and buttons to handler
 * methods named by string, each with an int argument where one method serves several controls. The
 * fields hold the screen's state: paired left and right lookup maps, toggle references, sort
 * order, squad selection and a fixed 3-by-4 grid of slot positions. Leaving goes through OnExitUI,
 * which clears the shared repeat counters on CSBattleObjectMgr, refreshes or reopens the g10_1
 * screen with m_NationTID, closes related windows, stops named coroutines and deletes this
 * screen's own object.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class CSG10_5 : CSHUDController
{
	/// <summary>
	/// Public so other code can set it, and hidden from the Inspector. It stays 0 unless set, and
	/// OnExitUI passes it to g10_1's InitUI when that screen has to be opened anew.
	/// </summary>
	[HideInInspector] public long m_NationTID = 0L;							// 소환사로 보낼때 필요한 국가TID
	[HideInInspector] public long m_TroopsTID = 0L;							// 소환사로 보낼때 필요한 병과TID

	private bool isOpen = false;											// 창 열렸니?
	private UISprite l_Sprite;
	private NGUIGridBuilder m_ValidGridBuilder = null;

	
	/// <summary>
	/// Twelve local positions in a 3-column, 4-row grid: x steps by 110 across columns and y by -80
	/// down rows, so entry i sits at (110 * (i % 3), -80 * (i / 3), 0). For example, entry 7 is
	/// column 1, row 2, giving (110, -160, 0).
	/// </summary>
	private Vector3[] m_SlotPosArr = new Vector3[] { 
			new Vector3(0f, 0f, 0f), 
			new Vector3(110f, 0f, 0f), 
			new Vector3(220f, 0f, 0f), 
			new Vector3(0f, -80f, 0f), 
			new Vector3(110f, -80f, 0f), 
			new Vector3(220f, -80f, 0f),
			new Vector3(0f, -160f, 0f), 
			new Vector3(110f, -160f, 0f), 
			new Vector3(220f, -160f, 0f), 
			new Vector3(0f, -240f, 0f), 
			new Vector3(110f, -240f, 0f), 
			new Vector3(220f, -240f, 0f) };

	/// <summary>
	/// The left and right sides each keep a pair of long-to-long maps, and the left side also keeps
	/// GameObjects by long key; all of them start empty.
	/// </summary>
	private Dictionary<long,long> m_LeftVID = new Dictionary<long,long>();
	private Dictionary<long,long> m_LeftUID = new Dictionary<long,long>();
	private Dictionary<long,long> m_RightVID = new Dictionary<long,long>();
	private Dictionary<long,long> m_RightUID = new Dictionary<long,long>();
	private Dictionary<long,GameObject> m_LeftObjects = new Dictionary<long,GameObject>();

	private string m_VPNotifyName = "VPNotify";


	private UIToggle m_LeftToggle = null;
	private UIToggle m_ChampionToggle = null;
	private UIToggle m_PrevToggle = null;
	private UIToggle m_CurrToggle = null;

	private long m_FirstVID = 0L;
	private long m_SecondVID = 0L;
	private long m_SelectVID = 0L;
	
	private List<CSItemBasicInfo.DropItem> mDropItemList = new List<CSItemBasicInfo.DropItem>();
	
	private NGUIGridBuilder m_LeftGridBuilder;
	private NGUIGridBuilder m_ChampionGridBuilder;

	/// <summary>
	/// Sorting starts by GRADE and not reversed (mReverse below). The sort choice and the reversal
	/// are bound to separate handlers in InitButtonHandler.
	/// </summary>
	private CSEnum.COMMANDER.SORT_TYPE mSortType = CSEnum.COMMANDER.SORT_TYPE.GRADE;
	private bool m_IsFormationMode = false;
	
	private long mCurSquad = 0L;		// 편성 선택
	private long mSquadType = 0L;		//부대 전투, 청소 구별
	private bool mReverse = false;
	
	private bool m_IsInit = false;
	private bool m_IsClickInGameBtn = false;
	private bool m_IsVPNotify = true;

	private Dictionary<long,long> m_DicLeftHelper = new Dictionary<long,long>();
	private Dictionary<long,long> m_DicRightHelper = new Dictionary<long,long>();

	/// <summary>
	/// Two fixed positions with the same x and z, 160 units apart on y.
	/// </summary>
	private Vector3 m_StartPos = new Vector3(0, 400, 0);
	private Vector3 m_EndedPos = new Vector3(0, 240, 0);

	/// <summary>
	/// Exit path shared by OnBackButton. The order is: repeat state reset first, then the g10_1
	/// screen, then the other windows, then coroutines, and this screen's own object last.
	/// </summary>
	private void OnExitUI()
	{
		// CSBattleObjectMgr.Instance is shared singleton state, so zeroing both counts and
		// clearing IsRepeat here keeps any repeat setting from outliving this screen.
		CSBattleObjectMgr.Instance.MaxRepeat = 0;
		CSBattleObjectMgr.Instance.RepeatRemain = 0;

		CSBattleObjectMgr.Instance.IsRepeat = false;
		
		// If g10_1 is already up, only its data is refreshed. Otherwise it is opened and
		// initialised with m_NationTID, so both branches leave g10_1 showing unless UIOpen returns
		// null.
		if( TSingleton<UIPrefabManager>.Instance.IsUIActivate("g10_1") )
		{
			// The explicit cast throws InvalidCastException if the manager found under g10_1 is
			// some other type. A null result is simply skipped by the check below.
			CSG10_1 g10_1 = (CSG10_1)TSingleton<UIPrefabManager>.Instance.GetUIManager("g10_1");

			if( g10_1 != null )
			{
				g10_1.UpdateUI();				//정보 갱신
			}
		}
		else
		{
			CSG10_1 g10_1 = (CSG10_1)TSingleton<UIPrefabManager>.Instance.UIOpen("g10_1", true, false);         //병과 소환사 UI
			if( g10_1 != null )
			{
				g10_1.InitUI(m_NationTID);		//정보 갱신
			}
		}
		
		//강화/합성창 열려있으면 닫아라 
		if( TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_5") )
		{
			TSingleton<UIPrefabManager>.Instance.UIDelete("g3_5");
		}
		
		if( TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_6") )
		{
			TSingleton<UIPrefabManager>.Instance.UIDelete("g3_6");
		}
		
		if( TSingleton<UIPrefabManager>.Instance.IsUIActivate("g10_12") )
		{
			TSingleton<UIPrefabManager>.Instance.UIDelete("g10_12");
		}
		
		// Unlike g3_5, g3_6 and g10_12 above, g10_15 is deleted with no active check, and so is
		// g10_19 below.
		TSingleton<UIPrefabManager>.Instance.UIDelete("g10_15");

		CloseChampionInfoWindow();

		// StopCoroutine with a string only stops coroutines started through the string overload of
		// StartCoroutine. One started from an IEnumerator keeps running after these calls.
		StopCoroutine("OnClickStartBattleCoroutine");
		StopCoroutine("NotifyVPCoroutine");
		StopCoroutine("OnUpdateOrderTimeCoroutine");
		
		/// 화면 닫기
		TSingleton<UIPrefabManager>.Instance.UIDelete("g10_19");
		// Deleting this screen comes last, so every earlier step still runs on a live object. The
		// other windows are named by fixed strings, but this one is looked up by its GameObject's
		// own name.
		TSingleton<UIPrefabManager>.Instance.UIDelete(this.gameObject.name);
	}

	/// <summary>
	/// Runs Release when the object is destroyed, so cleanup happens even when the object goes away
	/// without passing through OnExitUI.
	/// </summary>
	protected override void OnDestroy()
	{
		Release();
	}

	/// <summary>
	/// The back action takes exactly the same exit path as OnExitUI, including refreshing or
	/// reopening g10_1.
	/// </summary>
	public override void OnBackButton()
	{
		OnExitUI();
	}

	/// <summary>
	/// Display callbacks are registered first, keyed by control name. The toggle, button and other
	/// input bindings are added after them.
	/// </summary>
	protected override void InitUIManager()
	{
		// Base setup runs before any registration here.
		base.InitUIManager();

		//왼쪽 굴림 상단 공격력 방어력
		SpecialControlHandler.Add("g10_5_1_0_0_2_2_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_1_2_1_2_Label));
		SpecialControlHandler.Add("g10_5_1_0_0_2_4_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_1_0_0_2_4_Label));
		// Keys and handler names do not always agree: this key and the next use handlers named for
		// other controls, as does the first Add above. Look up a control's handler by its key
		// here, not by the handler's name.
		SpecialControlHandler.Add("g10_5_1_0_0_1_2_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_1_2_2_2_Label));
		SpecialControlHandler.Add("g10_5_1_0_0_0_2_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_1_2_3_2_Label));
		SpecialControlHandler.Add("g10_5_1_3_Title", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_1_3_Title));

		// The same control also gets a click binding, OnClickMail, in InitButtonHandler, so it has
		// both a display callback and a click handler.
		SpecialControlHandler.Add("g10_5_1_0_1_MessageBtn", new UIManager2.ProcessSpecialControlFn(Onxxx_OnRegisterAlarm));
		SpecialControlHandler.Add("g10_5_2_1_4_1_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_4_1_1_Label));
		SpecialControlHandler.Add("g10_5_2_1_4_3_2_Count", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_4_3_2_Count));

		SpecialControlHandler.Add("g10_5_2_1_6_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_6_1_Label));
		SpecialControlHandler.Add("g10_5_2_1_6_2_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_6_2_0_Label));
		
		SpecialControlHandler.Add("g10_5_2_2_4_1_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_2_4_1_1_Label));
		SpecialControlHandler.Add("g10_5_2_2_4_3_2_Count", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_2_4_3_2_Count));
		SpecialControlHandler.Add("g10_5_2_2_5_0_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_2_5_0_1_Name));
		SpecialControlHandler.Add("g10_5_2_2_6_2_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_2_6_2_0_Label));
		SpecialControlHandler.Add("g10_5_2_2_6_7_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_2_6_7_0_Label));
		// The left slot's keys sit under 2_1_6_3, while their handlers are named under 2_1_1_1.
		// The left set also adds Lock and a lock BG and Icon pair that the right set lacks.
		SpecialControlHandler.Add("g10_5_2_1_6_3_0_0_1_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_1_1_1_Icon));
		SpecialControlHandler.Add("g10_5_2_1_6_3_0_0_2_Mos", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_1_1_2_Mos));
		SpecialControlHandler.Add("g10_5_2_1_6_3_0_0_3_Enchant", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_1_1_3_Enchant));
		SpecialControlHandler.Add("g10_5_2_1_6_3_0_0_4_Grade", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_1_1_4_Grade));
		SpecialControlHandler.Add("g10_5_2_1_6_3_0_0_6_Level", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_1_1_6_Level));
		SpecialControlHandler.Add("g10_5_2_1_6_3_0_0_7_Lock", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_6_3_0_0_7_Lock));
		SpecialControlHandler.Add("g10_5_2_1_6_3_0_0_7_0_BG", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_6_3_0_0_7_0_BG));
		SpecialControlHandler.Add("g10_5_2_1_6_3_0_0_7_1_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_6_3_0_0_7_1_Icon));

		// The right slot mirrors the left one, except that it has a Target entry instead of the
		// Lock entries.
		SpecialControlHandler.Add("g10_5_2_2_6_3_0_0_1_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_2_1_1_1_Icon));
		SpecialControlHandler.Add("g10_5_2_2_6_3_0_0_2_Mos", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_2_1_1_2_Mos));
		SpecialControlHandler.Add("g10_5_2_2_6_3_0_0_3_Enchant", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_2_1_1_3_Enchant));
		SpecialControlHandler.Add("g10_5_2_2_6_3_0_0_4_Grade", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_2_1_1_4_Grade));
		SpecialControlHandler.Add("g10_5_2_2_6_3_0_0_6_Level", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_2_1_1_6_Level));

		SpecialControlHandler.Add("g10_5_2_2_6_3_0_0_8_Target", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_2_6_3_1_0_8_Target));
		
		// Three left helper slots, numbered 1 to 3 under 2_1_6_4, each register BG, Icon, Mos,
		// Enchant, Grade, Level and Lock. The toggle for slot N is bound separately in
		// InitToggleHandler, to the ..._N_0_BG control with index N-1.
		SpecialControlHandler.Add("g10_5_2_1_6_4_1_0_7_0_BG", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_6_4_1_0_BG));
		SpecialControlHandler.Add("g10_5_2_1_6_4_1_0_1_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_6_4_1_0_1_Icon));
		SpecialControlHandler.Add("g10_5_2_1_6_4_1_0_2_Mos", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_6_4_1_0_2_Mos));
		SpecialControlHandler.Add("g10_5_2_1_6_4_1_0_3_Enchant", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_6_4_1_0_3_Enchant));
		SpecialControlHandler.Add("g10_5_2_1_6_4_1_0_4_Grade", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_6_4_1_0_4_Grade));
		SpecialControlHandler.Add("g10_5_2_1_6_4_1_0_6_Level", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_6_4_1_0_6_Level));
		SpecialControlHandler.Add("g10_5_2_1_6_4_1_0_7_Lock", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_6_4_1_0_7_Lock));
		SpecialControlHandler.Add("g10_5_2_1_6_4_2_0_7_0_BG", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_6_4_2_0_BG));
		SpecialControlHandler.Add("g10_5_2_1_6_4_2_0_1_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_6_4_2_0_1_Icon));
		SpecialControlHandler.Add("g10_5_2_1_6_4_2_0_2_Mos", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_6_4_2_0_2_Mos));
		SpecialControlHandler.Add("g10_5_2_1_6_4_2_0_3_Enchant", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_6_4_2_0_3_Enchant));
		SpecialControlHandler.Add("g10_5_2_1_6_4_2_0_4_Grade", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_6_4_2_0_4_Grade));
		SpecialControlHandler.Add("g10_5_2_1_6_4_2_0_6_Level", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_6_4_2_0_6_Level));
		SpecialControlHandler.Add("g10_5_2_1_6_4_2_0_7_Lock", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_6_4_2_0_7_Lock));
		SpecialControlHandler.Add("g10_5_2_1_6_4_3_0_7_0_BG", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_6_4_3_0_BG));
		SpecialControlHandler.Add("g10_5_2_1_6_4_3_0_1_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_6_4_3_0_1_Icon));
		SpecialControlHandler.Add("g10_5_2_1_6_4_3_0_2_Mos", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_6_4_3_0_2_Mos));
		SpecialControlHandler.Add("g10_5_2_1_6_4_3_0_3_Enchant", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_6_4_3_0_3_Enchant));
		SpecialControlHandler.Add("g10_5_2_1_6_4_3_0_4_Grade", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_6_4_3_0_4_Grade));
		SpecialControlHandler.Add("g10_5_2_1_6_4_3_0_6_Level", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_6_4_3_0_6_Level));
		SpecialControlHandler.Add("g10_5_2_1_6_4_3_0_7_Lock", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_6_4_3_0_7_Lock));

		SpecialControlHandler.Add("g10_5_2_1_6_7_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_6_7_1_Label));
		
		// The right-side helper slots repeat the same three-slot layout, with Target in place of
		// BG and Lock.
		SpecialControlHandler.Add("g10_5_2_2_6_4_1_0_1_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_2_6_4_1_0_1_Icon));
		SpecialControlHandler.Add("g10_5_2_2_6_4_1_0_2_Mos", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_2_6_4_1_0_2_Mos));
		SpecialControlHandler.Add("g10_5_2_2_6_4_1_0_3_Enchant", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_2_6_4_1_0_3_Enchant));
		SpecialControlHandler.Add("g10_5_2_2_6_4_1_0_4_Grade", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_2_6_4_1_0_4_Grade));
		SpecialControlHandler.Add("g10_5_2_2_6_4_1_0_6_Level", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_2_6_4_1_0_6_Level));
		SpecialControlHandler.Add("g10_5_2_2_6_4_1_0_8_Target", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_2_6_4_1_0_8_Target));
		SpecialControlHandler.Add("g10_5_2_2_6_4_2_0_1_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_2_6_4_2_0_1_Icon));
		SpecialControlHandler.Add("g10_5_2_2_6_4_2_0_2_Mos", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_2_6_4_2_0_2_Mos));
		SpecialControlHandler.Add("g10_5_2_2_6_4_2_0_3_Enchant", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_2_6_4_2_0_3_Enchant));
		SpecialControlHandler.Add("g10_5_2_2_6_4_2_0_4_Grade", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_2_6_4_2_0_4_Grade));
		SpecialControlHandler.Add("g10_5_2_2_6_4_2_0_6_Level", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_2_6_4_2_0_6_Level));
		SpecialControlHandler.Add("g10_5_2_2_6_4_2_0_8_Target", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_2_6_4_2_0_8_Target));
		SpecialControlHandler.Add("g10_5_2_2_6_4_3_0_1_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_2_6_4_3_0_1_Icon));
		SpecialControlHandler.Add("g10_5_2_2_6_4_3_0_2_Mos", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_2_6_4_3_0_2_Mos));
		SpecialControlHandler.Add("g10_5_2_2_6_4_3_0_3_Enchant", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_2_6_4_3_0_3_Enchant));
		SpecialControlHandler.Add("g10_5_2_2_6_4_3_0_4_Grade", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_2_6_4_3_0_4_Grade));
		SpecialControlHandler.Add("g10_5_2_2_6_4_3_0_6_Level", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_2_6_4_3_0_6_Level));
		SpecialControlHandler.Add("g10_5_2_2_6_4_3_0_8_Target", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_2_6_4_3_0_8_Target));
		

		// One handler serves both sides: this right-side label reuses the handler registered above
		// for the left-side label.
		SpecialControlHandler.Add("g10_5_2_2_6_6_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_6_7_1_Label));

		SpecialControlHandler.Add("g10_5_2_1_6_4_3_1_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_6_4_3_1_0_Label));		//공격부대 수
		SpecialControlHandler.Add("g10_5_2_1_6_4_3_1_1_Alarm", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_6_4_3_1_1_Alarm));		//알람셋팅	

		// A single support slot that carries Ally and Protect entries, which neither the left nor
		// the right slot sets have.
		SpecialControlHandler.Add("g10_5_2_1_6_5_0_0_BG", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_6_5_0_0_BG));				//지원부대 BG
		SpecialControlHandler.Add("g10_5_2_1_6_5_0_0_0_Deco", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_6_5_0_0_0_Deco));		//데코
		SpecialControlHandler.Add("g10_5_2_1_6_5_0_0_1_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_6_5_0_0_1_Icon));
		SpecialControlHandler.Add("g10_5_2_1_6_5_0_0_2_Mos", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_6_5_0_0_2_Mos));
		SpecialControlHandler.Add("g10_5_2_1_6_5_0_0_3_Enchant", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_6_5_0_0_3_Enchant));
		SpecialControlHandler.Add("g10_5_2_1_6_5_0_0_4_Grade", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_6_5_0_0_4_Grade));
		SpecialControlHandler.Add("g10_5_2_1_6_5_0_0_6_Level", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_6_5_0_0_6_Level));
		SpecialControlHandler.Add("g10_5_2_1_6_5_0_0_7_Lock", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_6_5_0_0_7_Lock));
		SpecialControlHandler.Add("g10_5_2_1_6_5_0_0_7_0_BG", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_6_5_0_0_7_0_BG));
		SpecialControlHandler.Add("g10_5_2_1_6_5_0_0_7_1_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_6_5_0_0_7_1_Icon));
		SpecialControlHandler.Add("g10_5_2_1_6_5_0_0_8_Ally", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_6_5_0_0_8_Ally));
		SpecialControlHandler.Add("g10_5_2_1_6_5_0_0_9_Protect", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_1_6_5_0_0_9_Protect));


		SpecialControlHandler.Add("g10_5_4_2_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_4_2_1_Name));		//보조설정
		SpecialControlHandler.Add("g10_5_4_2_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_4_2_2_Icon));
		SpecialControlHandler.Add("g10_5_4_2_3_Count", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_4_2_3_Count));

		SpecialControlHandler.Add("g10_5_4_3_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_4_3_1_Name));		//부대설정
		
		SpecialControlHandler.Add("g10_5_4_4_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_4_4_1_Name));		// 좌측메뉴
		SpecialControlHandler.Add("g10_5_4_5_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_4_5_1_Name));
		SpecialControlHandler.Add("g10_5_4_6_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_4_6_1_Name));


		
		// The commander set has an IconBG, a Mask with its own label, a Leader entry and a
		// three-part group numbered 8, none of which the slot sets above carry.
		SpecialControlHandler.Add("g10_5_5_1_1_1_0_IconBG", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_5_1_1_1_0_IconBG));		// 지휘관
		SpecialControlHandler.Add("g10_5_5_1_1_1_1_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_5_1_1_1_1_Icon));
		SpecialControlHandler.Add("g10_5_5_1_1_1_2_Mask", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_5_1_1_1_2_Mask));
		SpecialControlHandler.Add("g10_5_5_1_1_1_2_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_5_1_1_1_2_1_Label));
		SpecialControlHandler.Add("g10_5_5_1_1_1_3_Mos", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_5_1_1_1_3_Mos));
		SpecialControlHandler.Add("g10_5_5_1_1_1_4_Enchant", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_5_1_1_1_4_Enchant));
		SpecialControlHandler.Add("g10_5_5_1_1_1_5_Grade", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_5_1_1_1_5_Grade));
		SpecialControlHandler.Add("g10_5_5_1_1_1_6_Level", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_5_1_1_1_6_Level));
		SpecialControlHandler.Add("g10_5_5_1_1_1_7_Leader", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_5_1_1_1_7_Leader));

		SpecialControlHandler.Add("g10_5_5_1_1_1_8_1_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_5_1_1_1_8_1_Icon));
		SpecialControlHandler.Add("g10_5_5_1_1_1_8_2_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_5_1_1_1_8_2_Label));
		SpecialControlHandler.Add("g10_5_5_1_1_1_8_3_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_5_1_1_1_8_3_Label));


		// Key g10_5_5_2_2_Label is handled by Onxxx_g10_5_5_2_1_Label; the two names differ by one
		// digit.
		SpecialControlHandler.Add("g10_5_5_2_2_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_5_2_1_Label));		//정렬버튼
		SpecialControlHandler.Add("g10_5_5_3_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_5_3_1_Label));		//출격버튼 
		SpecialControlHandler.Add("g10_5_4_1_0_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_4_1_0_0_Label));		//출격버튼체크
		SpecialControlHandler.Add("g10_5_4_1_1_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_4_1_1_0_Label));		//수비버튼체크
		SpecialControlHandler.Add("g10_5_4_1_1_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_4_1_1_1_Label));		//수비버튼체크

		SpecialControlHandler.Add("g10_5_2_4_StarRank", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_4_StarRank));
		SpecialControlHandler.Add("g10_5_2_4_1_StarGroup", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_2_4_1_StarGroup));
		
		// The advice button gets this display callback and also a click handler in
		// InitButtonHandler.
		SpecialControlHandler.Add("g10_5_4_1_2_AdviceBtn", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_4_1_2_AdviceBtn));
		SpecialControlHandler.Add("g10_5_4_1_2_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_4_1_2_1_Name));
		
		SpecialControlHandler.Add("g10_5_4_7_0_0_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_4_7_0_0_Name));
		SpecialControlHandler.Add("g10_5_6_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_6_1_Name));
		
		SpecialControlHandler.Add("g10_5_4_8_0_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_4_8_0_1_Label));
		SpecialControlHandler.Add("g10_5_4_8_2_0_0_0_BG", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_4_8_2_0_0_0_BG));
		SpecialControlHandler.Add("g10_5_4_8_2_0_0_1_Rarity", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_4_8_2_0_0_1_Rarity));
		SpecialControlHandler.Add("g10_5_4_8_2_0_0_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_4_8_2_0_0_2_Icon));
		SpecialControlHandler.Add("g10_5_4_8_2_0_0_3_Grade", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_4_8_2_0_0_3_Grade));
		SpecialControlHandler.Add("g10_5_4_8_2_0_0_4_Count", new UIManager2.ProcessSpecialControlFn(Onxxx_g10_5_4_8_2_0_0_4_Count));

		// 상단각각 버튼 눌렀을때 
		InitToggleHandler();
		InitButtonHandler();
		InitEventHandler();
	}
	
	/// <summary>
	/// Each EventToggleAdder call pairs a control name with a handler given as a string and an int
	/// argument. Because the handler is only a string, renaming a method such as OnChangeTabs still
	/// compiles and leaves this binding naming the old method.
	/// </summary>
	protected void InitToggleHandler()
	{
		// Tab indices start at 1, while the helper toggles below start at 0.
		EventToggleAdder("g10_5_4_4_FirstBtn", "OnChangeTabs", 1);
		EventToggleAdder("g10_5_4_5_SecondBtn", "OnChangeTabs", 2);
		EventToggleAdder("g10_5_4_6_ThirdBtn", "OnChangeTabs", 3);
		EventToggleAdder("g10_5_2_1_6_4_1_0_BG", "OnHelperToggle", 0);
		EventToggleAdder("g10_5_2_1_6_4_2_0_BG", "OnHelperToggle", 1);
		EventToggleAdder("g10_5_2_1_6_4_3_0_BG", "OnHelperToggle", 2);
		// The right-side helpers pass the same 0 to 2 as the left ones, so OnHelperToggle cannot
		// tell the side from the int alone.
		EventToggleAdder("g10_5_2_2_6_4_1_0_BG", "OnHelperToggle", 0);
		EventToggleAdder("g10_5_2_2_6_4_2_0_BG", "OnHelperToggle", 1);
		EventToggleAdder("g10_5_2_2_6_4_3_0_BG", "OnHelperToggle", 2);
		EventToggleAdder("g10_5_4_7_0_RepeatToggle", "OnChangeRepeatToggle",  0);
	}

	/// <summary>
	/// Button bindings follow the same string-named pattern. Where several controls share one
	/// handler, the int argument is what tells them apart.
	/// </summary>
	protected void InitButtonHandler()
	{
		// Three plus buttons share OnClickMoneyPlus and differ only by the value they pass: 100,
		// 20 and 40, in the order of these controls.
		EventButtonAdder("g10_5_1_0_0_0_3_Btn", "OnClickMoneyPlus", 100);
		EventButtonAdder("g10_5_1_0_0_1_3_Btn", "OnClickMoneyPlus", 20);
		EventButtonAdder("g10_5_1_0_0_2_3_Btn", "OnClickMoneyPlus", 40);
		EventButtonAdder("g10_5_1_0_3_ChatBtn", "OnClickChatting");	
		EventButtonAdder("g10_5_1_0_2_OptionBtn", "OnClickOption");
		EventButtonAdder("g10_5_1_0_1_MessageBtn", "OnClickMail");
		EventButtonAdder("g10_5_0_BG", "OnClick_g10_5_0_BG");
		EventButtonAdder("g10_5_1_1_BackBtn", "OnClick_g10_5_1_1_BackBtn");
		EventButtonAdder("g10_5_2_1_6_4_3_1_ChangeBtn", "OnClick_g10_5_2_1_6_4_3_1_ChangeBtn");	// 공격설정 변경
		EventButtonAdder("g10_5_4_1_2_AdviceBtn", "OnClick_g10_5_4_1_2_AdviceBtn");	// 용병추천
		EventButtonAdder("g10_5_4_2_InGameBtn", "OnClick_g10_5_4_2_InGameBtn");		// 인게임세팅
		EventButtonAdder("g10_5_4_3_SquadBtn", "OnClick_g10_5_4_3_SquadBtn");		// 편성해제
		// The sort BG goes to the handler named after the sort button, while the sort button
		// itself goes to OnClick_SortReverseBtn. Trace these bindings by control key, not by
		// handler name.
		EventButtonAdder("g10_5_5_2_0_BG", "OnClick_g10_5_5_2_SortBtn");		// 정렬버튼
		EventButtonAdder("g10_5_5_2_SortBtn", "OnClick_SortReverseBtn");
		EventButtonAdder("g10_5_5_3_EnterBtn", "OnClick_g10_5_5_3_EnterBtn");		// 출격버튼
		EventButtonAdder("g10_5_4_7_1_RepeatSetBtn", "OnClickRepeatSetBtn");		// 반복설정버튼
		EventButtonAdder("g10_5_2_4_0_BG", "OnClickStarRankBtn");
		// Both sweep buttons share OnClickSweepBtn, passing 1 and 10 respectively.
		EventButtonAdder("g10_5_4_9_0_Sweep1Btn", "OnClickSweepBtn", 1);
		EventButtonAdder("g10_5_4_9_1_Sweep10Btn", "OnClickSweepBtn", 10);
	}
}
