// Stand-in for the Unity engine: plain physics (no gravity, colliders tested as boxes, contacts on a
// new overlap, raycasts) and a perspective camera. Not a physics engine: there is no contact response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
		internal virtual Vector3 halfSize { get { return Vector3.zero; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 halfSize
		{
			get { Vector3 s = transform.localScale; return new Vector3(size.x * s.x, size.y * s.y, size.z * s.z) / 2; }
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override Vector3 halfSize { get { return transform.localScale * radius; } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1;
		public bool isKinematic, freezeRotation;

		public void AddForce(Vector3 force) { velocity += force / mass * Time.fixedDeltaTime; }

		public void AddTorque(Vector3 torque)
		{
			angularVelocity += torque / mass * Time.fixedDeltaTime;
			if (angularVelocity.magnitude > 7) angularVelocity = angularVelocity.normalized * 7;
		}
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> s_ignored = new HashSet<(Collider, Collider)>();
		static HashSet<(Collider, Collider)> s_touching = new HashSet<(Collider, Collider)>();

		internal static void clear()
		{
			s_ignored.Clear();
			s_touching.Clear();
		}

		public static void IgnoreCollision(Collider a, Collider b)
		{
			s_ignored.Add((a, b));
			s_ignored.Add((b, a));
		}

		static List<Collider> colliders()
		{
			return GameObject.s_all.Where(go => go.active).SelectMany(go => go.m_components.OfType<Collider>()).Where(c => !c.m_destroyed).ToList();
		}

		/// <summary>Moves the free bodies, then sends a contact for each pair that has just begun to overlap.</summary>
		internal static void step(float dt)
		{
			foreach (Rigidbody body in GameObject.s_all.Where(go => go.active).Select(go => go.rigidbody).Where(b => b && !b.isKinematic).ToList())
			{
				body.transform.position += body.velocity * dt;
				float turn = body.angularVelocity.magnitude * dt * Mathf.Rad2Deg;
				if (!body.freezeRotation && turn > 0) body.transform.rotation = Quaternion.AngleAxis(turn, body.angularVelocity) * body.transform.rotation;
			}
			List<Collider> all = colliders();
			HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
			{
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if ((!a.rigidbody && !b.rigidbody) || s_ignored.Contains((a, b)) || !overlap(a, b)) continue;
					touching.Add((a, b));
					if (!s_touching.Contains((a, b))) contact(a, b);
				}
			}
			s_touching = touching;
		}

		static bool overlap(Collider a, Collider b)
		{
			// Rotation plays no part here: each collider is an axis-aligned box around its
			// position, even a sphere or a turned box, though Raycast does turn the boxes.
			Vector3 d = a.transform.position - b.transform.position, s = a.halfSize + b.halfSize;
			return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
		}

		static void contact(Collider a, Collider b)
		{
			if (a.isTrigger || b.isTrigger)
			{
				a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
				b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
				return;
			}
			a.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = b }, SendMessageOptions.DontRequireReceiver);
			b.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = a }, SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>The nearest collider on the ray, each tested as a box turned with its object.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (Collider c in colliders())
			{
				Quaternion inverse = Quaternion.Inverse(c.transform.rotation);
				Vector3 o = inverse * (ray.origin - c.transform.position), d = inverse * ray.direction, h = c.halfSize;
				float near = 0, far = distance;
				float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { h.x, h.y, h.z };
				for (int k = 0; k < 3 && near <= far; k++)
				{
					if (Math.Abs(ds[k]) < 1e-6f)
					{
						if (Math.Abs(os[k]) > hs[k]) far = -1;
						continue;
					}
					float t1 = (-hs[k] - os[k]) / ds[k], t2 = (hs[k] - os[k]) / ds[k];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				// A ray whose origin lies inside a collider hits it at distance 0, whereas Unity's
				// Raycast does not detect colliders that contain its origin.
				if (near <= far && near < hit.distance) hit = new RaycastHit { collider = c, distance = near, point = ray.origin + ray.direction * near };
			}
			return hit.collider != null;
		}
	}

	/// <summary>A perspective camera with a vertical field of view of 60 degrees over the whole screen.</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		public static Camera main
		{
			// The main camera is the enabled Camera on the first active object in the order
			// objects were added to the scene, whereas Unity takes the camera tagged MainCamera.
			get { return (Camera)GameObject.s_all.Where(go => go.active).Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled); }
		}

		float scale { get { return Screen.height / 2f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3(Screen.width / 2f + p.x / p.z * scale, Screen.height / 2f + p.y / p.z * scale, p.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 d = new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f, scale);
			return new Ray(transform.position, transform.rotation * d);
		}
	}
}
