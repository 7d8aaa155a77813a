/*
 * Declares Entity, an empty MonoBehaviour with no members of its own.
 */
using UnityEngine;

namespace Entity {
	public class Entity : MonoBehaviour{
	}
}
