// The game server and download server stand-in, written for this project (the real server is not rebuilt).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
	/// <summary>
	/// HTTP on 127.0.0.1 with a TcpListener, one request per connection. Requests are dispatched on the path's last
	/// segments whatever the host: ".../&lt;name&gt;.php" (encrypted form field "action", then the encrypted values of
	/// the array fields "&lt;field&gt;[]"), ".../download/version.txt" and ".../download/&lt;folder&gt;/&lt;name&gt;".
	/// Anything else is 404.
	/// </summary>
	public class Server
	{
		readonly Store store;
		readonly Download download;
		readonly Dictionary<string, Func<string[], string>> commands;
		int port;

		public Server(Store store, Download download, Masters masters)
		{
			this.store = store;
			this.download = download;
			var login = new Login(store, download, () => "http://127.0.0.1:" + port + "/project2/");
			var main = new Main(store, masters);
			var missions = new Missions(store, masters, main);
			var battle = new Battle(store, masters, main);
			var items = new Items(store, masters, main);
			var profile = new Profile(store, masters, main);
			var social = new Social(store, masters, main);
			var barracks = new Barracks(store, masters, main);
			var merchants = new Merchants(store, masters, main);
			commands = new Dictionary<string, Func<string[], string>> {
				{ "register", login.Register },
				{ "transfer", login.Transfer },
				{ "logincheck", login.LoginCheck },
				{ "login", main.Login },
				{ "alldata", main.AllData },
				{ "stage", missions.Stage },
				{ "stagemap", missions.StageMap },
				{ "battleskip", missions.BattleSkip },
				{ "battle", battle.Play },
				{ "rank", main.Rank },
				{ "itemlist", items.List },
				{ "itemuse", items.Use },
				{ "drawdata", items.Pools },
				{ "drawsystem", items.Draw },
				{ "purchaselist", items.ShopList },
				{ "purchaseitem", items.Buy },
				{ "changename", profile.ChangeName },
				{ "achievementrewardget", profile.RewardGet },
				{ "achievementset", profile.Set },
				{ "atlas", profile.Atlas },
				{ "sendmailtext", social.SendMail },
				{ "maildelete", social.DeleteMail },
				{ "giftbox", social.GiftBox },
				{ "giftget", social.GiftGet },
				{ "friendlist", social.FriendList },
				{ "friendrequest", social.FriendRequest },
				{ "friendaccept", social.FriendAccept },
				{ "frienddelete", social.FriendDelete },
				{ "petdata", barracks.PetData },
				{ "equipdata", barracks.EquipData },
				{ "teamdata", barracks.TeamData },
				{ "teamupdate", barracks.TeamUpdate },
				{ "petequip", barracks.PetEquip },
				{ "petupgrade", barracks.PetUpgrade },
				{ "petevolveneedsitem", barracks.EvolveNeeds },
				{ "petevolve", barracks.Evolve },
				{ "equipupgradeneeds", barracks.EquipNeeds },
				{ "equipupgrade", barracks.EquipUpgrade },
				{ "equipevolve", barracks.EquipEvolve },
				{ "sellthings", barracks.Sell },
				{ "merchant", merchants.List },
				{ "merchantteam", merchants.List },
				{ "merchantstart", merchants.Start },
				{ "merchantcancel", merchants.Cancel },
				{ "merchantconfirm", merchants.Confirm },
			};
		}

		public void Run(int wantedPort)
		{
			var listener = new TcpListener(IPAddress.Loopback, wantedPort);
			listener.Start();
			port = ((IPEndPoint)listener.LocalEndpoint).Port;
			Console.Out.WriteLine("listening " + port);
			Console.Out.Flush();
			while (true) {
				TcpClient client = listener.AcceptTcpClient();
				new Thread(() => Serve(client)) { IsBackground = true }.Start();
			}
		}

		void Serve(TcpClient client)
		{
			using (client) {
				try {
					client.ReceiveTimeout = client.SendTimeout = 10000;
					NetworkStream s = client.GetStream();
					Request r = Request.Read(s);
					if (r == null) return;
					string what = "";
					Response res;
					try {
						lock (store) res = Route(r, ref what);
					} catch (Exception e) {
						Console.Error.WriteLine(e);
						res = Response.Error(500);
					}
					res.Write(s);
					Console.Error.WriteLine(r.Method + " " + r.Path + what + " -> " + res.Status);
				} catch (Exception e) {
					Console.Error.WriteLine("connection: " + e.Message);
				}
			}
		}

		Response Route(Request r, ref string what)
		{
			string[] seg = r.Path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			int n = seg.Length;
			if (n >= 1 && seg[n - 1].EndsWith(".php", StringComparison.Ordinal)) {
				string name = seg[n - 1].Substring(0, seg[n - 1].Length - 4);
				Func<string[], string> command;
				if (!commands.TryGetValue(name, out command)) return Response.Error(404);
				string plain = Wire.Decrypt(r.Field("action"));
				// Fields keep their positions (plain Split, not SplitUtility.SplitString, which drops empty fields).
				string[] fields = plain == null ? null : plain.Split(';');
				if (fields == null || fields[0] != name) return Response.Error(400);
				// Array fields ("mail[]", "gift[]"...), each value encrypted, follow the action's fields, grouped by name in
				// the order the names first appear (a Dictionary never removed from enumerates in insertion order).
				var values = new List<string>(fields);
				foreach (KeyValuePair<string, List<string>> field in r.Form) {
					if (!field.Key.EndsWith("[]", StringComparison.Ordinal)) continue;
					foreach (string v in field.Value) {
						string value = Wire.Decrypt(v);
						if (value == null) return Response.Error(400);
						values.Add(value);
					}
				}
				fields = values.ToArray();
				what = " " + name;
				return Response.Text(Wire.Encrypt(command(fields)));
			}
			if (n >= 2 && seg[n - 2] == "download" && seg[n - 1] == "version.txt")
				return Response.Text(download.VersionText());
			if (n >= 3 && seg[n - 3] == "download") {
				byte[] served = download.Served(seg[n - 2], seg[n - 1]);
				return served == null ? Response.Error(404) : Response.Bytes(served);
			}
			return Response.Error(404);
		}
	}
}
