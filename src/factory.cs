/*
 * Restores a placed factory's contents on load and records its placement in PlayerPrefs. Start
 * registers the building with the player's resources component, refreshes company colors, then
 * respawns saved plants and soda machines for slots 0 to 3 from keys built from the slot and
 * officeID. savePlace writes the id, position and yaw, and the load keys depend on that id, so
 * officeID must hold the right value before Start runs.
 */
using UnityEngine;

public class factory : MonoBehaviour {

    public int officeID;

    /// <summary>
    /// The resources component of the object tagged Player, looked up once in Start.
    /// </summary>
    private resources player;
	// Use this for initialization
	private void Start () {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<resources>();
        player.placedBuildings.Add(gameObject);
        player.companyColors.UpdateOffices();
        // Each of the four slots can hold one plant and one machine.
        for (int a = 0; a < 4; a++)
        {
            // Keys join "F", the slot a and officeID with no separator, e.g. "PlacedPlantF13" for
            // slot 1 of factory 3; the "F" keeps them apart from the offices' floor-0 keys.
            if (PlayerPrefs.HasKey("PlacedPlant" + "F" + a + "" + officeID))
            {
                // The stored value picks the plant model: 1 Plant, 2 Plant_cone, 3 Plant_star, 4
                // Plant_donut. Any other value spawns nothing.
                if (PlayerPrefs.GetInt("PlacedPlant" + "F" + a + "" + officeID) == 1)
                {
                    GameObject tempPlant = (GameObject)Instantiate(Resources.Load("buildings/Placements/Plant"), new Vector3(PlayerPrefs.GetFloat("PlacedPlantPositionX" + "F" + a + officeID), PlayerPrefs.GetFloat("PlacedPlantPositionY" + "F" + a + officeID), PlayerPrefs.GetFloat("PlacedPlantPositionZ" + "F" + a + officeID)), Quaternion.Euler(-90, 0, -180));
                    // The saved Z angle replaces the fixed spawn rotation; x stays at -90 and y at
                    // 0.
                    tempPlant.transform.rotation = (Quaternion.Euler(-90, 0, PlayerPrefs.GetFloat("PlacedPlantRotationZ" + "F" + a + officeID)));
                }
                else if (PlayerPrefs.GetInt("PlacedPlant" + "F" + a + "" + officeID) == 2)
                {
                    GameObject tempPlant = (GameObject)Instantiate(Resources.Load("buildings/Placements/Plant_cone"), new Vector3(PlayerPrefs.GetFloat("PlacedPlantPositionX" + "F" + a + officeID), PlayerPrefs.GetFloat("PlacedPlantPositionY" + "F" + a + officeID), PlayerPrefs.GetFloat("PlacedPlantPositionZ" + "F" + a + officeID)), Quaternion.Euler(-90, 0, -180));
                    tempPlant.transform.rotation = (Quaternion.Euler(-90, 0, PlayerPrefs.GetFloat("PlacedPlantRotationZ" + "F" + a + officeID)));
                }
                else if (PlayerPrefs.GetInt("PlacedPlant" + "F" + a + "" + officeID) == 3)
                {
                    GameObject tempPlant = (GameObject)Instantiate(Resources.Load("buildings/Placements/Plant_star"), new Vector3(PlayerPrefs.GetFloat("PlacedPlantPositionX" + "F" + a + officeID), PlayerPrefs.GetFloat("PlacedPlantPositionY" + "F" + a + officeID), PlayerPrefs.GetFloat("PlacedPlantPositionZ" + "F" + a + officeID)), Quaternion.Euler(-90, 0, -180));
                    tempPlant.transform.rotation = (Quaternion.Euler(-90, 0, PlayerPrefs.GetFloat("PlacedPlantRotationZ" + "F" + a + officeID)));
                }
                else if (PlayerPrefs.GetInt("PlacedPlant" + "F" + a + "" + officeID) == 4)
                {
                    GameObject tempPlant = (GameObject)Instantiate(Resources.Load("buildings/Placements/Plant_donut"), new Vector3(PlayerPrefs.GetFloat("PlacedPlantPositionX" + "F" + a + officeID), PlayerPrefs.GetFloat("PlacedPlantPositionY" + "F" + a + officeID), PlayerPrefs.GetFloat("PlacedPlantPositionZ" + "F" + a + officeID)), Quaternion.Euler(-90, 0, -180));
                    tempPlant.transform.rotation = (Quaternion.Euler(-90, 0, PlayerPrefs.GetFloat("PlacedPlantRotationZ" + "F" + a + officeID)));
                }
            }
            // A machine needs only its key to exist. The angle saved under RotationY is applied as
            // the Z Euler angle.
            if (PlayerPrefs.HasKey("PlacedMachine" + "F" + a + "" + officeID))
            {
                GameObject tempMachine = (GameObject)Instantiate(Resources.Load("buildings/Placements/Soda_machine"), new Vector3(PlayerPrefs.GetFloat("PlacedMachinePositionX" + "F" + a + officeID), PlayerPrefs.GetFloat("PlacedMachinePositionY" + "F" + a + officeID), PlayerPrefs.GetFloat("PlacedMachinePositionZ" + "F" + a + officeID)), Quaternion.Euler(-90, 0, PlayerPrefs.GetFloat("PlacedMachineRotationY" + "F" + a + officeID)));
            }
        }
    }

    public void savePlace(int id){
        officeID = id;
        // Keys are "Factory" plus the id, with x, y, z or rotation appended. For id 2 that gives
        // Factory2 (holding the id itself), Factory2x and Factory2rotation.
        PlayerPrefs.SetFloat("Factory" + officeID, officeID);
        PlayerPrefs.SetFloat("Factory" + officeID + "x", transform.position.x);
        PlayerPrefs.SetFloat("Factory" + officeID + "y", transform.position.y);
        PlayerPrefs.SetFloat("Factory" + officeID + "z", transform.position.z);
        // Only the yaw is saved, so any tilt is not restored from these keys.
        PlayerPrefs.SetFloat("Factory" + officeID + "rotation", transform.eulerAngles.y);
    }
}
