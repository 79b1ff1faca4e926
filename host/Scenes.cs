// The host's build list and scene builders. Scenes are not files: each builder makes the scene's
// objects with the game's components and sets the inspector fields they read (placeholder skins,
// textures and clips; plain values).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// A scene's position in this list is its build index. Program starts the first entry when
        /// no scene is given.
        /// </summary>
        public static readonly List<string> BuildList = new List<string> {
            "SPLASH", "CAVOUR", "CAIROLI", "CADORNA", "ENDLESS1", "BONUS", "COSENZ",
            "MENU_MOBILE", "LOADING", "CARDUCCI", "BANDENERE", "MOSCOVA", "ENDLESS2", "ENDLESS3",
            "2PLAYER", "2PLAYER2", "2PLAYER3", "2PLAYER4", "TUTORIAL", "FANTASTIC_ATTRACT", "MAIN_MENU", "LOGIN", "LOGO", "FINAL_SCORE", "SCORES", "OUYA" };

        /// <summary>
        /// Chooses MobileMenus in MENU_MOBILE and adds the mobile tools to levels.
        /// </summary>
        public static bool Mobile;
        /// <summary>
        /// skin is made once, by Build or Service, and shared by every scene built afterwards.
        /// </summary>
        static GUISkin skin;
        /// <summary>
        /// translations is read from disk once and reused by each later Service call.
        /// </summary>
        static TextAsset translations;

        public static IEnumerable<GameObject> Roots() => Engine.Roots;
        public static Component[] Components(GameObject g) => g.GetComponents(typeof(Component));

        public static void Build(string scene)
        {
            // Build creates the skin here, so the builders and Fill can use it.
            skin = skin ?? new GUISkin { name = "skin" };
            // A name not handled here builds an empty scene.
            switch (scene)
            {
                case "SPLASH": Splash(); break;
                case "MAIN_MENU": OneButtonMenu(); break;
                case "LOGO": Logo(); break;
                case "FINAL_SCORE": FinalScore(); break;
                case "LOGIN": Login(); break;
                case "FANTASTIC_ATTRACT": Attract(); break;
                case "OUYA": Ouya(); break;
                case "SCORES": Scores(); break;
                case "MENU_MOBILE": Menus(); break;
                case "LOADING": Add<LoadCurrentLevel>(Make("Loading")); break;
                case "COSENZ": case "CAVOUR": case "CAIROLI": case "CADORNA": case "CARDUCCI": case "BANDENERE": case "MOSCOVA": case "BONUS":
                case "2PLAYER": case "2PLAYER2": case "2PLAYER3": case "2PLAYER4":
                    // Versus is read from PlayerPrefs at build time. The same campaign or 2PLAYER
                    // name builds a race or a single-player level depending on it.
                    if (Versus) Race(); else Level(true); break;
                case "ENDLESS1": case "ENDLESS2": case "ENDLESS3": Level(false); break;
                case "TUTORIAL": Level(false, tutorial: true); break;
            }
        }

        static GameObject Make(string name, Transform parent = null)
        {
            var g = new GameObject(name);
            g.transform.parent = parent;
            return g;
        }

        /// <summary>
        /// set runs straight after AddComponent. Fields it assigns are therefore non-null before
        /// any Fill that follows.
        /// </summary>
        static T Add<T>(GameObject g, Action<T> set = null) where T : Component
        {
            var c = g.AddComponent<T>();
            set?.Invoke(c);
            return c;
        }

        /// <summary>Gives the component's empty inspector fields plain values: placeholder art and sounds, the skin, the scene's objects of a field's type.</summary>
        static T Fill<T>(T c) where T : Component
        {
            // Only public instance fields are looked at, and a field is skipped if it already
            // holds a value. Value-type fields always read back non-null, so Fill never changes
            // them. Fields declared in Unity's own assembly are also skipped, so only the game's
            // fields get filled.
            foreach (var f in c.GetType().GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
            {
                if (f.GetValue(c) != null || f.DeclaringType.Assembly == typeof(Component).Assembly) continue;
                var t = f.FieldType;
                // The first matching type wins. Texture arrays get 10 textures named after the
                // field plus 0 to 9. AudioSource fields get a new source on the same object.
                // Curves are flat at 1 from 0 to 1. Component fields take a scene object of that
                // type. Any other type stays null.
                object v = t == typeof(GUISkin) ? skin
                    : typeof(Texture).IsAssignableFrom(t) ? Tex(f.Name)
                    : t == typeof(Texture2D[]) || t == typeof(Texture[]) ? Array.ConvertAll(Texs(f.Name, 10), x => (Texture)x)
                    : t == typeof(AudioSource) ? Sound(c.gameObject, f.Name)
                    : t == typeof(AudioClip) ? new AudioClip { name = f.Name }
                    : t == typeof(AudioSource[]) ? new[] { Sound(c.gameObject, f.Name + "0"), Sound(c.gameObject, f.Name + "1") }
                    : t == typeof(AudioClip[]) ? new[] { new AudioClip { name = f.Name + "0" }, new AudioClip { name = f.Name + "1" } }
                    : t == typeof(AnimationClip) ? new AnimationClip { name = f.Name }
                    : t == typeof(Material) ? new Material { name = f.Name }
                    : t == typeof(Shader) ? Shader.Find(f.Name)
                    : t == typeof(AnimationCurve) ? Curve(0, 1, 1, 1)
                    : t == typeof(Mesh[]) ? new[] { new Mesh { name = f.Name + "0" }, new Mesh { name = f.Name + "1" } }
                    : typeof(Component).IsAssignableFrom(t) ? UnityEngine.Object.FindObjectOfType(t)
                    : null;
                // Texs makes Texture2D objects, but the chain above turns them into Texture[].
                // They are converted back so a Texture2D[] field accepts the array.
                if (v is Texture[] arr && t == typeof(Texture2D[])) v = Array.ConvertAll(arr, x => (Texture2D)x);
                if (v != null) f.SetValue(c, v);
            }
            return c;
        }

        /// <summary>A curve through (time, value) pairs.</summary>
        static AnimationCurve Curve(params float[] tv) =>
            new AnimationCurve(Enumerable.Range(0, tv.Length / 2).Select(i => new Keyframe(tv[2 * i], tv[2 * i + 1])).ToArray());

        static Texture2D Tex(string name) => new Texture2D { name = name };
        /// <summary>
        /// For example, Texs("face", 3) gives face0, face1 and face2.
        /// </summary>
        static Texture2D[] Texs(string name, int n) => Enumerable.Range(0, n).Select(i => Tex(name + i)).ToArray();
        /// <summary>
        /// Each call adds a further AudioSource. For example, MenuManager's object ends up with
        /// three.
        /// </summary>
        static AudioSource Sound(GameObject g, string clip) => Add<AudioSource>(g, a => a.clip = new AudioClip { name = clip });

        /// <summary>The music, kept across scenes by Music_Script; every menu scene holds one, extra copies remove themselves.</summary>
        static GameObject Music(bool active)
        {
            var g = Make("Music");
            Sound(g, "music");
            Add<Music_Script>(g);
            // Splash keeps the music object inactive. MENU_MOBILE makes it active.
            g.SetActive(active);
            return g;
        }

        static void Splash()
        {
            var music = Music(false);
            Add<FadeIn>(Make("Fade"), f => { f.fadeTexture = Tex("black"); f.fadeIn = true; f.fadeSpeed = 2f; });
            var cam = Make("Main Camera");
            Add<Camera>(cam);
            Add<SplashCapture>(cam);
            Add<Notification>(Make("Notification"));
            // The FadeIn found is the one made a few lines above.
            Add<SplashLoad>(cam, s => { s.music = music.transform; s.fade = UnityEngine.Object.FindObjectOfType(typeof(FadeIn)) as FadeIn; });
        }

        static void Service(GameObject g = null)
        {
            // The table is translations.tsv in the program's own directory.
            if (translations == null)
                translations = new TextAsset { name = "translations", text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "translations.tsv")) };
            // The skin is created here if Build has not done so yet.
            Add<GUI_Service>(g ?? Make("GUI_Service"), s => { s.guiSkin = skin ?? (skin = new GUISkin { name = "skin" }); s.translations = translations; });
        }

        /// <summary>A scene started directly finds the translations table read, as the menu scene leaves it before any level: a GUI_Service reads it first, over the frames it takes.</summary>
        public static void ReadTranslations()
        {
            var reader = Make("GUI_Service");
            // The object is inactive while the service is added. This way the service's fields are
            // set before Unity calls Awake on activation.
            reader.SetActive(false);
            Service(reader);
            reader.SetActive(true);
            // The third tab-separated column of the table's last line is parsed as a StringEnum
            // name, giving the last entry.
            var last = (GUI_Service.StringEnum)Enum.Parse(typeof(GUI_Service.StringEnum), translations.text.TrimEnd().Split('\n').Last().Split('\t')[2]);
            // It waits, one frame at a time, while that entry still reads back as its own name,
            // for at most 600 frames.
            for (int i = 0; i < 600 && GUI_Service.getString(last) == last.ToString(); i++) Engine.Frame();
        }

        /// <summary>MENU_MOBILE: the title screen and the menus at their MenuManager.Menu indexes.</summary>
        static void Menus()
        {
            Music(true);
            // Only one DontDestroy is made: a later load that finds one does not add another.
            if (UnityEngine.Object.FindObjectOfType(typeof(DontDestroy)) == null) Add<DontDestroy>(Make("DontDestroy"));
            Add<FadeIn>(Make("Fade"), f => { f.fadeTexture = Tex("black"); f.fadeIn = true; f.fadeSpeed = 2f; });
            Service();
            Add<LoginManager>(Make("LoginManager"));
            Add<GUIScoreOnline>(Make("GUIScoreOnline"));
            // Index i names the object after MenuManager.Menu value i for the first 13 entries.
            // The desktop list's 14th entry becomes TWO_PLAYER; the 13-entry mobile list has none.
            // A null type makes a menu object with no script.
            var menus = (Mobile ? MobileMenus : DesktopMenus).Select((type, i) => Menu(i < 13 ? ((MenuManager.Menu)i).ToString() : "TWO_PLAYER", type)).ToArray();
            var manager = Make("MenuManager");
            Add<MenuManager>(manager, m =>
            {
                m.menuList = menus;
                m.guiSkin = skin;
                m.whiteImage = Tex("white"); m.blackImage = Tex("black");
                m.faceImage = Texs("face", 10); m.faceImageLarge = Texs("faceLarge", 10); m.faceStandalone = Texs("faceStandalone", 10);
                m.handleImage = Tex("handle");
                m.fotonicaImage = Tex("logo"); m.fotonicaImageLarge = Tex("logoLarge"); m.fotonicaImageStandalone = Tex("logoStandalone");
                m.buttonDown = Sound(manager, "buttonDown"); m.buttonRelease = Sound(manager, "buttonRelease"); m.buttonLevel = Sound(manager, "buttonLevel");
            });
        }

        /// <summary>The desktop menus by MenuManager.Menu index; the two-player menu follows them, opened by its name.</summary>
        static readonly Type[] DesktopMenus = {
            typeof(GUI_MainMenu), typeof(GUI_MenuPlay), typeof(GUI_Achievements), typeof(GUI_MenuCredits), typeof(GUI_MenuMulti),
            typeof(GUI_MenuOptions), null, typeof(GUI_MenuRecords), typeof(GUI_VersusPlayers), typeof(GUI_MenuPlayEndless),
            null, typeof(GUI_MenuRankings), typeof(GUI_MenuLogin), typeof(GUI_MenuPlay2Player) };

        /// <summary>The touch-screen menus by MenuManager.Menu index (--mobile); the versus lobby and login are shared.</summary>
        static readonly Type[] MobileMenus = {
            typeof(Mobile_MainMenu), typeof(Mobile_MenuPlay), typeof(Mobile_MenuAchievement), typeof(Mobile_MenuCredits), typeof(Mobile_MenuMulti),
            typeof(Mobile_MenuOptions), typeof(Mobile_MenuStats), typeof(Mobile_MenuRecords), typeof(GUI_VersusPlayers), typeof(Mobile_MenuEndless),
            typeof(Mobile_MenuHelp), typeof(Mobile_MenuRankings), typeof(GUI_MenuLogin) };

        /// <summary>
        /// Each menu object starts inactive, with a "page" sound. Its script, if any, is added and
        /// filled while the object is still inactive.
        /// </summary>
        static GameObject Menu(string name, Type type)
        {
            var g = Make(name);
            g.SetActive(false);
            Sound(g, "page");
            if (type != null) Fill(g.AddComponent(type));
            return g;
        }
    }
}
