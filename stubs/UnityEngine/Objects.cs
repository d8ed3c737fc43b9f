// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Behaviour and MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		internal bool destroyed;
		string objName = "";
		public virtual string name { get => objName; set => objName = value; }

		internal static bool Dead(Object o) => o is null || o.destroyed;
		public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Dead(o);
		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t, false);
		public static void DestroyImmediate(Object obj) => Engine.Destroy(obj, 0f, true);
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go is not null) go.dontDestroy = true;
		}
		public static T Instantiate<T>(T original) where T : Object => (T)Engine.Instantiate(original, null, false, null, default);
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays = false) where T : Object => (T)Engine.Instantiate(original, parent, worldPositionStays, null, default);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent = null) where T : Object => (T)Engine.Instantiate(original, parent, false, position, rotation);
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object FindObjectOfType(Type type) => Engine.FindObjects(type).FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object => Engine.FindObjects(typeof(T)).Cast<T>().ToArray();
		public static Object[] FindObjectsOfType(Type type) => Engine.FindObjects(type).ToArray();
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
		public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type, true);
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfField = true, asset, dontDestroy, dying;
		public Transform transform { get; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components) : this(false, name)
		{
			foreach (Type t in components) AddComponent(t);
		}
		internal GameObject(bool asset, string name)
		{
			this.name = name;
			this.asset = asset;
			transform = new Transform();
			Attach(transform);
			if (!asset) Engine.all.Add(this);
		}
		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
		}

		public GameObject gameObject => this;
		public bool activeSelf => activeSelfField;
		public bool activeInHierarchy => activeSelfField && (transform.parentT is null || transform.parentT.go.activeInHierarchy);
		internal bool live => !asset && !dying && !destroyed && activeInHierarchy;

		public void SetActive(bool value)
		{
			if (activeSelfField == value) return;
			bool was = live;
			activeSelfField = value;
			if (live != was) Engine.SyncTree(this);
		}

		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			return Engine.all.FirstOrDefault(g => g.activeInHierarchy && !g.dying && Matches(g.transform, path, path.Length - 1));
		}
		static bool Matches(Transform t, string[] path, int i)
		{
			if (t is null || t.name != path[i]) return false;
			if (i == 0) return true;
			if (i == 1 && path[0].Length == 0) return t.parentT is null;
			return Matches(t.parentT, path, i - 1);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type need in new[] { r.m_Type0, r.m_Type1 })
					if (need is not null && GetComponent(need) is null) AddComponent(need);
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (live && c is MonoBehaviour mb) Engine.Sync(mb);
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var found = new List<T>();
			Collect(this, includeInactive, found);
			return found.ToArray();
		}
		void Collect<T>(GameObject g, bool includeInactive, List<T> found)
		{
			found.AddRange(g.components.OfType<T>());
			foreach (Transform t in g.transform.children)
				if (includeInactive || t.go.activeInHierarchy) Collect(t.go, includeInactive, found);
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t is not null; t = t.parentT)
				foreach (T c in t.go.components.OfType<T>()) return c;
			return default;
		}

		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			Engine.Enter();
			try
			{
				if (live)
					foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToArray())
						if (!mb.destroyed && Engine.FindMethod(mb.GetType(), methodName) is not null)
						{
							received = true;
							Engine.Call(mb, methodName, value);
						}
			}
			finally { Engine.Leave(); }
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get => go.name; set => go.name = value; }
		public T GetComponent<T>() => go.GetComponent<T>();
		public Component GetComponent(Type type) => go.GetComponent(type);
		public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
		public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, null, options);
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.SendMessage(methodName, value, options);
	}

	public class Behaviour : Component
	{
		internal bool enabledField = true;
		public bool enabled
		{
			get => enabledField;
			set
			{
				if (enabledField == value) return;
				enabledField = value;
				if (this is MonoBehaviour mb) Engine.Sync(mb);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		// awakened: Awake ran; on: OnEnable ran without OnDisable after it; started: Start ran.
		internal bool awakened, on, started;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine, null);
		public Coroutine StartCoroutine(string methodName, object value = null) => Engine.StartRoutine(this, Engine.Call(this, methodName, value) as IEnumerator, methodName);
		public void StopCoroutine(IEnumerator routine) => Engine.StopRoutines(c => c.owner == this && c.root == routine);
		public void StopCoroutine(Coroutine routine) => Engine.StopRoutines(c => c == routine);
		public void StopCoroutine(string methodName) => Engine.StopRoutines(c => c.owner == this && c.method == methodName);
		public void StopAllCoroutines() => Engine.StopRoutines(c => c.owner == this);

		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0f);
		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, at = Time.time + time, rate = repeatRate, frame = Time.frameCount });
		public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.owner == this);
		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
		public bool IsInvoking() => Engine.invokes.Exists(i => i.owner == this);
		public bool IsInvoking(string methodName) => Engine.invokes.Exists(i => i.owner == this && i.method == methodName);
	}
}
