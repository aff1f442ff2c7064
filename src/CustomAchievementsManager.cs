/*
 * Tracks a fixed list of in-game achievements. Each one unlocks when a game counter in Global,
 * PlayerExperience or UpgradeManager reaches its target, and its state is kept in PlayerPrefs.
 * ParseAchievementData builds the static customAchievements array from JSON and then calls
 * LoadCustomAchievements to restore saved flags and progress; Awake also calls the loader, so the
 * array must exist before the component wakes. Game code calls CheckAchievements with one ID after
 * a counter changes; that call updates the slot, reports a new unlock through
 * ReportAchievementCleared and saves the slot. ClaimAchievements and ClaimQuests run from the
 * menu, record collected rewards and start the reward animations.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A single scene object reached through instance. Most of the state it works on is static, so
/// achievement data outlives any one component and every caller shares it.
/// </summary>
public class CustomAchievementsManager : MonoBehaviour
{
    /// <summary>
    /// One entry per achievement, in the same order as achIDs and the JSON list; each case in
    /// CheckAchievements addresses a fixed slot here. It stays null until ParseAchievementData
    /// runs, and that method fills it only when it is still null.
    /// </summary>
    public static CustomAchievements[] customAchievements;

    public StartPosition[] startPosition;

    /// <summary>
    /// Indexed by quest id in ClaimQuests; each entry's coin transform is where that quest's reward
    /// animation starts.
    /// </summary>
    public StartPositionForQuest[] startPositionForQuest;

    /// <summary>
    /// Destination of the flying coins for achievement claims and for quest rewards of 10 or more.
    /// </summary>
    public Transform coinTargetPos;

    /// <summary>
    /// Destination of the XP animation started by ClaimAchievements.
    /// </summary>
    public Transform xpTragetPos;

    /// <summary>
    /// Destination for quest rewards below 10, which ClaimQuests sends as gold toward this point.
    /// </summary>
    public Transform gemsTargetPos;

    /// <summary>
    /// Set true by ClaimAchievements whenever a claim is tried outside a level-up; nothing in this
    /// class sets it back to false.
    /// </summary>
    public bool claimAchievementClicked;

    public bool claimQuestClicked;

    /// <summary>
    /// Cached reference returned by instance, set by the first Awake or by the first lookup,
    /// whichever comes first.
    /// </summary>
    private static CustomAchievementsManager _instance;

    /// <summary>
    /// Returns the cached manager. If it is read before any Awake has run, it searches the loaded
    /// scene once; FindObjectOfType gives null when no such object exists, and then the next read
    /// searches again.
    /// </summary>
    public static CustomAchievementsManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<CustomAchievementsManager>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Keeps the first manager that wakes as the shared instance; a later duplicate leaves
    /// _instance unchanged but still runs the loader below.
    /// </summary>
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        // LoadCustomAchievements indexes customAchievements, so ParseAchievementData must have
        // filled the array before this object wakes. After the first load, each call only recounts
        // unlocked slots and reapplies cheat targets.
        LoadCustomAchievements();
    }

    /// <summary>
    /// Re-evaluates one achievement against its counter. Most cases take two steps. First, if the
    /// counter meets targetProgress and the slot is still locked, mark it unlocked, pin
    /// currentProgress to the target and report it. Second, while it is still locked, copy the live
    /// counter into currentProgress. Example with a target of 50: a counter of 32 stores 32; a
    /// counter of 55 unlocks the slot and stores 50. The slot is saved after the switch, so each
    /// call writes it to PlayerPrefs.
    /// </summary>
    public void CheckAchievements(CustomAchievementsIDs achievementsID)
    {
        // In the demo level nothing is checked or saved, so counters changed there leave
        // achievement state as it was.
        if (!ServerDataHandler.OpenDemoLevel)
        {
            switch (achievementsID)
            {
                // The title sent to ReportAchievementCleared is read from the slot at the enum's
                // integer value, and the report index is that value plus one. These calls
                // therefore expect each enum value to equal the slot number used in its case body,
                // so slot n is reported as n + 1.
                case CustomAchievementsIDs.serveACustomers:
                    if (Global.totalNoOfCustomersServed >= customAchievements[0].targetProgress && !customAchievements[0].isUnlocked)
                    {
                        customAchievements[0].isUnlocked = true;
                        customAchievements[0].currentProgress = customAchievements[0].targetProgress;
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                    }
                    // Once the slot is unlocked this block is skipped, so the stored progress
                    // stays at the target even if the counter keeps rising.
                    if (!customAchievements[0].isUnlocked && customAchievements[0].currentProgress <= customAchievements[0].targetProgress)
                    {
                        customAchievements[0].currentProgress = Global.totalNoOfCustomersServed;
                    }
                    break;
                // Uses the consecutive counter
                // Global.noOfLevelsClearedWithoutLosingCustomerConsecutively. An unlock also
                // forwards the matching GPAchievementID to GPAchievementManager; only some cases
                // do this, and the order of that call and the report differs between cases.
                case CustomAchievementsIDs.dontLoseASingleCustomerForAny7LevelsInARow:
                    if (Global.noOfLevelsClearedWithoutLosingCustomerConsecutively >= customAchievements[1].targetProgress && !customAchievements[1].isUnlocked)
                    {
                        customAchievements[1].isUnlocked = true;
                        customAchievements[1].currentProgress = customAchievements[1].targetProgress;
                        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.dontLoseAnyCustomerFor7LevelsInARow);
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                    }
                    if (!customAchievements[1].isUnlocked && customAchievements[1].currentProgress <= customAchievements[1].targetProgress)
                    {
                        customAchievements[1].currentProgress = Global.noOfLevelsClearedWithoutLosingCustomerConsecutively;
                    }
                    break;
                // Spectacle customers have their own counter. An unlock also forwards the matching
                // GP achievement before reporting.
                case CustomAchievementsIDs.serve50CustomersWithSpectacles:
                    if (Global.noOfCustomerServedWearingGlasses >= customAchievements[2].targetProgress && !customAchievements[2].isUnlocked)
                    {
                        customAchievements[2].isUnlocked = true;
                        customAchievements[2].currentProgress = customAchievements[2].targetProgress;
                        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve50CustomersWithSpectacles);
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                    }
                    if (!customAchievements[2].isUnlocked && customAchievements[2].currentProgress <= customAchievements[2].targetProgress)
                    {
                        customAchievements[2].currentProgress = Global.noOfCustomerServedWearingGlasses;
                    }
                    break;
                // Progress follows a consecutive counter. While the slot is locked, the stored
                // value falls whenever Global.noOfLevelClearedWithoutBurningDishInARow falls.
                case CustomAchievementsIDs.complete15LevelsInARowWithoutBurningDish:
                    if (Global.noOfLevelClearedWithoutBurningDishInARow >= customAchievements[3].targetProgress && !customAchievements[3].isUnlocked)
                    {
                        customAchievements[3].isUnlocked = true;
                        customAchievements[3].currentProgress = customAchievements[3].targetProgress;
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                    }
                    if (!customAchievements[3].isUnlocked && customAchievements[3].currentProgress <= customAchievements[3].targetProgress)
                    {
                        customAchievements[3].currentProgress = Global.noOfLevelClearedWithoutBurningDishInARow;
                    }
                    break;
                // Slots 4, 21 and 48 all unlock from Global.totalTipsEarned against their own
                // targets. Each needs its own call, because one call only handles one case of the
                // switch.
                case CustomAchievementsIDs.collectATotalOf100CoinsInTipsFromCustomers:
                    if (Global.totalTipsEarned >= customAchievements[4].targetProgress && !customAchievements[4].isUnlocked)
                    {
                        customAchievements[4].isUnlocked = true;
                        customAchievements[4].currentProgress = customAchievements[4].targetProgress;
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                    }
                    if (!customAchievements[4].isUnlocked && customAchievements[4].currentProgress <= customAchievements[4].targetProgress)
                    {
                        customAchievements[4].currentProgress = Global.totalTipsEarned;
                    }
                    break;
                case CustomAchievementsIDs.serve75CupsOfCoffee:
                    if (Global.totalNoOfCoffeeServed >= customAchievements[5].targetProgress && !customAchievements[5].isUnlocked)
                    {
                        customAchievements[5].isUnlocked = true;
                        customAchievements[5].currentProgress = customAchievements[5].targetProgress;
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                    }
                    if (!customAchievements[5].isUnlocked && customAchievements[5].currentProgress <= customAchievements[5].targetProgress)
                    {
                        customAchievements[5].currentProgress = Global.totalNoOfCoffeeServed;
                    }
                    break;
                // Experience slots 6, 11 and 13 compare PlayerExperience.PL with their own
                // targets. A jump of several levels still needs one call per ID before all three
                // can unlock.
                case CustomAchievementsIDs.reachExperienceLevel10:
                    if (PlayerExperience.PL >= customAchievements[6].targetProgress && !customAchievements[6].isUnlocked)
                    {
                        customAchievements[6].isUnlocked = true;
                        customAchievements[6].currentProgress = customAchievements[6].targetProgress;
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                    }
                    if (!customAchievements[6].isUnlocked && customAchievements[6].currentProgress <= customAchievements[6].targetProgress)
                    {
                        customAchievements[6].currentProgress = PlayerExperience.PL;
                    }
                    break;
                // Shares Global.noOfLevelClearedWithoutBurningDishInARow with slot 3, each against
                // its own target, so one counter value can unlock one slot while the other keeps
                // counting.
                case CustomAchievementsIDs.complete30LevelsInARowWithoutBurningDish:
                    if (Global.noOfLevelClearedWithoutBurningDishInARow >= customAchievements[7].targetProgress && !customAchievements[7].isUnlocked)
                    {
                        customAchievements[7].isUnlocked = true;
                        customAchievements[7].currentProgress = customAchievements[7].targetProgress;
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                    }
                    if (!customAchievements[7].isUnlocked && customAchievements[7].currentProgress <= customAchievements[7].targetProgress)
                    {
                        customAchievements[7].currentProgress = Global.noOfLevelClearedWithoutBurningDishInARow;
                    }
                    break;
                // Runs only when levelAllStars has an entry for city 0. The count comes from
                // CalculateStarsPerCity(0), which counts three-star levels among level indices 0
                // to 39. Without that dictionary entry neither the unlock nor the progress
                // changes.
                case CustomAchievementsIDs.completeEveryLevelInPastaStreetWith3Stars:
                    if (Global.levelAllStars.ContainsKey(0))
                    {
                        int a = CalculateStarsPerCity(0);
                        if (a >= customAchievements[8].targetProgress && !customAchievements[8].isUnlocked)
                        {
                            customAchievements[8].isUnlocked = true;
                            customAchievements[8].currentProgress = customAchievements[8].targetProgress;
                            ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                        }
                        if (!customAchievements[8].isUnlocked && customAchievements[8].currentProgress <= customAchievements[8].targetProgress)
                        {
                            customAchievements[8].currentProgress = a;
                        }
                    }
                    break;
                // Slots 9, 44 and 52 all read Global.totalCoinsCollectedByCompletingTask against
                // their own targets.
                case CustomAchievementsIDs.earn500CoinsFromCompletedTasks:
                    if (Global.totalCoinsCollectedByCompletingTask >= customAchievements[9].targetProgress && !customAchievements[9].isUnlocked)
                    {
                        customAchievements[9].isUnlocked = true;
                        customAchievements[9].currentProgress = customAchievements[9].targetProgress;
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                    }
                    if (!customAchievements[9].isUnlocked && customAchievements[9].currentProgress <= customAchievements[9].targetProgress)
                    {
                        customAchievements[9].currentProgress = Global.totalCoinsCollectedByCompletingTask;
                    }
                    break;
                // Slots 0, 10, 16 and 35 all read Global.totalNoOfCustomersServed with different
                // targets.
                case CustomAchievementsIDs.serve700Customers:
                    if (Global.totalNoOfCustomersServed >= customAchievements[10].targetProgress && !customAchievements[10].isUnlocked)
                    {
                        customAchievements[10].isUnlocked = true;
                        customAchievements[10].currentProgress = customAchievements[10].targetProgress;
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                    }
                    if (!customAchievements[10].isUnlocked && customAchievements[10].currentProgress <= customAchievements[10].targetProgress)
                    {
                        customAchievements[10].currentProgress = Global.totalNoOfCustomersServed;
                    }
                    break;
                case CustomAchievementsIDs.reachExperienceLevel20:
                    if (PlayerExperience.PL >= customAchievements[11].targetProgress && !customAchievements[11].isUnlocked)
                    {
                        customAchievements[11].isUnlocked = true;
                        customAchievements[11].currentProgress = customAchievements[11].targetProgress;
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                    }
                    if (!customAchievements[11].isUnlocked && customAchievements[11].currentProgress <= customAchievements[11].targetProgress)
                    {
                        customAchievements[11].currentProgress = PlayerExperience.PL;
                    }
                    break;
                // Slots 12 and 15 share Global.noOfAnyLevelClearedWithoutLosingCustomer, while
                // slot 1 uses the consecutive counter instead.
                case CustomAchievementsIDs.complete5LevelsWithoutLosingACustomer:
                    if (Global.noOfAnyLevelClearedWithoutLosingCustomer >= customAchievements[12].targetProgress && !customAchievements[12].isUnlocked)
                    {
                        customAchievements[12].isUnlocked = true;
                        customAchievements[12].currentProgress = customAchievements[12].targetProgress;
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                    }
                    if (!customAchievements[12].isUnlocked && customAchievements[12].currentProgress <= customAchievements[12].targetProgress)
                    {
                        customAchievements[12].currentProgress = Global.noOfAnyLevelClearedWithoutLosingCustomer;
                    }
                    break;
                case CustomAchievementsIDs.reachExperienceLevel30:
                    if (PlayerExperience.PL >= customAchievements[13].targetProgress && !customAchievements[13].isUnlocked)
                    {
                        customAchievements[13].isUnlocked = true;
                        customAchievements[13].currentProgress = customAchievements[13].targetProgress;
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                    }
                    if (!customAchievements[13].isUnlocked && customAchievements[13].currentProgress <= customAchievements[13].targetProgress)
                    {
                        customAchievements[13].currentProgress = PlayerExperience.PL;
                    }
                    break;
                case CustomAchievementsIDs.serve1000CupsOfCoffee:
                    if (Global.totalNoOfCoffeeServed >= customAchievements[14].targetProgress && !customAchievements[14].isUnlocked)
                    {
                        customAchievements[14].isUnlocked = true;
                        customAchievements[14].currentProgress = customAchievements[14].targetProgress;
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                    }
                    if (!customAchievements[14].isUnlocked && customAchievements[14].currentProgress <= customAchievements[14].targetProgress)
                    {
                        customAchievements[14].currentProgress = Global.totalNoOfCoffeeServed;
                    }
                    break;
                case CustomAchievementsIDs.complete21LevelsWithoutLosingACustomer:
                    if (Global.noOfAnyLevelClearedWithoutLosingCustomer >= customAchievements[15].targetProgress && !customAchievements[15].isUnlocked)
                    {
                        customAchievements[15].isUnlocked = true;
                        customAchievements[15].currentProgress = customAchievements[15].targetProgress;
                        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.complete21LevelsWithoutLosingACustomer);
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                    }
                    if (!customAchievements[15].isUnlocked && customAchievements[15].currentProgress <= customAchievements[15].targetProgress)
                    {
                        customAchievements[15].currentProgress = Global.noOfAnyLevelClearedWithoutLosingCustomer;
                    }
                    break;
                case CustomAchievementsIDs.serve1500Customers:
                    if (Global.totalNoOfCustomersServed >= customAchievements[16].targetProgress && !customAchievements[16].isUnlocked)
                    {
                        customAchievements[16].isUnlocked = true;
                        customAchievements[16].currentProgress = customAchievements[16].targetProgress;
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                    }
                    if (!customAchievements[16].isUnlocked && customAchievements[16].currentProgress <= customAchievements[16].targetProgress)
                    {
                        customAchievements[16].currentProgress = Global.totalNoOfCustomersServed;
                    }
                    break;
                case CustomAchievementsIDs.lose50Customers:
                    if (Global.totalNoCustomersLost >= customAchievements[17].targetProgress && !customAchievements[17].isUnlocked)
                    {
                        customAchievements[17].isUnlocked = true;
                        customAchievements[17].currentProgress = customAchievements[17].targetProgress;
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                    }
                    if (!customAchievements[17].isUnlocked && customAchievements[17].currentProgress <= customAchievements[17].targetProgress)
                    {
                        customAchievements[17].currentProgress = Global.totalNoCustomersLost;
                    }
                    break;
                // Slots 18, 34 and 42 all read Global.totalCoinsSpent, each against its own
                // target.
                case CustomAchievementsIDs.spend10000CoinsOnUpgrades:
                    if (Global.totalCoinsSpent >= customAchievements[18].targetProgress && !customAchievements[18].isUnlocked)
                    {
                        customAchievements[18].isUnlocked = true;
                        customAchievements[18].currentProgress = customAchievements[18].targetProgress;
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                    }
                    if (!customAchievements[18].isUnlocked && customAchievements[18].currentProgress <= customAchievements[18].targetProgress)
                    {
                        customAchievements[18].currentProgress = Global.totalCoinsSpent;
                    }
                    break;
                case CustomAchievementsIDs.burn100Dishes:
                    if (Global.totalNoOfDishesBurned >= customAchievements[19].targetProgress && !customAchievements[19].isUnlocked)
                    {
                        customAchievements[19].isUnlocked = true;
                        customAchievements[19].currentProgress = customAchievements[19].targetProgress;
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                    }
                    if (!customAchievements[19].isUnlocked && customAchievements[19].currentProgress <= customAchievements[19].targetProgress)
                    {
                        customAchievements[19].currentProgress = Global.totalNoOfDishesBurned;
                    }
                    break;
                // Slots 20 and 43 both unlock from Global.totalCoinsEarnedThroughoutTheGame.
                case CustomAchievementsIDs.earn50000Coins:
                    if (Global.totalCoinsEarnedThroughoutTheGame >= customAchievements[20].targetProgress && !customAchievements[20].isUnlocked)
                    {
                        customAchievements[20].isUnlocked = true;
                        customAchievements[20].currentProgress = customAchievements[20].targetProgress;
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                    }
                    if (!customAchievements[20].isUnlocked && customAchievements[20].currentProgress <= customAchievements[20].targetProgress)
                    {
                        customAchievements[20].currentProgress = Global.totalCoinsEarnedThroughoutTheGame;
                    }
                    break;
                case CustomAchievementsIDs.Earn10000CoinsInTips:
                    if (Global.totalTipsEarned >= customAchievements[21].targetProgress && !customAchievements[21].isUnlocked)
                    {
                        customAchievements[21].isUnlocked = true;
                        customAchievements[21].currentProgress = customAchievements[21].targetProgress;
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                    }
                    if (!customAchievements[21].isUnlocked && customAchievements[21].currentProgress <= customAchievements[21].targetProgress)
                    {
                        customAchievements[21].currentProgress = Global.totalTipsEarned;
                    }
                    break;
                case CustomAchievementsIDs.playTheGame10DaysInARow:
                    if (Global.noOfDaysPlayerPlayed >= customAchievements[22].targetProgress && !customAchievements[22].isUnlocked)
                    {
                        customAchievements[22].isUnlocked = true;
                        customAchievements[22].currentProgress = customAchievements[22].targetProgress;
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                    }
                    if (!customAchievements[22].isUnlocked && customAchievements[22].currentProgress <= customAchievements[22].targetProgress)
                    {
                        customAchievements[22].currentProgress = Global.noOfDaysPlayerPlayed;
                    }
                    break;
                // Elapsed session time is Time.time minus Global.gameStartTime, in seconds, and
                // the check reads the Hours component of the resulting TimeSpan. Example: 3725
                // seconds becomes 1 h 2 min 5 s, Hours is 1, and the slot unlocks.
                case CustomAchievementsIDs.playFor1HourStraight:
                    float timeSpent = Time.time - Global.gameStartTime;
                    if (TimeSpan.FromSeconds(timeSpent).Hours >= 1f && !customAchievements[23].isUnlocked)
                    {
                        customAchievements[23].isUnlocked = true;
                        customAchievements[23].currentProgress = customAchievements[23].targetProgress;
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                    }
                    // Progress for this slot works as a flag: it stays 0 while locked and jumps to
                    // the target on unlock.
                    if (!customAchievements[23].isUnlocked && customAchievements[23].currentProgress <= customAchievements[23].targetProgress)
                    {
                        customAchievements[23].currentProgress = 0;
                    }
                    break;
                // While the slot is locked, progress mirrors Global.noOfLevelCompletedInADay, so
                // the stored value goes down whenever that counter does.
                case CustomAchievementsIDs.complete20LevelsInADay:
                    if (Global.noOfLevelCompletedInADay >= customAchievements[24].targetProgress && !customAchievements[24].isUnlocked)
                    {
                        customAchievements[24].isUnlocked = true;
                        customAchievements[24].currentProgress = customAchievements[24].targetProgress;
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                    }
                    if (!customAchievements[24].isUnlocked && customAchievements[24].currentProgress <= customAchievements[24].targetProgress)
                    {
                        customAchievements[24].currentProgress = Global.noOfLevelCompletedInADay;
                    }
                    break;
                // Checks only the current city, Global.cityID. Each of the four upgrade groups
                // starts as true and turns false at the first entry whose upgradeLevel differs
                // from maxUpgradeLevel. The slot unlocks only when all four groups of that one
                // city are fully upgraded.
                case CustomAchievementsIDs.fullyUpgradeYourFoodTruck:
                    if (Global.cityID <= Global.totalCitiesImplemented)
                    {
                        bool ingredientsChecked = true;
                        for (int i = 0; i < UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade.Length; i++)
                        {
                            if (UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[i].upgradeLevel != UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[i].maxUpgradeLevel)
                            {
                                ingredientsChecked = false;
                                break;
                            }
                        }
                        // Entries whose productID is 8, 9 or 10 are skipped, so their levels never
                        // turn the product check false.
                        bool productChecked = true;
                        for (int i = 0; i < UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade.Length; i++)
                        {
                            int productID = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[i].productID;
                            if (productID != 8 && productID != 9 && productID != 10 && UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[i].upgradeLevel != UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[i].maxUpgradeLevel)
                            {
                                productChecked = false;
                                break;
                            }
                        }
                        bool applianceChecked = true;
                        for (int i = 0; i < UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade.Length; i++)
                        {
                            if (UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[i].upgradeLevel != UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[i].maxUpgradeLevel)
                            {
                                applianceChecked = false;
                                break;
                            }
                        }
                        bool exteriorChecked = true;
                        // The exterior group's entries are read from the interiorUpgrade array of
                        // exteriorUpgradePerCity.
                        for (int i = 0; i < UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade.Length; i++)
                        {
                            if (UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[i].upgradeLevel != UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[i].maxUpgradeLevel)
                            {
                                exteriorChecked = false;
                                break;
                            }
                        }

                        if (ingredientsChecked && productChecked && applianceChecked && exteriorChecked && !customAchievements[25].isUnlocked)
                        {
                            customAchievements[25].isUnlocked = true;
                            customAchievements[25].currentProgress = customAchievements[25].targetProgress;
                            ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                        }
                        // Progress stays 0 until unlock; partly upgraded groups are not counted
                        // toward it.
                        if (!customAchievements[25].isUnlocked && customAchievements[25].currentProgress <= customAchievements[25].targetProgress)
                        {
                            customAchievements[25].currentProgress = 0;
                        }
                    }
                    break;
                // Unlocking depends only on the Global.isEarningDifferenceFromTargetIs200 flag,
                // which is set outside this class; progress is 0 until then.
                case CustomAchievementsIDs.earn200MoreCoinsThanTheTargetScore:
                    if (Global.isEarningDifferenceFromTargetIs200 && !customAchievements[26].isUnlocked)
                    {
                        customAchievements[26].isUnlocked = true;
                        customAchievements[26].currentProgress = customAchievements[26].targetProgress;
                        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn200MoreCoinsThanTheTargetScore);
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                    }
                    if (!customAchievements[26].isUnlocked && customAchievements[26].currentProgress <= customAchievements[26].targetProgress)
                    {
                        customAchievements[26].currentProgress = 0;
                    }
                    break;
                // Gem-spend slots 27, 28 and 47 read Global.totalGemsSpent with separate targets.
                case CustomAchievementsIDs.spend20Gems:
                    if (Global.totalGemsSpent >= customAchievements[27].targetProgress && !customAchievements[27].isUnlocked)
                    {
                        customAchievements[27].isUnlocked = true;
                        customAchievements[27].currentProgress = customAchievements[27].targetProgress;
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                    }
                    if (!customAchievements[27].isUnlocked && customAchievements[27].currentProgress <= customAchievements[27].targetProgress)
                    {
                        customAchievements[27].currentProgress = Global.totalGemsSpent;
                    }
                    break;
                case CustomAchievementsIDs.spend50Gems:
                    if (Global.totalGemsSpent >= customAchievements[28].targetProgress && !customAchievements[28].isUnlocked)
                    {
                        customAchievements[28].isUnlocked = true;
                        customAchievements[28].currentProgress = customAchievements[28].targetProgress;
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                    }
                    if (!customAchievements[28].isUnlocked && customAchievements[28].currentProgress <= customAchievements[28].targetProgress)
                    {
                        customAchievements[28].currentProgress = Global.totalGemsSpent;
                    }
                    break;
                // Progress mirrors Global.discardDishesIntoDustbinInALevel directly, so while the
                // slot is locked the stored value drops whenever that counter drops.
                case CustomAchievementsIDs.discard10DishesIntoTheRecycleBinInOneLevel:
                    if (Global.discardDishesIntoDustbinInALevel >= customAchievements[29].targetProgress && !customAchievements[29].isUnlocked)
                    {
                        customAchievements[29].isUnlocked = true;
                        customAchievements[29].currentProgress = customAchievements[29].targetProgress;
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                    }
                    if (!customAchievements[29].isUnlocked && customAchievements[29].currentProgress <= customAchievements[29].targetProgress)
                    {
                        customAchievements[29].currentProgress = Global.discardDishesIntoDustbinInALevel;
                    }
                    break;
                // This case uses slot 31. Slot 30 belongs to serve4CustomerIn3Secs, which has no
                // case in this switch and is handled by CheckCustomerServedIn3Sec.
                case CustomAchievementsIDs.loseALevel3TimesInARow:
                    if (Global.totalNoOfTimesLevelFailed >= customAchievements[31].targetProgress && !customAchievements[31].isUnlocked)
                    {
                        customAchievements[31].isUnlocked = true;
                        customAchievements[31].currentProgress = customAchievements[31].targetProgress;
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                    }
                    if (!customAchievements[31].isUnlocked && customAchievements[31].currentProgress <= customAchievements[31].targetProgress)
                    {
                        customAchievements[31].currentProgress = Global.totalNoOfTimesLevelFailed;
                    }
                    break;
                case CustomAchievementsIDs.get5000CoinsJustFromDailyReward:
                    if (Global.totalCoinsCollectedFromDailyReward >= customAchievements[32].targetProgress && !customAchievements[32].isUnlocked)
                    {
                        customAchievements[32].isUnlocked = true;
                        customAchievements[32].currentProgress = customAchievements[32].targetProgress;
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                    }
                    if (!customAchievements[32].isUnlocked && customAchievements[32].currentProgress <= customAchievements[32].targetProgress)
                    {
                        customAchievements[32].currentProgress = Global.totalCoinsCollectedFromDailyReward;
                    }
                    break;
                case CustomAchievementsIDs.get10GemsJustFromDailyRewards:
                    if (Global.totalGemsCollectedFromDailReward >= customAchievements[33].targetProgress && !customAchievements[33].isUnlocked)
                    {
                        customAchievements[33].isUnlocked = true;
                        customAchievements[33].currentProgress = customAchievements[33].targetProgress;
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                    }
                    if (!customAchievements[33].isUnlocked && customAchievements[33].currentProgress <= customAchievements[33].targetProgress)
                    {
                        customAchievements[33].currentProgress = Global.totalGemsCollectedFromDailReward;
                    }
                    break;
                // Here the progress update compares the counter with the target instead of
                // comparing currentProgress. A counter at or above the target has just unlocked
                // the slot, so only counts below the target are copied.
                case CustomAchievementsIDs.spent50000CoinsOnUpgrades:
                    if (Global.totalCoinsSpent >= customAchievements[34].targetProgress && !customAchievements[34].isUnlocked)
                    {
                        customAchievements[34].isUnlocked = true;
                        customAchievements[34].currentProgress = customAchievements[34].targetProgress;
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.spent50000CoinsOnUpgrades);
                    }
                    if (Global.totalCoinsSpent < customAchievements[34].targetProgress && !customAchievements[34].isUnlocked)
                    {
                        customAchievements[34].currentProgress = Global.totalCoinsSpent;
                    }
                    break;
                case CustomAchievementsIDs.serve5000Customers:
                    if (Global.totalNoOfCustomersServed >= customAchievements[35].targetProgress && !customAchievements[35].isUnlocked)
                    {
                        customAchievements[35].isUnlocked = true;
                        customAchievements[35].currentProgress = customAchievements[35].targetProgress;
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve5000Customers);
                    }
                    if (Global.totalNoOfCustomersServed < customAchievements[35].targetProgress && !customAchievements[35].isUnlocked)
                    {
                        customAchievements[35].currentProgress = Global.totalNoOfCustomersServed;
                    }
                    break;
                // Drinks use their own counter, Global.totalNoOfDrinksServed, which is separate
                // from the coffee counter read by slots 5 and 14.
                case CustomAchievementsIDs.serve3000Drinks:
                    if (Global.totalNoOfDrinksServed >= customAchievements[36].targetProgress && !customAchievements[36].isUnlocked)
                    {
                        customAchievements[36].isUnlocked = true;
                        customAchievements[36].currentProgress = customAchievements[36].targetProgress;
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve3000Drinks);
                    }
                    if (Global.totalNoOfDrinksServed < customAchievements[36].targetProgress && !customAchievements[36].isUnlocked)
                    {
                        customAchievements[36].currentProgress = Global.totalNoOfDrinksServed;
                    }
                    break;
                // Pizza street is city 1, counted over level indices 40 to 79. The unlock uses the
                // three-star count a. The progress update is gated on the number of entries in
                // levelAllStars[1], and then stores a.
                case CustomAchievementsIDs.completeAllLevelInPizzaStreetWith3Stars:
                    if (Global.levelAllStars.ContainsKey(1))
                    {
                        int a = CalculateStarsPerCity(1);
                        if (a >= customAchievements[37].targetProgress && !customAchievements[37].isUnlocked)
                        {
                            customAchievements[37].isUnlocked = true;
                            customAchievements[37].currentProgress = customAchievements[37].targetProgress;
                            ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.completeAllLevelInPizzaStreetWith3Stars);
                        }
                        if (Global.levelAllStars[1].Count < customAchievements[37].targetProgress && !customAchievements[37].isUnlocked)
                        {
                            customAchievements[37].currentProgress = a;
                        }
                    }
                    break;
                // Counts unlocked cities from index 0. As soon as a second one is found, the slot
                // is marked unlocked and reported, and the loop stops. Example: citiesUnlocked
                // {true, false, true} stops at index 2 with a count of 2.
                case CustomAchievementsIDs.unlock1AdditionalLocation:
                    int cityCounter = 0;
                    for (int i = 0; i < Global.citiesUnlocked.Length; i++)
                    {
                        if (Global.citiesUnlocked[i])
                        {
                            cityCounter++;
                        }
                        if (cityCounter > 1)
                        {
                            customAchievements[38].isUnlocked = true;
                            customAchievements[38].currentProgress = customAchievements[38].targetProgress;
                            ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.unlock1AdditionalLocation);
                            break;
                        }
                    }
                    break;
                // When the menu object has an ExteriorUpgradeState component, its
                // CheckForSpeakersUnlocked runs first, so the owned-speaker count compared below
                // includes anything that call updates.
                case CustomAchievementsIDs.buy6Speakers:
                    if (MenuSystem.instance.GetComponent<ExteriorUpgradeState>() != null)
                    {
                        ExteriorUpgradeState.instance.CheckForSpeakersUnlocked();
                    }
                    if (Global.totalNooFSpeakersOwned >= customAchievements[39].targetProgress && !customAchievements[39].isUnlocked)
                    {
                        customAchievements[39].isUnlocked = true;
                        customAchievements[39].currentProgress = customAchievements[39].targetProgress;
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.buy6Speakers);
                    }
                    if (Global.totalNooFSpeakersOwned < customAchievements[39].targetProgress && !customAchievements[39].isUnlocked)
                    {
                        customAchievements[39].currentProgress = Global.totalNooFSpeakersOwned;
                    }
                    break;
                // Driven by a flag, like leaveBurntMeal below. The slot unlocks when
                // Global.isDishDumpInDustbinWhileEarningZero is true; while the flag is false and
                // the slot is locked, progress is reset to 0.
                case CustomAchievementsIDs.throwAwayFood:
                    if (Global.isDishDumpInDustbinWhileEarningZero && !customAchievements[40].isUnlocked)
                    {
                        customAchievements[40].isUnlocked = true;
                        customAchievements[40].currentProgress = customAchievements[40].targetProgress;
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.throwAwayFood);
                    }
                    if (!Global.isDishDumpInDustbinWhileEarningZero && !customAchievements[40].isUnlocked)
                    {
                        customAchievements[40].currentProgress = 0;
                    }
                    break;
                case CustomAchievementsIDs.leaveBurntMeal:
                    if (Global.leaveBurntMealMoreThanAMinute && !customAchievements[41].isUnlocked)
                    {
                        customAchievements[41].isUnlocked = true;
                        customAchievements[41].currentProgress = customAchievements[41].targetProgress;
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.leaveBurntMeal);
                    }
                    if (!Global.leaveBurntMealMoreThanAMinute && !customAchievements[41].isUnlocked)
                    {
                        customAchievements[41].currentProgress = 0;
                    }
                    break;
                case CustomAchievementsIDs.spend200000CoinsOnUpgrades:
                    if (Global.totalCoinsSpent >= customAchievements[42].targetProgress && !customAchievements[42].isUnlocked)
                    {
                        customAchievements[42].isUnlocked = true;
                        customAchievements[42].currentProgress = customAchievements[42].targetProgress;
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.spend200000CoinsOnUpgrades);
                    }
                    if (Global.totalCoinsSpent < customAchievements[42].targetProgress && !customAchievements[42].isUnlocked)
                    {
                        customAchievements[42].currentProgress = Global.totalCoinsSpent;
                    }
                    break;
                case CustomAchievementsIDs.earn1000000Coins:
                    if (Global.totalCoinsEarnedThroughoutTheGame >= customAchievements[43].targetProgress && !customAchievements[43].isUnlocked)
                    {
                        customAchievements[43].isUnlocked = true;
                        customAchievements[43].currentProgress = customAchievements[43].targetProgress;
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn1000000Coins);
                    }
                    if (Global.totalCoinsSpent < customAchievements[43].targetProgress && !customAchievements[43].isUnlocked)
                    {
                        customAchievements[43].currentProgress = Global.totalCoinsEarnedThroughoutTheGame;
                    }
                    break;
                case CustomAchievementsIDs.earn5000CoinsForCompletedMissions:
                    if (Global.totalCoinsCollectedByCompletingTask >= customAchievements[44].targetProgress && !customAchievements[44].isUnlocked)
                    {
                        customAchievements[44].isUnlocked = true;
                        customAchievements[44].currentProgress = customAchievements[44].targetProgress;
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn5000CoinsForCompletedMissions);
                    }
                    if (Global.totalCoinsCollectedByCompletingTask < customAchievements[44].targetProgress && !customAchievements[44].isUnlocked)
                    {
                        customAchievements[44].currentProgress = Global.totalCoinsCollectedByCompletingTask;
                    }
                    break;
                // Counts fully upgraded cities among the first Global.totalCitiesImplemented
                // cities. Four flag arrays hold one entry per city; each starts true and turns
                // false at the first upgrade in its group below maxUpgradeLevel. Product IDs 8, 9
                // and 10 are skipped, as in the single-truck case. checkFullUpgrade counts the
                // cities where all four groups are complete.
                case CustomAchievementsIDs.fullyUpgradeThreeFoodTrucks:
                    int totalCity = Global.totalCitiesImplemented;
                    bool[] checkIngredients = new bool[totalCity];
                    bool[] checkProduct = new bool[totalCity];
                    bool[] checkAppliance = new bool[totalCity];
                    bool[] checkExterior = new bool[totalCity];
                    for (int i = 0; i < totalCity; i++)
                    {
                        checkIngredients[i] = true;
                        checkProduct[i] = true;
                        checkAppliance[i] = true;
                        checkExterior[i] = true;
                    }
                    int checkFullUpgrade = 0;
                    for (int i = 0; i < checkIngredients.Length; i++)
                    {
                        for (int j = 0; j < UpgradeManager.ingredientUpgardePerCity[i].ingredientUpgrade.Length; j++)
                        {
                            if (UpgradeManager.ingredientUpgardePerCity[i].ingredientUpgrade[j].upgradeLevel != UpgradeManager.ingredientUpgardePerCity[i].ingredientUpgrade[j].maxUpgradeLevel)
                            {
                                checkIngredients[i] = false;
                                break;
                            }
                        }
                        for (int j = 0; j < UpgradeManager.productUpgradePerCity[i].productUpgrade.Length; j++)
                        {
                            int productID = UpgradeManager.productUpgradePerCity[i].productUpgrade[j].productID;
                            if (productID != 8 && productID != 9 && productID != 10 && UpgradeManager.productUpgradePerCity[i].productUpgrade[j].upgradeLevel != UpgradeManager.productUpgradePerCity[i].productUpgrade[j].maxUpgradeLevel)
                            {
                                checkProduct[i] = false;
                                break;
                            }
                        }
                        for (int j = 0; j < UpgradeManager.applianceUpgradePerCity[i].applianceUpgrade.Length; j++)
                        {
                            if (UpgradeManager.applianceUpgradePerCity[i].applianceUpgrade[j].upgradeLevel != UpgradeManager.applianceUpgradePerCity[i].applianceUpgrade[j].maxUpgradeLevel)
                            {
                                checkAppliance[i] = false;
                                break;
                            }
                        }
                        for (int j = 0; j < UpgradeManager.exteriorUpgradePerCity[i].interiorUpgrade.Length; j++)
                        {
                            if (UpgradeManager.exteriorUpgradePerCity[i].interiorUpgrade[j].upgradeLevel != UpgradeManager.exteriorUpgradePerCity[i].interiorUpgrade[j].maxUpgradeLevel)
                            {
                                checkExterior[i] = false;
                                break;
                            }
                        }


                        if (checkIngredients[i] && checkProduct[i] && checkAppliance[i] && checkExterior[i])
                        {
                            checkFullUpgrade++;
                        }
                    }

                    // A second pass counts, for each group separately, how many cities have that
                    // group complete.
                    bool ingredientsFinished = true;
                    bool productFinished = true;
                    bool applianceFinished = true;
                    bool exteriorFinished = true;
                    int ingredientUpgradeDone = 0;
                    int productUpgradeDone = 0;
                    int applianceUpgradeDone = 0;
                    int exteriorUpgradeDone = 0;
                    for (int i = 0; i < Global.totalCitiesImplemented; i++)
                    {
                        if (checkIngredients[i] == true)
                        {
                            ingredientUpgradeDone++;
                        }
                        if (checkProduct[i] == true)
                        {
                            productUpgradeDone++;
                        }
                        if (checkAppliance[i] == true)
                        {
                            applianceUpgradeDone++;
                        }
                        if (checkExterior[i] == true)
                        {
                            exteriorUpgradeDone++;
                        }
                    }
                    // The unlock compares each group's count with 3 on its own, while the stored
                    // progress is checkFullUpgrade. Example with 4 cities: cities 0, 1 and 2 are
                    // fully upgraded and city 3 has only ingredients done. Ingredients then count
                    // 4 and the other groups 3, so the slot unlocks with checkFullUpgrade at 3.
                    ingredientsFinished = ingredientUpgradeDone >= 3 ? true : false;
                    productFinished = productUpgradeDone >= 3 ? true : false;
                    applianceFinished = applianceUpgradeDone >= 3 ? true : false;
                    exteriorFinished = exteriorUpgradeDone >= 3 ? true : false;

                    if (ingredientsFinished && productFinished && applianceFinished && exteriorFinished && !customAchievements[45].isUnlocked)
                    {
                        customAchievements[45].isUnlocked = true;
                        customAchievements[45].currentProgress = customAchievements[45].targetProgress;
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.fullyUpgradeThreeFoodTrucks);
                    }
                    // While the slot is locked, progress shows the number of cities whose four
                    // groups are all complete.
                    if (checkFullUpgrade < customAchievements[45].targetProgress && !customAchievements[45].isUnlocked)
                    {
                        customAchievements[45].currentProgress = checkFullUpgrade;
                    }
                    break;
                // Looks for any exterior upgrade tier that rewards at least 500 XP and that the
                // current upgradeLevel has reached. Example: xpRewarded {100, 300, 600} with
                // upgradeLevel 2 matches at k = 2. The inner break only leaves the tier loop, so
                // the remaining upgrades and cities are still scanned; nothing in the scan clears
                // isCompleted once it is set.
                case CustomAchievementsIDs.earn500XpFromSingleUpgrade:
                    bool isCompleted = false;
                    for (int i = 0; i < UpgradeManager.exteriorUpgradePerCity.Length; i++)
                    {
                        // Cities with an index above Global.totalCitiesImplemented are not
                        // scanned.
                        if (i > Global.totalCitiesImplemented)
                        {
                            break;
                        }
                        for (int j = 0; j < UpgradeManager.exteriorUpgradePerCity[i].interiorUpgrade.Length; j++)
                        {
                            for (int k = 0; k < UpgradeManager.exteriorUpgradePerCity[i].interiorUpgrade[j].xpRewarded.Length; k++)
                            {
                                if (UpgradeManager.exteriorUpgradePerCity[i].interiorUpgrade[j].xpRewarded[k] >= 500 && UpgradeManager.exteriorUpgradePerCity[i].interiorUpgrade[j].upgradeLevel >= k)
                                {
                                    isCompleted = true;
                                    break;
                                }
                            }
                        }
                    }
                    if (isCompleted && !customAchievements[46].isUnlocked)
                    {
                        customAchievements[46].isUnlocked = true;
                        customAchievements[46].currentProgress = customAchievements[46].targetProgress;
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn500XpFromSingleUpgrade);
                    }
                    if (Global.totalCoinsSpent < customAchievements[46].targetProgress && !customAchievements[46].isUnlocked)
                    {
                        customAchievements[46].currentProgress = 0;
                    }
                    break;
                case CustomAchievementsIDs.Spend2000diamonds:
                    if (Global.totalGemsSpent >= customAchievements[47].targetProgress && !customAchievements[47].isUnlocked)
                    {
                        customAchievements[47].isUnlocked = true;
                        customAchievements[47].currentProgress = customAchievements[47].targetProgress;
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                    }
                    if (Global.totalGemsSpent < customAchievements[47].targetProgress && !customAchievements[47].isUnlocked)
                    {
                        customAchievements[47].currentProgress = Global.totalGemsSpent;
                    }
                    break;
                case CustomAchievementsIDs.Earn100000tips:
                    if (Global.totalTipsEarned >= customAchievements[48].targetProgress && !customAchievements[48].isUnlocked)
                    {
                        customAchievements[48].isUnlocked = true;
                        customAchievements[48].currentProgress = customAchievements[48].targetProgress;
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                    }
                    if (Global.totalGemsSpent < customAchievements[48].targetProgress && !customAchievements[48].isUnlocked)
                    {
                        customAchievements[48].currentProgress = Global.totalTipsEarned;
                    }
                    break;
                // TexMex street is city 2, so CalculateStarsPerCity reads level indices 80 to 119.
                // The progress update is gated on the entry count of levelAllStars[2], as in the
                // pizza case.
                case CustomAchievementsIDs.CompleteAllLevelsInTexMexStreetWith3Stars:
                    if (Global.levelAllStars.ContainsKey(2))
                    {
                        int a = CalculateStarsPerCity(2);
                        if (a >= customAchievements[49].targetProgress && !customAchievements[49].isUnlocked)
                        {
                            customAchievements[49].isUnlocked = true;
                            customAchievements[49].currentProgress = customAchievements[49].targetProgress;
                            ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.CompleteAllLevelsInTexMexStreetWith3Stars);
                        }
                        if (Global.levelAllStars[2].Count < customAchievements[49].targetProgress && !customAchievements[49].isUnlocked)
                        {
                            customAchievements[49].currentProgress = a;
                        }
                    }
                    break;
                // Baker street is city 3, covering level indices 120 to 159.
                case CustomAchievementsIDs.CompleteAllLevelsInBakerStreetWith3Stars:
                    if (Global.levelAllStars.ContainsKey(3))
                    {
                        int a = CalculateStarsPerCity(3);
                        if (a >= customAchievements[50].targetProgress && !customAchievements[50].isUnlocked)
                        {
                            customAchievements[50].isUnlocked = true;
                            customAchievements[50].currentProgress = customAchievements[50].targetProgress;
                            ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.CompleteAllLevelsInBakerStreetWith3Stars);
                        }
                        if (Global.levelAllStars[3].Count < customAchievements[50].targetProgress && !customAchievements[50].isUnlocked)
                        {
                            customAchievements[50].currentProgress = a;
                        }
                    }
                    break;
                // Counts levels with at least one star for cities 0 through
                // Global.totalCitiesImplemented, inclusive. Each city's range starts at its index
                // times its own entry in totalLevelsPerCity. Example: with 40 levels in city 2,
                // the loop reads indices 80 to 119 of starsAchievedPerLevel.
                case CustomAchievementsIDs.Complete200Levels:
                    int totalCompleted = 0;
                    for (int i = 0; i <= Global.totalCitiesImplemented; i++)
                    {
                        int cityMultiplier = i * Global.totalLevelsPerCity[i];
                        for (int j = cityMultiplier; j < cityMultiplier + Global.totalLevelsPerCity[i]; j++)
                        {
                            if (Global.starsAchievedPerLevel[j] > 0)
                            {
                                totalCompleted++;
                            }
                        }
                    }
                    if (totalCompleted >= customAchievements[51].targetProgress && !customAchievements[51].isUnlocked)
                    {
                        customAchievements[51].isUnlocked = true;
                        customAchievements[51].currentProgress = customAchievements[51].targetProgress;
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Complete200Levels);
                    }
                    if (!customAchievements[51].isUnlocked && customAchievements[51].currentProgress <= customAchievements[51].targetProgress)
                    {
                        customAchievements[51].currentProgress = totalCompleted;
                    }
                    break;
                case CustomAchievementsIDs.Earn10000CoinsForCompletedMissions:
                    if (Global.totalCoinsCollectedByCompletingTask >= customAchievements[52].targetProgress && !customAchievements[52].isUnlocked)
                    {
                        customAchievements[52].isUnlocked = true;
                        customAchievements[52].currentProgress = customAchievements[52].targetProgress;
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Earn10000CoinsForCompletedMissions);
                    }
                    if (Global.totalCoinsCollectedByCompletingTask < customAchievements[52].targetProgress && !customAchievements[52].isUnlocked)
                    {
                        customAchievements[52].currentProgress = Global.totalCoinsCollectedByCompletingTask;
                    }
                    break;
                // Same scan as the three-truck case, except that each group's city count must
                // reach 5 instead of 3. Progress is the number of cities with all four groups
                // complete.
                case CustomAchievementsIDs.FullyUpgradeFiveFoodTrucks:
                    int totalCityForFiveFood = Global.totalCitiesImplemented;
                    bool[] checkIngredientsForFive = new bool[totalCityForFiveFood];
                    bool[] checkProductForFive = new bool[totalCityForFiveFood];
                    bool[] checkApplianceForFive = new bool[totalCityForFiveFood];
                    bool[] checkExteriorForFive = new bool[totalCityForFiveFood];
                    for (int i = 0; i < totalCityForFiveFood; i++)
                    {
                        checkIngredientsForFive[i] = true;
                        checkProductForFive[i] = true;
                        checkApplianceForFive[i] = true;
                        checkExteriorForFive[i] = true;
                    }
                    int checkFullUpgradesCount = 0;
                    for (int i = 0; i < checkIngredientsForFive.Length; i++)
                    {
                        for (int j = 0; j < UpgradeManager.ingredientUpgardePerCity[i].ingredientUpgrade.Length; j++)
                        {
                            if (UpgradeManager.ingredientUpgardePerCity[i].ingredientUpgrade[j].upgradeLevel != UpgradeManager.ingredientUpgardePerCity[i].ingredientUpgrade[j].maxUpgradeLevel)
                            {
                                checkIngredientsForFive[i] = false;
                                break;
                            }
                        }
                        for (int j = 0; j < UpgradeManager.productUpgradePerCity[i].productUpgrade.Length; j++)
                        {
                            int productID = UpgradeManager.productUpgradePerCity[i].productUpgrade[j].productID;
                            if (productID != 8 && productID != 9 && productID != 10 && UpgradeManager.productUpgradePerCity[i].productUpgrade[j].upgradeLevel != UpgradeManager.productUpgradePerCity[i].productUpgrade[j].maxUpgradeLevel)
                            {
                                checkProductForFive[i] = false;
                                break;
                            }
                        }
                        for (int j = 0; j < UpgradeManager.applianceUpgradePerCity[i].applianceUpgrade.Length; j++)
                        {
                            if (UpgradeManager.applianceUpgradePerCity[i].applianceUpgrade[j].upgradeLevel != UpgradeManager.applianceUpgradePerCity[i].applianceUpgrade[j].maxUpgradeLevel)
                            {
                                checkApplianceForFive[i] = false;
                                break;
                            }
                        }
                        for (int j = 0; j < UpgradeManager.exteriorUpgradePerCity[i].interiorUpgrade.Length; j++)
                        {
                            if (UpgradeManager.exteriorUpgradePerCity[i].interiorUpgrade[j].upgradeLevel != UpgradeManager.exteriorUpgradePerCity[i].interiorUpgrade[j].maxUpgradeLevel)
                            {
                                checkExteriorForFive[i] = false;
                                break;
                            }
                        }
                        if (checkIngredientsForFive[i] && checkProductForFive[i] && checkApplianceForFive[i] && checkExteriorForFive[i])
                        {
                            checkFullUpgradesCount++;
                        }
                    }
                    bool ingredientsFinishedForFive = true;
                    bool productFinishedForFive = true;
                    bool applianceFinishedForFive = true;
                    bool exteriorFinishedForFive = true;
                    int ingredientUpgradeDoneForFive = 0;
                    int productUpgradeDoneForFive = 0;
                    int applianceUpgradeDoneForFive = 0;
                    int exteriorUpgradeDoneForFive = 0;
                    for (int i = 0; i < Global.totalCitiesImplemented; i++)
                    {
                        if (checkIngredientsForFive[i] == true)
                        {
                            ingredientUpgradeDoneForFive++;
                        }
                        if (checkProductForFive[i] == true)
                        {
                            productUpgradeDoneForFive++;
                        }
                        if (checkApplianceForFive[i] == true)
                        {
                            applianceUpgradeDoneForFive++;
                        }
                        if (checkExteriorForFive[i] == true)
                        {
                            exteriorUpgradeDoneForFive++;
                        }
                    }
                    ingredientsFinishedForFive = ingredientUpgradeDoneForFive >= 5 ? true : false;
                    productFinishedForFive = productUpgradeDoneForFive >= 5 ? true : false;
                    applianceFinishedForFive = applianceUpgradeDoneForFive >= 5 ? true : false;
                    exteriorFinishedForFive = exteriorUpgradeDoneForFive >= 5 ? true : false;

                    if (ingredientsFinishedForFive && productFinishedForFive && applianceFinishedForFive && exteriorFinishedForFive && !customAchievements[53].isUnlocked)
                    {
                        customAchievements[53].isUnlocked = true;
                        customAchievements[53].currentProgress = customAchievements[53].targetProgress;
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.FullyUpgradeFiveFoodTrucks);
                    }
                    if (checkFullUpgradesCount < customAchievements[53].targetProgress && !customAchievements[53].isUnlocked)
                    {
                        customAchievements[53].currentProgress = checkFullUpgradesCount;
                    }
                    break;
                // Sandwich street is city 4, covering level indices 160 to 199; here the GP
                // achievement is forwarded before the report.
                case CustomAchievementsIDs.CompleteAllLevelsinSandwichStreetWith3Stars:
                    if (Global.levelAllStars.ContainsKey(4))
                    {
                        int a = CalculateStarsPerCity(4);
                        if (a >= customAchievements[54].targetProgress && !customAchievements[54].isUnlocked)
                        {
                            customAchievements[54].isUnlocked = true;
                            customAchievements[54].currentProgress = customAchievements[54].targetProgress;
                            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.CompleteAllLevelsinSandwichStreetWith3Stars);
                            ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                        }
                        if (Global.levelAllStars[4].Count < customAchievements[54].targetProgress && !customAchievements[54].isUnlocked)
                        {
                            customAchievements[54].currentProgress = a;
                        }
                    }
                    break;
                // Only unlocking happens for this slot. There is no progress update, so
                // currentProgress keeps its stored value until the three-star count for city 5
                // (indices 200 to 239) reaches the target.
                case CustomAchievementsIDs.CompleteAllLevelsInAsianStreetWith3Stars:
                    if (Global.levelAllStars.ContainsKey(5))
                    {
                        int a = CalculateStarsPerCity(5);
                        if (a >= customAchievements[55].targetProgress && !customAchievements[55].isUnlocked)
                        {
                            customAchievements[55].isUnlocked = true;
                            customAchievements[55].currentProgress = customAchievements[55].targetProgress;
                            ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.CompleteAllLevelsInAsianStreetWith3Stars);
                        }
                    }
                    break;
                // Requires an entry for key 6 in levelAllStars. While the slot is locked, the
                // count of three-star levels across all cities comes from
                // CalculateStarsPerCity(-1), already capped at this slot's target. Once the slot
                // is unlocked, the scan is skipped and the target is used instead.
                case CustomAchievementsIDs.Complete250LevelsWith3Stars:
                    if (Global.levelAllStars.ContainsKey(6))
                    {
                        int a = 0;
                        if (!customAchievements[56].isUnlocked)
                        {
                            a = CalculateStarsPerCity(-1);
                        }
                        else
                        {
                            a = customAchievements[56].targetProgress;
                        }

                        if (a >= customAchievements[56].targetProgress && !customAchievements[56].isUnlocked)
                        {
                            customAchievements[56].isUnlocked = true;
                            customAchievements[56].currentProgress = customAchievements[56].targetProgress;
                            ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Complete250LevelsWith3Stars);
                        }
                    }
                    break;
                // Same scan as the three- and five-truck cases, with a threshold of 7 per group.
                case CustomAchievementsIDs.fullyUpgradeSevenFoodTrucks:
                    int totalCityForSeven = Global.totalCitiesImplemented;
                    bool[] checkIngredientsForSeven = new bool[totalCityForSeven];
                    bool[] checkProductForSeven = new bool[totalCityForSeven];
                    bool[] checkApplianceForSeven = new bool[totalCityForSeven];
                    bool[] checkExteriorForSeven = new bool[totalCityForSeven];
                    for (int i = 0; i < totalCityForSeven; i++)
                    {
                        checkIngredientsForSeven[i] = true;
                        checkProductForSeven[i] = true;
                        checkApplianceForSeven[i] = true;
                        checkExteriorForSeven[i] = true;
                    }
                    int checkFullUpgradesCountSeven = 0;
                    for (int i = 0; i < checkIngredientsForSeven.Length; i++)
                    {
                        for (int j = 0; j < UpgradeManager.ingredientUpgardePerCity[i].ingredientUpgrade.Length; j++)
                        {
                            if (UpgradeManager.ingredientUpgardePerCity[i].ingredientUpgrade[j].upgradeLevel != UpgradeManager.ingredientUpgardePerCity[i].ingredientUpgrade[j].maxUpgradeLevel)
                            {
                                checkIngredientsForSeven[i] = false;
                                break;
                            }
                        }
                        for (int j = 0; j < UpgradeManager.productUpgradePerCity[i].productUpgrade.Length; j++)
                        {
                            int productID = UpgradeManager.productUpgradePerCity[i].productUpgrade[j].productID;
                            if (productID != 8 && productID != 9 && productID != 10 && UpgradeManager.productUpgradePerCity[i].productUpgrade[j].upgradeLevel != UpgradeManager.productUpgradePerCity[i].productUpgrade[j].maxUpgradeLevel)
                            {
                                checkProductForSeven[i] = false;
                                break;
                            }
                        }
                        for (int j = 0; j < UpgradeManager.applianceUpgradePerCity[i].applianceUpgrade.Length; j++)
                        {
                            if (UpgradeManager.applianceUpgradePerCity[i].applianceUpgrade[j].upgradeLevel != UpgradeManager.applianceUpgradePerCity[i].applianceUpgrade[j].maxUpgradeLevel)
                            {
                                checkApplianceForSeven[i] = false;
                                break;
                            }
                        }
                        for (int j = 0; j < UpgradeManager.exteriorUpgradePerCity[i].interiorUpgrade.Length; j++)
                        {
                            if (UpgradeManager.exteriorUpgradePerCity[i].interiorUpgrade[j].upgradeLevel != UpgradeManager.exteriorUpgradePerCity[i].interiorUpgrade[j].maxUpgradeLevel)
                            {
                                checkExteriorForSeven[i] = false;
                                break;
                            }
                        }
                        if (checkIngredientsForSeven[i] && checkProductForSeven[i] && checkApplianceForSeven[i] && checkExteriorForSeven[i])
                        {
                            checkFullUpgradesCountSeven++;
                        }
                    }
                    bool ingredientsFinishedForSeven = true;
                    bool productFinishedForSeven = true;
                    bool applianceFinishedForSeven = true;
                    bool exteriorFinishedForSeven = true;
                    int ingredientUpgradeDoneForSeven = 0;
                    int productUpgradeDoneForSeven = 0;
                    int applianceUpgradeDoneForSeven = 0;
                    int exteriorUpgradeDoneForSeven = 0;
                    for (int i = 0; i < Global.totalCitiesImplemented; i++)
                    {
                        if (checkIngredientsForSeven[i] == true)
                        {
                            ingredientUpgradeDoneForSeven++;
                        }
                        if (checkProductForSeven[i] == true)
                        {
                            productUpgradeDoneForSeven++;
                        }
                        if (checkApplianceForSeven[i] == true)
                        {
                            applianceUpgradeDoneForSeven++;
                        }
                        if (checkExteriorForSeven[i] == true)
                        {
                            exteriorUpgradeDoneForSeven++;
                        }
                    }
                    ingredientsFinishedForSeven = ingredientUpgradeDoneForSeven >= 7 ? true : false;
                    productFinishedForSeven = productUpgradeDoneForSeven >= 7 ? true : false;
                    applianceFinishedForSeven = applianceUpgradeDoneForSeven >= 7 ? true : false;
                    exteriorFinishedForSeven = exteriorUpgradeDoneForSeven >= 7 ? true : false;

                    if (ingredientsFinishedForSeven && productFinishedForSeven && applianceFinishedForSeven && exteriorFinishedForSeven && !customAchievements[57].isUnlocked)
                    {
                        customAchievements[57].isUnlocked = true;
                        customAchievements[57].currentProgress = customAchievements[57].targetProgress;
                        ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.fullyUpgradeSevenFoodTrucks);
                    }
                    if (checkFullUpgradesCountSeven < customAchievements[57].targetProgress && !customAchievements[57].isUnlocked)
                    {
                        customAchievements[57].currentProgress = checkFullUpgradesCountSeven;
                    }
                    break;
                // Starts at index 1, so the first city is not counted, and six other unlocked
                // cities are needed. Example: eight cities with only index 3 locked gives a count
                // of 6 and unlocks the slot. The break inside leaves the switch, and the save
                // after it still runs.
                case CustomAchievementsIDs.unlock6AdditionalLocation:
                    int cityCounter2 = 0;
                    for (int i = 1; i < Global.citiesUnlocked.Length; i++)
                    {
                        if (Global.citiesUnlocked[i])
                        {
                            cityCounter2++;
                        }
                    }
                    // The whole update is skipped once the slot is unlocked, so progress stays at
                    // the target.
                    if (!customAchievements[58].isUnlocked)
                    {
                        if (cityCounter2 >= 6)
                        {
                            customAchievements[58].isUnlocked = true;
                            customAchievements[58].currentProgress = customAchievements[58].targetProgress;
                            ReportAchievementCleared(((int)(achievementsID + 1)), (customAchievements[(int)achievementsID]).title);
                            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.unlock6AdditionalLocation);
                            break;
                        }
                        else
                        {
                            // While the count is below six, progress is the number of additional
                            // cities unlocked.
                            customAchievements[58].currentProgress = cityCounter2;
                        }
                    }


                    break;

            }
            // Saved under the enum's integer value, the same key scheme that
            // SaveCustomAchievements(int) uses for slot numbers. PlayerPrefs.Save is not called
            // here, so the values reach storage the next time preferences are saved.
            SaveCustomAchievements(((int)achievementsID));
        }

    }
    /// <summary>
    /// Counts levels with exactly three stars. For cityID -1 it scans every entry of
    /// Global.starsAchievedPerLevel and caps the result at slot 56's target, so the value never
    /// exceeds what that achievement needs. Any other cityID reads a fixed block of 40 levels
    /// starting at cityID * 40; for example, cityID 3 covers indices 120 to 159. A block that runs
    /// past the end of the array throws IndexOutOfRangeException.
    /// </summary>
    public int CalculateStarsPerCity(int cityID)
    {
        int achievedStars = 0;
        if (cityID == -1)
        {
            for (int i = 0; i < Global.starsAchievedPerLevel.Length; i++)
            {
                if (Global.starsAchievedPerLevel[i] == 3)
                {
                    achievedStars++;
                }
            }
            if (achievedStars > customAchievements[56].targetProgress)
            {
                achievedStars = customAchievements[56].targetProgress;
            }

        }
        else
        {
            for (int i = cityID * 40; i < 40 * (cityID + 1); i++)
            {
                if (Global.starsAchievedPerLevel[i] == 3)
                {
                    achievedStars++;
                }
            }
        }
        return achievedStars;
    }
    /// <summary>
    /// Handles a tap on an achievement's claim button. During a level-up the tap only plays the
    /// disabled sound. Otherwise, for an unlocked slot: it is marked claimed, saved and written
    /// with PlayerPrefs.Save; the achievement onboarding step is closed if showing; coin and XP
    /// animations fly from the given transforms to coinTargetPos and xpTragetPos; then the
    /// achievements screen refreshes.
    /// </summary>
    public void ClaimAchievements(int id, Transform coin, Transform xp)
    {
        if (Global.isPlayerLevelUp)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
        }
        else
        {
            claimAchievementClicked = true;
            // A locked slot only gets the disabled sound, and nothing is recorded.
            if (customAchievements[id].isUnlocked)
            {
                customAchievements[id].isClaimed = true;
                SaveCustomAchievements(id);
                PlayerPrefs.Save();
                // If the onboarding step that points at the claim button is active and achievement
                // onboarding is not done, the step is hidden. The mission onboarding message is
                // then queued through a coroutine with a delay argument of 1, provided mission
                // onboarding is still pending and enabled.
                if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.achievementClaimBtn && !Global.isAchievementOnBoardingDone)
                {
                    OnBoarding.instance.onBoardingPlaying = false;
                    OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.achievementClaimBtn);
                    if (!Global.isMissionOnBoardingDone && Global.showOnBoardingForMissions)
                    {
                        OnBoarding.instance.onBoardingPlaying = true;
                        StartCoroutine(OnBoarding.instance.DisplayOnBoardingAfterDelay(InGameBoardingIDs.missionTapHereMsg2, 1));
                    }
                }
                // The first arguments, 10 for coins and 5 for XP, go to GenerateCollectableCoins
                // together with the slot id.
                GenerateCollectableCoins.instance.GenerateCoinsForAchievement(10, coin.position, coinTargetPos.position, id);
                GenerateCollectableCoins.instance.GenerateXPForAchievement(5, xp.position, xpTragetPos.position, id);
                SoundManager.instance.PlaySFX(SoundState.SFX_REWARD_CLAIM);
                MenuSystem.instance.GetComponent<AchievementsState>().UpdateUI();
                // Marks achievement onboarding done after the first successful claim. The
                // onboarding branch above reads this flag before it is set here.
                if (!Global.isAchievementOnBoardingDone)
                {
                    Global.isAchievementOnBoardingDone = true;
                }
            }
            else
            {
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
            }
        }
    }
    /// <summary>
    /// Handles a quest reward tap in the same way as ClaimAchievements. Taps during a level-up are
    /// blocked, and only unlocked entries of CustomQuestManager.currentQuest pay out. Quest data is
    /// saved and written first, then the reward amount decides the currency.
    /// </summary>
    public void ClaimQuests(int id)
    {
        if (Global.isPlayerLevelUp)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
        }
        else
        {
            if (CustomQuestManager.currentQuest[id].isUnlocked)
            {
                Global.SaveQuestData();
                PlayerPrefs.Save();
                if (Global.shouldActivateQuestForPlayer)
                {
                    // Rewards below 10 go into Global.questPC and rewards of 10 or more into
                    // Global.questGC, with the other field set to zero. Example: an amount of 5
                    // sets questPC to 5 and questGC to 0; an amount of 25 sets questGC to 25 and
                    // questPC to 0. These fields and questId are set only when
                    // Global.shouldActivateQuestForPlayer is true.
                    if (AchievementsState.currentQuestRewardAmount[id] < 10)
                    {
                        Global.questGC = 0;
                        Global.questPC = AchievementsState.currentQuestRewardAmount[id];
                    }
                    else
                    {
                        Global.questPC = 0;
                        Global.questGC = AchievementsState.currentQuestRewardAmount[id];
                    }
                    Global.questId = id;
                }
                // The same threshold of 10 picks the animation: below 10, gold flies toward
                // gemsTargetPos; otherwise coins fly toward coinTargetPos. Both start at this
                // quest's startPositionForQuest entry.
                if (AchievementsState.currentQuestRewardAmount[id] < 10)
                {
                    GenerateCollectableCoins.instance.GenerateGoldForQuest(10, startPositionForQuest[id].coin.position, gemsTargetPos.position, id);
                }
                else
                {
                    GenerateCollectableCoins.instance.GenerateCoinsForQuest(10, startPositionForQuest[id].coin.position, coinTargetPos.position, id);
                }

                SoundManager.instance.PlaySFX(SoundState.SFX_REWARD_CLAIM);
                MenuSystem.instance.GetComponent<AchievementsState>().UpdateUI();
            }
            else
            {
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
            }
        }
    }

    /// <summary>
    /// Achievement IDs in slot order. ParseAchievementData assigns achIDs[i] to the i-th JSON
    /// entry, so this order must match both the JSON list and the slot numbers used in
    /// CheckAchievements. It holds 59 entries, slots 0 to 58.
    /// </summary>
    public static CustomAchievementsIDs[] achIDs = { CustomAchievementsIDs.serveACustomers, CustomAchievementsIDs.dontLoseASingleCustomerForAny7LevelsInARow, CustomAchievementsIDs.serve50CustomersWithSpectacles,
                                                    CustomAchievementsIDs.complete15LevelsInARowWithoutBurningDish, CustomAchievementsIDs.collectATotalOf100CoinsInTipsFromCustomers,CustomAchievementsIDs.serve75CupsOfCoffee,
                                                    CustomAchievementsIDs.reachExperienceLevel10, CustomAchievementsIDs.complete30LevelsInARowWithoutBurningDish, CustomAchievementsIDs.completeEveryLevelInPastaStreetWith3Stars,
                                                    CustomAchievementsIDs.earn500CoinsFromCompletedTasks, CustomAchievementsIDs.serve700Customers, CustomAchievementsIDs.reachExperienceLevel20,
                                                    CustomAchievementsIDs.complete5LevelsWithoutLosingACustomer, CustomAchievementsIDs.reachExperienceLevel30, CustomAchievementsIDs.serve1000CupsOfCoffee,
                                                    CustomAchievementsIDs.complete21LevelsWithoutLosingACustomer, CustomAchievementsIDs.serve1500Customers, CustomAchievementsIDs.lose50Customers,
                                                    CustomAchievementsIDs.spend10000CoinsOnUpgrades, CustomAchievementsIDs.burn100Dishes, CustomAchievementsIDs.earn50000Coins,
                                                    CustomAchievementsIDs.Earn10000CoinsInTips, CustomAchievementsIDs.playTheGame10DaysInARow, CustomAchievementsIDs.playFor1HourStraight,
                                                    CustomAchievementsIDs.complete20LevelsInADay, CustomAchievementsIDs.fullyUpgradeYourFoodTruck, CustomAchievementsIDs.earn200MoreCoinsThanTheTargetScore,
                                                    CustomAchievementsIDs.spend20Gems, CustomAchievementsIDs.spend50Gems, CustomAchievementsIDs.discard10DishesIntoTheRecycleBinInOneLevel,
                                                    CustomAchievementsIDs.serve4CustomerIn3Secs, CustomAchievementsIDs.loseALevel3TimesInARow, CustomAchievementsIDs.get5000CoinsJustFromDailyReward,
                                                    CustomAchievementsIDs.get10GemsJustFromDailyRewards,CustomAchievementsIDs.spent50000CoinsOnUpgrades,CustomAchievementsIDs.serve5000Customers,
                                                    CustomAchievementsIDs.serve3000Drinks,CustomAchievementsIDs.completeAllLevelInPizzaStreetWith3Stars, CustomAchievementsIDs.unlock1AdditionalLocation,
                                                    CustomAchievementsIDs.buy6Speakers,CustomAchievementsIDs.throwAwayFood, CustomAchievementsIDs.leaveBurntMeal, CustomAchievementsIDs.spend200000CoinsOnUpgrades,
                                                    CustomAchievementsIDs.earn1000000Coins, CustomAchievementsIDs.earn5000CoinsForCompletedMissions, CustomAchievementsIDs.fullyUpgradeThreeFoodTrucks,
                                                    CustomAchievementsIDs.earn500XpFromSingleUpgrade, CustomAchievementsIDs.Spend2000diamonds, CustomAchievementsIDs.Earn100000tips,
                                                    CustomAchievementsIDs.CompleteAllLevelsInTexMexStreetWith3Stars, CustomAchievementsIDs.CompleteAllLevelsInBakerStreetWith3Stars, CustomAchievementsIDs.Complete200Levels,
                                                    CustomAchievementsIDs.Earn10000CoinsForCompletedMissions, CustomAchievementsIDs.FullyUpgradeFiveFoodTrucks, CustomAchievementsIDs.CompleteAllLevelsinSandwichStreetWith3Stars,
                                                    CustomAchievementsIDs.CompleteAllLevelsInAsianStreetWith3Stars, CustomAchievementsIDs.Complete250LevelsWith3Stars, CustomAchievementsIDs.fullyUpgradeSevenFoodTrucks,
                                                    CustomAchievementsIDs.unlock6AdditionalLocation
                                                    };
    /// <summary>
    /// Static fields are initialised in textual order, so achIDs already exists here and this value
    /// starts at 59. ParseAchievementData later replaces it with the number of JSON entries read.
    /// </summary>
    public static int noOfAchievements = achIDs.Length;

    /// <summary>
    /// Fraction of slots unlocked, from 0 to 1, recomputed by each LoadCustomAchievements call.
    /// </summary>
    public static float achievementCompletedProgress;

    /// <summary>
    /// Writes each slot's three values under keys that end in the slot number, such as isUnlocked0
    /// or currentProgress12. It does not call PlayerPrefs.Save.
    /// </summary>
    public void SaveCustomAchievements()
    {
        for (int i = 0; i < noOfAchievements; i++)
        {
            PlayerPrefsX.SetBool("isUnlocked" + i, customAchievements[i].isUnlocked);
            PlayerPrefsX.SetBool("isClaimed" + i, customAchievements[i].isClaimed);
            PlayerPrefs.SetInt("currentProgress" + i, customAchievements[i].currentProgress);
        }
    }

    /// <summary>
    /// Uses the same keys for a single slot; callers pass a 0-based slot number.
    /// </summary>
    public void SaveCustomAchievements(int i)
    {
        PlayerPrefsX.SetBool("isUnlocked" + i, customAchievements[i].isUnlocked);
        PlayerPrefsX.SetBool("isClaimed" + i, customAchievements[i].isClaimed);
        PlayerPrefs.SetInt("currentProgress" + i, customAchievements[i].currentProgress);
    }

    /// <summary>
    /// Restores saved state once and recounts unlocked slots on every call. PlayerPrefs are read
    /// only while isAchievementsLoaded is false, so later calls keep the in-memory values instead
    /// of replacing newer progress with stored data. Keys never saved default to locked, unclaimed
    /// and 0 progress. Example: 15 unlocked slots out of 59 gives achievementCompletedProgress of
    /// about 0.254.
    /// </summary>
    public static void LoadCustomAchievements()
    {
        Global.achievementCompletedCount = 0;
        for (int i = 0; i < noOfAchievements; i++)
        {
            if (!isAchievementsLoaded)
            {
                customAchievements[i].isUnlocked = PlayerPrefsX.GetBool("isUnlocked" + i, false);
                customAchievements[i].isClaimed = PlayerPrefsX.GetBool("isClaimed" + i, false);
                customAchievements[i].currentProgress = PlayerPrefs.GetInt("currentProgress" + i, 0);
            }

            if (customAchievements[i].isUnlocked)
            {
                Global.achievementCompletedCount++;
            }

            // With cheats on, each target is replaced by the JSON cheat_value. This happens on
            // every call, not only on the first load.
            if (Global.isCheatEnabled)
            {
                customAchievements[i].targetProgress = customAchievements[i].cheatValue;
            }
        }
        if (!isAchievementsLoaded)
        {
            isAchievementsLoaded = true;
        }
        // Both operands are cast to float; integer division would give 0 until every slot is
        // unlocked.
        achievementCompletedProgress = (float)Global.achievementCompletedCount / (float)noOfAchievements;
    }

    /// <summary>
    /// Handles slot 30. If Global.noOfCustomerServedIn3Seconds reaches the target while the slot is
    /// locked, the slot unlocks and is reported as index 31. Otherwise the counter itself is reset
    /// to 0, so each call that does not unlock starts the count over. Progress stays 0 until
    /// unlock, and the slot is saved on every call.
    /// </summary>
    public void CheckCustomerServedIn3Sec()
    {
        if (Global.noOfCustomerServedIn3Seconds >= customAchievements[30].targetProgress && !customAchievements[30].isUnlocked)
        {
            customAchievements[30].isUnlocked = true;
            customAchievements[30].currentProgress = customAchievements[30].targetProgress;
            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve4CustomerIn3Secs);
            ReportAchievementCleared(31, (customAchievements[30]).title);
        }
        else
        {
            Global.noOfCustomerServedIn3Seconds = 0;
        }
        if (!customAchievements[30].isUnlocked && customAchievements[30].currentProgress < customAchievements[30].targetProgress)
        {
            customAchievements[30].currentProgress = 0;
        }
        SaveCustomAchievements(30);
    }

    /// <summary>
    /// Set true after the first load, so PlayerPrefs are not read again by later
    /// LoadCustomAchievements calls.
    /// </summary>
    [HideInInspector]
    public static bool isAchievementsLoaded = false;

    /// <summary>
    /// Builds customAchievements from a JSON object whose Achievements key holds a list of entries.
    /// The array is built only while it is still null, so later calls skip parsing and just reload.
    /// Each entry's keys fill the slot at its list position, and the title key also assigns
    /// achIDs[i], so the list must be no longer than achIDs. Numbers go through ToString and
    /// int.Parse, so 250 parses but 2.5 throws a FormatException.
    /// </summary>
    public static void ParseAchievementData(string jsonString)
    {
        Dictionary<string, object> dict = MiniJSON.Json.Deserialize(jsonString) as Dictionary<string, object>;

        List<object> AchievementObjList = new List<object>();
        if (customAchievements == null)
        {
            if (dict["Achievements"] != null)
            {
                AchievementObjList = dict["Achievements"] as List<object>;
            }
            customAchievements = new CustomAchievements[AchievementObjList.Count];
            int i = 0;
            if (dict["Achievements"] != null)
            {
                foreach (object item in AchievementObjList)
                {
                    Dictionary<string, object> achievementsEntry = item as Dictionary<string, object>;
                    foreach (KeyValuePair<string, object> entry in achievementsEntry)
                    {
                        switch (entry.Key)
                        {
                            case "achievement_title":
                                // Any key can create the slot, because the code does not depend on
                                // the order of keys within an entry.
                                if (customAchievements[i] == null)
                                {
                                    customAchievements[i] = new CustomAchievements();
                                }
                                customAchievements[i].achievementsIDs = achIDs[i];
                                customAchievements[i].title = entry.Value.ToString();
                                break;
                            case "achievement_value":
                                if (customAchievements[i] == null)
                                {
                                    customAchievements[i] = new CustomAchievements();
                                }
                                // This targetProgress is the threshold every case compares
                                // against. When cheats are enabled, LoadCustomAchievements later
                                // overwrites it with cheat_value.
                                customAchievements[i].targetProgress = int.Parse(entry.Value.ToString());
                                break;
                            case "achievement_description":
                                if (customAchievements[i] == null)
                                {
                                    customAchievements[i] = new CustomAchievements();
                                }
                                customAchievements[i].description = entry.Value.ToString();
                                break;
                            case "achievement_xp":
                                if (customAchievements[i] == null)
                                {
                                    customAchievements[i] = new CustomAchievements();
                                }
                                customAchievements[i].xp = int.Parse(entry.Value.ToString());
                                break;
                            case "achievement_coins":
                                if (customAchievements[i] == null)
                                {
                                    customAchievements[i] = new CustomAchievements();
                                }
                                customAchievements[i].coins = int.Parse(entry.Value.ToString());
                                break;
                            case "cheat_value":
                                if (customAchievements[i] == null)
                                {
                                    customAchievements[i] = new CustomAchievements();
                                }
                                customAchievements[i].cheatValue = int.Parse(entry.Value.ToString());
                                break;
                        }
                    }
                    i++;
                }
                // noOfAchievements now equals the number of JSON entries, which sets the bounds of
                // the save and load loops.
                noOfAchievements = i;
            }
        }
        // Runs even when parsing was skipped, so each call still refreshes the unlocked count and
        // the cheat targets.
        LoadCustomAchievements();
    }

    /// <summary>
    /// Takes a 1-based index: callers pass slot + 1, and the save below converts it back. The index
    /// and title are stored in Global.achievementID and Global.achievementName before the
    /// achievement_cleared analytics event is sent.
    /// </summary>
    private void ReportAchievementCleared(int index, string name)
    {
        SaveCustomAchievements(index - 1);
        // The index is zero-padded to three digits; for example, index 7 with the title Chef gives
        // A007_Chef.
        string sdkAchivementName = string.Format("A{0:000}_{1}", index, name);
        Global.achievementID = index;
        Global.achievementName = name;
        Debug.LogError("Global.achievementName:\t" + Global.achievementName + "\tGlobal.achievementID:\t" + Global.achievementID);
        AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.achievement_cleared);
    }
}
