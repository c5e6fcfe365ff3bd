// Stand-in for the Unity engine's static services (Time, Random, Input, Application, PlayerPrefs,
// Debug) and attributes: only the members the game's scripts call. No browser: OpenURL writes the
// address to the console. PlayerPrefs are kept while the program runs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// A fixed step of 50 frames a second.
        /// </summary>
        public static float deltaTime
        {
            get { return 0.02f; }
        }

        public static float timeSinceLevelLoad { get; internal set; }
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        /// <summary>
        /// The upper bound is excluded.
        /// </summary>
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }

    public static class Input
    {
        internal static bool mouseButtonDown;

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseButtonDown;
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android
    }

    public static class Application
    {
        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.LinuxPlayer; }
        }

        /// <summary>
        /// The named scene replaces the running one after this frame.
        /// </summary>
        public static void LoadLevel(string name)
        {
            Engine.LoadAfterFrame(name);
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("Opened " + url);
        }
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static string GetString(string key)
        {
            return values.TryGetValue(key, out object value) && value is string s ? s : "";
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out object value) && value is int i ? i : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Goes to the error stream, as the engine's log is not on the player's screen.
        /// </summary>
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public class MissingComponentException : Exception
    {
        public MissingComponentException(string message) : base(message)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
