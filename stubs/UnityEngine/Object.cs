// Stand-in for Unity's UnityEngine.Object, GameObject, Component, Behaviour and MonoBehaviour:
// a plain object model that the Host runs frame by frame. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
				return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object o) { return ReferenceEquals(this, o); }

		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Gives the bare name, while Unity's ToString also appends the type in parentheses.
		/// </summary>
		public override string ToString() { return name; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t) { Host.ScheduleDestroy(obj, t); }

		public static void DestroyImmediate(Object obj) { Host.DestroyNow(obj); }

		/// <summary>
		/// Marks the root of whatever hierarchy obj sits in, so a child works too, whereas Unity
		/// keeps only root GameObjects and warns for others.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.transform.root.gameObject.keep = true;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return Host.Clone(original, null, null);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return Host.Clone(original, position, rotation);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			T[] all = FindObjectsOfType<T>();
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>
		/// Only components are searched, so asking for GameObject finds nothing here, while Unity
		/// returns the active GameObjects.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var result = new List<T>();
			foreach (GameObject go in Host.objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T)
							result.Add((T)(Object)c);
			return result.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool keep;
		readonly Transform tform;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			tform = new Transform();
			Attach(tform);
			Host.objects.Add(this);
		}

		public Transform transform { get { return tform; } }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && (tform.parent == null || tform.parent.gameObject.activeInHierarchy); }
		}

		internal void Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
		}

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy)
				Host.Activated(this);
			else if (was && !activeInHierarchy)
				Host.Deactivated(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(rc.type) == null)
					AddComponent(rc.type);
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Host.FillDefaults(c, 0);
			Host.Created(c);
			return c;
		}

		internal Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T)
					return (T)(object)c;
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			var result = new List<T>();
			foreach (Component c in components)
				if (c is T)
					result.Add((T)(object)c);
			return result.ToArray();
		}

		public void SendMessage(string methodName)
		{
			foreach (Component c in components.ToArray())
				Host.Send(c, methodName, null);
		}

		/// <summary>
		/// Matches the name only, while Unity's Find also accepts a slash-separated path through
		/// the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Host.objects.Find(go => go.name == name && go.activeInHierarchy);
		}

		/// <summary>
		/// An unknown tag just gives null here, while Unity throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Host.objects.Find(go => go.tag == tag && go.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken;
		internal bool started;

		public GameObject gameObject { get { return owner; } }

		public Transform transform { get { return owner.transform; } }

		public override string name { get { return owner.name; } set { owner.name = value; } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }

		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			var result = new List<T>();
			Collect(transform, result);
			return result.ToArray();
		}

		static void Collect<T>(Transform t, List<T> result)
		{
			if (!t.gameObject.activeInHierarchy)
				return;
			result.AddRange(t.gameObject.GetComponents<T>());
			foreach (Transform child in t.children)
				Collect(child, result);
		}

		public T GetComponentInParent<T>()
		{
			T[] all = GetComponentsInParent<T>();
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInParent<T>()
		{
			var result = new List<T>();
			for (Transform t = transform; t != null; t = t.parent)
				result.AddRange(t.gameObject.GetComponents<T>());
			return result.ToArray();
		}
	}

	public class Behaviour : Component
	{
		[SerializeField]
		bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				bool was = m_Enabled;
				m_Enabled = value;
				if (was != value && awoken && gameObject.activeInHierarchy)
					Host.Send(this, value ? "OnEnable" : "OnDisable", null);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Host.StartRoutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			var routine = (IEnumerator)Host.Call(this, methodName, value);
			return Host.StartRoutine(this, routine, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			Host.routines.RemoveAll(co => co.owner == (object)this && co.name == methodName);
		}

		public void Invoke(string methodName, float time)
		{
			Host.invokes.Add(new Host.Invocation { owner = this, name = methodName, due = Time.time + time });
		}

		public void CancelInvoke()
		{
			Host.invokes.RemoveAll(i => i.owner == (object)this);
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal float due;
		internal int frame;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
