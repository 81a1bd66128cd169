// Stand-in for the game's gate and play servers: their settings, read from gameserver.settings beside the program
// (key = value); an environment variable GAMESERVER_<key> overrides a value.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace GameServer
{
	public class ServerSettings
	{
		public string Host = "127.0.0.1";
		public int GatePort = 0;
		public int PlayPort = 0;
		// The attendance event the server runs: its first and last day (UTC); none when not set.
		public DateTime DailyEventStart;
		public DateTime DailyEventEnd;
		public string Tables = "";
		public string Save = "";
		public string Notice = "";

		public static ServerSettings Load(string path)
		{
			Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			if (File.Exists(path))
			{
				foreach (string raw in File.ReadAllLines(path))
				{
					string line = raw.Trim();
					int eq = line.IndexOf('=');
					if (line.StartsWith("#") || eq <= 0)
						continue;
					values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
				}
			}
			Func<string, string, string> get = (key, fallback) =>
			{
				string env = Environment.GetEnvironmentVariable("GAMESERVER_" + key);
				if (!string.IsNullOrEmpty(env))
					return env;
				return values.TryGetValue(key, out string value) ? value : fallback;
			};
			string dir = Path.GetDirectoryName(Path.GetFullPath(path));
			ServerSettings settings = new ServerSettings();
			settings.Host = get("Host", settings.Host);
			settings.GatePort = int.Parse(get("GatePort", "0"));
			settings.PlayPort = int.Parse(get("PlayPort", "0"));
			string[] daily = get("DailyEvent", "").Split(new[] { ' ', '/' }, StringSplitOptions.RemoveEmptyEntries);
			if (daily.Length == 2)
			{
				settings.DailyEventStart = DateTime.Parse(daily[0], CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal).Date;
				settings.DailyEventEnd = DateTime.Parse(daily[1], CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal).Date.AddDays(1);
			}
			settings.Tables = Resolve(dir, get("Tables", ""));
			settings.Save = Resolve(dir, get("Save", ""));
			settings.Notice = get("Notice", "");
			return settings;
		}

		static string Resolve(string dir, string value)
		{
			return string.IsNullOrEmpty(value) ? "" : Path.GetFullPath(Path.Combine(dir, value));
		}
	}
}
