// Stand-in for the Unity engine (UnityEngine): assets and their loading. Resources.Load reads the data files shipped
// with the game (Data/Resources beside the program: text becomes a TextAsset); art that is not shipped comes back as
// a blank placeholder object of the asked type. WWW reads local files, and the URLs listed in Data/UrlMap.txt from
// folders on this machine (asset bundles: folders of files); it reaches no other host. AsyncOperation tracks a scene
// load. Nothing is decoded or drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		byte[] m_bytes = new byte[0];

		public TextAsset() { }
		public TextAsset(string text) { m_bytes = Encoding.UTF8.GetBytes(text ?? ""); }

		internal static TextAsset FromBytes(string name, byte[] bytes) { return new TextAsset { name = name, m_bytes = bytes }; }

		public byte[] bytes { get { return m_bytes; } }

		public string text
		{
			get
			{
				int skip = m_bytes.Length >= 3 && m_bytes[0] == 0xEF && m_bytes[1] == 0xBB && m_bytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(m_bytes, skip, m_bytes.Length - skip);
			}
		}

		public override string ToString() { return text; }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; } = 1;
		public virtual int height { get; set; } = 1;
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		public byte[] data { get; private set; } = new byte[0];

		public bool LoadImage(byte[] bytes)
		{
			data = bytes ?? new byte[0];
			return data.Length > 0;
		}

		public byte[] EncodeToPNG() { return data; }
	}

	public sealed class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> m_colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();

		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			foreach (KeyValuePair<string, Color> kv in source.m_colors) m_colors[kv.Key] = kv.Value;
			foreach (KeyValuePair<string, Texture> kv in source.m_textures) m_textures[kv.Key] = kv.Value;
		}
		public Material() { }

		public Shader shader { get; set; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get; set; }
		public Vector2 mainTextureScale { get; set; } = Vector2.one;

		public void SetColor(string propertyName, Color value) { m_colors[propertyName] = value; }
		public Color GetColor(string propertyName) { return m_colors.TryGetValue(propertyName, out Color c) ? c : Color.white; }
		public void SetTexture(string propertyName, Texture value) { m_textures[propertyName] = value; }
		public Texture GetTexture(string propertyName) { return m_textures.TryGetValue(propertyName, out Texture t) ? t : null; }
	}

	public sealed class AudioClip : Object
	{
		public float length { get; set; }
	}

	public class Mesh : Object { }

	public class AsyncOperation : YieldInstruction
	{
		internal int m_level;
		internal bool m_additive;
		internal float m_progress;
		internal bool m_isDone;

		public bool isDone { get { return m_isDone; } }
		public float progress { get { return m_progress; } }
		public bool allowSceneActivation { get; set; } = true;
	}

	public static class Resources
	{
		/// <summary>The folder of the data files shipped with the game, standing for Unity's Resources folders.</summary>
		public static string RootPath { get { return Path.Combine(Application.dataPath, "Resources"); } }

		internal static readonly string[] s_textExtensions = { ".txt", ".xml", ".bytes", ".json", ".csv", ".html", ".htm", ".yaml" };

		static string FindFile(string path)
		{
			string basePath = Path.Combine(RootPath, path.Replace('\\', '/'));
			foreach (string ext in s_textExtensions)
				if (File.Exists(basePath + ext))
					return basePath + ext;
			return null;
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			string file = FindFile(path);
			if (file != null && systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
				return TextAsset.FromBytes(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file));
			if (typeof(TextAsset).IsAssignableFrom(systemTypeInstance))
				return null;
			return Placeholder(Path.GetFileName(path), systemTypeInstance);
		}

		/// <summary>A blank object standing for missing art: a GameObject prefab, or an empty asset of the asked type.</summary>
		public static Object Placeholder(string name, Type type)
		{
			if (type == typeof(Object) || type == typeof(GameObject))
				return BlankPrefab(name, null);
			if (typeof(Component).IsAssignableFrom(type))
				return BlankPrefab(name, type).GetComponent(type);
			if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null)
				return null;
			Object asset = (Object)Activator.CreateInstance(type);
			asset.name = name;
			return asset;
		}

		static GameObject BlankPrefab(string name, Type component)
		{
			bool wasCreating = Engine.CreatingAssets;
			Engine.CreatingAssets = true;
			try
			{
				GameObject go = new GameObject(name);
				if (component != null && component != typeof(Transform))
					go.AddComponent(component);
				return go;
			}
			finally
			{
				Engine.CreatingAssets = wasCreating;
			}
		}

		public static Object LoadAssetAtPath(string assetPath, Type type) { return null; }

		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			List<Object> list = new List<Object>();
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (type.IsInstanceOfType(go))
					list.Add(go);
				else
					list.AddRange(go.GetComponents(type));
			}
			return list.ToArray();
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { m_isDone = true, m_progress = 1.0f }; }
	}

	/// <summary>An asset bundle read from this machine: a folder holding its assets as files named after them (text
	/// files become TextAssets, names matched without case as Unity does), or a single file holding the bundle's main
	/// asset as text (an empty file: a bundle of art only). The prefabs a bundle was built with are registered by the
	/// player (Engine.RegisterBundle); assets neither shipped nor registered come back as blank placeholders.</summary>
	public sealed class AssetBundle : Object
	{
		string m_folder;
		TextAsset m_main;

		public Object mainAsset { get; internal set; }

		/// <summary>The bundle at a local path (folder or file), or one whose main asset is the bytes read.</summary>
		internal static AssetBundle Open(string url, string localPath, byte[] bytes)
		{
			string bundleName = Path.GetFileNameWithoutExtension(url.Split('?')[0].TrimEnd('/'));
			AssetBundle bundle = new AssetBundle { name = bundleName };
			if (localPath != null && Directory.Exists(localPath))
				bundle.m_folder = localPath;
			else if (bytes.Length > 0)
				bundle.m_main = TextAsset.FromBytes(bundleName, bytes);
			bundle.mainAsset = bundle.FindText(bundleName) ?? Resources.Placeholder(bundleName, typeof(GameObject));
			return bundle;
		}

		TextAsset FindText(string assetName)
		{
			if (m_main != null)
				return string.Equals(assetName, m_main.name, StringComparison.OrdinalIgnoreCase) ? m_main : null;
			if (m_folder == null)
				return null;
			foreach (string file in Directory.GetFiles(m_folder))
				if (string.Equals(Path.GetFileNameWithoutExtension(file), assetName, StringComparison.OrdinalIgnoreCase)
					&& Array.IndexOf(Resources.s_textExtensions, Path.GetExtension(file).ToLowerInvariant()) >= 0)
					return TextAsset.FromBytes(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file));
			return null;
		}

		public Object Load(string name) { return Load(name, typeof(Object)); }

		public Object Load(string name, Type type)
		{
			Object registered = Engine.BundleAsset(this.name, name);
			if (registered != null && type.IsInstanceOfType(registered))
				return registered;
			TextAsset text = type.IsAssignableFrom(typeof(TextAsset)) ? FindText(name) : null;
			if (text != null)
				return text;
			return typeof(TextAsset).IsAssignableFrom(type) ? null : Resources.Placeholder(name, type);
		}

		public void Unload(bool unloadAllLoadedObjects) { }
	}

	/// <summary>Where URLs are read from on this machine: the file UrlMap.txt in the data folder (Application.dataPath),
	/// one "URL-prefix local-folder" pair a line ('#' starts a comment; a relative folder is taken from the data folder).
	/// A URL under a listed prefix (compared without case, the query left out) is read from the local folder, its path
	/// under the prefix becoming the path under the folder; nothing is downloaded for it.</summary>
	public static class UrlMap
	{
		static List<KeyValuePair<string, string>> s_map;

		public static string FilePath { get { return Path.Combine(Application.dataPath, "UrlMap.txt"); } }

		static List<KeyValuePair<string, string>> Map
		{
			get
			{
				if (s_map == null)
				{
					s_map = new List<KeyValuePair<string, string>>();
					if (File.Exists(FilePath))
					{
						foreach (string raw in File.ReadAllLines(FilePath))
						{
							string line = raw.Split('#')[0].Trim();
							string[] parts = line.Split(new[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
							if (parts.Length == 2)
								s_map.Add(new KeyValuePair<string, string>(parts[0], Path.GetFullPath(Path.Combine(Application.dataPath, parts[1].Trim()))));
						}
					}
				}
				return s_map;
			}
		}

		/// <summary>The local path a URL is read from, or null when no listed prefix covers it.</summary>
		public static string Resolve(string url)
		{
			string path = url.Split('?')[0];
			foreach (KeyValuePair<string, string> entry in Map)
			{
				if (!path.StartsWith(entry.Key, StringComparison.OrdinalIgnoreCase))
					continue;
				string[] segments = path.Substring(entry.Key.Length).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
				string local = entry.Value;
				foreach (string segment in segments)
					local = Path.Combine(local, Uri.UnescapeDataString(segment));
				return local;
			}
			return null;
		}
	}

	/// <summary>Reads a URL: one under a prefix listed in UrlMap, file:// and plain paths from this machine. Other
	/// addresses fail as an unreachable host would: the player does not reach the internet. Done when read.</summary>
	public class WWW : IDisposable
	{
		readonly Task<byte[]> m_task;

		public WWW(string url)
		{
			this.url = url;
			m_task = Fetch(url);
		}

		public WWW(string url, byte[] postData)
		{
			this.url = url;
			m_task = Fetch(url);
		}

		public WWW(string url, byte[] postData, System.Collections.Generic.Dictionary<string, string> headers) : this(url, postData) { }

		static async Task<byte[]> Fetch(string url)
		{
			string mapped = UrlMap.Resolve(url);
			if (mapped != null)
				return Directory.Exists(mapped) ? new byte[0] : await File.ReadAllBytesAsync(mapped);
			if (url.StartsWith("file://"))
				return await File.ReadAllBytesAsync(new Uri(url).LocalPath);
			if (!url.StartsWith("http://") && !url.StartsWith("https://"))
				return await File.ReadAllBytesAsync(url);
			throw new IOException("Cannot connect to destination host (" + url + " is not mapped to this machine in Data/UrlMap.txt)");
		}

		public string url { get; private set; }
		public bool isDone { get { return m_task.IsCompleted; } }
		public float progress { get { return isDone ? 1.0f : 0.0f; } }

		public string error
		{
			get
			{
				if (!m_task.IsCompleted || !m_task.IsFaulted)
					return null;
				Exception e = m_task.Exception?.GetBaseException();
				return e == null ? "error" : e.Message;
			}
		}

		public byte[] bytes { get { return m_task.IsCompletedSuccessfully ? m_task.Result : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		public Texture2D texture
		{
			get
			{
				Texture2D t = new Texture2D(1, 1);
				t.LoadImage(bytes);
				return t;
			}
		}

		AssetBundle m_assetBundle;

		/// <summary>The bundle read: see AssetBundle (a mapped or local folder is a bundle of files).</summary>
		public AssetBundle assetBundle
		{
			get
			{
				if (!isDone || error != null)
					return null;
				if (m_assetBundle == null)
				{
					string local = UrlMap.Resolve(url) ?? (url.StartsWith("file://") ? new Uri(url).LocalPath : url.StartsWith("http") ? null : url);
					m_assetBundle = AssetBundle.Open(url, local, bytes);
				}
				return m_assetBundle;
			}
		}

		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		public void Dispose() { }
	}
}
