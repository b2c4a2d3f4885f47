using UnityEngine;
using System.Collections;

[System.Serializable]
[RequireComponent (typeof (RobotMovement))]
public class PlayerInput : MonoBehaviour {

	private Context ctx;
	// Cache connection to movement script
	private RobotMovement robot_movement;

	// Called before Start()
	public virtual void Awake() {
		ctx = (Context) FindObjectOfType(typeof(Context));
		robot_movement = (RobotMovement) GetComponent(typeof(RobotMovement));
	}

	// Called every time the physics is updated (default 50 per second)
	public virtual void FixedUpdate() {
		// Get the input
		Hashtable ctl = null;

		// Only Team1 and Team2 tags get input; other robots do nothing.
		if (gameObject.tag == "Team1") ctl = ctx.input1;
		if (gameObject.tag == "Team2") ctl = ctx.input2;
		if (ctl == null) return;

		// The hashtable holds axis and button names, so each team's scheme swaps with no code
		// change.
		string inputHoriz = (string) ctl["horiz"];
		string inputVert = (string) ctl["vert"];
		string inputFire = (string) ctl["fire"];
		string inputPickup = (string) ctl["pickup"];

		// Scale to movement by how much they are pushed
		Vector3 movedir = new Vector3(
			Input.GetAxis(inputHoriz),
			0,
			Input.GetAxis(inputVert)
		);

		// Buttons are read as held, not as pressed, so fire repeats each step.
		bool fire = Input.GetButton(inputFire);
		bool pickup = Input.GetButton(inputPickup);

		// Ability Inputs
		robot_movement.UseAbility(fire);
		// UseBattery fires once per press on its own.
		robot_movement.UseBattery(pickup);

		// Apply the movement to the movementscript
		robot_movement.MoveTo(movedir);
		// Callback for action
		BroadcastMessage("OnMove", movedir, SendMessageOptions.DontRequireReceiver);
	}
}
