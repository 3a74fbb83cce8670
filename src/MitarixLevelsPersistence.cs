/*
 * Stores each level's progress in PlayerPrefs under keys built from "L", the level index and a
 * letter: P for play count, L for unlocked, C for completed and G for gold. LoadData reads all
 * four back. Each save method writes one part and flushes straight away.
 */
using UnityEngine;
using System.Collections.Generic;

using GameLevels;

public class MitarixLevelsPersistence : LevelPersistence
{
    // Loads levels data with a key.
    public override void LoadData(List<Level> levels)
    {
        for (int i = 0; i < levels.Count; i++)
        {
            // Level 3, for example, uses the keys L3P, L3L, L3C and L3G.
            string str = "L" + i;

            // A missing key loads as 0 plays.
            levels[i].played = (PlayerPrefs.GetInt(str + "P", 0));

            bool unlocked = (PlayerPrefs.GetInt(str + "L", 0) == 1);
            bool completed = (PlayerPrefs.GetInt(str + "C", 0) == 1);
            bool gold = (PlayerPrefs.GetInt(str + "G", 0) == 1);

            // Stored flags can only set these values, never clear them, so a level that is already
            // unlocked stays unlocked when its key is missing.
            if (unlocked)
            {
                levels[i].unlocked = true;
            }
            if (completed)
            {
                levels[i].completed = true;
            }
            if (gold)
            {
                // The cast requires every level in the list to be an XonLevel.
                XonLevel level = (XonLevel)levels[i];
                level.goldAchieved = true;
            }
        }
    }

    // Called when completing a level.
    public override void SaveLevelPlaythrough(int levelNum, Level level, LevelPlaythrough playthrough)
    {
        string str = "L" + levelNum;

        // Only if the level is completed, we mark gold.
        if (level.completed)
        {
            // Nothing is written for an uncompleted level, and a gold mark is saved only together
            // with completion.
            PlayerPrefs.SetInt(str + "C", 1);

            XonLevel xonLevel = (XonLevel)level;
            if (xonLevel.goldAchieved)
            {
                PlayerPrefs.SetInt(str + "G", 1);
            }

            PlayerPrefs.Save();
        }
    }

    // Called when unlocking a level.
    public override void SaveLevelUnlocking(int levelNum, Level level)
    {
        string str = "L" + levelNum;

        PlayerPrefs.SetInt(str + "L", 1);
        PlayerPrefs.Save();
    }

    // Called when playing a level (even if not completed).
    public override void SaveLevelPlayed(int levelNum, Level level)
    {
        string str = "L" + levelNum;

        PlayerPrefs.SetInt(str + "P", level.played);
        PlayerPrefs.Save();
    }
}
