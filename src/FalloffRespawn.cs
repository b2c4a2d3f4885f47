/*
 * Remembers a character's last grounded position and, when an OnFalloff message arrives, stuns it,
 * waits one second, then moves it to the Respawn-tagged object nearest that remembered position.
 * The isSafe flag stops Update from overwriting the position during the wait, so the spot reached
 * while falling is not used as the reference.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
[RequireComponent (typeof(CharacterController))]
public class FalloffRespawn : MonoBehaviour {

	private Vector3 pos;
	private CharacterController controller;
	private bool isSafe = true;

	// Called before Start()
	public virtual void Awake() {
		controller = (CharacterController) GetComponent(typeof(CharacterController));
	}

	// Once per Frame
	public virtual void Update() {
		if (controller.isGrounded && isSafe) {
			pos = transform.position;
		}
	}

	public virtual IEnumerator OnFalloff() {
		isSafe = false;
		SendMessageUpwards("Stun", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(1);
		isSafe = true;
		Vector3 safe = nearestRespawnPoint();
		transform.position = safe;
	}

	// Respawn at nearest respawn point
	public virtual Vector3 nearestRespawnPoint() {
		// With no Respawn-tagged objects the loop never runs and the world origin is returned.
		Vector3 closest_respawn = Vector3.zero;
		float closest_dist = Mathf.Infinity;
		GameObject[] respawns = GameObject.FindGameObjectsWithTag("Respawn");
		for(int i = 0; i<respawns.Length;i++){
			float dist = Vector3.Distance(pos, respawns[i].transform.position);
			if (dist < closest_dist) {
				closest_respawn = respawns[i].transform.position;
				closest_dist = dist;
			}
		}

		return closest_respawn;
	}
}
