/*
 * Checks the inn pages: which pets each list shows and how a sold pet is settled. Each test seeds
 * extra pets on a new account, including species 00008, which the list skips as a feed trainer.
 * The sell flow goes through selecting a row, the side button, an ask panel and a confirm panel,
 * and only then does the server sell.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class InnTests
{
	/// <summary>
	/// Grid of the pet list panel; the pet, feed and sell views all fill it.
	/// </summary>
	const string Pets = "ShowAllPetPanel/Scroll View/Grid";

	static GameServer.Account ToInn(string name, System.Action<GameServer.Account> change = null)
	{
		// Page 30 is the inn, reached through the inn button on the main page.
		return Game.ToPage(name, change, "MainFunctionInnBtnClick", 30);
	}

	[Fact]
	public void TheInnShowsThePetsAndTheFeedTrainersApart()
	{
		ToInn("Guest", a => a.Pets.Add(new GameServer.OwnedPet { Uuid = "dummy", Species = "00008" }));
		Game.Run("call MainPageUseButtonAction.InnPanelCheckBtn", "frames 10");
		// Page 31 is the pet list.
		Assert.Equal(31, Game.Pages.pageState);
		// Three rows, because the added trainer is left out.
		Assert.Equal(3, Game.Rows(Pets).Length);
		// The scroll bounds take in the one row of four that the three pets fill in part.
		UIBetterGrid grid = Play.Find(Pets).GetComponent<UIBetterGrid>();
		// Three pets fill part of one row of four, so the grid's height is exactly one item
		// height.
		Assert.Equal(grid.itemSizeY, grid.GetComponent<UIWidget>().height);
		// The right button and then the feed view leave only the trainer, named by its species.
		Game.Run("call MainPageUseButtonAction.InnBtn ShowAllPetPanel/RButton", "frames 10", "call MainPageUseButtonAction.InnPanelCheckFeedBtn", "frames 10");
		Assert.Equal("Training Dummy", Game.Text(Pets + "/" + Game.Rows(Pets).Single() + "/Name"));
	}

	[Fact]
	public void SoldPetsLeaveAndWhatTheyFetchIsAddedButTeamMembersCantBeSold()
	{
		// A feed trainer before it in the list has no row here.
		GameServer.Account account = ToInn("Seller", a =>
		{
			a.Pets.Add(new GameServer.OwnedPet { Uuid = "dummy", Species = "00008" });
			a.Pets.Add(new GameServer.OwnedPet { Uuid = "spare", Species = "00004" });
		});
		Game.Run("call MainPageUseButtonAction.InnPanelSellBtn", "frames 10");
		// Row 0 is a team member; choosing it is answered at once with the refusal text and
		// nothing is sold.
		Assert.Equal(LanguageSetting.getString("SellUse_SelectTeam"), Game.Answered("call MainPageUseButtonAction.InnDetailBtn " + Pets + "/" + Game.Rows(Pets)[0]));
		// Row 3 is the spare, after the three team pets, since the trainer has no row. The side
		// button opens the ask panel within 30 frames.
		Game.Run("call MainPageUseButtonAction.InnDetailBtn " + Pets + "/" + Game.Rows(Pets)[3], "call MainPageUseButtonAction.InnBtn ShowAllPetPanel/LButton", "frames 30");
		Assert.True(Game.Flow.mpuhs.AskPanel.activeSelf);
		Game.Run("call MainPageUseButtonAction.AskPanelOKBtn", "frames 1");
		Assert.Equal(LanguageSetting.getString("SellUse_Ask"), Game.Text("ConfirmPanel/Button/Label"));
		// The confirm button sends the sale, and the server answers "Sold".
		Assert.Equal("Sold", Game.Answered("tap ConfirmPanel/ConfirmButton"));
		GameServer.Account saved = Server.Saved(account.ID);
		Assert.Null(saved.Pet("spare"));
		Assert.NotNull(saved.Pet("dummy"));
		// Selling the spare fetches 200 silver and one of item 00104.
		Assert.Equal(account.MoneySilver + 200, saved.MoneySilver);
		Assert.Equal(1, saved.Items.Single(i => i.Id == "00104").Count);
	}
}
