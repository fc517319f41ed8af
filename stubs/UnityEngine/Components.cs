// Stand-in for the Unity engine's assets and components that the scripts set and read: Texture,
// Sprite, AudioClip, Material, Animator, AudioSource, SpriteRenderer, MeshRenderer, Camera, GUI,
// Rigidbody2D (velocity and AddForce, moved each FixedUpdate) and the 2D/3D physics queries.
// Nothing is drawn or played; there is no collision engine, the host delivers the collision messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}
	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, texture?.name);
		internal static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, string name) => new Sprite { texture = texture, rect = rect, name = name };
	}
	public class AudioClip : Object { }
	public class Font : Object { }
	public class Material : Object
	{
		public Texture mainTexture { get; set; }
		public Color color { get; set; } = Color.white;
	}
	public class ContextMenu : Attribute
	{
		public ContextMenu(string itemName) { }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		/// <summary>
		/// Here material and materials[0] are separate objects, whereas in Unity material is the
		/// first entry of materials, so a change to one shows in the other.
		/// </summary>
		public Material material { get; set; } = new Material();
		public Material[] materials { get; set; } = { new Material() };
	}
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }
	}

	public class Animator : Behaviour
	{
		public float speed { get; set; } = 1f;
		public string lastPlayed { get; private set; }
		public double time { get; private set; }
		public void Play(string stateName) { lastPlayed = stateName; time = 0; }
		public void Play(string stateName, int layer, float normalizedTime) => Play(stateName);
		public void SetTrigger(string name) => lastPlayed = name;
		/// <summary>
		/// These three setters keep nothing here, whereas Unity's Animator stores the parameter and
		/// its transitions can react to it.
		/// </summary>
		public void SetBool(string name, bool value) { }
		public void SetInteger(string name, int value) { }
		public void SetFloat(string name, float value) { }
		public void SetTime(double time) => this.time = time;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Play only raises isPlaying, which stays true until Stop, and PlayOneShot does nothing;
		/// Unity plays the clip and clears isPlaying when a non-looping clip ends.
		/// </summary>
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
	}

	/// <summary>An orthographic camera over the 720x1280 screen.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 6.4f;
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		/// <summary>
		/// When no camera is tagged MainCamera, this falls back to any camera, whereas Unity's
		/// Camera.main gives null.
		/// </summary>
		public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera") ?? Object.FindObjectOfType<Camera>();
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float unit = 2 * orthographicSize / Screen.height;
			return new Vector3(transform.position.x + (p.x - Screen.width / 2f) * unit, transform.position.y + (p.y - Screen.height / 2f) * unit, p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			float unit = 2 * orthographicSize / Screen.height;
			return new Vector3((p.x - transform.position.x) / unit + Screen.width / 2f, (p.y - transform.position.y) / unit + Screen.height / 2f, p.z);
		}
		public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(p), Vector3.forward);
	}

	public static class GUI
	{
		public static int depth { get; set; }
		public static Color color { get; set; } = Color.white;
		public static void DrawTexture(Rect position, Texture image) { }
		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) { }
	}

	public enum ForceMode2D { Force, Impulse }
	public class Rigidbody2D : Component
	{
		public Vector2 velocity { get; set; }
		public float angularVelocity { get; set; }
		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public float gravityScale { get; set; } = 1f;
		public bool isKinematic { get; set; }
		public Vector2 position { get => transform.position; set => transform.position = value; }
		public void AddForce(Vector2 force) => AddForce(force, ForceMode2D.Force);
		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			if (!isKinematic) velocity += mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.fixedDeltaTime;
		}
		// a top-down 2D world: velocity moves the body, drag slows it; gravity is not part of it
		internal void Simulate(float dt)
		{
			if (isKinematic) return;
			velocity *= Math.Max(0f, 1f - drag * dt);
			transform.position += (Vector3)(velocity * dt);
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }
		public Rigidbody2D attachedRigidbody => GetComponent<Rigidbody2D>();
	}
	public class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;
	}
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;
	}
	/// <summary>What OnCollisionEnter2D receives; the host builds it when it delivers a collision.</summary>
	public class Collision2D
	{
		public Collision2D(Collider2D collider, Collider2D otherCollider = null) { this.collider = collider; this.otherCollider = otherCollider; }
		public Collider2D collider { get; }
		public Collider2D otherCollider { get; }
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
		public Rigidbody2D rigidbody => collider.attachedRigidbody;
		public Vector2 relativeVelocity { get; set; }
	}
	/// <summary>
	/// OverlapPoint here looks only at circle colliders, whereas Unity's checks every 2D collider
	/// shape.
	/// </summary>
	public static class Physics2D
	{
		/// <summary>The circle colliders of active objects that hold the point.</summary>
		public static Collider2D OverlapPoint(Vector2 point) => Object.FindObjectsOfType<CircleCollider2D>()
			.FirstOrDefault(c => c.enabled && Vector2.Distance(c.transform.position, point) <= c.radius * c.transform.lossyScale.x);
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}
	public class Collider : Component
	{
		public Vector3 size { get; set; } = Vector3.one;
	}
	public class BoxCollider : Collider { }
	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform => collider?.transform;
		public Vector3 point { get; internal set; }
	}
	public static class Physics
	{
		/// <summary>A ray along z hits the first active box collider whose x/y extent holds its origin.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			// The ray's direction and length are not used, and hit.point is the origin itself;
			// Unity casts along the direction and reports the nearest surface hit.
			var c = Object.FindObjectsOfType<Collider>().FirstOrDefault(b =>
			{
				var p = b.transform.position; var s = Vector3.Scale(b.size, b.transform.lossyScale);
				return Math.Abs(ray.origin.x - p.x) <= s.x / 2 && Math.Abs(ray.origin.y - p.y) <= s.y / 2;
			});
			hit = new RaycastHit { collider = c, point = ray.origin };
			return c != null;
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
	public class UnityEvent
	{
		readonly List<UnityAction> m_Calls = new List<UnityAction>();
		public void AddListener(UnityAction call) => m_Calls.Add(call);
		public void RemoveListener(UnityAction call) => m_Calls.Remove(call);
		public void RemoveAllListeners() => m_Calls.Clear();
		public void Invoke() { foreach (var c in m_Calls.ToList()) c(); }
	}
	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) => m_Calls.Add(call);
		public void RemoveAllListeners() => m_Calls.Clear();
		public void Invoke(T0 arg) { foreach (var c in m_Calls.ToList()) c(arg); }
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }
	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}
	/// <summary>Stand-in for the ad service: ready once initialized; Show returns at once, the ad watched.</summary>
	public static class Advertisement
	{
		public static bool isInitialized { get; private set; }
		public static int shown { get; private set; }
		public static void Initialize(string gameId, bool testMode = false) { isInitialized = true; Debug.Log("Advertisement.Initialize " + gameId); }
		public static bool isReady(string placementId = null) => isInitialized;
		public static void Show(string placementId = null, ShowOptions options = null)
		{
			shown++;
			Debug.Log("Advertisement.Show");
			options?.resultCallback?.Invoke(ShowResult.Finished);
		}
		internal static void Reset() { isInitialized = false; shown = 0; }
	}
}
