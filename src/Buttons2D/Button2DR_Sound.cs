/*
 * Plays an optional GameSound for each hover and click event on the button, and skips any slot
 * left null. Right clicks reuse the left-click down and up sounds, but only when soundRightClick
 * is set.
 */
using UnityEngine;

namespace Buttons2D
{
	public class Button2DR_Sound : Button2DResponse
	{
		public GameSounds.GameSound onHoverOverSound;
		public GameSounds.GameSound onHoverOffSound;
		public GameSounds.GameSound onClickDownSound;
		public GameSounds.GameSound onClickUpSound;
		public bool soundRightClick = false;

		public override void OnHover()
		{
			if( onHoverOverSound != null )
				onHoverOverSound.Play();
		}
		public override void OnHoverOff()
		{
			if( onHoverOffSound != null )
				onHoverOffSound.Play();
		}
		
		public override void OnLeftClick()
		{
			if( onClickDownSound != null )
				onClickDownSound.Play();
		}
		public override void OnLeftClickUp()
		{
			if( onClickUpSound != null )
				onClickUpSound.Play();
		}
		
		public override void OnRightClick()
		{
			if( soundRightClick && onClickDownSound != null )
				onClickDownSound.Play();
		}
		public override void OnRightClickUp()
		{
			if( soundRightClick && onClickUpSound != null )
				onClickUpSound.Play();
		}
	}
}
