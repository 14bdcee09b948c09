// Stand-in for the Unity engine: plain physics. Box and sphere colliders in world space (no
// rotation), raycasts against them, rigidbodies moved by velocity, gravity and impulses once per
// fixed step, and trigger/collision messages for overlapping colliders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112, FreezeAll = 126
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		/// <summary>Where the hit falls on the collider's front face, from (0,0) at its lower left to (1,1).</summary>
		public Vector2 textureCoord
		{
			// Unity fills textureCoord only for a MeshCollider and gives (0,0) otherwise; here
			// every collider type gets a value from its bounds.
			get
			{
				Bounds b = collider.bounds;
				return new Vector2(b.size.x > 0 ? (point.x - b.min.x) / b.size.x : 0f, b.size.y > 0 ? (point.y - b.min.y) / b.size.y : 0f);
			}
		}
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
		public Vector3 relativeVelocity { get; internal set; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
		internal virtual bool Hit(Ray ray, out float distance)
		{
			distance = 0;
			return false;
		}
		internal virtual bool Overlaps(Collider other) { return bounds.Intersects(other.bounds); }
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			float d;
			hitInfo = new RaycastHit();
			if (!Live || !Hit(ray, out d) || d > maxDistance) return false;
			hitInfo = new RaycastHit { collider = this, distance = d, point = ray.GetPoint(d) };
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)));
			}
		}
		internal override bool Hit(Ray ray, out float distance)
		{
			// Slab test against the world-space box.
			Bounds b = bounds;
			float tmin = 0f, tmax = float.PositiveInfinity;
			distance = 0;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i], d = ray.direction[i], lo = b.min[i], hi = b.max[i];
				if (Math.Abs(d) < 1e-8f)
				{
					if (o < lo || o > hi) return false;
					continue;
				}
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				if (t1 > t2) { float x = t1; t1 = t2; t2 = x; }
				tmin = Math.Max(tmin, t1);
				tmax = Math.Min(tmax, t2);
				if (tmin > tmax) return false;
			}
			// A ray starting inside the box gets distance 0 and counts as a hit, since tmin starts
			// at 0; Unity's raycasts do not detect a collider that contains the origin.
			distance = tmin;
			return true;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
		public override Bounds bounds { get { float r = WorldRadius; return new Bounds(transform.TransformPoint(center), new Vector3(r, r, r) * 2f); } }
		internal override bool Hit(Ray ray, out float distance)
		{
			Vector3 c = transform.TransformPoint(center), oc = ray.origin - c;
			float r = WorldRadius, b = Vector3.Dot(oc, ray.direction), q = oc.sqrMagnitude - r * r, disc = b * b - q;
			distance = 0;
			if (disc < 0) return false;
			float s = (float)Math.Sqrt(disc), t = -b - s;
			if (t < 0) t = -b + s;
			if (t < 0) return false;
			// Likewise an origin inside the sphere (q <= 0) reports a hit at distance 0, where
			// Unity reports none.
			distance = q <= 0 ? 0 : t;
			return true;
		}
		internal override bool Overlaps(Collider other)
		{
			SphereCollider s = other as SphereCollider;
			if (s == null) return base.Overlaps(other);
			return (transform.TransformPoint(center) - s.transform.TransformPoint(s.center)).magnitude <= WorldRadius + s.WorldRadius;
		}
	}


	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;
		public float drag;
		public bool useGravity = true;
		bool kinematic;
		/// <summary>A kinematic body moves by its transform alone: its velocity is zero, as in Unity.</summary>
		public bool isKinematic { get { return kinematic; } set { kinematic = value; if (value) velocity = Vector3.zero; } }
		public RigidbodyConstraints constraints;
		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (mode == ForceMode.Force) velocity += force / mass * Time.fixedDeltaTime;
			else if (mode == ForceMode.Acceleration) velocity += force * Time.fixedDeltaTime;
			else if (mode == ForceMode.Impulse) velocity += force / mass;
			else velocity += force;
		}
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static IEnumerable<Collider> Colliders()
		{
			return Object.FindObjectsOfType<Collider>().Where(c => c.Live);
		}

		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, Mathf.Infinity); }
		/// <summary>
		/// Every layer is tested here; Unity's overloads without a mask skip the Ignore Raycast
		/// layer.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			bool any = false;
			foreach (Collider c in Colliders())
			{
				RaycastHit h;
				if (c.Raycast(ray, out h, maxDistance) && (!any || h.distance < hit.distance))
				{
					hit = h;
					any = true;
				}
			}
			return any;
		}
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit();
			bool any = false;
			foreach (Collider c in Colliders())
			{
				RaycastHit h;
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.Raycast(ray, out h, maxDistance) && (!any || h.distance < hit.distance))
				{
					hit = h;
					any = true;
				}
			}
			return any;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
		{
			RaycastHit hit;
			return Raycast(new Ray(origin, direction), out hit, maxDistance);
		}

		internal static void Reset() { touching.Clear(); gravity = new Vector3(0, -9.81f, 0); }

		internal static void Step()
		{
			float dt = Time.fixedDeltaTime;
			foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>())
			{
				if (rb.isKinematic) continue;
				if (rb.useGravity) rb.velocity += gravity * dt;
				Vector3 v = rb.velocity;
				if ((rb.constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
				if ((rb.constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
				if ((rb.constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
				rb.velocity = v * Math.Max(0f, 1f - rb.drag * dt);
				rb.transform.position += v * dt;
			}
			List<Collider> all = Colliders().ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if ((a.attachedRigidbody == null && b.attachedRigidbody == null) || a.attachedRigidbody == b.attachedRigidbody && a.attachedRigidbody != null) continue;
					if (a.Overlaps(b)) now.Add((a, b));
				}
			foreach ((Collider a, Collider b) in now)
			{
				if (touching.Contains((a, b)) || a.destroyed || b.destroyed) continue;
				if (a.isTrigger || b.isTrigger)
				{
					UnityPlayer.Send(a.gameObject, "OnTriggerEnter", b);
					UnityPlayer.Send(b.gameObject, "OnTriggerEnter", a);
				}
				else
				{
					Vector3 rv = (a.attachedRigidbody != null ? a.attachedRigidbody.velocity : Vector3.zero) - (b.attachedRigidbody != null ? b.attachedRigidbody.velocity : Vector3.zero);
					UnityPlayer.Send(a.gameObject, "OnCollisionEnter", new Collision { collider = b, relativeVelocity = rv });
					UnityPlayer.Send(b.gameObject, "OnCollisionEnter", new Collision { collider = a, relativeVelocity = -rv });
				}
			}
			// Only OnTriggerEnter, OnTriggerExit and OnCollisionEnter are sent, and overlapping
			// bodies are never pushed apart; Unity also sends Stay messages and OnCollisionExit
			// and resolves contacts.
			foreach ((Collider a, Collider b) in touching)
			{
				if (now.Contains((a, b)) || !(a.isTrigger || b.isTrigger)) continue;
				if (a && a.gameObject.activeInHierarchy) UnityPlayer.Send(a.gameObject, "OnTriggerExit", b);
				if (b && b.gameObject.activeInHierarchy) UnityPlayer.Send(b.gameObject, "OnTriggerExit", a);
			}
			touching.Clear();
			touching.UnionWith(now);
		}
	}
}
