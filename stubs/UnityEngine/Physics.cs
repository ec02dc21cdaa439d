// Stand-in for the Unity engine: colliders, rigid bodies and ray casts against the world bounds of
// active colliders. There is no physics solver: the host sends OnTriggerEnter and OnCollisionEnter
// with SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool enabled = true;
		public Vector3 center;

		internal abstract Vector3 Extents { get; }

		internal void WorldBounds(out Vector3 min, out Vector3 max)
		{
			Vector3 e = Extents;
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = min * -1f;
			for (int i = 0; i < 8; i++)
			{
				Vector3 p = transform.TransformPoint(center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z));
				min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
				max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		internal override Vector3 Extents { get { return size / 2f; } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal override Vector3 Extents { get { return new Vector3(radius, radius, radius); } }
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f;
		public float height = 2f;

		internal override Vector3 Extents { get { return new Vector3(radius, Math.Max(radius, height / 2f), radius); } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
	}

	public class Collision
	{
		public Collision(Collider collider) { this.collider = collider; }

		public Collider collider { get; private set; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point;
		public float distance;
	}

	public static class Physics
	{
		// There is no solver whose collisions could be ignored.
		public static void IgnoreLayerCollision(int layer1, int layer2) { }

		// Every enabled collider of an active object whose bounds the ray enters within maxDistance,
		// in no set order; a ray that starts inside a collider does not hit it.
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
		{
			Vector3 d = direction / direction.magnitude;
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider collider in Engine.ActiveObjects().SelectMany(go => go.components).OfType<Collider>().Where(c => c.enabled))
			{
				Vector3 min, max;
				collider.WorldBounds(out min, out max);
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				for (int axis = 0; axis < 3; axis++)
				{
					float o = axis == 0 ? origin.x : axis == 1 ? origin.y : origin.z;
					float v = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
					float lo = axis == 0 ? min.x : axis == 1 ? min.y : min.z;
					float hi = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
					if (v == 0f)
					{
						if (o < lo || o > hi)
							far = float.NegativeInfinity;
						continue;
					}
					float t1 = (lo - o) / v, t2 = (hi - o) / v;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near >= 0f && near <= far && near <= maxDistance)
					hits.Add(new RaycastHit { collider = collider, point = origin + d * near, distance = near });
			}
			return hits.ToArray();
		}
	}
}
