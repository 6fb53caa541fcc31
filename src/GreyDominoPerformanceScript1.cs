/*
 * At start, flips the domino by 180 degrees with even odds, separately about its own Euler X, its
 * parent's world Y and its local Z.
 */
using UnityEngine;

[System.Serializable]
public class GreyDominoPerformanceScript1 : MonoBehaviour {
	
	public void Start () {
		
		// Random.Range(0, 2) on ints returns 0 or 1, so each step adds either 0 or 180 degrees.
		int randomInt = Random.Range(0, 2);
		float floatValue;
		Vector3 tempVector;
		
		floatValue = gameObject.transform.eulerAngles.x + 180*randomInt;
		tempVector = gameObject.transform.eulerAngles;
		tempVector.x = floatValue;
		gameObject.transform.eulerAngles = tempVector;
		
		randomInt = Random.Range(0, 2);
		
		// The Y flip is applied to the parent, so it turns the parent and all of its children.
		floatValue = gameObject.transform.parent.transform.eulerAngles.y + 180*randomInt;
		tempVector = gameObject.transform.parent.transform.eulerAngles;
		tempVector.y = floatValue;
		gameObject.transform.parent.transform.eulerAngles = tempVector;
		
		randomInt = Random.Range(0, 2);
		
		floatValue = gameObject.transform.localEulerAngles.z + 180*randomInt;
		tempVector = gameObject.transform.localEulerAngles;
		tempVector.z = floatValue;
		gameObject.transform.localEulerAngles = tempVector;
	}
	
	public void Update () {
		
	}
}
