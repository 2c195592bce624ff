// The events' part of the game scene: the robot's idle waypoints and window, the intruder's car,
// the searchlight, the turret platforms and the turret's buy button.
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host {
    public partial class GameScene {
        public GameObject Searchlight;

        partial void BuildEvents() {
            resources r = Resources;
            Transform world = World.transform;
            // The robot walks from its spawn to the waypoint on its side and stops there.
            foreach (GameObject s in r.robotSpawn) {
                s.transform.position += new Vector3(0, 0.5f, 0);
                string side = s.transform.position.x < 0 ? "Left" : "Right";
                Box(side + "IdleWaypoint", world, s.transform.position + new Vector3(0, 0, 4), Vector3.one, "IdleWaypoint", true).layer = 2;
            }

            robotWindow window = r.robotWindow.Add<robotWindow>();
            Button dance = Button("Dance", r.robotWindow.transform, "DANCE", window, "Click");
            dance.onClick.AddCall(r.robotWindow, "SetActive", false);
            Button("CloseRobot", r.robotWindow.transform, "CLOSE", r.robotWindow, "SetActive", false);
            r.danceLightImage.Add<Image>();

            BuildIntruder();

            // UFOs come in low from the front left and fan out over the left guard area and offices.
            r.ufoSpawns[0].transform.position = new Vector3(-14, 4, -14);
            r.dinoSpawns[0].transform.position = new Vector3(6, 0, -4);
            r.dinoSpawns[0].tag = "DinoSpawn";
            // The searchlight sweeps the sky over the offices; a UFO flying in turns it on.
            Searchlight = Box("Searchlight", world, new Vector3(0, 0, -12), new Vector3(30, 2, 1), null, true);
            Searchlight.GetComponent<BoxCollider>().center = new Vector3(0, 4, 0);
            Searchlight.layer = 2;
            Searchlight.Add<Animator>();
            searchLight light = Searchlight.Add<searchLight>();
            light.beam = Go("Beam", Searchlight.transform);
            light.beam.SetActive(false);

            for (int i = 0; i < 2; i++)
                Box("TurretPlatform" + i, world, i == 0 ? new Vector3(-13.5f, 0.25f, -12.5f) : new Vector3(-4, 0.25f, -10), new Vector3(1.2f, 0.5f, 1.2f), "turretPlatform");
            Button buy = PriceButton("TurretButton", r.defendButton.transform, "TURRET", "$10,500");
            placeTurret place = buy.gameObject.Add<placeTurret>();
            buy.onClick.AddCall(place, "click");
            place.priceText = buy.transform.GetChild(1).GetComponent<Text>();
            place.money = r;
            place.buySound = Clip("buy");
        }

        /// <summary>The intruder's car waits off the left road with its engine off: each route rig drives the
        /// car itself. The intruder waits, hidden, at the front door of the office on plate 0, where he gets out.</summary>
        void BuildIntruder() {
            GameObject car = Resources.weirdGuyJoey = Box("WeirdGuyCar", World.transform, new Vector3(-24, 0.5f, -5), new Vector3(1, 0.6f, 2), null, true);
            car.layer = 2;
            car.Add<Rigidbody>().isKinematic = true;
            car.Audio(Clip("weird_music", 30), true).enabled = false;
            Go("Engine", car.transform).Audio(Clip("engine", 5), true).enabled = false;
            weirdGuyCar c = car.Add<weirdGuyCar>();
            GameObject Rig(string name) {
                RAIN.Core.AIRig rig = Go(name, car.transform).Add<RAIN.Core.AIRig>();
                rig.body = car.transform;
                rig.enabled = false;
                return rig.gameObject;
            }
            (c.ArriveLeft, c.ArriveRight, c.DepartLeft, c.DepartRight) = (Rig("ArriveLeft"), Rig("ArriveRight"), Rig("DepartLeft"), Rig("DepartRight"));

            GameObject joey = c.Joey = Box("Joey", World.transform, new Vector3(-3.9f, 0.5f, 0), new Vector3(0.25f, 1, 0.25f), "Enemy");
            joey.Add<Rigidbody>().isKinematic = true;
            joey.Audio();
            weirdGuy guy = joey.Add<weirdGuy>();
            guy.AISystem = joey.Add<RAIN.Core.AIRig>();
            guy.animator = joey.Add<Animator>();
            guy.scream = Clip("scream");
            guy.car = car;
            joey.SetActive(false);
        }
    }
}
