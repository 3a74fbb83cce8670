/*
 * Tracks a score run, a playthrough that adds up score and time over successive games and advances
 * levelIndex on each victory, while keeping the highest index and score reached. BaseMetaGame
 * drives it through the gameplay hooks. Victory and defeat fold the current BaseGame's score and
 * time into the run totals via SyncMetaToGame, and defeat ends the run. Quit either ends the run
 * or, with keepPlaythroughActive, keeps it for continuing later. With savePlaythrough, state is
 * loaded once on Awake and written to PlayerPrefs under persistanceKey plus a two-letter suffix.
 * The Begin methods start this mode if it is not current, then start or continue the playthrough.
 */
using UnityEngine;

namespace GameStuff
{
    public class GameMode_ScoreRun : BaseMetaGameMode
    {
        /// <summary>
        /// True between StartPlaythrough and EndPlaythrough; continue buttons and progress UI read
        /// it through playthroughActive.
        /// </summary>
        protected bool _playthroughActive = false;
        public bool playthroughActive { get { return _playthroughActive; } }
        /// <summary>
        /// Zero-based index of the current game in the run; the UI shows it plus one.
        /// </summary>
        public int levelIndex = 0;
        protected int score = 0;
        protected int highIndex = 0;
        protected int highScore = 0;
        /// <summary>
        /// Totals of the last ended run, copied in by EndPlaythrough; end screens and score
        /// submission read them.
        /// </summary>
        protected int lastScore = 0;
        protected float lastTime = 0f;
        /// <summary>
        /// Only finished games are summed here; the running game's time is added only when
        /// GetMetaTime is asked for combined.
        /// </summary>
        protected float totalGameTime = 0f;

        public bool keepPlaythroughActive = false;
        public bool savePlaythrough = false;
        protected bool loadedSave = false;
        public string persistanceKey;
        public bool playthroughIsGameMode = false;

        void Awake()
        {
            ScoreRunAwake();
        }

        protected virtual void ScoreRunAwake()
        {
            // loadedSave stops a repeat call from overwriting in-memory state with the stored
            // values.
            if (savePlaythrough && !loadedSave) {
                LoadCurrentPlaythrough();
                loadedSave = true;
            }
        }

        public void BeginStartNewGame()
        {
            // running is set before StartGameMode, so OnStartGameMode does not start or continue
            // the playthrough a second time.
            running = true;
            if (BaseMetaGame.metaGame.currentGameMode != this) {
                BaseMetaGame.metaGame.StartGameMode(this);
            }
            StartPlaythrough();
        }
        public void BeginContinueGame()
        {
            running = true;
            if (BaseMetaGame.metaGame.currentGameMode != this) {
                BaseMetaGame.metaGame.StartGameMode(this);
            }
            ContinuePlaythrough();
        }

        protected override void OnStartGameMode()
        {
            // Auto-starts only when this mode is itself the playthrough and was not begun through
            // a Begin method. An active saved run is continued instead of restarted.
            if (playthroughIsGameMode && !running) {
                if (!_playthroughActive) {
                    StartPlaythrough();
                } else {
                    ContinuePlaythrough();
                }
            }
        }

        public int GetHighIndex()
        {
            return highIndex;
        }
        public override int GetMetaProgressIndex()
        {
            return levelIndex;
        }

        public int GetMetaScore(bool combined)
        {
            // combined adds the in-progress game, e.g. a run total of 300 plus a current 45 gives
            // 345.
            int sc = score;
            if (combined && BaseGame.baseGame != null) {
                sc += BaseGame.baseGame.score;
            }
            return sc;
        }
        public float GetMetaTime(bool combined)
        {
            float gt = totalGameTime;
            if (combined && BaseGame.baseGame != null) {
                gt += BaseGame.baseGame.gameTime;
            }
            return gt;
        }

        public override int GetHighScore()
        {
            return highScore;
        }
        public virtual int GetLastPlayScore()
        {
            return lastScore;
        }
        public virtual float GetLastPlayTime()
        {
            return lastTime;
        }

