using System;
using UnityEngine;

namespace Events {
	/// <summary>
	/// An action that an event component triggers; FireTrigger tells whatever listens that it ran.
	/// </summary>
	public abstract class ActionBase : MonoBehaviour {
		public event EventHandler Triggered;

		protected bool wasTriggered = false;

		internal abstract void OnTrigger(object sender, EventArgs e);

		internal virtual void Update() {
		}

		protected void FireTrigger(object sender, EventArgs e) {
			if(Triggered != null) {
				Triggered(sender, e);
			}
		}
	}
}
