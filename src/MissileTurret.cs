/*
 * Turret controller that asks its parents to Track every frame while it is powered and not
 * stunned, and to Fire when on target. OnCharge and OnDischarge, sent by a Dropoff, switch the
 * power and forward Activate or Deactivate. Stuns last stuntime seconds and do not stack.
 */
using System;
using UnityEngine;

[Serializable]
public class MissileTurret : MonoBehaviour
{
    public bool isOn;
    public float stuntime;
    public MissileTurret()
    {
        isOn = true;
        stuntime = 1f;
    }
    
    public void OnTarget()
    {
        if (!isStunned)
        {
            // Unlike Track, this send requires a receiver, so a Fire handler must exist on this
            // object or a parent.
            SendMessageUpwards("Fire", null);
        }
    }
    
    public void Update()
    {
        if (isOn && !isStunned)
        {
            SendMessageUpwards("Track", null, SendMessageOptions.DontRequireReceiver);
        }
    }
    
    public System.Collections.IEnumerator Stun()
    {
        if (isStunned)
        {
            yield break;
        }
        SendMessageUpwards("OnStun", null, SendMessageOptions.DontRequireReceiver);
        isStunned = true;
        yield return new WaitForSeconds(stuntime);
        isStunned = false;
    }
    
    public void OnCharge()
    {
        isOn = true;
        SendMessageUpwards("Activate", null, SendMessageOptions.DontRequireReceiver);
    }
    
    public void OnDischarge()
    {
        isOn = false;
        SendMessageUpwards("Deactivate", null, SendMessageOptions.DontRequireReceiver);
    }
    private bool isStunned;
}
