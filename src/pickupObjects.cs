/*
 * Lets the player drag workers, robots and cars with the mouse and set them down. A press starts a
 * drag only while no menu window is active, and it records the object's screen depth and its
 * offset from the cursor. Dragging keeps the object under the cursor but holds it still once the
 * target dips to a height floor. After release, a worker's or robot's next contact with a landing
 * surface freezes it and plays the landed animation, and Landed ends that sequence half a second
 * later.
 */
using UnityEngine;
using System.Linq;

public class pickupObjects : MonoBehaviour
{
    /// <summary>
    /// False from a worker or robot pick-up until Landed runs. While it is false, OnCollisionEnter
    /// treats contacts with landing surfaces as a landing. Cars never clear it.
    /// </summary>
    bool hasLanded = true;
    /// <summary>
    /// Type flags are checked in the order worker, car, robot, so only the first one set acts. Box
    /// only lowers the drag height floor and does not start a drag by itself.
    /// </summary>
    public bool worker;
    public bool robot;
    public bool workerCar;
    public bool Box;
    public bool car;
    RaycastHit hit;
    GameObject picked;
    /// <summary>
    /// Screen-space position of the object at pick-up. Its z, the distance from the camera, is
    /// reused on each drag frame so the cursor maps to the same depth.
    /// </summary>
    Vector3 screenPoint;

    /// <summary>
    /// Position captured on the first frame the drag target fell below the height floor; the object
    /// is held here until the target rises again.
    /// </summary>
    Vector3 tempPosition;
    /// <summary>
    /// World offset from the cursor's point to the object's position at pick-up, so the object
    /// keeps the grab point instead of snapping its centre to the cursor.
    /// </summary>
    Vector3 offset;
    /// <summary>
    /// Set by OnMouseDown and cleared by OnMouseUp or Reset. Drags need it set, and landings need
    /// it clear.
    /// </summary>
    [HideInInspector]
    public bool pickedUp;
    bool nearGround;


    void OnMouseDown()
    {
        // Finds the camera by its MainCamera tag on every click; that object must carry
        // mouseIcons.
        mouseIcons mi = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<mouseIcons>();
        // While any menu window is active in the hierarchy, clicks start no drag.
        if(!mi.menuWindow.Any(obj => obj.activeInHierarchy))
        {
            if(worker)
            {
                if (!pickedUp)
                {
                    GetComponent<Animator>().SetBool("picked", true);
                    // The worker stays dynamic during the drag, unlike cars, which go kinematic; a
                    // landing freezes it later.
                    GetComponent<Rigidbody>().isKinematic = false;
                    GetComponent<worker>().PickUpWorker();
                    screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
                    // Example: with the object at (2, 1, 5) and the cursor point at that depth at
                    // (1.5, 1, 5), the offset is (0.5, 0, 0).
                    offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
                    pickedUp = true;
                    // Arms the landing handling in OnCollisionEnter for the next ground-type
                    // contact after release.
                    hasLanded = false;
                }
            }
            else if(car)
            {
                if (!pickedUp)
                {
                    screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
                    offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
                    // A kinematic body ignores forces and gravity while it is dragged; OnMouseUp
                    // makes it dynamic again.
                    GetComponent<Rigidbody>().isKinematic = true;
                    pickedUp = true;
                }
            }
            else if(robot)
            {
                if (!pickedUp)
                {
                    GetComponent<Animator>().SetBool("picked", true);
                    GetComponent<Animator>().SetBool("walk", false);
                    GetComponent<Rigidbody>().isKinematic = false;
                    GetComponent<robot>().PickUpWorker();
                    screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
                    offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
                    pickedUp = true;
                    hasLanded = false;
                }
            }
        }

    }

