/*
 * Runs the editor repair scripts through the host's frame loop: each test builds a scene, raises
 * one of the script's request flags, runs a frame and inspects the result. The domino fixer gets
 * wrongly scaled tiles, leftover objects and landmarks, and must clean them up and set the level
 * bounds. The menu editor must fill 80 button slots from objects named after their numbers.
 */
using UnityEngine;
using Xunit;

public class EditorTests
{
    [Fact]
    public void RunAllDoesEveryRepairAndEndsWithLevelControlBoundsAroundTheLevel()
    {
        Scene.Reset("Level7");
        EditorDominoFixScript fix = Scene.Add<EditorDominoFixScript>("EditorDominoFix");
        fix.dominoJunctionPrefab = Host.MakePrefab(new GameObject("DominoJunction"));
        // These tiles start at scale 2; afterwards the tile named exactly GreyDomino and the red
        // one are expected at scale 1, while the renamed copy with the same tag keeps 2.
        GameObject grey = Scene.Make("GreyDomino", "GreyDomino", 0, new Vector3(0.5f, 0, 0), new Vector3(2, 2, 2));
        grey.AddComponent<Collider>();
        GameObject renamed = Scene.Make("GreyDomino 1", "GreyDomino", 0, new Vector3(0.5f, 0, 0.2f), new Vector3(2, 2, 2));
        renamed.AddComponent<Collider>();
        GameObject red = Scene.Make("RedDomino", "RedDomino", 0, Vector3.zero, new Vector3(2, 2, 2));
        red.AddComponent<Collider>();
        MouseScript mouse = Scene.Add<MouseScript>("Ground");
        mouse.enabled = false;
        foreach (string name in new[] { "GameGUI", "Boundary", "DirectionalLight", "GameControl" })
            new GameObject(name);
        // The expected bounds are the Barn's x of -4, the House's x of 3, the Barn's z of 1 and
        // the House's z of -2, so Rock1, Tower and this object do not count.
        Scene.Make("LevelControlObject", "Untagged", 0, new Vector3(0.2f, 0, 0.2f), Vector3.one);
        Scene.Make("House", "Untagged", 0, new Vector3(3, 0, -2), Vector3.one);
        Scene.Make("Barn", "Untagged", 0, new Vector3(-4, 0, 1), Vector3.one);
        Scene.Make("Rock1", "Untagged", 0, new Vector3(-8, 0, 0), Vector3.one);
        Scene.Make("Tower", "Untagged", 0, new Vector3(0, 6, 5), Vector3.one);
        Host.Frame(Scene.Frame);
        fix.calculateCameraBounds = true;
        Host.Frame(Scene.Frame);
        // The bounds request is repeated once a camera with a parent exists, and only then is
        // GameControl checked at a height of 10.
        new GameObject("Camera").transform.parent = new GameObject("CameraRig").transform;
        fix.calculateCameraBounds = true;
        Host.Frame(Scene.Frame);
        Assert.Equal(10, GameObject.Find("GameControl").transform.position.y);
        fix.runAll = true;
        Host.Frame(Scene.Frame);

        Assert.Equal(1, grey.transform.localScale.x);
        Assert.Equal(1, red.transform.localScale.y);
        Assert.Equal(2, renamed.transform.localScale.x);
        Assert.Same(fix.dominoJunctionPrefab, mouse.dominoJunction);
        Assert.Equal(8, mouse.gameObject.layer);
        Assert.Null(GameObject.Find("GameGUI"));
        Assert.Null(GameObject.Find("Boundary"));
        Assert.Null(GameObject.Find("LevelControlObject"));
        GameObject levelControlObject = GameObject.Find("LevelControl");
        Assert.Equal(10, levelControlObject.transform.position.y);
        LevelControl level = levelControlObject.GetComponent<LevelControl>();
        Assert.Equal(new[] { -4f, 3f, 1f, -2f }, new[] { level.leftBoundary, level.rightBoundary, level.frontBoundary, level.backBoundary });
    }

    [Fact]
    public void EditorMainMenuScriptBindsTheEightyLevelButtons()
    {
        Scene.Reset("Menu");
        MainMenuControlScript control = Menu.Build(true, 80).control;
        // The slots start empty; button n must land at index n - 1, so object 80 fills slot 79 and
        // object 1 fills slot 0.
        control.levelButtonBGs = new UISprite[80];
        control.levelButtonLabels = new UILabel[80];
        EditorMainMenuScript editor = Scene.Add<EditorMainMenuScript>("EditorMainMenu");
        Host.Frame(Scene.Frame);
        editor.updateMainMenuControlButtons = true;
        Host.Frame(Scene.Frame);
        Assert.Same(GameObject.Find("80").GetComponent<UILabel>(), control.levelButtonLabels[79]);
        Assert.Same(GameObject.Find("1").GetComponent<UISprite>(), control.levelButtonBGs[0]);
        Assert.False(editor.updateMainMenuControlButtons);
    }
}
