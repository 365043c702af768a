// A stand-in for the Unity engine: the built-in components and services that the game's scripts
// use, with only the members that they and the start call. Nothing is drawn or played.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
    }

    public enum ScreenOrientation
    {
        Portrait,
        PortraitUpsideDown,
        LandscapeLeft,
        LandscapeRight,
    }

    public static class Screen
    {
        public static ScreenOrientation orientation = ScreenOrientation.Portrait;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
        public int sortingOrder;
    }

    public class Sprite : Object
    {
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
    }

    public class Collider2D : Behaviour
    {
    }

    public class CapsuleCollider2D : Collider2D
    {
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;

        public void Play()
        {
        }
    }

    public class AudioClip : Object
    {
    }

    public enum KeyCode
    {
        Escape = 27,
    }

    public static class Input
    {
        /// <summary>
        /// True in the one frame after the start pressed the key.
        /// </summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return Host.down.Contains(key);
        }
    }

    public static class Debug
    {
        /// <summary>
        /// The player's log goes to standard error; standard output keeps what the screen shows.
        /// </summary>
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Host.QuitRequested = true;
        }

        /// <summary>
        /// No browser or store here: prints the address that it was asked to open.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }
    }

    /// <summary>
    /// Kept in a file named by the environment variable PLAYERPREFS_FILE (playerprefs.txt in the
    /// working folder where it is not set), written when set; a missing key reads 0.
    /// </summary>
    public static class PlayerPrefs
    {
        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";

        static Dictionary<string, string> Read()
        {
            return File.Exists(FilePath) ? File.ReadAllLines(FilePath).Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1]) : new Dictionary<string, string>();
        }

        static string Get(string key)
        {
            return Read().TryGetValue(key, out string value) ? value : "0";
        }

        static void Set(string key, string value)
        {
            Dictionary<string, string> all = Read();
            all[key] = value;
            File.WriteAllLines(FilePath, all.Select(pair => pair.Key + "=" + pair.Value));
        }

        public static int GetInt(string key) => int.TryParse(Get(key), out int value) ? value : 0;

        public static float GetFloat(string key) => float.Parse(Get(key), CultureInfo.InvariantCulture);

        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

        public static void SetFloat(string key, float value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Reads the PNG files under Resources/ in the build output: a sprite is named after its file.
    /// </summary>
    public static class Resources
    {
        static string Folder(string path) => Path.Combine(AppContext.BaseDirectory, "Resources", path);

        public static T Load<T>(string path) where T : Object, new()
        {
            return File.Exists(Folder(path + ".png")) ? new T { name = Path.GetFileName(path) } : null;
        }

        /// <summary>
        /// Sorted by name; none where the folder is missing.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object, new()
        {
            string folder = Folder(path);
            string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.png") : new string[0];
            return files.OrderBy(file => file, StringComparer.Ordinal).Select(file => new T { name = Path.GetFileNameWithoutExtension(file) }).ToArray();
        }
    }
}
