/*
 * Runs a main-menu scene built on NGUI and iTween. It has a landing screen whose button holder
 * rotates to reveal an options or a store panel, and four act pages of level buttons that slide
 * sideways. The static screenState records which screen is showing and decides what the Escape
 * key, swipes and arrow buttons do. The static control and showActLevelNumber fields let other
 * code reach this instance and ask Start to open an act page at once. Awake reuses or instantiates
 * the SoundManager, Start resets state and level locks, and Update lays out the act holders once
 * the landscape UI camera is ready.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class MainMenuControlScript : MonoBehaviour {
	public GameObject mainMenuButtonHolder;
	
	public Transform mouseCursorTransform;
	public Transform mouseCursorTopRightTransform;
	
	public Renderer blackTransparentPlane;
	
	public GameObject mainRowButtons;
	public GameObject optionsButtonHolder;
	public GameObject storeButtonsHolder;
	public GameObject backButton;
	public GameObject title;
	
	public GameObject menuButoon;
	public GameObject leftArrow;
	public GameObject rightArrow;
	
	public UILabel soundButtonLabel;
	public UILabel musicButtonLabel;
	
	public UILabel storeCoinsLabel;
	
	public UILabel creditsLabel;
	
	public GameObject[] actHolders;
	public GameObject centerAnchor;
	public GameObject rightAnchor;
	
	public GameObject loadingText;
	[NonSerialized]
	public static ScreenState screenState;
	[NonSerialized]
	public static int showActLevelNumber = -1;
	[NonSerialized]
	public static bool onFullScreen;
	
	[NonSerialized]
	public static MainMenuControlScript control;
	[NonSerialized]
	static float distanceBetweenActHolders;
	/// <summary>
	/// While true, Update keeps trying to measure distanceBetweenActHolders. It is set back to true
	/// when a measurement is rejected.
	/// </summary>
	private bool runOnceFlag;
	private float tweenTime;
	public AudioSource themeMusic;
	private bool optionsMenuSmoothing;
	private bool isTouchDevice;
	
	public GameObject splashScreen;
	public GameObject soundManagerPrefab;
	public AudioListener cameraAudiosListener;
	public UICamera uICamera;
	private SoundManager soundManager;
	
	/// <summary>
	/// Swipe tracking: set on press and cleared on release, when Update compares the horizontal
	/// travel with mouseButtonDownPosition.
	/// </summary>
	private bool mouseButtonDown;
	private Vector3 mouseButtonDownPosition;
	
	public UISprite[] levelButtonBGs;
	string levelSelectionString = "level_selection";
	string lockedLevelString = "lockedLevel";
	public UILabel[] levelButtonLabels;

	private bool disableLoadingScreen;
	
	public virtual void Awake(){
		control = this;
 
		// Unity names instantiated copies with a "(Clone)" suffix, so finding this object means a
		// SoundManager prefab already exists. In that case the splash is removed at once, and
		// saved music and audio settings are applied.
		if(GameObject.Find("SoundManager(Clone)")){
			uICamera.enabled = true;
			GameObject.Destroy(splashScreen);
			cameraAudiosListener.enabled = true;
			// PlayerPrefs.GetInt returns 0 for a missing key, so music stays off until
			// MusicEnabled has been stored as 1.
			if(PlayerPrefs.GetInt("MusicEnabled") == 1) themeMusic.Play();
			soundManager = SoundManager.soundManager;
			if(PlayerPrefs.GetInt("AudioEnabled") == 1) soundManager.audioEnabled = true;
			else soundManager.audioEnabled = false;
		}
		else{
			// First launch path: the splash, camera and listener stay as the scene set them, and
			// no act page is opened from Start.
			Instantiate(soundManagerPrefab, Vector3.zero, Quaternion.identity);
			showActLevelNumber = -1;
		}
	}
		
	public virtual void Start (){
		mouseButtonDown = false;
		// Assigned here as well, because Awake assigns it only in the branch where the manager
		// already existed.
		soundManager = SoundManager.soundManager;
		// WaitForSeconds and iTween tweens run on scaled time, so a timeScale of 0 would freeze
		// the menu coroutines and slides.
		Time.timeScale = 1;
		tweenTime = 0.5f;
		optionsMenuSmoothing = true;
		screenState = ScreenState.onMainMenu;
		
		runOnceFlag = true;
		
		isTouchDevice = false;
		Screen.showCursor = false;
		NGUITools.SetActive(mouseCursorTransform.gameObject, true);
		isTouchDevice = true;
		NGUITools.SetActive(mouseCursorTransform.gameObject, false);
		soundManager.isTouchDevice = isTouchDevice;
		SetLevelLocks();
		
		// Opens the requested act page directly, skipping the landing screen, using the same level
		// ranges as ShowAct.
		if(showActLevelNumber > 0) ShowAct(showActLevelNumber);
		
		// Update hides the Android progress dialog once, one second after the scene loads.
		disableLoadingScreen = true;
	}
	
	public virtual void Update (){
		
		
		if(disableLoadingScreen && Time.timeSinceLevelLoad > 1){
			disableLoadingScreen = false; 
			EtceteraAndroid.hideProgressDialog();
		}
		// Layout waits until the UI camera is enabled and the screen is landscape. The anchors'
		// world positions are only read at that point.
		if(runOnceFlag && uICamera.enabled && Screen.width > Screen.height){
			runOnceFlag = false;
			// Example: with the centre anchor at x 0 and the right anchor at x 1.1, the distance
			// is 2.2. With the right anchor at 1.3 it would be 2.6, which is rejected and measured
			// again next frame.
			distanceBetweenActHolders = 2 * (rightAnchor.transform.position.x - centerAnchor.transform.position.x);
			
			//keep aspect ratio check
			if(Mathf.Abs(distanceBetweenActHolders) > 2.4f){
				runOnceFlag = true;
			}
			else{
				
				// All four holders start parked to the right. ShowAct and the arrow handlers then
				// move them from there.
				actHolders[0].transform.position = new Vector3(distanceBetweenActHolders, actHolders[0].transform.position.y, actHolders[0].transform.position.z);
				actHolders[1].transform.position = new Vector3(distanceBetweenActHolders, actHolders[1].transform.position.y, actHolders[1].transform.position.z);
				actHolders[2].transform.position = new Vector3(distanceBetweenActHolders, actHolders[2].transform.position.y, actHolders[2].transform.position.z);
				actHolders[3].transform.position = new Vector3(distanceBetweenActHolders, actHolders[3].transform.position.y, actHolders[3].transform.position.z);
			}
		}
		
		// Escape is ignored during the first second after load. On the landing screen it asks for
		// confirmation, and the message state tells PluginManager which alert the answer belongs
		// to.
		if(Input.GetKeyUp(KeyCode.Escape)){
			if(Time.timeSinceLevelLoad > 1){
			if(screenState == ScreenState.onMainMenu){
					PluginManager.etceteraMessageState = "Quit";
					EtceteraAndroid.showAlert("Exit the Game?", " ", "Yes", "No");
			}
			else if(screenState == ScreenState.onStore || screenState == ScreenState.onOptions) StartCoroutine(OnBackButtonClick());
			else if(screenState == ScreenState.onAct1Menu || screenState == ScreenState.onAct2Menu || screenState == ScreenState.onAct3Menu || screenState == ScreenState.onAct4Menu) StartCoroutine(OnMenuButtonClick());
			}
		}
	
		// Maps the mouse onto the custom cursor. Example: on a 960x640 screen, a mouse at (480,
		// 320) gives fractions (0.5, 0.5), and a top-right corner at local (200, 150) puts the
		// cursor at (100, 75).
		if(!isTouchDevice){
			//the nested vector3 is the cursor position in percentage terms relative to view (0, 0) are bottom of corner of screen (1, 1) are top right of screen.
			Vector3 vectorTemp = Input.mousePosition;
			vectorTemp.x /= Screen.width;
			vectorTemp.y /= Screen.height;
			Vector3 localPositionNested = mouseCursorTransform.parent.InverseTransformPoint(mouseCursorTopRightTransform.position);
			mouseCursorTransform.localPosition = new Vector3(vectorTemp.x * localPositionNested.x, mouseCursorTransform.localPosition.y, mouseCursorTransform.localPosition.z);
			mouseCursorTransform.localPosition = new Vector3(mouseCursorTransform.localPosition.x, vectorTemp.y * localPositionNested.y, mouseCursorTransform.localPosition.z);
		}
		
		if(mouseButtonDown){
			if(Input.GetMouseButtonUp(0)){
				mouseButtonDown = false;
				// Screen.width / 10 is integer division, so on a 965-pixel-wide screen the
				// threshold is 96 pixels. A drag to the right shows the previous act, and the
				// state checks keep act 1 from going further left.
				if((Input.mousePosition.x - mouseButtonDownPosition.x) > (Screen.width / 10)){
					if(screenState == ScreenState.onAct2Menu || screenState == ScreenState.onAct3Menu || screenState == ScreenState.onAct4Menu) OnLeftArrowClick();
				}
				else if((Input.mousePosition.x - mouseButtonDownPosition.x) < -(Screen.width / 10)){
					// A drag to the left shows the next act, and act 4 is excluded. Releases with
					// less horizontal travel than the threshold do nothing here.
					if(screenState == ScreenState.onAct1Menu || screenState == ScreenState.onAct2Menu || screenState == ScreenState.onAct3Menu) OnRightArrowClick();
				}
				
			}
			
		}
		else{
			if(Input.GetMouseButtonDown(0)){
				mouseButtonDownPosition = Input.mousePosition;
				mouseButtonDown = true;
			}
		}
	}

	public virtual void OnPlayButtonClick (){
		soundManager.PlayMainMenuButtonSound();
		if(screenState == ScreenState.onMainMenu){
			int showingLevel = PlayerPrefs.GetInt("LevelProgress");
			// Opens the act holding the saved progress. For example, a LevelProgress of 25 falls
			// in 21–40, so act 2 is shown.
			ShowAct(showingLevel);
			if(PluginManager.manager) PluginManager.manager.ToggleBannerAd(true);
		}
	}
	
	/// <summary>
	/// A coroutine, so it must be started with StartCoroutine. The main row is hidden after 70% of
	/// the rotation, which is 0.35 s with the 0.5 s tweenTime.
	/// </summary>
	public virtual IEnumerator OnOptionsButtonClick (){
		soundManager.PlayMainMenuButtonSound();
		if(screenState == ScreenState.onMainMenu){
			Rotate(mainMenuButtonHolder, 277, tweenTime);
			creditsLabel.enabled = true;
			screenState = ScreenState.onOptions;
			NGUITools.SetActive(optionsButtonHolder, true);
			NGUITools.SetActive(backButton, true);
			UpdateOptionsLabels();
			AddFlurryLog("options button clicked");
			yield return new WaitForSeconds(tweenTime * 0.7f);
			NGUITools.SetActive(mainRowButtons, false);
		}
	}
	
	public virtual IEnumerator OnStoreButtonClick (){
		soundManager.PlayMainMenuButtonSound();
		if(screenState == ScreenState.onMainMenu){
			storeCoinsLabel.text = PlayerPrefs.GetInt("Coins").ToString();
			Rotate(mainMenuButtonHolder, 277, tweenTime);
			screenState = ScreenState.onStore;
			NGUITools.SetActive(storeButtonsHolder, true);
			NGUITools.SetActive(backButton, true);
			AddFlurryLog("store button clicked");
			yield return new WaitForSeconds(tweenTime * 0.7f);
			NGUITools.SetActive(mainRowButtons, false);
		}
	}
	
	public virtual IEnumerator OnBackButtonClick (){
		soundManager.PlayMainMenuButtonSound();
		// Rotates the holder back and shows the main row at once. The state changes only after the
		// wait, so the checks below still see the panel being left.
		Rotate(mainMenuButtonHolder, 355, tweenTime);
		NGUITools.SetActive(mainRowButtons,  true);
		yield return new WaitForSeconds(tweenTime * 0.7f);
		NGUITools.SetActive(backButton, false);
		if(screenState == ScreenState.onStore)
			NGUITools.SetActive(storeButtonsHolder, false);
		else if(screenState == ScreenState.onOptions){
			creditsLabel.enabled = false;
			NGUITools.SetActive(optionsButtonHolder, false);
		}
		screenState = ScreenState.onMainMenu;
	}
	
	/// <summary>
	/// Level ranges map to act pages: below 21 is act 1 (index 0), 21–40 act 2, 41–60 act 3, 61–80
	/// act 4. Example: 45 shows both arrows, tweens actHolders[2] to x 0, parks holders 0 and 1 on
	/// the left and holder 3 on the right.
	/// </summary>
	public virtual void ShowAct(int showingLevelNumber){
			ToggleMainMenuButtons(false);
			blackTransparentPlane.enabled = true;
			NGUITools.SetActive(menuButoon, true);
			// The arrows are only switched on here. OnMenuButtonClick and the arrow handlers
			// switch them off.
			if(showingLevelNumber >= 21) NGUITools.SetActive(leftArrow, true);
			if(showingLevelNumber < 61) NGUITools.SetActive(rightArrow, true);
			
			if(showingLevelNumber < 21){
				iTween.MoveTo(actHolders[0], new Hashtable(){{"x", 0}, {"time", tweenTime}});
				actHolders[1].transform.position = new Vector3(distanceBetweenActHolders, actHolders[1].transform.position.y, actHolders[1].transform.position.z);
				actHolders[2].transform.position = new Vector3(distanceBetweenActHolders, actHolders[2].transform.position.y, actHolders[2].transform.position.z);	
				actHolders[3].transform.position = new Vector3(distanceBetweenActHolders, actHolders[3].transform.position.y, actHolders[3].transform.position.z);	
				screenState = ScreenState.onAct1Menu;
			}
			else if(showingLevelNumber < 41){
				iTween.MoveTo(actHolders[1], new Hashtable(){{"x", 0}, {"time", tweenTime}});
				actHolders[0].transform.position = new Vector3(-distanceBetweenActHolders, actHolders[0].transform.position.y, actHolders[0].transform.position.z);
				actHolders[2].transform.position = new Vector3(distanceBetweenActHolders, actHolders[2].transform.position.y, actHolders[2].transform.position.z);	
				actHolders[3].transform.position = new Vector3(distanceBetweenActHolders, actHolders[3].transform.position.y, actHolders[3].transform.position.z);
				screenState = ScreenState.onAct2Menu;
			}
			else if(showingLevelNumber < 61){
				iTween.MoveTo(actHolders[2], new Hashtable(){{"x", 0}, {"time", tweenTime}});
				actHolders[0].transform.position = new Vector3(-distanceBetweenActHolders, actHolders[0].transform.position.y, actHolders[0].transform.position.z);
				actHolders[1].transform.position = new Vector3(-distanceBetweenActHolders, actHolders[1].transform.position.y, actHolders[1].transform.position.z);
				actHolders[3].transform.position = new Vector3(distanceBetweenActHolders, actHolders[3].transform.position.y, actHolders[3].transform.position.z);
				screenState = ScreenState.onAct3Menu;
			}
			else if(showingLevelNumber < 81){
				iTween.MoveTo(actHolders[3], new Hashtable(){{"x", 0}, {"time", tweenTime}});
				actHolders[0].transform.position = new Vector3(-distanceBetweenActHolders, actHolders[0].transform.position.y, actHolders[0].transform.position.z);
				actHolders[1].transform.position = new Vector3(-distanceBetweenActHolders, actHolders[1].transform.position.y, actHolders[1].transform.position.z);
				actHolders[2].transform.position = new Vector3(-distanceBetweenActHolders, actHolders[2].transform.position.y, actHolders[2].transform.position.z);	
				screenState = ScreenState.onAct4Menu;
			}
		// Banner ads are shown while an act page is open and hidden again in OnMenuButtonClick.
		if(PluginManager.manager) PluginManager.manager.ToggleBannerAd(true);
		
	}

	public virtual IEnumerator OnMenuButtonClick (){
		soundManager.PlayMainMenuButtonSound();
		// Act pages are numbered from the enum position of onAct1Menu; this assumes
		// onAct1Menu..onAct4Menu are consecutive values, so the result is the actHolders index
		// 0..3.
		int currentShowAct = (int)screenState;
		currentShowAct -= (int)ScreenState.onAct1Menu; 
		// Only the shown holder tweens back to the right. The others are snapped there, so every
		// holder is parked on the right afterwards, which is what ShowAct's act-1 branch expects.
		for(int i = 0; i < 4; i++){
			if(i == currentShowAct) iTween.MoveTo(actHolders[i], new Hashtable(){{"x", distanceBetweenActHolders}, {"time", tweenTime}});
			else actHolders[i].transform.position = new Vector3(distanceBetweenActHolders, actHolders[i].transform.position.y, actHolders[i].transform.position.z);
		}
		
		NGUITools.SetActive(menuButoon, false);
		NGUITools.SetActive(leftArrow, false);
		NGUITools.SetActive(rightArrow, false);
		// The state changes before the wait, so Escape and swipes already treat the screen as the
		// landing menu during the slide-out.
		screenState = ScreenState.onMainMenu;
		blackTransparentPlane.enabled = false;
		yield return new WaitForSeconds(tweenTime);
		ToggleMainMenuButtons(true);
		if(PluginManager.manager) PluginManager.manager.ToggleBannerAd(false);
	}
	
	public virtual void OnLeftArrowClick (){
		if(screenState != ScreenState.onMainMenu){
			soundManager.PlayMainMenuButtonSound();
			int currentShowAct = (int)screenState;
			currentShowAct -= (int)ScreenState.onAct1Menu;
			for(int i = 0; i < 4; i++){
				// Only the shown holder matches. The i > 0 check leaves act 1 in place, and the
				// previous holder slides in from the left, where ShowAct or an earlier right move
				// parked it.
				if(i == currentShowAct && i > 0){ 
					iTween.MoveTo(actHolders[i], new Hashtable(){{"x", distanceBetweenActHolders}, {"time", tweenTime}});
					iTween.MoveTo(actHolders[i - 1], new Hashtable(){{"x", 0}, {"time", tweenTime}});
					// Counts back from the holder index to the state with the same offset: moving
					// left from index 2 gives onAct2Menu, the second act page.
					screenState = ScreenState.onAct1Menu + i - 1;
				}
			}
			// Reaching act 1 removes the left arrow. Reaching act 3 from the left means the page
			// came from act 4, so the right arrow comes back.
			if(screenState == ScreenState.onAct1Menu) NGUITools.SetActive(leftArrow, false);
			if(screenState == ScreenState.onAct3Menu) NGUITools.SetActive(rightArrow, true);
		}
	}
	
	public virtual void OnRightArrowClick (){
		if(screenState != ScreenState.onMainMenu){
			soundManager.PlayMainMenuButtonSound();
			int currentShowAct = (int)screenState;
			currentShowAct -= (int)ScreenState.onAct1Menu;
			for(int i = 0; i <= 3; i++){
				// The current holder slides out to the left and the next one slides in from its
				// parked place on the right.
				if(i == currentShowAct && i < 3){ 
					iTween.MoveTo(actHolders[i], new Hashtable(){{"x", -distanceBetweenActHolders}, {"time", tweenTime}});
					iTween.MoveTo(actHolders[i + 1], new Hashtable(){{"x", 0}, {"time", tweenTime}});
					// Moving right from index 1 gives onAct3Menu, the third act page; the i < 3
					// guard keeps the last page from reading past actHolders[3].
					screenState = ScreenState.onAct1Menu + i + 1;
				}
			}
			// Reaching act 4 removes the right arrow. Reaching act 2 means the page came from act
			// 1, so the left arrow comes back.
			if(screenState == ScreenState.onAct4Menu) NGUITools.SetActive(rightArrow, false);
			if(screenState == ScreenState.onAct2Menu) NGUITools.SetActive(leftArrow, true);
		}
	}
	
	public virtual void ToggleMainMenuButtons(bool state){
		if(state){
			NGUITools.SetActive(title, true);
			NGUITools.SetActive(mainMenuButtonHolder, true);
		}
		else{ 
			NGUITools.SetActive(title, false);
			NGUITools.SetActive(mainMenuButtonHolder, false);
		}
	}

	public virtual void OnSoundButtonClick (GameObject button){
		// Toggles between 1 and 0. A missing key reads as 0, so the first click turns sound on.
		// Save writes the change to disk at once.
		if(PlayerPrefs.GetInt("AudioEnabled") == 1){
			PlayerPrefs.SetInt("AudioEnabled", 0);
			soundButtonLabel.text = "Sound: OFF";
			soundManager.audioEnabled = false;
		}
		else{
			PlayerPrefs.SetInt("AudioEnabled", 1);
			soundButtonLabel.text = "Sound: ON";
			soundManager.audioEnabled = true;
		}
		PlayerPrefs.Save();
	}
	
	public virtual void OnMusicButtonClick (GameObject button){
		if(PlayerPrefs.GetInt("MusicEnabled") == 1){
			PlayerPrefs.SetInt("MusicEnabled", 0);
			musicButtonLabel.text = "Music: OFF";
			// Checks isPlaying before stopping or playing, so the theme is not restarted from the
			// beginning.
			if(themeMusic.isPlaying) themeMusic.Stop();
		}
		else{
			PlayerPrefs.SetInt("MusicEnabled", 1);
			musicButtonLabel.text = "Music: ON";
			if(!themeMusic.isPlaying) themeMusic.Play();
		}
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Called when the options panel opens, so the labels match the stored values and not what was
	/// last shown.
	/// </summary>
	public virtual void UpdateOptionsLabels(){
		if(PlayerPrefs.GetInt("AudioEnabled") == 1) soundButtonLabel.text = "Sound: ON";
		else soundButtonLabel.text = "Sound: OFF";
		
		if(PlayerPrefs.GetInt("MusicEnabled") == 1) musicButtonLabel.text = "Music: ON";
		else musicButtonLabel.text = "Music: OFF";
	}

	public virtual void OnDisableAdsButtonClicked (){
		soundManager.PlayMainMenuButtonSound();
		// Each store button plays the click sound, requests a purchase by product id through
		// PluginManager, and logs the click. Purchases and logs are skipped when no
		// PluginManager.manager exists.
		if(PluginManager.manager) PluginManager.manager.PurchaseItem("disableads");
		AddFlurryLog("disable ads button clicked");
	}
	
	public virtual void OnBuy50CoinsButtonClicked (){
		soundManager.PlayMainMenuButtonSound();
		if(PluginManager.manager) PluginManager.manager.PurchaseItem("buy50coins");
		AddFlurryLog("buy 50 conis button clicked");
	}
	
	public virtual void OnBuy150CoinsButtonClicked (){
		soundManager.PlayMainMenuButtonSound();
		if(PluginManager.manager) PluginManager.manager.PurchaseItem("buy150coins");
		AddFlurryLog("buy 150 conis button clicked");
	}

	public virtual void OnMoreGamesButtonClick (){
		soundManager.PlayMainMenuButtonSound();
		// Each link button opens an external page through Application.OpenURL and then logs the
		// click for analytics.
		Application.OpenURL("market://search?q=pub:examplestudio");
		AddFlurryLog("more games button clicked");
	}
	
	public virtual void OnFacebookButtonClick (){
		soundManager.PlayMainMenuButtonSound();
		Application.OpenURL("http://www.facebook.com/pages/Example-Studio/000000000000000");
		AddFlurryLog("facebook button clicked");
	}
	
	public virtual void OnTwitterButtonClick (){
		soundManager.PlayMainMenuButtonSound();
		Application.OpenURL("http://twitter.com/ExampleStudio");
		AddFlurryLog("twitter button clicked");
	}
	
	public virtual void OnGooglePlusButtonClick (){
		soundManager.PlayMainMenuButtonSound();
		Application.OpenURL("http://plus.google.com/u/0/b/000000000000000000000/000000000000000000000/");
		AddFlurryLog("googleplus button clicked");
	}
	
	public virtual void OnTotalParkingButtonClick (){
		soundManager.PlayMainMenuButtonSound();
		Application.OpenURL("market://details?id=com.examplestudio.totalparking");
		AddFlurryLog("TotalParking button clicked");
	}
	
	public virtual void Rotate (GameObject gO, float yRotation, float time){
		Vector3 rotation = new Vector3(0, yRotation, 0);
		// iTween.RotateTo tweens to an absolute rotation, so calling it with 277 and then 355
		// moves the holder between two fixed angles rather than adding angles.
		iTween.RotateTo(gO, new Hashtable(){{"rotation", rotation}, {"time", time}});
	}
	
	public virtual void SetLevelLocks(){
		// i is the 1-based level number. Level i is unlocked when i - 1 <= LevelProgress. Example:
		// a progress of 3 unlocks levels 1–4 with their numbers, and the rest get the locked
		// sprite and no label. levelButtonLabels must be at least as long as levelButtonBGs.
		for(int i = 1; i <= levelButtonBGs.Length; i++){
			if((i-1) <= PlayerPrefs.GetInt("LevelProgress")){
				levelButtonBGs[i-1].spriteName = levelSelectionString;
				levelButtonLabels[i-1].text = i.ToString();
			}
			else{
				levelButtonBGs[i-1].spriteName = lockedLevelString;
				levelButtonLabels[i-1].text = string.Empty;
			}
		}
	}
	
	public virtual void BannerAdLoaded (){
		print("Robin, Banner Ad loaded from server");
		// When an ad arrives, it is shown only if an act page is open, and hidden on every other
		// screen.
		switch(screenState){
		case ScreenState.onAct1Menu: case ScreenState.onAct2Menu: case ScreenState.onAct3Menu: case ScreenState.onAct4Menu:
			if(PluginManager.manager) PluginManager.manager.ToggleBannerAd(true);
		break;
		default:
			if(PluginManager.manager) PluginManager.manager.ToggleBannerAd(false);
			break;
		}
	}
	
	public virtual void UpdateCoinCount (){
		SoundManager.soundManager.PlayCoinSound();
		storeCoinsLabel.text = PlayerPrefs.GetInt("Coins").ToString();
		// Shows the stored coin total and punches the label's scale for 0.5 s, ignoring timeScale.
		iTween.PunchScale(storeCoinsLabel.gameObject, new Hashtable(){{"amount",  new Vector3(0.01f, 0.01f, 0)}, {"islocal", true}, {"time", 0.5f}, {"ignoretimescale", true}});
	}
	
	public virtual IEnumerator LevelButtonClicked (GameObject button){
		// Clicks are ignored unless the button's parent has a local x within 10 of -62.615. For
		// example, a parent at -60 passes and one at -80 does not.
		if(Mathf.Abs(button.transform.parent.transform.localPosition.x + 62.615f) < 10){
			// The button's name must be its level number. int.Parse throws for any other name.
			int levelNumber = int.Parse(button.name);
			int levelProgress = PlayerPrefs.GetInt("LevelProgress");
			if((levelNumber - 1) <= levelProgress){
				soundManager.PlayLevelButtonSound();
				((UISprite)button.GetComponentInChildren(typeof(UISprite))).spriteName = "level_selection_shots"; 
				// Waits one tweenTime so the changed sprite is visible before the progress dialog
				// opens and the scene starts loading.
				yield return new WaitForSeconds(tweenTime);
				EtceteraAndroid.showProgressDialog("Loading ... ", "Please Wait");
				// Levels 1, 21 and 41 open intro scenes. Every other level loads a scene named
				// "Level" plus the button name, for example "Level7".
				if(levelNumber == 1)
					Application.LoadLevel("Act1Intro");
				else if( levelNumber == 21)
					Application.LoadLevel("Act2Intro");
				else if ( levelNumber == 41)
					Application.LoadLevel("Act3Intro");
				else
					Application.LoadLevel("Level" + button.name);
			}
		}
	}
	
	public virtual void AddFlurryLog (string log){
		// Forwards to PluginManager only when its manager exists; otherwise the log is dropped.
		if(PluginManager.manager) PluginManager.manager.AddFlurryLog(log);
	}
	
	public virtual void AddFlurryLogWithParameters (string log, string parameterKey, string parameterValue){
		if(PluginManager.manager) PluginManager.manager.AddFlurryLogWithParameters(log, parameterKey, parameterValue);
	}
	
	public virtual void Main (){
	}
}
