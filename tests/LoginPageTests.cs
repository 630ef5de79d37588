/*
 * Starts the login level from scratch and checks that it stays on page 0 while fading in, then
 * reaches the intro page with the login button showing and the accept panel hidden. It also checks
 * that the accept and register panels take their labels from the language strings.
 */
using UnityEngine;
using Xunit;

public class LoginPageTests
{
	[Fact]
	public void TheLoginLevelFadesInAndShowsTheIntroPageWithItsTexts()
	{
		Play.Start();
		// The fade-in is still running after 300 frames.
		Host.Frames(300);
		PageHandleMaster phm = GameObject.Find("GameFlowControl").GetComponent<PageHandleMaster>();
		Assert.Equal(0, phm.pageState);
		Host.Frames(60);
		Assert.Equal(LoginUseMainFlow.INTRO_PAGE, phm.pageState);
		// "show" returns the on-screen hierarchy as indented text; a child is listed two spaces in
		// under its parent.
		string screen = Play.Command("show");
		Assert.Contains("LoginPanel\n  LoginButton", screen);
		Assert.DoesNotContain("AcceptPanel", screen);
		LoginUseMainFlow flow = GameObject.Find("GameFlowControl").GetComponent<LoginUseMainFlow>();
		Assert.Equal(LanguageSetting.getString("login_accept_agree"), flow.AcceptPanel.transform.Find("AcceptButton/Label").GetComponent<UILabel>().text);
		Assert.Equal(LanguageSetting.getString("login_reg_ladel"), flow.InputPanel.transform.Find("Label").GetComponent<UILabel>().text);
		// Makes sure the key resolves to text, so the label comparison above is not a match of two
		// empty strings.
		Assert.NotEqual(string.Empty, LanguageSetting.getString("login_reg_ladel"));
	}
}
