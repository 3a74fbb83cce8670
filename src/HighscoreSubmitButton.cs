/*
 * Sends the player's high score to a leaderboard. Start locks the button if the high score does
 * not beat the value saved under lastHighScore, and on mobile also while there is no internet.
 * Update then re-checks connectivity every checkInternetTime seconds unless the button is locked
 * for good. A click initializes DataLink, and its callback saves the score, submits it, shows the
 * board and locks the button permanently.
 */
using UnityEngine;
using Buttons2D;

using DataLinks;


public class HighscoreSubmitButton : Button2DResponse
{
    public float checkInternetTime = 3.0f;
    protected int lastHighscore;
    public DataLinkLB leaderboard;
    protected float checkInternetTimer;
    protected bool canUnlock; // since it only ever locks...?

    void Start()
    {
        canUnlock = true;

        if (GameUtility.GetPlatform() == PlatformType.Mobile)
        {
            if (!DataLink.internetActive)
                button.locked = true;

            checkInternetTimer = checkInternetTime;
        }

        int highScore = GameStuff.BaseMetaGame.GetHighScore();
        lastHighscore = PlayerPrefs.GetInt("lastHighScore", 0);
        // An equal score counts as already submitted, so it keeps the button locked.
        if (highScore <= lastHighscore)
        {
            button.locked = true;
            canUnlock = false;
        }
    }

    void Update()
    {
        if (canUnlock && checkInternetTimer > 0 &&
            GameUtility.GetPlatform() == PlatformType.Mobile)
        {
            checkInternetTimer -= Time.deltaTime;
            if (checkInternetTimer <= 0)
            {
                button.locked = !DataLink.internetActive;
                checkInternetTimer = checkInternetTime;
            }
        }
    }

    public override void OnLeftClickUp()
    {
        DataLink.Initialize(OnInitCheck);
    }

    protected void OnInitCheck()
    {
        int highScore = GameStuff.BaseMetaGame.GetHighScore();

        lastHighscore = highScore;

        // The score is saved before submitting, so on the next Start it no longer beats the stored
        // value.
        PlayerPrefs.SetInt("lastHighScore", lastHighscore);
        PlayerPrefs.Save();

        DataLink.leaderboards.SubmitScore(leaderboard, highScore, null);
        DataLink.leaderboards.ShowLeaderboard(leaderboard);

        // as in..it's done w/ this thing.
        button.locked = true;
        canUnlock = false;
    }
}
