using System.Linq;
using LanvoTra;
using LanvoTra.PlayerData;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// J26-J30: the guild hall, the chaos war, the castle mines, the guild war roster and the jewel nation, from the
	// lobby's buttons through the game's screens and the stand-in server; then the rules they rest on.
	[Collection("Unity world")]
	[TestCaseOrderer("Game.Tests.ByName", "Game.Tests")]
	public class GuildTests : IClassFixture<GameWorld>
	{
		readonly GameWorld w;

		public GuildTests(GameWorld world) { w = world; w.Boot(); }

		static GuildMember Me => GuildManager.Instance.Find_GuildMember(CSPlayer.Instance.Get_GuildID_Me(), CSPlayer.Instance.GetMyAID());
		static long Var(long v) => CSPlayer.Instance.GetPlayerData(0, v);
		static long Coins() => CSPlayer.Instance.GetPlayerNation().GetItemByID(71026)?.GetVarValue(11) ?? 0;

		// The lobby once the player's guild (asked for on entering it) has arrived.
		void Lobby()
		{
			w.ToLobby();
			Assert.True(w.Until(() => Me != null), "guild info");
		}

		// Into the player's guild hall by the lobby's guild button.
		void Hall()
		{
			Lobby();
			w.Click("g2_3_3_5_GuildBtn");
			Assert.True(w.Until(() => GameWorld.Scene == eGameScene.GUILDAREA && GameWorld.IsOpen("g1_16")), "guild hall");
		}

		// Back to the lobby the way each scene's back button goes.
		void Home()
		{
			foreach (string s in new[] { "g1_17", "g1_34", "g46_6", "g30_4" })
				TSingleton<UIPrefabManager>.Instance.UIDelete(s);
			for (int i = 0; i < 4 && GameWorld.Scene != eGameScene.LOBBY; i++)
			{
				eGameScene from = GameWorld.Scene;
				w.Click(from == eGameScene.GUILDAREA ? "g1_16_2_7_ToLobbyBtn" : from == eGameScene.GUILDCHAOS ? "g30_1_0_5_BackBtn" : "g46_1_1_4_BackBtn");
				w.Until(() => GameWorld.Scene != from);
			}
			Assert.True(w.Until(() => GameWorld.Scene == eGameScene.LOBBY && GameWorld.IsOpen("g2_1")), "lobby");
		}

		// The castle war's phase set in the server's data file (null: no war), then into the lobby (from the guild
		// hall, or back from the castle map): the server moves a member entering it into the castle map. The phase is
		// set in the hall (its entry answered after the last lobby's), so an earlier entry is not moved.
		void CastleMap(long? phase)
		{
			if (GameWorld.Scene != eGameScene.GUILDWORLD)
				Hall();
			w.Server.Data["castleWar"]["phase"] = phase;
			w.Click(GameWorld.Scene == eGameScene.GUILDWORLD ? "g38_1_2_1_BackBtn" : "g1_16_2_7_ToLobbyBtn");
			Assert.True(w.Until(() => GameWorld.Scene == eGameScene.GUILDWORLD && GameWorld.IsOpen("g38_1") && GlobalInfo.Instance.GetVarValue(12202) == phase), "castle map");
		}

		// A castle's icon on the castle map.
		static void Castle(long tid) => UICamera.Click(GameObject.Find("g38_1_3_1_1_Grid").GetComponent<NGUIGridBuilder>().GetChild_Par1(tid)
			.GetComponentsInChildren<UIButton>().First(b => b.name == "g38_1_3_1_1_1_0_0_Icon").gameObject);

		// The hall takes attendance once a day (its button then off), shows the board and a post written on it;
		// the overview takes a donation.
		[Fact]
		public void J26_GuildHallTakesAttendanceAPostAndADonation()
		{
			Hall();
			long attended = Me.GetVarValue(18106);
			w.Click("g1_16_0_6_AttendBtn");
			Assert.True(w.Until(() => Me.GetVarValue(18106) > attended), "attendance");
			Assert.True(w.Until(() => !GameObject.Find("g1_16_0_6_AttendBtn").GetComponent<UIButton>().isEnabled), "attended today");
			w.Click("g1_16_3_0_1_2_Write");
			Assert.True(w.Until(() => GameWorld.IsOpen("g1_25")), "board");
			int posts = GuildManager.Instance.GetMyGuild().GetBoardList().Count;
			Assert.Contains(GuildManager.Instance.GetMyGuild().GetBoardList(), p => p.comments == "Welcome to the guild.");
			w.Click("g1_25_3_1_WriteBtn");
			Assert.True(w.Until(() => GameWorld.IsOpen("g1_26")), "post box");
			w.Until(() => false, 3); // the box is up (typed text shows from its start), as a user sees it
			w.Type("g1_26_2_1_Input", "See you at the war.");
			w.Click("g1_26_2_3_EnterBtn");
			Assert.True(w.Until(() => GuildManager.Instance.GetMyGuild().GetBoardList().Count == posts + 1), "post written");
			Assert.Equal("See you at the war.", GuildManager.Instance.GetMyGuild().GetBoardList()[0].comments);
			w.Click("g1_25_1_1_BackBtn");
			w.Click("g1_24_0_0_1_Sprite");
			Assert.True(w.Until(() => GameWorld.IsOpen("g1_17")), "guild overview");
			Guild g = GuildManager.Instance.GetMyGuild();
			long points = g.GetVarValue(18006), silver = CSPlayer.Instance.GetMySilver(), coins = Coins();
			w.Click("g1_17_2_0_5_DonationBtn");
			w.Type("g1_20_6_1_Input", "1000");
			w.Click("g1_20_10_DonateBtn");
			Assert.True(w.Until(() => g.GetVarValue(18006) == points + 100), "guild points");
			Assert.Equal(silver - 1000, CSPlayer.Instance.GetMySilver());
			Assert.True(w.Until(() => Coins() == coins + 100), "guild coins");
			// Another guild's info from the alliance's list: its level and leader from its vars (18003, 18005).
			w.Click("g1_17_1_0_BackBtn");
			UICamera.Click(GameObject.Find("g1_24_0_0_Cell_4x0").transform.Find("g1_24_0_0_1_Sprite").gameObject);
			w.Click("g1_28_2_1_0_0_8_InfoBtn");
			Assert.True(w.Until(() => GameWorld.IsOpen("g1_23") && GameObject.Find("g1_23_1_2_1_3_Name").GetComponent<UILabel>().text == "Rival"), "guild info");
			Assert.Equal("Lv. 5", GameObject.Find("g1_23_1_2_0_1_Level").GetComponent<UILabel>().text);
			w.Click("g1_23_1_1_0_BackBtn");
			w.Click("g1_28_1_1_Close");
			Home();
		}

		[Fact]
		public void J27_ChaosWarAttacksAMemberOfAnotherGuild()
		{
			Hall();
			w.Click("g1_16_2_0_ChaosBtn");
			// The players' ranking shows another guild's player with the level and guild its reply carried.
			Assert.True(w.Until(() => GameObject.Find("g1_34_2_1_1_2_PRankGrid") != null
				&& GameWorld.Column("g1_34_2_1_1_2_PRankGrid", "g1_34_2_1_1_2_0_3_Level").FirstOrDefault() == "24"), "Rival's level");
			Assert.Equal("Northern Lights", GameWorld.Column("g1_34_2_1_1_2_PRankGrid", "g1_34_2_1_1_2_0_4_GuildName")[0]);
			w.Click("g1_34_2_0_1_Tab");
			w.Click("g1_34_2_1_1_1_0_6_Btn");
			Assert.True(w.Until(() => GameWorld.Scene == eGameScene.GUILDCHAOS && GameWorld.IsOpen("g30_2")), "chaos territory");
			Assert.Equal(1, GuildManager.Instance.CurChaosGuildID);
			Assert.Equal(3, GameObject.FindObjectsOfType<CSG30_3>().Length);
			w.Click("g30_3_2_Button");
			Assert.True(w.Until(() => GameWorld.IsOpen("g30_4")), "member card");
			// The card shows the member's defense power (user var 10141) and the points a win gives for it.
			Assert.EndsWith("15,100", GameWorld.Label("g30_4_2_3_1_Defense"));
			string bonus = GameWorld.Label("g30_4_2_3_3_PlusPoint");
			long points = Me.GetVarValue(18123), gold = CSPlayer.Instance.GetMyGold(), attacks = Var(10117);
			w.Click("g30_4_2_5_PlunderBtn");
			// A squad warning and, with no attacks left, the offer to buy one (100 gold) are confirmed.
			for (int i = 0; i < 3 && w.Until(() => GameWorld.IsOpen(GameWorld.Popup) || GameWorld.Scene == eGameScene.BATTLE) && GameWorld.Scene != eGameScene.BATTLE; i++)
				w.Click("9999_2_1_4_Btn");
			Assert.True(w.Until(() => GameWorld.Scene == eGameScene.BATTLE), "battle");
			Assert.Equal(attacks > 0 ? gold : gold - 100, CSPlayer.Instance.GetMyGold());
			Assert.Equal(System.Math.Max(0, attacks - 1), Var(10117));
			if (Var(10124) != 1)
				w.Click("8201_2_1_1_AutoToggle");
			Assert.True(w.Until(() => GameWorld.IsOpen("g6_4") || GameWorld.IsOpen("g6_5"), 6000), "result");
			var result = (BattleEnded_CHAOS)((CSG6_1)TSingleton<UIPrefabManager>.Instance.GetUIManager("g6_1")).GetBattleEnded();
			Assert.Equal(1002, result.targetAID);
			Assert.True(w.Until(() => Me.GetVarValue(18123) == points + result.gainPopular), "chaos points");
			Assert.Equal(bonus.Substring(bonus.LastIndexOf(']') + 1), result.gainPopular.ToString("N0"));
			w.Click(GameWorld.IsOpen("g6_4") ? "g6_4_4_2_Prev" : "g6_5_4_2_Prev");
			Assert.True(w.Until(() => GameWorld.Scene == eGameScene.GUILDCHAOS), "back to the territory");
			Home();
		}

		// Before the war (phase 0) a castle the guild holds opens its mines.
		[Fact]
		public void J28_CastleSilverMineIsDugAndGivenUp()
		{
			try
			{
				CastleMap(0);
				Castle(1);
				w.Click("g38_4_2_2_0_Btn");
				Assert.True(w.Until(() => GameWorld.Scene == eGameScene.GUILDSILVER && GameWorld.IsOpen("g38_2")), "silver mines");
				var castles = TSingleton<CSGuildBattleCastleManager>.Instance;
				Assert.Equal(1003, castles.GetEnumVar_FIN_CASTLE_SILVER_OWNER_AID(1, 2));
				w.Click("g38_2_1_2_1_1_Icon");
				w.Click("g38_7_2_4_MiningBtn");
				Assert.True(w.Until(() => GameWorld.IsOpen(GameWorld.Notice)), "another member's mine");
				w.Click("9999_1_1_4_Btn");
				w.Click("g38_2_1_2_0_1_Icon");
				w.Click("g38_7_2_4_MiningBtn");
				Assert.True(w.Until(() => castles.GetEnumVar_FIN_CASTLE_SILVER_OWNER_AID(1, 1) == CSPlayer.Instance.GetMyAID()), "digging");
				Assert.True(castles.GetEnumVar_FIN_CASTLE_SILVER_START_TIME(1, 1) > 0);
				w.Click("g38_2_1_2_2_1_Icon");
				w.Click("g38_7_2_4_MiningBtn");
				Assert.True(w.Until(() => GameWorld.IsOpen(GameWorld.Notice)), "one mine a player");
				w.Click("9999_1_1_4_Btn");
				Assert.Equal(0, castles.GetEnumVar_FIN_CASTLE_SILVER_OWNER_AID(1, 3));
				w.Click("g38_2_1_2_0_1_Icon");
				w.Click("g38_7_2_4_MiningBtn");
				Assert.True(w.Until(() => castles.GetEnumVar_FIN_CASTLE_SILVER_OWNER_AID(1, 1) == 0), "given up");
				w.Click("g38_2_3_3_LobbyBtn");
				Assert.True(w.Until(() => GameWorld.Scene == eGameScene.LOBBY && GameWorld.IsOpen("g2_1")), "lobby");
			}
			finally
			{
				w.Server.Data["castleWar"]["phase"] = null;
			}
		}

		// The war's attack phase opens the sortie screen (not the guild's own castle, at most 3 sorties) into the
		// castle, where the garrison is fought; its defense phase the defense of a type-5 castle the guild holds.
		[Fact]
		public void J28_CastleWarSortieFightsTheGarrisonAndDefends()
		{
			Lobby();
			var castles = TSingleton<CSGuildBattleCastleManager>.Instance;
			long me = CSPlayer.Instance.GetMyAID(), sorties = castles.GetGuildBattleMember(2, me)?.GetVarValue(PropertyAvatar.PA_RESERVATION_COUNT) ?? 0;
			try
			{
				CastleMap(1);
				Assert.True(castles.IsActiveBattleState(), "attack phase");
				Castle(1);
				w.Click("g38_6_2_4_Btn");
				Assert.True(w.Until(() => GameWorld.IsOpen(GameWorld.Notice)), "own castle");
				w.Click("9999_1_1_4_Btn");
				w.Click("g38_6_1_1_3_CloseBtn");
				Castle(2);
				w.Click("g38_6_2_4_Btn");
				Assert.True(w.Until(() => GameWorld.Scene == eGameScene.GUILDBATTLE && GameWorld.IsOpen("g38_3")), "sortie");
				Assert.Equal(2, GuildManager.Instance.CurCastleAgitID);
				Assert.Equal(sorties + 1, castles.GetGuildBattleMember(2, me).GetVarValue(PropertyAvatar.PA_RESERVATION_COUNT));
				Assert.EndsWith("5/5", GameObject.Find("g38_3_2_8_1_Label").GetComponent<UILabel>().text);
				w.Click("g38_3_4_1_1_SelectBtn");
				w.Click("g38_3_4_2_2_AttackBtn");
				Assert.True(w.Until(() => GameWorld.Scene == eGameScene.BATTLE), "fight with the garrison");
				if (Var(10124) != 1)
					w.Click("8201_2_1_1_AutoToggle");
				// A world dungeon's fight goes straight back to the castle, with its reward screen (shown only with drops).
				Assert.True(w.Until(() => GameWorld.Scene == eGameScene.GUILDBATTLE && GameWorld.IsOpen("s5_1"), 6000), "back in the castle");
				Assert.Equal("Eastmarch", GameObject.Find("g38_3_2_6_Title").GetComponent<UILabel>().text);
				Assert.Equal(DungeonManager.Instance.RewardList.Select(d => d.amount.ToString()), GameObject.Find("s5_1_1_1_Grid").GetComponentsInChildren<UILabel>().Select(l => l.text));
				Assert.True(w.Until(() => !GameWorld.IsOpen("s5_1")), "reward list played and gone");
				w.Click("g38_3_2_1_BackBtn");
				w.Click("9999_2_1_4_Btn");
				Assert.True(w.Until(() => GameWorld.Scene == eGameScene.GUILDWORLD && GameWorld.IsOpen("g38_1")), "left the castle");
				Assert.True(castles.GetGuildBattleMember(2, me).GetVarValue(PropertyAvatar.PA_GUILD_BATTLE_LEAVE_TIME) > 0);
				CastleMap(2);
				Castle(3);
				w.Click("g38_11_2_2_Btn");
				Assert.True(w.Until(() => GameWorld.Scene == eGameScene.GUILDBATTLE && GuildManager.Instance.CurCastleAgitID == 3), "defense");
				w.Click("g38_3_2_1_BackBtn");
				w.Click("9999_2_1_4_Btn");
				Assert.True(w.Until(() => GameWorld.Scene == eGameScene.GUILDWORLD && GameWorld.IsOpen("g38_1")), "left the castle");
				w.Click("g38_1_2_1_BackBtn");
				Assert.True(w.Until(() => GameWorld.Scene == eGameScene.LOBBY && GameWorld.IsOpen("g2_1")), "lobby");
			}
			finally
			{
				w.Server.Data["castleWar"]["phase"] = null;
			}
		}

		[Fact]
		public void J29_GuildWarTakesAndWithdrawsTheEntry()
		{
			Lobby();
			w.Click("g2_3_3_11_WorldBtn");
			w.Click("g48_1_3_0_2_1_1_Btn");
			Assert.True(w.Until(() => Me.GetGWarState() == GWAR_APPLY_STATE.REQUEST), "applied");
			w.Click("g48_1_2_3_Tab");
			Assert.Contains(CSPlayer.Instance.GetMyAID(), GuildManager.Instance.GetMyGuild().GetGwarApplicantList());
			w.Click("g48_1_3_3_3_1_JoinBtn");
			Assert.True(w.Until(() => Me.GetGWarState() == GWAR_APPLY_STATE.NONE), "withdrawn");
			TSingleton<UIPrefabManager>.Instance.UIDelete("g48_1");
		}

		[Fact]
		public void J30_JewelDungeonIsEnteredRefilledAndLeft()
		{
			Lobby();
			w.Click("g2_3_3_15_JewelNationBtn");
			Assert.True(w.Until(() => GameWorld.Scene == eGameScene.JEWELNATION && GameObject.Find("52") != null), "garrisons");
			UICamera.Click(GameObject.Find("52").transform.Find("g46_2_1_Button").gameObject);
			Assert.True(w.Until(() => GameWorld.IsOpen(GameWorld.Notice)), "closed garrison");
			w.Click("9999_1_1_4_Btn");
			UICamera.Click(GameObject.Find("51").transform.Find("g46_2_1_Button").gameObject);
			// The garrison's enemy power: its first and last troop positions (TroopsPosition of nation 5101).
			Assert.True(w.Until(() => GameObject.Find("g46_3_1_3_0_2_Label")?.GetComponent<UILabel>().text == "3,000 ~ 6,000"), "enemy power");
			w.Click("g46_3_1_3_1_EnterBtn");
			Assert.True(w.Until(() => GameWorld.Scene == eGameScene.JEWELDUNGEON && GameWorld.IsOpen("g46_4")), "jewel dungeon");
			Assert.Equal(5101, DungeonManager.Instance.JewelNationTID);
			long troops = System.Math.Max(0, CSPlayer.Instance.GetMyReserveTroops()), silver = CSPlayer.Instance.GetMySilver();
			w.Click("g46_4_0_0_0_3_Btn");
			w.Type("g46_6_5_1_Input", "1000");
			w.Click("g46_6_8_BuyBtn");
			Assert.True(w.Until(() => CSPlayer.Instance.GetMyReserveTroops() == troops + 3000), "soldiers");
			Assert.Equal(silver - 1000, CSPlayer.Instance.GetMySilver());
			w.Click("g46_4_0_4_BackBtn");
			w.Click("9999_2_1_4_Btn");
			Assert.True(w.Until(() => GameWorld.Scene == eGameScene.JEWELNATION), "left the dungeon");
			Home();
		}

		// Leaving the guild, then founding one: an empty or taken name is refused, a new one makes the
		// player its master (duty 1), which the screens read as the leader.
		[Fact]
		public void Z1_FoundingAGuildFollowsTheNameAndDutyRules()
		{
			Hall();
			w.Click("g1_24_0_0_1_Sprite");
			w.Click("g1_17_2_4_0_WithdrawBtn");
			w.Click("9999_2_1_4_Btn");
			Assert.True(w.Until(() => GameWorld.Scene == eGameScene.LOBBY && CSPlayer.Instance.Get_GuildID_Me() == 0), "left the guild");
			w.Click("g2_3_3_5_GuildBtn");
			Assert.True(w.Until(() => GameWorld.IsOpen("g1_1")), "guild list");
			Assert.Equal(new long[] { 2, 3 }, GuildManager.Instance.GetList_Guild_Recommand());
			w.Click("g1_1_2_1_1_0_BG");
			w.Click("g1_1_2_4_0_4_Btn");
			Assert.True(w.Until(() => GameWorld.IsOpen(GameWorld.Notice)), "no name");
			w.Click("9999_1_1_4_Btn");
			w.Type("g1_1_2_4_0_2_1_Input", "We ride out at dawn.");
			w.Type("g1_1_2_4_0_0_1_Input", "Stand-in Guild");
			w.Click("g1_1_2_4_0_4_Btn");
			Assert.True(w.Until(() => GameWorld.IsOpen(GameWorld.Notice)), "name taken");
			w.Click("9999_1_1_4_Btn");
			Assert.Equal(0, CSPlayer.Instance.Get_GuildID_Me());
			w.Type("g1_1_2_4_0_0_1_Input", "Dawn Riders");
			w.Click("g1_1_2_4_0_4_Btn");
			Assert.True(w.Until(() => GameWorld.IsOpen("g1_17") && Me != null), "guild founded");
			Assert.Equal("Dawn Riders", GuildManager.Instance.GetMyGuild().Name);
			Assert.Equal(GuildDuty.GD_Leader, (GuildDuty)Me.GetVarValue(18103));
			Assert.Equal(15, GuildManager.Instance.GetMaxMemberCount(CSPlayer.Instance.Get_GuildID_Me()));
			w.Click("9999_1_1_4_Btn");
			TSingleton<UIPrefabManager>.Instance.UIDelete("g1_17");
		}

		// The founded guild's master: donations pay for the guild's next level (GuildExp), which opens its skill's
		// next level (GuildSkill) for the points left.
		[Fact]
		public void Z2_MasterRaisesLevelAndSkillThenJoinsAnOpenGuild()
		{
			Hall();
			Guild g = GuildManager.Instance.GetMyGuild();
			Assert.Equal(new long[] { 1 }, g.GetBuildingList());
			long level = g.GetVarValue(18003), points = g.GetVarValue(18006);
			w.Click("g1_24_0_0_1_Sprite");
			w.Click("g1_17_2_0_5_DonationBtn");
			w.Type("g1_20_6_1_Input", "2000");
			w.Click("g1_20_10_DonateBtn");
			Assert.True(w.Until(() => g.GetVarValue(18006) == points + 200), "donated");
			w.Click("g1_17_3_2_UpgradeBtn");
			w.Click("g1_21_3_UpgradeBtn");
			Assert.True(w.Until(() => g.GetVarValue(18003) == level + 1), "guild level");
			Assert.Equal(points + 100, g.GetVarValue(18006));
			TSingleton<UIPrefabManager>.Instance.UIDelete("g1_17");
			w.Click("g1_16_3_0_1_3_Skill");
			w.Click("g1_30_2_2_1_0_0_2_UpgradeBtn");
			w.Click("g1_31_1_5_Btn");
			Assert.True(w.Until(() => g.GetBuildingList().SequenceEqual(new long[] { 2 })), "skill level 2");
			Assert.Equal(points, g.GetVarValue(18006));
			w.Click("g1_30_1_1_Close");
			// The master, its last member, leaves (the guild goes) and joins an open one from the recommended list.
			w.Click("g1_24_0_0_1_Sprite");
			w.Click("g1_17_2_4_0_WithdrawBtn");
			w.Click("9999_2_1_4_Btn");
			Assert.True(w.Until(() => GameWorld.Scene == eGameScene.LOBBY && CSPlayer.Instance.Get_GuildID_Me() == 0), "left the guild");
			w.Click("g2_3_3_5_GuildBtn");
			Assert.True(w.Until(() => GameWorld.IsOpen("g1_1") && GuildManager.Instance.GetList_Guild_Recommand().Any()), "guild list");
			long gid = GuildManager.Instance.GetList_Guild_Recommand().First();
			GameObject row = GameObject.Find("g1_1_2_3_1_2_0_Grid").GetComponent<NGUIGridBuilder>().GetChild(0);
			UICamera.Click(row.transform.Find("g1_1_2_3_1_2_0_0_1_Btn").gameObject);
			w.Click("9999_2_1_4_Btn");
			Assert.True(w.Until(() => GameWorld.IsOpen("g1_17") && CSPlayer.Instance.Get_GuildID_Me() == gid && Me != null), "joined");
			Assert.Equal(GuildDuty.GD_Member, (GuildDuty)Me.GetVarValue(18103));
			TSingleton<UIPrefabManager>.Instance.UIDelete("g1_17");
		}
	}
}
