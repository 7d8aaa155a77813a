using UnityEngine;

namespace Util {
	public static class CollisionUtils {
		/// <summary>
		/// The damage is the impact speed.
		/// </summary>
		public static float CalculateDamageFromCollision(Collision collision) {
			return collision.relativeVelocity.magnitude;
		}
	}
}
