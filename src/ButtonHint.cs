/*
 * Shows an instantiated copy of the hint prefab while an object with a Carrier component is inside
 * this object's trigger, and hides it when that object leaves. The copy is parented here and
 * starts hidden.
 */
using UnityEngine;

[System.Serializable]
public class ButtonHint : MonoBehaviour {

	public GameObject hint;

	private bool isEnabled = true;
	private string team;
	private GameObject instance;

	// Called before Start()
	public virtual void Awake() {
		// The team comes from the prefab's own tag, so the layer chosen below depends on how the
		// hint prefab is tagged; any other tag leaves the copy on its default layer.
		team = hint.tag;

		// Setup hint
		instance = Instantiate(hint, transform.position, transform.rotation) as GameObject;
		instance.transform.parent = transform;

		// Draw on top of player
		if (team == "Team1")
			instance.layer = LayerMask.NameToLayer("Team1Hints");
		if (team == "Team2")
			instance.layer = LayerMask.NameToLayer("Team2Hints");

		// Hide the hint at start
		instance.renderer.enabled = false;
	}

	public virtual void OnTriggerEnter(Collider other) {
		if (other.GetComponent(typeof(Carrier))) {
			instance.renderer.enabled = true;
		}
	}

	public virtual void OnTriggerExit(Collider other) {
		if (other.GetComponent(typeof(Carrier))) {
			instance.renderer.enabled = false;
		}
	}

}
