// Stand-in of the engine's physics and cameras: bodies keep the velocities that forces give them,
// nothing is simulated; the start reports collisions and triggers.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;

		/// <summary>
		/// Mass is taken as 1 here. Unity divides the force by the body's mass before it changes
		/// the velocity.
		/// </summary>
		public void AddForce(Vector3 force) { velocity += force * Time.fixedDeltaTime; }
		public void AddTorque(Vector3 torque) { angularVelocity += torque * Time.fixedDeltaTime; }
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
	}

	/// <summary>
	/// A box of the given size around its object's position.
	/// </summary>
	public class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);

		public Bounds bounds { get { return new Bounds(transform.position, size); } }
	}

	public struct SoftJointLimit
	{
		public float limit;
	}

	public class CharacterJoint : Component
	{
		public Rigidbody connectedBody;
		public Vector3 axis, anchor;
		public SoftJointLimit lowTwistLimit, highTwistLimit, swing1Limit, swing2Limit;
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
	}

	public class Collision
	{
		public Vector3 relativeVelocity, impactForceSum;
		public ContactPoint[] contacts;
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
		public float distance;
	}

	public static class Physics
	{
		/// <summary>
		/// Finds the nearest active collider whose box the ray crosses within the distance.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit { distance = distance };
			foreach (Collider c in Object.FindObjectsOfType(typeof(Collider))) {
				Bounds b = c.bounds;
				// Because near starts at 0, a ray whose origin lies inside a box hits that box at
				// distance 0. Unity's raycasts do not detect colliders that contain the ray's
				// origin.
				float near = 0, far = distance;
				for (int i = 0; i < 3; i++) {
					float o = ray.origin[i], d = ray.direction[i], min = b.center[i] - b.size[i] / 2, max = min + b.size[i];
					if (Mathf.Abs(d) < 1e-6f) {
						if (o < min || o > max) near = float.MaxValue;
						continue;
					}
					float t1 = (min - o) / d, t2 = (max - o) / d;
					near = Mathf.Max(near, Mathf.Min(t1, t2));
					far = Mathf.Min(far, Mathf.Max(t1, t2));
				}
				if (near <= far && near < hit.distance) hit = new RaycastHit { collider = c, distance = near };
			}
			return hit.collider;
		}
	}

	/// <summary>
	/// An orthographic camera; the one tagged "MainCamera" is main.
	/// </summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main {
			get {
				foreach (Camera c in Object.FindObjectsOfType(typeof(Camera))) if (c.gameObject.tag == "MainCamera") return c;
				return null;
			}
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			float scale = 2 * orthographicSize / Screen.height;
			Vector3 offset = new Vector3((position.x - Screen.width / 2f) * scale, (position.y - Screen.height / 2f) * scale, 0);
			return new Ray(transform.TransformPoint(offset), transform.forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position) / (2 * orthographicSize / Screen.height);
			return new Vector3(local.x + Screen.width / 2f, local.y + Screen.height / 2f, local.z);
		}
	}
}
