// The game server and download server stand-in, written for this project (the real server is not rebuilt).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	/// <summary>
	/// The caravan commands (merchant, merchantteam, merchantstart, merchantcancel, merchantconfirm) over the account's 4
	/// CaravanTeams and data/merchants.txt. Whether a trip comes back is decided when it starts.
	/// </summary>
	public class Merchants
	{
		readonly Store store;
		readonly Masters masters;
		readonly Main main;
		readonly Random random = new Random();
		public const int Teams = 4;
		const string NoDate = "0000-00-00 00:00:00", Stone = "00050";

		public Merchants(Store store, Masters masters, Main main)
		{
			this.store = store;
			this.masters = masters;
			this.main = main;
		}

		/// <summary>The account's 4 caravan slots, the missing ones added free.</summary>
		static List<CaravanTeam> Slots(Account a)
		{
			while (a.CaravanTeams.Count < Teams) a.CaravanTeams.Add(new CaravanTeam());
			return a.CaravanTeams;
		}

		/// <summary>The name of the item the merchant brings back, shown as it is; "-" for none.</summary>
		string ItemName(Merchant m) { return m.Item == "0" ? "-" : masters.Item(m.Item).Name; }

		/// <summary>FREE, START while on the road, then SUCCESS or FAIL.</summary>
		static string Status(CaravanTeam t, long now)
		{
			return t.Merchant == "0" ? "FREE" : now < t.End ? "START" : t.Success ? "SUCCESS" : "FAIL";
		}

		/// <summary>
		/// The caravan block every merchant command sends: [merchanting]team name; merchant; destination; trip seconds;
		/// seconds left; item name; level needed; success %; start; end; status; guard pet[/merchanting] for each slot, then
		/// [merchant]uuid; destination; seconds; item name; level needed; success %; silver; stones[/merchant] for each merchant.
		/// </summary>
		public string Block(Account a)
		{
			long now = Main.Now();
			var teams = Slots(a).Select((t, i) => {
				Merchant m = t.Merchant == "0" ? null : masters.Merchant(t.Merchant);
				string name = "Caravan " + (i + 1);
				if (m == null) return "[merchanting]" + Main.F(name, 0, "-", 0, 0, 0, 0, 0, NoDate, NoDate, "FREE", 0) + "[/merchanting]";
				return "[merchanting]" + Main.F(name, m.Uuid, m.Destination, m.Seconds, Math.Max(0, t.End - now), ItemName(m), m.Level, m.Rate,
					Main.Date(t.Start), Main.Date(t.End), Status(t, now), t.Guard) + "[/merchanting]";
			});
			return "[merchanting_team]" + string.Join(Main.REC, teams) + "[/merchanting_team][merchants]"
				+ string.Join(Main.REC, masters.Merchants.Select(m => "[merchant]"
					+ Main.F(m.Uuid, m.Destination, m.Seconds, ItemName(m), m.Level, m.Rate, m.Silver, m.Stones) + "[/merchant]")) + "[/merchants]";
		}

		/// <summary>"merchant;&lt;ID&gt;;&lt;KEY&gt;" and "merchantteam;&lt;ID&gt;;&lt;KEY&gt;": the caravans.</summary>
		public string List(string[] f)
		{
			Account a = main.Auth(f);
			if (a == null) return Main.LoginAgain;
			return "[data]" + Block(a) + "[/data]";
		}

		/// <summary>The slot of the team number (1-4) in the field, or null.</summary>
		static CaravanTeam Slot(Account a, string[] f, int field)
		{
			int n;
			return f.Length > field && int.TryParse(f[field], out n) && n >= 1 && n <= Teams ? Slots(a)[n - 1] : null;
		}

		/// <summary>
		/// "merchantstart;&lt;ID&gt;;&lt;KEY&gt;;&lt;merchant uuid&gt;;&lt;team 1-4&gt;;&lt;guard pet uuid or 0&gt;": the merchant
		/// sets off with the team. Refused for an unknown merchant or team, a team on the road, a merchant already on the
		/// road or a guard not the account's.
		/// </summary>
		public string Start(string[] f)
		{
			Account a = main.Auth(f);
			if (a == null) return Main.LoginAgain;
			Merchant m = f.Length > 5 ? masters.Merchant(f[3]) : null;
			if (m == null) return Main.Alert("No such merchant");
			CaravanTeam t = Slot(a, f, 4);
			if (t == null) return Main.Alert("No such caravan");
			if (t.Merchant != "0") return Main.Alert("This caravan is not free");
			if (Slots(a).Exists(x => x.Merchant == m.Uuid)) return Main.Alert("This merchant is already on the road");
			if (f[5] != "0" && a.Pet(f[5]) == null) return Main.Alert("No such pet");
			long now = Main.Now();
			t.Merchant = m.Uuid;
			t.Guard = f[5];
			t.Start = now;
			t.End = now + m.Seconds;
			t.Success = random.Next(100) < m.Rate;
			store.Save();
			return "[data]" + Block(a) + "[/data]";
		}

		/// <summary>"merchantcancel;&lt;ID&gt;;&lt;KEY&gt;;&lt;team 1-4&gt;": a caravan on the road is called back, nothing paid.</summary>
		public string Cancel(string[] f)
		{
			Account a = main.Auth(f);
			if (a == null) return Main.LoginAgain;
			CaravanTeam t = Slot(a, f, 3);
			if (t == null) return Main.Alert("No such caravan");
			if (Status(t, Main.Now()) != "START") return Main.Alert("This caravan is not on the road");
			Free(t);
			store.Save();
			return "[data]" + Block(a) + "[/data]";
		}

		/// <summary>
		/// "merchantconfirm;&lt;ID&gt;;&lt;KEY&gt;;&lt;team 1-4&gt;": a caravan back is collected and freed; a successful trip pays
		/// its silver, Evolve Stones and item and counts in Caravans. count_notification, success_text, the caravans.
		/// </summary>
		public string Confirm(string[] f)
		{
			Account a = main.Auth(f);
			if (a == null) return Main.LoginAgain;
			CaravanTeam t = Slot(a, f, 3);
			if (t == null) return Main.Alert("No such caravan");
			string status = Status(t, Main.Now());
			if (status != "SUCCESS" && status != "FAIL") return Main.Alert("This caravan is not back yet");
			Merchant m = masters.Merchant(t.Merchant);
			string text = "The caravan was lost";
			if (status == "SUCCESS" && m != null) {
				var got = new List<string> { "+" + m.Silver + " silver" };
				a.MoneySilver += m.Silver;
				if (m.Stones > 0) {
					a.Give(Stone, m.Stones);
					got.Add("+" + m.Stones + " " + masters.Item(Stone).Name + (m.Stones > 1 ? "s" : ""));
				}
				if (m.Item != "0") {
					a.Give(m.Item, 1);
					got.Add("+1 " + masters.Item(m.Item).Name);
				}
				a.Caravans++;
				text = "Caravan back: " + string.Join(", ", got);
			}
			Free(t);
			store.Save();
			return "[data][count_notification]" + Main.Counts(a) + "[/count_notification][basic]" + main.PlayerBlock(a) + "[/basic]"
				+ "[success_text]" + text + "[/success_text]" + Block(a) + "[/data]";
		}

		static void Free(CaravanTeam t)
		{
			t.Merchant = t.Guard = "0";
			t.Start = t.End = 0;
			t.Success = false;
		}
	}
}
