// Stand-in for the Unity engine's GameObject: name, tag, layer, active state (own and in the hierarchy),
// components (AddComponent runs Awake/OnEnable, deferred while a scene loads), lookups by name and tag
// among the scene's active objects, and SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad, isPrefab;
		Transform m_transform;

		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			m_transform = (Transform)Attach(new Transform());
			PlayerLoop.objects.Add(this);
		}

		public Transform transform { get { return m_transform; } }

		public bool activeSelf { get; internal set; }
		public bool activeInHierarchy
		{
			get { return activeSelf && (m_transform.parent == null || m_transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>True for the objects of a prefab tree (PlayerLoop.Prefab): never found, updated or awoken.</summary>
		internal bool InPrefab { get { return m_transform.root.gameObject.isPrefab; } }

		public void SetActive(bool value)
		{
			activeSelf = value;
			PlayerLoop.SyncTree(this);
		}

		public void SetActiveRecursively(bool value)
		{
			foreach (GameObject go in Tree()) go.activeSelf = value;
			PlayerLoop.SyncTree(this);
		}

		/// <summary>This object and its descendants, depth first.</summary>
		internal List<GameObject> Tree()
		{
			List<GameObject> list = new List<GameObject>();
			Collect(list, false);
			return list;
		}

		void Collect(List<GameObject> list, bool activeOnly)
		{
			if (activeOnly && !activeInHierarchy) return;
			list.Add(this);
			for (int i = 0; i < m_transform.childCount; i++)
				m_transform.GetChild(i).gameObject.Collect(list, activeOnly);
		}

		internal Component Attach(Component c)
		{
			c.m_gameObject = this;
			components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) PlayerLoop.Register(mb);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = Attach((Component)Activator.CreateInstance(type, true));
			c.Sync();
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T) return (T)(object)c;
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components)
				if (c is T) list.Add((T)(object)c);
			return list.ToArray();
		}

		/// <summary>Components of this object and its descendants that are active in the hierarchy, depth first.</summary>
		public T[] GetComponentsInChildren<T>()
		{
			List<GameObject> tree = new List<GameObject>();
			Collect(tree, true);
			List<T> list = new List<T>();
			foreach (GameObject go in tree) list.AddRange(go.GetComponents<T>());
			return list.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		/// <summary>The first active object of the scene with that name, or null.</summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in PlayerLoop.SceneObjects())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in PlayerLoop.SceneObjects())
				if (go.tag == tag && go.activeInHierarchy) list.Add(go);
			return list.ToArray();
		}

		public void SendMessage(string methodName)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed)
					received |= PlayerLoop.Send((MonoBehaviour)c, methodName);
			if (!received) Debug.Log("[error] SendMessage " + methodName + " has no receiver!");
		}
	}
}
