/*
 * Drives the player ship. Start gathers the cargo hold, mothership, mining laser, afterburner, a
 * factory-built cannon and the HUD, then sends the starting cargo and hull values to the HUD and
 * the health events. Triggers put pickups into the cargo hold and switch the mothership's transfer
 * area. Collisions, splash hits and weapon hits all lead into UpdateDamage, which sends out the
 * new hull health. TransferCargo adds Time.deltaTime on each call, so a transfer follows real time
 * only if MineOrTransfer runs once per frame while the input is held. StopMineOrTransfer resets
 * that progress.
 */
using UnityEngine;
using UnityEngine.UI;
using Entity.Common;
using Events.Direct;
using Events.Direct.Args;

namespace Entity.Player {
	/// <summary>
	/// Start fetches the DestroyFractureEffect that this attribute guarantees.
	/// </summary>
	[RequireComponent(typeof(DestroyFractureEffect))]
	public class ShipController : DestroyableEntity, DamageReceiver {
		[Header("Cargo")]
		[SerializeField]
		private float cargoSizeMax = 5f;
		[SerializeField]
		private float cargoSizeCurrent;
		/// <summary>
		/// Counts as seconds per unit of cargo size. With 1f, an item of size 3 needs more than 3
		/// seconds of held transfer.
		/// </summary>
		[SerializeField]
		private float cargoTransferTime = 1f;
		/// <summary>
		/// Zero means no item is being transferred, and TransferCargo tests for zero to start the
		/// HUD progress.
		/// </summary>
		[SerializeField, ReadOnly]
		private float cargoTransferTimer = 0;
		private MiningLaserController miningLaser;
		private CargoHold cargoHold;
		private PlayerStatusPanel hud;
		private CircularProgressBar progressBarCargoTransfer;
		private Text txtCargoCapacity, txtCargoCapacityTotal;
		private GameObject afterburner;

		[Header("Weapons")]
		[SerializeField]
		private Transform weaponSpawn;
		[SerializeField]
		private Weapon weapon;

		// Mothership transfer
		private MothershipController mothership;
		[Space(4), Header("Mothership"), SerializeField, ReadOnly]
		private bool transferToMotherAvailable = false;

		void Start() {
			hullHealthCurrent = hullHealthStart;

			cargoHold = GetComponentInChildren<CargoHold>();

			mothership = FindObjectOfType<MothershipController>();
			miningLaser = GetComponentInChildren<MiningLaserController>();

			// Needs a child named "Afterburner". If there is none, Find returns null and reading
			// .gameObject throws.
			afterburner = transform.Find("Afterburner").gameObject;

			weapon = WeaponFactory.GetWeapon(WeaponFactory.GetWeaponDescriptor(WeaponId.CannonMarkez1), gameObject);
			weapon.SetProjectileSpawn(weaponSpawn);
			weapon.Owner = gameObject;

			// Needs active scene objects named PlayerStatusPanel and CargoProgressBar.
			hud = GameObject.Find("PlayerStatusPanel").GetComponent<PlayerStatusPanel>();
			hud.SetCargoCapacity(cargoHold.Capacity);
			hud.SetCargoUsed(cargoHold.CapacityUsed);
			// These fire after hullHealthCurrent is set, so listeners receive the starting health.
			OnHealthMaxUpdate.Invoke(hullHealthStart);
			OnHealthUpdate.Invoke(hullHealthCurrent);

			progressBarCargoTransfer = GameObject.Find("CargoProgressBar").GetComponent<CircularProgressBar>();
			destroyFractureEffect = GetComponent<DestroyFractureEffect>();
		}

		void OnTriggerEnter(Collider other) {
			if(other.tag == Tags.Pickupable) {
				PickupItems(other.gameObject.GetComponent<Pickupable>());
			}

			if(other.tag == Tags.CargoHold) {
				transferToMotherAvailable = true;
				mothership.ToggleTransferArea(transferToMotherAvailable);
			}
		}

		void OnTriggerExit(Collider other) {
			if(other.tag == Tags.CargoHold) {
				transferToMotherAvailable = false;
				mothership.ToggleTransferArea(transferToMotherAvailable);
			}
		}

		void OnCollisionEnter(Collision collision) {
			// Collisions after destruction are ignored.
			if(!destroyed) {
				Debug.Log("on coll: " + gameObject + " collided: " + collision.gameObject);
				var projectile = collision.gameObject.GetComponent<Projectile>();
				// A projectile collision is only logged and applies no damage on this path.
				if(projectile != null) {
					Debug.Log("!!!Projectile collide! " + projectile.WeaponHit);
				}
				else {
					float dmg = Util.CollisionUtils.CalculateDamageFromCollision(collision);
					Debug.Log("COLLISION damage (player): " + dmg + " before applied: " + hullHealthCurrent);

					// Collision damage passes the ship's own position, while splash hits and
					// weapon hits pass Vector3.zero.
					UpdateDamage(dmg, transform.position);
				}
			}
		}

