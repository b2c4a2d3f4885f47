/*
 * Shows or hides the active Hint and OffscreenHint objects for this object's team, using its tag
 * read in Start as the team name. Each hint compares that name with its own tag and ignores calls
 * for the other team.
 */
using UnityEngine;

[System.Serializable]
public class ViewHint : MonoBehaviour {

	private string teamColor;

	// Init
	public virtual void Start() {
		teamColor = gameObject.tag;
	}

	/// <summary>
	/// Hints are searched for on each call, so ones created later are included.
	/// </summary>
	public virtual void StartHints() {
		// Graphic hints
		Hint[] hints = FindObjectsOfType(typeof(Hint)) as Hint[];
		foreach (Hint h in hints)
			h.ShowHint(teamColor);

		// Offscreen hints
		OffscreenHint[] out_hints = FindObjectsOfType(typeof(OffscreenHint)) as OffscreenHint[];
		foreach (OffscreenHint h in out_hints)
			h.ShowHint(teamColor);
	}

	public virtual void StopHints() {
		// Graphic hints
		Hint[] hints = FindObjectsOfType(typeof(Hint)) as Hint[];
		foreach (Hint h in hints)
			h.HideHint(teamColor);

		// Offscreen hints
		OffscreenHint[] out_hints = FindObjectsOfType(typeof(OffscreenHint)) as OffscreenHint[];
		foreach (OffscreenHint h in out_hints)
			h.HideHint(teamColor);
	}
}
