// Stand-in for the Unity engine (4.x API): the player application, screen, time, randomness, logging and the web.
// Not Unity's code: a plain host. What a real player would do outside the game (open a page, call the
// hosting web page, quit) is printed and recorded in Host.actions instead.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, WindowsWebPlayer, WindowsEditor,
        IPhonePlayer, Android, LinuxPlayer, BlackBerryPlayer
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public class Application
    {
        /// <summary>Set by the start and tests; a desktop player by default.</summary>
        public static RuntimePlatform platform { get; set; }
        public static NetworkReachability internetReachability { get; set; }
        /// <summary>The page address of a web player; empty elsewhere.</summary>
        public static string absoluteURL { get; set; }

        public static int loadedLevel { get { return Engine.loadedLevel; } }
        public static string loadedLevelName { get { return Engine.loadedLevelName; } }

        /// <summary>The scene loads at the end of the frame.</summary>
        public static void LoadLevel(string name)
        {
            Engine.RequestLoad(Engine.SceneIndex(name));
        }

        public static void LoadLevel(int index)
        {
            Engine.RequestLoad(index);
        }

        public static void OpenURL(string url)
        {
            Host.Report("OpenURL " + url);
        }

        public static void ExternalCall(string functionName, params object[] args)
        {
            Host.Report("ExternalCall " + functionName + "(" + string.Join(", ", args) + ")");
        }

        public static void ExternalEval(string script)
        {
            Host.Report("ExternalEval " + script);
        }

        public static void Quit()
        {
            Host.Report("Quit");
            Host.quitRequested = true;
        }
    }

    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

    public class Screen
    {
        /// <summary>Set by the start and tests, as a resized window would.</summary>
        public static int width { get; set; }
        public static int height { get; set; }
        public static ScreenOrientation orientation { get; set; }
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; }
        public static bool autorotateToLandscapeRight { get; set; }
    }

    public class SystemInfo
    {
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        public static string deviceModel { get { return Environment.MachineName; } }
    }

    public class WWW
    {
        public static string EscapeURL(string s)
        {
            return System.Net.WebUtility.UrlEncode(s);
        }
    }

    public class Debug
    {
        /// <summary>Every logged line, for the log viewer.</summary>
        internal static event Action<string> logged;

        public static void Log(object message)
        {
            Write("[log] " + message);
        }

        public static void LogWarning(object message)
        {
            Write("[warning] " + message);
        }

        public static void LogError(object message)
        {
            Write("[error] " + message);
        }

        static void Write(string line)
        {
            Console.WriteLine(line);
            if (logged != null)
                logged(line);
        }
    }

    public class Time
    {
        internal static float frameDelta;
        internal static bool inFixedStep;
        static float fixedStep = 0.02f;

        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get { return time; } }
        /// <summary>The fixed step inside FixedUpdate, the frame's length elsewhere.</summary>
        public static float deltaTime { get { return inFixedStep ? fixedStep : frameDelta; } }
        public static float fixedDeltaTime { get { return fixedStep; } set { fixedStep = value; } }
    }

    public class Random
    {
        static System.Random generator = new System.Random();
        static int seedValue;

        public static int seed
        {
            get { return seedValue; }
            set { seedValue = value; generator = new System.Random(value); }
        }

        /// <summary>max is exclusive.</summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : generator.Next(min, max);
        }

        /// <summary>max is inclusive.</summary>
        public static float Range(float min, float max)
        {
            return min + (float)generator.NextDouble() * (max - min);
        }
    }

    /// <summary>
    /// Kept in the file that the environment variable PLAYERPREFS_FILE names (playerprefs.txt in the working
    /// folder when unset); written by Save and when the program ends.
    /// </summary>
    public class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        static string FilePath()
        {
            string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
            return string.IsNullOrEmpty(path) ? "playerprefs.txt" : path;
        }

        internal static void Load()
        {
            values.Clear();
            if (!System.IO.File.Exists(FilePath()))
                return;
            foreach (string line in System.IO.File.ReadAllLines(FilePath()))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0)
                    values[line.Substring(0, tab)] = line.Substring(tab + 1);
            }
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in values)
                lines.Add(pair.Key + "\t" + pair.Value);
            System.IO.File.WriteAllLines(FilePath(), lines);
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }

        public static void SetInt(string key, int value) { values[key] = "i" + value; }
        public static void SetFloat(string key, float value) { values[key] = "f" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture); }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            string value;
            int result;
            if (values.TryGetValue(key, out value) && value[0] == 'i' && int.TryParse(value.Substring(1), out result))
                return result;
            return defaultValue;
        }

        public static float GetFloat(string key, float defaultValue)
        {
            string value;
            float result;
            if (values.TryGetValue(key, out value) && value[0] == 'f' &&
                float.TryParse(value.Substring(1), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out result))
                return result;
            return defaultValue;
        }
    }
}
