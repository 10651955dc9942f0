// Stand-in for the Unity engine's player loop and scene management, driven by the host: scenes are builders
// registered in build order; a frame runs Start, FixedUpdate steps (with trigger contacts), Update, invokes,
// coroutines, LateUpdate, destroys and a pending level load. Messages are found by name via reflection
// (most derived declaration first, public and non-public, cached); an exception thrown by one is printed
// as "[error] Type.Method: message" with the first line of its stack, and the loop goes on. Also Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		/// <summary>Seconds per frame (Time.deltaTime in Update).</summary>
		public static float frameTime = 0.02f;
		/// <summary>The FixedUpdate step (an accumulator runs as many steps as the frames' time holds).</summary>
		public static float fixedStep = 0.02f;
		/// <summary>Name of the last loaded scene.</summary>
		public static string CurrentScene;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static double now;
		internal static bool inFixedStep;

		const double Eps = 1e-6;
		static readonly List<string> s_scenes = new List<string>();
		static readonly Dictionary<string, Action> s_builders = new Dictionary<string, Action>();
		static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> s_deferred = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<Invocation> s_invokes = new List<Invocation>();
		static readonly List<Object> s_destroy = new List<Object>();
		static readonly List<AsyncOperation> s_loadOps = new List<AsyncOperation>();
		static readonly Dictionary<(Type, string, int), MethodInfo> s_methods = new Dictionary<(Type, string, int), MethodInfo>();
		static int s_loading, s_frame, s_pendingLevel = -1;
		static double s_fixedTime;

		class Invocation { public MonoBehaviour owner; public string name; public double at; }

		// ---- host API ----

		/// <summary>Registers a scene; the build order is the call order (index 0 first).</summary>
		public static void AddScene(string name, Action build)
		{
			if (!s_builders.ContainsKey(name)) s_scenes.Add(name);
			s_builders[name] = build;
		}

		/// <summary>Loads scene index 0 now.</summary>
		public static void LoadFirstScene() { Load(0); }

		public static void Frames(int n)
		{
			for (int i = 0; i < n; i++) Frame();
		}

		/// <summary>One frame of the player loop.</summary>
		public static void Frame()
		{
			s_frame++;
			now += frameTime;
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
				if (mb.onEnabled && !mb.started && !mb.destroyed)
				{
					mb.started = true;
					Send(mb, "Start");
				}
			s_fixedTime += frameTime;
			while (s_fixedTime >= fixedStep - Eps)
			{
				s_fixedTime -= fixedStep;
				inFixedStep = true;
				try { Each("FixedUpdate"); Physics.StepTriggers(); }
				finally { inFixedStep = false; }
			}
			Each("Update");
			RunInvokes();
			RunCoroutines();
			Each("LateUpdate");
			ProcessDestroys();
			if (s_pendingLevel >= 0)
			{
				int level = s_pendingLevel;
				s_pendingLevel = -1;
				Load(level);
			}
			Input.EndFrame();
		}

		/// <summary>Live objects of the scene (not destroyed, not in a prefab), in creation order.</summary>
		public static List<GameObject> SceneObjects()
		{
			return objects.FindAll(go => !go.destroyed && !go.InPrefab);
		}

		/// <summary>A GameObject outside the scene (never found, updated or shown; no Awake): a prefab to Instantiate.</summary>
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go.isPrefab = true;
			return go;
		}

		/// <summary>Destroys every object (OnDisable/OnDestroy sent, as on quitting) and clears scenes, time, input, pending loads, invokes.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) DestroyNow(go);
			objects.Clear();
			s_behaviours.Clear();
			s_deferred.Clear();
			s_coroutines.Clear();
			s_invokes.Clear();
			s_destroy.Clear();
			s_loadOps.Clear();
			s_scenes.Clear();
			s_builders.Clear();
			CurrentScene = null;
			s_pendingLevel = -1;
			s_loading = 0;
			s_frame = 0;
			now = s_fixedTime = 0;
			frameTime = fixedStep = 0.02f;
			Input.Reset();
			Physics.Reset();
			Random.seed = 1;
		}

		// ---- scenes ----

		internal static AsyncOperation RequestLoad(string name)
		{
			return RequestLoad(s_scenes.IndexOf(name), name);
		}

		internal static AsyncOperation RequestLoad(int index, string name)
		{
			AsyncOperation op = new AsyncOperation();
			if (index < 0 || index >= s_scenes.Count)
			{
				Debug.Log("[scene] no scene " + name);
				op.isDone = true;
				return op;
			}
			s_pendingLevel = index;
			s_loadOps.Add(op);
			return op;
		}

		static void Load(int index)
		{
			string name = s_scenes[index];
			Debug.Log("[scene] loading " + name);
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.isPrefab && !go.keepOnLoad)
					DestroyNow(go);
			Compact();
			CurrentScene = name;
			s_loading++;
			try { s_builders[name](); }
			finally { s_loading--; }
			MonoBehaviour[] added = s_deferred.ToArray();
			s_deferred.Clear();
			foreach (MonoBehaviour mb in added)
			{
				mb.deferred = false;
				mb.Sync();
			}
			ProcessDestroys();
			foreach (AsyncOperation op in s_loadOps) op.isDone = true;
			s_loadOps.Clear();
		}

		// ---- scripts ----

		internal static void Register(MonoBehaviour mb)
		{
			s_behaviours.Add(mb);
			if (s_loading > 0)
			{
				mb.deferred = true;
				s_deferred.Add(mb);
			}
		}

		/// <summary>Brings every script of the object and its descendants in line with its active state.</summary>
		internal static void SyncTree(GameObject go)
		{
			if (go.destroyed) return;
			foreach (GameObject g in go.Tree())
				foreach (Component c in g.components.ToArray())
					c.Sync();
		}

		/// <summary>Awake/OnEnable for a fresh clone (deferred while a scene loads).</summary>
		internal static void ActivateClone(GameObject root)
		{
			if (s_loading == 0) SyncTree(root);
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
				if (mb.onEnabled && mb.started && !mb.destroyed)
					Send(mb, message);
		}

		internal static bool Send(MonoBehaviour mb, string name) { return Call(mb, name, 0, null); }
		internal static bool Send(MonoBehaviour mb, string name, object arg) { return Call(mb, name, 1, arg); }

		static bool Call(MonoBehaviour mb, string name, int argc, object arg)
		{
			MethodInfo m = Method(mb.GetType(), name, argc);
			if (m == null && argc == 1) m = Method(mb.GetType(), name, 0);
			if (m == null) return false;
			try { m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (Exception e) { Report(mb.GetType().Name + "." + name, e); }
			return true;
		}

		static MethodInfo Method(Type type, string name, int argc)
		{
			MethodInfo found;
			if (s_methods.TryGetValue((type, name, argc), out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == argc) { found = m; break; }
			s_methods[(type, name, argc)] = found;
			return found;
		}

		static void Report(string where, Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Console.WriteLine("[error] " + where + ": " + e.Message);
			string stack = e.StackTrace;
			if (!string.IsNullOrEmpty(stack)) Console.WriteLine("  " + stack.Split('\n')[0].Trim());
		}

		// ---- invokes ----

		internal static void AddInvoke(MonoBehaviour mb, string name, float delay)
		{
			s_invokes.Add(new Invocation { owner = mb, name = name, at = now + delay });
		}

		static void RunInvokes()
		{
			foreach (Invocation i in s_invokes.ToArray())
				if (i.at <= now + Eps && s_invokes.Remove(i) && !i.owner.destroyed && !Send(i.owner, i.name))
					Debug.Log("[error] Trying to Invoke method: " + i.owner.GetType().Name + "." + i.name + " couldn't be called.");
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = mb, routine = routine };
			s_coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour mb)
		{
			foreach (Coroutine co in s_coroutines)
				if (ReferenceEquals(co.owner, mb)) co.done = true;
		}

		// Runs the routine to its next yield and notes what it waits for.
		static void Step(Coroutine co)
		{
			co.steppedFrame = s_frame;
			while (true)
			{
				bool more;
				try { more = co.routine.MoveNext(); }
				catch (Exception e)
				{
					Report(co.owner.GetType().Name + "." + RoutineName(co.routine), e);
					more = false;
				}
				if (!more || co.done)
				{
					Finish(co);
					return;
				}
				object y = co.routine.Current;
				co.resumeAt = 0;
				co.waitFor = y as Coroutine;
				co.waitOp = y as AsyncOperation;
				if (y is WaitForSeconds) co.resumeAt = now + ((WaitForSeconds)y).seconds;
				if ((co.waitFor != null && co.waitFor.done) || (co.waitOp != null && co.waitOp.isDone)) continue;
				return;
			}
		}

		// Ends the routine and resumes at once the routines that were waiting for it.
		static void Finish(Coroutine co)
		{
			co.done = true;
			foreach (Coroutine parent in s_coroutines.ToArray())
				if (parent.waitFor == co && !parent.done)
				{
					parent.waitFor = null;
					Step(parent);
				}
		}

		static string RoutineName(IEnumerator routine)
		{
			string n = routine.GetType().Name;
			int a = n.IndexOf('<'), b = n.IndexOf('>');
			return a >= 0 && b > a ? n.Substring(a + 1, b - a - 1) : n;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in s_coroutines.ToArray())
			{
				if (co.done || co.steppedFrame == s_frame) continue;
				if (co.owner.destroyed) { co.done = true; continue; }
				if ((co.waitFor != null && !co.waitFor.done) || (co.waitOp != null && !co.waitOp.isDone)) continue;
				if (co.resumeAt > now + Eps) continue;
				Step(co);
			}
			s_coroutines.RemoveAll(c => c.done);
		}

		// ---- destroying ----

		internal static void QueueDestroy(Object obj)
		{
			if (Object.Alive(obj) && !s_destroy.Contains(obj)) s_destroy.Add(obj);
		}

		static void ProcessDestroys()
		{
			while (s_destroy.Count > 0)
			{
				Object[] batch = s_destroy.ToArray();
				s_destroy.Clear();
				foreach (Object o in batch)
				{
					if (o is GameObject) DestroyNow((GameObject)o);
					else if (o is Component && !(o is Transform)) DestroyComponent((Component)o);
					else if (!(o is Component)) o.destroyed = true;
				}
			}
			Compact();
		}

		static void DestroyNow(GameObject go)
		{
			if (go.destroyed) return;
			List<GameObject> tree = go.Tree();
			foreach (GameObject g in tree)
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour) Teardown((MonoBehaviour)c);
			foreach (GameObject g in tree)
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			go.transform.SetParentRaw(null);
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			if (c is MonoBehaviour) Teardown((MonoBehaviour)c);
			c.destroyed = true;
			c.gameObject.components.Remove(c);
		}

		// OnDisable if it was enabled, OnDestroy if it had woken.
		static void Teardown(MonoBehaviour mb)
		{
			if (mb.destroyed) return;
			if (mb.onEnabled)
			{
				mb.onEnabled = false;
				Send(mb, "OnDisable");
			}
			if (mb.awoken) Send(mb, "OnDestroy");
			StopCoroutines(mb);
		}

		static void Compact()
		{
			objects.RemoveAll(o => o.destroyed);
			s_behaviours.RemoveAll(b => b.destroyed);
			s_invokes.RemoveAll(i => i.owner.destroyed);
			s_coroutines.RemoveAll(c => c.done || c.owner.destroyed);
		}
	}

	public static class Time
	{
		/// <summary>Seconds since the start, advanced by PlayerLoop.frameTime at the start of each frame.</summary>
		public static float time { get { return (float)PlayerLoop.now; } }
		/// <summary>PlayerLoop.fixedStep inside FixedUpdate, PlayerLoop.frameTime elsewhere.</summary>
		public static float deltaTime { get { return PlayerLoop.inFixedStep ? PlayerLoop.fixedStep : PlayerLoop.frameTime; } }
	}
}
