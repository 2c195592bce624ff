/*
 * Drives an electrician character through a repair round in the worker's own building.
 * StartRepairing collects the broken desks that share a root with workerSystem.office, then
 * targets them from the last list entry backwards, handing each target to the RAIN AI through the
 * "moveTarget" working-memory item. Desk and entrance triggers in OnTriggerEnter repair the
 * target, then either schedule RepairedDesk to pick the next one or send the worker back to its
 * office. Upper-floor targets are reached by snapping the character beside the desk, once per
 * target, as tracked by goUp and hasTeleported. Reset clears the round and hands control back to
 * workerSystem.
 */
using UnityEngine;
using RAIN.Core;
using System.Collections.Generic;

public class electrician : MonoBehaviour {

    public AudioClip repairSound;
    public Animator animator;
    public AIRig AISystem;
    public worker workerSystem;

    /// <summary>
    /// Broken desks still to repair. Fixed entries are removed one at a time, and only Reset
    /// empties the whole list.
    /// </summary>
    public List<GameObject> OfficesToFix = new List<GameObject>();
    public GameObject[] Offices;
    private GameObject entrence;
    private GameObject path;
    /// <summary>
    /// Index of the current target in OfficesToFix, kept at its last index. It drops to -1 once the
    /// final desk is repaired, and the OutOfOffice check reads that value.
    /// </summary>
    private int amount = 1;
    /// <summary>
    /// True while the current target is on an upper floor. While hasTeleported is false, this makes
    /// Update snap the character to the target.
    /// </summary>
    private bool goUp;
    private bool finished;
    public bool repairing = false;
    /// <summary>
    /// Marks that the snap for the current target has happened, so Update does it only once.
    /// RepairedDesk clears it for the next target.
    /// </summary>
    private bool hasTeleported;

    private void Update()
    {
        // Snaps the character beside the target desk once per upper-floor target, instead of
        // walking it there. The transform.parent check skips the move when the character is
        // already a child of path.
        if (goUp && !hasTeleported)
        {
            if (transform.parent != path.transform)
            {
                // Together the three branches cover every case: a Floor0 target with the building
                // root not at (270, 90, 0), a Floor0 target with the root at that rotation, and
                // any other floor. Unity's Vector3 equality is approximate, so small float drift
                // still counts as equal. The middle branch mirrors the x offset and drops the
                // 180-degree turn.
                if (path.transform.root.localEulerAngles != new Vector3(270, 90, 0) && path.transform.parent.name == "Floor0")
                {
                    // The side of the x offset depends on the path's local z angle. At z = 90 the
                    // test 80 < 90 < 91 passes and x gets +0.27 here; at z = 270 it fails and x
                    // gets -0.27. The y offset of 0.2660023 is the same in every branch.
                    if (path.transform.localEulerAngles.z > 80 && path.transform.localEulerAngles.z < 91)
                    {

                        transform.position = new Vector3(path.transform.position.x + 0.27f, path.transform.position.y + 0.2660023f, path.transform.position.z);
                    }
                    else
                    {
                        transform.position = new Vector3(path.transform.position.x - 0.27f, path.transform.position.y + 0.2660023f, path.transform.position.z);
                    }
                    // Yaw follows the path's local z angle turned by 180 degrees, so z = 90 gives
                    // a yaw of -90.
                    transform.rotation = (Quaternion.Euler(0, path.transform.localEulerAngles.z - 180, 0));
                }
                else if (path.transform.root.localEulerAngles == new Vector3(270, 90, 0) && path.transform.parent.name == "Floor0")
                {
                    if (path.transform.localEulerAngles.z > 80 && path.transform.localEulerAngles.z < 91)
                    {

                        transform.position = new Vector3(path.transform.position.x - 0.27f, path.transform.position.y + 0.2660023f, path.transform.position.z);
                    }
                    else
                    {
                        transform.position = new Vector3(path.transform.position.x + 0.27f, path.transform.position.y + 0.2660023f, path.transform.position.z);
                    }
                    transform.rotation = (Quaternion.Euler(0, path.transform.localEulerAngles.z, 0));
                }
                else if (path.transform.parent.name != "Floor0")
                {
                    if (path.transform.localEulerAngles.z > 80 && path.transform.localEulerAngles.z < 91)
                    {

                        transform.position = new Vector3(path.transform.position.x + 0.27f, path.transform.position.y + 0.2660023f, path.transform.position.z);
                    }
                    else
                    {
                        transform.position = new Vector3(path.transform.position.x - 0.27f, path.transform.position.y + 0.2660023f, path.transform.position.z);
                    }

                    transform.rotation = (Quaternion.Euler(0, path.transform.localEulerAngles.z - 180, 0));
                }

            }
            // Set even when the character is already parented to path, so no later frame repeats
            // the snap for this target.
            hasTeleported = true;
        }
    }

