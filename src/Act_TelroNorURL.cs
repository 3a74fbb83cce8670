/*
 * Turns an activation into opening one web address. The inspector-chosen Type picks a URL property
 * from the TelroNorGame singleton, or Fallback_Url is opened when no singleton exists. The
 * activation index fills the category or tag placeholder. The activator then completes itself at
 * once, so nothing waits on the browser.
 */
using UnityEngine;

public class Act_TelroNorURL : Activators.Activator {

	public FunnyGameButtonTypes Type;
	public string Fallback_Url;
	
	protected override void OnActivate (int activationIndex)
	{
		// Fallback url
		if(TelroNorGame.instance == null)
		{
			// Fallback_Url is used whatever Type is set, so Type has no effect without a
			// singleton.
			WebURL.instance.OpenURL(Fallback_Url);
		}
		else
		{
			switch(Type)
			{
				case FunnyGameButtonTypes.Homepage:
					WebURL.instance.OpenURL(TelroNorGame.instance.Homepage_URL);
					break;
				case FunnyGameButtonTypes.More_Games:
					WebURL.instance.OpenURL(TelroNorGame.instance.MoreGames_URL);
					break;
				case FunnyGameButtonTypes.Highscore:
					WebURL.instance.OpenURL(TelroNorGame.instance.Highscore_URL);
					break;
				case FunnyGameButtonTypes.Category:
					// The activation index replaces the [CAT_ID] token; index 7 puts catid=7 into
					// the address.
					WebURL.instance.OpenURL(TelroNorGame.instance.Category_URL.Replace("[CAT_ID]", activationIndex.ToString()));
					break;
				case FunnyGameButtonTypes.Tag:
					WebURL.instance.OpenURL(TelroNorGame.instance.Tag_URL.Replace("[TAG_ID]", activationIndex.ToString()));
					break;
				case FunnyGameButtonTypes.Playstore:
					WebURL.instance.OpenURL(TelroNorGame.instance.Playstore_URL);
					break;
				case FunnyGameButtonTypes.Appstore:
					WebURL.instance.OpenURL(TelroNorGame.instance.Appstore_URL);
					break;
				case FunnyGameButtonTypes.Facebook:
					WebURL.instance.OpenURL(TelroNorGame.instance.Facebook_URL);
					break;
				case FunnyGameButtonTypes.Twitter:
					WebURL.instance.OpenURL(TelroNorGame.instance.Twitter_URL);
					break;
				case FunnyGameButtonTypes.Walkthrough:
					WebURL.instance.OpenURL(TelroNorGame.instance.Walkthrough_URL);
					break;
				default:
					Debug.Log("What kind of url is that O-o. I DON'T KNOW! CALL THE COPS! CALL THE MILITARY!! CALL THE PRESIDEEENT!!!");
					break;
			}
		}
		
		
		// Reached from both branches, including the default case, so the activation finishes after
		// every call.
		Complete();
	}

	protected override void OnComplete ()
	{
		// Do nothing
	}
	
	protected override void OnCancel ()
	{
		// Do nothing
	}
	
	public enum FunnyGameButtonTypes
	{
		Homepage, More_Games, Highscore, Category, Tag, Playstore, Appstore, Facebook, Twitter, Walkthrough
	}
}
