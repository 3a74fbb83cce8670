using UnityEngine;

using DataLinks;

using GameStuff;
using GameLevels;

/// <summary>
/// Levels mode with lives. Lives carry across levels and are saved with the playthrough. livesLost
/// is per level and decides the gold mark.
/// </summary>
public class GameMode_Mitarix : GameMode_SRLevels 
{
    // Fields.	
    protected int _lives;
    public int lives
    {
        get { return _lives; }
    }

    protected int _livesLost;
    public int livesLost
    {
        get { return _livesLost; }
    }

    public DataLinkAchv firstLevelAchievement;
    public DataLinkAchv firstGoldAchievement;
    public DataLinkAchv completionAchievement;
    public DataLinkAchv goldCompletionAchievement;
    public DataLinkAchv totalFillingAchievement;

    protected bool announceGoldCompletion;
    /// <summary>
    /// One-shot: returns true once after a gold completion, then clears the flag, so the
    /// announcement never repeats.
    /// </summary>
    public bool TryAnnounceGoldCompletion()
    {
        if (announceGoldCompletion)
        {
            announceGoldCompletion = false;
            return true;
        }
        else
        {
            return false;
        }
    }

    // Victory.
    public override void VictoryGameplay()
    {
        this.firstLevelAchievement.Unlock();

        // currentPerc of 1 or more means the whole area was filled.
        if (XonGame.game.currentPerc >= 1)
        {
            this.totalFillingAchievement.Unlock();
        }

        // If all lives were saved, give a gold mark to this level.
        if (_livesLost == 0)
        {
            XonLevel level = (XonLevel)LevelManager.manager.currentLevel;
            level.goldAchieved = true;

            this.firstGoldAchievement.Unlock();
        }

        // Register lives lost was 0.
        _livesLost = 0;

        base.VictoryGameplay();

        // Also, give one life every levels you achieved (because it's not that hard to collect lives :)
        _lives++;
    }

    /// <summary>
    /// True only if every level proxy has a gold mark. An empty list returns true.
    /// </summary>
    public bool IsGoldCompleted()
    {
        for (int i = 0; i < LevelManager.manager.levelProxies.Count; i++)
        {
            XonLevel level = (XonLevel)LevelManager.manager.levelProxies[i];
            if (!level.goldAchieved)
            {
                return false;
            }
        }

        return true;
    }

    // First complete game.
    protected override void CompleteGameFromLevel()
    {
        this.completionAchievement.Unlock();

        // Check if all levels were gold.
        bool gold = true;
        // Same test as IsGoldCompleted, stopping at the first level without gold.
        for (int i = 0; i < LevelManager.manager.levelProxies.Count; i++)
        {
            XonLevel level = (XonLevel)LevelManager.manager.levelProxies[i];
            if (!level.goldAchieved)
            {
                gold = false;
                break;
            }
        }

        if (gold)
        {
            // Read and cleared by TryAnnounceGoldCompletion.
            announceGoldCompletion = true;
            this.goldCompletionAchievement.Unlock();
        }

        // Then do default.
        base.CompleteGameFromLevel();
    }

    // - - - - - - - -
    // Start Playthrough.
    protected override void StartPlaythrough()
    {
        // Original.
        base.StartPlaythrough();

        // Start lives.
        _lives = startingLives;
        _livesLost = 0;
    }

    // Continue playthrough.
    protected override void ContinuePlaythrough()
    {
        // Base, same.
        base.ContinuePlaythrough();
    }

    // End Playthrough.
    public override void EndPlaythrough()
    {
        // Original.
        base.EndPlaythrough();

        // Count zero lives.
        _lives = 0;
    }

    // - - - - - - - -
    // Load Playthrough.
    protected override void LoadCurrentPlaythrough()
    {
        // Original.
        base.LoadCurrentPlaythrough();

        // Lives.
        if (PlayerPrefs.HasKey(persistanceKey + "life"))
        {
            // Read only when the key exists. With no saved value, _lives keeps its current value
            // and the default here is never used.
            _lives = PlayerPrefs.GetInt(persistanceKey + "life", startingLives);
        }
        
    }

    // Save Playthrough.
    protected override void SaveCurrentPlaythrough()
    {
        // Original.
        base.SaveCurrentPlaythrough();

        // Save lives.
        PlayerPrefs.SetInt(persistanceKey + "life", _lives);
        PlayerPrefs.Save();
    }

    // Lose a life manually.
    public bool LoseLife()
    {
        // At zero lives this returns false and changes nothing, so livesLost counts only lives
        // actually taken.
        if (_lives > 0)
        {
            _livesLost++;
            _lives--;
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Lives given at the start of a new playthrough.
    /// </summary>
    public int startingLives = 3;
}
