/*
 * Test scaffolding that builds the level and menu scenes the game scripts look up, resets the
 * static state they share, and turns world points into mouse input for the host's simulated
 * frames. Reset clears prefs and the static flags before each test, and the assembly attribute
 * turns off parallel runs because those statics and the host are shared. Level.Build and
 * Menu.Build create their objects inside Host.Build and then run one frame, so the scripts have
 * started before a test inspects them. Fill and SoundManagerPrefab use reflection to give a
 * component's public fields objects of their own.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds the scenes the scripts look up and plays them through the host.</summary>
static class Scene
{
    /// <summary>
    /// Seconds per simulated frame, 50 a second; Frames and each single-frame step here use it.
    /// </summary>
    public const float Frame = 0.02f;

    /// <summary>
    /// AudioEnabled is stored as 1 after the wipe so sound starts on, and each static the scripts
    /// keep between scenes goes back to its default so no test sees another's state.
    /// </summary>
    public static void Reset(string level)
    {
        Host.Reset(level);
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("AudioEnabled", 1);
        BannerAd.showing = false;
        StoreBilling.answerPaid = false;
        Analytics.events.Clear();
        EtceteraAndroid.progressDialog = EtceteraAndroid.alert = null;
        HUDScript.restartAndShowSolution = false;
        CannonBehaviourScript.firstShotFired = CannonBehaviourScript.oneOftheCannonsAiming = false;
        MainMenuControlScript.showActLevelNumber = -1;
        MainMenuControlScript.screenState = ScreenState.onMainMenu;
        // A 1280 by 800 screen gives Point an aspect ratio of 1.6.
        Screen.width = 1280;
        Screen.height = 800;
    }

    public static GameObject Make(string name, string tag, int layer, Vector3 position, Vector3 scale)
    {
        GameObject go = new GameObject(name) { tag = tag, layer = layer };
        go.transform.position = position;
        go.transform.localScale = scale;
        return go;
    }

    public static GameObject Tile(string name, string tag, Vector3 position)
    {
        // A thin 0.04 by 0.2 by 0.04 box on layer 12 with a collider and rigidbody; Level.Build
        // uses it for dominoes, junction parts and the red and pink tiles.
        GameObject go = Make(name, tag, 12, position, new Vector3(0.04f, 0.2f, 0.04f));
        go.AddComponent<Collider>();
        go.AddComponent<Rigidbody>();
        return go;
    }

    /// <summary>Gives every empty object, transform, component and material field a new one of its own.</summary>
    public static T Fill<T>(T c) where T : Component
    {
        // Only public instance fields are walked, and a field that is already set is kept, so
        // callers assign the objects they need before calling Fill.
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.GetValue(c) != null) continue;
            // Transform is tested before the general component case, so the field gets the
            // transform the new GameObject already has; arrays, strings and value types match no
            // branch and are left alone.
            if (f.FieldType == typeof(GameObject)) f.SetValue(c, new GameObject(f.Name));
            else if (f.FieldType == typeof(Transform)) f.SetValue(c, new GameObject(f.Name).transform);
            else if (f.FieldType == typeof(Material)) f.SetValue(c, new Material());
            else if (typeof(Component).IsAssignableFrom(f.FieldType)) f.SetValue(c, new GameObject(f.Name).AddComponent(f.FieldType));
        }
        return c;
    }

    public static T Add<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    /// <summary>A SoundManager prefab with a source for each sound and two for each pool.</summary>
    public static GameObject SoundManagerPrefab(bool touch = false)
    {
        // Every AudioSource field gets its own source and every AudioSource array a fresh pair,
        // all on the prefab object itself.
        GameObject go = Host.MakePrefab(new GameObject("SoundManager"));
        SoundManager sm = go.AddComponent<SoundManager>();
        sm.isTouchDevice = touch;
        foreach (FieldInfo f in typeof(SoundManager).GetFields())
            if (f.FieldType == typeof(AudioSource)) f.SetValue(sm, go.AddComponent<AudioSource>());
            else if (f.FieldType == typeof(AudioSource[])) f.SetValue(sm, new[] { go.AddComponent<AudioSource>(), go.AddComponent<AudioSource>() });
        return go;
    }

    public static void Frames(float seconds) { Host.Run(seconds, Frame); }

    /// <summary>Moves the mouse to the pixel where the main camera sees the point.</summary>
    public static void Point(Vector3 world)
    {
        Transform cam = Camera.main.transform;
        // Puts the point in the camera's own axes: x to the right, y up and z the distance ahead.
        Vector3 l = Quaternion.Inverse(cam.rotation) * (world - cam.position);
        // The tangent of 30 degrees, half of a 60-degree vertical field of view; the horizontal
        // half-width is that times the aspect ratio.
        float tan = (float)Math.Tan(Math.PI / 6);
        // Example: the level camera sits at (0,2,0) looking straight down, so the ground origin
        // becomes (0,0,2) in camera axes and the mouse lands at the screen centre, (640,400).
        Host.MoveMouse((l.x / l.z / (tan * Screen.width / Screen.height) + 1) * Screen.width / 2, (l.y / l.z / tan + 1) * Screen.height / 2);
    }

    /// <summary>
    /// Moves first and then holds Fire1 for a frame, so the press is seen at the new position;
    /// Release lets go in a frame of its own.
    /// </summary>
    public static void Press(Vector3 world)
    {
        Point(world);
        Host.Hold("Fire1", true);
        Host.Frame(Frame);
    }

    public static void Release()
    {
        Host.Hold("Fire1", false);
        Host.Frame(Frame);
    }

    public static void Tap(Vector3 world)
    {
        Press(world);
        Release();
    }

    /// <summary>Presses at the first point, drags through the others in small steps and releases.</summary>
    public static void Stroke(params Vector3[] points)
    {
        Press(points[0]);
        for (int i = 1; i < points.Length; i++)
        {
            // One step per 0.02 world units, rounded up: a 0.1 segment takes 5 frames and the last
            // lands exactly on the point, while a zero-length segment adds none.
            int steps = (int)Math.Ceiling(Vector3.Distance(points[i - 1], points[i]) / 0.02f);
            for (int s = 1; s <= steps; s++)
            {
                Point(Vector3.Lerp(points[i - 1], points[i], s / (float)steps));
                Host.Frame(Frame);
            }
        }
        Release();
    }

    /// <summary>A point on the ground's top face.</summary>
    public static Vector3 Ground(float x, float z) { return new Vector3(x, 0.005f, z); }

    public static GameObject[] Dominoes() { return GameObject.FindGameObjectsWithTag("Domino"); }
}

/// <summary>
/// A level scene as the scripts look it up: the main camera, the ground with MouseScript on layer 8,
/// GameControl with its SoundManager prefab, the HUD, LevelControl, and a red and a pink tile far off.
/// </summary>
class Level
{
    public HUDScript hud;
    public LevelControl control;
    public MouseScript mouse;
    public GameObject camera, red, pink, soundManagerPrefab;

    /// <summary>
    /// extra runs last inside the build, so it can add or change objects before the first frame
    /// starts the scripts.
    /// </summary>
    public static Level Build(int number, int dominos = 20, int balls = 0, bool touch = false, Action<Level> extra = null)
    {
        Level l = new Level();
        Host.Build(() =>
        {
            l.soundManagerPrefab = Scene.SoundManagerPrefab(touch);
            // Prefabs the scripts instantiate: a domino with DominoBehaviour, a junction holding a
            // kinematic part and a Particles child, and an eraser with a particle emitter.
            GameObject domino = Host.MakePrefab(Scene.Tile("Domino", "Domino", Vector3.zero));
            domino.AddComponent<DominoBehaviour>();
            GameObject junction = Host.MakePrefab(new GameObject("DominoJunction"));
            GameObject part = Scene.Tile("Part", "Untagged", Vector3.zero);
            part.rigidbody.isKinematic = true;
            part.transform.parent = junction.transform;
            new GameObject("Particles").transform.parent = junction.transform;
            GameObject eraser = Host.MakePrefab(new GameObject("Eraser"));
            eraser.AddComponent<ParticleEmitter>();

            // Two units above the origin and pitched 90 degrees, so the camera looks straight down
            // at the ground.
            l.camera = Scene.Make("Camera", "MainCamera", 0, new Vector3(0, 2, 0), Vector3.one);
            l.camera.transform.rotation = Quaternion.Euler(90, 0, 0);
            l.camera.AddComponent<Camera>();
            l.camera.AddComponent<CameraMovementScript>().movementSpeed = 1;

            // A 20 by 20 ground, 0.01 thick, on layer 8 and carrying MouseScript; its top face is
            // at y 0.005, where Ground puts points.
            GameObject ground = Scene.Make("Ground", "Untagged", 8, Vector3.zero, new Vector3(20, 0.01f, 20));
            ground.AddComponent<Collider>();
            l.mouse = ground.AddComponent<MouseScript>();
            l.mouse.domino = domino;
            l.mouse.dominoJunction = junction;
            l.mouse.eraser = eraser;

            Scene.Add<GameControl>("GameControl").soundManagerPrefab = l.soundManagerPrefab;

            // Fill supplies the HUD's objects; the dialogs and tip holder start inactive, and the
            // 18 tip crosses are set by hand because Fill leaves arrays alone.
            l.hud = Scene.Fill(Scene.Add<HUDScript>("HUD"));
            l.hud.joyStickRadius = 100;
            l.hud.tipHolder.SetActive(false);
            l.hud.successDialog.SetActive(false);
            l.hud.failureDialog.SetActive(false);
            l.hud.tipCrosses = new GameObject[18];
            for (int i = 0; i < 18; i++) l.hud.tipCrosses[i] = new GameObject("TipCross" + i);

            l.control = Scene.Add<LevelControl>("LevelControl");
            l.control.levelNumber = number;
            l.control.dominosCount = dominos;
            l.control.cannonBallsCount = balls;
            // The next scene is named from the level number, so level 5 points at Level6.
            l.control.nextLevelName = "Level" + (number + 1);
            l.control.successWaitTime = 1;
            l.control.tutorialTexts = new[] { "tip 1", "tip 2", "tip 3" };
            l.control.tipAtlases = new[] { Scene.Add<UIAtlas>("Atlas1"), Scene.Add<UIAtlas>("Atlas2"), Scene.Add<UIAtlas>("Atlas3") };

            l.red = Scene.Tile("RedDomino", "RedDomino", new Vector3(3, 0.1f, 3));
            l.pink = Scene.Tile("PinkDomino", "PinkDomino", new Vector3(-3, 0.1f, 3));
            if (extra != null) extra(l);
        });
        Host.Frame(Scene.Frame);
        return l;
    }
}

/// <summary>The menu scene: MainMenuControlScript with every object it looks up, the splash and PluginManager.</summary>
class Menu
{
    public MainMenuControlScript control;
    public SplashScreenControl splash;

    /// <summary>
    /// returning instantiates a touch SoundManager before the scene is built, as if one had
    /// survived a level; buttons sets how many level buttons the act 1 page holds.
    /// </summary>
    public static Menu Build(bool returning, int buttons = 4)
    {
        Menu m = new Menu();
        if (returning)
            Object.Instantiate(Scene.SoundManagerPrefab(true), Vector3.zero, Quaternion.identity);
        Host.Build(() =>
        {
            Scene.Add<PluginManager>("PluginManager");
            m.control = Scene.Add<MainMenuControlScript>("MainMenuControl");
            m.control.soundManagerPrefab = Scene.SoundManagerPrefab(true);
            m.splash = Scene.Fill(Scene.Add<SplashScreenControl>("Splash"));
            m.control.splashScreen = m.splash.gameObject;
            m.control.actHolders = new GameObject[4];
            for (int i = 0; i < 4; i++) m.control.actHolders[i] = new GameObject("Act" + (i + 1));
            m.control.levelButtonBGs = new UISprite[buttons];
            m.control.levelButtonLabels = new UILabel[buttons];
            // Buttons are named 1, 2, 3 and so on under a Buttons page in the act 1 holder, so
            // GameObject.Find reaches a button by its level number.
            GameObject page = new GameObject("Buttons");
            page.transform.parent = m.control.actHolders[0].transform;
            page.transform.localPosition = new Vector3(-62.615f, 0, 0);
            for (int i = 0; i < buttons; i++)
            {
                GameObject button = new GameObject((i + 1).ToString());
                button.transform.parent = page.transform;
                m.control.levelButtonBGs[i] = button.AddComponent<UISprite>();
                m.control.levelButtonLabels[i] = button.AddComponent<UILabel>();
            }
            // Fill runs after splashScreen and the arrays are set, so it only adds the objects
            // still missing.
            Scene.Fill(m.control);
            m.control.rightAnchor.transform.position = new Vector3(1, 0, 0);
            // Both start off for the splash to switch on, and the splash shares the control's
            // music, camera and listener, so its changes show up on the control.
            m.control.uICamera.enabled = m.control.cameraAudiosListener.enabled = false;
            m.splash.themeMusic = m.control.themeMusic;
            m.splash.uICamera = m.control.uICamera;
            m.splash.cameraAudiosListener = m.control.cameraAudiosListener;
            // The options, store, back and menu objects and both arrows start hidden, as the main
            // menu shows none of them.
            foreach (GameObject go in new[] { m.control.optionsButtonHolder, m.control.storeButtonsHolder, m.control.backButton, m.control.menuButoon, m.control.leftArrow, m.control.rightArrow })
                go.SetActive(false);
        });
        Host.Frame(Scene.Frame);
        return m;
    }
}
