extern alias server;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

// One Unity world per process: no two tests run at once, and the restart test runs after all others.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("Game.Tests.RestartLast", "Game.Tests")]

namespace Game.Tests
{
	// The one Unity world of the test process (Unity has one, and the game's statics live as long as the
	// process): the boot scene with CSGameBeginning, run by the player loop with a fixed step, and the
	// stand-in server in-process (HTTP and game on free ports; the login server on 26002, the port the
	// code gives it: the manifest's TestIP replaces only the address). Every fixture instance shares it;
	// the first Boot plays the start path once (terms, download, a refused login, a new guest named and signed
	// out, an accepted login) and keeps what it saw for the start-path tests, so every test class begins in the lobby.
	public sealed class GameWorld : IDisposable
	{
		public const string Terms = "Internal/UI/2D/0005_Terms", Popup = "Internal/UI/2D/9999_2_popup", Notice = "Internal/UI/2D/9999_1_popup";
		static readonly server::StandInServer s_Server = new server::StandInServer(0, 26002, 0);
		static readonly List<eGameScene> s_Scenes = new List<eGameScene>();
		static readonly Dictionary<string, bool> s_Seen = new Dictionary<string, bool>();
		static float s_DownloadBar;
		static readonly string s_Data = Path.Combine(Path.GetTempPath(), "gameworld-" + Guid.NewGuid().ToString("N"));

		public server::StandInServer Server => s_Server;
		public List<eGameScene> Scenes => s_Scenes;
		public float DownloadBar => s_DownloadBar;
		// What the first boot saw on the start path (J01-J03).
		public bool Seen(string what) => s_Seen.TryGetValue(what, out bool v) && v;

		static GameWorld()
		{
			AppDomain.CurrentDomain.ProcessExit += (o, e) =>
			{
				s_Server.Dispose();
				try { Directory.Delete(s_Data, true); } catch (IOException) { }
			};
		}

		public void Boot()
		{
			if (s_Scenes.Count > 0)
			{
				ToLobby();
				return;
			}
			s_Server.Start();
			Environment.SetEnvironmentVariable("HTTP_PROXY", "http://127.0.0.1:" + s_Server.HttpPort);
			PlayerLoop.Reset();
			PlayerLoop.DataPath = s_Data;
			PlayerLoop.FixedStep = 0.05f;
			PlayerLoop.Boot();
			new GameObject("CSGameBeginning").AddComponent<CSGameBeginning>();
			s_Scenes.Add(Scene);
			s_Seen["terms shown"] = Until(() => IsOpen(Terms));
			s_Seen["terms stored before"] = PlayerPrefsInfo.Instance.GetTermsState();
			Click("0005_Terms_1_AgreeBtn");
			s_Seen["terms stored after"] = PlayerPrefsInfo.Instance.GetTermsState();
			ToLogin();
			s_Seen["login screen"] = Scene == eGameScene.LOGIN && IsOpen("g11_1");
			LogIn("tester", "wrong");
			s_Seen["refusal popup"] = Until(() => IsOpen(Popup));
			Click("9999_2_1_4_Btn");
			s_Seen["still on login after refusal"] = Scene == eGameScene.LOGIN && IsOpen("g11_1");
			// A new guest instead (the next login connects again); its character is named (an empty name is not sent, a
			// taken one is refused), and the guest signs out from the options' account tab.
			NewGuest();
			s_Seen["name asked"] = Label("g11_4_1_0_1_Title") == "Choose a name";
			Click("g11_4_2_4_CreateBtn");
			Type("g11_4_2_1_Input", "Rival");
			Click("g11_4_2_4_CreateBtn");
			Until(() => false, 10);
			s_Seen["taken name refused"] = IsOpen("g11_4") && Label("g11_4_2_3_Label") == "Choose a name no other player uses.";
			Type("g11_4_2_1_Input", "Newbie");
			Click("g11_4_2_4_CreateBtn");
			s_Seen["guest named"] = Until(() => Scene == eGameScene.LOBBY && Label("g2_1_1_1_2_1_Name") == "Newbie");
			Click("g2_3_5_2_4_OptionBtn");
			Click("g26_1_1_0_1_Tab");
			Until(() => false, 3);
			Click("g26_1_1_2_1_2_LogoutBtn");
			Click("9999_2_1_4_Btn");
			s_Seen["guest signed out"] = Until(() => Scene == eGameScene.LOGIN);
			// The account's login: the server's list, not "the server does not respond".
			LogIn("tester", "secret");
			s_Seen["login after refusal answered"] = !IsOpen(Notice) && Until(() => LanvoTra.CSGlobalGameServerInfo.Instance.GetGameServerList()?.Count > 0);
			if (IsOpen(Notice))
				Click("9999_1_1_4_Btn");
			ToLobby();
		}

