/// <summary>
/// Listens to a CargoHold's changes.
/// </summary>
public interface CargoHoldListener {
	void CargoCapacityChanged(int used, int capacity);

	void CargoAdded(CargoStorable cargo);

	void CargoRemoved(CargoStorable cargo);
}
