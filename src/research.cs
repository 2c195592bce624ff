/*
 * Runs three timed research tracks: company level, company size and build height. Each track has a
 * counter that Update raises by one per frame while its flag is set, and AddUpgradePoints can add
 * more. An upgrade method sets the flag, shows the slider and marks the track in PlayerPrefs.
 * Update then saves the counter every frame, and when it reaches its threshold it applies the
 * result, relabels the button and deletes the key. Start reads those keys to resume unfinished
 * tracks, and rebuilds the buttons and the level sign from saved levels and the resources
 * component. The researching flag stays set until all three tracks are idle.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
              

public class research : MonoBehaviour {
	public GameObject upgradeSign;
	public GameObject companyWindow;
	public GameObject researchAlert;
	public loanSystem loanWindow;
	public ParticleSystem fireworks;
	public resources player;
	public Text level;
	/// <summary>
	/// heightLevel is set in Start to player.ResearchHeight + 1 and multiplies the height research
	/// threshold in Update.
	/// </summary>
	public int companyLevel, companySizeLevel, heightLevel;
	public Slider companyResearchSlider, companySizeResearchSlider, heightResearchSlider;
	public Button companyButton, sizeButton, heightButton;
	public bool openedWindow;
	public bool upgradingCompany,upgradingCompanySize;
	public bool researching;
	public bool upgradingHeight;
	/// <summary>
	/// Progress counters, 0 when a track is idle; Update compares them with each track's threshold.
	/// </summary>
	int companyResearchTimer, companySizeResearchTimer, heightResearchTimer;
	// Use this for initialization
	void Start () {
		// Each upgrade method writes 1 to its key, so the saved timer is read before the call;
		// read after it, restored progress would drop back to 1.
		if (PlayerPrefs.HasKey ("UpgradingCompany")) {
			companyResearchTimer = PlayerPrefs.GetInt("UpgradingCompany");
			upgradeCompany();
		}
		if (PlayerPrefs.HasKey ("UpgradingCompanySize")) {
			companySizeResearchTimer = PlayerPrefs.GetInt("UpgradingCompanySize");
			upgradeCompanySize();
		}
		if (PlayerPrefs.HasKey ("UpgradingHeight")) {
			heightResearchTimer = PlayerPrefs.GetInt("UpgradingHeight");
			upgradeHeight();
		}
		if (PlayerPrefs.HasKey ("CompanyLevel")) {
			companyLevel = PlayerPrefs.GetInt ("CompanyLevel");
			level.text = "LEVEL " + companyLevel.ToString();
		}
		companySizeLevel = player.CompanySize;
		// heightLevel runs one ahead of ResearchHeight: ResearchHeight 0 gives heightLevel 1 and a
		// 3000-tick height research.
		heightLevel = player.ResearchHeight+1;
		if (player.ResearchHeight > 2) {
			heightButton.interactable = false;
			heightButton.transform.GetChild(1).GetComponent<Text>().text = "ALL UNLOCKED";
		}
		// Size has a single step, so any CompanySize above 0 locks the button.
		if (player.CompanySize > 0) {
				sizeButton.interactable = false;
				sizeButton.transform.GetChild(1).GetComponent<Text>().text = "ALL UNLOCKED";
			}
		// While a resumed company upgrade runs, neither branch applies, so the UPGRADING label set
		// by upgradeCompany stays.
		if (companyLevel < 10 && !upgradingCompany) {
			companyButton.transform.GetChild(1).GetComponent<Text>().text = "UPGRADE COMPANY";
			companyButton.interactable = true;
		} else if (companyLevel >= 10) {
			companyButton.transform.GetChild(1).GetComponent<Text>().text = "ALL UNLOCKED";
			companyButton.interactable = false;
		}
		
		// The sign appears only from level 1. Levels 1 to 12 each pick a message, and any other
		// level keeps the sign's current message text; children 0, 1 and 2 hold name, message and
		// level.
		if (companyLevel >= 1) { 
			if(!upgradeSign.transform.parent.gameObject.activeSelf){
				upgradeSign.transform.parent.gameObject.SetActive(true);
			}
			upgradeSign.transform.GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetString("CompanyName");
			if(companyLevel == 1){
	            upgradeSign.transform.GetChild(1).GetComponent<Text>().text = "The first steps..";
			}else if(companyLevel == 2){
				upgradeSign.transform.GetChild(1).GetComponent<Text>().text = "Everything is working great!";
			}else if(companyLevel == 3){
				upgradeSign.transform.GetChild(1).GetComponent<Text>().text = "This company is unstoppable!";
			}else if(companyLevel == 4){
				upgradeSign.transform.GetChild(1).GetComponent<Text>().text = "The biggest and the baddest";
			}else if(companyLevel == 5){
				upgradeSign.transform.GetChild(1).GetComponent<Text>().text = PlayerPrefs.GetString("CompanyName") + " is the best company ever";
			}else if(companyLevel == 6){
				upgradeSign.transform.GetChild(1).GetComponent<Text>().text = PlayerPrefs.GetString("CompanyName") + " just keeps going!";
			}else if(companyLevel == 7){
				upgradeSign.transform.GetChild(1).GetComponent<Text>().text = PlayerPrefs.GetString("CompanyName") + " has angry workers!";
			}else if(companyLevel == 8){
				upgradeSign.transform.GetChild(1).GetComponent<Text>().text = PlayerPrefs.GetString("CompanyName") + " is soon going bankrupt!";
			}else if(companyLevel == 9){
				upgradeSign.transform.GetChild(1).GetComponent<Text>().text = PlayerPrefs.GetString("CompanyName") + " is almost at level 10!";
			}else if(companyLevel == 10){
				upgradeSign.transform.GetChild(1).GetComponent<Text>().text = PlayerPrefs.GetString("CompanyName") + " has taken over the world!";
			}else if(companyLevel == 11){
				upgradeSign.transform.GetChild(1).GetComponent<Text>().text = "We should focus on not going bankrupt.";
			}else if(companyLevel == 12){
				upgradeSign.transform.GetChild(1).GetComponent<Text>().text = "The person in charge of this company is mad.";
			}
			upgradeSign.transform.GetChild(2).GetComponent<Text>().text = "LEVEL " + companyLevel.ToString();
		}
		// This block runs last, so its labels override the height labels set above, including a
		// resumed UPGRADING label. Outside CompanyMode 2, height locks at ResearchHeight 2; in
		// mode 2, any non-negative ResearchHeight marks it NOT AVAILABLE.
		if (PlayerPrefs.GetInt ("CompanyMode") != 2) {
				if (player.ResearchHeight >= 2) {
						heightButton.transform.GetChild (1).GetComponent<Text> ().text = "ALL UNLOCKED";
						heightButton.interactable = false;
				}
		} else {
				if (player.ResearchHeight >= 0) {
						heightButton.transform.GetChild (1).GetComponent<Text> ().text = "NOT AVAILABLE";
						heightButton.interactable = false;
				}
		}
				
	}
	
	// Update is called once per frame
	void Update () {
		// Counters advance once per frame, so the real duration of a track depends on frame rate.
		if (upgradingCompany) {
			companyResearchTimer++;
			// The threshold grows with level: 6000 at companyLevel 0 and 24000 at level 3. The
			// slider maximum is recomputed each frame because completion changes companyLevel.
			companyResearchSlider.maxValue = 6000 * (companyLevel+1);
			companyResearchSlider.value = companyResearchTimer;
			// Saved every frame so that Start can resume from this value after a restart.
			PlayerPrefs.SetInt("UpgradingCompany",companyResearchTimer);
			if(companyResearchTimer >= 6000 * (companyLevel+1))
			{
				companyResearchSlider.gameObject.SetActive(false);
				// The level is raised and saved before the sign, button and stats read it, so they
				// all show the new level.
				companyLevel += 1;
				PlayerPrefs.SetInt("CompanyLevel",companyLevel);
				if(!upgradeSign.transform.parent.gameObject.activeSelf){
					upgradeSign.transform.parent.gameObject.SetActive(true);
				}
				upgradeSign.transform.GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetString("CompanyName");
				if(companyLevel == 1){
					upgradeSign.transform.GetChild(1).GetComponent<Text>().text = "The first steps..";
				}else if(companyLevel == 2){
					upgradeSign.transform.GetChild(1).GetComponent<Text>().text = "Everything is working great!";
				}else if(companyLevel == 3){
					upgradeSign.transform.GetChild(1).GetComponent<Text>().text = "This company is unstoppable!";
				}else if(companyLevel == 4){
					upgradeSign.transform.GetChild(1).GetComponent<Text>().text = "The biggest and the baddest";
				}else if(companyLevel == 5){
					upgradeSign.transform.GetChild(1).GetComponent<Text>().text = PlayerPrefs.GetString("CompanyName") + " is the best company ever";
				}else if(companyLevel == 6){
					upgradeSign.transform.GetChild(1).GetComponent<Text>().text = PlayerPrefs.GetString("CompanyName") + " just keeps going!";
				}else if(companyLevel == 7){
					upgradeSign.transform.GetChild(1).GetComponent<Text>().text = PlayerPrefs.GetString("CompanyName") + " has angry workers!";
				}else if(companyLevel == 8){
					upgradeSign.transform.GetChild(1).GetComponent<Text>().text = PlayerPrefs.GetString("CompanyName") + " is soon going bankrupt!";
				}else if(companyLevel == 9){
					upgradeSign.transform.GetChild(1).GetComponent<Text>().text = PlayerPrefs.GetString("CompanyName") + " is almost at level 10!";
				}else if(companyLevel == 10){
					upgradeSign.transform.GetChild(1).GetComponent<Text>().text = PlayerPrefs.GetString("CompanyName") + " has taken over the world!";
				}else if(companyLevel == 11){
					upgradeSign.transform.GetChild(1).GetComponent<Text>().text = "Focus on not going bankrupt.";
				}else if(companyLevel == 12){
					upgradeSign.transform.GetChild(1).GetComponent<Text>().text = "The person in charge of this company is mad.";
				}
				if(companyLevel < 10){
					companyButton.transform.GetChild(1).GetComponent<Text>().text = "UPGRADE COMPANY";
					companyButton.interactable = true;
				}else{
					companyButton.transform.GetChild(1).GetComponent<Text>().text = "ALL UNLOCKED";
					companyButton.interactable = false;
				}
				// Deleting the key keeps Start from resuming an upgrade that has already finished.
				PlayerPrefs.DeleteKey("UpgradingCompany");
				upgradeSign.transform.GetChild(2).GetComponent<Text>().text = "LEVEL " + companyLevel.ToString();
				upgradeSign.transform.parent.GetComponent<AudioSource>().PlayOneShot(upgradeSign.transform.parent.GetComponent<AudioSource>().clip);
				
				// The new level goes to the SteamData and businessProgress components on this
				// object.
				GetComponent<SteamData>().UpdateStats("companyLevel",companyLevel);
				GetComponent<businessProgress>().updateProgress(companyLevel);
				level.text = "LEVEL " + companyLevel.ToString();
				fireworks.Play();
				loanWindow.RefreshLoan();
				companyButton.interactable = companyLevel < 10;
				// The upgrade methods never reset the counter, so zeroing it here makes the next
				// company upgrade start from 0.
				companyResearchTimer = 0;
				upgradingCompany = false;
			}
		}
		if (upgradingCompanySize) {
			companySizeResearchTimer++;
			companySizeResearchSlider.maxValue = 12000;
			companySizeResearchSlider.value = companySizeResearchTimer;
			PlayerPrefs.SetInt("UpgradingCompanySize",companySizeResearchTimer);
			// The threshold is fixed: 30 * 400 = 12000, the same as the slider maximum.
			if(companySizeResearchTimer >= 30 * 400)
			{
				companySizeResearchSlider.gameObject.SetActive(false);
				// CompanySize 1 is written to PlayerPrefs before resources.UpdateCompany runs
				// below.
				PlayerPrefs.SetInt("CompanySize",1);

				// This reads player.CompanySize before UpdateCompany is called. The lines after it
				// leave the button disabled and labelled ALL UNLOCKED whichever branch ran.
				if(player.CompanySize < 1){
					sizeButton.transform.GetChild(1).GetComponent<Text>().text = "EXPAND COMPANY";
					sizeButton.interactable = true;

				}else{
					sizeButton.transform.GetChild(1).GetComponent<Text>().text = "ALL UNLOCKED";
					sizeButton.interactable = false;
				}
				// The sound comes from the sign's parent and plays only when companyLevel is above
				// 0, the same condition under which Start shows the sign.
				if(companyLevel > 0){
					upgradeSign.transform.parent.GetComponent<AudioSource>().PlayOneShot(upgradeSign.transform.parent.GetComponent<AudioSource>().clip);
				}
				sizeButton.interactable = false;
				sizeButton.transform.GetChild(1).GetComponent<Text>().text = "ALL UNLOCKED";
				GetComponent<resources>().UpdateCompany();
				PlayerPrefs.DeleteKey("UpgradingCompanySize");
				companySizeResearchTimer = 0;

				upgradingCompanySize = false;
			}
		}
		if (upgradingHeight) {
			heightResearchTimer++;
			// The threshold is 3000 per heightLevel, so heightLevel 2 needs 6000 ticks.
			heightResearchSlider.maxValue = 3000 * heightLevel;
			heightResearchSlider.value = heightResearchTimer;
			PlayerPrefs.SetInt("UpgradingHeight",heightResearchTimer);
			if(heightResearchTimer >= 30 * 100 * heightLevel)
			{
								heightResearchSlider.gameObject.SetActive(false);
								// heightLevel rises before player.research, so the next height
								// research needs 3000 more ticks than this one.
								heightLevel++;
								player.research("ResearchHeight");
								// ResearchHeight is read after player.research, and the button is
								// offered again only while it is below 2.
								if (player.ResearchHeight < 2) {
										heightButton.transform.GetChild (1).GetComponent<Text> ().text = "UPRADE BUILDHEIGHT";
										heightButton.interactable = true;
								} else {
										heightButton.transform.GetChild (1).GetComponent<Text> ().text = "ALL UNLOCKED";
										heightButton.interactable = false;
								}
								PlayerPrefs.DeleteKey ("UpgradingHeight");
				heightResearchTimer = 0;
				upgradingHeight = false;
			}
		}
		// researching is cleared only once every track is idle; each upgrade method sets it again.
		if (upgradingHeight == false && upgradingCompany == false && upgradingCompanySize == false && researching == true) {
						researching = false;
				}

	}

	/// <summary>
	/// Starts the size track without touching its counter, which is 0 after a finished track or the
	/// value Start loaded when resuming. The 1 written here is overwritten by the counter on the
	/// next Update.
	/// </summary>
	public void upgradeCompanySize(){
		upgradingCompanySize = true;
		researching = true;
				sizeButton.interactable = false;
		sizeButton.transform.GetChild(1).GetComponent<Text>().text = "EXPANDING COMPANY..";
		companySizeResearchSlider.gameObject.SetActive(true);
		PlayerPrefs.SetInt("UpgradingCompanySize",1);
	}
	/// <summary>
	/// Same start pattern for the company track. The slider maximum is set by Update from
	/// companyLevel, not here.
	/// </summary>
	public void upgradeCompany(){
		upgradingCompany = true;
		researching = true;
		companyButton.interactable = false;
		companyButton.transform.GetChild(1).GetComponent<Text>().text = "UPGRADING COMPANY..";
		companyResearchSlider.gameObject.SetActive(true);
		PlayerPrefs.SetInt("UpgradingCompany",1);
	}
	/// <summary>
	/// Same start pattern for the height track. Start may relabel this button afterwards in
	/// CompanyMode 2 or when height is maxed.
	/// </summary>
	public void upgradeHeight(){
		upgradingHeight = true;
		researching = true;
		heightButton.interactable = false;
		heightButton.transform.GetChild(1).GetComponent<Text>().text = "UPGRADING HEIGHTLEVEL..";
		heightResearchSlider.gameObject.SetActive(true);
		PlayerPrefs.SetInt("UpgradingHeight",1);
	}
	/// <summary>
	/// Toggles the company window and hides the research alert each time it is toggled.
	/// </summary>
	public void OpenCloseWindow(){
		if (researchAlert.activeSelf) {
			researchAlert.SetActive(false);		
		}
		openedWindow = !openedWindow;
		companyWindow.SetActive (openedWindow);
	}
	/// <summary>
	/// Closes without toggling, keeping openedWindow in step with the window.
	/// </summary>
	public void CloseWindow(){
		openedWindow = false;
		companyWindow.SetActive (openedWindow);
	}

	/// <summary>
	/// Effort goes to company whenever it runs with at most one other track, else to height, else to
	/// size; with all three running, roughly one time in three it goes to company and size,
	/// otherwise to height.
	/// </summary>
	public void AddUpgradePoints(int value){
		// Example: with company and size running and height idle, this branch takes all the points
		// and size gets none. With height and size running and company idle, only height gains.
		if (upgradingCompany == true && (upgradingHeight == false || upgradingCompanySize == false)) {
			companyResearchTimer += value;
				} else if (upgradingHeight == true && upgradingCompany == false) {
						heightResearchTimer += value;
				} else if (upgradingCompanySize == true && upgradingCompany == false) {
			companySizeResearchTimer += value;
				}
		// With all three running, the branches above all fail. Random.Range with ints excludes 3,
		// so it returns 0, 1 or 2, and only 1 sends points to company and size.
		if (upgradingCompany == true && upgradingHeight == true && upgradingCompanySize == true) {
						if (UnityEngine.Random.Range (0, 3) == 1) {
								companyResearchTimer += value;
			companySizeResearchTimer += value;
						} else {
								heightResearchTimer += value;
						}
				}
	}
}
