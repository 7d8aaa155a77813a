using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills its image from 0 to 1 over the time given to StartProgress.
/// </summary>
public class CircularProgressBar : MonoBehaviour {
	public Image image;
	private float timeToFinish;
	private float elapsed;
	private bool running = false;

	void Update() {
		if(running) {
			elapsed += Time.deltaTime;
			image.fillAmount = Mathf.Clamp01(elapsed / timeToFinish);
		}
	}

	public void StartProgress(float timeToFinish) {
		this.timeToFinish = timeToFinish;
		elapsed = 0;
		image.fillAmount = 0;
		running = true;
	}

	public void StopProgress() {
		running = false;
		image.fillAmount = 0;
	}
}
