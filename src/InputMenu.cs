/*
 * Lets each player switch between keyboard and controller. The choice is stored in the Context's
 * input1 or input2 and copied to that player's menu reader, so later menus follow it.
 * ControlScreen is drawn each GUI pass and returns 1 when done, else 0. It flips a player on an
 * icon click or a horizontal push on either of that player's devices.
 */
using UnityEngine;

public class InputMenu : MonoBehaviour {
	public GUISkin gui_skin;
	public Texture kbd1_icon;
	public Texture kbd2_icon;
	public Texture joy_icon;
	private Context ctx;
	
	static int STAY = 0;
	static int FORWARD = 1;
	static int BACKWARD = -1;
	
	GuiInput kbd_input1;
	GuiInput kbd_input2;
	GuiInput joy_input1;
	GuiInput joy_input2;
	
	/// <summary>
	/// These four readers poll every scheme, so either device can toggle a player's setting. They sit
	/// on the Context's object, read before any menu, so the press that opens this screen is not fresh here.
	/// </summary>
	public void Awake() {
		ctx = (Context)FindObjectOfType(typeof(Context));
		
		kbd_input1 = ctx.gameObject.AddComponent<GuiInput>();
		kbd_input2 = ctx.gameObject.AddComponent<GuiInput>();
		joy_input1 = ctx.gameObject.AddComponent<GuiInput>();
		joy_input2 = ctx.gameObject.AddComponent<GuiInput>();
		kbd_input1.SetInputs(ctx.kbd1_input);
		kbd_input2.SetInputs(ctx.kbd2_input);
		joy_input1.SetInputs(ctx.joy1_input);
		joy_input2.SetInputs(ctx.joy2_input);
	}
	
	public int ControlScreen() {
		var w = 300;
		var h = 300;
		
		var i1 = (string)ctx.input1["name"];
		var i2 = (string)ctx.input2["name"];
		// Any name other than the keyboard one shows the controller icon.
		var icon1 = (i1 == "Keyboard1") ? kbd1_icon : joy_icon;
		var icon2 = (i2 == "Keyboard2") ? kbd2_icon : joy_icon;
		
		GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "");
		GUILayout.BeginArea(new Rect((Screen.width - w) / 2, (Screen.height - h) / 2, w, h)); {
			GUILayout.BeginVertical(); {
				GUILayout.BeginHorizontal(); {
					GUILayout.BeginVertical(); {
						GUILayout.Label("Player 1");
						if (GUILayout.Button(icon1)) SwitchPlayer1();
					} GUILayout.EndVertical();
					
					GUILayout.BeginVertical(); {
						GUILayout.Label("Player 2");
						if (GUILayout.Button(icon2)) SwitchPlayer2();
					} GUILayout.EndVertical();
				} GUILayout.EndHorizontal();
			
				// GUILayout needs each Begin matched by an End within the pass, so the early
				// return closes the open vertical group and area itself.
				if(GUILayout.Button("Done")) {
					GUILayout.EndVertical();
					GUILayout.EndArea();
					return FORWARD;
				}
			} GUILayout.EndVertical();
		} GUILayout.EndArea();
		
		if ((kbd_input1.GetHorizontal()!=0) || (joy_input1.GetHorizontal()!=0))
			SwitchPlayer1();
		
		if ((kbd_input2.GetHorizontal()!=0) || (joy_input2.GetHorizontal()!=0))
			SwitchPlayer2();
		
		// A fresh Select on any of the four schemes closes the screen, whichever device each
		// player uses.
		if ((kbd_input1.GetSelect()) || (kbd_input2.GetSelect()) ||
			(joy_input1.GetSelect()) || (joy_input2.GetSelect())) return FORWARD;
		return STAY;
	}
	
	public void SwitchPlayer1 () {
		var a = (string)ctx.input1["name"];
		// "Keyboard1" flips to the controller table and anything else to the keyboard one; the
		// menu reader is then rebound so menu navigation uses the new device.
		ctx.input1 = (a == "Keyboard1") ? ctx.joy1_input : ctx.kbd1_input;
		ctx.menu_input1.SetInputs(ctx.input1);
	}
	
	public void SwitchPlayer2 () {
		var b = (string)ctx.input2["name"];
		ctx.input2 = (b == "Keyboard2") ? ctx.joy2_input : ctx.kbd2_input;
		ctx.menu_input2.SetInputs(ctx.input2);
	}
}
