/*
 * Builds small scenes in code and drives them frame by frame to check scene changes. It covers
 * boot to splash to title to menu on Android, menu buttons that start the sample game mode or load
 * another scene, and the back key. Each scene change is tied to a curtain slide. The tests
 * therefore check that the old scene is still loaded right after the trigger and that the new one
 * appears only once the slide has run.
 */
using Activators;
using Buttons2D;
using GameStuff;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 19 and 20: the start-up scenes, the menu's mode and scene buttons with the sample game mode
/// (job 18), and the back key on mobile.
/// </summary>
public class SceneFlowTests : HostTest
{
    // A curtain sliding one unit at speed 5: an activation that ends after about ten fixed steps.
    static Activation Slide()
    {
        // Moves from a point at the origin to one at x=1; at speed 5, that one unit takes 0.2 s.
        Act_Move move = new GameObject("Curtain").AddComponent<Act_Move>();
        move.moveSpeed = 5;
        move.movePoints.Add(new GameObject("Shown").transform);
        Transform hidden = new GameObject("Hidden").transform;
        hidden.position = new Vector3(1, 0, 0);
        move.movePoints.Add(hidden);
        Activation activation = new Activation();
        activation.activator = move;
        // Index 1 picks the second move point, the one at x=1.
        activation.activationIndex = 1;
        return activation;
    }

    static T Button<T>(string name, float x) where T : Button2DR_Activator
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, 0, 0);
        go.AddComponent<BoxCollider2D>();
        go.AddComponent<Button2D>();
        T response = go.AddComponent<T>();
        // The click runs a slide, so the button's effect waits for the slide to end.
        response.activateOnClick = Slide();
        return response;
    }

    [Fact]
    public void StartupGoesFromBootThroughSplashAndMobileSignInToMenu()
    {
        // Set before any scene loads so start-up takes the mobile path, including sign-in.
        Application.platform = RuntimePlatform.Android;
        Animator animator = null;
        // Scene indices follow registration order, so index 1 is splash and the splash's index 2
        // is title.
        Host.AddScene("boot", () => new GameObject("Boot").AddComponent<StartLoadScene>().sceneIndex = 1);
        Host.AddScene("splash", () =>
        {
            SplashScreenScr splash = new GameObject("Splash").AddComponent<SplashScreenScr>();
            animator = new GameObject("Logo").AddComponent<Animator>();
            splash.animators.Add(animator);
            splash.sceneIndex = 2;
            splash.quitSceneActivation = Slide();
        });
        Host.AddScene("title", () =>
        {
            TitleScreenHax title = new GameObject("Title").AddComponent<TitleScreenHax>();
            title.disableButton = new GameObject("Play");
            title.stayTime = 1;
            title.onTimer = Slide();
        });
        Host.AddScene("menu", () => { });
        Host.LoadLevel("boot");
        Host.Frames(2);
        Assert.Equal("splash", Application.loadedLevelName);

        // CallAnimation sets the animator's StartAnim flag.
        Host.SendMessage("Splash", "CallAnimation", 0);
        Assert.True(animator.GetBool("StartAnim"));
        Host.Find("Splash").GetComponent<SplashScreenScr>().ExitSplashScreen();
        Host.Frame();
        // One frame after exiting, the slide is still running and the splash stays loaded.
        Assert.Equal("splash", Application.loadedLevelName);
        Host.Frames(10);
        Assert.Equal("title", Application.loadedLevelName);

        // The title disables Play within 40 frames, but sign-in and the move to the menu come only
        // in the next 30.
        Host.Frames(40);
        Assert.Null(Host.Find("Play"));
        Assert.DoesNotContain("signed in", Host.actions);
        Host.Frames(30);
        Assert.Contains("signed in", Host.actions);
        Assert.Equal("menu", Application.loadedLevelName);
    }

    [Fact]
    public void MenuButtonsStartTheSampleModeReturnFromItAndLoadAScene()
    {
        Host.AddScene("menu", () =>
        {
            new GameObject("Camera").AddComponent<Camera>();
            new GameObject("Buttons").AddComponent<Button2DManager>();
            GameObject meta = new GameObject("Meta");
            ExampleGameMode mode = meta.AddComponent<ExampleGameMode>();
            mode.startingModeScene = "game";
            meta.AddComponent<BaseMetaGame>().AddGameMode(mode);
            Button<GameModeButton>("Play", 0);
            Button<Button2DR_Scene>("Credits", 2).loadScene = "credits";
        });
        Host.AddScene("game", () => new GameObject("Game").AddComponent<BaseGame>());
        Host.AddScene("credits", () => { });
        Host.LoadLevel("menu");
        Host.Frame();
        Player.Click("Play");
        Assert.Equal("menu", Application.loadedLevelName);
        // The mode's scene loads only once the Play button's slide has ended.
        Host.Frames(10);
        Assert.Equal("game", Application.loadedLevelName);

        Host.Frame();
        BaseGame.baseGame.StartGame();
        BaseGame.baseGame.score = 40;
        BaseGame.baseGame.Victory();
        // Victory with a score of 40 records it as the high score; NextGame then moves the
        // progress index to 2.
        Assert.Equal(40, BaseMetaGame.GetHighScore());
        BaseGame.baseGame.NextGame();
        Host.Frame();
        Assert.Equal(2, BaseMetaGame.GetMetaProgressIndex());
        BaseGame.baseGame.QuitGame();
        Host.Frame();
        Assert.Equal("menu", Application.loadedLevelName);
        // Quitting returns to the menu and clears the meta game's current mode.
        Assert.Null(BaseMetaGame.metaGame.currentGameMode);

        Player.Click("Credits");
        Host.Frames(10);
        Assert.Equal("credits", Application.loadedLevelName);
    }

    [Fact]
    public void BackKeyQuitsOnlyOnMobile()
    {
        Host.AddScene("menu", () => new GameObject("Back").AddComponent<MobileESC>());
        Host.LoadLevel("menu");
        Round.Press(KeyCode.Escape);
        // Off mobile, Escape requests no quit.
        Assert.False(Host.quitRequested);
        Application.platform = RuntimePlatform.Android;
        Round.Press(KeyCode.Escape);
        Assert.Contains("Quit", Host.actions);
    }
}
