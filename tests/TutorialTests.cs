/*
 * A new player registers, logs in and is walked through the tutorial script, its tutor battle and
 * a second script to the draw level; the test then checks the saved account and the drawn pet's
 * name on screen. During waits like Game.Until but allows far more frames, and TapThrough keeps
 * advancing the script until level 2 is left.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests
{
	static MainPageUseTutorialShow Tutorial { get { return GameObject.Find("GameFlowControl").GetComponent<MainPageUseTutorialShow>(); } }

	/// <summary>Runs frames until the condition holds; the tutorial battles take up to a minute of game time.</summary>
	static void During(System.Func<bool> condition)
	{
		for(int i = 0; !condition(); i++)
		{
			// 3600 frames is a minute at the sixty frames a second implied by Game.Until's 600
			// frames for ten seconds.
			Assert.True(i < 60 * 60, "the tutorial did not get there");
			Host.Frame();
		}
		Host.Frame();
	}

	/// <summary>Taps through the script as the player would until the level changes: the highlighted area where the line asks for it, anywhere else otherwise.</summary>
	static void TapThrough()
	{
		for(int i = 0; Application.loadedLevel == 2; i++)
		{
			Assert.True(i < 200, "the script did not end");
			// needClick picks the button: the highlighted-area one when the line demands it, the
			// general one otherwise; 40 frames let the next line appear.
			Game.Run(Tutorial.needClick ? "call MainPageUseButtonAction.ScriptBlockPanelBlockedAreaBtnClick" : "call MainPageUseButtonAction.ScriptBlockPanelBtnClick", "frames 40");
		}
	}

	[Fact]
	public void ANewPlayerGoesThroughBothTutorialBattlesAndScriptsToTheFirstDraw()
	{
		Game.ToLoginPage();
		string id = Game.Register("Novice");
		Game.LogIn();
		During(() => Application.loadedLevel == 2 && Tutorial.total_sentences > 0 && Game.Pages.checkNoSituation());
		Game.Run("frames 30");
		Assert.Equal("Welcome, [ffff00]Novice[-]! I am your guide.", Game.Text("ScriptPanel/ContentPanel/ContentLabel"));

		// The third line asks for the highlighted area: a tap elsewhere is refused.
		Game.Run("call MainPageUseButtonAction.ScriptBlockPanelBtnClick", "frames 5", "call MainPageUseButtonAction.ScriptBlockPanelBtnClick", "frames 5");
		// The count starts at zero, so 2 is the third line.
		Assert.Equal(2, Tutorial.curr_sentence_count);
		Assert.True(Tutorial.needClick);
		Game.Run("call MainPageUseButtonAction.ScriptBlockPanelBtnClick", "frames 5");
		Assert.Equal(2, Tutorial.curr_sentence_count);
		Game.Run("call MainPageUseButtonAction.ScriptBlockPanelBlockedAreaBtnClick", "frames 5");
		Assert.Equal(3, Tutorial.curr_sentence_count);

		TapThrough();
		Game.Until(() => Application.loadedLevel == 4);
		Assert.Equal("tutor2", GameObject.Find("GameFlowControl").GetComponent<BattleMaster>().BattleType);
		During(() => Play.Find("ResultPanel/BattleResultChallengeSuccessSprite").activeSelf);
		Game.Run("call BattleUseButtonAction.Lose_ok");
		During(() => Application.loadedLevel == 2 && Tutorial.total_sentences > 0 && Game.Pages.checkNoSituation());
		TapThrough();

		During(() => Application.loadedLevel == 3);
		// Single fails unless exactly one saved account has this id.
		GameServer.Account account = Server.Accounts().Single(a => a.ID == id);
		Assert.Equal("1", account.FirstDraw);
		Assert.Equal(4, account.Pets.Count);
		// Each pets.txt line is split on semicolons with the species first and the display name
		// second; the pet at index 3 is taken as the drawn one.
		string drawn = System.IO.File.ReadAllLines(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "data", "pets.txt"))
			.Select(l => l.Split(';')).First(f => f[0] == account.Pets[3].Species)[1];
		Assert.Equal(drawn, Game.Text("ResultPanel/NameLabel"));
		Game.Run("tap ResultPanel/NextButton");
		Game.Until(() => Application.loadedLevel == 2 && Game.Pages.pageState == 1);
	}
}
