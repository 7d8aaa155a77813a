using UnityEngine;
using Events.Direct;
using Events.Direct.Args;
using Events.Triggers;

namespace Events.Actions {
	/// <summary>
	/// Script that checks for a collision and then initiate an explosion. Note that the object with this script NEEDS a collider AND it needs the 
	/// event object sent by it's event component set to collide.
	/// </summary>
	public class Explode : ActionBase {
		/// <summary>
		/// The prefab that gets instantiated once this action is triggered.
		/// </summary>
		[Tooltip("The prefab that gets instantiated once this action is triggered.")]
		public GameObject explosionPrefab;

		/// <summary>
		/// When triggered this script destroys the gameobject. Use this to introduce a delay for the destruction. Any value bigger than 0 will make it wait at least one frame.
		/// This way you can ensure that other things that need to be done this frame will be doen first.
		/// </summary>
		[Tooltip("When triggered this script destroys the gameobject. Use this to introduce a delay for the destruction. Any value bigger than 0 will make it wait at least one frame. This way you can ensure that other things that need to be done this frame will be doen first.")]
		public float destructionDelay;

		public float baseSplashDamage;
		public float splashDamageInfluence;

		private GameObject detonatorExplosion;
		private DetonatorComponent detonatorComponent; // the main script of the explosion prefab, so that we can access it's parameters
		private Vector3 explosionMoveToPosition; // used to adjust the position of the explosion (so that we can move it towards the player if he shoots it)

		internal override void OnTrigger(object sender, System.EventArgs e) {
			// wasTriggered makes the explosion happen only once, even if more collisions arrive
			// before destruction.
			if(wasTriggered == false && base.enabled == true) {
				// The cast throws unless the sender's args are OnCollisionArgs, so the trigger
				// must be a collision event.
				Collision collision = ((OnCollisionArgs)e).Collision; //sets the variable Collision to the object that has been collided with

				Debug.Log("Explode: Yes explode, collision GO: " + collision.gameObject);

				wasTriggered = true;
				
				// instantiate explosion
				detonatorExplosion = Instantiate(explosionPrefab, transform.position, Quaternion.identity);
				// The prefab needs a DetonatorFireball; without it Update never moves the
				// explosion.
				detonatorComponent = detonatorExplosion.GetComponent<DetonatorFireball>();
				// set position start values so that the explosion's position can be adjusted slowly if this is needed (i.e.if the player moves towards it)
				explosionMoveToPosition = detonatorExplosion.transform.position + Vector3.one;

				// Splash is applied before this object is destroyed, so the sphere is centred on
				// where it was.
				CauseSplashDamage();

				FireTrigger(this, System.EventArgs.Empty);

				// A delay above zero keeps the object alive for at least one more frame.
				Destroy(gameObject, destructionDelay);
			}
		}

		internal override void Update() {
			if(wasTriggered && detonatorExplosion && detonatorComponent) {
				// ADJUST THE POSITION OF THE EXPLOSION
				detonatorExplosion.transform.position = Vector3.Lerp(detonatorExplosion.transform.position, explosionMoveToPosition, Time.deltaTime);
			}
		}

		private void CauseSplashDamage() {
			// Every collider inside the radius with a DamageReceiver takes the same full damage,
			// with no falloff. A receiver with several colliders is hit once per collider.
			var colliders = Physics.OverlapSphere(transform.position, this.splashDamageInfluence);
			foreach(var collider in colliders) {
				var d = collider.GetComponent<DamageReceiver>();
				if(d != null) {
					Debug.Log("Explode: NEARBY splash: " + collider.gameObject);
					d.CauseSplashDamage(new SplashDamage(baseSplashDamage));
				}
			}
		}

		private void OnDrawGizmos() {
			Gizmos.DrawWireSphere(transform.position, splashDamageInfluence);
		}
	}
}
