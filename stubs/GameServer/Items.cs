// The game server and download server stand-in, written for this project (the real server is not rebuilt).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	/// <summary>
	/// The bag, draw and shop commands (itemlist, itemuse, drawdata, drawsystem, purchaselist, purchaseitem) over
	/// data/items.txt, data/pools.txt and data/shop.txt.
	/// </summary>
	public class Items
	{
		readonly Store store;
		readonly Masters masters;
		readonly Main main;
		readonly Random random = new Random();
		const string SOB = "{#|~}", FirstDraw = "firstdraw";

		public Items(Store store, Masters masters, Main main)
		{
			this.store = store;
			this.masters = masters;
			this.main = main;
		}

		/// <summary>SP up to the max, brought up to date first; the SP gained (0 when it was full).</summary>
		static int GiveSp(Account a, int n)
		{
			Main.SpNow(a);
			int before = a.Sp;
			a.Sp = Math.Min(a.SpMax, a.Sp + n);
			if (a.Sp >= a.SpMax) a.SpTime = 0;
			return a.Sp - before;
		}

		/// <summary>
		/// "purchaselist;&lt;ID&gt;;&lt;KEY&gt;": the shop of data/shop.txt, [purchase]id; category; name; desc; VIP; silver;
		/// gold; real money; currency; icon; quantity; end date; limit[/purchase] joined by REC.
		/// </summary>
		public string ShopList(string[] f)
		{
			Account a = main.Auth(f);
			if (a == null) return Main.LoginAgain;
			return "[data][purchase_list]" + string.Join(Main.REC, masters.Shop.Select(i => "[purchase]" + Main.F(i.Id, i.Category, i.Name, i.Desc,
				i.Vip, i.Silver, i.Gold, i.RealMoney, i.Currency, i.Icon, i.Quantity, "0000-00-00 00:00:00", 0) + "[/purchase]")) + "[/purchase_list][/data]";
		}

		/// <summary>
		/// "purchaseitem;&lt;ID&gt;;&lt;KEY&gt;;&lt;shop item id&gt;": an item sold for game money, refused below its VIP level or
		/// when the money is short; the price is taken and the items (or the SP) given. basic, success_text.
		/// </summary>
		public string Buy(string[] f)
		{
			Account a = main.Auth(f);
			if (a == null) return Main.LoginAgain;
			ShopItem item = f.Length > 3 ? masters.Shop.Find(i => i.Id == f[3]) : null;
			if (item == null || item.Gives == "0") return Main.Alert("This can't be bought here");
			if (a.VipType < int.Parse(item.Vip)) return Main.Alert("Your VIP level is too low");
			int silver = int.Parse(item.Silver), gold = int.Parse(item.Gold), count = int.Parse(item.Quantity);
			if (a.MoneySilver < silver || a.MoneyGold < gold) return Main.Alert(a.MoneySilver < silver ? "Not enough silver" : "Not enough gold");
			string[] gives = item.Gives.Split(':');
			if (gives[0] == "sp") {
				if (GiveSp(a, int.Parse(gives[1])) == 0) return Main.Alert("Your SP is already full");
			} else {
				a.Give(gives[1], count);
			}
			a.MoneySilver -= silver;
			a.MoneyGold -= gold;
			a.GoldUsed += gold;
			store.Save();
			return "[data][basic]" + main.PlayerBlock(a) + "[/basic][success_text]Bought " + (gives[0] == "item" ? masters.Item(gives[1]).Name + " x" + count : item.Name) + "[/success_text][/data]";
		}

		/// <summary>"itemlist;&lt;ID&gt;;&lt;KEY&gt;": the bag.</summary>
		public string List(string[] f)
		{
			Account a = main.Auth(f);
			if (a == null) return Main.LoginAgain;
			return "[data][items]" + Bag(a) + "[/items][/data]";
		}

		/// <summary>
		/// The owned items with a count above 0 joined by REC: [item]chest; typeId (the id as a plain number); name; desc;
		/// image (the 5-digit id); frame; count; 0000-00-00[/item].
		/// </summary>
		public string Bag(Account a)
		{
			return string.Join(Main.REC, a.Items.Where(i => i.Count > 0).Select(i => {
				ItemKind k = masters.Item(i.Id);
				return "[item]" + Main.F(k.Chest, int.Parse(k.Id), k.Name, k.Desc, k.Id, k.Frame, i.Count, "0000-00-00") + "[/item]";
			}));
		}

		/// <summary>
		/// "itemuse;&lt;ID&gt;;&lt;KEY&gt;;&lt;5-digit id&gt;": one owned item is used up by its use in data/items.txt: sp:n gives
		/// n SP up to the max (refused while full), silver:n and gold:n that money. basic, items, then success_text (SP)
		/// or drew_items (money).
		/// </summary>
		public string Use(string[] f)
		{
			Account a = main.Auth(f);
			if (a == null) return Main.LoginAgain;
			ItemKind k = f.Length > 3 ? masters.Item(f[3]) : null;
			if (k == null) return Main.Alert("No such item");
			OwnedItem owned = a.Items.Find(i => i.Id == k.Id);
			if (owned == null || owned.Count <= 0) return Main.Alert("You have none of this item");
			if (k.Use == "0") return Main.Alert("This item can't be used here");
			string[] use = k.Use.Split(':');
			int n = int.Parse(use[1]);
			string shown;
			if (use[0] == "sp") {
				int gained = GiveSp(a, n);
				if (gained == 0) return Main.Alert("Your SP is already full");
				shown = "[success_text]SP +" + gained + "[/success_text]";
			} else {
				bool gold = use[0] == "gold";
				if (gold) a.MoneyGold += n;
				else a.MoneySilver += n;
				shown = "[drew_items][drew_item]" + Main.F(k.Name, gold ? "Gold" : "Silver", "icon_item/money_" + use[0], n, use[0]) + "[/drew_item][/drew_items]";
			}
			owned.Count--;
			store.Save();
			return "[data][basic]" + main.PlayerBlock(a) + "[/basic][items]" + Bag(a) + "[/items]" + shown + "[/data]";
		}

		/// <summary>
		/// "drawdata;&lt;ID&gt;;&lt;KEY&gt;": the pools but firstdraw: pool_data (typeId; name; desc; tab; silver; gold;
		/// picture; VIP; start; end) and display ([obj]picture; pet|equip; rare; name[/obj] joined by SOB).
		/// </summary>
		public string Pools(string[] f)
		{
			Account a = main.Auth(f);
			if (a == null) return Main.LoginAgain;
			var pools = masters.Pools.Where(p => p.Id != FirstDraw).Select(p => "[pool][pool_data]"
				+ Main.F(p.Id, p.Name, p.Desc, p.Tab, p.Silver, p.Gold, p.Pic, p.Vip, p.Start, p.End) + "[/pool_data]"
				+ "[display]" + string.Join(SOB, p.Contents.Select(c => "[obj]" + Obj(c) + "[/obj]")) + "[/display][/pool]");
			return "[data][pool_list]" + string.Join(Main.REC, pools) + "[/pool_list][/data]";
		}

		string Obj(string[] c)
		{
			if (c[0] == "pet") {
				Species s = masters.Pet(c[1]);
				return Main.F(s.Id, "pet", s.Rare, s.Name);
			}
			EquipKind k = masters.Equip(c[1]);
			return Main.F(k.Id, "equip", k.Rare, k.Name);
		}

		/// <summary>
		/// "drawsystem;&lt;ID&gt;;&lt;KEY&gt;;&lt;pool typeId|firstdraw&gt;;&lt;1|2|3&gt;": 1, 5 or 10 draws, each uniformly
		/// from the pool's contents, for its cost each in gold (gold cost above 0) or silver. firstdraw only while
		/// FirstDraw is "0", which it sets to "1". basic, draw_pets (PET segments) and draw_equips ([equip] records).
		/// </summary>
		public string Draw(string[] f)
		{
			Account a = main.Auth(f);
			if (a == null) return Main.LoginAgain;
			Pool pool = f.Length > 4 ? masters.Pool(f[3]) : null;
			if (pool == null) return Main.Alert("No such pool");
			int count = f[4] == "1" ? 1 : f[4] == "2" ? 5 : f[4] == "3" ? 10 : 0;
			if (count == 0) return Main.Alert("No such draw");
			if (a.VipType < pool.Vip) return Main.Alert("This pool needs VIP " + pool.Vip);
			if (pool.Id == FirstDraw && a.FirstDraw != "0") return Main.Alert("The first draw is already done");
			bool gold = pool.Gold > 0;
			int cost = (gold ? pool.Gold : pool.Silver) * count;
			if ((gold ? a.MoneyGold : a.MoneySilver) < cost) return Main.Alert(gold ? "Not enough gold" : "Not enough silver");
			if (gold) {
				a.MoneyGold -= cost;
				a.GoldUsed += cost;
			} else {
				a.MoneySilver -= cost;
			}
			var pets = new List<OwnedPet>();
			var equips = new List<OwnedEquip>();
			for (int i = 0; i < count; i++) {
				string[] c = pool.Contents[random.Next(pool.Contents.Count)];
				if (c[0] == "pet") {
					pets.Add(store.AddPet(a, c[1]));
				} else {
					var e = new OwnedEquip { Uuid = store.NewUuid(), Kind = c[1] };
					a.Equipment.Add(e);
					equips.Add(e);
				}
			}
			if (pool.Id == FirstDraw) a.FirstDraw = "1";
			store.Save();
			return "[data][basic]" + main.PlayerBlock(a) + "[/basic]"
				+ "[draw_pets]" + string.Join(Main.REC, pets.Select(p => main.PetSegment(a, p))) + "[/draw_pets]"
				+ "[draw_equips]" + string.Join(Main.REC, equips.Select(e => "[equip]" + main.EquipRecord(e) + "[/equip]")) + "[/draw_equips][/data]";
		}
	}
}
