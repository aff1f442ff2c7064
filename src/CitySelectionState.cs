/*
 * Drives the city map menu screen, reading and writing most of its progress data through static
 * Global fields and shared singleton managers. Awake runs once per scene load: it loads the saved
 * progress into Global and reports the unlocked city count and challenge state as player
 * properties. Each time the state is entered, OnEnter restores the selected city and scrolls the
 * map grid. It then pays one-off rewards, starts daily rewards or onboarding, works out level and
 * challenge completion, and shows banners, offers and discounts. Two coroutines pan the map grid
 * with DOTween for the bubble tea and space street onboarding tours, locking back navigation while
 * the grid moves.
 */
using Miveria;
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.Purchasing;
using Facebook.Unity;

/// <summary>
/// Controls State for the City Selection Screen.
/// Keeps track and Displays Data for all 
/// Global.cities
/// </summary>
public partial class CitySelectionState : MenuState
{

    /// <summary>
    /// Shown by CheckForConverterTimerEnd once the coin-to-gem converter timer has ended and the
    /// banner has not yet been seen; its AudioSource plays its clip once when shown.
    /// </summary>
    public GameObject partyBusBanner;
    public Image partyBusRewardCameRefTruckImg;
    /// <summary>
    /// Indexed by Global.partyBusLevel, so with the default size of 6 that level must stay between
    /// 0 and 5.
    /// </summary>
    public Sprite[] cityMapTruckSprite = new Sprite[6];
    /// <summary>
    /// These three flag arrays each hold 24 entries, one per city index, matching the 24 entries of
    /// cityNames.
    /// </summary>
    public bool[] isDailyBonustimerstarted = new bool[24];
    public bool[] isDailyBonustimerRunning = new bool[24];
    public bool[] isDailyBonustimerEnd = new bool[24];
    public CoinToGemConverter cointogemconverter;
    public GameObject CityMapScreenCanvas;
    public bool CanHideCityselection;
    public GameObject SeasonalEventAnnouncementPopUp;
    public GameObject dataLossRewardPopUp;
    public Text dataLossRewardGemsText;
    public GameObject freshUserGemRewardPopup;
    public GameObject customerSupportPopup;

    #region One to Twenty Four Onboarding
    public GameObject onboardingTapforsale;

    public UiLocalize underConstructiontext;
    public UiLocalize newQuestAvailableText;

    /// <summary>
    /// Backing field for the instance property; Awake stores the first instance created, and the
    /// getter searches the scene if it is still null.
    /// </summary>
    private static CitySelectionState _instance;

    /// <summary>
    /// Localization keys, one slot per city index, 24 in all.
    /// </summary>
    private string[] unlockPopUpText =
    {
        string.Empty, "moreChLvlToGo", "authFromMexStreet", "hotChocoGoodness", "sandwichStDesc", "orientalStreetDesc", "BBQStreetDesc",
        "breakfastStreetDesc", "waffleStreetDesc", "icecreamStreetDesc", "bubbleteaStreetDesc", "fishAndChipsStreetDesc", "bratwurstStreetDesc", "tapasStreetDesc", "spaceStreetDesc",
        "city16StreetDesc","city17StreetDesc","city18StreetDesc","city19StreetDesc","city20StreetDesc","city21StreetDesc","city22StreetDesc","city23StreetDesc","city24StreetDesc"
    };

    /// <summary>
    /// Localization keys indexed by city ID; indices 14 through 23 all hold the same key.
    /// </summary>
    public string[] cityNames = {
        "pastaStreet",
        "pizzaStreet",
        "texMexStreet",
        "bakerStreet",
        "sandwichStreet",
        "orientalStreet",
        "bbqStreet",
        "breakfastStreet",
        "waffleStreet",
        "icecreamStreet",
        "bubbleteaStreet",
        "fishAndChipsStreet",
        "bratwurststreet",
        "tapasStreet",
        "spaceStreet",
        "spaceStreet",
        "spaceStreet",
        "spaceStreet",
        "spaceStreet",
        "spaceStreet",
        "spaceStreet",
        "spaceStreet",
        "spaceStreet",
        "spaceStreet"
    };

    /// <summary>
    /// Holds the same 24 keys in the same order as cityNames.
    /// </summary>
    private string[] cityKeys = {
        "pastaStreet",
        "pizzaStreet",
        "texMexStreet",
        "bakerStreet",
        "sandwichStreet",
        "orientalStreet",
        "bbqStreet",
        "breakfastStreet",
        "waffleStreet",
        "icecreamStreet",
        "bubbleteaStreet",
        "fishAndChipsStreet",
        "bratwurststreet",
        "tapasStreet",
        "spaceStreet",
        "spaceStreet",
        "spaceStreet",
        "spaceStreet",
        "spaceStreet",
        "spaceStreet",
        "spaceStreet",
        "spaceStreet",
        "spaceStreet",
        "spaceStreet"
    };

