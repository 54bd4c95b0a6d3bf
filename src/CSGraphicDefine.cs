/*
 * Declares the row records that table parsers fill for graphics, sound, effects, buildings, UI and
 * battle staging, plus a few small lookup containers used during battles. Most are structs whose
 * Init method sets field defaults. A struct created with new holds nulls and zeros, not empty
 * strings, allocated arrays or values such as a 0.5 volume. Structs holding arrays or dictionaries
 * copy only the references, so copies of one value share the same collections. The lookup helpers
 * return zero, Vector3.zero or null for a missing key instead of throwing.
 */
using UnityEngine;
using System.Collections.Generic;

#region Atlas
public struct AtlasInfomation
{
	public string name;
	public bool Preloading;

	public void Init()
	{
		name = string.Empty;
		Preloading = false;
	}
}
#endregion


#region ETC
public struct AttachNode_Data
{
    public int Index;
    public string NodeName;

    public void Init()
    {
        Index = 0;
        NodeName = string.Empty;
    }
}
#endregion

#region Character
public struct Character_Data
{
	public int Index;
	public string Path;
	public string FileName;
    public string IconName;

	public void Init()
	{
		Index = 0;
		Path = string.Empty;
		FileName = string.Empty;
        IconName = string.Empty;
	}
}
#endregion

#region BackGround
public struct BackGround_Data
{
	public int Index;
	public string Path;
	public string FileName;
	
	public void Init()
	{
		Index = 0;
		Path = string.Empty;
		FileName = string.Empty;
	}
}
#endregion

#region Texture
public struct Texture_Data
{
	public int Index;
	public string Path;
	public string FileName;

	public void Init()
	{
		Index = 0;
		Path = string.Empty;
		FileName = string.Empty;
	}
}
#endregion

#region Sound
public struct Sound_Data
{
	public int Index;
	public int Type;
	public string Path;
	public string FileName;
	public bool Loop;
	public float Volume;

	public void Init()
	{
		Index = 0;
		Type = 0;
		Path = string.Empty;
		FileName = string.Empty;
		Loop = false;
		// Volume is the one field in this record that does not start at zero; it starts at 0.5.
		Volume = 0.5f;
	}
}

#endregion

#region Effect
public struct Effect_Data
{
    public int 		Index;
    public string 	Path;
    public string	FileName;
    public float 	DelayTime;
    public bool 	Loop;
    public bool 	IsAttach;
    public int 		NodeIndex;
    public float 	CreateDistance;
    public float 	CreateHeight;
    public float	DestoryTime;
    public int		CreatePoolCount;
    public float	PoolHideTime;
    public int		Pool_Reset;
    public int		RES_EFF_X_TRAIL;
    


	public void Init()
	{
        Index = 0;
        Path = string.Empty;
        FileName = string.Empty;
        DelayTime = 0.0f;
        Loop = false;
        IsAttach = false;
        // NodeIndex starts at 5 and DestoryTime at 1.0. Every other field starts at zero, false or
        // an empty string.
        NodeIndex = 5;
        CreateDistance = 0.0f;
        CreateHeight = 0.0f;
        DestoryTime = 1.0f;
        CreatePoolCount = 0;
        PoolHideTime = 0.0f;
        Pool_Reset = 0;
        RES_EFF_X_TRAIL = 0;
    }
}

#endregion

#region BattleSystem
public struct GroundPosition
{
    /// <summary>
    /// Holds two position maps, one per side. The second argument of GetGroundPosition selects
    /// which map is used.
    /// </summary>
    public Dictionary<long, Vector3>[] groundPosition;
    public float[] GPOS_ANGLE;

