/*
 * Keeps the player's progress in step between the device and a cloud store. Static game state from
 * Global, GameManager, PlayerExperience, UpgradeManager and the mission and achievement managers
 * is copied into GameData records and handed to PBManager.PostAppData, and cloud PBGameData and
 * per-city records are written back into that state and into PlayerPrefs. A coroutine started in
 * Start polls Global.listOfKeysToBePushedtoCloud, where -1 stands for the whole-game record and 0
 * upward for one city. Outside gameplay it pushes each queued key, asks PBManager to post
 * everything and waits for that post to finish. When device and cloud progress differ,
 * SetResetSyncPopUpForPB fills a two-column pop-up and keeps the cloud record,
 * OnClickSelectSyncOption records the choice, OnClickConfirm may ask again, and OnClickApply
 * either writes the cloud record locally or keeps the device data, then queues every key for
 * upload; analytics properties are set from merged local and cloud values around that choice.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine.SocialPlatforms;
using ArabicSupport;
using UnityEngine.UI;
using Miveria;
using UnityEngine.SceneManagement;

public class GoogleCloudSave : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake to the newest object. Other classes reach the component through it, and
    /// OnClickApply also uses it to reach the reset pop-up and WriteCloudPBGameDataToLocal.
    /// </summary>
    public static GoogleCloudSave instance;
    [HideInInspector]
    public string gameKey = "GAME_KEY_PLACEHOLDER";

    /// <summary>
    /// Both sprite arrays are read at indices 0 to 3: panel background, XP icon, coins icon and
    /// gems icon. Grey marks an unselected column and blue the selected one, so each array needs at
    /// least four entries.
    /// </summary>
    [Header("Ui Management")]

    public Sprite[] cloudPopUpGreyImages;
    public Sprite[] cloudPopUpBlueImages;
    /// <summary>
    /// greenProgressBar tints the bars of the chosen column. greyProgressBar tints the other
    /// column, and both columns before any choice is made.
    /// </summary>
    public Color greenProgressBar;
    public Color greyProgressBar;

    private Texture2D screenshotImage; // Screenshot

    private string GUIStatus = string.Empty;

    // SAVE GAME DATA
    public GameData gameData; // All Game Data Object
    private DateTime gameLoadTime;
    private bool isOldDataFound;
    // This is for counting how many times data saved on cloud
    private static int saveDataCounter = 0;

    [Header("Network")]
    public static bool SaveCalledNoInternet;

    //variable for calculating fps
    private float startTime;
    private float timeA;
    public int fps;
    public int lastFPS;

    int saveCounter = 0;

    private string[] totalLanguages = new string[] { "English", "Chinese", "German", "Spanish", "French", "Indonesian", "Italian", "Japanese", "Korean", "Portuguese", "Russian" };

    private bool isSaveCalled = false;

    [Header("Reseting Game Data Pop Up")]
    public GameObject syncSuccesPopUp;
    public GameObject resetSyncPopUp;
    public GameObject resetSyncSuccessPopUp;
    public GameObject cloudConfirmationPopUp;
    public Text cloudConfirmationPopUpText;
    public GameObject[] resetSyncRadioButton;
    public GameObject[] resetSyncConfirmButton;

    private static Func<IapData.PurchaseData, string> avg;
    /// <summary>
    /// -1 means no choice yet, 1 keeps the cloud data and 2 keeps the device data.
    /// OnClickSelectSyncOption sets it, OnClickConfirm and OnClickApply branch on it, and
    /// SaveDataTimer sets it back to -1 after a device-data push.
    /// </summary>
    public int syncOptionChosen = -1;

    /// <summary>
    /// The device column and the cloud column of the conflict pop-up. Each holds a background,
    /// three icons, three texts and three progress bars that SetResetSyncPopUpForPB and
    /// OnClickSelectSyncOption restyle.
    /// </summary>
    public ResetData mobileData;
    public ResetData cloudData;

    private static bool isLocalSaveAllGameDataInit = false;

    /// <summary>
    /// Comparison results written by SetResetSyncPopUpForPB and read by OnClickConfirm. Not every
    /// branch there assigns every flag, so a flag a branch skips keeps the value it had from an
    /// earlier call, or false on the first call.
    /// </summary>
    private bool isCloudXPGreater = false;
    private bool isCloudXPSame = false;
    private bool isCloudGemsGreater = false;
    private bool isCloudGemsSame = false;
    private bool isCloudCoinsGreater = false;
    private bool isCloudCoinsSame = false;

    [Header("Save Data ")]
    public static bool isSaveDataCalled = false;
    /// <summary>
    /// Seconds SaveDataTimer waits at the end of every pass, including passes where gameplay was
    /// active and nothing was pushed.
    /// </summary>
    float saveDataTimeInterval = 1;
    public static bool isGoogleError = false;
    public bool isGoogleCloudDataWritten = false;
    /// <summary>
    /// Holds the SaveDataTimer enumerator that Start launches.
    /// </summary>
    IEnumerator coroutine;
    /// <summary>
    /// Set to true at the end of every SaveDataTimer pass that walked the key list; nothing in this
    /// class sets it back to false.
    /// </summary>
    public static bool isAllDataPushed = false;
    /// <summary>
    /// Holds "CloudSave" or "LocalSave" once OnClickApply has handled option 1 or 2, and stays null
    /// until then.
    /// </summary>
    public static string conflictDataOptionChosen = null;
    [HideInInspector]
    public bool OnClickApplyCalled = false;
    /// <summary>
    /// The cloud record kept by SetResetSyncPopUpForPB, so that OnClickApply can write it locally
    /// when option 1 is chosen. SetResetSyncPopUpForPB therefore has to run before OnClickApply for
    /// the cloud branch to have data.
    /// </summary>
    private PBGameData dataFromCloud;
    #region Unity Methods

    /// <summary>
    /// The newest instance wins: any earlier one is destroyed, this one is registered, and it
    /// persists across scene loads.
    /// </summary>
    void Awake()
    {
        if (instance != null)
        {
            // Destroys the whole GameObject of the earlier instance, not just the component, so
            // its pop-ups and any running SaveDataTimer go with it.
            Destroy(instance.gameObject);
        }
        instance = this;
        // Keeps the object alive across scene loads, so the upload coroutine and the pop-up
        // references survive a move out of the Splash scene.
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        // The upload timer starts only when PBManager reports no error and a connection is present
        // at this moment. If either check fails here, this method starts nothing, and the queued
        // keys are not drained by a coroutine from this object.
        if (!Miveria.PBManager.isPBError && MenuSystem.CheckInternetConnection())
        {
            // The cloud save list is loaded before the timer starts, so the first pass runs after
            // it.
            Global.LoadCloudSaveList();
            coroutine = SaveDataTimer();
            StartCoroutine(coroutine);
        }
    }


    void Update()
    {
        // On the Splash scene, the back key acts like the Cancel button, but only while the
        // confirmation pop-up is open.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (SceneManager.GetActiveScene().name == "Splash")
            {
                if (cloudConfirmationPopUp.activeSelf)
                {
                    OnClickCancel();
                }
            }
        }
    }

    #endregion

    #region Network Methods
    /// <summary>
    /// Initialize game saves on the Google Play Games platform
    /// </summary>
    public void InitGameState()
    {
        // Builds a Play Games configuration with saved games enabled.
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
        .EnableSavedGames()
        .Build();

        // Makes that configuration the one PlayGamesPlatform uses. This method only initializes
        // the instance.
        PlayGamesPlatform.InitializeInstance(config);
    }

    #endregion

    #region Cloud Methods
    /// <summary>
    /// Is called to check if there is any difference in the local Data of the player and the cloud data
    /// </summary>
    /// <param name="pBGameData">Data from cloud</param>
    /// <returns>True if there is a difference, else False</returns>
    public bool IsLocalDataDifferent(PBGameData pBGameData)
    {
        // A brand-new local state (0 coins, 0 gems, level 1, 0 XP) is never reported as different,
        // so the cloud record can be taken without a conflict pop-up whatever it holds.
        if (GameManager.TC == 0 && GameManager.TG == 0 && PlayerExperience.PL == 1 && PlayerExperience.PX == 0)
        {
            return false;
        }

        // Any gap in coins, gems, level or XP counts as a difference. For example, both sides at
        // 500 coins, 20 gems and level 4, with local XP 120 and cloud XP 80, return true.
        if (GameManager.TC - pBGameData.coins != 0 ||
            GameManager.TG - pBGameData.gems != 0 ||
            PlayerExperience.PL - pBGameData.playerLevel != 0 ||
            (PlayerExperience.PL - pBGameData.playerLevel == 0 && PlayerExperience.PX - pBGameData.playerExperience != 0))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// To set the properties for analytics
    /// </summary>
    /// <param name="pBGameData">Data from cloud</param>
    void SetProperties(PBGameData pBGameData)
    {
        // Local and cloud purchase records are concatenated and Distinct drops entries that
        // compare equal under PurchaseData's own equality. A purchase stored on both sides is
        // counted once only if the two records compare equal.
        IapData mergedIapData = new IapData
        {
            purchaseDataList = CompleteProject.Purchaser.IapData.purchaseDataList.Concat(pBGameData.iapData.purchaseDataList).Distinct().ToList()
        };
        // Revenue is the plain sum of priceInUsd over the merged list, for example 4.99 + 9.99 =
        // 14.98. It is stored in Global.totalUsdSpentOnIap as well as sent as a property.
        float totalRevenue = 0;
        mergedIapData.purchaseDataList.ForEach(data =>
        {
            totalRevenue += data.priceInUsd;
        });
        Global.totalUsdSpentOnIap = totalRevenue;
        TopicsAndProperties.PropertiesManager.GetInstance().SetPlayerTotalRevenue(Global.totalUsdSpentOnIap);
        TopicsAndProperties.PropertiesManager.GetInstance().SetPlayerTotalConversions(mergedIapData.purchaseDataList.Count);

        // Starts from the local first launch date and keeps it when the cloud record has none.
        string firstLaunchD = Global.FirstLaunchDate;
        DateTime firstLaunch = Convert.ToDateTime(firstLaunchD);
        if (!string.IsNullOrEmpty(pBGameData.firstLaunchDate))
        {
            DateTime L_firstLaunch = Convert.ToDateTime(Global.FirstLaunchDate);
            DateTime C_firstLaunch = Convert.ToDateTime(pBGameData.firstLaunchDate);
            // A positive minute difference means the local date is the later one. For example, a
            // local date five days after the cloud date gives +7200 minutes and keeps the local
            // date; otherwise the cloud date is kept, so the later of the two is reported.
            firstLaunch = ((L_firstLaunch - C_firstLaunch).TotalMinutes > 0) ? L_firstLaunch : C_firstLaunch;
        }

        TopicsAndProperties.PropertiesManager.GetInstance().SetPlayerFirstLaunchDate(firstLaunch.ToString());

        DateTime firstLaunchDate = Convert.ToDateTime(firstLaunch);
        // Age is the count of whole days from the chosen first launch to the server's current
        // time.
        int playerMaxAge = (SessionHandler.instance.CurrentTimeFromServer - firstLaunchDate).Days;
        // Zero or negative ages are reported as 1, so a player on the first day has age 1.
        playerMaxAge = (playerMaxAge <= 0) ? 1 : playerMaxAge;
        TopicsAndProperties.PropertiesManager.GetInstance().SetPlayerMaxAge(playerMaxAge);

        // These counters are summed, not maxed. For example, 3 challenges bought in locally and 5
        // in the cloud report 8.
        int L_totalChallengesBoughtin = Global.totalChallengesBoughtin;
        int C_totalChallengesBoughtin = pBGameData.totalChallengesBoughtin;
        TopicsAndProperties.PropertiesManager.GetInstance().SetPlayerTotalChallengesBoughtIn(L_totalChallengesBoughtin + C_totalChallengesBoughtin);

        int L_challengeCountForAnalytics = Global.challengeCountForAnalytics;
        int C_challengeCountForAnalytics = pBGameData.challengeCountForAnalytics;
        TopicsAndProperties.PropertiesManager.GetInstance().SetPlayerTotalChallengesCleared(L_challengeCountForAnalytics + C_challengeCountForAnalytics);

        TopicsAndProperties.PropertiesManager.GetInstance().SetPlayerTotalSessions(Global.SessionCount + pBGameData.sessionCount);

        // The cloud CityIDStr is parsed as an integer. When parsing fails, the challenge-mode
        // property is not set at all.
        int challengeIDInC;
        bool isChallengeIDParsedForC = int.TryParse(pBGameData.CityIDStr, out challengeIDInC);
        Debug.LogError("==> pBGameData.CityIDStr IS PARSED  : " + isChallengeIDParsedForC);

        if (isChallengeIDParsedForC)
        {
            // Challenge mode counts as active when either the local challenge for the current city
            // is enabled or the cloud entry at the parsed index is enabled.
            TopicsAndProperties.PropertiesManager.GetInstance().SetChallengeModeActive(Global.isChallengeEnabled[Global.cityID] || pBGameData.isChallengeEnabled[challengeIDInC]);
        }

        // Party onboarding and ads viewed come from local values only, with no cloud part.
        TopicsAndProperties.PropertiesManager.GetInstance().SetStatPartyActive(Global.IsPartyBusOnBoardingDone);

        TopicsAndProperties.PropertiesManager.GetInstance().SetTotalAdsViewed(AdManager.TotalAdsViewedCount);

        int L_totalOffersCompleted = Global.totalOffersCompleted;
        int C_totalOffersCompleted = pBGameData.totalOffersCompleted;
        TopicsAndProperties.PropertiesManager.GetInstance().SetTotalOffersCompleted(L_totalOffersCompleted + C_totalOffersCompleted);

        // Uses the latest unlocked level of city 0 minus one and keeps the higher side. For
        // example, local 12 and cloud 9 give 11 and 8, so 11 is reported.
        int L_statPastaLevel = Global.latestLevelUnlocked[0] - 1;
        int C_statPastaLevel = pBGameData.latestLevelUnlockedPerCity[0] - 1;

        TopicsAndProperties.PropertiesManager.GetInstance().SetStatPastaLevel(L_statPastaLevel > C_statPastaLevel ? L_statPastaLevel : C_statPastaLevel);

        // Runs only when there is at least one purchase. The list is sorted by the purchaseTime
        // string and the last entry is reported, so the result follows text order, which matches
        // time order only when the stored format sorts that way.
        if (mergedIapData.purchaseDataList.Count > 0)
        {
            mergedIapData.purchaseDataList = mergedIapData.purchaseDataList.OrderBy(o => o.purchaseTime).ToList();
            string lastPurchasetim = mergedIapData.purchaseDataList[mergedIapData.purchaseDataList.Count - 1].purchaseTime;
            DateTime lastPurchaseTime = Convert.ToDateTime(lastPurchasetim);
            TopicsAndProperties.PropertiesManager.GetInstance().SetLastPurchaseTime(lastPurchaseTime.ToString());
        }

        // The local count of funded party buses is added to the cloud's totalPartiesStarted.
        int L_totalPartiesStarted = Global.noOfPartyBusFunded;
        int C_totalPartiesStarted = pBGameData.totalPartiesStarted;
        TopicsAndProperties.PropertiesManager.GetInstance().SetPlayerTotalPartiesStarted(L_totalPartiesStarted + C_totalPartiesStarted);

        // If exactly one side has a last party start time, that value is sent. If both are empty,
        // nothing is sent. If both are set, the later one is sent, using the same
        // minute-difference test as the first launch date.
        if (string.IsNullOrEmpty(Global.LastPartyStartTime) || string.IsNullOrEmpty(pBGameData.lastPartyStartTime))
        {
            if (string.IsNullOrEmpty(Global.LastPartyStartTime) && !string.IsNullOrEmpty(pBGameData.lastPartyStartTime))
            {
                TopicsAndProperties.PropertiesManager.GetInstance().SetLastPartyStartTime(pBGameData.lastPartyStartTime);
            }
            if (!string.IsNullOrEmpty(Global.LastPartyStartTime) && string.IsNullOrEmpty(pBGameData.lastPartyStartTime))
            {
                TopicsAndProperties.PropertiesManager.GetInstance().SetLastPartyStartTime(Global.LastPartyStartTime);
            }
        }
        else
        {
            DateTime L_lastPartyClaimTime = Convert.ToDateTime(Global.LastPartyStartTime);
            DateTime C_lastPartyClaimTime = Convert.ToDateTime(pBGameData.lastPartyStartTime);
            DateTime lastPartyStartTime = ((L_lastPartyClaimTime - C_lastPartyClaimTime).TotalMinutes > 0) ? L_lastPartyClaimTime : C_lastPartyClaimTime;
            TopicsAndProperties.PropertiesManager.GetInstance().SetLastPartyStartTime(lastPartyStartTime.ToString());
        }

        // Same rule for the last party claim time: a lone value is used, two empty values send
        // nothing, and two values send the later.
        if (string.IsNullOrEmpty(Global.lastPartyClaimTime) || string.IsNullOrEmpty(pBGameData.lastPartyClaimTime))
        {
            if (string.IsNullOrEmpty(Global.lastPartyClaimTime) && !string.IsNullOrEmpty(pBGameData.lastPartyClaimTime))
            {
                TopicsAndProperties.PropertiesManager.GetInstance().SetLastPartyClaimTime(pBGameData.lastPartyClaimTime);
            }
            if (!string.IsNullOrEmpty(Global.lastPartyClaimTime) && string.IsNullOrEmpty(pBGameData.lastPartyClaimTime))
            {
                TopicsAndProperties.PropertiesManager.GetInstance().SetLastPartyClaimTime(Global.lastPartyClaimTime);
            }
        }
        else
        {
            DateTime L_lastPartyClaimTime = Convert.ToDateTime(Global.lastPartyClaimTime);
            DateTime C_lastPartyClaimTime = Convert.ToDateTime(pBGameData.lastPartyClaimTime);
            DateTime lastPartyClaimTime = ((L_lastPartyClaimTime - C_lastPartyClaimTime).TotalMinutes > 0) ? L_lastPartyClaimTime : C_lastPartyClaimTime;
            TopicsAndProperties.PropertiesManager.GetInstance().SetLastPartyClaimTime(lastPartyClaimTime.ToString());
        }
    }

    /// <summary>
    /// Runs at the end of OnClickApply, so it reads Global after the chosen side's data has been
    /// applied.
    /// </summary>
    void SetPropertiesAfterConflictDone()
    {
        int noOfLocationsUnlocked = 0;
        // Counts the true entries in citiesUnlocked; for example, three unlocked cities report 3.
        for (int i = 0; i < Global.citiesUnlocked.Length; i++)
        {
            if (Global.citiesUnlocked[i])
            {
                noOfLocationsUnlocked++;
            }
        }
        TopicsAndProperties.PropertiesManager.GetInstance().SetPlayerTotalLocationsOpened(noOfLocationsUnlocked);

        string firstLaunchD = Global.FirstLaunchDate;
        DateTime firstLaunch = Convert.ToDateTime(firstLaunchD);
        DateTime firstLaunchDate = Convert.ToDateTime(firstLaunch);
        // Same age rule as SetProperties: whole days since the local first launch by server time,
        // raised to 1 when zero or negative. This also keeps the division below from dividing by
        // zero.
        int playerMaxAge = (SessionHandler.instance.CurrentTimeFromServer - firstLaunchDate).Days;
        playerMaxAge = (playerMaxAge <= 0) ? 1 : playerMaxAge;
        // Frequency is sessions per day of age. For example, 30 sessions over 10 days gives 3.0.
        float sessionDirationPerDay = (float)Global.SessionCount / (float)playerMaxAge;
        TopicsAndProperties.PropertiesManager.GetInstance().SetPlayerSessionFrequency(sessionDirationPerDay);
    }

    /// <summary>
    /// This is called on onclick save button which is on the cloudConfirmation screen 
    /// </summary>
    public void OnClickConfirm()
    {
        // Looks at the first field that differs, in the order XP, then gems, then coins, using the
        // flags set by SetResetSyncPopUpForPB.
        ServerDataHandler.instance.soundManagerForSplash.PlayTapSound();
        if (!isCloudXPSame)
        {
            // For Arabic, the localized text is reshaped with ArabicFixer and left-aligned text is
            // switched to right alignment. Other languages get the localized string unchanged.
            if (Global.oldLanguageSelected == "Arabic")
            {
                cloudConfirmationPopUpText.text = ArabicFixer.Fix(Localization.Get("areYouSurePopupText1"), false, false);
                if (cloudConfirmationPopUpText.alignment == TextAnchor.MiddleLeft)
                {
                    cloudConfirmationPopUpText.alignment = TextAnchor.MiddleRight;
                }
            }
            else
            {
                cloudConfirmationPopUpText.text = Localization.Get("areYouSurePopupText1");
            }
            // The confirmation pop-up appears when the chosen side has less XP: device chosen
            // while the cloud is ahead, or cloud chosen while the device is ahead. Any other case
            // applies at once. For example, cloud level 6 against device level 4 with option 2
            // opens the pop-up.
            if (isCloudXPGreater && syncOptionChosen == 2)
            {
                cloudConfirmationPopUp.SetActive(true);
            }
            else if (!isCloudXPGreater && syncOptionChosen == 1)
            {
                cloudConfirmationPopUp.SetActive(true);
            }
            else
            {
                OnClickApply();
            }
        }
        else if (!isCloudGemsSame)
        {
            if (Global.oldLanguageSelected == "Arabic")
            {
                cloudConfirmationPopUpText.text = ArabicFixer.Fix(Localization.Get("areYouSurePopupGemGreaterText"), false, false);
                if (cloudConfirmationPopUpText.alignment == TextAnchor.MiddleLeft)
                {
                    cloudConfirmationPopUpText.alignment = TextAnchor.MiddleRight;
                }
            }
            else
            {
                cloudConfirmationPopUpText.text = Localization.Get("areYouSurePopupGemGreaterText");
            }
            if (isCloudGemsGreater && syncOptionChosen == 2)
            {
                cloudConfirmationPopUp.SetActive(true);
            }
            else if (!isCloudGemsGreater && syncOptionChosen == 1)
            {
                cloudConfirmationPopUp.SetActive(true);
            }
            else
            {
                OnClickApply();
            }
        }
        else
        {
            if (Global.oldLanguageSelected == "Arabic")
            {
                cloudConfirmationPopUpText.text = ArabicFixer.Fix(Localization.Get("areYouSurePopupCoinGreaterText"), false, false);
                if (cloudConfirmationPopUpText.alignment == TextAnchor.MiddleLeft)
                {
                    cloudConfirmationPopUpText.alignment = TextAnchor.MiddleRight;
                }
            }
            else
            {
                cloudConfirmationPopUpText.text = Localization.Get("areYouSurePopupCoinGreaterText");
            }
            if (isCloudCoinsGreater && syncOptionChosen == 2)
            {
                cloudConfirmationPopUp.SetActive(true);
            }
            else if (!isCloudCoinsGreater && syncOptionChosen == 1)
            {
                cloudConfirmationPopUp.SetActive(true);
            }
            else
            {
                OnClickApply();
            }
        }
    }

    /// <summary>
    /// This is called on onclick cancel button which is on the cloudConfirmation screen 
    /// </summary>
    public void OnClickCancel()
    {
        // Only closes the confirmation pop-up. The reset pop-up and the current syncOptionChosen
        // stay as they were.
        ServerDataHandler.instance.soundManagerForSplash.PlayTapSound();
        cloudConfirmationPopUp.SetActive(false);
    }

    /// <summary>
    /// This is called on onclick apply button which is on the resetSync Screen 
    /// </summary>
    public void OnClickApply()
    {
        // Analytics are set from PBManager's cloud record before either branch changes local data,
        // so the merged properties combine pre-choice device values with cloud values.
        SetProperties(Miveria.PBManager.instance.pBGameData);
        ServerDataHandler.instance.soundManagerForSplash.PlayTapSound();
        // Clears the reset-done flag on GooglePlayServices and closes the reset pop-up before the
        // chosen data is applied.
        GooglePlayServices.isResetDone = false;
        GoogleCloudSave.instance.resetSyncPopUp.SetActive(false);

        switch (syncOptionChosen)
        {
            case 1://if we select cloud data then we will parse all data from cloud, set the value in PlayerPref and then Get those value from the PlayerPrefs and set to our game
                conflictDataOptionChosen = "CloudSave";
                // The local data reset with argument false runs before the cloud record is
                // written, so the write lands on freshly reset local data.
                FacebookManager.instance.ResetDataLocalyForMultipleFBAccount(false);
                Debug.Log("WriteCloudPBGameDataToLocal calling from OnClickApply GoogleCloudSave");
                // The whole-game record goes first, then PBManager parses the city data and the
                // remaining data in that order.
                instance.WriteCloudPBGameDataToLocal(dataFromCloud);
                Miveria.PBManager.instance.ParseCityData();
                Miveria.PBManager.instance.ParseAllDataAfterCheckingConflict();
                break;

            case 2: // if we select device data then we will pass the data for mission to cloud through this method
                // Keeping device data queues the mission data for upload, marks the cloud load as
                // done and cancels its timer. It then reloads stars per level from local storage
                // and empties the cloud app-state entries if that object exists.
                conflictDataOptionChosen = "LocalSave";
                MissionSystemManager.SetDataForMissionsOnSelectingDeviceData();
                Debug.Log("MissionSystemManager.SetDataForMissionsOnSelectingDeviceData ()");
                GooglePlayServices.isLoadCalled = true;
                GooglePlayServices.instance.CancelGoogleCloudTimer();
                GooglePlayServices.cloudStatus = "CancelGoogleCloudTimer2";
                Global.LoadStarsAchievedPerLevel();
                if (PBManager.appStateSavedInCloud != null)
                {
                    PBManager.appStateSavedInCloud.entries.Clear();
                }
                break;
        }

        // Whatever was chosen, -1 and every city index from 0 to citiesUnlocked.Length - 1 are
        // queued, locked cities included; the Contains checks keep each key in the list only once.
        // SaveDataTimer drains this list on its next pass.
        if (!Global.listOfKeysToBePushedtoCloud.Contains(-1))
        {
            Global.listOfKeysToBePushedtoCloud.Add(-1);
        }
        for (int i = 0; i < Global.citiesUnlocked.Length; i++)
        {
            if (!Global.listOfKeysToBePushedtoCloud.Contains(i))
            {
                Global.listOfKeysToBePushedtoCloud.Add(i);

            }
        }

        // Sent for either option. With any value other than 1 or 2, neither branch runs, but keys
        // are still queued and the flags below are still set.
        AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.conflict_resolution_gamesave_selected);

        OnClickApplyCalled = true;
        SetPropertiesAfterConflictDone();
    }

    /// <summary>
    /// Resets the values of the three bar on the resetSync pop up screen
    /// </summary>
    /// <param name="cloudGameData">To set the value of cloud data</param>
    public void SetResetSyncPopUpForPB(PBGameData cloudGameData)
    {
        // Kept for OnClickApply, which writes this record locally if the player picks the cloud.
        dataFromCloud = cloudGameData;
        // Both columns start grey, showing that no choice has been made yet.
        cloudData.parentBg.sprite = cloudPopUpGreyImages[0];
        cloudData.xpImage.sprite = cloudPopUpGreyImages[1];
        cloudData.coinsImage.sprite = cloudPopUpGreyImages[2];
        cloudData.gemsImage.sprite = cloudPopUpGreyImages[3];

        cloudData.xpProgressBar.color = greyProgressBar;
        cloudData.coinsProgressBar.color = greyProgressBar;
        cloudData.gemsProgressBar.color = greyProgressBar;

        mobileData.parentBg.sprite = cloudPopUpGreyImages[0];
        mobileData.xpImage.sprite = cloudPopUpGreyImages[1];
        mobileData.coinsImage.sprite = cloudPopUpGreyImages[2];
        mobileData.gemsImage.sprite = cloudPopUpGreyImages[3];

        mobileData.xpProgressBar.color = greyProgressBar;
        mobileData.coinsProgressBar.color = greyProgressBar;
        mobileData.gemsProgressBar.color = greyProgressBar;

        // The device XP target comes from the level table. A level at or past the table length
        // uses the last entry; otherwise entry level - 1 is used. With 10 entries, level 4 reads
        // index 3 and level 12 reads index 9. PlayerExperience.Target is also overwritten here.
        int length = UpgradeManager.playerXP.target.Length;
        if (PlayerExperience.PL >= length)
        {
            PlayerExperience.Target = UpgradeManager.playerXP.target[length - 1];
            mobileData.xp.text = PlayerExperience.PL + " (" + PlayerExperience.PX + "/" + UpgradeManager.playerXP.target[length - 1] + ")";
        }
        else
        {
            PlayerExperience.Target = UpgradeManager.playerXP.target[PlayerExperience.PL - 1];
            mobileData.xp.text = PlayerExperience.PL + " (" + PlayerExperience.PX + "/" + UpgradeManager.playerXP.target[PlayerExperience.PL - 1] + ")";
        }
        mobileData.coins.text = GameManager.TC.ToString();
        mobileData.gems.text = GameManager.TG.ToString();

        // The cloud text uses the target stored in the cloud record, not the local table.
        cloudData.xp.text = cloudGameData.playerLevel + " (" + cloudGameData.playerExperience + "/" + cloudGameData.playerExperienceTarget + ")";
        cloudData.coins.text = cloudGameData.coins.ToString();
        cloudData.gems.text = cloudGameData.gems.ToString();
        // The device is ahead on XP when it has a higher level, or the same level with more XP.
        // Its bar is then full and the cloud bar half full.
        if (PlayerExperience.PL > cloudGameData.playerLevel || (PlayerExperience.PL == cloudGameData.playerLevel && PlayerExperience.PX > cloudGameData.playerExperience))
        {
            mobileData.xpProgressBar.fillAmount = 1;
            cloudData.xpProgressBar.fillAmount = .5f;
            isCloudXPGreater = false;
        }
        else
        {
            // On an exact XP tie, gems and then coins are compared to fill the remaining flags.
            // For example, level 5 and 100 XP on both sides, with 20 gems locally and 30 in the
            // cloud, sets isCloudXPSame, clears isCloudGemsSame and sets isCloudGemsGreater.
            if (PlayerExperience.PL == cloudGameData.playerLevel && PlayerExperience.PX == cloudGameData.playerExperience)
            {
                isCloudXPSame = true;
                if (GameManager.TG > cloudGameData.gems)
                {
                    isCloudGemsGreater = false;
                }
                else
                {
                    if (GameManager.TG == cloudGameData.gems)
                    {
                        isCloudGemsSame = true;
                        if (GameManager.TC > cloudGameData.coins)
                        {
                            isCloudCoinsGreater = false;
                        }
                        else
                        {
                            if (GameManager.TC == cloudGameData.coins)
                            {
                                isCloudCoinsSame = true;
                            }
                            else
                            {
                                isCloudCoinsSame = false;
                            }
                            isCloudCoinsGreater = true;
                        }
                    }
                    else
                    {
                        isCloudGemsSame = false;
                    }
                    isCloudGemsGreater = true;
                }
            }
            else
            {
                isCloudXPSame = false;
            }
            // This branch covers both the cloud being ahead and a tie, and marks cloud XP as
            // greater in both cases. A tie therefore also shows the cloud bar full.
            isCloudXPGreater = true;
            mobileData.xpProgressBar.fillAmount = .5f;
            cloudData.xpProgressBar.fillAmount = 1;
        }

        // The device coin bar is full only when the device has strictly more coins; ties give the
        // full bar to the cloud. The gem bars below follow the same rule.
        if (GameManager.TC > cloudGameData.coins)
        {
            mobileData.coinsProgressBar.fillAmount = 1;
            cloudData.coinsProgressBar.fillAmount = .5f;
        }
        else
        {
            mobileData.coinsProgressBar.fillAmount = .5f;
            cloudData.coinsProgressBar.fillAmount = 1;
        }

        if (GameManager.TG > cloudGameData.gems)
        {
            mobileData.gemsProgressBar.fillAmount = 1;
            cloudData.gemsProgressBar.fillAmount = .5f;
        }
        else
        {
            mobileData.gemsProgressBar.fillAmount = .5f;
            cloudData.gemsProgressBar.fillAmount = 1;
        }

        // The zero checks run after the comparisons and override them. For example, 0 gems on the
        // device empties its gem bar even if the cloud also has 0.
        if (GameManager.TG == 0)
        {
            mobileData.gemsProgressBar.fillAmount = 0;
        }

        if (GameManager.TC == 0)
        {
            mobileData.coinsProgressBar.fillAmount = 0;
        }
        // The device XP bar empties only for the starting state of level 1 with 0 XP; the cloud
        // bar uses the same test further down.
        if (PlayerExperience.PX == 0 && PlayerExperience.PL == 1)
        {
            mobileData.xpProgressBar.fillAmount = 0;
        }

        if (cloudGameData.gems == 0)
        {
            cloudData.gemsProgressBar.fillAmount = 0;
        }

        if (cloudGameData.coins == 0)
        {
            cloudData.coinsProgressBar.fillAmount = 0;
        }

        if (cloudGameData.playerLevel == 1 && cloudGameData.playerExperience == 0)
        {
            cloudData.xpProgressBar.fillAmount = 0;
        }

        // Every fill of the pop-up starts without a selected option.
        ResetCloudDataSyncButton();
    }


    /// <summary>
    /// Resets the radio button on the sync option screen and disable save button
    /// </summary>
    void ResetCloudDataSyncButton()
    {
        // Both radio marks are hidden and confirm button 0 is shown in place of button 1.
        // OnClickSelectSyncOption swaps them once a column is picked.
        resetSyncRadioButton[0].SetActive(false);
        resetSyncRadioButton[1].SetActive(false);
        resetSyncConfirmButton[0].SetActive(true);
        resetSyncConfirmButton[1].SetActive(false);

    }
    /// <summary>
    /// OnClick of either cloud data or device data, change th colors and radio button for checking which option the user wants to save as game data
    /// </summary>
    /// <param name="option">1 is for cloud save data and 2 is for device save data</param>
    public void OnClickSelectSyncOption(int option)
    {
        ServerDataHandler.instance.soundManagerForSplash.PlayTapSound();
        // The option is stored before restyling. A value other than 1 or 2 is still stored and
        // still swaps the confirm buttons, but restyles nothing.
        syncOptionChosen = option;
        resetSyncConfirmButton[0].SetActive(false);
        resetSyncConfirmButton[1].SetActive(true);
        switch (option)
        {
            // Choosing the cloud turns its column blue with green bars, returns the device column
            // to grey and shows radio mark 0.
            case 1:
                cloudData.parentBg.sprite = cloudPopUpBlueImages[0];
                cloudData.xpImage.sprite = cloudPopUpBlueImages[1];
                cloudData.coinsImage.sprite = cloudPopUpBlueImages[2];
                cloudData.gemsImage.sprite = cloudPopUpBlueImages[3];
                cloudData.xpProgressBar.color = greenProgressBar;
                cloudData.coinsProgressBar.color = greenProgressBar;
                cloudData.gemsProgressBar.color = greenProgressBar;

                mobileData.parentBg.sprite = cloudPopUpGreyImages[0];
                mobileData.xpImage.sprite = cloudPopUpGreyImages[1];
                mobileData.coinsImage.sprite = cloudPopUpGreyImages[2];
                mobileData.gemsImage.sprite = cloudPopUpGreyImages[3];

                mobileData.xpProgressBar.color = greyProgressBar;
                mobileData.coinsProgressBar.color = greyProgressBar;
                mobileData.gemsProgressBar.color = greyProgressBar;
                resetSyncRadioButton[0].SetActive(true);
                resetSyncRadioButton[1].SetActive(false);

                break;

            // Choosing the device is the mirror image: device column blue with green bars, cloud
            // column grey, radio mark 1 shown.
            case 2:

                cloudData.parentBg.sprite = cloudPopUpGreyImages[0];
                cloudData.xpImage.sprite = cloudPopUpGreyImages[1];
                cloudData.coinsImage.sprite = cloudPopUpGreyImages[2];
                cloudData.gemsImage.sprite = cloudPopUpGreyImages[3];
                cloudData.xpProgressBar.color = greyProgressBar;
                cloudData.coinsProgressBar.color = greyProgressBar;
                cloudData.gemsProgressBar.color = greyProgressBar;

                mobileData.parentBg.sprite = cloudPopUpBlueImages[0];
                mobileData.xpImage.sprite = cloudPopUpBlueImages[1];
                mobileData.coinsImage.sprite = cloudPopUpBlueImages[2];
                mobileData.gemsImage.sprite = cloudPopUpBlueImages[3];

                mobileData.xpProgressBar.color = greenProgressBar;
                mobileData.coinsProgressBar.color = greenProgressBar;
                mobileData.gemsProgressBar.color = greenProgressBar;
                resetSyncRadioButton[0].SetActive(false);
                resetSyncRadioButton[1].SetActive(true);
                break;
        }
    }


    /// <summary>
    /// To set Global keys from Player Prefs to the cloud city Object
    /// </summary>
    /// <param name="cityIndex">City index for which data need to be saved to cloud</param>
    public void SaveCityDataOnCloud(int cityIndex)
    {
        // Runs before any field below is written into GameData.instance.city or
        // saveCityAfterBubbleTeaForPB.
        GameData.instance.InitializeCity(cityIndex);

        // Indices below 12 fill the city object and 12 upward fill saveCityAfterBubbleTeaForPB.
        // Both get the unlock flag, all-star count, last pop-up level and latest unlocked level
        // from the Global arrays at the same index.
        if (cityIndex < 12)
        {
            GameData.instance.city.isUnlocked = Global.citiesUnlocked[cityIndex];
            GameData.instance.city.allStarLevelsCountPerCity = Global.allStarLevelsCountPerCity[cityIndex];
            GameData.instance.city.lastLevelPopUpShowedPerCity = Global.lastLevelPopUpShowedPerCity[cityIndex];
            GameData.instance.city.unlockedLevels = Global.latestLevelUnlocked[cityIndex];
        }
        else
        {
            GameData.instance.saveCityAfterBubbleTeaForPB.isUnlocked = Global.citiesUnlocked[cityIndex];
            GameData.instance.saveCityAfterBubbleTeaForPB.allStarLevelsCountPerCity = Global.allStarLevelsCountPerCity[cityIndex];
            GameData.instance.saveCityAfterBubbleTeaForPB.lastLevelPopUpShowedPerCity = Global.lastLevelPopUpShowedPerCity[cityIndex];
            GameData.instance.saveCityAfterBubbleTeaForPB.unlockedLevels = Global.latestLevelUnlocked[cityIndex];
        }

        switch (cityIndex)
        {
            case 0:
                // City 0 reads the one-dimensional level arrays and writes into products,
                // appliances and ingredients without sizing them, so those arrays must already be
                // long enough.
                for (int i = 0; i < UpgradeManager.productUpgradeLevel.Length; i++)
                {
                    GameData.instance.city.products[i] = new SaveKitchenProducts();
                    GameData.instance.city.products[i].level = UpgradeManager.productUpgradeLevel[i];
                    GameData.instance.city.products[i].name = UpgradeManager.productUpgradePerCity[cityIndex].productUpgrade[i].productName;
                    // An item counts as unlocked when Global.levelNumber is at least its
                    // unlockLevel. For example, levelNumber 8 against unlockLevel 10 stores false.
                    if (Global.levelNumber >= UpgradeManager.productUpgradePerCity[cityIndex].productUpgrade[i].unlockLevel)
                    {
                        GameData.instance.city.products[i].isUnlocked = true;
                    }
                    else
                    {
                        GameData.instance.city.products[i].isUnlocked = false;
                    }
                }
                for (int i = 0; i < UpgradeManager.applianceUpgradeLevel.Length; i++)
                {
                    GameData.instance.city.appliances[i] = new SaveKitchenAppliances();
                    GameData.instance.city.appliances[i].level = UpgradeManager.applianceUpgradeLevel[i];
                    GameData.instance.city.appliances[i].name = UpgradeManager.applianceUpgradePerCity[cityIndex].applianceUpgrade[i].applianceName;
                    if (Global.levelNumber >= UpgradeManager.applianceUpgradePerCity[cityIndex].applianceUpgrade[i].unlockLevel)
                    {
                        GameData.instance.city.appliances[i].isUnlocked = true;
                    }
                    else
                    {
                        GameData.instance.city.appliances[i].isUnlocked = false;
                    }
                }
                for (int i = 0; i < UpgradeManager.ingredientUpgradeLevel.Length; i++)
                {
                    GameData.instance.city.ingredients[i] = new SaveKitchenIngredients();
                    GameData.instance.city.ingredients[i].level = UpgradeManager.ingredientUpgradeLevel[i];
                    GameData.instance.city.ingredients[i].name = UpgradeManager.ingredientUpgardePerCity[cityIndex].ingredientUpgrade[i].ingredientName;
                    if (Global.levelNumber >= UpgradeManager.ingredientUpgardePerCity[cityIndex].ingredientUpgrade[i].unlockLevel)
                    {
                        GameData.instance.city.ingredients[i].isUnlocked = true;
                    }
                    else
                    {
                        GameData.instance.city.ingredients[i].isUnlocked = false;
                    }
                }
                // Each interior upgrade is stored as a JSON string, which
                // WriteCloudCityDataToLocal turns back into an InteriorUpgrade with FromJson.
                for (int i = 0; i < UpgradeManager.exteriorUpgradePerCity[cityIndex].interiorUpgrade.Length; i++)
                {
                    GameData.instance.city.interiorUpgrade[i] = JsonUtility.ToJson(UpgradeManager.exteriorUpgradePerCity[cityIndex].interiorUpgrade[i]);

                }
                break;
            // Cities 1 to 11 share the two-dimensional newCities arrays and read row cityIndex -
            // 1; for example, city 3 uses row 2. The save arrays are sized by the column count
            // when they are null.
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
            case 11:
                if (GameData.instance.city.products == null)
                {
                    GameData.instance.city.products = new SaveKitchenProducts[UpgradeManager.newCitiesProductUpgradeLevel.GetLength(1)];
                }
                if (GameData.instance.city.appliances == null)
                {
                    GameData.instance.city.appliances = new SaveKitchenAppliances[UpgradeManager.newCitiesApplianceUpgradeLevel.GetLength(1)];
                }
                if (GameData.instance.city.ingredients == null)
                {
                    GameData.instance.city.ingredients = new SaveKitchenIngredients[UpgradeManager.newCitiesIngredientUpgradeLevel.GetLength(1)];
                }
                // When interiorUpgrade was null, this call only allocates it and fills no levels.
                // Products, appliances, ingredients and interior entries are filled only on a call
                // where interiorUpgrade already exists.
                if (GameData.instance.city.interiorUpgrade == null)
                {
                    GameData.instance.city.interiorUpgrade = new string[UpgradeManager.exteriorUpgradePerCity[cityIndex].interiorUpgrade.Length];
                }
                else
                {
                    // Loops over the full column count. Slots past this city's own item count
                    // receive an empty SaveKitchenProducts with no level or name; the appliance
                    // and ingredient loops below do the same.
                    for (int i = 0; i < UpgradeManager.newCitiesProductUpgradeLevel.GetLength(1); i++)
                    {
                        GameData.instance.city.products[i] = new SaveKitchenProducts();
                        if (i < UpgradeManager.productUpgradePerCity[cityIndex].productUpgrade.Length)
                        {
                            GameData.instance.city.products[i].level = UpgradeManager.newCitiesProductUpgradeLevel[cityIndex - 1, i];
                            GameData.instance.city.products[i].name = UpgradeManager.productUpgradePerCity[cityIndex].productUpgrade[i].productName;
                            if (Global.levelNumber >= UpgradeManager.productUpgradePerCity[cityIndex].productUpgrade[i].unlockLevel)
                            {
                                GameData.instance.city.products[i].isUnlocked = true;
                            }
                            else
                            {
                                GameData.instance.city.products[i].isUnlocked = false;
                            }
                        }
                    }
                    for (int i = 0; i < UpgradeManager.newCitiesApplianceUpgradeLevel.GetLength(1); i++)
                    {
                        GameData.instance.city.appliances[i] = new SaveKitchenAppliances();
                        if (i < UpgradeManager.applianceUpgradePerCity[cityIndex].applianceUpgrade.Length)
                        {
                            GameData.instance.city.appliances[i].level = UpgradeManager.newCitiesApplianceUpgradeLevel[cityIndex - 1, i];
                            GameData.instance.city.appliances[i].name = UpgradeManager.applianceUpgradePerCity[cityIndex].applianceUpgrade[i].applianceName;
                            if (Global.levelNumber >= UpgradeManager.applianceUpgradePerCity[cityIndex].applianceUpgrade[i].unlockLevel)
                            {
                                GameData.instance.city.appliances[i].isUnlocked = true;
                            }
                            else
                            {
                                GameData.instance.city.appliances[i].isUnlocked = false;
                            }
                        }
                    }
                    for (int i = 0; i < UpgradeManager.newCitiesIngredientUpgradeLevel.GetLength(1); i++)
                    {
                        GameData.instance.city.ingredients[i] = new SaveKitchenIngredients();
                        if (i < UpgradeManager.ingredientUpgardePerCity[cityIndex].ingredientUpgrade.Length)
                        {
                            GameData.instance.city.ingredients[i].level = UpgradeManager.newCitiesIngredientUpgradeLevel[cityIndex - 1, i];
                            GameData.instance.city.ingredients[i].name = UpgradeManager.ingredientUpgardePerCity[cityIndex].ingredientUpgrade[i].ingredientName;
                            if (Global.levelNumber >= UpgradeManager.ingredientUpgardePerCity[cityIndex].ingredientUpgrade[i].unlockLevel)
                            {
                                GameData.instance.city.ingredients[i].isUnlocked = true;
                            }
                            else
                            {
                                GameData.instance.city.ingredients[i].isUnlocked = false;
                            }
                        }
                    }
                    for (int i = 0; i < UpgradeManager.exteriorUpgradePerCity[cityIndex].interiorUpgrade.Length; i++)
                    {
                        GameData.instance.city.interiorUpgrade[i] = JsonUtility.ToJson(UpgradeManager.exteriorUpgradePerCity[cityIndex].interiorUpgrade[i]);
                    }
                }
                break;
            case 12:
                // Cities 12 to 14 copy their own auto-cooker flags and special-item flag. The
                // start date comes from PlayerPrefs and is empty when nothing was saved. The
                // shared helper then fills the kitchen arrays.
                GameData.instance.saveCityAfterBubbleTeaForPB.isAutoCookerEnabled = Global.isAutoCookerEnabledForAlpine;
                GameData.instance.saveCityAfterBubbleTeaForPB.isAutoCookerPurchased = Global.isAutoCookerPurchasedForAlpine;
                GameData.instance.saveCityAfterBubbleTeaForPB.isAutoCookerUnlocked = Global.isAutoCookerUnlockedForAlpine;
                GameData.instance.saveCityAfterBubbleTeaForPB.startDateAutoCookerAvailable = PlayerPrefs.GetString("startDateAutoCookerAvailableForAlpine", string.Empty);
                GameData.instance.saveCityAfterBubbleTeaForPB.specialItemUnlocked = Global.AlpineBlackForestCakeUnlocked;

                SaveCityDataAfterBubbleTeaInPB_Redundancy(cityIndex);
                break;
            case 13:
                GameData.instance.saveCityAfterBubbleTeaForPB.isAutoCookerEnabled = Global.isAutoCookerEnabledForTapas;
                GameData.instance.saveCityAfterBubbleTeaForPB.isAutoCookerPurchased = Global.isAutoCookerPurchasedForTapas;
                GameData.instance.saveCityAfterBubbleTeaForPB.isAutoCookerUnlocked = Global.isAutoCookerUnlockedForTapas;
                GameData.instance.saveCityAfterBubbleTeaForPB.startDateAutoCookerAvailable = PlayerPrefs.GetString("startDateAutoCookerAvailableForTapas", string.Empty);
                GameData.instance.saveCityAfterBubbleTeaForPB.specialItemUnlocked = Global.IsTapasTresLechesCakeUnlock;

                SaveCityDataAfterBubbleTeaInPB_Redundancy(cityIndex);
                break;
            case 14:
                GameData.instance.saveCityAfterBubbleTeaForPB.isAutoCookerEnabled = Global.isAutoCookerEnabledForSpaceStreet;
                GameData.instance.saveCityAfterBubbleTeaForPB.isAutoCookerPurchased = Global.isAutoCookerPurchasedForSpaceStreet;
                GameData.instance.saveCityAfterBubbleTeaForPB.isAutoCookerUnlocked = Global.isAutoCookerUnlockedForSpaceStreet;
                GameData.instance.saveCityAfterBubbleTeaForPB.startDateAutoCookerAvailable = PlayerPrefs.GetString("startDateAutoCookerAvailableForSpaceStreet", string.Empty);
                GameData.instance.saveCityAfterBubbleTeaForPB.specialItemUnlocked = Global.TessaractChurrosUnlocked;

                SaveCityDataAfterBubbleTeaInPB_Redundancy(cityIndex);
                break;
        }

        // Only the pass where i equals cityIndex does any work, so missions are saved only when
        // cityIndex is below the mission list count.
        for (int i = 0; i < NewMissionManager._newMissionLIst.Count; i++)
        {
            if (i == cityIndex)
            {
                // Same split as above. A null mission array is only allocated on this call and
                // filled on a later one. Each mission written is also saved locally through
                // SaveMissions.
                if (cityIndex >= 12) // 12 13 14 saveCityAfterBubbleTeaForPB
                {
                    if (GameData.instance.saveCityAfterBubbleTeaForPB.cityMissions == null)
                    {
                        GameData.instance.saveCityAfterBubbleTeaForPB.cityMissions = new SaveCityMissions[NewMissionManager._newMissionLIst[i].Length];
                    }
                    else
                    {
                        for (int j = 0; j < NewMissionManager._newMissionLIst[i].Length; j++)
                        {
                            GameData.instance.saveCityAfterBubbleTeaForPB.cityMissions[j] = new SaveCityMissions();
                            GameData.instance.saveCityAfterBubbleTeaForPB.cityMissions[j].isUnlocked = NewMissionManager._newMissionLIst[i][j].isUnlocked;
                            GameData.instance.saveCityAfterBubbleTeaForPB.cityMissions[j].isClaimed = NewMissionManager._newMissionLIst[i][j].isClaimed;
                            GameData.instance.saveCityAfterBubbleTeaForPB.cityMissions[j].name = NewMissionManager._newMissionLIst[i][j].title;
                            SaveMissions(cityIndex, j);
                        }
                    }
                }
                else
                {
                    if (GameData.instance.city.cityMissions == null)
                    {
                        GameData.instance.city.cityMissions = new SaveCityMissions[NewMissionManager._newMissionLIst[i].Length];
                    }
                    else
                    {
                        for (int j = 0; j < NewMissionManager._newMissionLIst[i].Length; j++)
                        {
                            GameData.instance.city.cityMissions[j] = new SaveCityMissions();
                            GameData.instance.city.cityMissions[j].isUnlocked = NewMissionManager._newMissionLIst[i][j].isUnlocked;
                            GameData.instance.city.cityMissions[j].isClaimed = NewMissionManager._newMissionLIst[i][j].isClaimed;
                            GameData.instance.city.cityMissions[j].name = NewMissionManager._newMissionLIst[i][j].title;
                            SaveMissions(cityIndex, j);
                        }
                    }
                }
            }
        }

        // Posted after the city record is filled, with "cityData" as the type and the city index
        // as the key.
        PBManager.instance.PostAppData("cityData", cityIndex.ToString());
    }

    /// <summary>
    /// Fills saveCityAfterBubbleTeaForPB for cities 12 to 14. Missing arrays are allocated first,
    /// then every slot up to the column count is replaced. Row cityIndex - 1 is read, so city 12
    /// uses row 11 and the newCities arrays need at least cityIndex rows.
    /// </summary>
    public void SaveCityDataAfterBubbleTeaInPB_Redundancy(int cityIndex)
    {
        if (GameData.instance.saveCityAfterBubbleTeaForPB.products == null)
        {
            GameData.instance.saveCityAfterBubbleTeaForPB.products = new SaveKitchenProducts[UpgradeManager.newCitiesProductUpgradeLevel.GetLength(1)];
        }
        if (GameData.instance.saveCityAfterBubbleTeaForPB.appliances == null)
        {
            GameData.instance.saveCityAfterBubbleTeaForPB.appliances = new SaveKitchenAppliances[UpgradeManager.newCitiesApplianceUpgradeLevel.GetLength(1)];
        }
        if (GameData.instance.saveCityAfterBubbleTeaForPB.ingredients == null)
        {
            GameData.instance.saveCityAfterBubbleTeaForPB.ingredients = new SaveKitchenIngredients[UpgradeManager.newCitiesIngredientUpgradeLevel.GetLength(1)];
        }
        if (GameData.instance.saveCityAfterBubbleTeaForPB.interiorUpgrade == null)
        {
            GameData.instance.saveCityAfterBubbleTeaForPB.interiorUpgrade = new string[UpgradeManager.exteriorUpgradePerCity[cityIndex].interiorUpgrade.Length];
        }

        // Slots past this city's own item count get an empty object with no level or name. Unlock
        // flags use the same levelNumber against unlockLevel test as the other cities.
        for (int i = 0; i < UpgradeManager.newCitiesProductUpgradeLevel.GetLength(1); i++)
        {
            GameData.instance.saveCityAfterBubbleTeaForPB.products[i] = new SaveKitchenProducts();
            if (i < UpgradeManager.productUpgradePerCity[cityIndex].productUpgrade.Length)
            {
                GameData.instance.saveCityAfterBubbleTeaForPB.products[i].level = UpgradeManager.newCitiesProductUpgradeLevel[cityIndex - 1, i];
                GameData.instance.saveCityAfterBubbleTeaForPB.products[i].name = UpgradeManager.productUpgradePerCity[cityIndex].productUpgrade[i].productName;
                if (Global.levelNumber >= UpgradeManager.productUpgradePerCity[cityIndex].productUpgrade[i].unlockLevel)
                {
                    GameData.instance.saveCityAfterBubbleTeaForPB.products[i].isUnlocked = true;
                }
                else
                {
                    GameData.instance.saveCityAfterBubbleTeaForPB.products[i].isUnlocked = false;
                }
            }
        }
        for (int i = 0; i < UpgradeManager.newCitiesApplianceUpgradeLevel.GetLength(1); i++)
        {
            GameData.instance.saveCityAfterBubbleTeaForPB.appliances[i] = new SaveKitchenAppliances();
            if (i < UpgradeManager.applianceUpgradePerCity[cityIndex].applianceUpgrade.Length)
            {
                GameData.instance.saveCityAfterBubbleTeaForPB.appliances[i].level = UpgradeManager.newCitiesApplianceUpgradeLevel[cityIndex - 1, i];
                GameData.instance.saveCityAfterBubbleTeaForPB.appliances[i].name = UpgradeManager.applianceUpgradePerCity[cityIndex].applianceUpgrade[i].applianceName;
                if (Global.levelNumber >= UpgradeManager.applianceUpgradePerCity[cityIndex].applianceUpgrade[i].unlockLevel)
                {
                    GameData.instance.saveCityAfterBubbleTeaForPB.appliances[i].isUnlocked = true;
                }
                else
                {
                    GameData.instance.saveCityAfterBubbleTeaForPB.appliances[i].isUnlocked = false;
                }
            }
        }
        for (int i = 0; i < UpgradeManager.newCitiesIngredientUpgradeLevel.GetLength(1); i++)
        {
            GameData.instance.saveCityAfterBubbleTeaForPB.ingredients[i] = new SaveKitchenIngredients();
            if (i < UpgradeManager.ingredientUpgardePerCity[cityIndex].ingredientUpgrade.Length)
            {
                GameData.instance.saveCityAfterBubbleTeaForPB.ingredients[i].level = UpgradeManager.newCitiesIngredientUpgradeLevel[cityIndex - 1, i];
                GameData.instance.saveCityAfterBubbleTeaForPB.ingredients[i].name = UpgradeManager.ingredientUpgardePerCity[cityIndex].ingredientUpgrade[i].ingredientName;
                if (Global.levelNumber >= UpgradeManager.ingredientUpgardePerCity[cityIndex].ingredientUpgrade[i].unlockLevel)
                {
                    GameData.instance.saveCityAfterBubbleTeaForPB.ingredients[i].isUnlocked = true;
                }
                else
                {
                    GameData.instance.saveCityAfterBubbleTeaForPB.ingredients[i].isUnlocked = false;
                }
            }
        }

        // Interior upgrades are stored as JSON strings, as for the other cities.
        for (int i = 0; i < UpgradeManager.exteriorUpgradePerCity[cityIndex].interiorUpgrade.Length; i++)
        {
            GameData.instance.saveCityAfterBubbleTeaForPB.interiorUpgrade[i] = JsonUtility.ToJson(UpgradeManager.exteriorUpgradePerCity[cityIndex].interiorUpgrade[i]);
        }

    }


    /// <summary>
    /// This is called for saving the game data on cloud
    /// </summary>
    public void SavePBGameDataToCloud()
    {
        // Array sizes are defined first when GameData is not yet initialized, so the indexed
        // writes below have arrays to write into.
        if (!GameData.isAllGameDataInit)
        {
            GameData.instance.DefineSize();
        }
        // Takes the pBGameData of the GameData component on this GameObject; every write below
        // goes into that record before it is posted.
        gameData.pBGameData = GetComponent<GameData>().pBGameData;
        gameData.pBGameData.coins = GameManager.TC;
        gameData.pBGameData.gems = GameManager.TG;
        gameData.pBGameData.playerExperience = PlayerExperience.PX;
        // The XP target is stored so the cloud column of the conflict pop-up can show level
        // (XP/target) without the local table.
        gameData.pBGameData.playerExperienceTarget = PlayerExperience.Target;
        gameData.pBGameData.playerLevel = PlayerExperience.PL;

        gameData.pBGameData.isAutoCookerUnlockedForPasta = Global.isAutoCookerUnlockedForPasta;
        gameData.pBGameData.isAutoCookerEnabledForPasta = Global.isAutoCookerEnabledForPasta;
        gameData.pBGameData.isAutoCookerPurchased = Global.isAutoCookerPurchased;

        gameData.pBGameData.isAutoCookerEnabledForMaxicon = Global.isAutoCookerEnabledForMaxicon;
        gameData.pBGameData.isAutoCookerUnlockedForMaxicon = Global.isAutoCookerUnlockedForMaxicon;
        gameData.pBGameData.isAutoCookerPurchasedForMaxicon = Global.isAutoCookerPurchasedForMaxicon;

        gameData.pBGameData.isAutoOvenEnabledForBBQ = Global.isAutoOvenEnabledForBBQ;
        gameData.pBGameData.isAutoOvenPurchasedForBBQ = Global.isAutoOvenPurchasedForBBQ;
        gameData.pBGameData.isAutoOvenUnlockedForBBQ = Global.isAutoOvenUnlockedForBBQ;

        gameData.pBGameData.isAutoCookerEnabledForAsian = Global.isAutoCookerEnabledForAsian;
        gameData.pBGameData.isAutoCookerUnlockedForAsian = Global.isAutoCookerUnlockedForAsian;
        gameData.pBGameData.isAutoCookerPurchasedForAsian = Global.isAutoCookerPurchasedForAsian;

        gameData.pBGameData.isAutoCookerEnabledForBreakfast = Global.isAutoCookerEnabledForBreakfast;
        gameData.pBGameData.isAutoCookerPurchasedForBreakFast = Global.isAutoCookerPurchasedForBreakFast;
        gameData.pBGameData.isAutoCookerUnlockedForBreakFast = Global.isAutoCookerUnlockedForBreakFast;

        gameData.pBGameData.isAutoCookerEnabledForIceCream = Global.isAutoCookerEnabledForIceCream;
        gameData.pBGameData.isAutoCookerPurchasedForIceCream = Global.isAutoCookerPurchasedForIceCream;
        gameData.pBGameData.isAutoCookerUnlockedForIceCream = Global.isAutoCookerUnlockedForIceCream;

        gameData.pBGameData.isAutoCookerEnabledForBubbleTea = Global.isAutoCookerEnabledForBubbleTea;
        gameData.pBGameData.isAutoCookerPurchasedForBubbleTea = Global.isAutoCookerPurchasedForBubbleTea;
        gameData.pBGameData.isAutoCookerUnlockedForBubbleTea = Global.isAutoCookerUnlockedForBubbleTea;

        gameData.pBGameData.IsCityUnlockOnboardingDone = Global.IsCityUnlockOnBoardingDone;

        gameData.pBGameData.canShowPitchingSystem = Global.canShowPitchingSystem;
        gameData.pBGameData.isPitchingSystemVariableSet = Global.isPitchingSystemVariableSet;
        gameData.pBGameData.IsStarterPackShown = PitchSystem.IsStarterPackShown;
        gameData.pBGameData.IsPurchasedHigherThanStarterPack = PitchSystem.IsPurchasedHigherThanStarterPack;
        gameData.pBGameData.PurchasedIAP_ID = PitchSystem.PurchasedIAP_ID;
        gameData.pBGameData.IsPurchasedStarterPack = PitchSystem.IsPurchasedStarterPack;
        gameData.pBGameData.CityIDStr = PitchSystem.CityIDStr;
        gameData.pBGameData.IsStarterPackTimerEnded = PitchSystem.IsStarterPackTimerEnded;
        gameData.pBGameData.IsStarterPackTimerStarted = PitchSystem.IsStarterPackTimerStarted;

        // These per-index copies run over the Global array lengths and write into existing
        // cloud-record arrays, which must therefore be at least as long as the Global ones.
        for (int i = 0; i < Global.starsAchievedPerLevel.Length; i++)
        {
            gameData.pBGameData.starsInEachLevel[i] = Global.starsAchievedPerLevel[i];
        }

        gameData.pBGameData.isCollectAllCoinsOnBoardingDone = Global.isCollectAllCoinsOnBoardingDone;

        //special Item
        gameData.pBGameData.IsSpecialItem_1_Unlocked = Global.IsSpecialItem_1_Unlocked;
        gameData.pBGameData.IsSpecialItem_2_Unlocked = Global.IsSpecialItem_2_Unlocked;
        gameData.pBGameData.ChocolateTruffleUnlocked = Global.ChocolateTruffleUnlocked;
        gameData.pBGameData.ChurrosUnlocked = Global.ChurrosUnlocked;
        gameData.pBGameData.DonutUnlocked = Global.DonutUnlocked;
        gameData.pBGameData.BBQKeyLimePieUnlock = Global.BBQKeyLimePieUnlock;
        gameData.pBGameData.asianPuddingUnlocked = Global.AsianPuddingUnlocked;
        gameData.pBGameData.BreakfastDanishPastryUnlock = Global.BreakfastDanishPastryUnlock;

        // A fresh SaveCityAchievements is created for each achievement id, copying the unlocked
        // and claimed flags and the title.
        for (int i = 0; i < CustomAchievementsManager.achIDs.Length; i++)
        {
            gameData.pBGameData.saveCityAchievements[i] = new SaveCityAchievements();
            gameData.pBGameData.saveCityAchievements[i].isUnlocked = CustomAchievementsManager.customAchievements[i].isUnlocked;
            gameData.pBGameData.saveCityAchievements[i].isClaimed = CustomAchievementsManager.customAchievements[i].isClaimed;
            gameData.pBGameData.saveCityAchievements[i].name = CustomAchievementsManager.customAchievements[i].title;
        }
        for (int i = 0; i < Global.latestLevelUnlocked.Length; i++)
        {
            gameData.pBGameData.latestLevelUnlockedPerCity[i] = Global.latestLevelUnlocked[i];

        }
        for (int i = 0; i < Global.citiesUnlocked.Length; i++)
        {
            gameData.pBGameData.citiesUnlocked[i] = Global.citiesUnlocked[i];

        }

        for (int i = 0; i < Global.starsAchievedPerChallangeLevel.Length; i++)
        {
            gameData.pBGameData.starsAchievedPerChallangeLevel[i] = Global.starsAchievedPerChallangeLevel[i];

        }
        for (int i = 0; i < Global.isChallengeEnabled.Length; i++)
        {
            gameData.pBGameData.isChallengeEnabled[i] = Global.isChallengeEnabled[i];

        }
        for (int i = 0; i < Global.isChallangeUnlocked.Length; i++)
        {
            gameData.pBGameData.isChallangeUnlocked[i] = Global.isChallangeUnlocked[i];

        }
        for (int i = 0; i < Global.isChallangeCompleted.Length; i++)
        {
            gameData.pBGameData.isChallangeCompleted[i] = Global.isChallangeCompleted[i];

        }
        for (int i = 0; i < Global.isChallangeRewardClaimed.Length; i++)
        {
            gameData.pBGameData.isChallangeRewardClaimed[i] = Global.isChallangeRewardClaimed[i];

        }
        for (int i = 0; i < Global.latestChallangeLevelUnlocked.Length; i++)
        {
            gameData.pBGameData.latestChallangeLevelUnlocked[i] = Global.latestChallangeLevelUnlocked[i];

        }
        for (int i = 0; i < Global.isChallangedtimerEnd.Length; i++)
        {
            gameData.pBGameData.isChallangeTimerEnd[i] = Global.isChallangedtimerEnd[i];

        }
        for (int i = 0; i < Global.challangeTimer.Length; i++)
        {
            gameData.pBGameData.challangeTimer[i] = Global.challangeTimer[i];

        }
        gameData.pBGameData.challangeElapsedTime = Global.challangeElapsedTime;
        gameData.pBGameData.challangeStartDate = Global.challangeStartDate;
        gameData.pBGameData.challangeStartMonth = Global.challangeStartMonth;
        gameData.pBGameData.challangeStartYear = Global.challangeStartYear;
        gameData.pBGameData.challangeStartTime = Global.challangeStartTime;
        gameData.pBGameData.challengeFirstTime = Global.ChallengeFirstTime;
        gameData.pBGameData.roundRobinIndexForChallenge = Global.RoundRobinIndexForChallenge;
        gameData.pBGameData.CookiesUnlocked = Global.CookiesUnlocked;
        gameData.pBGameData.CupCakeUnlocked = Global.CupCakeUnlocked;
        gameData.pBGameData.cherryTartUnlocked = Global.FishAndChipsCherryTratUnlock;
        gameData.pBGameData.CakePopUnlocked = Global.CakePopUnlock;
        gameData.pBGameData.FortuneCookiesUnlocked = Global.BubbleTeaFortuneCookiesUnlock;
        gameData.pBGameData.isFBLaunchedOnce = FacebookManager.launchedOnce;
        gameData.pBGameData.isTwitterFollowed = StoreMenuState.isTwitterFollowed;
        gameData.pBGameData.twitterFollowedPopShown = StoreMenuState.twitterFollowedPopShown;
        gameData.pBGameData.isFBLikedOnce = StoreMenuState.isFBPageLiked;
        gameData.pBGameData.fbLikePopShown = StoreMenuState.fbLikePopShown;
        gameData.pBGameData.isExteriorUpgradeOnBoardingDone = Global.isExteriorUpgradeOnBoardingDone;

        // Auto-cooker start times come from PlayerPrefs and are empty strings when nothing was
        // saved under those keys.
        gameData.pBGameData.startDateAutoCookerAvailableForPasta = PlayerPrefs.GetString("startDateAutoCookerTimer", string.Empty);
        gameData.pBGameData.startDateAutoCookerAvailableForTexMex = PlayerPrefs.GetString("startDateAutoCookerTimerTexMex", string.Empty);
        gameData.pBGameData.startDateAutoOvenAvailableForBBQ = PlayerPrefs.GetString("startDateAutoOvenTimerBBQ", string.Empty);
        gameData.pBGameData.startDateAutoCookerAvailableForAsian = PlayerPrefs.GetString("startDateAutoCookerTimerAsian", string.Empty);
        gameData.pBGameData.startDateAutoCookerAvailableForIceCream = PlayerPrefs.GetString("startDateAutoCookerAvailableForIceCream", string.Empty);
        gameData.pBGameData.startDateAutoCookerAvailableForBubbleTea = PlayerPrefs.GetString("startDateAutoCookerAvailableForBubbleTea", string.Empty);
        // Timers are copied only when the record already has a dailyBonusTimer array, after
        // reloading the daily bonus from storage. Only slots that are already non-null in the
        // record are overwritten.
        if (gameData.pBGameData.dailyBonusTimer != null)
        {
            Global.LoadDailyBonus();
            for (int i = 0; i < Global.dailyBonusTimer.Length; i++)
            {
                if (gameData.pBGameData.dailyBonusTimer[i] != null)
                {
                    gameData.pBGameData.dailyBonusTimer[i] = Global.dailyBonusTimer[i];
                }

            }
        }
        gameData.pBGameData.isRewardGivenForDataLoss = Global.isRewardGivenForDataLoss;
        gameData.pBGameData.playerTypePB = InAppPurchaseScript.typeOfPayer;
        gameData.pBGameData.offerBuyCounterDuringChineseEventPB = ChineseNewYearEvent.OfferBuyCounterDuringChineseEvent;
        gameData.pBGameData.noOfPurchasesDonePB = Global.noOfPurchasesDone;
        gameData.pBGameData.sessionCount = Global.SessionCount;
        gameData.pBGameData.challengeCountForAnalytics = Global.challengeCountForAnalytics;
        gameData.pBGameData.totalOffersCompleted = Global.totalOffersCompleted;
        gameData.pBGameData.statPastaLevel = Global.statPastaLevel;
        gameData.pBGameData.totalPartiesStarted = Global.totalPartiesStarted;
        gameData.pBGameData.iapData = CompleteProject.Purchaser.IapData;
        gameData.pBGameData.lastPartyStartTime = Global.LastPartyStartTime;
        gameData.pBGameData.lastPartyClaimTime = Global.lastPartyClaimTime;
        gameData.pBGameData.totalUsdSpentOnIap = Global.totalUsdSpentOnIap;

        // Posted under "appData" with key "-1", the same -1 that marks the whole-game record in
        // the upload queue.
        PBManager.instance.PostAppData("appData", "-1");
    }

    /// <summary>
    /// To write to local all city data from cloud and save those data to player prefs
    /// </summary>
    /// <param name="cityData">City data</param>
    /// <param name="cityIndex">City index for which data is written to local</param>
    public void WriteCloudCityDataToLocal(SaveCityForPB cityData, int cityIndex)
    {
        // A null city record changes nothing, and the city is not marked as loaded from the cloud.
        if (cityData != null)
        {
            Global.allStarLevelsCountPerCity[cityIndex] = cityData.allStarLevelsCountPerCity;
            Global.lastLevelPopUpShowedPerCity[cityIndex] = cityData.lastLevelPopUpShowedPerCity;
            switch (cityIndex)
            {
                case 0:// Restaurant
                    // City 0 has no null checks, so the cloud record must carry entries for every
                    // local product, appliance and ingredient.
                    for (int i = 0; i < UpgradeManager.productUpgradeLevel.Length; i++)
                    {
                        UpgradeManager.productUpgradeLevel[i] = cityData.products[i].level;
                    }
                    for (int i = 0; i < UpgradeManager.applianceUpgradeLevel.Length; i++)
                    {
                        UpgradeManager.applianceUpgradeLevel[i] = cityData.appliances[i].level;
                    }

                    // A level above 0 on appliance 2 marks the upgrade-screen onboarding as done.
                    if (UpgradeManager.applianceUpgradeLevel[2] > 0)
                    {
                        Global.isUpgradeScreenOnBoardingDone = true;
                    }

                    for (int i = 0; i < UpgradeManager.ingredientUpgradeLevel.Length; i++)
                    {
                        UpgradeManager.ingredientUpgradeLevel[i] = cityData.ingredients[i].level;
                    }

                    // Interior upgrades are rebuilt from their JSON strings, replacing the local
                    // objects.
                    for (int i = 0; i < UpgradeManager.exteriorUpgradePerCity[cityIndex].interiorUpgrade.Length; i++)
                    {
                        UpgradeManager.exteriorUpgradePerCity[cityIndex].interiorUpgrade[i] = JsonUtility.FromJson<InteriorUpgrade>(cityData.interiorUpgrade[i]);

                    }
                    break;
                case 1://Tex Mex
                case 2://Street Fare
                case 3://Italian
                case 4://Island
                case 5://Chinese
                case 6://Urban
                case 7://Country
                case 8://Soccer Party
                case 9://Marine BlueWater
                case 10://Ice Cream
                case 11://Ski Lodge
                    // For cities 1 to 11, a level is copied only when the index lies inside this
                    // city's own list and the cloud entry exists; otherwise the local level stays.
                    // For example, city 4 writes row 3.
                    for (int i = 0; i < UpgradeManager.newCitiesProductUpgradeLevel.GetLength(1); i++)
                    {
                        if (i < UpgradeManager.productUpgradePerCity[cityIndex].productUpgrade.Length && cityData.products != null && cityData.products[i] != null)
                        {
                            UpgradeManager.newCitiesProductUpgradeLevel[cityIndex - 1, i] = cityData.products[i].level;
                        }
                    }
                    for (int i = 0; i < UpgradeManager.newCitiesApplianceUpgradeLevel.GetLength(1); i++)
                    {
                        if (i < UpgradeManager.applianceUpgradePerCity[cityIndex].applianceUpgrade.Length && cityData.appliances != null && cityData.appliances[i] != null)
                        {
                            UpgradeManager.newCitiesApplianceUpgradeLevel[cityIndex - 1, i] = cityData.appliances[i].level;
                        }
                    }
                    for (int i = 0; i < UpgradeManager.newCitiesIngredientUpgradeLevel.GetLength(1); i++)
                    {
                        if (i < UpgradeManager.ingredientUpgardePerCity[cityIndex].ingredientUpgrade.Length && cityData.ingredients != null && cityData.ingredients[i] != null)
                        {
                            UpgradeManager.newCitiesIngredientUpgradeLevel[cityIndex - 1, i] = cityData.ingredients[i].level;
                        }
                    }

                    for (int i = 0; i < UpgradeManager.exteriorUpgradePerCity[cityIndex].interiorUpgrade.Length; i++)
                    {
                        // A null cloud interior entry leaves the local interior upgrade untouched.
                        if (cityData.interiorUpgrade != null && cityData.interiorUpgrade[i] != null)
                        {
                            var interiorUpgrade = UpgradeManager.exteriorUpgradePerCity[cityIndex].interiorUpgrade[i];
                            UpgradeManager.exteriorUpgradePerCity[cityIndex].interiorUpgrade[i] = JsonUtility.FromJson<InteriorUpgrade>(cityData.interiorUpgrade[i]);
                            if (cityIndex == 13)
                            {
                                for (int j = 0; j < interiorUpgrade.upgradeCostCoins.Length; j++)
                                {
                                    UpgradeManager.exteriorUpgradePerCity[cityIndex].interiorUpgrade[i].upgradeCostCoins[j] = interiorUpgrade.upgradeCostCoins[j];
                                }
                                var str = JsonUtility.ToJson(UpgradeManager.exteriorUpgradePerCity[cityIndex].interiorUpgrade[i]);
                                UpgradeManager.exteriorUpgradePerCity[cityIndex].interiorUpgrade[i] = JsonUtility.FromJson<InteriorUpgrade>(str);
                            }
                        }

                    }
                    break;
            }
            // Only the list at cityIndex is touched. Unlocked or claimed missions get their
            // progress set to the target so they show as complete, and every mission is saved,
            // including those with no cloud entry.
            for (int i = 0; i < NewMissionManager._newMissionLIst.Count; i++)
            {

                if (i == cityIndex)
                {
                    for (int j = 0; j < NewMissionManager._newMissionLIst[i].Length; j++)
                    {
                        if (cityData.cityMissions != null && cityData.cityMissions[j] != null)
                        {
                            NewMissionManager._newMissionLIst[i][j].isUnlocked = cityData.cityMissions[j].isUnlocked;
                            NewMissionManager._newMissionLIst[i][j].isClaimed = cityData.cityMissions[j].isClaimed;
                            if (NewMissionManager._newMissionLIst[i][j].isUnlocked || NewMissionManager._newMissionLIst[i][j].isClaimed)
                            {
                                NewMissionManager._newMissionLIst[i][j].currentProgress = NewMissionManager._newMissionLIst[i][j].targetProgress;
                            }
                        }
                        SaveMissions(cityIndex, j);
                    }
                }
            }
            // Upgrade levels are persisted, then the city is flagged as loaded from the cloud and
            // that flag is saved.
            UpgradeManager.SaveUpgradeLevel();
            Global.isCityDataLoadedFromCloud[cityIndex] = true;
            Global.SaveIsCityDataLoadedFromCloud();
        }
    }

    /// <summary>
    /// To write to local all city data from cloud and save those data to player prefs
    /// </summary>
    /// <param name="cityData">City data</param>
    /// <param name="cityIndex">City index for which data is written to local</param>
    public void WriteCloudCityAfterBubbleTeaDataToLocal(SaveCityAfterBubbleTeaForPB cityData, int cityIndex)
    {
        // Same null rule as WriteCloudCityDataToLocal: a null record changes nothing and leaves
        // the loaded flag unset.
        if (cityData != null)
        {
            Global.allStarLevelsCountPerCity[cityIndex] = cityData.allStarLevelsCountPerCity;
            Global.lastLevelPopUpShowedPerCity[cityIndex] = cityData.lastLevelPopUpShowedPerCity;
            switch (cityIndex)
            {
                case 12://Alpine
                case 13://Tapas
                case 14://Space
                    // Same guarded copy as cities 1 to 11, reading rows 11 to 13 of the newCities
                    // arrays.
                    for (int i = 0; i < UpgradeManager.newCitiesProductUpgradeLevel.GetLength(1); i++)
                    {
                        if (i < UpgradeManager.productUpgradePerCity[cityIndex].productUpgrade.Length && cityData.products != null && cityData.products[i] != null)
                        {
                            UpgradeManager.newCitiesProductUpgradeLevel[cityIndex - 1, i] = cityData.products[i].level;
                        }
                    }
                    for (int i = 0; i < UpgradeManager.newCitiesApplianceUpgradeLevel.GetLength(1); i++)
                    {
                        if (i < UpgradeManager.applianceUpgradePerCity[cityIndex].applianceUpgrade.Length && cityData.appliances != null && cityData.appliances[i] != null)
                        {
                            UpgradeManager.newCitiesApplianceUpgradeLevel[cityIndex - 1, i] = cityData.appliances[i].level;
                        }
                    }
                    for (int i = 0; i < UpgradeManager.newCitiesIngredientUpgradeLevel.GetLength(1); i++)
                    {
                        if (i < UpgradeManager.ingredientUpgardePerCity[cityIndex].ingredientUpgrade.Length && cityData.ingredients != null && cityData.ingredients[i] != null)
                        {
                            UpgradeManager.newCitiesIngredientUpgradeLevel[cityIndex - 1, i] = cityData.ingredients[i].level;
                        }
                    }

                    for (int i = 0; i < UpgradeManager.exteriorUpgradePerCity[cityIndex].interiorUpgrade.Length; i++)
                    {
                        if (cityData.interiorUpgrade != null && cityData.interiorUpgrade[i] != null)
                        {
                            var interiorUpgrade = UpgradeManager.exteriorUpgradePerCity[cityIndex].interiorUpgrade[i];
                            UpgradeManager.exteriorUpgradePerCity[cityIndex].interiorUpgrade[i] = JsonUtility.FromJson<InteriorUpgrade>(cityData.interiorUpgrade[i]);

                            // For city 13, the cloud interior entry replaces the local one except
                            // for upgradeCostCoins, which is copied back from the local object
                            // saved just before. The entry is then serialized and parsed again,
                            // leaving a freshly built object in the array; the cloud cost array
                            // must be at least as long as the local one.
                            if (cityIndex == 13)
                            {
                                for (int j = 0; j < interiorUpgrade.upgradeCostCoins.Length; j++)
                                {
                                    UpgradeManager.exteriorUpgradePerCity[cityIndex].interiorUpgrade[i].upgradeCostCoins[j] = interiorUpgrade.upgradeCostCoins[j];
                                }
                                var str = JsonUtility.ToJson(UpgradeManager.exteriorUpgradePerCity[cityIndex].interiorUpgrade[i]);
                                UpgradeManager.exteriorUpgradePerCity[cityIndex].interiorUpgrade[i] = JsonUtility.FromJson<InteriorUpgrade>(str);
                            }
                        }

                    }
                    break;
            }

            // Per-city auto-cooker flags and the special item come straight from the record. The
            // start date is written only when non-empty, so an empty cloud value keeps the local
            // PlayerPrefs value; missions are then restored.
            switch (cityIndex)
            {
                case 12:
                    Global.isAutoCookerEnabledForAlpine = cityData.isAutoCookerEnabled;
                    Global.isAutoCookerPurchasedForAlpine = cityData.isAutoCookerPurchased;
                    Global.isAutoCookerUnlockedForAlpine = cityData.isAutoCookerUnlocked;

                    if (!cityData.startDateAutoCookerAvailable.Equals(string.Empty))
                    {
                        PlayerPrefs.SetString("startDateAutoCookerAvailableForAlpine", cityData.startDateAutoCookerAvailable);
                    }
                    Global.AlpineBlackForestCakeUnlocked = cityData.specialItemUnlocked;
                    PopulateMissionsFromCloudAfterBubbleTea(cityIndex, cityData);

                    break;
                case 13://Tapas
                    Global.isAutoCookerEnabledForTapas = cityData.isAutoCookerEnabled;
                    Global.isAutoCookerPurchasedForTapas = cityData.isAutoCookerPurchased;
                    Global.isAutoCookerUnlockedForTapas = cityData.isAutoCookerUnlocked;

                    if (!cityData.startDateAutoCookerAvailable.Equals(string.Empty))
                    {
                        PlayerPrefs.SetString("startDateAutoCookerAvailableForTapas", cityData.startDateAutoCookerAvailable);
                    }
                    Global.IsTapasTresLechesCakeUnlock = cityData.specialItemUnlocked;
                    PopulateMissionsFromCloudAfterBubbleTea(cityIndex, cityData);
                    break;
                case 14:
                    Global.isAutoCookerEnabledForSpaceStreet = cityData.isAutoCookerEnabled;
                    Global.isAutoCookerPurchasedForSpaceStreet = cityData.isAutoCookerPurchased;
                    Global.isAutoCookerUnlockedForSpaceStreet = cityData.isAutoCookerUnlocked;

                    if (!cityData.startDateAutoCookerAvailable.Equals(string.Empty))
                    {
                        PlayerPrefs.SetString("startDateAutoCookerAvailableForSpaceStreet", cityData.startDateAutoCookerAvailable);
                    }
                    Global.TessaractChurrosUnlocked = cityData.specialItemUnlocked;
                    PopulateMissionsFromCloudAfterBubbleTea(cityIndex, cityData);
                    break;
            }
            UpgradeManager.SaveUpgradeLevel();
            Global.isCityDataLoadedFromCloud[cityIndex] = true;
            Global.SaveIsCityDataLoadedFromCloud();
        }
    }

    /// <summary>
    /// Same mission rule as WriteCloudCityDataToLocal: cloud flags are copied where present,
    /// unlocked or claimed missions get full progress, and every mission at cityIndex is saved.
    /// </summary>
    void PopulateMissionsFromCloudAfterBubbleTea(int cityIndex, SaveCityAfterBubbleTeaForPB cityData)
    {
        for (int j = 0; j < NewMissionManager._newMissionLIst[cityIndex].Length; j++)
        {
            if (cityData.cityMissions != null && cityData.cityMissions[j] != null)
            {
                NewMissionManager._newMissionLIst[cityIndex][j].isUnlocked = cityData.cityMissions[j].isUnlocked;
                NewMissionManager._newMissionLIst[cityIndex][j].isClaimed = cityData.cityMissions[j].isClaimed;
                if (NewMissionManager._newMissionLIst[cityIndex][j].isUnlocked || NewMissionManager._newMissionLIst[cityIndex][j].isClaimed)
                {
                    NewMissionManager._newMissionLIst[cityIndex][j].currentProgress = NewMissionManager._newMissionLIst[cityIndex][j].targetProgress;
                }
            }
            SaveMissions(cityIndex, j);

        }
    }

    /// <summary>
    /// To write to local all PBGameData from cloud and save those data to player prefs
    /// </summary>
    public void WriteCloudPBGameDataToLocal(PBGameData allGameData)
    {
        // Clears the no-save flag on GooglePlayServices before any cloud values are applied.
        GooglePlayServices.userClickNoSave = false;

        GameManager.TC = allGameData.coins;
        GameManager.TG = allGameData.gems;
        PlayerExperience.PX = allGameData.playerExperience;
        PlayerExperience.Target = allGameData.playerExperienceTarget;
        // A level of 0 or less from the cloud is raised to 1.
        if (allGameData.playerLevel > 0)
        {
            PlayerExperience.PL = allGameData.playerLevel;
        }
        else
        {
            PlayerExperience.PL = 1;
        }
        // Any exception in the achievement loop abandons the rest of the loop and skips
        // SaveAchievements without logging anything.
        try
        {
            for (int i = 0; i < CustomAchievementsManager.noOfAchievements; i++)
            {
                if (allGameData.saveCityAchievements != null && allGameData.saveCityAchievements[i] != null)
                {
                    CustomAchievementsManager.customAchievements[i].isUnlocked = allGameData.saveCityAchievements[i].isUnlocked;
                    CustomAchievementsManager.customAchievements[i].isClaimed = allGameData.saveCityAchievements[i].isClaimed;
                    // Any achievement the cloud marks as unlocked also marks the cooking-start and
                    // welcome onboarding as done.
                    if (!Global.isLetsStartCookingOnBoardingDone || !Global.isWelcomingOnBoardingDone)
                    {
                        if (CustomAchievementsManager.customAchievements[i].isUnlocked)
                        {
                            Global.isLetsStartCookingOnBoardingDone = true;
                            Global.isWelcomingOnBoardingDone = true;
                        }
                    }
                }
                // Unlocked or claimed achievements get full progress, including entries that had
                // no cloud data.
                if (CustomAchievementsManager.customAchievements[i].isUnlocked || CustomAchievementsManager.customAchievements[i].isClaimed)
                {
                    CustomAchievementsManager.customAchievements[i].currentProgress = CustomAchievementsManager.customAchievements[i].targetProgress;
                }
            }
            SaveAchievements();
        }
        catch (Exception)
        {
        }
        // Fresh data (0 coins, 0 gems, 0 XP, level 1) opens the demo level unless it was already
        // completed.
        if (GameManager.TC == 0 && GameManager.TG == 0 && PlayerExperience.PX == 0 && PlayerExperience.PL == 1)
        {
            if (!Global.IsDemoLevelCompleted)
            {
                ServerDataHandler.OpenDemoLevel = true;
            }
            else
            {
                ServerDataHandler.OpenDemoLevel = false;
            }

        }
        else
        {
            ServerDataHandler.OpenDemoLevel = false;
        }

        // This check also assigns OpenDemoLevel in every branch. After it, the demo opens only
        // when the welcome onboarding is not done and the demo level is not completed.
        if (!Global.isWelcomingOnBoardingDone)
        {
            if (!Global.IsDemoLevelCompleted)
            {
                ServerDataHandler.OpenDemoLevel = true;
            }
            else
            {
                ServerDataHandler.OpenDemoLevel = false;
            }
        }
        else
        {
            ServerDataHandler.OpenDemoLevel = false;
        }
        // Any level above 1 closes the demo and marks it completed, whatever the checks above
        // decided.
        if (PlayerExperience.PL > 1)
        {
            ServerDataHandler.OpenDemoLevel = false;
            Global.IsDemoLevelCompleted = true;
        }

        // From level 3, with the starter pack timer not ended and no offer available, the offer
        // trigger time is set to the device's current time.
        if (PlayerExperience.PL >= 3 && !PitchSystem.IsStarterPackTimerEnded && !PitchSystem.IsOfferAvailable)
        {
            Global.OfferTriggerTime = System.DateTime.Now.ToString();
        }

        if (PlayerExperience.PL >= 7)
        {
            Global.isCruiseRoyaleOnBoardingDone = true;
        }

        Global.isAutoCookerUnlockedForPasta = allGameData.isAutoCookerUnlockedForPasta;
        Global.isAutoCookerEnabledForPasta = allGameData.isAutoCookerEnabledForPasta;
        Global.isAutoCookerPurchased = allGameData.isAutoCookerPurchased;

        Global.isAutoCookerEnabledForMaxicon = allGameData.isAutoCookerEnabledForMaxicon;
        Global.isAutoCookerUnlockedForMaxicon = allGameData.isAutoCookerUnlockedForMaxicon;
        Global.isAutoCookerPurchasedForMaxicon = allGameData.isAutoCookerPurchasedForMaxicon;

        Global.isAutoOvenEnabledForBBQ = allGameData.isAutoOvenEnabledForBBQ;
        Global.isAutoOvenPurchasedForBBQ = allGameData.isAutoOvenPurchasedForBBQ;
        Global.isAutoOvenUnlockedForBBQ = allGameData.isAutoOvenUnlockedForBBQ;

        Global.isAutoCookerEnabledForAsian = allGameData.isAutoCookerEnabledForAsian;
        Global.isAutoCookerUnlockedForAsian = allGameData.isAutoCookerUnlockedForAsian;
        Global.isAutoCookerPurchasedForAsian = allGameData.isAutoCookerPurchasedForAsian;

        Global.isAutoCookerEnabledForBreakfast = allGameData.isAutoCookerEnabledForBreakfast;
        Global.isAutoCookerPurchasedForBreakFast = allGameData.isAutoCookerPurchasedForBreakFast;
        Global.isAutoCookerUnlockedForBreakFast = allGameData.isAutoCookerUnlockedForBreakFast;

        Global.isAutoCookerEnabledForIceCream = allGameData.isAutoCookerEnabledForIceCream;
        Global.isAutoCookerPurchasedForIceCream = allGameData.isAutoCookerPurchasedForIceCream;
        Global.isAutoCookerUnlockedForIceCream = allGameData.isAutoCookerUnlockedForIceCream;

        Global.isAutoCookerEnabledForBubbleTea = allGameData.isAutoCookerEnabledForBubbleTea;
        Global.isAutoCookerPurchasedForBubbleTea = allGameData.isAutoCookerPurchasedForBubbleTea;
        Global.isAutoCookerUnlockedForBubbleTea = allGameData.isAutoCookerUnlockedForBubbleTea;

        /* for special item */
        if (allGameData != null)
        {
            Global.CookiesUnlocked = allGameData.CookiesUnlocked;
            Global.CupCakeUnlocked = allGameData.CupCakeUnlocked;
            Global.FishAndChipsCherryTratUnlock = allGameData.cherryTartUnlocked;
            Global.CakePopUnlock = allGameData.CakePopUnlocked;
            Global.BubbleTeaFortuneCookiesUnlock = allGameData.FortuneCookiesUnlocked;
        }
        Global.canShowPitchingSystem = allGameData.canShowPitchingSystem;
        Global.isPitchingSystemVariableSet = allGameData.isPitchingSystemVariableSet;

        PitchSystem.IsStarterPackShown = allGameData.IsStarterPackShown;
        PitchSystem.IsPurchasedHigherThanStarterPack = allGameData.IsPurchasedHigherThanStarterPack;
        PitchSystem.PurchasedIAP_ID = allGameData.PurchasedIAP_ID;
        PitchSystem.IsPurchasedStarterPack = allGameData.IsPurchasedStarterPack;
        PitchSystem.CityIDStr = allGameData.CityIDStr;
        PitchSystem.IsStarterPackTimerEnded = allGameData.IsStarterPackTimerEnded;
        PitchSystem.IsStarterPackTimerStarted = allGameData.IsStarterPackTimerStarted;

        // Stars per level take the higher side, so the cloud never lowers local progress. For
        // example, local 2 and cloud 3 give 3, while local 3 and cloud 1 stay 3.
        try
        {
            for (int i = 0; i < Global.starsAchievedPerLevel.Length; i++)
            {
                if (allGameData.starsInEachLevel != null)
                {
                    if (allGameData.starsInEachLevel[i] > Global.starsAchievedPerLevel[i])
                    {
                        Global.starsAchievedPerLevel[i] = allGameData.starsInEachLevel[i];
                    }
                }
            }
        }
        catch (System.Exception e)
        {
            Debug.Log(" &&&&&&&& Exception In starsAchievedPerLevel write to local");
            Debug.Log("######### Catched:\t" + e.Message);
        }

        Global.isCollectAllCoinsOnBoardingDone = allGameData.isCollectAllCoinsOnBoardingDone;

        //Special Item
        Global.IsSpecialItem_1_Unlocked = allGameData.IsSpecialItem_1_Unlocked;
        Global.IsSpecialItem_2_Unlocked = allGameData.IsSpecialItem_2_Unlocked;
        Global.ChocolateTruffleUnlocked = allGameData.ChocolateTruffleUnlocked;
        Global.ChurrosUnlocked = allGameData.ChurrosUnlocked;
        Global.DonutUnlocked = allGameData.DonutUnlocked;
        Global.AsianPuddingUnlocked = allGameData.asianPuddingUnlocked;
        Global.BBQKeyLimePieUnlock = allGameData.BBQKeyLimePieUnlock;
        Global.BreakfastDanishPastryUnlock = allGameData.BreakfastDanishPastryUnlock;
        Global.IsCityUnlockOnBoardingDone = allGameData.IsCityUnlockOnboardingDone;

        // Latest levels and unlocked cities are copied whole when the cloud array exists. An
        // exception, such as a shorter cloud array, stops the copy partway, keeping the indices
        // already written.
        try
        {
            if (allGameData.latestLevelUnlockedPerCity != null)
            {
                for (int i = 0; i < Global.latestLevelUnlocked.Length; i++)
                {
                    Global.latestLevelUnlocked[i] = allGameData.latestLevelUnlockedPerCity[i];
                }
            }
        }
        catch (System.Exception)
        {
        }

        try
        {
            if (allGameData.citiesUnlocked != null)
            {
                for (int i = 0; i < Global.citiesUnlocked.Length; i++)
                {
                    Global.citiesUnlocked[i] = allGameData.citiesUnlocked[i];
                }
            }
        }
        catch (System.Exception)
        {
        }

        for (int j = 0; j < Global.citiesUnlocked.Length; j++)
        {
            if (Global.citiesUnlocked[j])
            {
                // Each unlocked city owns the star slice from j * totalLevelsPerCity[j] onward.
                // For example, j = 2 with 40 levels per city reads levels 80 to 119. Ratings 1 to
                // 3 count as accessed levels.
                int multiplyWith = j * Global.totalLevelsPerCity[j];
                int starCount = 0, starCount2 = 0, starCount1 = 0, starCount0 = 0, levelAccessCount = 0;
                for (int i = multiplyWith; i < (multiplyWith + Global.totalLevelsPerCity[j]); i++)
                {
                    switch (Global.starsAchievedPerLevel[i])
                    {
                        case 3:
                            starCount++;
                            levelAccessCount++;
                            break;
                        case 2:
                            starCount2++;
                            levelAccessCount++;
                            break;
                        case 1:
                            starCount1++;
                            levelAccessCount++;
                            break;
                        case 0:
                            starCount0++;
                            break;
                    }
                }

                // Items are unlocked from the number of levels in this city with at least one
                // star.
                CustSupport.UnlockItemsAccordingToLevelProgressionPerCity(j, levelAccessCount);

                // Daily bonus = default + rate for 1 star × 1-star levels + rate for 2 stars ×
                // 2-star levels + rate for 3 stars × 3-star levels. For example, default 100,
                // rates 5/10/20 and counts 4/3/2 give 100 + 20 + 30 + 40 = 190.
                Global.dailyBonusAmount[j] = CitySelectionState.defaultDailyBonusAmount[j] + CitySelectionState.dailyBonusAmountBasedOnStarsAchieved[j, 1] * starCount1 +
                    CitySelectionState.dailyBonusAmountBasedOnStarsAchieved[j, 2] * starCount2 +
                    CitySelectionState.dailyBonusAmountBasedOnStarsAchieved[j, 3] * starCount;

                // The cloud timer is restored only when the bonus is above the default and the
                // cloud value is non-empty, and it is then saved for that city.
                if (Global.dailyBonusAmount[j] > CitySelectionState.defaultDailyBonusAmount[j])
                {
                    try
                    {
                        if (allGameData.dailyBonusTimer != null)
                        {
                            if (allGameData.dailyBonusTimer[j] != null && !string.IsNullOrEmpty(allGameData.dailyBonusTimer[j]))
                            {
                                Global.dailyBonusTimer[j] = allGameData.dailyBonusTimer[j];
                                Global.SaveDailyBonus(j);
                            }
                        }
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
        }

        // The data-loss reward flag can only change from false to the cloud value; a local true is
        // kept.
        if (!Global.isRewardGivenForDataLoss)
        {
            Global.isRewardGivenForDataLoss = allGameData.isRewardGivenForDataLoss;
        }
        // City details and current levels are saved here, before the challenge arrays are
        // overwritten; SaveCityDetails runs once more further down.
        Global.SaveCityDetails();
        Global.SaveCurrentLevelOfCities();

        // Each challenge array is copied in its own try block, so a failure in one leaves the
        // others copied.
        try
        {
            if (allGameData.starsAchievedPerChallangeLevel != null)
            {
                for (int i = 0; i < Global.starsAchievedPerChallangeLevel.Length; i++)
                {
                    Global.starsAchievedPerChallangeLevel[i] = allGameData.starsAchievedPerChallangeLevel[i];

                }
            }
        }
        catch (System.Exception)
        {
        }

        try
        {
            if (allGameData.isChallangeUnlocked != null)
            {
                for (int i = 0; i < Global.isChallangeUnlocked.Length; i++)
                {
                    Global.isChallangeUnlocked[i] = allGameData.isChallangeUnlocked[i];
                }
            }
        }
        catch (System.Exception)
        {
        }
        try
        {
            if (allGameData.isChallengeEnabled != null)
            {
                for (int i = 0; i < Global.isChallengeEnabled.Length; i++)
                {
                    Global.isChallengeEnabled[i] = allGameData.isChallengeEnabled[i];
                }
            }
        }
        catch (System.Exception)
        {
        }
        try
        {
            if (allGameData.isChallangeCompleted != null)
            {
                for (int i = 0; i < Global.isChallangeCompleted.Length; i++)
                {
                    Global.isChallangeCompleted[i] = allGameData.isChallangeCompleted[i];
                }
            }
        }
        catch (System.Exception)
        {
        }
        try
        {
            if (allGameData.isChallangeRewardClaimed != null)
            {
                for (int i = 0; i < Global.isChallangeRewardClaimed.Length; i++)
                {
                    Global.isChallangeRewardClaimed[i] = allGameData.isChallangeRewardClaimed[i];
                }
            }
        }
        catch (Exception ex)
        {
            Debug.Log("###############isChallangeRewardClaimed Exc:\t" + ex.Message);
        }
        try
        {
            if (allGameData.latestChallangeLevelUnlocked != null)
            {
                for (int i = 0; i < Global.latestChallangeLevelUnlocked.Length; i++)
                {
                    Global.latestChallangeLevelUnlocked[i] = allGameData.latestChallangeLevelUnlocked[i];
                }
            }
        }
        catch (Exception exc)
        {
            Debug.Log("###############latestChallangeLevelUnlocked Exc:\t" + exc.Message);
        }
        try
        {
            if (allGameData.isChallangeTimerEnd != null)
            {
                for (int i = 0; i < Global.isChallangedtimerEnd.Length; i++)
                {
                    Global.isChallangedtimerEnd[i] = allGameData.isChallangeTimerEnd[i];
                }
            }
        }
        catch (Exception e)
        {
            Debug.Log("###############isChallangedtimerEnd Exc:\t" + e.Message);
        }

        // An unlocked city 1 marks the city-unlock onboarding as done.
        if (Global.citiesUnlocked[1])
        {
            Global.IsCityUnlockOnBoardingDone = true;
        }

        Global.ChallengeFirstTime = allGameData.challengeFirstTime;

        // Picks the first index whose challenge is enabled or unlocked, for example index 2 when
        // only that entry is set. The search runs only when the cloud record had
        // isChallengeEnabled.
        int currentChallengeEnabled = -1;
        if (allGameData.isChallengeEnabled != null)
        {
            for (int i = 0; i < Global.isChallengeEnabled.Length; i++)
            {
                if (Global.isChallengeEnabled[i] || Global.isChallangeUnlocked[i])
                {
                    currentChallengeEnabled = i;
                    break;
                }
            }
        }

        if (currentChallengeEnabled > 7)
        {
            currentChallengeEnabled = -1; // to default guard agains NFB city
        }

        // The local pick is applied first. The server's city then overrides it when set, when its
        // challenge is not completed and when that city is unlocked.
        if (currentChallengeEnabled != -1)
        {
            Global.cityIDForEnableChallenge = currentChallengeEnabled;
            Global.preCityIDForEnableChallenge = Global.cityIDForEnableChallenge;
        }
        if (Global.cityIDForEnableChallengeOnServer != -1 && !Global.isChallangeCompleted[Global.cityIDForEnableChallengeOnServer] && Global.citiesUnlocked[Global.cityIDForEnableChallengeOnServer])
        {
            Global.cityIDForEnableChallenge = Global.cityIDForEnableChallengeOnServer;
            Global.preCityIDForEnableChallenge = Global.cityIDForEnableChallenge;
        }

        Global.RoundRobinIndexForChallenge = allGameData.roundRobinIndexForChallenge;
        FacebookManager.launchedOnce = allGameData.isFBLaunchedOnce;
        StoreMenuState.isTwitterFollowed = allGameData.isTwitterFollowed;
        StoreMenuState.twitterFollowedPopShown = allGameData.twitterFollowedPopShown;
        StoreMenuState.isFBPageLiked = allGameData.isFBLikedOnce;
        StoreMenuState.fbLikePopShown = allGameData.fbLikePopShown;
        Global.isExteriorUpgradeOnBoardingDone = allGameData.isExteriorUpgradeOnBoardingDone;
        // Auto-cooker start times are written only when non-empty, so an empty cloud value keeps
        // the existing PlayerPrefs value.
        if (!allGameData.startDateAutoCookerAvailableForPasta.Equals(string.Empty))
        {
            PlayerPrefs.SetString("startDateAutoCookerTimer", allGameData.startDateAutoCookerAvailableForPasta);
        }
        if (!allGameData.startDateAutoCookerAvailableForTexMex.Equals(string.Empty))
        {
            PlayerPrefs.SetString("startDateAutoCookerTimerTexMex", allGameData.startDateAutoCookerAvailableForTexMex);
        }
        if (!allGameData.startDateAutoOvenAvailableForBBQ.Equals(string.Empty))
        {
            PlayerPrefs.SetString("startDateAutoOvenTimerBBQ", allGameData.startDateAutoOvenAvailableForBBQ);
        }
        if (!allGameData.startDateAutoCookerAvailableForAsian.Equals(string.Empty))
        {
            PlayerPrefs.SetString("startDateAutoCookerTimerAsian", allGameData.startDateAutoCookerAvailableForAsian);
        }
        if (!allGameData.startDateAutoCookerAvailableForIceCream.Equals(string.Empty))
        {
            PlayerPrefs.SetString("startDateAutoCookerAvailableForIceCream", allGameData.startDateAutoCookerAvailableForIceCream);
        }
        if (!allGameData.startDateAutoCookerAvailableForBubbleTea.Equals(string.Empty))
        {
            PlayerPrefs.SetString("startDateAutoCookerAvailableForBubbleTea", allGameData.startDateAutoCookerAvailableForBubbleTea);
        }

        // Persists the challenge dates, timers, stars and city details that were just taken from
        // the cloud.
        Global.SaveDate();
        Global.SaveTime();
        Global.SaveMonth();
        Global.SaveYear();
        Global.SaveChallangeTimer();
        Global.SaveChallengeCityDetails();
        Global.SaveStarsAchievedPerLevel();
        Global.SaveCityDetails();
        Global.SaveChallangeStarsAchievedPerLevel();

        // The current menu state is re-entered so it redraws with the new values. On the pause
        // menu, only the treasury and player experience are recalculated.
        if (MenuSystem.instance != null)
        {
            if (!MenuSystem.instance.CurrentStateID.Equals(StateID.PauseMenuState))
            {
                MenuSystem.instance.CurrentState.OnEnter();
            }
            else
            {
                if (MainMenuState.instance != null)
                {
                    MainMenuState.instance.UpdateTreasury();
                }
                PlayerExperience.CalculatePlayerExperience();
            }
        }
        InAppPurchaseScript.typeOfPayer = gameData.pBGameData.playerTypePB;
        ChineseNewYearEvent.OfferBuyCounterDuringChineseEvent = allGameData.offerBuyCounterDuringChineseEventPB;
        // Analytics counters and IAP data are replaced by the cloud values outright. SetProperties
        // sums or merges them for analytics instead.
        Global.SessionCount = allGameData.sessionCount;
        Global.challengeCountForAnalytics = allGameData.challengeCountForAnalytics;
        Global.totalOffersCompleted = allGameData.totalOffersCompleted;
        Global.statPastaLevel = allGameData.statPastaLevel;
        Global.totalPartiesStarted = allGameData.totalPartiesStarted;
        CompleteProject.Purchaser.IapData = allGameData.iapData;
        Global.LastPartyStartTime = allGameData.lastPartyStartTime;
        Global.lastPartyClaimTime = allGameData.lastPartyClaimTime;
        Global.totalUsdSpentOnIap = allGameData.totalUsdSpentOnIap;
    }

    /// <summary>
    /// Passes the city index and the mission index straight to NewMissionManager in that order.
    /// </summary>
    public void SaveMissions(int j, int i)
    {
        NewMissionManager.SaveMissions(j, i);
    }

    private void SaveAchievements()
    {
        // Writes one isUnlocked, isClaimed and currentProgress key per achievement index, with the
        // index appended to each key name.
        for (int i = 0; i < CustomAchievementsManager.noOfAchievements; i++)
        {
            PlayerPrefsX.SetBool("isUnlocked" + i, CustomAchievementsManager.customAchievements[i].isUnlocked);
            PlayerPrefsX.SetBool("isClaimed" + i, CustomAchievementsManager.customAchievements[i].isClaimed);
            PlayerPrefs.SetInt("currentProgress" + i, CustomAchievementsManager.customAchievements[i].currentProgress);
        }
    }
    /// <summary>
    /// Runs for the life of the object, one pass per key batch, with saveDataTimeInterval seconds
    /// between passes.
    /// </summary>
    IEnumerator SaveDataTimer()
    {

        while (true)
        {
            // Suspends until at least one key is queued.
            yield return new WaitUntil(() => Global.listOfKeysToBePushedtoCloud.Count > 0);
            // While Global reports that not all data has been pushed, every unlocked city and -1
            // are queued first.
            if (!Global.IsAllDataPushedToPB)
            {
                PushAllDataToPB();
            }
            // Nothing is pushed during gameplay or when no MenuSystem exists; the pass then only
            // waits the interval and checks again.
            if (MenuSystem.instance != null && MenuSystem.instance.CurrentStateID != StateID.InGameState)
            {
                // Count is read on each iteration, so keys added while the loop runs are also
                // processed in this pass.
                for (int i = 0; i < Global.listOfKeysToBePushedtoCloud.Count; i++)
                {
                    if (MenuSystem.instance != null)
                    {
                        // After a device-data choice, the sync-in-progress pop-up and its parent
                        // are shown while keys are pushed.
                        if (syncOptionChosen == 2 || MenuSystem.instance.syncOptionChosen == 2)
                        {
                            if (MenuSystem.instance != null && !MenuSystem.instance.dataSyncInProgressPopUp.activeSelf)
                            {
                                MenuSystem.instance.dataSyncInProgressPopUp.transform.parent.gameObject.SetActive(true);
                                MenuSystem.instance.dataSyncInProgressPopUp.SetActive(true);
                            }
                        }
                    }
                    // Each key is pushed only while a connection is present: -1 builds and posts
                    // the whole-game record, and any other key posts that city's record.
                    if (MenuSystem.CheckInternetConnection())
                    {
                        if (Global.listOfKeysToBePushedtoCloud[i].Equals(-1))
                        {
                            SavePBGameDataToCloud();
                        }
                        else
                        {
                            SaveCityDataOnCloud(Global.listOfKeysToBePushedtoCloud[i]);
                        }
                    }
                    // A PBManager error, a lost connection or the skip-maintenance flag hides the
                    // sync pop-up if it is showing.
                    if (Miveria.PBManager.isPBError || !MenuSystem.CheckInternetConnection() || Global.skipMaintenance)
                    {
                        if (MenuSystem.instance != null)
                        {
                            if (MenuSystem.instance.dataSyncInProgressPopUp.activeSelf)
                            {
                                MenuSystem.instance.dataSyncInProgressPopUp.transform.parent.gameObject.SetActive(false);
                                MenuSystem.instance.dataSyncInProgressPopUp.SetActive(false);
                            }
                        }
                    }
                }
                isAllDataPushed = true;
                if (MenuSystem.instance != null)
                {
                    // After a device-data choice, the pop-up is closed and both choice fields go
                    // back to -1, so later passes no longer show it.
                    if (syncOptionChosen == 2 || MenuSystem.instance.syncOptionChosen == 2)
                    {
                        MenuSystem.instance.dataSyncInProgressPopUp.SetActive(false);
                        MenuSystem.instance.dataSyncInProgressPopUp.transform.parent.gameObject.SetActive(false);
                        syncOptionChosen = -1;
                        MenuSystem.instance.syncOptionChosen = -1;
                    }
                }
                // Everything is posted to the cloud, and the pass waits until PBManager's save
                // flag is false before moving on.
                Miveria.PBManager.instance.PostAllKeyDictionaryToCloud();
                yield return new WaitUntil(() => Miveria.PBManager.saveDataCalled.Equals(false));
            }
            yield return new WaitForSeconds(saveDataTimeInterval);
        }
    }

    /// <summary>
    /// This method ensures all keys are pushed to Cloud
    /// </summary>
    void PushAllDataToPB()
    {

        // Queues every unlocked city and then -1, skipping keys already present.
        for (int i = 0; i < Global.citiesUnlocked.Length; i++)
        {
            if (Global.citiesUnlocked[i] && !Global.listOfKeysToBePushedtoCloud.Contains(i))
            {
                Global.listOfKeysToBePushedtoCloud.Add(i);
            }
        }
        if (!Global.listOfKeysToBePushedtoCloud.Contains(-1))
        {
            Global.listOfKeysToBePushedtoCloud.Add(-1);
        }
    }


    #endregion


    [HideInInspector]
    public static List<ISavedGameMetadata> saveGameList = new List<ISavedGameMetadata>();
}
