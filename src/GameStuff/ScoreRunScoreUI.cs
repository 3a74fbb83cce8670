/*
 * Score display with counting animation from IncrValueUI. It shows the run's score, plus the
 * current game's when combined is set, or only the current game's score when no run mode exists.
 * Start sets showValue equal to value, so the first number appears without animating. Later
 * score-change events update value, and the base Update counts toward it.
 */
using UnityEngine;

namespace GameStuff
{
    public class ScoreRunScoreUI : IncrValueUI
    {
        protected GameMode_ScoreRun mode;
        public bool combined = false;
        public int gameModeHighindex = -1;

        void Start()
        {
            mode = BaseMetaGame.GetGameModeType<GameMode_ScoreRun>(gameModeHighindex);
            if (mode != null) {
                value = mode.GetMetaScore(combined);
            } else if (BaseGame.baseGame != null) {
                value = BaseGame.baseGame.score;
            }
            showValue = value;
            showFinalValue = showValue;
            UpdateShownText();

            if (BaseGame.baseGame != null) {
                BaseGame.baseGame.onScoreChange += ScoreChanged;
            }
        }

        protected void ScoreChanged(int change)
        {
            // With a mode and combined false, value stays at the run total, which does not change
            // during the game.
            if (combined && mode != null) {
                value = mode.GetMetaScore(combined);
            } else if (mode == null && BaseGame.baseGame != null) {
                value = BaseGame.baseGame.score;
            }
        }
    }
}
