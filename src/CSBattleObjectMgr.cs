/*
 * Runs the client side of a battle as a scene-wide singleton component. It holds per-battle state:
 * repeat and phase counters, the commander drawn on each side, per-side buff GUI names,
 * tactics-effect info and tact-slot objects. It turns server events into sprites, icon positions,
 * popups and UI updates. Most state queries go to m_Battledata, while game flow goes through
 * CSBattleController, CSBattleUIUpdator and BattleViewForDesign. Requests to the server are
 * written with WriteVariant64 into a PACKETSIZE_64 buffer and sent through CSGameConnector,
 * several of them from LeanTween delayed calls or a coroutine. OnBattleEndFromServer ends a battle
 * through a quest dialog, the next chained battle, a revival popup or the end effect, and Reset
 * and InitBattleData clear state between battles.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class CSBattleObjectMgr : MonoBehaviour {
	public static readonly float AttackEffectLifeTime = 1.0f;

	public static readonly float BattleObjectEnterTime = 0.4f;
	public static readonly float BattleDialogViewTime = 1.0f;
	public static readonly float BattleIconMovingTime = 0.6f;
	public static readonly float BattleIconDeleteDelayTime = 2.0f;
	public static readonly float BattleNextAttackInterval = 3.5f;
	public static readonly float DialogViewTime = 1.0f;

	public static readonly bool IsNewBattleScene = true;

	#region ProtocolSend
	/// <summary>
	/// isRepeat and the two counters below track repeated runs of the same battle.
	/// GoToWarOnScenario switches repetition off once RepeatRemain is 0 or below.
	/// OnStartBattleEndEffect keeps the nation, troop and dungeon IDs only while repetition is on.
	/// </summary>
	private	bool	isRepeat = false;
	private	bool	isDefeatCheck = false;
	private	long	maxRepeat = 0;
	private	long	repeatRemain = 0;
	
	/// <summary>
	/// GoToWarOnScenario writes the IDs it sends into nationTID and troopsTID. The lose path of
	/// OnBattleEndFromServer reads TroopsTID to look up revival options in the TroopsPosition
	/// table.
	/// </summary>
	private	long	nationTID = 0;
	private	long	troopsTID = 0;
	private	long	troopsObjectID = 0;
	/// <summary>
	/// DungeonTID is the fourth value GoToWarOnScenario writes into the start-scenario packet. It
	/// is cleared with the other IDs after a non-repeating battle ends, and by InitBattleData.
	/// </summary>
	public 	long	DungeonTID = 0;
	
	/// <summary>
	/// Every assignment reads the stored auto-battle setting from PlayerPrefsInfo and sends it
	/// through RequestChangeEntrust, even when the value does not change. RequestChangeEntrust also
	/// requests a special-skill use when auto is on. InitBattleData and GoToWarOnScenario assign
	/// this property, so both cause that traffic.
	/// </summary>
	public bool IsRepeat { 
		get{ return isRepeat; } 
		set{ isRepeat = value;
			
			bool isAutoOn = PlayerPrefsInfo.Instance.GetBattleAutoState();
			Instance.RequestChangeEntrust (isAutoOn);
		}
	}
	public bool IsDefeatCheck { get{ return isDefeatCheck; } set{ isDefeatCheck = value; } }
	public long	MaxRepeat 		
	{ 
		get{ return maxRepeat; } 
		set{ 
			maxRepeat = value; 
		} 
	}
	
	public long	RepeatRemain 	
	{
		get{ return repeatRemain; } 
		set{ 
			repeatRemain = value; 
		} 
	}
	
	public long NationTID 		
	{ 
		get{ return nationTID; } 
		set{ 
			nationTID = value; 
		} 
	}
	public long TroopsTID 		
	{ 
		get{ return troopsTID; } 
		set{ 
			troopsTID = value; 
		} 
	}
	public long TroopsObjectID 	
	{ 
		get{ return troopsObjectID; } 
		set{ 
			troopsObjectID = value; 
		} 
	}
	
	// 연전용
	public bool IsContinuous = false;
	/// <summary>
	/// Phase counters for chained battles. OnBattleEndFromServer adds one to CurrentPhase when
	/// CheckNextBattleAuto has started the next battle. OnStartBattleEndEffect resets MaxPhase and
	/// CurrentPhase but not LastPhase, and InitBattleData resets all of them.
	/// </summary>
	public long MaxPhase = 0;
	public long CurrentPhase = 0;
	public long LastPhase = 0;
	public bool IsGiveup = false;

	#endregion
	
	/// <summary>
	/// Backing field for Instance. Once set, later calls skip the scene search.
	/// </summary>
	static CSBattleObjectMgr _instance;
	/// <summary>
	/// Lazy singleton. The first call searches the scene with FindObjectOfType. Only if nothing is
	/// found does it create a new GameObject, add this component and call Init, so Init runs only
	/// on that creation path.
	/// </summary>
	public static CSBattleObjectMgr Instance
	{
		get
		{
			if( _instance == null)
			{
				//인스턴스를 찾아본다.
				_instance = (CSBattleObjectMgr)FindObjectOfType(typeof(CSBattleObjectMgr));
				
				if( _instance == null)
				{
					//인스턴스를 만들고 초기화
					GameObject gameObject = new GameObject("CSBattleObjectMgr");
					_instance = gameObject.AddComponent<CSBattleObjectMgr>();
					_instance.Init();
				}
			}
			
			return _instance;
		}
	}
	
	/// <summary>
	/// A stored flag only; Reset sets it back to false.
	/// </summary>
	private bool _isBattleStarted = false;
	public bool IsBattleStarted { get { return _isBattleStarted; } set { _isBattleStarted  = value; } }
	
	/// <summary>
	/// Adds empty LEFT and RIGHT lists to both buff dictionaries. DeleteBuffUI, SetActiveBuffInofUI
	/// and the GWarBuffID accessors index these dictionaries directly, so a direction without a key
	/// makes them throw KeyNotFoundException.
	/// </summary>
	private void Init()
	{
		_dic_BuffGUI.Add(SGDirection.LEFT, new List<string>());
		_dic_BuffGUI.Add(SGDirection.RIGHT, new List<string>());
		_dic_GWarBuffID.Add(SGDirection.LEFT, new List<long>());
		_dic_GWarBuffID.Add(SGDirection.RIGHT, new List<long>());
	}
	
#region Gameplay Informaton
	/// <summary>
	/// UpdateASPEAndHP_Sub reads CurGuardState: a nonzero value with a redirected target shows the
	/// defence popup.
	/// </summary>
	public long	CurGuardState = 0;
	public long CurSkillSuccessType = 0;
	private LanvoTra.PlayerData.Commander attcommander;
	private CSBattleObject Attacker;
	private CSBattleObject tobject;
	/// <summary>
	/// IsRevivalState and IsBlockSkill are one-shot flags. UpdateASPEAndHP_Sub clears each one
	/// after using it, when a nonzero amount arrives, and IsBlockSkill also suppresses the critical
	/// popup. Reset clears both.
	/// </summary>
	public bool IsRevivalState = false;
	public bool IsBlockSkill = false;

	public bool TempClientOnlyAutoEffect = false;
	
	/// <summary>
	/// Per side, _dic_BuffGUI holds the names of buff GUI objects known to SMGUIManager.
	/// _dic_GWarBuffID holds buff IDs filled through the accessors below.
	/// </summary>
	private Dictionary<SGDirection, List<string>> _dic_BuffGUI = new Dictionary<SGDirection, List<string>>();
	private Dictionary<SGDirection, List<long>> _dic_GWarBuffID = new Dictionary<SGDirection, List<long>>();
	
	/// <summary>
	/// Returns the stored list itself, not a copy, so a caller that adds or removes entries changes
	/// the manager's state.
	/// </summary>
	public List<long> GetList_GWarBuffID(SGDirection direction) { return  _dic_GWarBuffID[direction]; }
	public void Clear_GWarBuffID(SGDirection direction) { _dic_GWarBuffID[direction].Clear(); }
	public void Add_GWarBuffID(SGDirection direction, long buffID) { _dic_GWarBuffID[direction].Add(buffID); }
	
	private void ShowBuff(float delayTime, long cmd_id, SGDirection direction)
	{
	}

	private void AddBBuffUIPostion(string guiPath, long keyName, long keyValue, SGDirection direction, ref int index)
	{
	}

	public void UpdateBuffImg(SGDirection direction, long btl_cmd_id)
	{
	}
	
	/// <summary>
	/// Deletes every tracked GUI object of one side at once (delay 0), then empties the list so a
	/// later call does not delete the same names again. The count is read once, before the loop.
	/// </summary>
	public void DeleteBuffUI(SGDirection direction)
	{
		for(int i=0, count=_dic_BuffGUI[direction].Count; i<count; i++)
		{
			SMGUIManager.GUIManager.Instance.DeleteGUIObject(_dic_BuffGUI[direction][i], 0.0f);
		}
		
		_dic_BuffGUI[direction].Clear();
	}

	private void SetActiveAllBuffInfoUI(SGDirection direction, bool flag)
	{
	}

	/// <summary>
	/// Returns true only when the name is tracked for that side and its GUI object can still be
	/// found; that object is then shown. A tracked name whose object no longer exists is removed
	/// from the list, so the list keeps only live objects.
	/// </summary>
	private bool SetActiveBuffInofUI(string guiName, SGDirection direction)
	{
		if(_dic_BuffGUI[direction].Contains(guiName))
		{
			GameObject createObject = SMGUIManager.GUIManager.Instance.FindGUIObject(guiName);
			if(createObject != null)
			{
				createObject.SetActive(true);
				return true;
			}
			
			_dic_BuffGUI[direction].Remove(guiName);
		}
		return false;
	}
#endregion	//Gameplay Informaton

	private long _cur_form_id;
	private long _cur_ge_commander_id;

	private Texture2D Cmd_Icon_Img 		= null;
	private Texture2D Enemy_Icon_Img 	= null;
	private Texture2D Active_Icon_Img 	= null;
	private Texture2D Target_Icon_Img 	= null;

	/// <summary>
	/// Holds one pending guard record: a commander ID, a before value, an after value and a skill
	/// ID. Init zeroes all four, and SetValue overwrites all four at once.
	/// </summary>
	public class DefenceORDReserve	// 가드: 방어
	{
		public DefenceORDReserve()
		{
			
		}
		
		public long  CMDUID;
		public long beforeValue;
		public long afterValue;
		public long SkilID;
		
		public void Init()
		{
			this.CMDUID = 0;
			this.beforeValue = 0;
			this.afterValue = 0;
			this.SkilID = 0;
		}
		
		public void SetValue(long a_CMDUID, long a_beforeValue, long a_afterValue, long a_SkillID)
		{
			this.CMDUID = a_CMDUID;
			this.beforeValue = a_beforeValue;
			this.afterValue = a_afterValue;
			this.SkilID = a_SkillID;
		}
	}
	
	/// <summary>
	/// A single shared record; each SetValue replaces the previous one instead of queueing it.
	/// </summary>
	public DefenceORDReserve m_ORDInfo = new DefenceORDReserve();

	/// <summary>
	/// Reset calls Init on this object to restore the default result values instead of creating a
	/// new one.
	/// </summary>
	public PVE_Result_Info m_battleResultInfo = new PVE_Result_Info();

	// 전투 스피드
	private float m_BattleSpeedx1 = 1.0f;
	/// <summary>
	/// Game-speed multipliers that SetBattleSpeed passes to CSUtilManager.SetGameSpeed: X1 gives
	/// 1.0, X2 gives 1.2 and X3 gives 1.5.
	/// </summary>
	private float m_BattleSpeedx2 = 1.2f;
	private float m_BattleSpeedx3 = 1.5f;

	/// <summary>
	/// These two names are the keys for BattleViewForDesign.AddEffect and DeleteEffect, and
	/// ShowEnviEffect also renames the spawned object to them. Passing 0 to the weather or season
	/// method deletes the effect stored under that key.
	/// </summary>
	private string weatherEffectName = "battleweather";
	private string seasonEffectName = "seasoneffect";

	/// <summary>
	/// Most of this class's state queries are delegated to this object: variables, battle objects,
	/// the action list, maps and sides.
	/// </summary>
	public CSBattleData m_Battledata = new CSBattleData();

	/// <summary>
	/// The turn starts at 1; CheckBattleTutorial starts the tutorial dialogs only while it is still
	/// 1.
	/// </summary>
	private long _curbattleTurn = 1;
	public long CurbattleTurn
	{
		get{ return _curbattleTurn; }
		set{ _curbattleTurn = value; }
	}

	/// <summary>
	/// The commander whose sprite is currently on each side; 0 means none. MakeSprites keeps these
	/// so each side shows one commander and no commander shows on both sides.
	/// </summary>
	public long LeftCommanderID { get; set; }
	public long RightCommanderID { get; set; }
	
	/// <summary>
	/// 왼쪽 장수의 그래픽을 리셋
	/// </summary>
	/// <param name="cmd_id">커멘드 식별번호.</param>
	public void ResetLeftCommanderSprite(long cmd_id)
	{
		// The ID is cleared before the sprite is removed, so MakeSprites can clear a side and then
		// store the new ID.
		this.LeftCommanderID = 0;
		// 장군 그래픽 제거
		ResetSprite(cmd_id);
	}
	
	/// <summary>
	/// 오른쪽 장수의 그래픽을 리셋
	/// </summary>
	/// <param name="cmd_id">커멘드 식별번호.</param>
	public void ResetRightCommanderSprite(long cmd_id)
	{
		this.RightCommanderID = 0;
		// 장군 그래픽 제거
		ResetSprite(cmd_id);
	}
	
	/// <summary>
	/// 캐릭터 이미지 리셋
	/// </summary>
	/// <param name="cmd_id">커멘드 식별번호.</param>
	public void ResetSprite(long cmd_id)
	{
		// IDs of 0 or below mean no commander, so Reset and OnBattleEndFromServer can pass an
		// empty side's ID with no effect.
		if(cmd_id > 0)
		{
			// 장군 그래픽 제거
			BattleViewForDesign.Instance.OnDeleteSpriteObject(cmd_id);
		}
	}

	/// <summary>
	/// A left-team commander goes to LeftBuf_2 and any other to RightBuf_3. GetDirection maps
	/// LeftBuf_2 to RIGHT and RightBuf_3 to LEFT, so a left commander placed here takes the
	/// RightCommanderID slot. For example, a left commander with ID 12 ends with RightCommanderID =
	/// 12.
	/// </summary>
	public void MakeMyTeamSprites(long target_cmd_id, float delayTime, EnterBattleObjectType enterType)
	{
		if(IsLeftCommander(target_cmd_id) == true)
		{
			MakeSprites(target_cmd_id, delayTime, enterType, PositionType.LeftBuf_2);
		}
		else
		{
			MakeSprites(target_cmd_id, delayTime, enterType, PositionType.RightBuf_3);
		}
	}
	
	/// <summary>
	/// A left-team commander goes to Left_1 (direction LEFT) and any other to Right_4 (direction
	/// RIGHT), so each lands on its own side.
	/// </summary>
	public void MakeOtherSprites(long target_cmd_id, float delayTime, EnterBattleObjectType enterType)
	{
		if(IsLeftCommander(target_cmd_id) == true)
		{
			MakeSprites(target_cmd_id, delayTime, enterType, PositionType.Left_1);
		}
		else
		{
			MakeSprites(target_cmd_id, delayTime, enterType, PositionType.Right_4);
		}
	}
	
	/// <summary>
	/// Uses the enum's numeric value. Left_1/Left_0 (0) and LeftBuf_2 (2) count as left; Right_4
	/// (1) and RightBuf_3 (3) count as right. For the two buffer values this differs from
	/// GetDirection, which maps LeftBuf_2 to RIGHT and RightBuf_3 to LEFT.
	/// </summary>
	public bool IsLeftTeamPosition(PositionType positionType)
	{
		return ((int)positionType % 2 == 0) ? true : false;
	}
	
	/// <summary>
	/// Right_4 and LeftBuf_2 give RIGHT; every other value, including RightBuf_3, gives LEFT.
	/// </summary>
	public SGDirection GetDirection(PositionType positionType)
	{
		if(positionType == PositionType.Right_4 || positionType == PositionType.LeftBuf_2)
			return SGDirection.RIGHT;
		else
			return SGDirection.LEFT;
	}

	public enum BattleIconEffectType
	{
		BattleIEffectType_NONE =0,
		BattleIEffectType_Turn,
		BattleIEffectType_TurnTop,
		BattleIEffectType_TurnBottom,
		BattleIEffectType_MyTeamTarget,
		BattleIEffectType_EnemyTarget,
		BattleIEffectType_MyTeamTargetting,
		BattleIEffectType_EnemyTargetting,
		BattleIEffectType_HPRepairing,
		BattleIEffectType_Auto,
		BattleIEffectType_Speed,
		BattleIEffectType_DELETE_ALL
	}

	/// <summary>
	/// Shows one commander's sprite at a position; ID 0 is ignored with a debug log. The side comes
	/// from GetDirection(Position). A different commander already on that side loses its battle UI
	/// and sprite, and the side's ID is set. If the same commander was shown on the opposite side,
	/// it is removed there. Finally BattleViewForDesign plays the entry with the given position and
	/// enter type.
	/// </summary>
	public void MakeSprites(long cmd_id, float delayTime, EnterBattleObjectType enterType, PositionType Position)
	{		
		if(cmd_id == 0)
		{
			if(CSUtils.IsDebug()){
			Debug.Log("MakeEnemySprite par == 0");
			}
			return; // 동료 AID가 주어지지 않은건 없는 장수
		}


		if(GetDirection(Position) == SGDirection.LEFT)
		{
			// Example: LeftCommanderID is 5 and cmd_id is 7. Commander 5 loses its UI and sprite,
			// ResetLeftCommanderSprite sets the ID to 0, and the next line sets it to 7. If cmd_id
			// is already 5, nothing is removed.
			if(LeftCommanderID > 0 && LeftCommanderID != cmd_id)
			{
				CSBattleUIUpdator.Instance.DeleteBattleCommanderUI(LeftCommanderID);
				ResetLeftCommanderSprite(LeftCommanderID);
			}

			LeftCommanderID = cmd_id;
						
			// Runs after the new ID is stored. ResetRightCommanderSprite zeroes RightCommanderID,
			// so the commander now appears only on the left.
			if(RightCommanderID == cmd_id)
			{
				CSBattleUIUpdator.Instance.DeleteBattleCommanderUI(RightCommanderID);
				ResetRightCommanderSprite(RightCommanderID);
			}
		}
		else
		{
			// Mirror of the left branch, for positions that GetDirection maps to RIGHT.
			if(RightCommanderID > 0 && RightCommanderID != cmd_id)
			{
				CSBattleUIUpdator.Instance.DeleteBattleCommanderUI(RightCommanderID);
				ResetRightCommanderSprite(RightCommanderID);
			}

			RightCommanderID = cmd_id;
			
			if(LeftCommanderID == cmd_id)
			{
				CSBattleUIUpdator.Instance.DeleteBattleCommanderUI(LeftCommanderID);
				ResetLeftCommanderSprite(LeftCommanderID);				

			 	if(CSUtils.IsDebug())
			 		Debug.Log("a LeftCommanderID " + LeftCommanderID);
			}

		}
		
		BattleViewForDesign.Instance.OnViewSpriteEnter(cmd_id, Position, enterType);
	}

	/// <summary>
	/// Casts the raw value to CSBattleObject.SPShowTimeOption without a range check. An unknown
	/// commander ID is ignored.
	/// </summary>
	public void SetSwitchSPExp(long cmdid, long timeOption)
	{
		CSBattleObject bobj = GetBattleObject(cmdid);
		if(bobj != null)
		{
			bobj.SPTimeOption = (CSBattleObject.SPShowTimeOption)(int)timeOption;
		}
	}

	/// <summary>
	/// After the delay, the controller removes the dead object first. Only then does
	/// OnDeleteBattleObject remove its data and commander record, so the controller runs while
	/// m_Battledata still holds the object.
	/// </summary>
	private void DeleteBattleObjectDelayed(float a_delayTime, long a_CMD_ID)	
	{
		LeanTween.delayedCall(a_delayTime, ()=>
		{
			GetBattleController().DeleteBattleObjectOnDead(a_CMD_ID);
			OnDeleteBattleObject(a_CMD_ID);
			
			if(CSUtils.IsDebug()){
				Debug.Log ("OnResvDeleteBattleObject" + a_CMD_ID);
			}
		} );
	}
	
	/// <summary>
	/// Schedules removal after delayTime for: the attacker if it is dead; the target if it is dead;
	/// the attacker again for skill 2; otherwise the target if it has withdrawn. The checks are
	/// independent, so one call can schedule several removals.
	/// </summary>
	public void CheckDead(long cmd_id,long TargetID,long SkillID, float delayTime)
	{
		//공격자가 dead면 
		
		CSBattleObject bobject = GetBattleObject(cmd_id);
		if (bobject	!= null && bobject.IsDead == true)
		{
			DeleteBattleObjectDelayed(delayTime, cmd_id);
		}
		
		// This local hides the tobject field; the field written by IsSkillUsable is left
		// unchanged.
		CSBattleObject tobject = GetBattleObject(TargetID);
		if (tobject	!= null && tobject.IsDead == true)
		{
			DeleteBattleObjectDelayed(delayTime, TargetID);
		}
		
		if (SkillID == 2)	//철수 (공격자 지우고 아이콘 옮김)
		{
			DeleteBattleObjectDelayed(delayTime, cmd_id);
		}
		else if(tobject != null && tobject.IsWithDraw == true)
		{
			DeleteBattleObjectDelayed(delayTime, TargetID);
		}
	}
	
	/// <summary>
	/// Takes the head of m_ActionList, the same value GetCommanderOnTop returns, as the commander
	/// whose turn it is. It plays the turn-change sound on the main camera and shows that commander
	/// at its own side's front slot with a Side entry and no delay. With an empty action list
	/// nothing happens.
	/// </summary>
	public void DrawTopObjectSprite(long SkillID, long TargetID, long successType)
	{
		if(this.m_Battledata.m_ActionList.Count > 0)
		{
			long cmd_id = this.m_Battledata.m_ActionList[0];
			
			string TurnChangeSoundPath = "External/Sound/Battle/SE_BattleTurnChange";
			CSSoundController.Instance.AddAudioSource(Camera.main.gameObject, TurnChangeSoundPath, false);
			
			if(IsLeftCommander(cmd_id))
			{
				MakeSprites(cmd_id, 0, EnterBattleObjectType.Side, PositionType.Left_1);
			}
			else
			{
				MakeSprites(cmd_id, 0, EnterBattleObjectType.Side, PositionType.Right_4);
			}
		}
	}

	/// <summary>
	/// Values start at 1, so SetBattleSpeed's cases X1 to X3 are 1 to 3. Any other value leaves the
	/// game speed unchanged.
	/// </summary>
	public enum BATTLE_SPEED
	{
		X1 = 1,
		X2,
		X3,
	}

	/// <summary>
	/// Result summary of a battle. The constructor calls Init, so a new object already holds
	/// SCENARIO, DIE_OFFICE, KO and zeros. Reset reuses this instance through Init.
	/// </summary>
	public class PVE_Result_Info
	{
		public LanvoTra.BattleDetailType battleDetailType;
		public LanvoTra.BattleEndConditionType endType;
		public LanvoTra.BattleWinType winType;
		public long playerExp;
		public long cmdExp;
		public long silver;
		public long getItem;
		public long getItemCount;
		
		public PVE_Result_Info() {	Init(); }
		
		public void Init()
		{
			battleDetailType = LanvoTra.BattleDetailType.SCENARIO;
			endType = LanvoTra.BattleEndConditionType.DIE_OFFICE;
			winType = LanvoTra.BattleWinType.KO;
			playerExp = 0;
			cmdExp = 0;
			silver = 0;
			getItem = 0;
			getItemCount = 0;
		}
	}

	/// <summary>
	/// Pairs a skill ID with a usable flag; the parameterless constructor leaves 0 and false.
	/// </summary>
	public class SkillListInfo
	{
		public long SkillID;
		public bool isUsable;
		
		public SkillListInfo(){}
		public SkillListInfo(long askillID, bool aisUsable)
		{
			this.SkillID = askillID;
			this.isUsable = aisUsable;
		}
	}

	public enum EnterBattleObjectType
	{
		Side =0,
		UpDown,
		Default
	}
	
	/// <summary>
	/// The digits in the names are not the numeric values. Left_1 and its alias Left_0 are 0,
	/// Right_4 is 1, LeftBuf_2 is 2 and RightBuf_3 is 3. IsLeftTeamPosition relies on these values
	/// being even or odd.
	/// </summary>
	public enum PositionType
	{
		Left_1 = 0,
		Left_0 = Left_1,
		Right_4,
		LeftBuf_2,
		RightBuf_3
	}

	/// <summary>
	/// IsPVP and IsFreeWarAI compare battle variable 14002 with these: 0 is PVE and 1 is PVP.
	/// </summary>
	private enum BattleStyle
	{
		BattleStyle_PVE = 0,
		BattleStyle_PVP,
	}

	/// <summary>
	/// UpdateASPEAndHP_Sub matches a skill message's result code against these; only AVOID and
	/// CRITICAL are acted on there.
	/// </summary>
	public enum USESKILL_RESULT_TYPE
	{
		AVOID = 0,
		SUCCEED = 1,
		CRITICAL = 2,
		REATTACK = 6,
		STOP = 7,
	}

	/// <summary>
	/// The pre-use IsSkillUsable reports through its out parameter which check failed first.
	/// </summary>
	public enum SkillUsableReason
	{
		SUR_Possible = 0,
		SUR_Distance,
		SUR_Act,
		SUR_Weather,
	}
	
	/// <summary>
	/// Checks a concrete attacker and target. Skill IDs of 0 or below fail, and skill 2 is allowed
	/// only when the attacker targets itself. Otherwise both battle objects are stored in the
	/// Attacker and tobject fields, and the skill's ASK_TARGET chooses between the same-team check
	/// and IsInSkillRange. The skill must finally pass m_Battledata's troop-position check. For
	/// every type except 1, both objects must exist when IsInSkillRange runs, since it reads their
	/// positions without a null check.
	/// </summary>
	public bool IsSkillUsable(long AttackerID, long TargetID, long skillid)
	{
		if(skillid <= 0)
			return false;

		if(skillid == 2)
		{
			if(AttackerID == TargetID)
				return true;
			return false;
		}
		
		Attacker = GetBattleObject(AttackerID);
		tobject = GetBattleObject(TargetID);
		
		//1전체 2적, 3적전체, 4적급 5적 전체, 6 아군, 7 아군전체, 8 본인
		long targetType = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_TARGET", skillid);
		
		//팀으로 하는 스킬일 경우
		if(m_Battledata.IsMyTeamTargetType(targetType) == true)
		{
			// For ally-targeting skills, a target on the other team rejects the skill; range is
			// not checked on this branch.
			if(!Instance.m_Battledata.IsSameTeam(Attacker, tobject))
			{
				return false;
			}
			// Both operands are 8, so this only checks for target type 8. Type 8 takes the allies
			// other than the caster, so the caster itself fails here as its own target.
			if(targetType == 8 || targetType == 8)
			{
				if(AttackerID == TargetID)
				{
					return false;
				}
			}
			
		}
		//아닌 경우 (적 or 적팀)
		else
		{
			// Enemy and whole-field skills are decided by team and distance in IsInSkillRange.
			if(!IsInSkillRange (Attacker, tobject, skillid, targetType))
			{
				return false;
			}
		}
		attcommander = CSPlayer.Instance.GetCommander(AttackerID);
		
		// Even after the team and range checks pass, m_Battledata can still reject the skill for
		// the current troop position.
		if(!m_Battledata.IsSkillUsableOnThisTroopPos(skillid))
		{
			return false;
		}
		
		return true;
	}

	//현재 스킬 사용 여부를 스킬 사용하기 전에 알기 위해 쓰임
	public bool IsSkillUsable(long a_AttackerCMDUID, long a_skillid, out SkillUsableReason a_reason)
	{
		// Pre-use check for the UI, with no target. If either the commander data or the battle
		// object is missing, the skill counts as usable. Skills 971 and 981 are decided only by
		// IsForwardable and IsBackwardable. Other skills go through distance, then cost, then
		// weather, and a_reason names the first failure. For example, an ASK_USE_BACT of 30
		// against a value of 20 under 14207 returns false with SUR_Act.
		a_reason = SkillUsableReason.SUR_Possible;
		
		LanvoTra.PlayerData.Commander attacker = CSPlayer.Instance.GetCommander(a_AttackerCMDUID);
		CSBattleObject AttackerBO = Instance.GetBattleObject(a_AttackerCMDUID);
		if(attacker != null && AttackerBO != null)
		{
			// 14207 holds the value the ASK_USE_BACT cost is compared against. 14202 is the grid
			// position used by the distance check.
			long curForceOrHp = 0;
			AttackerBO.GetVarValue(14207, out curForceOrHp);
			
			long attCMDPos = 0;
			AttackerBO.GetVarValue(14202, out attCMDPos);
			
			long baseHPLimit = 0;
			attacker.GetData(105, out baseHPLimit);
			
			if (a_skillid == 971)
			{
				if (this.IsForwardable(a_AttackerCMDUID) == true)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			
			if (a_skillid == 981) 
			{
				if  (this.IsBackwardable(a_AttackerCMDUID))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			
			bool skillUsable = true;
			
			// 거리
			if(this.InCMDPositionInMaxSkillRange(a_skillid, attCMDPos) == false)
			{
				a_reason = SkillUsableReason.SUR_Distance;
				skillUsable = false;
			}

			// Cost and weather are checked only after distance passed, so a_reason reports the
			// first failing rule and is never overwritten.
			if(skillUsable == true)
			{
				long askUseBact = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_USE_BACT", a_skillid);
				// Equal values pass; only a cost above the current value fails.
				if(askUseBact > curForceOrHp)
				{
					a_reason = SkillUsableReason.SUR_Act;
					skillUsable = false;
				}
				else if(this.IsSkillUsableWeather(attacker, AttackerBO, a_skillid) == false)
				{
					a_reason = SkillUsableReason.SUR_Weather;
					skillUsable = false;
				}
			}

			return skillUsable;
		}
		
		return true;
	}
	
	private bool InCMDPositionInMaxSkillRange(long SkillID, long attackerPosition)
	{
		long maxSkillRange = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_MAX_DIST", SkillID);
		
		long CMDColumnLine = CSBattleMap.GetColumnLineNumber(attackerPosition);
		
		// 스킬에 인접 사거리가 지정된 경우
		if (maxSkillRange > 0 && (maxSkillRange - CMDColumnLine < 0))
		{
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// The only weather rule: a skill whose ASK_REQ_RAIN is 2 fails while battle variable 14014 is
	/// 0. Every other combination passes.
	/// </summary>
	private bool IsSkillUsableWeather(LanvoTra.PlayerData.Commander attCommander, CSBattleObject Attacker, long SkillID)
	{
		string AskName = CSVDataParser.Instance.GetCSVData("Skill_Active", "ASK_NAME", SkillID);
		
		long weatherType = 0;
		GetVarValue(14014, out weatherType);

		long askRain = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_REQ_RAIN", SkillID);
		
		// 맑음
		if ((askRain == 2) && (weatherType == 0))
		{
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Reads the grid position under 14202 and refuses any position above 9. It also refuses 3, 6
	/// and 9, which the icon location tables place in the column nearest the centre. Otherwise the
	/// next position on the same row must be empty; position 4, for example, checks position 5. A
	/// commander with no battle object counts as able to move.
	/// </summary>
	public bool IsForwardable(long a_CMDUID)
	{
		CSBattleObject a_CMDBO = CSBattleObjectMgr.Instance.GetBattleObject(a_CMDUID);
		
		if(a_CMDBO != null)
		{
			long curPositionValue = 0;
			a_CMDBO.GetVarValue(14202, out curPositionValue);
			
			if( (curPositionValue % 3) == 0 || curPositionValue > 9)// 3,6,9
			{
				return false;
			}
			
			if(this.IsEmptyPosition(a_CMDUID, curPositionValue+1) == false)
			{
				return false;
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// Mirror of IsForwardable. It refuses any position above 9, and 1, 4 and 7, which the icon
	/// tables place in the outermost column. Otherwise the previous position must be empty;
	/// position 5, for example, checks position 4.
	/// </summary>
	public bool IsBackwardable(long a_CMDUID)
	{
		CSBattleObject a_CMDBO = CSBattleObjectMgr.Instance.GetBattleObject(a_CMDUID);
		
		if(a_CMDBO != null)
		{
			long curPositionValue = 0;
			a_CMDBO.GetVarValue(14202, out curPositionValue);
			
			if( (curPositionValue % 3) == 1 || curPositionValue > 9)// 1,4,7
			{
				return false;
			}

			if(this.IsEmptyPosition(a_CMDUID, curPositionValue - 1) == false)
			{
				return false;
			}
		}
		
		return true;
	}
	
	private bool IsEmptyPosition(long a_CMDUID, long a_Position)
	{
		CSBattleMap map = null;
		// Checks the map of the commander's own side, chosen through IsLeftCommander.
		if(Instance.IsLeftCommander(a_CMDUID) == true)
		{
			map = this.m_Battledata.GetBattleMap(SGDirection_Battle.SGB_Left);
		}
		else
		{
			map = this.m_Battledata.GetBattleMap(SGDirection_Battle.SBG_Right);
		}
		
		if(map != null)
		{
			// The map's answer is returned. Without a map, the slot counts as empty.
			return map.IsEmptyPosition(a_Position);
		}

		return true;
	}
	
	/// <summary>
	/// A texture counts as not loaded when it is null or is still the placeholder whose name
	/// contains "loading_img". Only those are requested again from ImgFactory, so repeated calls
	/// reload just what is missing.
	/// </summary>
	public void LoadBattleUIImage()
	{		
		if(this.Cmd_Icon_Img == null || this.Cmd_Icon_Img.name.Contains("loading_img"))
			this.Cmd_Icon_Img = ImgFactory.LoadImage("Img/CompulsoryImg/UI/Battle_BlueChr2_normal");

		if(this.Active_Icon_Img == null || this.Active_Icon_Img.name.Contains("loading_img"))
			this.Active_Icon_Img = ImgFactory.LoadImage("Img/CompulsoryImg/UI/Battle_BlueChr3_over");

		if(this.Enemy_Icon_Img == null || this.Enemy_Icon_Img.name.Contains("loading_img"))
			this.Enemy_Icon_Img = ImgFactory.LoadImage("Img/CompulsoryImg/UI/Battle_RedChr2_normal");

		if(this.Target_Icon_Img == null || this.Target_Icon_Img.name.Contains("loading_img"))
			this.Target_Icon_Img = ImgFactory.LoadImage("Img/CompulsoryImg/UI/Battle_RedChr3_over");
	}
	
	/// <summary>
	/// Resets the map slot at the object's 14202 position on its own side, clears its buff info and
	/// returns true. The object stays in m_BattleObjectTable. An unknown ID returns false and
	/// changes nothing.
	/// </summary>
	public bool DeleteBattleObjectIcon(long CMDID)
	{
		if(m_Battledata.m_BattleObjectTable.ContainsKey(CMDID))
		{
			CSBattleObject obj = m_Battledata.m_BattleObjectTable[CMDID];
			
			long	position = 0;
			obj.GetVarValue(14202, out position);
			
			if(IsLeftCommander(CMDID) == true)
			{
				m_Battledata._dic_BattleMap[SGDirection_Battle.SGB_Left].SetMapInfoInit((int)position);
			}
			else
			{
				m_Battledata._dic_BattleMap[SGDirection_Battle.SBG_Right].SetMapInfoInit((int)position);
			}
			
			obj.Clear_BattleBuffInfo();
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Maps grid positions 1 to 9 to screen coordinates, three per row in row-major order. On the
	/// left, columns sit at x 8, 176 and 344 (step 168) and rows at y 400, 507 and 614 (step 107).
	/// The right side mirrors the columns at 985, 817 and 649, so position 1 is the outermost slot
	/// on either side. Left position 5 gives (176, 507) before scaling, and any other position
	/// leaves (0, 0).
	/// </summary>
	public void GetBattleIconLocationForSmartPhone(int position, SGDirection_Battle direction, out float posX, out float posY)
	{
		posX = 0;
		posY = 0;
		
		if (direction == SGDirection_Battle.SGB_Left)
		{
			switch(position)
			{
			case 1:
				posX = 8.0f;
				posY = 400.0f;
				break;
				
			case 2:
				posX = 176.0f;
				posY = 400.0f;
				break;

			case 3:
				posX = 344.0f;
				posY = 400.0f;
				break;

			case 4:
				posX = 8.0f;
				posY = 507.0f;
				break;
				
			case 5:
				posX = 176.0f;
				posY = 507.0f;
				break;

			case 6:
				posX = 344.0f;
				posY = 507.0f;
				break;

			case 7:
				posX = 8.0f;
				posY = 614.0f;
				break;

			case 8:
				posX = 176.0f;
				posY = 614.0f;
				break;

			case 9:
				posX = 344.0f;
				posY = 614.0f;
				break;

			default:
				break;
			}
		}
		else
		{
			switch(position)
			{
			case 1:
				posX = 985.0f;
				posY = 400.0f;
				break;
				
			case 2:
				posX = 817.0f;
				posY = 400.0f;
				break;
				
			case 3:
				posX = 649.0f;
				posY = 400.0f;
				break;
				
			case 4:
				posX = 985.0f;
				posY = 507.0f;
				break;
				
			case 5:
				posX = 817.0f;
				posY = 507.0f;
				break;
				
			case 6:
				posX = 649.0f;
				posY = 507.0f;
				break;
				
			case 7:
				posX = 985.0f;
				posY = 614.0f;
				break;
				
			case 8:
				posX = 817.0f;
				posY = 614.0f;
				break;

			case 9:
				posX = 649.0f;
				posY = 614.0f;
				break;
				
			default:
				break;
			}
		}

		// MainScreenController converts the table values for the current screen size; this also
		// applies to the (0, 0) fallback.
		posX = MainScreenController.GetXLength(posX);
		posY = MainScreenController.GetYLength(posY);
	}

	/// <summary>
	/// Mobile builds use the smartphone table. The desktop grid works the same way: columns at x 4,
	/// 173 and 342 on the left and 979, 810 and 641 on the right (step 169), rows at y 406, 508 and
	/// 610 (step 102). Right position 9, for example, gives (641, 610) before scaling.
	/// </summary>
	public void GetBattleIconLocation(int position, SGDirection_Battle direction, out float posX, out float posY)
	{
		if (GlobalConfig.Instance.IsMobile() == true)
		{
			GetBattleIconLocationForSmartPhone(position, direction, out posX, out posY);
			return ;
		}

		posX = 0;
		posY = 0;
		
		if (direction == SGDirection_Battle.SGB_Left)
		{
			switch(position)
			{
			case 1:
				posX = 4.0f;
				posY = 406.0f;
				break;

			case 2:
				posX = 173.0f;
				posY = 406.0f;
				break;

			case 3:
				posX = 342.0f;
				posY = 406.0f;
				break;

			case 4:
				posX = 4.0f;
				posY = 508.0f;
				break;
				
			case 5:
				posX = 173.0f;
				posY = 508.0f;
				break;

			case 6:
				posX = 342.0f;
				posY = 508.0f;
				break;

			case 7:
				posX = 4.0f;
				posY = 610.0f;
				break;

			case 8:
				posX = 173.0f;
				posY = 610.0f;
				break;

			case 9:
				posX = 342.0f;
				posY = 610.0f;
				break;

			default:
				break;
			}
		}
		else
		{
			switch(position)
			{
			case 1:
				posX = 979.0f;
				posY = 406.0f;
				break;

			case 2:
				posX = 810.0f;
				posY = 406.0f;
				break;

			case 3:
				posX = 641.0f;
				posY = 406.0f;
				break;

			case 4:
				posX = 979.0f;
				posY = 508.0f;
				break;

			case 5:
				posX = 810.0f;
				posY = 508.0f;
				break;

			case 6:
				posX = 641.0f;
				posY = 508.0f;
				break;

			case 7:
				posX = 979.0f;
				posY = 610.0f;
				break;

			case 8:
				posX = 810.0f;
				posY = 610.0f;
				break;

			case 9:
				posX = 641.0f;
				posY = 610.0f;
				break;

			default:
				break;
			}
		}

		posX = MainScreenController.GetXLength(posX);
		posY = MainScreenController.GetYLength(posY);
	}
	
	/// <summary>
	/// Supporter data is built first. All battle sprites are preloaded only when the global
	/// BattleCharacterOption is 1.
	/// </summary>
	public void PreProcessSpriteOnBattleStart()
	{
		m_Battledata.MakeSupportorData();

		if (GlobalVar.BattleCharacterOption == 1)
		{
			AllLoadBattleSprites();
		}
	}
	
	//! group 찾으면 넣어준다
	private void Change_GRP_BattleGroupInfoBG(BitGroup group, Texture2D texture)
	{
		// Skips the update when the texture names already match, so an unchanged texture is not
		// reassigned. Otherwise the same texture goes to the normal, hover, active, focused and
		// onNormal backgrounds.
		if(group != null && texture != null && group.Style.normal.background.name != texture.name)
		{
			group.Style.normal.background     = texture;
			group.Style.hover.background      = texture;
			group.Style.active.background     = texture;
			group.Style.focused.background    = texture;
			group.Style.onNormal.background   = texture;
		}
	}
	
	public void OnSetBattleState()
	{
	}
	
	/// <summary>
	/// The troop ban-skill list is initialised before sprite preprocessing runs.
	/// </summary>
	public void OnPrepareBattle()
	{
		m_Battledata.InitTroopsBanSkillIDList();
		CSBattleObjectMgr.Instance.PreProcessSpriteOnBattleStart();
	}
	
	
	public void OnDeleteBattleObjectFromServer(long cmdid, long AID, long delayTime)
	{
		if(CSUtils.IsDebug()){
		Debug.LogError("OnDeleteBattleObjectFromServer : " + cmdid + " delayTime: " + delayTime);
		}
		// The server gives the delay in milliseconds; dividing by 1000f yields seconds, so 1500
		// becomes 1.5. After that delay the object is removed from the controller and then from
		// the data, in the same order as DeleteBattleObjectDelayed.
		float delaytimes = delayTime / 1000f;
		
		LeanTween.delayedCall(delaytimes, ()=>
		{	
			if(CSUtils.IsDebug()){
				Debug.LogError("DeleteBattleObjectOnDead : " + cmdid + " delayTime: " + delayTime);
			}
			GetBattleController().DeleteBattleObjectOnDead(cmdid);
			OnDeleteBattleObject(cmdid);
		} );
	}
	
	/// <summary>
	/// Removes the object's data and resets the controller's object. It then deletes the commander
	/// record from player info 0, unless the commander belongs to the local player. Reset calls
	/// this for every object of both sides.
	/// </summary>
	public void OnDeleteBattleObject(long CMDID)
	{
		m_Battledata.DeleteBattleObjectData(CMDID);
		GetBattleController().ResetBattleObject(CMDID, true);
		
		// 내 장수가 아닌 경우에만 장수 정보 삭제
		long uid;
		LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(CMDID, out uid);
		// Side is true when the owner AID from GetCommander differs from the local player's AID.
		bool Side = true;
		if (uid == CSPlayer.Instance.GetMyAID())
		{
			Side = false;
		}
		if (cmd != null && Side)
		{
			// The index used for the deletion is read from the commander's variable 104.
			long cmdIndex = cmd.GetVarValue(104);
			CSPlayer.Instance.GetPlayerInfo(0).DeleteCommander(cmdIndex, CMDID);
		}
	}

	public void OnSelectTargetAndSkillPar2(long attackerID, long AID)
	{
		// The attacker ID is stored in CSBattleUIUpdator before the controller and timer start.
		// RequestChangeEntrust reads the same field to pick the commander whose skill use it
		// requests.
		CSBattleUIUpdator.Instance.nCurAttackerID = attackerID;
		GetBattleController().SelectTargetAndSkillPar2(attackerID, AID);
		CSBattleUIUpdator.Instance.OnStartTimer();
		// 튜토리얼 관련
		CheckBattleTutorial();
	}
	
	/// <summary>
	/// The three checks are independent. In the tutorial troop, the speed setting is forced to 1
	/// and a UI message is sent to uimainroot. When IsCur10001Troop or IsCur10002Troop holds on
	/// turn 1, quest dialog 101 or 401 is queued, the queue is processed and UI input is turned on.
	/// </summary>
	public void CheckBattleTutorial()
	{
		if(TSingleton<TutorialInfo>.Instance.IsCurTutorialTroop()) {
			PlayerPrefsInfo.Instance.SetBattleSpeedState(1);
			TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g5_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "8201_2_1_2_1_Name");
		}
		if (TSingleton<TutorialInfo>.Instance.IsCur10001Troop() && CurbattleTurn == 1)
		{
			if (CSUtils.IsDebug())
			{
				Debug.LogError("Tutorial Battle 1. First Turn");
			}
			long questMajor = 0;
			
			TSingleton<QuestDialogManager>.Instance.EnqueMsg(101, 0, 0, questMajor, 0);
			TSingleton<QuestDialogManager>.Instance.CheckQuestDialogSystemQueue();
			UICamera.SetUIInputOnOff(true);
		}
		if (TSingleton<TutorialInfo>.Instance.IsCur10002Troop() && CurbattleTurn == 1)
		{
			if (CSUtils.IsDebug())
			{
				Debug.LogError("Tutorial Battle2.  first Turn");
			}
			long questMajor = 0;
			TSingleton<QuestDialogManager>.Instance.EnqueMsg(401, 0, 0, questMajor, 0);
			TSingleton<QuestDialogManager>.Instance.CheckQuestDialogSystemQueue();
			UICamera.SetUIInputOnOff(true);
		}
	}
	
	/// <summary>
	/// Handles the server's end-of-battle notice. Game speed is restored, any tooltip is closed,
	/// and the device vibrates if that setting is on. A quest event for 1503 (winner 1) or 1504
	/// (otherwise) may take over. If none starts and no dialog is showing, a win either chains into
	/// the next battle or plays the end effect, and a loss either opens the revival popup or plays
	/// the end effect. Both commander sprites are removed in every case.
	/// </summary>
	public void OnBattleEndFromServer(long winner)
	{
		// 끝 났으니 이펙트 속도 돌리기
		TSingleton<CSUtilManager>.Instance.OnGameBaseSpeed();

		// 툴팁이 떠있는 상태에서 배틀종료시 툴팁 강제 종료
		TSingleton<CSUIManagerUtils>.Instance.OnCloseTooltipWindow();

		if(PlayerPrefsInfo.Instance.GetBattleEndNotify() == true)
		{
			// Handheld Vibrate
			Handheld.Vibrate();
		}
		
		// 전투 종료전에 대화
		long questMajor = 0;
		
		if(winner == 1)
		{
			questMajor = 1503;
		}
		else
		{
			questMajor = 1504;
		}
		
		// OnQuestEventEntered is always called first; because of the short-circuit &&,
		// IsShowingDialog is checked only when it returned false. A started event or a showing
		// dialog sends control to the waiting branch below.
		if(!TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered(questMajor, winner, string.Empty) &&
		   !TSingleton<QuestDialogManager>.Instance.IsShowingDialog())
		{
			long TroopsPosition = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 14003);
			if(winner == 1)		// 이김
			{
				//다음 전투가 자동 시작해야할 경우 Checker
				if(CheckNextBattleAuto() == false)
				{
					OnStartBattleEndEffect(winner);
				}
				else
				{	//다음 전투 시작시 현재 시나리오 Current Phase를 증가
					// The end effect is skipped here, so its resets of repeat and
					// continuous-battle state do not happen before the next battle.
					Instance.CurrentPhase++;
				}
			}
			else
			{
				// Revival data comes from the TroopsPosition row of TroopsTID, the troop last sent
				// by GoToWarOnScenario.
				long revivalOption = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_REVIVAL", TroopsTID);
				long revivalMoney = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_REVIVAL_PRICE", TroopsTID);
				long myGold = CSPlayer.Instance.GetMyGold();
				// The popup needs all three: no give-up, TPOS_REVIVAL equal to 1, and a price not
				// above current gold. A price of 100 with 150 gold opens the popup with 100; with
				// 80 gold the end effect plays instead.
				if(!IsGiveup && (revivalOption == 1)&&(revivalMoney <= myGold))
				{
					if(CSUtils.IsDebug()){
						Debug.Log("revivalOption");
					}
					CSG27_4 revivalpopup = (CSG27_4)TSingleton<UIPrefabManager>.Instance.UIOpen("g27_4", true, false);
					revivalpopup.InitUI(revivalMoney);
				}
				else
				{
					OnStartBattleEndEffect(winner);
				}
			}
		}
		else
		{
			// While a dialog is running, the result is parked as EndWin or EndLose, and
			// OnMsg_DialogEnded plays the end effect once the dialog closes. In the tutorial troop
			// nothing is parked.
			if( TSingleton<TutorialInfo>.Instance.IsCurTutorialTroop() == false)
			{
				if(winner == 1)
				{
					CSBattleController.Instance.SetIsWaitingDialogEnd(WaitingDialogEndState.EndWin);
				}
				else
				{
					CSBattleController.Instance.SetIsWaitingDialogEnd(WaitingDialogEndState.EndLose);
				}
			}
		}
		
		// ResetSprite removes only the graphics; LeftCommanderID and RightCommanderID keep their
		// values until Reset.
		Instance.ResetSprite(Instance.LeftCommanderID);			
		Instance.ResetSprite(Instance.RightCommanderID);			
		BattleViewForDesign.Instance.DeleteLastMoveEffectSound();
		if(CSUtils.IsDebug()){
		Debug.Log("OnBattleEndFromServer");
		}
	}
	
	/// <summary>
	/// Uses the current troop position from player data 14003. When a next battle is due, it
	/// requests that battle with the nation from TPOS_NAT, the troop from TPOS_NEXT_TROOP and
	/// continuous option 0. It returns true so the caller skips the end effect.
	/// </summary>
	public bool CheckNextBattleAuto()
	{
		long TroopsPosition = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 14003);
		
		if(IsHaveToGoNextBattleAuto(TroopsPosition) == true)
		{
			long NationTID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NAT", TroopsPosition);
			long NextTroopsTID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NEXT_TROOP", TroopsPosition);
			RequestNextBattleContinue(NationTID, NextTroopsTID, 0);
			return true;
		}
		
		return false;
	}
	
	public bool IsHaveToGoNextBattleAuto(long a_TroopID)
	{
		//해당 월드맵에 연속 전투가 필요한가?
		long NextTroopsTID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NEXT_TROOP", a_TroopID);
		// A follow-up battle needs both a positive TPOS_NEXT_TROOP and a positive value 404 in the
		// player data for that troop; if either is 0, the result is false.
		long checkSuccess = CSPlayer.Instance.myPlayerInfoManager.GetPlayerData(a_TroopID, 404);
		if(NextTroopsTID > 0 && checkSuccess > 0)
		{
			return true;
		}
		return false;
	}
	
	public void RequestNextBattleContinue(long a_NID,long a_TroopID, long a_continuousOption)
	{
		// The scene is switched to TEMP first. The start request goes out 0.5 seconds later, from
		// the delayed callback, through GoToWarOnScenario.
		TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.TEMP);
		
		LeanTween.delayedCall(0.5f,()=>
		{
			Instance.GoToWarOnScenario(a_NID, a_TroopID, a_continuousOption );
		} );
	}
	
	/// <summary>
	/// Does nothing in the tutorial troop. Otherwise it resets give-up and continuous-battle state
	/// and clears the nation, troop and dungeon IDs unless a repeat run is active. It then passes
	/// the winner to the game packet handler and clears the waiting-dialog state.
	/// </summary>
	public void OnStartBattleEndEffect(long winner)
	{
		//일반 전투시만 , 승패시 이펙트 표시
		if(TSingleton<TutorialInfo>.Instance.IsCurTutorialTroop() == false)
		{
			IsGiveup = false;
			IsContinuous = false;	//연전 변수
			MaxPhase = 0;			//현재 연전의 전투의 전체 단계 수
			CurrentPhase = 0;		//현재 전투 중인 단계
			
			if(Instance.IsRepeat == false)
			{
				NationTID = 0;
				TroopsTID = 0;
				DungeonTID = 0;
			}
			TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_BATTLE_END_VAR1(winner);
			CSBattleController.Instance.SetIsWaitingDialogEnd(WaitingDialogEndState.None);
		}
	}
	
	/// <summary>
	/// A changed position with delay option 1 is queued as an UPDATEPOSITION_BATTLEICON command,
	/// with a delay of 1.5, in the player's command queue. Any other case, including an unchanged
	/// position, updates the icon at once through m_Battledata.
	/// </summary>
	public void ProcessCommanderChangePosition(long a_CMDUID, long a_oldPosition, long a_newPosition, long a_SkillID, long a_delayOption)
	{
		if(a_oldPosition != a_newPosition)
		{
			if(a_delayOption == 1)
			{
				// The four command parameters carry commander, old position, new position and
				// skill ID, in the same order as the direct UpdateBattleIconPosition call.
				CMDPARAM cmd = new CMDPARAM();
				cmd.CMDID = CMDQUEUE.CMDID_TYPE.CMDID_UPDATEPOSITION_BATTLEICON;
				cmd.par1 = (long)a_CMDUID;
				cmd.par2 = (long)a_oldPosition;
				cmd.par3 = (long)a_newPosition;
				cmd.par4 = (long)a_SkillID;
				
				float delayTime = 1.5f;
				
				if((a_SkillID >= 971 && a_SkillID <= 979) ||
				   (a_SkillID >= 981 && a_SkillID <= 989) ||
				   a_SkillID == -1)
					delayTime = 1.5f;
				
				CSPlayer.Instance.m_CMDQueue.AddCommand(delayTime, cmd);
			}
			else
				Instance.m_Battledata.UpdateBattleIconPosition(a_CMDUID, a_oldPosition, a_newPosition, a_SkillID);
		}
		else
		{
			Instance.m_Battledata.UpdateBattleIconPosition(a_CMDUID, a_oldPosition, a_newPosition, a_SkillID);
		}
	}
	
	public void OnDrawTopObjectSprite(long SkillID, long TargetID, long successType)
	{
		Instance.DrawTopObjectSprite(SkillID, TargetID, successType);
	}

	#region 전투 시나리오 서버에서 전투 시작 정보 요청 부분 : Start
	
	public void GoToWarOnScenario(long NationID, long TPOS_ID, long a_ContinuousOption = 0)
	{
		// A repeat run whose remaining count is 0 or below is switched off first; through the
		// IsRepeat setter, this also sends the auto-battle state.
		if (Instance.RepeatRemain <= 0)		// 설정된 만큼 전투 횟수 차감
		{			
			Instance.IsRepeat = false;
		}
		
		if(CSUtils.IsDebug()){
		Debug.Log("GoToWarOnScenario TPosID:"+TPOS_ID);
		}
		
		// Nation, troop position, continuous option and DungeonTID are written in that order with
		// WriteVariant64. The buffer is sized by VarParser.PACKETSIZE_64, and only ob.Length()
		// bytes of it are sent.
		int maxCMD = LanvoTra.VarParser.PACKETSIZE_64;
		byte[] data = new byte[maxCMD];
		
		DralaTec.COutputBuffer ob = new DralaTec.COutputBuffer(data);
		ob.WriteVariant64(NationID);
		ob.WriteVariant64(TPOS_ID);
		ob.WriteVariant64(a_ContinuousOption);
		ob.WriteVariant64(Instance.DungeonTID);

		// The sent IDs are kept, so the revival lookup in OnBattleEndFromServer reads this troop.
		NationTID 	= NationID;
		TroopsTID 	= TPOS_ID;
		
		CSGameConnector.Instance.SendSerialPacket(LanvoTra.PacketCommandID.PCCOMMAND_CS_USE_SCENARIO_COMMAND, ob.Length(), data);
		
		// Nations whose NAT_TYPE is 1 also log the "playScenarioBattle" retention event.
		long type = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_TYPE", NationID);
		if( type == 1 )
		{
			TSingleton<SGIgawManager>.Instance.Retention("playScenarioBattle");
		}
	}
	
	#endregion 전투 시나리오 서버에서 전투 시작 정보 요청 부분 : End

	#region 전투 이벤트-회피&스턴	
	public void SendAniCompleteToServer(long FireSkillOrder, long IsSecondSkill)
	{
		// The packet is built and sent inside a 0.1 second delayed call. It carries the fire
		// order, then the second-skill flag.
		float delayTime = 0.1f;
		LeanTween.delayedCall(delayTime, ()=>
		{
			int maxCMD = LanvoTra.VarParser.PACKETSIZE_64;
			byte[] data = new byte[maxCMD];
			DralaTec.COutputBuffer ob = new DralaTec.COutputBuffer(data);
			ob.WriteVariant64(FireSkillOrder);
			ob.WriteVariant64(IsSecondSkill);
			CSGameConnector.Instance.SendSerialPacket(LanvoTra.PacketCommandID.PCCOMMAND_CS_BATTLE_ANIM_COMPLETE, ob.Length(), data);
		} );
	}
	#endregion
	
	// 자동전투 Toggle processing
	public void SendToggleEntrust(bool flag)
	{
		// Sends 1 for on or 0 for off as the packet's only value. RequestChangeEntrust goes
		// through CSGameConnector's own SendToggleEntrust, not this method.
		long cmdid = CSPlayer.Instance.GetMyAID();
		long tFlag;
		if (flag == true)
			tFlag = 1;
		else
			tFlag = 0;
		int maxCMD = LanvoTra.VarParser.PACKETSIZE_64;
		byte[] data = new byte[maxCMD];
		DralaTec.COutputBuffer ob = new DralaTec.COutputBuffer(data);
		ob.WriteVariant64(tFlag);
		CSGameConnector.Instance.SendSerialPacket(LanvoTra.PacketCommandID.PCCOMMAND_CS_BATTLE_ENTRUST, ob.Length(), data);
	}
	
	/// <summary>
	/// Sends the new auto state. When auto is turned on, it also requests a skill use for the
	/// commander stored in CSBattleUIUpdator.nCurAttackerID, with target 0 and the special-skill
	/// choice. Its log line is not guarded by CSUtils.IsDebug.
	/// </summary>
	public void RequestChangeEntrust(bool value)
	{
		Debug.LogError ("Auto Battle Changed : " + value);
		CSGameConnector.Instance.SendToggleEntrust (value);
		if (value) {
			CSGameConnector.Instance.RequestUseSkill(CSBattleUIUpdator.Instance.nCurAttackerID, 0, (int)CSBattleUIUpdator.eSkillChoice.eChoice_SpecialSkill);
		}
	}

	// 전투 화면 & UI 초기화
	public void Reset()
	{
		// Clears the battle between fights. Sprites, result info and the current attacker are
		// cleared first. Every object of both sides is then deleted through OnDeleteBattleObject
		// while m_Battledata still lists them. Only afterwards does InitBattleData wipe the data,
		// so the lists still exist when the loops read them. Weather, IDs, flags, tactics info,
		// tact slots and the g5_12 and g5_13 clones are cleared too.
		if(CSUtils.IsDebug()){
		Debug.Log("CSBattleObject Reset " );
		}
		
		ResetLeftCommanderSprite(LeftCommanderID);
		ResetRightCommanderSprite(RightCommanderID);
		
		m_battleResultInfo.Init();
		
		CSBattleUIUpdator.Instance.nCurAttackerID = 0;
		
		
		//본진 삭제
		List<long> CMDIDs = this.m_Battledata.GetList_BattleObect_Origin(SGTarget.HIMSELF);
		for(int i = 0; i < CMDIDs.Count; i++)
		{
			OnDeleteBattleObject(CMDIDs[i]);
		}
		
		CMDIDs = null;
		
		//상대진 삭제
		List<long> Enemy_CMDIDs = this.m_Battledata.GetList_BattleObect_Origin(SGTarget.ANOTHER);
		for(int i = 0; i < Enemy_CMDIDs.Count; i++)
		{
			OnDeleteBattleObject(Enemy_CMDIDs[i]);
		}
		
		Enemy_CMDIDs = null;
		
		// Weather 0 deletes the effect stored under weatherEffectName.
		ShowWeatherEffectOnBattle(0);
		
		LeftCommanderID = 0;
		RightCommanderID = 0;
		
		CurForm_ID = 0;
		Cur_Ge_Commander_ID = 0;
		
		IsRevivalState = false;
		IsBlockSkill = false;
		
		IsBattleStarted = false;
		
		
		m_Battledata.InitBattleData();
		

		InitTacticsEffectInfo();
		InitTactObject();
		TSingleton<CS2DAssetManager>.Instance.DestroyClones("g5_12");
		TSingleton<CS2DAssetManager>.Instance.DestroyClones("g5_13");
	}

	/// <summary>
	/// Clears repeat, ID and phase state. Assigning IsRepeat runs its setter, so this also sends
	/// the auto-battle state to the server.
	/// </summary>
	public void InitBattleData()
	{
		IsRepeat = false;
		MaxRepeat = 0;
		RepeatRemain = 0;

		TroopsObjectID = 0;
		NationTID = 0;
		TroopsTID = 0;
		DungeonTID = 0;

		IsContinuous = false;
		MaxPhase = 0;
		CurrentPhase = 0;
		LastPhase = 0;
		IsGiveup = false;
	}


	/// <summary>
	/// Maps the speed level to its multiplier; a value outside X1 to X3 changes nothing.
	/// </summary>
	public void SetBattleSpeed(BATTLE_SPEED a_Speed)
	{
		switch(a_Speed)
		{
		case BATTLE_SPEED.X1:
			TSingleton<CSUtilManager>.Instance.SetGameSpeed (m_BattleSpeedx1);
			break;
		case BATTLE_SPEED.X2:
			TSingleton<CSUtilManager>.Instance.SetGameSpeed (m_BattleSpeedx2);
			break;
		case BATTLE_SPEED.X3:
			TSingleton<CSUtilManager>.Instance.SetGameSpeed (m_BattleSpeedx3);
			break;
		default:
			break;
		}
	}
	
	public void AllLoadBattleSprites()
	{
		// Calls CSParticleManager.BattleDeadEffect first. It then walks every battle object and,
		// for each one with a positive commander UID under 14203, loads its full sprite set along
		// with which side it is on.
		TSingleton<CSParticleManager>.Instance.BattleDeadEffect();

		IDictionaryEnumerator enumerator = m_Battledata.m_BattleObjectTable.GetEnumerator();
		while (enumerator.MoveNext())
		{
			long cmdUID = 0;
			((CSBattleObject)enumerator.Value).GetVarValue(14203, out cmdUID);
			
			if (cmdUID > 0)
			{
				BattleViewForDesign.Instance.LoadBattleSrpiteAll(cmdUID, IsLeftCommander(cmdUID));
			}
		}
	}


	// 서버에서 가져온 전투 시나리오 관련 정보
	public long GetBattleTurn_Max()
	{
		// Reads global value 12002. Values 1 to 4 are replaced by a turn count, with the switch
		// using the value minus 1: 1 gives 36, 2 gives 30, 3 gives 36 and 4 gives 24. Any other
		// value, including 0, is returned as read.
		long surFightTime = 0;
		LanvoTra.PlayerData.GlobalInfo.Instance.GetData(12002, out surFightTime);

		if( surFightTime > 0)	// 이벤트 전투시 데이터
		{
			if(surFightTime >= 1 && surFightTime <= 4)
			{
				switch (surFightTime - 1)
				{
				case 0: // 전곡성 1전
					surFightTime = 36;
					break;
				case 1: // 관경지역 2전
					surFightTime = 30;
					break;
				case 2: // 단기점 2전
					surFightTime = 36;
					break;
				case 3: // 박망파 3전
					surFightTime = 24;
					break;
				}
			}
		}
		
		return (long)surFightTime;
	}
	
	
	/// <summary>
	/// The left side is always the local player here, whatever the battle data holds.
	/// </summary>
	public long GetLeftAID()
	{
		return CSPlayer.Instance.GetMyAID();
	}

	/// <summary>
	/// In PVP, the AID under 14004 is returned unless it is the local player, in which case the AID
	/// under 14005 is used. Outside PVP, 14005 is always returned. For example, in PVP with 14004
	/// equal to my AID, the result is the value under 14005.
	/// </summary>
	public long GetRightAID()
	{
		long rightAID = 0;
		GetVarValue(14004, out rightAID);
		if(IsPVP() == true)
		{			
			if(rightAID == CSPlayer.Instance.GetMyAID())
			{
				long serverRightAID = 0;
				GetVarValue(14005, out serverRightAID);
				return serverRightAID;
			}
			else
			{
				return rightAID;
			}
		}
		else
		{			
			long serverRightAID = 0;
			GetVarValue(14005, out serverRightAID);
			return serverRightAID;
		}
	}

	/// <summary>
	/// GetLeftAID always returns the local AID, so the second condition always holds and the result
	/// equals IsPVP().
	/// </summary>
	public bool IsMineLeftOnPVP()
	{
		//마이 AID와 내가Left인것
		if(IsPVP() && GetLeftAID() == CSPlayer.Instance.GetMyAID())
		{
			return true;
		}

		return false;
	}
	
	/// <summary>
	/// Returns the raw value under 14004, whereas GetLeftAID always gives the local AID.
	/// </summary>
	public long GetServerLeftAID()
	{
		long leftAID = 0;
		GetVarValue(14004, out leftAID);
		
		return leftAID;
	}
	

	public bool IsPVP()
	{
		long value = 0;
		// Compares variable 14002 with BattleStyle_PVP, which is 1.
		GetVarValue(14002, out value);
		if((int)value == (int)BattleStyle.BattleStyle_PVP)
			return true;
		else
			return false;
	}
	
	public bool IsPVPBGM()
	{
		bool isPVP = false;
		// Each comparison reads variable 14007 again through GetBattleDetailType.
		if(GetBattleDetailType() == LanvoTra.BattleDetailType.ARENA
		   || GetBattleDetailType() == LanvoTra.BattleDetailType.FRIENDLY_BATTLE
		   || GetBattleDetailType() == LanvoTra.BattleDetailType.FREEWAR
		   || GetBattleDetailType() == LanvoTra.BattleDetailType.PVP
		   || GetBattleDetailType() == LanvoTra.BattleDetailType.GUILD_WAR
		   || GetBattleDetailType() == LanvoTra.BattleDetailType.SKIRMISH_COLOSSEUM
		   || GetBattleDetailType() == LanvoTra.BattleDetailType.WANTED_PVP
		   || GetBattleDetailType() == LanvoTra.BattleDetailType.ARENA)
		{
			isPVP = true;
		}
		
		return isPVP;
	}
	
	
	
	public bool DoNeedTimer()
	{
		// True for the listed battle types. DUNGEON_EVENT battles count only while the current
		// dungeon type is ADVEN_ISLAND.
		if(GetBattleDetailType() == LanvoTra.BattleDetailType.FREEWAR
		   || GetBattleDetailType() == LanvoTra.BattleDetailType.ARENA
		   || GetBattleDetailType() == LanvoTra.BattleDetailType.PVP
		   || GetBattleDetailType() == LanvoTra.BattleDetailType.SKIRMISH_COLOSSEUM
		   || GetBattleDetailType() == LanvoTra.BattleDetailType.DUNGEON_BOSS_RAID
		   || GetBattleDetailType() == LanvoTra.BattleDetailType.YELLOWTURBAN_DUNGEON
		   || GetBattleDetailType() == LanvoTra.BattleDetailType.GUILD_WAR
		   || GetBattleDetailType() == LanvoTra.BattleDetailType.GUILD_BOSS_RAID
		   || GetBattleDetailType() == LanvoTra.BattleDetailType.GENERAL_REINFORCE)
			return true;
		else if(LanvoTra.PlayerData.DungeonManager.Instance.GetCurDungeonType() == LanvoTra.DUNGEON_TYPE.ADVEN_ISLAND &&
		      GetBattleDetailType() == LanvoTra.BattleDetailType.DUNGEON_EVENT)
		{
			return true;
		}
		return false;
	}

	public int GetLimitTime()
	{
		// 배치 시간 제한
		if(GetBattleDetailType() == LanvoTra.BattleDetailType.FREEWAR
		   || GetBattleDetailType() == LanvoTra.BattleDetailType.PVP)
		{
			// Returns 15 for ARENA, DUNGEON_BOSS_RAID, YELLOWTURBAN_DUNGEON, GUILD_WAR and
			// ADVEN_ISLAND event dungeons. Every other type, including SKIRMISH_COLOSSEUM, gets
			// 10.
			return 10;
		}
		// 아레나 타이머
		else if(GetBattleDetailType() == LanvoTra.BattleDetailType.ARENA)
		{
			return 15;
		}
		// 장판파 타이머
		else if(GetBattleDetailType() == LanvoTra.BattleDetailType.DUNGEON_BOSS_RAID)
		{			
			return 15;
		}
		else if(GetBattleDetailType() == LanvoTra.BattleDetailType.YELLOWTURBAN_DUNGEON
		        || GetBattleDetailType() == LanvoTra.BattleDetailType.GUILD_WAR)
		{
			return 15;
		}
		else if(LanvoTra.PlayerData.DungeonManager.Instance.GetCurDungeonType() == LanvoTra.DUNGEON_TYPE.ADVEN_ISLAND &&
		        GetBattleDetailType() == LanvoTra.BattleDetailType.DUNGEON_EVENT)
		{
			return 15;
		}
		else if(GetBattleDetailType() == LanvoTra.BattleDetailType.GUILD_BOSS_RAID
		        || GetBattleDetailType() == LanvoTra.BattleDetailType.GENERAL_REINFORCE)
		{
			return 10;
		}

		// 기본 타이머
		return 10;		
	}
	
	public bool IsAutoPVP()
	{
		long value = 0;
		// Auto PVP is true only when variable 14006 equals 2.
		GetVarValue(14006, out value);
		
		if(value == 2)
			return true;
		else
			return false;
	}
	
	
	/// <summary>
	/// 신규 회원을 위한 초기 데모전투 인가 ?
	/// </summary>
	/// <returns></returns>
	public bool IsFreeWarAI()
	{
		// True only for a FREEWAR battle whose style variable 14002 is PVE (0).
		long value = 0;
		GetVarValue(14002, out value);
		
		if(GetBattleDetailType() == LanvoTra.BattleDetailType.FREEWAR && value == (int)BattleStyle.BattleStyle_PVE)
			return true;
		else
			return false;
	}
	
	public LanvoTra.BattleDetailType GetBattleDetailType()
	{
		long value;
		// The raw variable is cast straight to the enum, so an unknown number yields an unnamed
		// enum value rather than an error.
		GetVarValue(14007, out value);
		
		return (LanvoTra.BattleDetailType)(int)value;
	}

	/// <summary>
	/// Sums the value under 14207 over all battle objects of both sides, skipping null entries and
	/// negative values; 30, -1 and 20 give 50. The pre-use IsSkillUsable compares this same value
	/// with ASK_USE_BACT.
	/// </summary>
	public long GetTotalCurBackOfCMDs()
	{
		long tolalBackcost = 0;
		IDictionaryEnumerator iter = CSBattleObjectMgr.Instance.m_Battledata.m_BattleObjectTable.GetEnumerator();
		while(iter.MoveNext())
		{				
			CSBattleObject tbo = (CSBattleObject)(iter.Value);
			
			if(tbo != null)
			{
				long cmdBackCost = 0;
				tbo.GetVarValue(14207, out cmdBackCost);
				
				if(cmdBackCost < 0)
				{
					continue;
				}
				tolalBackcost += cmdBackCost;
			}
		}
		
		return tolalBackcost;
	}

	/// <summary>
	/// Runs as a coroutine on this component, so it stops if the manager's GameObject is destroyed
	/// or deactivated before the delay ends.
	/// </summary>
	public void UpdateASPEAndHP(float delay, LanvoTra.SkillUSE_TMSG lmsg)
	{
		StartCoroutine(UpdateASPEAndHP_Sub(delay, lmsg));
	}
	
	/// <summary>
	/// After the delay, it shows the defence, dodge or critical popup, the floating number and any
	/// revival or block effect. It then refreshes ASPE and the HP of attacker and real target from
	/// player data 123.
	/// </summary>
	private IEnumerator UpdateASPEAndHP_Sub(float delay, LanvoTra.SkillUSE_TMSG lmsg)
	{
		yield return new WaitForSeconds(delay); // 스킬 이펙트 진행중 미리 업데이트 됨
		
		if(CSUtils.IsDebug()){
		Debug.Log("UpdateASPEAndHP_Sub");
		}
		// The defence popup appears only when guard state is nonzero and the real target differs
		// from the chosen target. It is placed on the real target's side.
		if(Instance.CurGuardState == 0)
		{
		}
		else if(lmsg.TargetCMDID != lmsg.RealTargetCMDID)
		{
			ShowDefenceEffect (IsLeftCommander (lmsg.RealTargetCMDID));
		}
		
		// Only AVOID and CRITICAL produce a popup. A critical is not shown while IsBlockSkill is
		// set.
		if(lmsg.intIsSucceed == (long)USESKILL_RESULT_TYPE.AVOID)
		{
			ShowDodgeEffect (lmsg.RealTargetCMDID);
		}
		else if(lmsg.intIsSucceed == (long)USESKILL_RESULT_TYPE.CRITICAL)
		{
			// Block 안됨
			if(!IsBlockSkill)
			{
				ShowCriticalEffect(lmsg.RealTargetCMDID);
			}
		}
		
		bool IsDamage = false;

		// A negative amount marks damage: it is made positive for display and IsDamage is set, so
		// -120 shows as a red 120 and +120 as a green heal. Zero skips the number and the revival
		// and block effects.
		if( lmsg.Amount != 0)
		{
			if( lmsg.Amount < 0 )
			{
				lmsg.Amount = -lmsg.Amount;
				IsDamage = true;
			}
			
			long AskTarget = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_TARGET", (long)lmsg.SkillID);
			// 힐 & 보급수레 서포트캐릭터 회복  => ASK_TARGET == 7, ASK_TARGET == 9
			if(AskTarget != 7 && AskTarget != 9)
			{
				ShowArithmeticEffect(lmsg.AttackerCMDID, lmsg.RealTargetCMDID, lmsg.Amount, IsDamage);
			}

			// The flag is cleared after use, so one revival effect plays each time it is set.
			if(IsRevivalState == true) //부활 기술
			{
				Instance.RevivalSkillEffect(lmsg.RealTargetCMDID);
				IsRevivalState = false;
			}

			if(IsBlockSkill == true)//오의차단
			{
				Instance.ShowBlockedSkillEffect(lmsg.RealTargetCMDID);
				IsBlockSkill = false;
			}
		}
		
		CSBattleUIUpdator.Instance.UpdateASPE();
		
		long Attacker_Cur_Force = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(lmsg.AttackerCMDID, 123);
		CSBattleUIUpdator.Instance.UpdateHP(0, lmsg.AttackerCMDID, Attacker_Cur_Force);
		
		
		// The target's HP is refreshed only when it is a different commander from the attacker,
		// whose HP was just updated.
		long Target_Cur_Force = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(lmsg.RealTargetCMDID, 123);
		if(lmsg.AttackerCMDID != lmsg.RealTargetCMDID)
		{
			if(IsDamage == true)
			{
				CSBattleUIUpdator.Instance.UpdateHP(0, lmsg.RealTargetCMDID, Target_Cur_Force);
			}
			else
			{
				CSBattleUIUpdator.Instance.UpdateHP(0, lmsg.RealTargetCMDID, Target_Cur_Force);
			}
		}
	}

	#region 전투중 삼국지 스타일의 팝업 관련
	/// <summary>
	/// Before resolution scaling, the popup is offset 80 left of the camera for the left side or 70
	/// right for the right side. It then rises to height 14, passed as TextMoving2's end position.
	/// </summary>
	public void ShowDefenceEffect(bool isLeft)
	{
		float posX = 70f;
		if(isLeft == true)
		{
			posX = -80f;
		}
		
		Vector3 base_position = TSingleton<CSCameraManager>.Instance._MainCamera.transform.position;		
		Vector3 position = MainScreenController.Instance.ResoultionPos(new Vector3(base_position.x +  posX, -10f, -5f));
		string path = "External/Etc/Texture/Localize/DefenceMsg";

		GameObject effect = MakeImgTextEffect(path, position);
		TextMoving2(effect, 1.8f, 1.2f, 14f);
	}
	
	public void ShowBlockedSkillEffect(long TargetCMDUID)
	{
		// Block popup centred on the camera at height -5, scaled to 1.2 and then to 0.8.
		Vector3 base_position = TSingleton<CSCameraManager>.Instance._MainCamera.transform.position;
		Vector3 position = MainScreenController.Instance.ResoultionPos(
			new Vector3(base_position.x, -5f, -10f)
			);
		string path = "External/Etc/Texture/Localize/BlockMsg";
		GameObject effect = MakeImgTextEffect(path, position);		
		TextMoving2(effect, 1.2f, 0.8f);

	}
	
	/// <summary>
	/// Plays the revival effect on the target through CSEffectManager. It then shows the revival
	/// text centred on the camera and moves it to y -5 with OnActRevival, which accepts that
	/// negative end height.
	/// </summary>
	public void RevivalSkillEffect(long TargetCMDID)
	{
		Vector3 base_position = TSingleton<CSCameraManager>.Instance._MainCamera.transform.position;
		Vector3 position = MainScreenController.Instance.ResoultionPos(
			new Vector3(base_position.x, 0f, -10f)
			);
		ShowRevivalSkillEffect (TargetCMDID);
		string path = "External/Etc/Texture/Localize/RevivalMsg";
		GameObject effect = MakeImgTextEffect(path, position);
		OnActRevival(effect, 1.8000001f, 1.2f, -5f);
	}
	
	private void ShowRevivalSkillEffect(long a_TargetID)
	{
		TSingleton<CSEffectManager>.Instance.OnPlayRevivalEffect(a_TargetID);
	}
	
	/// <summary>
	/// Overload without a target: uses the BlockMsg_02 texture at height 0 and a smaller scale of
	/// 0.9, then 0.6.
	/// </summary>
	public void ShowBlockedSkillEffect()
	{
		Vector3 base_position = TSingleton<CSCameraManager>.Instance._MainCamera.transform.position;
		Vector3 position = MainScreenController.Instance.ResoultionPos(
			new Vector3(base_position.x, 0f, -10f)
			);
		string path = "External/Etc/Texture/Localize/BlockMsg_02";
		GameObject effect = MakeImgTextEffect(path, position);		
		TextMoving2(effect, 0.9f, 0.6f);
	}

	/// <summary>
	/// Yellow text for the left side and red for the right, centred at height 7.
	/// </summary>
	public void ShowJoinSupportorEffect(bool isLeft)
	{
		Vector3 base_position = TSingleton<CSCameraManager>.Instance._MainCamera.transform.position;		
		Vector3 position = MainScreenController.Instance.ResoultionPos(new Vector3(base_position.x, 
		                                                                           7f,
		                                                                           -10f));
		string path = null;
		if(isLeft)		
		{	
			path = "External/Etc/Texture/Localize/SupportorYellowMsg";
		}
		else
		{
			path = "External/Etc/Texture/Localize/SupportorRedMsg";
		}
		
		GameObject effect = MakeImgTextEffect(path, position);
		TextMoving2(effect, 1.17f, 0.78000003f);
	}
	
	/// <summary>
	/// Same popup pattern as the others, except the object is parented to the main camera's
	/// transform before it is animated. Unity's bool conversion in the check treats a destroyed or
	/// missing object as false.
	/// </summary>
	public void ShowRevivalEffect()
	{
		Vector3 base_position = TSingleton<CSCameraManager>.Instance._MainCamera.transform.position;		
		Vector3 position = MainScreenController.Instance.ResoultionPos(new Vector3(base_position.x, 
		                                                                           7f,
		                                                                           -10f));
		string path = null;
		path = "External/Etc/Texture/Localize/RevivalMsg_1";
		
		GameObject effect = MakeImgTextEffect(path, position);
		
		if(effect)
		{
			effect.transform.parent = TSingleton<CSCameraManager>.Instance._MainCamera.transform;
			effect.transform.position = position;
		}
		
		TextMoving2(effect, 1.8f, 1.2f);
	}
	
	
	public void ShowDodgeEffect(long TargetID)
	{
		if(CSUtils.IsDebug()){
		Debug.Log("ShowDodgeEffect " + TargetID);
		}
		Vector3 base_position = TSingleton<CSCameraManager>.Instance._MainCamera.transform.position;
		float posY = 7f;
		
		// Unlike most popups, the position is used as is and is not passed through ResoultionPos.
		Vector3 position = new Vector3(base_position.x, posY, -10f);
		
		string path = "External/Etc/Texture/MissMsg";
		GameObject effect = MakeImgTextEffect(path, position);
		TextMoving(effect, 1.3f, 0.90999997f);
	}
	
	/// <summary>
	/// Same as ShowDodgeEffect, but at height 14 with the localized critical texture.
	/// </summary>
	public void ShowCriticalEffect(long a_TargetID)
	{
		Vector3 base_position = TSingleton<CSCameraManager>.Instance._MainCamera.transform.position;
		float posY = 14f;
		
		Vector3 position = new Vector3(base_position.x, posY, -10f);
		
		string path = "External/Etc/Texture/Localize/CriticalMsg";
		GameObject effect = MakeImgTextEffect(path, position);
		TextMoving(effect, 1.3f, 0.90999997f);
	}
	
	/// <summary>
	/// A 0.3 second scale-up runs first. On completion come a 0.3 second scale-down, a 1 second
	/// move to a_PosY after a 0.4 second delay, and a fade to alpha 0. The object is destroyed 1.5
	/// seconds (1.0 + 0.4 + 0.1) after the first tween ends, just after the move finishes.
	/// </summary>
	private void OnActRevival(GameObject effect, float a_maxScale, float a_minScale, float a_PosY = 0.0f)
	{
		float yPos = a_PosY;
		float playtime = 1.0f;

		if(effect != null)
		{	
			LeanTween.scale(effect, new Vector3(a_maxScale,a_maxScale,1f), 0.3f).setEase(LeanTweenType.easeOutExpo).setOnComplete(()=>
				{		
				
				LeanTween.scale(effect, new Vector3(a_minScale,a_minScale,1f), 0.3f).setEase(LeanTweenType.easeOutExpo);
				LeanTween.moveY(effect, yPos, playtime).setDelay(0.4f).setEase(LeanTweenType.easeOutExpo);
				TSingleton<CSActionManager>.Instance.ColorToA(effect, 0f, playtime, 0.3f, iTween.EaseType.easeInQuart);
				
				GameObject.Destroy(effect, playtime + 0.4f + 0.1f);
			});
		}
	}
	
	/// <summary>
	/// Same sequence as OnActRevival, but the end height is 30 unless a_PosY is positive; 0 or a
	/// negative value falls back to 30.
	/// </summary>
	private void TextMoving2(GameObject effect, float a_maxScale, float a_minScale, float a_PosY = 0.0f)
	{
		float yPos = 30f;
		if(a_PosY > 0.0f)
		{	
			yPos = a_PosY;
		}
		float playtime = 1.0f;
		
		if(effect != null)
		{
			LeanTween.scale(effect, new Vector3(a_maxScale,a_maxScale,1f), 0.3f).setEase(LeanTweenType.easeOutExpo).setOnComplete(()=>
			{
				LeanTween.scale(effect, new Vector3(a_minScale,a_minScale,1f), 0.3f).setEase(LeanTweenType.easeOutExpo);
				LeanTween.moveY(effect, yPos, playtime).setDelay(0.4f).setEase(LeanTweenType.easeOutExpo);
				
				TSingleton<CSActionManager>.Instance.ColorToA(effect, 0f, playtime, 0.3f, iTween.EaseType.easeInQuart);
				GameObject.Destroy(effect, playtime + 0.4f + 0.1f);
			});
		}
	}

	/// <summary>
	/// Same sequence with a fixed end height of 30.
	/// </summary>
	private void TextMoving(GameObject effect, float a_maxScale, float a_minScale)
	{
		float yPos = 30f;
		float playtime = 1f;
		
		if(effect != null)
		{
			LeanTween.scale(effect, new Vector3(a_maxScale,a_maxScale,1f), 0.3f).setEase(LeanTweenType.easeOutExpo).setOnComplete(()=>
			                {						
				LeanTween.scale(effect, new Vector3(a_minScale,a_minScale,1f), 0.3f).setEase(LeanTweenType.easeOutExpo);
				LeanTween.moveY(effect, yPos, playtime).setDelay(0.4f).setEase(LeanTweenType.easeOutExpo);
				TSingleton<CSActionManager>.Instance.ColorToA(effect, 0f, playtime, 0.3f, iTween.EaseType.easeInQuart);		
				GameObject.Destroy(effect, playtime + 0.4f + 0.1f);
			});
		}
	}
	
	/// <summary>
	/// Builds a number from one image per digit. Digits are taken from least to most significant
	/// and placed right to left, starting at an offset of 8 times (digit count - 1) and one scaled
	/// step apart. For 305 the offset is 16: i = 0 draws 5 at 16, i = 1 draws 0 at 16 - step, and i
	/// = 2 draws 3 at 16 - 2 steps. At i = 3, 305 / 1000 is 0 and the loop ends. Zero returns
	/// early.
	/// </summary>
	public void ShowArithmeticEffect(long a_AttackerID, long TargetID, long amount, bool IsDamage)
	{
		if(amount == 0)
		{
			return ;
		}

		float posiX = GetShowArithPos(a_AttackerID, TargetID, IsDamage);
		// The amount is cast to int, and the loop handles at most 10 digits.
		int Value = (int)amount;
		
		GameObject AmountNumber = new GameObject("Damamge_Number");
		Vector3 base_position = TSingleton<CSCameraManager>.Instance._MainCamera.transform.position;
		Vector3 position = new Vector3(base_position.x + posiX , 12f, base_position.z);
		position = MainScreenController.Instance.ResoultionPos(position);		
		AmountNumber.transform.position = position;
		
		int AmountLength = amount.ToString().Length;
		float figure = MainScreenController.Instance.ResoultionPosX(22.0f);
		float posX = 8 * ( AmountLength -1);
		
		for(int i = 0; i < 10; i++)
		{
			int Division = (int)Mathf.Pow(10,i);
			int num = 0;
			// For i = 0 the ones digit is always drawn. For higher places the loop stops at the
			// first power of ten above the value, so inner zeros are drawn but leading zeros never
			// are.
			if(Division > 1)
			{
				if(Value/Division > 0)
				{
					num = (Value / Division) % 10;
				}
				else
				{
					break;
				}
			}
			else
			{
				num = Value % 10;
			}
			
			GameObject obj = MakeOneAriEffect(i+1, num, IsDamage);

			if(obj != null)
			{
				obj.transform.parent = AmountNumber.transform;
				obj.transform.localPosition = new Vector3(posX - i *figure , 0f, 0f);
				obj.transform.localScale = new Vector3(2f, 2f, 2f);
			}
		}
		
		// Digit images are scaled by 2 under a parent set to 0.3. TextMoving then tweens the
		// parent's scale from 0.3 up to 0.6 and back to 0.4.
		AmountNumber.transform.localScale = new Vector3(0.3f,0.3f,0.3f);
		
		TextMoving(AmountNumber, 0.6f, 0.4f);
	}

	/// <summary>
	/// Damage shows on the target's side: -70 for a left target, 90 for a right one. Healing a left
	/// target shows at -70 when self-cast and 90 when cast by another. Healing a right target shows
	/// at 90 when self-cast and -80 when cast by another. For example, a left commander healed by
	/// an ally gets type 1 + 1 = 2, which gives 90.
	/// </summary>
	private float GetShowArithPos(long a_AttackerID, long a_TargetID, bool a_IsDamage)
	{
		float posX = 0f;
		
		long airPosType = 0;
		if(a_IsDamage == true)
		{
			if(IsLeftCommander(a_TargetID))
			{
				airPosType = 0 + 1;
			}
			else
			{
				airPosType = 3 + 1;
			}
		}
		else
		{
			if(IsLeftCommander(a_TargetID))
			{
				if(a_AttackerID == a_TargetID)
				{
					airPosType = 0 + 1;
				}
				else
				{
					airPosType = 1 + 1;
				}
			}
			else
			{
				if(a_AttackerID == a_TargetID)
				{
					airPosType = 3 + 1;
				}
				else
				{
					airPosType = 2 + 1;
				}
			}
		}
		
		switch(airPosType)
		{
		case 1:
			posX = -70f;
			break;
		case 2:
			posX = 90f;
			break;
		case 3:
			posX = -80f;
			break;
		case 4:
			posX = 90f;
			break;
		default:
			break;
		}
		
		return posX;
	}
	
	/// <summary>
	/// Picks the red digit texture for damage and the green one for healing, with the digit
	/// appended to the path.
	/// </summary>
	private GameObject MakeOneAriEffect(long order, long number, bool IsDamage)
	{
		string path = null;
		if(IsDamage == true)
			path = "External/Etc/Texture/RedNumber_"+number.ToString();
		else
			path = "External/Etc/Texture/GreenNumber_"+number.ToString();
		Vector3 position = Vector3.zero;
		return MakeImgTextEffect(path, position);
	}
	
	/// <summary>
	/// Takes a 3D image object from CSCameraManager and returns null if none is available. A path
	/// containing "Localize" has that segment replaced with the player's language area name. The
	/// texture is loaded only to read its width and height, and the image is set with the current
	/// screen scale factors.
	/// </summary>
	public GameObject MakeImgTextEffect(string path, Vector3 position)
	{
		GameObject effectObj = TSingleton<CSCameraManager>.Instance.Load_CS3dImageObject();
		if(effectObj == null)
		{
			return null;
		}
		
		CS3DImage img = (CS3DImage)effectObj.GetComponent(typeof(CS3DImage));
		if(path.Contains("Localize"))
		{
			string lang = GlobalConfig.Instance.MyLanguageArea.ToString();
			path = path.Replace("Localize", lang);
		}
		
		Texture2D source = ImgFactory.LoadImage(path);
		img.Set(path, position, source.width, source.height, MainScreenController.CurScaleFactorX, MainScreenController.CurScaleFactorY, 1);
		
		source = null;
		return effectObj;
	}
	
	/// <summary>
	/// Target type 1 is always in range. Enemy types 2 to 5 need different teams and a distance
	/// from ASK_MIN_DIST to ASK_MAX_DIST; types 6 and 7 need the same team; any other type fails.
	/// The distance adds a column value for each side (3 for positions 1, 4, 7; 2 for 2, 5, 8; 1
	/// for 3, 6, 9) and subtracts one. Attacker at 3 and target at 1 give 1 + 3 - 1 = 3; both at 6
	/// give 1.
	/// </summary>
	private bool IsInSkillRange (CSBattleObject Attacker, CSBattleObject tobject, long SkillID, long targetType)
	{
		//1전체 2적, 3적전체, 4적급 5적 전체, 6 아군, 7 아군전체, 8 본인
		// 1전체 스킬
		if (targetType == 1)
		{
			return true;
		}
		//사용자 위치
		long AttPos;
		Attacker.GetVarValue(14202, out AttPos);
		
		//대상 위치
		long tPos = 0;
		tobject.GetVarValue(14202, out tPos);
		
		long minRange = 0;
		long maxRange = 0;
		minRange = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_MIN_DIST", SkillID);
		maxRange = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_MAX_DIST", SkillID);
		long rows = 0;
		//스킬 사거리 적
		if (targetType == 2 || targetType == 3
		    || targetType == 4 || targetType == 5)
		{
			if(Instance.m_Battledata.IsSameTeam(Attacker, tobject))//적이 아니면
			{
				return false;
			}
			//나의 전체기준 위치
			if(AttPos % 3 == 1)
			{
				rows += 3;
			}
			else if(AttPos % 3 == 2)
			{
				rows += 2;
			}
			else
			{
				rows ++;
			}
			//상대의 전체기준 위치
			if(tPos % 3 == 1)
			{
				rows += 3;
			}
			else if(tPos % 3 == 2)
			{
				rows += 2;
			}
			else
			{
				rows ++;
			}
			rows --;//-1을 해서 0번째부터 시작하게
			if(rows >= minRange && rows <= maxRange)
			{
				return true;
			}
			
			return false;
		}
		else if(targetType == 6 || targetType == 7)		//자신의 팀
		{
			if (Instance.m_Battledata.IsSameTeam(Attacker, tobject))
			{
				return true;
			}
			
			return false;
		}

		return false;
	}
	
	public void ShowWeatherEffectOnBattle(long a_weather)
	{
		if(a_weather == 1)
		{
			long season = 0;
			LanvoTra.PlayerData.GlobalInfo.Instance.GetData(12002, out season);
			
			// Rain becomes snow when global value 12002 equals 4.
			if(season == 4)
			{
				a_weather = 2;
			}
		}
		
		// 0 deletes the weather effect and returns, 1 and 2 spawn rain or snow, and any other
		// value does nothing.
		string weatherPath = null;			
		switch(a_weather)
		{
		case 0:	// WeatherEffectType_None:
			BattleViewForDesign.Instance.DeleteEffect(weatherEffectName);
			return;
			
		case 1: // WeatherEffectType_Rain:
			weatherPath = "External/Effect/BG_Eff/FX_Rain";
			break;
		case 2:
			weatherPath = "External/Effect/BG_Eff/FX_Snow";
			break;
		default:
			return;
		}

		ShowEnviEffect(weatherPath, weatherEffectName);
	}


	/// <summary>
	/// Instantiates the effect through ResourceMgr and adjusts the new effect's sound volume. It
	/// renames the effect to the key and registers it with BattleViewForDesign under that key.
	/// Returns null if instantiation failed.
	/// </summary>
	private GameObject ShowEnviEffect(string a_EffectPath, string a_Name)
	{
		GameObject effect = TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>(a_EffectPath);
		if(effect != null)
		{
			CSSoundController.Instance.UpdateSoundVolume(effect);
			effect.name = a_Name;
			BattleViewForDesign.Instance.AddEffect(a_Name, effect);
			return effect;
		}
		return null;
	}
	
	
	public void ShowSeasonEffectOnCity(long a_season)
	{
		string a_EffectPath = null;
		// 0 deletes the effect under seasonEffectName, 1 to 4 spawn their effect, and any other
		// value does nothing.
		switch(a_season)
		{
		case 0:		//HomeEffectType_None = 0,
			BattleViewForDesign.Instance.DeleteEffect(seasonEffectName);
			return;
			
		case 1:		//HomeEffectType_Peach,
			a_EffectPath = "External/Effect/BG_Eff/FX_Peach";
			break;
			
		case 2:		//HomeEffectType_Rain,
			a_EffectPath = "External/Effect/BG_Eff/FX_Rain_robby";
			break;
			
		case 3:		//HomeEffectType_Leaves,
			a_EffectPath = "External/Effect/BG_Eff/FX_LeavePs";
			break;
			
		case 4:		//HomeEffectType_SnowLobby,
			a_EffectPath = "External/Effect/BG_Eff/FX_Snow_Lobby";
			break;

		default:
			return;
		}
		ShowEnviEffect(a_EffectPath, seasonEffectName);
	}

	#endregion	---------------------- 전투중 삼국지 스타일의 팝업 관련 End

	public void PlayBattleStartBG()
	{
	}

	public long CurForm_ID
	{
		get { return this._cur_form_id; }
		set { this._cur_form_id = value; }
	}
	
	public long Cur_Ge_Commander_ID
	{
		get { return this._cur_ge_commander_id; }
		set { this._cur_ge_commander_id = value; }
	}


	/// <summary>
	/// Player data 123 is also the value UpdateASPEAndHP_Sub sends to the HP display.
	/// </summary>
	public long GetCurForceOrHp(long cmdid)
	{
		long curForceOrHp = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(cmdid, 123);

		return curForceOrHp;
	}

	public long GetMaxForceOrHp(long cmdid)
	{
		long hpMax = 0;
		hpMax = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(cmdid, 124);

		return hpMax;
	}

	public long GetBOLeaderORIGINID(long AID)	//Back Object Leader ID
	{
		// With a positive AID and a known player, player data 10084 is returned even if it is 0.
		// Otherwise the leader comes from the TPOS_GENERAL_CMD column of the TroopsPosition row
		// named by battle variable 14003.
		if(AID > 0)
		{
			LanvoTra.PlayerData.PlayerInfoManager info = CSPlayer.Instance.GetPlayerInfo(AID);
			
			if(info != null)
			{
				return info.GetPlayerData(0, 10084);
			}
		}
		
		long enemyTPositionTable_TID = 0;
		GetVarValue(14003, out enemyTPositionTable_TID);
		return CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_GENERAL_CMD", enemyTPositionTable_TID);
	}
	
	/// <summary>
	/// Returns the CMD_PORTRAIT_MR column of the CommanderTID row for the given ID.
	/// </summary>
	public string GetBOLeaderIconPath(long ORGID)
	{
		return CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", ORGID);
	}
	
	/// <summary>
	/// Reads flag 10124 from player data and is true only for 1. This is separate from the
	/// PlayerPrefsInfo auto setting that the IsRepeat setter sends.
	/// </summary>
	public bool IsAutoBattle()
	{
		long isAuto  = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10124);
		
		if(isAuto == 1)
		{
			return true;
		}	
		return false;
	}
	#region 대화중 전투 연결시 클라이언트 동기화
	public void OnMsg_DialogEnded()
	{
		// Finishes the step that was parked while a dialog ran. StartBattle asks the controller to
		// start the battle, EndWin and EndLose play the end effect with winner 1 or 0, and any
		// other state resets to None.
		if(CSBattleController.Instance.GetWaitingDialogEndState() == WaitingDialogEndState.StartBattle)
		{
			CSBattleController.Instance.RequestBattleStart();
		}
		else if(CSBattleController.Instance.GetWaitingDialogEndState() == WaitingDialogEndState.EndWin)
		{
			Instance.OnStartBattleEndEffect(1);
		}
		else if(CSBattleController.Instance.GetWaitingDialogEndState() == WaitingDialogEndState.EndLose)
		{
			Instance.OnStartBattleEndEffect(0);
		}
		else
		{
			CSBattleController.Instance.SetIsWaitingDialogEnd(WaitingDialogEndState.None);
		}
	}
	#endregion

	#region 장수 전술 EffectInfo
	
	/// <summary>
	/// Tactics effect info per side, keyed by AE_ID; the side comes from the commander UID through
	/// IsLeftCommander.
	/// </summary>
	private Dictionary<long,TacticsEffectInfo> mLeftTacticsInfo = new Dictionary<long, TacticsEffectInfo>();
	private Dictionary<long,TacticsEffectInfo> mRightTacticsInfo = new Dictionary<long, TacticsEffectInfo>();
	
	/// <summary>
	/// The first info registered for an AE_ID on a side is kept. Later ones with the same ID are
	/// ignored until DeleteTacticsEffectInfo removes it.
	/// </summary>
	public void SetTacticsEffectInfo(TacticsEffectInfo info)
	{
		Dictionary<long,TacticsEffectInfo> tacticsInfo = null;
		if(IsLeftCommander(info.CMD_UID))
			tacticsInfo = mLeftTacticsInfo;
		else
			tacticsInfo = mRightTacticsInfo;
		
		if(tacticsInfo.ContainsKey(info.AE_ID) == false)
			tacticsInfo[info.AE_ID] = info;
	}
	
	/// <summary>
	/// The side is chosen from cmdUID, so the same AE_ID on the other side is not found. A missing
	/// entry returns null.
	/// </summary>
	public TacticsEffectInfo GetTacticsEffectInfo(long ae_id,long cmdUID)
	{
		TacticsEffectInfo info = null;
		
		Dictionary<long,TacticsEffectInfo> tacticsInfo = null;
		if(IsLeftCommander(cmdUID))
			tacticsInfo = mLeftTacticsInfo;
		else
			tacticsInfo = mRightTacticsInfo;
		
		if(tacticsInfo.ContainsKey(ae_id))
			info = tacticsInfo[ae_id];
		
		return info;
	}
	
	public void DeleteTacticsEffectInfo(long ae_id, long cmdUID)
	{
		Dictionary<long,TacticsEffectInfo> tacticsInfo = null;
		if(IsLeftCommander(cmdUID))
			tacticsInfo = mLeftTacticsInfo;
		else
			tacticsInfo = mRightTacticsInfo;
		
		if(tacticsInfo.ContainsKey(ae_id))
			tacticsInfo.Remove(ae_id);
	}
	
	
	public void InitTacticsEffectInfo()
	{
		mLeftTacticsInfo.Clear();
		mRightTacticsInfo.Clear();
	}
	
	#endregion
	
	
	#region 전술 슬롯 관련
	
	/// <summary>
	/// Tact slot objects keyed by slot index: one dictionary for the local player and one shared by
	/// every other AID.
	/// </summary>
	public Dictionary<long, LanvoTra.PlayerData.CSTactObject> m_MyTactObjectDataHT = new Dictionary<long, LanvoTra.PlayerData.CSTactObject>();
	public Dictionary<long, LanvoTra.PlayerData.CSTactObject> m_EnemyTactObjectDataHT = new Dictionary<long, LanvoTra.PlayerData.CSTactObject>();
	
	/// <summary>
	/// Any AID other than the local one maps to the enemy dictionary.
	/// </summary>
	private Dictionary<long, LanvoTra.PlayerData.CSTactObject> GetTactObjectDic (long userAID)
	{
		Dictionary<long, LanvoTra.PlayerData.CSTactObject> targetDic = null;
		if(CSPlayer.Instance.GetMyAID() == userAID)
		{
			targetDic = m_MyTactObjectDataHT ;
		}
		else
		{
			targetDic = m_EnemyTactObjectDataHT;
		}
		return targetDic;
	}
	
	public void InitTactObject ()
	{
		if(CSUtils.IsDebug()){
		Debug.Log("Init TactSlot Data ");
		}
		m_MyTactObjectDataHT.Clear();
		m_EnemyTactObjectDataHT.Clear();
	}
	
	/// <summary>
	/// Get-or-create: an existing slot object is returned as is; otherwise a new empty one is
	/// stored under the index. Repeated calls therefore return the same instance.
	/// </summary>
	public LanvoTra.PlayerData.CSTactObject AddTactObject (long userAID, long index)
	{
		LanvoTra.PlayerData.CSTactObject tactObject = null;
		
		Dictionary<long, LanvoTra.PlayerData.CSTactObject> targetDic = GetTactObjectDic(userAID);
		if (targetDic != null)
		{
			if(targetDic.ContainsKey(index))
			{
				tactObject = targetDic[index];
			}
			else
			{
				tactObject = new LanvoTra.PlayerData.CSTactObject ();
				targetDic.Add(index,tactObject);
			}
		}
		return tactObject;
	}
	
	
	public LanvoTra.PlayerData.CSTactObject GetTactObject (long userAID,long index)
	{
		Dictionary<long, LanvoTra.PlayerData.CSTactObject> targetDic = GetTactObjectDic(userAID);
		
		if (targetDic == null)
		{
			return null;
		}
		if(targetDic.ContainsKey(index))
		{
			return targetDic[index];
		}
		return null;		
	}
	
	
	/// <summary>
	/// Returns a new list of the slot indexes; changing it does not affect the dictionary.
	/// </summary>
	public List<long> GetTactObjectList(long userAID)
	{
		List<long> resultKey = new List<long>();
		Dictionary<long, LanvoTra.PlayerData.CSTactObject> targetDic = GetTactObjectDic(userAID);
		if(targetDic!=null && targetDic.Count > 0)
		{
			resultKey.AddRange(targetDic.Keys);
		}
		return resultKey;
	}	
	
	/// <summary>
	/// True only when a slot was present and removed.
	/// </summary>
	public bool DeleteObjectSlot(long userAID, long index)
	{
		Dictionary<long, LanvoTra.PlayerData.CSTactObject> targetDic = GetTactObjectDic(userAID);
		if(targetDic != null && targetDic.ContainsKey(index))
		{
			targetDic.Remove(index);
			return true;
		}
		return false;
	}
	
	#endregion
	

	public GameObject GetBattleMgrGameObject()
	{
		return gameObject;
	}

	// <Summary>
	// BattleData의 정보를 가져옴
	// </Summary>
	public bool GetVarValue(long var, out long value)
	{
		// Battle-wide variables such as style, detail type, AIDs and weather are all read through
		// this call.
		return m_Battledata.GetVarValue(var, out value);
	}

	public bool PopVarValue(long var, out long value)
	{
		return m_Battledata.PopVarValue(var, out value);
	}

	public void UpdateDataPair(List<LanvoTra.VarDataPair> DataList)
	{
		m_Battledata.UpdateDataPair(DataList);
	}

	// <Summary>
	// BattleObjectMgr에서 BattleObject을 가져옴
	// </Summary>	
	public CSBattleObject GetBattleObject(long CMDID)
	{
		return m_Battledata.GetBattleObject(CMDID);
	}

	/// <summary>
	/// Current grid position from 14202, or 0 when the commander has no battle object.
	/// </summary>
	public long GetBattleObjectPosition(long commander_UID)
	{
		CSBattleObject obj = CSBattleObjectMgr.Instance.GetBattleObject(commander_UID);
		if(obj != null)
		{
			long position = 0;
			obj.GetVarValue(14202, out position);
			return position;
		}
		return 0;
	}

	/// <summary>
	/// Same as GetBattleObjectPosition but reads 54202; returns 0 when the object is missing.
	/// </summary>
	public long GetBattleObjectOldPosition(long commander_UID)
	{
		CSBattleObject obj = CSBattleObjectMgr.Instance.GetBattleObject(commander_UID);
		if(obj != null)
		{
			long position = 0;
			obj.GetVarValue(54202, out position);
			return position;
		}
		return 0;
	}

	// <Summary>
	// 게임플레이 로직을 다루는 객체를 가져옴
	// </Summary>
	public CSBattleControllerBase GetBattleController()
	{
		return CSBattleController.Instance;
	}

	// 현재 어태커(턴을 가지고 있는 장수)를 돌려 준다
	public long GetCommanderOnTop()
	{
		// Head of the action list, the commander whose turn it is, or 0 when the list is empty.
		if(this.m_Battledata.m_ActionList.Count > 0)
		{
			long cmdid = this.m_Battledata.m_ActionList[0];
			return cmdid;
		}

		return 0;
	}

	public bool IsLeftCommander(long CMDID)
	{
		return this.m_Battledata.IsLeftCommander(CMDID);
	}
	
	/// <summary>
	/// Numeric form of IsLeftCommander: 1 for left, 0 otherwise.
	/// </summary>
	public long IsLeftCommanderValue(long CMDID)
	{
		if(this.m_Battledata.IsLeftCommander(CMDID))
		{
			return 1;
		}

		return 0;
	}

	/// <summary>
	/// Target types 1, 6, 7, 8 and 9 count as own-team. IsSkillUsable uses m_Battledata's
	/// IsMyTeamTargetType, not this one.
	/// </summary>
	public bool IsMyTeamTargetType(long ASK_TARGET)
	{
		if(ASK_TARGET == 1 || ASK_TARGET == 6 || ASK_TARGET == 7 ||
		   ASK_TARGET == 8 || ASK_TARGET == 9)
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Maps index 0 to 4 onto 127 to 131, so index 2 gives 129; any other index gives 0.
	/// </summary>
	public long GetSkillEnumValue(long a_Index)
	{
		switch(a_Index)
		{
		case 0:
			return 127;
		case 1:
			return 128;
		case 2:
			return 129;
		case 3:
			return 130;
		case 4:
			return 131;
		}
		
		return 0;
	}
}
