/*
 * Drives the login screen's account-transfer page through scripted commands, checking both a
 * successful transfer and the alerts for bad input. Submit fills the ID and transfer-code fields
 * and calls the submit handler. Each test goes to the login page and opens the transfer page
 * before submitting. The success test registers an account, reads its ID and code from the
 * server's account list, confirms, and then checks that the stored ID and key match that account.
 */
using System.IO;
using System.Linq;
using Xunit;

public class TransferTests
{
	const string IdInput = "InheritancePanel/FadeUsePanel/TransferCode/ID/Input";
	const string CodeInput = "InheritancePanel/FadeUsePanel/TransferCode/PW/Input";

	static void Submit(string id, string code)
	{
		// The final "frames 1" lets one frame run after the handler before the caller reads any
		// panel label.
		Game.Run("type " + IdInput + " " + id, "type " + CodeInput + " " + code, "call LoginUseButtonAction.InheritanceSubmitButtonOnClick", "frames 1");
	}

	[Fact]
	public void AnAccountMovesToANewDeviceWithItsIdAndTransferCode()
	{
		Game.ToLoginPage();
		string id = Game.Register("Mover");
		// Single throws unless exactly one server account has the registered ID.
		GameServer.Account account = Server.Accounts().Single(a => a.ID == id);

		Game.ToLoginPage();
		Game.Run("call LoginUseButtonAction.InheritanceButtonOnClick", "frames 1");
		Assert.Equal(LoginUseMainFlow.INHERITANCE_PAGE, Game.Pages.pageState);
		Submit(account.ID, account.TransferCode);
		Assert.Equal(LanguageSetting.getString("login_inheritance_ask_confirm_text"), Game.Text("ConfirmPanel/Button/Label"));
		Game.Run("tap ConfirmPanel/ConfirmButton");
		Game.Until(() => Game.Pages.pageState == LoginUseMainFlow.INTRO_PAGE);
		Assert.Equal(LanguageSetting.getString("login_inheritance_success"), Game.Text("AlertPanel/Button/Label"));
		// The ID is reloaded from external data first, so the asserts compare loaded values and
		// not stale ones.
		LoadExternalDataUtility.getID();
		Assert.Equal(account.ID, DataMaster.ID);
		Assert.Equal(account.KEY, DataMaster.KEY);
	}

	[Fact]
	public void EmptyWrongLengthAndRefusedInputShowTheirAlerts()
	{
		Game.ToLoginPage();
		Game.Run("call LoginUseButtonAction.InheritanceButtonOnClick", "frames 1");
		// A lone space counts as empty input and raises the null-input alert.
		Submit(" ", "abcde");
		Assert.Equal(LanguageSetting.getString("login_input_null"), Game.Text("AlertPanel/Button/Label"));
		Game.Run("tap AlertPanel/Button", "frames 1");
		// An eight-character ID is rejected locally with no confirm panel, while the
		// nine-character one below reaches confirmation.
		Submit("12345678", "abcde");
		Assert.Equal(LanguageSetting.getString("login_inheritance_input_incorrect_text"), Game.Text("AlertPanel/Button/Label"));
		Assert.False(Game.Pages.showConfirmPanel);
		Game.Run("tap AlertPanel/Button", "frames 1");
		Submit("123456789", "abcde");
		Game.Run("tap ConfirmPanel/ConfirmButton");
		Game.Until(() => Game.Pages.showAlertPanel);
		// The server's refusal text is shown as is, and no data file is written.
		Assert.Equal("ID or transfer code is wrong", Game.Text("AlertPanel/Button/Label"));
		Assert.False(File.Exists(Path.Combine(Game.DataPath, "data")));
	}
}
