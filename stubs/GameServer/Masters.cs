// The game server and download server stand-in, written for this project (the real server is not rebuilt).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace GameServer
{
	/// <summary>A pet species: one line of data/pets.txt.</summary>
	public class Species
	{
		public string Id, Name, Race, AttackType, AttackRange, Element, Position, Desc, Rare;
		public int MaxLv, MaxExp;
		public float LvPow;
		public int Hp, Atk, Matk, Def, Mdef, Spd, CritFactor, CritRate;
		public string SkillName, SkillDetail;
		public bool Trainer;
		public List<string[]> Passives = new List<string[]>();	// name, desc, grade, needLv

		/// <summary>
		/// The level from total exp, as the client's ExpPet counts it: level L starts at
		/// round(maxExp * ((L-1)/(maxLv-1))^pow), capped at maxLv.
		/// </summary>
		public int Level(int exp)
		{
			int level = 1;
			while (level < MaxLv && LevelStart(level + 1) <= exp) level++;
			return level;
		}

		public int LevelStart(int level)
		{
			if (MaxLv <= 1) return 0;
			return (int)Math.Round(MaxExp * Math.Pow((double)(level - 1) / (MaxLv - 1), LvPow));
		}
	}

	/// <summary>An equipment kind: one line of data/equipment.txt. Its id is also its picture (icon_equipment/&lt;id&gt;).</summary>
	public class EquipKind
	{
		public string Id, Name, Type, Desc, Rare;
		public int MaxLv, Price, Hp, Atk, Matk, Def, Mdef, Crit;
		public List<string[]> EvolveItems = new List<string[]>();	// {items.txt id, count} pairs equipevolve takes
	}

	/// <summary>A pet evolution: one line of data/evolutions.txt.</summary>
	public class Evolution
	{
		public string From, To;	// species ids of data/pets.txt
		public int Silver;
		public List<string[]> Items = new List<string[]>();	// {items.txt id, count} pairs
	}

	/// <summary>An achievement: one line of data/achievements.txt.</summary>
	public class AchievementKind
	{
		public string Id, Name, Desc, RewardValue, RewardType;
		public string Condition;	// reached when: won:<n>, pets:<n>, species:<n> or caravans:<n> (see Main.Reach)
	}

	/// <summary>A mission chapter: one line of data/chapters.txt. Category 0 main, 1 special, 2 event.</summary>
	public class Chapter
	{
		public string Id, Name, Bg;
		public int Category;
	}

	/// <summary>A stage of a chapter's map: one line of data/stages.txt, with one to three difficulties.</summary>
	public class StageKind
	{
		public string Id, Chapter, Name, X, Y, PreferLevel, Desc;
		public int Runs;
		public List<string> Drops = new List<string>();
		public List<Difficulty> Difficulties = new List<Difficulty>();
	}

	/// <summary>One difficulty of a stage: its battle id (sent by battle.php and battleskip.php), cost and rewards.</summary>
	public class Difficulty
	{
		public string Id;
		public int Sp, Bp, Exp, Silver;
		public bool CanRaid;
	}

	/// <summary>One wave of a stage difficulty's fight: one line of data/waves.txt.</summary>
	public class Wave
	{
		public string Battle, Bg;
		public int Level;
		public string[] Enemies;	// 6 slots: species ids of data/pets.txt or -1
		public bool[] Boss;
	}

	/// <summary>An item kind: one line of data/items.txt. Its id is also its picture (icon_item/&lt;id&gt;).</summary>
	public class ItemKind
	{
		public string Id, Chest, Name, Desc, Frame;
		public string Use;	// through itemuse: 0 not usable, sp:<n>, silver:<n> or gold:<n>
	}

	/// <summary>A draw pool: one line of data/pools.txt. Its contents are {pet|equip, id} pairs.</summary>
	public class Pool
	{
		public string Id, Name, Desc, Tab, Pic, Start, End;
		public int Silver, Gold, Vip;
		public List<string[]> Contents = new List<string[]>();
	}

	/// <summary>A shop item: one line of data/shop.txt.</summary>
	public class ShopItem
	{
		public string Id, Category, Name, Desc, Vip, Silver, Gold, RealMoney, Currency, Icon, Quantity, Gives;
	}

	/// <summary>A caravan trip: one line of data/merchants.txt.</summary>
	public class Merchant
	{
		public string Uuid, Destination, Item;	// Item: an items.txt id brought back, or 0
		public int Seconds, Level, Rate, Silver, Stones;	// Rate: success %; Stones: Evolve Stones 00050 brought back
	}

	/// <summary>
	/// The master data, loaded at start from the data folder: text files of one record a line, ';' fields, lines
	/// starting with '#' and blank lines skipped. announcement.txt is the announcement's whole text.
	/// </summary>
	public class Masters
	{
		public readonly List<Species> Pets = new List<Species>();
		public readonly List<EquipKind> Equipment = new List<EquipKind>();
		public readonly List<AchievementKind> Achievements = new List<AchievementKind>();
		public readonly List<string> Messages = new List<string>();
		public readonly List<Chapter> Chapters = new List<Chapter>();
		public readonly List<StageKind> Stages = new List<StageKind>();
		public readonly List<ItemKind> Items = new List<ItemKind>();
		public readonly List<ShopItem> Shop = new List<ShopItem>();
		public readonly List<Wave> Waves = new List<Wave>();
		public readonly List<Pool> Pools = new List<Pool>();
		public readonly List<Evolution> Evolutions = new List<Evolution>();
		public readonly List<Merchant> Merchants = new List<Merchant>();
		public readonly string Announcement;

		public Masters(string folder)
		{
			foreach (string[] f in Records(folder, "pets.txt")) {
				var s = new Species {
					Id = f[0], Name = f[1], Race = f[2], AttackType = f[3], AttackRange = f[4], Element = f[5], Position = f[6],
					Desc = f[7], Rare = f[8], MaxLv = Int(f[9]), MaxExp = Int(f[10]),
					LvPow = float.Parse(f[11], CultureInfo.InvariantCulture),
					Hp = Int(f[12]), Atk = Int(f[13]), Matk = Int(f[14]), Def = Int(f[15]), Mdef = Int(f[16]), Spd = Int(f[17]),
					CritFactor = Int(f[18]), CritRate = Int(f[19]), SkillName = f[20], SkillDetail = f[21], Trainer = f[23] == "1"
				};
				if (f[22] != "0")
					foreach (string p in f[22].Split('|'))
						s.Passives.Add(p.Split(','));
				Pets.Add(s);
			}
			foreach (string[] f in Records(folder, "equipment.txt"))
				Equipment.Add(new EquipKind {
					Id = f[0], Name = f[1], Type = f[2], Desc = f[3], Rare = f[4], MaxLv = Int(f[5]), Price = Int(f[6]),
					Hp = Int(f[7]), Atk = Int(f[8]), Matk = Int(f[9]), Def = Int(f[10]), Mdef = Int(f[11]), Crit = Int(f[12]),
					EvolveItems = Pairs(f[13])
				});
			foreach (string[] f in Records(folder, "evolutions.txt"))
				Evolutions.Add(new Evolution { From = f[0], To = f[1], Silver = Int(f[2]), Items = Pairs(f[3]) });
			foreach (string[] f in Records(folder, "achievements.txt"))
				Achievements.Add(new AchievementKind { Id = f[0], Name = f[1], Desc = f[2], RewardValue = f[3], RewardType = f[4], Condition = f[5] });
			foreach (string[] f in Records(folder, "chapters.txt"))
				Chapters.Add(new Chapter { Id = f[0], Category = Int(f[1]), Name = f[2], Bg = f[3] });
			foreach (string[] f in Records(folder, "stages.txt")) {
				var s = new StageKind {
					Id = f[0], Chapter = f[1], Name = f[2], X = f[3], Y = f[4], PreferLevel = f[5], Runs = Int(f[6]), Desc = f[7]
				};
				if (f[8] != "0") s.Drops.AddRange(f[8].Split(','));
				foreach (string d in f[9].Split('|')) {
					string[] v = d.Split(',');
					s.Difficulties.Add(new Difficulty {
						Id = v[0], Sp = Int(v[1]), Bp = Int(v[2]), CanRaid = v[3] == "1", Exp = Int(v[4]), Silver = Int(v[5])
					});
				}
				Stages.Add(s);
			}
			foreach (string[] f in Records(folder, "items.txt"))
				Items.Add(new ItemKind { Id = f[0], Chest = f[1], Name = f[2], Desc = f[3], Frame = f[4], Use = f[5] });
			foreach (string[] f in Records(folder, "pools.txt"))
				Pools.Add(new Pool {
					Id = f[0], Name = f[1], Desc = f[2], Tab = f[3], Silver = Int(f[4]), Gold = Int(f[5]), Pic = f[6], Vip = Int(f[7]),
					Start = f[8], End = f[9], Contents = f[10].Split(',').Select(c => c.Split(':')).ToList()
				});
			foreach (string[] f in Records(folder, "waves.txt")) {
				string[] slots = f[3].Split(',');
				Waves.Add(new Wave {
					Battle = f[0], Bg = f[1], Level = Int(f[2]),
					Enemies = slots.Select(e => e.TrimEnd('*')).ToArray(), Boss = slots.Select(e => e.EndsWith("*")).ToArray()
				});
			}
			foreach (string[] f in Records(folder, "shop.txt"))
				Shop.Add(new ShopItem {
					Id = f[0], Category = f[1], Name = f[2], Desc = f[3], Vip = f[4], Silver = f[5], Gold = f[6], RealMoney = f[7],
					Currency = f[8], Icon = f[9], Quantity = f[10], Gives = f[11]
				});
			foreach (string[] f in Records(folder, "merchants.txt"))
				Merchants.Add(new Merchant {
					Uuid = f[0], Destination = f[1], Seconds = Int(f[2]), Item = f[3], Level = Int(f[4]), Rate = Int(f[5]),
					Silver = Int(f[6]), Stones = Int(f[7])
				});
			foreach (string line in Lines(folder, "messages.txt")) Messages.Add(line);
			Announcement = File.ReadAllText(Path.Combine(folder, "announcement.txt"), Encoding.UTF8).Trim();
		}

		public Species Pet(string id) { return Pets.Find(p => p.Id == id); }
		public EquipKind Equip(string id) { return Equipment.Find(e => e.Id == id); }
		public ItemKind Item(string id) { return Items.Find(i => i.Id == id); }
		public Pool Pool(string id) { return Pools.Find(p => p.Id == id); }
		public Merchant Merchant(string uuid) { return Merchants.Find(m => m.Uuid == uuid); }
		/// <summary>The waves of a battle id in file order (none for an unknown id).</summary>
		public List<Wave> WavesOf(string battle) { return Waves.FindAll(w => w.Battle == battle); }

		static int Int(string s) { return int.Parse(s, CultureInfo.InvariantCulture); }

		/// <summary>"id:count" pairs joined by ',', or "0" for none.</summary>
		static List<string[]> Pairs(string s) { return s == "0" ? new List<string[]>() : s.Split(',').Select(p => p.Split(':')).ToList(); }

		static IEnumerable<string> Lines(string folder, string name)
		{
			return File.ReadAllLines(Path.Combine(folder, name), Encoding.UTF8)
				.Select(l => l.Trim()).Where(l => l.Length > 0 && l[0] != '#');
		}

		/// <summary>The records of a file, ';' between fields.</summary>
		static IEnumerable<string[]> Records(string folder, string name)
		{
			return Lines(folder, name).Select(line => line.Split(';'));
		}
	}
}
