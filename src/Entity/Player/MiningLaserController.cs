using UnityEngine;

/// <summary>
/// Mines the asteroid within range: while held, one resourcePrefab comes out of it every mineTime
/// seconds.
/// </summary>
public class MiningLaserController : MonoBehaviour {
	public float range = 10f;
	public float mineTime = 1f;
	public GameObject resourcePrefab;
	public GameObject beam;
	private float mineTimer = 0;

	public bool CanMine() {
		return FindAsteroid() != null;
	}

	public void Mine() {
		beam.SetActive(true);
		mineTimer += Time.deltaTime;
		if(mineTimer > mineTime) {
			Instantiate(resourcePrefab, FindAsteroid().transform.position, Quaternion.identity);
			mineTimer = 0;
		}
	}

	public void StopMine() {
		beam.SetActive(false);
		mineTimer = 0;
	}

	private Collider FindAsteroid() {
		foreach(var collider in Physics.OverlapSphere(transform.position, range)) {
			if(collider.tag == Tags.Asteroid) {
				return collider;
			}
		}
		return null;
	}
}
