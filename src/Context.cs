/*
 * Holds state that outlives scene loads: the robot, base and turret sets, each player's picked
 * entries, their input schemes, and one menu reader per player. The surviving instance keeps
 * itself and the asset sets alive across loads, and the menus find it by type.
 */
using UnityEngine;
using System.Collections;

public class Context : MonoBehaviour {
	
	public GameObject red_robot;
	public GameObject turret1;
	public GameObject base1;
	public string name1;
	public GameObject blue_robot;
	public GameObject turret2;
	public GameObject base2;
	public string name2;
	
	public GameObject[] robots;			
	public GameObject[] bases;
	public GameObject[] turrets;
	public string[] names;
	
	/// <summary>
	/// Each scheme table holds the keys GuiInput.SetInputs reads, mapped to input axis and button
	/// names; "name" is the label InputMenu compares to tell keyboard from controller.
	/// </summary>
	public Hashtable kbd1_input = new Hashtable {
		{ "horiz", "Horizontal_Kbd1" },
		{ "vert", "Vertical_Kbd1" },
		{ "fire", "Fire_Kbd1" },
		{ "pickup", "Pickup_Kbd1" },
		{ "name", "Keyboard1" }
	};
	
	public Hashtable kbd2_input = new Hashtable {
		{ "horiz", "Horizontal_Kbd2" },
		{ "vert", "Vertical_Kbd2" },
		{ "fire", "Fire_Kbd2" },
		{ "pickup", "Pickup_Kbd2" },
		{ "name", "Keyboard2" }
	};
	
	public Hashtable joy1_input = new Hashtable {
		{ "horiz", "Horizontal_Joy1" },
		{ "vert", "Vertical_Joy1" },
		{ "fire", "Fire_Joy1" },
		{ "pickup", "Pickup_Joy1" },
		{ "name", "Controller1" }
	};
	
	public Hashtable joy2_input = new Hashtable {
		{ "horiz", "Horizontal_Joy2" },
		{ "vert", "Vertical_Joy2" },
		{ "fire", "Fire_Joy2" },
		{ "pickup", "Pickup_Joy2" },
		{ "name", "Controller2" }
	};
	
	public GuiInput menu_input1;
	public GuiInput menu_input2;
	
	public Hashtable input1;
	public Hashtable input2;
	
	/// <summary>
	/// Field initializers run before this body, so both keyboard tables already exist and both
	/// players start on keyboard.
	/// </summary>
	public Context() {
		input1 = kbd1_input;
		input2 = kbd2_input;
	}
	
	public void Awake() {	
		// Only the first Context found survives a scene reload, so duplicate scenes do not stack
		// copies.
		if(FindObjectOfType(typeof(Context)) != this) {
			Destroy(gameObject);
			return;
		}
			
		// The menu readers start on the keyboard schemes; InputMenu rebinds them when a player
		// switches device.
		menu_input1 = gameObject.AddComponent<GuiInput>();
		menu_input2 = gameObject.AddComponent<GuiInput>();
		menu_input1.SetInputs(kbd1_input);
		menu_input2.SetInputs(kbd2_input);
			
		DontDestroyOnLoad(transform.gameObject);
		// Bases and turrets are indexed by the robots' length, so those arrays need at least as
		// many entries.
		for(int i=0; i<robots.Length; i++) {
			DontDestroyOnLoad(robots[i]);
			DontDestroyOnLoad(bases[i]);	
			DontDestroyOnLoad(turrets[i]);			
		}
	}
	
	public void HideAssets() {
		for(int i=0; i<robots.Length; i++) {
			// Deactivates each object with its children; LevelMenu calls this before loading an
			// arena.
			robots[i].SetActiveRecursively(false);
			bases[i].SetActiveRecursively(false);	
			turrets[i].SetActiveRecursively(false);			
		}
	}
	
	public void ShowAssets() {
		for(int i=0; i<robots.Length; i++) {
			robots[i].SetActiveRecursively(true);
			bases[i].SetActiveRecursively(true);
			turrets[i].SetActiveRecursively(true);			
		}
	}
}
