/*
 * Arena picker drawn on each GUI pass. Clicking either half-screen button, or moving a highlight
 * and pressing Select or Enter, hides the persistent assets and loads the arena scene by index.
 * Back returns -1, otherwise 0.
 */
using UnityEngine;

public class LevelMenu : MonoBehaviour {
	public GUISkin gui_skin;
	private Context ctx;

	static int STAY = 0;
	static int FORWARD = 1;
	static int BACKWARD = -1;
	
	static string[] levels = new string[] {"Olympus", "Hades"};
	string selection = "Olympus";
	
	public void Awake() {
		ctx = (Context)FindObjectOfType(typeof(Context));
	}
	
	public int LevelSelect() {
		GUI.skin = gui_skin;
		
		var w = 400;
		var h = 100;
		
		GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "");
		GUILayout.BeginArea(new Rect((Screen.width - w) / 2, 0, w, h)); {
			GUILayout.Label("Select an Arena");
		} GUILayout.EndArea();

		GUI.SetNextControlName("Olympus");
		if (GUI.Button(new Rect(0, 0, Screen.width / 2, Screen.height), "Olympus")) StartLevel(1);
		GUI.SetNextControlName("Hades");
		if (GUI.Button(new Rect(Screen.width / 2, 0, Screen.width / 2, Screen.height), "Hades")) StartLevel(2);
		
		if (ctx.menu_input1.GetBack() || ctx.menu_input2.GetBack()) return BACKWARD;

		// Both players' steps are summed, so opposite pushes in the same pass cancel: 1 + (-1) =
		// 0.
		var hdir = ctx.menu_input1.GetHorizontal() + ctx.menu_input2.GetHorizontal();
		if (hdir > 0) nextSelection();
		if (hdir < 0) prevSelection();
		// Focus follows the control names set above, highlighting the current selection.
		GUI.FocusControl(selection);
		
		if (ctx.menu_input1.GetSelect() || ctx.menu_input2.GetSelect() || Input.GetButtonDown("Enter")) {
			if (selection == "Olympus") StartLevel(1);
			if (selection == "Hades") StartLevel(2);
		}
		
		return STAY;
	}

	public void StartLevel(int lvl) {
		ctx.HideAssets();
		// Olympus is scene index 1 and Hades 2.
		Application.LoadLevel(lvl);
	}
	
	public void nextSelection() {
		var index = getSelectionIndex();
		// Stops at the last entry instead of wrapping.
		if (index < levels.Length-1) selection = levels[index+1];
	}
	
	public void prevSelection() {
		var index = getSelectionIndex();
		if (index > 0) selection = levels[index-1];
	}
	
	public int getSelectionIndex() {
		for (var i=0; i<levels.Length; i++) {
			if (levels[i] == selection) {
				return i;
			}
		}
		// An unknown selection counts as the first entry.
		return 0;
	}
}
