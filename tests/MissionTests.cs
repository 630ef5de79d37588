/*
 * Walks the mission pages: the chapter list (page 14), a chapter map (page 15) and a stage's
 * detail panel. The stages that are open follow the cleared stage ids seeded on the account, such
 * as 1011 and 1012. Raids are checked first on the client, which refuses some of them itself, and
 * then on the server, whose refusals come back as alerts. Each helper waits for its page to
 * settle, so the steps have to run in this order.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests
{
	/// <summary>
	/// Grid of the chapter list; chapter rows are named recordSeed_ plus their index.
	/// </summary>
	const string Grid = "MissionPanel/Scroll View/Grid";
	const string Detail = "MissionDetailPanel/FadeUsePanel/";
	/// <summary>
	/// Raid button of the first difficulty on the stage detail.
	/// </summary>
	const string Raid = "MissionDetailPanel/FadeUsePanel/Scroll View/Grid/DiffChoosePanel_0/Raid_once_btn";

	static void ToChapterList(string name, System.Action<GameServer.Account> change)
	{
		Game.ToPage(name, change, "MainFunctionMissionBtnClick", 14);
	}

	static void ToMap()
	{
		// Always opens the first chapter.
		Game.Run("call MainPageUseButtonAction.MissionListRecordBtnClick " + Grid + "/recordSeed_0");
		Game.Until(() => Game.Pages.pageState == 15 && Game.Pages.checkNoSituation());
	}

	/// <summary>From the home page through the first chapter's map to a stage's detail, open for input.</summary>
	static void ToStage(string name, int stage, System.Action<GameServer.Account> change)
	{
		ToChapterList(name, change);
		ToMap();
		// Map pointers are named by chapter c001 and end in the stage index; 30 frames let the
		// detail panel open.
		Game.Run("call MainPageUseButtonAction.MissionMapPointerBtnClick MissionMapPanel/MapPointerPanel/MapPointer_c001_0_0_" + stage, "frames 30");
	}

	[Fact]
	public void TheChapterListShowsTheOpenChaptersOfEachCategory()
	{
		ToChapterList("Explorer", a => a.Cleared.AddRange(new[] { "1011", "1021", "1031" }));
		Assert.True(Play.Find("MissionPanel").activeSelf);
		// With these clears the first category lists two chapters.
		Assert.Equal(new[] { "recordSeed_0", "recordSeed_1" }, Game.Rows(Grid));
		Game.Run("call MainPageUseButtonAction.MissionListTag3BtnClick", "frames 2");
		// The third tag lists one chapter.
		Assert.Equal(new[] { "recordSeed_0" }, Game.Rows(Grid));
		// The mission data of list 2 names its first picture c201.
		Assert.Equal("c201", Game.Flow.class_mission.getMissionList(2).getPicNameList(0));
	}

	[Fact]
	public void TheChapterMapShowsTheOpenStagesAndTheirStars()
	{
		ToChapterList("Mapper", a => a.Cleared.AddRange(new[] { "1011", "1012" }));
		ToMap();
		// Clearing 1011 and 1012 opens stages 0 and 1; each pointer is one row.
		Assert.Equal(new[] { "MapPointer_c001_0_0_0", "MapPointer_c001_0_0_1" }, Game.Rows("MissionMapPanel/MapPointerPanel"));
		// Stage 0 shows two stars and stage 1 none.
		Assert.Equal(new[] { "Star1", "Star2" }, Game.Rows("MissionMapPanel/MapPointerPanel/MapPointer_c001_0_0_0/StarContainer"));
		Assert.Empty(Game.Rows("MissionMapPanel/MapPointerPanel/MapPointer_c001_0_0_1/StarContainer"));
		// The bottom label counts earned stars over the chapter's total: 2 of 9.
		Assert.Equal("2/9", Game.Text("MissionMapPanel/BottomBgPanel/BottomBgSprite/Label"));

		Game.Run("call MainPageUseButtonAction.MissionMapStarCounterDescBtnClick", "frames 1");
		Assert.Equal(LanguageSetting.getString("main_page_mission_map_star_counting_desc_text"), Game.Text("AlertPanel/Button/Label"));
		Game.Run("tap AlertPanel/Button", "frames 2", "call MainPageUseButtonAction.MissionMapBackBtnClick", "frames 1");
		// Back returns to the chapter list.
		Assert.Equal(14, Game.Pages.pageState);
	}

	[Fact]
	public void TheStageDetailShowsItsCostAndDropsAndClosingReleasesThePage()
	{
		ToStage("Reader", 1, a => a.Cleared.Add("1011"));
		// Stage index 1 is titled "Stage 1-2".
		Assert.Equal("Stage 1-2", Game.Text(Detail + "TitleSprite/Label"));
		// Its first difficulty costs 6 stamina.
		Assert.Equal("6", Game.Text(Detail + "Scroll View/Grid/DiffChoosePanel_0/DiffFrameBg/Label1_ans"));
		Assert.Equal(new[] { "Copper Ore", "Wolf Fang" }, Enumerable.Range(0, 2).Select(i => Play.Find(Detail + "ItemScrollView/Grid").transform.GetChild(i).Find("Label").GetComponent<UILabel>().text));
		// The second difficulty's challenge button is disabled at this point.
		Assert.False(Play.Find(Detail + "Scroll View/Grid/DiffChoosePanel_1/Challenge_btn").GetComponent<UIButton>().isEnabled);
		// The block panel stays up while the detail is open.
		Assert.True(Game.Flow.BlockPanel.activeSelf);

		Game.Run("call MainPageUseMissionDetailShow.finish", "frames 1");
		Assert.False(Game.Flow.MissionDetailPanel.activeSelf);
		Assert.False(Game.Flow.BlockPanel.activeSelf);
		// Closing the detail also empties its drop display.
		Assert.Equal(0, Game.Flow.mpumissionds.ItemDisplayPanel.transform.childCount);
	}

	[Fact]
	public void RaidingAWonStageTakesItsCostAndGivesItsRewards()
	{
		ToStage("Raider", 0, a => a.Cleared.Add("1011"));
		Game.Run("call MainPageUseButtonAction.MissionDetailPanelRaidOnceBtn " + Raid);
		Game.Until(() => Game.Flow.RaidGotPanel.activeSelf && Game.Pages.checkNoSituation());
		// 120 frames let the reward panel finish filling before it is read.
		Game.Run("frames 120");
		Assert.Equal("Stage 1-1", Game.Text("RaidGotPanel/FadeUsePanel/Label"));
		Assert.Equal("100", Game.Text("RaidGotPanel/FadeUsePanel/DescLabel/Money2/Label"));
		Assert.Equal("Copper Ore", Game.Text("RaidGotPanel/FadeUsePanel/Scroll View/Grid/recordSeed(Clone)/Label"));
		// 20 of the 100 exp of level 1, on the raid panel's bar, which fills from the other end.
		Assert.Equal(1 - 0.2f, Play.Find("RaidGotPanel/FadeUsePanel/Progress Bar").GetComponent<UIProgressBar>().value, 3);
		Assert.EndsWith("4", Game.Text(Detail + "UpperSprite/CanPassLabel"));
		Assert.EndsWith("9", Game.Text(Detail + "UpperSprite/RaidTicketSprite/Label"));

		GameServer.Account account = Server.Accounts().Single(a => a.Name == "Raider");
		// One raid: stamina 100 − 6 = 94, BP and tickets each one less than 10, 20 exp and 100
		// silver more.
		Assert.Equal(new[] { 94, 9, 9, 20, GameServer.Store.WelcomeSilver + 100 }, new[] { account.Sp, account.Bp, account.Tickets, account.Exp, account.MoneySilver });
		Assert.Equal(1, account.Items.Single(i => i.Id == "00001").Count);

		Game.Run("tap RaidGotPanel/FadeUsePanel/OkButton", "call MainPageUseButtonAction.RaidGotPanelCloseBtnClick", "frames 1");
		Assert.False(Game.Flow.RaidGotPanel.activeSelf);
		// The status bar shows the reduced stamina after closing.
		Assert.Equal("94 / 100", Game.Text("BasePanel/TopPanel/StatePanel/HpLabel"));
	}

	[Fact]
	public void ARaidIsRefusedBeforeTheStageIsWonOrWithoutStamina()
	{
		ToStage("Hasty", 0, null);
		// The client knows the stage is not won and alerts at once, with no server call.
		Game.Run("call MainPageUseButtonAction.MissionDetailPanelRaidOnceBtn " + Raid, "frames 1");
		Assert.Equal(LanguageSetting.getString("main_page_mission_desc_request_error"), Game.Text("AlertPanel/Button/Label"));

		ToStage("Weary", 0, a => a.Cleared.Add("1011"));
		string id = DataMaster.ID;
		// Clearing the server's record after the page opened makes the client send the raid, and
		// the server refuse it.
		Server.Edit(id, a => { a.Cleared.Clear(); });
		Game.Run("call MainPageUseButtonAction.MissionDetailPanelRaidOnceBtn " + Raid);
		Game.Until(() => Game.Pages.showAlertPanel);
		Assert.Equal("Win this stage before raiding it", Game.Text("AlertPanel/Button/Label"));
		Game.Run("tap AlertPanel/Button", "frames 2");
		// With the stage won again but only 2 stamina on the server, the server refuses for
		// stamina.
		Server.Edit(id, a => { a.Cleared.Add("1011"); a.Sp = 2; a.SpTime = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds(); });
		Game.Run("call MainPageUseButtonAction.MissionDetailPanelRaidOnceBtn " + Raid);
		Game.Until(() => Game.Pages.showAlertPanel);
		Assert.Equal("Not enough stamina", Game.Text("AlertPanel/Button/Label"));
		GameServer.Account account = Server.Accounts().Single(a => a.ID == id);
		// A refused raid changes nothing: stamina stays 2, tickets 10 and exp 0.
		Assert.Equal(new[] { 2, 10, 0 }, new[] { account.Sp, account.Tickets, account.Exp });

		// When the client itself knows stamina is 2, below the cost of 6, it asks at once whether
		// to buy stamina.
		ToStage("Tired", 0, a => { a.Cleared.Add("1011"); a.Sp = 2; a.SpTime = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds(); });
		Game.Run("call MainPageUseButtonAction.MissionDetailPanelRaidOnceBtn " + Raid, "frames 1");
		Assert.Equal(LanguageSetting.getString("main_page_mission_desc_difficulty_asking_buy_stamina"), Game.Text("ConfirmPanel/Button/Label"));
	}
}
