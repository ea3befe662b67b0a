// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform and MonoBehaviour.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>
		/// As in Unity, a destroyed object counts as null.
		/// </summary>
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool alivea = a, aliveb = b;
			return (alivea && aliveb) ? ReferenceEquals(a, b) : alivea == aliveb;
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object o) { Engine.destroy(o); }

		/// <summary>
		/// Rotation is ignored, and original must be a GameObject, or the cast throws. Unity also
		/// accepts a component and uses its rotation.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.instantiate((GameObject)original, position);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.register(this);
		}

		public Transform transform { get; private set; }
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy
		{
			get { return activeSelfValue && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public void SetActive(bool value) { Engine.setActive(this, value); }

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (c is T found && !c.destroyed) return found;
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			Engine.added(c);
			return c;
		}

		public static GameObject Find(string name) { return Engine.find(name); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Renderer renderer { get { return gameObject.renderer; } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }

		/// <summary>
		/// This object's components of type T, then its children's.
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : class
		{
			// Inactive and destroyed objects are collected too, unlike Unity, whose overload
			// without includeInactive skips inactive children.
			List<T> found = new List<T>();
			collect(gameObject, found);
			return found.ToArray();
		}

		static void collect<T>(GameObject go, List<T> found) where T : class
		{
			foreach (Component c in go.components)
				if (c is T t) found.Add(t);
			foreach (Transform child in go.transform.children)
				collect(child.gameObject, found);
		}

		internal Component copyTo(GameObject go)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = go;
			return copy;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		internal bool enabledSent;

		public void Invoke(string methodName, float time) { Engine.invoke(this, methodName, time); }
	}
}
