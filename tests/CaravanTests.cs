/*
 * Runs the caravan pages through the game's own button handlers and checks the screens against the
 * server's saved account. Caravan teams are either seeded on the account before the page opens or
 * started through the detail page. After each start, cancel or collection, the tests wait for the
 * client status and for the page to settle before asserting. ToFirstCaravan assumes the caravan
 * list is already on screen.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CaravanTests
{
	/// <summary>
	/// Path of the grid whose children are the caravan rows; row names come from Game.Rows and are
	/// joined onto this path.
	/// </summary>
	const string Caravans = "EconPanel/Scroll View/Grid";

	/// <summary>
	/// The economy page's display object, read for the live count-down values in RemainTime.
	/// </summary>
	static MainPageUseEconShow Econ { get { return Game.Flow.mpues; } }

	/// <summary>The first caravan's detail page, its destinations built.</summary>
	static void ToFirstCaravan()
	{
		// Lets the list finish building before its first row is looked up.
		Game.Run("frames 10");
		Game.Run("call MainPageUseButtonAction.CaravanDetailBtnClick " + Caravans + "/" + Game.Rows(Caravans)[0], "frames 10");
		// Page 16 is the caravan detail page; asserting it here stops a test before it taps on the
		// wrong page.
		Assert.Equal(16, Game.Pages.pageState);
	}

	[Fact]
	public void TheCaravanPageListsTheCaravansEachWithItsOwnCountDown()
	{
		// Unix seconds now, so each seeded trip ends a known number of seconds from the page's
		// opening.
		long now = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		Game.ToPage("Trader", a =>
		{
			// A trip ending 300 s out has under 5 minutes left when shown, so its label starts
			// with 4 minutes.
			a.CaravanTeams.Add(new GameServer.CaravanTeam { Merchant = "m02", Start = now, End = now + 300 });
			// At 900 s the label starts with 14 minutes.
			a.CaravanTeams.Add(new GameServer.CaravanTeam { Merchant = "m03", Start = now, End = now + 900 });
		}, "MainFunctionEconBtnClick", 7);
		Game.Run("frames 10");
		string[] rows = Game.Rows(Caravans);
		// Four rows: the two seeded trips come first and the other rows are idle caravans.
		Assert.Equal(4, rows.Length);
		Assert.Equal("Caravan 1", Game.Text(Caravans + "/" + rows[0] + "/CaravanName"));
		string left = LanguageSetting.getString("caravan_timeleft");
		Assert.StartsWith(left + "4" + LanguageSetting.getString("DATE_MINUTE"), Game.Text(Caravans + "/" + rows[0] + "/CaravanTimeLeft"));
		Assert.StartsWith(left + "14" + LanguageSetting.getString("DATE_MINUTE"), Game.Text(Caravans + "/" + rows[1] + "/CaravanTimeLeft"));
		// A caravan with no trip shows an empty time label.
		Assert.Equal("", Game.Text(Caravans + "/" + rows[2] + "/CaravanTimeLeft"));
		Assert.Equal(10, Game.Flow.class_car.getmerchantLength());
	}

	[Fact]
	public void ACaravanStartsRunsCanBeCancelledAndPaysOutWhenCollected()
	{
		GameServer.Account account = Game.ToPage("Merchant", null, "MainFunctionEconBtnClick", 7);
		ToFirstCaravan();
		// A tap brings the second destination to the centre.
		Game.Run("tap EconDetailPanel/Scroll View/Grid/CaravanLocation_01", "frames 2");
		Assert.Equal("Pine Village", Game.Text("EconDetailPanel/Caravan_Location"));
		Assert.Equal("Copper Ore", Game.Text("EconDetailPanel/Caravan_Item"));
		Game.Run("call MainPageUseButtonAction.CaravanBtn");
		// The start is confirmed by the client's team status turning to START, read from the first
		// team's detail.
		Game.Until(() => Game.Pages.checkNoSituation() && Game.Flow.class_cd.getCaravanTeamDetailList(0).getStatus() == "START");
		// The server stores the merchant of the second destination chosen by the tap.
		Assert.Equal("m02", Server.Saved(account.ID).CaravanTeams[0].Merchant);
		// Back on the caravan page, the count-down runs.
		Game.Until(() => Game.Pages.pageState == 7 && Game.Pages.checkNoSituation());
		float left = Econ.RemainTime[0];
		Game.Run("frames 60");
		// Sixty frames must take about one second off the count-down; the half-second margins
		// allow for frame timing.
		Assert.InRange(Econ.RemainTime[0], left - 1.5f, left - 0.5f);

		// Opening the same caravan while it runs and pressing the same button again cancels the
		// trip.
		ToFirstCaravan();
		Game.Run("call MainPageUseButtonAction.CaravanBtn");
		Game.Until(() => Game.Pages.checkNoSituation() && Game.Flow.class_cd.getCaravanTeamDetailList(0).getStatus() == "FREE");
		// A merchant of "0" marks a team freed by the cancel.
		Assert.Equal("0", Server.Saved(account.ID).CaravanTeams[0].Merchant);
		Game.Until(() => Game.Pages.pageState == 7 && Game.Pages.checkNoSituation());
		// A few frames let the list rebuild before the label is read.
		Game.Run("frames 5");
		Assert.Equal("", Game.Text(Caravans + "/" + Game.Rows(Caravans)[0] + "/CaravanTimeLeft"));

		// Started again, and back: the server's clock says the trip is over.
		ToFirstCaravan();
		Game.Run("call MainPageUseButtonAction.CaravanBtn");
		Game.Until(() => Game.Pages.checkNoSituation() && Game.Flow.class_cd.getCaravanTeamDetailList(0).getStatus() == "START");
		// Making the trip end when it starts and marking it a success ends it on the server side
		// only, without waiting.
		Server.Edit(account.ID, a => { a.CaravanTeams[0].End = a.CaravanTeams[0].Start; a.CaravanTeams[0].Success = true; });
		// Going home and back into the economy page makes the client fetch the teams again and see
		// SUCCESS.
		Game.Run("call MainPageUseButtonAction.BaseIndexBtnClick", "frames 1", "call MainPageUseButtonAction.MainFunctionEconBtnClick");
		Game.Until(() => Game.Pages.pageState == 7 && Game.Pages.checkNoSituation() && Game.Flow.class_cd.getCaravanTeamDetailList(0).getStatus() == "SUCCESS");
		ToFirstCaravan();
		// Silver is read from the server just before collecting, so the increase is measured from
		// it alone.
		int silver = Server.Saved(account.ID).MoneySilver;
		string paid = Game.Answered("call MainPageUseButtonAction.CaravanBtn");
		Assert.StartsWith("Caravan back", paid);
		GameServer.Account saved = Server.Saved(account.ID);
		Assert.True(saved.MoneySilver > silver);
		// The status bar shows silver with group separators, for example 12345 as "12,345".
		Assert.Equal(saved.MoneySilver.ToString("n0"), Game.Text("BasePanel/TopPanel/SliverSprite/SliverCoinLabel"));
		// The account counts one finished caravan.
		Assert.Equal(1, saved.Caravans);
	}
}
