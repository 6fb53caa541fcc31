/*
 * At start, makes the rigidbody non-kinematic so physics moves it.
 */
using UnityEngine;

[System.Serializable]
public class WideGreyDominoBehaviourScript : MonoBehaviour {
	
	public void Start() {
		gameObject.rigidbody.isKinematic = false;
	}
}
