// Stand-in for the Unity engine: the host's side, which Unity's editor, scene files and player do and which
// the start and the tests do here. Scenes are registered as code that makes their objects, prefabs are made
// inside Prefabs(), frames run on request, input is fed per frame, and what the player would do outside
// the game (scene loads, opened pages, calls into the web page, sign-in, achievements, scores) is printed
// and kept in actions.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>The length of a frame in seconds; one fixed step (0.02) a frame by default.</summary>
        public static float frameTime = 0.02f;
        public static readonly List<string> actions = new List<string>();
        /// <summary>Exceptions thrown by scripts' messages: Unity logs them and goes on with the frame.</summary>
        public static readonly List<Exception> errors = new List<Exception>();
        public static bool quitRequested;
        public static bool printActions = true;

        /// <summary>Registers a scene under the next build index.</summary>
        public static void AddScene(string name, Action build)
        {
            Engine.scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        /// <summary>Loads a scene at once, as the player does with its first scene.</summary>
        public static void LoadLevel(string name)
        {
            Engine.Load(Engine.SceneIndex(name));
        }

        public static void Frame()
        {
            Engine.Frame();
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Engine.Frame();
        }

        /// <summary>Objects made inside this scope are prefab assets: out of every scene, no messages, not found.</summary>
        public static IDisposable Prefabs()
        {
            Engine.prefabDepth++;
            return new PrefabScope();
        }

        class PrefabScope : IDisposable
        {
            public void Dispose()
            {
                Engine.prefabDepth--;
            }
        }

        /// <summary>A key held from the next frame on, until released.</summary>
        public static void SetKey(KeyCode key, bool held)
        {
            if (held)
                Input.wantedKeys.Add(key);
            else
                Input.wantedKeys.Remove(key);
        }

        public static void SetMouseButton(int button, bool held)
        {
            Input.wantedButtons[button] = held;
        }

        public static Vector3 mousePosition
        {
            get { return Input.pointer; }
            set { Input.pointer = value; }
        }

        /// <summary>The touches of the next frame only.</summary>
        public static void SetTouches(params Touch[] touches)
        {
            Input.frameTouches = touches;
        }

        /// <summary>A finger held on the screen at this place from the next frame on, until lifted.</summary>
        public static void HoldFinger(Vector2 position)
        {
            Input.fingerWanted = true;
            Input.fingerWantedAt = position;
        }

        public static void LiftFinger()
        {
            Input.fingerWanted = false;
        }

        /// <summary>An axis value for the next frame only, such as "Mouse ScrollWheel".</summary>
        public static void SetAxis(string axisName, float value)
        {
            Input.axes[axisName] = value;
        }

        public static GameObject Find(string name)
        {
            return Engine.Find(name);
        }

        /// <summary>What the hosting web page does with SendMessage: calls a method on the named object's scripts.</summary>
        public static void SendMessage(string objectName, string methodName, object value)
        {
            GameObject go = Engine.Find(objectName);
            if (go == null)
                return;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour)
                    Engine.Send(c, methodName, value);
            }
        }

        /// <summary>Ends the program as the player does: PlayerPrefs are written.</summary>
        public static void Shutdown()
        {
            PlayerPrefs.Save();
        }

        /// <summary>Destroys every object and scene and restores the defaults, for a fresh start in the same process.</summary>
        public static void Reset()
        {
            Engine.Reset();
            frameTime = 0.02f;
            Time.fixedDeltaTime = 0.02f;
            Input.Clear();
            Social.Clear();
            PlayerPrefs.Load();
            actions.Clear();
            errors.Clear();
            quitRequested = false;
            Application.platform = RuntimePlatform.LinuxPlayer;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Application.absoluteURL = "";
            Screen.width = 1024;
            Screen.height = 768;
            Screen.orientation = ScreenOrientation.Portrait;
        }

        static Host()
        {
            Reset();
        }

        internal static void Report(string line)
        {
            actions.Add(line);
            if (printActions)
                Console.WriteLine("[host] " + line);
        }

        internal static void Error(Exception e)
        {
            errors.Add(e);
            Debug.LogError(e);
        }
    }
}
