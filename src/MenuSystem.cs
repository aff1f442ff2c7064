/*
 * Runs the menu screens as a state machine over MenuState objects and handles app lifecycle chores
 * around it. Awake scales canvases and sets push topics and once-only retention events from
 * install age and session rate. Start counts the session, tags the device and picks the first
 * screen from one-shot Global flags left by the previous scene. changeState exits the old state,
 * enters the new one and queues cloud-save keys, while StateTransitionInProgress loads the next
 * scene. Focus, pause and quit callbacks restore audio and refresh online services, and a sync
 * popup warns before the lesser of device and cloud progress is chosen.
 */
using ArabicSupport;
using DG.Tweening;
using Facebook.Unity;
using Miveria;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using DravaRio;
using TopicsAndProperties;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Scene-level singleton; its static fields outlive scene loads, which is what lets one scene leave
/// flags and counters for the next scene's Start to read.
/// </summary>
public class MenuSystem : MonoBehaviour
{
    /// <summary>
    /// Backing field for instance; Awake fills it only when it is empty, so the first MenuSystem to
    /// wake in a scene keeps it.
    /// </summary>
    private static MenuSystem _instance;

    public static float gameTimer;

    public CanvasScaler[] canvasScalerArray;

    /// <summary>
    /// Ordered screen list; Start makes states[0] current before its first changeState, so the list
    /// needs at least one entry or Start throws on that index. changeState uses the first entry
    /// whose ID matches.
    /// </summary>
    public List<MenuState> states;

    public Animator cloudAnimator;

    /// <summary>
    /// Lazy lookup of the scene's MenuSystem. Unity's overloaded null test treats a destroyed
    /// object as null, so after a scene load the stale reference is replaced by a fresh
    /// FindObjectOfType search, which gives null if no MenuSystem is active.
    /// </summary>
    public static MenuSystem instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<MenuSystem>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Set to NullStateID by Start and replaced only when changeState finds a matching state; the
    /// reset-screen branch of Start calls no changeState, so there it stays NullStateID while
    /// currentState is states[0].
    /// </summary>
    private StateID currentStateID;

    public StateID CurrentStateID
    {
        get
        {
            return currentStateID;
        }
    }

    private MenuState currentState;

    public MenuState CurrentState
    {
        get
        {
            return currentState;
        }
    }

    /// <summary>
    /// Static event raised once per frame by Update; being static, its subscribers stay attached
    /// across scene loads until they remove themselves.
    /// </summary>
    public static event UpdateHandler OnUpdate;

    public GameObject miniStoreOuterBG;

    public GameObject tipsObj;

    public GameObject loadingObj;

    /// <summary>
    /// True only until the first Start in the process; guards the once-per-launch session
    /// bookkeeping there.
    /// </summary>
    public static bool firstRun = true;

    public delegate void UpdateHandler();

    /// <summary>
    /// Set to true by every CloudStateTransition call; Start reads it to show the closed cloud and
    /// loading truck when entering gameplay.
    /// </summary>
    public static bool isBackDisabled;

    public static bool isLevelClicked;

    /// <summary>
    /// The animated overlay; it only shows when its parent is also active, which is why callers
    /// activate both.
    /// </summary>
    public GameObject cloudObject;

    /// <summary>
    /// Shown while the cloud is closed and hidden by CloudStateTransition for the open animations
    /// (indexes 1 and 2).
    /// </summary>
    public GameObject closedCloudObject;

    public Image loadingTruckImage;

    /// <summary>
    /// Sprite chosen in Start for the loading truck unless the seasonal sprite applies.
    /// </summary>
    public Sprite truckImages;

    private bool isTablet;

    /// <summary>
    /// Process-wide once flag for the app_launch event and launch-source fields set in Start.
    /// </summary>
    private static bool isAppLaunchCalled;

    /// <summary>
    /// Process-wide once flag for the quest experiment and bucket assignment in Start.
    /// </summary>
    private static bool isRandomNoSetForQuest;

    public Sprite SeasonaltruckImages;

    /// <summary>
    /// Local x positions for the starter pack timer labels; EnableStarterPack picks the Arabic or
    /// non-Arabic pair and keeps each label's y and z.
    /// </summary>
    public static float starterPackTimerPos = 54.3f;

    public static float starterPackTimerTextPos = -42.7f;

    public static float starterPackTimerPosArabic = -42.7f;

    public static float starterPackTimerTextPosArabic = 43f;


    /// <summary>
    /// x positions for the next-reward labels and icons, applied on every changeState; the Arabic
    /// set below is used when Global.oldLanguageSelected is "Arabic", this set otherwise.
    /// </summary>
    public static float nextRewardTextPos = -11.4f;

    public static float nextRewardCoinTextPos = 51f;

    public static float nextRewardGemTextPos = 81.7f;

    public static float nextRewardGemPos = 69f;

    public static float nextRewardCoinPos = 32.2f;

    public static float nextRewardTextPosArabic = 47f;

    public static float nextRewardCoinTextPosArabic = 6f;

    public static float nextRewardGemTextPosArabic = -21f;

    public static float nextRewardGemPosArabic = -13f;
    public static float nextRewardCoinPosArabic = 26f;

    public GameObject loadingScreen;

    public Text cloudConfirmationPopUpText;

    /// <summary>
    /// Indexed 0 background, 1 XP, 2 coins, 3 gems, as assigned to the ResetData panels; grey
    /// styles the side not chosen.
    /// </summary>
    public Sprite[] cloudPopUpGreyImages;

    /// <summary>
    /// Same indexing as the grey set; blue styles the chosen side.
    /// </summary>
    public Sprite[] cloudPopUpBlueImages;

    public Color greenProgressBar;

    public Color greyProgressBar;

    /// <summary>
    /// -1 until OnClickSelectSyncOption runs; in OnClickApply, 1 takes the cloud copy and 2 keeps
    /// the device copy.
    /// </summary>
    public int syncOptionChosen = -1;

    public GameObject resetSyncPopUp;

    public GameObject cloudConfirmationPopUp;

    /// <summary>
    /// Comparison results written by SetCloudSyncPopUpUIInCitySelection and read by OnClickConfirm;
    /// ties in coins and gems count as cloud greater.
    /// </summary>
    private bool isCloudXPGreater;

    private bool isCloudXPSame;

    private bool isCloudGemsGreater;

    private bool isCloudGemsSame;

    private bool isCloudCoinsGreater;

    private bool isCloudCoinsSame;

    /// <summary>
    /// Index 0 is the radio mark for the cloud choice and index 1 for the device choice, as set in
    /// OnClickSelectSyncOption.
    /// </summary>
    public GameObject[] resetSyncRadioButton;

    /// <summary>
    /// Index 0 is shown until an option is picked and index 1 afterwards; ResetCloudDataSyncButton
    /// swaps them back.
    /// </summary>
    public GameObject[] resetSyncConfirmButton;

    /// <summary>
    /// Device-side panel of the sync popup; cloudData below is the cloud-side one.
    /// </summary>
    public ResetData mobileData;

    public ResetData cloudData;

    public GameObject dataSyncInProgressPopUp;

    /// <summary>
    /// changeState checks activeSelf on every screen change and closes an open pack through
    /// DisableStarterPack.
    /// </summary>
    public GameObject starterPack;

    public Text starterPackTimer;

    public Text starterPackTimerText;

    public GameObject nextRewardTextPosition;

    public GameObject nextRewardCoinTextPosition;

    public GameObject nextRewardGemTextPosition;

    public GameObject nextRewardGemPosition;

    public GameObject nextRewardCoinPosition;

    public GameObject missionButton;

    public GameObject missionButtonInChallengeMode;

    private GameObject levelUpPopUp;

    /// <summary>
    /// Set to true by OnClickApply when a sync choice is applied.
    /// </summary>
    public bool OnClickApplyCalled;

    /// <summary>
    /// Written by the background thread in HasConnectionInBackground; starts true, so readers see
    /// true until a probe fails.
    /// </summary>
    public static bool isInternetAvaliable = true;

    public Transform t;

    private bool tempFbLaunchReward;

