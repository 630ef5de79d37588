/*
 * Checks that both an error reply and an unreachable server raise the error panel, and that its
 * button clears the logged-in ID and returns to the login intro page.
 */
using UnityEngine;
using Xunit;

public class ServerErrorTests
{
	[Fact]
	public void AnErrorReplyShowsTheErrorPanelWhoseButtonReturnsToTheLoginPage()
	{
		Game.ToLoginPage();
		Game.Register("Outdated");
		// The version is changed after registering, so only the login request receives the error
		// reply.
		Master.VERSION = "0.9";
		Game.Run("call LoginUseButtonAction.LoginButtonOnClick");
		Game.Until(() => Game.Pages.showErrorPanel);
		Assert.Equal("This version of the game is out of date", Game.Text("ErrorPanel/Button/Label"));
		Game.Run("tap ErrorPanel/Button");
		Assert.Null(DataMaster.ID);
		Game.Until(() => Application.loadedLevel == 1 && Game.Pages.pageState == LoginUseMainFlow.INTRO_PAGE);
	}

	[Fact]
	public void AnUnreachableServerShowsTheErrorPanel()
	{
		Game.ToLoginPage();
		Server.Stop();
		try
		{
			Game.Run("call LoginUseButtonAction.LoginButtonOnClick");
			Game.Until(() => Game.Pages.showErrorPanel);
			Assert.Equal("Lost Connection", Game.Text("ErrorPanel/Button/Label"));
		}
		finally
		{
			// The server is restarted in finally, so the tests that follow still have it even when
			// an assertion fails.
			Server.Start();
		}
	}
}
