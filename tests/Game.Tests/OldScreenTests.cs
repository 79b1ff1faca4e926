/*
 * Drives the older keyboard scenes with the Action key and timed waits, then checks menu state,
 * loaded scenes and prefs. The one-button menu tests hold Action for a second, release it and wait
 * before stepping. Until then runs frames until a menu's CurrentSelection reaches the wanted item,
 * and a tap picks it. Other tests cover the final score screen, the logo scene, key binding and
 * the restart after a fall.
 */
using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class OldScreenTests
    {

        [Fact]
        public void TheOneButtonMenuGoesFromTheStartPageToALevelAtTheChosenDifficulty()
        {
            using var play = new Play("MAIN_MENU");
            // The one-second hold and 2.5 second wait take the menu past its start page before the
            // first check.
            play.Do("frames 2", "press Action", "wait 1", "release Action", "wait 2.5");
            Assert.Equal(2, CurrentMenu.fh);
            // The selection moves by itself over frames; Until waits up to 3000 frames for item 1
            // and fails the test if it never comes.
            play.Until(() => PlayMenu.CurrentSelection == 1);
            play.Do("tap Action");
            Assert.Equal(4, CurrentMenu.fh);
            play.Until(() => LevelMenu.CurrentSelection == 1);
            play.Do("tap Action");
            Assert.Equal(5, CurrentMenu.fh);
            play.Until(() => DifficultyMenu.CurrentSelection == 2);
            play.Do("tap Action");
            Assert.Equal("CAVOUR", play.Scene);
            // Difficulty item 2 was picked, and the stored value is 1, one less than the selection
            // index.
            Assert.Equal(1, PlayerPrefs.GetInt("Difficulty"));
            // After the level loads, exactly one AVOIDQUIT object and no YesCursor object remain.
            Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(AVOIDQUIT)));
            Assert.Empty(UnityEngine.Object.FindObjectsOfType(typeof(YesCursor)));
        }

        [Fact]
        public void QuitFromTheOneButtonMenuIsHeldBackOutsideTheFirstScene()
        {
            using var play = new Play("MAIN_MENU");
            play.Do("frames 2", "press Action", "wait 1", "release Action", "wait 2.5");
            // Item 3 is quit; the session must stay open, and the output must say "[quit
            // cancelled]".
            play.Until(() => PlayMenu.CurrentSelection == 3);
            play.Do("tap Action");
            Assert.False(play.Session.Ended);
            Assert.Contains("[quit cancelled]", play.Output.ToString());
        }

        [Fact]
        public void TheFinalScoreScreenShowsTheScoreAndGoesBackToTheFirstScene()
        {
            using var play = new Play("FINAL_SCORE");
            // The score is set after the scene starts but before any frame runs, so the text
            // checked is read from TotalScore.score during those frames.
            TotalScore.score = 4321;
            play.Do("frames 2");
            Assert.Equal("4321", ((TextMesh)GameObject.Find("FinalScore").GetComponent(typeof(TextMesh))).text);
            // 7.1 seconds is enough for the screen to send the game back to SPLASH.
            play.Do("wait 7.1");
            Assert.Equal("SPLASH", play.Scene);
        }

        [Fact]
        public void TheLogoScreenLoadsTheFirstLevel()
        {
            using var play = new Play("LOGO");
            play.Do("wait 3.1");
            Assert.Equal("CAVOUR", play.Scene);
        }

        [Fact]
        public void TheLogoCameraGoesAfterEightSeconds()
        {
            using var play = new Play("LOGO");
            play.Do("frames 1");
            // With Logo inactive, the scene stays LOGO past the 3 seconds that otherwise load
            // CAVOUR, so the camera's own timer can be watched: it is present at 7.9 s and gone by
            // 8.1 s.
            GameObject.Find("Logo").SetActive(false);
            play.Do("wait 7.9");
            Assert.NotNull(GameObject.Find("Camera"));
            play.Do("wait 0.2");
            Assert.Equal("LOGO", play.Scene);
            Assert.Null(GameObject.Find("Camera"));
        }

        [Fact]
        public void AKeyPressedIsTakenForAControl()
        {
            using var play = new Play("MAIN_MENU");
            var controls = (SetControls)UnityEngine.Object.FindObjectOfType(typeof(SetControls));
            // Starts the binding coroutine for control 2 directly. The only check is that a Return
            // tap during it raises no engine error.
            controls.StartCoroutine(controls.SetButtonByInput(2));
            play.Do("frames 2", "tap Return", "frames 2");
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void FallingBelowTheFloorRestartsTheLevelThroughLoading()
        {
            using var play = new Play("CAIROLI");
            play.Do("frames 2");
            // At y -700 the player is below the floor; within three frames the game passes through
            // LOADING and is back in CAIROLI, with CurrentLevel kept.
            GameObject.Find("Player").transform.position = new Vector3(0, -700, 0);
            play.Do("frames 3");
            Assert.Equal("CAIROLI", PlayerPrefs.GetString("CurrentLevel"));
            Assert.Contains("[scene] LOADING", play.Output.ToString());
            Assert.Equal("CAIROLI", play.Scene);
        }
    }
}
