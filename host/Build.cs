// The host's small helpers for building scenes and prefabs in code, in their plainest form.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Host {
    public static class Build {
        /// <summary>A plain object under the parent, at a local position.</summary>
        public static GameObject Go(string name, Transform parent = null, Vector3 position = default, string tag = null) {
            GameObject g = new GameObject(name);
            if (parent != null) g.transform.SetParent(parent, false);
            g.transform.localPosition = position;
            if (tag != null) g.tag = tag;
            return g;
        }

        public static T Add<T>(this GameObject g) where T : Component => g.AddComponent<T>();

        /// <summary>An object with a box collider of the given size.</summary>
        public static GameObject Box(string name, Transform parent, Vector3 position, Vector3 size, string tag = null, bool trigger = false) {
            GameObject g = Go(name, parent, position, tag);
            BoxCollider c = g.Add<BoxCollider>();
            c.size = size;
            c.isTrigger = trigger;
            return g;
        }

        public static GameObject Ui(string name, Transform parent, bool active = true) {
            GameObject g = new GameObject(name, typeof(RectTransform));
            if (parent != null) g.transform.SetParent(parent, false);
            if (!active) g.SetActive(false);
            return g;
        }

        public static Text Label(string name, Transform parent, string text = "") {
            Text t = Ui(name, parent).Add<Text>();
            t.text = text;
            return t;
        }

        /// <summary>A button whose child 0 is its label (and child 1 a second text, as the buy buttons have),
        /// calling target.method(args) on click.</summary>
        public static Button Button(string name, Transform parent, string label, UnityEngine.Object target = null, string method = null, params object[] args) {
            GameObject g = Ui(name, parent);
            g.Add<Image>();
            Button b = g.Add<Button>();
            Label("Text", g.transform, label);
            if (target != null) b.onClick.AddCall(target, method, args);
            return b;
        }

        /// <summary>A toggle: child 0 its background, child 1 its label.</summary>
        public static Toggle Toggle(string name, Transform parent, string label, bool on) {
            GameObject g = Ui(name, parent);
            Toggle t = g.Add<Toggle>();
            Ui("Background", g.transform).Add<Image>();
            Label("Label", g.transform, label);
            t.isOn = on;
            return t;
        }

        public static Slider Slider(string name, Transform parent, float max, float value = 0) {
            Slider s = Ui(name, parent).Add<Slider>();
            s.maxValue = max;
            s.value = value;
            return s;
        }

        public static AudioClip Clip(string name, float length = 1) => AudioClip.Create(name, length);

        public static AudioSource Audio(this GameObject g, AudioClip clip = null, bool loop = false) {
            AudioSource a = g.Add<AudioSource>();
            a.clip = clip;
            a.loop = loop;
            return a;
        }

        public static T[] Many<T>(int n, Func<int, T> make) {
            T[] a = new T[n];
            for (int i = 0; i < n; i++) a[i] = make(i);
            return a;
        }
    }
}
