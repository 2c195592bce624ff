// The host's typed commands: the player's input, one command a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Host {
    public class Shell {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        /// <summary>Runs one command and returns what it prints.</summary>
        public string Run(string line) {
            // Runs of spaces are merged, so "click  Quit" has the same words as "click Quit".
            string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with # print nothing and run no frames.
            if (w.Length == 0 || w[0].StartsWith("#")) return "";
            try {
                switch (w[0]) {
                    case "frames": Frames(int.Parse(w[1], Inv)); return "";
                    case "click": return Click(Rest(w, 1, out string arg), arg);
                    // The text is everything after the command and the name: "type Field hello
                    // world" gives "hello world". If nothing follows the name, the text is empty.
                    case "type": return Type(w[1], line.TrimStart().Length > w[0].Length + w[1].Length + 2 ? line.TrimStart().Substring(w[0].Length + w[1].Length + 2) : "");
                    case "slide": return Slide(w[1], float.Parse(w[2], Inv));
                    case "point": return Point(w);
                    case "down": Input.SetButton(Button(w[1]), true); return "";
                    case "up": Input.SetButton(Button(w[1]), false); return "";
                    // Down and up fall in separate frames, so scripts see the press in one frame
                    // and the release in the next.
                    case "press":
                        Input.SetButton(Button(w[1]), true); Frames(1);
                        Input.SetButton(Button(w[1]), false); Frames(1);
                        return "";
                    // The key name is matched ignoring case, so "space" parses as KeyCode.Space;
                    // one frame runs after it.
                    case "key": Input.HoldKey(Enum.Parse<KeyCode>(w[1], true)); Frames(1); return "";
                    // The last word is the value and the words before it are the axis name: "axis
                    // Mouse ScrollWheel 0.5" sets "Mouse ScrollWheel" to 0.5.
                    case "axis": Input.SetAxis(string.Join(" ", w[1..^1]), float.Parse(w[^1], Inv)); Frames(1); return "";
                    case "show": return Show(Find(string.Join(" ", w.Skip(1))));
                    case "prefs": return Prefs(w.Length > 1 ? string.Join(" ", w.Skip(1)) : null);
                    case "scene": return Engine.SceneName;
                    case "quit": Engine.Quit(); return "";
                    default: return "error: unknown command '" + w[0] + "'";
                }
            } catch (HostError e) {
                return "error: " + e.Message;
            } catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
                return "error: bad arguments for '" + w[0] + "'";
            }
        }

        class HostError : Exception { public HostError(string m) : base(m) { } }

        public static void Frames(int n) {
            // Stops early once a frame asks to quit, so "frames 100" after a quit runs no more
            // frames.
            for (int i = 0; i < n && !Engine.QuitRequested; i++) Engine.Step();
        }

        static int Button(string side) => side == "left" ? 0 : side == "right" ? 1 : throw new HostError("no mouse button '" + side + "'");

        /// <summary>"click NAME" or "click NAME INDEX" (a dropdown's option).</summary>
        static string Rest(string[] w, int from, out string arg) {
            arg = null;
            // A trailing integer counts as a dropdown index only if the whole text is not itself
            // an object's name: "click Resolution 3" gives "Resolution" and "3", unless an object
            // named "Resolution 3" exists.
            if (w.Length > from + 1 && int.TryParse(w[^1], out _) && Find(string.Join(" ", w.Skip(from)), false) == null) {
                arg = w[^1];
                return string.Join(" ", w.Skip(from).Take(w.Length - from - 1));
            }
            return string.Join(" ", w.Skip(from));
        }

        /// <summary>A scene object by name or path "Parent/Child"; active objects first.</summary>
        public static GameObject Find(string name, bool required = true) {
            string[] parts = name.Split('/');
            // Only the last path segment is matched against names here; the parent check below
            // then tests the earlier segments.
            IEnumerable<GameObject> found = Engine.SceneObjects.Where(g => g.name == parts[^1]);
            found = found.Where(g => {
                Transform t = g.transform;
                // The path must match the nearest parents, not the whole chain from the root:
                // "Settings/Apply" finds any Apply whose parent is named Settings.
                for (int i = parts.Length - 2; i >= 0; i--) {
                    t = t.parent;
                    if (t == null || t.name != parts[i]) return false;
                }
                return true;
            });
            // Active objects sort first; OrderBy is stable, so among equals the first one in the
            // scene's list wins.
            GameObject hit = found.OrderBy(g => g.activeInHierarchy ? 0 : 1).FirstOrDefault();
            // With required false a miss returns null, which Rest relies on to test a name.
            if (hit == null && required) throw new HostError("no object '" + name + "'");
            return hit;
        }

        static GameObject Active(string name) {
            GameObject g = Find(name);
            // Every interaction goes through here, so a hidden or inactive object gives an error
            // and is never clicked.
            if (!g.activeInHierarchy) throw new HostError("'" + name + "' is not active");
            return g;
        }

        string Click(string name, string arg) {
            GameObject g = Active(name);
            if (g.GetComponent<Button>() is Button b) {
                // A disabled or non-interactable button returns an error line instead of throwing.
                if (!b.enabled || !b.interactable) return "error: '" + name + "' is not interactable";
                Engine.Click(g);
            } else if (g.GetComponent<Toggle>() is Toggle t) {
                if (!t.interactable) return "error: '" + name + "' is not interactable";
                t.isOn = !t.isOn;
            } else if (g.GetComponent<Dropdown>() is Dropdown d) {
                // With no index the dropdown steps to the next option and wraps: with 7 options, 6
                // goes to 0. Math.Max keeps an empty list from dividing by zero, so the value
                // becomes 0.
                d.value = arg != null ? int.Parse(arg, Inv) : (d.value + 1) % Math.Max(1, d.options.Count);
            } else return "error: '" + name + "' is not a button, toggle or dropdown";
            return "";
        }

        string Type(string name, string text) {
            GameObject g = Active(name);
            // Falls back to a child named "Text", the layout of text fields such as CompanyName in
            // the new-game scene.
            Text t = g.GetComponent<Text>() ?? g.transform.Find("Text")?.GetComponent<Text>();
            if (t == null) return "error: '" + name + "' is not a text field";
            t.text = text;
            return "";
        }

        string Slide(string name, float value) {
            Slider s = Active(name).GetComponent<Slider>();
            if (s == null) return "error: '" + name + "' is not a slider";
            s.value = value;
            return "";
        }

        string Point(string[] w) {
            Camera cam = Camera.main;
            // Four words with a number first are read as world coordinates: "point 1 0.5 -2"
            // projects that point through the main camera.
            if (w.Length == 4 && float.TryParse(w[1], NumberStyles.Float, Inv, out float x)) {
                if (cam == null) return "error: no main camera";
                Engine.PointerTarget = null;
                Input.mousePosition = cam.WorldToScreenPoint(new Vector3(x, float.Parse(w[2], Inv), float.Parse(w[3], Inv)));
                return "";
            }
            GameObject g = Active(string.Join(" ", w.Skip(1)));
            // UI objects become the pointer target directly and need no camera; world objects
            // clear that target so that the mouse position counts instead.
            if (g.transform is RectTransform) { Engine.PointerTarget = g; return ""; }
            if (cam == null) return "error: no main camera";
            Engine.PointerTarget = null;
            Collider c = g.GetComponent<Collider>();
            // An enabled collider's bounds centre is used, since that is what a ray hits;
            // otherwise the transform's position is used.
            Vector3 at = c != null && c.enabled ? c.bounds.center : g.transform.position;
            Input.mousePosition = cam.WorldToScreenPoint(at);
            return "";
        }

        static string Show(GameObject g) {
            StringBuilder s = new StringBuilder();
            s.Append(g.name).Append(": active ").Append(g.activeInHierarchy ? "yes" : "no")
                .Append(", position ").Append(g.transform.position).Append(", tag ").Append(g.tag).AppendLine();
            foreach (Text t in g.GetComponents<Text>()) s.Append("  text: ").AppendLine(t.text);
            foreach (TextMesh t in g.GetComponents<TextMesh>()) s.Append("  text: ").AppendLine(t.text);
            foreach (Transform c in g.transform)
                if (c.gameObject.activeInHierarchy && c.GetComponent<Text>() is Text ct) s.Append("  ").Append(c.name).Append(": ").AppendLine(ct.text);
            if (g.GetComponent<Slider>() is Slider sl) s.Append("  value: ").AppendLine(sl.value.ToString(Inv));
            if (g.GetComponent<Button>() is Button bt) s.Append("  interactable: ").AppendLine(bt.interactable ? "yes" : "no");
            if (g.transform is RectTransform rt && (rt.offsetMin != Vector2.zero || rt.offsetMax != Vector2.zero))
                s.Append("  offsets: ").Append(rt.offsetMin).Append(' ').Append(rt.offsetMax).AppendLine();
            // An Image's colour comes first; a renderer's material colour is shown only when there
            // is no Image.
            if (g.GetComponent<Image>() is Image im) s.Append("  color: ").Append(im.color).AppendLine();
            else if (g.GetComponent<Renderer>() is Renderer rd && rd.sharedMaterial != null) s.Append("  color: ").Append(rd.sharedMaterial.color).AppendLine();
            if (g.GetComponent<Light>() is Light li) s.Append("  light: ").Append(li.enabled ? "on" : "off").Append(", intensity ").AppendLine(li.intensity.ToString("0.###", Inv));
            if (g.GetComponent<Renderer>() is Renderer re) s.Append("  renderer: ").AppendLine(re.enabled ? "on" : "off");
            if (g.GetComponent<AudioSource>() is AudioSource au)
                s.Append("  audio: ").Append(au.clip?.name ?? "none").Append(au.isPlaying ? ", playing" : ", stopped").AppendLine(au.mute ? ", muted" : ", unmuted");
            if (g.GetComponent<Camera>() != null) s.Append("  cursor: ").AppendLine(Cursor.current?.name ?? "default");
            // Only components from the game's own assembly (the one defining resources) have their
            // public instance fields listed.
            foreach (Component c in g.GetComponents<Component>().Where(c => c.GetType().Assembly == typeof(resources).Assembly)) {
                s.Append("  ").Append(c.GetType().Name).AppendLine(":");
                foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
                    object v = f.GetValue(c);
                    // Nulls, destroyed Unity objects (their == null is true) and arrays are
                    // skipped; other Unity objects are shown by name.
                    if (v == null || v is UnityEngine.Object o && o == null || v is Array) continue;
                    s.Append("    ").Append(f.Name).Append(" = ").AppendLine(v is UnityEngine.Object uo ? uo.name : Convert.ToString(v, Inv));
                }
            }
            // TrimEnd drops the final newline so the host's WriteLine adds no blank line.
            return s.ToString().TrimEnd();
        }

        static string Prefs(string key) {
            // With no key every stored key is listed; a named key that is missing prints "(none)".
            IEnumerable<string> keys = key == null ? PlayerPrefs.Keys : new[] { key };
            return string.Join("\n", keys.Select(k => k + " = " + (PlayerPrefs.HasKey(k) ? Convert.ToString(PlayerPrefs.Raw(k), Inv) : "(none)")));
        }
    }
}
