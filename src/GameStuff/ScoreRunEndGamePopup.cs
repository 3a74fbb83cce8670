/*
 * End-of-game popup that writes the score run's combined time and score into optional text fields
 * before the base popup logic runs. Combined means the run totals plus the finishing game. Without
 * a score-run mode, the fields are left unchanged.
 */
using UnityEngine;

namespace GameStuff
{
    public class ScoreRunEndGamePopup : EndGamePopup
    {
        public SpriteText metaTime;
        public SpriteText metaScore;

        protected override void EndGame()
        {
            GameMode_ScoreRun scoreRun = BaseMetaGame.GetGameModeType<GameMode_ScoreRun>();
            if (scoreRun != null) {
                if (metaTime != null) {
                    metaTime.text = GameUtility.TimeString(scoreRun.GetMetaTime(true),true);
                }
                if (metaScore != null) {
                    // Concatenating with an empty string turns the int into text.
                    metaScore.text = string.Empty + scoreRun.GetMetaScore(true);
                }
            }

            base.EndGame();
        }
    }
}
