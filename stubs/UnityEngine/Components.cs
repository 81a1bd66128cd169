// Stand-in for the Unity engine (UnityEngine): the built-in components. They keep the state the scripts set
// (a camera's settings, a renderer's material, an audio source's clip and whether it plays, an animation's states);
// nothing is drawn or heard. Colliders give bounds from their transform and size, for the trigger messages that
// the frame loop sends; CharacterController.Move moves its transform; Physics.Raycast tests those bounds.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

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

		public static Camera current { get { return main; } }
		public static Camera[] allCameras { get { return Array.ConvertAll(Object.FindObjectsOfType(typeof(Camera)), o => (Camera)o); } }

		public float fieldOfView { get; set; } = 60.0f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5.0f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000.0f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public Color backgroundColor { get; set; } = Color.black;
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public RenderTexture targetTexture { get; set; }
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }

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

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 s = WorldToScreenPoint(position);
			return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			return ScreenToWorldPoint(new Vector3(position.x * Screen.width, position.y * Screen.height, position.z));
		}

		public Vector3 ScreenToViewportPoint(Vector3 position) { return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z); }

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 origin = transform.position;
			return new Ray(origin, ScreenToWorldPoint(new Vector3(position.x, position.y, 1.0f)) - origin);
		}

		public void Render() { }
	}

	public class Renderer : Component
	{
		Material[] m_materials = { new Material() };
		[NonSerialized] bool m_instanced;

		public bool enabled { get; set; } = true;
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		public bool castShadows { get; set; }
		public bool receiveShadows { get; set; }
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		// As in Unity, material gives this renderer its own copy of the shared material the first time it is asked for.
		public Material material { get { Instance(); return m_materials.Length > 0 ? m_materials[0] : null; } set { m_materials = new[] { value }; m_instanced = true; } }
		public Material sharedMaterial { get { return m_materials.Length > 0 ? m_materials[0] : null; } set { m_materials = new[] { value }; m_instanced = false; } }
		public Material[] materials { get { Instance(); return m_materials; } set { m_materials = value ?? new Material[0]; m_instanced = true; } }
		public Material[] sharedMaterials { get { return m_materials; } set { m_materials = value ?? new Material[0]; m_instanced = false; } }

		void Instance()
		{
			if (m_instanced)
				return;
			m_instanced = true;
			m_materials = Array.ConvertAll(m_materials, m => m == null ? null : new Material(m));
		}
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh { get; set; } }
	public class ParticleRenderer : Renderer { }
	public class SpriteRenderer : Renderer { public Color color { get; set; } = Color.white; }

	public class TrailRenderer : Renderer
	{
		public float time { get; set; } = 5.0f;
		public float startWidth { get; set; } = 1.0f;
		public float endWidth { get; set; }
	}

	public class LineRenderer : Renderer
	{
		readonly List<Vector3> m_positions = new List<Vector3>();
		public void SetVertexCount(int count) { while (m_positions.Count < count) m_positions.Add(Vector3.zero); if (m_positions.Count > count) m_positions.RemoveRange(count, m_positions.Count - count); }
		public void SetPosition(int index, Vector3 position) { m_positions[index] = position; }
		public void SetWidth(float start, float end) { }
		public void SetColors(Color start, Color end) { }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; } = new Mesh();
		public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
	}

	public class ParticleSystem : Component
	{
		bool m_playing;

		public bool isPlaying { get { return m_playing; } }
		public bool isStopped { get { return !m_playing; } }
		public bool loop { get; set; } = true;
		public bool playOnAwake { get; set; } = true;
		public float duration { get; set; } = 5.0f;
		public float startDelay { get; set; }
		public float startSpeed { get; set; } = 5.0f;
		public float startSize { get; set; } = 1.0f;
		public float startLifetime { get; set; } = 5.0f;
		public float emissionRate { get; set; } = 10.0f;
		public bool enableEmission { get; set; } = true;
		public float playbackSpeed { get; set; } = 1.0f;
		public Color startColor { get; set; } = Color.white;
		public int particleCount { get { return 0; } }

		public void Play() { m_playing = true; }
		public void Play(bool withChildren) { m_playing = true; }
		public void Stop() { m_playing = false; }
		public void Stop(bool withChildren) { m_playing = false; }
		public void Pause() { m_playing = false; }
		public void Clear() { }
		public void Clear(bool withChildren) { }
		public void Simulate(float t) { }
		public void Emit(int count) { }
		public bool IsAlive() { return m_playing; }
		public bool IsAlive(bool withChildren) { return m_playing; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit { get; set; } = true;
		public void ClearParticles() { }
		public void Emit() { }
	}

	public enum LightType { Spot, Directional, Point }

	public class Light : Behaviour
	{
		public LightType type { get; set; } = LightType.Point;
		public Color color { get; set; } = Color.white;
		public float intensity { get; set; } = 1.0f;
		public float range { get; set; } = 10.0f;
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1.0f;
		public static bool pause { get; set; }
	}

	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	/// <summary>Keeps the clip and the playing state; the clip "plays" for its length in game time. No sound.</summary>
	public class AudioSource : Behaviour
	{
		float m_startTime = -1.0f;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1.0f;
		public float pitch { get; set; } = 1.0f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public bool ignoreListenerVolume { get; set; }
		public int priority { get; set; } = 128;
		public float minDistance { get; set; } = 1.0f;
		public float maxDistance { get; set; } = 500.0f;
		public float panLevel { get; set; } = 1.0f;
		public AudioRolloffMode rolloffMode { get; set; }
		public float time { get { return isPlaying ? Time.time - m_startTime : 0.0f; } set { } }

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
		public void Play(ulong delay) { m_startTime = Time.time; }
		public void PlayDelayed(float delay) { m_startTime = Time.time + delay; }
		public void Stop() { m_startTime = -1.0f; }
		public void Pause() { m_startTime = -1.0f; }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}

	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum AnimationBlendMode { Blend = 0, Additive = 1 }
	public enum AnimationCullingType { AlwaysAnimate = 0, BasedOnRenderers = 1 }

	public class AnimationClip : Object
	{
		public float length { get; set; } = 1.0f;
		public WrapMode wrapMode { get; set; }
		public float frameRate { get; set; } = 30.0f;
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
		public float weight { get; set; } = 1.0f;
		public bool enabled { get; set; }
		public int layer { get; set; }
		public WrapMode wrapMode { get; set; }
		public AnimationBlendMode blendMode { get; set; }
		public float length { get { return clip != null ? clip.length : 1.0f; } }
		public float time { get { return m_playing ? (Time.time - m_startTime) * speed : 0.0f; } set { m_startTime = Time.time - value / (speed == 0.0f ? 1.0f : speed); } }
		public float normalizedTime { get { return time / length; } set { time = value * length; } }
		public static implicit operator bool(AnimationState state) { return state != null; }
		public void AddMixingTransform(Transform mix) { }
		public void AddMixingTransform(Transform mix, bool recursive) { }
	}

	/// <summary>Keeps its states by clip name; a played state runs for its length (or loops) in game time. Nothing moves.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> m_states = new List<AnimationState>();

		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }
		public bool animatePhysics { get; set; }
		public AnimationCullingType cullingType { get; set; }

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

		public bool isPlaying { get { return m_states.Exists(IsRunning); } }

		static bool IsRunning(AnimationState s)
		{
			if (!s.m_playing)
				return false;
			WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : WrapMode.Once;
			return mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever || Mathf.Abs(s.time) < s.length;
		}

		public int GetClipCount() { return m_states.Count; }

		public bool IsPlaying(string name)
		{
			AnimationState s = m_states.Find(x => x.name == name);
			return s != null && IsRunning(s);
		}

		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(PlayMode mode) { return Play(); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

		public bool Play(string animation, PlayMode mode)
		{
			AnimationState state = this[animation];
			foreach (AnimationState s in m_states)
				if (s != state && (mode == PlayMode.StopAll || s.layer == state.layer))
					s.m_playing = s.enabled = false;
			state.m_playing = state.enabled = true;
			state.m_startTime = Time.time;
			return true;
		}

		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }
		public AnimationState CrossFadeQueued(string animation) { Play(animation); return this[animation]; }
		public AnimationState CrossFadeQueued(string animation, float fadeLength) { Play(animation); return this[animation]; }
		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { Play(animation); return this[animation]; }
		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue, PlayMode mode) { Play(animation, mode); return this[animation]; }
		public AnimationState PlayQueued(string animation) { Play(animation); return this[animation]; }
		public AnimationState PlayQueued(string animation, QueueMode queue) { Play(animation); return this[animation]; }
		public AnimationState PlayQueued(string animation, QueueMode queue, PlayMode mode) { Play(animation, mode); return this[animation]; }
		public void Blend(string animation) { Play(animation); }
		public void Blend(string animation, float targetWeight) { Play(animation); }
		public void Blend(string animation, float targetWeight, float fadeLength) { Play(animation); }

		public void Stop() { foreach (AnimationState s in m_states) s.m_playing = s.enabled = false; }

		public void Stop(string name)
		{
			AnimationState s = m_states.Find(x => x.name == name);
			if (s != null)
				s.m_playing = s.enabled = false;
		}

		public void Rewind() { foreach (AnimationState s in m_states) s.m_startTime = Time.time; }
		public void Rewind(string name) { this[name].m_startTime = Time.time; }
		public void Sample() { }
		public void AddClip(AnimationClip clip, string newName) { m_states.Add(new AnimationState(newName, clip)); }
		public void RemoveClip(string clipName) { m_states.RemoveAll(s => s.name == clipName); }
		public AnimationClip GetClip(string name) { return m_states.Find(s => s.name == name)?.clip; }

		public IEnumerator GetEnumerator() { return m_states.ToArray().GetEnumerator(); }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> m_parameters = new Dictionary<string, object>();
		public float speed { get; set; } = 1.0f;
		public void SetBool(string name, bool value) { m_parameters[name] = value; }
		public bool GetBool(string name) { return m_parameters.TryGetValue(name, out object v) && (bool)v; }
		public void SetFloat(string name, float value) { m_parameters[name] = value; }
		public void SetInteger(string name, int value) { m_parameters[name] = value; }
		public void SetTrigger(string name) { m_parameters[name] = true; }
		public void Play(string stateName) { m_parameters["@state"] = stateName; }
		public void Play(int stateNameHash) { m_parameters["@state"] = stateNameHash; }
	}

	public enum RigidbodyInterpolation { None = 0, Interpolate = 1, Extrapolate = 2 }
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
	[Flags] public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float mass { get; set; } = 1.0f;
		public float drag { get; set; }
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public bool detectCollisions { get; set; } = true;
		public RigidbodyInterpolation interpolation { get; set; }
		public RigidbodyConstraints constraints { get; set; }
		public bool freezeRotation { get; set; }
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		public void MovePosition(Vector3 position) { transform.position = position; }
		public void MoveRotation(Quaternion rot) { transform.rotation = rot; }
		public void AddForce(Vector3 force) { velocity += force / mass * Time.fixedDeltaTime; }
		public void AddForce(Vector3 force, ForceMode mode) { velocity += mode == ForceMode.Impulse || mode == ForceMode.VelocityChange ? force / (mode == ForceMode.Impulse ? mass : 1.0f) : force / mass * Time.fixedDeltaTime; }
		public void Sleep() { velocity = Vector3.zero; }
		public void WakeUp() { }
	}

	public class PhysicMaterial : Object { }

	public class Collider : Component
	{
		bool m_enabled = true;

		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
		public bool isTrigger { get; set; }
		public PhysicMaterial material { get; set; }
		public PhysicMaterial sharedMaterial { get; set; }
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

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
			hitInfo = new RaycastHit { point = ray.GetPoint(hit), distance = hit, collider = this };
			return true;
		}

		public Vector3 ClosestPointOnBounds(Vector3 position)
		{
			Bounds b = bounds;
			return Vector3.Max(b.min, Vector3.Min(b.max, position));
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

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh { get; set; }
		public bool convex { get; set; }
	}

	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedSides = 1, CollidedAbove = 2, CollidedBelow = 4 }

	public class ControllerColliderHit
	{
		public CharacterController controller { get; internal set; }
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider?.gameObject; } }
		public Transform transform { get { return collider?.transform; } }
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public Vector3 moveDirection { get; internal set; }
		public float moveLength { get; internal set; }
		public Rigidbody rigidbody { get { return collider?.attachedRigidbody; } }
	}

	/// <summary>Moves its transform by what it is given. No physics: nothing stops it and it is never grounded.</summary>
	public class CharacterController : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2.0f;
		public float slopeLimit { get; set; } = 45.0f;
		public float stepOffset { get; set; } = 0.3f;
		public bool detectCollisions { get; set; } = true;
		public Vector3 velocity { get; private set; }
		public bool isGrounded { get; private set; }
		public CollisionFlags collisionFlags { get; private set; }
		protected override Vector3 LocalCenter { get { return center; } }
		protected override Vector3 LocalSize { get { return new Vector3(radius * 2.0f, Mathf.Max(height, radius * 2.0f), radius * 2.0f); } }

		public CollisionFlags Move(Vector3 motion)
		{
			transform.position += motion;
			velocity = Time.deltaTime > 0.0f ? motion / Time.deltaTime : Vector3.zero;
			collisionFlags = CollisionFlags.None;
			isGrounded = false;
			return collisionFlags;
		}

		public bool SimpleMove(Vector3 speed)
		{
			Move(speed * Time.deltaTime);
			return isGrounded;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider?.transform; } }
		public Rigidbody rigidbody { get { return collider?.attachedRigidbody; } }
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int intVal) { return new LayerMask { value = intVal }; }
		public static int NameToLayer(string layerName) { return 0; }
		public static string LayerToName(int layer) { return "Default"; }
	}

	public static class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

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

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = -1)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = -1)
		{
			return Raycast(origin, direction, out RaycastHit hit, maxDistance, layerMask);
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

		public static void IgnoreCollision(Collider a, Collider b) { }
		public static void IgnoreCollision(Collider a, Collider b, bool ignore) { }
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore) { }
	}
}
