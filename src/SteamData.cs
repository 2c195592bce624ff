/*
 * Keeps game totals restored from PlayerPrefs and unlocks Steam achievements once those totals
 * pass fixed thresholds. OnEnable registers the Steam callbacks and restores the totals. Update
 * then requests current stats until Steam accepts the request. Once OnUserStatsReceived marks the
 * stats valid and loads each achievement's unlocked state, Update checks every locked achievement
 * against its total each frame. Game code feeds values in through UpdateStats. UpdateStats and
 * UnlockAchievement raise m_bStoreStats, so the next Update calls StoreStats, retrying each frame
 * until it succeeds. OnEnable and Update return at once when SteamManager is not initialized, so
 * the totals are not loaded then.
 */
using Steamworks;
using UnityEngine;

public class SteamData : MonoBehaviour
{
    //Our GameID
    private CGameID m_GameID;

    /// <summary>
    /// Set once RequestCurrentStats is accepted, so the request is not sent again every frame.
    /// </summary>
    private bool m_bRequestedStats;
    /// <summary>
    /// Becomes true only after Steam returns stats for this game; achievement checks wait for it.
    /// </summary>
    private bool m_bStatsValid;

    /// <summary>
    /// Pending-store flag raised by any change and cleared only when StoreStats reports success.
    /// </summary>
    private bool m_bStoreStats;

    //Steam data
    [HideInInspector]
    public int totalMoney;

    [HideInInspector]
    public int totalWorkers;

    [HideInInspector]
    public int totalUfos;

    [HideInInspector]
    public int totalBuildings;

    [HideInInspector]
    public int companyLevel;

    [HideInInspector]
    public int income;

    private float m_ulTickCountGameStart;
    private double m_flGameDurationSeconds;

    //Steam callbacks
    protected Callback<UserStatsReceived_t> m_UserStatsReceived;

    /// <summary>
    /// The callback handles are kept in fields so the registrations stay referenced while the
    /// component lives.
    /// </summary>
    protected Callback<UserStatsStored_t> m_UserStatsStored;
    protected Callback<UserAchievementStored_t> m_UserAchievementStored;

    //List of achievements
    private Achievement_t[] m_Achievements = new Achievement_t[] {
        new Achievement_t(Achievement.ach_1m, "$1 Million", "So much money!"),
        new Achievement_t(Achievement.ach_20k, "$20,200", "Reach $20k per day in income."),
        new Achievement_t(Achievement.ach_8k, "$8,000", "Reach $8,000 per day in income."),
        new Achievement_t(Achievement.ach_2k, "$2,000", "Reach $2,000 per day in income."),
        new Achievement_t(Achievement.ach_50_ufos, "Aliens massacre!", "Shoot down 50 UFO's"),
        new Achievement_t(Achievement.ach_20_offices, "So much workspace!", "Build 20 offices."),
        new Achievement_t(Achievement.ach_10_hires, "$Just getting started.", "Hire 10 workers."),
        new Achievement_t(Achievement.ach_50_hires, "$The company is growing!", "Hire 50 workers."),
        new Achievement_t(Achievement.ach_100_hires, "$Workers, workers everywhere!", "Hire 100 workers."),
        new Achievement_t(Achievement.ach_next_step, "$The next step", "Reach level 10.")
    };

    /// <summary>
    /// A missing PlayerPrefs key reads as 0, so a fresh save starts every total at zero; totalMoney
    /// comes from the CompanyMoney key and income from SteamDataIncome.
    /// </summary>
    private void OnEnable()
    {
        // We only need to do this if we're using Steam
        if (!SteamManager.Initialized)
            return;

        //Get the game ID
        m_GameID = new CGameID(SteamUtils.GetAppID());

        m_UserStatsReceived = Callback<UserStatsReceived_t>.Create(OnUserStatsReceived);
        m_UserStatsStored = Callback<UserStatsStored_t>.Create(OnUserStatsStored);
        m_UserAchievementStored = Callback<UserAchievementStored_t>.Create(OnAchievementStored);

        //Retrieve the data
        totalMoney = PlayerPrefs.GetInt("CompanyMoney");
        totalWorkers = PlayerPrefs.GetInt("TotalWorkers");
        totalUfos = PlayerPrefs.GetInt("TotalUfos");
        totalBuildings = PlayerPrefs.GetInt("TotalBuildings");
        companyLevel = PlayerPrefs.GetInt("CompanyLevel");
        income = PlayerPrefs.GetInt("SteamDataIncome");

        // Resetting both flags makes every enable send a fresh stats request and skip achievement
        // checks until the received callback arrives.
        m_bRequestedStats = false;
        m_bStatsValid = false;
    }

