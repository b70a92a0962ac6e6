// Stand-in for the Unity engine: box-only physics (colliders, CharacterController on a flat floor at y = 0, triggers, raycasts, layers).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedSides = 1, CollidedAbove = 2, CollidedBelow = 4 }
	public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }

	/// <summary>
	/// Layer names come from the fixed table below, whereas Unity reads them from the project's tag
	/// and layer settings.
	/// </summary>
	public struct LayerMask
	{
		static readonly string[] s_Names = new string[32];
		static LayerMask()
		{
			string[] n = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Obstacle", "CoinMagnet", "BossTriggers", "Enemy" };
			Array.Copy(n, s_Names, n.Length);
		}
		int m_Mask;
		public int value { get { return m_Mask; } set { m_Mask = value; } }
		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { return new LayerMask { m_Mask = intVal }; }
		public static int NameToLayer(string layerName) { return Array.IndexOf(s_Names, layerName); }
		public static int GetMask(params string[] layerNames)
		{
			int m = 0;
			foreach (string n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
			return m;
		}
	}

	public class Collider : Component
	{
		internal bool m_Enabled = true;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool isTrigger;
		public Collider() { Physics.Track(this); }
		/// <summary>Local box of the collider (centre and size, before the transform's scale).</summary>
		internal virtual Bounds LocalBox { get { return new Bounds(Vector3.zero, Vector3.one); } }
		internal bool Live { get { return !m_Destroyed && m_Enabled && m_GameObject != null && !m_GameObject.m_IsAsset && m_GameObject.activeInHierarchy; } }
		/// <summary>World axis-aligned box: the local box moved, scaled and turned by the transform.</summary>
		public Bounds bounds
		{
			// Computed for any collider here, whereas Unity gives an empty box when the collider
			// is disabled or its GameObject is inactive.
			get
			{
				Transform t = transform;
				Bounds lb = LocalBox;
				Vector3 c = t.TransformPoint(lb.center), s = t.lossyScale, e = Vector3.Scale(lb.extents, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
				Quaternion r = t.rotation;
				Vector3 ax = r * new Vector3(e.x, 0, 0), ay = r * new Vector3(0, e.y, 0), az = r * new Vector3(0, 0, e.z);
				Vector3 ext = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
				return new Bounds(c, ext * 2f);
			}
		}
		/// <summary>
		/// Gives the closest point on the world axis-aligned box rather than on the collider's own,
		/// possibly rotated, shape as Unity does.
		/// </summary>
		public Vector3 ClosestPoint(Vector3 position) { return bounds.ClosestPoint(position); }
		/// <summary>
		/// Tests only the world axis-aligned box, so a rotated collider can be hit here where
		/// Unity, which tests the turned shape, would miss it.
		/// </summary>
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Physics.RayBox(this, ray, maxDistance, out hitInfo); }
	}
	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override Bounds LocalBox { get { return new Bounds(center, size); } }
	}
	public class ControllerColliderHit
	{
		internal CharacterController m_Controller;
		internal Collider m_Collider;
		internal Vector3 m_Point, m_Normal, m_MoveDirection;
		public CharacterController controller { get { return m_Controller; } }
		public Collider collider { get { return m_Collider; } }
		public GameObject gameObject { get { return m_Collider.gameObject; } }
		public Transform transform { get { return m_Collider.transform; } }
		public Vector3 point { get { return m_Point; } }
		public Vector3 normal { get { return m_Normal; } }
		public Vector3 moveDirection { get { return m_MoveDirection; } }
	}

	public class Collision
	{
		internal Collider m_Collider;
		public Collider collider { get { return m_Collider; } }
		public GameObject gameObject { get { return m_Collider.gameObject; } }
		public Transform transform { get { return m_Collider.transform; } }
	}

	public struct RaycastHit
	{
		internal Vector3 m_Point, m_Normal;
		internal float m_Distance;
		internal Collider m_Collider;
		public Vector3 point { get { return m_Point; } set { m_Point = value; } }
		public Vector3 normal { get { return m_Normal; } set { m_Normal = value; } }
		public float distance { get { return m_Distance; } set { m_Distance = value; } }
		public Collider collider { get { return m_Collider; } }
		public Transform transform { get { return m_Collider == null ? null : m_Collider.transform; } }
	}

	/// <summary>
	/// Moves on a flat floor at y = 0; solid colliders push it out (Sides/Above/Below) and send OnControllerColliderHit;
	/// triggers send OnTriggerEnter both ways when first overlapped.
	/// </summary>
	public class CharacterController : Collider
	{
		public float height = 2f, radius = 0.5f, stepOffset = 0.3f;
		public Vector3 center;
		public bool detectCollisions = true;
		CollisionFlags m_Flags;
		Vector3 m_Velocity;
		public CollisionFlags collisionFlags { get { return m_Flags; } }
		public Vector3 velocity { get { return m_Velocity; } }
		/// <summary>
		/// A box, not the capsule Unity uses, so its corners collide where a capsule would pass.
		/// </summary>
		internal override Bounds LocalBox { get { return new Bounds(center, new Vector3(radius * 2f, Math.Max(height, radius * 2f), radius * 2f)); } }
		public CollisionFlags Move(Vector3 motion)
		{
			if (!Live) return CollisionFlags.None;
			Transform t = transform;
			// The floor at y = 0 exists only in this stub; Unity has no built-in ground, so there
			// a controller with nothing under it keeps moving down.
			Vector3 start = t.position, p = start + motion;
			CollisionFlags flags = CollisionFlags.None;
			// Touching the floor needs a downward move, as in the engine (a level move leaves the flags empty).
			if (p.y <= 0f && motion.y < 0f) { p.y = 0f; flags |= CollisionFlags.Below; }
			t.position = p;
			List<ControllerColliderHit> hits = new List<ControllerColliderHit>();
			if (detectCollisions)
				foreach (Collider c in Physics.Candidates(this).ToArray())
				{
					if (c.isTrigger || c is CharacterController) continue;
					Bounds a = bounds, b = c.bounds;
					if (!a.Intersects(b)) continue;
					float[] pen = { b.max.x - a.min.x, a.max.x - b.min.x, b.max.y - a.min.y, a.max.y - b.min.y, b.max.z - a.min.z, a.max.z - b.min.z };
					int best = 0;
					for (int i = 1; i < 6; i++) if (pen[i] < pen[best]) best = i;
					if (best / 2 != 1 && pen[2] <= stepOffset + 1e-4f) best = 2; // low enough to step onto
					if (pen[best] <= 1e-5f) continue; // only touching
					Vector3 n = Vector3.zero;
					n[best / 2] = best % 2 == 0 ? 1f : -1f;
					t.position += n * pen[best];
					flags |= best / 2 == 1 ? (best == 2 ? CollisionFlags.Below : CollisionFlags.Above) : CollisionFlags.Sides;
					hits.Add(new ControllerColliderHit { m_Controller = this, m_Collider = c, m_Normal = n, m_Point = b.ClosestPoint(a.center), m_MoveDirection = motion.normalized });
				}
			if (t.position.y < 0f) { t.position = new Vector3(t.position.x, 0f, t.position.z); flags |= CollisionFlags.Below; }
			m_Flags = flags;
			float dt = Time.deltaTime;
			m_Velocity = dt > 0 ? (t.position - start) / dt : Vector3.zero;
			foreach (ControllerColliderHit h in hits)
				if (!m_Destroyed && m_GameObject.activeInHierarchy) EngineHost.SendToObject(m_GameObject, "OnControllerColliderHit", h);
			if (Live) Physics.UpdateContacts(this);
			return flags;
		}
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5, AllLayers = -1;
		public static bool queriesHitTriggers = true;
		static readonly List<Collider> s_Colliders = new List<Collider>();
		static readonly Dictionary<(int, int), (Collider, Collider)> s_Contacts = new Dictionary<(int, int), (Collider, Collider)>();
		static readonly Dictionary<Collider, Vector3> s_LastPos = new Dictionary<Collider, Vector3>(ReferenceEqualityComparer.Instance);

		internal static void Track(Collider c) { s_Colliders.Add(c); }
		internal static void Clear() { s_Colliders.Clear(); s_Contacts.Clear(); s_LastPos.Clear(); }
		static IEnumerable<Collider> Live() { return s_Colliders.ToArray().Where(c => c.Live); }
		static (int, int) Key(Collider a, Collider b) { return a.m_InstanceID < b.m_InstanceID ? (a.m_InstanceID, b.m_InstanceID) : (b.m_InstanceID, a.m_InstanceID); }
		static bool Related(Collider a, Collider b)
		{
			return a.m_GameObject == b.m_GameObject || a.transform.IsChildOf(b.transform) || b.transform.IsChildOf(a.transform);
		}
		internal static IEnumerable<Collider> Candidates(Collider self) { return Live().Where(c => c != self && !Related(c, self)); }

		static void Send(Collider to, string msg, object arg)
		{
			if (to.Live) EngineHost.SendToObject(to.m_GameObject, msg, arg);
		}
		/// <summary>
		/// No Rigidbody is needed for these messages here; Unity sends trigger and collision
		/// messages only when one of the pair has a Rigidbody (or, for triggers, is a
		/// CharacterController).
		/// </summary>
		static void Enter(Collider a, Collider b)
		{
			if (a.isTrigger || b.isTrigger)
			{
				Send(a, "OnTriggerEnter", b);
				Send(b, "OnTriggerEnter", a);
			}
			else if (!(a is CharacterController) && !(b is CharacterController))
			{
				Send(a, "OnCollisionEnter", new Collision { m_Collider = b });
				Send(b, "OnCollisionEnter", new Collision { m_Collider = a });
			}
		}
		static void Exit(Collider a, Collider b)
		{
			string msg = a.isTrigger || b.isTrigger ? "OnTriggerExit" : "OnCollisionExit";
			if (msg == "OnTriggerExit")
			{
				Send(a, msg, b); Send(b, msg, a);
			}
			else if (!(a is CharacterController) && !(b is CharacterController))
			{
				Send(a, msg, new Collision { m_Collider = b });
				Send(b, msg, new Collision { m_Collider = a });
			}
		}
		/// <summary>New overlaps of one collider with all others get Enter, ended ones Exit.</summary>
		internal static void UpdateContacts(Collider self)
		{
			Collider[] live = Live().ToArray();
			Test(self, self.bounds, live, live.Select(c => c.bounds).ToArray());
		}
		static void Test(Collider self, Bounds sb, Collider[] live, Bounds[] bs)
		{
			for (int i = 0; i < live.Length; i++)
			{
				Collider c = live[i];
				if (c == self || Related(c, self)) continue;
				var k = Key(self, c);
				bool touching = sb.Intersects(bs[i]);
				if (touching && s_Contacts.TryAdd(k, (self, c))) Enter(self, c);
				else if (!touching && s_Contacts.Remove(k)) Exit(self, c);
				if (!self.Live) break;
			}
		}
		/// <summary>Once a frame: CharacterControllers and colliders that moved test their overlaps.</summary>
		internal static void Simulate()
		{
			s_Colliders.RemoveAll(c => c.m_Destroyed);
			foreach (var kv in s_Contacts.ToArray())
			{
				var k = kv.Value;
				if (!k.Item1.Live || !k.Item2.Live) { s_Contacts.Remove(kv.Key); if (k.Item1.m_Destroyed || k.Item2.m_Destroyed) continue; Exit(k.Item1, k.Item2); }
			}
			Collider[] live = Live().ToArray();
			Bounds[] bs = live.Select(c => c.bounds).ToArray();
			for (int i = 0; i < live.Length; i++)
			{
				Collider c = live[i];
				Vector3 pos = bs[i].center, last;
				bool moved = s_LastPos.TryGetValue(c, out last) && (last - pos).sqrMagnitude > 1e-10f;
				s_LastPos[c] = pos;
				if (c.Live && (moved || c is CharacterController)) Test(c, bs[i], live, bs);
			}
			foreach (Collider c in s_LastPos.Keys.Where(c => c.m_Destroyed).ToArray()) s_LastPos.Remove(c);
		}

		static bool Usable(Collider c, int mask, QueryTriggerInteraction q)
		{
			if ((mask & (1 << c.m_GameObject.layer)) == 0) return false;
			return !c.isTrigger || q == QueryTriggerInteraction.Collide || (q == QueryTriggerInteraction.UseGlobal && queriesHitTriggers);
		}
		internal static bool RayBox(Collider c, Ray ray, float maxDistance, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			Bounds b = c.bounds;
			float d;
			if (b.Contains(ray.origin) || !b.IntersectRay(ray, out d) || d > maxDistance) return false;
			Vector3 p = ray.GetPoint(d), n = Vector3.zero;
			float best = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(p[i] - b.min[i]) < best) { best = Math.Abs(p[i] - b.min[i]); n = Vector3.zero; n[i] = -1f; }
				if (Math.Abs(p[i] - b.max[i]) < best) { best = Math.Abs(p[i] - b.max[i]); n = Vector3.zero; n[i] = 1f; }
			}
			hit = new RaycastHit { m_Point = p, m_Normal = n, m_Distance = d, m_Collider = c };
			return true;
		}
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
		{
			List<RaycastHit> r = new List<RaycastHit>();
			RaycastHit h;
			foreach (Collider c in Live()) if (Usable(c, layerMask, q) && RayBox(c, ray, maxDistance, out h)) r.Add(h);
			// Sorted by distance here; Unity gives RaycastAll hits in no set order.
			return r.OrderBy(x => x.distance).ToArray();
		}
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
		{
			return RaycastAll(new Ray(origin, direction), maxDistance, layerMask, q);
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
		{
			RaycastHit[] all = RaycastAll(ray, maxDistance, layerMask, q);
			hitInfo = all.Length > 0 ? all[0] : default(RaycastHit);
			return all.Length > 0;
		}
		public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) { RaycastHit h; return Raycast(ray, out h, maxDistance, layerMask, q); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask, q);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
		{
			RaycastHit h; return Raycast(new Ray(origin, direction), out h, maxDistance, layerMask, q);
		}
		/// <summary>
		/// The orientation argument is ignored and the box stays axis-aligned, unlike Unity, which
		/// turns the box by it.
		/// </summary>
		public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation = default(Quaternion), int layerMask = AllLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
		{
			Bounds box = new Bounds(center, halfExtents * 2f);
			return Live().Where(c => Usable(c, layerMask, q) && c.bounds.Intersects(box)).ToArray();
		}
	}
}
