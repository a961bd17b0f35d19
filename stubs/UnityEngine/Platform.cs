// Stand-in of the Unity engine's platform API (Application, Screen, Input, PlayerPrefs, Debug, SystemInfo,
// Social, script attributes) for running the game's scripts without Unity. The host sets the input,
// screen size and play mode; PlayerPrefs live in memory, and in a file when PLAYERPREFS_FILE names one.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class Application
    {
        internal static bool playing = true;

        /// <summary>The host may set false for an edit-mode run (only [ExecuteInEditMode] behaviours run).</summary>
        public static bool isPlaying
        {
            get { return playing; }
            set
            {
                playing = value;
                Engine.RefreshAll();
            }
        }

        /// <summary>An edit-mode run stands for the editor; a play run for the device build.</summary>
        public static bool isEditor { get { return !playing; } }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended }

    public enum KeyCode { Space }

    public struct Touch
    {
        public Touch(int fingerId, Vector2 position, TouchPhase phase)
        {
            this.fingerId = fingerId;
            this.position = position;
            this.phase = phase;
        }

        public int fingerId { get; }
        public Vector2 position { get; }
        public TouchPhase phase { get; }
    }

    /// <summary>Input the host sets: touches (kept until changed) and tilt. A touch screen has no mouse or keys.</summary>
    public static class Input
    {
        static Touch[] current = new Touch[0];

        public static Touch[] touches { get { return (Touch[])current.Clone(); } set { current = value ?? new Touch[0]; } }
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static Vector3 acceleration { get; set; }

        public static bool GetKeyDown(KeyCode key) { return false; }

        internal static void Reset()
        {
            current = new Touch[0];
            acceleration = Vector3.zero;
        }
    }

    /// <summary>A key-value store in memory, kept in the file that the PLAYERPREFS_FILE setting names when it
    /// is set (as the device keeps it between launches): read on first use, written when a value changes.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;
        static bool loaded;

        static Dictionary<string, object> Values
        {
            get
            {
                if (loaded) return values;
                loaded = true;
                file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
                if (!string.IsNullOrEmpty(file) && File.Exists(file))
                    foreach (var kv in JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(file)))
                        values[kv.Key] = kv.Value[0] == "int" ? int.Parse(kv.Value[1], CultureInfo.InvariantCulture)
                            : kv.Value[0] == "float" ? float.Parse(kv.Value[1], CultureInfo.InvariantCulture) : (object)kv.Value[1];
                return values;
            }
        }

        static T Get<T>(string key, T defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
        }

        static void Set(string key, object value)
        {
            object old;
            if (Values.TryGetValue(key, out old) && old.Equals(value)) return;
            values[key] = value;
            Save();
        }

        static void Save()
        {
            if (string.IsNullOrEmpty(file)) return;
            var saved = new Dictionary<string, string[]>();
            foreach (var kv in values)
                saved[kv.Key] = new[] { kv.Value is int ? "int" : kv.Value is float ? "float" : "string", Convert.ToString(kv.Value, CultureInfo.InvariantCulture) };
            File.WriteAllText(file, JsonSerializer.Serialize(saved));
        }

        public static int GetInt(string key) { return Get(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static string GetString(string key) { return Get(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        /// <summary>A new launch: what is in memory is forgotten, and read again from the file on next use.</summary>
        internal static void Reset()
        {
            values.Clear();
            loaded = false;
        }
    }

    /// <summary>Writes to standard output.</summary>
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { Log(message); }
        public static void LogError(object message) { Log(message); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
    }

    public static class SystemInfo
    {
        /// <summary>A hex digest of the machine name: the same on every run on this machine.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName));
                return Convert.ToHexString(hash).ToLowerInvariant();
            }
        }
    }

    /// <summary>No game service here: progress is logged and reported as sent.</summary>
    public static class Social
    {
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Debug.Log("Social.ReportProgress " + achievementID + " " + progress);
            if (callback != null) callback(true);
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    public sealed class HideInInspector : Attribute { }

    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type requiredComponent) { type = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
