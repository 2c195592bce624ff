/*
 * Drives the game scene through Play's text commands (frames, click, point, press, key, axis,
 * slide) to check building and restoring an office. It covers buying offices, floors, elevators,
 * plants, soda machines and desks, the placement preview colours, edit mode, and rebuilding
 * everything from PlayerPrefs after a restart. Most tests start from Office, which seeds the
 * company's prefs and buys an office on Plate0. Assertions then read scene objects by path, the
 * Money text and the PlayerPrefs keys that the purchases write.
 */
using Host;
using UnityEngine;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests {
    public class BuildingTests {
        /// <summary>
        /// Expected preview tints, each at half alpha: Red where nothing can be built, Green where
        /// the item can be bought, and Yellow where the spot fits but the money falls short.
        /// </summary>
        static readonly Color Red = new Color(1, 0, 0, 0.5f), Green = new Color(0, 1, 0, 0.5f), Yellow = new Color(1, 1, 0, 0.5f);

        /// <summary>A company with this much money and an office on plate 0 (left), with a floor on it if asked.</summary>
        static Play Office(int money, bool floor = false) {
            Play play = new Play("game", ("CompanyName", "Acme"), ("CompanyMoney", money));
            // The first "frames 1" lets the scene start before the build button is clicked, and
            // the last one lets the purchase settle. An office costs $4,500, so $10,000 becomes
            // $5,500.
            play.Do("frames 1", "click OfficeButton", "point Plate0", "press left", "frames 1");
            // Pointing the office tool at Floor0 stacks a second floor for another $4,500, so
            // callers are left with their money minus $9,000. No frame runs after it.
            if (floor) play.Do("click OfficeButton", "point Floor0", "press left");
            return play;
        }

        /// <summary>
        /// Reads the colour of the preview clone's instance material, which is how the tests tell
        /// Red, Green and Yellow apart.
        /// </summary>
        static Color Preview(string name) => Get<MeshRenderer>(name).material.color;

        [Fact]
        public void AnOfficeIsBoughtOnAPlateAndAFloorStackedOnIt() {
            using Play play = new Play("game", ("CompanyName", "Acme"));
            // No CompanyMoney pref is set, so the company starts with $10,000. The two $4,500
            // purchases below take it to $5,500, then to $1,000.
            play.Do("frames 1", "click OfficeButton", "point Plate3", "press left");
            // The floating cost text is checked before any frame runs, but the money text only
            // after "frames 1".
            Assert.Equal("- $4,500", Get<TextMesh>("buyItemText(Clone)").text);
            play.Do("frames 1");
            Assert.Equal("$5,500", Text("Canvas/Money"));
            // A bought plate is retagged Base, while unbought plates keep a build tag such as
            // BuildPlateLeft.
            Assert.Equal("Base", Object("Plate3").tag);
            Assert.Equal(new Vector3(270, 90, 0), Object("Floor0").transform.eulerAngles);
            // Plate3's office is saved with x 5 and rotation 90, matching the Floor0 rotation
            // asserted above.
            Assert.Equal((5f, 90f), (PlayerPrefs.GetFloat("Office3x"), PlayerPrefs.GetFloat("Office3rotation")));
            play.Do("click OfficeButton", "point Floor0", "press left");
            Assert.Equal("$1,000", Text("Canvas/Money"));
            Assert.Equal(1, PlayerPrefs.GetInt("Office3Floors"));
            // The stacked floor is parented under Floor0 and raised to y ≈ 1.153, compared to 3
            // decimal places.
            Assert.Equal(1.153f, Object("Floor0/Floor1").transform.position.y, 3);
        }

        [Fact]
        public void AnElevatorTurnsOnTheElevatorOfEveryFloor() {
            using Play play = Office(30000, true);
            // After the office and floor, $21,000 remains, and the elevator leaves $6,000, a
            // $15,000 drop. Pointing at Floor1 also switches on Floor0's elevator, and the flag is
            // saved under the office's index.
            play.Do("click ElevatorButton", "point Floor1", "press left");
            Assert.Equal("$6,000", Text("Canvas/Money"));
            Assert.True(Object("Floor0/Elevator0").activeSelf);
            Assert.True(Object("Floor1/Elevator0").activeSelf);
            Assert.Equal(1, PlayerPrefs.GetInt("Office0HasElevator"));
        }

        [Fact]
        public void PlantsAndSodaMachinesTakeThePlantAreas() {
            using Play play = Office(20000);
            // From $15,500, the Plant4 plant and a soda machine together leave $8,500. The plant's
            // saved value is 4, the number in its button's name.
            play.Do("click Plant4", "point Floor0/PlantArea1", "press left", "click SodaButton", "point Floor0/PlantArea2", "press left", "frames 1");
            Assert.Equal("$8,500", Text("Canvas/Money"));
            Assert.Equal(4, PlayerPrefs.GetInt("PlacedPlant010"));
            Assert.True(PlayerPrefs.HasKey("PlacedMachine020"));
            Assert.Equal("PlantArea1", Object("Plant_donut(Clone)").transform.parent.name);
            Assert.Equal("PlantArea2", Object("Soda_machine(Clone)").transform.parent.name);
            // Once an item fills a plant area, that area's collider is off.
            Assert.False(Get<BoxCollider>("Floor0/PlantArea1").enabled);
        }

        [Fact]
        public void ADeskStandsOnADeskSpot() {
            using Play play = Office(10000);
            play.Do("click DeskButton", "point Floor0/DeskSpotRight", "press left");
            // The desk sits 0.32 above its spot. The money stays at the $5,500 left after the
            // office, so placing this desk costs nothing.
            Assert.Equal(Object("Floor0/DeskSpotRight").transform.position + new Vector3(0, 0.32f, 0), Object("officeDesk(Clone)").transform.position);
            Assert.Equal("$5,500", Text("Canvas/Money"));
        }

        [Fact]
        public void EditModeGhostsTheOtherFloorsAndTheCameraFollowsZoomsAndSpeedsUp() {
            using Play play = Office(20000, true);
            // A right press on a floor enters edit mode for it. The camera rig moves to 0.5 above
            // that floor, the floor below gets the ghost material and loses its collider, and
            // FloorUp is disabled because Floor1 is the upper of the two floors.
            play.Do("point Floor1", "press right");
            Assert.True(Get<playerCamera>("CameraRig").editing);
            Assert.Equal(Object("Floor1").transform.position + new Vector3(0, 0.5f, 0), Object("CameraRig").transform.position);
            Assert.Equal("ghost", Get<MeshRenderer>("Floor0").materials[0].name);
            Assert.False(Get<BoxCollider>("Floor0").enabled);
            Assert.False(Get<UnityEngine.UI.Button>("FloorUp").interactable);
            // FloorDown moves editing to Floor0, which swaps which floor is ghosted.
            play.Do("click FloorDown", "frames 1");
            Assert.Equal("ghost", Get<MeshRenderer>("Floor1").materials[0].name);
            Assert.Equal("wall", Get<MeshRenderer>("Floor0").materials[0].name);
            // Leaving edit mode closes the menu, restores the wall materials and colliders, and
            // returns the rig to (0, 0.5, 0).
            play.Do("click ExitEdit", "frames 1");
            Assert.False(Object("EditOfficeMenu").activeSelf);
            Assert.Equal("wall", Get<MeshRenderer>("Floor1").materials[0].name);
            Assert.True(Get<BoxCollider>("Floor1").enabled);
            Assert.Equal(new Vector3(0, 0.5f, 0), Object("CameraRig").transform.position);
            // Three +1 scroll steps, given 200 frames to ease in, bring the camera to about 10
            // units from the rig. A -6 step then takes it out to about 60.
            play.Do("axis Mouse ScrollWheel 1", "axis Mouse ScrollWheel 1", "axis Mouse ScrollWheel 1", "frames 200");
            Assert.Equal(10, Object("Main Camera").transform.localPosition.magnitude, 1);
            play.Do("axis Mouse ScrollWheel -6", "frames 200");
            Assert.Equal(60, Object("Main Camera").transform.localPosition.magnitude, 1);
            // The speed slider sets Time.timeScale directly.
            play.Do("slide SpeedSlider 2");
            Assert.Equal(2, Time.timeScale);
        }

        [Fact]
        public void OfficesComeBackWithTheirFloorsElevatorDecorationsBrokenDesksAndColour() {
            using Play play = Office(100000, true);
            // The elevator, plant and soda machine go on Floor1, and the broken-desk and colour
            // prefs are then written by hand. The restart must rebuild all of these from saved
            // keys alone.
            play.Do("click ElevatorButton", "point Floor1", "press left", "click Plant1", "point Floor1/PlantArea2", "press left",
                "click SodaButton", "point Floor1/PlantArea1", "press left", "frames 1");
            // The broken-desk key ends in the desk's world position as Vector3 formats it, so the
            // position has to be read from the scene before the restart.
            PlayerPrefs.SetInt("OfficeBroken" + Object("Floor0/OfficeDesk2/Desk").transform.position, 1);
            PlayerPrefs.SetInt("CompanyColor", 2);
            play.Restart("game");
            play.Do("frames 2");
            // Plate0's office comes back turned 270 degrees and at x -5, whereas Plate3's office
            // had 90 degrees and x 5.
            Assert.Equal(new Vector3(270, 270, 0), Object("Floor0").transform.eulerAngles);
            Assert.Equal(new Vector3(-5, 1.153f, 0), Object("Floor0/Floor1").transform.position);
            Assert.True(Object("Floor1/Elevator0").activeSelf);
            Assert.NotNull(Object("Floor1/PlantArea2/Plant(Clone)"));
            Assert.NotNull(Object("Floor1/PlantArea1/Soda_machine(Clone)"));
            Assert.True(Object("Floor0/OfficeDesk2/Desk/Broken").activeSelf);
            // CompanyColor 2 restores this orange wall colour.
            Assert.Equal(new Color(0.96f, 0.39f, 0), Get<MeshRenderer>("Floor1").materials[0].color);
            Assert.Equal("Base", Object("Plate0").tag);
        }

        [Fact]
        public void ThePreviewIsRedOffAPlateGreenOnItYellowWhenShortAndCancels() {
            using Play play = new Play("game", ("CompanyName", "Acme"), ("CompanyMoney", 5000));
            // With $5,000, exactly one office can be bought. Pointing at Ground shows Red and
            // Plate1 shows Green; after Plate1 is bought and $500 is left, Plate2 shows Yellow.
            play.Do("frames 1", "click OfficeButton", "point Ground", "frames 1");
            Assert.Equal(Red, Preview("office_block_temp(Clone)"));
            play.Do("point Plate1", "frames 1");
            Assert.Equal(Green, Preview("office_block_temp(Clone)"));
            play.Do("press left", "click OfficeButton", "point Plate2", "frames 1");
            Assert.Equal(Yellow, Preview("office_block_temp(Clone)"));
            play.Do("press left");
            // A purchase the company can't afford spawns the NotEnoughMoney message and changes
            // neither the money nor the plate's tag.
            Assert.NotNull(Object("NotEnoughMoney(Clone)"));
            Assert.Equal("$500", Text("Canvas/Money"));
            Assert.Equal("BuildPlateLeft", Object("Plate2").tag);
            // Both Escape and a right press remove the preview clone.
            play.Do("key Escape", "frames 1");
            Assert.Null(Shell.Find("office_block_temp(Clone)", false));
            play.Do("click OfficeButton", "point Ground", "press right");
            Assert.Null(Shell.Find("office_block_temp(Clone)", false));
        }

        [Fact]
        public void APlateIsBoughtOnce() {
            using Play play = Office(20000);
            // A world point near the office on Plate0 shows Red and charges nothing. After the
            // restart, Plate0 is still tagged Base.
            play.Do("click OfficeButton", "point -6.5 0.1 1.6", "press left");
            Assert.Equal(Red, Preview("office_block_temp(Clone)"));
            Assert.Equal("$15,500", Text("Canvas/Money"));
            play.Restart("game");
            play.Do("frames 1");
            Assert.Equal("Base", Object("Plate0").tag);
        }

        [Theory]
        [InlineData("ElevatorButton", "Floor1", "Elevator(Clone)")]
        [InlineData("Plant4", "Floor1/PlantArea1", "Plant(Clone)")]
        [InlineData("SodaButton", "Floor1/PlantArea2", "Soda_machine(Clone)")]
        public void TooLittleMoneyBuysNothing(string button, string target, string preview) {
            using Play play = Office(12000, true);
            play.Do("click " + button, "point " + target, "press left");
            Assert.Equal(Yellow, Preview(preview));
            Assert.NotNull(Object("NotEnoughMoney(Clone)"));
            Assert.Equal("$3,000", Text("Canvas/Money"));
            Assert.DoesNotContain(PlayerPrefs.Keys, k => k.StartsWith("Placed") || k.EndsWith("HasElevator"));
        }
    }
}
