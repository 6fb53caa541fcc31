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
    private float zoomSpeed;
    private bool isTouchDevice;
    private Vector3 previousMeanTouchPosition;
    private Vector3 touchCameraMovement;
    private Transform thisTransform;
    private HUDScript hUDScript;
    private bool runOnce;

	/// <summary>
	/// The static handle is only set here, so other scripts can reach the camera only after this
	/// Start has run.
	/// </summary>
	public virtual void Start()
    {
        cameraMovementScript = this;
        isTouchDevice = SoundManager.soundManager.isTouchDevice;
        runOnce = true;
    }

	public virtual void MoveTheCamera(Vector3 movPosition)
    {
        thisTransform.position = Vector3.Lerp(thisTransform.position, new Vector3(movPosition.x, thisTransform.position.y, movPosition.z - 0.5f), Time.deltaTime * 1);
    }

	public virtual void Update()
    {
        // Bounds are read on the first Update rather than in Start so LevelControl has had its own
        // Start; reading them earlier could pick up unset values.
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
            // Multiplying by 1f forces float division; an all-int division would truncate, e.g.
            // 1024/768 to 1.
            float aspectRatioCurrent = Screen.width * 1f / (Screen.height * 1f);
            // Screens narrower than 16:10 raise the camera so the level still fits. At 4:3 (about
            // 1.333) the term is (1.333 - 1.6) * 1.346, about -0.36, so heights grow by about
            // 0.36.
            if (aspectRatioCurrent < 1.6f)
            {
                startingHeight = startingHeight - (aspectRatioCurrent - 1.6f) * 1.346f;
                topBoundary = topBoundary - (aspectRatioCurrent - 1.6f) * 1.346f;
                bottomBoundary = bottomBoundary - (aspectRatioCurrent - 1.6f) * 1.346f;
            }
            // thisTransform is first assigned here, so MoveTheCamera throws if it is called before
            // the first Update.
            thisTransform = transform;
            float tmp_50 = startingHeight;
            Vector3 tmp_51 = thisTransform.position;
            tmp_51.y = tmp_50;
            thisTransform.position = tmp_51;
        }
        if (cameraMovement)
        {
            if (isTouchDevice)
            {
                // The HUD may start after this script, so its reference is fetched lazily and
                // movement begins a frame later.
                if (hUDScript == null)
                {
                    hUDScript = HUDScript.hUDScript;
                }
                else
                {
                    // The 0.01 factor scales the HUD direction down relative to keyboard speed.
                    float tmp_52 = thisTransform.position.x + (hUDScript.smoothedMovementDirection.x * Time.deltaTime * movementSpeed * 0.01f);
                    Vector3 tmp_53 = thisTransform.position;
                    tmp_53.x = tmp_52;
                    thisTransform.position = tmp_53;
                    float tmp_54 = thisTransform.position.z + (hUDScript.smoothedMovementDirection.y * Time.deltaTime * movementSpeed * 0.01f);
                    Vector3 tmp_55 = thisTransform.position;
                    tmp_55.z = tmp_54;
                    thisTransform.position = tmp_55;
                }
            }
            else
            {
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
                // A wheel tick sets zoomSpeed to +/-1 and it decays toward zero by deltaTime, so
                // one tick glides for about one second instead of jumping.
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
                // A positive zoomSpeed lowers the camera, which zooms in.
                float tmp_56 = thisTransform.position.y - zoomSpeed * Time.deltaTime;
                Vector3 tmp_57 = thisTransform.position;
                tmp_57.y = tmp_56;
                thisTransform.position = tmp_57;
                if (zoomSpeed != 0)
                {
                    // While zooming between 0.3 below and 1.2 above the starting height, the
                    // camera drifts toward the cursor. The offset runs from -1 at the left or
                    // bottom edge to +1 at the right or top edge.
                    if (!(thisTransform.position.y <= startingHeight - 0.3f))
                    {
                        if (!(thisTransform.position.y >= startingHeight + 1.2f))
                        {
                            float horizontalCameraMappingRatio;
                            // Screen.width / 2 is integer division, so odd widths lose half a
                            // pixel.
                            horizontalCameraMappingRatio = (Input.mousePosition.x - Screen.width / 2) / (Screen.width / 2);
                            horizontalCameraMappingRatio = horizontalCameraMappingRatio * Time.deltaTime;
                            float tmp_58 = thisTransform.position.x + horizontalCameraMappingRatio;
                            Vector3 tmp_59 = thisTransform.position;
                            tmp_59.x = tmp_58;
                            thisTransform.position = tmp_59;
                            float verticalCameraMappingRatio;
                            verticalCameraMappingRatio = (Input.mousePosition.y - Screen.height / 2) / (Screen.height / 2);
                            verticalCameraMappingRatio = verticalCameraMappingRatio * Time.deltaTime;
                            float tmp_60 = thisTransform.position.z + verticalCameraMappingRatio;
                            Vector3 tmp_61 = thisTransform.position;
                            tmp_61.z = tmp_60;
                            thisTransform.position = tmp_61;
                        }
                    }
                }
                // Keys take precedence; edge scrolling only applies when no axis key is held.
                if (Input.GetAxisRaw("Horizontal") == 0 && Input.GetAxisRaw("Vertical") == 0)
                {
                    Vector3 mpos = Input.mousePosition;
                    // A 20-pixel band at each screen edge scrolls the camera. Left and right, and
                    // bottom and top, are exclusive per axis.
                    if (!(mpos.x >= 20))
                    {
                        float tmp_62 = thisTransform.position.x - Time.deltaTime * movementSpeed;
                        Vector3 tmp_63 = thisTransform.position;
                        tmp_63.x = tmp_62;
                        thisTransform.position = tmp_63;
                    }
                    else
                    {
                        if (!(mpos.x <= Screen.width - 20))
                        {
                            float tmp_64 = thisTransform.position.x + Time.deltaTime * movementSpeed;
                            Vector3 tmp_65 = thisTransform.position;
                            tmp_65.x = tmp_64;
                            thisTransform.position = tmp_65;
                        }
                    }
                    if (!(mpos.y >= 20))
                    {
                        float tmp_66 = thisTransform.position.z - Time.deltaTime * movementSpeed;
                        Vector3 tmp_67 = thisTransform.position;
                        tmp_67.z = tmp_66;
                        thisTransform.position = tmp_67;
                    }
                    else
                    {
                        if (!(mpos.y <= Screen.height - 20))
                        {
                            float tmp_68 = thisTransform.position.z + Time.deltaTime * movementSpeed;
                            Vector3 tmp_69 = thisTransform.position;
                            tmp_69.z = tmp_68;
                            thisTransform.position = tmp_69;
                        }
                    }
                }
                else
                {
                    float tmp_70 = thisTransform.position.x + Input.GetAxisRaw("Horizontal") * Time.deltaTime * movementSpeed;
                    Vector3 tmp_71 = thisTransform.position;
                    tmp_71.x = tmp_70;
                    thisTransform.position = tmp_71;
                    float tmp_72 = thisTransform.position.z + Input.GetAxisRaw("Vertical") * Time.deltaTime * movementSpeed;
                    Vector3 tmp_73 = thisTransform.position;
                    tmp_73.z = tmp_72;
                    thisTransform.position = tmp_73;
                }
            }
            // Clamping runs after every input path, so no movement source can leave the level
            // bounds.
            float tmp_74 = Mathf.Clamp(thisTransform.position.y, bottomBoundary, topBoundary);
            Vector3 tmp_75 = thisTransform.position;
            tmp_75.y = tmp_74;
            thisTransform.position = tmp_75;
            float tmp_76 = Mathf.Clamp(thisTransform.position.x, leftBoundary, rightBoundary);
            Vector3 tmp_77 = thisTransform.position;
            tmp_77.x = tmp_76;
            thisTransform.position = tmp_77;
            float tmp_78 = Mathf.Clamp(thisTransform.position.z, backBoundary, frontBoundary);
            Vector3 tmp_79 = thisTransform.position;
            tmp_79.z = tmp_78;
            thisTransform.position = tmp_79;
        }
    }
}
