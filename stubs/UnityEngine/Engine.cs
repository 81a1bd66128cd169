// Stand-in for the Unity engine (UnityEngine): the frame loop that the Unity player runs. It keeps the scene's
// objects, calls the MonoBehaviour messages (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable,
// OnDestroy) by name whatever their access, runs coroutines and Invoke timers, moves rigidbodies by their velocity,
// sends trigger messages, destroys objects at the end of the frame and loads the scenes that the player registered.
// Not a Unity API: the player (stubs/UnityPlayer) drives it through RegisterScene, LoadScene and Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		class SceneInfo
		{
			public int index;
			public string name;
			public Action build;
		}

		class InvokeEntry
		{
			public MonoBehaviour target;
			public string method;
			public float time;
			public float repeat;
		}

		static readonly List<GameObject> s_objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> s_pendingDestroy = new List<KeyValuePair<Object, float>>();
		static readonly List<SceneInfo> s_scenes = new List<SceneInfo>();
		static readonly Dictionary<string, Func<string, Object>> s_bundles = new Dictionary<string, Func<string, Object>>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, Object> s_bundleBuilt = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, List<MethodInfo>> s_methods = new Dictionary<string, List<MethodInfo>>();
		static readonly List<AsyncOperation> s_loads = new List<AsyncOperation>();
		static HashSet<(Collider, Collider)> s_touching = new HashSet<(Collider, Collider)>();
		static List<MonoBehaviour> s_deferred;
		static int s_pendingLevel = -1;

		/// <summary>Seconds of game time that one frame advances.</summary>
		public static float FrameStep = 1.0f / 30.0f;

		/// <summary>True while GameObjects being created are assets (prefabs loaded from Resources), not scene objects.</summary>
		public static bool CreatingAssets { get; set; }

		/// <summary>Called when a scene has been loaded, with its index and name.</summary>
		public static event Action<int, string> SceneLoaded;

		public static void RegisterScene(int index, string name, Action build)
		{
			s_scenes.RemoveAll(s => s.index == index);
			s_scenes.Add(new SceneInfo { index = index, name = name, build = build });
		}

		/// <summary>Registers what a bundle holds (as the bundle was built): the asset of a name, made as an asset the
		/// first time it is loaded, or null when the bundle holds none of that name.</summary>
		public static void RegisterBundle(string bundle, Func<string, Object> contents)
		{
			s_bundles[bundle] = contents;
		}

		/// <summary>The bundle's registered asset of that name, or null.</summary>
		internal static Object BundleAsset(string bundle, string asset)
		{
			string key = bundle + "/" + asset;
			if (s_bundleBuilt.TryGetValue(key, out Object built) && built)
				return built;
			if (bundle == null || !s_bundles.TryGetValue(bundle, out Func<string, Object> contents))
				return null;
			bool wasCreating = CreatingAssets;
			CreatingAssets = true;
			try
			{
				built = contents(asset);
			}
			finally
			{
				CreatingAssets = wasCreating;
			}
			if (built != null)
				s_bundleBuilt[key] = built;
			return built;
		}

		internal static int SceneIndex(string name)
		{
			SceneInfo info = s_scenes.Find(s => s.name == name);
			return info == null ? -1 : info.index;
		}

		/// <summary>Destroys everything and forgets the registered scenes and the time: a fresh start.</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_objects.ToArray())
				DestroyNow(go);
			s_objects.Clear();
			s_behaviours.Clear();
			s_coroutines.Clear();
			s_invokes.Clear();
			s_pendingDestroy.Clear();
			s_loads.Clear();
			s_touching.Clear();
			s_scenes.Clear();
			s_bundles.Clear();
			s_bundleBuilt.Clear();
			s_pendingLevel = -1;
			Time.Reset();
			Application.loadedLevelName = "";
		}

		/// <summary>Loads a registered scene now: destroys what is not kept with DontDestroyOnLoad, then builds the scene.</summary>
		public static void LoadScene(int index)
		{
			SceneInfo info = s_scenes.Find(s => s.index == index);
			if (info == null)
			{
				Debug.LogError("Level '" + index + "' couldn't be loaded because it has not been registered by the player.");
				return;
			}
			foreach (GameObject go in s_objects.ToArray())
				if (go.transform.parent == null && !go.m_dontDestroyOnLoad && !go.m_destroyed)
					DestroyNow(go);
			Application.loadedLevelName = info.name;
			Time.OnLevelLoaded();
			RunDeferred(info.build);
			SceneLoaded?.Invoke(info.index, info.name);
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
				if (!mb.m_destroyed && mb.gameObject.activeInHierarchy)
					SendMessageTo(mb.gameObject, "OnLevelWasLoaded", info.index, mb);
		}

		/// <summary>Adds a registered scene to the loaded one now (LoadLevelAdditive): nothing is destroyed.</summary>
		static void AddScene(int index)
		{
			SceneInfo info = s_scenes.Find(s => s.index == index);
			if (info == null)
			{
				Debug.LogError("Level '" + index + "' couldn't be loaded because it has not been registered by the player.");
				return;
			}
			RunDeferred(info.build);
			SceneLoaded?.Invoke(info.index, info.name);
		}

		/// <summary>Runs the action with Awake and OnEnable held back for the objects it makes, then calls them, as a scene load does.</summary>
		public static void RunDeferred(Action action)
		{
			List<MonoBehaviour> outer = s_deferred;
			List<MonoBehaviour> pending = new List<MonoBehaviour>();
			s_deferred = pending;
			try
			{
				action();
			}
			finally
			{
				s_deferred = outer;
			}
			foreach (MonoBehaviour mb in pending)
				if (!mb.m_destroyed && mb.gameObject.activeInHierarchy)
					Activate(mb);
		}

		internal static void RequestLevel(int index) { s_pendingLevel = index; }

		internal static void AddLoad(AsyncOperation op) { s_loads.Add(op); }

		/// <summary>Runs one frame of the player loop.</summary>
		public static void Frame()
		{
			Time.Advance(FrameStep);

			foreach (MonoBehaviour mb in s_behaviours.ToArray())
				if (!mb.m_started && !mb.m_destroyed && mb.isActiveAndEnabled && mb.m_awoken)
					CallStart(mb);

			CallAll("FixedUpdate");
			MoveBodies();
			UpdateTriggers();
			ResumeCoroutines(typeof(WaitForFixedUpdate));
			CallAll("Update");
			RunInvokes();
			ResumeCoroutines(null);
			CallAll("LateUpdate");
			ResumeCoroutines(typeof(WaitForEndOfFrame));
			RunPendingDestroys();
			RunLoads();
		}

		static void CallStart(MonoBehaviour mb)
		{
			mb.m_started = true;
			MethodInfo m = FindMethod(mb.GetType(), "Start");
			if (m == null)
				return;
			object result = Call(mb, m, null);
			if (result is IEnumerator routine)
				StartCoroutine(mb, routine, "Start");
		}

		static void CallAll(string message)
		{
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
			{
				if (mb.m_destroyed || !mb.m_started || !mb.isActiveAndEnabled)
					continue;
				MethodInfo m = FindMethod(mb.GetType(), message);
				if (m != null)
					Call(mb, m, null);
			}
		}

		internal static object Call(object target, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			return null;
		}

		// The instance methods of that name taking at most one argument, the most derived type's first: looked up once a type.
		static List<MethodInfo> Candidates(Type type, string name)
		{
			string key = type.FullName + "::" + name;
			lock (s_methods)
			{
				if (s_methods.TryGetValue(key, out List<MethodInfo> cached))
					return cached;
				List<MethodInfo> found = new List<MethodInfo>();
				for (Type t = type; t != null; t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1)
							found.Add(m);
				s_methods[key] = found;
				return found;
			}
		}

		// The method a message calls: of the most derived type declaring one, the one with the fewest arguments.
		public static MethodInfo FindMethod(Type type, string name)
		{
			MethodInfo found = null;
			foreach (MethodInfo m in Candidates(type, name))
			{
				if (found != null && m.DeclaringType != found.DeclaringType)
					break;
				if (found == null || m.GetParameters().Length < found.GetParameters().Length)
					found = m;
			}
			return found;
		}

		// A method of the name taking no argument, or one argument that the value (when given) can be passed as.
		static MethodInfo FindMethod(Type type, string name, bool withArgument, object value = null)
		{
			foreach (MethodInfo m in Candidates(type, name))
			{
				if (m.GetParameters().Length != (withArgument ? 1 : 0))
					continue;
				if (withArgument && value != null && !m.GetParameters()[0].ParameterType.IsInstanceOfType(value))
					continue;
				return m;
			}
			return null;
		}

		/// <summary>Calls the named method on every MonoBehaviour of the object (or only on one), as SendMessage does.</summary>
		internal static bool SendMessageTo(GameObject go, string methodName, object value, MonoBehaviour only = null)
		{
			bool received = false;
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_destroyed || (only != null && mb != only))
					continue;
				MethodInfo m = null;
				if (value != null)
					m = FindMethod(mb.GetType(), methodName, true, value);
				if (m == null)
					m = FindMethod(mb.GetType(), methodName, false) ?? FindMethod(mb.GetType(), methodName, true);
				if (m == null)
					continue;
				received = true;
				object[] args = null;
				if (m.GetParameters().Length == 1)
				{
					Type p = m.GetParameters()[0].ParameterType;
					args = new[] { value ?? (p.IsValueType ? Activator.CreateInstance(p) : null) };
				}
				object result = Call(mb, m, args);
				if (result is IEnumerator routine && m.ReturnType == typeof(IEnumerator) && go.activeInHierarchy)
					StartCoroutine(mb, routine, methodName);
			}
			return received;
		}

		// ----- the objects -----

		internal static void Register(GameObject go)
		{
			if (!go.m_isAsset)
				s_objects.Add(go);
		}

		internal static List<GameObject> SceneObjects()
		{
			return s_objects.FindAll(go => !go.m_destroyed);
		}

		internal static List<GameObject> SceneRoots()
		{
			return s_objects.FindAll(go => !go.m_destroyed && go.transform.parent == null);
		}

		internal static List<Object> FindObjects(Type type)
		{
			List<Object> list = new List<Object>();
			foreach (GameObject go in s_objects.ToArray())
			{
				if (go.m_destroyed || !go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					list.Add(go);
				else
					list.AddRange(go.GetComponents(type));
			}
			return list;
		}

		internal static void OnComponentAdded(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null)
				return;
			s_behaviours.Add(mb);
			if (s_deferred != null)
				s_deferred.Add(mb);
			else if (mb.gameObject.activeInHierarchy)
				Activate(mb);
		}

		static void Activate(MonoBehaviour mb)
		{
			if (!mb.m_awoken)
			{
				mb.m_awoken = true;
				MethodInfo awake = FindMethod(mb.GetType(), "Awake");
				if (awake != null)
					Call(mb, awake, null);
			}
			if (mb.enabled && !mb.m_onEnableCalled && !mb.m_destroyed && mb.gameObject.activeInHierarchy)
			{
				mb.m_onEnableCalled = true;
				MethodInfo onEnable = FindMethod(mb.GetType(), "OnEnable");
				if (onEnable != null)
					Call(mb, onEnable, null);
			}
		}

		static void Deactivate(MonoBehaviour mb)
		{
			if (!mb.m_onEnableCalled)
				return;
			mb.m_onEnableCalled = false;
			MethodInfo onDisable = FindMethod(mb.GetType(), "OnDisable");
			if (onDisable != null)
				Call(mb, onDisable, null);
		}

		internal static void OnActiveChanged(GameObject go, bool active)
		{
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_destroyed)
					continue;
				if (active)
				{
					if (s_deferred != null && !mb.m_awoken)
					{
						if (!s_deferred.Contains(mb))
							s_deferred.Add(mb);
					}
					else
						Activate(mb);
				}
				else
				{
					Deactivate(mb);
					StopCoroutines(mb, co => true);
				}
			}
		}

		internal static void OnEnabledChanged(Behaviour b, bool enabled)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || mb.m_gameObject == null || !mb.gameObject.activeInHierarchy || (s_deferred != null && !mb.m_awoken))
				return;
			if (enabled)
				Activate(mb);
			else
				Deactivate(mb);
		}

		internal static void Destroy(Object obj, float t)
		{
			if (ReferenceEquals(obj, null))
				return;
			s_pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		static void RunPendingDestroys()
		{
			foreach (KeyValuePair<Object, float> entry in s_pendingDestroy.ToArray())
			{
				if (entry.Value > Time.time)
					continue;
				s_pendingDestroy.Remove(entry);
				DestroyNow(entry.Key);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.m_destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				List<GameObject> tree = new List<GameObject>();
				go.CollectTree(tree);
				foreach (GameObject g in tree)
					foreach (Component c in g.m_components.ToArray())
						if (c is MonoBehaviour mb)
							Deactivate(mb);
				foreach (GameObject g in tree)
					foreach (Component c in g.m_components.ToArray())
						DestroyComponent(c);
				go.transform.m_parent?.m_children.Remove(go.transform);
				go.transform.m_parent = null;
				foreach (GameObject g in tree)
				{
					g.m_destroyed = true;
					s_objects.Remove(g);
				}
				return;
			}
			Component comp = obj as Component;
			if (comp != null)
			{
				if (comp is Transform)
				{
					Debug.LogError("Destroying the transform component is not allowed.");
					return;
				}
				if (comp is MonoBehaviour mb)
					Deactivate(mb);
				DestroyComponent(comp);
				comp.gameObject?.m_components.Remove(comp);
				return;
			}
			obj.m_destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.m_destroyed)
				return;
			if (c is MonoBehaviour mb)
			{
				if (mb.m_awoken)
				{
					MethodInfo onDestroy = FindMethod(mb.GetType(), "OnDestroy");
					if (onDestroy != null)
						Call(mb, onDestroy, null);
				}
				StopCoroutines(mb, co => true);
				CancelInvoke(mb, null);
				s_behaviours.Remove(mb);
			}
			c.m_destroyed = true;
		}

		// ----- coroutines -----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null)
				return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(owner, routine, methodName);
			s_coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine co in s_coroutines.ToArray())
			{
				if (co.m_owner == owner && match(co))
				{
					co.m_done = true;
					s_coroutines.Remove(co);
				}
			}
		}

		static void Step(Coroutine co)
		{
			bool more;
			try
			{
				more = co.m_routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (!more || co.m_done)
			{
				co.m_done = true;
				s_coroutines.Remove(co);
				return;
			}
			object current = co.m_routine.Current;
			co.m_waitFor = current;
			if (current is WaitForSeconds wait)
				co.m_resumeTime = Time.time + wait.m_seconds;
			else if (current is IEnumerator nested)
				co.m_waitFor = co.m_owner.gameObject.activeInHierarchy ? StartCoroutine(co.m_owner, nested, null) : null;
		}

		static bool Ready(Coroutine co, Type phase)
		{
			object w = co.m_waitFor;
			if (phase == typeof(WaitForEndOfFrame))
				return w is WaitForEndOfFrame;
			if (phase == typeof(WaitForFixedUpdate))
				return w is WaitForFixedUpdate;
			if (w == null)
				return true;
			if (w is WaitForEndOfFrame || w is WaitForFixedUpdate)
				return false;
			if (w is WaitForSeconds)
				return Time.time >= co.m_resumeTime;
			if (w is Coroutine child)
				return child.m_done;
			if (w is AsyncOperation op)
				return op.isDone;
			if (w is WWW www)
				return www.isDone;
			if (w is CustomYieldInstruction custom)
				return !custom.keepWaiting;
			return true;
		}

		static void ResumeCoroutines(Type phase)
		{
			foreach (Coroutine co in s_coroutines.ToArray())
			{
				if (co.m_done || co.m_started == Time.frameCount)
					continue;
				if (co.m_owner.m_destroyed)
				{
					s_coroutines.Remove(co);
					continue;
				}
				if (Ready(co, phase))
					Step(co);
			}
		}

		// ----- Invoke -----

		internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
		{
			s_invokes.Add(new InvokeEntry { target = target, method = method, time = Time.time + time, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour target, string method)
		{
			s_invokes.RemoveAll(e => e.target == (object)target && (method == null || e.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour target, string method)
		{
			return s_invokes.Exists(e => e.target == (object)target && (method == null || e.method == method));
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in s_invokes.ToArray())
			{
				if (e.time > Time.time || !s_invokes.Contains(e))
					continue;
				if (e.repeat > 0.0f)
					e.time += e.repeat;
				else
					s_invokes.Remove(e);
				if (e.target.m_destroyed)
				{
					s_invokes.Remove(e);
					continue;
				}
				MethodInfo m = FindMethod(e.target.GetType(), e.method, false);
				if (m == null)
					Debug.LogError("Trying to Invoke method: " + e.target.GetType().Name + "." + e.method + " couldn't be called.");
				else
					Call(e.target, m, null);
			}
		}

		// ----- bodies and triggers -----

		static void MoveBodies()
		{
			foreach (GameObject go in s_objects.ToArray())
				if (!go.m_destroyed && go.activeInHierarchy)
					foreach (Component c in go.m_components)
						if (c is Rigidbody body && !body.m_destroyed)
							body.Move(Time.deltaTime);
		}

		static void UpdateTriggers()
		{
			List<Collider> colliders = new List<Collider>();
			foreach (GameObject go in s_objects)
				if (!go.m_destroyed && go.activeInHierarchy)
					foreach (Component c in go.m_components)
						if (c is Collider col && col.enabled && !col.m_destroyed)
							colliders.Add(col);
			HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; ++i)
			{
				Bounds a = colliders[i].bounds;
				for (int j = i + 1; j < colliders.Count; ++j)
				{
					Collider ci = colliders[i], cj = colliders[j];
					if ((!ci.isTrigger && !cj.isTrigger) || ci.gameObject == cj.gameObject)
						continue;
					if (a.Intersects(cj.bounds))
						touching.Add(ci.GetInstanceID() < cj.GetInstanceID() ? (ci, cj) : (cj, ci));
				}
			}
			HashSet<(Collider, Collider)> previous = s_touching;
			s_touching = touching;
			foreach ((Collider, Collider) pair in touching)
				SendTrigger(pair, previous.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach ((Collider, Collider) pair in previous)
				if (!touching.Contains(pair))
					SendTrigger(pair, "OnTriggerExit");
		}

		// A collider switched off by an earlier message of the frame gets no more Enter or Stay.
		static void SendTrigger((Collider, Collider) pair, string message)
		{
			if (message != "OnTriggerExit" && (!pair.Item1.enabled || !pair.Item2.enabled))
				return;
			if (!pair.Item1.m_destroyed && !pair.Item2.m_destroyed)
			{
				SendMessageTo(pair.Item1.gameObject, message, pair.Item2);
				if (!pair.Item2.m_destroyed && !pair.Item1.m_destroyed)
					SendMessageTo(pair.Item2.gameObject, message, pair.Item1);
			}
		}

		// ----- scene loads -----

		static void RunLoads()
		{
			foreach (AsyncOperation op in s_loads.ToArray())
			{
				op.m_progress = Mathf.Min(0.9f, op.m_progress + 0.3f);
				if (op.m_progress >= 0.9f && op.allowSceneActivation)
				{
					s_loads.Remove(op);
					if (op.m_additive)
						AddScene(op.m_level);
					else
						LoadScene(op.m_level);
					op.m_progress = 1.0f;
					op.m_isDone = true;
				}
			}
			if (s_pendingLevel >= 0)
			{
				int level = s_pendingLevel;
				s_pendingLevel = -1;
				LoadScene(level);
			}
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_owner;
		internal readonly IEnumerator m_routine;
		internal readonly string m_methodName;
		internal readonly int m_started;
		internal object m_waitFor;
		internal float m_resumeTime;
		internal bool m_done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			m_owner = owner;
			m_routine = routine;
			m_methodName = methodName;
			m_started = Time.frameCount;
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_seconds;
		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}
}
