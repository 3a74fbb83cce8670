using TiledGame;
using UnityEngine;

/// <summary>
/// The tests' shared player steps: a key press, and starting and walking a round of the start's game
/// (example/Play/Scenes.cs). The player starts on the border corner (0,0).
/// </summary>
static class Round
{
    /// <summary>Holds the key for a frame, then releases it for a frame.</summary>
    public static void Press(KeyCode key)
    {
        Host.SetKey(key, true);
        Host.Frame();
        Host.SetKey(key, false);
        Host.Frame();
    }

    /// <summary>Registers the start's scenes and loads the menu; the mode starts in its menu and loads it again.</summary>
    public static void OpenMenu()
    {
        Scenes.Register();
        Host.LoadLevel("Menu");
        Host.Frames(2);
    }

    /// <summary>Waits out the level's start delay and starts the round with Space.</summary>
    public static void Start()
    {
        Host.Frames(30);
        Press(KeyCode.Space);
    }

    /// <summary>Opens the menu unless it is shown, clicks the named button (NewRun or Continue) and starts the round.</summary>
    public static void StartFrom(string button)
    {
        if (Application.loadedLevelName != "Menu")
            OpenMenu();
        Player.Click(button);
        Start();
    }

    /// <summary>Stops the enemies where they are (as on a won round), the bouncer at (x, y).</summary>
    public static void ParkEnemies(float x, float y)
    {
        XonGame.motionMaster.SlowDownEnemies(-1, 0);
        XonGame.enemySpawner.enemies[0].transform.position = new Vector3(x, y, 0);
        XonGame.enemySpawner.enemies[1].transform.position = new Vector3(18.5f, -10, 0);
    }

    /// <summary>Holds the arrow key until the player heads for spot (x, y).</summary>
    public static void Go(KeyCode key, int x, int y)
    {
        Host.SetKey(key, true);
        HeadFor(x, y);
        Host.SetKey(key, false);
    }

    /// <summary>Runs frames until the player heads for spot (x, y) or dies, at most 200 frames.</summary>
    public static void HeadFor(int x, int y)
    {
        for (int i = 0; i < 200 && !XonGame.player.isDead; i++)
        {
            TileSpot target = XonGame.player.motion.targetSpot;
            if (target != null && target.iX == x && target.iY == y)
                break;
            Host.Frame();
        }
    }

    /// <summary>Holds the arrow key until the player sets off to the next spot.</summary>
    public static void Step(KeyCode key)
    {
        TileSpot from = XonGame.player.motion.targetSpot;
        Host.SetKey(key, true);
        for (int i = 0; i < 20 && XonGame.player.motion.targetSpot == from; i++)
            Host.Frame();
        Host.SetKey(key, false);
    }

    /// <summary>From (0,0), a line round spot (1,1) back to the border at (0,2): the one-spot pocket fills.</summary>
    public static void Pocket()
    {
        Step(KeyCode.RightArrow);
        Step(KeyCode.RightArrow);
        Step(KeyCode.DownArrow);
        Step(KeyCode.DownArrow);
        Step(KeyCode.LeftArrow);
        Step(KeyCode.LeftArrow);
        Host.Frames(10);
    }
}
