/*
 * On start, shows how many level proxies are completed and how many exist in two sprite texts.
 * ShowLevelProgress can be called again to refresh them.
 */
using UnityEngine;

namespace GameLevels
{
	public class LevelProgressUI : MonoBehaviour
	{
		public SpriteText completedText;
		public SpriteText totalText;
		
		void Start ()
		{
			ShowLevelProgress();
		}
		
		public virtual void ShowLevelProgress()
		{
			LevelManager man = LevelManager.manager;
			int total = man.levelProxies.Count;
			int completed = man.GetCompletedCount();
			
			completedText.text = completed + string.Empty;
			totalText.text = total + string.Empty;
		}
	}
}
