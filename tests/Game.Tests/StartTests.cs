/*
 * Checks how the game starts: the splash timing and music, the title slide and main menu, a menu
 * button, quitting with Escape, and that every string id has a translation. Each test starts a
 * fresh Play and reads drawn text, active objects, session state and Engine.Errors.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void SplashWaitsThenLoadsTheMenuSceneWithTheMusicPlaying()
        {
            using var play = new Play("SPLASH");
            play.Do("wait 4");
            Assert.Equal("SPLASH", play.Scene);
            play.Do("wait 1");
            // Still SPLASH at 4 seconds, MENU_MOBILE by 5; any engine errors are shown as the
            // failure message.
            Assert.True("MENU_MOBILE" == play.Scene, string.Join("\n", Engine.Errors));
            play.Do("frames 2");
            var music = UnityEngine.Object.FindObjectsOfType(typeof(Music_Script));
            // Exactly one Music_Script object may exist once the menu scene has loaded.
            Assert.Single(music);
            Assert.True(Music_Script.Instance.audio.isPlaying);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void ActionSlidesTheTitleAwayAndShowsTheMainMenu()
        {
            using var play = new Play("MENU_MOBILE");
            play.Do("frames 5");
            Assert.True(play.Shows("PLAY"));
            // Before Action slides the title away, PLAY is drawn but Options is not.
            Assert.False(play.Shows("Options"));
            play.Do("tap Action", "wait 2");
            Assert.True(play.Shows("Main menu"));
            Assert.True(play.Shows("Options"));
            Assert.True(play.Find("MAIN").activeSelf);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void AMainMenuButtonOpensItsMenu()
        {
            using var play = new Play("MENU_MOBILE");
            play.Do("frames 5", "tap Action", "wait 2", "click Options", "wait 1");
            Assert.True(play.Find("OPTIONS").activeSelf);
            Assert.False(play.Find("MAIN").activeSelf);
        }

        [Fact]
        public void TheBackKeyOnTheMainMenuQuits()
        {
            using var play = new Play("MENU_MOBILE");
            play.Do("frames 5", "tap Action", "wait 2");
            Assert.False(play.Session.Ended);
            play.Do("tap Escape");
            // Escape on the main menu ends the session and prints "[quit]".
            Assert.True(play.Session.Ended);
            Assert.Contains("[quit]", play.Output.ToString());
        }

        [Fact]
        public void EveryTextOfTheGameHasItsRowInTheTranslationsTable()
        {
            using var play = new Play("MENU_MOBILE");
            play.Do("frames 30");
            // An id counts as missing when getString returns the id's own name; names of two
            // characters or fewer are not checked.
            var missing = Enum.GetValues(typeof(GUI_Service.StringEnum)).Cast<GUI_Service.StringEnum>()
                .Where(id => GUI_Service.getString(id) == id.ToString() && id.ToString().Length > 2);
            Assert.Empty(missing);
        }
    }
}
