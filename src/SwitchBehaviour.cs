/*
 * Opens gates while a domino is on a switch. At start it paints the switch and the first two
 * renderers of each latch with switchMaterial. While a domino-tagged collider enters or stays in
 * the trigger, each non-null latch whose DisableGateBoxScript is not breached has all its child
 * renderers and colliders turned off. When one leaves, every latch is turned back on. The unlock
 * sound plays on entry only, once per opened latch.
 */
using UnityEngine;

[System.Serializable]
public class SwitchBehaviour : MonoBehaviour {
	
	public Material switchMaterial;
	
	public GameObject[] latches;
	
	private bool openLatch;
	private Transform latchTransform;
	
	private Vector3 curveCenter;
	private Vector3 curveCenterAxis;
	
	/// <summary>
	/// This loop counter is a field shared by all the loops, which never nest.
	/// </summary>
	private int i;
	
	public void Start() {
		openLatch = true;
		
		for (i = 0; i < latches.Length; i++) {
			if (latches[i] != null) {
				latchTransform = latches[i].transform;
				// Each latch needs at least two child renderers.
				latches[i].GetComponentsInChildren(typeof(Renderer))[0].renderer.material = switchMaterial;
				latches[i].GetComponentsInChildren(typeof(Renderer))[1].renderer.material = switchMaterial;
			}
		}
		
		gameObject.renderer.material = switchMaterial;
	}
	
	public void OnTriggerEnter(Collider col) {	
		if (col.gameObject.tag.Equals("Domino") || col.gameObject.tag.Equals("RedPinkDomino") || col.gameObject.tag.Equals("GreyDomino") || col.gameObject.tag.Equals("RedDomino") || col.gameObject.tag.Equals("WideGreyDomino")) {
			for (i = 0; i < latches.Length; i++) {
				if (latches[i] != null) {
					latchTransform = latches[i].transform;
					
					// The latch must have a parent with a DisableGateBoxScript among that parent's
					// children; a breached box keeps its latch shut.
					if (!((DisableGateBoxScript)latchTransform.parent.gameObject.GetComponentInChildren(typeof(DisableGateBoxScript))).boxBreached) {
						DisableRenderers(latches[i]);
						
						SoundManager.soundManager.PlayUnlockGateSound();
					}
				}
			}
		}
	}

	public void OnTriggerStay(Collider col) {
		// Repeats the opening on each physics step the domino stays, so latches remain hidden
		// while it rests here, without the sound.
		if (col.gameObject.tag.Equals("Domino") || col.gameObject.tag.Equals("RedPinkDomino") || col.gameObject.tag.Equals("GreyDomino") || col.gameObject.tag.Equals("RedDomino") || col.gameObject.tag.Equals("WideGreyDomino")) {
			for (i = 0; i < latches.Length; i++) {
				if (latches[i] != null) {
					latchTransform = latches[i].transform;
					
					if (!((DisableGateBoxScript)latchTransform.parent.gameObject.GetComponentInChildren(typeof(DisableGateBoxScript))).boxBreached)
						DisableRenderers(latches[i]);
				}
			}
		}
	}
	
	/// <summary>
	/// Re-enables every latch as soon as any one domino leaves; if another domino is still inside,
	/// OnTriggerStay hides the latches again on the next physics step.
	/// </summary>
	public void OnTriggerExit(Collider col) {
		if (col.gameObject.tag.Equals("Domino") || col.gameObject.tag.Equals("RedPinkDomino") || col.gameObject.tag.Equals("GreyDomino") || col.gameObject.tag.Equals("RedDomino") || col.gameObject.tag.Equals("WideGreyDomino")) {
			for (i = 0; i < latches.Length; i++) {
				if (latches[i] != null) {
					EnableRenderers(latches[i]);
				}
			}
		}
	}
	
	/// <summary>
	/// Turning off the renderers and colliders hides the latch and lets objects pass through it.
	/// </summary>
	public void DisableRenderers(GameObject obj) {
		Component[] renderers = obj.GetComponentsInChildren(typeof(Renderer));
		Component[] colliders = obj.GetComponentsInChildren(typeof(Collider));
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
	
	public void EnableRenderers(GameObject obj) {
		Component[] renderers = obj.GetComponentsInChildren(typeof(Renderer));
		Component[] colliders = obj.GetComponentsInChildren(typeof(Collider));
		Component temp = null;
		foreach (Component rendererComponent in renderers)
		{
			temp = rendererComponent;
			temp.renderer.enabled = true;
		}
		foreach (Component colliderComponent in colliders)
		{
			temp = colliderComponent;
			temp.collider.enabled = true;
		}
	}
}
