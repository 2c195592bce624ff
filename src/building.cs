/*
 * Rebuilds and grows a stacked office building in a Unity scene, keeping its layout in PlayerPrefs
 * under keys built from officeID. On Start the component registers with the player's resources
 * component. If a floor count is saved, it spawns that many office_block floors as children and
 * passes each through addOffice. It then respawns the plants and soda machines saved for each
 * floor and for floor 0, and restores the elevator last. addOffice records a new floor and retags
 * the stack by player.ResearchHeight, and UpdateBuildHeight retags the top floor after that value
 * rises. officeID must hold its value before Start, since every key read there includes it.
 */
using UnityEngine;
using System.Collections.Generic;

public class building : MonoBehaviour {

    public GameObject entrence;
    /// <summary>
    /// Floors in the order addOffice received them; the building object itself is not in this list.
    /// The tag tables below treat the last index as the top of the stack, so the order of adding
    /// decides which floor gets the top tag.
    /// </summary>
    public List<GameObject> offices = new List<GameObject>();
    /// <summary>
    /// Set to true by enableElevator. On load, Start does not read this field; it checks the saved
    /// HasElevator key instead.
    /// </summary>
    public bool hasElevator;
    /// <summary>
    /// Elevator prefab loaded from Resources in Start.
    /// </summary>
    private GameObject elevator;

    private int elevatorCount = -1;
    /// <summary>
    /// Holds only the floor most recently spawned by the load loop in Start.
    /// </summary>
    private GameObject loadedFloorBuilding;
    /// <summary>
    /// The resources component on the Player-tagged object, assigned in Start. addOffice and
    /// UpdateBuildHeight dereference it, so they rely on Start having run first.
    /// </summary>
    private resources player;
    /// <summary>
    /// Part of every PlayerPrefs key this component reads or writes. For example, officeID 3 gives
    /// the floor-count key "Office3Floors".
    /// </summary>
    public int officeID;

