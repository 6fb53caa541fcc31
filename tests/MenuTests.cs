/*
 * Drives the menu scene through the host's simulated frames and checks the main menu script's
 * screen states, act pages, options, store, links, level buttons and exit prompt, along with the
 * splash screen and the sound and plugin managers it works with. Each test starts from Scene.Reset
 * and Menu.Build, then calls handlers directly or feeds keys and mouse input through Host before
 * advancing time with Scene.Frames. Screen state and the act level to show are static on
 * MainMenuControlScript, so a test sets them before Build when it needs a starting page.
 */
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests
{
    /// <summary>
    /// Holds Escape for one frame and releases it in the next, so the press and the release each
    /// land in their own simulated frame.
    /// </summary>
    static void Escape()
    {
        Host.Hold(KeyCode.Escape, true);
        Host.Frame(Scene.Frame);
        Host.Hold(KeyCode.Escape, false);
        Host.Frame(Scene.Frame);
    }

    [Fact]
    public void SplashFadesThenSwapsListenersStartsMusicAndSoundAndRemovesItself()
    {
        Scene.Reset("Menu");
        PlayerPrefs.SetInt("MusicEnabled", 1);
        // A first-launch build, so the splash runs; Build leaves the UI camera and the camera
        // listener off for the splash to switch on.
        Menu m = Menu.Build(false);
        Scene.Frames(2.9f);
        // Just under three seconds in, the splash renderer's blue channel is still 1 and the UI
        // camera is still off.
        Assert.Equal(1, m.splash.splashRenderer.material.color.b);
        Assert.False(m.control.uICamera.enabled);
        Scene.Frames(3);
        // Compared with == rather than Assert.Null because UnityEngine.Object's equality reports a
        // destroyed object as null while the reference itself stays set, which is why the splash's
        // listener can still be read below.
        Assert.True(m.splash == null);
        Assert.True(m.control.cameraAudiosListener.enabled);
        Assert.False(m.splash.thisAudioListener.enabled);
        Assert.True(m.control.themeMusic.isPlaying);
        Assert.True(SoundManager.soundManager.audioEnabled);
        Assert.True(m.control.uICamera.enabled);
    }

    [Fact]
    public void ComingBackFromALevelKeepsTheSoundManagerAndReopensItsActPage()
    {
        Scene.Reset("Menu");
        PlayerPrefs.SetInt("MusicEnabled", 1);
        PlayerPrefs.SetInt("LevelProgress", 2);
        // Level 25 falls in the 21 to 40 range, so a returning build should reopen on the act 2
        // page.
        MainMenuControlScript.showActLevelNumber = 25;
        Menu m = Menu.Build(true);
        Assert.True(m.splash == null);
        // Build instantiated one SoundManager before the scene, as if it had survived the level,
        // so the menu must reuse it rather than spawn a second.
        Assert.Single(Object.FindObjectsOfType(typeof(SoundManager)));
        Assert.True(m.control.uICamera.enabled && m.control.themeMusic.isPlaying && SoundManager.soundManager.audioEnabled);
        Assert.Equal(ScreenState.onAct2Menu, MainMenuControlScript.screenState);
        // With progress 2, the first three of the four buttons show their numbers, and the third
        // still uses the open sprite; the fourth is blank and uses the locked sprite.
        Assert.Equal(new[] { "1", "2", "3", "" }, System.Array.ConvertAll(m.control.levelButtonLabels, l => l.text));
        Assert.Equal("lockedLevel", m.control.levelButtonBGs[3].spriteName);
        Assert.Equal("level_selection", m.control.levelButtonBGs[2].spriteName);
    }

    [Fact]
    public void FirstLaunchCreatesTheSoundManagerAndStaysOnTheMainMenu()
    {
        Scene.Reset("Menu");
        // The requested act level is set before a first-launch build to check that it is cleared
        // to -1 and ignored, leaving the main menu and the splash in place.
        MainMenuControlScript.showActLevelNumber = 25;
        Menu m = Menu.Build(false);
        // Unity names an instantiated copy after its prefab with a (Clone) suffix, so this finds
        // the SoundManager the menu spawned.
        Assert.NotNull(GameObject.Find("SoundManager(Clone)"));
        Assert.Equal(-1, MainMenuControlScript.showActLevelNumber);
        Assert.Equal(ScreenState.onMainMenu, MainMenuControlScript.screenState);
        Assert.False(m.splash == null);
    }

    [Fact]
    public void PlayArrowsSwipesAndEscapeMoveBetweenActPagesWithTheBannerOnlyOnThem()
    {
        Scene.Reset("Menu");
        PlayerPrefs.SetInt("LevelProgress", 30);
        Menu m = Menu.Build(true);
        // Progress 30 lies in the 21 to 40 range, so Play opens the act 2 page and shows the
        // banner.
        m.control.OnPlayButtonClick();
        Assert.Equal(ScreenState.onAct2Menu, MainMenuControlScript.screenState);
        Assert.True(BannerAd.showing);
        // After one second of sliding, the act 2 holder is centred at x 0 and act 1 sits 2 units
        // to its left, checked to three decimal places.
        Scene.Frames(1);
        Assert.Equal(0, m.control.actHolders[1].transform.position.x, 3);
        Assert.Equal(-2, m.control.actHolders[0].transform.position.x, 3);

        m.control.OnRightArrowClick();
        Assert.Equal(ScreenState.onAct3Menu, MainMenuControlScript.screenState);
        m.control.OnLeftArrowClick();
        Assert.Equal(ScreenState.onAct2Menu, MainMenuControlScript.screenState);

        // A 400-pixel leftward drag with Fire1 pressed and released in separate frames counts as a
        // swipe to the next page.
        Host.MoveMouse(900, 400);
        Host.Hold("Fire1", true);
        Host.Frame(Scene.Frame);
        Host.MoveMouse(500, 400);
        Host.Hold("Fire1", false);
        Host.Frame(Scene.Frame);
        Assert.Equal(ScreenState.onAct3Menu, MainMenuControlScript.screenState);

        // Reloading the banner while an act page is open shows it again.
        BannerAd.showing = false;
        BannerAd.Load();
        Assert.True(BannerAd.showing);

        Escape();
        Assert.Equal(ScreenState.onMainMenu, MainMenuControlScript.screenState);
        // 0.6 seconds after returning to the main menu the banner is hidden, and a later load
        // keeps it hidden even with showing forced true.
        Scene.Frames(0.6f);
        Assert.False(BannerAd.showing);
        Assert.True(m.control.title.activeSelf && m.control.mainMenuButtonHolder.activeSelf);
        Assert.False(m.control.menuButoon.activeSelf);
        BannerAd.showing = true;
        BannerAd.Load();
        Assert.False(BannerAd.showing);
    }

    [Fact]
    public void ActPagesFollowTheLevelRanges()
    {
        Scene.Reset("Menu");
        Menu m = Menu.Build(true);
        // Pairs each boundary level with the page it must open: up to 20 act 1, 21 to 40 act 2, 41
        // to 60 act 3, and 61 to 80 act 4.
        int[] levels = { 20, 21, 40, 41, 60, 61, 80 };
        ScreenState[] pages = { ScreenState.onAct1Menu, ScreenState.onAct2Menu, ScreenState.onAct2Menu, ScreenState.onAct3Menu, ScreenState.onAct3Menu, ScreenState.onAct4Menu, ScreenState.onAct4Menu };
        for (int i = 0; i < levels.Length; i++)
        {
            m.control.ShowAct(levels[i]);
            Assert.Equal(pages[i], MainMenuControlScript.screenState);
        }
        // The arrows stop at the ends: right on act 4 and left on act 1 leave the page unchanged,
        // and the left arrow is hidden on act 1.
        m.control.OnRightArrowClick();
        Assert.Equal(ScreenState.onAct4Menu, MainMenuControlScript.screenState);
        m.control.ShowAct(1);
        m.control.OnLeftArrowClick();
        Assert.Equal(ScreenState.onAct1Menu, MainMenuControlScript.screenState);
        Assert.False(m.control.leftArrow.activeSelf);
    }

    [Fact]
    public void OptionsToggleSoundAndMusicWithTheirLabelsAndSavedPrefs()
    {
        Scene.Reset("Menu");
        Menu m = Menu.Build(true);
        // The options and back handlers are coroutines, so they are started on the control and
        // given 0.4 seconds to finish.
        m.control.StartCoroutine(m.control.OnOptionsButtonClick());
        Scene.Frames(0.4f);
        Assert.False(m.control.mainRowButtons.activeSelf);
        Assert.Equal(ScreenState.onOptions, MainMenuControlScript.screenState);
        Assert.True(m.control.optionsButtonHolder.activeSelf);
        // Reset stores AudioEnabled as 1 but no MusicEnabled, so sound starts on and music off.
        Assert.Equal("Sound: ON", m.control.soundButtonLabel.text);
        Assert.Equal("Music: OFF", m.control.musicButtonLabel.text);

        // With null passed as the clicked object, each toggle must flip its label, the live sound
        // or music state and its saved pref.
        m.control.OnSoundButtonClick(null);
        Assert.Equal("Sound: OFF", m.control.soundButtonLabel.text);
        Assert.False(SoundManager.soundManager.audioEnabled);
        Assert.Equal(0, PlayerPrefs.GetInt("AudioEnabled"));
        m.control.OnMusicButtonClick(null);
        Assert.Equal("Music: ON", m.control.musicButtonLabel.text);
        Assert.True(m.control.themeMusic.isPlaying);
        m.control.OnMusicButtonClick(null);
        Assert.False(m.control.themeMusic.isPlaying);
        Assert.Equal(0, PlayerPrefs.GetInt("MusicEnabled"));

        m.control.StartCoroutine(m.control.OnBackButtonClick());
        Scene.Frames(0.4f);
        Assert.Equal(ScreenState.onMainMenu, MainMenuControlScript.screenState);
        Assert.False(m.control.optionsButtonHolder.activeSelf);
        Assert.True(m.control.mainRowButtons.activeSelf);
    }

    [Fact]
    public void StorePurchasesChangeNothingUnpaidAndAddCoinsOrRemoveAdsWhenPaid()
    {
        Scene.Reset("Menu");
        Menu m = Menu.Build(true);
        m.control.StartCoroutine(m.control.OnStoreButtonClick());
        // With no coins stored the label reads 0, and unpaid billing answers leave both the Coins
        // and AdsDisabled prefs at 0.
        Assert.Equal("0", m.control.storeCoinsLabel.text);
        m.control.OnBuy50CoinsButtonClicked();
        m.control.OnDisableAdsButtonClicked();
        Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(0, PlayerPrefs.GetInt("AdsDisabled"));

        // Once billing answers paid, 50 and then 150 coins add up to 200, and after ads are
        // disabled even a direct request to show the banner leaves it hidden.
        StoreBilling.answerPaid = true;
        m.control.OnBuy50CoinsButtonClicked();
        Assert.Equal("50", m.control.storeCoinsLabel.text);
        Assert.True(SoundManager.soundManager.coinSound.isPlaying);
        m.control.OnBuy150CoinsButtonClicked();
        Assert.Equal(200, PlayerPrefs.GetInt("Coins"));
        m.control.OnDisableAdsButtonClicked();
        PluginManager.manager.ToggleBannerAd(true);
        Assert.False(BannerAd.showing);
        Assert.Contains("buy 150 conis button clicked", Analytics.events);
    }

    [Fact]
    public void ASecondPluginManagerRemovesItself()
    {
        Scene.Reset("Menu");
        Menu.Build(true);
        PluginManager first = PluginManager.manager;
        // A PluginManager added after the first has registered destroys itself within one frame,
        // and the static manager still points at the first.
        PluginManager second = Scene.Add<PluginManager>("PluginManager");
        Host.Frame(Scene.Frame);
        Assert.True(second == null);
        Assert.Same(first, PluginManager.manager);
    }

    [Fact]
    public void LinksOpenTheirAddresses()
    {
        Scene.Reset("Menu");
        MainMenuControlScript c = Menu.Build(true).control;
        // Each handler is checked by the address it passes to the host's URL opener, which records
        // only the last one; the twitter click must also log an analytics event.
        c.OnMoreGamesButtonClick();
        Assert.Equal("market://search?q=pub:examplestudio", Host.openedURL);
        c.OnFacebookButtonClick();
        Assert.Equal("http://www.facebook.com/pages/Example-Studio/000000000000000", Host.openedURL);
        c.OnTwitterButtonClick();
        Assert.Equal("http://twitter.com/ExampleStudio", Host.openedURL);
        c.OnGooglePlusButtonClick();
        Assert.Equal("http://plus.google.com/u/0/b/000000000000000000000/000000000000000000000/", Host.openedURL);
        c.OnTotalParkingButtonClick();
        Assert.Equal("market://details?id=com.examplestudio.totalparking", Host.openedURL);
        Assert.Contains("twitter button clicked", Analytics.events);
    }

    [Fact]
    public void ALockedLevelIsRefusedAndAnOpenOneLoadsBehindTheLoadingDialog()
    {
        Scene.Reset("Menu");
        Menu m = Menu.Build(true);
        // Reset left progress at 0, so button 2 is locked and a full second later the Menu scene
        // is still loaded.
        m.control.StartCoroutine(m.control.LevelButtonClicked(GameObject.Find("2")));
        Scene.Frames(1);
        Assert.Equal("Menu", Application.loadedLevelName);
        // Button 1 switches to the pressed sprite at once; 0.6 seconds later the loading dialog is
        // up and the act 1 intro has loaded.
        m.control.StartCoroutine(m.control.LevelButtonClicked(GameObject.Find("1")));
        Assert.Equal("level_selection_shots", m.control.levelButtonBGs[0].spriteName);
        Scene.Frames(0.6f);
        Assert.Equal("Loading ...  Please Wait", EtceteraAndroid.progressDialog);
        Assert.Equal("Act1Intro", Application.loadedLevelName);
    }

    [Fact]
    public void LevelButtonsOpenTheActIntrosOrTheirOwnLevel()
    {
        // Buttons 21 and 41 begin acts 2 and 3 and open those intros, while button 5 loads its own
        // level; progress 60 unlocks all three.
        string[] buttons = { "21", "41", "5" };
        string[] scenes = { "Act2Intro", "Act3Intro", "Level5" };
        for (int i = 0; i < 3; i++)
        {
            Scene.Reset("Menu");
            PlayerPrefs.SetInt("LevelProgress", 60);
            Menu m = Menu.Build(true);
            // Build makes only buttons 1 to 4, so each extra button is made under the Buttons page
            // with just a UISprite, after a fresh reset each round.
            GameObject button = new GameObject(buttons[i]);
            button.transform.parent = GameObject.Find("Buttons").transform;
            button.AddComponent<UISprite>();
            m.control.StartCoroutine(m.control.LevelButtonClicked(button));
            Scene.Frames(0.6f);
            Assert.Equal(scenes[i], Application.loadedLevelName);
        }
    }

    [Fact]
    public void EscapeOnTheMainMenuAsksToExitAndYesQuits()
    {
        Scene.Reset("Menu");
        Menu.Build(true);
        // Waits 1.1 seconds before the first Escape; the prompt is tracked through PluginManager's
        // message state, which must read Quit.
        Scene.Frames(1.1f);
        Escape();
        Assert.Equal("Quit", PluginManager.etceteraMessageState);
        Assert.StartsWith("Exit the Game?", EtceteraAndroid.alert);
        // No leaves the game running; a second Escape asks again, and Yes then requests the quit.
        EtceteraAndroid.PressAlertButton("No");
        Assert.False(Host.quitRequested);
        Escape();
        EtceteraAndroid.PressAlertButton("Yes");
        Assert.True(Host.quitRequested);
    }
}
