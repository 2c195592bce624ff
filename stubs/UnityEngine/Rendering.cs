// Stand-in for the game engine's rendering, audio and animation components. They hold state only:
// there is no picture and no sound.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Material : Object {
        public Color color = Color.white;
        public Material() { }
        public Material(Material source) { name = source.name; color = source.color; }
    }

    public class Renderer : Component {
        public bool enabled = true;
        Material[] _materials = { new Material() };
        bool own;
        Material[] Own() {
            if (!own) { _materials = _materials.Select(m => m == null ? null : new Material(m)).ToArray(); own = true; }
            return _materials;
        }
        /// <summary>The renderer's own material instances; assigning an array makes those its materials.</summary>
        public Material[] materials { get => (Material[])Own().Clone(); set { _materials = value; own = true; } }
        public Material material { get => Own()[0]; set { _materials = new[] { value }; own = true; } }
        public Material sharedMaterial { get => _materials[0]; set { _materials = new[] { value }; own = false; } }
        public Material[] sharedMaterials => (Material[])_materials.Clone();
        protected internal override void OnCloned(Func<object, object> remap) { own = false; }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public sealed class Light : Behaviour {
        public float intensity = 1;
        public Color color = Color.white;
    }

    public sealed class TextMesh : Component {
        public string text = "";
        public Color color = Color.white;
    }

    public sealed class ParticleSystem : Component {
        public float duration = 1;
        float startedAt = float.NegativeInfinity;
        public bool playOnAwake = true;
        public void Play() { startedAt = Time.time; }
        public void Stop() { startedAt = float.NegativeInfinity; }
        /// <summary>
        /// The system plays for exactly one duration after Play and never loops. It also has no
        /// particle lifetime, so it stops at once when the duration ends, unlike Unity.
        /// </summary>
        public bool isPlaying => Time.time < startedAt + duration;
        /// <summary>A system that plays on awake starts at the first question.</summary>
        public bool IsAlive() {
            if (playOnAwake && float.IsNegativeInfinity(startedAt)) startedAt = Time.time;
            return isPlaying;
        }
    }

    public sealed class AudioClip : Object {
        public float length = 1;
        public static AudioClip Create(string name, float length) => new AudioClip { name = name, length = length };
    }

    public sealed class AudioSource : Behaviour {
        public AudioClip clip;
        public bool mute, loop, playOnAwake = true;
        public float volume = 1;
        float endsAt = float.NegativeInfinity;
        public AudioClip lastPlayed { get; private set; }
        public void Play() { lastPlayed = clip; endsAt = clip == null ? 0 : Time.realtimeSinceStartup + clip.length; }
        public void PlayOneShot(AudioClip c) { lastPlayed = c; }
        public void Stop() { endsAt = float.NegativeInfinity; }
        public bool isPlaying => clip != null && enabled && gameObject.activeInHierarchy && (loop ? endsAt > float.NegativeInfinity : Time.realtimeSinceStartup < endsAt);
    }

    /// <summary>What a prefab supplies for its Animator: states with a tag and the condition on the
    /// parameters under which the animator is in them (first that holds wins), and an optional
    /// per-frame motion for clips that move a child.</summary>
    public sealed class AnimatorController {
        public List<(string tag, Func<Animator, bool> when)> states = new List<(string, Func<Animator, bool>)>();
        public Action<Animator> motion;
    }

    public struct AnimatorStateInfo {
        internal string tag;
        public bool IsTag(string t) => tag == t;
    }

    public sealed class Animator : Behaviour {
        public AnimatorController controller;
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetBool(string name, bool v) => parameters[name] = v;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
        public void SetFloat(string name, float v) => parameters[name] = v;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) && v is float f ? f : 0;
        public void SetInteger(string name, int v) => parameters[name] = v;
        public int GetInteger(string name) => parameters.TryGetValue(name, out object v) && v is int i ? i : 0;
        /// <summary>
        /// The trigger stays set until another call changes it. Unity resets a trigger once a
        /// transition uses it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
        /// <summary>
        /// The layer index is ignored. The state is whichever of the controller's conditions holds
        /// first at the moment of the call, with no transition time, unlike Unity's per-layer state
        /// machine.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) =>
            new AnimatorStateInfo { tag = controller?.states.FirstOrDefault(s => s.when(this)).tag ?? "" };
        protected internal override void OnCloned(Func<object, object> remap) { parameters = new Dictionary<string, object>(parameters); }
    }

    public static partial class Engine {
        static void AnimateStep() {
            foreach (Animator a in Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Animator>()).ToList())
                if (a.enabled && a.controller?.motion != null) a.controller.motion(a);
        }
    }
}
