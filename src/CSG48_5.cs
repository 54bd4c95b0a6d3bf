/*
 * Shows a two-sided results board for a tournament between two guild teams, where each side has a
 * guild title, a result image, column headers and a scrolling list of member rows. InitUIManager
 * registers a callback under each control name, and each callback returns the text or image name
 * for its control. InitUI fills the left and right grids from the dungeon rank key lists, giving
 * each row a player id and a zero-based position. The row callbacks turn those into rank, role,
 * name and stat values. UpdateWinner stores the winning team in mWinnerTeam and asks the two
 * result controls to update, so they redraw from that field.
 */
using System.Collections.Generic;
using UnityEngine;
using LanvoTra.PlayerData;
using LanvoTra;

public class CSG48_5 : UIManager2
{
        /// <summary>
        /// Winning team as a DungeonTeamType value, compared with Tournament_1 and Tournament_2 by
        /// the result callbacks. 0 means no result yet, so both result images stay empty until
        /// UpdateWinner sets a positive value.
        /// </summary>
        private long mWinnerTeam = 0;

        public CSG48_5()
        {
        }

        // ------------------------------------------------------------
        protected override void
            OnDestroy()
        {
                // Cleanup is left to the inherited Release when Unity destroys this component.
                Release();
        }

        // ------------------------------------------------------------
        protected override void
            InitUIManager()
        {
                base.InitUIManager ();

                // set SpecialControlHandler
                SpecialControlHandler.Add("g48_5_2_0_0_0_Label", Onxxx_GWarLeftGuildName);
                // Control names with _0_ after g48_5_2 belong to the left team panel and names
                // with _1_ belong to the right panel; the same pairing repeats for every group
                // below.
                SpecialControlHandler.Add("g48_5_2_1_0_0_Label", Onxxx_GWarRightGuildName);

                SpecialControlHandler.Add("g48_5_2_0_0_1_Result", Onxxx_GWarLeftResult);
                SpecialControlHandler.Add("g48_5_2_1_0_1_Result", Onxxx_GWarRightResult);

                // Both teams' column headers share one callback per column, because headers are
                // fixed localized strings that carry no per-row data.
                SpecialControlHandler.Add("g48_5_2_0_1_0_0_Name", Onxxx_GWarUserRankColumn);
                SpecialControlHandler.Add("g48_5_2_0_1_0_1_Name", Onxxx_GWarUserRoleNameColumn);
                SpecialControlHandler.Add("g48_5_2_0_1_0_2_Name", Onxxx_GWarUserNameColumn);
                SpecialControlHandler.Add("g48_5_2_0_1_0_3_Name", Onxxx_GWarUserWinCountColumn);
                SpecialControlHandler.Add("g48_5_2_0_1_0_4_Name", Onxxx_GWarUserLoseCountColumn);
                SpecialControlHandler.Add("g48_5_2_0_1_0_5_Name", Onxxx_GWarUserPointCountColumn);

                SpecialControlHandler.Add("g48_5_2_1_1_0_0_Name", Onxxx_GWarUserRankColumn);
                SpecialControlHandler.Add("g48_5_2_1_1_0_1_Name", Onxxx_GWarUserRoleNameColumn);
                SpecialControlHandler.Add("g48_5_2_1_1_0_2_Name", Onxxx_GWarUserNameColumn);
                SpecialControlHandler.Add("g48_5_2_1_1_0_3_Name", Onxxx_GWarUserWinCountColumn);
                SpecialControlHandler.Add("g48_5_2_1_1_0_4_Name", Onxxx_GWarUserLoseCountColumn);
                SpecialControlHandler.Add("g48_5_2_1_1_0_5_Name", Onxxx_GWarUserPointCountColumn);

                // These are the row cell callbacks. The same six serve both grids, because every
                // value comes from the row's own key and not from which side the row is on.
                SpecialControlHandler.Add("g48_5_2_0_2_0_0_1_Rank", Onxxx_GWarUserRank);
                SpecialControlHandler.Add("g48_5_2_0_2_0_0_2_Position", Onxxx_GWarUserRoleName);
                SpecialControlHandler.Add("g48_5_2_0_2_0_0_3_Name", Onxxx_GWarUserName);
                SpecialControlHandler.Add("g48_5_2_0_2_0_0_4_Win", Onxxx_GWarUserWinCount);
                SpecialControlHandler.Add("g48_5_2_0_2_0_0_5_Lose", Onxxx_GWarUserLoseCount);
                SpecialControlHandler.Add("g48_5_2_0_2_0_0_6_Poinit", Onxxx_GWarUserPointCount);

                SpecialControlHandler.Add("g48_5_2_1_2_0_0_1_Rank", Onxxx_GWarUserRank);
                SpecialControlHandler.Add("g48_5_2_1_2_0_0_2_Position", Onxxx_GWarUserRoleName);
                SpecialControlHandler.Add("g48_5_2_1_2_0_0_3_Name", Onxxx_GWarUserName);
                SpecialControlHandler.Add("g48_5_2_1_2_0_0_4_Win", Onxxx_GWarUserWinCount);
                SpecialControlHandler.Add("g48_5_2_1_2_0_0_5_Lose", Onxxx_GWarUserLoseCount);
                SpecialControlHandler.Add("g48_5_2_1_2_0_0_6_Poinit", Onxxx_GWarUserPointCount);

                // The close button is wired by method name to OnBackButton, which this class
                // inherits rather than overrides.
                InitButtonHandler();
        }

