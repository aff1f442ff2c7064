/*
 * Runs a timed trip that turns a stake checked against GameManager.TC into gemsOffered added to
 * GameManager.TG, and drives the UI for it on the city map and on the slot machine screen. All
 * progress lives in PlayerPrefs behind the static properties, and the pair IsCoolDownPeriodOn /
 * CanClaimConvertedReward selects one of three pages: idle (neither set), converting (cooldown
 * only) or converted (claim only). OnEnableCustom reads that state and lays out whichever screen
 * MenuSystem reports. ConvertCoinsToGems stores start and end times taken from server time and
 * turns the cooldown on. RunConverterTimer then ticks each second until the end time passes and
 * flips the state to claimable. ClaimCovertedGems pays out, may raise Global.partyBusLevel, and
 * re-runs OnEnableCustom a second later.
 */
using System;
using System.Collections;
using ArabicSupport;
using UnityEngine;
using UnityEngine.UI;

public class CoinToGemConverter : MonoBehaviour
{
    public static PartyBusData partybusData = new PartyBusData();
    public static PartyBusInfoData partyBusInfoData = new PartyBusInfoData();
    [Header("           CITY MAP REFERENCE")]
    [Space]
    [Header("  DOUBLE DECKER ")]
    public Sprite[] cityMapTruckSprite = new Sprite[6];
    /// <summary>
    /// Hours a trip lasts. The 4 is only a starting value: CalculatePartyBusConfigData overwrites
    /// it from the server config row for the current level. ConvertCoinsToGems adds it to server
    /// time to get the end time, and OnEnableCustom shows it with an "hrs" suffix.
    /// </summary>
    public float cooldownDurationInHrs =4;
    /// <summary>
    /// Indexed directly by Global.partyBusLevel on the slot machine screen, so it needs an entry
    /// for every level that can be stored. The increment in CalculatePartyBusLevel never pushes the
    /// level past 4.
    /// </summary>
    public Sprite[] doubleDeckerTruckSprite = new Sprite[6];
    /// <summary>
    /// When false, OpenConvertingPage swaps the truck and NPC for the trip object. OnEnableCustom
    /// sets it false when it finds a trip already running. ClaimCovertedGems sets it true, so a
    /// trip started from the idle page keeps the truck visible for its exit animation.
    /// </summary>
    public bool cameFromConverterPage = true;

    #region INFO_POPUP_RERERENCE

    [Header("           INFO POPUP REFERENCE")]
    [Space]
    [Header("  PARTY BUS INFO ")]
    public GameObject infoPopUp;

    public Sprite greySpriteForBG;
    public Sprite blueSpriteForBG;
    /// <summary>
    /// One background per level. RestInfoPopUpElements and SetInfoPopUpElements index it from 0 to
    /// 4, so five entries are expected, each with a sibling named "Party_Bus".
    /// </summary>
    public Image[] busInfoBGImage;
    public GameObject infoButton;
    /// <summary>
    /// Level captions for the info popup, filled by RestInfoPopUpElements as the localized "level"
    /// word plus the 1-based index.
    /// </summary>
    public Text[] busLevelTextRef;

    #endregion

    #region WHEEL_REFERENCE

    [Header("           WHEEL REFERENCE")]
    [Space]
    public PartyBusWheel[] partyBusWheel;

    #endregion

    #region CITY_MAP_REFERENCE

    public GameObject cityMapTruckObject;
    public GameObject cityMapTimerImage;
    /// <summary>
    /// Receives the raw TimeSpan.ToString of the remaining time, for example "01:29:45", not the
    /// H/M/S form used on the slot machine screen.
    /// </summary>
    public Text cityMapTimerText;
    public GameObject cityMapDDPlayButton;
    public GameObject cityMapCoinGemsAnimation;
    public GameObject cityMapTimerObj;
    #endregion

    #region COMMON_REFERENCE

    [Space]
    [Header("            DEFAULT REFERENCES")]
    public int coinsRequired;
    public int gemsRequired;
    public int coinsOffered;
    public int gemsOffered;
    public SlotMachineState slotMachineState;
    public NotificationManager notificationManager;

    /// <summary>
    /// A single Animator whose controller is swapped between the entry and exit controllers by
    /// StartTruckIncomingAnimation and StartTruckOutGoingAnimation.
    /// </summary>
    public Animator doubleDeckerTruckAnimator;
    public RuntimeAnimatorController doubleDeckerTruckEntryAnimator;
    public RuntimeAnimatorController doubleDeckerTruckExitAnimator;
    public Image doubleDeckerTruckImg;

    public GameObject doubleDeckerTruckObject;
    public GameObject doubDeckerNPCCharacter;
    public Text npcCalloutTextReference;
    public Text coinValue;
    public Text gemValue;
    public Text timerText;
    public GameObject timerImg;

    /// <summary>
    /// Last remaining time computed by RunConverterTimer. Until the first tick it holds the default
    /// zero span, so texts built from it show "00:00:00".
    /// </summary>
    TimeSpan remaingTime;

    public int counter;

    /// <summary>
    /// Localization key for the NPC callout on the idle page.
    /// </summary>
    public String defaultNPCText;

    public Transform  coinPos;
    public Transform gemPos;

    public GameObject errorPopUp;

    /// <summary>
    /// Guards against a second RunConverterTimer coroutine. The loop sets it true on every pass and
    /// false only when the countdown ends, so callers start the coroutine only while it is false.
    /// </summary>
    public bool isTimerRunning = false;

    #endregion



    #region CONVERTER_PAGE_REFERENCE

    [Header("       CONVERTER PAGE REFERENCES")]
    [Space]
    public GameObject participateButton;
    /// <summary>
    /// Localization key for the NPC callout when the participate button is pressed.
    /// </summary>
    public string npcCalloutTextAtButtonPress;

    #endregion

    #region CONVERTING_PAGE_REFERENCE

