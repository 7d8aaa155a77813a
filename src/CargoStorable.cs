/// <summary>
/// Anything that takes room in a CargoHold.
/// </summary>
public interface CargoStorable {
	int Size { get; }
}
