/*
 * Shows a control hint for the device the parent's team uses, fading it out when the player moves
 * and back in after waitTime seconds without movement. Start and Update read the team's device
 * name from the shared Context and rebuild the hint through ChangeInput when it changes. ShowHint
 * and HideHint play the Fade animation forwards or backwards, guarded by isShown so each acts only
 * on a change of state.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MovementHint : MonoBehaviour {

	public GameObject key1_hint;
	public GameObject key2_hint;
	public GameObject joy_hint;

	private string control_type;
	private Context ctx;

	// Options
	public float waitTime = 5f;

	// Sequencing
	private bool isShown = true;
	/// <summary>
	/// Time of the last nonzero move; moving at 12.0 with waitTime 5 keeps the hint hidden until
	/// the first frame after 17.0. It starts at zero, so the hint also stays hidden for the first
	/// waitTime seconds.
	/// </summary>
	private float transition_time;

	private GameObject instance;

	// Called before Start()
	public virtual void Awake() {
		ctx = (Context) FindObjectOfType(typeof(Context));
	}

	public virtual void Start() {
		if (transform.parent.tag == "Team1") {
			ChangeInput((string) ctx.input1["name"]);
			instance.layer = LayerMask.NameToLayer("Team1Hints");
		}
		if (transform.parent.tag == "Team2") {
			ChangeInput((string) ctx.input2["name"]);
			instance.layer = LayerMask.NameToLayer("Team2Hints");
		}
		HideHint();
	}

	public virtual void ChangeInput(string new_type) {
		control_type = new_type;

		if (instance)
			Destroy(instance);

		if (new_type == "Keyboard1")
			instance = Instantiate(key1_hint, transform.position, transform.rotation) as GameObject;

		if (new_type == "Keyboard2")
			instance = Instantiate(key2_hint, transform.position, transform.rotation) as GameObject;

		if (new_type == "Controller1" || new_type == "Controller2")
			instance = Instantiate(joy_hint, transform.position, transform.rotation) as GameObject;

		instance.transform.parent = transform;
	}

	public virtual void OnMove(Vector3 dir) {
		if (dir.magnitude != 0) {
			transition_time = Time.time;
			HideHint();
		}
	}

	public virtual void Update() {
		if (transform.parent.tag == "Team1" && control_type != (string) ctx.input1["name"]) {
			ChangeInput((string) ctx.input1["name"]);
			instance.layer = LayerMask.NameToLayer("Team1Hints");
		}
		if (transform.parent.tag == "Team2" && control_type != (string) ctx.input2["name"]) {
			ChangeInput((string) ctx.input2["name"]);
			instance.layer = LayerMask.NameToLayer("Team2Hints");
		}


		if (Time.time - transition_time <= waitTime) {
			return;
		} else {
			ShowHint();
		}
	}

	public virtual void ShowHint() {
		if (isShown) return;

		isShown = true;
		// Fading in plays Fade forwards from its start; HideHint plays it backwards from its end.
		instance.animation["Fade"].time = 0;
		instance.animation["Fade"].speed = 1;
		instance.animation.Play("Fade");
	}

	public virtual void HideHint() {
		if (!isShown) return;

		isShown = false;
		instance.animation["Fade"].time = instance.animation["Fade"].length;
		instance.animation["Fade"].speed = -1;
		instance.animation.Play("Fade");
	}
}
