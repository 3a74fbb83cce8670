/*
 * On scene start, activates one of two responses depending on whether the current game mode has a
 * pending completion announcement.
 */
using UnityEngine;

namespace GameStuff
{
	public class GameCompletionUI : MonoBehaviour
	{
		public Activators.Activation onNoAnnounce;
		public Activators.Activation onAnnounceCompletion;

		private void Start()
		{
			CheckCompletionUI();
		}

		protected void CheckCompletionUI()
		{
			BaseMetaGameMode mode = BaseMetaGame.metaGame.currentGameMode;
			// The check consumes the flag, so only the first such UI to start sees it.
			if (mode != null && mode.TryAnnounceGameCompletion())
			{
				AnnounceCompletion();
			}
			else
			{
				onNoAnnounce.Activate();
			}
		}

		protected virtual void AnnounceCompletion()
		{
			onAnnounceCompletion.Activate();
		}
	}
}
