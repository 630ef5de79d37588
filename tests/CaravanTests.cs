using System.Linq;
using UnityEngine;
using Xunit;

public class CaravanTests
{
	const string Caravans = "EconPanel/Scroll View/Grid";

	static MainPageUseEconShow Econ { get { return Game.Flow.mpues; } }

	/// <summary>The first caravan's detail page, its destinations built.</summary>
	static void ToFirstCaravan()
	{
		Game.Run("frames 10");
		Game.Run("call MainPageUseButtonAction.CaravanDetailBtnClick " + Caravans + "/" + Game.Rows(Caravans)[0], "frames 10");
		Assert.Equal(16, Game.Pages.pageState);
	}

	[Fact]
	public void TheCaravanPageListsTheCaravansAndTheirCountDowns()
	{
		Game.ToPage("Trader", a => { }, "MainFunctionEconBtnClick", 7);
		Game.Run("frames 10");
		Assert.Equal(4, Game.Rows(Caravans).Length);
		Assert.Equal("Caravan 1", Game.Text(Caravans + "/" + Game.Rows(Caravans)[0] + "/CaravanName"));
		Assert.Equal(10, Game.Flow.class_car.getmerchantLength());
	}

	[Fact]
	public void ACaravanStartsRunsCanBeCancelledAndPaysOutWhenCollected()
	{
		GameServer.Account account = Game.ToPage("Merchant", null, "MainFunctionEconBtnClick", 7);
		ToFirstCaravan();
		string destination = Econ.SelectedLoctionUuid;
		Game.Run("call MainPageUseButtonAction.CaravanBtn");
		Game.Until(() => Game.Pages.checkNoSituation() && Game.Flow.class_cd.getCaravanTeamDetailList(0).getStatus() == "START");
		Assert.Equal(destination, Server.Saved(account.ID).CaravanTeams[0].Merchant);
		// Back on the caravan page, the count-down runs.
		Game.Until(() => Game.Pages.pageState == 7 && Game.Pages.checkNoSituation());
		float left = Econ.RemainTime[0];
		Game.Run("frames 60");
		Assert.InRange(Econ.RemainTime[0], left - 1.5f, left - 0.5f);

		ToFirstCaravan();
		Game.Run("call MainPageUseButtonAction.CaravanBtn");
		Game.Until(() => Game.Pages.checkNoSituation() && Game.Flow.class_cd.getCaravanTeamDetailList(0).getStatus() == "FREE");
		Assert.Equal("0", Server.Saved(account.ID).CaravanTeams[0].Merchant);

		// Started again, and back: the server's clock says the trip is over.
		ToFirstCaravan();
		Game.Run("call MainPageUseButtonAction.CaravanBtn");
		Game.Until(() => Game.Pages.checkNoSituation() && Game.Flow.class_cd.getCaravanTeamDetailList(0).getStatus() == "START");
		Server.Edit(account.ID, a => { a.CaravanTeams[0].End = a.CaravanTeams[0].Start; a.CaravanTeams[0].Success = true; });
		Game.Run("call MainPageUseButtonAction.BaseIndexBtnClick", "frames 1", "call MainPageUseButtonAction.MainFunctionEconBtnClick");
		Game.Until(() => Game.Pages.pageState == 7 && Game.Pages.checkNoSituation() && Game.Flow.class_cd.getCaravanTeamDetailList(0).getStatus() == "SUCCESS");
		ToFirstCaravan();
		int silver = Server.Saved(account.ID).MoneySilver;
		string paid = Game.Answered("call MainPageUseButtonAction.CaravanBtn");
		Assert.StartsWith("Caravan back", paid);
		GameServer.Account saved = Server.Saved(account.ID);
		Assert.True(saved.MoneySilver > silver);
		Assert.Equal(saved.MoneySilver.ToString("n0"), Game.Text("BasePanel/TopPanel/SliverSprite/SliverCoinLabel"));
		Assert.Equal(1, saved.Caravans);
	}
}