    public void Init()
    {
        // Only the two-slot array is created here. Both entries stay null until a dictionary is
        // assigned to each, and GetGroundPosition throws on a null slot.
        groundPosition = new Dictionary<long, Vector3>[2];
        GPOS_ANGLE = new float[2];
    }
    /// <summary>
    /// a_IsLeft is used directly as the array index, so it must be 0 or 1; any other value throws
    /// IndexOutOfRangeException. A key missing from that side returns Vector3.zero, which looks the
    /// same as a stored origin.
    /// </summary>
    public Vector3 GetGroundPosition(long a_SquardPOS, long a_IsLeft)
    {
        if (groundPosition[a_IsLeft].ContainsKey(a_SquardPOS) == true)
        {
            return groundPosition[a_IsLeft][a_SquardPOS];
        }
        else
        {
            return Vector3.zero;
        }
    }
}
public struct BattleDirection
{
    public long BD_INDEX;
    public long BD_TYPE;
    public long BD_WAY;
    public long BD_CHAMP_ANI_LAUNCH;
    public long BD_MOS_ANI_LAUNCH;
    public long BD_CHAMP_EFF_LAUNCH;
    public long BD_MOS_EFF_LAUNCH;
    public float BD_MOS_EFF_LAUNCH_DELAY;
    public long BD_CHAMP_SOUND_LAUNCH;
    public float BD_CHAMP_SOUND_LAUNCH_DELAY;
    public long BD_MOS_SOUND_LAUNCH;
    public float BD_MOS_SOUND_LAUNCH_DELAY;
    public long BD_CHAMP_ANI_MOVE;
    public long BD_MOS_ANI_MOVE;
    public long BD_ANI_HIT;
    public float BD_ANI_HIT_DELAY;
    public long BD_EFF_HIT;
    public long BD_CHAMP_SOUND_HIT;
    public long BD_MOS_SOUND_HIT;
    public long BD_EFF_TYPE;
    public long BD_PROJECTILE;
    public long BD_PROJECTILE_NUM;
    public long BD_EFF_HIT_2;
    public float BD_EFF_HIT_DELAY_2;
    public long BD_PROJECTILE_TYPE;
    public long BD_DAMAGE_COUNT;
    public long BD_PROJECTILE_SPEED;
    public long BD_CHAMP_EFF_JUMP;
    
	public void Init()
	{
        BD_INDEX = 0;
        BD_TYPE = 0; 
        BD_WAY = 0;
        BD_CHAMP_ANI_LAUNCH = 0;
        BD_MOS_ANI_LAUNCH = 0;
        BD_CHAMP_EFF_LAUNCH = 0;
        BD_MOS_EFF_LAUNCH = 0;
        BD_MOS_EFF_LAUNCH_DELAY = 0f;
        BD_CHAMP_SOUND_LAUNCH = 0;
        BD_CHAMP_SOUND_LAUNCH_DELAY = 0f;
        BD_MOS_SOUND_LAUNCH = 0;
        BD_MOS_SOUND_LAUNCH_DELAY = 0;
        BD_CHAMP_ANI_MOVE = 0;
        BD_MOS_ANI_MOVE = 0;
        BD_ANI_HIT = 0;
        BD_ANI_HIT_DELAY = 0f;
        BD_EFF_HIT = 0;
        BD_CHAMP_SOUND_HIT = 0;
        BD_MOS_SOUND_HIT = 0;
        BD_EFF_TYPE = 0;
        BD_PROJECTILE = 0;
        BD_PROJECTILE_NUM = 0;
        BD_EFF_HIT_2 = 0;
        BD_EFF_HIT_DELAY_2 = 0f;
        BD_PROJECTILE_TYPE = 0;
        // BD_DAMAGE_COUNT starts at 1 while every other field starts at zero.
        BD_DAMAGE_COUNT = 1;
        BD_PROJECTILE_SPEED = 0;
        BD_CHAMP_EFF_JUMP = 0;
	}
}

public struct BattlePosInfo
{
    /// <summary>
    /// Has the same two-slot shape as GroundPosition: Init creates the array but leaves both
    /// dictionaries null.
    /// </summary>
    public Dictionary<long, Vector3>[] battlePosInfo;
    public long battleMosCount;
    public void Init()
    {
        // Init also resets battleMosCount but never fills the array, so callers assign both side
        // maps themselves.
        battlePosInfo = new Dictionary<long, Vector3>[2];
        battleMosCount = 0;
    }
}

#endregion

#region Tavla
public struct UI_Table
{
	public int Index;
	public int Type;
	public string Path;
	public string FileName;
	
	public void Init()
	{
		Index = 0;
		Type = 0;
		Path = string.Empty;
		FileName = string.Empty;
	}
}

