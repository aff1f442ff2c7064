/*
 * Applies customer-support restorations to a player's save. A message of keys and JSON values
 * separated by '|' is split into CustomerLostData pairs, and each pair is routed by its key. PUSH
 * grants currency, experience, cities and level progress; ENABLE turns on auto cookers and
 * challenge or seasonal progress; CLEAR queues achievement indices. Restored level counts become
 * onboarding flags and item unlocks through UnlockItemsAccordingToLevelProgressionPerCity and the
 * per-street CheckForItemUnlocking methods. Those methods compare the next playable level with
 * each upgrade's unlockLevel. All state sits in static fields here and in Global, so pairs take
 * effect in arrival order, and queued achievements are applied only after every pair;
 * SavePlayerLostData then refreshes menus and clears the shared state.
 */
using System;
using System.Collections.Generic;
using Miveria;
using System.Linq;
using UnityEngine;

/// <summary>
/// Apart from the empty Start and StopApplySave, every member is static. The class therefore works
/// without an instance, and its fields are shared by every caller for the life of the process.
/// </summary>
public class CustSupport : MonoBehaviour
{

    /// <summary>
    /// Holds the achievement indices parsed from the last CLEAR pair. SavePlayerLostData applies
    /// them only after every pair has run and then sets this back to null, so null means nothing is
    /// queued.
    /// </summary>
    public static int[] Achievments;
    /// <summary>
    /// Any PUSH with a non-empty progressLocation array sets this, even when every listed ID is out
    /// of range. Nothing in this class sets it back to false.
    /// </summary>
    public static bool isCityUnlockedUsingCustomerSupport = false;

    void Start()
    {

    }
    /// <summary>
    /// These are the default payloads that TestRun and ChallengeProgressionCheat serialize. As
    /// static fields, they keep any values assigned to them between calls.
    /// </summary>
    public static Push1 push1 = new Push1();
    public static Enable enable = new Enable();

