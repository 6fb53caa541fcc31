/*
 * Every frame, places this object 0.15 above its parent's position with zero world rotation, so it
 * follows the parent's movement but not its spin.
 */
using UnityEngine;

[System.Serializable]
public class HaloRingScript : MonoBehaviour {
	
	public void Start() {
		
	}
	
	public void Update() {
		float floatValue = gameObject.transform.parent.transform.position.x;
		Vector3 tempVector = gameObject.transform.position;
		tempVector.x = floatValue;
		gameObject.transform.position = tempVector;
		
		floatValue = gameObject.transform.parent.transform.position.z;
		tempVector = gameObject.transform.position;
		tempVector.z = floatValue;
		gameObject.transform.position = tempVector;
		
		floatValue = gameObject.transform.parent.transform.position.y + 0.15f;
		tempVector = gameObject.transform.position;
		tempVector.y = floatValue;
		gameObject.transform.position = tempVector;
		
		// Resetting the world Euler angles cancels any rotation inherited from the parent.
		gameObject.transform.eulerAngles = Vector3.zero;
	}
}
