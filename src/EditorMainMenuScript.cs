/*
 * Edit-mode helper that, when its checkbox is ticked, fills MainMenuControl's level button arrays
 * from scene objects.
 */
using System;
using UnityEngine;

[Serializable]
[ExecuteInEditMode]
public class EditorMainMenuScript : MonoBehaviour
{
    public bool updateMainMenuControlButtons;

	public virtual void Start()
    {
        updateMainMenuControlButtons = false;
    }

	public virtual void Update()
    {
        if (updateMainMenuControlButtons)
        {
            updateMainMenuControlButtons = false;
            MainMenuControlScript tmpMainMenuControl = ((MainMenuControlScript)GameObject.Find("MainMenuControl").GetComponent(typeof(MainMenuControlScript)));
            // For buttons named "1" to "80", stores the first UISprite and UILabel in each button
            // or its children at index i, so button "1" fills index 0. Both arrays need at least
            // 80 slots.
            for (int i = 0; i < 80; i++)
            {
                GameObject tmpButton = GameObject.Find((i + 1).ToString());
                tmpMainMenuControl.levelButtonBGs[i] = ((UISprite)tmpButton.GetComponentInChildren(typeof(UISprite)));
                tmpMainMenuControl.levelButtonLabels[i] = ((UILabel)tmpButton.GetComponentInChildren(typeof(UILabel)));
            }
        }
    }
}
