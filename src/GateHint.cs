/*
 * Charging disables hints on this object and its children; discharging re-enables them.
 */
using UnityEngine;

[System.Serializable]
public class GateHint : MonoBehaviour {

	public virtual void OnCharge() {
		BroadcastMessage("DisableHint");
	}

	public virtual void OnDischarge() {
		BroadcastMessage("EnableHint");
	}
}
