using UnityEngine;

[System.Serializable]
public class AddRobot : MonoBehaviour {
	
	void Awake () {
		Context context = (Context)FindObjectOfType(typeof(Context));
		GameObject obj = null;
		GameObject hint = null;
		
		// The spawned robot's hint child takes the opposing tag and layer so only the other team
		// sees it.
		if (gameObject.tag == "Team1") {
			obj = (GameObject)Instantiate(context.red_robot, transform.position, transform.rotation);
			obj.SetActiveRecursively(true); //the kept template is hidden, so its copy starts hidden too
			GameObject.Find("Camera1").GetComponent<CameraMovement>().target = obj.transform; //set this robot as the camera's target
			obj.name = "Player1";
			hint = obj.GetComponentInChildren(typeof(OffscreenHint)).gameObject;
			hint.layer = LayerMask.NameToLayer("Team2Hints");
			hint.tag = "Team2";			
		}
		if (gameObject.tag == "Team2") {
			obj = (GameObject)Instantiate(context.blue_robot, transform.position, transform.rotation);
			obj.SetActiveRecursively(true); //the kept template is hidden, so its copy starts hidden too
			GameObject.Find("Camera2").GetComponent<CameraMovement>().target = obj.transform; //set this robot as the camera's target
			obj.name = "Player2";
			hint = obj.GetComponentInChildren(typeof(OffscreenHint)).gameObject;
			hint.layer = LayerMask.NameToLayer("Team1Hints");
			hint.tag = "Team1";			
		}
		
		// An untagged spawn point leaves obj null and throws here.
		obj.tag = tag;
	}
}
