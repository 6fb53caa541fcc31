/*
 * At start, turns the object to face the object tagged Cannon in the horizontal plane, then adds
 * 35 degrees of yaw.
 */
using UnityEngine;

[System.Serializable]
public class LookAtAndRotateScript : MonoBehaviour {
	
	public void Start() {
		Vector3 tempVector = GameObject.FindWithTag("Cannon").transform.position;
		// Using this object's own height keeps LookAt from tilting it up or down.
		tempVector.y = gameObject.transform.position.y;
		
		gameObject.transform.LookAt(tempVector);
		
		float floatValue = gameObject.transform.rotation.eulerAngles.y + 35;
		Quaternion tempQuaternion = gameObject.transform.rotation;
		Vector3 newVector = tempQuaternion.eulerAngles;
		newVector.y = floatValue;
		tempQuaternion.eulerAngles = newVector;
		gameObject.transform.rotation = tempQuaternion;
	}
}