        // ------------------------------------------------------------
        protected void
            InitButtonHandler()
        {
                EventButtonAdder("g48_5_1_0_Close", "OnBackButton");
        }

        // ------------------------------------------------------------
        private string
            Onxxx_GWarLeftGuildName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
        {
                resultType = ScriptNameType.StringName;

                string rStr = "";
                // The left title uses the Tournament_1 team's guild. A guild id of 0 or less, or
                // an id that matches no guild, leaves the title empty.
                long guildID = DungeonManager.Instance.GetDunTeamGuildID(DungeonTeamType.Tournament_1);
                if(guildID > 0)
                {
                        Guild guild = GuildManager.Instance.Find_Guild(guildID);
                        if(guild != null)
                        {
                                // The title is the guild name, a space, then the localized
                                // CSG48_5__7 text, which the right title also uses.
                                rStr = guild.Name + " " + CSUtils.GetLocalString("CSG48_5__7");
                        }
                }
                return rStr;
        }
        
        // ------------------------------------------------------------
        private string
            Onxxx_GWarRightGuildName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
        {
                resultType = ScriptNameType.StringName;

                string rStr = "";
                // Same as the left title, but for the Tournament_2 team.
                long guildID = DungeonManager.Instance.GetDunTeamGuildID(DungeonTeamType.Tournament_2);
                if(guildID > 0)
                {
                        Guild guild = GuildManager.Instance.Find_Guild(guildID);
                        if(guild != null)
                        {
                                rStr = guild.Name + " " + CSUtils.GetLocalString("CSG48_5__7");
                        }
                }
                return rStr;
        }

