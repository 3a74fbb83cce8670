/*
 * Menu button that begins a score run when its activation completes, either as a new game or as a
 * continuation of the saved run. The mode is looked up once at Start by gameModeIndex. A continue
 * button is locked when no run is active. Hovering on or off fires extra activations only while a
 * run is active.
 */
using Buttons2D;
using Activators;

namespace GameStuff
{
    public class ScoreRunPlayButton : Button2DR_Activator
    {
        protected GameMode_ScoreRun gameMode;
        public int gameModeIndex = 0;

        public mode playMode = mode.startNewGame;
        public Activation activateOnHoverContinue;
        public Activation activateOnHoverOffContinue;

        public enum mode
        {
            startNewGame,
            continueGame
        }

        void Start()
        {
            // Looked up once, so the lock reflects playthroughActive as it was at Start.
            gameMode = BaseMetaGame.GetGameModeType<GameMode_ScoreRun>(gameModeIndex);
            if (gameMode != null && playMode == mode.continueGame) {
                button.locked = !gameMode.playthroughActive;
            }
        }

        protected override void OnActivationComplete(Activator activator)
        {
            base.OnActivationComplete(activator);

            // Without a found mode, activation does nothing beyond the base behaviour.
            if (gameMode != null) {
                switch (playMode) {
                    case mode.startNewGame:
                        gameMode.BeginStartNewGame();
                        break;
                    case mode.continueGame:
                        gameMode.BeginContinueGame();
                        break;
                }
            }
        }

        public override void OnHover()
        {
            base.OnHover();

            if (gameMode != null && gameMode.playthroughActive && activateOnHoverContinue != null) {
                // Activated with null as its activator.
                activateOnHoverContinue.Activate(null);
            }
        }

        public override void OnHoverOff()
        {
            base.OnHoverOff();

            if (gameMode != null && gameMode.playthroughActive && activateOnHoverOffContinue != null) {
                activateOnHoverOffContinue.Activate(null);
            }
        }
    }
}
