/*
 * Activates the assigned object and its children on OnCharge and deactivates them on OnDischarge.
 */
using System;
using UnityEngine;

[Serializable]
public class TurnOn : MonoBehaviour
{
    public GameObject @object;
    public void OnCharge()
    {
        @object.SetActiveRecursively(true);
    }
    
    public void OnDischarge()
    {
        @object.SetActiveRecursively(false);
    }
}
