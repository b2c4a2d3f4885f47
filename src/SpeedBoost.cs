/*
 * Fire gives the robot a timed speed boost, followed by a cooldown. Starting in COOLDOWN, it turns
 * READY after cooldownTime; Fire in READY adds boostSpeed to the movement speed, and after
 * boostTime the speed is reset and cooldown begins. SetState sends OnCharge on entering ACTIVE and
 * OnDischarge otherwise, and Awake sends OnDischarge so effects start off.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent (typeof (RobotMovement))]
public class SpeedBoost : MonoBehaviour {
	public float boostTime = 1;
	public float boostSpeed = 1;
	public float cooldownTime = 3;
		
	RobotMovement movement;
	float normalSpeed; //store original speed
	
	//state machine vars
	int state = COOLDOWN;
	const int READY = 1;
	const int ACTIVE = 2;
	const int COOLDOWN = 0;
	float transition_time;

	// Use this for initialization
	void Awake () {
		movement = GetComponent<RobotMovement>();
		normalSpeed = movement.speed; //store the original robot speed
		SendMessageUpwards("OnDischarge", null, SendMessageOptions.DontRequireReceiver);
	}
	
	// Update is called once per frame
	//state machine------------------------------------
	void Update(){
		switch(state){
		case COOLDOWN:
			if (Time.time - transition_time <= cooldownTime);
			else {
				SetState(READY);
			}
			break;
		case READY:
			break;
		
		case ACTIVE:
			if (Time.time - transition_time <= boostTime);
			else {
				StopBoost();
				SetState(COOLDOWN);
			}
			break;
		}
	}
	//state machine------------------------------------
	
	void Fire(){
		switch(state){
		case COOLDOWN:
			break;
		case READY:
			StartBoost();
			SetState(ACTIVE);
			break;
		
		case ACTIVE:
			break;
		}
	}
	
	void StartBoost(){
		movement.speed += boostSpeed;
		if (audio != null){
			audio.Play();
		}
	}
	
	void StopBoost(){
		// Resets to the speed saved in Awake rather than subtracting, e.g. 6 plus boostSpeed 1
		// runs at 7, then returns to exactly 6.
		movement.speed = normalSpeed;		
	}
	
	void SetState(int new_state){
		if (new_state == ACTIVE)
			SendMessageUpwards("OnCharge", null, SendMessageOptions.DontRequireReceiver);
		else
			SendMessageUpwards("OnDischarge", null, SendMessageOptions.DontRequireReceiver);
		
		state = new_state;
		transition_time = Time.time;
	}
	
	void OnControllerColliderHit (ControllerColliderHit hit) { //hit someone
		// While boosting, anything the robot hits is sent Stun and Drop, up through its parents.
		if (state==ACTIVE){
			hit.gameObject.SendMessageUpwards("Stun", null, SendMessageOptions.DontRequireReceiver);
			hit.gameObject.SendMessageUpwards("Drop", null, SendMessageOptions.DontRequireReceiver);
		}
	}
}
