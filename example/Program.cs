// The start: does the engine's part for one level. It builds the level scene that the scripts look
// up, draws a stroke of tiles with the mouse, then stands in for the physics by laying the red tile
// down, and plays frames until the level reports success through the HUD.
using System;
using UnityEngine;

static class Program
{
    const float Frame = 0.02f;

    static GameObject Make(string name, string tag, int layer, Vector3 position, Vector3 scale)
    {
        GameObject go = new GameObject(name) { tag = tag, layer = layer };
        go.transform.position = position;
        go.transform.localScale = scale;
        return go;
    }

    static UILabel Label(string name)
    {
        return new GameObject(name).AddComponent<UILabel>();
    }

    // The pixel that the camera, 2 above the ground and looking straight down, sees at (x, z).
    static void MoveMouseTo(float x, float z)
    {
        float reach = (2 - 0.005f) * (float)Math.Tan(Math.PI / 6);
        Host.MoveMouse((x / (reach * Screen.width / Screen.height) + 1) * Screen.width / 2, (z / reach + 1) * Screen.height / 2);
    }

    static int Main()
    {
        Host.Reset("Level7");
        PlayerPrefs.DeleteAll();
        GameObject red = null;
        HUDScript hud = null;
        Host.Build(() =>
        {
            GameObject soundManager = Host.MakePrefab(new GameObject("SoundManager"));
            SoundManager sounds = soundManager.AddComponent<SoundManager>();
            sounds.dominoCreationSounds = new[] { soundManager.AddComponent<AudioSource>() };
            sounds.dominoFallSounds = new[] { soundManager.AddComponent<AudioSource>() };
            sounds.levelMusic = sounds.levelCompleteSound = soundManager.AddComponent<AudioSource>();

            GameObject domino = Host.MakePrefab(Make("Domino", "Domino", 12, Vector3.zero, new Vector3(0.04f, 0.2f, 0.04f)));
            domino.AddComponent<Collider>();
            domino.AddComponent<Rigidbody>();
            domino.AddComponent<DominoBehaviour>();

            GameObject camera = Make("Camera", "MainCamera", 0, new Vector3(0, 2, 0), Vector3.one);
            camera.transform.rotation = Quaternion.Euler(90, 0, 0);
            camera.AddComponent<Camera>();
            camera.AddComponent<CameraMovementScript>();

            GameObject ground = Make("Ground", "Untagged", 8, Vector3.zero, new Vector3(10, 0.01f, 10));
            ground.AddComponent<Collider>();
            ground.AddComponent<MouseScript>().domino = domino;

            new GameObject("GameControl").AddComponent<GameControl>().soundManagerPrefab = soundManager;

            hud = new GameObject("HUD").AddComponent<HUDScript>();
            hud.dominoCountLabel = Label("DominoCount");
            hud.cannonBallCountLabel = Label("CannonBallCount");
            hud.wheelJoyStick = new GameObject("WheelJoyStick");
            hud.cursor = new GameObject("Cursor");
            hud.successDialog = new GameObject("SuccessDialog");
            hud.successDialog.SetActive(false);

            LevelControl level = new GameObject("LevelControl").AddComponent<LevelControl>();
            level.levelNumber = 7;
            level.dominosCount = 20;
            level.nextLevelName = "Level8";
            level.successWaitTime = 1;

            red = Make("RedDomino", "RedDomino", 12, new Vector3(0.5f, 0.1f, 0.6f), new Vector3(0.04f, 0.2f, 0.04f));
            Make("PinkDomino", "PinkDomino", 12, new Vector3(-0.5f, 0.1f, 0.6f), new Vector3(0.04f, 0.2f, 0.04f));
        });
        Host.Frame(Frame);

        // Press on the ground, drag a gentle curve across it and release.
        MoveMouseTo(-0.6f, 0);
        Host.Hold("Fire1", true);
        Host.Frame(Frame);
        for (float x = -0.6f; x <= 0.4f; x += 0.02f)
        {
            MoveMouseTo(x, 0.2f * x * x);
            Host.Frame(Frame);
        }
        Host.Hold("Fire1", false);
        Host.Frame(Frame);
        Host.Frame(Frame);
        Console.WriteLine("Tiles standing: " + GameObject.FindGameObjectsWithTag("Domino").Length);
        Console.WriteLine("HUD tile count: " + hud.dominoCountLabel.text);

        // The physics would topple the red tile: lay it down and wait for the level's verdict.
        red.transform.position = new Vector3(0.5f, 0.03f, 0.6f);
        for (int i = 0; i < 200 && !hud.successDialog.activeSelf; i++)
            Host.Frame(Frame);
        Console.WriteLine("Success dialog shown: " + hud.successDialog.activeSelf);
        Console.WriteLine("Saved LevelProgress: " + PlayerPrefs.GetInt("LevelProgress"));
        return hud.successDialog.activeSelf ? 0 : 1;
    }
}
