using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests {
    public class EventTests {
        /// <summary>An epic company at its daily report with $20,000, where the player has done the commands
        /// (a guard hired, a worker), and a turret saved on platform 0 or 1 (none for -1).</summary>
        static Play EpicNight(int platform, params string[] commands) {
            var prefs = new List<(string, object)> { ("CompanyName", "Acme"), ("CompanyMode", 2), ("DayTime", 1439.9f), ("CompanyMoney", 20000) };
            if (platform >= 0)
                prefs.AddRange(new (string, object)[] { ("PlacedTurret0", 0), ("PlacedTurretPositionX0", platform == 0 ? -13.5f : -4f),
                    ("PlacedTurretPositionY0", 0f), ("PlacedTurretPositionZ0", platform == 0 ? -12.5f : -10f) });
            Play play = new Play("game", prefs.ToArray());
            play.Do("frames 2");
            play.Do(commands);
            if (platform >= 0) Select(play);
            return play;
        }

        static readonly string[] Guard = { "click GuardButton", "point GuardAreaLeft", "press left" };

        /// <summary>Selecting the turret is a click, which fires a shot: it flies off before anything comes.</summary>
        static void Select(Play play) => play.Do("point turret(Clone)", "press left", "frames 60");

        /// <summary>Closes the daily report with the dice set: seed 218 sends one UFO, over the left guard area;
        /// seed 4 one dinosaur; seed 5 the intruder alone.</summary>
        static void Attack(Play play, int seed) {
            UnityEngine.Random.InitState(seed);
            play.Do("click CloseDaily");
        }

        static float Elevation(Vector3 v) => (float)(Math.Atan2(v.y, new Vector3(v.x, 0, v.z).magnitude) * 180 / Math.PI);

        /// <summary>Holds fire at the target, following it with the mouse and moving the barrel toward it with
        /// "Mouse Y" (up lowers it), till it is gone: a shot is due 0.8 s after the button goes down, and again
        /// each 0.82 s while it is held (100 frames: 3 shots, 340: 9, 40: 1).</summary>
        static void Burst(Play play, string target, int frames) {
            Transform muzzle = Object("turret(Clone)/Base/Barrel/Spawn").transform;
            play.Do("point " + target, "down left");
            for (int i = 0; i < frames && Host.Shell.Find(target, false) != null; i++) {
                float high = Elevation(muzzle.forward) - Elevation(Object(target).GetComponent<Collider>().bounds.center - muzzle.position);
                play.Do("point " + target, Math.Abs(high) < 1 ? "frames 1" : FormattableString.Invariant($"axis Mouse Y {Math.Clamp(high / 3, -0.9f, 1.9f)}"));
            }
            play.Do("up left", "frames 150");
        }

        [Fact]
        public void AUfoTakesTheGuardUnderTheSearchlightAndATurretShootsItDown() {
            using Play play = EpicNight(-1, Guard);
            GameObject guard = Get<resources>("Player").hiredWorkers[0];
            play.Do("click TurretButton", "point TurretPlatform0", "frames 1", "press left");
            Assert.Equal("$5,000", Text("Canvas/Money"));
            Assert.Equal(-12.5f, PlayerPrefs.GetFloat("PlacedTurretPositionZ0"));
            Select(play);
            Assert.True(Object("turret(Clone)/Circle").activeSelf);
            Attack(play, 218);
            play.Do("frames 100");
            Assert.True(Object("Searchlight/Beam").activeSelf);
            play.Until(() => guard.GetComponent<Animator>().GetBool("picked"), 400);
            play.Until(() => guard == null, 600);
            Assert.Empty(Get<resources>("Player").hiredWorkers);
            Assert.EndsWith("has been taken by aliens!", Get<TextMesh>("NotEnoughMoney(Clone)").text);
            Burst(play, "ufo(Clone)/UfoBase", 170);
            Assert.Null(Host.Shell.Find("ufo(Clone)", false));
            Assert.Equal(1, PlayerPrefs.GetInt("TotalUfos"));
        }

        [Fact]
        public void FourHitsBringAUfoDown() {
            using Play play = EpicNight(0, Guard);
            Attack(play, 218);
            play.Until(() => Object("ufo(Clone)/Beam").activeSelf, 600);
            Burst(play, "ufo(Clone)/UfoBase", 100);
            Assert.NotNull(Object("ufo(Clone)"));
            Assert.False(PlayerPrefs.HasKey("TotalUfos"));
            Burst(play, "ufo(Clone)/UfoBase", 40);
            Assert.Null(Host.Shell.Find("ufo(Clone)", false));
            Assert.Equal(1, PlayerPrefs.GetInt("TotalUfos"));
        }

        [Fact]
        public void AUfoThatHasTakenAWorkerLiftsTheNext() {
            using Play play = new Play("game", ("CompanyName", "Acme"), ("CompanyMode", 2), ("CompanyMoney", 20000), ("DayTime", 1439.5f));
            // Janitors work at night; seed 218 sends one UFO over the office on plate 0.
            play.Do("frames 1", "click OfficeButton", "point Plate0", "press left");
            foreach (string desk in new[] { "OfficeDesk1", "OfficeDesk2" }) play.Do("click JanitorButton", "point Floor0/" + desk, "press left");
            GameObject first = Get<resources>("Player").hiredWorkers[0], next = Get<resources>("Player").hiredWorkers[1];
            Attack(play, 218);
            play.Do("frames 900");
            Assert.True(first == null);
            Assert.True(next.GetComponent<Animator>().GetBool("picked"));
            // The UFO leaves at 25 s, before its beam ends: it takes the next with it.
            play.Do("frames 400");
            Assert.True(next == null);
            Assert.Equal("0", Text("Canvas/Workers"));
        }

        [Fact]
        public void AUfoTakesTwoWorkersItMeetsTogetherOnce() {
            using Play play = new Play("game", ("CompanyName", "Acme"), ("CompanyMode", 2), ("CompanyMoney", 20000), ("DayTime", 1439.5f));
            // Seed 218's UFO meets the janitor on Floor0/OfficeDesk2 and the one upstairs above him in the same frame.
            play.Do("frames 1", "click OfficeButton", "point Plate0", "press left", "click JanitorButton", "point Floor0/OfficeDesk2", "press left",
                "click OfficeButton", "point Floor0", "press left", "click JanitorButton", "point Floor0/Floor1/OfficeDesk1", "press left");
            Attack(play, 218);
            play.Do("frames 1000");
            Assert.Empty(Get<resources>("Player").hiredWorkers);
            Assert.Equal("0", Text("Canvas/Workers"));
        }

        [Fact]
        public void ADinosaurEatsAWorkersCarAndGoesBack() {
            using Play play = new Play("game", ("CompanyName", "Acme"), ("CompanyMode", 2), ("CompanyMoney", 20000), ("DayTime", 1439f));
            // The worker, hired at night, is sent home at once when the day begins.
            play.Do("frames 1", "click OfficeButton", "point Plate0", "press left", "click WorkerButton", "point Floor0/OfficeDesk1", "press left", "frames 50");
            GameObject worker = Get<resources>("Player").hiredWorkers[0];
            // Seed 14 sends two dinosaurs, side by side: the car is eaten once.
            Attack(play, 14);
            play.Do("frames 560");
            Assert.True(worker == null);
            Assert.Null(GameObject.FindGameObjectWithTag("WorkersCar"));
            Assert.EndsWith("has been fired.", Get<TextMesh>("NotEnoughMoney(Clone)").text);
            Assert.Equal("0", Text("Canvas/Workers"));
            play.Do("frames 500");
            Assert.True((Object("DinoSpawn").transform.position - Object("Dinosaur(Clone)").transform.position).magnitude < 0.1f);
        }

        [Fact]
        public void TenHitsKillADinosaurHuntingACar() {
            // The worker, hired at night, drives home at once: the dinosaur goes after his car.
            using Play play = EpicNight(1, "click OfficeButton", "point Plate0", "press left", "click WorkerButton", "point Floor0/OfficeDesk1", "press left");
            Attack(play, 4);
            Burst(play, "Dinosaur(Clone)/Dinosaur", 340);
            Assert.NotNull(Object("Dinosaur(Clone)"));
            Assert.NotEqual(Object("DinoSpawn").transform.position, Object("Dinosaur(Clone)").transform.position);
            // It dodges a shot crossing in front of the turret, and on its way back from the car it is
            // too low for the barrel until it comes nearer.
            Burst(play, "Dinosaur(Clone)/Dinosaur", 400);
            Assert.Null(Host.Shell.Find("Dinosaur(Clone)", false));
            Assert.NotNull(Object("DinoExplosion(Clone)"));
        }

        /// <summary>A company with an office on plate 0 whose daily report, rolled with seed 2, sends a robot
        /// to the left spawn; the report is closed.</summary>
        static Play RobotDay() {
            Play play = new Play("game", ("CompanyName", "Acme"), ("DayTime", 1439.7f));
            play.Do("frames 1");
            UnityEngine.Random.InitState(2);
            play.Do("frames 1", "click CloseDaily", "click OfficeButton", "point Plate0", "press left");
            return play;
        }

        /// <summary>Drags the object to above the target (where the mouse shows the target at the object's
        /// depth) and lets it fall.</summary>
        static void Drop(Play play, GameObject what, GameObject target) {
            Camera cam = Camera.main;
            Vector3 at = target.transform.position;
            float depth = cam.WorldToScreenPoint(what.transform.position).z, z0 = cam.WorldToScreenPoint(at).z;
            at += Vector3.up * (depth - z0) / (cam.WorldToScreenPoint(at + Vector3.up).z - z0);
            play.Do("point " + what.name, "down left", "frames 1", FormattableString.Invariant($"point {at.x} {at.y} {at.z}"), "frames 1", "up left", "frames 60");
        }

        [Fact]
        public void ARobotWorksAtADeskAndExplodes200SecondsLater() {
            using Play play = RobotDay();
            GameObject robot = Object("worker_robot(Clone)");
            play.Do("frames 100");
            Assert.True((Object("LeftIdleWaypoint").transform.position - robot.transform.position).magnitude < 0.5f);
            Assert.False(robot.GetComponent<Animator>().GetBool("walk"));
            Drop(play, robot, Object("Floor0/OfficeDesk1"));
            Assert.Equal("Untagged", robot.tag);
            Assert.True(PlayerPrefs.HasKey("Robot0x"));
            play.Do("frames 100");
            Assert.True(Get<resources>("Player").money > 5500);
            play.Do("slide SpeedSlider 3", "frames 3275");
            Assert.True(robot != null);
            play.Do("frames 25");
            Assert.True(robot == null);
            Assert.True(Get<officeDesk>("Floor0/OfficeDesk1/Desk").broken);
            Assert.False(PlayerPrefs.HasKey("Robot0x"));
        }

        [Fact]
        public void TheRobotWindowStartsADanceThatEnds25SecondsLaterInTheExplosion() {
            using Play play = RobotDay();
            Drop(play, Object("worker_robot(Clone)"), Object("Floor0/OfficeDesk1"));
            Assert.Contains("audio: music, playing, unmuted", play.Do("show Main Camera"));
            play.Do("click MusicButton");
            Assert.Contains("audio: music, playing, muted", play.Do("show Main Camera"));
            // The dance starts 8 s before the robot's 200 s are up, and still runs its course.
            play.Do("slide SpeedSlider 3", "frames 3200", "slide SpeedSlider 1");
            play.Do("point worker_robot(Clone)", "press right", "click Dance");
            Assert.False(Object("RobotWindow").activeSelf);
            Assert.True(Object("DanceLight").activeSelf);
            Assert.Contains("audio: robot_music, playing, unmuted", play.Do("show Main Camera"));
            play.Do("frames 1240");
            Assert.True(Object("DanceLight").activeSelf);
            play.Do("frames 10");
            Assert.False(Object("DanceLight").activeSelf);
            Assert.Contains("audio: music, playing", play.Do("show Main Camera"));
            Assert.Null(Host.Shell.Find("worker_robot(Clone)", false));
            Assert.True(Get<officeDesk>("Floor0/OfficeDesk1/Desk").broken);
        }

        [Fact]
        public void ARobotLeftStandingFor300SecondsGoesAway() {
            using Play play = RobotDay();
            GameObject robot = Object("worker_robot(Clone)");
            play.Do("slide SpeedSlider 3", "frames 4990");
            Assert.True(robot != null);
            play.Do("frames 10");
            Assert.True(robot == null);
            Assert.False(Get<officeDesk>("Floor0/OfficeDesk1/Desk").broken);
        }

        /// <summary>Runs until the intruder gets out of his car, then rolls his dice with the seed: 0 for a
        /// desk, 1 for a plant.</summary>
        static GameObject Arrive(Play play, int seed) {
            GameObject joey = Object("Joey");
            for (int i = 0; i < 500 && !joey.activeSelf; i++) play.Do("frames 1");
            UnityEngine.Random.InitState(seed);
            play.Do("frames 1");
            return joey;
        }

        /// <summary>An epic company with an office on plate 0 whose daily report, closed with seed 5, brings
        /// the intruder alone.</summary>
        static Play Intruded() {
            Play play = new Play("game", ("CompanyName", "Acme"), ("CompanyMode", 2), ("CompanyMoney", 20000), ("DayTime", 1439.5f));
            play.Do("frames 1", "click OfficeButton", "point Plate0", "press left", "frames 5");
            Attack(play, 5);
            return play;
        }

        [Fact]
        public void TheIntruderBreaksADeskGoesHomeAndOnHisSecondVisitAGuardArrestsHim() {
            using Play play = Intruded();
            Assert.Contains("audio: weird_music, playing", play.Do("show WeirdGuyCar"));
            Assert.Contains("audio: engine, playing", play.Do("show WeirdGuyCar/Engine"));
            GameObject joey = Arrive(play, 0);
            play.Do("frames 60");
            Assert.True(Get<officeDesk>("Floor0/OfficeDesk2/Desk").broken);
            play.Do("frames 500");
            Assert.False(joey.activeSelf);
            Assert.Contains("audio: weird_music, stopped", play.Do("show WeirdGuyCar"));
            Assert.Contains("audio: engine, stopped", play.Do("show WeirdGuyCar/Engine"));

            play.Do("slide SpeedSlider 3");
            for (int i = 0; i < 3000 && !Object("DailyWindow").activeSelf; i++) play.Do("frames 1");
            play.Do("slide SpeedSlider 1", "click GuardButton", "point GuardAreaLeft", "press left");
            worker guard = Get<resources>("Player").hiredWorkers[0].GetComponent<worker>();
            Attack(play, 5);
            Arrive(play, 0);
            // He breaks the other desk and runs into the guard on his way back to the car.
            play.Until(() => joey.GetComponent<AudioSource>().lastPlayed?.name == "scream", 400);
            Assert.True(Get<officeDesk>("Floor0/OfficeDesk1/Desk").broken);
            play.Do("frames 300");
            Assert.Equal(1, guard.totalIncome);
            Assert.False(joey.activeSelf);
        }

        [Fact]
        public void AnAttackMutesTheMusicTillTheNextIncomeButThePlayersMuteStays() {
            using Play play = new Play("game", ("CompanyName", "Acme"), ("CompanyMode", 2), ("CompanyMoney", 20000), ("DayTime", 1439.7f));
            play.Do("frames 1", "click OfficeButton", "point Plate0", "press left", "frames 1");
            // Seed 5 brings the intruder; a robot came with the report.
            Attack(play, 5);
            Assert.Contains("audio: epic_mode_music, playing, muted", play.Do("show Main Camera"));
            resources company = Get<resources>("Player");
            Drop(play, Object("worker_robot(Clone)"), Object("Floor0/OfficeDesk1"));
            play.Until(() => company.totalIncomeDaily > 0, 300);
            Assert.Contains("playing, unmuted", play.Do("show Main Camera"));
            play.Do("click MusicButton");
            int income = company.totalIncomeDaily;
            play.Until(() => company.totalIncomeDaily > income, 300);
            Assert.Contains("playing, muted", play.Do("show Main Camera"));
        }

        [Fact]
        public void AGuardDroppedOnTheIntruderAtAPlantSendsHimHomeWithThePlantUnlit() {
            using Play play = Intruded();
            play.Do("click GuardButton", "point GuardAreaLeft", "press left", "click Plant1", "point Floor0/PlantArea1", "press left");
            GameObject plant = Object("Plant(Clone)"), joey = Arrive(play, 1);
            // He lights it a second after he reaches it; the guard falls on him within that second.
            play.Until(() => Vector3.Scale(joey.transform.position - plant.transform.position, new Vector3(1, 0, 1)).magnitude < 0.3f, 100);
            Drop(play, Get<resources>("Player").hiredWorkers[0], joey);
            Assert.Equal("scream", joey.GetComponent<AudioSource>().lastPlayed.name);
            play.Do("frames 300");
            Assert.False(plant.GetComponent<fireObject>().OnFire);
            Assert.False(joey.activeSelf);
        }

        [Fact]
        public void TheIntruderSetsAPlantOnFireThatBurnsOut15SecondsLater() {
            using Play play = Intruded();
            play.Do("click Plant1", "point Floor0/PlantArea1", "press left");
            GameObject plant = Object("Plant(Clone)");
            Arrive(play, 1);
            play.Do("frames 150");
            Assert.True(plant.GetComponent<fireObject>().OnFire);
            Assert.True(Object("Plant(Clone)/Fire").activeSelf);
            play.Do("frames 670");
            Assert.True(plant != null);
            play.Do("frames 30");
            Assert.True(plant == null);
        }
    }
}