    /// <summary>
    /// Registers the building, replays its saved floors and placements, and then restores the
    /// elevator. Each floor goes through addOffice, so a loaded stack ends up with the same names
    /// and tags as one built live.
    /// </summary>
    void Start () {

        // Uses the list count at startup, so with an empty list the name is "Floor0". Each floor
        // added later gets its own "FloorN" name in addOffice.
        this.name = "Floor" + offices.Count;
        elevator = (GameObject)Resources.Load("buildings/Placements/Elevator");
        // Looks up the player's resources component by the Player tag. addOffice later uses it for
        // its placedBuildings list and its companyColors refresh.
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<resources>();
        // The building adds itself to the player's office and placed-building lists before any
        // floor is loaded, so it comes before its floors in placedBuildings.
        player.Offices.Add(gameObject);
        player.placedBuildings.Add(gameObject);
        player.companyColors.UpdateOffices();

        // With no saved floor count, the loop is skipped entirely, but the floor-0 placements and
        // the elevator further down are still restored.
        if (PlayerPrefs.HasKey("Office" + officeID + "Floors"))
        {
        
            // The bound is read again on every pass. It stays fixed during loading because
            // addOffice writes a new count only when the list grows past the saved value, and here
            // the list never does.
            for (int i = 0; i < PlayerPrefs.GetInt("Office" + officeID + "Floors"); i++ )
            {

                // Spawned at the building's position and then reparented, so the saved
                // localPosition on the next lines is applied relative to this building.
                loadedFloorBuilding = (GameObject)Instantiate(Resources.Load("buildings/office_block"), transform.position, Quaternion.identity);
                loadedFloorBuilding.transform.parent = transform;

                // Index i matches the Count - 1 index that addOffice used when it saved this
                // floor. For example, the first saved floor is read from "Office3FloorPosX0" when
                // officeID is 3.
                loadedFloorBuilding.transform.localPosition = new Vector3(PlayerPrefs.GetFloat("Office" + officeID + "FloorPosX" + i), PlayerPrefs.GetFloat("Office" + officeID + "FloorPosY" + i), PlayerPrefs.GetFloat("Office" + officeID + "FloorPosZ" + i));
                // Sets a fixed world rotation of -90 about x, whatever the parent's rotation is.
                loadedFloorBuilding.transform.rotation = Quaternion.Euler(-90, 0, 0);
                // Goes through the same path as a newly built floor: it is added to the lists,
                // named, given its floor number and retagged. With Floors = 3, the list grows from
                // 1 to 3 across the passes and nothing is written back to PlayerPrefs.
                addOffice(loadedFloorBuilding);
                // The parent is retagged "Building" here as well as inside addOffice.
                gameObject.tag = "Building";



                // Plant slot 1 of floor i + 1. The numbers are appended as text, not added,
                // because the left operand is a string: i = 0 with officeID 5 gives
                // "PlacedPlant115".
                if (PlayerPrefs.HasKey("PlacedPlant" + (i + 1) + 1 + officeID))
                {
                    // The stored value picks the prefab: 1 Plant, 2 Plant_cone, 3 Plant_star, 4
                    // Plant_donut. Any other value spawns nothing. Plants get a fixed rotation and
                    // are placed at world coordinates with no parent.
                    if (PlayerPrefs.GetInt("PlacedPlant" + (i + 1) + 1 + officeID) == 1)
                    {

                        GameObject loadedPlacement;
                        loadedPlacement = (GameObject)Instantiate(Resources.Load("buildings/Placements/Plant"), new Vector3(PlayerPrefs.GetFloat("PlacedPlantPositionX" + (i + 1) + 1 + officeID), PlayerPrefs.GetFloat("PlacedPlantPositionY" + (i + 1) + 1 + officeID), PlayerPrefs.GetFloat("PlacedPlantPositionZ" + (i + 1) + 1 + officeID)), Quaternion.Euler(-90, 0, -180));
                    }
                    else if (PlayerPrefs.GetInt("PlacedPlant" + (i + 1) + 1 + officeID) == 2)
                    {

                        GameObject loadedPlacement;
                        loadedPlacement = (GameObject)Instantiate(Resources.Load("buildings/Placements/Plant_cone"), new Vector3(PlayerPrefs.GetFloat("PlacedPlantPositionX" + (i + 1) + 1 + officeID), PlayerPrefs.GetFloat("PlacedPlantPositionY" + (i + 1) + 1 + officeID), PlayerPrefs.GetFloat("PlacedPlantPositionZ" + (i + 1) + 1 + officeID)), Quaternion.Euler(-90, 0, -180));
                    }
                    else if (PlayerPrefs.GetInt("PlacedPlant" + (i + 1) + 1 + officeID) == 3)
                    {

                        GameObject loadedPlacement;
                        loadedPlacement = (GameObject)Instantiate(Resources.Load("buildings/Placements/Plant_star"), new Vector3(PlayerPrefs.GetFloat("PlacedPlantPositionX" + (i + 1) + 1 + officeID), PlayerPrefs.GetFloat("PlacedPlantPositionY" + (i + 1) + 1 + officeID), PlayerPrefs.GetFloat("PlacedPlantPositionZ" + (i + 1) + 1 + officeID)), Quaternion.Euler(-90, 0, -180));
                    }
                    else if (PlayerPrefs.GetInt("PlacedPlant" + (i + 1) + 1 + officeID) == 4)
                    {

                        GameObject loadedPlacement;
                        loadedPlacement = (GameObject)Instantiate(Resources.Load("buildings/Placements/Plant_donut"), new Vector3(PlayerPrefs.GetFloat("PlacedPlantPositionX" + (i + 1) + 1 + officeID), PlayerPrefs.GetFloat("PlacedPlantPositionY" + (i + 1) + 1 + officeID), PlayerPrefs.GetFloat("PlacedPlantPositionZ" + (i + 1) + 1 + officeID)), Quaternion.Euler(-90, 0, -180));
                    }
                }
                // Plant slot 2 of the same floor. The same 1 to 4 mapping applies, with the digit
                // 2 in place of 1 in every key.
                if (PlayerPrefs.HasKey("PlacedPlant" + (i + 1) + 2 + officeID))
                {
                    if (PlayerPrefs.GetInt("PlacedPlant" + (i + 1) + 2 + officeID) == 1)
                    {

                        GameObject loadedPlacement;
                        loadedPlacement = (GameObject)Instantiate(Resources.Load("buildings/Placements/Plant"), new Vector3(PlayerPrefs.GetFloat("PlacedPlantPositionX" + (i + 1) + 2 + officeID), PlayerPrefs.GetFloat("PlacedPlantPositionY" + (i + 1) + 2 + officeID), PlayerPrefs.GetFloat("PlacedPlantPositionZ" + (i + 1) + 2 + officeID)), Quaternion.Euler(-90, 0, -180));
                    }
                    else if (PlayerPrefs.GetInt("PlacedPlant" + (i + 1) + 2 + officeID) == 2)
                    {

                        GameObject loadedPlacement;
                        loadedPlacement = (GameObject)Instantiate(Resources.Load("buildings/Placements/Plant_cone"), new Vector3(PlayerPrefs.GetFloat("PlacedPlantPositionX" + (i + 1) + 2 + officeID), PlayerPrefs.GetFloat("PlacedPlantPositionY" + (i + 1) + 2 + officeID), PlayerPrefs.GetFloat("PlacedPlantPositionZ" + (i + 1) + 2 + officeID)), Quaternion.Euler(-90, 0, -180));
                    }
                    else if (PlayerPrefs.GetInt("PlacedPlant" + (i + 1) + 2 + officeID) == 3)
                    {

                        GameObject loadedPlacement;
                        loadedPlacement = (GameObject)Instantiate(Resources.Load("buildings/Placements/Plant_star"), new Vector3(PlayerPrefs.GetFloat("PlacedPlantPositionX" + (i + 1) + 2 + officeID), PlayerPrefs.GetFloat("PlacedPlantPositionY" + (i + 1) + 2 + officeID), PlayerPrefs.GetFloat("PlacedPlantPositionZ" + (i + 1) + 2 + officeID)), Quaternion.Euler(-90, 0, -180));
                    }
                    else if (PlayerPrefs.GetInt("PlacedPlant" + (i + 1) + 2 + officeID) == 4)
                    {

                        GameObject loadedPlacement;
                        loadedPlacement = (GameObject)Instantiate(Resources.Load("buildings/Placements/Plant_donut"), new Vector3(PlayerPrefs.GetFloat("PlacedPlantPositionX" + (i + 1) + 2 + officeID), PlayerPrefs.GetFloat("PlacedPlantPositionY" + (i + 1) + 2 + officeID), PlayerPrefs.GetFloat("PlacedPlantPositionZ" + (i + 1) + 2 + officeID)), Quaternion.Euler(-90, 0, -180));
                    }
                }

                // The machine slot needs only the key to exist. Unlike plants, a soda machine
                // takes its z rotation from the saved RotationY value.
                if (PlayerPrefs.HasKey("PlacedMachine" + (i + 1) + 1 + officeID))
                {
                    GameObject loadedPlacement;
                    loadedPlacement = (GameObject)Instantiate(Resources.Load("buildings/Placements/Soda_machine"), new Vector3(PlayerPrefs.GetFloat("PlacedMachinePositionX" + (i + 1) + 1 + officeID), PlayerPrefs.GetFloat("PlacedMachinePositionY" + (i + 1) + 1 + officeID), PlayerPrefs.GetFloat("PlacedMachinePositionZ" + (i + 1) + 1 + officeID)), Quaternion.Euler(-90, 0, PlayerPrefs.GetFloat("PlacedMachineRotationY" + (i + 1) + 1 + officeID)));
                }

                // Machine slot 2 of the same floor. It uses the same keys with the digit 2.
                if (PlayerPrefs.HasKey("PlacedMachine" + (i + 1) + 2 + officeID))
                {
                    GameObject loadedPlacement;
                    loadedPlacement = (GameObject)Instantiate(Resources.Load("buildings/Placements/Soda_machine"), new Vector3(PlayerPrefs.GetFloat("PlacedMachinePositionX" + (i + 1) + 2 + officeID), PlayerPrefs.GetFloat("PlacedMachinePositionY" + (i + 1) + 2 + officeID), PlayerPrefs.GetFloat("PlacedMachinePositionZ" + (i + 1) + 2 + officeID)), Quaternion.Euler(-90, 0, PlayerPrefs.GetFloat("PlacedMachineRotationY" + (i + 1) + 2 + officeID)));
                }


                // CHECK FOR STAIRCASE HEIGHT
                
                if (player.ResearchHeight == 0)
                {
                    
                    // Mirrors the table in addOffice, applied after each loaded floor's
                    // placements. At research level 0, only a stack of exactly two floors is
                    // retagged.
                    if ( offices.Count == 2 )
                    {
                        offices[0].tag = "Building";
                        offices[1].tag = "BuildingTop";
                    }
                }
                else if (player.ResearchHeight == 1)
                {

                    if (offices.Count == 2)
                    {
                        offices[0].tag = "Building";
                        offices[1].tag = "Office";
                    }
                    else if (offices.Count == 3)
                    {
                        offices[0].tag = "Building";
                        offices[1].tag = "Building";
                        offices[2].tag = "Office";
                    }
                    else if (offices.Count == 4)
                    {
                        offices[0].tag = "Building";
                        offices[1].tag = "Building";
                        offices[2].tag = "Building";
                        offices[3].tag = "Office";
                    }
                    else if (offices.Count == 5)
                    {
                        offices[0].tag = "Building";
                        offices[1].tag = "Building";
                        offices[2].tag = "Building";
                        offices[3].tag = "Building";
                        offices[4].tag = "BuildingTop";
                    }

                }
                else if (player.ResearchHeight == 2)
                {
                    if (offices.Count == 2)
                    {
                        offices[0].tag = "Building";
                        offices[1].tag = "Office";
                    }
                    else if (offices.Count == 3)
                    {
                        offices[0].tag = "Building";
                        offices[1].tag = "Building";
                        offices[2].tag = "Office";
                    }
                    else if (offices.Count == 4)
                    {
                        offices[0].tag = "Building";
                        offices[1].tag = "Building";
                        offices[2].tag = "Building";
                        offices[3].tag = "Office";
                    }
                    else if (offices.Count == 5)
                    {
                        offices[0].tag = "Building";
                        offices[1].tag = "Building";
                        offices[2].tag = "Building";
                        offices[3].tag = "Building";
                        offices[4].tag = "Office";
                    }
                    else if (offices.Count == 6)
                    {
                        offices[0].tag = "Building";
                        offices[1].tag = "Building";
                        offices[2].tag = "Building";
                        offices[3].tag = "Building";
                        offices[4].tag = "Building";
                        offices[5].tag = "Office";
                    }
                    else if (offices.Count == 7)
                    {
                        offices[0].tag = "Building";
                        offices[1].tag = "Building";
                        offices[2].tag = "Building";
                        offices[3].tag = "Building";
                        offices[4].tag = "Building";
                        offices[5].tag = "Building";
                        offices[6].tag = "Office";
                    }
                    else if (offices.Count == 8)
                    {
                        offices[0].tag = "Building";
                        offices[1].tag = "Building";
                        offices[2].tag = "Building";
                        offices[3].tag = "Building";
                        offices[4].tag = "Building";
                        offices[5].tag = "Building";
                        offices[6].tag = "Building";
                        offices[7].tag = "BuildingTop";
                    }

                }

            }
        }

        // Floor 0 uses the literal 0 in its keys. With officeID 5, plant slot 1 is
        // "PlacedPlant015". This runs even when no floors are saved.
        if (PlayerPrefs.HasKey("PlacedPlant" + 0 + 1 + officeID))
        {

            if (PlayerPrefs.GetInt("PlacedPlant" + 0 + 1 + officeID) == 1)
            {

                GameObject loadedPlacement;
                loadedPlacement = (GameObject)Instantiate(Resources.Load("buildings/Placements/Plant"), new Vector3(PlayerPrefs.GetFloat("PlacedPlantPositionX" + 0 + 1 + officeID), PlayerPrefs.GetFloat("PlacedPlantPositionY" + 0 + 1 + officeID), PlayerPrefs.GetFloat("PlacedPlantPositionZ" + 0 + 1 + officeID)), Quaternion.Euler(-90, 0, -180));
            }
            else if (PlayerPrefs.GetInt("PlacedPlant" + 0 + 1 + officeID) == 2)
            {

                GameObject loadedPlacement;
                loadedPlacement = (GameObject)Instantiate(Resources.Load("buildings/Placements/Plant_cone"), new Vector3(PlayerPrefs.GetFloat("PlacedPlantPositionX" + 0 + 1 + officeID), PlayerPrefs.GetFloat("PlacedPlantPositionY" + 0 + 1+ officeID), PlayerPrefs.GetFloat("PlacedPlantPositionZ" + 0 + 1 + officeID)), Quaternion.Euler(-90, 0, -180));
            }
            else if (PlayerPrefs.GetInt("PlacedPlant" + 0 + 1 + officeID) == 3)
            {

                GameObject loadedPlacement;
                loadedPlacement = (GameObject)Instantiate(Resources.Load("buildings/Placements/Plant_star"), new Vector3(PlayerPrefs.GetFloat("PlacedPlantPositionX" + 0 + 1 + officeID), PlayerPrefs.GetFloat("PlacedPlantPositionY" + 0 + 1 + officeID), PlayerPrefs.GetFloat("PlacedPlantPositionZ" + 0 + 1 + officeID)), Quaternion.Euler(-90, 0, -180));
            }
            else if (PlayerPrefs.GetInt("PlacedPlant" + 0 + 1 + officeID) == 4)
            {

                GameObject loadedPlacement;
                loadedPlacement = (GameObject)Instantiate(Resources.Load("buildings/Placements/Plant_donut"), new Vector3(PlayerPrefs.GetFloat("PlacedPlantPositionX" + 0 + 1 + officeID), PlayerPrefs.GetFloat("PlacedPlantPositionY" + 0 + 1 + officeID), PlayerPrefs.GetFloat("PlacedPlantPositionZ" + 0 + 1 + officeID)), Quaternion.Euler(-90, 0, -180));
            }
        }
        // Plant slot 2 of floor 0, using the same 1 to 4 prefab mapping.
        if (PlayerPrefs.HasKey("PlacedPlant" + 0 + 2 + officeID))
        {
            if (PlayerPrefs.GetInt("PlacedPlant" + 0 + 2 + officeID) == 1)
            {

                GameObject loadedPlacement;
                loadedPlacement = (GameObject)Instantiate(Resources.Load("buildings/Placements/Plant"), new Vector3(PlayerPrefs.GetFloat("PlacedPlantPositionX" + 0 + 2 + officeID), PlayerPrefs.GetFloat("PlacedPlantPositionY" + 0 + 2 + officeID), PlayerPrefs.GetFloat("PlacedPlantPositionZ" + 0 + 2 + officeID)), Quaternion.Euler(-90, 0, -180));
            }
            else if (PlayerPrefs.GetInt("PlacedPlant" + 0 + 2 + officeID) == 2)
            {

                GameObject loadedPlacement;
                loadedPlacement = (GameObject)Instantiate(Resources.Load("buildings/Placements/Plant_cone"), new Vector3(PlayerPrefs.GetFloat("PlacedPlantPositionX" + 0 + 2 + officeID), PlayerPrefs.GetFloat("PlacedPlantPositionY" + 0 + 2 + officeID), PlayerPrefs.GetFloat("PlacedPlantPositionZ" + 0 + 2 + officeID)), Quaternion.Euler(-90, 0, -180));
            }
            else if (PlayerPrefs.GetInt("PlacedPlant" + 0 + 2 + officeID) == 3)
            {

                GameObject loadedPlacement;
                loadedPlacement = (GameObject)Instantiate(Resources.Load("buildings/Placements/Plant_star"), new Vector3(PlayerPrefs.GetFloat("PlacedPlantPositionX" + 0 + 2 + officeID), PlayerPrefs.GetFloat("PlacedPlantPositionY" + 0 + 2 + officeID), PlayerPrefs.GetFloat("PlacedPlantPositionZ" + 0 + 2 + officeID)), Quaternion.Euler(-90, 0, -180));
            }
            else if (PlayerPrefs.GetInt("PlacedPlant" + 0 + 2 + officeID) == 4)
            {

                GameObject loadedPlacement;
                loadedPlacement = (GameObject)Instantiate(Resources.Load("buildings/Placements/Plant_donut"), new Vector3(PlayerPrefs.GetFloat("PlacedPlantPositionX" + 0 + 2 + officeID), PlayerPrefs.GetFloat("PlacedPlantPositionY" + 0 + 2 + officeID), PlayerPrefs.GetFloat("PlacedPlantPositionZ" + 0 + 2 + officeID)), Quaternion.Euler(-90, 0, -180));
            }
        }
        // Soda machine slot 1 of floor 0. As on upper floors, the key existing is enough, and the
        // z rotation comes from the saved value.
        if (PlayerPrefs.HasKey("PlacedMachine" + 0 + 1 + officeID))
        {
            GameObject loadedPlacement;
            loadedPlacement = (GameObject)Instantiate(Resources.Load("buildings/Placements/Soda_machine"), new Vector3(PlayerPrefs.GetFloat("PlacedMachinePositionX" + 0 + 1 + officeID), PlayerPrefs.GetFloat("PlacedMachinePositionY" + 0+1+officeID), PlayerPrefs.GetFloat("PlacedMachinePositionZ" + 0 + 1 + officeID)), Quaternion.Euler(-90, 0, PlayerPrefs.GetFloat("PlacedMachineRotationY" + 0 + 1 + officeID)));
        }

        // Soda machine slot 2 of floor 0.
        if (PlayerPrefs.HasKey("PlacedMachine" + 0 + 2 + officeID))
        {
            GameObject loadedPlacement;
            loadedPlacement = (GameObject)Instantiate(Resources.Load("buildings/Placements/Soda_machine"), new Vector3(PlayerPrefs.GetFloat("PlacedMachinePositionX" + 0 + 2 + officeID), PlayerPrefs.GetFloat("PlacedMachinePositionY" + 0 + 2 + officeID), PlayerPrefs.GetFloat("PlacedMachinePositionZ" + 0 + 2 + officeID)), Quaternion.Euler(-90, 0, PlayerPrefs.GetFloat("PlacedMachineRotationY" + 0 + 2 + officeID)));
        }

        // Comes after the floor loop so enableElevator can reach every loaded floor in the list.
        if (PlayerPrefs.HasKey("Office" + officeID + "HasElevator"))
        {
            enableElevator();

        }
    }

