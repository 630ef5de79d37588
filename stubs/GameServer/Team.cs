// The game server and download server stand-in, written for this project (the real server is not rebuilt).
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	/// <summary>
	/// The team page's commands (petdata, equipdata, teamdata, teamupdate, petequip, petupgrade, petevolveneedsitem,
	/// petevolve, equipupgradeneeds, equipupgrade, equipevolve) and the inn's sellthings over the account's pets,
	/// equipment and teams and data/evolutions.txt.
	/// </summary>
	public class Barracks
	{
		readonly Store store;
		readonly Masters masters;
		readonly Main main;
		const string SOB = "{#|~}";

		public Barracks(Store store, Masters masters, Main main)
		{
			this.store = store;
			this.masters = masters;
			this.main = main;
		}

		/// <summary>"petdata;&lt;ID&gt;;&lt;KEY&gt;": the pet list.</summary>
		public string PetData(string[] f)
		{
			Account a = main.Auth(f);
			if (a == null) return Main.LoginAgain;
			return "[data]" + main.PetList(a) + "[/data]";
		}

		/// <summary>"equipdata;&lt;ID&gt;;&lt;KEY&gt;": the equipment list.</summary>
		public string EquipData(string[] f)
		{
			Account a = main.Auth(f);
			if (a == null) return Main.LoginAgain;
			return "[data][equip_data]" + main.EquipList(a) + "[/equip_data][/data]";
		}

		/// <summary>"teamdata;&lt;ID&gt;;&lt;KEY&gt;": the teams.</summary>
		public string TeamData(string[] f)
		{
			Account a = main.Auth(f);
			if (a == null) return Main.LoginAgain;
			return "[data]" + main.TeamBlock(a) + "[/data]";
		}

		/// <summary>
		/// "teamupdate;&lt;ID&gt;;&lt;KEY&gt;;&lt;team number, 1-based&gt;" + 6 member[] values (pet uuid or 0): the team's
		/// slots. Refused for an unknown team, a pet not the account's or the same pet twice.
		/// </summary>
		public string TeamUpdate(string[] f)
		{
			Account a = main.Auth(f);
			if (a == null) return Main.LoginAgain;
			int n = 0;
			if (f.Length < 4 || !int.TryParse(f[3], out n) || n < 1 || n > a.Teams.Count) return Main.Alert("No such team");
			List<string> members = f.Skip(4).ToList();
			if (members.Count != 6) return Main.Alert("A team has 6 places");
			List<string> pets = members.Where(u => u != "0").ToList();
			if (pets.Any(u => a.Pet(u) == null)) return Main.Alert("No such pet");
			if (pets.Distinct().Count() != pets.Count) return Main.Alert("A pet can't be in a team twice");
			a.Teams[n - 1].Pets = members;
			store.Save();
			return "[data][/data][success]Team saved[/success]";
		}

		/// <summary>
		/// "petequip;&lt;ID&gt;;&lt;KEY&gt;;&lt;pet uuid&gt;;&lt;slot 1-4&gt;;&lt;equipment uuid or 0&gt;": 0 takes off what the
		/// pet wears in the slot (its equipment type); otherwise that comes off and the account's equipment of the
		/// slot's type goes on, taken off any other pet.
		/// </summary>
		public string PetEquip(string[] f)
		{
			Account a = main.Auth(f);
			if (a == null) return Main.LoginAgain;
			OwnedPet p = f.Length > 5 ? a.Pet(f[3]) : null;
			if (p == null) return Main.Alert("No such pet");
			string slot = f[4];
			if (slot != "1" && slot != "2" && slot != "3" && slot != "4") return Main.Alert("No such slot");
			OwnedEquip e = null;
			if (f[5] != "0") {
				e = a.Equipment.Find(x => x.Uuid == f[5]);
				if (e == null) return Main.Alert("No such equipment");
				if (masters.Equip(e.Kind).Type != slot) return Main.Alert("This equipment doesn't fit this slot");
			}
			foreach (OwnedEquip worn in a.Equipment.Where(x => x.Owner == p.Uuid && masters.Equip(x.Kind).Type == slot))
				worn.Owner = "0";
			if (e != null) e.Owner = p.Uuid;
			store.Save();
			return "[data][/data][success]Equipment changed[/success]";
		}

		/// <summary>
		/// "petupgrade;&lt;ID&gt;;&lt;KEY&gt;;&lt;target pet uuid&gt;" + 5 feed_type[] (pet) then 5 feed_value[] (pet uuid
		/// or 0): the target gains the feeds' feed exp (100 x level), up to its max exp; the feeds are removed, their
		/// equipment taken off. Refused for an unknown target, a feed not the account's, the target, in a team or
		/// locked, or no feed.
		/// </summary>
		public string PetUpgrade(string[] f)
		{
			Account a = main.Auth(f);
			if (a == null) return Main.LoginAgain;
			OwnedPet target = f.Length > 3 ? a.Pet(f[3]) : null;
			if (target == null) return Main.Alert("No such pet");
			List<string> rest = f.Skip(4).ToList();
			List<string> uuids = rest.Skip(rest.Count / 2).Where(u => u != "0").Distinct().ToList();
			if (uuids.Count == 0) return Main.Alert("Choose pets to feed");
			var feeds = new List<OwnedPet>();
			foreach (string u in uuids) {
				OwnedPet feed = a.Pet(u);
				if (feed == null) return Main.Alert("No such pet");
				if (feed == target) return Main.Alert("A pet can't feed itself");
				if (a.InTeam(u)) return Main.Alert("A pet in a team can't be fed");
				if (feed.Lock == "1") return Main.Alert("A locked pet can't be fed");
				feeds.Add(feed);
			}
			int gain = feeds.Sum(x => 100 * masters.Pet(x.Species).Level(x.Exp));
			target.Exp = System.Math.Min(masters.Pet(target.Species).MaxExp, target.Exp + gain);
			foreach (OwnedPet feed in feeds) {
				a.Pets.Remove(feed);
				foreach (OwnedEquip e in a.Equipment.Where(x => x.Owner == feed.Uuid)) e.Owner = "0";
			}
			store.Save();
			return "[data][/data][success]Upgrade done[/success]";
		}

		/// <summary>
		/// "sellthings;&lt;ID&gt;;&lt;KEY&gt;" + N sell_type[] (0 = pet) then N sell_uuid[]: the pets are removed, their
		/// equipment taken off, and what they fetch (Main.SellData) added: silver and soul items. Refused for no pet, a
		/// pet not the account's or in a team, or every pet the account has.
		/// </summary>
		public string Sell(string[] f)
		{
			Account a = main.Auth(f);
			if (a == null) return Main.LoginAgain;
			List<string> rest = f.Skip(3).ToList();
			List<string> types = rest.Take(rest.Count / 2).ToList(), uuids = rest.Skip(rest.Count / 2).Distinct().ToList();
			if (uuids.Count == 0 || rest.Count % 2 != 0) return Main.Alert("Choose pets to sell");
			if (types.Any(t => t != "0")) return Main.Alert("Only pets can be sold");
			var sold = new List<OwnedPet>();
			foreach (string u in uuids) {
				OwnedPet p = a.Pet(u);
				if (p == null) return Main.Alert("No such pet");
				if (a.InTeam(u)) return Main.Alert("A pet in a team can't be sold");
				sold.Add(p);
			}
			if (sold.Count >= a.Pets.Count) return Main.Alert("You can't sell all your pets");
			foreach (OwnedPet p in sold) {
				int[] fetch = main.SellData(p);
				a.MoneySilver += fetch[0];
				for (int kind = 1; kind < fetch.Length; kind++)
					if (fetch[kind] > 0) a.Give(Main.SoulItem(kind), fetch[kind]);
				a.Pets.Remove(p);
				foreach (OwnedEquip e in a.Equipment.Where(x => x.Owner == p.Uuid)) e.Owner = "0";
			}
			store.Save();
			return "[data][/data][success]Sold[/success]";
		}

		/// <summary>
		/// "petevolveneedsitem;&lt;ID&gt;;&lt;KEY&gt;;&lt;pet uuid&gt;": for each evolution of the pet's species, the target
		/// species (pet_data as a new pet's: uuid 0, exp 0, LV 1), its skill and passives, and the items it needs
		/// ([item]id; name; count[/item] joined by SOB). Refused for a species that doesn't evolve.
		/// </summary>
		public string EvolveNeeds(string[] f)
		{
			Account a = main.Auth(f);
			if (a == null) return Main.LoginAgain;
			OwnedPet p = f.Length > 3 ? a.Pet(f[3]) : null;
			if (p == null) return Main.Alert("No such pet");
			List<Evolution> evolutions = masters.Evolutions.FindAll(v => v.From == p.Species);
			if (evolutions.Count == 0) return Main.Alert("This pet can't evolve");
			return "[data][evolve_data]" + string.Join(Main.REC, evolutions.Select(v => {
				Species s = masters.Pet(v.To);
				return "[evolve][pet_data]" + Main.PetData(s, "0", 0, 1, "0", "0") + "[/pet_data]"
					+ "[skill_data]" + Main.F(s.SkillName, s.SkillDetail) + "[/skill_data]"
					+ "[passive_skill_data]" + Main.Passives(s, 1) + "[/passive_skill_data][/evolve]"
					+ "[item_needs]" + string.Join(SOB, v.Items.Select(ItemRecord)) + "[/item_needs]";
			})) + "[/evolve_data][/data]";
		}

		/// <summary>
		/// "petevolve;&lt;ID&gt;;&lt;KEY&gt;;&lt;pet uuid&gt;;&lt;target species&gt;": the evolution's silver and items are
		/// taken and the pet becomes the target species (exp kept, the species goes into the Atlas).
		/// </summary>
		public string Evolve(string[] f)
		{
			Account a = main.Auth(f);
			if (a == null) return Main.LoginAgain;
			OwnedPet p = f.Length > 4 ? a.Pet(f[3]) : null;
			if (p == null) return Main.Alert("No such pet");
			Evolution v = masters.Evolutions.Find(x => x.From == p.Species && x.To == f[4]);
			if (v == null) return Main.Alert("This pet can't evolve into that");
			if (a.MoneySilver < v.Silver) return Main.Alert("Not enough silver");
			if (!Has(a, v.Items)) return Main.Alert("Not enough items");
			a.MoneySilver -= v.Silver;
			Take(a, v.Items);
			p.Species = v.To;
			if (!a.Atlas.Contains(v.To)) a.Atlas.Add(v.To);
			store.Save();
			return "[data][/data][success]Evolved![/success]";
		}

		/// <summary>
		/// "equipupgradeneeds;&lt;ID&gt;;&lt;KEY&gt;;&lt;equipment uuid&gt;": [equip]upgrade price (price x LV); what one more
		/// LV adds to HP; ATK; MATK; DEF; MDEF; crit (0 at the max LV and for types 3-4)[/equip] and the evolve items
		/// ([item]id; name; count[/item] joined by REC).
		/// </summary>
		public string EquipNeeds(string[] f)
		{
			Account a = main.Auth(f);
			if (a == null) return Main.LoginAgain;
			OwnedEquip e = f.Length > 3 ? a.Equipment.Find(x => x.Uuid == f[3]) : null;
			if (e == null) return Main.Alert("No such equipment");
			EquipKind k = masters.Equip(e.Kind);
			int level = Main.Scaled(k) ? e.Level : 1;
			var up = new Main.Stats();
			if (Main.Scaled(k) && e.Level < k.MaxLv) {
				Main.Stats now = main.EquipStats(e), next = main.EquipStats(new OwnedEquip { Kind = e.Kind, Level = e.Level + 1, Evolved = e.Evolved });
				up = new Main.Stats {
					Hp = next.Hp - now.Hp, Atk = next.Atk - now.Atk, Matk = next.Matk - now.Matk, Def = next.Def - now.Def,
					Mdef = next.Mdef - now.Mdef, Crit = next.Crit - now.Crit
				};
			}
			return "[data][equip]" + Main.F(k.Price * level, up.Hp, up.Atk, up.Matk, up.Def, up.Mdef, up.Crit) + "[/equip]"
				+ "[evolve_data]" + string.Join(Main.REC, k.EvolveItems.Select(ItemRecord)) + "[/evolve_data][/data]";
		}

		/// <summary>
		/// "equipupgrade;&lt;ID&gt;;&lt;KEY&gt;;&lt;equipment uuid&gt;": one LV more for the upgrade price. Refused for types 3-4,
		/// the max LV or too little silver.
		/// </summary>
		public string EquipUpgrade(string[] f)
		{
			Account a = main.Auth(f);
			if (a == null) return Main.LoginAgain;
			OwnedEquip e = f.Length > 3 ? a.Equipment.Find(x => x.Uuid == f[3]) : null;
			if (e == null) return Main.Alert("No such equipment");
			EquipKind k = masters.Equip(e.Kind);
			if (!Main.Scaled(k)) return Main.Alert("This equipment can't be upgraded");
			if (e.Level >= k.MaxLv) return Main.Alert("This equipment is at its max level");
			int price = k.Price * e.Level;
			if (a.MoneySilver < price) return Main.Alert("Not enough silver");
			a.MoneySilver -= price;
			e.Level++;
			store.Save();
			return "[data][/data][success]Equipment upgraded[/success]";
		}

		/// <summary>
		/// "equipevolve;&lt;ID&gt;;&lt;KEY&gt;;&lt;equipment uuid&gt;": the kind's evolve items and price x max LV silver are
		/// taken and the piece is evolved (double stats). Refused when already evolved, below the max LV (types 1-2), or
		/// short of items or silver.
		/// </summary>
		public string EquipEvolve(string[] f)
		{
			Account a = main.Auth(f);
			if (a == null) return Main.LoginAgain;
			OwnedEquip e = f.Length > 3 ? a.Equipment.Find(x => x.Uuid == f[3]) : null;
			if (e == null) return Main.Alert("No such equipment");
			EquipKind k = masters.Equip(e.Kind);
			if (e.Evolved == "1") return Main.Alert("This equipment is already evolved");
			if (Main.Scaled(k) && e.Level < k.MaxLv) return Main.Alert("Upgrade this equipment to its max level first");
			if (!Has(a, k.EvolveItems)) return Main.Alert("Not enough items");
			int cost = k.Price * k.MaxLv;
			if (a.MoneySilver < cost) return Main.Alert("Not enough silver");
			a.MoneySilver -= cost;
			Take(a, k.EvolveItems);
			e.Evolved = "1";
			store.Save();
			return "[data][/data][success]Equipment evolved[/success]";
		}

		/// <summary>"id;name;count" of an {items.txt id, count} pair in [item].</summary>
		string ItemRecord(string[] item) { return "[item]" + Main.F(item[0], masters.Item(item[0]).Name, item[1]) + "[/item]"; }

		static int Count(Account a, string id) { OwnedItem owned = a.Items.Find(i => i.Id == id); return owned == null ? 0 : owned.Count; }

		static bool Has(Account a, List<string[]> items) { return items.All(i => Count(a, i[0]) >= int.Parse(i[1])); }

		static void Take(Account a, List<string[]> items) { foreach (string[] i in items) a.Give(i[0], -int.Parse(i[1])); }
	}
}
