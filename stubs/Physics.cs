// Stand-in for the Unity engine's physics (Rigidbody, Collider, BoxCollider, Collision,
// Physics.Raycast). Not Unity itself: bodies move by their velocity, colliders are axis-aligned
// boxes, overlaps send the trigger and collision messages; gravity and contact response are not
// simulated.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

[Flags]
public enum RigidbodyConstraints {
	None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
	FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
	FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
}

public class Rigidbody : Component {
	public Vector3 velocity;
	public float mass = 1, drag, angularDrag = 0.05f;
	public bool isKinematic, useGravity = true;
	public RigidbodyConstraints constraints;
	[NonSerialized] internal Vector3 lastPosition, motion;
	[NonSerialized] bool stepped;

	public Vector3 position { get => transform.position; set => transform.position = value; }
	public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
	public void MovePosition(Vector3 p) => position = p;
	public void MoveRotation(Quaternion r) => rotation = r;
	public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
	public void AddForce(Vector3 force, ForceMode mode) {
		if (mode == ForceMode.Force || mode == ForceMode.Impulse) force = force / mass;
		if (mode == ForceMode.Force || mode == ForceMode.Acceleration) force = force * Time.deltaTime;
		velocity = velocity + force;
	}

	internal void Step(float dt) {
		if (!stepped) lastPosition = position;
		stepped = true;
		if (!isKinematic) {
			velocity = velocity * Mathf.Clamp01(1 - drag * dt);
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0;
			position = position + velocity * dt;
		}
		// How far the body went since the last step, whoever moved it: contacts read it.
		motion = (position - lastPosition) / dt;
		lastPosition = position;
	}
}

public class Collider : Behaviour {
	public bool isTrigger;
	public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
	/// <summary>The body on this object or the nearest one above it.</summary>
	public Rigidbody attachedRigidbody {
		get {
			for (Transform t = transform; t != null; t = t.parent)
				if (t.GetComponent<Rigidbody>() is Rigidbody body) return body;
			return null;
		}
	}
}

public class BoxCollider : Collider {
	public Vector3 center, size = Vector3.one;
	public override Bounds bounds => Bounds.InWorld(transform, center, size);
}

public struct ContactPoint {
	public Vector3 point;
}

public class Collision {
	public Collider collider;
	public Vector3 relativeVelocity;
	public ContactPoint[] contacts;
	public Transform transform => collider.transform;
	public GameObject gameObject => collider.gameObject;
}

public static class Physics {
	class Contact { public Collider a, b; public bool trigger, seen; }
	static readonly Dictionary<(int, int), Contact> contacts = new Dictionary<(int, int), Contact>();

	internal static void Clear() => contacts.Clear();
	static IEnumerable<Collider> colliders => Engine.Live<Collider>().Where(c => c.enabled);

	/// <summary>Meets the collider boxes that the ray starts outside of.</summary>
	public static bool Raycast(Vector3 origin, Vector3 direction, float distance) {
		Vector3 d = direction.normalized;
		foreach (var c in colliders) {
			Bounds b = c.bounds;
			if (b.Contains(origin)) continue;
			float near = 0, far = distance;
			if (Slab(origin.x, d.x, b.min.x, b.max.x, ref near, ref far) && Slab(origin.y, d.y, b.min.y, b.max.y, ref near, ref far)
				&& Slab(origin.z, d.z, b.min.z, b.max.z, ref near, ref far)) return true;
		}
		return false;
	}
	static bool Slab(float o, float d, float min, float max, ref float near, ref float far) {
		if (MathF.Abs(d) < 1e-6f) return o >= min && o <= max;
		float t1 = (min - o) / d, t2 = (max - o) / d;
		near = Math.Max(near, Math.Min(t1, t2));
		far = Math.Min(far, Math.Max(t1, t2));
		return near <= far;
	}

	/// <summary>Moves the bodies, then sends Enter, Stay and Exit for the boxes of a body that overlap.</summary>
	internal static void Step(float dt) {
		foreach (var body in Engine.Live<Rigidbody>().ToList()) body.Step(dt);
		var boxes = colliders.Select(c => (c, body: c.attachedRigidbody, box: c.bounds)).ToList();
		foreach (var contact in contacts.Values) contact.seen = false;
		var events = new List<(Contact, string)>();
		foreach (var a in boxes.Where(a => a.body != null))
			foreach (var b in boxes) {
				if (b.body == a.body || b.body != null && b.c.id < a.c.id || !Overlap(a.box, b.box)) continue;
				var key = (Math.Min(a.c.id, b.c.id), Math.Max(a.c.id, b.c.id));
				// A kinematic body overlapping a box that has no body still gets OnCollisionEnter
				// and Stay here, unlike Unity, where a kinematic body against a static collider
				// raises trigger messages only, never collision ones.
				bool trigger = a.c.isTrigger || b.c.isTrigger;
				if (contacts.TryGetValue(key, out var known)) {
					known.seen = true;
					// A trigger pair that stays overlapped sends nothing more here, unlike Unity,
					// which sends OnTriggerStay on each physics step.
					if (!trigger) events.Add((known, "OnCollisionStay"));
				} else {
					var contact = contacts[key] = new Contact { a = a.c, b = b.c, trigger = trigger, seen = true };
					events.Add((contact, trigger ? "OnTriggerEnter" : "OnCollisionEnter"));
				}
			}
		foreach (var gone in contacts.Where(p => !p.Value.seen).ToList()) {
			contacts.Remove(gone.Key);
			// Trigger pairs that part are dropped without a message here, unlike Unity, which
			// sends OnTriggerExit to both sides.
			if (!gone.Value.trigger && gone.Value.a.gameObject.Live && gone.Value.b.gameObject.Live) events.Add((gone.Value, "OnCollisionExit"));
		}
		foreach (var (contact, message) in events) {
			Send(contact.a, contact.b, message, contact.trigger);
			Send(contact.b, contact.a, message, contact.trigger);
		}
	}
	static bool Overlap(Bounds a, Bounds b) =>
		a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y && a.min.z <= b.max.z && b.min.z <= a.max.z;

	/// <summary>To the collider's object, and to its body's object when that is another one.</summary>
	static void Send(Collider self, Collider other, string message, bool trigger) {
		if (!self.gameObject.Live) return;
		Rigidbody mine = self.attachedRigidbody, theirs = other.attachedRigidbody;
		object argument = other;
		if (!trigger) {
			Bounds a = self.bounds, b = other.bounds;
			Vector3 low = new Vector3(Math.Max(a.min.x, b.min.x), Math.Max(a.min.y, b.min.y), Math.Max(a.min.z, b.min.z));
			Vector3 high = new Vector3(Math.Min(a.max.x, b.max.x), Math.Min(a.max.y, b.max.y), Math.Min(a.max.z, b.max.z));
			// A single contact point at the middle of the two boxes' overlap, unlike Unity, which
			// reports points on the colliders' touching surfaces.
			argument = new Collision {
				collider = other,
				relativeVelocity = (theirs != null ? theirs.motion : Vector3.zero) - (mine != null ? mine.motion : Vector3.zero),
				contacts = new[] { new ContactPoint { point = (low + high) / 2 } }
			};
		}
		Engine.SendMessage(self.gameObject, message, argument);
		if (mine != null && mine.gameObject != self.gameObject) Engine.SendMessage(mine.gameObject, message, argument);
	}
}
}
