/*
 * On mobile during play, the Escape key pauses the game, and a second press while paused quits it.
 */
using UnityEngine;
using GameStuff;

public class MobileESCGame : MonoBehaviour
{
    void Update()
    {
        // Only if mobile and active game.
        if (GameUtility.GetPlatform() == PlatformType.Mobile &&
            BaseGame.baseGame.status == GameStatus.inProgress && 
            Input.GetKeyDown(KeyCode.Escape))
        {
            if (BaseGame.baseGame.paused == false)
            {
                // A first press only pauses; quitting needs a second press.
                BaseGame.baseGame.PauseGame();
            }
            else
            {
                // This executes a double quit.
                BaseGame.baseGame.QuitGame();
            }
        }
    }
}
