// Stand-in for the Unity engine (4.x API): keyboard, mouse and touch input, fed per frame by the host
// (Host.SetKey, Host.SetMouseButton, Host.mousePosition, Host.SetTouches, Host.HoldFinger, Host.SetAxis).
// Not Unity's code: a plain host written from what the scripts call.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow, RightShift, LeftShift
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        readonly int id;
        readonly Vector2 pos;
        readonly Vector2 delta;
        readonly TouchPhase touchPhase;

        /// <summary>A finger on the screen for one frame, as the host reports it.</summary>
        public Touch(int fingerId, Vector2 position, TouchPhase phase, Vector2 deltaPosition)
        {
            id = fingerId;
            pos = position;
            touchPhase = phase;
            delta = deltaPosition;
        }

        public int fingerId { get { return id; } }
        public Vector2 position { get { return pos; } }
        public Vector2 deltaPosition { get { return delta; } }
        public TouchPhase phase { get { return touchPhase; } }
    }

    public class Input
    {
        internal static readonly HashSet<KeyCode> wantedKeys = new HashSet<KeyCode>();
        static HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();
        static HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();
        internal static readonly bool[] wantedButtons = new bool[3];
        static readonly bool[] heldButtons = new bool[3];
        static readonly bool[] lastButtons = new bool[3];
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static Touch[] frameTouches = new Touch[0];
        internal static Vector3 pointer;
        internal static bool fingerWanted;
        internal static Vector2 fingerWantedAt;
        static bool fingerDown;
        static Vector2 fingerAt;

        /// <summary>
        /// Takes what the host fed since the last frame as this frame's state. A held finger is this
        /// frame's touch unless the host set the touches: it begins, moves or stays, and ends once
        /// lifted. A finger on the screen also works the left mouse button at its place, as Unity
        /// simulates the mouse with touches.
        /// </summary>
        internal static void BeginFrame()
        {
            if (frameTouches.Length == 0 && (fingerWanted || fingerDown))
            {
                TouchPhase phase = !fingerWanted ? TouchPhase.Ended : !fingerDown ? TouchPhase.Began : !fingerWantedAt.Equals(fingerAt) ? TouchPhase.Moved : TouchPhase.Stationary;
                Vector2 at = fingerWanted ? fingerWantedAt : fingerAt;
                frameTouches = new Touch[] { new Touch(0, at, phase, fingerDown ? at - fingerAt : Vector2.zero) };
                fingerDown = fingerWanted;
                fingerAt = at;
            }
            lastKeys = heldKeys;
            heldKeys = new HashSet<KeyCode>(wantedKeys);
            for (int b = 0; b < heldButtons.Length; b++)
            {
                lastButtons[b] = heldButtons[b];
                heldButtons[b] = wantedButtons[b];
            }
            if (frameTouches.Length > 0)
            {
                pointer = frameTouches[0].position;
                heldButtons[0] = frameTouches[0].phase != TouchPhase.Ended && frameTouches[0].phase != TouchPhase.Canceled;
            }
        }

        internal static void Clear()
        {
            wantedKeys.Clear();
            heldKeys.Clear();
            lastKeys.Clear();
            for (int b = 0; b < heldButtons.Length; b++)
                wantedButtons[b] = heldButtons[b] = lastButtons[b] = false;
            axes.Clear();
            frameTouches = new Touch[0];
            pointer = Vector3.zero;
            fingerWanted = fingerDown = false;
        }

        public static bool GetKey(KeyCode key) { return heldKeys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return heldKeys.Contains(key) && !lastKeys.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return !heldKeys.Contains(key) && lastKeys.Contains(key); }

        public static bool GetMouseButtonDown(int button) { return heldButtons[button] && !lastButtons[button]; }
        public static bool GetMouseButtonUp(int button) { return !heldButtons[button] && lastButtons[button]; }

        public static Vector3 mousePosition { get { return pointer; } }
        public static Touch[] touches { get { return frameTouches; } }

        public static float GetAxis(string axisName)
        {
            float value;
            return axes.TryGetValue(axisName, out value) ? value : 0;
        }
    }
}
