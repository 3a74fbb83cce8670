/*
 * Starts a score-run game mode directly in its own scene and scores with a button worth 50. It
 * then checks what the run banks on victory, and how a defeat ends the run and resets progress.
 */
using Buttons2D;
using GameStuff;
using UnityEngine;
using Xunit;

/// <summary>Job 18: the plain score run banks each won level, with the sample score button.</summary>
public class ScoreRunTests : HostTest
{
    [Fact]
    public void ScoreRunBanksWonLevelsAndDefeatEndsTheRun()
    {
        // Launched straight into the mode's scene: the meta game starts the run there.
        GameMode_ScoreRun run = null;
        Host.AddScene("game", () =>
        {
            new GameObject("Camera").AddComponent<Camera>();
            new GameObject("Buttons").AddComponent<Button2DManager>();
            GameObject meta = new GameObject("Meta");
            GameMode_ScoreRun mode = meta.AddComponent<GameMode_ScoreRun>();
            mode.startingModeScene = "game";
            mode.playthroughIsGameMode = true;
            meta.AddComponent<BaseMetaGame>().AddGameMode(mode);
            // Keeps the mode from the first load, so a later load of the scene does not replace
            // the one the test reads.
            run = run ?? mode;
            new GameObject("Game").AddComponent<BaseGame>();
            GameObject button = new GameObject("Score");
            button.AddComponent<BoxCollider2D>();
            button.AddComponent<Button2D>();
            button.AddComponent<Button_Score>().scoreChange = 50;
        });
        Host.LoadLevel("game");
        Host.Frames(2);

        BaseGame.baseGame.StartGame();
        Player.Click("Score");
        Player.Click("Score");
        // Runs frames so the level's time reaches one second, which is checked to three decimals.
        Host.Frames(46);
        BaseGame.baseGame.Victory();
        Assert.Equal(100, run.GetMetaScore(false));
        Assert.Equal(1f, run.GetMetaTime(false), 3);
        Assert.Equal(1, BaseMetaGame.GetMetaProgressIndex());
        Assert.Equal(100, BaseMetaGame.GetHighScore());

        BaseGame.baseGame.NextGame();
        Host.Frames(2);
        Assert.Equal(0, BaseGame.baseGame.score);
        BaseGame.baseGame.StartGame();
        Player.Click("Score");
        // 100 banked from the first level plus 50 now; passing true counts the level in progress.
        Assert.Equal(150, run.GetMetaScore(true));
        BaseGame.baseGame.Defeat();
        // Defeat ends the playthrough; its last score is the 150 reached, and progress goes back
        // to 0.
        Assert.False(run.playthroughActive);
        Assert.Equal(150, run.GetLastPlayScore());
        Assert.Equal(0, BaseMetaGame.GetMetaProgressIndex());
    }
}
