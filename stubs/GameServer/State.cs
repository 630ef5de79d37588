// The game server and download server stand-in, written for this project (the real server is not rebuilt).
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;

namespace GameServer
{
	/// <summary>One player. Later issues add pets, items and so on here as public fields.</summary>
	public class Account
	{
		public string ID;			// 9 digits, first non-zero
		public string KEY;			// 16 alphanumerics, the session secret
		public string TransferCode;	// 5 alphanumerics (upper case and digits)
		public string Name;
		public string FirstDraw = "0";	// "0" until the first draw: the client then runs the tutorial
		public string Uuid = "-1";	// the Xiaomi UUID sent with register, or -1
	}

	/// <summary>Everything saved to accounts.xml.</summary>
	public class State
	{
		public List<Account> Accounts = new List<Account>();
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
			State.Accounts.Add(a);
			Save();
			return a;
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
