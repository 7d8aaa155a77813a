public enum PickupableType {
	MineResource,
	Weapon
}
