/*
 * Plays the tutorial scene through a Play session, one frame at a time, and checks which stage it
 * reaches and where it ends up. The static properties look up the scene objects again on every
 * read, so each value reflects the current frame. Step reads the track and the on-screen text to
 * decide whether to hold the Action input. The first test calls Step until the scene changes; the
 * second test never releases Action.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TutorialTests
    {
        static slug_tutorial Lesson => (slug_tutorial)Object.FindObjectOfType(typeof(slug_tutorial));
        static string Text => ((GUIText)GameObject.Find("text1").GetComponent(typeof(GUIText))).text;
        static Transform Player => GameObject.Find("Player").transform;
        static bool Falling => ((CharacterController)GameObject.Find("Player").GetComponent(typeof(CharacterController))).velocity.y < 0;
        static bool Grounded => ((CharacterController)GameObject.Find("Player").GetComponent(typeof(CharacterController))).isGrounded;

        /// <summary>The top of the track under a point, or null over a gap.</summary>
        static float? Floor(float z) => Engine.Roots.Where(g => g.name == "Segment(Clone)" && g.activeSelf)
            .Select(g => g.transform.position).Where(p => System.Math.Abs(p.z - z) <= 20).Select(p => (float?)p.y).DefaultIfEmpty(null).Max();

        /// <summary>
        /// Plays as the instructions ask: holds to run, lets go to jump where the track drops
        /// ahead, and holds in the air to land when asked to.
        /// </summary>
        static void Step(Play play, ref bool holding)
        {
            float z = Player.position.z, y = Player.position.y - 1;
            float? here = Floor(z), ahead = Floor(z + 30);
            bool asked = Text == GUI_Service.getString(GUI_Service.StringEnum.TUT_LAND_AND_JUMP) || Text == GUI_Service.getString(GUI_Service.StringEnum.TUT_JUMP);
            // A jump is also chosen when the floor 30 units ahead is missing or lies more than 20
            // below this one; for example, here 0 and ahead -25 gives a jump.
            bool jump = Grounded && (asked || here.HasValue && (!ahead.HasValue || ahead < here - 20));
            // In the air, Action is held when the text asks for a landing, or when falling with
            // the floor 20 ahead less than 15 units below y.
            bool hold = Grounded ? !jump : Text == GUI_Service.getString(GUI_Service.StringEnum.TUT_LAND_ON_THE_NEXT_PLATFORM) || (Falling && Floor(z + 20) is float f && y - f < 15);
            // Press and release are only sent when the wanted state changes.
            if (hold != holding) play.Do(hold ? "press Action" : "release Action");
            holding = hold;
            play.Do("frames 1");
        }

        [Fact]
        public void TheTutorialIsPlayedThroughItsStepsAndReturnsToTheMenu()
        {
            using var play = new Play("MENU_MOBILE", before: p => PlayerPrefs.SetInt("Tutorial", 0));
            play.Do("frames 30", "tap Action", "wait 2", "click Play", "wait 1");
            Assert.Equal("TUTORIAL", play.Scene);
            Assert.True(play.Shows("Hold any button to run"));
            bool holding = false;
            var stages = new System.Collections.Generic.List<int>();
            // This caps the loop at 14400 frames.
            for (int i = 0; i < 60 * 240 && play.Scene == "TUTORIAL"; i++)
            {
                // A stage is only recorded when it differs from the last one, so the list is the
                // order of distinct stages.
                if (stages.Count == 0 || stages[stages.Count - 1] != Lesson.tutorialStage) stages.Add(Lesson.tutorialStage);
                Step(play, ref holding);
            }
            Assert.True(play.Scene == "MENU_MOBILE", string.Join(",", stages));
            Assert.Equal(new[] { 0, 1, 2 }, stages.Take(3));
            Assert.Contains(999, stages);
            Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
            Assert.Equal(1, PlayerPrefs.GetInt("welldone"));
            play.Do("frames 3");
            Assert.True(play.Open("PLAY"));
        }

        [Fact]
        public void AFallRepeatsTheCurrentStep()
        {
            using var play = new Play("TUTORIAL");
            // Action is never released, so the player runs without jumping.
            play.Do("frames 2", "press Action");
            for (int i = 0; i < 6000 && Lesson.tutorialStage != 2; i++) play.Do("frames 1");
            Assert.Equal(2, Lesson.tutorialStage);
            for (int i = 0; i < 6000 && Lesson.tutorialStage == 2; i++) play.Do("frames 1");
            Assert.Equal(21, Lesson.tutorialStage);
            // Stage 21 is only checked once the player has fallen below -40.
            Assert.True(Player.position.y < -40);
            for (int i = 0; i < 600 && Lesson.tutorialStage == 21; i++) play.Do("frames 1");
            Assert.Equal(2, Lesson.tutorialStage);
        }
    }
}
