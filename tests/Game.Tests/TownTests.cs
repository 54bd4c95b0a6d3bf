using System.Linq;
using LanvoTra.PlayerData;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// J17, J18, J20, J21, J31-J33: the town's buildings and tech, missions, mail, rankings, chance assignments,
	// tactics and the commander guide, from the lobby through the game's screens and the stand-in server; then
	// the rules their replies rest on.
	[Collection("Unity world")]
	[TestCaseOrderer("Game.Tests.ByName", "Game.Tests")]
	public class TownTests : IClassFixture<GameWorld>
	{
		readonly GameWorld w;

		public TownTests(GameWorld world) { w = world; w.Boot(); }

		static Nation Nation => CSPlayer.Instance.GetPlayerNation();
		static long User(long var) => CSPlayer.Instance.GetPlayerData(0, var);

		// The active control whose name starts with name and whose key is key (any key when 0), and a tap on it.
		GameObject Control(string name, long key = 0)
		{
			GameObject go = null;
			Assert.True(w.Until(() => (go = Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name.StartsWith(name)
				&& (key == 0 || g.GetComponent<UIContents>()?.GetKeyValue() == key))) != null), "no control " + name + " " + key);
			return go;
		}

		void Tap(string name, long key = 0)
		{
			UICamera.Click(Control(name, key));
			w.Until(() => false, 10);
		}

		// A building's slide-out menu (g2_3 button), then one of its rows.
		void Menu(int button, string row)
		{
			w.ToLobby();
			w.Click("g2_3_2_" + button + "_Btn");
			w.Click("g2_10_0_0_MenuBtn" + row);
			w.Until(() => false, 10);
		}

		void Close(params string[] keys)
		{
			foreach (string key in keys)
				TSingleton<UIPrefabManager>.Instance.UIDelete(key);
			w.Until(() => false, 5);
		}

		[Fact]
		public void J17_StoreHarvestsSilverAndTechIsLearnedAndReset()
		{
			Menu(0, "Castle0");
			long silver = CSPlayer.Instance.GetMySilver();
			w.Click("g18_1_1_3_CollectBtn");
			// BuildingBasic 1001: 1.0 + 0.5 x level a second, long since full at 1000 + 500 x level.
			Assert.True(w.Until(() => CSPlayer.Instance.GetMySilver() == silver + 1000 + 500 * User(10030)), "silver " + CSPlayer.Instance.GetMySilver());
			Close("g18_1");

			Menu(0, "Castle1");
			// Every tech cell has its StipendTech rows: the third (group 30) is unlearned of 1 level.
			Assert.True(w.Until(() => GameObject.Find("g13_3_2_1_2_0_Count")?.GetComponent<UILabel>().text == "0/1"), "tech cell 3");
			w.Click("g13_3_2_2_7_ResetBtn");
			Assert.True(w.Until(() => GameWorld.IsOpen(GameWorld.Notice)), "no points used: nothing to reset");
			w.Click("9999_1_1_4_Btn");
			long points = User(10037);
			w.Click("g13_3_2_1_0_Skill");
			w.Click("g13_3_2_3_12_Confirm");
			w.Click("g13_4_3_2_YesBtn");
			Assert.True(w.Until(() => CSPlayer.Instance.GetMyPlayerBuf(101) != null && User(10037) == points - 1), "tier 11's buff for a point");
			w.Click("g13_3_2_3_13_Cancel");
			w.Click("g13_3_2_2_7_ResetBtn");
			w.Click("g13_5_3_2_YesBtn");
			Assert.True(w.Until(() => CSPlayer.Instance.GetMyPlayerBuf(101) == null && User(10037) == points));
			Close("g13_3", "g2_16");
		}

		[Fact]
		public void J18_MissionIsClaimedAndItsHotkeyOpensTheTarget()
		{
			w.ToLobby();
			long silver = CSPlayer.Instance.GetMySilver();
			w.Click("g2_3_3_7_MissionBtn");
			Tap("g14_1_2_1_1_1_0_0_GainBtn", 30001);
			Assert.True(w.Until(() => GameWorld.IsOpen("g14_2")), "reward window");
			Assert.Equal(silver + 500, CSPlayer.Instance.GetMySilver());
			// Var 807 as the mission screen and the nation read it: 5 claimed, 1 in progress.
			Assert.Equal(5, (long)Nation.GetQuestState(30001));
			Assert.True(Nation.IsQuestIng(30002));
			w.Click("g14_2_1_3_1_EnterBtn");
			Tap("g14_1_2_1_1_1_0_0_GainBtn", 30002);
			Assert.True(w.Until(() => GameWorld.IsOpen("g18_1") && GameWorld.IsOpen("c7_7") && !GameWorld.IsOpen("g14_1")), "hotkey");
			Close("c7_7", "g18_1", "g2_16");
		}

		[Fact]
		public void J20_MailIsListedReadDeletedWrittenAndTaken()
		{
			w.ToLobby();
			w.Click("g2_1_1_5_MessageBtn");
			Assert.True(w.Until(() => GameWorld.IsOpen("g2_7") && CSMailManager.Instance.MailBasicList.Count > 1));
			int letters = CSMailManager.Instance.MailBasicList.Count;
			Tap("g2_7_2_1_1_1_0_BG_ixxxi", 1);
			Assert.True(w.Until(() => GameWorld.IsOpen("g2_9")));
			Assert.Equal("Rival", GameObject.Find("g2_9_1_2_0_Label").GetComponent<UILabel>().text);
			w.Click("g2_9_1_4_DeleteBtn");
			Assert.True(w.Until(() => CSMailManager.Instance.MailBasicList.Count == letters - 1));

			w.Click("g2_7_2_6_SendMailBtn");
			// The fee for the player's rate (user var 10004) of 0: 200 x 0 + 50.
			Assert.True(w.Until(() => GameObject.Find("g2_8_1_5_Charge")?.GetComponent<UILabel>().text == "Cost: 50"), "mail fee");
			w.Type("g2_8_1_1_Input", "Hello");
			w.Click("g2_8_1_4_SendMailBtn");
			Assert.True(w.Until(() => GameWorld.IsOpen(GameWorld.Notice)), "no receiver: the warning");
			w.Click("9999_1_1_4_Btn");
			w.Type("g2_8_1_2_Receiver", "Rival");
			w.Click("g2_8_1_4_SendMailBtn");
			Assert.True(w.Until(() => !GameWorld.IsOpen("g2_8") && !GameWorld.IsOpen(GameWorld.Notice)), "sent to Rival");

			long salves = CSItemBasicInfo.Instance.GetItemAmountTID(8), commanders = Nation.GetCommanderCount();
			w.Click("g2_7_2_4_TakeDelBtn");
			Assert.True(w.Until(() => CSMailManager.Instance.MailBasicList.Count == letters - 3), "both gifts taken and gone");
			Assert.Equal(salves + 3, CSItemBasicInfo.Instance.GetItemAmountTID(8));
			Assert.Equal(commanders + 1, Nation.GetCommanderCount());
			Close("g2_7");
		}

		[Fact]
		public void J21_RankingsListTheirPlayersAndOpenOne()
		{
			w.ToLobby();
			w.Click("g2_3_5_2_2_RankingBtn");
			Assert.True(w.Until(() => CSRankManager.Instance.GetFameRKList().Count == 3));
			Assert.Equal(new long[] { 1002, 1001, 1003 }, CSRankManager.Instance.GetFameRKList());
			Tap("g20_1_2_4_0_0_7_InfoBtn", 1002);
			Assert.True(w.Until(() => GameWorld.IsOpen("g25_1")), "the player's screen");
			Assert.Equal("Rival", CSUsersInfo.Instance.GetPlayerName(1002));
			Close("g25_1");
			w.Click("g20_1_2_0_4_Tab");
			Assert.True(w.Until(() => CSRankManager.Instance.GetPVPRKList().Count == 3));
			Assert.Equal(1003, CSRankManager.Instance.GetPVPRKList()[0]);
			Close("g20_1", "g2_16");

			w.Click("g2_3_3_14_Activity");
			w.Click("g47_1_2_1_0_0_BG");
			Assert.True(w.Until(() => GameWorld.IsOpen("g44_1")));
			Assert.Equal(3, CSRankManager.Instance.GetActMyRank(LanvoTra.ActionPointType.PK));
			// The battle activity's leaderboard: its players by points, and the reward of each tier.
			Tap("g44_1_2_1_1_0_BG");
			Assert.True(w.Until(() => GameWorld.IsOpen("g44_2")));
			Assert.Equal(new[] { "Rival", "Ally", "Tester" }, GameWorld.Column("g44_2_2_1_1_0_Grid", "g44_2_2_1_1_0_0_4_Name"));
			Assert.Equal("Rank 1 reward", GameObject.Find("g44_2_2_2_2_4_1_2_Label").GetComponent<UILabel>().text);
			Close("g44_2", "g2_16", "g44_1", "g47_1");
		}

		[Fact]
		public void J31_ChanceIsClaimedRegisteredAndASlotCostsGold()
		{
			w.ToLobby();
			w.Click("g2_3_3_13_ChanceBtn");
			Assert.True(w.Until(() => GameWorld.IsOpen("g43_1") && Nation.GetChance(3) != null));
			Tap("g43_1_2_1_0_0_0_0_0_0_3_Btn", 3);
			Assert.True(w.Until(() => Nation.GetChance(3) == null && GameWorld.IsOpen("g14_2")), "claimed");
			w.Click("g14_2_1_3_1_EnterBtn");
			Tap("g43_1_2_1_0_1_0_1_0_0_0_0_4_Btn", 1);
			// Chance 1 has reached its count (1 of 1): registered, it is done at once.
			Assert.True(w.Until(() => Nation.GetChance(1).GetVarValue((long)CHANCE.RESULT) == 2));
			Tap("g43_1_2_1_0_1_0_1_0_0_0_0_4_Btn");
			Assert.True(w.Until(() => GameWorld.IsOpen(GameWorld.Notice)), "a locked slot costs 2,000 gold");
			w.Click("9999_1_1_4_Btn");
			Close("g43_1", "g2_16");
		}

		[Fact]
		public void J32_TacticsAreBoughtWithSilverAndPieces()
		{
			Menu(0, "Castle2");
			Assert.Equal(0, Nation.GetIndexUsedTactSlot());
			long ambush = CSItemBasicInfo.Instance.GetItemAmountTID(95001), silver = CSPlayer.Instance.GetMySilver();
			long fire = CSItemBasicInfo.Instance.GetItemAmountTID(95002), pieces = CSItemBasicInfo.Instance.GetItemAmountTID(95100);
			Tap("g45_1_1_2_1_1_0_0_0_5_Col", 95001);
			w.Click("g45_1_1_2_0_2_6_BuyBtn");
			w.Click("g45_3_1_3_Btn");
			Assert.True(w.Until(() => CSItemBasicInfo.Instance.GetItemAmountTID(95001) == ambush + 1));
			Assert.Equal(silver - 300, CSPlayer.Instance.GetMySilver());
			Tap("g45_1_1_2_1_1_0_0_0_5_Col", 95002);
			w.Click("g45_1_1_2_0_2_3_4_ChangeBtn");
			w.Click("g45_1_1_2_0_2_6_BuyBtn");
			w.Click("g45_3_1_3_Btn");
			Assert.True(w.Until(() => CSItemBasicInfo.Instance.GetItemAmountTID(95002) == fire + 1 && CSItemBasicInfo.Instance.GetItemAmountTID(95100) == pieces - 8));
			w.Until(() => false, 20); // the screen's refresh that follows every purchase
			w.Click("g45_1_1_2_0_2_6_BuyBtn");
			Assert.True(w.Until(() => GameWorld.IsOpen(GameWorld.Notice)), "too few pieces for another");
			w.Click("9999_1_1_4_Btn");

			// Dragged from the list onto bag 1's second place, then from there back onto the list.
			long Second() => CSItemBasicInfo.Instance.GetItemTID(Nation.GetTactSlot(0).GetVarValue(11006));
			UICamera.Drag(Control("g45_1_1_2_1_1_0_0_0_5_Col", 95002), Control("g45_1_1_2_0_0_0_2_1_0_BG"));
			Assert.True(w.Until(() => Second() == 95002), "placed");
			UICamera.Drag(Control("g45_1_1_2_0_0_0_2_1_0_BG"), Control("g45_1_1_2_1_1_1_ListBG"));
			Assert.True(w.Until(() => Second() == 0), "taken out");
			Close("g45_1", "g2_16");
		}

		[Fact]
		public void J33_GuideTurnsASpiritIntoItsCommanderAndAReplayOpens()
		{
			Menu(3, "Barrack1");
			Assert.True(Nation.IsSpiritCondition, "10 of 10 fragments");
			long commanders = Nation.GetCommanderCount();
			w.Click("g32_1_2_2_11_0_ToggleBG");
			Tap("g32_1_2_2_1_1_0_0_BG_ixxxi", 5);
			w.Click("g32_1_2_1_3_3_UseBtn");
			w.Click("9999_2_1_4_Btn");
			Assert.True(w.Until(() => Nation.GetCommanderCount() == commanders + 1 && !Nation.IsSpiritCondition));
			// The new commander's card is revealed (g32_3) under its name; a tap puts it away.
			Assert.True(w.Until(() => GameWorld.IsOpen("g32_3") && GameObject.Find("g32_3_1_0_1_Name").GetComponent<UILabel>().text != ""), "card revealed");
			w.Click("g32_3_0_BG");
			Assert.True(w.Until(() => !GameWorld.IsOpen("g32_3")));
			// Now in the collection: the commander's voice plays (g2_18); commander 1 (3 stars, held from the start)
			// has a photo instead, which opens (g50_1).
			w.Click("g32_1_2_1_5_1_PlayBtn");
			Assert.True(w.Until(() => GameWorld.IsOpen("g2_18")), "voice");
			Tap("g32_1_2_2_1_0_0_2_Toggle", 3);
			w.Click("g32_1_2_1_5_3_PhotoBtn");
			Assert.True(w.Until(() => GameWorld.IsOpen("g50_1")), "photo");
			Close("g50_1", "g32_1", "g2_16");

			// Replay 1 plays quest message group 1 line by line; skip at its last group goes back to the list.
			Menu(3, "Barrack2");
			w.Click("g33_1_2_2_1_5_ReplayBtn");
			string Line() => GameObject.Find("g33_2_3_1_1_Text")?.GetComponent<UILabel>().text ?? "";
			Assert.True(w.Until(() => GameWorld.IsOpen("g33_2") && Line().StartsWith("Bandits")), "first line: " + Line());
			w.Click("g33_2_0_BG");
			Assert.True(w.Until(() => Line().StartsWith("Well fought")), "second line: " + Line());
			w.Click("g33_2_4_1_SkipBtn");
			Assert.True(w.Until(() => !GameWorld.IsOpen("g33_2") && GameWorld.IsOpen("g33_1")), "back to the list");
			Close("g33_1", "g2_16");
		}

		// What the screens send with a value the server refuses: the game's error window, nothing changed.
		[Fact]
		public void R1_RefusedRequestsChangeNothing()
		{
			w.ToLobby();
			long letters = CSMailManager.Instance.MailBasicList.Count, pieces = CSItemBasicInfo.Instance.GetItemAmountTID(95100);
			CSGameConnector.Instance.RequestDeleteMail(999);
			Assert.True(w.Until(() => GameWorld.IsOpen(GameWorld.Notice)), "no such letter");
			w.Click("9999_1_1_4_Btn");
			Assert.Equal(letters, CSMailManager.Instance.MailBasicList.Count);
			// 100 fire tactics for 800 pieces: refused, and the pieces stay.
			TSingleton<CSGamePacket>.Instance.RequestBuyTacticsItem(95002, 100, 1);
			w.Until(() => false, 30);
			Assert.Equal(pieces, CSItemBasicInfo.Instance.GetItemAmountTID(95100));
			Assert.Equal(GameWorld.Scene, eGameScene.LOBBY);
		}
	}
}
