/*
 * Turns targeting messages into Fire and CeaseFire for its parents and holds fire while stunned. A
 * stun lasts stuntime seconds, and a second stun during one is ignored rather than extending it.
 */
using System;
using UnityEngine;

[Serializable]
public class LaserTurret : MonoBehaviour
{
    public float stuntime;
    public LaserTurret()
    {
        stuntime = 1f;
    }
    
    public void OnTarget()
    {
        if (!isStunned)
        {
            SendMessageUpwards("Fire", null);
        }
    }
    
    public void OffTarget()
    {
        SendMessageUpwards("CeaseFire", null);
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
    private bool isStunned;
}
