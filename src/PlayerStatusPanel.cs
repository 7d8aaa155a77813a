/*
 * Forwards player status values to UI widgets: hull goes to a slider, cargo usage and capacity to
 * two text fields, and progress start and stop to a circular progress bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerStatusPanel : MonoBehaviour {

    public Slider hullSlider;
    public Text txtCargoCapacity;
    public Text txtCargoCapacityTotal;

    public CircularProgressBar circularProgressBar;

    // Use this for initialization
    void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetHull(float hull)
    {
        // The slider clamps value to its current range, so SetHullMax should come first when the
        // hull exceeds the old maximum.
        this.hullSlider.value = hull;
    }
    public void SetHullMax(float maxHealth)
    {
        this.hullSlider.maxValue = maxHealth;
    }

    public void SetCargoUsed(int used)
    {
        this.txtCargoCapacity.text = used.ToString();
    }

    public void SetCargoCapacity(int capacity)
    {
        // Produces text such as "/ 40", shown beside the used count.
        this.txtCargoCapacityTotal.text = "/ " + capacity;
    }

    public void StartProgress(float timeToFinish) 
    {
        this.circularProgressBar.StartProgress(timeToFinish);
    }
    public void StopProgress()
    {
        this.circularProgressBar.StopProgress();
    }
}
