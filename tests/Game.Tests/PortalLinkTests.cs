/*
 * Builds a one-button scene around the portal component and clicks the button with both mouse and
 * touch. It then compares the OpenURL, ExternalEval and ExternalCall entries the host records. The
 * portal asks the page for an answer on load, and each test plays that answer back with
 * SendMessage to SetDorvitec. The tests check how links and score submissions change with that
 * answer, on desktop and on Android.
 */
using Activators;
using Buttons2D;
using UnityEngine;
using Xunit;

/// <summary>Job 21 and issue 7: the portal's links, the page's answer and the score submission.</summary>
public class PortalLinkTests : HostTest
{
    /// <summary>
    /// Suffix that each portal link on an external site carries; its utm_term matches the value the
    /// scene gives the portal.
    /// </summary>
    const string Utm = "&utm_medium=unitygame&utm_term=xon";

    // The portal object, the link opener and a button whose click runs the given activator.
    static void Scene<T>(Activator activator) where T : Button2DR_Activator
    {
        new GameObject("Camera").AddComponent<Camera>();
        new GameObject("Buttons").AddComponent<Button2DManager>();
        TelroNorGame portal = new GameObject("Portal").AddComponent<TelroNorGame>();
        portal.GameID = 42;
        portal.utm_term = "xon";
        new GameObject("Web").AddComponent<WebURL>();
        GameObject go = new GameObject("Link");
        go.AddComponent<BoxCollider2D>();
        go.AddComponent<Button2D>();
        // The activator may be null when a test needs only the portal.
        go.AddComponent<T>().activateOnClick.activator = activator;
    }

    // A click on the button (a tap on mobile) and what it opened, one line each.
    static string Click()
    {
        // Clearing the recorded actions first makes the result hold only what this click opened.
        Vector2 centre = new Vector2(512, 384);
        Host.actions.Clear();
        Host.mousePosition = centre;
        Host.SetMouseButton(0, true);
        Host.SetTouches(new Touch(0, centre, TouchPhase.Began, Vector2.zero));
        // Press and release land in separate frames so the button sees a full click.
        Host.Frame();
        Host.SetMouseButton(0, false);
        Host.SetTouches(new Touch(0, centre, TouchPhase.Ended, Vector2.zero));
        Host.Frame();
        return string.Join("\n", Host.actions);
    }

    [Fact]
    public void PortalLinkCarriesUtmOnExternalSiteIsBareOnThePortalAndGoesToTheStoreOnMobile()
    {
        Host.AddScene("menu", () =>
        {
            Act_TelroNorURL link = new GameObject("MoreGames").AddComponent<Act_TelroNorURL>();
            link.Type = Act_TelroNorURL.FunnyGameButtonTypes.More_Games;
            Scene<Button2DR_Activator>(link);
        });
        Host.LoadLevel("menu");
        // On load the portal evaluates script on the page, and that script calls back SetDorvitec
        // on the Portal object.
        Assert.Contains(Host.actions, a => a.StartsWith("ExternalEval ") && a.Contains("SendMessage('Portal', 'SetDorvitec'"));

        Assert.Equal("OpenURL http://www.telronor.example/redirect.html?gameid=42&page=related&utm_source=UnsupportedLinuxPlayer"
            + Utm + "&utm_content=more_games&utm_campaign=sponsored_games", Click());
        // Plays back the page's answer: with it true, the link drops its tracking parameters.
        Host.SendMessage("Portal", "SetDorvitec", "true");
        Assert.Equal("OpenURL http://www.telronor.example/redirect.html?gameid=42&page=related", Click());
        Application.platform = RuntimePlatform.Android;
        // On Android the same button opens the store search instead of the web page.
        Assert.Equal("OpenURL market://search?q=pub:TelroNor%20Apps", Click());
    }

    [Fact]
    public void UrlButtonOpensItsActivatorsUrlThenTheHomepage()
    {
        Host.AddScene("menu", () =>
        {
            Act_URL help = new GameObject("Help").AddComponent<Act_URL>();
            help.URL = "http://help.example/";
            Scene<BR_URLActv>(help);
        });
        Host.LoadLevel("menu");
        // Two OpenURL entries in order: the activator's own URL, then the homepage tagged with
        // utm_content=logo.
        Assert.Equal("OpenURL http://help.example/\nOpenURL http://www.telronor.example/?utm_source=UnsupportedLinuxPlayer"
            + Utm + "&utm_content=logo&utm_campaign=sponsored_games", Click());
    }

    [Fact]
    public void SubmitScoreHidesTheScoreInTheSessionAndCallsThePortalPage()
    {
        Host.AddScene("menu", () => Scene<Button2DR_Activator>(null));
        Host.LoadLevel("menu");
        Host.actions.Clear();
        TelroNorGame.instance.SubmitScore(1234567890);
        string url = Assert.Single(Host.actions);
        // length=10 is the digit count of 1234567890.
        Assert.StartsWith("OpenURL http://www.telronor.example/highscores/submit.html?length=10&score=1234567890&session=", url);
        Assert.EndsWith("&gameid=42&utm_medium=unitygame&utm_term=xon&utm_content=highscore&utm_campaign=sponsored_games&utm_source=UnsupportedLinuxPlayer", url);
        // The session is the 33 characters after the 8-character session= key.
        string session = url.Substring(url.IndexOf("session=") + 8, 33);
        // The score's digits sit at fixed positions in the session: reading positions 23, 2, 18,
        // 16, 28, 26, 5, 20, 11 and 10 gives 1234567890 back.
        Assert.Equal("1234567890", new string(new[] { session[23], session[2], session[18], session[16], session[28], session[26], session[5], session[20], session[11], session[10] }));

        Host.SendMessage("Portal", "SetDorvitec", "true");
        Host.actions.Clear();
        TelroNorGame.instance.SubmitScore(75);
        // With the answer true, a submission becomes a single gcom call; for 75, the 7 sits at
        // position 23 and the 5 at position 2 of the 33-character session.
        Assert.Matches("^ExternalCall gcom\\(42, [0-9a-f]{2}5[0-9a-f]{20}7[0-9a-f]{9}, 75\\)$", Assert.Single(Host.actions));
    }
}
