/*
 * After each frame's updates, puts the camera distance units behind the target on z, swings it
 * elevationangle degrees about the target's world x axis and aims it at the target; with the
 * defaults 10 and 90 it ends 10 units straight above.
 */
using UnityEngine;

[System.Serializable]
public class CameraMovement : MonoBehaviour {

	public Transform target;

	public float distance = 10f;
	public float elevationangle = 90;

	// Called after Update
	public virtual void LateUpdate() {
		if (!target) return;

		transform.position = target.position;

		Vector3 position = transform.position;
		position.z = position.z-distance;
		transform.position = position;

		transform.RotateAround(target.position, Vector3.right, elevationangle);
		transform.LookAt(target);
	}
}
