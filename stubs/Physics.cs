// Stand-in for Unity's physics (no physics engine here): bodies keep what is set on them, forces
// change the velocity by force/mass over the fixed step, rays meet sphere colliders, wheels keep
// what the game sets (rpm is set by the host). Nothing moves by itself: the host places objects.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity, centerOfMass;
		public float mass = 1;
		public bool isKinematic, sleeping;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		public void MoveRotation(Quaternion rot) { rotation = rot; }
		public void Sleep() { sleeping = true; }
		public void AddForce(Vector3 force) { if (!isKinematic) { velocity = velocity + force / mass * Time.fixedDeltaTime; sleeping = false; } }
		public void AddRelativeForce(float x, float y, float z) { AddForce(transform.TransformDirection(new Vector3(x, y, z))); }
		public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForce(force); }

		/// <summary>Pushes away from the explosion, falling off to 0 at its radius; the lift moves the
		/// explosion's centre down by upwardsModifier, as Unity does.</summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			float distance = Vector3.Distance(position, explosionPosition);
			if (distance >= explosionRadius) return;
			var centre = explosionPosition - Vector3.up * upwardsModifier;
			AddForce((position - centre).normalized * explosionForce * (1 - distance / explosionRadius));
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
	}

	public struct WheelFrictionCurve
	{
		public float stiffness;
	}

	public struct WheelHit
	{
		public Vector3 point;
	}

	public class WheelCollider : Collider
	{
		public float steerAngle, motorTorque, brakeTorque, rpm;
		public float radius = 0.5f, suspensionDistance = 0.1f;
		public WheelFrictionCurve sidewaysFriction, forwardFriction;

		/// <summary>Looks down the wheel's reach (radius plus suspension) for ground.</summary>
		public bool GetGroundHit(out WheelHit hit)
		{
			RaycastHit ray;
			bool grounded = Physics.Raycast(transform.position, -transform.up, out ray, radius + suspensionDistance);
			hit = new WheelHit { point = ray.point };
			return grounded;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider is null ? null : collider.transform; } }
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody
		{
			get
			{
				for (var t = collider.transform; !(t is null); t = t.parent)
					if (t.rigidbody) return t.rigidbody;
				return null;
			}
		}
	}

	public static class Physics
	{
		/// <summary>Meets the nearest sphere collider on the ray, leaving out one the ray starts in.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			var dir = direction.normalized;
			float best = maxDistance;
			foreach (var s in Engine.Live().SelectMany(g => g.components).OfType<SphereCollider>())
			{
				var centre = s.transform.position + s.transform.rotation * s.center;
				var toOrigin = origin - centre;
				float c = toOrigin.sqrMagnitude - s.radius * s.radius;
				if (c <= 0) continue;
				float b = Vector3.Dot(toOrigin, dir), disc = b * b - c;
				if (disc < 0) continue;
				float d = -b - (float)Math.Sqrt(disc);
				if (d < 0 || d > best) continue;
				best = d;
				var point = origin + dir * d;
				hitInfo = new RaycastHit { point = point, normal = (point - centre).normalized, distance = d, collider = s };
			}
			return !(hitInfo.collider is null);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);
		}
	}
}
