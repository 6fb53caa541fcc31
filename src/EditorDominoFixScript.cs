/*
 * Edit-mode maintenance tool that applies one-shot fixes to a level scene when its inspector
 * checkboxes are ticked. Each task clears its own flag before running, so a tick runs it once.
 * runAll sets all eight task flags, which then run in Update's fixed order, so
 * calculateCameraBounds comes after updateLevelControlObject has created the object it writes to.
 * The tasks rescale tagged dominoes, wire the Ground's MouseScript to a junction prefab, delete
 * old objects, and replace LevelControlObject with a new LevelControl. They also move three
 * control objects up and compute horizontal camera bounds from root objects' positions. Most
 * missing objects are reported with print, and that task is skipped.
 */
using System;
using UnityEngine;

[Serializable]
[ExecuteInEditMode]
public class EditorDominoFixScript : MonoBehaviour
{
    public bool runAll;
    public bool updateGreyDominoDimensions;
    public bool updatePinkDominoDimensions;
    public bool updateRedDominoDimensions;
    public bool updateGroundMouseScript;
    public bool removeGameGUIObject;
    public bool calculateCameraBounds;
    public bool updateLevelControlObject;
    public bool deleteMiscItems;
    public GameObject newCamera;
    public GameObject dominoJunctionPrefab;
    /// <summary>
    /// Scratch reference reused by each task in turn. tempObject2 keeps the LevelControl object
    /// after tempObject is reused for the Camera lookup.
    /// </summary>
    private GameObject tempObject;
    private GameObject tempObject2;

	/// <summary>
	/// Clears every task flag, so boxes left ticked in the saved scene do not fire when the
	/// component starts.
	/// </summary>
	public virtual void Start()
    {
        runAll = false;
        updateGreyDominoDimensions = false;
        updatePinkDominoDimensions = false;
        updateRedDominoDimensions = false;
        updateGroundMouseScript = false;
        removeGameGUIObject = false;
        calculateCameraBounds = false;
        updateLevelControlObject = false;
        deleteMiscItems = false;
    }

