// Stand-in for Unity's runtime services the game calls: PlayerPrefs (kept in a file), Input (keys the
// host presses), Debug, Application, Random, Resources (blank placeholder assets), assets, audio and
// animation. Unity itself cannot be had here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string path;
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        /// <summary>The file the prefs live in; set by the host. Loads what it holds.</summary>
        public static string FilePath
        {
            get { return path; }
            set
            {
                path = value;
                values.Clear();
                if (path != null && File.Exists(path))
                    foreach (var line in File.ReadAllLines(path))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                    }
            }
        }

        /// <summary>
        /// Every Set and DeleteAll call comes here and rewrites the whole file straight away. Unity
        /// keeps changes in memory until PlayerPrefs.Save or quit.
        /// </summary>
        static void Save()
        {
            if (path != null) File.WriteAllLines(path, values.Select(kv => kv.Key + "\t" + kv.Value));
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            return values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;
        }
        public static void SetInt(string key, int value) { values[key] = value.ToString(CultureInfo.InvariantCulture); Save(); }
        public static float GetFloat(string key, float defaultValue)
        {
            return values.TryGetValue(key, out var v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : defaultValue;
        }
        public static void SetFloat(string key, float value) { values[key] = value.ToString("R", CultureInfo.InvariantCulture); Save(); }
        public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out var v) ? v : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; Save(); }
        public static void DeleteAll() { values.Clear(); Save(); }
    }

    public enum KeyCode { A, D, Q, R, T, W, Y }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        /// <summary>The host's key press: down for the next frame, up the frame after.</summary>
        public static void Press(KeyCode key) { down.Add(key); }
        internal static void NextFrame()
        {
            up.Clear();
            foreach (var k in down) up.Add(k);
            down.Clear();
        }
        internal static void Clear() { down.Clear(); up.Clear(); }

        /// <summary>
        /// This stays true only until the next NextFrame empties down. Unity's GetKey stays true
        /// for every frame the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Report("log", "", message == null ? "Null" : message.ToString()); }
    }

    public static class Application
    {
        // There is no renderer: the screenshot is a blank 1x1 image.
        static readonly byte[] blankPng = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg==");

        /// <summary>
        /// superSize is ignored in this stub. Unity uses it to multiply the resolution of the
        /// capture.
        /// </summary>
        public static void CaptureScreenshot(string filename, int superSize)
        {
            File.WriteAllBytes(filename, blankPng);
            Engine.Report("file", filename, "screenshot");
        }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        /// <summary>Makes the sequence repeatable (tests).</summary>
        public static void InitState(int seed) { rng = new System.Random(seed); }
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    var v = new Vector3((float)rng.NextDouble() * 2 - 1, (float)rng.NextDouble() * 2 - 1, (float)rng.NextDouble() * 2 - 1);
                    if (v.x * v.x + v.y * v.y + v.z * v.z <= 1f) return v;
                }
            }
        }
    }

    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

        // The project ships no art: what is asked for is a blank asset named after its path.
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (!loaded.TryGetValue((path, systemTypeInstance), out var asset))
            {
                // Load never gives null in this stub. Unity returns null when no asset exists at
                // the path.
                asset = (Object)Activator.CreateInstance(systemTypeInstance, true);
                asset.name = path;
                loaded[(path, systemTypeInstance)] = asset;
            }
            return asset;
        }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path) { return Load(path, typeof(Object)); }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        /// <summary>
        /// rect and pivot are ignored in this stub. Unity cuts the sprite from that area of the
        /// texture and keeps the pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, name = texture.name };
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        double startedAt = -1, pausedAfter = -1;

        // Sound runs on unscaled game time: a clip stays playing for its length.
        public bool isPlaying
        {
            get { return startedAt >= 0 && clip != null && (loop || Time.unscaledTime - startedAt < clip.length); }
        }

        public void Play()
        {
            startedAt = Time.unscaledTime - (pausedAfter >= 0 ? pausedAfter : 0);
            pausedAfter = -1;
            Engine.Report("sound", Engine.PathOf(gameObject), clip == null ? "(no clip)" : clip.name);
        }
        public void Stop() { startedAt = pausedAfter = -1; }
        public void Pause()
        {
            if (isPlaying) pausedAfter = Time.unscaledTime - startedAt;
            startedAt = -1;
        }
        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
        // A one-shot is heard at the source's volume times its scale.
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Engine.Report("sound", Engine.PathOf(gameObject), (clip == null ? "(no clip)" : clip.name) + (volume * volumeScale > 0f ? "" : " (muted)"));
        }
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name)
        {
            Engine.Report("animation", Engine.PathOf(gameObject), name);
        }
    }

    public class Camera : Behaviour { }

    public class Material : Object { }

    public class Font : Object
    {
        Material fontMaterial;
        public Material material { get { return fontMaterial ?? (fontMaterial = new Material { name = name }); } }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
    }

    public enum TextAnchor { MiddleCenter }

    [RequireComponent(typeof(Renderer))]
    public class TextMesh : Component
    {
        string content;
        public Font font;
        public int fontSize;
        public TextAnchor anchor;
        public Color color;
        public string text
        {
            get { return content; }
            set { content = value; Engine.Report("text", Engine.PathOf(gameObject), value); }
        }
    }

    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type requiredComponent) { type = requiredComponent; }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }
}
