using UnityEngine;

public interface Weapon
{
    GameObject Owner { get; set; }

    void SetProjectileSpawn(Transform spawn);

    void ShootOnce(GameObject target);

    void SetDescriptor(WeaponDescriptor weaponDescriptor);
}
