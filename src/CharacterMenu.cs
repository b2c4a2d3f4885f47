/*
 * Runs the two-player robot picker. Each player cycles through the Context's robots and locks in a
 * choice, while that player's camera follows the robot shown. CharacterSelect is called once per
 * GUI pass and returns -1, 0 or 1 to step back, stay or move on, using the Context and cameras
 * that Awake found.
 */
using UnityEngine;

public class CharacterMenu : MonoBehaviour {
	public GUISkin gui_skin;
	public Texture l_arrow;
	public Texture r_arrow;
	private Context ctx;
	
	static int STAY = 0;
	static int FORWARD = 1;
	static int BACKWARD = -1;
	
	CameraMovement camera1, camera2;
	
	/// <summary>
	/// Only robot2 has an initializer, so robot1 starts at 0 and the players begin on different
	/// robots.
	/// </summary>
	int robot1, robot2 = 1;
	
	bool selected1;
	bool selected2;
	
	public void Awake() {
		ctx = (Context)FindObjectOfType(typeof(Context));
		
		camera1 = GameObject.Find("Camera1").GetComponent<CameraMovement>();
		camera2 = GameObject.Find("Camera2").GetComponent<CameraMovement>();
		
		camera1.target = ctx.robots[robot1].transform;
		camera2.target = ctx.robots[robot2].transform;
	}
	
	public int CharacterSelect() {		
		var w = 400;
		var h = 100;
		
		//Draw Label
		GUILayout.BeginArea(new Rect((Screen.width - w) / 2, 0, w, h)); {
			GUILayout.Label("Select a Character");
		}
		GUILayout.EndArea();
		
		GUI.skin = gui_skin;
		if (!selected1) {
			//Left Arrow
			GUI.Label(new Rect(0, (Screen.height - 50) / 2, 50, 50), l_arrow);
			//Right Arrow
			GUI.Label(new Rect((Screen.width / 2) - 50, (Screen.height - 50) / 2, 50, 50), r_arrow);
			
			switchCharacter(1, ctx.menu_input1.GetHorizontal());
			if (ctx.menu_input1.GetSelect()) selected1 = true;
			// A fresh Back from a player who is not locked in leaves the screen and clears both
			// locks; once locked, Back only unlocks that player.
			if (ctx.menu_input1.GetBack()) { print("back"); selected1 = false; selected2 = false; return BACKWARD; }
		} else {
			if (ctx.menu_input1.GetBack()) selected1 = false;
		}
		
		if (!selected2) {
			//Left Arrow
			GUI.Label(new Rect(Screen.width / 2, (Screen.height - 50) / 2, 50, 50), l_arrow);
			//Right Arrow
			GUI.Label(new Rect(Screen.width - 50, (Screen.height - 50) / 2, 50, 50), r_arrow);
			
			switchCharacter(2, ctx.menu_input2.GetHorizontal());
			if (ctx.menu_input2.GetSelect()) selected2 = true;
			if (ctx.menu_input2.GetBack()) { print("back"); selected1 = false; selected2 = false; return BACKWARD; }
		} else {
			if (ctx.menu_input2.GetBack()) selected2 = false;
		}
			
		// Both picks are copied by index into the Context slots, so robots, bases, turrets and
		// names must line up entry for entry.
		if (selected1 && selected2) 
		{
			ctx.red_robot = ctx.robots[robot1];
			ctx.blue_robot = ctx.robots[robot2];
			ctx.base1 = ctx.bases[robot1];
			ctx.base2 = ctx.bases[robot2];
			ctx.turret1 = ctx.turrets[robot1];
			ctx.turret2 = ctx.turrets[robot2];
			ctx.name1 = ctx.names[robot1];
			ctx.name2 = ctx.names[robot2];
			// Unlocked, so that Back from the level select can choose again.
			selected1 = selected2 = false;
			return FORWARD;
		}
		else return STAY;
	}
	
	public void switchCharacter(int playernum, float dir) {
		var len = ctx.robots.Length;
		if (dir==0) return;
		// Adding len-1 modulo len steps back one place and wraps: with 3 robots, index 0 moving
		// left gives (0+2)%3 = 2.
		var d = (dir > 0) ? 1 : len-1;
		
		if (playernum == 1) {
			robot1 = (robot1 + d) % len;
			camera1.target = ctx.robots[robot1].transform;
		}
		if (playernum == 2) {
			robot2 = (robot2 + d) % len;
			camera2.target = ctx.robots[robot2].transform;
		}
		// If the step lands on the other player's robot, the move repeats, so both players never
		// share one.
		if (robot1==robot2) switchCharacter(playernum,dir);
	}
}
