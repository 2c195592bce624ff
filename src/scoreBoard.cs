using UnityEngine;
using UnityEngine.UI;


public class scoreBoard : MonoBehaviour
{
	public Text companyName;
	public Text scoreText;
	public Text number;
	public int score;

	public void SetData(string n, int s, int index)
	{
		companyName.text= n;
		score = s;
		// Groups thousands with separators, so 1234567 shows as 1,234,567; zero shows as 0.
		scoreText.text = score.ToString("#,##0");
		number.text = index.ToString();
	}
}
