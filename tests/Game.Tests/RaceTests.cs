/*
 * Runs two-player races and the single-player attract cabinet, checking who wins, what follows and
 * what is saved. Race writes the lobby's setup to prefs, with multiplayer on, two players, the
 * victory target, all levels and per-slot arrays, then runs two frames. Tests hold a player's
 * button to make it run, then read PlayersVictories slot by slot. The cabinet tests start a run
 * from FANTASTIC_ATTRACT and check the initials table and the return when idle.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class RaceTests
    {
        /// <summary>A race on COSENZ set up as the versus lobby leaves it, for players one and two.</summary>
        static Play Race(int victoriesToWin, string level = "COSENZ") => new Play(level, before: p =>
        {
            PlayerPrefs.SetInt("Multiplayer", 1);
            PlayerPrefs.SetInt("MultiPlayerNum", 2);
            PlayerPrefs.SetInt("MultiVictories", victoriesToWin);
            PlayerPrefs.SetString("MultiLevel", "ALL");
            PlayerPrefs.SetString("CurrentLevel", level);
            // Four slots, of which only the first two are active; unused slots get colour -1 and
            // all victories start at 0.
            PlayerPrefsX.SetBoolArray("ActivePlayers", new[] { true, true, false, false });
            PlayerPrefsX.SetIntArray("PlayersColor", new[] { 0, 1, -1, -1 });
            PlayerPrefsX.SetIntArray("PlayersVictories", new[] { 0, 0, 0, 0 });
        }).Do("frames 2");

        static Transform Player(int n) => GameObject.Find("Player" + n).transform;


        [Fact]
        public void ThePlayerWhoHoldsWinsTheRaceAndTheMatchEndsAtTheTarget()
        {
            using var play = Race(1);
            play.Do("press Player1");
            play.Until(() => PlayerPrefsX.GetIntArray("PlayersVictories")[0] == 1);
            Assert.Equal(0, PlayerPrefsX.GetIntArray("PlayersVictories")[1]);
            // Player two was never pressed, so it is still near the start, with z below 1.
            Assert.True(Player(2).position.z < 1);
            // After release, 7 seconds are enough for the winner text and for multiComplete to be
            // set, because the target of 1 is reached.
            play.Do("release Player1", "wait 7");
            Assert.Contains(Engine.Drawn, d => d.Text.ToUpperInvariant() == "P1 WINNER");
            Assert.Equal(1, PlayerPrefs.GetInt("multiComplete"));
            // A Player2 tap on the winner screen leads back to MENU_MOBILE.
            play.Do("tap Player2", "wait 1");
            Assert.Equal("MENU_MOBILE", play.Scene);
        }

        [Fact]
        public void APlayerRunsThroughAnotherAndTheOneAheadWins()
        {
            using var play = Race(1);
            // Player one stands 100 ahead and only player two runs; the single victory must go to
            // slot 1, player two.
            Player(1).position = new Vector3(0, 1, 100);
            play.Do("press Player2");
            // Waits on the sum, so any winner ends the wait before the slots are checked.
            play.Until(() => PlayerPrefsX.GetIntArray("PlayersVictories").Sum() == 1);
            Assert.Equal(new[] { 0, 1, 0, 0 }, PlayerPrefsX.GetIntArray("PlayersVictories"));
        }

        [Fact]
        public void BelowTheTargetTheNextCourseFollows()
        {
            // The target is 2, so one win must not end the match.
            using var play = Race(2);
            play.Do("press Player1");
            play.Until(() => PlayerPrefsX.GetIntArray("PlayersVictories")[0] == 1);
            play.Do("release Player1", "wait 7.5");
            // After 7.5 seconds the next course, CAVOUR, is both the current level and the loaded
            // scene, and the win is kept.
            Assert.Equal("CAVOUR", PlayerPrefs.GetString("CurrentLevel"));
            Assert.Equal("CAVOUR", play.Scene);
            Assert.Equal(new[] { 1, 0, 0, 0 }, PlayerPrefsX.GetIntArray("PlayersVictories"));
        }

        [Fact]
        public void AFallenPlayerIsPutBackOnTheCourse()
        {
            using var play = Race(3);
            play.Do("press Player2", "wait 1.2");
            float z = Player(2).position.z;
            // At y -600 the player has fallen; within two frames it must be above 0 again.
            Player(2).position = new Vector3(0, -600, z);
            play.Do("frames 2");
            Assert.True(Player(2).position.y > 0);
            play.Do("wait 2");
            // Precision 0 rounds both values to whole numbers, so after 2 seconds any height that
            // rounds to 1 passes.
            Assert.Equal(1f, Player(2).position.y, 0);
        }

        [Fact]
        public void OnTheCabinetARunThatBeatsTheTableTakesInitialsAndReturns()
        {
            using var play = new Play("FANTASTIC_ATTRACT", before: p =>
            {
                PlayerPrefsX.SetStringArray("FANames", new[] { "X X X", "Y Y Y", "Z Z Z" });
                // A full three-entry table with scores 30, 20 and 10, so a run scoring more must
                // take first place.
                PlayerPrefsX.SetIntArray("FAScores", new[] { 30, 20, 10 });
            });
            play.Do("frames 2", "tap Player1", "press Player1");
            // A tap readies player one and the held press starts the run; ENDLESS1 must load
            // within 600 frames.
            play.Until(() => play.Scene == "ENDLESS1", 600);
            var hud = (ShowEndGameHUD)UnityEngine.Object.FindObjectOfType(typeof(ShowEndGameHUD));
            play.Until(() => hud.enabled);
            play.Do("release Player1", "wait 1");
            Assert.Contains(Engine.Drawn, d => d.Kind == "text" && d.Text.StartsWith("ENTER YOUR INITIALS\nAAA"));
            // Two Player1 taps and one Player2 tap enter the initials that are saved as "C B A".
            play.Do("tap Player1", "tap Player1", "tap Player2");
            play.Until(() => play.Scene == "FANTASTIC_ATTRACT", 60 * 20);
            // The new entry goes first and the others shift down, so the entry scored 10 drops off
            // the table.
            Assert.Equal(new[] { "C B A", "X X X", "Y Y Y" }, PlayerPrefsX.GetStringArray("FANames"));
            Assert.Equal(LoadAndScore_mysql.punteggio, PlayerPrefsX.GetIntArray("FAScores")[0]);
        }

        [Fact]
        public void TheAttractModeStartsARunForOneReadyPlayerAndReturnsWhenIdle()
        {
            using var play = new Play("FANTASTIC_ATTRACT");
            play.Do("frames 2", "tap Player1", "press Player1");
            play.Until(() => play.Scene == "ENDLESS1", 600);
            play.Do("release Player1");
            // The attract run is set up for exactly one player.
            Assert.Equal(1, PlayerPrefs.GetInt("MultiPlayerNum"));
            play.Do("wait 21");
            // After 21 idle seconds the game is back in the attract scene.
            Assert.Equal("FANTASTIC_ATTRACT", play.Scene);
        }
    }
}
