/*
 * Keeps a scene-persistent cache of guild-battle castles keyed by castle TID, created or fetched
 * through SetGuildBattleCastle. Lookups chain from castle to silver slot or member and return
 * null, 0 or an empty list whenever a level is missing. OnReset clears every castle and the map,
 * while the other reset methods forward a partial reset to each castle and keep the entries. It
 * also holds the selected castle TID and resource type, and derives checks such as whether the
 * local player's guild owns the selected castle or whether a user already owns a silver slot in
 * their guild's castle.
 */
using System.Collections.Generic;
using LanvoTra;
using LanvoTra.PlayerData;

public class CSGuildBattleCastleManager : TSingleton<CSGuildBattleCastleManager>
{
	//2. 활용변수
	long m_SelectCastleTID;
	/// <summary>
	/// A selected castle TID of 0 means none selected, which IsActiveSilverState treats as
	/// inactive; OnReset zeroes the TID but leaves the resource type unchanged.
	/// </summary>
	long m_SelectResourceType;

	//3. 참조변수
	Dictionary<long, CSGuildBattleCastle> m_DicCastle = new Dictionary<long, CSGuildBattleCastle>();

	public CSGuildBattleCastleManager() { }

	protected override void Awake()
	{
		// When a second instance wakes, it finds more than one manager and destroys its own
		// object, so only the first survives scene loads.
		CSGuildBattleCastleManager[] guildBattleCastleManagerList = FindObjectsOfType<CSGuildBattleCastleManager>();
		if (guildBattleCastleManagerList.Length > 1)
			Destroy(gameObject);
		else
			DontDestroyOnLoad(gameObject);
	}

	public long SelectCastleTID
	{
		get { return m_SelectCastleTID; }
		set { m_SelectCastleTID = value; }
	}

	public long SelectResourceType
	{
		get { return m_SelectResourceType; }
		set { m_SelectResourceType = value; }
	}

	public void OnReset()
	{
		if (m_DicCastle != null)
		{
			// Each castle clears its own data before the map drops it.
			Dictionary<long, CSGuildBattleCastle>.Enumerator iter = m_DicCastle.GetEnumerator();
			while (iter.MoveNext())
			{
				iter.Current.Value.Clear();
			}
			m_DicCastle.Clear();
		}

		m_SelectCastleTID = 0L;
	}

	public void OnResetGuild()
	{
		// Unlike OnReset, this and the next two resets keep every castle entry and only ask each
		// one to reset one kind of data.
		Dictionary<long, CSGuildBattleCastle>.Enumerator iter = m_DicCastle.GetEnumerator();
		while (iter.MoveNext())
		{
			iter.Current.Value.OnResetGuild();
		}
	}

	public void OnResetMember()
	{
		Dictionary<long, CSGuildBattleCastle>.Enumerator iter = m_DicCastle.GetEnumerator();
		while (iter.MoveNext())
		{
			iter.Current.Value.OnResetMember();
		}
	}

	public void OnResetStamp()
	{
		Dictionary<long, CSGuildBattleCastle>.Enumerator iter = m_DicCastle.GetEnumerator();
		while (iter.MoveNext())
		{
			iter.Current.Value.OnResetStamp();
		}
	}

	public CSGuildBattleCastle SetGuildBattleCastle(long a_Key, out bool a_IsNew)
	{
		CSGuildBattleCastle ret = null;

		// a_IsNew tells the caller whether an empty castle was just created for this key or an
		// existing one is returned.
		a_IsNew = !m_DicCastle.ContainsKey(a_Key);
		if (a_IsNew == true)
		{
			ret = new CSGuildBattleCastle();
			m_DicCastle.Add(a_Key, ret);
		}
		else
		{
			ret = m_DicCastle[a_Key];
		}

		return ret;
	}

	public CSGuildBattleCastle GetGuildBattleCastle(long a_Key)
	{
		CSGuildBattleCastle ret = null;

		if (m_DicCastle.ContainsKey(a_Key) == true)
			ret = m_DicCastle[a_Key];

		return ret;
	}

	public CSGuildBattleCastleSilver GetGuildBattleCastleSilver(long a_Key, long a_SubKey)
	{
		CSGuildBattleCastleSilver ret = null;

		// Returns null when either the castle or its sub-entry is missing.
		CSGuildBattleCastle a_Castle = GetGuildBattleCastle(a_Key);
		if (a_Castle != null)
			ret = a_Castle.GetGuildBattleCastleSilver(a_SubKey);

		return ret;
	}

