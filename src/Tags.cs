/// <summary>
/// The tags that the scripts compare with a collider's tag.
/// </summary>
public static class Tags {
	public const string Pickupable = "Pickupable";
	public const string CargoHold = "CargoHold";
	public const string Asteroid = "Asteroid";
}