        public override void SetupGameplay()
        {
            // With a kept playthrough, quitting a game is not treated as defeat.
            BaseGame.baseGame.defeatOnQuit = !keepPlaythroughActive;
        }
        public override void StartedGameplay()
        {

        }
        public override void VictoryGameplay()
        {
            // Banks the game first, so the high score is checked before levelIndex moves on.
            SyncMetaToGame(true);
            levelIndex++;
            // Example: highIndex 2, and a win at index 2 sets levelIndex to 3, which raises
            // highIndex to 3 and fires the hook.
            if (levelIndex > highIndex) {
                highIndex = levelIndex;
                OnHighindexIncreased();
            }
        }
        public override void DefeatedGameplay()
        {
            // Totals are banked before EndPlaythrough copies them into lastScore and lastTime.
            SyncMetaToGame(true);
            EndPlaythrough();
        }
        public override void RestartedGameplay()
        {

        }
        public override void QuitGameplay()
        {
            if (_playthroughActive) {
                if (keepPlaythroughActive) {
                    // Passing false adds nothing, so the unfinished game's score and time stay out
                    // of the kept run.
                    SyncMetaToGame(false);
                    if (savePlaythrough) {
                        SaveCurrentPlaythrough();
                    }
                } else {
                    EndPlaythrough();
                }
            }

            if (playthroughIsGameMode) {
                ExitGameMode();
            } else {
                Application.LoadLevel(startingModeScene);
            }
        }
        public override void NextGameplay()
        {
            if (savePlaythrough) {
                SaveCurrentPlaythrough();
            }
            Application.LoadLevel(startingModeScene);
        }

        protected virtual void StartPlaythrough()
        {
            // An already active run is ended first, so its totals become the last-play values and
            // get saved before the reset.
            if (_playthroughActive) {
                EndPlaythrough();
            }

            _playthroughActive = true;
            levelIndex = 0;
            score = 0;
            totalGameTime = 0f;
        }
        protected virtual void ContinuePlaythrough()
        {

        }
        public virtual void EndPlaythrough()
        {
            if (_playthroughActive) {
                // Guarded, so a second call leaves lastScore and lastTime intact; the save below
                // still runs.
                lastScore = score;
                lastTime = totalGameTime;
                _playthroughActive = false;
                levelIndex = 0;
                score = 0;
                totalGameTime = 0f;
            }
            if (savePlaythrough) {
                SaveCurrentPlaythrough();
            }
        }

        protected virtual void LoadCurrentPlaythrough()
        {
            // High values load whether or not a run was saved, and they default to 0 when the keys
            // are absent.
            highIndex = PlayerPrefs.GetInt(persistanceKey+"Hi",0);
            highScore = PlayerPrefs.GetInt(persistanceKey+"Hs",0);

            // The "Li" key marks a saved run; without it the run's fields keep their defaults.
            if (PlayerPrefs.HasKey(persistanceKey+"Li")) {
                levelIndex = PlayerPrefs.GetInt(persistanceKey+"Li",0);
                score = PlayerPrefs.GetInt(persistanceKey+"Sc",0);

                totalGameTime = PlayerPrefs.GetFloat(persistanceKey+"Gt",0f);

                // Only a stored 1 marks the run active.
                _playthroughActive = PlayerPrefs.GetInt(persistanceKey+"Pa",0) == 1;
            }
        }
        /// <summary>
        /// Progress fields are written only for a kept, active run; the high index and score and the
        /// "Pa" flag are always written, so a finished run keeps its high score and is not resumed.
        /// </summary>
        protected virtual void SaveCurrentPlaythrough()
        {
            PlayerPrefs.SetInt(persistanceKey+"Hi",highIndex);
            PlayerPrefs.SetInt(persistanceKey+"Hs",highScore);

            if (keepPlaythroughActive && _playthroughActive) {
                PlayerPrefs.SetInt(persistanceKey+"Li",levelIndex);
                PlayerPrefs.SetInt(persistanceKey+"Sc",score);

                PlayerPrefs.SetFloat(persistanceKey+"Gt",totalGameTime);
            }

            PlayerPrefs.SetInt(persistanceKey+"Pa",_playthroughActive ? 1 : 0);

            // Flushes the changed PlayerPrefs to storage.
            PlayerPrefs.Save();
        }

        protected virtual void SyncMetaToGame(bool levelEnd)
        {
            // Only a level end adds to the totals. Example: score 120 plus a game's 80 gives 200,
            // which beats a high of 150, so highScore becomes 200.
            if (levelEnd) {
                score += BaseGame.baseGame.score;
                totalGameTime += BaseGame.baseGame.gameTime;
                if (score > highScore) {
                    highScore = score;
                    OnHighscoreIncreased();
                }
            }
        }

        /// <summary>
        /// Empty hooks, called right after a new high value is stored.
        /// </summary>
        protected virtual void OnHighscoreIncreased()
        {

        }
        protected virtual void OnHighindexIncreased()
        {

        }
    }
}
