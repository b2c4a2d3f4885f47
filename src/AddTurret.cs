using UnityEngine;

[System.Serializable]
public class AddTurret : MonoBehaviour {
	
	/// <summary>
	/// The tag must be Team1 or Team2, or obj stays null and the tagging below throws.
	/// </summary>
	void Awake () {
		Context context = (Context)FindObjectOfType(typeof(Context));
		GameObject obj = null;
		
		if (gameObject.tag == "Team1"){
			obj = (GameObject)Instantiate(context.turret1, transform.position, transform.rotation);
		}
		
		if (gameObject.tag == "Team2"){
			obj = (GameObject)Instantiate(context.turret2, transform.position, transform.rotation);
		}
		
		obj.SetActiveRecursively(true); // the kept template is hidden, so its copy starts hidden too
		obj.tag = tag;
	}
}
