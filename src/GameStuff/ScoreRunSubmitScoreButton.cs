/*
 * Leaderboard button that submits the last finished run's score. On mobile it is locked while
 * DataLink reports no internet and rechecks every checkInternetTime seconds. A click initializes
 * DataLink; the callback submits lastScore, opens the leaderboard and locks the button for good.
 */
using UnityEngine;
using Buttons2D;
using DataLinks;

namespace GameStuff
{
    public class ScoreRunSubmitScoreButton : Button2DResponse
    {
        public DataLinkLB leaderboard;

        protected float checkInternetTimer = 0f;
        public float checkInternetTime = 3f;

        protected bool canUnlock = true;

        void Start()
        {
            if (GameUtility.GetPlatform() == PlatformType.Mobile) {
                if (!DataLink.internetActive) {
                    button.locked = true;
                }
            
                // The timer only starts on mobile; elsewhere it stays 0, so Update never polls.
                checkInternetTimer = checkInternetTime;
            }
        }

        void Update()
        {
            //only check for internet if scoreboard is submittable but cant be posted yet
            if (canUnlock && checkInternetTimer>0) {
                if(GameUtility.GetPlatform() == PlatformType.Mobile) {
                    checkInternetTimer-=Time.deltaTime;
                    if (checkInternetTimer<=0) {
                        button.locked = !DataLink.internetActive;
                        // Resetting the timer repeats the check every interval.
                        checkInternetTimer = checkInternetTime;
                    }
                }
            }
        }

        public override void OnLeftClickUp()
        {
            DataLink.Initialize(OnInitCheck);
        }

        protected void OnInitCheck()
        {
            GameMode_ScoreRun scoreRun = BaseMetaGame.GetGameModeType<GameMode_ScoreRun>();
            DataLink.leaderboards.SubmitScore(leaderboard,scoreRun.GetLastPlayScore(),null);
            DataLink.leaderboards.ShowLeaderboard(leaderboard);
            button.locked = true;
            // canUnlock false stops polling, so the button stays locked after a submit.
            canUnlock = false;
        }
    }
}
