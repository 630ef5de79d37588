// Stand-in for Unity's engine written for this project: the frame loop, level loading, blanks, and the Host API the example and tests drive it with.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace UnityEngine
{
	/// <summary>
	/// Runs a simulated engine with no renderer. LoadLevel destroys the non-persistent roots, runs
	/// the builder registered for the level, fills unset public fields of game components, and then
	/// wakes the scripts it held back. Frame advances time, delivers queued messages and calls
	/// Start, FixedUpdate and Update on live scripts. It then steps coroutines, calls LateUpdate,
	/// destroys queued objects and loads any pending level. Instantiate deep-clones a tree and
	/// points references inside it at the clones. Reset clears all the shared static state and
	/// reseeds Random.
	/// </summary>
	public static class Host
	{
		static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
		internal static readonly List<GameObject> roots = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly List<Message> messages = new List<Message>();
		static bool building;
		static List<GameObject> built = new List<GameObject>();
		static List<MonoBehaviour> deferred = new List<MonoBehaviour>();
		internal static int frame, pendingLevel = -1, loadedLevel, targetFrameRate = -1;
		internal static double time;
		static double fixedTime;
		internal static float deltaTime, unscaledDeltaTime, timeScale = 1;
		internal static bool inFixed, touchNow;
		static bool touchNext;

		public static bool PurchasePaid;
		/// <summary>The payment code of the last purchase asked of the billing stand-in.</summary>
		public static string PurchaseCode { get; internal set; }
		public static bool QuitRequested { get; internal set; }
		public static bool WiFi { get; set; } = DefaultWiFi();
		static bool DefaultWiFi() { return Environment.GetEnvironmentVariable("GAME_NETWORK") != "carrier"; }

		public static void RegisterLevel(int level, Action build) { builders[level] = build; }
		public static List<GameObject> Roots { get { return new List<GameObject>(roots); } }
		public static bool IsBlank(GameObject go) { return (object)go != null && go.blank; }
		public static void Touch() { touchNext = true; }
		public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

		// Marks go as a prefab: inactive, and Instantiate gives an active clone.
		public static GameObject Prefab(GameObject go)
		{
			go.SetActive(false);
			go.prefab = true;
			return go;
		}

		public static void Reset()
		{
			foreach (GameObject g in roots.ToArray()) DestroyNow(g);
			roots.Clear();
			behaviours.Clear();
			routines.Clear();
			doomed.Clear();
			messages.Clear();
			built = new List<GameObject>();
			deferred = new List<MonoBehaviour>();
			building = inFixed = touchNow = touchNext = PurchasePaid = false;
			PurchaseCode = null;
			QuitRequested = false;
			frame = loadedLevel = 0;
			pendingLevel = targetFrameRate = -1;
			time = fixedTime = 0;
			deltaTime = unscaledDeltaTime = 0;
			timeScale = 1;
			Random.rng = new System.Random(0);
			WiFi = DefaultWiFi();
		}

		public static void LoadLevel(int level)
		{
			foreach (GameObject g in roots.ToArray())
				if (!g.persistent) DestroyNow(g);
			behaviours.RemoveAll(b => b.destroyed);
			loadedLevel = level;
			Action build;
			builders.TryGetValue(level, out build);
			building = true;
			try
			{
				if (build != null) build(); else Debug.Log("No builder registered for level " + level);
				foreach (GameObject g in built.ToArray())
					if (!g.destroyed)
						foreach (Component c in g.components.ToArray())
							if (!IsEngine(c.GetType())) Fill(c, true);
			}
			finally
			{
				building = false;
				built = new List<GameObject>();
			}
			List<MonoBehaviour> list = deferred;
			deferred = new List<MonoBehaviour>();
			foreach (MonoBehaviour b in list)
			{
				b.deferred = false;
				if (!b.destroyed && !b.awoken && b.go.activeInHierarchy) Wake(b);
			}
		}

		public static void Frame()
		{
			frame++;
			touchNow = touchNext;
			touchNext = false;
			// Each frame advances by a fixed simulated step of 1/targetFrameRate, or 1/60 when no
			// rate is set, unlike Unity, which measures the real time between frames.
			double step = 1.0 / (targetFrameRate > 0 ? targetFrameRate : 60);
			unscaledDeltaTime = (float)step;
			deltaTime = (float)(step * timeScale);
			time += step * timeScale;
			try
			{
				foreach (Message m in messages.ToArray())
					if (m.frame <= frame) { messages.Remove(m); Deliver(m); }

				MonoBehaviour[] snap = behaviours.ToArray();
				foreach (MonoBehaviour b in snap)
					if (!b.started && Live(b)) { b.started = true; Send(b, Msg.Start); }

				snap = behaviours.ToArray();
				fixedTime += step * timeScale;
				while (fixedTime >= 0.02 - 1e-9)
				{
					fixedTime -= 0.02;
					inFixed = true;
					foreach (MonoBehaviour b in snap)
						if (b.started && Live(b)) Send(b, Msg.FixedUpdate);
					inFixed = false;
				}
				foreach (MonoBehaviour b in snap)
					if (b.started && Live(b)) Send(b, Msg.Update);

				foreach (Coroutine c in routines.ToArray())
					if (c.Ready) c.Step();
				routines.RemoveAll(c => c.done || c.stopped);

				snap = behaviours.ToArray();
				foreach (MonoBehaviour b in snap)
					if (b.started && Live(b)) Send(b, Msg.LateUpdate);

				while (doomed.Count > 0)
				{
					Object[] list = doomed.ToArray();
					doomed.Clear();
					foreach (Object o in list) DestroyNow(o);
				}
				behaviours.RemoveAll(b => b.destroyed);
				if (pendingLevel >= 0)
				{
					int n = pendingLevel;
					pendingLevel = -1;
					LoadLevel(n);
				}
			}
			finally
			{
				inFixed = false;
				touchNow = false;
			}
		}

		// roots stay in creation order
		internal static void AddRoot(GameObject g)
		{
			int i = roots.Count;
			while (i > 0 && roots[i - 1].id > g.id) i--;
			roots.Insert(i, g);
		}

		static bool Live(MonoBehaviour b) { return !b.destroyed && b.awoken && b.on && b.go.activeInHierarchy; }

		// ---- objects and components

		internal static void Created(GameObject g)
		{
			AddRoot(g);
			if (building) built.Add(g);
		}

		internal static void Attach(GameObject g, Component c)
		{
			c.go = g;
			g.components.Add(c);
			if (!IsEngine(c.GetType())) Fill(c, false);
			MonoBehaviour b = c as MonoBehaviour;
			if ((object)b == null) return;
			behaviours.Add(b);
			if (building) { b.deferred = true; deferred.Add(b); }
			else if (g.activeInHierarchy) Wake(b);
		}

		static void Wake(MonoBehaviour b)
		{
			b.awoken = true;
			Send(b, Msg.Awake);
			if (b.on && !b.destroyed && b.go.activeInHierarchy) Send(b, Msg.OnEnable);
		}

		internal static void ActivationChanged(GameObject g, bool nowActive)
		{
			foreach (Component c in g.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if ((object)b == null || b.deferred || b.destroyed) continue;
				if (nowActive)
				{
					if (!b.awoken) Wake(b);
					else if (b.on) Send(b, Msg.OnEnable);
				}
				else
				{
					if (b.awoken && b.on) Send(b, Msg.OnDisable);
					StopRoutines(b);
				}
			}
			foreach (Transform ch in g.transform.children.ToArray())
				if (ch.go.active) ActivationChanged(ch.go, nowActive);
		}

		internal static void EnabledChanged(Behaviour be)
		{
			MonoBehaviour b = be as MonoBehaviour;
			if ((object)b == null || !b.awoken || b.deferred || b.destroyed || !b.go.activeInHierarchy) return;
			Send(b, b.on ? Msg.OnEnable : Msg.OnDisable);
		}

		static Assembly engineAssembly = typeof(Object).Assembly;
		internal static bool IsEngine(Type t) { return t.Assembly == engineAssembly || t.Assembly.GetName().Name == "NGUI"; }

		internal static bool CanBlank(Type t)
		{
			return typeof(Component).IsAssignableFrom(t) && IsEngine(t) && !t.IsAbstract && !t.ContainsGenericParameters
				&& t != typeof(Animator) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform);
		}

		// A blank placeholder for scene content the example names but does not detail.
		public static GameObject Blank(string name)
		{
			GameObject g = new GameObject(name);
			g.blank = true;
			return g;
		}

		// Unity's serializer leaves public strings "" and lists empty; at a level load, unset object fields get blanks.
		static void Fill(Component c, bool blanks)
		{
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (f.IsInitOnly || f.GetValue(c) != null) continue;
				Type t = f.FieldType;
				if (t == typeof(string)) f.SetValue(c, "");
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
				else if (!blanks) continue;
				else if (t.IsArray && t.GetArrayRank() == 1 && (t.GetElementType() == typeof(string) || Blankable(t.GetElementType())))
					f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
				else if (t == typeof(GameObject)) f.SetValue(c, Blank(f.Name));
				else if (t == typeof(Transform)) f.SetValue(c, Blank(f.Name).transform);
				else if (CanBlank(t)) f.SetValue(c, Blank(f.Name).GetComponent(t));
			}
		}

		static bool Blankable(Type t) { return t == typeof(GameObject) || t == typeof(Transform) || CanBlank(t); }

		// ---- Instantiate: a deep clone of the tree; references inside the tree point at the clones

		sealed class RefEq : IEqualityComparer<object>
		{
			public new bool Equals(object a, object b) { return ReferenceEquals(a, b); }
			public int GetHashCode(object o) { return RuntimeHelpers.GetHashCode(o); }
		}

		internal static Object Instantiate(Object src)
		{
			if ((object)src == null || src.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
			Component comp = src as Component;
			GameObject g = src as GameObject ?? ((object)comp != null ? comp.go : null);
			if ((object)g == null) return src.ShallowClone();
			Dictionary<object, object> map = new Dictionary<object, object>(new RefEq());
			List<GameObject> made = new List<GameObject>();
			GameObject root = CloneTree(g, null, map, made);
			root.name = g.name + "(Clone)";
			if (g.prefab) root.active = true;
			List<Component> olds = new List<Component>(), news = new List<Component>();
			for (int i = 0; i < made.Count; i += 2)
				foreach (Component c in made[i].components)
				{
					if (c is Transform) continue;
					Component n = (Component)Activator.CreateInstance(c.GetType(), true);
					n.go = made[i + 1];
					n.go.components.Add(n);
					map[c] = n;
					olds.Add(c);
					news.Add(n);
				}
			for (int i = 0; i < news.Count; i++)
			{
				CopyFields(olds[i], news[i], map);
				if (olds[i] is Behaviour) ((Behaviour)news[i]).on = ((Behaviour)olds[i]).on;
			}
			foreach (Component n in news)
			{
				MonoBehaviour b = n as MonoBehaviour;
				if ((object)b == null) continue;
				behaviours.Add(b);
				if (building) { b.deferred = true; deferred.Add(b); }
			}
			if (!building && root.activeInHierarchy) ActivationChanged(root, true);
			return (object)comp != null ? (Object)map[comp] : root;
		}

		static GameObject CloneTree(GameObject s, Transform parent, Dictionary<object, object> map, List<GameObject> made)
		{
			GameObject o = new GameObject(s.name);
			o.active = s.active;
			o.blank = s.blank;
			o.tag = s.tag;
			if ((object)parent != null) o.transform.Link(parent);
			o.transform.lp = s.transform.lp;
			o.transform.lr = s.transform.lr;
			o.transform.ls = s.transform.ls;
			map[s] = o;
			map[s.transform] = o.transform;
			made.Add(s);
			made.Add(o);
			foreach (Transform ch in s.transform.children.ToArray()) CloneTree(ch.go, o.transform, map, made);
			return o;
		}

		static bool EngineBase(Type t)
		{
			return t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object) || t == typeof(object);
		}

		static void CopyFields(object s, object n, Dictionary<object, object> map)
		{
			for (Type t = s.GetType(); t != null && !EngineBase(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(n, Remap(f.GetValue(s), map));
		}

		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			object r;
			if (v is Object) return map.TryGetValue(v, out r) ? r : v;
			if (map.TryGetValue(v, out r)) return r;
			Type t = v.GetType();
			Array a = v as Array;
			if (a != null)
			{
				if (a.Rank != 1) return a.Clone();
				Array na = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(Remap(a.GetValue(i), map), i);
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList nl = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) nl.Add(Remap(e, map));
				return nl;
			}
			Delegate d = v as Delegate;
			if (d != null)
			{
				Delegate res = null;
				foreach (Delegate one in d.GetInvocationList())
				{
					object target;
					Delegate x = one.Target is Object && map.TryGetValue(one.Target, out target)
						? Delegate.CreateDelegate(t, target, one.Method) : one;
					res = Delegate.Combine(res, x);
				}
				return res;
			}
			// a [Serializable] class of the engine, NGUI or the game is copied as Unity's serializer would
			string asm = t.Assembly.GetName().Name;
			if (t.IsSerializable && asm != "mscorlib" && !asm.StartsWith("System"))
			{
				object n = FormatterServices.GetUninitializedObject(t);
				map[v] = n;
				for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
					foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(n, Remap(f.GetValue(v), map));
				return n;
			}
			return v;
		}

		// ---- Destroy

		internal static void QueueDestroy(Object o)
		{
			if ((object)o == null || o.destroyed || o.doomed) return;
			o.doomed = true;
			doomed.Add(o);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			GameObject g = o as GameObject;
			Component c = o as Component;
			if ((object)g != null)
			{
				List<GameObject> all = new List<GameObject>();
				Subtree(g, all);
				if (g.activeInHierarchy)
					foreach (GameObject x in all)
						if (x.activeInHierarchy)
							foreach (Component k in x.components.ToArray())
							{
								MonoBehaviour b = k as MonoBehaviour;
								if ((object)b != null && b.awoken && b.on && !b.destroyed) Send(b, Msg.OnDisable);
							}
				foreach (GameObject x in all)
					foreach (Component k in x.components.ToArray())
					{
						MonoBehaviour b = k as MonoBehaviour;
						if ((object)b != null && !b.destroyed) { if (b.awoken) Send(b, Msg.OnDestroy); StopRoutines(b); }
					}
				Transform p = g.transform.parentT;
				if ((object)p == null) roots.Remove(g); else p.children.Remove(g.transform);
				foreach (GameObject x in all)
				{
					x.destroyed = true;
					foreach (Component k in x.components) k.destroyed = true;
				}
			}
			else if ((object)c != null)
			{
				if (c is Transform) { Debug.Log("Can't destroy Transform component of '" + c.name + "'."); return; }
				MonoBehaviour b = c as MonoBehaviour;
				if ((object)b != null)
				{
					if (b.awoken && b.on && b.go.activeInHierarchy) Send(b, Msg.OnDisable);
					if (b.awoken) Send(b, Msg.OnDestroy);
					StopRoutines(b);
				}
				c.go.components.Remove(c);
				c.destroyed = true;
			}
			else o.destroyed = true;
		}

		static void Subtree(GameObject g, List<GameObject> all)
		{
			all.Add(g);
			foreach (Transform ch in g.transform.children.ToArray()) Subtree(ch.go, all);
		}

		// ---- messages and coroutines

		enum Msg { Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy }
		static readonly string[] msgNames = Enum.GetNames(typeof(Msg));
		static readonly Dictionary<Type, MethodInfo[]> methods = new Dictionary<Type, MethodInfo[]>();

		static MethodInfo[] Methods(Type type)
		{
			MethodInfo[] ms;
			if (methods.TryGetValue(type, out ms)) return ms;
			ms = new MethodInfo[msgNames.Length];
			for (int i = 0; i < ms.Length; i++)
				for (Type t = type; ms[i] == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					ms[i] = t.GetMethod(msgNames[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			methods[type] = ms;
			return ms;
		}

		static void Send(MonoBehaviour b, Msg msg)
		{
			MethodInfo m = Methods(b.GetType())[(int)msg];
			if (m == null) return;
			try
			{
				IEnumerator e = m.Invoke(b, null) as IEnumerator;
				if (e != null) StartCoroutine(b, e);
			}
			catch (Exception e) { LogException(e); }
		}

		internal static void LogException(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Console.Error.WriteLine(e.ToString());
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator it)
		{
			if (it == null) return null;
			if (!owner.go.activeInHierarchy)
			{
				Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { it = it, owner = owner };
			owner.routines.Add(c);
			routines.Add(c);
			c.Step();
			return c;
		}

		static void StopRoutines(MonoBehaviour b)
		{
			foreach (Coroutine c in b.routines.ToArray()) c.Stop();
		}

		sealed class Message { public int frame; public string target, method, arg; }

		// UnitySendMessage: the named method is called with the string on the named object's scripts, next frame.
		internal static void SendMessage(string target, string method, string arg)
		{
			messages.Add(new Message { frame = frame + 1, target = target, method = method, arg = arg });
		}

		static void Deliver(Message m)
		{
			GameObject g = GameObject.Find(m.target);
			if ((object)g == null) { Debug.Log("SendMessage: object " + m.target + " not found!"); return; }
			foreach (Component c in g.components.ToArray())
			{
				if (!(c is MonoBehaviour)) continue;
				for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					MethodInfo mi = t.GetMethod(m.method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, new[] { typeof(string) }, null);
					if (mi == null) continue;
					try { mi.Invoke(c, new object[] { m.arg }); }
					catch (Exception e) { LogException(e); }
					break;
				}
			}
		}
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

	public static class Application
	{
		public static int loadedLevel { get { return Host.loadedLevel; } }
		// Takes effect at the end of the frame; the last request wins.
		public static void LoadLevel(int index) { Host.pendingLevel = index; }
		/// <summary>
		/// Always LinuxPlayer, whatever machine runs the code, unlike Unity, which reports the
		/// actual platform.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static int targetFrameRate { get { return Host.targetFrameRate; } set { Host.targetFrameRate = value; } }
		// The host stops running frames after this.
		public static void Quit() { Host.QuitRequested = true; }
		public static string persistentDataPath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				// Uses the GAME_DATA_PATH environment variable or a folder under the system temp
				// path, and creates it, unlike Unity's fixed per-platform location.
				if (string.IsNullOrEmpty(p)) p = Path.Combine(Path.GetTempPath(), "game-data");
				Directory.CreateDirectory(p);
				return p;
			}
		}
		// No renderer: the screenshot is an empty file.
		public static void CaptureScreenshot(string filename, int superSize)
		{
			// The superSize argument is ignored.
			string dir = Path.GetDirectoryName(Path.GetFullPath(filename));
			Directory.CreateDirectory(dir);
			File.WriteAllBytes(filename, new byte[0]);
		}
	}

	public static class Time
	{
		public static float deltaTime { get { return Host.inFixed ? fixedDeltaTime : Host.deltaTime; } }
		public static float unscaledDeltaTime { get { return Host.unscaledDeltaTime; } }
		/// <summary>
		/// Fixed at 0.02 with no setter, unlike Unity, where fixedDeltaTime can be assigned.
		/// </summary>
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float time { get { return (float)Host.time; } }
		public static int frameCount { get { return Host.frame; } }
		public static float timeScale { get { return Host.timeScale; } set { Host.timeScale = value; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase { get; internal set; }
	}

	public static class Input
	{
		/// <summary>
		/// There is at most one touch, only in the frame after Host.Touch, and its phase is always
		/// Began; Unity reports every real touch and its phase.
		/// </summary>
		public static int touchCount { get { return Host.touchNow ? 1 : 0; } }
		public static Touch[] touches { get { return Host.touchNow ? new[] { new Touch { phase = TouchPhase.Began } } : new Touch[0]; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && Host.touchNow; }
		/// <summary>
		/// Keys are never reported as pressed here, unlike Unity, which reads the keyboard.
		/// </summary>
		public static bool GetKeyDown(string name) { return false; }
		public static bool GetKey(string name) { return false; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720; sleepTimeout only stores the value it is given.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Debug
	{
		/// <summary>
		/// Writes to standard error rather than to Unity's log.
		/// </summary>
		public static void Log(object message) { Console.Error.WriteLine(message == null ? "Null" : message.ToString()); }
	}
}
