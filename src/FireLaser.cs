/*
 * Runs a turret laser through cooldown, ready, charging and firing states. In READY and CHARGING
 * it sends Track to its parents each frame; OnTarget in READY starts a charge, OffTarget cancels
 * it, and once chargeTime passes one laser fires and cooldown begins. SetState stamps
 * transition_time, which every timer measures from.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class FireLaser : MonoBehaviour {
	//vars
	public Vector3 launchPosition = Vector3.zero;
	public float chargeTime = 2;
	public float cooldownTime = 1;
	public float firingTime = 0.1f;
	public float stuntime = 1;
	public Laser laser;
	public GameObject charge;
	
	//private vars
	private GameObject chargeEffect;
	private bool isStunned;
	
	//state machine vars
	private int state = COOLDOWN;
	private const int READY = 1;
	private const int CHARGING = 2;
	private const int FIRING = 3;
	/// <summary>
	/// An empty if-branch below means the timer has not yet run out.
	/// </summary>
	private float transition_time;
	private const int COOLDOWN = 0;
	
	//state machine------------------------------------
	void Update(){
		
		// Runs each frame while stunned, so transition_time keeps resetting and the full cooldown
		// only starts counting once the stun ends. A charge under way is put out.
		if (isStunned){
			if (chargeEffect){
				Destroy(chargeEffect);
			}
			SetState(COOLDOWN);
		}
		
		//action
		switch(state){
		case COOLDOWN:
			
			break;
		case READY:
			SendMessageUpwards("Track", null, SendMessageOptions.DontRequireReceiver);
			break;
		case CHARGING:
			SendMessageUpwards("Track", null, SendMessageOptions.DontRequireReceiver);
			break;
		case FIRING:
			// The shot goes out after firingTime, in the same frame the transition switch enters
			// COOLDOWN, so one laser is made per cycle; e.g. chargeTime 2 and firingTime 0.1 fire
			// about 2.1 s after OnTarget.
			if ((Time.time - transition_time <= firingTime));
			else {
				Zap();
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
		case CHARGING:
			if (Time.time - transition_time <= chargeTime);
			else {
				SetState(FIRING);
			}
			break;
		case FIRING:
			if (Time.time - transition_time <= firingTime);
			else {
				SetState(COOLDOWN);
			}
			break;
		}
	}
	//state machine------------------------------------
	
	void OnTarget(){
		if (state == READY){
			Charge();
			SetState(CHARGING);
		}
	}
	
	void OffTarget(){
		if (state == CHARGING){
			if (chargeEffect){
				Destroy(chargeEffect);
			}
			SetState(READY);
		}
	}
	
	IEnumerator Stun(){
		// A Stun while already stunned is ignored and does not lengthen the stun.
		if (isStunned == true){
			yield break;
		}
		else{
			SendMessageUpwards("OnStun",null, SendMessageOptions.DontRequireReceiver);
			isStunned = true;
			yield return new WaitForSeconds(stuntime);
			isStunned = false;
		}
	}
	
	void Charge(){
		chargeEffect = (GameObject)Instantiate(charge, transform.position, transform.rotation);
		// Parented so it moves with the turret, then placed at launchPosition in local space.
		chargeEffect.transform.parent = transform;
		chargeEffect.transform.localPosition = launchPosition;
		if (audio != null){
			audio.Play();
		}
	}
	
	void Zap(){
		// TransformDirection rotates launchPosition into world space, so the laser starts at that
		// offset, facing the turret's way.
		Instantiate(laser, transform.position + transform.TransformDirection(launchPosition), transform.rotation);
		if (chargeEffect){
			Destroy(chargeEffect);
		}
	}
	
	void SetState(int new_state){
		state = new_state;
		transition_time = Time.time;
	}
}
