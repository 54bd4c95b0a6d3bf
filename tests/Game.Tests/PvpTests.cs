using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// J22-J25: the 1:1 duel, the free war, the daily and private dungeons and the raids, from the lobby's
	// battle menu (g24_1) and the guild hall (raids) through the game's screens and the stand-in server; then the rules.
	[Collection("Unity world")]
	[TestCaseOrderer("Game.Tests.ByName", "Game.Tests")]
	public class PvpTests : IClassFixture<GameWorld>
	{
		readonly GameWorld w;

		public PvpTests(GameWorld world) { w = world; w.Boot(); }

		static long Var(long v) => CSPlayer.Instance.GetPlayerData(0, v);

		// A battle-menu row opens its screen, after closing what an earlier test left open.
		void Open(string screen, string row)
		{
			w.ToLobby();
			foreach (string s in new[] { screen, "g24_1" })
				TSingleton<UIPrefabManager>.Instance.UIDelete(s);
			w.Click("g2_3_3_1_BattleBtn");
			w.Click(row);
			Assert.True(w.Until(() => GameWorld.IsOpen(screen)), screen);
			w.Until(() => false, 5);
		}

		// A floating message (s6_2) or a label of the screens shows the text.
		static bool Shown(string text) => Object.FindObjectsOfType<UILabel>().Any(l => l.gameObject.activeInHierarchy && l.text != null && l.text.Contains(text));

		// The fight plays out on auto (the battle screen's toggle) to its result screen, whose lobby button
		// goes back to the lobby; the result as g6_1 read it.
		IBattleEnded Fight(string win, string lose, string lobby)
		{
			// The squad's free places (SYS_FORMATION_WARN_LACK_CMD) and an entry's cost are confirmed, each popup once
			// the one before it has gone.
			for (int i = 0; i < 2; i++)
			{
				w.Until(() => false, 5);
				if (!w.Until(() => GameWorld.IsOpen(GameWorld.Popup) || GameWorld.Scene == eGameScene.BATTLE) || GameWorld.Scene == eGameScene.BATTLE)
					break;
				w.Click("9999_2_1_4_Btn");
			}
			Assert.True(w.Until(() => GameWorld.Scene == eGameScene.BATTLE), "battle");
			if (Var(10124) != 1)
				w.Click("8201_2_1_1_AutoToggle");
			Assert.True(w.Until(() => GameWorld.IsOpen(win) || GameWorld.IsOpen(lose), 6000), "result");
			IBattleEnded result = ((CSG6_1)TSingleton<UIPrefabManager>.Instance.GetUIManager("g6_1")).GetBattleEnded();
			w.Click(GameWorld.IsOpen(win) ? win + lobby : lose + lobby);
			Assert.True(w.Until(() => GameWorld.Scene == eGameScene.LOBBY && GameWorld.IsOpen("g2_1")), "lobby");
			return result;
		}

		[Fact]
		public void J22_DuelRanksPlayersAndFightsForATicket()
		{
			Open("g49_1", "g24_1_2_1_1_0_BG");
			Assert.Equal(new long[] { 1002, 1003, 1001 }, CSRankManager.Instance.GetManToManRankList());
			Assert.True(Shown("Rival") && Shown("Ally"), "ranking rows");
			Assert.Single(CSRankManager.Instance.GetManToManAttackList());
			w.Click("g49_1_1_2_2_2_RewardBtn");
			Assert.True(w.Until(() => GameWorld.IsOpen("g49_2") && Shown("Starter Pack")), "reward list");
			w.Click("g49_2_1_1_1_CloseBtn");
			w.Click("g49_1_1_2_3_AttackBtn");
			Assert.True(w.Until(() => Shown("Not enough duel orders.")), "no ticket");
			Assert.Equal(eGameScene.LOBBY, GameWorld.Scene);
			long gold = CSPlayer.Instance.GetMyGold();
			w.Click("g2_16_0_3_4_3_Btn");
			w.Click("9999_2_1_4_Btn");
			Assert.True(w.Until(() => CSPlayer.Instance.GetMyManToManOrder() == 10), "tickets bought");
			Assert.Equal(gold - 10, CSPlayer.Instance.GetMyGold());
			long points = Var(10156);
			w.Click("g49_1_1_2_3_AttackBtn");
			Assert.Equal(1003, ((BattleEnded_MANTOMAN)Fight("g6_18", "g6_19", "_3_0_Lobby")).targetAID);
			Assert.Equal(9, CSPlayer.Instance.GetMyManToManOrder());
			Assert.NotEqual(points, Var(10156));
		}

		[Fact]
		public void J23_FreeWarShowsRoundsAndFightsTheNextPlayerUp()
		{
			Open("g23_1", "g24_1_2_1_4_0_BG");
			long round = CSRankManager.Instance.GetLatestFreeWarBasicNumber();
			Assert.Equal(2, round);
			Assert.Equal(2, CSRankManager.Instance.GetFreeWarNumberList().Count);
			Assert.NotNull(CSRankManager.Instance.GetFreeWarOneUserInfo(round, 1003));
			Assert.True(GameWorld.IsOpen("g23_2"), "ranking tab");
			w.Click("g23_1_2_2_3_3_InfoBtn");
			Assert.True(w.Until(() => GameWorld.IsOpen("g23_7") && Shown("Single reward for rank 1~10")), "reward list");
			w.Click("g23_7_1_1_1_CloseBtn");
			// The hall of fame's button lists the other group (repeat); neither list has a claim: rewards come with the season's end.
			w.Click("g23_1_2_1_3_SharerRanking");
			w.Click("g23_1_2_3_1_2_InfoBtn");
			Assert.True(w.Until(() => Shown("Repeat reward for rank 1~100")), "repeat reward list");
			w.Click("g23_7_1_1_1_CloseBtn");
			// The history lists each round's best: the first round's winner with rank, name, record and points.
			w.Click("g23_1_2_1_2_History");
			UILabel record = null;
			Assert.True(w.Until(() => (record = Object.FindObjectsOfType<UILabel>().FirstOrDefault(l => l.gameObject.activeInHierarchy && l.text == "7 games, 6 wins")) != null), "history rows");
			Assert.Equal(new[] { "1", "Rival", "7 games, 6 wins", "60" }, record.transform.parent.GetComponentsInChildren<UILabel>()
				.Where(l => l.name.StartsWith("g23_3_2_2_1_1_0_3_") && !l.name.EndsWith("Level")).Select(l => l.text));
			w.Click("g23_1_2_1_1_Ranking");
			w.Click("g23_1_2_2_5_3_2_JoinBtn");
			// The result's Next searches again (g23_5), which fights the next one up.
			Assert.Equal(1002, ((BattleEnded_FREEWAR)Fight("g6_6", "g6_7", "_4_2_Next")).targetAID);
			Assert.True(GameWorld.IsOpen("g23_5"), "next search");
			Fight("g6_6", "g6_7", "_4_1_Quit");
			Assert.True(w.Until(() => !CSPlayer.Instance.IsFreeWarJoin()), "left the free war");
		}

		[Fact]
		public void J24_DailyAndPrivateDungeonsRunTheirTroops()
		{
			// Each weekday has its dungeon (Nation 10001 Monday .. 10007 Sunday, NAT_INIT_TYPE): another day's asks for
			// TPOS_BYFORCE_PRICE gold first, today's is entered at once.
			int today = System.DateTime.Now.DayOfWeek == System.DayOfWeek.Sunday ? 7 : (int)System.DateTime.Now.DayOfWeek;
			Open("g27_1", "g24_1_2_1_3_0_BG");
			long gold = CSPlayer.Instance.GetMyGold();
			w.Click("g27_1_2_0_0_" + (today % 7 + 1) + "_Daily");
			w.Click("g27_1_2_1_1_3_1_StartBtn");
			Assert.True(w.Until(() => GameWorld.IsOpen(GameWorld.Popup)), "SYS_DUNGEON_NOT_TODAY");
			w.Click("9999_2_1_5_Btn");
			w.Click("g27_1_2_0_0_" + today + "_Daily");
			// The first troop shows its commander (TPOS_GENERAL_CMD 6, Fenn); of the modes only the first (the nations'
			// NAT_MODE_CLASS 0) is open, the others are masked.
			Assert.True(w.Until(() => GameWorld.Label("g27_1_2_1_1_2_0_2_Level") == "Fenn"), "commander " + GameWorld.Label("g27_1_2_1_1_2_0_2_Level"));
			w.Click("g27_1_2_1_0_3_0_BG");
			Assert.True(w.Until(() => GameWorld.IsOpen("g27_2")), "modes");
			Assert.Equal(new[] { false, true, true }, new[] { "0", "1", "2" }.Select(m => GameObject.Find("g27_2_1_1_" + m + "_1_Mask") != null));
			w.Click("g27_2_0_BG");
			w.Click("g27_1_2_1_1_3_1_StartBtn");
			Fight("g6_12", "g6_13", "_4_1_Lobby");
			Assert.Equal(1, CSPlayer.Instance.myPlayerInfoManager.GetNation(10000 + today).GetVarValue((long)AccountEnums.NationEnums.eVarID.DDUN_ENTER_TODAY));
			Assert.Equal(gold, CSPlayer.Instance.GetMyGold());
			Open("g22_1", "g24_1_2_1_2_0_BG");
			Assert.Equal(new long[] { 101, 102 }, LanvoTra.PlayerData.DungeonManager.Instance.GetPDungeonList());
			Assert.NotNull(CSRankManager.Instance.GetPDunRank(101));
			// The rank tab lists the week's best runs, fastest first.
			w.Click("g22_1_2_1_0_1_RankTab");
			Assert.True(w.Until(() => Shown("01:12.00")), "weekly ranking");
			Assert.Equal(new[] { "Rival", "Tester", "Ally" }, GameWorld.Column("g22_1_2_1_2_0_2_0_Grid", "g22_1_2_1_2_0_2_0_0_2_Name"));
			w.Click("g22_1_2_1_0_0_InfoTab");
			w.Click("g22_1_2_2_1_EnterBtn");
			Fight("g6_12", "g6_13", "_4_1_Lobby");
			Assert.Equal(2, Var((long)LanvoTra.PlayerData.MyInfoPlayer.Type.DUNGEON_PLAY_CNT));
		}

		[Fact]
		public void J25_RaidSummonsOneBossAtATimeAttacksAndRepeats()
		{
			w.ToLobby();
			w.Click("g2_3_3_5_GuildBtn");
			Assert.True(w.Until(() => GameWorld.Scene == eGameScene.GUILDAREA && GameWorld.IsOpen("g1_16")), "guild hall");
			w.Click("g1_16_3_0_1_5_Raid");
			Assert.True(w.Until(() => GameWorld.IsOpen("g31_1")), "g31_1");
			int raids = CSRaidInfo.Instance.GetMyGuildRaidInfoList().Count;
			Assert.True(raids > 0, "raid list");
			Assert.Equal(new long[] { 1002, 1001, 1003 }, CSRaidInfo.Instance.GetRaidPersonalInfoList());
			long gold = CSPlayer.Instance.GetMyGold();
			w.Click("g31_1_2_4_SummonBtn");
			Assert.True(w.Until(() => CSRaidInfo.Instance.GetMyGuildRaidInfoList().Count == raids + 1), "summoned");
			Assert.Equal(gold - 10, CSPlayer.Instance.GetMyGold());
			w.Click("g31_1_2_4_SummonBtn");
			Assert.True(w.Until(() => GameWorld.IsOpen(GameWorld.Notice) && Shown("already summoned")), "one boss at a time");
			w.Click("9999_1_1_4_Btn");
			w.Click("g31_1_1_0_BackBtn");
			// The summoned boss stands on the hall's map: tapping it opens g31_2, whose Attack fights it for a raid seal.
			long boss = 800000 + raids + 1, seals = CSItemBasicInfo.Instance.GetItemAmountTID(71025);
			BattleEnded_RAID Last() => TSingleton<UIPrefabManager>.Instance.GetUIManager("g6_1") is CSG6_1 r && r.GetBattleEnded() is BattleEnded_RAID e ? e : default;
			void Tap(string button)
			{
				w.Click("RaidBoss" + boss);
				Assert.True(w.Until(() => GameWorld.IsOpen("g31_2")), "g31_2");
				w.Click(button);
			}
			void Hit(string button)
			{
				Tap(button);
				if (w.Until(() => GameWorld.IsOpen(GameWorld.Popup) || GameWorld.Scene == eGameScene.BATTLE) && GameWorld.IsOpen(GameWorld.Popup))
					w.Click("9999_2_1_4_Btn");
				Assert.True(w.Until(() => GameWorld.Scene == eGameScene.BATTLE), "battle");
				if (Var(10124) != 1)
					w.Click("8201_2_1_1_AutoToggle");
				Assert.True(w.Until(() => GameWorld.IsOpen("g6_16") || GameWorld.IsOpen("g6_17"), 6000), "result");
			}
			void Back()
			{
				w.Click(GameWorld.IsOpen("g6_16") ? "g6_16_4_1_Guild" : "g6_17_4_1_Guild");
				Assert.True(w.Until(() => GameWorld.Scene == eGameScene.GUILDAREA && GameWorld.IsOpen("g1_16")), "back in the hall");
			}
			Hit("g31_2_2_4_AttackBtn");
			Assert.True(Last().thisdealPoint > 0 && Last().tryCount == 1 && Last().leftHPPer < 100, "damage dealt");
			Assert.Equal(seals - 1, CSItemBasicInfo.Instance.GetItemAmountTID(71025));
			Back();
			// Repeat: the seals left pay for that many attacks; the result screen's countdown sends the next by itself.
			Hit("g31_2_2_6_RepeatBtn");
			Assert.True(w.Until(() => Last().tryCount == 3 && (GameWorld.IsOpen("g6_16") || GameWorld.IsOpen("g6_17")), 12000), "repeated");
			Assert.Equal(seals - 3, CSItemBasicInfo.Instance.GetItemAmountTID(71025));
			Back();
			// The beaten boss left the map; the next one summoned cannot be attacked without seals.
			Assert.Null(GameObject.Find("RaidBoss" + boss));
			w.Click("g1_16_3_0_1_5_Raid");
			w.Click("g31_1_2_4_SummonBtn");
			w.Click("g31_1_1_0_BackBtn");
			boss++;
			Tap("g31_2_2_7_RewardBtn");
			Assert.True(w.Until(() => GameWorld.IsOpen("g46_10") && Shown("Reward for rank 1~10")), "reward list");
			w.Click("g46_10_1_1_1_CloseBtn");
			w.Click("g31_2_2_4_AttackBtn");
			w.Click("9999_2_1_4_Btn");
			Assert.True(w.Until(() => GameWorld.IsOpen(GameWorld.Notice) && Shown("Not enough raid seals")), "no seal");
			w.Click("9999_1_1_4_Btn");
			w.Click("g31_2_1_2_CloseBtn");
			w.Click("g1_16_2_7_ToLobbyBtn");
			Assert.True(w.Until(() => GameWorld.Scene == eGameScene.LOBBY && GameWorld.IsOpen("g2_1")), "lobby");
		}

		// The battle menu counts private dungeon plays in the var the dungeon screen spends (10049) and shows the
		// free war open from the login's global vars; a dungeon outside the player's levels is refused on screen.
		[Fact]
		public void Rules_MenuCountsAndTheDungeonLevelRange()
		{
			Open("g22_1", "g24_1_2_1_2_0_BG");
			long plays = Var((long)LanvoTra.PlayerData.MyInfoPlayer.Type.DUNGEON_PLAY_CNT);
			Assert.True(Shown(plays + "/3"), "plays on the menu");
			Assert.True(Shown(CSUtils.GetLocalString("CSG24_1__16")), "free war open");
			w.Click("g22_1_2_0_1_0_0_Toggle_ixxxi_1");
			w.Click("g22_1_2_2_1_EnterBtn");
			// The squad's free places are confirmed (SYS_FORMATION_WARN_LACK_CMD) before the level check.
			w.Click("9999_2_1_4_Btn");
			Assert.True(w.Until(() => GameWorld.IsOpen(GameWorld.Popup) && Shown("levels 30 to 99")), "level range");
			w.Click("9999_2_1_5_Btn");
			w.Until(() => false, 60);
			Assert.Equal(eGameScene.LOBBY, GameWorld.Scene);
			Assert.Equal(plays, Var((long)LanvoTra.PlayerData.MyInfoPlayer.Type.DUNGEON_PLAY_CNT));
		}
	}
}
