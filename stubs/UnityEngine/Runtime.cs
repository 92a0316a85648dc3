// Stand-in for Unity's static services (Time, Input, Debug, Application, Screen, SystemInfo,
// Resources, TextAsset, AssetBundle, IMGUI labels), written from how the game's code uses them.
// Time is driven by Engine.Step; files live in Engine.DataPath and Engine.ResourcesPath.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        internal static bool inFixed;
        internal static float dt;
        public static float time { get; internal set; }
        public static float deltaTime { get => inFixed ? fixedDeltaTime : dt; internal set => dt = value; }
        public static float fixedDeltaTime { get; set; } = Engine.FrameTime;
    }

    /// <summary>The phone's touch screen; the host gives no mouse presses, so none is down.</summary>
    public static class Input
    {
        public static bool GetMouseButtonDown(int b) => false;
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        public static void Log(object message) => Engine.Output(message?.ToString() ?? "Null");
        public static void LogWarning(object message) => Engine.Output("Warning: " + message);
        public static void LogError(object message) => Engine.Output("Error: " + message);
        public static void LogException(Exception e) => Engine.LogException(e);
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }
    public enum SystemLanguage { Arabic, Chinese, English, ChineseSimplified, ChineseTraditional, Unknown }

    public static class Application
    {
        /// <summary>The device this build runs on: an Android phone.</summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static string persistentDataPath { get { Directory.CreateDirectory(Engine.DataPath); return Engine.DataPath; } }
        public static string loadedLevelName => Engine.SceneName;
        [Obsolete] public static void LoadLevel(string name) => Engine.RequestScene(name);
        public static void Quit() { Debug.Log("Application.Quit"); Engine.QuitRequested = true; }
        /// <summary>The addresses OpenURL was given, in order.</summary>
        public static readonly System.Collections.Generic.List<string> OpenedURLs = new System.Collections.Generic.List<string>();
        /// <summary>No browser here: the address is recorded and logged.</summary>
        public static void OpenURL(string url) { OpenedURLs.Add(url); Debug.Log("OpenURL " + url); }
    }

    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, Landscape = 3, LandscapeRight = 4, AutoRotation = 5 }

    public static class Screen
    {
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Landscape;
        static bool Portrait => orientation == ScreenOrientation.Portrait || orientation == ScreenOrientation.PortraitUpsideDown;
        public static int width => Portrait ? 720 : 1280;
        public static int height => Portrait ? 1280 : 720;
    }

    public static class SystemInfo
    {
        /// <summary>This device's id: made once and kept in the data folder, as a phone keeps its own.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                string f = Path.Combine(Application.persistentDataPath, "device-id");
                if (!File.Exists(f)) File.WriteAllText(f, Guid.NewGuid().ToString("N"));
                return File.ReadAllText(f).Trim();
            }
        }
    }

    public class TextAsset : Object
    {
        readonly string content;
        public TextAsset(string text) { content = text; }
        public string text => content;
    }

    public static class Resources
    {
        /// <summary>A data file of src/Resources by its name without its extension, as in Unity.</summary>
        public static Object Load(string path)
        {
            string f = Path.Combine(Engine.ResourcesPath, path);
            string dir = Path.GetDirectoryName(f);
            if (Directory.Exists(dir))
                foreach (string g in Directory.GetFiles(dir))
                    if (Path.GetFileNameWithoutExtension(g) == Path.GetFileName(path))
                        return new TextAsset(File.ReadAllText(g)) { name = Path.GetFileName(path) };
            return null;
        }
        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    /// <summary>A bundle is a folder of asset files.</summary>
    public class AssetBundle : Object
    {
        string folder;
        public static AssetBundle LoadFromFile(string path) =>
            Directory.Exists(path) ? new AssetBundle { folder = path, name = Path.GetFileName(path) } : null;
        public Object LoadAsset(string name)
        {
            string f = Path.Combine(folder, name);
            return File.Exists(f) ? new TextAsset(File.ReadAllText(f)) { name = name } : null;
        }
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public class GUIStyleState { public Color textColor; }
    public class GUIStyle
    {
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
        public TextAnchor alignment;
    }
    /// <summary>IMGUI: drawn text goes to the screen dump.</summary>
    public static class GUI
    {
        public static void Label(Rect position, string text) => Engine.guiTexts.Add(text);
        public static void Label(Rect position, string text, GUIStyle style) => Engine.guiTexts.Add(text);
    }
}

namespace UnityEngine
{
    public enum KeyCode { None, Backspace = 8, Return = 13, Escape = 27, Space = 32 }
}
