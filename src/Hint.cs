/*
 * Keeps a hidden copy of the hint prefab at offset under this object, showing or hiding it when
 * ShowHint or HideHint names the same team as this object's tag. DisableHint hides it and blocks
 * ShowHint until EnableHint.
 */
using UnityEngine;

[System.Serializable]
public class Hint : MonoBehaviour {

	// The object to appear
	public GameObject hint;
	public Vector3 offset;

	private bool isEnabled = true;
	private string team;
	private GameObject instance;

	// Called before Start()
	public virtual void Awake() {
		// Setup hint
		instance = Instantiate(hint, transform.position, transform.rotation) as GameObject;
		instance.transform.parent = transform;
		instance.transform.localPosition = offset;

		// Hide the hint at start
		instance.renderer.enabled = false;
	}

	public virtual void Start() {
		// Team and layer are set in Start, after Awake has created the copy that the layer is
		// applied to.
		team = gameObject.tag;

		// Draw on top of player
		if (team == "Team1")
			instance.layer = LayerMask.NameToLayer("Team1Hints");
		if (team == "Team2")
			instance.layer = LayerMask.NameToLayer("Team2Hints");
	}

	public virtual void ShowHint(string team) {
		if (!isEnabled) return;

		if (team == this.team) {
			instance.renderer.enabled = true;
		}
	}

	public virtual void HideHint(string team) {
		if (team == this.team) {
			instance.renderer.enabled = false;
		}
	}

	public virtual void EnableHint() {
		isEnabled = true;
	}

	public virtual void DisableHint() {
		isEnabled = false;
		instance.renderer.enabled = false;
	}
}
