using UnityEngine;

/// <summary>
/// Hands out the effect prefabs. Prefabs come only from the instance set in Awake.
/// </summary>
public class PrefabFactory : MonoBehaviour
{
    protected static PrefabFactory instance;
    public GameObject shipExplosionPrefab;

    void Awake()
    {
        instance = this;
    }

    public static GameObject GetPrefabShipExplosion()
    {
        return instance.shipExplosionPrefab;
    }
}
