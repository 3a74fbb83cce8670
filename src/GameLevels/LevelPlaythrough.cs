using UnityEngine;
using System;

namespace GameLevels
{
	/// <summary>
	/// One play of a level: how it ended, its score and timing.
	/// </summary>
	public class LevelPlaythrough
	{
		public enum LevelEnd
		{
			undecisive,
			completed,
			defeat
		};
		
		public LevelEnd levelEnd;
		
		/// <summary>
		/// The score for this level play.
		/// </summary>
		public int score;
		
		/// <summary>
		/// The time that this level play ended.
		/// </summary>
		public DateTime dateTime;
		
		/// <summary>
		/// The time in real time that has passed since the play started.
		/// </summary>
		public float realTime;
		
		/// <summary>
		/// The time in game time (Time.timeScale applied) since the play started.
		/// </summary>
		public float gameTime;
		
		public LevelPlaythrough ()
		{
			// Stamped when the object is created; the loaded best-score entry gets load time, not
			// the real play time.
			dateTime = System.DateTime.Now;
		}
	}
}
