// Stand-in for the Unity engine's immediate-mode GUI: GUI, GUILayout (a plain one-pass
// vertical/horizontal layout from the styles' fixed sizes and margins), GUISkin, GUIStyle, Event.
// Every Repaint records what was drawn (kind, rectangle, style, text); that record is the screen.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum EventType { MouseDown = 0, MouseUp = 1, KeyDown = 4, Repaint = 7, repaint = 7, Layout = 8, Used = 12 }
    public enum TextAnchor { UpperLeft, MiddleLeft, MiddleCenter, MiddleRight }

    public sealed class Event
    {
        public static Event current { get; internal set; } = new Event { type = EventType.Layout };
        public EventType type;
        internal Vector2 screenMouse;
        public char character;
        public KeyCode keyCode;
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
            if (Input.Down("mouse0")) { downAt = Input.guiMouse; events.Add(new Event { type = EventType.MouseDown }); }
            if (Input.Up("mouse0")) events.Add(new Event { type = EventType.MouseUp });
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
                    offsets.Clear(); GUILayout.Clear();
                    ownerName = s.GetType().Name; fieldIndex = 0;
                    Engine.Send(s, "OnGUI");
                }
            }
            Event.current = new Event { type = EventType.Layout };
            lastFrame = drawing.OrderByDescending(d => d.Depth).ToList();
        }

        internal static Rect ToScreen(Rect r) { var o = Offset; return new Rect(r.x + o.x, r.y + o.y, r.width, r.height); }
        internal static void PushOffset(Vector2 v) => offsets.Push(Offset + v);
        internal static void PopOffset() { if (offsets.Count > 0) offsets.Pop(); }

        internal static void Record(string kind, Rect r, GUIStyle style, string text)
        {
            if (Event.current.type != EventType.Repaint || color.a <= 0) return;
            drawing.Add(new Drawn { Kind = kind, Rect = ToScreen(r), Style = style?.name ?? "", Text = text ?? "", Owner = ownerName, Depth = depth, Color = color });
        }

        /// <summary>True on the mouse's release over the control it was pressed on.</summary>
        internal static bool Clicked(Rect r)
        {
            var e = Event.current;
            if (e.type != EventType.MouseUp) return false;
            var screen = ToScreen(r);
            if (!screen.Contains(e.screenMouse) || !screen.Contains(downAt)) return false;
            e.Use();
            return true;
        }

        static string Name(Texture t) => t == null ? "(none)" : "[" + (t.name == "" ? t.GetType().Name : t.name) + "]";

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
            if (e.type == EventType.MouseDown && ToScreen(r).Contains(e.screenMouse)) focused = id;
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

    /// <summary>One pass: each group stacks its elements down (vertical) or across (horizontal); FlexibleSpace takes no room.</summary>
    public static class GUILayout
    {
        sealed class Group
        {
            public Rect rect; public bool horizontal, area; public float used, thickness; public float? fixedHeight;
            public Vector2 scroll; public string key;
            public float Free => horizontal ? rect.width - used : rect.height - used;
        }
        static readonly Stack<Group> groups = new Stack<Group>();
        /// <summary>Each scroll view's content size, measured the frame before, by owner and order: positions are kept within it.</summary>
        static readonly Dictionary<string, Vector2> contentSizes = new Dictionary<string, Vector2>();
        static int scrollIndex;
        internal static Rect lastRect;

        internal static void Clear() { groups.Clear(); lastRect = default; scrollIndex = 0; }

        static Group Top
        {
            get
            {
                if (groups.Count == 0) groups.Push(new Group { rect = new Rect(0, 0, Screen.width, Screen.height), area = true });
                return groups.Peek();
            }
        }

        static float Opt(GUILayoutOption[] o, string kind) => o?.LastOrDefault(x => x.kind == kind)?.value ?? -1;

        static Rect Place(float w, float h, RectOffset margin, GUILayoutOption[] o, bool expand)
        {
            var g = Top;
            float width = Opt(o, "w"), height = Opt(o, "h"), maxW = Opt(o, "maxw"), maxH = Opt(o, "maxh");
            bool grow = Opt(o, "expand") is float ex && ex >= 0 ? ex > 0 : expand && !g.horizontal;
            if (width < 0) width = grow ? Math.Max(0, (g.horizontal ? g.Free : g.rect.width) - margin.left - margin.right) : w;
            if (height < 0) height = h;
            if (maxW >= 0) width = Math.Min(width, maxW);
            if (maxH >= 0) height = Math.Min(height, maxH);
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
            float w = style.fixedWidth > 0 ? style.fixedWidth : lines.Max(l => l.Length) * size * 0.6f + style.padding.left + style.padding.right;
            float h = style.fixedHeight > 0 ? style.fixedHeight : lines.Length * size * 1.3f + style.padding.top + style.padding.bottom;
            return Place(w, h, style.margin, o, expand && style.fixedWidth <= 0);
        }

        static void Begin(bool horizontal, GUILayoutOption[] o, Vector2? scroll = null)
        {
            var parent = Top;
            float w = Opt(o, "w"), h = Opt(o, "h");
            var avail = new Rect(parent.horizontal ? parent.rect.x + parent.used : parent.rect.x,
                                 parent.horizontal ? parent.rect.y : parent.rect.y + parent.used,
                                 w >= 0 ? w : parent.horizontal ? parent.Free : parent.rect.width,
                                 h >= 0 ? h : parent.horizontal ? parent.rect.height : parent.Free);
            if (Opt(o, "maxw") is float mw && mw >= 0) avail.width = Math.Min(avail.width, mw);
            var g = new Group { rect = avail, horizontal = horizontal, fixedHeight = h >= 0 ? h : (float?)null };
            if (scroll.HasValue)
            {
                g.key = GUI.Owner + "#" + scrollIndex++;
                if (contentSizes.TryGetValue(g.key, out var content))
                    scroll = new Vector2(Mathf.Clamp(scroll.Value.x, 0, Math.Max(0, content.x - avail.width)), Mathf.Clamp(scroll.Value.y, 0, Math.Max(0, content.y - avail.height)));
                g.scroll = scroll.Value;
                GUI.PushOffset(new Vector2(avail.x - scroll.Value.x, avail.y - scroll.Value.y));
                g.rect = new Rect(0, 0, avail.width, float.MaxValue / 4);
                g.area = true;
            }
            groups.Push(g);
        }

        static void End(bool scroll = false)
        {
            if (groups.Count == 0) return;
            var g = groups.Pop();
            if (scroll) { GUI.PopOffset(); if (Event.current.type == EventType.Repaint) contentSizes[g.key] = new Vector2(g.thickness, g.used); }
            var parent = Top;
            // A vertical group beside others takes the width of what it holds.
            float w = g.horizontal ? g.used : parent.horizontal ? g.thickness : Math.Max(g.thickness, g.rect.width);
            float h = g.fixedHeight ?? (g.horizontal ? g.thickness : g.used);
            var r = scroll ? new Rect(g.rect.x, g.rect.y, w, h) : new Rect(g.rect.x, g.rect.y, w, h);
            if (parent.horizontal) { parent.used += w; parent.thickness = Math.Max(parent.thickness, h); }
            else { parent.used += h; parent.thickness = Math.Max(parent.thickness, w); }
            lastRect = r;
        }

        public static void BeginArea(Rect r)
        {
            GUI.PushOffset(new Vector2(r.x, r.y));
            groups.Push(new Group { rect = new Rect(0, 0, r.width, r.height), area = true });
        }
        public static void EndArea()
        {
            while (groups.Count > 0 && !groups.Peek().area) groups.Pop();
            if (groups.Count > 0) groups.Pop();
            GUI.PopOffset();
        }
        public static void BeginHorizontal(params GUILayoutOption[] o) => Begin(true, o);
        public static void EndHorizontal() => End();
        public static void BeginVertical(params GUILayoutOption[] o) => Begin(false, o);
        public static void EndVertical() => End();
        public static Vector2 BeginScrollView(Vector2 pos, params GUILayoutOption[] o) { Begin(false, o, pos); return groups.Peek().scroll; }
        public static Vector2 BeginScrollView(Vector2 pos, bool alwaysH, bool alwaysV, params GUILayoutOption[] o) => BeginScrollView(pos, o);
        public static void EndScrollView() => End(true);

        public static void Space(float px) { var g = Top; g.used += px; }
        public static void FlexibleSpace() { }

        public static GUILayoutOption Width(float v) => new GUILayoutOption("w", v);
        public static GUILayoutOption Height(float v) => new GUILayoutOption("h", v);
        public static GUILayoutOption MaxWidth(float v) => new GUILayoutOption("maxw", v);
        public static GUILayoutOption MaxHeight(float v) => new GUILayoutOption("maxh", v);
        public static GUILayoutOption ExpandWidth(bool v) => new GUILayoutOption("expand", v ? 1 : 0);

        public static void Label(string text, params GUILayoutOption[] o) => Label(text, GUI.skin.label, o);
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] o) => GUI.Record("label", PlaceContent(text, style, o), style, text);
        public static void Label(GUIContent c, GUIStyle style, params GUILayoutOption[] o) => Label(c.text, style, o);
        public static void Label(Texture image, GUIStyle style, params GUILayoutOption[] o) => GUI.Label(PlaceContent("", style, o, false), image, style);
        public static void Box(string text, GUIStyle style, params GUILayoutOption[] o) => GUI.Record("box", PlaceContent(text, style, o), style, text);
        public static bool Button(string text, params GUILayoutOption[] o) => Button(text, GUI.skin.button, o);
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] o) => GUI.Button(PlaceContent(text, style, o), text, style);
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
