/*
 * Lets the player pick a company colour that tints every placed building and the camera system's
 * wall. The choice is an index saved in the PlayerPrefs key "CompanyColor", read as 0 when absent:
 * 0 is a free grey and 1 to 5 are blue, orange, red, green and yellow, with buttons[] using the
 * same indices. The Click methods apply and save a choice, charging 25000 through player.buy for
 * indices 1 to 4. UpdateOffices reapplies the saved colour, SetColor applies one without saving
 * it, and UpdateMoney refreshes which paid buttons can be used.
 */
using UnityEngine;
using UnityEngine.UI;

public class colorTheme : MonoBehaviour {

    public resources player;
    public playerCamera cameraSystem;
    public Button[] buttons;

    /// <summary>
    /// Snapshot of player.money, read again only in Start, UpdateOffices and UpdateMoney; the Click
    /// methods test this snapshot.
    /// </summary>
    int money;

	// Use this for initialization
	void Start () {

        money = player.money;

        // The saved colour's button is disabled. For the other buttons this loop only ever
        // enables; it never disables one for lack of money.
        for(int i=0; i < buttons.Length; i++)
        {
            if(i == PlayerPrefs.GetInt("CompanyColor"))
            {
                buttons[i].interactable = false;
            }
            else
            {
                // Button index 0 is enabled only when some non-neutral colour is active, without a
                // money check.
                if(i == 0)
                {
                    if(PlayerPrefs.GetInt("CompanyColor") != 0)
                    {
                        buttons[i].interactable = true;
                    }
                }
                else
                {
                    // Each paid colour needs 25000, the amount the Click methods charge.
                    if (money >= 25000)
                    {
                        buttons[i].interactable = true;
                    }
                }
            }
        }
	}

