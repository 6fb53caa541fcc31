/*
 * Grows a storyboard button while StoryControlScript reports it as hovered, and snaps it back to
 * its starting scale otherwise. Start records the initial x and z scale. Update uses those values
 * both as the growth rate and as the base for a 25% cap.
 */
using System;
using UnityEngine;

[Serializable]
public class StoryButtonScript : MonoBehaviour
{
	private float intitialDimX;
	private float intitialDimY;

	public virtual void Start()
	{
		this.intitialDimX = this.gameObject.transform.localScale.x;
		this.intitialDimY = this.gameObject.transform.localScale.z;
	}

	public virtual void Update()
	{
		Transform buttonTransform = this.gameObject.transform;
		Vector3 scale;
		if (StoryControlScript.hoverButton == this.gameObject)
		{
			scale = buttonTransform.localScale;
			// Each axis grows by twice its initial size per second. Reaching the 1.25 cap
			// therefore takes about 0.125 s of hovering.
			scale.x += this.intitialDimX * Time.deltaTime * 2;
			buttonTransform.localScale = scale;
			scale = buttonTransform.localScale;
			scale.z += this.intitialDimY * Time.deltaTime * 2;
			buttonTransform.localScale = scale;
			if (buttonTransform.localScale.x > this.intitialDimX * 1.25f)
			{
				scale = buttonTransform.localScale;
				scale.x = this.intitialDimX * 1.25f;
				buttonTransform.localScale = scale;
			}
			if (buttonTransform.localScale.z > this.intitialDimY * 1.25f)
			{
				scale = buttonTransform.localScale;
				scale.z = this.intitialDimY * 1.25f;
				buttonTransform.localScale = scale;
			}
		}
		else
		{
			scale = buttonTransform.localScale;
			scale.x = this.intitialDimX;
			buttonTransform.localScale = scale;
			scale = buttonTransform.localScale;
			scale.z = this.intitialDimY;
			buttonTransform.localScale = scale;
		}
	}

	public virtual void Main()
	{
	}
}
