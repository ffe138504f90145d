// Unity engine stand-in: colliders, rigidbodies, character controller, navigation agent, physics
// queries and trigger callbacks, and cameras. Not a physics engine: shapes are tested geometrically,
// rigidbodies only record forces and move by their velocity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public abstract class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					var rb = t.gameObject.GetComponent<Rigidbody> ();
					if (rb != null) return rb;
				}
				return null;
			}
		}
		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
		/// <summary>Distance along a normalised world ray to the shape, with the surface normal.</summary>
		internal abstract bool Intersect (Vector3 origin, Vector3 dir, out float distance, out Vector3 normal);
		internal abstract Vector3 ClosestPoint (Vector3 p);
		internal abstract void WorldBox (out Vector3 min, out Vector3 max);
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public Vector3 size { get; set; } = Vector3.one;

		internal override bool Intersect (Vector3 origin, Vector3 dir, out float distance, out Vector3 normal)
		{
			// The box in its rotated frame, in world units: a scale of 0 leaves no thickness on that axis.
			Quaternion toBox = Quaternion.Inverse (transform.rotation);
			Vector3 o = toBox * (origin - transform.TransformPoint (center));
			Vector3 d = toBox * dir;
			Vector3 s = transform.lossyScale;
			Vector3 half = Vector3.Scale (size * 0.5f, new Vector3 (Math.Abs (s.x), Math.Abs (s.y), Math.Abs (s.z)));
			float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
			int axis = -1; float sign = 1;
			for (int i = 0; i < 3; i++) {
				float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z, hi = i == 0 ? half.x : i == 1 ? half.y : half.z;
				if (Math.Abs (di) < 1e-9f) {
					if (oi < -hi || oi > hi) { distance = 0; normal = Vector3.zero; return false; }
					continue;
				}
				float t1 = (-hi - oi) / di, t2 = (hi - oi) / di;
				float near = Math.Min (t1, t2), far = Math.Max (t1, t2);
				if (near > tMin) { tMin = near; axis = i; sign = t1 < t2 ? -1 : 1; }
				tMax = Math.Min (tMax, far);
			}
			distance = tMin;
			normal = Vector3.zero;
			// As in Unity, a ray that starts inside the shape does not hit it.
			if (tMax < tMin || tMin < 0) return false;
			Vector3 local = axis == 0 ? new Vector3 (sign, 0, 0) : axis == 1 ? new Vector3 (0, sign, 0) : new Vector3 (0, 0, sign);
			normal = (transform.rotation * local).normalized;
			return true;
		}
		internal override Vector3 ClosestPoint (Vector3 p)
		{
			Vector3 l = transform.InverseTransformPoint (p) - center, h = size * 0.5f;
			l = new Vector3 (Mathf.Clamp (l.x, -h.x, h.x), Mathf.Clamp (l.y, -h.y, h.y), Mathf.Clamp (l.z, -h.z, h.z));
			return transform.TransformPoint (l + center);
		}
		internal override void WorldBox (out Vector3 min, out Vector3 max)
		{
			min = Vector3.one * float.MaxValue; max = Vector3.one * float.MinValue;
			Vector3 h = size * 0.5f;
			for (int i = 0; i < 8; i++) {
				Vector3 c = transform.TransformPoint (center + new Vector3 ((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z));
				min = Vector3.Min (min, c); max = Vector3.Max (max, c);
			}
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public float radius { get; set; } = 0.5f;
		float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max (Math.Abs (s.x), Math.Max (Math.Abs (s.y), Math.Abs (s.z))); } }

		internal override bool Intersect (Vector3 origin, Vector3 dir, out float distance, out Vector3 normal)
		{
			return Shapes.RaySphere (origin, dir, transform.TransformPoint (center), WorldRadius, out distance, out normal);
		}
		internal override Vector3 ClosestPoint (Vector3 p) { return Shapes.OnSphere (p, transform.TransformPoint (center), WorldRadius); }
		internal override void WorldBox (out Vector3 min, out Vector3 max)
		{
			Vector3 c = transform.TransformPoint (center);
			min = c - Vector3.one * WorldRadius; max = c + Vector3.one * WorldRadius;
		}
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public int direction { get; set; } = 1;

		internal override bool Intersect (Vector3 origin, Vector3 dir, out float distance, out Vector3 normal)
		{
			Shapes.Capsule (transform, center, radius, height, direction, out Vector3 a, out Vector3 b, out float r);
			return Shapes.RayCapsule (origin, dir, a, b, r, out distance, out normal);
		}
		internal override Vector3 ClosestPoint (Vector3 p)
		{
			Shapes.Capsule (transform, center, radius, height, direction, out Vector3 a, out Vector3 b, out float r);
			return Shapes.OnSphere (p, Shapes.OnSegment (p, a, b), r);
		}
		internal override void WorldBox (out Vector3 min, out Vector3 max)
		{
			Shapes.Capsule (transform, center, radius, height, direction, out Vector3 a, out Vector3 b, out float r);
			min = Vector3.Min (a, b) - Vector3.one * r; max = Vector3.Max (a, b) + Vector3.one * r;
		}
	}

	/// <summary>
	/// Here a MeshCollider is just the box given by center and size and uses no mesh. In Unity it
	/// is not a BoxCollider and is tested against its mesh.
	/// </summary>
	public class MeshCollider : BoxCollider { }

	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public class CharacterController : CapsuleCollider
	{
		public CharacterController () { radius = 0.5f; height = 2f; direction = 1; }
		public Vector3 velocity { get; private set; }
		/// <summary>
		/// The motion is applied whole, with no collision or sliding, and Below is always returned.
		/// Unity's Move stops at colliders and reports the sides actually hit.
		/// </summary>
		public CollisionFlags Move (Vector3 motion)
		{
			transform.position += motion;
			velocity = Time.deltaTime > 0 ? motion / Time.deltaTime : Vector3.zero;
			return CollisionFlags.Below;
		}
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	/// <summary>Keeps its settings, records the forces it is given, and moves by its velocity.</summary>
	public class Rigidbody : Component, IFrameUpdate
	{
		public readonly List<Vector3> Forces = new List<Vector3> ();
		public Vector3 velocity { get; set; }
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public float drag { get; set; }
		public bool freezeRotation { get; set; }
		/// <summary>
		/// Every AddForce form only records the force vector: the mode, the position and any torque
		/// are ignored and velocity is left unchanged. Unity changes the body's velocity by the
		/// force.
		/// </summary>
		public void AddForce (Vector3 force) { Forces.Add (force); }
		public void AddForce (Vector3 force, ForceMode mode) { Forces.Add (force); }
		public void AddForceAtPosition (Vector3 force, Vector3 position) { Forces.Add (force); }
		public void AddExplosionForce (float force, Vector3 position, float radius, float upwards = 0f)
		{
			Vector3 away = transform.position - position;
			// The full force is recorded for any point within the radius, and upwards is ignored.
			// In Unity the force falls off with distance and upwards lifts its direction.
			if (away.magnitude <= radius) Forces.Add (away.normalized * force);
		}
		void IFrameUpdate.FrameUpdate ()
		{
			// Only velocity moves the body: gravity, drag, recorded forces and rotation are not
			// applied, unlike in Unity's physics step.
			if (!isKinematic && velocity != Vector3.zero) transform.position += velocity * Time.deltaTime;
		}
	}

	public class CharacterJoint : Component { }

	public abstract class Collider2D : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
		/// <summary>A unit box in the x-y plane, scaled and turned by the transform: centre and half axes.</summary>
		internal void Box (out Vector3 c, out Vector3 ax, out Vector3 ay)
		{
			Vector3 s = transform.lossyScale;
			c = transform.position;
			ax = transform.rotation * Vector3.right * (0.5f * Math.Abs (s.x));
			ay = transform.rotation * Vector3.up * (0.5f * Math.Abs (s.y));
		}
	}
	/// <summary>
	/// A BoxCollider2D here has no size or offset: its box is always the transform's scale around
	/// its position. Unity's BoxCollider2D has a settable size and offset.
	/// </summary>
	public class BoxCollider2D : Collider2D { }

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public const int AllLayers = -1;
		static readonly HashSet<int> ignoredLayerPairs = new HashSet<int> ();
		static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>> ();
		static readonly HashSet<KeyValuePair<Collider2D, Collider2D>> touching2D = new HashSet<KeyValuePair<Collider2D, Collider2D>> ();

		internal static void Clear () { ignoredLayerPairs.Clear (); touching.Clear (); touching2D.Clear (); }

		static IEnumerable<Collider> Colliders (int mask)
		{
			foreach (GameObject go in Simulation.Objects ()) {
				if (!go.activeInHierarchy || (mask & (1 << go.layer)) == 0) continue;
				foreach (Component c in go.components.ToArray ())
					if (c is Collider col && col.Live) yield return col;
			}
		}

		public static bool Raycast (Ray ray, out RaycastHit hit) { return Raycast (ray.origin, ray.direction, out hit, float.PositiveInfinity, DefaultRaycastLayers); }
		public static bool Raycast (Ray ray, out RaycastHit hit, float maxDistance) { return Raycast (ray.origin, ray.direction, out hit, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast (Ray ray, out RaycastHit hit, float maxDistance, int layerMask) { return Raycast (ray.origin, ray.direction, out hit, maxDistance, layerMask); }
		public static bool Raycast (Ray ray, float maxDistance) { return Raycast (ray.origin, ray.direction, out RaycastHit hit, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast (Vector3 origin, Vector3 direction) { return Raycast (origin, direction, out RaycastHit hit, float.PositiveInfinity, DefaultRaycastLayers); }
		public static bool Raycast (Vector3 origin, Vector3 direction, float maxDistance) { return Raycast (origin, direction, out RaycastHit hit, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit) { return Raycast (origin, direction, out hit, float.PositiveInfinity, DefaultRaycastLayers); }
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) { return Raycast (origin, direction, out hit, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit ();
			Vector3 dir = direction.normalized;
			bool found = false;
			foreach (Collider c in Colliders (layerMask)) {
				if (c.Intersect (origin, dir, out float d, out Vector3 n) && d <= maxDistance && (!found || d < hit.distance)) {
					hit = new RaycastHit { collider = c, distance = d, normal = n, point = origin + dir * d };
					found = true;
				}
			}
			return found;
		}
		public static bool Linecast (Vector3 start, Vector3 end) { return Linecast (start, end, out RaycastHit hit, DefaultRaycastLayers); }
		public static bool Linecast (Vector3 start, Vector3 end, out RaycastHit hit) { return Linecast (start, end, out hit, DefaultRaycastLayers); }
		public static bool Linecast (Vector3 start, Vector3 end, out RaycastHit hit, int layerMask) { return Raycast (start, end - start, out hit, (end - start).magnitude, layerMask); }

		public static Collider[] OverlapSphere (Vector3 position, float radius) { return OverlapSphere (position, radius, AllLayers); }
		public static Collider[] OverlapSphere (Vector3 position, float radius, int layerMask)
		{
			return Colliders (layerMask).Where (c => (c.ClosestPoint (position) - position).magnitude <= radius).ToArray ();
		}

		public static void IgnoreLayerCollision (int a, int b) { IgnoreLayerCollision (a, b, true); }
		public static void IgnoreLayerCollision (int a, int b, bool ignore)
		{
			int key = Math.Min (a, b) * 32 + Math.Max (a, b);
			if (ignore) ignoredLayerPairs.Add (key); else ignoredLayerPairs.Remove (key);
		}

		static bool Moves (Collider c) { return c is CharacterController || c.attachedRigidbody != null; }

		/// <summary>Trigger callbacks for overlapping pairs where one is a trigger and one can move.</summary>
		internal static void Simulate ()
		{
			// Only trigger messages are sent. Pairs of solid colliders get no OnCollision
			// callbacks, which Unity sends for them.
			List<Collider> all = Colliders (AllLayers).ToList ();
			var now = new HashSet<KeyValuePair<Collider, Collider>> ();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all[i], b = all[j];
					if (!(a.isTrigger || b.isTrigger) || !(Moves (a) || Moves (b))) continue;
					if (a.gameObject == b.gameObject) continue;
					// Colliders of one rigidbody are one body: they never touch each other.
					if (a.attachedRigidbody != null && a.attachedRigidbody == b.attachedRigidbody) continue;
					int key = Math.Min (a.gameObject.layer, b.gameObject.layer) * 32 + Math.Max (a.gameObject.layer, b.gameObject.layer);
					if (ignoredLayerPairs.Contains (key)) continue;
					// Overlap is judged by world-aligned bounding boxes, so round or turned shapes
					// can count as touching without meeting. Unity tests the shapes themselves.
					a.WorldBox (out Vector3 amin, out Vector3 amax);
					b.WorldBox (out Vector3 bmin, out Vector3 bmax);
					if (amin.x > bmax.x || bmin.x > amax.x || amin.y > bmax.y || bmin.y > amax.y || amin.z > bmax.z || bmin.z > amax.z) continue;
					now.Add (new KeyValuePair<Collider, Collider> (a, b));
				}
			foreach (var pair in now) {
				string callback = touching.Contains (pair) ? "OnTriggerStay" : "OnTriggerEnter";
				Tell (pair, callback);
			}
			foreach (var pair in touching)
				if (!now.Contains (pair) && pair.Key.Live && pair.Value.Live) Tell (pair, "OnTriggerExit");
			touching.Clear ();
			touching.UnionWith (now);
			Simulate2D ();
		}

		/// <summary>The 2D forms: boxes overlapping in the x-y plane where one of them is a trigger.</summary>
		static void Simulate2D ()
		{
			var all = new List<Collider2D> ();
			foreach (GameObject go in Simulation.Objects ())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray ())
						if (c is Collider2D col && col.Live) all.Add (col);
			var now = new HashSet<KeyValuePair<Collider2D, Collider2D>> ();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Collider2D a = all[i], b = all[j];
					// Any two live 2D colliders can trigger here, and layer settings are not
					// checked. Unity needs a Rigidbody2D on one of the pair.
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Overlap2D (a, b)) now.Add (new KeyValuePair<Collider2D, Collider2D> (a, b));
				}
			foreach (var pair in now) Tell2D (pair, touching2D.Contains (pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
			foreach (var pair in touching2D)
				if (!now.Contains (pair) && pair.Key.Live && pair.Value.Live) Tell2D (pair, "OnTriggerExit2D");
			touching2D.Clear ();
			touching2D.UnionWith (now);
		}

		static bool Overlap2D (Collider2D a, Collider2D b)
		{
			a.Box (out Vector3 ca, out Vector3 ax, out Vector3 ay);
			b.Box (out Vector3 cb, out Vector3 bx, out Vector3 by);
			foreach (Vector3 axis in new[] { ax, ay, bx, by }) {
				float len = (float)Math.Sqrt (axis.x * axis.x + axis.y * axis.y);
				if (len < 1e-6f) continue;
				float nx = axis.x / len, ny = axis.y / len;
				float reach = 0;
				foreach (Vector3 h in new[] { ax, ay, bx, by }) reach += Math.Abs (h.x * nx + h.y * ny);
				if (Math.Abs ((cb.x - ca.x) * nx + (cb.y - ca.y) * ny) > reach) return false;
			}
			return true;
		}

		static void Tell2D (KeyValuePair<Collider2D, Collider2D> pair, string callback)
		{
			if (pair.Key.Live) Messages.Deliver (pair.Key.gameObject, callback, pair.Value, true);
			if (pair.Value.Live) Messages.Deliver (pair.Value.gameObject, callback, pair.Key, true);
		}

		static void Tell (KeyValuePair<Collider, Collider> pair, string callback)
		{
			if (pair.Key.Live) Messages.Deliver (pair.Key.gameObject, callback, pair.Value, true);
			if (pair.Value.Live) Messages.Deliver (pair.Value.gameObject, callback, pair.Key, true);
		}
	}

	internal static class Shapes
	{
		internal static bool RaySphere (Vector3 o, Vector3 d, Vector3 c, float r, out float distance, out Vector3 normal)
		{
			Vector3 m = o - c;
			float b = Vector3.Dot (m, d), cc = Vector3.Dot (m, m) - r * r;
			distance = 0; normal = Vector3.zero;
			if (cc <= 0 || b > 0) return false;
			float disc = b * b - cc;
			if (disc < 0) return false;
			distance = -b - (float)Math.Sqrt (disc);
			normal = (o + d * distance - c).normalized;
			return true;
		}
		internal static Vector3 OnSphere (Vector3 p, Vector3 c, float r)
		{
			Vector3 away = p - c;
			return away.magnitude <= r ? p : c + away.normalized * r;
		}
		internal static Vector3 OnSegment (Vector3 p, Vector3 a, Vector3 b)
		{
			Vector3 ab = b - a;
			float len = Vector3.Dot (ab, ab);
			float t = len < 1e-9f ? 0 : Mathf.Clamp01 (Vector3.Dot (p - a, ab) / len);
			return a + ab * t;
		}
		internal static void Capsule (Transform t, Vector3 center, float radius, float height, int direction, out Vector3 a, out Vector3 b, out float r)
		{
			Vector3 s = t.lossyScale;
			float along = direction == 0 ? Math.Abs (s.x) : direction == 1 ? Math.Abs (s.y) : Math.Abs (s.z);
			float across = direction == 0 ? Math.Max (Math.Abs (s.y), Math.Abs (s.z)) : direction == 1 ? Math.Max (Math.Abs (s.x), Math.Abs (s.z)) : Math.Max (Math.Abs (s.x), Math.Abs (s.y));
			r = radius * across;
			float half = Math.Max (0, height * along / 2 - r);
			Vector3 axis = t.rotation * (direction == 0 ? Vector3.right : direction == 1 ? Vector3.up : Vector3.forward);
			Vector3 c = t.TransformPoint (center);
			a = c - axis * half; b = c + axis * half;
		}
		/// <summary>Ray against a capsule: the nearest of its two end spheres and its side.</summary>
		internal static bool RayCapsule (Vector3 o, Vector3 d, Vector3 a, Vector3 b, float r, out float distance, out Vector3 normal)
		{
			bool found = false;
			distance = float.MaxValue; normal = Vector3.zero;
			if ((OnSegment (o, a, b) - o).magnitude <= r) return false;
			foreach (Vector3 end in new[] { a, b })
				if (RaySphere (o, d, end, r, out float t, out Vector3 n) && t < distance) { distance = t; normal = n; found = true; }
			Vector3 axis = b - a;
			float len = axis.magnitude;
			if (len > 1e-6f) {
				Vector3 u = axis / len;
				Vector3 m = o - a;
				Vector3 dp = d - u * Vector3.Dot (d, u), mp = m - u * Vector3.Dot (m, u);
				float qa = Vector3.Dot (dp, dp), qb = 2 * Vector3.Dot (dp, mp), qc = Vector3.Dot (mp, mp) - r * r;
				float disc = qb * qb - 4 * qa * qc;
				if (qa > 1e-9f && disc >= 0) {
					float t = (-qb - (float)Math.Sqrt (disc)) / (2 * qa);
					if (t >= 0) {
						Vector3 p = o + d * t;
						float s = Vector3.Dot (p - a, u);
						if (s >= 0 && s <= len && t < distance) { distance = t; normal = (p - (a + u * s)).normalized; found = true; }
					}
				}
			}
			return found;
		}
	}


	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		/// <summary>
		/// This is always the screen's ratio and is read-only. Unity's aspect can be set.
		/// </summary>
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main {
			get {
				foreach (GameObject go in GameObject.FindGameObjectsWithTag ("MainCamera")) {
					var cam = go.GetComponent<Camera> ();
					if (cam != null && cam.enabled) return cam;
				}
				return null;
			}
		}
		public static Camera[] allCameras { get { return FindObjectsOfType<Camera> ().Where (c => c.enabled).ToArray (); } }

		float TanHalf { get { return (float)Math.Tan (fieldOfView * Math.PI / 360.0); } }

		/// <summary>Camera-space point for a viewport point (0..1) at distance z.</summary>
		Vector3 ViewToLocal (float vx, float vy, float z)
		{
			float nx = vx * 2 - 1, ny = vy * 2 - 1;
			if (orthographic) return new Vector3 (nx * orthographicSize * aspect, ny * orthographicSize, z);
			return new Vector3 (nx * TanHalf * aspect * z, ny * TanHalf * z, z);
		}
		Vector3 LocalToView (Vector3 local)
		{
			float nx, ny;
			if (orthographic) { nx = local.x / (orthographicSize * aspect); ny = local.y / orthographicSize; }
			else { nx = local.x / (local.z * TanHalf * aspect); ny = local.y / (local.z * TanHalf); }
			return new Vector3 ((nx + 1) / 2, (ny + 1) / 2, local.z);
		}

		public Ray ViewportPointToRay (Vector3 v)
		{
			Vector3 near = transform.position + transform.rotation * ViewToLocal (v.x, v.y, nearClipPlane);
			Vector3 dir = orthographic ? transform.forward : (near - transform.position).normalized;
			return new Ray (near, dir);
		}
		public Ray ScreenPointToRay (Vector3 p) { return ViewportPointToRay (ScreenToViewportPoint (p)); }
		public Vector3 ViewportToWorldPoint (Vector3 v) { return transform.position + transform.rotation * ViewToLocal (v.x, v.y, v.z); }
		public Vector3 ScreenToWorldPoint (Vector3 p) { return ViewportToWorldPoint (ScreenToViewportPoint (p)); }
		public Vector3 WorldToViewportPoint (Vector3 w) { return LocalToView (Quaternion.Inverse (transform.rotation) * (w - transform.position)); }
		public Vector3 WorldToScreenPoint (Vector3 w) { return ViewportToScreenPoint (WorldToViewportPoint (w)); }
		/// <summary>
		/// The whole screen is the viewport. Unity maps through the camera's own pixel rectangle,
		/// which this camera lacks.
		/// </summary>
		public Vector3 ScreenToViewportPoint (Vector3 p) { return new Vector3 (p.x / Screen.width, p.y / Screen.height, p.z); }
		public Vector3 ViewportToScreenPoint (Vector3 v) { return new Vector3 (v.x * Screen.width, v.y * Screen.height, v.z); }
	}
}

