/*
 * Drives the level's on-screen HUD, and other scripts reach it through the static hUDScript set in
 * Awake. Each Update turns the first touch listed in MouseScript.hudTouches into a clamped,
 * smoothed joystick direction held in smoothedMovementDirection. Count labels are rewritten and
 * bobbed with iTween punches. Level results write PlayerPrefs and show a dialog, draw-mode buttons
 * set the static MouseScript.drawState, and undo rebuilds dominoes from MouseScript.undoData.
 * Restart, solution, menu and next-level buttons all leave through Application.LoadLevel.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The level's HUD: counters, tutorial tips, the camera joystick, the end-of-level dialogs and the
/// buttons for drawing modes, undo, restart, solution, menu and next level.
/// </summary>
[Serializable]
public class HUDScript : MonoBehaviour
{
	/// <summary>
	/// Each Awake overwrites it, so it points to the HUD awoken last.
	/// </summary>
	[NonSerialized]
	public static HUDScript hUDScript;
	/// <summary>
	/// Set just before the reload in OnShowSolutionButtonClick; being static, it outlives that
	/// scene load.
	/// </summary>
	[NonSerialized]
	public static bool restartAndShowSolution;
	
	public bool skipTutorialSlides;
	
	public GameObject entireHUD;
	public UILabel dominoCountLabel;
	public UILabel cannonBallCountLabel;
	
	public GameObject wheelJoyStick;
	public GameObject cursor;
	// Pixels a joystick finger may pull from where it began.
	public float joyStickRadius;
	
	public GameObject tipHolder;
	public UILabel tipLabel;
	public UISprite tipSprite;
	public GameObject[] tipCrosses;
	
	public GameObject successDialog;
	public GameObject failureDialog;
	
	[NonSerialized]
	public Vector2 smoothedMovementDirection;
	/// <summary>
	/// -1 marks that no finger holds the joystick.
	/// </summary>
	private int joyStickFingerId = -1;
	private Vector2 joyStickStartPosition;
	
	public virtual void Awake(){
		hUDScript = this;
	}
	
	public virtual void Update(){
		// The first HUD finger drives the joystick from where it was first seen; with none, the
		// direction eases back to zero.
		Vector2 movementDirection = Vector2.zero;
		bool fingerFound = false;
		foreach(Touch t in Input.touches){
			if(!fingerFound && MouseScript.hudTouches.Contains(t.fingerId)){
				fingerFound = true;
				// A finger not held last frame takes its current position as the origin, so its
				// first frame gives a zero pull.
				if(joyStickFingerId != t.fingerId){
					joyStickFingerId = t.fingerId;
					joyStickStartPosition = t.position;
				}
				// With a radius of 50, a pull of (60, 80), length 100, is cut to (30, 40).
				movementDirection = Vector2.ClampMagnitude(t.position - joyStickStartPosition, joyStickRadius);
			}
		}
		if(!fingerFound) joyStickFingerId = -1;
		// Lerp clamps its factor: with 0.02 s frames it is 0.2, closing a fifth of the gap each
		// frame, and a frame of 0.1 s or more snaps straight to the target.
		smoothedMovementDirection = Vector2.Lerp(smoothedMovementDirection, movementDirection, Time.deltaTime * 10);
	}
	
	public virtual void UpdateDominoCount(int count){
		dominoCountLabel.text = count.ToString();
	}
	
	public virtual void UpdateCannonBallCount(int count){
		cannonBallCountLabel.text = count.ToString();
	}
	
	public virtual void BobDominoText(){
		Bob(dominoCountLabel);
	}
	
	public virtual void BobCannonBallText(){
		Bob(cannonBallCountLabel);
	}
	
	public virtual void Bob(UILabel label){
		iTween.PunchScale(label.gameObject, new Hashtable(){{"amount",  new Vector3(0.01f, 0.01f, 0)}, {"time", 0.5f}});
	}
	
	public virtual void ToggleWheelJoyStickAndCursor(bool state){
		NGUITools.SetActive(wheelJoyStick, state);
		NGUITools.SetActive(cursor, state);
	}
	
	public virtual void ToogleEntireHUD(bool state){
		NGUITools.SetActive(entireHUD, state);
	}
	
	public virtual void OnTipButtonClick(GameObject button){
		NGUITools.SetActive(tipHolder, true);
	}
	
	public virtual void OnCloseTipButtonClick(GameObject button){
		NGUITools.SetActive(tipHolder, false);
	}
	
	public virtual void UpdateTutorial(string text, UIAtlas atlas, float time){
		tipLabel.text = text;
		tipSprite.atlas = atlas;
		iTween.PunchScale(tipHolder, new Hashtable(){{"amount",  new Vector3(0.1f, 0.1f, 0)}, {"time", time}});
	}
	
	public virtual void ToggleTipCross(int index, bool state){
		// index must lie within tipCrosses, else the array access throws.
		NGUITools.SetActive(tipCrosses[index], state);
	}
	
	public virtual void LevelComplete(int levelNumber){
		// Progress only grows, so replaying an earlier level keeps the later ones open.
		if(levelNumber > PlayerPrefs.GetInt("LevelProgress")) PlayerPrefs.SetInt("LevelProgress", levelNumber);
		// Save writes the preference at once rather than waiting for the app to quit.
		PlayerPrefs.Save();
		NGUITools.SetActive(successDialog, true);
		SoundManager.soundManager.PlayLevelCompleteSound();
	}
	
	public virtual void LevelFailed(int levelNumber){
		NGUITools.SetActive(failureDialog, true);
		SoundManager.soundManager.PlayLevelFailedSound();
	}
	
	public virtual LevelSolution ReadLevelData(int levelNumber){
		XmlSerializer serializer = new XmlSerializer(typeof(LevelSolution));
		// Parses the current LevelControl's levelSolutionXml text; malformed XML makes Deserialize
		// throw.
		return (LevelSolution)serializer.Deserialize(new StringReader(LevelControl.levelControl.levelSolutionXml.text));
	}
	
	public virtual void OnDrawDominosButtonClick(){
		// All draw-mode buttons set this one static state, so the button pressed last decides the
		// mode for every reader.
		MouseScript.drawState = DrawState.DrawDominos;
	}
	
	public virtual void OnDrawDominoJunctionButtonClick(){
		MouseScript.drawState = DrawState.DrawDominoJunction;
	}
	
	public virtual void OnEraseButtonClick(){
		MouseScript.drawState = DrawState.EraseDominos;
	}
	
	/// <summary>
	/// Puts back the dominoes of the last stored step: six numbers a domino, position then Euler
	/// angles, as MouseScript.UndoFunctionality pushes them.
	/// </summary>
	public virtual void OnUndoButtonClick(){
		if(MouseScript.undoData.length == 0) return;
		UnityScript.Lang.Array step = (UnityScript.Lang.Array)MouseScript.undoData[MouseScript.undoData.length - 1];
		// Every standing domino goes first, so the scene ends up holding only the stored step.
		foreach(GameObject domino in GameObject.FindGameObjectsWithTag("Domino")) Destroy(domino);
		// A step of 12 numbers yields two dominoes.
		for(int i = 0; i < step.length; i += 6){
			Vector3 position = new Vector3((float)step[i], (float)step[i + 1], (float)step[i + 2]);
			Quaternion rotation = Quaternion.Euler((float)step[i + 3], (float)step[i + 4], (float)step[i + 5]);
			Instantiate(MouseScript.mouseScript.domino, position, rotation);
		}
		// The restored step is popped so the next undo goes one step further back.
		MouseScript.undoData.RemoveAt(MouseScript.undoData.length - 1);
	}
	
	public virtual void OnRestartButtonClick(){
		Application.LoadLevel(Application.loadedLevelName);
	}
	
	public virtual void OnShowSolutionButtonClick(){
		restartAndShowSolution = true;
		OnRestartButtonClick();
	}
	
	public virtual void OnMenuButtonClick(){
		// The menu reopens the act page of this level.
		MainMenuControlScript.showActLevelNumber = LevelControl.levelControl.levelNumber;
		EtceteraAndroid.showProgressDialog("Loading ... ", "Please Wait");
		Application.LoadLevel("Menu");
	}
	
	public virtual void OnNextLevelButtonClick(){
		Application.LoadLevel(LevelControl.levelControl.nextLevelName);
	}
}
