/*
 * Shows run time as m:ss or mm:ss. The time comes from the run mode, plus the current game's when
 * combined is set, or from the current game alone when no mode is found. Update refreshes only
 * while the game is in progress, so the last text stays otherwise.
 */
using UnityEngine;

namespace GameStuff
{
    public class ScoreRunTimeUI : MonoBehaviour
    {
        protected GameMode_ScoreRun mode;
        public bool combined = false;
        public int gameModeHighindex = -1;
        public SpriteText timeText;
        public bool twoDigitMinutes = false;

        void Start()
        {
            float t = 0f;
            mode = BaseMetaGame.GetGameModeType<GameMode_ScoreRun>(gameModeHighindex);
            if (mode != null) {
                // Example: a run time of 90 s plus a game time of 35 s, combined, gives 125 and
                // shows "2:05".
                t = mode.GetMetaTime(combined);
            } else {
                t = BaseGame.baseGame.gameTime;
            }

            timeText.text = GameUtility.TimeString(t,twoDigitMinutes);
        }

        void Update()
        {
            if (BaseGame.baseGame.status == GameStatus.inProgress) {
                float t = 0f;
                if (mode != null) {
                    t = mode.GetMetaTime(combined);
                } else {
                    t = BaseGame.baseGame.gameTime;
                }

                timeText.text = GameUtility.TimeString(t,twoDigitMinutes);
            }
        }
    }
}
