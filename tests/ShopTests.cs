/*
 * Tests of the shop page: each tab's rows, the confirm-then-buy flow with its silver and item
 * changes on the server, the server's refusal text, gold packs handed to the billing host, the
 * path from a stage that needs stamina into the shop, and the VIP pop-up. Rows are identified by
 * the id at the end of their object names, so Ids and Row both depend on that naming. ToShop seeds
 * the account through Game.ToPage and opens page 3 with the base shop button.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
	const string Grid = "ShopPanel/Scroll View/Grid";


	/// <summary>The ids of the shop's rows, from the ends of their names.</summary>
	static string[] Ids() { return Game.Rows(Grid).Select(name => name.Split('_').Last()).ToArray(); }

	static string Row(string id) { return Game.Row(Grid, id); }

	/// <summary>
	/// The change callback edits the new account before login, and 3 is the page state waited for
	/// once the shop opens.
	/// </summary>
	static GameServer.Account ToShop(string name, System.Action<GameServer.Account> change = null) { return Game.ToPage(name, change, "BaseShopBtnClick", 3); }

	[Fact]
	public void TheShopShowsItsFirstCategoryAndTheTabsSwitch()
	{
		ToShop("Window");
		// The first category holds only ids 1 and 2. Each tab click below needs a few frames to
		// rebuild the grid.
		Assert.Equal(new[] { "1", "2" }, Ids());
		Assert.Equal("Stamina Potion", Game.Text(Row("1") + "/DisplayName"));
		Assert.Equal("200", Game.Text(Row("1") + "/DisplayCostLabel"));
		Game.Run("call MainPageUseButtonAction.ShopPanelCategory3BtnClick", "frames 5");
		Assert.Equal(new[] { "24", "25", "26", "27", "28", "29" }, Ids());
		Assert.Equal("CNY 6", Game.Text(Row("24") + "/DisplayCostLabel"));
		Game.Run("call MainPageUseButtonAction.ShopPanelCategory4BtnClick", "frames 5");
		Assert.Equal(new[] { "5" }, Ids());
	}

	[Fact]
	public void BuyingAsksFirstThenTakesThePriceAndPutsTheItemInTheBag()
	{
		GameServer.Account account = ToShop("Buyer");
		Game.Run("call MainPageUseButtonAction.ShopPurchaseInGameItemClick " + Row("1"), "frames 1");
		Assert.StartsWith(LanguageSetting.getString("main_page_shop_ask_buy_confirm_begin"), Game.Text("ConfirmPanel/Button/Label"));
		Game.Run("tap ConfirmPanel/CancelButton", "frames 5");
		// Cancelling the confirm must leave the saved silver at its seeded value.
		Assert.Equal(account.MoneySilver, Server.Saved(account.ID).MoneySilver);

		Game.Run("call MainPageUseButtonAction.ShopPurchaseInGameItemClick " + Row("1"), "frames 1", "tap ConfirmPanel/ConfirmButton");
		Game.Until(() => Game.Pages.showAlertPanel);
		Assert.Equal("Bought Stamina Potion x1", Game.Text("AlertPanel/Button/Label"));
		// The top bar formats silver with "n0" thousands separators; for example, 10200 shows as
		// "10,200".
		Assert.Equal((account.MoneySilver - 200).ToString("n0"), Game.Text("BasePanel/TopPanel/SliverSprite/SliverCoinLabel"));
		Assert.Equal(account.MoneySilver - 200, Server.Saved(account.ID).MoneySilver);
		// The bag held 2 of item 00033 beforehand, which is the count the refused purchase below
		// still finds, so one bought potion makes 3.
		Assert.Equal(3, Server.Saved(account.ID).Items.Single(i => i.Id == "00033").Count);
	}

	[Fact]
	public void TooLittleMoneyShowsTheServersAlert()
	{
		// 100 silver is below the potion's price of 200, so the server refuses the purchase and
		// the item count stays at 2.
		GameServer.Account account = ToShop("Pauper", a => a.MoneySilver = 100);
		Game.Run("call MainPageUseButtonAction.ShopPurchaseInGameItemClick " + Row("1"), "frames 1", "tap ConfirmPanel/ConfirmButton");
		Game.Until(() => Game.Pages.showAlertPanel);
		Assert.Equal("Not enough silver", Game.Text("AlertPanel/Button/Label"));
		Assert.Equal(2, Server.Saved(account.ID).Items.Single(i => i.Id == "00033").Count);
	}

	[Fact]
	public void AGoldPackGoesToTheBillingWhichAnswersUnpaid()
	{
		GameServer.Account account = ToShop("Spender");
		Game.Run("call MainPageUseButtonAction.ShopPanelCategory3BtnClick", "frames 5");
		Game.Run("call MainPageUseButtonAction.ShopPurchaseInGameItemClick " + Row("25"), "frames 1");
		// The host only records the product code. Its answer is unpaid, so the saved gold must not
		// change.
		Assert.Equal("cytc_gold_750", Host.PurchaseCode);
		Assert.Equal(LanguageSetting.getString("xiaomi_payment_fail"), Game.Text("AlertPanel/Button/Label"));
		Assert.Equal(account.MoneyGold, Server.Saved(account.ID).MoneyGold);
	}

	[Fact]
	public void AStageThatNeedsMoreStaminaLeadsToTheShopsStaminaItem()
	{
		// The account has stage 1011 cleared and only 2 stamina, stamped with the current time, so
		// the challenge below asks to buy stamina.
		Game.ToPage("Weary", a => { a.Cleared.Add("1011"); a.Sp = 2; a.SpTime = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }, "MainFunctionMissionBtnClick", 14);
		Game.Run("call MainPageUseButtonAction.MissionListRecordBtnClick MissionPanel/Scroll View/Grid/recordSeed_0");
		Game.Until(() => Game.Pages.pageState == 15 && Game.Pages.checkNoSituation());
		Game.Run("call MainPageUseButtonAction.MissionMapPointerBtnClick MissionMapPanel/MapPointerPanel/MapPointer_c001_0_0_0", "frames 30",
			"call MainPageUseButtonAction.MissionDetailPanelChallengeBtn MissionDetailPanel/FadeUsePanel/Scroll View/Grid/DiffChoosePanel_0/Challenge_btn", "frames 1");
		Assert.Equal(LanguageSetting.getString("main_page_mission_desc_difficulty_asking_buy_stamina"), Game.Text("ConfirmPanel/Button/Label"));
		Game.Run("tap ConfirmPanel/ConfirmButton");
		// Confirming moves to page 3, the shop, and must also close the mission detail panel.
		Game.Until(() => Game.Pages.pageState == 3 && Game.Pages.checkNoSituation());
		Game.Run("frames 5");
		Assert.False(Game.Flow.MissionDetailPanel.activeSelf);
		Assert.Equal("Stamina Potion", Game.Text(Row("1") + "/DisplayName"));
	}

	[Fact]
	public void TheVipPopUpShowsTheLevelThePaidTotalAndEachLevelsDescription()
	{
		Game.ToMainPage("Patron", a => { a.VipType = 2; a.VipPaid = 250; });
		// The login gift pop-up is finished first so that the VIP button can open its panel, and
		// 30 frames let that panel appear.
		Game.Run("call MainPageUsePopUpGiftMessageShow.finish", "frames 1", "call MainPageUseButtonAction.BaseStatusPanelVipBtnClick", "frames 30");
		Assert.Equal("2", Game.Text("VipPanel/FadeUsePanel/LeftVipLvSprite/Label"));
		Assert.Equal("3", Game.Text("VipPanel/FadeUsePanel/RightVipLvSprite/Label"));
		// 150 of VIP 2's 400 paid: 250 still to pay.
		Assert.EndsWith("(250/400)", Game.Text("VipPanel/FadeUsePanel/DescLabel"));
		// The shown description starts at index 1 of the list, one below the VIP level 2. Next
		// steps the index up by one, and two Prev clicks bring it down to 0.
		Assert.Equal(DataMaster.VIP_DESC_LIST[1], Game.Text("VipPanel/FadeUsePanel/Scroll View/Label"));
		Game.Run("call MainPageUseButtonAction.VipPanelNextLvDescBtnClick");
		Assert.Equal(DataMaster.VIP_DESC_LIST[2], Game.Text("VipPanel/FadeUsePanel/Scroll View/Label"));
		Game.Run("call MainPageUseButtonAction.VipPanelPrevLvDescBtnClick", "call MainPageUseButtonAction.VipPanelPrevLvDescBtnClick");
		Assert.Equal(DataMaster.VIP_DESC_LIST[0], Game.Text("VipPanel/FadeUsePanel/Scroll View/Label"));

		Game.Run("call MainPageUseButtonAction.VipPanelGoToShopBtnClick");
		Game.Until(() => Game.Pages.pageState == 3 && Game.Pages.checkNoSituation());
		// Going to the shop from the VIP panel must also hide that panel.
		Assert.False(Game.Flow.VipPanel.activeSelf);
	}
}
