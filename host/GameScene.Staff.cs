// The staff's part of the game scene: the hire buttons, the worker window, and in the world the
// side volumes, the car spawns with their walk markers, the commuter routes with their road
// teleporters, and the guard areas.
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host {
    public partial class GameScene {
        partial void BuildStaff() {
            BuildHiring();
            BuildWorkerWindow();
            BuildCommute();
        }

        void BuildHiring() {
            placeWorker w = Hire<placeWorker>("WorkerButton", "WORKER", 250);
            (w.money, w.priceText, w.hireSound) = (Resources, Price(w), Clip("hire"));
            placeResearcher r = Hire<placeResearcher>("ResearcherButton", "RESEARCHER", 850);
            (r.money, r.priceText, r.hireSound) = (Resources, Price(r), Clip("hire"));
            placeJanitor j = Hire<placeJanitor>("JanitorButton", "JANITOR", 320);
            (j.money, j.priceText, j.hireSound) = (Resources, Price(j), Clip("hire"));
            placeElectrician e = Hire<placeElectrician>("ElectricianButton", "ELECTRICIAN", 2650);
            (e.money, e.priceText, e.hireSound) = (Resources, Price(e), Clip("hire"));
            placeGuard g = Hire<placeGuard>("GuardButton", "GUARD", 4500);
            (g.money, g.priceText, g.hireSound, g.placeGuardButton) = (Resources, Price(g), Clip("hire"), g.GetComponent<Button>());
            // The factory-worker button is made locked with the business progress; it hires here.
            placefactoryWorker f = Business.FactoryWorkerButton.gameObject.Add<placefactoryWorker>();
            Business.FactoryWorkerButton.onClick.AddCall(f, "click");
            (f.money, f.priceText, f.hireSound, f.placeWorkerButton) = (Resources, Price(f), Clip("hire"), Business.FactoryWorkerButton);
        }

        T Hire<T>(string name, string label, int price) where T : MonoBehaviour {
            Button b = PriceButton(name, BuildMenu, label, price.ToString("C0"));
            T placer = b.gameObject.Add<T>();
            b.onClick.AddCall(placer, "click");
            return placer;
        }

        static Text Price(Component button) => button.transform.Find("Price").GetComponent<Text>();

        void BuildWorkerWindow() {
            GameObject window = Resources.workerWindow;
            workerWindow w = window.Add<workerWindow>();
            w.player = Resources;
            w.workerName = Label("WorkerName", window.transform);
            w.totalIncome = Label("TotalIncome", window.transform);
            w.totalPayment = Label("TotalPayment", window.transform);
            w.currentPromotion = Label("CurrentPromotion", window.transform);
            w.stars = Slider("Stars", window.transform, 1);
            w.redArrow = Ui("RedArrow", window.transform, false);
            w.greenArrow = Ui("GreenArrow", window.transform, false);
            w.happyFace = Ui("HappyFace", window.transform, false);
            w.sadFace = Ui("SadFace", window.transform, false);
            w.promote = Button("PromoteWorker", window.transform, "PROMOTE");
            w.promote.onClick.AddCall(w, "promoteWorker", w.promote);
            Button("FireWorker", window.transform, "FIRE", w, "kickWorker");
            Button("CloseWorker", window.transform, "CLOSE", w, "closeWindow");
        }

        /// <summary>A trigger out of the mouse's way (layer 2).</summary>
        GameObject Zone(string name, Vector3 position, Vector3 size, string tag) {
            GameObject z = Box(name, World.transform, position, size, tag, true);
            z.layer = 2;
            return z;
        }

        /// <summary>Each side has a volume over its offices (a worker's first one fixes its side); behind
        /// the offices a car spawn holding the marker the workers walk to, a home route ending in a
        /// road teleporter and a work route from there back to the spawn; and a guard area on the
        /// intruder's way from the offices back to his car.</summary>
        void BuildCommute() {
            foreach (string side in new[] { "Left", "Right" }) {
                float s = side == "Left" ? -1 : 1;
                Zone(side + "Side", new Vector3(30 * s, 10, 0), new Vector3(60, 22, 80), side);
                Zone("CarSpawn" + side, new Vector3(9 * s, 0.5f, -4), new Vector3(3, 2, 3), "CarSpawn");
                Go("GoToCar" + side, World.transform, new Vector3(9 * s, 0.5f, -4), "GoToCar" + side);
                Transform home = Go("GoHome" + side, World.transform, Vector3.zero, "GoHome" + side).transform;
                Go("Waypoint0", home, new Vector3(9 * s, 0.5f, -7));
                Go("Waypoint1", home, new Vector3(20 * s, 0.5f, -7));
                Zone("RoadTeleporter" + side, new Vector3(20 * s, 0.5f, -7), new Vector3(2, 2, 2), "roadTeleporter");
                Transform work = Go("GoWork" + side, World.transform, Vector3.zero, "GoWork" + side).transform;
                Go("Waypoint0", work, new Vector3(20 * s, 0.5f, -5));
                Go("Waypoint1", work, new Vector3(9 * s, 0.5f, -4));
                Box("GuardArea" + side, World.transform, new Vector3(8 * s, 0.5f, -2.8f), new Vector3(1.5f, 1, 1.5f), "GuardArea", true);
            }
        }
    }
}
