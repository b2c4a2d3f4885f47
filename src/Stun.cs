/*
 * OnStun shows stunMesh and its children and plays its Blink clip.
 */
using UnityEngine;

[System.Serializable]
public class Stun : MonoBehaviour {
	public GameObject stunMesh;

	void OnStun () {
		stunMesh.SetActiveRecursively(true);
		stunMesh.animation.Play("Blink");
	}
}
