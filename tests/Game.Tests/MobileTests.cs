/*
 * Drives the MENU_MOBILE scene as a phone would, with touches at screen points, and checks that
 * menus open, levels load and an option survives a restart. Phone builds each run with the
 * tutorial marked as done, and can seed the prefs file with text saved by an earlier run. Tap
 * finds a drawn button by its label and touches its centre. Each test starts with 30 frames and a
 * touch to get past the title.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MobileTests
    {
        static Play Phone(string prefsText = null) => new Play("MENU_MOBILE", mobile: true, before: p =>
        {
            // The file is written before Path is assigned to itself, so the store is pointed at
            // the file again once it holds the saved text.
            if (prefsText != null) { System.IO.File.WriteAllText(PlayerPrefs.Path, prefsText); PlayerPrefs.Path = PlayerPrefs.Path; }
            // Set on every run, including a restart seeded with saved text, so the tutorial never
            // comes in between.
            PlayerPrefs.SetInt("Tutorial", 1);
        });

        static void Tap(Play play, string text)
        {
            // The last matching draw wins if a label was drawn more than once; any kind starting
            // with "button" matches, "button*" included. A rect at x 100 and width 200 is touched
            // at x 200.
            var r = Engine.Drawn.Last(d => d.Text == text && d.Kind.StartsWith("button")).Rect;
            play.Do($"touch {r.x + r.width / 2} {r.y + r.height / 2}", "wait 2");
        }

        [Fact]
        public void TheMobileMainMenuOpensPlayAndStartsALevelByTaps()
        {
            using var play = Phone();
            Assert.Equal(RuntimePlatform.Android, Application.platform);
            play.Do("frames 30", "touch 600 400", "wait 2");
            Assert.True(play.Open("MAIN"));
            // The MAIN object being active is not enough; its mobile main menu component must also
            // be enabled.
            Assert.True(((Behaviour)play.Find("MAIN").GetComponent(typeof(Mobile_MainMenu))).enabled);
            Tap(play, "Play");
            Assert.True(play.Open("PLAY"));
            Tap(play, "Cavour");
            Assert.Equal("CAVOUR", play.Scene);
            Assert.Equal("CAVOUR", PlayerPrefs.GetString("CurrentLevel"));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void TheMobileVersusSetupStartsATwoPlayerRace()
        {
            using var play = Phone();
            play.Do("frames 30", "touch 600 400", "wait 2");
            Tap(play, "Two players");
            Tap(play, "Start");
            play.Do("wait 1");
            Assert.Equal("COSENZ", play.Scene);
            // The two-player choice reaches the race through MultiPlayerNum, and a second player
            // object must exist.
            Assert.Equal(2, PlayerPrefs.GetInt("MultiPlayerNum"));
            Assert.NotNull(GameObject.Find("Player2"));
        }

        [Fact]
        public void AMobileOptionPersistsAfterARestart()
        {
            string saved;
            using (var play = Phone())
            {
                play.Do("frames 30", "touch 600 400", "wait 2");
                Tap(play, "Options");
                Assert.True(((Behaviour)play.Find("OPTIONS").GetComponent(typeof(Mobile_MenuOptions))).enabled);
                Tap(play, "50");
                Tap(play, "Back");
                Assert.True(play.Open("MAIN"));
                Assert.Equal(0.5f, PlayerPrefs.GetFloat("SfxVolume"));
                // Tapping "50" both stores 0.5 and applies it at once to the menu's button sound.
                Assert.Equal(0.5f, ((MenuManager)Object.FindObjectOfType(typeof(MenuManager))).buttonDown.volume);
                // Read inside the using block, because disposing the run deletes the prefs file.
                saved = System.IO.File.ReadAllText(PlayerPrefs.Path);
            }
            using var again = Phone(saved);
            again.Do("frames 30", "touch 600 400", "wait 2");
            Tap(again, "Options");
            // Counts only "button*" draws labelled "50" or "100": there must be exactly two, and
            // one of them must be "50".
            Assert.Equal(2, Engine.Drawn.Count(d => d.Kind == "button*" && (d.Text == "50" || d.Text == "100")));
            Assert.Contains(Engine.Drawn, d => d.Kind == "button*" && d.Text == "50");
        }
    }
}
