using UnityEngine;

namespace Entity.Common {
	/// <summary>
	/// Breaks the entity up: the fractured model takes its place and its own renderer is hidden.
	/// </summary>
	public class DestroyFractureEffect : MonoBehaviour {
		public GameObject fracturedPrefab;

		public void Fracture() {
			Instantiate(fracturedPrefab, transform.position, transform.rotation);
			GetComponent<Renderer>().enabled = false;
		}
	}
}