        // ------------------------------------------------------------
        private string
            Onxxx_GWarLeftResult(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
        {
                // Returns an image name rather than text, so the result control shows a sprite.
                resultType = ScriptNameType.ImageName;

                string rStr = "";
                // With no winner recorded, the empty name leaves the image blank. Example: if
                // mWinnerTeam equals Tournament_1, the left side gets GuildLeague_1055, and the
                // right callback gets GuildLeague_1056 because the value does not equal
                // Tournament_2.
                if(mWinnerTeam > 0)
                {
                        if(mWinnerTeam == (int)DungeonTeamType.Tournament_1)
                        {
                                rStr = "GuildLeague_1055";
                        }
                        else
                        {
                                rStr = "GuildLeague_1056";
                        }
                }
                return rStr;
        }

        // ------------------------------------------------------------
        private string
            Onxxx_GWarRightResult(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
        {
                resultType = ScriptNameType.ImageName;

                string rStr = "";
                if(mWinnerTeam > 0)
                {
                        // Mirrors the left check. Any positive winner other than Tournament_2
                        // gives GuildLeague_1056 here, so a value matching neither team would give
                        // both sides that image.
                        if(mWinnerTeam == (int)DungeonTeamType.Tournament_2)
                        {
                                rStr = "GuildLeague_1055";
                        }
                        else
                        {
                                rStr = "GuildLeague_1056";
                        }
                }
                return rStr;
        }

        // ------------------------------------------------------------
        private string
            Onxxx_GWarUserRankColumn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
        {
                // Column header callbacks ignore all their arguments and return the same localized
                // string every time they are asked.
                resultType = ScriptNameType.StringName;

                string rStr = "";
                
                rStr = CSUtils.GetLocalString("CSG48_5__1");
                
                return rStr;
        }

        // ------------------------------------------------------------
        private string
            Onxxx_GWarUserRoleNameColumn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
        {
                resultType = ScriptNameType.StringName;

                string rStr = "";
                
                rStr = CSUtils.GetLocalString("CSG48_5__2");
                
                return rStr;
        }

        // ------------------------------------------------------------
        private string
            Onxxx_GWarUserNameColumn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
        {
                resultType = ScriptNameType.StringName;

                string rStr = "";
                
                rStr = CSUtils.GetLocalString("CSG48_5__3");
                
                return rStr;
        }

        // ------------------------------------------------------------
        private string
            Onxxx_GWarUserWinCountColumn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
        {
                resultType = ScriptNameType.StringName;

                string rStr = "";
                
                rStr = CSUtils.GetLocalString("CSG48_5__4");
                
                return rStr;
        }

        // ------------------------------------------------------------
        private string
            Onxxx_GWarUserLoseCountColumn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
        {
                resultType = ScriptNameType.StringName;

                string rStr = "";
                
                rStr = CSUtils.GetLocalString("CSG48_5__5");
                
                return rStr;
        }

        // ------------------------------------------------------------
        private string
            Onxxx_GWarUserPointCountColumn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
        {
                resultType = ScriptNameType.StringName;

                string rStr = "";
                
                rStr = CSUtils.GetLocalString("CSG48_5__6");
                
                return rStr;
        }

        // ------------------------------------------------------------
        private string
            Onxxx_GWarUserRank(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
        {
                resultType = ScriptNameType.StringName;

                string rStr = "";
                
                // keyValue is Player cs_pid
                if(keyValue > 0)
                {
                        // Rank is one-based and comes from KeyVar, matching the zero-based i that
                        // the list updates pass to SetKeyName. Position 0 shows 1 and position 4
                        // shows 5. Rows without a player id show nothing.
                        rStr = (KeyVar + 1).ToString();
                }

                return rStr;
        }

        // ------------------------------------------------------------
        private string
            Onxxx_GWarUserRoleName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
        {
                resultType = ScriptNameType.StringName;

                string rStr = "";
                
                // keyValue is Player cs_pid
                if(keyValue > 0)
                {
                        // get Guild
                        long guildId = CSPlayer.Instance.Get_GuildID(keyValue);
                        // The role is found by walking from player id to guild id, then to the
                        // guild, then to the member record. A failure at any step leaves the cell
                        // empty.
                        Guild guild = GuildManager.Instance.Find_Guild(guildId);
                        if(guild != null)
                        {
                                GuildMember gm = guild.Find_Member(keyValue);
                                if(gm != null)
                                {
                                        GWAR_ROLE memberType = gm.GetGuildMemberRole();
                                        // GuildManager turns the member's war role value into
                                        // display text.
                                        rStr = GuildManager.Instance.GetStrGuildWarRole(memberType);
                                }
                        }
                }

                return rStr;
        }
        
        // ------------------------------------------------------------
        private string
            Onxxx_GWarUserName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
        {
                resultType = ScriptNameType.StringName;

                string rStr = "";
                
                // keyValue is Player cs_pid
                if(keyValue > 0)
                {
                        // The name comes from CSUsersInfo by player id, not from the guild member
                        // record, so it needs no guild lookup.
                        rStr = CSUsersInfo.Instance.GetPlayerName(keyValue);
                }

                return rStr;
        }
        
        // ------------------------------------------------------------
        private string
            Onxxx_GWarUserWinCount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
        {
                resultType = ScriptNameType.StringName;

                string rStr = "";
                
                // keyValue is Player cs_pid
                if(keyValue > 0)
                {
                        // Uses the same player-to-member lookup as the role cell. The win count is
                        // the member's variable 18112 printed as a number; the lose and point
                        // cells differ only in the key they read.
                        long guildId = CSPlayer.Instance.Get_GuildID(keyValue);
                        Guild guild = GuildManager.Instance.Find_Guild(guildId);
                        if(guild != null)
                        {
                                GuildMember gm = guild.Find_Member(keyValue);
                                if(gm != null)
                                {
                                        rStr = gm.GetVarValue(18112L).ToString();
                                }
                        }
                }

                return rStr;
        }

        // ------------------------------------------------------------
        private string
            Onxxx_GWarUserLoseCount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
        {
                resultType = ScriptNameType.StringName;

                string rStr = "";
                
                // keyValue is Player cs_pid
                if(keyValue > 0)
                {
                        long guildId = CSPlayer.Instance.Get_GuildID(keyValue);
                        Guild guild = GuildManager.Instance.Find_Guild(guildId);
                        if(guild != null)
                        {
                                GuildMember gm = guild.Find_Member(keyValue);
                                if(gm != null)
                                {
                                        // Lose count reads variable 18113 from the member record
                                        // found in the same way.
                                        rStr = gm.GetVarValue(18113L).ToString();
                                }
                        }
                }

                return rStr;
        }

        // ------------------------------------------------------------
        private string
            Onxxx_GWarUserPointCount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
        {
                resultType = ScriptNameType.StringName;

                string rStr = "";
                
                // keyValue is Player cs_pid
                if(keyValue > 0)
                {
                        long guildId = CSPlayer.Instance.Get_GuildID(keyValue);
                        Guild guild = GuildManager.Instance.Find_Guild(guildId);
                        if(guild != null)
                        {
                                GuildMember gm = guild.Find_Member(keyValue);
                                if(gm != null)
                                {
                                        // Point count reads variable 18115 from the member record
                                        // found in the same way.
                                        rStr = gm.GetVarValue(18115L).ToString();
                                }
                        }
                }

                return rStr;
        }


        // ------------------------------------------------------------
        // ------------------------------------------------------------
        private void
            UpdateLeftList()
        {
                List<long> keyList = new List<long>();
                // The empty list created above is replaced at once by the Tournament_1 key list.
                // Each key is a player id, and the order of this list sets each row's position and
                // therefore its displayed rank.
                keyList = DungeonManager.Instance.GetKeyListByGWarRank(DungeonTeamType.Tournament_1);
                GameObject listObj = GetGameObject("g48_5_2_0_2_0_Grid");
                // If the grid object or its UIReuseGrid component is missing, the refresh stops
                // here and whatever rows were shown before stay in place.
                if(listObj == null)
                {
                        return;
                }
                UIReuseGrid ReuseGrid = listObj.GetComponent<UIReuseGrid>();
                if( ReuseGrid == null )
                {
                        return;
                }
                // InitData runs only on the first refresh; later calls reuse the grid that is
                // already set up.
                if( !ReuseGrid.IsInit() )
                {
                        ReuseGrid.InitData(null);
                }
                // Old rows are cleared before new ones are added, so repeated calls do not pile up
                // duplicates. An empty key list leaves the grid with no rows.
                ReuseGrid.ClearItem(false);

                for(int i = 0; i < keyList.Count; ++i)
                {   
                        UIReuseContentsData rcdata = new UIReuseContentsData();
                        // Each row carries the player id as its key value and the index i as its
                        // key name; the rank callback turns that index into i + 1.
                        rcdata.SetKeyValue(keyList[i]);
                        rcdata.SetKeyName(i);
                        ReuseGrid.AddItem(rcdata, false);
                }
                // Cells are refreshed once, after all rows have been added.
                ReuseGrid.UpdateAllCellData();
        }

        // ------------------------------------------------------------
        private void
            UpdateRightList()
        {
                List<long> keyList = new List<long>();
                // Same refresh as UpdateLeftList, but for the Tournament_2 team and the right-hand
                // grid.
                keyList = DungeonManager.Instance.GetKeyListByGWarRank(DungeonTeamType.Tournament_2);
                GameObject listObj = GetGameObject("g48_5_2_1_2_0_Grid");
                if(listObj == null)
                {
                        return;
                }
                UIReuseGrid ReuseGrid = listObj.GetComponent<UIReuseGrid>();
                if( ReuseGrid == null )
                {
                        return;
                }
                if( !ReuseGrid.IsInit() )
                {
                        ReuseGrid.InitData(null);
                }
                ReuseGrid.ClearItem(false);

                for(int i = 0; i < keyList.Count; ++i)
                {   
                        UIReuseContentsData rcdata = new UIReuseContentsData();
                        rcdata.SetKeyValue(keyList[i]);
                        rcdata.SetKeyName(i);
                        ReuseGrid.AddItem(rcdata, false);
                }
                ReuseGrid.UpdateAllCellData();
        }
        
        // ------------------------------------------------------------
        public void
            InitUI()
        {
                // Fills both lists only. The result images depend on UpdateWinner, not on this
                // call.
                UpdateLeftList();
                UpdateRightList();
        }

        public void
            UpdateWinner(long winner = 0)
        {
                // The field is set before the update messages are sent, so the result callbacks
                // read the new winner when the g48_5 window under uimainroot updates its two
                // result controls. Calling with no argument resets the field to 0 and blanks both
                // images.
                mWinnerTeam = winner;
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g48_5", UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, 0, "g48_5_2_0_0_1_Result");
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g48_5", UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, 0, "g48_5_2_1_0_1_Result");
        }
}
