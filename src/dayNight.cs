/*
 * Runs a day-night cycle where timer counts in-game minutes from 0 to 1440. The timer drives the
 * clock text and the attached Light. When it wraps, it advances the saved day, shows
 * budgetSystem's daily report and may raise the research alert. Timer and day are both written to
 * PlayerPrefs, so the cycle resumes where it stopped.
 */
using UnityEngine;
using UnityEngine.UI;

public class dayNight : MonoBehaviour {
    
    public resources budgetSystem;
    public AudioClip cashSound;
    public Text timeText;
    public Text dayText;
    private int day;

    public float timer;
    public float speed = 10;
    private string clock;

    // Use this for initialization
    void Start ()
    {
		if(PlayerPrefs.HasKey("DayTime"))
        {
            timer = PlayerPrefs.GetFloat("DayTime");
        }
        else
        {
            // A fresh game starts at 400, which the clock shows as 6:40.
            timer = 400;
        }
        day = PlayerPrefs.GetInt("CurrentDay");
        dayText.text = "DAY " + day.ToString();
    }
	
	// Update is called once per frame
	void Update ()
    {
        PlayerPrefs.SetFloat("DayTime", timer);
        // Hours and minutes come from the truncated timer, e.g. 754.9 becomes 754 and shows
        // "12:34".
        clock = string.Format("{0}:{1:00}", (int)timer / 60, (int)timer % 60);
        timeText.text = clock;

        if (timer < 1440)
        {
            timer += speed * Time.deltaTime;
        }

        // Light rises as timer/600, reaching 1.0 at 600 and just under 1.1 before 660. It then
        // falls by 1/700 per minute, down to about -0.02 at 1440. At exactly 660 neither branch
        // runs, so the light keeps the previous frame's values.
        if (timer < 660)
        {
            GetComponent<Light>().intensity = timer / 600;
            GetComponent<Light>().color = new Color(timer / 600.0f, timer / 600.0f, timer / 600.0f);
        }
        else if(timer > 660)
        {               
            GetComponent<Light>().intensity = 1.09f - (timer - 660) / 700;
            GetComponent<Light>().color = new Color(1.09f - (timer - 660) / 700, 1.09f - (timer - 660) / 700, 1.09f - (timer - 660) / 700);
        }

        // Reached once the increment brings timer to 1440 or past it, which then triggers the
        // daily report, the next day and the cash sound once.
        if (timer >= 1440)
        {
            timer = 0;
            budgetSystem.showDailyWindow();
            day++;
            PlayerPrefs.SetInt("CurrentDay", day);
            dayText.text = "DAY " + day.ToString();
            gameObject.GetComponent<AudioSource>().PlayOneShot(cashSound);

            // Random.Range(0,3) with ints yields 0, 1 or 2, so the alert has a one-in-three
            // chance. It is only rolled from day 2 on, while both research levels are low and no
            // upgrade is in progress.
            if(budgetSystem.GetComponent<research>().heightLevel < 2 && budgetSystem.GetComponent<research>().companyLevel < 1 && day >= 2 && budgetSystem.GetComponent<research>().upgradingCompany == false && budgetSystem.GetComponent<research>().upgradingHeight == false && Random.Range(0,3) == 1)
            {
                budgetSystem.GetComponent<research>().researchAlert.SetActive(true);
            }
        }
    }
}
