/*
 * Writes the game's elapsed time into the text every frame, formatted by the shared time helper.
 */
using UnityEngine;

public class XonShowTime : MonoBehaviour {

    public SpriteText timeText;

	void Update () {

        timeText.text = GameUtility.TimeString(XonGame.game.gameTime, true);
	}
}