#endregion

#region Animaton
public struct Animaton_Table
{
	public int Index;
	public int CharacterIndex;
	public string Path;
	public string FileName;
	public int EffectIndex;
	public float EffectDelayIndex;
	public int SoundIndex;
	public float SoundDelayTime;
	
	public void Init()
	{
		Index = 0;
		CharacterIndex = 0;
		Path = string.Empty;
		FileName = string.Empty;
		EffectIndex = 0;
		EffectDelayIndex = 0.0f;
		SoundIndex = 0;
		SoundDelayTime = 0f;
	}
}

#endregion

#region AnimationList
public struct AnimationList_Table
{
	public int ANI_ID;
	public string ANI_NAME;
	
	public void Init()
	{
		ANI_ID = 0;				
		ANI_NAME = string.Empty;
	}
}

#endregion

#region BuildingData_Table

public struct BuildingData_Table
{
	public int BLD_UID;
	public int BLD_NAME_STR;
	public int BLD_SIZE;
	public string BLD_PREF_PATH;
	public string BLD_PREF;
	public int BLD_STATE_INDEX;
	public int BLD_DSTR_CHCK;
	public float BLD_TIME;
	public int BLD_COST;
	public int BLD_ADD_PSSB;
	public int BLD_BTN_SLOT_1;
	public int BLD_BTN_SLOT_2;
	public int BLD_BTN_SLOT_3;
	public int BLD_BTN_SLOT_4;
	public int BLD_BTN_SLOT_5;
	public int BLD_MNG_GOLD;
	public int BLD_MNG_FOOD;
	public int BLD_GPS;
	public int BLD_CAP_GOLD;
	public int BLD_CAP_FOOD;
	
	public void Init()
	{
		BLD_UID = 0;
		BLD_NAME_STR = 0;
		BLD_SIZE = 0;
		BLD_PREF_PATH = string.Empty;
		BLD_PREF = string.Empty;
		BLD_STATE_INDEX = 0;
		BLD_DSTR_CHCK = 0;			//파괴 가능
		BLD_TIME = 0;
		BLD_COST = 0;
		BLD_ADD_PSSB = 0;
		BLD_BTN_SLOT_1 = 0;
		BLD_BTN_SLOT_2 = 0;
		BLD_BTN_SLOT_3 = 0;
		BLD_BTN_SLOT_4 = 0;
		BLD_BTN_SLOT_5 = 0;
		BLD_MNG_GOLD = 0;
		BLD_MNG_FOOD = 0;
		BLD_GPS = 0;
		BLD_CAP_GOLD = 0;
		BLD_CAP_FOOD = 0;
	}
}

public struct BuildingStateIndex_Table
{
	public int UID;
	public int BLD_UID;
	public int NEXT_UID;
	public int BLD_LEVEL;
	public int BLD_STATE_INDEX0;
	public int ANIM0;
	public int BLD_STATE_INDEX1;
	public int ANIM1;
	public int BLD_STATE_INDEX2;
	public int ANIM2;
	public int BLD_STATE_INDEX3;
	public int ANIM3;
	
	
	public void Init()
	{
		UID = 0;
		BLD_UID = 0;
		NEXT_UID = 0;
		BLD_LEVEL = 0;
		BLD_STATE_INDEX0 = 0;
		ANIM0 = 0;
		BLD_STATE_INDEX1 = 0;
		ANIM1 = 0;
		BLD_STATE_INDEX2 = 0;
		ANIM2 = 0;
		BLD_STATE_INDEX3 = 0;
		ANIM3 = 0;
	}
}

public struct DuplicConstructIndex_Table
{
	public int TEMPLE_LV;
	public int UID_1;
	public int UID_2;
	public int UID_3;
	public int UID_4;
	public int UID_5;
	public int UID_6;
	
	
	public void Init()
	{
		TEMPLE_LV = 0;
		UID_1 = 0;
		UID_2 = 0;
		UID_3 = 0;
		UID_4 = 0;
		UID_5 = 0;
		UID_6 = 0;
	}
}