    /// <summary>
    /// Eleven city indices kept in the listed order, which is not ascending (6 comes right after
    /// 1).
    /// </summary>
    private int[] citiesEligibleForChallengeArray =
    {
        0,1,6,2,3,4,5,7,8,9,10
    };

    /// <summary>
    /// Starts at -1, the same sentinel Global.cityIDForEnableChallenge uses for no active
    /// challenge.
    /// </summary>
    int cityIndexForChallenge = -1;
    public Text[] cruiseRoyaltext;

    public GameObject foodonboarding;
    public GameObject foodonboardingText;

    public UnityEngine.UI.Button missionButton;
    public GameObject[] bubbleTeaOnboardingCityMap;
    // Bubbletea unlock OnBoarding
    public bool isbubbleTeaOnboardingEnabled = false;

    // SpaceStreet OnBoarding
    public bool isSpaceStreetOnBoardingEnabled = false;

    /// <summary>
    /// ScreenTour moves the grid for half of this value and waits for 0.75 and 0.5 of it; with 2
    /// seconds, each move takes 1s, the first wait is 1.5s and the second 1s.
    /// </summary>
    public float tourTime;
    /// <summary>
    /// Used the same way by ScreenTour2: a move over half the value, then a wait of 0.75 of it.
    /// </summary>
    public float tourTime2;
    /// <summary>
    /// Map content whose local X decides which part of the city map is visible; OnEnter and both
    /// tours set it.
    /// </summary>
    public GameObject gridPos;
    /// <summary>
    /// Disabled while a tour drives the grid, so that player drags do not fight the tween.
    /// </summary>
    public ScrollRect screenScroll;
    private bool OnboardingbubbleCallOnce = false;
    [HideInInspector]
    public bool OnboardingSpaceCallOnce = false;
    #endregion

    #region  Class Memeber variables
    public bool isChallangedtimerstarted;
    public bool isChallangedtimerRunning;

