/*
 * Persistent singleton that builds and serves screen positions for battle sprites on four sides.
 * Init runs once and fills four lists: index 0 is the commander spot and indices 1 to 8 are troop
 * offsets. The values are 2D layout values, or rescaled for 3D characters when
 * GlobalVar.BattleCharacterOption is not 1. Before Init, list lookups return null and effect
 * positions are zero vectors.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpritePositionInfoMgr : TSingleton<SpritePositionInfoMgr>
{


	/// <summary>
	/// Nine matches one commander plus eight troop entries per list; GetSpritePositionInfo turns
	/// larger indexes into 0.
	/// </summary>
	public static readonly int MOSBattleObjectCount = 9;
	
	/// <summary>
	/// Commander X per side, stored in the lists as given, without the GetXLength conversion that
	/// GetStartXPos applies.
	/// </summary>
	private const float CMD1_Xpos = 45f;
	
	private const float CMD2_Xpos = 101f;
	
	private const float CMD3_Xpos = 820f;
	
	private const float CMD4_Xpos = 754f;
	
	private bool m_IsInit;
	
	/// <summary>
	/// Divisor from 2D offsets to 3D units, also used as the 3D shift, e.g. 97 / 20 = 4.85.
	/// </summary>
	public readonly float ScaleFor3DHimeCharacter = 20f;
	
	/// <summary>
	/// GetSpritePositionInfo maps Left_1 to this list, Right_4 to m_RightSpritePositionMgr,
	/// RightBuf_3 to m_LeftEnemySpritePositionMgr and LeftBuf_2 to m_RightMyTeamSpritePositionMgr.
	/// </summary>
	private List<SpritePositionInfoMgr.SpritePositionInfo> m_LeftSpritePositionMgr = new List<SpritePositionInfoMgr.SpritePositionInfo>();
	
	private List<SpritePositionInfoMgr.SpritePositionInfo> m_RightSpritePositionMgr = new List<SpritePositionInfoMgr.SpritePositionInfo>();
	
	private List<SpritePositionInfoMgr.SpritePositionInfo> m_LeftEnemySpritePositionMgr = new List<SpritePositionInfoMgr.SpritePositionInfo>();
	
	private List<SpritePositionInfoMgr.SpritePositionInfo> m_RightMyTeamSpritePositionMgr = new List<SpritePositionInfoMgr.SpritePositionInfo>();
	
	/// <summary>
	/// Shared commander Y, returned by GetStartYPos for every side; Init sets it to -6 in 3D mode
	/// before it builds the lists.
	/// </summary>
	private float posY_Cmd = 14f;

	
	/// <summary>
	/// Ordered Left_1, LeftBuf_2, RightBuf_3, then any other type; resolution-adjusted by Init.
	/// </summary>
	private Vector3[] attackEffectPos = new Vector3[4];
	
	private Vector3[] damageEffectPos = new Vector3[4];
	/// <summary>
	/// Position plus a scale fixed at construction. GetSpritePositionInfo returns the stored
	/// instance itself, so setting MosPos changes the manager's entry.
	/// </summary>
	public class SpritePositionInfo
	{
		public Vector3 _mosSpritePostion;
		private float m_scale = 1f;
		public SpritePositionInfo(float x, float y, float z, float scale)
		{
			_mosSpritePostion = new Vector3(x, y, z);
			m_scale = scale;
		}
		public Vector3 MosPos
		{
			get
			{
				return _mosSpritePostion;
			}
			set
			{
				_mosSpritePostion = value;
			}
		}
		public float M_scale
		{
			get
			{
				return m_scale;
			}
		}
	}

	/// <summary>
	/// Destroys this object when another SpritePositionInfoMgr exists; otherwise keeps it across
	/// scene loads.
	/// </summary>
	protected override void Awake()
	{
		if (FindObjectsOfType<SpritePositionInfoMgr>().Length > 1)
		{
			UnityEngine.Object.Destroy(base.gameObject);
			return;
		}
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
	}

	/// <summary>
	/// Left_1, RightBuf_3 and LeftBuf_2 have their own X values; every other type, Right_4
	/// included, gets 1004. Each value is converted through MainScreenController.GetXLength.
	/// </summary>
	public float GetStartXPos(CSBattleObjectMgr.PositionType positionType, int index)
	{
		if (positionType == CSBattleObjectMgr.PositionType.Left_1)
		{
			return GetXLength(-205f);
		}
		if (positionType == CSBattleObjectMgr.PositionType.RightBuf_3)
		{
			return GetXLength(570f);
		}
		if (positionType == CSBattleObjectMgr.PositionType.LeftBuf_2)
		{
			return GetXLength(351f);
		}
		return GetXLength(1004f);
	}

	public float GetStartYPos(CSBattleObjectMgr.PositionType positionType)
	{
		return posY_Cmd;
	}

	public Vector3 GetAttackEffectPos(CSBattleObjectMgr.PositionType positionType)
	{
		if (positionType == CSBattleObjectMgr.PositionType.Left_1)
		{
			return attackEffectPos[0];
		}
		if (positionType == CSBattleObjectMgr.PositionType.LeftBuf_2)
		{
			return attackEffectPos[1];
		}
		if (positionType == CSBattleObjectMgr.PositionType.RightBuf_3)
		{
			return attackEffectPos[2];
		}
		return attackEffectPos[3];
	}

	/// <summary>
	/// Same type-to-index mapping as GetAttackEffectPos.
	/// </summary>
	public Vector3 GetDamageEffectPos(CSBattleObjectMgr.PositionType positionType)
	{
		if (positionType == CSBattleObjectMgr.PositionType.Left_1)
		{
			return damageEffectPos[0];
		}
		if (positionType == CSBattleObjectMgr.PositionType.LeftBuf_2)
		{
			return damageEffectPos[1];
		}
		if (positionType == CSBattleObjectMgr.PositionType.RightBuf_3)
		{
			return damageEffectPos[2];
		}
		return damageEffectPos[3];
	}

	/// <summary>
	/// An index of 9 or more is logged in debug builds and replaced by 0. An unmatched
	/// PositionType, a too-short list, or a call before Init returns null and logs an error.
	/// </summary>
	public SpritePositionInfoMgr.SpritePositionInfo GetSpritePositionInfo(long longindex, CSBattleObjectMgr.PositionType positionType)
	{
		int index = (int)longindex;
		if (index >= SpritePositionInfoMgr.MOSBattleObjectCount)
		{
			if (CSUtils.IsDebug())
			{
				Debug.Log("CriticalError Index Error " + index);
			}
			index = 0;
		}
		SpritePositionInfo spritePositionInfo = null;
		if (positionType == CSBattleObjectMgr.PositionType.Left_1)
		{
			if (m_LeftSpritePositionMgr.Count > index)
			{
				spritePositionInfo = m_LeftSpritePositionMgr[index];
			}
		}
		else if (positionType == CSBattleObjectMgr.PositionType.Right_4)
		{
			if (m_RightSpritePositionMgr.Count > index)
			{
				spritePositionInfo = m_RightSpritePositionMgr[index];
			}
		}
		else if (positionType == CSBattleObjectMgr.PositionType.RightBuf_3)
		{
			if (m_LeftEnemySpritePositionMgr.Count > index)
			{
				spritePositionInfo = m_LeftEnemySpritePositionMgr[index];
			}
		}
		else if (positionType == CSBattleObjectMgr.PositionType.LeftBuf_2 && 
			m_RightMyTeamSpritePositionMgr.Count > index)
		{
			spritePositionInfo = m_RightMyTeamSpritePositionMgr[index];
		}
		if (spritePositionInfo == null)
		{
			Debug.LogError(" PositionInfo is null");
		}
		return spritePositionInfo;
	}

	/// <summary>
	/// E.g. index 2 with cmd_id 105 gives "SPName_105_i2".
	/// </summary>
	public string GetKeyName(long longindex, long cmd_id)
	{
		return "SPName_" + cmd_id.ToString() + "_i" + ((int)longindex).ToString();
	}

	private float GetXLength(float xpos)
	{
		return MainScreenController.GetXLength(xpos);
	}

	/// <summary>
	/// Runs once per manager; later calls return at once. Effect positions go through
	/// MainScreenController.Instance.ResoultionPos.
	/// </summary>
	public void Init()
	{
		if (m_IsInit)
		{
			return;
		}
		m_IsInit = true;
		attackEffectPos[0] = MainScreenController.Instance.ResoultionPos(new Vector3(5f, 40f, 4f));
		attackEffectPos[1] = MainScreenController.Instance.ResoultionPos(new Vector3(114f, 40f, 4f));
		attackEffectPos[2] = MainScreenController.Instance.ResoultionPos(new Vector3(721f, 40f, 4f));
		attackEffectPos[3] = MainScreenController.Instance.ResoultionPos(new Vector3(849f, 40f, 4f));
		damageEffectPos[0] = MainScreenController.Instance.ResoultionPos(new Vector3(29f, 40f, 4f));
		damageEffectPos[1] = MainScreenController.Instance.ResoultionPos(new Vector3(94f, 40f, 4f));
		damageEffectPos[2] = MainScreenController.Instance.ResoultionPos(new Vector3(741f, 40f, 4f));
		damageEffectPos[3] = MainScreenController.Instance.ResoultionPos(new Vector3(829f, 40f, 4f));
		float offsetX = 0.0f;
		float offsetY = 0.0f;
		// Entries 0 to 5 form three rows of two (y -30, -14, 2), with z and scale dropping as y
		// rises; entries 6 and 7 sit further left.
		var troopOffsets = new SpritePositionInfo[10]; 
		troopOffsets[0] = new SpritePositionInfo(-44f + offsetX, -30f + offsetY, 6f, 0.7f);
		troopOffsets[1] = new SpritePositionInfo(-72f + offsetX, -30f + offsetY, 6f, 0.7f);
		troopOffsets[2] = new SpritePositionInfo(-34f + offsetX, -14f + offsetY, 4f, 0.65f);
		troopOffsets[3] = new SpritePositionInfo(-62f + offsetX, -14f + offsetY, 4f, 0.65f);
		troopOffsets[4] = new SpritePositionInfo(-24f + offsetX, 2f + offsetY, 2f, 0.6f);
		troopOffsets[5] = new SpritePositionInfo(-52f + offsetX, 2f + offsetY, 2f, 0.6f);
		troopOffsets[6] = new SpritePositionInfo(-96f + offsetX, -20f + offsetY, 5f, 0.7f);
		troopOffsets[7] = new SpritePositionInfo(-84f + offsetX, -8f + offsetY, 3f, 0.65f);
		float bufferShiftX = 97f;
		float mirrorXSign = -1f;
		float mirrorZSign = 1f;
		// In 3D mode, x is divided by 20, y becomes y / 20 + 1, z becomes (10 - z) / 20, and
		// mirroring flips z instead of x. E.g. offset (-44, -30, 6) becomes (-2.2, -0.5, 0.2).
		if (GlobalVar.BattleCharacterOption != 1)
		{
			bufferShiftX /= ScaleFor3DHimeCharacter;
			mirrorXSign = 1f;
			mirrorZSign = -1f;
			posY_Cmd = -6f;
			for (int i = 0; i < 8; i++)
			{
				troopOffsets[i] = new SpritePositionInfo(troopOffsets[i].MosPos.x / ScaleFor3DHimeCharacter, troopOffsets[i].MosPos.y / ScaleFor3DHimeCharacter + 1f, (10f - troopOffsets[i].MosPos.z) / ScaleFor3DHimeCharacter, troopOffsets[i].M_scale);
			}
		}
		// Index 0 of each list is its commander, at the shared Y with z -1 and scale 1.
		m_LeftSpritePositionMgr.Add(new SpritePositionInfo(CMD1_Xpos, posY_Cmd, -1f, 1f));
		m_RightMyTeamSpritePositionMgr.Add(new SpritePositionInfo(CMD2_Xpos, posY_Cmd, -1f, 1f));
		m_RightSpritePositionMgr.Add(new SpritePositionInfo(CMD3_Xpos, posY_Cmd, -1f, 1f));
		m_LeftEnemySpritePositionMgr.Add(new SpritePositionInfo(CMD4_Xpos, posY_Cmd, -1f, 1f));
		for (int j = 0; j < 8; j++)
		{
			m_LeftSpritePositionMgr.Add(troopOffsets[j]);
			// Uses the same offsets shifted by bufferShiftX, which is 97, or 97 / 20 = 4.85 in 3D.
			m_RightMyTeamSpritePositionMgr.Add(new SpritePositionInfo(bufferShiftX + troopOffsets[j].MosPos.x, troopOffsets[j].MosPos.y, troopOffsets[j].MosPos.z, troopOffsets[j].M_scale));
		}
		// The opposite side mirrors the offsets: in 2D x is negated, so -44 becomes 44, and in 3D
		// z is negated instead. The enemy buffer list mirrors the shifted offsets, so in 2D -44
		// becomes -(97 - 44) = -53.
		for (int k = 0; k < 8; k++)
		{
			m_RightSpritePositionMgr.Add(new SpritePositionInfo(mirrorXSign * troopOffsets[k].MosPos.x, troopOffsets[k].MosPos.y, mirrorZSign * troopOffsets[k].MosPos.z, troopOffsets[k].M_scale));
			m_LeftEnemySpritePositionMgr.Add(new SpritePositionInfo(mirrorXSign * (bufferShiftX + troopOffsets[k].MosPos.x), troopOffsets[k].MosPos.y, mirrorZSign * troopOffsets[k].MosPos.z, troopOffsets[k].M_scale));
		}
	}
}
