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
		// The x scale oscillates between the start scale and start plus bobbingFactor; y and z are
		// left unchanged.
		float num = this.initialScale + Mathf.PingPong(Time.time / 50f, this.bobbingFactor);
		Vector3 vector3 = this.gameObjectTransform.localScale;
		float num2;
		int num3 = (int)(vector3.x = num2 = num);
		Vector3 vector3_2;
		this.gameObjectTransform.localScale = vector3_2 = vector3;
	}
}
