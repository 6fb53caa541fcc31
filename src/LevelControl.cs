/*
 * Runs one puzzle level. Start registers a shared instance, seeds the HUD counters and caches the
 * target dominoes. Each frame, Update first steps through the level's tutorial tips. While checks
 * are on, it then tests whether every red target has fallen and whether any pink target has. From
 * the counts of tagged objects in the scene it sets the domino and cannon-ball availability flags.
 * Success is reported after a wait, and failure is reported at once. Either outcome disables the
 * component.
 */
using UnityEngine;

[System.Serializable]
public class LevelControl : MonoBehaviour
{
	
	/// <summary>
	/// Passed to the HUD on both outcomes. Unless a solution restart was requested, it also picks
	/// the tip sequence.
	/// </summary>
	public int levelNumber;
	/// <summary>
	/// The domino budget. The remaining count is this minus the objects tagged Domino, so 10 with 7
	/// placed gives 3.
	/// </summary>
	public int dominosCount;
	public int cannonBallsCount;
	
	public bool cameraMovementEnabled;
	
	public string nextLevelName;
	
	/// <summary>
	/// Seconds between first seeing completion and calling LevelComplete. A failure during this
	/// wait prevents success.
	/// </summary>
	public float successWaitTime;

	
	// Camera movement restrictions
	public float leftBoundary = -10f;
	public float rightBoundary = 10f;
	public float frontBoundary = 10f;
	public float backBoundary = -10f;
	
	public float startingHeight = 2f;
	
	public float topBoundary = 2.25f;
	public float bottomBoundary = 1.75f;
	
	/// <summary>
	/// Read in step with tipAtlases. Level 1 reads indices 0 to 2, so it needs three entries.
	/// </summary>
	public string[] tutorialTexts;
	public UIAtlas[] tipAtlases;
	
	[HideInInspector]
	public TextAsset levelSolutionXml;

	
	[HideInInspector]
	public bool levelComplete;
	
	[HideInInspector]
	public bool levelFailed;
	
	/// <summary>
	/// 1000000 means the timer has not started. The first completed frame stores Time.time here.
	/// </summary>
	float successStartTime;
	
	[HideInInspector]
	public int remainingDominos;
	
	[HideInInspector]
	public int remainingCannonBalls;
	
	Transform[] redDominoTransforms;
	Transform[] pinkDominoTransforms;
	RedPinkDominoBehaviourScript[] redPinkDominoScripts;
	
	int i;
	
	/// <summary>
	/// Gates the per-frame checks and is cleared once the level ends.
	/// </summary>
	bool levelCheckFlag;
	
	[System.NonSerialized]
	public static LevelControl levelControl;
	/// <summary>
	/// -1 matches no tip case, so no tips are shown after a solution restart.
	/// </summary>
	int tipLevelNumber;
	
	/// <summary>
	/// These record which tips have been shown. Each next tip waits until tipHolder is inactive
	/// again.
	/// </summary>
	bool tip0, tip1, tip2;
	
	HUDScript hUDScript;
	
	// Use this for initialization
	public void Start () {
		
		// The first instance becomes the shared levelControl, and any later one destroys its own
		// GameObject.
		if( levelControl == null )
			levelControl = this;
		else
			Destroy( gameObject );
		
		levelComplete = false;
		levelFailed = false;
		levelCheckFlag = true;
		successStartTime = 1000000;
		
		CameraMovementScript.cameraMovement = cameraMovementEnabled;
		MouseScript.dominosAvailable = true;
		
		CannonBehaviourScript.cannonBallsAvailable = true;
		
		remainingDominos = dominosCount;
		remainingCannonBalls = cannonBallsCount;
		
		HUDScript.hUDScript.UpdateDominoCount( remainingDominos );
		HUDScript.hUDScript.UpdateCannonBallCount( remainingCannonBalls );
		
		HUDScript.hUDScript.ToggleWheelJoyStickAndCursor( cameraMovementEnabled );
		
		// Targets are cached once. Objects tagged later are not checked.
		GameObject[] _redDomino = GameObject.FindGameObjectsWithTag("RedDomino");
		redDominoTransforms = new Transform[ _redDomino.Length ];
		for ( i = 0; i<_redDomino.Length; i++)
			redDominoTransforms[i] = _redDomino[i].transform;
		
		GameObject[] _pinkDomino = GameObject.FindGameObjectsWithTag("PinkDomino");
		pinkDominoTransforms = new Transform[ _pinkDomino.Length ];
		for ( i = 0; i<_pinkDomino.Length; i++)
			pinkDominoTransforms[i] = _pinkDomino[i].transform;
		
		GameObject[] _redPinkDomino = GameObject.FindGameObjectsWithTag("RedPinkDomino");
		redPinkDominoScripts = new RedPinkDominoBehaviourScript[ _redPinkDomino.Length ];
		for ( i = 0; i<_redPinkDomino.Length; i++)
			redPinkDominoScripts[i] = (RedPinkDominoBehaviourScript)_redPinkDomino[i].GetComponent( typeof(RedPinkDominoBehaviourScript) );
		
		
		if ( HUDScript.restartAndShowSolution )
			tipLevelNumber = -1;
		else
			tipLevelNumber = levelNumber;
		
		tip1 = false;
		tip2 = false;
	}
	
