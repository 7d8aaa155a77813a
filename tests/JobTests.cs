/*
 * Plays the game's jobs end to end: each test sends text commands to a Host, then checks the
 * Engine scene, the components and the status line from host.Screen(). xUnit makes a new class
 * instance for each test, so each test gets its own Host, and Count is internal so RuleTests can
 * reuse it.
 */
using System.Linq;
using Entity.Player;
using Items.Weapons.Cannon;
using UnityEngine;
using Xunit;

// The stand-in's scene and clock are static, as Unity's are.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job, played through the example's host on the scene "Main".
/// </summary>
public class JobTests {
	private readonly Host host = new Host();

	private void Play(params string[] lines) {
		foreach(var line in lines) {
			host.Execute(line);
		}
	}

	internal static int Count(string name) {
		return Engine.Objects.Count(go => go.name == name);
	}

	private static CargoHold ShipHold() {
		return Host.Find("Ship").GetComponentInChildren<CargoHold>();
	}

	[Fact]
	public void StartSpawnsAsteroidsFitsTheCannonAndFillsTheHud() {
		// Both sides are compared as sorted strings, so each spawn point must hold one asteroid,
		// in any order.
		var spawns = new[] { "Spawn1", "Spawn2", "Spawn3", "Spawn4" }.Select(s => Host.Find(s).transform.position.ToString());
		var asteroids = Engine.Objects.Where(go => go.tag == Tags.Asteroid).Select(go => go.transform.position.ToString());
		Assert.Equal(spawns.OrderBy(p => p), asteroids.OrderBy(p => p));
		Assert.Equal(WeaponFactory.WEAPON_MARKEZ_1, Host.Find("Ship").GetComponentInChildren<BasicCannon>().GetDescriptor().Name);
		Assert.StartsWith("hull 100/100 | cargo 0 / 5 | fuel 0/3 | transfer area off", host.Screen());
	}

