using System.Linq;
using LanvoTra;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// J14-J16, J19: summon, store, Nike shop and roulette, special missions and coupons, from the lobby
	// through the game's screens and the stand-in server; then the rules and refusals they rest on.
	[Collection("Unity world")]
	[TestCaseOrderer("Game.Tests.ByName", "Game.Tests")]
	public class ShopsTests : IClassFixture<GameWorld>
	{
		readonly GameWorld w;

		public ShopsTests(GameWorld world) { w = world; w.Boot(); }

		static LanvoTra.PlayerData.Nation Nation => CSPlayer.Instance.GetPlayerNation();
		static long Silver => CSPlayer.Instance.GetMySilver();
		static long Gold => CSPlayer.Instance.GetMyGold();
		static CSGamePacket Packet => TSingleton<CSGamePacket>.Instance;

		// Opens a screen from the lobby as its button does, after closing what an earlier test left open
		// (a cost dialog confirms on the store first when it is open).
		void Open(string screen, params string[] buttons)
		{
			w.ToLobby();
			foreach (string s in new[] { "g12_1", "g12_2", "g28_1", "g9_1", "g16_1", "g40_1", "g41_1" })
				TSingleton<UIPrefabManager>.Instance.UIDelete(s);
			foreach (string b in buttons)
				w.Click(b);
			Assert.True(w.Until(() => GameWorld.IsOpen(screen)), screen);
		}

		// Accepts the cost dialog (SYS_CONSUM_*) the screen opened.
		void Confirm() => w.Click("9999_2_1_4_Btn");

		// Lets the network settle: the answer has freed the input the request blocked, and a few frames pass.
		void Settle()
		{
			w.Until(() => GameObject.Find("viewcollider") == null);
			w.Until(() => false, 60);
		}

		[Fact]
		public void J14_SummonRecruitsACommanderForSilver()
		{
			Open("g12_1", "g2_3_3_6_SummonBtn");
			long silver = Silver, count = Nation.GetCommanderCount();
			w.Click("g12_1_2_1_1_1_0_BG");
			Confirm();
			Assert.True(w.Until(() => GameWorld.IsOpen("g12_2")), "summon result");
			Assert.Equal(count + 1, Nation.GetCommanderCount());
			Assert.Equal(silver - 1000, Silver);
			// The new commander's card shows its strength (var 111, the Commander table's); the lobby's silver follows
			// the change (GC_UPDATE_HUD).
			long tid = CSCMDBasicInfo.Instance.GetCMDTID(Nation.GetCommanderIDList().Max());
			string strength = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_STR", tid).ToString();
			Assert.True(w.Until(() => GameWorld.Label("g12_2_1_3_1_1_2_4_1_2_Value") == strength), "strength " + GameWorld.Label("g12_2_1_3_1_1_2_4_1_2_Value"));
			w.Click("g12_2_1_2_2_EnterBtn");
			Assert.True(w.Until(() => GameWorld.Label("g2_1_1_2_4_2_Label") == string.Format("{0:N0}", Silver)), "lobby silver " + GameWorld.Label("g2_1_1_2_4_2_Label"));
		}

		[Fact]
		public void J15_StoreSellsForGoldAndRefusesRealMoney()
		{
			Open("g28_1", "g2_3_3_9_ShopBtn");
			long gold = Gold, silver = Silver;
			w.Click("g28_1_2_1_0_1_1_0_6_Btn");
			Settle();
			Assert.Equal(gold, Gold);
			w.Click("g28_1_2_0_0_0_Toggle_ixxxi_2");
			w.Click("g28_1_2_1_0_1_0_0_5_Btn");
			Confirm();
			Assert.True(w.Until(() => Silver == silver + 5000), "silver bought");
			Assert.Equal(gold - 20, Gold);
		}

		[Fact]
		public void J16_NikeShopListsAndSellsASlot()
		{
			Open("g9_1", "g2_3_2_1_Btn", "g2_10_0_0_MenuBtnShop0");
			Assert.NotNull(Nation.GetNikeShopItem(1));
			var slot = Nation.GetNikeShopItem(0);
			long silver = Silver, price = slot.GetProductPrice();
			w.Click("g9_1_2_1_1_2_Price");
			Assert.True(w.Until(() => slot.GetBuyPossible() == 1), "bought");
			Assert.Equal(silver - price, Silver);
		}

		[Fact]
		public void J19_DailyCheckInClaimsTheNextDay()
		{
			Open("g41_1", "g2_3_5_2_3_EventBtn");
			long day = Nation.GetSpecialMissionGainTID(100);
			Assert.True(day > 100);
			w.Click("g41_1_2_2_GainBtn");
			Assert.True(w.Until(() => Nation.IsRewardGainComplete(100, day)), "day claimed");
		}

		// A limited product's price grows by BILL_PRICE_ACCVAL per purchase logged for it, and the server
		// refuses it past BILL_MAX_COUNT; an unaffordable summon gives nothing and takes nothing.
		[Fact]
		public void R1_LimitedProductsAndUnpaidSummons()
		{
			w.ToLobby();
			long price = CSPlayer.Instance.GetPriceOnBilling(11), bought = CSPlayer.Instance.GetBoughtCount(11);
			Packet.OnReq_PCCOMMAND_CG_REQUEST_BUY_ITEM_BIN_VAR1("shop_salve_5");
			Assert.True(w.Until(() => CSPlayer.Instance.GetBoughtCount(11) == bought + 1), "purchase logged");
			Assert.Equal(price + 500, CSPlayer.Instance.GetPriceOnBilling(11));
			while (CSPlayer.Instance.GetBoughtCount(11) < 3)
			{
				long n = CSPlayer.Instance.GetBoughtCount(11);
				Packet.OnReq_PCCOMMAND_CG_REQUEST_BUY_ITEM_BIN_VAR1("shop_salve_5");
				Assert.True(w.Until(() => CSPlayer.Instance.GetBoughtCount(11) == n + 1), "purchase logged");
			}
			long silver = Silver;
			Packet.OnReq_PCCOMMAND_CG_REQUEST_BUY_ITEM_BIN_VAR1("shop_salve_5");
			Settle();
			Assert.Equal(silver, Silver);

			long gold = Gold, count = Nation.GetCommanderCount();
			Assert.True(gold < 300);
			Packet.OnReq_PCCOMMAND_CG_SUMMON_CMD_BIN_VAR1(3);
			Settle();
			Assert.Equal(count, Nation.GetCommanderCount());
			Assert.Equal(gold, Gold);
		}

		// Shop money types read the balances the lobby shows; a bought Nike slot is refused until a restock;
		// a roulette payout only follows a slot the server drew.
		[Fact]
		public void R2_ShopSlotsAndRoulette()
		{
			Open("g9_1", "g2_3_2_1_Btn", "g2_10_0_0_MenuBtnShop0");
			Assert.Equal(Gold, CSPlayer.Instance.GetMoneyByType(MoneyType.MT_SILVER_GOLD));
			Assert.Equal(Silver, CSPlayer.Instance.GetMoneyByType(Nation.GetNikeShopItem(0).GetProductPayMentType()));
			Assert.Equal(1, Nation.GetNikeShopItem(0).GetBuyPossible());
			long silver = Silver;
			Send(PacketCommandID.CMD_REQ_NIKESHOP_BUY, 0);
			Settle();
			Assert.Equal(silver, Silver);
			w.Click("g9_1_3_1_Btn");
			Confirm();
			Assert.True(w.Until(() => Nation.GetNikeShopItem(0).GetBuyPossible() == 0), "restocked");

			Open("g16_1", "g2_3_2_2_Btn", "g2_10_0_0_MenuBtnSaloon0");
			CSGameConnector.Instance.Reqeust_LucyTemple_Complete(0);
			Settle();
			Assert.Equal(silver, Silver);
		}

		static void Send(PacketCommandID id, long value)
		{
			byte[] buf = new byte[VarParser.PACKETSIZE_64];
			DralaTec.COutputBuffer o = new DralaTec.COutputBuffer(buf);
			o.WriteVariant64(value);
			CSGameConnector.Instance.SendSerialPacket(id, o.Length(), buf);
		}

		// Special mission steps are taken in order; a coupon is refused when unknown and when used twice.
		[Fact]
		public void R3_MissionStepsAndCoupons()
		{
			w.ToLobby();
			long next = Nation.GetSpecialMissionGainTID(400), silver = Silver;
			Packet.OnReq_PCCOMMAND_CG_REQ_GAIN_SMISSION_BIN_VAR1(402);
			Settle();
			Assert.False(Nation.IsRewardGainComplete(400, 402));
			Assert.Equal(401, next);
			Packet.OnReq_PCCOMMAND_CG_REQ_GAIN_SMISSION_BIN_VAR1(next);
			Assert.True(w.Until(() => Nation.IsRewardGainComplete(400, 401)), "step claimed");
			Assert.Equal(silver + 3000, Silver);

			CSGameConnector.Instance.RequestUseCoupon("NOSUCHCODE");
			Settle();
			Assert.Equal(silver + 3000, Silver);
			CSGameConnector.Instance.RequestUseCoupon("WELCOME");
			Assert.True(w.Until(() => Silver == silver + 5000), "coupon redeemed");
			CSGameConnector.Instance.RequestUseCoupon("WELCOME");
			Settle();
			Assert.Equal(silver + 5000, Silver);
		}
	}
}
