// Stand-in for the Unity engine's runtime services: time, input, logging, player preferences,
// application, screen, scenes and the WWW web request (a real HTTP POST).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Input
    {
        internal static bool pressed, released;
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only button 0 is ever reported, from flags set outside this class; Unity also reports
        /// buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && pressed; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && released; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }

        public static void LogError(object message)
        {
            EngineHost.errors.Add(message + "");
            Console.Error.WriteLine("Error: " + message);
        }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        /// <summary>The data folder: GAME_DATA_PATH, or "data" in the working folder.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Path.GetFullPath(Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? "data");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void Quit() { EngineHost.Quit(); }
    }

    public static class Screen
    {
        public static int width, height;
        public static bool fullScreen;

        /// <summary>
        /// Only stores the values; Unity also resizes the player window.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    /// <summary>Kept in PlayerPrefs.json in the data folder, written on each change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static Dictionary<string, string> Values()
        {
            string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
            if (loadedFrom != file)
            {
                loadedFrom = file;
                values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
            }
            return values;
        }

        public static string GetString(string key) { string v; return Values().TryGetValue(key, out v) ? v : ""; }
        public static int GetInt(string key) { int v; return int.TryParse(GetString(key), out v) ? v : 0; }
        public static bool HasKey(string key) { return Values().ContainsKey(key); }
        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
        public static void DeleteKey(string key) { Values().Remove(key); Save(); }

        public static void SetString(string key, string value)
        {
            Values()[key] = value;
            Save();
        }

        public static void Save()
        {
            string json = JsonSerializer.Serialize(Values());
            File.WriteAllText(loadedFrom, json);
        }
    }

    public static class LayerMask
    {
        public static int NameToLayer(string layerName) { int layer; return EngineHost.layers.TryGetValue(layerName, out layer) ? layer : -1; }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }

    /// <summary>
    /// Posts the form at once and waits for the answer. WWW_REDIRECT ("FROM=TO", several split by
    /// ',') rewrites a URL prefix, so that no run calls the host that the code names.
    /// </summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        public string text { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return true; } }

        public WWW(string url, WWWForm form)
        {
            foreach (string rule in (Environment.GetEnvironmentVariable("WWW_REDIRECT") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] fromTo = rule.Split('=', 2);
                if (url.StartsWith(fromTo[0])) url = fromTo[1] + url.Substring(fromTo[0].Length);
            }
            text = "";
            try
            {
                HttpResponseMessage response = client.PostAsync(url, new FormUrlEncodedContent(form.fields)).Result;
                text = response.Content.ReadAsStringAsync().Result;
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e) { error = e.GetBaseException().Message; }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>After the current frame the host drops the scene's objects and builds scene i.</summary>
        public static void LoadScene(int sceneBuildIndex) { EngineHost.RequestScene(sceneBuildIndex); }
    }
}

namespace UnityEngine.Networking
{
    // DataLoader imports this namespace; the game uses WWW, so nothing else is needed from it.
    internal static class NamespaceMarker { }
}
