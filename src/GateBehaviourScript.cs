/*
 * Ties two gate child renderers to a third one. While the renderer at index 3 is enabled, indices
 * 5 and 6 are hidden, and otherwise they are shown. Each frame both take index 3's material.
 */
using UnityEngine;

[System.Serializable]
public class GateBehaviourScript : MonoBehaviour {
	
	private Component[] renderers;
	private GameObject tempObject1;
	private GameObject tempObject2;
	
	public void Start() {
		renderers = gameObject.GetComponentsInChildren(typeof(Renderer));
		// Needs at least seven child renderers, and the indices follow the order in which
		// GetComponentsInChildren returns them.
		tempObject1 = renderers[5].gameObject;
		tempObject2 = renderers[6].gameObject;
	}
	
	public void Update() {
		if(renderers[3].renderer.enabled) {
			renderers[5].renderer.enabled = false;
			renderers[6].renderer.enabled = false;
			
			tempObject1.renderer.material = renderers[3].renderer.material;
			tempObject2.renderer.material = renderers[3].renderer.material;
		}
		else {
			renderers[5].renderer.enabled = true;
			renderers[6].renderer.enabled = true;
			
			tempObject1.renderer.material = renderers[3].renderer.material;
			tempObject2.renderer.material = renderers[3].renderer.material;
		}
	}
}
