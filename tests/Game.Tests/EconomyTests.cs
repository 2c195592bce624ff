/*
 * Tests money, the day clock and its daily report, loans, research upgrades, paid wall colours,
 * and bankruptcy with its score post. Each test runs the game scene through Play, seeded with
 * PlayerPrefs tuples such as CompanyMoney, DayTime and CompanyLevel. DayTime is set at or just
 * below 1440 wherever a test needs the day to roll over within a few frames. Several tests call
 * resources.AddMoney and buy directly and then restart the scene to check what was saved. The
 * bankruptcy test runs a ScoreBoardServer on a free loopback port and points the game at it
 * through SCORE_SERVER.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ScoreServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests {
    public class EconomyTests {
        /// <summary>
        /// The company's resources component on Player is looked up again on every read, which
        /// matters after a Restart.
        /// </summary>
        static resources Company => Get<resources>("Player");

        [Fact]
        public void EpicCompanyKeepsItsLedgerAcrossARestart() {
            using Play play = new Play("game", ("CompanyName", "Acme"), ("CompanyMode", 2), ("CompanyLevel", 1));
            play.Do("frames 1");
            Assert.Equal("$10,000", Text("Canvas/Money"));
            Assert.Equal(new Color(1, 0, 0), Get<Image>("Background0").color);
            Assert.True(Object("PoliceCarEpic").activeSelf && Object("FireTruck").activeSelf && Object("DefendButton").activeSelf);
            Assert.Contains("audio: epic_mode_music, playing", play.Do("show Main Camera"));
            Company.AddMoney(500);  // a worker's click
            Company.buy(4500);      // an office
            // 10,000 + 500 − 4,500 = 6,000, and Loan50 adds 50,000, giving $56,000. The daily
            // income still reads 500 afterwards, so the loan isn't counted in it.
            play.Do("click Loans", "click Loan50");
            Assert.Equal("$56,000", Text("Canvas/Money"));
            play.Restart("game");
            play.Do("frames 1");
            Assert.Equal("$56,000", Text("Canvas/Money"));
            // The score and both daily totals come back from the save.
            Assert.Equal("10", Text("Score/Text"));
            Assert.Equal((500, 4500), (Company.totalIncomeDaily, Company.totalSpentDaily));
        }

        [Fact]
        public void TheClockRunsTheDayAndReportsIt() {
            using Play play = new Play("game", ("CompanyName", "Acme"));
            play.Do("frames 1");
            // The clock starts at 6:40 and reads 7:00 after 101 more frames, at which point the
            // sun's intensity is 0.7.
            Assert.Equal("6:40", Text("Time"));
            play.Do("frames 101");
            Assert.Equal("7:00", Text("Time"));
            Assert.Equal(0.7f, Get<Light>("Sun").intensity, 2);
            Company.AddMoney(300);
            Company.buy(100);
            // At speed 3, 1710 frames reach the end of day 1. The report shows $300 income less
            // $100 spent as a $200 total, and the score as 160.
            play.Do("slide SpeedSlider 3", "frames 1710");
            Assert.Equal("DAY 1", Text("Day"));
            Assert.Equal("- $100", Text("DailyWindow/Spent"));
            Assert.Equal("$300", Text("DailyWindow/Income"));
            Assert.Equal("$200", Text("DailyWindow/Total"));
            Assert.Equal("160", Text("Score/Text"));
            play.Do("click CloseDaily");
            Assert.False(Object("DailyWindow").activeSelf);
            // Closing the report leaves no TotalIncomeDaily pref behind.
            Assert.False(PlayerPrefs.HasKey("TotalIncomeDaily"));
        }

        [Fact]
        public void ADaysSpendingWithNoIncomeIsReportedAfterARestart() {
            using Play play = new Play("game", ("CompanyName", "Acme"), ("DayTime", 1430f));
            play.Do("frames 1", "click OfficeButton", "point Plate0", "press left");
            play.Restart("game");
            play.Do("frames 60");
            Assert.Contains("Spent: - $4,500", play.Do("show DailyWindow"));
        }

        [Fact]
        public void BankruptcyPostsTheScoreAndEndsTheGame() {
            ScoreBoardServer server = new ScoreBoardServer();
            // Binding port 0 on loopback lets the OS pick a free port, which is read and then
            // released so the server can take it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server.Start(port);
            // SCORE_SERVER tells the game where to post the score. The finally block clears it so
            // later tests don't see it.
            Environment.SetEnvironmentVariable("SCORE_SERVER", server.Prefix);
            try {
                using Play play = new Play("game", ("CompanyName", "Acme"), ("CompanyMoney", -5000), ("CompanyScore", 320));
                play.Do("frames 1");
                // At -$5,000 the bankrupt window opens on the first frame.
                Assert.True(Object("BankruptWindow").activeSelf);
                Assert.Equal("-$5,000", Text("Canvas/Money"));
                // After 1400 frames the scene is still "game". The loop then steps one frame at a
                // time, sleeping 5 ms between steps, up to 500 times, until the scene becomes
                // "gameover", so real time passes as well as frames.
                play.Do("frames 1400");
                Assert.Equal("game", play.Do("scene"));
                for (int i = 0; i < 500 && play.Do("scene") == "game"; i++) {
                    play.Do("frames 1");
                    Thread.Sleep(5);
                }
                Assert.Equal("gameover", play.Do("scene"));
                // The server shows the posted name and score separated by a tab.
                Assert.Equal("Acme\t320", server.Display());
            } finally {
                Environment.SetEnvironmentVariable("SCORE_SERVER", null);
                server.Stop();
            }
        }

        [Fact]
        public void ALoanIsTakenAtItsLevelAndPaidBackDaily() {
            using Play play = new Play("game", ("CompanyName", "Acme"), ("CompanyLevel", 1), ("DayTime", 1439f));
            play.Do("frames 1", "click Loans");
            // At level 1, Loan100 is not interactable. Shell.Run is used so the refusal text can
            // be checked.
            Assert.Contains("not interactable", play.Shell.Run("click Loan100"));
            play.Do("click Loan50");
            // Loan50 adds $50,000 to the $10,000 and records a debt of $55,000, which is 10% more
            // than the loan.
            Assert.Equal("$60,000", Text("Canvas/Money"));
            Assert.Equal("DEBT: $55,000", Text("Loan50/Price"));
            // From DayTime 1439, the day rolls over within these frames, and the first $5,500
            // payment comes off both the debt and the money. The Loan50 pref then holds 5,500.
            play.Do("frames 10");
            Assert.Equal("DEBT: $49,500", Text("Loan50/Price"));
            Assert.Equal("- $5,500", Text("DailyWindow/Spent"));
            Assert.Equal("$54,500", Text("Canvas/Money"));
            Assert.Equal(5500, PlayerPrefs.GetInt("Loan50"));
        }

        [Fact]
        public void StudiesRunResumeAndFinish() {
            using Play play = new Play("game", ("CompanyName", "Acme"), ("UpgradingCompanySize", 11990), ("UpgradingHeight", 2990));
            // UpgradeCompany starts the study. After 10 frames, the UpgradingCompany pref is 10,
            // the Research pref is 1, and the expansion panel and first height level are shown.
            play.Do("frames 1", "click Research", "click UpgradeCompany", "frames 10");
            Assert.True(Object("CompanyExpansion").activeSelf);
            Assert.True(Object("HeightLevel1").activeSelf);
            Assert.Equal(1, PlayerPrefs.GetInt("Research"));
            Assert.Equal("UPRADE BUILDHEIGHT", Text("UpgradeHeight/Price"));
            Assert.Equal(10, PlayerPrefs.GetInt("UpgradingCompany"));
            Get<research>("Player").AddUpgradePoints(5980);  // a researcher's clicks
            play.Do("frames 10");
            // The added points complete level 1, which shows in the level text, the slogan, the
            // fireworks, a 0.2 fill on Progress1 and an enabled Loan50 button.
            Assert.Equal(1, PlayerPrefs.GetInt("CompanyLevel"));
            Assert.Equal("LEVEL 1", Text("Canvas/Level"));
            Assert.Equal("The first steps..", Text("UpgradeSign/SignSlogan"));
            Assert.True(Get<ParticleSystem>("Fireworks").isPlaying);
            Assert.Equal(0.2f, Get<Image>("Progress1").fillAmount, 3);
            Assert.True(Get<Button>("Loan50").interactable);
        }

        [Fact]
        public void PaidColoursRecolourTheWallAndNeedTheMoney() {
            Color blue = new Color(0, 0.39f, 0.96f);
            using Play play = new Play("game", ("CompanyName", "Acme"), ("CompanyMoney", 30000));
            // The office leaves $25,500, and ColorBlue takes $25,000 of it.
            play.Do("frames 1", "click OfficeButton", "point Plate0", "press left", "frames 1", "click ColorBlue");
            Assert.Equal("$500", Text("Canvas/Money"));
            Assert.Equal(1, PlayerPrefs.GetInt("CompanyColor"));
            Assert.Equal(blue, Get<MeshRenderer>("Floor0").materials[0].color);
            Assert.Equal(blue, Get<playerCamera>("CameraRig").wall.color);
            // With $500 left, no other colour can be bought, either before or after the restart,
            // and the blue wall is restored.
            Assert.Contains("not interactable", play.Shell.Run("click ColorRed"));
            play.Restart("game");
            play.Do("frames 2");
            Assert.Contains("not interactable", play.Shell.Run("click ColorGreen"));
            Assert.Equal("$500", Text("Canvas/Money"));
            Assert.Equal(blue, Get<MeshRenderer>("Floor0").materials[0].color);
        }

        [Fact]
        public void TheDayRollsOverFromAnyLateTimeAndTheReportClosesItself() {
            using Play play = new Play("game", ("CompanyName", "Acme"), ("DayTime", 1440f));
            play.Do("frames 1");
            Assert.Equal("DAY 1", Text("Day"));
            Assert.Equal(1, PlayerPrefs.GetInt("CurrentDay"));
            play.Do("frames 749");
            Assert.True(Object("DailyWindow").activeSelf);
            play.Do("frames 1");
            Assert.False(Object("DailyWindow").activeSelf);
        }

        [Fact]
        public void LoansFollowTheLevelAndEndWhenRepaid() {
            using Play play = new Play("game", ("CompanyName", "Acme"), ("CompanyLevel", 5), ("Loan100", 108000), ("DayTime", 1439.5f));
            play.Do("frames 1", "click Loans");
            Assert.Equal("Unavailable", Text("Loan50/Price"));
            Assert.Equal("LOCKED", Text("Loan1000/Price"));
            play.Do("frames 2");
            Assert.False(PlayerPrefs.HasKey("Loan100"));
            Assert.False(Company.isLoaning);
            Assert.True(Get<Button>("Loan50").interactable && Get<Button>("Loan100").interactable);
            Assert.False(Get<Button>("Loan1000").interactable);
        }

        [Fact]
        public void LastStudiesUnlockAllAndTheFactoryStage() {
            using Play play = new Play("game", ("CompanyName", "Acme"), ("Research", 1), ("UpgradingHeight", 5990), ("CompanyLevel", 4), ("UpgradingCompany", 29990));
            play.Do("frames 10");
            Assert.True(Object("HeightLevel2").activeSelf);
            Assert.Equal("ALL UNLOCKED", Text("UpgradeHeight/Price"));
            Assert.False(Get<Button>("UpgradeHeight").interactable);
            // Choosing Progress2 under Business sets BusinessType 2 and enables the factory stage.
            // The crane button is still enabled after the restart.
            play.Do("click Business", "click Progress2");
            Assert.Equal(2, PlayerPrefs.GetInt("BusinessType"));
            Assert.True(Get<Button>("FactoryButton").interactable && Object("TrainLight").activeSelf);
            play.Restart("game");
            play.Do("frames 1");
            Assert.True(Get<Button>("CraneButton").interactable);
            Assert.Equal("ALL UNLOCKED", Text("UpgradeHeight/Price"));
        }

        [Fact]
        public void BankruptcyStartsBelowMinus200AndALoanEndsIt() {
            using Play play = new Play("game", ("CompanyName", "Acme"), ("CompanyMoney", -200), ("CompanyLevel", 1));
            play.Do("frames 2");
            Assert.False(Object("BankruptWindow").activeSelf);
            Company.buy(1);
            play.Do("frames 2", "click SaveMe");
            Assert.True(Object("BankruptWindow").activeSelf);
            // The game-over slider reads 0.14 here. Taking Loan50 closes the window and resets the
            // slider to 0, and SaveMe stays hidden after the restart.
            Assert.Equal(0.14f, Get<Slider>("GameOverSlider").value, 3);
            play.Do("click Loans", "click Loan50", "frames 1");
            Assert.False(Object("BankruptWindow").activeSelf);
            Assert.Equal(0, Get<Slider>("GameOverSlider").value);
            play.Restart("game");
            play.Do("frames 1");
            Assert.False(Object("SaveMe").activeSelf);
        }
    }
}
