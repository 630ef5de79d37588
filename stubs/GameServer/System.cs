// The game server and download server stand-in, written for this project (the real server is not rebuilt).
using System.Linq;

namespace GameServer
{
	/// <summary>
	/// The System menu's commands (changename, achievementrewardget, achievementset, atlas) over
	/// data/achievements.txt, data/pets.txt and the account.
	/// </summary>
	public class Profile
	{
		readonly Store store;
		readonly Masters masters;
		readonly Main main;
		const string RenameCard = "00038";

		public Profile(Store store, Masters masters, Main main)
		{
			this.store = store;
			this.masters = masters;
			this.main = main;
		}

		/// <summary>
		/// "changename;&lt;ID&gt;;&lt;KEY&gt;;&lt;new name&gt;": the name, trimmed, for a Rename Card (item 00038); refused
		/// when blank or holding ';', '[' or ']'.
		/// </summary>
		public string ChangeName(string[] f)
		{
			Account a = main.Auth(f);
			if (a == null) return Main.LoginAgain;
			// A ';' in the name splits it into more fields.
			string name = f.Length > 3 ? string.Join(";", f.Skip(3)).Trim() : "";
			if (name.Length == 0) return Main.Alert("Please enter a name");
			if (name.IndexOfAny(new[] { ';', '[', ']' }) >= 0) return Main.Alert("A name can't hold ; [ or ]");
			OwnedItem card = a.Items.Find(i => i.Id == RenameCard);
			if (card == null || card.Count <= 0) return Main.Alert("You need a Rename Card");
			a.Name = name;
			card.Count--;
			store.Save();
			return "[data][/data][success]Name changed[/success]";
		}

		/// <summary>
		/// "achievementrewardget;&lt;ID&gt;;&lt;KEY&gt;;&lt;achievement id&gt;": the reward (silver or gold) of a reached
		/// achievement, once. PLAYER (not in [basic]), achieve, success_text.
		/// </summary>
		public string RewardGet(string[] f)
		{
			Account a = main.Auth(f);
			if (a == null) return Main.LoginAgain;
			AchievementKind k = f.Length > 3 ? masters.Achievements.Find(x => x.Id == f[3]) : null;
			if (k == null) return Main.Alert("No such achievement");
			main.Reach(a);
			if (!a.Achieved.Contains(k.Id)) return Main.Alert("This achievement isn't reached yet");
			if (a.AchieveGifts.Contains(k.Id)) return Main.Alert("This reward was already received");
			int value = int.Parse(k.RewardValue);
			if (k.RewardType == "Gold") a.MoneyGold += value;
			else a.MoneySilver += value;
			a.AchieveGifts.Add(k.Id);
			string reply = "[data]" + main.PlayerBlock(a) + main.AchieveBlock(a)
				+ "[success_text]Reward received: " + k.RewardValue + " " + k.RewardType + "[/success_text][/data]";
			store.Save();
			return reply;
		}

		/// <summary>"achievementset;&lt;ID&gt;;&lt;KEY&gt;;&lt;achievement id|0&gt;": a reached achievement's name as the title; 0 clears it.</summary>
		public string Set(string[] f)
		{
			Account a = main.Auth(f);
			if (a == null) return Main.LoginAgain;
			if (f.Length > 3 && f[3] == "0") {
				a.AchieveName = "0";
			} else {
				AchievementKind k = f.Length > 3 ? masters.Achievements.Find(x => x.Id == f[3]) : null;
				if (k == null) return Main.Alert("No such achievement");
				main.Reach(a);
				if (!a.Achieved.Contains(k.Id)) return Main.Alert("This achievement isn't reached yet");
				a.AchieveName = k.Name;
			}
			store.Save();
			return "[data][/data][success]Title changed[/success]";
		}

		/// <summary>
		/// "atlas;&lt;ID&gt;;&lt;KEY&gt;": a PET segment for each species ever owned or owned now (data/pets.txt order), the
		/// species itself at its max level: uuid 0, exp = max exp, max_data for final_data, no equip_data, no sell value,
		/// every passive reached. The client puts each in catalogue slot int(species id) - 1.
		/// </summary>
		public string Atlas(string[] f)
		{
			Account a = main.Auth(f);
			if (a == null) return Main.LoginAgain;
			string sell = Main.F(Enumerable.Repeat((object)0, 17).ToArray());
			return "[data]" + string.Join(Main.REC, main.Seen(a).Select(s => {
				Main.Stats c = Main.Current(s, s.MaxLv);
				return "[is_pet]1[/is_pet][pet_data]" + Main.PetData(s, "0", s.MaxExp, s.MaxLv, "0", "0") + "[/pet_data]"
					+ "[skill_data]" + Main.F(s.SkillName, s.SkillDetail) + "[/skill_data]"
					+ "[max_data]" + Main.F(c.Hp, c.Atk, c.Matk, c.Def, c.Mdef, c.Spd, c.Crit) + "[/max_data]"
					+ "[sell_data]" + sell + "[/sell_data]"
					+ "[passive_skill_data]" + Main.Passives(s, s.MaxLv) + "[/passive_skill_data]";
			})) + "[/data]";
		}
	}
}
