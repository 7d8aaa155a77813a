// Stand-in for the Unity engine (not Unity): colliders and rigidbodies with no simulation. The host
// delivers the contacts as Collision objects.
using System.Linq;

namespace UnityEngine {
	public class Collider : Behaviour {
	}

	public class MeshCollider : Collider {
	}

	public class Collision {
		public GameObject gameObject;
		public Vector3 relativeVelocity;
	}

	public enum ForceMode {
		Acceleration
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public float drag;

		public Vector3 position {
			get { return transform.position; }
			set { transform.position = value; }
		}

		public void AddForce(Vector3 force, ForceMode mode) {
			velocity += force * Time.fixedDeltaTime;
		}

		public void MovePosition(Vector3 position) {
			this.position = position;
		}
	}

	public static class Physics {
		/// <summary>
		/// The enabled colliders of active objects whose position lies within radius.
		/// </summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius) {
			return Engine.Live().OfType<Collider>().Where(c => c.enabled && Vector3.Distance(c.transform.position, position) <= radius).ToArray();
		}
	}
}
