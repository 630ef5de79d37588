// The game server and download server stand-in, written for this project (the real server is not rebuilt).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	/// <summary>
	/// The mail, gift box and friend commands (sendmailtext, maildelete, giftbox, giftget, friendlist, friendrequest,
	/// friendaccept, frienddelete) over the accounts' Mails, Gifts and Friends. A friendship or a request is a pair of
	/// records, one in each account.
	/// </summary>
	public class Social
	{
		readonly Store store;
		readonly Masters masters;
		readonly Main main;
		const int MailDays = 30, Suggestions = 5;

		public Social(Store store, Masters masters, Main main)
		{
			this.store = store;
			this.masters = masters;
			this.main = main;
		}

		// ---- mail ----

		/// <summary>
		/// "sendmailtext;&lt;ID&gt;;&lt;KEY&gt;;&lt;receiver ID&gt;;&lt;title&gt;;&lt;content&gt;". Refused for an unknown receiver, oneself, a blank title or content, '[' or ']'.
		/// </summary>
		public string SendMail(string[] f)
		{
			Account a = main.Auth(f);
			if (a == null) return Main.LoginAgain;
			Account to = f.Length > 3 ? store.Find(f[3]) : null;
			if (to == null) return Main.Alert("No player has this ID");
			if (to == a) return Main.Alert("You can't send mail to yourself");
			string title = f.Length > 4 ? f[4].Trim() : "";
			string content = f.Length > 5 ? f[5].Trim() : "";
			if (title.Length == 0) return Main.Alert("Please enter a title");
			if (content.Length == 0) return Main.Alert("Please enter a message");
			if ((title + content).IndexOfAny(new[] { '[', ']' }) >= 0) return Main.Alert("A mail can't hold [ or ]");
			long now = Main.Now();
			to.Mails.Add(new Mail {
				Id = store.NewUuid(), From = a.ID, FromName = a.Name, Title = title, Content = content,
				Created = now, Expires = now + MailDays * Store.Day
			});
			store.Save();
			return "[data][/data][success]Mail sent[/success]";
		}

		/// <summary>"maildelete;&lt;ID&gt;;&lt;KEY&gt;" + mail[] values: the single value "all" or mail ids (unknown ids ignored).</summary>
		public string DeleteMail(string[] f)
		{
			Account a = main.Auth(f);
			if (a == null) return Main.LoginAgain;
			List<string> ids = f.Skip(3).ToList();
			if (ids.Count == 1 && ids[0] == "all") a.Mails.Clear();
			else a.Mails.RemoveAll(m => ids.Contains(m.Id));
			store.Save();
			return "[data][/data][success]Mail deleted[/success]";
		}

		// ---- gifts ----

		/// <summary>"giftbox;&lt;ID&gt;;&lt;KEY&gt;": the gift list.</summary>
		public string GiftBox(string[] f)
		{
			Account a = main.Auth(f);
			if (a == null) return Main.LoginAgain;
			return "[data]" + GiftList(a) + "[/data]";
		}

		/// <summary>
		/// "giftget;&lt;ID&gt;;&lt;KEY&gt;" + gift[] values: gift ids, or the single value All0 (every gift without expiry) or
		/// All1 (every gift with one). Each unexpired gift named is given and removed; others are ignored. basic, gift_list.
		/// </summary>
		public string GiftGet(string[] f)
		{
			Account a = main.Auth(f);
			if (a == null) return Main.LoginAgain;
			long now = Main.Now();
			List<string> ids = f.Skip(3).ToList();
			List<Gift> taken;
			if (ids.Count == 1 && (ids[0] == "All0" || ids[0] == "All1"))
				taken = a.Gifts.FindAll(g => Unexpired(g, now) && (g.Expires == 0) == (ids[0] == "All0"));
			else
				taken = a.Gifts.FindAll(g => Unexpired(g, now) && ids.Contains(g.Id));
			foreach (Gift g in taken) {
				if (g.Kind == "silver") a.MoneySilver += g.Value;
				else if (g.Kind == "gold") a.MoneyGold += g.Value;
				else if (g.Kind.StartsWith("item:", StringComparison.Ordinal)) a.Give(g.Kind.Substring(5), g.Value);
				a.Gifts.Remove(g);
			}
			string reply = "[data][basic]" + main.PlayerBlock(a) + "[/basic]" + GiftList(a) + "[/data]";
			store.Save();
			return reply;
		}

		static bool Unexpired(Gift g, long now) { return g.Expires == 0 || g.Expires > now; }

		/// <summary>
		/// [gift_list]: the unexpired gifts, [gift]id; title; kind; value; created; expires or 0; desc; image[/gift] joined
		/// by REC. The client puts expires 0 on tab 0, the others on tab 1.
		/// </summary>
		string GiftList(Account a)
		{
			long now = Main.Now();
			return "[gift_list]" + string.Join(Main.REC, a.Gifts.Where(g => Unexpired(g, now)).Select(g => "[gift]" + Main.F(g.Id, g.Title, g.Kind, g.Value,
				Main.Date(g.Created), g.Expires == 0 ? "0" : Main.Date(g.Expires), g.Desc, g.Img) + "[/gift]")) + "[/gift_list]";
		}

		// ---- friends ----

		/// <summary>
		/// "friendlist;&lt;ID&gt;;&lt;KEY&gt;": fdlists, the friend records by status 0, 1, 2: record id; ID; name; exp; battle
		/// power; last login; status; icon; title. randomlist: up to 5 other accounts with no record with the player, the
		/// last logged in first: ID; name; exp; battle power; last login; icon; title.
		/// </summary>
		public string FriendList(string[] f)
		{
			Account a = main.Auth(f);
			if (a == null) return Main.LoginAgain;
			var friends = a.Friends.OrderBy(x => x.Status, StringComparer.Ordinal).Select(x => new { x, o = store.Find(x.Other) }).Where(r => r.o != null)
				.Select(r => "[fdlist]" + Main.F(r.x.Id, r.o.ID, r.o.Name, r.o.Exp, main.BattlePower(r.o), Main.Date(r.o.LastLogin), r.x.Status,
					Main.Icon(r.o), r.o.AchieveName) + "[/fdlist]");
			var others = store.State.Accounts.Where(o => o != a && !a.Friends.Exists(x => x.Other == o.ID))
				.OrderByDescending(o => o.LastLogin).ThenBy(o => o.ID, StringComparer.Ordinal).Take(Suggestions)
				.Select(o => "[rfdlist]" + Main.F(o.ID, o.Name, o.Exp, main.BattlePower(o), Main.Date(o.LastLogin), Main.Icon(o), o.AchieveName) + "[/rfdlist]");
			return "[data][fdlists]" + string.Join(Main.REC, friends) + "[/fdlists][randomlist]" + string.Join(Main.REC, others) + "[/randomlist][/data]";
		}

		/// <summary>
		/// "friendrequest;&lt;ID&gt;;&lt;KEY&gt;;&lt;target ID&gt;": a request, status 2 for the player and 0 for the target.
		/// Refused for an unknown ID, oneself, a friend or a request either way, either side at the friend limit.
		/// </summary>
		public string FriendRequest(string[] f)
		{
			Account a = main.Auth(f);
			if (a == null) return Main.LoginAgain;
			Account to = f.Length > 3 ? store.Find(f[3]) : null;
			if (to == null) return Main.Alert("No player has this ID");
			if (to == a) return Main.Alert("You can't add yourself");
			Friend known = a.Friends.Find(x => x.Other == to.ID);
			if (known != null && known.Status == "1") return Main.Alert("You are already friends");
			if (known != null && known.Status == "2") return Main.Alert("Your request is already waiting for this player");
			if (known != null) return Main.Alert("This player already sent you a request");
			if (a.Friends.Count >= Main.FriendLimit) return Main.Alert("Your friend list is full");
			if (to.Friends.Count >= Main.FriendLimit) return Main.Alert("This player's friend list is full");
			a.Friends.Add(new Friend { Id = store.NewUuid(), Other = to.ID, Status = "2" });
			to.Friends.Add(new Friend { Id = store.NewUuid(), Other = a.ID, Status = "0" });
			store.Save();
			return "[data][/data][success]Request sent[/success]";
		}

		/// <summary>"friendaccept;&lt;ID&gt;;&lt;KEY&gt;;&lt;requester ID&gt;": a request waiting for the player; both records become friends.</summary>
		public string FriendAccept(string[] f)
		{
			Account a = main.Auth(f);
			if (a == null) return Main.LoginAgain;
			Friend mine = f.Length > 3 ? a.Friends.Find(x => x.Other == f[3] && x.Status == "0") : null;
			if (mine == null) return Main.Alert("No request from this player");
			mine.Status = "1";
			Account other = store.Find(mine.Other);
			Friend theirs = other == null ? null : other.Friends.Find(x => x.Other == a.ID);
			if (theirs != null) theirs.Status = "1";
			store.Save();
			return "[data][/data][success]Friend added[/success]";
		}

		/// <summary>
		/// "frienddelete;&lt;ID&gt;;&lt;KEY&gt;;&lt;record id&gt;": the player's record and the other account's record for the
		/// player are removed (a friend, a request withdrawn or rejected).
		/// </summary>
		public string FriendDelete(string[] f)
		{
			Account a = main.Auth(f);
			if (a == null) return Main.LoginAgain;
			Friend mine = f.Length > 3 ? a.Friends.Find(x => x.Id == f[3]) : null;
			if (mine == null) return Main.Alert("No such friend");
			a.Friends.Remove(mine);
			Account other = store.Find(mine.Other);
			if (other != null) other.Friends.RemoveAll(x => x.Other == a.ID);
			store.Save();
			return "[data][/data][success]Friend removed[/success]";
		}
	}
}
