/*
 * Runs a time-limited auto-cooker offer for each cuisine. Each CheckFor method first loads any
 * saved start date. It then counts how many consecutive levels in one city's block of
 * Global.starsAchievedPerLevel have stars. When the count reaches a threshold for the first time,
 * it records the current time as the offer start, saves it and shows an unlock popup. While the
 * offer is unlocked and not purchased, it sets an end time 72 hours after the start and runs a
 * coroutine that refreshes two labels every 0.2 seconds; at zero it clears the unlocked flag, sets
 * a flag that keeps the countdown from starting again, and refreshes the appliance UI. State is
 * shared through static flags on Global and per-cuisine start and end date fields.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using Firebase.Analytics;

public partial class UpgradeMenuState : MenuState
{    //AutoCookerTapas
    /// <summary>
    /// Writes the Tapas start date with DateTime.ToString, which formats with the current culture.
    /// LoadDateTapas reads the same key back with Convert.ToDateTime, so both methods must keep
    /// this exact key string.
    /// </summary>
    void SaveDateTapas()
    {
        PlayerPrefs.SetString("startDateAutoCookerAvailableForTapas", startDateAutoCookerAvailableForTapas.ToString());
    }
    //AutoCookerPasta
    void LoadDate()
    {
        // Reads the Pasta start date saved under this key. When the key is missing, the empty
        // default skips the assignment and leaves startDateAutoCookerAvailableForPasta unchanged.
        // CheckForAutoCookerUnlocked calls this first so that endDate is computed from the stored
        // start and not from the field's previous value.
        string data = PlayerPrefs.GetString("startDateAutoCookerTimer", string.Empty);
        if (!string.IsNullOrEmpty(data))
        {
            // Convert.ToDateTime parses with the current culture and throws FormatException if the
            // stored text is not a valid date. Text written under a different culture setting can
            // therefore fail to parse here.
            startDateAutoCookerAvailableForPasta =Convert.ToDateTime(data);
        }
    }
    // AutoCookerTexMex
    void LoadDateTexMex()
    {
        // Same pattern as LoadDate: an empty or missing entry leaves
        // startDateAutoCookerAvailableForTexMex untouched, and any other text must parse as a
        // date.
        string data = PlayerPrefs.GetString("startDateAutoCookerTimerTexMex", string.Empty);
        if (!string.IsNullOrEmpty(data))
        {
            startDateAutoCookerAvailableForTexMex = Convert.ToDateTime(data);
        }
    }
    // AutoCookerSpaceStreet
    void LoadDateSpaceStreet()
    {
        // An empty result means nothing was saved yet, so the SpaceStreet start date keeps
        // whatever value it already had.
        string data = PlayerPrefs.GetString("startDateAutoCookerTimerSpaceStreet", string.Empty);
        if (!string.IsNullOrEmpty(data))
        {
            startDateAutoCookerAvailableForSpaceStreet = Convert.ToDateTime(data);
        }
    }
    //AutoCookerAsian_
    void LoadDateAsian()
    {
        // Writes a line to the Unity console on every call, which includes each call to
        // CheckForAutoCookerUnlockedAsian.
        print("LoadDateAsian");
        string data = PlayerPrefs.GetString("startDateAutoCookerTimerAsian", string.Empty);
        if (!string.IsNullOrEmpty(data))
        {
            startDateAutoCookerAvailableForAsian = Convert.ToDateTime(data);
        }
    }
    //AutoCookerBBQ
    void LoadDateBBQ()
    {
        // The BBQ entry uses an "AutoOven" key and fills the oven start date field; the parsing
        // rules are the same as for the cooker entries.
        string data = PlayerPrefs.GetString("startDateAutoOvenTimerBBQ", string.Empty);
        if (!string.IsNullOrEmpty(data))
        {
            startDateAutoOvenAvailableForBBQ = Convert.ToDateTime(data);
        }
    }
    //AutoCookerBreakFast_
    void LoadDateBreakFast()
    {
        // Loads the BreakFast start date only when a non-empty string was stored under this key.
        string data = PlayerPrefs.GetString("startDateAutoCookerBreakFast", string.Empty);
        if (!string.IsNullOrEmpty(data))
        {
            startDateAutoCookerAvailableForBreakFast = Convert.ToDateTime(data);
        }
    }
    //AutoCookerIceCream_
    void LoadDateIceCream()
    {
        // The IceCream key ends in the same words as its field, so the key string here must match
        // whatever the matching save uses.
        string data = PlayerPrefs.GetString("startDateAutoCookerAvailableForIceCream", string.Empty);
        if (!string.IsNullOrEmpty(data))
        {
            startDateAutoCookerAvailableForIceCream = Convert.ToDateTime(data);
        }
    }
    //AutoCookerBubbleTea
    void LoadDateBubbleTea()
    {
        // Loads the BubbleTea start date when present; unparsable text throws from
        // Convert.ToDateTime.
        string data = PlayerPrefs.GetString("startDateAutoCookerAvailableForBubbleTea", string.Empty);
        if (!string.IsNullOrEmpty(data))
        {
            startDateAutoCookerAvailableForBubbleTea = Convert.ToDateTime(data);
        }
    }
    //AutoCookerAlpine
    void LoadDateAlpine()
    {
        // Loads the Alpine start date when present; a missing key leaves the field as it was.
        string data = PlayerPrefs.GetString("startDateAutoCookerAvailableForAlpine", string.Empty);
        if (!string.IsNullOrEmpty(data))
        {
            startDateAutoCookerAvailableForAlpine = Convert.ToDateTime(data);
        }
    }
    //AutoCookerTapas
    void LoadDateTapas()
    {
        // Reads back the value that SaveDateTapas writes under the identical key.
        string data = PlayerPrefs.GetString("startDateAutoCookerAvailableForTapas", string.Empty);
        if (!string.IsNullOrEmpty(data))
        {
            startDateAutoCookerAvailableForTapas = Convert.ToDateTime(data);
        }
    }
    /// <summary>
    /// Handles Pasta in two stages. The first stage runs only before the countdown has ended and
    /// before purchase: it checks star progress and starts the offer. The second stage runs on
    /// every call while the offer is unlocked and unpurchased: it sets endDate and starts the
    /// countdown coroutine.
    /// </summary>
    public void CheckForAutoCookerUnlocked()
    {
        // The saved start date must be loaded before either stage, because the second stage
        // derives endDate from it even when the first stage is skipped.
        LoadDate();
        // After CheckTimer sets isAutoCookerPurchasedTimerEnd, this gate stays closed, so an
        // expired offer is not unlocked again by progress alone.
        if (!Global.isAutoCookerPurchasedTimerEnd && !Global.isAutoCookerPurchased)
        {
            // Pasta uses city index 0, so the product is always 0 and the scan begins at the first
            // entry of starsAchievedPerLevel.
            int totalLevelsCompleted = (0) * Global.totalLevelsPerCity[0];
            int count = 0;
            bool isLevelCompleted = false;
            // Scans one city's block of levels. Entries of 1, 2 or 3 stars add to count, and the
            // first 0 ends the scan, so count is the run of starred levels before the first level
            // without stars. Any other value is neither counted nor stops the scan. Example: stars
            // 2,3,1,0,3 give count 3.
            for (int i = totalLevelsCompleted; i < (totalLevelsCompleted + Global.totalLevelsPerCity[0]); i++)
            {
                switch (Global.starsAchievedPerLevel[i])
                {
                    case 1:
                        count++;
                        break;
                    case 2:
                        count++;
                        break;
                    case 3:
                        count++;
                        break;
                    case 0:
                        // Setting the flag inside the switch lets the check just after it break
                        // out of the for loop; a break inside the switch only leaves the switch.
                        isLevelCompleted = true;
                        break;
                }
                if(isLevelCompleted)
                {break;}
            }           
            // The starting value is replaced in both branches: 5 starred levels when
            // Global.isCheatEnabled is set, otherwise 17.
            int levelCompleted = 5;
            if (Global.isCheatEnabled)
            {
                levelCompleted = 5;
            }
            else
            {
                levelCompleted = 17;
            }

            // Example: with 17 needed, a run of 16 starred levels does nothing; the 17th starred
            // level unlocks the offer on the next call.
            if (count >= levelCompleted)
            {
                // The popup and the new start date happen only on the first unlock. On later calls
                // the unlocked flag is already true, so the original start time, and with it the
                // 72-hour window, is kept.
                if (!Global.isAutoCookerUnlockedForPasta && !Global.isAutoCookerPurchased)
                {
                    // The start time comes from the local clock, DateTime.Now, so the countdown is
                    // measured against device time.
                    startDateAutoCookerAvailableForPasta = DateTime.Now;
                    SaveDate();
                    autoCookerUnlockInfoPopup.SetActive(true);//AutoCookerPasta
                }
                // Set on every call that meets the threshold, not only on the first, which keeps
                // the branch above from running again.
                Global.isAutoCookerUnlockedForPasta = true;
            }
        }
        // Runs whether or not the first stage ran, so a restart with a still-open offer resumes
        // the countdown from the loaded start date.
        if (Global.isAutoCookerUnlockedForPasta && !Global.isAutoCookerPurchased) //AutoCookerPasta
        {
            // The offer lasts 72 hours. Example: a start at 09:00 on day 1 gives an endDate of
            // 09:00 on day 4.
            double dueday = 72;
            endDate = startDateAutoCookerAvailableForPasta.AddHours(dueday);
            // Each call starts another CheckTimer coroutine. All copies poll the same flags and
            // labels, and they all stop once the flags change.
            StartCoroutine(CheckTimer());
        }

    }
    /// <summary>
    /// Same two-stage flow for TexMex, using the Maxicon-named Global flags. It scans city index 2
    /// and needs 21 starred levels, or 5 with cheats on.
    /// </summary>
    public void CheckForAutoCookerUnlockedTexMex()
    {

        LoadDateTexMex();
        if (!Global.isAutoCookerPurchasedTimerEndTexMex && !Global.isAutoCookerPurchasedForMaxicon)
        {
            // The start index is the city index times that city's own level count. Example: if
            // totalLevelsPerCity[2] were 40, the scan would cover entries 80 through 119.
            int totalLevelsCompleted = (2) * Global.totalLevelsPerCity[2];
            int count = 0;
            bool isLevelCompleted = false;
            for (int i = totalLevelsCompleted; i < (totalLevelsCompleted + Global.totalLevelsPerCity[2]); i++)
            {
                switch (Global.starsAchievedPerLevel[i])
                {
                    case 1:
                        count++;
                        break;
                    case 2:
                        count++;
                        break;
                    case 3:
                        count++;
                        break;
                    case 0:
                        isLevelCompleted = true;
                        break;
                }
                if (isLevelCompleted)
                { break; }
            }
            // The initial 2 is always replaced: 5 with cheats, otherwise 21.
            int levelCompleted = 2;
            if (Global.isCheatEnabled)
            {
                levelCompleted = 5;
            }
            else
            {
                levelCompleted = 21;
            }

            if (count >= levelCompleted)
            {
                // Unlike Pasta, only the unlocked flag is checked here. The outer gate already
                // excludes a purchased TexMex cooker.
                if (!Global.isAutoCookerUnlockedForMaxicon)
                {
                    startDateAutoCookerAvailableForTexMex = DateTime.Now;
                    SaveDateTexMex();
                    autoCookerTexMex.autoCookerUnlockInfoPopupTexMex.SetActive(true);//AutoCookerTexMex
                }
                Global.isAutoCookerUnlockedForMaxicon = true;
            }
        }
        // The countdown starts only while unlocked and unpurchased. endDateTexMex is set from the
        // loaded or just-recorded start date.
        if (Global.isAutoCookerUnlockedForMaxicon && !Global.isAutoCookerPurchasedForMaxicon) //AutoCookerTexMex
        {
            double dueday = 72;
            endDateTexMex = startDateAutoCookerAvailableForTexMex.AddHours(dueday);
            StartCoroutine(CheckTimerTexMex());
        }

    }
    /// <summary>
    /// Static, so the value is shared by every UpgradeMenuState instance and lasts for the whole
    /// app session.
    /// </summary>
    private static int availableKitchenItems = 0;

    /// <summary>
    /// SpaceStreet variant: it scans city index 14 and needs 15 starred levels, or 5 with cheats.
    /// The countdown runs through CheckTimerSpaceStreet.
    /// </summary>
    public void CheckForAutoCookerUnlockedSpaceStreet()
    {
        LoadDateSpaceStreet();
        if (!Global.isAutoCookerPurchasedTimerEndSpaceStreet && !Global.isAutoCookerPurchasedForSpaceStreet)
        {
            // Example: if totalLevelsPerCity[14] were 20, the scan would start at entry 280 and
            // end at entry 299.
            int totalLevelsCompleted = (14) * Global.totalLevelsPerCity[14];
            int count = 0;
            bool isLevelCompleted = false;
            for (int i = totalLevelsCompleted; i < (totalLevelsCompleted + Global.totalLevelsPerCity[14]); i++)
            {
                switch (Global.starsAchievedPerLevel[i])
                {
                    case 1:
                        count++;
                        break;
                    case 2:
                        count++;
                        break;
                    case 3:
                        count++;
                        break;
                    case 0:
                        isLevelCompleted = true;
                        break;
                }
                if (isLevelCompleted)
                { break; }
            }
            int levelCompleted = 2;
            if (Global.isCheatEnabled)
            {
                levelCompleted = 5;
            }
            else
            {
                levelCompleted = 15;
            }

            // Adds the run length to the start index. This gives the position just past the last
            // counted level; nothing in this method reads the value afterwards.
            int completelevelCount = (14) * Global.totalLevelsPerCity[14] + count;
            if (count >= levelCompleted)
            {
                // The start date is recorded and saved only the first time the threshold is met,
                // so a later call does not restart the 72 hours.
                if (!Global.isAutoCookerUnlockedForSpaceStreet)
                {
                    startDateAutoCookerAvailableForSpaceStreet = DateTime.Now;
                    SaveDateSpaceStreet();
                    autoCookerSpaceStreet.autoCookerUnlockInfoPopupSpaceStreet.SetActive(true);//AutoCookerSpaceStreet
                }
                Global.isAutoCookerUnlockedForSpaceStreet = true;
            }
        }
        if (Global.isAutoCookerUnlockedForSpaceStreet && !Global.isAutoCookerPurchasedForSpaceStreet) //AutoCookerSpaceStreet
        {
            double dueday = 72;
            endDateSpaceStreet = startDateAutoCookerAvailableForSpaceStreet.AddHours(dueday);
            StartCoroutine(CheckTimerSpaceStreet());
        }
    }
    /// <summary>
    /// Asian variant: it scans city index 5 and needs 31 starred levels, or 5 with cheats.
    /// LoadDateAsian runs first and also prints a console line.
    /// </summary>
    public void CheckForAutoCookerUnlockedAsian()
    {
        LoadDateAsian();
        if (!Global.isAutoCookerPurchasedTimerEndAsian && !Global.isAutoCookerPurchasedForAsian)
        {
            // The block begins at 5 times totalLevelsPerCity[5] and is as long as that same count.
            int totalLevelsCompleted = (5) * Global.totalLevelsPerCity[5];
            int count = 0;
            bool isLevelCompleted = false;
            for (int i = totalLevelsCompleted; i < (totalLevelsCompleted + Global.totalLevelsPerCity[5]); i++)
            {
                switch (Global.starsAchievedPerLevel[i])
                {
                    case 1:
                        count++;
                        break;
                    case 2:
                        count++;
                        break;
                    case 3:
                        count++;
                        break;
                    case 0:
                        isLevelCompleted = true;
                        break;
                }
                if (isLevelCompleted)
                { break; }
            }
            int levelCompleted = 2;
            if (Global.isCheatEnabled)
            {
                levelCompleted = 5;
            }
            else
            {
                levelCompleted = 31;
            }

            if (count >= levelCompleted)
            {
                // First unlock only: store Now, save it, and show the Asian unlock popup.
                if (!Global.isAutoCookerUnlockedForAsian)
                {
                    startDateAutoCookerAvailableForAsian = DateTime.Now;
                    SaveDateAsian();
                    autoCookerAsian.autoCookerUnlockInfoPopupAsian.SetActive(true);//AutoCookerAsian
                }
                Global.isAutoCookerUnlockedForAsian = true;
            }
        }
        if (Global.isAutoCookerUnlockedForAsian && !Global.isAutoCookerPurchasedForAsian) //AutoCookerAsian
        {
            double dueday = 72;
            endDateAsian = startDateAutoCookerAvailableForAsian.AddHours(dueday);
            StartCoroutine(CheckTimerAsian());
        }
    }
    /// <summary>
    /// BBQ uses oven-named flags and fields throughout. It scans city index 6 and needs 29 starred
    /// levels, or 5 with cheats.
    /// </summary>
    public void CheckForAutoOvenUnlockedBBQ()
    {
        LoadDateBBQ();
        if (!Global.isAutoOvenPurchasedTimerEndBBQ && !Global.isAutoOvenPurchasedForBBQ)
        {
            // The block starts at 6 times totalLevelsPerCity[6]. Example: with 25 levels per city,
            // it covers entries 150 through 174.
            int totalLevelsCompleted = (6) * Global.totalLevelsPerCity[6];
            int count = 0;
            bool isLevelCompleted = false;
            for (int i = totalLevelsCompleted; i < (totalLevelsCompleted + Global.totalLevelsPerCity[6]); i++)
            {
                switch (Global.starsAchievedPerLevel[i])
                {
                    case 1:
                        count++;
                        break;
                    case 2:
                        count++;
                        break;
                    case 3:
                        count++;
                        break;
                    case 0:
                        isLevelCompleted = true;
                        break;
                }
                if (isLevelCompleted)
                { break; }
            }
            int levelCompleted = 2;
            if (Global.isCheatEnabled)
            {
                levelCompleted = 5;
            }
            else
            {
                levelCompleted = 29;
            }

            if (count >= levelCompleted)
            {
                if (!Global.isAutoOvenUnlockedForBBQ)
                {
                    startDateAutoOvenAvailableForBBQ = DateTime.Now;
                    SaveDateBBQ();
                    autoOvenBBQ.autoOvenUnlockInfoPopupBBQ.SetActive(true);//AutoCookerBBQ
                }
                Global.isAutoOvenUnlockedForBBQ = true;
            }
        }
        // The timer end is 72 hours after startDateAutoOvenAvailableForBBQ, and CheckTimerBBQ
        // drives the labels.
        if (Global.isAutoOvenUnlockedForBBQ && !Global.isAutoOvenPurchasedForBBQ) //AutoCookerBBQ
        {
            double dueday = 72;
            endDateBBQ = startDateAutoOvenAvailableForBBQ.AddHours(dueday);
            StartCoroutine(CheckTimerBBQ());
        }
    }
    /// <summary>
    /// BreakFast variant: it scans city index 7 and needs 27 starred levels, or 5 with cheats. The
    /// countdown starts only while the menu system's current state is UpgradeMenuState.
    /// </summary>
    public void CheckForAutoCookerUnlockedBreakFast()
    {
        LoadDateBreakFast();
        if (!Global.isAutoCookerPurchasedTimerEndBreakFast && !Global.isAutoCookerPurchasedForBreakFast)
        {
            int totalLevelsCompleted = (7) * Global.totalLevelsPerCity[7];
            int count = 0;
            bool isLevelCompleted = false;
            for (int i = totalLevelsCompleted; i < (totalLevelsCompleted + Global.totalLevelsPerCity[7]); i++)
            {
                switch (Global.starsAchievedPerLevel[i])
                {
                    case 1:
                        count++;
                        break;
                    case 2:
                        count++;
                        break;
                    case 3:
                        count++;
                        break;
                    case 0:
                        isLevelCompleted = true;
                        break;
                }
                if (isLevelCompleted)
                { break; }
            }
            // Both branches below set the value again, so the initial 27 only matches the
            // non-cheat value.
            int levelCompleted = 27;
            if (Global.isCheatEnabled)
            {
                levelCompleted = 5;
            }
            else
            {
                levelCompleted = 27;
            }

            if (count >= levelCompleted)
            {
                if (!Global.isAutoCookerUnlockedForBreakFast)
                {
                    startDateAutoCookerAvailableForBreakFast = DateTime.Now;
                    SaveDateBreakFast();
                    autoCookerBreakFast.autoCookerUnlockInfoPopupBreakFast.SetActive(true);//AutoCookerBreakFast
                }
                Global.isAutoCookerUnlockedForBreakFast = true;
            }
        }
        if (Global.isAutoCookerUnlockedForBreakFast && !Global.isAutoCookerPurchasedForBreakFast) //AutoCookerBreakFast
        {
            // When another menu state is current, unlocking still happens above, but
            // endDateBreakFast is not set and no coroutine starts until a call is made while this
            // state is current.
            if (MenuSystem.instance.CurrentStateID.Equals(StateID.UpgradeMenuState))
            {

                double dueday = 72;
                endDateBreakFast = startDateAutoCookerAvailableForBreakFast.AddHours(dueday);
                StartCoroutine(CheckTimerBreakFast());
            }

        }
    }
    /// <summary>
    /// IceCream variant: it scans city index 9 and needs 28 starred levels, or 5 with cheats. It
    /// also starts the timer only while UpgradeMenuState is current.
    /// </summary>
    public void CheckForAutoCookerUnlockedIceCream()
    {
        LoadDateIceCream();
        // Only the timer-end flag gates progress checking here. A purchased IceCream cooker still
        // has its levels scanned, but the purchased check below keeps the timer from starting.
        if (!Global.isAutoCookerPurchasedTimerEndIceCream)
        {
            // Example: if totalLevelsPerCity[9] were 30, the scan would cover entries 270 through
            // 299.
            int totalLevelsCompleted = (9) * Global.totalLevelsPerCity[9];
            int count = 0;
            bool isLevelCompleted = false;
            for (int i = totalLevelsCompleted; i < (totalLevelsCompleted + Global.totalLevelsPerCity[9]); i++)
            {
                switch (Global.starsAchievedPerLevel[i])
                {
                    case 1:
                        count++;
                        break;
                    case 2:
                        count++;
                        break;
                    case 3:
                        count++;
                        break;
                    case 0:
                        isLevelCompleted = true;
                        break;
                }
                if (isLevelCompleted)
                { break; }
            }
            int levelCompleted = 28;
            if (Global.isCheatEnabled)
            {
                levelCompleted = 5;
            }
            else
            {
                levelCompleted = 28;
            }

            if (count >= levelCompleted)
            {
                if (!Global.isAutoCookerUnlockedForIceCream)
                {
                    startDateAutoCookerAvailableForIceCream = DateTime.Now;
                    SaveDateIceCream();
                    autoCookerIceCream.autoCookerUnlockInfoPopupIceCream.SetActive(true);//AutoCookerIceCream
                }
                Global.isAutoCookerUnlockedForIceCream = true;
            }
        }
        if (Global.isAutoCookerUnlockedForIceCream && !Global.isAutoCookerPurchasedForIceCream) //AutoCookerIceCream
        {
            // Starting the countdown depends on the current menu state, so a call made from
            // another state leaves the timer idle.
            if (MenuSystem.instance.CurrentStateID.Equals(StateID.UpgradeMenuState))
            {
                double dueday = 72;
                endDateIceCream = startDateAutoCookerAvailableForIceCream.AddHours(dueday);
                StartCoroutine(CheckTimerIceCream());
            }
        }
    }
    /// <summary>
    /// BubbleTea variant: it scans city index 10 and needs 28 starred levels, or 5 with cheats.
    /// Progress checking is gated by Global.isAutoCookerEnabledForBubbleTea rather than a timer-end
    /// flag.
    /// </summary>
    public void CheckForAutoCookerUnlockedBubbleTea()
    {
        LoadDateBubbleTea();
        // While the enabled flag is false, progress is checked on every call. Once it is set, only
        // the timer stage below can run.
        if (!Global.isAutoCookerEnabledForBubbleTea)
        {
            int totalLevelsCompleted = (10) * Global.totalLevelsPerCity[10];
            int count = 0;
            bool isLevelCompleted = false;
            for (int i = totalLevelsCompleted; i < (totalLevelsCompleted + Global.totalLevelsPerCity[10]); i++)
            {
                switch (Global.starsAchievedPerLevel[i])
                {
                    case 1:
                        count++;
                        break;
                    case 2:
                        count++;
                        break;
                    case 3:
                        count++;
                        break;
                    case 0:
                        isLevelCompleted = true;
                        break;
                }
                if (isLevelCompleted)
                { break; }
            }
            int levelCompleted = 28;
            if (Global.isCheatEnabled)
            {
                levelCompleted = 5;
            }
            else
            {
                levelCompleted = 28;
            }

            if (count >= levelCompleted)
            {
                // When the unlocked flag is already true, the start date and popup are left alone
                // and only the flag is set again.
                if (!Global.isAutoCookerUnlockedForBubbleTea)
                {
                    startDateAutoCookerAvailableForBubbleTea = DateTime.Now;
                    SaveDateBubbleTea();
                    autoCookerBubbleTea.autoCookerUnlockInfoPopupBubbleTea.SetActive(true);//AutoCookerBubbleTea
                }
                Global.isAutoCookerUnlockedForBubbleTea = true;
            }
        }
        if (Global.isAutoCookerUnlockedForBubbleTea && !Global.isAutoCookerPurchasedForBubbleTea) //AutoCookerBubbleTea
        {
            if (MenuSystem.instance.CurrentStateID.Equals(StateID.UpgradeMenuState))
            {
                double dueday = 72;
                endDateBubbleTea = startDateAutoCookerAvailableForBubbleTea.AddHours(dueday);
                StartCoroutine(CheckTimerBubbleTea());
            }
        }
    }
    /// <summary>
    /// Alpine variant: it scans city index 12 and needs 28 starred levels, or 5 with cheats. It is
    /// gated by Global.isAutoCookerEnabledForAlpine, and the timer starts only in UpgradeMenuState.
    /// </summary>
    public void CheckForAutoCookerUnlockedAlpine()
    {
        LoadDateAlpine();
        if (!Global.isAutoCookerEnabledForAlpine)
        {
            // Example: if totalLevelsPerCity[12] were 20, the scan would start at entry 240.
            int totalLevelsCompleted = (12) * Global.totalLevelsPerCity[12];
            int count = 0;
            bool isLevelCompleted = false;
            for (int i = totalLevelsCompleted; i < (totalLevelsCompleted + Global.totalLevelsPerCity[12]); i++)
            {
                switch (Global.starsAchievedPerLevel[i])
                {
                    case 1:
                        count++;
                        break;
                    case 2:
                        count++;
                        break;
                    case 3:
                        count++;
                        break;
                    case 0:
                        isLevelCompleted = true;
                        break;
                }
                if (isLevelCompleted)
                { break; }
            }
            int levelCompleted = 28;
            if (Global.isCheatEnabled)
            {
                levelCompleted = 5;
            }
            else
            {
                levelCompleted = 28;
            }

            if (count >= levelCompleted)
            {
                if (!Global.isAutoCookerUnlockedForAlpine)
                {
                    startDateAutoCookerAvailableForAlpine = DateTime.Now;
                    SaveDateAlpine();
                    autoCookerAlpine.autoCookerUnlockInfoPopupAlpine.SetActive(true);//AutoCookerAlpine
                }
                Global.isAutoCookerUnlockedForAlpine = true;
            }
        }
        if (Global.isAutoCookerUnlockedForAlpine && !Global.isAutoCookerPurchasedForAlpine) //AutoCookerAlpine
        {
            // The countdown needs both this menu state and an unpurchased, unlocked Alpine cooker.
            if (MenuSystem.instance.CurrentStateID.Equals(StateID.UpgradeMenuState))
            {
                double dueday = 72;
                endDateAlpine = startDateAutoCookerAvailableForAlpine.AddHours(dueday);
                StartCoroutine(CheckTimerAlpine());
            }
        }
    }
    /// <summary>
    /// Tapas variant: it scans city index 13 and needs 29 starred levels, or 5 with cheats. It is
    /// gated by Global.isAutoCookerEnabledForTapas, and the timer starts only in UpgradeMenuState.
    /// </summary>
    public void CheckForAutoCookerUnlockedTapas()
    {
        LoadDateTapas();
        if (!Global.isAutoCookerEnabledForTapas)
        {
            int totalLevelsCompleted = (13) * Global.totalLevelsPerCity[13];
            int count = 0;
            bool isLevelCompleted = false;
            for (int i = totalLevelsCompleted; i < (totalLevelsCompleted + Global.totalLevelsPerCity[13]); i++)
            {
                switch (Global.starsAchievedPerLevel[i])
                {
                    case 1:
                        count++;
                        break;
                    case 2:
                        count++;
                        break;
                    case 3:
                        count++;
                        break;
                    case 0:
                        isLevelCompleted = true;
                        break;
                }
                if (isLevelCompleted)
                { break; }
            }
            int levelCompleted = 29;
            if (Global.isCheatEnabled)
            {
                levelCompleted = 5;
            }
            else
            {
                levelCompleted = 29;
            }

            if (count >= levelCompleted)
            {
                // Like Pasta, the first-unlock branch also requires the Tapas cooker to be
                // unpurchased. A purchased cooker therefore never gets a new start date or popup.
                if (!Global.isAutoCookerUnlockedForTapas && !Global.isAutoCookerPurchasedForTapas)
                {
                    startDateAutoCookerAvailableForTapas = DateTime.Now;
                    SaveDateTapas();
                    // The Tapas popup is shown through its gameObject, while
                    // DisableAutoCookerUnlockInfoPopupTapas calls SetActive on the member
                    // directly.
                    autoCookerTapas.autoCookerUnlockInfoPopupTapas.gameObject.SetActive(true);//AutoCookerTapas
                }
                Global.isAutoCookerUnlockedForTapas = true;
            }
        }
        if (Global.isAutoCookerUnlockedForTapas && !Global.isAutoCookerPurchasedForTapas) //AutoCookerTapas
        {
            if (MenuSystem.instance.CurrentStateID.Equals(StateID.UpgradeMenuState))
            {
                double dueday = 72;
                endDateTapas = startDateAutoCookerAvailableForTapas.AddHours(dueday);
                StartCoroutine(CheckTimerTapas());
            }
        }
    }

    /// <summary>
    /// Plays the tap sound only while isOnceAutocookerCloseSoundPlayed is false. Nothing here sets
    /// that flag, so the sound plays on each call for as long as it stays false.
    /// </summary>
    void CloseButtonSoundPlayOnce()
    {
        if (!isOnceAutocookerCloseSoundPlayed)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        }
    }
    //AutoCookerPasta
    public IEnumerator CheckTimer()
    {
        // Polls the Pasta countdown. The loop ends as soon as the offer is no longer unlocked or
        // the cooker is purchased, whether this coroutine or other code changes those flags.
        while (Global.isAutoCookerUnlockedForPasta && !Global.isAutoCookerPurchased)
        {
            // The wait comes first, so labels are first written 0.2 seconds after the coroutine
            // starts. A purchase made during the wait is not seen until the next loop test.
            yield return new WaitForSeconds(0.2f);
            // DateTime subtraction gives a TimeSpan. Its Days, Hours, Minutes and Seconds
            // components all share the sign of the total, so they turn negative together once
            // endDate has passed.
            TimeSpan remaingTime = endDate - DateTime.Now;
            int Day = remaingTime.Days;
            int Hour = remaingTime.Hours;
            int Min = remaingTime.Minutes;
            int Sec = remaingTime.Seconds;
            // Seconds are left out of the text. Example: with 49 hours 5 minutes 40 seconds left,
            // the label reads 2d:1h:5m.
            string timeRemaining = Day + "d:" + Hour + "h:" + Min + "m";
            autoCookerTimerLable.text = timeRemaining;
            autoCookerUnlockInfoPopupTimerLable.text = timeRemaining;
            // All four components are at or below zero exactly when the remaining span is zero or
            // negative. A device clock past endDate on launch ends the offer on the first tick,
            // after that tick has written the negative values to the labels.
            if (Day <= 0 && Hour <= 0 && Min <= 0 && Sec <= 0)
            {
                // Clearing the unlocked flag ends the while loop on its next test. The timer-end
                // flag keeps CheckForAutoCookerUnlocked from scanning progress and restarting the
                // offer.
                Global.isAutoCookerUnlockedForPasta = false;
                Global.isAutoCookerPurchasedTimerEnd = true;
                // The unlocked flag is false at this point, so the UI is always set up for the
                // locked case here.
                SetUIForAutoCooker(Global.isAutoCookerUnlockedForPasta);
                UpdateApplianceUI();
            }
        }
    }
    //AutoCookerPasta
    public void DisableAutoCookerUnlockInfoPopup()
    {

        // Plays the close sound first, subject to the once flag, then hides the Pasta popup held
        // directly on this class.
        CloseButtonSoundPlayOnce();
        autoCookerUnlockInfoPopup.SetActive(false);
    }
    //AutoCookerTexMex
    public void DisableAutoCookerUnlockInfoPopupTexMex()
    {
        // The TexMex popup is reached through the autoCookerTexMex object, unlike the Pasta popup.
        CloseButtonSoundPlayOnce();
        autoCookerTexMex.autoCookerUnlockInfoPopupTexMex.SetActive(false);
    }
    // AutoCookerSpaceStreet
    public void DisableAutoCookerUnlockInfoPopupSpaceStreet()
    {
        // Same close sequence for the SpaceStreet popup.
        CloseButtonSoundPlayOnce();
        autoCookerSpaceStreet.autoCookerUnlockInfoPopupSpaceStreet.SetActive(false);
    }
    //AutoCookerAsian_
    public void DisableAutoCookerUnlockInfoPopupAsian()
    {
        // Same close sequence for the Asian popup.
        CloseButtonSoundPlayOnce();
        autoCookerAsian.autoCookerUnlockInfoPopupAsian.SetActive(false);
    }
    //AutoCookerBBQ
    public void DisableAutoOvenUnlockInfoPopupBBQ()
    {
        // The BBQ popup is an oven popup reached through autoOvenBBQ.
        CloseButtonSoundPlayOnce();
        autoOvenBBQ.autoOvenUnlockInfoPopupBBQ.SetActive(false);
    }
    //AutoCookerBreakFast_
    public void DisableAutoCookerUnlockInfoPopupBreakFast()
    {
        // Same close sequence for the BreakFast popup.
        CloseButtonSoundPlayOnce();
        autoCookerBreakFast.autoCookerUnlockInfoPopupBreakFast.SetActive(false);
    }
    //AutoCookerIceCream_
    public void DisableAutoCookerUnlockInfoPopupIceCream()
    {
        // Same close sequence for the IceCream popup.
        CloseButtonSoundPlayOnce();
        autoCookerIceCream.autoCookerUnlockInfoPopupIceCream.SetActive(false);
    }
    //AutoCookerBubbleTea
    public void DisableAutoCookerUnlockInfoPopupBubbleTea()
    {
        // Same close sequence for the BubbleTea popup.
        CloseButtonSoundPlayOnce();
        autoCookerBubbleTea.autoCookerUnlockInfoPopupBubbleTea.SetActive(false);
    }
    //AutoCookerAlpine
    public void DisableAutoCookerUnlockInfoPopupAlpine()
    {
        // Same close sequence for the Alpine popup.
        CloseButtonSoundPlayOnce();
        autoCookerAlpine.autoCookerUnlockInfoPopupAlpine.SetActive(false);
    }
    //AutoCookerTapas
    public void DisableAutoCookerUnlockInfoPopupTapas()
    {
        // Same close sequence for the Tapas popup.
        CloseButtonSoundPlayOnce();
        autoCookerTapas.autoCookerUnlockInfoPopupTapas.SetActive(false);
    }
    //AutoCookerTexMex
    public IEnumerator CheckTimerTexMex()
    {
        // Polls the TexMex countdown against endDateTexMex and writes to the two TexMex labels.
        while (Global.isAutoCookerUnlockedForMaxicon && !Global.isAutoCookerPurchasedForMaxicon)
        {
            yield return new WaitForSeconds(0.2f);
            TimeSpan remaingTime = endDateTexMex - DateTime.Now;
            int Day = remaingTime.Days;
            int Hour = remaingTime.Hours;
            int Min = remaingTime.Minutes;
            int Sec = remaingTime.Seconds;
            string timeRemaining = Day + "d:" + Hour + "h:" + Min + "m";
            autoCookerTexMex.autoCookerTimerLableTexMex.text = timeRemaining;
            autoCookerTexMex.autoCookerUnlockInfoPopupTimerLableTexMex.text = timeRemaining;
            // The extra purchased check catches a purchase made during the 0.2-second wait, after
            // the loop condition was last tested, so a just-purchased cooker is not expired.
            if (Day <= 0 && Hour <= 0 && Min <= 0 && Sec <= 0 && !Global.isAutoCookerPurchasedForMaxicon)
            {
                Global.isAutoCookerUnlockedForMaxicon = false;
                // Setting the timer-end flag closes the progress gate in
                // CheckForAutoCookerUnlockedTexMex, so the countdown is not started again.
                Global.isAutoCookerPurchasedTimerEndTexMex = true;
                SetUIForAutoCooker(Global.isAutoCookerUnlockedForMaxicon);
                UpdateApplianceUI();
            }
        }
    }
    // AutoCookerSpaceStreet
    public IEnumerator CheckTimerSpaceStreet()
    {
        // Same countdown for SpaceStreet, using endDateSpaceStreet and the SpaceStreet labels.
        while (Global.isAutoCookerUnlockedForSpaceStreet && !Global.isAutoCookerPurchasedForSpaceStreet)
        {
            yield return new WaitForSeconds(0.2f);
            TimeSpan remaingTime = endDateSpaceStreet - DateTime.Now;
            int Day = remaingTime.Days;
            int Hour = remaingTime.Hours;
            int Min = remaingTime.Minutes;
            int Sec = remaingTime.Seconds;
            string timeRemaining = Day + "d:" + Hour + "h:" + Min + "m";
            autoCookerSpaceStreet.autoCookerTimerLableSpaceStreet.text = timeRemaining;
            autoCookerSpaceStreet.autoCookerUnlockInfoPopupTimerLableSpaceStreet.text = timeRemaining;
            if (Day <= 0 && Hour <= 0 && Min <= 0 && Sec <= 0 && !Global.isAutoCookerPurchasedForSpaceStreet)
            {
                // Clearing the flag ends the loop; the timer-end flag blocks any later re-unlock
                // from progress.
                Global.isAutoCookerUnlockedForSpaceStreet = false;
                Global.isAutoCookerPurchasedTimerEndSpaceStreet = true;
                SetUIForAutoCooker(Global.isAutoCookerUnlockedForSpaceStreet);
                UpdateApplianceUI();
            }
        }
    }
    //AutoCookerAsian_
    IEnumerator CheckTimerAsian()
    {
        // Same countdown for Asian, using endDateAsian. It is not public, unlike the Pasta, TexMex
        // and SpaceStreet timers.
        while (Global.isAutoCookerUnlockedForAsian && !Global.isAutoCookerPurchasedForAsian)
        {
            yield return new WaitForSeconds(0.2f);
            TimeSpan remaingTime = endDateAsian - DateTime.Now;
            int Day = remaingTime.Days;
            int Hour = remaingTime.Hours;
            int Min = remaingTime.Minutes;
            int Sec = remaingTime.Seconds;
            string timeRemaining = Day + "d:" + Hour + "h:" + Min + "m";
            autoCookerAsian.autoCookerTimerLableAsian.text = timeRemaining;
            autoCookerAsian.autoCookerUnlockInfoPopupTimerLableAsian.text = timeRemaining;
            if (Day <= 0 && Hour <= 0 && Min <= 0 && Sec <= 0 && !Global.isAutoCookerPurchasedForAsian)
            {
                Global.isAutoCookerUnlockedForAsian = false;
                Global.isAutoCookerPurchasedTimerEndAsian = true;
                SetUIForAutoCooker(Global.isAutoCookerUnlockedForAsian);
                UpdateApplianceUI();
            }
        }
    }
    //AutoCookerBBQ
    IEnumerator CheckTimerBBQ()
    {
        // Same countdown for the BBQ oven, driven by the oven flags and endDateBBQ.
        while (Global.isAutoOvenUnlockedForBBQ && !Global.isAutoOvenPurchasedForBBQ)
        {
            yield return new WaitForSeconds(0.2f);
            TimeSpan remaingTime = endDateBBQ - DateTime.Now;
            int Day = remaingTime.Days;
            int Hour = remaingTime.Hours;
            int Min = remaingTime.Minutes;
            int Sec = remaingTime.Seconds;
            string timeRemaining = Day + "d:" + Hour + "h:" + Min + "m";
            autoOvenBBQ.autoOvenTimerLableBBQ.text = timeRemaining;
            autoOvenBBQ.autoOvenUnlockInfoPopupTimerLableBBQ.text = timeRemaining;
            if (Day <= 0 && Hour <= 0 && Min <= 0 && Sec <= 0 && !Global.isAutoOvenPurchasedForBBQ)
            {
                Global.isAutoOvenUnlockedForBBQ = false;
                // The oven's timer-end flag closes the progress gate in
                // CheckForAutoOvenUnlockedBBQ.
                Global.isAutoOvenPurchasedTimerEndBBQ = true;
                SetUIForAutoCooker(Global.isAutoOvenUnlockedForBBQ);
                UpdateApplianceUI();
            }
        }
    }
    //AutoCookerBreakFast_
    IEnumerator CheckTimerBreakFast()
    {
        // Same countdown for BreakFast. It only runs when CheckForAutoCookerUnlockedBreakFast was
        // called while UpgradeMenuState was current.
        while (Global.isAutoCookerUnlockedForBreakFast && !Global.isAutoCookerPurchasedForBreakFast)
        {
            yield return new WaitForSeconds(0.2f);
            TimeSpan remaingTime = endDateBreakFast - DateTime.Now;
            int Day = remaingTime.Days;
            int Hour = remaingTime.Hours;
            int Min = remaingTime.Minutes;
            int Sec = remaingTime.Seconds;
            string timeRemaining = Day + "d:" + Hour + "h:" + Min + "m";
            autoCookerBreakFast.autoCookerTimerLableBreakFast.text = timeRemaining;
            autoCookerBreakFast.autoCookerUnlockInfoPopupTimerLableBreakFast.text = timeRemaining;
            if (Day <= 0 && Hour <= 0 && Min <= 0 && Sec <= 0 && !Global.isAutoCookerPurchasedForBreakFast)
            {
                Global.isAutoCookerUnlockedForBreakFast = false;
                Global.isAutoCookerPurchasedTimerEndBreakFast = true;
                SetUIForAutoCooker(Global.isAutoCookerUnlockedForBreakFast);
                UpdateApplianceUI();
            }
        }
    }
    //AutoCookerIceCream_
    IEnumerator CheckTimerIceCream()
    {
        // Same countdown for IceCream, using endDateIceCream and the IceCream labels.
        while (Global.isAutoCookerUnlockedForIceCream && !Global.isAutoCookerPurchasedForIceCream)
        {
            yield return new WaitForSeconds(0.2f);
            TimeSpan remaingTime = endDateIceCream - DateTime.Now;
            int Day = remaingTime.Days;
            int Hour = remaingTime.Hours;
            int Min = remaingTime.Minutes;
            int Sec = remaingTime.Seconds;
            string timeRemaining = Day + "d:" + Hour + "h:" + Min + "m";
            autoCookerIceCream.autoCookerTimerLableIceCream.text = timeRemaining;
            autoCookerIceCream.autoCookerUnlockInfoPopupTimerLableIceCream.text = timeRemaining;
            if (Day <= 0 && Hour <= 0 && Min <= 0 && Sec <= 0 && !Global.isAutoCookerPurchasedForIceCream)
            {
                Global.isAutoCookerUnlockedForIceCream = false;
                // This flag is the only gate on progress checking in
                // CheckForAutoCookerUnlockedIceCream, so once set, the IceCream offer stays
                // closed.
                Global.isAutoCookerPurchasedTimerEndIceCream = true;
                SetUIForAutoCooker(Global.isAutoCookerUnlockedForIceCream);
                UpdateApplianceUI();
            }
        }
    }
    //AutoCookerBubbleTea
    IEnumerator CheckTimerBubbleTea()
    {
        // Same countdown for BubbleTea, using endDateBubbleTea and the BubbleTea labels.
        while (Global.isAutoCookerUnlockedForBubbleTea && !Global.isAutoCookerPurchasedForBubbleTea)
        {
            yield return new WaitForSeconds(0.2f);
            TimeSpan remaingTime = endDateBubbleTea - DateTime.Now;
            int Day = remaingTime.Days;
            int Hour = remaingTime.Hours;
            int Min = remaingTime.Minutes;
            int Sec = remaingTime.Seconds;
            string timeRemaining = Day + "d:" + Hour + "h:" + Min + "m";
            autoCookerBubbleTea.autoCookerTimerLableBubbleTea.text = timeRemaining;
            autoCookerBubbleTea.autoCookerUnlockInfoPopupTimerLableBubbleTea.text = timeRemaining;
            if (Day <= 0 && Hour <= 0 && Min <= 0 && Sec <= 0 && !Global.isAutoCookerPurchasedForBubbleTea)
            {
                Global.isAutoCookerUnlockedForBubbleTea = false;
                // On expiry this sets the purchased flag rather than a timer-end flag. That flag
                // both ends the loop and keeps the timer stage of
                // CheckForAutoCookerUnlockedBubbleTea from running again.
                Global.isAutoCookerPurchasedForBubbleTea = true;
                SetUIForAutoCooker(Global.isAutoCookerUnlockedForBubbleTea);
                UpdateApplianceUI();
            }
        }
    }
    //AutoCookerAlpine
    IEnumerator CheckTimerAlpine()
    {
        // Same countdown for Alpine, using endDateAlpine and the Alpine labels.
        while (Global.isAutoCookerUnlockedForAlpine && !Global.isAutoCookerPurchasedForAlpine)
        {
            yield return new WaitForSeconds(0.2f);
            TimeSpan remaingTime = endDateAlpine - DateTime.Now;
            int Day = remaingTime.Days;
            int Hour = remaingTime.Hours;
            int Min = remaingTime.Minutes;
            int Sec = remaingTime.Seconds;
            string timeRemaining = Day + "d:" + Hour + "h:" + Min + "m";
            autoCookerAlpine.autoCookerTimerLableAlpine.text = timeRemaining;
            autoCookerAlpine.autoCookerUnlockInfoPopupTimerLableAlpine.text = timeRemaining;
            if (Day <= 0 && Hour <= 0 && Min <= 0 && Sec <= 0 && !Global.isAutoCookerPurchasedForAlpine)
            {
                Global.isAutoCookerUnlockedForAlpine = false;
                // As with BubbleTea, expiry sets the purchased flag. This flag is what stops the
                // loop and blocks a restarted Alpine countdown.
                Global.isAutoCookerPurchasedForAlpine = true;
                SetUIForAutoCooker(Global.isAutoCookerUnlockedForAlpine);
                UpdateApplianceUI();
            }
        }
    }
    //AutoCookerTapas
    IEnumerator CheckTimerTapas()
    {
        // Same countdown for Tapas, using endDateTapas and the Tapas labels.
        while (Global.isAutoCookerUnlockedForTapas && !Global.isAutoCookerPurchasedForTapas)
        {
            yield return new WaitForSeconds(0.2f);
            TimeSpan remaingTime = endDateTapas - DateTime.Now;
            int Day = remaingTime.Days;
            int Hour = remaingTime.Hours;
            int Min = remaingTime.Minutes;
            int Sec = remaingTime.Seconds;
            string timeRemaining = Day + "d:" + Hour + "h:" + Min + "m";
            autoCookerTapas.autoCookerTimerLableTapas.text = timeRemaining;
            autoCookerTapas.autoCookerUnlockInfoPopupTimerLableTapas.text = timeRemaining;
            if (Day <= 0 && Hour <= 0 && Min <= 0 && Sec <= 0 && !Global.isAutoCookerPurchasedForTapas)
            {
                Global.isAutoCookerUnlockedForTapas = false;
                // Expiry sets the Tapas purchased flag. That flag also blocks the first-unlock
                // branch of CheckForAutoCookerUnlockedTapas, so no new start date or popup
                // follows.
                Global.isAutoCookerPurchasedForTapas = true;
                SetUIForAutoCooker(Global.isAutoCookerUnlockedForTapas);
                UpdateApplianceUI();
            }
        }
    }
}
