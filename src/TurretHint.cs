/*
 * Turret activation disables hints on this object and its parents; deactivation re-enables them.
 */
using UnityEngine;

[System.Serializable]
public class TurretHint : MonoBehaviour {

	public virtual void Activate() {
		SendMessageUpwards("DisableHint");
	}

	public virtual void Deactivate() {
		SendMessageUpwards("EnableHint");
	}
}
