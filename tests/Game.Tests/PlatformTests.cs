using System;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Game.Tests
{
	// Platform services through the game's own wrappers and the SDK stand-ins: sign-in fails (J38),
	// purchases are refused and nothing is credited (J39), analytics reach the stand-in (J45).
	[Collection("Unity world")]
	public class PlatformTests : IClassFixture<GameWorld>
	{
		readonly GameWorld w;

		public PlatformTests(GameWorld world) { w = world; w.Boot(); }

		static string Captured(Action run)
		{
			TextWriter old = Console.Out;
			StringWriter log = new StringWriter();
			Console.SetOut(log);
			try { run(); }
			finally { Console.SetOut(old); }
			return log.ToString();
		}

		[Fact]
		public void J38_GoogleSignInEndsInTheFailurePath()
		{
			UserLoginType saved = PlayerPrefsInfo.Instance.GetUserLoginType();
			PlayerPrefsInfo.Instance.SetUserLoginType(UserLoginType.GOOGLE);
			TSingleton<SGGoogleSignInManager>.Instance.Init();

			// The login screen's Google button, tapped on the player's thread after a frame (its result comes in a frame).
			w.Until(() => false, 1);
			TSingleton<SGGoogleManager>.Instance.Connection();

			// The failure path resets the saved login type; a token login would have kept GOOGLE.
			Assert.True(w.Until(() => PlayerPrefsInfo.Instance.GetUserLoginType() == UserLoginType.NONE));
			PlayerPrefsInfo.Instance.SetUserLoginType(saved);
		}

		[Fact]
		public void J39_PurchaseIsRefusedAndNothingIsCredited()
		{
			long gold = CSPlayer.Instance.GetMoneyByType(LanvoTra.MoneyType.GOLD);
			UnityPurchasing.TestPurchaseSucceeds = false;
			string log = Captured(() =>
			{
				// Billing row 1 is sold for real money (gold_100).
				TSingleton<SGBillingManager>.Instance.PurchaseStart(1);
				w.Until(() => false, 40);
			});
			Assert.Contains("Purchase start refused: gold_100", log);
			Assert.Equal(gold, CSPlayer.Instance.GetMoneyByType(LanvoTra.MoneyType.GOLD));
		}

		[Fact]
		public void J45_AnalyticsOfAUsersStepReachTheStandIn()
		{
			w.ToLobby();
			// The shipped configuration has Adbrix on; opening the commander guide (the barrack's menu) reports it.
			Assert.True(GlobalConfig.Instance.IsUseAdbrix);
			string log = Captured(() =>
			{
				w.Click("g2_3_2_3_Btn");
				w.Click("g2_10_0_0_MenuBtnBarrack1");
				w.Until(() => GameWorld.IsOpen("g32_1"));
			});
			Assert.Contains("Igaworks: Adbrix.retention(act_illustrated)", log);
			foreach (string screen in new[] { "g32_1", "g2_16" })
				TSingleton<UIPrefabManager>.Instance.UIDelete(screen);
		}
	}
}
