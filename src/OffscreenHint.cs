/*
 * Draws hintTexture on the border of the team camera's view, in the direction of this object,
 * while it is out of view and shown. Start picks Camera1 or Camera2 by tag, and OnGUI projects the
 * object and moves it onto an edge; the other methods set the flags OnGUI checks.
 */
using UnityEngine;

// For object on the camera border to show an out-of-scene object
[System.Serializable]
public class OffscreenHint : MonoBehaviour {

	public Texture hintTexture;
	public bool alwaysShow;

	private bool isEnabled = true;
	private bool isShown;
	private string team;

	private Camera cam;
	private float scale_x;
	private float scale_y;
	private GUIStyle style;

	// Called after Awake()
	public virtual void Start() {
		team = gameObject.tag;
		if (team == "Team1")
			cam = GameObject.Find("Camera1").camera;
		if (team == "Team2")
			cam = GameObject.Find("Camera2").camera;

		if (alwaysShow) isShown = true;

		// Return if camera was not found
		if (!cam) return;

		// Scale screen
		int hint_size = 50;
		// Shrinks edge positions so a 50-pixel icon at the far edge still fits; for an
		// 800-pixel-wide view scale_x is 750/800 = 0.9375.
		scale_x = (cam.pixelWidth - hint_size) / cam.pixelWidth;
		scale_y = (cam.pixelHeight - hint_size) / cam.pixelHeight;

		style = new GUIStyle();
	}

	public virtual void OnGUI() {
		// Return if hint is disabled or camera not assigned
		if (!isEnabled || !isShown || !cam) return;

		Vector3 point = cam.WorldToViewportPoint(this.transform.position);
		// Points behind the camera come out mirrored in viewport space, so their x and y are
		// negated before the bounds test.
		if (point.z < 0) {
			point.x = -point.x;
			point.y = -point.y;
		}

		// Point not in bounds, draw icon
		if (point.x < 0 || point.x > 1 || point.y < 0 || point.y > 1) {
			point = new Vector3(point.x - 0.5f, point.y - 0.5f, 0);

			Vector3 edgePoint;
			// The larger offset from the centre picks the edge and the other coordinate is scaled
			// along the ray from the centre: offset (1, 0.25) gives edge point (1, 0.375).
			if (point.x * point.x > point.y * point.y) {
				if (point.x > 0)
					edgePoint = new Vector3(1, 0.5f - point.y / (2 * point.x), 0);
				else
					edgePoint = new Vector3(0, 0.5f + point.y / (2 * point.x), 0);
			}
			else {
				if (point.y > 0)
					edgePoint = new Vector3(0.5f + point.x / (2 * point.y), 0, 0);
				else
					edgePoint = new Vector3(0.5f - point.x / (2 * point.y), 1, 0);
			}

			edgePoint = cam.ViewportToScreenPoint(edgePoint);
			edgePoint.x = scale_x * (edgePoint.x - cam.pixelRect.xMin) + cam.pixelRect.xMin;
			edgePoint.y = scale_y * (edgePoint.y - cam.pixelRect.yMin) + cam.pixelRect.yMin;
			GUI.depth = 20;
			GUI.Box(new Rect(edgePoint.x, edgePoint.y, 50, 50), hintTexture, style);
		}
	}

	public virtual void ShowHint(string team) {
		if (!isEnabled) return;

		if (team == this.team) {
			isShown = true;
		}
	}

	public virtual void HideHint(string team) {
		if (alwaysShow) return;

		if (team == this.team) {
			isShown = false;
		}
	}

	public virtual void EnableHint() {
		isEnabled = true;
	}

	public virtual void DisableHint() {
		isEnabled = false;
		isShown = false;
	}
}
