/*
 * Runs a scripted visitor car that drives in along a left or right route, parks and shows Joey,
 * then drives back out when GoHome is called. Movement comes from RAIN AIRig components:
 * TriggerAttack enables the chosen side's Arrive rig and GoHome switches to its Depart rig, each
 * given OneWayRoute paths found by tag. While an attack is under way, a PlayerPrefs key and the
 * car's position are saved every frame so Start can resume it later. Trigger contacts pause the
 * active rig near cars and trucks, park the car at CarSpawn and reset it at a roadTeleporter.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class weirdGuyCar : MonoBehaviour {

    /// <summary>
    /// Rig holders for each side and direction, plus Joey, who is shown while parked.
    /// </summary>
    public GameObject ArriveLeft, ArriveRight, DepartLeft, DepartRight, Joey;
    private GameObject WorkPath, teleporter, HomePath;
    /// <summary>
    /// Selects the right-side rigs and routes; TriggerAttack only ever sets it to true.
    /// </summary>
    public bool right;
    /// <summary>
    /// isEnabled is true from TriggerAttack until Reset and gates the traffic pauses. goHome
    /// decides whether those pauses act on the Arrive or the Depart rig.
    /// </summary>
    private bool isEnabled, parked, goHome;

    private void Start ()
    {
        // The key's presence, not its value, marks an unfinished attack. The saved position is
        // restored before the routes are set up again.
        if(PlayerPrefs.HasKey("WeirdGuyIsAttacking"))
        {
            this.transform.position = new Vector3(PlayerPrefs.GetFloat("WeirdGuyCarPositionX"), PlayerPrefs.GetFloat("WeirdGuyCarPositionY"), PlayerPrefs.GetFloat("WeirdGuyCarPositionZ"));
            TriggerAttack();
        }
    }

	void Update () 
    {
        // Saving every frame means a restart resumes from the last frame's position; saving stops
        // once CarSpawn deletes the key.
        if (PlayerPrefs.HasKey("WeirdGuyIsAttacking"))
        {
            PlayerPrefs.SetFloat("WeirdGuyCarPositionX", this.transform.position.x);
            PlayerPrefs.SetFloat("WeirdGuyCarPositionY", this.transform.position.y);
            PlayerPrefs.SetFloat("WeirdGuyCarPositionZ", this.transform.position.z);
        }
        // Keeps Joey visible while parked is true, so anything that hides Joey must clear parked
        // first, as GoHome does.
        if(parked && !Joey.activeSelf)
        {
            Joey.SetActive(true);
        }
	}
    public void GoHome()
    {
        if(!right)
        {
            WorkPath = GameObject.FindGameObjectWithTag("GoWorkLeft");
            HomePath = GameObject.FindGameObjectWithTag("GoHomeLeft");
            // Enables the Depart rig and disables Arrive. Both rigs get their OneWayRoute again:
            // Arrive the work path and Depart the home path.
            DepartLeft.GetComponent<RAIN.Core.AIRig>().enabled = true;
            ArriveLeft.GetComponent<RAIN.Core.AIRig>().enabled = false;
            ArriveLeft.GetComponent<RAIN.Core.AIRig>().AI.WorkingMemory.SetItem<GameObject>("OneWayRoute", WorkPath);
            DepartLeft.GetComponent<RAIN.Core.AIRig>().AI.WorkingMemory.SetItem<GameObject>("OneWayRoute", HomePath);
        }
        else
        {
            WorkPath = GameObject.FindGameObjectWithTag("GoWorkRight");
            HomePath = GameObject.FindGameObjectWithTag("GoHomeRight");
            DepartRight.GetComponent<RAIN.Core.AIRig>().enabled = true;
            ArriveRight.GetComponent<RAIN.Core.AIRig>().enabled = false;
            ArriveRight.GetComponent<RAIN.Core.AIRig>().AI.WorkingMemory.SetItem<GameObject>("OneWayRoute", WorkPath);
            DepartRight.GetComponent<RAIN.Core.AIRig>().AI.WorkingMemory.SetItem<GameObject>("OneWayRoute", HomePath);
        }
        parked = false;
        Joey.SetActive(false);
        // From here the traffic pauses act on the Depart rig, and CarSpawn no longer parks the
        // car.
        goHome = true;
    }
    public void TriggerAttack ()
    {
        // Random.Range with ints excludes the upper bound, so Range(2, 3) always returns 2 and
        // only a CompanySize of 1 selects the right side.
        if(PlayerPrefs.HasKey("CompanySize") && PlayerPrefs.GetInt("CompanySize") == 1 && UnityEngine.Random.Range(2, 3) == 2)
        {
            right = true;
        }
        this.transform.GetChild(0).GetComponent<AudioSource>().enabled = true;
        this.GetComponent<AudioSource>().enabled = true;
        // Marks the attack as under way, so Update starts saving the position and Start resumes
        // after a restart.
        PlayerPrefs.SetInt("WeirdGuyIsAttacking",1);
        isEnabled = true;
        if (!right)
        {
            WorkPath = GameObject.FindGameObjectWithTag("GoWorkLeft");
            HomePath = GameObject.FindGameObjectWithTag("GoHomeLeft");
            DepartLeft.GetComponent<RAIN.Core.AIRig>().enabled = false;
            ArriveLeft.GetComponent<RAIN.Core.AIRig>().enabled = true;
            // Clears any stored movePath from both rigs before routes are assigned.
            ArriveLeft.GetComponent<RAIN.Core.AIRig>().AI.WorkingMemory.RemoveItem("movePath");
            DepartLeft.GetComponent<RAIN.Core.AIRig>().AI.WorkingMemory.RemoveItem("movePath");
            ArriveLeft.GetComponent<RAIN.Core.AIRig>().AI.WorkingMemory.SetItem<GameObject>("OneWayRoute", WorkPath);
            DepartLeft.GetComponent<RAIN.Core.AIRig>().AI.WorkingMemory.SetItem<GameObject>("OneWayRoute", HomePath);
        }
        else
        {
            WorkPath = GameObject.FindGameObjectWithTag("GoWorkRight");
            HomePath = GameObject.FindGameObjectWithTag("GoHomeRight");
            DepartRight.GetComponent<RAIN.Core.AIRig>().enabled = false;
            ArriveRight.GetComponent<RAIN.Core.AIRig>().enabled = true;
            ArriveRight.GetComponent<RAIN.Core.AIRig>().AI.WorkingMemory.RemoveItem("movePath");
            DepartRight.GetComponent<RAIN.Core.AIRig>().AI.WorkingMemory.RemoveItem("movePath");
            ArriveRight.GetComponent<RAIN.Core.AIRig>().AI.WorkingMemory.SetItem<GameObject>("OneWayRoute", WorkPath);
            DepartRight.GetComponent<RAIN.Core.AIRig>().AI.WorkingMemory.SetItem<GameObject>("OneWayRoute", HomePath);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "roadTeleporter")
        {
            teleporter = other.gameObject;
            // Reset runs one second after the roadTeleporter contact and moves the car to that
            // teleporter.
            Invoke("Reset", 1.0f);
        }
        if(other.gameObject.tag == "CarSpawn" && !goHome)
        {
            // Deleting the key on arrival stops position saving and keeps Start from resuming the
            // attack; CarParked follows one second later.
            PlayerPrefs.DeleteKey("WeirdGuyIsAttacking");
            Invoke("CarParked", 1.0f);
        }
        if (isEnabled)
        {
            // While a car or truck is inside the trigger, the rig for the current leg is disabled
            // and OnTriggerExit re-enables it. Example: arriving on the left, a Truck entering
            // disables ArriveLeft.
            if(other.gameObject.tag == "Car" && !goHome)
            {
                if (!right)
                {
                    ArriveLeft.GetComponent<RAIN.Core.AIRig>().enabled = false;
                }
                else
                {
                    ArriveRight.GetComponent<RAIN.Core.AIRig>().enabled = false;
                }
            }
            else if (other.gameObject.tag == "Truck" && !goHome)
            {
                if (!right)
                {
                    ArriveLeft.GetComponent<RAIN.Core.AIRig>().enabled = false;
                }
                else
                {
                    ArriveRight.GetComponent<RAIN.Core.AIRig>().enabled = false;
                }
            }

            if (other.gameObject.tag == "Car" && goHome)
            {
                if (!right)
                {
                    DepartLeft.GetComponent<RAIN.Core.AIRig>().enabled = false;
                }
                else
                {
                    DepartRight.GetComponent<RAIN.Core.AIRig>().enabled = false;
                }
            }
            else if (other.gameObject.tag == "Truck" && goHome)
            {
                if (!right)
                {
                    DepartLeft.GetComponent<RAIN.Core.AIRig>().enabled = false;
                }
                else
                {
                    DepartRight.GetComponent<RAIN.Core.AIRig>().enabled = false;
                }
            }
        }
    }
    void OnTriggerExit (Collider other)
    {
        // Mirrors OnTriggerEnter; one car or truck leaving restarts the rig even if another is
        // still inside.
        if (isEnabled)
        {
            if (other.gameObject.tag == "Car" && !goHome)
            {
                if (!right)
                {
                    ArriveLeft.GetComponent<RAIN.Core.AIRig>().enabled = true;
                }
                else
                {
                    ArriveRight.GetComponent<RAIN.Core.AIRig>().enabled = true;
                }
            }
            else if (other.gameObject.tag == "Truck" && !goHome)
            {
                if (!right)
                {
                    ArriveLeft.GetComponent<RAIN.Core.AIRig>().enabled = true;
                }
                else
                {
                    ArriveRight.GetComponent<RAIN.Core.AIRig>().enabled = true;
                }
            }

            if (other.gameObject.tag == "Car" && goHome)
            {
                if (!right)
                {
                    DepartLeft.GetComponent<RAIN.Core.AIRig>().enabled = true;
                }
                else
                {
                    DepartRight.GetComponent<RAIN.Core.AIRig>().enabled = true;
                }
            }
            else if (other.gameObject.tag == "Truck" && goHome)
            {
                if (!right)
                {
                    DepartLeft.GetComponent<RAIN.Core.AIRig>().enabled = true;
                }
                else
                {
                    DepartRight.GetComponent<RAIN.Core.AIRig>().enabled = true;
                }
            }
        }
    }
    void Reset ()
    {
        // teleporter must have been set by a roadTeleporter contact before this runs.
        this.transform.position = teleporter.transform.position;
        this.transform.localRotation = Quaternion.Euler(0, 90, 0);
        this.transform.GetChild(0).GetComponent<AudioSource>().enabled = false;
        this.GetComponent<AudioSource>().enabled = false;
        // With all rigs off and isEnabled false, the car stays idle until the next TriggerAttack.
        goHome = false;
        if (!right)
        {
            DepartLeft.GetComponent<RAIN.Core.AIRig>().enabled = false;
            ArriveLeft.GetComponent<RAIN.Core.AIRig>().enabled = false;
        }
        else
        {
            DepartRight.GetComponent<RAIN.Core.AIRig>().enabled = false;
            ArriveRight.GetComponent<RAIN.Core.AIRig>().enabled = false;
        }
        isEnabled = false;
    }
    void CarParked ()
    {
        if (!right)
        {
            DepartLeft.GetComponent<RAIN.Core.AIRig>().enabled = false;
            ArriveLeft.GetComponent<RAIN.Core.AIRig>().enabled = false;
        }
        else
        {
            DepartRight.GetComponent<RAIN.Core.AIRig>().enabled = false;
            ArriveRight.GetComponent<RAIN.Core.AIRig>().enabled = false;
        }
        // Both rigs stop, and parked makes Update keep Joey shown until GoHome.
        parked = true;
        Joey.SetActive(true);
    }
}
