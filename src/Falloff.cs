/*
 * Sends OnFalloff up through whatever enters this trigger and its parents.
 */
using UnityEngine;

[System.Serializable]
public class Falloff : MonoBehaviour {

	public virtual void OnTriggerEnter(Collider other) {
		other.SendMessageUpwards("OnFalloff", SendMessageOptions.DontRequireReceiver);
	}
}
