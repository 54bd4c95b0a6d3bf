using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using DralaTec;
using LanvoTra;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
	// Platform services through the game's own wrappers and the SDK stand-ins: sign-in fails (J38),
	// purchases are refused and nothing is credited (J39), analytics reach the stand-in (J45).
	[Collection("Unity world")]
	public class PlatformTests
	{
		static void NewWorld()
		{
			PlayerLoop.Reset();
			PlayerLoop.DataPath = Path.Combine(Path.GetTempPath(), "platform-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(PlayerLoop.DataPath);
			PlayerLoop.Boot();
		}

		static string Captured(Action run)
		{
			TextWriter old = Console.Out;
			StringWriter log = new StringWriter();
			Console.SetOut(log);
			try { run(); }
			finally { Console.SetOut(old); }
			return log.ToString();
		}

		// A serial packet as the game sends it: type 7, total length, command id, body.
		static int ReadSerial(NetworkStream stream, out byte[] body)
		{
			byte[] head = new byte[7];
			stream.ReadExactly(head);
			Assert.Equal(7, head[0]);
			body = new byte[BitConverter.ToInt16(head, 1) - 7];
			stream.ReadExactly(body);
			return BitConverter.ToInt32(head, 3);
		}

		[Fact]
		public void GoogleSignInEndsInTheFailurePath()
		{
			NewWorld();
			PlayerPrefsInfo.Instance.SetUserLoginType(UserLoginType.GOOGLE);
			TSingleton<SGGoogleSignInManager>.Instance.Init();

			// The login screen's Google button.
			TSingleton<SGGoogleManager>.Instance.Connection();

			// The failure path resets the saved login type; a token login would have kept GOOGLE.
			Assert.True(SpinWait.SpinUntil(() => PlayerPrefsInfo.Instance.GetUserLoginType() == UserLoginType.NONE, 5000));
		}

		// Every purchase step blocks or frees input through CS2DAssetManager, which needs the views.
		[Fact]
		public void PurchaseIsRefusedAndNothingIsCredited()
		{
			NewWorld();
			string zip = Path.Combine(PlayerLoop.DataPath, "txtdata");
			using (ZipArchive archive = ZipFile.Open(zip, ZipArchiveMode.Create))
			using (StreamWriter w = new StreamWriter(archive.CreateEntry("Assets/Resources/External/Etc/TxtData/Billing.txt").Open()))
				w.Write("BILL_ID\tBILL_IOS_PRODUCT_ID\tBILL_PRODUCT_ID\tBILL_REQ_CURRENT\n7\tgold_100\tgold_100\t90\n");
			CSVDataParser.Instance.SetTextAssetBundle(AssetBundle.LoadFromFile(zip));
			CSVDataParser.Instance.OnLoadDataParser();

			TcpListener server = new TcpListener(IPAddress.Loopback, 0);
			server.Start();
			try
			{
				Assert.True(CSGameConnector.Instance.Connect("127.0.0.1", ((IPEndPoint)server.LocalEndpoint).Port, out Exception error));
				using TcpClient peer = server.AcceptTcpClient();
				NetworkStream stream = peer.GetStream();
				stream.ReadTimeout = 5000;

				TSingleton<SGBillingManager>.Instance.PurchaseStart(7);
				Assert.Equal((int)PacketCommandID.PCCOMMAND_CG_CASH_PURCHASE_START_REQ_BIN, ReadSerial(stream, out byte[] body));
				CInputBuffer request = new CInputBuffer(body, 0);
				Assert.Equal((long)GlobalConfig.Instance.StoreType, request.ReadVarint64());
				Assert.Equal("gold_100", request.ReadAsciiString());

				// The server's refusal, through the game's packet dispatch.
				byte[] reply = new byte[VarParser.PACKETSIZE_256];
				COutputBuffer ob = new COutputBuffer(reply);
				ob.WriteVariant64(0);
				ob.WriteASCIIString("gold_100");
				ob.WriteASCIIString(string.Empty);
				string log = Captured(() => CSPlayer.Instance.ProcessSerializedPacket((int)PacketCommandID.PCCOMMAND_GC_CASH_PURCHASE_START_ACK_BIN_VAR3, ob.Length(), reply));
				Assert.Contains("Purchase start refused: gold_100", log);

				// The store stand-in answers unpaid: Unity IAP reports the purchase failed.
				UnityPurchasing.TestPurchaseSucceeds = false;
				SGAppleManager apple = TSingleton<SGAppleManager>.Instance;
				apple.InitIAP();
				log = Captured(() => apple.BuyProductID("gold_100"));
				Assert.Contains("OnPurchaseFailed: FAIL. Product: 'gold_100'", log);

				// No consume or recharge request follows, so the server credits nothing.
				Thread.Sleep(300);
				Assert.Equal(0, peer.Available);
			}
			finally
			{
				CSGameConnector.Instance.Close();
				server.Stop();
			}
		}

		[Fact]
		public void StartPathAnalyticsReachTheStandIn()
		{
			NewWorld();
			// The shipped configuration has Adbrix off; this run turns it on in a copy of the resources.
			string root = Path.Combine(PlayerLoop.DataPath, "Resources"), shipped = PlayerLoop.ResourcesRoot;
			foreach (string file in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
			{
				string copy = Path.Combine(root, Path.GetRelativePath(shipped, file));
				Directory.CreateDirectory(Path.GetDirectoryName(copy));
				File.Copy(file, copy);
			}
			string config = Path.Combine(root, "Configuration", "SGConfiguration.json");
			File.WriteAllText(config, File.ReadAllText(config).Replace("\"ADBRIX\": false", "\"ADBRIX\": true"));

			PlayerLoop.ResourcesRoot = root;
			try
			{
				string log = Captured(() =>
				{
					new GameObject("CSGameBeginning").AddComponent<CSGameBeginning>();
					PlayerLoop.Frame();
				});
				Assert.Contains("Igaworks: InitPlugin", log);
				Assert.Contains("Igaworks: Common.startSession", log);
				Assert.Contains("Igaworks: Adbrix.firstTimeExperience(new_user)", log);
			}
			finally
			{
				PlayerLoop.ResourcesRoot = shipped;
				PlayerLoop.Reset();
			}
		}
	}
}
