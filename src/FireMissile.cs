/*
 * Fire launches one missile at launchPosition, then ignores further Fire calls for
 * 1/missileFrequency seconds, e.g. 0.5 s at 2.
 */
using UnityEngine; 
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class FireMissile : MonoBehaviour {
	//vars
	public Vector3 launchPosition = Vector3.zero;
	public float missileFrequency = 1;
	public Missile missile;
	
	/// <summary>
	/// 1 means ready to fire.
	/// </summary>
	private int state = 1;
	
	IEnumerator Fire () {
		if (state == 1){
			Instantiate(missile, transform.position + transform.TransformDirection(launchPosition), transform.rotation);
			if (audio != null){
				audio.Play();
			}
			
			state = 0;
			yield return new WaitForSeconds(1.0f/missileFrequency);
			state = 1;
		}
	}
}
