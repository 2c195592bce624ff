/*
 * Rebuilds a saved scene from PlayerPrefs when the scene starts. Offices, factories, turrets,
 * boxes and cranes are instantiated from Resources prefabs at positions read back from per-slot
 * keys, and workers are restored last. Each category scans a fixed or stored range of slots. The
 * presence of one marker key tells it a slot was saved, and it then reads that slot's coordinate
 * keys. Office and factory slots also retag their matching build plates as "Base". Each restored
 * worker is handed to the resources component on this same GameObject, so that component must sit
 * beside this one.
 */
using UnityEngine;

public class SaveSystem : MonoBehaviour
{

    /// <summary>
    /// Runs once before the first frame. PlayerPrefs.GetFloat and GetInt return 0 for an absent
    /// key, so a slot whose marker exists but whose coordinates were never written spawns at the
    /// origin with zero saved angle.
    /// </summary>
    void Start()
    {
        // Office slots run from 0 to 8. The value stored under the "Office"+i marker is never
        // read; only its existence matters. Coordinate keys append to the slot, e.g. slot 3 reads
        // "Office3x", "Office3y", "Office3z" and "Office3rotation".
        for (int i = 0; i < 9; i++)
        {
            if (PlayerPrefs.HasKey("Office" + i))
            {
                // Only the z Euler component comes from the save. x is always -90 and y always 0,
                // so no other orientation is restored.
                GameObject officeblock = (GameObject)Instantiate(Resources.Load("buildings/office_start_block"), new Vector3(PlayerPrefs.GetFloat("Office" + i + "x"), PlayerPrefs.GetFloat("Office" + i + "y"), PlayerPrefs.GetFloat("Office" + i + "z")), Quaternion.Euler(-90, 0, PlayerPrefs.GetFloat("Office" + i + "rotation")));
                // The slot index goes into the building's officeID; it is the same number matched
                // against each plate's PlateID below.
                officeblock.GetComponent<building>().officeID = i;
                // Plates are searched by tag again for every restored slot. A plate retagged
                // "Base" by an earlier slot no longer matches these tags, so later slots only scan
                // plates that are still unclaimed.
                GameObject[] plateleft = GameObject.FindGameObjectsWithTag("BuildPlateLeft");
                GameObject[] plateright = GameObject.FindGameObjectsWithTag("BuildPlateRight");
                // Every left and right plate whose PlateID equals the slot index is retagged, so a
                // slot claims all matching plates. Each object carrying these tags must also carry
                // a PlateID component.
                for(int a = 0; a < plateleft.Length; a++)
                {
                    if(plateleft[a].GetComponent<PlateID>().ID == i)
                    {
                        plateleft[a].transform.tag = "Base";
                    }
                }
                for (int a = 0; a < plateright.Length; a++)
                {
                    if (plateright[a].GetComponent<PlateID>().ID == i)
                    {
                        plateright[a].transform.tag = "Base";
                    }
                }
            }
        }
        // Factory slots run from 0 to 4 and follow the same marker-then-coordinates pattern, e.g.
        // slot 2 reads "Factory2x" through "Factory2rotation".
        for (int i = 0; i < 5; i++)
        {
            if (PlayerPrefs.HasKey("Factory" + i))
            {
                GameObject factoryblock = (GameObject)Instantiate(Resources.Load("buildings/factory_block"), new Vector3(PlayerPrefs.GetFloat("Factory" + i + "x"), PlayerPrefs.GetFloat("Factory" + i + "y"), PlayerPrefs.GetFloat("Factory" + i + "z")), Quaternion.Euler(-90, 0, PlayerPrefs.GetFloat("Factory" + i + "rotation")));
                // The factory's slot index goes into its officeID field. Only plates tagged
                // BuildFactoryPlate are matched against it.
                factoryblock.GetComponent<factory>().officeID = i;
                GameObject[] platefactory = GameObject.FindGameObjectsWithTag("BuildFactoryPlate");
                for(int a = 0; a < platefactory.Length; a++)
                {
                    if (platefactory[a].GetComponent<PlateID>().ID == i)
                    {
                        platefactory[a].transform.tag = "Base";
                    }
                }
            }
        }
        
        // Turret slots run from 0 to 12. Their position keys put the axis before the index, e.g.
        // "PlacedTurretPositionX7". No rotation is stored, so turrets always come back with
        // identity rotation.
        for (int i = 0; i < 13; i++)
        {
            if(PlayerPrefs.HasKey("PlacedTurret" + i))
            {
                // The turret is spawned at this object's position and then moved, so the saved
                // position is what it ends up with.
                GameObject spawned = (GameObject)Instantiate(Resources.Load("Defend/turret"),transform.position,Quaternion.identity);
                spawned.transform.position = new Vector3(PlayerPrefs.GetFloat("PlacedTurretPositionX"+i),PlayerPrefs.GetFloat("PlacedTurretPositionY" + i),PlayerPrefs.GetFloat("PlacedTurretPositionZ" + i));
            }
        }

        // The loop runs from 0 up to and including the value stored under "SpawnedBox"; a stored 4
        // checks slots 0 to 4. Slots whose marker key has been deleted are skipped, which is how
        // boxes removed by the train delivery in traffic stay gone.
        if (PlayerPrefs.HasKey("SpawnedBox"))
        {
            for (int i = 0; i < PlayerPrefs.GetInt("SpawnedBox") + 1; i++)
            {
                if (PlayerPrefs.HasKey("SpawnedBox"+i))
                {
                    GameObject spawned = (GameObject)Instantiate(Resources.Load("Products/Box"), transform.position, Quaternion.identity);
                    // thisID is set to the slot number so that the train delivery in traffic can
                    // delete exactly this box's "SpawnedBox" key when it scores the box.
                    spawned.GetComponent<box>().thisID = i;
                    spawned.transform.position = new Vector3(PlayerPrefs.GetFloat("SpawnedBoxPositionX" + i), PlayerPrefs.GetFloat("SpawnedBoxPositionY" + i), PlayerPrefs.GetFloat("SpawnedBoxPositionZ" + i));
                }
            }
        }

        // Crane slots run from 0 to 2. Only position is saved, and every crane gets the same fixed
        // 90 degree yaw regardless of how it was placed.
        for (int i = 0; i < 3; i++)
        {
            if (PlayerPrefs.HasKey("Crane" + i))
            {
                GameObject spawned = (GameObject)Instantiate(Resources.Load("Buildings/crane"), transform.position, Quaternion.identity);
                spawned.transform.position = new Vector3(PlayerPrefs.GetFloat("CranePositionX" + i), PlayerPrefs.GetFloat("CranePositionY" + i), PlayerPrefs.GetFloat("CranePositionZ" + i));
                spawned.transform.rotation = Quaternion.Euler(0, 90, 0);
            }
        }

        // Worker numbering starts at 1, so with TotalWorkers at 3 the loop visits workers 1, 2 and
        // 3. The prefab is chosen from a gender code (1 or 2) and a type code (1 to 6). Any other
        // value, including a missing key read as 0, restores nothing for that index.
        if (PlayerPrefs.HasKey("TotalWorkers"))
        {
            for (int i = 1; i < PlayerPrefs.GetInt("TotalWorkers") + 1; i++)
            {
                // Gender 1 selects the _male prefabs and gender 2 the _female ones; apart from the
                // prefab path, the two branches are identical.
                if (PlayerPrefs.GetInt("Worker" + i + "Gender") == 1)
                {
                    // Type codes map to prefab names in order: 1 worker, 2 researcher, 3 janitor,
                    // 4 electrician, 5 guard, 6 factoryWorker.
                    if (PlayerPrefs.GetInt("WorkerType" + i) == 1)
                    {
                        // Workers are rotated only about y, using the saved "Worker"+i+"Rotation"
                        // angle. Position comes from the lower-case "x", "y", "z" keys for that
                        // index.
                        GameObject spawnedMaleWorker = (GameObject)Instantiate(Resources.Load("workers/worker_male"), new Vector3(PlayerPrefs.GetFloat("Worker" + i + "x"), PlayerPrefs.GetFloat("Worker" + i + "y"), PlayerPrefs.GetFloat("Worker" + i + "z")), Quaternion.Euler(0, PlayerPrefs.GetFloat("Worker" + i + "Rotation"), 0));
                        // Every branch takes the same three steps. It sets the name, then passes
                        // the stored "HiredNumber"+i to LoadWorker, then registers the spawned
                        // object with resources. The prefab must therefore carry a worker
                        // component.
                        spawnedMaleWorker.GetComponent<worker>().workerName = PlayerPrefs.GetString("Worker" + i + "Name");
                        spawnedMaleWorker.GetComponent<worker>().LoadWorker(PlayerPrefs.GetInt("HiredNumber" + i));
                        gameObject.GetComponent<resources>().LoadWorkers(spawnedMaleWorker);
                    }
                    else if (PlayerPrefs.GetInt("WorkerType" + i) == 2)
                    {
                        GameObject spawnedMaleWorker = (GameObject)Instantiate(Resources.Load("workers/researcher_male"), new Vector3(PlayerPrefs.GetFloat("Worker" + i + "x"), PlayerPrefs.GetFloat("Worker" + i + "y"), PlayerPrefs.GetFloat("Worker" + i + "z")), Quaternion.Euler(0, PlayerPrefs.GetFloat("Worker" + i + "Rotation"), 0));
                        spawnedMaleWorker.GetComponent<worker>().workerName = PlayerPrefs.GetString("Worker" + i + "Name");
                        spawnedMaleWorker.GetComponent<worker>().LoadWorker(PlayerPrefs.GetInt("HiredNumber" + i));
                        gameObject.GetComponent<resources>().LoadWorkers(spawnedMaleWorker);
                    }
                    else if (PlayerPrefs.GetInt("WorkerType" + i) == 3)
                    {
                        GameObject spawnedMaleWorker = (GameObject)Instantiate(Resources.Load("workers/janitor_male"), new Vector3(PlayerPrefs.GetFloat("Worker" + i + "x"), PlayerPrefs.GetFloat("Worker" + i + "y"), PlayerPrefs.GetFloat("Worker" + i + "z")), Quaternion.Euler(0, PlayerPrefs.GetFloat("Worker" + i + "Rotation"), 0));
                        spawnedMaleWorker.GetComponent<worker>().workerName = PlayerPrefs.GetString("Worker" + i + "Name");
                        spawnedMaleWorker.GetComponent<worker>().LoadWorker(PlayerPrefs.GetInt("HiredNumber" + i));
                        gameObject.GetComponent<resources>().LoadWorkers(spawnedMaleWorker);
                    }
                    else if (PlayerPrefs.GetInt("WorkerType" + i) == 4)
                    {
                        GameObject spawnedMaleWorker = (GameObject)Instantiate(Resources.Load("workers/electrician_male"), new Vector3(PlayerPrefs.GetFloat("Worker" + i + "x"), PlayerPrefs.GetFloat("Worker" + i + "y"), PlayerPrefs.GetFloat("Worker" + i + "z")), Quaternion.Euler(0, PlayerPrefs.GetFloat("Worker" + i + "Rotation"), 0));
                        spawnedMaleWorker.GetComponent<worker>().workerName = PlayerPrefs.GetString("Worker" + i + "Name");
                        spawnedMaleWorker.GetComponent<worker>().LoadWorker(PlayerPrefs.GetInt("HiredNumber" + i));
                        gameObject.GetComponent<resources>().LoadWorkers(spawnedMaleWorker);
                    }
                    else if (PlayerPrefs.GetInt("WorkerType" + i) == 5)
                    {
                        GameObject spawnedMaleWorker = (GameObject)Instantiate(Resources.Load("workers/guard_male"), new Vector3(PlayerPrefs.GetFloat("Worker" + i + "x"), PlayerPrefs.GetFloat("Worker" + i + "y"), PlayerPrefs.GetFloat("Worker" + i + "z")), Quaternion.Euler(0, PlayerPrefs.GetFloat("Worker" + i + "Rotation"), 0));
                        spawnedMaleWorker.GetComponent<worker>().workerName = PlayerPrefs.GetString("Worker" + i + "Name");
                        spawnedMaleWorker.GetComponent<worker>().LoadWorker(PlayerPrefs.GetInt("HiredNumber" + i));
                        gameObject.GetComponent<resources>().LoadWorkers(spawnedMaleWorker);
                    }
                    else if (PlayerPrefs.GetInt("WorkerType" + i) == 6)
                    {
                        GameObject spawnedMaleWorker = (GameObject)Instantiate(Resources.Load("workers/factoryWorker_male"), new Vector3(PlayerPrefs.GetFloat("Worker" + i + "x"), PlayerPrefs.GetFloat("Worker" + i + "y"), PlayerPrefs.GetFloat("Worker" + i + "z")), Quaternion.Euler(0, PlayerPrefs.GetFloat("Worker" + i + "Rotation"), 0));
                        spawnedMaleWorker.GetComponent<worker>().workerName = PlayerPrefs.GetString("Worker" + i + "Name");
                        spawnedMaleWorker.GetComponent<worker>().LoadWorker(PlayerPrefs.GetInt("HiredNumber" + i));
                        gameObject.GetComponent<resources>().LoadWorkers(spawnedMaleWorker);
                    }
                }
                else if (PlayerPrefs.GetInt("Worker" + i + "Gender") == 2)
                {
                    // The female branch uses the same type-code mapping as the male branch,
                    // pointing at the _female prefab variants.
                    if (PlayerPrefs.GetInt("WorkerType" + i) == 1)
                    {
                        GameObject spawnedFemaleWorker = (GameObject)Instantiate(Resources.Load("workers/worker_female"), new Vector3(PlayerPrefs.GetFloat("Worker" + i + "x"), PlayerPrefs.GetFloat("Worker" + i + "y"), PlayerPrefs.GetFloat("Worker" + i + "z")), Quaternion.Euler(0, PlayerPrefs.GetFloat("Worker" + i + "Rotation"), 0));
                        spawnedFemaleWorker.GetComponent<worker>().workerName = PlayerPrefs.GetString("Worker" + i + "Name");
                        spawnedFemaleWorker.GetComponent<worker>().LoadWorker(PlayerPrefs.GetInt("HiredNumber" + i));
                        gameObject.GetComponent<resources>().LoadWorkers(spawnedFemaleWorker);
                    }
                    else if (PlayerPrefs.GetInt("WorkerType" + i) == 2)
                    {
                        GameObject spawnedFemaleWorker = (GameObject)Instantiate(Resources.Load("workers/researcher_female"), new Vector3(PlayerPrefs.GetFloat("Worker" + i + "x"), PlayerPrefs.GetFloat("Worker" + i + "y"), PlayerPrefs.GetFloat("Worker" + i + "z")), Quaternion.Euler(0, PlayerPrefs.GetFloat("Worker" + i + "Rotation"), 0));
                        spawnedFemaleWorker.GetComponent<worker>().workerName = PlayerPrefs.GetString("Worker" + i + "Name");
                        spawnedFemaleWorker.GetComponent<worker>().LoadWorker(PlayerPrefs.GetInt("HiredNumber" + i));
                        gameObject.GetComponent<resources>().LoadWorkers(spawnedFemaleWorker);
                    }
                    else if (PlayerPrefs.GetInt("WorkerType" + i) == 3)
                    {
                        GameObject spawnedFemaleWorker = (GameObject)Instantiate(Resources.Load("workers/janitor_female"), new Vector3(PlayerPrefs.GetFloat("Worker" + i + "x"), PlayerPrefs.GetFloat("Worker" + i + "y"), PlayerPrefs.GetFloat("Worker" + i + "z")), Quaternion.Euler(0, PlayerPrefs.GetFloat("Worker" + i + "Rotation"), 0));
                        spawnedFemaleWorker.GetComponent<worker>().workerName = PlayerPrefs.GetString("Worker" + i + "Name");
                        spawnedFemaleWorker.GetComponent<worker>().LoadWorker(PlayerPrefs.GetInt("HiredNumber" + i));
                        gameObject.GetComponent<resources>().LoadWorkers(spawnedFemaleWorker);
                    }
                    else if (PlayerPrefs.GetInt("WorkerType" + i) == 4)
                    {
                        GameObject spawnedFemaleWorker = (GameObject)Instantiate(Resources.Load("workers/electrician_female"), new Vector3(PlayerPrefs.GetFloat("Worker" + i + "x"), PlayerPrefs.GetFloat("Worker" + i + "y"), PlayerPrefs.GetFloat("Worker" + i + "z")), Quaternion.Euler(0, PlayerPrefs.GetFloat("Worker" + i + "Rotation"), 0));
                        spawnedFemaleWorker.GetComponent<worker>().workerName = PlayerPrefs.GetString("Worker" + i + "Name");
                        spawnedFemaleWorker.GetComponent<worker>().LoadWorker(PlayerPrefs.GetInt("HiredNumber" + i));
                        gameObject.GetComponent<resources>().LoadWorkers(spawnedFemaleWorker);
                    }
                    else if (PlayerPrefs.GetInt("WorkerType" + i) == 5)
                    {
                        GameObject spawnedFemaleWorker = (GameObject)Instantiate(Resources.Load("workers/guard_female"), new Vector3(PlayerPrefs.GetFloat("Worker" + i + "x"), PlayerPrefs.GetFloat("Worker" + i + "y"), PlayerPrefs.GetFloat("Worker" + i + "z")), Quaternion.Euler(0, PlayerPrefs.GetFloat("Worker" + i + "Rotation"), 0));
                        spawnedFemaleWorker.GetComponent<worker>().workerName = PlayerPrefs.GetString("Worker" + i + "Name");
                        spawnedFemaleWorker.GetComponent<worker>().LoadWorker(PlayerPrefs.GetInt("HiredNumber" + i));
                        gameObject.GetComponent<resources>().LoadWorkers(spawnedFemaleWorker);
                    }
                    else if (PlayerPrefs.GetInt("WorkerType" + i) == 6)
                    {
                        // Type 6 is the highest code handled. A worker whose type code is above 6
                        // is still counted in TotalWorkers, but nothing is spawned for it.
                        GameObject spawnedFemaleWorker = (GameObject)Instantiate(Resources.Load("workers/factoryWorker_female"), new Vector3(PlayerPrefs.GetFloat("Worker" + i + "x"), PlayerPrefs.GetFloat("Worker" + i + "y"), PlayerPrefs.GetFloat("Worker" + i + "z")), Quaternion.Euler(0, PlayerPrefs.GetFloat("Worker" + i + "Rotation"), 0));
                        spawnedFemaleWorker.GetComponent<worker>().workerName = PlayerPrefs.GetString("Worker" + i + "Name");
                        spawnedFemaleWorker.GetComponent<worker>().LoadWorker(PlayerPrefs.GetInt("HiredNumber" + i));
                        gameObject.GetComponent<resources>().LoadWorkers(spawnedFemaleWorker);
                    }
                }
            }
        }
    }
}
