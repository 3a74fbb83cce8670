/*
 * Holds a score button and a sample meta game mode. The button adds scoreChange to BaseGame's
 * shared score when a left click is released. The mode counts levels from zero, keeps the best
 * score seen at victory, and reloads the starting scene for each next level.
 */
using UnityEngine;
using GameStuff;

using Buttons2D;


public class Button_Score : Button2DResponse
{
    public int scoreChange = 0;

    public override void OnLeftClickUp()
    {
        BaseGame.baseGame.score += scoreChange;
    }
}

public class ExampleGameMode : BaseMetaGameMode
{
    protected int levelIndex;

    protected int highScore;

    protected override void OnStartGameMode()
    {
        levelIndex = 0;
    }

    public override int GetMetaProgressIndex()
    {
        return levelIndex + 1;
    }

    public override int GetHighScore()
    {
        return highScore;
    }

    public override void VictoryGameplay()
    {
        if (BaseGame.baseGame.score > highScore)
            highScore = BaseGame.baseGame.score;
    }

    public override void QuitGameplay()
    {
        ExitGameMode();
    }

    public override void NextGameplay()
    {
        levelIndex++;

        Application.LoadLevel(startingModeScene);
    }
}
