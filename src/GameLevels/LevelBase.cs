using UnityEngine;

namespace GameLevels
{
	/// <summary>
	/// An entry that plays a scene: a menu in LevelManager.menuData, or the base of a Level.
	/// </summary>
	public class LevelBase : MonoBehaviour
	{
		public string sceneName;
		
		/// <summary>
		/// Loads sceneName and returns true. The platform (LevelManager.usePlatformType) picks
		/// nothing here; it is passed on for subclasses.
		/// </summary>
		public virtual bool StartLevel(PlatformType platform)
		{
			Application.LoadLevel(sceneName);
			return true;
		}
	}
}
