using UnityEngine;
using UnityEngine.UI;

public class MotherStatusPanel : MonoBehaviour {

    public Slider fuelSlider;

    /// <summary>
    /// Slider clamps value to maxValue, so set the maximum before setting the fuel value.
    /// </summary>
    public void SetFuelMax(int maxFuel)
    {
        this.fuelSlider.maxValue = maxFuel;
    }

    public void SetFuel(int fuel)
    {
        this.fuelSlider.value = fuel;
    }
}