    void OnMouseDrag()
    {
        if (pickedUp)
        {
            if((worker || robot) && GetComponent<Rigidbody>().isKinematic)
                GetComponent<Rigidbody>().isKinematic = false;
            Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
            // The cursor is projected at the pick-up depth and shifted by offset, which gives the
            // drag target.
            Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
            if (!Box)
            {
                // Above the floor the object follows the target. Example: a target y of 0.5 moves
                // it, while 0.35 holds it still (boxes use 0.3 instead of 0.4).
                if (curPosition.y > 0.4f)
                {
                    transform.position = curPosition;
                    nearGround = false;
                }
                else
                {
                    // Only the first frame below the floor records the position, so the object
                    // stays where it was when the cursor dipped rather than creeping lower.
                    if (!nearGround)
                    {
                        tempPosition = transform.position;
                        nearGround = true;
                    }
                    transform.position = new Vector3(tempPosition.x, tempPosition.y, tempPosition.z);
                }
            }
            else
            {
                if (curPosition.y > 0.3f)
                {
                    transform.position = curPosition;
                    nearGround = false;
                }
                else
                {
                    if (!nearGround)
                    {
                        tempPosition = transform.position;
                        nearGround = true;
                    }
                    transform.position = new Vector3(tempPosition.x, tempPosition.y, tempPosition.z);
                }
            }
        }
    }

    void OnMouseUp()
    {
        // Runs on release whether or not a drag started; pickedUp is cleared in every case.
        if (worker)
        {
            GetComponent<Animator>().SetBool("picked", false);
            // Gravity is on and the body is already dynamic, so the worker falls until
            // OnCollisionEnter lands it.
            GetComponent<Rigidbody>().useGravity = true;
            GetComponent<worker>().PutDownWorker();
        }
        else if(car)
        {
            GetComponent<Rigidbody>().isKinematic = false;
        }
        else if(robot)
        {
            GetComponent<Animator>().SetBool("picked", false);
            GetComponent<Rigidbody>().useGravity = true;
            GetComponent<robot>().PutDownWorker();
        }
        pickedUp = false;
    }

