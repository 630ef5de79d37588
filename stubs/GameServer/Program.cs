// The game server and download server stand-in, written for this project (the real server is not rebuilt).
using System;
using System.IO;

namespace GameServer
{
	/// <summary>
	/// Usage: GameServer.exe &lt;port&gt; [stateFolder [ownerPid]]. Port 0 picks a free port; the line
	/// "listening &lt;port&gt;" tells which. With an owner, the server ends when that process does.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port;
			if (args.Length < 1 || !int.TryParse(args[0], out port) || port < 0 || port > 65535) {
				Console.Error.WriteLine("usage: GameServer.exe <port> [stateFolder]");
				return 2;
			}
			string exeDir = AppDomain.CurrentDomain.BaseDirectory;
			string stateFolder = args.Length > 1 ? args[1] : Environment.GetEnvironmentVariable("GAME_SERVER_STATE");
			if (string.IsNullOrEmpty(stateFolder))
				stateFolder = Path.Combine(exeDir, "state");

			if (args.Length > 2)
				new System.Threading.Thread(() => WatchOwner(int.Parse(args[2]))) { IsBackground = true }.Start();
			var store = new Store(stateFolder);
			var masters = new Masters(Path.Combine(exeDir, "data"));
			var server = new Server(store, new Download(Path.Combine(exeDir, "data", "download")), masters);
			server.Run(port);
			return 0;
		}

		// Mono cannot wait for a process it did not start, so the owner's /proc entry is looked at once a second.
		static void WatchOwner(int pid)
		{
			while (Directory.Exists("/proc/" + pid))
				System.Threading.Thread.Sleep(1000);
			Environment.Exit(0);
		}
	}
}
