/*
 * Checks the single rules that the jobs rest on against an empty scene, which the constructor
 * registers and starts so that tests see no Main objects; only the cannon test builds a Host for
 * the full game. Recorder opens DestroyableEntity's protected hull and destroy hooks to the tests.
 */
using System.Collections.Generic;
using System.Linq;
using Entity.Common;
using Items;
using Items.Weapons;
using Items.Weapons.Cannon;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on.
/// </summary>
public class RuleTests {
	private class Recorder : DestroyableEntity {
		public readonly List<string> Steps = new List<string>();
		public GameObject explosion;

		public Recorder() {
			hullHealthCurrent = 10;
		}

		public float Hull { get { return hullHealthCurrent; } }

		public void Damage(float damage) {
			UpdateDamage(damage, Vector3.zero);
		}

		/// <summary>
		/// Both hooks log whether the explosion clone exists yet, which proves it spawns between
		/// start and end.
		/// </summary>
		protected override void StartDestroyEntity() {
			Steps.Add("start, exploded " + (GameObject.Find("Boom(Clone)") != null));
		}

		protected override GameObject GetExplosionEffectPrefab() {
			return explosion;
		}

		protected override void EndDestroyEntity() {
			Steps.Add("end, exploded " + (GameObject.Find("Boom(Clone)") != null));
		}
	}

	public RuleTests() {
		Engine.Scenes["Empty"] = () => { };
		Engine.Start("Empty");
	}

	[Fact]
	public void DamageTakesHullAndDestroysOnceAtZero() {
		var entity = new GameObject("Entity").AddComponent<Recorder>();
		entity.explosion = new GameObject("Boom");
		Engine.MakePrefab(entity.explosion);
		entity.Damage(4);
		Assert.Equal(6, entity.Hull);
		Assert.Empty(entity.Steps);
		// A hit of 10 on 6 left clamps hull at 0 and destroys; the later hit of 5 adds no second
		// pair of steps.
		entity.Damage(10);
		entity.Damage(5);
		Assert.Equal(0, entity.Hull);
		Assert.Equal(new[] { "start, exploded False", "end, exploded True" }, entity.Steps);
	}

	[Fact]
	public void CargoHoldStoresWhatFitsAndGivesTheLastOneFirst() {
		var hold = new GameObject("Hold").AddComponent<CargoHold>();
		hold.Capacity = 5;
		var added = new List<CargoStorable>();
		var changes = new List<string>();
		hold.OnCargoAdded.AddListener(added.Add);
		hold.OnCargoCapacityChanged.AddListener((used, capacity) => changes.Add(used + "/" + capacity));
		// 2 plus 3 fills capacity 5 exactly, so a further 1 is refused and raises no event.
		CargoStorable small = new MineResourceDescriptor(2), large = new MineResourceDescriptor(3);
		Assert.True(hold.IsEmpty());
		Assert.Null(hold.PeekLast());
		Assert.True(hold.Store(small));
		Assert.True(hold.Store(large));
		Assert.True(hold.IsFull());
		Assert.False(hold.CanStore(new MineResourceDescriptor(1)));
		Assert.False(hold.Store(new MineResourceDescriptor(1)));
		Assert.Same(large, hold.PeekLast());
		Assert.Same(large, hold.Retrieve(hold.PeekLast()));
		Assert.Equal(2, hold.CapacityUsed);
		Assert.False(hold.IsFull());
		Assert.Equal(new[] { small, large }, added);
		Assert.Equal(new[] { "2/5", "5/5", "2/5" }, changes);
	}

	[Fact]
	public void CannonUpgradeLevelShortensItsCooldown() {
		var host = new Host();
		var cannon = Host.Find("Cannon(Clone)").GetComponent<BasicCannon>();
		// At Level4 the cooldown ends within one frame: the second fire in the same frame is
		// blocked, and the third, a frame later, shoots.
		cannon.SetUpgradeLevel(UpgradeLevel.Level4);
		host.Execute("fire");
		host.Execute("fire");
		host.Execute("frames 1");
		host.Execute("fire");
		Assert.Equal(2, JobTests.Count("Shot(Clone)"));
	}

	[Fact]
	public void DamageRangeExcludesItsUpperBound() {
		// 200 rolls of 10 to 12 give only 10 and 11.
		var rolls = Enumerable.Range(0, 200).Select(i => new DamageRange(10, 12).GetRandomDamage()).Distinct().OrderBy(d => d);
		Assert.Equal(new[] { 10, 11 }, rolls);
	}

	[Fact]
	public void InterceptTimeHandlesStillTargetsNoSolutionAndTwoRoots() {
		// A still target gives 0, as does a speed-1 shot against a target leaving at 5, which has
		// no solution.
		Assert.Equal(0f, TargettingCannon.FirstOrderInterceptTime(13, new Vector3(10, 0, 0), Vector3.zero));
		Assert.Equal(0f, TargettingCannon.FirstOrderInterceptTime(1, new Vector3(10, 0, 0), new Vector3(5, 0, 0)));
		// With the target at (10,0,0) moving 5 along y and speed 13, 100 + 25t² = 169t² gives t =
		// 10/12 ≈ 0.833, and the intercept's y is 5 × 0.833 ≈ 4.167.
		Assert.Equal(0.833f, TargettingCannon.FirstOrderInterceptTime(13, new Vector3(10, 0, 0), new Vector3(0, 5, 0)), 3);
		Assert.Equal(4.167f, TargettingCannon.FirstOrderIntercept(Vector3.zero, Vector3.zero, 13, new Vector3(10, 0, 0), new Vector3(0, 5, 0)).y, 3);
	}

	[Fact]
	public void WeaponFactoryGivesNoDescriptorForNone() {
		Assert.Null(WeaponFactory.GetWeaponDescriptor(WeaponId.None));
	}
}