    /// <summary>
    /// Dispatches one restore pair. Key selects the type that JsonUtility deserializes jsonString
    /// into. Key matching is exact and case-sensitive, and any key other than PUSH, ENABLE or CLEAR
    /// falls through the switch with no effect, so callers must pass the key already trimmed.
    /// </summary>
    public static void FireBaseDataJosonSerializationStr(string Key, string jsonString)
    {
        int i, j, t, x;

        switch (Key)
        {
            case "PUSH":
                // PUSH adds gc and pc to the currency totals, so applying the same payload twice
                // grants the currency twice. The xp and playerLevel fields, by contrast, replace
                // the stored values.
                Push1 push = JsonUtility.FromJson<Push1>(jsonString);
                GameManager.TC += push.gc;
                GameManager.TG += push.pc;
                // The analytics source fields are filled before the currency_sourced event is
                // sent. Fields that do not apply to a support grant get the literal text "null"
                // rather than a null reference.
                Global.sourceType = "CS push as Source";
                Global.gcSourced = push.gc.ToString();
                Global.pcSourced = push.pc.ToString();
                Global.gcSourcedDouble = push.gc;
                Global.pcSourcedDouble = push.pc;
                // The grant is also added to the monetized collection totals for both currencies.
                Global.monetizedGCCollection += push.gc;
                Global.monetizedPCCollection += push.pc;
                Global.sourceName = "null";
                Global.offerID = "null";
                Global.pitchResult = "null";
                Global.pitchID = "null";
                // The event is sent once per PUSH, even when gc and pc are both zero.
                AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sourced);

                // Zero means leave unchanged, so a payload without xp keeps the current
                // experience. A nonzero value overwrites it: PX 500 with push.xp 200 ends at 200,
                // not 700.
                if (push.xp != 0)
                    PlayerExperience.PX = push.xp;

                // The player level follows the same zero-means-unchanged rule.
                if (push.playerLevel != 0)
                {
                    PlayerExperience.PL = push.playerLevel;
                    // From player level 3 upward, the offer trigger time is reset to now while the
                    // starter pack timer is still running and no offer is available. It is stored
                    // as the local DateTime string.
                    if (PlayerExperience.PL >= 3)
                    {
                        if (PitchSystem.IsStarterPackTimerEnded == false)
                        {
                            if (PitchSystem.IsOfferAvailable == false)
                            {
                                Global.OfferTriggerTime = DateTime.Now.ToString();
                            }
                        }
                    }
                }

                // A null or empty progressLocation skips city unlocking entirely. Each ID from 0
                // to totalCitiesImplemented inclusive marks that city unlocked and persists the
                // flag under "CUL" plus the ID. IDs outside that range are skipped without a
                // message.
                if (push.progressLocation != null && push.progressLocation.Length > 0)
                {
                    // This flag is set before any ID is checked, so a payload whose IDs are all
                    // out of range still sets it.
                    isCityUnlockedUsingCustomerSupport = true;
                    for (i = 0; i < push.progressLocation.Length; i++)
                    {
                        // loc indexes citiesUnlocked directly, so the array needs room for
                        // totalCitiesImplemented + 1 entries to hold the highest accepted ID.
                        int loc = push.progressLocation[i];
                        if (loc >= 0 && loc <= Global.totalCitiesImplemented)
                        {
                            Global.citiesUnlocked[loc] = true;
                            PlayerPrefsX.SetBool("CUL" + loc, Global.citiesUnlocked[loc]);

                            // listOfKeysToBePushedtoCloud works as a set: a city is queued and
                            // saved to the cloud only the first time its ID appears. A city listed
                            // twice, or already queued by an earlier payload, gets no second
                            // SaveCityDataOnCloud call here, even though its unlock flag was
                            // rewritten above.
                            if (!Global.listOfKeysToBePushedtoCloud.Contains(loc))
                            {
                                Global.listOfKeysToBePushedtoCloud.Add(loc);
                                GoogleCloudSave.instance.SaveCityDataOnCloud(loc);
                            }

                        }
                    }
                }
                // progressLevel is read in parallel with progressLocation: entry i is the number
                // of completed levels for the city in progressLocation[i].
                if (push.progressLevel.Length > 0)
                {
                    // When progressLevel is the longer array, the loop is trimmed to the length of
                    // progressLocation. Example: 5 level entries and 3 locations give changelength
                    // 2 and a loop over 3 entries. With 2 level entries and 3 locations,
                    // changelength stays 0 and the loop covers 2.
                    int changelength = 0;
                    if (push.progressLevel.Length > push.progressLocation.Length)
                    {
                        changelength = push.progressLevel.Length - push.progressLocation.Length;
                    }
                    for (i = 0; i < push.progressLevel.Length - changelength; i++)
                    {
                        
                        int loc = push.progressLocation[i];
                        if (loc >= 0 && loc <= Global.totalCitiesImplemented)
                        {
                            // Onboarding flags and item unlocks are applied before the star and
                            // level data below. Anything in that call that reads
                            // latestLevelUnlocked therefore sees the value from before this
                            // payload.
                            UnlockItemsAccordingToLevelProgressionPerCity(loc, push.progressLevel[i]);
                            // starsAchievedPerLevel is one flat array, and this city's block
                            // starts at its level count times its ID. If totalLevelsPerCity[loc]
                            // were 40 and loc 2, the first level written would be index 80.
                            int increment = Global.totalLevelsPerCity[loc] * loc;
                            // Tracks the next playable level. It starts at 1, so after n stamped
                            // levels it holds n + 1.
                            int latestLevelUnlcked = 1;
                            // Marks each completed level with three stars, stopping at 40 levels
                            // per city because of the break below. Example: progressLevel 10
                            // writes indexes increment through increment + 9 and leaves
                            // latestLevelUnlcked at 11. Progress 55 stops after 40 levels and
                            // leaves it at 41.
                            for (j = 0; j < push.progressLevel[i]; j++)
                            {
                                if (j < 40)
                                {
                                    // Three stars are written unconditionally, overwriting
                                    // whatever rating was stored for that level.
                                    Global.starsAchievedPerLevel[increment] = 3;

                                    // levelAllStars maps a city ID to text keys made of the city's
                                    // unlock flag, an underscore and latestLevelUnlocked as it
                                    // stands before this loop updates it. A key is added, and the
                                    // city's all-star count raised, only when that exact text is
                                    // not yet in the list. A key that is already present leaves
                                    // the count unchanged.
                                    if (!Global.levelAllStars.ContainsKey(loc))
                                    {
                                        List<string> allStarLevels = new List<string>();
                                        allStarLevels.Add((Global.citiesUnlocked[loc]) + "_" + Global.latestLevelUnlocked[loc]);
                                        Global.levelAllStars.Add(loc, allStarLevels);
                                        Global.allStarLevelsCountPerCity[loc]++;
                                    }
                                    else
                                    {
                                        // Contains and Add act on the list stored in the
                                        // dictionary itself, since List<string> is a reference
                                        // type. The reassignment stores that same list back under
                                        // the key.
                                        List<string> alreadyPresentAllStars = new List<string>();
                                        alreadyPresentAllStars = Global.levelAllStars[loc];
                                        if (!alreadyPresentAllStars.Contains((Global.citiesUnlocked[loc]) + "_" + Global.latestLevelUnlocked[loc]))
                                        {
                                            alreadyPresentAllStars.Add((Global.citiesUnlocked[loc]) + "_" + Global.latestLevelUnlocked[loc]);
                                            Global.levelAllStars[loc] = alreadyPresentAllStars;
                                            Global.allStarLevelsCountPerCity[loc]++;
                                        }
                                    }
                                    // Both counters advance together, so after the loop increment
                                    // points just past the last stamped level.
                                    increment++;
                                    latestLevelUnlcked++;

                                    PlayerPrefsX.SetBool("CUL" + loc, Global.citiesUnlocked[loc]);
                                }
                                else
                                {
                                    break;
                                }
                            }
                            // The level is persisted in shuffled form, not as the plain number.
                            // For example, level 3 is stored as 0x55555550; see Shuffle for the
                            // mapping.
                            Global.latestLevelUnlocked[loc] = latestLevelUnlcked;
                            PlayerPrefs.SetInt("latestLevelUnlocked" + loc, Shuffle(Global.latestLevelUnlocked[loc]));
                        }
                    }
                    // Star data for every listed city is persisted in a single call after the
                    // loop, not once per city.
                    Global.SaveStarsAchievedPerLevel();
                }
                // The -1 entry is queued only once, alongside the city IDs. The full game data
                // save and the key dictionary post then run on every PUSH that reaches this point.
                if (!Global.listOfKeysToBePushedtoCloud.Contains(-1))
                {
                    Global.listOfKeysToBePushedtoCloud.Add(-1);
                }
                GoogleCloudSave.instance.SavePBGameDataToCloud();
                PBManager.instance.PostAllKeyDictionaryToCloud();
                break;
            case "ENABLE":
                // ENABLE turns features on without touching currency: auto cookers by ID,
                // challenge levels for one preselected city, and seasonal event levels.
                Enable enable = JsonUtility.FromJson<Enable>(jsonString);
                if (enable.AutoCooker.Length > 0)
                {
                    // Each listed ID sets the enabled, purchased and unlocked flags of one auto
                    // cooker, with ID 6 setting the BBQ auto oven instead. IDs without a case,
                    // such as 1 or 3, are ignored. Repeated IDs are harmless because the flags are
                    // only ever set to true.
                    for (i = 0; i < enable.AutoCooker.Length; i++)
                    {
                        switch (enable.AutoCooker[i])
                        {
                            case 0:
                                Global.isAutoCookerEnabledForPasta = true;
                                Global.isAutoCookerPurchased = true;
                                Global.isAutoCookerUnlockedForPasta = true;
                                break;
                            case 2:
                                Global.isAutoCookerEnabledForMaxicon = true;
                                Global.isAutoCookerPurchasedForMaxicon = true;
                                Global.isAutoCookerUnlockedForMaxicon = true;
                                break;
                            case 5:
                                Global.isAutoCookerEnabledForAsian = true;
                                Global.isAutoCookerPurchasedForAsian = true;
                                Global.isAutoCookerUnlockedForAsian = true;
                                break;
                            case 6:
                                Global.isAutoOvenEnabledForBBQ = true;
                                Global.isAutoOvenPurchasedForBBQ = true;
                                Global.isAutoOvenUnlockedForBBQ = true;
                                break;
                            case 7:
                                Global.isAutoCookerEnabledForBreakfast = true;
                                Global.isAutoCookerPurchasedForBreakFast = true;
                                Global.isAutoCookerUnlockedForBreakFast = true;
                                break;
                            case 9:
                                Global.isAutoCookerEnabledForIceCream = true;
                                Global.isAutoCookerPurchasedForIceCream = true;
                                Global.isAutoCookerUnlockedForIceCream = true;
                                break;
                            case 10:
                                Global.isAutoCookerEnabledForBubbleTea = true;
                                Global.isAutoCookerPurchasedForBubbleTea = true;
                                Global.isAutoCookerUnlockedForBubbleTea = true;
                                break;
                            case 12:
                                Global.isAutoCookerEnabledForAlpine = true;
                                Global.isAutoCookerPurchasedForAlpine = true;
                                Global.isAutoCookerUnlockedForAlpine = true;
                                break;
                            case 13:
                                Global.isAutoCookerEnabledForAlpine = true;
                                Global.isAutoCookerPurchasedForAlpine = true;
                                Global.isAutoCookerUnlockedForAlpine = true;
                                break;
                            case 14:
                                Global.isAutoCookerEnabledForTapas = true;
                                Global.isAutoCookerPurchasedForTapas = true;
                                Global.isAutoCookerUnlockedForTapas = true;
                                break;

                        }
                    }
                }
                // The challenge city comes from Global.cityIDForEnableChallenge, not from the
                // payload, so it must be set before ENABLE arrives. A value of -1 skips this
                // block.
                if (Global.cityIDForEnableChallenge != -1)
                {
                    // Challenge levels use the same flat layout as normal levels: the block starts
                    // at the city's challenge level count times its ID. Unlike the PUSH path,
                    // there is no 40-level cap here.
                    int increment = Global.totalChallengeLevelsPerCity[Global.cityIDForEnableChallenge] * Global.cityIDForEnableChallenge;
                    int latestLevelUnlcked = 1;
                    // A challengeProgress of 0 leaves latestChallangeLevelUnlocked at 1, while 4
                    // writes four entries and sets it to 5.
                    for (j = 0; j < enable.challengeProgress; j++)
                    {
                        // Each restored challenge level gets one star, whereas normal restored
                        // levels get three.
                        Global.starsAchievedPerChallangeLevel[increment] = 1;
                        // Challenge levels share the levelAllStars dictionary and per-city count
                        // with normal levels. Their keys are built from
                        // latestChallangeLevelUnlocked as it stood before this loop.
                        if (!Global.levelAllStars.ContainsKey(Global.cityIDForEnableChallenge))
                        {
                            List<string> allStarLevels = new List<string>();
                            allStarLevels.Add((Global.citiesUnlocked[Global.cityIDForEnableChallenge]) + "_" + Global.latestChallangeLevelUnlocked[Global.cityIDForEnableChallenge]);
                            Global.levelAllStars.Add(Global.cityIDForEnableChallenge, allStarLevels);
                            Global.allStarLevelsCountPerCity[Global.cityIDForEnableChallenge]++;
                        }
                        else
                        {
                            List<string> alreadyPresentAllStars = new List<string>();
                            alreadyPresentAllStars = Global.levelAllStars[Global.cityIDForEnableChallenge];
                            if (!alreadyPresentAllStars.Contains((Global.citiesUnlocked[Global.cityIDForEnableChallenge]) + "_" + Global.latestChallangeLevelUnlocked[Global.cityIDForEnableChallenge]))
                            {
                                alreadyPresentAllStars.Add((Global.citiesUnlocked[Global.cityIDForEnableChallenge]) + "_" + Global.latestChallangeLevelUnlocked[Global.cityIDForEnableChallenge]);
                                Global.levelAllStars[Global.cityIDForEnableChallenge] = alreadyPresentAllStars;
                                Global.allStarLevelsCountPerCity[Global.cityIDForEnableChallenge]++;
                            }
                        }
                        increment++;
                        latestLevelUnlcked++;
                    }
                    Global.latestChallangeLevelUnlocked[Global.cityIDForEnableChallenge] = latestLevelUnlcked;
                    // Both saves run after the counter is set, so the star array and the city
                    // details persist together.
                    Global.SaveChallangeStarsAchievedPerLevel();
                    Global.SaveChallengeCityDetails();
                }
                // Seasonal progress is applied only while an event is running; otherwise
                // SeasonalEventLevelProgress is dropped, not kept for later. Event levels 0
                // through progress minus 1 get one star each, and the array is saved once
                // afterwards.
                if (SeasonalEventManager.isSeasonalEventRunning == true)
                {
                    for (t = 0; t < enable.SeasonalEventLevelProgress; t++)
                    {
                        Global.starsAchievedPerSeasonalEvent[t] = 1;
                    }
                    Global.SaveEventStarsAchievedPerLevel();
                }
                break;
            case "CLEAR":
                Clear clear = JsonUtility.FromJson<Clear>(jsonString);
                // CLEAR carries achievement indices as comma-separated text, so "2,5,9" becomes
                // {2, 5, 9}. int.Parse throws on a non-numeric item before anything is assigned,
                // which leaves Achievments unchanged.
                int[] achievementsArray = clear.Achievement.Split(',').Select(int.Parse).ToArray();
                if (achievementsArray != null)
                {
                    // The indices are copied into a fresh array of the parsed length. A later
                    // CLEAR in the same message therefore replaces the earlier queue instead of
                    // adding to it.
                    Achievments = new int[achievementsArray.Length];
                    for (x = 0; x < achievementsArray.Length; x++)
                    {
                        Achievments[x] = achievementsArray[x];
                    }
                }
                break;
        }
    }
    /// <summary>
    /// Holds the pairs parsed from Global.FirebaseMessage. Because the list is static, entries
    /// accumulate until SavePlayerLostData reaches its clean-up and clears it.
    /// </summary>
    public static List<CustomerLostData> playerLostData = new List<CustomerLostData>(); 
    /// <summary>
    /// This flag is cleared at the end of a restore; nothing in this class sets it to true.
    /// </summary>
    public static bool isWatingForFixes = false;

    /// <summary>
    /// Parses Global.FirebaseMessage, applies every pair, then applies the queued achievements and
    /// resets. The message alternates keys and JSON values separated by '|', so
    /// "PUSH|{...}|CLEAR|{...}" yields two pairs. Clean-up and the menu refresh run only when at
    /// least one pair exists, so an empty message with no leftover pairs changes nothing.
    /// </summary>
    public static void SavePlayerLostData()
    {
        Debug.LogError("Global.FirebaseMessage:\t" + Global.FirebaseMessage);
        if (!string.IsNullOrEmpty(Global.FirebaseMessage))
        {
            string[] pairs = Global.FirebaseMessage.Split('|');
            // The loop steps by two: even positions are keys and odd positions are values. A key
            // with no following value, like the final part of "PUSH|{...}|ENABLE", is dropped. An
            // empty key also drops its value, because i still advances by two.
            for (int i = 0; i < pairs.Length; i += 2)
            {
                // Only keys are trimmed, so "PUSH " still matches the exact case label; values are
                // passed on with their spacing as received.
                pairs[i] = pairs[i].Trim();
                if (!string.IsNullOrEmpty(pairs[i]) && i + 1 < pairs.Length)
                    playerLostData.Add(new CustomerLostData(pairs[i], pairs[i + 1]));
            }
        }
        // This block runs whenever the list holds pairs, including pairs left from an earlier call
        // that did not reach the clean-up below.
        if (playerLostData != null && playerLostData.Count > 0)
        {
            for (int x = 0; x < playerLostData.Count; x++)
            {
                // Pairs are applied in message order, and each handler writes its own data as it
                // goes. An achievement queued by a CLEAR anywhere in the message takes effect only
                // in the loop below, after all pairs have run.
                FireBaseDataJosonSerializationStr(playerLostData[x].Key, playerLostData[x].Value);
            }
            if (Achievments != null)
            {
                if (Achievments.Length > 0)
                {
                    // Each index is checked against customAchievements, and negative or too-large
                    // indices are skipped. Valid ones are marked unlocked and saved one at a time.
                    for (int y = 0; y < Achievments.Length; y++)
                    {
                        if (Achievments[y] < 0 || Achievments[y] >= CustomAchievementsManager.customAchievements.Count())
                            continue;
                        // Progress is raised to the target, so the achievement reads as complete
                        // and not merely flagged.
                        CustomAchievementsManager.customAchievements[Achievments[y]].currentProgress = CustomAchievementsManager.customAchievements[Achievments[y]].targetProgress;
                        CustomAchievementsManager.customAchievements[Achievments[y]].isUnlocked = true;
                        CustomAchievementsManager.instance.SaveCustomAchievements(Achievments[y]);
                    }
                }
            }
            // Resets the shared state for the next message: the queued achievements, the parsed
            // pairs, the waiting flag, the stored message and the PBManager support data.
            Achievments = null;
            playerLostData.Clear();
            // Treasury and experience are recalculated once, after all grants, so the menu shows
            // final totals rather than intermediate ones.
            MainMenuState.instance.UpdateTreasury();
            PlayerExperience.CalculatePlayerExperience();
            // The game is reloaded only when the city selection screen is the current menu state.
            // The support popup is enabled in every case.
            if (MenuSystem.instance.CurrentStateID.Equals(StateID.CitySelectionState))
            {
                CitySelectionState.instance.LoadGame();
            }
            CitySelectionState.instance.EnableCustomerSupportPopup();
            isWatingForFixes = false;
            // With the message emptied and the list cleared, a second call does nothing until a
            // new message arrives.
            Global.FirebaseMessage = string.Empty;
            Miveria.PBManager.instance.ClearCustomerSupportData();
            canGo = false;
        }
    }
    void StopApplySave()
    {

    }

    /// <summary>
    /// Derives onboarding flags and item unlocks from a restored level count. cityID selects the
    /// street and levelNo is the number of completed levels; the per-street checks receive levelNo
    /// + 1, the next playable level. Flags are only ever set to true here, so calling again with a
    /// lower level undoes nothing.
    /// </summary>
    public static void UnlockItemsAccordingToLevelProgressionPerCity(int cityID, int levelNo)
    {
        // Player-level gates apply whatever cityID is. A level above 7 marks three more
        // onboardings done.
        if (PlayerExperience.PL > 7)
        {
            Global.isCruiseRoyaleOnBoardingDone = true;
            Global.isExteriorUpgradeOnBoardingDone = true;
            Global.isMissionOnBoardingDone = true;
        }
        // At player level 2 or higher, the welcome through level-up onboardings are all marked
        // done for any city.
        if (PlayerExperience.PL >= 2)
        {
            Global.isWelcomingOnBoardingDone = true;
            Global.isLetsStartCookingOnBoardingDone = true;
            Global.isAchievementOnBoardingDone = true;
            Global.isStatUpgradeInfoOnBoardingDone = true;
            Global.isStatEarningInfoOnBoardingDone = true;
            Global.isLevelUpOnBoardingDone = true;
            // Reads the first product upgrade of the city in Global.cityID. An upgrade level above
            // zero also marks the upgrade screen onboarding done.
            int x = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel;
            if (x > 0)
            {
                Global.isUpgradeScreenOnBoardingDone = true;
            }

        }
        // Any city other than city 0 counts as having passed the city-unlock onboarding.
        if (cityID > 0)
        {
            Global.IsCityUnlockOnBoardingDone = true;
        }
        switch (cityID)
        {
            // City 0 uses cumulative tiers: each higher threshold sets everything the lower one
            // does, plus more. levelNo 9 takes the 8 tier, adding basil but not cheese or olives.
            // levelNo 2 only marks pasta and coffee.
            case 0:
                if (UpgradeManager.exteriorUpgradePerCity[cityID].interiorUpgrade[0].upgradeLevel > 0)
                {
                    Global.isExteriorUpgradeOnBoardingDone = true;
                }
                // Shows the levelNo + 1 rule: with an unlockLevel of 5, four completed levels give
                // 5 >= 5, so the item counts as unlocked.
                CheckForItemUnlockingPastaStreet(cityID, levelNo + 1);
                // Every tier from 4 upward also marks the demo level complete and sets
                // OpenDemoLevel to false.
                if (levelNo >= 22)
                {
                    Global.isPastaOnBoardingDone = true;
                    Global.isCoffeeOnBoardingDone = true;
                    Global.isWhitePastaOnBoardingDone = true;
                    Global.isGarlicBreadOnBoardingDone = true;
                    Global.isLevelUpOnBoardingDone = true;
                    Global.isBasilUnlockedOnBoardingDone = true;
                    Global.isCheeseUnlockedOnBoardingDone = true;
                    Global.isOlivesUnlockedOnBoardingDone = true;
                    Global.isCheeseCakeOnBoardingDone = true;
                    Global.isWelcomingOnBoardingDone = true;
                    Global.isLetsStartCookingOnBoardingDone = true;
                    Global.isUpgradeScreenOnBoardingDone = true;
                    Global.isMissionOnBoardingDone = true;
                    Global.isAchievementOnBoardingDone = true;
                    Global.isStatUpgradeInfoOnBoardingDone = true;
                    Global.isStatEarningInfoOnBoardingDone = true;
                    Global.IsDemoLevelCompleted = true;
                    ServerDataHandler.OpenDemoLevel = false;
                }
                else if (levelNo >= 18)
                {
                    Global.isPastaOnBoardingDone = true;
                    Global.isCoffeeOnBoardingDone = true;
                    Global.isWhitePastaOnBoardingDone = true;
                    Global.isGarlicBreadOnBoardingDone = true;
                    Global.isLevelUpOnBoardingDone = true;
                    Global.isBasilUnlockedOnBoardingDone = true;
                    Global.isCheeseUnlockedOnBoardingDone = true;
                    Global.isOlivesUnlockedOnBoardingDone = true;
                    Global.isWelcomingOnBoardingDone = true;
                    Global.isLetsStartCookingOnBoardingDone = true;
                    Global.isUpgradeScreenOnBoardingDone = true;
                    Global.isMissionOnBoardingDone = true;
                    Global.isAchievementOnBoardingDone = true;
                    Global.isStatUpgradeInfoOnBoardingDone = true;
                    Global.isStatEarningInfoOnBoardingDone = true;
                    Global.IsDemoLevelCompleted = true;
                    ServerDataHandler.OpenDemoLevel = false;
                }
                else if (levelNo >= 12)
                {
                    Global.isPastaOnBoardingDone = true;
                    Global.isCoffeeOnBoardingDone = true;
                    Global.isWhitePastaOnBoardingDone = true;
                    Global.isLevelUpOnBoardingDone = true;
                    Global.isBasilUnlockedOnBoardingDone = true;
                    Global.isCheeseUnlockedOnBoardingDone = true;
                    Global.isOlivesUnlockedOnBoardingDone = true;
                    Global.isWelcomingOnBoardingDone = true;
                    Global.isLetsStartCookingOnBoardingDone = true;
                    Global.isUpgradeScreenOnBoardingDone = true;
                    Global.isMissionOnBoardingDone = true;
                    Global.isAchievementOnBoardingDone = true;
                    Global.isStatUpgradeInfoOnBoardingDone = true;
                    Global.isStatEarningInfoOnBoardingDone = true;
                    Global.IsDemoLevelCompleted = true;
                    ServerDataHandler.OpenDemoLevel = false;
                }
                else if (levelNo >= 11)
                {
                    Global.isPastaOnBoardingDone = true;
                    Global.isCoffeeOnBoardingDone = true;
                    Global.isWhitePastaOnBoardingDone = true;
                    Global.isLevelUpOnBoardingDone = true;
                    Global.isBasilUnlockedOnBoardingDone = true;
                    Global.isCheeseUnlockedOnBoardingDone = true;
                    Global.isWelcomingOnBoardingDone = true;
                    Global.isLetsStartCookingOnBoardingDone = true;
                    Global.isUpgradeScreenOnBoardingDone = true;
                    Global.isMissionOnBoardingDone = true;
                    Global.isAchievementOnBoardingDone = true;
                    Global.isStatUpgradeInfoOnBoardingDone = true;
                    Global.isStatEarningInfoOnBoardingDone = true;
                    Global.IsDemoLevelCompleted = true;
                    ServerDataHandler.OpenDemoLevel = false;
                }
                else if (levelNo >= 8)
                {
                    Global.isPastaOnBoardingDone = true;
                    Global.isCoffeeOnBoardingDone = true;
                    Global.isWhitePastaOnBoardingDone = true;
                    Global.isLevelUpOnBoardingDone = true;
                    Global.isBasilUnlockedOnBoardingDone = true;
                    Global.isWelcomingOnBoardingDone = true;
                    Global.isLetsStartCookingOnBoardingDone = true;
                    Global.isUpgradeScreenOnBoardingDone = true;
                    Global.isMissionOnBoardingDone = true;
                    Global.isAchievementOnBoardingDone = true;
                    Global.isStatUpgradeInfoOnBoardingDone = true;
                    Global.isStatEarningInfoOnBoardingDone = true;
                    Global.IsDemoLevelCompleted = true;
                    ServerDataHandler.OpenDemoLevel = false;
                }
                else if (levelNo >= 4)
                {
                    Global.isPastaOnBoardingDone = true;
                    Global.isCoffeeOnBoardingDone = true;
                    Global.isWhitePastaOnBoardingDone = true;
                    Global.isLevelUpOnBoardingDone = true;
                    Global.isWelcomingOnBoardingDone = true;
                    Global.isLetsStartCookingOnBoardingDone = true;
                    Global.isUpgradeScreenOnBoardingDone = true;
                    Global.isMissionOnBoardingDone = true;
                    Global.isAchievementOnBoardingDone = true;
                    Global.isStatUpgradeInfoOnBoardingDone = true;
                    Global.isStatEarningInfoOnBoardingDone = true;
                    Global.IsDemoLevelCompleted = true;
                    ServerDataHandler.OpenDemoLevel = false;
                }
                else if (levelNo >= 1)
                {
                    Global.isPastaOnBoardingDone = true;
                    Global.isCoffeeOnBoardingDone = true;
                }

                // Stars on flat indexes 0 and 1 set the demo and cooking onboardings regardless of
                // levelNo. A star on index 0 also switches the ServerDataHandler scene name to
                // MainMenu.
                if (Global.starsAchievedPerLevel[0] > 0)
                {
                    Global.isWelcomingOnBoardingDone = true;
                    ServerDataHandler.OpenDemoLevel = false;
                    Global.IsDemoLevelCompleted = true;
                    ServerDataHandler.instance.sceneName = "MainMenu";
                }
                if (Global.starsAchievedPerLevel[1] > 0)
                {
                    Global.isLetsStartCookingOnBoardingDone = true;
                }
                // The demo is still incomplete here only if levelNo is below 4, index 0 has no
                // stars and the flag was not already true. In that case OpenDemoLevel is set back
                // to true and every cloudObj entry is activated.
                if (Global.IsDemoLevelCompleted == false)
                {
                    ServerDataHandler.OpenDemoLevel = true;
                    for (int i = 0; i < ServerDataHandler.instance.cloudObj.Length; i++)
                    {
                        ServerDataHandler.instance.cloudObj[i].SetActive(true);
                    }
                }
                break;
            case 1:
                // Five or more completed levels mark both pizza onboardings; 1 to 4 mark only the
                // first order.
                if (levelNo >= 5)
                {
                    Global.isPizzaFirstOrderOnBoardingDone = true;
                    Global.isPizzaBakeWithOliveOnBoardingDone = true;
                }
                else if (levelNo >= 1)
                {
                    Global.isPizzaFirstOrderOnBoardingDone = true;
                }
                // The flags above are set first, so for 5 or more levels olive onboarding is
                // already done when the olive check runs. That check then does not raise the
                // onboarding-playing flag.
                CheckForItemUnlockingPizzaStreet(cityID, levelNo + 1);
                break;

            case 2:
                CheckForItemUnlockingTexMex(cityID, levelNo + 1);
                break;
            case 3:
                // The bakery thresholds use the stored latestLevelUnlocked[3] rather than levelNo.
                // When called from PUSH, this is the value from before the payload, because the
                // caller updates it only after this method returns.
                if (Global.latestLevelUnlocked[3] > 1)
                {
                    Global.isBakerFirstOrderOnBoardingDone = true;
                }
                if (Global.latestLevelUnlocked[3] > 4)
                {
                    Global.isBakerGlazeButterCakeOnBoardingDone = true;
                    Global.isBakerFirstOrderOnBoardingDone = true;
                    Global.IsGlazeUnlockingOnBoardingDone = true;
                }
                if (Global.latestLevelUnlocked[3] > 7)
                {
                    Global.IsMeringueForGarnishingOnBoardingDone = true;
                    Global.isBakerGlazeButterCakeOnBoardingDone = true;
                    Global.isBakerFirstOrderOnBoardingDone = true;
                    Global.IsGlazeUnlockingOnBoardingDone = true;
                }
                CheckForItemUnlockingBakery(cityID, levelNo + 1);
                break;

            case 4:
                CheckForItemUnlockingSandwich(cityID, levelNo + 1);
                break;

            case 5:
                CheckForItemUnlockingAsian(cityID, levelNo + 1);
                break;
            case 6:
                // BBQ tiers are cumulative as well. 27 or more sets all four flags, 11 to 26 omits
                // corn dog, 3 to 10 keeps grilled corn and mash potato, and 1 or 2 sets only mash
                // potato.
                if (levelNo >= 27)
                {
                    Global.isCornDogOnBoardingDone = true;
                    Global.isMacNCheeseOnBoardingDone = true;
                    Global.isGrilledCornOnBoardingDone = true;
                    Global.isMashPotatoOnBoardingDone = true;
                }
                else if (levelNo >= 11)
                {
                    Global.isMacNCheeseOnBoardingDone = true;
                    Global.isGrilledCornOnBoardingDone = true;
                    Global.isMashPotatoOnBoardingDone = true;
                }
                else if (levelNo >= 3)
                {
                    Global.isGrilledCornOnBoardingDone = true;
                    Global.isMashPotatoOnBoardingDone = true;
                }
                else if (levelNo >= 1)
                {
                    Global.isMashPotatoOnBoardingDone = true;
                }
                CheckForItemUnlockingBBQ(cityID, levelNo + 1);
                break;

            case 7:
                CheckForItemUnlockingBreakfast(cityID, levelNo + 1);
                break;
            case 8:
                CheckForItemUnlockingWaffle(cityID, levelNo + 1);
                // Waffle onboardings use strict comparisons against completed levels. levelNo 5
                // sets the level 1 and level 5 onboardings, while 4 sets only level 1.
                if (levelNo > 0)
                {
                    Global.isLevel_1_OnboardingInWaffleStreetDone = true;
                }
                if (levelNo > 4)
                {
                    Global.isLevel_5_OnboardingInWaffleStreetDone = true;
                }
                if (levelNo > 14)
                {
                    Global.isLevel_15_OnboardingInWaffleStreetDone = true;
                }
                if (levelNo > 24)
                {
                    Global.isLevel_25_OnboardingInWaffleStreetDone = true;
                }
                break;
            case 9:
                CheckForItemUnlockingIcecream(cityID, levelNo + 1);
                break;
            case 10:
                CheckForItemUnlockingBubbleTea(cityID, levelNo + 1);
                break;
            case 11:
                CheckForItemUnlockingFishAndChips(cityID, levelNo + 1);
                break;
            case 12:
                CheckForItemUnlockingAlpineStreet(cityID, levelNo + 1);
                break;
            case 13:
                CheckForItemUnlockingTapasStreet(cityID, levelNo + 1);
                break;
            case 14:
                // Any completed level on city 14 marks all three space street onboardings done.
                if (levelNo > 0)
                {
                    Global.IsSpaceStreetTripOnBoardingDone = true;
                    Global.IsSpaceStreetGamePlayBoardingDone = true;
                    Global.IsSpaceStreetLevelResultBoardingDone = true;
                }
                CheckForItemUnlockingSpaceStreet(cityID, levelNo + 1);
                break;
        }
    }

    /// <summary>
    /// The CheckForItemUnlocking methods share one pattern: compare the next playable level with an
    /// upgrade's unlockLevel, then on first unlock set the flag and raise
    /// totalNumberOfItemsUnlocked. The flag check makes each unlock count only once, so repeated
    /// restores do not inflate the total. The upgrade slot that gates each flag differs per street
    /// and follows the indices in the code.
    /// </summary>
    public static void CheckForItemUnlockingPastaStreet(int cityID, int levelNo)
    {
        // The appetizer product and the white sauce pasta each add 2 to the item total; the other
        // unlocks add 1.
        if (levelNo >= UpgradeManager.productUpgradePerCity[cityID].productUpgrade[1].unlockLevel)
        {
            if (!Global.isAppetizerUnlocked)
            {
                Global.isAppetizerUnlocked = true;
                Global.totalNumberOfItemsUnlocked += 2;
            }

        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[4].unlockLevel)
        {
            if (Global.WhiteSaucePastaUnlocked == 0)
            {
                Global.WhiteSaucePastaUnlocked = 1;
                Global.totalNumberOfItemsUnlocked += 2;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[6].unlockLevel)
        {
            if (!Global.isBasilUnlocked)
            {
                Global.isBasilUnlocked = true;
                Global.totalNumberOfItemsUnlocked++;
            }

        }
        if (levelNo >= UpgradeManager.applianceUpgradePerCity[cityID].applianceUpgrade[6].unlockLevel)
        {
            if (!Global.isFoodWarmerUnlocked)
            {
                Global.isFoodWarmerUnlocked = true;
                Global.totalNumberOfItemsUnlocked++;
            }

        }
        // These two checks use != 1 instead of == 0. Any value other than 1 is treated as locked
        // and overwritten with 1.
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[2].unlockLevel)
        {
            if (Global.Ingredient2Unlocked != 1)
            {
                Global.Ingredient2Unlocked = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[3].unlockLevel)
        {
            if (Global.Ingredient3Unlocked != 1)
            {
                Global.Ingredient3Unlocked = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.productUpgradePerCity[cityID].productUpgrade[5].unlockLevel)
        {
            if (Global.IsSpecialItem_2_Unlocked != 1)
            {
                Global.IsSpecialItem_2_Unlocked = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
    }
    /// <summary>
    /// Sandwich street: soup adds 2 to the item total, while each ingredient and cookies add 1.
    /// </summary>
    public static void CheckForItemUnlockingSandwich(int cityID, int levelNo)
    {
        if (levelNo >= UpgradeManager.productUpgradePerCity[cityID].productUpgrade[1].unlockLevel)
        {
            if (Global.SoupUnlocked == 0)
            {
                Global.SoupUnlocked = 1;
                Global.totalNumberOfItemsUnlocked += 2;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[2].unlockLevel)
        {
            if (Global.SandwichAvocadoUnlocked == 0)
            {
                Global.SandwichAvocadoUnlocked = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[3].unlockLevel)
        {
            if (Global.SandwichTomatoUnlocked == 0)
            {
                Global.SandwichTomatoUnlocked = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[4].unlockLevel)
        {
            if (Global.SandwichLettuceUnlocked == 0)
            {
                Global.SandwichLettuceUnlocked = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[5].unlockLevel)
        {
            if (Global.SandwichHamUnlocked == 0)
            {
                Global.SandwichHamUnlocked = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[6].unlockLevel)
        {
            if (Global.SandwichOnionUnlocked == 0)
            {
                Global.SandwichOnionUnlocked = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.productUpgradePerCity[cityID].productUpgrade[2].unlockLevel)
        {
            if (Global.CookiesUnlocked == 0)
            {
                Global.CookiesUnlocked = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
    }
    /// <summary>
    /// Pizza street: slots are checked out of index order, which has no effect because each check
    /// stands alone.
    /// </summary>
    public static void CheckForItemUnlockingPizzaStreet(int cityID, int levelNo)
    {
        if (levelNo >= UpgradeManager.productUpgradePerCity[cityID].productUpgrade[1].unlockLevel)
        {
            if (!Global.isChickenWingsUnlockedPizzaStreet)
            {
                Global.isChickenWingsUnlockedPizzaStreet = true;
                Global.totalNumberOfItemsUnlocked += 2;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[2].unlockLevel)
        {
            if (Global.PizzaBaseTriangleUnlocked == 0)
            {
                Global.PizzaBaseTriangleUnlocked = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[1].unlockLevel)
        {
            if (Global.PizzaBaseSquareUnlocked == 0)
            {
                Global.PizzaBaseSquareUnlocked = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        // Besides unlocking olive, reaching its level during gameplay with olive onboarding not
        // yet done sets onBoardingPlaying. This runs even if olive was already unlocked; outside
        // InGameState, only the unlock happens.
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[4].unlockLevel)
        {
            if (Global.PizzaOliveUnlocked == 0)
            {
                Global.PizzaOliveUnlocked = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
            if (!Global.isPizzaBakeWithOliveOnBoardingDone && MenuSystem.instance.CurrentStateID == StateID.InGameState)
            {
                OnBoarding.instance.onBoardingPlaying = true;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[6].unlockLevel)
        {
            if (Global.PizzaJalapenoUnlocked == 0)
            {
                Global.PizzaJalapenoUnlocked = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[5].unlockLevel)
        {
            if (Global.PizzaPepperoniUnlocked == 0)
            {
                Global.PizzaPepperoniUnlocked = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.productUpgradePerCity[cityID].productUpgrade[2].unlockLevel)
        {
            if (Global.ChocolateTruffleUnlocked == 0)
            {
                Global.ChocolateTruffleUnlocked = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
    }
    /// <summary>
    /// Tex-Mex street: corn, chicken steak and chimichanga add 2 each, and rice and churros add 1.
    /// </summary>
    public static void CheckForItemUnlockingTexMex(int cityID, int levelNo)
    {
        if (levelNo >= UpgradeManager.productUpgradePerCity[cityID].productUpgrade[1].unlockLevel)
        {
            if (Global.CornUnlocked == 0)
            {
                Global.CornUnlocked = 1;
                Global.totalNumberOfItemsUnlocked += 2;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[1].unlockLevel)
        {
            if (Global.ChickenSteakUnlocked == 0)
            {
                Global.ChickenSteakUnlocked = 1;
                Global.totalNumberOfItemsUnlocked += 2;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[2].unlockLevel)
        {
            if (Global.ChimichangaUnlocked == 0)
            {
                Global.ChimichangaUnlocked = 1;
                Global.totalNumberOfItemsUnlocked += 2;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[5].unlockLevel)
        {
            if (Global.RiceUnlocked == 0)
            {
                Global.RiceUnlocked = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.productUpgradePerCity[cityID].productUpgrade[2].unlockLevel)
        {
            if (Global.ChurrosUnlocked == 0)
            {
                Global.ChurrosUnlocked = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
    }
    /// <summary>
    /// Bakery street: the waffle product adds 2, and the round cake base, glaze, each fruit and
    /// donut add 1.
    /// </summary>
    public static void CheckForItemUnlockingBakery(int cityID, int levelNo)
    {
        if (levelNo >= UpgradeManager.productUpgradePerCity[cityID].productUpgrade[1].unlockLevel)
        {
            if (!Global.isBakeryWaffleUnlocked)
            {
                Global.isBakeryWaffleUnlocked = true;
                Global.totalNumberOfItemsUnlocked += 2;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[1].unlockLevel)
        {
            if (Global.BakeryRoundCakeBaseUnlocked == 0)
            {
                Global.BakeryRoundCakeBaseUnlocked = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[3].unlockLevel)
        {
            if (Global.BakeryGlazeUnlocked == 0)
            {
                Global.BakeryGlazeUnlocked = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[4].unlockLevel)
        {
            if (Global.BakeryStrawberryUnlocked == 0)
            {
                Global.BakeryStrawberryUnlocked = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[5].unlockLevel)
        {
            if (Global.BakeryPineappleUnlocked == 0)
            {
                Global.BakeryPineappleUnlocked = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[6].unlockLevel)
        {
            if (Global.BakeryCherryUnlocked == 0)
            {
                Global.BakeryCherryUnlocked = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[7].unlockLevel)
        {
            if (Global.BakeryKiwiUnlocked == 0)
            {
                Global.BakeryKiwiUnlocked = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.productUpgradePerCity[cityID].productUpgrade[2].unlockLevel)
        {
            if (Global.DonutUnlocked == 0)
            {
                Global.DonutUnlocked = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
    }
    /// <summary>
    /// Asian street: dumpling adds 2, and the other unlocks add 1.
    /// </summary>
    public static void CheckForItemUnlockingAsian(int cityID, int levelNo)
    {
        if (levelNo >= UpgradeManager.productUpgradePerCity[cityID].productUpgrade[1].unlockLevel)
        {
            if (Global.DumplingUnlocked == 0)
            {
                Global.DumplingUnlocked = 1;
                Global.totalNumberOfItemsUnlocked += 2;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[1].unlockLevel)
        {
            if (Global.FishUnlocked == 0)
            {
                Global.FishUnlocked = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[2].unlockLevel)
        {
            if (Global.SteakUnlocked == 0)
            {
                Global.SteakUnlocked = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[4].unlockLevel)
        {
            if (Global.SoyGravy == 0)
            {
                Global.SoyGravy = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.productUpgradePerCity[cityID].productUpgrade[2].unlockLevel)
        {
            if (Global.AsianPuddingUnlocked == 0)
            {
                Global.AsianPuddingUnlocked = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
    }
    /// <summary>
    /// BBQ street: every unlock adds 1, including product slots 0, 1, 2 and 4.
    /// </summary>
    public static void CheckForItemUnlockingBBQ(int cityID, int levelNo)
    {
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[7].unlockLevel)
        {
            if (Global.BBQBreadUnlock == 0)
            {
                Global.BBQBreadUnlock = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[8].unlockLevel)
        {
            if (Global.BBQBakedBeansUnlock == 0)
            {
                Global.BBQBakedBeansUnlock = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[3].unlockLevel)
        {
            if (Global.BBQGrilledCornUnlock == 0)
            {
                Global.BBQGrilledCornUnlock = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[5].unlockLevel)
        {
            if (Global.BBQGrilledZucchiniUnlock == 0)
            {
                Global.BBQGrilledZucchiniUnlock = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[4].unlockLevel)
        {
            if (Global.BBQRootBeerUnlock == 0)
            {
                Global.BBQRootBeerUnlock = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[6].unlockLevel)
        {
            if (Global.BBQMacCheeseUnlock == 0)
            {
                Global.BBQMacCheeseUnlock = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[9].unlockLevel)
        {
            if (Global.BBQCornDogUnlock == 0)
            {
                Global.BBQCornDogUnlock = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.productUpgradePerCity[cityID].productUpgrade[0].unlockLevel)
        {
            if (Global.BBQKeyLimePieUnlock == 0)
            {
                Global.BBQKeyLimePieUnlock = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.productUpgradePerCity[cityID].productUpgrade[1].unlockLevel)
        {
            if (Global.BBQLollipopUnlock == 0)
            {
                Global.BBQLollipopUnlock = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.productUpgradePerCity[cityID].productUpgrade[2].unlockLevel)
        {
            if (Global.BBQMugsUnlock == 0)
            {
                Global.BBQMugsUnlock = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.productUpgradePerCity[cityID].productUpgrade[4].unlockLevel)
        {
            if (Global.BBQCapsUnlock == 0)
            {
                Global.BBQCapsUnlock = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
    }
    /// <summary>
    /// Breakfast street: pancake, sausage and bacon add 2, and baked beans and Danish pastry add 1.
    /// </summary>
    public static void CheckForItemUnlockingBreakfast(int cityID, int levelNo)
    {
        if (levelNo >= UpgradeManager.productUpgradePerCity[cityID].productUpgrade[1].unlockLevel)
        {
            if (Global.PancakeUnlocked == 0)
            {
                Global.PancakeUnlocked = 1;
                Global.totalNumberOfItemsUnlocked += 2;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[4].unlockLevel)
        {
            if (Global.SausageUnlocked == 0)
            {
                Global.SausageUnlocked = 1;
                Global.totalNumberOfItemsUnlocked += 2;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[3].unlockLevel)
        {
            if (Global.BaconUnlocked == 0)
            {
                Global.BaconUnlocked = 1;
                Global.totalNumberOfItemsUnlocked += 2;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[5].unlockLevel)
        {
            if (Global.BakedBeanUnlocked == 0)
            {
                Global.BakedBeanUnlocked = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.productUpgradePerCity[cityID].productUpgrade[0].unlockLevel)
        {
            if (Global.BreakfastDanishPastryUnlock == 0)
            {
                Global.BreakfastDanishPastryUnlock = 1;
                Global.totalNumberOfItemsUnlocked++;
                // On first unlock, the Danish pastry stock is filled to
                // UpgradeManager.maxCountDanishPastry. A pastry that is already unlocked keeps its
                // current count.
                Global.BreakfastDanishPastryCount = UpgradeManager.maxCountDanishPastry;
            }
        }
    }
    /// <summary>
    /// Waffle street: each unlock adds 1, and appliance slot 4 gates the dome plate.
    /// </summary>
    public static void CheckForItemUnlockingWaffle(int cityID, int levelNo)
    {
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[3].unlockLevel)
        {
            if (Global.StrawberryUnlock == 0)
            {
                Global.StrawberryUnlock = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.applianceUpgradePerCity[cityID].applianceUpgrade[4].unlockLevel)
        {
            if (Global.WaffleDomePlateUnlocked == 0)
            {
                Global.WaffleDomePlateUnlocked = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[4].unlockLevel)
        {
            if (Global.BlackberryUnlock == 0)
            {
                Global.BlackberryUnlock = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[5].unlockLevel)
        {
            if (Global.WaffleStrawberrySyrupUnlock == 0)
            {
                Global.WaffleStrawberrySyrupUnlock = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[6].unlockLevel)
        {
            if (Global.WaffleMapleSyrupUnlock == 0)
            {
                Global.WaffleMapleSyrupUnlock = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[7].unlockLevel)
        {
            if (Global.IceCreanUnlock == 0)
            {
                Global.IceCreanUnlock = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[8].unlockLevel)
        {
            if (Global.WaffleBlueBerrySyrupUnlock == 0)
            {
                Global.WaffleBlueBerrySyrupUnlock = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.productUpgradePerCity[cityID].productUpgrade[1].unlockLevel)
        {
            if (Global.VanilaMilkShakeUnlock == 0)
            {
                Global.VanilaMilkShakeUnlock = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.productUpgradePerCity[cityID].productUpgrade[2].unlockLevel)
        {
            if (Global.ChocolateMilkShakeUnlock == 0)
            {
                Global.ChocolateMilkShakeUnlock = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.productUpgradePerCity[cityID].productUpgrade[3].unlockLevel)
        {
            if (Global.CupCakeUnlocked == 0)
            {
                Global.CupCakeUnlocked = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
    }
    /// <summary>
    /// levelNo here is already the next playable level. So &gt; 1 means at least one completed
    /// level, and &gt; 3 means at least three.
    /// </summary>
    public static void CheckForItemUnlockingIcecream(int cityID, int levelNo)
    {
        if (levelNo > 1)
        {
            Global.IsLevel1_IceCreamStreetOnboardinDone = true;
        }
        if (levelNo > 3)
        {
            Global.IsLevel1_IceCreamStreetOnboardinDone = true;
            Global.IsIceCreamStreetFridgeOnboardingDone = true;
        }

        // The three smoothies add 2 each; toppings and ice cream flavours add 1.
        if (levelNo >= UpgradeManager.productUpgradePerCity[cityID].productUpgrade[0].unlockLevel)
        {
            if (Global.SpearmintSmoothieUnlock == 0)
            {
                Global.SpearmintSmoothieUnlock = 1;
                Global.totalNumberOfItemsUnlocked += 2;
            }
        }
        if (levelNo >= UpgradeManager.productUpgradePerCity[cityID].productUpgrade[1].unlockLevel)
        {
            if (Global.RoseSmoothieUnlock == 0)
            {
                Global.RoseSmoothieUnlock = 1;
                Global.totalNumberOfItemsUnlocked += 2;
            }
        }
        if (levelNo >= UpgradeManager.productUpgradePerCity[cityID].productUpgrade[2].unlockLevel)
        {
            if (Global.ForestBerrySmoothieUnlock == 0)
            {
                Global.ForestBerrySmoothieUnlock = 1;
                Global.totalNumberOfItemsUnlocked += 2;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[4].unlockLevel)
        {
            if (Global.ToffeePopcornUnlock == 0)
            {
                Global.ToffeePopcornUnlock = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[6].unlockLevel)
        {
            if (Global.WaferCigarUnlock == 0)
            {
                Global.WaferCigarUnlock = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[8].unlockLevel)
        {
            if (Global.ChocolateCandyUnlock == 0)
            {
                Global.ChocolateCandyUnlock = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[9].unlockLevel)
        {
            if (Global.CrystalizedFlowerUnlock == 0)
            {
                Global.CrystalizedFlowerUnlock = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[5].unlockLevel)
        {
            if (Global.CaramalIcecreamUnlock == 0)
            {
                Global.CaramalIcecreamUnlock = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[7].unlockLevel)
        {
            if (Global.MatchaIcecreamUnlock == 0)
            {
                Global.MatchaIcecreamUnlock = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        // The fridge unlock sets its flag without changing the item total.
        if (levelNo >= UpgradeManager.applianceUpgradePerCity[cityID].applianceUpgrade[2].unlockLevel)
        {
            if (Global.fridgeUnlockedForIceCream == 0)
            {
                Global.fridgeUnlockedForIceCream = 1;
                Global.totalNumberOfItemsUnlocked = Global.totalNumberOfItemsUnlocked;
            }
        }
        if (levelNo >= UpgradeManager.productUpgradePerCity[cityID].productUpgrade[3].unlockLevel)
        {
            if (Global.CakePopUnlock == 0)
            {
                Global.CakePopUnlock = 1;
                Global.totalNumberOfItemsUnlocked++;
                // Cake pop stock is filled to UpgradeManager.maxCountCakePop, but only on first
                // unlock.
                Global.CakePopCount = UpgradeManager.maxCountCakePop;
            }
        }
    }
    /// <summary>
    /// Bubble tea onboarding thresholds compare the next playable level, so &gt; 18 means at least
    /// 18 completed. Products add 2 each and ingredients add 1.
    /// </summary>
    public static void CheckForItemUnlockingBubbleTea(int cityID, int levelNo)
    {
        if (levelNo > 1)
        {
            Global.Islevel_1_BubbleteaOnboardingDone = true;
        }
        if (levelNo > 18)
        {
            Global.Islevel_1_BubbleteaOnboardingDone = true;
            Global.Islevel_18_BubbleteaOnboardingDone = true;
        }
        if (levelNo >= UpgradeManager.productUpgradePerCity[cityID].productUpgrade[0].unlockLevel)
        {
            if (Global.BubbleTeaBalloonUnlock == 0)
            {
                Global.BubbleTeaBalloonUnlock = 1;
                Global.totalNumberOfItemsUnlocked += 2;
            }
        }
        if (levelNo >= UpgradeManager.productUpgradePerCity[cityID].productUpgrade[1].unlockLevel)
        {
            if (Global.BubbleTeaCupsUnlock == 0)
            {
                Global.BubbleTeaCupsUnlock = 1;
                Global.totalNumberOfItemsUnlocked += 2;
            }
        }
        if (levelNo >= UpgradeManager.productUpgradePerCity[cityID].productUpgrade[2].unlockLevel)
        {
            if (Global.BubbleTeaLollipopUnlock == 0)
            {
                Global.BubbleTeaLollipopUnlock = 1;
                Global.totalNumberOfItemsUnlocked += 2;
            }
        }
        if (levelNo >= UpgradeManager.productUpgradePerCity[cityID].productUpgrade[3].unlockLevel)
        {
            if (Global.BubbleTeaPretzelUnlock == 0)
            {
                Global.BubbleTeaPretzelUnlock = 1;
                Global.totalNumberOfItemsUnlocked += 2;
            }
        }
        if (levelNo >= UpgradeManager.productUpgradePerCity[cityID].productUpgrade[4].unlockLevel)
        {
            if (Global.BubbleTeaPopcornUnlock == 0)
            {
                Global.BubbleTeaPopcornUnlock = 1;
                Global.totalNumberOfItemsUnlocked += 2;
            }
        }
        if (levelNo >= UpgradeManager.productUpgradePerCity[cityID].productUpgrade[5].unlockLevel)
        {
            if (Global.BubbleTeaFortuneCookiesUnlock == 0)
            {
                Global.BubbleTeaFortuneCookiesUnlock = 1;
                Global.totalNumberOfItemsUnlocked += 2;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[3].unlockLevel)
        {
            if (Global.BubbleTeaCoconutAndVanillaUnlock == 0)
            {
                Global.BubbleTeaCoconutAndVanillaUnlock = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[4].unlockLevel)
        {
            if (Global.BubbleTeaMangoAndPassionFruitUnlock == 0)
            {
                Global.BubbleTeaMangoAndPassionFruitUnlock = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[5].unlockLevel)
        {
            if (Global.BubbleTeaFruitGarnishUnlock == 0)
            {
                Global.BubbleTeaFruitGarnishUnlock = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[6].unlockLevel)
        {
            if (Global.BubbleTeaBlackberryAndBlueberryUnlock == 0)
            {
                Global.BubbleTeaBlackberryAndBlueberryUnlock = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[7].unlockLevel)
        {
            if (Global.BubbleTeaStrawberryAndRaspberryUnlock == 0)
            {
                Global.BubbleTeaStrawberryAndRaspberryUnlock = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
    }
    /// <summary>
    /// Fish and chips: &gt; 1 marks the level 1 onboarding once any level is completed. The two
    /// products add 2 each, and the ingredients and food warmer add 1.
    /// </summary>
    public static void CheckForItemUnlockingFishAndChips(int cityID, int levelNo)
    {
        if (levelNo > 1)
        {
            Global.Islevel_1_FishAndOnboardingDone = true;
        }
        if (levelNo >= UpgradeManager.productUpgradePerCity[cityID].productUpgrade[2].unlockLevel)
        {
            if (Global.FishAndChipsCherryTratUnlock == 0)
            {
                Global.FishAndChipsCherryTratUnlock = 1;
                Global.totalNumberOfItemsUnlocked += 2;
            }
        }
        if (levelNo >= UpgradeManager.productUpgradePerCity[cityID].productUpgrade[1].unlockLevel)
        {
            if (Global.FishAndChipsCrumpetUnlock == 0)
            {
                Global.FishAndChipsCrumpetUnlock = 1;
                Global.totalNumberOfItemsUnlocked += 2;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[4].unlockLevel)
        {
            if (Global.FishAndChipsMushyBeansUnlock == 0)
            {
                Global.FishAndChipsMushyBeansUnlock = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[3].unlockLevel)
        {
            if (Global.FishAndChipsMustardUnlock == 0)
            {
                Global.FishAndChipsMustardUnlock = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[2].unlockLevel)
        {
            if (Global.FishAndChipsHandCutChipsUnlock == 0)
            {
                Global.FishAndChipsHandCutChipsUnlock = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
        if (levelNo >= UpgradeManager.applianceUpgradePerCity[cityID].applianceUpgrade[6].unlockLevel)
        {
            if (Global.FishAndChipsFoodWarmerUnlock == 0)
            {
                Global.FishAndChipsFoodWarmerUnlock = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
        }
    }
    /// <summary>
    /// Alpine street: every unlock, product or ingredient, adds 2 to the item total.
    /// </summary>
    public static void CheckForItemUnlockingAlpineStreet(int cityID, int levelNo)
    {
        if (levelNo >= UpgradeManager.productUpgradePerCity[cityID].productUpgrade[0].unlockLevel)
        {
            if (Global.AlpineShorleUnlock == 0)
            {
                Global.AlpineShorleUnlock = 1;
                Global.totalNumberOfItemsUnlocked += 2;
            }
        }

        if (levelNo >= UpgradeManager.productUpgradePerCity[cityID].productUpgrade[1].unlockLevel)
        {
            if (Global.AlpineFondueUnlock == 0)
            {
                Global.AlpineFondueUnlock = 1;
                Global.totalNumberOfItemsUnlocked += 2;
            }
        }

        if (levelNo >= UpgradeManager.productUpgradePerCity[cityID].productUpgrade[2].unlockLevel)
        {
            if (Global.AlpineBlackForestCakeUnlocked == 0)
            {
                Global.AlpineBlackForestCakeUnlocked = 1;
                Global.totalNumberOfItemsUnlocked += 2;
            }
        }

        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[4].unlockLevel)
        {
            if (Global.AlpineMustardSauceUnlock == 0)
            {
                Global.AlpineMustardSauceUnlock = 1;
                Global.totalNumberOfItemsUnlocked += 2;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[5].unlockLevel)
        {
            if (Global.AlpineSauerkrautUnlock == 0)
            {
                Global.AlpineSauerkrautUnlock = 1;
                Global.totalNumberOfItemsUnlocked += 2;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[6].unlockLevel)
        {
            if (Global.AlpineRostiUnlock == 0)
            {
                Global.AlpineRostiUnlock = 1;
                Global.totalNumberOfItemsUnlocked += 2;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[7].unlockLevel)
        {
            if (Global.AlpineCheeseUnlock == 0)
            {
                Global.AlpineCheeseUnlock = 1;
                Global.totalNumberOfItemsUnlocked += 2;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[8].unlockLevel)
        {
            if (Global.AlpineCurrySauceUnlock == 0)
            {
                Global.AlpineCurrySauceUnlock = 1;
                Global.totalNumberOfItemsUnlocked += 2;
            }
        }
    }
    /// <summary>
    /// Tapas street sets unlock flags only and never changes totalNumberOfItemsUnlocked. The food
    /// warmer uses a bool flag; the rest are int flags.
    /// </summary>
    public static void CheckForItemUnlockingTapasStreet(int cityID, int levelNo)
    {
        if (levelNo >= UpgradeManager.productUpgradePerCity[cityID].productUpgrade[1].unlockLevel)
        {
            if (Global.IsTapasPineappleFrescaUnlock == 0)
            {
                Global.IsTapasPineappleFrescaUnlock = 1;
            }
        }
        if (levelNo >= UpgradeManager.productUpgradePerCity[cityID].productUpgrade[4].unlockLevel)
        {
            if (Global.IsTapasTresLechesCakeUnlock == 0)
            {
                Global.IsTapasTresLechesCakeUnlock = 1;
            }
        }
        if (levelNo >= UpgradeManager.productUpgradePerCity[cityID].productUpgrade[2].unlockLevel)
        {
            if (Global.IsTapasTamarindFrescaUnlock == 0)
            {
                Global.IsTapasTamarindFrescaUnlock = 1;
            }
        }
        if (levelNo >= UpgradeManager.productUpgradePerCity[cityID].productUpgrade[3].unlockLevel)
        {
            if (Global.IsTapasWatermelonFrescaUnlock == 0)
            {
                Global.IsTapasWatermelonFrescaUnlock = 1;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[3].unlockLevel)
        {
            if (Global.IsTapasLemonSliceUnlock == 0)
            {
                Global.IsTapasLemonSliceUnlock = 1;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[4].unlockLevel)
        {
            if (Global.IsTapasChorizoUnlock == 0)
            {
                Global.IsTapasChorizoUnlock = 1;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[5].unlockLevel)
        {
            if (Global.IsTapasPadronPepperUnlock == 0)
            {
                Global.IsTapasPadronPepperUnlock = 1;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[8].unlockLevel)
        {
            if (Global.IsTapasCroquetteUnlock == 0)
            {
                Global.IsTapasCroquetteUnlock = 1;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[6].unlockLevel)
        {
            if (Global.IsTapasChilliAioliUnlock == 0)
            {
                Global.IsTapasChilliAioliUnlock = 1;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[7].unlockLevel)
        {
            if (Global.IsTapasBechamelSauceUnlock == 0)
            {
                Global.IsTapasBechamelSauceUnlock = 1;
            }
        }
        if (levelNo >= UpgradeManager.applianceUpgradePerCity[cityID].applianceUpgrade[6].unlockLevel)
        {
            if(!Global.isTapasFoodWormerUnlocked)
            {
                Global.isTapasFoodWormerUnlocked = true;
            }
        }
    }
    /// <summary>
    /// Space street likewise sets int unlock flags only and leaves the item total unchanged.
    /// </summary>
    public static void CheckForItemUnlockingSpaceStreet(int cityID, int levelNo)
    {
        if (levelNo >= UpgradeManager.productUpgradePerCity[cityID].productUpgrade[1].unlockLevel)
        {
            if (Global.SpaceKababUnlocked == 0)
            {
                Global.SpaceKababUnlocked = 1;
            }
        }
        if (levelNo >= UpgradeManager.productUpgradePerCity[cityID].productUpgrade[2].unlockLevel)
        {
            if (Global.TessaractChurrosUnlocked == 0)
            {
                Global.TessaractChurrosUnlocked = 1;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[5].unlockLevel)
        {
            if (Global.WhiteRiceWithChopStickUnlocked == 0)
            {
                Global.WhiteRiceWithChopStickUnlocked = 1;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[2].unlockLevel)
        {
            if (Global.AstroBurritoUnlocked == 0)
            {
                Global.AstroBurritoUnlocked = 1;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[cityID].ingredientUpgrade[1].unlockLevel)
        {
            if (Global.GrilledSpaceCrabUnlocked == 0)
            {
                Global.GrilledSpaceCrabUnlocked = 1;
            }
        }
    }
    /// <summary>
    /// A reversible bit permutation used for the stored latestLevelUnlocked value. The four
    /// mask-and-swap steps interleave the two 16-bit halves: bit i of the low half moves to bit 2i,
    /// and bit i of the high half to bit 2i + 1. The final XOR then flips every even-numbered bit.
    /// Example: 3 has bits 0 and 1, which move to bits 0 and 2 to give 5, and 5 ^ 0x55555555 is
    /// 0x55555550.
    /// </summary>
    public static int Shuffle(int x)
    {
        // Each step exchanges two bit fields, with t holding the bits where a field and its
        // partner differ. XORing in t and t shifted back swaps them. The first step swaps bytes 1
        // and 2, and each later step swaps smaller groups, down to single bits.
        int t = ((x >> 8) ^ x) & 0x0000FF00;
        x = x ^ t ^ (t << 8);
        t = ((x >> 4) ^ x) & 0x00F000F0;
        x = x ^ t ^ (t << 4);
        t = ((x >> 2) ^ x) & 0x0C0C0C0C;
        x = x ^ t ^ (t << 2);
        t = ((x >> 1) ^ x) & 0x22222222;
        x = x ^ t ^ (t << 1);
        // The XOR is applied after the permutation, so Shuffle(0) returns 0x55555555 and
        // Shuffle(1) returns 0x55555554.
        x = x ^ 0x55555555;
        return x;
    }

    
    /// <summary>
    /// Persisted under the "OnceTestRun" PlayerPrefs key with a default of true. It therefore
    /// survives restarts until something sets it back to true.
    /// </summary>
    public static bool OnceTestRun
    {
        get { return PlayerPrefsX.GetBool("OnceTestRun", true); }
        set { PlayerPrefsX.SetBool("OnceTestRun", value); }
    }
    /// <summary>
    /// Runs the static push1 payload through the PUSH handler, but only while OnceTestRun is true.
    /// The flag is cleared before processing, so a handler that throws is not retried. The upgrade
    /// screen onboarding is marked done before the grant.
    /// </summary>
    public static void TestRun()
    {
        if (OnceTestRun)
        {
            OnceTestRun = false;
            string jsonString = JsonUtility.ToJson(push1);
            Global.isUpgradeScreenOnBoardingDone = true;
            FireBaseDataJosonSerializationStr("PUSH", jsonString);
        }

    }

    /// <summary>
    /// Runs the static enable payload through the ENABLE handler on every call, with no once-only
    /// guard. Challenge and seasonal stars are rewritten each time, and
    /// Global.cityIDForEnableChallenge must already name a city for the challenge part to run.
    /// </summary>
    public static void ChallengeProgressionCheat()
    {
        string jsonString = JsonUtility.ToJson(enable);
        FireBaseDataJosonSerializationStr("ENABLE", jsonString);
    }

    /// <summary>
    /// SavePlayerLostData leaves this false at the end of every restore.
    /// </summary>
    public static bool canGo = false;
}
