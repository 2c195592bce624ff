/*
 * Offers three loans, of $50,000, $100,000 and $500,000, owed back as $55,000, $120,000 and
 * $580,000 in ten equal installments. Only one loan can be active at a time. The active loan is
 * stored in PlayerPrefs under "Loan50", "Loan100" or "Loan1000", holding the amount repaid so far,
 * and Start restores it from there. Each button is offered once research.companyLevel reaches 1, 2
 * or 6; while a loan runs, the other unlocked buttons read "Unavailable". payBack, OpenCloseWindow
 * and RefreshLoan all repeat this button logic so the labels stay in step with the loan flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class loanSystem : MonoBehaviour {
	public GameObject loanWindow;
	public resources player;
	public Slider loanSlider1, loanSlider2, loanSlider3;
	public Button button1, button2, button3;
	/// <summary>
	/// loan1 to loan3 mark which loan is active. In practice at most one is set at a time, because
	/// taking a loan disables every button.
	/// </summary>
	private bool windowOpened, loan1, loan2, loan3;
	/// <summary>
	/// Amount repaid on each loan, mirrored in PlayerPrefs after every payment.
	/// </summary>
	private int payedBack1, payedBack2, payedBack3;

	void Start () {
		// The checks run in order, so only the first saved key found is restored.
		if (PlayerPrefs.HasKey ("Loan50")) {
			loan1 = true;
			player.isLoaning = true;
			button1.interactable = false;
			button2.interactable = false;
			button3.interactable = false;
			payedBack1 = PlayerPrefs.GetInt ("Loan50");
			// "$#,##0" is a custom format with a literal dollar sign and thousands grouping; for
			// example, 55000-16500 is shown as "DEBT: $38,500".
			button1.transform.GetChild (1).GetComponent<Text> ().text = "DEBT: " + (55000-payedBack1).ToString ("$#,##0");
			loanSlider1.gameObject.SetActive (true);
			loanSlider1.value = payedBack1;
		} else if (PlayerPrefs.HasKey ("Loan100")) {
			loan2 = true;
			player.isLoaning = true;
			button1.interactable = false;
			button2.interactable = false;
			button3.interactable = false;
			payedBack2 = PlayerPrefs.GetInt ("Loan100");
			button2.transform.GetChild (1).GetComponent<Text> ().text = "DEBT: " + (120000-payedBack2).ToString ("$#,##0");
			loanSlider2.gameObject.SetActive (true);
			loanSlider2.value = payedBack2;
		} else if (PlayerPrefs.HasKey ("Loan1000")) {
			loan3 = true;
			player.isLoaning = true;
			button1.interactable = false;
			button2.interactable = false;
			button3.interactable = false;
			payedBack3 = PlayerPrefs.GetInt ("Loan1000");
			button3.transform.GetChild (1).GetComponent<Text> ().text = "DEBT: " + (580000-payedBack3).ToString ("$#,##0");
			loanSlider3.gameObject.SetActive (true);
			loanSlider3.value = payedBack3;
		}
		// Buttons whose level is not yet reached are left as they are, not labelled "Unavailable".
		if (!loan1 && !loan2 && !loan3) {
			if (player.GetComponent<research> ().companyLevel >= 1) {
				button1.interactable = true;
				button1.transform.GetChild (1).GetComponent<Text> ().text = "$50,000";
			}
			if (player.GetComponent<research> ().companyLevel >= 2) {
				button2.interactable = true;
				button2.transform.GetChild (1).GetComponent<Text> ().text = "$100,000";
			}
			if (player.GetComponent<research> ().companyLevel >= 6) {
				button3.interactable = true;
				button3.transform.GetChild (1).GetComponent<Text> ().text = "$500,000";
			}
		} else {
			if(!loan1 && player.GetComponent<research> ().companyLevel >= 1){
				button1.interactable = false;
				button1.transform.GetChild (1).GetComponent<Text> ().text = "Unavailable";
			}
			if(!loan2 && player.GetComponent<research> ().companyLevel >= 2){
				button2.interactable = false;
				button2.transform.GetChild (1).GetComponent<Text> ().text = "Unavailable";
			}
			if(!loan3 && player.GetComponent<research> ().companyLevel >= 6){
				button3.interactable = false;
				button3.transform.GetChild (1).GetComponent<Text> ().text = "Unavailable";
			}
		}
	}

	public void Loan50 () {
		loan1 = true;
		player.AddLoan (50000);
		player.isLoaning = true;
		button1.interactable = false;
		button2.interactable = false;
		button3.interactable = false;
		button1.transform.GetChild (1).GetComponent<Text> ().text = "DEBT: $55,000";
		// A saved value of 0 marks the loan as active with nothing repaid yet, which Start relies
		// on.
		PlayerPrefs.SetInt ("Loan50", 0);
		// This call toggles the window, so taking a loan from the open window closes it.
		OpenCloseWindow ();
	}
	public void Loan100 () {
		loan2 = true;
		player.AddLoan (100000);
		player.isLoaning = true;
		button1.interactable = false;
		button2.interactable = false;
		button3.interactable = false;
		button2.transform.GetChild (1).GetComponent<Text> ().text = "DEBT: $120,000";
		PlayerPrefs.SetInt ("Loan100", 0);
		OpenCloseWindow ();
	}
	public void Loan1000 () {
		loan3 = true;
		player.AddLoan (500000);
		player.isLoaning = true;
		button1.interactable = false;
		button2.interactable = false;
		button3.interactable = false;
		button3.transform.GetChild (1).GetComponent<Text> ().text = "DEBT: $580,000";
		PlayerPrefs.SetInt ("Loan1000", 0);
		OpenCloseWindow ();
	}

	public void payBack () {
		// Each call pays exactly one installment of the active loan. For example, after three
		// calls payedBack1 is 16500 and the label shows $38,500 still owed.
		if (loan1 && payedBack1 < 55000) {
			player.payLoan (5500);
			payedBack1 += 5500;
			PlayerPrefs.SetInt ("Loan50", payedBack1);
			button1.transform.GetChild (1).GetComponent<Text> ().text = "DEBT: " + (55000-payedBack1).ToString ("$#,##0");
			loanSlider1.gameObject.SetActive (true);
			loanSlider1.value = payedBack1;
			// The tenth installment reaches the full debt exactly, so the >= test closes the loan.
			if (payedBack1 >= 55000) {
				loanSlider1.gameObject.SetActive (false);
				player.isLoaning = false;
				loan1 = false;
				// This else-if re-enables at most one other button, but the RefreshLoan call below
				// then restores every unlocked button, since no loan is active any more.
				if (player.GetComponent<research> ().companyLevel >= 2) {
					button2.interactable = true;
					button2.transform.GetChild (1).GetComponent<Text> ().text = "$100,000";
				} else if (player.GetComponent<research> ().companyLevel >= 6) {
					button3.interactable = true;
					button3.transform.GetChild (1).GetComponent<Text> ().text = "$500,000";
				}
				button1.transform.GetChild (1).GetComponent<Text> ().text = "$50,000";
				// Deleting the key, rather than setting it, is what tells Start on the next load
				// that no loan is active.
				PlayerPrefs.DeleteKey("Loan50");
				payedBack1 = 0;
				RefreshLoan ();
			}
		} else if (loan2 && payedBack2 < 120000) {
			player.payLoan (12000);
			payedBack2 += 12000;
			PlayerPrefs.SetInt ("Loan100", payedBack2);
			button2.transform.GetChild (1).GetComponent<Text> ().text = "DEBT: " + (120000-payedBack2).ToString ("$#,##0");
			loanSlider2.gameObject.SetActive (true);
			loanSlider2.value = payedBack2;
			if (payedBack2 >= 120000) {
				loanSlider2.gameObject.SetActive (false);
				player.isLoaning = false;
				loan2 = false;
				if (player.GetComponent<research> ().companyLevel >= 1) {
					button1.interactable = true;
					button1.transform.GetChild (1).GetComponent<Text> ().text = "$50,000";
				} else if (player.GetComponent<research> ().companyLevel >= 6) {
					button3.interactable = true;
					button3.transform.GetChild (1).GetComponent<Text> ().text = "$500,000";
				}
				button2.transform.GetChild (1).GetComponent<Text> ().text = "$100,000";
				PlayerPrefs.DeleteKey("Loan100");
				payedBack2 = 0;
				RefreshLoan ();
			}
		} else if (loan3 && payedBack3 < 580000){
			player.payLoan (58000);
			payedBack3 += 58000;
			PlayerPrefs.SetInt ("Loan1000", payedBack3);
			button3.transform.GetChild (1).GetComponent<Text> ().text = "DEBT: " + (580000-payedBack3).ToString ("$#,##0");
			loanSlider3.gameObject.SetActive (true);
			loanSlider3.value = payedBack3;
			if (payedBack3 >= 580000) {
				loanSlider3.gameObject.SetActive (false);
				player.isLoaning = false;
				loan3 = false;
				if (player.GetComponent<research> ().companyLevel >= 1) {
					button1.interactable = true;
					button1.transform.GetChild (1).GetComponent<Text> ().text = "$50,000";
				} else if (player.GetComponent<research> ().companyLevel >= 2) {
					button2.interactable = true;
					button2.transform.GetChild (1).GetComponent<Text> ().text = "$100,000";
				}
				button3.transform.GetChild (1).GetComponent<Text> ().text = "$500,000";
				PlayerPrefs.DeleteKey("Loan1000");
				payedBack3 = 0;
				RefreshLoan ();
			}
		}
	}


	public void OpenCloseWindow () {
		// The flag is flipped before the window is shown, so button states are refreshed only when
		// the window opens.
		windowOpened = !windowOpened;
		loanWindow.SetActive (windowOpened);
		if (windowOpened) {
			if (!loan1 && !loan2 && !loan3) {
				if (player.GetComponent<research> ().companyLevel >= 1) {
					button1.interactable = true;
					button1.transform.GetChild (1).GetComponent<Text> ().text = "$50,000";
				}
				if (player.GetComponent<research> ().companyLevel >= 2) {
					button2.interactable = true;
					button2.transform.GetChild (1).GetComponent<Text> ().text = "$100,000";
				}
				if (player.GetComponent<research> ().companyLevel >= 6) {
					button3.interactable = true;
					button3.transform.GetChild (1).GetComponent<Text> ().text = "$500,000";
				}
			} else {
				if(!loan1 && player.GetComponent<research> ().companyLevel >= 1){
					button1.interactable = false;
					button1.transform.GetChild (1).GetComponent<Text> ().text = "Unavailable";
				}
				if(!loan2 && player.GetComponent<research> ().companyLevel >= 2){
					button2.interactable = false;
					button2.transform.GetChild (1).GetComponent<Text> ().text = "Unavailable";
				}
				if(!loan3 && player.GetComponent<research> ().companyLevel >= 6){
					button3.interactable = false;
					button3.transform.GetChild (1).GetComponent<Text> ().text = "Unavailable";
				}
			}
		}
	}
	public void CloseWindow () {
		windowOpened = false;
		loanWindow.SetActive (windowOpened);
	}

	/// <summary>
	/// Brings the buttons in line with the current loan flags and company level without opening or
	/// closing the window.
	/// </summary>
	public void RefreshLoan () {
		if (!loan1 && !loan2 && !loan3) {
			if (player.GetComponent<research> ().companyLevel >= 1) {
				button1.interactable = true;
				button1.transform.GetChild (1).GetComponent<Text> ().text = "$50,000";
			}
			if (player.GetComponent<research> ().companyLevel >= 2) {
				button2.interactable = true;
				button2.transform.GetChild (1).GetComponent<Text> ().text = "$100,000";
			}
			if (player.GetComponent<research> ().companyLevel >= 6) {
				button3.interactable = true;
				button3.transform.GetChild (1).GetComponent<Text> ().text = "$500,000";
			}
		} else {
			if(!loan1 && player.GetComponent<research> ().companyLevel >= 1){
				button1.interactable = false;
				button1.transform.GetChild (1).GetComponent<Text> ().text = "Unavailable";
			}
			if(!loan2 && player.GetComponent<research> ().companyLevel >= 2){
				button2.interactable = false;
				button2.transform.GetChild (1).GetComponent<Text> ().text = "Unavailable";
			}
			if(!loan3 && player.GetComponent<research> ().companyLevel >= 6){
				button3.interactable = false;
				button3.transform.GetChild (1).GetComponent<Text> ().text = "Unavailable";
			}
		}
	}
}
