// The game scene's buildings: the left and right build plates, the buy buttons of the office,
// elevator, plant, soda-machine and desk placers with their price texts, and the game-speed slider.
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host {
    public partial class GameScene {
        public GameObject[] BuildPlates;

        partial void BuildBuildings() {
            // Plates 0 to 5 line the street; 6 to 8 come with the company expansion. Their IDs are
            // unique across both sides, as the save keys hold no side.
            BuildPlates = Many(9, id => {
                bool left = id < 3 || id == 6 || id == 7;
                Transform parent = id < 6 ? World.transform : Resources.companyExpansion.transform;
                float z = id < 6 ? id % 3 * 6 : id == 7 ? 24 : 18;
                GameObject plate = Box("Plate" + id, parent, new Vector3(left ? -5 : 5, 0, z), new Vector3(3.5f, 0.1f, 3.5f), left ? "BuildPlateLeft" : "BuildPlateRight");
                plate.GetComponent<BoxCollider>().center = new Vector3(0, 0.05f, 0);
                plate.Add<PlateID>().ID = id;
                return plate;
            });

            place office = Placer<place>("OfficeButton", "OFFICE", "$4,500");
            office.money = Resources;
            office.buySound = Clip("buy");
            office.priceText = PriceOf(office);
            placeElevator elevator = Placer<placeElevator>("ElevatorButton", "ELEVATOR", "$15,000");
            elevator.money = Resources;
            elevator.buySound = Clip("buy");
            elevator.priceText = PriceOf(elevator);
            placeMachine soda = Placer<placeMachine>("SodaButton", "SODA MACHINE", "$3,200");
            soda.money = Resources;
            soda.buySound = Clip("buy");
            soda.priceText = PriceOf(soda);
            Placer<placeDesk>("DeskButton", "DESK", "FREE");

            placeDecoration plants = Ui("Plants", BuildMenu).Add<placeDecoration>();
            plants.money = Resources;
            plants.buySound = Clip("buy");
            plants.prices = new[] { 1800, 2400, 3200, 3800 };
            plants.priceText = Many(4, i => PriceOf(PriceButton("Plant" + (i + 1), plants.transform, "PLANT", plants.prices[i].ToString("$#,##0"), plants, "click", i + 1)));

            Slider speed = Slider("SpeedSlider", Canvas, 3, 1);
            changeSpeed change = speed.gameObject.Add<changeSpeed>();
            speed.onValueChanged.AddListener(v => change.time());
        }

        /// <summary>A buy button carrying its placer, whose click() the button calls.</summary>
        T Placer<T>(string name, string label, string price) where T : MonoBehaviour {
            Button b = PriceButton(name, BuildMenu, label, price);
            T placer = b.gameObject.Add<T>();
            b.onClick.AddCall(placer, "click");
            return placer;
        }

        static Text PriceOf(Component button) => button.transform.GetChild(1).GetComponent<Text>();
    }
}
