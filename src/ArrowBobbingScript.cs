/*
 * Makes an arrow pulse by swinging its x scale above the width it had at Start.
 */
using System;
using UnityEngine;

[Serializable]
public class ArrowBobbingScript : MonoBehaviour
{
    private Transform gameObjectTransform;
    private float initialScale;
    public float bobbingFactor;

    public ArrowBobbingScript ()
    {
    }

    public virtual void  Start ()
    {
        this.gameObjectTransform = this.gameObject.transform;
        this.initialScale = this.gameObjectTransform.localScale.x;
    }

    public virtual void Update() {
		Vector3 scale = this.gameObjectTransform.localScale;
		// Example: with bobbingFactor 0.2, Time.time/50 reaches 0.2 after 10 seconds, so x rises
		// from initial to initial+0.2 and falls back over 20 seconds.
		scale.x = this.initialScale + Mathf.PingPong(Time.time / 50f, this.bobbingFactor);
		this.gameObjectTransform.localScale = scale;
	}
}
