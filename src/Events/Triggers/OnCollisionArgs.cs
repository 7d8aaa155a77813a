/*
 * Event data wrapping a Unity Collision, set once in the constructor.
 */
using System;
using UnityEngine;

namespace Events.Triggers {
	public class OnCollisionArgs : EventArgs {
		public OnCollisionArgs(Collision collision) {
			Collision = collision;
		}

		public Collision Collision { get; private set; }
	}
}
