// The game scene's factory line and traffic. East of the offices a rail runs north; factory plates
// line it on both sides (0 to 2 on the west, plain; 3 and 4 on the east, turned so their factories
// face the rail), with a crane plate between each factory plate and the rail. The train stops at
// the train light so the cranes can load it, and delivers at the rail's far end. Cars and police
// drive the street between the offices and loop through the teleporters at its ends; street lights,
// car beams and police sirens follow the sun.
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;
using static Host.Prefabs;

namespace Host {
    public partial class GameScene {
        public GameObject Train;
        Transform[] roadStarts;

        partial void BuildFactory() {
            BuildFactoryPlates();
            BuildRail();
            BuildRoad();
        }

        void BuildFactoryPlates() {
            GameObject[] plates = Many(5, id => {
                bool east = id > 2;
                GameObject p = Go("FactoryPlate" + id, World.transform, east ? new Vector3(32, 0, 8 * id - 16) : new Vector3(18, 0, 4 + 8 * id), "BuildFactoryPlate");
                // Read back as (270, 90, 0): the factory on it is turned to face west.
                if (east) p.transform.rotation = Quaternion.Euler(-90, 90, 0);
                Solid(p, new Vector3(0, 0.05f, 0), new Vector3(5.5f, 0.1f, 5.5f));
                p.Add<PlateID>().ID = id;
                return p;
            });
            GameObject[] cranePlates = Many(5, i => {
                GameObject p = Box("CranePlate" + i, World.transform, plates[i].transform.position + new Vector3(i > 2 ? -5.25f : 5.25f, 0, 0), new Vector3(1.5f, 0.1f, 1.5f), "CraneBuildPlate");
                p.GetComponent<BoxCollider>().center = new Vector3(0, 0.05f, 0);
                return p;
            });
            // The plates come with the factory stage (resources.UpdateCompany).
            Resources.factoryPlates = new GameObject[10];
            plates.CopyTo(Resources.factoryPlates, 0);
            cranePlates.CopyTo(Resources.factoryPlates, 5);
            foreach (GameObject p in Resources.factoryPlates) p.SetActive(false);

            placeFactory f = Business.FactoryButton.gameObject.Add<placeFactory>();
            Business.FactoryButton.onClick.AddCall(f, "click");
            (f.money, f.priceText, f.buySound, f.placeFactoryButton) = (Resources, PriceText(Business.FactoryButton), Clip("buy"), Business.FactoryButton);
            placeCrane c = Business.CraneButton.gameObject.Add<placeCrane>();
            Business.CraneButton.onClick.AddCall(c, "click");
            (c.money, c.priceText, c.buySound, c.placeCraneButton) = (Resources, PriceText(Business.CraneButton), Clip("buy"), Business.CraneButton);
        }

        static Text PriceText(Button b) => b.transform.Find("Price").GetComponent<Text>();

        void BuildRail() {
            Go("Rail", World.transform, new Vector3(25, 0, 12)).Add<MeshRenderer>();
            GameObject start = Go("RailStart", World.transform, new Vector3(25, 0.1f, -20));
            // The train runs along its up, north; at 2.75 a box on it keeps its size (box.cs scales it
            // by 1 / 2.75). Its deck is solid; the container over it lets a crane's box go, and the
            // detector wakes the cranes beside it. All three share the train's length.
            Train = Go("Train", World.transform, new Vector3(25, 0.1f, -4), "Train");
            Train.transform.rotation = Quaternion.Euler(90, 0, 0);
            Train.transform.localScale = Vector3.one * 2.75f;
            Solid(Train, Vector3.zero, new Vector3(1.6f, 0.2f, 24));
            Train.Add<MeshRenderer>();
            Train.Add<Rigidbody>().isKinematic = true;
            traffic t = Train.Add<traffic>();
            t.train = true;
            t.teleporters = new[] { start.transform };
            Sensor("Container", Train.transform, Train.transform.position + new Vector3(0, 0.8f, 0), new Vector3(0.8f, 1.4f, 24), "Container");
            Sensor("TrainDetection", Train.transform, Train.transform.position + new Vector3(0, 0.65f, 0), new Vector3(3, 1.5f, 24), "TrainDetection");
            // The train halts 10 s with its front at the light (businessProgress shows the light with
            // the factory stage), and delivers at the rail's end.
            GameObject light = Business.TrainLight;
            (light.tag, light.layer) = ("TrainLight", 2);
            light.transform.position = new Vector3(25, 0.75f, 24.5f);
            Solid(light, Vector3.zero, new Vector3(3, 1.5f, 1), true);
            Sensor("RailTeleporterRight", World.transform, new Vector3(25, 0.75f, 45), new Vector3(3, 1.5f, 2), "roadTeleporter");
        }

