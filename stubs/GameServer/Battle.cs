// The game server and download server stand-in, written for this project (the real server is not rebuilt).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace GameServer
{
	/// <summary>
	/// The battle command: the whole fight is played here, without chance, and sent as the battle script the client
	/// plays back (BattleRetrieveData reads it). Each round every living unit, fastest first (ties: own side, then slot), hits the
	/// first living opposing unit by slot for max(1, ATK - DEF/2), or MATK - MDEF/2 for magic species.
	/// </summary>
	public class Battle
	{
		readonly Store store;
		readonly Masters masters;
		readonly Main main;
		const int Rounds = 10, VsScore = 10;
		const string VsBg = "00001";

		public Battle(Store store, Masters masters, Main main)
		{
			this.store = store;
			this.masters = masters;
			this.main = main;
		}

		/// <summary>A fighter: team 0 own, 1 enemy; pos the slot 0-5.</summary>
		class Unit
		{
			public int Team, Pos, Hp, MaxHp;
			public bool Boss;
			public Species Kind;
			public Main.Stats S;
		}

		/// <summary>
		/// "battle;&lt;ID&gt;;&lt;KEY&gt;;story;&lt;battle id&gt;;&lt;EASY|NORMAL|HARD&gt;" or
		/// "battle;&lt;ID&gt;;&lt;KEY&gt;;vs;&lt;target ID&gt;;-1": the battle script, the outcome already applied.
		/// </summary>
		public string Play(string[] f)
		{
			Account a = main.Auth(f);
			if (a == null) return Main.LoginAgain;
			if (f.Length > 4 && f[3] == "story") return Story(a, f[4]);
			if (f.Length > 4 && f[3] == "vs") return Vs(a, f[4]);
			return Main.Alert("No such battle");
		}

		/// <summary>
		/// A stage difficulty that is open (its stage open, the difficulty before it won) with a run left today: its SP
		/// and BP are taken and a run counted; a win gives its exp, silver, one of each drop and marks it won.
		/// </summary>
		string Story(Account a, string id)
		{
			StageKind stage = masters.Stages.Find(s => s.Difficulties.Exists(d => d.Id == id));
			List<Wave> waves = masters.WavesOf(id);
			if (stage == null || waves.Count == 0) return Main.Alert("No such stage");
			int k = stage.Difficulties.FindIndex(d => d.Id == id);
			Difficulty diff = stage.Difficulties[k];
			List<StageKind> map = masters.Stages.FindAll(s => s.Chapter == stage.Chapter);
			int i = map.IndexOf(stage);
			bool open = (i == 0 || a.Cleared.Contains(map[i - 1].Difficulties[0].Id))
				&& (k == 0 || a.Cleared.Contains(stage.Difficulties[k - 1].Id));
			if (!open) return Main.Alert("This stage is not open yet");
			if (Missions.RunsLeft(a, stage) <= 0) return Main.Alert("No runs of this stage left today");
			Unit[] own = Side(a, 0);
			if (own.All(u => u == null)) return Main.Alert("Your team is empty");
			if (!Main.Spend(a, diff.Sp, diff.Bp)) return Main.Alert("Not enough stamina");
			a.Runs.Add(stage.Id);
			var foes = waves.Select(w => new KeyValuePair<string, Unit[]>(w.Bg, Enemies(w))).ToList();
			var pf = new StringBuilder();
			string result;
			if (Fight(own, foes, pf) > 0) {
				int exp = a.Exp;
				a.Exp += diff.Exp;
				a.MoneySilver += diff.Silver;
				foreach (string d in stage.Drops) a.Give(d, 1);
				if (!a.Cleared.Contains(diff.Id)) a.Cleared.Add(diff.Id);
				result = "[win]" + (stage.Drops.Count > 0 ? "[it]" + string.Join(";", stage.Drops.Select(d => string.Join("_", "3", d, Clean(masters.Item(d).Name), 1, 0))) + "[/it]" : "")
					+ "[xp]" + Main.F(exp, diff.Exp) + "[/xp][m]" + Main.F(0, diff.Silver, 0) + "[/m]"
					+ "[de]" + Main.F(Clean(stage.Name), Clean(stage.Desc)) + "[/de][/win]";
			} else {
				result = "[lose][de]" + Clean(stage.Name) + "[/de][/lose]";
			}
			store.Save();
			return Script(own, id, pf, result);
		}

		/// <summary>A challenge of another account's team in use, at no cost: a win adds VsScore to the PvP score.</summary>
		string Vs(Account a, string id)
		{
			Account target = store.Find(id);
			if (target == null || target == a) return Main.Alert("No such player");
			Unit[] own = Side(a, 0), enemies = Side(target, 1);
			if (own.All(u => u == null)) return Main.Alert("Your team is empty");
			if (enemies.All(u => u == null)) return Main.Alert("That player has no team");
			var pf = new StringBuilder();
			int outcome = Fight(own, new List<KeyValuePair<string, Unit[]>> { new KeyValuePair<string, Unit[]>(VsBg, enemies) }, pf);
			string name = Clean(target.Name), result;
			if (outcome > 0) {
				a.PvpScore += VsScore;
				store.Save();
				result = "[cwin][de]You beat " + name + "[/de][/cwin]";
			} else if (outcome == 0) {
				result = "[cdraw][de]A draw with " + name + "[/de][/cdraw]";
			} else {
				result = "[lose][de]" + name + " won[/de][/lose]";
			}
			return Script(own, "0", pf, result);
		}

		static string Script(Unit[] own, string stageNum, StringBuilder pf, string result)
		{
			return "[data][bi]" + Main.F("b" + Guid.NewGuid().ToString("N"), 0, stageNum) + "[/bi]"
				+ "[sh]" + string.Join(";", own.Select(u => u == null ? "-1" : u.Kind.Id)) + "[/sh]"
				+ "[pf]" + pf + "[/pf]" + result + "[/data]";
		}

		/// <summary>The 6 slots of the account's team in use with the pets' total stats, null where empty.</summary>
		Unit[] Side(Account a, int team)
		{
			var units = new Unit[6];
			Team t = a.TeamInUse();
			for (int i = 0; t != null && i < 6 && i < t.Pets.Count; i++) {
				OwnedPet p = t.Pets[i] == "0" ? null : a.Pet(t.Pets[i]);
				if (p != null) units[i] = New(team, i, masters.Pet(p.Species), main.Total(a, p), false);
			}
			return units;
		}

		/// <summary>A wave's enemies at its level; bosses have twice the HP.</summary>
		Unit[] Enemies(Wave w)
		{
			var units = new Unit[6];
			for (int i = 0; i < 6 && i < w.Enemies.Length; i++) {
				Species s = w.Enemies[i] == "-1" ? null : masters.Pet(w.Enemies[i]);
				if (s != null) units[i] = New(1, i, s, Main.Current(s, w.Level), w.Boss[i]);
			}
			return units;
		}

		static Unit New(int team, int pos, Species kind, Main.Stats s, bool boss)
		{
			if (boss) s.Hp *= 2;
			return new Unit { Team = team, Pos = pos, Kind = kind, S = s, Boss = boss, Hp = s.Hp, MaxHp = s.Hp };
		}

		static bool Alive(Unit[] side) { return side.Any(u => u != null && u.Hp > 0); }

		/// <summary>
		/// Plays the waves (background, 6 enemy slots) in turn, the own team keeping its HP, and appends each to pf. 1 when
		/// every wave is beaten, -1 when the own team falls, 0 when a wave reaches the round limit.
		/// </summary>
		static int Fight(Unit[] own, List<KeyValuePair<string, Unit[]>> waves, StringBuilder pf)
		{
			foreach (var w in waves) {
				Unit[] foes = w.Value;
				pf.Append("[w][bg]" + w.Key + "[/bg][mh]" + string.Join(";", foes.Select(u => u == null ? "-1;0" : u.Kind.Id + ";" + Main.Flag(u.Boss))) + "[/mh][rs]");
				for (int round = 0; round < Rounds && Alive(own) && Alive(foes); round++) {
					pf.Append("[r][pk]");
					var order = own.Concat(foes).Where(u => u != null).OrderByDescending(u => u.S.Spd).ThenBy(u => u.Team).ThenBy(u => u.Pos).ToList();
					foreach (Unit u in order) {
						if (u.Hp <= 0) continue;
						Unit t = (u.Team == 0 ? foes : own).FirstOrDefault(x => x != null && x.Hp > 0);
						if (t == null) break;
						bool magic = u.Kind.AttackType == "1", ranged = u.Kind.AttackRange == "2";
						int damage = Math.Max(1, magic ? u.S.Matk - t.S.Mdef / 2 : u.S.Atk - t.S.Def / 2);
						t.Hp = Math.Max(0, t.Hp - damage);
						pf.Append("[atk][lh]" + Main.F(u.Team, u.Pos, ranged ? 1 : 0, 0, 45) + "[/lh][ae]default[/ae]" + (ranged ? "[fe]fe_default[/fe]" : "")
							+ "[th][xx][xi]" + Main.F(t.Team, t.Pos, -damage, (double)t.Hp / t.MaxHp, 0, 1) + "[/xi][/xx]{#|~}[/th][/atk]{~|#}");
					}
					pf.Append("[/pk][/r]{|~#}");
				}
				pf.Append("[/rs][/w]{~#|}");
				if (!Alive(own)) return -1;
				if (Alive(foes)) return 0;
			}
			return 1;
		}

		/// <summary>Text made safe for a script field: no separators, brackets or line breaks.</summary>
		static string Clean(string s)
		{
			return new string(s.Where(c => ";_[]\r\n".IndexOf(c) < 0).ToArray());
		}
	}
}
