// The host's builders for the one-button menu (MAIN_MENU), the logo screen (LOGO) and the
// final-score screen (FINAL_SCORE), with the small scene utilities where their code belongs.
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        static GameObject Shape(string name, Transform parent, float y)
        {
            var g = Make(name, parent);
            g.transform.position = new Vector3(0, y, 0);
            Add<MeshRenderer>(g);
            return g;
        }

        /// <summary>Three (or four) options stacked 10 apart, each coloured by its selector, with the black marker.</summary>
        static Transform Options<TSelect>(GameObject page, int count) where TSelect : MonoBehaviour
        {
            for (int i = 1; i <= count; i++)
            {
                var option = Shape("option" + i, page.transform, -10 * i);
                var select = Add<TSelect>(option);
                typeof(TSelect).GetField("thisSelection").SetValue(select, i);
                typeof(TSelect).GetField("selected").SetValue(select, Color.red);
                typeof(TSelect).GetField("unselected").SetValue(select, Color.white);
            }
            return Shape("nero", page.transform, 0).transform;
        }

        static void OneButtonMenu()
        {
            // Credits reads the release that opens it only from the next frame, so it updates before PlayMenu.
            Add<Credits>(Make("Credits"));
            var menu = Make("CurrentMenu");
            Add<CurrentMenu>(menu, c => c.SelectCurrent = 1);
            // AVOIDQUIT keeps its own object across loads: one, made on the first load.
            if (UnityEngine.Object.FindObjectOfType(typeof(AVOIDQUIT)) == null) Add<AVOIDQUIT>(Make("AVOIDQUIT"));
            Add<ResetTime>(menu);
            Add<YesCursor>(menu, y => y.cursorImage = Tex("cursor"));
            Add<Quit>(menu);
            Add<SetControls>(menu);
            Add<Hold>(Shape("Hold", null, 0), h => { h.position1 = 0; h.position2 = -10; h.position3 = -5; h.position4 = 0; });
            var play = Make("PlayMenu");
            var nero = Options<SelectColor>(play, 3);
            Add<PlayMenu>(play, p => { p.nero = nero; p.position1 = -10; p.position2 = -20; p.position3 = -30; });
            var level = Make("LevelMenu");
            nero = Options<SelectColorLevel>(level, 3);
            Add<LevelMenu>(level, l => { l.nero = nero; l.position1 = -10; l.position2 = -20; l.position3 = -30; });
            var difficulty = Make("DifficultyMenu");
            nero = Options<SelectColorDifficulty>(difficulty, 4);
            Add<DifficultyMenu>(difficulty, d => { d.nero = nero; d.position1 = -10; d.position2 = -20; d.position3 = -30; d.position4 = -40; });
            var camera = Make("Main Camera");
            Add<Camera>(camera);
            Add<CameraMenu>(camera);
            var music = Make("Music");
            Sound(music, "menu");
            Add<MusicVolume>(music);
            Add<MenuCheck>(Make("MenuCheck"));
        }

        static void Logo()
        {
            var logo = Make("Logo");
            Add<PlayLogoAndLoad>(logo);
            Add<StartGameAnyButton>(logo, s => s.pianofade = Add<MeshRenderer>(logo));
            var camera = Make("Camera");
            Add<Camera>(camera);
            Add<TimeDestroy>(camera);
            Add<DATE>(camera);
            Add<NoCursor>(camera);
        }

        static void FinalScore()
        {
            Add<TotalScore>(Make("TotalScore"));
            var text = Make("FinalScore");
            var fade = Shape("pianofade", null, 0);
            Add<FinalScoreText>(text, f => { f.finalscore = Add<TextMesh>(text); f.pianofade = fade; });
            Add<BlackText>(Shape("Title", null, 10));
        }
    }
}

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>LOGIN: the boot login (Begin) with the play-session calls and the portal API.</summary>
        static void Login()
        {
            var boot = Make("Begin");
            Add<Begin>(boot, b => { b.intro = Tex("intro"); b.mySkin = skin; });
            Add<login_script>(Make("login_script"));
            Add<Startsession>(Make("Startsession"));
            Add<push_session>(Make("push_session"));
            Add<KongregateAPI>(Make("KongregateAPI"), k => k.mySkin = skin);
        }

        /// <summary>SCORES: the high-score test panel and the status post.</summary>
        static void Scores()
        {
            var panel = Make("HSController");
            panel.transform.position = new Vector3(0.5f, 0.5f, 0);
            Add<GUIText>(panel);
            Add<HSController>(panel);
            Add<Twitter>(Make("Twitter"));
        }
    }
}

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>OUYA: the console's store check and controller reading.</summary>
        static void Ouya()
        {
            Add<OuyaGetInfo>(Make("OuyaGetInfo"));
            Add<InputHandlerPattern>(Make("InputHandlerPattern"));
        }
    }
}
