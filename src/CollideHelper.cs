/*
 * Forwards each trigger entry upward as a Trigger message, which Pickup handles.
 */
using System;
using UnityEngine;

[Serializable]
public class CollideHelper : MonoBehaviour
{
    public void OnTriggerEnter(Collider other)
    {
        SendMessageUpwards("Trigger", other);
    }
}
