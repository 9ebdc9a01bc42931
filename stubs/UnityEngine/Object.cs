// Engine stand-in (UnityEngine): objects, components, hierarchy and Instantiate, just as far as the
// game's scripts and the example host use them. Not the engine; see Engine.cs for the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		private string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		public static void Destroy(Object o)
		{
			if (!o) return;
			// Destruction is immediate here, removing the object at once. Unity defers it until
			// the end of the current frame.
			if (o is GameObject go) go.DestroyTree();
			else if (o is Component c) { c.gameObject.components.Remove(c); c.destroyed = true; }
			else o.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o is Component c ? c.gameObject : (GameObject)o;
			go.transform.Root().gameObject.keepOnLoad = true;
		}

		/// <summary>Clones the object, its children and components (fields copied); the clone is active.</summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject clone = GameObject.Clone(original as GameObject, null);
			// Here the clone is always active and Awake runs through its whole tree. In Unity, an
			// inactive original gives an inactive clone whose Awake waits until it is activated.
			clone.activeSelf = true;
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			clone.AwakeAll();
			return clone as T;
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad;
		public bool activeSelf { get; internal set; } = true;
		public string tag = "Untagged";
		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			all.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return this && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			// Awake runs even on an inactive object here. Unity delays it until the object becomes
			// active.
			c.Call("Awake");
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T found) return found;
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			return components.FindAll(c => c is T).ConvertAll(c => (T)(object)c).ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T found = GetComponent<T>();
			if (found != null) return found;
			foreach (Transform child in transform)
			{
				found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		/// <summary>The first active object with the tag, oldest first.</summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag no object carries gives null here. Unity throws for a tag that is not defined.
			return all.Find(go => go.tag == tag && go.activeInHierarchy);
		}

		internal void DestroyTree()
		{
			foreach (Transform child in transform) child.gameObject.DestroyTree();
			if (transform.parent != null) transform.parent.children.Remove(transform);
			foreach (Component c in components) c.destroyed = true;
			destroyed = true;
			all.Remove(this);
		}

		internal static GameObject Clone(GameObject source, Transform parent)
		{
			GameObject copy = new GameObject(parent == null ? source.name + "(Clone)" : source.name);
			copy.activeSelf = source.activeSelf;
			copy.tag = source.tag;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.position = source.transform.position;
			copy.transform.rotation = source.transform.rotation;
			if (parent != null) copy.transform.SetParent(parent, false);
			foreach (Component c in source.components)
			{
				Component cc = (Component)Activator.CreateInstance(c.GetType());
				// Every instance field is copied, private ones included. Unity copies only
				// serialized fields.
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(cc, f.GetValue(c));
				cc.gameObject = copy;
				copy.components.Add(cc);
			}
			foreach (Transform child in source.transform) Clone(child.gameObject, copy.transform);
			return copy;
		}

		internal void AwakeAll()
		{
			foreach (Component c in components.ToArray()) c.Call("Awake");
			foreach (Transform child in transform) child.gameObject.AwakeAll();
		}
	}

	public class Component : Object
	{
		internal bool started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }

		/// <summary>Calls one of the engine's messages (Awake, Start) where the script has it.</summary>
		internal void Call(string message)
		{
			MethodInfo m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m == null) return;
			try { m.Invoke(this, null); }
			catch (TargetInvocationException e) { Engine.LogException(e.InnerException); }
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine) { Engine.Start(this, routine); }
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector3 position;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Quaternion rotation = Quaternion.identity;

		public Vector3 lossyScale
		{
			get
			{
				Vector3 p = parent == null ? new Vector3(1f, 1f, 1f) : parent.lossyScale;
				return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			if (index < 0 || index >= children.Count) throw new ArgumentOutOfRangeException(nameof(index), "Transform child out of bounds");
			return children[index];
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (parent != null) parent.children.Remove(this);
			parent = newParent;
			if (parent != null) parent.children.Add(this);
		}

		internal Transform Root() { return parent == null ? this : parent.Root(); }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
