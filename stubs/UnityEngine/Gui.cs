// Stand-in for the Unity engine's immediate-mode GUI: GUI, GUILayout (a plain vertical/horizontal
// layout from the styles' fixed sizes and margins, sized from the pass before), GUISkin, GUIStyle,
// Event. Every Repaint records what was drawn (kind, rectangle, style, text), after the texts drawn
// outside IMGUI (GUIText, TextMesh, UI Text); that record is the screen.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum EventType { MouseDown = 0, MouseUp = 1, KeyDown = 4, ScrollWheel = 6, Repaint = 7, repaint = 7, Layout = 8, Used = 12 }
    /// <summary>
    /// Only four anchors, numbered 0 to 3. Unity's TextAnchor has nine, with MiddleLeft at 3 and
    /// MiddleCenter at 4.
    /// </summary>
    public enum TextAnchor { UpperLeft, MiddleLeft, MiddleCenter, MiddleRight }

    public sealed class Event
    {
        /// <summary>
        /// Outside OnGUI this stays a Layout event rather than null as in Unity, since RunFrame
        /// puts a fresh Layout event back after each frame.
        /// </summary>
        public static Event current { get; internal set; } = new Event { type = EventType.Layout };
        public EventType type;
        internal Vector2 screenMouse;
        public char character;
        public KeyCode keyCode;
        internal Vector2 delta;
        public Vector2 mousePosition => screenMouse - GUI.Offset;
        public void Use() => type = EventType.Used;
    }

    public class Font : Object { }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor = Color.white;
    }

    public class GUIStyle
    {
        public string name = "";
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
        public RectOffset margin = new RectOffset { left = 4, right = 4, top = 4, bottom = 4 }, padding = new RectOffset { left = 4, right = 4, top = 2, bottom = 2 };
        public float fixedWidth, fixedHeight;
        public int fontSize;
        public Font font;
        public TextAnchor alignment;
        public GUIStyle() { }
        public GUIStyle(string name) { this.name = name; }
        public static implicit operator GUIStyle(string name) => GUI.skin.GetStyle(name);
    }

    /// <summary>A style asked for by name is made on first use.</summary>
    public class GUISkin : Object
    {
        readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();
        public GUIStyle GetStyle(string name)
        {
            // An unknown name makes a new style with the default margins and padding, where
            // Unity's GetStyle reports the style as missing.
            if (!styles.TryGetValue(name, out var s)) styles[name] = s = new GUIStyle(name);
            return s;
        }
        public GUIStyle button => GetStyle("button");
        public GUIStyle label => GetStyle("label");
        public GUIStyle box => GetStyle("box");
        public GUIStyle textField => GetStyle("textfield");
        public GUIStyle scrollView => GetStyle("scrollview");
        public GUIStyle verticalScrollbar => GetStyle("verticalscrollbar");
    }

    public class GUIContent
    {
        public string text;
        public Texture image;
        public GUIContent(string text) { this.text = text; }
        public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
    }

    public static class GUI
    {
        public sealed class Drawn
        {
            public string Kind, Style, Text, Owner;
            public Rect Rect;
            public int Depth;
            public Color Color;
            public override string ToString() => $"{Kind,-9} {Rect,-22} {Style,-20} {Text.Replace("\n", "\\n")}";
        }

        internal static List<Drawn> lastFrame = new List<Drawn>(), drawing = new List<Drawn>();
        static readonly GUISkin defaultSkin = new GUISkin();
        static GUISkin currentSkin;
        static readonly Stack<Vector2> offsets = new Stack<Vector2>();
        /// <summary>The scroll views' rectangles on the screen: what lies outside is neither drawn nor clicked.</summary>
        static readonly Stack<Rect> clips = new Stack<Rect>();
        static string nextName, focused, ownerName;
        internal static string Owner => ownerName;
        static int fieldIndex;
        static Vector2 downAt;
        public static Color color = Color.white;
        public static int depth;
        public static GUISkin skin { get => currentSkin ?? defaultSkin; set => currentSkin = value; }
        internal static Vector2 Offset => offsets.Count == 0 ? Vector2.zero : offsets.Peek();

        internal static void Reset() { lastFrame = new List<Drawn>(); drawing = new List<Drawn>(); focused = null; }

        /// <summary>The frame's OnGUI passes: Layout, then the input events, then Repaint.</summary>
        internal static void RunFrame(List<MonoBehaviour> scripts)
        {
            var events = new List<Event> { new Event { type = EventType.Layout } };
            // Only the left mouse button gives MouseDown and MouseUp events here, whereas Unity
            // sends them for every button. Keys arrive only as typed characters, with Backspace
            // and Return the only key codes set.
            if (Input.Down("mouse0")) { downAt = Input.guiMouse; events.Add(new Event { type = EventType.MouseDown }); }
            if (Input.Up("mouse0")) events.Add(new Event { type = EventType.MouseUp });
            if (Input.Wheel != 0) events.Add(new Event { type = EventType.ScrollWheel, delta = new Vector2(0, Input.Wheel) });
            foreach (char ch in Input.Typed) events.Add(new Event { type = EventType.KeyDown, character = ch, keyCode = ch == '\b' ? KeyCode.Backspace : ch == '\n' ? KeyCode.Return : KeyCode.None });
            events.Add(new Event { type = EventType.Repaint });
            drawing = new List<Drawn>();
            foreach (var e in events)
            {
                e.screenMouse = Input.guiMouse;
                Event.current = e;
                foreach (var s in scripts)
                {
                    if (s.destroyed || !s.enabled || !s.gameObject.activeInHierarchy) continue;
                    currentSkin = null; color = Color.white; depth = 0;
                    offsets.Clear(); clips.Clear(); GUILayout.Clear();
                    ownerName = s.GetType().Name; fieldIndex = 0;
                    Engine.Send(s, "OnGUI");
                }
            }
            Event.current = new Event { type = EventType.Layout };
            lastFrame = Texts().Concat(drawing.OrderByDescending(d => d.Depth)).ToList();
        }

        /// <summary>The texts drawn outside IMGUI, beneath it: each enabled GUIText (at its place on the screen), active TextMesh and enabled UI Text.</summary>
        static IEnumerable<Drawn> Texts()
        {
            foreach (var c in Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList())
            {
                var at = new Rect();
                string text;
                if (c is GUIText t && t.enabled) { text = t.text; at = new Rect(t.transform.position.x * Screen.width, (1 - t.transform.position.y) * Screen.height, 0, 0); }
                else if (c is TextMesh m && (m.renderer == null || m.renderer.enabled)) text = m.text;
                else if (c is UI.Text u && u.enabled) text = u.text;
                else continue;
                if (!string.IsNullOrEmpty(text)) yield return new Drawn { Kind = c.GetType().Name.ToLowerInvariant(), Rect = at, Style = c.name, Text = text, Owner = c.name, Color = Color.white };
            }
        }

        internal static Rect ToScreen(Rect r) { var o = Offset; return new Rect(r.x + o.x, r.y + o.y, r.width, r.height); }
        internal static void PushOffset(Vector2 v) => offsets.Push(Offset + v);
        internal static void PopOffset() { if (offsets.Count > 0) offsets.Pop(); }
        /// <summary>The part of a screen rectangle inside the scroll view being drawn.</summary>
        static Rect Clip(Rect r)
        {
            if (clips.Count == 0) return r;
            var c = clips.Peek();
            float x = Math.Max(c.x, r.x), y = Math.Max(c.y, r.y);
            return new Rect(x, y, Math.Max(0, Math.Min(c.xMax, r.xMax) - x), Math.Max(0, Math.Min(c.yMax, r.yMax) - y));
        }
        internal static void PushClip(Rect screen) => clips.Push(Clip(screen));
        internal static void PopClip() { if (clips.Count > 0) clips.Pop(); }
        static bool Visible(Vector2 p) => clips.Count == 0 || clips.Peek().Contains(p);

        internal static void Record(string kind, Rect r, GUIStyle style, string text)
        {
            if (Event.current.type != EventType.Repaint || color.a <= 0) return;
            var screen = Clip(ToScreen(r));
            if (clips.Count > 0 && (screen.width <= 0 || screen.height <= 0)) return;
            drawing.Add(new Drawn { Kind = kind, Rect = screen, Style = style?.name ?? "", Text = text ?? "", Owner = ownerName, Depth = depth, Color = color });
        }

        /// <summary>True on the mouse's release over the control it was pressed on.</summary>
        internal static bool Clicked(Rect r)
        {
            var e = Event.current;
            if (e.type != EventType.MouseUp) return false;
            var screen = ToScreen(r);
            if (!screen.Contains(e.screenMouse) || !screen.Contains(downAt) || !Visible(e.screenMouse)) return false;
            e.Use();
            return true;
        }

        internal static string Name(Texture t) => t == null ? "(none)" : "[" + (t.name == "" ? t.GetType().Name : t.name) + "]";

        public static void Label(Rect r, string text) => Label(r, text, skin.label);
        public static void Label(Rect r, string text, GUIStyle style) => Record("label", r, style, text);
        public static void Label(Rect r, Texture image, GUIStyle style) => Record("label", r, style, Name(image));
        public static void Box(Rect r, Texture image, GUIStyle style) => Record("box", r, style, Name(image));
        public static void DrawTexture(Rect r, Texture image) => Record("texture", r, null, Name(image));
        public static bool Button(Rect r, string text) => Button(r, text, skin.button);
        public static bool Button(Rect r, string text, GUIStyle style) { Record("button", r, style, text); return Clicked(r); }
        public static bool Button(Rect r, Texture image, GUIStyle style) { Record("button", r, style, Name(image)); return Clicked(r); }

        public static void SetNextControlName(string name) => nextName = name;
        public static void FocusControl(string name) => focused = name;

        /// <summary>A text field: a click focuses it; typed text goes to the focused one.</summary>
        internal static string Field(Rect r, string text, GUIStyle style, int maxLength, char? mask)
        {
            string id = nextName ?? ownerName + "#" + fieldIndex;
            nextName = null; fieldIndex++;
            var e = Event.current;
            if (e.type == EventType.MouseDown && ToScreen(r).Contains(e.screenMouse) && Visible(e.screenMouse)) focused = id;
            if (e.type == EventType.KeyDown && focused == id)
            {
                text = text ?? "";
                if (e.keyCode == KeyCode.Backspace) { if (text.Length > 0) text = text.Substring(0, text.Length - 1); }
                else if (e.character >= ' ' && (maxLength <= 0 || text.Length < maxLength)) text += e.character;
                e.Use();
            }
            Record(focused == id ? "field*" : "field", r, style, mask.HasValue ? new string(mask.Value, (text ?? "").Length) : text);
            return text;
        }
        public static string TextField(Rect r, string text, int maxLength) => Field(r, text, skin.textField, maxLength, null);
    }

    public sealed class GUILayoutOption
    {
        internal readonly string kind; internal readonly float value;
        internal GUILayoutOption(string kind, float value) { this.kind = kind; this.value = value; }
    }

    public static class GUILayoutUtility
    {
        public static Rect GetLastRect() => GUILayout.lastRect;
    }

    /// <summary>
    /// Each group stacks its elements down (vertical) or across (horizontal). As in the engine, what
    /// stretches takes the room its row leaves: each group's natural size (its elements' own sizes),
    /// measured in the pass before, shares a row's spare width among the elements that stretch, and
    /// gives a scroll view with no height the height its neighbours leave to it.
    /// </summary>
    public static class GUILayout
    {
        sealed class Group
        {
            public Rect rect, view; public bool horizontal, area, sized; public float used, thickness; public float? fixedWidth, fixedHeight;
            public Vector2 scroll; public string key;
            /// <summary>The elements' own sizes with margins: across, summed; down, the largest (and the reverse for heights).</summary>
            public float naturalW, naturalH; public int stretchers;
            /// <summary>What each stretching element of this row adds to its own width.</summary>
            public float share;
            public float Free => horizontal ? rect.width - used : rect.height - used;
        }
        static readonly Stack<Group> groups = new Stack<Group>();
        /// <summary>Each group's natural size and stretching elements from the pass before, by owner and order.</summary>
        static readonly Dictionary<string, (float w, float h, int stretchers)> measured = new Dictionary<string, (float, float, int)>();
        /// <summary>Each scroll view's content size, measured the frame before: positions are kept within it.</summary>
        static readonly Dictionary<string, Vector2> contentSizes = new Dictionary<string, Vector2>();
        /// <summary>Where the wheel or a drag moved a scroll view; its next Begin returns it.</summary>
        static readonly Dictionary<string, Vector2> scrollTo = new Dictionary<string, Vector2>();
        static int groupIndex;
        internal static Rect lastRect;

        internal static void Clear() { groups.Clear(); lastRect = default; groupIndex = 0; }

        static Group Top
        {
            get
            {
                if (groups.Count == 0) groups.Push(new Group { rect = new Rect(0, 0, Screen.width, Screen.height), area = true });
                return groups.Peek();
            }
        }

        static float Opt(GUILayoutOption[] o, string kind) => o?.LastOrDefault(x => x.kind == kind)?.value ?? -1;

        /// <summary>Counts an element's natural size (margins included) in its group.</summary>
        static void Count(Group g, float w, float h, bool stretch)
        {
            if (g.horizontal) { g.naturalW += w; g.naturalH = Math.Max(g.naturalH, h); if (stretch) g.stretchers++; }
            else { g.naturalW = Math.Max(g.naturalW, w); g.naturalH += h; }
        }

        static Rect Place(float w, float h, RectOffset margin, GUILayoutOption[] o, bool expand)
        {
            var g = Top;
            float width = Opt(o, "w"), height = Opt(o, "h"), maxW = Opt(o, "maxw"), maxH = Opt(o, "maxh");
            bool stretch = width < 0 && (Opt(o, "expand") is float ex && ex >= 0 ? ex > 0 : expand);
            float natural = width >= 0 ? width : w;
            if (width < 0) width = !stretch ? w : g.horizontal ? w + g.share : Math.Max(0, g.rect.width - margin.left - margin.right);
            if (height < 0) height = h;
            if (maxW >= 0) { width = Math.Min(width, maxW); natural = Math.Min(natural, maxW); }
            if (maxH >= 0) height = Math.Min(height, maxH);
            Count(g, natural + margin.left + margin.right, height + margin.top + margin.bottom, stretch);
            Rect r;
            if (g.horizontal)
            {
                r = new Rect(g.rect.x + g.used + margin.left, g.rect.y + margin.top, width, height);
                g.used += width + margin.left + margin.right;
                g.thickness = Math.Max(g.thickness, height + margin.top + margin.bottom);
            }
            else
            {
                r = new Rect(g.rect.x + margin.left, g.rect.y + g.used + margin.top, width, height);
                g.used += height + margin.top + margin.bottom;
                g.thickness = Math.Max(g.thickness, width + margin.left + margin.right);
            }
            return lastRect = r;
        }

        static Rect PlaceContent(string text, GUIStyle style, GUILayoutOption[] o, bool expand = true)
        {
            style = style ?? GUI.skin.label;
            int size = style.fontSize > 0 ? style.fontSize : 14;
            var lines = (text ?? "").Split('\n');
            // Text is measured by character count, ignoring the font, so sizes only approximate
            // Unity's glyph-based ones. For example, "Play" at the default size 14 with the
            // default padding is 4 × 14 × 0.6 + 8 = 41.6 wide and 1 × 14 × 1.3 + 4 = 22.2 high.
            float w = style.fixedWidth > 0 ? style.fixedWidth : lines.Max(l => l.Length) * size * 0.6f + style.padding.left + style.padding.right;
            float h = style.fixedHeight > 0 ? style.fixedHeight : lines.Length * size * 1.3f + style.padding.top + style.padding.bottom;
            return Place(w, h, style.margin, o, expand && style.fixedWidth <= 0);
        }

        static Group Open(Rect rect, bool horizontal)
        {
            var g = new Group { rect = rect, horizontal = horizontal, key = GUI.Owner + "#" + groupIndex++ };
            // Stretching widths come from the natural size measured in the group's previous pass,
            // so in a group's first pass nothing stretches. Unity measures and places within the
            // same frame's Layout and later events.
            if (horizontal && measured.TryGetValue(g.key, out var m) && m.stretchers > 0) g.share = Math.Max(0, rect.width - m.w) / m.stretchers;
            groups.Push(g);
            return g;
        }

        static void Begin(bool horizontal, GUILayoutOption[] o, Vector2? scroll = null)
        {
            var parent = Top;
            string key = GUI.Owner + "#" + groupIndex;
            bool known = measured.TryGetValue(key, out var mine);
            float w = Opt(o, "w"), h = Opt(o, "h");
            float height = h >= 0 ? h : parent.horizontal ? parent.rect.height : parent.Free;
            // A scroll view with no height is as tall as its content, within what its neighbours leave.
            if (scroll.HasValue && h < 0 && !parent.horizontal && known && measured.TryGetValue(parent.key ?? "", out var around))
                height = Math.Max(0, Math.Min(mine.h, parent.rect.height - (around.h - mine.h)));
            var avail = new Rect(parent.horizontal ? parent.rect.x + parent.used : parent.rect.x,
                                 parent.horizontal ? parent.rect.y : parent.rect.y + parent.used,
                                 w >= 0 ? w : !parent.horizontal ? parent.rect.width : known ? mine.w + parent.share : parent.Free,
                                 height);
            if (Opt(o, "maxw") is float mw && mw >= 0) avail.width = Math.Min(avail.width, mw);
            var g = Open(avail, horizontal);
            g.sized = w >= 0 || known;
            g.fixedWidth = w >= 0 ? w : (float?)null;
            g.fixedHeight = h >= 0 ? h : (float?)null;
            if (scroll.HasValue)
            {
                var pos = scrollTo.TryGetValue(g.key, out var moved) && scrollTo.Remove(g.key) ? moved : scroll.Value;
                if (contentSizes.TryGetValue(g.key, out var content))
                    pos = new Vector2(Mathf.Clamp(pos.x, 0, Math.Max(0, content.x - avail.width)), Mathf.Clamp(pos.y, 0, Math.Max(0, content.y - avail.height)));
                g.scroll = pos;
                g.view = avail;
                GUI.PushClip(GUI.ToScreen(avail));
                GUI.PushOffset(new Vector2(avail.x - pos.x, avail.y - pos.y));
                g.rect = new Rect(0, 0, avail.width, float.MaxValue / 4);
                g.area = true;
            }
        }

        static void End(bool scroll = false)
        {
            if (groups.Count == 0) return;
            var g = groups.Pop();
            measured[g.key] = (g.naturalW, g.naturalH, g.stretchers);
            if (scroll)
            {
                GUI.PopOffset(); GUI.PopClip();
                var e = Event.current;
                var view = GUI.ToScreen(g.view);
                if (e.type == EventType.Repaint) contentSizes[g.key] = new Vector2(g.thickness, g.used);
                // The wheel over the view, or a touch moving in it, moves what it shows.
                if (e.type == EventType.ScrollWheel && view.Contains(e.screenMouse)) { scrollTo[g.key] = g.scroll + e.delta; e.Use(); }
                if (e.type == EventType.Layout)
                    foreach (var t in Input.GuiTouches)
                        if (t.phase == TouchPhase.Moved && view.Contains(t.position)) scrollTo[g.key] = g.scroll - t.deltaPosition;
            }
            var parent = Top;
            float w = scroll ? g.view.width : g.horizontal ? g.used : parent.horizontal ? (g.sized ? g.rect.width : g.thickness) : Math.Max(g.thickness, g.rect.width);
            float h = scroll ? g.view.height : g.fixedHeight ?? (g.horizontal ? g.thickness : g.used);
            Count(parent, g.fixedWidth ?? g.naturalW, g.fixedHeight ?? g.naturalH, g.fixedWidth == null);
            if (parent.horizontal) { parent.used += w; parent.thickness = Math.Max(parent.thickness, h); }
            else { parent.used += h; parent.thickness = Math.Max(parent.thickness, w); }
            lastRect = new Rect(scroll ? g.view.x : g.rect.x, scroll ? g.view.y : g.rect.y, w, h);
        }

        public static void BeginArea(Rect r)
        {
            GUI.PushOffset(new Vector2(r.x, r.y));
            Open(new Rect(0, 0, r.width, r.height), false).area = true;
        }
        public static void EndArea()
        {
            while (groups.Count > 0 && !groups.Peek().area) groups.Pop();
            if (groups.Count > 0) { var g = groups.Pop(); measured[g.key] = (g.naturalW, g.naturalH, g.stretchers); }
            GUI.PopOffset();
        }
        public static void BeginHorizontal(params GUILayoutOption[] o) => Begin(true, o);
        public static void EndHorizontal() => End();
        public static void BeginVertical(params GUILayoutOption[] o) => Begin(false, o);
        public static void EndVertical() => End();
        public static Vector2 BeginScrollView(Vector2 pos, params GUILayoutOption[] o) { Begin(false, o, pos); return groups.Peek().scroll; }
        /// <summary>
        /// The two flags for always showing scroll bars are ignored, and no scroll bars are
        /// recorded at all, unlike Unity, which draws them.
        /// </summary>
        public static Vector2 BeginScrollView(Vector2 pos, bool alwaysH, bool alwaysV, params GUILayoutOption[] o) => BeginScrollView(pos, o);
        public static void EndScrollView() => End(true);

        public static void Space(float px) { var g = Top; g.used += px; Count(g, g.horizontal ? px : 0, g.horizontal ? 0 : px, false); }
        /// <summary>Across, a stretching gap of no size of its own; down, nothing.</summary>
        public static void FlexibleSpace() { var g = Top; if (g.horizontal) { g.used += g.share; g.stretchers++; } }

        public static GUILayoutOption Width(float v) => new GUILayoutOption("w", v);
        public static GUILayoutOption Height(float v) => new GUILayoutOption("h", v);
        public static GUILayoutOption MaxWidth(float v) => new GUILayoutOption("maxw", v);
        public static GUILayoutOption MaxHeight(float v) => new GUILayoutOption("maxh", v);
        public static GUILayoutOption ExpandWidth(bool v) => new GUILayoutOption("expand", v ? 1 : 0);

        public static void Label(string text, params GUILayoutOption[] o) => Label(text, GUI.skin.label, o);
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] o) => GUI.Record("label", PlaceContent(text, style, o), style, text);
        public static void Label(GUIContent c, GUIStyle style, params GUILayoutOption[] o) =>
            GUI.Record("label", PlaceContent(c.text, style, o), style, c.image == null ? c.text : GUI.Name(c.image) + " " + c.text);
        public static void Label(Texture image, GUIStyle style, params GUILayoutOption[] o) => GUI.Label(PlaceContent("", style, o, false), image, style);
        public static void Box(string text, GUIStyle style, params GUILayoutOption[] o) => GUI.Record("box", PlaceContent(text, style, o), style, text);
        public static bool Button(string text, params GUILayoutOption[] o) => Button(text, GUI.skin.button, o);
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] o) => GUI.Button(PlaceContent(text, style, o), text, style);
        /// <summary>
        /// The content's image is dropped and only its text is shown, unlike Unity, which draws
        /// both.
        /// </summary>
        public static bool Button(GUIContent c, GUIStyle style, params GUILayoutOption[] o) => Button(c.text, style, o);
        public static string TextField(string text, params GUILayoutOption[] o) => GUI.Field(PlaceContent(text, GUI.skin.textField, o), text, GUI.skin.textField, 0, null);
        public static string PasswordField(string text, char mask, params GUILayoutOption[] o) => GUI.Field(PlaceContent(text, GUI.skin.textField, o), text, GUI.skin.textField, 0, mask);

        public static int Toolbar(int selected, string[] texts, GUIStyle style, params GUILayoutOption[] o)
        {
            var row = PlaceContent(string.Join("  ", texts), style, o);
            float w = row.width / Math.Max(1, texts.Length);
            for (int i = 0; i < texts.Length; i++)
            {
                var r = new Rect(row.x + i * w, row.y, w, row.height);
                GUI.Record(i == selected ? "button*" : "button", r, style, texts[i]);
                if (GUI.Clicked(r)) selected = i;
            }
            return selected;
        }
    }
}
