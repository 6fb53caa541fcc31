/*
 * Plays built levels frame by frame with simulated taps, strokes, presses, touches and axes, and
 * checks how the game scripts respond: laying and turning tiles, junctions, erasing, undo history,
 * draw modes, the cannon, success and failure, scene loads, solution replay, tutorial tips and the
 * camera. Every test begins with Scene.Reset and Level.Build, and several rebuild midway to check
 * a second case from a fresh level. Outcomes are read from the HUD, SoundManager.soundManager and
 * the static fields of MouseScript, CannonBehaviourScript and HUDScript.
 */
using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class LevelTests
{
    /// <summary>
    /// Expected gap between the centres of consecutive tiles along a stroke, compared to three
    /// decimals.
    /// </summary>
    const float Spacing = 0.1068f;

    /// <summary>
    /// Drops the height so that step lengths and turn angles are measured on the ground plane only.
    /// </summary>
    static Vector3 Flat(Vector3 v) { return new Vector3(v.x, 0, v.z); }

    [Fact]
    public void LevelStartMakesTheSoundManagerPlaysMusicDoublesTimeAndSeedsTheHUD()
    {
        Scene.Reset("Level7");
        // Music is enabled before the build, so the sound manager that the level creates is
        // expected to be playing level music.
        PlayerPrefs.SetInt("MusicEnabled", 1);
        Level l = Level.Build(7, dominos: 12, balls: 3);
        Assert.NotNull(GameObject.Find("SoundManager(Clone)"));
        Assert.True(SoundManager.soundManager.levelMusic.isPlaying);
        Assert.Equal(2, Time.timeScale);
        Assert.Equal("12", l.hud.dominoCountLabel.text);
        Assert.Equal("3", l.hud.cannonBallCountLabel.text);
        Assert.False(l.hud.wheelJoyStick.activeSelf || l.hud.cursor.activeSelf);
        // A second GameControl given the same prefab must not add another sound manager; exactly
        // one exists afterwards.
        Scene.Add<GameControl>("GameControl").soundManagerPrefab = l.soundManagerPrefab;
        Assert.Single(Object.FindObjectsOfType(typeof(SoundManager)));
    }

    [Fact]
    public void ADraggedStrokeLaysTilesAtTheSpacingTurnedAlongItAndRefusesWhenNoneAreLeft()
    {
        Scene.Reset("Level7");
        Level l = Level.Build(7);
        // A stroke 0.97 long fits 9 gaps of 0.1068 (0.4612) but not a tenth (0.568), so it lays 10
        // tiles, each at height 0.09 with its local x axis along the stroke's z direction.
        Scene.Stroke(Scene.Ground(0, -0.5f), Scene.Ground(0, 0.47f));
        GameObject[] tiles = Scene.Dominoes();
        Assert.Equal(10, tiles.Length);
        for (int i = 0; i < tiles.Length; i++)
        {
            Assert.Equal(-0.5f + i * Spacing, tiles[i].transform.position.z, 3);
            Assert.Equal(0.09f, tiles[i].transform.position.y, 4);
            Assert.True(Math.Abs(tiles[i].transform.right.z) > 0.999f, "tile " + i + " turned along the stroke");
        }
        Assert.Equal("10", l.hud.dominoCountLabel.text);

        Scene.Reset("Level7");
        // With only 3 tiles, the same stroke stops at 3, and a further tap lays nothing, plays the
        // refusal sound and punches the count label, which shows up as an iTween on it.
        l = Level.Build(7, dominos: 3);
        Scene.Stroke(Scene.Ground(0, -0.5f), Scene.Ground(0, 0.47f));
        Assert.Equal(3, Scene.Dominoes().Length);
        Assert.False(SoundManager.soundManager.noSound.isPlaying);
        Scene.Tap(Scene.Ground(0.5f, 0.5f));
        Assert.Equal(3, Scene.Dominoes().Length);
        Assert.True(SoundManager.soundManager.noSound.isPlaying);
        Assert.NotNull(l.hud.dominoCountLabel.gameObject.GetComponent<iTween>());
    }

    [Fact]
    public void AStrokeTurnsAtMostThirtyDegreesAStepAtTheSameSpacing()
    {
        Scene.Reset("Level7");
        Level.Build(7);
        // Right-angle corner: the tiles bend round it in steps of at most 30 degrees, so the
        // largest turn sits just under that cap, every gap stays 0.1068, and the line carries on
        // past x 0.2.
        Scene.Stroke(Scene.Ground(0, -0.4f), Scene.Ground(0, 0.1f), Scene.Ground(0.6f, 0.1f));
        GameObject[] tiles = Scene.Dominoes();
        Assert.True(tiles.Length > 8);
        float largest = 0;
        for (int i = 2; i < tiles.Length; i++)
        {
            Vector3 a = Flat(tiles[i - 1].transform.position - tiles[i - 2].transform.position);
            Vector3 b = Flat(tiles[i].transform.position - tiles[i - 1].transform.position);
            Assert.Equal(Spacing, b.magnitude, 3);
            largest = Math.Max(largest, Vector3.Angle(a, b));
        }
        Assert.InRange(largest, 29f, 30.01f);
        Assert.True(tiles[tiles.Length - 1].transform.position.x > 0.2f);
    }

    [Fact]
    public void AJunctionTurnsWithTheDragAndGetsItsPhysicsOnRelease()
    {
        Scene.Reset("Level7");
        Level l = Level.Build(7);
        l.hud.OnDrawDominoJunctionButtonClick();
        // A press in junction mode places a DominoJunction copy whose Part stays kinematic during
        // placement; on release Part turns dynamic and no Particles child is left.
        Scene.Press(Scene.Ground(0, 0));
        GameObject junction = GameObject.Find("DominoJunction(Clone)");
        Assert.True(junction.transform.Find("Part").rigidbody.isKinematic);
        // Dragging 0.3 towards +z turns the junction so that its negative right axis points
        // forward, with the x angle kept at 90.
        Scene.Point(Scene.Ground(0, 0.3f));
        Host.Frame(Scene.Frame);
        Assert.True(Vector3.Dot(-junction.transform.right, Vector3.forward) > 0.999f);
        Assert.Equal(90, junction.transform.eulerAngles.x, 2);
        Scene.Release();
        Assert.False(junction.transform.Find("Part").rigidbody.isKinematic);
        Assert.Null(junction.transform.Find("Particles"));
    }

    [Fact]
    public void AJunctionNeedsThreeFreeTilesAndAClearSpot()
    {
        Scene.Reset("Level7");
        // Two tiles are too few for a junction, so the tap is refused with the refusal sound.
        Level l = Level.Build(7, dominos: 2);
        l.hud.OnDrawDominoJunctionButtonClick();
        Scene.Tap(Scene.Ground(0, 0));
        Assert.Null(GameObject.Find("DominoJunction(Clone)"));
        Assert.True(SoundManager.soundManager.noSound.isPlaying);

        Scene.Reset("Level7");
        l = Level.Build(7);
        // With a tile at the origin, a junction 0.12 away is refused, while one 0.5 away is
        // placed.
        Scene.Tap(Scene.Ground(0, 0));
        l.hud.OnDrawDominoJunctionButtonClick();
        Scene.Tap(Scene.Ground(0.12f, 0));
        Assert.Null(GameObject.Find("DominoJunction(Clone)"));
        Scene.Tap(Scene.Ground(0.5f, 0));
        Assert.NotNull(GameObject.Find("DominoJunction(Clone)"));
    }

    [Fact]
    public void TheEraserRemovesTilesWithinReachOfItsPath()
    {
        Scene.Reset("Level7");
        Level l = Level.Build(7);
        Scene.Stroke(Scene.Ground(0, -0.5f), Scene.Ground(0, 0.47f));
        l.hud.OnEraseButtonClick();
        // Of the tiles at z = -0.5 + i × 0.1068, the eraser path ending at -0.2 also removes those
        // at -0.180 and -0.073 but keeps the one at 0.034. Its reach past the path therefore lies
        // between about 0.13 and 0.23, and five tiles remain.
        Scene.Stroke(Scene.Ground(0, -0.5f), Scene.Ground(0, -0.2f));
        GameObject[] left = Scene.Dominoes();
        Assert.Equal(5, left.Length);
        Assert.All(left, t => Assert.True(t.transform.position.z > 0));
        Assert.False(GameObject.Find("Eraser(Clone)").particleEmitter.emit);
    }

    [Fact]
    public void UndoRestoresTheTilesAsTheyWereBeforeTheLastStroke()
    {
        Scene.Reset("Level7");
        Level l = Level.Build(7);
        // The stroke is 0.4 long, so it lays 4 tiles; a fifth would stand at -0.073, past the end
        // at -0.1.
        Scene.Stroke(Scene.Ground(0, -0.5f), Scene.Ground(0, -0.1f));
        GameObject[] before = Scene.Dominoes();
        Vector3[] places = Array.ConvertAll(before, t => t.transform.position);
        Vector3[] rights = Array.ConvertAll(before, t => t.transform.right);
        // The stroke is 0.7 long and fits 6 gaps (0.641), so it adds 7 tiles for 11 in all.
        Scene.Stroke(Scene.Ground(0.4f, -0.5f), Scene.Ground(0.4f, 0.2f));
        Assert.Equal(11, Scene.Dominoes().Length);

        // By the next frame, undo must restore the first stroke's four tiles in order, with the
        // same places and facing, and leave one history entry.
        l.hud.OnUndoButtonClick();
        Host.Frame(Scene.Frame);
        GameObject[] after = Scene.Dominoes();
        Assert.Equal(places.Length, after.Length);
        for (int i = 0; i < after.Length; i++)
        {
            Assert.True(Vector3.Distance(places[i], after[i].transform.position) < 1e-4f);
            Assert.True(Vector3.Dot(rights[i], after[i].transform.right) > 0.9999f);
        }
        Assert.Equal(1, MouseScript.undoData.length);
    }

    [Fact]
    public void UndoKeepsFiveStepsAndSkipsStrokesThatChangeNoCount()
    {
        Scene.Reset("Level7");
        Level l = Level.Build(7);
        // Six taps from x -0.75 to 0.75 in steps of 0.3 each lay one tile; the history is capped
        // at five entries, and its first entry holds six items.
        for (int i = 0; i < 6; i++)
            Scene.Tap(Scene.Ground(i * 0.3f - 0.75f, 0.5f));
        Assert.Equal(5, MouseScript.undoData.length);
        Assert.Equal(6, ((UnityScript.Lang.Array)MouseScript.undoData[0]).length);
        // An erase tap where no tile stands changes no count, and the history stays at five.
        l.hud.OnEraseButtonClick();
        Scene.Tap(Scene.Ground(0, -0.5f));
        Assert.Equal(5, MouseScript.undoData.length);
    }

    [Fact]
    public void DrawModeButtonsSwitchWhatAPressDoes()
    {
        Scene.Reset("Level7");
        Level l = Level.Build(7);
        l.hud.OnEraseButtonClick();
        Assert.Equal(DrawState.EraseDominos, MouseScript.drawState);
        // A tap in erase mode lays nothing; after the junction button and then the domino button,
        // a tap lays one tile.
        Scene.Tap(Scene.Ground(0, 0));
        Assert.Empty(Scene.Dominoes());
        l.hud.OnDrawDominoJunctionButtonClick();
        Assert.Equal(DrawState.DrawDominoJunction, MouseScript.drawState);
        l.hud.OnDrawDominosButtonClick();
        Scene.Tap(Scene.Ground(0, 0));
        Assert.Single(Scene.Dominoes());
    }

    [Fact]
    public void TheCannonAimsFiresWithPowerFromTheDragCancelsOnItselfAndRefusesWithNoBallsLeft()
    {
        Scene.Reset("Level7");
        CannonBehaviourScript cannon = null;
        Level l = Level.Build(7, balls: 1, extra: lv =>
        {
            GameObject ball = Host.MakePrefab(Scene.Tile("CannonBall", "CannonBall", Vector3.zero));
            // The cannon sits on layer 10 and is 0.2 across; built at y 0.3, it is expected on the
            // ground at y 0, which puts its top face at y 0.1, where the presses land.
            GameObject go = Scene.Make("Cannon", "Cannon", 10, new Vector3(0.5f, 0.3f, 0), new Vector3(0.2f, 0.2f, 0.2f));
            go.AddComponent<Collider>();
            cannon = go.AddComponent<CannonBehaviourScript>();
            cannon.cannonBall = ball;
            cannon.shootSpeed = 10;
            cannon.cannonTurningSpeed = 100;
            cannon.cannonSpawnTransform = new GameObject("Spawn").transform;
            cannon.cannonSpawnTransform.parent = go.transform;
            cannon.aimParticles = new[] { new GameObject("Aim").transform };
        });
        Assert.Equal(0, cannon.transform.position.y);
        Vector3 top = new Vector3(0.5f, 0.1f, 0);
        // A press on the cannon starts aiming; releasing without a drag fires nothing and goes
        // back to drawing dominos.
        Scene.Press(top);
        Assert.True(CannonBehaviourScript.oneOftheCannonsAiming);
        Scene.Release();
        Assert.Null(GameObject.Find("CannonBall(Clone)"));
        Assert.Equal(DrawState.DrawDominos, MouseScript.drawState);

        Scene.Press(top);
        // Dragging to z 0.7 and releasing fires along +z at 1.96 with shootSpeed 10; one frame
        // later the only ball shows as used.
        Scene.Point(Scene.Ground(0.5f, 0.7f));
        Host.Frame(Scene.Frame);
        Scene.Release();
        GameObject shot = GameObject.Find("CannonBall(Clone)");
        Assert.True(Vector3.Distance(new Vector3(0, 0, 1.96f), shot.rigidbody.velocity) < 0.01f);
        Assert.True(CannonBehaviourScript.firstShotFired);
        Host.Frame(Scene.Frame);
        Assert.Equal("0", l.hud.cannonBallCountLabel.text);

        // With no balls left, a press plays the refusal sound and punches the ball count label.
        Scene.Press(top);
        Assert.True(SoundManager.soundManager.noSound.isPlaying);
        Assert.NotNull(l.hud.cannonBallCountLabel.gameObject.GetComponent<iTween>());
    }

    [Fact]
    public void RedTilesDownShowSuccessAfterTheWaitAndAPinkTileDownShowsFailure()
    {
        Scene.Reset("Level7");
        Level l = Level.Build(7);
        // With the red tile lying at height 0.03, success is not shown by 0.45 s but is by 0.55 s;
        // it stores progress 7 and plays the complete sound.
        l.red.transform.position = new Vector3(3, 0.03f, 3);
        Scene.Frames(0.45f);
        Assert.False(l.hud.successDialog.activeSelf);
        Scene.Frames(0.1f);
        Assert.True(l.hud.successDialog.activeSelf);
        Assert.Equal(7, PlayerPrefs.GetInt("LevelProgress"));
        Assert.True(SoundManager.soundManager.levelCompleteSound.isPlaying);

        Scene.Reset("Level7");
        l = Level.Build(7);
        // A fallen pink tile shows failure within one frame, stops the cannons and plays the
        // failed sound.
        l.pink.transform.position = new Vector3(-3, 0.03f, 3);
        Host.Frame(Scene.Frame);
        Assert.True(l.hud.failureDialog.activeSelf);
        Assert.False(CannonBehaviourScript.shootCannons);
        Assert.True(SoundManager.soundManager.levelFailedSound.isPlaying);
    }

    [Fact]
    public void SuccessNeedsRedPinkTilesOnTheirRedSideAndKeepsTheLargerProgress()
    {
        Scene.Reset("Level7");
        // A stored progress of 9, above this level's 7, must survive the success.
        PlayerPrefs.SetInt("LevelProgress", 9);
        GameObject redPink = null;
        Level l = Level.Build(7, extra: lv =>
        {
            redPink = Scene.Tile("RedPinkDomino", "RedPinkDomino", new Vector3(2, 0.1f, 2));
            redPink.AddComponent<RedPinkDominoBehaviourScript>();
        });
        l.red.transform.position = new Vector3(3, 0.03f, 3);
        Scene.Frames(1);
        Assert.False(l.hud.successDialog.activeSelf);
        // Tipped 80 degrees about z, the red-pink tile counts as down on its red side and success
        // follows; tipped -80 degrees, the same setup gives failure.
        redPink.transform.rotation = Quaternion.Euler(0, 0, 80);
        Scene.Frames(1);
        Assert.True(l.hud.successDialog.activeSelf);
        Assert.Equal(9, PlayerPrefs.GetInt("LevelProgress"));

        Scene.Reset("Level7");
        l = Level.Build(7, extra: lv =>
        {
            redPink = Scene.Tile("RedPinkDomino", "RedPinkDomino", new Vector3(2, 0.1f, 2));
            redPink.AddComponent<RedPinkDominoBehaviourScript>();
        });
        l.red.transform.position = new Vector3(3, 0.03f, 3);
        redPink.transform.rotation = Quaternion.Euler(0, 0, -80);
        Scene.Frames(1);
        Assert.True(l.hud.failureDialog.activeSelf);
        Assert.False(l.hud.successDialog.activeSelf);
    }

    [Fact]
    public void AfterALevelNextRestartAndMenuLoadTheirScenes()
    {
        Scene.Reset("Level7");
        Level l = Level.Build(7);
        l.hud.OnNextLevelButtonClick();
        Host.Frame(Scene.Frame);
        Assert.Equal("Level8", Application.loadedLevelName);

        l = Level.Build(8);
        l.hud.OnRestartButtonClick();
        Host.Frame(Scene.Frame);
        Assert.Equal("Level8", Application.loadedLevelName);
        // Restart reloads the same scene, and the old HUD is destroyed, so it compares equal to
        // null.
        Assert.True(l.hud == null);

        l = Level.Build(8);
        l.hud.OnMenuButtonClick();
        Host.Frame(Scene.Frame);
        Assert.Equal("Menu", Application.loadedLevelName);
        // Going to the menu also sets the Android progress dialog text, and the rebuilt menu opens
        // on the act 1 screen.
        Assert.Equal("Loading ...  Please Wait", EtceteraAndroid.progressDialog);
        Menu.Build(false);
        Assert.Equal(ScreenState.onAct1Menu, MainMenuControlScript.screenState);
    }

    [Fact]
    public void ShowSolutionRestartsAndReplaysTheStoredTilesWithTheHUDHidden()
    {
        const string xml = "<LevelSolution><Domingos>"
            + "<Domingo><px>1</px><py>0.09</py><pz>0.2</pz><rx>0</rx><ry>0</ry><rz>0</rz><rw>1</rw></Domingo>"
            + "<Domingo><px>1.1</px><py>0.09</py><pz>0.2</pz><rx>0</rx><ry>0.7071068</ry><rz>0</rz><rw>0.7071068</rw></Domingo>"
            + "</Domingos></LevelSolution>";
        Action<Level> setUp = lv =>
        {
            lv.control.levelSolutionXml = new TextAsset(xml);
            lv.control.cameraMovementEnabled = true;
        };
        Scene.Reset("Level5");
        // The mouse sits at the centre of the default 1280 × 800 screen, away from the edges that
        // scroll the camera.
        Host.MoveMouse(640, 400);
        Level l = Level.Build(5, extra: setUp);
        l.hud.OnShowSolutionButtonClick();
        Host.Frame(Scene.Frame);
        Assert.Equal("Level5", Application.loadedLevelName);

        l = Level.Build(5, extra: setUp);
        Host.Frame(Scene.Frame);
        // The HUD and tips hide during replay, and the tiles appear one by one: none at first, one
        // by 0.12 s and both by 0.22 s, with the camera moved to positive x. About 0.1 s later the
        // HUD returns and the flag is cleared.
        Assert.False(l.hud.entireHUD.activeSelf);
        Assert.False(l.hud.tipHolder.activeSelf);
        Assert.Empty(Scene.Dominoes());
        Scene.Frames(0.12f);
        Assert.Single(Scene.Dominoes());
        Assert.True(l.camera.transform.position.x > 0);
        Scene.Frames(0.1f);
        GameObject[] tiles = Scene.Dominoes();
        Assert.Equal(2, tiles.Length);
        Assert.True(Vector3.Distance(new Vector3(1.1f, 0.09f, 0.2f), tiles[1].transform.position) < 1e-4f);
        Assert.Equal(90, tiles[1].transform.eulerAngles.y, 2);
        Scene.Frames(0.1f);
        Assert.True(l.hud.entireHUD.activeSelf);
        Assert.False(HUDScript.restartAndShowSolution);
    }

    [Fact]
    public void TutorialTipsShowInOrderWithTheirCrossesUnlessSkipped()
    {
        Scene.Reset("Level1");
        Level l = Level.Build(1, dominos: 4);
        Assert.True(l.hud.tipHolder.activeSelf);
        Assert.Equal("tip 1", l.hud.tipLabel.text);
        // Closing tip 1 shows tip 2 with the second atlas by the next frame; closing that hides
        // the holder, and a stroke then brings up tip 3.
        l.hud.OnCloseTipButtonClick(null);
        Host.Frame(Scene.Frame);
        Assert.Equal("tip 2", l.hud.tipLabel.text);
        Assert.Same(l.control.tipAtlases[1], l.hud.tipSprite.atlas);
        l.hud.OnCloseTipButtonClick(null);
        Scene.Frames(0.5f);
        Assert.False(l.hud.tipHolder.activeSelf);
        Scene.Stroke(Scene.Ground(0, 0), Scene.Ground(0, 0.15f));
        Assert.True(l.hud.tipHolder.activeSelf);
        Assert.Equal("tip 3", l.hud.tipLabel.text);

        Scene.Reset("Level10");
        // Cross 8, switched off during the build, is expected on again for level 10.
        l = Level.Build(10, extra: lv => lv.hud.tipCrosses[8].SetActive(false));
        Assert.True(l.hud.tipCrosses[8].activeSelf);

        Scene.Reset("Level1");
        l = Level.Build(1, extra: lv => lv.hud.skipTutorialSlides = true);
        Host.Frame(Scene.Frame);
        Assert.False(l.hud.tipHolder.activeSelf);
    }

    [Fact]
    public void TheCameraMovesWithKeysEdgesAndTheWheelWithinItsBounds()
    {
        Scene.Reset("Level7");
        Host.MoveMouse(640, 400);
        Level l = Level.Build(7, extra: lv => lv.control.cameraMovementEnabled = true);
        Transform cam = l.camera.transform;
        // Horizontal input for 0.5 s moves x to 1, a rate of 2 units a second; the mouse on the
        // left edge for 0.25 s then brings x back by 0.5.
        Host.SetAxis("Horizontal", 1);
        Scene.Frames(0.5f);
        Assert.Equal(1, cam.position.x, 1);
        Host.SetAxis("Horizontal", 0);
        Host.MoveMouse(5, 400);
        Scene.Frames(0.25f);
        Assert.Equal(0.5f, cam.position.x, 1);

        // Scrolling with the mouse right of centre lowers the camera below 1.8 and shifts it
        // towards positive x, after which the height holds.
        Host.MoveMouse(1000, 400);
        Host.SetAxis("Mouse ScrollWheel", 1);
        Host.Frame(Scene.Frame);
        Host.SetAxis("Mouse ScrollWheel", 0);
        Scene.Frames(0.3f);
        Assert.True(cam.position.y < 1.8f);
        Assert.True(cam.position.x > 0.5f);
        float y = cam.position.y;
        Scene.Frames(0.5f);
        Assert.Equal(y, cam.position.y, 4);

        // Ten seconds of backward input leave z at the bound of -10.
        Host.SetAxis("Vertical", -1);
        Scene.Frames(10);
        Assert.Equal(-10, cam.position.z, 3);
    }

    [Fact]
    public void NarrowScreensLiftTheCameraAndTheTouchJoystickMovesIt()
    {
        Scene.Reset("Level7");
        // A 1024 × 768 screen (aspect 1.3333) lifts the camera to 2 + (1.6 - 1.3333) × 1.346 ≈
        // 2.359.
        Screen.width = 1024;
        Screen.height = 768;
        Level l = Level.Build(7, touch: true, extra: lv =>
        {
            lv.control.cameraMovementEnabled = true;
            // The pad is 0.01 thick around height 1, so the touch point at 1.005 is on its top
            // face.
            Scene.Make("JoyStickPad", "Untagged", 9, new Vector3(-0.5f, 1, -0.5f), new Vector3(0.3f, 0.01f, 0.3f)).AddComponent<Collider>();
        });
        Transform cam = l.camera.transform;
        Assert.Equal(2 + (1.6f - 1024f / 768) * 1.346f, cam.position.y, 4);
        Assert.True(l.hud.wheelJoyStick.activeSelf);

        Scene.Point(new Vector3(-0.5f, 1.005f, -0.5f));
        Vector2 start = Input.mousePosition;
        Host.SetTouches(new Touch { fingerId = 3, position = start, phase = TouchPhase.Began });
        Host.Frame(Scene.Frame);
        Assert.Contains(3, MouseScript.hudTouches);
        // Moving finger 3 right by 300 pixels drives the smoothed x to 100 and moves the camera
        // without laying tiles; lifting the finger brings the value back to 0.
        Host.SetTouches(new Touch { fingerId = 3, position = start + new Vector2(300, 0), phase = TouchPhase.Moved });
        Scene.Frames(1);
        Assert.Equal(100, l.hud.smoothedMovementDirection.x, 0);
        Assert.True(cam.position.x > 0.5f);
        Assert.Empty(Scene.Dominoes());
        Host.SetTouches();
        Scene.Frames(1);
        Assert.Equal(0, l.hud.smoothedMovementDirection.x, 0);
    }
}
