/*
 * Personalises the UI from the signed-in Steam account. When game is set, the user's Steam ID, as
 * a decimal string, is matched against a fixed list of 24 IDs to turn on a special edition look.
 * Otherwise the hello text greets the user by persona name. All Steam calls are skipped when
 * SteamManager is not initialized, leaving the default look.
 */
using Steamworks;
using UnityEngine;
using UnityEngine.UI;

public class steamPlayer : MonoBehaviour {

    /// <summary>
    /// background, signature and version are only changed for special edition users.
    /// </summary>
    public Image background;
    public GameObject signature;
    public Text version;
    /// <summary>
    /// Chooses between the edition check (true) and the greeting (false); only one of them runs.
    /// </summary>
    public bool game;

    /// <summary>
    /// Must be assigned when game is false; it is unused otherwise.
    /// </summary>
    public Text hello;

    /// <summary>
    /// Stays false unless a listed ID matches, which includes every case where Steam is not
    /// initialized.
    /// </summary>
    bool signatureEdition;

    void Start()
    {
        if (SteamManager.Initialized)
        {
            //If we are in the game then check for special edition
            if (game)
            {
                // The ID is fetched and converted again for each comparison. The first match ends
                // the chain, and with no match the flag stays false.
                if (Steamworks.SteamUser.GetSteamID().ToString() == "70000000000000001")
                    signatureEdition = true;

                else if (Steamworks.SteamUser.GetSteamID().ToString() == "70000000000000002")
                    signatureEdition = true;

                else if (Steamworks.SteamUser.GetSteamID().ToString() == "70000000000000003")
                    signatureEdition = true;

                else if (Steamworks.SteamUser.GetSteamID().ToString() == "70000000000000004")
                    signatureEdition = true;

                else if (Steamworks.SteamUser.GetSteamID().ToString() == "70000000000000005")
                    signatureEdition = true;

                else if (Steamworks.SteamUser.GetSteamID().ToString() == "70000000000000006")
                    signatureEdition = true;

                else if (Steamworks.SteamUser.GetSteamID().ToString() == "70000000000000007")
                    signatureEdition = true;

                else if (Steamworks.SteamUser.GetSteamID().ToString() == "70000000000000008")
                    signatureEdition = true;

                else if (Steamworks.SteamUser.GetSteamID().ToString() == "70000000000000009")
                    signatureEdition = true;

                else if (Steamworks.SteamUser.GetSteamID().ToString() == "70000000000000010")
                    signatureEdition = true;

                else if (Steamworks.SteamUser.GetSteamID().ToString() == "70000000000000011")
                    signatureEdition = true;

                else if (Steamworks.SteamUser.GetSteamID().ToString() == "70000000000000012")
                    signatureEdition = true;

                else if (Steamworks.SteamUser.GetSteamID().ToString() == "70000000000000013")
                    signatureEdition = true;

                else if (Steamworks.SteamUser.GetSteamID().ToString() == "70000000000000014")
                    signatureEdition = true;

                else if (Steamworks.SteamUser.GetSteamID().ToString() == "70000000000000015")
                    signatureEdition = true;

                else if (Steamworks.SteamUser.GetSteamID().ToString() == "70000000000000016")
                    signatureEdition = true;

                else if (Steamworks.SteamUser.GetSteamID().ToString() == "70000000000000017")
                    signatureEdition = true;

                else if (Steamworks.SteamUser.GetSteamID().ToString() == "70000000000000018")
                    signatureEdition = true;

                else if (Steamworks.SteamUser.GetSteamID().ToString() == "70000000000000019")
                    signatureEdition = true;

                else if (Steamworks.SteamUser.GetSteamID().ToString() == "70000000000000020")
                    signatureEdition = true;

                else if (Steamworks.SteamUser.GetSteamID().ToString() == "70000000000000021")
                    signatureEdition = true;

                else if (Steamworks.SteamUser.GetSteamID().ToString() == "70000000000000022")
                    signatureEdition = true;

                else if (Steamworks.SteamUser.GetSteamID().ToString() == "70000000000000023")
                    signatureEdition = true;

                else if (Steamworks.SteamUser.GetSteamID().ToString() == "70000000000000024")
                    signatureEdition = true;
            }
            else
            {
                // GetPersonaName returns the user's Steam display name.
                hello.text = "Hi " + SteamFriends.GetPersonaName();
            }
        }


        // This check sits after the Steam block and depends only on the flag.
        if (signatureEdition)
        {
            signature.SetActive(true);
            // (1, 1, 0) is full red and green with no blue, a yellow tint. The version text gets
            // the suffix appended to whatever it already shows.
            background.color = new Color(1f, 1f, 0f);
            version.text += " [SPECIAL EDITION]";
        }
    }

}
