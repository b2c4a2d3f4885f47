/*
 * OnCharge plays the OpenClose clip forward from time zero; OnDischarge plays it backward from its
 * end.
 */
using UnityEngine;

[System.Serializable]
public class OpenClose : MonoBehaviour {
	
	void OnCharge () {
		animation["OpenClose"].time = 0;	
		animation["OpenClose"].speed = 1;
		animation.Play("OpenClose");
	}
	
	void OnDischarge() {
		animation["OpenClose"].time = animation["OpenClose"].length;
		animation["OpenClose"].speed = -1;
		animation.Play("OpenClose");
	}
}
