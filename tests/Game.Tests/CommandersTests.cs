using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// J06-J07: the commander roster (list, inspect, lock, leader, sell) and growth (reinforce), from the lobby
	// through the game's screens and the stand-in server; then the rules their replies rest on.
	[Collection("Unity world")]
	[TestCaseOrderer("Game.Tests.ByName", "Game.Tests")]
	public class CommandersTests : IClassFixture<GameWorld>
	{
		readonly GameWorld w;

		public CommandersTests(GameWorld world) { w = world; w.Boot(); }

		static long Silver => CSPlayer.Instance.GetMySilver();
		static long Var(long cmd, int var) => CSPlayer.Instance.GetCommander(cmd)?.GetVarValue(var) ?? -1;
		static List<long> Roster => CSPlayer.Instance.GetPlayerNation().GetCommanderIDList();

		// A tap on the control of the list cell that shows uid (a reuse grid cell's param 0, a grid builder cell's par1).
		internal static void Tap(GameWorld w, string grid, long uid, string control)
		{
			Transform g = GameObject.Find(grid).transform;
			NGUIGridBuilder builder = g.GetComponent<NGUIGridBuilder>();
			foreach (Transform c in g.GetComponentsInChildren<Transform>())
				if (c.name == control && c.gameObject.activeInHierarchy && c.GetComponent<UIContents>() is UIContents u
					&& (builder != null ? builder.GetSortData_Par1((int)u.GetKeyValue()) : u.GetParam(0)) == uid)
				{
					UICamera.Click(c.gameObject);
					w.Until(() => false, 10);
					return;
				}
			Assert.Fail("no cell " + uid + " in " + grid);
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
			Tap(w, "g3_1_2_2_1_1_Grid", cmd, "g3_1_2_2_1_1_1_0_12_Col");
			Assert.True(w.Until(() => GameWorld.IsOpen("g3_30")), "commander card");
		}

		[Fact]
		public void J06_RosterLocksSetsTheLeaderAndSells()
		{
			Open(2);
			Assert.Subset(new HashSet<long>(Roster), new HashSet<long> { 1, 2, 3, 4, 5 });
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
			Tap(w, "g3_1_2_2_1_1_Grid", 5, "g3_1_2_2_1_1_1_0_12_Col");
			w.Click("g3_4_1_3_1_EnterBtn");
			w.Click("g3_21_3_1_RegisterBtn");
			Assert.True(w.Until(() => !Roster.Contains(5) && Silver == silver + 200), "sold for CMD_SELL_PRICE");
		}

		[Fact]
		public void J07_ReinforceSpendsAMaterialCommanderForMastery()
		{
			Open(1);
			w.Click("g3_30_0_0_1_0_ReinforceBtn");
			Assert.True(w.Until(() => GameWorld.IsOpen("g3_17")));
			long silver = Silver;
			Tap(w, "g3_1_2_2_1_1_Grid", 4, "g3_1_2_2_1_1_1_0_12_Col");
			w.Click("g3_17_1_4_1_EnchantBtn");
			if (GameWorld.IsOpen("g3_21"))
				w.Click("g3_21_3_1_RegisterBtn");
			Assert.True(w.Until(() => GameWorld.IsOpen("g7_4")), "result");
			Assert.DoesNotContain(4L, Roster);
			// Commander 4 (grade 1, level 0) gives CMDProvide.CMDPRV_REQ_1 row 1 and costs CMDPRV_REQ_RES_1.
			Assert.Equal(CSVDataParser.Instance.GetCSVIntData("CMDProvide", "CMDPRV_REQ_1", 1), Var(1, 110));
			Assert.Equal(silver - CSVDataParser.Instance.GetCSVIntData("CMDProvide", "CMDPRV_REQ_RES_1", 1), Silver);
		}

		[Fact]
		public void R1_ALockedLeaderIsNotSold()
		{
			w.ToLobby();
			TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_SELL_CMD_BIN_VAR10(new List<long> { 2 });
			Assert.True(w.Until(w.Answered), "answered");
			Assert.Contains(2L, Roster);
		}

		[Fact]
		public void R2_EvolutionWithTooFewMaterialsIsRefused()
		{
			w.ToLobby();
			long grade = Var(3, 114);
			TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_CMDEVO_BIN_7(3, new List<long>());
			Assert.True(w.Until(() => GameWorld.IsOpen(GameWorld.Notice) || GameWorld.IsOpen(GameWorld.Popup)), "refusal");
			Assert.Equal(grade, Var(3, 114));
		}

		[Fact]
		public void R3_ExpItemsLevelUpThroughTheExpTable()
		{
			w.ToLobby();
			// Commander 3: grade 1, level 1, no exp; two tomes of 500 exp pass EXP_REQ_1 rows 1-4 (100 .. 400).
			TSingleton<CSGamePacket>.Instance.OnReq_UseCmdExpItem(3, 9, 2);
			Assert.True(w.Until(() => Var(3, 105) == 5), "level " + Var(3, 105));
			Assert.Equal(0, Var(3, 117));
			Assert.Equal(3, CSItemBasicInfo.Instance.GetItemAmountTID(9));
		}
	}
}
