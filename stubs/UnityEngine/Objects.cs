// Stand-in for Unity's engine written for this project: objects, game objects, components, transforms and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		internal int id = ++lastId;
		internal bool destroyed, doomed;
		string objName = "";

		public virtual string name { get { return objName; } set { objName = value; } }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static Object Instantiate(Object original) { return Host.Instantiate(original); }
		public static void Destroy(Object obj) { Host.QueueDestroy(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject g = obj as GameObject;
			if ((object)g == null && obj is Component) g = ((Component)obj).go;
			if ((object)g == null) return;
			Transform t = g.transform;
			while ((object)t.parentT != null) t = t.parentT;
			t.go.persistent = true;
		}

		internal Object ShallowClone()
		{
			Object o = (Object)MemberwiseClone();
			o.id = ++lastId;
			o.destroyed = o.doomed = false;
			o.name = name + "(Clone)";
			return o;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, blank, prefab, persistent;
		readonly Transform tr;
		string tagName = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			tr = new Transform();
			tr.go = this;
			components.Add(tr);
			Host.Created(this);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public string tag { get { return tagName; } set { tagName = value; } }
		public bool CompareTag(string t) { return tagName == t; }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return !destroyed && active && ((object)tr.parentT == null || tr.parentT.go.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (activeInHierarchy != was) Host.ActivationChanged(this, !was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform)) return tr;
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in r.types)
					if ((object)Find(t) == null) AddComponent(t);
			Component c;
			try { c = (Component)Activator.CreateInstance(type, true); }
			catch (TargetInvocationException e) { throw e.InnerException; }
			Host.Attach(this, c);
			return c;
		}

		internal Component Find(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		// On a blank object an engine or NGUI component that is missing is added blank (except Animator).
		public Component GetComponent(Type type)
		{
			Component c = Find(type);
			// Unity's GetComponent never adds a component; a missing one gives null there.
			if ((object)c == null && blank && Host.CanBlank(type)) c = AddComponent(type);
			return c;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components)
				if (c is T) list.Add((T)(object)c);
			return list.ToArray();
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> list = new List<T>();
			Collect(this, list);
			return list.ToArray();
		}

		static void Collect<T>(GameObject g, List<T> list)
		{
			if (!g.activeInHierarchy) return;
			foreach (Component c in g.components)
				if (c is T) list.Add((T)(object)c);
			foreach (Transform ch in g.tr.children.ToArray()) Collect(ch.go, list);
		}

		// Active objects only; roots in creation order, depth first. "a/b/c" is a path from a root.
		public static GameObject Find(string name)
		{
			if (name == null) return null;
			if (name.IndexOf('/') >= 0)
			{
				string[] parts = name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
				foreach (GameObject r in Host.roots)
				{
					GameObject g = r.name == parts[0] ? Path(r, parts, 1) : null;
					if ((object)g != null) return g;
				}
				return null;
			}
			foreach (GameObject r in Host.roots)
			{
				GameObject g = Search(r, name);
				if ((object)g != null) return g;
			}
			return null;
		}

		static GameObject Path(GameObject g, string[] parts, int i)
		{
			if (!g.active) return null;
			if (i == parts.Length) return g;
			foreach (Transform ch in g.tr.children)
				if (ch.go.name == parts[i])
				{
					GameObject r = Path(ch.go, parts, i + 1);
					if ((object)r != null) return r;
				}
			return null;
		}

		static GameObject Search(GameObject g, string name)
		{
			if (!g.active) return null;
			if (g.name == name) return g;
			foreach (Transform ch in g.tr.children)
			{
				GameObject r = Search(ch.go, name);
				if ((object)r != null) return r;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject r in Host.roots) Tagged(r, tag, list);
			return list.ToArray();
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		static void Tagged(GameObject g, string tag, List<GameObject> list)
		{
			if (!g.active) return;
			if (g.tagName == tag) list.Add(g);
			foreach (Transform ch in g.tr.children) Tagged(ch.go, tag, list);
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, started, deferred;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name
		{
			get { return (object)go == null ? base.name : go.name; }
			set { if ((object)go == null) base.name = value; else go.name = value; }
		}
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public bool CompareTag(string t) { return go.CompareTag(t); }
		public Renderer renderer { get { return go.GetComponent<Renderer>(); } }
		public Camera camera { get { return go.GetComponent<Camera>(); } }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		internal bool on = true;
		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				Host.EnabledChanged(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> routines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }

		public Coroutine StartCoroutine(string methodName)
		{
			for (Type t = GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null) return StartCoroutine((IEnumerator)m.Invoke(this, null));
			}
			Debug.Log("Coroutine '" + methodName + "' couldn't be started!");
			return null;
		}
	}

	public class Transform : Component
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 lossyScale { get { return (object)parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls); } }
		public Vector3 position
		{
			get { return (object)parentT == null ? lp : parentT.TransformPoint(lp); }
			set { lp = (object)parentT == null ? value : parentT.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return (object)parentT == null ? lr : parentT.rotation * lr; }
			set { lr = (object)parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 d = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
		}
		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

		public void Rotate(float x, float y, float z) { lr = lr * Quaternion.Euler(x, y, z); }
		public void Translate(Vector3 v, Space space) { position = position + (space == Space.Self ? rotation * v : v); }

		public Transform root { get { Transform t = this; while ((object)t.parentT != null) t = t.parentT; return t; } }

		// Setting the parent keeps the world position, rotation and scale, as Unity does; null makes a root.
		public Transform parent
		{
			get { return parentT; }
			set
			{
				if (ReferenceEquals(value, parentT)) return;
				for (Transform p = value; (object)p != null; p = p.parentT)
					if (ReferenceEquals(p, this)) { Debug.Log("Cannot make " + name + " a child of itself"); return; }
				bool was = go.activeInHierarchy;
				Vector3 wp = position, ws = lossyScale;
				Quaternion wr = rotation;
				Link(value);
				position = wp;
				rotation = wr;
				if ((object)value != null) { Vector3 s = value.lossyScale; ws = new Vector3(Div(ws.x, s.x), Div(ws.y, s.y), Div(ws.z, s.z)); }
				ls = ws;
				if (go.activeInHierarchy != was) Host.ActivationChanged(go, !was);
			}
		}

		internal void Link(Transform p)
		{
			if ((object)parentT == null) Host.roots.Remove(go); else parentT.children.Remove(this);
			parentT = p;
			if ((object)p == null) Host.AddRoot(go); else p.children.Add(this);
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index)
		{
			if (index < 0 || index >= children.Count) throw new UnityException("Transform child out of bounds");
			return children[index];
		}

		// On a blank object a missing child on the path is made (blank, active) on first lookup.
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform next = null;
				foreach (Transform ch in t.children)
					if (ch.go.name == part) { next = ch; break; }
				if ((object)next == null)
				{
					// Unity's Find never creates children; a missing name gives null there.
					if (!t.go.blank) return null;
					GameObject b = new GameObject(part);
					b.blank = true;
					b.transform.Link(t);
					next = b.transform;
				}
				t = next;
			}
			return t;
		}
		public Transform FindChild(string path) { return Find(path); }

	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator it;
		internal MonoBehaviour owner;
		internal bool done, stopped;
		internal int yieldFrame;
		internal double until;
		internal Coroutine child;
		internal readonly List<Coroutine> waiters = new List<Coroutine>();

		internal bool Ready { get { return !done && !stopped && (object)child == null && Host.frame > yieldFrame && Host.time >= until - 1e-9; } }

		// Runs to the next yield. A finished child resumes its waiting parents at once.
		internal void Step()
		{
			while (true)
			{
				object cur;
				try
				{
					if (!it.MoveNext()) { Finish(); return; }
					cur = it.Current;
				}
				catch (Exception e) { Host.LogException(e); Stop(); return; }
				if (stopped) return;
				yieldFrame = Host.frame;
				until = 0;
				WaitForSeconds w = cur as WaitForSeconds;
				if (w != null) until = Host.time + w.seconds;
				Coroutine c = cur as Coroutine;
				if ((object)c != null)
				{
					if (c.done) continue;
					child = c;
					c.waiters.Add(this);
				}
				return;
			}
		}

		void Finish()
		{
			done = true;
			owner.routines.Remove(this);
			foreach (Coroutine p in waiters.ToArray())
				if (!p.done && !p.stopped && ReferenceEquals(p.child, this)) { p.child = null; p.Step(); }
			waiters.Clear();
		}

		internal void Stop() { stopped = true; owner.routines.Remove(this); }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }

	/// <summary>
	/// Has no effect in this stub; in Unity it makes the script run in the editor outside play
	/// mode.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	// Honoured by AddComponent: the required components are added first.
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type[] types;
		public RequireComponent(Type type) { types = new[] { type }; }
		public RequireComponent(Type type, Type type2) { types = new[] { type, type2 }; }
	}
}
