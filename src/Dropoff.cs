/*
 * Slot that holds up to capacity batteries. DropOff parents each battery here, counts it, sends
 * OnCharge to parents and scores one point for the drop-off's tag. TakeOut gives the most recently
 * stored battery back to a carrier and sends OnDischarge.
 */
using System;
using UnityEngine;

[Serializable]
public class Dropoff : MonoBehaviour
{
    public int capacity;
    public bool isRemovable;
    public Vector3 pos;
    public Quaternion rot;
    public Dropoff()
    {
        capacity = 1;
        isRemovable = true;
        pos = Vector3.zero;
        rot = Quaternion.Euler(90, 90, 0);
    }
    
    public void Awake()
    {
        // The array is sized once here, so changing capacity later does not resize the slots.
        received = new GameObject[capacity];
    }
    
    public void DropOff(GameObject battery)
    {
        if (num_received >= capacity)
        {
            return;
        }
        SendMessageUpwards("OnCharge", null, SendMessageOptions.DontRequireReceiver);
        Take(battery);
        received[num_received] = battery;
        ++num_received;
        if (tag != null)
        {
            ((Score) FindObjectOfType(typeof(Score))).addPoints(tag, 1);
        }
    }
    
    public void TakeOut(GameObject carrier)
    {
        if (!isRemovable)
        {
            return;
        }
        if (num_received <= 0)
        {
            return;
        }
        // Decrementing first makes num_received the index of the last stored battery, so removal
        // is last-in, first-out.
        --num_received;
        SendMessageUpwards("OnDischarge", null, SendMessageOptions.DontRequireReceiver);
        carrier.SendMessage("PickUp", received[num_received]);
    }
    
    public virtual void Take(GameObject battery)
    {
        battery.SendMessage("PickedUp", gameObject);
        battery.transform.localPosition = battery.transform.localPosition + pos;
        battery.transform.localRotation = rot;
    }
    private GameObject[] received;
    private int num_received;
}
