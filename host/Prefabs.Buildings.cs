// The buildings' prefabs: the office block and its floors, the placers' previews, the placed plants,
// soda machine, desk and elevator, and the floating texts. The office models lie on their side
// (they are placed at x -90), so in a floor's own frame x and y run along the ground and z points up.
// A floor is 1.153 high; only its slab (z 0 to 0.2) is solid, so the mouse reaches what stands on it.
using UnityEngine;
using static Host.Build;

namespace Host {
    public static partial class Prefabs {
        static partial void RegisterBuildings() {
            Engine.RegisterPrefab("buildings/office_start_block", () => Office(true));
            Engine.RegisterPrefab("buildings/office_block", () => Office(false));
            foreach (string p in new[] { "temp/office_block_temp", "temp/Elevator", "temp/Plant", "temp/Soda_machine", "temp/officeDesk" })
                Engine.RegisterPrefab(p, () => Look(p.Substring(5)));
            foreach (string p in new[] { "Plant", "Plant_cone", "Plant_star", "Plant_donut" })
                Engine.RegisterPrefab("buildings/Placements/" + p, () => Decoration(p, "Plant"));
            Engine.RegisterPrefab("buildings/Placements/Soda_machine", () => Decoration("Soda_machine", "Soda"));
            Engine.RegisterPrefab("buildings/Placements/officeDesk", () => Look("officeDesk"));
            Engine.RegisterPrefab("buildings/Placements/Elevator", () => Look("Elevator"));
            Engine.RegisterPrefab("buyItemText", () => FloatingText("buyItemText", ""));
            Engine.RegisterPrefab("NotEnoughMoney", () => FloatingText("NotEnoughMoney", "NOT ENOUGH MONEY"));
            Engine.RegisterPrefab("IncomeText", () => FloatingText("IncomeText", ""));
            Engine.RegisterPrefab("ResearchText", () => FloatingText("ResearchText", ""));
        }

        /// <summary>A plain shape: a renderer and nothing the mouse can hit (previews and props).</summary>
        static GameObject Look(string name) {
            GameObject g = Go(name);
            g.Add<MeshRenderer>();
            return g;
        }