public struct BuildingBtnIndex_Table
{
	public int BLD_BTN_UID;
	public string BLD_BTN_STR;
	public string BLD_BTN_PATH;
	public string BLD_BTN_UI;
	
	
	public void Init()
	{
		BLD_BTN_UID = 0;
		BLD_BTN_STR = string.Empty;
		BLD_BTN_PATH = string.Empty;
		BLD_BTN_UI = string.Empty;
	}
}
#endregion
#region BattleAnimationEvent_Table
public struct AnimationEventInfo
{
    public long ANIEVE_CHA_ID;		//인덱스
    public long ANIEVE_ANI_ID;      //에니메이션 식별용
    public long ANIEVE_EFF_ID;      //이펙트 식별 용
    public long ANIEVE_SOUND_ID;    //음향 식별
	public long AINEVE_BAT_EFF_ID;  //전투용 이펙트 식별
	public float ANIEVE_EFF_TIME;   //이펙트 딜레이
	public float ANIEVE_SOUND_TIME; //음향 딜레이
	public float ANIEVE_ATTACK_TIME;//타격전 이펙트 딜레이
	public long ANIEVE_ISMOVE;		//이동여부
	public string  AnimationName;	//애니메이션 네임

	public void Init()
	{
	 ANIEVE_CHA_ID = 0;		//인덱스
	 ANIEVE_ANI_ID = 0;      //에니메이션 식별용
	 ANIEVE_EFF_ID = 0;      //이펙트 식별 용
	 ANIEVE_SOUND_ID = 0;    //음향 식별
	 ANIEVE_EFF_TIME = 0f;  //이펙트 딜레이
	 ANIEVE_SOUND_TIME = 0f; //음향 딜레이
	 ANIEVE_ATTACK_TIME = 0f;//타격전 이펙트 딜레이
	 ANIEVE_ISMOVE = 0;		//이동여부
	 AnimationName = string.Empty;
	 AINEVE_BAT_EFF_ID = 0;  //전투용 이펙트 식별
	}
}
public struct BattleAnimation
{
	public int BAT_ANI_ID;
	public int BAT_ANI_RANGE_TYPE;
	public int BAT_ANI_ISLEFT;
	public int BAT_ANI_DIRECT_TYPE;
	public int BAT_ANI_PROJECTILE;
	/// <summary>
	/// Init gives both arrays ten slots. A value made with new and never initialised has them null.
	/// </summary>
	public string[] BAT_ANI_NODE_NAME;
	public int[] BAT_ANI_NODE_EVENT;

	public void Init()
	{
		BAT_ANI_ID = 0;
		BAT_ANI_RANGE_TYPE = 0;
		// BAT_ANI_ISLEFT starts at 1, unlike the other integer fields, which start at zero.
		BAT_ANI_ISLEFT = 1;
		BAT_ANI_DIRECT_TYPE = 0;
		BAT_ANI_PROJECTILE = 0;
		BAT_ANI_NODE_NAME = new string[10];
		BAT_ANI_NODE_EVENT = new int[10];
	}
}

public struct BattleNodeAni
{
	public int BAT_NODE_ANI_ID;
	public string BAT_NODE_ANI_START;
	public string BAT_NODE_ANI_END;
	public int BAT_NODE_ANI_FINISH;
	public long Skill_ID;

	public void Init()
	{
		BAT_NODE_ANI_ID = 0;
		BAT_NODE_ANI_START = string.Empty;
		BAT_NODE_ANI_END = string.Empty;
		BAT_NODE_ANI_FINISH = 0;
		Skill_ID = 0;
	}
}
#endregion

#region BattleSystemDataStructure
public struct EventBattleNode
{
	public GameObject RootNode;						//전투 루트 노드
	public GameObject[] champ_location;			//챔프 로케이션 설정 //left = 0, right = 1 //
	public GameObject[] subordinate;				//하수인 로케이션 설정
	
	public void Init()
	{
		RootNode = null;								//전투 루트 노드 초기화
		// The arrays have fixed sizes of 2 and 9. Every slot is null until a GameObject is
		// assigned.
		champ_location = new GameObject[ 2];				//챔프 로케이션 초기화
		subordinate = new GameObject[ 9];				//소환수 로케이션 초기화
	}
}
public class CharacterSpawnPos
{
	/// <summary>
	/// The array is allocated together with the object, so each instance starts with ten positions
	/// at Vector3.zero.
	/// </summary>
	public Vector3[] PosStart = new Vector3[10];			//10개의 팩토리
}