    private void Update()
    {
        // We only need to do this if we're using Steam
        if (!SteamManager.Initialized)
            return;

        // A false return from RequestCurrentStats leaves the flag clear, so the request is tried
        // again on the next frame.
        if (!m_bRequestedStats)
        {
            // We only need to do this if we're using Steam
            if (!SteamManager.Initialized)
            {
                m_bRequestedStats = true;
                return;
            }

            bool bSuccess = SteamUserStats.RequestCurrentStats();

            m_bRequestedStats = bSuccess;
        }

        // Achievement states come from Steam in OnUserStatsReceived; until then nothing is checked
        // or unlocked.
        if (!m_bStatsValid)
            return;

        //Check for achievements
        foreach (Achievement_t achievement in m_Achievements)
        {
            // Achievements already marked as unlocked, either by Steam or earlier this session,
            // are skipped, so SetAchievement is not repeated for them.
            if (achievement.m_bAchieved)
                continue;

            switch (achievement.m_eAchievementID)
            {
                case Achievement.ach_1m:
                    if (totalMoney >= 1000000)
                        UnlockAchievement(achievement);
                    break;

                // The income tiers are independent: an income of 9000 unlocks ach_8k and ach_2k in
                // the same pass, while ach_20k stays locked.
                case Achievement.ach_20k:
                    if (income >= 20000)
                        UnlockAchievement(achievement);
                    break;

                case Achievement.ach_8k:
                    if (income >= 8000)
                        UnlockAchievement(achievement);
                    break;

                case Achievement.ach_2k:
                    if (income >= 2000)
                        UnlockAchievement(achievement);
                    break;

                case Achievement.ach_50_ufos:
                    if (totalUfos >= 50)
                        UnlockAchievement(achievement);
                    break;

                case Achievement.ach_20_offices:
                    if (totalBuildings >= 20)
                        UnlockAchievement(achievement);
                    break;

                // All three hire tiers read totalWorkers, which UpdateStats overwrites rather than
                // adds to; a jump straight to 120 unlocks all three at once.
                case Achievement.ach_10_hires:
                    if (totalWorkers >= 10)
                        UnlockAchievement(achievement);
                    break;

                case Achievement.ach_50_hires:
                    if (totalWorkers >= 50)
                        UnlockAchievement(achievement);
                    break;

                case Achievement.ach_100_hires:
                    if (totalWorkers >= 100)
                        UnlockAchievement(achievement);
                    break;

                case Achievement.ach_next_step:
                    if (companyLevel >= 10)
                        UnlockAchievement(achievement);
                    break;
            }
        }

        //Store the stats
        if (m_bStoreStats)
        {
            // While StoreStats returns false the flag stays set and the call repeats next frame;
            // the upload's outcome arrives later in OnUserStatsStored.
            bool bSuccess = SteamUserStats.StoreStats();
            m_bStoreStats = !bSuccess; // keep trying until the store succeeds
        }
    }

    //Send data to Steam
    public void UpdateStats(string type, int amount)
    {
        //Check for the type and update accordingly
        if (type == "totalMoney")
            totalMoney = amount;

        else if (type == "income")
        {
            // Income replaces the old value and is saved so OnEnable can restore it.
            income = amount;
            PlayerPrefs.SetInt("SteamDataIncome", income);
        }

        else if (type == "ufo")
        {
            // UFO and building counts accumulate, so amount is a delta: a total of 48 followed by
            // UpdateStats("ufo", 2) gives 50, which meets ach_50_ufos.
            totalUfos += amount;
            PlayerPrefs.SetInt("TotalUfos", totalUfos);
        }

        else if (type == "building")
        {
            totalBuildings += amount;
            PlayerPrefs.SetInt("TotalBuildings", totalBuildings);
        }

        else if (type == "workers")
            totalWorkers = amount;

        else if (type == "companyLevel")
            companyLevel = amount;

        m_flGameDurationSeconds = Time.time - m_ulTickCountGameStart;

        // Every call sets this flag, even one with an unrecognised type. totalMoney, workers and
        // companyLevel are only held in memory here and are not written to PlayerPrefs.
        m_bStoreStats = true; //set the flag to store the data on the next update()
    }

    /// <summary>
    /// Finds the public field named by type through reflection, adds distance to it and writes it
    /// back; the value is unboxed as float, so type must name a float field.
    /// </summary>
    public void UpdateDistance(string type, float distance)
    {
        //Get the type
        float current = (float)GetType().GetField(type).GetValue(this);

        //Update it
        current += distance;
        GetType().GetField(type).SetValue(this, current);

        m_bStoreStats = true; //set the flag to store the data on the next update()
    }