        /// <summary>The start block (the building: its ground floor) or a floor stacked on it. A floor
        /// stands a quarter turn from its start block (place.cs turns it so), so the start block's plan
        /// is 3 by 2 and a floor's 2 by 3, with the elevator shaft above the start block's elevator 0
        /// (elevator 0 of a floor on a left plate, elevator 1 on a right one). What stands inside keeps
        /// off the half the camera looks across.</summary>
        static GameObject Office(bool start) {
            GameObject root = Go(start ? "office_start_block" : "office_block", null, Vector3.zero, "Office");
            Transform t = root.transform;
            Vector2[] plan = start
                ? new[] { new Vector2(3, 2), new Vector2(-0.6f, -0.45f), new Vector2(0.6f, -0.45f), new Vector2(-1.2f, -0.6f), new Vector2(1.2f, -0.6f),
                    new Vector2(-0.6f, 0.45f), new Vector2(0.6f, 0.45f), new Vector2(1.35f, -0.8f), new Vector2(-1.35f, -0.8f) }
                : new[] { new Vector2(2, 3), new Vector2(-0.45f, -0.6f), new Vector2(0.45f, -0.6f), new Vector2(-0.6f, -1.2f), new Vector2(0.6f, -1.2f),
                    new Vector2(-0.45f, 0.6f), new Vector2(0.45f, 0.6f), new Vector2(-0.8f, -1.35f), new Vector2(0.8f, 1.35f) };
            Vector3 At(int i, float z) => new Vector3(plan[i].x, plan[i].y, z);
            Vector3 slab = new Vector3(plan[0].x, plan[0].y, 0.2f);
            MeshCollider mesh = root.Add<MeshCollider>();
            mesh.center = new Vector3(0, 0, 0.1f);
            mesh.size = slab;
            root.Add<BoxCollider>().center = new Vector3(0, 0, 0.1f);
            root.GetComponent<BoxCollider>().size = slab;
            root.Add<MeshRenderer>().materials = new[] { new Material { name = "wall" }, new Material { name = "glass" } };
            root.Audio(Clip("build", 2));
            officeData data = root.Add<officeData>();
            if (start) {
                building b = root.Add<building>();
                // The way in (workers and the intruder arrive here) and the office volume the
                // intruder enters; both are triggers the mouse passes through (layer 2).
                GameObject doors = b.entrence = Box("FrontDoors", t, new Vector3(0, 1.1f, 0.5f), new Vector3(1, 0.2f, 1), "OfficeEntrence", true);
                GameObject inside = Box("Inside", t, new Vector3(0, 0, 0.6f), new Vector3(3, 2, 1.1f), "Office", true);
                doors.layer = inside.layer = 2;
            }
            Go("Particles", t).Add<ParticleSystem>().playOnAwake = false;
            data.elevator = Many(2, i => Go("Elevator" + i, t, At(7 + i, 0.6f)));
            foreach (GameObject e in data.elevator) e.SetActive(false);
            // Desks for staff: a trigger spot with the desk (child 0: its button, then the broken look)
            // and its recycle bin (child 1).
            data.officeAreas = Many(2, i => Desk("OfficeDesk" + (i + 1), t, At(1 + i, 0.42f)));
            GameObject[] plants = Many(2, i => Box("PlantArea" + (i + 1), t, At(3 + i, 0.75f), new Vector3(0.4f, 0.4f, 0.6f), "PlantArea", true));
            for (int i = 0; i < 2; i++) plants[i].Add<PlaceAreaID>().ID = i + 1;
            GameObject deskLeft = Box("DeskSpotLeft", t, At(5, 0.35f), new Vector3(0.4f, 0.4f, 0.3f), "OfficeDeskLeft", true);
            GameObject deskRight = Box("DeskSpotRight", t, At(6, 0.35f), new Vector3(0.4f, 0.4f, 0.3f), "OfficeDeskRight", true);
            data.decorationPlaces = new[] { plants[0], plants[1], deskLeft, deskRight };
            return root;
        }

        static GameObject Desk(string name, Transform floor, Vector3 at) {
            GameObject spot = Box(name, floor, at, new Vector3(0.6f, 0.5f, 0.4f), "OfficeDesk", true);
            GameObject desk = Box("Desk", spot.transform, Vector3.zero, new Vector3(0.4f, 0.3f, 0.3f), "Desk", true);
            desk.Add<officeDesk>();
            // The desk's button, which the worker's hand clicks for income; a broken desk turns it off.
            Box("Button", desk.transform, new Vector3(0, 0, 0.1f), new Vector3(0.4f, 0.4f, 0.15f), "Button", true).Audio();
            Go("Broken", desk.transform).SetActive(false);
            GameObject bin = Box("RecycleBin", spot.transform, new Vector3(0.2f, 0.15f, -0.1f), new Vector3(0.1f, 0.1f, 0.1f), "RecycleBin", true);
            recycleBin r = bin.Add<recycleBin>();
            r.fill = Clip("fill");
            r.empty = Clip("empty");
            GameObject paper = Box("Paper", bin.transform, Vector3.zero, new Vector3(0.08f, 0.08f, 0.08f), "Trash", true);
            paper.Audio();
            paper.SetActive(false);
            return spot;
        }

        /// <summary>A plant or the soda machine: it claims the slot it lands in (decorationEntity).</summary>
        static GameObject Decoration(string name, string tag) {
            GameObject g = Box(name, null, Vector3.zero, new Vector3(0.3f, 0.3f, 0.6f), tag, true);
            g.GetComponent<BoxCollider>().center = new Vector3(0, 0, 0.3f);
            g.Add<Rigidbody>().isKinematic = true;
            g.Add<MeshRenderer>();
            g.Add<decorationEntity>();
            if (tag == "Plant") {
                g.Add<fireObject>();
                Go("Fire", g.transform).SetActive(false);
            }
            return g;
        }

        static GameObject FloatingText(string name, string text) {
            GameObject g = Go(name);
            g.Add<MeshRenderer>();
            g.Add<textFade>();
            g.GetComponent<TextMesh>().text = text;
            return g;
        }
    }
}
