/*
 * On trigger entry, spawns splashEffect unrotated at this collider's bounds point nearest the
 * entering object.
 */
using UnityEngine;

[System.Serializable]
public class Splash : MonoBehaviour {
	public GameObject splashEffect;
	
	void OnTriggerEnter(Collider other){
		Vector3 closestPoint = collider.ClosestPointOnBounds(other.transform.position);
		var rotation = Quaternion.identity;
		Instantiate(splashEffect, closestPoint, rotation);
		}
}
