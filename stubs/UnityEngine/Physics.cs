// Stand-in for Unity's physics: Collider, BoxCollider and Rigidbody as axis-aligned boxes, with
// the trigger messages a fixed step sends. No forces or collisions. Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Behaviour
	{
		public bool isTrigger;

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		/// <summary>A ray that starts inside the box does not hit it.</summary>
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 min = bounds.min, max = bounds.max;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z };
			float[] hi = { max.x, max.y, max.z };
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (d[i] == 0f)
				{
					if (o[i] < lo[i] || o[i] > hi[i])
						return false;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = System.Math.Max(near, System.Math.Min(t1, t2));
				far = System.Math.Min(far, System.Math.Max(t1, t2));
			}
			if (near > far || near <= 0f || near > maxDistance)
				return false;
			hitInfo.distance = near;
			hitInfo.point = ray.origin + ray.direction * near;
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public override Bounds bounds
		{
			get
			{
				Quaternion r = transform.rotation;
				Vector3 a = r * new Vector3(size.x / 2f, 0, 0), b = r * new Vector3(0, size.y / 2f, 0), c = r * new Vector3(0, 0, size.z / 2f);
				var extents = new Vector3(Mathf.Abs(a.x) + Mathf.Abs(b.x) + Mathf.Abs(c.x),
					Mathf.Abs(a.y) + Mathf.Abs(b.y) + Mathf.Abs(c.y), Mathf.Abs(a.z) + Mathf.Abs(b.z) + Mathf.Abs(c.z));
				return new Bounds(transform.position + r * center, extents * 2f);
			}
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;

		public void MovePosition(Vector3 position) { transform.position = position; }
	}

	static class TriggerStep
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Reset() { touching.Clear(); }

		/// <summary>
		/// A pair of enabled colliders on active objects, one a trigger and the other with a Rigidbody
		/// on itself or a parent (not the same one), gets OnTriggerEnter when the boxes start to
		/// overlap and OnTriggerExit when they stop.
		/// </summary>
		internal static void Run()
		{
			var colliders = new List<Collider>();
			foreach (GameObject go in Host.objects)
				if (go.activeInHierarchy)
					foreach (Collider c in go.GetComponents<Collider>())
						if (c.enabled)
							colliders.Add(c);
			var bodies = new Rigidbody[colliders.Count];
			var boxes = new Bounds[colliders.Count];
			for (int i = 0; i < colliders.Count; i++)
			{
				bodies[i] = colliders[i].GetComponentInParent<Rigidbody>();
				boxes[i] = colliders[i].bounds;
			}
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					bool pair = (a.isTrigger && bodies[j] != null) || (b.isTrigger && bodies[i] != null);
					if (pair && (bodies[i] == null || bodies[i] != bodies[j]) && boxes[i].Intersects(boxes[j]))
						now.Add((a, b));
				}
			foreach (var p in now)
				if (!touching.Contains(p))
					Send(p, "OnTriggerEnter");
			foreach (var p in touching)
				if (!now.Contains(p) && Eligible(p.Item1) && Eligible(p.Item2))
					Send(p, "OnTriggerExit");
			touching = now;
		}

		static bool Eligible(Collider c) { return c && c.enabled && c.gameObject.activeInHierarchy; }

		static void Send((Collider, Collider) p, string message)
		{
			foreach (Component c in p.Item1.gameObject.components.ToArray())
				Host.Send(c, message, p.Item2);
			foreach (Component c in p.Item2.gameObject.components.ToArray())
				Host.Send(c, message, p.Item1);
		}
	}
}
