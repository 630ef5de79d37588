/*
 * Covers registration and login against the server the tests run. A new player confirms the terms
 * on CONFIRM_PAGE, types a name on REG_PAGE and returns to INTRO_PAGE. The registered ID and KEY
 * are then saved to the local data file. Logging in loads DataMaster and Master, and a repeat
 * login with unchanged data skips the update.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LoginTests
{
	static string AccountFile()
	{
		// Only the first line of the data file is read, through the game's own decryption.
		return SecurityUtility.decryptInternalDat(File.ReadAllLines(Path.Combine(Game.DataPath, "data"))[0]);
	}

	[Fact]
	public void ANewPlayerAcceptsTheTermsAndRegistersAName()
	{
		Game.ToLoginPage();
		Game.Run("call LoginUseButtonAction.LoginButtonOnClick");
		Game.Until(() => Game.Pages.pageState == LoginUseMainFlow.CONFIRM_PAGE && Game.Pages.checkNoSituation());
		// A UUID from the login SDK object must exist before registering.
		Assert.NotEqual(string.Empty, GameObject.Find("SDK_Xiaomi").GetComponent<CN_Sdk_Xiaomi>().UUID);
		Assert.Contains("AcceptPanel", Game.Run("show"));
		Game.Run("call LoginUseButtonAction.AcceptButtonOnClick", "frames 1");
		Assert.Equal(LoginUseMainFlow.REG_PAGE, Game.Pages.pageState);
		Game.Run("type InputPanel/Input Tester", "call LoginUseButtonAction.RegSubmitButtonOnClick");
		// A successful registration returns to the intro page and shows the success alert.
		Game.Until(() => Game.Pages.pageState == LoginUseMainFlow.INTRO_PAGE);
		Assert.Equal(LanguageSetting.getString("login_reg_success"), Game.Text("AlertPanel/Button/Label"));

		// The newest account on the server is the one just registered.
		GameServer.Account account = Server.Accounts().Last();
		Assert.Equal("Tester", account.Name);
		// The saved text holds the account's ID and KEY between [rg] tags, followed by the [se]
		// values 1;1;1;1.
		Assert.Equal("[data][rg]" + account.ID + ";" + account.KEY + "[/rg][se]1;1;1;1[/se][/data]", AccountFile());
	}

	[Fact]
	public void DecliningTheTermsOrAnEmptyNameRegistersNothing()
	{
		Game.ToLoginPage();
		// Without the accounts file the server holds no accounts, so the count starts at 0.
		int accounts = File.Exists(Path.Combine(Server.StateFolder, "accounts.xml")) ? Server.Accounts().Count : 0;
		Game.Run("call LoginUseButtonAction.LoginButtonOnClick");
		Game.Until(() => Game.Pages.pageState == LoginUseMainFlow.CONFIRM_PAGE && Game.Pages.checkNoSituation());
		Game.Run("call LoginUseButtonAction.DeclineButtonOnClick");
		// Declining returns straight to the intro page, with no request sent.
		Assert.Equal(LoginUseMainFlow.INTRO_PAGE, Game.Pages.pageState);

		Game.Run("call LoginUseButtonAction.LoginButtonOnClick");
		Game.Until(() => Game.Pages.pageState == LoginUseMainFlow.CONFIRM_PAGE && Game.Pages.checkNoSituation());
		// The typed name is a single space, which the client rejects as empty.
		Game.Run("call LoginUseButtonAction.AcceptButtonOnClick", "frames 1", "type InputPanel/Input  ", "call LoginUseButtonAction.RegSubmitButtonOnClick", "frames 5");
		Assert.Equal(LanguageSetting.getString("login_input_null"), Game.Text("AlertPanel/Button/Label"));
		Assert.Equal(LoginUseMainFlow.REG_PAGE, Game.Pages.pageState);
		// No account was added and no data file was written.
		Assert.Equal(accounts, File.Exists(Path.Combine(Server.StateFolder, "accounts.xml")) ? Server.Accounts().Count : 0);
		Assert.False(File.Exists(Path.Combine(Game.DataPath, "data")));
	}

	[Fact]
	public void LoggingInUpdatesTheDataThenStartsTheTutorialBattle()
	{
		Game.ToLoginPage();
		string id = Game.Register("Runner");
		// The login answer is returned as raw text; this one leads to the tutorial battle.
		Assert.Equal("4;tutor1;2;1;1;0;0;0;0", Game.LogIn());
		GameServer.Account account = Server.Accounts().Single(a => a.ID == id);
		Assert.Equal(account.KEY, DataMaster.KEY);
		Assert.Equal("Runner", DataMaster.PlayerData.getName(false));
		// The client's URL points at the test server's port with the project path appended.
		Assert.Equal("http://127.0.0.1:" + Server.Port + "/project2/", Master.URL);
		Assert.Equal(Master.URL, Master.DLCURL);
		// The data lists are loaded, such as 30 exp steps for characters and 6 VIP requirements.
		Assert.Equal(30, DataMaster.EXP_CHARACTER_LIST.Length);
		Assert.Equal(6, DataMaster.VIP_REQUIRED_LIST.Count);
	}

	[Fact]
	public void ASecondLoginWithTheSameDataSkipsTheUpdateAndAPlayerPastTheFirstDrawGoesToTheMainPage()
	{
		Game.ToLoginPage();
		string id = Game.Register("Returner");
		Game.LogIn();
		// Marking the first draw done changes where the next login leads.
		Server.Edit(id, account => account.FirstDraw = "1");
		string dataPath = Game.DataPath;
		string curve = Path.Combine(dataPath, "txt", "value_exp");
		// Gives the exp curve file an old timestamp, so any rewrite during the next login would
		// show.
		File.SetLastWriteTimeUtc(curve, new System.DateTime(2000, 1, 1));

		// Reusing the same data path keeps the files from the first login.
		Game.ToLoginPage(dataPath);
		// The shorter answer "2;" leads to the main page.
		Assert.Equal("2;", Game.LogIn());
		// The timestamp is unchanged, so the data was not downloaded again.
		Assert.Equal(2000, File.GetLastWriteTimeUtc(curve).Year);
	}
}
