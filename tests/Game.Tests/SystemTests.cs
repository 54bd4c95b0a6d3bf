using System.Linq;
using LanvoTra;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
	// The steps the settings, chat and session tests take from the lobby as a user goes.
	public abstract class WorldSteps : IClassFixture<GameWorld>
	{
		protected readonly GameWorld w;

		protected WorldSteps(GameWorld world) { w = world; w.Boot(); }

		protected static GameObject Control(string screen, string name) => TSingleton<UIPrefabManager>.Instance.GetUIControlObject(screen, name);
		protected static string Label(string screen, string name) => Control(screen, name).GetComponent<UILabel>().text;
		protected static CSSoundManager Sound => TSingleton<CSSoundManager>.Instance;
		protected static string Chat => Label("s1_1", "s1_1_1_1_0_0_Label");

		// The lobby once its start-up (loading overlay, chat set-up, first replies) is over.
		protected void Lobby()
		{
			w.ToLobby();
			w.Until(() => false, 60);
		}

		// Types a line into the chat window and waits for it to come back (a refused line does not).
		protected void Say(string text, bool refused = false)
		{
			if (!GameWorld.IsOpen("s1_1"))
				Tap("g2_1_1_3_ChatBtn");
			w.Type("s1_1_2_2_Group", text);
			w.Until(() => Chat.Contains(text.Substring(text.LastIndexOf(' ') + 1)), refused ? 10 : 300);
		}

		// A tap, then a few frames (a screen's toggles take their start state on their first frame).
		protected void Tap(string name)
		{
			w.Click(name);
			w.Until(() => false, 3);
		}

		protected void Options(int tab)
		{
			Tap("g2_3_5_2_4_OptionBtn");
			Tap("g26_1_1_0_" + (tab - 1) + "_Tab");
		}

	}

	// Settings, shared popups and another player's view, the network session, tables, sound, tutorial
	// dialogs, chat and local settings (J34, J35, J37, J40-J43), each from the lobby as a user goes.
	[Collection("Unity world")]
	[TestCaseOrderer("Game.Tests.ByName", "Game.Tests")]
	public class SystemTests : WorldSteps
	{
		public SystemTests(GameWorld world) : base(world) { }

		[Fact]
		public void J34_OptionsSaveSoundAndPushSwitches()
		{
			Lobby();
			bool mute = Sound._IsMuteBG, push = PlayerPrefsInfo.Instance.GetPushNotify();
			float volume = Sound._VolumeBG;
			Options(1);
			Assert.Equal("Options", Label("g26_1", "g26_1_0_2_Label"));
			Tap("g26_1_1_1_1_4_MuteToggle");
			Tap("g26_1_1_1_1_2_DownBtn");
			Tap("g26_1_1_0_1_Tab");
			Tap("g26_1_1_2_0_0_1_1_0_1_Toggle");
			Tap("g26_1_0_1_CloseBtn");
			Assert.False(GameWorld.IsOpen("g26_1"));
			Assert.Equal(!mute, PlayerPrefsInfo.Instance.GetSoundMuteBGM());
			Assert.Equal(Mathf.Clamp(volume - 0.1f, 0f, 1f), PlayerPrefsInfo.Instance.GetSoundVolumeBGM(), 3);
			Assert.Equal(!push, PlayerPrefsInfo.Instance.GetPushNotify());
		}

		[Fact]
		public void J35_AnotherPlayersCommandersAndGearAreShown()
		{
			Lobby();
			// The hall of fame's info button on Rival's row.
			Tap("g2_3_5_2_2_RankingBtn");
			UIContents info = null;
			Assert.True(w.Until(() => (info = Object.FindObjectsOfType<UIContents>().FirstOrDefault(c => c.name == "g20_1_2_4_0_0_7_InfoBtn" && c.GetKeyValue() == 1002)) != null), "Rival's row");
			UICamera.Click(info.gameObject);
			Assert.True(w.Until(() => GameWorld.IsOpen("g25_1")));
			Assert.Equal("Rival Lv.24", Label("g25_1", "g25_1_1_0_1_0_Name"));
			Assert.Equal("Power: 15,100", Label("g25_1", "g25_1_1_1_1_0_2_Power"));
			// A tap on the squad's first commander: its gear (g25_2, the first slot his sword) and jewels (g25_4) beside it.
			GameObject commander = GameObject.Find("g25_1_1_1_1_1_1_0_Cell_0x0_ixxxi_0");
			Assert.Equal("Lv.12", commander.GetComponentsInChildren<UILabel>().Single(l => l.name.EndsWith("_5_Level")).text);
			UICamera.Click(commander);
			Assert.True(w.Until(() => GameWorld.IsOpen("g25_2") && GameWorld.IsOpen("g25_4")), "gear and jewels");
			GameObject slot = GameObject.Find("g25_2_0_0_1_0_Cell_0x0_ixxxi_0");
			Assert.Equal(CSItemBasicInfo.Instance.GetItemIconName_TID(1), slot.GetComponentsInChildren<UISprite>().Single(i => i.name.EndsWith("_3_Icon")).spriteName);
			w.Click("g25_1_0_BG");
			Assert.False(GameWorld.IsOpen("g25_1"));
			Tap("g20_1_0_0_BackBtn");
		}

		[Fact]
		public void J37_ServerMovesReconnectAndADropShowsItsPopup()
		{
			Lobby();
			// To the shared server (2) and back to the game server (1).
			foreach (long target in new long[] { 2, 1 })
			{
				w.Click("g2_1_2_1_ShareServerBtn");
				Assert.True(w.Until(() => GlobalConfig.Instance.CurGameServerID == target && CSPlayer.Instance.GetCommander(1) != null && GameWorld.IsOpen("g2_1")));
			}
			// The connection is lost (as when the server goes away): the popup, then the login screen.
			CSGameConnector.Instance.Close();
			Assert.True(w.Until(() => GameWorld.IsOpen(GameWorld.Notice)));
			Assert.Equal("The connection to the game server was lost.", Label(GameWorld.Notice, "9999_1_1_2_Text"));
			w.Click("9999_1_1_4_Btn");
			Assert.True(w.Until(() => GameWorld.Scene == eGameScene.LOGIN && GameWorld.IsOpen("g11_1")));
		}

		[Fact]
		public void J40_TablesFollowTheChosenLanguage()
		{
			Lobby();
			Options(2);
			UIPopupList languages = Control("g26_1", "g26_1_1_2_3_0_Dropdown").GetComponent<UIPopupList>();
			languages.value = "JAPAN";
			Assert.Equal(LanguageArea.JAPAN, PlayerPrefsInfo.Instance.GetLanguage());
			Assert.Equal("オプション", Label("g26_1", "g26_1_0_2_Label"));
			// A text with no translation row keeps the table's own text.
			Assert.Equal("Account", CSUtils.GetLocalString("CSG26_1__3"));
			languages.value = "KOREAN";
			Assert.Equal("Options", Label("g26_1", "g26_1_0_2_Label"));
			Tap("g26_1_0_1_CloseBtn");
		}

		[Fact]
		public void J41_MusicFollowsTheSceneAndTheVolumeSettings()
		{
			Lobby();
			// The lobby's track (the login screen had M20); nothing is heard here, the clips are blank.
			AudioSource bgm = Sound.GetComponentsInChildren<AudioSource>(true).Single(a => a.name.EndsWith("/M21"));
			Assert.True(bgm.loop);
			Assert.Equal(Sound._VolumeBG, bgm.volume);
			Options(1);
			Assert.Contains(Sound.GetComponentsInChildren<AudioSource>(true), a => a.name == "ui_open" && a.volume == Sound._VolumeUI);
			Tap("g26_1_1_1_1_3_UpBtn");
			Assert.Equal(Sound._VolumeBG, bgm.volume);
			Tap("g26_1_1_1_1_4_MuteToggle");
			Assert.Equal(Sound._IsMuteBG, bgm.mute);
			Tap("g26_1_0_1_CloseBtn");
		}

		[Fact]
		public void J42_ANewAccountsTutorialDialogRunsAndEndsInTheLobby()
		{
			Lobby();
			// Sign out (the popup the options' logout button opens), then in as a new guest.
			MsgSystem2.Instance.OnMessage("SYS_LOGOUT_NOTICE");
			w.Click("9999_2_1_4_Btn");
			w.NewGuest();
			w.Type("g11_4_2_1_Input", "Recruit");
			w.Click("g11_4_2_4_CreateBtn");
			Assert.True(w.Until(() => GameWorld.Scene == eGameScene.LOBBY && GameWorld.IsOpen("c7_1")));
			for (int i = 0; i < 4 && !GameWorld.IsOpen("c7_2"); i++)
				w.Click("c7_1_0_BG");
			Assert.True(GameWorld.IsOpen("c7_2") && GameWorld.IsOpen("c7_5"), "the arrow and tip on the chat button");
			// A tap on the dialog instead of the highlighted button does not go on.
			w.Click("c7_1_0_BG");
			w.Until(() => false, 10);
			Assert.True(GameWorld.IsOpen("c7_2"));
			w.Click("g2_1_1_3_ChatBtn");
			Assert.True(w.Until(() => !GameWorld.IsOpen("c7_2")));
			for (int i = 0; i < 4 && GameWorld.IsOpen("c7_1"); i++)
				w.Click("c7_1_0_BG");
			Assert.True(w.Until(() => !GameWorld.IsOpen("c7_1") && !TSingleton<QuestDialogManager>.Instance.IsShowingDialog()));
			LanvoTra.PlayerData.QuestIng quest = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetQuestIng(107);
			Assert.True(w.Until(() => quest.GetData(812, out long read) && read == 1));
			Assert.Equal(eGameScene.LOBBY, GameWorld.Scene);
			// A guest signs out from the options' account tab: cancel keeps the session, select ends it.
			Options(2);
			Tap("g26_1_1_2_1_2_LogoutBtn");
			w.Click("9999_2_1_5_Btn");
			Assert.Equal(eGameScene.LOBBY, GameWorld.Scene);
			Tap("g26_1_1_2_1_2_LogoutBtn");
			w.Click("9999_2_1_4_Btn");
			Assert.True(w.Until(() => GameWorld.Scene == eGameScene.LOGIN));
			Assert.Equal(UserLoginType.NONE, PlayerPrefsInfo.Instance.GetUserLoginType());
		}

		[Fact]
		public void J43_ChatSaysWhispersAndLinks()
		{
			Lobby();
			Say("Hello everyone");
			Assert.Contains("Hello everyone", Chat);
			// A whisper comes back on the whisper channel under the name of the one it went to.
			Say("/ㄱ Rival see you at the gate");
			Assert.Contains("Rival」[/url]", Chat);
			Assert.Equal(1002, CSChatManager.Instance.WhisperUserAID);
			// The channel picker's whisper button starts the line with the whisper command.
			Tap("s1_1_2_3_TypeBtn");
			Tap("s1_9_1_1_1_TypeBtn");
			Say(Control("s1_1", "s1_1_2_2_Group").GetComponent<UIInput>().value + "Rival once more");
			Assert.Contains("once more", Chat);
			// A link to a commander (its card's chat link button): the commander's name, linked.
			CSChatManager.Instance.Request_ChatLink_Commander(1);
			Assert.True(w.Until(() => Chat.Contains("[url=1001|1|1|1]" + CSCMDBasicInfo.Instance.GetCMDName_BYTID(1))));
		}

		// Rules the jobs rest on.

		[Fact]
		public void A1_ChatMasksBannedWordsDropsScriptsAndLimitsTheRate()
		{
			Lobby();
			Say("you BADWORD there");
			Assert.Contains("you ??? there", Chat);
			Say("try /lua win", true);
			Assert.DoesNotContain("/lua", Chat);
			// Five lines in six seconds at most: with the line above, the fifth and sixth are refused.
			for (int i = 1; i <= 6; i++)
				Say("line " + i, i > 4);
			Assert.Contains("line 4", Chat);
			Assert.DoesNotContain("line 5", Chat);
			// A whisper to nobody: the server's refusal.
			Say("/ㄱ Nobody are you there", true);
			Assert.True(w.Until(() => GameWorld.IsOpen(GameWorld.Notice)));
			Assert.Contains("No player named Nobody", Label(GameWorld.Notice, "9999_1_1_2_Text"));
			w.Click("9999_1_1_4_Btn");
		}

		[Fact]
		public void A2_VolumeStepsStayInRangeAndOneSliderDrivesEffects()
		{
			Lobby();
			Options(1);
			for (int i = 0; i < 12; i++)
				Tap("g26_1_1_1_1_2_DownBtn");
			Assert.Equal(0f, Sound._VolumeBG);
			UISlider effects = Control("g26_1", "g26_1_1_1_2_1_Slider").GetComponent<UISlider>();
			effects.value = 0.25f;
			Assert.Equal(0.25f, Sound._VolumeUI);
			Assert.Equal(0.25f, Sound._VolumeEF);
			Tap("g26_1_1_1_2_4_MuteToggle");
			Assert.True(Sound._IsMuteUI && Sound._IsMuteEF);
			Tap("g26_1_1_1_2_4_MuteToggle");
			Tap("g26_1_0_1_CloseBtn");
		}

		[Fact]
		public void A3_SessionOutlivesPauseResumeAndPings()
		{
			Lobby();
			PlayerLoop.Pause(true);
			PlayerLoop.Pause(false);
			Assert.Contains("End Sleep Mode", CSChatManager.Instance.GetChatOutputString(CSEnum.CHAT.OUTPUT_TYPE.NORMAL));
			GlobalFnHandler.Instance.Call("PingGameServer", null);
			w.Until(() => false, 40);
			Assert.True(CSGameConnector.Instance.IsConnected());
			Assert.False(GameWorld.IsOpen(GameWorld.Notice));
		}
	}

	// The restart ends the world it runs in, so it runs in a collection of its own, after every other.
	[Collection("Restart")]
	public class RestartTests : WorldSteps
	{
		public RestartTests(GameWorld world) : base(world) { }

		[Fact]
		public void J44_ChoicesSurviveARestart()
		{
			Lobby();
			Options(1);
			Tap("g26_1_1_1_3_1_Toggle");
			Tap("g26_1_1_1_2_2_DownBtn");
			Tap("g26_1_0_1_CloseBtn");
			bool notify = PlayerPrefsInfo.Instance.GetBattleEndNotify(), mute = Sound._IsMuteBG;
			float effects = Sound._VolumeEF;
			// The program ends and starts again on the same device.
			Application.Quit();
			w.Until(() => false, 2);
			CSGameConnector.Instance.Disconnect();
			PlayerLoop.Reset();
			PlayerLoop.Boot();
			new GameObject("CSGameBeginning").AddComponent<CSGameBeginning>();
			w.Until(() => GameWorld.IsOpen(GameWorld.Terms) || GameWorld.IsOpen("g11_1"));
			Assert.False(GameWorld.IsOpen(GameWorld.Terms));
			Assert.Equal(notify, PlayerPrefsInfo.Instance.GetBattleEndNotify());
			Assert.Equal(mute, Sound._IsMuteBG);
			Assert.Equal(effects, Sound._VolumeEF);
		}
	}
}
