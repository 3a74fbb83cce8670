/*
 * Runs a score run as a sequence of LevelManager levels, indexed by the inherited levelIndex. Each
 * gameplay hook does the base score-run bookkeeping first and then tells LevelManager to init,
 * complete or fail the level. Starting or continuing a playthrough starts the level at levelIndex.
 * When no playable level exists at that index, next or quit finishes the run through
 * CompleteGameFromLevel.
 */
using UnityEngine;
using GameLevels;

namespace GameStuff
{
    public class GameMode_SRLevels : GameMode_ScoreRun
    {
        public bool keepLevelManager = true;

        protected override void OnExitGameMode()
        {
            // When false, the manager's object is destroyed on leaving this mode.
            if (!keepLevelManager)
            {
                Object.Destroy(LevelManager.manager.gameObject);
            }
        }

        public override void SetupGameplay()
        {
            // The base call runs first, so defeatOnQuit is set before the level is initialised.
            base.SetupGameplay();

            LevelManager.manager.InitLevel();
        }

        public override void VictoryGameplay()
        {
            // Base victory banks the game's score and advances levelIndex before the manager marks
            // the level complete.
            base.VictoryGameplay();

            LevelManager.manager.CompleteCurrentLevel();
        }

        public override void DefeatedGameplay()
        {
            base.DefeatedGameplay();

            LevelManager.manager.FailCurrentLevel();
        }

        public override void QuitGameplay()
        {
            // levelIndex has already moved past a won level, so a missing or unplayable level here
            // means the levels ran out. Quitting then ends the run with completion announced
            // rather than keeping it.
            Level level = LevelManager.manager.GetLevel(levelIndex);
            if (level != null && level.IsPlayable())
            {
                base.QuitGameplay();
            } else {
                CompleteGameFromLevel();
            }
        }

        public override void NextGameplay()
        {
            // Saved before the next level starts, so the advanced levelIndex persists.
            if (savePlaythrough) {
                SaveCurrentPlaythrough();
            }

            // Returns early when a playable level started; otherwise there is no level left to
            // play.
            if (StartupCurrentLevel()) {
                return;
            }

            CompleteGameFromLevel();
        }

        /// <summary>
        /// The last level was banked at its win; ends the run so the final totals land in lastScore
        /// and lastTime.
        /// </summary>
        protected virtual void CompleteGameFromLevel()
        {
            announceGameCompletion = true;
            EndPlaythrough();
            // This is the same exit route that the base QuitGameplay takes after the run is ended.
            if (playthroughIsGameMode) {
                ExitGameMode();
            } else {
                Application.LoadLevel(startingModeScene);
            }
        }

        protected override void StartPlaythrough()
        {
            base.StartPlaythrough();

            StartupCurrentLevel();
        }

        protected override void ContinuePlaythrough()
        {
            base.ContinuePlaythrough();

            StartupCurrentLevel();
        }

        protected bool StartupCurrentLevel()
        {
            // Returns true only when the index maps to a playable level; callers treat false as
            // the end of the levels.
            Level level = LevelManager.manager.GetLevel(levelIndex);
            if (level != null && level.IsPlayable()) {
                LevelManager.manager.StartLevel(level);
                return true;
            } else {
                return false;
            }
        }
    }
}