    /// <summary>
    /// Cloud snapshot kept by SetCloudSyncPopUpUIInCitySelection so OnClickApply can write it
    /// locally when option 1 is applied.
    /// </summary>
    private PBGameData dataFromCloud;

    /// <summary>
    /// Runs before Start: scales canvases, then gives the player exactly one install-age topic and
    /// one session-frequency topic, clearing the old ones first so tags from earlier launches do
    /// not pile up.
    /// </summary>
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        // Null slots in the inspector array are skipped.
        for (int i = 0; i < canvasScalerArray.Length; i++)
        {
            if (canvasScalerArray[i] != null)
            {
                ChangeCanvasScale(canvasScalerArray[i]);
            }
        }

        Global.LoadPlayerLevelUpDay();

        // On first launch the install date is stamped now, so the age computed below is 0 and the
        // player lands in age_d0.
        if (Global.IsFirstLaunch)
        {
            DailyRewardSystem.firstLaunchDate = DateTime.Now;
            TopicsManager.GetInstance().SubscribeToTopic("ftue_non_starter_players");
        }

        // Every age topic is dropped before one is re-added below, so only the current bucket
        // stays subscribed.
        TopicsManager.GetInstance().UnsubscribeToTopic(new string[] { "age_d0", "age_d1", "age_d3", "age_d7", "age_d14", "age_d21", "age_d30", "age_d45", "age_d60", "age_d75", "age_d90" });

        // Whole days since first launch; Abs turns a first-launch date ahead of the clock into a
        // positive age, e.g. -3 days becomes 3.
        TimeSpan diff = DateTime.Now - DailyRewardSystem.firstLaunchDate;
        int maxAge = Mathf.Abs(diff.Days);

        // Buckets are tested from oldest down and the first match wins: 10 days fails every test
        // above 7 and lands in the 7 bucket, firing Seg_retention_d7_passed once and subscribing
        // age_d7. Every bucket above 90 days shares age_d90, and the boundaries mix > and >=, so
        // day 90 falls in the 75 bucket and day 14 in the 14 bucket.
        if (maxAge >= 360)
        {
            //Retention events
            fireEventBasedOnRetentionRate(AnalyticsManager.AnalyticsEventName.Seg_retention_d360_passed);

            TopicsManager.GetInstance().SubscribeToTopic("age_d90");
        }
        else if (maxAge >= 180)
        {
            //Retention events
            fireEventBasedOnRetentionRate(AnalyticsManager.AnalyticsEventName.Seg_retention_d180_passed);

            TopicsManager.GetInstance().SubscribeToTopic("age_d90");
        }
        else if (maxAge > 90)
        {
            //Retention events
            fireEventBasedOnRetentionRate(AnalyticsManager.AnalyticsEventName.Seg_retention_d90_passed);

            TopicsManager.GetInstance().SubscribeToTopic("age_d90");
        }
        else if (maxAge > 75)
        {
            // The 75, 45 and 21 day buckets subscribe a topic but fire no retention event.
            TopicsManager.GetInstance().SubscribeToTopic("age_d75");
        }
        else if (maxAge > 60)
        {
            //Retention events
            fireEventBasedOnRetentionRate(AnalyticsManager.AnalyticsEventName.Seg_retention_d60_passed);

            TopicsManager.GetInstance().SubscribeToTopic("age_d60");
        }
        else if (maxAge > 45)
        {
            TopicsManager.GetInstance().SubscribeToTopic("age_d45");
        }
        else if (maxAge > 30)
        {
            //Retention events
            fireEventBasedOnRetentionRate(AnalyticsManager.AnalyticsEventName.Seg_retention_d30_passed);

            TopicsManager.GetInstance().SubscribeToTopic("age_d30");
        }
        else if (maxAge > 21)
        {
            TopicsManager.GetInstance().SubscribeToTopic("age_d21");
        }
        else if (maxAge >= 14)
        {
            //Retention events
            fireEventBasedOnRetentionRate(AnalyticsManager.AnalyticsEventName.Seg_retention_d14_passed);

            TopicsManager.GetInstance().SubscribeToTopic("age_d14");
        }
        else if (maxAge >= 7)
        {
            //Retention events
            fireEventBasedOnRetentionRate(AnalyticsManager.AnalyticsEventName.Seg_retention_d7_passed);

            TopicsManager.GetInstance().SubscribeToTopic("age_d7");
        }
        else if (maxAge >= 3)
        {
            //Retention events
            fireEventBasedOnRetentionRate(AnalyticsManager.AnalyticsEventName.Seg_retention_d3_passed);

            TopicsManager.GetInstance().SubscribeToTopic("age_d3");
        }
        else if (maxAge >= 1)
        {
            //Retention events
            fireEventBasedOnRetentionRate(AnalyticsManager.AnalyticsEventName.Seg_retention_d1_passed);

            TopicsManager.GetInstance().SubscribeToTopic("age_d1");
        }
        else
        {
            TopicsManager.GetInstance().SubscribeToTopic("age_d0");
        }

        // Same clear-then-set pattern for the session frequency topics.
        TopicsManager.GetInstance().UnsubscribeToTopic(new string[] { "session_low_frequency_players", "session_medium_frequency_players", "session_high_frequency_players", "session_extreme_frequency_players" });

        // Sessions per day of age; the divisor is at least 1, so day-0 players divide by 1.
        // Example: 30 sessions over 10 days gives 3, which passes 2.5 and lands in
        // session_high_frequency_players; exactly 1.0 falls to low because every test is strict.
        float sessionRate = (float)ServerDataHandler.gameSession / Mathf.Max(maxAge, 1);

