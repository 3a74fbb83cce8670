using UnityEngine;

/// <summary>
/// Opens web links for the portal buttons (Act_TelroNorURL).
/// </summary>
public class WebURL : MonoBehaviour
{
    public static WebURL instance;

    /// <summary>
    /// The first instance stays; a destroyed one counts as null, so a later one takes over.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void OpenURL(string url)
    {
        Application.OpenURL(url);
    }
}
