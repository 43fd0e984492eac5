// Stand-in for Unity's UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour and Transform:
// objects of one loaded scene with their components, run by Engine. No rendering.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string name_;
		internal bool destroyed;

		public virtual string name { get { return name_; } set { name_ = value; } }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
				return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { return name; }

		internal object ShallowCopy() { return MemberwiseClone(); }

		public static void Destroy(Object obj) { Engine.Destroy(obj); }

		public static Object Instantiate(Object original) { return Engine.Instantiate(original, null, null); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Instantiate(original, position, rotation); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Instantiate(original, null, null); }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Engine.Instantiate(original, position, rotation); }

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.Objects)
			{
				if (!go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					return go;
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c))
						return c;
			}
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf_ = true;
		internal bool isPrefab;
		readonly Transform transform_;

		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			transform_ = new Transform();
			transform_.gameObject = this;
			components.Add(transform_);
			Engine.Register(this);
		}

		public GameObject() : this("New Game Object") { }

		public Transform transform { get { return transform_; } }
		public bool activeSelf { get { return activeSelf_; } }
		public bool activeInHierarchy { get { return activeSelf_ && (transform_.parent == null || transform_.parent.gameObject.activeInHierarchy); } }
		public GameObject gameObject { get { return this; } }

		public void SetActive(bool value)
		{
			if (value == activeSelf_)
				return;
			bool was = activeInHierarchy;
			activeSelf_ = value;
			if (was != activeInHierarchy)
				Engine.ActiveChanged(this, !was);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			Engine.Added(c);
			return c;
		}

		public T GetComponentInChildren<T>()
		{
			// This passes true, so inactive children are searched too, unlike Unity's
			// GetComponentInChildren with no argument, which skips inactive objects.
			T[] all = GetComponentsInChildren<T>(true);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			Collect(this, includeInactive, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !go.activeSelf_)
				return;
			foreach (Component c in go.components)
				if (c is T t)
					found.Add(t);
			foreach (Transform child in go.transform_.children)
				Collect(child.gameObject, includeInactive, found);
		}

		public void SendMessage(string methodName) { Engine.SendMessage(this, methodName); }

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined matches nothing here and gives an empty array, unlike
			// Unity, which throws for an undefined tag.
			return Engine.Objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component
	{
		bool enabled_ = true;

		public bool enabled
		{
			get { return enabled_; }
			set
			{
				if (value == enabled_)
					return;
				enabled_ = value;
				if (awoken && gameObject.activeInHierarchy && !gameObject.isPrefab)
					Engine.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }

		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }

		public void CancelInvoke() { Engine.CancelInvoke(this, null); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine((IEnumerator)Engine.Call(this, methodName)); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class Transform : Component
	{
		Transform parent_;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 position
		{
			// World position here is only the sum of the parents' local positions, unlike Unity,
			// which also applies each parent's rotation and scale; the setter below inverts the
			// same sum.
			get { return parent_ == null ? localPosition : parent_.position + localPosition; }
			set { localPosition = parent_ == null ? value : value - parent_.position; }
		}

		public Quaternion rotation
		{
			get { return parent_ == null ? localRotation : parent_.rotation * localRotation; }
			set { localRotation = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value; }
		}

		/// <summary>Setting the parent keeps the world position and rotation, as in Unity.</summary>
		public Transform parent { get { return parent_; } set { SetParent(value, true); } }

		public void SetParent(Transform newParent, bool worldPositionStays = true)
		{
			Vector3 p = position;
			Quaternion r = rotation;
			bool was = gameObject.activeInHierarchy;
			if (parent_ != null)
				parent_.children.Remove(this);
			parent_ = newParent;
			if (parent_ != null)
				parent_.children.Add(this);
			if (worldPositionStays)
			{
				position = p;
				rotation = r;
			}
			if (was != gameObject.activeInHierarchy)
				Engine.ActiveChanged(gameObject, !was);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}
	}

	public class Coroutine
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal MonoBehaviour owner;
		internal float resumeAt;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
