// Stand-in for the Unity engine (UnityEngine): the player loop (host entry Engine), life-cycle calls, coroutines, Invoke, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Not Unity API: what the host calls to run the game (see the contract). Rule for Destroy and
	/// SceneManager.LoadScene: while the engine runs game code (a frame, or a life-cycle call or
	/// message the host started), they wait until that outermost call ends, as Unity waits for the
	/// end of the frame; called straight from the host they happen at once.
	/// </summary>
	public static class Engine
	{
		public static float frameTime = 1f / 30f;
		public static Action<string> sceneBuilder;
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<GameObject> pending = new List<GameObject>();
		static string pendingScene;
		internal static string activeScene = "";
		static int depth;
		const float Eps = 1e-4f;
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		public static IEnumerable<GameObject> objects => all.ToArray();
		public static GameObject NewPrefab(string name) => new GameObject(true, name);

		public static void Frame()
		{
			Enter();
			try
			{
				Time.frameCount++;
				Time.ut += frameTime;
				Time.t += Time.deltaTime;
				Input.NextFrame();
				MonoBehaviour[] mbs = all.Where(g => g.live).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
				foreach (MonoBehaviour mb in mbs)
					if (mb.on && !mb.started)
					{
						mb.started = true;
						if (Call(mb, "Start") is IEnumerator e) StartRoutine(mb, e);
					}
				// Only Start, Update and LateUpdate (and Awake, OnEnable, OnDisable, OnDestroy
				// elsewhere) are sent; Unity would also call FixedUpdate on its physics steps,
				// which this stub never calls.
				foreach (MonoBehaviour mb in mbs) if (mb.on && mb.started) Call(mb, "Update");
				RunInvokes();
				foreach (Coroutine c in routines.ToArray()) if (Ready(c)) Step(c);
				routines.RemoveAll(c => c.done);
				foreach (MonoBehaviour mb in mbs) if (mb.on && mb.started) Call(mb, "LateUpdate");
			}
			finally { Leave(); }
		}

		// Run and RunUntil count unscaled time (frames of frameTime), so a paused game (timeScale 0) still ends.
		public static void Run(float seconds)
		{
			double end = Time.ut + seconds;
			while (Time.ut + Eps < end) Frame();
		}

		public static void RunUntil(Func<bool> done, float maxSeconds)
		{
			double end = Time.ut + maxSeconds;
			while (!done() && Time.ut + Eps < end) Frame();
		}

		public static void Reset()
		{
			depth = 1;
			foreach (GameObject g in all.ToArray()) if (g.transform.parentT is null) DestroyNow(g);
			depth = 0;
			all.Clear();
			invokes.Clear();
			routines.Clear();
			pending.Clear();
			pendingScene = null;
			activeScene = "";
			Time.t = Time.ut = 0;
			Time.frameCount = 0;
			Time.timeScale = 1f;
			Input.Reset();
			Debug.logs.Clear();
		}

		internal static void Enter() => depth++;
		internal static void Leave()
		{
			if (--depth > 0) return;
			depth++;
			try
			{
				while (true)
				{
					if (pending.Count > 0)
					{
						GameObject[] due = pending.ToArray();
						pending.Clear();
						foreach (GameObject g in due) DestroyNow(g);
					}
					else if (pendingScene is not null)
					{
						string s = pendingScene;
						pendingScene = null;
						LoadNow(s);
					}
					else break;
				}
			}
			finally { depth--; }
		}

		internal static void LoadScene(string name)
		{
			if (depth > 0)
			{
				pendingScene = name;
				return;
			}
			Enter();
			try { LoadNow(name); }
			finally { Leave(); }
		}

		static void LoadNow(string name)
		{
			foreach (GameObject g in all.ToArray())
				if (!g.destroyed && g.transform.parentT is null && !g.dontDestroy) DestroyNow(g);
			activeScene = name;
			sceneBuilder?.Invoke(name);
		}

		// ---- life cycle ----

		internal static void Sync(MonoBehaviour mb)
		{
			if (mb.destroyed) return;
			Enter();
			try
			{
				if (!mb.go.live) StopRoutines(r => r.owner == mb);
				else if (!mb.awakened)
				{
					mb.awakened = true;
					Call(mb, "Awake");
				}
				bool want = mb.go.live && mb.enabledField && mb.awakened;
				if (want != mb.on)
				{
					mb.on = want;
					Call(mb, want ? "OnEnable" : "OnDisable");
				}
			}
			finally { Leave(); }
		}

		internal static void SyncTree(GameObject g)
		{
			Enter();
			try
			{
				foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour mb) Sync(mb);
				foreach (Transform t in g.transform.children.ToArray()) SyncTree(t.go);
			}
			finally { Leave(); }
		}

		internal static void MakeAsset(GameObject g)
		{
			g.asset = true;
			all.Remove(g);
			foreach (Transform t in g.transform.children) MakeAsset(t.go);
		}

		internal static IEnumerable<T> FindObjects<T>() => all.Where(g => g.live).SelectMany(g => g.components.OfType<T>());

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo m))
			{
				for (Type t = type; t is not null && m is null; t = t.BaseType)
					m = t.GetMethods(Fields).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				methods[(type, name)] = m;
			}
			return m;
		}

		// Calls a message method by reflection; an exception is logged, as Unity does, and the game goes on.
		internal static object Call(object target, string name, object arg = null)
		{
			MethodInfo m = FindMethod(target.GetType(), name);
			if (m is null) return null;
			Enter();
			try { return m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null); }
			catch (Exception e)
			{
				Debug.LogException(e is TargetInvocationException t ? t.InnerException : e);
				return null;
			}
			finally { Leave(); }
		}

		// ---- Destroy ----

		internal static void Destroy(GameObject g)
		{
			if (depth > 0)
			{
				pending.Add(g);
				return;
			}
			Enter();
			try { DestroyNow(g); }
			finally { Leave(); }
		}

		static void DestroyNow(GameObject g)
		{
			if (Object.Dead(g)) return;
			MarkDying(g);
			Kill(g);
			g.transform.parentT?.children.Remove(g.transform);
		}

		static void MarkDying(GameObject g)
		{
			g.dying = true;
			foreach (Transform t in g.transform.children) MarkDying(t.go);
		}

		static void Kill(GameObject g)
		{
			foreach (Component c in g.components.ToArray()) KillComponent(c);
			foreach (Transform t in g.transform.children.ToArray()) Kill(t.go);
			g.destroyed = true;
			all.Remove(g);
		}

		static void KillComponent(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				StopRoutines(r => r.owner == mb);
				if (mb.on)
				{
					mb.on = false;
					Call(mb, "OnDisable");
				}
				if (mb.awakened) Call(mb, "OnDestroy");
			}
			c.destroyed = true;
		}

		// ---- Invoke ----

		internal sealed class Invocation
		{
			internal MonoBehaviour owner;
			internal string method;
			internal float at;
			internal int frame;
		}

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToArray())
			{
				if (Object.Dead(i.owner)) invokes.Remove(i);
				if (!invokes.Contains(i) || Time.frameCount <= i.frame || Time.time + Eps < i.at) continue;
				invokes.Remove(i);
				Call(i.owner, i.method);
			}
		}

		// ---- coroutines ----

		internal static void StartRoutine(MonoBehaviour mb, IEnumerator e)
		{
			if (!mb.go.live)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return;
			}
			var c = new Coroutine { owner = mb, root = e };
			c.stack.Push(e);
			routines.Add(c);
			Step(c);
		}

		internal static void StopRoutines(Predicate<Coroutine> match)
		{
			foreach (Coroutine c in routines) if (match(c)) c.done = true;
		}

		static bool Ready(Coroutine c)
		{
			return !c.done && Time.frameCount > c.frame && Time.time + Eps >= c.until;
		}

		// Runs the coroutine to its next yield; a yielded IEnumerator (also WWW, WaitWhile) runs nested at once.
		static void Step(Coroutine c)
		{
			Enter();
			try
			{
				while (c.stack.Count > 0 && !c.done)
				{
					IEnumerator e = c.stack.Peek();
					bool more;
					try { more = e.MoveNext(); }
					catch (Exception x)
					{
						Debug.LogException(x);
						break;
					}
					if (!more)
					{
						c.stack.Pop();
						continue;
					}
					if (e.Current is IEnumerator nested)
					{
						c.stack.Push(nested);
						continue;
					}
					c.frame = Time.frameCount;
					c.until = e.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
					return;
				}
				c.done = true;
			}
			finally { Leave(); }
		}

		// ---- Instantiate ----

		static readonly MethodInfo cloneMethod = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		internal static GameObject Instantiate(GameObject src)
		{
			if (Object.Dead(src)) throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyTree(src, map);
			foreach (var pair in map.ToArray()) if (pair.Key is Component c) FixFields(c, pair.Value, map);
			root.name = src.name + "(Clone)";
			Register(root);
			root.transform.position = src.transform.position;
			root.transform.rotation = src.transform.rotation;
			if (root.live) SyncTree(root);
			return root;
		}

		static void Register(GameObject g)
		{
			g.asset = false;
			all.Add(g);
			foreach (Transform t in g.transform.children) Register(t.go);
		}

		// Copies built as assets (no life cycle) until the whole tree and its fields are done.
		static GameObject CopyTree(GameObject s, Dictionary<object, object> map)
		{
			var g = new GameObject(true, s.name) { activeSelfField = s.activeSelfField };
			map[s] = g;
			Transform st = s.transform, gt = g.transform;
			map[st] = gt;
			gt.localPosition = st.localPosition;
			gt.localRotation = st.localRotation;
			gt.localScale = st.localScale;
			foreach (Component c in s.components)
				if (c is not Transform)
				{
					var k = (Component)cloneMethod.Invoke(c, null);
					if (k is MonoBehaviour mb) mb.awakened = mb.on = mb.started = false;
					g.Attach(k);
					map[c] = k;
				}
			foreach (Transform t in st.children)
			{
				GameObject cg = CopyTree(t.go, map);
				cg.transform.parentT = gt;
				gt.children.Add(cg.transform);
			}
			return g;
		}

		// Fields of game types: those Unity can serialize are deep-copied with references into the copied
		// hierarchy remapped; others (Dictionary, delegates, interfaces...) get the constructor's value, as in Unity.
		static void FixFields(object src, object copy, Dictionary<object, object> map)
		{
			object fresh = null;
			for (Type t = src.GetType(); t is not null && t != typeof(object) && t.Namespace != "UnityEngine"; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.FieldType.IsValueType || f.FieldType == typeof(string)) continue;
					if (Serializable(f.FieldType)) f.SetValue(copy, CopyValue(f.GetValue(src), map));
					else if (src is Object) f.SetValue(copy, f.GetValue(fresh ??= Activator.CreateInstance(src.GetType(), true)));
				}
		}

		static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

		static bool Serializable(Type t) => t.IsArray ? Serializable(t.GetElementType())
			: IsList(t) ? Serializable(t.GetGenericArguments()[0])
			: t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly);

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v is null || v is string || v.GetType().IsValueType) return v;
			if (map.TryGetValue(v, out object done)) return done;
			if (v is Object) return v;
			Type t = v.GetType();
			if (v is Array a)
			{
				Array arr = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = arr;
				for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
				return arr;
			}
			if (IsList(t))
			{
				var list = (IList)Activator.CreateInstance(t);
				map[v] = list;
				foreach (object e in (IList)v) list.Add(CopyValue(e, map));
				return list;
			}
			object copy = cloneMethod.Invoke(v, null);
			map[v] = copy;
			FixFields(v, copy, map);
			return copy;
		}
	}

	sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal float until;
		internal int frame;
		internal bool done;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public void Reset() { }
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting => predicate();
	}

	/// <summary>
	/// Holds no progress or isDone; yielded from a coroutine it resumes it on the next frame like
	/// any other plain value, where Unity waits until the operation is done.
	/// </summary>
	public class AsyncOperation { }

	public static class Time
	{
		internal static double t, ut;
		public static float timeScale { get; set; } = 1f;
		/// <summary>
		/// Every frame lasts exactly Engine.frameTime here, where Unity's deltaTime measures the
		/// real time between frames.
		/// </summary>
		public static float deltaTime => Engine.frameTime * timeScale;
		public static float unscaledDeltaTime => Engine.frameTime;
		public static float time => (float)t;
		internal static int frameCount;
	}

	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), downSoon = new HashSet<KeyCode>();
		static HashSet<KeyCode> down = new HashSet<KeyCode>();

		/// <summary>Host setter (not Unity API): what GetAxis(name) returns from now on.</summary>
		public static void SetAxis(string name, float value) => axes[name] = value;
		/// <summary>Host setter (not Unity API): presses or releases a key; GetKeyDown reports a press in the next frame.</summary>
		public static void SetKey(KeyCode key, bool isDown)
		{
			if (!isDown) held.Remove(key);
			else if (held.Add(key)) downSoon.Add(key);
		}
		internal static void NextFrame()
		{
			down = new HashSet<KeyCode>(downSoon);
			downSoon.Clear();
		}
		internal static void Reset()
		{
			axes.Clear();
			held.Clear();
			downSoon.Clear();
			down.Clear();
		}

		/// <summary>
		/// An axis the host never set reads 0 here; Unity throws an ArgumentException for an axis
		/// name not defined in its input settings.
		/// </summary>
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
	}

	/// <summary>
	/// Only these two keys exist, with the same codes Unity gives Space and D.
	/// </summary>
	public enum KeyCode { Space = 32, D = 100 }
}