	public CSGuildBattleMember GetGuildBattleMember(long a_Key, long a_SubKey)
	{
		CSGuildBattleMember ret = null;

		CSGuildBattleCastle a_Castle = GetGuildBattleCastle(a_Key);
		if (a_Castle != null)
			ret = a_Castle.GetGuildBattleMember(a_SubKey);

		return ret;
	}

	public List<long> GetGuildBattleCastleTIDList()
	{
		List<long> ret = new List<long>();

		if (m_DicCastle != null)
		{
			Dictionary<long, CSGuildBattleCastle>.Enumerator iter = m_DicCastle.GetEnumerator();
			while (iter.MoveNext())
			{
				long key = iter.Current.Key;
				ret.Add(iter.Current.Key);
			}
		}

		return ret;
	}

	public List<long> GetGuildBattleCastleSilverTIDList(long a_Key)
	{
		List<long> ret = new List<long>();

		CSGuildBattleCastle a_Castle = GetGuildBattleCastle(a_Key);
		if (a_Castle != null)
			ret = a_Castle.GetGuildBattleCastleSilverTIDList();

		return ret;
	}

	public bool IsActiveBattleState()
	{
		bool ret = false;

		long eventState;
		// Returns true exactly when GlobalInfo holds var 12202 and its value is 1 or 2.
		if (GlobalInfo.Instance.GetData(12202L, out eventState) == true)
		{
			if (eventState == 1L || eventState == 2L)
			{
				long catapultNum = 3;
				if (catapultNum > 0L)
				{
					bool isRunning = true;
					if (isRunning == true)
						ret = true;
				}
			}
		}

		return ret;
	}

	public bool IsActiveSilverState()
	{
		bool ret = false;

		// Checks the currently selected castle: true only if it is cached, the player has a guild
		// above 0, the player's guild member record exists and is not pending, and the castle's
		// owner guild UID equals the player's guild.
		long castleTID = TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID;
		if (castleTID > 0L)
		{
			CSGuildBattleCastle castle = TSingleton<CSGuildBattleCastleManager>.Instance.GetGuildBattleCastle(castleTID);
			if (castle != null)
			{
				long myGuildUID = GuildManager.Instance.GetMyGuildID();
				if (myGuildUID <= 0L)
				{
					ret = false;
				}
				else
				{
					long myAID = CSPlayer.Instance.GetMyAID();
					GuildMember guildMember = GuildManager.Instance.Find_GuildMember(myGuildUID, myAID);

					if (guildMember != null)
					{
						//보류 길드가 아님
						bool isPending = guildMember.IsPending();

						long castleOwnerGuildUID;
						if (isPending == false && castle.GetData(CSEnumVar.FIN_CASTLE_OWNER_GUILDUID, out castleOwnerGuildUID) == true)
						{
							//성을 점령한 길드원
							if (myGuildUID == castleOwnerGuildUID)
							{
								ret = true;
							}
						}
					}
				}
			}
		}

		return ret;
	}

	public List<long> GetGainStampGuildUIDList(long a_CastleTID)
	{
		List<long> ret = new List<long>();

		if (a_CastleTID > 0L)
		{
			CSGuildBattleCastle castle = GetGuildBattleCastle(a_CastleTID);
			if (castle != null)
			{
				ret = castle.GetGainStampGuildUIDList();
			}
		}

		return ret;
	}

	public long GetGuildGainStampCount(long a_CastleTID, long a_GuildUID)
	{
		long ret = 0L;

		if (a_CastleTID > 0L)
		{
			CSGuildBattleCastle castle = GetGuildBattleCastle(a_CastleTID);
			if (castle != null)
			{
				ret = castle.GetGuildGainStampCount(a_GuildUID);
			}
		}

		return ret;
	}

	public long GetEnumVar_FIN_CASTLE_OWNER_GUILDUID(long a_CastleTID)
	{
		long ret = 0L;

		CSGuildBattleCastle a_Guildcastle = GetGuildBattleCastle(a_CastleTID);
		if (a_Guildcastle != null)
			a_Guildcastle.GetData(CSEnumVar.FIN_CASTLE_OWNER_GUILDUID, out ret);

		return ret;
	}

