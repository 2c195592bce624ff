// The factory line's prefabs: the factory block (desks with their buttons, the ramp and the product
// spawn, plant and soda slots, the doors, the park area with the workers' car routes), the crane (a
// jib that turns while "Work" is set, carrying the magnet), the product box and the two previews.
// The factory lies on its side like the offices (placed at x -90); its parts are laid out here in
// world terms for a factory at (-90, 0, 180), whose ramp runs east (+x) out of the building.
using System.Linq;
using UnityEngine;
using static Host.Build;

namespace Host {
    public static partial class Prefabs {
        /// <summary>The factory as placeFactory turns it on a plain plate; on a plate at (270, 90, 0) it
        /// is turned half round (-90, 0, 0).</summary>
        public static readonly Quaternion FactoryTurn = Quaternion.Euler(-90, 0, 180);
        /// <summary>The crane's jib length: the magnet circles over the box pile at a ramp's end and over
        /// the middle of the rail.</summary>
        public const float Jib = 1.75f;

        static partial void RegisterFactory() {
            Engine.RegisterPrefab("temp/factory_block_temp", () => Preview("factory_block_temp"));
            Engine.RegisterPrefab("temp/crane", () => Preview("crane_temp"));
            Engine.RegisterPrefab("buildings/factory_block", Factory);
            Engine.RegisterPrefab("buildings/crane", Crane);
            Engine.RegisterPrefab("Products/Box", () => {
                GameObject g = Box("Box", null, Vector3.zero, Vector3.one * 0.5f, "Box");
                g.Add<MeshRenderer>();
                g.Add<Rigidbody>();
                g.Add<box>();
                g.Add<pickupObjects>().Box = true;
                randomColor tint = g.Add<randomColor>();
                tint.box = true;
                tint.colors = new[] { g };
                return g;
            });
        }

        static GameObject Preview(string name) {
            GameObject g = Go(name);
            g.Add<MeshRenderer>();
            return g;
        }

        /// <summary>A box collider given in world terms (centre offset and size) on an object turned
        /// by quarter turns and scaled evenly.</summary>
        internal static BoxCollider Solid(GameObject g, Vector3 offset, Vector3 size, bool trigger = false) {
            Quaternion back = Quaternion.Inverse(g.transform.rotation);
            float s = g.transform.lossyScale.x;
            Vector3 l = back * size;
            BoxCollider c = g.Add<BoxCollider>();
            c.center = back * offset / s;
            c.size = new Vector3(System.Math.Abs(l.x), System.Math.Abs(l.y), System.Math.Abs(l.z)) / s;
            c.isTrigger = trigger;
            return c;
        }

        /// <summary>A part placed in world terms: at a point, turned as given (unturned by default)
        /// and unscaled in the world, whatever its parent's pose.</summary>
        internal static GameObject Part(string name, Transform parent, Vector3 at, Vector3 size = default, string tag = null, bool trigger = false, Quaternion? turn = null) {
            GameObject g = Go(name, parent, Vector3.zero, tag);
            g.transform.position = at;
            g.transform.rotation = turn ?? Quaternion.identity;
            if (parent != null) g.transform.localScale = Vector3.one / parent.lossyScale.x;
            if (size != Vector3.zero) Solid(g, Vector3.zero, size, trigger);
            return g;
        }

        /// <summary>A trigger the mouse passes through (layer 2).</summary>
        internal static GameObject Sensor(string name, Transform parent, Vector3 at, Vector3 size, string tag) {
            GameObject g = Part(name, parent, at, size, tag, true);
            g.layer = 2;
            return g;
        }

