/*
 * Carriable item that is picked up when its trigger child reports a collider. Whoever takes it
 * becomes its parent, and its physics is switched off while held. Dropping it switches physics
 * back on.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[Serializable]
public class Pickup : MonoBehaviour
{
    public Vector3 pos;
    public Quaternion rot;
    public Pickup()
    {
        pos = Vector3.zero;
        rot = Quaternion.Euler(90, 90, 0);
    }
    
    public void Trigger(Collider other)
    {
        if (!wasdropped && !transform.parent)
        {
            // wasdropped stays true for 0.5 seconds after a drop, so a carrier still inside the
            // trigger cannot grab the item straight back.
            other.gameObject.SendMessage("PickUp", gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }
    
    public void Dropped()
    {
        transform.parent = null;
        StartCoroutine_Auto(startSim());
    }
    
    public void PickedUp(GameObject other)
    {
        if (transform.parent)
        {
            // The previous holder, such as a Carrier, gets Drop and clears its reference before
            // the item is re-parented.
            transform.parent.SendMessage("Drop", null, SendMessageOptions.DontRequireReceiver);
        }
        transform.parent = other.transform;
        transform.localPosition = pos;
        transform.localRotation = rot;
        stopSim();
    }
    
    public void stopSim()
    {
        rigidbody.isKinematic = true;
        rigidbody.detectCollisions = false;
    }
    
    public System.Collections.IEnumerator startSim()
    {
        wasdropped = true;
        rigidbody.isKinematic = false;
        rigidbody.detectCollisions = true;
        yield return new WaitForSeconds(0.5f);
        wasdropped = false;
    }
    private bool wasdropped;
}
