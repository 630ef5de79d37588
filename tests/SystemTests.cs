/*
 * Tests of the system menu and the pages it reaches: announcement, sound toggles, quit, transfer
 * code, help, achievements, atlas and the rename card. Choose picks a menu row by its position in
 * Game.Rows, so the tests depend on row order: 0 announcement, 1 achievements, 2 atlas, 3 and 4
 * the sound toggles, 5 help, and 6 quit, or the transfer code when an eighth row exists. ToSystem
 * seeds the account and opens page 2.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SystemTests
{
	const string Grid = "SystemPanel/Scroll View/Grid";

	/// <summary>A system menu row by its place.</summary>
	static void Choose(int row)
	{
		// Two frames let the handler open its panel or confirm.
		Game.Run("call MainPageUseButtonAction.SystemRecordBtnClick " + Grid + "/" + Game.Rows(Grid)[row], "frames 2");
	}

	static GameServer.Account ToSystem(string name, System.Action<GameServer.Account> change = null) { return Game.ToPage(name, change, "BaseSystemBtnClick", 2); }

	[Fact]
	public void TheMenuShowsItsRowsAndTheAnnouncementOpensAndCloses()
	{
		ToSystem("Reader");
		// This build shows 7 rows. With IS_XIAOMI_VERSION off, the menu has 8.
		Assert.Equal(7, Game.Rows(Grid).Length);
		Assert.Equal(LanguageSetting.getString("main_page_system_announce"), Game.Text(Grid + "/" + Game.Rows(Grid)[0] + "/Label"));
		Choose(0);
		Game.Run("frames 30");
		Assert.True(Game.Flow.AnnouncementPanel.activeSelf);
		// Play.Show returns the text currently on screen.
		Assert.Contains("No maintenance is scheduled.", Play.Show());
		Game.Run("call MainPageUseAnnouncementShow.finish", "frames 1");
		Assert.False(Game.Flow.AnnouncementPanel.activeSelf);
		// Finishing the announcement must also leave BlockPanel hidden.
		Assert.False(Game.Flow.BlockPanel.activeSelf);
	}

	[Fact]
	public void SoundAndMusicTurnOffAndStayOffAfterARestart()
	{
		ToSystem("Quiet");
		// The volume is set before music is turned off, so the restart can show that the level is
		// kept while music stays disabled.
		SoundSetting.setBGMVolume(0.5f);
		Choose(3);
		Choose(4);
		Assert.False(SoundSetting.getSEEnable());
		Assert.False(SoundSetting.getBGMEnable());
		// Row 3's label ends with the off marker in parentheses.
		Assert.EndsWith("(" + LanguageSetting.getString("main_page_system_toggle_off") + ")", Game.Text(Grid + "/" + Game.Rows(Grid)[3] + "/Label"));

		// Reloading on the same data path reads the saved settings back.
		Game.ToLoginPage(Game.DataPath);
		Assert.False(SoundSetting.getSEEnable());
		Assert.False(SoundSetting.getBGMEnable());
		Assert.Equal(0.5f, SoundSetting.bgm.volume);
	}

	[Fact]
	public void QuitAsksFirst()
	{
		ToSystem("Leaver");
		Choose(6);
		Assert.Equal(LanguageSetting.getString("main_sys_quit_btn_ask_confirm"), Game.Text("ConfirmPanel/Button/Label"));
		Game.Run("tap ConfirmPanel/CancelButton", "frames 2");
		// The host only records a quit request, so the test can check it without closing.
		Assert.False(Host.QuitRequested);
		Choose(6);
		Game.Run("tap ConfirmPanel/ConfirmButton", "frames 2");
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void OnBuildsWithoutTheXiaomiSignInTheMenuShowsTheTransferCode()
	{
		Game.ToLoginPage();
		// The flag is cleared before login so that the main page builds its menu with the extra
		// transfer row.
		Master.IS_XIAOMI_VERSION = false;
		string id = Game.Register("Mover");
		Server.Edit(id, a => a.FirstDraw = "1");
		Game.Run("call LoginUseButtonAction.LoginButtonOnClick");
		Game.Until(() => Application.loadedLevel == 2 && Game.Pages.pageState == 1);
		Game.Run("call MainPageUsePopUpGiftMessageShow.finish", "frames 1", "call MainPageUseButtonAction.BaseSystemBtnClick");
		Game.Until(() => Game.Pages.pageState == 2 && Game.Pages.checkNoSituation());
		Game.Run("frames 5");
		Assert.Equal(8, Game.Rows(Grid).Length);
		Choose(6);
		Game.Run("frames 30");
		Assert.True(Game.Flow.TransferPanel.activeSelf);
		string shown = Play.Show();
		Assert.Contains(id, shown);
		// The panel shows both the player's ID and the transfer code the server saved.
		Assert.Contains(Server.Saved(id).TransferCode, shown);
	}

	[Fact]
	public void TheHelpPagesOpenAndTheirRecordsMoveBetweenThem()
	{
		ToSystem("Curious");
		Choose(5);
		Game.Until(() => Game.Pages.pageState == 28 && Game.Pages.checkNoSituation());
		Game.Run("frames 5");
		const string Info = "InfoPanel/Scroll View/Grid";
		// The help index has 3 rows.
		Assert.Equal(3, Game.Rows(Info).Length);
		Assert.Equal("1 Missions", Game.Text(Info + "/" + Game.Rows(Info)[0] + "/Label"));
		Game.Run("call MainPageUseButtonAction.InfoPanelRecordBtnClick " + Info + "/" + Game.Rows(Info)[0], "frames 5");
		Assert.Equal("Missions", Game.Text("InfoPanel/TopBgSprite/TitleLabel"));
		// Record rows have three '_' parts, and the last part is the record number, with "-1"
		// marking the back row. Split(' ')[1] takes the word after the number, as in "1 Missions".
		Assert.Equal(new[] { "Stamina", "Raids" }, Game.Rows(Info).Where(r => r.Split('_').Length == 3 && r.Split('_')[2] != "-1").Select(r => Game.Text(Info + "/" + r + "/Label").Split(' ')[1]));
		// The "-1" row returns to the 3-row index.
		Game.Run("call MainPageUseButtonAction.InfoPanelRecordBtnClick " + Game.Row(Info, "-1"), "frames 5");
		Assert.Equal(3, Game.Rows(Info).Length);
	}

	[Fact]
	public void AchievementsGiveTheirRewardAndTheirTitleOnce()
	{
		// Having stage 1011 cleared completes the first achievement.
		GameServer.Account account = ToSystem("Hero", a => a.Cleared.Add("1011"));
		Choose(1);
		Game.Until(() => Game.Pages.pageState == 26 && Game.Pages.checkNoSituation());
		Game.Run("frames 5");
		const string List = "AchievementPanel/Scroll View/Grid";
		string rookie = List + "/" + Game.Rows(List)[0];
		Assert.Equal(LanguageSetting.getString("main_page_achievement_get_gift"), Game.Text(rookie + "/UseButton/Title"));
		// The first tap gives 100 silver, after which the same button offers the title.
		Assert.Equal("Reward received: 100 Silver", Game.Answered("call MainPageUseButtonAction.AchievementPanelRecordBtnClick " + rookie));
		Assert.Equal(account.MoneySilver + 100, Server.Saved(account.ID).MoneySilver);

		Assert.Equal(LanguageSetting.getString("main_page_achievement_use_this_neckname"), Game.Text(rookie + "/UseButton/Title"));
		Game.Answered("call MainPageUseButtonAction.AchievementPanelRecordBtnClick " + rookie);
		Assert.Equal("Rookie", Server.Saved(account.ID).AchieveName);
		Assert.Contains("Rookie", Game.Text("BasePanel/TopPanel/NameLabel"));

		Game.Answered("call MainPageUseButtonAction.AchievementPanelRecordBtnClick " + rookie);
		// A third tap removes the title, which is saved as "0".
		Assert.Equal("0", Server.Saved(account.ID).AchieveName);
		Assert.DoesNotContain("Rookie", Game.Text("BasePanel/TopPanel/NameLabel"));

		Game.Run("call MainPageUseButtonAction.AchievementPanelTagShowNotFinish", "frames 5");
		// The not-finished tab lists 3 achievements.
		Assert.Equal(3, Game.Rows(List).Length);
	}

	[Fact]
	public void TheAtlasShowsEverySpeciesTheOwnedOnesAndTheirDetail()
	{
		ToSystem("Collector");
		Choose(2);
		const string List = "AtlasPanel/Scroll View/Grid";
		Game.Until(() => Game.Pages.pageState == 27 && Game.Pages.checkNoSituation());
		Game.Run("frames 5");
		// Every species has a row, owned or not.
		Assert.Equal(Atlas.TOTAL_PET, Play.Find(List).transform.childCount);
		// Owned species can be tapped; the others have lost their button.
		Assert.Single(Play.Find(List + "/AtlasRecord_00001").GetComponents<UIButton>());
		Assert.Empty(Play.Find(List + "/AtlasRecord_00005").GetComponents<UIButton>());
		Game.Run("call MainPageUseButtonAction.AtlasTagJustShowOwnedPetBtnClick", "frames 5");
		// The owned-only filter leaves 3 species.
		Assert.Equal(3, Game.Rows(List).Length);
		Game.Run("call MainPageUseButtonAction.AtlasShowDetailBtnClick " + Game.Row(List, "00002"), "frames 5");
		Assert.True(Game.Flow.PetDetailPanel.activeSelf);
		Assert.Contains("Archer", Play.Show());
	}

	[Fact]
	public void ARenameCardChangesTheNameOnceAndAnEmptyNameIsRefused()
	{
		GameServer.Account account = Game.ToPage("Oldname", null, "MainFunctionBagBtnClick", 21);
		Game.Run("frames 5");
		string card = Game.Row("ItemPanel/Scroll View/Grid", "38");
		// The typed name is a single space. It is refused with an alert and the saved name stays
		// the same.
		Game.Run("call MainPageUseButtonAction.ItemPanelConsumeItemUseBtnClick " + card, "frames 30", "type ChangeNamePanel/FadeUsePanel/Input  ", "call MainPageUseButtonAction.SystemChangeNameConfirmBtnClick");
		Game.Until(() => Game.Pages.showAlertPanel);
		Assert.Equal("Oldname", Server.Saved(account.ID).Name);
		Game.Run("tap AlertPanel/Button");
		Game.Until(() => Game.Pages.checkNoSituation());

		Game.Run("call MainPageUseButtonAction.ItemPanelConsumeItemUseBtnClick " + card, "frames 30", "type ChangeNamePanel/FadeUsePanel/Input Newname", "call MainPageUseButtonAction.SystemChangeNameConfirmBtnClick");
		Game.Until(() => Server.Saved(account.ID).Name == "Newname" && Game.Pages.checkNoSituation());
		Game.Run("frames 5");
		Assert.Equal("Newname", Game.Text("BasePanel/TopPanel/NameLabel"));
		// The rename card is used up, so its count is 0.
		Assert.Equal(0, Server.Saved(account.ID).Items.Single(i => i.Id == "00038").Count);
	}
}
