/// <summary>
/// Something the ship picks up on touching it; PickedUp is called once it was stored.
/// </summary>
public interface Pickupable {
	PickupableType PickupableType { get; }

	void PickedUp();
}
