/*
 * Covers the draw pools: listing by tab, a pool's detail and prices, paid draws and the result
 * level, and a refused draw. ToPool registers an account and opens the first pool of a tab on page
 * 12, the state every test starts from. A successful draw loads level 3, and after the drawn pets
 * are shown, play returns to level 2 on the same pool's page. Money and pets are always checked
 * against the server's saved account.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DrawTests
{
	/// <summary>
	/// The pool list grid on page 11; its children are the pool rows.
	/// </summary>
	const string Grid = "DrawPanel/Scroll View/Grid";

	/// <summary>The main page's draw pools, then the first pool of a tab on page 12.</summary>
	static GameServer.Account ToPool(string name, int tab, System.Action<GameServer.Account> change = null)
	{
		// Page 11 is the pool list, reached through the draw button on the main page.
		GameServer.Account account = Game.ToPage(name, change, "BaseDrawBtnClick", 11);
		// The tab has to be picked first, because the row taken is the first one of whatever tab
		// is showing.
		Game.Run("call MainPageUseButtonAction.DrawPanelTag" + tab + "BtnClick", "frames 2", "call MainPageUseButtonAction.DrawPoolRecordBtnClick " + Grid + "/" + Game.Rows(Grid)[0]);
		Game.Until(() => Game.Pages.pageState == 12 && Game.Pages.checkNoSituation());
		return account;
	}

	[Fact]
	public void ThePoolsAreListedByTabAndAPoolShowsItsDetailAndCosts()
	{
		// Tab 2 is the one holding the equipment pool.
		GameServer.Account account = ToPool("Browser", 2);
		Assert.Equal("Equipment Pool", Game.Text("DrawDetailPanel/TopBgSprite/TitleLabel"));
		// The 5- and 10-draw prices are plain multiples of the single price: 5 × 1,200 = 6,000 and
		// 10 × 1,200 = 12,000.
		Assert.Equal(new[] { "1,200", "6,000", "12,000" }, new[] { 1, 5, 10 }.Select(n => Game.Text("DrawDetailPanel/CostPanel/Cost" + n + "/Label")));
		// The possible prizes, the centred one named with its stars; the carousel moves on by itself.
		Game.Run("frames 5");
		// The prize carousel holds five entries.
		Assert.Equal(5, Game.Rows("DrawDetailPanel/MiddleCharPanel/CharScrollView/Grid").Length);
		Assert.Equal("Iron Sword", Game.Text("DrawDetailPanel/MiddleCharPanel/Char_Name_BG/Char_Name"));
		// The centred prize is shown with two star rows.
		Assert.Equal(2, Game.Rows("DrawDetailPanel/StarGrid").Length);
		// After 200 frames the carousel has moved on to the next prize without any input.
		Game.Run("frames 200");
		Assert.Equal("Leather Armour", Game.Text("DrawDetailPanel/MiddleCharPanel/Char_Name_BG/Char_Name"));
		Game.Run("call MainPageUseButtonAction.BaseDrawBtnClick");
		Game.Until(() => Game.Pages.pageState == 11 && Game.Pages.checkNoSituation());
		Game.Run("frames 2");
		// Back on the list, tab 2 still holds exactly one pool, and so does tab 3.
		Assert.Single(Game.Rows(Grid));
		Game.Run("call MainPageUseButtonAction.DrawPanelTag3BtnClick", "frames 2");
		Assert.Single(Game.Rows(Grid));

		// A pool costing 1,000 or more opens again and draws.
		Game.Run("call MainPageUseButtonAction.DrawPanelTag2BtnClick", "frames 2", "call MainPageUseButtonAction.DrawPoolRecordBtnClick " + Grid + "/" + Game.Rows(Grid)[0]);
		Game.Until(() => Game.Pages.pageState == 12 && Game.Pages.checkNoSituation());
		Game.Run("frames 5");
		Assert.Equal(5, Game.Rows("DrawDetailPanel/MiddleCharPanel/CharScrollView/Grid").Length);
		Game.Run("call MainPageUseButtonAction.Draw1BtnClick");
		// Level 3 is the draw result level; the draw is only settled once it loads.
		Game.Until(() => Application.loadedLevel == 3);
		// A single draw takes exactly the single price.
		Assert.Equal(account.MoneySilver - 1200, Server.Saved(account.ID).MoneySilver);
	}

	[Fact]
	public void ADrawTakesItsCostAndTheResultLevelShowsEachDrawnPetThenReopensThePool()
	{
		GameServer.Account before = ToPool("Gambler", 1);
		Game.Run("call MainPageUseButtonAction.Draw5BtnClick");
		Game.Until(() => Application.loadedLevel == 3);
		// The account is reread from the server's store after the draw, not taken from the client.
		GameServer.Account after = Server.Accounts().Single(a => a.ID == before.ID);
		Assert.Equal(before.MoneySilver - 500, after.MoneySilver);
		// The drawn pets are taken to be those appended after the pets owned before the draw.
		string[] drawn = after.Pets.Skip(before.Pets.Count).Select(p => p.Species).ToArray();
		Assert.Equal(5, drawn.Length);

		// pets.txt has one species per line, split on ';': field 0 is the species id and field 1
		// its display name.
		string[][] species = System.IO.File.ReadAllLines(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "data", "pets.txt")).Select(l => l.Split(';')).ToArray();
		string[] names = drawn.Select(s => species.First(f => f[0] == s)[1]).ToArray();
		for(int i = 0; i < 5; i++)
		{
			// The result panel shows the pets in draw order, counting "1 / 5" up to "5 / 5".
			Assert.Equal((i + 1) + " / 5", Game.Text("ResultPanel/CountLabel"));
			Assert.Equal(names[i], Game.Text("ResultPanel/NameLabel"));
			Game.Run("tap ResultPanel/NextButton", "frames 1");
		}
		// After the fifth Next the game reloads level 2 and reopens the pool that was drawn from.
		Game.Until(() => Application.loadedLevel == 2 && Game.Pages.pageState == 12 && Game.Pages.checkNoSituation());
		Assert.Equal("Hero Pool", Game.Text("DrawDetailPanel/TopBgSprite/TitleLabel"));
	}

	[Fact]
	public void TooLittleMoneyShowsTheServersAlertAndNothingIsDrawn()
	{
		// With 50 silver, one draw from the hero pool cannot be paid.
		GameServer.Account before = ToPool("Broke", 1, a => a.MoneySilver = 50);
		Game.Run("call MainPageUseButtonAction.Draw1BtnClick");
		// The refusal comes back from the server as an alert, so the test waits for it.
		Game.Until(() => Game.Pages.showAlertPanel);
		Assert.Equal("Not enough silver", Game.Text("AlertPanel/Button/Label"));
		GameServer.Account after = Server.Accounts().Single(a => a.ID == before.ID);
		// Neither the silver nor the pet count changes.
		Assert.Equal(new[] { 50, before.Pets.Count }, new[] { after.MoneySilver, after.Pets.Count });
		// The result level never loads.
		Assert.Equal(2, Application.loadedLevel);
	}
}
