// Stand-in for the Detonator explosion package (not the package): plain components that draw nothing.
using UnityEngine;

public class DetonatorComponent : MonoBehaviour {
}

public class DetonatorFireball : DetonatorComponent {
}