    void OnCollisionEnter(Collision other)
    {
        // Acts only between a worker or robot release and Landed; cars and settled units skip it.
        if(!hasLanded)
        {
            // Every landing tag does the same freeze and timer, and they differ only in the floor
            // passed to the worker. Ground, both build plates, Base and BuildFactoryPlate pass 0,
            // while Office, Building and BuildingTop pass the hit object's officeFloor. The
            // !pickedUp check ignores contacts while the object is still held.
            if (other.gameObject.tag == "Ground" && !pickedUp)
            {
                if (worker)
                {
                    GetComponent<Animator>().SetBool("landed", true);
                    // Turning gravity off and going kinematic pins the worker where it touched
                    // down.
                    GetComponent<Rigidbody>().useGravity = false;
                    GetComponent<Rigidbody>().isKinematic = true;
                    GetComponent<worker>().SetFloorOnPlaced(0);
                    // Landed runs 0.5 s later, clearing the landed animation flag and ending the
                    // landing window.
                    Invoke("Landed", 0.5f);
                }
                else if(robot)
                {
                    GetComponent<Animator>().SetBool("landed", true);
                    GetComponent<Rigidbody>().useGravity = false;
                    GetComponent<Rigidbody>().isKinematic = true;
                    Invoke("Landed", 0.5f);
                }
            }
            else if (other.gameObject.tag == "BuildPlateLeft" && !pickedUp)
            {
                if (worker)
                {
                    GetComponent<Animator>().SetBool("landed", true);
                    GetComponent<Rigidbody>().useGravity = false;
                    GetComponent<Rigidbody>().isKinematic = true;
                    GetComponent<worker>().SetFloorOnPlaced(0);
                    Invoke("Landed", 0.5f);
                }
                else if(robot)
                {
                    GetComponent<Animator>().SetBool("landed", true);
                    GetComponent<Rigidbody>().useGravity = false;
                    GetComponent<Rigidbody>().isKinematic = true;
                    Invoke("Landed", 0.5f);
                }

            }
            else if (other.gameObject.tag == "BuildPlateRight" && !pickedUp)
            {
                if (worker)
                {
                    GetComponent<Animator>().SetBool("landed", true);
                    GetComponent<Rigidbody>().useGravity = false;
                    GetComponent<Rigidbody>().isKinematic = true;
                    GetComponent<worker>().SetFloorOnPlaced(0);
                    Invoke("Landed", 0.5f);
                }
                else if(robot)
                {
                    GetComponent<Animator>().SetBool("landed", true);
                    GetComponent<Rigidbody>().useGravity = false;
                    GetComponent<Rigidbody>().isKinematic = true;
                    Invoke("Landed", 0.5f);
                }

            }
            else if (other.gameObject.tag == "Base" && !pickedUp)
            {
                if (worker)
                {
                    GetComponent<Animator>().SetBool("landed", true);
                    GetComponent<Rigidbody>().useGravity = false;
                    GetComponent<Rigidbody>().isKinematic = true;
                    GetComponent<worker>().SetFloorOnPlaced(0);
                    Invoke("Landed", 0.5f);
                }
                else if(robot)
                {
                    GetComponent<Animator>().SetBool("landed", true);
                    GetComponent<Rigidbody>().useGravity = false;
                    GetComponent<Rigidbody>().isKinematic = true;
                    Invoke("Landed", 0.5f);
                }

            }
            else if (other.gameObject.tag == "BuildFactoryPlate" && !pickedUp)
            {
                if (worker)
                {
                    GetComponent<Animator>().SetBool("landed", true);
                    GetComponent<Rigidbody>().useGravity = false;
                    GetComponent<Rigidbody>().isKinematic = true;
                    GetComponent<worker>().SetFloorOnPlaced(0);
                    Invoke("Landed", 0.5f);
                }
                else if(robot)
                {
                    GetComponent<Animator>().SetBool("landed", true);
                    GetComponent<Rigidbody>().useGravity = false;
                    GetComponent<Rigidbody>().isKinematic = true;
                    Invoke("Landed", 0.5f);
                }
            }
            else if (other.gameObject.tag == "Office" && !pickedUp)
            {
                if (worker)
                {
                    GetComponent<Animator>().SetBool("landed", true);
                    GetComponent<Rigidbody>().useGravity = false;
                    GetComponent<Rigidbody>().isKinematic = true;
                    // The Office object must carry officeData; its officeFloor becomes the
                    // worker's floor.
                    GetComponent<worker>().SetFloorOnPlaced(other.gameObject.GetComponent<officeData>().officeFloor);
                    Invoke("Landed", 0.5f);
                }
                else if(robot)
                {
                    GetComponent<Animator>().SetBool("landed", true);
                    GetComponent<Rigidbody>().useGravity = false;
                    GetComponent<Rigidbody>().isKinematic = true;
                    Invoke("Landed", 0.5f);
                }
            }
            else if (other.gameObject.tag == "Building" && !pickedUp)
            {
                if (worker)
                {
                    GetComponent<Animator>().SetBool("landed", true);
                    GetComponent<Rigidbody>().useGravity = false;
                    GetComponent<Rigidbody>().isKinematic = true;
                    GetComponent<worker>().SetFloorOnPlaced(other.gameObject.GetComponent<officeData>().officeFloor);
                    Invoke("Landed", 0.5f);
                }
                else if(robot)
                {
                    GetComponent<Animator>().SetBool("landed", true);
                    GetComponent<Rigidbody>().useGravity = false;
                    GetComponent<Rigidbody>().isKinematic = true;
                    Invoke("Landed", 0.5f);
                }
            }
            else if (other.gameObject.tag == "BuildingTop" && !pickedUp)
            {
                if (worker)
                {
                    GetComponent<Animator>().SetBool("landed", true);
                    GetComponent<Rigidbody>().useGravity = false;
                    GetComponent<Rigidbody>().isKinematic = true;
                    GetComponent<worker>().SetFloorOnPlaced(other.gameObject.GetComponent<officeData>().officeFloor);
                    Invoke("Landed", 0.5f);
                }
                else if(robot)
                {
                    GetComponent<Animator>().SetBool("landed", true);
                    GetComponent<Rigidbody>().useGravity = false;
                    GetComponent<Rigidbody>().isKinematic = true;
                    Invoke("Landed", 0.5f);
                }
            }
        }
    }

    void Landed()
    {
        // Resets the animator's landed flag and stops later collisions from counting as landings
        // until the next pick-up.
        GetComponent<Animator>().SetBool("landed", false);
        hasLanded = true;
    }
    /// <summary>
    /// Public drop for robots only, doing what OnMouseUp does for a robot; for other types it does
    /// nothing.
    /// </summary>
    public void Reset()
    {
        if (robot)
        {
            GetComponent<Animator>().SetBool("picked", false);
            GetComponent<Rigidbody>().useGravity = true;
            GetComponent<robot>().PutDownWorker();
            pickedUp = false;
        }
    }
}