    [Header("       CONVERTING PAGE REFERENCES")]
    [Space]
    public Text cooldownTimer;
    /// <summary>
    /// Localization key for the callout while a trip runs. Its text is expected to hold the
    /// placeholder "[HH:MM:SS]", which is replaced with the remaining time.
    /// </summary>
    public string npcCalloutTextAtTrip;
    public GameObject doubleDeckerTripObject;

    #endregion

    #region CONVERTED_PAGE

    [Header("        CONVERTED PAGE REFERENCES")]
    [Space]
    public GameObject claimButton;
    /// <summary>
    /// Localization key for the callout shown when the reward is ready to claim.
    /// </summary>
    public string npcCalloutTextAtClaim;
    
    #endregion

    /// <summary>
    /// Stored with DateTime.ToString and read back with DateTime.Parse, both in the current
    /// culture. When the key is missing the getter formats the current time and parses it again, so
    /// it yields the current time to the second.
    /// </summary>
    public static DateTime PartyStartedDate
    {
        get
        {
            return DateTime.Parse(PlayerPrefs.GetString("PartyStartedDateTime", DateTime.Now.ToString()));
        }
        set { PlayerPrefs.SetString("PartyStartedDateTime", value.ToString()); }
    }

    /// <summary>
    /// True from the moment a trip starts until RunConverterTimer sees the end time pass. Together
    /// with CanClaimConvertedReward it encodes the idle, converting and converted states.
    /// </summary>
    public static bool IsCoolDownPeriodOn
    {
        get { return PlayerPrefsX.GetBool("IsCoolDownPeriodOn", false); }
        set { PlayerPrefsX.SetBool("IsCoolDownPeriodOn", value); }

    }

    public static bool SeenAnimationOnClaim
    {
        get { return PlayerPrefsX.GetBool("SeenAnimationOnClaim", false); }
        set { PlayerPrefsX.SetBool("SeenAnimationOnClaim", value); }
    }

    public static bool SeenBanner
    {
        get { return PlayerPrefsX.GetBool("SeenBanner", false); }
        set { PlayerPrefsX.SetBool("SeenBanner", value); }
    }

    /// <summary>
    /// Defaults to true, so a fresh install takes the first-trip path that needs no stake.
    /// ConvertCoinsToGems clears it once the first trip starts.
    /// </summary>
    public static bool IsGoingFirstTime
    {
        get { return PlayerPrefsX.GetBool("IsGoingFirstTime", true); }
        set { PlayerPrefsX.SetBool("IsGoingFirstTime", value); }
    }

    /// <summary>
    /// Set by RunConverterTimer when a trip ends and cleared as the first step of
    /// ClaimCovertedGems, which also makes a repeated claim tap do nothing.
    /// </summary>
    public static bool CanClaimConvertedReward
    {
        get { return PlayerPrefsX.GetBool("CanClaimConvertedReward", false); }
        set { PlayerPrefsX.SetBool("CanClaimConvertedReward", value); }
    }

    /// <summary>
    /// An empty or missing key returns default(DateTime). OnEnableCustom treats that value,
    /// together with the same result from ConverterTimerEndTime, as "no trip has ever been
    /// started". Convert.ToDateTime parses in the current culture, matching the ToString in the
    /// setter.
    /// </summary>
    public static DateTime ConverterTimerStaredTime
    {
        get
        {
            String tempValue = string.Empty;

            tempValue = PlayerPrefs.GetString("ConverterTimerStaredTime", String.Empty);

            if (!String.IsNullOrEmpty(tempValue))
            {
                return Convert.ToDateTime(tempValue);
            }

            return default(DateTime);
        }
        set { PlayerPrefs.SetString("ConverterTimerStaredTime", value.ToString()); }
    }

    /// <summary>
    /// Absolute end of the current trip in server time. RunConverterTimer subtracts the current
    /// server time from it each tick.
    /// </summary>
    public static DateTime ConverterTimerEndTime
    {
        get
        {
            String tempValue = string.Empty;

            tempValue = PlayerPrefs.GetString("ConverterTimerEndTime", String.Empty);

            if (!String.IsNullOrEmpty(tempValue))
            {
                return Convert.ToDateTime(tempValue);
            }

            return default(DateTime);
        }
        set { PlayerPrefs.SetString("ConverterTimerEndTime", value.ToString()); }
    }

    /// <summary>
    /// Count of claims made on the same day of month as PartyStartedDate, reset to 0 by
    /// ClaimCovertedGems otherwise. A value above 4 subscribes the high frequency topic.
    /// </summary>
    public static int PartiesDay
    {
        get { return PlayerPrefs.GetInt("PartiesDay", 0); }
        set { PlayerPrefs.SetInt("PartiesDay", value); }
    }

    #region singleton

    static CoinToGemConverter _instance;

    /// <summary>
    /// Falls back to FindObjectOfType when accessed before any Awake has registered an instance, so
    /// early callers still get an object if one is loaded.
    /// </summary>
    public static CoinToGemConverter instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<CoinToGemConverter>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Keeps the first instance that wakes. A later instance does not replace it, and any later
    /// instance stays live alongside it.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    #endregion

    /// <summary>
    /// Copies cost, gem payout and cooldown hours from the config row at Global.partyBusLevel, or
    /// from row 4 for level 5 and above. With level 2, row 2's coinCost becomes coinsRequired.
    /// Reaching row 4 needs at least five rows. A null or empty config leaves the previous values,
    /// such as the default 4 hours.
    /// </summary>
    public void CalculatePartyBusConfigData()
    {
        if (SessionHandler.instance.serverDataConfigHandler.partyBusConfig != null
            && SessionHandler.instance.serverDataConfigHandler.partyBusConfig.Length > 0)
        {
            if (Global.partyBusLevel < 5)
            {
                coinsRequired = SessionHandler.instance.serverDataConfigHandler.partyBusConfig[Global.partyBusLevel].coinCost;
                gemsOffered =
                    SessionHandler.instance.serverDataConfigHandler.partyBusConfig[Global.partyBusLevel].payoutGem;
                cooldownDurationInHrs = SessionHandler.instance.serverDataConfigHandler.partyBusConfig[Global.partyBusLevel].coolDownTimeInHours;
            }
            else
            {
                coinsRequired = SessionHandler.instance.serverDataConfigHandler.partyBusConfig[4].coinCost;
                gemsOffered =
                    SessionHandler.instance.serverDataConfigHandler.partyBusConfig[4].payoutGem;
                cooldownDurationInHrs = SessionHandler.instance.serverDataConfigHandler.partyBusConfig[4].coolDownTimeInHours;
            }
        }
    }

