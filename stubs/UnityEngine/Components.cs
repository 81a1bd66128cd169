// Stand-in for the Unity engine (UnityEngine): the built-in components. They keep the state the scripts set
// (a camera's settings, a renderer's material, an audio source's clip and whether it plays, an animation's states);
// nothing is drawn or heard. Colliders give bounds from their transform and size, for the trigger messages that
// the frame loop sends; CharacterController.Move moves its transform and stops on a solid collider below it;
// a rigidbody flies by its velocity (and falls) until it lands on a solid collider; Physics.Raycast tests those bounds.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (Object o in Engine.FindObjects(typeof(Camera)))
					if (((Camera)o).CompareTag("MainCamera") && ((Camera)o).enabled)
						return (Camera)o;
				return null;
			}
		}

		public float fieldOfView { get; set; } = 60.0f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5.0f;

		// A plain projection: the camera looks along its forward axis; orthographic cameras map orthographicSize to half the screen height.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = transform.InverseTransformPoint(position);
			float halfHeight = orthographic ? orthographicSize : Mathf.Max(local.z, 0.0001f) * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float scale = Screen.height * 0.5f / halfHeight;
			return new Vector3(Screen.width * 0.5f + local.x * scale, Screen.height * 0.5f + local.y * scale, local.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float z = position.z;
			float halfHeight = orthographic ? orthographicSize : Mathf.Max(z, 0.0001f) * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float scale = halfHeight / (Screen.height * 0.5f);
			return transform.TransformPoint(new Vector3((position.x - Screen.width * 0.5f) * scale, (position.y - Screen.height * 0.5f) * scale, z));
		}
	}

	public class Renderer : Component
	{
		Material[] m_materials = { new Material() };
		[NonSerialized] bool m_instanced;

		public bool enabled { get; set; } = true;
		// As in Unity, material gives this renderer its own copy of the shared material the first time it is asked for.
		public Material material { get { Instance(); return m_materials.Length > 0 ? m_materials[0] : null; } set { m_materials = new[] { value }; m_instanced = true; } }
		public Material sharedMaterial { get { return m_materials.Length > 0 ? m_materials[0] : null; } set { m_materials = new[] { value }; m_instanced = false; } }
		public Material[] materials { get { Instance(); return m_materials; } set { m_materials = value ?? new Material[0]; m_instanced = true; } }

		void Instance()
		{
			if (m_instanced)
				return;
			m_instanced = true;
			m_materials = Array.ConvertAll(m_materials, m => m == null ? null : new Material(m));
		}
	}

	public class MeshRenderer : Renderer { }

	public class Light : Behaviour
	{
		public Color color { get; set; } = Color.white;
	}

	/// <summary>Keeps the clip and the playing state; the clip "plays" for its length in game time. No sound.</summary>
	public class AudioSource : Behaviour
	{
		float m_startTime = -1.0f;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1.0f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;

		public bool isPlaying
		{
			get
			{
				if (m_startTime < 0.0f)
					return false;
				if (loop || clip == null || clip.length <= 0.0f)
					return clip != null;
				return Time.time - m_startTime < clip.length;
			}
		}

		public void Play() { m_startTime = Time.time; }
		public void PlayDelayed(float delay) { m_startTime = Time.time + delay; }
		public void Stop() { m_startTime = -1.0f; }
	}

	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { PlayNow = 2 }

	public class AnimationClip : Object
	{
		public float length { get; set; } = 1.0f;
	}

	public class AnimationState
	{
		internal float m_startTime;
		internal bool m_playing;

		public AnimationState(string name, AnimationClip clip)
		{
			this.name = name;
			this.clip = clip;
		}

		public string name { get; set; }
		public AnimationClip clip { get; private set; }
		public float speed { get; set; } = 1.0f;
		public int layer { get; set; }
		public WrapMode wrapMode { get; set; }
		public float length { get { return clip != null ? clip.length : 1.0f; } }
		public float time { get { return m_playing ? (Time.time - m_startTime) * speed : 0.0f; } set { m_startTime = Time.time - value / (speed == 0.0f ? 1.0f : speed); } }
		public float normalizedTime { get { return time / length; } set { time = value * length; } }
		public static implicit operator bool(AnimationState state) { return state != null; }
	}

	/// <summary>Keeps its states by clip name; a played state runs for its length (or loops) in game time. Nothing moves.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> m_states = new List<AnimationState>();

		public AnimationClip clip { get; set; }

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state = m_states.Find(s => s.name == name);
				if (state == null && name != null)
				{
					state = new AnimationState(name, new AnimationClip { name = name });
					m_states.Add(state);
				}
				return state;
			}
		}

		/// <summary>The name of the state a queued clip plays in while its own state may still play.</summary>
		const string QueuedClone = " - Queued Clone";

		static bool IsRunning(AnimationState s)
		{
			if (!s.m_playing || Time.time < s.m_startTime)
				return false;
			WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : WrapMode.Once;
			return mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever || Mathf.Abs(s.time) < s.length;
		}

		/// <summary>True while the clip plays, in its own state or as a queued clone.</summary>
		public bool IsPlaying(string name)
		{
			return m_states.Exists(x => (x.name == name || x.name == name + QueuedClone) && IsRunning(x));
		}

		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

		public bool Play(string animation, PlayMode mode)
		{
			AnimationState state = this[animation];
			foreach (AnimationState s in m_states)
				if (s != state && (mode == PlayMode.StopAll || s.layer == state.layer))
					s.m_playing = false;
			state.m_playing = true;
			state.m_startTime = Time.time;
			return true;
		}

		public void CrossFade(string animation) { Play(animation); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength) { return PlayQueued(animation); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { if (queue != QueueMode.PlayNow) return PlayQueued(animation); Play(animation); return this[animation]; }

		/// <summary>Queues the clip after the clips that play once in its layer (CompleteOthers): it plays in a clone of
		/// its state from when they end, and they play on till then.</summary>
		public AnimationState PlayQueued(string animation)
		{
			int layer = this[animation].layer;
			float start = Time.time;
			foreach (AnimationState s in m_states)
				if (s.layer == layer && IsRunning(s) && (s.wrapMode == WrapMode.Default || s.wrapMode == WrapMode.Once) && s.speed > 0.0f)
					start = Mathf.Max(start, s.m_startTime + s.length / s.speed);
			AnimationState source = this[animation];
			AnimationState clone = this[animation + QueuedClone];
			clone.speed = source.speed;
			clone.layer = source.layer;
			clone.wrapMode = source.wrapMode;
			clone.m_playing = true;
			clone.m_startTime = start;
			return clone;
		}

		public void Blend(string animation, float targetWeight) { Play(animation); }

		public void Stop() { foreach (AnimationState s in m_states) s.m_playing = false; }

		public void Stop(string name)
		{
			AnimationState s = m_states.Find(x => x.name == name);
			if (s != null)
				s.m_playing = false;
		}

		public IEnumerator GetEnumerator() { return m_states.ToArray().GetEnumerator(); }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> m_parameters = new Dictionary<string, object>();
		public void Play(int stateNameHash) { m_parameters["@state"] = stateNameHash; }
	}

	public enum RigidbodyInterpolation { None = 0, Interpolate = 1 }

	public class Rigidbody : Component
	{
		static readonly Vector3 Gravity = new Vector3(0.0f, -9.81f, 0.0f);

		public Vector3 velocity { get; set; }
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public RigidbodyInterpolation interpolation { get; set; }

		// A body that is not kinematic flies by its velocity, falling where it uses gravity, until its bottom comes down
		// on the top of a solid collider under it, where it rests; it meets nothing else.
		internal void Move(float deltaTime)
		{
			if (isKinematic)
				return;
			if (useGravity)
				velocity += Gravity * deltaTime;
			float bottomBefore = Bottom();
			transform.position += velocity * deltaTime;
			if (velocity.y >= 0.0f)
				return;
			float bottom = Bottom(), top = float.NegativeInfinity;
			Vector3 at = transform.position;
			foreach (Object o in Engine.FindObjects(typeof(Collider)))
			{
				Collider c = (Collider)o;
				if (!c.enabled || c.isTrigger || Within(c.transform))
					continue;
				Bounds b = c.bounds;
				if (at.x >= b.min.x && at.x <= b.max.x && at.z >= b.min.z && at.z <= b.max.z && b.max.y <= bottomBefore && b.max.y >= bottom)
					top = Mathf.Max(top, b.max.y);
			}
			if (top == float.NegativeInfinity)
				return;
			transform.position += new Vector3(0.0f, top - bottom, 0.0f);
			velocity = Vector3.zero;
		}

		bool Within(Transform t)
		{
			for (; t != null; t = t.parent)
				if (t == transform)
					return true;
			return false;
		}

		// The lowest point of the body's colliders (its position where it has none).
		float Bottom()
		{
			float bottom = float.PositiveInfinity;
			foreach (Collider c in GetComponentsInChildren<Collider>())
				bottom = Mathf.Min(bottom, c.bounds.min.y);
			return bottom == float.PositiveInfinity ? transform.position.y : bottom;
		}
	}

	public class Collider : Component
	{
		bool m_enabled = true;

		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
		public bool isTrigger { get; set; }

		protected virtual Vector3 LocalCenter { get { return Vector3.zero; } }
		protected virtual Vector3 LocalSize { get { return Vector3.one; } }

		/// <summary>The world box around the collider: its center and size through the transform's position and scale.</summary>
		public Bounds bounds
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				Vector3 size = Vector3.Scale(LocalSize, new Vector3(Mathf.Abs(scale.x), Mathf.Abs(scale.y), Mathf.Abs(scale.z)));
				return new Bounds(transform.TransformPoint(LocalCenter), size);
			}
		}

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			if (!Physics.RayHitsBounds(ray, bounds, distance, out float hit))
				return false;
			hitInfo = new RaycastHit { distance = hit };
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public Vector3 size { get; set; } = Vector3.one;
		protected override Vector3 LocalCenter { get { return center; } }
		protected override Vector3 LocalSize { get { return size; } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public float radius { get; set; } = 0.5f;
		protected override Vector3 LocalCenter { get { return center; } }
		protected override Vector3 LocalSize { get { return Vector3.one * radius * 2.0f; } }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2.0f;
		public int direction { get; set; } = 1;
		protected override Vector3 LocalCenter { get { return center; } }
		protected override Vector3 LocalSize
		{
			get
			{
				Vector3 s = Vector3.one * radius * 2.0f;
				s[direction] = Mathf.Max(height, radius * 2.0f);
				return s;
			}
		}
	}

	[Flags]
	public enum CollisionFlags { None = 0, CollidedAbove = 2, CollidedBelow = 4 }

	public class ControllerColliderHit
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider?.gameObject; } }
		public Vector3 moveDirection { get; internal set; }
	}

	/// <summary>Moves its transform by what it is given and stops on the top of a solid (non-trigger) collider below
	/// it: then it is grounded, its flags say CollidedBelow and its object gets OnControllerColliderHit. Nothing else
	/// stops it (no walls, no ceilings, no slopes).</summary>
	public class CharacterController : Collider
	{
		const float SkinWidth = 0.01f;

		public Vector3 center { get; set; } = Vector3.zero;
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2.0f;
		public bool isGrounded { get; private set; }
		public CollisionFlags collisionFlags { get; private set; }
		protected override Vector3 LocalCenter { get { return center; } }
		protected override Vector3 LocalSize { get { return new Vector3(radius * 2.0f, Mathf.Max(height, radius * 2.0f), radius * 2.0f); } }

		public CollisionFlags Move(Vector3 motion)
		{
			float bottomBefore = bounds.min.y;
			transform.position += motion;
			collisionFlags = CollisionFlags.None;
			isGrounded = false;
			if (motion.y > 0.0f)
				return collisionFlags;

			// The highest top of a solid collider under the controller that its feet reached.
			Bounds body = bounds;
			Collider ground = null;
			float top = float.NegativeInfinity;
			foreach (Object o in Engine.FindObjects(typeof(Collider)))
			{
				Collider c = (Collider)o;
				if (c == this || !c.enabled || c.isTrigger || Within(c.transform))
					continue;
				Bounds b = c.bounds;
				if (b.max.x < body.min.x || b.min.x > body.max.x || b.max.z < body.min.z || b.min.z > body.max.z)
					continue;
				// its top passed by the feet in this move, or inside the lower half of the body (the body grew into it)
				bool passed = b.max.y <= bottomBefore + SkinWidth || b.max.y <= (body.min.y + body.max.y) * 0.5f;
				if (passed && b.max.y >= body.min.y - SkinWidth && b.max.y > top)
				{
					top = b.max.y;
					ground = c;
				}
			}
			if (ground == null)
				return collisionFlags;
			transform.position += new Vector3(0.0f, top - body.min.y, 0.0f);
			isGrounded = true;
			collisionFlags = CollisionFlags.CollidedBelow;
			Engine.SendMessageTo(gameObject, "OnControllerColliderHit", new ControllerColliderHit { collider = ground, moveDirection = motion.normalized });
			return collisionFlags;
		}

		// True for the controller's own object and those under it (the body's own colliders).
		bool Within(Transform t)
		{
			for (; t != null; t = t.parent)
				if (t == transform)
					return true;
			return false;
		}
	}

	public struct RaycastHit
	{
		public float distance;
	}

	public static class Physics
	{
		internal static bool RayHitsBounds(Ray ray, Bounds b, float maxDistance, out float distance)
		{
			float tMin = 0.0f, tMax = maxDistance;
			Vector3 lo = b.min, hi = b.max;
			for (int i = 0; i < 3; ++i)
			{
				if (Mathf.Abs(ray.direction[i]) < 1e-8f)
				{
					if (ray.origin[i] < lo[i] || ray.origin[i] > hi[i])
					{
						distance = 0.0f;
						return false;
					}
					continue;
				}
				float t1 = (lo[i] - ray.origin[i]) / ray.direction[i];
				float t2 = (hi[i] - ray.origin[i]) / ray.direction[i];
				tMin = Mathf.Max(tMin, Mathf.Min(t1, t2));
				tMax = Mathf.Min(tMax, Mathf.Max(t1, t2));
			}
			distance = tMin;
			return tMin <= tMax;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = -1)
		{
			Ray ray = new Ray(origin, direction);
			hitInfo = new RaycastHit { distance = Mathf.Infinity };
			bool any = false;
			foreach (Object o in Engine.FindObjects(typeof(Collider)))
			{
				Collider c = (Collider)o;
				if (!c.enabled || c.isTrigger || (layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				if (c.Raycast(ray, out RaycastHit hit, maxDistance) && hit.distance < hitInfo.distance)
				{
					hitInfo = hit;
					any = true;
				}
			}
			return any;
		}
	}
}
