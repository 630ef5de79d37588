/*
 * Drives whole story battles through the game's own screens, then checks what the battle shows and
 * what the server records. Challenge sets up a named account, opens the first chapter's map, taps
 * a stage pointer and a difficulty's challenge button, and returns once level 4 is loaded. During
 * then steps Host frames until a condition on the BattleMaster (found through Battle) holds.
 * LastHealth walks the battle script in BattleMaster.data to work out the health each side should
 * end with, so the health monitor can be checked against it. Each test checks the UI labels and
 * also the account that Server.Accounts reports.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests
{
	/// <summary>
	/// Looked up again on every use, so it always follows the GameFlowControl object of the scene
	/// now loaded, including after a replay.
	/// </summary>
	static BattleMaster Battle { get { return GameObject.Find("GameFlowControl").GetComponent<BattleMaster>(); } }

	/// <summary>Runs frames until the condition holds; a battle takes up to a minute of game time.</summary>
	static void During(Func<bool> condition)
	{
		// The limit is 3600 frames; if the condition never holds, the assertion fails the test
		// instead of looping forever.
		for(int i = 0; !condition(); i++)
		{
			Assert.True(i < 60 * 60, "the battle did not get there");
			Host.Frame();
		}
		// One extra frame always runs after the condition holds, even when it already held on
		// entry.
		Host.Frame();
	}

	/// <summary>A player with the stages won, on the first chapter's map with a stage's detail open, who challenges a difficulty.</summary>
	static GameServer.Account Challenge(string name, int stage, int difficulty, Action<GameServer.Account> change)
	{
		// change may be null; the tests use it to set up the account before the challenge, for
		// example cleared stages or VipType.
		GameServer.Account account = Game.ToPage(name, change, "MainFunctionMissionBtnClick", 14);
		Game.Run("call MainPageUseButtonAction.MissionListRecordBtnClick MissionPanel/Scroll View/Grid/recordSeed_0");
		Game.Until(() => Game.Pages.pageState == 15 && Game.Pages.checkNoSituation());
		// stage and difficulty pick the object names, so stage 2 and difficulty 2 tap
		// MapPointer_c001_0_0_2 and then DiffChoosePanel_2; the 30 frames in between let the
		// detail panel come up.
		Game.Run("call MainPageUseButtonAction.MissionMapPointerBtnClick MissionMapPanel/MapPointerPanel/MapPointer_c001_0_0_" + stage, "frames 30",
			"call MainPageUseButtonAction.MissionDetailPanelChallengeBtn MissionDetailPanel/FadeUsePanel/Scroll View/Grid/DiffChoosePanel_" + difficulty + "/Challenge_btn");
		// Level 4 is the battle scene for these tests, and level 2 is the one a finished battle
		// goes back to.
		Game.Until(() => Application.loadedLevel == 4);
		return account;
	}

	/// <summary>The last HP fraction the script gives each unit of a side, by slot; 1 for a unit never hit.</summary>
	static float[] LastHealth(string team)
	{
		// There are six slots, each starting at 1, so a slot that is never targeted stays at 1.
		float[] health = Enumerable.Repeat(1f, 6).ToArray();
		for(int w = 0; w < BattleMaster.data.getBattleProcessLength(); w++)
		{
			BattleWave wave = BattleMaster.data.getBattleProcess(w);
			// The enemy side ("1") starts every wave fresh, so only hits in the last wave count
			// for it, while side "0" keeps its values across waves. For example, a self unit in
			// slot 2 left at 0.4 in wave 1 ends at 0.4, but an enemy in slot 2 hit only in wave 1
			// goes back to 1.
			if(team == "1")
				health = Enumerable.Repeat(1f, 6).ToArray();
			for(int r = 0; r < wave.getRoundsLength(); r++)
				for(int a = 0; a < wave.getRounds(r).getHeroActionLength(); a++)
				{
					BattleHeroAction action = wave.getRounds(r).getHeroAction(a);
					for(int t = 0; t < action.getTargetLength(); t++)
						if(action.getTarget(t).getTargetTeam() == team)
							health[int.Parse(action.getTarget(t).getTargetPos())] = float.Parse(action.getTarget(t).getTargetHealthLeft());
				}
		}
		return health;
	}

	[Fact]
	public void AStoryBattlePlaysTheServersScriptAndAWinReturnsToTheChapterMap()
	{
		Challenge("Victor", 0, 0, null);
		During(() => Battle.WinPanel.activeSelf);
		// The arrays are compared element by element, so each float must match the script's value
		// exactly.
		Assert.Equal(LastHealth("1"), Battle.health_monitor.HealthEnemy);
		Assert.Equal(LastHealth("0"), Battle.health_monitor.HealthSelf);

		During(() => Battle.WinPanel.transform.Find("ButtonPanel").gameObject.activeInHierarchy);
		// The fallen fade out and go.
		During(() => GameObject.FindGameObjectsWithTag("BattleHeroEnemyTeam").Length == 0);
		Assert.Equal("100", Game.Text("WinPanel/BgSprite/SilverLabel"));
		Assert.Equal("Stage 1-1", Game.Text("WinPanel/NameLabel"));
		Assert.Equal("Copper Ore", Game.Text("WinPanel/ItemPanel/Item0/NameLabel"));
		Assert.Equal("Lv.1  20 / 100 (20%)", Game.Text("WinPanel/Progress Bar/ExpLabel"));
		GameServer.Account account = Server.Accounts().Single(a => a.Name == "Victor");
		Assert.Contains("1011", account.Cleared);
		// Exp 20 matches the "20 / 100 (20%)" label above, and Sp 94 matches the "94 / 100" shown
		// on the map afterwards.
		Assert.Equal(new[] { 94, 9, 20 }, new[] { account.Sp, account.Bp, account.Exp });

		Game.Run("call BattleUseButtonAction.Win_ok");
		// Page state 15 and checkNoSituation are the same map-ready condition that Challenge waits
		// for before it taps a stage.
		Game.Until(() => Application.loadedLevel == 2 && Game.Pages.pageState == 15 && Game.Pages.checkNoSituation());
		Assert.Equal("Green Meadow", Game.Text("MissionMapPanel/TopBgSprite/TitleLabel"));
		Assert.Equal("5,100", Game.Text("BasePanel/TopPanel/SliverSprite/SliverCoinLabel"));
		Assert.Equal("94 / 100", Game.Text("BasePanel/TopPanel/StatePanel/HpLabel"));
	}

	[Fact]
	public void ARecoilCallsBackOnceAndAtALowFrameRateEachEffectIsGoneByTheWin()
	{
		Challenge("Slow", 0, 0, null);
		During(() => GameObject.Find("Hero_SELF_0") != null);
		int calls = 0;
		// init gives an enumerator that runs on Battle; the 60 frames that follow must see the
		// callback run exactly once.
		Battle.StartCoroutine(GameObject.Find("Hero_SELF_0").AddComponent<AttackRecoil>().init(() => calls++));
		Game.Run("frames 60");
		Assert.Equal(1, calls);

		// At 7 frames a second each frame covers more game time, but During still allows no more
		// than 3600 frames.
		Application.targetFrameRate = 7;
		During(() => Battle.WinPanel.activeSelf);
		// Each one-shot effect is gone, though the slow frames step past its first cell.
		Assert.Equal(0, Battle.GetComponent<SpecialEffectCreater>().target_effect_panel.transform.childCount);
	}

	[Fact]
	public void ReplayPlaysTheSameScriptAgainWithoutAskingTheServer()
	{
		Challenge("Again", 0, 0, null);
		During(() => Battle.WinPanel.transform.Find("ButtonPanel").gameObject.activeInHierarchy);
		// The id is taken before the replay so that the same script can be shown to come back
		// afterwards.
		string uuid = BattleMaster.data.getBattleUUid();
		Game.Run("call BattleUseButtonAction.Win_replay", "frames 2");
		Assert.Equal(4, Application.loadedLevel);
		Assert.False(Battle.WinPanel.activeSelf);
		During(() => Battle.WinPanel.activeSelf);
		Assert.Equal(uuid, BattleMaster.data.getBattleUUid());
		// Sp is still 94, the value after a single win in the first test, so the replay took
		// nothing more from the account.
		Assert.Equal(94, Server.Accounts().Single(a => a.Name == "Again").Sp);
	}

	[Fact]
	public void ALossShowsTheFailureAndReturnsToTheMainPage()
	{
		// The account starts with these stages already cleared, and difficulty 2 of stage 2 is
		// then lost.
		Challenge("Loser", 2, 2, a => a.Cleared.AddRange(new[] { "1011", "1021", "1031", "1032" }));
		During(() => Battle.ResultPanel.transform.Find("BattleResultChallengeFailSprite").gameObject.activeSelf);
		Assert.False(Battle.WinPanel.activeSelf);
		// A loss adds no new entry to Cleared.
		Assert.DoesNotContain("1033", Server.Accounts().Single(a => a.Name == "Loser").Cleared);
		Game.Run("call BattleUseButtonAction.Lose_ok");
		Game.Until(() => Application.loadedLevel == 2 && Game.Pages.pageState == 15);
	}

	[Fact]
	public void AWavesDialogueShowsItsLinesAndATapAdvancesThem()
	{
		Challenge("Talker", 1, 0, a => a.Cleared.Add("1011"));
		During(() => Battle.ScriptPanel.activeSelf);
		Game.Run("frames 30");
		Assert.Equal("Wolf", Game.Text("ScriptPanel/ContentPanel/NameLabel"));
		Assert.Equal("The meadow is ours!", Game.Text("ScriptPanel/ContentPanel/ContentLabel"));
		// Each touch moves the dialogue to its next line, and 30 frames give the labels time to
		// update.
		Game.Run("touch", "frames 30");
		Assert.Equal("Talker", Game.Text("ScriptPanel/ContentPanel/NameLabel"));
		Assert.Equal("Not for long.", Game.Text("ScriptPanel/ContentPanel/ContentLabel"));
		Game.Run("touch", "frames 60");
		Assert.False(Battle.ScriptPanel.activeSelf);
		// Once the dialogue is closed the round's attacks go ahead.
		During(() => Battle.finished_round_attack);
	}

	[Fact]
	public void SpeedUpNeedsVipFive()
	{
		Challenge("Hurried", 0, 0, null);
		// The buttons are used in the window after the pre-round buff display and before the
		// round's attacks end.
		During(() => Battle.finished_buff_show_before_round && !Battle.finished_round_attack);
		Game.Run("call BattleUseButtonPanelShow.Btn_maskBtnClick");
		Assert.True(Play.Find("ButtonPanel/ButtonFrontPanel").activeSelf);
		Game.Run("call BattleUseButtonPanelShow.Btn_spdUpBtnClick");
		Assert.Equal(LanguageSetting.getString("battle_btn_spd_up_require_text"), Game.Text("ButtonPanel/Btn_Alert"));
		// Without VipType 5 the alert shows the requirement text and the time scale stays at its
		// minimum.
		Assert.Equal(BattleMaster.MinTimeScale, BattleMaster.TimeScale);

		// A second account with VipType 5 challenges the same stage, and the same tap now sets the
		// maximum time scale.
		Challenge("Rich", 0, 0, a => a.VipType = 5);
		During(() => Battle.finished_buff_show_before_round && !Battle.finished_round_attack);
		Game.Run("call BattleUseButtonPanelShow.Btn_spdUpBtnClick");
		Assert.Equal(BattleMaster.MaxTimeScale, BattleMaster.TimeScale);
	}
}
