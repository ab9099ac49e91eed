// Stand-in for the engine's 2D physics (the engine is not here): colliders and rigidbodies keep what is set
// on them. Physics2D's queries answer from the enabled colliders of active objects (boxes and circles, by
// their transforms), or find nothing. Engine.Step runs the plainest step after FixedUpdate (Physics2D.Simulate):
// dynamic bodies move by their velocity, slowed by drag (no gravity: the code uses none); kinematic ones
// move only by MovePosition; a moving body's solid colliders stop or slide at other solid colliders; trigger
// and collision messages go to both sides.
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

		/// <summary>
		/// friction and bounciness are only stored in this stub, because the step neither slows nor
		/// bounces bodies by them, whereas Unity's 2D physics applies both at contacts.
		/// </summary>
		public float friction { get; set; } = 0.4f;
		public float bounciness { get; set; }
	}

	public sealed class Rigidbody2D : Component
	{
		internal static readonly List<Rigidbody2D> s_All = new List<Rigidbody2D>();

		public Rigidbody2D() { s_All.Add(this); Physics2D.s_Made = true; }

		internal Vector2 m_Velocity;
		internal bool m_Awake = true;
		[NonSerialized] internal float m_StillTime;

		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public float gravityScale { get; set; } = 1f;
		/// <summary>
		/// angularVelocity is only stored: the step never turns a body by it, and angularDrag and
		/// freezeRotation go unused too, while Unity rotates dynamic bodies and damps their spin.
		/// </summary>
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

		// applied at once (the step moves no kinematic body by itself)
		public void MovePosition(Vector2 position) { this.position = position; }
		/// <summary>
		/// MoveRotation sets the angle at once, as MovePosition sets the position, while Unity
		/// carries out both moves during the next physics step.
		/// </summary>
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
		/// <summary>
		/// Torque here is divided by mass, whereas Unity divides it by the body's rotational
		/// inertia.
		/// </summary>
		public void AddTorque(float torque, ForceMode2D mode) { if (bodyType == RigidbodyType2D.Dynamic && mass > 0f) angularVelocity += mode == ForceMode2D.Impulse ? torque / mass : torque / mass * Time.fixedDeltaTime; }

		public void Sleep() { m_Awake = false; m_Velocity = Vector2.zero; angularVelocity = 0f; }
		public void WakeUp() { m_Awake = true; }
		public bool IsSleeping() { return !m_Awake; }
		public bool IsAwake() { return m_Awake; }
	}

	public class Collider2D : Behaviour
	{
		internal static readonly List<Collider2D> s_All = new List<Collider2D>();

		public Collider2D() { s_All.Add(this); Physics2D.s_Made = true; }

		// the simulation's record of the last step: live, bounds, body
		[NonSerialized] internal bool m_InStep, m_Moved;
		[NonSerialized] internal Vector2 m_Min, m_Max;
		[NonSerialized] internal Rigidbody2D m_Body, m_Rigidbody;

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

		/// <summary>
		/// This stub answers from the shapes' overlap at the moment of the call, while Unity
		/// answers from the contacts found in the last physics step.
		/// </summary>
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

		/// <summary>
		/// edgeRadius widens the box as a square border here, whereas Unity rounds the box's
		/// corners by it, so points near a corner can count as inside here and not in Unity.
		/// </summary>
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

		/// <summary>
		/// Only the engine's built-in layer names are known to this stub, so a project's own layer
		/// names give -1 from NameToLayer and are skipped by GetMask, while Unity reads them from
		/// the project's settings.
		/// </summary>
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
			// Two boxes are tested by their axis-aligned bounds, so rotated boxes can count as
			// overlapping where only their bounds meet, while Unity tests the true shapes.
			Bounds ba = a.bounds, bb = b.bounds;
			return ba.min.x <= bb.max.x && ba.max.x >= bb.min.x && ba.min.y <= bb.max.y && ba.max.y >= bb.min.y;
		}

		static bool CircleOverlaps(Collider2D c, Vector2 point, float radius)
		{
			if (c.OverlapPoint(point)) return true;
			return (c.ClosestPoint(point) - point).sqrMagnitude <= radius * radius;
		}

		// ---- the simulation step ----

		sealed class Contact
		{
			public Collider2D a, b;
			public bool trigger, found, fresh;
		}

		static readonly Dictionary<long, Contact> s_Contacts = new Dictionary<long, Contact>();
		static readonly List<Contact> s_Entered = new List<Contact>();
		static readonly List<Collider2D> s_Step = new List<Collider2D>();

		static readonly List<Rigidbody2D> s_Bodies = new List<Rigidbody2D>();
		static readonly List<Collider2D> s_Active = new List<Collider2D>();
		internal static bool s_Made;	// a body or collider was made since the lists were drawn
		static int s_Activations = -1;

		// The bodies and colliders on active objects (the pools' inactive copies are many), drawn again when one
		// is made or an object's activity changes.
		static void DrawLists()
		{
			if (!s_Made && s_Activations == Engine.s_Activations) return;
			s_Made = false;
			s_Activations = Engine.s_Activations;
			Rigidbody2D.s_All.RemoveAll(b => b.m_Destroyed);
			s_Bodies.Clear();
			foreach (Rigidbody2D rb in Rigidbody2D.s_All)
				if ((object)rb.m_GameObject != null && rb.m_GameObject.m_WasActiveInHierarchy) s_Bodies.Add(rb);
			Collider2D.s_All.RemoveAll(c => { if (c.m_Destroyed) c.m_InStep = false; return c.m_Destroyed; });
			s_Active.Clear();
			foreach (Collider2D c in Collider2D.s_All)
				if ((object)c.m_GameObject != null && c.m_GameObject.m_WasActiveInHierarchy) s_Active.Add(c);
				else c.m_InStep = false;
		}

		// Engine.Step's fixed step, after FixedUpdate: bodies move, then the contacts are found and told.
		internal static void Simulate(float dt)
		{
			foreach (Contact k in s_Contacts.Values) k.found = false;
			DrawLists();
			foreach (Rigidbody2D rb in s_Bodies)
			{
				if (rb.m_Destroyed || !rb.simulated || !rb.m_GameObject.activeInHierarchy) continue;
				if (rb.bodyType == RigidbodyType2D.Dynamic && rb.m_Velocity != Vector2.zero)
				{
					rb.m_Velocity *= 1f / (1f + dt * rb.drag);
					Move(rb, rb.m_Velocity * dt);
				}
				// a body that keeps (nearly) still for half a second sleeps, as the engine's do
				if (rb.m_Velocity.sqrMagnitude >= 1E-4f) rb.m_StillTime = 0f;
				else if (rb.m_Awake && (rb.m_StillTime += dt) > 0.5f) rb.Sleep();
			}
			Gather();
			Detect();
		}

		// The live colliders and their bounds; those that moved or came in since the last step wake their body.
		static void Gather()
		{
			s_Step.Clear();
			foreach (Collider2D c in s_Active)
			{
				bool was = c.m_InStep;
				c.m_InStep = false;
				if (!c.Live) continue;
				Bounds b = c.bounds;
				Vector2 min = b.min, max = b.max;
				c.m_Moved = !was || min != c.m_Min || max != c.m_Max;
				if (c.m_Moved) c.m_Rigidbody = c.attachedRigidbody;
				Rigidbody2D rb = c.m_Rigidbody;
				if (rb != null && (rb.m_Destroyed || !rb.simulated)) continue;
				c.m_Body = rb != null && rb.bodyType != RigidbodyType2D.Static ? rb : null;
				c.m_Min = min;
				c.m_Max = max;
				c.m_InStep = true;
				if (c.m_Moved && c.m_Body != null) c.m_Body.m_Awake = true;
				s_Step.Add(c);
			}
		}

		static bool BoxesMeet(Collider2D a, Collider2D b, float skin)
		{
			return a.m_Min.x <= b.m_Max.x + skin && a.m_Max.x + skin >= b.m_Min.x && a.m_Min.y <= b.m_Max.y + skin && a.m_Max.y + skin >= b.m_Min.y;
		}

		// Colliders meet when one side has a body, they are not of the same body and no rule sets them apart.
		static bool CanMeet(Collider2D a, Collider2D b)
		{
			return (a.m_Body != null || b.m_Body != null) && a.m_Body != b.m_Body && !s_Ignored.Contains(Pair(a, b));
		}

		static void Detect()
		{
			for (int i = 0; i < s_Step.Count; i++)
			{
				Collider2D c = s_Step[i];
				if (!c.m_Moved) continue;
				for (int j = 0; j < s_Step.Count; j++)
				{
					Collider2D o = s_Step[j];
					if (o == c || (o.m_Moved && j < i) || !(c.isTrigger || o.isTrigger) || !BoxesMeet(c, o, 0f) || !CanMeet(c, o) || (!(c is BoxCollider2D && o is BoxCollider2D) && !Overlaps(c, o))) continue;
					long key = Pair(c, o);
					Contact k;
					if (!s_Contacts.TryGetValue(key, out k))
					{
						k = new Contact { a = c, b = o, trigger = true, fresh = true };
						s_Contacts[key] = k;
						s_Entered.Add(k);
					}
					k.found = true;
				}
			}
			List<Contact> stay = new List<Contact>(), left = new List<Contact>();
			foreach (KeyValuePair<long, Contact> kv in s_Contacts)
			{
				Contact k = kv.Value;
				bool live = k.a.m_InStep && k.b.m_InStep && !k.a.m_Destroyed && !k.b.m_Destroyed;
				bool still = k.trigger ? live && (k.found || !(k.a.m_Moved || k.b.m_Moved)) : live && (k.found || BoxesMeet(k.a, k.b, 0.02f));
				if (!still) left.Add(k);
				else if (k.trigger && !k.fresh && ((k.a.m_Body != null && k.a.m_Body.m_Awake) || (k.b.m_Body != null && k.b.m_Body.m_Awake))) stay.Add(k);
			}
			foreach (Contact k in left) s_Contacts.Remove(Pair(k.a, k.b));
			List<Contact> entered = new List<Contact>(s_Entered);
			s_Entered.Clear();
			foreach (Contact k in entered) { k.fresh = false; Tell(k, k.trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D"); }
			foreach (Contact k in stay) Tell(k, "OnTriggerStay2D");
			foreach (Contact k in left) Tell(k, k.trigger ? "OnTriggerExit2D" : "OnCollisionExit2D");
		}

		// An object gone inactive (a destroyed one first goes inactive) ends its colliders' contacts then, while it is
		// whole, as the engine's callbacks on disable do: the other side is told at once, not at the next step.
		internal static void Deactivated(GameObject go)
		{
			List<Contact> left = new List<Contact>();
			foreach (Contact k in s_Contacts.Values)
				if ((object)k.a.m_GameObject == go || (object)k.b.m_GameObject == go) left.Add(k);
			foreach (Contact k in left) s_Contacts.Remove(Pair(k.a, k.b));
			foreach (Contact k in left)
				if ((object)k.a.m_GameObject == go) Tell(k.b, k.a, k.trigger ? "OnTriggerExit2D" : "OnCollisionExit2D", k.trigger);
				else Tell(k.a, k.b, k.trigger ? "OnTriggerExit2D" : "OnCollisionExit2D", k.trigger);
		}

		// The message goes to the scripts of each collider's object, and of its body's object where that differs.
		static void Tell(Contact k, string message)
		{
			Tell(k.a, k.b, message, k.trigger);
			Tell(k.b, k.a, message, k.trigger);
		}

		static void Tell(Collider2D self, Collider2D other, string message, bool trigger)
		{
			if (self.m_Destroyed || (object)self.m_GameObject == null || self.m_GameObject.m_Destroyed) return;
			object arg = trigger ? (object)other : new Collision2D { collider = other, otherCollider = self, relativeVelocity = Velocity(other) - Velocity(self) };
			Rigidbody2D rb = self.m_Body;
			GameObject[] targets = rb != null && rb.m_GameObject != self.m_GameObject ? new[] { self.m_GameObject, rb.m_GameObject } : new[] { self.m_GameObject };
			foreach (GameObject go in targets)
				foreach (Component c in go.m_Components.ToArray())
					if (c is MonoBehaviour && !c.m_Destroyed && Handles(c.GetType(), message)) Engine.CallMessage(c, message, arg);
		}

		static readonly Dictionary<Type, HashSet<string>> s_Handlers = new Dictionary<Type, HashSet<string>>();
		/// <summary>
		/// OnCollisionStay2D is never sent by this stub, though Unity sends it every step while two
		/// solid colliders keep touching.
		/// </summary>
		static readonly string[] s_Messages = { "OnTriggerEnter2D", "OnTriggerStay2D", "OnTriggerExit2D", "OnCollisionEnter2D", "OnCollisionExit2D" };

		// whether scripts of the type have the message (looked up once per type)
		static bool Handles(Type t, string message)
		{
			HashSet<string> h;
			if (!s_Handlers.TryGetValue(t, out h))
			{
				h = new HashSet<string>();
				foreach (string m in s_Messages)
					if (Engine.FindMethod(t, m, 1) != null || Engine.FindMethod(t, m, 0) != null) h.Add(m);
				s_Handlers[t] = h;
			}
			return h.Count > 0 && h.Contains(message);
		}

		static Vector2 Velocity(Collider2D c) { return c.m_Body != null ? c.m_Body.m_Velocity : Vector2.zero; }

		// A dynamic body's move: along x, then along y, each stopped at the first solid collider it would pass
		// into (those it already overlaps don't hold it: a body set down inside another gets out).
		static void Move(Rigidbody2D rb, Vector2 delta)
		{
			Transform t = rb.transform;
			List<Collider2D> own = new List<Collider2D>();
			foreach (Collider2D c in rb.GetComponentsInChildren<Collider2D>())
				if (!c.isTrigger && c.Live && c.attachedRigidbody == rb) own.Add(c);
			List<Collider2D> near = new List<Collider2D>();
			if (own.Count > 0)
			{
				Vector2 min = own[0].bounds.min, max = own[0].bounds.max;
				foreach (Collider2D c in own) { min = Vector2.Min(min, c.bounds.min); max = Vector2.Max(max, c.bounds.max); }
				float reach = Math.Abs(delta.x) + Math.Abs(delta.y);
				foreach (Collider2D c in s_Step)
				{
					if (c.isTrigger || c.m_Body == rb || c.m_Min.x > max.x + reach || c.m_Max.x < min.x - reach || c.m_Min.y > max.y + reach || c.m_Max.y < min.y - reach) continue;
					if (!c.Live || c.transform.IsChildOf(t) || Blocker(own, c) != null) continue;
					near.Add(c);
				}
			}
			if (near.Count == 0) { t.position += (Vector3)delta; return; }
			Slide(rb, own, near, new Vector2(delta.x, 0f));
			Slide(rb, own, near, new Vector2(0f, delta.y));
		}

		static void Slide(Rigidbody2D rb, List<Collider2D> own, List<Collider2D> near, Vector2 d)
		{
			if (d == Vector2.zero) return;
			Transform t = rb.transform;
			Vector3 start = t.position;
			t.position = start + (Vector3)d;
			Collider2D hit = null, mine = null;
			if (!Blocked(own, near, ref mine, ref hit)) return;
			float lo = 0f, hi = 1f;
			for (int i = 0; i < 8; i++)
			{
				float mid = (lo + hi) / 2f;
				t.position = start + (Vector3)(d * mid);
				if (Blocked(own, near, ref mine, ref hit)) hi = mid; else lo = mid;
			}
			t.position = start + (Vector3)(d * lo);
			if (d.x != 0f) rb.m_Velocity.x = 0f; else rb.m_Velocity.y = 0f;
			Contact k;
			if (!s_Contacts.TryGetValue(Pair(mine, hit), out k))
			{
				k = new Contact { a = mine, b = hit, fresh = true };
				s_Contacts[Pair(mine, hit)] = k;
				s_Entered.Add(k);
			}
			k.found = true;
		}

		// whether one of the body's colliders overlaps one near it (which: mine, hit)
		static bool Blocked(List<Collider2D> own, List<Collider2D> near, ref Collider2D mine, ref Collider2D hit)
		{
			foreach (Collider2D o in near)
			{
				Collider2D c = Blocker(own, o);
				if (c != null) { mine = c; hit = o; return true; }
			}
			return false;
		}

		// the body's own collider that overlaps o, or null
		static Collider2D Blocker(List<Collider2D> own, Collider2D o)
		{
			foreach (Collider2D c in own)
				if (!s_Ignored.Contains(Pair(c, o)) && Overlaps(c, o)) return c;
			return null;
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
				// Only for circles is this the surface normal: for a box it points from the centre
				// to the hit point, while Unity gives the face's normal for every shape.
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