public struct ChampBattle //챔피언 전투 DATA
{
	public int CB_INDEX;					//인덱스
	public string CB_Skill_Name;			//스킬 이름
	public int CB_Attack_EFF_1;				//챔피언이 적을 공격할때 나오는 이펙트 1
	public int CB_Attack_EFF_2;				//챔피언이 적을 공격할때 나오는 이펙트 2
	public int CB_Attack_EFF_3;				//챔피언이 적을 공격할때 나오는 이펙트 3
	public int CB_Attack_SOUND_1;			//임팩트가 가했을 때 소리
	public int CB_Hit_EFF_1;				//챔피언이 적에게 공격 당했을 나오는 이펙트 1
	public int CB_Hit_SOUND_1;				//챔피언이 적에게 공격을 당했을 때 소리
	public int[] CB_StateMachine;			//애니메이션 스테이트 머신(연출용)
	
	public void Init()
	{
		CB_INDEX = 0;						//초기화
		// The skill name resets to null rather than string.Empty, unlike most string fields in
		// these records. MosBattle does the same.
		CB_Skill_Name = null;
		CB_Attack_EFF_1 = 0;
		CB_Attack_EFF_2 = 0;
		CB_Attack_EFF_3 = 0;
		CB_Attack_SOUND_1 = 0;
		CB_Hit_EFF_1 = 0;
		CB_Hit_SOUND_1 = 0;
		// The state machine array gets eight slots, all zero.
		CB_StateMachine = new int[8];
	}
}

public struct MosBattle //하수인 전투 DATA
{
	public int MB_INDEX;					//인덱스
	public string MB_Skill_Name;			//스킬 이름
	public int MB_Attack_EFF_1;				//하수인이 적을 공격할때 나오는 이펙트 1
	public int MB_Attack_EFF_2;				//하수인이 적을 공격할때 나오는 이펙트 2
	public int MB_Attack_EFF_3;				//하수인이 적을 공격할때 나오는 이펙트 3
	public int MB_Attack_SOUND_1;			//임팩트가 가했을 때 소리
	public int MB_Hit_EFF_1;				//하수인이 적에게 공격 당했을 나오는 이펙트 1
	public int MB_Hit_SOUND_1;				//하수인이 적에게 공격을 당했을 때 소리
	public int[] MB_StateMachine;			//에니메이션 스테이트 머신(연출용)
	
	public void Init()
	{
		MB_INDEX = 0;						//초기화
		MB_Skill_Name = null;
		MB_Attack_EFF_1 = 0;
		MB_Attack_EFF_2 = 0;
		MB_Attack_EFF_3 = 0;
		MB_Attack_SOUND_1 = 0;
		MB_Hit_EFF_1 = 0;
		MB_Hit_SOUND_1 = 0;
		// Gets the same eight zeroed slots as ChampBattle.
		MB_StateMachine = new int[8];
	}
}
#endregion

#region ChampAni

public struct ChampAniMap
{
	public string[] CAM_ANI_NAME;
	public int CAM_ZOOMIN;
	public float CAM_ZOOMOUT_DELAY;
	public bool CAM_SHADOW_1;     //그림자가 돌아가지 않는 축 ON
	public bool CAM_SHADOW_2;	    //그림자가 돌아가지 않는 축 OFF
	public long CAM_CHAMPBATTLE_ID;

	public void Init()
	{
		// There are three animation name slots, each null until set, and CAM_ZOOMIN starts at 1
		// rather than zero.
		CAM_ANI_NAME = new string[3];
		CAM_ZOOMIN = 1;
		CAM_ZOOMOUT_DELAY = 0.0f;
		CAM_SHADOW_1 = false;
		CAM_SHADOW_2 = false;
		CAM_CHAMPBATTLE_ID = 0;
	}
}

public struct MosAniMap
{
	public string[] MAM_ANI_NAME;
	public bool MAM_SHADOW_1;
	public bool MAM_SHADOW_2;
	public long MAM_MOSBATTLE_ID;
	
