/*
 * Flags a gate box as breached once any collider not named Barrier, GateWall1 or GateWall2 enters
 * its trigger; nothing here clears the flag afterwards.
 */
using UnityEngine;

[System.Serializable]
public class DisableGateBoxScript : MonoBehaviour {
	
	public bool boxBreached;
	
	public void Start() {
		boxBreached = false;
		gameObject.transform.localScale = new Vector3(0.2f, 0.2f, 0.0375f);
	}
	
	public void Update() {

	}
	
	public void OnTriggerEnter(Collider col) {
		string name = col.gameObject.name;
		
		if (!(name.Equals("Barrier") || name.Equals("GateWall1") || name.Equals("GateWall2")))
			boxBreached = true;
	}
}
