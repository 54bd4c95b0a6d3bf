/*
 * Keeps a client-side cache of guilds in a lazily created singleton, keyed by guild ID, and fills
 * it from server packets while also holding the paging, recommendation-list, agit, private-dungeon
 * and guild-war state that the guild screens read. Request methods write their arguments into a
 * fresh fixed-size byte array through COutputBuffer and hand it to
 * CSGameConnector.SendSerialPacket. The matching OnReceive handlers decode replies with
 * CInputBuffer, create or update Guild entries through Add_Guild and then refresh or open UI
 * panels through UIPrefabManager. Several flows need their calls in order: list paging sets
 * CurGuildPage before Request_GuildList, and apply or withdraw requests block input that their
 * receive handlers unblock. Guild-war state changes are kept as snapshots in a queue that callers
 * drain one at a time, and OnReset empties the guild cache and both ID lists.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DralaTec;
using UnityEngine;

namespace LanvoTra.PlayerData
{
	/// <summary>
	/// Single shared store for guild data and guild networking on the client; every caller reaches
	/// it through Instance, and the receive handlers write into the same dictionary that the query
	/// methods read.
	/// </summary>
	public class GuildManager
	{
		/// <summary>
		/// Creates the manager on first access and returns that same object on every later access,
		/// so the cache and all paging state live for the whole session unless OnReset clears them.
		/// </summary>
		public static GuildManager Instance
		{
			get
			{
				if (GuildManager._instance == null)
				{
					GuildManager._instance = new GuildManager();
				}
				return GuildManager._instance;
			}
		}

		/// <summary>
		/// Returns the cached guild's name only when the selector string is exactly "GUILD_NAME"
		/// and the guild is in the cache; any other selector or an uncached guild yields "Non".
		/// </summary>
		public string GetGuildName(string var, long guildID)
		{
			if (var == "GUILD_NAME")
			{
				Guild guild = Find_Guild(guildID);
				if (guild != null)
				{
					return guild.Name;
				}
			}
			return "Non";
		}

		/// <summary>
		/// Unlike the selector overload, a guild that is not cached gives an empty string rather
		/// than "Non".
		/// </summary>
		public string GetGuildName(long guildID)
		{
			string result = string.Empty;
			Guild guild = Find_Guild(guildID);
			if (guild != null)
			{
				result = guild.Name;
			}
			return result;
		}

		/// <summary>
		/// The setter clamps into the range 1 to TotalGuildPage: with 5 total pages, setting 9
		/// stores 5 and setting 0 stores 1. If the total is 0, Min gives the requested value or
		/// lower and Max then lifts it back to 1.
		/// </summary>
		public long CurGuildPage
		{
			get
			{
				return this._curGuildPage;
			}
			set
			{
				// The upper clamp is applied first so that the lower bound of 1 has the final say
				// even when the total page count is below 1.
				this._curGuildPage = Math.Min(value, this._totalGuildPage);
				this._curGuildPage = Math.Max(1L, this._curGuildPage);
			}
		}

		public long TotalGuildPage
		{
			get
			{
				return this._totalGuildPage;
			}
		}

		/// <summary>
		/// Stores both values as given, with none of the clamping the CurGuildPage setter applies;
		/// OnReceive_GuildList_Complete calls it with the page numbers the server reported.
		/// </summary>
		public void Set_GuildPage(long totalPage, long curPage)
		{
			this._totalGuildPage = totalPage;
			this._curGuildPage = curPage;
		}

		/// <summary>
		/// Moves the current page forward by one when more pages remain and reports whether it did,
		/// the same rule MoveNextPage uses; the caller then sends Request_GuildList for the new
		/// page.
		/// </summary>
		public bool Check_Reqeust_Page()
		{
			if (this._curGuildPage < this._totalGuildPage)
			{
				this._curGuildPage += 1L;
				return true;
			}
			return false;
		}

		public bool MoveNextPage()
		{
			if (this._curGuildPage < this._totalGuildPage)
			{
				this._curGuildPage += 1L;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Never goes below page 1; on page 1 it returns false and leaves the page unchanged.
		/// </summary>
		public bool MovePrevPage()
		{
			if (this._curGuildPage > 1L)
			{
				this._curGuildPage -= 1L;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns the live list, not a copy, so callers see entries as OnReceive_GuildList adds
		/// them and any change they make alters the manager's list.
		/// </summary>
		public List<long> GetList_Guild()
		{
			return this.m_List_Guild;
		}

		public List<long> GetList_Guild_Recommand()
		{
			return this.m_List_Guild_Recommand;
		}

		/// <summary>
		/// Skips IDs already present, so a guild sent twice in the same or a later page response
		/// appears only once; Contains scans the whole list each time.
		/// </summary>
		public void AddList_Guild(long guildID)
		{
			if (!this.m_List_Guild.Contains(guildID))
			{
				this.m_List_Guild.Add(guildID);
			}
		}

		/// <summary>
		/// Same duplicate rule as AddList_Guild, applied to the recommendation list.
		/// </summary>
		public void AddList_Guild_Recommand(long guildID)
		{
			if (!this.m_List_Guild_Recommand.Contains(guildID))
			{
				this.m_List_Guild_Recommand.Add(guildID);
			}
		}

		/// <summary>
		/// Returns paging to one page of one and empties the page list; ResetGuildList below
		/// empties the list but keeps the page numbers.
		/// </summary>
		public void ResetList_Guild()
		{
			this._totalGuildPage = 1L;
			this._curGuildPage = 1L;
			this.m_List_Guild.Clear();
		}

		public void ResetGuildList()
		{
			this.m_List_Guild.Clear();
		}

		public void ResetList_Guild_Recommand()
		{
			this.m_List_Guild_Recommand.Clear();
		}

		/// <summary>
		/// Write-only flag read by OnReceive_GuildList_Complete to decide whether the guild list
		/// reply should also open the g1_28 panel; nothing in this class clears it.
		/// </summary>
		public bool IsRequest_GuildAgit
		{
			set
			{
				this._isRequest_GuildAgit = value;
			}
		}

		/// <summary>
		/// Returns the existing entry when the ID is cached and otherwise creates an empty Guild
		/// and stores it, so receive handlers can update a guild they have never seen; IsNew tells
		/// which case happened.
		/// </summary>
		public Guild Add_Guild(long guildID, out bool IsNew)
		{
			if (this.m_GuildH.ContainsKey(guildID))
			{
				IsNew = false;
				return this.m_GuildH[guildID];
			}
			Guild guild = new Guild();
			this.m_GuildH.Add(guildID, guild);
			IsNew = true;
			return guild;
		}

		/// <summary>
		/// Returns true only when an entry was actually removed; OnReceive_Guild_Deleted relies on
		/// this result before reacting.
		/// </summary>
		public bool Delete_Guild(long GuildID)
		{
			if (this.m_GuildH.ContainsKey(GuildID))
			{
				this.m_GuildH.Remove(GuildID);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Each cached Guild is told to Reset before the dictionary is cleared, so any state those
		/// objects hold is released, then both ID lists and the paging counters go back to their
		/// start values.
		/// </summary>
		public void OnReset()
		{
			Dictionary<long, Guild>.Enumerator enumerator = this.m_GuildH.GetEnumerator();
			while (enumerator.MoveNext())
			{
				enumerator.Current.Value.Reset();
			}
			this.m_GuildH.Clear();
			this.ResetList_Guild();
			this.ResetList_Guild_Recommand();
			if (CSUtils.IsDebug())
			{
				Debug.LogError("Reset : GuildManager");
			}
		}

		/// <summary>
		/// Returns null for any ID not in the cache, including 0 and negative IDs, which never get
		/// entries unless a packet carries them.
		/// </summary>
		public Guild Find_Guild(long guildID)
		{
			if (this.m_GuildH.ContainsKey(guildID))
			{
				return this.m_GuildH[guildID];
			}
			return null;
		}

		/// <summary>
		/// Looks up the member's guild ID from player info; -1 (no player info) or 0 both fail the
		/// positive check and return null without touching the cache.
		/// </summary>
		public Guild GetGuildByAID(long MemberAID)
		{
			long guildID = this.GetGuildID(MemberAID);
			if (guildID > 0L)
			{
				return this.Find_Guild(guildID);
			}
			return null;
		}

		/// <summary>
		/// Both IDs must be positive; otherwise, or when the guild or member is not cached, the
		/// result is null.
		/// </summary>
		public GuildMember Find_GuildMember(long guildID, long memberAID)
		{
			if (guildID > 0L && memberAID > 0L)
			{
				Guild guild = this.Find_Guild(guildID);
				if (guild != null)
				{
					GuildMember guildMember = guild.Find_Member(memberAID);
					if (guildMember != null)
					{
						return guildMember;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Reads key 18005, the same key OnReceive_GuildInfo and OnReceiveGuildList fill from the
		/// field they decode as masterAID; -1 is returned when the guild is not cached, and GetData
		/// decides what ends up in result when the key is missing.
		/// </summary>
		public long GetGuildMasterAID(long GuildID)
		{
			long result = -1L;
			Guild guild = this.Find_Guild(GuildID);
			if (guild != null)
			{
				guild.GetData(18005L, out result);
			}
			return result;
		}

		/// <summary>
		/// Returns -1 when CSPlayer has no info for the AID; otherwise the value of player data key
		/// 10018, which may be 0 for a player with no guild.
		/// </summary>
		public long GetGuildID(long AID)
		{
			long result = -1L;
			PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(AID);
			if (playerInfo != null)
			{
				result = playerInfo.GetPlayerData(0L, 10018L);
			}
			return result;
		}

		/// <summary>
		/// Goes through player info for the local AID; the skill and board methods further down use
		/// CSPlayer.Get_GuildID_Me instead.
		/// </summary>
		public long GetMyGuildID()
		{
			return this.GetGuildID(CSPlayer.Instance.GetMyAID());
		}

		public Guild GetMyGuild()
		{
			long myGuildID = this.GetMyGuildID();
			return this.Find_Guild(myGuildID);
		}

		/// <summary>
		/// A member counts as joined only when cached and not pending, so a pending application
		/// gives false.
		/// </summary>
		public bool IsGuildJoin(long guildID, long userAID)
		{
			GuildMember guildMember = this.Find_GuildMember(guildID, userAID);
			return guildMember != null && !guildMember.IsPending();
		}

		/// <summary>
		/// For a positive shape, reads the image path from the GuildFlag CSV column and keeps only
		/// the part after the last slash, so "UI/Flag/flag_03" becomes "flag_03"; a path without a
		/// slash is returned whole. Shapes of 0 or below return the prefix "GUILD_" unchanged.
		/// </summary>
		public string GetPath_TempGuildFlag(long flagShape)
		{
			string flagPath = "GUILD_";
			if (flagShape > 0L)
			{
				flagPath = CSVDataParser.Instance.GetCSVData("GuildFlag", "GFG_IMG_PATH", flagShape);
				int slashIndex = flagPath.LastIndexOf('/');
				if (slashIndex >= 0)
				{
					flagPath = flagPath.Substring(slashIndex + 1);
				}
			}
			return flagPath;
		}

		/// <summary>
		/// A guild is recent while the current local time is not later than its time value under
		/// key 18027 plus TIME_DAY_RECENTLY_GUILD days; with a 7-day window and a value converting
		/// to the 1st, it is recent up to and including the same clock time on the 8th. Uncached
		/// guilds are never recent.
		/// </summary>
		public bool IsRecentlyGuid(long guildID)
		{
			Guild guild = this.Find_Guild(guildID);
			if (guild != null)
			{
				long createTime = guild.GetVarValue(18027L);
				DateTime recentUntil = CSUtils.GetConvertedDateTimeFromLong((long)createTime).AddDays((double)CSReadOnly.TIME_DAY_RECENTLY_GUILD);
				TimeSpan timeSpan = DateTime.Now.Subtract(recentUntil);
				// Zero or negative means now has not passed the end of the window, so the exact
				// boundary instant still counts as recent.
				if (timeSpan.CompareTo(TimeSpan.Zero) <= 0)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Maps the value under key 18025 to a localized label by bands: below 10 gives
		/// GuildManager__5, 10 to 29 gives GuildManager__1, 30 to 49 gives GuildManager__3 and 50
		/// or more gives GuildManager__4. For example 35 yields GuildManager__3, and an uncached
		/// guild gets the same label as a value below 10.
		/// </summary>
		public string GetString_ActivePoint(long guildID)
		{
			Guild guild = this.Find_Guild(guildID);
			if (guild != null)
			{
				long activePoint = guild.GetVarValue(18025L);
				if (activePoint < 10L)
				{
					return CSUtils.GetLocalString("GuildManager__5");
				}
				if (activePoint >= 10L && activePoint < 30L)
				{
					return CSUtils.GetLocalString("GuildManager__1");
				}
				if (activePoint >= 30L && activePoint < 30L)
				{
					return CSUtils.GetLocalString("GuildManager__2");
				}
				if (activePoint >= 30L && activePoint < 50L)
				{
					return CSUtils.GetLocalString("GuildManager__3");
				}
				return CSUtils.GetLocalString("GuildManager__4");
			}
			return CSUtils.GetLocalString("GuildManager__5");
		}

		/// <summary>
		/// Capacity is 14 plus the value under key 18003, capped at 30: a value of 10 gives 24, and
		/// 20 gives 34, which is cut to 30. An uncached guild reports 0.
		/// </summary>
		public long GetMaxMemberCount(long guildID)
		{
			long maxCount = 0L;
			Guild guild = this.Find_Guild(guildID);
			if (guild != null)
			{
				long varValue = guild.GetVarValue(18003L);
				maxCount = Math.Min(30L, 14L + varValue);
			}
			return maxCount;
		}

		public long GetMemberCount(long guildID)
		{
			long count = 0L;
			Guild guild = this.Find_Guild(guildID);
			if (guild != null)
			{
				count = guild.GetMemberCount();
			}
			return count;
		}

		/// <summary>
		/// Returns 0 for an uncached guild, so callers cannot tell that case apart from a guild
		/// with no members in the duty.
		/// </summary>
		public long GetCount_Duty(long guildID, long duty)
		{
			Guild guild = this.Find_Guild(guildID);
			if (guild != null)
			{
				return guild.GetCount_Duty(duty);
			}
			return 0L;
		}

		/// <summary>
		/// Returns null, not an empty list, when the guild is not cached, so callers must check
		/// before iterating.
		/// </summary>
		public List<long> GetMemberList_Duty(long guildID, long duty)
		{
			Guild guild = this.Find_Guild(guildID);
			if (guild != null)
			{
				return guild.GetMemberList_Duty(duty);
			}
			return null;
		}

		/// <summary>
		/// Falls back to GlobalVar.NonSelectedValue when the guild is not cached, the same sentinel
		/// GetGWarMemberRank uses.
		/// </summary>
		public long GetContributeRank(long guildID, long userAID)
		{
			Guild guild = this.Find_Guild(guildID);
			if (guild != null)
			{
				return guild.GetInMemberContributeRank(userAID);
			}
			return GlobalVar.NonSelectedValue;
		}

		/// <summary>
		/// Clears the once-only guard so that the next OnRequestGuildInfo sends the request again.
		/// </summary>
		public void OnResetGuildInfo()
		{
			this.m_FristFuncCall = false;
		}

		/// <summary>
		/// Sends Request_MyGuildInfo at most once between calls to OnResetGuildInfo; later calls do
		/// nothing while the guard is set.
		/// </summary>
		public void OnRequestGuildInfo()
		{
			if (!this.m_FristFuncCall)
			{
				GuildManager.Instance.Request_MyGuildInfo();
				this.m_FristFuncCall = true;
			}
		}

		/// <summary>
		/// True as soon as one building in the local player's guild has no matching active buff on
		/// the player, checked in list order with an early exit; false when the guild is not cached
		/// or has no buildings.
		/// </summary>
		public bool IsNotUsedGuildSkills()
		{
			bool result = false;
			long guildID = CSPlayer.Instance.Get_GuildID_Me();
			Guild guild = GuildManager.Instance.Find_Guild(guildID);
			if (guild != null)
			{
				List<long> buildingList = guild.GetBuildingList();
				for (int i = 0; i < buildingList.Count; i++)
				{
					if (!this.IsUsingGuildSkill(buildingList[i]))
					{
						result = true;
						break;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// True as soon as one building passes IsUsableGuildSkill; the building IDs are passed as
		/// the GuildSkill CSV keys.
		/// </summary>
		public bool IsUsableGuildSkills()
		{
			bool result = false;
			long guildID = CSPlayer.Instance.Get_GuildID_Me();
			Guild guild = GuildManager.Instance.Find_Guild(guildID);
			if (guild != null)
			{
				List<long> buildingList = guild.GetBuildingList();
				for (int i = 0; i < buildingList.Count; i++)
				{
					if (this.IsUsableGuildSkill(buildingList[i]))
					{
						result = true;
						break;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Builds a new list each call holding every building of the local guild that passes
		/// IsUsableGuildSkill, in building-list order; it is empty when the guild is not cached.
		/// </summary>
		public List<long> GetListUsableGuildSkill()
		{
			List<long> usableSkills = new List<long>();
			long guildID = CSPlayer.Instance.Get_GuildID_Me();
			Guild guild = GuildManager.Instance.Find_Guild(guildID);
			if (guild != null)
			{
				List<long> buildingList = guild.GetBuildingList();
				for (int i = 0; i < buildingList.Count; i++)
				{
					if (this.IsUsableGuildSkill(buildingList[i]))
					{
						usableSkills.Add(buildingList[i]);
					}
				}
			}
			return usableSkills;
		}

		/// <summary>
		/// Looks up the buff ID in the GLDSKL_PBUF column of the GuildSkill CSV for this key and
		/// reports whether the local player currently has that buff; keys of 0 or below are false
		/// without any lookup.
		/// </summary>
		public bool IsUsingGuildSkill(long keyValue)
		{
			bool result = false;
			if (keyValue > 0L)
			{
				long bufID = CSVDataParser.Instance.GetCSVIntData("GuildSkill", "GLDSKL_PBUF", keyValue);
				PlayerBuf myPlayerBuf = CSPlayer.Instance.GetMyPlayerBuf(bufID);
				if (myPlayerBuf != null)
				{
					result = true;
				}
			}
			return result;
		}

		/// <summary>
		/// Compares the required amount from the GLDSKL_REQ_PRES column with value 11 of item 71026
		/// from the player's nation; with no such item the current amount stays 0, so only skills
		/// that require 0 or less pass. Equal amounts pass, e.g. 500 needed with 500 held.
		/// </summary>
		public bool IsUsableGuildSkill(long guildSkillID)
		{
			bool result = false;
			long requiredPoint = CSVDataParser.Instance.GetCSVIntData("GuildSkill", "GLDSKL_REQ_PRES", guildSkillID);
			long currentPoint = 0L;
			ItemComponent item = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetItemByID(71026L);
			if (item != null)
			{
				currentPoint = item.GetVarValue(11L);
			}
			if (currentPoint >= requiredPoint)
			{
				result = true;
			}
			return result;
		}

		public long CurCastleAgitID
		{
			get
			{
				return this._curCastleAgitID;
			}
			set
			{
				this._curCastleAgitID = value;
			}
		}

		public long CurAgitID
		{
			get
			{
				return this._curAgitID;
			}
			set
			{
				this._curAgitID = value;
			}
		}

		public long CurChaosGuildID
		{
			get
			{
				return this._curChaosGuildID;
			}
			set
			{
				this._curChaosGuildID = value;
			}
		}

		/// <summary>
		/// Auto-property with no logic of its own; it is only set and read by callers outside this
		/// class.
		/// </summary>
		public long ChaosUserID
		{
			get;

			set;
		}

		public long CurChaosMapIndex
		{
			get
			{
				return this._curChaosMapIndex;
			}
			set
			{
				this._curChaosMapIndex = value;
			}
		}

		/// <summary>
		/// Returns -1 when the member cannot be resolved, either because GetGuildID gave no
		/// positive guild ID or the member is not cached; otherwise the value under member key
		/// 18103, the same key IsEditableGwar casts to GuildDuty.
		/// </summary>
		public long GetDutyID(long MemberID)
		{
			long result = -1L;
			long guildID = this.GetGuildID(MemberID);
			GuildMember guildMember = Instance.Find_GuildMember(guildID, MemberID);
			if (guildMember != null)
			{
				guildMember.GetData(18103L, out result);
				return result;
			}
			return result;
		}

		/// <summary>
		/// Resolves the member's guild through player info, then asks that guild for the member's
		/// war rank; NonSelectedValue when the guild cannot be found.
		/// </summary>
		public long GetGWarMemberRank(long userAID)
		{
			Guild guildByAID = this.GetGuildByAID(userAID);
			if (guildByAID != null)
			{
				return guildByAID.GetGWarRank(userAID);
			}
			return GlobalVar.NonSelectedValue;
		}

		/// <summary>
		/// Returns an empty list when global key 12010 equals 1. Otherwise collects cached guilds
		/// that have members and a league value from 1 to 3, sorts them by league as first key and
		/// rank as second, and returns only their guild IDs in sorted order.
		/// </summary>
		public List<long> GetGWarRankList()
		{
			List<long> rankList = new List<long>();
			long num;
			GlobalInfo.Instance.GetData(12010L, out num);
			if (num == 1L)
			{
				return rankList;
			}
			StructSort structSort = new StructSort();
			foreach (long guildID in this.m_GuildH.Keys)
			{
				Guild guild = this.m_GuildH[guildID];
				if (guild.GetMemberCount() > 0L)
				{
					long league = guild.GetVarValue(18021L);
					if (league > 0L && league < 4L)
					{
						long guildRank = guild.GetVarValue(18022L);
						// The guild ID is the value carried through the sort; league goes in the
						// first sort key and the 18022 rank in the second.
						structSort.AddData(guildID, league, guildRank, 0L);
					}
				}
			}
			structSort.Sort(true, true, true);
			for (int i = 0; i < structSort.GetSize(); i++)
			{
				LongSortingData longSortingData = default(LongSortingData);
				structSort.GetData(i, ref longSortingData);
				rankList.Add(longSortingData.KeyValue);
			}
			// Clears the sorter's data once the IDs have been copied out; the returned list does
			// not depend on it.
			structSort.Reset();
			return rankList;
		}

		/// <summary>
		/// Only league-1 guilds with members take part, sorted by their 18022 rank; the loop runs
		/// over every entry, so if several guilds share the requested rank the last one in sorted
		/// order wins, and 0 means no match.
		/// </summary>
		public long GetGuilDIdByGWarRank(long rank)
		{
			long result = 0L;
			StructSort structSort = new StructSort();
			foreach (long guildID in this.m_GuildH.Keys)
			{
				Guild guild = this.m_GuildH[guildID];
				if (guild.GetMemberCount() > 0L)
				{
					long league = guild.GetVarValue(18021L);
					if (league == 1L)
					{
						long guildRank = guild.GetVarValue(18022L);
						structSort.AddData(guildID, guildRank, 0L, 0L);
					}
				}
			}
			structSort.Sort(true, true, true);
			for (int i = 0; i < structSort.GetSize(); i++)
			{
				LongSortingData longSortingData = default(LongSortingData);
				structSort.GetData(i, ref longSortingData);
				if (longSortingData.Key1 == rank)
				{
					result = longSortingData.KeyValue;
				}
			}
			structSort.Reset();
			return result;
		}

		/// <summary>
		/// Number of state snapshots queued by OnReceiveGWarState and not yet taken by
		/// GetGwarStateInfoInHead.
		/// </summary>
		public int GetGwarStateInfoCount()
		{
			return this.m_GwarStateInfoQueue.Count;
		}

		/// <summary>
		/// Removes and returns the oldest snapshot, so each state change is handed out once;
		/// returns null when the queue is empty.
		/// </summary>
		public GuildManager.GWarStateInfo GetGwarStateInfoInHead()
		{
			GuildManager.GWarStateInfo result = null;
			if (this.m_GwarStateInfoQueue.Count > 0)
			{
				result = this.m_GwarStateInfoQueue.Dequeue();
			}
			return result;
		}

		public int GetGWarInfoCount()
		{
			return this.m_CurrGWarInfoList.Count;
		}

		/// <summary>
		/// Indexes the current war info list directly; an index outside 0 to GetGWarInfoCount minus
		/// 1 makes List throw ArgumentOutOfRangeException.
		/// </summary>
		public GuildManager.GWarInfo GetGWarInfoInList(int index)
		{
			return this.m_CurrGWarInfoList[index];
		}

		public DateTime GWarDunRemainTime
		{
			get
			{
				return this._GWarDunRemainTime;
			}
			set
			{
				this._GWarDunRemainTime = value;
			}
		}

		public GWAR_STATE CurrGWarState
		{
			get
			{
				return this._CurrGWarState;
			}
			set
			{
				this._CurrGWarState = value;
			}
		}

		/// <summary>
		/// Editing is allowed only when the user is a cached member of their own guild and IsSenior
		/// accepts the member's duty against GD_CAPTAIN; unresolved members get false.
		/// </summary>
		public bool IsEditableGwar(long userAID)
		{
			bool result = false;
			long guildID = this.GetGuildID(userAID);
			GuildMember guildMember = Instance.Find_GuildMember(guildID, userAID);
			if (guildMember != null)
			{
				GuildDuty duty = (GuildDuty)guildMember.GetVarValue(18103L);
				if (guildMember.IsSenior(duty, GuildDuty.GD_CAPTAIN))
				{
					result = true;
				}
			}
			return result;
		}

		/// <summary>
		/// Any role other than defence or wait, including an unknown enum value, gets the same
		/// string as attack.
		/// </summary>
		public string GetStrGuildWarRole(GWAR_ROLE Role)
		{
			switch (Role)
			{
			case GWAR_ROLE.GWAR_ROLE_ATTACK:
				return CSUtils.GetLocalString("GuildManager__8");
			case GWAR_ROLE.GWAR_ROLE_DEFENCE:
				return CSUtils.GetLocalString("GuildManager__7");
			case GWAR_ROLE.GWAR_ROLE_WAIT:
				return CSUtils.GetLocalString("GuildManager__6");
			default:
				return CSUtils.GetLocalString("GuildManager__8");
			}
		}

		/// <summary>
		/// Leagues 1 to 3 map to GuildManager__9, __10 and __11 by subtracting 1 and switching on
		/// the result; any other number gets GuildManager__12. GuildManager__13 is always appended,
		/// so league 2 yields __10 followed by __13.
		/// </summary>
		public string GetStrGWarLeagueByLeagueNum(long leagueNo)
		{
			string leagueName = string.Empty;
			if (leagueNo >= 1L && leagueNo <= 3L)
			{
				switch (leagueNo - 1L)
				{
				case 0L:
					leagueName = CSUtils.GetLocalString("GuildManager__9");
					break;
				case 1L:
					leagueName = CSUtils.GetLocalString("GuildManager__10");
					break;
				case 2L:
					leagueName = CSUtils.GetLocalString("GuildManager__11");
					break;
				}
			}
			else
			{
				leagueName = CSUtils.GetLocalString("GuildManager__12");
			}
			leagueName += CSUtils.GetLocalString("GuildManager__13");
			return leagueName;
		}

		/// <summary>
		/// Returns null rather than a label when the guild is not cached; otherwise formats the
		/// 18021 value through GetStrGWarLeagueByLeagueNum.
		/// </summary>
		public string GetStrGWarLeagueByGuildID(long guildID)
		{
			Guild guild = this.Find_Guild(guildID);
			if (guild != null)
			{
				long league;
				guild.GetData(18021L, out league);
				return this.GetStrGWarLeagueByLeagueNum(league);
			}
			return null;
		}

		/// <summary>
		/// Every request in this class follows this pattern: a new byte array of a fixed size, zero
		/// or more values written into it, and only the written length sent.
		/// </summary>
		public void Request_MyGuildInfo()
		{
			long aid = CSPlayer.Instance.GetMyAID();
			byte[] packetData = new byte[VarParser.PACKETSIZE_64];
			COutputBuffer coutputBuffer = new COutputBuffer(packetData);
			coutputBuffer.WriteVariant64(aid);
			CSGameConnector.Instance.SendSerialPacket(PacketCommandID.kR_RequestMyGuildInfo, coutputBuffer.Length(), packetData);
		}

		/// <summary>
		/// Empties the recommendation list before sending so that the IDs from
		/// OnReceive_GuildList_Recommand fill a fresh list instead of being merged with an older
		/// reply.
		/// </summary>
		public void Request_GuildList_Recommand()
		{
			this.ResetList_Guild_Recommand();
			byte[] packetData = new byte[VarParser.PACKETSIZE_64];
			COutputBuffer coutputBuffer = new COutputBuffer(packetData);
			CSGameConnector.Instance.SendSerialPacket(PacketCommandID.kR_RequestGuildList_Recommand, coutputBuffer.Length(), packetData);
		}

		/// <summary>
		/// Sends whatever CurGuildPage holds, so the page must be set or moved before calling; the
		/// reply arrives as OnReceive_GuildList entries followed by OnReceive_GuildList_Complete.
		/// </summary>
		public void Request_GuildList()
		{
			byte[] packetData = new byte[VarParser.PACKETSIZE_64];
			COutputBuffer coutputBuffer = new COutputBuffer(packetData);
			coutputBuffer.WriteVariant64(this.CurGuildPage);
			CSGameConnector.Instance.SendSerialPacket(PacketCommandID.kR_RequestGuildList, coutputBuffer.Length(), packetData);
		}

		public void Request_Guild_Detail(long guildID)
		{
			byte[] packetData = new byte[VarParser.PACKETSIZE_64];
			COutputBuffer coutputBuffer = new COutputBuffer(packetData);
			coutputBuffer.WriteVariant64(guildID);
			CSGameConnector.Instance.SendSerialPacket(PacketCommandID.kR_GuildDetail, coutputBuffer.Length(), packetData);
			// Runs after the packet has been sent, resetting the UI utility's delayed guild
			// request once this detail request has gone out.
			TSingleton<CSUIManagerUtils>.Instance.ResetGuildRequestDelayed();
		}

		public void Request_Search_Guild(string guildName)
		{
			byte[] packetData = new byte[VarParser.PACKETSIZE_64];
			COutputBuffer coutputBuffer = new COutputBuffer(packetData);
			coutputBuffer.WriteUnicodeString(guildName);
			CSGameConnector.Instance.SendSerialPacket(PacketCommandID.kR_RequestFind_Guild, coutputBuffer.Length(), packetData);
		}

		/// <summary>
		/// Uses the 1024-byte buffer because it carries two strings; line breaks are removed from
		/// the name and introduction before writing, and the three flag values are written first in
		/// argument order.
		/// </summary>
		public void Reqeust_MakeGuid(long flagInfo_01, long flagInfo_02, long flagInfo_03, string guildName, string introduction)
		{
			byte[] packetData = new byte[VarParser.PACKETSIZE_1024];
			COutputBuffer coutputBuffer = new COutputBuffer(packetData);
			coutputBuffer.WriteVariant64(flagInfo_01);
			coutputBuffer.WriteVariant64(flagInfo_02);
			coutputBuffer.WriteVariant64(flagInfo_03);
			coutputBuffer.WriteUnicodeString(guildName.Replace("\n", string.Empty));
			coutputBuffer.WriteUnicodeString(introduction.Replace("\n", string.Empty));
			CSGameConnector.Instance.SendSerialPacket(PacketCommandID.kR_MakeGuild, coutputBuffer.Length(), packetData);
		}

		public void Request_ChangeFlag(long flagID, long shapeID)
		{
			byte[] packetData = new byte[VarParser.PACKETSIZE_1024];
			COutputBuffer coutputBuffer = new COutputBuffer(packetData);
			coutputBuffer.WriteVariant64(flagID);
			coutputBuffer.WriteVariant64(shapeID);
			CSGameConnector.Instance.SendSerialPacket(PacketCommandID.kR_ChangeMarkForGuild, coutputBuffer.Length(), packetData);
		}

		public void Reqeust_Guild_Apply(long guildID)
		{
			// Input stays blocked until a reply handler such as OnReceive_apply_guild calls
			// PreventInput(false).
			TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
			byte[] packetData = new byte[VarParser.PACKETSIZE_64];
			COutputBuffer coutputBuffer = new COutputBuffer(packetData);
			coutputBuffer.WriteVariant64(guildID);
			CSGameConnector.Instance.SendSerialPacket(PacketCommandID.kR_ApplyForGuild, coutputBuffer.Length(), packetData);
		}

		public void Reqeust_Guild_Reject(long aID)
		{
			byte[] packetData = new byte[VarParser.PACKETSIZE_64];
			COutputBuffer coutputBuffer = new COutputBuffer(packetData);
			coutputBuffer.WriteVariant64(aID);
			CSGameConnector.Instance.SendSerialPacket(PacketCommandID.kR_Rejection, coutputBuffer.Length(), packetData);
		}

		public void Reqeust_Guild_WithDraw()
		{
			// Like the apply request, input stays blocked until OnReceive_Guild_WithDraw unblocks
			// it.
			TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
			byte[] packetData = new byte[VarParser.PACKETSIZE_64];
			COutputBuffer coutputBuffer = new COutputBuffer(packetData);
			CSGameConnector.Instance.SendSerialPacket(PacketCommandID.kR_Withdraw, coutputBuffer.Length(), packetData);
		}

		public void Reqeust_Guild_Disband(long guildID)
		{
			byte[] packetData = new byte[VarParser.PACKETSIZE_64];
			COutputBuffer coutputBuffer = new COutputBuffer(packetData);
			coutputBuffer.WriteVariant64(guildID);
			CSGameConnector.Instance.SendSerialPacket(PacketCommandID.kR_RequestGuildDismantlement, coutputBuffer.Length(), packetData);
		}

		public void Request_Guild_MemDuty(long aID, long reqDuty)
		{
			byte[] packetData = new byte[VarParser.PACKETSIZE_64];
			COutputBuffer coutputBuffer = new COutputBuffer(packetData);
			coutputBuffer.WriteVariant64(aID);
			coutputBuffer.WriteVariant64(reqDuty);
			CSGameConnector.Instance.SendSerialPacket(PacketCommandID.kR_RequestMemDutyChange, coutputBuffer.Length(), packetData);
		}

		/// <summary>
		/// Line breaks are removed from the notice before it is written, as for the intro and guild
		/// creation.
		/// </summary>
		public void Request_Guild_Notice(long guildID, string notice)
		{
			byte[] packetData = new byte[VarParser.PACKETSIZE_1024];
			COutputBuffer coutputBuffer = new COutputBuffer(packetData);
			coutputBuffer.WriteVariant64(guildID);
			coutputBuffer.WriteUnicodeString(notice.Replace("\n", string.Empty));
			CSGameConnector.Instance.SendSerialPacket(PacketCommandID.kR_RequestGuildNotice, coutputBuffer.Length(), packetData);
		}

		public void Request_Guild_Intro(long guildID, string intro)
		{
			byte[] packetData = new byte[VarParser.PACKETSIZE_1024];
			COutputBuffer coutputBuffer = new COutputBuffer(packetData);
			coutputBuffer.WriteVariant64(guildID);
			coutputBuffer.WriteUnicodeString(intro.Replace("\n", string.Empty));
			CSGameConnector.Instance.SendSerialPacket(PacketCommandID.kR_RequestGuildIntroduction, coutputBuffer.Length(), packetData);
		}

		public void Request_Guild_JoinState(long guildID, long state)
		{
			byte[] packetData = new byte[VarParser.PACKETSIZE_64];
			COutputBuffer coutputBuffer = new COutputBuffer(packetData);
			coutputBuffer.WriteVariant64(guildID);
			coutputBuffer.WriteVariant64(state);
			CSGameConnector.Instance.SendSerialPacket(PacketCommandID.kR_GuildJoinCondition, coutputBuffer.Length(), packetData);
		}

		/// <summary>
		/// Handles a single changed value: the guild is created if missing, then key and value are
		/// stored. For key 18026 on the local player's own guild it also refreshes the g1_17 icon,
		/// if that UI exists, and shows GuildNetwork__1 when the new value is 0 or GuildNetwork__2
		/// otherwise.
		/// </summary>
		public void OnReceive_GuildInfo_OneVar(byte[] DataBuf)
		{
			CInputBuffer cinputBuffer = new CInputBuffer(DataBuf, 0);
			long guildID = cinputBuffer.ReadVarint64();
			long key = cinputBuffer.ReadVarint64();
			long varValue = cinputBuffer.ReadVarint64();
			bool isNew;
			Guild guild = GuildManager.Instance.Add_Guild(guildID, out isNew);
			if (guild != null)
			{
				// isNew is reused here only as the out target for Update, so after this line it no
				// longer says whether the guild entry was just created.
				guild.Update(key, varValue, out isNew);
			}
			if (key == 18026L && guildID == CSPlayer.Instance.Get_GuildID_Me())
			{
				if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g1_17"))
				{
					TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g1_17", UIMessage.UI_UPDATE_IN_CHILDRENS, 0L, guildID, "g1_17_2_5_2_1_Icon");
				}
				if (varValue == 0L)
				{
					TSingleton<CSTextQueue>.Instance.AddQueue(CSUtils.GetLocalString("GuildNetwork__1"), Vector3.zero, Color.white, 4f, 0f, 170f, 24, 0L);
				}
				else
				{
					TSingleton<CSTextQueue>.Instance.AddQueue(CSUtils.GetLocalString("GuildNetwork__2"), Vector3.zero, Color.white, 4f, 0f, 170f, 24, 0L);
				}
				TSingleton<CSTextQueue>.Instance.PlayQueue();
			}
		}

		public void Request_Guild_Delegate_GuildMaster(long usrAID)
		{
			byte[] packetData = new byte[VarParser.PACKETSIZE_64];
			COutputBuffer coutputBuffer = new COutputBuffer(packetData);
			coutputBuffer.WriteVariant64(usrAID);
			CSGameConnector.Instance.SendSerialPacket(PacketCommandID.kR_RequestGuildLeaderDelegation, coutputBuffer.Length(), packetData);
		}

		public void Request_Guild_Banned(long usrAID)
		{
			byte[] packetData = new byte[VarParser.PACKETSIZE_64];
			COutputBuffer coutputBuffer = new COutputBuffer(packetData);
			coutputBuffer.WriteVariant64(usrAID);
			CSGameConnector.Instance.SendSerialPacket(PacketCommandID.kR_RequestGuildBanning, coutputBuffer.Length(), packetData);
		}

		public void Request_Donate_Silver(long Silver)
		{
			byte[] packetData = new byte[VarParser.PACKETSIZE_64];
			COutputBuffer coutputBuffer = new COutputBuffer(packetData);
			coutputBuffer.WriteVariant64(Silver);
			CSGameConnector.Instance.SendSerialPacket(PacketCommandID.kR_GuildDonate, coutputBuffer.Length(), packetData);
		}

		public void Request_Attendance()
		{
			byte[] packetData = new byte[VarParser.PACKETSIZE_64];
			COutputBuffer coutputBuffer = new COutputBuffer(packetData);
			CSGameConnector.Instance.SendSerialPacket(PacketCommandID.kR_GuildAttendance, coutputBuffer.Length(), packetData);
		}

		public void Request_GuildChaos(long guildID)
		{
			byte[] packetData = new byte[VarParser.PACKETSIZE_64];
			COutputBuffer coutputBuffer = new COutputBuffer(packetData);
			coutputBuffer.WriteVariant64(guildID);
			CSGameConnector.Instance.SendSerialPacket(PacketCommandID.kR_RequestGuildDestruction, coutputBuffer.Length(), packetData);
		}

		/// <summary>
		/// Sends only when the local player's data key 10117 is above 0 or forceOption is 1;
		/// otherwise nothing is sent and the SYS_City_BUY_COUNT message is raised with 100 as its
		/// parameter.
		/// </summary>
		public void Request_AttackChaos(long userAID, long forceOption = 0L)
		{
			long attackCount = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(0L, 10117L);
			if (attackCount > 0L || forceOption == 1L)
			{
				byte[] packetData = new byte[VarParser.PACKETSIZE_64];
				COutputBuffer coutputBuffer = new COutputBuffer(packetData);
				coutputBuffer.WriteVariant64(userAID);
				coutputBuffer.WriteVariant64(forceOption);
				CSGameConnector.Instance.SendSerialPacket(PacketCommandID.kR_RequestAttackGuildCorps, coutputBuffer.Length(), packetData);
			}
			else
			{
				List<long> varParam = new List<long>
				{
					100L
				};
				MsgSystem2.Instance.OnMessage("SYS_City_BUY_COUNT", 0L, userAID, null, varParam, null);
			}
		}

		public void Request_PopularPoint(long userAID)
		{
			byte[] packetData = new byte[VarParser.PACKETSIZE_64];
			COutputBuffer coutputBuffer = new COutputBuffer(packetData);
			coutputBuffer.WriteVariant64(userAID);
			CSGameConnector.Instance.SendSerialPacket(PacketCommandID.kR_RequestGuildCorpsPopularity, coutputBuffer.Length(), packetData);
		}

		public void Request_LeaveGuildAgit(GuildAgitExitOption Option)
		{
			byte[] packetData = new byte[VarParser.PACKETSIZE_64];
			COutputBuffer coutputBuffer = new COutputBuffer(packetData);
			coutputBuffer.WriteVariant64((long)Option);
			CSGameConnector.Instance.SendSerialPacket(PacketCommandID.kR_GuildAgit_Exit, coutputBuffer.Length(), packetData);
		}

		/// <summary>
		/// Reads one varint guild ID per iteration, starting a new reader at the current offset and
		/// subtracting the bytes it consumed; for example 5 bytes holding IDs of 2 and 3 bytes run
		/// twice and end at 0.
		/// </summary>
		public void OnReceive_GuildList_Recommand(byte[] DataBuf, int dataLength)
		{
			int offset = 0;
			while (dataLength > 0)
			{
				CInputBuffer cinputBuffer = new CInputBuffer(DataBuf, offset);
				long guildID = cinputBuffer.ReadVarint64();
				offset += cinputBuffer.Length();
				dataLength -= cinputBuffer.Length();
				this.AddList_Guild_Recommand(guildID);
			}
		}

		/// <summary>
		/// The field order here must match the server packet exactly; each value goes to a fixed
		/// Guild key and the name is set last. The guild is created if it is not cached.
		/// </summary>
		public void OnReceive_GuildInfo(byte[] DataBuf)
		{
			CInputBuffer cinputBuffer = new CInputBuffer(DataBuf, 0);
			long guildID = cinputBuffer.ReadVarint64();
			long value18010 = cinputBuffer.ReadVarint64();
			long value18011 = cinputBuffer.ReadVarint64();
			long value18012 = cinputBuffer.ReadVarint64();
			long value18003 = cinputBuffer.ReadVarint64();
			long activePoint = cinputBuffer.ReadVarint64();
			long value18015 = cinputBuffer.ReadVarint64();
			long value18026 = cinputBuffer.ReadVarint64();
			long createTime = cinputBuffer.ReadVarint64();
			long value18024 = cinputBuffer.ReadVarint64();
			long masterAID = cinputBuffer.ReadVarint64();
			string name = cinputBuffer.ReadUnicodeString();
			bool isNew;
			Guild guild = GuildManager.Instance.Add_Guild(guildID, out isNew);
			if (guild != null)
			{
				guild.Update(18002L, guildID, out isNew);
				guild.Update(18010L, value18010, out isNew);
				guild.Update(18011L, value18011, out isNew);
				guild.Update(18012L, value18012, out isNew);
				guild.Update(18003L, value18003, out isNew);
				guild.Update(18025L, activePoint, out isNew);
				guild.Update(18015L, value18015, out isNew);
				guild.Update(18026L, value18026, out isNew);
				guild.Update(18027L, createTime, out isNew);
				guild.Update(18024L, value18024, out isNew);
				guild.Update(18005L, masterAID, out isNew);
				guild.Name = name;
			}
		}

		/// <summary>
		/// Refreshes the g1_1 UI when it already exists; otherwise opens it with the local guild ID
		/// and selects its first tab.
		/// </summary>
		public void OnReceive_GuildList_Recommand_Complete()
		{
			long my_GuildID = CSPlayer.Instance.Get_GuildID_Me();
			UIManager2 uimanager;
			if (TSingleton<UIPrefabManager>.Instance.GetUIManager("g1_1", out uimanager))
			{
				uimanager.Update_UI(0L, 0L, UITab.DEFAULT);
			}
			else
			{
				UIManager2 newUI = TSingleton<UIPrefabManager>.Instance.UIValOpen("g1_1", 0L, my_GuildID, false);
				newUI.SetToggle(UITab._01, 0L, 0L);
			}
		}

		/// <summary>
		/// Same varint-per-entry walk as the recommendation list, appending into the paged guild
		/// list with duplicates skipped.
		/// </summary>
		public void OnReceive_GuildList(byte[] DataBuf, int dataLength)
		{
			int offset = 0;
			CInputBuffer cinputBuffer = new CInputBuffer(DataBuf, offset);
			while (dataLength > 0)
			{
				cinputBuffer = new CInputBuffer(DataBuf, offset);
				long guildID = cinputBuffer.ReadVarint64();
				offset += cinputBuffer.Length();
				dataLength -= cinputBuffer.Length();
				this.AddList_Guild(guildID);
			}
		}

		/// <summary>
		/// Stores the page numbers from the reply, then refreshes whichever of the agit, g1_34 or
		/// g1_1 views apply; each branch that runs unblocks input, and more than one can run for
		/// the same reply.
		/// </summary>
		public void OnReceive_GuildList_Complete(byte[] DataBuf)
		{
			CInputBuffer cinputBuffer = new CInputBuffer(DataBuf, 0);
			long curPage = cinputBuffer.ReadVarint64();
			long totalPage = cinputBuffer.ReadVarint64();
			this.Set_GuildPage(totalPage, curPage);
			if (this._isRequest_GuildAgit)
			{
				TSingleton<UIPrefabManager>.Instance.UIOpen("g1_28", true, false);
				TSingleton<UIPrefabManager>.Instance.UpdateGrid("g1_28", "g1_28_2_1_0_Grid", 0L);
				// The loading view is closed 0.2 seconds later instead of at once, giving the
				// g1_28 grid update time before the overlay goes away.
				LeanTween.delayedCall(0.2f, new Action(delegate()
				{
					TSingleton<CSLoadingEffect>.Instance.LoadingViewEnd();
				}));
				TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
			}
			if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g1_34"))
			{
				global::CSG1_34 listUI = TSingleton<UIPrefabManager>.Instance.GetUIManager("g1_34") as global::CSG1_34;
				listUI.RefreshGrid();
				TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
			}
			if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g1_1"))
			{
				global::CSG1_1 guildListUI = TSingleton<UIPrefabManager>.Instance.GetUIManager("g1_1") as global::CSG1_1;
				guildListUI.RefreshGuildList();
				TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
			}
		}

		/// <summary>
		/// Only the name is taken from this packet; the guild is created if missing so the name has
		/// an entry to go into.
		/// </summary>
		public void OnReceive_Guild_PlayerList(byte[] DataBuf)
		{
			CInputBuffer cinputBuffer = new CInputBuffer(DataBuf, 0);
			long guildID = cinputBuffer.ReadVarint64();
			string name = cinputBuffer.ReadUnicodeString();
			bool isNew;
			Guild guild = GuildManager.Instance.Add_Guild(guildID, out isNew);
			if (guild != null)
			{
				guild.Name = name;
			}
		}

		/// <summary>
		/// Opens g1_23 for the guild named in the packet; if the opened UI is not a CSG1_23 nothing
		/// is initialized.
		/// </summary>
		public void OnReceive_Guild_PlayerList_Complete(byte[] DataBuf)
		{
			CInputBuffer cinputBuffer = new CInputBuffer(DataBuf, 0);
			long guildID = cinputBuffer.ReadVarint64();
			global::CSG1_23 playerListUI = TSingleton<UIPrefabManager>.Instance.UIOpen("g1_23", true, false) as global::CSG1_23;
			if (playerListUI != null)
			{
				playerListUI.InitUI(guildID);
			}
		}

		/// <summary>
		/// Removes the g1_1 UI and opens g1_17 for the new guild ID, then raises the creation
		/// success message.
		/// </summary>
		public void OnReceive_MakeGuild_Complete(byte[] DataBuf)
		{
			CInputBuffer cinputBuffer = new CInputBuffer(DataBuf, 0);
			long guildID = cinputBuffer.ReadVarint64();
			TSingleton<UIPrefabManager>.Instance.UIDelete("g1_1");
			global::CSG1_17 guildUI = TSingleton<UIPrefabManager>.Instance.UIOpen("g1_17", true, false) as global::CSG1_17;
			if (guildUI != null)
			{
				guildUI.InitUI(guildID);
			}
			MsgSystem2.Instance.OnMessage("GSYS_CREATE_SUCCESS", 0L, 0L, null, null, null);
		}

		/// <summary>
		/// Reads the leaving member's duty before Delete_Member removes it, since the value cannot
		/// be read afterwards. When the local player left, duty 8 shows GuildNetwork__3 and any
		/// other duty asks the server to return from the agit to the lobby; when someone else left
		/// the local guild, an open g1_19 is refreshed. Input is unblocked in every case.
		/// </summary>
		public void OnReceive_Guild_WithDraw(byte[] DataBuf)
		{
			CInputBuffer cinputBuffer = new CInputBuffer(DataBuf, 0);
			long guildID = cinputBuffer.ReadVarint64();
			long memberAID = cinputBuffer.ReadVarint64();
			bool isDuty8 = false;
			Guild guild = this.Find_Guild(guildID);
			if (guild != null)
			{
				GuildMember guildMember = guild.Find_Member(memberAID);
				if (guildMember != null)
				{
					isDuty8 = (guildMember.GetVarValue(18103L) == 8L);
				}
				guild.Delete_Member(memberAID);
			}
			if (CSPlayer.Instance.GetMyAID() == memberAID)
			{
				TSingleton<UIPrefabManager>.Instance.UIDelete("g1_17");
				global::UIManager2 uimanager;
				if (TSingleton<UIPrefabManager>.Instance.GetUIManager("g1_1", out uimanager))
				{
					uimanager.Update_UI(0L, 0L, UITab.DEFAULT);
					CSG1_1 guildListUI = uimanager as CSG1_1;
					guildListUI.RefreshGuildList();
				}
				if (isDuty8)
				{
					TSingleton<CSTextQueue>.Instance.AddQueue(CSUtils.GetLocalString("GuildNetwork__3"), Vector3.zero, Color.white, 4f, 0f, 170f, 24, 0L);
					TSingleton<CSTextQueue>.Instance.PlayQueue();
				}
				else
				{
					this.Request_LeaveGuildAgit(GuildAgitExitOption.ToLobby);
				}
			}
			else if (guildID == CSPlayer.Instance.Get_GuildID_Me() && TSingleton<UIPrefabManager>.Instance.IsUIManger("g1_19"))
			{
				global::CSG1_19 memberUI = TSingleton<UIPrefabManager>.Instance.GetUIManager("g1_19") as global::CSG1_19;
				memberUI.RefreshUI();
			}
			TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
		}

		/// <summary>
		/// Delete_Guild runs first and always, so the cache entry is dropped even when the member
		/// is someone else; the local reaction only happens when an entry was removed and the AID
		/// is the local player's.
		/// </summary>
		public void OnReceive_Guild_Deleted(byte[] DataBuf)
		{
			CInputBuffer cinputBuffer = new CInputBuffer(DataBuf, 0);
			long guildID = cinputBuffer.ReadVarint64();
			long memberAID = cinputBuffer.ReadVarint64();
			if (GuildManager.Instance.Delete_Guild(guildID) && CSPlayer.Instance.GetMyAID() == memberAID)
			{
				// g1_17 is only closed when the player's own guild ID already reads 0.
				if (CSPlayer.Instance.Get_GuildID_Me() == 0L)
				{
					TSingleton<UIPrefabManager>.Instance.UIDelete("g1_17");
				}
				TSingleton<CSTextQueue>.Instance.AddQueue(CSUtils.GetLocalString("GuildNetwork__5"), Vector3.zero, Color.white, 4f, 0f, 170f, 24, 0L);
				TSingleton<CSTextQueue>.Instance.PlayQueue();
				this.Request_LeaveGuildAgit(GuildAgitExitOption.ToLobby);
			}
		}

		/// <summary>
		/// Unlike OnReceiveGLDNotice further down, this handler creates the guild entry when it is
		/// missing, so the notice is never dropped.
		/// </summary>
		public void OnReceive_Guild_Notice(byte[] DataBuf)
		{
			CInputBuffer cinputBuffer = new CInputBuffer(DataBuf, 0);
			long guildID = cinputBuffer.ReadVarint64();
			string notice = cinputBuffer.ReadUnicodeString();
			bool isNew;
			Guild guild = GuildManager.Instance.Add_Guild(guildID, out isNew);
			if (guild != null)
			{
				guild.Notice = notice;
			}
		}

		public void OnReceive_Guild_Intro(byte[] DataBuf)
		{
			CInputBuffer cinputBuffer = new CInputBuffer(DataBuf, 0);
			long guildID = cinputBuffer.ReadVarint64();
			string intro = cinputBuffer.ReadUnicodeString();
			bool isNew;
			Guild guild = GuildManager.Instance.Add_Guild(guildID, out isNew);
			if (guild != null)
			{
				guild.Intro = intro;
			}
		}

		/// <summary>
		/// Only acts for the local player's own guild, re-initializing g1_17 and g1_19 and
		/// refreshing g1_22 when each is open; the decoded member and duty values are not stored in
		/// the cache here.
		/// </summary>
		public void OnReceive_Update_Guild_Memduty(byte[] DataBuf)
		{
			CInputBuffer cinputBuffer = new CInputBuffer(DataBuf, 0);
			long guildID = cinputBuffer.ReadVarint64();
			long memberAID = cinputBuffer.ReadVarint64();
			long duty = cinputBuffer.ReadVarint64();
			if (guildID == CSPlayer.Instance.Get_GuildID_Me())
			{
				global::CSG1_17 guildUI = TSingleton<UIPrefabManager>.Instance.GetUIManager("g1_17") as global::CSG1_17;
				if (guildUI != null)
				{
					guildUI.InitUI(guildID);
				}
				global::CSG1_19 memberUI = TSingleton<UIPrefabManager>.Instance.GetUIManager("g1_19") as global::CSG1_19;
				if (memberUI != null)
				{
					memberUI.InitUI(guildID);
				}
				global::CSG1_22 dutyUI = TSingleton<UIPrefabManager>.Instance.GetUIManager("g1_22") as global::CSG1_22;
				if (dutyUI != null)
				{
					dutyUI.RefreshUI();
					// A pending duty change in g1_22 is applied and its change window closed only
					// after that panel has been refreshed.
					if (dutyUI.IsChange)
					{
						dutyUI.ChangeDuty();
						dutyUI.CloseChangeWindow();
					}
				}
			}
		}

		/// <summary>
		/// The member is removed from the cached guild first; the local player then sees
		/// GuildNetwork__6, while other players of the same guild get the g1_19 member UI
		/// re-initialized if it is open.
		/// </summary>
		public void OnReceive_Guild_Banned(byte[] DataBuf)
		{
			CInputBuffer cinputBuffer = new CInputBuffer(DataBuf, 0);
			long guildID = cinputBuffer.ReadVarint64();
			long memberAID = cinputBuffer.ReadVarint64();
			Guild guild = this.Find_Guild(guildID);
			if (guild != null)
			{
				guild.Delete_Member(memberAID);
			}
			if (CSPlayer.Instance.GetMyAID() == memberAID)
			{
				TSingleton<CSTextQueue>.Instance.AddQueue(CSUtils.GetLocalString("GuildNetwork__6"), Vector3.zero, Color.white, 4f, 0f, 170f, 24, 0L);
				TSingleton<CSTextQueue>.Instance.PlayQueue();
			}
			else if (guildID == CSPlayer.Instance.Get_GuildID_Me())
			{
				global::CSG1_19 memberUI = TSingleton<UIPrefabManager>.Instance.GetUIManager("g1_19") as global::CSG1_19;
				if (memberUI != null)
				{
					memberUI.InitUI(guildID);
				}
			}
		}

		/// <summary>
		/// Reacts only when both the guild and the AID are the local player's own: a pending
		/// membership refreshes g1_1, while an accepted one replaces g1_1 with g1_17. Input is
		/// unblocked even when the packet is about someone else.
		/// </summary>
		public void OnReceive_apply_guild(byte[] DataBuf)
		{
			CInputBuffer cinputBuffer = new CInputBuffer(DataBuf, 0);
			long guildID = cinputBuffer.ReadVarint64();
			long memberAID = cinputBuffer.ReadVarint64();
			if (guildID == CSPlayer.Instance.Get_GuildID_Me() && memberAID == CSPlayer.Instance.GetMyAID())
			{
				Guild guild = GuildManager.Instance.Find_Guild(guildID);
				if (guild != null)
				{
					GuildMember guildMember = guild.Find_Member(memberAID);
					if (guildMember != null)
					{
						if (guildMember.IsPending())
						{
							global::UIManager2 uimanager;
							if (TSingleton<UIPrefabManager>.Instance.GetUIManager("g1_1", out uimanager))
							{
								uimanager.Update_UI(0L, 0L, UITab.DEFAULT);
								CSG1_1 guildListUI = uimanager as CSG1_1;
								guildListUI.RefreshGuildList();
							}
						}
						else
						{
							TSingleton<UIPrefabManager>.Instance.UIDelete("g1_1");
							global::CSG1_17 guildUI = TSingleton<UIPrefabManager>.Instance.UIOpen("g1_17", true, false) as global::CSG1_17;
							if (guildUI != null)
							{
								guildUI.InitUI(guildID);
							}
						}
					}
				}
				// The retention event is sent for the local player's own join reply whether or not
				// the guild or member was found in the cache.
				TSingleton<SGIgawManager>.Instance.Retention("act_corps_join");
			}
			TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
		}

		public void OnReceive_Guild_Error(byte[] DataBuf)
		{
			CInputBuffer cinputBuffer = new CInputBuffer(DataBuf, 0);
			cinputBuffer.ReadVarint64();
		}

		public void Request_CreateGuildAgit()
		{
			long aid = CSPlayer.Instance.GetMyAID();
			byte[] packetData = new byte[VarParser.PACKETSIZE_64];
			COutputBuffer coutputBuffer = new COutputBuffer(packetData);
			CSGameConnector.Instance.SendSerialPacket(PacketCommandID.kR_GuildAgit_Create, coutputBuffer.Length(), packetData);
		}

		/// <summary>
		/// When the player is already in a guild room, a loading view starts, a leave request is
		/// sent and the enter request waits 0.8 seconds; otherwise it still goes through LeanTween
		/// with a delay of 0. The closure keeps guildID and type until it runs.
		/// </summary>
		public void Request_EnterGuildAgit(long guildID, long type)
		{
			float delayTime = 0f;
			if (CSPlayer.Instance.GetCurSpecialState() == SPECIALSTATE.GUILDROOM)
			{
				TSingleton<CSLoadingEffect>.Instance.LoadingViewStart(CSLoadingEffect.LoadingViewType.RandomImg);
				GuildManager.Instance.Request_LeaveGuildAgit(GuildAgitExitOption.ToGuildAgit);
				delayTime = 0.8f;
			}
			LeanTween.delayedCall(delayTime, new Action(delegate()
			{
				byte[] packetData = new byte[VarParser.PACKETSIZE_64];
				COutputBuffer coutputBuffer = new COutputBuffer(packetData);
				coutputBuffer.WriteVariant64(guildID);
				coutputBuffer.WriteVariant64(type);
				CSGameConnector.Instance.SendSerialPacket(PacketCommandID.kR_GuildAgit_Enter, coutputBuffer.Length(), packetData);
			}));
		}

		/// <summary>
		/// Only positive IDs are stored, and the ID is set before the scene change so the new scene
		/// can read it; 0 or negative IDs change nothing.
		/// </summary>
		public void OnReceive_Enter_CastleAgit(long castleTID)
		{
			if (castleTID > 0L)
			{
				GuildManager.Instance.CurCastleAgitID = castleTID;
				TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.GUILDBATTLE);
			}
		}

		/// <summary>
		/// Same rule as the castle agit: a positive guild ID is stored as CurAgitID before changing
		/// to the guild area scene.
		/// </summary>
		public void OnReceive_Enter_OtherGuildAgit(long guildID)
		{
			if (guildID > 0L)
			{
				GuildManager.Instance.CurAgitID = guildID;
				TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.GUILDAREA);
			}
		}

		public void RequestPrivateDunStart(long DungeonID)
		{
			byte[] packetData = new byte[VarParser.PACKETSIZE_64];
			COutputBuffer coutputBuffer = new COutputBuffer(packetData);
			coutputBuffer.WriteVariant64(DungeonID);
			CSGameConnector.Instance.SendSerialPacket(PacketCommandID.KR_STARTREQUESTRAIDDUN, coutputBuffer.Length(), packetData);
		}

		public long PDunLimitTime
		{
			get
			{
				return this.mPDunLimitTime;
			}
			set
			{
				this.mPDunLimitTime = value;
			}
		}

		public DateTime PDunStartTime
		{
			get
			{
				return this.mPDunStartTime;
			}
			set
			{
				this.mPDunStartTime = value;
			}
		}

		public DateTime PDunAutoSelectTime
		{
			get
			{
				return this.mPDunAutoSelectTime;
			}
			set
			{
				this.mPDunAutoSelectTime = value;
			}
		}

		public long PDunClearTime
		{
			get
			{
				return this.mPDunClearTime;
			}
			set
			{
				this.mPDunClearTime = value;
			}
		}

		/// <summary>
		/// A positive remaining time is stored together with the local time at which it arrived, so
		/// elapsed time can be measured from PDunStartTime; 0 or negative values leave both
		/// unchanged.
		/// </summary>
		public void OnReceive_PDun_LeftTime(long leftTime)
		{
			if (leftTime > 0L)
			{
				this.PDunLimitTime = leftTime;
				this.PDunStartTime = DateTime.Now;
			}
		}

		public void ReqGuildLevelUp()
		{
			byte[] packetData = new byte[VarParser.PACKETSIZE_64];
			COutputBuffer coutputBuffer = new COutputBuffer(packetData);
			CSGameConnector.Instance.SendSerialPacket(PacketCommandID.KR_GUILDROOM_LEVELUP, coutputBuffer.Length(), packetData);
		}

		/// <summary>
		/// Sends the building ID followed by that ID plus one, so building 5 is sent as 5 and then
		/// 6.
		/// </summary>
		public void ReqGuildBuilingLevelUp(long BuildingID)
		{
			long nextValue = BuildingID + 1L;
			byte[] packetData = new byte[VarParser.PACKETSIZE_64];
			COutputBuffer coutputBuffer = new COutputBuffer(packetData);
			coutputBuffer.WriteVariant64(BuildingID);
			coutputBuffer.WriteVariant64(nextValue);
			CSGameConnector.Instance.SendSerialPacket(PacketCommandID.KR_GUILDBUILDING_LEVELUP, coutputBuffer.Length(), packetData);
		}

		public void ActUseGuildSkill(long BuildingID)
		{
			byte[] packetData = new byte[VarParser.PACKETSIZE_64];
			COutputBuffer coutputBuffer = new COutputBuffer(packetData);
			coutputBuffer.WriteVariant64(BuildingID);
			CSGameConnector.Instance.SendSerialPacket(PacketCommandID.KR_GUILDBUILDING_USE, coutputBuffer.Length(), packetData);
		}

		/// <summary>
		/// Sent only when the local player's guild is in the cache; the message is written without
		/// any line-break stripping.
		/// </summary>
		public void WriteGuildBoard(string a_message)
		{
			Guild myGuild = GuildManager.Instance.GetMyGuild();
			if (myGuild != null)
			{
				byte[] packetData = new byte[VarParser.PACKETSIZE_1024];
				COutputBuffer coutputBuffer = new COutputBuffer(packetData);
				coutputBuffer.WriteUnicodeString(a_message);
				CSGameConnector.Instance.SendSerialPacket(PacketCommandID.KR_GUILD_WRITEBOARD, coutputBuffer.Length(), packetData);
			}
		}

		/// <summary>
		/// Clears the cached board before asking for a fresh one; the request carries no payload,
		/// so it is sent with length 0 and a null buffer.
		/// </summary>
		public void RequestGetBoardList()
		{
			Guild myGuild = GuildManager.Instance.GetMyGuild();
			if (myGuild != null)
			{
				myGuild.InitBoard();
				CSGameConnector.Instance.SendSerialPacket(PacketCommandID.KR_GUILD_WRITEBOARD_FORRESH, 0, null);
			}
		}

		public void DeleteBoard(long a_no)
		{
			Guild myGuild = GuildManager.Instance.GetMyGuild();
			if (myGuild != null)
			{
				byte[] packetData = new byte[VarParser.PACKETSIZE_1024];
				COutputBuffer coutputBuffer = new COutputBuffer(packetData);
				coutputBuffer.WriteVariant64(a_no);
				CSGameConnector.Instance.SendSerialPacket(PacketCommandID.KR_GUILD_WRITEBOARD_DELETE, coutputBuffer.Length(), packetData);
			}
		}

		/// <summary>
		/// Without a default dungeon the method returns before recording anything, so neither
		/// CurrGWarState nor the queue changes. Otherwise the end time is the synced server time
		/// plus RemainTime seconds; ATTACK and PREPARE states rebuild the participant list from the
		/// buffer, ATTACK states also set the dungeon order and a before-battle state, and DUNGEON
		/// states mark the battle as running.
		/// </summary>
		public void OnReceiveGWarState(GWAR_STATE gWarState, long RemainTime, int length, params byte[] inputBuf)
		{
			if (CSUtils.IsDebug())
			{
				Debug.Log("OnReceiveGWarState " + gWarState);
			}
			Dungeon defaultDungeon = DungeonManager.Instance.GetDefaultDungeon();
			if (defaultDungeon == null)
			{
				return;
			}
			this.GWarDunRemainTime = TSingleton<CSTimeManager>.Instance.GetCurSyncTime().AddSeconds((double)RemainTime);
			switch (gWarState)
			{
			case GWAR_STATE.GWAR_STATE_ATTACK1:
				this.OnReceiveGWarStateArrived(length, inputBuf);
				defaultDungeon.M_GWarDun_Order = GWarDun_Order.GWarDun_Order_One;
				defaultDungeon.M_GWarDun_BattleState = GWarDun_BattleState.DunState_Before;
				break;
			case GWAR_STATE.GWAR_STATE_ATTACK1_PREPARE:
				this.OnReceiveGWarStateArrived(length, inputBuf);
				break;
			case GWAR_STATE.GWAR_STATE_ATTACK1_DUNGEON:
				defaultDungeon.M_GWarDun_BattleState = GWarDun_BattleState.DunState_Ing;
				break;
			case GWAR_STATE.GWAR_STATE_ATTACK2:
				this.OnReceiveGWarStateArrived(length, inputBuf);
				defaultDungeon.M_GWarDun_Order = GWarDun_Order.GWarDun_Order_Two;
				defaultDungeon.M_GWarDun_BattleState = GWarDun_BattleState.DunState_Before;
				break;
			case GWAR_STATE.GWAR_STATE_ATTACK2_PREPARE:
				this.OnReceiveGWarStateArrived(length, inputBuf);
				break;
			case GWAR_STATE.GWAR_STATE_ATTACK2_DUNGEON:
				defaultDungeon.M_GWarDun_BattleState = GWarDun_BattleState.DunState_Ing;
				break;
			}
			GuildManager.Instance.CurrGWarState = gWarState;
			GuildManager.GWarStateInfo gwarStateInfo = new GuildManager.GWarStateInfo();
			gwarStateInfo.GwarState = gWarState;
			gwarStateInfo.GWarDunRemainTime = this.GWarDunRemainTime;
			// The snapshot gets its own copy of the list, so the Clear at the next state arrival
			// does not empty snapshots still waiting in the queue.
			gwarStateInfo.GWarInfoList = new List<GuildManager.GWarInfo>(this.m_CurrGWarInfoList);
			this.m_GwarStateInfoQueue.Enqueue(gwarStateInfo);
		}

		/// <summary>
		/// Parses fixed 36-byte records of three 8-byte and three 4-byte integers, using
		/// BitConverter's machine byte order; a length of 72 gives two records. The previous list
		/// is cleared first, so it always reflects only the latest arrival.
		/// </summary>
		private void OnReceiveGWarStateArrived(int length, params byte[] inputBuf)
		{
			this.m_CurrGWarInfoList.Clear();
			int i;
			for (i = 0; i < length; )
			{
				long guildID = (long)BitConverter.ToInt64(inputBuf, i);
				i += 8;
				long leaderID = (long)BitConverter.ToInt64(inputBuf, i);
				i += 8;
				long guildNation = (long)BitConverter.ToInt64(inputBuf, i);
				i += 8;
				int defaultValue = BitConverter.ToInt32(inputBuf, i);
				i += 4;
				int leagueNum = BitConverter.ToInt32(inputBuf, i);
				i += 4;
				int rank = BitConverter.ToInt32(inputBuf, i);
				i += 4;
				GuildManager.GWarInfo gwarInfo = new GuildManager.GWarInfo();
				gwarInfo.FIN_GLD_ID = guildID;
				gwarInfo.FIN_ORIGIN_ID = leaderID;
				gwarInfo.FIN_GLD_NATION = guildNation;
				gwarInfo.defaultValue = defaultValue;
				gwarInfo.leagueNum = leagueNum;
				gwarInfo.rank = rank;
				Debug.Log(string.Concat(new object[]
				{
					"guildID: ",
					guildID,
					"leaderCMDID: ",
					leaderID,
					"guildNation: ",
					guildNation,
					"defaultValue: ",
					defaultValue,
					"leagueNum: ",
					leagueNum,
					"rank: ",
					rank
				}));
				this.m_CurrGWarInfoList.Add(gwarInfo);
			}
		}

		/// <summary>
		/// Walks variable-length records whose field order and varint widths must match the server
		/// exactly, including the values read and dropped to stay aligned. The name sits in the
		/// middle of each record, and the offset advances by the bytes each record consumed.
		/// </summary>
		public void OnReceiveGuildList(int length, byte[] inputBuf)
		{
			int offset = 0;
			while (length > 0)
			{
				CInputBuffer cinputBuffer = new CInputBuffer(inputBuf, offset);
				long guildID = cinputBuffer.ReadVarint64();
				Debug.LogError(guildID);
				long value18009 = cinputBuffer.ReadVarint64();
				// The master AID is read as a 32-bit varint here but as a 64-bit varint in
				// OnReceive_GuildInfo; both land on key 18005.
				long masterAID = (long)cinputBuffer.ReadVarint32();
				long value18003 = (long)cinputBuffer.ReadVarint16();
				long value18004 = (long)cinputBuffer.ReadVarint16();
				long value18010 = (long)cinputBuffer.ReadVarint16();
				cinputBuffer.ReadVarint16();
				cinputBuffer.ReadFixedLenString(2);
				string name = cinputBuffer.ReadUnicodeString();
				int value18016 = cinputBuffer.ReadVarint16();
				int value18017 = cinputBuffer.ReadVarint16();
				long value18019 = cinputBuffer.ReadVarint64();
				long value18020 = cinputBuffer.ReadVarint64();
				long league = cinputBuffer.ReadVarint64();
				long value18022 = cinputBuffer.ReadVarint64();
				cinputBuffer.ReadVarint32();
				cinputBuffer.ReadVarint32();
				cinputBuffer.ReadVarint32();
				cinputBuffer.ReadVarint32();
				offset += cinputBuffer.Length();
				length -= cinputBuffer.Length();
				bool isNew;
				Guild guild = GuildManager.Instance.Add_Guild(guildID, out isNew);
				if (guild != null)
				{
					guild.Update(18002L, guildID, out isNew);
					guild.Update(18009L, value18009, out isNew);
					guild.Update(18005L, masterAID, out isNew);
					guild.Update(18003L, value18003, out isNew);
					guild.Update(18004L, value18004, out isNew);
					guild.Update(18010L, value18010, out isNew);
					guild.Update(18016L, value18016, out isNew);
					guild.Update(18017L, value18017, out isNew);
					guild.Update(18019L, value18019, out isNew);
					guild.Update(18020L, value18020, out isNew);
					guild.Update(18021L, league, out isNew);
					guild.Update(18022L, value18022, out isNew);
					guild.Name = name;
				}
			}
		}

		/// <summary>
		/// Stores the inviter's AID in the local player's global var 15014 instead of opening any
		/// UI here.
		/// </summary>
		public void OnInvitedGuild(long invitorAID)
		{
			if (CSUtils.IsDebug())
			{
				Debug.Log("길드 초대 받음");
			}
			GlobalVar.Instance.UpdateMyVarOne(15014L, invitorAID);
		}

		/// <summary>
		/// Decodes length bytes as UTF-16 little-endian text; an uncached guild makes the notice be
		/// ignored rather than creating an entry.
		/// </summary>
		public void OnReceiveGLDNotice(long GuildID, int length, params byte[] inputBuf)
		{
			Guild guild = this.Find_Guild(GuildID);
			if (guild != null)
			{
				string notice = Encoding.Unicode.GetString(inputBuf, 0, length);
				guild.Notice = notice;
			}
		}

		public void OnReceiveGLDIntro(long GuildID, int length, params byte[] inputBuf)
		{
			Guild guild = this.Find_Guild(GuildID);
			if (guild != null)
			{
				string intro = Encoding.Unicode.GetString(inputBuf, 0, length);
				guild.Intro = intro;
			}
		}

		/// <summary>
		/// Only handled when the player's own guild ID is above 100, and only for a member already
		/// cached in that guild; the intro text is UTF-16 decoded from length bytes.
		/// </summary>
		public void OnReceiveGLDMemberIntro(long MemberAID, int length, params byte[] inputBuf)
		{
			long myGuildID = CSPlayer.Instance.Get_GuildID_Me();
			if (myGuildID > 100L)
			{
				GuildMember guildMember = this.Find_GuildMember(myGuildID, MemberAID);
				if (guildMember != null)
				{
					string memberIntro = Encoding.Unicode.GetString(inputBuf, 0, length);
					guildMember.MemberIntro = memberIntro;
				}
				else if (CSUtils.IsDebug())
				{
					Debug.Log("member is null !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
				}
			}
		}

		private static GuildManager _instance;

		private bool _isRequest_GuildAgit;

		public bool m_FristFuncCall;

		private long _curCastleAgitID;

		private long _curAgitID;

		private long _curChaosGuildID;

		private long _curChaosMapIndex;

		/// <summary>
		/// Guild cache keyed by guild ID; Add_Guild is the only place that inserts, while
		/// Delete_Guild and OnReset remove entries.
		/// </summary>
		private Dictionary<long, Guild> m_GuildH = new Dictionary<long, Guild>();

		private List<long> m_List_Guild_Recommand = new List<long>();

		/// <summary>
		/// Guild IDs for the current list page, filled by OnReceive_GuildList and emptied by
		/// ResetList_Guild or ResetGuildList.
		/// </summary>
		private List<long> m_List_Guild = new List<long>();

		/// <summary>
		/// Both page counters start at 1 so CurGuildPage clamping and the page moves work before
		/// any server reply.
		/// </summary>
		private long _totalGuildPage = 1L;

		private long _curGuildPage = 1L;

		private DateTime _GWarDunRemainTime;

		/// <summary>
		/// FIFO of war state snapshots: OnReceiveGWarState adds one per accepted state and
		/// GetGwarStateInfoInHead removes them.
		/// </summary>
		private Queue<GuildManager.GWarStateInfo> m_GwarStateInfoQueue = new Queue<GuildManager.GWarStateInfo>();

		/// <summary>
		/// Participants from the most recent ATTACK or PREPARE state, rebuilt in full by
		/// OnReceiveGWarStateArrived.
		/// </summary>
		private List<GuildManager.GWarInfo> m_CurrGWarInfoList = new List<GuildManager.GWarInfo>();

		private GWAR_STATE _CurrGWarState;

		private long mPDunLimitTime;

		private DateTime mPDunStartTime;

		private DateTime mPDunAutoSelectTime;

		private long mPDunClearTime;

		/// <summary>
		/// Snapshot of one war state change, holding the state, its end time and a copy of the
		/// participant list as they were when the state arrived.
		/// </summary>
		public class GWarStateInfo
		{
			public GWAR_STATE GwarState = GWAR_STATE.GWAR_STATE_NONE;

			public DateTime GWarDunRemainTime = DateTime.MinValue;

			public List<GuildManager.GWarInfo> GWarInfoList = new List<GuildManager.GWarInfo>();
		}

		/// <summary>
		/// One participant record from the war state buffer; FIN_ORIGIN_ID holds the value the
		/// parser reads as leaderID, and the three int fields come from the 4-byte part of each
		/// record.
		/// </summary>
		public class GWarInfo
		{
			public long FIN_GLD_ID;

			public long FIN_ORIGIN_ID;

			public long FIN_GLD_NATION;

			public int defaultValue;

			public int leagueNum;

			public int rank;
		}
	}
}
