/*
 * Runs the title menu as a state machine in OnGUI: menu_state picks the screen drawn each GUI
 * pass, and the sub-menus made in Awake return FORWARD, BACKWARD or STAY to move between start,
 * controls, credits, character and level screens. The start screen moves its selection string
 * through buttons with vertical menu input, focuses that named control and acts on the focused
 * name when a submit arrives.
 */
using UnityEngine;

[System.Serializable]
public class TopMenu : MonoBehaviour {

	// GUI
	public GUISkin gui_skin;

	public Texture kbd1_icon, kbd2_icon, joy_icon;
	public Texture l_arrow, r_arrow;

	static int STAY = 0;

	private Context ctx;

	private CharacterMenu charMenu;
	private InputMenu inputMenu;
	private LevelMenu levelMenu;

	/// <summary>
	/// Screen ids are compared only with menu_state and navigation codes only with menu_return, so
	/// START_SCREEN and STAY can both be 0.
	/// </summary>
	static int START_SCREEN = 0;
	static int FORWARD = 1;
	static int BACKWARD = -1;

	static int CHARACTER_SELECT = 1;
	static int LEVEL_SELECT = 2;
	static int CREDITS = 3;
	static int INPUT = 4;

	private int menu_state = START_SCREEN;
	private string selection = "start";
	private static string[] buttons = {"start", "controls", "credits", "quit"};

	// Called before Start()
	public virtual void Awake() {
		ctx = (Context) FindObjectOfType(typeof(Context));
		// The sub-menus are added as components of this object and given the shared skin and icons
		// before any OnGUI pass uses them.
		charMenu = (CharacterMenu) gameObject.AddComponent("CharacterMenu");
		charMenu.gui_skin = gui_skin;
		charMenu.l_arrow = l_arrow;
		charMenu.r_arrow = r_arrow;

		inputMenu = (InputMenu) gameObject.AddComponent("InputMenu");
		inputMenu.gui_skin = gui_skin;
		inputMenu.kbd1_icon = kbd1_icon;
		inputMenu.kbd2_icon = kbd2_icon;
		inputMenu.joy_icon = joy_icon;

		levelMenu = (LevelMenu) gameObject.AddComponent("LevelMenu");
		levelMenu.gui_skin = gui_skin;
	}

	public virtual void OnGUI() {
		GUI.skin = gui_skin;

		int menu_return = STAY;
		if (menu_state == START_SCREEN) {
			StartScreen();
		} else if (menu_state == INPUT) {
			menu_return = inputMenu.ControlScreen();
			// The controls screen goes back to the start screen whichever way it is left.
			if (menu_return == FORWARD) {
				menu_state = START_SCREEN;
			}
			if (menu_return == BACKWARD) {
				menu_state = START_SCREEN;
			}
		} else if (menu_state == CREDITS) {
			CreditsScreen();
		} else if (menu_state == CHARACTER_SELECT) {
			menu_return = charMenu.CharacterSelect();
			if (menu_return == FORWARD) {
				menu_state = LEVEL_SELECT;
			}
			if (menu_return == BACKWARD) {
				menu_state = START_SCREEN;
			}
		} else if (menu_state == LEVEL_SELECT) {
			menu_return = levelMenu.LevelSelect();
			// Only BACKWARD is handled here; any other result keeps the level screen.
			if (menu_return == BACKWARD) {
				menu_state = CHARACTER_SELECT;
			}
		}
	}

	public virtual void StartScreen() {
		int gui_width = 200;
		int gui_height = 200;

		GUI.Box(new Rect(0,0, Screen.width, Screen.height), "");

		GUILayout.BeginArea(new Rect((Screen.width - gui_width) / 2, 3 * (Screen.height - gui_height) / 4, gui_width, gui_height));
		GUILayout.BeginVertical();

		GUI.SetNextControlName("start");
		GUILayout.Button("Start Game");
		GUI.SetNextControlName("controls");
		GUILayout.Button("Controls");
		GUI.SetNextControlName("credits");
		GUILayout.Button("Credits");
		GUI.SetNextControlName("quit");
		GUILayout.Button("Quit");

		GUILayout.EndVertical();
		GUILayout.EndArea();

		// Player one's menu input wins; player two's is read only when player one gives no
		// vertical input. Negative moves down the list, positive up.
		float inputVertical = ctx.menu_input1.GetVertical();
		if(inputVertical==0){
			inputVertical = ctx.menu_input2.GetVertical();
		}

		if (inputVertical < 0) nextSelection();
		if (inputVertical > 0) prevSelection();

		// Focus is set from selection on each pass, and a submit reads the name back from the
		// focused control.
		GUI.FocusControl (selection);
		bool inputSubmit = ctx.menu_input1.GetSelect();
		if(!inputSubmit){
			inputSubmit = ctx.menu_input2.GetSelect();
		}
		if(!inputSubmit){
			inputSubmit = Input.GetButtonDown("Enter");
		}

		if (inputSubmit) {
			string selected = GUI.GetNameOfFocusedControl();

			if (selected == "start") 	menu_state = CHARACTER_SELECT;
			if (selected == "controls") menu_state = INPUT;
			if (selected == "credits") 	menu_state = CREDITS;
			if (selected == "quit") 	Application.Quit();
		}
	}

	public virtual void nextSelection() {
		int selection_index = getSelectionIndex();
		// Movement stops at the ends instead of wrapping: from quit, nextSelection keeps quit.
		if (selection_index < buttons.Length - 1)
			selection = buttons[selection_index + 1];
	}

	public virtual void prevSelection() {
		int selection_index = getSelectionIndex();
		if (selection_index > 0)
			selection = buttons[selection_index - 1];
	}

	public virtual int getSelectionIndex() {
		for (int i = 0; i < buttons.Length; i++) {
			if (buttons[i] == selection)
				return i;
		}
		// An unknown selection counts as index 0, so nextSelection moves to controls and
		// prevSelection leaves it unchanged.
		return 0; // Reset to start
	}

	public virtual void CreditsScreen() {
		int gui_width = 500;
		int gui_height = 200;

		GUI.Box(new Rect(0,0, Screen.width, Screen.height), "");

		GUILayout.BeginArea(new Rect((Screen.width - gui_width) / 2, (Screen.height - gui_height) / 2, gui_width, gui_height));
		GUILayout.BeginVertical();

		GUILayout.Label("Alex Marsh : Project Leader, Programmer, 3d Modeler");
		GUILayout.Label("Jordan Pike : Level Designer, Texture Artist");
		GUILayout.Label("Riley Stone : 3d Modeler");
		GUILayout.Label("Casey Lund : 3d Modeler");
		GUILayout.Label("Morgan Reed : Programmer, Sound Designer");

		GUILayout.EndVertical();
		GUILayout.EndArea();

		// Any submit input returns from the credits to the start screen.
		if (ctx.menu_input1.GetSelect() ||
			ctx.menu_input2.GetSelect() ||
			Input.GetButtonDown("Enter")){
			menu_state = START_SCREEN;
		}
	}
}
