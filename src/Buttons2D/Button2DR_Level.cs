/*
 * Runs a level-select button action: play the continue level, go to the next level, open a level
 * by index, or open a menu. A click is first checked for a playable target. The action then either
 * goes through the inherited activator or finishes at once. OnActivationComplete looks up the
 * target again and asks the shared LevelManager to start it.
 */
using UnityEngine;

namespace Buttons2D
{
	public class Button2DR_Level : Button2DR_Activator
	{
		public enum UseSetting
		{
			play, next, level,
			mainMenu
		}

		/// <summary>
		/// Chooses which LevelManager lookup OnLeftClickUp and OnActivationComplete use.
		/// </summary>
		public UseSetting setting;
		/// <summary>
		/// Level index for the level setting, or the menu index for mainMenu, where a negative
		/// value opens the last menu.
		/// </summary>
		public int index = 0;

		/// <summary>
		/// Only the level setting can lock the button, and only when the level exists but is not
		/// unlocked; an unknown index leaves the button as it is.
		/// </summary>
		void Start()
		{
			if( setting == UseSetting.level )
			{
				GameLevels.Level levelData = GameLevels.LevelManager.manager.GetLevel(index);
				if( levelData != null && !levelData.unlocked )
					button.locked = true;
			}
		}

		public override void OnLeftClickUp()
		{
			bool passes = false;
			GameLevels.Level useLevel = null;
			// The case of a null level is let through, so OnActivationComplete can fall back to
			// the last menu. Only a level that exists but is not playable stops the click.
			switch( setting )
			{
			case UseSetting.play:
				useLevel = GameLevels.LevelManager.manager.FindContinueLevel();
				break;
			case UseSetting.next:
				useLevel = GameLevels.LevelManager.manager.GetNextLevel();
				break;
			case UseSetting.level:
				useLevel = GameLevels.LevelManager.manager.GetLevel(index);
				break;
			case UseSetting.mainMenu:
				passes = true;
				break;
			}
			if( useLevel == null || useLevel.IsPlayable() )
				passes = true;
			if( passes )
			{
				// With an activator assigned, the inherited click handling runs; with no
				// activator, the completion step runs straight away.
				if( activateOnClick.activator != null )
					base.OnLeftClickUp();
				else
				OnActivationComplete(null);
			}
		}

		protected override void OnActivationComplete(Activators.Activator activator)
		{
			base.OnActivationComplete(activator);
			GameLevels.Level useLevel = null;
			switch( setting )
			{
			case UseSetting.play:
				useLevel = GameLevels.LevelManager.manager.FindContinueLevel();
				break;
			case UseSetting.next:
				useLevel = GameLevels.LevelManager.manager.GetNextLevel();
				break;
			case UseSetting.level:
				useLevel = GameLevels.LevelManager.manager.GetLevel(index);
				break;
			case UseSetting.mainMenu:
				if( index >= 0 )
					GameLevels.LevelManager.manager.StartMenu(index);
				else
				GameLevels.LevelManager.manager.StartLastMenu();
				break;
			}
			// An existing level that is not playable starts nothing here.
			if( useLevel != null && useLevel.IsPlayable() )
			{
				GameLevels.LevelManager.manager.StartLevel(useLevel);
			}
			else if( useLevel == null )
			{
				// level doesn't exist
				GameLevels.LevelManager.manager.StartLastMenu();
			}
		}
	}
}
