/*
 * Keeps the game's progress and settings in Unity PlayerPrefs, as static members of the partial
 * Global class. Bool properties for onboarding steps, audio, unlocks and analytics events read and
 * write the store on every access, with no cached copy. Per-city, challenge, seasonal-event and
 * star arrays declared elsewhere in Global are filled by Load methods and written by matching Save
 * methods that build keys from a prefix plus the array index, so those arrays must be allocated
 * and sized before either is called. Most integers pass through Shuffle when written and through
 * GetSecureInt or GetSecureInt2 when read, so the stored number is not the value itself. Attempt
 * counts, the cloud key list, the random challenge cities and timer strings are stored plain.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class Global
{

    public static bool isPeachTeaOnBoardingDone   // Added for peach tea/cold pressed juice onboarding done
    {
        get
        {
            // No value is cached, so every get is a fresh store read. A missing key yields false,
            // so on a fresh install this step counts as not done.
            return PlayerPrefsX.GetBool("isPeachTeaOnBoardingDone", false);
        }
        set
        {
            PlayerPrefsX.SetBool("isPeachTeaOnBoardingDone", value);
        }
    }

    public static bool isBruschettaOnBoardingDone
    {
        get
        {
            return PlayerPrefsX.GetBool("isBruschettaOnBoardingDone", false);
        }
        set
        {
            PlayerPrefsX.SetBool("isBruschettaOnBoardingDone", value);
        }
    }

    public static bool isCollectAllCoinsOnBoardingDone
    {
        get
        {
            return PlayerPrefsX.GetBool("isCollectAllCoinsOnBoardingDone", false);
        }
        set
        {
            PlayerPrefsX.SetBool("isCollectAllCoinsOnBoardingDone", value);
        }
    }


    public static bool isBakerFirstOrderOnBoardingDone
    {
        get
        {
            // The stored key differs from the property name. The key string, not the property,
            // links this flag to saved data, so changing it would reset the flag for existing
            // players.
            return PlayerPrefsX.GetBool("isBakerFirstOrderDone", false);
        }
        set
        {
            PlayerPrefsX.SetBool("isBakerFirstOrderDone", value);
        }
    }

    public static bool isBakerGlazeButterCakeOnBoardingDone
    {
        get
        {
            return PlayerPrefsX.GetBool("isBakerGlazeButterCakeOnBoardingDone", false);
        }
        set
        {
            PlayerPrefsX.SetBool("isBakerGlazeButterCakeOnBoardingDone", value);
        }
    }

    public static bool IsMeringueForGarnishingOnBoardingDone
    {
        get
        {
            return PlayerPrefsX.GetBool("IsMeringueForGarnishingOnBoardingDone", false);
        }
        set
        {
            PlayerPrefsX.SetBool("IsMeringueForGarnishingOnBoardingDone", value);
        }
    }

    public static bool IsGlazeUnlockingOnBoardingDone
    {
        get
        {
            return PlayerPrefsX.GetBool("IsGlazeUnlockingOnBoardingDone", false);
        }
        set
        {
            PlayerPrefsX.SetBool("IsGlazeUnlockingOnBoardingDone", value);
        }
    }

    public static bool IsQuestActivatedOnBoardingDone
    {
        get
        {
            return PlayerPrefsX.GetBool("IsQuestActivatedOnBoardingDone", false);
        }
        set
        {
            PlayerPrefsX.SetBool("IsQuestActivatedOnBoardingDone", value);
        }
    }

    public static bool IsQuestActivatedOnBoardingDone1
    {
        get
        {
            return PlayerPrefsX.GetBool("IsQuestActivatedOnBoardingDone1", false);
        }
        set
        {
            PlayerPrefsX.SetBool("IsQuestActivatedOnBoardingDone1", value);
        }
    }

    public static bool IsQuestClaimedOnBoardingDone
    {
        get
        {
            return PlayerPrefsX.GetBool("IsQuestClaimedOnBoardingDone", false);
        }
        set
        {
            PlayerPrefsX.SetBool("IsQuestClaimedOnBoardingDone", value);
        }
    }


    public static bool isPizzaFirstOrderOnBoardingDone
    {
        get
        {
            // The key drops the "OnBoarding" part of the property name; keep it as is so existing
            // saves still match.
            return PlayerPrefsX.GetBool("isPizzaFirstOrderDone", false);
        }
        set
        {
            PlayerPrefsX.SetBool("isPizzaFirstOrderDone", value);
        }
    }

    public static bool isPizzaBakeWithOliveOnBoardingDone
    {
        get
        {
            return PlayerPrefsX.GetBool("isPizzaBakeWithOliveOnBoardingDone", false);
        }
        set
        {
            PlayerPrefsX.SetBool("isPizzaBakeWithOliveOnBoardingDone", value);
        }
    }

    public static bool isWelcomingOnBoardingDone
    {
        get
        {
            return PlayerPrefsX.GetBool("isWelcomingOnBoardingDone", false);
        }
        set
        {
            PlayerPrefsX.SetBool("isWelcomingOnBoardingDone", value);
        }
    }

    public static bool isLetsStartCookingOnBoardingDone
    {
        get
        {
            // The key reads "BoardingDone" rather than the property's "OnBoardingDone"; existing
            // saves rely on this exact spelling.
            return PlayerPrefsX.GetBool("isLetsStartCookingBoardingDone", false);
        }
        set
        {
            PlayerPrefsX.SetBool("isLetsStartCookingBoardingDone", value);
        }
    }


    public static bool isUpgradeScreenOnBoardingDone
    {
        get
        {
            return PlayerPrefsX.GetBool("isUpgradeScreenOnBoardingDone", false);
        }
        set
        {
            PlayerPrefsX.SetBool("isUpgradeScreenOnBoardingDone", value);
        }
    }

    public static bool isMissionOnBoardingDone
    {
        get
        {
            return PlayerPrefsX.GetBool("isMissionOnBoardingDone", false);
        }
        set
        {
            PlayerPrefsX.SetBool("isMissionOnBoardingDone", value);
        }
    }

    public static bool isAchievementOnBoardingDone
    {
        get
        {
            return PlayerPrefsX.GetBool("isAchievementOnBoardingDone", false);
        }
        set
        {
            PlayerPrefsX.SetBool("isAchievementOnBoardingDone", value);
        }
    }

    public static bool isExteriorUpgradeOnBoardingDone
    {
        get
        {
            return PlayerPrefsX.GetBool("isExteriorUpgradeOnBoardingDone", false);
        }
        set
        {
            PlayerPrefsX.SetBool("isExteriorUpgradeOnBoardingDone", value);
        }
    }

    public static bool isStatEarningInfoOnBoardingDone
    {
        get
        {
            return PlayerPrefsX.GetBool("isStatEarningInfoOnBoardingDone", false);
        }
        set
        {
            PlayerPrefsX.SetBool("isStatEarningInfoOnBoardingDone", value);
        }
    }

    public static bool isStatUpgradeInfoOnBoardingDone
    {
        get
        {
            return PlayerPrefsX.GetBool("isStatUpgradeInfoOnBoardingDone", false);
        }
        set
        {
            PlayerPrefsX.SetBool("isStatUpgradeInfoOnBoardingDone", value);
        }
    }

    public static bool isCruiseRoyaleOnBoardingDone
    {
        get
        {
            return PlayerPrefsX.GetBool("isCruiseRoyaleOnBoardingDone", false);
        }
        set
        {
            PlayerPrefsX.SetBool("isCruiseRoyaleOnBoardingDone", value);
        }
    }

    public static bool isBGMusicOn
    {
        get
        {
            // Defaults to true, so music plays on first launch until the player turns it off.
            return PlayerPrefsX.GetBool("isBGMusicOn", true);
        }
        set
        {
            PlayerPrefsX.SetBool("isBGMusicOn", value);
        }
    }

    public static bool isSfxOn
    {
        get
        {
            // Defaults to true, like the music flag, so effects are on until the player turns them
            // off.
            return PlayerPrefsX.GetBool("isSfxOn", true);
        }
        set
        {
            PlayerPrefsX.SetBool("isSfxOn", value);
        }
    }


    //Currently using for setting Character Face
    public static bool customCharFace
    {
        get
        {
            return PlayerPrefsX.GetBool("customCharFace", false);
        }
        set
        {
            PlayerPrefsX.SetBool("customCharFace", value);
        }
    }


    /// <summary>
    /// Fills both per-city level arrays from one loop over currentLevelNo, so nextLevelNo must be
    /// at least as long or the loop throws.
    /// </summary>
    public static void LoadCurrentLevelOfCities()
    {

        for (int i = 0; i < currentLevelNo.Length; i++)
        {
            // Keys are prefix plus index: city 2 reads "curLN2" and "nLN2". Absent keys give 0
            // through GetSecureInt.
            currentLevelNo[i] = GetSecureInt("curLN" + i, 0);
            nextLevelNo[i] = GetSecureInt("nLN" + i, 0);
        }
    }

    public static void SaveCurrentLevelOfCities()
    {

        for (int i = 0; i < currentLevelNo.Length; i++)
        {
            // The value is shuffled before it is written so that GetSecureInt in
            // LoadCurrentLevelOfCities can reverse it. Writing a plain int here would make the
            // load unshuffle it into a different number.
            PlayerPrefs.SetInt("curLN" + i, Shuffle(currentLevelNo[i]));
            PlayerPrefs.SetInt("nLN" + i, Shuffle(nextLevelNo[i]));
        }

    }

    public static void LoadChallangeCurrentLevelOfCities()
    {

        // Same scheme as the main cities with a "c" key prefix. challangeNextLevelNo must be at
        // least as long as challangeCurrentLevelNo.
        for (int i = 0; i < challangeCurrentLevelNo.Length; i++)
        {
            challangeCurrentLevelNo[i] = GetSecureInt("ccurLN" + i, 0);
            challangeNextLevelNo[i] = GetSecureInt("cnLN" + i, 0);
        }
    }

    /// <summary>
    /// The seasonal event holds a single current and next level rather than per-city arrays, so no
    /// loop is needed.
    /// </summary>
    public static void LoadEventCurrentLevelOfCities()
    {
        seasonalEventCurrentLevelNo = GetSecureInt("securLN", 0);
        seasonalEventNextLevelNo = GetSecureInt("secnLN", 0);
    }

    public static void SaveChallangeCurrentLevelOfCities()
    {

        for (int i = 0; i < challangeCurrentLevelNo.Length; i++)
        {
            // Keys and shuffling must match LoadChallangeCurrentLevelOfCities exactly, or the
            // values come back as defaults or scrambled.
            PlayerPrefs.SetInt("ccurLN" + i, Shuffle(challangeCurrentLevelNo[i]));
            PlayerPrefs.SetInt("cnLN" + i, Shuffle(challangeNextLevelNo[i]));
        }
    }

    public static void SaveEventCurrentLevelOfCities()
    {
        PlayerPrefs.SetInt("securLN", Shuffle(seasonalEventCurrentLevelNo));
        PlayerPrefs.SetInt("secnLN", Shuffle(seasonalEventNextLevelNo));
    }

    public static void LoadStarsAchievedPerLevel()
    {

        for (int i = 0; i < starsAchievedPerLevel.Length; i++)
        {
            // Star counts are shuffled like the level numbers, and a missing key counts as zero
            // stars.
            starsAchievedPerLevel[i] = GetSecureInt("starsAchievedPerLevel" + i, 0);
        }
    }

    public static void LoadEventStarsAchievedPerLevel()
    {

        for (int i = 0; i < starsAchievedPerSeasonalEvent.Length; i++)
        {
            starsAchievedPerSeasonalEvent[i] = GetSecureInt("starsAchievedPerSeasonalEventLevel" + i, 0);
        }
    }


    public static void SaveStarsAchievedPerLevel()
    {

        for (int i = 0; i < starsAchievedPerLevel.Length; i++)
        {
            PlayerPrefs.SetInt("starsAchievedPerLevel" + i, Shuffle(starsAchievedPerLevel[i]));
        }
    }



    public static void LoadChallangeStarsAchievedPerLevel()
    {

        for (int i = 0; i < starsAchievedPerChallangeLevel.Length; i++)
        {
            // The key puts "Challange" before "Achieved", unlike the field name.
            // SaveChallangeStarsAchievedPerLevel uses the same spelling.
            starsAchievedPerChallangeLevel[i] = GetSecureInt("starsChallangeAchievedPerLevel" + i, 0);
        }
    }


    public static void SaveEventStarsAchievedPerLevel()
    {

        for (int i = 0; i < starsAchievedPerSeasonalEvent.Length; i++)
        {
            PlayerPrefs.SetInt("starsAchievedPerSeasonalEventLevel" + i, Shuffle(starsAchievedPerSeasonalEvent[i]));
        }
    }



    public static void SaveChallangeStarsAchievedPerLevel()
    {

        for (int i = 0; i < starsAchievedPerChallangeLevel.Length; i++)
        {
            PlayerPrefs.SetInt("starsChallangeAchievedPerLevel" + i, Shuffle(starsAchievedPerChallangeLevel[i]));
        }
    }


    /// <summary>
    /// Plain bools with no shuffling, indexed in the same way as the city arrays.
    /// </summary>
    public static void LoadIsCityDataLoadedFromCloud()
    {

        for (int i = 0; i < isCityDataLoadedFromCloud.Length; i++)
        {
            isCityDataLoadedFromCloud[i] = PlayerPrefsX.GetBool("isCityDataLoadedFromCloud" + i, false);
        }
    }

    public static void SaveIsCityDataLoadedFromCloud()
    {

        for (int i = 0; i < isCityDataLoadedFromCloud.Length; i++)
        {
            PlayerPrefsX.SetBool("isCityDataLoadedFromCloud" + i, isCityDataLoadedFromCloud[i]);
        }
    }


    /// <summary>
    /// Rebuilds all per-city state from the store: unlock, download and popup flags, star and level
    /// counters, the all-star level lists, the attempt counts and the seg_container flags. The
    /// loops run over citiesUnlocked.Length, so every other per-city array and seg_container must
    /// already be allocated and at least that long where indexed.
    /// </summary>
    public static void LoadCityDetails()
    {

        for (int i = 0; i < citiesUnlocked.Length; i++)
        {
            // The first city is forced unlocked whatever the store holds, so a new player always
            // has a playable city.
            if (i == 0)
            {
                citiesUnlocked[i] = true;
            }
            else
            {
                citiesUnlocked[i] = PlayerPrefsX.GetBool("CUL" + i, false);
            }

            // Cities 0 and 1 are treated as bundled: never downloadable and always downloaded. The
            // flags SaveCityDetails writes for them are ignored here.
            if (i < 2)
            {
                citiesDownloadable[i] = false;
                citiesDownloaded[i] = true;
            }
            else
            {
                // Later cities default to downloadable and not yet downloaded until their flags
                // are saved.
                citiesDownloadable[i] = PlayerPrefsX.GetBool("citiesDownloadable" + i, true);
                citiesDownloaded[i] = PlayerPrefsX.GetBool("citiesDownloaded" + i, false);
            }
            lastLevelPopUpShowedPerCity[i] = PlayerPrefsX.GetBool("lastLevelPopUpShowedPerCity" + i, false);
            lastLevelPopUpShowedPerCityWithAll3StarComplete[i] = PlayerPrefsX.GetBool("lastLevelPopUpShowedPerCityWithAll3StarComplete" + i, false);
            allStarLevelsCountPerCity[i] = GetSecureInt("allStarLevelsCountPerCity" + i, 0);
            // Defaults to 1, not 0, so a city with no saved progress starts with its first level
            // open. GetSecureInt returns that 1 as is when the key is absent.
            latestLevelUnlocked[i] = GetSecureInt("latestLevelUnlocked" + i, 1);

        }
        for (int i = 0; i < citiesUnlocked.Length; i++)
        {
            List<string> tempRank = new List<string>();

            // Reads one string per counted all-star level. With allStarLevelsCountPerCity[3] == 2,
            // city 3 reads "CITY3LAS0" and "CITY3LAS1". Missing keys add the null default.
            for (int j = 0; j < allStarLevelsCountPerCity[i]; j++)
            {
                // The check compares the key text with the stored values already in the list.
                if (!tempRank.Contains("CITY" + i + "LAS" + j))
                {
                    tempRank.Add(PlayerPrefs.GetString("CITY" + i + "LAS" + j, null));

                }
            }

            // An existing dictionary entry is kept, so calling this again doesn't replace lists
            // already held in memory with the stored ones.
            if (!levelAllStars.ContainsKey(i))
            {
                levelAllStars.Add(i, tempRank);
            }
        }

        for (int i = 0; i < citiesUnlocked.Length; i++)
        {
            // Each city gets exactly 40 attempt slots, read as plain ints with no unshuffling,
            // matching how SaveCityDetails writes them.
            int[] tempNoOfPlaysPerLevel = new int[40];
            for (int j = 0; j < tempNoOfPlaysPerLevel.Length; j++)
            {
                tempNoOfPlaysPerLevel[j] = PlayerPrefs.GetInt("CITY" + i + "LACPC" + j, 0);
            }
            // As with levelAllStars, a city already present in the dictionary keeps its in-memory
            // array.
            if (!levelAttemptCountPerCity.ContainsKey(i))
            {
                levelAttemptCountPerCity.Add(i, tempNoOfPlaysPerLevel);
            }
        }

        for (int i = 0; i < seg_container.Length; i++)
        {
            // The seg_container flags use their own array length, independent of the city count.
            seg_container[i] = PlayerPrefsX.GetBool("seg_container" + i, false);
        }
    }

    /// <summary>
    /// Writes each entry as a plain int under its list index. Entries past the current Count are
    /// left in the store untouched.
    /// </summary>
    public static void SaveCloudSaveList()
    {
        for (int i = 0; i < listOfKeysToBePushedtoCloud.Count; i++)
        {
            PlayerPrefs.SetInt("listOfKeysToBePushedtoCloud" + i, listOfKeysToBePushedtoCloud[i]);
        }
    }

    public static void LoadCloudSaveList()
    {
        for (int i = 0; i < listOfKeysToBePushedtoCloud.Count; i++)
        {
            // The load only overwrites existing slots and never adds to the list, so
            // listOfKeysToBePushedtoCloud must already hold as many entries as were saved. Unity's
            // GetInt without a default returns 0 for a missing key.
            listOfKeysToBePushedtoCloud[i] = PlayerPrefs.GetInt("listOfKeysToBePushedtoCloud" + i);
        }
    }


    /// <summary>
    /// Writes the per-city state that LoadCityDetails reads. It also writes
    /// latestChallangeLevelUnlocked, which only LoadChallengeCityDetails reads, so that value is
    /// persisted only when this method runs.
    /// </summary>
    public static void SaveCityDetails()
    {

        for (int i = 0; i < citiesUnlocked.Length; i++)
        {

            PlayerPrefsX.SetBool("CUL" + i, citiesUnlocked[i]);
            PlayerPrefsX.SetBool("citiesDownloadable" + i, citiesDownloadable[i]);
            PlayerPrefsX.SetBool("citiesDownloaded" + i, citiesDownloaded[i]);
            PlayerPrefsX.SetBool("lastLevelPopUpShowedPerCity" + i, lastLevelPopUpShowedPerCity[i]);
            PlayerPrefsX.SetBool("lastLevelPopUpShowedPerCityWithAll3StarComplete" + i, lastLevelPopUpShowedPerCityWithAll3StarComplete[i]);
            PlayerPrefs.SetInt("allStarLevelsCountPerCity" + i, Shuffle(allStarLevelsCountPerCity[i]));
            PlayerPrefs.SetInt("latestLevelUnlocked" + i, Shuffle(latestLevelUnlocked[i]));
            // Shuffled to match the GetSecureInt read in LoadChallengeCityDetails.
            PlayerPrefs.SetInt("latestChallangeLevelUnlocked" + i, Shuffle(latestChallangeLevelUnlocked[i]));
        }
        // Indexes the dictionary by 0..Count-1, so it relies on the keys being contiguous from 0,
        // as LoadCityDetails creates them. A list entry that is null is written as is under
        // "CITY{i}LAS{j}".
        for (int i = 0; i < levelAllStars.Count; i++)
        {
            for (int j = 0; j < levelAllStars[i].Count; j++)
            {
                PlayerPrefs.SetString("CITY" + i + "LAS" + j, levelAllStars[i][j]);
            }
        }

        // Attempt counts are written plain, matching the plain GetInt in LoadCityDetails.
        for (int i = 0; i < levelAttemptCountPerCity.Count; i++)
        {
            for (int j = 0; j < levelAttemptCountPerCity[i].Length; j++)
            {
                PlayerPrefs.SetInt("CITY" + i + "LACPC" + j, levelAttemptCountPerCity[i][j]);
            }
        }

        for (int i = 0; i < seg_container.Length; i++)
        {
            PlayerPrefsX.SetBool("seg_container" + i, seg_container[i]);
        }

    }

    /// <summary>
    /// Writes the per-city challenge flags, the new-city popup flags and the chosen random cities.
    /// The first loop is bounded by citiesUnlocked.Length, so the four challenge flag arrays must
    /// be at least that long.
    /// </summary>
    public static void SaveChallengeCityDetails()
    {

        for (int i = 0; i < citiesUnlocked.Length; i++)
        {

            PlayerPrefsX.SetBool("isChallengeEnabled" + i, isChallengeEnabled[i]);
            PlayerPrefsX.SetBool("isChallangeUnlocked" + i, isChallangeUnlocked[i]);
            PlayerPrefsX.SetBool("isChallangeCompleted" + i, isChallangeCompleted[i]);
            PlayerPrefsX.SetBool("isChallangeRewardClaimed" + i, isChallangeRewardClaimed[i]);
        }
        for (int i = 0; i < isChallengeShownForNewCity.Length; i++)
        {
            PlayerPrefsX.SetBool("isChallengeShownForNewCity" + i, isChallengeShownForNewCity[i]);
        }

        for (int i = 0; i < randomCitiesChallengeArray.Length; i++)
        {
            // Stored plain. LoadChallengeCityDetails reads these without unshuffling and uses -1
            // for an unset slot.
            PlayerPrefs.SetInt("randomCitiesChallengeArray" + i, randomCitiesChallengeArray[i]);
        }

    }

    /// <summary>
    /// Loads the challenge state that SaveChallengeCityDetails writes, plus
    /// latestChallangeLevelUnlocked, which SaveCityDetails writes.
    /// </summary>
    public static void LoadChallengeCityDetails()
    {

        for (int i = 0; i < citiesUnlocked.Length; i++)
        {
            // Defaults to 1 like latestLevelUnlocked, so the first challenge level counts as open
            // before anything is saved.
            latestChallangeLevelUnlocked[i] = GetSecureInt("latestChallangeLevelUnlocked" + i, 1);
            isChallengeEnabled[i] = PlayerPrefsX.GetBool("isChallengeEnabled" + i, false);
            isChallangeUnlocked[i] = PlayerPrefsX.GetBool("isChallangeUnlocked" + i, false);
            isChallangeCompleted[i] = PlayerPrefsX.GetBool("isChallangeCompleted" + i, false);
            isChallangeRewardClaimed[i] = PlayerPrefsX.GetBool("isChallangeRewardClaimed" + i, false);
        }
        for (int i = 0; i < isChallengeShownForNewCity.Length; i++)
        {
            isChallengeShownForNewCity[i] = PlayerPrefsX.GetBool("isChallengeShownForNewCity" + i, false);
        }
        for (int i = 0; i < randomCitiesChallengeArray.Length; i++)
        {
            // -1 marks a slot with no city chosen, since 0 is a valid city index.
            randomCitiesChallengeArray[i] = PlayerPrefs.GetInt("randomCitiesChallengeArray" + i, -1);
        }
    }

    /// <summary>
    /// Writes every slot. The int overload below writes one slot, and its index must be inside the
    /// array or it throws.
    /// </summary>
    public static void SaveChallangedtimerEnd()
    {
        for (int i = 0; i < isChallangedtimerEnd.Length; i++)
        {
            PlayerPrefsX.SetBool("isChallangedtimerEnd" + i, isChallangedtimerEnd[i]);
        }
    }

    /// <summary>
    /// Writes only slot i, leaving the other stored slots as they were.
    /// </summary>
    public static void SaveChallangedtimerEnd(int i)
    {

        PlayerPrefsX.SetBool("isChallangedtimerEnd" + i, isChallangedtimerEnd[i]);

    }


    public static void LoadChallangedtimerEnd()
    {
        for (int i = 0; i < isChallangedtimerEnd.Length; i++)
        {
            isChallangedtimerEnd[i] = PlayerPrefsX.GetBool("isChallangedtimerEnd" + i, false);
        }
    }



    /// <summary>
    /// Date, Month and Year are kept as three separate shuffled ints, each with its own Save and
    /// Load, and a missing key gives 0. All three have to be saved for a full start date to survive
    /// a restart.
    /// </summary>
    public static void SaveDate()
    {
        PlayerPrefs.SetInt("Date", Shuffle(challangeStartDate));
    }
    public static void LoadDate()
    {
        challangeStartDate = GetSecureInt("Date", 0);
    }

    public static void SaveMonth()
    {
        PlayerPrefs.SetInt("Month", Shuffle(challangeStartMonth));

    }
    public static void LoadMonth()
    {
        challangeStartMonth = GetSecureInt("Month", 0);
    }



    public static void SaveYear()
    {
        PlayerPrefs.SetInt("Year", Shuffle(challangeStartYear));
    }

    public static void LoadYear()
    {
        challangeStartYear = GetSecureInt("Year", 0);
    }


    /// <summary>
    /// The start time is a plain string. A missing key loads as string.Empty, so callers parsing it
    /// must handle that case.
    /// </summary>
    public static void SaveTime()
    {
        PlayerPrefs.SetString("challangeStartTime", challangeStartTime);
    }

    public static void LoadTime()
    {
        challangeStartTime = PlayerPrefs.GetString("challangeStartTime", string.Empty);
    }

    /// <summary>
    /// The stored key is an abbreviation of the property name. Reads default to false.
    /// </summary>
    public static bool SettingChallengeFnshPopup
    {
        get
        {
            return PlayerPrefsX.GetBool("chalFnshPopEnable", false);
        }
        set
        {
            PlayerPrefsX.SetBool("chalFnshPopEnable", value);
        }
    }

    /// <summary>
    /// The three Lfirebase arrays each have an all-slots save, a single-slot save and a load, using
    /// the array name plus index as the key.
    /// </summary>
    public static void SaveLFiredUnlock()
    {
        for (int i = 0; i < Lfirebase_Unlocked.Length; i++)
        {
            PlayerPrefsX.SetBool("Lfirebase_Unlocked" + i, Lfirebase_Unlocked[i]);
        }
    }
    public static void SaveLFiredUnlock(int i)
    {

        PlayerPrefsX.SetBool("Lfirebase_Unlocked" + i, Lfirebase_Unlocked[i]);

    }
    public static void LoadLFiredUnlock()
    {
        for (int i = 0; i < Lfirebase_Unlocked.Length; i++)
        {
            // Calls the PlayerPrefsX.GetBool overload with no default argument.
            Lfirebase_Unlocked[i] = PlayerPrefsX.GetBool("Lfirebase_Unlocked" + i);
        }
    }

    public static void SaveLFiredEnable()
    {
        for (int i = 0; i < Lfirebase_Enabled.Length; i++)
        {
            PlayerPrefsX.SetBool("Lfirebase_Enabled" + i, Lfirebase_Enabled[i]);
        }
    }
    public static void SaveLFiredEnable(int i)
    {

        PlayerPrefsX.SetBool("Lfirebase_Enabled" + i, Lfirebase_Enabled[i]);

    }
    public static void LoadLFiredEnable()
    {
        for (int i = 0; i < Lfirebase_Enabled.Length; i++)
        {
            Lfirebase_Enabled[i] = PlayerPrefsX.GetBool("Lfirebase_Enabled" + i);
        }
    }

    public static void SaveLFiredCompleted()
    {
        for (int i = 0; i < Lfirebase_Completed.Length; i++)
        {
            PlayerPrefsX.SetBool("Lfirebase_Completed" + i, Lfirebase_Completed[i]);
        }
    }
    public static void SaveLFiredCompleted(int i)
    {

        PlayerPrefsX.SetBool("Lfirebase_Completed" + i, Lfirebase_Completed[i]);

    }
    public static void LoadLFiredCompleted()
    {
        for (int i = 0; i < Lfirebase_Completed.Length; i++)
        {
            Lfirebase_Completed[i] = PlayerPrefsX.GetBool("Lfirebase_Completed" + i);
        }
    }

    public static void SaveChallTotCoins()
    {

        // Challenge coin totals are shuffled and read back with GetSecureInt, defaulting to 0 per
        // location.
        for (int i = 0; i < totalCoinsEarnedPerChallengeLocation.Length; i++)
        {
            PlayerPrefs.SetInt("totalCoinsEarnedPerChallengeLocation" + i, Shuffle(totalCoinsEarnedPerChallengeLocation[i]));
        }
    }
    public static void SaveChallTotCoins(int i)
    {

        PlayerPrefs.SetInt("totalCoinsEarnedPerChallengeLocation" + i, Shuffle(totalCoinsEarnedPerChallengeLocation[i]));

    }

    public static void LoadChallTotCoins()
    {

        for (int i = 0; i < totalCoinsEarnedPerChallengeLocation.Length; i++)
        {
            totalCoinsEarnedPerChallengeLocation[i] = GetSecureInt("totalCoinsEarnedPerChallengeLocation" + i, 0);
        }
    }

    public static void SaveChallTotGems()
    {

        // Same scheme as the coin totals, under a gems key prefix.
        for (int i = 0; i < totalGemsEarnedPerChallengeLocation.Length; i++)
        {
            PlayerPrefs.SetInt("totalGemsEarnedPerChallengeLocation" + i, Shuffle(totalGemsEarnedPerChallengeLocation[i]));
        }
    }
    public static void SaveChallTotGems(int i)
    {

        PlayerPrefs.SetInt("totalGemsEarnedPerChallengeLocation" + i, Shuffle(totalGemsEarnedPerChallengeLocation[i]));

    }
    public static void LoadChallTotGems()
    {

        for (int i = 0; i < totalGemsEarnedPerChallengeLocation.Length; i++)
        {
            totalGemsEarnedPerChallengeLocation[i] = GetSecureInt("totalGemsEarnedPerChallengeLocation" + i, 0);
        }
    }

    public static void LoadDailyBonus()
    {
        // The loop is bounded by dailyBonusAmount but fills dailyBonusTimer, so dailyBonusTimer
        // must be at least as long. A missing key gives string.Empty.
        for (int i = 0; i < dailyBonusAmount.Length; i++)
        {
            dailyBonusTimer[i] = PlayerPrefs.GetString("dailyBonusTimer" + i, string.Empty);
        }
    }

    public static void SaveDailyBonus()
    {
        // Uses the same dailyBonusAmount bound as the load so both touch the same set of keys.
        for (int i = 0; i < dailyBonusAmount.Length; i++)
        {
            PlayerPrefs.SetString("dailyBonusTimer" + i, dailyBonusTimer[i]);
        }
    }
    public static void SaveDailyBonus(int i)
    {
        PlayerPrefs.SetString("dailyBonusTimer" + i, dailyBonusTimer[i]);
    }

    public static void LoadChallangeTimer()
    {
        for (int i = 0; i < challangeTimer.Length; i++)
        {
            // The key prefix is "challangerTimer", which differs from the field name; saving and
            // loading both use this spelling.
            challangeTimer[i] = PlayerPrefs.GetString("challangerTimer" + i, string.Empty);
        }
    }

    public static void SaveChallangeTimer()
    {
        for (int i = 0; i < challangeTimer.Length; i++)
        {
            PlayerPrefs.SetString("challangerTimer" + i, challangeTimer[i]);
        }
    }
    public static void SaveChallangeTimer(int i)
    {
        PlayerPrefs.SetString("challangerTimer" + i, challangeTimer[i]);
    }


    public static void LoadLevelBonusIndex()
    {
    }

    public static void SaveLevelBonusIndex()
    {
    }

    public static int WhiteSaucePastaUnlocked
    {

        get
        {
            // Unlock values are ints stored shuffled and default to 0 through GetSecureInt until
            // the setter is called.
            return GetSecureInt("WhiteSaucePastaUnlocked", 0);
        }
        set
        {
            PlayerPrefs.SetInt("WhiteSaucePastaUnlocked", Shuffle(value));
        }
    }

    public static int Ingredient2Unlocked
    {

        get
        {
            // The key is a short form of the property name; the key, not the name, links it to
            // saved data.
            return GetSecureInt("Ing2U", 0);
        }
        set
        {
            PlayerPrefs.SetInt("Ing2U", Shuffle(value));
        }
    }

    public static int Ingredient3Unlocked
    {

        get
        {
            return GetSecureInt("Ing3U", 0);
        }
        set
        {
            PlayerPrefs.SetInt("Ing3U", Shuffle(value));
        }
    }

    public static int TomatoUnlocked
    {

        get
        {
            return GetSecureInt("TomatoU", 0);
        }
        set
        {
            PlayerPrefs.SetInt("TomatoU", Shuffle(value));
        }
    }

    public static int SideBeverage1Unlocked
    {

        get
        {
            return GetSecureInt("SB1U", 0);
        }
        set
        {
            PlayerPrefs.SetInt("SB1U", Shuffle(value));
        }
    }


    public static int SideBeverage2Unlocked
    {

        get
        {
            return GetSecureInt("SB2U", 0);
        }
        set
        {
            PlayerPrefs.SetInt("SB2U", Shuffle(value));
        }
    }

    public static int IsSpecialItem_1_Unlocked
    {

        get
        {
            return GetSecureInt("SIU1", 0);
        }
        set
        {
            PlayerPrefs.SetInt("SIU1", Shuffle(value));
        }
    }

    public static int IsSpecialItem_2_Unlocked
    {

        get
        {
            return GetSecureInt("SIU2", 0);
        }
        set
        {
            PlayerPrefs.SetInt("SIU2", Shuffle(value));
        }
    }

    public static bool isAppetizerUnlocked
    {

        get
        {
            // The key is a short form of the property name; reads default to false.
            return PlayerPrefsX.GetBool("isAppetUnlocked", false);
        }
        set
        {
            PlayerPrefsX.SetBool("isAppetUnlocked", value);
        }
    }


    public static bool isBasilUnlocked
    {
        get
        {
            return PlayerPrefsX.GetBool("isBasilUnlocked", false);
        }
        set
        {
            PlayerPrefsX.SetBool("isBasilUnlocked", value);
        }
    }

    public static bool isFoodWarmerUnlocked
    {
        get
        {
            return PlayerPrefsX.GetBool("isFoodWarmerUnlocked", false);
        }
        set
        {
            PlayerPrefsX.SetBool("isFoodWarmerUnlocked", value);
        }
    }


    public static int playerID
    {

        get
        {
            // Read and written like the unlock ints: shuffled on set, defaulting to 0.
            return GetSecureInt("PiD", 0);
        }
        set
        {
            PlayerPrefs.SetInt("PiD", Shuffle(value));

        }
    }
    public static int SI_2_Count
    {
        get
        {
            // Uses GetSecureInt2 so the default is 8 for a missing key. GetSecureInt would compare
            // against 8 with a greater-than test, while this one only checks that the stored
            // number differs from 8.
            return GetSecureInt2("SI_2_Count", 8);
        }
        set
        {
            PlayerPrefs.SetInt("SI_2_Count", Shuffle(value));
        }
    }

    public static int ChocolateTruffleCount
    {
        get
        {
            return GetSecureInt2("ChocolateTruffleCount", 8);
        }
        set
        {
            PlayerPrefs.SetInt("ChocolateTruffleCount", Shuffle(value));
        }
    }
    public static int ChurrosCount
    {
        get
        {
            return GetSecureInt2("ChurrosCount", 8);
        }
        set
        {
            PlayerPrefs.SetInt("ChurrosCount", Shuffle(value));
        }
    }

    public static int DonutCount
    {
        get
        {
            return GetSecureInt2("DonutCount", 8);
        }
        set
        {
            PlayerPrefs.SetInt("DonutCount", Shuffle(value));
        }
    }

    /// <summary>
    /// Reorders the 32 bits of x with four masked swaps and then flips every other bit, so the
    /// stored number is not the plain value. Worked: Shuffle(0) skips all swaps (t is 0) and
    /// returns 0x55555555 (1431655765), and Shuffle(1) returns 0x55555554, since bit 0 stays in
    /// place. Bit 31 is in no mask and is 0 in 0x55555555, so the sign of x is kept.
    /// </summary>
    public static int Shuffle(int x)
    {
        int t;
        // t marks, under the mask, where x differs from the bits k places above it (k = 8 here).
        // XORing both t and t<<k into x swaps each masked bit with its partner. The masks only
        // take bits at 29 and below from x>>k, so the sign bits that the arithmetic shift copies
        // in never reach t.
        t = ((x >> 8) ^ x) & 0x0000FF00;
        x = x ^ (t ^ (t << 8));
        t = ((x >> 4) ^ x) & 0x00F0F0F0;
        x = x ^ (t ^ (t << 4));
        t = ((x >> 2) ^ x) & 0x0C0C0C0C;
        x = x ^ (t ^ (t << 2));
        t = ((x >> 1) ^ x) & 0x22222222;
        x = x ^ (t ^ (t << 1));
        // The XOR makes 0 store as 0x55555555, so a stored zero is a positive number and still
        // passes the greater-than test in GetSecureInt.
        x = x ^ 0x55555555;
        return x;
    }
    /// <summary>
    /// Reverses Shuffle by undoing its steps in the opposite order: the XOR first, then the 1, 2, 4
    /// and 8 swaps. Each swap is its own inverse. Unshuffle(Shuffle(n)) == n for every int n, for
    /// example Unshuffle(0x55555554) == 1.
    /// </summary>
    public static int Unshuffle(int x)
    {
        // This has to come first because the XOR was the last step of Shuffle.
        x = x ^ 0x55555555;
        int t;
        t = ((x >> 1) ^ x) & 0x22222222;
        x = x ^ (t ^ (t << 1));
        t = ((x >> 2) ^ x) & 0x0C0C0C0C;
        x = x ^ (t ^ (t << 2));
        t = ((x >> 4) ^ x) & 0x00F0F0F0;
        x = x ^ (t ^ (t << 4));
        t = ((x >> 8) ^ x) & 0x0000FF00;
        x = x ^ (t ^ (t << 8));
        return x;
    }

    /// <summary>
    /// Reads a value written with Shuffle. When the key is absent, PlayerPrefs returns defaultValue
    /// itself, which fails the comparison, so the default comes back without being unshuffled.
    /// </summary>
    public static int GetSecureInt(string name, int defaultValue)
    {
        // Only a raw value above the default is unshuffled. Shuffle keeps the sign, so a saved
        // negative number, or any raw value at or below the default, reads back as defaultValue. A
        // stored Shuffle(0) is 0x55555555, which is above 0 and 1, so it reads back as 0.
        if (PlayerPrefs.GetInt(name, defaultValue) > defaultValue)
        {
            return Unshuffle(PlayerPrefs.GetInt(name, defaultValue));
        }
        else
        {
            return defaultValue;
        }
    }

    /// <summary>
    /// Same as GetSecureInt except for the test, which suits defaults such as 8, where a stored
    /// shuffled value can be below the default.
    /// </summary>
    public static int GetSecureInt2(string name, int defaultValue)
    {
        // Any raw value other than the default is unshuffled, negative ones included. An absent
        // key returns exactly defaultValue and skips Unshuffle.
        if (PlayerPrefs.GetInt(name, defaultValue) != defaultValue)
        {
            return Unshuffle(PlayerPrefs.GetInt(name, defaultValue));
        }
        else
        {
            return defaultValue;
        }
    }

    public static bool IsFTUELoadingScreenEventRegistered
    {
        get
        {
            // These FTUE flags record whether each step's event was already registered, so each
            // step registers once per install. Each reads false until set.
            return PlayerPrefsX.GetBool("IsFTUELoadingScreenEventRegistered", false);
        }
        set
        {
            PlayerPrefsX.SetBool("IsFTUELoadingScreenEventRegistered", value);
        }
    }

    public static bool IsFTUELoadingScreenNoInternetEventRegistered
    {
        get
        {
            return PlayerPrefsX.GetBool("IsFTUELoadingScreenNoInternetEventRegistered", false);
        }
        set
        {
            PlayerPrefsX.SetBool("IsFTUELoadingScreenNoInternetEventRegistered", value);
        }
    }

    public static bool IsFTUELocationScreenEventRegistered
    {
        get
        {
            return PlayerPrefsX.GetBool("IsFTUELocationScreenEventRegistered", false);
        }
        set
        {
            PlayerPrefsX.SetBool("IsFTUELocationScreenEventRegistered", value);
        }
    }

    public static bool IsFTUELocationScreenCityTappedEventRegistered
    {
        get
        {
            return PlayerPrefsX.GetBool("IsFTUELocationScreenCityTappedEventRegistered", false);
        }
        set
        {
            PlayerPrefsX.SetBool("IsFTUELocationScreenCityTappedEventRegistered", value);
        }
    }

    public static bool IsFTUEGoaLShownEventRegistered
    {
        get
        {
            return PlayerPrefsX.GetBool("IsFTUEGoaLShownEventRegistered", false);
        }
        set
        {
            PlayerPrefsX.SetBool("IsFTUEGoaLShownEventRegistered", value);
        }
    }

    public static bool IsFTUECustomer01PastaTappedEventRegistered
    {
        get
        {
            return PlayerPrefsX.GetBool("IsFTUECustomer01PastaTappedEventRegistered", false);
        }
        set
        {
            PlayerPrefsX.SetBool("IsFTUECustomer01PastaTappedEventRegistered", value);
        }
    }

    public static bool IsFTUECustomer01SauceTappedEventRegistered
    {
        get
        {
            return PlayerPrefsX.GetBool("IsFTUECustomer01SauceTappedEventRegistered", false);
        }
        set
        {
            PlayerPrefsX.SetBool("IsFTUECustomer01SauceTappedEventRegistered", value);
        }
    }

    public static bool IsFTUECustomer01SauceWaitCompletedEventRegistered
    {
        get
        {
            return PlayerPrefsX.GetBool("IsFTUECustomer01SauceWaitCompletedEventRegistered", false);
        }
        set
        {
            PlayerPrefsX.SetBool("IsFTUECustomer01SauceWaitCompletedEventRegistered", value);
        }
    }
}
