// Stand-in for the Unity engine's player loop: the host (a test or stubs/Player) calls Engine.Step to run
// one frame: Start, FixedUpdate, Update, coroutines, Invoke, end of frame, deferred Destroy and scene
// loads. Messages are found by name through reflection, private ones and base classes' too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Each Step moves game time ahead by exactly this fixed amount, unlike Unity, where a
		/// frame's length depends on how long the frame took to run.
		/// </summary>
		public const float FrameTime = 0.02f;
		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<(Object obj, float time)> s_Destroy = new List<(Object, float)>();
		static readonly List<Invocation> s_Invokes = new List<Invocation>();
		static readonly Dictionary<(Type, string), MethodInfo[]> s_Methods = new Dictionary<(Type, string), MethodInfo[]>();
		static string s_PendingScene;
		internal static bool BuildingAsset;
		/// <summary>Every scene the scripts asked for, in order.</summary>
		public static readonly List<string> ScenesRequested = new List<string>();
		/// <summary>Every line written through Debug.Log / LogWarning / LogError.</summary>
		public static readonly List<string> Log = new List<string>();
		public static event Action<string> Logged;

		class Invocation { public MonoBehaviour target; public string method; public float time, repeat; }

		/// <summary>A fresh world: no objects, time zero, PlayerPrefs read anew from the data folder.</summary>
		public static void Reset()
		{
			foreach (var g in s_Objects.ToArray()) g.m_Destroyed = true;
			s_Objects.Clear(); s_Coroutines.Clear(); s_Destroy.Clear(); s_Invokes.Clear();
			ScenesRequested.Clear(); Log.Clear();
			s_PendingScene = null;
			Time.Reset();
			Input.Reset();
			Resources.Clear();
			PlayerPrefs.Reload();
			SceneManagement.SceneManager.Reset();
			Advertisements.Advertisement.Reset();
		}

		/// <summary>Builds an asset (a prefab) that lives outside the scene and gets no messages,
		/// and puts it into Resources under that path.</summary>
		public static GameObject Prefab(string path, Func<GameObject> build)
		{
			BuildingAsset = true;
			try { var go = build(); Resources.Add(path, go); return go; }
			finally { BuildingAsset = false; }
		}

		internal static void Register(GameObject go) => s_Objects.Add(go);
		internal static IEnumerable<GameObject> Live() => s_Objects.Where(g => !g.m_Destroyed && !g.m_IsAsset).ToList();
		internal static IEnumerable<GameObject> Roots() => Live().Where(g => g.transform.parent == null);
		internal static IEnumerable<Object> FindObjects(Type type)
		{
			foreach (var g in Live().Where(g => g.activeInHierarchy))
			{
				if (type.IsInstanceOfType(g)) yield return g;
				foreach (var c in g.m_Components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) yield return c;
			}
		}

		internal static void Write(string line)
		{
			Log.Add(line);
			Logged?.Invoke(line);
		}

		// ---- messages ----
		internal static MethodInfo FindMethod(Type type, string name, object arg, bool anyArity = true)
		{
			if (!s_Methods.TryGetValue((type, name), out var found))
			{
				var list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					var declared = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name);
					// a subclass's method hides the base one of the same parameters
					list.AddRange(declared.Where(m => !list.Any(o => SameParams(o, m))));
				}
				s_Methods[(type, name)] = found = list.ToArray();
			}
			return found.FirstOrDefault(m => m.GetParameters().Length == 1 && Fits(m.GetParameters()[0].ParameterType, arg))
				?? found.FirstOrDefault(m => m.GetParameters().Length == 0);
		}
		static bool SameParams(MethodInfo a, MethodInfo b) => a.GetParameters().Select(p => p.ParameterType).SequenceEqual(b.GetParameters().Select(p => p.ParameterType));
		static bool Fits(Type p, object arg) => arg == null ? !p.IsValueType : p.IsInstanceOfType(arg);

		/// <summary>Calls a message on one behaviour; an exception is logged and the frame goes on.</summary>
		internal static bool Deliver(MonoBehaviour mb, string name, object arg, bool withArg)
		{
			var m = FindMethod(mb.GetType(), name, arg);
			if (m == null) return false;
			try
			{
				object r = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
				if (r is IEnumerator e && (name == "Start" || withArg)) StartCoroutine(mb, e);
			}
			catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
			return true;
		}
		internal static void Send(MonoBehaviour mb, string name) => Deliver(mb, name, null, false);

		internal static void ComponentAdded(Component c)
		{
			if (c is MonoBehaviour mb && c.gameObject.activeInHierarchy && !c.gameObject.m_IsAsset) Awaken(mb);
		}
		static void Awaken(MonoBehaviour mb)
		{
			if (!mb.m_Awoken) { mb.m_Awoken = true; Send(mb, "Awake"); }
			if (mb.m_Enabled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
		}
		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			if (go.m_IsAsset) return;
			foreach (var mb in go.GetComponentsInChildren(typeof(MonoBehaviour), true).Cast<MonoBehaviour>().ToList())
			{
				if (mb.gameObject.activeInHierarchy != nowActive) continue;
				if (nowActive) Awaken(mb);
				else if (mb.m_Awoken && mb.m_Enabled) Send(mb, "OnDisable");
			}
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner };
			co.stack.Push(routine);
			s_Coroutines.Add(co);
			Advance(co);
			return co;
		}
		internal static void StopCoroutine(MonoBehaviour owner, Coroutine co, IEnumerator routine, string method = null, bool all = false)
		{
			foreach (var c in s_Coroutines.Where(c => c.owner == (object)owner))
				if (all || c == (object)co || (routine != null && c.stack.Contains(routine)) || (method != null && c.stack.Last().GetType().Name.Contains("<" + method + ">")))
					c.done = true;
		}
		/// <summary>Runs a coroutine until it yields something to wait for.</summary>
		static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				if (co.owner.m_Destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; return; }
				var top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); co.done = true; return; }
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) co.done = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested && !(y is Coroutine)) { co.stack.Push(nested); continue; }
				co.wait = y;
				co.waitStart = Time.time;
				co.waitFrame = Time.frameCount;
				return;
			}
		}
		static bool Ready(Coroutine co, bool endOfFrame)
		{
			switch (co.wait)
			{
				case WaitForEndOfFrame _: return endOfFrame;
				case WaitForSeconds w: return !endOfFrame && Time.time >= co.waitStart + w.m_Seconds - 1e-4f;
				case Coroutine other: return !endOfFrame && other.done;
				case WWW www: return !endOfFrame && www.isDone;
				case CustomYieldInstruction c: return !endOfFrame && !c.keepWaiting;
				default: return !endOfFrame && Time.frameCount > co.waitFrame;
			}
		}
		static void RunCoroutines(bool endOfFrame)
		{
			foreach (var co in s_Coroutines.ToList())
				if (!co.done && Ready(co, endOfFrame)) Advance(co);
			s_Coroutines.RemoveAll(c => c.done);
		}

		// ---- Invoke ----
		internal static void Invoke(MonoBehaviour mb, string method, float time, float repeat)
			=> s_Invokes.Add(new Invocation { target = mb, method = method, time = Time.time + time, repeat = repeat });
		internal static void CancelInvoke(MonoBehaviour mb, string method) => s_Invokes.RemoveAll(i => i.target == (object)mb && (method == null || i.method == method));
		internal static bool IsInvoking(MonoBehaviour mb, string method) => s_Invokes.Any(i => i.target == (object)mb && i.method == method);

		// ---- destroy ----
		internal static void ScheduleDestroy(Object obj, float time) => s_Destroy.Add((obj, time));
		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.m_Children.ToList()) DestroyNow(child.gameObject);
				foreach (var c in go.m_Components.ToList()) if (!(c is Transform)) DestroyNow(c);
				go.transform.m_Parent?.m_Children.Remove(go.transform);
				go.m_Destroyed = go.transform.m_Destroyed = true;
				s_Objects.Remove(go);
			}
			else if (obj is Transform t) DestroyNow(t.gameObject);
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb && mb.m_Awoken)
				{
					if (mb.m_Enabled && mb.gameObject.activeInHierarchy) Send(mb, "OnDisable");
					Send(mb, "OnDestroy");
				}
				c.m_Destroyed = true;
				c.gameObject.m_Components.Remove(c);
			}
			else obj.m_Destroyed = true;
		}

		// ---- scenes ----
		internal static void RequestScene(string name) { ScenesRequested.Add(name); s_PendingScene = name; }

		// ---- Instantiate ----
		internal static Object Clone(Object original, Transform parent)
		{
			if (original is GameObject go) return CloneTree(go, parent);
			if (original is Component c) { var g = CloneTree(c.gameObject, parent); return g.m_Components[c.gameObject.m_Components.IndexOf(c)]; }
			var copy = original.MemberwiseCopy();
			// The copy is shallow, so any reference fields are shared with the original, unlike
			// Unity, where Instantiate copies the object's serialized data.
			copy.name = original.name + "(Clone)";
			return copy;
		}
		static GameObject CloneTree(GameObject original, Transform parent)
		{
			var map = new Dictionary<Object, Object>();
			var copy = Copy(original, map);
			copy.name = original.name + "(Clone)";
			foreach (var o in map.Values) Repoint(o, map);
			if (parent != null) copy.transform.SetParent(parent, false);
			// the copy joins the scene: its active behaviours wake up, parents first
			foreach (var mb in copy.GetComponentsInChildren(typeof(MonoBehaviour), true).Cast<MonoBehaviour>().ToList())
				if (mb.gameObject.activeInHierarchy) Awaken(mb);
			return copy;
		}
		static GameObject Copy(GameObject src, Dictionary<Object, Object> map)
		{
			var go = (GameObject)src.MemberwiseCopy();
			typeof(GameObject).GetField("m_Components", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(go, new List<Component>());
			go.m_IsAsset = false; go.m_DontDestroy = false;
			map[src] = go;
			foreach (var c in src.m_Components)
			{
				var cc = (Component)c.MemberwiseCopy();
				cc.m_GameObject = go;
				if (cc is MonoBehaviour mb) { mb.m_Awoken = false; mb.m_Started = false; FreshFields(mb); }
				go.m_Components.Add(cc);
				map[c] = cc;
			}
			var t = go.transform;
			typeof(Transform).GetField("m_Children", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(t, new List<Transform>());
			t.m_Parent = null;
			s_Objects.Add(go);
			foreach (var child in src.transform.m_Children)
			{
				var cg = Copy(child.gameObject, map);
				cg.transform.m_Parent = t;
				t.m_Children.Add(cg.transform);
			}
			return go;
		}
		// a script's fields that the engine does not serialize and that hold an object (ArrayList,
		// Hashtable, a plain class) start in the copy as in a new instance, not shared with the original
		static void FreshFields(MonoBehaviour mb)
		{
			Type type = mb.GetType();
			if (type.Assembly == typeof(MonoBehaviour).Assembly) return;
			object fresh = null;
			for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(mb);
					if (v == null || f.FieldType.IsValueType || v is Object || v is string || v is Array) continue;
					bool serialized = f.IsPublic && (v is IList && v.GetType().IsGenericType || v.GetType().IsSerializable && !(v is ICollection) && v.GetType().Assembly != typeof(object).Assembly);
					// A public generic list of plain values is skipped here and is also left alone
					// by Repoint, so the original and the copy keep the same list object; in
					// Unity, Instantiate gives the copy its own list.
					if (serialized) continue;
					fresh = fresh ?? Activator.CreateInstance(type, true);
					f.SetValue(mb, f.GetValue(fresh));
				}
		}
		// fields that refer to objects inside the copied tree point at their copies
		static void Repoint(Object o, Dictionary<Object, Object> map)
		{
			if (!(o is MonoBehaviour) && !(o is Component)) return;
			for (Type t = o.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.Name == "m_GameObject" || f.IsInitOnly) continue;
					object v = f.GetValue(o);
					if (v is Object uo && map.TryGetValue(uo, out var m)) f.SetValue(o, m);
					else if (v is Array arr && typeof(Object).IsAssignableFrom(arr.GetType().GetElementType()))
					{
						var na = (Array)arr.Clone();
						for (int i = 0; i < na.Length; i++)
							if (na.GetValue(i) is Object e && map.TryGetValue(e, out var me)) na.SetValue(me, i);
						f.SetValue(o, na);
					}
					else if (v is IList list && v.GetType().IsGenericType && typeof(Object).IsAssignableFrom(v.GetType().GetGenericArguments()[0]))
					{
						var nl = (IList)Activator.CreateInstance(v.GetType());
						foreach (var e in list) nl.Add(e is Object eo && map.TryGetValue(eo, out var me) ? me : e);
						f.SetValue(o, nl);
					}
				}
		}

		// ---- the frame ----
		/// <summary>Runs one frame.</summary>
		public static void Step()
		{
			Time.Advance(FrameTime);
			var behaviours = Live().Where(g => g.activeInHierarchy).SelectMany(g => g.m_Components.OfType<MonoBehaviour>()).ToList();
			foreach (var mb in behaviours)
				if (Alive(mb) && !mb.m_Started) { mb.m_Started = true; Send(mb, "Start"); }
			// FixedUpdate runs exactly once per Step in this stub, unlike Unity, where a single
			// frame can run FixedUpdate zero, one or several times to keep up with the fixed
			// timestep.
			foreach (var mb in behaviours) if (Alive(mb)) Send(mb, "FixedUpdate");
			foreach (var rb in Live().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody2D>()).Where(r => r != null).ToList()) rb.Simulate(FrameTime);
			foreach (var mb in behaviours) if (Alive(mb) && mb.m_Started) Send(mb, "Update");
			foreach (var inv in s_Invokes.Where(i => Time.time >= i.time - 1e-4f).ToList())
			{
				if (inv.repeat < 0) s_Invokes.Remove(inv); else inv.time += Math.Max(inv.repeat, FrameTime);
				if (Alive(inv.target)) Send(inv.target, inv.method);
			}
			RunCoroutines(false);
			foreach (var mb in behaviours) if (Alive(mb) && mb.m_Started) Send(mb, "LateUpdate");
			RunCoroutines(true);
			foreach (var d in s_Destroy.Where(d => Time.time >= d.time - 1e-4f).ToList()) { s_Destroy.Remove(d); DestroyNow(d.obj); }
			if (s_PendingScene != null)
			{
				string scene = s_PendingScene;
				s_PendingScene = null;
				foreach (var root in Roots().Where(g => !g.m_DontDestroy).ToList()) DestroyNow(root);
				SceneManagement.SceneManager.Loaded(scene);
			}
		}
		static bool Alive(MonoBehaviour mb) => !mb.m_Destroyed && mb.m_Enabled && mb.m_Awoken && mb.gameObject.activeInHierarchy;

		/// <summary>Runs frames until the condition holds (waiting a little for the network between
		/// frames) or the frame count runs out; returns whether it held.</summary>
		public static bool RunUntil(Func<bool> done, int maxFrames = 3000)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (done()) return true;
				Step();
				// while a request is on the way, a frame takes about its own time, as on the phone
				if (WWW.Pending > 0) System.Threading.Thread.Sleep((int)(FrameTime * 1000));
			}
			return done();
		}
		public static void Run(int frames) { for (int i = 0; i < frames; i++) Step(); }
		public static void RunSeconds(float seconds) => Run((int)Math.Ceiling(seconds / FrameTime));
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float waitStart;
		internal int waitFrame;
		internal bool done;
	}
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public void Reset() { }
	}
}
