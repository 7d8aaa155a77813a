/*
 * Extends the basic cannon with lead aiming: ShootAt predicts where a moving rigidbody will be
 * when a shot of the configured speed can reach it, and rotates the new shot toward that point.
 * The fire cooldown, shot creation and projectile setup come from the base class. When the solver
 * finds no usable positive intercept time, it returns zero, which aims at the target's current
 * position.
 */
using UnityEngine;

namespace Items.Weapons.Cannon
{
    public class TargettingCannon : BasicCannon, Descriptorable<WeaponDescriptor>, Weapon, WeaponTargetting
    {
        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {

        }

        public void ShootAt(Rigidbody target)
        {

            if (this.checkAndUpdateFire())
            {
                GameObject shotInstance;
                if (target != null)
                {
                    // Shooter velocity is passed as zero, so the cannon's own motion does not
                    // enter the lead.
                    Vector3 leadVector = TargettingCannon.FirstOrderIntercept(projectileSpawnPoint.position, Vector3.zero, projectileSpeed, target.position, target.GetComponent<Rigidbody>() ? target.GetComponent<Rigidbody>().velocity : Vector3.zero);
                    Debug.DrawRay(projectileSpawnPoint.position, leadVector - projectileSpawnPoint.position, Color.red, 1f);
                    Quaternion leadRotation = Quaternion.LookRotation(leadVector - projectileSpawnPoint.position, Vector3.up);
                    shotInstance = this.InstatiateShot(projectileSpawnPoint.position, leadRotation);
                }
                else
                {
                    shotInstance = this.InstatiateShot(projectileSpawnPoint.position, projectileSpawnPoint.rotation);
                }
                this.CreateProjectile(shotInstance);
                GetComponent<AudioSource>().Play();
            }
        }

        /// <summary>
        /// Returns the aim point, which is the target position plus the relative velocity times the
        /// intercept time. For example, a target at (10,0,0) moving at (0,0,5), with shot speed 13,
        /// gives t of about 0.833 and an aim point of (10,0,4.17).
        /// </summary>
        public static Vector3 FirstOrderIntercept
        (
            Vector3 shooterPosition,
            Vector3 shooterVelocity,
            float shotSpeed,
            Vector3 targetPosition,
            Vector3 targetVelocity
        )
        {
            Vector3 targetRelativePosition = targetPosition - shooterPosition;
            Vector3 targetRelativeVelocity = targetVelocity - shooterVelocity;
            float t = FirstOrderInterceptTime
            (
                shotSpeed,
                targetRelativePosition,
                targetRelativeVelocity
            );
            return targetPosition + t * (targetRelativeVelocity);
        }

        /// <summary>
        /// Solves |p + v t| = s t for the earliest positive t, which expands to (v·v − s²)t² +
        /// 2(v·p)t + p·p = 0, with a, b and c as below. In the example above, a = 25 − 169 = −144,
        /// b = 0 and c = 100; the determinant is 57600 and the roots are −0.833 and 0.833, so 0.833
        /// is returned.
        /// </summary>
        public static float FirstOrderInterceptTime
        (
            float shotSpeed,
            Vector3 targetRelativePosition,
            Vector3 targetRelativeVelocity
        )
        {
            float velocitySquared = targetRelativeVelocity.sqrMagnitude;
            // A nearly stationary target needs no lead, and zero time means aiming at its current
            // position.
            if (velocitySquared < 0.001f)
                return 0f;

            float a = velocitySquared - shotSpeed * shotSpeed;

            //handle similar velocities
            if (Mathf.Abs(a) < 0.001f)
            {
                // With a near zero the quadratic becomes linear, b t + c = 0, which gives t = −c /
                // b.
                float t = -targetRelativePosition.sqrMagnitude/
                (
                    2f * Vector3.Dot
                    (
                        targetRelativeVelocity, 
                        targetRelativePosition
                    )
                );
                return Mathf.Max(t, 0f); //don't shoot back in time
            }

            float b = 2f * Vector3.Dot(targetRelativeVelocity, targetRelativePosition);
            float c = targetRelativePosition.sqrMagnitude;
            float determinant = b * b - 4f * a * c;

            // Both roots are checked because either may be negative, and a negative time lies in
            // the past. When neither root is positive, the result clamps to zero.
            if (determinant > 0f)
            { //determinant > 0; two intercept paths (most common)
                float t1 = (-b + Mathf.Sqrt(determinant)) / (2f * a);
                float t2 = (-b - Mathf.Sqrt(determinant)) / (2f * a);
                if (t1 > 0f)
                {
                    if (t2 > 0f)
                        return Mathf.Min(t1, t2); //both are positive
                    else
                        return t1; //only t1 is positive
                }
                else
                    return Mathf.Max(t2, 0f); //don't shoot back in time
            }
            else if (determinant < 0f) //determinant < 0; no intercept path
                return 0f;
            else //determinant = 0; one intercept path, pretty much never happens
                return Mathf.Max(-b / (2f * a), 0f); //don't shoot back in time
        }

        /// <summary>
        /// Computes the same lead from a supplied target velocity. When a ≥ 0 the target is at
        /// least as fast as the shot, so it logs an error and returns the target's current
        /// position.
        /// </summary>
        private static Vector3 CalculateLead(Rigidbody target, Vector3 startPosition, Vector3 targetVelocity, float projectileSpeed)
        {
            Vector3 relativePosition = target.position - startPosition;

            float a = targetVelocity.sqrMagnitude - projectileSpeed * projectileSpeed;
            float b = 2 * Vector3.Dot(relativePosition, targetVelocity);
            float c = relativePosition.sqrMagnitude;

            if (a >= 0.0f)
            {
                Debug.LogError("No solution exists");
                return target.position;
            }

            float det = Mathf.Sqrt(b * b - 4 * a * c);
            float time1 = (-b + det) / (2 * a);
            float time2 = (-b - det) / (2 * a);

            float predictionTime = time1 < 0.0f ? time2 : time1;

            return target.position + targetVelocity * predictionTime;
        }
    }
}
