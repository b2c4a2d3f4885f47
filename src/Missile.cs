/*
 * Rigidbody projectile that launches forward at missileSpeed and can steer toward a target set
 * through setTarget. It explodes on contact or after two seconds, first sending Stun and Drop to
 * whatever it hit. Objects carrying Deflect are passed over, and their own handler reverses the
 * missile's velocity.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[Serializable]
public class Missile : MonoBehaviour
{
    public float power;
    public float missileSpeed;
    public float homingRate;
    public GameObject explosion;
    public Missile()
    {
        power = 1000;
        missileSpeed = 30f;
    }
    
    public void Awake()
    {
        rigidbody.velocity = transform.forward * missileSpeed;
        StartCoroutine_Auto(TimeoutDeath());
    }
    
    public System.Collections.IEnumerator TimeoutDeath()
    {
        yield return new WaitForSeconds(2);
        Explode();
    }
    
    public void Explode()
    {
        if (explosion != null)
        {
            Instantiate(explosion, transform.position, transform.rotation);
        }
        Destroy(gameObject);
    }
    
    public void OnCollisionEnter(Collision collisionInfo)
    {
        var other = collisionInfo.gameObject;
        if (other.GetComponent(typeof(Deflect)))
        {
            return;
        }
        other.SendMessageUpwards("Stun", null, SendMessageOptions.DontRequireReceiver);
        other.SendMessageUpwards("Drop", null, SendMessageOptions.DontRequireReceiver);
        Explode();
    }
    
    public void setTarget(GameObject other)
    {
        enemy = other;
    }
    
    public void FixedUpdate()
    {
        if (enemy == null)
        {
            return;
        }
        var target = enemy.transform.position - transform.position;
        // This is the yaw measured from +z toward +x, matching Unity's y rotation, so a target
        // straight along +x gives 90 degrees.
        var newAngle = Mathf.Atan2(target.x, target.z) * Mathf.Rad2Deg;
        var currentAngle = transform.eulerAngles.y;
        var deltaAngle = Mathf.DeltaAngle(currentAngle, newAngle);
        // The turn is capped at homingRate per second times the step time. The constructor does
        // not set homingRate, so unless it is assigned it is 0 and no turning is allowed.
        var deltaAngleClamp = Mathf.Clamp(deltaAngle, Time.deltaTime * -homingRate, Time.deltaTime * homingRate);
        rigidbody.AddRelativeTorque(Vector3.up * deltaAngleClamp, ForceMode.VelocityChange);
    }
    private GameObject enemy;
}
