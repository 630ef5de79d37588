// The game server and download server stand-in, written for this project (the real server is not rebuilt).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	/// <summary>
	/// The mission commands (stage, stagemap, battleskip) over data/chapters.txt and data/stages.txt and the account's
	/// progress. A stage is open when the one before it on its map is won at its first difficulty, a chapter when the
	/// one before it in its category has all its stages open and won so.
	/// </summary>
	public class Missions
	{
		readonly Store store;
		readonly Masters masters;
		readonly Main main;

		public Missions(Store store, Masters masters, Main main)
		{
			this.store = store;
			this.masters = masters;
			this.main = main;
		}

		/// <summary>"stage;&lt;ID&gt;;&lt;KEY&gt;": the open chapters of each category, all three tags.</summary>
		public string Stage(string[] f)
		{
			Account a = main.Auth(f);
			if (a == null) return Main.LoginAgain;
			string reply = "[data]";
			for (int c = 0; c < 3; c++)
				reply += "[category" + c + "]" + string.Join(";", Open(masters.Chapters.Where(ch => ch.Category == c), ch => Won(a, ch)).Select(ch => ch.Id)) + "[/category" + c + "]";
			return reply + "[/data]";
		}

		/// <summary>
		/// "stagemap;&lt;ID&gt;;&lt;KEY&gt;;&lt;chapter&gt;": ticket, map (name; stage count; background) and the open
		/// stages: info (x; y; name; preferred level; runs left today; description), drop (picture; name pairs) and
		/// d0..d2 (battle id; SP; BP; can raid; won).
		/// </summary>
		public string StageMap(string[] f)
		{
			Account a = main.Auth(f);
			if (a == null) return Main.LoginAgain;
			Chapter chapter = f.Length > 3 ? masters.Chapters.Find(ch => ch.Id == f[3]) : null;
			if (chapter == null) return Main.Alert("No such chapter");
			List<StageKind> stages = Stages(chapter);
			var open = Open(stages, s => Won(a, s)).Select(s => "[stage][info]" + Main.F(s.X, s.Y, s.Name, s.PreferLevel, RunsLeft(a, s), s.Desc) + "[/info]"
				+ (s.Drops.Count > 0 ? "[drop]" + string.Join(";", s.Drops.Select(d => "icon_item/" + d + ";" + masters.Item(d).Name)) + "[/drop]" : "")
				+ string.Concat(s.Difficulties.Select((d, i) => "[d" + i + "]" + Main.F(d.Id, d.Sp, d.Bp, Main.Flag(d.CanRaid), Main.Flag(a.Cleared.Contains(d.Id))) + "[/d" + i + "]"))
				+ "[/stage]");
			return "[data][ticket]" + a.Tickets + "[/ticket][map]" + Main.F(chapter.Name, stages.Count, chapter.Bg) + "[/map]"
				+ "[stages]" + string.Join(Main.REC, open) + "[/stages][/data]";
		}

		/// <summary>
		/// "battleskip;&lt;ID&gt;;&lt;KEY&gt;;&lt;battle id&gt;;&lt;EASY|NORMAL|HARD&gt;;&lt;count&gt;": a won difficulty that
		/// can be raided is run count times without a fight, for a ticket, a run of the day and its SP and BP each time;
		/// its exp, silver and one of each drop go to the account. basic, xp (exp before; gained), m (gold; silver;
		/// copper), de (stage; description), it (3_item_name_count_0 each).
		/// </summary>
		public string BattleSkip(string[] f)
		{
			Account a = main.Auth(f);
			if (a == null) return Main.LoginAgain;
			int count = 0;
			StageKind stage = f.Length > 5 && int.TryParse(f[5], out count) ? masters.Stages.Find(s => s.Difficulties.Exists(d => d.Id == f[3])) : null;
			if (stage == null || count < 1) return Main.Alert("No such stage");
			Difficulty diff = stage.Difficulties.Find(d => d.Id == f[3]);
			if (!a.Cleared.Contains(diff.Id)) return Main.Alert("Win this stage before raiding it");
			if (!diff.CanRaid) return Main.Alert("This stage can't be raided");
			if (a.Tickets < count) return Main.Alert("No raid tickets left");
			if (RunsLeft(a, stage) < count) return Main.Alert("No runs of this stage left today");
			if (!Main.Spend(a, diff.Sp * count, diff.Bp * count)) return Main.Alert("Not enough stamina");
			a.Tickets -= count;
			for (int i = 0; i < count; i++) a.Runs.Add(stage.Id);
			int exp = a.Exp;
			a.Exp += diff.Exp * count;
			a.MoneySilver += diff.Silver * count;
			foreach (string d in stage.Drops) a.Give(d, count);
			store.Save();
			return "[data][basic]" + main.PlayerBlock(a) + "[/basic][xp]" + Main.F(exp, diff.Exp * count) + "[/xp]"
				+ "[m]" + Main.F(0, diff.Silver * count, 0) + "[/m][de]" + Main.F(stage.Name, stage.Desc) + "[/de]"
				+ "[it]" + string.Join(";", stage.Drops.Select(d => string.Join("_", "3", d, masters.Item(d).Name, count, "0"))) + "[/it][/data]";
		}

		List<StageKind> Stages(Chapter chapter) { return masters.Stages.FindAll(s => s.Chapter == chapter.Id); }

		bool Won(Account a, StageKind s) { return a.Cleared.Contains(s.Difficulties[0].Id); }

		bool Won(Account a, Chapter chapter) { return Stages(chapter).All(s => Won(a, s)); }

		/// <summary>The items in order up to the first not won, that one included.</summary>
		static IEnumerable<T> Open<T>(IEnumerable<T> items, Func<T, bool> won)
		{
			foreach (T item in items) {
				yield return item;
				if (!won(item)) yield break;
			}
		}

		/// <summary>Runs of the stage left today; the count starts again each UTC day.</summary>
		public static int RunsLeft(Account a, StageKind s)
		{
			string today = DateTime.UtcNow.ToString("yyyy-MM-dd");
			if (a.RunDay != today) {
				a.RunDay = today;
				a.Runs.Clear();
			}
			return s.Runs - a.Runs.Count(r => r == s.Id);
		}
	}
}
