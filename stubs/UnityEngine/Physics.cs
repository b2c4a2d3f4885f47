// Stand-in for the engine's physics, with axis-aligned boxes (rotation ignored): colliders,
// CharacterController.Move, rigidbodies, collision and trigger messages, and raycasts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Collider : Component
	{
		/// <summary>
		/// Every collider here is a box given by size and center around the world position,
		/// ignoring rotation and scale. In Unity the base Collider has no size or center; those
		/// belong to BoxCollider.
		/// </summary>
		public Vector3 size = Vector3.one;
		public Vector3 center;
		public bool isTrigger;
		public bool enabled = true;

		internal Vector3 Min => transform.position + center - size * 0.5f;
		internal Vector3 Max => transform.position + center + size * 0.5f;

		public Vector3 ClosestPointOnBounds(Vector3 position)
		{
			Vector3 min = Min, max = Max;
			return new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
		}

		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (var t = transform; t; t = t.parent)
					if (t.gameObject.rigidbody) return t.gameObject.rigidbody;
				return null;
			}
		}

		// The Rigidbody or CharacterController that moves this collider, if any.
		internal bool HasBody
		{
			get
			{
				for (var t = transform; t; t = t.parent)
					if (t.gameObject.rigidbody || t.gameObject.GetComponent<CharacterController>()) return true;
				return false;
			}
		}

		internal bool TakesPart => Alive && enabled && gameObject.Live && (!attachedRigidbody || attachedRigidbody.detectCollisions);
	}

	public struct ControllerColliderHit
	{
		public GameObject gameObject { get; internal set; }
		public Collider collider { get; internal set; }
		public Vector3 normal { get; internal set; }
	}

	public class CharacterController : Collider
	{
		public bool isGrounded { get; private set; }
		public Vector3 velocity { get; private set; }

		/// <summary>
		/// Returns nothing here, unlike Unity, whose Move returns CollisionFlags.
		/// </summary>
		public void Move(Vector3 motion)
		{
			var start = transform.position;
			var hits = Physics.Sweep(this, motion);
			isGrounded = hits.Any(h => h.axis == 1 && motion.y < 0);
			velocity = (transform.position - start) / Time.deltaTime;
			foreach (var (axis, hit) in hits)
			{
				var normal = Vector3.zero;
				normal[axis] = motion[axis] > 0 ? -1 : 1;
				gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { gameObject = hit.gameObject, collider = hit, normal = normal },
					SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		public bool useGravity = true;
		public bool detectCollisions = true;

		public void AddRelativeTorque(Vector3 torque, ForceMode mode)
		{
			// Only VelocityChange has an effect in this stub; Unity applies all four force modes.
			if (mode == ForceMode.VelocityChange) angularVelocity += transform.rotation * torque;
		}
	}

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
		public Collider collider { get; internal set; }
		public Rigidbody rigidbody { get; internal set; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
	}

	public static class Physics
	{
		const float Eps = 1e-4f;
		static HashSet<(Collider, Collider)> triggerPairs = new HashSet<(Collider, Collider)>();
		static HashSet<(Collider, Collider)> contactPairs = new HashSet<(Collider, Collider)>();

		internal static void Reset() { triggerPairs.Clear(); contactPairs.Clear(); }

		static List<Collider> Colliders() =>
			Engine.Scene().SelectMany(go => go.components.OfType<Collider>()).Where(c => c.TakesPart).ToList();

		static bool Overlap(Vector3 aMin, Vector3 aMax, Vector3 bMin, Vector3 bMax, int skipAxis = -1)
		{
			for (var i = 0; i < 3; i++)
				if (i != skipAxis && (aMin[i] >= bMax[i] - Eps || aMax[i] <= bMin[i] + Eps)) return false;
			return true;
		}

		// The solid colliders that can stop a mover: not in its own tree, and not already overlapping it.
		internal static List<Collider> Obstacles(Collider mover) =>
			Colliders().Where(c => !c.isTrigger && c.gameObject.Root != mover.gameObject.Root
				&& !Overlap(mover.Min, mover.Max, c.Min, c.Max)).ToList();

		// Moves the mover's object by motion, one axis at a time (up or down first), each stopping at the
		// first obstacle; returns each axis that met one, with what it met.
		internal static List<(int axis, Collider hit)> Sweep(Collider mover, Vector3 motion)
		{
			var others = Obstacles(mover);
			var hits = new List<(int, Collider)>();
			foreach (var axis in new[] { 1, 0, 2 })
			{
				if (motion[axis] == 0) continue;
				var d = Clip(mover.Min, mover.Max, axis, motion[axis], others, out var hit);
				var p = mover.transform.position;
				p[axis] += d;
				mover.transform.position = p;
				if (hit != null) hits.Add((axis, hit));
			}
			return hits;
		}

		// How far a box may move along one axis before it meets one of the colliders.
		static float Clip(Vector3 min, Vector3 max, int axis, float d, List<Collider> others, out Collider hit)
		{
			hit = null;
			foreach (var c in others)
			{
				if (!Overlap(min, max, c.Min, c.Max, axis)) continue;
				var gap = d > 0 ? c.Min[axis] - max[axis] : c.Max[axis] - min[axis];
				if (d > 0 && gap > -Eps && gap < d) { d = Math.Max(gap, 0); hit = c; }
				if (d < 0 && gap < Eps && gap > d) { d = Math.Min(gap, 0); hit = c; }
			}
			return d;
		}

		internal static void Step()
		{
			var contacts = new HashSet<(Collider, Collider)>();
			foreach (var body in Engine.Scene().Where(go => go.activeSelf).Select(go => go.rigidbody).Where(b => b && !b.isKinematic).ToList())
				MoveBody(body, contacts);
			foreach (var (a, b) in contacts.Where(p => !contactPairs.Contains(p)))
			{
				// Only OnCollisionEnter is sent for contacts here, and only Enter and Exit for
				// triggers. Unity also sends OnCollisionStay, OnCollisionExit and OnTriggerStay.
				Collide(a, b);
				Collide(b, a);
			}
			contactPairs = contacts;

			var cols = Colliders();
			var pairs = new HashSet<(Collider, Collider)>();
			for (var i = 0; i < cols.Count; i++)
				for (var j = i + 1; j < cols.Count; j++)
				{
					Collider a = cols[i], b = cols[j];
					if ((a.isTrigger || b.isTrigger) && a.gameObject.Root != b.gameObject.Root
						&& (a.HasBody || b.HasBody) && Overlap(a.Min, a.Max, b.Min, b.Max))
						pairs.Add(a.id < b.id ? (a, b) : (b, a));
				}
			var before = triggerPairs;
			triggerPairs = pairs;
			foreach (var (a, b) in before.Where(p => !pairs.Contains(p) && p.Item1.TakesPart && p.Item2.TakesPart).ToList())
			{
				a.gameObject.SendMessage("OnTriggerExit", b, SendMessageOptions.DontRequireReceiver);
				b.gameObject.SendMessage("OnTriggerExit", a, SendMessageOptions.DontRequireReceiver);
			}
			foreach (var (a, b) in pairs.Where(p => !before.Contains(p)).ToList())
			{
				a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
				b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
			}
		}

		// Gravity, turning and moving for one step; landing on a top stops the fall, any other hit
		// undoes the step's move.
		static void MoveBody(Rigidbody body, HashSet<(Collider, Collider)> contacts)
		{
			const float dt = 0.02f;
			var t = body.transform;
			if (body.useGravity) body.velocity += new Vector3(0, -9.81f * dt, 0);
			var w = body.angularVelocity;
			if (w.magnitude > 0) t.rotation = Quaternion.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w) * t.rotation;
			var motion = body.velocity * dt;
			var own = body.gameObject.components.OfType<Collider>().FirstOrDefault(c => !c.isTrigger && c.TakesPart);
			if (!own) { t.position += motion; return; }
			var start = t.position;
			var hits = Sweep(own, motion);
			foreach (var (_, hit) in hits) contacts.Add((own, hit));
			if (hits.Any(h => h.axis == 1)) body.velocity = new Vector3(body.velocity.x, 0, body.velocity.z);
			if (hits.Any(h => h.axis != 1)) t.position = start;
		}

		static void Collide(Collider self, Collider other)
		{
			if (!self || !other) return;
			self.gameObject.SendMessage("OnCollisionEnter", new Collision {
				gameObject = other.gameObject, collider = other, rigidbody = other.attachedRigidbody },
				SendMessageOptions.DontRequireReceiver);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = default;
			var dir = direction.normalized;
			var best = distance;
			Collider found = null;
			// Triggers are always skipped here, unlike Unity, where by default
			// (Physics.queriesHitTriggers) a raycast also hits triggers.
			foreach (var c in Colliders().Where(c => !c.isTrigger))
			{
				Vector3 min = c.Min, max = c.Max;
				if (Overlap(origin, origin, min, max)) continue;
				float enter = 0, exit = best;
				var misses = false;
				for (var i = 0; i < 3 && !misses; i++)
				{
					if (Math.Abs(dir[i]) < 1e-6f) { misses = origin[i] < min[i] || origin[i] > max[i]; continue; }
					float t1 = (min[i] - origin[i]) / dir[i], t2 = (max[i] - origin[i]) / dir[i];
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
					misses = enter > exit;
				}
				if (!misses && enter <= best) { best = enter; found = c; }
			}
			if (found == null) return false;
			hitInfo = new RaycastHit { collider = found, point = origin + dir * best, distance = best };
			return true;
		}
	}
}
