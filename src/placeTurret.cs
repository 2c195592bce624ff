/*
 * Lets the player place a defence turret on a turretPlatform for 10500. click spawns a ghost. Each
 * Update then colours the price label, raycasts from the mouse, snaps and tints the ghost, and on
 * an affordable left click spawns the turret, charges the shared resources object and records the
 * turret's index and position in PlayerPrefs. Escape, a right click or StopPlace end placing by
 * destroying the ghost.
 */
using UnityEngine;
using UnityEngine.UI;

public class placeTurret : MonoBehaviour {
    public resources money;
    public AudioClip buySound;
    public Text priceText;
    GameObject turret, temp;
    RaycastHit hit;
    /// <summary>
    /// priceGreen starts false, so the label is first written only once the balance exceeds the
    /// price.
    /// </summary>
    bool isPlacing, priceGreen, locked;
    int price = 10500;

    public void click()
    {
        if (!isPlacing)
        {
            // The ghost starts at the last raycast point; clicks while already placing are
            // ignored.
            temp = Instantiate(Resources.Load("temp/turret"), hit.point, Quaternion.identity) as GameObject;
            temp.transform.rotation = Quaternion.Euler(-90, 0, -180);
            isPlacing = true;
        }
    }

    void Update()
    {
        hit = new RaycastHit();
        if (money.money < price && priceGreen == true)
        {
            priceText.color = new Color(1, 0, 0);
            priceGreen = false;
        }
        else if (money.money > price && priceGreen == false)
        {
            priceText.color = new Color(0, 1, 0);
            // Going green also rewrites the label text, so 10500 becomes "$10,500" where the
            // culture groups digits with commas.
            priceText.text = price.ToString("$#,##0");
            priceGreen = true;
        }
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
        {
            if (isPlacing == true && hit.collider.tag != "turretPlatform")
            {
                temp.transform.position = new Vector3(hit.point.x, hit.point.y + 0.2f, hit.point.z);
                // The tint is applied to the renderer of the ghost's first child, not the ghost
                // root.
                temp.transform.GetChild(0).GetComponent<MeshRenderer>().material.color = new Color(1, 0, 0, 0.5f);
            }
            else if (isPlacing == true && hit.collider.tag == "turretPlatform")
            {
                // On a platform the ghost snaps 0.2 above the platform's position, wherever on it
                // the ray landed.
                temp.transform.position = new Vector3(hit.transform.position.x, hit.transform.position.y + 0.2f, hit.transform.position.z);
                if (money.money >= price)
                {
                    temp.transform.GetChild(0).GetComponent<MeshRenderer>().material.color = new Color(0, 1, 0, 0.5f);
                }
                if (Input.GetMouseButtonDown(0) && isPlacing == true && money.money >= price)
                {
                    turret = Instantiate(Resources.Load("Defend/turret"), temp.transform.position, Quaternion.identity) as GameObject;
                    // Lowering the turret by 0.45 leaves it 0.25 below the platform position: a
                    // platform at y 1.0 gives a ghost at 1.2 and a turret at 0.75.
                    turret.transform.position = new Vector3(turret.transform.position.x, turret.transform.position.y - 0.45f, turret.transform.position.z);
                    isPlacing = false;
                    Destroy(temp);
                    GameObject number = Instantiate(Resources.Load("buyItemText"), turret.transform.position, Quaternion.identity) as GameObject;
                    number.GetComponent<TextMesh>().text = "- " + price.ToString("C0");
                    money.GetComponent<AudioSource>().PlayOneShot(buySound);
                    money.buy(price);
                    int calc = 0;

                    // "PlacedTurret" holds the index of the newest saved turret, and turret n
                    // stores n under "PlacedTurret" + n plus its position under the X, Y and Z
                    // keys ending in n. The first turret gets index 0, and each later one reads
                    // the stored index and adds 1, so the second gets 1 and the number of saved
                    // turrets is the stored value plus 1.
                    if (PlayerPrefs.HasKey("PlacedTurret"))
                    {                     
                        calc = PlayerPrefs.GetInt("PlacedTurret");
                        calc++;
                        PlayerPrefs.SetInt("PlacedTurret", calc);
                        PlayerPrefs.SetInt("PlacedTurret" + calc, calc);
                        PlayerPrefs.SetFloat("PlacedTurretPositionX" + calc, turret.transform.position.x);
                        PlayerPrefs.SetFloat("PlacedTurretPositionY" + calc, turret.transform.position.y);
                        PlayerPrefs.SetFloat("PlacedTurretPositionZ" + calc, turret.transform.position.z);
                    }
                    else
                    {
                        // With no key yet, calc is still 0, so this branch writes entry 0.
                        PlayerPrefs.SetInt("PlacedTurret", calc);
                        PlayerPrefs.SetInt("PlacedTurret" + calc, calc);
                        PlayerPrefs.SetFloat("PlacedTurretPositionX" + calc, turret.transform.position.x);
                        PlayerPrefs.SetFloat("PlacedTurretPositionY" + calc, turret.transform.position.y);
                        PlayerPrefs.SetFloat("PlacedTurretPositionZ" + calc, turret.transform.position.z);
                    }

                }
                else if (money.money < price)
                {
                    // Short of money, the ghost turns yellow and a click shows a NotEnoughMoney
                    // popup 1.5 above it, leaving placing mode on.
                    temp.transform.GetChild(0).GetComponent<MeshRenderer>().material.color = new Color(1, 1, 0, 0.5f);
                    if (Input.GetMouseButtonDown(0))
                    {
                        GameObject number = Instantiate(Resources.Load("NotEnoughMoney"), new Vector3(temp.transform.position.x, temp.transform.position.y + 1.5f, temp.transform.position.z), Quaternion.identity) as GameObject;
                    }
                }
            }
        }
        // Escape is checked before a right click; both end placing by destroying the ghost, and
        // nothing is charged.
        if (Input.GetKeyDown(KeyCode.Escape) && isPlacing == true)
        {
            isPlacing = false;
            Destroy(temp);
        }
        else if (Input.GetMouseButtonDown(1) && isPlacing == true)
        {
            isPlacing = false;
            Destroy(temp);
        }
    }

    /// <summary>
    /// Ends placing from another component; it destroys temp without checking isPlacing first.
    /// </summary>
    public void StopPlace()
    {
        isPlacing = false;
        Destroy(temp);
    }
}