    /// <summary>
    /// Lazy singleton accessor; before Awake has run, it falls back to a scene search.
    /// </summary>
    public static CitySelectionState instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<CitySelectionState>();
            }

            return _instance;
        }
    }

    public Cities[] cities;
    public Cities tutorialCity;
    public GameObject citySelectionObj;
    public GameObject menuHUD;
    public GameObject mainMenuScreen;
    public GameObject cityNotUnlockedPopUp;
    public GameObject loadingBarFull;
    public GameObject loadingScreen;
    public GameObject syncSuccess;
    public GameObject loginPopup;
    public Image loadingSlider;
    public StatScreenIngredientImage[] statScreenIngredientImage;
    public GameObject[] upgradeButtons;
    public Stat stats;

    public string[] statInfoTexts;

    public Text dailyBonusOnBoardingText;
    public Text syncSuccessText;

    public GameObject fortuneWheel;
    public Image cruiseRoyaleShipImage;
    public GameObject cruiseRoyalePlayButton;
    public GameObject cruiseRoyaleLockButton;
    public Camera mainCamera;
    private bool isAudioOn;

    public Text downloadPopupHeader;
    public GameObject fortuneWheelGameObject;
    public GameObject cruiseRoyalShip;
    /// <summary>
    /// Static, so every instance of this state shares the same selected city state.
    /// </summary>
    private static CityStateID cityState;

    /// <summary>
    /// Each assignment calls ChangeCity, even when the value does not change.
    /// </summary>
    public CityStateID cityStateID
    {
        get
        {
            return cityState;
        }
        set
        {
            cityState = value;
            ChangeCity(cityState);
        }
    }

    private int exitValue;
    /// <summary>
    /// Allocated in Awake with 24 slots, one per city.
    /// </summary>
    private int[] levelUnlockCount;

    public CityUnlockInfoObjects cityUnlockInfoObjects;

    #endregion

    #region properties
    public Sprite cityAvailableLockImage;
    public GameObject storeOkButton;
    public GameObject ChallangeModeFineshPopup;

    #endregion
    public GameObject downloadCityPopup;
    public Text downloadCityNameText;
    public GameObject noInternetDownloadCityPopup;
    public GameObject internetDownloadCityPopup;

    public Sprite[] coloredCitySprites;
    public Sprite coloredCasinoShip;

    public GameObject allLevelsCompletedPopUp;
    public GameObject[] allLevelsCompletePopUpStars;
    public Text allLevelsCompletePopUpText;
    public int storeID;
    public Animator allLevelCompletePopUpPizzaGirlAnimator;
    public Animator allLevelCompletePopUpPizzaBoyAnimator;

    public NotificationManager notificationManager;
    public FbFriendUI fbFriendUI;
    /// <summary>
    /// Static, so the gplay_login analytics event fires only once per app run, not on every
    /// OnEnter.
    /// </summary>
    private static bool isGplayEventFired = false;
    private static bool isFifteenDayRewardChecked = false;
    public GameObject welcomeBackRewardPopUp;
    public static bool isChallengeTimerEnd = false;
    public GameObject carnivalAnouncementTimerButton;
    public GameObject carnivalAnouncementTimerPopup;
    public Text carnivalAnouncementTimerText;
    public Text carnivalAnouncementTimerTextForPopup;
    public Text cityNotImplementedName;
    public Text cityNotImplementedDesc;
    public GameObject cruiseRoyaleInfoPopUp;
    public Text cruiseRoyaleUnlockInfo;
    public GameObject forSaleDiscountTag;
    public UiLocalize discountTagOffText;
    public GameObject cityUnlockPopUpDiscountTimerObject;
    public Text cityUnlockPopUpDiscountTimer;
    public Text cityUnlockPopUpDiscountCoinAmount;
    public Text cityUnlockPopUpDiscountGemAmount;
    public GameObject questCallout;
    public GameObject cityMapAchievementButton;
    public ThanksGivingEvent thanksGivingEvent;

    private System.DateTime startDateCarnivalAnnouncement;
    private System.DateTime endDateCarnivalAnnouncement;
    public bool canShowAnnouncementTimer = false;
    private string downloadAbleSize;
    public GameObject challengeRewardPopup;
    public Text challengeRewardCoinText;
    public Text challengeRewardGemText;

    public UiLocalize menuHUDCoinOfferLabel;
    public UiLocalize menuHUDGemOfferLabel;
    public UiLocalize thanksgivingBestValue;
    public UiLocalize cyberMondayBestValue;
    public UiLocalize christmasOfferBestValue;
    public UiLocalize chineseOfferBestValue;

    public static bool isPlayButtonClicked = false;

    public NewChallengeCities newChallengeCities;

    public GameObject loadingScreenForWritingData;
    public GameObject offerButton;
    public GameObject city15RewardScreen;

    /// <summary>
    /// Set the first time the discount UI is shown, so ShowLocationDiscount starts the timer
    /// coroutine only once per instance.
    /// </summary>
    private bool isLocationDiscountUI;
    private bool back;
    public static bool challengeOfflinePopupActive;
    private IEnumerator dailyBonusCoroutine;
    private int numberOfCitiesUnlocked;
    private bool ischeckforSpaceStreetOnBoarding;
    #region Methods

    /// <summary>
    /// Run this function when the Scene Loads. 
    /// </summary>
    void Awake()
    {
        // Keeps the first registered instance if a getter call or another object already set it.
        if (_instance == null)
        {
            _instance = this;
        }


        // Keeps Unity from calling this behaviour's per-frame methods until OnEnter sets enabled
        // back to true.
        enabled = false;

        stateID = StateID.CitySelectionState;
        levelUnlockCount = new int[24];

        // These loads must come before the counting below, which reads Global.citiesUnlocked and
        // the challenge arrays.
        Global.LoadStarsAchievedPerLevel();
        Global.LoadCityDetails();
        Global.LoadDailyBonus();
        Global.LoadChallangeTimer();
        Global.LoadLevelBonusIndex();
        Global.LoadChallangedtimerEnd();
        Global.LoadIsCityDataLoadedFromCloud();

        // Counts the true entries; for example, unlocked flags {true, true, false, ...} give 2.
        int city = 0;
        for (int unlockedCity = 0; unlockedCity < Global.citiesUnlocked.Length; unlockedCity++)
        {
            if (Global.citiesUnlocked[unlockedCity])
            {
                city++;
            }
        }
        TopicsAndProperties.PropertiesManager.GetInstance().SetPlayerTotalLocationsOpened(city);

        // Challenge mode counts as active only when the challenge city is both enabled and
        // unlocked.
        if (Global.cityIDForEnableChallenge != -1)
        {
            TopicsAndProperties.PropertiesManager.GetInstance().SetChallengeModeActive(Global.isChallengeEnabled[Global.cityIDForEnableChallenge] && Global.isChallangeUnlocked[Global.cityIDForEnableChallenge]);
        }
        else
        {
            TopicsAndProperties.PropertiesManager.GetInstance().SetChallengeModeActive(false);
        }


        if (Global.cityIDForEnableChallenge != -1)
        {
            Global.LoadChallangeStarsAchievedPerLevel();
            // The challenge levels of each city form a block of totalChallengeLevelsPerCity
            // entries; for city 3 with 10 levels, the block is indices 30 to 39.
            int challengeCurrentCityFirstLevel = Global.cityIDForEnableChallenge * Global.totalChallengeLevelsPerCity[Global.cityIDForEnableChallenge];

            int challengeLastLevel = challengeCurrentCityFirstLevel + Global.totalChallengeLevelsPerCity[Global.cityIDForEnableChallenge];
            int count = 0;

            for (int index = challengeCurrentCityFirstLevel; index < challengeLastLevel; index++)
            {
                if (Global.starsAchievedPerChallangeLevel[index] > 0)
                {
                    count++;
                }
            }
            TopicsAndProperties.PropertiesManager.GetInstance().SetChallengeModeClearance(count);
        }
        else
        {
            TopicsAndProperties.PropertiesManager.GetInstance().SetChallengeModeClearance(0);
        }
    }

    // Use this for initialization
    void Start()
    {
        // The level-up popup or the Facebook like popup is shown only while the daily reward popup
        // is hidden, so two popups never stack here.
        if (!DailyRewardSystem.instance.dailyRewardPopUp.activeSelf)
        {
            if (Global.isPlayerLevelUp)
            {
                StartCoroutine(MainMenuState.instance.ShowPlayerLevelUp());
            }
            else
            {
                FacebookManager.instance.CheckFacebookLikedPopup();
            }
        }

        // Passes the current challenge city, while OnEnter later passes -1.
        LocalizeChallangeText(Global.cityIDForEnableChallenge);
    }

    /// <summary>
    /// Counts cleared levels the same way Awake does and pays the challenge reward once, then turns
    /// the challenge off. The reset to -1 at the end keeps the reward from being paid again.
    /// </summary>
    private void CheckChallengeCompleted()
    {
        if (Global.cityIDForEnableChallenge != -1)
        {
            Global.LoadChallangeStarsAchievedPerLevel();
            int challengeCurrentCityFirstLevel = Global.cityIDForEnableChallenge * Global.totalChallengeLevelsPerCity[Global.cityIDForEnableChallenge];

            int challengeLastLevel = challengeCurrentCityFirstLevel + Global.totalChallengeLevelsPerCity[Global.cityIDForEnableChallenge];
            int count = 0;

            for (int index = challengeCurrentCityFirstLevel; index < challengeLastLevel; index++)
            {
                if (Global.starsAchievedPerChallangeLevel[index] > 0)
                {
                    count++;
                }
            }

            // Pays out when every level has at least one star (for example 10 of 10) or when the
            // city is already marked completed.
            if (count == Global.totalChallengeLevelsPerCity[Global.cityIDForEnableChallenge] || Global.isChallangeCompleted[Global.cityIDForEnableChallenge])
            {
                GameManager.TC += Global.challengeCoinRewarded[Global.cityIDForEnableChallenge];
                GameManager.TG += Global.challengeGemRewarded[Global.cityIDForEnableChallenge];

                Global.challengeCountForAnalytics++;
                TopicsAndProperties.PropertiesManager.GetInstance().SetPlayerTotalChallengesCleared(Global.challengeCountForAnalytics);
                PBManager.instance.SavePropertiesData();

                // Fills the Global analytics fields that describe this payout, just before the
                // currency_sourced event is sent.
                Global.sourceType = "Challenge Mode Reward";
                Global.gcSourced = Global.challengeCoinRewarded[Global.cityIDForEnableChallenge].ToString();
                Global.pcSourced = Global.challengeGemRewarded[Global.cityIDForEnableChallenge].ToString();
                Global.gcSourcedDouble = Global.challengeCoinRewarded[Global.cityIDForEnableChallenge];
                Global.pcSourcedDouble = Global.challengeGemRewarded[Global.cityIDForEnableChallenge];
                Global.monetizedGCCollection += Global.challengeCoinRewarded[Global.cityIDForEnableChallenge];
                Global.monetizedPCCollection += Global.challengeGemRewarded[Global.cityIDForEnableChallenge];
                Global.sourceName = "" + cityNamesForAnalytics[Global.cityIDForEnableChallenge];
                Global.offerID = "null";
                Global.pitchResult = "null";
                Global.pitchID = "" + Global.challengeCountForAnalytics;
                AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sourced);

                MainMenuState.instance.UpdateTreasury();

                // Shows the reward popup and hides the map canvas and its parent;
                // ClickOnChallengeRewardPopUp reverses these four steps.
                this.challengeRewardPopup.transform.parent.gameObject.SetActive(true);
                challengeRewardPopup.SetActive(true);
                CityMapScreenCanvas.transform.parent.gameObject.SetActive(false);
                CityMapScreenCanvas.SetActive(false);

                challengeRewardPopup.GetComponent<Canvas>().sortingOrder = 53;
                challengeRewardCoinText.text = Global.challengeCoinRewarded[Global.cityIDForEnableChallenge] + "";
                challengeRewardGemText.text = Global.challengeGemRewarded[Global.cityIDForEnableChallenge] + "";

                // This flag is indexed by cityIDForEnableChallenge, like every other challenge
                // flag here.
                Global.isChallangeCompleted[Global.cityIDForEnableChallenge] = true;
                Global.IsChallengeTimerStarted = false;
                Global.levelGamedata = null;

                // These writes still index by cityIDForEnableChallenge, so they must come before
                // it is reset to -1 below.
                Global.isChallengeEnabled[Global.cityIDForEnableChallenge] = false;
                Global.isChallangeUnlocked[Global.cityIDForEnableChallenge] = false;

                IsChallengeForCurrentWeekCompleted = true;
                Global.isChallangeRewardClaimed[Global.cityIDForEnableChallenge] = true;
                AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.challenge_completed);
                Global.cityIDForEnableChallenge = -1;
                TopicsAndProperties.PropertiesManager.GetInstance().SetChallengeModeActive(false);
                PBManager.instance.SavePropertiesData();

                // Saves the timer and city data so that the cleared challenge stays cleared after
                // a restart.
                Global.SaveChallangeTimer();
                Global.SaveCityDetails();
                Global.SaveChallengeCityDetails();
            }
        }
    }

    /// <summary>
    /// Closes the challenge reward popup and brings the city map back, then refreshes the
    /// cleared-challenges property.
    /// </summary>
    public void ClickOnChallengeRewardPopUp()
    {
        this.challengeRewardPopup.transform.parent.gameObject.SetActive(false);
        challengeRewardPopup.SetActive(false);
        CityMapScreenCanvas.transform.parent.gameObject.SetActive(true);
        CityMapScreenCanvas.SetActive(true);
        TopicsAndProperties.PropertiesManager.GetInstance().SetPlayerTotalChallengesCleared(Global.challengeCountForAnalytics);
    }
    /// <summary>
    /// Run this code when the State Begins. 
    /// Set all Cities Active depending on the User stats.
    /// 
    /// </summary>
    public override void OnEnter()
    {
        // Makes the city chosen before entering this state the current city for the level counting
        // below.
        Global.cityID = Global.TempCityID;
        // Restores the purchase count from the temporary copy only when the stored count is zero.
        if (Global.tempPurchasesDone != 0 && Global.noOfPurchasesDone == 0)
        {
            Global.noOfPurchasesDone = Global.tempPurchasesDone;
        }

        EnableOfferButton();

        Global.skipSaveWhenReset = false;

        cointogemconverter.OnEnableCustom();
        cityMapAchievementButton.SetActive(false);
        InGameState.isPlayerPlaying = false;
        CanHideCityselection = true;
        // Re-enables per-frame updates that Awake turned off.
        enabled = true;

        if(SessionHandler.isChallengeExpired)
        {
            ChallengeTimerEnd();
        }

        // Scrolls the map to the last played city: IDs up to 10 go to 129 (for 5, 7, 8 and 9) or
        // 350 (for the rest, including 10), ID 14 goes to 38, and the other IDs above 10 go to
        // -300.
        if (Global.LatestPlayedCityID <= 10)
        {
            if (Global.LatestPlayedCityID == 5 || Global.LatestPlayedCityID == 7 || Global.LatestPlayedCityID == 8 || Global.LatestPlayedCityID == 9)
            {
                gridPos.transform.localPosition = new Vector3(129, gridPos.transform.localPosition.y, gridPos.transform.localPosition.z);
            }
            else
            {
                gridPos.transform.localPosition = new Vector3(350, gridPos.transform.localPosition.y, gridPos.transform.localPosition.z);
            }
        }
        else if(Global.LatestPlayedCityID == 14)
        {
            gridPos.transform.localPosition = new Vector3(38, gridPos.transform.localPosition.y, gridPos.transform.localPosition.z);
        }
        else if (Global.LatestPlayedCityID >= 10)
        {
            gridPos.transform.localPosition = new Vector3(-300, gridPos.transform.localPosition.y, gridPos.transform.localPosition.z);
        }
        else if (PlayerExperience.PL == 7 && !Global.IsPartyBusOnBoardingDone)
        {
            gridPos.transform.localPosition = new Vector3(296.5f, gridPos.transform.localPosition.y, gridPos.transform.localPosition.z);
        }

        // Pays the free pack coins and gems as a one-time login reward; the static launchedOnce
        // flag stops a second payout during the same run.
        if (FB.IsLoggedIn)
        {
            if (!FacebookManager.launchedOnce)
            {
                Global.totalCoinsEarnedThroughoutTheGame += MenuSystem.instance.GetComponent<StoreMenuState>().freePackCoinValues[0];
                Global.totalGemsEarnedThroughoutTheGame += MenuSystem.instance.GetComponent<StoreMenuState>().freePackGemValues[0];
                GameManager.TC += MenuSystem.instance.GetComponent<StoreMenuState>().freePackCoinValues[0];
                GameManager.TG += MenuSystem.instance.GetComponent<StoreMenuState>().freePackGemValues[0];
                Global.sourceType = "Facebook Login Reward";
                Global.gcSourced = MenuSystem.instance.GetComponent<StoreMenuState>().freePackCoinValues[0].ToString();
                Global.pcSourced = MenuSystem.instance.GetComponent<StoreMenuState>().freePackGemValues[0].ToString();
                Global.gcSourcedDouble = MenuSystem.instance.GetComponent<StoreMenuState>().freePackCoinValues[0];
                Global.pcSourcedDouble = MenuSystem.instance.GetComponent<StoreMenuState>().freePackGemValues[0];
                Global.monetizedGCCollection += MenuSystem.instance.GetComponent<StoreMenuState>().freePackCoinValues[0];
                Global.monetizedPCCollection += MenuSystem.instance.GetComponent<StoreMenuState>().freePackGemValues[0];
                Global.sourceName = "null";
                Global.offerID = "null";
                Global.pitchResult = "null";
                Global.pitchID = "null";
                AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sourced);
                MainMenuState.instance.UpdateTreasury();
                FacebookManager.launchedOnce = true;
                Debug.LogError("1");
                SoundManager.instance.PlaySFX(SoundState.SFX_REWARDED);
                MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"),
                    Localization.Get("youEarnForLogin") + "\n" + Localization.Get("youEarned") + " " + FacebookManager.instance.storeMenu.freePackCoinValues[0] + " " + Localization.Get("coins") + ", " + FacebookManager.instance.storeMenu.freePackGemValues[0] + " " + Localization.Get("singleGem"));

                GetComponent<SettingScript>().DisableFBRewardObjects();
            }
        }

        missionButton.interactable = true;
        missionButton.gameObject.SetActive(false);
        if (Global.shouldActivateQuestForPlayer)
        {
            cityMapAchievementButton.SetActive(false);
        }
        EnableFreshUserRewardPopup();
        EnableDataLossRewardPopUp();

        InitPlugins.instance.CheckGoogleplayLoggIn();

        // Sends the Google Play login event only once per run, after the login check just above.
        if (Social.localUser.authenticated && !isGplayEventFired)
        {
            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.gplay_login);
            isGplayEventFired = true;
        }

        CustSupport.SavePlayerLostData();
        LoadGame();

        // When online and today's reward is not yet received, it fetches server time if none has
        // arrived yet (still the default DateTime) and starts the daily reward flow.
        if (MenuSystem.CheckInternetConnection() && !DailyRewardSystem.instance.rewardRecieved)
        {
            if(SessionHandler.instance != null)
            {
                if(SessionHandler.instance.currentTimeFromServer.Equals(default(System.DateTime)))
                {
                    Debug.LogError("DATE TIME URL ::4");
                    StartCoroutine(SessionHandler.instance.GetServerTime());
                }
            }
            DailyRewardSystem.instance.StartCustom();
        }
        else
        {
            // When offline, or after the reward is received, onboarding, offers and the pitch
            // timer start only when the user's day counter is zero or below.
            if (DailyRewardSystem.userCurrentDayInGame <= 0)
            {
                instance.ShowOnBoarding();
                instance.ShowCruiseRoyaleOnBoarding();
                DailyRewardSystem.instance.ShowOfferPopup();
                PitchSystem.instance.StartPitchTimer();
            }
        }
        ShowCruiseRoyaleOnBoarding();

        // Levels are stored in blocks per city; for city 2 with 30 levels, the loop reads indices
        // 60 to 89.
        int levelStartIndx = Global.cityID * Global.totalLevelsPerCity[Global.cityID];
        int completedLevelCount = 0;
        int completedLevelWith3StarsCount = 0;
        for (int i = levelStartIndx; i < (levelStartIndx + Global.totalLevelsPerCity[Global.cityID]); ++i)
        {
            // A 3-star level counts toward both totals, 1 or 2 stars count only as completed, and
            // 0 or any other value counts for nothing.
            switch (Global.starsAchievedPerLevel[i])
            {
                case 3:
                    ++completedLevelWith3StarsCount;
                    ++completedLevelCount;
                    break;
                case 1:
                case 2:
                    ++completedLevelCount;
                    break;
            }
        }
        // City 14 needs all 30 levels completed with 3 stars each; other cities need every level
        // completed with at least one star. Only true is ever written here, so an earlier true is
        // kept.
        if(Global.cityID == 14)
        {
            if (completedLevelCount == 30  && completedLevelWith3StarsCount == completedLevelCount)
            {
                Global.allLevelComplete = true;
            }
        }  
        else if (completedLevelCount == Global.totalLevelsPerCity[Global.cityID])
        {
            Global.allLevelComplete = true;
        }

        // Delayed by 0.1 seconds with Invoke, and only while the offer timer is still running.
        if (!PitchSystem.isOfferTimerEnded)
        {
            Invoke("ShowAllLevelsCompletePopUp", 0.1f);
        }

        CheckChallengeCompleted();
        CheckWelcomeBackReward();

        PlayerExperience.CalculatePlayerExperience();
        PlayerExperience.SetHUDValue();

        // Any exception in this block, such as one from a null Global.permissions, is swallowed so
        // that the rest of OnEnter still runs.
        try
        {
            if (Global.isCustomPermissionPopupShown)
            {
                if (Global.permissions.Contains("WRITE_EXTERNAL_STORAGE"))
                {
                    AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.android_write_permission_dismissed);
                }
                Global.isCustomPermissionPopupShown = false;
            }
        }
        catch (Exception)
        {
        }
        // Offerday text setup
        if (PitchSystem.IsOfferAvailable)
        {
            if (!PitchSystem.IsStarterPackTimerEnded)
            {
                PitchSystem.instance.offerButtonNotificationText.text = "2"; //Starter pack 
            }
            else
            {
                PitchSystem.instance.offerButtonNotificationText.text = "4"; //Classic pack
            }
        }

        // Offer packs are checked only when no completion, daily reward, level-up or onboarding
        // popup may be showing.
        if (!Global.allLevelComplete && !Global.isShowingDailyReward && !Global.isPlayerLevelUp && !OnBoarding.instance.onBoardingPlaying && !PitchSystem.isOfferTimerEnded)
        {
            PitchSystem.instance.CheckOfferPackTriggerCondition();
        }

        LocalLizeForSaletext();
        LocalizeChallangeText(-1);
        ReLocalizeCityNames();
        if (Global.cityIDForEnableChallenge != -1)
        {
            StartCoroutine(DisableCityNameOnCityChallenge());
        }

        // The announcement timer is loaded only when neither onboarding nor the daily reward popup
        // is on screen.
        if (!OnBoarding.instance.onBoardingPlaying && !DailyRewardSystem.instance.dailyRewardPopUp.activeSelf)
        {

            LoadAnnouncementStartTime();
        }

        // Checks for a discount on city index 6.
        ShowLocationDiscount(6);

        // On the first eligible entry the achievement button waits 2 seconds; after
        // loadedQuestData is set, later entries show it at once.
        if (Global.shouldActivateQuestForPlayer)
        {
            if (CustomQuestManager.isEligibleForQuest && !loadedQuestData && Global.shouldActivateQuestForPlayer)
            {
                Invoke("ShowCityMapAchievementButton", 2);
                loadedQuestData = true;
            }
            else
            {
                ShowCityMapAchievementButton();
            }

        }
        else
        {
            ShowCityMapAchievementButton();
        }

        if(SeasonalEventManager.instance != null)
        {
            SeasonalEventManager.instance.Start();
        }

        BundleScript.instance.SeasonalAssetsDownload(); // Dowload Assets for Seasonal Event

        if (!OnBoarding.instance.onBoardingPlaying)
        {
            int dayOffer = ChristmasOffer.instance.GetOfferDay();
        }

        if (!OnBoarding.instance.onBoardingPlaying)
        {
            int dayOffer = ChineseNewYearEvent.instance.GetOfferDay();
        }

        if (!OnBoarding.instance.onBoardingPlaying && SeasonalEventManager.isEventEnded && !Global.isShowingDailyReward)
        {
            SeasonalEventManager.instance.ShowOfferEndedFunction();
        }

        // Highlights the most recently unlocked city, so LatestUnlockedCityID must be a valid
        // index into cities.
        cities[Global.LatestUnlockedCityID].cityHighlight.SetActive(true);
        cointogemconverter.OnEnableCustom();

        CheckForConverterTimerEnd();
    }

    /// <summary>
    /// Shows the party bus banner once after the converter timer ends, judged against server time.
    /// A start time of DateTime.MinValue means no timer was ever started, and SeenBanner keeps the
    /// banner from showing again.
    /// </summary>
    public void CheckForConverterTimerEnd()
    {
        if (CoinToGemConverter.ConverterTimerStaredTime != System.DateTime.MinValue)
        {
            if (CoinToGemConverter.ConverterTimerEndTime <= SessionHandler.instance.currentTimeFromServer && !CoinToGemConverter.SeenBanner)
            {

                // Mutes the banner audio to match the player's sound effects setting before the
                // clip plays.
                if (Global.isSfxOn == true)
                {
                    partyBusBanner.GetComponent<AudioSource>().mute = false;
                }
                else
                {
                    partyBusBanner.GetComponent<AudioSource>().mute = true;
                }
                partyBusRewardCameRefTruckImg.sprite = cityMapTruckSprite[Global.partyBusLevel];
                partyBusBanner.SetActive(true);
                CoinToGemConverter.SeenBanner = true;
                partyBusBanner.GetComponent<AudioSource>().PlayOneShot(partyBusBanner.GetComponent<AudioSource>().clip);

            }
            else
            {
                partyBusBanner.SetActive(false);
            }
        }
        else
        {
            partyBusBanner.SetActive(false);
        }

    }
    /// <summary>
    /// Passing true sets the flag, shows the first overlay and starts ScreenTour; passing false
    /// only hides the overlay.
    /// </summary>
    public void BubbleTeaonboarding(bool enable)
    {
        if (enable == false)
        {
            if (bubbleTeaOnboardingCityMap[0].activeSelf)
            {
                bubbleTeaOnboardingCityMap[0].SetActive(false);
            }
        }
        else
        {
            isbubbleTeaOnboardingEnabled = true;
            if (!bubbleTeaOnboardingCityMap[0].activeSelf)
            {
                bubbleTeaOnboardingCityMap[0].SetActive(true);
            }
            StartCoroutine(ScreenTour());
        }


    }

    /// <summary>
    /// Passing true starts ScreenTour2. Passing false moves the onboarding from the screen-movement
    /// step to the tap-on-unlock step, but only while that step is showing and city 14 is still
    /// locked.
    /// </summary>
    public void SpaceStreetOnBoarding(bool enable)
    {
        if (enable == true)
        {
            StartCoroutine(ScreenTour2());
        }
        else
        {
            if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.cityMapScreenMovement && !Global.citiesUnlocked[14])
            {
                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.cityMapScreenMovement);
                screenScroll.enabled = true;
                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.tapOnSpaceStreetUnlockBtn);
            }
        }
    }

    /// <summary>
    /// Shows the movement step, locks scrolling and waits for its flag to clear. It then blocks
    /// back navigation while the grid glides to 73.2, and finally hands off to
    /// SpaceStreetOnBoarding(false), which turns scrolling back on.
    /// </summary>
    private IEnumerator ScreenTour2()
    {
        OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.cityMapScreenMovement);
        OnBoarding.instance.onBoardingPlaying = true;
        screenScroll.enabled = false;

        // Suspends the tour for as long as the onboarding-done flag stays true.
        yield return new WaitUntil(() => !Global.IsSpaceStreetTripOnBoardingDone);
        MenuSystem.isBackDisabled = true;

        // The final true argument snaps the tweened position to whole units.
        gridPos.transform.DOLocalMoveX(73.2f, tourTime2 / 2f, true);
        yield return new WaitForSeconds(tourTime2 * 0.75f);
        MenuSystem.isBackDisabled = false;

        Global.BubbleteaunlockonboardingDone = true;
       isSpaceStreetOnBoardingEnabled = false;
        SpaceStreetOnBoarding(false);
    }

    /// <summary>
    /// Waits for its flag to clear, then pans the grid left to -300 and back to 300 with back
    /// navigation blocked. Scrolling is left disabled once the tour ends.
    /// </summary>
    private IEnumerator ScreenTour()
    {
        yield return new WaitUntil(() => !Global.BubbleteaunlockonboardingDone);
        MenuSystem.isBackDisabled = true;

        gridPos.transform.DOLocalMoveX(-300f, tourTime / 2f, true);
        yield return new WaitForSeconds(tourTime * 0.75f);
        gridPos.transform.DOLocalMoveX(300f, tourTime / 2f, true);
        yield return new WaitForSeconds(tourTime / 2f);
        screenScroll.enabled = false;
        MenuSystem.isBackDisabled = false;

        Global.BubbleteaunlockonboardingDone = true;
        isbubbleTeaOnboardingEnabled = false;
        BubbleTeaonboarding(false);
    }

    void ShowCityMapAchievementButton()
    {
    }

    /// <summary>
    /// Shows a half-price unlock offer for a city that is still locked but within the player's
    /// level, while a discount is available and its timer has not expired.
    /// </summary>
    private void ShowLocationDiscount(int locationIndex)
    {
        if (!Global.citiesUnlocked[locationIndex] && PlayerExperience.PL >= Global.unlockCityExperienceLevel[locationIndex] &&
            Global.isDiscountAvailableForCity && !Global.IsLocationDiscountTimerExpiredNew)
        {
            if (!Global.IsLocationDiscountShownNew)
            {
                Global.IsLocationDiscountShownNew = true;
            }

            // Integer division rounds down; 1001 coins are shown as 500.
            cityUnlockPopUpDiscountCoinAmount.text = (Global.unlockCityCoinsRequired[locationIndex] / 2).ToString();
            cityUnlockPopUpDiscountGemAmount.text = (Global.unlockCityGemsRequired[locationIndex] / 2).ToString();

            // Records the discount start time only once, as local clock time in string form.
            if (String.IsNullOrEmpty(Global.LocationDiscountStartTimeNew))
            {
                Global.LocationDiscountStartTimeNew = System.DateTime.Now.ToString();
            }
            // Starts the timer coroutine once, so that entering the state again does not start a
            // second one.
            if (!isLocationDiscountUI)
            {
                isLocationDiscountUI = true;
                forSaleDiscountTag.SetActive(true);
                cityUnlockPopUpDiscountTimerObject.SetActive(true);
                StartCoroutine(LocationDiscountTimer());
            }
        }
    }

    #endregion
}
