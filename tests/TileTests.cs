/*
 * Exercises the tile, gate, scenery and sound behaviours in a Level7 scene, asserting on the
 * shared SoundManager pools. Sounds instantiates the sound manager prefab and returns the static
 * instance, so each test calls it right after Scene.Reset and before any sound check. Every test
 * builds its objects, runs one frame so start-up code has run, then moves objects into place and
 * advances frames. Most checks compare a transform, a renderer or collider flag, or an
 * AudioSource's isPlaying after a set amount of scripted time.
 */
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class TileTests
{
    /// <summary>
    /// The instance is read from the static field after the prefab is created, so calling this
    /// before instantiation would return whatever was set earlier.
    /// </summary>
    static SoundManager Sounds()
    {
        Object.Instantiate(Scene.SoundManagerPrefab(), Vector3.zero, Quaternion.identity);
        return SoundManager.soundManager;
    }

    [Fact]
    public void TilesSoundAndFreezeWhenDownWideGreyMovesBombsExplodeAndAngelBallsSendTilesFlying()
    {
        Scene.Reset("Level7");
        SoundManager sounds = Sounds();
        new GameObject("GameControl");
        GameObject tile = Scene.Tile("Domino", "Domino", new Vector3(0, 0.09f, 0));
        tile.AddComponent<DominoBehaviour>();
        GameObject wide = Scene.Tile("WideGreyDomino", "WideGreyDomino", new Vector3(1, 0.09f, 0));
        // The wide grey domino starts kinematic, and the first frame is expected to clear that
        // flag.
        wide.rigidbody.isKinematic = true;
        wide.AddComponent<WideGreyDominoBehaviourScript>();
        GameObject bomb = Scene.Tile("ExplosiveDomino", "ExplosiveDomino", new Vector3(2, 0.09f, 0));
        ExplosiveDominoBehaviour explosive = Scene.Fill(bomb.AddComponent<ExplosiveDominoBehaviour>());
        // Emission starts off and the particles are parented to the bomb, so the later checks can
        // prove detonation detaches them and turns emission on.
        explosive.dominoDetonationParticles.AddComponent<ParticleSystem>().enableEmission = false;
        explosive.dominoDetonationParticles.transform.parent = bomb.transform;
        GameObject ball = new GameObject("Ball");
        ball.transform.position = new Vector3(10, 0, 10);
        GameObject angel = Scene.Make("AngelBall", "Untagged", 0, ball.transform.position, new Vector3(0.3f, 0.3f, 0.3f));
        angel.AddComponent<Collider>().isTrigger = true;
        angel.transform.parent = ball.transform;
        angel.AddComponent<AngelBallBehaviourScript>();
        GameObject flyer = Scene.Tile("Domino", "Domino", new Vector3(3, 0.09f, 0));
        DominoFlyScript fly = flyer.AddComponent<DominoFlyScript>();
        fly.flySpeed = 2;
        Host.Frame(Scene.Frame);
        Assert.False(wide.rigidbody.isKinematic);

        // Dropping the tile from 0.09 to 0.03 counts as knocked down: a fall sound plays and
        // physics is released, then after another second the tile is frozen as kinematic again.
        tile.transform.position = new Vector3(0, 0.03f, 0);
        Scene.Frames(0.1f);
        Assert.True(sounds.dominoFallSounds[0].isPlaying);
        Assert.False(tile.rigidbody.isKinematic);
        Scene.Frames(1);
        Assert.True(tile.rigidbody.isKinematic);

        // Lowering the bomb destroys it within one frame and spawns the detonation and an
        // explosion plane at y 0.01. It also frees the particles and plays the first explosion
        // sound.
        bomb.transform.position = new Vector3(2, 0.03f, 0);
        Host.Frame(Scene.Frame);
        Assert.True(bomb == null);
        Assert.NotNull(GameObject.Find("dominoDetonation(Clone)"));
        Assert.Equal(0.01f, GameObject.Find("explosionPlane(Clone)").transform.position.y, 4);
        Assert.Null(explosive.dominoDetonationParticles.transform.parent);
        Assert.True(explosive.dominoDetonationParticles.particleSystem.enableEmission);
        Assert.True(sounds.dominoExplosionSounds[0].isPlaying);

        // Moving the ball carries its angel-ball trigger child onto the flyer at x 3. After 0.2
        // the fly flag is set but the tile has not moved; after another 0.2 it is kinematic and
        // rising, and a second later its collider is off.
        ball.transform.position = new Vector3(3, 0.1f, 0);
        Scene.Frames(0.2f);
        Assert.True(fly.startFlyingAfterDelay);
        Assert.Equal(0.09f, flyer.transform.position.y, 4);
        Scene.Frames(0.2f);
        Assert.True(flyer.rigidbody.isKinematic);
        Assert.True(flyer.transform.position.y > 0.09f);
        Scene.Frames(1);
        Assert.False(flyer.collider.enabled);
    }

    [Fact]
    public void ATileOnASwitchOpensItsLatchesUnlessTheGateBoxWasBreachedAndGatePartsFollowPartThree()
    {
        Scene.Reset("Level7");
        SoundManager sounds = Sounds();
        GameObject gate = new GameObject("Gate");
        // The latch, with its child bar, and the trigger box are both children of the gate; the
        // switch refers only to the latch.
        GameObject latch = Scene.Make("Latch", "Untagged", 0, new Vector3(0, 0.1f, 2), new Vector3(0.3f, 0.2f, 0.05f));
        latch.AddComponent<Renderer>();
        latch.AddComponent<Collider>();
        GameObject bar = new GameObject("Bar");
        bar.AddComponent<Renderer>();
        bar.transform.parent = latch.transform;
        latch.transform.parent = gate.transform;
        GameObject box = Scene.Make("GateBox", "Untagged", 0, new Vector3(0, 0.1f, 3), Vector3.one);
        box.AddComponent<Collider>().isTrigger = true;
        DisableGateBoxScript gateBox = box.AddComponent<DisableGateBoxScript>();
        box.transform.parent = gate.transform;
        GameObject pad = Scene.Make("Switch", "Untagged", 0, Vector3.zero, new Vector3(0.2f, 0.05f, 0.2f));
        pad.AddComponent<Renderer>();
        pad.AddComponent<Collider>().isTrigger = true;
        SwitchBehaviour switchPad = pad.AddComponent<SwitchBehaviour>();
        switchPad.switchMaterial = new Material();
        switchPad.latches = new[] { latch };
        GameObject tile = Scene.Tile("Domino", "Domino", new Vector3(1, 0.09f, 0));
        Scene.Make("Ground", "Untagged", 8, new Vector3(0, -0.5f, 0), new Vector3(20, 1, 20)).AddComponent<Collider>();
        Host.Frame(Scene.Frame);
        // The switch material is applied to the latch's child bar during the first frame.
        Assert.Same(switchPad.switchMaterial, bar.renderer.material);

        // A tile resting on the switch at the origin hides the latch and bar, disables the latch
        // collider and plays the unlock sound. Moving the tile back to x 1 restores the latch.
        tile.transform.position = new Vector3(0, 0.09f, 0);
        Host.Frame(Scene.Frame);
        Assert.False(latch.renderer.enabled || latch.collider.enabled || bar.renderer.enabled);
        Assert.True(sounds.unlockGateSound.isPlaying);
        tile.transform.position = new Vector3(1, 0.09f, 0);
        Host.Frame(Scene.Frame);
        Assert.True(latch.renderer.enabled && latch.collider.enabled);

        // A ball-tagged tile placed inside the gate box marks it breached, and after that the
        // switch no longer opens the latch.
        Scene.Tile("Ball", "Ball", box.transform.position);
        Host.Frame(Scene.Frame);
        Assert.True(gateBox.boxBreached);
        tile.transform.position = new Vector3(0, 0.09f, 0);
        Host.Frame(Scene.Frame);
        Assert.True(latch.renderer.enabled);

        // The model's own renderer is part 0, and Part1 to Part6 are its children; parts 5 and 6
        // start hidden.
        GameObject model = new GameObject("GateModel");
        Renderer[] parts = new Renderer[7];
        parts[0] = model.AddComponent<Renderer>();
        for (int i = 1; i < 7; i++)
        {
            parts[i] = Scene.Add<Renderer>("Part" + i);
            parts[i].transform.parent = model.transform;
        }
        model.AddComponent<GateBehaviourScript>();
        Host.Frame(Scene.Frame);
        Assert.False(parts[5].enabled || parts[6].enabled);
        // Hiding part 3 and giving it a new material shows parts 5 and 6, and part 6 takes on part
        // 3's material.
        parts[3].enabled = false;
        parts[3].material = new Material();
        Host.Frame(Scene.Frame);
        Assert.True(parts[5].enabled && parts[6].enabled);
        Assert.Same(parts[3].material, parts[6].material);
    }

    [Fact]
    public void TurnstilesSwampsHalosPointersFlipsTimersArrowsAndSkyDoWhatTheirCommentsSay()
    {
        Scene.Reset("Level7");
        SoundManager sounds = Sounds();
        GameObject turnstile = Scene.Make("Turnstile", "Untagged", 0, new Vector3(0, 0.5f, 0), Vector3.one);
        turnstile.AddComponent<TurnstileBehaviourScript>();
        GameObject bar = new GameObject("Bar");
        bar.AddComponent<Rigidbody>();
        bar.AddComponent<TurnstileBarScript>();
        GameObject swamp = Scene.Make("Swamp", "Untagged", 0, new Vector3(5, 0, 0), Vector3.one);
        swamp.AddComponent<Collider>().isTrigger = true;
        swamp.AddComponent<SwampBehaviourScript>();
        GameObject ball = Scene.Make("Ball", "Ball", 0, new Vector3(8, 0, 0), new Vector3(0.1f, 0.1f, 0.1f));
        ball.AddComponent<Collider>();
        ball.AddComponent<Rigidbody>().velocity = new Vector3(3, 0, 0);
        GameObject holder = Scene.Make("Holder", "Untagged", 0, new Vector3(1, 0.5f, 2), Vector3.one);
        holder.transform.rotation = Quaternion.Euler(0, 40, 0);
        GameObject halo = new GameObject("Halo");
        halo.transform.parent = holder.transform;
        halo.AddComponent<HaloRingScript>();
        Scene.Make("Cannon", "Cannon", 0, new Vector3(-3, 0, 0), Vector3.one);
        GameObject pointer = Scene.Add<LookAtAndRotateScript>("Pointer").gameObject;
        GameObject grey = new GameObject("Grey");
        grey.transform.parent = new GameObject("GreyHolder").transform;
        grey.AddComponent<GreyDominoPerformanceScript1>();
        KillScript kill = Scene.Add<KillScript>("Kill");
        kill.aliveTime = 1;
        ArrowBobbingScript arrow = Scene.Add<ArrowBobbingScript>("Arrow");
        arrow.bobbingFactor = 0.2f;
        MainMenuSkyScrollScript sky = Scene.Add<MainMenuSkyScrollScript>("Sky");
        sky.maxSpeed = 2;
        sky.transform.rotation = Quaternion.Euler(0, 90, 0);
        Host.Frame(Scene.Frame);

        // The first frame moves the turnstile from its built height of 0.5 down to 0.0675.
        Assert.Equal(0.0675f, turnstile.transform.position.y, 5);
        // Turning the bar 5 degrees about y gives it positive angular velocity about y and plays
        // the turnstile sound.
        bar.transform.rotation = Quaternion.Euler(0, 5, 0);
        Host.Frame(Scene.Frame);
        Assert.True(bar.rigidbody.angularVelocity.y > 0);
        Assert.True(sounds.turnstileTurnSound.isPlaying);
        // The ball enters the swamp at x 5 moving at 3 along x and comes out at 2.
        ball.transform.position = new Vector3(5, 0, 0);
        Host.Frame(Scene.Frame);
        Assert.Equal(2, ball.rigidbody.velocity.x, 4);
        // The halo ends up 0.15 above its holder at (1, 0.5, 2), that is (1, 0.65, 2), with a
        // world rotation of zero despite the holder's 40-degree yaw.
        Assert.True(Vector3.Distance(new Vector3(1, 0.65f, 2), halo.transform.position) < 1e-4f);
        Assert.True(Vector3.Distance(Vector3.zero, halo.transform.eulerAngles) < 1e-3f);
        // The only Cannon-tagged object sits at x -3, and the pointer's yaw is expected at 305
        // degrees after the first frame.
        Assert.Equal(305, pointer.transform.eulerAngles.y, 2);
        // The absolute value accepts the grey domino standing either upright or upside down.
        Assert.Equal(1, System.Math.Abs(grey.transform.up.y), 4);

        Scene.Frames(0.5f);
        // The arrow's x scale follows 1 + PingPong(time / 50, 0.2), and the sky's x position
        // follows sin(time / 10) times its maxSpeed of 2, both read at the current Time.time.
        Assert.Equal(1 + Mathf.PingPong(Time.time / 50, 0.2f), arrow.transform.localScale.x, 5);
        Assert.Equal(Mathf.Sin(Time.time / 10) * 2, sky.transform.localPosition.x, 4);
        // The Kill object survives a level load and one more frame, then is destroyed within
        // another 0.5, once the total time passes its aliveTime of 1.
        Application.LoadLevel("Level8");
        Host.Frame(Scene.Frame);
        Assert.False(kill == null);
        Scene.Frames(0.5f);
        Assert.True(kill == null);
    }

    [Fact]
    public void SoundsPlayFromPoolsWithStopTimersOnlyWhenAudioIsOn()
    {
        Scene.Reset("Level7");
        SoundManager sounds = Sounds();
        // Creation sounds come from a pool: the first call plays slot 0, and the second plays slot
        // 1 because slot 0 is still busy. Both have stopped by 0.32.
        sounds.PlayDominoCreationSound();
        Assert.True(sounds.dominoCreationSounds[0].isPlaying);
        Assert.False(sounds.dominoCreationSounds[1].isPlaying);
        sounds.PlayDominoCreationSound();
        Assert.True(sounds.dominoCreationSounds[1].isPlaying);
        Scene.Frames(0.32f);
        Assert.False(sounds.dominoCreationSounds[0].isPlaying || sounds.dominoCreationSounds[1].isPlaying);
        sounds.PlayDominoExplosionSound();
        // The explosion sound is still playing after 1 and has stopped by 1.6.
        Scene.Frames(1);
        Assert.True(sounds.dominoExplosionSounds[0].isPlaying);
        Scene.Frames(0.6f);
        Assert.False(sounds.dominoExplosionSounds[0].isPlaying);

        sounds.PlayLevelMusic();
        // Once audio is disabled, both play calls stay silent, and stopping the level music leaves
        // it not playing.
        sounds.AudioEnabled(false);
        sounds.PlayNoSound();
        sounds.PlayDominoFallSound();
        Assert.False(sounds.noSound.isPlaying || sounds.dominoFallSounds[0].isPlaying);
        sounds.StopPlayingLevelMusic();
        Assert.False(sounds.levelMusic.isPlaying);
    }
}
