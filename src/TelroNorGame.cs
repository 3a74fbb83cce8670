/*
 * Keeps one instance that persists across scenes, builds outbound addresses for the game's buttons
 * and submits highscores. Each URL property picks between a tracked form, which carries
 * utm_source, utm_medium, utm_term, utm_content and utm_campaign, and a bare form, depending on
 * ExternalSite. Some properties also branch on platform. ExternalSite starts true and is set from
 * the hosting page: Awake on the first instance asks through CheckIsDorvitec, and the page answers
 * by calling SetDorvitec. SubmitScore likewise uses ExternalSite to choose between opening a
 * submission page and calling a page function.
 */
using UnityEngine;

public class TelroNorGame : MonoBehaviour {
	
	/// <summary>
	/// Goes into the gameid parameter of most addresses and is sent with submitted scores.
	/// </summary>
	public int GameID;
	/// <summary>
	/// Copied unescaped into every utm_term parameter, including the one SubmitScore builds.
	/// </summary>
	public string utm_term;

	// game texts
	public string facebookURL;
	/// <summary>
	/// facebookURL and twitterURL are used only off PC, as bases to which a query starting with '?'
	/// is appended.
	/// </summary>
	public string twitterURL;
	
	// Internal use
	protected string utm_medium = "unitygame"; // always unitygame
	protected string utm_campaign = "sponsored_games"; // always sponsored games, but not supported by all games.
	
	/// <summary>
	/// Starts true, and the host page can turn it off through CheckIsDorvitec and SetDorvitec.
	/// </summary>
	public bool ExternalSite = true;
	
	public int test;
	
	/// <summary>
	/// Set by the first Awake to run and kept across scene loads; it stays null until an instance
	/// has woken, which is the case Act_TelroNorURL falls back on.
	/// </summary>
	public static TelroNorGame instance;
	
	public bool IsExternalSite()
	{
		return ExternalSite;
	}
	
	/// <summary>
	/// Identifies where the game runs: OS and device model on mobile, the page address in the web
	/// player, otherwise "Unsupported" plus the platform name. Each form is escaped so it can sit
	/// inside a query string.
	/// </summary>
	public string GetUTMSource()
	{
		/* Mobile */
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.BlackBerryPlayer)
		{
			return WWW.EscapeURL(SystemInfo.operatingSystem + "_" + SystemInfo.deviceModel);
		}
		
		/* Web Player */
		if(Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer)
		{
			return WWW.EscapeURL(Application.absoluteURL);
		}
		
