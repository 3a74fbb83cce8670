/*
 * Plays the first level through the Round helpers and checks what reaches Social and PlayerPrefs.
 * The checks cover achievement progress on a win and a high score submitted once from the menu.
 * They also cover the submit buttons' lock on a mobile platform with no connection. The assertions
 * read Social.achievements, Social.scores, Host.actions and the buttons' locked flag.
 */
using Buttons2D;
using GameStuff;
using UnityEngine;
using Xunit;

/// <summary>Job 14: achievements reported on a won level, and the high score submitted to the leaderboard.</summary>
public class LeaderboardTests : HostTest
{
    [Fact]
    public void AFullyFilledFirstLevelUnlocksAchievementsAndTheNewHighScoreIsSubmittedOnce()
    {
        Round.StartFrom("NewRun");
        // Without enemies one line closes both sides of the field.
        foreach (XonEnemy enemy in XonGame.enemySpawner.enemies)
            Object.Destroy(enemy.gameObject);
        XonGame.enemySpawner.enemies.Clear();
        Round.Go(KeyCode.RightArrow, 3, 0);
        Round.Go(KeyCode.DownArrow, 3, 13);
        Host.Frames(10);

        Assert.Equal(GameStatus.victory, XonGame.game.status);
        Assert.Equal(100.0, Social.achievements["first_level"]);
        Assert.Equal(100.0, Social.achievements["total_filling"]);
        Assert.False(Social.achievements.ContainsKey("completion"));
        // The score is read before Quit leaves the level, to compare with what gets submitted.
        int score = XonGame.game.score;
        Assert.Contains("NewHighscore: NEW HIGHSCORE", Player.Show());
        Player.Click("Quit");
        Host.Frame();
        Button2D submit = Host.Find("SubmitScore").GetComponent<Button2D>();
        Assert.False(submit.locked);

        Player.Click("SubmitScore");
        // The second click must not submit again: one score stays in the list and the button ends
        // locked.
        Player.Click("SubmitScore");
        Assert.Equal(new long[] { score }, Social.scores["highscores"].ToArray());
        Assert.Contains("signed in", Host.actions);
        Assert.Contains("leaderboard highscores: " + score, Host.actions);
        Assert.Equal(score, PlayerPrefs.GetInt("lastHighScore"));
        Assert.True(submit.locked);
    }

    [Fact]
    public void OnMobileTheSubmitButtonsAreLockedWhileOffline()
    {
        // A saved run's high score, not yet submitted.
        PlayerPrefs.SetInt("runLi", 0);
        PlayerPrefs.SetInt("runHs", 500);
        Application.platform = RuntimePlatform.Android;
        Application.internetReachability = NetworkReachability.NotReachable;
        Round.OpenMenu();
        Button2D runSubmit = new GameObject("SubmitRunScore").AddComponent<Button2D>();
        runSubmit.gameObject.AddComponent<ScoreRunSubmitScoreButton>();
        Host.Frame();
        Assert.Equal(500, BaseMetaGame.GetHighScore());
        Assert.True(Host.Find("SubmitScore").GetComponent<Button2D>().locked);

        // Rechecked every 3 seconds.
        Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        // At 0.02 s a frame, the step the cloud test in PoolTests measures, 140 frames are 2.8 s
        // and 160 are 3.2 s, either side of the 3-second recheck.
        Host.Frames(140);
        Assert.True(Host.Find("SubmitScore").GetComponent<Button2D>().locked);
        Assert.True(runSubmit.locked);
        Host.Frames(20);
        Assert.False(Host.Find("SubmitScore").GetComponent<Button2D>().locked);
        Assert.False(runSubmit.locked);
    }
}
