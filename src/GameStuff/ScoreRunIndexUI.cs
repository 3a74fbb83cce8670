/*
 * Shows the run's one-based level number, either the current progress or the highest reached,
 * left-padded with zeros to minLength. It refreshes at Start and whenever the current BaseGame
 * runs setup, through onSetupDelegate.
 */
using UnityEngine;

namespace GameStuff
{
    public class ScoreRunIndexUI : MonoBehaviour
    {
        public SpriteText highindexText;
        public int minLength = 0;
        public bool high = false;
        public int gameModeHighindex = -1;

        void Start()
        {
            if (BaseGame.baseGame != null) {
                BaseGame.baseGame.onSetupDelegate += UpdateHighindexUI;
            }
            UpdateHighindexUI();
        }

        protected void UpdateHighindexUI()
        {
            string str = string.Empty;
            GameMode_ScoreRun scoreRun = BaseMetaGame.GetGameModeType<GameMode_ScoreRun>(gameModeHighindex);
            if (scoreRun!=null) {
                if (high) {
                    // Indexes are zero-based, so index 2 shows "3", or "003" with minLength 3.
                    str = string.Empty+(scoreRun.GetHighIndex()+1);

                } else {
                    str = string.Empty+(scoreRun.GetMetaProgressIndex()+1);
                }
            }
            // Without a mode, the empty string pads to minLength zeros, e.g. "00" for minLength 2.
            while (str.Length<minLength) {
                str = "0" + str;
            }

            highindexText.text = str;
        }
    }
}
