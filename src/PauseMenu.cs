/*
 * Runs a level's pause flow as a state machine. RUNNING draws the score, PAUSED draws a menu
 * driven by the players' menu readers, and INPUT shows an InputMenu created in Awake. Update
 * toggles pause on the Pause button; pausing slows game time and lowers the volume, and resuming
 * restores both. When a side wins, Score calls endGame by message, which shows the result and
 * reloads the scene.
 */
using UnityEngine;
using System.Collections;

public class PauseMenu : MonoBehaviour {
	public GUISkin gui_skin;
	
	private Score score;
	private InputMenu inputMenu;
	
	private Context ctx;
	
	public Texture kbd1_icon;
	public Texture kbd2_icon;
	public Texture joy_icon;
	
	static int RUNNING = 0;
	static int PAUSED = 1;
	static int INPUT = 2;
	private int menu_state = RUNNING;
	
	static string[] buttons = new string[] {"resume", "restart", "controls", "end game"};
	private string selection = "resume";
	
    public void Awake() {
		ctx = (Context)FindObjectOfType(typeof(Context));
		
		score = (Score)FindObjectOfType(typeof(Score));
		inputMenu = gameObject.AddComponent<InputMenu>();
		inputMenu.gui_skin = gui_skin;
		inputMenu.kbd1_icon = kbd1_icon;
		inputMenu.kbd2_icon = kbd2_icon;
		inputMenu.joy_icon = joy_icon;
    	// Time.timeScale is global and outlives scene loads, so each new level starts at normal
    	// speed here.
    	Time.timeScale = 1;
    }
    
	public void pauseGame() {
		menu_state = PAUSED;
		if (audio != null) audio.volume = 0.2f;
		Time.timeScale = 0.0001f;
	}
	
	public void resumeGame() {
		menu_state = RUNNING;
		if (audio != null) audio.volume = 0.5f;
		Time.timeScale = 1;
	}
	
	public IEnumerator endGame(string message) {
		Time.timeScale = 0.3f;
		// Score.showScore sends this from OnGUI, and a coroutine runs at once to its first yield, so
		// the box is drawn in that GUI pass.
		GUI.Box(new Rect(0, (Screen.height/2) - 50, Screen.width, 100), message);
		// WaitForSeconds runs on scaled time, so at 0.3 this lasts about 6.7 real seconds unless
		// the scale changes.
		yield return new WaitForSeconds(2);
		resumeGame();
		Application.LoadLevel(Application.loadedLevel);
	}
	
    public void Update () {
        if (Input.GetButtonDown("Pause")) {
            // Any state other than RUNNING resumes, so Pause from the controls screen goes
            // straight back to play.
            if (menu_state == RUNNING) pauseGame();
            else resumeGame();
        }
    }

    public void OnGUI () {
    	if (menu_state == RUNNING) {
    		score.showScore();
    	} else {
	    	GUI.skin = gui_skin;
	    	if (menu_state == PAUSED) showPauseMenu();
	    	
	    	else if (menu_state == INPUT) {
	    		var ret = inputMenu.ControlScreen();
	    		// Either exit from the controls screen returns to the pause menu.
	    		if (ret == 1) menu_state = PAUSED;
	    		if (ret == -1) menu_state = PAUSED;
	    	}
	    }
    }
    
    public void showPauseMenu() {
    	var w = 300;
    	var h = 200;

		GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "");
		GUILayout.BeginArea(new Rect((Screen.width - w) / 2, (Screen.height - h) / 2, w, h)); {
			GUILayout.BeginVertical(); {
				GUILayout.Label("Game Paused");

				GUI.SetNextControlName("resume");
				// Click results are not read; only a Select from a menu reader acts, on whichever
				// control holds focus.
				GUILayout.Button("Resume");
				GUI.SetNextControlName("restart");
				GUILayout.Button("Restart");
				GUI.SetNextControlName("controls");
				GUILayout.Button("Controls");
				GUI.SetNextControlName("end game");
				GUILayout.Button("End Game");
			} GUILayout.EndVertical();
		} GUILayout.EndArea();

		var vdir = ctx.menu_input1.GetVertical() + ctx.menu_input2.GetVertical();
		// Negative vertical means down: from "resume", -1 moves to "restart".
		if (vdir < 0) nextSelection();
		if (vdir > 0) prevSelection();
		GUI.FocusControl(selection);
		
		if (ctx.menu_input1.GetSelect() || ctx.menu_input2.GetSelect()) {
			var str = GUI.GetNameOfFocusedControl();
			
			if (str == "resume") {
				resumeGame();
			}
			
			if (str == "restart") {
				// Resuming first restores time scale, volume and state before the reload.
				resumeGame();
				Application.LoadLevel(Application.loadedLevel);
			}
			
			if (str == "controls") {
				menu_state = INPUT;
			}
			
			if (str == "end game") {
				Application.LoadLevel(0);
			}
		}
    }
    
	public void nextSelection() {
		var index = getSelectionIndex();
		if (index < buttons.Length-1) selection = buttons[index+1];
	}
	
	public void prevSelection() {
		var index = getSelectionIndex();
		if (index > 0) selection = buttons[index-1];
	}
	
	public int getSelectionIndex() {
		for (var i=0; i<buttons.Length; i++) {
			if (buttons[i] == selection) {
				return i;
			}
		}
		return 0;
	}
}
