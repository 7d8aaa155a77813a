/*
 * Stores a low and high hit-damage pair and rolls a random damage within it.
 */
using UnityEngine;

namespace Items.Weapons
{
    public class DamageRange
    {
        public DamageRange(int baseHitDamageLow, int baseHitDamageHigh)
        {
            this.Low = baseHitDamageLow;
            this.High = baseHitDamageHigh;
        }

        public int Low { get; private set; }
        public int High { get; private set; }

        public int GetRandomDamage()
        {
            // Integer Random.Range excludes the upper bound, so Low 10 and High 12 yield only 10
            // or 11, and equal bounds return Low.
            return Random.Range(this.Low, this.High);
        }
    }
}
