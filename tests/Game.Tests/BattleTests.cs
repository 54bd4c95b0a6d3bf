using System.Linq;
using LanvoTra.PlayerData;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// J10-J13, J05, J36: the campaign map, the squad screen, a campaign battle played by the stand-in's
	// script with its HUD, and the result screens, from the lobby's campaign button through the game's
	// screens and the stand-in server; then the rules they rest on.
	[Collection("Unity world")]
	[TestCaseOrderer("Game.Tests.ByName", "Game.Tests")]
	public class BattleTests : IClassFixture<GameWorld>, System.IDisposable
	{
		readonly GameWorld w;

		public BattleTests(GameWorld world) { w = world; w.Boot(); }

		// Every test ends in the lobby's hub: the squad screens closed, the map left by the back key.
		public void Dispose()
		{
			// A test that stopped in a battle leaves it as the server's end of a repeat does: to the lobby's city.
			if (GameWorld.Scene == eGameScene.BATTLE || GameWorld.Scene == eGameScene.TEMP)
			{
				TSingleton<UIPrefabManager>.Instance.AllUICleanup();
				TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_City);
				w.Until(() => GameWorld.Scene == eGameScene.LOBBY && GameWorld.IsOpen("g2_3"));
			}
			w.ToLobby();
			foreach (string s in new[] { "g10_17", "g10_5", "g10_18" })
				TSingleton<UIPrefabManager>.Instance.UIDelete(s);
			if (GameWorld.IsOpen("g10_1"))
				TSingleton<UIPrefabManager>.Instance.GetUIManager("g10_1").OnBackButton();
			Assert.True(w.Until(() => GameObject.Find("g2_3_3_2_SubjugationBtn") != null), "lobby hub");
		}

		static long Var(long key, long v) => CSPlayer.Instance.GetPlayerData(key, v);
		static long Cmd(long id, int v) => CSPlayer.Instance.GetCommander(id).GetVarValue(v);
		static string Sprite(string name) => GameObject.Find(name).GetComponent<UISprite>().spriteName;
		static Nation Stage => CSPlayer.Instance.GetPlayerInfo(0).GetNation(101);

		// The campaign map (stage 101), then the squad screen of its first troop.
		void Squad()
		{
			w.ToLobby();
			w.Click("g2_3_3_2_SubjugationBtn");
			Assert.True(w.Until(() => GameWorld.IsOpen("g10_1")), "campaign map");
			w.Click("g10_1_3_1_0_0_0_4_Btn");
			Assert.True(w.Until(() => GameWorld.IsOpen("g10_5")), "squad screen");
			w.Until(() => false, 5);
		}

		// The battle from the squad screen's start button, set to auto or not as the HUD's toggle does.
		void Start(bool auto)
		{
			w.Click("g10_5_4_2_InGameBtn");
			// The squad's free places are confirmed (SYS_FORMATION_WARN_LACK_CMD).
			if (w.Until(() => GameWorld.IsOpen(GameWorld.Popup) || GameWorld.Scene == eGameScene.BATTLE) && GameWorld.IsOpen(GameWorld.Popup))
				w.Click("9999_2_1_4_Btn");
			Assert.True(w.Until(() => GameWorld.Scene == eGameScene.BATTLE && GameWorld.IsOpen("g5_1")), "battle");
			Assert.NotEmpty(CSBattleObjectMgr.Instance.m_Battledata.GetBattleObjectList(false));
			if (auto != (Var(0, 10124) == 1))
				w.Click("8201_2_1_1_AutoToggle");
		}

		[Fact]
		public void J10_CampaignMapClaimsAStarRewardInOrder()
		{
			w.ToLobby();
			w.Click("g2_3_3_2_SubjugationBtn");
			Assert.True(w.Until(() => GameWorld.IsOpen("g10_1")));
			Assert.Equal(3, GameObject.Find("g10_1_3_1_0_0_Grid").transform.childCount - 1);
			// Stage 101's troops hold 3 + 1 stars: tier 1 (3 stars) is ready to claim, tier 2 (6) is not.
			long silver = CSPlayer.Instance.GetMySilver();
			Assert.Equal("Scenario_1017", Sprite("g10_1_3_0_1_3_1_0_0_Icon"));
			w.Click("g10_1_3_0_1_3_1_0_0_Icon");
			Assert.True(w.Until(() => Stage.GetVarValue(306) == 1), "claimed");
			Assert.True(w.Until(() => Sprite("g10_1_3_0_1_3_1_0_0_Icon") == "Scenario_1016"), "drawn as claimed");
			Assert.Equal(silver + 1000, CSPlayer.Instance.GetMySilver());
			// Tier 2 is still short of stars: it previews its reward, and nothing is claimed.
			w.Click("g10_1_3_0_1_3_1_1_0_Icon");
			Assert.True(w.Until(() => GameWorld.IsOpen("g10_18")));
			w.Click("g10_1_3_0_1_3_1_0_0_Icon");
			Assert.False(w.Until(() => Stage.GetVarValue(306) != 1, 40), "a claimed tier is not claimed again");
		}

		// J11 repeat and J05: two battles in a row, set on the repeat screen; between them the result screen
		// goes through the temp scene to the next battle, and the last result leaves the repeat off.
		[Fact]
		public void J11_J05_RepeatTwiceGoesThroughTheTempScene()
		{
			Squad();
			w.Click("g10_5_4_7_0_RepeatToggle");
			w.Click("g10_5_4_7_1_RepeatSetBtn");
			w.Click("g10_12_2_3_LargeDecBtn");
			w.Click("g10_12_2_3_LargeDecBtn");
			w.Click("g10_12_2_5_LittleIncBtn");
			w.Click("g10_12_2_5_LittleIncBtn");
			Assert.Equal(2, CSBattleObjectMgr.Instance.RepeatRemain);
			w.Click("g10_12_1_2_CloseBtn");
			long orders = CSPlayer.Instance.GetMyOrder();
			int scenes = w.Scenes.Count;
			Start(true);
			Assert.True(w.Until(() => w.Scenes.Count >= scenes + 3 && GameWorld.IsOpen("g6_2") && !CSBattleObjectMgr.Instance.IsRepeat, 12000), string.Join(" ", w.Scenes.Skip(scenes)));
			Assert.Equal("BATTLE TEMP BATTLE", string.Join(" ", w.Scenes.Skip(scenes)));
			Assert.Equal(orders - 10, CSPlayer.Instance.GetMyOrder());
			w.Click("g6_2_4_1_WorldMap");
			Assert.True(w.Until(() => GameWorld.Scene == eGameScene.LOBBY && GameWorld.IsOpen("g10_1")), "back to the map");
		}

		// A tap on a toggle cell of a squad screen grid: which picks its UIContents (key 100-108 the formation's slots,
		// param 0 the commander of a list cell).
		void TapCell(string grid, System.Func<UIContents, bool> which) => w.Tap(grid, u => u.GetComponent<UIToggle>() != null && which(u));

		// A label of the grid cell whose key is key (the cell's controls hold its key).
		static string CellLabel(string grid, long key, string label) => GameObject.Find(grid).GetComponentsInChildren<UILabel>()
			.First(l => l.name == label && l.GetComponent<UIContents>()?.GetKeyValue() == key).text;

		// J11 placement: in the squad screen's formation mode (its squad button) commander 6 goes from the list to the
		// empty fifth slot and commander 2, tapped in the list, moves to the third; each placement is confirmed to the
		// server (CG_REQ_CONFIRM_CMDPOS), and the battle is fought by that squad.
		[Fact]
		public void J11_FormationModePlacesAndMovesCommanders()
		{
			Squad();
			w.Click("g10_5_4_3_SquadBtn");
			Assert.True(w.Until(w.Answered), "the commander list slides in");
			FormationPos squad = CSPlayer.Instance.GetPlayerNation().GetFormationPosBySquad_ID(11);
			TapCell("g10_5_5_1_1_Grid", u => u.GetParam(0) == 6);
			TapCell("g10_5_2_1_6_3_Squad", u => u.GetKeyValue() == 104);
			Assert.True(w.Until(() => squad.GetVarValue(509) == 6 && CellLabel("g10_5_2_1_6_3_Squad", 104, "g10_5_2_1_6_3_0_0_6_Level") == "Lv.25"), "placed");
			TapCell("g10_5_5_1_1_Grid", u => u.GetParam(0) == 2);
			TapCell("g10_5_2_1_6_3_Squad", u => u.GetKeyValue() == 102);
			Assert.True(w.Until(() => squad.GetVarValue(507) == 2 && squad.GetVarValue(506) == 0), "moved");
			Assert.Equal("", CellLabel("g10_5_2_1_6_3_Squad", 101, "g10_5_2_1_6_3_0_0_6_Level"));
			Assert.Equal("Lv.3", CellLabel("g10_5_2_1_6_3_Squad", 102, "g10_5_2_1_6_3_0_0_6_Level"));
			w.Click("g10_5_5_3_EnterBtn");
			Assert.True(w.Until(w.Answered), "the list slides out");
			Start(true);
			Assert.Equal(new long[] { 1, 2, 6 }, CSBattleObjectMgr.Instance.m_Battledata.GetPlayerBOList().OrderBy(id => id));
			Assert.True(w.Until(() => GameWorld.IsOpen("g6_2"), 6000), "victory screen");
			w.Click("g6_2_4_1_WorldMap");
			Assert.True(w.Until(() => GameWorld.Scene == eGameScene.LOBBY && GameWorld.IsOpen("g10_1")), "back to the map");
		}

		[Fact]
		public void J11_SquadTabsEmptySquadAndSweep()
		{
			Squad();
			Nation my = CSPlayer.Instance.GetPlayerNation();
			w.Click("g10_5_4_5_SecondBtn");
			Assert.True(w.Until(() => my.GetCurrentSquadTID(10) == 12), "second squad in use");
			w.Click("g10_5_4_6_ThirdBtn");
			Assert.True(w.Until(() => my.GetCurrentSquadTID(10) == 13));
			w.Click("g10_5_4_2_InGameBtn");
			Assert.True(w.Until(() => GameWorld.IsOpen(GameWorld.Notice)), "an empty squad cannot fight");
			w.Click("9999_1_1_4_Btn");
			w.Click("g10_5_4_4_FirstBtn");
			Assert.True(w.Until(() => my.GetCurrentSquadTID(10) == 11));
			Assert.Equal(eGameScene.LOBBY, GameWorld.Scene);

			long letters = CSItemBasicInfo.Instance.GetItemAmountTID(CSReadOnly.DEF_ITEM_TID_SWEEP), orders = CSPlayer.Instance.GetMyOrder();
			w.Click("g10_5_4_9_0_Sweep1Btn");
			w.Click("g10_17_1_3_2_Sweep1Btn");
			Assert.True(w.Until(() => CSItemBasicInfo.Instance.GetItemAmountTID(CSReadOnly.DEF_ITEM_TID_SWEEP) == letters - 1 && CSPlayer.Instance.GetMyOrder() == orders - 5), "a letter and 5 orders spent");
			Assert.True(w.Until(() => GameObject.Find("g10_17_1_1_0_0_0_Cell_0x0") != null), "the run's drops");
			w.Click("g10_17_1_3_3_Sweep10Btn");
			Assert.True(w.Until(() => GameWorld.IsOpen(GameWorld.Popup)), "ten runs need ten letters");
			w.Click("9999_2_1_5_Btn");
		}

		[Fact]
		public void J12_J13_BattleOnAutoWinsAndShowsRewards()
		{
			Squad();
			long orders = CSPlayer.Instance.GetMyOrder(), exp = Var(0, 10024), ore = CSItemBasicInfo.Instance.GetItemAmountTID(7);
			long[] levels = { Cmd(1, 105), Cmd(2, 105) };
			int scenes = w.Scenes.Count;
			Start(true);
			Assert.True(w.Until(() => GameWorld.IsOpen("g6_2"), 6000), "victory screen");
			Assert.Equal(orders - 5, CSPlayer.Instance.GetMyOrder());
			// J36: the server's packets made the objects and fought to the end: the dead enemies left the field.
			CSBattleData bd = CSBattleObjectMgr.Instance.m_Battledata;
			Assert.NotEmpty(bd.GetPlayerBOList());
			Assert.All(bd.GetPlayerBOList(), id => Assert.NotNull(CSPlayer.Instance.GetCommander(id)));
			Assert.Empty(bd.GetBattleObjectList(false));
			Assert.Equal("Victory", GameObject.Find("g6_2_1_1_Title").GetComponent<UILabel>().text);
			Assert.Equal("item_007", Sprite("g6_2_2_3_1_1_Icon"));
			Assert.Equal(exp + 50, Var(0, 10024));
			Assert.Equal(ore + 2, CSItemBasicInfo.Instance.GetItemAmountTID(7));
			Assert.True(CSPlayer.Instance.GetPlayerInfo(0).IsClearTroopsPos(101, 1), "troop 1 stays cleared after more wins");
			// J13: a row per commander of the squad: its level before the fight, the exp the fight gave (the troop's
			// TPOS_DROP_EXP), and its exp (var 117) of its level's need (var 118) once the bar has filled.
			for (int i = 0; i < 2; i++)
			{
				long id = i + 1;
				Assert.Equal("Lv " + levels[i], CellLabel("g6_2_3_3_Grid", id, "g6_2_3_3_1_2_Level"));
				Assert.Equal("+50 Exp", CellLabel("g6_2_3_3_Grid", id, "g6_2_3_3_3_4_PlusEXP"));
				string filled = string.Format("{0:F2}%", (float)Cmd(id, 117) / Cmd(id, 118) * 100f);
				Assert.True(w.Until(() => CellLabel("g6_2_3_3_Grid", id, "g6_2_3_3_1_3_1_Value") == filled), "the bar filled to " + filled);
			}
			w.Click("g6_2_4_1_WorldMap");
			Assert.True(w.Until(() => GameWorld.Scene == eGameScene.LOBBY && GameWorld.IsOpen("g10_1")), "back to the map");
			// J05: the lobby went to the battle scene and back.
			Assert.Equal("BATTLE LOBBY", string.Join(" ", w.Scenes.Skip(scenes)));
			Assert.Null(CSPlayer.Instance.GetCommander(900001));
		}

		[Fact]
		public void J12_J13_SkillSpeedAndGiveUpEndInDefeat()
		{
			Squad();
			Start(false);
			Assert.True(w.Until(() => GameWorld.IsOpen("g5_2")), "the player's commander waits for a skill");
			// The enemy's name on the HUD (Commander 4), the troop's name (TroopsPosition's TPOS_STRING of battle var 14003)
			// and the turn count of the 36 turns g10_5 shows (battle vars BATTLEDATA.WAYPOINT_NOW_MAX and 14011).
			Assert.Equal("[000000FF]Dara[-]", GameObject.Find("8201_2_3_2_4_Name").GetComponent<UILabel>().text);
			Assert.Equal("Bandit Camp", GameObject.Find("8201_1_3_1_Name").GetComponent<UILabel>().text);
			Assert.Equal("Turn 1/36", GameObject.Find("8201_2_1_4_1_Label").GetComponent<UILabel>().text);
			// J36: the chosen skill goes to the server, whose hit lowers the enemy's force on the client.
			long force = CSPlayer.Instance.GetCommander(900001).GetVarValue(123);
			w.Until(() => false, 3);
			w.Click("g5_2_1_2_1_Cell_0x0_ixxxi_0");
			w.Click("g5_2_5_4_SelectBtn");
			Assert.True(w.Until(() => (CSPlayer.Instance.GetCommander(900001)?.GetVarValue(123) ?? 0) < force), "the skill hit");
			int speed = PlayerPrefsInfo.Instance.GetBattleSpeedState();
			w.Click("8201_2_1_2_SpeedButton");
			Assert.Equal(speed % 3 + 1, PlayerPrefsInfo.Instance.GetBattleSpeedState());
			w.Click("8201_5_1_Btn");
			w.Click("g2_11_2_4_ConfirmBtn");
			Assert.True(w.Until(() => GameWorld.IsOpen("g6_3"), 6000), "defeat screen");
			w.Click("g6_3_4_2_Temple");
			Assert.True(w.Until(() => GameWorld.Scene == eGameScene.LOBBY && GameWorld.IsOpen("g2_3")));
		}
	}
}
