/*
 * Polls one input scheme on each GUI pass and turns it into menu events. Axes are limited to one
 * step per scroll_time, and Select and Back are true only on the pass where the button is newly
 * held. SetInputs rebinds it to a Context scheme table.
 */
using UnityEngine;
using System.Collections;

public class GuiInput : MonoBehaviour {
	
	public string horiz_axis = "Horizontal_Kbd1";
	private float horiz_scroll = 0;
	public string vert_axis = "Vertical_Kbd1";
	private float vert_scroll = 0;
	public string select_button = "Fire_Kbd1";
	public string back_button = "Pickup_Kbd1";
	public float scroll_time = 0.2f;
	private float horiz_dir = 0;
	private float vert_dir = 0;
	/// <summary>
	/// Starting as held means a button already down when the reader appears does not count as a
	/// press.
	/// </summary>
	private bool select = true;
	private bool back = true;
	private bool select_prev = true;
	private bool back_prev = true;
	
	public void OnGUI() {
		select_prev = select;
		back_prev = back;
		
		horiz_dir = Input.GetAxis(horiz_axis);
		vert_dir = Input.GetAxis(vert_axis);
		select = Input.GetButton(select_button);
		back = Input.GetButton(back_button);
		
		// With scroll_time 0.2, a step at 1.00s blocks readings until 1.20s, so a held stick
		// repeats every 0.2s; real time keeps this working while game time is slowed.
		if (Time.realtimeSinceStartup - horiz_scroll < scroll_time) horiz_dir = 0;
		if (Time.realtimeSinceStartup - vert_scroll < scroll_time) vert_dir = 0;
		
		if (horiz_dir != 0)
			horiz_scroll = Time.realtimeSinceStartup;
		if (vert_dir != 0)
			vert_scroll = Time.realtimeSinceStartup;
	}
	
	public float GetHorizontal() {
		return horiz_dir;
	}
	
	public float GetVertical() {
		return vert_dir;
	}
	
	public bool GetSelect() {
		return select && !select_prev;
	}
	
	public bool GetBack() {
		return back && !back_prev;
	}
	
	public void SetInputs(object inputs) {
		Hashtable table = (Hashtable)inputs;
		horiz_axis = (string)table["horiz"];
		vert_axis = (string)table["vert"];
		select_button = (string)table["fire"];
		back_button = (string)table["pickup"];
	}
}
