/*
 * Drives hiring, daily routines, promotions, firing and persistence of office staff through typed
 * commands on the game scene. The Office helper opens a company with a bought office. Hire places
 * a role on a desk or area and returns the newest worker. Restart saves extra prefs before
 * reloading the same save. PastMidnight runs the clock into the next day with the random seed
 * chosen so the daily report sends no robot. Several tests speed time up threefold and wait with
 * Until, then check money, payments, tags and the saved per-worker keys, which are numbered from 1
 * in hire order.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests {
    public class StaffTests {
        /// <summary>
        /// The office's first two desks on the ground floor.
        /// </summary>
        const string Desk1 = "Floor0/OfficeDesk1", Desk2 = "Floor0/OfficeDesk2";

        /// <summary>A company with this much money, at this time of day, with an office on a right plate.</summary>
        static Play Office(int money, float time = 400, string plate = "Plate3") {
            // The office costs 4500, so Office(10000) leaves 5500 to spend.
            Play play = new Play("game", ("CompanyName", "Acme"), ("CompanyMoney", money), ("DayTime", time));
            play.Do("frames 1", "click OfficeButton", "point " + plate, "press left", "frames 1");
            return play;
        }

        /// <summary>
        /// Reads the company component afresh on each use, so it reflects the scene after a
        /// restart.
        /// </summary>
        static resources Company => Get<resources>("Player");
        static int Money => Company.money;

        /// <summary>Hires with the button on the spot, as the player does; the card comes 0.2 s later.</summary>
        static worker Hire(Play play, string button, string spot) {
            // Eleven frames cover the 0.2 s delay before the card appears.
            play.Do("click " + button, "point " + spot, "press left", "frames 11");
            // Returns the newest hired worker, or null when none exists. After a refused hire it
            // still returns an earlier worker if there is one, so refusal checks only work while
            // nobody has been hired.
            return Company.hiredWorkers.LastOrDefault()?.GetComponent<worker>();
        }

        /// <summary>Runs until the condition holds, at most the given frames.</summary>
        static bool Exists(string name) => Host.Shell.Find(name, false) != null;
        /// <summary>
        /// The sun's day timer. PastMidnight treats 1440 as the end of a day.
        /// </summary>
        static float Clock => Get<dayNight>("Sun").timer;

        [Fact]
        public void EachRoleIsHiredOnItsSpotChargedListedAndSaved() {
            using Play play = Office(30000);
            // The office worker, hired upstairs where no elevator goes, earns nothing meanwhile.
            (string button, string spot, int price, int type)[] roles = {
                ("ResearcherButton", Desk1, 850, 2), ("JanitorButton", Desk2, 320, 3), ("GuardButton", "GuardAreaRight", 4500, 5),
                ("ElectricianButton", "Floor0/Floor1/OfficeDesk1", 2650, 4), ("WorkerButton", "Floor0/Floor1/OfficeDesk2", 250, 1) };
            // n starts at 1 to match TotalWorkers and the numbered save keys of the nth hire.
            for (int n = 1; n <= roles.Length; n++) {
                var (button, spot, price, type) = roles[n - 1];
                // Before the fourth hire, adds a floor on Floor0 so the upper desks exist.
                if (n == 4) play.Do("click OfficeButton", "point Floor0", "press left");
                int before = Money;
                worker w = Hire(play, button, spot);
                // Each hire costs exactly its role's price, for example 850 for a researcher.
                Assert.Equal(before - price, Money);
                Assert.Same(Object(spot), w.office);
                // The count, the role type and the name are saved under the hire's number.
                Assert.Equal((n, type, w.workerName), (PlayerPrefs.GetInt("TotalWorkers"), PlayerPrefs.GetInt("WorkerType" + n), PlayerPrefs.GetString("Worker" + n + "Name")));
                // The saved position equals the worker's position right after hiring.
                Assert.Equal(w.transform.position, new Vector3(PlayerPrefs.GetFloat("Worker" + n + "x"), PlayerPrefs.GetFloat("Worker" + n + "y"), PlayerPrefs.GetFloat("Worker" + n + "z")));
            }
            // Every card is listed, so the list follows each worker.
            Assert.Equal(5, Company.workerList.Count);
            // Cards are listed in hire order with the same names as the hired workers.
            Assert.Equal(Company.hiredWorkers.Select(w => w.name), Company.workerList.Select(c => c.GetComponent<employeeInfo>().Name.text));
            Assert.Equal(5, Object("EmployeeContent").transform.childCount);
            // The third card, the guard's, labels its income ARRESTS.
            Assert.Equal("ARRESTS", Company.workerList[2].GetComponent<employeeInfo>().TotalIncome.transform.parent.GetComponent<UnityEngine.UI.Text>().text);
        }

        [Fact]
        public void TooLittleMoneyRefusesEveryHire() {
            using Play play = Office(4500 + 249);
            // Escape leaves placement after each refused hire.
            foreach (string button in new[] { "WorkerButton", "ResearcherButton", "JanitorButton", "ElectricianButton" }) {
                Assert.Null(Hire(play, button, Desk1));
                play.Do("key Escape");
            }
            Assert.Null(Hire(play, "GuardButton", "GuardAreaRight"));
            // Refused hires charge nothing.
            Assert.Equal(249, Money);
            // Each of the five refusals spawns its own NotEnoughMoney popup.
            Assert.Equal(5, Engine.SceneObjects.Count(g => g.name == "NotEnoughMoney(Clone)"));
            Assert.False(PlayerPrefs.HasKey("TotalWorkers"));
        }

        [Fact]
        public void AWorkersDayRunsFromTheDeskToLunchHomeAndPayday() {
            using Play play = Office(40000, 560);
            worker w = Hire(play, "WorkerButton", Desk1);
            Vector3 desk = w.transform.position;
            // Five promotions through the card raise the worker to tier 5, costing 360 + 1600 +
            // 3600 + 6400 + 12800 = 24760.
            for (int i = 0; i < 5; i++) play.Do("click " + Card("Promote"));
            Assert.Equal(5, w.tier);
            int hired = Money;
            play.Do("slide SpeedSlider 3");
            play.Do("frames 70");
            // The hand's clicks on the desk's button earn money.
            Assert.True(w.totalIncome > 0);
            // Money grows by exactly what the worker earned.
            Assert.Equal(hired + w.totalIncome, Money);
            Assert.Equal(w.totalIncome, PlayerPrefs.GetInt("WorkerTotalIncome1"));
            // Lunch: the worker walks to its car and drives off, and comes back to its desk.
            play.Until(() => !w.gameObject.activeSelf, 500);
            Assert.True(Exists("WorkerCar(Clone)"));
            // The worker returns to exactly its desk position, and the car is removed.
            play.Until(() => w.gameObject.activeSelf && w.transform.position == desk, 800);
            Assert.False(Exists("WorkerCar(Clone)"));
            // Home: it drives off again; payday charges its salary once and fills its bin.
            play.Until(() => w.totalPayment > 0, 1000);
            play.Until(() => !w.gameObject.activeSelf, 1000);
            // The tier 5 salary is 560, charged once.
            Assert.Equal(560, PlayerPrefs.GetInt("WorkerTotalPayment1"));
            Assert.Equal(hired + w.totalIncome - 560, Money);
            Assert.True(Get<recycleBin>(Desk1 + "/RecycleBin").filled);
            Assert.True(Object(Desk1 + "/RecycleBin/Paper").activeSelf);
        }

        [Fact]
        public void ACarBackFromLunchWaitsForTheTrafficItMeets() {
            using Play play = Office(10000, 560);
            worker w = Hire(play, "WorkerButton", Desk1);
            play.Do("slide SpeedSlider 3");
            play.Until(() => !w.gameObject.activeSelf, 500);
            WorkerCar car = Get<WorkerCar>("WorkerCar(Clone)/Car");
            // Waits until the car is driving back to work.
            play.Until(() => car.AIGoToWork.enabled, 1500);
            // The player holds it on the street's lane, at its own depth, till a car of the street runs into it.
            Camera cam = Camera.main;
            // a and b span the street's lane at x 1, y 0.4, from z 0 to z 10. Screen depth changes
            // linearly along them, so interpolating finds the lane point at the car's own depth.
            // For example, a car depth halfway between the two gives (1, 0.4, 5).
            Vector3 a = new Vector3(1, 0.4f, 0), b = new Vector3(1, 0.4f, 10);
            float depth = cam.WorldToScreenPoint(car.transform.position).z, da = cam.WorldToScreenPoint(a).z;
            Vector3 at = a + (b - a) * ((depth - da) / (cam.WorldToScreenPoint(b).z - da));
            // Drags the car with the left button held to the lane point, written with invariant
            // formatting so decimals use dots.
            play.Do("slide SpeedSlider 1", "point WorkerCar(Clone)", "down left", "frames 1", FormattableString.Invariant($"point {at.x} {at.y} {at.z}"));
            // Met checks whether any Car-tagged collider overlaps the car's Box1 on x and z,
            // ignoring height.
            bool Met() => GameObject.FindGameObjectsWithTag("Car").Select(c => (o: c.GetComponent<Collider>().bounds, b: car.Box1.bounds))
                .Any(p => p.o.min.x <= p.b.max.x && p.o.max.x >= p.b.min.x && p.o.min.z <= p.b.max.z && p.o.max.z >= p.b.min.z);
            play.Until(Met, 600);
            // Two more frames show the cars are still touching.
            play.Do("frames 2");
            Assert.True(Met());
            // Meeting the traffic switches off the car's drive to work.
            Assert.False(car.AIGoToWork.enabled);
        }

        /// <summary>A part of the first card of the employee list.</summary>
        static string Card(string child) => "EmployeeContent/employeeInfo(Clone)/" + child;

        [Fact]
        public void TheWorkerWindowAndTheListPromoteFireAndClose() {
            using Play play = Office(10000);
            // The worker takes Desk1 and the researcher takes Desk2.
            worker w = Hire(play, "WorkerButton", Desk1), r = Hire(play, "ResearcherButton", Desk2);
            // The office worker's clicks go on earning.
            int start = Money - w.totalIncome;
            int money() => Money - w.totalIncome;
            play.Do("point " + w.name, "press right");
            // A tier 0 worker's first promotion costs 360.
            Assert.Equal((w.name, "TIER 0", "PROMOTE: $360"), (Text("WorkerName"), Text("CurrentPromotion"), Text("PromoteWorker/Text")));
            // A second click before the window's next refresh promotes again.
            play.Do("click PromoteWorker", "click PromoteWorker", "frames 1");
            // Two promotions cost 360 + 1600 = 1960.
            Assert.Equal((2, start - 1960, "TIER 2"), (w.tier, money(), Text("CurrentPromotion")));
            Assert.Equal(2, PlayerPrefs.GetInt("WorkerTier1"));
            play.Do("click CloseWorker");
            Assert.False(Object("WorkerWindow").activeSelf);
            // Firing takes 41 frames to remove the worker and closes the window.
            play.Do("point " + w.name, "press right", "click FireWorker", "frames 41");
            Assert.False(Object("WorkerWindow").activeSelf);
            // Firing charges nothing here.
            Assert.Equal(start - 1960, money());
            Assert.False(Exists(w.workerName));
            // The freed desk is tagged as a desk again.
            Assert.Equal("OfficeDesk", Object(Desk1).tag);
            Assert.False(PlayerPrefs.HasKey("Worker1Name"));
            // The researcher's card: promote, then kick.
            Assert.Single(Company.workerList);
            play.Do("click " + Card("Promote"));
            // The researcher's first promotion costs 560.
            Assert.Equal((1, start - 1960 - 560), (r.tier, money()));
            play.Do("click " + Card("Kick"), "frames 41");
            Assert.Empty(Company.workerList);
            Assert.Equal(0, Object("EmployeeContent").transform.childCount);
            Assert.False(PlayerPrefs.HasKey("WorkerType2"));
            // No workers are left in the count after the kick.
            Assert.Equal(0, PlayerPrefs.GetInt("CurrentWorkers"));
        }

        /// <summary>Drags the worker up and aside (at its own depth, as the mouse does) and lets it fall.</summary>
        static void Drop(Play play, worker w) {
            // Lifts 1.5 up and 1.5 deeper, then moves 3 to the left, and waits 60 frames for the
            // fall. Play's en-US culture keeps the numbers dotted.
            Vector3 at = w.transform.position, up = at + new Vector3(0, 1.5f, 1.5f);
            play.Do("point " + w.name, "down left", "frames 1", $"point {up.x} {up.y} {up.z}", "frames 1",
                $"point {up.x - 3} {up.y} {up.z}", "frames 1", "up left", "frames 60");
        }

        [Fact]
        public void ADroppedWorkerIsSadderLandsAndResignsWhenPickedUpTooOften() {
            using Play play = Office(10000);
            worker w = Hire(play, "WorkerButton", Desk1);
            int happiness = w.happiness;
            Drop(play, w);
            // One drop lowers happiness by 1 to 4.
            Assert.InRange(w.happiness, happiness - 4, happiness - 1);
            // While the worker is out, the desk is tagged OutOfOffice.
            Assert.Equal("OutOfOffice", Object(Desk1).tag);
            Assert.True(w.GetComponent<Rigidbody>().isKinematic);
            // The worker lands at a height of 0.5, to two decimal places.
            Assert.Equal(0.5f, w.transform.position.y, 2);
            // Drops again, up to six times, until the worker resigns.
            for (int i = 0; i < 6 && Exists(w.workerName); i++) Drop(play, w);
            Assert.False(Exists(w.workerName));
            Assert.Empty(Company.workerList);
            // Resigning removes the worker's saved keys and frees the desk.
            Assert.False(PlayerPrefs.HasKey("Worker1Gender"));
            Assert.Equal("OfficeDesk", Object(Desk1).tag);
            Assert.Equal(0, PlayerPrefs.GetInt("CurrentWorkers"));
        }

        /// <summary>Starts the company again at this time of day, with these saved besides.</summary>
        static void Restart(Play play, float time, params (string, object)[] prefs) {
            // DayTime is appended last, so it overrides any time given in prefs.
            Save(prefs.Append(("DayTime", time)).ToArray());
            play.Restart("game");
            play.Do("frames 1");
        }

        /// <summary>Runs into the next day. The daily report may send a robot, the events' part: the
        /// seed is set so that this report sends none.</summary>
        static void PastMidnight(Play play) {
            // Waits until the clock is within ten frames' worth of time of 1440.
            play.Until(() => Clock >= 1440 - 10 * Time.deltaTime, 5000);
            int seed = 1;
            // Tries seeds 1, 2 and so on until the first Range(0, 3) draw, which yields 0 to 2, is
            // not 2.
            for (; ; seed++) {
                UnityEngine.Random.InitState(seed);
                if (UnityEngine.Random.Range(0, 3) != 2) break;
            }
            // Reseeds with the chosen seed just before the frame that crosses midnight.
            UnityEngine.Random.InitState(seed);
            play.Do("frames 1");
            // One frame later the clock has wrapped below 1.
            Assert.True(Clock < 1);
        }

        [Theory]
        [InlineData("Plate3")]
        // On the left his way in passes his own desk.
        [InlineData("Plate0")]
        public void AJanitorEmptiesTheFullBinsOfItsBuildingAfterItsDrive(string plate) {
            using Play play = Office(10000, plate: plate);
            // A bin's fullness is saved under a key that includes the bin's world position.
            string bin = "RecycleBinFilled" + Object(Desk2 + "/RecycleBin").transform.position;
            // Restarts at time 1300 with Desk2's bin marked full.
            Restart(play, 1300, (bin, 1));
            Assert.True(Get<recycleBin>(Desk2 + "/RecycleBin").filled);
            worker w = Hire(play, "JanitorButton", Desk1);
            // Its shift ends at once (from 150): paid, it drives home and comes back in the morning.
            play.Do("slide SpeedSlider 3");
            play.Until(() => !w.gameObject.activeSelf, 400);
            // The janitor's pay is 85.
            Assert.Equal(85, PlayerPrefs.GetInt("WorkerTotalPayment1"));
            PastMidnight(play);
            // Each emptied bin adds 1 to the janitor's income.
            play.Until(() => w.totalIncome == 1, 500);
            // The emptied bin's key is removed from the save.
            Assert.False(PlayerPrefs.HasKey(bin));
            Assert.Equal(1, PlayerPrefs.GetInt("WorkerTotalIncome1"));
            Assert.Equal("BINS", Text(Card("IncomeCaption")));
            play.Do("frames 50");
            Assert.False(Object(Desk2 + "/RecycleBin/Paper").activeSelf);
            // After the rounds, the worker's saved position equals where it stands.
            Assert.Equal(new Vector3(PlayerPrefs.GetFloat("Worker1x"), PlayerPrefs.GetFloat("Worker1y"), PlayerPrefs.GetFloat("Worker1z")), w.transform.position);
        }

        [Theory]
        [InlineData("Plate3", Desk1, 1)]
        // On the left his way in passes Desk1: his own desk, or a broken one he is not heading for.
        [InlineData("Plate0", Desk1, 1)]
        [InlineData("Plate0", Desk2, 2)]
        public void AnElectricianRepairsTheBrokenDesksOfItsBuildingAfterItsDrive(string plate, string spot, int desks) {
            using Play play = Office(10000, plate: plate);
            // Take(desks) breaks only Desk2 for 1, or Desk2 and Desk1 for 2. Each key uses the
            // desk's world position.
            string[] broken = new[] { Desk2, Desk1 }.Take(desks).Select(d => "OfficeBroken" + Object(d + "/Desk").transform.position).ToArray();
            // The cast to object lets the pairs fit Restart's params array.
            Restart(play, 1300, broken.Select(k => (k, (object)1)).ToArray());
            Assert.True(Get<officeDesk>(Desk2 + "/Desk").broken);
            worker w = Hire(play, "ElectricianButton", spot);
            play.Do("slide SpeedSlider 3");
            play.Until(() => !w.gameObject.activeSelf, 400);
            PastMidnight(play);
            // Each repaired desk adds 1 to the electrician's income.
            play.Until(() => w.totalIncome == desks, 400);
            Assert.False(Get<officeDesk>(Desk2 + "/Desk").broken);
            Assert.True(Get<BoxCollider>(Desk2 + "/Desk/Button").enabled);
            Assert.All(broken, k => Assert.False(PlayerPrefs.HasKey(k)));
            Assert.Equal("REPAIRS", Text(Card("IncomeCaption")));
        }

        [Fact]
        public void AnElectricianIsPaidOnceOnHisLongWalkToHisCar() {
            using Play play = Office(10000, 400, "Plate5");
            worker w = Hire(play, "ElectricianButton", Desk1);
            play.Until(() => !w.gameObject.activeSelf, 1000);
            Assert.Equal(85, w.totalPayment);
            // 4500 for the office, 2650 to hire and 85 pay leave 2765 spent.
            Assert.Equal(10000 - 4500 - 2650 - 85, Money);
        }

        [Fact]
        public void AnUpperFloorWorkerIsPaidOnceOnHisLongWalkToHisCar() {
            // Hired late in the lunch hour, the lunch cloud stays half counted, so he leaves early.
            using Play play = Office(40000, 810, "Plate5");
            // Adds a floor for another 4500 and an elevator to Floor1 for 15000.
            play.Do("click OfficeButton", "point Floor0", "press left", "click ElevatorButton", "point Floor1", "press left");
            worker w = Hire(play, "WorkerButton", "Floor0/Floor1/OfficeDesk1");
            play.Do("slide SpeedSlider 3");
            play.Until(() => !w.gameObject.activeSelf, 1500);
            // 40000 - 9000 - 15000 - 250 - 85 = 15665, with the earnings taken out.
            Assert.Equal((85, 40000 - 4500 * 2 - 15000 - 250 - 85), (w.totalPayment, Money - w.totalIncome));
        }

        [Fact]
        public void AnUnhappyWorkerSetsAPlantOfHisBuildingOnFireOnHisWayHome() {
            using Play play = new Play("game", ("CompanyName", "Acme"), ("CompanyMoney", 20000), ("DayTime", 1200f), ("CompanyMode", 2));
            play.Do("frames 1", "click OfficeButton", "point Plate3", "press left", "frames 1");
            // Places two plants in the office's plant areas.
            play.Do("click Plant1", "point Floor0/PlantArea1", "press left", "click Plant1", "point Floor0/PlantArea2", "press left");
            worker w = Hire(play, "WorkerButton", Desk1);
            Assert.Equal(0, w.happiness);
            // Tired at once, he leaves with the dice set (seed 0) for sabotage.
            for (int i = 0; i < 400 && !w.AIsystem.enabled; i++) { UnityEngine.Random.InitState(0); play.Do("frames 1"); }
            // Waits until a plant's fire component reports it burning.
            play.Until(() => GameObject.FindGameObjectsWithTag("Plant").Any(p => p.GetComponent<fireObject>().OnFire), 400);
        }

        [Fact]
        public void AResearchersClicksAddResearchPoints() {
            using Play play = Office(10000);
            worker w = Hire(play, "ResearcherButton", Desk1);
            // Starts the company study, then closes the window.
            play.Do("click Research", "click UpgradeCompany", "click CloseResearch");
            int start = Engine.FrameCount;
            play.Do("frames 300");
            Assert.True(w.totalIncome > 0);
            // The study moves a step a frame, and by the researcher's points besides.
            Assert.Equal(Engine.FrameCount - start + w.totalIncome, PlayerPrefs.GetInt("UpgradingCompany"));
            Assert.Equal(w.totalIncome, PlayerPrefs.GetInt("WorkerTotalIncome1"));
            // With the height study running too, the points still go to the company study.
            play.Do("click Research", "click UpgradeHeight", "click CloseResearch", "frames 300");
            // With the height study running too, the points still go only to the company study.
            Assert.Equal(Engine.FrameCount - start + w.totalIncome, PlayerPrefs.GetInt("UpgradingCompany"));
            // The card shows the researcher's total as plain text.
            Assert.Equal(w.totalIncome.ToString(), Text(Card("IncomeCaption/TotalIncome")));
        }

        [Fact]
        public void AGuardIsPaidAtItsShiftEndAndDrivesHome() {
            using Play play = Office(10000);
            worker w = Hire(play, "GuardButton", "GuardAreaRight");
            // A hired guard switches off its area's collider.
            Assert.False(Get<BoxCollider>("GuardAreaRight").enabled);
            play.Until(() => !w.gameObject.activeSelf, 1000);
            // The guard's pay is 580: 10000 - 4500 - 4500 - 580 = 420.
            Assert.Equal((580, 10000 - 4500 - 4500 - 580), (PlayerPrefs.GetInt("WorkerTotalPayment1"), Money));
            // After the shift the guard area is tagged OutOfOffice.
            Assert.Equal("OutOfOffice", Object("GuardAreaRight").tag);
            Assert.True(Exists("WorkerCar(Clone)"));
        }

        [Fact]
        public void WorkersComeBackAtTheirDesksWithTheirStatsAfterARestart() {
            using Play play = Office(10000);
            worker w = Hire(play, "WorkerButton", Desk1);
            Hire(play, "WorkerButton", Desk2);
            // The second card's kick, as the click command does.
            Company.workerList[1].transform.Find("Kick").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            // Promotes the first card, which is w, and lets it earn for 100 frames.
            play.Do("click " + Card("Promote"), "frames 100");
            (string name, Vector3 at, int income) = (w.workerName, w.transform.position, w.totalIncome);
            play.Restart("game");
            play.Do("frames 2");
            worker back = Get<worker>(name);
            Assert.Single(Company.hiredWorkers);
            // Position, tier 1 and income all come back as saved.
            Assert.Equal((at, 1, income), (back.transform.position, back.tier, back.totalIncome));
            Assert.Same(Object(Desk1), back.office);
            Assert.Equal(name, Text(Card("Name")));
            // TotalWorkers still counts both hires, while CurrentWorkers counts only the one left.
            Assert.Equal((2, 1), (PlayerPrefs.GetInt("TotalWorkers"), PlayerPrefs.GetInt("CurrentWorkers")));
            play.Do("frames 100");
            Assert.True(back.totalIncome > income);
        }

        [Fact]
        public void PromotionsChargeTheLadderOfPricesUpToTierFive() {
            using Play play = Office(40000);
            worker w = Hire(play, "WorkerButton", Desk1);
            play.Do("point " + w.name, "press right");
            // The price ladder for tiers 1 to 5. C0 in en-US formats 12800 as $12,800.
            int[] prices = { 360, 1600, 3600, 6400, 12800 };
            foreach (int price in prices) {
                int before = Money - w.totalIncome;
                Assert.Equal("PROMOTE: " + price.ToString("C0"), Text("PromoteWorker/Text"));
                play.Do("click PromoteWorker", "frames 1");
                Assert.Equal(before - price, Money - w.totalIncome);
            }
            // At tier 5 the button reads FULLY PROMOTED and is disabled.
            Assert.Equal((5, "FULLY PROMOTED"), (w.tier, Text("PromoteWorker/Text")));
            Assert.False(Get<UnityEngine.UI.Button>("PromoteWorker").interactable);
            // Tier 5 raises the saved salary to 560.
            Assert.Equal((5, 560), (PlayerPrefs.GetInt("WorkerTier1"), PlayerPrefs.GetInt("WorkerPayment1")));
        }

        [Fact]
        public void TooLittleMoneyRefusesPromotionAndFiring() {
            using Play play = Office(4500 + 850 + 30);
            worker w = Hire(play, "ResearcherButton", Desk1);
            play.Do("point " + w.name, "press right");
            // The researcher's 560 promotion can't be afforded, so the button shows the amount
            // needed.
            Assert.Equal("NEEDED: $560", Text("PromoteWorker/Text"));
            Assert.False(Get<UnityEngine.UI.Button>("PromoteWorker").interactable);
            // The fee to fire, (560 + 10..99) / 10, is checked, never charged.
            play.Do("click FireWorker", "frames 41");
            // The refused firing shows this message, and the worker stays.
            Assert.Equal(w.workerName + " is bringing in the money!", Get<TextMesh>("NotEnoughMoney(Clone)").text);
            Assert.True(Exists(w.workerName));
            Assert.Equal((30, 1), (Money, PlayerPrefs.GetInt("CurrentWorkers")));
            Assert.True(PlayerPrefs.HasKey("Worker1Name"));
        }
    }
}
