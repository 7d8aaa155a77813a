using UnityEngine;

/// <summary>
/// A weapon that aims its shot at a moving target.
/// </summary>
public interface WeaponTargetting
{
    void ShootAt(Rigidbody target);
}
