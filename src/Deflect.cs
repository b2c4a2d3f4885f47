/*
 * Reverses the velocity of any rigidbody that collides with this object, sending it back.
 */
using System;
using UnityEngine;

[Serializable]
public class Deflect : MonoBehaviour
{
    public void OnCollisionEnter(Collision other)
    {
        if (other.rigidbody)
        {
            other.rigidbody.velocity = -other.rigidbody.velocity;
        }
    }
}
