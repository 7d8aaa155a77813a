/*
 * Carries a hit's damage and damage-per-second values, both fixed at construction, and formats
 * them as text for logging.
 */
namespace Events.Direct.Args {
	public class WeaponHit {
		public WeaponHit(float damage, float damagePerSecond) {
			Damage = damage;
			DamagePerSecond = damagePerSecond;
		}

		public float Damage { get; private set; }
		public float DamagePerSecond { get; private set; }

		public override string ToString() {
			return string.Format("Damage: {0}, DamagePerSecond: {1}", Damage, DamagePerSecond);
		}
	}
}
