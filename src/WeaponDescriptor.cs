/*
 * Describes a weapon's fixed stats, set once through the constructor and then read by cannons and
 * the factory. It also counts as storable cargo and as a weapon pickup.
 */
using UnityEngine;
using Items.Weapons;

public class WeaponDescriptor : Items.Descriptor, CargoStorable, Pickupable
{
    public PickupableType PickupableType
    {
        get
        {
            return PickupableType.Weapon;
        }
    }

    /// <summary>
    /// Health is not set by the constructor, so it starts at 0.
    /// </summary>
    public float Health { get; set; }

    public WeaponDescriptor(WeaponId weaponId, WeaponType type, string name, int baseHitDamageLow, int baseHitDamageHigh, float baseFireRate, float baseDamagePerSecond,
        int basePrice, int size)
    {
        WeaponId = weaponId;
        Type = type;
        Name = name;
        // The low and high values are stored as a DamageRange, from which the cannon rolls a fresh
        // value for each shot.
        BaseHitDamageRange = new DamageRange(baseHitDamageLow, baseHitDamageHigh);
        BaseFireRate = baseFireRate;
        BaseHitDamagePerSecond = baseDamagePerSecond;
        BasePrice = basePrice;
        Size = size;
    }

    public WeaponId WeaponId { get; private set; }

    public WeaponType Type { get; private set; }
    
    public DamageRange BaseHitDamageRange { get; private set; }
    /// <summary>
    /// BasicCannon uses this as the delay between shots before applying its upgrade multiplier, not
    /// as shots per second.
    /// </summary>
    public float BaseFireRate { get; private set; }
    public float BaseHitDamagePerSecond { get; private set; } // DPS
    public int BasePrice { get; private set; }
    public int Size { get; private set; }

    public string Label
    {
        get
        {
            return Name;
        }
    }

    public void PickedUp()
    {
        // do nothing
    }
}
