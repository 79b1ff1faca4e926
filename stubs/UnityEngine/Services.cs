// Stand-in for the Unity engine's services: the simulated clock, PlayerPrefs in a file, scene
// loading through the host's build list, Input fed by the host, Screen, Debug and WWW over HttpClient.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        static float scale = 1f;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime => Engine.FrameStep;
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get => scale; set => scale = Math.Max(0, value); }
        internal static void Reset() { time = deltaTime = realtimeSinceStartup = 0; frameCount = 0; scale = 1; }
        internal static void Advance()
        {
            frameCount++;
            // Every frame lasts Engine.FrameStep here, so time and realtimeSinceStartup follow the
            // simulated clock rather than the wall clock as in Unity; with timeScale 0, time stops
            // while realtimeSinceStartup still grows.
            deltaTime = Engine.FrameStep * scale;
            time += deltaTime;
            realtimeSinceStartup += Engine.FrameStep;
        }
    }

    /// <summary>Kept in a plain text file (one "key&lt;TAB&gt;type&lt;TAB&gt;value" a line) at Path.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string path;
        static bool dirty;

        public static string Path
        {
            get => path;
            set
            {
                path = value; values.Clear(); dirty = false;
                if (path == null || !File.Exists(path)) return;
                foreach (var line in File.ReadAllLines(path))
                {
                    var p = line.Split('\t');
                    if (p.Length < 3) continue;
                    string v = string.Join("\t", p.Skip(2)).Replace("\\n", "\n").Replace("\\\\", "\\");
                    values[p[0]] = p[1] == "int" ? int.Parse(v, CultureInfo.InvariantCulture)
                                 : p[1] == "float" ? (object)float.Parse(v, CultureInfo.InvariantCulture) : v;
                }
            }
        }

        public static IEnumerable<KeyValuePair<string, object>> All => values.OrderBy(k => k.Key, StringComparer.Ordinal);

        internal static void Flush()
        {
            if (!dirty || path == null) return;
            dirty = false;
            File.WriteAllLines(path, All.Select(k => k.Key + "\t" + (k.Value is int ? "int" : k.Value is float ? "float" : "string") + "\t"
                + Convert.ToString(k.Value, CultureInfo.InvariantCulture).Replace("\\", "\\\\").Replace("\n", "\\n")));
        }

        static void Set(string key, object v) { values[key] = v; dirty = true; }
        public static void SetInt(string key, int v) => Set(key, v);
        public static void SetFloat(string key, float v) => Set(key, v);
        public static void SetString(string key, string v) => Set(key, v ?? "");
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int def) => values.TryGetValue(key, out var v) && v is int i ? i : def;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float def) => values.TryGetValue(key, out var v) && v is float f ? f : def;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string def) => values.TryGetValue(key, out var v) && v is string s ? s : def;
        public static void DeleteKey(string key) { if (values.Remove(key)) dirty = true; }
        public static void Save() => Flush();
    }

    public enum RuntimePlatform { WindowsPlayer, OSXPlayer, LinuxPlayer, IPhonePlayer, Android }

    public static class Application
    {
        public static int loadedLevel => Engine.BuildList.IndexOf(Engine.LoadedLevelName);
        public static string loadedLevelName => Engine.LoadedLevelName;
        public static RuntimePlatform platform => Engine.Platform;
        public static bool isEditor => false;
        /// <summary>
        /// The system temp folder with its trailing slash cut, rather than Unity's per-application
        /// data folder.
        /// </summary>
        public static string persistentDataPath => System.IO.Path.GetTempPath().TrimEnd('/');

        public static void LoadLevel(string name) => Engine.pendingLevel = name;
        public static void LoadLevel(int index) => LoadLevel(Engine.BuildList[index]);
        public static AsyncOperation LoadLevelAsync(string name)
        {
            LoadLevel(name);
            return Engine.pendingAsync = new AsyncOperation();
        }
        public static void Quit()
        {
            if (Engine.QuitRequested) return;
            Engine.Quit();
            Engine.Output(Engine.QuitRequested ? "[quit]" : "[quit cancelled]");
        }
        public static void CancelQuit() => Engine.QuitRequested = false;
        /// <summary>
        /// Only prints the address, where Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) => Engine.Output("[open-url] " + url);
        /// <summary>
        /// The page the player runs in prints what it is asked to run. The portal's page, when a setting
        /// names its user (KONGREGATE_USER="id|name|token"), answers initAPI('Object', 'Method') by
        /// sending that text to the object's method; any other page has no such API.
        /// </summary>
        public static void ExternalEval(string script)
        {
            Engine.Output("[external-eval] " + script);
            string user = Environment.GetEnvironmentVariable("KONGREGATE_USER");
            var call = System.Text.RegularExpressions.Regex.Match(script, @"kongregateUnitySupport\.initAPI\('([^']*)',\s*'([^']*)'\)");
            if (!string.IsNullOrEmpty(user) && call.Success && GameObject.Find(call.Groups[1].Value) is GameObject target)
                Engine.SendToObject(target, call.Groups[2].Value, user);
        }
        /// <summary>
        /// Writes no file, only a line naming it, unlike Unity, which saves a PNG there.
        /// </summary>
        public static void CaptureScreenshot(string file) => Engine.Output("[screenshot] " + file);
    }

    public struct Resolution { public int width, height; }
    public enum ScreenOrientation { Portrait, LandscapeLeft, AutoRotation }

    public static class Screen
    {
        static (int w, int h)? pending;
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        /// <summary>
        /// Fixed at 1920 by 1080 here, where Unity reports the display's current mode.
        /// </summary>
        public static Resolution currentResolution => new Resolution { width = 1920, height = 1080 };
        public static bool fullScreen { get; set; }
        public static bool showCursor { get; set; } = true;
        public static ScreenOrientation orientation { get; set; }
        /// <summary>Takes effect after the current frame, as on the player.</summary>
        public static void SetResolution(int w, int h, bool full) { pending = (w, h); fullScreen = full; }
        internal static void ApplyPending() { if (pending is (int w, int h) && w > 0 && h > 0) { width = w; height = h; } pending = null; }
    }

    public static class SystemInfo
    {
        public static string graphicsDeviceName => "Headless";
        public static int graphicsShaderLevel => 30;
    }

    public static class Debug
    {
        /// <summary>
        /// Always false in this stub, whereas Unity gives true in the editor and in development
        /// builds.
        /// </summary>
        public static bool isDebugBuild => false;
        public static void Log(object message) => Engine.Output(Convert.ToString(message, CultureInfo.InvariantCulture));
        public static void LogError(object message) => Engine.Output("[error] " + message);
        public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
    }

    public enum KeyCode { None, Backspace, Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow, R, P }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    /// <summary>Fed by the host: buttons and keys by name ("Action", "Escape", "mouse0"), the mouse in GUI coordinates, touches.</summary>
    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>();
        static HashSet<string> now = new HashSet<string>(), before = new HashSet<string>();
        static string typed = "", typedNow = "";
        static float wheel, wheelNow;
        static readonly List<Touch> touchList = new List<Touch>();
        internal static Vector2 guiMouse;
        internal static string Typed => typedNow;
        /// <summary>This frame's turn of the mouse wheel, in pixels (down is positive).</summary>
        internal static float Wheel => wheelNow;
        internal static IEnumerable<Touch> GuiTouches => touchList;

        internal static void Reset() { held.Clear(); now.Clear(); before.Clear(); typed = typedNow = ""; wheel = wheelNow = 0; touchList.Clear(); guiMouse = Vector2.zero; }
        internal static void BeginFrame()
        {
            before = now; now = new HashSet<string>(held);
            typedNow = typed; typed = "";
            wheelNow = wheel; wheel = 0;
        }

        public static void Press(string name) => held.Add(name);
        public static void Release(string name) => held.Remove(name);
        public static void Type(string text) => typed += text;
        public static void Scroll(float dy) => wheel += dy;
        public static void MoveMouse(float x, float y) => guiMouse = new Vector2(x, y);
        /// <summary>The host's touches for the next frame (position in GUI coordinates, as on the screen record).</summary>
        public static void SetTouches(IEnumerable<Touch> touches) { touchList.Clear(); touchList.AddRange(touches); }

        internal static bool Held(string n) => now.Contains(n);
        internal static bool Down(string n) => now.Contains(n) && !before.Contains(n);
        internal static bool Up(string n) => !now.Contains(n) && before.Contains(n);

        public static bool GetButton(string n) => Held(n);
        public static bool GetButtonDown(string n) => Down(n);
        public static bool GetButtonUp(string n) => Up(n);
        public static bool GetKey(KeyCode k) => Held(k.ToString());
        public static bool GetKeyDown(KeyCode k) => Down(k.ToString());
        public static bool GetMouseButton(int b) => Held("mouse" + b);
        public static bool GetMouseButtonDown(int b) => Down("mouse" + b);
        public static bool anyKey => now.Count > 0;
        public static bool anyKeyDown => now.Any(n => !before.Contains(n));
        public static string inputString => typedNow;
        public static Vector3 mousePosition => new Vector3(guiMouse.x, UnityEngine.Screen.height - guiMouse.y, 0);

        public static float GetAxisRaw(string axis)
        {
            bool Any(params KeyCode[] k) => k.Any(GetKey);
            switch (axis)
            {
                case "Horizontal": return (Any(KeyCode.RightArrow) ? 1 : 0) - (Any(KeyCode.LeftArrow) ? 1 : 0);
                case "Vertical": case "MovementY": return (Any(KeyCode.UpArrow) ? 1 : 0) - (Any(KeyCode.DownArrow) ? 1 : 0);
                default: return 0;
            }
        }
        /// <summary>
        /// Same as the raw value here, without the smoothing Unity applies to GetAxis.
        /// </summary>
        public static float GetAxis(string axis) => GetAxisRaw(axis);

        public static int touchCount => touchList.Count;
        public static Touch[] touches => touchList.Select(ToScreen).ToArray();
        public static Touch GetTouch(int i) => ToScreen(touchList[i]);
        static Touch ToScreen(Touch t) => new Touch { position = new Vector2(t.position.x, UnityEngine.Screen.height - t.position.y), deltaPosition = new Vector2(t.deltaPosition.x, -t.deltaPosition.y), phase = t.phase };
    }

    public class TextAsset : Object
    {
        public string text = "";
    }

    public static class Resources
    {
        /// <summary>No assets ship: a load by name finds nothing; a typed load gives a blank placeholder.</summary>
        public static Object Load(string path) => null;
        public static Object Load(string path, Type type) => (Object)Activator.CreateInstance(type);
        public static Object GetBuiltinResource(Type type, string path) => (Object)Activator.CreateInstance(type);
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true };
    }

    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string name, string value) => fields.Add(new KeyValuePair<string, string>(name, value));
    }

    /// <summary>Over HttpClient, which honours the http_proxy variable (the host points it at the score-server stand-in).</summary>
    public sealed class WWW
    {
        /// <summary>The proxy every request goes through (the score-server stand-in); without one the machine is offline.</summary>
        public static string Proxy = Environment.GetEnvironmentVariable("http_proxy");
        static readonly Dictionary<string, HttpClient> clients = new Dictionary<string, HttpClient>();
        readonly Task<(string text, string error)> request;
        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form) { this.url = url; request = Send(url, form); }
        public readonly string url;

        static async Task<(string, string)> Send(string url, WWWForm form)
        {
            // With no proxy set, the request fails at once with an offline error and nothing is
            // sent, unlike Unity's WWW, which makes the request itself.
            if (string.IsNullOrEmpty(Proxy)) return ("", "offline: no server reachable");
            HttpClient client;
            lock (clients)
                if (!clients.TryGetValue(Proxy, out client))
                    clients[Proxy] = client = new HttpClient(new HttpClientHandler { Proxy = new System.Net.WebProxy(Proxy), UseProxy = true }) { Timeout = TimeSpan.FromSeconds(10) };
            try
            {
                var reply = form == null ? await client.GetAsync(url)
                                         : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                string body = await reply.Content.ReadAsStringAsync();
                return reply.IsSuccessStatusCode ? (body, null) : (body, (int)reply.StatusCode + " " + reply.ReasonPhrase);
            }
            catch (Exception e) { return ("", e.GetBaseException().Message); }
        }

        public bool isDone => request.IsCompleted;
        /// <summary>A coroutine that yields the request resumes the next frame with its answer.</summary>
        internal bool Wait() { request.Wait(); return true; }
        public string text => request.Result.text;
        public string error => request.Result.error;
        public static string EscapeURL(string s) => Uri.EscapeDataString(s ?? "");
    }
}

namespace UnityEngine
{
    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }
}

namespace UnityEngine
{
    public static class Handheld
    {
        /// <summary>
        /// Prints a marker instead of vibrating the device as Unity does.
        /// </summary>
        public static void Vibrate() => Engine.Output("[vibrate]");
    }
}
