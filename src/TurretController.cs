using UnityEngine;

/// <summary>
/// Turns this object toward tempTarget each frame at up to turnRate degrees per second, using
/// Quaternion.RotateTowards. FireOn aims by calling RotateTowards.
/// </summary>
public class TurretController : MonoBehaviour {
	private Weapon defenceWeapon;
	public GameObject tempTarget;

	public float turnRate = 40f;

	// Use this for initialization
	void Start() {

	}

	// Update is called once per frame
	void Update() {
		if(tempTarget != null) {
			FireOn(tempTarget);
		}
	}

	public void FireOn(GameObject target) {
		RotateTowards(target.transform);
	}

	/// <summary>
	/// Rotates to target.
	/// </summary>
	private bool RotateTowards(Transform target) {
		bool rotatedTowards = false;
		Vector3 direction = target.position - transform.position;
		// A zero direction is skipped because LookRotation cannot build a rotation from it.
		if(direction != Vector3.zero) {
			Quaternion targetRotation = Quaternion.LookRotation(direction, Vector3.up);
			Quaternion turretRotation = Quaternion.RotateTowards(transform.rotation, targetRotation, turnRate * Time.deltaTime);
			// The angle is measured before this frame's turn. At 40 degrees per second and 60 fps,
			// each step is about 0.67 degrees.
			if(Quaternion.Angle(targetRotation, transform.rotation) < 1) {
				rotatedTowards = true;
			}
			transform.rotation = turretRotation;
		}
		return rotatedTowards;
	}

	void OnDestroy() {
	}
}
