/*
 * Downloads a newline-separated high score list, shows its first four entries as rows in
 * ScoreBoardPanel, and posts the stored company name and score with an MD5 hash of name, score and
 * secretKey. After posting, PostScores calls GameOver on the resources component, while
 * UpdateScores fetches the list again. GetScores keeps scoreBoard and loadedScoreBoard between
 * calls. The first fetch builds the rows, and later fetches rebuild them only when the top score
 * has changed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

using System.Text.RegularExpressions;

public class HSController : MonoBehaviour
{
    public GameObject ScoreBoardPanel;
    public GameObject multiplayerWindow;

    public List<GameObject> scoreBoard = new List<GameObject>();

    bool opened;
    /// <summary>
    /// Tells GetScores whether to build rows or to compare the current ones with a new fetch.
    /// </summary>
    bool loadedScoreBoard;
    string playerName;
    int playerScore;

    string secretKey = "YOUR_SECRET_KEY";
    public string addScoreURL = "http://scores.example/addscore.php?";
    public string highscoreURL = "http://scores.example/display.php";

    public void SendScores() {
        StartCoroutine(PostScores(PlayerPrefs.GetString("CompanyName"),PlayerPrefs.GetInt("CompanyScore")));
    }

    IEnumerator PostScores(string name, int score) {
        string hash = GetComponent<Md5SumScript>().Md5Sum(name + score + secretKey);
        string post_url = addScoreURL + "name=" + WWW.EscapeURL(name) + "&score=" + score + "&hash=" + hash;

        WWW hs_post = new WWW(post_url);
        yield return hs_post;

        if (hs_post.error != null) {
            print("There was an error posting the high score: " + hs_post.error);
        }

        // Runs even when the post failed; the error is only printed.
        GetComponent<resources>().GameOver();
    }

    IEnumerator UpdateScores(string name, int score) {
        string hash = GetComponent<Md5SumScript>().Md5Sum(name + score + secretKey);
        string post_url = addScoreURL + "name=" + WWW.EscapeURL(name) + "&score=" + score + "&hash=" + hash;

        WWW hs_post = new WWW(post_url);
        yield return hs_post;

        if (hs_post.error != null) {
            print("There was an error posting the high score: " + hs_post.error);
        }    

        StartCoroutine(GetScores());
    }

    IEnumerator GetScores() {
        WWW hs_get = new WWW(highscoreURL);
        yield return hs_get;

        if (hs_get.error != null) {
            print("There was an error getting the high score: " + hs_get.error);
        } else if (hs_get.text != "") {
            string[] scores = hs_get.text.Split('\n');

            for (int i = 0; i < scores.Length; i++) {

                if (i < 4 && !loadedScoreBoard) {

                   // A line like "Blue Team 450" gives the name "Blue Team" and the score 450,
                   // taken from the first run of letters and spaces and the first run of digits.
                   playerName = Regex.Match(scores[i], @"[a-zA-Z\s]+").Value.Trim();
                   string score = Regex.Match(scores[i], @"\d+").Value;
                   playerScore = int.Parse(score);
                   
                   GameObject row = Instantiate(Resources.Load("Multiplayer/scoreBoard"), ScoreBoardPanel.transform.position, Quaternion.identity) as GameObject;
                   row.transform.parent = ScoreBoardPanel.transform;
                   row.transform.localScale = new Vector3(1, 1, 1);
                   row.GetComponent<scoreBoard>().SetData(playerName, playerScore, i + 1);
                   scoreBoard.Add(row);                

                    // Loading ends after the fourth row, or at the last line of a shorter list.
                    if (i == 3 || i == scores.Length - 1) {
                        loadedScoreBoard = true;
                    }

                } else if (i == 0 && loadedScoreBoard) { 

                    string score = Regex.Match(scores[0], @"\d+").Value;
                    playerScore = int.Parse(score);

                    // On a later fetch only the first line is checked, against the score held by
                    // row 0.
                    if (scoreBoard[0].GetComponent<scoreBoard>().score != playerScore) {

                        for (int j = 0; j < scoreBoard.Count; j++) {
                            Destroy(scoreBoard[j]);
                        }
                        scoreBoard.Clear();

                        // A higher locally stored CompanyScore is posted, and UpdateScores fetches
                        // the list again once that post finishes.
                        if (PlayerPrefs.GetInt("CompanyScore") > playerScore) {
                            StartCoroutine(UpdateScores(PlayerPrefs.GetString("CompanyName"), PlayerPrefs.GetInt("CompanyScore")));
                        }

                        loadedScoreBoard = false;
                        // With i at -1 the loop restarts at 0 with loadedScoreBoard false, so
                        // every row is rebuilt from this same response. For example, a stored top
                        // score of 500 against a fetched 620 takes this path.
                        i = -1;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Opening starts a fetch; closing does not.
    /// </summary>
    public void OpenClose() {
        opened = !opened;
        multiplayerWindow.SetActive(opened);
        if (opened) {
            StartCoroutine(GetScores());
        }

    }

    public void CloseWindow() {
        opened = false;
        multiplayerWindow.SetActive(opened);
    }
}
