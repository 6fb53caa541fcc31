/*
 * Explodes a domino once it falls too low or rises too high. Each frame it checks its height, and
 * once the height leaves the allowed band it spawns a detonation object near the ground and
 * releases and starts its particle emitter. It also adds a randomly turned splash plane when below
 * 0.07, then plays an explosion sound and destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class ExplosiveDominoBehaviour : MonoBehaviour {
	
	public GameObject dominoDetonation;
	public GameObject dominoDetonationParticles;
	public GameObject explosionPlane;
	
	private Vector3 startPosition;
	
	public void Start() {
		startPosition = gameObject.transform.position;
	}
	
	public void Update() {
		// The domino stays idle while 0.07 <= y <= 4 * localScale.y; for example, a Y scale of 0.2
		// keeps it inert between 0.07 and 0.8.
		if ((!(gameObject.transform.position.y < 0.07f)) && gameObject.transform.position.y <= (gameObject.transform.localScale.y*4)) {
			return;
		}
		
		Vector3 position = transform.position;
		position.y = gameObject.transform.localScale.y*1/4;
		Object.Instantiate(dominoDetonation, position, transform.rotation);
		
		position.y = gameObject.transform.localScale.y*3/4;
		
		// All three Euler angles are overwritten below, so this ends as (270, 0, 0), yet an object
		// named GameControl must exist for Find.
		Quaternion rotation = GameObject.Find("GameControl").transform.rotation;
		
		float floatValue = 270;
		Vector3 tempVector = rotation.eulerAngles;
		tempVector.x = floatValue;
		rotation.eulerAngles = tempVector;
		
		floatValue = 0;
		tempVector = rotation.eulerAngles;
		tempVector.y = floatValue;
		rotation.eulerAngles = tempVector;
		
		floatValue = 0;
		tempVector = rotation.eulerAngles;
		tempVector.z = floatValue;
		rotation.eulerAngles = tempVector;
		
		dominoDetonationParticles.particleSystem.enableEmission = true;
		// Unparenting keeps the particle object in the scene after this domino is destroyed.
		dominoDetonationParticles.transform.parent = null;
		
		if (gameObject.transform.position.y < 0.07f) {
			GameObject splash = (GameObject)Object.Instantiate(explosionPlane, transform.position, rotation);
			
			floatValue = 0.01f;
			tempVector = splash.transform.position;
			tempVector.y = floatValue;
			splash.transform.position = tempVector;
			
			floatValue = 0;
			tempVector = splash.transform.eulerAngles;
			tempVector.x = floatValue;
			splash.transform.eulerAngles = tempVector;
			
			// Integer Random.Range gives a yaw of 1 to 178 degrees.
			floatValue = Random.Range(1, 179);
			tempVector = splash.transform.eulerAngles;
			tempVector.y = floatValue;
			splash.transform.eulerAngles = tempVector;
			
			floatValue = 0;
			tempVector = splash.transform.eulerAngles;
			tempVector.z = floatValue;
			splash.transform.eulerAngles = tempVector;
		}
		
		SoundManager.soundManager.PlayDominoExplosionSound();
		Object.Destroy(gameObject);
	}
}
