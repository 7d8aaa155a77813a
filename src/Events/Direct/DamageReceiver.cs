using Events.Direct.Args;

namespace Events.Direct {
	/// <summary>
	/// Takes the damage of explosions and weapon hits.
	/// </summary>
	public interface DamageReceiver {
		void CauseSplashDamage(SplashDamage splash);

		void CauseWeaponDamage(WeaponHit weaponHit);
	}
}
