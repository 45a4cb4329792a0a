// Stand-in for the Unity engine: time, input, logging, saved preferences, resources, the
// application and device calls, and scene management. Preferences live in memory for the process
// (the device's storage); the browser, the movie player and the lighting only log and remember.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get { return EngineHost.deltaTime; } }
        /// <summary>
        /// In this stub this always gives the host's fixed step length, whereas Unity gives the
        /// measured real time of the last frame, independent of timeScale.
        /// </summary>
        public static float unscaledDeltaTime { get { return EngineHost.StepLength; } }
    }

    public static class Input
    {
        public static Vector3 mousePosition { get { return EngineHost.mousePosition; } }
        public static bool GetKeyDown(KeyCode key) { return EngineHost.keysNow.Contains(key); }
        /// <summary>
        /// Only button 0 ever reports a press here, driven by a tap, whereas Unity also reports the
        /// right and middle buttons (1 and 2).
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && EngineHost.tapNow; }
    }

    public static class Debug
    {
        static void Write(string line)
        {
            EngineHost.Log.Add(line);
            Console.WriteLine(line);
        }
        public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Write("Error: " + message); }
        public static void LogException(Exception exception)
        {
            Write("Exception: " + exception.GetType().Name + ": " + exception.Message);
            Console.WriteLine(exception.StackTrace);
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }
        public static string GetString(string key) { return GetString(key, string.Empty); }
        public static string GetString(string key, string defaultValue)
        {
            object v;
            return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
        public static void Save() { }
    }

    // The game's Resources folder is not in this repository: each load is a blank asset named after the path.
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            T asset = (T)Activator.CreateInstance(typeof(T), true);
            asset.name = path;
            return asset;
        }
    }

    public static class Application
    {
        // Stand-in only: the addresses that would have opened in the browser.
        public static readonly List<string> OpenedURLs = new List<string>();
        public static string loadedLevelName { get { return EngineHost.activeScene.name; } }
        public static void OpenURL(string url)
        {
            OpenedURLs.Add(url);
            Debug.Log("OpenURL " + url);
        }
        public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(index); }
    }

    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

    // The intro movie is not in this repository: playing it is logged and remembered.
    public static class Handheld
    {
        public static readonly List<string> PlayedMovies = new List<string>();
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            PlayedMovies.Add(path);
            Debug.Log("PlayFullScreenMovie " + path);
            return true;
        }
    }

    public static class RenderSettings
    {
        public static Color ambientSkyColor;
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime : YieldInstruction
    {
        internal float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        internal long createdStep;
        public float progress;
        public bool isDone;
        public bool allowSceneActivation = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal EngineHost.SceneRecord record;
        public string name { get { return record.name; } }
        public int buildIndex { get { return record.buildIndex; } }
        public GameObject[] GetRootGameObjects() { return EngineHost.RootObjects(record); }
    }

    // LoadScene takes effect at the end of the step; LoadSceneAsync a step after it is asked.
    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { record = EngineHost.activeScene }; }
        public static Scene GetSceneByName(string name)
        {
            // Any name other than the kept scene yields the active scene here, whereas Unity gives
            // an invalid scene for a name that is not loaded.
            return new Scene { record = name == EngineHost.keptScene.name ? EngineHost.keptScene : EngineHost.activeScene };
        }
        public static void LoadScene(string sceneName) { EngineHost.LoadLater(sceneName, false); }
        public static void LoadScene(int sceneBuildIndex)
        {
            string name = EngineHost.SceneName(sceneBuildIndex);
            if (name == null) Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded");
            else EngineHost.LoadLater(name, false);
        }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return EngineHost.LoadLater(sceneName, true); }
    }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour { }
}
