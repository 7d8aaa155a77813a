/*
 * Marks a scene object as a weapon pickup. On Start it loads the descriptor for its configured
 * weaponId from WeaponFactory, and it reports that descriptor's pickup type. When picked up, it
 * spawns its effect and destroys itself.
 */
using Items;
using UnityEngine;

public class WeaponPickup : MonoBehaviour, Descriptorable<WeaponDescriptor>, Pickupable
{
    public WeaponId weaponId = WeaponId.None;
    public GameObject pickupEffect;

    public WeaponDescriptor descriptor;

    public void SetDescriptor(WeaponDescriptor weaponDescriptor)
    {
        this.descriptor = weaponDescriptor;
    }

    public WeaponDescriptor GetDescriptor()
    {
        return this.descriptor;
    }

    void Start()
    {
        // This overwrites the descriptor field, including any descriptor assigned in the
        // inspector; with WeaponId.None it becomes null.
        SetDescriptor(WeaponFactory.GetWeaponDescriptor(weaponId));
    }

    // Update is called once per frame
    void Update()
    {

    }

    public PickupableType PickupableType
    {
        get
        {
            return descriptor.PickupableType ;
        }
    }

    public float Health { get; set; }

    public void PickedUp()
    {
        Instantiate(pickupEffect, transform.position, transform.rotation);
        Destroy(gameObject);
    }
}
