using System.Collections.Generic;
using GameStuff;
using GameLevels;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 7, 10, 11, 15 and 16 from the start's scenes: power-ups, pause, quit / next, the
/// mobile tutorial and the cheats. The player starts on the border corner (0,0).
/// </summary>
public class RoundTests : HostTest
{
    [Fact]
    public void PowerUpsArePickedUpAndActForTheirTimeAndAnUnpickedOneExpires()
    {
        Round.StartFrom("NewRun");
        // Only the bouncer stays, out in the open, away from the player on the border.
        Object.Destroy(XonGame.enemySpawner.enemies[1].gameObject);
        XonGame.enemySpawner.enemies.RemoveAt(1);
        XonEnemy bouncer = XonGame.enemySpawner.enemies[0];
        XonPowerupSpawner spawner = XonGame.powerupSpawner;

        // The spawner's first power-up comes after its random delay of 5 to 10 s.
        spawner.spawnPowerups = new List<XonPowerup> { Scenes.powerups[0] };
        for (int i = 0; i < 500 && Object.FindObjectOfType<XonPowerup>() == null; i++)
            Host.Frame();
        PickUp();
        Assert.Null(Object.FindObjectOfType<XonPowerup>());
        Assert.Equal(50, XonGame.game.score);
        Assert.Equal("SpeedUpBanner", Host.Find("PowerupBanner").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(1.5f, XonGame.player.motion.speedMultiplier);
        Host.Frames(300);
        Assert.Equal(1f, XonGame.player.motion.speedMultiplier);

        spawner.spawnPowerups = new List<XonPowerup> { Scenes.powerups[1] };
        spawner.SpawnPowerup();
        PickUp();
        SpriteRenderer edge = Host.Find("FadeEdge").GetComponent<SpriteRenderer>();
        Assert.Equal(0.4f, bouncer.speedMultiplier);
        Assert.True(edge.enabled);
        // A second one picked while the edge fades out keeps the edge for its own time.
        Host.Frames(250);
        spawner.SpawnPowerup();
        PickUp();
        Host.Frames(100);
        Assert.True(edge.enabled);
        Host.Frames(300);
        Assert.Equal(1f, bouncer.speedMultiplier);
        Assert.False(edge.enabled);

        // In super mode the bouncer's touch kills the bouncer, for its score.
        spawner.spawnPowerups = new List<XonPowerup> { Scenes.powerups[2] };
        spawner.SpawnPowerup();
        PickUp();
        Assert.True(XonGame.player.isSuper);
        bouncer.transform.position = XonGame.player.transform.position + new Vector3(0, -1, 0);
        Host.Frames(2);
        Assert.True(bouncer.dead);
        Assert.False(XonGame.player.isDead);
        Assert.Equal(300, XonGame.game.score);

        // Left where it spawned, a power-up goes when its 10 s are up.
        spawner.SpawnPowerup();
        Host.Frames(490);
        Assert.NotNull(Object.FindObjectOfType<XonPowerup>());
        Host.Frames(20);
        Assert.Null(Object.FindObjectOfType<XonPowerup>());
    }

    [Fact]
    public void EscapeOnMobilePausesTimeAndMotionAndADefeatAskedMeanwhileComesOnUnpause()
    {
        Application.platform = RuntimePlatform.Android;
        Round.OpenMenu();
        Tap("NewRun");
        Round.Start();
        Host.Frames(10);

        Round.Press(KeyCode.Escape);
        Assert.True(XonGame.game.paused);
        float time = XonGame.game.gameTime;
        Vector3 enemy = XonGame.enemySpawner.enemies[0].transform.position;
        Host.Frames(50);
        Assert.Equal(time, XonGame.game.gameTime);
        Assert.Equal(enemy, XonGame.enemySpawner.enemies[0].transform.position);

        XonGame.game.Defeat();
        Assert.Equal(GameStatus.inProgress, XonGame.game.status);
        Tap("Pause");
        Assert.False(XonGame.game.paused);
        Assert.Equal(GameStatus.defeated, XonGame.game.status);
    }

    [Fact]
    public void QuitKeepsTheRunAWinOffersNextAndADefeatOnlyQuit()
    {
        Round.StartFrom("NewRun");
        Assert.Contains("buttons: Pause, Quit\n", Player.Show().Replace("\r", ""));
        Assert.False(Player.Click("Next"));
        Player.Click("Quit");
        Host.Frame();
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("runPa"));
        Assert.DoesNotContain("Continue (locked)", Player.Show());

        Round.StartFrom("Continue");
        Calm();
        XonGame.game.winPercentage = 0;
        Round.Pocket();
        Assert.Equal(GameStatus.victory, XonGame.game.status);
        Assert.Contains("buttons: Quit, Next\n", Player.Show().Replace("\r", ""));
        Player.Click("Next");
        Host.Frame();
        Assert.Contains("LevelText: 02", Player.Show());
        Assert.Contains("LivesText: 4", Player.Show());

        Round.Start();
        XonGame.game.Defeat();
        Assert.Contains("buttons: Quit\n", Player.Show().Replace("\r", ""));
        Player.Click("Quit");
        Host.Frame();
        Assert.Contains("Continue (locked)", Player.Show());
    }

