/*
 * Walks the menus, starting either from Play.MainMenu or from a MENU_MOBILE scene, by clicking,
 * tapping and scrolling at the labels the menus draw. Each test then checks which menu is open,
 * which scene loads and which PlayerPrefs keys the choices leave behind. Where a control has no
 * label of its own, its rectangle is looked up in Engine.Drawn and clicked by coordinates. One
 * test saves options, copies the prefs file's text and starts a new Play from it to check that the
 * values come back.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MenuTests
    {
        [Fact]
        public void PlayingCavourAtAChosenDifficultyWritesTheKeysAndOpensTheLevel()
        {
            using var play = Play.MainMenu();
            // After the Energetic click the button reads Furious; Cavour then opens at difficulty
            // 2, single player, with the menu music stopped.
            play.Do("click Play", "wait 2", "click Difficulty Energetic", "wait 1");
            Assert.True(play.Shows("Difficulty Furious"));
            play.Do("click Cavour", "wait 1");
            Assert.Equal("CAVOUR", play.Scene);
            Assert.Equal(2, PlayerPrefs.GetInt("SingleDifficulty"));
            Assert.Equal(2, PlayerPrefs.GetInt("Difficulty"));
            Assert.Equal(0, PlayerPrefs.GetInt("Multiplayer"));
            Assert.Equal("CAVOUR", PlayerPrefs.GetString("CurrentLevel"));
            Assert.False(Music_Script.Instance.audio.isPlaying);
        }

        [Fact]
        public void ALockedLevelIsShownAsLockedAndDoesNotStart()
        {
            using var play = Play.MainMenu();
            play.Do("click Play", "wait 2");
            // A locked level is drawn as ???, and clicking it leaves the menu scene in place.
            Assert.True(play.Shows("???"));
            play.Do("click ???", "wait 1");
            Assert.Equal("MENU_MOBILE", play.Scene);
        }

        [Fact]
        public void TheFirstPlayRunsTheTutorial()
        {
            using var play = new Play("MENU_MOBILE");
            // After 30 frames and a tap on Action, Play leads a first run into the TUTORIAL scene
            // and records Tutorial as 1.
            play.Do("frames 30", "tap Action", "wait 2", "click Play", "wait 2");
            Assert.Equal("TUTORIAL", play.Scene);
            Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
        }

        [Fact]
        public void EndlessOpensTheChosenEndlessLevel()
        {
            using var play = Play.MainMenu();
            play.Do("click Endless", "wait 2", "click Endless 1", "wait 1");
            Assert.Equal("ENDLESS1", play.Scene);
            Assert.Equal("ENDLESS1", PlayerPrefs.GetString("CurrentLevel"));
        }

        [Fact]
        public void TheVersusSetupAndLobbyStartARaceForTheReadyPlayers()
        {
            using var play = Play.MainMenu();
            play.Do("click Multiplayer", "wait 2", "click Level", "wait 1", "click Level", "wait 1", "click Victories", "wait 1", "click Start", "wait 1");
            Assert.True(play.Open("VERSUS"));
            Assert.Equal("COSENZ", PlayerPrefs.GetString("MultiLevel"));
            Assert.Equal(4, PlayerPrefs.GetInt("MultiVictories"));
            // With one player ready the lobby stays open. Once Player1 and Player3 are ready, the
            // race starts after the countdown. Players are kept by slot, so slots 2 and 4 are
            // inactive, with colour -1.
            play.Do("press Player1", "wait 1");
            Assert.True(play.Open("VERSUS"));
            play.Do("press Player3", "wait 1", "wait 3.5");
            Assert.Equal("COSENZ", play.Scene);
            Assert.Equal(1, PlayerPrefs.GetInt("Multiplayer"));
            Assert.Equal(2, PlayerPrefs.GetInt("MultiPlayerNum"));
            Assert.Equal(new[] { true, false, true, false }, PlayerPrefsX.GetBoolArray("ActivePlayers"));
            Assert.Equal(new[] { 0, -1, 2, -1 }, PlayerPrefsX.GetIntArray("PlayersColor"));
            Assert.Equal(new[] { 0, 0, 0, 0 }, PlayerPrefsX.GetIntArray("PlayersVictories"));
            Assert.Equal("COSENZ", PlayerPrefs.GetString("CurrentLevel"));
        }

        [Fact]
        public void AnOptionChangedAndSavedIsReadBackAfterARestart()
        {
            string file;
            using (var play = Play.MainMenu())
            {
                play.Do("click Options", "wait 2", "click 50", "frames 1");
                Assert.False(play.Shows("Pure"));
                play.Do("scroll 500 400 300", "click Pure", "frames 1", "scroll 500 400 200");
                // The sound toggle has no label to click, so it is taken as the first drawn button
                // whose top lies below the Sound text, and clicked 5 pixels inside its corner.
                var sound = Engine.Drawn.Find(d => d.Text == "Sound").Rect;
                var toggle = Engine.Drawn.Find(d => d.Kind == "button" && d.Rect.y > sound.y).Rect;
                play.Do($"click {toggle.x + 5} {toggle.y + 5}", "wait 1", "tap Escape", "wait 1");
                Assert.True(play.Open("MAIN"));
                Assert.Equal(0.5f, PlayerPrefs.GetFloat("SfxVolume"));
                Assert.Equal(1, PlayerPrefs.GetInt("Skin"));
                // The key is read with a default of 1, so a 0 proves that the toggle wrote it.
                Assert.Equal(0, PlayerPrefs.GetInt("sound", 1));
                file = System.IO.File.ReadAllText(PlayerPrefs.Path);
            }
            // The second Play starts from the saved file's text, written to the prefs path through
            // the before callback.
            using var again = new Play("MENU_MOBILE", before: p => System.IO.File.WriteAllText(PlayerPrefs.Path, file));
            again.Do("frames 30", "tap Action", "wait 2", "click Options", "wait 2", "scroll 500 400 300");
            Assert.Contains(Engine.Drawn, d => d.Kind == "button*" && d.Text == "Pure");
            Assert.Equal(0.5f, PlayerPrefs.GetFloat("SfxVolume"));
        }

        [Fact]
        public void TheMusicVolumeOptionReachesTheMusic()
        {
            using var play = Play.MainMenu();
            play.Do("click Options", "wait 2");
            // The 25 button is clicked 2 pixels inside its corner, and one frame later the music
            // source's volume must be 0.25.
            var music25 = Engine.Drawn.Find(d => d.Text == "25").Rect;
            play.Do($"click {music25.x + 2} {music25.y + 2}", "frames 1");
            Assert.Equal(0.25f, Music_Script.Instance.audio.volume, 3);
        }

        [Fact]
        public void RecordsShowTheStatisticsAndAchievementsTheUnlockedTrophies()
        {
            // Seeds totals and a COSENZ score through the before callback; the distance of 1234
            // must be shown zero-padded to seven digits.
            using var play = Play.MainMenu(p => { PlayerPrefs.SetInt("stat_totalDistance", 1234); PlayerPrefs.SetInt("stat_totalDots", 1500); PlayerPrefs.SetInt("scoreCosenz-2", 12000); PlayerPrefs.SetInt("scoreUpdated", 1); });
            play.Do("click Records", "wait 2");
            Assert.Contains(Engine.Drawn, d => d.Text.Contains("Total distance 0001234"));
            play.Do("click Achievements", "wait 1");
            Assert.True(play.Open("ACHIEVEMENTS"));
            Assert.True(play.Shows("[achTextures3] Killer run"));
            Assert.True(play.Shows("[achievEmpty] Golden gun"));
            play.Do("click >", "wait 1");
            var ach = (GUI_Achievements)play.Find("ACHIEVEMENTS").GetComponent(typeof(GUI_Achievements));
            // After paging with >, unlocked entries (3 and 9) show their own texture and the
            // locked entry 0 shows achievEmpty.
            Assert.Same(ach.achTextures[9], ach.currAchTextures[9]);
            Assert.Same(ach.achTextures[3], ach.currAchTextures[3]);
            Assert.Same(ach.achievEmpty, ach.currAchTextures[0]);
            play.Do("tap Escape", "frames 2");
            Assert.True(play.Open("RECORDS"));
        }

        [Fact]
        public void CreditsScrollAndAnyKeyLeaves()
        {
            using var play = Play.MainMenu();
            play.Do("click Credits", "wait 2");
            Assert.True(play.Open("CREDITS"));
            // The credits text is found by its style; a second later its top must be higher on
            // screen, so it scrolls upward.
            float y = Engine.Drawn.Find(d => d.Style == "credits").Rect.y;
            play.Do("wait 1");
            Assert.True(Engine.Drawn.Find(d => d.Style == "credits").Rect.y < y);
            play.Do("tap Jump", "frames 3");
            Assert.True(play.Open("MAIN"));
        }

        [Theory]
        [InlineData("Play", "PLAY")]
        [InlineData("Endless", "ENDLESS")]
        [InlineData("Multiplayer", "MULTI")]
        [InlineData("Records", "RECORDS")]
        public void TheBackKeyLeavesTheMenu(string button, string menu)
        {
            using var play = Play.MainMenu();
            play.Do("click " + button, "wait 2");
            Assert.True(play.Open(menu));
            // Escape from each submenu returns to MAIN without ending the session.
            play.Do("tap Escape", "frames 2");
            Assert.True(play.Open("MAIN"));
            Assert.False(play.Session.Ended);
        }
    }
}
