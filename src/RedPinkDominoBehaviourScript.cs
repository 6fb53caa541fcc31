/*
 * Every 0.02 seconds, compares the domino's local right axis with world up and latches redSideDown
 * or pinkSideDown; neither flag is cleared here.
 */
using UnityEngine;

[System.Serializable]
public class RedPinkDominoBehaviourScript : MonoBehaviour {
	
	public bool redSideDown;
	public bool pinkSideDown;
	
	private Transform gameObjectTransform;
	
	public void Start() {
		redSideDown = false;
		pinkSideDown = false;

		gameObjectTransform = gameObject.transform;
		
		InvokeRepeating("RedPinkDominoStateCheck", 0.02f, 0.02f);
	}
	
	public void RedPinkDominoStateCheck() {
		// The dot product is the cosine of the tilt, so 0.5 means the right axis is within 60
		// degrees of up.
		float angle = Vector3.Dot(Vector3.up, gameObjectTransform.right);
		
		if (angle > 0.5f)
			redSideDown = true;
		else if (angle < -0.5f)
			pinkSideDown = true;
	}
}
