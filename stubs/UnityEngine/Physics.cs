// Stand-in for the Unity engine, written from this project's scripts; it is not Unity.
// Plain physics: bodies move by their velocity, every collider is the box of its transform's
// position and localScale (rotation is not applied), and overlapping boxes call the scripts'
// trigger and collision messages. A falling body that comes to lie over a solid stops on top of it
// and takes that solid's Rigidbody velocity (none: it stays put); a solid that moves into a falling
// body carries it along. No friction, bounce or rotation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Impulse }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool useGravity = true;
		public float mass = 1;

		public void AddForce(Vector3 force, ForceMode mode) => velocity = velocity + force / mass;
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class Collision
	{
		public Collider collider;
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static HashSet<(Collider, Collider, bool)> touching = new HashSet<(Collider, Collider, bool)>();

		// Every collider that the ray crosses, with the point where it enters the box.
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance)
		{
			var hits = new List<RaycastHit>();
			foreach (var c in Object.FindObjectsOfType<Collider>())
			{
				float near = 0, far = maxDistance;
				Vector3 p = c.transform.position, h = c.transform.localScale / 2, o = ray.origin, d = ray.direction;
				if (slab(o.x, d.x, p.x - h.x, p.x + h.x, ref near, ref far) && slab(o.y, d.y, p.y - h.y, p.y + h.y, ref near, ref far)
					&& slab(o.z, d.z, p.z - h.z, p.z + h.z, ref near, ref far))
					hits.Add(new RaycastHit { collider = c, point = o + d * near });
			}
			return hits.ToArray();
		}

		static bool slab(float o, float d, float lo, float hi, ref float near, ref float far)
		{
			if (d == 0) return o > lo && o < hi;
			float a = (lo - o) / d, b = (hi - o) / d;
			near = Math.Max(near, Math.Min(a, b));
			far = Math.Min(far, Math.Max(a, b));
			return near <= far;
		}

		internal static void step()
		{
			foreach (var rb in Object.FindObjectsOfType<Rigidbody>())
			{
				if (rb.useGravity) rb.velocity = rb.velocity + gravity * Time.deltaTime;
				rb.transform.position = rb.transform.position + rb.velocity * Time.deltaTime;
			}
			var cols = Object.FindObjectsOfType<Collider>();
			Array.Sort(cols, (a, b) => low(a).CompareTo(low(b)));
			var now = new HashSet<(Collider, Collider, bool)>();
			var solid = new List<(Collider, Collider)>();
			for (int i = 0; i < cols.Length; i++)
				for (int j = i + 1; j < cols.Length && low(cols[j]) < high(cols[i]); j++)
				{
					Collider a = cols[i], b = cols[j];
					if (!overlap(a, b) || (body(a) == null && body(b) == null)) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					now.Add((a, b, trigger));
					if (!trigger) solid.Add((a, b));
				}
			foreach (var (a, b) in solid) { land(a, b); land(b, a); }
			foreach (var (a, b) in solid) { push(a, b); push(b, a); }
			var before = touching;
			touching = now;
			foreach (var k in now)
			{
				if (!before.Contains(k)) send(k, k.Item3 ? "OnTriggerEnter" : "OnCollisionEnter");
				if (k.Item3) send(k, "OnTriggerStay");
			}
			foreach (var k in before)
				if (!now.Contains(k) && k.Item1 != null && k.Item2 != null) send(k, k.Item3 ? "OnTriggerExit" : "OnCollisionExit");
		}

		static float low(Collider c) => c.transform.position.x - c.transform.localScale.x / 2;
		static float high(Collider c) => c.transform.position.x + c.transform.localScale.x / 2;

		static bool overlap(Collider a, Collider b)
		{
			Vector3 d = a.transform.position - b.transform.position, s = (a.transform.localScale + b.transform.localScale) / 2;
			return Mathf.Abs(d.x) < s.x && Mathf.Abs(d.y) < s.y && Mathf.Abs(d.z) < s.z;
		}

		static Rigidbody body(Collider c) => c.GetComponent<Rigidbody>();
		static Vector3 speed(Collider c) => body(c) == null ? Vector3.zero : body(c).velocity;
		static Rigidbody falling(Collider c) => body(c) != null && body(c).useGravity ? body(c) : null;

		// A falling body whose centre lies over the solid stops on its top and moves with it.
		static void land(Collider b, Collider s)
		{
			Rigidbody rb = falling(b);
			if (rb == null) return;
			Vector3 p = b.transform.position, q = s.transform.position, h = s.transform.localScale / 2, v = speed(s);
			if (p.y <= q.y || Mathf.Abs(p.x - q.x) > h.x || Mathf.Abs(p.z - q.z) > h.z || rb.velocity.y > v.y) return;
			float top = q.y + h.y + b.transform.localScale.y / 2;
			if (top < p.y - 0.01f) return;
			p.y = top;
			b.transform.position = p;
			rb.velocity = v;
		}

		// A solid moving into a falling body carries it along.
		static void push(Collider b, Collider s)
		{
			Rigidbody rb = falling(b);
			Vector3 v = speed(s);
			if (rb == null || Vector3.Dot(v, b.transform.position - s.transform.position) <= 0) return;
			rb.velocity.x = v.x;
			rb.velocity.z = v.z;
		}

		static void send((Collider, Collider, bool) k, string message)
		{
			var (a, b, trigger) = k;
			Engine.message(a.gameObject, message, trigger ? (object)b : new Collision { collider = b });
			Engine.message(b.gameObject, message, trigger ? (object)a : new Collision { collider = a });
		}
	}
}