    /// <summary>
    /// Reapplies the saved colour to every placed building and to the wall, and recolours nothing
    /// while cameraSystem.editing is true. The wall is set inside the building loop, so with no
    /// placed buildings the wall is not recoloured. A saved index outside 0 to 5 changes no
    /// colours.
    /// </summary>
    public void UpdateOffices()
    {
        money = player.money;

        if (PlayerPrefs.GetInt("CompanyColor") == 0)
        {
            for (int i = 0; i < player.placedBuildings.Count; i++)
            {
                if (!cameraSystem.editing)
                {
                    // Only material slot 0 of each building's renderer is tinted.
                    player.placedBuildings[i].GetComponent<MeshRenderer>().materials[0].color = new Color(0.92f, 0.92f, 0.92f);
                    cameraSystem.wall.color = new Color(0.92f, 0.92f, 0.92f);
                }    
            }
        }
        else if (PlayerPrefs.GetInt("CompanyColor") == 1)
        {
            for (int i = 0; i < player.placedBuildings.Count; i++)
            {
                if (!cameraSystem.editing)
                {
                    player.placedBuildings[i].GetComponent<MeshRenderer>().materials[0].color = new Color(0, 0.39f, 0.96f);
                    cameraSystem.wall.color = new Color(0, 0.39f, 0.96f);
                }
            }
        }
        else if (PlayerPrefs.GetInt("CompanyColor") == 2)
        {
            for (int i = 0; i < player.placedBuildings.Count; i++)
            {
                if (!cameraSystem.editing)
                {
                    player.placedBuildings[i].GetComponent<MeshRenderer>().materials[0].color = new Color(0.96f, 0.39f, 0);
                    cameraSystem.wall.color = new Color(0.96f, 0.39f, 0);
                }
            }
        }
        else if (PlayerPrefs.GetInt("CompanyColor") == 3)
        {
            for (int i = 0; i < player.placedBuildings.Count; i++)
            {
                if (!cameraSystem.editing)
                {
                    player.placedBuildings[i].GetComponent<MeshRenderer>().materials[0].color = new Color(0.96f, 0, 0);
                    cameraSystem.wall.color = new Color(0.96f, 0, 0);
                }
            }
        }
        else if (PlayerPrefs.GetInt("CompanyColor") == 4)
        {
            for (int i = 0; i < player.placedBuildings.Count; i++)
            {
                if (!cameraSystem.editing)
                {
                    player.placedBuildings[i].GetComponent<MeshRenderer>().materials[0].color = new Color(0, 0.96f, 0);
                    cameraSystem.wall.color = new Color(0, 0.96f, 0);
                }
            }
        }
        else if(PlayerPrefs.GetInt("CompanyColor") == 5)
        {
            for(int i = 0; i < player.placedBuildings.Count; i++)
            {
                if (!cameraSystem.editing)
                {
                    player.placedBuildings[i].GetComponent<MeshRenderer>().materials[0].color = new Color(1, 1, 0.19f);
                    cameraSystem.wall.color = new Color(1, 1, 0.19f);
                }
            }
        }

        // Same button rule as in Start, now with the refreshed money.
        for (int i = 0; i < buttons.Length; i++)
        {
            if (i == PlayerPrefs.GetInt("CompanyColor"))
            {
                buttons[i].interactable = false;
            }
            else
            {
                if (i == 0)
                {
                    if (PlayerPrefs.GetInt("CompanyColor") != 0)
                    {
                        buttons[i].interactable = true;
                    }
                }
                else
                {
                    if (money >= 25000)
                    {
                        buttons[i].interactable = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Applies colour index color to every building, and to the wall unless editing, without saving
    /// or charging. Unlike UpdateOffices, it tints buildings even while editing. An index of 0 or
    /// above 5 changes no colours. The button loop below uses the saved index, not color, and the
    /// cached money.
    /// </summary>
    public void SetColor(int color)
    {
        if(color == 1)
        {
            for(int i = 0; i < player.placedBuildings.Count; i++)
            {
                player.placedBuildings[i].GetComponent<MeshRenderer>().materials[0].color = new Color(0, 0.39f, 0.96f);
            }
            if (!cameraSystem.editing)
            {
                cameraSystem.wall.color = new Color(0, 0.39f, 0.96f);
            }
        }
        else if(color == 2)
        {
            for (int i = 0; i < player.placedBuildings.Count; i++)
            {
                player.placedBuildings[i].GetComponent<MeshRenderer>().materials[0].color = new Color(0.96f, 0.39f, 0);
            }
            if (!cameraSystem.editing)
            {
                cameraSystem.wall.color = new Color(0.96f, 0.39f, 0);
            }
        }
        else if(color == 3)
        {
            for (int i = 0; i < player.placedBuildings.Count; i++)
            {
                player.placedBuildings[i].GetComponent<MeshRenderer>().materials[0].color = new Color(0.96f, 0, 0);
            }
            if (!cameraSystem.editing)
            {
                cameraSystem.wall.color = new Color(0.96f, 0, 0);
            }
        }
        else if(color == 4)
        {
            for (int i = 0; i < player.placedBuildings.Count; i++)
            {
                player.placedBuildings[i].GetComponent<MeshRenderer>().materials[0].color = new Color(0, 0.96f, 0);
            }
            if (!cameraSystem.editing)
            {
                cameraSystem.wall.color = new Color(0, 0.96f, 0);
            }
        }
        else if(color == 5)
        {
            for (int i = 0; i < player.placedBuildings.Count; i++)
            {
                player.placedBuildings[i].GetComponent<MeshRenderer>().materials[0].color = new Color(1, 1, 0.19f);
            }
            if (!cameraSystem.editing)
            {
                cameraSystem.wall.color = new Color(1, 1, 0.19f);
            }
        }

        for (int i = 0; i < buttons.Length; i++)
        {
            if (i == PlayerPrefs.GetInt("CompanyColor"))
            {
                buttons[i].interactable = false;
            }
            else
            {
                if (i == 0)
                {
                    if (PlayerPrefs.GetInt("CompanyColor") != 0)
                    {
                        buttons[i].interactable = true;
                    }
                }
                else
                {
                    if (money >= 25000)
                    {
                        buttons[i].interactable = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// This only disables. Buttons 1 and up are made non-interactable when money is below 25000,
    /// button 0 is left alone, and no button is re-enabled here even if money has risen.
    /// </summary>
    public void UpdateMoney()
    {
        money = player.money;

        for (int i = 0; i < buttons.Length; i++)
        {
            
            if (i != 0)
            {
                if (money < 25000)
                {
                    buttons[i].interactable = false;
                }
            }
           
        }
    }

    /// <summary>
    /// Free reset to grey. The button loop runs before index 0 is saved, so button 0 is enabled
    /// when the previously saved colour was non-zero. No button, button 0 included, is disabled
    /// here.
    /// </summary>
    public void ClickNeutral()
    {
        for (int i = 0; i < player.placedBuildings.Count; i++)
        {
            player.placedBuildings[i].GetComponent<MeshRenderer>().materials[0].color = new Color(0.92f, 0.92f, 0.92f);
        }
        for (int i = 0; i < buttons.Length; i++)
        {
            if (i != 0)
            {
                if (money >= 25000)
                {
                    buttons[i].interactable = true;
                }
            }
            else
            {
                if (PlayerPrefs.GetInt("CompanyColor") != 0)
                {
                    buttons[i].interactable = true;
                }
            }
            
        }
        if (!cameraSystem.editing)
        {
            cameraSystem.wall.color = new Color(0.92f, 0.92f, 0.92f);
        }
        PlayerPrefs.SetInt("CompanyColor", 0);
    }

    /// <summary>
    /// Buys blue for 25000 when the cached money allows and does nothing otherwise. Buttons are not
    /// updated here; UpdateOffices and SetColor recompute them from the saved index.
    /// </summary>
    public void ClickBlue()
    {
        if (money >= 25000)
        {
            for (int i = 0; i < player.placedBuildings.Count; i++)
            {
                player.placedBuildings[i].GetComponent<MeshRenderer>().materials[0].color = new Color(0, 0.39f, 0.96f);
            }
            // Charges the fixed price after tinting; the cached money field is not changed here.
            player.buy(25000);
            if (!cameraSystem.editing)
            {
                cameraSystem.wall.color = new Color(0, 0.39f, 0.96f);
            }
            // Plays the AudioSource's assigned clip once on each successful purchase.
            GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
            PlayerPrefs.SetInt("CompanyColor", 1);
        }
    }

    /// <summary>
    /// Same flow as ClickBlue, for orange saved as index 2.
    /// </summary>
    public void ClickOrange()
    {
        if (money >= 25000)
        {
            for (int i = 0; i < player.placedBuildings.Count; i++)
            {
                player.placedBuildings[i].GetComponent<MeshRenderer>().materials[0].color = new Color(0.96f, 0.39f, 0);
            }
            player.buy(25000);
            if (!cameraSystem.editing)
            {
                cameraSystem.wall.color = new Color(0.96f, 0.39f, 0);
            }
            GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
            PlayerPrefs.SetInt("CompanyColor", 2);
        }
    }
    /// <summary>
    /// Same flow as ClickBlue, for red saved as index 3.
    /// </summary>
    public void ClickRed()
    {
        if (money >= 25000)
        {
            for (int i = 0; i < player.placedBuildings.Count; i++)
            {
                player.placedBuildings[i].GetComponent<MeshRenderer>().materials[0].color = new Color(0.96f, 0, 0);
            }
            player.buy(25000);
            if (!cameraSystem.editing)
            {
                cameraSystem.wall.color = new Color(0.96f, 0, 0);
            }
            GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
            PlayerPrefs.SetInt("CompanyColor", 3);
        }
    }
    /// <summary>
    /// Same flow as ClickBlue, for green saved as index 4.
    /// </summary>
    public void ClickGreen()
    {
        if (money >= 25000)
        {
            for (int i = 0; i < player.placedBuildings.Count; i++)
            {
                player.placedBuildings[i].GetComponent<MeshRenderer>().materials[0].color = new Color(0, 0.96f, 0);
            }
            player.buy(25000);
            if (!cameraSystem.editing)
            {
                cameraSystem.wall.color = new Color(0, 0.96f, 0);
            }
            GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
            PlayerPrefs.SetInt("CompanyColor", 4);
        }
    }
    /// <summary>
    /// Unlike the other paid colours, this applies and saves yellow (index 5) whatever the money,
    /// and calls no buy. The money check only decides whether buttons 1 and up are enabled, button
    /// 5 included.
    /// </summary>
    public void ClickGOLD()
    {
        if (money >= 25000)
        {
            for (int i = 0; i < buttons.Length; i++)
            {
                if (i != 0)
                {
                    buttons[i].interactable = true;
                }
            }
        }
        
        for (int i = 0; i < player.placedBuildings.Count; i++)
        {
            player.placedBuildings[i].GetComponent<MeshRenderer>().materials[0].color = new Color(1, 1, 0.19f);
        }
        if (!cameraSystem.editing)
        {
            cameraSystem.wall.color = new Color(1, 1, 0.19f);
        }
        PlayerPrefs.SetInt("CompanyColor", 5);
    }
}
