// The game server and download server stand-in, written for this project (the real server is not rebuilt).
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;

namespace GameServer
{
	/// <summary>
	/// One player. Fields added after accounts were first saved have initialisers, so an older accounts.xml still
	/// loads (XmlSerializer leaves a missing element at its initial value); Store fills in what the initialisers can't.
	/// </summary>
	public class Account
	{
		public string ID;			// 9 digits, first non-zero
		public string KEY;			// 16 alphanumerics, the session secret
		public string TransferCode;	// 5 alphanumerics (upper case and digits)
		public string Name;
		public string FirstDraw = "0";	// "0" until the first draw: the client then runs the tutorial
		public string Uuid = "-1";	// the Xiaomi UUID sent with register, or -1

		public int Exp;				// player exp, levels from txt/value_exp
		public int MoneyGold;
		public int MoneySilver;
		public int VipType = 1;		// VIP level: txt/vip entry n - 1 is where level n starts, the first at 0 paid
		public int VipPaid;			// paid total, compared with txt/vip
		public int Sp = Store.SpMax, SpMax = Store.SpMax;
		public long SpTime;			// unix seconds from which the next SP point is counted (while Sp < SpMax)
		public int Bp = Store.BpMax, BpMax = Store.BpMax;
		public long BpTime;
		public string AchieveName = "0";	// the title in use, "0" = none
		public int PvpScore;
		public int GoldUsed;		// gold spent in the shop and on draws (the money ranking)
		public List<string> Achieved = new List<string>();		// achievement ids reached
		public List<string> AchieveGifts = new List<string>();	// achievement ids whose reward was taken
		public int Caravans;		// caravan trips finished
		public List<CaravanTeam> CaravanTeams = new List<CaravanTeam>();	// 4 slots once Merchants.Slots has run

		public int Tickets = Store.Tickets;	// raid tickets
		public List<string> Cleared = new List<string>();	// battle ids of the stage difficulties won
		public string RunDay = "";		// the UTC day (yyyy-MM-dd) that Runs counts
		public List<string> Runs = new List<string>();	// a stage id for each run of it on RunDay

		public List<OwnedPet> Pets = new List<OwnedPet>();
		public List<string> Atlas = new List<string>();	// species ids ever owned (see Store.AddPet)
		public List<OwnedItem> Items = new List<OwnedItem>();
		public List<OwnedEquip> Equipment = new List<OwnedEquip>();
		public List<Team> Teams = new List<Team>();
		/// <summary>Pop-up messages not shown yet; login sends them once and empties the queue.</summary>
		public List<PopUp> Messages = new List<PopUp>();
		public List<Mail> Mails = new List<Mail>();
		public List<Gift> Gifts = new List<Gift>();
		public List<Friend> Friends = new List<Friend>();
		public long LastLogin;		// unix seconds of the last login command

		public OwnedPet Pet(string uuid) { return Pets.Find(p => p.Uuid == uuid); }
		public void Give(string item, int count)
		{
			OwnedItem owned = Items.Find(i => i.Id == item);
			if (owned == null) Items.Add(owned = new OwnedItem { Id = item });
			owned.Count += count;
		}
		public bool InTeam(string uuid) { return Teams.Exists(t => t.Pets.Contains(uuid)); }
		/// <summary>The last team marked in use, as the client picks it; the first team if none is.</summary>
		public Team TeamInUse() { Team t = Teams.FindLast(x => x.LastUse == "1"); return t ?? (Teams.Count > 0 ? Teams[0] : null); }
	}

	/// <summary>A pet the player owns: an instance of a species of data/pets.txt.</summary>
	public class OwnedPet
	{
		public string Uuid;
		public string Species;		// 5-digit id of data/pets.txt
		public int Exp;
		public string Lock = "0";	// "1" = locked (not usable as upgrade feed)
	}

	/// <summary>A piece of equipment the player owns: an instance of a kind of data/equipment.txt.</summary>
	public class OwnedEquip
	{
		public string Uuid;
		public string Kind;			// 5-digit id of data/equipment.txt (also its picture)
		public int Level = 1;
		public string Evolved = "0";
		public string Owner = "0";	// uuid of the pet wearing it, or "0"
	}

	/// <summary>A caravan slot: the merchant on the road ("0" while free), its guard pet and whether it comes back.</summary>
	public class CaravanTeam
	{
		public string Merchant = "0";	// uuid of data/merchants.txt, or "0"
		public string Guard = "0";		// pet uuid, or "0"
		public long Start, End;			// unix seconds
		public bool Success;			// decided at the start by the merchant's success rate
	}

	/// <summary>Items of one kind of data/items.txt in the bag.</summary>
	public class OwnedItem
	{
		public string Id;
		public int Count;
	}

	/// <summary>A team: 6 slots of pet uuids or "0".</summary>
	public class Team
	{
		public string Name;
		public string LastUse = "0";	// "1" = the team in use
		public List<string> Pets = new List<string>();
	}

	/// <summary>A pop-up (gift) message: imgLink is an image path such as icon_item/money_silver, frame copper/silver/gold.</summary>
	public class PopUp
	{
		public string Title, Name, ImgLink, ShowQuan = "0", Frame = "copper";
	}

	/// <summary>A mail in the player's box; From is the sender's account ID, "0" for the system.</summary>
	public class Mail
	{
		public string Id, From, FromName, Title, Content;
		public long Created, Expires;	// unix seconds
	}

