// Stand-in for the Unity player: the phone's screen and touch. Commands typed on the player's standard input (or
// piped in from a file), one a line, run in game time between frames (the player's clock: it runs on while the game
// is paused or slowed by Time.timeScale):
//   tap PATH            a tap (UICamera.Click) on the active object at the hierarchy path PATH, once it is active
//                       (waits up to 30 s of game time, else says it never was); on a touch pad, a short touch
//   hold PATH SECONDS   a finger kept on the touch pad at PATH for SECONDS of game time; the next commands go on
//                       meanwhile, so two pads can be held together
//   screen              prints each shown panel with the text of the labels under it, and the paths a tap reaches
//   wait SECONDS        lets game time pass before the next command
//   type TEXT           the phone's keyboard: types TEXT into the input field that the last tap selected
// A path is the names from the root down, separated by '/'; where siblings share a name, "name#2" is the second.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace UnityPlayer
{
	public class Commands
	{
		const float TapWait = 30.0f;
		const float ShortTouch = 0.1f;

		readonly ConcurrentQueue<string> m_lines = new ConcurrentQueue<string>();
		readonly List<KeyValuePair<Joystick, float>> m_fingers = new List<KeyValuePair<Joystick, float>>();
		string m_current;
		float m_since;

		/// <summary>Queues a command line; it runs once the commands before it are done.</summary>
		public void Add(string line) { m_lines.Enqueue(line); }

		/// <summary>True while no command runs or waits to run.</summary>
		public bool Idle { get { return m_current == null && m_lines.IsEmpty; } }

		/// <summary>Runs what the commands do before a frame: lifts fingers whose time is up, then runs commands until one waits.</summary>
		public void Step()
		{
			for (int i = m_fingers.Count - 1; i >= 0; --i)
			{
				Joystick pad = m_fingers[i].Key;
				if (pad == null || Time.unscaledTime >= m_fingers[i].Value)
				{
					m_fingers.RemoveAt(i);
					// the pad is let go when no other finger is still on it
					if (pad != null && !m_fingers.Exists(f => f.Key == pad && Time.unscaledTime < f.Value))
						pad.Touch(false);
				}
			}
			while (true)
			{
				if (m_current == null)
				{
					if (!m_lines.TryDequeue(out m_current))
						return;
					m_since = Time.unscaledTime;
				}
				if (!Run(m_current.Trim(), Time.unscaledTime - m_since))
					return;
				m_current = null;
			}
		}

		// Runs a command; false while it still waits (it is run again before the next frame).
		bool Run(string line, float waited)
		{
			int space = line.IndexOf(' ');
			string verb = space < 0 ? line : line.Substring(0, space);
			string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
			switch (verb)
			{
			case "":
				return true;
			case "screen":
				Console.Write(Screen());
				return true;
			case "wait":
				return waited >= Seconds(rest);
			case "type":
				if (UICamera.selectedObject != null && UICamera.selectedObject.GetComponent<UIInput>() != null)
					UICamera.Notify(UICamera.selectedObject, "OnInput", rest);
				else
					Console.WriteLine("[player] no input field is selected to type into");
				return true;
			case "tap":
			case "hold":
				{
					string path = rest;
					float seconds = ShortTouch;
					if (verb == "hold")
					{
						int last = rest.LastIndexOf(' ');
						path = last < 0 ? rest : rest.Substring(0, last);
						seconds = last < 0 ? 0.0f : Seconds(rest.Substring(last + 1));
					}
					GameObject go = Find(path);
					if (go == null || !Touchable(go))
					{
						if (waited < TapWait)
							return false;
						Console.WriteLine("[player] " + path + " was never active");
						return true;
					}
					Joystick pad = go.GetComponent<Joystick>();
					if (pad != null)
					{
						pad.Touch(true);
						m_fingers.Add(new KeyValuePair<Joystick, float>(pad, Time.unscaledTime + seconds));
					}
					else if (verb == "tap")
						UICamera.Click(go);
					else
						Console.WriteLine("[player] " + path + " is not a touch pad");
					return true;
				}
			default:
				Console.WriteLine("[player] unknown command '" + line + "' (tap PATH, hold PATH SECONDS, screen, wait SECONDS, type TEXT)");
				return true;
			}
		}

		static float Seconds(string text)
		{
			float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds);
			return seconds;
		}

		static List<Transform> Roots()
		{
			List<Transform> roots = new List<Transform>();
			foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
				if (t.parent == null)
					roots.Add(t);
			return roots;
		}

		static IEnumerable<Transform> Children(Transform t)
		{
			foreach (Transform child in t)
				yield return child;
		}

		/// <summary>The active object at the path, or null.</summary>
		public static GameObject Find(string path)
		{
			IEnumerable<Transform> level = Roots();
			Transform found = null;
			foreach (string part in path.Trim('/').Split('/'))
			{
				string name = part;
				int nth = 1;
				int hash = part.LastIndexOf('#');
				if (hash > 0 && int.TryParse(part.Substring(hash + 1), out nth))
					name = part.Substring(0, hash);
				found = null;
				foreach (Transform t in level)
				{
					if (t.name == name && t.gameObject.activeInHierarchy && --nth == 0)
					{
						found = t;
						break;
					}
				}
				if (found == null)
					return null;
				level = Children(found);
			}
			return found.gameObject;
		}

		/// <summary>The path that Find takes back to the object.</summary>
		public static string PathOf(Transform t)
		{
			IEnumerable<Transform> siblings = t.parent == null ? Roots() : Children(t.parent);
			int nth = 0;
			int count = 0;
			foreach (Transform s in siblings)
			{
				if (s.name != t.name || !s.gameObject.activeInHierarchy)
					continue;
				++count;
				if (s == t)
					nth = count;
			}
			string part = count > 1 ? t.name + "#" + nth : t.name;
			return t.parent == null ? part : PathOf(t.parent) + "/" + part;
		}

		// The panel that shows the object: the nearest UIPanel above it (or on it).
		static UIPanel PanelOf(Transform t)
		{
			for (; t != null; t = t.parent)
			{
				UIPanel panel = t.GetComponent<UIPanel>();
				if (panel != null)
					return panel;
			}
			return null;
		}

		static bool Shown(Transform t)
		{
			for (UIPanel panel = PanelOf(t); panel != null; panel = PanelOf(panel.transform.parent))
				if (panel.alpha <= 0.0f)
					return false;
			return t.gameObject.activeInHierarchy;
		}

		// A touch reaches the object: it is shown, its collider is on, and it is a touch pad or takes NGUI's touch events.
		static bool Touchable(GameObject go)
		{
			Collider collider = go.GetComponent<Collider>();
			if (!Shown(go.transform) || collider == null || !collider.enabled)
				return false;
			if (go.GetComponent<Joystick>() != null)
				return true;
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
				foreach (string message in new[] { "OnClick", "OnPress", "OnSelect" })
					if (mb.enabled && Engine.FindMethod(mb.GetType(), message) != null)
						return true;
			return false;
		}

		/// <summary>What the screen shows: each shown panel with the text of the shown labels under it, then what a tap reaches.</summary>
		public static string Screen()
		{
			StringBuilder text = new StringBuilder();
			List<string> taps = new List<string>();
			Dictionary<UIPanel, List<string>> labels = new Dictionary<UIPanel, List<string>>();
			List<UIPanel> panels = new List<UIPanel>();
			List<string> loose = new List<string>();
			foreach (Transform root in Roots())
			{
				foreach (Transform t in root.GetComponentsInChildren<Transform>())
				{
					if (!Shown(t))
						continue;
					UIPanel own = t.GetComponent<UIPanel>();
					if (own != null && own.enabled)
					{
						panels.Add(own);
						labels[own] = new List<string>();
					}
					UILabel label = t.GetComponent<UILabel>();
					if (label != null && label.enabled && label.text.Length > 0)
					{
						UIPanel panel = PanelOf(t);
						(panel != null && labels.ContainsKey(panel) ? labels[panel] : loose).Add(t.name + ": " + label.text.Replace("\n", "\\n"));
					}
					if (Touchable(t.gameObject))
						taps.Add(PathOf(t));
				}
			}
			text.AppendLine("[screen] scene '" + Application.loadedLevelName + "'");
			foreach (UIPanel panel in panels)
			{
				DerivedPanel derived = panel as DerivedPanel;
				text.AppendLine("[screen] panel " + PathOf(panel.transform) + (derived != null ? " (" + derived.type + ")" : ""));
				foreach (string line in labels[panel])
					text.AppendLine("[screen]   " + line);
			}
			foreach (string line in loose)
				text.AppendLine("[screen] " + line);
			foreach (string path in taps)
				text.AppendLine("[screen] tap " + path);
			return text.ToString();
		}
	}
}
