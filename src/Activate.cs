/*
 * Activate plays the activate clip forward from its start; Deactivate plays it backward from its
 * end.
 */
using UnityEngine;

[System.Serializable]
public class activate : MonoBehaviour {
	
	void Activate () {
	    animation["activate"].time = 0;
		animation["activate"].speed = 1;
		animation.Play("activate");
	}
	
	void Deactivate () {
		animation["activate"].time = animation["activate"].length;
		animation["activate"].speed = -1;
		animation.Play("activate");
	}
}
