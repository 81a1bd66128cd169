// Stand-in for the game's gate and play servers: the console program. It starts both servers on the address and
// ports of gameserver.settings and runs until stopped (Ctrl+C or SIGTERM).
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			ServerSettings settings = ServerSettings.Load(Path.Combine(AppContext.BaseDirectory, "gameserver.settings"));
			StandInServer server = new StandInServer(settings);
			server.Log = line => Console.WriteLine("[server] " + line);
			if (!server.Start())
				return 1;
			Console.WriteLine("[server] gate server on " + settings.Host + ":" + server.GatePort + ", play server on " + settings.Host + ":" + server.PlayPort);

			ManualResetEvent stop = new ManualResetEvent(false);
			Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
			AppDomain.CurrentDomain.ProcessExit += (sender, e) => server.Stop();
			stop.WaitOne();
			server.Stop();
			return 0;
		}
	}
}
