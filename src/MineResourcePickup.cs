using Items;
using UnityEngine;

/// <summary>
/// A mined resource floating in space; its size makes its descriptor on Awake.
/// </summary>
public class MineResourcePickup : MonoBehaviour, Descriptorable<MineResourceDescriptor>, Pickupable, CargoStorable
{
    [SerializeField]
    private int size = 1;
    public GameObject pickupEffect;

    private MineResourceDescriptor descriptor;

    void Awake()
    {
        SetDescriptor(new MineResourceDescriptor(size));
    }

    public void SetDescriptor(MineResourceDescriptor descriptor)
    {
        this.descriptor = descriptor;
    }

    public MineResourceDescriptor GetDescriptor()
    {
        return this.descriptor;
    }

    public PickupableType PickupableType
    {
        get
        {
            return descriptor.PickupableType;
        }
    }

    public int Size
    {
        get
        {
            return descriptor.Size;
        }
    }

    public void PickedUp()
    {
        Instantiate(pickupEffect, transform.position, transform.rotation);
        Destroy(gameObject);
    }
}
