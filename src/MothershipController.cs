/*
 * Receives resources in a cargo hold sized to resourcesNeeded, shows the fill level as fuel, and
 * takes hull damage from collisions, splash hits and weapon hits. Start sets the hold's capacity,
 * subscribes to its events, sets the transfer area to its off colour, and caches the MeshCollider.
 * When CargoAdded finds the hold full it sets tmpMove. From then on each FixedUpdate pushes the
 * followTarget rigidbody toward tmpTargetMove and moves this body to the follower's x and z at
 * height 0. The player ship calls ToggleTransferArea to show whether a transfer is possible.
 */
using Entity.Common;
using Entity.Player;
using UnityEngine;
using Util;
using Events.Direct;
using Events.Direct.Args;

/// <summary>
/// Start reads this Rigidbody, and MoveShip fetches it each physics step when moving.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class MothershipController : DestroyableEntity, CargoHoldListener, DamageReceiver {
	public MotherStatusPanel hud;
	private GameObject transferArea;
	[SerializeField]
	private Color transferOnColor;
	[SerializeField]
	private Color transferOffColor;
	/// <summary>
	/// Written both to CargoHold.Capacity and to the fuel maximum, so a full hold means full fuel.
	/// </summary>
	[SerializeField]
	private int resourcesNeeded = 20;
	private MeshCollider meshCollider;
	/// <summary>
	/// Set to true only in CargoAdded and never cleared in this class.
	/// </summary>
	private bool tmpMove = false;

	public Transform tmpTargetMove;
	public Transform followTarget;

	public Rigidbody Rigidbody { get; set; }
	public CargoHold CargoHold { get; private set; }

	// Use this for initialization
	void Start() {
		this.CargoHold = GetComponentInChildren<CargoHold>();
		this.CargoHold.Capacity = resourcesNeeded;
		Debug.Log("mother cargohold: " + CargoHold);

		hud.SetFuelMax(resourcesNeeded);
		hud.SetFuel(CargoHold.CapacityUsed);
		// Both listeners are added after the HUD is set up, so CargoAdded can update the fuel
		// display right away.
		this.CargoHold.OnCargoCapacityChanged.AddListener(CargoCapacityChanged);
		this.CargoHold.OnCargoAdded.AddListener(CargoAdded);

		transferArea = transform.Find("TransferArea").gameObject;
		// The area shows its off colour until the player ship enters it.
		ToggleTransferArea(false);

		// hull
		hullHealthCurrent = hullHealthStart;
		OnHealthMaxUpdate.Invoke(hullHealthStart);
		OnHealthUpdate.Invoke(hullHealthCurrent);
		destroyFractureEffect = GetComponent<DestroyFractureEffect>();

		Rigidbody = GetComponent<Rigidbody>();
		meshCollider = GetComponent<MeshCollider>();
	}

	// Update is called once per frame
	void Update() {
	}

	void FixedUpdate() {
		MoveShip();
	}

	private void MoveShip() {
		if(tmpMove && tmpTargetMove != null && followTarget != null) {
			var myRig = GetComponent<Rigidbody>();
			var yourRig = followTarget.gameObject.GetComponent<Rigidbody>();

			Vector3 direction = (tmpTargetMove.transform.position - transform.position).normalized;
			// The target steady speed of the follower.
			float maxDistanceVelocity = 20f; // from taking the drag follower into account
			Vector3 force = direction * GetRequiredAcceleraton(maxDistanceVelocity, yourRig.drag);
			yourRig.AddForce(force, ForceMode.Acceleration);
			// for a bug where player ship could fall downwards and then moving the resource ship follower would have it on a lower height and thus bring the ship down because of a joint link
			myRig.MovePosition(new Vector3(followTarget.position.x, 0, followTarget.position.z));
		}
	}

	/// <summary>
	/// Unity's drag removes about drag × fixedDeltaTime of the velocity each step. Adding v·d/(1−d)
	/// per step therefore holds speed v. With drag 1 and a fixed step of 0.02: d = 0.02, so the
	/// change is 20·0.02/0.98 ≈ 0.408.
	/// </summary>
	private float GetRequiredVelocityChange(float aFinalSpeed, float aDrag) {
		float derivedDrag = Mathf.Clamp01(aDrag * Time.fixedDeltaTime);
		return aFinalSpeed * derivedDrag / (1 - derivedDrag);
	}

	/// <summary>
	/// Dividing by the step turns the per-step change into an acceleration: 0.408/0.02 ≈ 20.4 for
	/// the example above.
	/// </summary>
	private float GetRequiredAcceleraton(float aFinalSpeed, float aDrag) {
		return GetRequiredVelocityChange(aFinalSpeed, aDrag) / Time.fixedDeltaTime;
	}

	public void CargoCapacityChanged(int used, int capacity) {
	}

	public void CargoAdded(CargoStorable cargo) {
		Debug.Log("CargoAdded: " + CargoHold.CapacityUsed + "/" + CargoHold.Capacity);
		hud.SetFuel(CargoHold.CapacityUsed);

		if(CargoHold.IsFull()) {
			Debug.Log("FULL");
			tmpMove = true;
		}
	}

	public void CargoRemoved(CargoStorable cargo) {
		hud.SetFuel(CargoHold.CapacityUsed);
	}

	public void ToggleTransferArea(bool on) {
		if(on) {
			transferArea.GetComponent<Renderer>().material.SetColor("_Color", transferOnColor);
		} else {
			transferArea.GetComponent<Renderer>().material.SetColor("_Color", transferOffColor);
		}
	}

	void OnCollisionEnter(Collision collision) {
		if(!destroyed) {
			float dmg = CollisionUtils.CalculateDamageFromCollision(collision);
			Debug.Log("COLLISION damage (mother): " + dmg + " before applied: " + hullHealthCurrent);

			UpdateDamage(dmg, transform.position);
		}
	}

	/// <summary>
	/// Applies the damage through the base, then sends out the reduced hull health.
	/// </summary>
	private void UpdateDamage(float damage, Vector3 position) {
		base.UpdateDamage(damage, position);
		OnHealthUpdate.Invoke(hullHealthCurrent);
	}

	protected internal override void StartDestroyEntity() {
		// Disabling the collider stops further collision damage while the destruction plays.
		meshCollider.enabled = false;
	}

	public void CauseSplashDamage(SplashDamage splash) {
		Debug.Log("SPLASH damage (mother): " + splash.Damage + " before applied: " + hullHealthCurrent);
		UpdateDamage(splash.Damage, Vector3.zero);
	}

	public void CauseWeaponDamage(WeaponHit weaponHit) {
		UpdateDamage(weaponHit.Damage, Vector3.zero);
	}
}
