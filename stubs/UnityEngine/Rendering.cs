// Stand-in for the Unity engine (4.x API): sprites, renderers, cameras, the animator and audio.
// Not Unity's code: a plain host that keeps this state without drawing or playing anything.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A sprite asset reduced to its name and pixel size (the start's art is blank placeholders).</summary>
    public class Sprite : Object
    {
        Rect pixelRect;

        public Sprite(string name, float width, float height)
        {
            this.name = name;
            pixelRect = new Rect(0, 0, width, height);
        }

        public Rect rect { get { return pixelRect; } }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public int sortingLayerID;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    /// <summary>An orthographic camera looking down z at its position.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                foreach (Camera camera in FindObjectsOfType<Camera>())
                {
                    if (camera.enabled)
                        return camera;
                }
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2 * orthographicSize / Screen.height;
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x - Screen.width / 2f) * unitsPerPixel,
                centre.y + (position.y - Screen.height / 2f) * unitsPerPixel, centre.z + position.z);
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            bool value;
            return bools.TryGetValue(name, out value) && value;
        }
    }

    public class AudioClip : Object
    {
        public readonly float length;

        /// <summary>A silent clip of the given length in seconds.</summary>
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    /// <summary>Plays nothing; isPlaying holds until the clip's length has played, or until Stop when looping.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public float pan;
        public float panLevel = 1;
        public float dopplerLevel = 1;
        public float minDistance = 1;
        public float maxDistance = 500;
        public float spread;
        public bool loop;
        public AudioRolloffMode rolloffMode;
        bool playing;
        float playStart;

        public void Play()
        {
            playing = true;
            playStart = Time.time;
        }

        public void Stop()
        {
            playing = false;
        }

        public bool isPlaying
        {
            get
            {
                if (playing && !loop && (clip == null || Time.time - playStart >= clip.length / Mathf.Abs(pitch)))
                    playing = false;
                return playing;
            }
        }
    }
}
