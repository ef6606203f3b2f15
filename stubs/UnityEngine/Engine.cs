// Stand-in for the Unity engine: input, time, the log, rendering parts kept as plain data, the
// camera (screen is world), the cursor, sound, and the attributes the scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        /// <summary>
        /// Only these keys exist here, where Unity's KeyCode names every key and button.
        /// </summary>
        None, Space, UpArrow, DownArrow, RightArrow, LeftArrow, A, D, S, W
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static bool held;
        static bool heldLastFrame;

        public static Vector3 mousePosition { get; internal set; }

        /// <summary>
        /// Only button 0 is tracked, so any other number gives false from all three mouse checks.
        /// Unity also reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && held && !heldLastFrame; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !held && heldLastFrame; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        internal static void EndFrame()
        {
            heldLastFrame = held;
            keysDown.Clear();
        }

        internal static void Clear()
        {
            held = heldLastFrame = false;
            keysDown.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public static class Time
    {
        public static float deltaTime { get { return Player.frameTime; } }
        public static float time { get { return (float)Player.time; } }
    }

    /// <summary>
    /// Writes the log on standard output.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("error: " + message); }
    }

    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class Texture2D : Object
    {
        public int width;
        public int height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[2];

        public int positionCount
        {
            get { return points.Length; }
            set { Array.Resize(ref points, value); }
        }

        public void SetPosition(int index, Vector3 position) { points[index] = position; }

        public void SetPositions(Vector3[] positions)
        {
            for (int i = 0; i < points.Length && i < positions.Length; i++)
            {
                points[i] = positions[i];
            }
        }
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Does nothing in this stub; in Unity it starts playing the named state.
        /// </summary>
        public void Play(string stateName) { }
    }

    /// <summary>
    /// The screen is the world: a point on screen is the same point in the world.
    /// </summary>
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (var obj in Player.objects)
                {
                    if (obj.tag == "MainCamera" && obj.activeInHierarchy && obj.GetComponent<Camera>() != null)
                    {
                        return obj.GetComponent<Camera>();
                    }
                }
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public enum CursorMode
    {
        Auto, ForceSoftware
    }

    /// <summary>
    /// Keeps the cursor set and writes each change on standard output.
    /// </summary>
    public static class Cursor
    {
        public static Texture2D texture;

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
            Cursor.texture = texture;
            Console.WriteLine("cursor: " + (texture == null ? "default" : texture.name));
        }
    }

    public class AudioClip : Object
    {
        public readonly float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    /// <summary>
    /// Plays for the clip's length unless looping, and writes on standard output what it plays.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        double startTime;
        bool playing;

        public bool isPlaying
        {
            get { return playing && clip != null && (loop || Player.time - startTime < clip.length); }
        }

        public void Play()
        {
            startTime = Player.time;
            playing = true;
            Console.WriteLine("sound: " + (clip == null ? "none" : clip.name));
        }

        public void Stop() { playing = false; }
    }

    public class PropertyAttribute : Attribute
    {
    }

    public class RangeAttribute : PropertyAttribute
    {
        /// <summary>
        /// min and max are dropped here; Unity's RangeAttribute keeps them in its min and max
        /// fields for the inspector slider.
        /// </summary>
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class HideInInspector : Attribute
    {
    }

    public class ExecuteInEditMode : Attribute
    {
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);
}
