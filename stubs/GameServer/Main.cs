// The game server and download server stand-in, written for this project (the real server is not rebuilt).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	/// <summary>
	/// The main page's commands (login, alldata) and the record builders they share: player, pets, equipment, teams,
	/// PvP and achievements. Each command takes the request's fields and returns the plain reply. In a record every
	/// tag the client reads is sent, no field is empty, and the records of a list are joined by their separator.
	/// </summary>
	public class Main
	{
		readonly Store store;
		readonly Masters masters;

		public Main(Store store, Masters masters)
		{
			this.store = store;
			this.masters = masters;
		}

		/// <summary>A refusal: the client shows the message.</summary>
		public static string Alert(string message) { return "[data][/data][alert]" + message + "[/alert]"; }

		public const string LoginAgain = "[data][/data][error]Please log in again[/error]";
		public const string REC = "{#~|}", SEQ = "{|~#}", SPS = "{|#~}";
		/// <summary>Seconds per SP or BP point.</summary>
		public const int PointSeconds = 300;
		public const int RankSize = 20, FriendLimit = 30;
		const int Rivals = 5;

		/// <summary>The account named by "&lt;command&gt;;&lt;ID&gt;;&lt;KEY&gt;...", or null.</summary>
		public Account Auth(string[] f)
		{
			Account a = f.Length >= 3 ? store.Find(f[1]) : null;
			return a != null && a.KEY == f[2] ? a : null;
		}

		public static long Now() { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }

		/// <summary>Unix seconds as the client's dates: yyyy-MM-dd HH:mm:ss, UTC.</summary>
		public static string Date(long unix)
		{
			return DateTimeOffset.FromUnixTimeSeconds(unix).UtcDateTime.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// "login;&lt;ID&gt;;&lt;KEY&gt;": PLAYER, pvp, revolve, online_message, main_texts, announcement, achieve. The queued
		/// pop-up messages go out once: the queue is emptied and the state saved. main_texts: the unexpired mails,
		/// [mail_text]id; sender name; title; content; created; expires; sender ID or 0[/mail_text] joined by REC.
		/// LastLogin is set.
		/// </summary>
		public string Login(string[] f)
		{
			Account a = Auth(f);
			if (a == null) return LoginAgain;
			long now = Now();
			a.LastLogin = now;
			string reply = "[data]" + PlayerBlock(a) + PvpBlock(a)
				+ "[revolve]" + string.Join(";", masters.Messages) + "[/revolve]"
				+ "[online_message]" + string.Join(REC, a.Messages.Select(m => "[message]" + F(m.Title, m.Name, m.ImgLink, m.ShowQuan, m.Frame) + "[/message]")) + "[/online_message]"
				+ "[main_texts]" + string.Join(REC, a.Mails.Where(m => m.Expires > now)
					.Select(m => "[mail_text]" + F(m.Id, m.FromName, m.Title, m.Content, Date(m.Created), Date(m.Expires), m.From) + "[/mail_text]")) + "[/main_texts]"
				+ "[announcement]" + masters.Announcement + "[/announcement]"
				+ AchieveBlock(a) + "[/data]";
			a.Messages.Clear();
			store.Save();	// the messages sent, SP/BP and achievements brought up to date by PlayerBlock and AchieveBlock
			return reply;
		}

		/// <summary>"alldata;&lt;ID&gt;;&lt;KEY&gt;": AllPetData, AllEquipData, all_team.</summary>
		public string AllData(string[] f)
		{
			Account a = Auth(f);
			if (a == null) return LoginAgain;
			return "[data][AllPetData]" + PetList(a) + "[/AllPetData]"
				+ "[AllEquipData][equip_data]" + EquipList(a) + "[/equip_data][/AllEquipData]"
				+ TeamBlock(a) + "[/data]";
		}

		// ---- PLAYER ----

		/// <summary>
		/// userinfo (16 fields: id, silver, battle power, name, exp, gold, VIP level, VIP paid, 0, transfer code, title,
		/// 0 x5), sp_info and bp_info (seconds per point, seconds to the next, current, max), count_notification (new
		/// mail, new expiring gifts, new friend requests, new non-expiring gifts: the unexpired mails, the unexpired gifts
		/// with an expiry, the requests waiting for the player, the gifts without expiry), friend_limit. SP and BP are
		/// brought up to date first (the caller saves).
		/// </summary>
		public string PlayerBlock(Account a)
		{
			long now = Now();
			string sp = Points(ref a.Sp, a.SpMax, ref a.SpTime, now);
			string bp = Points(ref a.Bp, a.BpMax, ref a.BpTime, now);
			return "[userinfo]" + F(a.ID, a.MoneySilver, BattlePower(a), a.Name, a.Exp, a.MoneyGold, a.VipType, a.VipPaid, 0,
					a.TransferCode, a.AchieveName, 0, 0, 0, 0, 0) + "[/userinfo]"
				+ "[sp_info]" + sp + "[/sp_info][bp_info]" + bp + "[/bp_info]"
				+ "[count_notification]" + Counts(a) + "[/count_notification]"
				+ "[friend_limit]" + FriendLimit + "[/friend_limit]";
		}

		/// <summary>
		/// count_notification's 4 counts: the unexpired mails, the unexpired gifts with an expiry, the friend requests
		/// waiting for the player, the gifts without expiry.
		/// </summary>
		public static string Counts(Account a)
		{
			long now = Now();
			return F(a.Mails.Count(m => m.Expires > now), a.Gifts.Count(g => g.Expires > now),
				a.Friends.Count(x => x.Status == "0"), a.Gifts.Count(g => g.Expires == 0));
		}

		/// <summary>Takes SP and BP, brought up to date first; false, and nothing taken, when either is short.</summary>
		public static bool Spend(Account a, int sp, int bp)
		{
			long now = Now();
			Points(ref a.Sp, a.SpMax, ref a.SpTime, now);
			Points(ref a.Bp, a.BpMax, ref a.BpTime, now);
			if (a.Sp < sp || a.Bp < bp) return false;
			if (a.Sp >= a.SpMax) a.SpTime = now;
			if (a.Bp >= a.BpMax) a.BpTime = now;
			a.Sp -= sp;
			a.Bp -= bp;
			return true;
		}

		/// <summary>Brings SP up to date.</summary>
		public static void SpNow(Account a)
		{
			Points(ref a.Sp, a.SpMax, ref a.SpTime, Now());
		}

		/// <summary>
		/// One point every PointSeconds while below max, counted from time (0 = the bar was full: counting starts now;
		/// code that takes points from a full bar may set it to the time it did). "perPoint;toNext;current;max".
		/// </summary>
		static string Points(ref int current, int max, ref long time, long now)
		{
			if (current >= max) {
				time = 0;
				return F(PointSeconds, PointSeconds, current, max);
			}
			if (time <= 0 || time > now) time = now;
			long gained = (now - time) / PointSeconds;
			if (current + gained >= max) {
				current = max;
				time = 0;
				return F(PointSeconds, PointSeconds, current, max);
			}
			current += (int)gained;
			time += gained * PointSeconds;
			return F(PointSeconds, PointSeconds - (now - time), current, max);
		}

		/// <summary>The sum over the team in use of each pet's total ATK + MATK + DEF + MDEF + HP/10.</summary>
		public int BattlePower(Account a)
		{
			Team team = a.TeamInUse();
			if (team == null) return 0;
			int sum = 0;
			foreach (string uuid in team.Pets) {
				OwnedPet p = uuid == "0" ? null : a.Pet(uuid);
				if (p == null) continue;
				Stats t = Total(a, p);
				sum += t.Atk + t.Matk + t.Def + t.Mdef + t.Hp / 10;
			}
			return sum;
		}

		// ---- ACHIEVEMENT ----

		/// <summary>
		/// [achieve]: [a]id; name; desc; reward value; reward type; achieved; gift taken[/a] joined by REC. Achieved is
		/// brought up to date first (the caller saves).
		/// </summary>
		public string AchieveBlock(Account a)
		{
			Reach(a);
			return "[achieve]" + string.Join(REC, masters.Achievements.Select(k => "[a]" + F(k.Id, k.Name, k.Desc, k.RewardValue, k.RewardType,
				Flag(a.Achieved.Contains(k.Id)), Flag(a.AchieveGifts.Contains(k.Id))) + "[/a]")) + "[/achieve]";
		}

		/// <summary>
		/// Adds to Achieved the achievements whose condition the account now meets: won:n stage difficulties won, pets:n
		/// pets owned, species:n species ever owned, caravans:n caravan trips finished. None is removed.
		/// </summary>
		public void Reach(Account a)
		{
			foreach (AchievementKind k in masters.Achievements) {
				if (a.Achieved.Contains(k.Id)) continue;
				string[] c = k.Condition.Split(':');
				int have = c[0] == "won" ? a.Cleared.Count : c[0] == "pets" ? a.Pets.Count : c[0] == "species" ? Seen(a).Count
					: c[0] == "caravans" ? a.Caravans : -1;
				if (have >= 0 && have >= int.Parse(c[1])) a.Achieved.Add(k.Id);
			}
		}

		/// <summary>The species ever owned (Atlas) or owned now, in data/pets.txt order.</summary>
		public List<Species> Seen(Account a)
		{
			return masters.Pets.FindAll(s => a.Atlas.Contains(s.Id) || a.Pets.Exists(p => p.Species == s.Id));
		}

		// ---- PVP ----

		/// <summary>
		/// info: score; rank (0 = none: rank only with a score above 0). rs: up to 5 other accounts, nearest in battle
		/// power first: id; name; show id (the same 9 digits); icon (species of the first pet of their team in use);
		/// exp; battle power; score; can challenge 1; title.
		/// </summary>
		string PvpBlock(Account a)
		{
			int rank = a.PvpScore > 0 ? 1 + store.State.Accounts.Count(o => o.PvpScore > a.PvpScore) : 0;
			int power = BattlePower(a);
			var rivals = store.State.Accounts.Where(o => o != a)
				.Select(o => new { o, power = BattlePower(o) })
				.OrderBy(r => Math.Abs(r.power - power)).ThenBy(r => r.o.ID, StringComparer.Ordinal).Take(Rivals)
				.Select(r => "[r]" + F(r.o.ID, r.o.Name, r.o.ID, Icon(r.o), r.o.Exp, r.power, r.o.PvpScore, 1, r.o.AchieveName) + "[/r]");
			return "[pvp][info]" + F(a.PvpScore, rank) + "[/info][rs]" + string.Join(REC, rivals) + "[/rs][/pvp]";
		}

		/// <summary>
		/// "rank;&lt;ID&gt;;&lt;KEY&gt;": the top RankSize accounts by battle power, by gold used (only those who used some) and
		/// by PvP score, each with [info]open; name; the player's place (0 = not ranked: no gold used, or a score of 0);
		/// update time. The challenge ranking's records can be challenged (battle.php vs), except the player's own.
		/// </summary>
		public string Rank(string[] f)
		{
			Account a = Auth(f);
			if (a == null) return LoginAgain;
			string time = Date(Now());
			var power = store.State.Accounts.OrderByDescending(o => BattlePower(o)).ThenBy(o => o.ID, StringComparer.Ordinal).ToList();
			var gold = store.State.Accounts.Where(o => o.GoldUsed > 0).OrderByDescending(o => o.GoldUsed).ThenBy(o => o.ID, StringComparer.Ordinal).ToList();
			var score = store.State.Accounts.OrderByDescending(o => o.PvpScore).ThenBy(o => o.ID, StringComparer.Ordinal).ToList();
			return "[data][battle_r][info]" + F(1, "Battle Power", power.IndexOf(a) + 1, time) + "[/info][rs]"
				+ string.Join(REC, power.Take(RankSize).Select(o => "[r]" + F(o.Name, o.ID, Icon(o), o.Exp, BattlePower(o), o.AchieveName) + "[/r]")) + "[/rs][/battle_r]"
				+ "[money_r][info]" + F(1, "Gold Used", gold.IndexOf(a) + 1, time) + "[/info][rs]"
				+ string.Join(REC, gold.Take(RankSize).Select(o => "[r]" + F(o.Name, o.ID, Icon(o), o.Exp, o.GoldUsed, o.AchieveName) + "[/r]")) + "[/rs][/money_r]"
				+ "[challenge_r][info]" + F(1, "Challenge", a.PvpScore > 0 ? score.IndexOf(a) + 1 : 0, time) + "[/info][rs]"
				+ string.Join(REC, score.Take(RankSize).Select(o => "[r]" + F(o.ID, o.Name, o.ID, Icon(o), o.Exp, BattlePower(o), o.PvpScore, Flag(o != a), o.AchieveName) + "[/r]")) + "[/rs][/challenge_r][/data]";
		}

		/// <summary>The species of the first pet of the team in use (00001 if none).</summary>
		public static string Icon(Account a)
		{
			Team team = a.TeamInUse();
			OwnedPet p = team == null ? null : team.Pets.Where(u => u != "0").Select(u => a.Pet(u)).FirstOrDefault(x => x != null);
			return p == null ? "00001" : p.Species;
		}

		// ---- PET ----

		public struct Stats { public int Hp, Atk, Matk, Def, Mdef, Spd, Crit; }

		/// <summary>Stats at a level: base + base * (level - 1) / 10 (+10% of base a level); crit stays.</summary>
		public static Stats Current(Species s, int level)
		{
			return new Stats {
				Hp = Grow(s.Hp, level), Atk = Grow(s.Atk, level), Matk = Grow(s.Matk, level), Def = Grow(s.Def, level),
				Mdef = Grow(s.Mdef, level), Spd = Grow(s.Spd, level), Crit = s.CritFactor
			};
		}

		static int Grow(int value, int level) { return value + value * (level - 1) / 10; }

		/// <summary>
		/// Equipment stats: types 1-2 grow like pets by their level; types 3-4 (HP flat, the rest per cent) don't. An
		/// evolved piece has double stats.
		/// </summary>
		public Stats EquipStats(OwnedEquip e)
		{
			EquipKind k = masters.Equip(e.Kind);
			int level = Scaled(k) ? e.Level : 1, x = e.Evolved == "1" ? 2 : 1;
			return new Stats {
				Hp = x * Grow(k.Hp, level), Atk = x * Grow(k.Atk, level), Matk = x * Grow(k.Matk, level), Def = x * Grow(k.Def, level),
				Mdef = x * Grow(k.Mdef, level), Crit = x * k.Crit
			};
		}

		public static bool Scaled(EquipKind k) { return k.Type == "1" || k.Type == "2"; }

		/// <summary>The pet's worn equipment by slot (type - 1), null where none.</summary>
		OwnedEquip[] Slots(Account a, OwnedPet p)
		{
			var slots = new OwnedEquip[4];
			foreach (OwnedEquip e in a.Equipment) {
				if (e.Owner != p.Uuid) continue;
				int type;
				if (int.TryParse(masters.Equip(e.Kind).Type, out type) && type >= 1 && type <= 4) slots[type - 1] = e;
			}
			return slots;
		}

		/// <summary>
		/// Totals with the worn equipment: (current + flat) * (100 + per cent) / 100, where types 1-2 give flat values,
		/// types 3-4 flat HP and per cent ATK/MATK/DEF/MDEF; crit % adds up; speed is the pet's own.
		/// </summary>
		public Stats Total(Account a, OwnedPet p)
		{
			Species s = masters.Pet(p.Species);
			Stats c = Current(s, s.Level(p.Exp));
			Stats flat = new Stats(), pct = new Stats();
			foreach (OwnedEquip e in Slots(a, p)) {
				if (e == null) continue;
				Stats q = EquipStats(e);
				flat.Hp += q.Hp;
				flat.Crit += q.Crit;
				if (Scaled(masters.Equip(e.Kind))) {
					flat.Atk += q.Atk; flat.Matk += q.Matk; flat.Def += q.Def; flat.Mdef += q.Mdef;
				} else {
					pct.Atk += q.Atk; pct.Matk += q.Matk; pct.Def += q.Def; pct.Mdef += q.Mdef;
				}
			}
			return new Stats {
				Hp = c.Hp + flat.Hp, Atk = (c.Atk + flat.Atk) * (100 + pct.Atk) / 100, Matk = (c.Matk + flat.Matk) * (100 + pct.Matk) / 100,
				Def = (c.Def + flat.Def) * (100 + pct.Def) / 100, Mdef = (c.Mdef + flat.Mdef) * (100 + pct.Mdef) / 100,
				Spd = c.Spd, Crit = c.Crit + flat.Crit
			};
		}

		/// <summary>The account's pets: PET segments joined by REC, each with its own [is_pet].</summary>
		public string PetList(Account a)
		{
			return string.Join(REC, a.Pets.Select(p => PetSegment(a, p)));
		}

		/// <summary>
		/// is_pet, pet_data (26 fields: species fields, current stats at the pet's level, 22 feed trainer flag, 23 team flag,
		/// 24 lock, 25 feed exp = 100 x level), equip_data (4 slots: picture id or 0), skill_data, final_data (totals:
		/// HP, ATK, MATK, DEF, MDEF, SPD, crit %), sell_data (SellData),
		/// passive_skill_data (name; desc; grade; needLv; 1 when the level reaches needLv).
		/// </summary>
		public string PetSegment(Account a, OwnedPet p)
		{
			Species s = masters.Pet(p.Species);
			int level = s.Level(p.Exp);
			Stats t = Total(a, p);
			string equip = string.Join(SEQ, Slots(a, p).Select(e => "[equip]" + (e == null ? "0" : e.Kind) + "[/equip]"));
			return "[is_pet]1[/is_pet][pet_data]" + PetData(s, p.Uuid, p.Exp, level, Flag(a.InTeam(p.Uuid)), p.Lock) + "[/pet_data]"
				+ "[equip_data]" + equip + "[/equip_data]"
				+ "[skill_data]" + F(s.SkillName, s.SkillDetail) + "[/skill_data]"
				+ "[final_data]" + F(t.Hp, t.Atk, t.Matk, t.Def, t.Mdef, t.Spd, t.Crit) + "[/final_data]"
				+ "[sell_data]" + F(SellData(p).Cast<object>().ToArray()) + "[/sell_data]"
				+ "[passive_skill_data]" + Passives(s, level) + "[/passive_skill_data]";
		}

		/// <summary>
		/// What selling the pet fetches, sell_data's 17 values: [0] silver = 100 x rare x level, [kind] souls = level, where
		/// kind is its element e (1-5) for rare up to 2, e + 5 for rare 3, e + 10 above, 16 for element 6; the rest 0.
		/// </summary>
		public int[] SellData(OwnedPet p)
		{
			Species s = masters.Pet(p.Species);
			int level = s.Level(p.Exp), rare = int.Parse(s.Rare), e = int.Parse(s.Element);
			var sell = new int[17];
			sell[0] = 100 * rare * level;
			sell[e == 6 ? 16 : rare <= 2 ? e : rare == 3 ? e + 5 : e + 10] = level;
			return sell;
		}

		/// <summary>The items.txt id of the souls of sell_data's kind 1-16: 00101-00116.</summary>
		public static string SoulItem(int kind) { return (100 + kind).ToString("D5"); }

		/// <summary>The 26 pet_data fields of a pet of the species with that uuid, exp and level, team flag and lock.</summary>
		public static string PetData(Species s, string uuid, int exp, int level, string inTeam, string locked)
		{
			Stats c = Current(s, level);
			return F(s.Id, uuid, s.Name, s.Race, s.AttackType, s.AttackRange, s.Element, s.Position, s.Desc, s.Rare,
				exp, s.MaxLv, s.MaxExp, s.LvPow.ToString(System.Globalization.CultureInfo.InvariantCulture),
				c.Hp, c.Atk, c.Matk, c.Def, c.Mdef, c.Spd, s.CritFactor, s.CritRate,
				Flag(s.Trainer), inTeam, locked, 100 * level);
		}

		/// <summary>The species' passives joined by SPS, each reached (1) when the level is at least its needLv.</summary>
		public static string Passives(Species s, int level)
		{
			return string.Join(SPS, s.Passives.Select(ps => "[passive_data]" + F(ps[0], ps[1], ps[2], ps[3], Flag(level >= int.Parse(ps[3]))) + "[/passive_data]"));
		}

		// ---- EQUIP ----

		public string EquipList(Account a)
		{
			return string.Join(REC, a.Equipment.Select(e => "[equip]" + EquipRecord(e) + "[/equip]"));
		}

		/// <summary>
		/// 17 fields: picture id, uuid, name, type, desc, rare, LV, max LV, upgrade price (price x LV), HP, ATK, MATK,
		/// DEF, MDEF, crit %, evolved, owner pet uuid or 0.
		/// </summary>
		public string EquipRecord(OwnedEquip e)
		{
			EquipKind k = masters.Equip(e.Kind);
			Stats q = EquipStats(e);
			int level = Scaled(k) ? e.Level : 1;
			return F(k.Id, e.Uuid, k.Name, k.Type, k.Desc, k.Rare, level, k.MaxLv, k.Price * level,
				q.Hp, q.Atk, q.Matk, q.Def, q.Mdef, q.Crit, e.Evolved, e.Owner);
		}

		// ---- TEAM ----

		/// <summary>[all_team]: teams joined by REC; team_data lastUse; row (1-based); name; team_pet 6 slots.</summary>
		public string TeamBlock(Account a)
		{
			var teams = a.Teams.Select((t, i) => "[team][team_data]" + F(t.LastUse, i + 1, t.Name) + "[/team_data][team_pet]"
				+ string.Join(SEQ, Enumerable.Range(0, 6).Select(j => "[pet]" + (j < t.Pets.Count ? t.Pets[j] : "0") + "[/pet]"))
				+ "[/team_pet][/team]");
			return "[all_team]" + string.Join(REC, teams) + "[/all_team]";
		}

		// ---- fields ----

		public static string Flag(bool b) { return b ? "1" : "0"; }

		/// <summary>Fields joined by ';' (numbers written as the client parses them).</summary>
		public static string F(params object[] values)
		{
			return string.Join(";", values.Select(v => Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture)));
		}
	}
}