	public void Init()
	{
		// Uses the same three-slot name array as ChampAniMap, with null entries until set.
		MAM_ANI_NAME = new string[3];
		MAM_SHADOW_1 = false;
		MAM_SHADOW_2 = false;
		MAM_MOSBATTLE_ID = 0;
	}
}
#endregion
#region ChampElementBattle
public struct ChampSummonDirection
{
    public int CHAMP_SD_ID; //시전자 식별자 
    public int CHAMP_SD_NAME;//캐릭터 이름
    public int CHAMP_SD_GRADE;
	public Dictionary<int, long> CHAMP_SD_EFFECT; //이펙트
	public Dictionary<int, long> CHAMP_SD_SOUND; //사운드
    public void Init()
    {
		CHAMP_SD_ID = 0; 
		CHAMP_SD_GRADE=0;
		CHAMP_SD_NAME = 0;
		// Existing dictionaries are cleared, not replaced, so any struct copy sharing the same
		// dictionary object sees them emptied too. New dictionaries are created only when a field
		// is null.
		if (CHAMP_SD_EFFECT != null)
		{
			CHAMP_SD_EFFECT.Clear();
		}
		else
		{
            CHAMP_SD_EFFECT = new Dictionary<int, long>();
		}
		if (CHAMP_SD_SOUND != null)
		{
			CHAMP_SD_SOUND.Clear();
		}
		else
		{
            CHAMP_SD_SOUND = new Dictionary<int, long>();
		}
    }
    /// <summary>
    /// Returns 0 when the map is null or lacks the key, so a stored 0 and a missing entry look the
    /// same. The long value is cast to int, which keeps only the low 32 bits of a larger number.
    /// </summary>
    public int GetSoundIndex(int a_Index)
    {
        if (CHAMP_SD_SOUND != null && CHAMP_SD_SOUND.ContainsKey(a_Index) == true)
        {
            return (int)CHAMP_SD_SOUND[a_Index];
        }
        return 0;
    }
    /// <summary>
    /// Follows the same rules as GetSoundIndex, applied to the effect map.
    /// </summary>
    public int GetEffectIndex(int a_Index)
    {
        if (CHAMP_SD_EFFECT != null && CHAMP_SD_EFFECT.ContainsKey(a_Index) == true)
            return (int)CHAMP_SD_EFFECT[a_Index];
        return 0;
    }
}
#endregion

#region offensiveDisposition
public struct offensiveDisposition
{
	//공격형
	private Dictionary<CSBattleObjectMgr.PositionType, Dictionary<long, Vector3>> _OffensiveDisposition;		//대결용 트윈팩토리 포지션 데이터
	public void Init()
	{
        _OffensiveDisposition = new Dictionary<CSBattleObjectMgr.PositionType, Dictionary<long, Vector3>>();
	}
	//트윈 팩토리 포지션 등록
	public void SetOffensiveDispositionInfo(CSBattleObjectMgr.PositionType a_Position, Dictionary<long, Vector3> a_DestPos)
	{
		// The dictionary is created on demand, so a default value works without Init. Because this
		// is a struct, the new dictionary belongs only to the value the call runs on, and copies
		// taken earlier still hold null.
		if (_OffensiveDisposition == null)
		{
            _OffensiveDisposition = new Dictionary<CSBattleObjectMgr.PositionType, Dictionary<long, Vector3>>();
		}
		// The first map registered for a position wins. A later call with the same position is
		// ignored rather than replacing it, so Add never sees a duplicate key.
		if( _OffensiveDisposition != null && _OffensiveDisposition.ContainsKey(a_Position) == false) 
		{
			_OffensiveDisposition.Add( a_Position, a_DestPos);
		}
	}

	//트윈팩토리 포지션 반환
	public Dictionary<long, Vector3> GetOffensiveDispositionInfo( CSBattleObjectMgr.PositionType a_Position)
	{
		// Returns the stored dictionary itself, so changes the caller makes alter the registered
		// data. Null means the position was never registered or Init has not run.
		if (_OffensiveDisposition != null && _OffensiveDisposition.ContainsKey(a_Position) == true)
		{
			return _OffensiveDisposition[a_Position];
		}
		return null;
	}
}

#endregion
