/*
 * Fire raises a timed shield once the cooldown is over. After cooldownTime the state turns READY;
 * Fire then shows the shield, detaches it and sends it Activate, and after shieldTime ShieldOff
 * sends Deactivate, hides it 0.5 s later, and cooldown starts again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
[RequireComponent (typeof (RobotMovement))]
public class Shield : MonoBehaviour {
	public float shieldTime = 3;
	public float cooldownTime = 5;
	public GameObject shield;
		
	//state machine vars
	int state = COOLDOWN;
	const int READY = 1;
	const int ACTIVE = 2;
	const int COOLDOWN = 0;
	float transition_time;

	// Use this for initialization
	void Awake () {
		shield.active = false;
	}
	
	// Update is called once per frame
	//state machine------------------------------------
	void Update(){
		// Once detached, the shield is moved to the robot each frame, so it follows the robot's
		// position but not its rotation.
		if(!shield.transform.parent){
			shield.transform.position = transform.position;
		}		
		
		//action
		switch(state){
		case COOLDOWN:
		
			break;
		case READY:
			break;
		
		case ACTIVE:
			if (Time.time - transition_time <= shieldTime);
			else {
				// The transition below leaves ACTIVE in this same frame, so ShieldOff is started
				// once.
				StartCoroutine(ShieldOff() );
			}
			break;
		}
		
		//transition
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
			if (Time.time - transition_time <= shieldTime);
			else {
				SetState(COOLDOWN);
			}
			break;
		}
	}

	void Fire(){
		switch(state){
		case COOLDOWN:
			break;
		case READY:
			ShieldOn();
			SetState(ACTIVE);
			break;
		
		case ACTIVE:
			break;
		}
	}
	
	void ShieldOn(){
		shield.active = true;
		shield.transform.parent = null;
		shield.SendMessage("Activate");
	}
	
	IEnumerator ShieldOff() {
		shield.SendMessage("Deactivate");
		yield return new WaitForSeconds(0.5f);
		shield.active = false;
	}
	
	void SetState(int new_state) {
		state = new_state;
		transition_time = Time.time;
	}
}
