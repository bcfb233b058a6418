// The stand-in engine's frame loop (Unity itself is not rebuilt here). It keeps the scene's objects and
// calls their scripts in Unity's order: Awake and OnEnable when they become active, Start before their
// first Update, then each frame Update, coroutines, Invoke, LateUpdate, and Destroy at the frame's end.
// Time moves in fixed steps of game time, never by the wall clock, so a run repeats exactly.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 30f;

		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> s_Invokes = new List<Invocation>();
		static readonly List<Object> s_DestroyQueue = new List<Object>();
		static readonly List<KeyValuePair<Object, float>> s_LaterDestroys = new List<KeyValuePair<Object, float>>();
		static readonly List<Action> s_Posted = new List<Action>();
		static readonly Dictionary<(Type, string), MethodInfo[]> s_Methods = new Dictionary<(Type, string), MethodInfo[]>();
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal class Invocation { public MonoBehaviour target; public string method; public float time, rate; }

		// Set by Application.Quit; the host stops running frames.
		public static bool HasQuit { get; internal set; }

		// Starts an empty world: no objects, the clock at zero, PlayerPrefs read again from their file.
		public static void Reset()
		{
			foreach (GameObject go in s_Objects) { go.m_Destroyed = true; foreach (Component c in go.m_Components) c.m_Destroyed = true; }
			s_Objects.Clear(); s_Behaviours.Clear(); s_Coroutines.Clear(); s_Invokes.Clear();
			s_DestroyQueue.Clear(); s_LaterDestroys.Clear(); s_Posted.Clear();
			HasQuit = false;
			Time.Reset();
			Input.Reset();
			Random.InitState(0);
			PlayerPrefs.Reload();
			Application.loadedLevelName = string.Empty;
		}

		// Runs the action at the start of the next frame (answers that arrive "later", scene loads).
		public static void Post(Action action) { s_Posted.Add(action); }

		// Runs frames until the given game time has passed (at least one frame), or the game quits.
		public static void Run(float seconds)
		{
			for (int i = Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 0.001f)); i > 0 && !HasQuit; i--) Step();
		}

		public static void Step()
		{
			Time.Advance();
			Input.NextFrame();
			Action[] posted = s_Posted.ToArray();
			s_Posted.Clear();
			foreach (Action a in posted) a();

			for (bool more = true; more; )
			{
				more = false;
				foreach (MonoBehaviour b in s_Behaviours.ToArray())
					if (!b.m_Started && b.m_Live && !b.m_Destroyed)
					{
						b.m_Started = more = true;
						Call(b, "Start");
					}
			}
			CallAll("Update");
			foreach (Coroutine c in s_Coroutines.ToArray())
				if (c.Ready) c.Step();
			s_Coroutines.RemoveAll(c => c.m_Done);
			foreach (Invocation i in s_Invokes.ToArray())
			{
				if (i.time > Time.time || !s_Invokes.Contains(i)) continue;
				if (i.rate < 0) s_Invokes.Remove(i); else i.time += i.rate;
				if (!i.target.m_Destroyed) Invoke(i.target, i.method, null, true);
			}
			CallAll("LateUpdate");

			foreach (var later in s_LaterDestroys.ToArray())
				if (later.Value <= Time.time) { s_LaterDestroys.Remove(later); s_DestroyQueue.Add(later.Key); }
			while (s_DestroyQueue.Count > 0)
			{
				Object o = s_DestroyQueue[0];
				s_DestroyQueue.RemoveAt(0);
				DestroyNow(o);
			}
			s_Behaviours.RemoveAll(b => b.m_Destroyed);
			s_Objects.RemoveAll(g => g.m_Destroyed);
		}

		static void CallAll(string method)
		{
			foreach (MonoBehaviour b in s_Behaviours.ToArray())
				if (b.m_Started && b.m_Live && !b.m_Destroyed) Call(b, method);
		}

		internal static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			if (t > 0) s_LaterDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
			else if (!s_DestroyQueue.Contains(obj)) s_DestroyQueue.Add(obj);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed) return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				if (c is MonoBehaviour) Kill((MonoBehaviour)c);
				c.m_Destroyed = true;
				c.gameObject.m_Components.Remove(c);
				return;
			}
			if (go.activeInHierarchy) Deactivate(go);
			KillTree(go);
			go.transform.SetParentQuiet(null);
		}

		static void KillTree(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
				if (c is MonoBehaviour) Kill((MonoBehaviour)c);
			foreach (Transform child in go.transform) KillTree(child.gameObject);
			go.m_Destroyed = true;
			foreach (Component c in go.m_Components) c.m_Destroyed = true;
		}

		static void Kill(MonoBehaviour b)
		{
			if (b.m_Live) { b.m_Live = false; Call(b, "OnDisable"); }
			if (b.m_Awoken) Call(b, "OnDestroy");
			b.StopAllCoroutines();
			s_Invokes.RemoveAll(i => i.target == b);
			b.m_Destroyed = true;
		}

		// Unloads the scene: every root object not kept by DontDestroyOnLoad is destroyed.
		internal static void UnloadScene()
		{
			foreach (GameObject go in s_Objects.ToArray())
				if (!go.m_Destroyed && go.transform.parent == null && !go.m_Keep) DestroyNow(go);
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (!was && now) Activate(go);
			else if (was && !now) Deactivate(go);
		}

		internal static void Activate(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
				if (c is MonoBehaviour && !c.m_Destroyed) Wake((MonoBehaviour)c);
			foreach (Transform child in go.transform)
				if (child.gameObject.m_Active) Activate(child.gameObject);
		}

		static void Deactivate(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || !b.m_Live) continue;
				b.m_Live = false;
				Call(b, "OnDisable");
				b.StopAllCoroutines();
			}
			foreach (Transform child in go.transform)
				if (child.gameObject.m_Active) Deactivate(child.gameObject);
		}

		// Awake once, then OnEnable when the behaviour is enabled (the object is active in the hierarchy).
		internal static void Wake(MonoBehaviour b)
		{
			if (!b.m_Awoken) { b.m_Awoken = true; Call(b, "Awake"); }
			if (b.enabled && !b.m_Live && !b.m_Destroyed && b.gameObject.activeInHierarchy) { b.m_Live = true; Call(b, "OnEnable"); }
		}

		internal static void EnabledChanged(MonoBehaviour b)
		{
			if (!b.m_Awoken || b.m_Destroyed || !b.gameObject.activeInHierarchy) return;
			if (b.enabled) Wake(b);
			else if (b.m_Live) { b.m_Live = false; Call(b, "OnDisable"); }
		}

		static void Call(MonoBehaviour b, string method)
		{
			MethodInfo m = Find(b.GetType(), method, 0);
			if (m != null) Run(b, m, null, true);
		}

		internal static object Invoke(MonoBehaviour b, string method, object[] args, bool startCoroutine)
		{
			MethodInfo m = Find(b.GetType(), method, args == null ? 0 : args.Length);
			if (m == null) { Debug.LogError("Trying to Invoke method: " + b.GetType().Name + "." + method + " couldn't be called."); return null; }
			return Run(b, m, args, startCoroutine);
		}

		static object Run(MonoBehaviour b, MethodInfo m, object[] args, bool startCoroutine)
		{
			try
			{
				object result = m.Invoke(b, args);
				if (startCoroutine && result is IEnumerator) b.StartCoroutine((IEnumerator)result);
				return result;
			}
			catch (TargetInvocationException e) { LogException(e.InnerException); return null; }
		}

		internal static void LogException(Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }

		// The most derived method of that name with the given number of parameters, private ones too.
		static MethodInfo Find(Type type, string name, int parameters)
		{
			foreach (MethodInfo m in Methods(type, name))
				if (m.GetParameters().Length == parameters) return m;
			return null;
		}

		static MethodInfo[] Methods(Type type, string name)
		{
			MethodInfo[] found;
			if (!s_Methods.TryGetValue((type, name), out found))
			{
				var list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(Members))
						if (m.Name == name && !m.IsGenericMethod) list.Add(m);
				s_Methods[(type, name)] = found = list.ToArray();
			}
			return found;
		}

		// SendMessage: every script on an active object with a method of that name; a method with one
		// parameter gets the value, one without parameters is called without it.
		internal static bool Send(GameObject go, string method, object value, bool hasValue, SendMessageOptions options)
		{
			bool found = false;
			if (go.activeInHierarchy)
				foreach (Component c in go.m_Components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null || b.m_Destroyed) continue;
					MethodInfo best = null, plain = null;
					object arg = null;
					foreach (MethodInfo m in Methods(b.GetType(), method))
					{
						ParameterInfo[] p = m.GetParameters();
						if (p.Length == 0 && plain == null) plain = m;
						if (p.Length != 1 || best != null) continue;
						Type pt = p[0].ParameterType;
						if (!hasValue) { best = m; arg = pt.IsValueType ? Activator.CreateInstance(pt) : null; }
						else if (value == null ? !pt.IsValueType : pt.IsInstanceOfType(value)) { best = m; arg = value; }
						else if (Widens(value, pt)) { best = m; arg = Convert.ChangeType(value, pt); }
					}
					if (plain != null && (!hasValue || best == null)) best = plain;
					if (best == null) continue;
					found = true;
					Run(b, best, best == plain ? null : new[] { arg }, true);
				}
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver!");
			return found;
		}

		static bool Widens(object value, Type to)
		{
			return (value is int || value is long) && (to == typeof(float) || to == typeof(double) || to == typeof(long));
		}

		internal static Type FindType(string name)
		{
			foreach (Type t in typeof(Engine).Assembly.GetTypes())
				if (t.Name == name && typeof(Component).IsAssignableFrom(t)) return t;
			throw new ArgumentException("No component type named " + name);
		}
	}
}
