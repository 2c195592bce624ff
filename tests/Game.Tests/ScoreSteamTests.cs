/*
 * Checks the online leaderboard and score posting against a score server run in the same process,
 * and checks the Steam greeting and achievements. The constructor picks a free loopback port and
 * points the game at it through SCORE_SERVER. Only tests that call Start get a live server, so the
 * others meet a refused connection. Dispose stops the server and clears both environment variables
 * for the next test.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using ScoreServer;
using Steamworks;
using UnityEngine;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests {
    /// <summary>Online scores against the score server started in-process on a free port, and Steam.</summary>
    public sealed class ScoreSteamTests : IDisposable {
        /// <summary>
        /// One server per test instance. It does not listen until a test calls Start with the
        /// chosen port.
        /// </summary>
        readonly ScoreBoardServer server = new ScoreBoardServer();
        readonly int port;

        public ScoreSteamTests() {
            // Binding to port 0 lets the operating system pick a free port. The port is read back
            // and the listener released before the server takes it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // The game reads this variable to reach the server.
            Environment.SetEnvironmentVariable("SCORE_SERVER", "http://127.0.0.1:" + port);
        }

        public void Dispose() {
            server.Stop();
            Environment.SetEnvironmentVariable("SCORE_SERVER", null);
            Environment.SetEnvironmentVariable("STEAM_PERSONA", null);
        }

        /// <summary>
        /// Adds a score straight to the server with the same hash the game sends: the MD5 of name,
        /// score and secret key joined. The test fails if the server refuses it.
        /// </summary>
        void Post(string name, int score) =>
            Assert.True(server.AddScore(name, "" + score, ScoreBoardServer.Md5(name + score + ScoreBoardServer.SecretKey)));

        /// <summary>
        /// Negative money makes the company bankrupt. Its 800 score is what game over posts.
        /// </summary>
        static Play Bankrupt() => new Play("game", ("CompanyName", "Gamma Inc"), ("CompanyScore", 800), ("CompanyMoney", -1000));

        [Fact]
        public void LeaderboardShowsTheServersRowsAndGameOverPostsTheScore() {
            server.Start(port);
            using Play play = Bankrupt();
            Transform panel = Object("ScoreBoardPanel").transform;
            // Builds each row as "number name score" from the row's three texts, in child order.
            string[] Rows() => Enumerable.Range(0, panel.childCount).Select(i => panel.GetChild(i).GetComponent<scoreBoard>())
                .Select(r => r.number.text + " " + r.companyName.text + " " + r.scoreText.text).ToArray();
            play.Do("frames 1", "click Leaderboard", "frames 1", "click CloseLeaderboard");
            Assert.Empty(Rows());  // no scores yet
            Post("Beta Corp", 500);
            Post("Acme", 1200);
            play.Do("click Leaderboard", "frames 1");
            // Rows are ranked by score, highest first, with thousands separators.
            Assert.Equal(new[] { "1 Acme 1,200", "2 Beta Corp 500" }, Rows());
            play.Do("click CloseLeaderboard", "click Leaderboard", "frames 1");
            // Reopening the board does not duplicate the two rows.
            Assert.Equal(2, panel.childCount);
            // A higher score posted meanwhile replaces the board at the next opening.
            Post("Delta", 2000);
            play.Do("click CloseLeaderboard", "click Leaderboard", "frames 1");
            Assert.Equal(new[] { "1 Delta 2,000", "2 Acme 1,200", "3 Beta Corp 500" }, Rows());
            // Moving the game-over slider to 100 ends the bankrupt game.
            play.Do("click CloseLeaderboard", "slide GameOverSlider 100", "frames 1");
            Assert.Equal("gameover", play.Do("scene"));
            // The score posted at game over, Gamma Inc with 800, is ranked among the others on the
            // server.
            Assert.Equal("Delta\t2000\nAcme\t1200\nGamma Inc\t800\nBeta Corp\t500", server.Display());
        }

        [Fact]
        public void WithTheServerDownTheErrorIsPrintedAndTheGameStillEnds() {
            using Play play = Bankrupt();
            // With no server started, the leaderboard stays empty.
            play.Do("frames 1", "click Leaderboard", "frames 1");
            Assert.Equal(0, Object("ScoreBoardPanel").transform.childCount);
            play.Do("slide GameOverSlider 100", "frames 1");
            // Both the fetch and the post failures are logged, and the game still reaches its
            // game-over scene.
            Assert.Contains(play.Log, l => l.StartsWith("There was an error getting the high score: "));
            Assert.Contains(play.Log, l => l.StartsWith("There was an error posting the high score: "));
            Assert.Equal("gameover", play.Do("scene"));
        }

        [Fact]
        public void TheServerRefusesAScoreThatDoesNotMatchTheGamesHash() {
            server.Start(port);
            using Play play = new Play("game");
            // Takes the hash for score 100 from the game's own Md5Sum, so the check compares the
            // game's hash with the server's.
            string hash = Get<Md5SumScript>("Player").Md5Sum("Acme100" + ScoreBoardServer.SecretKey);
            string url = server.Prefix + "addscore.php?name=Acme&hash=" + hash + "&score=";
            // The same hash sent with score 999 does not match, and the server answers 403.
            Assert.Equal("403 Forbidden", new WWW(url + 999).error);
            Assert.Null(new WWW(url + 100).error);
            Assert.Equal("Acme\t100", server.Display());
        }

        [Fact]
        public void MenuGreetsThePersonaAndTenHiresUnlockAnAchievementThatStays() {
            // The persona name the Steam layer reports for this test.
            Environment.SetEnvironmentVariable("STEAM_PERSONA", "Tester");
            using Play play = new Play("menu", ("CompanyName", "Acme"));
            play.Do("frames 1");
            Assert.Equal("Hi Tester", Text("Hello"));
            play.Do("click NewGame", "frames 2");
            // Adds ten workers through the company directly instead of through hire clicks.
            for (int i = 0; i < 10; i++) Get<resources>("Player").AddWorker();
            play.Do("frames 2");
            // The unlock is logged exactly once.
            Assert.Single(play.Log, "Achievement 'ach_10_hires' unlocked!");
            play.Restart("game");
            play.Do("frames 3");
            // After the restart the achievement is still unlocked, and the log still holds only
            // the one unlock line.
            Assert.True(SteamUserStats.GetAchievement("ach_10_hires", out bool unlocked) && unlocked);
            Assert.Single(play.Log, "Achievement 'ach_10_hires' unlocked!");
            // The stand-in's user is not a special-edition account.
            Assert.Contains("Text: VERSION 1.0\n", play.Do("show Version"));
            // The signature object stays inactive for this user.
            Assert.Contains("active no", play.Do("show Signature"));
        }
    }
}
