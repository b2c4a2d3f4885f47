/*
 * Endlessly hides @object for offTime, then shows it for onTime, and sends OnDischarge or OnCharge
 * up the hierarchy at each switch.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Vanish : MonoBehaviour {
		public GameObject @object;
		public float offTime = 2;
		public float onTime = 2;
		
		void Awake () {
			// The loop runs up to its first wait right away, so @object is hidden during Awake
			// itself.
			StartCoroutine (Run());
		}
		
		IEnumerator Run () {
			var toggle = false;
			while (true) {
				if (toggle){
					Reappear();
					yield return new WaitForSeconds(onTime);
				}
				else {
					Disappear();
					yield return new WaitForSeconds(offTime);
				}
				
				toggle = !toggle;
			}
		}
		
		void Disappear(){
			@object.SetActiveRecursively(false);
			SendMessageUpwards("OnDischarge", null, SendMessageOptions.DontRequireReceiver);
		}
		
		void Reappear(){
			@object.SetActiveRecursively(true);
			SendMessageUpwards("OnCharge", null, SendMessageOptions.DontRequireReceiver);
		}
}
