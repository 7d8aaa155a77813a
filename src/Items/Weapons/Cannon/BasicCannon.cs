/*
 * Fires projectile prefabs from a spawn transform, limited by a cooldown whose length comes from
 * the weapon descriptor and the current upgrade level. ShootOnce asks checkAndUpdateFire whether
 * it may fire and spawns the shot through InstatiateShot. CreateProjectile then sets the shot's
 * speed and rolls its damage, and the attached AudioSource plays. The descriptor supplies the base
 * fire interval, damage range, damage per second and price; it is assigned through SetDescriptor,
 * for example by WeaponFactory.GetWeapon.
 */
using UnityEngine;
using Events.Direct.Args;

namespace Items.Weapons.Cannon
{
    public class BasicCannon : MonoBehaviour, Descriptorable<WeaponDescriptor>, Weapon
    {
        public GameObject shotPrefab;
        public float projectileSpeed;
        public WeaponDescriptor descriptor;

        /// <summary>
        /// This holds the earliest Time.time at which the next shot may fire; its starting value of
        /// zero lets the first call after startup fire.
        /// </summary>
        private float nextFire = 0f;

        private UpgradeLevel upgradeLevel = UpgradeLevel.Level0;

        /// <summary>
        /// SetProjectileSpawn must assign this before any shot, because ShootOnce reads its
        /// position and rotation.
        /// </summary>
        protected Transform projectileSpawnPoint;

        private float BaseFireRate
        {
            get
            {
                return this.descriptor.BaseFireRate;
            }
        }

        public DamageRange BaseDamageRange
        {
            get
            {
                return this.descriptor.BaseHitDamageRange;
            }
        }

        public float BaseDamagePerSecond
        {
            get
            {
                return this.descriptor.BaseHitDamagePerSecond;
            }
        }

        int BasePrice
        {
            get
            {
                return descriptor.BasePrice;
            }
        }

        public void SetProjectileSpawn(Transform spawn)
        {
            projectileSpawnPoint = spawn;
        }

        public void ShootOnce(GameObject target)
        {
            if (this.checkAndUpdateFire())
            {
                GameObject shotInstance = this.InstatiateShot(projectileSpawnPoint.position, projectileSpawnPoint.rotation);
                CreateProjectile(shotInstance);
                // Playing the sound requires an AudioSource on the same GameObject.
                GetComponent<AudioSource>().Play();
            }
        }

        public void ShootStart(GameObject target)
        {
        }

        public void ShootStop(GameObject target)
        {
        }

        /// <summary>
        /// This runs right after instantiation, so Speed is set before the Projectile's Start
        /// copies it into the rigidbody velocity. Damage is rolled once here, so each shot carries
        /// a fixed hit value.
        /// </summary>
        protected virtual Projectile CreateProjectile(GameObject shotInstance)
        {
            Projectile p = shotInstance.GetComponent<Projectile>();
            p.Speed = projectileSpeed;
            p.WeaponHit = new WeaponHit(this.BaseDamageRange.GetRandomDamage(), this.BaseDamagePerSecond);
            return p;
        }

        protected bool checkAndUpdateFire()
        {
            // The value from GetFireRate is a delay added to Time.time, so a larger value means
            // slower firing.
            if (Time.time > this.nextFire) {
                this.nextFire = Time.time + this.GetFireRate();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Scales the descriptor's base interval by upgrade level. For the factory cannon's base of
        /// 0.3, Level0 gives 0.15 s between shots and Level4 gives 0.045 s. A level not matched
        /// below falls through to ten times the base, which is 3 s.
        /// </summary>
        private float GetFireRate()
        {
            if(UpgradeLevel.Level0 == this.upgradeLevel) { 
                return this.BaseFireRate * 0.5f;
            }
            else if (UpgradeLevel.Level2 == this.upgradeLevel)
            {
                return this.BaseFireRate * 0.45f;
            }
            else if (UpgradeLevel.Level3 == this.upgradeLevel)
            {
                return this.BaseFireRate * 0.35f;
            }
            else if (UpgradeLevel.Level4 == this.upgradeLevel)
            {
                return this.BaseFireRate * 0.15f;
            }

            return this.BaseFireRate * 10f;
        }

        protected GameObject InstatiateShot(Vector3 position, Quaternion rotation)
        {
            var shotInstance = Instantiate(shotPrefab, position, rotation);
            ObjectUtils.SetParentForShot(shotInstance);
            return shotInstance;
        }

        public int GetBasePrice()
        {
            return this.BasePrice;
        }

        public void Upgrade(UpgradeLevel upgradeLevel)
        {
            Debug.Log("upgrade: " + upgradeLevel);
        }


        public void SetUpgradeLevel(UpgradeLevel level)
        {
            this.upgradeLevel = level;
        }

        public UpgradeLevel GetUpgradeLevel()
        {
            return this.upgradeLevel;
        }

        // Item Weapon methods

        public GameObject Owner { get; set; }

        public void SetDescriptor(WeaponDescriptor weaponDescriptor)
        {
            this.descriptor = weaponDescriptor;
        }

        public WeaponDescriptor GetDescriptor()
        {
            return descriptor;
        }

        public void PickedUp()
        {
        }
    }
}
