/*
 * Fills a scoreboard row's texts with a name, an index and a score.
 */
using UnityEngine;
using UnityEngine.UI;


public class scoreBoard : MonoBehaviour
{
	public Text companyName;
	public Text scoreText;
	public Text number;
	public int score;

	public void SetData(string playerName, int playerScore, int index)
	{
		companyName.text= playerName;
		score = playerScore;
		// 1234567 displays as 1,234,567, and zero still displays as 0.
		scoreText.text = score.ToString("#,##0");
		number.text = index.ToString();
	}
}
