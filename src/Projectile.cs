using UnityEngine;
using Events.Direct;
using Events.Direct.Args;

public class Projectile : MonoBehaviour {

    public float Speed { get; set; }
    public WeaponHit WeaponHit { get; set; }

    // Use this for initialization
    void Start()
    {
        // Velocity is set only once, so Speed must be assigned in the same frame the projectile is
        // instantiated. This needs a Rigidbody on the object.
        GetComponent<Rigidbody>().velocity = transform.forward * Speed;
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Hands the shot's WeaponHit to what it hit.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        var receiver = collision.gameObject.GetComponent<DamageReceiver>();
        if (receiver != null)
        {
            receiver.CauseWeaponDamage(WeaponHit);
        }
    }
}
