/*
 * Runs one hired employee as a Unity component. On hire it names and saves the worker to
 * PlayerPrefs under its hired number, and LoadWorker rebuilds one from the same keys. Each frame
 * it compares the shared day-night timer with per-worker hunger and tiredness thresholds. A
 * thought cloud shows for about five seconds, then the worker leaves through the RAIN AI rig,
 * whose "moveTarget" memory item is kept equal to the path field. Trigger callbacks detect arrival
 * at desks, plants, entrances and car spawns, desk clicks roll for income, and shift ends,
 * promotions, firing and resignation update the player's resources object.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Role is chosen by the five role flags; a worker with none set is the regular office worker.
/// Start and LoadWorker test the flags in the same order, so if more than one were set the earliest
/// listed (researcher, janitor, electrician, guard, factory) would win in Start.
/// </summary>
public class worker : MonoBehaviour {
    /// <summary>
    /// Pay uses index 1 for office staff and 2 for factory workers, clickButton picks from 0 to 2,
    /// ClickFactoryButton from 0 to 1 and clickResearch uses 0, so this array needs at least three
    /// clips.
    /// </summary>
    public AudioClip[] moneySound;
    /// <summary>
    /// Only index 0 is played, as the player's purchase sound on promotion and firing.
    /// </summary>
    public AudioClip[] buySound;
    public AudioClip[] buttonSound;
    /// <summary>
    /// Index 0 plays on every successful promotion.
    /// </summary>
    public AudioClip[] promoted;
    public AudioClip[] picked;
    public AudioClip[] dropped;
    /// <summary>
    /// Index 0 is shared by firing, resigning, and the unhappy roll at an office entrance.
    /// </summary>
    public AudioClip[] fired;
    /// <summary>
    /// Each icon is shown together with thoughtCloud, and the code that shows an icon also hides
    /// both of them again. The lunch and sleep icons share cloudTimer, so only one of those two
    /// should be up at a time.
    /// </summary>
    public GameObject thoughtCloud, happyIcon, sadIcon, lunchIcon, surprisedIcon, office, elevatorIcon, sleepIcon;
    /// <summary>
    /// The default of 10 is replaced in Start by a roll of 0 to 3, or by the saved value in
    /// LoadWorker. Most gains are clamped at 10, but losses are only guarded by a "greater than -2"
    /// test, so happiness can go below zero. tier runs from 0 to 5, and promoteWorker stops at 5.
    /// </summary>
    public int happiness = 10, totalIncome, totalPayment, tier;
    /// <summary>
    /// tired and hungry are thresholds on the day-night timer, re-rolled after each payday.
    /// pickedUpCount climbs each time the player lifts the worker, and reaching pickedUpTotal makes
    /// the worker resign. trashAmount counts productive clicks and fills the recycle bin in Pay.
    /// tierPrice is the price of the next promotion. floor 0 is ground level; higher floors need an
    /// elevator.
    /// </summary>
    private int income = 7, payment = 85, tired, hungry, driveState, floor, hiredNumber, workerType, pickedUpTotal, pickedUpCount, trashAmount, tierPrice;
    /// <summary>
    /// The rig is turned off while the worker sits at a desk and on whenever the worker has to
    /// walk. Its working memory item "moveTarget" is what the AI walks toward.
    /// </summary>
    public RAIN.Core.AIRig AIsystem;
    /// <summary>
    /// Each timer grows by twice the frame time while its cloud is shown, so a cloud closes once
    /// the timer passes 10, about five seconds later.
    /// </summary>
    private float cloudTimer, sadCloudTimer, happyCloudTimer;
    [HideInInspector]
    public bool hasTeleported;
    /// <summary>
    /// lost makes the worker stop working and show the surprised icon. Update sets it when the desk
    /// is broken, and PickUpWorker and PutDownWorker set it as well.
    /// </summary>
    public bool isResearcher, isJanitor, isElectrician, isGuard, isFactoryWorker, lost;
    /// <summary>
    /// payed stops Pay from being scheduled twice in one shift, and is re-armed when the work
    /// animation starts again. driveCar lets car-spawn triggers take the worker. nearPlant is true
    /// while inside a plant or soda trigger. detectedSide locks rightSide after the first Left or
    /// Right trigger. destroyMode and breakDesk steer the unhappy worker toward a target instead of
    /// the car.
    /// </summary>
    private bool payed, work, isTired, isHappy, isSad, isHungry, canNotBeHungry, nearPlant, driveCar, atOffice, rightSide, detectedSide,
                 hasSpawned, LoadedSavedWorker, pickedUp, destroyMode, breakDesk, selected, goUp;
    private Animator workerAnimator;
    private dayNight workTime;
    private resources player;
    /// <summary>
    /// Some names appear twice in these lists, which doubles their chance. For example, "Fiona" is
    /// drawn with probability 2 in 20, which is 1 in 10.
    /// </summary>
    private string[] femaleNames = new string[] { "Hannah", "Jana", "Julia", "Sandra", "Sanna", "Martha", "Chloe", "Mia", "Fiona", "Elsa", "Diana", "Johanna", "Maria", "Fiona", "Mary", "Amanda", "Emma", "Petra", "Teresia", "Maria" };
    private string[] maleNames = new string[] { "Ben", "Chris", "James", "Tom", "Peter", "Johan", "Tommy", "Brandon", "Steven", "Alex", "Gordon", "John", "Johnny", "Oscar", "Eric", "Martin", "Victor", "Morgan", "Daniel", "Tim", "Tony" };
    private string[] lastName = new string[] { "Johansen", "Boroa", "Andersen", "Jacobson", "Carlsson", "Manea", "Awe", "Mcali", "Gray", "Pedersen", "Starch", "Clinth", "Rogerson", "Tram", "Stone", "Lawrens", "Rowlan", "Shutt", "Bondh", "Bluffer" };
    public string workerName;
    /// <summary>
    /// Captured from the transform when the worker is first set up, and restored every time the
    /// worker sits back down. The spawn pose therefore has to be the desk pose.
    /// </summary>
    private Vector3 workPosition;
    private Vector3 workRotation;
    /// <summary>
    /// path is the current walking target, and it is always copied into the AI's moveTarget
    /// whenever that target changes. Trigger code compares other objects with path to tell whether
    /// the worker is heading for its desk, its office or a plant it means to burn. WorkersCar is
    /// kept so DeleteWorker can destroy it.
    /// </summary>
    private GameObject window, WorkersCar, RecycleBin, path;
    /// <summary>
    /// Refilled with every object in the scene tagged "Plant", not only the plants in this worker's
    /// building.
    /// </summary>
    public GameObject[] destroyTargets;

    // Use this for initialization
    void Start() {
        // LoadWorker sets hasSpawned before Start runs for a restored worker, so this whole block,
        // including the fresh random name and new save keys, only runs for a newly hired worker.
        if (!hasSpawned) {
            //Kollar om workern inte är spawnad eller laddad
            if (!LoadedSavedWorker) {
                if (GetComponent<gender>().female) {
                    workerName = femaleNames[Random.Range(0, femaleNames.Length)] + " " + lastName[Random.Range(0, lastName.Length)];
                }
                else {
                    workerName = maleNames[Random.Range(0, maleNames.Length)] + " " + lastName[Random.Range(0, lastName.Length)];
                }

                // The hired number equals the current "TotalWorkers" value, which is written and
                // then read straight back. For example, with TotalWorkers at 5, key "HiredNumber5"
                // stores 5 and hiredNumber becomes 5. Every per-worker save key below is suffixed
                // with this number, and nothing here increases TotalWorkers.
                PlayerPrefs.SetInt("HiredNumber" + PlayerPrefs.GetInt("TotalWorkers"), PlayerPrefs.GetInt("TotalWorkers"));
                hiredNumber = PlayerPrefs.GetInt("HiredNumber" + PlayerPrefs.GetInt("TotalWorkers"));

                GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
                // The spawn pose is saved as the desk pose that arrival at the office snaps back
                // to.
                workRotation = transform.eulerAngles;
                workPosition = transform.position;
                workerAnimator = GetComponent<Animator>();
                workTime = GameObject.FindGameObjectWithTag("Sun").GetComponent<dayNight>();
                player = GameObject.FindGameObjectWithTag("Player").GetComponent<resources>();
                // Guards and factory workers have no recycle bin. For other roles, child 1 of the
                // office must be the bin that Pay fills.
                if (isGuard == false && isFactoryWorker == false) {
                    RecycleBin = office.transform.GetChild(1).gameObject;
                }

                happiness = Random.Range(0, 4);
                // This is the default for any type that no branch below overrides. Janitors,
                // electricians and guards keep 360 here, as LoadWorker gives them after a reload.
                tierPrice = 360;
                // Type codes saved here are 1 regular, 2 researcher, 3 janitor, 4 electrician, 5
                // guard and 6 factory worker. LoadWorker reads them back to restore the role
                // flags, so the codes must stay in step with it.
                if(isResearcher == false && isJanitor == false && isElectrician == false && isGuard == false && isFactoryWorker == false) {
                    PlayerPrefs.SetInt("WorkerType" + PlayerPrefs.GetInt("TotalWorkers"), 1);
                    workerType = 1;
                    tierPrice = 360;
                    income = 7;
                }else if (isResearcher == true) {
                    PlayerPrefs.SetInt("WorkerType" + PlayerPrefs.GetInt("TotalWorkers"), 2);
                    workerType = 2;
                    tierPrice = 560;
                    income = 2;
                }
                else if (isJanitor == true) {
                    PlayerPrefs.SetInt("WorkerType" + PlayerPrefs.GetInt("TotalWorkers"), 3);
                    workerType = 3;
                    income = 1;
                }
                else if(isElectrician == true) {
                    PlayerPrefs.SetInt("WorkerType" + PlayerPrefs.GetInt("TotalWorkers"), 4);
                    workerType = 4;
                    income = 1;
                }
                else if (isGuard == true) {
                    PlayerPrefs.SetInt("WorkerType" + PlayerPrefs.GetInt("TotalWorkers"), 5);
                    workerType = 5;
                    income = 1;
                }
                else if (isFactoryWorker == true) {
                    PlayerPrefs.SetInt("WorkerType" + PlayerPrefs.GetInt("TotalWorkers"), 6);
                    workerType = 6;
                    tierPrice = 450;
                    income = 1;
                }


                //Save worker
                PlayerPrefs.SetString("Worker" + hiredNumber + "Name", workerName);
                PlayerPrefs.SetFloat("Worker" + hiredNumber + "x", transform.position.x);
                PlayerPrefs.SetFloat("Worker" + hiredNumber + "y", transform.position.y);
                PlayerPrefs.SetFloat("Worker" + hiredNumber + "z", transform.position.z);
                PlayerPrefs.SetFloat("Worker" + hiredNumber + "Rotation", transform.eulerAngles.y);
                // Gender is stored as 1 for male and 2 for female.
                if (GetComponent<gender>().female == false) {
                    PlayerPrefs.SetInt("Worker" + hiredNumber + "Gender", 1);
                }else {
                    PlayerPrefs.SetInt("Worker" + hiredNumber + "Gender", 2);
                }
                //End of save worker

                name = workerName;
                player.UpdateHappiness();
                hasSpawned = true;
                // Setting work here lets the first Update start the work animation at the spawn
                // desk without a walk.
                work = true;

                PlayerPrefs.SetInt("WorkerIncome" + hiredNumber, income);
                PlayerPrefs.SetInt("WorkerPayment" + hiredNumber, payment);
            }
        }
        // These lines run for hired and loaded workers alike. The resignation limit is 4 to 7
        // pickups. Tiredness falls at a timer value of 1000 to 1199 and hunger at 600 to 699,
        // since Unity's integer Random.Range leaves out its upper bound.
        payed = false;
        pickedUpTotal = Random.Range(4, 8);
        tired = Random.Range(1000, 1200);
        hungry = Random.Range(600, 700);
        // The AI starts off so the worker stays put at its desk until a break or the end of a
        // shift enables it.
        AIsystem.enabled = false;
    }
	
	// Update is called once per frame
	void Update () {
        // Regular workers, researchers and factory workers take this branch. Janitors,
        // electricians and guards each have their own simpler end-of-shift logic below.
        if (isJanitor == false && isElectrician == false && isGuard == false) {
            if(office != null) {
                // A broken desk makes a worker who is sitting at it, and is neither hungry nor
                // tired, become lost. Any other case clears lost on every frame, so on an intact
                // desk lost does not last beyond the next frame.
                if(office.transform.GetChild(0).GetComponent<officeDesk>().broken == true) {
                    if(lost == false && isHungry == false) {
                        if (isTired == false) {
                            if (atOffice) {
                                workerAnimator.SetBool("work", false);
                                workerAnimator.SetBool("walk", false);
                                lost = true;
                            }
                            else {
                                lost = false;
                            }
                        }
                        else {
                            lost = false;
                        }
                    }
                    else {
                        lost = false;
                    }
                }
                else {
                    lost = false;
                }
            }

            // While work is set and the worker is neither tired nor lost, the work animation is
            // switched on once. Switching it on clears payed, which arms the next payday check. A
            // broken desk only stops the animations if the worker is already at it.
            if (work) {
                if (!isTired && !lost) {
                    if (floor == 0) {
                        if (office.transform.GetChild(0).GetComponent<officeDesk>().broken == false) {
                            if (workerAnimator.GetBool("work") == false) {
                                workerAnimator.SetBool("walk", false);
                                workerAnimator.SetBool("work", true);
                                payed = false;
                            }
                        }
                        else {
                            if (atOffice) {
                                workerAnimator.SetBool("walk", false);
                                workerAnimator.SetBool("work", false);
                            }
                        }
                    }
                    else if (floor > 0 && office.transform.root.GetComponent<building>().hasElevator == true) {
                        if (workerAnimator.GetBool("work") == false) {
                            if (office.transform.GetChild(0).GetComponent<officeDesk>().broken == false) {
                                workerAnimator.SetBool("walk", false);
                                workerAnimator.SetBool("work", true);
                                payed = false;
                            }
                            else {
                                if (atOffice) {
                                    workerAnimator.SetBool("walk", false);
                                    workerAnimator.SetBool("work", false);
                                }
                            }
                        }
                    }
                }
            }
            else if (work == false) {
                // While the worker is away from the desk, the walk animation turns on only when
                // the AI is running. On an upper floor of a building without an elevator the
                // worker stands idle instead.
                if (!lost) {
                    if (floor == 0 && AIsystem.enabled && workerAnimator.GetBool("walk") == false) {
                        workerAnimator.SetBool("work", false);
                        workerAnimator.SetBool("walk", true);
                    }
                    if (floor > 0 && office.transform.root.GetComponent<building>().hasElevator == true && AIsystem.enabled && workerAnimator.GetBool("walk") == false) {
                        workerAnimator.SetBool("work", false);
                        workerAnimator.SetBool("walk", true);
                    }

                    if (floor > 0 && office.transform.root.GetComponent<building>().hasElevator == false) {
                        workerAnimator.SetBool("work", false);
                        workerAnimator.SetBool("walk", false);
                    }
                }
            }

            // cloudTimer only grows while the lunch or sleep cloud is shown, so lost clears here
            // once one of those clouds has been up for about five seconds.
            if (cloudTimer >= 10 && lost) {
                lost = false;
                if (surprisedIcon.activeSelf) {
                    surprisedIcon.SetActive(false);
                }
            }
            if (lost) {
                work = false;
                thoughtCloud.SetActive(true);
                surprisedIcon.SetActive(true);
            }

            // The hunger break happens at most once per shift because isHungry stays set until
            // payday. Hunger is skipped once the timer reaches 850, and also while a soda trigger
            // has set canNotBeHungry. For example, with hungry at 650 the lunch cloud appears when
            // the timer reaches 650.
            if (workTime.timer >= hungry && workTime.timer < 850 && isHungry == false && canNotBeHungry == false && office != null) {
                thoughtCloud.SetActive(true);
                lunchIcon.SetActive(true);
                cloudTimer += 2 * Time.deltaTime;
                // After about five seconds of cloud the worker leaves. Turning the office's box
                // collider back on and tagging it "OutOfOffice" is what lets the arrival trigger
                // in OnTriggerEnter seat the worker again when they come back.
                if (thoughtCloud.activeSelf && cloudTimer > 10) {
                    thoughtCloud.SetActive(false);
                    lunchIcon.SetActive(false);
                    cloudTimer = 0;
                    work = false;
                    if (lost) {
                        lost = false;
                    }

                    if (floor == 0) {
                        driveCar = true;
                        AIsystem.enabled = true;
                        isHungry = true;
                        office.GetComponent<BoxCollider>().enabled = true;
                        // driveState 1 is set only on this hunger path and 2 on every end-of-shift
                        // path. It is handed to the car in StartCar.
                        driveState = 1;
                        office.tag = "OutOfOffice";
                    }
                    if (floor > 0 && office.transform.root.GetComponent<building>().hasElevator == true) {
                        driveCar = true;
                        AIsystem.enabled = true;
                        isHungry = true;
                        office.GetComponent<BoxCollider>().enabled = true;
                        office.tag = "OutOfOffice";
                        driveState = 1;
                        // An upper-floor worker is moved straight to the building entrance instead
                        // of walking down.
                        transform.position = office.transform.root.GetComponent<building>().entrence.transform.position;
                    }
                    // Factory workers walk to the first child of their building's root instead of
                    // a car-side path.
                    if (isFactoryWorker && path != office.transform.root.GetChild(0).gameObject) {
                        SetFactoryPath();
                    }
                }
            }

            // The end of the shift runs once per day because isTired stays set until the worker
            // enters a car. The sleep cloud uses the same five-second timing as the lunch cloud.
            if (workTime.timer >= tired && isTired == false && office != null) {
                thoughtCloud.SetActive(true);
                sleepIcon.SetActive(true);
                cloudTimer += 2 * Time.deltaTime;
                if (thoughtCloud.activeSelf && cloudTimer > 10) {
                    thoughtCloud.SetActive(false);
                    sleepIcon.SetActive(false);
                    cloudTimer = 0;
                    work = false;                    
                    if (lost) {
                        lost = false;
                    }
                    if(isFactoryWorker && path != office.transform.root.GetChild(0).gameObject) {
                        SetFactoryPath();
                    }

                    // Only an unhappy office worker in company mode 2 may turn destructive.
                    // Random.Range(0, 4) returns 0 to 3 and only 2 triggers it, so the chance is 1
                    // in 4.
                    if(happiness <= 0) {
                        happiness = 0;
                        if (isFactoryWorker == false) {
                            if (PlayerPrefs.GetInt("CompanyMode") == 2) {
                                int willDestroy = Random.Range(0, 4);
                                if (willDestroy == 2) {
                                    isSad = true;
                                    destroyMode = true;
                                }
                            }
                        }
                    }

                    if (floor == 0) {
                        driveCar = true;
                        AIsystem.enabled = true;
                        isTired = true;
                        // Clearing workerAtOffice tells the desk that nobody is sitting at it
                        // while the worker is away.
                        office.transform.GetChild(0).GetComponent<officeDesk>().workerAtOffice = false;
                        office.GetComponent<BoxCollider>().enabled = true;
                        driveState = 2;
                        office.tag = "OutOfOffice";
                        if (destroyMode) {
                            // A single index is drawn across every plant in the scene, and only
                            // plants whose grandparent is this building's root are looked at. A
                            // target is chosen only when the drawn index lands on one of those
                            // plants and it is not already burning; any other plant of the
                            // building cancels destroyMode and sends the worker toward the car.
                            // For example, with 6 plants in the scene and index 4 falling in
                            // another building, no target is set.
                            GameObject fireTarget = null;
                            destroyTargets = GameObject.FindGameObjectsWithTag("Plant");
                            int targetNumber = Random.Range(0, destroyTargets.Length);
                            for (int i = 0; i < destroyTargets.Length; i++) {
                                if (destroyTargets[i].transform.parent.parent.gameObject == office.transform.root.gameObject) {
                                    if (i == targetNumber) {
                                        if (destroyTargets[i].GetComponent<fireObject>().OnFire == false) {
                                            fireTarget = destroyTargets[i];
                                        }
                                        else {
                                            destroyMode = false;
                                            if (rightSide) {
                                                path = GameObject.FindGameObjectWithTag("GoToCarRight");
                                            }
                                            else if (!rightSide) {
                                                path = GameObject.FindGameObjectWithTag("GoToCarLeft");
                                            }
                                        }
                                    }
                                    else {
                                        destroyMode = false;
                                        if (rightSide) {
                                            path = GameObject.FindGameObjectWithTag("GoToCarRight");
                                        }
                                        else if (!rightSide) {
                                            path = GameObject.FindGameObjectWithTag("GoToCarLeft");
                                        }
                                    }
                                    
                                }
                            }
                            if(fireTarget != null) {
                                // The other plants of the building cleared it in the loop.
                                destroyMode = true;
                                path = fireTarget;
                                AIsystem.AI.WorkingMemory.SetItem<GameObject>("moveTarget", path);
                                // If the worker is already standing in a plant trigger, the fire
                                // is lit at once. Otherwise OnTriggerEnter lights it when the
                                // worker reaches the chosen plant. Either way GoToCar follows one
                                // second later.
                                if (nearPlant && breakDesk == false) {
                                    AIsystem.enabled = false;
                                    workerAnimator.SetBool("work", false);
                                    workerAnimator.SetBool("walk", false);
                                    path.GetComponent<fireObject>().SetOnFire();
                                    Invoke("GoToCar", 1);
                                }
                            }else if(isFactoryWorker == false) {
                                destroyMode = false;
                                if (rightSide) {
                                    path = GameObject.FindGameObjectWithTag("GoToCarRight");
                                }
                                else if (!rightSide) {
                                    path = GameObject.FindGameObjectWithTag("GoToCarLeft");
                                }
                            }else if(path != office.transform.root.GetChild(0).gameObject) {
                                SetFactoryPath();
                            }
                        }
                    }
                    if (floor > 0 && office.transform.root.GetComponent<building>().hasElevator == true) {
                        // Upper-floor workers schedule their own pay one second after leaving.
                        // Setting payed stops the payday check further down from paying the same
                        // shift a second time.
                        if (payed == false) {
                            Invoke("Pay", 1);
                            payed = true;
                        }
                        driveCar = true;
                        AIsystem.enabled = true;
                        isTired = true;
                        office.transform.GetChild(0).GetComponent<officeDesk>().workerAtOffice = false;
                        office.GetComponent<BoxCollider>().enabled = true;
                        office.tag = "OutOfOffice";
                        driveState = 2;
                        // This repeats the ground-floor plant selection, except that every branch
                        // that cancels destroyMode also moves the worker to the building entrance.
                        if (destroyMode) {
                            GameObject fireTarget = null;
                            destroyTargets = GameObject.FindGameObjectsWithTag("Plant");
                            int targetNumber = Random.Range(0, destroyTargets.Length);
                            for (int i = 0; i < destroyTargets.Length; i++) {
                                if (destroyTargets[i].transform.parent.parent.gameObject == office.transform.root.gameObject) {
                                    if (i == targetNumber) {
                                        if (destroyTargets[i].GetComponent<fireObject>().OnFire == false) {
                                            fireTarget = destroyTargets[i];
                                        }
                                        else {
                                            transform.position = office.transform.root.GetComponent<building>().entrence.transform.position;
                                            destroyMode = false;
                                            if (rightSide) {
                                                path = GameObject.FindGameObjectWithTag("GoToCarRight");
                                            }
                                            else if (!rightSide) {
                                                path = GameObject.FindGameObjectWithTag("GoToCarLeft");
                                            }
                                        }
                                    }
                                    else {
                                        transform.position = office.transform.root.GetComponent<building>().entrence.transform.position;
                                        destroyMode = false;
                                        if (rightSide) {
                                            path = GameObject.FindGameObjectWithTag("GoToCarRight");
                                        }
                                        else if (!rightSide) {
                                            path = GameObject.FindGameObjectWithTag("GoToCarLeft");
                                        }
                                    }
                                }
                            }
                            if(fireTarget != null) {
                                destroyMode = true;
                                path = fireTarget;
                                AIsystem.AI.WorkingMemory.SetItem<GameObject>("moveTarget", path);
                                // Unlike the ground-floor case, breakDesk is not tested here.
                                if (nearPlant) {
                                    AIsystem.enabled = false;
                                    workerAnimator.SetBool("work", false);
                                    workerAnimator.SetBool("walk", false);
                                    path.GetComponent<fireObject>().SetOnFire();
                                    Invoke("GoToCar", 1);
                                }
                            }
                            else {
                                transform.position = office.transform.root.GetComponent<building>().entrence.transform.position;
                                destroyMode = false;
                                if (rightSide) {
                                    path = GameObject.FindGameObjectWithTag("GoToCarRight");
                                }
                                else if (!rightSide) {
                                    path = GameObject.FindGameObjectWithTag("GoToCarLeft");
                                }
                            }
                        }
                        else {
                            transform.position = office.transform.root.GetComponent<building>().entrence.transform.position;
                        }
                    }
                }
            }
            else if (workTime.timer > 0 && workTime.timer < 250 && isTired == false && office != null) {
                if (floor == 0) {
                    work = false;
                    driveCar = true;
                    AIsystem.enabled = true;
                    isTired = true;
                    office.transform.GetChild(0).GetComponent<officeDesk>().workerAtOffice = false;
                    office.GetComponent<BoxCollider>().enabled = true;
                    driveState = 2;
                    office.tag = "OutOfOffice";
                    if (lost) {
                        lost = false;
                    }
                }
                else if (floor > 0) {
                    if (office.transform.root.GetComponent<building>().hasElevator == true) {
                        transform.position = office.transform.root.GetComponent<building>().entrence.transform.position;
                        work = false;
                        driveCar = true;
                        AIsystem.enabled = true;
                        isTired = true;
                        office.transform.GetChild(0).GetComponent<officeDesk>().workerAtOffice = false;
                        office.GetComponent<BoxCollider>().enabled = true;
                        driveState = 2;
                        office.tag = "OutOfOffice";
                    }
                    if (lost) {
                        lost = false;
                    }
                }
            }
            // Payday comes 40 timer units after tiredness. For example, with tired at 1100, pay is
            // scheduled at 1140 and arrives 0.4 seconds later. New thresholds are rolled for the
            // next shift, and later hunger rolls use 700 to 799 instead of the first shift's 600
            // to 699. Clearing isHungry allows the next lunch break.
            if (workTime.timer >= tired + 40 && payed == false) {
                tired = Random.Range(1000, 1200);
                hungry = Random.Range(700, 800);
                Invoke("Pay", 0.4f);
                payed = true;
                isHungry = false;
            }

        }
        else if (isJanitor) {
            // A janitor stuck on an upper floor without an elevator has no end-of-shift handling
            // while the elevator icon is shown. Otherwise the janitor gets tired once the timer
            // reaches 150, earlier than any other role.
            if (elevatorIcon.activeSelf == false) {
                if (workTime.timer >= 150 && isTired == false && office != null) {
                    thoughtCloud.SetActive(true);
                    sleepIcon.SetActive(true);
                    cloudTimer += 2 * Time.deltaTime;
                    if (thoughtCloud.activeSelf && cloudTimer > 10) {
                        workerAnimator.SetBool("walk", true);
                        // The janitor component is reset before the worker heads off. GoToCar then
                        // picks the car-side path and sets the AI target.
                        GetComponent<janitor>().Reset();
                        thoughtCloud.SetActive(false);
                        sleepIcon.SetActive(false);
                        cloudTimer = 0;
                        work = false;                        
                        if (lost) {
                            lost = false;
                        }
                        if (floor == 0) {
                            driveCar = true;
                            GoToCar();
                            AIsystem.enabled = true;
                            isTired = true;
                            office.transform.GetChild(0).GetComponent<officeDesk>().workerAtOffice = false;
                            office.GetComponent<BoxCollider>().enabled = true;
                            driveState = 2;
                            office.tag = "OutOfOffice";
                        }
                        else if (office.transform.root.GetComponent<building>().hasElevator == true) {
                            driveCar = true;
                            AIsystem.enabled = true;
                            isTired = true;
                            transform.position = office.transform.root.GetComponent<building>().entrence.transform.position;
                            office.transform.GetChild(0).GetComponent<officeDesk>().workerAtOffice = false;
                            office.GetComponent<BoxCollider>().enabled = true;
                            office.tag = "OutOfOffice";
                            driveState = 2;
                            GoToCar();
                        }
                    }
                }
            }
        }
        else if(isElectrician) {
            if (elevatorIcon.activeSelf == false) {
                // Electricians tire at a timer of 200. After resetting, the electrician component
                // is left to move the worker, and GoBack sends them home later.
                if (workTime.timer >= 200 && isTired == false && office != null) {
                    thoughtCloud.SetActive(true);
                    sleepIcon.SetActive(true);
                    cloudTimer += 2 * Time.deltaTime;
                    if (thoughtCloud.activeSelf && cloudTimer > 10) {
                        workerAnimator.SetBool("walk", true);
                        thoughtCloud.SetActive(false);
                        sleepIcon.SetActive(false);
                        cloudTimer = 0;
                        work = false;                        
                        if (lost) {
                            lost = false;
                        }
                        // Marked tired as the janitor and guard are, so this shift is paid once.
                        isTired = true;
                        GetComponent<electrician>().Reset();
                    }
                }
            }
        }
        else if (isGuard) {
            // The guard check does not look at the elevator icon or test office for null. The
            // guard is paid directly when leaving rather than through the payday check, and
            // payment is fixed in Pay.
            if (workTime.timer >= 200 && isTired == false) {
                thoughtCloud.SetActive(true);
                sleepIcon.SetActive(true);
                cloudTimer += 2 * Time.deltaTime;
                if (thoughtCloud.activeSelf && cloudTimer > 10) {
                    workerAnimator.SetBool("walk", true);
                    thoughtCloud.SetActive(false);
                    sleepIcon.SetActive(false);
                    cloudTimer = 0;
                    work = false;
                    Pay();
                    driveCar = true;
                    AIsystem.enabled = true;
                    isTired = true;
                    office.GetComponent<BoxCollider>().enabled = true;
                    driveState = 2;
                    office.tag = "OutOfOffice";
                    atOffice = false;
                }
            }
        }

        // The sad and happy clouds each have their own timer, so they can run alongside the shared
        // lunch and sleep timer and close about five seconds after they appear.
        if (isSad) {
            thoughtCloud.SetActive(true);
            sadIcon.SetActive(true);
            sadCloudTimer += 2 * Time.deltaTime;
            if (thoughtCloud.activeSelf && sadCloudTimer > 10) {
                thoughtCloud.SetActive(false);
                sadIcon.SetActive(false);
                sadCloudTimer = 0;
                isSad = false;
            }
        }
        if (isHappy) {
            thoughtCloud.SetActive(true);
            happyIcon.SetActive(true);
            happyCloudTimer += 2 * Time.deltaTime;
            if (thoughtCloud.activeSelf && happyCloudTimer > 10) {
                thoughtCloud.SetActive(false);
                happyIcon.SetActive(false);
                happyCloudTimer = 0;
                isHappy = false;
            }
        }

        // Every non-guard on an upper floor is held here: with no elevator the icon appears and
        // work stops, and when an elevator is added the icon is hidden and work starts again. The
        // icon is only switched when its state changes, so work is not forced on every frame.
        if(isGuard == false) {
            if (floor > 0) {
                if (office.transform.root.GetComponent<building>().hasElevator == false) {
                    if (elevatorIcon.activeSelf == false) {
                        thoughtCloud.SetActive(true);
                        elevatorIcon.SetActive(true);
                        work = false;
                    }
                }
                else {
                    if (elevatorIcon.activeSelf) {
                        thoughtCloud.SetActive(false);
                        elevatorIcon.SetActive(false);
                        work = true;
                    }
                }
            }
        }

        // While this worker is selected and the worker window stays open, the window is refilled
        // every frame so the stats stay live. Closing the window deselects the worker.
        if (player.workerWindow.activeSelf && selected) {
            player.workerWindow.GetComponent<workerWindow>().info(this, totalIncome, totalPayment, tier, workerName, happiness, tierPrice, workerType);
        }else if(player.workerWindow.activeSelf == false && selected) {
            selected = false;
        }
    }

    /// <summary>
    /// Used to end a visit, and also called through Invoke one second after a plant fire or broken
    /// desk. It turns the AI and walk animation on, moves upper-floor workers to the building
    /// entrance, and points the AI at the side-specific car path or the factory path. It also
    /// clears both destructive flags.
    /// </summary>
    public void GoToCar() {
        AIsystem.enabled = true;
        workerAnimator.SetBool("walk", true);
        if (floor > 0) {
            transform.position = office.transform.root.GetComponent<building>().entrence.transform.position;
        }
        // An electrician has no desk routine in Update, so the desk release and the "OutOfOffice"
        // tag happen here.
        if (isElectrician) {
            driveCar = true;
            office.transform.GetChild(0).GetComponent<officeDesk>().workerAtOffice = false;
            office.GetComponent<BoxCollider>().enabled = true;
            driveState = 2;
            office.tag = "OutOfOffice";
        }
        if (isFactoryWorker == false) {
            if (rightSide) {
                path = GameObject.FindGameObjectWithTag("GoToCarRight");
            }
            else if (!rightSide) {
                path = GameObject.FindGameObjectWithTag("GoToCarLeft");
            }
        }
        else {
            SetFactoryPath();
        }
        AIsystem.AI.WorkingMemory.SetItem<GameObject>("moveTarget", path);
        destroyMode = false;
        breakDesk = false;
    }

    /// <summary>
    /// Only resets the animator's "landed" flag.
    /// </summary>
    void StopLanding() {
        workerAnimator.SetBool("landed", false);
    }

    /// <summary>
    /// Charges one shift's payment to the player and adds it to the worker's saved total. Guards
    /// are always charged 580, whatever payment held before. The floating text is formatted with
    /// "C0", which is currency with no decimals, so 85 shows as "- $85" in a dollar culture.
    /// </summary>
    public void Pay() {
        if(isGuard) {
            payment = 580;
        }
        player.buy(payment);
        totalPayment += payment;
        PlayerPrefs.SetInt("WorkerTotalPayment" + hiredNumber, totalPayment);
        GameObject money = (GameObject)Instantiate(Resources.Load("buyItemText"), transform.position, Quaternion.identity);
        money.GetComponent<TextMesh>().text = "- " + payment.ToString("C0");
        if (isFactoryWorker == false) {
            GetComponent<AudioSource>().PlayOneShot(moneySound[1]);
        }
        else {
            GetComponent<AudioSource>().PlayOneShot(moneySound[2]);
        }

        // The bin fills when the productive clicks since the last fill reach a threshold rolled
        // fresh on each payday, from 20 to 59. For example, 35 clicks against a roll of 30 fills
        // the bin and resets the count to 0. An already filled bin keeps the count growing.
        if (isGuard == false && isFactoryWorker == false) {
            if(trashAmount >= Random.Range(20, 60)) {
                if(RecycleBin.GetComponent<recycleBin>().filled == false) {
                    RecycleBin.GetComponent<recycleBin>().Fill();
                    trashAmount = 0;
                }
            }
        }
        // Every employee list entry that points at this worker is told to refresh its display.
        for (int i = 0; i < player.workerList.Count; i++) {
            if (player.workerList[i].GetComponent<employeeInfo>().Worker == this) {
                player.workerList[i].GetComponent<employeeInfo>().UpdateInfo();
            }
        }
    }

    void OnMouseOver() {
        // Mouse button 1 is the right button. Setting selected makes Update keep refilling the
        // window while it stays open.
        if (Input.GetMouseButtonDown(1)) {
            player.workerWindow.SetActive(true);
            player.workerWindow.GetComponent<workerWindow>().info(this, totalIncome, totalPayment, tier, workerName, happiness, tierPrice, workerType);
            selected = true;
        }
    }

    /// <summary>
    /// Starts the walk back to work with driveCar cleared, so car-spawn triggers ignore the worker.
    /// Office workers aim at office child 0, the desk, and the arrival code in OnTriggerEnter
    /// checks path against that same child. Janitors and electricians hand off to their own
    /// components, and guards aim at the office object itself.
    /// </summary>
    public void goToWork() {
        AIsystem.enabled = true;
        driveCar = false;
        if (isJanitor == false && isElectrician == false && isGuard == false) {
            path = office.transform.GetChild(0).gameObject;
            AIsystem.AI.WorkingMemory.SetItem<GameObject>("moveTarget", path);
        }
        else if(isJanitor == true) {
            GetComponent<janitor>().StartCleaning();
        }
        else if(isElectrician == true) {
            GetComponent<electrician>().StartRepairing();
        }
        else if(isGuard == true) {
            path = office.gameObject;
            AIsystem.AI.WorkingMemory.SetItem<GameObject>("moveTarget", path);
        }
    }

    /// <summary>
    /// Marks the desk, child 0 of the workplace, as taken so it cannot be handed to another worker.
    /// The floor decides the elevator rules used throughout Update.
    /// </summary>
    public void SetOffice(GameObject workPlace, int officeFloor) {
        office = workPlace;
        office.transform.GetChild(0).GetComponent<officeDesk>().taken = true;
        floor = officeFloor;
    }

    /// <summary>
    /// Guard areas have no desk child, so nothing is marked taken and floor keeps its current
    /// value.
    /// </summary>
    public void SetGuardOffice(GameObject workPlace) {
        office = workPlace;
    }

    public void setIncome(int newIncome) {
        income = newIncome;
    }

    /// <summary>
    /// The worker can only be fired if the player's money covers fireCost, a tenth of the promotion
    /// price plus a random 10 to 99, using integer division. For example, a tierPrice of 360 with a
    /// roll of 50 gives 410 / 10 = 41.
    /// </summary>
    public void removeWorker() {
        int fireCost = (tierPrice + Random.Range(10, 100)) / 10;
        if (player.money >= fireCost) {
            player.GetComponent<AudioSource>().PlayOneShot(buySound[0]);
            GetComponent<AudioSource>().PlayOneShot(fired[0]);
            GameObject moneyText = (GameObject)Instantiate(Resources.Load("NotEnoughMoney"), transform.position, Quaternion.identity);
            moneyText.GetComponent<TextMesh>().text = workerName + " has been fired.";
            moneyText.transform.parent = null;
            office.GetComponent<BoxCollider>().enabled = true;
            player.hiredWorkers.Remove(gameObject);
            for (int i = 0; i < player.workerList.Count; i++) {
                if (player.workerList[i].GetComponent<employeeInfo>().Worker == this) {
                    Destroy(player.workerList[i].gameObject);
                    player.workerList.Remove(player.workerList[i].gameObject);
                }
            }
            // The office gets back the tag for its role so it can be found as a free place again.
            if(isGuard == false && isFactoryWorker == false) {
                office.tag = "OfficeDesk";
            }else if(isGuard == true) {
                office.tag = "GuardArea";
            }else if(isFactoryWorker == true) {
                office.tag = "FactoryDesk";
            }
            player.UpdateHappiness();
            player.RemoveWorker();
            // Deletion is delayed 0.8 seconds so the firing sound can play before the object is
            // destroyed.
            Invoke("DeleteWorker", 0.8f);
        }
        else {
            GameObject moneyText = (GameObject)Instantiate(Resources.Load("NotEnoughMoney"), transform.position, Quaternion.identity);
            moneyText.GetComponent<TextMesh>().text = workerName + " is bringing in the money!";
        }
    }
    /// <summary>
    /// Handles an alien abduction. Cleanup matches removeWorker, except it costs nothing and the
    /// worker is deleted at once.
    /// </summary>
    public void workerHasBeenTaken() {
        GameObject moneyText = (GameObject)Instantiate(Resources.Load("NotEnoughMoney"), transform.position, Quaternion.identity);
        moneyText.GetComponent<TextMesh>().text = workerName + " has been taken by aliens!";
        moneyText.transform.parent = null;
        office.GetComponent<BoxCollider>().enabled = true;
        player.hiredWorkers.Remove(gameObject);
        atOffice = false;
        for (int i = 0; i < player.workerList.Count; i++) {
            if (player.workerList[i].GetComponent<employeeInfo>().Worker == this) {
                Destroy(player.workerList[i].gameObject);
                player.workerList.Remove(player.workerList[i].gameObject);
            }
        }
        if (isGuard == false && isFactoryWorker == false) {
            office.tag = "OfficeDesk";
        }
        else if (isGuard) {
            office.tag = "GuardArea";
        }
        else if (isFactoryWorker) {
            office.tag = "FactoryDesk";
        }
        player.UpdateHappiness();
        player.RemoveWorker();
        DeleteWorker();
    }
    /// <summary>
    /// Removes every per-worker save key written by Start, Pay, promoteWorker and the click and
    /// trigger methods, so a later load cannot bring this hired number back. Guards skip the desk
    /// release because guard areas have no officeDesk child.
    /// </summary>
    private void DeleteWorker() {
        if(WorkersCar != null) {
            Destroy(WorkersCar);
        }
        PlayerPrefs.DeleteKey("Worker" + hiredNumber + "Gender");
        PlayerPrefs.DeleteKey("WorkerTotalPayment" + hiredNumber);
        PlayerPrefs.DeleteKey("WorkerTotalIncome" + hiredNumber);
        PlayerPrefs.DeleteKey("WorkerHappiness" + hiredNumber);
        PlayerPrefs.DeleteKey("WorkerTier" + hiredNumber);
        PlayerPrefs.DeleteKey("WorkerIncome" + hiredNumber);
        PlayerPrefs.DeleteKey("WorkerPayment" + hiredNumber);
        PlayerPrefs.DeleteKey("WorkerType" + hiredNumber);
        PlayerPrefs.DeleteKey("Worker" + hiredNumber + "Name");
        PlayerPrefs.DeleteKey("Worker" + hiredNumber + "x");
        PlayerPrefs.DeleteKey("Worker" + hiredNumber + "y");
        PlayerPrefs.DeleteKey("Worker" + hiredNumber + "z");
        PlayerPrefs.DeleteKey("Worker" + hiredNumber + "Rotation");
        if (isGuard == false) {
            office.transform.GetChild(0).GetComponent<officeDesk>().taken = false;
        }
        Destroy(gameObject);
    }
    /// <summary>
    /// Each pickup frees the office and counts toward resigning. With a pickedUpTotal of 5, the
    /// fifth pickup makes the worker leave the company straight away.
    /// </summary>
    public void PickUpWorker() {
        GetComponent<AudioSource>().PlayOneShot(picked[0]);
        office.GetComponent<BoxCollider>().enabled = true;
        workerAnimator.SetBool("work", false);
        office.tag = "OutOfOffice";
        atOffice = false;
        pickedUp = true;
        work = false;
        lost = true;
        pickedUpCount++;
        if (pickedUpCount >= pickedUpTotal) {
            WorkerHasLeftCompany();
        }
    }
    /// <summary>
    /// Clearing path means the desk arrival checks, which compare path with the desk, will not seat
    /// the worker until goToWork sets it again. Happiness only drops while it is above -2, by 1 to
    /// 4, so it can reach at least -5. For example, -1 minus 4 gives -5.
    /// </summary>
    public void PutDownWorker() {
        GetComponent<AudioSource>().PlayOneShot(dropped[0]);
        path = null;
        isSad = true;
        pickedUp = false;
        lost = true;
        if (happiness > -2) {
            happiness -= Random.Range(1, 5);
        }
        player.UpdateHappiness();
    }

    /// <summary>
    /// Uses the same cleanup as removeWorker, but it is free and immediate and shows a resignation
    /// message.
    /// </summary>
    public void WorkerHasLeftCompany() {
        GetComponent<AudioSource>().PlayOneShot(fired[0]);
        GameObject moneyText = (GameObject)Instantiate(Resources.Load("NotEnoughMoney"), transform.position, Quaternion.identity);
        moneyText.GetComponent<TextMesh>().text = workerName + " has resigned beacuse of your actions.";
        moneyText.transform.parent = null;
        office.GetComponent<BoxCollider>().enabled = true;
        player.hiredWorkers.Remove(gameObject);
        for (int i = 0; i < player.workerList.Count; i++) {
            if (player.workerList[i].GetComponent<employeeInfo>().Worker == this) {
                Destroy(player.workerList[i].gameObject);
                player.workerList.Remove(player.workerList[i].gameObject);
            }
        }
        if (isGuard == false && isFactoryWorker == false) {
            office.tag = "OfficeDesk";
        }
        else if (isGuard == true) {
            office.tag = "GuardArea";
        }
        else if (isFactoryWorker == true) {
            office.tag = "FactoryDesk";
        }
        player.UpdateHappiness();
        player.RemoveWorker();
        DeleteWorker();
    }
    /// <summary>
    /// Called when the worker is put on a new floor. On the ground floor the AI is only turned back
    /// on for a worker already on the way out, hungry or tired, and not lost. On upper floors the
    /// AI follows the building's elevator, and the elevator icon is updated as in Update.
    /// </summary>
    public void SetFloorOnPlaced(int floorNumber) {
        floor = floorNumber;
        if (floor == 0) {
            if (isHungry && !lost) {
                AIsystem.enabled = true;
            }
            else if (isTired && !lost) {
                AIsystem.enabled = true;
            }
        }
        if (floor > 0) {
            if (office.transform.root.GetComponent<building>().hasElevator) {
                AIsystem.enabled = true;
            }
            else {
                AIsystem.enabled = false;
            }
        }
        if (floor > 0) {
            if (office.transform.root.GetComponent<building>().hasElevator == false) {
                if (elevatorIcon.activeSelf == false) {
                    thoughtCloud.SetActive(true);
                    elevatorIcon.SetActive(true);
                    work = false;
                }
            }
            else {
                if (elevatorIcon.activeSelf) {
                    thoughtCloud.SetActive(false);
                    elevatorIcon.SetActive(false);
                    work = true;
                }
            }
        }
    }
    /// <summary>
    /// Promotes the worker when the player can afford tierPrice, up to tier 5. Every step charges
    /// the current tierPrice, and the tier number it reaches decides the next price, salary and
    /// income. For example, a regular worker at tier 0 pays 360, moves to tier 1, then costs 1600
    /// to promote next, is paid 160 and gains 2 to 9 income.
    /// </summary>
    public void promoteWorker() {
        if(player.money >= tierPrice) {
            for (int i = 0; i < player.workerList.Count; i++) {
                if (player.workerList[i].GetComponent<employeeInfo>().Worker == this) {
                    player.workerList[i].GetComponent<employeeInfo>().UpdateInfo();
                }
            }
            if (tier < 5) {
                // The first promotion gives no happiness and shows no price text. Later steps add
                // a random 0 to 1, 2 to 3, 4 to 5 or 6 to 7 happiness, capped at 10, and show a
                // happy cloud half the time when no other cloud is up.
                if(tier == 0) {
                    player.GetComponent<AudioSource>().PlayOneShot(buySound[0]);
                    GetComponent<AudioSource>().PlayOneShot(promoted[0]);
                    GameObject promote = (GameObject)Instantiate(Resources.Load("Effects/Promote"), transform.position, Quaternion.identity);
                    promote.transform.parent = null;
                    player.buy(tierPrice);
                    tier++;
                    PlayerPrefs.SetInt("WorkerTier" + hiredNumber, tier);
                }else if(tier == 1) {
                    GameObject priceText = (GameObject)Instantiate(Resources.Load("buyItemText"), transform.position, Quaternion.identity);
                    priceText.GetComponent<TextMesh>().text = tierPrice.ToString("C0");
                    player.GetComponent<AudioSource>().PlayOneShot(buySound[0]);
                    happiness += Random.Range(0, 2);
                    // Happiness is saved before the cap below, so the stored value can be above
                    // 10. LoadWorker caps it again when the worker is reloaded.
                    PlayerPrefs.SetInt("WorkerHappiness" + hiredNumber, happiness);
                    GetComponent<AudioSource>().PlayOneShot(promoted[0]);
                    GameObject promote = (GameObject)Instantiate(Resources.Load("Effects/Promote"), transform.position, Quaternion.identity);
                    promote.transform.parent = null;
                    player.buy(tierPrice);
                    tier++;
                    if(happiness >= 10) {
                        happiness = 10;
                    }
                    if (!thoughtCloud.activeSelf && Random.Range(0, 2) == 1) {
                        isHappy = true;
                    }
                    PlayerPrefs.SetInt("WorkerTier" + hiredNumber, tier);
                    player.UpdateHappiness();
                }else if (tier == 2) {
                    GameObject priceText = (GameObject)Instantiate(Resources.Load("buyItemText"), transform.position, Quaternion.identity);
                    priceText.GetComponent<TextMesh>().text = tierPrice.ToString("C0");
                    player.GetComponent<AudioSource>().PlayOneShot(buySound[0]);
                    happiness += Random.Range(2, 4);
                    PlayerPrefs.SetInt("WorkerHappiness" + hiredNumber, happiness);
                    GetComponent<AudioSource>().PlayOneShot(promoted[0]);
                    GameObject promote = (GameObject)Instantiate(Resources.Load("Effects/Promote"), transform.position, Quaternion.identity);
                    promote.transform.parent = null;
                    player.buy(tierPrice);
                    tier++;
                    if (happiness >= 10) {
                        happiness = 10;
                    }
                    if (!thoughtCloud.activeSelf && Random.Range(0, 2) == 1) {
                        isHappy = true;
                    }
                    PlayerPrefs.SetInt("WorkerTier" + hiredNumber, tier);
                    player.UpdateHappiness();
                }else if (tier == 3) {
                    GameObject priceText = (GameObject)Instantiate(Resources.Load("buyItemText"), transform.position, Quaternion.identity);
                    priceText.GetComponent<TextMesh>().text = tierPrice.ToString("C0");
                    player.GetComponent<AudioSource>().PlayOneShot(buySound[0]);
                    happiness += Random.Range(4, 6);
                    PlayerPrefs.SetInt("WorkerHappiness" + hiredNumber, happiness);
                    GetComponent<AudioSource>().PlayOneShot(promoted[0]);
                    GameObject promote = (GameObject)Instantiate(Resources.Load("Effects/Promote"), transform.position, Quaternion.identity);
                    promote.transform.parent = null;
                    player.buy(tierPrice);
                    tier++;
                    if (happiness >= 10) {
                        happiness = 10;
                    }
                    if (!thoughtCloud.activeSelf && Random.Range(0, 2) == 1) {
                        isHappy = true;
                    }
                    PlayerPrefs.SetInt("WorkerTier" + hiredNumber, tier);
                    player.UpdateHappiness();
                }
                else if (tier == 4) {
                    GameObject priceText = (GameObject)Instantiate(Resources.Load("buyItemText"), transform.position, Quaternion.identity);
                    priceText.GetComponent<TextMesh>().text = tierPrice.ToString("C0");
                    player.GetComponent<AudioSource>().PlayOneShot(buySound[0]);
                    happiness += Random.Range(6, 8);
                    PlayerPrefs.SetInt("WorkerHappiness" + hiredNumber, happiness);
                    GetComponent<AudioSource>().PlayOneShot(promoted[0]);
                    GameObject promote = (GameObject)Instantiate(Resources.Load("Effects/Promote"), transform.position, Quaternion.identity);
                    promote.transform.parent = null;
                    player.buy(tierPrice);
                    tier++;
                    if (happiness >= 10) {
                        happiness = 10;
                    }
                    if (!thoughtCloud.activeSelf && Random.Range(0, 2) == 1) {
                        isHappy = true;
                    }
                    PlayerPrefs.SetInt("WorkerTier" + hiredNumber, tier);
                    player.UpdateHappiness();
                }
                // Only regular workers, researchers and factory workers have tables. Janitors,
                // electricians and guards keep their price, payment and income through every
                // promotion. Factory workers get no income increase, since their clicks make boxes
                // instead of money.
                if (tier == 1) {
                    if (isResearcher == false && isJanitor == false && isElectrician == false && isGuard == false && isFactoryWorker == false) {
                        tierPrice = 1600;
                        payment = 160;
                        income += Random.Range(2, 10);
                    }
                    else if (isResearcher) {
                        tierPrice = 2500;
                        payment = 360;
                        income += Random.Range(2, 4);
                    }
                    else if (isFactoryWorker) {
                        tierPrice = 1800;
                        payment = 240;
                    }
                    PlayerPrefs.SetInt("WorkerIncome" + hiredNumber, income);
                    PlayerPrefs.SetInt("WorkerPayment" + hiredNumber, payment);
                }else if (tier == 2) {
                    if (isResearcher == false && isJanitor == false && isElectrician == false && isGuard == false && isFactoryWorker == false) {
                        tierPrice = 3600;
                        payment = 200;
                        income += Random.Range(4, 12);
                    }
                    else if (isResearcher) {
                        tierPrice = 4400;
                        payment = 480;
                        income += Random.Range(3, 6);
                    }
                    else if (isFactoryWorker) {
                        tierPrice = 3800;
                        payment = 360;
                    }
                    PlayerPrefs.SetInt("WorkerIncome" + hiredNumber, income);
                    PlayerPrefs.SetInt("WorkerPayment" + hiredNumber, payment);
                }
                else if (tier == 3) {
                    if (isResearcher == false && isJanitor == false && isElectrician == false && isGuard == false && isFactoryWorker == false) {
                        tierPrice = 6400;
                        payment = 250;
                        income += Random.Range(6, 14);
                    }
                    else if (isResearcher) {
                        tierPrice = 8600;
                        payment = 450;
                        income += Random.Range(4, 10);
                    }
                    else if (isFactoryWorker) {
                        tierPrice = 7200;
                        payment = 400;
                    }
                    PlayerPrefs.SetInt("WorkerIncome" + hiredNumber, income);
                    PlayerPrefs.SetInt("WorkerPayment" + hiredNumber, payment);
                } else if (tier == 4) {
                    if (isResearcher == false && isJanitor == false && isElectrician == false && isGuard == false && isFactoryWorker == false) {
                        tierPrice = 12800;
                        payment = 380;
                        income += Random.Range(8, 16);
                    }
                    else if (isResearcher) {
                        tierPrice = 14200;
                        payment = 700;
                        income += Random.Range(6, 12);
                    }
                    else if (isFactoryWorker) {
                        tierPrice = 13500;
                        payment = 550;
                    }
                    PlayerPrefs.SetInt("WorkerIncome" + hiredNumber, income);
                    PlayerPrefs.SetInt("WorkerPayment" + hiredNumber, payment);
                } else if (tier == 5) {
                    if (isResearcher == false && isJanitor == false && isElectrician == false && isGuard == false && isFactoryWorker == false) {
                        payment = 560;
                        income += Random.Range(10, 18);
                    }
                    else if (isResearcher) {
                        payment = 900;
                        income += Random.Range(8, 14);
                    }
                    else if (isFactoryWorker) {
                        payment = 740;
                    }
                    PlayerPrefs.SetInt("WorkerIncome" + hiredNumber, income);
                    PlayerPrefs.SetInt("WorkerPayment" + hiredNumber, payment);
                }
            }
        }
    }
    /// <summary>
    /// Restores a worker saved under the given hired number and must run before Start, since it
    /// sets hasSpawned and Start then skips the hiring block. Keys that are missing read as 0 or an
    /// empty string. An unknown type leaves workerType at 0 with no role flag, so the worker acts
    /// as a regular worker. The office is found again later through OnTriggerEnter.
    /// </summary>
    public void LoadWorker(int number) {
        if (!hasSpawned) {
            workRotation = transform.eulerAngles;
            workPosition = transform.position;
            workerAnimator = GetComponent<Animator>();
            workTime = GameObject.FindGameObjectWithTag("Sun").GetComponent<dayNight>();
            player = GameObject.FindGameObjectWithTag("Player").GetComponent<resources>();

            LoadedSavedWorker = true;
            hiredNumber = number;

            hasSpawned = true;
            // Role flags are rebuilt from the saved type code written in Start.
            if (PlayerPrefs.GetInt("WorkerType" + hiredNumber) == 1) {
                workerType = 1;
            }
            else if (PlayerPrefs.GetInt("WorkerType" + hiredNumber) == 2) {
                isResearcher = true;
                workerType = 2;
            }
            else if (PlayerPrefs.GetInt("WorkerType" + hiredNumber) == 3) {
                isJanitor = true;
                workerType = 3;
            }
            else if (PlayerPrefs.GetInt("WorkerType" + hiredNumber) == 4) {
                isElectrician = true;
                workerType = 4;
            }else if(PlayerPrefs.GetInt("WorkerType" + hiredNumber) == 5) {
                isGuard = true;
                workerType = 5;
            }else if (PlayerPrefs.GetInt("WorkerType" + hiredNumber) == 6) {
                isFactoryWorker = true;
                workerType = 6;
            }

            payment = PlayerPrefs.GetInt("WorkerPayment" + hiredNumber);
            income = PlayerPrefs.GetInt("WorkerIncome" + hiredNumber);
            workerName = PlayerPrefs.GetString("Worker" + hiredNumber + "Name");
            tier = PlayerPrefs.GetInt("WorkerTier" + hiredNumber);
            totalIncome = PlayerPrefs.GetInt("WorkerTotalIncome" + hiredNumber);
            totalPayment = PlayerPrefs.GetInt("WorkerTotalPayment" + hiredNumber);
            happiness = PlayerPrefs.GetInt("WorkerHappiness" + hiredNumber);
            name = workerName;
            player.UpdateHappiness();

            if (happiness >= 10) {
                happiness = 10;
            }

            // The promotion price is never saved, so it is rebuilt from the tier and role. These
            // numbers must match the tables in promoteWorker and Start's default.
            tierPrice = 360;
            // A tier-5 worker matches no branch and keeps the 360 default. That value never
            // matters, because promotion is blocked at tier 5.
            if (tier == 0) {
                if (isResearcher == false && isJanitor == false && isElectrician == false && isGuard == false && isFactoryWorker == false) {
                    tierPrice = 360;
                }
                else if (isResearcher) {
                    tierPrice = 560;
                }
                else if (isFactoryWorker) {
                    tierPrice = 450;
                }
            }
            else if (tier == 1) {
                if (isResearcher == false && isJanitor == false && isElectrician == false && isGuard == false && isFactoryWorker == false) {
                    tierPrice = 1600;
                }
                else if (isResearcher) {
                    tierPrice = 2500;
                }
                else if (isFactoryWorker) {
                    tierPrice = 1800;
                }
            }
            else if (tier == 2) {
                if (isResearcher == false && isJanitor == false && isElectrician == false && isGuard == false && isFactoryWorker == false) {
                    tierPrice = 3600;
                }
                else if (isResearcher) {
                    tierPrice = 4400;
                }
                else if (isFactoryWorker) {
                    tierPrice = 3800;
                }
            }
            else if (tier == 3) {
                if (isResearcher == false && isJanitor == false && isElectrician == false && isGuard == false && isFactoryWorker == false) {
                    tierPrice = 6400;
                }
                else if (isResearcher) {
                    tierPrice = 8600;
                }
                else if (isFactoryWorker) {
                    tierPrice = 7200;
                }
            }
            else if (tier == 4) {
                if (isResearcher == false && isJanitor == false && isElectrician == false && isGuard == false && isFactoryWorker == false) {
                    tierPrice = 12800;
                }
                else if (isResearcher) {
                    tierPrice = 14200;
                }
                else if (isFactoryWorker) {
                    tierPrice = 13500;
                }
            }
        }
    }
    /// <summary>
    /// Handles one click on a regular worker's desk button. It first applies the same broken-desk
    /// lost rule as Update, then plays a click sound half the time and rolls for income.
    /// </summary>
    public void clickButton(GameObject button) {
        if (GetComponent<Animator>().GetBool("Dance") == false) {
            if (office.transform.GetChild(0).GetComponent<officeDesk>().broken == true) {
                if (lost == false && isHungry == false) {
                    if (isTired == false) {
                        workerAnimator.SetBool("work", false);
                        workerAnimator.SetBool("walk", false);
                        lost = true;
                    }
                    else {
                        lost = false;
                    }
                }
                else {
                    lost = false;
                }
            }
            else {
                lost = false;
            }

            if (Random.Range(0, 2) == 1) {
                button.GetComponent<AudioSource>().PlayOneShot(buttonSound[0]);
            }
            // The amount is drawn between two random bounds. For income 7, the lower bound is 4 to
            // 8 and the upper bound 9 to 11, so the result falls between 4 and 10.
            int incomeAmount = Random.Range(Random.Range((income - 3), (income + 2)), Random.Range((income + 2), (income + 5)));
            // The chance is 1 in (11 - tier - happiness/2), with integer division. For example,
            // tier 0 with happiness 4 gives a range of 0 to 8, which is 1 in 9. Tier 4 with
            // happiness 10 gives 1 in 2. Negative happiness makes the range wider and the chance
            // lower.
            if (Random.Range(0, 11 - tier - (happiness / 2)) == 1 && tier < 5) {
                player.AddMoney(incomeAmount);
                totalIncome += incomeAmount;
                // Each paying click also adds to trashAmount, which Pay compares with its
                // recycle-bin threshold.
                trashAmount++;
                PlayerPrefs.SetInt("WorkerTotalIncome" + hiredNumber, totalIncome);
                GameObject itemPriceText = (GameObject)Instantiate(Resources.Load("IncomeText"), button.transform.position, Quaternion.identity);
                itemPriceText.GetComponent<TextMesh>().text = incomeAmount.ToString("C0");
                GetComponent<AudioSource>().PlayOneShot(moneySound[Random.Range(0, 3)]);
                for (int i = 0; i < player.workerList.Count; i++) {
                    if (player.workerList[i].GetComponent<employeeInfo>().Worker == this) {
                        player.workerList[i].GetComponent<employeeInfo>().UpdateInfo();
                    }
                }
            }
            else {
                // At tier 5 the tier no longer counts, and the chance is 1 in (12 - happiness).
                // For example, happiness 10 gives 1 in 2.
                if (tier >= 5) {
                    if (Random.Range(0, 12 - happiness) == 1) {
                        player.AddMoney(incomeAmount);
                        totalIncome += incomeAmount;
                        trashAmount++;
                        PlayerPrefs.SetInt("WorkerTotalIncome" + hiredNumber, totalIncome);
                        GameObject itemPriceText = (GameObject)Instantiate(Resources.Load("IncomeText"), button.transform.position, Quaternion.identity);
                        itemPriceText.GetComponent<TextMesh>().text = incomeAmount.ToString("C0");
                        GetComponent<AudioSource>().PlayOneShot(moneySound[Random.Range(0, 3)]);
                        for (int i = 0; i < player.workerList.Count; i++) {
                            if (player.workerList[i].GetComponent<employeeInfo>().Worker == this) {
                                player.workerList[i].GetComponent<employeeInfo>().UpdateInfo();
                            }
                        }
                    }
                    else {
                        if (Random.Range(0, 11 - happiness) == 12 - happiness + 1) {
                            player.AddMoney(incomeAmount);
                            totalIncome += incomeAmount;
                            trashAmount++;
                            PlayerPrefs.SetInt("WorkerTotalIncome" + hiredNumber, totalIncome);
                            GameObject itemPriceText = (GameObject)Instantiate(Resources.Load("IncomeText"), button.transform.position, Quaternion.identity);
                            itemPriceText.GetComponent<TextMesh>().text = incomeAmount.ToString("C0");
                            GetComponent<AudioSource>().PlayOneShot(moneySound[Random.Range(0, 3)]);
                            for (int i = 0; i < player.workerList.Count; i++) {
                                if (player.workerList[i].GetComponent<employeeInfo>().Worker == this) {
                                    player.workerList[i].GetComponent<employeeInfo>().UpdateInfo();
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Factory version of clickButton. A successful roll spawns a product box on the button instead
    /// of paying money, and totalIncome counts boxes one at a time.
    /// </summary>
    public void ClickFactoryButton(GameObject button) {
        if(GetComponent<Animator>().GetBool("Dance") == false) {
            if (office.transform.GetChild(0).GetComponent<officeDesk>().broken == true) {
                if (lost == false && isHungry == false) {
                    if (isTired == false) {
                        workerAnimator.SetBool("work", false);
                        workerAnimator.SetBool("walk", false);
                        lost = true;
                    }
                    else {
                        lost = false;
                    }
                }
                else {
                    lost = false;
                }
            }
            else {
                lost = false;
            }

            if (Random.Range(0, 2) == 1) {
                button.GetComponent<AudioSource>().PlayOneShot(buttonSound[0]);
            }
            // The odds are longer than at office desks, 1 in (20 - tier - happiness/2). For
            // example, tier 0 with happiness 4 gives 1 in 18. Factory clicks do not add to
            // trashAmount.
            if (Random.Range(0, 20 - tier - (happiness / 2)) == 1 && tier < 5) {
                totalIncome++;
                button.GetComponent<spawnProduct>().SpawnObject();
                PlayerPrefs.SetInt("WorkerTotalIncome" + hiredNumber, totalIncome);
                GameObject itemPriceText = (GameObject)Instantiate(Resources.Load("IncomeText"), button.transform.position, Quaternion.identity);
                itemPriceText.GetComponent<TextMesh>().text = "A box was created!";
                GetComponent<AudioSource>().PlayOneShot(moneySound[Random.Range(0, 2)]);
                for (int i = 0; i < player.workerList.Count; i++) {
                    if (player.workerList[i].GetComponent<employeeInfo>().Worker == this) {
                        player.workerList[i].GetComponent<employeeInfo>().UpdateInfo();
                    }
                }
            }
            else {
                if (tier >= 5) {
                    // At tier 5 the chance is 1 in (16 - happiness).
                    if (Random.Range(0, 16 - happiness) == 1) {
                        totalIncome++;
                        button.GetComponent<spawnProduct>().SpawnObject();
                        PlayerPrefs.SetInt("WorkerTotalIncome" + hiredNumber, totalIncome);
                        GameObject itemPriceText = (GameObject)Instantiate(Resources.Load("IncomeText"), button.transform.position, Quaternion.identity);
                        itemPriceText.GetComponent<TextMesh>().text = "A box was created!";
                        GetComponent<AudioSource>().PlayOneShot(moneySound[Random.Range(0, 2)]);
                        for (int i = 0; i < player.workerList.Count; i++) {
                            if (player.workerList[i].GetComponent<employeeInfo>().Worker == this) {
                                player.workerList[i].GetComponent<employeeInfo>().UpdateInfo();
                            }
                        }
                    }
                    else {
                        if (Random.Range(0, 11 - happiness) == 12 - happiness + 1) {
                            totalIncome++;
                            button.GetComponent<spawnProduct>().SpawnObject();
                            PlayerPrefs.SetInt("WorkerTotalIncome" + hiredNumber, totalIncome);
                            GameObject itemPriceText = (GameObject)Instantiate(Resources.Load("IncomeText"), button.transform.position, Quaternion.identity);
                            itemPriceText.GetComponent<TextMesh>().text = "A box was created!";
                            GetComponent<AudioSource>().PlayOneShot(moneySound[Random.Range(0, 2)]);
                            for (int i = 0; i < player.workerList.Count; i++) {
                                if (player.workerList[i].GetComponent<employeeInfo>().Worker == this) {
                                    player.workerList[i].GetComponent<employeeInfo>().UpdateInfo();
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Researcher version of clickButton. While the player's research component is researching, a
    /// win adds upgrade points and counts them in totalIncome. Otherwise the same rolls only
    /// produce "Useless points" text and trash.
    /// </summary>
    public void clickResearch(GameObject button) {
        if (GetComponent<Animator>().GetBool("Dance") == false) {
            if (office.transform.GetChild(0).GetComponent<officeDesk>().broken == true) {
                if (lost == false && isHungry == false) {
                    if (isTired == false) {
                        workerAnimator.SetBool("work", false);
                        workerAnimator.SetBool("walk", false);
                        lost = true;
                    }
                    else {
                        lost = false;
                    }
                }
                else {
                    lost = false;
                }
            }
            else {
                lost = false;
            }

            if (Random.Range(0, 2) == 1) {
                button.GetComponent<AudioSource>().PlayOneShot(buttonSound[0]);
            }
            if (player.GetComponent<research>().researching == true) {
                // The amount and odds use the same formulas as clickButton.
                int incomeAmount = Random.Range(Random.Range((income - 3), (income + 2)), Random.Range((income + 2), (income + 5)));
                if (Random.Range(0, 11 - tier - (happiness / 2)) == 1 && tier < 5) {
                    player.GetComponent<research>().AddUpgradePoints(incomeAmount);
                    trashAmount++;
                    totalIncome += incomeAmount;
                    PlayerPrefs.SetInt("WorkerTotalIncome" + hiredNumber, totalIncome);
                    GameObject itemPriceText = (GameObject)Instantiate(Resources.Load("ResearchText"), button.transform.position, Quaternion.identity);
                    itemPriceText.GetComponent<TextMesh>().text = "+ " + incomeAmount;
                    GetComponent<AudioSource>().PlayOneShot(moneySound[0]);
                    for (int i = 0; i < player.workerList.Count; i++) {
                        if (player.workerList[i].GetComponent<employeeInfo>().Worker == this) {
                            player.workerList[i].GetComponent<employeeInfo>().UpdateInfo();
                        }
                    }
                }
                else {
                    if (tier >= 5) {
                        if (Random.Range(0, 12 - happiness) == 1) {
                            player.GetComponent<research>().AddUpgradePoints(incomeAmount);
                            trashAmount++;
                            totalIncome += incomeAmount;
                            PlayerPrefs.SetInt("WorkerTotalIncome" + hiredNumber, totalIncome);
                            GameObject itemPriceText = (GameObject)Instantiate(Resources.Load("ResearchText"), button.transform.position, Quaternion.identity);
                            itemPriceText.GetComponent<TextMesh>().text = "+ " + incomeAmount;
                            GetComponent<AudioSource>().PlayOneShot(moneySound[0]);
                        }
                        else {
                            if (Random.Range(0, 11 - happiness) == 12 - happiness + 1) {
                                player.GetComponent<research>().AddUpgradePoints(incomeAmount);
                                totalIncome += incomeAmount;
                                PlayerPrefs.SetInt("WorkerTotalIncome" + hiredNumber, totalIncome);
                                GameObject itemPriceText = (GameObject)Instantiate(Resources.Load("ResearchText"), button.transform.position, Quaternion.identity);
                                itemPriceText.GetComponent<TextMesh>().text = "+ " + incomeAmount;
                                GetComponent<AudioSource>().PlayOneShot(moneySound[0]);
                                for (int i = 0; i < player.workerList.Count; i++) {
                                    if (player.workerList[i].GetComponent<employeeInfo>().Worker == this) {
                                        player.workerList[i].GetComponent<employeeInfo>().UpdateInfo();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else {
                // The amount is rolled here but not used when not researching; a win only adds
                // trash.
                int incomeAmount = Random.Range(Random.Range((income - 3), (income + 2)), Random.Range((income + 2), (income + 5)));
                if (Random.Range(0, 11 - tier - (happiness / 2)) == 1 && tier < 5) {
                    trashAmount++;
                    GameObject itemPriceText = (GameObject)Instantiate(Resources.Load("ResearchText"), button.transform.position, Quaternion.identity);
                    itemPriceText.GetComponent<TextMesh>().text = "Useless points.. (Not researching)";
                    GetComponent<AudioSource>().PlayOneShot(moneySound[0]);
                }
                else {
                    if (tier >= 5) {
                        if (Random.Range(0, 12 - happiness) == 1) {
                            trashAmount++;
                            GameObject itemPriceText = (GameObject)Instantiate(Resources.Load("ResearchText"), button.transform.position, Quaternion.identity);
                            itemPriceText.GetComponent<TextMesh>().text = "Useless points.. (Not researching)";
                            GetComponent<AudioSource>().PlayOneShot(moneySound[0]);
                        }
                        else {
                            if (Random.Range(0, 11 - happiness) == 12 - happiness + 1) {
                                trashAmount++;
                                GameObject itemPriceText = (GameObject)Instantiate(Resources.Load("ResearchText"), button.transform.position, Quaternion.identity);
                                itemPriceText.GetComponent<TextMesh>().text = "Useless points.. (Not researching)";
                                GetComponent<AudioSource>().PlayOneShot(moneySound[0]);
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// The factory route target is child 0 of the building's root, and it is copied into the AI's
    /// memory at once.
    /// </summary>
    private void SetFactoryPath() {
        path = office.transform.root.GetChild(0).gameObject;
        AIsystem.AI.WorkingMemory.SetItem<GameObject>("moveTarget", path);
    }
    void OnTriggerEnter(Collider other) {
        // A worker walking into a car spawn is swapped for a car: the car is spawned at the
        // trigger, given the worker, the shirt colour from child 1's renderer, the trip type, the
        // side and the hunger threshold, and the worker is deactivated. The "Walk" animator state
        // tag check means a worker who is not walking is not taken. Clearing isTired here lets the
        // next shift's tiredness trigger.
        if (other.gameObject.tag == "CarSpawn" && driveCar == true && pickedUp == false) {
            if (workerAnimator.GetCurrentAnimatorStateInfo(0).IsTag("Walk")) {
                GameObject car = (GameObject)Instantiate(Resources.Load("workers/WorkerCar"), other.transform.position, other.transform.rotation);
                car.transform.GetChild(0).GetComponent<WorkerCar>().StartCar(gameObject, transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().material.color, driveState, rightSide, hungry, other.gameObject);
                WorkersCar = car;
                if (lost) {
                    lost = false;
                }
                if (isTired) {
                    isTired = false;
                }
                if (hasTeleported) {
                    hasTeleported = false;
                }
                gameObject.SetActive(false);
            }
        }
        // Outside destroy mode a plant adds 2 to 3 happiness, up to 10, and marks the worker as
        // near a plant. In destroy mode only the chosen target plant is lit, and only if the
        // worker was not already near a plant. GoToCar follows one second later.
        if (other.gameObject.tag == "Plant") {
            if (destroyMode == false) {
                happiness += Random.Range(2, 4);
                nearPlant = true;
                if (happiness >= 10) {
                    happiness = 10;
                }
                PlayerPrefs.SetInt("WorkerHappiness" + hiredNumber, happiness);
                player.UpdateHappiness();
            }
            else {
                if (nearPlant == false && other.gameObject == path) {
                    AIsystem.enabled = false;
                    workerAnimator.SetBool("work", false);
                    workerAnimator.SetBool("walk", false);
                    path.GetComponent<fireObject>().SetOnFire();
                    Invoke("GoToCar", 1);
                }
            }
        }
        else if (other.gameObject.tag == "Soda" && destroyMode == false) {
            if (Random.Range(0, 2) == 1) {
                happiness += Random.Range(1, 3);
                if (happiness >= 10) {
                    happiness = 10;
                }
                PlayerPrefs.SetInt("WorkerHappiness" + hiredNumber, happiness);
                player.UpdateHappiness();
            }
            nearPlant = true;
            if(Random.Range(0, 3) == 1) {
                canNotBeHungry = true;
            }
        }

        // Walking into trash makes any non-janitor sad and drops happiness straight to 0 unless
        // the worker is in destroy mode.
        if (other.gameObject.tag == "Trash") {
            if (isJanitor == false && destroyMode == false) {
                isSad = true;
                happiness = 0;
                player.UpdateHappiness();
            }
        }
        // The first Left or Right trigger the worker touches fixes which car path they use for the
        // rest of their life. Factory workers get their path 0.2 seconds later.
        if (detectedSide == false) {
            if (other.gameObject.tag == "Left") {
                rightSide = false;
                if (!isFactoryWorker) {
                    path = GameObject.FindGameObjectWithTag("GoToCarLeft");
                    AIsystem.AI.WorkingMemory.SetItem<GameObject>("moveTarget", path);
                }else {
                    Invoke("SetFactoryPath", 0.2f);
                }
                detectedSide = true;
            }
            else if (other.gameObject.tag == "Right") {
                rightSide = true;
                if (!isFactoryWorker) {
                    path = GameObject.FindGameObjectWithTag("GoToCarRight");
                    AIsystem.AI.WorkingMemory.SetItem<GameObject>("moveTarget", path);
                }else {
                    Invoke("SetFactoryPath", 0.2f);
                }
                detectedSide = true;
            }
        }
        // A restored worker has no office reference, so the first free-looking desk, guard area or
        // factory desk it touches becomes its office. The desk is marked taken and occupied, and
        // the floor is read from the desk's parent officeData. Work resumes unless the worker is
        // tired or stuck upstairs without an elevator.
        if(LoadedSavedWorker == true && other.gameObject.tag == "OfficeDesk" && office == null && isGuard == false && isFactoryWorker == false) {
            office = other.gameObject;
            office.transform.GetChild(0).GetComponent<officeDesk>().taken = true;
            office.transform.GetChild(0).GetComponent<officeDesk>().workerAtOffice = true;
            floor = other.transform.parent.GetComponent<officeData>().officeFloor;
            RecycleBin = office.transform.GetChild(1).gameObject;
            atOffice = true;
            if (office != null) {
                if (floor > 0 && office.transform.root.GetComponent<building>().hasElevator == true && isTired == false) {
                    work = true;
                }
                else if (floor == 0 && isTired == false) {
                    work = true;
                }
                office.GetComponent<BoxCollider>().enabled = false;
            }
        }
        if (LoadedSavedWorker == true && other.gameObject.tag == "GuardArea" && office == null && isGuard == true) {
            office = other.gameObject;
            happiness = 10;
            player.UpdateHappiness();
            atOffice = true;
            office.GetComponent<BoxCollider>().enabled = false;
        }
        if (LoadedSavedWorker == true && other.gameObject.tag == "FactoryDesk" && office == null && isFactoryWorker == true) {
            office = other.gameObject;
            atOffice = true;
            work = true;
            office.GetComponent<BoxCollider>().enabled = false;
        }

        // An upper-floor worker heading for their desk is moved straight to the office's position
        // when entering the building.
        if(other.gameObject.tag == "OfficeEntrence" && floor > 0 && path == office.transform.GetChild(0).gameObject) {
            transform.position = office.transform.position;
        }


        // Each office entrance visit resyncs floor from the office's parent and, unless the worker
        // is near a plant, rolls mood: half the time a sad sound and a loss of 2 to 5 happiness,
        // if above -2, otherwise a gain of 2 to 5 capped at 10. For example, happiness 8 with a
        // gain of 4 becomes 10.
        if (other.gameObject.tag == "OfficeEntrence" && isGuard == false && isFactoryWorker == false) {
            if(floor != office.transform.parent.GetComponent<officeData>().officeFloor) {
                floor = office.transform.parent.GetComponent<officeData>().officeFloor;
            }
            if (nearPlant == false) {
                if (Random.Range(0, 2) == 1) {
                    GetComponent<AudioSource>().PlayOneShot(fired[0]);
                    if (happiness > -2) {
                        happiness -= Random.Range(2, 6);
                    }
                    player.UpdateHappiness();
                    PlayerPrefs.SetInt("WorkerHappiness" + hiredNumber, happiness);
                    isSad = true;
                }
                else {
                    GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
                    happiness += Random.Range(2, 6);
                    if (happiness >= 10) {
                        happiness = 10;
                    }
                    PlayerPrefs.SetInt("WorkerHappiness" + hiredNumber, happiness);
                    isHappy = true;
                }
            }
        }else if(other.gameObject.tag == "OfficeEntrence" && isFactoryWorker == true && driveCar == true && nearPlant == false) {
            if (Random.Range(0, 2) == 1) {
                GetComponent<AudioSource>().PlayOneShot(fired[0]);
                if (happiness > -2) {
                    happiness -= Random.Range(2, 6);
                }
                player.UpdateHappiness();
                PlayerPrefs.SetInt("WorkerHappiness" + hiredNumber, happiness);
                isSad = true;
            }
            else {
                GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
                happiness += Random.Range(2, 6);
                if (happiness >= 10) {
                    happiness = 10;
                }
                PlayerPrefs.SetInt("WorkerHappiness" + hiredNumber, happiness);
                isHappy = true;
            }
        }

        // A destructive worker entering another worker's vacated office breaks the desk held in
        // path. That path object must therefore carry an officeDesk component.
        if(other.gameObject.tag == "OutOfOffice" && destroyMode == true && breakDesk == true) {
            if (other.gameObject != office) {
                AIsystem.enabled = false;
                workerAnimator.SetBool("work", false);
                workerAnimator.SetBool("walk", false);
                path.GetComponent<officeDesk>().BreakOffice();
                Invoke("GoToCar", 1);
            }
        }

        if(isGuard == false && isFactoryWorker == false) {
            // Seating happens when the worker enters its own office's trigger, which the leaving
            // code had tagged "OutOfOffice" and given a live collider, while heading for its own
            // desk. Seating restores the saved pose, turns the collider off and switches the AI
            // off. It also preloads the car-side path so the next exit is already aimed.
            if (other.gameObject.tag == "OutOfOffice" && path == office.transform.GetChild(0).gameObject && isTired == false && breakDesk == false) {
                if (other.gameObject == office) {
                    work = true;
                    AIsystem.enabled = false;
                    workerAnimator.SetBool("walk", false);
                    office.GetComponent<BoxCollider>().enabled = false;
                    office.transform.GetChild(0).GetComponent<officeDesk>().workerAtOffice = true;
                    office.tag = "OfficeDesk";
                    atOffice = true;
                    transform.position = workPosition;
                    transform.eulerAngles = workRotation;
                    if (lost) {
                        lost = false;
                    }
                    if (destroyMode == false) {
                        if (rightSide) {
                            path = GameObject.FindGameObjectWithTag("GoToCarRight");
                        }
                        else if (!rightSide) {
                            path = GameObject.FindGameObjectWithTag("GoToCarLeft");
                        }
                        AIsystem.AI.WorkingMemory.SetItem<GameObject>("moveTarget", path);
                    }
                }
            }
        }else if(isGuard == true) {
            // A guard's path is the office itself, as set by goToWork. Arriving restores happiness
            // to 10 each time.
            if (other.gameObject.tag == "OutOfOffice" && path == office && isTired == false) {
                if (other.gameObject == office) {
                    work = true;
                    AIsystem.enabled = false;
                    office.GetComponent<BoxCollider>().enabled = false;
                    office.tag = "GuardArea";
                    atOffice = true;
                    isHappy = true;
                    happiness = 10;
                    player.UpdateHappiness();
                    transform.position = workPosition;
                    transform.eulerAngles = workRotation;
                    if (rightSide) {
                        path = GameObject.FindGameObjectWithTag("GoToCarRight");
                    }
                    else if (!rightSide) {
                        path = GameObject.FindGameObjectWithTag("GoToCarLeft");
                    }
                    AIsystem.AI.WorkingMemory.SetItem<GameObject>("moveTarget", path);
                }
            }
        }else if(isFactoryWorker == true) {
            if (other.gameObject.tag == "OutOfOffice" && path == office.transform.GetChild(0).gameObject) {
                if (other.gameObject == office) {
                    work = true;
                    // A tired factory worker keeps the AI running so it can still leave for the
                    // car.
                    if (isTired == false) {
                        AIsystem.enabled = false;
                    }
                    workerAnimator.SetBool("walk", false);
                    office.GetComponent<BoxCollider>().enabled = false;
                    office.tag = "FactoryDesk";
                    atOffice = true;
                    transform.position = workPosition;
                    transform.eulerAngles = workRotation;
                }
            }
        }
    }
    /// <summary>
    /// Catches workers who are already standing in a spawn trigger when driveCar turns on, since
    /// OnTriggerEnter would not fire again. The non-factory branch skips the animation-state check,
    /// and the factory branch uses its own spawn tag and ignores pickedUp.
    /// </summary>
    void OnTriggerStay(Collider other) {
        if (gameObject.activeSelf) {
            if(isFactoryWorker == true) {
                if (other.gameObject.tag == "FactoryCarSpawn" && driveCar == true) {
                    GameObject car = (GameObject)Instantiate(Resources.Load("workers/WorkerCar"), other.transform.position, other.transform.rotation);
                    car.transform.GetChild(0).GetComponent<WorkerCar>().StartCar(gameObject, transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().material.color, driveState, rightSide, hungry, other.gameObject);
                    WorkersCar = car;
                    if (lost) {
                        lost = false;
                    }
                    if (isTired) {
                        isTired = false;
                    }
                    if (hasTeleported) {
                        hasTeleported = false;
                    }
                    gameObject.SetActive(false);
                }
            }else if (other.gameObject.tag == "CarSpawn" && driveCar == true && pickedUp == false) {
                GameObject car = (GameObject)Instantiate(Resources.Load("workers/WorkerCar"), other.transform.position, other.transform.rotation);
                car.transform.GetChild(0).GetComponent<WorkerCar>().StartCar(gameObject, transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().material.color, driveState, rightSide, hungry, other.gameObject);
                WorkersCar = car;
                if (lost) {
                    lost = false;
                }
                if (isTired) {
                    isTired = false;
                }
                if (hasTeleported) {
                    hasTeleported = false;
                }
                gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Adds one to the saved lifetime total.
    /// </summary>
    public void AddTotalIncome() {
        totalIncome++;
        PlayerPrefs.SetInt("WorkerTotalIncome" + hiredNumber, totalIncome);
    }

    /// <summary>
    /// Sends the worker to the car path on their side with the walk animation on, and frees the
    /// office for the next arrival.
    /// </summary>
    public void GoBack() {
        if (rightSide) {
            path = GameObject.FindGameObjectWithTag("GoToCarRight");
        }
        else if (!rightSide) {
            path = GameObject.FindGameObjectWithTag("GoToCarLeft");
        }
        AIsystem.AI.WorkingMemory.SetItem<GameObject>("moveTarget", path);
        driveCar = true;
        AIsystem.enabled = true;
        workerAnimator.SetBool("walk", true);
        // An electrician is paid when his shift ends, here or in Update, and only once.
        if(isElectrician == true && isTired == false) {
            isTired = true;
            GetComponent<electrician>().Reset();
        }else if(isGuard == true) {
            // A guard shift counts as one unit of income.
            totalIncome++;
            PlayerPrefs.SetInt("WorkerTotalIncome" + hiredNumber, totalIncome);
            for (int i = 0; i < player.workerList.Count; i++) {
                if (player.workerList[i].GetComponent<employeeInfo>().Worker == this) {
                    player.workerList[i].GetComponent<employeeInfo>().UpdateInfo();
                }
            }
        }
        office.GetComponent<BoxCollider>().enabled = true;
        office.tag = "OutOfOffice";
    }

    /// <summary>
    /// Seats the worker without walking, at most once until the next car trip clears hasTeleported.
    /// Electricians are only seated this way on upper floors.
    /// </summary>
    public void TeleportToOffice() {
        if (hasTeleported == false) {
            if(isElectrician == false) {
                work = true;
                AIsystem.enabled = false;
                workerAnimator.SetBool("walk", false);
                office.GetComponent<BoxCollider>().enabled = false;
                office.tag = "OfficeDesk";
                atOffice = true;
                transform.position = workPosition;
                transform.eulerAngles = workRotation;
                if (lost) {
                    lost = false;
                }
                // Factory workers keep their existing path, which is what gets written to the AI
                // here.
                if (rightSide && isFactoryWorker == false) {
                    path = GameObject.FindGameObjectWithTag("GoToCarRight");
                }
                else if (!rightSide && isFactoryWorker == false) {
                    path = GameObject.FindGameObjectWithTag("GoToCarLeft");
                }
                AIsystem.AI.WorkingMemory.SetItem<GameObject>("moveTarget", path);
                hasTeleported = true;
            }else if(isElectrician && floor > 0) {
                work = true;
                AIsystem.enabled = false;
                workerAnimator.SetBool("walk", false);
                office.GetComponent<BoxCollider>().enabled = false;
                office.tag = "OfficeDesk";
                atOffice = true;
                transform.position = workPosition;
                transform.eulerAngles = workRotation;
                if (lost) {
                    lost = false;
                }
                if (rightSide && isFactoryWorker == false) {
                    path = GameObject.FindGameObjectWithTag("GoToCarRight");
                }
                else if (!rightSide) {
                    path = GameObject.FindGameObjectWithTag("GoToCarLeft");
                }
                AIsystem.AI.WorkingMemory.SetItem<GameObject>("moveTarget", path);
                hasTeleported = true;
            }
        }
    }
    /// <summary>
    /// Leaving a plant ends its protection from the entrance mood roll, and leaving soda lets the
    /// worker get hungry again.
    /// </summary>
    void OnTriggerExit(Collider other) {
        if (other.gameObject.tag == "Plant") {
            nearPlant = false;
        }else if(other.gameObject.tag == "Soda") {
            canNotBeHungry = false;
        }
    }
}