        if (sessionRate > 5f)
        {
            TopicsManager.GetInstance().SubscribeToTopic("session_extreme_frequency_players");
        }
        else if (sessionRate > 2.5f)
        {
            TopicsManager.GetInstance().SubscribeToTopic("session_high_frequency_players");
        }
        else if (sessionRate > 1f)
        {
            TopicsManager.GetInstance().SubscribeToTopic("session_medium_frequency_players");
        }
        else
        {
            TopicsManager.GetInstance().SubscribeToTopic("session_low_frequency_players");
        }

    }

    /// <summary>
    /// Sends a retention event at most once while its PlayerPrefs key exists: the key is the prefix
    /// plus the enum name, e.g. RetentionEvent_Seg_retention_d7_passed, and its mere presence
    /// blocks repeats.
    /// </summary>
    private void fireEventBasedOnRetentionRate(AnalyticsManager.AnalyticsEventName eventName)
    {
        if (PlayerPrefs.HasKey("RetentionEvent_" + eventName))
        {
            return;
        }

        // The key is written before sending, so a send that fails is not retried on a later
        // launch.
        PlayerPrefs.SetString("RetentionEvent_" + eventName, "fired");

        AnalyticsManager.instance.SendAnalyticsEvent(eventName);
    }

    /// <summary>
    /// Diagonal in inches from pixel size over reported dpi; e.g. 1080 by 2400 at 400 dpi is 2.7 by
    /// 6 inches, about 6.58 diagonal, which Start counts as a tablet on Android. If dpi reports 0,
    /// the float divisions give infinity, so the result is infinite and also passes that test.
    /// </summary>
    public static float DeviceDiagonalSizeInInches()
    {
        float screenWidth = Screen.width / Screen.dpi;
        float screenHeight = Screen.height / Screen.dpi;
        float diagonalInches = Mathf.Sqrt(Mathf.Pow(screenWidth, 2f) + Mathf.Pow(screenHeight, 2f));

        return diagonalInches;
    }

    /// <summary>
    /// Leans a CanvasScaler towards width matching on screens whose width-to-height ratio text
    /// contains either reference string; other screens keep the scaler's existing value.
    /// </summary>
    public static void ChangeCanvasScale(CanvasScaler c)
    {

        float h = Screen.height;
        float w = Screen.width;
        // 2f prints as "2", too short to trim, while the 19.5/9 value is cut to its first four
        // characters, "2.16" with a dot decimal separator.
        string aspectRatioStr1 = 2f.ToString();
        string aspectRatioStr2 = 2.1666667f.ToString(); // 19.5/9 = 2.166
        if (aspectRatioStr1.Length > 3) {
            aspectRatioStr1 = aspectRatioStr1.Substring(0, 4);
        }
        if (aspectRatioStr2.Length > 3) {
            aspectRatioStr2 = aspectRatioStr2.Substring(0, 4);
        }
        // The match is a substring test on the formatted ratio: a 2340 by 1080 screen gives
        // 2.1666..., whose text starts with "2.16", and a 2:1 screen gives "2". The ratio is width
        // over height, so portrait screens give values below 1.
        string aspectRatio = (w / h).ToString();
        if (aspectRatio.Contains(aspectRatioStr1) || aspectRatio.Contains(aspectRatioStr2))
        {
            c.matchWidthOrHeight = 0.35f; // 1.0 is height, 0.0 is width. 
        }
    }


    /// <summary>
    /// Once per process it updates session counters and player properties; on first install it tags
    /// the device; on every scene start it routes to the first screen from Global flags, syncs
    /// sound toggles and the HUD, and once per process sends app_launch and sets the quest
    /// experiment.
    /// </summary>
    void Start()
    {
        Global.canShowPitchingSystem = true;
        if (firstRun)
        {
            firstRun = false;

            // CurrentSessionTime holds the value OnApplicationQuit stores; it is folded into the
            // lifetime total and zeroed so a second fold cannot count it again.
            Global.SessionCount = Global.SessionCount + 1;
            Global.LifeTimeSessionTime = Global.LifeTimeSessionTime + Global.CurrentSessionTime;
            Global.CurrentSessionTime = 0f;

            if (!string.IsNullOrEmpty(Global.FirstLaunchDate))
            {
                PropertiesManager.GetInstance().SetPlayerTotalSessions(Global.SessionCount);

                // Age here is measured against server time rather than the device clock used in
                // Awake and clamped to at least 1 day, so 0 or a negative span becomes 1 and the
                // frequency division below never divides by zero. An unparsable FirstLaunchDate
                // string throws at Convert.ToDateTime.
                DateTime firstLaunchDateTime = Convert.ToDateTime(Global.FirstLaunchDate);
                TimeSpan diffCurrentTime = SessionHandler.instance.CurrentTimeFromServer - firstLaunchDateTime;
                int maxAge = diffCurrentTime.Days;
                maxAge = maxAge <= 0 ? 1 : maxAge;
                PropertiesManager.GetInstance().SetPlayerMaxAge(maxAge);

                PropertiesManager.GetInstance().SetPlayerSessionFrequency((float)Global.SessionCount / maxAge);
            }
        }

        // First-install branch; the flag is cleared at once so it runs only on that launch.
        if (Global.IsFirstLaunch)
        {
            Global.IsFirstLaunch = false;
            Global.isFreshUser = true;

            Global.ftue_temp_container[0] = false;

            switch (SystemInfo.deviceType)
            {
                case DeviceType.Handheld:
                    // On Android handhelds a diagonal above 6.5 inches means tablet; every other
                    // handheld, Android or not, takes the phone branch.
                    if (Application.platform == RuntimePlatform.Android && DeviceDiagonalSizeInInches() > 6.5f)
                    {
                        Global.isTablet = true;

                        // seg_container slots 12, 13 and 14 record which device-type event has
                        // gone out, so each is sent once; the temp container slot is set
                        // alongside.
                        if (!Global.seg_container[12])
                        {
                            Global.seg_container[12] = true;
                            Global.seg_temp_container[12] = true;

                            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.Seg_deviceType_tablet);
                            DravaRioSDK.Instance.TrackCustomEvent(AnalyticsManager.AnalyticsEventName.Seg_deviceType_tablet.ToString());
                        }
                    }
                    else
                    {
                        Global.isTablet = false;

                        if (!Global.seg_container[13])
                        {
                            Global.seg_container[13] = true;
                            Global.seg_temp_container[13] = true;
                            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.Seg_deviceType_phone);
                            DravaRioSDK.Instance.TrackCustomEvent(AnalyticsManager.AnalyticsEventName.Seg_deviceType_phone.ToString());
                        }
                    }
                    break;
                case DeviceType.Unknown:
                case DeviceType.Console:
                case DeviceType.Desktop:
                    if (!Global.seg_container[14])
                    {
                        Global.seg_container[14] = true;
                        Global.seg_temp_container[14] = true;
                        AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.Seg_deviceType_unknown);
						DravaRioSDK.Instance.TrackCustomEvent(AnalyticsManager.AnalyticsEventName.Seg_deviceType_unknown.ToString());
                    }
                    break;
                default:
                    break;
            }
            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.ftue_l1_app_start);
        }
        // Single touch and normal time speed are restored on every scene start, whatever the
        // previous scene left.
        Input.multiTouchEnabled = false;
        Time.timeScale = 1f;
		// states[0] becomes current so changeState below has a state to exit; with an empty states
		// list this index throws.
		currentStateID = StateID.NullStateID;
        currentState = states[0];
        // Exactly one routing branch runs. In the screen branches below, each load flag is cleared
        // before use so the screen is chosen once, the cloud and its closed layer are shown, the
        // target state is entered, and OpenCloud is invoked 0.5 s later to play the opening
        // animation.
        if (Global.isGamePlayState)
        {
            // Entering gameplay after CloudStateTransition has run: the truck sprite is the
            // seasonal one only when the player joined the seasonal event and cityID is 1.
            if (isBackDisabled)
            {
                if (SeasonalEventManager.EventParticipated && Global.cityID == 1)
                {
                    loadingTruckImage.sprite = SeasonaltruckImages;
                }
                else
                {
                    loadingTruckImage.sprite = truckImages;
                }
                cloudObject.transform.parent.gameObject.SetActive(true);
                cloudObject.SetActive(true);
                closedCloudObject.SetActive(true);
            }
            // Demo level: progress values are zeroed, onboarding flags reset, city 0 and level 0
            // selected, and onboarding marked playing before the in-game state is entered.
            if (ServerDataHandler.OpenDemoLevel)
            {
                GameManager.TC = 0;
                GameManager.TG = 0;
                PlayerExperience.PX = 0;
                PlayerExperience.PL = 1;
                cloudObject.SetActive(true);
                cloudObject.transform.parent.gameObject.SetActive(true);
                closedCloudObject.SetActive(true);
                CitySelectionState.isPlayButtonClicked = true;
                Global.isPastaOnBoardingDone = false;
                Global.isCoffeeOnBoardingDone = false;
                Global.cityID = 0;
                GetComponent<LevelSelection>().SelectLevel(0);
                OnBoarding.instance.onBoardingPlaying = true;
            }
            changeState(StateID.InGameState, false);
            // loadDelay holds a start timestamp on entry; subtracting it from real time turns it
            // into elapsed load seconds.
            Global.loadDelay = Time.realtimeSinceStartup - Global.loadDelay;

        }
        else if (Global.loadInteriorUpgradeScreen)
        {
            Global.loadInteriorUpgradeScreen = false;
            cloudObject.transform.parent.gameObject.SetActive(true);
            cloudObject.SetActive(true);
            closedCloudObject.SetActive(true);
            changeState(StateID.UpgradeMenuState, false);
            Invoke("OpenCloud", 0.5f);
        }
        else if (Global.loadExteriorUpgradeScreen)
        {
            Global.loadExteriorUpgradeScreen = false;
            cloudObject.transform.parent.gameObject.SetActive(true);
            cloudObject.SetActive(true);
            closedCloudObject.SetActive(true);
            changeState(StateID.ExteriorUpgradeState, false);
            Invoke("OpenCloud", 0.5f);
        }
        else if (Global.loadLevelSelectionScreen)
        {
            Global.loadLevelSelectionScreen = false;
            cloudObject.transform.parent.gameObject.SetActive(true);
            cloudObject.SetActive(true);
            closedCloudObject.SetActive(true);
            changeState(StateID.LevelSelectionState, false);
            Invoke("OpenCloud", 0.5f);
        }
        else if (Global.loadCitySelectionState)
        {
            Global.loadCitySelectionState = false;
            cloudObject.transform.parent.gameObject.SetActive(true);
            cloudObject.SetActive(true);
            closedCloudObject.SetActive(true);
            changeState(StateID.CitySelectionState, false);
            Invoke("OpenCloud", 0.5f);
        }
        else if (Global.loadCitySelectionStateFromIngame)
        {
            Global.loadCitySelectionStateFromIngame = false;
            cloudObject.transform.parent.gameObject.SetActive(true);
            cloudObject.SetActive(true);
            closedCloudObject.SetActive(true);
            changeState(StateID.CitySelectionState, false);
            Invoke("OpenCloud", 0.5f);
        }
        else if (Global.loadLevelResetScreen)
        {
            Global.loadLevelResetScreen = false;
            cloudObject.transform.parent.gameObject.SetActive(true);
            cloudObject.SetActive(true);
            closedCloudObject.SetActive(true);
            // This branch shows and opens the cloud but calls no changeState, so currentState
            // remains states[0] with NullStateID.
            Invoke("OpenCloud", 0.5f);
        }
        else
        {
            // Default when no flag is set, e.g. a plain MainMenu load from
            // StateTransitionInProgress after a result or pause screen.
            changeState(StateID.MainMenuState, false);
        }
        // Runs after the state is entered so the settings toggles match the Global sound flags.
        SoundCheck();
        PlayerExperience.CalculatePlayerExperience();
        PlayerExperience.SetHUDValue();

        if (!isAppLaunchCalled)
        {
            isAppLaunchCalled = true;

            string tempNotificationType = "null";
            bool isNotificationTypeNeg = true;
            // The sign is captured before the per-language offset is subtracted; only a
            // non-negative raw ID whose adjusted value is not -1 counts as a notification launch.
            // Example: raw 35 with languageSelected 1 gives 5, so launchSource is Notification;
            // raw -1 gives Launcher.
            int tempINT = AndroidNative.instance.GetNotificationID();

            if (tempINT < 0)
            {
                isNotificationTypeNeg = true;
            }
            else
            {
                isNotificationTypeNeg = false;
            }
            tempINT -= (30 * (int)SettingScript.languageSelected);
            tempNotificationType = tempINT.ToString();

            if (tempNotificationType != "-1" && tempNotificationType != "null" && !isNotificationTypeNeg)
            {
                Global.launchSource = "Notification";
            }
            else
            {
                Global.launchSource = "Launcher";
            }

            Global.notificationType = tempNotificationType;

            // guID holds the literal text "null" until filled from TPDeviceInfo.Gaid.
            if (Global.guID.Equals("null"))
            {
                Global.guID = TPDeviceInfo.Gaid;
            }

            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.app_launch);
        }

        // Experiment tags are assigned once per process: variant_g or variant_d by payout bucket
        // when the quest is active for the player, control_group otherwise.
        if (!isRandomNoSetForQuest)
        {
            if (Global.shouldActivateQuestForPlayer)
            {
                if (Global.isLowPayoutQuestBucket)
                {
                    Global.experimentID = "quest_system_exp_1";
                    Global.bucketID = "variant_g";
                }
                else
                {
                    Global.experimentID = "quest_system_exp_1";
                    Global.bucketID = "variant_d";
                }
            }
            else
            {
                Global.experimentID = "quest_system_exp_1";
                Global.bucketID = "control_group";
            }

            isRandomNoSetForQuest = true;
        }
    }

	/// <summary>
	/// Target of the Invoke calls in Start; plays the plain open animation, index 2.
	/// </summary>
	private void OpenCloud()
	{
		CloudStateTransition (2);
	}

	/// <summary>
	/// Applies the Global sound flags to the music and effects sources and flips the matching
	/// on/off toggles on SettingScript. Either flag being on unpauses the listener; with both off
	/// its pause state is left as it was.
	/// </summary>
	public void SoundCheck()
	{
		if (Global.isBGMusicOn) {
			AudioListener.pause = false;
			SoundManager.instance.bgMusicSource.mute = false;
			instance.GetComponent<SettingScript> ().bgMusicOn.SetActive (true);
			instance.GetComponent<SettingScript> ().bgMusicOff.SetActive (false);
		} else {
			SoundManager.instance.bgMusicSource.mute = true;
			instance.GetComponent<SettingScript> ().bgMusicOn.SetActive (false);
			instance.GetComponent<SettingScript> ().bgMusicOff.SetActive (true);
		}
		if (Global.isSfxOn) {
			AudioListener.pause = false;
			SoundManager.instance.sfxSource.mute = false;
			instance.GetComponent<SettingScript> ().sfxOn.SetActive (true);
			instance.GetComponent<SettingScript> ().sfxOff.SetActive (false);
		} else {
			SoundManager.instance.sfxSource.mute = true;
			instance.GetComponent<SettingScript> ().sfxOn.SetActive (false);
			instance.GetComponent<SettingScript> ().sfxOff.SetActive (true);
		}

	}

	/// <summary>
	/// Reads only the reported reachability and makes no request; true only for carrier data or
	/// local area network reachability.
	/// </summary>
	public static bool CheckInternetConnection()
	{
		// checking for wifi or 3G connection
		if ((Application.internetReachability == NetworkReachability.NotReachable ) || ( (Application.internetReachability != NetworkReachability.ReachableViaCarrierDataNetwork) && (Application.internetReachability != NetworkReachability.ReachableViaLocalAreaNetwork) ))
		{
			return false;
		}
		return true;
	}

    /// <summary>
    /// Blocking probe: opening a stream to a fixed remote address counts as connected, and any
    /// exception, such as a timeout or name lookup failure, returns false. It holds the calling
    /// thread until the request ends; the using blocks dispose the stream and client before
    /// returning.
    /// </summary>
    public static bool HasConnection()
    {
        try
        {
            using (WebClient client = new WebClient())
            using (client.OpenRead("http://www.google.com"))
            {
				return true;
            }
        }
        catch
        {
			return false;
        }
    }

    // Adds a new state to the FSM.
    public void AddState(MenuState s)
    {
        // First state inserted is also Current state
        if (states.Count == 0)
        {
            states.Add(s);
            currentState = s;
            currentStateID = s.ID;
            return;
        }
        // Add the state to the List if it's not inside it
        foreach (MenuState state in states)
        {
            // A second state with an existing ID is logged and not added, so the list keeps the
            // first state added under each ID.
            if (state.ID == s.ID)
            {
                Debug.LogError("FSM ERROR: Impossible to add state " + s.ID.ToString() + " because state has already been added");
                return;
            }
        }
        states.Add(s);
    }

    // This method removes a state from the FSM
    public void DeleteState(StateID id)
    {
        // Check for NullStateID
        if ((id).Equals(StateID.NullStateID))
        {
            return;
        }
        // Search the List and delete the state if it's inside it
        foreach (MenuState state in states)
        {
            if (state.ID.Equals(id))
            {
                // Returning right after Remove matters: continuing the foreach over a modified
                // List throws InvalidOperationException. Only the first state with the ID is
                // removed; an unknown ID does nothing.
                states.Remove(state);
                return;
            }
        }
    }

    /// <summary>
    /// Switches the current screen: records a screen label in Global.invokedFromState, exits the
    /// old state, enters the first state whose ID matches, then refreshes the capped TV ad state
    /// and the next-reward layout. An ID with no matching state leaves the current state untouched,
    /// yet the ad refresh and layout still run.
    /// </summary>
    public void changeState(StateID id, bool fromback = false)
    {
        // IDs not listed keep the previous label, e.g. MainMenuState and StoreMenuState leave
        // invokedFromState as it was.
        switch (id)
        {
            case StateID.AchievementState:
                Global.invokedFromState = "AchievementScreen";
                break;
            case StateID.CareerState:
                Global.invokedFromState = "CareerScreen";
                break;
            case StateID.CitySelectionState:
                Global.invokedFromState = "CitySelectionScreen";
                break;
            case StateID.ExteriorUpgradeState:
                Global.invokedFromState = "ExteriorUpgradeScreen";
                break;
            case StateID.InGameState:
                Global.invokedFromState = "GamePlayScreen";
                break;
            case StateID.LevelResultState:
                Global.invokedFromState = "GameOverScreen";
                break;
            case StateID.LevelSelectionState:
                Global.invokedFromState = "LevelSelectionScreen";
                break;
            case StateID.PauseMenuState:
                Global.invokedFromState = "PauseMenuScreen";
                break;
            case StateID.SlotMachineState:
                Global.invokedFromState = "SlotMachineScreen";
                break;
            case StateID.UpgradeMenuState:
                Global.invokedFromState = "KitchenUpgradeScreen";
                break;
            case StateID.QuestUIState:
                Global.invokedFromState = "DailyQuestScreen";
                break;
            default:
                break;

        }

        foreach (MenuState state in states)
        {
            if (state.ID == id)
            {
                // Switching to the current ID still runs OnExit and then OnEnter on the same
                // object.
                if (currentState != null)
                {
                    currentState.OnExit();
                    // An open starter pack is closed on any screen change, which also stops its
                    // timer coroutine.
                    if (starterPack.activeSelf)
                    {
                        DisableStarterPack();
                    }
                    // Entering the store hides the Chinese New Year offer popup;
                    // ChineseNewYearEvent.instance has to exist whenever the store is entered, as
                    // it is read without a null check.
                    if (state.ID == StateID.StoreMenuState && ChineseNewYearEvent.instance.chineseOfferPopUp.activeSelf)
                    {
                        ChineseNewYearEvent.instance.DisableChineseOfferPopUp(false);
                    }

                    // Each screen change queues key -1 and the current cityID for cloud upload
                    // unless a reset is skipping saves; the Contains checks keep the list free of
                    // duplicates.
                    if (!Global.skipSaveWhenReset)
                    {
                        if (!Global.listOfKeysToBePushedtoCloud.Contains(-1))
                        {
                            Global.listOfKeysToBePushedtoCloud.Add(-1);
                        }

                        if (!Global.listOfKeysToBePushedtoCloud.Contains(Global.cityID))
                        {
                            Global.listOfKeysToBePushedtoCloud.Add(Global.cityID);
                        }
                    }
                }
                // fromback stores the outgoing state's ID in the incoming state's backID; this
                // reads currentState.ID, so currentState has to be set.
                if (fromback)
                {
                    state.backID = currentState.ID;
                }
                // Current fields are updated before OnEnter, so code inside OnEnter already sees
                // the new CurrentStateID.
                currentState = state;
                currentStateID = state.ID;
                currentState.OnEnter();
                break;
            }
        }

        // Runs whether or not a state matched.
        AdManager.instance.cappTVAdState = AdManager.instance.CheckAdStatus(AdPlacement.Capped_TV);

        // Arabic layout swaps only the x positions to the static Arabic set; each row's y value is
        // the same in both layouts.
        if (Global.oldLanguageSelected == "Arabic")
        {
            instance.nextRewardTextPosition.transform.localPosition = new Vector3(nextRewardTextPosArabic, -17.2f, 0f);
            instance.nextRewardCoinTextPosition.transform.localPosition = new Vector3(nextRewardCoinTextPosArabic, -17.2f, 0f);
            instance.nextRewardGemTextPosition.transform.localPosition = new Vector3(nextRewardGemTextPosArabic, -17.2f, 0f);
            instance.nextRewardGemPosition.transform.localPosition = new Vector3(nextRewardGemPosArabic, -16.5f, 0f);
            instance.nextRewardCoinPosition.transform.localPosition = new Vector3(nextRewardCoinPosArabic, -16.5f, 0f);
        }
        else
        {
            instance.nextRewardTextPosition.transform.localPosition = new Vector3(nextRewardTextPos, -17.2f, 0f);
            instance.nextRewardCoinTextPosition.transform.localPosition = new Vector3(nextRewardCoinTextPos, -17.2f, 0f);
            instance.nextRewardGemTextPosition.transform.localPosition = new Vector3(nextRewardGemTextPos, -17.2f, 0f);
            instance.nextRewardGemPosition.transform.localPosition = new Vector3(nextRewardGemPos, -16.5f, 0f);
            instance.nextRewardCoinPosition.transform.localPosition = new Vector3(nextRewardCoinPos, -16.5f, 0f);
        }
    }

    /// <summary>
    /// Back input is handled by the current state itself; with no null check, currentState has to
    /// be set.
    /// </summary>
    public void onBackClicked()
    {
        currentState.OnBack();
    }

    /// <summary>
    /// Every frame: raises OnUpdate, starts the XP bar coroutine once per request (the flag is
    /// cleared before starting), and while paused with a pending level-up sets the level-up canvas
    /// sorting order to 76.
    /// </summary>
    void Update()
    {
        if (OnUpdate != null)
            OnUpdate();

        if (PlayerExperience.doUpdate)
        {
            PlayerExperience.doUpdate = false;
            StartCoroutine(PlayerExperience.PlayerXPProgressBar());
        }

        if (Global.isPlayerLevelUp && (instance.CurrentStateID == StateID.PauseMenuState))
        {
            // GameObject.Find runs every frame while the condition holds; a missing object is
            // skipped.
            levelUpPopUp = GameObject.Find("Canvas_LevelUp");
            if (levelUpPopUp)
            {
                levelUpPopUp.GetComponent<Canvas>().sortingOrder = 76;
            }
        }
    }

    /// <summary>
    /// Plays the cloud overlay animation: 0 resets the animator, shows the overlay and closes it; 1
    /// hides the closed layer and zooms open; 2 hides it and opens. Each known index plays the
    /// woosh sound, and every index, unknown ones included, sets isBackDisabled. A full GC.Collect
    /// runs on each call.
    /// </summary>
    public void CloudStateTransition(int stateIndex)
    {
        GC.Collect();
        switch (stateIndex)
        {
            case 0:

                // Rebind returns the animator to its default pose so the close trigger starts from
                // a clean state after an earlier open.
                cloudAnimator.Rebind();
                cloudObject.transform.parent.gameObject.SetActive(true);
                cloudObject.SetActive(true);

                cloudAnimator.SetTrigger("CloudClose");

                SoundManager.instance.PlaySFX(SoundState.SFX_CLOUD_WOOSH);
                break;
            case 1:
                closedCloudObject.SetActive(false);
                cloudAnimator.SetTrigger("CloudZoomOpen");

                SoundManager.instance.PlaySFX(SoundState.SFX_CLOUD_WOOSH);
                break;
            case 2:
                closedCloudObject.SetActive(false);
                cloudAnimator.SetTrigger("CloudOpen");

                SoundManager.instance.PlaySFX(SoundState.SFX_CLOUD_WOOSH);
                break;

            default:
                break;
        }
        isBackDisabled = true;
    }

    // Screen IDs and STATE_SWTICH_TRANSTION passed here all close the cloud (0) before a scene load.
    public void CloudStateTransition(StateID nextState) { CloudStateTransition(0); }
    /// <summary>
    /// The enum's underlying integer is passed through, so values 0, 1 and 2 pick the matching
    /// animation and any other value only sets isBackDisabled.
    /// </summary>
    public void CloudStateTransition(STATE_SWTICH_TRANSTION transition) { CloudStateTransition((int)transition); }

    /// <summary>
    /// Runs StateTransitionInProgress as a coroutine on this component, so deactivating the object
    /// stops it.
    /// </summary>
    public void StartStateTransition()
    {
        StartCoroutine(StateTransitionInProgress());
    }


    /// <summary>
    /// Silences effects and music, waits one second of scaled game time, then loads a scene chosen
    /// by the current state: city selection defers to CitySelectionState, level selection loads a
    /// city scene or returns to MainMenu, and result or pause screens return to MainMenu. Any other
    /// state loads nothing.
    /// </summary>
    IEnumerator StateTransitionInProgress()
    {
        SoundManager.instance.RemoveAllSFXFromList();
        SoundManager.instance.StopBGSound();

        yield return new WaitForSeconds(1f);

        if (CurrentStateID == StateID.CitySelectionState)
        {
            CitySelectionState.instance.LoadNextScene(Global.cityID);
        }
        else if (CurrentStateID == StateID.LevelSelectionState)
        {
            if (Global.isGamePlayState)
            {
                if (Global.isBGMusicOn)
                {
                    // With music on, the load waits until the music source volume has reached 0,
                    // so it depends on something lowering that volume.
                    yield return new WaitUntil(() => SoundManager.instance.bgMusicSource.volume <= 0f);
                }
                GetComponent<LevelSelection>().menuHUD.transform.parent.gameObject.SetActive(false);
                GetComponent<LevelSelection>().menuHUD.SetActive(false);
                GetComponent<LevelSelection>().levelSelectScreen.transform.parent.gameObject.SetActive(false);
                GetComponent<LevelSelection>().levelSelectScreen.SetActive(false);
                GetComponent<LevelSelection>().levelSelectChallangeScreen.transform.parent.gameObject.SetActive(false);
                GetComponent<LevelSelection>().levelSelectChallangeScreen.SetActive(false);
                // Scene names are one-based: cityID 0 loads City1 and cityID 2 loads City3.
                SceneManager.LoadScene("City" + (Global.cityID + 1));
            }
            else
            {
                // Outside gameplay, the flag makes the reloaded MainMenu's Start route to city
                // selection; the three flags Start checks before it are cleared so that branch is
                // reached.
                Global.loadCitySelectionState = true;
                Global.loadLevelSelectionScreen = false;
                Global.loadExteriorUpgradeScreen = false;
                Global.loadInteriorUpgradeScreen = false;
                SceneManager.LoadScene("MainMenu");
            }
        }
        else if (CurrentStateID == StateID.LevelResultState || CurrentStateID == StateID.PauseMenuState)
        {
            SceneManager.LoadScene("MainMenu");
        }
    }

    /// <summary>
    /// Losing focus may pause gameplay and pauses all audio. Regaining it restarts the screen's
    /// background track, refreshes online services or tears down offer UI when offline, reactivates
    /// Facebook, reruns StoreMenuState's follow check, unpauses audio if no downloads are counted,
    /// and rechecks ad availability for the current screen.
    /// </summary>
    public void OnApplicationFocus(bool isFocused)
    {
        if (!isFocused)
        {
            // Auto-pause happens only in game with no overlay, when the game reports itself
            // interruptable, outside the demo level, and with neither the boost popup nor the mini
            // store showing. The BoostUIHandler null check precedes its BoostPopUp read, and &&
            // stops at the first false, so a missing handler skips the pause instead of throwing.
            if (CurrentStateID == StateID.InGameState && !instance.GetComponent<InGameState>().bgOverlay.activeSelf
                && GameManager.instance.isInterruptable && !ServerDataHandler.OpenDemoLevel &&
                BoostUIHandler.instance != null && !BoostUIHandler.instance.BoostPopUp.activeSelf && !miniStoreOuterBG.activeSelf)
            {
                instance.GetComponent<InGameState>().OnClickPauseButton();
            }
            AudioListener.pause = true;
        }
        else
        {
            // Music choice: the pause menu gets gameplay music, the slot machine gets sea ambience
            // during the coin-to-gem cooldown and party sound otherwise, and every other screen
            // the main theme.
            if (CurrentStateID != StateID.SlotMachineState && CurrentStateID != StateID.PauseMenuState)
            {
                SoundManager.instance.PlayBGSound(SoundState.BG_MUSIC_MAIN);
            }
            else if (CurrentStateID == StateID.SlotMachineState)
            {
                if (CoinToGemConverter.IsCoolDownPeriodOn)
                {
                    SoundManager.instance.PlayBGSound(SoundState.PARTY_BUS_SEA_AMBIENCE);
                }
                else
                {
                    SoundManager.instance.PlayBGSound(SoundState.BG_PARTY_SOUND);
                }
            }
            else if (CurrentStateID == StateID.PauseMenuState)
            {
                SoundManager.instance.PlayBGSound(SoundState.BG_MUSIC_GAMEPLAY);
            }
            // When reachability reports a route: server time is fetched by a coroutine on this
            // object, SeasonalEventManager.Start is called again if a manager exists, and the
            // offer button is refreshed if an offer is available.
            if (CheckInternetConnection())
            {
                Debug.LogError("DATE TIME URL ::8");
                StartCoroutine(SessionHandler.instance.GetServerTime());

                if (SeasonalEventManager.instance != null)
                    SeasonalEventManager.instance.Start();
                

                if (SessionHandler.instance.IsOfferAvailable())
                {
                    if (CurrentStateID.Equals(StateID.CitySelectionState))
                        GetComponent<CitySelectionState>().EnableOfferButton();
                    if (CurrentStateID.Equals(StateID.LevelSelectionState))
                        GetComponent<LevelSelection>().EnableOfferButton();
                }
                if (CurrentStateID == StateID.CitySelectionState && !PitchSystem.IsOfferAvailable)
                {
                    PitchSystem.instance.CheckOfferPackTriggerCondition();
                }

                // A pending challenge city not yet enabled triggers the challenge check and UI
                // refresh on the city map; the -1 test also keeps the isChallengeEnabled index in
                // range.
                if (Global.cityIDForEnableChallenge != -1 && CurrentStateID == StateID.CitySelectionState)
                {
                    if (Global.cityIDForEnableChallenge != -1 && !Global.isChallengeEnabled[Global.cityIDForEnableChallenge])
                    {
                        CitySelectionState.instance.CheckChallengeTrigger();
                        CitySelectionState.instance.settingChallengeUI();
                    }
                }
                AdManager.instance.cappTVAdState = AdManager.instance.CheckAdStatus(AdPlacement.Capped_TV);
            }
            else
            {
                // Offline with an offer: every stacked offer object is destroyed and the list
                // cleared before the offer button is refreshed.
                if (SessionHandler.instance.IsOfferAvailable())
                {
                    for (int i = 0; i < InAppPurchaseScript.instance.iAPMenuUIElements.offerStackList.Count; i++)
                    {
                        Destroy(InAppPurchaseScript.instance.iAPMenuUIElements.offerStackList[i].gameObject);
                    }
                    InAppPurchaseScript.instance.iAPMenuUIElements.offerStackList.Clear();
                    if (CurrentStateID.Equals(StateID.CitySelectionState))
                        GetComponent<CitySelectionState>().EnableOfferButton();
                    if (CurrentStateID.Equals(StateID.LevelSelectionState))
                        GetComponent<LevelSelection>().EnableOfferButton();
                }
                // The capped TV ad button's parent is hidden while offline.
                if (AdManager.instance.cappedTVObjects.adEnabledButtton != null)
                {
                    AdManager.instance.cappedTVObjects.adEnabledButtton.transform.parent.gameObject.SetActive(false);
                }
                // An IAP loading screen left open is closed, its operation timer stopped, and the
                // server-issue popup shown.
                if (InAppPurchaseScript.instance.thanksGivingEvent.loadingScreen.activeSelf)
                {
                    InAppPurchaseScript.instance.isOperationTimerStart = false;
                    InAppPurchaseScript.instance.thanksGivingEvent.loadingScreen.SetActive(false);
                    MainMenuState.instance.ShowIAPServerIssuePopUp();
                }
            }
            // Facebook is initialised on the first focus gain if needed; once initialised, app
            // activation is reported and the like popup checked.
            if (InitPlugins.instance.initFB)
            {
                if (!FB.IsInitialized)
                {
                    FB.Init(FacebookManager.instance.OnInitComplete, FacebookManager.instance.OnHideUnity);
                }
                else
                {
                    FB.ActivateApp();
                    FacebookManager.instance.CheckFacebookLikedPopup();
                }
            }
            instance.GetComponent<StoreMenuState>().CheckTwitterFollowed();
            // Audio stays paused while Game.downloadCounter is above 0.
            if (Game.downloadCounter <= 0)
            {
                AudioListener.pause = false;
            }

            // The capped TV state is refreshed on every focus gain, online or not.
            AdManager.instance.cappTVAdState = AdManager.instance.CheckAdStatus(AdPlacement.Capped_TV);

            // Screen-specific ad placements are rechecked; their return values are not stored
            // here.
            if (CurrentStateID == StateID.StoreMenuState)
            {
                AdManager.instance.CheckAdStatus(AdPlacement.Free_Coins);
            }
            else if (CurrentStateID == StateID.SlotMachineState)
            {
                AdManager.instance.CheckAdStatus(AdPlacement.Free_Spin);
            }
            else if (CurrentStateID == StateID.LevelResultState)
            {
                if (AdManager.instance.isAdShownOnResultScreen)
                {
                    AdManager.instance.CheckAdStatus(AdPlacement.Level_Earning_Booster);
                }
            }
            else if (CurrentStateID == StateID.ExteriorUpgradeState)
            {
                // -1 skips the check; otherwise the selected exterior item of the current city is
                // looked up, and the speed-up ad is checked only while its upgrade is running.
                if (AdManager.itemSelectedForExterior != -1)
                {
                    InteriorUpgrade interiorUpgrade = UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[AdManager.itemSelectedForExterior];
                    if (interiorUpgrade.isUpgradeStarted)
                    {
                        AdManager.instance.CheckAdStatus(AdPlacement.Exterior_Upgrade_Speedup);
                    }
                }
            }
        }
    }

    void OnApplicationQuit()
    {
        // Seconds since app start become this session's length, which Start's first-run block
        // folds into the lifetime total.
        Global.CurrentSessionTime = Time.realtimeSinceStartup;
        if (instance.CurrentStateID == StateID.InGameState)
        {
            // Challenge attempt when the city's challenge is unlocked and enabled and play was not
            // pressed, or when a seasonal event is running with its clicked value at 1; otherwise
            // a normal level attempt.
            if (Global.isChallangeUnlocked[Global.cityID] && Global.isChallengeEnabled[Global.cityID] && !CitySelectionState.isPlayButtonClicked)
            {
                AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.challenge_level_attempt);
            }
            else if (SeasonalEventManager.isSeasonalEventRunning && SeasonalEventManager.IsSeasonalEventClicked == 1)
            {
                AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.challenge_level_attempt);
            }
            else
            {
                AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.level_attempt);
            }
        }
    }

    void OnApplicationPause(bool paused)
    {
        // The IronSource SDK receives every pause and resume before audio is handled.
        IronSource.Agent.onApplicationPause(paused);
        if (paused)
        {
            AudioListener.pause = true;

            SoundManager.instance.StopBGSound();
        }
        else
        {
            // Resume restores the main theme only when no downloads are counted and the slot
            // machine is not showing; otherwise the listener stays paused.
            if (Game.downloadCounter <= 0 && instance.CurrentStateID != StateID.SlotMachineState)
            {
                AudioListener.pause = false;
                SoundManager.instance.PlayBGSound(SoundState.BG_MUSIC_MAIN);
            }
        }
    }

    // ========================================================================== //

    public void OnClickConfirm()
    {
        // Picks one stat to judge the choice: XP if device and cloud differ, else gems if they
        // differ, else coins. A warning popup appears when that stat is higher on the side not
        // chosen; otherwise the choice applies at once. Example: cloud XP higher and option 2
        // shows the popup, option 1 applies directly. With every stat equal, coin ties count as
        // cloud greater, so option 2 still warns; with no option picked (-1), OnClickApply runs
        // with no sync action.
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        if (!isCloudXPSame)
        {
            // Arabic text is reshaped by ArabicFixer, and a left-aligned label is flipped to right
            // alignment; this method only flips left to right.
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
    /// Closes the loading screen and confirmation popup; for a user whose mode is "fb" the Facebook
    /// login reward check runs again.
    /// </summary>
    public void OnClickCancel()
    {
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        loadingScreen.SetActive(false);

        cloudConfirmationPopUp.SetActive(false);
        if (Miveria.PBManager.User.mode.Equals("fb"))
        {
            FacebookManager.instance.CheckFBLoginReward();
        }
    }

    /// <summary>
    /// Applies the chosen sync option, then queues key -1 and city indexes 0 through
    /// citiesUnlocked.Length - 1 for cloud upload, each at most once.
    /// </summary>
    public void OnClickApply()
    {
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        GooglePlayServices.isResetDone = false;
        // On the Splash scene the popup belongs to GoogleCloudSave; elsewhere it is this object's
        // resetSyncPopUp together with its parent.
        if (SceneManager.GetActiveScene().name.Equals("Splash"))
        {
            GoogleCloudSave.instance.resetSyncPopUp.SetActive(false);
        }
        else
        {
            resetSyncPopUp.transform.parent.gameObject.SetActive(false);
            resetSyncPopUp.SetActive(false);
        }
        OnClickApplyCalled = true;

        switch (syncOptionChosen)
        {
            // Option 1 overwrites local progress with dataFromCloud, reparses it and reloads
            // MainMenu. LoadScene takes effect at the end of the frame, so the queueing below
            // still runs.
            case 1:
                FacebookManager.instance.ResetDataLocalyForMultipleFBAccount(false);
                GoogleCloudSave.instance.WriteCloudPBGameDataToLocal(dataFromCloud);
                PBManager.instance.ParseCityData();
                PBManager.instance.ParseAllDataAfterCheckingConflict();
                SceneManager.LoadScene("MainMenu");
                break;

            // Option 2 keeps device data and only closes the popup through OnClickCancel; -1 or
            // other values skip the switch.
            case 2:
                OnClickCancel();
                break;
        }

        if (!Global.listOfKeysToBePushedtoCloud.Contains(-1))
        {
            Global.listOfKeysToBePushedtoCloud.Add(-1);
        }

        // Example: with 4 entries in citiesUnlocked, keys -1, 0, 1, 2 and 3 end up queued.
        for (int i = 0; i < Global.citiesUnlocked.Length; i++)
        {
            if (!Global.listOfKeysToBePushedtoCloud.Contains(i))
            {
                Global.listOfKeysToBePushedtoCloud.Add(i);
            }
        }
    }

    /// <summary>
    /// Records the choice and restyles the popup: the chosen side gets blue sprites and green bars,
    /// the other grey, and its radio mark is shown. Values other than 1 or 2 still set
    /// syncOptionChosen and swap the confirm buttons but leave the styling unchanged.
    /// </summary>
    public void OnClickSelectSyncOption(int option)
    {
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        syncOptionChosen = option;
        resetSyncConfirmButton[0].SetActive(false);
        resetSyncConfirmButton[1].SetActive(true);
        switch (option)
        {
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
    /// Restores the no-choice look: both radio marks hidden and the first confirm button shown;
    /// syncOptionChosen is not reset.
    /// </summary>
    private void ResetCloudDataSyncButton()
    {
        resetSyncRadioButton[0].SetActive(false);
        resetSyncRadioButton[1].SetActive(false);
        resetSyncConfirmButton[0].SetActive(true);
        resetSyncConfirmButton[1].SetActive(false);
    }


    /// <summary>
    /// Fills the sync popup from device values and the given cloud snapshot, keeps the snapshot for
    /// OnClickApply, and sets the flags OnClickConfirm reads. Bars show the larger side at 1 and
    /// the smaller at 0.5.
    /// </summary>
    public void SetCloudSyncPopUpUIInCitySelection(PBGameData cloudGameData)
    {
        ResetCloudDataSyncButton();
        dataFromCloud = cloudGameData;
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
        // PlayerExperience.PL minus one indexes the target table, capped at the last entry: with
        // 50 targets, a value of 60 uses target[49] and a value of 3 uses target[2]. A value below
        // 1 indexes -1 and throws.
        int x = UpgradeManager.playerXP.target.Length;
        if (PlayerExperience.PL >= x)
        {
            PlayerExperience.Target = UpgradeManager.playerXP.target[x - 1];
            mobileData.xp.text = PlayerExperience.PL + " (" + PlayerExperience.PX + "/" + UpgradeManager.playerXP.target[x - 1] + ")";
        }
        else
        {
            PlayerExperience.Target = UpgradeManager.playerXP.target[PlayerExperience.PL - 1];
            mobileData.xp.text = PlayerExperience.PL + " (" + PlayerExperience.PX + "/" + UpgradeManager.playerXP.target[PlayerExperience.PL - 1] + ")";
        }
        mobileData.coins.text = GameManager.TC.ToString();
        mobileData.gems.text = GameManager.TG.ToString();
        cloudData.xp.text = cloudGameData.playerLevel + " (" + cloudGameData.playerExperience + "/" + cloudGameData.playerExperienceTarget + ")";
        cloudData.coins.text = cloudGameData.coins.ToString();
        cloudData.gems.text = cloudGameData.gems.ToString();

        // The device wins only when strictly ahead against playerLevel, or equal there and ahead
        // on playerExperience; an exact tie reaches the else branch, counting as cloud greater
        // with isCloudXPSame true.
        if ((PlayerExperience.PL > cloudGameData.playerLevel) ||
        ((PlayerExperience.PL == cloudGameData.playerLevel) && (PlayerExperience.PX > cloudGameData.playerExperience)))
        {
            mobileData.xpProgressBar.fillAmount = 1f;
            cloudData.xpProgressBar.fillAmount = 0.5f;
            isCloudXPGreater = false;
        }
        else
        {
            if ((PlayerExperience.PL == cloudGameData.playerLevel) && (PlayerExperience.PX == cloudGameData.playerExperience))
            {
                isCloudXPSame = true;
            }
            else
            {
                isCloudXPSame = false;
            }
            isCloudXPGreater = true;
            mobileData.xpProgressBar.fillAmount = 0.5f;
            cloudData.xpProgressBar.fillAmount = 1f;
        }

        // Equal coins count as cloud greater. Example: 500 on the device and 800 in the cloud
        // gives greater true, same false, device bar 0.5 and cloud bar 1.
        isCloudCoinsGreater = GameManager.TC <= cloudGameData.coins;
        isCloudCoinsSame = GameManager.TC == cloudGameData.coins;
        if (GameManager.TC > cloudGameData.coins)
        {
            mobileData.coinsProgressBar.fillAmount = 1f;
            cloudData.coinsProgressBar.fillAmount = 0.5f;
        }
        else
        {
            mobileData.coinsProgressBar.fillAmount = 0.5f;
            cloudData.coinsProgressBar.fillAmount = 1f;
        }

        isCloudGemsGreater = GameManager.TG <= cloudGameData.gems;
        isCloudGemsSame = GameManager.TG == cloudGameData.gems;
        if (GameManager.TG > cloudGameData.gems)
        {
            mobileData.gemsProgressBar.fillAmount = 1f;
            cloudData.gemsProgressBar.fillAmount = 0.5f;
        }
        else
        {
            mobileData.gemsProgressBar.fillAmount = 0.5f;
            cloudData.gemsProgressBar.fillAmount = 1f;
        }

        // Zero checks run last and override the comparisons above: a zero value empties that
        // side's bar, the device XP bar empties when PlayerExperience.PX is 0 and PL is 1, and the
        // cloud XP bar when playerLevel is 0.
        if (GameManager.TG == 0)
        {
            mobileData.gemsProgressBar.fillAmount = 0f;
        }

        if (GameManager.TC == 0)
        {
            mobileData.coinsProgressBar.fillAmount = 0f;
        }

        if (PlayerExperience.PX == 0 && PlayerExperience.PL == 1)
        {
            mobileData.xpProgressBar.fillAmount = 0f;
        }

        if (cloudGameData.gems == 0)
        {
            cloudData.gemsProgressBar.fillAmount = 0f;
        }

        if (cloudGameData.coins == 0)
        {
            cloudData.coinsProgressBar.fillAmount = 0f;
        }

        if (cloudGameData.playerLevel == 0)
        {
            cloudData.xpProgressBar.fillAmount = 0f;
        }
    }

    /// <summary>
    /// Starts the starter pack countdown only on city selection, or on level selection outside
    /// onboarding; it positions the timer labels per language but does not itself show the
    /// starterPack object.
    /// </summary>
    public void EnableStarterPack()
    {
        if (CurrentStateID.Equals(StateID.CitySelectionState) || (CurrentStateID.Equals(StateID.LevelSelectionState) && !OnBoarding.instance.onBoardingPlaying))
        {
            if (Global.oldLanguageSelected == "Arabic")
            {
                starterPackTimer.transform.localPosition = new Vector3(starterPackTimerPosArabic, starterPackTimer.transform.localPosition.y, starterPackTimer.transform.localPosition.z);
                starterPackTimerText.transform.localPosition = new Vector3(starterPackTimerTextPosArabic, starterPackTimerText.transform.localPosition.y, starterPackTimerText.transform.localPosition.z);
            }
            else
            {
                starterPackTimer.transform.localPosition = new Vector3(starterPackTimerPos, starterPackTimer.transform.localPosition.y, starterPackTimer.transform.localPosition.z);
                starterPackTimerText.transform.localPosition = new Vector3(starterPackTimerTextPos, starterPackTimerText.transform.localPosition.y, starterPackTimerText.transform.localPosition.z);
            }
            // Started by name so DisableStarterPack can stop it with the same string;
            // StopCoroutine with a string only stops coroutines started by name.
            StartCoroutine("RunStarterPackTimer");
        }
    }

    /// <summary>
    /// Also called by changeState whenever the pack is visible, so the tap sound plays on those
    /// calls too. If the all-levels-completed popup is open, the city map canvas and its parent are
    /// shown again before the pack is hidden.
    /// </summary>
    public void DisableStarterPack()
    {
        StopCoroutine("RunStarterPackTimer");
        if (CitySelectionState.instance.allLevelsCompletedPopUp.activeSelf)
        {
            CitySelectionState.instance.CityMapScreenCanvas.SetActive(true);
            CitySelectionState.instance.CityMapScreenCanvas.transform.parent.gameObject.SetActive(true);
        }
        starterPack.SetActive(false);
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
    }

    /// <summary>
    /// Recomputes the time left every second from the configured start time plus 3 days and the
    /// server's current time. Example: a start 46 h 30 m ago leaves 25 h 30 m, shown as 1d:1h:30m.
    /// After the end the TimeSpan is negative and its parts print with minus signs, e.g.
    /// 0d:-2h:-5m; the loop runs until stopped.
    /// </summary>
    private IEnumerator RunStarterPackTimer()
    {
        while (true)
        {
            // The start string is parsed on every tick; an unparsable value throws and ends the
            // coroutine.
            DateTime startDate = Convert.ToDateTime(ServerDataConfigHandler.StarterPackStartTime1);
            DateTime endDate = startDate.AddDays(3);
            TimeSpan timeDiff = endDate - SessionHandler.instance.currentTimeFromServer;
            int days = timeDiff.Days;
            int hours = timeDiff.Hours;
            int mins = timeDiff.Minutes;
            int sec = timeDiff.Seconds;
            string timeRemaining = "";
            timeRemaining = days + "d:" + hours + "h:" + mins + "m";
            starterPackTimer.text = timeRemaining;
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// Refreshes the offer button on whichever of the two map screens is current; other screens are
    /// left alone.
    /// </summary>
    public void CheckOfferButton()
    {
        if (CurrentStateID.Equals(StateID.CitySelectionState))
            GetComponent<CitySelectionState>().EnableOfferButton();
        if (CurrentStateID.Equals(StateID.LevelSelectionState))
            GetComponent<LevelSelection>().EnableOfferButton();
    }

    /// <summary>
    /// Starts a thread for the connectivity probe only when daily quests are enabled from the
    /// server; the call returns at once and isInternetAvaliable changes later.
    /// </summary>
    public static void CheckInternetConnectionInSeperateThread()
    {
        if (!Global.isDailyQuestEnabledFromServer)
            return;
        Thread t = new Thread(HasConnectionInBackground);
        t.Start();
    }
    /// <summary>
    /// Runs off the main thread, writes only the static flag and calls no Unity API; a stream that
    /// opens sets true, any exception sets false.
    /// </summary>
    static void HasConnectionInBackground()
    {

        try
        {
            using (WebClient client = new WebClient())
            using (client.OpenRead("http://www.google.com"))
            {
                isInternetAvaliable = true;
            }
        }
        catch
        {
            isInternetAvaliable = false;
        }
    }

}
