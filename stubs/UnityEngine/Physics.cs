// Stand-in for UnityEngine (Unity 4 engine API): plain 3D raycast and 2D physics state (velocity moves the body; no collisions). Not the engine.
namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin;

		public Ray(Vector3 origin) { this.origin = origin; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
	}

	public class Physics
	{
		// Hits the first enabled collider on an active object whose x,y extent holds the ray's origin.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				if (!c.enabled) continue;
				Bounds b = c.bounds;
				Vector3 lo = b.min, hi = b.max;
				if (ray.origin.x < lo.x || ray.origin.x > hi.x || ray.origin.y < lo.y || ray.origin.y > hi.y) continue;
				hitInfo.collider = c;
				return true;
			}
			return false;
		}
	}

	internal static class Shape
	{
		// A box of the given local size around a local centre, placed at the transform.
		public static Bounds Box(Transform t, Vector3 center, Vector3 size)
		{
			Vector3 s = t.lossyScale, p = t.position;
			s = new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z));
			return new Bounds(new Vector3(p.x + center.x * s.x, p.y + center.y * s.y, p.z + center.z * s.z),
				new Vector3(size.x * s.x, size.y * s.y, size.z * s.z));
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; } = true;
		public Vector3 center;
		public Vector3 size = new Vector3(1f, 1f, 1f);

		public Bounds bounds { get { return Shape.Box(transform, center, size); } }
	}

	public sealed class BoxCollider : Collider { }

	public class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }
	}

	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);
	}

	public sealed class CircleCollider2D : Collider2D { }

	public class Collision2D
	{
		public Collider2D collider { get; }
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
	}

	public sealed class Rigidbody2D : Component
	{
		public Vector2 velocity { get; set; }
		public bool isKinematic { get; set; }

		Vector2 _force;

		public void AddForce(Vector2 force) { _force = new Vector2(_force.x + force.x, _force.y + force.y); }

		// Called by the runtime each fixed step: pending force changes the velocity, the velocity moves the body.
		void FixedUpdate()
		{
			float dt = Time.fixedDeltaTime;
			Vector2 f = _force;
			_force = Vector2.zero;
			if (isKinematic) return;
			Vector2 v = new Vector2(velocity.x + f.x * dt, velocity.y + f.y * dt);   // mass 1
			velocity = v;
			Vector3 p = transform.position;
			transform.position = new Vector3(p.x + v.x * dt, p.y + v.y * dt, p.z);
		}
	}
}
