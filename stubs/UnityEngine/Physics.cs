// Stand-in for Unity 3.x's physics, kept plain: rigidbodies move by their velocity (no gravity),
// sphere and box colliders are axis-aligned and scaled by the object's scale, overlapping pairs get
// OnTriggerEnter or OnCollisionEnter once until they separate, and a clicked screen point picks the
// colliders under it. Not Unity's code: written from what the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;
		public bool isKinematic;
		internal bool sleeping;
		public Vector3 position { get => transform.position; set => transform.position = value; }
		/// <summary>ForceMode.Force over one fixed step of 0.02 s.</summary>
		public void AddForce(Vector3 force) { velocity += force / mass * 0.02f; sleeping = false; }
		public void Sleep() => sleeping = true;
	}

	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal Vector3 Center(Vector3 offset) => transform.position + Scaled(offset);
		internal Vector3 Scaled(Vector3 v) => new Vector3(v.x * transform.localScale.x, v.y * transform.localScale.y, v.z * transform.localScale.z);
		/// <summary>World centre and half extents.</summary>
		internal abstract (Vector3 c, Vector3 h) Box();
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal float WorldRadius => radius * Math.Max(Math.Abs(transform.localScale.x), Math.Max(Math.Abs(transform.localScale.y), Math.Abs(transform.localScale.z)));
		internal override (Vector3 c, Vector3 h) Box() => (Center(center), Vector3.one * WorldRadius);
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override (Vector3 c, Vector3 h) Box()
		{
			Vector3 s = Scaled(size);
			return (Center(center), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2f);
		}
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
		public Transform transform => collider.transform;
	}

	/// <summary>Looks along +z; screen x/y are world x/y.</summary>
	public class Camera
	{
		public static Camera main { get; } = new Camera();
		public Ray ScreenPointToRay(Vector3 position) => new Ray(new Vector3(position.x, position.y, -1000f), Vector3.forward);
		public Vector3 WorldToScreenPoint(Vector3 position) => position;
	}

	public static class Physics
	{
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static bool Live(Collider c) => c.enabled && !c.destroyed && c.gameObject.active && !c.gameObject.dying && !c.gameObject.prefab;
		static List<Collider> Colliders() => Engine.scene.Where(g => g.active && !g.dying).SelectMany(g => g.components.OfType<Collider>()).Where(Live).ToList();

		/// <summary>Every active object whose enabled collider holds the ray's x/y.</summary>
		public static RaycastHit[] RaycastAll(Ray ray, float distance) => Colliders()
			.Where(c => Contains(c, ray.origin.x, ray.origin.y))
			.Select(c => new RaycastHit { collider = c }).ToArray();

		static bool Contains(Collider c, float x, float y)
		{
			var (center, h) = c.Box();
			if (c is SphereCollider s) return (x - center.x) * (x - center.x) + (y - center.y) * (y - center.y) <= s.WorldRadius * s.WorldRadius;
			return Math.Abs(x - center.x) <= h.x && Math.Abs(y - center.y) <= h.y;
		}

		/// <summary>Moves awake bodies in steps short enough that a fast disk cannot pass through an enemy, and reports new contacts.</summary>
		internal static void Simulate(float dt)
		{
			List<Rigidbody> bodies = Engine.scene.Where(g => g.active && !g.dying).SelectMany(g => g.components.OfType<Rigidbody>())
				.Where(b => !b.isKinematic && !b.sleeping && b.transform.parent == null).ToList();
			float fastest = bodies.Select(b => b.velocity.magnitude * dt).DefaultIfEmpty(0f).Max();
			int steps = Math.Clamp((int)Math.Ceiling(fastest), 1, 50);
			for (int i = 0; i < steps; i++)
			{
				foreach (Rigidbody b in bodies) b.transform.position += b.velocity * (dt / steps);
				Contacts();
			}
		}

		static void Contacts()
		{
			List<Collider> all = Colliders();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (a.gameObject == b.gameObject || (a.rigidbody == null && b.rigidbody == null) || !Overlap(a, b)) continue;
					now.Add((a, b));
					if (touching.Contains((a, b)) || !Live(a) || !Live(b)) continue;
					if (a.isTrigger || b.isTrigger)
					{
						Engine.SendAll(a.gameObject, "OnTriggerEnter", b);
						Engine.SendAll(b.gameObject, "OnTriggerEnter", a);
					}
					else
					{
						Bounce(a, b);
						Engine.SendAll(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
						Engine.SendAll(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
					}
				}
			touching.RemoveWhere(p => !now.Contains(p));
			touching.UnionWith(now);
		}

		static bool Overlap(Collider a, Collider b)
		{
			if (a is SphereCollider sa && b is SphereCollider sb)
				return (sa.Box().c - sb.Box().c).magnitude < sa.WorldRadius + sb.WorldRadius;
			if (a is BoxCollider && b is SphereCollider) return Overlap(b, a);
			var (ca, ha) = a.Box();
			var (cb, hb) = b.Box();
			if (a is SphereCollider s)
			{
				var closest = new Vector3(Math.Clamp(ca.x, cb.x - hb.x, cb.x + hb.x), Math.Clamp(ca.y, cb.y - hb.y, cb.y + hb.y), Math.Clamp(ca.z, cb.z - hb.z, cb.z + hb.z));
				return (closest - ca).magnitude < s.WorldRadius;
			}
			return Math.Abs(ca.x - cb.x) < ha.x + hb.x && Math.Abs(ca.y - cb.y) < ha.y + hb.y && Math.Abs(ca.z - cb.z) < ha.z + hb.z;
		}

		/// <summary>Each moving body is pushed out and its velocity reflected on the axis (x or y, the play field) of least overlap.</summary>
		static void Bounce(Collider a, Collider b)
		{
			var (ca, ha) = a.Box();
			var (cb, hb) = b.Box();
			float ox = ha.x + hb.x - Math.Abs(ca.x - cb.x), oy = ha.y + hb.y - Math.Abs(ca.y - cb.y);
			bool onX = ox < oy;
			foreach (var (body, side) in new[] { (a.rigidbody, Math.Sign(onX ? ca.x - cb.x : ca.y - cb.y)), (b.rigidbody, -Math.Sign(onX ? ca.x - cb.x : ca.y - cb.y)) })
			{
				if (body == null || body.isKinematic || body.sleeping || body.transform.parent != null) continue;
				Vector3 v = body.velocity;
				if (onX) { body.velocity = new Vector3(-v.x, v.y, v.z); body.transform.position += new Vector3(side * ox, 0f, 0f); }
				else { body.velocity = new Vector3(v.x, -v.y, v.z); body.transform.position += new Vector3(0f, side * oy, 0f); }
			}
		}
	}
}
