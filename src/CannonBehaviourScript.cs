/*
 * Lets the player aim a cannon by pressing on it and dragging, then fires a ball on release.
 * Static flags coordinate with MouseScript. While aiming, oneOftheCannonsAiming is set, and
 * MouseScript.drawState is switched to DrawNothing and restored on release. firstShotFired records
 * that a ball has been fired, and MouseScript stops drawing once either flag is set. Drag distance
 * sets both the spacing of the aim-preview particles and the launch speed. When balls are used up,
 * pressing the cannon plays a refusal sound and bobs the HUD counter.
 */
using System;
using UnityEngine;


[Serializable]
    public class CannonBehaviourScript : MonoBehaviour
{
    public float shootSpeed;
    public GameObject cannonBall;
    public GameObject cannonDetonationSound;
    public float cannonTurningSpeed;
    public GameObject noSound;
    private bool aiming;
    private DrawState previousDrawState;
    [NonSerialized]
    public static bool oneOftheCannonsAiming;
    [NonSerialized]
    public static bool firstShotFired;
    [NonSerialized]
    public static bool shootCannons;
    [NonSerialized]
    public static bool cannonBallsAvailable;
    public Transform cannonSpawnTransform;
    private Transform thisTransform;
    public Transform[] aimParticles;
    private int aimParticleCount;
    private int i;
    private float powerFactor;

    public CannonBehaviourScript ()
    {
    }

    public virtual void  Start ()
    {
        // Each cannon resets these shared flags in Start to the same values, so the order in which
        // cannons start does not matter.
        CannonBehaviourScript.oneOftheCannonsAiming = false;
        CannonBehaviourScript.cannonBallsAvailable = true;
        CannonBehaviourScript.shootCannons = true;
        CannonBehaviourScript.firstShotFired = false;
        this.thisTransform = this.gameObject.transform;
        Vector3 position = this.thisTransform.position;
        // Flattening to y 0 keeps the cannon level with aim points, which are projected to its
        // height.
        position.y = 0;
        this.thisTransform.position = position;
        this.aimParticleCount = this.aimParticles.Length;
    }

		public virtual void  Update (){
			if (CannonBehaviourScript.shootCannons && CannonBehaviourScript.cannonBallsAvailable) {
				if (MouseScript.fingerPressed && !this.aiming && (MouseScript.hitDetected && MouseScript.hitObject == this.gameObject)) {
					this.aiming = true;
					CannonBehaviourScript.oneOftheCannonsAiming = true;
					this.previousDrawState = MouseScript.drawState;
					MouseScript.drawState = DrawState.DrawNothing;
				}
				if (this.aiming && MouseScript.hitDetected) {
					Vector3 aimPoint = MouseScript.hitPoint;
					aimPoint.y = this.thisTransform.position.y;
					Quaternion quaternion = Quaternion.LookRotation(aimPoint - this.thisTransform.position);
					Vector3 eulerAngles = quaternion.eulerAngles;
					// The look rotation is yawed by 90 degrees because shots leave along the spawn
					// transform's right axis, not forward.
					eulerAngles.y -= 90f;
					quaternion.eulerAngles = eulerAngles;
					// Lerping by deltaTime times turning speed eases the barrel toward the pointer
					// instead of snapping.
					this.thisTransform.rotation = Quaternion.Lerp(this.thisTransform.rotation, quaternion, Time.deltaTime * this.cannonTurningSpeed);
					this.powerFactor = Vector3.SqrMagnitude(aimPoint - this.thisTransform.position);
					// Squared drag distance is clamped to the range 0.1 to 1. For example, a point
					// 0.5 away gives 0.25, and anything beyond 1 unit gives full power.
					this.powerFactor = Mathf.Clamp(this.powerFactor, 0.1f, 1f);
					this.i = 0;
					// Particle i sits i*power*0.225 along the spawn's right axis and i*0.05 below
					// it, which sketches a dropping arc that lengthens with power.
					for (; this.i < this.aimParticleCount; ++this.i)
						this.aimParticles[this.i].transform.position = this.cannonSpawnTransform.position + this.cannonSpawnTransform.right * (float)this.i * this.powerFactor * 0.225f - this.cannonSpawnTransform.up * (float)this.i * 0.05f;
					if (MouseScript.fingerReleased) {
						this.ResetAimParticles();
						this.aiming = false;
						CannonBehaviourScript.oneOftheCannonsAiming = false;
						MouseScript.drawState = this.previousDrawState;
						// Releasing over the cannon itself cancels the shot; releasing anywhere
						// else fires.
						if (MouseScript.hitObject != this.gameObject) {
							CannonBehaviourScript.firstShotFired = true;
							SoundManager.soundManager.PlayCannonSound();
							GameObject ball = (GameObject)UnityEngine.Object.Instantiate(this.cannonBall, this.cannonSpawnTransform.position, this.thisTransform.rotation);
							// Launch speed is shootSpeed*0.4*power; for example, shootSpeed 10 at
							// full power gives 4.
							ball.rigidbody.velocity = this.shootSpeed * this.cannonSpawnTransform.right * 0.4f * this.powerFactor;
						}
					}
				}
			} else if (MouseScript.fingerPressed && !CannonBehaviourScript.cannonBallsAvailable && (MouseScript.hitDetected && MouseScript.hitObject == this.gameObject)) {
				// This is reached only when balls are exhausted and the player presses this
				// cannon.
				SoundManager.soundManager.PlayNoSound();
				HUDScript.hUDScript.BobCannonBallText();
			}
		}
	/// <summary>
	/// Pulls every preview particle back to its parent's origin, which collapses the trajectory
	/// when aiming ends.
	/// </summary>
	public virtual void  ResetAimParticles (){
		for (this.i = 0; this.i < this.aimParticleCount; ++this.i)
						this.aimParticles[this.i].transform.localPosition = Vector3.zero;
				}
}