	public virtual void Update()
    {
        // Expands into all task flags, which are handled further down in this same Update call.
        if (runAll)
        {
            runAll = false;
            updateGreyDominoDimensions = true;
            updatePinkDominoDimensions = true;
            updateRedDominoDimensions = true;
            updateGroundMouseScript = true;
            removeGameGUIObject = true;
            calculateCameraBounds = true;
            updateLevelControlObject = true;
            deleteMiscItems = true;
        }
        if (updateGreyDominoDimensions)
        {
            updateGreyDominoDimensions = false;
            GameObject[] allDominoes;
            allDominoes = GameObject.FindGameObjectsWithTag("GreyDomino");
            foreach (GameObject oneDomino in allDominoes)
            {
                // Only objects whose name equals the tag exactly and that have a collider are
                // reset to unit scale. A copy named differently, such as one with a numeric
                // suffix, is left alone.
                if (oneDomino.name.Equals("GreyDomino"))
                {
                    if (oneDomino.collider != null)
                    {
                        oneDomino.transform.localScale = Vector3.one;
                    }
                }
            }
        }
        if (updatePinkDominoDimensions)
        {
            updatePinkDominoDimensions = false;
            GameObject[] allDominoes;
            allDominoes = GameObject.FindGameObjectsWithTag("PinkDomino");
            foreach (GameObject oneDomino in allDominoes)
            {
                if (oneDomino.name.Equals("PinkDomino"))
                {
                    if (oneDomino.collider != null)
                    {
                        oneDomino.transform.localScale = Vector3.one;
                    }
                }
            }
        }
        if (updateRedDominoDimensions)
        {
            updateRedDominoDimensions = false;
            GameObject[] allDominoes;
            allDominoes = GameObject.FindGameObjectsWithTag("RedDomino");
            foreach (GameObject oneDomino in allDominoes)
            {
                if (oneDomino.name.Equals("RedDomino"))
                {
                    if (oneDomino.collider != null)
                    {
                        oneDomino.transform.localScale = Vector3.one;
                    }
                }
            }
        }
        if (updateGroundMouseScript)
        {
            updateGroundMouseScript = false;
            tempObject = GameObject.Find("Ground");
            if (tempObject == null)
            {
                print("Could not find Ground object in the scene");
            }
            else
            {
                ((MouseScript)tempObject.GetComponent(typeof(MouseScript))).dominoJunction = dominoJunctionPrefab;
                // Along with the prefab assignment, the Ground object itself is moved to layer 8.
                tempObject.layer = 8;
            }
        }
        if (removeGameGUIObject)
        {
            removeGameGUIObject = false;
            tempObject = GameObject.Find("GameGUI");
            if (tempObject == null)
            {
                print("Could not find GameGUI object in the scene");
            }
            else
            {
                // DestroyImmediate is used because the component runs in edit mode, where
                // Object.Destroy cannot be called.
                UnityEngine.Object.DestroyImmediate(tempObject);
            }
        }
        if (updateLevelControlObject)
        {
            updateLevelControlObject = false;
            tempObject = GameObject.Find("LevelControlObject");
            if (tempObject == null)
            {
                print("Could not find LevelControlObject object in the scene");
            }
            else
            {
                // The replacement takes the old object's position but gets a default LevelControl
                // component. It is named "LevelControl", the name calculateCameraBounds looks up
                // below.
                GameObject newLevelControl = new GameObject("LevelControl");
                newLevelControl.transform.position = tempObject.transform.position;
                newLevelControl.AddComponent(typeof(LevelControl));
                UnityEngine.Object.DestroyImmediate(tempObject);
            }
        }
        if (deleteMiscItems)
        {
            deleteMiscItems = false;
            tempObject = GameObject.Find("Boundary");
            if (tempObject == null)
            {
                print("Could not find Boundary object in the scene");
            }
            else
            {
                UnityEngine.Object.DestroyImmediate(tempObject);
            }
        }
        if (calculateCameraBounds)
        {
            calculateCameraBounds = false;
            tempObject = GameObject.Find("DirectionalLight");
            if (tempObject == null)
            {
                print("couldnt find the DirectionalLight object");
            }
            else
            {
                // Placing these objects at y = 10 also keeps them out of the bounds scan below,
                // which ignores anything at y 5 or higher.
                tempObject.transform.position = (new Vector3(0, 10, 0));
            }
            tempObject = GameObject.Find("GameControl");
            if (tempObject == null)
            {
                print("couldnt find the GameControl object");
            }
            else
            {
                tempObject.transform.position = (new Vector3(0, 10, 0));
            }
            tempObject = GameObject.Find("LevelControl");
            // Kept so the bounds can be written to this object after tempObject is reused for the
            // camera.
            tempObject2 = tempObject;
            if (tempObject == null)
            {
                print("couldnt find the LevelControl object");
            }
            else
            {
                tempObject.transform.position = (new Vector3(0, 10, 0));
            }
            tempObject = GameObject.Find("Camera");
            // The bounds run only when an object named Camera exists and has a parent; the
            // parent's position is the starting point.
            if (tempObject != null && tempObject.transform.parent != null)
            {
                Transform[] AllObjects = UnityEngine.Object.FindObjectsOfType(typeof(Transform)) as Transform[];
                Vector3 cameraParentPosition = tempObject.transform.parent.position;
                // The box starts 2 units wide in x and 1 unit deep in z around the camera parent,
                // then only ever grows. For example, with the parent at x = 0, an object at x = -3
                // widens the left bound from -1 to -3.
                float tmpLeftBoundary = cameraParentPosition.x - 1;
                float tmpRightBoundary = cameraParentPosition.x + 1;
                float tmpFrontBoundary = cameraParentPosition.z + 0.5f;
                float tmpBackBoundary = cameraParentPosition.z - 0.5f;
                foreach (Transform transform in AllObjects)
                {
                    string tmpTransformName = transform.gameObject.name;
                    // Only scene-root objects count, excluding the camera's own parent.
                    if (transform.parent == null && transform != tempObject.transform.parent)
                    {
                        // Objects at y 5 or higher, and those whose names start with one of the
                        // listed prefixes, do not widen the box.
                        if (!(transform.position.y >= 5) && !(tmpTransformName.StartsWith("Ground") || tmpTransformName.StartsWith("Rock") || tmpTransformName.StartsWith("Cactus") || tmpTransformName.StartsWith("Long") || tmpTransformName.StartsWith("Short") || tmpTransformName.StartsWith("Tip")))
                        {
                            // The checks are else-if pairs, but since left stays below right and
                            // back below front, a point can only lie past one side per axis.
                            if (!(transform.position.x >= tmpLeftBoundary))
                            {
                                tmpLeftBoundary = transform.position.x;
                            }
                            else
                            {
                                if (!(transform.position.x <= tmpRightBoundary))
                                {
                                    tmpRightBoundary = transform.position.x;
                                }
                            }
                            if (!(transform.position.z >= tmpBackBoundary))
                            {
                                tmpBackBoundary = transform.position.z;
                            }
                            else
                            {
                                if (!(transform.position.z <= tmpFrontBoundary))
                                {
                                    tmpFrontBoundary = transform.position.z;
                                }
                            }
                        }
                    }
                }
                // If the LevelControl object or its component is absent, the computed bounds are
                // discarded. Only the four horizontal bounds are written; height values stay as
                // they were.
                LevelControl levelControl = tempObject2 == null ? null : (LevelControl)tempObject2.GetComponent(typeof(LevelControl));
                if (levelControl != null)
                {
                    levelControl.leftBoundary = tmpLeftBoundary;
                    levelControl.rightBoundary = tmpRightBoundary;
                    levelControl.frontBoundary = tmpFrontBoundary;
                    levelControl.backBoundary = tmpBackBoundary;
                }
            }
            else
            {
                print("Old camera still exists! delete it and then run camera bounds calculations");
            }
        }
    }
}
