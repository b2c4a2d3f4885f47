using UnityEngine;

[System.Serializable]
public class AddBase : MonoBehaviour {
	
	/// <summary>
	/// The tag must be Team1 or Team2; otherwise obj stays null and the tagging below throws.
	/// </summary>
	void Awake () {
		Context context = (Context)FindObjectOfType(typeof(Context));
		GameObject obj = null;
		
		if (gameObject.tag == "Team1"){
			obj = (GameObject)Instantiate(context.base1, transform.position, transform.rotation);
		}
		
		if (gameObject.tag == "Team2"){
			obj = (GameObject)Instantiate(context.base2, transform.position, transform.rotation);
		}
		
		obj.SetActiveRecursively(true); // the kept template is hidden, so its copy starts hidden too
		obj.SendMessage("OnDischarge"); // switching the tree on also lit it; a new base starts uncharged
		obj.tag = tag;
		// Drop-off points inherit the team tag so they match this team.
		Component[] drops = obj.GetComponentsInChildren (typeof(Dropoff));
		foreach(Dropoff drop in drops){
			drop.gameObject.tag = tag;
		}
	}
}
