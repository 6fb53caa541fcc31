/*
 * Sways the object along its local forward axis around its starting position on a slow sine wave.
 */
using System;
using UnityEngine;

[Serializable]
public class MainMenuSkyScrollScript : MonoBehaviour
{
	public float maxSpeed;
	private float scrollDisplacement;
	private Transform thisTransform;
	private Vector3 startPosition;

	public virtual void Start()
	{
		this.thisTransform = this.transform;
		this.startPosition = this.thisTransform.localPosition;
	}

	public virtual void Update()
	{
		// The period is 20π seconds (about 63 s), and maxSpeed is the peak displacement rather
		// than a speed.
		this.scrollDisplacement = Mathf.Sin(Time.time / 10) * this.maxSpeed;
		this.thisTransform.localPosition = this.startPosition + this.thisTransform.localRotation * Vector3.forward * this.scrollDisplacement;
	}

	public virtual void Main()
	{
	}
}
