/*
 * Tests of mail, the gift box and friends. Each test seeds this account or another one on the
 * server and checks both the page's labels and the server's saved copy. Mail rows are located by
 * their header text; MailFrom adds a mail directly to an account object, and Badge reads the
 * unread count from the main page's mail button. Game.Answered runs a command and returns the
 * alert text it raises, which is how refusals and confirmations are checked. The first test
 * restarts the game on the same data path to show that read marks and settings persist.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SocialTests
{
	const string Mails = "MailPanel/Scroll View/Grid";
	const string Gifts = "GiftBoxPanel/Scroll View/Grid";
	const string Friends = "FriendPanel/Scroll View/Grid";

	/// <summary>A mail the other player sent to this one, as the server keeps it.</summary>
	static void MailFrom(GameServer.Account to, GameServer.Account from, string title)
	{
		long now = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		to.Mails.Add(new GameServer.Mail { Id = title, From = from.ID, FromName = from.Name, Title = title, Content = "Hello there", Created = now, Expires = now + 86400 });
	}

	[Fact]
	public void TheInboxMarksNewMailAndOpeningOneReadsItAndRemembersIt()
	{
		GameServer.Account friend = Server.Create("Penpal");
		// Both mails are seeded before login, and page 4 is the inbox reached through the mail
		// button.
		Game.ToPage("Reader", a => { MailFrom(a, friend, "Greetings"); MailFrom(a, friend, "Old news"); }, "BaseUpMailBtnClick", 4);
		Game.Run("frames 5");
		string greeting = Game.Rows(Mails).Single(r => Game.Text(Mails + "/" + r + "/DisplayHeader") == "Greetings");
		// An unread row has its new-mail UISprite enabled.
		Assert.True(Play.Find(Mails + "/" + greeting + "/MainStatusNewSprite").GetComponent<UISprite>().enabled);
		Game.Run("call MainPageUseButtonAction.MailRecordBtnClick " + Mails + "/" + greeting, "frames 2");
		Assert.Equal(6, Game.Pages.pageState);
		Assert.Equal("Greetings", Game.Text("MailReadPanel/TitleLabel"));
		// The read mail's Id, which here is its title, is recorded on the device; the restart
		// below relies on that record.
		Assert.Contains("Greetings", LoadExternalDataUtility.getReadMailRecordId());
		Game.Run("call MainPageUseButtonAction.MailReadBackBtnClick", "frames 2");
		Assert.Equal(4, Game.Pages.pageState);
		Assert.False(Play.Find(Mails + "/" + greeting + "/MainStatusNewSprite").GetComponent<UISprite>().enabled);
		// The inbox holds the server's Welcome mail plus the two seeded ones, so reading one
		// leaves 2 unread on the badge.
		Assert.Equal("2", Badge());

		// Another mail read, then deleted; a sound toggle saves the settings; on the next launch the
		// badge counts the one unread mail and the greeting is still read.
		string old = Game.Rows(Mails).Single(r => Game.Text(Mails + "/" + r + "/DisplayHeader") == "Old news");
		Game.Run("call MainPageUseButtonAction.MailRecordBtnClick " + Mails + "/" + old, "frames 2", "call MainPageUseButtonAction.MailReadBackBtnClick", "frames 2");
		Assert.Equal("1", Badge());
		// Old news is already read, so deleting it leaves the badge at 1, which is Welcome alone.
		Game.Run("call MainPageUseButtonAction.MailRecordDelBtnClick " + Mails + "/" + old);
		Game.Until(() => Game.Pages.checkNoSituation());
		Game.Run("call MainPageUseButtonAction.BaseSystemBtnClick");
		Game.Until(() => Game.Pages.pageState == 2 && Game.Pages.checkNoSituation());
		// Row 3 of the system menu is a sound toggle. Choosing it saves the settings to the data
		// path before the restart.
		Game.Run("frames 5", "call MainPageUseButtonAction.SystemRecordBtnClick SystemPanel/Scroll View/Grid/" + Game.Rows("SystemPanel/Scroll View/Grid")[3], "frames 2");
		// Passing Game.DataPath relaunches on the same saved data, so the read-mail record and
		// settings are loaded again.
		Game.ToLoginPage(Game.DataPath);
		Game.Run("call LoginUseButtonAction.LoginButtonOnClick");
		Game.Until(() => Application.loadedLevel == 2 && Game.Pages.pageState == 1);
		// After the relaunch only Welcome is unread, so the badge still reads 1.
		Assert.Equal("1", Badge());
		Game.Run("call MainPageUsePopUpGiftMessageShow.finish", "frames 1", "call MainPageUseButtonAction.BaseUpMailBtnClick");
		Game.Until(() => Game.Pages.pageState == 4 && Game.Pages.checkNoSituation());
		Game.Run("frames 5");
		greeting = Game.Rows(Mails).Single(r => Game.Text(Mails + "/" + r + "/DisplayHeader") == "Greetings");
		// The greeting's new-mail sprite stays off because its read mark came from the saved
		// record.
		Assert.False(Play.Find(Mails + "/" + greeting + "/MainStatusNewSprite").GetComponent<UISprite>().enabled);
	}

	/// <summary>The new-mail count on the main page's mail button.</summary>
	static string Badge()
	{
		// Reads the label under the button's NewSprite child, so the text is the count as a
		// string.
		return Game.Flow.mpumls.MailBtn.transform.Find("NewSprite/Label").GetComponent<UILabel>().text;
	}

	[Fact]
	public void AWrittenMailReachesTheOtherPlayerAndAnEmptyOneIsRefused()
	{
		GameServer.Account other = Server.Create("Addressee");
		GameServer.Account me = Game.ToPage("Writer", null, "BaseUpMailBtnClick", 4);
		Game.Run("call MainPageUseButtonAction.MailPanelTagWriteMailBtnClick", "frames 2");
		// Page 5 is the write form.
		Assert.Equal(5, Game.Pages.pageState);
		Game.Run("type MailWritePanel/SenderInput " + other.ID, "type MailWritePanel/TitleInput Hi");
		// With a receiver and a title but no content, sending is refused with the empty-field
		// text.
		Assert.Equal(LanguageSetting.getString("mail_write_reply_send_check_is_null"), Game.Answered("call MainPageUseButtonAction.MailWriteSendBtnClick"));
		Game.Run("type MailWritePanel/TitleInput Hi; you", "type MailWritePanel/ContentInput See you soon");
		// The typed title "Hi; you" is expected back as "Hi, you" in the saved mail.
		Assert.Equal("Mail sent", Game.Answered("call MainPageUseButtonAction.MailWriteSendBtnClick"));
		GameServer.Mail mail = Server.Saved(other.ID).Mails.Single(m => m.From == me.ID);
		Assert.Equal(new[] { "Hi, you", "See you soon" }, new[] { mail.Title, mail.Content });

		// Back goes back to the inbox and leaves a filled form unsent.
		Game.Run("call MainPageUseButtonAction.MailPanelTagWriteMailBtnClick", "frames 2", "type MailWritePanel/SenderInput " + other.ID,
			"type MailWritePanel/TitleInput Again", "type MailWritePanel/ContentInput Not sent", "call MainPageUseButtonAction.MailWriteBackBtnClick", "frames 5");
		Assert.Equal(4, Game.Pages.pageState);
		// Still exactly one mail from this player: the form abandoned with Back was never sent.
		Assert.Single(Server.Saved(other.ID).Mails, m => m.From == me.ID);
	}

	[Fact]
	public void OneMailOrAllAfterAConfirmAreDeleted()
	{
		GameServer.Account friend = Server.Create("Spammer");
		GameServer.Account me = Game.ToPage("Tidy", a => { MailFrom(a, friend, "First"); MailFrom(a, friend, "Second"); }, "BaseUpMailBtnClick", 4);
		Game.Run("frames 5");
		string first = Game.Rows(Mails).Single(r => Game.Text(Mails + "/" + r + "/DisplayHeader") == "First");
		Game.Run("call MainPageUseButtonAction.MailRecordDelBtnClick " + Mails + "/" + first);
		Game.Until(() => Game.Pages.checkNoSituation());
		// OrderByDescending on t == "Welcome" puts the server's Welcome mail first, so the check
		// does not depend on stored order.
		Assert.Equal(new[] { "Welcome", "Second" }, Server.Saved(me.ID).Mails.Select(m => m.Title).OrderByDescending(t => t == "Welcome"));
		// Deleting all asks first; one frame is enough for the confirm panel to show.
		Game.Run("call MainPageUseButtonAction.MailRecordDelAllBtnClick", "frames 1");
		Assert.Equal(LanguageSetting.getString("mail_del_all_confirm_ask_confirm"), Game.Text("ConfirmPanel/Button/Label"));
		Game.Run("tap ConfirmPanel/ConfirmButton");
		// The wait ends only once the server's list is empty and no panel is open.
		Game.Until(() => Server.Saved(me.ID).Mails.Count == 0 && Game.Pages.checkNoSituation());
	}

	[Fact]
	public void TheGiftBoxGivesOneGiftOrAllOfATabAfterAConfirm()
	{
		GameServer.Account me = Game.ToPage("Lucky", null, "BaseUpGiftBoxBtnClick", 9);
		Game.Run("frames 5");
		// The first tab starts with a single gift.
		Assert.Equal("Starter silver", Game.Text(Gifts + "/" + Game.Rows(Gifts).Single() + "/DisplayTitleLabel"));
		// The tab left empty says so.
		Assert.Equal(LanguageSetting.getString("giftbox_retrieve_no_record"), Game.Answered("call MainPageUseButtonAction.GiftBoxTakeOneClick " + Gifts + "/" + Game.Rows(Gifts).Single()));
		// That gift was worth 500 silver. One gift, the one on the other tab, stays saved.
		Assert.Equal(me.MoneySilver + 500, Server.Saved(me.ID).MoneySilver);
		Assert.Single(Server.Saved(me.ID).Gifts);

		Game.Run("call MainPageUseButtonAction.GiftBoxLimitListClick", "frames 5");
		// The limited tab holds the gold gift.
		Assert.Equal("Weekend gold", Game.Text(Gifts + "/" + Game.Rows(Gifts).Single() + "/DisplayTitleLabel"));
		Game.Run("call MainPageUseButtonAction.GiftBoxTakeAllClick", "frames 1");
		Assert.Equal(LanguageSetting.getString("giftbox_del_all_confirm_ask_confirm"), Game.Text("ConfirmPanel/Button/Label"));
		Game.Answered("tap ConfirmPanel/ConfirmButton");
		Assert.Empty(Server.Saved(me.ID).Gifts);
		// Taking all adds the weekend gift's 10 gold and leaves no gifts on the server.
		Assert.Equal(me.MoneyGold + 10, Server.Saved(me.ID).MoneyGold);
	}

	[Fact]
	public void AFriendRequestGoesToTheOtherPlayerAndUnknownOrOwnIdsAreRefused()
	{
		GameServer.Account other = Server.Create("Stranger");
		GameServer.Account me = Game.ToMainPage("Social");
		Game.Run("call MainPageUsePopUpGiftMessageShow.finish", "frames 1", "call MainPageUseButtonAction.MainFunctionFriendBtnClick");
		// With no friends yet, the page says so.
		Game.Until(() => Game.Pages.pageState == 10 && Game.Pages.showAlertPanel);
		Assert.Equal(LanguageSetting.getString("friend_retrieve_no_record"), Game.Text("AlertPanel/Button/Label"));
		Game.Run("tap AlertPanel/Button", "frames 2");
		// 100000000 is an ID that no seeded account has.
		Game.Run("type FriendPanel/Input 100000000");
		Assert.Equal("No player has this ID", Game.Answered("call MainPageUseButtonAction.FriendPanelSearchFdBtnClick"));
		Game.Run("type FriendPanel/Input " + me.ID);
		Assert.Equal("You can't add yourself", Game.Answered("call MainPageUseButtonAction.FriendPanelSearchFdBtnClick"));
		Game.Run("type FriendPanel/Input " + other.ID);
		Assert.Equal("Request sent", Game.Answered("call MainPageUseButtonAction.FriendPanelSearchFdBtnClick"));
		// A pending request is saved as "0" on the receiver and "2" on the sender. Accepting it,
		// as in the next test, turns both to "1".
		Assert.Equal("0", Server.Saved(other.ID).Friends.Single(f => f.Other == me.ID).Status);
		Assert.Equal("2", Server.Saved(me.ID).Friends.Single(f => f.Other == other.ID).Status);
	}

	[Fact]
	public void AcceptingARequestMakesBothFriendsAndRemovingAFriendDropsIt()
	{
		GameServer.Account other = Server.Create("Asker");
		string meId = null;
		GameServer.Account me = Game.ToMainPage("Popular", a =>
		{
			// The account's ID is captured while it is seeded, so the other side's mirrored
			// request can point back to it.
			meId = a.ID;
			// r1 with status "0" and r2 with status "2" recreate the state a sent request leaves,
			// as the previous test shows.
			a.Friends.Add(new GameServer.Friend { Id = "r1", Other = other.ID, Status = "0" });
		});
		Server.Edit(other.ID, a => a.Friends.Add(new GameServer.Friend { Id = "r2", Other = meId, Status = "2" }));
		Game.Run("call MainPageUsePopUpGiftMessageShow.finish", "frames 1", "call MainPageUseButtonAction.MainFunctionFriendBtnClick");
		Game.Until(() => Game.Pages.pageState == 10 && Game.Pages.checkNoSituation());
		Game.Run("frames 5");
		Assert.Equal("Asker", Game.Text(Friends + "/" + Game.Rows(Friends).Single() + "/DisplayTitleLabel"));
		// The " (1)" suffix counts the one waiting request.
		Assert.EndsWith(" (1)", Game.Text("FriendPanel/BottomSprite/QuanLabel"));
		Game.Run("call MainPageUseButtonAction.FriendRecordAcceptBtnClick " + Friends + "/" + Game.Rows(Friends).Single());
		// The wait polls the server until acceptance sets this side to "1"; the other side is
		// checked next.
		Game.Until(() => Game.Pages.checkNoSituation() && Server.Saved(me.ID).Friends.Single().Status == "1");
		Assert.Equal("1", Server.Saved(other.ID).Friends.Single().Status);

		Game.Run("frames 5");
		// No request waits any more.
		Assert.DoesNotContain("(", Game.Text("FriendPanel/BottomSprite/QuanLabel"));
		Game.Run("call MainPageUseButtonAction.FriendRecordDelBtnClick " + Friends + "/" + Game.Rows(Friends).Single(), "frames 1");
		// The confirm text names the friend being removed.
		Assert.Contains("Asker", Game.Text("ConfirmPanel/Button/Label"));
		// The list left empty says so.
		Assert.Equal(LanguageSetting.getString("friend_retrieve_no_record"), Game.Answered("tap ConfirmPanel/ConfirmButton"));
		Assert.Empty(Server.Saved(me.ID).Friends);
		// Removing drops the link on both accounts.
		Assert.Empty(Server.Saved(other.ID).Friends);
	}
}
