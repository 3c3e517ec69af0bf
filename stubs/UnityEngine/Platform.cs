// Stand-in for Unity's platform services: Application, Time, Debug, PlayerPrefs, Input, Screen,
// SystemInfo and the components the game uses (Camera, Rigidbody, audio, textures, renderers).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
    }

    public static class Application
    {
        // The game ships for Android; the host may set another platform.
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

        public static string persistentDataPath { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Program");

        public static string streamingAssetsPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        /// <summary>
        /// Only logs "Application.Quit" to standard error in this stub; Unity's Application.Quit
        /// closes the player and is ignored in the Editor.
        /// </summary>
        public static void Quit()
        {
            Debug.Log("Application.Quit");
        }
    }

    public static class Time
    {
        public static float fixedDeltaTime { get; set; } = 0.02f;

        // Inside FixedUpdate this is the fixed step.
        public static float deltaTime { get; internal set; }

        public static float time
        {
            get { return (float)EngineLoop.now; }
        }

        public static float timeSinceLevelLoad
        {
            get { return (float)(EngineLoop.now - EngineLoop.levelLoadTime); }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message ?? "Null");
        }

        public static void LogWarning(object message)
        {
            Console.Error.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }
    }

    // Kept in PlayerPrefs.json under Application.persistentDataPath, written on every change.
    public static class PlayerPrefs
    {
        static string loadedFrom;
        static Dictionary<string, string> values;

        static string file
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (loadedFrom != file)
                {
                    loadedFrom = file;
                    values = File.Exists(file)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(file, JsonSerializer.Serialize(values));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out string s) && int.TryParse(s, out int i) ? i : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value.ToString());
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out string s) ? s : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled,
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    // Set by the host.
    public static class Input
    {
        static readonly bool[] buttons = new bool[3];

        public static Vector3 mousePosition { get; set; }

        public static Touch[] touches { get; set; } = new Touch[0];

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static bool GetMouseButton(int button)
        {
            return buttons[button];
        }

        public static void SetMouseButton(int button, bool down)
        {
            buttons[button] = down;
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get; set; } = Environment.MachineName.GetHashCode().ToString("x8");
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Returns any Camera found by FindObjectOfType, ignoring tag and enabled state; Unity
        /// returns the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get { return FindObjectOfType<Camera>(); }
        }

        /// <summary>
        /// Divides by Screen.width and Screen.height, ignoring the camera's pixel rect, which
        /// Unity's version uses.
        /// </summary>
        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
        }
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// Sets the position at once in this stub; Unity's MovePosition moves the body during the
        /// next physics step.
        /// </summary>
        public void MovePosition(Vector3 position)
        {
            transform.position = position;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>
        /// Keeps only the name and length; channels and stream are ignored and no sample data is
        /// held, unlike Unity.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1;
    }

    // Plays from Play until Stop or, unlooped, until the clip's length has passed.
    public class AudioSource : Behaviour
    {
        float startedAt;
        bool playing;

        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool playOnAwake = true;

        public bool isPlaying
        {
            get { return playing && clip != null && (loop || Time.time - startedAt < clip.length); }
        }

        public void Play()
        {
            playing = true;
            startedAt = Time.time;
        }

        public void Stop()
        {
            playing = false;
        }
    }

    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        /// <summary>
        /// The pivot argument is dropped here; Unity's sprite keeps it.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect };
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class CanvasGroup : Behaviour
    {
    }
}
