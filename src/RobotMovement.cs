using UnityEngine;
using System.Collections;

// Make sure that the object we're attaching this to has a Character Controller
[System.Serializable]
[RequireComponent (typeof(CharacterController))]
public class RobotMovement : MonoBehaviour {

	// How strong is the Movement Force applied
	public float speed = 25f;
	// How fast should we turn
	public float turnspeed = 540f;

	// Time it takes to recover from a stun
	public float stuntime = 1f;

	/// <summary>
	/// Gravity is added to a per-step offset, not an acceleration, so it is small.
	/// </summary>
	public float gravity = -0.981f;
	/// <summary>
	/// Air drag multiplies each step, so sideways speed drops 20% a step in the air.
	/// </summary>
	public float air_drag = 0.8f;

	// The movement direction
	public Vector3 moveDir = Vector3.zero;

	// Facing to turn to
	public float turn;

	// Stunned
	private bool isStunned = false;

	// For whether the player is on the ground
	private CharacterController controller;

	// Pickup toggle
	private bool pickup_toggle = false;

	// Max degrees to move sideways
	private float slope_limit = Mathf.Deg2Rad * 45f;


	// Called before Start()
	public virtual void Awake() {
		controller = (CharacterController) GetComponent(typeof(CharacterController));
	}

	// Movement control for robots
	public virtual void MoveTo(Vector3 targetDir) {
		// Stop moving side-to-side
		if (isStunned || targetDir.magnitude == 0) {
			// Stopping clears horizontal motion only, so a stunned robot still falls.
			moveDir.x = 0;
			moveDir.z = 0;
			turn = 0;
		}
		else {
			// Scale the force
			targetDir.Normalize();
			// Speed is per second, e.g. 25 at 0.02 s gives 0.5 units a step.
			targetDir *= speed * Time.deltaTime;

			// Update MoveDirection
			moveDir.x = targetDir.x;
			moveDir.z = targetDir.z;
			moveDir.y = moveDir.y + targetDir.y;

			// Compute rotation
			float currAngle = transform.eulerAngles.y;
			float targetAngle = Mathf.Atan2(targetDir.x, targetDir.z)*Mathf.Rad2Deg;
			var angle = Mathf.DeltaAngle (currAngle, targetAngle);
			// Turning is capped per step, e.g. 540 at 0.02 s gives 10.8 degrees.
			turn = Mathf.Clamp(angle, Time.deltaTime * -turnspeed, Time.deltaTime * turnspeed);
		}

		// Turn
		transform.Rotate(0, turn, 0);

		// Flying
		if (controller.isGrounded) {
			// Landing clears vertical speed so gravity does not keep piling up.
			moveDir.y = 0;
		}
		else {
			// Air resistance
			moveDir.x *= air_drag;
			moveDir.z *= air_drag;

			// Gravity
			moveDir += gravity * Time.deltaTime * Vector3.up;

			Vector3 dir = new Vector3(transform.forward.x, 0, transform.forward.z);
			var q = Quaternion.LookRotation(dir, Vector3.up);
			// In the air the robot slowly levels its pitch and roll.
			transform.rotation = Quaternion.Slerp(transform.rotation, q, 0.05f);
		}

		// Apply
		controller.Move(moveDir);
	}

	public virtual void OnControllerColliderHit(ControllerColliderHit hit) {
		var normal = hit.normal;
		Quaternion targetRot;
		// Only surfaces within 45 degrees of flat tilt the robot to match the ground.
		if (Vector3.Dot(normal, Vector3.up) > Mathf.Cos(slope_limit))
			targetRot = Quaternion.LookRotation(transform.forward, normal);
		else
			targetRot = transform.rotation;
		transform.rotation = Quaternion.Slerp(transform.rotation, targetRot, 0.1f);
	}

	// Robot fires weapon
	public virtual void UseAbility(bool fire) {
		// Every step sends one of Fire or CeaseFire, so receivers must take repeats.
		if (!isStunned && fire != false)
			SendMessageUpwards("Fire", SendMessageOptions.DontRequireReceiver);
		else
			SendMessageUpwards("CeaseFire", SendMessageOptions.DontRequireReceiver);
	}

	// Robot uses ability
	public virtual void UseBattery(bool use) {
		if (use && !isStunned) {
			// The toggle makes a held button trigger UsePickup only once until it is let go.
			if (!pickup_toggle) {
				SendMessageUpwards("UsePickup", SendMessageOptions.DontRequireReceiver);
				pickup_toggle = true;
			}
		}
		else {
			pickup_toggle = false;
		}
	}

	// Robot is stunned
	public virtual IEnumerator Stun() {
		// A stun during a stun is ignored and does not extend it.
		if (isStunned) yield break;

		SendMessageUpwards("OnStun", SendMessageOptions.DontRequireReceiver);
		isStunned = true;
		yield return new WaitForSeconds(stuntime);
		isStunned = false;
	}
}
