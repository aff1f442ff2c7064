/*
 * Runs rewarded-video ads through the IronSource agent and an offer wall through Tapjoy, and
 * grants coins, gems, a level-earning bonus, an upgrade speedup or a slot-machine spin when a
 * video completes. A tap handler sets the static adPlacement and asks the agent to show that
 * placement. The agent's opened, closed, clicked and rewarded callbacks then switch on adPlacement
 * to choose the reward, the analytics fields and the tracking call, so adPlacement must be set
 * before showRewardedVideo. CheckAdStatus shows, hides and positions each placement's buttons and
 * returns a state code. Free-spin and capped-TV cooldowns keep start times in PlayerPrefs and
 * count down in coroutines against server time, and counters of ad and offer-wall use move the
 * player between messaging topics.
 */
using System;
using System.Collections;
using ArabicSupport;
using Miveria;
using DravaRio;
using TopicsAndProperties;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Awake stores the first instance in _instance, and the instance getter falls back to a scene
/// search. Any further instance still runs its own OnEnable, Start and callbacks. Counters,
/// cooldown lengths, reward amounts and adPlacement are static, so they outlive a scene reload. UI
/// references, click guards and the running-timer flags belong to each component.
/// </summary>
public class AdManager : MonoBehaviour
{
    /// <summary>
    /// Result-screen label that the Level_Earning_Booster branch of CheckAdStatus fills with the
    /// placement's percent when the watch button is offered.
    /// </summary>
    public Text levelResultStateBonusTextRef;

    /// <summary>
    /// Anchors for the capped-TV button group. capTVPos2 is used on the level selection and level
    /// result screens, and capTVPos1 on the other menu states where the group is shown. A null
    /// anchor leaves the group where it is.
    /// </summary>
    public Transform capTVPos1;
    public Transform capTVPos2;

    /// <summary>
    /// Shown when the booster reward is granted and hidden again when CheckAdStatus re-offers the
    /// booster watch button on the result screen.
    /// </summary>
    public GameObject coinParticle;
    /// <summary>
    /// Moved onto the selected upgrade item's timer and shown after a speedup reward. CheckAdStatus
    /// hides it when the speedup ad is offered again.
    /// </summary>
    public GameObject timerParticleForExterior;
    /// <summary>
    /// Shown for five seconds by showRewardedVideo before RewardForVideo grants the reward for
    /// adPlacement without going through the IronSource agent.
    /// </summary>
    public GameObject virtualAd;

    /// <summary>
    /// Created by HandleConnectSuccess from placementName, and replaced on each later call. It
    /// stays null until a Tapjoy connection succeeds, and ShowPlacementContent and
    /// HandlePlacementContentDismiss dereference it.
    /// </summary>
    public TapjoyUnity.TJPlacement samplePlacement;
    public string placementName = "TapPlacement";
    /// <summary>
    /// Passed to IronSource.Agent.init by the first Start in the process. Later Starts skip init
    /// because isIronSourceInitialized is static.
    /// </summary>
    public string appKey        = "YOUR_IRONSOURCE_APP_KEY";

    /// <summary>
    /// Receives SetComboType and DoRoll when a free-spin reward is granted. The IronSource path
    /// also turns its fortune wheel first.
    /// </summary>
    public SlotMachine slotMachineManagerScript;

    /// <summary>
    /// Gates the booster's ready branch in CheckAdStatus. While it is false, that branch neither
    /// shows the watch button nor returns 0, even with a video loaded.
    /// </summary>
    public bool isAdShownOnResultScreen;

    /// <summary>
    /// Per-placement groups of scene objects. Most members are null-checked before they are
    /// toggled. Others, such as moreAdsLaterText, rewardAmountText, levelResultState,
    /// NextAdAvailablePopup and rewardInfoTextForDisableButton, are dereferenced directly in some
    /// paths and must be assigned.
    /// </summary>
    public FreeSpinObjects           freeSpinObjects;
    public CappedTVObjects           cappedTVObjects;
    public FreeCoinObjects           freeCoinObjects;
    public ExteriorUpgradeSpeedupObjects exteriorUpgradeSpeedupObjects;
    public LevelEarningBoosterObjects    levelEarningBoosterObjects;

    /// <summary>
    /// Last capped-TV countdown in hh:mm:ss form. RunTimerForCappedTV writes it each second while a
    /// cooldown is running, and it shows dashes until the first computation.
    /// </summary>
    private string timeRemainingForCappedTV = "-h:-m:-s";

    private static AdManager _instance;

    /// <summary>
    /// Static so that IronSource init runs once per process even if the component is recreated.
    /// OnEnable and OnApplicationFocus only start a placement refresh after it is set.
    /// </summary>
    public static bool isIronSourceInitialized;

    /// <summary>
    /// Index of the exterior upgrade item chosen for a speedup ad, and -1 when none is chosen.
    /// CheckAdStatus positions the speedup buttons and writes their reward text only when it is not
    /// -1. The reward handlers index upgrade lists with it directly, so it must name a valid item
    /// before the ad completes.
    /// </summary>
    public static int itemSelectedForExterior = -1;

    /// <summary>
    /// Placement most recently requested. Every IronSource callback switches on it, and it keeps
    /// its value until the next request. A callback that arrives after another request has been
    /// made is therefore handled as that newer placement.
    /// </summary>
    public static AdPlacement adPlacement          = AdPlacement.Default;
    public static int         maxLimitForCruseRoyalFreeSpin = 1;
    public static DateTime startTimeForResetFreeSpinAd    = DateTime.MinValue;
    public static DateTime startTimeForCappedTVAd = DateTime.MinValue;

    /// <summary>
    /// Cooldown lengths in minutes. CheckRewardAndTiming overwrites the free-spin and capped-TV
    /// values with the reward amounts configured on the matching IronSource placements, so 240
    /// applies only until that fetch succeeds. Each countdown reads the value on every tick, so a
    /// change applies to a running cooldown as well.
    /// </summary>
    public static int coolDownTimerForFreeSpinInMin         = 240;
    public static int coolDownTimerForCappedTVInMin         = 240;
    /// <summary>
    /// Also overwritten with the Free_Spin placement's reward amount.
    /// </summary>
    public static int coolDownTimerForFreeSpinInMinForCheat = 2;

    public static int rewardGemAmountForCappedTV = 1;

    /// <summary>
    /// Defaults used until CheckRewardAndTiming reads the placements. The free-coin amount is also
    /// replaced by the amount carried in each Free_Coins reward callback. The two percents are read
    /// from their placements the same way.
    /// </summary>
    public static int rewardCoinAmountForFreeCoin            = 20;
    public static int rewardPercentForLevelEarningBooster    = 30;
    public static int reducePercentForExteriorUpgradeSpeedup = 50;

    /// <summary>
    /// Coin bonus last computed by GetRewardAmountForLevelEarningBooster. The booster reward
    /// handlers add this stored value, so it must be computed for the current level before the ad
    /// completes.
    /// </summary>
    public static int rewardAmountForLevelEarningBooster;

    /// <summary>
    /// State code from the last Capped_TV check: 0 ready, 1 unavailable, 2 capped, 3 none of these.
    /// It holds -1 until the first check.
    /// </summary>
    public int cappTVAdState = -1;

    #region Ads Count

    /// <summary>
    /// Rewarded videos completed on the current day according to the LastAdViewDate comparison in
    /// the reward handler, stored in PlayerPrefs. The exact values 3 and 5 move the player between
    /// frequency topics.
    /// </summary>
    public static int AdCount
    {
        get { return PlayerPrefs.GetInt("AdsViewCount", 0); }
        set { PlayerPrefs.SetInt("AdsViewCount", value); }
    }

    /// <summary>
    /// Lifetime count of rewarded videos. The reward handler increments it on each reward and
    /// pushes it to PropertiesManager.
    /// </summary>
    public static int TotalAdsViewedCount
    {
        get { return PlayerPrefs.GetInt("TotalAdsViewedCount", 0); }
        set { PlayerPrefs.SetInt("TotalAdsViewedCount", value); }
    }
    
    /// <summary>
    /// Stored as a string. bool.ToString writes "True" or "False", and bool.Parse accepts either
    /// case, so the "false" default parses as well. The open callback sets it, and Start reads it
    /// to choose the ad_avoiders subscription.
    /// </summary>
    public static bool AdViewer
    {
        get { return bool.Parse(PlayerPrefs.GetString("AdViewer", "false")); }
        set { PlayerPrefs.SetString("AdViewer", value.ToString()); }
    }
    
    /// <summary>
    /// Round-trips through DateTime.ToString and DateTime.Parse, both in the current culture. With
    /// no stored value the getter returns today, so the reward handler treats a first view as a
    /// same-day view.
    /// </summary>
    public static DateTime LastAdViewDate
    {
        get
        {
            return DateTime.Parse(PlayerPrefs.GetString("LastAdViewedDate", DateTime.Today.ToString()));
        }
        set
        {
            PlayerPrefs.SetString("LastAdViewedDate", value.ToString());
        }
    }
    
    /// <summary>
    /// Offer-wall completions counted by HandleEarnedCurrency. It restarts at 0 when
    /// LastOfferWallViewDate is not today, and the exact values 2 and 4 trigger topic moves.
    /// </summary>
    public static int OfferWallCount
    {
        get { return PlayerPrefs.GetInt("OfferWallCount", 0); }
        set { PlayerPrefs.SetInt("OfferWallCount", value); }
    }

    /// <summary>
    /// Read once in Start to choose between subscribing to offerwall_avoiders and unsubscribing
    /// from it.
    /// </summary>
    public static bool OfferWallViewer
    {
        get { return bool.Parse(PlayerPrefs.GetString("OfferWallViewer", "false")); }
        set { PlayerPrefs.SetString("OfferWallViewer", value.ToString()); }
    }
    
    /// <summary>
    /// Stored and defaulted the same way as LastAdViewDate, so with no stored date the offer-wall
    /// count treats the day as today.
    /// </summary>
    public static DateTime LastOfferWallViewDate
    {
        get
        {
            return DateTime.Parse(PlayerPrefs.GetString("LastOfferWallViewDate", DateTime.Today.ToString()));
        }
        set
        {
            PlayerPrefs.SetString("LastOfferWallViewDate", value.ToString());
        }
    }

    #endregion

    #region TimeForAds

    // Start time for timer counting for CruseRoyal
    public static string startTimeForResetFreeSpinAdStr
    {
        // new DateTime().ToString(), the text of DateTime.MinValue, marks that no free-spin
        // cooldown has been recorded. RunTimerForFreeSpin compares the stored string against that
        // same text before it converts it, so the value and the marker must be formatted under the
        // same culture.
        get
        {
            return PlayerPrefs.GetString("startTimeForResetFreeSpinAdStr", new DateTime().ToString());
        }
        set
        {
            PlayerPrefs.SetString("startTimeForResetFreeSpinAdStr", value);
        }
    }
    
    /// <summary>
    /// Capped-TV counterpart. It holds the server time taken when a capped-TV video opened, closed
    /// or rewarded, and returns to the MinValue text when the countdown ends.
    /// </summary>
    public static string startTimeForCappedTVAdStr
    {
        get
        {
            return PlayerPrefs.GetString("startTimeForCappedTVAdStr", new DateTime().ToString());
        }
        set
        {
            PlayerPrefs.SetString("startTimeForCappedTVAdStr", value);
        }
    }

    #endregion

    #region Timer

    /// <summary>
    /// Mark a live countdown coroutine on this component. Start and the capped-TV callbacks test
    /// them before starting another loop, and each countdown clears its own flag when it expires.
    /// </summary>
    public bool isTimerRunningForFreeSpin;
    public bool isTimerRunningForCappedTV;

    /// <summary>
    /// Set when SetCurrentServerTime enters its endless one-second loop. Callers test it so that
    /// only one such loop feeds tick.
    /// </summary>
    private bool isTimerRunningForSpin;

    /// <summary>
    /// Persisted flag that a free-spin cooldown is in progress. RunTimerForFreeSpin loops while it
    /// is true, and because it survives restarts, Start can resume the countdown in a new session.
    /// </summary>
    public static bool isTimerStartedForCruseRoyalFreeSpin
    {
        get
        {
            return PlayerPrefsX.GetBool("isTimerStartedForCruseRoyalFreeSpin", false);
        }
        set
        {
            PlayerPrefsX.SetBool("isTimerStartedForCruseRoyalFreeSpin", value);
        }
    }
    
    /// <summary>
    /// Persisted capped-TV cooldown flag. It is set by the open, close and reward callbacks and
    /// cleared when the countdown reaches zero.
    /// </summary>
    public static bool isTimerStartedForCappedTV
    {
        get
        {
            return PlayerPrefsX.GetBool("isTimerStartedForCappedTV", false);
        }
        set
        {
            PlayerPrefsX.SetBool("isTimerStartedForCappedTV", value);
        }
    }
    
    /// <summary>
    /// Seconds counted since Global.serverTimeForFreeSpin was recorded, which the free-spin
    /// countdown adds to that server time. SetCurrentServerTime's loop increments it once per
    /// scaled second. While Time.timeScale is 0, WaitForSeconds stalls, so Update increments it
    /// once per unscaled second instead.
    /// </summary>
    private static int tick = 0;
    /// <summary>
    /// Unscaled time of the last tick that Update added while paused.
    /// </summary>
    private              float unscaleTime;

    #endregion

    #region Ads From Server

