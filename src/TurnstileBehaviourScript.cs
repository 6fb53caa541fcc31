/*
 * At start, sets the turnstile's world height to 0.0675 and keeps its X and Z.
 */
using UnityEngine;

[System.Serializable]
public class TurnstileBehaviourScript : MonoBehaviour {
	
	public void Start() {
		float floatValue = 0.0675f;
		Vector3 tempVector = gameObject.transform.position;
		tempVector.y = floatValue;
		gameObject.transform.position = tempVector;
	}
	
	public void Update() {
		
	}
}
