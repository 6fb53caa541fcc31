/*
 * Slows any object tagged Ball that enters the trigger by removing a third of its speed in one
 * velocity change.
 */
using UnityEngine;

[System.Serializable]
public class SwampBehaviourScript : MonoBehaviour {
	
	private bool colliderDisabled;
	
	public void Start() {
		colliderDisabled = false;
	}
	
	public void Update() {
	
	}
	
	public void OnTriggerEnter(Collider col) {
		if (col.gameObject.tag.Equals("Ball")) {
			Vector3 direction;
			float magnitude;
			
			magnitude = Vector3.Magnitude(col.rigidbody.velocity);
			magnitude /= 3;
			
			// direction is the unit velocity; for example, speed 6 gives magnitude 2 and leaves
			// speed 4, and speeds of 0.003 or less skip the push.
			direction = col.rigidbody.velocity / Vector3.Magnitude(col.rigidbody.velocity);
			
			if (magnitude > 0.001f)
				col.rigidbody.AddForce(-direction*magnitude, ForceMode.VelocityChange);
		}
	}
	
	public void OnTriggerExit(Collider col) {
		if (col.gameObject.tag.Equals("Ball")) {
			
		}
	}
}
