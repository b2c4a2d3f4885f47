/*
 * Remembers the starting position on Awake and restores it whenever OnFalloff is received.
 */
using System;
using UnityEngine;

[Serializable]
public class BatteryRespawn : MonoBehaviour
{
    public void Awake()
    {
        pos = transform.position;
    }
    
    public void OnFalloff()
    {
        transform.position = pos;
    }
    private Vector3 pos;
}
