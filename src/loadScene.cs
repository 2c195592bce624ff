/*
 * Handles main menu and game-over buttons. It loads scenes, clears saved data on game over, stores
 * the brutal mode flag and the company name in PlayerPrefs, and recolours labels on hover and
 * toggle. A saved CompanyName decides both the continue label in Start and where enterStart leads,
 * and the "gameover" scene name routes Click to score posting instead of a scene load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class loadScene : MonoBehaviour {

    public HSController scoreSystem;
    public string scene;
    public bool gameOver = false;
    public bool continueButton = false;

    bool brutalMode;

    void Start() {
        // The relabelled button matches enterStart, which skips to the "game" scene whenever a
        // company name is saved.
        if (continueButton == true && PlayerPrefs.HasKey("CompanyName")) {
            transform.GetChild(0).GetComponent<Text>().text = "CONTINUE GAME";
        }
    }

    public void ChangeScene() {
        SceneManager.LoadScene(scene);

    }

    public void Click() {
        if (gameOver == true) {
            PlayerPrefs.DeleteAll();
        }
        // For "gameover" no scene is loaded here; SendScores posts the score and then calls
        // GameOver.
        if (scene == "gameover") {
            scoreSystem.SendScores();
        } else {
            SceneManager.LoadScene(scene);
        }
    }

    public void enterStart() {
        if (!PlayerPrefs.HasKey("CompanyName")) {
            SceneManager.LoadScene(scene);
        } else {
            SceneManager.LoadScene("game");
        }
    }

    /// <summary>
    /// Only a toggle that is switching on flips brutalMode, which is saved as 1 or 0 under
    /// BrutalMode. Switching off leaves it unchanged.
    /// </summary>
    public void switchMode(Toggle button) {
        if (button.isOn) {
            brutalMode = !brutalMode;
            if (brutalMode) {
                PlayerPrefs.SetInt("BrutalMode", 1);
            } else {
                PlayerPrefs.SetInt("BrutalMode", 0);
            }
        }
    }

    public void changeTextColor1(Toggle button) {
        if (button.isOn) {
            // The toggle's second child holds its label: white when on, dark grey when off (0.196
            // per channel, about 50 of 255).
            button.transform.GetChild(1).GetComponent<Text>().color = new Color(1, 1, 1);
        } else {
            button.transform.GetChild(1).GetComponent<Text>().color = new Color(0.196f, 0.196f, 0.196f);
        }
    }

    public void changeTextColor2(Toggle button) {
        if (button.isOn) {
            button.transform.GetChild(1).GetComponent<Text>().color = new Color(1, 1, 1);
        } else {
            button.transform.GetChild(1).GetComponent<Text>().color = new Color(0.196f, 0.196f, 0.196f);
        }
    }

    public void Quit() {
        Application.Quit();
    }

    public void enterTextColor(Text text) {
        text.color = new Color(1, 1, 1);
    }

    public void exitTextColor(Text text) {
        text.color = new Color(0.196f, 0.196f, 0.196f);
    }

    public void setCompanyName(Text name) {

        // Names outside the listed set are saved as typed. Each listed name, including a single
        // space, is saved as a fixed replacement instead.
        if (name.text != " " && name.text != "Incorp Inc" && name.text != "A button company" && name.text != "Stupid company" && name.text != "A sexy company" && name.text != "The company" && name.text != "My company") {
            PlayerPrefs.SetString("CompanyName", name.text);
        } else if (name.text == " ") {
            PlayerPrefs.SetString("CompanyName", "The space company");
        } else if (name.text == "Incorp Inc") {
            PlayerPrefs.SetString("CompanyName", "THE SECRET CODE IS 12345");
        } else if (name.text == "A button company") {
            PlayerPrefs.SetString("CompanyName", "A more than a button company");
        } else if (name.text == "Stupid company") {
            PlayerPrefs.SetString("CompanyName", "The company with the worst name ever");
        } else if (name.text == "A sexy company") {
            PlayerPrefs.SetString("CompanyName", "No chicks company");
        } else if (name.text == "The company") {
            PlayerPrefs.SetString("CompanyName", "The one armed man's company.");
        } else if (name.text == "My company") {
            PlayerPrefs.SetString("CompanyName", "It's a trap!");
        }

    }
}
