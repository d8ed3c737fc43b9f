// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Behaviour and MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { DontRequireReceiver }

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

		public static void Destroy(GameObject obj) => Engine.Destroy(obj);
		/// <summary>
		/// This stub sets the flag on any GameObject, or on the GameObject of any component, even
		/// one that has a parent. Unity only keeps root GameObjects (or components on root
		/// GameObjects) and warns otherwise.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) => (target as GameObject ?? ((Component)target).go).dontDestroy = true;
		public static GameObject Instantiate(GameObject original) => Engine.Instantiate(original);
		public static T FindObjectOfType<T>() where T : Object => Engine.FindObjects<T>().FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object => Engine.FindObjects<T>().ToArray();
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfField = true, asset, dontDestroy, dying;
		public Transform transform { get; }

		public GameObject(string name) : this(false, name) { }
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

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			// This stub adds only the first type of each RequireComponent (m_Type0). Unity also
			// adds the types held in m_Type1 and m_Type2.
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) is null) AddComponent(r.m_Type0);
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
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Engine.Enter();
			try
			{
				if (live)
					foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToArray())
						if (!mb.destroyed) Engine.Call(mb, methodName, value);
			}
			finally { Engine.Leave(); }
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get => go.name; set => go.name = value; }
		public T GetComponent<T>() => go.GetComponent<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>()
		{
			// This stub checks every parent whatever its active state. Unity's
			// GetComponentInParent without arguments returns only components on active
			// GameObjects.
			for (Transform t = transform; t is not null; t = t.parentT)
				foreach (T c in t.go.components.OfType<T>()) return c;
			return default;
		}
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

		public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
		public void StopCoroutine(IEnumerator routine) => Engine.StopRoutines(c => c.owner == this && c.root == routine);
		public void StopAllCoroutines() => Engine.StopRoutines(c => c.owner == this);

		public void Invoke(string methodName, float time) =>
			Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, at = Time.time + time, frame = Time.frameCount });
		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
	}
}