namespace UnityEngine.AI
{
	/// <summary>Walks straight to its destination at its speed (there is no navigation mesh).</summary>
	public class NavMeshAgent : Behaviour, IFrameUpdate
	{
		Vector3 target;
		bool hasPath;
		public float speed { get; set; } = 3.5f;
		public float stoppingDistance { get; set; }
		public bool isStopped { get; set; }
		public bool updateRotation { get; set; } = true;
		public Vector3 velocity { get; private set; }
		public Vector3 destination { get { return target; } set { SetDestination (value); } }
		public bool SetDestination (Vector3 point) { target = point; hasPath = true; return true; }
		public void Stop () { isStopped = true; }
		public void Resume () { isStopped = false; }

		void IFrameUpdate.FrameUpdate ()
		{
			velocity = Vector3.zero;
			if (!hasPath || isStopped) return;
			Vector3 to = target - transform.position;
			float left = to.magnitude - stoppingDistance;
			if (left <= 0) return;
			float step = Math.Min (speed * Time.deltaTime, left);
			Vector3 dir = to.normalized;
			transform.position += dir * step;
			if (Time.deltaTime > 0) velocity = dir * (step / Time.deltaTime);
			Vector3 flat = new Vector3 (dir.x, 0, dir.z);
			// The agent faces its direction at once and moves at full speed from the start.
			// Unity's agent turns by its angular speed and accelerates.
			if (updateRotation && flat.sqrMagnitude > 1e-6f) transform.rotation = Quaternion.LookRotation (flat);
		}
	}
}
