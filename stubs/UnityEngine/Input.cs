// Stand-in for the game engine's input, camera, screen and cursor. The host feeds Input; mouse
// messages go to the object under the mouse and pointer events to the UI element the host points at.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine {
    public enum KeyCode { None, A, D, S, W, UpArrow, DownArrow, LeftArrow, RightArrow, Escape, Space, Return }

    public static class Input {
        public static Vector3 mousePosition;
        static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetMouseButton(int b) => held[b];
        public static bool GetMouseButtonDown(int b) => down[b];
        public static bool GetMouseButtonUp(int b) => up[b];
        public static bool GetKey(KeyCode k) => keys.Contains(k);
        public static bool GetKeyDown(KeyCode k) => keysDown.Contains(k);
        /// <summary>
        /// An axis the host has not set this frame reads 0 here. Unity throws an ArgumentException
        /// for an axis name that is not set up.
        /// </summary>
        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0;

        // ---- the host's side ----
        public static void SetButton(int b, bool pressed) {
            if (pressed && !held[b]) down[b] = true;
            if (!pressed && held[b]) up[b] = true;
            held[b] = pressed;
        }
        /// <summary>
        /// Each held key also counts as pressed this frame, so GetKeyDown is true on every frame
        /// the host holds it. In Unity it is true only on the first frame.
        /// </summary>
        public static void HoldKey(KeyCode k) { keys.Add(k); keysDown.Add(k); }
        public static void SetAxis(string name, float v) { axes[name] = v; }
        internal static void EndFrame() {
            for (int i = 0; i < 3; i++) down[i] = up[i] = false;
            keys.Clear(); keysDown.Clear(); axes.Clear();
        }
        internal static void Reset() {
            EndFrame(); for (int i = 0; i < 3; i++) held[i] = false; mousePosition = Vector3.zero;
            Engine.ResetPointer(); Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
        }
    }

    public sealed class Camera : Behaviour {
        public float fieldOfView = 60;
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
        float Focal => Screen.height / 2f / (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
        public Vector3 WorldToScreenPoint(Vector3 p) {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float f = Focal;
            return new Vector3(Screen.width / 2f + l.x / l.z * f, Screen.height / 2f + l.y / l.z * f, l.z);
        }
        Vector3 Local(Vector3 s, float z) => new Vector3((s.x - Screen.width / 2f) / Focal * z, (s.y - Screen.height / 2f) / Focal * z, z);
        public Vector3 ScreenToWorldPoint(Vector3 s) => transform.position + transform.rotation * Local(s, s.z);
        public Ray ScreenPointToRay(Vector3 s) => new Ray(transform.position, transform.rotation * Local(s, 1));
    }

    public static class Screen {
        public static int width = 1920, height = 1080;
        public static bool fullScreen = true;
        /// <summary>
        /// The new size applies at once here, while Unity applies a resolution change only after
        /// the current frame ends.
        /// </summary>
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public enum CursorMode { Auto, ForceSoftware }
    public class Texture { }
    public class Texture2D : Texture { public string name; }
    public static class Cursor {
        public static Texture2D current { get; private set; }
        /// <summary>
        /// The hotspot and mode are ignored here, while Unity uses them to place and draw the
        /// cursor.
        /// </summary>
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode mode) { current = texture; }
    }

    public static partial class Engine {
        static GameObject hovered, pressed, pointed;
        internal static void ResetPointer() { hovered = pressed = pointed = null; }

        /// <summary>The UI element the mouse is over (the host's "point" at a UI object).</summary>
        public static GameObject PointerTarget {
            get => pointed;
            set {
                if (value == pointed) return;
                PointerEventData e = new PointerEventData();
                if (pointed != null) foreach (IPointerExitHandler h in Handlers<IPointerExitHandler>(pointed)) h.OnPointerExit(e);
                pointed = value;
                if (pointed != null) foreach (IPointerEnterHandler h in Handlers<IPointerEnterHandler>(pointed)) h.OnPointerEnter(e);
            }
        }
        /// <summary>A click on a UI element (the host's "click"): every pointer-click handler it has.</summary>
        public static void Click(GameObject g) {
            foreach (IPointerClickHandler h in Handlers<IPointerClickHandler>(g)) h.OnPointerClick(new PointerEventData());
        }
        static IEnumerable<T> Handlers<T>(GameObject g) {
            for (Transform t = g.transform; t != null; t = t.parent) {
                T[] hs = t.gameObject.GetComponents<T>();
                if (hs.Length > 0) return hs.Where(h => ((Behaviour)(object)h).enabled);
            }
            return new T[0];
        }

        static void MouseEvents() {
            Camera cam = Camera.main;
            GameObject now = null;
            if (cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out RaycastHit hit)) now = hit.collider.gameObject;
            if (hovered != now) {
                if (hovered != null) Send(hovered, "OnMouseExit");
                hovered = now;
                if (now != null) Send(now, "OnMouseEnter");
            }
            if (hovered != null) Send(hovered, "OnMouseOver");
            if (Input.GetMouseButtonDown(0) && hovered != null) { pressed = hovered; Send(pressed, "OnMouseDown"); }
            if (pressed != null && Input.GetMouseButton(0)) Send(pressed, "OnMouseDrag");
            // No OnMouseUpAsButton is sent here. Unity sends it when the button is released over
            // the object it went down on.
            if (pressed != null && Input.GetMouseButtonUp(0)) {
                GameObject p = pressed; pressed = null;
                Send(p, "OnMouseUp");
            }
        }
    }
}

namespace UnityEngine.EventSystems {
    public class PointerEventData { }
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }

    /// <summary>Calls its listeners when its element is clicked (of the engine's event triggers, pointer click only).</summary>
    public class EventTrigger : MonoBehaviour, IPointerClickHandler {
        public Events.UnityEvent pointerClick = new Events.UnityEvent();
        public void OnPointerClick(PointerEventData eventData) => pointerClick.Invoke();
    }
}
