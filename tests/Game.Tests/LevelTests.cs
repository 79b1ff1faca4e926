/*
 * Plays levels end to end through Play. Level writes the chosen level, difficulty, controls and
 * hands keys into PlayerPrefs through Play's before callback, then steps two frames. Each test
 * feeds script steps such as "press Action", "wait 1" and "tap Pause". Many also move the Player
 * or the track segments by hand to force a situation. They then check positions, saved keys, drawn
 * text and static counters such as Valori and LoadAndScore_mysql. RunUntilTheEnd is the shared way
 * to finish a run: it holds Action until the end-game HUD turns on.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LevelTests
    {
        static Play Level(string level = "CAVOUR", int difficulty = 1, int controls = 0, int hands = 0) =>
            new Play(level, before: p =>
            {
                PlayerPrefs.SetString("CurrentLevel", level);
                PlayerPrefs.SetInt("Difficulty", difficulty);
                PlayerPrefs.SetInt("Controls", controls);
                PlayerPrefs.SetInt("Hands", hands);
            }).Do("frames 2");

        static Transform Player => GameObject.Find("Player").transform;
        static CharacterController Controller => (CharacterController)GameObject.Find("Player").GetComponent(typeof(CharacterController));

        /// <summary>Holds Action until the run ends (the player falls into a hole or off the track).</summary>
        static void RunUntilTheEnd(Play play)
        {
            play.Do("press Action");
            var hud = (ShowEndGameHUD)Object.FindObjectOfType(typeof(ShowEndGameHUD));
            // Checks every 6 frames, at most 300 times (1800 frames); if the HUD never turns on,
            // the loop simply ends and the caller's own assertions fail.
            for (int i = 0; i < 300 && !hud.enabled; i++) play.Do("frames 6");
            play.Do("release Action", "frames 1");
        }

        [Fact]
        public void HoldingActionRunsForwardOnTheTrack()
        {
            using var play = Level();
            // Perno sits 40 along the track, and the player stays at z 0 for a second while
            // nothing is held.
            Assert.Equal(40, GameObject.Find("perno").transform.localPosition.z);
            play.Do("wait 1");
            Assert.Equal(0, Player.position.z, 1);
            play.Do("press Action", "wait 1");
            Assert.True(Player.position.z > 20);
            Assert.True(Controller.isGrounded);
            Assert.Equal(1f, Player.position.y, 1);
            Assert.True(play.Shows("500"));
        }

        [Fact]
        public void WithHandsOffALevelIsPlayedToTheEnd()
        {
            using var play = Level(hands: 1);
            Assert.Null(GameObject.Find("hands"));
            RunUntilTheEnd(play);
            Assert.True(play.Shows("Press R to retry"));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void ADeepEndlessFallEndsTheRunWithItsScore()
        {
            using var play = Level("ENDLESS1");
            var track = (slug)Object.FindObjectOfType(typeof(slug));
            var segments = Engine.Roots.Where(g => g.name == "Segment(Clone)").Select(g => g.transform).ToList();
            var rises = new System.Collections.Generic.List<float>();
            // Carries the player 40 further each frame for 260 frames, 5000 up so it lands on
            // nothing. Once the track's timeStep passes 210, each frame's change in height of the
            // farthest segment is recorded, and at least one must be a rise.
            for (int i = 0; i < 260; i++)
            {
                var last = segments.OrderBy(s => s.position.z).Last().position.y;
                Player.position = new Vector3(0, 5000, i * 40);
                play.Do("frames 1");
                if (track.timeStep > 210) rises.Add(segments.OrderBy(s => s.position.z).Last().position.y - last);
            }
            Assert.Contains(rises, r => r > 0);
            // Sinks every segment to y -560 and puts the player at x 100, 15 below them, so the
            // next second of running ends the run.
            foreach (var s in segments) s.position = new Vector3(0, -560, s.position.z);
            Player.position = new Vector3(100, -575, Player.position.z);
            play.Do("press Action", "wait 1");
            Assert.Equal("ENDLESS1", play.Scene);
            Assert.True(play.Shows("Press R to retry"));
            // The score is saved per level and difficulty: scoreEndless1-2 here, as scoreCavour-2
            // is for CAVOUR at difficulty 1 further down.
            Assert.Equal(LoadAndScore_mysql.punteggio, PlayerPrefs.GetInt("scoreEndless1-2"));
            Assert.True(LoadAndScore_mysql.punteggio > 10000);
        }

        [Fact]
        public void TheAtomicControlsRunWhileNothingIsHeld()
        {
            // With controls 1 the player moves forward with no key held, unlike the default
            // controls in the first test.
            using var play = Level(controls: 1);
            play.Do("wait 1");
            Assert.True(Player.position.z > 20);
        }

        [Fact]
        public void LettingGoJumpsAndHoldingInTheAirDrops()
        {
            using var play = Level();
            // Holding Action for 0.6 s builds speed and letting go jumps above y 10; six frames of
            // holding again must bring the player down by more than 5.
            play.Do("press Action", "wait 0.6", "release Action", "wait 0.3");
            float high = Player.position.y;
            Assert.True(high > 10);
            play.Do("press Action", "frames 6");
            Assert.True(Player.position.y < high - 5);
        }

        [Fact]
        public void GoldSpeedSwitchesTheRandomTrackToAGoldOneAndBack()
        {
            using var play = Level();
            var motor = (CharacterMotor)GameObject.Find("Player").GetComponent(typeof(CharacterMotor));
            ((RandomSound)Object.FindObjectOfType(typeof(RandomSound))).audio.Play();
            string Playing() => string.Join(",", Engine.Roots.Where(g => g.name.StartsWith("RandomSound_sound") && g.audio.isPlaying).Select(g => g.name));
            play.Do("frames 1");
            Assert.Matches("^RandomSound_sound_\\d$", Playing());
            // A forward speed of 700 turns SonicBoom.isSomeoneGold on within two frames, and a
            // soundGold track must then be the one playing; 100 turns it off and a plain track
            // plays again.
            motor.SetVelocity(new Vector3(0, 0, 700));
            play.Do("frames 2");
            Assert.True(SonicBoom.isSomeoneGold);
            Assert.Matches("^RandomSound_soundGold_\\d$", Playing());
            motor.SetVelocity(new Vector3(0, 0, 100));
            play.Do("frames 2");
            Assert.False(SonicBoom.isSomeoneGold);
            Assert.Matches("^RandomSound_sound_\\d$", Playing());
        }

        [Fact]
        public void DotsAreCollectedAndCounted()
        {
            using var play = Level();
            play.Do("press Action", "wait 1.5");
            Assert.Equal(3, Valori.bonusPoints);
            Assert.Equal(Valori.bonusPoints, LoadAndScore_mysql.bonus);
        }

        [Fact]
        public void TheLaunchPadThrowsThePlayer()
        {
            using var play = Level();
            play.Do("press Action", "wait 0.5");
            // Teleports the running player to z 145, onto the pad, which must throw it above y 100
            // after Action is let go.
            Player.position = new Vector3(0, 1, 145);
            play.Do("wait 0.25", "release Action", "wait 0.3");
            Assert.True(Player.position.y > 100, "y " + Player.position.y);
        }

        [Fact]
        public void AFallEndsTheRunWithTheDistanceOnTheEndScreenAndTheStatistics()
        {
            using var play = Level();
            RunUntilTheEnd(play);
            Assert.True(play.Shows("Press R to retry"));
            play.Do("wait 3");
            // After three seconds on the end screen the distance is shown and the score appears as
            // ">score/10k". The run is also added to the statistics: one fall, this run's distance
            // and dots, and a top speed over 50.
            int distance = Valori.distanza;
            Assert.True(distance > 50);
            Assert.True(play.Shows(distance + " m"));
            Assert.Contains(Engine.Drawn, d => d.Text.Contains(">" + LoadAndScore_mysql.punteggio + "/10k"));
            Assert.Equal(distance, PlayerPrefs.GetInt("stat_totalDistance"));
            Assert.Equal(1, PlayerPrefs.GetInt("stat_fallen"));
            Assert.Equal(LoadAndScore_mysql.punteggio, PlayerPrefs.GetInt("scoreCavour-2"));
            Assert.Equal(Valori.bonusPoints, PlayerPrefs.GetInt("stat_totalDots"));
            Assert.True(PlayerPrefs.GetFloat("stat_topSpeed") > 50);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void RetryAfterAFallPlaysTheLevelAgain()
        {
            using var play = Level();
            RunUntilTheEnd(play);
            play.Do("wait 1", "tap Restart", "frames 3");
            // Retry passes through the LOADING scene back to CAVOUR; carriage returns are removed
            // so the check also holds with Windows line ends.
            Assert.Contains("[scene] LOADING\n[scene] CAVOUR", play.Output.ToString().Replace("\r", ""));
            Assert.Equal(0, Player.position.z, 1);
            Assert.Equal(0, Valori.distanza);
        }

        [Fact]
        public void ReachingTheFinishCompletesTheLevel()
        {
            using var play = Level();
            // Moves the finish to z 60 so that 1.5 s of running reaches it, which sets
            // completeCavour-2; the end screen then offers Next level, which leads to CAIROLI.
            GameObject.Find("Finish").transform.position = new Vector3(0, 0, 60);
            play.Do("press Action", "wait 1.5");
            Assert.Equal(1, PlayerPrefs.GetInt("completeCavour-2"));
            RunUntilTheEnd(play);
            play.Do("wait 3");
            Assert.True(play.Shows("Back to menu"));
            Assert.True(play.Shows("Next level"));
            play.Do("click Next level", "wait 1");
            Assert.Equal("CAIROLI", play.Scene);
        }

        [Fact]
        public void PauseStopsTimeAndResumeGoesOn()
        {
            using var play = Level();
            play.Do("press Action", "wait 0.3", "tap Pause", "frames 2");
            float z = Player.position.z;
            play.Do("wait 1");
            // While paused the player must not move at all, hence the exact equality.
            Assert.Equal(z, Player.position.z);
            Assert.True(play.Shows("Paused"));
            play.Do("release Action", "click Resume", "wait 1");
            Assert.False(PauseTime.paused);
            Assert.True(Time.timeScale > 0);
        }

        [Fact]
        public void TheTrackRecyclesPassedSegmentsAheadWithHolesAndSteps()
        {
            using var play = Level();
            var segments = Engine.Roots.Where(g => g.name == "Segment(Clone)").Select(g => g.transform).ToList();
            var gaps = new System.Collections.Generic.HashSet<float>();
            var heights = new System.Collections.Generic.HashSet<float>();
            // Moves the player 40 further each frame; the nearest segment may never be more than
            // 20 behind it, which shows that passed segments are moved ahead.
            for (int i = 0; i < 60; i++)
            {
                Player.position = new Vector3(0, 500, i * 40);
                play.Do("frames 1");
                var ahead = segments.Select(s => s.position).OrderBy(p => p.z).ToList();
                Assert.True(ahead[0].z + 20 >= Player.position.z);
                foreach (var (a, b) in ahead.Zip(ahead.Skip(1))) { gaps.Add(b.z - a.z); heights.Add(b.y - a.y); }
            }
            // Neighbouring segments must lie whole multiples of 40 apart, with at least one gap
            // wider than 40. Their heights must differ by multiples of 40, with at least one real
            // step.
            Assert.All(gaps, g => Assert.True(g >= 40 && g % 40 == 0));
            Assert.Contains(gaps, g => g > 40);
            Assert.Contains(heights, h => h != 0);
            Assert.All(heights, h => Assert.True(h % 40 == 0));
        }

        [Fact]
        public void ALevelIsToUnlockOnlyWhenThisRunUnlockedTheNextOne()
        {
            using var play = Level("CAVOUR", 1);
            var manager = (LoadAndScore_mysql)Object.FindObjectOfType(typeof(LoadAndScore_mysql));
            // On a fresh run nothing is unlocked; setting completeCavour-2 during the run makes
            // IsLevelToUnlock true, and it does so again in a second Play.
            Assert.False(manager.IsLevelToUnlock());
            PlayerPrefs.SetInt("completeCavour-2", 1);
            Assert.True(manager.IsLevelToUnlock());

            using var again = Level("CAVOUR", 1);
            manager = (LoadAndScore_mysql)Object.FindObjectOfType(typeof(LoadAndScore_mysql));
            PlayerPrefs.SetInt("completeCavour-2", 1);
            Assert.True(manager.IsLevelToUnlock());
        }
    }
}
