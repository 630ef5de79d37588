/*
 * End-to-end tests of the rankings and arena pages, driven through the Game, Server, Play and Host
 * helpers. Each test seeds accounts on the test server, opens a main-page tab by its button
 * handler and page number, and checks labels found by hierarchy paths. The challenge tests pass
 * control to PlayOut, which steps frames until the battle's result panel shows, and then return
 * through the OK handler to level 2. PlayOut reads the outcome from BattleMaster's static data, so
 * it must run while level 4 is loaded.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RankTests
{
	/// <summary>
	/// Hierarchy path of the ranking list; rows are read as its children and addressed as Grid plus
	/// "/" plus a row name.
	/// </summary>
	const string Grid = "RankPanel/Scroll View/Grid";

	/// <summary>Plays the challenge out and checks the result sprite the server's outcome names.</summary>
	static string PlayOut()
	{
		Transform result = GameObject.Find("GameFlowControl").GetComponent<BattleMaster>().ResultPanel.transform;
		// The loop stops as soon as any child of the result panel is active. Each pass runs one
		// frame, and the cap of 60*60 frames fails the test instead of letting it hang.
		for(int i = 0; !Enumerable.Range(0, result.childCount).Any(c => result.GetChild(c).gameObject.activeSelf); i++)
		{
			Assert.True(i < 60 * 60, "the challenge did not end");
			Host.Frame();
		}
		string outcome = BattleMaster.data.getResult().getDetailResult();
		// Worked: outcome "cwin" expects BattleResultChallengeSuccessSprite, "cdraw" expects the
		// Draw sprite, and any other outcome expects Fail.
		string sprite = outcome == "cwin" ? "Success" : outcome == "cdraw" ? "Draw" : "Fail";
		Assert.True(Play.Find("ResultPanel/BattleResultChallenge" + sprite + "Sprite").activeSelf);
		return outcome;
	}

	[Fact]
	public void TheThreeRankingsListThePlayersWithThePlayersOwnPlace()
	{
		GameServer.Account rich = Server.Create("Tycoon");
		Server.Edit(rich.ID, a => a.GoldUsed = 500);
		// Climber used 50 gold and Tycoon 500, so on the gold tab Tycoon must come first and
		// Climber's own place must read 2.
		GameServer.Account me = Game.ToPage("Climber", a => a.GoldUsed = 50, "MainFunctionRankBtnClick", 13);
		Game.Run("frames 5");
		int others = Server.Accounts().Count - 1;
		// The list is capped at 20 rows. For example, with 3 other accounts on the server it shows
		// 4 rows, the player included.
		Assert.Equal(System.Math.Min(20, others + 1), Play.Find(Grid).transform.childCount);
		Game.Run("call MainPageUseButtonAction.RankPanelTag2BtnClick", "frames 5");
		Assert.Equal("Tycoon", Game.Text(Grid + "/" + Game.Rows(Grid)[0] + "/DisplayNameLabel"));
		Assert.Equal("2", Game.Text("RankPanel/BottomSprite/QuanLabel"));
	}

	[Fact]
	public void AChallengeFromTheRankingsPlaysTheBattleAndOkReturnsToThem()
	{
		GameServer.Account rival = Server.Create("Champion");
		Server.Edit(rival.ID, a => a.PvpScore = 1000);
		GameServer.Account me = Game.ToPage("Challenger", null, "MainFunctionRankBtnClick", 13);
		Game.Run("call MainPageUseButtonAction.RankPanelTag3BtnClick", "frames 5");
		Assert.Equal("Champion", Game.Text(Grid + "/" + Game.Rows(Grid)[0] + "/DisplayNameLabel"));
		Game.Run("call MainPageUseButtonAction.RankVsPlayerBtnClick " + Grid + "/" + Game.Rows(Grid)[0]);
		Game.Until(() => Application.loadedLevel == 4);
		Assert.Equal("vs", GameObject.Find("GameFlowControl").GetComponent<BattleMaster>().BattleType);
		string outcome = PlayOut();
		// Only a win is expected to change the saved PvP score, from 0 to 10.
		Assert.Equal(outcome == "cwin" ? 10 : 0, Server.Saved(me.ID).PvpScore);
		Game.Run("call BattleUseButtonAction.Lose_ok");
		Game.Until(() => Application.loadedLevel == 2 && Game.Pages.pageState == 13);
	}

	[Fact]
	public void TheArenaListsOpponentsAndAChallengeShowsItsResult()
	{
		Server.Create("Gladiator");
		Game.ToPage("Contender", null, "MainFunctionPvpBtnClick", 29);
		Game.Run("frames 5");
		const string Arena = "PvpPanel/Scroll View/Grid";
		Assert.NotEmpty(Game.Rows(Arena));
		Game.Run("call MainPageUseButtonAction.PvpPanelRecordBtnClick " + Arena + "/" + Game.Rows(Arena)[0]);
		Game.Until(() => Application.loadedLevel == 4);
		PlayOut();
		Game.Run("call BattleUseButtonAction.Lose_ok");
		Game.Until(() => Application.loadedLevel == 2 && Game.Pages.checkNoSituation());
	}
}
