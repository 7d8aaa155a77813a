using UnityEngine;
using UnityEngine.Events;

namespace Entity.Common {
	/// <summary>
	/// An entity with a hull: damage takes hull off, and at 0 the entity is destroyed, once.
	/// </summary>
	public class DestroyableEntity : Entity {
		[Header("Hull")]
		[SerializeField]
		protected float hullHealthStart = 100f;
		[SerializeField, ReadOnly]
		protected float hullHealthCurrent;
		protected bool destroyed = false;
		protected DestroyFractureEffect destroyFractureEffect;

		public UnityEvent<float> OnHealthMaxUpdate = new UnityEvent<float>();
		public UnityEvent<float> OnHealthUpdate = new UnityEvent<float>();

		protected internal virtual void UpdateDamage(float damage, Vector3 position) {
			hullHealthCurrent = Mathf.Max(hullHealthCurrent - damage, 0);
			if(hullHealthCurrent == 0 && !destroyed) {
				destroyed = true;
				StartDestroyEntity();
				GameObject explosionPrefab = GetExplosionEffectPrefab();
				if(explosionPrefab != null) {
					Instantiate(explosionPrefab, transform.position, transform.rotation);
				}
				if(destroyFractureEffect != null) {
					destroyFractureEffect.Fracture();
				}
				EndDestroyEntity();
			}
		}

		protected internal virtual void StartDestroyEntity() {
		}

		protected internal virtual void EndDestroyEntity() {
		}

		protected internal virtual GameObject GetExplosionEffectPrefab() {
			return null;
		}
	}
}
