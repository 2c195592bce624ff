/*
 * Runs the main camera rig: the rig follows Target, and its first child camera slides along one
 * line to zoom, easing toward Zoom each frame. A right click on a building, building top or office
 * enters edit mode. Edit mode opens the edit menu, targets the clicked object and turns every
 * other entry in player.placedBuildings into a ghost. A ghost has its colliders off, ghost
 * materials, its decoration places and office areas on layer 2, and its elevator hidden. up() and
 * down() step the target through the building's offices list, where floor -1 means the building
 * root, and swap which entry is solid. Escape or exit() undoes the ghosting and returns to Center;
 * factories use a simpler edit mode that hides the floor buttons instead.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class playerCamera : MonoBehaviour {

    /// <summary>
    /// The target followed when not editing.
    /// </summary>
    public Transform Center;
    /// <summary>
    /// The wanted camera distance; m_Distance eases toward it. Start overwrites it with 25, so the
    /// inspector value is replaced.
    /// </summary>
    public float Zoom = 2;
    /// <summary>
    /// Rate fed to the per-frame Lerp of the distance; larger values settle faster.
    /// </summary>
    public float Damping = 2;
    public GameObject editOfficeMenu;
    public resources player;
    public Material ghost;
    public Material wall;
    public Material glass;
    public Material elevatorDoors;
    
    /// <summary>
    /// MinimumDistance and MaximumDistance clamp both the starting distance and Zoom.
    /// </summary>
    public float MaximumDistance;
    public float MinimumDistance;
    /// <summary>
    /// Multiplies scroll-wheel input before it is taken off Zoom.
    /// </summary>
    public float ScrollModifier;
    public float TurnModifier;
    public float LookModifier;

    /// <summary>
    /// The rig's first child, the camera that moves for zoom.
    /// </summary>
    private Transform m_CameraTransform;
    private Transform Target;
    /// <summary>
    /// A fixed point in the rig's local space; the camera is kept at this point minus forward times
    /// the distance, so zooming moves it along one line.
    /// </summary>
    private Vector3 m_LookAtPoint;
    /// <summary>
    /// The camera's forward direction, captured once in Start.
    /// </summary>
    private Vector3 m_LocalForwardVector;
    public  bool editing;
    private float m_Distance;
    string tempTag;
    /// <summary>
    /// Index into the root building's offices list for the current edit target; -1 means the
    /// building root itself is targeted.
    /// </summary>
    int floor;
    /// <summary>
    /// After the first edit this holds the same list object as player.placedBuildings, not a copy,
    /// so later additions are seen.
    /// </summary>
    List<GameObject> buildings = new List<GameObject>();
    GameObject office;
    RaycastHit hit;
    /// <summary>
    /// Captured in Awake and reapplied every LateUpdate, so the rig never turns.
    /// </summary>
    Quaternion rotation;
    void Awake()
    {
        rotation = transform.rotation;
    }

    void Start()
    {
        Target = Center;
        m_CameraTransform = transform.GetChild(0);
        m_LocalForwardVector = m_CameraTransform.forward;
        // Solves how far along forward the camera sits from local z 0: a local z of -10 with a
        // forward z of 0.5 gives 20, which is then clamped.
        m_Distance = (-m_CameraTransform.localPosition.z) / m_CameraTransform.forward.z;
        m_Distance = Mathf.Clamp(m_Distance, MinimumDistance, MaximumDistance);
        // The look-at point is the camera position pushed out by that distance, so the first
        // UpdateZoom puts the camera back where it started if no clamping happened.
        m_LookAtPoint = m_CameraTransform.localPosition + m_LocalForwardVector * m_Distance;
        // Set after the distance setup, so the camera then eases from its start distance toward
        // 25.
        Zoom = 25;
    }

    void Update()
    {
        hit = new RaycastHit();

        if (Input.GetMouseButtonDown(1))
        {
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
            {
                // The single | evaluates all three tag reads; the result is the same as with ||.
                if (hit.collider.tag == "Building" | hit.collider.tag == "BuildingTop" | hit.collider.tag == "Office")
                {
                    editing = true;
                    Target = hit.transform;
                    editOfficeMenu.SetActive(true);
                    office = hit.collider.gameObject;
                    // officeFloor is turned into a list index: officeFloor 3 gives index 2, and
                    // officeFloor 0 gives -1, the root.
                    floor = office.GetComponent<officeData>().officeFloor - 1;
                    // Menu child 1 is made non-interactable on the top index, where up() would do
                    // nothing, and interactable below it.
                    if (floor == office.transform.root.GetComponent<building>().offices.Count - 1)
                    {
                        editOfficeMenu.transform.GetChild(1).GetComponent<Button>().interactable = false;
                    }
                    else if (floor < office.transform.root.GetComponent<building>().offices.Count - 1)
                    {
                        editOfficeMenu.transform.GetChild(1).GetComponent<Button>().interactable = true;
                    }
                    // Menu child 2 stays usable down to index 0, since down() can still step to
                    // the root at -1.
                    if (floor > -1)
                    {
                        editOfficeMenu.transform.GetChild(2).GetComponent<Button>().interactable = true;
                    }
                    else if (floor <= -1)
                    {
                        editOfficeMenu.transform.GetChild(2).GetComponent<Button>().interactable = false;
                    }

                    if (office.transform.root.GetComponent<building>().offices == null)
                    {
                        editOfficeMenu.transform.GetChild(1).GetComponent<Button>().interactable = false;
                        editOfficeMenu.transform.GetChild(2).GetComponent<Button>().interactable = false;
                    }

                    buildings = player.placedBuildings;
                    for (var i = 0; i < buildings.Count; i++)
                    {
                        // The clicked object itself is skipped, so it stays solid while all others
                        // ghost.
                        if (buildings[i].gameObject != hit.collider.gameObject)
                        {
                            buildings[i].GetComponent<MeshCollider>().enabled = false;
                            buildings[i].GetComponent<BoxCollider>().enabled = false;
                            
                            Material[] tempMatLoad = buildings[i].GetComponent<Renderer>().sharedMaterials;
                            // The shared materials are read, so no material copies are made;
                            // they must be changed in the returned array and assigned back, as
                            // writing into that array alone changes nothing on the renderer.
                            tempMatLoad[0] = ghost;
                            // Each renderer needs at least two material slots; both become ghost
                            // here and go back to wall and glass on restore.
                            tempMatLoad[1] = ghost;
                            buildings[i].GetComponent<Renderer>().materials = tempMatLoad;

                            for (int n = 0; n <buildings[i].GetComponent<officeData>().decorationPlaces.Length; n++)
                            {
                                // Layer 2 is Unity's built-in Ignore Raycast layer, so ghosted
                                // decoration places and office areas stop catching mouse raycasts.
                                buildings[i].GetComponent<officeData>().decorationPlaces[n].layer = 2;
                            }
                            for (int n = 0; n < buildings[i].GetComponent<officeData>().officeAreas.Length; n++)
                            {
                                buildings[i].GetComponent<officeData>().officeAreas[n].layer = 2;
                            }
                            // A factory in the list has no building, and no elevator.
                            if (buildings[i].transform.root.GetComponent<building>() != null && buildings[i].transform.root.GetComponent<building>().hasElevator)
                            {
                                // The z angle picks which elevator object to hide: below 100, such
                                // as 90, uses elevator[0]; above 100, such as 270, uses
                                // elevator[1]; exactly 100 hides neither.
                                if (buildings[i].transform.localEulerAngles.z < 100)
                                {
                                    buildings[i].GetComponent<officeData>().elevator[0].gameObject.SetActive(false);
                                }
                                else if (buildings[i].transform.localEulerAngles.z > 100)
                                {
                                    buildings[i].GetComponent<officeData>().elevator[1].gameObject.SetActive(false);
                                }
                            }
                        }
                    }

                }
                else if (hit.collider.tag == "Factory")
                {
                    // Factories skip the ghosting; the floor buttons are hidden instead of made
                    // non-interactable, and Escape or exit() shows them again.
                    editing = true;
                    Target = hit.transform;
                    editOfficeMenu.SetActive(true);
                    editOfficeMenu.transform.GetChild(1).gameObject.SetActive(false);
                    editOfficeMenu.transform.GetChild(2).gameObject.SetActive(false);
                }
            }
        }
        else if (Input.GetKey(KeyCode.Escape))
        {
            // A factory target takes the else branch, which only closes the menu and shows the
            // floor buttons again.
            if (Target.tag != "Factory")
            {
                editing = false;
                Target = Center;
                editOfficeMenu.SetActive(false);
                office = null;
                floor = 0;
                for (var i = 0; i < buildings.Count; i++)
                {
                    // hit was reset at the top of this frame and no raycast runs in this branch,
                    // so hit.collider is null and every entry in the list is restored.
                    if (hit.collider == null || buildings[i].gameObject != hit.collider.gameObject)
                    {
                        buildings[i].GetComponent<MeshCollider>().enabled = true;
                        buildings[i].GetComponent<BoxCollider>().enabled = true;

                        Material[] tempMatLoad = buildings[i].GetComponent<Renderer>().sharedMaterials;
                        tempMatLoad[0] = wall;
                        tempMatLoad[1] = glass;
                        buildings[i].GetComponent<Renderer>().materials = tempMatLoad;

                        for (int n = 0; n < buildings[i].GetComponent<officeData>().decorationPlaces.Length; n++)
                        {
                            buildings[i].GetComponent<officeData>().decorationPlaces[n].layer = 0;
                        }

                        for (int n = 0; n < buildings[i].GetComponent<officeData>().officeAreas.Length; n++)
                        {
                            buildings[i].GetComponent<officeData>().officeAreas[n].layer = 0;
                        }

                        if (buildings[i].transform.root.GetComponent<building>() != null && buildings[i].transform.root.GetComponent<building>().hasElevator)
                        {
                            if (buildings[i].transform.localEulerAngles.z < 100)
                            {
                                buildings[i].GetComponent<officeData>().elevator[0].gameObject.SetActive(true);
                            }
                            else if (buildings[i].transform.localEulerAngles.z > 100)
                            {
                                buildings[i].GetComponent<officeData>().elevator[1].gameObject.SetActive(true);
                            }
                        }
                    }
                }
            }
            else
            {
                editing = false;
                Target = Center;
                editOfficeMenu.SetActive(false);
                editOfficeMenu.transform.GetChild(1).gameObject.SetActive(true);
                editOfficeMenu.transform.GetChild(2).gameObject.SetActive(true);
            }

        }
    }

    /// <summary>
    /// Runs after every Update, so a target chosen this frame is followed at once. Scroll input
    /// changes Zoom only after the move, so it takes effect from the next frame.
    /// </summary>
    void LateUpdate()
    {

        UpdateDistance();
        UpdateZoom();
        UpdatePosition();

        // Scrolling forward gives a positive axis value, which lowers Zoom and brings the camera
        // closer.
        Zoom -= Input.GetAxis("Mouse ScrollWheel") * ScrollModifier;
        Zoom = Mathf.Clamp(Zoom, MinimumDistance, MaximumDistance);

        transform.rotation = rotation;
    }

    private void UpdateDistance()
    {
        // The Lerp factor is Damping times the frame time: Damping 2 at 60 fps gives about 0.033,
        // so each frame closes about 3% of the gap.
        m_Distance = Mathf.Lerp(m_Distance, Zoom, Damping * Time.deltaTime);
    }

    private void UpdateZoom()
    {
        m_CameraTransform.localPosition = m_LookAtPoint - m_LocalForwardVector * m_Distance;
    }

    private void UpdatePosition()
    {
        if (!Target)
        {
            return;
        }
        // The rig sits 0.5 above the target's position; the null check above keeps a destroyed or
        // missing target from being read.
        transform.position = new Vector3(Target.transform.position.x, Target.transform.position.y + 0.5f, Target.transform.position.z);
    }

    /// <summary>
    /// Moves the current distance directly while it is above 0.95; Zoom is left as is, so
    /// UpdateDistance then eases the camera back toward Zoom.
    /// </summary>
    public void UpdateTheZoom(float Distance)
    {
        if (m_Distance > 0.95f)
        {
            m_Distance -= Distance;
        }
    }

    /// <summary>
    /// Does the same restore as Escape, except that entries are filtered by the name "cameraTarget"
    /// instead of by the last hit. office and floor are left as they were until the next right
    /// click sets them.
    /// </summary>
    public void exit()
    {
        if (Target.tag != "Factory")
        {
            editing = false;
            Target = Center;
            editOfficeMenu.SetActive(false);
            for (var i = 0; i < buildings.Count; i++)
            {
                if (buildings[i].name != "cameraTarget")
                {
                    buildings[i].GetComponent<MeshCollider>().enabled = true;
                    buildings[i].GetComponent<BoxCollider>().enabled = true;

                    Material[] tempMatLoad = buildings[i].GetComponent<Renderer>().sharedMaterials;
                    tempMatLoad[0] = wall;
                    tempMatLoad[1] = glass;
                    buildings[i].GetComponent<Renderer>().materials = tempMatLoad;

                    for (int n = 0; n < buildings[i].GetComponent<officeData>().decorationPlaces.Length; n++)
                    {
                        buildings[i].GetComponent<officeData>().decorationPlaces[n].layer = 0;
                    }
                    for (int n = 0; n < buildings[i].GetComponent<officeData>().officeAreas.Length; n++)
                    {
                        buildings[i].GetComponent<officeData>().officeAreas[n].layer = 0;
                    }
                    if (buildings[i].transform.root.GetComponent<building>() != null && buildings[i].transform.root.GetComponent<building>().hasElevator)
                    {
                        if (buildings[i].transform.localEulerAngles.z < 100)
                        {
                            buildings[i].GetComponent<officeData>().elevator[0].gameObject.SetActive(true);
                        }
                        else if (buildings[i].transform.localEulerAngles.z > 100)
                        {
                            buildings[i].GetComponent<officeData>().elevator[1].gameObject.SetActive(true);
                        }
                    }
                }
            }         
        }
        else
        {
            editing = false;
            Target = Center;
            editOfficeMenu.SetActive(false);
            editOfficeMenu.transform.GetChild(1).gameObject.SetActive(true);
            editOfficeMenu.transform.GetChild(2).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Steps one index down; at -1 the target becomes the building root and menu child 2 is
    /// disabled. The loop below then makes only the entry equal to the new target solid, so the
    /// root gets solid only if it is itself in the list.
    /// </summary>
    public void down()
    {
        if (floor > -1)
        {
            floor--;
            if (floor == -1)
            {
                Target = office.transform.root;
                editOfficeMenu.transform.GetChild(2).GetComponent<Button>().interactable = false;
            }
            else
            {
                Target = office.transform.root.GetComponent<building>().offices[floor].transform;
            }
            // Leaving the top index makes the up button, menu child 1, usable again.
            if (floor < office.transform.root.GetComponent<building>().offices.Count - 1)
            {
                editOfficeMenu.transform.GetChild(1).GetComponent<Button>().interactable = true;
            }
            for (var i = 0; i < buildings.Count; i++)
            {
                if (buildings[i].gameObject != Target.gameObject)
                {
                    buildings[i].GetComponent<MeshCollider>().enabled = false;
                    buildings[i].GetComponent<BoxCollider>().enabled = false;
                    
                    Material[] tempMatLoad = buildings[i].GetComponent<Renderer>().sharedMaterials;
                    tempMatLoad[0] = ghost;
                    tempMatLoad[1] = ghost;
                    buildings[i].GetComponent<Renderer>().materials = tempMatLoad;

                    for (int n = 0; n < buildings[i].GetComponent<officeData>().decorationPlaces.Length; n++)
                    {
                        buildings[i].GetComponent<officeData>().decorationPlaces[n].layer = 2;
                    }
                    for (int n = 0; n < buildings[i].GetComponent<officeData>().officeAreas.Length; n++)
                    {
                        buildings[i].GetComponent<officeData>().officeAreas[n].layer = 2;
                    }
                    if (buildings[i].transform.root.GetComponent<building>() != null && buildings[i].transform.root.GetComponent<building>().hasElevator)
                    {
                        if (buildings[i].transform.localEulerAngles.z < 100)
                        {
                            buildings[i].GetComponent<officeData>().elevator[0].gameObject.SetActive(false);
                        }
                        else if (buildings[i].transform.localEulerAngles.z > 100)
                        {
                            buildings[i].GetComponent<officeData>().elevator[1].gameObject.SetActive(false);
                        }
                    }
                }
                else if (buildings[i].gameObject == Target.gameObject)
                {
                    buildings[i].GetComponent<MeshCollider>().enabled = true;
                    buildings[i].GetComponent<BoxCollider>().enabled = true;
                    
                    Material[] tempMatLoad = buildings[i].GetComponent<Renderer>().sharedMaterials;
                    tempMatLoad[0] = wall;
                    tempMatLoad[1] = glass;
                    buildings[i].GetComponent<Renderer>().materials = tempMatLoad;

                    for (int n = 0; n < buildings[i].GetComponent<officeData>().decorationPlaces.Length; n++)
                    {
                        buildings[i].GetComponent<officeData>().decorationPlaces[n].layer = 0;
                    }
                    for (int n = 0; n < buildings[i].GetComponent<officeData>().officeAreas.Length; n++)
                    {
                        buildings[i].GetComponent<officeData>().officeAreas[n].layer = 0;
                    }
                    if (buildings[i].transform.root.GetComponent<building>() != null && buildings[i].transform.root.GetComponent<building>().hasElevator)
                    {
                        if (buildings[i].transform.localEulerAngles.z < 100)
                        {
                            buildings[i].GetComponent<officeData>().elevator[0].gameObject.SetActive(true);
                        }
                        else if (buildings[i].transform.localEulerAngles.z > 100)
                        {
                            buildings[i].GetComponent<officeData>().elevator[1].gameObject.SetActive(true);
                        }
                    }
                }
            }      
        }
    }
    /// <summary>
    /// Steps one index up while below the top. With 4 offices, going from floor 2 to 3 reaches
    /// Count - 1, which disables menu child 1. As in down(), only the entry equal to the new target
    /// is restored to solid and all others are ghosted.
    /// </summary>
    public void up()
    {
        if (floor < office.transform.root.GetComponent<building>().offices.Count - 1)
        {
            floor++;
            if (floor == office.transform.root.GetComponent<building>().offices.Count - 1)
            {
                editOfficeMenu.transform.GetChild(1).GetComponent<Button>().interactable = false;
            }
            else if (floor < office.transform.root.GetComponent<building>().offices.Count - 1)
            {
                editOfficeMenu.transform.GetChild(1).GetComponent<Button>().interactable = true;
            }
            if (floor > -1)
            {
                editOfficeMenu.transform.GetChild(2).GetComponent<Button>().interactable = true;
            }
            Target = office.transform.root.GetComponent<building>().offices[floor].transform;           
            for (var i = 0; i < buildings.Count; i++)
            {
                if (buildings[i].gameObject != Target.gameObject)
                {
                    buildings[i].GetComponent<MeshCollider>().enabled = false;
                    buildings[i].GetComponent<BoxCollider>().enabled = false;
                    
                    Material[] tempMatLoad = buildings[i].GetComponent<Renderer>().sharedMaterials;
                    tempMatLoad[0] = ghost;
                    tempMatLoad[1] = ghost;
                    buildings[i].GetComponent<Renderer>().materials = tempMatLoad;

                    for (int n = 0; n < buildings[i].GetComponent<officeData>().decorationPlaces.Length; n++)
                    {
                        buildings[i].GetComponent<officeData>().decorationPlaces[n].layer = 2;
                    }
                    for (int n = 0; n < buildings[i].GetComponent<officeData>().officeAreas.Length; n++)
                    {
                        buildings[i].GetComponent<officeData>().officeAreas[n].layer = 2;
                    }
                    if (buildings[i].transform.root.GetComponent<building>() != null && buildings[i].transform.root.GetComponent<building>().hasElevator)
                    {
                        if (buildings[i].transform.localEulerAngles.z < 100)
                        {
                            buildings[i].GetComponent<officeData>().elevator[0].gameObject.SetActive(false);
                        }
                        else if (buildings[i].transform.localEulerAngles.z > 100)
                        {
                            buildings[i].GetComponent<officeData>().elevator[1].gameObject.SetActive(false);
                        }
                    }
                }
                else if (buildings[i].gameObject == Target.gameObject)
                {
                    buildings[i].GetComponent<MeshCollider>().enabled = true;
                    buildings[i].GetComponent<BoxCollider>().enabled = true;
                    
                    Material[] tempMatLoad = buildings[i].GetComponent<Renderer>().sharedMaterials;
                    tempMatLoad[0] = wall;
                    tempMatLoad[1] = glass;
                    buildings[i].GetComponent<Renderer>().materials = tempMatLoad;

                    for (int n = 0; n < buildings[i].GetComponent<officeData>().decorationPlaces.Length; n++)
                    {
                        buildings[i].GetComponent<officeData>().decorationPlaces[n].layer = 0;
                    }
                    for (int n = 0; n < buildings[i].GetComponent<officeData>().officeAreas.Length; n++)
                    {
                        buildings[i].GetComponent<officeData>().officeAreas[n].layer = 0;
                    }
                    if (buildings[i].transform.root.GetComponent<building>() != null && buildings[i].transform.root.GetComponent<building>().hasElevator)
                    {
                        if (buildings[i].transform.localEulerAngles.z < 100)
                        {
                            buildings[i].GetComponent<officeData>().elevator[0].gameObject.SetActive(true);
                        }
                        else if (buildings[i].transform.localEulerAngles.z > 100)
                        {
                            buildings[i].GetComponent<officeData>().elevator[1].gameObject.SetActive(true);
                        }
                    }
                }
            }
        }
    }
}
