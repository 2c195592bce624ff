/*
 * Drives a two-stage business progress panel from the company level and a saved business type.
 * Start reads the level from the research component on the same object and the type from the
 * PlayerPrefs key "BusinessType", then draws the panel. updateProgress redraws it for a level
 * passed in by the caller. UpgradeBusiness raises the type to at most 2, saves it and redraws.
 * Type 1 fills stage one over levels 0 to 5; type 2 unlocks the factory, crane and worker buttons
 * and the train light, and fills stage two over levels 5 to 10.
 */
using UnityEngine;
using UnityEngine.UI;

public class businessProgress : MonoBehaviour {

    public GameObject businessWindow;
    public GameObject TrainLight;
    public GameObject buttonTypeText;
    public GameObject buttonMainText;
    public GameObject boxTypeText;
    public GameObject boxLevelText;
    public GameObject boxMainText;
    public Button FactoryButton;
    public Button FactoryWorkerButton;
    public Button PaperFactoryButton;
    public Button CraneButton;
    public Button TruckGarageButton;
    public Button PlantageButton;
    public Image progress1;
    public Image progress2;
    public Image progress3;
    int businessLevel;
    /// <summary>
    /// Type 1 is the starting stage; UpgradeBusiness raises it to 2 and never higher.
    /// </summary>
    int businessType =1;
    /// <summary>
    /// Starts false, so the first OpenCloseWindow call shows the window.
    /// </summary>
    bool openedWindow;

    // Use this for initialization
    void Start () {

        businessLevel = GetComponent<research>().companyLevel;

        // Without a saved key the field keeps its default of 1.
        if(PlayerPrefs.HasKey("BusinessType"))
            businessType = PlayerPrefs.GetInt("BusinessType");

        // At level 5 or more, type 1 makes the stage-two button clickable, while type 2 turns its
        // Button component off.
        if (businessLevel >= 5 && businessType == 1)
            progress2.GetComponent<Button>().interactable = true;

        else if (businessLevel >= 5 && businessType == 2)
            progress2.GetComponent<Button>().enabled = false;

        // Level 10 is where the stage-two fill reaches 1, so the box label reads FINISHED from
        // there on.
        if (businessLevel >= 10)
            boxMainText.GetComponent<Text>().text = "FINISHED";

        if (businessType == 1)
        {
            if (businessLevel >= 1)
            {
                // Equals level / 5: level 3 gives 0.6, and level 5 or more gives 1 or above, a
                // full bar.
                progress1.fillAmount = 1f / (5f / businessLevel);
                buttonTypeText.SetActive(false);
                buttonMainText.SetActive(true);
            }
            else
            {
                buttonTypeText.SetActive(true);
                buttonMainText.SetActive(false);
                progress1.fillAmount = 0;
            }
        }
        else if(businessType == 2)
        {
            FactoryButton.interactable = true;
            CraneButton.interactable = true;
            FactoryWorkerButton.interactable = true;
            TrainLight.SetActive(true);
            buttonMainText.SetActive(true);
            // Once type 2 is reached, stage one's label reads FINISHED whatever the level.
            buttonMainText.GetComponent<Text>().text = "FINISHED";

            if(businessLevel >= 5){
                // Equals (level - 5) / 5: level 7 gives 0.4 and level 10 gives 1. At level 5 the
                // inner float division is 5 / 0, which is infinity, so the fill is 0.
                progress2.fillAmount = 1f / (5f / (businessLevel - 5));
                boxLevelText.SetActive(false);
                boxTypeText.SetActive(false);
                boxMainText.SetActive(true);
            }
            else{
                boxTypeText.SetActive(true);
                boxMainText.SetActive(false);
                progress2.fillAmount = 0;
            }
        }
    }

    /// <summary>
    /// Redraws the panel for the given level, using the type read in Start or set by
    /// UpgradeBusiness. Unlike Start, it whitens the stage-two image when that stage becomes
    /// clickable. For type 2 it leaves the stage-two Button component's enabled flag as it is and
    /// does not activate buttonMainText.
    /// </summary>
    public void updateProgress(int level)
    {
        businessLevel = level;

        if (businessLevel >= 5 && businessType == 1)
        {
            progress2.color = new Color(1, 1, 1);
            progress2.GetComponent<Button>().interactable = true;
        }

        if (businessLevel >= 10)
            boxMainText.GetComponent<Text>().text = "FINISHED";

        if (businessType == 1)
        {
            if (businessLevel >= 1)
            {
                progress1.fillAmount = 1f / (5f / businessLevel);
                buttonTypeText.SetActive(false);
                buttonMainText.SetActive(true);
            }
            else
            {
                buttonTypeText.SetActive(true);
                buttonMainText.SetActive(false);
                progress1.fillAmount = 0;
            }
        }
        else if (businessType == 2)
        {
            FactoryButton.interactable = true;
            CraneButton.interactable = true;
            FactoryWorkerButton.interactable = true;
            TrainLight.SetActive(true);
            buttonMainText.GetComponent<Text>().text = "FINISHED";

            if (businessLevel >= 5)
            {
                progress2.fillAmount = 1f / (5f / (businessLevel - 5));
                boxLevelText.SetActive(false);
                boxTypeText.SetActive(false);
                boxMainText.SetActive(true);
            }
            else
            {
                boxTypeText.SetActive(true);
                boxMainText.SetActive(false);
                progress2.fillAmount = 0;
            }
        }
    }

    public void OpenCloseWindow()
    {
        openedWindow = !openedWindow;
        businessWindow.SetActive(openedWindow);
    }
    /// <summary>
    /// Unlike OpenCloseWindow, this always hides the window and clears the flag, so the next toggle
    /// opens it.
    /// </summary>
    public void CloseWindow()
    {
        openedWindow = false;
        businessWindow.SetActive(openedWindow);
    }

    /// <summary>
    /// Re-reads the level from the research component. When the type is already 2 it is not raised
    /// again, but the type-2 branch still runs, including the resources UpdateCompany call.
    /// </summary>
    public void UpgradeBusiness()
    {
        businessLevel = GetComponent<research>().companyLevel;

        if (businessType < 2)
        {
            businessType++;
            PlayerPrefs.SetInt("BusinessType", businessType);
        }

        if (businessType == 1)
        {
            if (businessLevel >= 1)
            {
                progress1.fillAmount = 1f / (5f / businessLevel);
                buttonTypeText.SetActive(false);
                buttonMainText.SetActive(true);
            }
            else
            {
                buttonTypeText.SetActive(true);
                buttonMainText.SetActive(false);
                progress1.fillAmount = 0;
            }
        }
        else if (businessType == 2)
        {
            FactoryButton.interactable = true;
            CraneButton.interactable = true;
            FactoryWorkerButton.interactable = true;
            TrainLight.SetActive(true);
            GetComponent<resources>().UpdateCompany();
            buttonMainText.GetComponent<Text>().text = "FINISHED";

            if (businessLevel >= 5)
            {
                progress2.fillAmount = 1f / (5f / (businessLevel - 5));
                // Turns the stage-two Button component off, as Start does for a saved type 2 at
                // level 5 or more.
                progress2.GetComponent<Button>().enabled = false;
                boxLevelText.SetActive(false);
                boxTypeText.SetActive(false);
                boxMainText.SetActive(true);
            }
            else
            {
                boxTypeText.SetActive(true);
                boxMainText.SetActive(false);
                progress2.fillAmount = 0;
            }
        }
    }
}
