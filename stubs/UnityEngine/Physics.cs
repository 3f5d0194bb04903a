// Stand-in for the Unity engine: physics and navigation; scenes have no geometry, so casts hit only the capsules
// of the objects' colliders (character controllers, capsule colliders), and a moved character controller meets
// only trigger capsules.
using System.Linq;

namespace UnityEngine
{
	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;
		public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

		// The nearest capsule along the ray, among enabled colliders of active objects on the mask's layers.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = default;
			Vector3 d = direction.normalized;
			float best = maxDistance;
			bool found = false;
			foreach (Collider c in PlayerLoop.LiveComponents().OfType<Collider>())
			{
				if (!Capsule(c, out Vector3 a, out Vector3 u, out float radius) || !c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				Vector3 w = origin - a;
				float b = Vector3.Dot(d, u), cu = Vector3.Dot(u, u), e = Vector3.Dot(u, w), t = -Vector3.Dot(d, w), s = 0f;
				if (cu > 1e-6f)
				{
					float denom = cu - b * b;
					s = denom > 1e-6f ? Mathf.Clamp01((e + b * t) / denom) : 0f;
					t = Mathf.Max(0f, b * s + t);
					s = Mathf.Clamp01((e + b * t) / cu);
				}
				t = Mathf.Max(0f, t);
				Vector3 p = origin + d * t;
				if ((p - (a + u * s)).magnitude <= radius && t <= best)
				{
					best = t;
					found = true;
					// Only point and collider are set in this stub; distance, normal and the rest
					// stay at their defaults, while Unity fills them in.
					hitInfo = new RaycastHit { point = p, collider = c };
				}
			}
			return found;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
			Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers) =>
			Raycast(start, end - start, out hitInfo, (end - start).magnitude, layerMask);

		// A capsule collider's or character controller's axis, from end a along u, and its radius (false for other colliders).
		internal static bool Capsule(Collider c, out Vector3 a, out Vector3 u, out float radius)
		{
			float height;
			Vector3 center;
			if (c is CharacterController cc) { radius = cc.radius; height = cc.height; center = cc.center; }
			else if (c is CapsuleCollider cap) { radius = cap.radius; height = cap.height; center = cap.center; }
			else { a = u = Vector3.zero; radius = 0f; return false; }
			Vector3 half = Vector3.up * Mathf.Max(0f, height * 0.5f - radius);
			a = c.transform.position + center - half;
			u = half * 2f;
			return true;
		}

		/// <summary>
		/// point2 and radius are ignored in this stub, so the cast is a ray from point1, while
		/// Unity sweeps a capsule of that radius between both points.
		/// </summary>
		public static bool CapsuleCast(Vector3 point1, Vector3 point2, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
			Raycast(point1, direction, out hitInfo, maxDistance, layerMask);
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		/// <summary>
		/// The bounds have zero size at the object's position in this stub, while Unity's enclose
		/// the collider's shape.
		/// </summary>
		public Bounds bounds => new Bounds(transform.position, Vector3.zero);
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;

		internal bool Contains(Vector3 p)
		{
			Physics.Capsule(this, out Vector3 a, out Vector3 u, out float radius);
			float s = u.sqrMagnitude > 0f ? Mathf.Clamp01(Vector3.Dot(p - a, u) / u.sqrMagnitude) : 0f;
			return (p - (a + u * s)).magnitude <= radius;
		}
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh { get; set; }
	}

	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public class CharacterController : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public float slopeLimit { get; set; } = 45f;
		public float stepOffset { get; set; } = 0.3f;

		// Nothing to collide with: the move is made in full; a trigger capsule it takes the controller into gets OnTriggerEnter.
		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 from = transform.position + center;
			transform.position += motion;
			foreach (CapsuleCollider trigger in PlayerLoop.LiveComponents().OfType<CapsuleCollider>().ToList())
				if (trigger.isTrigger && trigger.enabled && trigger.Contains(transform.position + center) && !trigger.Contains(from))
					foreach (MonoBehaviour mb in trigger.GetComponents<MonoBehaviour>())
						Messages.Send(mb, "OnTriggerEnter", this);
			return CollisionFlags.None;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
	}

	public struct NavMeshHit
	{
		public Vector3 position { get; set; }
		public bool hit { get; set; }
	}

	public sealed class NavMeshPath
	{
		public Vector3[] corners { get; internal set; } = new Vector3[0];
	}

	public static class NavMesh
	{
		// There is no mesh: nothing is found, and a hit's position is infinite as in Unity.
		static readonly Vector3 none = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);

		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			hit = new NavMeshHit { position = none };
			return false;
		}

		public static bool FindClosestEdge(Vector3 sourcePosition, out NavMeshHit hit, int areaMask) => SamplePosition(sourcePosition, out hit, 0, areaMask);

		public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
		{
			path.corners = new Vector3[0];
			return false;
		}
	}

	public class NavMeshAgent : Behaviour
	{
		public float angularSpeed { get; set; } = 120f;
		public void Stop() { }
	}
}
