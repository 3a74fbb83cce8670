using UnityEngine;

using GameLevels;
using GameStuff;

public class MitarixCheats : BaseCheats
{
    protected override void CheckCheatsUpdate()
    {
        // Original.
        base.CheckCheatsUpdate();

        // U - unlock all levels.
        if (Input.GetKeyDown(KeyCode.U))
        {
            LevelManager manager = LevelManager.manager;

            // All levels unlocked.
            for (int i = 0; i < manager.levelProxies.Count; i++)
            {
                manager.levelProxies[i].played++;
                manager.levelProxies[i].unlocked = true;
                // Every level but the last is completed. With three levels, indices 0 and 1
                // complete and index 2 is only unlocked.
                if (i < manager.levelProxies.Count - 1)
                {
                    manager.levelProxies[i].CompleteLevel();
                }
            }

            // Push the game to victory.
            if (BaseGame.baseGame != null)
            {
                // Victory is pushed only when a game instance exists, for example when the key is
                // pressed during play.
                BaseGame.baseGame.Victory();
            }

            // Reposition game mode.
            GameMode_Mitarix gameMode = BaseMetaGame.GetGameModeType<GameMode_Mitarix>();
            // This is the final level's index, for example 9 when there are ten levels.
            gameMode.levelIndex = LevelManager.manager.levelProxies.Count - 1;
        }

        // I - unlock all gold levels.
        if (Input.GetKeyDown(KeyCode.I))
        {
            LevelManager manager = LevelManager.manager;

            // All levels unlocked.
            for (int i = 0; i < manager.levelProxies.Count; i++)
            {
                manager.levelProxies[i].played++;
                manager.levelProxies[i].unlocked = true;
                // The cast requires every level proxy to be an XonLevel.
                XonLevel level = (XonLevel)manager.levelProxies[i];
                // The gold mark is set before CompleteLevel runs, so anything that reads it during
                // completion already sees it.
                level.goldAchieved = true;

                if (i < manager.levelProxies.Count - 1)
                {
                    manager.levelProxies[i].CompleteLevel();
                }
            }

            // Push the game to victory.
            if (BaseGame.baseGame != null)
            {
                BaseGame.baseGame.Victory();
            }

            // Reposition game mode.
            GameMode_Mitarix gameMode = BaseMetaGame.GetGameModeType<GameMode_Mitarix>();
            gameMode.levelIndex = LevelManager.manager.levelProxies.Count - 1;
        }
    }
}
