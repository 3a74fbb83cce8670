/*
 * Builds a small levels-mode game by hand and plays it through level buttons. AddScenes registers
 * a menu scene and one scene per level, each rebuilt by its lambda whenever Host.LoadLevel loads
 * it. The Level objects are made once per AddScenes call and handed to the menu's LevelManager,
 * which saves progress through LevelP_PlayerPrefs. The first test clicks between scenes, then
 * restarts the host and calls AddScenes again, since a reset host has no scenes, to check the
 * saved progress. The second test checks the play time recorded after a restart that the scene
 * handles itself.
 */
using System.Collections.Generic;
using Buttons2D;
using GameLevels;
using GameStuff;
using UnityEngine;
using Xunit;

/// <summary>Job 17: the generic levels mode, its level buttons and the levels' progress in PlayerPrefs.</summary>
public class LevelsModeTests : HostTest
{
    // The level select "menu" (meta game in the levels mode, level manager, Play and level-2 buttons)
    // and two level scenes, each with a game and Next and Menu buttons. Level 1 is unlocked in the inspector.
    static void AddScenes()
    {
        Level[] levels = new Level[2];
        // Made outside any scene, so the same Level objects reach the manager on every load of the
        // menu.
        using (Host.Prefabs())
        {
            for (int i = 0; i < levels.Length; i++)
            {
                levels[i] = new GameObject("Level" + i).AddComponent<Level>();
                levels[i].sceneName = "level" + i;
                levels[i].unlockCount = 1;
            }
        }
        // Set after the block, so only level 0 starts unlocked and the Level2 button is refused at
        // first.
        levels[0].unlocked = true;
        Host.AddScene("menu", () =>
        {
            Common();
            GameObject meta = new GameObject("Meta");
            GameMode_Levels mode = meta.AddComponent<GameMode_Levels>();
            mode.startingModeScene = "menu";
            meta.AddComponent<BaseMetaGame>().AddGameMode(mode);
            LevelManager manager = new GameObject("Levels").AddComponent<LevelManager>();
            manager.levelData.AddRange(levels);
            LevelBase menu = manager.gameObject.AddComponent<LevelBase>();
            menu.sceneName = "menu";
            manager.menuData.Add(menu);
            manager.persistence = manager.gameObject.AddComponent<LevelP_PlayerPrefs>();
            Button("Play", 0, Button2DR_Level.UseSetting.play, 0);
            Button("Level2", 2, Button2DR_Level.UseSetting.level, 1);
        });
        for (int i = 0; i < levels.Length; i++)
        {
            Host.AddScene("level" + i, () =>
            {
                Common();
                new GameObject("Game").AddComponent<BaseGame>();
                new GameObject("Init").AddComponent<LevelInitr>();
                Button("Next", 0, Button2DR_Level.UseSetting.next, 0);
                Button("Menu", 2, Button2DR_Level.UseSetting.mainMenu, 0);
            });
        }
    }

    static void Common()
    {
        new GameObject("Camera").AddComponent<Camera>();
        new GameObject("Buttons").AddComponent<Button2DManager>();
    }

    static void Button(string name, float x, Button2DR_Level.UseSetting setting, int index)
    {
        GameObject go = new GameObject(name);
        // The buttons sit at x 0 and x 2, so their colliders, 1 wide by default, do not overlap.
        go.transform.position = new Vector3(x, 0, 0);
        go.AddComponent<BoxCollider2D>();
        go.AddComponent<Button2D>();
        Button2DR_Level level = go.AddComponent<Button2DR_Level>();
        level.setting = setting;
        level.index = index;
    }

    [Fact]
    public void LevelButtonsPlayWinGoNextAndBackToMenuAndProgressSurvivesRestart()
    {
        AddScenes();
        Host.LoadLevel("menu");
        Host.Frame();
        Player.Click("Level2");
        // Level 1 is still locked, so the click leaves the menu loaded.
        Assert.Equal("menu", Application.loadedLevelName);

        Player.Click("Play");
        Assert.Equal("level0", Application.loadedLevelName);
        Host.Frame();
        BaseGame.baseGame.StartGame();
        BaseGame.baseGame.score = 120;
        BaseGame.baseGame.Victory();
        Player.Click("Next");
        Assert.Equal("level1", Application.loadedLevelName);
        Player.Click("Menu");
        Assert.Equal("menu", Application.loadedLevelName);
        Player.Click("Level2");
        // Winning level 0 unlocked level 1, so the same button now loads it.
        Assert.Equal("level1", Application.loadedLevelName);

        // Errors are checked here too because Reset below starts the host afresh before Dispose
        // reads them.
        Assert.Empty(Host.errors);
        Host.Shutdown();
        Host.Reset();
        AddScenes();
        Host.LoadLevel("menu");
        Host.Frame();
        Player.Click("Play");
        Assert.Equal("level1", Application.loadedLevelName);
        Level first = LevelManager.manager.GetLevel(0), second = LevelManager.manager.GetLevel(1);
        Assert.True(first.completed);
        Assert.Equal(120, first.HighscorePlaythrough().score);
        Assert.Equal(1, first.played);
        Assert.True(second.unlocked);
        Assert.False(second.completed);
        // Three plays of level 1: loaded by Next, by Level2, and by Play after the restart; level
        // 0 was loaded once, by the first Play.
        Assert.Equal(3, second.played);
    }

    [Fact]
    public void ARestartLeftToTheSceneMarksTheLevelsPlayStartOnce()
    {
        AddScenes();
        Host.LoadLevel("menu");
        Host.Frame();
        Player.Click("Play");
        Host.Frame();
        BaseGame game = BaseGame.baseGame;
        // With internalRestart off, RestartGame leaves the restart to the scene, the case this
        // test is about.
        game.internalRestart = false;
        game.StartGame();
        game.RestartGame();
        // The play is marked as started at the restart, not again on each frame until the next start.
        Host.Frames(50);
        game.StartGame();
        game.Victory();
        List<LevelPlaythrough> plays = LevelManager.manager.currentLevel.playThroughs;
        // 50 frames at 0.02 s are 1.0 s, the time from the restart to the victory, checked to one
        // decimal.
        Assert.Equal(1.0, plays[plays.Count - 1].gameTime, 1);
    }
}
