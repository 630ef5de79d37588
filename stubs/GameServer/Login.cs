// The game server and download server stand-in, written for this project (the real server is not rebuilt).
using System;

namespace GameServer
{
	/// <summary>The login scene's commands: register, transfer, logincheck. Each takes the request's fields and returns the plain reply.</summary>
	public class Login
	{
		readonly Store store;
		readonly Download download;
		readonly Func<string> ownUrl;

		public Login(Store store, Download download, Func<string> ownUrl)
		{
			this.store = store;
			this.download = download;
			this.ownUrl = ownUrl;
		}

		/// <summary>The client version this server serves; logincheck refuses any other.</summary>
		const string AppVersion = "1.0.6";

		/// <summary>The client saves this reply whole as its account file.</summary>
		static string AccountFile(Account a) { return "[data][rg]" + a.ID + ";" + a.KEY + "[/rg][se]1;1;1;1[/se][/data]"; }

		/// <summary>"register;&lt;name&gt;;&lt;2|1&gt;;&lt;uuid|-1&gt;"; the name is what lies between the first and the last two fields.</summary>
		public string Register(string[] f)
		{
			if (f.Length < 4) return Main.Alert("Bad register request");
			string name = string.Join(";", f, 1, f.Length - 3).Trim();
			if (name.Length == 0) return Main.Alert("Please enter a name");
			// The name goes back in ';'-separated replies and lists (logincheck, login's userinfo and rivals), so it
			// cannot hold ';', tag brackets or the braces of the record separators.
			if (name.IndexOfAny(new[] { ';', '[', ']', '{', '}' }) >= 0) return Main.Alert("The name may not contain ; [ ] { or }");
			return AccountFile(store.Create(name, f[f.Length - 1]));
		}

		/// <summary>"transfer;&lt;id&gt;;&lt;code&gt;": the account's own file again, with the same KEY.</summary>
		public string Transfer(string[] f)
		{
			Account a = f.Length >= 3 ? store.Find(f[1]) : null;
			if (a == null || a.TransferCode != f[2]) return Main.Alert("ID or transfer code is wrong");
			return AccountFile(a);
		}

		/// <summary>"logincheck;&lt;2|1&gt;;&lt;uuid&gt;;&lt;ID|-1&gt;;&lt;KEY|-1&gt;;&lt;version&gt;".</summary>
		public string LoginCheck(string[] f)
		{
			if (f.Length < 6 || f[5] != AppVersion) return "[data][/data][error]This version of the game is out of date[/error]";
			Account a = store.Find(f[3]);
			if (a == null || a.KEY != f[4]) return "[data]fail[/data]";
			string url = ownUrl();
			return "[data]" + string.Join(";", download.Version(), a.Name, a.FirstDraw, a.ID, a.KEY, url, url) + "[/data]";
		}
	}
}
