/*
 * Moves the camera over a level using touch steering, keyboard axes, mouse-wheel zoom and
 * screen-edge mouse panning, and keeps it inside a box read from LevelControl. Start registers the
 * instance in a static field and reads the touch flag from SoundManager. The first Update then
 * copies the level's bounds and starting height and sets the camera's height, so
 * LevelControl.levelControl must exist by that frame. Movement and clamping run only while the
 * static cameraMovement flag is true, and every such frame ends by clamping all three axes.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraMovementScript : MonoBehaviour
{
    public float movementSpeed;
    private float leftBoundary;
    private float rightBoundary;
    private float frontBoundary;
    private float backBoundary;
    private float startingHeight;
    private float topBoundary;
    private float bottomBoundary;
    [NonSerialized]
    public static bool cameraMovement;
    [NonSerialized]
    public static bool slidingAndSwiping;
    [NonSerialized]
    public static CameraMovementScript cameraMovementScript;
    /// <summary>
    /// Set to +1 or -1 by the scroll wheel and decayed toward 0 at one unit per second; a positive
    /// value lowers the camera.
    /// </summary>
    private float zoomSpeed;
    private bool isTouchDevice;
    private Vector3 previousMeanTouchPosition;
    private Vector3 touchCameraMovement;
    private Transform thisTransform;
    private HUDScript hUDScript;
    /// <summary>
    /// Makes the boundary and height setup run in the first Update after Start rather than in Start
    /// itself.
    /// </summary>
    private bool runOnce;

	public virtual void Start()
    {
        cameraMovementScript = this;
        isTouchDevice = SoundManager.soundManager.isTouchDevice;
        runOnce = true;
    }

	/// <summary>
	/// Eases toward the target's x and its z minus 0.5, keeping the current height. With a Lerp
	/// factor of Time.deltaTime it covers that fraction of the remaining gap per call, e.g. 2% at
	/// 0.02 s. It is not clamped, and it relies on thisTransform, which is only set in the first
	/// Update.
	/// </summary>
	public virtual void MoveTheCamera(Vector3 movPosition)
    {
        thisTransform.position = Vector3.Lerp(thisTransform.position, new Vector3(movPosition.x, thisTransform.position.y, movPosition.z - 0.5f), Time.deltaTime);
    }

	public virtual void Update()
    {
        Vector3 position;
        if (runOnce)
        {
            runOnce = false;
            backBoundary = LevelControl.levelControl.backBoundary;
            leftBoundary = LevelControl.levelControl.leftBoundary;
            rightBoundary = LevelControl.levelControl.rightBoundary;
            frontBoundary = LevelControl.levelControl.frontBoundary;
            startingHeight = LevelControl.levelControl.startingHeight;
            topBoundary = LevelControl.levelControl.topBoundary;
            bottomBoundary = LevelControl.levelControl.bottomBoundary;
            // Width over height as floats, e.g. 1024x768 gives about 1.333.
            float aspectRatioCurrent = Screen.width * 1f / (Screen.height * 1f);
            if (aspectRatioCurrent < 1.6f)
            {
                // Screens narrower than 1.6 raise the camera. For 1.333, (1.333 - 1.6) * 1.346 is
                // about -0.359, so the starting height and both vertical bounds each gain about
                // 0.359. Wider screens keep the level's values.
                startingHeight = startingHeight - (aspectRatioCurrent - 1.6f) * 1.346f;
                topBoundary = topBoundary - (aspectRatioCurrent - 1.6f) * 1.346f;
                bottomBoundary = bottomBoundary - (aspectRatioCurrent - 1.6f) * 1.346f;
            }
            thisTransform = transform;
            position = thisTransform.position;
            // Only the height is reset; x and z keep the camera's placement in the scene.
            position.y = startingHeight;
            thisTransform.position = position;
        }
        if (cameraMovement)
        {
            if (isTouchDevice)
            {
                // Touch movement waits until HUDScript.hUDScript is available; the frame that
                // picks it up moves nothing.
                if (hUDScript == null)
                {
                    hUDScript = HUDScript.hUDScript;
                }
                else
                {
                    position = thisTransform.position;
                    // The HUD's x drives world x and its y drives world z. The extra 0.01 factor
                    // makes touch 100 times slower than keyboard input of the same magnitude.
                    position.x += hUDScript.smoothedMovementDirection.x * Time.deltaTime * movementSpeed * 0.01f;
                    thisTransform.position = position;
                    position = thisTransform.position;
                    position.z += hUDScript.smoothedMovementDirection.y * Time.deltaTime * movementSpeed * 0.01f;
                    thisTransform.position = position;
                }
            }
            else
            {
                // Only the sign of the wheel counts; any scroll restarts zoomSpeed at full
                // strength in that direction.
                if (Input.GetAxis("Mouse ScrollWheel") > 0)
                {
                    zoomSpeed = 1;
                }
                else
                {
                    if (Input.GetAxis("Mouse ScrollWheel") < 0)
                    {
                        zoomSpeed = -1;
                    }
                }
                // Linear decay toward zero that stops exactly at 0. One scroll goes from 1 to 0 in
                // about one second, moving the camera about 0.5 units in total.
                if (zoomSpeed > 0)
                {
                    zoomSpeed -= Time.deltaTime;
                    if (zoomSpeed < 0)
                    {
                        zoomSpeed = 0;
                    }
                }
                else
                {
                    if (zoomSpeed < 0)
                    {
                        zoomSpeed += Time.deltaTime;
                        if (zoomSpeed > 0)
                        {
                            zoomSpeed = 0;
                        }
                    }
                }
                position = thisTransform.position;
                // Subtracting means a wheel-up (positive) lowers y and a wheel-down raises it.
                position.y -= zoomSpeed * Time.deltaTime;
                thisTransform.position = position;
                // While zooming, and only while the height is strictly between startingHeight -
                // 0.3 and startingHeight + 1.2, the camera also drifts toward the cursor.
                if (zoomSpeed != 0)
                {
                    if (!(thisTransform.position.y <= startingHeight - 0.3f))
                    {
                        if (!(thisTransform.position.y >= startingHeight + 1.2f))
                        {
                            float horizontalCameraMappingRatio;
                            // Maps the cursor to -1 at the left edge, 0 at the centre and +1 at
                            // the right edge. Screen.width / 2 is integer division. For example, a
                            // width of 1024 with the mouse at 768 gives (768 - 512) / 512 = 0.5, a
                            // drift of 0.5 units per second.
                            horizontalCameraMappingRatio = (Input.mousePosition.x - Screen.width / 2) / (Screen.width / 2);
                            horizontalCameraMappingRatio = horizontalCameraMappingRatio * Time.deltaTime;
                            position = thisTransform.position;
                            position.x += horizontalCameraMappingRatio;
                            thisTransform.position = position;
                            float verticalCameraMappingRatio;
                            verticalCameraMappingRatio = (Input.mousePosition.y - Screen.height / 2) / (Screen.height / 2);
                            verticalCameraMappingRatio = verticalCameraMappingRatio * Time.deltaTime;
                            position = thisTransform.position;
                            position.z += verticalCameraMappingRatio;
                            thisTransform.position = position;
                        }
                    }
                }
                // Edge panning applies only when neither keyboard axis has input; any key input
                // takes over instead.
                if (Input.GetAxisRaw("Horizontal") == 0 && Input.GetAxisRaw("Vertical") == 0)
                {
                    Vector3 mpos = Input.mousePosition;
                    // Within 20 pixels of the left edge pans -x, the right edge +x, the bottom
                    // edge -z and the top edge +z. Mouse y counts up from the bottom of the
                    // screen.
                    if (!(mpos.x >= 20))
                    {
                        position = thisTransform.position;
                        position.x -= Time.deltaTime * movementSpeed;
                        thisTransform.position = position;
                    }
                    else
                    {
                        if (!(mpos.x <= Screen.width - 20))
                        {
                            position = thisTransform.position;
                            position.x += Time.deltaTime * movementSpeed;
                            thisTransform.position = position;
                        }
                    }
                    if (!(mpos.y >= 20))
                    {
                        position = thisTransform.position;
                        position.z -= Time.deltaTime * movementSpeed;
                        thisTransform.position = position;
                    }
                    else
                    {
                        if (!(mpos.y <= Screen.height - 20))
                        {
                            position = thisTransform.position;
                            position.z += Time.deltaTime * movementSpeed;
                            thisTransform.position = position;
                        }
                    }
                }
                else
                {
                    position = thisTransform.position;
                    // The raw axes are -1, 0 or 1, so keys move at exactly movementSpeed units per
                    // second along each axis.
                    position.x += Input.GetAxisRaw("Horizontal") * Time.deltaTime * movementSpeed;
                    thisTransform.position = position;
                    position = thisTransform.position;
                    position.z += Input.GetAxisRaw("Vertical") * Time.deltaTime * movementSpeed;
                    thisTransform.position = position;
                }
            }
            position = thisTransform.position;
            // These clamps follow every input path, touch included. The vertical limits are the
            // ones already adjusted for aspect ratio.
            position.y = Mathf.Clamp(position.y, bottomBoundary, topBoundary);
            thisTransform.position = position;
            position = thisTransform.position;
            position.x = Mathf.Clamp(position.x, leftBoundary, rightBoundary);
            thisTransform.position = position;
            position = thisTransform.position;
            position.z = Mathf.Clamp(position.z, backBoundary, frontBoundary);
            thisTransform.position = position;
        }
    }
}
