// Stand-in for Path-o-logical Games' PoolManager (namespace PathologicalGames): PoolManager.Pools, the pools by
// name, and SpawnPool, a MonoBehaviour that spawns instances of its prefabs, keeps despawned ones (inactive, under
// the pool) and reuses them. Written from the scripts' calls: Pools[name], Spawn by prefab name or prefab Transform
// at a position and rotation, Despawn now or after a delay, DespawnAll, IsSpawned, and a foreach over the spawned
// instances. Spawned and despawned instances get BroadcastMessage("OnSpawned"/"OnDespawned", pool) if they define
// them. What it does not do: preload, cull or limit instances, or read a pool's prefab list from a scene (a scene
// builder or test fills `prefabs`; a name the pool was not given is loaded with Resources.Load, which gives a blank
// placeholder for missing art).
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		/// <summary>The pools of the scene, by pool name.</summary>
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}

	public class SpawnPoolsDict
	{
		readonly Dictionary<string, SpawnPool> m_pools = new Dictionary<string, SpawnPool>();

		/// <summary>The pool of that name, or null (with a warning logged) when there is none.</summary>
		public SpawnPool this[string poolName]
		{
			get
			{
				SpawnPool pool;
				if (poolName != null && m_pools.TryGetValue(poolName, out pool) && pool != null)
					return pool;
				Debug.LogWarning("PoolManager: there is no pool named '" + poolName + "'.");
				return null;
			}
		}

		internal void Add(SpawnPool pool)
		{
			SpawnPool other;
			if (m_pools.TryGetValue(pool.poolName, out other) && other != null && !ReferenceEquals(other, pool))
				Debug.LogWarning("PoolManager: a second pool named '" + pool.poolName + "' replaces the first.");
			m_pools[pool.poolName] = pool;
		}

		internal void Remove(string poolName, SpawnPool pool)
		{
			SpawnPool registered;
			if (poolName != null && m_pools.TryGetValue(poolName, out registered) && ReferenceEquals(registered, pool))
				m_pools.Remove(poolName);
		}
	}

	public class SpawnPool : MonoBehaviour, IEnumerable<Transform>
	{
		class PrefabEntry
		{
			public Transform prefab;
			public int made;
			public readonly List<Transform> despawned = new List<Transform>();
		}

		class DelayedDespawn
		{
			public Transform instance;
			public int generation;
			public float time;
		}

		string m_poolName = "";
		bool m_registered;
		readonly Dictionary<string, Transform> m_prefabs = new Dictionary<string, Transform>();
		readonly Dictionary<Transform, PrefabEntry> m_entries = new Dictionary<Transform, PrefabEntry>();
		readonly List<Transform> m_spawned = new List<Transform>();
		readonly Dictionary<Transform, PrefabEntry> m_owner = new Dictionary<Transform, PrefabEntry>();
		readonly Dictionary<Transform, int> m_generation = new Dictionary<Transform, int>();
		readonly List<DelayedDespawn> m_delayed = new List<DelayedDespawn>();

		/// <summary>The name the pool is found by in PoolManager.Pools (the GameObject's name until set).</summary>
		public string poolName
		{
			get { return m_poolName; }
			set
			{
				if (m_registered)
					PoolManager.Pools.Remove(m_poolName, this);
				m_poolName = value ?? "";
				if (m_registered)
					PoolManager.Pools.Add(this);
			}
		}

		/// <summary>The prefabs that Spawn(name) finds, by name.</summary>
		public Dictionary<string, Transform> prefabs { get { return m_prefabs; } }

		void Awake()
		{
			if (string.IsNullOrEmpty(m_poolName))
				m_poolName = gameObject.name;
			m_registered = true;
			PoolManager.Pools.Add(this);
		}

		void OnDestroy()
		{
			m_registered = false;
			PoolManager.Pools.Remove(m_poolName, this);
		}

		void Update()
		{
			if (m_delayed.Count == 0)
				return;
			foreach (DelayedDespawn d in m_delayed.ToArray())
			{
				if (d.time > Time.time)
					continue;
				m_delayed.Remove(d);
				int generation;
				if (d.instance != null && m_generation.TryGetValue(d.instance, out generation) && generation == d.generation && IsSpawned(d.instance))
					Despawn(d.instance);
			}
		}

		/// <summary>Spawns an instance of the prefab of that name at the position and rotation, under the pool.</summary>
		public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot)
		{
			if (string.IsNullOrEmpty(prefabName))
			{
				Debug.LogError("SpawnPool " + m_poolName + ": no prefab name given to Spawn.");
				return null;
			}
			Transform prefab;
			if (!m_prefabs.TryGetValue(prefabName, out prefab) || prefab == null)
			{
				GameObject loaded = Resources.Load(prefabName, typeof(GameObject)) as GameObject;
				if (loaded == null)
				{
					Debug.LogError("SpawnPool " + m_poolName + ": no prefab named '" + prefabName + "'.");
					return null;
				}
				prefab = loaded.transform;
				m_prefabs[prefabName] = prefab;
			}
			return Spawn(prefab, pos, rot);
		}

		/// <summary>Spawns an instance of the prefab at the position and rotation, under the pool: a despawned one if there is one, else a new copy.</summary>
		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
		{
			if (prefab == null)
			{
				Debug.LogError("SpawnPool " + m_poolName + ": no prefab given to Spawn.");
				return null;
			}
			PrefabEntry entry = EntryFor(prefab);
			Transform instance = null;
			while (entry.despawned.Count > 0 && instance == null)
			{
				instance = entry.despawned[0];
				entry.despawned.RemoveAt(0);
			}
			if (instance == null)
			{
				instance = (Transform)Instantiate(prefab, pos, rot);
				instance.name = prefab.name + (++entry.made).ToString("000");
				instance.parent = transform;
			}
			else
			{
				if (instance.parent != transform)
					instance.parent = transform;
			}
			instance.position = pos;
			instance.rotation = rot;
			m_spawned.Add(instance);
			m_owner[instance] = entry;
			int generation;
			m_generation.TryGetValue(instance, out generation);
			m_generation[instance] = generation + 1;
			instance.gameObject.SetActive(true);
			if (instance.gameObject.activeInHierarchy)
				instance.gameObject.BroadcastMessage("OnSpawned", this, SendMessageOptions.DontRequireReceiver);
			return instance;
		}

		/// <summary>Deactivates a spawned instance and keeps it, under the pool, for a later Spawn.</summary>
		public void Despawn(Transform instance)
		{
			if (instance == null)
				return;
			PrefabEntry entry;
			if (!m_owner.TryGetValue(instance, out entry) || !m_spawned.Contains(instance))
			{
				Debug.LogWarning("SpawnPool " + m_poolName + ": " + instance.name + " is not spawned by this pool.");
				return;
			}
			if (instance.gameObject.activeInHierarchy)
				instance.gameObject.BroadcastMessage("OnDespawned", this, SendMessageOptions.DontRequireReceiver);
			m_spawned.Remove(instance);
			if (instance.parent != transform)
				instance.parent = transform;
			instance.gameObject.SetActive(false);
			entry.despawned.Add(instance);
		}

		/// <summary>Despawns the instance after that many seconds, unless it has been despawned (and maybe respawned) by then.</summary>
		public void Despawn(Transform instance, float seconds)
		{
			if (instance == null)
				return;
			if (seconds <= 0.0f)
			{
				Despawn(instance);
				return;
			}
			if (!IsSpawned(instance))
			{
				Debug.LogWarning("SpawnPool " + m_poolName + ": " + instance.name + " is not spawned by this pool.");
				return;
			}
			m_delayed.Add(new DelayedDespawn { instance = instance, generation = m_generation[instance], time = Time.time + seconds });
		}

		/// <summary>Despawns every instance that this pool has out.</summary>
		public void DespawnAll()
		{
			m_delayed.Clear();
			foreach (Transform instance in m_spawned.ToArray())
			{
				if (instance == null)
					m_spawned.Remove(instance);
				else
					Despawn(instance);
			}
		}

		/// <summary>True while the instance is out of this pool (spawned and not despawned or destroyed).</summary>
		public bool IsSpawned(Transform instance)
		{
			return instance != null && m_spawned.Contains(instance);
		}

		/// <summary>The spawned instances, as they are now.</summary>
		public IEnumerator<Transform> GetEnumerator()
		{
			m_spawned.RemoveAll(t => t == null);
			return ((IEnumerable<Transform>)m_spawned.ToArray()).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

		PrefabEntry EntryFor(Transform prefab)
		{
			PrefabEntry entry;
			if (!m_entries.TryGetValue(prefab, out entry))
			{
				entry = new PrefabEntry { prefab = prefab };
				m_entries[prefab] = entry;
				if (!m_prefabs.ContainsKey(prefab.name))
					m_prefabs[prefab.name] = prefab;
			}
			entry.despawned.RemoveAll(t => t == null);
			return entry;
		}
	}
}
