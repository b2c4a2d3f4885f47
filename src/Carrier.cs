/*
 * Lets an object hold one pickup at a time and move it to and from Dropoff zones. PickUp parents
 * the item through the item's PickedUp handler, and Drop releases it. UsePickup either deposits
 * into or takes out of the drop target that the trigger callbacks record. Parents are sent
 * StartHints on each pickup and StopHints on each drop.
 */
using System;
using UnityEngine;

[Serializable]
public class Carrier : MonoBehaviour
{
    public GameObject carriedObject;
    public Vector3 holdPosition;
    public Carrier()
    {
        holdPosition = Vector3.forward * 1;
    }
    
    public void PickUp(GameObject @object)
    {
        if (carriedObject)
        {
            return;
        }
        carriedObject = @object;
        @object.SendMessage("PickedUp", gameObject);
        // This runs after PickedUp has parented the item and set its local position. With
        // Pickup.pos at zero and the default hold offset, the item ends at local (0, 0, 1).
        @object.transform.localPosition = @object.transform.localPosition + holdPosition;
        SendMessageUpwards("StartHints", null, SendMessageOptions.DontRequireReceiver);
    }
    
    public void Drop()
    {
        if (!carriedObject)
        {
            return;
        }
        carriedObject.transform.parent = null;
        carriedObject.SendMessage("Dropped", null);
        SendMessageUpwards("StopHints", null, SendMessageOptions.DontRequireReceiver);
        carriedObject = null;
    }
    
    public void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent(typeof(Dropoff)))
        {
            drop_target = other.gameObject;
        }
    }
    
    public void OnTriggerExit(Collider other)
    {
        // Any trigger exit clears the target, whichever collider is leaving.
        if (drop_target)
        {
            drop_target = null;
        }
    }
    
    public void UsePickup()
    {
        if (drop_target == null)
        {
            return;
        }
        if (carriedObject)
        {
            // An untagged drop-off accepts from any carrier, and a tagged one only from a carrier
            // with the same tag. Only untagged drop-offs let an empty carrier take a battery out.
            if (drop_target.tag=="Untagged")
            {
                DropOff(drop_target);
            }
            else
            {
                if (CompareTag(drop_target.tag))
                {
                    DropOff(drop_target);
                }
            }
        }
        else
        {
            if (drop_target.tag=="Untagged")
            {
                drop_target.SendMessage("TakeOut", gameObject);
            }
        }
    }
    
    public virtual void DropOff(GameObject receiver)
    {
        receiver.SendMessage("DropOff", carriedObject);
    }
    private GameObject drop_target;
}