    /// <summary>
    /// Stores the given id and this building's world pose under that id. Only the y Euler angle is
    /// kept for rotation. Because officeID changes here, keys for floors, placements and the
    /// elevator use the new id from then on.
    /// </summary>
    public void savePlace(int id)
    {       
        officeID = id;

        // The stored value is the id itself, written as a float, under the bare "Office" + id key.
        PlayerPrefs.SetFloat("Office" + officeID, officeID);
        PlayerPrefs.SetFloat("Office" + officeID + "x", transform.position.x);
        PlayerPrefs.SetFloat("Office" + officeID + "y", transform.position.y);
        PlayerPrefs.SetFloat("Office" + officeID + "z", transform.position.z);
        PlayerPrefs.SetFloat("Office" + officeID + "rotation", transform.eulerAngles.y);
    }


    /// <summary>
    /// Turns on one elevator object on the building and on each floor, and records that the office
    /// has an elevator. Start calls it on load when the saved flag exists.
    /// </summary>
    public void enableElevator()
    {

		// The local z angle picks which side's elevator to show. For example, 0 selects
		// elevator[0] and 180 selects elevator[1]. At exactly 100 neither branch runs. Both
		// branches need an officeData component with at least two elevator entries.
		if (transform.localEulerAngles.z < 100)
        {
            transform.GetComponent<officeData>().elevator[0].gameObject.SetActive(true);
        }
        else if (transform.localEulerAngles.z > 100)
        {
            transform.GetComponent<officeData>().elevator[1].gameObject.SetActive(true);
        }
        // Each floor gets the same test on its own local z angle, so floors rotated differently
        // can show different entries.
        for (int i = 0; i < offices.Count; i++ )
        {
            if (offices[i].transform.localEulerAngles.z < 100)
            {
                offices[i].transform.GetComponent<officeData>().elevator[0].gameObject.SetActive(true);
            }
            else if (offices[i].transform.localEulerAngles.z > 100)
            {
                offices[i].transform.GetComponent<officeData>().elevator[1].gameObject.SetActive(true);
            }
        }

        // Written only if the key is missing, so later calls leave the stored value as it is.
        if (!PlayerPrefs.HasKey("Office" + officeID + "HasElevator"))
            PlayerPrefs.SetInt("Office" + officeID + "HasElevator", 1);

        hasElevator = true;
    }

