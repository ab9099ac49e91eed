// Stand-in for the engine's 2D physics (the engine is not here): colliders and rigidbodies keep what is set
// on them; nothing is simulated. Physics2D's queries answer from the enabled colliders of active objects
// (boxes and circles, by their transforms), or find nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode2D
	{
		Force,
		Impulse
	}

	public enum CollisionDetectionMode2D
	{
		None = 0,
		Discrete = 0,
		Continuous = 1
	}

	public enum RigidbodyType2D
	{
		Dynamic,
		Kinematic,
		Static
	}

	public sealed class PhysicsMaterial2D : Object
	{
		public PhysicsMaterial2D() { }
		public PhysicsMaterial2D(string name) { this.name = name; }

		public float friction { get; set; } = 0.4f;
		public float bounciness { get; set; }
	}

	public sealed class Rigidbody2D : Component
	{
		Vector2 m_Velocity;
		bool m_Awake = true;

		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public float gravityScale { get; set; } = 1f;
		public float angularVelocity { get; set; }
		public bool isKinematic { get { return bodyType == RigidbodyType2D.Kinematic; } set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; } }
		public RigidbodyType2D bodyType { get; set; }
		public bool simulated { get; set; } = true;
		public bool freezeRotation { get; set; }
		public CollisionDetectionMode2D collisionDetectionMode { get; set; }

		public Vector2 velocity { get { return m_Velocity; } set { m_Velocity = value; if (value != Vector2.zero) m_Awake = true; } }

		public Vector2 position
		{
			get { return transform.position; }
			set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
		}

		public float rotation
		{
			get { return transform.eulerAngles.z; }
			set { transform.rotation = Quaternion.Euler(0f, 0f, value); }
		}

		// no simulation step: a move is applied at once
		public void MovePosition(Vector2 position) { this.position = position; }
		public void MoveRotation(float angle) { rotation = angle; }

		public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }
		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			if (bodyType != RigidbodyType2D.Dynamic || mass <= 0f) return;
			velocity += mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.fixedDeltaTime;
		}

		public void AddRelativeForce(Vector2 relativeForce) { AddRelativeForce(relativeForce, ForceMode2D.Force); }
		public void AddRelativeForce(Vector2 relativeForce, ForceMode2D mode) { AddForce(transform.TransformDirection(relativeForce), mode); }

		public void AddTorque(float torque) { AddTorque(torque, ForceMode2D.Force); }
		public void AddTorque(float torque, ForceMode2D mode) { if (bodyType == RigidbodyType2D.Dynamic && mass > 0f) angularVelocity += mode == ForceMode2D.Impulse ? torque / mass : torque / mass * Time.fixedDeltaTime; }

		public void Sleep() { m_Awake = false; m_Velocity = Vector2.zero; angularVelocity = 0f; }
		public void WakeUp() { m_Awake = true; }
		public bool IsSleeping() { return !m_Awake; }
		public bool IsAwake() { return m_Awake; }
	}

	public class Collider2D : Behaviour
	{
		internal static readonly List<Collider2D> s_All = new List<Collider2D>();

		public Collider2D() { s_All.Add(this); }

		public bool isTrigger { get; set; }
		public Vector2 offset { get; set; }
		public PhysicsMaterial2D sharedMaterial { get; set; }
		public bool usedByEffector { get; set; }

		public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

		internal bool Live { get { return !m_Destroyed && m_Enabled && (object)m_GameObject != null && m_GameObject.activeInHierarchy; } }

		internal Vector2 WorldCentre { get { return transform.TransformPoint(offset); } }

		internal virtual Vector2 HalfExtents { get { return Vector2.zero; } }

		public Bounds bounds
		{
			get
			{
				if (!Live) return new Bounds();
				Vector2 c = WorldCentre;
				Vector2 h = HalfExtents;
				float a = transform.eulerAngles.z * Mathf.Deg2Rad;
				float cos = Math.Abs(Mathf.Cos(a)), sin = Math.Abs(Mathf.Sin(a));
				Vector2 e = this is CircleCollider2D ? h : new Vector2(h.x * cos + h.y * sin, h.x * sin + h.y * cos);
				return new Bounds(new Vector3(c.x, c.y, transform.position.z), new Vector3(e.x * 2f, e.y * 2f, 0f));
			}
		}

		public virtual bool OverlapPoint(Vector2 point) { return false; }

		// distance along the ray to the shape (0 when the origin is inside), or -1
		internal virtual float RayEntry(Vector2 origin, Vector2 dir) { return -1f; }

		// the point of the shape closest to p
		internal virtual Vector2 ClosestPoint(Vector2 p) { return WorldCentre; }

		public bool IsTouching(Collider2D collider)
		{
			if (!Live || collider == null || !collider.Live) return false;
			return Physics2D.Overlaps(this, collider);
		}

		public bool IsTouchingLayers(int layerMask = -1)
		{
			foreach (Collider2D c in Physics2D.Live())
				if (c != this && ((1 << c.gameObject.layer) & layerMask) != 0 && IsTouching(c)) return true;
			return false;
		}
	}

	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;
		public float edgeRadius { get; set; }

		internal override Vector2 HalfExtents
		{
			get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x) / 2f + edgeRadius, Math.Abs(size.y * s.y) / 2f + edgeRadius); }
		}

		Vector2 ToLocal(Vector2 p)
		{
			Vector2 d = p - WorldCentre;
			float a = -transform.eulerAngles.z * Mathf.Deg2Rad;
			float cos = Mathf.Cos(a), sin = Mathf.Sin(a);
			return new Vector2(d.x * cos - d.y * sin, d.x * sin + d.y * cos);
		}

		Vector2 ToWorld(Vector2 local)
		{
			float a = transform.eulerAngles.z * Mathf.Deg2Rad;
			float cos = Mathf.Cos(a), sin = Mathf.Sin(a);
			return WorldCentre + new Vector2(local.x * cos - local.y * sin, local.x * sin + local.y * cos);
		}

		public override bool OverlapPoint(Vector2 point)
		{
			if (!Live) return false;
			Vector2 h = HalfExtents;
			if ((point - WorldCentre).sqrMagnitude > h.sqrMagnitude) return false;
			Vector2 l = ToLocal(point);
			return Math.Abs(l.x) <= h.x && Math.Abs(l.y) <= h.y;
		}

		internal override Vector2 ClosestPoint(Vector2 p)
		{
			Vector2 l = ToLocal(p), h = HalfExtents;
			return ToWorld(new Vector2(Mathf.Clamp(l.x, -h.x, h.x), Mathf.Clamp(l.y, -h.y, h.y)));
		}

		internal override float RayEntry(Vector2 origin, Vector2 dir)
		{
			Vector2 o = ToLocal(origin), d = ToLocal(origin + dir) - o, h = HalfExtents;
			float tMin = 0f, tMax = float.PositiveInfinity;
			for (int i = 0; i < 2; i++)
			{
				if (Math.Abs(d[i]) < 1E-9f)
				{
					if (Math.Abs(o[i]) > h[i]) return -1f;
					continue;
				}
				float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
				if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
				tMin = Math.Max(tMin, t1);
				tMax = Math.Min(tMax, t2);
				if (tMin > tMax) return -1f;
			}
			return tMin;
		}
	}

	public sealed class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;

		internal float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }

		internal override Vector2 HalfExtents { get { float r = WorldRadius; return new Vector2(r, r); } }

		public override bool OverlapPoint(Vector2 point) { return Live && (point - WorldCentre).sqrMagnitude <= WorldRadius * WorldRadius; }

		internal override Vector2 ClosestPoint(Vector2 p)
		{
			Vector2 c = WorldCentre, d = p - c;
			float r = WorldRadius;
			return d.sqrMagnitude <= r * r ? p : c + d.normalized * r;
		}

		internal override float RayEntry(Vector2 origin, Vector2 dir)
		{
			Vector2 m = origin - WorldCentre;
			float r = WorldRadius;
			float c = Vector2.Dot(m, m) - r * r;
			if (c <= 0f) return 0f;
			float b = Vector2.Dot(m, dir);
			if (b > 0f) return -1f;
			float disc = b * b - c;
			if (disc < 0f) return -1f;
			return -b - Mathf.Sqrt(disc);
		}
	}

	public class Collision2D
	{
		public Collider2D collider { get; set; }
		public Collider2D otherCollider { get; set; }
		public Rigidbody2D rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
		public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Vector2 relativeVelocity { get; set; }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; set; }
		public Vector2 point { get; set; }
		public Vector2 normal { get; set; }
		public Vector2 centroid { get; set; }
		public float distance { get; set; }
		public float fraction { get; set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody2D rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }

		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public struct LayerMask
	{
		internal static readonly string[] s_Names = new string[32];

		static LayerMask()
		{
			s_Names[0] = "Default";
			s_Names[1] = "TransparentFX";
			s_Names[2] = "Ignore Raycast";
			s_Names[4] = "Water";
			s_Names[5] = "UI";
		}

		int m_Mask;

		public int value { get { return m_Mask; } set { m_Mask = value; } }

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { LayerMask m; m.m_Mask = intVal; return m; }

		public static int NameToLayer(string layerName) { return Array.IndexOf(s_Names, layerName); }
		public static string LayerToName(int layer) { return layer >= 0 && layer < 32 ? s_Names[layer] ?? "" : ""; }

		public static int GetMask(params string[] layerNames)
		{
			int m = 0;
			foreach (string n in layerNames)
			{
				int l = NameToLayer(n);
				if (l >= 0) m |= 1 << l;
			}
			return m;
		}
	}

	public static class Physics2D
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public const int AllLayers = -1;
		public const int IgnoreRaycastLayer = 1 << 2;

		public static bool queriesHitTriggers { get; set; } = true;
		public static bool queriesStartInColliders { get; set; } = true;
		public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);

		static readonly HashSet<long> s_Ignored = new HashSet<long>();

		static long Pair(Collider2D a, Collider2D b)
		{
			int x = a.GetInstanceID(), y = b.GetInstanceID();
			return x < y ? ((long)x << 32) | (uint)y : ((long)y << 32) | (uint)x;
		}

		public static void IgnoreCollision(Collider2D collider1, Collider2D collider2) { IgnoreCollision(collider1, collider2, true); }
		public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore)
		{
			if (collider1 == null || collider2 == null) return;
			if (ignore) s_Ignored.Add(Pair(collider1, collider2));
			else s_Ignored.Remove(Pair(collider1, collider2));
		}

		public static bool GetIgnoreCollision(Collider2D collider1, Collider2D collider2) { return s_Ignored.Contains(Pair(collider1, collider2)); }

		internal static IEnumerable<Collider2D> Live()
		{
			List<Collider2D> all = Collider2D.s_All;
			for (int i = 0; i < all.Count; i++)
			{
				Collider2D c = all[i];
				if (c.m_Destroyed) { all.RemoveAt(i); i--; continue; }
				if (c.Live) yield return c;
			}
		}

		static bool Selected(Collider2D c, int layerMask, float minDepth, float maxDepth)
		{
			if (((1 << c.m_GameObject.layer) & layerMask) == 0) return false;
			if (c.isTrigger && !queriesHitTriggers) return false;
			if (float.IsNegativeInfinity(minDepth) && float.IsPositiveInfinity(maxDepth)) return true;
			float z = c.transform.position.z;
			return z >= minDepth && z <= maxDepth;
		}

		internal static bool Overlaps(Collider2D a, Collider2D b)
		{
			CircleCollider2D ca = a as CircleCollider2D, cb = b as CircleCollider2D;
			if (ca != null && cb != null)
			{
				float r = ca.WorldRadius + cb.WorldRadius;
				return (ca.WorldCentre - cb.WorldCentre).sqrMagnitude <= r * r;
			}
			if (ca != null) return b.OverlapPoint(ca.WorldCentre) || (b.ClosestPoint(ca.WorldCentre) - ca.WorldCentre).sqrMagnitude <= ca.WorldRadius * ca.WorldRadius;
			if (cb != null) return Overlaps(b, a);
			Bounds ba = a.bounds, bb = b.bounds;
			return ba.min.x <= bb.max.x && ba.max.x >= bb.min.x && ba.min.y <= bb.max.y && ba.max.y >= bb.min.y;
		}

		static bool CircleOverlaps(Collider2D c, Vector2 point, float radius)
		{
			if (c.OverlapPoint(point)) return true;
			return (c.ClosestPoint(point) - point).sqrMagnitude <= radius * radius;
		}

		// ---- raycasts ----

		static List<RaycastHit2D> Cast(Vector2 origin, Vector2 direction, float distance, int layerMask, float minDepth, float maxDepth)
		{
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			if (direction.sqrMagnitude < 1E-12f) return hits;
			Vector2 dir = direction.normalized;
			if (float.IsInfinity(distance) || distance > 1E6f) distance = 1E6f;
			foreach (Collider2D c in Live())
			{
				if (!Selected(c, layerMask, minDepth, maxDepth)) continue;
				float t = c.RayEntry(origin, dir);
				if (t < 0f || t > distance) continue;
				if (t == 0f && !queriesStartInColliders) continue;
				Vector2 p = origin + dir * t;
				Vector2 n = t == 0f ? -dir : (p - c.WorldCentre).normalized;
				hits.Add(new RaycastHit2D { collider = c, point = p, normal = n, centroid = p, distance = t, fraction = distance > 0f ? t / distance : 0f });
			}
			hits.Sort((x, y) => x.distance.CompareTo(y.distance));
			return hits;
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return Raycast(origin, direction, float.PositiveInfinity, DefaultRaycastLayers); }
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) { return Raycast(origin, direction, distance, DefaultRaycastLayers); }
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
		{
			List<RaycastHit2D> hits = Cast(origin, direction, distance, layerMask, minDepth, maxDepth);
			return hits.Count > 0 ? hits[0] : new RaycastHit2D();
		}

		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction) { return RaycastAll(origin, direction, float.PositiveInfinity, DefaultRaycastLayers); }
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance) { return RaycastAll(origin, direction, distance, DefaultRaycastLayers); }
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
		{
			return Cast(origin, direction, distance, layerMask, minDepth, maxDepth).ToArray();
		}

		public static int RaycastNonAlloc(Vector2 origin, Vector2 direction, RaycastHit2D[] results) { return RaycastNonAlloc(origin, direction, results, float.PositiveInfinity, DefaultRaycastLayers); }
		public static int RaycastNonAlloc(Vector2 origin, Vector2 direction, RaycastHit2D[] results, float distance) { return RaycastNonAlloc(origin, direction, results, distance, DefaultRaycastLayers); }
		public static int RaycastNonAlloc(Vector2 origin, Vector2 direction, RaycastHit2D[] results, float distance, int layerMask, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
		{
			return Fill(Cast(origin, direction, distance, layerMask, minDepth, maxDepth), results);
		}

		static int Fill<T>(List<T> found, T[] results)
		{
			int n = Math.Min(found.Count, results.Length);
			for (int i = 0; i < n; i++) results[i] = found[i];
			return n;
		}

		public static RaycastHit2D Linecast(Vector2 start, Vector2 end) { return Linecast(start, end, DefaultRaycastLayers); }
		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
		{
			return Raycast(start, end - start, (end - start).magnitude, layerMask, minDepth, maxDepth);
		}

		public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers)
		{
			return RaycastAll(start, end - start, (end - start).magnitude, layerMask);
		}

		// ---- overlaps ----

		static List<Collider2D> PointHits(Vector2 point, int layerMask, float minDepth, float maxDepth)
		{
			List<Collider2D> l = new List<Collider2D>();
			foreach (Collider2D c in Live())
				if (Selected(c, layerMask, minDepth, maxDepth) && c.OverlapPoint(point)) l.Add(c);
			return l;
		}

		static List<Collider2D> CircleHits(Vector2 point, float radius, int layerMask, float minDepth, float maxDepth)
		{
			List<Collider2D> l = new List<Collider2D>();
			foreach (Collider2D c in Live())
				if (Selected(c, layerMask, minDepth, maxDepth) && CircleOverlaps(c, point, radius)) l.Add(c);
			return l;
		}

		public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
		{
			List<Collider2D> l = PointHits(point, layerMask, minDepth, maxDepth);
			return l.Count > 0 ? l[0] : null;
		}

		public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
		{
			return PointHits(point, layerMask, minDepth, maxDepth).ToArray();
		}

		public static int OverlapPointNonAlloc(Vector2 point, Collider2D[] results, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
		{
			return Fill(PointHits(point, layerMask, minDepth, maxDepth), results);
		}

		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
		{
			List<Collider2D> l = CircleHits(point, radius, layerMask, minDepth, maxDepth);
			return l.Count > 0 ? l[0] : null;
		}

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
		{
			return CircleHits(point, radius, layerMask, minDepth, maxDepth).ToArray();
		}

		public static int OverlapCircleNonAlloc(Vector2 point, float radius, Collider2D[] results, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
		{
			return Fill(CircleHits(point, radius, layerMask, minDepth, maxDepth), results);
		}
	}
}
