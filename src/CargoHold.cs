using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Stores items up to its capacity; the last item stored is the first one taken out.
/// </summary>
public class CargoHold : MonoBehaviour {
	[SerializeField]
	private int capacity;
	private List<CargoStorable> items = new List<CargoStorable>();

	public UnityEvent<CargoStorable> OnCargoAdded = new UnityEvent<CargoStorable>();
	public UnityEvent<int, int> OnCargoCapacityChanged = new UnityEvent<int, int>();

	public int Capacity {
		get { return capacity; }
		set { capacity = value; }
	}

	public int CapacityUsed {
		get { return items.Sum(item => item.Size); }
	}

	public bool CanStore(CargoStorable item) {
		return CapacityUsed + item.Size <= capacity;
	}

	public bool Store(CargoStorable item) {
		if(!CanStore(item)) {
			return false;
		}
		items.Add(item);
		OnCargoCapacityChanged.Invoke(CapacityUsed, capacity);
		OnCargoAdded.Invoke(item);
		return true;
	}

	public bool IsEmpty() {
		return items.Count == 0;
	}

	public bool IsFull() {
		return CapacityUsed >= capacity;
	}

	public CargoStorable PeekLast() {
		return items.LastOrDefault();
	}

	public CargoStorable Retrieve(CargoStorable item) {
		items.Remove(item);
		OnCargoCapacityChanged.Invoke(CapacityUsed, capacity);
		return item;
	}
}
