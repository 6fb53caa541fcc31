/*
 * Component whose Start is empty, so attaching it adds no behaviour.
 */
using UnityEngine;

[System.Serializable]
public class DomingoPerformanceScript : MonoBehaviour {
	
	public void Start() {
		
	}
}
