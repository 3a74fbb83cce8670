/*
 * End-of-game popup that adds a lives-lost readout and a gold status to the score-run popup.
 * EndGame hides the high-score marker. It then reads lives lost from the Mitarix game mode and
 * sets the gold flag when none were lost. EndGameVictory shows the marker only on a new record.
 * PlaySound picks the gold or regular sound from the flag, so EndGame must run before it.
 */
using UnityEngine;

using Activators;
using GameStuff;
using GameSounds;

public class MitarixEndGamePopup : ScoreRunEndGamePopup
{
    // Fields.
    public SpriteText livesLostText;
    public Activation activateOnGoldStatus;

    public GameSound playOnRegular;
    public GameSound playOnGold;

    public GameObject highScoreObject;

    public GameObject perfectionObject;
    /// <summary>
    /// Set only in EndGame. It stays false when no Mitarix game mode is found, so PlaySound takes
    /// the regular branch.
    /// </summary>
    protected bool showGold;

    protected override void EndGame()
    {
        // Original.
        base.EndGame();

        // Only works in mobile.
        if (highScoreObject != null)
        {
            // The marker starts hidden here, and EndGameVictory shows it again on a record.
            highScoreObject.SetActive(false);
        }

        // Lives lost stuff.
        GameMode_Mitarix game = BaseMetaGame.GetGameModeType<GameMode_Mitarix>();
        if (game != null)
        {
            // Prefixing string.Empty converts the int to its decimal text, so 0 becomes "0".
            this.livesLostText.text = string.Empty + game.livesLost;
            this.showGold = (game.livesLost == 0);

            if (perfectionObject != null)
            {
                this.perfectionObject.SetActive(this.showGold);
            }
        }
    }

    // Can record this as high score or not.
    protected override void EndGameVictory()
    {
        GameMode_ScoreRun scoreMode = BaseMetaGame.GetGameModeType<GameMode_ScoreRun>();

        // High score.
        int highscore = BaseMetaGame.GetHighScore();
        // The comparison is strict, so equalling the stored high score records nothing: 500
        // against 500 leaves the marker hidden.
        if (scoreMode.GetMetaScore(true) > highscore)
        {
            this.onHighscoreRecord.Activate();
            if (highScoreObject != null)
            {
                highScoreObject.SetActive(true);
            }
        }
    }

    protected override void PlaySound()
    {
        // Original.
        base.PlaySound();

        if (showGold)
        {
            this.activateOnGoldStatus.Activate();

            if (playOnGold != null)
            {
                playOnGold.Play();
            }
        }
        else
        {
            if (playOnRegular != null)
            {
                playOnRegular.Play();
            }
        }
    }
}
