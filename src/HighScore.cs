/*
 * Shows and persists a running score through PlayerPrefs. Start either fills the menu label with
 * the stored best, preferring "HighScore" over "CurrentHighScore", or shows the restored
 * "CompanyScore" in the in-game label. AddScore then grows that score, saves it and raises the
 * best.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighScore : MonoBehaviour
{
    public Text scoreText;
    public Text highScoreText;
    public bool highScoreMenu;
    private int score = 0;
	// Use this for initialization
	void Start ()
    {
        // The menu reads CurrentHighScore only when no HighScore key exists yet.
        if (PlayerPrefs.HasKey("HighScore") && highScoreMenu == true)
            highScoreText.text = "POINTS: "+PlayerPrefs.GetInt("HighScore").ToString();
        else if (PlayerPrefs.HasKey("CurrentHighScore") && PlayerPrefs.HasKey("HighScore") == false && highScoreMenu == true)
            highScoreText.text = "POINTS: " + PlayerPrefs.GetInt("CurrentHighScore").ToString();

        if (PlayerPrefs.HasKey("CompanyScore"))
            score = PlayerPrefs.GetInt("CompanyScore");

        if (highScoreMenu == false)
            scoreText.text = score.ToString("#,##0");

    }

    public void AddScore(int amount)
    {
        // Once score is negative it stays frozen: amounts are no longer added or saved, though the
        // label still refreshes.
        if (score >= 0)
        {
            score += amount;
            PlayerPrefs.SetInt("CompanyScore", score);
        }
        scoreText.text = score.ToString("#,##0");
        // While no HighScore key exists, each call overwrites CurrentHighScore with the present
        // score without comparing.
        if (PlayerPrefs.HasKey("HighScore") && score > PlayerPrefs.GetInt("HighScore"))
            PlayerPrefs.SetInt("HighScore", score);
        else if (PlayerPrefs.HasKey("HighScore") == false)
            PlayerPrefs.SetInt("CurrentHighScore", score);
    }
}
