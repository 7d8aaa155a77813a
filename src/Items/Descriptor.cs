/*
 * Provides a named base descriptor and a mine-resource descriptor that carries a fixed cargo size
 * and always reports itself as a mine-resource pickup.
 */
namespace Items
{
    public class Descriptor : Named {

        public string Name { get; set; }

    }

    public class MineResourceDescriptor : Descriptor, CargoStorable, Pickupable
    {
        public int Size { get; private set; }

        public PickupableType PickupableType
        {
            get
            {
                return PickupableType.MineResource;
            }
        }

        public MineResourceDescriptor(int size)
        {
            Size = size;
        }

        public void PickedUp()
        {
            // do nothing
        }

        /// <summary>
        /// Descriptor does not override ToString, so the output reads like
        /// "Items.MineResourceDescriptor size: 3".
        /// </summary>
        public override string ToString()
        {
            return base.ToString() + " size: " + Size;
        }
    }
}
