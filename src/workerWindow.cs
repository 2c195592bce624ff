/*
 * Fills a worker detail window from the values passed to info and forwards promote and dismiss
 * actions to the worker it shows. info must run before promoteWorker or kickWorker, because it
 * stores the worker those two act on, and closeWindow clears it again. workerType chooses which
 * counter is shown and whether the promotion controls appear.
 */
using UnityEngine;
using UnityEngine.UI;
using RAIN.Action;
using RAIN.Core;

public class workerWindow : MonoBehaviour {

    public Text totalIncome, workerName, totalPayment, currentPromotion;
    public GameObject redArrow, greenArrow, happyFace, sadFace;
    public resources player;
    public Button promote;
    public Slider stars;
    public worker workerInfo;

    // promote worker
    public void promoteWorker(Button button) {
        // Below tier 5 the worker is promoted. At tier 5 or above only the clicked button is
        // disabled.
        if (workerInfo.tier < 5) {
            workerInfo.promoteWorker();
        } else if (workerInfo.tier >= 5) {
            button.interactable = false;
        }
    }

    public void kickWorker() {
        workerInfo.removeWorker();
        closeWindow();
    }

    // close this gameobject
    public void closeWindow() {
        gameObject.SetActive(false);
        // After this, promoteWorker and kickWorker need a new info call.
        workerInfo = null;
    }

    /// <summary>
    /// workerType runs from 1 to 6. Any other value keeps the counter texts and control visibility
    /// from the previous call, while the tier, arrows, face and button are still updated.
    /// </summary>
    public void info(worker shownWorker, int income, int payment, int promotion, string name, int happiness, int price, int workerType) {

        workerInfo = shownWorker;
        workerName.text = name;

        // write informations and graph
        if (workerType == 1) {
            // C0 formats currency with no decimals in the current culture.
            totalIncome.text = "TOTAL INCOME: " + income.ToString("C0");
            totalPayment.text = "TOTAL PAYED: " + payment.ToString("C0");
            currentPromotion.gameObject.SetActive(true);
            promote.gameObject.SetActive(true);
            stars.gameObject.SetActive(true);
        } else if (workerType == 2) {
            totalIncome.text = "TOTAL RESEARCHPOINTS: " + income.ToString();
            totalPayment.text = "TOTAL PAYED: " + payment.ToString("C0");
            currentPromotion.gameObject.SetActive(true);
            promote.gameObject.SetActive(true);
            stars.gameObject.SetActive(true);
        } else if (workerType == 3) {
            totalIncome.text = "CLEANED BINS: " + income.ToString();
            totalPayment.text = "TOTAL PAYED: " + payment.ToString("C0");
            // Types 3, 4 and 5 hide the tier label, promote button and stars; types 1, 2 and 6
            // show them.
            currentPromotion.gameObject.SetActive(false);
            promote.gameObject.SetActive(false);
            stars.gameObject.SetActive(false);
        } else if (workerType == 4) {
            totalIncome.text = "REPAIRS: " + income.ToString();
            totalPayment.text = "TOTAL PAYED: " + payment.ToString("C0");
            currentPromotion.gameObject.SetActive(false);
            promote.gameObject.SetActive(false);
            stars.gameObject.SetActive(false);
        } else if (workerType == 5) {
            totalIncome.text = "ARRESTS: " + income.ToString();
            totalPayment.text = "TOTAL PAYED: " + payment.ToString("C0");
            currentPromotion.gameObject.SetActive(false);
            promote.gameObject.SetActive(false);
            stars.gameObject.SetActive(false);
        } else if (workerType == 6) {
            totalIncome.text = "PRODUCED: " + income.ToString();
            totalPayment.text = "TOTAL PAYED: " + payment.ToString("C0");
            currentPromotion.gameObject.SetActive(true);
            promote.gameObject.SetActive(true);
            stars.gameObject.SetActive(true);
        }

        currentPromotion.text = "TIER " + promotion.ToString();

        if (workerType == 1 || workerType == 2) {
            if (payment != 0) {
                // Stars measure a third of income per unit paid: income 900 and payment 600 give
                // 0.5. A payment of 0 gives 0 instead of dividing by zero.
                stars.value = ((float)income / 3) / (float)payment;
            } else if (payment == 0) {
                stars.value = 0;
            }
        }

        if (workerType == 1 || workerType == 2) {
            // The small offsets keep the ratio finite when payment is 0: income 80 with payment
            // 100 gives 0.8 (green), and 0 with 0 gives 1 (green). A ratio of exactly 0.7 matches
            // neither branch and leaves the arrows unchanged.
            if (((float)income + 0.01f) / ((float)payment + 0.01f) > 0.7f) {
                greenArrow.SetActive(true);
                redArrow.SetActive(false);
            } else if (((float)income + 0.01f) / ((float)payment + 0.01f) < 0.7f) {
                redArrow.SetActive(true);
                greenArrow.SetActive(false);
            }
        } else {
            // With the smaller income offset, a zero count with zero payment gives 0.0001 / 0.01 =
            // 0.01, which shows the red arrow.
            if (((float)income + 0.0001f) / ((float)payment + 0.01f) > 0.7f) {
                greenArrow.SetActive(true);
                redArrow.SetActive(false);
            } else if (((float)income + 0.0001f) / ((float)payment + 0.01f) < 0.7f) {
                redArrow.SetActive(true);
                greenArrow.SetActive(false);
            }
        }


        // Type 5 always shows the happy face; other types need a happiness of 3 or more.
        if (workerType != 5) {
            if (happiness >= 3) {
                happyFace.SetActive(true);
                sadFace.SetActive(false);
            } else if (happiness < 3) {
                sadFace.SetActive(true);
                happyFace.SetActive(false);
            }
        } else {
            happyFace.SetActive(true);
            sadFace.SetActive(false);
        }

        // Below tier 5 the button is enabled only when player.money covers price. Otherwise it
        // gets a red disabled tint and shows the amount needed.
        if (promotion < 5) {
            if (player.money < price) {
                ColorBlock cb = promote.colors;
                cb.disabledColor = new Color(0.6f, 0, 0, 0.5f); ;
                promote.colors = cb;
                promote.interactable = false;
                promote.transform.GetChild(0).GetComponent<Text>().text = "NEEDED: " + price.ToString("C0");
            } else {
                promote.interactable = true;
                promote.transform.GetChild(0).GetComponent<Text>().text = "PROMOTE: " + price.ToString("C0");
            }

        } else {
            // At tier 5 the button is disabled with a grey tint and labelled as fully promoted.
            ColorBlock cb = promote.colors;
            cb.disabledColor = new Color(0.2f, 0.2f, 0.2f); ;
            promote.colors = cb;
            promote.interactable = false;
            promote.transform.GetChild(0).GetComponent<Text>().text = "FULLY PROMOTED";
        }
    }
}
