// Stand-in for the Unity engine's Object, Component, Behaviour and MonoBehaviour: engine null (a destroyed
// object == null and is false), deferred Destroy, Instantiate (a tree clone with references remapped),
// DontDestroyOnLoad, FindObjectsOfType, and a script's life: Awake, OnEnable/OnDisable, Invoke, coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string m_name;
		internal bool destroyed;

		public virtual string name { get { return m_name; } set { m_name = value; } }

		internal static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool la = Alive(a), lb = Alive(b);
			return la && lb ? ReferenceEquals(a, b) : la == lb;
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return Alive(o); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		/// <summary>Destroys at the end of the frame: a GameObject with its children, or one component.</summary>
		public static void Destroy(Object obj) { PlayerLoop.QueueDestroy(obj); }

		/// <summary>Keeps the object's whole tree (from its root) through level loads.</summary>
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj is Component ? ((Component)obj).gameObject : obj as GameObject;
			if (Alive(go)) go.transform.root.gameObject.keepOnLoad = true;
		}

		/// <summary>Active objects of the scene of that type, as an array of that element type.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in PlayerLoop.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c)) found.Add(c);
			}
			Array a = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) a.SetValue(found[i], i);
			return (Object[])a;
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		public static Object Instantiate(Object original) { return Cloner.Clone(original, null, Quaternion.identity); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Clone(original, position, rotation);
		}
	}

	/// <summary>Instantiate: clones a GameObject tree, copies every instance field of each component and points
	/// references to parts of the original tree (also inside arrays and List&lt;T&gt;) at the clone's counterparts.</summary>
	static class Cloner
	{
		static readonly Dictionary<Type, List<FieldInfo>> s_fields = new Dictionary<Type, List<FieldInfo>>();

		internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			GameObject src = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(src, null, map);
			root.name = src.name + "(Clone)";
			root.transform.localPosition = position ?? src.transform.position;
			root.transform.localRotation = position.HasValue ? rotation : src.transform.rotation;
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Transform || pair.Key is GameObject) continue;
				foreach (FieldInfo f in Fields(pair.Key.GetType()))
					f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
			}
			PlayerLoop.ActivateClone(root);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name);
			go.tag = src.tag;
			go.layer = src.layer;
			go.activeSelf = src.activeSelf;
			map[src] = go;
			map[src.transform] = go.transform;
			Transform t = go.transform, st = src.transform;
			t.SetParentRaw(parent);
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			foreach (Component c in src.components)
				if (!(c is Transform))
					map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
			for (int i = 0; i < st.childCount; i++)
				CloneTree(st.GetChild(i).gameObject, t, map);
			return go;
		}

		// Instance fields from the type down to Component, leaving out the engine's own bookkeeping.
		static List<FieldInfo> Fields(Type type)
		{
			List<FieldInfo> list;
			if (s_fields.TryGetValue(type, out list)) return list;
			list = new List<FieldInfo>();
			for (Type t = type; t != typeof(Component) && t != null; t = t.BaseType)
				if (t != typeof(MonoBehaviour))
					list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
			s_fields[type] = list;
			return list;
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			if (!ReferenceEquals(o, null)) return map.TryGetValue(o, out Object c) ? c : o;
			Array a = v as Array;
			if (a != null)
			{
				Array b = (Array)a.Clone();
				if (a.Rank == 1)
					for (int i = 0; i < b.Length; i++) b.SetValue(Remap(a.GetValue(i), map), i);
				return b;
			}
			if (v != null && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in (IList)v) list.Add(Remap(x, map));
				return list;
			}
			return v;
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }
		public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }

		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_gameObject.GetComponentsInChildren<T>(); }
		public bool CompareTag(string tag) { return m_gameObject.CompareTag(tag); }

		internal virtual void Sync() { }
	}

	public class Behaviour : Component
	{
		bool m_enabled = true;

		/// <summary>Setting it sends OnEnable/OnDisable to a script on an active object.</summary>
		public bool enabled
		{
			get { return m_enabled; }
			set { if (m_enabled == value) return; m_enabled = value; Sync(); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		// The engine's bookkeeping for this script (never copied by Instantiate).
		internal bool awoken, onEnabled, started, deferred;

		/// <summary>Brings the script's state in line with its object: Awake once active, then OnEnable/OnDisable.</summary>
		internal override void Sync()
		{
			if (destroyed || deferred) return;
			bool active = gameObject.activeInHierarchy && !gameObject.InPrefab;
			if (active && !awoken)
			{
				awoken = true;
				PlayerLoop.Send(this, "Awake");
			}
			active = !destroyed && gameObject.activeInHierarchy && !gameObject.InPrefab;
			if (active && enabled && !onEnabled)
			{
				onEnabled = true;
				PlayerLoop.Send(this, "OnEnable");
			}
			else if (!(active && enabled) && onEnabled)
			{
				onEnabled = false;
				PlayerLoop.Send(this, "OnDisable");
			}
			if (!active) StopAllCoroutines();
		}

		public void Invoke(string methodName, float time) { PlayerLoop.AddInvoke(this, methodName, time); }

		/// <summary>Runs the routine to its first yield now; then the player loop resumes it.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.Log("[error] Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			return PlayerLoop.StartCoroutine(this, routine);
		}

		public void StopAllCoroutines() { PlayerLoop.StopCoroutines(this); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>A running routine; `yield return` it to wait until it ends.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal double resumeAt;
		internal int steppedFrame = -1;
		internal Coroutine waitFor;
		internal AsyncOperation waitOp;
	}
}
