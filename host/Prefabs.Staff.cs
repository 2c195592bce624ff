// The staff's prefabs: the hiring preview, the six roles of worker (male and female), the
// commuter car, the employee card and the promotion effect.
using RAIN.Core;
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host {
    public static partial class Prefabs {
        /// <summary>Where the hand rests and where it presses the desk's button, in the worker's space.</summary>
        public static readonly Vector3 HandRest = new Vector3(0, 0.4f, 0), HandPress = new Vector3(-0.28f, -0.3f, 0);

        /// <summary>
        /// Registers sixteen paths: a placeholder worker, twelve workers (six roles times the two
        /// genders), the commuter car, the employee card and the promotion effect.
        /// </summary>
        static partial void RegisterStaff() {
            Engine.RegisterPrefab("temp/worker", () => {
                GameObject g = Go("worker_temp");
                g.Add<MeshRenderer>();
                return g;
            });
            // C# gives each foreach pass a fresh role and female, so each lambda builds its own
            // pair: "workers/janitor_female", for example, calls Worker("janitor", true).
            foreach (string role in new[] { "worker", "researcher", "janitor", "electrician", "guard", "factoryWorker" })
                foreach (bool female in new[] { false, true })
                    Engine.RegisterPrefab("workers/" + role + (female ? "_female" : "_male"), () => Worker(role, female));
            Engine.RegisterPrefab("workers/WorkerCar", WorkerCar);
            Engine.RegisterPrefab("Menu/employeeInfo", EmployeeCard);
            Engine.RegisterPrefab("Effects/Promote", () => {
                GameObject g = Go("Promote");
                g.Add<ParticleSystem>();
                g.Add<ParticleSystemAutoDestroy>();
                return g;
            });
        }

        /// <summary>Walk while "walk" is set; while "work" is set the hand types on the desk's button,
        /// ten presses a second.</summary>
        static readonly AnimatorController WorkerAnimator = new AnimatorController {
            states = { ("Walk", a => a.GetBool("walk")), ("Work", a => a.GetBool("work")), ("Idle", a => true) },
            motion = a => {
                // The hand is looked up by name every frame, so a worker without a "Hand" child
                // simply keeps still.
                Transform hand = a.transform.Find("Hand");
                // Time.time % 0.1 is below 0.05 for the first half of each tenth of a second,
                // which gives ten presses a second: at 1.23 s the remainder is about 0.03, so the
                // hand presses; at 1.27 s it is about 0.07, so it rests. Walking wins over work,
                // so a walking worker never presses.
                bool press = a.GetBool("work") && !a.GetBool("walk") && Time.time % 0.1f < 0.05f;
                if (hand != null) hand.localPosition = press ? HandPress : HandRest;
            }
        };

        static GameObject Worker(string role, bool female) {
            // The 0.25 by 1 by 0.25 box is tagged "Worker", and the suffix matches the registered
            // path.
            GameObject g = Box(role + (female ? "_female" : "_male"), null, Vector3.zero, new Vector3(0.25f, 1, 0.25f), "Worker");
            worker w = g.Add<worker>();
            g.Add<gender>().female = female;
            g.Audio(Clip("hello"));
            Animator anim = g.Add<Animator>();
            anim.controller = WorkerAnimator;
            Rigidbody body = g.Add<Rigidbody>();
            // Kinematic and without gravity: the body moves only when its position is set, as the
            // AIRig does each frame, and physics does not push it.
            body.isKinematic = true;
            body.useGravity = false;
            // This one rig is stored on the worker and, below, also goes to the janitor and
            // electrician components, so all of them steer the same AI memory.
            AIRig rig = w.AIsystem = g.Add<AIRig>();
            g.Add<pickupObjects>().worker = true;

            // Child 0 the hand, child 1 the body's skin (its colour goes to the car), then the icons.
            GameObject hand = Box("Hand", g.transform, HandRest, new Vector3(0.08f, 0.08f, 0.08f), null, true);
            // Layer 2 is Unity's built-in Ignore Raycast layer, so pointer raycasts pass through
            // the hand.
            hand.layer = 2;
            hand.Add<Rigidbody>().isKinematic = true;
            // The hand's clickButton points back to this worker; the Rigidbody lets the hand's
            // collider report contacts while it is moved by position.
            hand.Add<clickButton>().theWorker = w;
            GameObject skin = Go("Body", g.transform);
            skin.Add<SkinnedMeshRenderer>();
            // The tint sits on the root but only lists the Body child, which is the object whose
            // colour the comment above says the car takes.
            randomColor tint = g.Add<randomColor>();
            tint.worker = true;
            tint.colors = new[] { skin };
            // Every icon hangs 0.9 above the worker's origin and starts hidden, so it shows only
            // when the worker script activates it.
            GameObject Icon(string name) { GameObject i = Go(name, g.transform, new Vector3(0, 0.9f, 0)); i.SetActive(false); return i; }
            w.thoughtCloud = Icon("ThoughtCloud");
            w.happyIcon = Icon("HappyIcon");
            w.sadIcon = Icon("SadIcon");
            w.lunchIcon = Icon("LunchIcon");
            w.surprisedIcon = Icon("SurprisedIcon");
            w.elevatorIcon = Icon("ElevatorIcon");
            w.sleepIcon = Icon("SleepIcon");

            // Three money clips, named from the index Many passes in; each other sound is a
            // one-element array.
            w.moneySound = Many(3, i => Clip("money" + i));
            w.buySound = new[] { Clip("buy") };
            w.buttonSound = new[] { Clip("button") };
            w.promoted = new[] { Clip("promoted") };
            w.picked = new[] { Clip("picked") };
            w.dropped = new[] { Clip("dropped") };
            w.fired = new[] { Clip("fired") };

            // The plain "worker" role matches no case, so it gets no role flag and no extra
            // component.
            switch (role) {
                case "researcher": w.isResearcher = true; break;
                case "factoryWorker": w.isFactoryWorker = true; break;
                case "janitor":
                    w.isJanitor = true;
                    // Janitors and electricians share the worker's own Animator, AIRig and worker
                    // component and get no new ones.
                    janitor j = g.Add<janitor>();
                    (j.animator, j.AISystem, j.workerSystem) = (anim, rig, w);
                    break;
                case "electrician":
                    w.isElectrician = true;
                    electrician e = g.Add<electrician>();
                    (e.animator, e.AISystem, e.workerSystem, e.repairSound) = (anim, rig, w, Clip("repair"));
                    break;
                case "guard":
                    w.isGuard = true;
                    g.Add<guard>();
                    // What the intruder runs into; its own body keeps its messages off the guard's.
                    GameObject zone = Box("GuardZone", g.transform, Vector3.zero, new Vector3(1, 1, 1), "Guard", true);
                    // Layer 2, as on the hand, keeps the guard zone out of pointer raycasts.
                    zone.layer = 2;
                    zone.Add<Rigidbody>().isKinematic = true;
                    break;
            }
            return g;
        }

        /// <summary>The car root (tag WorkersCar, draggable) carries the car at child 0 with its
        /// sensors, and the two route rigs, which drive the root.</summary>
        static GameObject WorkerCar() {
            // The root is what gets tagged, picked up and moved; its 1 by 0.6 by 2 box sets the
            // car's outline.
            GameObject root = Box("WorkerCar", null, Vector3.zero, new Vector3(1, 0.6f, 2), "WorkersCar");
            root.Add<Rigidbody>().isKinematic = true;
            root.Add<pickupObjects>().car = true;
            GameObject car = Go("Car", root.transform);
            WorkerCar c = car.Add<WorkerCar>();
            car.Add<MeshRenderer>();
            // Box1 is the same size as the root but a trigger, so it reports overlaps and does not
            // block anything.
            c.Box1 = car.Add<BoxCollider>();
            (c.Box1.size, c.Box1.isTrigger) = (new Vector3(1, 0.6f, 2), true);
            // Box2 is a 1-long trigger set 1.5 ahead along z, reaching past the car's front; Box3
            // is a slightly larger trigger around the whole car.
            c.Box2 = Box("Box2", car.transform, new Vector3(0, 0, 1.5f), new Vector3(1, 0.6f, 1), null, true).GetComponent<BoxCollider>();
            c.Box3 = Box("Box3", car.transform, Vector3.zero, new Vector3(1.2f, 0.6f, 2.2f), null, true).GetComponent<BoxCollider>();
            // Both rigs set body to the root, so either route moves the whole car; AIGoToWork
            // starts disabled, so only AIGoHome moves it at first.
            c.AIGoHome = Go("AIGoHome", root.transform).Add<AIRig>();
            c.AIGoHome.body = root.transform;
            c.AIGoToWork = Go("AIGoToWork", root.transform).Add<AIRig>();
            c.AIGoToWork.body = root.transform;
            c.AIGoToWork.enabled = false;
            return root;
        }

        /// <summary>A card of the employee list: each value text sits under its caption.</summary>
        static GameObject EmployeeCard() {
            GameObject g = Ui("employeeInfo", null);
            employeeInfo e = g.Add<employeeInfo>();
            e.Name = Label("Name", g.transform);
            // Each value label is made a child of its caption label, so a value shows and moves
            // with its caption.
            e.TotalIncome = Label("TotalIncome", Label("IncomeCaption", g.transform, "INCOME").transform);
            e.TotalSalary = Label("TotalSalary", Label("SalaryCaption", g.transform, "SALARY").transform);
            e.promoteButton = Button("Promote", g.transform, "PROMOTE", e, "PromoteWorker");
            // The Kick button is not stored on the card; its click only calls KickWorker.
            Button("Kick", g.transform, "KICK", e, "KickWorker");
            return g;
        }
    }
}
