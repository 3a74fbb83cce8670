/*
 * Static helpers for formatting seconds as minutes:seconds, classifying the running platform, and
 * testing layer-mask membership. GetPlatform groups editors, desktop and web players as PC, and
 * Android, BlackBerry and iPhone as Mobile. GetSubPlatform splits web players from desktop and
 * Android from iOS; BlackBerry falls to Unknown there.
 */
using UnityEngine;

public class GameUtility
{
    public enum SubPlatformType
    {
        PC,
        Web,
        Android,
        iOS,
        Unknown
    }

    public static string TimeString(float time, bool twoDigitMinutes = true)
    {
        // Values are truncated, not rounded: 125.9 s gives 2 minutes and 5 seconds, shown as
        // "02:05", or "2:05" without twoDigitMinutes.
        int mins = (int)(time / 60f);
        int secs = (int)(time - mins * 60);

        string minStr = mins+string.Empty;
        // Minutes past 99 print in full, e.g. "100:00".
        if (twoDigitMinutes && mins < 10) minStr = "0"+minStr;
        string secStr = secs+string.Empty;
        if (secs < 10) secStr = "0"+secStr;

        return minStr+":"+secStr;
    }

    public static PlatformType GetPlatform()
    {
		// Editors count as PC, so mobileOnly behaviour elsewhere does not run in the editor.
		if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.LinuxPlayer)
        {
            return PlatformType.PC;
        }
        
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.BlackBerryPlayer || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return PlatformType.Mobile;
        }
        return PlatformType.Unknown;
    }

    public static bool IsInLayerMask(GameObject obj, LayerMask mask)
    {
        // Layer n is in the mask when bit n is set, e.g. layer 3 tests the value 8.
        return ((mask.value & (1 << obj.layer)) > 0);
    }

    public static SubPlatformType GetSubPlatform()
    {
		if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.LinuxPlayer)
        {
            return SubPlatformType.PC;
        } 
     
        if(Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer)
        {
            return SubPlatformType.Web;
        }

		if(Application.platform == RuntimePlatform.Android)
        {
            return SubPlatformType.Android;
        }
        
		if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return SubPlatformType.iOS;
        }
        
        return SubPlatformType.Unknown;
    }
}
