/*
 * Gives a turnstile bar a one-time push in the direction it starts turning. Once its yaw moves
 * more than 2.5 degrees from the start, it adds 0.5 torque about Y that way and plays the
 * turnstile sound.
 */
using UnityEngine;

[System.Serializable]
public class TurnstileBarScript : MonoBehaviour {
	
	private float startRotationY;
	private bool startRotationFlag;
	private bool skipRotationCorrection;
	
	public void Start() {
		startRotationY = gameObject.transform.rotation.eulerAngles.y;
		
		skipRotationCorrection = false;
		
		if (startRotationY >= 170 || startRotationY <= -170)
			skipRotationCorrection = true;
		
		startRotationFlag = true;
	}
	
	public void Update() {
		float rotationY = gameObject.transform.rotation.eulerAngles.y;
		
		// eulerAngles.y runs from 0 to 360 and is remapped to -180..180 unless the start was 170
		// or above; for example, a start of 10 with yaw 355 maps to -5, which counts as turning
		// the negative way.
		if(!skipRotationCorrection) {
			if (rotationY > 180)
				rotationY -= 360;
			else if (rotationY < -180)
				rotationY += 360;
		}
		
		if (startRotationFlag) {
			if (rotationY > (startRotationY + 2.5f)) {
				rigidbody.AddTorque(0, 0.5f, 0);
				startRotationFlag = false;
				SoundManager.soundManager.PlayTurnstileSound();
			}
			else if (rotationY < (startRotationY - 2.5f)) {
				rigidbody.AddTorque(0, -0.5f, 0);
				startRotationFlag = false;
				SoundManager.soundManager.PlayTurnstileSound();
			}
		}
	}
}
