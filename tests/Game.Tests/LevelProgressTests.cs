/*
 * Drives a run through the menu and level scenes with the Round and Player helpers. It checks the
 * progress that LevelManager keeps in memory and in PlayerPrefs. Host.Shutdown followed by
 * Host.Reset ends and restarts the program on the same PlayerPrefs file, so the tests that do it
 * check what survives a restart. The last three tests call LevelManager and Level directly:
 * starting a locked level, unlocking on completion, and picking the high-score play.
 */
using System.Collections.Generic;
using GameLevels;
using GameStuff;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 1, 8 and 9: the run's levels, their saved progress (keys L{i}P/L/C/G and the run's
/// "run" keys), a won and a lost level; then Level's and LevelManager's rules.
/// </summary>
public class LevelProgressTests : HostTest
{
    [Fact]
    public void AKeptRunSurvivesARestartAndContinuesAtTheSavedLevel()
    {
        Round.OpenMenu();
        Assert.Contains("Continue (locked)", Player.Show());
        Player.Click("NewRun");
        Assert.Equal("Level", Application.loadedLevelName);
        // L0P is written as soon as the new run starts, before the level is played; the
        // locked-level test shows no L1P without a start.
        Assert.Equal(1, PlayerPrefs.GetInt("L0P"));
        Round.Start();
        WinByLine();
        int score = XonGame.game.score;
        Assert.True(score > 0);
        Player.Click("Next");
        Host.Frames(2);
        Assert.Contains("LevelText: 02", Player.Show());
        Player.Click("Quit");
        Assert.Equal("Menu", Application.loadedLevelName);

        // The program ends and starts again on the same PlayerPrefs file.
        Host.Shutdown();
        Host.Reset();
        Round.OpenMenu();
        Assert.DoesNotContain("Continue (locked)", Player.Show());
        List<Level> levels = LevelManager.manager.levelProxies;
        // These flags come back from the keys saved before the restart, not from the objects of
        // the first program run.
        Assert.True(levels[0].completed && ((XonLevel)levels[0]).goldAchieved && levels[1].unlocked);
        Assert.False(levels[2].unlocked);
        // Level 2 was loaded once, by Next, so it counts one play.
        Assert.Equal(1, levels[1].played);

        Player.Click("Continue");
        Host.Frames(2);
        Assert.Equal(LevelManager.manager.levelProxies[1], LevelManager.manager.currentLevel);
        string screen = Player.Show();
        Assert.Contains("LevelText: 02", screen);
        // Four lives, the count run.lives holds after a won level in the next test.
        Assert.Contains("LivesText: 4", screen);
        Assert.Equal(score, BaseMetaGame.GetGameModeType<GameMode_Mitarix>().GetMetaScore(false));
    }

    [Fact]
    public void WinningALevelCompletesItUnlocksTheNextAndSavesTheGoldMark()
    {
        Round.StartFrom("NewRun");
        WinByLine();

        GameMode_Mitarix run = BaseMetaGame.GetGameModeType<GameMode_Mitarix>();
        Assert.Equal(XonGame.game.score, run.GetMetaScore(false));
        Assert.Equal(XonGame.game.gameTime, run.GetMetaTime(false));
        Assert.True(run.GetMetaTime(false) > 1);
        Assert.Equal(4, run.lives);
        Assert.Equal(1, PlayerPrefs.GetInt("L0C"));
        // The keys read L{i} plus C for completed, L for unlocked and G for gold: level 0
        // completed and golden, level 1 unlocked, level 2 untouched.
        Assert.Equal(1, PlayerPrefs.GetInt("L1L"));
        Assert.Equal(1, PlayerPrefs.GetInt("L0G"));
        Assert.False(PlayerPrefs.HasKey("L2L"));
        Assert.Equal(LevelPlaythrough.LevelEnd.completed, LevelManager.manager.levelProxies[0].playThroughs[0].levelEnd);
        Assert.Equal(100.0, Social.achievements["first_gold"]);
        // The end popup, moved on screen, shows the round and the perfection of no life lost.
        string screen = Player.Show();
        Assert.Contains("EndScore: +" + XonGame.game.score, screen);
        Assert.Contains("EndLivesLost: 0", screen);
        Assert.Contains("Perfect: PERFECT", screen);
    }

