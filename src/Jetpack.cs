/*
 * Pushes the robot upward while Fire is held, burning fuel, and refills fuel after a delay. Fire
 * enters ACTIVE only if fuel remains; CeaseFire or empty fuel returns to WAITING, and WAITING
 * turns to CHARGING once chargeTime has passed. SetState sends OnCharge on entering ACTIVE and
 * OnDischarge otherwise.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent (typeof (RobotMovement))]
public class Jetpack : MonoBehaviour {
	public float power = 1;
	public float maxFuel = 3;
	//super jumping
	public float chargeTime = 2;
	public float chargeRate = 0.5f; //seconds per sec
	/// <summary>
	/// Drained at one unit per second while ACTIVE and refilled at chargeRate up to maxFuel; e.g.
	/// chargeRate 0.5 refills 3 units in 6 s after the chargeTime wait.
	/// </summary>
	private float fuel = 3;
		
	RobotMovement movement;
	
	//state machine vars
	private int state;
	private const int WAITING = 0;
	private const int CHARGING = 1;
	private const int ACTIVE = 2;	
	private float transition_time;
	private bool isOn;

	// Use this for initialization
	void Awake () {
		movement = GetComponent<RobotMovement>();
		SendMessageUpwards("OnDischarge", null, SendMessageOptions.DontRequireReceiver);
	}
	
	void FixedUpdate () {
	//state condition
	switch(state){
		case WAITING:
			break;
		case CHARGING:
			fuel += chargeRate * Time.deltaTime;
			fuel = Mathf.Min(fuel, maxFuel);
			break;
		case ACTIVE:
			Boost();
			break;
		}
		//transition control
		switch(state){
		case WAITING:
			if (Time.time - transition_time <= chargeTime)
				break;
			else {
				SetState(CHARGING);
				break;
			}
		case CHARGING:
			break;	
		case ACTIVE:
			if (fuel <= 0)
				SetState(WAITING);
			break;
		}
	}
	
	void Fire(){		
		// Only the first Fire after a CeaseFire can start ACTIVE; repeat calls while isOn do
		// nothing.
		if (!isOn)
			if ((state == WAITING || state == CHARGING) && fuel > 0){ //charge it
				if (audio != null)
					audio.Play();
				SetState(ACTIVE);
			}
		
		isOn = true;
	}
	
	void CeaseFire () {
		if (isOn) {
			if (audio != null)
				audio.Stop();
			if (state == ACTIVE)
				SetState(WAITING);			
		}
		
		isOn = false;
	}
	
	void Boost () {
		movement.moveDir.y += (power * Time.deltaTime);
		fuel -= Time.deltaTime;
	}
	
	void SetState (int  new_state) {
		if (new_state == ACTIVE)
			SendMessageUpwards("OnCharge", null, SendMessageOptions.DontRequireReceiver);
		else
			SendMessageUpwards("OnDischarge", null, SendMessageOptions.DontRequireReceiver);
		
		state = new_state;
		transition_time = Time.time;
	}
}
