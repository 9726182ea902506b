// Stand-in for the Unity engine so that the scripts run outside the editor: the settings classes,
// PlayerPrefs kept in a plain file, and scene loading by registered name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class QualitySettings
    {
        public static string[] names { get; } = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
        private static int level = 5;
        public static int vSyncCount { get; set; } = 1;
        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index) => level = Math.Clamp(index, 0, names.Length - 1);
    }

    public enum FullScreenMode { ExclusiveFullScreen, FullScreenWindow, MaximizedWindow, Windowed }

    public struct Resolution
    {
        public int width, height;
        public override string ToString() => width + "x" + height;
    }

    public static class Screen
    {
        public static Resolution[] resolutions { get; } =
            { new Resolution { width = 1280, height = 720 }, new Resolution { width = 1600, height = 900 }, new Resolution { width = 1920, height = 1080 } };
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; set; } = true;
        public static FullScreenMode fullScreenMode { get; set; } = FullScreenMode.FullScreenWindow;

        /// <summary>
        /// The new size takes effect at once here, unlike Unity, where the switch happens only when
        /// the current frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
        public static bool visible { get; set; } = true;
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;

        public static void Quit()
        {
            EngineHost.Print("quit");
            EngineHost.quitRequested = true;
        }
    }

    /// <summary>Kept as "key=value" lines in ~/.config/unity3d/PlayerPrefs.txt, read back on first use.</summary>
    public static class PlayerPrefs
    {
        public static readonly string FilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity3d", "PlayerPrefs.txt");
        private static readonly Dictionary<string, string> values = File.Exists(FilePath)
            ? File.ReadAllLines(FilePath).Select(line => line.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static void SetFloat(string key, float value) => values[key] = value.ToString("R", CultureInfo.InvariantCulture);

        /// <summary>
        /// Only Save writes the file here, unlike Unity, which also writes PlayerPrefs to disk on
        /// its own when the application quits.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllLines(FilePath, values.Select(p => p.Key + "=" + p.Value));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>The scene changes at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => EngineHost.sceneToLoad = sceneName;
        public static Scene GetActiveScene() => new Scene { name = EngineHost.activeScene };
    }
}