        static GameObject Factory() {
            GameObject root = Go("factory_block", null, Vector3.zero, "Factory");
            root.transform.rotation = FactoryTurn;
            Transform t = root.transform;
            // Only the floor slab is solid, so the mouse reaches the desks and slots on it.
            Vector3 slab = new Vector3(5, 0.15f, 5), middle = new Vector3(0, 0.075f, 0);
            MeshCollider mesh = root.Add<MeshCollider>();
            BoxCollider box = Solid(root, middle, slab);
            (mesh.center, mesh.size) = (box.center, box.size);
            root.Add<MeshRenderer>().materials = new[] { new Material { name = "wall" }, new Material { name = "glass" } };
            root.Audio(Clip("build", 2));
            root.Add<factory>();
            officeData data = root.Add<officeData>();

            // Child 0: where the workers take their cars; its child 0 is the way back to work from the
            // exit, its child 1 the way home to the exit (a road teleporter).
            GameObject park = Sensor("ParkArea", t, new Vector3(-4.5f, 0.5f, 0), new Vector3(2, 1, 3), "FactoryCarSpawn");
            Transform work = Go("WorkRoute", park.transform).transform;
            Part("Waypoint0", work, new Vector3(-6.5f, 0.3f, 1));
            Part("Waypoint1", work, new Vector3(-4.5f, 0.3f, 0));
            Transform home = Go("HomeRoute", park.transform).transform;
            Part("Waypoint0", home, new Vector3(-6.5f, 0.3f, -1));
            Part("Waypoint1", home, new Vector3(-8, 0.3f, 0));
            Go("Particles", t).Add<ParticleSystem>().playOnAwake = false;
            Sensor("FactoryExit", t, new Vector3(-8, 0.5f, 0), new Vector3(1.5f, 1, 1.5f), "roadTeleporter");

            GameObject spawn = Part("ProductSpawn", t, new Vector3(0.3f, 1.2f, 0), turn: Quaternion.Euler(0, 90, 0));
            Part("ProductRamp", t, new Vector3(1.625f, 0.55f, 0), new Vector3(3.25f, 0.1f, 0.8f), "ProductRamp");
            data.officeAreas = Many(2, i => FactoryDesk("FactoryDesk" + i, t, new Vector3(-1.2f, 0.5f, i == 0 ? -1 : 1), spawn));
            // A slot stands 0.55 over what is put in it (the placers put it there); its trigger is low,
            // so the mouse reaches the desks over it.
            GameObject[] plants = Many(2, i => Part("PlantBox" + i, t, new Vector3(2, 0.65f, i == 0 ? 2 : -2), tag: "PlantBox"));
            GameObject[] sodas = Many(2, i => Part("SodaBox" + i, t, new Vector3(-2, 0.65f, i == 0 ? 2 : -2), tag: "SodaBox"));
            foreach (GameObject slot in plants.Concat(sodas)) Solid(slot, new Vector3(0, -0.3f, 0), new Vector3(0.6f, 0.4f, 0.6f), true);
            for (int i = 0; i < 2; i++) {
                plants[i].Add<PlaceAreaID>().ID = i;
                sodas[i].Add<PlaceAreaID>().ID = i;
            }
            data.decorationPlaces = new[] { plants[0], plants[1], sodas[0], sodas[1] };

            // The way in: the doors hide while a worker passes.
            GameObject way = Sensor("Doors", t, new Vector3(-2.5f, 0.75f, 0), new Vector3(0.6f, 1.5f, 2), null);
            way.Add<Doors>().doors = Many(2, i => {
                GameObject d = Part("Door" + i, way.transform, new Vector3(-2.5f, 0.75f, i == 0 ? -0.5f : 0.5f));
                d.Add<MeshRenderer>();
                return d;
            });
            return root;
        }

        /// <summary>A desk spot (tag FactoryDesk, turned with the factory) with the desk at child 0, as the
        /// offices have; the desk's child 0 is the button a worker's hand presses, which makes a box at
        /// the spawn, its child 1 the broken look.</summary>
        static GameObject FactoryDesk(string name, Transform factory, Vector3 at, GameObject spawn) {
            GameObject spot = Part(name, factory, at, new Vector3(0.6f, 0.6f, 0.6f), "FactoryDesk", true, FactoryTurn);
            GameObject desk = Part("Desk", spot.transform, at);
            desk.Add<officeDesk>();
            // Where a hired worker's hand presses: it stands 0.02 west of the desk and 0.34 up, facing
            // south (placefactoryWorker), in a factory turned like this one.
            Vector3 press = at + new Vector3(-0.02f, 0.34f, 0) + Quaternion.Euler(0, 180, 0) * HandPress;
            GameObject button = Sensor("Button", desk.transform, press, new Vector3(0.2f, 0.2f, 0.2f), "Button");
            Go("Broken", desk.transform).SetActive(false);
            button.Audio(Clip("button"));
            spawnProduct p = button.Add<spawnProduct>();
            p.Spawn = spawn;
            p.Product = (GameObject)UnityEngine.Resources.Load("Products/Box");
            return spot;
        }

        /// <summary>Turns the jib while "Work" is set: a quarter turn a second.</summary>
        static readonly AnimatorController CraneAnimator = new AnimatorController {
            states = { ("Work", a => a.GetBool("Work")), ("Idle", a => true) },
            motion = a => {
                if (a.GetBool("Work")) a.transform.Find("Jib").Rotate(new Vector3(0, 90 * Time.deltaTime, 0));
            }
        };

        static GameObject Crane() {
            GameObject root = Go("crane");
            root.transform.rotation = Quaternion.Euler(0, 90, 0);
            Transform t = root.transform;
            Go("Particles", t).Add<ParticleSystem>().playOnAwake = false;
            root.Audio(Clip("build", 2));
            Animator anim = root.Add<Animator>();
            anim.controller = CraneAnimator;
            root.Add<craneSystem>().craneAnim = anim;
            // What feels the train: it reaches the middle of the rail on either side.
            Solid(root, new Vector3(0, 1, 0), new Vector3(4.5f, 2, 1.5f), true);
            root.layer = 2;
            Transform jib = Go("Jib", t).transform;
            // The magnet lies like the models (its z up), so a box hangs below it.
            GameObject magnet = Part("Magnet", jib, new Vector3(0, 1, -Jib), turn: Quaternion.Euler(-90, 0, 0));
            Solid(magnet, Vector3.zero, new Vector3(0.5f, 1.2f, 0.5f), true);
            magnet.layer = 2;
            magnet.Add<craneMagnet>();
            return root;
        }
    }
}
