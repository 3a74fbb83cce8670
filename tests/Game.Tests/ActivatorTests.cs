/*
 * Checks that activations start activator components and that each activator calls its completion
 * callback only once its work is done. Each test builds its scene through Load, which registers
 * the build callback, loads the scene and runs one frame before the test acts. The test then steps
 * frames and reads positions, sprites, active flags or a counter that the callbacks raise. Movers
 * slide along x between point transforms, and their speed sets how many frames a move takes, which
 * the toggle and game-start tests depend on.
 */
using Activators;
using GameStuff;
using UnityEngine;
using Xunit;

/// <summary>Job 28 (issue 4): activations start activators, which report back when done.</summary>
public class ActivatorTests : HostTest
{
    // A panel that slides at speed between points on x.
    static Act_Move Mover(string name, float speed, params float[] xs)
    {
        // Each x becomes a separate point object, so activation index i targets the i-th x. At
        // speed 5 the first test sees 0.5 units after 5 frames, which is 0.1 a frame, so a move
        // from 0 to 1 takes 10 frames.
        Act_Move move = new GameObject(name).AddComponent<Act_Move>();
        move.moveSpeed = speed;
        foreach (float x in xs)
        {
            Transform point = new GameObject(name + "Point").transform;
            point.position = new Vector3(x, 0, 0);
            move.movePoints.Add(point);
        }
        return move;
    }

    static void Load(System.Action build)
    {
        Host.AddScene("scene", build);
        Host.LoadLevel("scene");
        Host.Frame();
    }

    [Fact]
    public void ActivationMovesToTheIndexedPointAndCallsBackOnArrival()
    {
        Act_Move panel = null;
        Load(() => panel = Mover("Panel", 5, 0, 1));
        int done = 0;
        Activation back = new Activation { activator = panel, activationIndex = 0 };
        // On arrival the callback sends the panel back: the finished move must not undo the new one.
        new Activation { activator = panel, activationIndex = 1 }.Activate(a => { done++; back.Activate(b => done++); });
        // Five frames at 0.1 a frame put the panel halfway to x 1, and the callback has not run
        // yet.
        Host.Frames(5);
        Assert.Equal(0.5f, panel.transform.position.x, 3);
        Assert.Equal(0, done);
        // The panel arrives around frame 10, and the callback counts once and starts the move
        // back. About five frames of return then leave it near 0.5, and the range allows a frame
        // either way around the arrival.
        Host.Frames(10);
        Assert.Equal(1, done);
        Assert.InRange(panel.transform.position.x, 0.3f, 0.7f);
        // Fifteen more frames finish the return, and its own callback brings the count to 2.
        Host.Frames(15);
        Assert.Equal(0, panel.transform.position.x);
        Assert.Equal(2, done);
    }

    [Fact]
    public void EmptyActivationDoesNothing()
    {
        bool called = false;
        // With no activator the callback is not invoked, and Activate also accepts no callback at
        // all. The test passes if neither call throws and the flag stays false.
        new Activation { activationIndex = 1 }.Activate(a => called = true);
        new Activation().Activate();
        Assert.False(called);
    }

    [Fact]
    public void ToggleCompletesOnlyWhenExitAndEnterHaveBothReported()
    {
        Act_Move fast = null, slow = null, instant = null;
        Act_Toggle tabs = null;
        Load(() =>
        {
            // The speeds set the timing: 50 arrives within the two frames the test allows, 5 needs
            // ten frames, and 0 jumps at once with no frame, as the asserts after index 2 and -1
            // show.
            fast = Mover("TabA", 50, 0, 1);
            slow = Mover("TabB", 5, 0, 1);
            instant = Mover("TabC", 0, 0, 1);
            tabs = new GameObject("Tabs").AddComponent<Act_Toggle>();
            foreach (Act_Move tab in new[] { fast, slow, instant })
                tabs.toggleIndexes.Add(new Act_Toggle.ToggleIndex
                {
                    onEnterIndex = new Activation { activator = tab, activationIndex = 1 },
                    onExitIndex = new Activation { activator = tab, activationIndex = 0 }
                });
            // Tab D slides tab A in and has no exit: the scene leaves it an activation with no activator.
            tabs.toggleIndexes.Add(new Act_Toggle.ToggleIndex { onEnterIndex = new Activation { activator = fast, activationIndex = 1 } });
        });
        int done = 0;
        // Index 0 enters tab A with no open tab to exit, so its report follows the fast move
        // alone.
        new Activation { activator = tabs, activationIndex = 0 }.Activate(a => done++);
        Host.Frames(2);
        Assert.Equal(1, fast.transform.position.x);
        Assert.Equal(1, done);

        // Index 1 exits tab A and enters tab B together, and the report waits for the slower of
        // the two, B's ten-frame slide.
        new Activation { activator = tabs, activationIndex = 1 }.Activate(a => done++);
        Host.Frames(2);
        // Tab A is out, tab B is still on its way: no report yet, and a new choice is ignored.
        Assert.Equal(0, fast.transform.position.x);
        Assert.Equal(1, done);
        // Sent while the toggle is busy, this index 0 neither reopens tab A nor counts: A stays at
        // 0, and the count rises only by the report that was pending.
        new Activation { activator = tabs, activationIndex = 0 }.Activate(a => done++);
        Host.Frames(12);
        Assert.Equal(0, fast.transform.position.x);
        Assert.Equal(1, slow.transform.position.x);
        Assert.Equal(2, done);

        // Tab C slides in at once: the report still waits for tab B, and closing tab C alone reports at once.
        new Activation { activator = tabs, activationIndex = 2 }.Activate(a => done++);
        Assert.Equal(1, instant.transform.position.x);
        Assert.Equal(2, done);
        Host.Frames(12);
        Assert.Equal(0, slow.transform.position.x);
        Assert.Equal(3, done);
        // Index -1 enters nothing and only exits the open tab C.
        new Activation { activator = tabs, activationIndex = -1 }.Activate(a => done++);
        Assert.Equal(0, instant.transform.position.x);
        Assert.Equal(4, done);

        // Closing tab D has no exit to wait on, so it reports at once.
        new Activation { activator = tabs, activationIndex = 3 }.Activate(a => done++);
        // Index 3 exits tab C, which is already closed, and slides tab A in; its report is the
        // fifth count.
        Host.Frames(2);
        new Activation { activator = tabs, activationIndex = -1 }.Activate(a => done++);
        Assert.Equal(6, done);
    }

