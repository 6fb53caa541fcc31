using UnityEngine;

/// <summary>
/// Destroys its own object once aliveTime seconds have passed since Start, and keeps it alive
/// across scene loads until then.
/// </summary>
[System.Serializable]
public class KillScript : MonoBehaviour
{
	public float aliveTime;
	
	float startTime;
	
	// Use this for initialization
	public void Start ()
	{
		startTime = Time.time;
		
		// Without this, a scene change would remove the object before its time is up.
		DontDestroyOnLoad( gameObject );
	}
	
	// Update is called once per frame
	public void Update ()
	{
		if ( Time.time > startTime + aliveTime )
			Destroy(gameObject);
	}
}
