// The events' prefabs: the robot, the UFO, the dinosaur, the turret with its preview and bullet, and
// the effects they leave.
using System;
using UnityEngine;
using static Host.Build;

namespace Host {
    public static partial class Prefabs {
        static partial void RegisterEvents() {
            Engine.RegisterPrefab("workers/worker_robot", Robot);
            Engine.RegisterPrefab("Attacks/ufo", Ufo);
            Engine.RegisterPrefab("Attacks/Dinosaur", Dinosaur);
            Engine.RegisterPrefab("temp/turret", () => {
                GameObject g = Go("turret_temp");
                Go("Turret", g.transform).Add<MeshRenderer>();
                return g;
            });
            Engine.RegisterPrefab("Defend/turret", Turret);
            Engine.RegisterPrefab("Defend/bullet", () => {
                GameObject g = Box("bullet", null, Vector3.zero, Vector3.one * 0.2f, null, true);
                g.Add<Rigidbody>().useGravity = false;
                g.Add<bullet>();
                g.layer = 2;
                return g;
            });
            foreach (string name in new[] { "Explosion", "DinoExplosion", "BulletExplosion", "Confetti" })
                Engine.RegisterPrefab("Effects/" + name, () => {
                    GameObject g = Go(name);
                    g.Add<ParticleSystem>().duration = 3;
                    g.Add<ParticleSystemAutoDestroy>();
                    return g;
                });
        }

        /// <summary>An animator whose states are (tag, condition) pairs, first that holds wins.</summary>
        public static Animator Controlled(this GameObject g, params (string tag, Func<Animator, bool> when)[] states) {
            Animator a = g.Add<Animator>();
            a.controller = new AnimatorController();
            a.controller.states.AddRange(states);
            return a;
        }

        /// <summary>The robot is shaped as a worker and seated as one; while "work" is set its hand taps the
        /// desk's button ten times a second.</summary>
        static GameObject Robot() {
            GameObject g = Box("worker_robot", null, Vector3.zero, new Vector3(0.25f, 1, 0.25f), "Robot");
            g.Audio(Clip("robot_seated"));
            Rigidbody body = g.Add<Rigidbody>();
            body.isKinematic = true;
            body.useGravity = false;
            robot r = g.Add<robot>();
            r.AIsystem = g.Add<RAIN.Core.AIRig>();
            r.moneySound = Many(3, i => Clip("money" + i));
            r.buttonSound = new[] { Clip("button") };
            r.RobotMusic = Clip("robot_music", 25);
            r.Exploded = Clip("exploded");
            Vector3 rest = new Vector3(0, 0.4f, 0), press = new Vector3(-0.28f, -0.15f, 0);
            GameObject hand = Box("Hand", g.transform, rest, Vector3.one * 0.08f, null, true);
            hand.layer = 2;
            hand.Add<Rigidbody>().isKinematic = true;
            hand.Add<clickButton>().theRobot = r;
            g.Controlled().controller.motion = a =>
                a.transform.Find("Hand").localPosition = a.GetBool("work") && Time.time % 0.1f < 0.05f ? press : rest;
            g.Add<pickupObjects>().robot = true;
            return g;
        }

        static GameObject Ufo() {
            // The trigger reaches from the saucer down to the ground: what it sweeps over is taken.
            // Triggers the mouse passes through (layer 2) leave only the saucer (UfoBase) to aim at.
            GameObject g = Box("ufo", null, Vector3.zero, new Vector3(2, 4, 2), "Ufo", true);
            g.layer = 2;
            g.GetComponent<BoxCollider>().center = new Vector3(0, -2, 0);
            g.Add<Rigidbody>().isKinematic = true;
            g.Audio();
            ufo u = g.Add<ufo>();
            u.beam = Go("Beam", g.transform);
            u.beam.SetActive(false);
            u.idleSound = Clip("ufo_idle");
            u.takeFemale = Clip("take_female");
            u.takeMale = Clip("take_male");
            u.drivingSound = Clip("ufo_driving");
            // The saucer the bullets hit is a body of its own, so what it touches is not the trigger's. It is
            // wide: the turret turns to where the mouse meets its top, off its middle.
            Box("UfoBase", g.transform, new Vector3(0, 1, 0), new Vector3(4, 2, 4), "UfoBase", true).Add<Rigidbody>().isKinematic = true;
            return g;
        }

        static GameObject Dinosaur() {
            GameObject g = Box("Dinosaur", null, Vector3.zero, new Vector3(1.2f, 3.5f, 2.5f), null, true);
            g.layer = 2;
            g.GetComponent<BoxCollider>().center = new Vector3(0, 1.75f, 0);
            g.Add<Rigidbody>().isKinematic = true;
            g.Add<Animator>();
            g.Audio();
            dinosaur d = g.Add<dinosaur>();
            d.AIsystem = g.Add<RAIN.Core.AIRig>();
            d.eatSound = Clip("eat");
            // The body the bullets hit is a body of its own, so the cars it touches are eaten once.
            Box("Dinosaur", g.transform, new Vector3(0, 2, 0), new Vector3(1, 3, 2), "Dinosaur", true).Add<Rigidbody>().isKinematic = true;
            return g;
        }

        static GameObject Turret() {
            GameObject g = Box("turret", null, Vector3.zero, new Vector3(0.6f, 1.2f, 0.6f));
            g.GetComponent<BoxCollider>().center = new Vector3(0, 0.6f, 0);
            Animator anim = g.Controlled(("fire", a => a.GetBool("active") && a.GetBool("fire")), ("active", a => a.GetBool("active")), ("idle", a => true));
            turret t = g.Add<turret>();
            t.circle = Go("Circle", g.transform);
            t.circle.SetActive(false);
            // LookAt aims the base 90 above the pointed spot: it stands almost upright, leaning toward
            // the target. The barrel hangs from it upside down and tipped 45, and the muzzle turns
            // the shot toward the target, about 13 above the horizon. "Mouse Y" pitches the barrel
            // (up lowers it) while autoAim's band lets it: from about 2 to 25 above the horizon
            // toward the north, higher toward the sides, which meets a UFO from about 8 away and a
            // dinosaur from close by to about 20 away.
            GameObject turretBase = Go("Base", g.transform, new Vector3(0, 1, 0));
            GameObject barrel = Go("Barrel", turretBase.transform);
            barrel.transform.localRotation = Quaternion.Euler(45, 0, 180);
            GameObject spawn = Go("Spawn", barrel.transform);
            spawn.transform.localRotation = Quaternion.Euler(-26, 0, 180);
            foreach (GameObject part in new[] { turretBase, barrel }) {
                part.Audio();
                autoAim aim = part.Add<autoAim>();
                aim.turret = anim;
                aim.turretBase = part == turretBase;
                aim.activateSound = Clip("turret_activate");
                aim.fireSound = Clip("turret_fire");
                aim.spawn = spawn;
            }
            return g;
        }
    }
}