    [Fact]
    public void GameStartsOnlyOnceTheBeforeStartActivatorCompletes()
    {
        Act_Move intro = null;
        BaseGame game = null;
        Load(() =>
        {
            intro = Mover("Intro", 5, 0, 1);
            game = new GameObject("Game").AddComponent<BaseGame>();
            game.responses.activateBeforeStart = new Activation { activator = intro, activationIndex = 1 };
        });
        // StartGame holds the status at pre while the intro runs. The intro's ten-frame slide to x
        // 1 must report before the game goes in progress, so five frames are too few and fifteen
        // are enough.
        game.StartGame();
        Host.Frames(5);
        Assert.Equal(GameStatus.pre, game.status);
        Host.Frames(10);
        Assert.Equal(1, intro.transform.position.x);
        Assert.Equal(GameStatus.inProgress, game.status);
    }

    [Fact]
    public void SpriteStepWrapsBothWaysAndShowsTheMatchingObjectOnMobile()
    {
        // The platform is set before the scene loads, so the activator uses spritesMobile and
        // leaves the single PC sprite unused.
        Application.platform = RuntimePlatform.Android;
        Sprite[] pages = { new Sprite("p0", 8, 8), new Sprite("p1", 8, 8), new Sprite("p2", 8, 8) };
        GameObject[] hints = new GameObject[3];
        Act_SpriteStep step = null;
        Load(() =>
        {
            step = new GameObject("Help").AddComponent<Act_SpriteStep>();
            step.targetRenderer = step.gameObject.AddComponent<SpriteRenderer>();
            step.sprites.Add(new Sprite("pc", 8, 8));
            step.spritesMobile.AddRange(pages);
            for (int i = 0; i < 3; i++)
                hints[i] = new GameObject("Hint" + i);
            step.enableOnIndexMobileOnly = hints;
        });
        // Right after loading, the first mobile page shows and only the hint at that index is
        // active.
        Assert.Same(pages[0], step.targetRenderer.sprite);
        Assert.Equal(new[] { true, false, false }, System.Array.ConvertAll(hints, h => h.activeSelf));
        // Index -1 steps back one page and wraps from 0 to the last page, 2.
        new Activation { activator = step, activationIndex = -1 }.Activate();
        Assert.Same(pages[2], step.targetRenderer.sprite);
        Assert.Equal(new[] { false, false, true }, System.Array.ConvertAll(hints, h => h.activeSelf));
        Activation next = new Activation { activator = step, activationIndex = 1 };
        // Index 1 steps forward twice, from 2 round to 0 and then to 1, and the hints follow the
        // page.
        next.Activate();
        next.Activate();
        Assert.Same(pages[1], step.targetRenderer.sprite);
        Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(hints, h => h.activeSelf));
    }

    [Fact]
    public void StartUIShowsTheBoostedScreenOnGoldLevels()
    {
        XonGame game = null;
        Act_StartUI startUI = null;
        Load(() =>
        {
            // The round's script is present but idle: only its gold flag is read.
            game = new GameObject("Game").AddComponent<XonGame>();
            game.enabled = false;
            game.goldAchieved = true;
            startUI = new GameObject("StartUI").AddComponent<Act_StartUI>();
            startUI.normalUI = new GameObject("Normal");
            startUI.boostedUI = new GameObject("Boosted");
        });
        // The activation keeps its default index. The gold flag is read again at each Activate, so
        // flipping it between the calls changes which of the two screens is active.
        Activation show = new Activation { activator = startUI };
        show.Activate();
        Assert.True(startUI.boostedUI.activeSelf);
        Assert.False(startUI.normalUI.activeSelf);
        game.goldAchieved = false;
        show.Activate();
        Assert.False(startUI.boostedUI.activeSelf);
        Assert.True(startUI.normalUI.activeSelf);
    }
}
