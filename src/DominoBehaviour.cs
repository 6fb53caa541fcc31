/*
 * Raises a domino's rigidbody centre of mass at start, then polls the domino every 0.02 seconds.
 * Once it drops low, it plays a fall sound once and lowers the centre of mass again. A second
 * after falling it freezes the body as kinematic.
 */
using UnityEngine;

[System.Serializable]
public class DominoBehaviour : MonoBehaviour {
	
	public bool soundFlag;
	
	private Transform gameObjectTransform;
	private float fallTime;
	
	private bool performanceFlag1;
	
	private float height;
	
	public void Start() {
		height = 0.2f;
		
		soundFlag = true;
		
		performanceFlag1 = true;
	
		// Oscillator and wide grey dominoes raise the centre of mass by a quarter of their Y scale
		// (scale 0.2 gives 0.05); all other dominoes raise it by a fixed 0.05.
		if (gameObject.tag.Equals("OscillatorDomino") || gameObject.tag.Equals("WideGreyDomino")) {
			float floatValue = (gameObject.rigidbody.centerOfMass.y
								+ gameObject.transform.localScale.y/4);
			Vector3 tempVector = gameObject.rigidbody.centerOfMass;
			tempVector.y = floatValue;
			gameObject.rigidbody.centerOfMass = tempVector;
		}
		else {
			float floatValue = (gameObject.rigidbody.centerOfMass.y + 0.05f);
			Vector3 tempVector = gameObject.rigidbody.centerOfMass;
			tempVector.y = floatValue;
			gameObject.rigidbody.centerOfMass = tempVector;
		}
		
		gameObjectTransform = gameObject.transform;
		
		InvokeRepeating("DominoStateCheck", 0.02f, 0.02f);
	}
	
	public void DominoStateCheck() {
		if (soundFlag) {
			// height is fixed at 0.2, so the domino counts as fallen once its pivot drops below y
			// 0.05; the raise from Start is then undone, except for oscillators.
			if (gameObjectTransform.position.y < height/4) {
				SoundManager.soundManager.PlayDominoFallSound();
				soundFlag = false;
				
				if (!gameObject.tag.Equals("OscillatorDomino")) {
					float floatValue = (gameObject.rigidbody.centerOfMass.y - 0.05f);
					Vector3 tempVector = gameObject.rigidbody.centerOfMass;
					tempVector.y = floatValue;
					gameObject.rigidbody.centerOfMass = tempVector;
				}
				
				fallTime = Time.time;
			}
		}
		
		if (!soundFlag) {
			if (Time.time > fallTime + 1 && performanceFlag1) {
				gameObject.rigidbody.isKinematic = true;
				performanceFlag1 = false;	
			}
			
			// If other code turns isKinematic back off, the one-second timer restarts and the
			// domino is frozen again a second later.
			if (!performanceFlag1 && !gameObject.rigidbody.isKinematic) {
				fallTime = Time.time;
				performanceFlag1 = true;
			}
		}
	}
}
