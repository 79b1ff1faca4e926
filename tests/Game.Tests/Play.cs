// Drives the game the way the host does: a scene from the host's build list, typed commands,
// frames; then the screen, PlayerPrefs, the loaded scene and the objects are looked at.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public sealed class Play : IDisposable
    {
        /// <summary>Tests are offline unless they start the score-server stand-in themselves, whatever the machine's http_proxy says.</summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Offline() => WWW.Proxy = null;

        public readonly StringWriter Output = new StringWriter();
        public readonly Session Session;
        readonly string prefs = Path.GetTempFileName();

        /// <summary>Every static field of the game as its type initializer leaves it, taken before any test runs the game.</summary>
        static readonly Lazy<(FieldInfo, object)[]> FirstValues = new Lazy<(FieldInfo, object)[]>(() =>
            typeof(MenuManager).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters).SelectMany(t =>
            {
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                return t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(f => !f.IsLiteral && !f.IsInitOnly)
                    .Select(f => (f, f.GetValue(null) is Array a ? a.Clone() : f.GetValue(null)));
            }).ToArray());

        /// <summary>Starts a scene as a fresh run of the game: its static state back to its first values.</summary>
        public Play(string scene, bool mobile = false, Action<Play> before = null)
        {
            foreach (var (field, value) in FirstValues.Value)
                field.SetValue(null, value is Array a ? a.Clone() : value);
            File.WriteAllText(prefs, "");
            Session = new Session(Output);
            PlayerPrefs.Path = prefs;
            before?.Invoke(this);
            PlayerPrefs.Save();
            Session.Start(scene, prefs, mobile);
        }

        public Play Do(params string[] commands) { foreach (var c in commands) Session.Run(c); return this; }

        /// <summary>Runs frames until the condition holds (at most the given number).</summary>
        public void Until(Func<bool> done, int frames = 3000)
        {
            for (int i = 0; i < frames && !done(); i++) Do("frames 1");
            Assert.True(done());
        }
        public string Scene => Application.loadedLevelName;
        public bool Shows(string text) => Engine.Drawn.Any(d => d.Text == text);
        public GameObject Find(string name) => Engine.Roots.FirstOrDefault(g => g.name == name);
        public bool Open(string menu) => Find(menu).activeSelf;

        /// <summary>MENU_MOBILE past the title, on the main menu, the tutorial already played.</summary>
        public static Play MainMenu(Action<Play> before = null) =>
            new Play("MENU_MOBILE", before: p => { PlayerPrefs.SetInt("Tutorial", 1); before?.Invoke(p); }).Do("frames 30", "tap Action", "wait 2");

        public void Dispose()
        {
            Session.Stop();
            File.Delete(prefs);
        }
    }
}
