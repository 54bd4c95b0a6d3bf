/*
 * Holds guild battle state in four dictionaries keyed by long: castle silver slots, guilds,
 * members and stamps. Set methods get or create an entry and report through an out flag whether it
 * is new. Get methods return null for an unknown key. OnReset methods clear each entry and then
 * empty the dictionary. Rank methods sort guilds or members by score and keep at most 50. Stamp
 * queries read field 12356 of each stamp to find which guild holds it. Generic data updates pass
 * straight to InventoryBase.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LanvoTra.PlayerData
{
    public class CSGuildBattleCastle : InventoryBase
    {
        /// <summary>
        /// Castle silver entries by key. Nothing in this class removes entries from this
        /// dictionary.
        /// </summary>
        private Dictionary<long, CSGuildBattleCastleSilver> m_DicCastleSilver = new Dictionary<long, CSGuildBattleCastleSilver>();

        public CSGuildBattleCastle()
        {
        }

        public override void UpdateDataPair(List<VarDataPair> DataList)
        {
            base.UpdateDataPair(DataList);
        }

        public override bool GetData(long key, out long val)
        {
            return base.GetData(key, out val);
        }

        /// <summary>
        /// Get-or-create. a_IsNew is true only when the key was absent; in that case an empty entry
        /// is added and returned. Otherwise the stored entry is returned. Guilds, members and
        /// stamps use the same pattern below.
        /// </summary>
        public CSGuildBattleCastleSilver SetGuildBattleCastleSilver(long a_Key, out bool a_IsNew)
        {
            CSGuildBattleCastleSilver CastleSilver = null;
            a_IsNew = !m_DicCastleSilver.ContainsKey(a_Key);
            if (a_IsNew)
            {
                CastleSilver = new CSGuildBattleCastleSilver();
                m_DicCastleSilver.Add(a_Key, CastleSilver);
            }
            else
            {
                CastleSilver = m_DicCastleSilver[a_Key];
            }
            return CastleSilver;
        }

        /// <summary>
        /// Returns null for an unknown key instead of throwing.
        /// </summary>
        public CSGuildBattleCastleSilver GetGuildBattleCastleSilver(long a_Key)
        {
            CSGuildBattleCastleSilver CastleSilver = null;
            if (m_DicCastleSilver.ContainsKey(a_Key))
            {
                CastleSilver = m_DicCastleSilver[a_Key];
            }
            return CastleSilver;
        }

        /// <summary>
        /// Returns the keys in dictionary enumeration order. An empty dictionary gives an empty
        /// list.
        /// </summary>
        public List<long> GetGuildBattleCastleSilverTIDList()
        {
            List<long> TIDList = new List<long>();
            if (m_DicCastleSilver != null)
            {
                Dictionary<long, CSGuildBattleCastleSilver>.Enumerator iter = m_DicCastleSilver.GetEnumerator();
                while (iter.MoveNext())
                {
                    long Tid = iter.Current.Key;
                    if (!TIDList.Contains(Tid))
                    {
                        TIDList.Add(iter.Current.Key);
                    }
                }
            }
            return TIDList;
        }

        /// <summary>
        /// Feeds every guild's EGUILD_MEMBER_TOTAL_SCORE into StructSort and returns at most the
        /// first 50 keys in sorted order. 73 guilds yield 50 UIDs, and 12 yield 12. Each UID comes
        /// from m_DicGuild's own keys, so GetGuildBattleGuild finds a non-null entry for each.
        /// </summary>
        public List<long> GetGuildRankList()
        {
            int MaxGuildRankCount = 50;
            List<long> GuildRankList = new List<long>();

            List<long> uidList = GetGuildBattleGuildUIDList();
            StructSort sortStruct = new StructSort();
            for (int i = 0; i < uidList.Count; ++i)
            {
                CSGuildBattleGuild guildData = GetGuildBattleGuild(uidList[i]);
                long rank = guildData.GetVarValue(CSDefine.EGUILD_MEMBER_TOTAL_SCORE);
                sortStruct.AddData(uidList[i], rank);
            }

            sortStruct.Sort();

            int nLimit = Mathf.Min(sortStruct.GetSize(), MaxGuildRankCount);
            for (int i = 0; i < nLimit; ++i)
            {
                LongSortingData sortInfo = new LongSortingData();
                sortStruct.GetData(i, ref sortInfo);
                long key = sortInfo.KeyValue;

                GuildRankList.Add(key);

            }
            // The sorter is reset only after every needed entry has been read out.
            sortStruct.Reset();
            return GuildRankList;
        }

        /// <summary>
        /// Same steps as GetGuildRankList, but over members ranked by EGBMEMBER_SCORE, also capped
        /// at 50.
        /// </summary>
        public List<long> GetMemberRankList()
        {
            int MaxGuildRankCount = 50;
            List<long> MemberRankList = new List<long>();

            List<long> uidList = GetGuildBattleMemberUIDList();
            StructSort sortStruct = new StructSort();
            for (int i = 0; i < uidList.Count; ++i)
            {
                CSGuildBattleMember memberData = GetGuildBattleMember(uidList[i]);
                long rank = memberData.GetVarValue(CSDefine.EGBMEMBER_SCORE);
                sortStruct.AddData(uidList[i], rank);
            }

            sortStruct.Sort();

            int nLimit = Mathf.Min(sortStruct.GetSize(), MaxGuildRankCount);
            for (int i = 0; i < nLimit; ++i)
            {
                LongSortingData sortInfo = new LongSortingData();
                sortStruct.GetData(i, ref sortInfo);
                long key = sortInfo.KeyValue;

                MemberRankList.Add(key);

            }
            sortStruct.Reset();
            return MemberRankList;
        }

        //GuildBattleGuild
        private Dictionary<long, CSGuildBattleGuild> m_DicGuild = new Dictionary<long, CSGuildBattleGuild>();

        public CSGuildBattleGuild SetGuildBattleGuild(long a_Key, out bool a_IsNew)
        {
            CSGuildBattleGuild Guild = null;
            a_IsNew = !m_DicGuild.ContainsKey(a_Key);
            if (a_IsNew)
            {
                Guild = new CSGuildBattleGuild();
                m_DicGuild.Add(a_Key, Guild);
            }
            else
            {
                Guild = m_DicGuild[a_Key];
            }
            return Guild;
        }

        public CSGuildBattleGuild GetGuildBattleGuild(long a_Key)
        {
            CSGuildBattleGuild Guild = null;
            if (m_DicGuild.ContainsKey(a_Key))
            {
                Guild = m_DicGuild[a_Key];
            }
            return Guild;
        }

        /// <summary>
        /// Each guild object is cleared before the dictionary is emptied, so any code still holding
        /// a reference to a guild sees it cleared.
        /// </summary>
        public void OnResetGuild()
        {
            CSGuildBattleGuild Guild = null;
            Dictionary<long, CSGuildBattleGuild>.Enumerator iter = m_DicGuild.GetEnumerator();
            while (iter.MoveNext())
            {
                Guild = iter.Current.Value;
                if (Guild != null)
                {
                    Guild.Clear();
                }
            }
            m_DicGuild.Clear();
        }

        public List<long> GetGuildBattleGuildUIDList()
        {
            List<long> UIDList = new List<long>();
            if (m_DicGuild != null)
            {
                Dictionary<long, CSGuildBattleGuild>.Enumerator iter = m_DicGuild.GetEnumerator();
                while (iter.MoveNext())
                {
                    long uid = iter.Current.Key;
                    if (!UIDList.Contains(uid))
                    {
                        UIDList.Add(iter.Current.Key);
                    }
                }
            }
            return UIDList;
        }

        //GuildBattleMember
        private Dictionary<long, CSGuildBattleMember> m_DicMember = new Dictionary<long, CSGuildBattleMember>();

        public CSGuildBattleMember SetGuildBattleMember(long a_Key, out bool a_IsNew)
        {
            CSGuildBattleMember GuildMember = null;
            a_IsNew = !m_DicMember.ContainsKey(a_Key);
            if (a_IsNew)
            {
                GuildMember = new CSGuildBattleMember();
                m_DicMember.Add(a_Key, GuildMember);
            }
            else
            {
                GuildMember = m_DicMember[a_Key];
            }
            return GuildMember;
        }

        public CSGuildBattleMember GetGuildBattleMember(long a_Key)
        {
            CSGuildBattleMember GuildMember = null;
            if (m_DicMember.ContainsKey(a_Key))
            {
                GuildMember = m_DicMember[a_Key];
            }
            return GuildMember;
        }

        /// <summary>
        /// Same two-step reset for members: clear each object, then empty the dictionary.
        /// </summary>
        public void OnResetMember()
        {
            CSGuildBattleMember GuildMember = null;
            Dictionary<long, CSGuildBattleMember>.Enumerator iter = m_DicMember.GetEnumerator();
            while (iter.MoveNext())
            {
                GuildMember = iter.Current.Value;
                if (GuildMember != null)
                {
                    GuildMember.Clear();
                }
            }
            m_DicMember.Clear();
        }

        public List<long> GetGuildBattleMemberUIDList()
        {
            List<long> UIDList = new List<long>();
            if (m_DicMember != null)
            {
                Dictionary<long, CSGuildBattleMember>.Enumerator iter = m_DicMember.GetEnumerator();
                while (iter.MoveNext())
                {
                    long uid = iter.Current.Key;
                    if (!UIDList.Contains(uid))
                    {
                        UIDList.Add(iter.Current.Key);
                    }
                }
            }
            return UIDList;
        }

        //GuildBattleStamp
        private Dictionary<long, CSGuildBattleStamp> m_DicStamp = new Dictionary<long, CSGuildBattleStamp>();

        public CSGuildBattleStamp SetGuildBattleStamp(long a_Key, out bool a_IsNew)
        {
            CSGuildBattleStamp GBGuild = null;
            a_IsNew = !m_DicStamp.ContainsKey(a_Key);
            if (a_IsNew)
            {
                GBGuild = new CSGuildBattleStamp();
                m_DicStamp.Add(a_Key, GBGuild);
            }
            else
            {
                GBGuild = m_DicStamp[a_Key];
            }
            return GBGuild;
        }

        public CSGuildBattleStamp GetGuildBattleStamp(long a_Key)
        {
            CSGuildBattleStamp GBGuild = null;
            if (m_DicStamp.ContainsKey(a_Key))
            {
                GBGuild = m_DicStamp[a_Key];
            }
            return GBGuild;
        }

        /// <summary>
        /// Same two-step reset for stamps.
        /// </summary>
        public void OnResetStamp()
        {
            CSGuildBattleStamp GBGuild = null;
            Dictionary<long, CSGuildBattleStamp>.Enumerator iter = m_DicStamp.GetEnumerator();
            while (iter.MoveNext())
            {
                GBGuild = iter.Current.Value;
                if (GBGuild != null)
                {
                    GBGuild.Clear();
                }
            }
            m_DicStamp.Clear();
        }

        /// <summary>
        /// Collects distinct guild UIDs from field 12356 of each stamp. Stamps that lack the field
        /// or hold 0 or less are skipped. Stamps holding 7, 7 and 9 give [7, 9].
        /// </summary>
        public List<long> GetGainStampGuildUIDList()
        {
            List<long> UIDList = new List<long>();
            CSGuildBattleStamp guildStampInfo = null;
            Dictionary<long, CSGuildBattleStamp>.Enumerator iter = m_DicStamp.GetEnumerator();
            while (iter.MoveNext())
            {
                guildStampInfo = iter.Current.Value;
                long guildUID;
                if (guildStampInfo != null
                    && guildStampInfo.GetData(12356L, out guildUID)
                    && guildUID > 0)
                {
                    if (!UIDList.Contains(guildUID))
                    {
                        UIDList.Add(guildUID);
                    }
                }
            }

            return UIDList;
        }

        /// <summary>
        /// Counts stamps whose field 12356 equals a_GuildUID. With the stamps above, 7 gives 2 and
        /// 9 gives 1. A UID of 0 or less always gives 0, because stamps with such values are
        /// skipped.
        /// </summary>
        public long GetGuildGainStampCount(long a_GuildUID)
        {
            long GainStampCount = 0;
            CSGuildBattleStamp guildStampInfo = null;
            Dictionary<long, CSGuildBattleStamp>.Enumerator iter = m_DicStamp.GetEnumerator();
            while (iter.MoveNext())
            {
                guildStampInfo = iter.Current.Value;
                long guildUID;
                if (guildStampInfo != null
                    && guildStampInfo.GetData(12356L, out guildUID)
                    && guildUID > 0)
                {
                    if (guildUID == a_GuildUID) { ++GainStampCount; }
                }
            }
            return GainStampCount;
        }
        /// <summary>
        /// Writes one error-level log line per member key, each paired with a_TID. It changes no
        /// data.
        /// </summary>
        public void TestUpdateMember(long a_TID)
        {
            Dictionary<long, CSGuildBattleMember>.Enumerator iter = m_DicMember.GetEnumerator();
            while (iter.MoveNext())
            {
                Debug.LogErrorFormat("MemverAID : {0} Index : {1}", a_TID, iter.Current.Key);
            }
        }
    }
}
