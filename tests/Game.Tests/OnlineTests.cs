/*
 * Checks the online features against a local score server that each test starts. The constructor
 * routes WWW through that server's loopback port, and Dispose clears the route and stops the
 * server. Online stores the server's global URL in prefs so that scenes use it. Tests cover login
 * and logoff, the boot login, notification data, session start and end, score pushes and rankings,
 * the high score panel and the portal user variable. They check drawn text, static game state and
 * the requests the server recorded.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Each test starts the score-server stand-in on a free loopback port and points WWW at it.</summary>
    public sealed class OnlineTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so each test gets its own server and
        /// port.
        /// </summary>
        readonly ScoreServer.Server server = new ScoreServer.Server();
        public OnlineTests() { WWW.Proxy = "http://127.0.0.1:" + server.Port; }
        public void Dispose() { WWW.Proxy = null; server.Dispose(); }

        /// <summary>
        /// Called from before callbacks, so the URL is saved into prefs before the scene starts.
        /// </summary>
        static void Online() => PlayerPrefs.SetString("GlobalUrl", ScoreServer.Server.GlobalUrl);

        static void Fill(Play play, int field, string text)
        {
            // The index counts only draws whose kind starts with "field", in draw order. A click 2
            // pixels inside the top-left corner focuses the field before the text is typed.
            var r = Engine.Drawn.Where(d => d.Kind.StartsWith("field")).ElementAt(field).Rect;
            play.Do($"click {r.x + 2} {r.y + 2}", "type " + text);
        }

        /// <summary>
        /// Ends on the online main menu; clicking Log in and waiting 2 seconds opens the LOGIN
        /// menu.
        /// </summary>
        static Play LoginMenu() => Play.MainMenu(p => Online()).Do("click Log in", "wait 2");

        [Fact]
        public void TheLoginMenuLogsInWithGoodCredentialsAndRefusesAWrongPassword()
        {
            using (var play = LoginMenu())
            {
                Assert.True(play.Open("LOGIN"));
                Fill(play, 0, "ada"); Fill(play, 1, "secret"); Fill(play, 2, "ada@example.org");
                play.Do("click Connect", "wait 1");
                Assert.Equal(LoginManager.LoginStatus.STATUS_LOGGED, LoginManager.status);
                Assert.True(play.Shows("ada Online"));
                Assert.Equal("ada", PlayerPrefs.GetString("name"));
                Assert.True(login_script.user_id_volatile > 0);
                // The server must never have received the password text in any request.
                Assert.DoesNotContain(server.Requests, r => r.Contains("secret"));
                play.Do("click Log off", "wait 1");
                Assert.False(LoginManager.IsLoggedIn());
            }
            // The second run uses the same server, which already knows ada, so a wrong password is
            // refused with the error status and its message.
            using (var play = LoginMenu())
            {
                Fill(play, 0, "ada"); Fill(play, 1, "wrong");
                play.Do("click Connect", "wait 1");
                Assert.Equal(LoginManager.LoginStatus.STATUS_ERROR, LoginManager.status);
                Assert.True(play.Shows("Username taken or wrong password"));
            }
        }

        [Fact]
        public void TheBootLoginKeepsTheUserIdAndOpensTheMenu()
        {
            // Name and password saved in prefs before LOGIN starts let the boot log in without any
            // input.
            using var play = new Play("LOGIN", before: p => { Online(); PlayerPrefs.SetString("name", "bob"); PlayerPrefs.SetString("password", "pw"); });
            play.Do("wait 0.5");
            Assert.True(login_script.user_id_volatile > 0);
            Assert.DoesNotContain(server.Requests, r => r.Contains("pw"));
            play.Do("wait 1");
            Assert.Equal("MAIN_MENU", play.Scene);
            var menu = play.Find("CurrentMenu");
            play.Do("wait 10");
            // Ten more seconds draw nothing in the "faccia" style, and the CurrentMenu object is
            // still the same instance.
            Assert.DoesNotContain(Engine.Drawn, d => d.Style == "faccia");
            Assert.Same(menu, play.Find("CurrentMenu"));
        }

        [Fact]
        public void TheNotificationGivesTheGlobalUrlAndThePrice()
        {
            using var play = new Play("SPLASH");
            play.Do("frames 3");
            // Within three frames SPLASH has fetched the global URL, price and message from the
            // server.
            Assert.Equal(ScoreServer.Server.GlobalUrl, PlayerPrefs.GetString("GlobalUrl"));
            Assert.Equal("[ $4.99 ]", Notification.price);
            Assert.Equal("Welcome back!", Notification.notification);
        }

        [Fact]
        public void WithoutTheServerTheNotificationFallsBack()
        {
            // With the route cleared no request reaches the server, so the scene keeps its
            // built-in URL.
            WWW.Proxy = null;
            using var play = new Play("SPLASH");
            play.Do("frames 3");
            Assert.Equal("http://scores.example/scoreshumble/", PlayerPrefs.GetString("GlobalUrl"));
        }

        /// <summary>A run of the level to its end by cleo, logged in; what the game printed.</summary>
        static string LoggedInRun(string level)
        {
            // Sets the level as current and difficulty 1 before the scene starts, so the pushed
            // session carries both.
            using var run = new Play(level, before: p => { Online(); PlayerPrefs.SetString("CurrentLevel", level); PlayerPrefs.SetInt("Difficulty", 1); });
            // Logs in as cleo through a LoginManager added by hand, before the first frame runs.
            var login = (LoginManager)new GameObject("login").AddComponent(typeof(LoginManager));
            login.Login("cleo", "pw", "");
            run.Do("frames 2", "press Action");
            var hud = (ShowEndGameHUD)UnityEngine.Object.FindObjectOfType(typeof(ShowEndGameHUD));
            // Polls in steps of 6 frames, at most 300 times (1800 frames), until the end-of-game
            // HUD is enabled; it does not fail if that never happens.
            for (int i = 0; i < 300 && !hud.enabled; i++) run.Do("frames 6");
            // Three more frames let the push and its reply be printed before the output is read.
            run.Do("frames 3");
            return run.Output.ToString();
        }

        [Fact]
        public void ALoggedInRunPushesItsSessionAndItsScoreAppearsInTheRankings()
        {
            string printed = LoggedInRun("CAVOUR");
            int score = LoadAndScore_mysql.punteggio;
            // The pushed query holds the level, difficulty 1, isHandsOn 1, isLevelComplete 0 and
            // the score the run left in punteggio.
            Assert.Contains("&level_id=CAVOUR&difficulty_id=1&isHandsOn=1&isLevelComplete=0&score=" + score + "&", printed);
            Assert.Contains("Push ok", printed);
            // The end time is compared only down to the hour, URL-escaped as the game sends it.
            Assert.Contains("&session_end_local=" + WWW.EscapeURL(DateTime.Now.ToString("yyyy/MM/dd HH")), printed);
            using var play = Play.MainMenu(p => Online());
            play.Do("click Records", "wait 2", "click Rankings", "wait 1", "click Cosenz", "wait 1");
            Assert.True(play.Open("RANKINGS"));
            var ranking = GUIScoreOnline.Instance;
            Assert.Equal("", ranking.error);
            // No error and exactly one entry: the run just pushed.
            Assert.Equal(1, ranking.leaderboardEntryCount);
            Assert.Contains(Engine.Drawn, d => d.Text == "cleo\n");
            // Names and scores are drawn as separate texts, each ending in a newline.
            Assert.Contains(Engine.Drawn, d => d.Text == score + "\n");
        }

        [Fact]
        public void AMobileRankingsLabelListsTheScoresOfItsOwnLevel()
        {
            LoggedInRun("ENDLESS1");
            using var play = new Play("MENU_MOBILE", mobile: true, before: p => { Online(); PlayerPrefs.SetInt("Tutorial", 1); PlayerPrefs.SetInt("Difficulty", 1); });
            play.Do("frames 30", "touch 600 400", "wait 2", "click Records", "wait 2", "click Rankings", "wait 2");
            // The mobile rankings must show the "Endless 1" label and list cleo, whose run was on
            // ENDLESS1.
            Assert.True(play.Shows("Endless 1"));
            Assert.Contains(Engine.Drawn, d => d.Text == "cleo\n");
        }

        [Fact]
        public void TheHighScorePanelSendsAScoreAndLoadsTheList()
        {
            using var play = new Play("SCORES");
            // Sends a score, then loads the list; each step gets half a second for its request.
            play.Do("frames 2", "click SEND SCORE", "wait 0.5", "click LOAD SCORE", "wait 0.5");
            Assert.Contains(Engine.Drawn, d => d.Kind == "guitext" && d.Text == "player1 1000");
        }

        [Fact]
        public void ThePortalPageGivesTheGameItsUser()
        {
            // The variable packs id, name and token separated by bars; LOGIN must read name kim
            // and id 42. It is cleared in finally so later tests do not see it.
            Environment.SetEnvironmentVariable("KONGREGATE_USER", "42|kim|token");
            try
            {
                using var play = new Play("LOGIN");
                Assert.Equal("kim", KongregateAPI.username);
                Assert.Equal(42, ((KongregateAPI)UnityEngine.Object.FindObjectOfType(typeof(KongregateAPI))).userId);
            }
            finally { Environment.SetEnvironmentVariable("KONGREGATE_USER", null); }
        }

        [Fact]
        public void ASessionIsOpenedAndGetsItsId()
        {
            using var play = new Play("LOGIN", before: p => Online());
            play.Do("wait 0.6"); // the lookup may beat the session it looks for; it asks again half a second later
            Assert.True(Startsession.current_sessionid > 0);
            play.Do("click Click", "frames 2");
            Assert.Contains("&session_end_local=" + WWW.EscapeURL(DateTime.Now.ToString("yyyy/MM/dd HH")), play.Output.ToString());
            var session = (Startsession)UnityEngine.Object.FindObjectOfType(typeof(Startsession));
            // Asks for the session id of user 99 directly; within 0.4 s exactly one request with
            // user_id=99 must reach the server.
            session.StartCoroutine(session.getSessionID(99, DateTime.Now));
            play.Do("wait 0.4");
            Assert.Single(server.Requests, r => r.Contains("user_id=99"));
        }
    }
}
