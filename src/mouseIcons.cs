/*
 * Each frame, sets the mouse cursor from the tag of the object under the pointer. A hand-style
 * cursor is used for workers and pickable objects, a drag cursor for objects whose pickupObjects
 * reports pickedUp, and a special cursor for easter eggs. Terrain and building tags restore the
 * default cursor. While any menuWindow is active, tag-specific cursors are suppressed and the
 * default is restored once.
 */
using UnityEngine;
using System.Linq;
using RAIN;

public class mouseIcons : MonoBehaviour {

    public GameObject[] menuWindow;
    public Texture2D cursorEntity, cursorDrag, cursorEasterEgg;
    Vector2 hotSpot = Vector2.zero;
    CursorMode cursorMode = CursorMode.Auto;
    /// <summary>
    /// open is true while any menuWindow is active; reset limits the default-cursor restore to once
    /// per opening.
    /// </summary>
    bool open, reset;

    Ray ray;
    RaycastHit hit;

    void Update() {
        // reset is cleared when all windows close, so the next opening restores the default cursor
        // again.
        if (menuWindow.Any(obj => obj.activeInHierarchy == true) == false) {
            open = false;
            if (reset == true) {
                reset = false;
            }
        } else { open = true; }

        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        // When the ray hits nothing, the cursor keeps its last image.
        if (Physics.Raycast(ray, out hit)) {

            // Worker Icon
            if (hit.collider.tag == "Worker") {
                if (open == false) {
                    Cursor.SetCursor(cursorEntity, hotSpot, cursorMode);
                }
            }
            // robot icon
            if (hit.collider.tag == "Robot") {
                // Robot, Box and WorldObject colliders need a pickupObjects component; pickedUp
                // chooses the drag cursor over the entity one.
                if (hit.collider.GetComponent<pickupObjects>().pickedUp == false && open == false) {
                    Cursor.SetCursor(cursorEntity, hotSpot, cursorMode);
                } else if (hit.collider.GetComponent<pickupObjects>().pickedUp == true && open == false) {
                    Cursor.SetCursor(cursorDrag, hotSpot, cursorMode);
                }
            }
            // box icon
            if (hit.collider.tag == "Box") {
                if (hit.collider.GetComponent<pickupObjects>().pickedUp == false && open == false) {
                    Cursor.SetCursor(cursorEntity, hotSpot, cursorMode);
                } else if (hit.collider.GetComponent<pickupObjects>().pickedUp == true && open == false) {
                    Cursor.SetCursor(cursorDrag, hotSpot, cursorMode);
                }
            }
            // worldobject icon
            if (hit.collider.tag == "WorldObject") {
                if (hit.collider.GetComponent<pickupObjects>().pickedUp == false && open == false) {
                    Cursor.SetCursor(cursorEntity, hotSpot, cursorMode);
                } else if (hit.collider.GetComponent<pickupObjects>().pickedUp == true && open == false) {
                    Cursor.SetCursor(cursorDrag, hotSpot, cursorMode);
                }
            }
            // easteregg icon
            if (hit.collider.tag == "EasterEgg") {
                if (open == false) {
                    Cursor.SetCursor(cursorEasterEgg, hotSpot, cursorMode);
                }
            }
            // reset icon
            if (hit.collider.tag == "Ground" || hit.collider.tag == "Building" || hit.collider.tag == "BuildingTop" || hit.collider.tag == "Office" || hit.collider.tag == "BuildPlateLeft" || hit.collider.tag == "BuildPlateRight" || hit.collider.tag == "Factory" || hit.collider.tag == "Untagged" || hit.collider.tag == "BuildFactoryPlate") {
                // These tags restore the default cursor every frame, even with a window open.
                ResetMouse();
            } else if (open == true) {
                // Over other tags with a window open, the tag checks above set nothing, so the
                // cursor is reset on the first frame only.
                if (reset == false) {
                    ResetMouse();
                    reset = true;
                }
            }

        }

    }

    void ResetMouse() {
        // Passing null restores the system default cursor.
        Cursor.SetCursor(null, Vector2.zero, cursorMode);
    }
}
