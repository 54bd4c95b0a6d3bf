using System.Collections.Generic;
using System.Linq;
using LanvoTra.PlayerData;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// J08-J09: the bag (list, sell, equip) and item upgrading (reinforce), from the lobby through the game's
	// screens and the stand-in server; then the rules their replies rest on.
	[Collection("Unity world")]
	[TestCaseOrderer("Game.Tests.ByName", "Game.Tests")]
	public class ItemsTests : IClassFixture<GameWorld>
	{
		readonly GameWorld w;

		public ItemsTests(GameWorld world) { w = world; w.Boot(); }

		static long Silver => CSPlayer.Instance.GetMySilver();
		static Nation Nation => CSPlayer.Instance.GetPlayerNation();
		static long Amount(long tid) => CSItemBasicInfo.Instance.GetItemAmountTID(tid);

		void Bag()
		{
			w.ToLobby();
			if (GameWorld.IsOpen("g4_1"))
				w.Click("g4_1_1_1_BackBtn");
			w.Until(() => false, 5);
			w.Click("g2_3_3_3_InventoryBtn");
			Assert.True(w.Until(() => GameWorld.IsOpen("g4_1")));
			w.Until(() => false, 5);
		}

		void Tap(long uid) => w.Tap("g4_1_3_1_1_Grid", uid, "g4_1_3_1_1_1_0_BG");
		// A tap on the jewel list's cell of the jewel uid (the cell's key).
		void JewelTap(long uid) => w.Tap("g4_13_0_2_0_Grid", u => u.name == "g4_13_0_2_0_0_0_8_Col" && u.GetKeyValue() == uid);
		static string Label(string cell, string name) => GameObject.Find(cell)?.transform.Find(name)?.GetComponent<UILabel>()?.text;

		[Fact]
		public void J08_BagSellsItemsAndACommanderWearsOne()
		{
			Bag();
			long silver = Silver;
			w.Click("g4_1_2_1_2_Sell");
			w.Click("g4_7_1_3_1_EnterBtn");
			Assert.True(w.Answered() && Silver == silver && Nation.IsStorageItemInventory(2), "nothing chosen: nothing sold");
			Tap(2);
			Tap(4);
			w.Click("g4_7_1_3_1_EnterBtn");
			// ItemManagement.ITEM_MNG_SELL_PRICE of rows 1 (50) and 2 (100).
			Assert.True(w.Until(() => Silver == silver + 150), "silver " + Silver);
			Assert.False(Nation.IsStorageItemInventory(2) || Nation.IsStorageItemInventory(4));

			w.Click("g4_1_1_1_BackBtn");
			w.Click("g2_3_3_4_ChampionBtn");
			w.Tap("g3_1_2_2_1_1_Grid", 1, "g3_1_2_2_1_1_1_0_12_Col");
			w.Click("g3_7_0_1_1_2_Button");
			w.Click("g3_10_1_1_1_0_BG");
			w.Tap("g3_13_2_2_1_1_Grid", 10, "g3_13_2_2_1_1_1_0_BG");
			w.Click("g3_15_2_3_1_Btn");
			Assert.True(w.Until(() => CSPlayer.Instance.GetCommander(1).GetItemBySlot(1)?.GetItemUID() == 10), "worn");
			Assert.False(Nation.IsStorageItemInventory(10));
			Assert.True(w.Until(() => GameWorld.IsOpen("g3_14")), "the slot shows the item");
			w.Click("g3_1_1_1_BackBtn");
		}

		[Fact]
		public void J09_ReinforceRaisesTheLevelAndShortMaterialIsRefused()
		{
			// Item 1 twice, each time for ItemManagement row 1: 300 silver and 2 of item 7; its attack (20) shows
			// ITEM_ADD_IMPROVE (1.1) times more a level, now and after.
			for (int level = 1; level <= 2; level++)
			{
				Bag();
				long silver = Silver, ore = Amount(7);
				Tap(1);
				w.Click("g4_2_1_3_1_ReinforceBtn");
				Assert.True(w.Until(() => GameWorld.IsOpen("g4_3")), "reinforce");
				Assert.Equal(level == 1 ? "20" : "22", GameWorld.Label("g4_3_1_2_4_1_1_2_Value"));
				Assert.Equal(level == 1 ? "22" : "24", GameWorld.Label("g4_3_1_2_5_1_1_2_Value"));
				w.Click("g4_3_1_3_1_EnchantBtn");
				Assert.True(w.Until(() => GameWorld.IsOpen("g7_4")), "result");
				Assert.Equal(level, CSItemBasicInfo.Instance.GetItemCurEnchantLV(1));
				Assert.Equal(silver - 300, Silver);
				Assert.Equal(ore - 2, Amount(7));
				TSingleton<UIPrefabManager>.Instance.UIDelete("g7_4");
			}
			// Item 11 (row 6) needs 99 of item 10.
			Bag();
			Tap(11);
			w.Click("g4_2_1_3_1_ReinforceBtn");
			w.Click("g4_3_1_3_1_EnchantBtn");
			Assert.True(w.Until(() => GameWorld.IsOpen(GameWorld.Notice)), "SYS_LACK_REINFORCE_MATERIAL_NoSelect");
			Assert.True(w.Answered());
			Assert.Equal(0, CSItemBasicInfo.Instance.GetItemCurEnchantLV(11));
			w.Click("9999_1_1_4_Btn");
		}

		[Fact]
		public void J09_ReinforceShowsTheMaterialsRarityFrame()
		{
			// Item 11 (row 6) needs item 10 (Item.ITEM_GRADE 3): its cell, behind the silver cell, has item 10's frame.
			Bag();
			Tap(11);
			w.Click("g4_2_1_3_1_ReinforceBtn");
			Assert.True(w.Until(() => GameWorld.IsOpen("g4_3")), "reinforce");
			string frame = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(10);
			Assert.NotEmpty(frame);
			Assert.True(w.Until(() => GameObject.Find("g4_3_1_2_6_2_Grid")?.GetComponentsInChildren<UISprite>()
				.Any(s => s.name == "g4_3_1_2_6_2_1_1_BG_Rarity" && s.spriteName == frame) == true), "material frame");
			w.Click("g4_3_1_3_2_CancelBtn");
		}

		// Jewels (Item.ITEM_TYPE 110-170, ItemManagement row tid * 10) from the bag's jewel tabs: 60001 upgraded to 60002
		// (its level is part of its tid), another 60001 transformed into the jewel of the next type (60011) for 100
		// gold, 60011 decomposed for item 7 (ITEM_MNG_DMT_MIN_AMOUNT_1 and the improve amount); 60002 is at the top.
		[Fact]
		public void J09_JewelsUpgradeTransformAndDecompose()
		{
			Bag();
			w.Click("g4_1_2_1_5_Jewel");
			Assert.True(w.Until(() => GameWorld.IsOpen("g4_14")), "jewel list and detail");
			long silver = Silver, ore = Amount(7);
			JewelTap(13);
			w.Click("g4_14_0_3_0_ReinforceBtn");
			Assert.True(w.Until(() => GameWorld.IsOpen("g4_15")), "upgrade");
			Assert.Equal("[FFFFFFFF]" + ore + "/1[-]", Label("g4_15_0_2_5_1_0_Cell_1x0", "g4_15_0_2_5_1_0_3_Amount"));
			// The attack after (ITEM_ADD_IMPROVE at the next level) is the upgraded jewel's.
			Assert.Equal("10", GameWorld.Label("g4_15_0_2_4_1_0_1_Value"));
			w.Click("g4_15_0_3_1_EnchantBtn");
			Assert.True(w.Until(() => GameWorld.IsOpen("g7_4")), "result");
			Assert.True(w.Until(() => CSItemBasicInfo.Instance.GetItemTID(13) == 60002), "upgraded");
			Assert.Equal(silver - 200, Silver);
			Assert.Equal(ore - 1, Amount(7));
			Assert.True(w.Until(() => GameWorld.Label("g4_14_0_2_4_0_1_Value") == "10"), "the upgraded jewel's attack");
			w.Click("g4_14_0_3_0_ReinforceBtn");
			Assert.False(w.Until(() => GameWorld.IsOpen("g4_15"), 20), "60002 is at the top (ITEM_MNG_JEWEL_DEP_MAX 0)");

			long gold = CSPlayer.Instance.GetMyGold();
			JewelTap(14);
			w.Click("g4_14_0_3_2_TransformBtn");
			Assert.True(w.Until(() => GameWorld.IsOpen("g4_17")), "transform");
			w.Click("g4_17_0_3_0_TransformBtn");
			// The result effect (g7_4) ends by putting the jewel list back to its first mode.
			Assert.True(w.Until(() => GameWorld.IsOpen("g7_4")) && w.Until(() => !GameWorld.IsOpen("g7_4")), "result");
			Assert.Equal(60011, CSItemBasicInfo.Instance.GetItemTID(14));
			Assert.Equal(gold - 100, CSPlayer.Instance.GetMyGold());

			ore = Amount(7);
			w.Click("g4_1_2_1_6_JewelDecomp");
			Assert.True(w.Until(() => GameWorld.IsOpen("g4_19")), "decomposition");
			// The list's start-up selection comes first.
			w.Until(() => false, 5);
			JewelTap(15);
			Assert.True(w.Until(() => GameWorld.Label("g4_19_0_2_1_2_0_0_3_Label") == "2"), "the materials shown");
			w.Click("g4_19_0_3_0_EnterBtn");
			Assert.True(w.Until(() => !Nation.IsStorageItemInventory(15) && Amount(7) == ore + 2), "decomposed");
		}

		[Fact]
		public void R1_UnequipCostsTheRemovalPriceAndDismantleGivesMaterials()
		{
			long silver = Silver, ore = Amount(7);
			TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_UNEQUIPITEM_BIN_VAR2(1, 10);
			Assert.True(w.Until(() => Nation.IsStorageItemInventory(10) && w.Answered()), "back in the bag");
			Assert.Null(CSPlayer.Instance.GetCommander(1).GetItemBySlot(1));
			Assert.Equal(silver - 10, Silver);
			TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_DMT_ITEM_BIN_VAR11(new List<long> { 10 });
			// ItemManagement row 1: ITEM_MNG_DMT_ITEM_1 7, ITEM_MNG_DMT_MIN_AMOUNT_1 1.
			Assert.True(w.Until(() => !Nation.IsStorageItemInventory(10) && w.Answered()), "dismantled");
			Assert.Equal(ore + 1, Amount(7));
		}

		[Fact]
		public void R2_ABoxIsUsedUpForTheItemItHolds()
		{
			TSingleton<UIPrefabManager>.Instance.UIDelete("g7_4");
			long boxes = Amount(12), swords = Nation.GetSameItemUIDList(1).Count;
			// Item 7 holds boxes of tid 12, whose Item.ITEM_RANDOMBOX is tid 1.
			TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQUEST_USE_ITEM_VAR1(7);
			Assert.True(w.Until(() => GameWorld.IsOpen("g7_4")), "result");
			Assert.Equal(boxes - 1, Amount(12));
			Assert.Equal(swords + 1, Nation.GetSameItemUIDList(1).Count);
		}
	}
}
