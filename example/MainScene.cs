using System.Reflection;
using Entity.Common;
using Entity.Player;
using Events.Actions;
using Events.Triggers;
using Items.Weapons.Cannon;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scene "Main" as the scene file would hold it, with its inspector fields and UnityEvents.
/// </summary>
public static class MainScene {
	public static readonly Color TransferOnColor = new Color(0, 1, 0), TransferOffColor = new Color(0.5f, 0.5f, 0.5f);

	public static void Build() {
		GameObject explosion = Prefab(Make("Explosion"));
		explosion.AddComponent<DetonatorFireball>();
		GameObject effect = Prefab(Make("PickupEffect"));

		var manager = Make("GameManager").AddComponent<GameManager>();
		manager.prefabAsteroid1 = Asteroid("Asteroid1", explosion);
		manager.prefabAsteroid2 = Asteroid("Asteroid2", explosion);
		manager.asteroid1Spawns = new[] { Make("Spawn1", null, 0, 0, 8).transform, Make("Spawn2", null, 60, 0, 60).transform };
		manager.asteroid2Spawns = new[] { Make("Spawn3", null, -60, 0, 60).transform, Make("Spawn4", null, 60, 0, -60).transform };
		GameObject messagePanel = Make("MessagePanel");
		manager.messagePanel = messagePanel.AddComponent<MessagePanel>();
		Make("DeathMessage", messagePanel.transform);

		GameObject shot = Prefab(Make("Shot"));
		shot.AddComponent<Projectile>();
		shot.AddComponent<Rigidbody>();
		shot.AddComponent<Collider>();
		GameObject cannon = Prefab(Make("Cannon"));
		var basicCannon = cannon.AddComponent<BasicCannon>();
		basicCannon.shotPrefab = shot;
		basicCannon.projectileSpeed = 40f;
		cannon.AddComponent<AudioSource>();
		Make("WeaponFactory").AddComponent<WeaponFactory>().defaultCannonPrefab = cannon;
		Make("PrefabFactory").AddComponent<PrefabFactory>().shipExplosionPrefab = Prefab(Make("ShipExplosion"));

		GameObject hud = Make("PlayerStatusPanel");
		var playerStatus = hud.AddComponent<PlayerStatusPanel>();
		playerStatus.hullSlider = Make("HullSlider", hud.transform).AddComponent<Slider>();
		playerStatus.txtCargoCapacity = Make("CargoUsed", hud.transform).AddComponent<Text>();
		playerStatus.txtCargoCapacityTotal = Make("CargoTotal", hud.transform).AddComponent<Text>();
		GameObject progressBar = Make("CargoProgressBar", hud.transform);
		playerStatus.circularProgressBar = progressBar.AddComponent<CircularProgressBar>();
		playerStatus.circularProgressBar.image = progressBar.AddComponent<Image>();
		var motherStatus = Make("MotherStatusPanel").AddComponent<MotherStatusPanel>();
		motherStatus.fuelSlider = Make("FuelSlider", motherStatus.transform).AddComponent<Slider>();

		GameObject ship = Make("Ship");
		var shipController = ship.AddComponent<ShipController>();
		Set(shipController, "hullHealthStart", 100f);
		Set(shipController, "weaponSpawn", Make("WeaponSpawn", ship.transform, 0, 0, 2).transform);
		shipController.OnHealthMaxUpdate.AddListener(playerStatus.SetHullMax);
		shipController.OnHealthUpdate.AddListener(playerStatus.SetHull);
		ship.AddComponent<DestroyFractureEffect>().fracturedPrefab = Prefab(Make("ShipFractured"));
		ship.AddComponent<Renderer>();
		ship.AddComponent<Collider>();
		Make("Afterburner", ship.transform);
		Set(Make("CargoHold", ship.transform).AddComponent<CargoHold>(), "capacity", 5);
		GameObject resource = Prefab(Make("Resource"));
		resource.tag = Tags.Pickupable;
		resource.AddComponent<MineResourcePickup>().pickupEffect = effect;
		resource.AddComponent<Collider>();
		var laser = Make("MiningLaser", ship.transform).AddComponent<MiningLaserController>();
		laser.range = 10f;
		laser.mineTime = 0.5f;
		laser.resourcePrefab = resource;
		laser.beam = Make("Beam", laser.transform);
		laser.beam.SetActive(false);

		GameObject mothership = Make("Mothership", null, 0, 0, -30);
		var mother = mothership.AddComponent<MothershipController>();
		Set(mother, "hullHealthStart", 500f);
		Set(mother, "resourcesNeeded", 3);
		Set(mother, "transferOnColor", TransferOnColor);
		Set(mother, "transferOffColor", TransferOffColor);
		mother.hud = motherStatus;
		mother.followTarget = Make("MothershipFollower", null, 0, 0, -30).transform;
		mother.followTarget.gameObject.AddComponent<Rigidbody>().drag = 1f;
		mother.tmpTargetMove = Make("MothershipDestination", null, 0, 0, -300).transform;
		mothership.AddComponent<MeshCollider>();
		mothership.AddComponent<Rigidbody>();
		Make("MotherCargoHold", mothership.transform).AddComponent<CargoHold>();
		GameObject transferArea = Make("TransferArea", mothership.transform);
		transferArea.tag = Tags.CargoHold;
		transferArea.AddComponent<Renderer>();
		transferArea.AddComponent<Collider>();

		Make("Turret", null, 20, 0, 0).AddComponent<TurretController>().tempTarget = ship;
		GameObject weaponPickup = Make("WeaponPickup", null, -10, 0, 0);
		weaponPickup.tag = Tags.Pickupable;
		var pickup = weaponPickup.AddComponent<WeaponPickup>();
		pickup.weaponId = WeaponId.CannonMarkez1;
		pickup.pickupEffect = effect;
		weaponPickup.AddComponent<Collider>();
		Make("ApplicationManager").AddComponent<ApplicationManager>();
		Make("OptionsPanel").AddComponent<ActiveStateToggler>();
	}

	private static GameObject Asteroid(string name, GameObject explosion) {
		GameObject asteroid = Prefab(Make(name));
		asteroid.tag = Tags.Asteroid;
		asteroid.AddComponent<Collider>();
		asteroid.AddComponent<Rigidbody>();
		var explode = asteroid.AddComponent<Explode>();
		explode.explosionPrefab = explosion;
		explode.destructionDelay = 0.1f;
		explode.baseSplashDamage = 15f;
		explode.splashDamageInfluence = 12f;
		asteroid.AddComponent<OnCollisionTrigger>();
		return asteroid;
	}

	private static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0) {
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Keeps the object out of the scene, as Unity keeps a prefab; its copies join the scene.
	/// </summary>
	private static GameObject Prefab(GameObject go) {
		Engine.MakePrefab(go);
		return go;
	}

	/// <summary>
	/// Sets a private serialized field, as Unity's serializer does.
	/// </summary>
	private static void Set(object target, string field, object value) {
		for(var type = target.GetType(); ; type = type.BaseType) {
			FieldInfo info = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if(info != null) {
				info.SetValue(target, value);
				return;
			}
		}
	}
}