    /// <summary>
    /// Appends a floor, registers it with the player, names it and gives it a floor number. It
    /// saves the floor only when the list has grown past the saved count, and then retags the stack
    /// for the current research level.
    /// </summary>
    public void addOffice(GameObject office)
    {

        offices.Add(office);
        player.placedBuildings.Add(office);
        player.companyColors.UpdateOffices();
        // The name follows the new count and the floor number is one higher. The third floor added
        // is named "Floor3" and gets floor number 4.
        office.name = "Floor" + offices.Count;
        office.GetComponent<officeData>().setOfficeFloorNumber(offices.Count + 1);

        // The building itself carries the "Building" tag once it has at least one floor.
        if (tag != "Building")
            tag = "Building";



        // Skipped while Start replays saved floors, since the count never passes the stored value
        // then. A floor added live pushes the count up by one. For example, going from 3 to 4
        // saves Floors = 4 and this floor's local position under index 3.
        if (offices.Count > PlayerPrefs.GetInt("Office" + officeID + "Floors"))
        {
            PlayerPrefs.SetInt("Office" + officeID + "Floors", offices.Count);
            PlayerPrefs.SetFloat("Office" + officeID + "FloorPosX" + (offices.Count-1), office.transform.localPosition.x);
            PlayerPrefs.SetFloat("Office" + officeID + "FloorPosY" + (offices.Count-1), office.transform.localPosition.y);
            PlayerPrefs.SetFloat("Office" + officeID + "FloorPosZ" + (offices.Count-1), office.transform.localPosition.z);
         }


        // CHECK FOR STAIRCASE HEIGHT
        if (player.ResearchHeight == 0)
        {
            
            // The tag tables work in the same pattern: the floors below the top get "Building",
            // and the top gets "Office", or "BuildingTop" at the level's largest listed count.
            // Level 0 lists only 2, level 1 lists up to 5, and level 2 lists up to 8. A single
            // floor, or a count the table does not list, leaves the tags unchanged.
            if ( offices.Count == 2 )
            {
                offices[0].tag = "Building";
                offices[1].tag = "BuildingTop";
            }
        }
        else if (player.ResearchHeight == 1)
        {

            // Level 1 covers two to five floors. Five floors put "BuildingTop" on offices[4].
            if (offices.Count == 2)
            {
                offices[0].tag = "Building";
                offices[1].tag = "Office";
            }
            else if (offices.Count == 3)
            {
                offices[0].tag = "Building";
                offices[1].tag = "Building";
                offices[2].tag = "Office";
            }
            else if (offices.Count == 4)
            {
                offices[0].tag = "Building";
                offices[1].tag = "Building";
                offices[2].tag = "Building";
                offices[3].tag = "Office";
            }
            else if (offices.Count == 5)
            {
                offices[0].tag = "Building";
                offices[1].tag = "Building";
                offices[2].tag = "Building";
                offices[3].tag = "Building";
                offices[4].tag = "BuildingTop";
            }

        }
        else if (player.ResearchHeight == 2)
        {
            // Level 2 covers two to eight floors. Eight floors put "BuildingTop" on offices[7].
            if (offices.Count == 2)
            {
                offices[0].tag = "Building";
                offices[1].tag = "Office";
            }
            else if (offices.Count == 3)
            {
                offices[0].tag = "Building";
                offices[1].tag = "Building";
                offices[2].tag = "Office";
            }
            else if (offices.Count == 4)
            {
                offices[0].tag = "Building";
                offices[1].tag = "Building";
                offices[2].tag = "Building";
                offices[3].tag = "Office";
            }
            else if (offices.Count == 5)
            {
                offices[0].tag = "Building";
                offices[1].tag = "Building";
                offices[2].tag = "Building";
                offices[3].tag = "Building";
                offices[4].tag = "Office";
            }
            else if (offices.Count == 6)
            {
                offices[0].tag = "Building";
                offices[1].tag = "Building";
                offices[2].tag = "Building";
                offices[3].tag = "Building";
                offices[4].tag = "Building";
                offices[5].tag = "Office";
            }
            else if (offices.Count == 7)
            {
                offices[0].tag = "Building";
                offices[1].tag = "Building";
                offices[2].tag = "Building";
                offices[3].tag = "Building";
                offices[4].tag = "Building";
                offices[5].tag = "Building";
                offices[6].tag = "Office";
            }
            else if (offices.Count == 8)
            {
                offices[0].tag = "Building";
                offices[1].tag = "Building";
                offices[2].tag = "Building";
                offices[3].tag = "Building";
                offices[4].tag = "Building";
                offices[5].tag = "Building";
                offices[6].tag = "Building";
                offices[7].tag = "BuildingTop";
            }

        }
    }

    /// <summary>
    /// Retags the floor that got "BuildingTop" at the previous level's largest count, once the
    /// level is higher. Two floors at level 1 and five floors at level 2 set the top tag to
    /// "Office", the same tag addOffice would give at that level. Any other count is left
    /// unchanged.
    /// </summary>
    public void UpdateBuildHeight()
    {
        if (player.ResearchHeight == 1)
        {
            
            if (offices.Count == 2)
            {
                offices[1].tag = "Office";
            }
        }
        else if (player.ResearchHeight == 2)
        {
            
            if (offices.Count == 5)
            {
                offices[4].tag = "Office";
            }
        }
    }

}
