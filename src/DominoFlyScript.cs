/*
 * Makes an object float upward while tumbling, then hides it. Outside code starts the flight by
 * setting startFlying, or startFlyingAfterDelay together with startFlyingDelayTime. Update then
 * makes the rigidbody kinematic, picks a random axis and speed, and lifts the object by flySpeed
 * per second until it passes y 1.3. At that point DisableAll turns off every child renderer and
 * collider.
 */
using UnityEngine;

[System.Serializable]
public class DominoFlyScript : MonoBehaviour {
	
	public bool startFlying;
	public bool startFlyingAfterDelay;
	public float startFlyingDelayTime;
	public float flySpeed;
	
	private bool fly;
	private Vector3 rotationAxis;
	private float rotationSpeed;
	
	public void Start() {
		startFlying = false;
		startFlyingAfterDelay = false;
		startFlyingDelayTime = 0;
		fly = false;	
	}
	
	public void Update() {
		if (startFlying && !fly) {
			gameObject.rigidbody.isKinematic = true;
			startFlying = false;
			fly = true;
			
			// Integer Random.Range excludes its maximum, so each axis component is 1 to 8;
			// rotationSpeed is the degrees turned per second, 0.5 to 1.1.
			rotationAxis.x = Random.Range(1, 9);
			rotationAxis.y = Random.Range(1, 9);
			rotationAxis.z = Random.Range(1, 9);
			rotationSpeed = Random.Range(0.5f, 1.1f);
		}
		
		// The delayed start fires once Time.time passes startFlyingDelayTime plus 0.25; for
		// example, a delay time of 10 starts the flight after 10.25.
		if (!fly && startFlyingAfterDelay && Time.time > (startFlyingDelayTime + 0.25f)) {
			gameObject.rigidbody.isKinematic = true;
			startFlyingAfterDelay = false;
			fly = true;
			
			rotationAxis.x = Random.Range(1, 9);
			rotationAxis.y = Random.Range(1, 9);
			rotationAxis.z = Random.Range(1, 9);
			rotationSpeed = Random.Range(0.5f, 1.1f);
		}
		
		if (fly) {
			float floatValue = (gameObject.transform.position.y + flySpeed*Time.deltaTime);
			Vector3 tempVector = gameObject.transform.position;
			tempVector.y = floatValue;
			gameObject.transform.position = tempVector;
			
			gameObject.transform.Rotate (rotationAxis, rotationSpeed*Time.deltaTime);
			
			// Above y 1.3 the flight ends and the object is hidden and made non-colliding, but it
			// is not destroyed.
			if (gameObject.transform.position.y > 1.3f) {
				fly = false;
				DisableAll();	
			}
		}
	}
	
	public void DisableAll() {
		Component[] renderers = gameObject.GetComponentsInChildren(typeof(Renderer));
		Component[] colliders = gameObject.GetComponentsInChildren(typeof(Collider));
		Component temp = null;
		foreach (Component rendererComponent in renderers)
		{
			temp = rendererComponent;
			temp.renderer.enabled = false;
		}
		foreach (Component colliderComponent in colliders)
		{
			temp = colliderComponent;
			temp.collider.enabled = false;
		}
	}
}