    [Fact]
    public void LosingTheLevelEndsTheRunSavesNoCompletionAndKeepsTheHighScore()
    {
        Round.OpenMenu();
        // Set on the first game mode before NewRun, so the run starts with no spare lives and one
        // loss ends it.
        BaseMetaGame.GetGameModeType<GameMode_Mitarix>(0).startingLives = 0;
        Round.StartFrom("NewRun");
        Round.ParkEnemies(6, -4);
        Round.Go(KeyCode.RightArrow, 3, 0);
        Round.Go(KeyCode.DownArrow, 3, 13);
        Round.Go(KeyCode.RightArrow, 6, 13);
        Round.Go(KeyCode.UpArrow, 6, 5);
        Host.Frames(50);

        GameMode_Mitarix run = BaseMetaGame.GetGameModeType<GameMode_Mitarix>();
        Assert.Equal(GameStatus.defeated, XonGame.game.status);
        Assert.False(run.playthroughActive);
        Assert.Equal(348, run.GetLastPlayScore());
        // runPa reads 0 once the run's playthrough is no longer active.
        Assert.Equal(0, PlayerPrefs.GetInt("runPa"));
        Assert.False(PlayerPrefs.HasKey("L0C") || PlayerPrefs.HasKey("L1L"));
        Assert.False(LevelManager.manager.levelProxies[0].completed);
        Assert.Equal(LevelPlaythrough.LevelEnd.defeat, LevelManager.manager.levelProxies[0].playThroughs[0].levelEnd);
        Player.Click("Quit");
        Host.Frame();
        Assert.Contains("Continue (locked)", Player.Show());

        // The run's high score is kept across a restart of the program.
        Host.Shutdown();
        Host.Reset();
        Round.OpenMenu();
        Assert.Contains("HighscoreText: 348", Player.Show());
    }

    [Fact]
    public void ALockedLevelDoesNotStart()
    {
        Round.OpenMenu();
        Level locked = LevelManager.manager.levelProxies[1];
        // Level 1 is still locked in a fresh menu, so the call is refused and nothing below
        // changes.
        LevelManager.manager.StartLevel(locked);
        Host.Frame();
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Null(LevelManager.manager.currentLevel);
        Assert.Equal(0, locked.played);
        Assert.False(PlayerPrefs.HasKey("L1P"));
    }

    [Fact]
    public void CompletingALevelUnlocksTheFirstLockedLevelsInListOrder()
    {
        Round.OpenMenu();
        List<Level> levels = LevelManager.manager.levelProxies;
        levels[1].unlocked = true;
        LevelManager.manager.CompleteLevel(levels[0]);
        Assert.True(levels[2].unlocked);
        Assert.Equal(1, PlayerPrefs.GetInt("L2L"));
        // L2L is written for the newly unlocked level; level 1 was unlocked only in memory, so
        // nothing writes L1L.
        Assert.False(PlayerPrefs.HasKey("L1L"));
    }

    [Fact]
    public void HighscorePlaythroughIsTheFirstBestScoreOrNone()
    {
        Level level = new GameObject("Level").AddComponent<Level>();
        Assert.Null(level.HighscorePlaythrough());
        foreach (int score in new int[] { 10, 30, 30, 20 })
        {
            LevelPlaythrough playthrough = new LevelPlaythrough();
            playthrough.score = score;
            level.playThroughs.Add(playthrough);
        }
        // Scores 10, 30, 30, 20: the tie between indexes 1 and 2 goes to the earlier one, so the
        // result is the very object at index 1.
        Assert.Same(level.playThroughs[1], level.HighscorePlaythrough());
    }

    /// <summary>Parks the enemies in the field's right strip and fills the rest with one line: 88%.</summary>
    static void WinByLine()
    {
        // The line runs right to x 16 and then down to row 13, leaving the strip past x 16 to the
        // enemies.
        Round.ParkEnemies(18, -6);
        Round.Go(KeyCode.RightArrow, 16, 0);
        Round.Go(KeyCode.DownArrow, 16, 13);
        Host.Frames(10);
        Assert.Equal(GameStatus.victory, XonGame.game.status);
    }
}
