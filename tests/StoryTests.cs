/*
 * Drives the story board, the act intros and the ending through a scripted host, checking slides,
 * voices, buttons and scene changes. BuildStory sets up a camera looking down, a board carrying
 * StoryControlScript, two text meshes and three tagged buttons. It then runs one frame so start-up
 * code has run before any assertion. Each test resets the scene, builds its objects, then advances
 * time with Host.Frame or Scene.Frames and reads the state that results.
 */
using UnityEngine;
using Xunit;

public class StoryTests
{
    static StoryControlScript BuildStory()
    {
        StoryControlScript story = null;
        Host.Build(() =>
        {
            // The camera sits 5 units above the origin and is turned 90 degrees about x, so it
            // faces straight down onto the board and buttons lying flat in the xz plane.
            GameObject camera = Scene.Make("Camera", "MainCamera", 0, new Vector3(0, 5, 0), Vector3.one);
            camera.transform.rotation = Quaternion.Euler(90, 0, 0);
            camera.AddComponent<Camera>();
            GameObject board = Scene.Make("StoryBoard", "Untagged", 0, Vector3.zero, new Vector3(10, 0.01f, 10));
            board.AddComponent<Renderer>();
            board.AddComponent<Collider>();
            story = Scene.Fill(board.AddComponent<StoryControlScript>());
            Scene.Add<TextMesh>("StoryText1");
            Scene.Add<TextMesh>("StoryText2");
            string[] names = { "PreviousButton", "NextButton", "SkipButton" };
            for (int i = 0; i < 3; i++)
            {
                // The i - 1 offset places Previous, Next and Skip at x = -1, 0 and 1, in front of
                // the board at z = -1.
                GameObject button = Scene.Make(names[i], "StoryBoardButton", 0, new Vector3(i - 1, 0.05f, -1), new Vector3(0.5f, 0.1f, 0.3f));
                button.AddComponent<Renderer>();
                button.AddComponent<Collider>();
                button.AddComponent<StoryButtonScript>();
            }
        });
        Host.Frame(Scene.Frame);
        return story;
    }

    /// <summary>
    /// Adds 0.05 to a button's centre height of 0.05, giving y 0.1, the top of a button that is 0.1
    /// tall, so points and taps land on its surface.
    /// </summary>
    static Vector3 Button(string name) { return GameObject.Find(name).transform.position + new Vector3(0, 0.05f, 0); }

    [Fact]
    public void SlidesChangeOnTimeAndOnButtonsAndTheEndLoadsLevel1WithTheFirstLaunchMessageOnce()
    {
        Scene.Reset("Story");
        StoryControlScript story = BuildStory();
        // The first slide's voice exists after the first frame, and Previous stays hidden on slide
        // one.
        Assert.NotNull(GameObject.Find("storySlide1Voice(Clone)"));
        Assert.False(GameObject.Find("PreviousButton").renderer.enabled);

        // Hovering over Next for 0.3 grows it from its built width of 0.5 to 0.625, a factor of
        // 1.25.
        Scene.Point(Button("NextButton"));
        Scene.Frames(0.3f);
        Assert.Equal(0.625f, GameObject.Find("NextButton").transform.localScale.x, 4);

        // Once slide one's time has run out, the board shows slide two and its text, and Previous
        // appears.
        Scene.Frames(10.3f);
        Assert.Same(story.storySlide2, story.renderer.material);
        Assert.Equal("Riding out from the hilly horizon, ", GameObject.Find("StoryText1").GetComponent<TextMesh>().text);
        Assert.True(GameObject.Find("PreviousButton").renderer.enabled);

        // A tap on Next skips ahead to slide three, creating its voice and removing slide two's.
        Scene.Tap(Button("NextButton"));
        Host.Frame(Scene.Frame);
        Assert.Same(story.storySlide3, story.renderer.material);
        Assert.NotNull(GameObject.Find("storySlide3Voice(Clone)"));
        Assert.Null(GameObject.Find("storySlide2Voice(Clone)"));
        // Previous returns to slide two, and Next, no longer hovered, is back at 0.5.
        Scene.Tap(Button("PreviousButton"));
        Host.Frame(Scene.Frame);
        Assert.Equal("the Dandits attacked the town", GameObject.Find("StoryText2").GetComponent<TextMesh>().text);
        Assert.Equal(0.5f, GameObject.Find("NextButton").transform.localScale.x, 4);

        // The remaining slide times add up to 29.7, which runs the story to its end; a first
        // launch shows the long loading message.
        Scene.Frames(6 + 7 + 9.5f + 7.2f);
        Assert.Equal("Level1", Application.loadedLevelName);
        Assert.Equal("Launching game for the first time ...  This will take a minute", EtceteraAndroid.progressDialog);

        // A second pass skips straight to Level1 with the ordinary message, so the first-launch
        // text shows only once.
        BuildStory();
        Scene.Tap(Button("SkipButton"));
        Assert.Equal("Loading ...  Please Wait", EtceteraAndroid.progressDialog);
        Assert.Equal("Level1", Application.loadedLevelName);
    }

    [Fact]
    public void IntrosAndTheEndingPlayTheirVoiceThenChangeSceneOnTimeOrTap()
    {
        Scene.Reset("Act2Intro");
        Scene.Fill(Scene.Add<Act2IntroScript>("Intro"));
        Scene.Frames(0.2f);
        Assert.NotNull(GameObject.Find("Act2IntroVoice(Clone)"));
        // After 8.4 in total the scene is still Act2Intro, and at 8.6 it is Level21, so the change
        // falls between the two.
        Scene.Frames(8.2f);
        Assert.Equal("Act2Intro", Application.loadedLevelName);
        Scene.Frames(0.2f);
        Assert.Equal("Level21", Application.loadedLevelName);

        Scene.Fill(Scene.Add<Act3IntroScript>("Intro"));
        Scene.Frames(1);
        // Holding Fire1 for one frame after a second ends the Act 3 intro early.
        Host.Hold("Fire1", true);
        Host.Frame(Scene.Frame);
        Scene.Release();
        Assert.Equal("Level41", Application.loadedLevelName);

        Scene.Fill(Scene.Add<Act4IntroScript>("Intro"));
        Scene.Frames(11.1f);
        Assert.Equal("Level61", Application.loadedLevelName);

        Scene.Fill(Scene.Add<GameEndingScript>("Ending"));
        // The ending voice exists by 12.9, and at 13.1 the Menu scene loads with the loading
        // message.
        Scene.Frames(12.9f);
        Assert.NotNull(GameObject.Find("gameEndingVoice(Clone)"));
        Scene.Frames(0.2f);
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Equal("Loading ...  Please Wait", EtceteraAndroid.progressDialog);
    }
}