    /// <summary>
    /// Raises the level by at most one per call, once Global.noOfPartyBusRewared reaches the
    /// current row's targetSession. With level 1, a target of 6 and a count of 6, the level becomes
    /// 2 and wheel pair 2 is shown. At level 4 the increment is clamped straight back to 4, so only
    /// the wheels are refreshed.
    /// </summary>
    public void CalculatePartyBusLevel()
    {
        if (Global.partyBusLevel < 5&& Global.noOfPartyBusRewared >= SessionHandler.instance.serverDataConfigHandler.partyBusConfig[Global.partyBusLevel].targetSession)
        {
            Global.partyBusLevel++;
            if (Global.partyBusLevel > 4)
            {
                Global.partyBusLevel = 4;
            }

            // Hides every wheel pair first, so exactly one pair, the current level's, is visible
            // afterwards.
            for (int i = 0;
                i < 5;
                i++)
            {
                partyBusWheel[i].frontWheel.SetActive(false);
                partyBusWheel[i].backWheel.SetActive(false);
            }

            partyBusWheel[Global.partyBusLevel].frontWheel.SetActive(true);
            partyBusWheel[Global.partyBusLevel].backWheel.SetActive(true);
        }
    }

    /// <summary>
    /// Lays out either the city map or the slot machine screen from the stored trip state. Any
    /// other menu state only refreshes config and onboarding flags. ClaimCovertedGems also calls it
    /// through Invoke to redraw after a claim.
    /// </summary>
    public void OnEnableCustom()
    {
        if (SessionHandler.instance != null)
        {
            // The server time request is a coroutine, so this call carries on with whatever time
            // is present now. The countdown waits for the time to arrive.
            if (SessionHandler.instance.currentTimeFromServer.Equals(default(DateTime)))
            {
                Debug.LogError("DATE TIME URL ::5");
                StartCoroutine(SessionHandler.instance.GetServerTime());
            }
        }

        // Config is refreshed before any text below reads coinsRequired, gemsOffered or
        // cooldownDurationInHrs.
        CalculatePartyBusConfigData();

        // Finishing the info onboarding implies the trip onboarding is finished too.
        if(Global.IsPartyBusInfoOnBoardingDone)
            Global.IsPartyBusOnBoardingDone = true;


        if (MenuSystem.instance.CurrentStateID == StateID.CitySelectionState)
        {
            
            // The truck sprite is chosen by level before the offline check, so even the early
            // return shows the right bus.
            cityMapTruckObject.transform.GetChild(0).gameObject.GetComponent<Image>().sprite =
                cityMapTruckSprite[Global.partyBusLevel];

            // Offline with PL of 7 or more, the truck and play button are shown and the method
            // returns before reading any timer state.
            if (!MenuSystem.HasConnection() && PlayerExperience.PL >= 7)
            {
                cityMapTruckObject.SetActive(true);
                cityMapDDPlayButton.SetActive(true);
                cityMapCoinGemsAnimation.SetActive(false);
                return;
            }

            // Converting state: the truck is hidden and the timer is shown. The text written here
            // is the last remaingTime, which the coroutine refreshes each second.
            if (IsCoolDownPeriodOn && !CanClaimConvertedReward)
            {
                if (!isTimerRunning)
                {
                    StartCoroutine(RunConverterTimer());
                }
                cityMapTruckObject.SetActive(false);
                cityMapDDPlayButton.SetActive(false);
                cityMapTimerImage.SetActive(true);
                cityMapCoinGemsAnimation.SetActive(false);
                cityMapTimerObj.SetActive(true);
                cityMapTimerText.text = remaingTime.ToString();
                cameFromConverterPage = false;

            }
            else if (!IsCoolDownPeriodOn && CanClaimConvertedReward)
            {
                cityMapTimerObj.SetActive(false);
                cityMapCoinGemsAnimation.SetActive(true);
                cityMapTruckObject.SetActive(true);
                if (Global.isCruiseRoyaleOnBoardingDone)
                {
                    cityMapDDPlayButton.SetActive(true);
                }
                cityMapTimerImage.SetActive(false);
            }
            else
            {
                cityMapTimerObj.SetActive(false);
                cityMapTruckObject.SetActive(true);
                if (Global.isCruiseRoyaleOnBoardingDone)
                {
                    cityMapDDPlayButton.SetActive(true);
                }
                cityMapTimerImage.SetActive(false);
                cityMapCoinGemsAnimation.SetActive(false);
            }


        }
        else if (MenuSystem.instance.CurrentStateID == StateID.SlotMachineState)
        {
            // Same wheel reset as CalculatePartyBusLevel, so the displayed wheels always match the
            // stored level when the screen opens.
            for (int i = 0;
                i < 5;
                i++)
            {
                partyBusWheel[i].frontWheel.SetActive(false);
                partyBusWheel[i].backWheel.SetActive(false);
            }

            partyBusWheel[Global.partyBusLevel].frontWheel.SetActive(true);
            partyBusWheel[Global.partyBusLevel].backWheel.SetActive(true);
            timerImg.SetActive(true);
            doubleDeckerTruckImg.sprite = doubleDeckerTruckSprite[Global.partyBusLevel];

            // The price reads "free" only when IsGoingFirstTime holds and neither timer has ever
            // been stored. In every other case the config cost is shown and the info button is
            // enabled.
            if (IsGoingFirstTime)
            {
                if (ConverterTimerStaredTime.Equals(default(DateTime)) && ConverterTimerEndTime.Equals(default(DateTime)))
                {

                    // First visit with trip onboarding pending: input is locked, the claim part of
                    // the NPC and the back button are hidden, and the onboarding step that points
                    // at the trip is shown.
                    if (!Global.IsPartyBusOnBoardingDone)
                    {

                        // disable info button
                        infoButton.GetComponent<Button>().enabled = false;

                        // disable claim button
                        doubDeckerNPCCharacter.transform.GetChild(1).gameObject.SetActive(false);


                        // disable interacting on screen
                        OnBoarding.instance.onBoardingPlaying = true;

                        // start onboarding o free trip
                        OnBoarding.instance.DisplayInGameOnBoarding(
                            InGameBoardingIDs.takeATripOnCruiseRoyaleMsg2);

                        // disable back button
                        slotMachineState.backButton.SetActive(false);

                        // send analytics event for party bus started ftue
                        AnalyticsManager.instance.SendAnalyticsEvent(
                            AnalyticsManager.AnalyticsEventName.party_bus_ftue_started);
                    }

                    // For Arabic the localized text is passed through ArabicFixer, and a
                    // left-aligned label is flipped to right alignment.
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        coinValue.text = ArabicFixer.Fix(Localization.Get("free"), false, false);
                        if (coinValue.alignment == TextAnchor.MiddleLeft)
                        {
                            coinValue.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        coinValue.text = Localization.Get("free");
                    }
                }
                else
                {
                    infoButton.GetComponent<Button>().enabled = true;
                    coinValue.text = coinsRequired.ToString();
                }
            }
            else
            {
                infoButton.GetComponent<Button>().enabled = true;
                coinValue.text = coinsRequired.ToString();
            }


            // The info button onboarding runs only after the trip onboarding is done and while the
            // info step itself is still pending.
            if (!Global.IsPartyBusInfoOnBoardingDone && Global.IsPartyBusOnBoardingDone)
            {
                // disable interacting on screen
                OnBoarding.instance.onBoardingPlaying = true;

                // start info onboarding
                OnBoarding.instance.DisplayInGameOnBoarding(
                    InGameBoardingIDs.tapOnInfoButtonPartyBus);

                // disable back button
                slotMachineState.backButton.SetActive(false);
            }

            // With cooldownDurationInHrs of 4 the label reads "4hrs". A fractional value such as
            // 1.5 reads "1.5hrs".
            gemValue.text = gemsOffered.ToString();
            timerText.text = cooldownDurationInHrs.ToString();
            timerText.text = timerText.text + "hrs";


            // The idle state opens the converter page. Any other state hides the participate
            // button, and the checks below open the converting page (starting the countdown if it
            // is not already running) or the converted page.
            if (!CanClaimConvertedReward && !IsCoolDownPeriodOn)
            {
                OpenConverterPage();
            }
            else
            {

                participateButton.SetActive(false);
            }

            if (IsCoolDownPeriodOn)
            {
                cameFromConverterPage = false;
                OpenConvertingPage();
                if (!isTimerRunning)
                {
                    StartCoroutine(RunConverterTimer());
                }
            }
            else if (CanClaimConvertedReward)
            {
                OpenConvertedPage();
            }

            // Status strings and the party-active flag are recorded for the analytics and
            // properties managers according to the same three states.
            Global.sourceName = "City Map Screen";
            if (!IsCoolDownPeriodOn && !CanClaimConvertedReward)
            {
                Global.partyBusStatus = "Bus Idle";
                TopicsAndProperties.PropertiesManager.GetInstance().SetStatPartyActive(false);
            }
            else if (IsCoolDownPeriodOn && !CanClaimConvertedReward)
            {
                Global.partyBusStatus = "Bus Busy";
                TopicsAndProperties.PropertiesManager.GetInstance().SetStatPartyActive(true);
                TopicsAndProperties.PropertiesManager.GetInstance().SetPlayerTotalPartiesStarted(Global.noOfPartyBusFunded);
            }
            else if (!IsCoolDownPeriodOn && CanClaimConvertedReward)
            {
                Global.partyBusStatus = "Bus Party Done Reward Ready";
                TopicsAndProperties.PropertiesManager.GetInstance().SetStatPartyActive(false);

            }

            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.party_bus_screen_shown);

        }


    }

    public static double timeInMinForAnalytic;

    /// <summary>
    /// Starts a trip. It needs a connection, shown as an error popup when absent, and a server
    /// time, requested and then abandoned so the player taps again. After that the first trip needs
    /// no stake, and later trips need coinsRequired to be at most GameManager.TC.
    /// </summary>
    public void ConvertCoinsToGems()
    {

        if (!MenuSystem.HasConnection())
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
            errorPopUp.SetActive(true);
            errorPopUp.GetComponent<Canvas>().sortingOrder = 75;
            return;
        }

        // Trip times are based on server time, so nothing starts until it has arrived.
        if (SessionHandler.instance.currentTimeFromServer.Equals(default(DateTime)))
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
            StartCoroutine(SessionHandler.instance.GetServerTime());
            return;
        }


        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        SoundManager.instance.PlaySFX(SoundState.SFX_BUS_START);

        // First-trip path: it hides the onboarding step and shows the claim part of the NPC again.
        if (IsGoingFirstTime)
        {
            OnBoarding.instance.HideInGameOnBoarding(
                InGameBoardingIDs.takeATripOnCruiseRoyaleMsg2);
            doubDeckerNPCCharacter.transform.GetChild(1).gameObject.SetActive(true);

            // The end time is server time plus the cooldown hours. At server time 10:00 with 4
            // hours the end is 14:00. The start time is kept for the elapsed-minutes analytic in
            // ClaimCovertedGems.
            ConverterTimerEndTime = SessionHandler.instance.currentTimeFromServer.AddHours(cooldownDurationInHrs);
            ConverterTimerStaredTime = SessionHandler.instance.currentTimeFromServer;

            TopicsAndProperties.TopicsManager.GetInstance().SubscribeToTopic(TopicsAndProperties.TopicsJson.Topics.ftue_party_bus_completed);
            TopicsAndProperties.TopicsManager.GetInstance().SubscribeToTopic(TopicsAndProperties.TopicsJson.Topics.party_bus_avoiders);

            // Setting the cooldown flag before anything else reads it makes the check at the timer
            // start, and OnEnableCustom, see a running trip.
            IsCoolDownPeriodOn = true;

            if (IsGoingFirstTime)
            {
                // Clearing the flag makes the next trip take the paid path. The funded count and
                // last start time are pushed to the properties manager and saved.
                IsGoingFirstTime = false;
                AnalyticsManager.instance.SendAnalyticsEvent(
                    AnalyticsManager.AnalyticsEventName.party_bus_ftue_done);

                Global.noOfPartyBusFunded++;
                Global.LastPartyStartTime = SessionHandler.instance.CurrentTimeFromServer.ToString();
                TopicsAndProperties.PropertiesManager.GetInstance().SetLastPartyStartTime(Global.LastPartyStartTime);
                TopicsAndProperties.PropertiesManager.GetInstance().SetStatPartyActive(true);
                TopicsAndProperties.PropertiesManager.GetInstance().SetPlayerTotalPartiesStarted(Global.noOfPartyBusFunded);
                Miveria.PBManager.instance.SavePropertiesData();

                AnalyticsManager.instance.SendAnalyticsEvent(
                    AnalyticsManager.AnalyticsEventName.party_bus_funded);


            }
            else
            {
                // deduct coins
                GameManager.TC -= coinsRequired;
                Global.sinkType = "Party Bus Funded";
                Global.gcSunk = coinsRequired.ToString();
                Global.pcSunk = "0";
                Global.gcSunkDouble = coinsRequired;
                Global.pcSunkDouble = 0;
                Global.upgradeName = string.Empty + Global.noOfPartyBusFunded;
                Global.noOfPartyBusFunded++;
                Global.LastPartyStartTime = SessionHandler.instance.CurrentTimeFromServer.ToString();
                TopicsAndProperties.PropertiesManager.GetInstance().SetLastPartyStartTime(Global.LastPartyStartTime);
                TopicsAndProperties.PropertiesManager.GetInstance().SetStatPartyActive(true);
                TopicsAndProperties.PropertiesManager.GetInstance().SetPlayerTotalPartiesStarted(Global.noOfPartyBusFunded);
                Miveria.PBManager.instance.SavePropertiesData();
                Global.itemCurrentUpgradeLevel = (Global.partyBusLevel + 1);
                AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sunk);

                AnalyticsManager.instance.SendAnalyticsEvent(
                    AnalyticsManager.AnalyticsEventName.party_bus_funded);
                GenerateCollectableCoins.instance.GenerateCoins(2, coinPos.position,
                    participateButton.transform.position);

            }


            // The HUD is redrawn after any change to GameManager.TC.
            slotMachineState.UpdateHUD();

            // The callout, the outgoing truck animation and the countdown start only when no
            // countdown is already running.
            if (!isTimerRunning && IsCoolDownPeriodOn)
            {

                string text = Localization.Get(npcCalloutTextAtTrip);
                text = Localization.Get(npcCalloutTextAtTrip);
                text = text.Replace("[HH:MM:SS]", remaingTime.ToString());
                npcCalloutTextReference.text = text;

                if (Global.oldLanguageSelected == "Arabic")
                {
                    npcCalloutTextReference.text = ArabicFixer.Fix(npcCalloutTextReference.text, false, false) + remaingTime.ToString();

                }
                else
                {
                    npcCalloutTextReference.text = npcCalloutTextReference.text + remaingTime.ToString();

                }


                StartTruckOutGoingAnimation();
                StartCoroutine(RunConverterTimer());
            }
            // cameFromConverterPage is normally still true here, so the truck stays visible for
            // its exit animation instead of being swapped for the trip object.
            OpenConvertingPage();
        }
        else
        {
            // Paid path: coinsRequired is compared with GameManager.TC. With 500 required and 400
            // held, the not-enough popup is shown and nothing is stored apart from the save and
            // resets at the end of the method.
            if (coinsRequired <= GameManager.TC)
            {
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                ConverterTimerEndTime = SessionHandler.instance.currentTimeFromServer.AddHours(cooldownDurationInHrs);
                ConverterTimerStaredTime = SessionHandler.instance.currentTimeFromServer;

                // A paid trip moves the player from the avoiders topic to the engagers topic.
                TopicsAndProperties.TopicsManager.GetInstance().UnsubscribeToTopic(TopicsAndProperties.TopicsJson.Topics.party_bus_avoiders);
                TopicsAndProperties.TopicsManager.GetInstance().SubscribeToTopic(TopicsAndProperties.TopicsJson.Topics.party_bus_engagers);
                IsCoolDownPeriodOn = true;
                if (IsGoingFirstTime)
                {
                    IsGoingFirstTime = false;

                    AnalyticsManager.instance.SendAnalyticsEvent(
                        AnalyticsManager.AnalyticsEventName.party_bus_ftue_done);
                    Global.noOfPartyBusFunded++;
                    Global.LastPartyStartTime = SessionHandler.instance.CurrentTimeFromServer.ToString();
                    Miveria.PBManager.instance.SavePropertiesData();
                    TopicsAndProperties.PropertiesManager.GetInstance().SetLastPartyStartTime(Global.LastPartyStartTime);
                    TopicsAndProperties.PropertiesManager.GetInstance().SetStatPartyActive(true);
                    TopicsAndProperties.PropertiesManager.GetInstance().SetPlayerTotalPartiesStarted(Global.noOfPartyBusFunded);


                    AnalyticsManager.instance.SendAnalyticsEvent(
                        AnalyticsManager.AnalyticsEventName.party_bus_funded);

                }
                else
                {
                    // deduct coins
                    GameManager.TC -= coinsRequired;
                    Global.noOfPartyBusFunded++;
                    Global.LastPartyStartTime = SessionHandler.instance.CurrentTimeFromServer.ToString();
                    Miveria.PBManager.instance.SavePropertiesData();

                    TopicsAndProperties.PropertiesManager.GetInstance().SetLastPartyStartTime(Global.LastPartyStartTime);
                    TopicsAndProperties.PropertiesManager.GetInstance().SetStatPartyActive(true);
                    TopicsAndProperties.PropertiesManager.GetInstance().SetPlayerTotalPartiesStarted(Global.noOfPartyBusFunded);


                    Global.sinkType = "Party Bus Funded";
                    Global.gcSunk = coinsRequired.ToString();
                    Global.pcSunk = "0";
                    Global.gcSunkDouble = coinsRequired;
                    Global.pcSunkDouble = 0;
                    Global.upgradeName = string.Empty + Global.noOfPartyBusFunded;

                    Global.itemCurrentUpgradeLevel = (Global.partyBusLevel + 1);
                    AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sunk);

                    AnalyticsManager.instance.SendAnalyticsEvent(
                        AnalyticsManager.AnalyticsEventName.party_bus_funded);
                    GenerateCollectableCoins.instance.GenerateCoins(2, coinPos.position,
                        participateButton.transform.position);
                }


                // The HUD is redrawn so the deduction shows at once.
                slotMachineState.UpdateHUD();

                if (!isTimerRunning && IsCoolDownPeriodOn)
                {
                    string text = Localization.Get(npcCalloutTextAtTrip);
                    text = text.Replace("[HH:MM:SS]", remaingTime.ToString());
                    npcCalloutTextReference.text = text;


                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        npcCalloutTextReference.text =
                            ArabicFixer.Fix(npcCalloutTextReference.text, false, false) + remaingTime.ToString();

                    }
                    else
                    {
                        npcCalloutTextReference.text = npcCalloutTextReference.text + remaingTime.ToString();
                    }

                    StartTruckOutGoingAnimation();
                    StartCoroutine(RunConverterTimer());
                }
                OpenConvertingPage();
            }
            else
            {
                string tempText;

                if (Global.oldLanguageSelected == "Arabic")
                {
                    tempText = ArabicFixer.Fix(Localization.Get("notEnoughCoins"), false, false);
                }
                else
                {
                    tempText = Localization.Get("notEnoughCoins");
                }

                MainMenuState.instance.DisplayTextPopUp(true, tempText, true);

                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
            }
        }

        // Runs on every path past the two early returns, including not having enough. Resetting
        // SeenAnimationOnClaim makes the next converted page play the incoming truck animation.
        Miveria.PBManager.instance.SavePartyBusData();
        SeenAnimationOnClaim = false;
        SeenBanner = false;
    }

    public void SetNotificationForConversion()
    {
    }

    /// <summary>
    /// Recomputes the remaining time once a second. While there is no server time, no connection or
    /// no cooldown, the loop only waits and loops again. Remaining is end time minus server time:
    /// with the end at 14:00 and server time 12:30:15 it is 1:29:45, shown as "1H:29M:45S" and
    /// substituted into the trip callout.
    /// </summary>
    public IEnumerator RunConverterTimer()
    {
        while (true)
        {
            // Set on every pass, so the flag reads true for as long as the loop is alive.
            isTimerRunning = true;
            if (!SessionHandler.instance.currentTimeFromServer.Equals(default(DateTime)))
            {
                if (MenuSystem.CheckInternetConnection() && IsCoolDownPeriodOn)
                {
                    remaingTime = ConverterTimerEndTime - SessionHandler.instance.currentTimeFromServer;

                    int days = remaingTime.Days;
                    int hours = remaingTime.Hours;
                    int minutes = remaingTime.Minutes;
                    int sec = remaingTime.Seconds;

                    string str = hours + "H:" + minutes + "M:" + sec + "S";
                    cooldownTimer.text = str;

                    string text = Localization.Get(npcCalloutTextAtTrip);
                    text = text.Replace("[HH:MM:SS]", str);
                    npcCalloutTextReference.text = text;

                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        npcCalloutTextReference.text = ArabicFixer.Fix(npcCalloutTextReference.text, false, false);
                    }
                    else
                    {
                        npcCalloutTextReference.text = npcCalloutTextReference.text;
                    }


                    cityMapTimerText.text = remaingTime.ToString();

                    // Once the end time has passed, the span is zero or negative and every
                    // component is at most zero. A span of -00:00:03 has components 0, 0, 0 and
                    // -3, so the end branch runs.
                    if (days <= 0 && hours <= 0 && minutes <= 0 && sec <= 0)
                    {
                        str = 0 + "H:" + 0 + "M:" + 0 + "S";
                        // CitySelectionState is told first. The state then flips to claimable, the
                        // converted page opens, the state is saved, and the loop breaks with
                        // isTimerRunning false so a later trip can start a new coroutine.
                        CitySelectionState.instance.CheckForConverterTimerEnd();
                        cooldownTimer.text = str;
                        cityMapTimerText.text = remaingTime.ToString();

                        doubDeckerNPCCharacter.SetActive(false);

                        isTimerRunning = false;
                        IsCoolDownPeriodOn = false;
                        CanClaimConvertedReward = true;


                        OpenConvertedPage();

                        Miveria.PBManager.instance.SavePartyBusData();
                        TopicsAndProperties.PropertiesManager.GetInstance().SetStatPartyActive(false);
                        break;
                    }
                }
            }
            yield return new WaitForSeconds(1.0f);
        }
    }

    /// <summary>
    /// Pays out a finished trip. The flag is cleared first, so a second tap does nothing. It adds
    /// gemsOffered to GameManager.TG and updates counters, topics and analytics.
    /// </summary>
    public void ClaimCovertedGems()
    {
        if (CanClaimConvertedReward)
        {
            CanClaimConvertedReward = false;
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
            GenerateCollectableCoins.instance.GenerateGolds(2, participateButton.transform.position,
                gemPos.position);
            cityMapTimerObj.SetActive(false);
            GameManager.TG = GameManager.TG + gemsOffered;

            slotMachineState.UpdateHUD();

            cameFromConverterPage = true;
            // After one second both state flags are false, so OnEnableCustom redraws the idle
            // page.
            Invoke("OnEnableCustom", 1);
            counter = 0;
            Global.noOfPartyBusRewared++;
            // The claim count rises before CalculatePartyBusLevel runs below, so this claim counts
            // toward the level target.
            Global.lastPartyClaimTime = SessionHandler.instance.CurrentTimeFromServer.ToString();
            Miveria.PBManager.instance.SavePropertiesData();



            TopicsAndProperties.PropertiesManager.GetInstance().SetLastPartyClaimTime(Global.lastPartyClaimTime);
            // Only the day of month is compared, so the counter rises when PartyStartedDate falls
            // on today's day number and resets to 0 otherwise.
            if (PartyStartedDate.Day == DateTime.Today.Day)
            {
                PartiesDay++;
            }
            else
            {
                PartiesDay = 0;
            }
            if (PartiesDay > 4)
            {
                TopicsAndProperties.TopicsManager.GetInstance().SubscribeToTopic(TopicsAndProperties.TopicsJson.Topics.party_bus_high_frequency_engagers);
            }

            // Both volume topics are dropped and at most one is re-added: above 12 claims gives
            // high, 7 to 12 gives medium, and 6 or fewer gives neither. A count of 7 subscribes
            // medium.
            TopicsAndProperties.TopicsManager.GetInstance().UnsubscribeToTopic(TopicsAndProperties.TopicsJson.Topics.party_bus_medium_volume_engagers, TopicsAndProperties.TopicsJson.Topics.party_bus_high_volume_engagers);
            if (Global.noOfPartyBusRewared > 12)
            {
                TopicsAndProperties.TopicsManager.GetInstance().SubscribeToTopic(TopicsAndProperties.TopicsJson.Topics.party_bus_high_volume_engagers);
            }
            else if (Global.noOfPartyBusRewared > 6)
            {
                TopicsAndProperties.TopicsManager.GetInstance().SubscribeToTopic(TopicsAndProperties.TopicsJson.Topics.party_bus_medium_volume_engagers);
            }

            // These globals feed the currency_sourced event sent just below. sourceName is
            // overwritten right after it for later events.
            Global.sourceType = "Party Bus Claim";
            Global.pcSourced = gemsOffered.ToString();
            Global.gcSourced = "0";
            Global.pcSourcedDouble = (double)gemsOffered;
            Global.gcSourcedDouble = 0;
            Global.monetizedPCCollection = Global.monetizedPCCollection + gemsOffered;
            Global.monetizedGCCollection = Global.monetizedGCCollection;
            Global.sourceName = string.Empty + Global.noOfPartyBusRewared;
            Global.offerID = "null";
            Global.pitchResult = "null";
            Global.pitchID = string.Empty + Global.partyBusLevel;
            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sourced);
            Global.sourceName = "Party Bus Level " + Global.partyBusLevel;
            CalculatePartyBusLevel();
            Miveria.PBManager.instance.SavePartyBusData();
            // Minutes from the stored start to now. Zero or negative differences are reported as
            // 0, so the analytic never goes below zero.
            TimeSpan timeInMinutes = SessionHandler.instance.currentTimeFromServer - ConverterTimerStaredTime;
            if (timeInMinutes.TotalMinutes <= 0)
            {
                timeInMinForAnalytic = 0;
            }
            else
            {
                timeInMinForAnalytic = timeInMinutes.TotalMinutes;

            }
            // The sourced amounts are written again before the reward_claimed event, which follows
            // the level recalculation.
            Global.gcSourcedDouble = 0;
            Global.pcSourcedDouble = gemsOffered;

            AnalyticsManager.instance.SendAnalyticsEvent(
                AnalyticsManager.AnalyticsEventName.party_bus_reward_claimed);

            SeenBanner = true;

        }

    }

    /// <summary>
    /// Shows the converting page. The trip object replaces the truck and NPC only when
    /// cameFromConverterPage is false, meaning the screen was opened on a trip already under way.
    /// </summary>
    void OpenConvertingPage()
    {
        participateButton.SetActive(false);

        if (!cameFromConverterPage)
        {
            doubleDeckerTruckObject.SetActive(false);
            doubDeckerNPCCharacter.SetActive(false);
            doubleDeckerTripObject.SetActive(true);
        }
        cooldownTimer.transform.parent.gameObject.SetActive(true);
        infoButton.GetComponent<Button>().enabled = true;
    }

    /// <summary>
    /// Shows the converted page. Unless SeenAnimationOnClaim is set, the truck drives in with the
    /// entry controller. Otherwise the NPC, claim text and claim button are shown directly and the
    /// animator is disabled to keep the static pose. The city map widgets are set to the
    /// reward-ready layout in both cases.
    /// </summary>
    void OpenConvertedPage()
    {
        infoButton.GetComponent<Button>().enabled = true;
        timerText.text = string.Empty;
        timerImg.SetActive(false);
        cooldownTimer.transform.parent.gameObject.SetActive(false);
        if (!SeenAnimationOnClaim)
        {
            StartTruckIncomingAnimation();
            SoundManager.instance.PlaySFX(SoundState.SFX_BUS_START);
        }
        else
        {
            doubDeckerNPCCharacter.SetActive(true);
            doubleDeckerTripObject.SetActive(false);
            doubDeckerNPCCharacter.SetActive(true);
            if (Global.oldLanguageSelected == "Arabic")
            {
                npcCalloutTextReference.text = ArabicFixer.Fix(Localization.Get(npcCalloutTextAtClaim), false, false);
                if (npcCalloutTextReference.alignment == TextAnchor.MiddleLeft)
                {
                    npcCalloutTextReference.alignment = TextAnchor.MiddleRight;
                }
            }
            else
            {
                npcCalloutTextReference.text = Localization.Get(npcCalloutTextAtClaim);
            }
            claimButton.SetActive(true);
            doubleDeckerTruckAnimator.enabled = false;
        }
        cityMapCoinGemsAnimation.SetActive(true);
        cityMapTruckObject.SetActive(true);
        if (Global.isCruiseRoyaleOnBoardingDone)
        {
            cityMapDDPlayButton.SetActive(true);
        }
        cityMapTimerImage.SetActive(false);
        cityMapTimerObj.SetActive(false);

    }

    /// <summary>
    /// Resets the slot machine screen to the idle page, with the truck, NPC, participate button and
    /// default callout visible and the claim button hidden.
    /// </summary>
    void OpenConverterPage()
    {
        doubleDeckerTruckObject.SetActive(true);
        doubDeckerNPCCharacter.SetActive(true);
        doubleDeckerTripObject.SetActive(false);
        participateButton.SetActive(true);
        claimButton.SetActive(false);
        if (Global.oldLanguageSelected == "Arabic")
        {
            npcCalloutTextReference.text = ArabicFixer.Fix(Localization.Get(defaultNPCText), false, false);
            if (npcCalloutTextReference.alignment == TextAnchor.MiddleLeft)
            {
                npcCalloutTextReference.alignment = TextAnchor.MiddleRight;
            }
        }
        else
        {
            npcCalloutTextReference.text = Localization.Get(defaultNPCText);
        }
        cityMapTimerObj.SetActive(false);
    }

    #region HUD_OPT_BUTTON

    public void OnExitCustom()
    {
    }

    /// <summary>
    /// The animator is re-enabled because OpenConvertedPage can leave it disabled. The controller
    /// swap restarts the truck with the entry clips.
    /// </summary>
    public void StartTruckIncomingAnimation()
    {
        doubleDeckerTruckObject.SetActive(true);
        doubleDeckerTruckAnimator.enabled = true;
        doubleDeckerTruckAnimator.runtimeAnimatorController = doubleDeckerTruckEntryAnimator;
    }

    /// <summary>
    /// Same pattern as the incoming animation, using the exit controller when a trip starts.
    /// </summary>
    public void StartTruckOutGoingAnimation()
    {
        doubleDeckerTruckObject.SetActive(true);
        doubleDeckerTruckAnimator.enabled = true;
        doubleDeckerTruckAnimator.runtimeAnimatorController = doubleDeckerTruckExitAnimator;
    }

    #endregion

    #region INFO_POPUP_FUNCTION

    /// <summary>
    /// Opens the popup only once the info onboarding is done or while its own onboarding step is on
    /// screen, so other taps during onboarding are ignored. If the step is showing, the tap
    /// completes it: the step is hidden, input and the back button come back, both onboarding flags
    /// are set and saved.
    /// </summary>
    public void OpenInfoPopUpPartyBus()
    {
        // if first time onboarding is off
        if (Global.IsPartyBusInfoOnBoardingDone || ((OnBoarding.instance.onBoardingPlaying) && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.tapOnInfoButtonPartyBus))
        {
            // if onboarding was playing, then do not show onboarding again
            if (OnBoarding.instance.onBoardingPlaying &&
                OnBoarding.instance.currentBoardingID == InGameBoardingIDs.tapOnInfoButtonPartyBus)
            {
                // hide onboarding
                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.tapOnInfoButtonPartyBus);

                // enable interactions
                OnBoarding.instance.onBoardingPlaying = false;

                Global.IsPartyBusInfoOnBoardingDone = true;

                Global.IsPartyBusOnBoardingDone = true;

                slotMachineState.backButton.SetActive(true);

                // Onboarding done here

                Miveria.PBManager.instance.SavePartyBusData();
            }
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
            infoPopUp.SetActive(true);
            // Reset comes before set: every level is greyed and its animator stopped, then the
            // owned levels are coloured, so no highlight is left from an earlier level.
            RestInfoPopUpElements();
            SetInfoPopUpElements();
        }
    }

    /// <summary>
    /// Greys all five entries, stops each "Party_Bus" animator and writes 1-based level captions
    /// such as "Level 3". Transform.Find returns null when a "Party_Bus" child is missing, and the
    /// next line then throws.
    /// </summary>
    public void RestInfoPopUpElements()
    {
        Debug.Log("Reset Called");
        Transform child;
        for (int i = 0; i < 5; i++)
        {
            busInfoBGImage[i].sprite = greySpriteForBG;
            child = busInfoBGImage[i].transform.parent.Find("Party_Bus");
            GameObject tempOB = child.gameObject;
            tempOB.GetComponent<Animator>().enabled = false;
            busLevelTextRef[i].text = Localization.Get("level") + " " + (i + 1);
        }
    }

    /// <summary>
    /// Colours every level up to the current one and animates only the current one. At level 2,
    /// indices 0, 1 and 2 turn blue and only index 2's bus animates.
    /// </summary>
    public void SetInfoPopUpElements()
    {
        Transform child;
        for (int i = 0; i <= Global.partyBusLevel; i++)
        {
            busInfoBGImage[i].sprite = blueSpriteForBG;
            if (i == Global.partyBusLevel)
            {
                child = busInfoBGImage[i].transform.parent.Find("Party_Bus");
                GameObject tempOB = child.gameObject;
                tempOB.GetComponent<Animator>().enabled = true;
            }
        }
    }

    /// <summary>
    /// Resets on close as well, so the popup is already greyed and still the next time it is shown.
    /// </summary>
    public void CloseInfoPopUp()
    {
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        infoPopUp.SetActive(false);
        RestInfoPopUpElements();
    }

    #endregion
}