    //Unlock the achievement.
    private void UnlockAchievement(Achievement_t achievement)
    {
        // Marking it locally first stops Update from calling SetAchievement again; Steam uploads
        // the unlock only when the flagged StoreStats runs.
        achievement.m_bAchieved = true;
        SteamUserStats.SetAchievement(achievement.m_eAchievementID.ToString());
        m_bStoreStats = true; //set the flag to store the data on the next update()
    }

    //Callbacks
    private void OnUserStatsReceived(UserStatsReceived_t pCallback)
    {
        // OnUserStatsStored also calls this method directly to reload achievement state.
        if (!SteamManager.Initialized)
            return;

        // we may get callbacks for other games' stats arriving, ignore them
        if ((ulong)m_GameID == pCallback.m_nGameID)
        {
            if (EResult.k_EResultOK == pCallback.m_eResult)
            {
                Debug.Log("Received stats and achievements from Steam\n");

                m_bStatsValid = true;

                // load achievements
                foreach (Achievement_t ach in m_Achievements)
                {
                    // Steam's stored state overwrites m_bAchieved. On success, Steam's display
                    // name and description replace the built-in strings; a false return keeps both
                    // and logs the API name.
                    bool ret = SteamUserStats.GetAchievement(ach.m_eAchievementID.ToString(), out ach.m_bAchieved);
                    if (ret)
                    {
                        ach.m_strName = SteamUserStats.GetAchievementDisplayAttribute(ach.m_eAchievementID.ToString(), "name");
                        ach.m_strDescription = SteamUserStats.GetAchievementDisplayAttribute(ach.m_eAchievementID.ToString(), "desc");
                    }
                    else
                    {
                        Debug.LogWarning("SteamUserStats.GetAchievement failed for Achievement " + ach.m_eAchievementID +
                                         "\nIs it registered in the Steam Partner site?");
                    }
                }
            }
            else
            {
                Debug.Log("RequestStats - failed, " + pCallback.m_eResult);
            }
        }
    }

    private void OnUserStatsStored(UserStatsStored_t pCallback)
    {
        // we may get callbacks for other games' stats arriving, ignore them
        if ((ulong)m_GameID == pCallback.m_nGameID)
        {
            if (EResult.k_EResultOK == pCallback.m_eResult)
            {
                Debug.Log("StoreStats - success");
            }
            else if (EResult.k_EResultInvalidParam == pCallback.m_eResult)
            {
                // One or more stats we set broke a constraint. They've been reverted,
                // and we should re-iterate the values now to keep in sync.
                Debug.Log("StoreStats - some failed to validate");

                // Builds a successful received-callback for this game and runs it directly, which
                // reloads every achievement's state and text from Steam without a new request.
                UserStatsReceived_t callback = new UserStatsReceived_t();
                callback.m_eResult = EResult.k_EResultOK;
                callback.m_nGameID = (ulong)m_GameID;
                OnUserStatsReceived(callback);
            }
            else
            {
                Debug.Log("StoreStats - failed, " + pCallback.m_eResult);
            }
        }
    }

    private void OnAchievementStored(UserAchievementStored_t pCallback)
    {
        // we may get callbacks for other games' stats arriving, ignore them
        if ((ulong)m_GameID == pCallback.m_nGameID)
        {
            // A zero max progress is logged as a full unlock; any other value is logged as a
            // progress report with current and max counts.
            if (0 == pCallback.m_nMaxProgress)
            {
                Debug.Log("Achievement '" + pCallback.m_rgchAchievementName + "' unlocked!");
            }
            else
            {
                Debug.Log("Achievement '" + pCallback.m_rgchAchievementName +
                    "' progress callback, (" + pCallback.m_nCurProgress + "," +
                    pCallback.m_nMaxProgress + ")");
            }
        }
    }

    /// <summary>
    /// Each member's name, through ToString, is the API name passed to Steam, so renaming a member
    /// changes which achievement is read or set.
    /// </summary>
    private enum Achievement : int
    {
        ach_1m,
        ach_20k,
        ach_8k,
        ach_2k,
        ach_50_ufos,
        ach_20_offices,
        ach_10_hires,
        ach_50_hires,
        ach_100_hires,
        ach_next_step
    };

    /// <summary>
    /// A mutable record per achievement. Because it is a class, the foreach loops change the
    /// array's entries in place, and GetAchievement can write straight into m_bAchieved.
    /// </summary>
    private class Achievement_t
    {
        public Achievement m_eAchievementID;
        public string m_strName;
        public string m_strDescription;
        public bool m_bAchieved;

        /// <summary>
        /// Creates an achievement
        /// </summary>
        /// <param name="achievementID"></param>
        /// <param name="name"></param>
        /// <param name="desc"></param>
        public Achievement_t(Achievement achievementID, string name, string desc)
        {
            m_eAchievementID = achievementID;
            m_strName = name;
            m_strDescription = desc;
            m_bAchieved = false;
        }
    }
}
