/*
 * Turns mouse or touch input into per-frame shared hit state and, from it, drives domino drawing,
 * junction placement, erasing and undo snapshots. Each Update clears the static fingerPressed,
 * fingerReleased and hitDetected flags. It then reads either the mouse button or one tracked
 * touch, with HUD touches kept apart, and raycasts from the main camera; CannonBehaviourScript
 * also reads these statics. Unless a cannon is aiming or has fired, the current drawState chooses
 * DrawDominoCurve, DrawDominoJunction or Erase. While HUDScript.restartAndShowSolution is set,
 * input is skipped and a stored level solution is replayed one domino per interval. Placement
 * helpers probe the physics scene with capsule and sphere overlaps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;
using Random = UnityEngine.Random;


[Serializable]
public class MouseScript : MonoBehaviour
{
    public GameObject eraser;
    public GameObject domino;
    public GameObject dominoJunction;
    /// <summary>
    /// This is the domino most recently placed in the current stroke. Its rotation follows the
    /// pointer, and it anchors the spacing of the next domino.
    /// </summary>
    private GameObject lastDomino;
    /// <summary>
    /// This is the fingerId of the touch that drives drawing, or -1 when no finger is tracked.
    /// </summary>
    private int currentTouchId;
    /// <summary>
    /// New dominoes are created with this rotation, and it is restored to lastDomino when a stroke
    /// is interrupted.
    /// </summary>
    private Quaternion beforeRotation;
    /// <summary>
    /// This is the distance between domino centres, compared squared in DrawDominoCurve.
    /// </summary>
    private float distanceBetweenDominoes;
    private float collisionDistanceBetweenDominoes;
    [NonSerialized]
    public static DrawState drawState;
    /// <summary>
    /// These flags are true while a stroke, junction drag or erase is in progress across frames.
    /// </summary>
    private bool drawingDominos;
    private bool drawingDominoJunction;
    private bool erasing;
    private GameObject eraserPersistant;
    [NonSerialized]
    public static bool dominosAvailable;
    [NonSerialized]
    public static UnityScript.Lang.Array undoData;
    /// <summary>
    /// CountOfNearbyDominoes writes this as a side effect, so callers read it right after calling
    /// that method.
    /// </summary>
    private Vector3 closestDominoPosition;
    private SoundManager soundManager;
    private GameObject[] bobs;
    private GameObject createdDominoJunction;
    /// <summary>
    /// Vector3.up marks a stroke whose direction is not yet known; the turn limit applies only once
    /// this vector has an x or z part.
    /// </summary>
    private Vector3 lastDominoDrawDirection;
    private bool isTouchDevice;
    [NonSerialized]
    public static bool hitDetected;
    [NonSerialized]
    public static GameObject hitObject;
    [NonSerialized]
    public static int hitLayer;
    private GameObject tempObject;
    private Vector3 tempObjectPosition;
    private Quaternion tempObjectRotation;
    private Ray ray;
    private RaycastHit hit;
    private Collider[] dominoHits;
    private LayerMask layerMask1;
    private LayerMask layerMask2;
    private LayerMask dominoLayerMask;
    private LayerMask nonEnviLayerMask;
    [NonSerialized]
    public static bool fingerPressed;
    [NonSerialized]
    public static bool fingerReleased;
    [NonSerialized]
    public static Vector3 hitPoint;
    private bool undoRecordingData;
    /// <summary>
    /// These are flat lists with six floats per domino: position x, y, z, then Euler x, y, z.
    /// </summary>
    private UnityScript.Lang.Array startDominoData;
    private UnityScript.Lang.Array endDominoData;
    [NonSerialized]
    public static MouseScript mouseScript;
    private bool disableLoadingScreen;
    private LevelSolution levelSolution;
    private float solutionCreationInterval;
    private float solutionLastCreationTime;
    /// <summary>
    /// These are the fingerIds of touches that began over the HUD; they are ignored for drawing
    /// until they end.
    /// </summary>
    [NonSerialized]
    public static List < int > hudTouches;
    [NonSerialized]
    public static bool threeDominosAvailable;

    public MouseScript ()
    {
        this.solutionCreationInterval = 0.2f;
    }

    public virtual void  Start ()
    {
        // The first instance to start claims the static slot, and later ones leave it alone.
        if (MouseScript.mouseScript == null)
            MouseScript.mouseScript = this;
        // -1 means no finger is being tracked.
        this.currentTouchId = -1;
        MouseScript.hudTouches = new List < int > ();
        this.beforeRotation = Quaternion.identity;
        this.layerMask1 = 3840;
        this.layerMask2 = 3328;
        this.dominoLayerMask = 4096;
        this.nonEnviLayerMask = -257;
        MouseScript.hitDetected = false;
        MouseScript.hitObject = null;
        MouseScript.hitLayer = -1;
        MouseScript.fingerPressed = false;
        MouseScript.fingerReleased = false;
        this.undoRecordingData = false;
        this.startDominoData = new UnityScript.Lang.Array();
        this.endDominoData = new UnityScript.Lang.Array();
        MouseScript.undoData = new UnityScript.Lang.Array();
        MouseScript.drawState = DrawState.DrawDominos;
        MouseScript.dominosAvailable = true;
        MouseScript.threeDominosAvailable = true;
        this.erasing = false;
        this.drawingDominos = false;
        this.drawingDominoJunction = false;
        // Dominoes are kept 0.1068 apart centre to centre.
        this.distanceBetweenDominoes = 0.1068f;
        this.collisionDistanceBetweenDominoes = 0.1068f;
        this.soundManager = SoundManager.soundManager;
        this.isTouchDevice = this.soundManager.isTouchDevice;
        this.bobs = GameObject.FindGameObjectsWithTag("Bob");
        this.disableLoadingScreen = true;
    }

    public virtual void  Update ()
    {
        // The Android progress dialog is hidden once, on the first frame more than a second after
        // level load.
        if (this.disableLoadingScreen && Time.timeSinceLevelLoad > 1)
        {
            this.disableLoadingScreen = false;
            EtceteraAndroid.hideProgressDialog();
        }
        if (HUDScript.restartAndShowSolution)
        {
            if (this.levelSolution == null)
            {
                // On the first replay frame the solution for the current level is loaded and the
                // HUD is hidden.
                this.levelSolution = HUDScript.hUDScript.ReadLevelData(LevelControl.levelControl.levelNumber);
                this.solutionLastCreationTime = Time.time;
                HUDScript.hUDScript.ToogleEntireHUD(false);
            }
            else
            {
                // When the list is missing or used up, replay ends and the HUD returns.
                if (this.levelSolution.Domingos == null || this.levelSolution.Domingos.Count == 0)
                {
                    HUDScript.restartAndShowSolution = false;
                    HUDScript.hUDScript.ToogleEntireHUD(true);
                    return;
                }
                else if ((double) Time.time > (double) this.solutionLastCreationTime + (double) this.solutionCreationInterval)
                {
                    // Dominoes are taken from the front of the list in order. An interval of 0.2
                    // allows at most five per second.
                    this.solutionLastCreationTime = Time.time;
                    Domingo domingo = this.levelSolution.Domingos[0];
                    UnityEngine.Object.Instantiate(this.domino, new Vector3(domingo.px, domingo.py, domingo.pz), new Quaternion(domingo.rx, domingo.ry, domingo.rz, domingo.rw));
                    this.soundManager.PlayDominoCreationSound();
                    this.levelSolution.Domingos.RemoveAt(0);
                }
                // The camera moves toward the next domino still to be created.
                if (this.levelSolution.Domingos.Count > 0 && CameraMovementScript.cameraMovement)
                    CameraMovementScript.cameraMovementScript.MoveTheCamera(new Vector3(this.levelSolution.Domingos[0].px, this.levelSolution.Domingos[0].py, this.levelSolution.Domingos[0].pz));
            }
        }
        else
        {
            Vector3 mousePosition = new Vector3();
            // These are one-frame pulses. Clearing them each frame keeps press and release true
            // only on the frame they happen.
            MouseScript.fingerPressed = false;
            MouseScript.fingerReleased = false;
            MouseScript.hitDetected = false;

			if ( this.isTouchDevice ) {
				// The tracked finger counts as gone unless it is found in this frame's touches. In
				// that case the id is cleared after the loop, one frame after its Ended phase
				// raised fingerReleased.
				bool currentFingerReleased = true;
				Touch[] touches = Input.touches ; //get touches

				for (int i = 0 ; i < touches.Length ; i++) { 
					Touch t = touches[i] ;
					print (t.fingerId);
					//Touches used in HUD are registered to avoid conflicts.
					if ( hudTouches.Contains(t.fingerId) ){
						// A HUD touch leaves the set once it ends, so its fingerId can later drive
						// drawing.
						if ( t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled ) hudTouches.Remove ( t.fingerId ) ;
					} else {
						// The tracked finger supplies the pointer position; its end or cancel
						// raises fingerReleased.
						if( currentTouchId == t.fingerId){
							currentFingerReleased = false;
							mousePosition = t.position;
							if ( t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled ) fingerReleased = true;				
						}
						//Touch in HUD : register touch
						if ( t.phase == TouchPhase.Began ) {
							if(IsTouchingHUD(t.position)) {
								hudTouches.Add(t.fingerId);
							} 
							else if ( currentTouchId == -1  ){
								// A new touch becomes the drawing finger only when none is
								// tracked, so extra fingers are ignored.
								currentFingerReleased = false;
								currentTouchId = t.fingerId;
								mousePosition = t.position;
								fingerPressed = true; //not in hud area, just touch started, set fingerPressed	
							}
						}
					}
				} //for

				//register touch release end
				if (currentFingerReleased)
					currentTouchId = -1;
			} else {
				mousePosition = Input.mousePosition;

				// The mouse uses the Fire1 button's down and up events as press and release.
				if ( Input.GetButtonDown("Fire1") ) fingerPressed = true;
				if ( Input.GetButtonUp("Fire1") ) fingerReleased = true;
			}

			this.ray = Camera.main.ScreenPointToRay ( mousePosition ); // Create Ray from pointer position

            // The layer mask depends on drawState: layerMask2 is used while placing junctions and
            // layerMask1 otherwise.
            MouseScript.hitDetected = Physics.Raycast(this.ray, out this.hit, float.PositiveInfinity, MouseScript.drawState != DrawState.DrawDominoJunction ? this.layerMask1.value : this.layerMask2.value);
            // On a miss, only hitDetected is cleared; hitObject, hitLayer and hitPoint keep their
            // last values.
            if (MouseScript.hitDetected)
            {
                MouseScript.hitObject = this.hit.collider.gameObject;
                MouseScript.hitLayer = this.hit.collider.gameObject.layer;
                MouseScript.hitPoint = this.hit.point;
            }
            // Undo runs before the drawing step, so the press snapshot is taken before this frame
            // creates or erases any domino.
            this.UndoFunctionality();
            if (!CannonBehaviourScript.oneOftheCannonsAiming && !CannonBehaviourScript.firstShotFired)
            {
                switch (MouseScript.drawState)
                {
                    case DrawState.DrawDominos:
                        if (MouseScript.dominosAvailable)
                        {
                            this.DrawDominoCurve();
                            return;
                        }
                        // Out of dominoes: the stroke stops, and the domino being oriented gets
                        // its saved rotation back.
                        this.drawingDominos = false;
                        if (this.lastDomino != null)
                        {
                            this.lastDomino.transform.rotation = this.beforeRotation;
                            this.lastDomino = null;
                        }
                        // The refusal sound and HUD bob fire only on a fresh press over layer 8.
                        if (!MouseScript.fingerPressed || !MouseScript.hitDetected || MouseScript.hitLayer != 8)
                            return;
                        SoundManager.soundManager.PlayNoSound();
                        HUDScript.hUDScript.BobDominoText();
                        return;
                    case DrawState.DrawDominoJunction:
                        this.DrawDominoJunction();
                        return;
                    case DrawState.EraseDominos:
                        this.Erase();
                        return;
                    default:
                        return;
                }
            }
            else
            {
                // While cannons lock drawing, a press over layer 8 plays the refusal sound, and
                // any half-oriented domino is restored.
                if (MouseScript.fingerPressed && MouseScript.hitDetected && MouseScript.hitLayer == 8)
                    SoundManager.soundManager.PlayNoSound();
                if (this.lastDomino == null)
                    return;
                this.lastDomino.transform.rotation = this.beforeRotation;
                this.lastDomino = null;
            }
        }
    }

    /// <summary>
    /// Returns true only if the nearest hit under layerMask1 is on layer 9. A layer-9 object behind
    /// another masked collider does not count.
    /// </summary>
    public virtual bool IsTouchingHUD ( Vector3 position ){
		Ray ray = new Ray();
		RaycastHit raycastHit = new RaycastHit();

		ray = Camera.main.ScreenPointToRay ( position );
		
		bool wasHud = Physics.Raycast ( ray , out raycastHit , float.PositiveInfinity , this.layerMask1.value );
		if ( wasHud ) {
			wasHud = raycastHit.collider.gameObject.layer == 9;
		}
		return wasHud;
	}

    public virtual void  DrawDominoCurve ()
    {
        // A stroke starts only on a press over layer 8.
        if (MouseScript.fingerPressed && !this.drawingDominos && (MouseScript.hitDetected && MouseScript.hitLayer == 8))
        {
            this.drawingDominos = true;
            this.lastDomino = null;
        }
        // The stroke ends on release, or when the pointer moves over layer 9, 10 or 11. The last
        // domino is then squared up against any chain it ends near.
        if (MouseScript.fingerReleased || MouseScript.hitDetected && (MouseScript.hitLayer == 9 || MouseScript.hitLayer == 10 || MouseScript.hitLayer == 11))
        {
            this.drawingDominos = false;
            if (this.lastDomino != null)
            {
                Vector3 lastDominoPosition = this.lastDomino.transform.position;
                lastDominoPosition.y = 0.09f;
                // The domino's own collider is switched off so the overlap counts below exclude
                // it, then switched back on.
                this.lastDomino.collider.enabled = false;
                int nearbyDominoes = this.CountOfNearbyDominoes ( lastDominoPosition);
                int nearbyObjects = this.CountOfNearbyObjects ( lastDominoPosition);
                // One domino and one object nearby, or two of each, means it touches dominoes
                // only, so it turns to face the closest one. LookAt followed by a 90 degree yaw is
                // the alignment pattern used throughout.
                if (nearbyDominoes == 1 && nearbyObjects == 1 || nearbyDominoes == 2 && nearbyObjects == 2)
                {
                    this.lastDomino.transform.LookAt(this.closestDominoPosition);
                    this.lastDomino.transform.Rotate(0.0f, 90f, 0.0f);
                }
                this.lastDomino.collider.enabled = true;
                this.lastDomino = null;
            }
        }
        if (this.drawingDominos && MouseScript.hitDetected && MouseScript.hitLayer == 8)
        {
            Vector3 point = this.hit.point;
            // Dominoes stand at y 0.09, so the hit point is flattened to that height.
            point.y = 0.09f;
            this.hit.point = point;
            if (this.lastDomino == null)
            {
                this.lastDominoDrawDirection = Vector3.up;
                int nearbyDominoes = this.CountOfNearbyDominoes ( this.hit.point);
				int nearbyObjects = this.CountOfNearbyObjects( this.hit.point );
                // First domino of a stroke: with no domino nearby and free space, it is placed at
                // the pointer with beforeRotation.
                if (nearbyDominoes == 0 && this.CheckCreation( this.hit.point))
                {
                    this.lastDomino = (GameObject) UnityEngine.Object.Instantiate(this.domino, this.hit.point, this.beforeRotation);
                    this.soundManager.PlayDominoCreationSound();
                }
                else if (nearbyDominoes == 1 && nearbyObjects == 1 && this.CheckCreation ( this.hit.point))
                {
                    // With exactly one domino nearby, the new one goes on the line from the
                    // pointer to that domino, one spacing from it. Example: at distance 0.08 the
                    // factor (0.08-0.1068)/0.08 pushes it 0.0268 farther away, ending 0.1068 from
                    // the neighbour.
                    float distance = Vector3.Distance(this.closestDominoPosition, this.hit.point);
                    Vector3 position = this.hit.point + (distance - this.distanceBetweenDominoes) * (this.closestDominoPosition - this.hit.point) / distance;
                    position.y = 0.09f;
                    this.lastDomino = (GameObject) UnityEngine.Object.Instantiate(this.domino, position, this.transform.rotation);
                    // Recording this direction makes the turn limit apply from the next domino on.
                    this.lastDominoDrawDirection = position - this.closestDominoPosition;
                    this.soundManager.PlayDominoCreationSound();
                }
                else if (nearbyDominoes >= 1 && this.CheckCreation ( this.hit.point))
                {
                    // With more neighbours, the domino is placed at the pointer and turned toward
                    // the closest one.
                    this.lastDomino = (GameObject) UnityEngine.Object.Instantiate(this.domino, this.hit.point, this.beforeRotation);
                    this.soundManager.PlayDominoCreationSound();
                    this.lastDomino.transform.LookAt(this.closestDominoPosition);
                    this.lastDomino.transform.Rotate(0.0f, 90f, 0.0f);
                }
            }
            else
            {
                // Later dominoes appear only once the pointer is at least one spacing from the
                // last domino.
                float sqrDistance = Vector3.SqrMagnitude(this.lastDomino.transform.position - this.hit.point);
                if ((double) sqrDistance >= (double) this.distanceBetweenDominoes * (double) this.distanceBetweenDominoes)
                {
                    Vector3 target = this.hit.point;
                    bool blocked = false;
                    if (this.lastDominoDrawDirection.x != 0 || this.lastDominoDrawDirection.z != 0)
                    {
                        Vector3 drawDirection = target - this.lastDomino.transform.position;
                        int maxTurnAngle = 30;
                        float turnAngle = Vector3.Angle(this.lastDominoDrawDirection, drawDirection);
                        // Vector3.Angle gives 0 to 180 degrees. Under 30 the stroke goes straight;
                        // from 30 to 90 the sign comes from the cross-product side and the angle
                        // is clamped to ±30. Example: 50 degrees on the positive-cross side
                        // becomes -50, then -30.
                        if (turnAngle < 90)
                        {
                            if (turnAngle > maxTurnAngle)
                            {
                                if (Vector3.Dot(drawDirection, Vector3.Cross(this.lastDominoDrawDirection, Vector3.up)) > 0)
                                    turnAngle = -turnAngle;
                                if (turnAngle > maxTurnAngle)
                                    turnAngle = maxTurnAngle;
                                else if (turnAngle < -maxTurnAngle)
                                    turnAngle = -maxTurnAngle;
                            }
                            else
                                turnAngle = 0;
                            if (turnAngle != 0)
                            {
                                target = this.lastDomino.transform.position + Quaternion.AngleAxis(turnAngle, Vector3.up) * this.lastDominoDrawDirection;
                            }
                        }
                        else
                        {
                            // A backward drag of 90 degrees or more places nothing, and the stroke
                            // stays open.
                            target = this.lastDomino.transform.position;
                            blocked = true;
                        }
                    }
                    if (!blocked)
                    {
                        float distance = Vector3.Distance(this.lastDomino.transform.position, target);
                        // The new position lies exactly one spacing from the last domino toward
                        // the target. For example, a target 0.15 away gives a spot 0.1068 away.
                        Vector3 position = target + (distance - this.distanceBetweenDominoes) * (this.lastDomino.transform.position - target) / distance;
                        if (this.CheckCreation ( position))
                        {
                            // Before spawning, the previous domino turns to face the new spot and
                            // its rotation is saved, so an interruption can restore it.
                            position.y = this.lastDomino.transform.position.y;
                            this.lastDomino.transform.LookAt(position);
                            this.lastDomino.transform.Rotate(0.0f, 90f, 0.0f);
                            this.beforeRotation = this.lastDomino.transform.rotation;
                            this.lastDominoDrawDirection = position - this.lastDomino.transform.position;
                            this.lastDomino = (GameObject) UnityEngine.Object.Instantiate(this.domino, position, Quaternion.identity);
                            this.soundManager.PlayDominoCreationSound();
                        }
                        else
                        {
                            // An occupied spot ends the stroke.
                            this.drawingDominos = false;
                            this.lastDomino = null;
                        }
                    }
                }
                // sqrDistance was measured before any placement this frame. Between spacing²/6 and
                // spacing², which is about 0.0436 to 0.1068 units, the current last domino turns
                // toward the pointer as a preview.
                if ((double) sqrDistance >= (double) this.distanceBetweenDominoes * (double) this.distanceBetweenDominoes / 6.0 && (double) sqrDistance < (double) this.distanceBetweenDominoes * (double) this.distanceBetweenDominoes && this.lastDomino != null)
                {
                    this.lastDomino.transform.LookAt(this.hit.point);
                    this.lastDomino.transform.Rotate(0.0f, 90f, 0.0f);
                }
            }
        }
    }

    /// <summary>
    /// A press over layer 8 in free space, with threeDominosAvailable set, spawns a junction laid
    /// flat. While held over layer 8 or 10, it yaws toward the pointer. Release, any other layer or
    /// no hit finalises it: physics on, sound, Particles child destroyed.
    /// </summary>
    public virtual void  DrawDominoJunction ()
    {
        if (MouseScript.fingerPressed && MouseScript.hitDetected && (MouseScript.hitLayer == 8 && !this.drawingDominoJunction))
        {
            Vector3 point = this.hit.point;
            if (this.CheckDominoJunctionCreationPosition ( point) && MouseScript.threeDominosAvailable)
            {
                this.drawingDominoJunction = true;
                this.createdDominoJunction = (GameObject) UnityEngine.Object.Instantiate(this.dominoJunction, point, Quaternion.Euler(90f, 0.0f, 0.0f));
            }
            else
                SoundManager.soundManager.PlayNoSound();
        }
        if (!this.drawingDominoJunction)
			return;
        if (MouseScript.hitDetected)
        {
            if (MouseScript.hitLayer == 8 || MouseScript.hitLayer == 10)
            {
                // A squared threshold of 0.001, about 0.032 units, avoids aiming at a point too
                // close to give a stable direction.
                if (Vector3.SqrMagnitude(this.createdDominoJunction.transform.position - this.hit.point) > 0.001f)
                {
                    // Points the junction's negative right axis at the pointer. Forcing Euler x to
                    // 90 and z to 0 afterwards leaves only the yaw.
                    this.createdDominoJunction.transform.rotation = Quaternion.FromToRotation(-this.createdDominoJunction.transform.right, this.hit.point - this.createdDominoJunction.transform.position) * this.createdDominoJunction.transform.rotation;
                    Quaternion rotation = this.createdDominoJunction.transform.rotation;
                    Vector3 eulerAngles = rotation.eulerAngles;
                    eulerAngles.x = 90;
                    rotation.eulerAngles = eulerAngles;
                    this.createdDominoJunction.transform.rotation = rotation;
                    rotation = this.createdDominoJunction.transform.rotation;
                    eulerAngles = rotation.eulerAngles;
                    eulerAngles.z = 0;
                    rotation.eulerAngles = eulerAngles;
                    this.createdDominoJunction.transform.rotation = rotation;
                }
                if (!MouseScript.fingerReleased)
                    return;
                // Requires a child named Particles, which is destroyed once placement ends.
                this.EnableColliders ( this.createdDominoJunction);
                this.soundManager.PlayDominoCreationSound();
                this.drawingDominoJunction = false;
                UnityEngine.Object.Destroy(this.createdDominoJunction.transform.Find("Particles").gameObject);
                this.createdDominoJunction = null;
            }
            else
            {
                this.EnableColliders ( this.createdDominoJunction);
                this.soundManager.PlayDominoCreationSound();
                this.drawingDominoJunction = false;
                UnityEngine.Object.Destroy(this.createdDominoJunction.transform.Find("Particles").gameObject);
                this.createdDominoJunction = null;
            }
        }
        else
        {
            this.EnableColliders ( this.createdDominoJunction);
            this.soundManager.PlayDominoCreationSound();
            this.drawingDominoJunction = false;
            UnityEngine.Object.Destroy(this.createdDominoJunction.transform.Find("Particles").gameObject);
            this.createdDominoJunction = null;
        }
    }

    public virtual void Erase ()
    {
        if (MouseScript.fingerPressed && MouseScript.hitDetected && (!this.erasing && MouseScript.hitLayer == 8))
        {
            this.erasing = true;
            Vector3 point = this.hit.point;
            // The eraser is created once and reused; later strokes only turn its emission back on.
            if (this.eraserPersistant == null)
                this.eraserPersistant = (GameObject) UnityEngine.Object.Instantiate(this.eraser, point, this.transform.rotation);
            else
                this.eraserPersistant.particleEmitter.emit = true;
        }
        if (this.erasing && MouseScript.hitDetected && MouseScript.hitLayer == 8)
        {
            Vector3 point = this.hit.point;
            point.y = 0.1f;
            this.hit.point = point;
            this.eraserPersistant.transform.position = this.hit.point;
            // Only objects tagged exactly Domino are erase candidates.
            GameObject[] respectiveGameObjects = GameObject.FindGameObjectsWithTag("Domino");
            int index = 0;
            while (index < respectiveGameObjects.Length)
            {
                // 0.0225 is 0.15 squared, so every Domino within 0.15 of the eraser is destroyed,
                // with one sound each.
                if (Vector3.SqrMagnitude(this.hit.point - respectiveGameObjects[index].transform.position) < 0.0225f)
                {
                    UnityEngine.Object.Destroy(respectiveGameObjects[index].gameObject);
                    this.soundManager.PlayDominoEraseSound();
                }
                ++index;
            }
            if (!MouseScript.fingerReleased)
                return;
            this.erasing = false;
            this.eraserPersistant.particleEmitter.emit = false;
        }
        else
        {
            // Leaving layer 8, or losing the hit, ends the erase and stops the particles.
            this.erasing = false;
            if (this.eraserPersistant == null)
                return;
            this.eraserPersistant.particleEmitter.emit = false;
        }
    }

    /// <summary>
    /// Returns false if any collider under the mask overlaps a capsule from the ground to 0.2 up.
    /// The radius of 0.053 is about half the domino spacing.
    /// </summary>
    public virtual bool CheckCreation ( Vector3 dominoPosition)
    {
        bool flag = true;
        LayerMask layerMask = -257;
        float radius = 0.053f;
        dominoPosition.y = 0;
        if ( Physics.CheckCapsule( dominoPosition, dominoPosition + new Vector3(0.0f, 0.2f, 0.0f), radius, layerMask.value))
            flag = false;
        return flag;
    }

    /// <summary>
    /// Works like CheckCreation but with a wider radius of 0.14, and it keeps the given y instead
    /// of grounding it.
    /// </summary>
    public virtual bool CheckDominoJunctionCreationPosition ( Vector3 position)
    {
        bool flag = true;
        LayerMask layerMask = -257;
        float radius = 0.14f;
        if ( Physics.CheckCapsule( position, position + new Vector3(0.0f, 0.2f, 0.0f), radius, layerMask.value))
            flag = false;
        return flag;
    }

    /// <summary>
    /// Counts colliders on the domino layer within 0.104, so a domino with several colliders counts
    /// more than once. It also stores the closest one's position, or zero when there is none.
    /// </summary>
    public virtual int CountOfNearbyDominoes ( Vector3 dominoPosition)
    {
        int count = 0;
        // 10000 starts above any squared distance possible inside the 0.104 sphere.
        float closestSqrDistance = 10000f;
        this.closestDominoPosition = Vector3.zero;
        this.dominoHits = Physics.OverlapSphere( dominoPosition, 0.104f, this.dominoLayerMask.value);
        for (int i = 0; i < this.dominoHits.Length; ++i)
        {
            float sqrDistance = Vector3.SqrMagnitude ( dominoPosition - this.dominoHits[i].gameObject.transform.position);
            ++count;
            if (sqrDistance < closestSqrDistance)
            {
                closestSqrDistance = sqrDistance;
                this.closestDominoPosition = this.dominoHits[i].gameObject.transform.position;
            }
        }
        return count;
    }

    /// <summary>
    /// Counts every collider within the same 0.104 radius under the wider mask. DrawDominoCurve
    /// compares this count with the domino count.
    /// </summary>
    public virtual int CountOfNearbyObjects ( Vector3 dominoPosition)
    {
        int count = 0;
        foreach (Collider collider in Physics.OverlapSphere( dominoPosition, 0.104f, this.nonEnviLayerMask.value))
            ++count;
        return count;
    }

    /// <summary>
    /// A press over layer 8 snapshots all Domino-tagged objects. On the next release with a hit, a
    /// second snapshot is taken, and the press snapshot joins undoData only if the domino count
    /// changed. Moves and rotations with an equal count are not recorded.
    /// </summary>
    public virtual void  UndoFunctionality ()
    {
        GameObject[] gameObjectArray = null;
        if (MouseScript.fingerPressed && MouseScript.hitDetected && MouseScript.hitLayer == 8)
        {
            this.undoRecordingData = true;
            gameObjectArray = GameObject.FindGameObjectsWithTag("Domino");
            this.startDominoData = new UnityScript.Lang.Array();
            for (int index = 0; index < gameObjectArray.Length; ++index)
            {
                this.startDominoData.Push(gameObjectArray[index].transform.position.x);
                this.startDominoData.Push(gameObjectArray[index].transform.position.y);
                this.startDominoData.Push(gameObjectArray[index].transform.position.z);
                this.startDominoData.Push(gameObjectArray[index].transform.rotation.eulerAngles.x);
                this.startDominoData.Push(gameObjectArray[index].transform.rotation.eulerAngles.y);
                this.startDominoData.Push(gameObjectArray[index].transform.rotation.eulerAngles.z);
            }
        }
        if (!this.undoRecordingData || !MouseScript.hitDetected || !MouseScript.fingerReleased)
            return;
        this.undoRecordingData = false;
        gameObjectArray = GameObject.FindGameObjectsWithTag("Domino");
        this.endDominoData = new UnityScript.Lang.Array();
        for (int index = 0; index < gameObjectArray.Length; ++index)
        {
            this.endDominoData.Push(gameObjectArray[index].transform.position.x);
            this.endDominoData.Push(gameObjectArray[index].transform.position.y);
            this.endDominoData.Push(gameObjectArray[index].transform.position.z);
            this.endDominoData.Push(gameObjectArray[index].transform.rotation.eulerAngles.x);
            this.endDominoData.Push(gameObjectArray[index].transform.rotation.eulerAngles.y);
            this.endDominoData.Push(gameObjectArray[index].transform.rotation.eulerAngles.z);
        }
        // Equal lengths mean the same number of dominoes, six floats each, so nothing is stored.
        if (this.startDominoData.length == this.endDominoData.length)
            return;
        // undoData keeps at most five snapshots; with five stored, index 0, the oldest, is removed
        // before pushing.
        if (MouseScript.undoData.length < 5)
        {
            MouseScript.undoData.Push(this.startDominoData);
        }
        else
        {
            MouseScript.undoData.RemoveAt ( 0);
            MouseScript.undoData.Push(this.startDominoData);
        }
    }

    /// <summary>
    /// Makes every Rigidbody on obj and its children non-kinematic so physics can move them.
    /// </summary>
    public virtual void EnableColliders ( GameObject obj)
    {
        foreach (Component component in obj.GetComponentsInChildren(typeof (Rigidbody)))
            component.rigidbody.isKinematic = false;
    }
}