	public long GetMyGuildCastleTID(long a_GuildID)
	{
		long ret = 0L;

		if (a_GuildID > 0L)
		{
			// Returns var 12252 of the first castle in enumeration order owned by the guild, or 0
			// when none is owned or the guild ID is 0 or below.
			foreach (CSGuildBattleCastle guildBattleCastle in m_DicCastle.Values)
			{
				long castleOwnerGuildUID = guildBattleCastle.GetVarValue(CSEnumVar.FIN_CASTLE_OWNER_GUILDUID);
				if (a_GuildID == castleOwnerGuildUID)
				{
					ret = guildBattleCastle.GetVarValue(12252L);
					break;
				}
			}
		}

		return ret;
	}

	public bool IsCastleAvailableMine(long userID, CSEnum.Castle.RESOURCE type)
	{
		bool rst = true;

		long myGuildUID = CSPlayer.Instance.Get_GuildID(userID);
		long myGuildCastleTID = GetMyGuildCastleTID(myGuildUID);

		// A user whose guild owns no castle is never available.
		if (myGuildCastleTID > 0)
		{
			// Checks silver slots 1–30 in three blocks of ten, offset by 1000 for GOLD and 2000
			// for IRON; for GOLD at i = 3 the slots are 1003, 1013 and 1023. Finding the user as
			// owner of any slot makes the result false.
			for (int i = 1; i <= 10; i++)
			{
				long index1 = i;
				long index2 = 10 + i;
				long index3 = 20 + i;

				if (type == CSEnum.Castle.RESOURCE.GOLD)
				{
					index1 += 1000L;
					index2 += 1000L;
					index3 += 1000L;
				}
				else if (type == CSEnum.Castle.RESOURCE.IRON)
				{
					index1 += 2000L;
					index2 += 2000L;
					index3 += 2000L;
				}

				if (GetEnumVar_FIN_CASTLE_SILVER_OWNER_AID(myGuildCastleTID, index1) == userID)
				{
					rst = false;
					break;
				}

				else if (GetEnumVar_FIN_CASTLE_SILVER_OWNER_AID(myGuildCastleTID, index2) == userID)
				{
					rst = false;
					break;
				}

				else if (GetEnumVar_FIN_CASTLE_SILVER_OWNER_AID(myGuildCastleTID, index3) == userID)
				{
					rst = false;
					break;
				}
			}
		}
		else
		{
			rst = false;
		}

		return rst;
	}

	public long GetEnumVar_FIN_CASTLE_START_TIME(long a_CastleTID)
	{
		long ret = 0L;

		CSGuildBattleCastle a_Guildcastle = GetGuildBattleCastle(a_CastleTID);
		if (a_Guildcastle != null)
			a_Guildcastle.GetData(CSEnumVar.FIN_CASTLE_START_TIME, out ret);

		return ret;
	}

	public long GetEnumVar_FIN_CASTLE_SILVER_OWNER_AID(long a_CastleTID, long a_SilverIndex)
	{
		long ret = 0L;

		// A missing castle or silver slot leaves the result at 0.
		CSGuildBattleCastleSilver castleSilver = GetGuildBattleCastleSilver(a_CastleTID, a_SilverIndex);
		if (castleSilver != null)
			castleSilver.GetData(CSEnumVar.FIN_CASTLE_SILVER_OWNER_AID, out ret);

		return ret;
	}

	public long GetEnumVar_FIN_CASTLE_SILVER_START_TIME(long a_CastleTID, long a_SilverIndex)
	{
		long ret = 0L;

		CSGuildBattleCastleSilver castleSilver = GetGuildBattleCastleSilver(a_CastleTID, a_SilverIndex);
		if (castleSilver != null)
			castleSilver.GetData(CSEnumVar.FIN_CASTLE_SILVER_START_TIME, out ret);

		return ret;
	}

	public long GetEnum_FIN_CASTLEWAR_GMEMBERINFO_LOSECOUNT(long a_CastleTID, long a_MemberAID)
	{
		long ret = 0L;

		// Reads the member's lose count for this castle, giving 0 when the castle or member is not
		// cached.
		CSGuildBattleMember castleMember = TSingleton<CSGuildBattleCastleManager>.Instance.GetGuildBattleMember(a_CastleTID, a_MemberAID);
		if (castleMember != null)
			castleMember.GetData(CSEnumVar.FIN_CASTLEWAR_GMEMBERINFO_LOSECOUNT, out ret);

		return ret;
	}
}
