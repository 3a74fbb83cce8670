using System.Linq;
using GameStuff;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 12 and 13 from the start's scenes: the campaign's completion announced in the menu, the
/// level's HUD and the menu's progress bar.
/// </summary>
public class CampaignTests : HostTest
{
    [Fact]
    public void WinningTheLastLevelCompletesTheCampaignAndTheMenuAnnouncesItOnce()
    {
        // A kept run at the last level; the first two levels are completed, only the second with gold.
        PlayerPrefs.SetInt("runLi", 2);
        PlayerPrefs.SetInt("runPa", 1);
        PlayerPrefs.SetInt("runlife", 3);
        for (int i = 0; i < 3; i++)
            PlayerPrefs.SetInt("L" + i + "L", 1);
        PlayerPrefs.SetInt("L0C", 1);
        PlayerPrefs.SetInt("L1C", 1);
        PlayerPrefs.SetInt("L1G", 1);
        Round.OpenMenu();
        Player.Click("Continue");
        WinAndGoNext();
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.True(Social.achievements.ContainsKey("completion"));
        Assert.False(Social.achievements.ContainsKey("gold_completion"));
        Assert.Contains("Completed: GAME COMPLETED", Player.Show());
        Assert.Contains("CompletionScore: 10", Player.Show());
        Assert.Contains("HighscoreText: 10", Player.Show());
        Assert.DoesNotContain("ALL GOLD", Player.Show());

        // A new run through all three levels without a life lost: every level has gold.
        Player.Click("NewRun");
        for (int i = 0; i < 3; i++)
            WinAndGoNext();
        Assert.True(Social.achievements.ContainsKey("gold_completion"));
        Assert.Contains("GoldCompleted: ALL GOLD", Player.Show());
        Assert.Contains("GoldCompletionScore: 50", Player.Show());
        Assert.Contains("HighscoreText: 50", Player.Show());
        Assert.DoesNotContain("GAME COMPLETED", Player.Show());

        // Once: the menu shown again announces nothing.
        Host.LoadLevel("Menu");
        Host.Frame();
        Assert.DoesNotContain("COMPLETED", Player.Show());
        Assert.DoesNotContain("ALL GOLD", Player.Show());
        Assert.DoesNotContain("CompletionScore", Player.Show());
    }

    [Fact]
    public void TheMenuBarColoursTheLevelsAndTheHudShowsTheRoundAfterAFill()
    {
        // Saved: a high score of 500, the first level played, the second completed, the third gold.
        PlayerPrefs.SetInt("runLi", 0);
        PlayerPrefs.SetInt("runHs", 500);
        PlayerPrefs.SetInt("L0P", 1);
        PlayerPrefs.SetInt("L1C", 1);
        PlayerPrefs.SetInt("L2C", 1);
        PlayerPrefs.SetInt("L2G", 1);
        Round.OpenMenu();
        MitarixGameProgressSegment[] segments = Object.FindObjectsOfType<MitarixGameProgressSegment>().OrderBy(s => s.transform.position.x).ToArray();
        Assert.Equal(3, segments.Length);
        Assert.Equal(new Color(0.6f, 0.6f, 0.6f), segments[0].segmentRenderer.color);
        Assert.Equal(new Color(0, 1, 0), segments[1].segmentRenderer.color);
        Assert.Equal(new Color(1, 0.8f, 0), segments[2].segmentRenderer.color);
        Assert.False(segments[1].goldRenderer.enabled);
        Assert.True(segments[2].goldRenderer.enabled);
        Assert.Contains("HighscoreText: 500", Player.Show());

        Round.StartFrom("NewRun");
        XonGame.motionMaster.SlowDownEnemies(-1, 0);
        Round.Pocket();
        Host.Frames(40);
        string hud = Player.Show();
        Assert.Contains("Score: 10", hud);
        Assert.Contains("TimeText: 00:01", hud);
        Assert.Contains("LevelText: 01", hud);
        Assert.Contains("HighscoreText: 500", hud);
        Assert.Contains("LivesText: 3", hud);
    }

    /// <summary>Starts the round, wins it with a small fill (the win percentage put at 0) and clicks Next.</summary>
    static void WinAndGoNext()
    {
        Round.Start();
        XonGame.motionMaster.SlowDownEnemies(-1, 0);
        XonGame.game.winPercentage = 0;
        Round.Pocket();
        Player.Click("Next");
        Host.Frame();
    }
}
