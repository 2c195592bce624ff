/*
 * Fills a worker's info panel from its worker component and forwards the panel's promote and kick
 * actions to it. loadInfo binds the worker and must run before UpdateInfo, PromoteWorker or
 * KickWorker, which all use the stored Worker. Role flags are tested in a fixed order, so the
 * first flag that is set decides the labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class employeeInfo : MonoBehaviour {

    public Text Name;
    public Text TotalIncome;
    public Text TotalSalary;
    public Button promoteButton;
    public worker Worker;

    public void loadInfo(GameObject workerObject){
        Worker = workerObject.GetComponent<worker>();
        Name.text = Worker.workerName;
        // Promotion stops at tier 5: the button is disabled but stays visible.
        if(Worker.tier >= 5)
            promoteButton.interactable = false;
        // Plain workers show both totals as currency with no decimals in the current culture; for
        // example, 1500 becomes "$1,500" under en-US. The header text is left as the panel had it.
        if (!Worker.isResearcher && !Worker.isJanitor && !Worker.isElectrician && !Worker.isGuard && !Worker.isFactoryWorker)
        {
            TotalIncome.text = Worker.totalIncome.ToString("C0");
            TotalSalary.text = Worker.totalPayment.ToString("C0");
        }
        else if (Worker.isResearcher)
        {
            // Role workers relabel the header (the Text on TotalIncome's parent) and show the
            // total as a plain number, while salary stays in currency.
            TotalIncome.transform.parent.GetComponent<Text>().text = "POINTS";
            TotalIncome.text = Worker.totalIncome.ToString();
            TotalSalary.text = Worker.totalPayment.ToString("C0");
        }
        else if (Worker.isJanitor)
        {
            TotalIncome.transform.parent.GetComponent<Text>().text = "BINS";
            TotalIncome.text = Worker.totalIncome.ToString();
            TotalSalary.text = Worker.totalPayment.ToString("C0");
            // Janitors, electricians and guards cannot be promoted, so the button is hidden.
            promoteButton.gameObject.SetActive(false);
        }
        else if (Worker.isElectrician)
        {
            TotalIncome.transform.parent.GetComponent<Text>().text = "REPAIRS";
            TotalIncome.text = Worker.totalIncome.ToString();
            TotalSalary.text = Worker.totalPayment.ToString("C0");
            promoteButton.gameObject.SetActive(false);
        }
        else if (Worker.isGuard)
        {
            TotalIncome.transform.parent.GetComponent<Text>().text = "ARRESTS";
            TotalIncome.text = Worker.totalIncome.ToString();
            TotalSalary.text = Worker.totalPayment.ToString("C0");
            promoteButton.gameObject.SetActive(false);
        }
        else if (Worker.isFactoryWorker)
        {
            TotalIncome.transform.parent.GetComponent<Text>().text = "PRODUCED";
            TotalIncome.text = Worker.totalIncome.ToString();
            TotalSalary.text = Worker.totalPayment.ToString("C0");
        }
    }

    /// <summary>
    /// Refreshes the figures for the already bound Worker. For whole-number tiers, tier &gt; 4
    /// matches loadInfo's tier &gt;= 5. Button visibility is left as loadInfo set it.
    /// </summary>
    public void UpdateInfo(){
        if (Worker.tier > 4)
            promoteButton.interactable = false;
        if (!Worker.isResearcher && !Worker.isJanitor && !Worker.isElectrician && !Worker.isGuard && !Worker.isFactoryWorker)
        {
            TotalIncome.text = Worker.totalIncome.ToString("C0");
            TotalSalary.text = Worker.totalPayment.ToString("C0");
        }
        else if (Worker.isResearcher)
        {
            TotalIncome.transform.parent.GetComponent<Text>().text = "POINTS";
            TotalIncome.text = Worker.totalIncome.ToString();
            TotalSalary.text = Worker.totalPayment.ToString("C0");
        }
        else if (Worker.isJanitor)
        {
            TotalIncome.transform.parent.GetComponent<Text>().text = "BINS";
            TotalIncome.text = Worker.totalIncome.ToString();
            TotalSalary.text = Worker.totalPayment.ToString("C0");
        }
        else if (Worker.isElectrician)
        {
            TotalIncome.transform.parent.GetComponent<Text>().text = "REPAIRS";
            TotalIncome.text = Worker.totalIncome.ToString();
            TotalSalary.text = Worker.totalPayment.ToString("C0");
        }
        else if (Worker.isGuard)
        {
            TotalIncome.transform.parent.GetComponent<Text>().text = "ARRESTS";
            TotalIncome.text = Worker.totalIncome.ToString();
            TotalSalary.text = Worker.totalPayment.ToString("C0");
        }
        else if (Worker.isFactoryWorker)
        {
            TotalIncome.transform.parent.GetComponent<Text>().text = "PRODUCED";
            TotalIncome.text = Worker.totalIncome.ToString();
            TotalSalary.text = Worker.totalPayment.ToString("C0");
        }
    }

    public void PromoteWorker(){
        Worker.promoteWorker();
    }

    public void KickWorker(){
        Worker.removeWorker();
        // The worker is removed first, then the panel itself is destroyed.
        Destroy(gameObject);
    }
}