		public static eGameScene Scene => TSingleton<CSSceneManager>.Instance.eCurrentScene;

		// The text of the named label in each shown cell of a grid, in the grid's order, without colour tags.
		public static string[] Column(string grid, string label)
		{
			Transform t = GameObject.Find(grid).transform;
			return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i)).Where(c => c.gameObject.activeSelf)
				.Select(c => System.Text.RegularExpressions.Regex.Replace(c.GetComponentsInChildren<UILabel>().First(l => l.name == label).text, @"\[[0-9A-F]*\]|\[-\]", "")).ToArray();
		}
		public static bool IsOpen(string key) => TSingleton<UIPrefabManager>.Instance.IsUIActivate(key);
		public static string Label(string name) => GameObject.Find(name)?.GetComponent<UILabel>()?.text;

		// Runs frames until done holds; the network and the web requests get real time between frames. Without
		// a count it gives up after 3000 frames and 10 seconds both, so a busy machine's servers keep up; with or
		// without, after a minute at most, so slow frames fail the test rather than stall the run.
		public bool Until(Func<bool> done, int frames = 0)
		{
			System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
			for (int i = 0; (frames > 0 ? i < frames : i < 3000 || clock.ElapsedMilliseconds < 10000) && clock.ElapsedMilliseconds < 60000 && !done(); i++)
			{
				PlayerLoop.Frame();
				if (s_Scenes.Count == 0 || s_Scenes[s_Scenes.Count - 1] != Scene) s_Scenes.Add(Scene);
				UISlider bar = Scene == eGameScene.DOWNLOAD ? GameObject.Find("0002_1_DownloadBar")?.GetComponent<UISlider>() : null;
				if (bar != null) s_DownloadBar = Math.Max(s_DownloadBar, bar.value);
				Thread.Sleep(1);
			}
			return done();
		}

		// The reply came: it ends the input block (the view collider), or the frames it needs have run.
		public bool Answered() => GameObject.Find("viewcollider") == null && (Until(() => false, 10) || true);

		// A tap on the named control once it is active, as the host's click does.
		public void Click(string name)
		{
			GameObject go = null;
			Assert.True(Until(() => (go = GameObject.Find(name)) != null), "no control " + name);
			UICamera.Click(go);
		}

		// A tap on the cell of a grid that which picks by its UIContents, once the grid shows it.
		public void Tap(string grid, Func<UIContents, bool> which)
		{
			UIContents cell = null;
			Assert.True(Until(() => (cell = GameObject.Find(grid)?.GetComponentsInChildren<UIContents>().FirstOrDefault(u => u.gameObject.activeInHierarchy && which(u))) != null), "no cell in " + grid);
			UICamera.Click(cell.gameObject);
			Until(() => false, 10);
		}

		// A tap on the control of the list cell that shows uid (a reuse grid cell's param 0, a grid builder cell's par1).
		public void Tap(string grid, long uid, string control) => Tap(grid, u => u.name == control
			&& (GameObject.Find(grid).GetComponent<NGUIGridBuilder>() is NGUIGridBuilder b ? b.GetSortData_Par1((int)u.GetKeyValue()) : u.GetParam(0)) == uid);

		public void Type(string name, string text)
		{
			GameObject go = null;
			Assert.True(Until(() => (go = GameObject.Find(name)) != null), "no control " + name);
			UIInput input = go.GetComponent<UIInput>();
			input.value = text;
			input.Submit();
		}

		// Terms accepted and the download (if a bundle is not cached) accepted: the login screen.
		public void ToLogin()
		{
			Until(() => IsOpen(Terms) || IsOpen(Popup) || IsOpen("g11_1"));
			if (IsOpen(Terms))
				Click("0005_Terms_1_AgreeBtn");
			Until(() => IsOpen(Popup) || IsOpen("g11_1"));
			if (IsOpen(Popup))
				Click("9999_2_1_4_Btn");
			Assert.True(Until(() => Scene == eGameScene.LOGIN && IsOpen("g11_1")));
			// Both the DOWNLOAD scene and the bundle manager change to LOGIN: the second entry remakes g11_1.
			Until(() => false, 60);
		}

		// The ID/password panel (shown by the debug button), then the server choice and start.
		public void LogIn(string id, string password)
		{
			ToLogin();
			if (GameObject.Find("g11_1_1_4_LoginBtn") == null)
				Click("g11_1_3_DebugBtn");
			Type("g11_1_1_2_ID", id);
			Type("g11_1_1_3_PW", password);
			Click("g11_1_1_4_LoginBtn");
		}

		// A new guest from the login screen, through the server's list, to the name its character is asked for (g11_4).
		public void NewGuest()
		{
			ToLogin();
			if (GameObject.Find("g11_1_1_5_CreateBtn") == null)
				Click("g11_1_3_DebugBtn");
			Click("g11_1_1_5_CreateBtn");
			Click("g11_6_2_1_4_GuestBtn");
			Click("9999_1_1_4_Btn");
			Click("g11_1_0_BG");
			Click("g11_2_1_BG");
			Assert.True(Until(() => IsOpen("g11_4")), "the name screen");
		}

		public void ToLobby()
		{
			if (Scene == eGameScene.LOBBY)
				return;
			// A test that failed left the world elsewhere (a battle, a guild area): the scene manager takes it back.
			if (Scene != eGameScene.LOGIN)
			{
				TSingleton<UIPrefabManager>.Instance.AllUICleanup();
				TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY);
				Assert.True(Until(() => Scene == eGameScene.LOBBY && IsOpen("g2_1")), "back to the lobby from " + Scene);
				return;
			}
			LogIn("tester", "secret");
			Assert.True(Until(() => LanvoTra.CSGlobalGameServerInfo.Instance.GetGameServerList()?.Count > 0 && !CSLoginConnector.Instance.IsConnected()));
			// After a lost connection the server's list goes on to the last server by itself (the quick login): a tap
			// on start would connect a second time and drop the first.
			if (!CSGameConnector.Instance.IsConnected())
			{
				if (!IsOpen("g11_2"))
					Click("g11_1_0_BG");
				Click("g11_2_1_BG");
			}
			Assert.True(Until(() => Scene == eGameScene.LOBBY && IsOpen("g2_1")), "lobby, not " + Scene + (IsOpen("g11_1") ? " g11_1" : "") + (IsOpen("g11_2") ? " g11_2" : "") + (IsOpen(Notice) ? " notice" : ""));
		}

		// The world lives as long as the test process (see the static constructor).
		public void Dispose() { }
	}

	public class RestartLast : ITestCollectionOrderer
	{
		public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> collections) => collections.OrderBy(c => c.DisplayName.EndsWith("Restart") ? 1 : 0);
	}

	// Runs a class's tests in the order of their names (J01, J02, ...): each job goes on from the last.
	public class ByName : ITestCaseOrderer
	{
		public IEnumerable<T> OrderTestCases<T>(IEnumerable<T> cases) where T : ITestCase => cases.OrderBy(c => c.TestMethod.Method.Name, StringComparer.Ordinal);
	}

	[Collection("Unity world")]
	[TestCaseOrderer("Game.Tests.ByName", "Game.Tests")]
	public class StartPathTests : IClassFixture<GameWorld>
	{
		readonly GameWorld w;

		public StartPathTests(GameWorld world) { w = world; w.Boot(); }

		[Fact]
		public void J01_StartReachesTheLoginScreen()
		{
			Assert.True(w.Seen("terms shown"), "terms screen");
			Assert.False(w.Seen("terms stored before"));
			Assert.True(w.Seen("terms stored after"));
			Assert.True(w.Seen("login screen"));
			Assert.True(PlayerPrefsInfo.Instance.GetTermsState());
		}

		[Fact]
		public void J02_UncachedBundleGoesThroughDownloadToLogin()
		{
			int download = w.Scenes.IndexOf(eGameScene.DOWNLOAD);
			Assert.True(download >= 0 && w.Scenes.IndexOf(eGameScene.LOGIN) > download, string.Join(" ", w.Scenes));
			Assert.Equal(1f, w.DownloadBar);
			Assert.True(Caching.spaceOccupied > 0);
		}

		[Fact]
		public void J03_LoginReachesLobbyAfterARefusalAndANewGuestNamesItsCharacter()
		{
			Assert.True(w.Seen("refusal popup"), "refusal popup");
			Assert.True(w.Seen("still on login after refusal"));
			Assert.True(w.Seen("name asked"), "the name screen");
			Assert.True(w.Seen("taken name refused"), "a taken name");
			Assert.True(w.Seen("guest named"), "the name in the lobby");
			Assert.True(w.Seen("guest signed out"), "the guest's sign-out");
			Assert.True(w.Seen("login after refusal answered"), "the account's login");
			Assert.Equal(eGameScene.LOBBY, GameWorld.Scene);
			Assert.Equal(1001, CSPlayer.Instance.GetMyAID());
		}

		[Fact]
		public void J04_LobbyOpensItsHubScreens()
		{
			w.ToLobby();
			Assert.True(GameWorld.IsOpen("g2_3"));
			Assert.True(GameWorld.IsOpen("g2_1"));
			Assert.True(w.Until(() => GameObject.Find("g2_1_1_1_5_1_Year").GetComponent<UILabel>().text == "1 year"));
			// The world's season (global 12002): spring.
			Assert.Contains(CSUtils.GetLocalString("CSG2_1__2"), GameObject.Find("g2_1_1_1_5_2_Season").GetComponent<UILabel>().text);
		}
	}
}
