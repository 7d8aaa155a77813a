using UnityEngine;

namespace Events.Triggers {
	/// <summary>
	/// The event component set to collide: a collision triggers every action on its object.
	/// </summary>
	public class OnCollisionTrigger : MonoBehaviour {
		void OnCollisionEnter(Collision collision) {
			foreach(var action in GetComponents<ActionBase>()) {
				action.OnTrigger(this, new OnCollisionArgs(collision));
			}
		}
	}
}
