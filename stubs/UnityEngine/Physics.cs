// Stand-in for the Unity engine's physics, as far as the game goes: box colliders as axis-aligned boxes in
// world space, raycasts that return the nearest hit with its face normal, OnTriggerEnter when a trigger box
// starts to overlap another box during a fixed step, and the named layers of LayerMask.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 center, extents;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			extents = size * 0.5f;
		}

		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }

		// Strict overlap: boxes that only touch do not count.
		internal bool Overlaps(Bounds o)
		{
			Vector3 a = min, b = max, c = o.min, d = o.max;
			return a.x < d.x && c.x < b.x && a.y < d.y && c.y < b.y && a.z < d.z && c.z < b.z;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger { get; set; }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;

		/// <summary>Centred on position, size scaled by lossyScale; rotation is ignored.</summary>
		public override Bounds bounds
		{
			get
			{
				Vector3 sz = Vector3.Scale(size, transform.lossyScale);
				return new Bounds(transform.position, new Vector3(Math.Abs(sz.x), Math.Abs(sz.y), Math.Abs(sz.z)));
			}
		}
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> s_contacts = new HashSet<(Collider, Collider)>();

		/// <summary>The nearest hit within distance of a collider in the scene whose object's layer is in
		/// the mask. A ray that starts inside a box does not hit that box.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			if (d == Vector3.zero) return false;
			bool any = false;
			foreach (Collider c in Live())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float t;
				Vector3 n;
				if (!Hit(origin, d, c.bounds, out t, out n) || t > distance || (any && t >= hitInfo.distance)) continue;
				any = true;
				hitInfo = new RaycastHit { point = origin + d * t, normal = n, distance = t };
			}
			return any;
		}

		// Slab test: the distance to where the ray enters the box and the normal of the face it enters by.
		static bool Hit(Vector3 o, Vector3 d, Bounds b, out float enter, out Vector3 normal)
		{
			enter = float.NegativeInfinity;
			normal = Vector3.zero;
			float exit = float.PositiveInfinity;
			Vector3 min = b.min, max = b.max;
			int axis = -1;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < min[i] || o[i] > max[i]) return false;
					continue;
				}
				float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
				if (Math.Min(t1, t2) > enter) { enter = Math.Min(t1, t2); axis = i; }
				exit = Math.Min(exit, Math.Max(t1, t2));
			}
			if (axis < 0 || enter > exit || enter < 0) return false;
			normal[axis] = d[axis] > 0 ? -1 : 1;
			return true;
		}

		// Colliders on active objects of the scene.
		static List<Collider> Live()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in PlayerLoop.objects)
				if (!go.destroyed && go.activeInHierarchy && !go.InPrefab)
					foreach (Component c in go.components)
						if (c is Collider) list.Add((Collider)c);
			return list;
		}

		/// <summary>After a fixed step: OnTriggerEnter(other) to both objects of each pair (one a trigger) that
		/// overlaps now and did not at the last step. Two colliders of one object are not a pair.</summary>
		internal static void StepTriggers()
		{
			List<Collider> all = Live();
			HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if ((!a.isTrigger && !b.isTrigger) || ReferenceEquals(a.gameObject, b.gameObject) || !a.bounds.Overlaps(b.bounds)) continue;
					contacts.Add((a, b));
					if (!s_contacts.Contains((a, b)) && !s_contacts.Contains((b, a))) entered.Add((a, b));
				}
			s_contacts = contacts;
			foreach ((Collider a, Collider b) in entered)
			{
				Notify(a.gameObject, b);
				Notify(b.gameObject, a);
			}
		}

		static void Notify(GameObject go, Collider other)
		{
			if (go.destroyed) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) PlayerLoop.Send((MonoBehaviour)c, "OnTriggerEnter", other);
		}

		internal static void Reset() { s_contacts.Clear(); }
	}

	public struct LayerMask
	{
		static readonly string[] s_names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Terrain", "Barrier" };

		public int value { get; set; }

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

		/// <summary>The layer's index, or -1 for an unknown name.</summary>
		public static int NameToLayer(string layerName)
		{
			return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(s_names, layerName);
		}
	}
}