    /// <summary>
    /// Per-placement click guards. The tap handlers set them so that repeated taps do not queue a
    /// second request. The open and close callbacks clear all five, and some reward branches clear
    /// their own.
    /// </summary>
    private bool isAdForLevelEarningClicked;
    private bool isAdForFreeCoinClicked;
    private bool isAdForExteriorUpgradeClicked;
    private bool isAdForFreeSpinClicked;
    private bool isAdForCappedTVClicked;

    #endregion

    /// <summary>
    /// Set after the booster reward. From then on CheckAdStatus does not offer the booster again on
    /// this component.
    /// </summary>
    private bool isLevelEarningBoosterReceived;

    private bool isRewardClaimed;

    /// <summary>
    /// Parsed from Global.serverTimeForFreeSpin by Update on each frame, and once by
    /// SetCurrentServerTime, whenever that string is non-empty.
    /// </summary>
    public static DateTime serverDate;

    /// <summary>
    /// Returns the component stored by Awake. When none has been stored yet it searches the scene,
    /// which still yields null when no AdManager exists.
    /// </summary>
    public static AdManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<AdManager>();
            }
            return _instance;
        }
    }

    private void Awake()
    {
        // Only the first instance is kept. A later Awake leaves _instance unchanged.
        if (_instance == null)
        {
            _instance = this;
        }
    }

    private void OnEnable()
    {
        // Each handler added here is removed one for one in OnDisable, so enable and disable
        // cycles do not stack duplicate handlers on these static SDK events.
        IronSourceEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
        IronSourceEvents.onRewardedVideoAdClickedEvent += RewardedVideoAdClickedEvent;
        IronSourceEvents.onRewardedVideoAdEndedEvent += RewardedVideoAdEndedEvent;

        // Listen for connect status messages here
        TapjoyUnity.Tapjoy.OnConnectSuccess += HandleConnectSuccess;
        TapjoyUnity.Tapjoy.OnConnectFailure += HandleConnectFailure;

        // Listen for events that we care about here
        TapjoyUnity.TJPlacement.OnContentReady    += HandlePlacementContentReady;
        TapjoyUnity.TJPlacement.OnContentShow     += HandlePlacementContentShow;
        TapjoyUnity.TJPlacement.OnContentDismiss  += HandlePlacementContentDismiss;
        TapjoyUnity.TJPlacement.OnRequestSuccess  += HandlePlacementRequestSuccess;
        TapjoyUnity.TJPlacement.OnRequestFailure  += HandlePlacementRequestFailure;
        TapjoyUnity.TJPlacement.OnRewardRequest   += HandleOnRewardRequest;
        TapjoyUnity.TJPlacement.OnPurchaseRequest += HandleOnPurchaseRequest;

        // Currency service listeners
        TapjoyUnity.Tapjoy.OnGetCurrencyBalanceResponse +=
            HandleGetCurrencyBalanceResponse;
        TapjoyUnity.Tapjoy.OnGetCurrencyBalanceResponseFailure +=
            HandleGetCurrencyBalanceResponseFailure;

        // TJ Currency service listeners
        TapjoyUnity.Tapjoy.OnEarnedCurrency += HandleEarnedCurrency;

        // Only once a Start has initialised IronSource. On the first enable, Start has not run
        // yet, so the first refresh comes from OnApplicationFocus or a later enable.
        if (isIronSourceInitialized)
        {
            StartCoroutine(CheckRewardAndTiming());
        }
    }

    private void OnDisable()
    {
        // Removes exactly the handlers that OnEnable added, so a disabled component stops
        // receiving SDK callbacks.
        IronSourceEvents.onRewardedVideoAdOpenedEvent -= RewardedVideoAdOpenedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdClosedEvent -= RewardedVideoAdClosedEvent;
        IronSourceEvents.onRewardedVideoAdClickedEvent -= RewardedVideoAdClickedEvent;
        IronSourceEvents.onRewardedVideoAdEndedEvent -= RewardedVideoAdEndedEvent;

        // Stop listening for connect responses
        TapjoyUnity.Tapjoy.OnConnectSuccess -= HandleConnectSuccess;
        TapjoyUnity.Tapjoy.OnConnectFailure -= HandleConnectFailure;

        // Stop listening for events
        TapjoyUnity.TJPlacement.OnContentReady    -= HandlePlacementContentReady;
        TapjoyUnity.TJPlacement.OnContentShow     -= HandlePlacementContentShow;
        TapjoyUnity.TJPlacement.OnContentDismiss  -= HandlePlacementContentDismiss;
        TapjoyUnity.TJPlacement.OnRequestSuccess  -= HandlePlacementRequestSuccess;
        TapjoyUnity.TJPlacement.OnRequestFailure  -= HandlePlacementRequestFailure;
        TapjoyUnity.TJPlacement.OnRewardRequest   -= HandleOnRewardRequest;
        TapjoyUnity.TJPlacement.OnPurchaseRequest -= HandleOnPurchaseRequest;

        // Stop listening to virtual currency callbacks
        TapjoyUnity.Tapjoy.OnGetCurrencyBalanceResponse -=
            HandleGetCurrencyBalanceResponse;
        TapjoyUnity.Tapjoy.OnGetCurrencyBalanceResponseFailure -=
            HandleGetCurrencyBalanceResponseFailure;

        // TJ Currency Stop listening virtual currency callbacks
        TapjoyUnity.Tapjoy.OnEarnedCurrency -= HandleEarnedCurrency;
    }

    /// <summary>
    /// Connects Tapjoy, initialises IronSource once per process, resumes any cooldown persisted
    /// from an earlier session, and aligns the avoider topics with the stored viewer flags.
    /// </summary>
    private void Start()
    {
        TapjoyConnect();

        if (!isIronSourceInitialized)
        {
            IronSource.Agent.init(appKey);
            isIronSourceInitialized = true;
            // Adapter debugging is switched on only alongside the first init.
            IronSource.Agent.setAdaptersDebug(true);
        }

        // Resumes a persisted free-spin cooldown. The tick loop starts first so that seconds
        // accumulate once the server time string arrives, and the countdown shows values only
        // after that.
        if (isTimerStartedForCruseRoyalFreeSpin && !isTimerRunningForFreeSpin)
        {
            if (!isTimerRunningForSpin)
            {
                StartCoroutine(SetCurrentServerTime());
            }
            
            StartCoroutine(RunTimerForFreeSpin());
        }

        // Resumes a persisted capped-TV cooldown. This countdown reads SessionHandler's server
        // time directly and needs no tick loop.
        if (isTimerStartedForCappedTV && !isTimerRunningForCappedTV)
        {
            StartCoroutine(RunTimerForCappedTV());
        }
        
        // A player who has opened a rewarded video, as recorded in AdViewer, leaves ad_avoiders,
        // and every other player is subscribed to it.
        if (!AdViewer)
        {
            TopicsManager.GetInstance().SubscribeToTopic("ad_avoiders");
        }
        else
        {
            TopicsManager.GetInstance().UnsubscribeToTopic(new string[]{"ad_avoiders"});
        }
        
        if (!OfferWallViewer)
        {
            TopicsManager.GetInstance().SubscribeToTopic("offerwall_avoiders");
        }
        else
        {
            TopicsManager.GetInstance().UnsubscribeToTopic(new string[]{"offerwall_avoiders"});
        }

    }

    /// <summary>
    /// Refreshes cooldowns and reward amounts from the IronSource placement settings. It waits for
    /// internet and for init, then reads five placements 0.2 s apart. A null placement keeps the
    /// previous value. Each reward amount is reused with a different meaning: minutes of cooldown
    /// for Capped_TV and Free_Spin, coins for Free_Coins, and percents for the booster and the
    /// speedup.
    /// </summary>
    private IEnumerator CheckRewardAndTiming()
    {
        float delay = 0.2f;
        // WaitUntil polls every frame with no timeout, so offline the coroutine stays parked here
        // until the connection returns.
        yield return new WaitUntil(() => { bool f = true; return MenuSystem.CheckInternetConnection() == f; });
        yield return new WaitUntil(() => { bool f = true; return isIronSourceInitialized == f; });
        // Connectivity can change between the waits above and this check. When it is gone, nothing
        // is read and the coroutine ends.
        if (MenuSystem.CheckInternetConnection())
        {
            yield return new WaitUntil(() => IronSource.Agent != null);
            // WaitForSeconds runs on scaled time, so while Time.timeScale is 0 the refresh stalls
            // at each of these delays.
            yield return new WaitForSeconds(delay);
            IronSourcePlacement placement = IronSource.Agent.getPlacementInfo(AdPlacement.Capped_TV.ToString());
            if (placement != null)
            {
                // Example: a Capped_TV placement with reward amount 120 makes the next countdown
                // tick measure a 120-minute cooldown.
                coolDownTimerForCappedTVInMin = placement.getRewardAmount();
            }

            yield return new WaitForSeconds(delay);
            placement = IronSource.Agent.getPlacementInfo(AdPlacement.Free_Coins.ToString());
            if (placement != null)
            {
                rewardCoinAmountForFreeCoin = placement.getRewardAmount();
            }
            // Pushes the new free-coin amount into the store label when the store menu exists.
            if (StoreMenuState.instance != null && StoreMenuState.instance.iAPMenuUIElements.freeCoinRewardText != null)
            {
                StoreMenuState.instance.iAPMenuUIElements.freeCoinRewardText.text = rewardCoinAmountForFreeCoin.ToString();
            }
            
            yield return new WaitForSeconds(delay);
            placement = IronSource.Agent.getPlacementInfo(AdPlacement.Level_Earning_Booster.ToString());
            if (placement != null)
            {
                rewardPercentForLevelEarningBooster = placement.getRewardAmount();
            }
            
            yield return new WaitForSeconds(delay);
            placement = IronSource.Agent.getPlacementInfo(AdPlacement.Exterior_Upgrade_Speedup.ToString());
            if (placement != null)
            {
                reducePercentForExteriorUpgradeSpeedup = placement.getRewardAmount();
            }
            
            yield return new WaitForSeconds(delay);
            placement = IronSource.Agent.getPlacementInfo(AdPlacement.Free_Spin.ToString());
            if (placement != null)
            {
                coolDownTimerForFreeSpinInMin = placement.getRewardAmount();
                // Both free-spin cooldown values take the same placement amount.
                coolDownTimerForFreeSpinInMinForCheat = placement.getRewardAmount();
            }
        }

        yield return null;
    }

    /// <summary>
    /// Booster tap handler. The guard ignores repeat taps until an ad callback clears it.
    /// </summary>
    public void ShowAdForLevelEarningBooster()
    {
        if (!isAdForLevelEarningClicked)
        {
            isAdForLevelEarningClicked = true;
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
            StartCoroutine(StartShowingAdForLevelEarningBooster());
        }
    }

    private IEnumerator StartShowingAdForLevelEarningBooster()
    {
        // 0.2 s of scaled time passes before availability is checked.
        yield return new WaitForSeconds(0.2f);

        // The video is requested only when the device is online, a video is loaded and the booster
        // placement is not capped. Otherwise no request is made.
        if (MenuSystem.CheckInternetConnection() && IronSource.Agent.isRewardedVideoAvailable())
        {
            if (!IronSource.Agent.isRewardedVideoPlacementCapped(AdPlacement.Level_Earning_Booster.ToString()))
            {
                // adPlacement is assigned just before showRewardedVideo so that the callbacks
                // resolve to the booster.
                adPlacement = AdPlacement.Level_Earning_Booster;
                IronSource.Agent.showRewardedVideo(adPlacement.ToString());
            }
        }
        else if (!MenuSystem.CheckInternetConnection())
        {
        }
    }

    /// <summary>
    /// Free-coin tap handler. During active gameplay it checks and shows at once, and elsewhere it
    /// goes through the 0.2 s delayed coroutine.
    /// </summary>
    public void ShowAdForFreeCoin()
    {
        if (!isAdForFreeCoinClicked)
        {
            isAdForFreeCoinClicked = true;

            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
            {
                if (InGameState.instance != null && InGameState.instance.gamePlay.activeSelf)
                {
                    if (MenuSystem.CheckInternetConnection() && IronSource.Agent.isRewardedVideoAvailable())
                    {
                        if (!IronSource.Agent.isRewardedVideoPlacementCapped(AdPlacement.Free_Coins.ToString()))
                        {
                            adPlacement = AdPlacement.Free_Coins;
                            // Global.sourceName and Global.placementName are read by the analytics
                            // events sent from the callbacks.
                            Global.sourceName = "IronSource";
                            Global.placementName = AdPlacement.Free_Coins.ToString();
                            IronSource.Agent.showRewardedVideo(adPlacement.ToString());
                        }
                    }
                    else if (!MenuSystem.CheckInternetConnection())
                    {
                    }
                }
                else
                {
                    StartCoroutine(StartShowingAdForFreeCoin());
                }
            }
            // Whichever branch ran, adPlacement and the analytics fields end up as Free_Coins,
            // including when no video was requested.
            adPlacement = AdPlacement.Free_Coins;
            Global.sourceName = "IronSource";
            Global.placementName = AdPlacement.Free_Coins.ToString();
        }
    }

    /// <summary>
    /// Delayed path with the same online, loaded and uncapped checks as the immediate path.
    /// </summary>
    private IEnumerator StartShowingAdForFreeCoin()
    {
        yield return new WaitForSeconds(0.2f);

        if (MenuSystem.CheckInternetConnection() && IronSource.Agent.isRewardedVideoAvailable())
        {
            if (!IronSource.Agent.isRewardedVideoPlacementCapped(AdPlacement.Free_Coins.ToString()))
            {
                adPlacement = AdPlacement.Free_Coins;
                Global.sourceName = "IronSource";
                Global.placementName = AdPlacement.Free_Coins.ToString();
                IronSource.Agent.showRewardedVideo(adPlacement.ToString());
            }
        }
        else if (!MenuSystem.CheckInternetConnection())
        {
        }
    }

    /// <summary>
    /// Speedup tap handler. itemSelectedForExterior must already name the item, because the reward
    /// handler and CheckAdStatus index upgrade lists with it.
    /// </summary>
    public void ShowAdForExteriorUpgradeSpeedUp()
    {
        if (!isAdForExteriorUpgradeClicked)
        {
            isAdForExteriorUpgradeClicked = true;
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
            StartCoroutine(StartShowingAdForExteriorUpgradeSpeedUp());
        }
    }

    private IEnumerator StartShowingAdForExteriorUpgradeSpeedUp()
    {
        yield return new WaitForSeconds(0.2f);

        if (MenuSystem.CheckInternetConnection() && IronSource.Agent.isRewardedVideoAvailable())
        {
            if (!IronSource.Agent.isRewardedVideoPlacementCapped(AdPlacement.Exterior_Upgrade_Speedup.ToString()))
            {
                adPlacement = AdPlacement.Exterior_Upgrade_Speedup;
                Global.sourceName = "IronSource";
                Global.placementName = AdPlacement.Exterior_Upgrade_Speedup.ToString();
                IronSource.Agent.showRewardedVideo(adPlacement.ToString());
            }
        }
        else if (!MenuSystem.CheckInternetConnection())
        {
        }
    }

    /// <summary>
    /// Hides the slot machine's text popup before queuing the ad. The lookups go through
    /// MenuSystem.instance, whose SlotMachineState component may be absent.
    /// </summary>
    public void ShowAdForFreeSpin()
    {
        if (!isAdForFreeSpinClicked)
        {
            if (MenuSystem.instance.GetComponent<SlotMachineState>() != null)
            {
                if (MenuSystem.instance.GetComponent<SlotMachineState>().textPopUp != null)
                {
                    MenuSystem.instance.GetComponent<SlotMachineState>().textPopUp.SetActive(false);
                }
            }

            isAdForFreeSpinClicked = true;
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
            {
                StartCoroutine(StartShowingAdShowAdForFreeSpin());
            }
        }
    }

    /// <summary>
    /// Ignored while MenuSystem.isBackDisabled is set. Otherwise it is guarded like the other tap
    /// handlers.
    /// </summary>
    public void ShowAdForCappedTV()
    {
        if (MenuSystem.isBackDisabled)
        {
            return;
        }
        if (!isAdForCappedTVClicked)
        {
            isAdForCappedTVClicked = true;

            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
            {
                StartCoroutine(StartShowingAdShowAdForCappedTV());
            }
        }
    }

    /// <summary>
    /// Keeps serverDate in step with the server time string. While the game is paused, it also
    /// advances tick so that the free-spin countdown keeps counting.
    /// </summary>
    private void Update()
    {
        
        if (!string.IsNullOrEmpty(Global.serverTimeForFreeSpin))
        {
            serverDate = Convert.ToDateTime(Global.serverTimeForFreeSpin);
        }
        
        if (Time.timeScale == 0)
        {
            if (!string.IsNullOrEmpty(Global.serverTimeForFreeSpin))
            {
                // Example: with unscaleTime at 10.0, the first frame at or after 11.0 adds a tick
                // and stores that frame's time, such as 11.02, so the next tick waits for 12.02.
                if (unscaleTime + 1 <= Time.unscaledTime)
                {
                    unscaleTime = Time.unscaledTime;
                    tick++;
                }
            }
        }
    }

    /// <summary>
    /// After 0.5 s of scaled time, Free_Spin is shown only when the device is online, a video is
    /// loaded and no free-spin cooldown is recorded as started. The cap check is left to
    /// CheckAdStatus's button state.
    /// </summary>
    private IEnumerator StartShowingAdShowAdForFreeSpin()
    {
        yield return new WaitForSeconds(0.5f);

        if (MenuSystem.CheckInternetConnection() && IronSource.Agent.isRewardedVideoAvailable() && !isTimerStartedForCruseRoyalFreeSpin)
        {
            adPlacement = AdPlacement.Free_Spin;
            Global.sourceName = "IronSource";
            Global.placementName = AdPlacement.Free_Spin.ToString();
            IronSource.Agent.showRewardedVideo(adPlacement.ToString());
        }
        else if (!MenuSystem.CheckInternetConnection())
        {
        }
    }

    /// <summary>
    /// Same gate for Capped_TV, using the capped-TV cooldown flag.
    /// </summary>
    private IEnumerator StartShowingAdShowAdForCappedTV()
    {
        yield return new WaitForSeconds(0.5f);

        if (MenuSystem.CheckInternetConnection() && IronSource.Agent.isRewardedVideoAvailable() && !isTimerStartedForCappedTV)
        {
            adPlacement = AdPlacement.Capped_TV;
            Global.sourceName = "IronSource";
            Global.placementName = AdPlacement.Capped_TV.ToString();
            IronSource.Agent.showRewardedVideo(adPlacement.ToString());
        }
        else if (!MenuSystem.CheckInternetConnection())
        {
        }
    }

    /// <summary>
    /// Feeds tick. It waits until Global.serverTimeForFreeSpin is non-empty, then adds one every
    /// scaled second in a loop that runs until Unity stops this component's coroutines.
    /// </summary>
    private IEnumerator SetCurrentServerTime()
    {
        if (!string.IsNullOrEmpty(Global.serverTimeForFreeSpin))
        {
            serverDate = Convert.ToDateTime(Global.serverTimeForFreeSpin);
        }

        if (!isTimerRunningForSpin)
        {
            // The server time string is set by the free-spin reward handler or from elsewhere in
            // Global, and counting starts only once it exists.
            yield return new WaitUntil(() => !string.IsNullOrEmpty(Global.serverTimeForFreeSpin));

            isTimerRunningForSpin = true;
            while (true)
            {
                tick++;
                yield return new WaitForSeconds(1f);
            }
        }
    }

    /// <summary>
    /// Counts down the free-spin cooldown once per second while the persisted flag is true.
    /// Remaining = cooldown − (server time + tick − stored start). Example: a 240-minute cooldown,
    /// a start of 10:00:00, a server time of 11:30:00 and tick 15 give 1:30:15 elapsed and 2:29:45
    /// remaining, shown as "02h:29m:45s". At zero it clears the flags and the start time, then
    /// refreshes the button through CheckAdStatus.
    /// </summary>
    IEnumerator RunTimerForFreeSpin()
    {
        isTimerRunningForFreeSpin = true;
        var timeRemaining = "-h:-m:-s";

        while (isTimerStartedForCruseRoyalFreeSpin)
        {
            if (MenuSystem.CheckInternetConnection() && !string.IsNullOrEmpty(Global.serverTimeForFreeSpin))
            {
                // While the start string holds the MinValue text, nothing is computed and the loop
                // just waits a second.
                if (startTimeForResetFreeSpinAdStr != new DateTime().ToString())
                {
                    DateTime startTimeDate = Convert.ToDateTime(startTimeForResetFreeSpinAdStr);
                    TimeSpan timerFreeSpin = TimeSpan.FromMinutes(coolDownTimerForFreeSpinInMin);

                    // tick supplies the seconds since serverTimeForFreeSpin was taken, so elapsed
                    // time grows without new server calls.
                    var rem = (Convert.ToDateTime(Global.serverTimeForFreeSpin).AddSeconds(tick) - startTimeDate);

                    var temp = timerFreeSpin - rem;


                    // Days are folded into hours so that spans over a day read as one hour figure:
                    // 1 day and 2 hours gives 26.
                    int hours = temp.Hours + temp.Days * 24;
                    int minute = temp.Minutes;
                    int sec = temp.Seconds;
                    timeRemaining = $"{hours:00}h:{minute:00}m:{sec:00}s";
                    if (freeSpinObjects.freeSpinTimer != null && MenuSystem.CheckInternetConnection())
                        freeSpinObjects.freeSpinTimer.text = timeRemaining;

                    // TimeSpan components share the sign of the whole span. Once the remaining
                    // time is zero or negative, all three are ≤ 0 and the cooldown ends. For
                    // example, -30 s gives 0, 0 and -30.
                    if (hours <= 0 && minute <= 0 && sec <= 0)
                    {
                        startTimeForResetFreeSpinAdStr = new DateTime().ToString();
                        timeRemaining = "-h:-m:-s";
                        isTimerStartedForCruseRoyalFreeSpin = false;
                        isTimerRunningForFreeSpin = false;
                        // Online, tick and the server time string are cleared so that the next
                        // cooldown starts from a fresh baseline. The tick loop keeps counting from
                        // 0.
                        if (MenuSystem.CheckInternetConnection())
                        {
                            tick = 0;
                            Global.serverTimeForFreeSpin = string.Empty;
                        }

                        CheckAdStatus(AdPlacement.Free_Spin);
                    }
                    // continue skips the offline placeholder branch below.
                    yield return new WaitForSeconds(1);
                    continue;
                }
            }
            // Offline, the countdown is replaced with placeholders instead of stale numbers.
            // As on the online path, freeSpinTimer is null-checked here.
            if (!MenuSystem.CheckInternetConnection())
            {
                if (startTimeForResetFreeSpinAdStr != new DateTime().ToString())
                {
                    timeRemaining = "-h:-m:-s";
                    if (freeSpinObjects.freeSpinTimer != null)
                        freeSpinObjects.freeSpinTimer.text = timeRemaining;
                }
            }
            yield return new WaitForSeconds(1);
        }
        
    }

    /// <summary>
    /// Capped-TV countdown. Remaining = cooldown − (SessionHandler.currentTimeFromServer − stored
    /// start), evaluated once a second while the persisted flag holds. No tick is added, so the
    /// displayed value changes only as currentTimeFromServer is refreshed.
    /// </summary>
    private IEnumerator RunTimerForCappedTV()
    {
        isTimerRunningForCappedTV = true;
        while (isTimerStartedForCappedTV)
        {
            if (MenuSystem.CheckInternetConnection())
            {
                // default(DateTime) means no server time has been fetched yet, and the loop waits
                // another second.
                if (SessionHandler.instance.currentTimeFromServer != default(DateTime))
                {
                    if (startTimeForCappedTVAdStr != new DateTime().ToString())
                    {
                        DateTime startTimeDate = Convert.ToDateTime(startTimeForCappedTVAdStr);
                        TimeSpan rewardTime = TimeSpan.FromMinutes(coolDownTimerForCappedTVInMin);

                        var remainingTime = (SessionHandler.instance.currentTimeFromServer - startTimeDate);

                        var temp = rewardTime - remainingTime;

                        int hours = temp.Hours + temp.Days * 24;
                        int minute = temp.Minutes;
                        int sec = temp.Seconds;
                        // Two renderings of one value: "02:29:45" for the button timer and
                        // "02h:29m:45s" for the next-ad popup.
                        timeRemainingForCappedTV = $"{hours:00}:{minute:00}:{sec:00}";
                        var text = $"{hours:00}h:{minute:00}m:{sec:00}s";
                        if (cappedTVObjects.cappedTVTimer != null && MenuSystem.CheckInternetConnection())
                        {
                            // The timer's parent is shown again on each tick because CheckAdStatus
                            // hides it when it reports the ad as ready.
                            if (!cappedTVObjects.cappedTVTimer.transform.parent.gameObject.activeSelf)
                            {
                                cappedTVObjects.cappedTVTimer.transform.parent.gameObject.SetActive(true);
                            }
                            cappedTVObjects.cappedTVTimer.text = timeRemainingForCappedTV;
                            cappedTVObjects.NextAdAvailablePopupTimerText.text = text;
                        }

                        // On expiry the start string returns to the MinValue text, both flags
                        // drop, and the fresh state code is cached in cappTVAdState.
                        if (hours <= 0 && minute <= 0 && sec <= 0)
                        {
                            startTimeForCappedTVAdStr = new DateTime().ToString();
                            if (cappedTVObjects.cappedTVTimer != null)
                            {
                                cappedTVObjects.cappedTVTimer.transform.parent.gameObject.SetActive(true);
                            }
                            isTimerStartedForCappedTV = false;
                            isTimerRunningForCappedTV = false;
                            cappTVAdState = CheckAdStatus(AdPlacement.Capped_TV);
                        }
                        yield return new WaitForSeconds(1f);
                        continue;
                    }
                }
            }
            // Offline with a start recorded, the timer's parent is kept visible and shows its last
            // text.
            if (!MenuSystem.CheckInternetConnection())
            {
                if (startTimeForCappedTVAdStr != new DateTime().ToString())
                {
                    if (cappedTVObjects.cappedTVTimer != null)
                    {
                        cappedTVObjects.cappedTVTimer.transform.parent.gameObject.SetActive(true);
                    }
                }
            }

            yield return new WaitForSeconds(1f);
        }

    }

    /// <summary>
    /// Shows, hides and positions one placement's buttons, and returns 0 when an ad can be watched
    /// now, 1 when none can be watched at the moment (offline or no video loaded), 2 when the
    /// placement is capped, and 3 when ads are off on the server or no branch applied. Free_Coins
    /// also returns 2 when offline. The countdown loops and reward handlers call it after a state
    /// change.
    /// </summary>
    public int CheckAdStatus(AdPlacement adType)
    {
        // Global.isAdEnabledFromServer gates every placement. When it is false, only the capped-TV
        // group is hidden, whatever adType was passed.
        if (Global.isAdEnabledFromServer)
        {
            switch (adType)
            {
                case AdPlacement.Level_Earning_Booster:
                    // Capped booster: the watch button, its background and the prompt are hidden,
                    // the localized "more ads later" text is written, and 2 is returned.
                    if (IronSource.Agent.isRewardedVideoPlacementCapped(AdPlacement.Level_Earning_Booster.ToString()))
                    {
                        if (levelEarningBoosterObjects.adEnabledButtton != null)
                        {
                            levelEarningBoosterObjects.adEnabledButtton.SetActive(false);
                        }
                        if (levelEarningBoosterObjects.adEnabledButttonTextBg != null)
                        {
                            levelEarningBoosterObjects.adEnabledButttonTextBg.SetActive(false);
                        }
                        if (levelEarningBoosterObjects.watchAndEarnText != null)
                        {
                            levelEarningBoosterObjects.watchAndEarnText.gameObject.SetActive(false);
                        }
                        
                        // For the Arabic language setting, the text goes through ArabicFixer.Fix
                        // and a left-aligned label is switched to right alignment. The same
                        // pattern recurs for other labels below.
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            levelEarningBoosterObjects.moreAdsLaterText.text =
                                ArabicFixer.Fix(Localization.Get("moreAdsLater"));
                            if (levelEarningBoosterObjects.moreAdsLaterText.alignment == TextAnchor.MiddleLeft)
                            {
                                levelEarningBoosterObjects.moreAdsLaterText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            levelEarningBoosterObjects.moreAdsLaterText.text = Localization.Get("moreAdsLater");
                        }

                        return 2;
                    }
                    
                    // Once isLevelEarningBoosterReceived is set, neither this branch nor the else
                    // branch matches while the device is online with a video loaded, so the method
                    // falls through to 3.
                    if (MenuSystem.CheckInternetConnection() && !isLevelEarningBoosterReceived && IronSource.Agent.isRewardedVideoAvailable())
                    {
                        if (!IronSource.Agent.isRewardedVideoPlacementCapped(AdPlacement.Level_Earning_Booster.ToString()))
                        {
                            if (isAdShownOnResultScreen)
                            {
                                if (coinParticle != null)
                                {
                                    coinParticle.SetActive(false);
                                }
                                if (levelEarningBoosterObjects.adEnabledButtton != null)
                                {
                                    levelEarningBoosterObjects.adEnabledButtton.SetActive(true);
                                }
                                if (levelEarningBoosterObjects.adEnabledButttonTextBg != null)
                                {
                                    levelEarningBoosterObjects.adEnabledButttonTextBg.SetActive(true);
                                }
                                if (levelEarningBoosterObjects.watchAndEarnText != null)
                                {
                                    levelEarningBoosterObjects.watchAndEarnText.gameObject.SetActive(true);
                                }
                                // The label shows the placement's configured percent: a reward
                                // amount of 30 gives "+30%".
                                int rewardAmount = IronSource.Agent
                                    .getPlacementInfo(AdPlacement.Level_Earning_Booster.ToString())
                                    .getRewardAmount();
                                levelResultStateBonusTextRef.text = "+" + rewardAmount + "%";
                                return 0;
                            }
                        }
                    }
                    else if (MenuSystem.CheckInternetConnection() && !IronSource.Agent.isRewardedVideoAvailable() && !IronSource.Agent.isRewardedVideoPlacementCapped(AdPlacement.Level_Earning_Booster.ToString()) || !MenuSystem.CheckInternetConnection())
                    {
                        // Reached when online with no video loaded and the placement uncapped, or
                        // whenever offline. The watch controls are hidden and 1 is returned.
                        if (levelEarningBoosterObjects.adEnabledButtton != null)
                        {
                            levelEarningBoosterObjects.adEnabledButtton.SetActive(false);
                        }
                        if (levelEarningBoosterObjects.adEnabledButttonTextBg != null)
                        {
                            levelEarningBoosterObjects.adEnabledButttonTextBg.SetActive(false);
                        }
                        if (levelEarningBoosterObjects.watchAndEarnText != null)
                        {
                            levelEarningBoosterObjects.watchAndEarnText.gameObject.SetActive(false);
                        }

                        return 1;
                    }
                    break;
                case AdPlacement.Free_Coins:
                    // Offer-wall buttons are handled first. Offline they are hidden. Online, a new
                    // content request goes out, and HandlePlacementContentReady later shows the
                    // enable button.
                    if (!MenuSystem.CheckInternetConnection())
                    {
                        if (freeCoinObjects.offerWallEnableButton != null)
                        {
                            freeCoinObjects.offerWallEnableButton.SetActive(false);
                        }

                        if (freeCoinObjects.offerWallDisableButton != null)
                        {
                            freeCoinObjects.offerWallDisableButton.SetActive(false);
                        }
                        if (StoreMenuState.instance != null && StoreMenuState.instance.iAPMenuUIElements.freeCoinRewardText != null)
                        {
                            StoreMenuState.instance.iAPMenuUIElements.freeCoinRewardText.text = rewardCoinAmountForFreeCoin.ToString();
                        }
                    }
                    else
                    {
                        HandleConnectSuccess();
                    }

                    // Offline is treated like capped here: the disabled button shows and 2 is
                    // returned.
                    if (IronSource.Agent.isRewardedVideoPlacementCapped(AdPlacement.Free_Coins.ToString()) || !MenuSystem.CheckInternetConnection())
                    {
                        if (freeCoinObjects.adDisabledButtton != null)
                            freeCoinObjects.adDisabledButtton.SetActive(true);

                        return 2;
                    }
                    else if (MenuSystem.CheckInternetConnection() && IronSource.Agent.isRewardedVideoAvailable())
                    {
                        // A loaded, uncapped video swaps the disabled button for the enabled one
                        // and returns 0.
                        if (!IronSource.Agent.isRewardedVideoPlacementCapped(AdPlacement.Free_Coins.ToString()))
                        {
                            if (freeCoinObjects.adDisabledButtton != null)
                            {
                                freeCoinObjects.adDisabledButtton.SetActive(false);
                            }
                            if (freeCoinObjects.adEnabledButtton != null)
                            {
                                freeCoinObjects.adEnabledButtton.SetActive(true);
                            }
                            return 0;
                        }
                    }
                    else if (MenuSystem.CheckInternetConnection() && !IronSource.Agent.isRewardedVideoAvailable() && !IronSource.Agent.isRewardedVideoPlacementCapped(AdPlacement.Free_Coins.ToString()) || !MenuSystem.CheckInternetConnection())
                    {
                        // Online with no video loaded: the disabled button shows and 1 is
                        // returned.
                        if (freeCoinObjects.adDisabledButtton != null)
                        {
                            freeCoinObjects.adDisabledButtton.SetActive(true);
                        }
                        return 1;
                    }
                    break;
                case AdPlacement.Exterior_Upgrade_Speedup:
                    // Capped speedup: the enabled controls are hidden. When an item is selected,
                    // the disabled button moves onto that item and its text receives the reward
                    // percent. The method returns 2.
                    if (IronSource.Agent.isRewardedVideoPlacementCapped(AdPlacement.Exterior_Upgrade_Speedup.ToString()))
                    {
                        if (exteriorUpgradeSpeedupObjects.rewardInfoTextForEnableButton != null)
                        {
                            exteriorUpgradeSpeedupObjects.rewardInfoTextForEnableButton.gameObject.SetActive(false);
                        }

                        if (exteriorUpgradeSpeedupObjects.adEnabledButtonForExterior != null)
                        {
                            exteriorUpgradeSpeedupObjects.adEnabledButtonForExterior.gameObject.SetActive(false);
                        }
                        if (itemSelectedForExterior != -1)
                        {
                            // The target is the "RewardButtonPos" child of the selected item's
                            // install-button parent in the first exteriorUpgradeDetails entry.
                            // Transform.Find returns null if that child is missing.
                            exteriorUpgradeSpeedupObjects.adDisabledButtonForExterior.transform.position =
                                ExteriorUpgradeState
                                    .instance.exteriorUpgradeDetails[0]
                                    .exteriorUpgradeItems[itemSelectedForExterior].instantInstallButtonObj
                                    .transform.parent.Find("RewardButtonPos").position;
                                    
                            var temp = Localization.Get("watchAndSpeedUp");
                            var rewardAmount = IronSource.Agent.getPlacementInfo(AdPlacement.Exterior_Upgrade_Speedup.ToString())
                                                                    .getRewardAmount();
                            // The localized text carries a literal "[50%]" token, which is
                            // replaced by the placement's amount: a reward of 40 turns it into
                            // "40%".
                            temp =  temp.Replace("[50%]", rewardAmount + "%");
                            if (Global.oldLanguageSelected == "Arabic")
                            {
                                exteriorUpgradeSpeedupObjects.rewardInfoTextForDisableButton.text =
                                    ArabicFixer.Fix(temp);
                            }
                            else
                            {
                                exteriorUpgradeSpeedupObjects.rewardInfoTextForDisableButton.text = temp;
                            }
                        }

                        return 2;
                    }
                    else if (MenuSystem.CheckInternetConnection() && IronSource.Agent.isRewardedVideoAvailable() && !IronSource.Agent.isRewardedVideoPlacementCapped(AdPlacement.Exterior_Upgrade_Speedup.ToString()))
                    {
                        // Available: the speedup particle is hidden and the enabled button shown.
                        // Only when the disabled-button reference exists are the reward texts
                        // swapped and the enabled button moved onto the selected item. The method
                        // returns 0.
                        if (timerParticleForExterior != null)
                        {
                            timerParticleForExterior.SetActive(false);
                        }
                        if (exteriorUpgradeSpeedupObjects.adEnabledButtonForExterior != null)
                        {
                            exteriorUpgradeSpeedupObjects.adEnabledButtonForExterior.SetActive(true);
                        }
                        if (exteriorUpgradeSpeedupObjects.adDisabledButtonForExterior != null)
                        {
                            exteriorUpgradeSpeedupObjects.adDisabledButtonForExterior.SetActive(false);
                            if (exteriorUpgradeSpeedupObjects.rewardInfoTextForEnableButton != null)
                            {
                                exteriorUpgradeSpeedupObjects.rewardInfoTextForEnableButton.gameObject.SetActive(true);
                            }
                            
                            if (exteriorUpgradeSpeedupObjects.rewardInfoTextForDisableButton != null)
                            {
                                exteriorUpgradeSpeedupObjects.rewardInfoTextForDisableButton.gameObject.SetActive(false);
                            }
                            if (itemSelectedForExterior != -1)
                            {
                                exteriorUpgradeSpeedupObjects.adEnabledButtonForExterior.transform.position =
                                    ExteriorUpgradeState
                                        .instance.exteriorUpgradeDetails[0]
                                        .exteriorUpgradeItems[itemSelectedForExterior].instantInstallButtonObj
                                        .transform.parent.Find("RewardButtonPos").position;
                                        
                                var temp = Localization.Get("watchAndSpeedUp");
                                var rewardAmount = IronSource.Agent.getPlacementInfo(AdPlacement.Exterior_Upgrade_Speedup.ToString())
                                                                    .getRewardAmount();
                                temp =  temp.Replace("[50%]", rewardAmount + "%");
                                if (Global.oldLanguageSelected == "Arabic")
                                {
                                    exteriorUpgradeSpeedupObjects.rewardInfoTextForEnableButton.text =
                                        ArabicFixer.Fix(temp);
                                }
                                else
                                {
                                    exteriorUpgradeSpeedupObjects.rewardInfoTextForEnableButton.text = temp;
                                }
                            }
                        }

                        return 0;
                    }
                    else if (MenuSystem.CheckInternetConnection() && !IronSource.Agent.isRewardedVideoAvailable() && !IronSource.Agent.isRewardedVideoPlacementCapped(AdPlacement.Exterior_Upgrade_Speedup.ToString()) || !MenuSystem.CheckInternetConnection())
                    {

                        // Not watchable now: the enabled controls are hidden, the disabled
                        // button's text gets the reward percent and the button moves onto the
                        // selected item. The method returns 1.
                        if (exteriorUpgradeSpeedupObjects.rewardInfoTextForEnableButton != null)
                        {
                            exteriorUpgradeSpeedupObjects.rewardInfoTextForEnableButton.gameObject.SetActive(false);
                        }
                        if (exteriorUpgradeSpeedupObjects.adEnabledButtonForExterior != null)
                        {
                            exteriorUpgradeSpeedupObjects.adEnabledButtonForExterior.SetActive(false);
                        }
                        if (exteriorUpgradeSpeedupObjects.adDisabledButtonForExterior != null)
                        {
                            var temp = Localization.Get("watchAndSpeedUp");
                            var rewardAmount = IronSource.Agent.getPlacementInfo(AdPlacement.Exterior_Upgrade_Speedup.ToString())
                                                                .getRewardAmount();
                            temp =  temp.Replace("[50%]", rewardAmount + "%");
                            if (Global.oldLanguageSelected == "Arabic")
                            {
                                exteriorUpgradeSpeedupObjects.rewardInfoTextForDisableButton.text =
                                    ArabicFixer.Fix(temp);
                            }
                            else
                            {
                                exteriorUpgradeSpeedupObjects.rewardInfoTextForDisableButton.text = temp;
                            }
                        }

                        if (itemSelectedForExterior != -1)
                        {
                            exteriorUpgradeSpeedupObjects.adDisabledButtonForExterior.transform.position =
                                ExteriorUpgradeState
                                    .instance.exteriorUpgradeDetails[0]
                                    .exteriorUpgradeItems[itemSelectedForExterior].instantInstallButtonObj
                                    .transform.parent.Find("RewardButtonPos").position;
                        }
                        return 1;
                    }
                    break;
                case AdPlacement.Free_Spin:
                    // Until Global.isFirstSpinDoneThenResetForAd is set, nothing here is evaluated
                    // and the method returns 3.
                    if (Global.isFirstSpinDoneThenResetForAd)
                    {
                        if (isTimerStartedForCruseRoyalFreeSpin)
                        {
                            // A running cooldown on a capped placement shows the disabled button
                            // and returns 2.
                            if (IronSource.Agent.isRewardedVideoPlacementCapped(AdPlacement.Free_Spin.ToString()))
                            {
                                if (freeSpinObjects.adEnabledButtton != null)
                                {
                                    freeSpinObjects.adEnabledButtton.SetActive(false);
                                }

                                if (freeSpinObjects.adDisabledButtton != null)
                                {
                                    freeSpinObjects.adDisabledButtton.SetActive(true);
                                }

                                return 2;
                            }
                        }

                        // Ready state: online, video loaded, no cooldown and not capped. The
                        // enabled button shows with the localized "free!" and "spin" labels, and 0
                        // is returned.
                        if (MenuSystem.CheckInternetConnection() && IronSource.Agent.isRewardedVideoAvailable() &&
                            !isTimerStartedForCruseRoyalFreeSpin)
                        {
                            if (!IronSource.Agent.isRewardedVideoPlacementCapped(AdPlacement.Free_Spin.ToString()))
                            {
                                if (freeSpinObjects.adDisabledButtton != null)
                                {
                                    freeSpinObjects.adDisabledButtton.SetActive(false);
                                }

                                if (freeSpinObjects.adEnabledButtton != null)
                                {
                                    freeSpinObjects.adEnabledButtton.SetActive(true);
                                }

                                if (freeSpinObjects.freeSpinFreeText != null)
                                {
                                    if (Global.oldLanguageSelected == "Arabic")
                                    {
                                        freeSpinObjects.freeSpinFreeText.text = ArabicFixer.Fix(Localization.Get("free")) + "!";
                                        if (freeSpinObjects.freeSpinFreeText.alignment == TextAnchor.MiddleLeft)
                                        {
                                            freeSpinObjects.freeSpinFreeText.alignment = TextAnchor.MiddleRight;
                                        }
                                    }
                                    else
                                    {
                                        freeSpinObjects.freeSpinFreeText.text = Localization.Get("free") + "!";
                                    }
                                }

                                if (freeSpinObjects.freeSpinText != null)
                                {
                                    if (Global.oldLanguageSelected == "Arabic")
                                    {
                                        freeSpinObjects.freeSpinText.text = ArabicFixer.Fix(Localization.Get("spin"));
                                        if (freeSpinObjects.freeSpinText.alignment == TextAnchor.MiddleLeft)
                                        {
                                            freeSpinObjects.freeSpinText.alignment = TextAnchor.MiddleRight;
                                        }
                                    }
                                    else
                                    {
                                        freeSpinObjects.freeSpinText.text = Localization.Get("spin");
                                    }
                                }

                                return 0;
                            }
                        }
                        else if ((MenuSystem.CheckInternetConnection() &&
                                  !IronSource.Agent.isRewardedVideoAvailable() &&
                                  !isTimerStartedForCruseRoyalFreeSpin) || (!MenuSystem.CheckInternetConnection() && !IronSource.Agent.isRewardedVideoPlacementCapped(AdPlacement.Free_Spin.ToString())))
                        {
                            // Reached when online with no video and no cooldown, or when offline
                            // and uncapped. The disabled button shows, the timer text is emptied
                            // and 1 is returned. Online with an uncapped cooldown running matches
                            // nothing and returns 3.
                            if (freeSpinObjects.adEnabledButtton != null)
                            {
                                freeSpinObjects.adEnabledButtton.SetActive(false);
                            }

                            if (freeSpinObjects.adDisabledButtton != null)
                            {
                                freeSpinObjects.adDisabledButtton.SetActive(true);
                            }

                            if (freeSpinObjects.freeSpinTimer != null)
                            {
                                freeSpinObjects.freeSpinTimer.text = string.Empty;
                            }

                            return 1;
                        }
                    }
                    break;
                case AdPlacement.Capped_TV:
                    // Capped TV first places or hides the button group according to the
                    // connection, the server switch Global.isCapTVEnabled and the current menu
                    // state, then sets the enabled or disabled state.
                    if (!MenuSystem.CheckInternetConnection() || !Global.isCapTVEnabled)
                    {
                        // Offline or switched off, the group is hidden, except on level selection
                        // and level result, where it is shown at capTVPos2 when that anchor
                        // exists.
                        if (cappedTVObjects.adEnabledButtton != null)
                        {
                            cappedTVObjects.adEnabledButtton.transform.parent.gameObject.SetActive(false);
                        }
                        if (MenuSystem.instance.CurrentStateID == StateID.LevelSelectionState ||
                            MenuSystem.instance.CurrentStateID == StateID.LevelResultState)
                        {
                            if (capTVPos2 != null)
                            {
                                if (cappedTVObjects.adEnabledButtton != null)
                                {
                                    cappedTVObjects.adEnabledButtton.transform.parent.gameObject.SetActive(true);
                                    cappedTVObjects.adEnabledButtton.transform.parent.position =
                                        capTVPos2.position;
                                }
                            }
                        }
                    }
                    else if (MenuSystem.instance.CurrentStateID == StateID.LevelSelectionState ||
                             MenuSystem.instance.CurrentStateID == StateID.LevelResultState)
                    {
                        // Online on level selection or level result, the group is shown at
                        // capTVPos2.
                        if (capTVPos2 != null)
                        {
                            if (cappedTVObjects.adEnabledButtton != null)
                            {
                                cappedTVObjects.adEnabledButtton.transform.parent.gameObject.SetActive(true);
                                cappedTVObjects.adEnabledButtton.transform.parent.position =
                                    capTVPos2.position;
                            }
                        }
                    }
                    else if (MenuSystem.instance.CurrentStateID == StateID.InGameState ||
                             MenuSystem.instance.CurrentStateID == StateID.PauseMenuState ||
                             MenuSystem.instance.CurrentStateID == StateID.AchievementState ||
                             MenuSystem.instance.CurrentStateID == StateID.StoreMenuState)
                    {
                        // Hidden during gameplay, pause, achievements and the store.
                        if (cappedTVObjects.adEnabledButtton != null)
                        {
                            cappedTVObjects.adEnabledButtton.transform.parent.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        // Any other menu state shows the group at capTVPos1.
                        if (capTVPos1 != null)
                        {
                            if (cappedTVObjects.adEnabledButtton != null)
                            {
                                cappedTVObjects.adEnabledButtton.transform.parent.gameObject.SetActive(true);
                                cappedTVObjects.adEnabledButtton.transform.parent.position =
                                    capTVPos1.position;
                            }
                        }
                    }

                    if (isTimerStartedForCappedTV)
                    {
                        // A running cooldown on a capped placement shows the disabled button with
                        // its timer visible and returns 2.
                        if (IronSource.Agent.isRewardedVideoPlacementCapped(AdPlacement.Capped_TV.ToString()))
                        {
                            if (cappedTVObjects.adEnabledButtton != null)
                            {
                                cappedTVObjects.adEnabledButtton.SetActive(false);
                            }

                            if (cappedTVObjects.adDisabledButtton != null)
                            {
                                cappedTVObjects.adDisabledButtton.SetActive(true);
                            }
                            if (cappedTVObjects.cappedTVTimer != null)
                            {
                                cappedTVObjects.cappedTVTimer.transform.parent.gameObject.SetActive(true);
                            }
                            return 2;
                        }
                    }

                    if (MenuSystem.CheckInternetConnection() && IronSource.Agent.isRewardedVideoAvailable() &&
                        !isTimerStartedForCappedTV)
                    {
                        // Ready: the enabled button shows, the timer's parent is hidden and 0 is
                        // returned.
                        if (!IronSource.Agent.isRewardedVideoPlacementCapped(AdPlacement.Capped_TV.ToString()))
                        {
                            if (cappedTVObjects.adDisabledButtton != null)
                            {
                                cappedTVObjects.adDisabledButtton.SetActive(false);
                            }

                            if (cappedTVObjects.adEnabledButtton != null)
                            {
                                cappedTVObjects.adEnabledButtton.SetActive(true);
                            }
                            
                            if ( cappedTVObjects.cappedTVTimer != null)
                            {
                                cappedTVObjects.cappedTVTimer.transform.parent.gameObject.SetActive(false);
                            }
                            return 0;
                        }
                    }
                    else if ((MenuSystem.CheckInternetConnection() &&
                              !IronSource.Agent.isRewardedVideoAvailable() &&
                              !isTimerStartedForCappedTV || !MenuSystem.CheckInternetConnection() && !IronSource.Agent.isRewardedVideoPlacementCapped(AdPlacement.Capped_TV.ToString())))
                    {
                        // Online with no video and no cooldown, or offline and uncapped: the
                        // disabled button shows with its timer visible and 1 is returned.
                        if (cappedTVObjects.adEnabledButtton != null)
                        {
                            cappedTVObjects.adEnabledButtton.SetActive(false);
                        }
                        if (cappedTVObjects.adDisabledButtton != null)
                        {
                            cappedTVObjects.adDisabledButtton.SetActive(true);
                        }
                        if (cappedTVObjects.cappedTVTimer != null)
                        {
                            cappedTVObjects.cappedTVTimer.transform.parent.gameObject.SetActive(true);
                        }
                        return 1;
                    }
                    break;
            }
        }
        else
        {
            // Ads are off on the server: the capped-TV group is hidden for any adType.
            cappedTVObjects.adEnabledButtton.transform.parent.gameObject.SetActive(false);
        }

        // A Capped_TV check that reaches here ends with the disabled button shown and the timer's
        // parent hidden. This includes an online check with an uncapped cooldown running.
        // RunTimerForCappedTV shows that parent again on its next tick.
        if (adType.Equals(AdPlacement.Capped_TV))
        {
            if (cappedTVObjects.adEnabledButtton != null)
            {
                cappedTVObjects.adEnabledButtton.SetActive(false);
            }
            if (cappedTVObjects.adDisabledButtton != null)
            {
                cappedTVObjects.adDisabledButtton.SetActive(true);
            }
            if (cappedTVObjects.cappedTVTimer != null)
            {
                cappedTVObjects.cappedTVTimer.transform.parent.gameObject.SetActive(false);
            }
        }

        // 3 means that no placement-specific state applied.
        return 3;
    }

    #region IronSource

    void RewardedVideoInitSuccessEvent()
    {
    }
    /// <summary>
    /// Reports an init failure for whichever placement was last requested, labelled with that
    /// placement's screen, such as level_completed or store_free_tab.
    /// </summary>
    void RewardedVideoInitFailEvent(IronSourceError error)
    {
        switch (adPlacement)
        {
            case AdPlacement.Level_Earning_Booster:
                DravaRioSDK.Instance.TrackAdEvent(
                    DravaRioSDK.AdEventNames.rewarded_video_init_failure, 
                    DravaRioSDK.AdTypes.RewardedVideo, 
                    "level_completed", 
                    AdPlacement.Level_Earning_Booster.ToString(), 
                    "IronSource", 
                    AdPlacement.Level_Earning_Booster + "_reward");
                break;
            case AdPlacement.Free_Coins:
                DravaRioSDK.Instance.TrackAdEvent(
                    DravaRioSDK.AdEventNames.rewarded_video_init_failure, 
                    DravaRioSDK.AdTypes.RewardedVideo, 
                    "store_free_tab", 
                    AdPlacement.Free_Coins.ToString(), 
                    "IronSource", 
                    AdPlacement.Free_Coins + "_reward");
                break;
            case AdPlacement.Exterior_Upgrade_Speedup:
                DravaRioSDK.Instance.TrackAdEvent(
                    DravaRioSDK.AdEventNames.rewarded_video_init_failure, 
                    DravaRioSDK.AdTypes.RewardedVideo, 
                    "exterior_upgrade_time_shrink", 
                    AdPlacement.Exterior_Upgrade_Speedup.ToString(), 
                    "IronSource", 
                    AdPlacement.Exterior_Upgrade_Speedup + "_reward");
                break;
            case AdPlacement.Free_Spin:
                DravaRioSDK.Instance.TrackAdEvent(
                    DravaRioSDK.AdEventNames.rewarded_video_init_failure, 
                    DravaRioSDK.AdTypes.RewardedVideo, 
                    "free_spin", 
                    AdPlacement.Free_Spin.ToString(), 
                    "IronSource", 
                    AdPlacement.Free_Spin + "_reward");
                break;
            case AdPlacement.Capped_TV:
                DravaRioSDK.Instance.TrackAdEvent(
                    DravaRioSDK.AdEventNames.rewarded_video_init_failure, 
                    DravaRioSDK.AdTypes.RewardedVideo, 
                    "capped_tv", 
                    AdPlacement.Capped_TV.ToString(), 
                    "IronSource", 
                    AdPlacement.Capped_TV + "_reward");

                break;
        }
    }

    /// <summary>
    /// Runs when a video opens. It clears every click guard so the buttons respond again, records
    /// the player as an ad viewer and logs ad_view for adPlacement. For Capped_TV it also starts
    /// the cooldown at open time, so the countdown runs even if the video is closed without a
    /// reward.
    /// </summary>
    void RewardedVideoAdOpenedEvent()
    {
        isAdForFreeSpinClicked = false;
        isAdForCappedTVClicked = false;
        isAdForFreeCoinClicked = false;
        isAdForExteriorUpgradeClicked = false;
        isAdForLevelEarningClicked = false;
        
        AdViewer = true;

        switch (adPlacement)
        {
            case AdPlacement.Level_Earning_Booster:
                DravaRioSDK.Instance.TrackAdEvent(
                    DravaRioSDK.AdEventNames.ad_view, 
                    DravaRioSDK.AdTypes.RewardedVideo, 
                    "level_completed", 
                    AdPlacement.Level_Earning_Booster.ToString(), 
                    "IronSource", 
                    AdPlacement.Level_Earning_Booster + "_reward");
                break;
            case AdPlacement.Free_Coins:
                
                DravaRioSDK.Instance.TrackAdEvent(
                    DravaRioSDK.AdEventNames.ad_view, 
                    DravaRioSDK.AdTypes.RewardedVideo, 
                    "store_free_tab", 
                    AdPlacement.Free_Coins.ToString(), 
                    "IronSource", 
                    AdPlacement.Free_Coins + "_reward");
                break;
            case AdPlacement.Exterior_Upgrade_Speedup:
                DravaRioSDK.Instance.TrackAdEvent(
                    DravaRioSDK.AdEventNames.ad_view, 
                    DravaRioSDK.AdTypes.RewardedVideo, 
                    "exterior_upgrade_time_shrink", 
                    AdPlacement.Exterior_Upgrade_Speedup.ToString(), 
                    "IronSource", 
                    AdPlacement.Exterior_Upgrade_Speedup + "_reward");
                break;
            case AdPlacement.Free_Spin:
                
                DravaRioSDK.Instance.TrackAdEvent(
                    DravaRioSDK.AdEventNames.ad_view, 
                    DravaRioSDK.AdTypes.RewardedVideo, 
                    "free_spin", 
                    AdPlacement.Free_Spin.ToString(), 
                    "IronSource", 
                    AdPlacement.Free_Spin + "_reward");
                break;
            case AdPlacement.Capped_TV:
                Debug.LogError("DATE TIME URL ::1");
                // GetServerTime starts as a coroutine. The checks below read currentTimeFromServer
                // as it stands when StartCoroutine returns.
                StartCoroutine(SessionHandler.instance.GetServerTime());
                // A default server time leaves the previous start string in place.
                if (SessionHandler.instance.currentTimeFromServer != default(DateTime))
                {
                    startTimeForCappedTVAdStr = SessionHandler.instance.currentTimeFromServer.ToString();
                }
                if (MenuSystem.CheckInternetConnection())
                {
                    if (SessionHandler.instance.currentTimeFromServer != default(DateTime))
                    {
                        startTimeForCappedTVAdStr = SessionHandler.instance.currentTimeFromServer.ToString();
                    }
                }
                else if(cappedTVObjects.cappedTVTimer != null)
                {
                    cappedTVObjects.cappedTVTimer.transform.parent.gameObject.SetActive(false);
                }
                // The cooldown flag is set even offline. A countdown loop starts only if none is
                // running on this component.
                isTimerStartedForCappedTV = true;
                if (!isTimerRunningForCappedTV)
                {
                    StartCoroutine(RunTimerForCappedTV());
                }
                DravaRioSDK.Instance.TrackAdEvent(
                    DravaRioSDK.AdEventNames.ad_view, 
                    DravaRioSDK.AdTypes.RewardedVideo, 
                    "capped_tv", 
                    AdPlacement.Capped_TV.ToString(), 
                    "IronSource", 
                    AdPlacement.Capped_TV + "_reward");
                break;

        }
        
        // Logged for every placement, including ones not listed in the switch.
        AnalyticsManager.instance.LogFacebookAdEvent(AnalyticsManager.AnalyticsEventName.ad_impression.ToString(), "rewarded_video");
    }

    void RewardedVideoAdEndedEvent()
    {
    }

    /// <summary>
    /// Clears the click guards. For Capped_TV it repeats the cooldown start, so the start string
    /// moves to the server time read at close.
    /// </summary>
    void RewardedVideoAdClosedEvent()
    {
        isAdForFreeSpinClicked = false;
        isAdForCappedTVClicked = false;
        isAdForFreeCoinClicked = false;
        isAdForExteriorUpgradeClicked = false;
        isAdForLevelEarningClicked = false;

        switch (adPlacement)
        {
            case AdPlacement.Capped_TV:
                Debug.LogError("DATE TIME URL ::2");
                StartCoroutine(SessionHandler.instance.GetServerTime());
                if (SessionHandler.instance.currentTimeFromServer != default(DateTime))
                {
                    startTimeForCappedTVAdStr = SessionHandler.instance.currentTimeFromServer.ToString();
                }
                if (MenuSystem.CheckInternetConnection())
                {
                    if (SessionHandler.instance.currentTimeFromServer != default(DateTime))
                    {
                        startTimeForCappedTVAdStr = SessionHandler.instance.currentTimeFromServer.ToString();
                    }
                }
                else if(cappedTVObjects.cappedTVTimer != null)
                {
                    cappedTVObjects.cappedTVTimer.transform.parent.gameObject.SetActive(false);
                }
                isTimerStartedForCappedTV = true;
                if (!isTimerRunningForCappedTV)
                {
                    StartCoroutine(RunTimerForCappedTV());
                }
                break;
        }
    }

    /// <summary>
    /// Logs ad_clicked for adPlacement and an ad_click analytics event, only when the agent passes
    /// a placement.
    /// </summary>
    void RewardedVideoAdClickedEvent(IronSourcePlacement placement)
    {
        if (placement != null)
        {
            switch (adPlacement)
            {
                case AdPlacement.Level_Earning_Booster:
                    DravaRioSDK.Instance.TrackAdEvent(
                        DravaRioSDK.AdEventNames.ad_clicked, 
                        DravaRioSDK.AdTypes.RewardedVideo, 
                        "level_completed", 
                        AdPlacement.Level_Earning_Booster.ToString(), 
                        "IronSource", 
                        AdPlacement.Level_Earning_Booster + "_reward");
                    break;
                case AdPlacement.Free_Coins:
                    DravaRioSDK.Instance.TrackAdEvent(
                        DravaRioSDK.AdEventNames.ad_clicked, 
                        DravaRioSDK.AdTypes.RewardedVideo, 
                        "store_free_tab", 
                        AdPlacement.Free_Coins.ToString(), 
                        "IronSource", 
                        AdPlacement.Free_Coins + "_reward");
                    break;
                case AdPlacement.Exterior_Upgrade_Speedup:
                    DravaRioSDK.Instance.TrackAdEvent(
                        DravaRioSDK.AdEventNames.ad_clicked, 
                        DravaRioSDK.AdTypes.RewardedVideo, 
                        "exterior_upgrade_time_shrink", 
                        AdPlacement.Exterior_Upgrade_Speedup.ToString(), 
                        "IronSource", 
                        AdPlacement.Exterior_Upgrade_Speedup + "_reward");
                    break;
                case AdPlacement.Free_Spin:
                    DravaRioSDK.Instance.TrackAdEvent(
                        DravaRioSDK.AdEventNames.ad_clicked, 
                        DravaRioSDK.AdTypes.RewardedVideo, 
                        "free_spin", 
                        AdPlacement.Free_Spin.ToString(), 
                        "IronSource", 
                        AdPlacement.Free_Spin + "_reward");
                    break;
                case AdPlacement.Capped_TV:
                    DravaRioSDK.Instance.TrackAdEvent(
                        DravaRioSDK.AdEventNames.ad_clicked, 
                        DravaRioSDK.AdTypes.RewardedVideo, 
                        "capped_tv", 
                        AdPlacement.Capped_TV.ToString(), 
                        "IronSource", 
                        AdPlacement.Capped_TV + "_reward");
                    break;
            }
            
            AnalyticsManager.instance.LogFacebookAdEvent(AnalyticsManager.AnalyticsEventName.ad_click.ToString(), "rewarded_video");
        }
    }

    void VideoAvailabilityChangedEvent(bool available)
    {
        bool isVideoAvailable = available;
    }

    void VideoStartEvent()
    {
    }

    void VideoEndEvent()
    {
    }

    /// <summary>
    /// Grants the reward for adPlacement when the agent reports completion, then refreshes the
    /// treasury display and updates the ad-count topics. The placement argument supplies the
    /// free-coin amount and the capped-TV reward name.
    /// </summary>
    void RewardedVideoAdRewardedEvent(IronSourcePlacement placement)
    {
        switch (adPlacement)
        {
            // Booster: adds rewardAmountForLevelEarningBooster coins, shows "+ N" ("N +" for
            // Arabic), and adds N to the number on the result screen's balance label.
            case AdPlacement.Level_Earning_Booster:
                isAdForLevelEarningClicked = false;
                isLevelEarningBoosterReceived = true;
                coinParticle.SetActive(true);
                if (levelEarningBoosterObjects.adDisabledButtton != null)
                {
                    levelEarningBoosterObjects.adDisabledButtton.SetActive(false);
                }

                if (levelEarningBoosterObjects.adDisabledButttonTextBg != null)
                {
                    levelEarningBoosterObjects.adDisabledButttonTextBg.SetActive(false);
                }

                if (levelEarningBoosterObjects.adEnabledButtton != null)
                {
                    levelEarningBoosterObjects.adEnabledButtton.SetActive(false);
                }

                // TC holds coins and TG gems, as the reward pop-ups pair them with the coins and
                // gems texts.
                GameManager.TC += rewardAmountForLevelEarningBooster;
                MainMenuState.instance.UpdateTreasury();
                levelEarningBoosterObjects.adEnabledButttonTextBg.SetActive(false);
                levelEarningBoosterObjects.rewardAmountText.gameObject.SetActive(true);
                levelEarningBoosterObjects.adEnabledButtton.SetActive(false);
                if (Global.oldLanguageSelected.Equals("Arabic"))
                {
                    levelEarningBoosterObjects.rewardAmountText.text = rewardAmountForLevelEarningBooster + " +";
                }
                else
                {
                    levelEarningBoosterObjects.rewardAmountText.text = "+ " + rewardAmountForLevelEarningBooster;
                }

                // int.Parse needs the label to hold a plain integer. Any other text throws
                // FormatException after the coins are added but before the label and the analytics
                // are updated.
                int previousTotalBalance =
                    int.Parse(levelEarningBoosterObjects.levelResultState.totalBalanceLabel.text);
                int newTotalBalance = previousTotalBalance + rewardAmountForLevelEarningBooster;
                levelEarningBoosterObjects.levelResultState.totalBalanceLabel.text = newTotalBalance.ToString();
                
                // These Global fields are the payload AnalyticsManager reads for currency_sourced,
                // so they are all assigned before each send.
                Global.sourceType = "Ad View Completion Reward";
                Global.gcSourced = rewardAmountForLevelEarningBooster.ToString();
                Global.pcSourced = "0";
                Global.gcSourcedDouble = rewardAmountForLevelEarningBooster;
                Global.pcSourcedDouble = 0;
                Global.monetizedGCCollection += rewardAmountForLevelEarningBooster;
                Global.monetizedPCCollection = Global.monetizedPCCollection;
                Global.sourceName = "IronSource";
                Global.offerID = "null";
                Global.pitchResult = "null";
                Global.pitchID = "Level Earning Booster";
                AnalyticsManager.instance
                    .SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sourced);
                Global.placementName = AdPlacement.Level_Earning_Booster.ToString();
                AnalyticsManager.instance
                    .SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.incent_video_playback_finished);
                
                DravaRioSDK.Instance.TrackAdEvent(
                    DravaRioSDK.AdEventNames.ad_completed, 
                    DravaRioSDK.AdTypes.RewardedVideo, 
                    "level_completed", 
                    AdPlacement.Level_Earning_Booster.ToString(), 
                    "IronSource", 
                    AdPlacement.Level_Earning_Booster + "_reward");
                break;
            case AdPlacement.Free_Coins:
                isAdForLevelEarningClicked = false;
                // The amount comes from the reward callback. It also becomes the value shown in
                // the store label from then on.
                rewardCoinAmountForFreeCoin = placement.getRewardAmount();

                GameManager.TC += rewardCoinAmountForFreeCoin;
                MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("hurray"),
                    "\n" + Localization.Get("youEarned") + " " + rewardCoinAmountForFreeCoin + " " +
                    Localization.Get("coins"));
                // Re-evaluates the free-coin buttons after the grant, so a placement that has just
                // become capped now shows the disabled button.
                CheckAdStatus(AdPlacement.Free_Coins);
                
                Global.sourceType = "Ad View Completion Reward";
                Global.gcSourced = rewardCoinAmountForFreeCoin.ToString();
                Global.pcSourced = "0";
                Global.gcSourcedDouble = rewardCoinAmountForFreeCoin;
                Global.pcSourcedDouble = 0;
                Global.monetizedGCCollection += rewardCoinAmountForFreeCoin;
                Global.monetizedPCCollection = Global.monetizedPCCollection;
                Global.sourceName = "IronSource";
                Global.offerID = "null";
                Global.pitchResult = "null";
                Global.pitchID = "Free Coins";
                AnalyticsManager.instance
                    .SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sourced);
                Global.placementName = AdPlacement.Free_Coins.ToString();
                AnalyticsManager.instance
                    .SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.incent_video_playback_finished);
                
                DravaRioSDK.Instance.TrackAdEvent(
                    DravaRioSDK.AdEventNames.ad_completed, 
                    DravaRioSDK.AdTypes.RewardedVideo, 
                    "store_free_tab", 
                    AdPlacement.Free_Coins.ToString(), 
                    "IronSource", 
                    AdPlacement.Free_Coins + "_reward");
                break;
            case AdPlacement.Exterior_Upgrade_Speedup:
                isAdForExteriorUpgradeClicked = false;
                // Speedup: the particle moves onto the selected item's timer, and the stored start
                // date is pushed back by half of the remaining time.
                if (ExteriorUpgradeState.instance.exteriorUpgradeDetails[0]
                        .exteriorUpgradeItems[itemSelectedForExterior] != null)
                {
                    timerParticleForExterior.transform.position =
                        ExteriorUpgradeState.instance.exteriorUpgradeDetails[0]
                            .exteriorUpgradeItems[itemSelectedForExterior].timerObject.transform.position;
                }
                timerParticleForExterior.SetActive(true);
                int remainingUpgradeTime =
                    UpgradeManager.CalculateUpgradeRemainingTime(Global.cityID, itemSelectedForExterior);
                // -1 from CalculateUpgradeRemainingTime leaves the upgrade untouched.
                if (remainingUpgradeTime != -1)
                {
                    // Integer arithmetic runs before the float conversion. With 601 s remaining,
                    // 30050 / 100 = 300, so the start date moves 300 s earlier and 301 s remain.
                    float toReduceTime = (remainingUpgradeTime * 50) / 100;
                    var reducedTime = Convert
                        .ToDateTime(UpgradeManager.exteriorUpgradePerCity[Global.cityID]
                            .interiorUpgrade[itemSelectedForExterior].startDate).AddSeconds(-toReduceTime);
                    UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[itemSelectedForExterior]
                        .startDate = reducedTime.ToString();
                    // Persists only the changed upgrade entry for the current city.
                    UpgradeManager.SaveSingleObject(Global.cityID, itemSelectedForExterior);
                }
                Global.placementName = AdPlacement.Exterior_Upgrade_Speedup.ToString();
                AnalyticsManager.instance
                    .SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.incent_video_playback_finished);
                DravaRioSDK.Instance.TrackAdEvent(
                    DravaRioSDK.AdEventNames.ad_completed, 
                    DravaRioSDK.AdTypes.RewardedVideo, 
                    "exterior_upgrade_time_shrink", 
                    AdPlacement.Exterior_Upgrade_Speedup.ToString(), 
                    "IronSource", 
                    AdPlacement.Exterior_Upgrade_Speedup + "_reward");
                break;
            case AdPlacement.Free_Spin:
                isAdForFreeSpinClicked = false;
                // Online, the current server time becomes both the countdown baseline and the
                // stored start, and tick is reset so elapsed time begins at 0. Offline, only
                // placeholder text is shown, and the started flag below is still set.
                if (MenuSystem.CheckInternetConnection())
                {
                    Global.serverTimeForFreeSpin = SessionHandler.instance.currentTimeFromServer.ToString();
                    tick = 0;
                    startTimeForResetFreeSpinAdStr = Global.serverTimeForFreeSpin;
                }
                else
                {
                    var text = "-h:-m:-s";
                    if (freeSpinObjects.freeSpinTimer != null)
                    {
                        freeSpinObjects.freeSpinTimer.text = text;
                    }
                }

                // The persisted flag is what lets Start resume this cooldown after a restart.
                isTimerStartedForCruseRoyalFreeSpin = true;
                if (!isTimerRunningForSpin)
                {
                    StartCoroutine(SetCurrentServerTime());
                }

                StartCoroutine(RunTimerForFreeSpin());
                // A value in [0, 100] chooses the combo in SetComboType before the wheel turns and
                // the reels roll.
                float fortuneRandomValue = UnityEngine.Random.Range(0f, 100f);
                slotMachineManagerScript.SetComboType(fortuneRandomValue);

                slotMachineManagerScript.slotMachineState.fortuneWheelManager.TurnWheel();
                slotMachineManagerScript.DoRoll();
                CheckAdStatus(AdPlacement.Free_Spin);
                // A failing analytics send is logged here, so the tracking call below still runs.
                try
                {
                    Global.placementName = AdPlacement.Free_Spin.ToString();
                    AnalyticsManager.instance
                        .SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.incent_video_playback_finished);
                }
                catch (Exception exception)
                {
                    Debug.Log("ERROR\t:" + exception.Message);
                }
                DravaRioSDK.Instance.TrackAdEvent(
                    DravaRioSDK.AdEventNames.ad_completed, 
                    DravaRioSDK.AdTypes.RewardedVideo, 
                    "free_spin", 
                    AdPlacement.Free_Spin.ToString(), 
                    "IronSource", 
                    AdPlacement.Free_Spin + "_reward");
                break;
            case AdPlacement.Capped_TV:
                isAdForCappedTVClicked = false;
                
                // The placement's reward name chooses the currency, and
                // Global.rewardAmountForCapTV sets the amount. Any other reward name grants
                // nothing, but the cooldown still starts below.
                switch (placement.getRewardName())
                {
                    case "Gem":
                        GameManager.TG += Global.rewardAmountForCapTV;
                        Global.sourceType = "Ad View Completion Reward";
                        Global.gcSourced = "0";
                        Global.pcSourced = Global.rewardAmountForCapTV.ToString();
                        Global.gcSourcedDouble = 0;
                        Global.pcSourcedDouble = Global.rewardAmountForCapTV;
                        Global.monetizedGCCollection = Global.monetizedGCCollection;
                        Global.monetizedPCCollection += Global.rewardAmountForCapTV;
                        Global.sourceName = "IronSource";
                        Global.offerID = "null";
                        Global.pitchResult = "null";
                        Global.pitchID = "Capped TV";
                        AnalyticsManager.instance
                            .SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sourced);
                        // The singular gem text is used for exactly one gem.
                        if (Global.rewardAmountForCapTV == 1)
                        {
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("hurray"),
                                "\n" + Localization.Get("youEarned") + " " + Global.rewardAmountForCapTV + " " +
                                Localization.Get("singleGem"));
                        }
                        else
                        {
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("hurray"),
                                "\n" + Localization.Get("youEarned") + " " + Global.rewardAmountForCapTV + " " +
                                Localization.Get("gems"));
                        }
                        break;
                    case "Coins":
                        GameManager.TC += Global.rewardAmountForCapTV;
                        Global.sourceType = "Ad View Completion Reward";
                        Global.pcSourced = "0";
                        Global.gcSourced = Global.rewardAmountForCapTV.ToString();
                        Global.pcSourcedDouble = 0;
                        Global.gcSourcedDouble = Global.rewardAmountForCapTV;
                        Global.monetizedPCCollection = Global.monetizedPCCollection;
                        Global.monetizedGCCollection += Global.rewardAmountForCapTV;
                        Global.sourceName = "IronSource";
                        Global.offerID = "null";
                        Global.pitchResult = "null";
                        Global.pitchID = "Capped TV";
                        AnalyticsManager.instance
                            .SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sourced);
                        MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("hurray"),
                            "\n" + Localization.Get("youEarned") + " " + Global.rewardAmountForCapTV + " " +
                            Localization.Get("coins"));
                        break;
                }
                Debug.LogError("DATE TIME URL ::3");
                StartCoroutine(SessionHandler.instance.GetServerTime());
                if (SessionHandler.instance.currentTimeFromServer != default(DateTime))
                {
                    startTimeForCappedTVAdStr = SessionHandler.instance.currentTimeFromServer.ToString();
                }
                if (MenuSystem.CheckInternetConnection())
                {
                    if (SessionHandler.instance.currentTimeFromServer != default(DateTime))
                    {
                        startTimeForCappedTVAdStr = SessionHandler.instance.currentTimeFromServer.ToString();
                    }
                }
                else if(cappedTVObjects.cappedTVTimer != null)
                {
                    cappedTVObjects.cappedTVTimer.transform.parent.gameObject.SetActive(false);
                }
                isTimerStartedForCappedTV = true;
                if (!isTimerRunningForCappedTV)
                {
                    StartCoroutine(RunTimerForCappedTV());
                }
                // The state code is cached after the cooldown flag has been set.
                cappTVAdState = CheckAdStatus(AdPlacement.Capped_TV);
                try
                {
                    Global.placementName = AdPlacement.Capped_TV.ToString();
                    AnalyticsManager.instance
                        .SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.incent_video_playback_finished);
                }
                catch (Exception exception)
                {
                    Debug.Log("ERROR\t:" + exception.Message);
                }
                DravaRioSDK.Instance.TrackAdEvent(
                    DravaRioSDK.AdEventNames.ad_completed, 
                    DravaRioSDK.AdTypes.RewardedVideo, 
                    "capped_tv", 
                    AdPlacement.Capped_TV.ToString(), 
                    "IronSource", 
                    AdPlacement.Capped_TV + "_reward");

                break;

        }

        // Runs after any placement's grant.
        MainMenuState.instance.UpdateTreasury();
        
        // ad_viewers is subscribed on every reward. The exact counts 3 and 5 then move the player
        // to the medium-frequency and high-volume topics.
        TopicsManager.GetInstance().SubscribeToTopic("ad_viewers");
        // AdCount rises when LastAdViewDate is today and restarts at 0 otherwise. With no stored
        // date the getter yields today.
        if (DateTime.Today == LastAdViewDate)
        {
            AdCount++;
        }
        else
        {
            AdCount = 0;
        }
        // The lifetime count is pushed to PropertiesManager and saved through PBManager on each
        // reward.
        TotalAdsViewedCount++;
        PropertiesManager.GetInstance().SetTotalAdsViewed(TotalAdsViewedCount);
        PBManager.instance.SavePropertiesData();

        if (AdCount == 3)
        {
            TopicsManager.GetInstance().UnsubscribeToTopic(new string[]{"ad_viewers"});
            TopicsManager.GetInstance().SubscribeToTopic("ad_medium_frequency_viewers");
        }
        if (AdCount == 5)
        {
            TopicsManager.GetInstance().UnsubscribeToTopic(new string[]{"ad_medium_frequency_viewers"});
            TopicsManager.GetInstance().SubscribeToTopic("ad_high_volume_viewers");
        }
    }

    /// <summary>
    /// Computes and stores the booster bonus with integer division: a basicAmount of 333 at 30%
    /// gives 9990 / 100 = 99. It must run before the booster ad completes, because the reward
    /// handlers add the stored value.
    /// </summary>
    public int GetRewardAmountForLevelEarningBooster(int basicAmount)
    {
        rewardAmountForLevelEarningBooster = (basicAmount * rewardPercentForLevelEarningBooster) / 100;
        return rewardAmountForLevelEarningBooster;
    }

    /// <summary>
    /// Shows the local virtualAd object in place of an IronSource video. RewardForVideo grants the
    /// reward for adPlacement afterwards.
    /// </summary>
    public void showRewardedVideo()
    {
        virtualAd.SetActive(true);
        StartCoroutine(RewardForVideo());
    }

    /// <summary>
    /// After 5 s of display and 1 s of pause, both in scaled time, grants the reward for the
    /// current adPlacement. The tracking events and the ad-count topics of the IronSource handler
    /// are not part of this path.
    /// </summary>
    private IEnumerator RewardForVideo()
    {
        yield return new WaitForSeconds(5);
        virtualAd.SetActive(false);
        yield return new WaitForSeconds(1);
        switch (adPlacement)
        {
            case AdPlacement.Level_Earning_Booster:
                if (levelEarningBoosterObjects.adDisabledButtton != null)
                {
                    levelEarningBoosterObjects.adDisabledButtton.SetActive(false);
                }

                if (levelEarningBoosterObjects.adDisabledButttonTextBg != null)
                {
                    levelEarningBoosterObjects.adDisabledButttonTextBg.SetActive(false);
                }

                if (levelEarningBoosterObjects.adEnabledButtton != null)
                {
                    levelEarningBoosterObjects.adEnabledButtton.SetActive(false);
                }

                GameManager.TC += rewardAmountForLevelEarningBooster;
                Global.sourceType = "Ad View Completion Reward";
                Global.gcSourced = rewardAmountForLevelEarningBooster.ToString();
                Global.pcSourced = "0";
                Global.gcSourcedDouble = rewardAmountForLevelEarningBooster;
                Global.pcSourcedDouble = 0;
                Global.monetizedGCCollection += rewardAmountForLevelEarningBooster;
                Global.monetizedPCCollection = Global.monetizedPCCollection;
                Global.sourceName = "IronSource";
                Global.offerID = "null";
                Global.pitchResult = "null";
                Global.pitchID = "Level Earning Booster";
                AnalyticsManager.instance
                    .SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sourced);
                MainMenuState.instance.UpdateTreasury();
                levelEarningBoosterObjects.adEnabledButtton.SetActive(false);
                levelEarningBoosterObjects.adEnabledButttonTextBg.SetActive(false);
                levelEarningBoosterObjects.rewardAmountText.gameObject.SetActive(true);
                if (Global.oldLanguageSelected.Equals("Arabic"))
                {
                    levelEarningBoosterObjects.rewardAmountText.text = rewardAmountForLevelEarningBooster + " +";
                }
                else
                {
                    levelEarningBoosterObjects.rewardAmountText.text = "+ " + rewardAmountForLevelEarningBooster;
                }

                int previousTotalBalance =
                    int.Parse(levelEarningBoosterObjects.levelResultState.totalBalanceLabel.text);
                int newTotalBalance = previousTotalBalance + rewardAmountForLevelEarningBooster;
                levelEarningBoosterObjects.levelResultState.totalBalanceLabel.text = newTotalBalance.ToString();
                break;
            case AdPlacement.Free_Coins:
                // Free coins here add a fixed 10 coins and log 10 as sourced.
                GameManager.TC += 10;
                Global.sourceType = "Ad View Completion Reward";
                Global.gcSourced = "10";
                Global.pcSourced = "0";
                Global.gcSourcedDouble = 10;
                Global.pcSourcedDouble = 0;
                Global.monetizedGCCollection += 10;
                Global.monetizedPCCollection = Global.monetizedPCCollection;
                Global.sourceName = "IronSource";
                Global.offerID = "null";
                Global.pitchResult = "null";
                Global.pitchID = "Free Coins";
                AnalyticsManager.instance
                    .SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sourced);
                MainMenuState.instance.UpdateTreasury();
                MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("hurray"),
                    "\n" + Localization.Get("youEarned") + " " + rewardCoinAmountForFreeCoin + " " +
                    Localization.Get("coins"));
                CheckAdStatus(AdPlacement.Free_Coins);
                break;
            case AdPlacement.Exterior_Upgrade_Speedup:
                int remainingUpgradeTime =
                    UpgradeManager.CalculateUpgradeRemainingTime(Global.cityID, itemSelectedForExterior);
                if (remainingUpgradeTime != -1)
                {
                    float toReduceTime = (remainingUpgradeTime * 50) / 100;
                    var reducedTime = Convert
                        .ToDateTime(UpgradeManager.exteriorUpgradePerCity[Global.cityID]
                            .interiorUpgrade[itemSelectedForExterior].startDate).AddSeconds(-toReduceTime);
                    UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[itemSelectedForExterior]
                        .startDate = reducedTime.ToString();
                    UpgradeManager.SaveSingleObject(Global.cityID, itemSelectedForExterior);
                }
                break;
            case AdPlacement.Free_Spin:
                isAdForFreeSpinClicked = false;
                // Resetting the baseline needs a non-empty serverTimeForFreeSpin as well as a
                // connection. This path rolls the reels without turning the fortune wheel.
                if (!string.IsNullOrEmpty(Global.serverTimeForFreeSpin) && MenuSystem.CheckInternetConnection())
                {
                    Global.serverTimeForFreeSpin = SessionHandler.instance.currentTimeFromServer.ToString();
                    tick = 0;
                    startTimeForResetFreeSpinAdStr = Global.serverTimeForFreeSpin;
                }
                else
                {
                    var text = "-h:-m:-s";
                    if (freeSpinObjects.freeSpinTimer != null)
                    {
                        freeSpinObjects.freeSpinTimer.text = text;
                    }
                }

                isTimerStartedForCruseRoyalFreeSpin = true;
                if (!isTimerRunningForSpin)
                {
                    StartCoroutine(SetCurrentServerTime());
                }

                StartCoroutine(RunTimerForFreeSpin());
                float fortuneRandomValue = UnityEngine.Random.Range(0f, 100f);
                slotMachineManagerScript.SetComboType(fortuneRandomValue);
                slotMachineManagerScript.DoRoll();
                CheckAdStatus(AdPlacement.Free_Spin);
                break;
            case AdPlacement.Capped_TV:
                isAdForCappedTVClicked = false;
                // Records the capped-TV start from server time when one is known and online.
                // Otherwise the timer shows dashes, and the button state is refreshed either way.
                if (SessionHandler.instance.currentTimeFromServer != default(DateTime) && MenuSystem.CheckInternetConnection())
                {
                    startTimeForCappedTVAdStr = SessionHandler.instance.currentTimeFromServer.ToString();
                }
                else
                {
                    var text = "-h:-m:-s";
                    if (cappedTVObjects.cappedTVTimer != null)
                    {
                        cappedTVObjects.cappedTVTimer.text = text;
                    }
                }

                cappTVAdState = CheckAdStatus(AdPlacement.Capped_TV);
                break;
        }
    }

    #endregion

    #region Offer Wall

    /// <summary>
    /// Hides the offer-wall button until content is ready, then connects if not already connected.
    /// A successful connect leads through HandleConnectSuccess to a content request.
    /// </summary>
    public void TapjoyConnect()
    {
        {
            if (!TapjoyUnity.Tapjoy.IsConnected)
            {
                if (freeCoinObjects.offerWallEnableButton != null)
                {
                    freeCoinObjects.offerWallEnableButton.SetActive(false);
                }
                TapjoyUnity.Tapjoy.Connect();
            }
        }
    }

    /// <summary>
    /// Called when the Tapjoy service has initialized successfully.
    /// Time to request some content.
    /// </summary>
    public void HandleConnectSuccess()
    {
        // Called by the connect event and by CheckAdStatus. Each call creates a fresh placement
        // that replaces samplePlacement.
        samplePlacement = TapjoyUnity.TJPlacement.CreatePlacement(placementName);
        samplePlacement.RequestContent();
    }

    /// <summary>
    /// Event handler when the "show content" button is clicked.
    /// </summary>
    public void ShowPlacementContent()
    {
        // Logs the offer-wall opening with TapJoy as the source before showing it. samplePlacement
        // must exist, which requires a successful connect.
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        Global.sourceName = "TapJoy";
        Global.placementName = placementName;
        AnalyticsManager.instance
            .SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.incent_install_offerwall_opened);
        samplePlacement.ShowContent();
    }

    public void CreateContent()
    {
    }

    public void RequestContent()
    {
    }

    /// <summary>
    /// Callback invoked when the Tapjoy server has returned content for this placement and it is
    /// ready to be displayed.
    /// </summary>
    /// <param name="placement">The instance of the TapjoyPlacement class that invoked this
    /// callback.</param>
    public void HandlePlacementContentReady(
        TapjoyUnity.TJPlacement placement)
    {
        // The enable button needs a connection and the server-side offer-wall switch. The disable
        // button is hidden in every case.
        if (freeCoinObjects.offerWallEnableButton != null 
            && MenuSystem.CheckInternetConnection()
            && Global.isOfferWallEnabledFromServer)
        {
            freeCoinObjects.offerWallEnableButton.SetActive(true);
        }
        if (freeCoinObjects.offerWallDisableButton != null)
        {
            freeCoinObjects.offerWallDisableButton.SetActive(false);
        }
    }

    /// <summary>
    /// Callback invoked when the content has actually been displayed to the user.
    /// </summary>
    /// <param name="placement">The instance of the TapjoyPlacement class that invoked this
    /// callback.</param>
    public void HandlePlacementContentShow(
        TapjoyUnity.TJPlacement placement)
    {
       // Showing the offer wall removes the player from offerwall_avoiders.
       TopicsManager.GetInstance().UnsubscribeToTopic(new string[]{"offerwall_avoiders"});
    }

    /// <summary>
    /// Callback invoked when the content has been dismissed from view and control has returned to
    /// the client application.
    /// </summary>
    /// <param name="placement">The instance of the TapjoyPlacement class that invoked this
    /// callback.</param>
    public void HandlePlacementContentDismiss(
        TapjoyUnity.TJPlacement placement)
    {
        // Each dismiss requests the balance. The enable button comes back only if the placement
        // still has content.
        TapjoyUnity.Tapjoy.GetCurrencyBalance();
        if (samplePlacement.IsContentAvailable())
        {
            if (freeCoinObjects.offerWallEnableButton != null)
            {
                freeCoinObjects.offerWallEnableButton.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Callback invoked when the content request was succcessful.
    /// </summary>
    /// <param name="placement">The instance of the TapjoyPlacement class that invoked this
    /// callback.</param>
    public void HandlePlacementRequestSuccess(TapjoyUnity.TJPlacement placement)
    {
    }

    /// <summary>
    /// Callback invoked when the content request was unsucccessful.
    /// </summary>
    /// <param name="placement">The instance of the TapjoyPlacement class that invoked this
    /// callback.</param>
    /// <param name="error">Message describing the error.</param>
    public void HandlePlacementRequestFailure(TapjoyUnity.TJPlacement placement, string error)
    {
    }

    /// <summary>
    /// Default callback for when a user has earned a reward through an action in an Offerwall placement.
    /// </summary>
    /// <param name="placement">The TJPlacement that sent this callback.</param>
    /// <param name="request">An instance of TJActionRequest that contains the reward parameters.</param>
    /// <param name="itemId">The in-app item ID involved in the action request.</param>
    /// <param name="quantity">The in-app item quantity involved in the action request.</param>
    public void HandleOnRewardRequest(TapjoyUnity.TJPlacement placement, TapjoyUnity.TJActionRequest request, string itemId, int quantity)
    {
    }

    /// <summary>
    /// Default callback for when a user has an IAP through an action in an Offerwall placement.
    /// </summary>
    /// <param name="placement">The TJPlacement that sent this callback.</param>
    /// <param name="actionRequest">An instance of TJActionRequest that contains the reward parameters.</param>
    /// <param name="productId">The in-app item product ID.</param>
    private static void HandleOnPurchaseRequest(TapjoyUnity.TJPlacement placement, TapjoyUnity.TJActionRequest actionRequest, string productId)
    {
        // Always call .complete() to let the content units know that the purchase for product is successful.
        actionRequest.Completed();
    }

    /// <summary>
    /// Callback invoked when the Tapjoy service had an error with connecting to the Tapjoy server.
    /// </summary>
    public void HandleConnectFailure()
    {
    }

    #endregion

    #region Currency methods

    /// <summary>
    /// Callback invoked when a balance response to Tapjoy was served successfully.
    /// </summary>
    /// <param name="currencyName">The name of the virtual currency that was fetched.</param>
    /// <param name="balance">The currency balance.</param>
    public void HandleGetCurrencyBalanceResponse(string currencyName, int balance)
    {
    }

    /// <summary>
    /// Callback invoked when a balance response to Tapjoy failed to be retrieved.
    /// </summary>
    /// <param name="error">Description of the callback error.</param>
    public void HandleGetCurrencyBalanceResponseFailure(string error)
    {
    }

    /// <summary>
    /// Callback invoked when a virtual currency action was completed from the client side.
    /// </summary>
    /// <param name="currencyName">The name of the virtual currency.</param>
    /// <param name="amount">The amount of virtual currency earned in this action.</param>
    public void HandleEarnedCurrency(string currencyName, int amount)
    {
        // Offer-wall earnings are credited as gems. Amounts of 0 or 1 use the singular gem text.
        GameManager.TG += amount;
        if (amount <= 1)
        {
            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("hurray"),
                Localization.Get("youEarned") + " " + amount + " " + Localization.Get("singleGem"));
        }
        else
        {
            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("hurray"),
                Localization.Get("youEarned") + " " + amount + " " + Localization.Get("gems"));
        }
        MainMenuState.instance.UpdateTreasury();

        // Payload for currency_sourced, with TapJoy as the source.
        Global.sourceType = "Offerwall Offer Completion Reward";
        Global.gcSourced = "0";
        Global.pcSourced = amount.ToString();
        Global.gcSourcedDouble = 0;
        Global.pcSourcedDouble = amount;
        Global.monetizedGCCollection = Global.monetizedGCCollection;
        Global.monetizedPCCollection += amount;
        Global.sourceName = "TapJoy";
        Global.offerID = "null";
        Global.pitchResult = "null";
        Global.pitchID = "Offerwall Store";
        AnalyticsManager.instance
            .SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sourced);
        
        // Same daily counting as for ads, with topic moves at exactly 2 and 4.
        TopicsManager.GetInstance().SubscribeToTopic("offerwall_users");
        if (DateTime.Today == LastOfferWallViewDate)
        {
            OfferWallCount++;
        }
        else
        {
            OfferWallCount = 0;
        }

        if (OfferWallCount == 2)
        {
            TopicsManager.GetInstance().UnsubscribeToTopic(new string[]{"offerwall_users"});
            TopicsManager.GetInstance().SubscribeToTopic("offerwall_medium_frequency_users");
        }
        if (OfferWallCount == 4)
        {
            TopicsManager.GetInstance().UnsubscribeToTopic(new string[]{"offerwall_medium_frequency_users"});
            TopicsManager.GetInstance().SubscribeToTopic("offerwall_high_frequency_users");
        }

        // Invoke looks the method up by its name string, so renaming
        // UpdateTapjoyOffersCompletedCount stops the update without a compile error. The delay
        // runs on scaled time.
        Invoke("UpdateTapjoyOffersCompletedCount", 2f);
    }

    /// <summary>
    /// Increments the completed-offer total and saves it through PropertiesManager and PBManager.
    /// </summary>
    private void UpdateTapjoyOffersCompletedCount()
    {
        Global.totalOffersCompleted++;
        PropertiesManager.GetInstance().SetTotalOffersCompleted(Global.totalOffersCompleted);
        PBManager.instance.SavePropertiesData();
    }
    
    #endregion

    private void OnApplicationFocus(bool isFocus)
    {
        // Each regain of focus starts a placement refresh once IronSource has been initialised.
        if (isIronSourceInitialized && isFocus)
        {
            StartCoroutine(CheckRewardAndTiming());
        }
    }
    
    /// <summary>
    /// Shows the next-ad popup, whose timer text RunTimerForCappedTV updates each second while a
    /// cooldown runs.
    /// </summary>
    public void OnClickCapTVAdDisabled()
    {
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        cappedTVObjects.NextAdAvailablePopup.SetActive(true);
    }
    
    /// <summary>
    /// Hides the next-ad popup again. Its timer text keeps updating in the background.
    /// </summary>
    public void DisableCapTVAdPopup()
    {
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        cappedTVObjects.NextAdAvailablePopup.SetActive(false);
    }
}
