// Stand-in for Unity's physics (Collider, CharacterController, Rigidbody, Physics.Raycast, RaycastHit):
// not a physics engine. Every collider is a sphere of `radius` around its object; a Rigidbody only moves
// by its velocity each frame (Engine.cs), and a CharacterController only moves where SimpleMove says.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public float radius = 0.5f;
	}

	public class CharacterController : Collider
	{
		/// <summary>Moves by the x/z speed times the frame time, as Unity's does on flat ground.</summary>
		public void SimpleMove(Vector3 speed) => transform.position += new Vector3(speed.x, 0, speed.z) * Time.deltaTime;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Transform transform => collider == null ? null : collider.transform;
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest enabled collider of an active object that the ray meets within maxDistance. A collider
		/// whose sphere holds the origin is skipped, as Unity skips the one a ray starts inside.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			Vector3 d = direction.normalized;
			float best = float.MaxValue;
			foreach (var c in Engine.Active().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled))
			{
				Vector3 oc = c.transform.position - origin;
				float r = c.radius;
				if (oc.magnitude <= r) continue;
				float along = Vector3.Dot(oc, d);
				float h2 = r * r - (oc.magnitude * oc.magnitude - along * along);
				if (h2 < 0) continue;
				float t = along - (float)Math.Sqrt(h2);
				if (t < 0 || t > maxDistance || t >= best) continue;
				best = t;
				hitInfo = new RaycastHit { collider = c };
			}
			return hitInfo.collider != null;
		}
	}
}
