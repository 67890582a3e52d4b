// Stand-in for the Unity engine (4.x API): scenes, time, screen, input, logging, saved values,
// resources and the social API, as the game's scripts call them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class AsyncOperation
    {
        internal int level;
        public float progress;
        public bool isDone;
        public bool allowSceneActivation = true;
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; } = -1;
        public static string loadedLevelName { get; internal set; } = "";
        public static bool isLoadingLevel { get { return Host.pendingLoad >= 0 || Host.loads.Count > 0; } }

        public static void LoadLevel(int index) { Host.pendingLoad = index; }
        public static void LoadLevel(string name) { LoadLevel(Host.SceneIndex(name)); }

        /// <summary>Progress rises over a few frames to 0.9; the scene loads once activation is allowed.</summary>
        public static AsyncOperation LoadLevelAsync(int index)
        {
            var op = new AsyncOperation { level = index };
            Host.loads.Add(op);
            return op;
        }

        public static AsyncOperation LoadLevelAsync(string name) { return LoadLevelAsync(Host.SceneIndex(name)); }
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// Gives a fixed 0.02 seconds a frame, scaled by timeScale, unlike Unity, which measures
        /// the real time between frames.
        /// </summary>
        public static float deltaTime { get { return 0.02f * timeScale; } }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;

        /// <summary>
        /// Ignores fullscreen, unlike Unity, which applies it.
        /// </summary>
        public static void SetResolution(int newWidth, int newHeight, bool fullscreen)
        {
            width = newWidth;
            height = newHeight;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        /// <summary>Screen point with the origin at the bottom left.</summary>
        public Vector2 position;
    }

    public enum KeyCode { Space, Q }

    public static class Input
    {
        public static int touchCount { get { return touches.Length; } }
        /// <summary>
        /// Holds at most one touch, unlike Unity, which reports every finger on the screen.
        /// </summary>
        public static Touch[] touches { get { return Host.touch == null ? new Touch[0] : new[] { Host.touch.Value }; } }
        public static bool GetKeyDown(string name) { return Host.keysDown.Contains(name.ToLowerInvariant()); }
        public static bool GetKeyDown(KeyCode key) { return GetKeyDown(key.ToString()); }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Print(Convert.ToString(message)); }
        public static void LogError(object message) { Host.Print("ERROR: " + message); }
    }

    /// <summary>Saved values, kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key) { return values.TryGetValue(key, out var v) && v is int i ? i : 0; }
        public static float GetFloat(string key) { return values.TryGetValue(key, out var v) && v is float f ? f : 0; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Resources
    {
        /// <summary>A text asset from the Resources folder beside the program, or null.</summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
        }
    }

    /// <summary>Passes each call to the platform that Active holds.</summary>
    public static class Social
    {
        public static ISocialPlatform Active { get; set; }
        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowLeaderboardUI();
    }
}
