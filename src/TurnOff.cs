/*
 * Deactivates the assigned object and its children on OnCharge and reactivates them on
 * OnDischarge.
 */
using System;
using UnityEngine;

[Serializable]
public class TurnOff : MonoBehaviour
{
    public GameObject @object;
    public void OnCharge()
    {
        @object.SetActiveRecursively(false);
    }
    
    public void OnDischarge()
    {
        @object.SetActiveRecursively(true);
    }
}
