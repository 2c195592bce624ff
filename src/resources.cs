/*
 * Holds the company's money, workers, research level and daily report, and keeps the on-screen
 * texts, sliders and PlayerPrefs save keys in step with each change. Start restores state from
 * PlayerPrefs and switches on epic mode when CompanyMode is 2. Money changes made through
 * AddMoney, AddLoan, payLoan or buy update the balance label and colour, the CompanyMoney key and
 * the Steam totalMoney stat, while income and spending build up in daily totals. showDailyWindow
 * reports the day, may spawn a robot and schedules CloseDailyWindow, which clears those totals and
 * may start a car, UFO or dinosaur event. Update watches for a balance below -200 and fills the
 * game-over slider.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class resources : MonoBehaviour {

	public Slider happySlider;
	public Slider gameOverSlider;
	/// <summary>
	/// Both lists grow together in LoadWorkers: each worker object added here has its employee info
	/// row added to workerList in the same call.
	/// </summary>
	public List<GameObject> hiredWorkers = new List<GameObject>();
	public List<GameObject> workerList = new List<GameObject>();
	public List<GameObject> Offices = new List<GameObject>();
	/// <summary>
	/// The dinosaur and UFO spawn points give the positions for attacks in CloseDailyWindow, and
	/// one is picked at random for each attacker.
	/// </summary>
	public GameObject[] dinoSpawns;
	public GameObject[] ufoSpawns;
	/// <summary>
	/// Enabled whenever the saved BusinessType is 2 or more.
	/// </summary>
	public GameObject[] factoryPlates;
	public GameObject companyExpansion;
	public List<GameObject> placedBuildings = new List<GameObject>();
	public Image[] backgrounds;
	public AudioClip epic_mode_music, ufo_music, dinosaur_music;

	public Text totalmoney,totalWorkers,spentMoney,incomeMoney,totalScore,companyName,totalMoneyDailyText;

	/// <summary>
	/// The daily totals cover the time since the last CloseDailyWindow. They are saved under
	/// TotalIncomeDaily and TotalSpentDaily, so they survive a reload.
	/// </summary>
	public int totalSpentDaily, totalIncomeDaily, totalMoneyDaily, workers, happiness, CompanySize;

	public int money = 10000;

	/// <summary>
	/// ResearchHeight indexes the height array. Every entry from 0 up to it gets enabled, so the
	/// array needs at least ResearchHeight + 1 elements. The other three research levels are only
	/// counted.
	/// </summary>
	public int ResearchHeight = 1;
	public int ResearchDecorations = 1;
	public int ResearchEmployees = 1;
	public int ResearchBuildings = 1;
	public AudioSource player;
	public HSController scoreSystem;
	public SteamData SteamProgress;
	public colorTheme companyColors;
	public GameObject[] height;
	public HighScore score;
	public loanSystem loans;
	public bool isLoaning;
	public GameObject moneyWindow,bankruptWindow, workerWindow,robotWindow,saveMeButton,funnyCarPeople,musicButton,defendButton,employeeContent,danceLightImage,policeCar,ambulance,fireTruck,weirdGuyJoey;
	/// <summary>
	/// almostBankrupt makes the bankrupt window open once per dip below -200 rather than on every
	/// frame. MusicStatus flips music, and that flag gates the automatic music button clicks.
	/// </summary>
	bool almostBankrupt, music = true;
	public GameObject[] robotSpawn;

	// Use this for initialization
	void Start () {

		// Loads epic mode
		if (PlayerPrefs.GetInt("CompanyMode") == 2) {
			for (int i = 0; i < backgrounds.Length; i++) {
				backgrounds[i].color = new Color(1,0,0);
			}
			policeCar.SetActive(true);
			ambulance.SetActive(true);
			fireTruck.SetActive(true);
			defendButton.SetActive(true);
			player.clip = epic_mode_music;
			player.Play();
		}
			
		// Laods all saved data
		if (PlayerPrefs.HasKey ("CompanyMoney")) {
			money = PlayerPrefs.GetInt("CompanyMoney");
		}
		if (PlayerPrefs.HasKey ("SavedCompanyFromDeath")) {
			saveMeButton.SetActive(false);
		}
		// The TotalWorkers key gates the read, but the count shown is CurrentWorkers. TotalWorkers
		// only ever grows in AddWorker, while CurrentWorkers follows both hires and removals.
		if (PlayerPrefs.HasKey ("TotalWorkers")) {
			workers = PlayerPrefs.GetInt("CurrentWorkers");
			totalWorkers.text = workers.ToString();
		}
		if (PlayerPrefs.HasKey ("BusinessType")) {
			if (PlayerPrefs.GetInt("BusinessType") >= 2) {
				for (int i = 0; i < factoryPlates.Length; i++) {
					factoryPlates[i].SetActive(true);
				}
			}
		}
		if (PlayerPrefs.HasKey ("CompanySize")) {
			CompanySize = PlayerPrefs.GetInt("CompanySize");
			if (CompanySize > 0) {
				companyExpansion.SetActive(true);
			}
		}
		// Enables the saved height level and has every office rebuild to it; the loop further down
		// also enables all lower levels.
		if (PlayerPrefs.HasKey ("Research")) {
			ResearchHeight = PlayerPrefs.GetInt("Research");
			height[ResearchHeight].SetActive(true);
			PlayerPrefs.SetInt("Research",ResearchHeight);
			for(int i = 0; i < Offices.Count; i++)
			{
				Offices[i].GetComponent<building>().UpdateBuildHeight();
			}
		}
		companyName.text = PlayerPrefs.GetString ("CompanyName");
		companyColors.UpdateMoney ();

		// Restoring these when either key exists carries an unfinished day's totals over a reload,
		// and a missing one reads as 0.
		if (PlayerPrefs.HasKey ("TotalIncomeDaily") || PlayerPrefs.HasKey ("TotalSpentDaily")) {
			totalIncomeDaily = PlayerPrefs.GetInt("TotalIncomeDaily");
			totalSpentDaily = PlayerPrefs.GetInt("TotalSpentDaily");
		}

		// A negative balance shows in red; zero or more shows in white.
		if (money >= 0) {
			totalmoney.color = new Color (1, 1, 1);
			totalmoney.text = money.ToString ("$#,##0");
		} else if (money < 0) {
			totalmoney.color = new Color (1, 0.28f, 0.28f);
			totalmoney.text = money.ToString ("$#,##0");
		}
		// Example: ResearchHeight 2 enables height[0], height[1] and height[2].
		for (int i = 0; i < ResearchHeight + 1; i++) {
			height[i].SetActive(true);
		}

	}

	void Update()
	{
		// Below -200 the game-over slider gains 0.07 per frame, so going from 0 to 100 takes about
		// 1429 frames. Rising above -200 hides the window and empties the slider. At exactly -200
		// neither branch runs, so the slider neither fills nor resets.
		if (money < -200) {
			gameOverSlider.value += 0.07f;
			if (!almostBankrupt) {
				bankruptWindow.SetActive(true);
				almostBankrupt = true;
			}
		} else if (money > -200 && almostBankrupt) {
			bankruptWindow.SetActive(false);
			gameOverSlider.value = 0f;
			almostBankrupt = false;
		}
		// SendScores is called on every frame while the slider stays at or above 100.
		if (gameOverSlider.value >= 100) {
			scoreSystem.SendScores ();
		}
	}

	// Used to turn music off and on
	public void MusicStatus()
	{
		music = !music;
	}

	// Updates the happiness of workers
	public void UpdateHappiness()
	{
		// Sums each hired worker's happiness. The slider's maximum is 10 per worker, so three
		// workers give a maximum of 30.
		happiness = 0;
		for (int i = 0; i < hiredWorkers.Count; i++) {
			happiness = happiness + hiredWorkers[i].GetComponent<worker>().happiness;
		}
		if (hiredWorkers.Count > 0) {
			happySlider.value = happiness;
		}else{
			happySlider.value = 0;
		}
	}

	// Updates office
	public void UpdateCompany()
	{
		// Repeats the factory plate and expansion checks from Start, so changes to BusinessType or
		// CompanySize take effect without a reload. Nothing here turns them back off.
		if (PlayerPrefs.HasKey ("BusinessType")) {
			if (PlayerPrefs.GetInt("BusinessType") >= 2) {
				for (int i = 0; i < factoryPlates.Length; i++) {
					factoryPlates[i].SetActive(true);
				}
			}
		}
		if (PlayerPrefs.HasKey ("CompanySize")) {
			CompanySize = PlayerPrefs.GetInt("CompanySize");
			if (CompanySize > 0) {
				companyExpansion.SetActive(true);
			}
		}
	}

	// Adds Money
	public void AddMoney(int amount)
	{
		// Counts toward the day's income and adds 10 score points per call, whatever the amount.
		money = money + amount;	
		score.AddScore (10);
		companyColors.UpdateMoney ();
		totalIncomeDaily = totalIncomeDaily + amount;
		totalmoney.text = money.ToString ("$#,##0");

		PlayerPrefs.SetInt ("CompanyMoney", money);
		PlayerPrefs.SetInt ("TotalIncomeDaily", totalIncomeDaily);

		SteamProgress.UpdateStats ("totalMoney", money);

		// The label text is read as the button's current state. If it reads MUSIC OFF and the
		// music flag is on, a simulated click is sent.
		if (musicButton.transform.GetChild (0).GetComponent<Text> ().text == "MUSIC OFF") {
			if (music) {
				musicButton.GetComponent<Button> ().onClick.Invoke ();
			}
		}

		// Random.Range with ints excludes the upper bound, so each payment has a 1 in 10 chance to
		// send the traffic cars when they are not already shown.
		if (Random.Range (0, 10) == 5) {
			if (!funnyCarPeople.activeSelf) {
				funnyCarPeople.GetComponent<traffic>().SetActive();
			}
		}

		// At exactly 0 neither branch runs, so the label keeps its previous colour.
		if (money > 0) {
			totalmoney.color = new Color (1, 1, 1);
		} else if (money < 0) {
			totalmoney.color = new Color (1, 0.28f, 0.28f);
		}

	}

	// Adds loan
	public void AddLoan(int amount)
	{
		// Loan money raises the balance, but unlike AddMoney it is not counted in the day's income
		// and earns no score.
		money = money + amount;
		companyColors.UpdateMoney ();
		totalmoney.text = money.ToString ("$#,##0");
		PlayerPrefs.SetInt("CompanyMoney", money);

		SteamProgress.UpdateStats ("totalMoney", money);

		if (money > 0) {
			totalmoney.color = new Color (1, 1, 1);
		} else if (money < 0) {
			totalmoney.color = new Color (1, 0.28f, 0.28f);
		}
	}

	// Pays back loan
	public void payLoan(int amount)
	{
		// Repayments count toward the day's spending, so they lower the net figure in the daily
		// report.
		money = money - amount;
		totalSpentDaily = totalSpentDaily + amount;
		companyColors.UpdateMoney ();
		totalmoney.text = money.ToString ("$#,##0");
		PlayerPrefs.SetInt("CompanyMoney", money);
		PlayerPrefs.SetInt ("TotalSpentDaily", totalSpentDaily);

		SteamProgress.UpdateStats ("totalMoney", money);

		if (money > 0) {
			totalmoney.color = new Color (1, 1, 1);
		} else if (money < 0) {
			totalmoney.color = new Color (1, 0.28f, 0.28f);
		}
	}

	// Buys stuff (only ingame)
	public void buy(int amount)
	{
		// The balance may go negative, and Update starts the bankruptcy countdown once it falls
		// below -200.
		money = money - amount;
		totalSpentDaily = totalSpentDaily + amount;
		companyColors.UpdateMoney ();
		totalmoney.text = money.ToString ("$#,##0");
		PlayerPrefs.SetInt("CompanyMoney", money);
		PlayerPrefs.SetInt ("TotalSpentDaily", totalSpentDaily);

		SteamProgress.UpdateStats ("totalMoney", money);

		if (money > 0) {
			totalmoney.color = new Color (1, 1, 1);
		} else if (money < 0) {
			totalmoney.color = new Color (1, 0.28f, 0.28f);
		}
	}

	// Shows the daily report
	public void showDailyWindow()
	{
		// Loan repayment runs before the report figures are read.
		if (isLoaning) {
			loans.payBack();
		}
		if (PlayerPrefs.GetInt ("CompanyMode") == 2) {
			if (player.clip != epic_mode_music) {
				player.clip = epic_mode_music;
			}
		}
		spentMoney.text = "- " + totalSpentDaily.ToString("$#,##0");
		// Example: income 500 and spending 800 give -300, shown in red. A positive net turns green
		// and adds 150 score, and exactly 0 leaves the colour unchanged.
		totalMoneyDaily = totalIncomeDaily - totalSpentDaily;
		incomeMoney.text = totalIncomeDaily.ToString ("$#,##0");
		totalMoneyDailyText.text = totalMoneyDaily.ToString ("$#,##0");
		SteamProgress.UpdateStats ("income",totalMoneyDaily);

		if (totalMoneyDaily > 0) {
			totalMoneyDailyText.color = new Color(0.38f,1,0.38f);
			score.AddScore(150);
		}else if (totalMoneyDaily < 0) {
			totalMoneyDailyText.color = new Color(1, 0.28f, 0.28f);
		}

		// A robot spawns one day in three; of those, one in three uses robotSpawn[0] and the rest
		// use robotSpawn[1].
		if (Random.Range (0, 3) == 2) {
			if(Random.Range(0,3) == 1){
				robotSpawn[0].GetComponent<robotSpawn>().SpawnRobot();
			}else{
				robotSpawn[1].GetComponent<robotSpawn>().SpawnRobot();
			}
		}

		moneyWindow.SetActive(true);
		// The window closes itself after 15 seconds unless it was closed earlier.
		Invoke ("CloseDailyWindow", 15);

	}

	/// <summary>
	/// Scheduled from CloseDailyWindow to put the epic track back after an attack.
	/// </summary>
	void StopAttack()
	{
		player.clip = epic_mode_music;
		player.Play();
	}

	public void CloseDailyWindow()
	{
		// The activeSelf check stops a second call, such as the scheduled one after a manual
		// close, from resetting the totals or rolling events again.
		if (moneyWindow.activeSelf) {
			moneyWindow.SetActive(false);
			PlayerPrefs.DeleteKey("TotalIncomeDaily");
			PlayerPrefs.DeleteKey("TotalSpentDaily");
			totalIncomeDaily = 0;
			totalSpentDaily = 0;

			// In epic mode the car event has a 1 in 4 chance; otherwise it needs at least 8
			// workers and a 1 in 3 chance. Either way it is skipped while the car's AudioSource is
			// enabled, and the music button is clicked if its label reads MUSIC ON.
			if (PlayerPrefs.GetInt("CompanyMode") == 2) {
				if (Random.Range(1,5) == 2) {
					if (!weirdGuyJoey.GetComponent<AudioSource>().enabled) {
						weirdGuyJoey.GetComponent<weirdGuyCar>().TriggerAttack();
						if (musicButton.transform.GetChild (0).GetComponent<Text> ().text == "MUSIC ON") {
							if (music) {
								musicButton.GetComponent<Button> ().onClick.Invoke ();
							}
						}
					}
				}
			
			}else if (workers >= 8 && Random.Range(1,4) == 2 && !weirdGuyJoey.GetComponent<AudioSource>().enabled) {
				weirdGuyJoey.GetComponent<weirdGuyCar>().TriggerAttack();
				if (musicButton.transform.GetChild (0).GetComponent<Text> ().text == "MUSIC ON") {
					if (music) {
						musicButton.GetComponent<Button> ().onClick.Invoke ();
					}
				}
			}

			// UFOs come with a 1 in 5 chance; failing that, dinosaurs come with a 1 in 4 chance.
			if (PlayerPrefs.GetInt ("CompanyMode") == 2) {
				if (Random.Range(0,5) == 3) {
					// The loop bound is re-rolled on every pass, so at least one and at most four
					// UFOs appear, with low counts the most likely.
					for (int i = 0; i < Random.Range(1,5); i++) {
						GameObject attack = (GameObject)Instantiate(Resources.Load("Attacks/ufo"),ufoSpawns[Random.Range(0,ufoSpawns.Length)].transform.position,Quaternion.identity);
						// Each UFO gets a random yaw of 0 to 49 degrees.
						attack.transform.rotation = Quaternion.Euler(0,Random.Range(0,50),0);
					}
					if (musicButton.transform.GetChild (0).GetComponent<Text> ().text == "MUSIC OFF") {
						if (music) {
							musicButton.GetComponent<Button> ().onClick.Invoke ();
						}
					}
					player.clip = ufo_music;
					player.Play ();
					// StopAttack fires after 25 to 34 seconds to bring back the epic track; the
					// dinosaur branch waits 35 to 44.
					Invoke("StopAttack",Random.Range(25,35));
				} else if (Random.Range(0,4) == 2) {
					// Uses the same re-rolled bound, giving one to three dinosaurs, each at a
					// random spawn point.
					for (int i = 0; i < Random.Range(1,4); i++) {
						Instantiate(Resources.Load("Attacks/Dinosaur"),dinoSpawns[Random.Range(0,dinoSpawns.Length)].transform.position,Quaternion.identity);
					}
					if (musicButton.transform.GetChild (0).GetComponent<Text> ().text == "MUSIC OFF") {
						if (music) {
							musicButton.GetComponent<Button> ().onClick.Invoke ();
						}
					}
					player.clip = dinosaur_music;
					player.Play ();
					Invoke("StopAttack",Random.Range(35,45));
				}
			}
		}
	}

	public void LoadWorkers(GameObject worker)
	{
		// Loads hired workers
		hiredWorkers.Add (worker);

		// Creates the worker's info row and parents it under employeeContent. The slider maximum
		// then becomes 10 per hired worker, so 4 workers give 40.
		GameObject employee = (GameObject)GameObject.Instantiate (Resources.Load ("Menu/employeeInfo"), employeeContent.transform.position, Quaternion.identity);
		employee.GetComponent<employeeInfo> ().loadInfo (worker);
		employee.transform.parent = employeeContent.transform;

		happySlider.maxValue = (10 * hiredWorkers.Count);
		workerList.Add (employee);
		UpdateHappiness();

	}

	public void AddWorker()
	{
		workers++;
		score.AddScore (2);
		UpdateHappiness();
		totalWorkers.text = workers.ToString ();
		// This maximum follows the workers count and overwrites the value LoadWorkers derives from
		// hiredWorkers; whichever runs last sets it.
		happySlider.maxValue = (10 * workers);
		PlayerPrefs.SetInt ("TotalWorkers",PlayerPrefs.GetInt("TotalWorkers") + 1);
		PlayerPrefs.SetInt ("CurrentWorkers",workers);
		SteamProgress.UpdateStats ("workers", workers);
	}

	public void RemoveWorker()
	{
		workers--;
		// Losing a worker costs 25 score, against 2 gained per hire.
		score.AddScore (-25);
		UpdateHappiness();
		totalWorkers.text = workers.ToString ();
		happySlider.maxValue = (10 * workers);
		PlayerPrefs.SetInt ("CurrentWorkers",workers);
		SteamProgress.UpdateStats ("workers", workers);

	}

	public void research(string type)
	{
		// Height research enables the next height level and rebuilds every office to it, so height
		// needs an element at the new index. Other types only raise their counters, and unknown
		// strings do nothing.
		if (type == "ResearchHeight") {
			ResearchHeight++;
			height[ResearchHeight].SetActive(true);
			PlayerPrefs.SetInt("Research",ResearchHeight);
			for(int i = 0; i < Offices.Count; i++)
			{
				Offices[i].GetComponent<building>().UpdateBuildHeight();
			}
		}else if (type == "ResearchDecorations") {
			ResearchDecorations++;
		}else if (type == "ResearchEmployees") {
			ResearchEmployees++;
		}else if (type == "ResearchBuildings") {
			ResearchBuildings++;
		}
	}

	// Buys another life
	public void SaveCompany()
	{
			// Start hides the save-me button whenever this key exists, so the offer appears once
			// per save.
			PlayerPrefs.SetInt("SavedCompanyFromDeath",1);
	}

	// Opens Game over screen
	public void GameOver()
	{
		SceneManager.LoadScene ("gameover");
	}
}