        void BuildRoad() {
            // Northbound on x 1, southbound on x -1; a vehicle reaching either end starts again at the
            // start of one lane or the other.
            roadStarts = new[] {
                Part("RoadStartSouth", World.transform, new Vector3(1, 0.4f, -11), turn: Quaternion.Euler(0, 90, 0)).transform,
                Part("RoadStartNorth", World.transform, new Vector3(-1, 0.4f, 43), turn: Quaternion.Euler(0, -90, 0)).transform,
            };
            Sensor("RoadTeleporterSouth", World.transform, new Vector3(0, 0.5f, -14), new Vector3(6, 2, 2), "roadTeleporter");
            Sensor("RoadTeleporterNorth", World.transform, new Vector3(0, 0.5f, 46), new Vector3(6, 2, 2), "roadTeleporter");
            for (int i = 0; i < 4; i++) {
                traffic car = Vehicle(Go("Car" + i, World.transform), new Vector3(i % 2 == 0 ? 1 : -1, 0.4f, 5 + 8 * i), 1);
                car.car = true;
                Go("Beams", car.transform, new Vector3(-1.1f, 0, 0)).Add<MeshRenderer>().gameObject.Add<carBeams>();
            }
            Police(Vehicle(Go("PoliceCar0", World.transform), new Vector3(1, 0.4f, -6), 2));
            // Epic mode's emergency vehicles (shown by resources.Start).
            Police(Vehicle(Resources.policeCar, new Vector3(-1, 0.4f, 20), 2));
            Vehicle(Resources.ambulance, new Vector3(1, 0.7f, 30), 2, new Vector3(2.5f, 1.4f, 1.2f));
            Vehicle(Resources.fireTruck, new Vector3(-1, 0.7f, 36), 2, new Vector3(2.5f, 1.4f, 1.2f));
            // The car that AddMoney now and then sends down the street, hidden again at its next jump.
            Vehicle(Resources.funnyCarPeople, roadStarts[0].position, 1).tag = "SpecialTraffic";
            for (int i = 0; i < 4; i++) Go("StreetLight" + i, World.transform, new Vector3(i % 2 == 0 ? 2.5f : -2.5f, 4, 2 + 10 * i)).Add<Light>().gameObject.Add<nightLight>();
        }

        /// <summary>A vehicle of the street (tag Car): a trigger body moved by traffic, facing its lane.</summary>
        traffic Vehicle(GameObject g, Vector3 at, int materials, Vector3 size = default) {
            g.tag = "Car";
            g.transform.position = at;
            g.transform.rotation = Quaternion.Euler(0, at.x > 0 ? 90 : -90, 0);
            BoxCollider c = g.Add<BoxCollider>();
            (c.size, c.isTrigger) = (size == Vector3.zero ? new Vector3(2, 0.8f, 1) : size, true);
            g.Add<Rigidbody>().isKinematic = true;
            (g.GetComponent<MeshRenderer>() ?? g.Add<MeshRenderer>()).materials = Many(materials, i => new Material());
            traffic t = g.GetComponent<traffic>() ?? g.Add<traffic>();
            t.teleporters = roadStarts;
            return t;
        }

        static void Police(traffic t) {
            t.policeCar = true;
            policeSirens s = t.gameObject.Add<policeSirens>();
            s.siren1 = Go("Siren1", t.transform, new Vector3(0, 0.5f, 0.2f)).Add<Light>();
            s.siren2 = Go("Siren2", t.transform, new Vector3(0, 0.5f, -0.2f)).Add<Light>();
            s.sirenMaterial1 = new Material { name = "siren1" };
            s.sirenMaterial2 = new Material { name = "siren2" };
        }
    }
}