    public void StartRepairing()
    {


        repairing = true;
        // Every object tagged Desk in the scene. The loop below keeps only the broken ones whose
        // root matches the worker's office root.
        Offices = GameObject.FindGameObjectsWithTag("Desk");
        if(Offices.Length > 0)
        {
            for (int i = 0; i < Offices.Length; i++)
                if (Offices[i].transform.root.gameObject == workerSystem.office.transform.root.gameObject && Offices[i].GetComponent<officeDesk>().broken == true)
                {
                    OfficesToFix.Add(Offices[i]);
                }
            if(OfficesToFix.Count > 0)
            {
                // Targets are taken from the end. With three broken desks amount becomes 2, so
                // OfficesToFix[2] is visited first, and RemoveAt(amount) later drops exactly that
                // entry.
                amount = OfficesToFix.Count - 1;
            
                // The floor number comes from officeData on the desk's grandparent. Both branches
                // use the desk's parent as path; only upper floors also record the building's
                // FrontDoors child and set goUp.
                if (OfficesToFix[amount].transform.parent.parent.GetComponent<officeData>().officeFloor == 0)
                {
                    path = OfficesToFix[amount].transform.parent.gameObject;
                }
                else
                {
                    entrence = OfficesToFix[amount].transform.root.FindChild("FrontDoors").gameObject;
                    path = OfficesToFix[amount].transform.parent.gameObject;
                    goUp = true;
                }

                AISystem.enabled = true;
                animator.SetBool("walk", true);
                // The same three steps (enable the rig, start the walk animation, write
                // moveTarget) restart movement in RepairedDesk and GoToOffice.
                AISystem.AI.WorkingMemory.SetItem<GameObject>("moveTarget", path);
            }
            else
            {
                // With no broken desk in the worker's building, the round ends at once.
                GoToOffice();
            }
        }
        else
        {
            GoToOffice();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (repairing)
        {
            // Only entrance and desk triggers count while repairing. Reaching an entrance during
            // an upper-floor target snaps the character to the desk, using the same placement as
            // Update.
            if (other.gameObject.tag == "OfficeEntrence" && goUp & !finished)
            {
                if (transform.parent != path.transform)
                {
                    if (path.transform.root.localEulerAngles != new Vector3(270, 90, 0) && path.transform.parent.name == "Floor0")
                    {
                        if (path.transform.localEulerAngles.z > 80 && path.transform.localEulerAngles.z < 91)
                        {

                            transform.position = new Vector3(path.transform.position.x + 0.27f, path.transform.position.y + 0.2660023f, path.transform.position.z);
                        }
                        else
                        {
                            transform.position = new Vector3(path.transform.position.x - 0.27f, path.transform.position.y + 0.2660023f, path.transform.position.z);
                        }
                        transform.rotation = (Quaternion.Euler(0, path.transform.localEulerAngles.z - 180, 0));
                    }
                    else if (path.transform.root.localEulerAngles == new Vector3(270, 90, 0) && path.transform.parent.name == "Floor0")
                    {
                        if (path.transform.localEulerAngles.z > 80 && path.transform.localEulerAngles.z < 91)
                        {

                            transform.position = new Vector3(path.transform.position.x - 0.27f, path.transform.position.y + 0.2660023f, path.transform.position.z);
                        }
                        else
                        {
                            transform.position = new Vector3(path.transform.position.x + 0.27f, path.transform.position.y + 0.2660023f, path.transform.position.z);
                        }
                        transform.rotation = (Quaternion.Euler(0, path.transform.localEulerAngles.z, 0));
                    }
                    else if (path.transform.parent.name != "Floor0")
                    {
                        if (path.transform.localEulerAngles.z > 80 && path.transform.localEulerAngles.z < 91)
                        {

                            transform.position = new Vector3(path.transform.position.x + 0.27f, path.transform.position.y + 0.2660023f, path.transform.position.z);
                        }
                        else
                        {
                            transform.position = new Vector3(path.transform.position.x - 0.27f, path.transform.position.y + 0.2660023f, path.transform.position.z);
                        }

                        transform.rotation = (Quaternion.Euler(0, path.transform.localEulerAngles.z - 180, 0));
                    }

                }
            }
            else if (other.gameObject.tag == "Desk" && !finished && other.GetComponent<officeDesk>().broken == true && other.transform.parent.gameObject == path)
            {
                // Reached only for a broken desk whose parent is the current path, so passing any
                // other desk does nothing. The character is snapped beside it before the repair.
                if (transform.parent != path.transform)
                {
                    if (path.transform.root.localEulerAngles != new Vector3(270, 90, 0) && path.transform.parent.name == "Floor0")
                    {
                        if (path.transform.localEulerAngles.z > 80 && path.transform.localEulerAngles.z < 91)
                        {

                            transform.position = new Vector3(path.transform.position.x + 0.27f, path.transform.position.y + 0.2660023f, path.transform.position.z);
                        }
                        else
                        {
                            transform.position = new Vector3(path.transform.position.x - 0.27f, path.transform.position.y + 0.2660023f, path.transform.position.z);
                        }
                        transform.rotation = (Quaternion.Euler(0, path.transform.localEulerAngles.z - 180, 0));
                    }
                    else if (path.transform.root.localEulerAngles == new Vector3(270, 90, 0) && path.transform.parent.name == "Floor0")
                    {
                        if (path.transform.localEulerAngles.z > 80 && path.transform.localEulerAngles.z < 91)
                        {

                            transform.position = new Vector3(path.transform.position.x - 0.27f, path.transform.position.y + 0.2660023f, path.transform.position.z);
                        }
                        else
                        {
                            transform.position = new Vector3(path.transform.position.x + 0.27f, path.transform.position.y + 0.2660023f, path.transform.position.z);
                        }
                        transform.rotation = (Quaternion.Euler(0, path.transform.localEulerAngles.z, 0));
                    }
                    else if (path.transform.parent.name != "Floor0")
                    {
                        if (path.transform.localEulerAngles.z > 80 && path.transform.localEulerAngles.z < 91)
                        {

                            transform.position = new Vector3(path.transform.position.x + 0.27f, path.transform.position.y + 0.2660023f, path.transform.position.z);
                        }
                        else
                        {
                            transform.position = new Vector3(path.transform.position.x - 0.27f, path.transform.position.y + 0.2660023f, path.transform.position.z);
                        }

                        transform.rotation = (Quaternion.Euler(0, path.transform.localEulerAngles.z - 180, 0));
                    }

                }
                // The collided desk is the target's desk, child 0 of the path object.
                path.transform.GetChild(0).GetComponent<officeDesk>().RepairOffice();
                GetComponent<AudioSource>().PlayOneShot(repairSound);
                workerSystem.AddTotalIncome();
                // amount still indexes the repaired entry here, so this removes it. The decrement
                // below then keeps amount at the new last index.
                OfficesToFix.RemoveAt(amount);
                AISystem.enabled = false;
                animator.SetBool("walk", false);
                amount--;
                // With two desks left, amount goes from 1 to 0 and the next desk is scheduled.
                // After the last desk amount is -1, and the worker teleports to its office.
                if (amount >= 0)
                {
                    if (path.transform.parent != workerSystem.office)
                    {
                        // RepairedDesk runs 2 seconds later and reads OfficesToFix[amount], so the
                        // list must not shrink in between.
                        Invoke("RepairedDesk", 2);
                    }
                    else
                    {
                        workerSystem.TeleportToOffice();
                    }
                }
                else
                {
                    workerSystem.TeleportToOffice();
                }
            }

        }
        // Checked whether or not repairing is set. Passing an OutOfOffice trigger sends the worker
        // back once the list is empty.
        if (other.gameObject.tag == "OutOfOffice" && OfficesToFix.Count <= 0)
        {
            workerSystem.GoBack();
        }
        // A second way back: after the last repair (amount below 0), when the first child desk of
        // the OutOfOffice object is not broken or finished is set.
        if (other.gameObject.tag == "OutOfOffice" && amount < 0 && (!other.transform.GetChild(0).GetComponent<officeDesk>().broken || finished == true))
        {
            workerSystem.GoBack();
        }
    }

    /// <summary>
    /// Picks the next target at OfficesToFix[amount] after a repair and restarts movement. It does
    /// nothing once GoToOffice has cleared repairing.
    /// </summary>
    void RepairedDesk()
    {
        if (repairing)
        {
            if (OfficesToFix[amount].transform.parent.parent.GetComponent<officeData>().officeFloor == 0)
            {
                path = OfficesToFix[amount].transform.parent.gameObject;
                // Moving from an upper floor to a ground-floor target: the character is placed at
                // the last recorded building entrance, and the upper-floor flags are cleared.
                if (goUp)
                {
                    transform.position = entrence.transform.position;
                    hasTeleported = false;
                    goUp = false;
                }
            }
            else
            {
                entrence = OfficesToFix[amount].transform.root.FindChild("FrontDoors").gameObject;
                path = OfficesToFix[amount].transform.parent.gameObject;
                // After this check hasTeleported is false, so the snap below runs only when the
                // character comes from the ground floor. If goUp is already set, Update does the
                // snap on the next frame instead.
                if (hasTeleported)
                {
                    hasTeleported = false;
                }
                if (!goUp && !hasTeleported)
                {
                    if (transform.parent != path.transform)
                    {
                        if (path.transform.root.localEulerAngles != new Vector3(270, 90, 0) && path.transform.parent.name == "Floor0")
                        {
                            if (path.transform.localEulerAngles.z > 80 && path.transform.localEulerAngles.z < 91)
                            {

                                transform.position = new Vector3(path.transform.position.x + 0.27f, path.transform.position.y + 0.2660023f, path.transform.position.z);
                            }
                            else
                            {
                                transform.position = new Vector3(path.transform.position.x - 0.27f, path.transform.position.y + 0.2660023f, path.transform.position.z);
                            }
                            transform.rotation = (Quaternion.Euler(0, path.transform.localEulerAngles.z - 180, 0));
                        }
                        else if (path.transform.root.localEulerAngles == new Vector3(270, 90, 0) && path.transform.parent.name == "Floor0")
                        {
                            if (path.transform.localEulerAngles.z > 80 && path.transform.localEulerAngles.z < 91)
                            {

                                transform.position = new Vector3(path.transform.position.x - 0.27f, path.transform.position.y + 0.2660023f, path.transform.position.z);
                            }
                            else
                            {
                                transform.position = new Vector3(path.transform.position.x + 0.27f, path.transform.position.y + 0.2660023f, path.transform.position.z);
                            }
                            transform.rotation = (Quaternion.Euler(0, path.transform.localEulerAngles.z, 0));
                        }
                        else if (path.transform.parent.name != "Floor0")
                        {
                            if (path.transform.localEulerAngles.z > 80 && path.transform.localEulerAngles.z < 91)
                            {

                                transform.position = new Vector3(path.transform.position.x + 0.27f, path.transform.position.y + 0.2660023f, path.transform.position.z);
                            }
                            else
                            {
                                transform.position = new Vector3(path.transform.position.x - 0.27f, path.transform.position.y + 0.2660023f, path.transform.position.z);
                            }

                            transform.rotation = (Quaternion.Euler(0, path.transform.localEulerAngles.z - 180, 0));
                        }

                    }
                    // Marks the snap as done and enters upper-floor mode, so Update does not
                    // repeat it.
                    hasTeleported = true;
                    goUp = true;
                }
            }

            AISystem.enabled = true;
            animator.SetBool("walk", true);
            AISystem.AI.WorkingMemory.SetItem<GameObject>("moveTarget", path);
        }
    }

    /// <summary>
    /// Ends the round. Clearing repairing makes OnTriggerEnter ignore entrances and desks, and
    /// makes RepairedDesk do nothing. The worker is then sent to its office both through moveTarget
    /// and through TeleportToOffice.
    /// </summary>
    void GoToOffice()
    {
        repairing = false;
        AISystem.enabled = true;
        animator.SetBool("walk", true);
        path = workerSystem.office;
        AISystem.AI.WorkingMemory.SetItem<GameObject>("moveTarget", path);
        workerSystem.TeleportToOffice();
    }

    /// <summary>
    /// Clears the round state before paying the worker and sending it to its car. amount, path and
    /// entrence keep their values until a later round sets them again.
    /// </summary>
    public void Reset()
    {
        Offices = null;
        OfficesToFix.Clear();
        repairing = false;
        finished = false;
        goUp = false;
        hasTeleported = false;
        workerSystem.Pay();
        workerSystem.GoToCar();
    }
}