		return WWW.EscapeURL("Unsupported" + Application.platform.ToString());
	}

	void Awake()
	{
		if(instance == null)
		{
			instance = this;
			// Keeps the singleton and its ExternalSite answer alive through level changes.
			DontDestroyOnLoad(gameObject);
			// Only the surviving instance asks the page, and the page replies to this object's
			// name.
			CheckIsDorvitec();
		}
		else
		{
			// A later duplicate removes its whole GameObject, so the first instance keeps serving.
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// The PC check runs first; Android gets a store search URI, iPhone an app store URI, and any
	/// other platform the literal text "Unsupported platform!".
	/// </summary>
	public string MoreGames_URL
	{
		get {
			
			/* Standalone */
			if(GameUtility.GetPlatform() == PlatformType.PC)
			{
				if(IsExternalSite())
				{
					return "http://www.telronor.example/redirect.html?gameid=" + GameID + "&page=related"
						+ "&utm_source=" + GetUTMSource()
						+ "&utm_medium=" + utm_medium
						+ "&utm_term=" + utm_term
						+ "&utm_content="+"more_games"
						+ "&utm_campaign="+utm_campaign;
				}
				else return "http://www.telronor.example/redirect.html?gameid=" + GameID + "&page=related";
			}
			
			/* Android */
			if(Application.platform == RuntimePlatform.Android)
			{
				return "market://search?q=pub:TelroNor%20Apps";
			}
			
			/* iOS */
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				return "itms-apps://appstore.com/TelroNorApps";
			}
			return "Unsupported platform!";
		}
	}
	
	public string Highscore_URL
	{
		get {
			if(IsExternalSite())
			{
				return   "http://www.telronor.example/redirect.html?gameid=" + GameID + "&page=highscores"
				+ "&utm_source=" + GetUTMSource()
				+ "&utm_medium=" + utm_medium
				+ "&utm_term=" + utm_term
				+ "&utm_content="+"highscores"
				+ "&utm_campaign="+utm_campaign;
			}
			else return "http://www.telronor.example/redirect.html?gameid=" + GameID + "&page=highscores";
		}
	}
	
	public string Homepage_URL
	{
		get {
			
			if(IsExternalSite())
			{
				// The homepage has no query of its own, so tracking starts with '?' instead of
				// '&'.
				return "http://www.telronor.example/"
				+ "?utm_source=" + GetUTMSource()
					+ "&utm_medium=" + utm_medium
					+ "&utm_term=" + utm_term
					+ "&utm_content="+"logo"
					+ "&utm_campaign="+utm_campaign;
			}
			else
			{
				return "http://www.telronor.example/";
			}
		}
	}
	
	public string Category_URL
	{
		get {
			
			if(IsExternalSite())
			{
				// The [CAT_ID] token is left in for the caller to replace.
				return "http://www.telronor.example/redirect.html?catid=[CAT_ID]"
				+ "&utm_source=" + GetUTMSource()
				+ "&utm_medium=" + utm_medium
				+ "&utm_term=" + utm_term
				+ "&utm_content="+"more_games"
				+ "&utm_campaign="+utm_campaign;
			}
			else
			{
				return "http://www.telronor.example/redirect.html?catid=[CAT_ID]";
			}
		}
	}
	
	public string Tag_URL
	{
		get {
			
			if(IsExternalSite())
			{
				return "http://www.telronor.example/redirect.html?tagid=[TAG_ID]"
				+ "&utm_source=" + GetUTMSource()
				+ "&utm_medium=" + utm_medium
				+ "&utm_term=" + utm_term
				+ "&utm_content="+"more_games"
				+ "&utm_campaign="+utm_campaign;
			}
			else
			{
				return "http://www.telronor.example/redirect.html?tagid=[TAG_ID]";
			}
		}
	}
	
	/// <summary>
	/// Both store properties use site redirects on every platform, unlike MoreGames_URL, which goes
	/// straight to store URIs on mobile.
	/// </summary>
	public string Playstore_URL
	{
		get {
			if(IsExternalSite())
			{
				return "http://www.telronor.example/redirect.html?page=playstore&gameid=" + GameID
				+ "&utm_source=" + GetUTMSource()
				+ "&utm_medium=" + utm_medium
				+ "&utm_term=" + utm_term
				+ "&utm_content="+"playstore"
				+ "&utm_campaign="+utm_campaign;
			}
			else return "http://www.telronor.example/redirect.html?page=playstore&gameid=" + GameID;
		}

	}
	
	public string Appstore_URL
	{
		get {
			if(IsExternalSite())
			{
				return "http://www.telronor.example/redirect.html?page=appstore&gameid=" + GameID
					+ "&utm_source=" + GetUTMSource()
					+ "&utm_medium=" + utm_medium
					+ "&utm_term=" + utm_term
					+ "&utm_content="+"appstore"
					+ "&utm_campaign="+utm_campaign;
			}
			else return "http://www.telronor.example/redirect.html?page=appstore&gameid=" + GameID;
		}

	}
	
	/// <summary>
	/// On PC it is a site redirect whose tracking depends on ExternalSite; elsewhere facebookURL
	/// always gets tracking, whatever ExternalSite is.
	/// </summary>
	public string Facebook_URL
	{
		get {
			/* Standalone */
			if(GameUtility.GetPlatform() == PlatformType.PC)
			{
				if(IsExternalSite())
				{
					return "http://www.telronor.example/redirect.html?page=facebook"
							+ "&utm_source=" + GetUTMSource()
							+ "&utm_medium=" + utm_medium
							+ "&utm_term=" + utm_term
							+ "&utm_content="+"facebook"
							+ "&utm_campaign="+utm_campaign;
				}
				else return "http://www.telronor.example/redirect.html?page=facebook";
			}
			else
			{
				// Parameters start with '?', which assumes facebookURL carries no query of its
				// own.
				return facebookURL
							+ "?utm_source=" + GetUTMSource()
							+ "&utm_medium=" + utm_medium
							+ "&utm_term=" + utm_term
							+ "&utm_content="+"facebook"
							+ "&utm_campaign="+utm_campaign;
			}
			
		}
		
	}
	
	public string Twitter_URL
	{
		get {
			/* Standalone */
			if(GameUtility.GetPlatform() == PlatformType.PC)
			{
				if(IsExternalSite())
				{
					return "http://www.telronor.example/redirect.html?page=twitter"
							+ "&utm_source=" + GetUTMSource()
							+ "&utm_medium=" + utm_medium
							+ "&utm_term=" + utm_term
							+ "&utm_content="+"twitter"
							+ "&utm_campaign="+utm_campaign;
				}
				else return "http://www.telronor.example/redirect.html?page=twitter";
			}
			else
			{
				return twitterURL
							+ "?utm_source=" + GetUTMSource()
							+ "&utm_medium=" + utm_medium
							+ "&utm_term=" + utm_term
							+ "&utm_content="+"twitter"
							+ "&utm_campaign="+utm_campaign;
			}
			
		}

	}
	
	public string Walkthrough_URL
	{
		get {
			if(IsExternalSite())
			{
				return "http://www.telronor.example/redirect.html?page=walkthrough&gameid=" + GameID
					+ "&utm_source=" + GetUTMSource()
					+ "&utm_medium=" + utm_medium
					+ "&utm_term=" + utm_term
					+ "&utm_content="+"walkthrough"
					+ "&utm_campaign="+utm_campaign;
			}
			else return "http://www.telronor.example/redirect.html?page=walkthrough&gameid=" + GameID;
		}

	}
	
	public string Download_URL
	{
		get {
			if(IsExternalSite())
			{
				return "http://www.telronor.example/redirect.html?page=download&gameid=" + GameID
					+ "&utm_source=" + GetUTMSource()
					+ "&utm_medium=" + utm_medium
					+ "&utm_term=" + utm_term
					+ "&utm_content="+"download_game"
					+ "&utm_campaign="+utm_campaign;
			}
			else return "http://www.telronor.example/redirect.html?page=download&gameid=" + GameID;
		}
		
	}

	public string Disclaimer_URL
	{
		get {
			if(IsExternalSite())
			{
				return "http://www.telronor.example/redirect.html?page=disclaimer"
							+ "&utm_source=" + GetUTMSource()
							+ "&utm_medium=" + utm_medium
							+ "&utm_term=" + utm_term
							+ "&utm_content="+"disclaimer"
							+ "&utm_campaign="+utm_campaign;
			}
			else return "http://www.telronor.example/redirect.html?page=disclaimer";
		}
		
	}
	
	/// <summary>
	/// Builds a 33-character session string that mixes random hex characters with the score's
	/// decimal digits at fixed positions, then hands score, session and game id to the page or the
	/// browser.
	/// </summary>
	public void SubmitScore(int _tws_score)
	{
		
		
		/* ----- ID PART ----- */
		int _tws_gameid = GameID;
		string _tws_utms = "utm_medium=unitygame&utm_term=" + utm_term + "&utm_content=highscore&utm_campaign=" + utm_campaign;
		
		/* ----- SESSION HASH ----- */
		string hex = "0123456789abcdef";
        // Random.Range with int bounds excludes 16, so each filler is one of the 16 characters in
        // hex.
        string session = hex[Random.Range(0, 16)].ToString();
		string url = "http://www.telronor.example/highscores/submit.html";
		
		/* Calculating the score specific parts of the hash */
		string _tws_score_str = _tws_score.ToString();
        session += hex[Random.Range(0, 16)];
        // A score digit slot is used only when the score has that many digits, otherwise it is
        // filled randomly; for score 42, '4' lands at position 23 and '2' at position 2, counting
        // from 0.
        session += _tws_score_str.Length > 1 ? _tws_score_str[1] : hex[Random.Range(0, 16)];
        session += hex[Random.Range(0, 16)];
        session += hex[Random.Range(0, 16)];
        session += _tws_score_str.Length > 6 ? _tws_score_str[6] : hex[Random.Range(0, 16)];
        session += hex[Random.Range(0, 16)];
        session += hex[Random.Range(0, 16)];
        session += hex[Random.Range(0, 16)];
        session += hex[Random.Range(0, 16)];
        session += _tws_score_str.Length > 9 ? _tws_score_str[9] : hex[Random.Range(0, 16)];
        session += _tws_score_str.Length > 8 ? _tws_score_str[8] : hex[Random.Range(0, 16)];
        session += hex[Random.Range(0, 16)];
        session += hex[Random.Range(0, 16)];
        session += hex[Random.Range(0, 16)];
        session += hex[Random.Range(0, 16)];
        session += _tws_score_str.Length > 3 ? _tws_score_str[3] : hex[Random.Range(0, 16)];
        session += hex[Random.Range(0, 16)];
        session += _tws_score_str.Length > 2 ? _tws_score_str[2] : hex[Random.Range(0, 16)];
        session += hex[Random.Range(0, 16)];
        session += _tws_score_str.Length > 7 ? _tws_score_str[7] : hex[Random.Range(0, 16)];
        session += hex[Random.Range(0, 16)];
        session += hex[Random.Range(0, 16)];
        // Needs no length check, since any int's ToString has at least one character; for a
        // negative score this slot holds the '-' sign.
        session += _tws_score_str[0];
        session += hex[Random.Range(0, 16)];
        session += hex[Random.Range(0, 16)];
        session += _tws_score_str.Length > 5 ? _tws_score_str[5] : hex[Random.Range(0, 16)];
        session += hex[Random.Range(0, 16)];
        session += _tws_score_str.Length > 4 ? _tws_score_str[4] : hex[Random.Range(0, 16)];
        session += hex[Random.Range(0, 16)];
        session += hex[Random.Range(0, 16)];
        session += hex[Random.Range(0, 16)];
        session += hex[Random.Range(0, 16)];
		
		// On an external site the browser opens the submission page with everything in the query;
		// otherwise the page function gcom receives only game id, session and score, without
		// length or tracking.
		if(IsExternalSite())
			Application.OpenURL(url + "?length=" + _tws_score_str.Length
													+ "&score=" + _tws_score 
													+ "&session=" + session
													+ "&gameid=" + _tws_gameid 
													+ "&" + _tws_utms
													+ "&utm_source=" + GetUTMSource());
		else
			Application.ExternalCall("gcom", _tws_gameid, session, _tws_score);
		
		
	}
	
	/// <summary>
	/// Any URL or score sent before SetDorvitec is called uses ExternalSite's initial value of
	/// true.
	/// </summary>
	public void CheckIsDorvitec()
	{
		// The page answers by SendMessage to this object's name, so that name must be unique and
		// the first embed element must be the player. Without isDorvitec the answer is "false".
		Application.ExternalEval("if( typeof isDorvitec === 'function' ) { document.getElementsByTagName('embed')[0].SendMessage('" + gameObject.name + "', 'SetDorvitec', isDorvitec().toString()); } else { document.getElementsByTagName('embed')[0].SendMessage('" + gameObject.name + "', 'SetDorvitec', 'false'); }");
	}
	
	public void SetDorvitec(string isDorvitec)
	{
		// A page answer of "true" marks the host as not external. Convert.ToBoolean ignores case
		// and throws FormatException on other text, which leaves ExternalSite unchanged.
		ExternalSite = !System.Convert.ToBoolean(isDorvitec);
	}
}