    [Fact]
    public void OnMobileTheTutorialStepsOnTouchesOnTheFirstLevelOnly()
    {
        // A kept run at the second level.
        PlayerPrefs.SetInt("runLi", 1);
        PlayerPrefs.SetInt("runPa", 1);
        PlayerPrefs.SetInt("L1L", 1);
        Application.platform = RuntimePlatform.Android;
        Round.OpenMenu();
        Tap("Continue");
        Round.Start();
        Assert.Contains("LevelText: 02", Player.Show());
        Assert.Null(Host.Find("Tutorial"));

        Tap("Quit");
        Tap("NewRun");
        Round.Start();
        // A touch before the step's second is up does not advance it.
        Touch();
        Assert.Contains("TutorialSwipe: SWIPE TO MOVE", Player.Show());
        Host.Frames(50);
        Touch();
        Assert.DoesNotContain("SWIPE TO MOVE", Player.Show());
        Assert.Contains("TutorialFill: CLOSE AREAS TO FILL", Player.Show());
        Host.Frames(50);
        Touch();
        Assert.Null(Host.Find("Tutorial"));
    }

    [Fact]
    public void CheatsActOnlyWhenEnabledAndWithLeftShiftHeld()
    {
        Round.StartFrom("NewRun");
        MitarixCheats cheats = Object.FindObjectOfType<MitarixCheats>();
        cheats.enableCheats = false;
        Host.SetKey(KeyCode.LeftShift, true);
        Round.Press(KeyCode.O);
        Host.SetKey(KeyCode.LeftShift, false);
        Host.Frame();
        cheats.enableCheats = true;
        Round.Press(KeyCode.O);
        Assert.Equal(GameStatus.inProgress, XonGame.game.status);

        Host.SetKey(KeyCode.LeftShift, true);
        Round.Press(KeyCode.O);
        Assert.Equal(GameStatus.victory, XonGame.game.status);
        // U unlocks every level and completes all but the last, I gives them all gold.
        Round.Press(KeyCode.U);
        List<Level> levels = LevelManager.manager.levelProxies;
        Assert.True(levels.TrueForAll(level => level.unlocked));
        Assert.True(levels[0].completed && levels[1].completed && !levels[2].completed);
        Round.Press(KeyCode.I);
        Assert.True(levels.TrueForAll(level => ((XonLevel)level).goldAchieved));
        Host.SetKey(KeyCode.LeftShift, false);
        // The run now stands at the last level.
        Player.Click("Next");
        Host.Frame();
        Assert.Contains("LevelText: 03", Player.Show());
    }

    /// <summary>Stops the enemies on the far side of the field, as on a won round, so that the player's lines are safe.</summary>
    static void Calm()
    {
        XonGame.motionMaster.SlowDownEnemies(-1, 0);
        foreach (XonEnemy enemy in XonGame.enemySpawner.enemies)
            enemy.transform.position = new Vector3(15, -8, 0);
    }

    /// <summary>Moves the power-up to the spot right of the player and steps onto it.</summary>
    static void PickUp()
    {
        Object.FindObjectOfType<XonPowerup>().transform.position = XonGame.player.transform.position + new Vector3(1, 0, 0);
        Round.Step(KeyCode.RightArrow);
        Host.Frames(10);
    }

    /// <summary>A finger down and up on the named object (buttons take touches on mobile).</summary>
    static void Tap(string name)
    {
        Camera camera = Camera.main;
        Vector3 offset = (Host.Find(name).transform.position - camera.transform.position) * (Screen.height / (2 * camera.orthographicSize));
        Vector2 at = new Vector2(Screen.width / 2f + offset.x, Screen.height / 2f + offset.y);
        Host.SetTouches(new Touch(0, at, TouchPhase.Began, Vector2.zero));
        Host.Frame();
        Host.SetTouches(new Touch(0, at, TouchPhase.Ended, Vector2.zero));
        Host.Frame();
    }

    /// <summary>A touch in the middle of the screen, for one frame.</summary>
    static void Touch()
    {
        Host.SetTouches(new UnityEngine.Touch(0, new Vector2(Screen.width / 2f, Screen.height / 2f), TouchPhase.Began, Vector2.zero));
        Host.Frame();
    }
}
