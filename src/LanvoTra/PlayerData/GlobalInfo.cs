/*
 * Holds the global variables as one shared store keyed by var id, created on first access to
 * Instance. UpdateDataPair first stores every incoming pair through InventoryBase, then, once the
 * player's DB data has downloaded, sends refresh messages to the main UI panels whose buttons
 * depend on particular ids. The getters read single ids from the same table and either return the
 * raw value or format a stored timestamp as "MM / dd , HH:mm" text.
 */
namespace LanvoTra.PlayerData
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class GlobalInfo : InventoryBase
    {
        // Global var ids.
        public enum enTableColumn { GlobalState_FreeWarQuitState = 12012 }

        /// <summary>
        /// Backing field for Instance; stays null until the getter first runs.
        /// </summary>
        private static GlobalInfo instance = null;

        public GlobalInfo()
        {
        }

        public static GlobalInfo Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GlobalInfo();
                }
                return instance;
            }
        }

        public override void Update(long var, long Val, out bool IsNew)
        {
            base.Update(var, Val, out IsNew);
        }

        public void Init()
        {
        }

        /// <summary>
        /// Calls base first so that any panel refreshed below reads the values just stored.
        /// </summary>
        public override void UpdateDataPair(List<VarDataPair> DataList)
        {
            base.UpdateDataPair(DataList);
            // Before the DB download completes, pairs are stored but no UI messages are sent.
            if (CSPlayer.Instance.IsDBDataDownLoaded)
            {
                int index = 0;
                while (index < DataList.Count)
                {
                    // Null entries are skipped here, but the base call above has already been
                    // applied to the whole list.
                    if (DataList[index] != null)
                    {
                        VarDataPair pair = DataList[index];
                        if (pair.Var == 12010L)
                        {
                            // A message goes out only when the panel named here is managed; the
                            // final argument names the child inside that panel to refresh.
                            if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g2_3"))
                            {
                                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g2_3", UIMessage.UI_UPDATE_IN_CHILDRENS, 0L, 0L, "g2_3_3_11_WorldBtn");
                            }
                        }
                        else if (pair.Var == 12011L)
                        {
                            if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g2_1"))
                            {
                                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g2_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0L, 0L, "g2_1_2_0_FreeWarBtn");
                            }
                        }
                        else if (pair.Var == 12204L)
                        {
                            if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g2_1"))
                            {
                                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g2_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0L, 0L, "g2_1_2_1_ShareServerBtn");
                            }
                        }
                        else if (pair.Var == 12002L)
                        {
                            if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g2_1"))
                            {
                                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g2_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0L, 0L, "g2_1_1_6_SeasonInfo");
                            }
                        }
                    }
                    index++;
                }
            }
        }

        /// <summary>
        /// GetData replaces the initial 0 with GlobalVar.ErrorValue when 12207 is missing, so a
        /// missing value is still converted and formatted as a date.
        /// </summary>
        public string GetFIN_GLOVAR_COMPE_ENDTIME()
        {
            long val = 0L;
            this.GetData(12207L, out val);
            if (CSUtils.IsDebug())
            {
                Debug.Log("FIN_GLOVAR_COMPE_ENDTIME = " + val);
            }
            DateTime time = CSUtils.GetConvertedDateTimeFromLong(val);
            return string.Format("{0:MM / dd , HH:mm}", time);
        }

        /// <summary>
        /// Same read and format as the method above, for var 12208, including the debug log.
        /// </summary>
        public string GetFIN_GLOVAR_FLAGWAR_ENDTIME()
        {
            long val = 0L;
            this.GetData(12208L, out val);
            if (CSUtils.IsDebug())
            {
                Debug.Log("FIN_GLOVAR_FLAGWAR_ENDTIME = " + val);
            }
            DateTime time = CSUtils.GetConvertedDateTimeFromLong(val);
            return string.Format("{0:MM / dd , HH:mm}", time);
        }

        /// <summary>
        /// Same read and format for var 12219, without debug logging.
        /// </summary>
        public string GetFIN_GLOVAR_GUILDRAID_ENDTIME()
        {
            long val = 0L;
            this.GetData(12219L, out val);
            DateTime time = CSUtils.GetConvertedDateTimeFromLong(val);
            return string.Format("{0:MM / dd , HH:mm}", time);
        }

        /// <summary>
        /// Same read and format for var 12220.
        /// </summary>
        public string GetFIN_GLOVAR_PK_ENDTIMEE()
        {
            long val = 0L;
            this.GetData(12220L, out val);
            DateTime time = CSUtils.GetConvertedDateTimeFromLong(val);
            return string.Format("{0:MM / dd , HH:mm}", time);
        }

        /// <summary>
        /// Only the ten ids from Construct_TimeLine_UNIQUEID to that id plus 9 read var 12205; any
        /// other TimeID returns 0.
        /// </summary>
        public long GetMaxCoolTime(long TimeID)
        {
            long val = 0L;
            if ((TimeID >= GlobalVar.Construct_TimeLine_UNIQUEID) && (TimeID <= (GlobalVar.Construct_TimeLine_UNIQUEID + 9L)))
            {
                this.GetData(12205L, out val);
            }
            return val;
        }

        /// <summary>
        /// Returns a flag rather than a day count: with last turn 5 and stored turn 8 it returns 1,
        /// and with both at 8 it returns 0.
        /// </summary>
        public long GetPassedDay(long LastTurn)
        {
            long currentTurn = 0L;
            this.GetData(12006L, out currentTurn);
            if (LastTurn < currentTurn)
            {
                return 1L;
            }
            return 0L;
        }

        /// <summary>
        /// True when var 12210 holds a positive value; when the var is absent, the result depends
        /// on the sign of GlobalVar.ErrorValue.
        /// </summary>
        public bool IsPresentIng()
        {
            long val = 0L;
            this.GetData(12210L, out val);
            if (val <= 0L)
            {
                return false;
            }
            return true;
        }

        public long GetSeason()
        {
            // Returns GlobalVar.ErrorValue when var 12002 is not stored.
            return this.GetVarValue(12002L);
        }

        public string GetSeasonMapName()
        {
            string str = string.Empty;
            long season = this.GetSeason();
            // The range check comes before the int cast, so out-of-range seasons (including the
            // error value) never reach the switch and get the empty string.
            if ((season >= 0L) && (season <= 4L))
            {
                switch ((int) season)
                {
                    // Seasons 0 and 1 share the first lobby map.
                    case 0:
                        return "LobbyMap01";

                    case 1:
                        return "LobbyMap01";

                    case 2:
                        return "LobbyMap02";

                    case 3:
                        return "LobbyMap03";

                    case 4:
                        return "LobbyMap04";
                }
            }
            return str;
        }
    }
}