	/// <summary>
	/// A gift in the gift box: Kind "silver", "gold" or "item:&lt;items.txt id&gt;", Value of it; Img a full image path
	/// such as icon_item/money_silver.
	/// </summary>
	public class Gift
	{
		public string Id, Title, Kind, Desc, Img;
		public int Value;
		public long Created, Expires;	// unix seconds, Expires 0 = never
	}

	/// <summary>A friend record; the other account holds the mirror record for this one.</summary>
	public class Friend
	{
		public string Id;		// the record id
		public string Other;	// the other account's ID
		public string Status;	// "0" a request waiting for me, "1" friend, "2" my request waiting for them
	}

	/// <summary>Everything saved to accounts.xml.</summary>
	public class State
	{
		public List<Account> Accounts = new List<Account>();
		/// <summary>The next uuid (pets, equipment, mails, gifts, friend records); uuids are unique over all accounts.</summary>
		public int NextUuid = 100001;
	}

	/// <summary>The state in memory, loaded at start and saved after each change. Callers hold the lock of the Store.</summary>
	public class Store
	{
		public readonly State State;
		readonly string file;
		static readonly XmlSerializer Xml = new XmlSerializer(typeof(State));

		public Store(string folder)
		{
			Directory.CreateDirectory(folder);
			file = Path.Combine(folder, "accounts.xml");
			if (File.Exists(file)) {
				using (var f = File.OpenRead(file)) State = (State)Xml.Deserialize(f);
			} else {
				State = new State();
			}
		}

		public void Save()
		{
			var mem = new MemoryStream();
			Xml.Serialize(mem, State);
			string tmp = file + ".tmp";
			File.WriteAllBytes(tmp, mem.ToArray());
			if (File.Exists(file)) File.Delete(file);
			File.Move(tmp, file);
		}

		public Account Find(string id)
		{
			return State.Accounts.Find(a => a.ID == id);
		}

		/// <summary>A new account with a unique ID, a random KEY and transfer code; the state is saved.</summary>
		public Account Create(string name, string uuid)
		{
			string id;
			do id = Random("123456789", 1) + Random("0123456789", 8); while (Find(id) != null);
			var a = new Account {
				ID = id, KEY = Random(Alnum, 16), TransferCode = Random("ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789", 5),
				Name = name, Uuid = uuid
			};
			GiveStarter(a);
			a.Messages.Add(new PopUp { Title = "Welcome gift", Name = "Silver", ImgLink = "icon_item/money_silver", ShowQuan = WelcomeSilver.ToString(), Frame = "silver" });
			long now = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			a.Mails.Add(new Mail {
				Id = NewUuid(), From = "0", FromName = "System", Title = "Welcome",
				Content = "Welcome, hero! Your gift box holds a few presents to start with.", Created = now, Expires = now + 30 * Day
			});
			a.Gifts.Add(new Gift {
				Id = NewUuid(), Title = "Starter silver", Kind = "silver", Value = 500, Created = now,
				Desc = "Silver for new players", Img = "icon_item/money_silver"
			});
			a.Gifts.Add(new Gift {
				Id = NewUuid(), Title = "Weekend gold", Kind = "gold", Value = 10, Created = now, Expires = now + 7 * Day,
				Desc = "Gold for this week", Img = "icon_item/money_gold"
			});
			State.Accounts.Add(a);
			Save();
			return a;
		}

		public const int SpMax = 100, BpMax = 10, WelcomeSilver = 5000, Tickets = 10, Day = 86400;

		public string NewUuid() { return (State.NextUuid++).ToString(); }

		/// <summary>A new pet of the species with a new uuid, added to the account's pets; the species goes into its Atlas.</summary>
		public OwnedPet AddPet(Account a, string species)
		{
			var p = new OwnedPet { Uuid = NewUuid(), Species = species };
			a.Pets.Add(p);
			if (!a.Atlas.Contains(species)) a.Atlas.Add(species);
			return p;
		}

		/// <summary>
		/// The starter kit: pets 00001..00003 of data/pets.txt in team 1 (in use), empty teams 2 and 3, equipment 00001
		/// (worn by the first pet) and 00002, 50 gold and 5000 silver (the welcome gift), items of data/items.txt: 2 Stamina
		/// Potions 00033, a Rename Card 00038 and a Silver Pouch 00040; exp 0, VIP 1, SP/BP full.
		/// </summary>
		void GiveStarter(Account a)
		{
			foreach (string species in new[] { "00001", "00002", "00003" })
				AddPet(a, species);
			a.Equipment.Add(new OwnedEquip { Uuid = NewUuid(), Kind = "00001", Owner = a.Pets[0].Uuid });
			a.Equipment.Add(new OwnedEquip { Uuid = NewUuid(), Kind = "00002" });
			for (int t = 1; t <= 3; t++) {
				var team = new Team { Name = "Team " + t, LastUse = t == 1 ? "1" : "0" };
				for (int i = 0; i < 6; i++) team.Pets.Add(t == 1 && i < a.Pets.Count ? a.Pets[i].Uuid : "0");
				a.Teams.Add(team);
			}
			a.MoneyGold = 50;
			a.MoneySilver = WelcomeSilver;
			a.Give("00033", 2);
			a.Give("00038", 1);
			a.Give("00040", 1);
		}

		const string Alnum = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
		static readonly RandomNumberGenerator Rng = RandomNumberGenerator.Create();

		static string Random(string alphabet, int length)
		{
			var bytes = new byte[length];
			Rng.GetBytes(bytes);
			var sb = new StringBuilder(length);
			foreach (byte b in bytes) sb.Append(alphabet[b % alphabet.Length]);
			return sb.ToString();
		}
	}
}
