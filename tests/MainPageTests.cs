/*
 * Checks the main page after login: the status bar values, the ticker, the queued gift pop-ups,
 * the bottom bar's move between home and team, the status detail views and the team page. Accounts
 * are seeded through Game.ToMainPage, and expected pet names and stats come from pets.txt through
 * Species. The pop-ups show one at a time behind the block panel, and each closes through finish.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MainPageTests
{
	/// <summary>
	/// Path prefix of the status bar; labels are named under it.
	/// </summary>
	const string Status = "BasePanel/TopPanel/";


	static string[] Species(string id)
	{
		// Returns the ';'-separated fields of the species line whose first field is the id; field
		// 1 is the name.
		return File.ReadAllLines(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "data", "pets.txt")).Select(line => line.Split(';')).First(f => f[0] == id);
	}

	[Fact]
	public void EnteringShowsTheStatusBarTheTickerAndThePopUpsOneAfterAnother()
	{
		GameServer.Account account = Game.ToMainPage("Hero", a =>
		{
			a.MoneyGold = 1234;
			// Adds a second pop-up after the account's first one; its "gold" frame maps to the
			// sprite icon_gold_frame.
			a.Messages.Add(new GameServer.PopUp { Title = "Second gift", Name = "Gold", ImgLink = "icon_item/money_gold", ShowQuan = "10", Frame = "gold" });
		});
		Assert.Equal("Hero", Game.Text(Status + "NameLabel"));
		Assert.Equal("LV:1", Game.Text(Status + "LevelSprite/LvLabel"));
		// Gold is shown with group separators: 1234 becomes "1,234".
		Assert.Equal("1,234", Game.Text(Status + "GoldSprite/GoldCoinLabel"));
		Assert.Equal(account.MoneySilver.ToString("n0"), Game.Text(Status + "SliverSprite/SliverCoinLabel"));
		Assert.Equal("1", Game.Text(Status + "VipLevelSprite/LvLabel"));
		// HpLabel shows SP and SpLabel shows BP.
		Assert.Equal(account.Sp + " / " + account.SpMax, Game.Text(Status + "StatePanel/HpLabel"));
		Assert.Equal(account.Bp + " / " + account.BpMax, Game.Text(Status + "StatePanel/SpLabel"));
		// A new account has no exp, so the bar is empty.
		Assert.Equal(0f, Play.Find(Status + "StatePanel/ExpBar").GetComponent<UISlider>().value);
		UILabel ticker = GameObject.Find("GameFlowControl").GetComponent<MainPageUseRevolvingBar>().MovTarget.GetComponent<UILabel>();
		Assert.Equal("Welcome to the stand-in server", ticker.text);

		Assert.Equal("Welcome gift", Game.Text("GotItemPanel/FadeUsePanel/TitleLabel"));
		// The block panel stays up while a pop-up shows.
		Assert.True(Game.Flow.BlockPanel.activeSelf);
		// Thirty frames let the pop-up finish appearing before it is closed; finish then brings up
		// the next one.
		Game.Run("frames 30", "call MainPageUsePopUpGiftMessageShow.finish", "frames 1");
		Assert.Equal("Second gift", Game.Text("GotItemPanel/FadeUsePanel/TitleLabel"));
		Assert.Equal("icon_gold_frame", Play.Find("GotItemPanel/FadeUsePanel/PlayerIconFrame").GetComponent<UISprite>().spriteName);
		Game.Run("frames 30", "call MainPageUsePopUpGiftMessageShow.finish", "frames 1");
		Assert.False(Game.Flow.GotItemPanel.activeSelf);
		// After the last pop-up both panels are hidden.
		Assert.False(Game.Flow.BlockPanel.activeSelf);
		// The ticker later moves on to its next message.
		Game.Until(() => ticker.text == "Have fun and good luck");
	}

	[Fact]
	public void TheBottomBarMovesBetweenHomeAndTeam()
	{
		Game.ToMainPage("Walker");
		Assert.True(Game.Flow.MainFunctionPanel.activeSelf);
		Game.Run("call MainPageUseButtonAction.BaseTeamBtnClick");
		Game.Until(() => Game.Pages.pageState == (int)PAGE_CONTROL_TAG.PAGE_TEAM && Game.Pages.checkNoSituation());
		Assert.True(Game.Flow.TeamPanel.activeSelf);
		Assert.False(Game.Flow.MainFunctionPanel.activeSelf);
		Game.Run("call MainPageUseButtonAction.BaseIndexBtnClick", "frames 1");
		// Page 1 is home.
		Assert.Equal(1, Game.Pages.pageState);
		Assert.True(Game.Flow.MainFunctionPanel.activeSelf);
		Assert.False(Game.Flow.TeamPanel.activeSelf);
	}

	[Fact]
	public void TheStatusBarDetailsShowTheExpAndTheRecoveryTimes()
	{
		System.DateTime now = System.DateTime.UtcNow;
		GameServer.Account account = Game.ToMainPage("Tired", a =>
		{
			a.Exp = 50;
			a.Sp = 40;
			// Unix seconds now, so stamina has not yet regenerated when the page is read.
			a.SpTime = (long)(now - new System.DateTime(1970, 1, 1)).TotalSeconds;
		});
		Game.Run("call MainPageUseButtonAction.BaseStatusPanelExpBarDetailShowBtnClick", "frames 1");
		// 50 exp of the 100 needed at level 1 shows as 50%.
		Assert.Equal(LanguageSetting.getString("main_page_base_exp_alerts_show") + "50% (50 / 100)", Game.Text("AlertPanel/Button/Label"));
		Game.Run("tap AlertPanel/Button", "frames 1");

		Assert.Equal("40 / 100", Game.Text(Status + "StatePanel/HpLabel"));
		Game.Run("call MainPageUseButtonAction.BaseStatusPanelSpBarDetailShowBtnClick", "frames 1");
		// The SP detail turns HpLabel into seconds until the next point, a bare number.
		int secondsLeft = int.Parse(Game.Text(Status + "StatePanel/HpLabel"));
		// Just under 300 seconds are left, with up to 10 allowed to pass during the test.
		Assert.InRange(secondsLeft, 290, 300);
		Assert.Equal(account.Bp + " / " + account.BpMax, Game.Text(Status + "StatePanel/SpLabel"));
		Game.Run("call MainPageUseButtonAction.BaseStatusPanelBpBarDetailShowBtnClick", "frames 1");
		// The BP detail puts HpLabel back to the SP value.
		Assert.Equal("40 / 100", Game.Text(Status + "StatePanel/HpLabel"));
	}

	[Fact]
	public void TheTeamPageShowsTheTeamInUseMemberByMember()
	{
		GameServer.Account account = Game.ToMainPage("Captain");
		Game.Run("call MainPageUseButtonAction.BaseTeamBtnClick");
		Game.Until(() => Game.Pages.pageState == (int)PAGE_CONTROL_TAG.PAGE_TEAM && Game.Pages.checkNoSituation());
		// Seventy frames let the team page finish loading its first member.
		Game.Run("frames 70");
		// The team in use is the one whose LastUse is "1".
		GameServer.Team team = account.Teams.Single(t => t.LastUse == "1");
		string[] first = Species(account.Pet(team.Pets[0]).Species);
		Assert.Equal(first[1], Game.Text("TeamPanel/NameLabel"));
		Assert.Equal("1", Game.Text("TeamPanel/LVLabel"));
		// Field 12 of the species line is the HP shown at level 1.
		Assert.Equal(first[12], Game.Text("TeamPanel/HPLabel"));

		// Right steps to the team's second member, and left steps back to the first.
		Game.Run("call MainPageUseButtonAction.TeamCharRightBtn", "frames 2");
		Assert.Equal(Species(account.Pet(team.Pets[1]).Species)[1], Game.Text("TeamPanel/NameLabel"));
		Game.Run("call MainPageUseButtonAction.TeamCharLeftBtn", "frames 2");
		Assert.Equal(first[1], Game.Text("TeamPanel/NameLabel"));
	}
}
