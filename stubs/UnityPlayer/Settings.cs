// Stand-in for the Unity player: its settings, read from player.settings beside the program; an environment
// variable of the same name with the prefix UNITYPLAYER_ overrides a value.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityPlayer
{
	public static class Settings
	{
		static Dictionary<string, string> s_values;

		static Dictionary<string, string> Values
		{
			get
			{
				if (s_values == null)
				{
					s_values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
					string path = Path.Combine(AppContext.BaseDirectory, "player.settings");
					if (File.Exists(path))
					{
						foreach (string raw in File.ReadAllLines(path))
						{
							string line = raw.Trim();
							int eq = line.IndexOf('=');
							if (line.StartsWith("#") || eq <= 0)
								continue;
							s_values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
						}
					}
				}
				return s_values;
			}
		}

		public static string Get(string key, string defaultValue = "")
		{
			string env = Environment.GetEnvironmentVariable("UNITYPLAYER_" + key);
			if (!string.IsNullOrEmpty(env))
				return env;
			return Values.TryGetValue(key, out string value) ? value : defaultValue;
		}

		public static void Set(string key, string value) { Values[key] = value; }
	}
}
