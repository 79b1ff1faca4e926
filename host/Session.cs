// The host's session: starts a scene and carries out the typed commands (frames, wait, press,
// release, tap, click, touch, drag, scroll, type, screen, prefs, objects, quit).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Holds only the output writer. Everything else it touches is static on Engine, Scenes, Input
    /// and PlayerPrefs.
    /// </summary>
    public sealed class Session
    {
        readonly TextWriter output;
        public Session(TextWriter output) { this.output = output; }
        public bool Ended => Engine.QuitRequested;

        /// <summary>
        /// Every hook, the platform and the prefs file are set before LoadScene, so the scene loads
        /// with this session's output and settings.
        /// </summary>
        public void Start(string scene, string prefsFile, bool mobile)
        {
            Engine.Reset();
            Engine.Output = output.WriteLine;
            Engine.BuildList = Scenes.BuildList;
            Engine.SceneBuilder = Scenes.Build;
            Engine.Platform = mobile ? RuntimePlatform.Android : RuntimePlatform.WindowsPlayer;
            Scenes.Mobile = mobile;
            PlayerPrefs.Path = prefsFile;
            // Translations are read for every scene except SPLASH and MENU_MOBILE.
            if (scene != "SPLASH" && scene != "MENU_MOBILE") Scenes.ReadTranslations();
            Engine.LoadScene(scene);
        }

        /// <summary>
        /// Calls Quit only when no quit has been requested yet, so a second quit does nothing.
        /// </summary>
        public void Stop() { if (!Engine.QuitRequested) Engine.Quit(); }

        public void Frames(int n)
        {
            // Stops early as soon as a quit is requested. An n of zero or less runs no frames.
            for (int i = 0; i < n && !Engine.QuitRequested; i++) Engine.Frame();
        }

        public void Run(string line)
        {
            // A count of 2 keeps the rest of the line whole, so "click New Game" gives the
            // argument "New Game".
            var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return;
            string arg = words.Length > 1 ? words[1] : "";
            switch (words[0])
            {
                case "frames": Frames(int.Parse(arg)); break;
                // Seconds are turned into frames: with a FrameStep of 0.02, "wait 1" runs 50
                // frames. Bad numbers throw out of Run.
                case "wait": Frames((int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / Engine.FrameStep)); break;
                case "press": Input.Press(arg); break;
                case "release": Input.Release(arg); break;
                // The press and the release fall in separate frames, so the game sees the key go
                // down and then up.
                case "tap": Input.Press(arg); Frames(1); Input.Release(arg); Frames(1); break;
                case "click": Click(arg); break;
                case "touch": Touch(arg, false); break;
                case "drag": Touch(arg, true); break;
                case "scroll": Scroll(arg); break;
                // A typed backslash-n and backslash-b become a newline and a backspace.
                case "type": Input.Type(arg.Replace("\\n", "\n").Replace("\\b", "\b")); Frames(1); break;
                case "screen": foreach (var d in Engine.Drawn) output.WriteLine(d); break;
                // Invariant culture prints floats with a dot.
                case "prefs": foreach (var p in PlayerPrefs.All) output.WriteLine(p.Key + " = " + Convert.ToString(p.Value, CultureInfo.InvariantCulture)); break;
                case "objects": foreach (var g in Scenes.Roots()) Print(g.transform, ""); break;
                case "quit": Stop(); break;
                default: throw new ArgumentException("unknown command: " + words[0]);
            }
        }

        /// <summary>Clicks the control drawn last frame with that text (or the point X Y): press, a frame, release, a frame.</summary>
        public void Click(string what)
        {
            // Two numbers mean a point; anything else is matched as text. A label that reads as
            // two numbers is therefore taken as a point.
            var xy = what.Split(' ');
            Vector2 at;
            if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
                && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
                at = new Vector2(x, y);
            else
            {
                // Takes the last matching draw that is not a texture, comparing with both sides
                // trimmed.
                var hit = Engine.Drawn.LastOrDefault(d => d.Text.Trim() == what.Trim() && d.Kind != "texture")
                          ?? throw new ArgumentException("nothing drawn with the text: " + what);
                // Aims at the centre: a rect at x 100 with width 40 gives x 120.
                at = new Vector2(hit.Rect.x + hit.Rect.width / 2, hit.Rect.y + hit.Rect.height / 2);
            }
            Input.MoveMouse(at.x, at.y);
            Input.Press("mouse0"); Frames(1);
            Input.Release("mouse0"); Frames(1);
        }

        /// <summary>A tap at X Y, or a drag from X Y by DX DY over ten frames; a touch also moves and presses the mouse, as on a phone.</summary>
        void Touch(string arg, bool drag)
        {
            // A touch needs two numbers and a drag four; fewer throws. A touch lasts 2 frames and
            // a drag 12.
            var n = arg.Split(' ').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
            var at = new Vector2(n[0], n[1]);
            // The move is split into ten steps: a DX of 100 moves 10 per frame.
            var step = drag ? new Vector2(n[2] / 10, n[3] / 10) : Vector2.zero;
            // Set reads the current at, so each Moved touch reports the position after that
            // frame's step.
            void Set(TouchPhase phase, Vector2 delta) { Input.SetTouches(new[] { new UnityEngine.Touch { position = at, deltaPosition = delta, phase = phase } }); Input.MoveMouse(at.x, at.y); }
            Set(TouchPhase.Began, Vector2.zero); Input.Press("mouse0"); Frames(1);
            for (int i = 0; drag && i < 10; i++) { at += step; Set(TouchPhase.Moved, step); Frames(1); }
            Set(TouchPhase.Ended, Vector2.zero); Input.Release("mouse0"); Frames(1);
            // Clears the touches after the Ended frame, so later frames see no touch.
            Input.SetTouches(new UnityEngine.Touch[0]);
        }

        /// <summary>The mouse wheel turned by DY pixels over X Y; the scroll view under the point takes it.</summary>
        void Scroll(string arg)
        {
            // Needs three numbers: X, Y and DY.
            var n = arg.Split(' ').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
            Input.MoveMouse(n[0], n[1]);
            Input.Scroll(n[2]); Frames(1);
        }

        /// <summary>
        /// Prints the tree depth first, indenting two spaces per level, marking inactive objects
        /// and listing every component except the Transform.
        /// </summary>
        void Print(Transform t, string indent)
        {
            var g = t.gameObject;
            output.WriteLine(indent + g.name + (g.activeSelf ? "" : " (inactive)") + " [" +
                string.Join(", ", Scenes.Components(g).Where(c => !(c is Transform)).Select(c => c.GetType().Name)) + "]");
            for (int i = 0; i < t.childCount; i++) Print(t.GetChild(i), indent + "  ");
        }
    }
}
