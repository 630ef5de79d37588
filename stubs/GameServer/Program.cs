// The game server and download server stand-in, written for this project (the real server is not rebuilt).
using System;
using System.IO;

namespace GameServer
{
	/// <summary>Usage: GameServer.exe &lt;port&gt; [stateFolder]. Port 0 picks a free port; the line "listening &lt;port&gt;" tells which.</summary>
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

			var store = new Store(stateFolder);
			var server = new Server(store, new Download(Path.Combine(exeDir, "data", "download")));
			server.Run(port);
			return 0;
		}
	}
}