	[Fact]
	public void FireShootsOneShotAlongTheShipWithACooldown() {
		// No frame passes between the two fires, so the cooldown blocks the second.
		Play("fire", "fire");
		Assert.Equal(1, Count("Shot(Clone)"));
		Assert.Equal(new Vector3(0, 0, 40), Host.Find("Shot(Clone)").GetComponent<Rigidbody>().velocity);
		Assert.True(Host.Find("Cannon(Clone)").GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void MiningMakesOneResourcePerMineTimeOnlyNearAnAsteroid() {
		Play("mine 60");
		Assert.Equal(2, Count("Resource(Clone)"));
		// The resource appears at Spawn1, and the beam is off once mining ends.
		Assert.Equal(Host.Find("Spawn1").transform.position, Host.Find("Resource(Clone)").transform.position);
		Assert.False(Host.Find("Beam").activeSelf);
		// After moving 100 along z, mining adds nothing, so the count stays at 2.
		Play("move 0 0 100", "mine 60");
		Assert.Equal(2, Count("Resource(Clone)"));
	}

	[Fact]
	public void PickupsGoIntoTheHoldUntilItIsFull() {
		Play("mine 30", "touch Resource(Clone)");
		Assert.Equal(0, Count("Resource(Clone)"));
		Assert.Equal(1, ShipHold().CapacityUsed);
		Assert.Contains("cargo 1 / 5", host.Screen());
		// With 1 of 5 used, the weapon pickup is refused; once the hold is emptied it fits and
		// fills all 5, so the next resource stays lying in the scene.
		Play("touch WeaponPickup");
		Assert.Equal(1, Count("WeaponPickup"));
		ShipHold().Retrieve(ShipHold().PeekLast());
		Play("touch WeaponPickup", "mine 30", "touch Resource(Clone)");
		Assert.Equal(0, Count("WeaponPickup"));
		Assert.Equal(1, Count("Resource(Clone)"));
		Assert.Equal(5, ShipHold().CapacityUsed);
	}

	[Fact]
	public void CargoTransferFuelsTheMothershipWhichMovesOffOnceFull() {
		var ship = Host.Find("Ship").GetComponent<ShipController>();
		Play("mine 80", "touch Resource(Clone)", "touch Resource(Clone)", "touch Resource(Clone)", "touch TransferArea");
		// Each step mines or transfers and then runs one frame; 25 steps bring the first unit to
		// progress 0.50.
		for(int i = 0; i < 25; i++) {
			ship.MineOrTransfer();
			Engine.Frame();
		}
		Assert.Contains("cargo 3 / 5 | fuel 0/3 | transfer area on | progress 0.50", host.Screen());
		// 26 more finish that unit: cargo drops to 2, fuel rises to 1 and progress goes back to
		// 0.00.
		Play("mine 26");
		Assert.Contains("cargo 2 / 5 | fuel 1/3 | transfer area on | progress 0.00", host.Screen());
		Play("mine 110", "leave TransferArea");
		Assert.Contains("cargo 0 / 5 | fuel 3/3 | transfer area off", host.Screen());
		Assert.True(Host.Find("MothershipFollower").GetComponent<Rigidbody>().velocity.z < -1f);
	}

	[Fact]
	public void CollisionSplashAndWeaponHitsLowerTheHullSlider() {
		// A relative speed of 20 costs 35 hull, taking it from 100 to 65.
		Play("hit Ship Asteroid1(Clone) 20");
		Assert.StartsWith("hull 65/100", host.Screen());
		// Weapon damage is rolled, so two results are accepted.
		Play("fire", "hit Ship Shot(Clone) 1");
		Assert.Matches("^hull (54|55)/100", host.Screen());
	}

	[Fact]
	public void AnAsteroidExplodesOnceWhenHitAndSplashesOnlyWhatIsNear() {
		float motherHull = 0;
		Host.Find("Mothership").GetComponent<MothershipController>().OnHealthUpdate.AddListener(hull => motherHull = hull);
		// Two hits give one explosion, and its splash costs the nearby ship 15 hull.
		Play("hit Mothership Asteroid1(Clone) 10", "hit Mothership Asteroid1(Clone) 10");
		Assert.Equal(1, Count("Explosion(Clone)"));
		Assert.StartsWith("hull 85/100", host.Screen());
		Assert.Equal(480f, motherHull);
		// Five frames later only the exploded asteroid is gone, so 3 of the 4 remain.
		Play("frames 5");
		Assert.Equal(3, Engine.Objects.Count(go => go.tag == Tags.Asteroid));
	}

	[Fact]
	public void DeathShowsTheMessageAndRStartsAFreshScene() {
		GameObject ship = Host.Find("Ship");
		// R while alive does not reload, and the ship survives.
		Play("key R", "frames 1");
		Assert.True(ship);
		Play("hit Ship Mothership 100");
		Assert.Contains("hull 0/100", host.Screen());
		Assert.Contains("death message shown", host.Screen());
		Assert.Equal(1, Count("ShipExplosion(Clone)"));
		Assert.False(ship.GetComponent<Renderer>().enabled);
		// After death R loads a fresh scene: the old ship reference now equals null, and the new
		// ship can die and show the message again.
		Play("key R", "frames 1");
		Assert.StartsWith("hull 100/100 | cargo 0 / 5 | fuel 0/3 | transfer area off | progress 0.00 | death message hidden | asteroids 4", host.Screen());
		Assert.True(ship == null);
		Play("hit Ship Mothership 100");
		Assert.Contains("death message shown", host.Screen());
	}

	[Fact]
	public void TheTurretTurnsTowardItsTarget() {
		Transform turret = Host.Find("Turret").transform;
		// The turret turns gradually: its forward x is about -0.64 after 49 frames, and it points
		// fully along -x after 70 more.
		Play("frames 49");
		Assert.Equal(-0.64f, turret.forward.x, 2);
		Play("frames 70");
		Assert.Equal(new Vector3(-1, 0, 0).ToString(), turret.forward.ToString());
	}

	[Fact]
	public void ToggleAndQuitButtons() {
		Play("toggle OptionsPanel");
		Assert.False(Host.Find("OptionsPanel").activeSelf);
		Play("toggle OptionsPanel");
		Assert.True(Host.Find("OptionsPanel").activeSelf);
		Assert.False(host.Execute("quit"));
	}
}
