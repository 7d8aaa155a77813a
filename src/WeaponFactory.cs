/*
 * Keeps a static table of weapon descriptors by id and builds weapon GameObjects from prefabs
 * keyed by weapon type. The static constructor fills the descriptor table before first use. The
 * prefab table and the static instance are only set in Awake, so GetWeapon works only after a
 * WeaponFactory in the scene has awoken. GetWeapon instantiates the prefab for the descriptor's
 * type and parents it at the owner's origin. It then sets Owner and the descriptor on the new
 * object's Weapon component.
 */
using Items.Weapons;
using Items.Weapons.Cannon;
using System.Collections.Generic;
using UnityEngine;

public class WeaponFactory : MonoBehaviour
{
    protected static WeaponFactory instance;
    public GameObject defaultCannonPrefab;
    public GameObject slowCannonPrefab;
    public GameObject defaultBeamPrefab;

    /// <summary>
    /// WeaponType has no equality override, so keys match by reference; lookups work because
    /// WeaponType.Cannon is a single shared instance.
    /// </summary>
    private Dictionary<WeaponType, GameObject> prefabMap;

    public static string WEAPON_MARKEZ_1 = "Markez Cannon Mk I";

    /// <summary>
    /// Every lookup for the same id returns the same descriptor object, so changes such as Health
    /// are shared by everything holding it.
    /// </summary>
    private static Dictionary<WeaponId, WeaponDescriptor> weaponMap = new Dictionary<WeaponId, WeaponDescriptor>();
    static WeaponFactory()
    {
        List<WeaponDescriptor> defaultwWeaponDescriptors = new List<WeaponDescriptor>()
        {
            new WeaponDescriptor
            (
                WeaponId.CannonMarkez1,
                WeaponType.Cannon,
                WEAPON_MARKEZ_1,
                baseHitDamageLow: 10,
                baseHitDamageHigh: 12,
                baseFireRate: .3f,
                baseDamagePerSecond: 0f,
                basePrice: 50,
                size: 5
            ),
        };
        foreach (var wd in defaultwWeaponDescriptors)
        {
            weaponMap.Add(wd.WeaponId, wd);
        }
    }

    void Awake()
    {
        instance = this;
        prefabMap = new Dictionary<WeaponType, GameObject>
        {
            { WeaponType.Cannon, this.defaultCannonPrefab }
        };
    }

    public static WeaponDescriptor GetWeaponDescriptor(WeaponId weaponId)
    {
        if (weaponId == WeaponId.None) return null;
        // An id that is not in the table throws KeyNotFoundException.
        return weaponMap[weaponId];
    }

    public static Weapon GetWeapon(WeaponDescriptor descriptor, GameObject parent)
    {
        Debug.Log("GetWeapon: " + descriptor + " - " + parent);
        GameObject go = WeaponFactory.CreateWeaponGameObject(descriptor, parent);
        Debug.Log("GetWeapon GO: " + go);
        Weapon w = go.GetComponent<Weapon>();
        Debug.Log("Weapon: " + w);
        w.Owner = parent;
        w.SetDescriptor(descriptor);
        return w;
    }

    private static GameObject CreateWeaponGameObject(WeaponDescriptor descriptor, GameObject parent)
    {
        Debug.Log("CreateWeaponGameObject: " + descriptor);
        var go = CreateWeaponGameObject(descriptor);

        if (go)
        {
            go.transform.parent = parent.transform;
            // Places the weapon at the parent's origin.
            go.transform.localPosition = Vector3.zero;
            return go;
        }
        else
        {
            Debug.Log("CreateWeaponGameObject NULL ");
        }
        return null;
    }

    private static GameObject CreateWeaponGameObject(WeaponDescriptor descriptor)
    {
        GameObject prefab = instance.prefabMap[descriptor.Type];
        return Instantiate(prefab);
    }
}