	// Update is called once per frame
	public void Update ()
	{
		// The HUD reference is fetched lazily on the first Update.
		if( hUDScript == null )
			hUDScript = HUDScript.hUDScript;
		
		if ( hUDScript.skipTutorialSlides == false )
		{
			switch( tipLevelNumber )
			{
			case 1:
				
				if ( ( tip0 == false ) && ( tip1 == false ) && ( tip2 == false ) && ( hUDScript.tipHolder.activeInHierarchy == false ) )
				{
					tip0 = true;
					
					hUDScript.OnTipButtonClick( null );
					hUDScript.UpdateTutorial( tutorialTexts[0], tipAtlases[0], 0.25f );
				}
				
				// This test runs in the same frame as the first tip. It waits only if the first
				// tip's calls left tipHolder active.
				if ( ( tip0 == true ) && ( tip1 == false ) && ( tip2 == false ) && ( hUDScript.tipHolder.activeInHierarchy == false ) )
				{
					tip1 = true;
					
					hUDScript.OnTipButtonClick( null );
					hUDScript.UpdateTutorial( tutorialTexts[1], tipAtlases[1], 0.25f );
				}
				
				// The third tip waits until fewer than 3 dominos remain, for example after 8 of 10
				// are placed.
				if ( ( tip0 == true ) && ( tip1 == true ) && ( tip2 == false ) && ( hUDScript.tipHolder.activeInHierarchy == false ) && ( LevelControl.levelControl.remainingDominos < 3 ) )
				{
					tip2 = true;
					
					hUDScript.OnTipButtonClick( null );
					hUDScript.UpdateTutorial( tutorialTexts[2], tipAtlases[2], 0.25f );
				}
				
				break;
			
			case 2: case 3:
				
				if ( ( tip1 == false ) && ( tip2 == false ) && ( hUDScript.tipHolder.activeInHierarchy == false ) )
				{
					tip1 = true;
					
					hUDScript.OnTipButtonClick( null );
					hUDScript.UpdateTutorial( tutorialTexts[0], tipAtlases[0], 0.25f );
				}
				
				if ( ( tip1 == true ) && ( tip2 == false ) && ( hUDScript.tipHolder.activeInHierarchy == false ) )
				{
					tip2 = true;
					
					hUDScript.OnTipButtonClick( null );
					hUDScript.UpdateTutorial( tutorialTexts[1], tipAtlases[1], 0.25f );
				}
				
				// In level 3, once both tips are shown, tip cross 17 is toggled on every frame.
				if( ( tip1 == true ) && ( tip2 == true ) && ( tipLevelNumber == 3 ) )
				{
					hUDScript.ToggleTipCross( 17, true );
					print(true);
				}
				
				break;
				
			case 10:
				
				if ( ( tip1 == false ) && ( tip2 == false ) && ( hUDScript.tipHolder.activeInHierarchy == false ) )
				{
					tip1 = true;
					
					hUDScript.OnTipButtonClick( null );
					hUDScript.UpdateTutorial( tutorialTexts[0], tipAtlases[0], 0.25f );
				}
				
				// In level 10 this runs every frame, whether or not the tip was shown.
				hUDScript.ToggleTipCross( 8, true );

				break;

			
			case 4: case 5: case 6: case 12: case 13: case 15:  case 21: case 41: case 42: case 43: case 47: case 49:
				
				if ( ( tip1 == false ) && ( tip2 == false ) && ( hUDScript.tipHolder.activeInHierarchy == false ) )
				{
					tip1 = true;
					
					hUDScript.OnTipButtonClick( null );
					hUDScript.UpdateTutorial( tutorialTexts[0], tipAtlases[0], 0.25f );
				}
				
				break;
				
			case 22:
				
				if ( ( tip1 == false ) && ( tip2 == false ) && ( hUDScript.tipHolder.activeInHierarchy == false ) )
				{
					tip1 = true;
					
					hUDScript.OnTipButtonClick( null );
					hUDScript.UpdateTutorial( tutorialTexts[0], tipAtlases[0], 0.5f );
				}
				
				hUDScript.ToggleTipCross( 9, false );
				
				break;
			}
		}
		
		// Check for success and failure at the start of each instance
		// and start/stop timer accordingly
		
		// Level success conditions
		// Level failure conditions
		// Update dominosAvailable conditions

		if( levelCheckFlag )
		{
			// Assume success first. Any standing red domino or any red-pink domino not red-side
			// down clears it.
			levelComplete = true;
			
			// Level success condition
			for( i = 0; i < redDominoTransforms.Length; i++ )
			{
				Transform redDominoTransform = redDominoTransforms[i];
				
				// A red domino counts as standing above 0.075, so y = 0.1 blocks completion.
				if ( redDominoTransform.position.y > 0.075f )
				{
					levelComplete = false;
					break;
				}
			}
			
			for( i = 0; i < pinkDominoTransforms.Length; i++ )
			{
				Transform pinkDominoTransform = pinkDominoTransforms[i];
				
				// A pink domino below 0.08 counts as fallen, which fails the level.
				if ( pinkDominoTransform.position.y < 0.08f )
				{
					levelComplete = false;
					levelFailed = true;
					break;
				}
			}
			
			for( i = 0; i < redPinkDominoScripts.Length; i++ )
			{
				RedPinkDominoBehaviourScript redPinkDominoScript = redPinkDominoScripts[i];
				
				if ( !redPinkDominoScript.redSideDown )
					levelComplete = false;
				
				// A pink-side-down domino fails the level and stops the scan of the remaining
				// red-pink dominoes.
				if ( redPinkDominoScript.pinkSideDown )
				{
					levelFailed = true;
					levelComplete = false;
					break;
				}
				
			}
			
			// Update Domino Availability Condition based on dominosCount and placed dominos
			GameObject[] dominos = GameObject.FindGameObjectsWithTag("Domino");
			// The placed-domino count is the number of objects tagged Domino in the scene.
			int numDominos = ( dominos != null ) ? dominos.Length : 0;
			
			if ( numDominos < dominosCount )
				MouseScript.dominosAvailable = true;
			else
				MouseScript.dominosAvailable = false;
			
			// This needs at least three dominoes left. With dominosCount 10, it stays true while
			// fewer than 8 are placed.
			if ( numDominos < ( dominosCount - 2 ) )
				MouseScript.threeDominosAvailable = true;
			else
				MouseScript.threeDominosAvailable = false;
			
			// The HUD is refreshed only when the count changes.
			if ( remainingDominos !=  ( dominosCount - numDominos ) )
			{
				remainingDominos = ( dominosCount - numDominos );
				hUDScript.UpdateDominoCount( remainingDominos );
			}
			
			// Update Cannon Balls Availability Condition based on cannonBallsCount and instantiated cannon balls
			GameObject[] cannonBalls = GameObject.FindGameObjectsWithTag("CannonBall");
			int numCannonBalls = ( cannonBalls != null ) ? cannonBalls.Length : 0;
			
			// With cannonBallsCount 3 and 3 balls in the scene, firing is unavailable.
			if ( numCannonBalls < cannonBallsCount )
				CannonBehaviourScript.cannonBallsAvailable = true;
			else
				CannonBehaviourScript.cannonBallsAvailable = false;
			
			if ( remainingCannonBalls != ( cannonBallsCount - numCannonBalls ) )
			{
				remainingCannonBalls = ( cannonBallsCount - numCannonBalls );
				hUDScript.UpdateCannonBallCount( remainingCannonBalls );
			}
			
			if ( levelComplete )
			{
				// Stamped once, on the first frame completion is seen. It is never reset here.
				if ( successStartTime == 1000000 )
					successStartTime = Time.time;
			}
			
			// Failure stops cannons from shooting.
			if ( levelFailed )
				CannonBehaviourScript.shootCannons = false;
		}
		
		// If level is complete end level
		if( ( Time.time > ( successStartTime + successWaitTime ) ) && !levelFailed )
		{
			levelCheckFlag = false;
			
			// Display success dialog
			
			hUDScript.LevelComplete( levelNumber );
			
			// Disabling stops Update, so the dialog is requested only once.
			this.enabled = false;
		}

		if( levelFailed )
		{
			levelCheckFlag = false;
			
			// Display failure dialog
			
			hUDScript.LevelFailed( levelNumber );

			// The failure dialog is requested only once, because the disabled component's Update
			// no longer runs.
			this.enabled = false;
		}
	}
}
