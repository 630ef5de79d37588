/*
 * Tests the bag page: the tabs' contents, using a consumable, and server refusals. Rows are found
 * by the item type id at the end of each row's name, while counts on the server use five-digit
 * item ids such as 00033. Item use is settled on the server, so the tests wait for its alert or
 * reward panel before checking the screen and the stored counts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ItemTests
{
	const string Grid = "ItemPanel/Scroll View/Grid";


	/// <summary>The bag's row of an item type, by the type id at the end of its name.</summary>
	static string Row(string typeId) { return Game.Row(Grid, typeId); }

	/// <summary>
	/// Page 21 is the bag; the wait lets the grid fill before rows are looked up.
	/// </summary>
	static GameServer.Account ToBag(string name, System.Action<GameServer.Account> change = null)
	{
		GameServer.Account account = Game.ToPage(name, change, "MainFunctionBagBtnClick", 21);
		Game.Run("frames 10");
		return account;
	}

	/// <summary>
	/// Reads the count fresh from the server's store; an item the account doesn't own counts as 0.
	/// </summary>
	static int Count(string id, string item)
	{
		GameServer.OwnedItem owned = Server.Accounts().Single(a => a.ID == id).Items.SingleOrDefault(i => i.Id == item);
		return owned == null ? 0 : owned.Count;
	}

	[Fact]
	public void TheBagListsTheConsumablesAndTheResourcesOnTheirTabs()
	{
		// Gives three of item 00001, which appears on the resource tab, not the consumables tab.
		ToBag("Packer", a => a.Give("00001", 3));
		Assert.Equal("Stamina Potion", Game.Text(Row("33") + "/DisplayNameLabel"));
		// The account starts with two stamina potions.
		Assert.Equal("2", Game.Text(Row("33") + "/DisplayQuanLabel"));
		Assert.Equal(3, Play.Find(Grid).transform.childCount);
		Game.Run("call MainPageUseButtonAction.ItemPanelTag2BtnClick", "frames 10");
		Assert.Equal("Copper Ore", Game.Text(Row("1") + "/DisplayNameLabel"));
		// The resource tab shows one row, for the given ore.
		Assert.Equal(1, Play.Find(Grid).transform.childCount);
	}

	[Fact]
	public void AStaminaPotionRaisesTheStaminaAndIsUsedUp()
	{
		// Setting SpTime to now keeps stamina from regenerating during the test, so the sum stays
		// exact.
		GameServer.Account account = ToBag("Thirsty", a => { a.Sp = 40; a.SpTime = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds(); });
		Game.Run("call MainPageUseButtonAction.ItemPanelConsumeItemUseBtnClick " + Row("33"));
		Game.Until(() => Game.Pages.showAlertPanel);
		Assert.Equal("SP +50", Game.Text("AlertPanel/Button/Label"));
		Game.Run("tap AlertPanel/Button");
		Game.Until(() => Game.Pages.checkNoSituation());
		Game.Run("frames 10");
		// 40 + 50 = 90 of a maximum of 100.
		Assert.Equal("90 / 100", Game.Text("BasePanel/TopPanel/StatePanel/HpLabel"));
		Assert.Equal("1", Game.Text(Row("33") + "/DisplayQuanLabel"));
		Assert.Equal(1, Count(account.ID, "00033"));
	}

	[Fact]
	public void APackShowsWhatItGave()
	{
		GameServer.Account account = ToBag("Lucky");
		Game.Run("call MainPageUseButtonAction.ItemPanelConsumeItemUseBtnClick " + Row("40"));
		// A pack answers with the got-item panel, not an alert.
		Game.Until(() => Game.Flow.GotItemPanel.activeSelf);
		Assert.Equal("Silver Pouch", Game.Text("GotItemPanel/FadeUsePanel/TitleLabel"));
		// The silver pouch adds 1,000 silver on the server and is used up at once.
		Assert.Equal(account.MoneySilver + 1000, Server.Accounts().Single(a => a.ID == account.ID).MoneySilver);
		Assert.Equal(0, Count(account.ID, "00040"));
		// finish closes the pop-up; only then does the status bar show the new amount.
		Game.Run("frames 30", "call MainPageUsePopUpGiftMessageShow.finish", "frames 10");
		Assert.Equal((account.MoneySilver + 1000).ToString("n0"), Game.Text("BasePanel/TopPanel/SliverSprite/SliverCoinLabel"));
	}

	[Fact]
	public void AnItemThatCantBeUsedNowShowsTheServersAlert()
	{
		GameServer.Account account = ToBag("Fresh");
		Game.Run("call MainPageUseButtonAction.ItemPanelConsumeItemUseBtnClick " + Row("33"));
		Game.Until(() => Game.Pages.showAlertPanel);
		// A fresh account has full stamina, so the server refuses the potion and the count stays
		// at 2.
		Assert.Equal("Your SP is already full", Game.Text("AlertPanel/Button/Label"));
		Assert.Equal(2, Count(account.ID, "00033"));
	}
}
