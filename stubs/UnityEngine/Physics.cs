// Stand-in for Unity's 2D physics, plainly: bodies integrate velocity and gravity each fixed step;
// contacts are not detected, the host sends them.
using System;

namespace UnityEngine
{
	public enum ForceMode2D { Force, Impulse }

	[Flags]
	public enum RigidbodyConstraints2D
	{
		None = 0,
		FreezePositionX = 1,
		FreezePositionY = 2,
		FreezePosition = 3,
	}

	public class Rigidbody2D : Component
	{
		/// <summary>
		/// The value is fixed, while Unity's Physics2D.gravity has this default but can be changed.
		/// </summary>
		static readonly Vector2 Gravity = new Vector2(0, -9.81f);
		Vector2 _Force;

		public Vector2 velocity;
		public float mass = 1.0f;
		public float gravityScale = 1.0f;
		public bool isKinematic;
		public RigidbodyConstraints2D constraints;

		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			if (mode == ForceMode2D.Impulse) velocity += force / mass;
			else _Force += force;
		}

		internal void Simulate(float dt)
		{
			Vector2 force = _Force;
			_Force = Vector2.zero;
			if (isKinematic) return;
			velocity += (Gravity * gravityScale + force / mass) * dt;
			if ((constraints & RigidbodyConstraints2D.FreezePositionX) != 0) velocity.x = 0;
			if ((constraints & RigidbodyConstraints2D.FreezePositionY) != 0) velocity.y = 0;
			transform.position += (Vector3)(velocity * dt);
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	public struct ContactPoint2D
	{
		public Vector2 normal { get; private set; }
		public ContactPoint2D(Vector2 normal) { this.normal = normal; }
	}

	// What the host hands to OnCollisionStay2D/Exit2D: the other collider and the contacts.
	public class Collision2D
	{
		public Collider2D collider { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public ContactPoint2D[] contacts { get; private set; }

		public Collision2D(Collider2D collider, params ContactPoint2D[] contacts)
		{
			this.collider = collider;
			this.contacts = contacts;
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		// The enabled circle collider nearest to start, on a masked layer, that the segment crosses.
		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
		{
			RaycastHit2D hit = new RaycastHit2D();
			float best = float.MaxValue;
			Vector2 d = end - start;
			float len2 = Vector2.SqrMagnitude(d);
			foreach (CircleCollider2D c in Object.FindObjectsOfType<CircleCollider2D>())
			{
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Vector2 center = c.transform.position;
				float t = len2 > 0 ? Mathf.Clamp(Vector2.Dot(center - start, d) / len2, 0, 1) : 0;
				float r = c.radius * Math.Max(Math.Abs(c.transform.localScale.x), Math.Abs(c.transform.localScale.y));
				if (Vector2.Distance(start + d * t, center) <= r && t < best)
				{
					best = t;
					hit.collider = c;
				}
			}
			return hit;
		}
	}
}
