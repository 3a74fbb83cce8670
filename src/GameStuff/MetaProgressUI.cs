/*
 * Shows the progress index plus one, zero-padded to minLength, refreshed on each BaseGame setup.
 */
using UnityEngine;

namespace GameStuff
{
	public class MetaProgressUI : MonoBehaviour
	{
		public SpriteText progressText;

		public int minLength;

		private void Start()
		{
			BaseGame.baseGame.onSetupDelegate += UpdateMetaProgressUI;
			UpdateMetaProgressUI();
		}

		protected void UpdateMetaProgressUI()
		{
			string progressString = ""+(BaseMetaGame.GetMetaProgressIndex()+1);
			// With minLength 3 and index 4, "5" becomes "005"; longer strings are left as they
			// are.
			while(progressString.Length < minLength)
			{
				progressString = "0"+progressString;
			}

			progressText.text = progressString;
		}
	}
}
