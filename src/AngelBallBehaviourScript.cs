/*
 * Keeps this object at its parent's origin every frame and uses its trigger volume to launch
 * dominoes through their DominoFlyScript. Entering the trigger sets a delayed-flight flag and
 * stores the current time; leaving it sets the immediate flight flag. Only colliders carrying one
 * of six domino tags count, and those without the component are ignored.
 */
using System;
using UnityEngine;

[Serializable]
public class AngelBallBehaviourScript : MonoBehaviour
{
    private Transform thisTransform;
    private Transform parentTransform;

    public AngelBallBehaviourScript()
    {
    }

    public virtual void Start()
    {
        this.thisTransform = this.transform;
        // Start needs a parent; the transforms are cached so Update does no lookups.
        this.parentTransform = this.thisTransform.parent.transform;
    }

    public virtual void  Update ()
    {
        // Setting the world position cancels any local offset, so the ball sits exactly on the
        // parent's origin.
        this.thisTransform.position = this.parentTransform.position;
    }

    public virtual void OnTriggerExit ( Collider col)
    {
        if (!col.gameObject.tag.Equals("Domino") && !col.gameObject.tag.Equals("RedPinkDomino") && (!col.gameObject.tag.Equals("GreyDomino") && !col.gameObject.tag.Equals("RedDomino")) && (!col.gameObject.tag.Equals("ExplosiveDomino") && !col.gameObject.tag.Equals("PinkDomino")))
            return;
        DominoFlyScript component = (DominoFlyScript) col.GetComponent ( typeof (DominoFlyScript));
        if (component == null)
            return;
        component.startFlying = true;
    }

    public virtual void OnTriggerEnter ( Collider col)
    {
        if (!col.gameObject.tag.Equals("Domino") && !col.gameObject.tag.Equals("RedPinkDomino") && (!col.gameObject.tag.Equals("GreyDomino") && !col.gameObject.tag.Equals("RedDomino")) && (!col.gameObject.tag.Equals("ExplosiveDomino") && !col.gameObject.tag.Equals("PinkDomino")))
            return;
        DominoFlyScript component = (DominoFlyScript) col.GetComponent ( typeof (DominoFlyScript));
        if (component == null)
            return;
        component.startFlyingAfterDelay = true;
        // The entry time is stored next to the flag.
        component.startFlyingDelayTime = Time.time;
    }
}
