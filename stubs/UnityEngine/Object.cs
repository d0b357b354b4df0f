// Stand-in of the Unity engine (headless): objects, game objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object exists) { return exists != null; }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && this == null; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

		public static Object Instantiate(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is GameObject) return Host.Clone((GameObject)original, null);
			if (original is Component)
			{
				Component c = (Component)original;
				GameObject copy = Host.Clone(c.gameObject, null);
				return copy.components[c.gameObject.components.IndexOf(c)];
			}
			Object o = original.ShallowCopy();
			o.name = original.name + "(Clone)";
			return o;
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Instantiate(original);
			Transform t = o is GameObject ? ((GameObject)o).transform : o is Component ? ((Component)o).transform : null;
			if (t != null) { t.position = position; t.rotation = rotation; }
			return o;
		}
		public static void Destroy(Object obj) { if (!ReferenceEquals(obj, null)) Host.destroyQueue.Add(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is GameObject ? (GameObject)target : target is Component ? ((Component)target).gameObject : null;
			if (go != null) go.transform.root.gameObject.keep = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, inScene, placeholder, keep;
		internal Dictionary<string, KeyValuePair<float, string>> clipEvents;
		public int layer;

		internal GameObject(string name, bool inScene)
		{
			this.inScene = inScene;
			base.name = name;
			Add(new Transform());
			if (inScene) { Host.objects.Add(this); Host.seenNames.Add(name); }
		}

		public override string name
		{
			get { return base.name; }
			set { base.name = value; if (inScene) Host.seenNames.Add(value); }
		}
		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }
		internal bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent) if (!t.gameObject.active) return false;
				return !destroyed;
			}
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Host.objects)
				if (go.name == name && !go.destroyed && go.activeInHierarchy) return go;
			// Unity's Find gives null for any name it can't find; here only a name already seen in
			// the scene, one containing "(Clone)" or one in Host.madeByCode gives null, and any
			// other is answered by Host.Placeholder.
			if (Host.seenNames.Contains(name) || name.Contains("(Clone)") || Host.madeByCode.Contains(name)) return null;
			return Host.Placeholder(name);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		internal Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			// When no live component of the type is attached, Unity gives null, but here a type
			// that Host.OnDemand accepts is added to the object and passed through
			// Host.MadeOnDemand; GetComponentInChildren does the same.
			return Host.OnDemand(type) ? Host.MadeOnDemand(AddComponent(type)) : null;
		}
		// Depth first through the object and its active children, as Unity looks.
		public T GetComponentInChildren<T>()
		{
			foreach (Transform t in transform.SelfAndDescendants())
			{
				if (t != transform && !t.gameObject.activeInHierarchy) continue;
				foreach (Component c in t.gameObject.components) if (c is T && !c.destroyed) return (T)(object)c;
			}
			return Host.OnDemand(typeof(T)) ? (T)(object)Host.MadeOnDemand(AddComponent(typeof(T))) : default(T);
		}

		// The engine's part: components are added by the scene table, prefabs and on demand.
		internal Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			Add(c);
			if (inScene) Host.Added(c);
			return c;
		}
		internal void Add(Component c) { c.go = this; components.Add(c); }

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			if (!inScene) return;
			if (value) Host.Activated(this);
			else foreach (Transform t in transform.SelfAndDescendants()) Host.StopAll(t.gameObject);
		}

		public void SendMessage(string methodName) { Host.Send(this, methodName, null, false); }
		public void SendMessage(string methodName, object value) { Host.Send(this, methodName, value, true); }
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		/// <summary>
		/// The setter only stores the flag; Unity also sends OnEnable or OnDisable to a
		/// MonoBehaviour when this changes.
		/// </summary>
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartRoutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartByName(methodName, null, false); }
		public Coroutine StartCoroutine(string methodName, object value) { return StartByName(methodName, value, true); }
		Coroutine StartByName(string methodName, object value, bool hasValue)
		{
			MethodInfo m = Host.FindMethod(GetType(), methodName, hasValue);
			if (m == null) { Debug.Log("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			object r = Host.Call(this, m, value);
			return r is IEnumerator ? Host.StartRoutine(this, (IEnumerator)r, methodName) : null;
		}
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in Host.routines) if (c.owner == this && c.name == methodName) c.done = true;
		}
		public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Pending { owner = this, method = methodName, time = Time.time + time }); }
		public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(p => p.owner == this && p.method == methodName); }
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentT;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentT; }
			set
			{
				Vector3 world = position;
				if (parentT != null) parentT.children.Remove(this);
				parentT = value;
				if (value != null) value.children.Add(this);
				position = world;
			}
		}
		internal void SetParentLocal(Transform p) { parentT = p; p.children.Add(this); }
		public Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }
		Vector3 Scale { get { Vector3 s = localScale; for (Transform t = parentT; t != null; t = t.parentT) s = new Vector3(s.x * t.localScale.x, s.y * t.localScale.y, s.z * t.localScale.z); return s; } }
		public Vector3 position
		{
			get
			{
				if (parentT == null) return localPosition;
				Vector3 s = parentT.Scale, p = parentT.position;
				return new Vector3(p.x + localPosition.x * s.x, p.y + localPosition.y * s.y, p.z + localPosition.z * s.z);
			}
			set
			{
				if (parentT == null) { localPosition = value; return; }
				Vector3 s = parentT.Scale, p = parentT.position;
				localPosition = new Vector3(Div(value.x - p.x, s.x), Div(value.y - p.y, s.y), Div(value.z - p.z, s.z));
			}
		}
		static float Div(float a, float b) { return b == 0 ? a : a / b; }
		public int childCount { get { return children.Count; } }

		public Transform FindChild(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform found = t.children.FirstOrDefault(c => c.name == part && !c.destroyed);
				if (found == null && t.go.placeholder) found = Host.PlaceholderChild(t, part);
				if (found == null) return null;
				t = found;
			}
			return t;
		}
		public Transform GetChild(int index)
		{
			while (index >= children.Count && go.placeholder) Host.PlaceholderChild(this, name + " child " + children.Count);
			return children[index];
		}
		public void Translate(float x, float y, float z) { position = position + new Vector3(x, y, z); }
		/// <summary>
		/// Adds the angles to the stored Euler angles; Unity instead composes the turn as a
		/// quaternion about the object's local axes.
		/// </summary>
		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			Vector3 e = rotation.eulerAngles;
			rotation = Quaternion.Euler(e.x + xAngle, e.y + yAngle, e.z + zAngle);
		}
		internal IEnumerable<Transform> Descendants() { foreach (Transform c in children.ToList()) { yield return c; foreach (Transform d in c.Descendants()) yield return d; } }
		internal IEnumerable<Transform> SelfAndDescendants() { yield return this; foreach (Transform d in Descendants()) yield return d; }
	}
}
