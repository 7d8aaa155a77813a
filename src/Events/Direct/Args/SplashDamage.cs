/*
 * Event data carrying a splash damage amount fixed at construction.
 */
using System;

namespace Events.Direct.Args {
	public class SplashDamage : EventArgs {
		public SplashDamage(float damage) {
			Damage = damage;
		}

		public float Damage { get; private set; }
	}
}
