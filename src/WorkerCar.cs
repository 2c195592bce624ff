/*
 * Drives one worker's car using two RAIN AI rigs, a home rig and a work rig, with at most one of
 * them normally enabled. StartCar must run first: it stores the worker, shift and lunch values,
 * then gives each rig a route under "OneWayRoute". Reaching a road teleporter parks the car and
 * sets goBack, until Update re-enables the work rig in a time window set by the worker's role.
 * Contacts with other cars and trucks pause and resume the active rig. Reaching a spawn point
 * removes the car and sends the worker to work.
 */
using UnityEngine;
using RAIN.Core;

public class WorkerCar : MonoBehaviour
{
    public AIRig AIGoHome;
    public AIRig AIGoToWork;
    public BoxCollider Box1;
    public BoxCollider Box2;
    public BoxCollider Box3;
    private GameObject teleporter;
    private GameObject theWorker;
    private GameObject parkArea;
    private GameObject HomePath;
    private GameObject WorkPath;
    private dayNight time;
    private bool right;
    private bool changedRoute;
    private bool goBack;
    /// <summary>
    /// Update tests only the values 1 and 2; with any other value a teleported car stays parked.
    /// </summary>
    private int carState;
    private int lunchTime;

    /// <summary>
    /// Routes are scene objects tagged GoWork or GoHome with a Left or Right suffix chosen by
    /// right.
    /// </summary>
    private void StartWorkerCar()
    {
        if (!right)
        {
            WorkPath = GameObject.FindGameObjectWithTag("GoWorkLeft");
            HomePath = GameObject.FindGameObjectWithTag("GoHomeLeft");
        }
        else
        {
            WorkPath = GameObject.FindGameObjectWithTag("GoWorkRight");
            HomePath = GameObject.FindGameObjectWithTag("GoHomeRight");
        }
        time = GameObject.FindGameObjectWithTag("Sun").GetComponent<dayNight>();
        AIGoToWork.AI.WorkingMemory.SetItem("OneWayRoute", WorkPath);
        AIGoHome.AI.WorkingMemory.SetItem("OneWayRoute", HomePath);
    }
    /// <summary>
    /// Factory cars use the spawn object's first child as the work route and its second child as
    /// the home route, so that object needs at least two children.
    /// </summary>
    private void StartFactoryCar()
    {
        WorkPath = parkArea.transform.GetChild(0).gameObject;
        HomePath = parkArea.transform.GetChild(1).gameObject;
        time = GameObject.FindGameObjectWithTag("Sun").GetComponent<dayNight>();
        AIGoToWork.AI.WorkingMemory.SetItem("OneWayRoute", WorkPath);
        AIGoHome.AI.WorkingMemory.SetItem("OneWayRoute", HomePath);
    }
    // Update is called once per frame
    void Update ()
    {
        // Regular workers return 100 timer units after lunch with carState 1 (lunch 120 gives
        // timer 220), or within the 200 to 400 window with carState 2. Janitors and guards use 0
        // to 80, and electricians use 0 to 40. Random.Range is rolled again every frame. The
        // disabled-Box1 check means each branch fires once per parking.
        if(theWorker.GetComponent<worker>().isJanitor == false && theWorker.GetComponent<worker>().isElectrician == false && theWorker.GetComponent<worker>().isGuard == false)
        {
            if (time.timer >= lunchTime + 100 && goBack == true && Box1.enabled == false && carState == 1)
            {
                Box1.enabled = true;
                Box3.enabled = true;
                AIGoToWork.enabled = true;
            }
            else if (time.timer >= Random.Range(200,350) && time.timer < 400 && goBack == true && Box1.enabled == false && carState == 2)
            {
                Box1.enabled = true;
                Box3.enabled = true;
                AIGoToWork.enabled = true;
            }
        }
        else if (theWorker.GetComponent<worker>().isJanitor == true)
        {
            if (time.timer >= Random.Range(0, 20) && time.timer < 80 && goBack == true && Box1.enabled == false && carState == 2)
            {
                Box1.enabled = true;
                Box3.enabled = true;
                AIGoToWork.enabled = true;
            }
        }
        else if (theWorker.GetComponent<worker>().isElectrician == true)
        {
            if (time.timer >= Random.Range(0, 10) && time.timer < 40 && goBack == true && Box1.enabled == false && carState == 2)
            {
                Box1.enabled = true;
                Box3.enabled = true;
                AIGoToWork.enabled = true;
            }
        }
        else if (theWorker.GetComponent<worker>().isGuard == true)
        {
            if (time.timer >= Random.Range(0, 20) && time.timer < 80 && goBack == true && Box1.enabled == false && carState == 2)
            {
                Box1.enabled = true;
                Box3.enabled = true;
                AIGoToWork.enabled = true;
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // The Box1 check stops a parked car from teleporting again. The root is moved so the whole
        // car hierarchy jumps, and it is given a fixed 90 degree yaw.
        if(other.gameObject.tag == "roadTeleporter" && goBack == false && Box1.enabled == true)
        {
            teleporter = other.gameObject;
            transform.root.position = teleporter.transform.position;
            transform.root.localRotation = Quaternion.Euler(0,90,0);
            AIGoHome.enabled = false;
            Box1.enabled = false;
            Box3.enabled = false;
            goBack = true;

        }
        else if(other.gameObject.tag == "CarSpawn" && goBack == true)
        {
            // Both spawn tags schedule DestroyCar half a second later.
            Invoke("DestroyCar", 0.5f);
        }
        else if(other.gameObject.tag == "FactoryCarSpawn" && goBack == true)
        {
            Invoke("DestroyCar", 0.5f);
        }

        // Touching a car or truck pauses the active rig, and OnTriggerExit resumes it. On the
        // return leg this pause happens only while Box2 is enabled.
        if (other.gameObject.tag == "Car" && goBack == false)
            AIGoHome.enabled = false;
        else if (other.gameObject.tag == "Truck" && goBack == false)
            AIGoHome.enabled = false;

        if (other.gameObject.tag == "Car" && goBack == true && Box2.enabled == true)
            AIGoToWork.enabled = false;
        else if (other.gameObject.tag == "Truck" && goBack == true && Box2.enabled == true)
            AIGoToWork.enabled = false;
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Car" && goBack == false)
            AIGoHome.enabled = true;
        else if (other.gameObject.tag == "Truck" && goBack == false)
            AIGoHome.enabled = true;

        if (other.gameObject.tag == "Car" && goBack == true)
            AIGoToWork.enabled = true;
        else if (other.gameObject.tag == "Truck" && goBack == true)
            AIGoToWork.enabled = true;

        // Leaving the parking entrance re-enables the current leg's rig and disables Box2. After
        // that, contacts no longer pause the return leg.
        if (other.gameObject.tag == "EnterExitParking")
        {
            if (goBack == true)
                AIGoToWork.enabled = true;
            else
                AIGoHome.enabled = true;
            Box2.enabled = false;
        }
    }

    /// <summary>
    /// Tints the first material and stores what Update and route setup read, then branches on
    /// isFactoryWorker. Update dereferences theWorker and time, so this must run before the first
    /// frame.
    /// </summary>
    public void StartCar(GameObject Worker, Color color, int state, bool rightSide, int lunch, GameObject carSpawn)
    {
        GetComponent<MeshRenderer>().materials[0].color = color;
        parkArea = carSpawn;
        right = rightSide;
        carState = state;
        lunchTime = lunch;
        theWorker = Worker;
        if (Worker.GetComponent<worker>().isFactoryWorker == false)
            StartWorkerCar();
        else
            StartFactoryCar();
    }

    /// <summary>
    /// Reactivates the worker as kinematic with gravity off before calling goToWork, then destroys
    /// the car's parent object.
    /// </summary>
    void DestroyCar()
    {
        changedRoute = false;
        theWorker.SetActive(true);
        theWorker.GetComponent<Rigidbody>().useGravity = false;
        theWorker.GetComponent<Rigidbody>().isKinematic = true;
        theWorker.GetComponent<worker>().goToWork();
        Destroy(transform.parent.gameObject);
    }
    public void DestroyWorkerAndCar()
    {
        theWorker.GetComponent<worker>().removeWorker();
    }
}
