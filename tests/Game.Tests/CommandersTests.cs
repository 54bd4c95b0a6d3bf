using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// J06-J07: the commander roster (list, inspect, lock, leader, sell) and growth (reinforce, exp items, evolution,
	// awakening, class change), from the lobby through the game's screens and the stand-in server; then the rules
	// their replies rest on.
	[Collection("Unity world")]
	[TestCaseOrderer("Game.Tests.ByName", "Game.Tests")]
	public class CommandersTests : IClassFixture<GameWorld>
	{
		readonly GameWorld w;

		public CommandersTests(GameWorld world) { w = world; w.Boot(); }

		static long Silver => CSPlayer.Instance.GetMySilver();
		static long Var(long cmd, int var) => CSPlayer.Instance.GetCommander(cmd)?.GetVarValue(var) ?? -1;
		static List<long> Roster => CSPlayer.Instance.GetPlayerNation().GetCommanderIDList();
		static long Amount(long tid) => CSItemBasicInfo.Instance.GetItemAmountTID(tid);
		void Tap(long uid) => w.Tap("g3_1_2_2_1_1_Grid", uid, "g3_1_2_2_1_1_1_0_12_Col");

		// The result effect (g7_4) plays, then puts the roster back to its info mode.
		void Result()
		{
			Assert.True(w.Until(() => GameWorld.IsOpen("g7_4")), "result");
			Assert.True(w.Until(() => !GameWorld.IsOpen("g7_4")), "result over");
		}

		void Open(long cmd)
		{
			w.ToLobby();
			TSingleton<UIPrefabManager>.Instance.UIDelete("g7_4");
			if (GameWorld.IsOpen("g3_1"))
				w.Click("g3_1_1_1_BackBtn");
			w.Until(() => false, 5);
			w.Click("g2_3_3_4_ChampionBtn");
			Assert.True(w.Until(() => GameWorld.IsOpen("g3_1")));
			// The squad toggle's start-up change resets the roster's selection: it comes before the tap.
			w.Until(() => false, 5);
			Tap(cmd);
			Assert.True(w.Until(() => GameWorld.IsOpen("g3_30")), "commander card");
		}

		[Fact]
		public void J06_RosterLocksSetsTheLeaderAndSells()
		{
			Open(2);
			Assert.Subset(new HashSet<long>(Roster), new HashSet<long> { 1, 2, 3, 4, 5 });
			// The card's strength is the commander's (var 106), as the other screens show it.
			Assert.Equal(Var(2, 106).ToString(), GameWorld.Label("g3_30_0_0_0_6_0_1_1_Value"));
			// The roster's money shows in the top bar it opens (g2_16).
			Assert.Equal(Silver.ToString("N0"), GameObject.Find("g2_16_0_3_3_2_Label").GetComponent<UILabel>().text);
			// Each reply puts the roster back to its info mode.
			w.Click("g3_30_0_0_1_5_LockBtn");
			Assert.True(w.Until(() => CSCMDBasicInfo.Instance.IsCommanderLock(2) && w.Answered()), "locked");
			w.Click("g3_30_0_0_1_4_ReaderBtn");
			Assert.True(w.Until(() => CSPlayer.Instance.GetLeaderCommander() == 2 && w.Answered()), "leader");

			w.Click("g3_1_2_1_2_2_1_1_Btn");
			w.Click("g3_4_1_3_1_EnterBtn");
			Assert.True(w.Until(() => GameWorld.IsOpen(GameWorld.Notice)), "nothing chosen: SYS_CMD_NEED_MATERIAL_CMD");
			w.Click("9999_1_1_4_Btn");
			long silver = Silver;
			Tap(5);
			w.Click("g3_4_1_3_1_EnterBtn");
			w.Click("g3_21_3_1_RegisterBtn");
			Assert.True(w.Until(() => !Roster.Contains(5) && Silver == silver + 200), "sold for CMD_SELL_PRICE");
		}

		[Fact]
		public void J07_GrowthFromTheRosterCard()
		{
			Open(1);
			w.Click("g3_30_0_0_1_0_ReinforceBtn");
			Assert.True(w.Until(() => GameWorld.IsOpen("g3_17")));
			long silver = Silver, item10 = Amount(10);
			Tap(4);
			w.Click("g3_17_1_4_1_EnchantBtn");
			if (GameWorld.IsOpen("g3_21"))
				w.Click("g3_21_3_1_RegisterBtn");
			Result();
			Assert.DoesNotContain(4L, Roster);
			// Commander 4 (grade 1, level 0) gives CMDProvide.CMDPRV_REQ_1 row 1 and costs CMDPRV_REQ_RES_1.
			Assert.Equal(CSVDataParser.Instance.GetCSVIntData("CMDProvide", "CMDPRV_REQ_1", 1), Var(1, 110));
			Assert.Equal(silver - CSVDataParser.Instance.GetCSVIntData("CMDProvide", "CMDPRV_REQ_RES_1", 1), Silver);

			// Evolution: commander 6 (grade 1 at its top level and enchant) takes commander 7 of its grade, and
			// CMDMastery row 301's item 10 and silver.
			Open(6);
			silver = Silver;
			w.Click("g3_30_0_0_1_2_EvolutionBtn");
			Assert.True(w.Until(() => GameWorld.IsOpen("g3_18")), "evolution");
			Tap(7);
			w.Click("g3_18_1_4_1_EnchantBtn");
			Result();
			Assert.True(w.Until(() => GameWorld.Label("g3_30_0_0_0_3_Level") == "Lv.25/30"), "a grade higher: " + GameWorld.Label("g3_30_0_0_0_3_Level"));
			Assert.Equal(2, Var(6, 114));
			Assert.DoesNotContain(7L, Roster);
			Assert.Equal(silver - 1000, Silver);

			// Exp items (g3_26 lists the tomes 74001-74061): two of 500 exp take commander 3 (grade 1, level 1, no
			// exp) through EXP_REQ_1 rows 1-4 (100 .. 400).
			Open(3);
			w.Click("g3_30_0_0_0_12_CmdExpBtn");
			Assert.True(w.Until(() => GameWorld.IsOpen("g3_26")), "exp items");
			w.Click("g3_26_2_5_2_UpBtn");
			w.Click("g3_26_2_5_2_UpBtn");
			w.Click("g3_26_2_3_UseBtn");
			Assert.True(w.Until(() => GameWorld.Label("g3_30_0_0_0_3_Level") == "Lv.5/25"), GameWorld.Label("g3_30_0_0_0_3_Level"));
			// The level-up effect ends by setting the roster's selection free.
			Assert.True(w.Until(w.Answered), "effect over");
			Assert.Equal(0, Var(3, 117));
			Assert.Equal(3, Amount(74001));

			// Awakening: commander 3 takes commander 8, of the awakening-material type (CMD_REQ_MATERIAL 4) and its form.
			Open(3);
			w.Click("g3_30_0_0_1_1_AwakeningBtn");
			Assert.True(w.Until(() => GameWorld.IsOpen("g3_24")), "awakening");
			Tap(8);
			Assert.Equal("Awakening material", GameWorld.Label("g3_24_1_2_1_0_5_1_Name"));
			Assert.Contains("Strength +5 ", GameWorld.Label("g3_24_1_3_5_2_3_Value"));
			w.Click("g3_24_1_4_1_EnchantBtn");
			Result();
			Assert.Equal(1, Var(3, 115));
			// The strength it previewed (50 +5, CMDMastery row 301's CMDAWK_STR).
			Assert.Equal(55, Var(3, 106));
			Assert.DoesNotContain(8L, Roster);
			// Awakened as far as its grade, it is offered no more.
			w.Click("g3_30_0_0_1_1_AwakeningBtn");
			Assert.False(w.Until(() => GameWorld.IsOpen("g3_24"), 20), "awakening past the grade");

			// Class change (g3_8): commander 1's class, Mos 1, is offered Mos 4 of its type for MOSChange row 103's item 10.
			Open(1);
			w.Click("g3_8_1_3_2_ChangeBtn");
			Assert.True(w.Until(() => GameWorld.IsOpen("g3_20")), "class change");
			// The current class's toggle starts on, choosing it: the new class is chosen after.
			w.Until(() => false, 5);
			Assert.Equal("Infantry", GameWorld.Label("g3_20_2_1_2_1_Name"));
			w.Click("g3_20_2_2_2_0_0_Cell_0x0_ixxxi_0");
			w.Click("g3_20_2_5_1_ChangeBtn");
			Assert.True(w.Until(() => Var(1, 125) == 4 && GameWorld.IsOpen(GameWorld.Notice)), "SYS_CMD_MOS_CHANGE_RESULT");
			w.Click("9999_1_1_4_Btn");
			Assert.Equal(item10 - 3, Amount(10));
		}

		[Fact]
		public void R1_ALockedLeaderIsNotSold()
		{
			w.ToLobby();
			TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_SELL_CMD_BIN_VAR10(new List<long> { 2 });
			Assert.True(w.Until(w.Answered), "answered");
			Assert.Contains(2L, Roster);
		}

		// What the growth screens check before a request: an amount of exp items, the top level for evolution, another
		// class to change to.
		[Fact]
		public void R2_GrowthIsRefusedForWhatTheScreensCheck()
		{
			Open(3);
			w.Click("g3_30_0_0_0_12_CmdExpBtn");
			Assert.True(w.Until(() => GameWorld.IsOpen("g3_26")), "exp items");
			long tomes = Amount(74001);
			w.Click("g3_26_2_3_UseBtn");
			w.Until(() => false, 20);
			Assert.Equal(tomes, Amount(74001));
			w.Click("g3_26_1_0_2_ExitBtn");
			// Commander 3 is below its top level and enchant.
			w.Click("g3_30_0_0_1_2_EvolutionBtn");
			Assert.False(w.Until(() => GameWorld.IsOpen("g3_18"), 20), "evolution below the top level");

			// The class change screen opens on the current class: nothing to change to.
			Open(1);
			w.Click("g3_8_1_3_2_ChangeBtn");
			Assert.True(w.Until(() => GameWorld.IsOpen("g3_20")), "class change");
			w.Until(() => false, 5);
			long mos = Var(1, 125);
			w.Click("g3_20_2_5_1_ChangeBtn");
			Assert.False(w.Until(() => !GameWorld.IsOpen("g3_20"), 20), "the same class");
			Assert.Equal(mos, Var(1, 125));
			w.Click("g3_20_3_2_ExitBtn");
		}
	}
}