		protected internal override void UpdateDamage(float damage, Vector3 position) {
			// The base applies the damage first, so the event reports the reduced health.
			base.UpdateDamage(damage, position);
			OnHealthUpdate.Invoke(hullHealthCurrent);
		}

		protected internal override void StartDestroyEntity() {
			afterburner.SetActive(false);
			miningLaser.StopMine();
		}

		protected internal override void EndDestroyEntity() {
			GameManager.Instance.Killed();
		}

		protected internal override GameObject GetExplosionEffectPrefab() {
			return PrefabFactory.GetPrefabShipExplosion();
		}

		/// <summary>
		/// PickedUp is called only when storing succeeded, so an item the hold cannot take stays in
		/// the world.
		/// </summary>
		private void PickupItems(Pickupable pickupable) {
			bool pickedUp = false;
			switch(pickupable.PickupableType) {
				case PickupableType.MineResource:
					if(pickupable is CargoStorable) {
						// The stored cargo is the pickup's MineResourceDescriptor, not the pickup
						// object.
						var descriptorable = pickupable as Items.Descriptorable<Items.MineResourceDescriptor>;
						CargoStorable cargo = descriptorable.GetDescriptor();
						if(cargoHold.CanStore(cargo)) {
							pickedUp = cargoHold.Store(cargo);
							UpdateCargoCapacityText();
						}
					}
					break;
				case PickupableType.Weapon:
					Debug.Log("PICKUP Weapon NOT IMPLEMENTED YET");
					var holdWeapon = GetComponentInChildren<CargoHold>();
					var descriptorableWeapon = pickupable as Items.Descriptorable<WeaponDescriptor>;
					if(holdWeapon.CanStore(descriptorableWeapon.GetDescriptor())) {
						holdWeapon.Store(descriptorableWeapon.GetDescriptor());
						pickedUp = true;
					}
					break;
				default:
					break;
			}

			if(pickedUp) {
				pickupable.PickedUp();
			}

		}

		/// <summary>
		/// Moves the most recently stored item to the mothership's hold once the timer passes
		/// cargoTransferTime × size. Each completion moves a single item and then resets the timer.
		/// </summary>
		public void TransferCargo() {
			if(transferToMotherAvailable && !cargoHold.IsEmpty()) {
				CargoStorable cargo = cargoHold.PeekLast();
				// If the mothership's hold cannot take the item, the timer is not advanced and no
				// progress is shown.
				if(cargo != null && mothership.CargoHold.CanStore(cargo)) {
					// start timer
					if(cargoTransferTimer == 0) {
						hud.StartProgress(cargoTransferTime * cargo.Size);
					}

					cargoTransferTimer += Time.deltaTime;
					if(cargoTransferTimer > (cargoTransferTime * cargo.Size)) {
						cargo = cargoHold.Retrieve(cargo);
						mothership.CargoHold.Store(cargo);
						UpdateCargoCapacityText();

						// Resetting to zero lets the next call start progress for the next item.
						StopCargoTransfer();
					}
				}
			}
		}

		private void UpdateCargoCapacityText() {
			hud.SetCargoUsed(cargoHold.CapacityUsed);
		}

		private void StopCargoTransfer() {
			cargoTransferTimer = 0;
			hud.StopProgress();
		}

		public void MineOrTransfer() {
			if(!destroyed) {
				// The laser fires only outside the transfer zone. Inside it, the laser is stopped
				// and TransferCargo does the work.
				if(miningLaser.CanMine() && !transferToMotherAvailable) {
					miningLaser.Mine();
				} else {
					miningLaser.StopMine();
				}

				TransferCargo();
			}
		}

		/// <summary>
		/// Releasing the input throws away any partial transfer time, so the item starts again from
		/// zero.
		/// </summary>
		public void StopMineOrTransfer() {
			miningLaser.StopMine();
			StopCargoTransfer();
		}

		public void FireWeaponOne() {
			weapon.ShootOnce(null);
		}

		public void CauseSplashDamage(SplashDamage splash) {
			Debug.Log("SPLASH damage: " + splash.Damage + " before applied: " + hullHealthCurrent);
			UpdateDamage(splash.Damage, Vector3.zero);
		}

		public void CauseWeaponDamage(WeaponHit weaponHit) {
			UpdateDamage(weaponHit.Damage, Vector3.zero);
		}
	}
}
