/*
 * Runs the game's factory, train, traffic and day-light behaviour through typed commands and
 * checks the results in the scene, the on-screen texts and the saved prefs. Each test opens a Play
 * on the game scene with a seeded company, then clicks buttons, points at objects, presses the
 * mouse and advances frames. The static helpers build the pref pairs a test starts from and look
 * up spawned boxes and hired workers by name or component. Persistence tests call Restart on the
 * same save file and compare the rebuilt scene with the state before the restart.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests {
    public class FactoryTests {
        /// <summary>
        /// Puts a company name and 100000 money ahead of the extra pairs. Save writes pairs in
        /// order, so an extra pair with the same key would overwrite these values.
        /// </summary>
        static (string, object)[] Company(params (string, object)[] more) =>
            new (string, object)[] { ("CompanyName", "Acme"), ("CompanyMoney", 100000) }.Concat(more).ToArray();

        /// <summary>
        /// Places the saved train at x 25, y 0.1 and the given z. The delivery test pairs this with
        /// a saved box at x 25, z 30, so the box starts right on the train.
        /// </summary>
        static (string, object)[] TrainAt(float z) =>
            new (string, object)[] { ("TrafficPositionTrainX", 25f), ("TrafficPositionTrainY", 0.1f), ("TrafficPositionTrainZ", z) };

        /// <summary>
        /// Matches spawned boxes by their clone name and reads the scene at call time, so counts
        /// and parents reflect only the boxes alive at that moment.
        /// </summary>
        static GameObject[] Boxes() => Engine.SceneObjects.Where(g => g.name == "Box(Clone)").ToArray();

        /// <summary>
        /// Returns the first scene object that has a worker component. First throws if no worker
        /// has been hired yet.
        /// </summary>
        static Transform Worker() => Engine.SceneObjects.First(g => g.GetComponent<worker>() != null).transform;

        [Fact]
        public void AFactoryWorkersBoxesRideTheRampAndTheCraneLoadsThemOntoTheTrainThatDeliversThem() {
            using Play play = new Play("game", Company(("CompanyLevel", 5)));
            // Buys a factory on plate 0 and a crane on crane plate 0, then hires a factory worker
            // at desk 0 of the placed factory block. The business window clicks come first, with
            // company level 5 saved.
            play.Do("frames 1", "click Business", "click Progress2", "click CloseBusiness",
                "click FactoryButton", "point FactoryPlate0", "press left",
                "click CraneButton", "point CranePlate0", "press left",
                "click FactoryWorkerButton", "point factory_block(Clone)/FactoryDesk0", "press left");
            // The company starts at 100000, so the purchases together cost 65,650. The amount is
            // formatted in the en-US culture that Play sets.
            Assert.Equal("$34,350", Text("Canvas/Money"));
            Transform train = Object("Train").transform;
            // Waits up to 1000 frames until the crane has parented at least one box to the train.
            play.Until(() => Boxes().Any(b => b.transform.parent == train), 1000);
            play.Do("frames 600");
            // Both values are rounded to one decimal place, so the train must stand within about
            // 0.05 of z 12.
            Assert.Equal(12, train.position.z, 1);
            play.Do("frames 800");
            // Counts the riding boxes and reads the score before the delivery happens, so the next
            // check measures only this delivery.
            int carried = Boxes().Count(b => b.transform.parent == train), score = PlayerPrefs.GetInt("CompanyScore");
            play.Do("frames 400");
            // Each delivered box adds 150, so with 3 boxes on board the score must rise by exactly
            // 450.
            Assert.Equal(score + 150 * carried, PlayerPrefs.GetInt("CompanyScore"));
            // After delivery, no remaining box is still a child of the train.
            Assert.DoesNotContain(Boxes(), b => b.transform.parent == train);
        }

        [Fact]
        public void AWorkerHiredInAFactoryTurnedTo270_0_0StandsAtItsDeskFacingIt() {
            using Play play = new Play("game", Company(("BusinessType", 2)));
            // The factory goes on plate 3, which turns it to 270,0,0, and the worker is hired at
            // its first desk.
            play.Do("frames 1", "click FactoryButton", "point FactoryPlate3", "press left",
                "click FactoryWorkerButton", "point factory_block(Clone)/FactoryDesk0", "press left");
            Vector3 desk = Object("factory_block(Clone)/FactoryDesk0").transform.position;
            // Compares position and yaw as one tuple, so a failure shows both. The worker must
            // stand at the desk plus (0.02, 0.34, 0) with yaw 0.
            Assert.Equal((desk + new Vector3(0.02f, 0.34f, 0), 0f), (Worker().position, Worker().eulerAngles.y));
        }

        [Fact]
        public void TheFactoryWorkerPriceStaysLockedWhileMoneyIsShort() {
            using Play play = new Play("game", ("CompanyName", "Acme"), ("CompanyMoney", 100));
            play.Do("frames 2");
            // With only 100 money, the price label reads LOCKED after two frames.
            Assert.Equal("LOCKED", Text("FactoryWorkerButton/Price"));
        }

        [Fact]
        public void TheFactoryDoorsHideWhileAWorkerPasses() {
            using Play play = new Play("game", Company(("BusinessType", 2), ("DayTime", 700f)));
            play.Do("frames 1", "click FactoryButton", "point FactoryPlate0", "press left",
                "click FactoryWorkerButton", "point factory_block(Clone)/FactoryDesk0", "press left");
            GameObject door = Object("factory_block(Clone)/Doors/Door0");
            bool hidden = false;
            // Advances one frame at a time until the door has been seen hidden and is active
            // again, with a limit of 400 frames.
            for (int i = 0; i < 400 && !(hidden && door.activeSelf); i++) {
                play.Do("frames 1");
                // The flag latches: once the door has been inactive in any frame, hidden stays
                // true.
                hidden |= !door.activeSelf;
            }
            // Both parts must hold. A door that never hid, or one still hidden after 400 frames,
            // fails.
            Assert.True(hidden && door.activeSelf);
        }

        [Fact]
        public void AFactoryWithItsPlantSodaMachineAndCraneComesBackAfterARestart() {
            using Play play = new Play("game", Company(("BusinessType", 2)));
            // Places a factory on plate 3, a plant in PlantBox0, a soda machine in SodaBox1 and a
            // crane on crane plate 3.
            play.Do("frames 1", "click FactoryButton", "point FactoryPlate3", "press left",
                "click Plant1", "point factory_block(Clone)/PlantBox0", "press left",
                "click SodaButton", "point factory_block(Clone)/SodaBox1", "press left",
                "click CraneButton", "point CranePlate3", "press left");
            // 100000 minus 30,000 left means these four purchases cost 70,000 together.
            Assert.Equal("$30,000", Text("Canvas/Money"));
            // An office on plate 3 keeps its own machine on the same slot number.
            play.Do("click OfficeButton", "point Plate3", "press left", "click SodaButton", "point Floor0/PlantArea1", "press left");
            play.Restart("game");
            play.Do("frames 3");
            // Exactly two soda machines come back, one in the factory's slot and one in the
            // office's slot. The shared slot number 1 does not merge or drop either of them.
            Assert.Equal(2, Engine.SceneObjects.Count(g => g.name == "Soda_machine(Clone)"));
            Assert.NotNull(Object("Floor0/PlantArea1/Soda_machine(Clone)"));
            Transform f = Object("factory_block(Clone)").transform;
            // The factory is rebuilt at (32, 0, 8) with the 270,0,0 rotation of plate 3.
            Assert.Equal((new Vector3(32, 0, 8), new Vector3(270, 0, 0)), (f.position, f.eulerAngles));
            Assert.Equal("Base", Object("FactoryPlate3").tag);
            // The restored plant is parented again under the factory's PlantBox0.
            Assert.Equal(f.Find("PlantBox0"), Object("Plant(Clone)").transform.parent);
            Assert.NotNull(Object("factory_block(Clone)/SodaBox1/Soda_machine(Clone)"));
            // The crane bought on crane plate 3 comes back at (26.75, 0, 8).
            Assert.Equal(new Vector3(26.75f, 0, 8), Object("crane(Clone)").transform.position);
        }

        [Fact]
        public void AFactoryPlateIsBoughtOnce() {
            using Play play = new Play("game", Company(("BusinessType", 2)));
            // The second FactoryButton click and press, on the same pointed plate, must not buy
            // again. Escape then leaves placement.
            play.Do("frames 1", "click FactoryButton", "point FactoryPlate0", "press left", "click FactoryButton", "press left", "key Escape");
            // 100000 down to 75,000 means exactly one factory was charged, at 25,000.
            Assert.Equal("$75,000", Text("Canvas/Money"));
            Assert.Equal("Base", Object("FactoryPlate0").tag);
            play.Restart("game");
            play.Do("frames 1");
            Assert.Equal("Base", Object("FactoryPlate0").tag);
            // After the restart, only one factory block exists on the plate.
            Assert.Single(Engine.SceneObjects, g => g.name == "factory_block(Clone)");
        }

        [Fact]
        public void EditingAnOfficeGhostsAndRestoresAFactoryToo() {
            using Play play = new Play("game", Company(("BusinessType", 2)));
            // Buys a factory on plate 0 and an office on Plate0, then right-presses the office to
            // start editing it.
            play.Do("frames 1", "click FactoryButton", "point FactoryPlate0", "press left",
                "click OfficeButton", "point Plate0", "press left", "point Plate0", "press right");
            BoxCollider c = Get<BoxCollider>("factory_block(Clone)");
            // While the office is being edited, the factory's collider is switched off along with
            // it.
            Assert.False(c.enabled);
            play.Do("key Escape");
            // Leaving the edit with Escape turns the factory's collider back on.
            Assert.True(c.enabled);
        }

        [Fact]
        public void TrafficLoopsAndKeepsItsPlaceWhileTheLightsFollowTheSun() {
            // Dusk falls at 19:03 (the sun below 0.4), and morning comes at 4:00.
            using Play play = new Play("game", Company(("DayTime", 1135f)));
            // At day time 1135, after one frame, the street light and the car beams are still off.
            play.Do("frames 1");
            Assert.Contains("light: off", play.Do("show StreetLight0"));
            Assert.Contains("renderer: off", play.Do("show Car0/Beams"));
            // Fifty frames later, dusk has come and both are on.
            play.Do("frames 50");
            Assert.Contains("light: on", play.Do("show StreetLight0"));
            Assert.Contains("renderer: on", play.Do("show Car0/Beams"));
            // The two siren lights alternate: after 10 frames the first is brighter, and after 25
            // more the second is.
            Light[] sirens = { Get<Light>("PoliceCar0/Siren1"), Get<Light>("PoliceCar0/Siren2") };
            play.Do("frames 10");
            Assert.True(sirens[0].intensity > sirens[1].intensity);
            play.Do("frames 25");
            Assert.True(sirens[1].intensity > sirens[0].intensity);
            // Speeds time up threefold so that morning arrives within the frame limit.
            play.Do("slide SpeedSlider 3");
            // Advances frames until the clock text shows hour 4, with a limit of 1000 frames.
            for (int i = 0; i < 1000 && !play.Do("show Time").Contains("text: 4:"); i++) play.Do("frames 1");
            // Returns to normal speed and runs one frame, so the lights are re-evaluated at
            // morning.
            play.Do("slide SpeedSlider 1", "frames 1");
            Assert.Contains("light: off", play.Do("show StreetLight0"));
            Assert.Contains("renderer: off", play.Do("show Car0/Beams"));
            // By morning Car0 has been through the road's teleporters.
            Assert.True(PlayerPrefs.HasKey("TrafficPositionCar0Rotation"));
            // Keeps Car0's position from before the restart. It must lie below z 40 after the
            // loop.
            Vector3 at = Object("Car0").transform.position;
            Assert.True(at.z < 40);
            play.Restart("game");
            play.Do("frames 1");
            // After the restart, Car0 is rebuilt within 0.11 of the position it had.
            Assert.True((at - Object("Car0").transform.position).magnitude < 0.11f);
        }

        [Fact]
        public void ATrainDeliveryScores150ABoxAndTheBoxIsGoneForGood() {
            using Play play = new Play("game", Company(TrainAt(30).Concat(new (string, object)[] {
                ("SpawnedBox", 0), ("SpawnedBox0", 0), ("SpawnedBoxPositionX0", 25f), ("SpawnedBoxPositionY0", 0.6f), ("SpawnedBoxPositionZ0", 30f) }).ToArray()));
            // After 20 frames, the saved box at (25, 0.6, 30) is riding as a child of the train.
            play.Do("frames 20");
            Assert.Equal("Train", Boxes()[0].transform.parent.name);
            play.Do("frames 80");
            // A single box delivered scores exactly 150, starting from no score.
            Assert.Equal(150, PlayerPrefs.GetInt("CompanyScore"));
            Assert.Empty(Boxes());
            // Rounded to a whole number, the train ends at z -20.
            Assert.Equal(-20, Object("Train").transform.position.z, 0);
            play.Restart("game");
            play.Do("frames 1");
            // The delivered box is not restored from the save.
            Assert.Empty(Boxes());
        }

        [Fact]
        public void RestoredBoxesKeepTheirOwnSlots() {
            using Play play = new Play("game", Company(("SpawnedBox", 1),
                ("SpawnedBox0", 0), ("SpawnedBoxPositionX0", 30f), ("SpawnedBoxPositionY0", 0.25f), ("SpawnedBoxPositionZ0", -5f),
                ("SpawnedBox1", 1), ("SpawnedBoxPositionX1", 31f), ("SpawnedBoxPositionY1", 0.25f), ("SpawnedBoxPositionZ1", -5f)));
            // Two saved slots, 0 and 1, hold boxes at x 30 and x 31. Sixty frames let them settle.
            play.Do("frames 60");
            // Restarts twice in a row. If the slots were rewritten onto the same index, a box
            // would be lost or duplicated across the cycles.
            for (int i = 0; i < 2; i++) {
                play.Restart("game");
                play.Do("frames 60");
            }
            // The positions are sorted before comparison, so only the set {30, 31} matters and not
            // the scene order.
            Assert.Equal(new[] { 30f, 31f }, Boxes().Select(b => b.transform.position.x).OrderBy(x => x));
        }
    }
}
