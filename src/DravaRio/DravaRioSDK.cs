/*
 * Collects game analytics and attribution calls behind one Unity singleton and forwards each one
 * to whichever of three trackers is set: `_awsTracker`, `_swrveTracker` and the Adjust-based
 * `_attributionTracker`. `Initialize` loads the config, gathers device info and starts two
 * coroutines. One registers the device over HTTP. The other waits on `_pendingRegistration` when
 * no id is stored locally, then creates the Adjust objects and the attribution tracker. Most Track
 * methods write their fixed keys into the caller's dictionary before passing that same dictionary
 * to each tracker; `isCrmEvent` gates only `_swrveTracker`. Work queued on
 * `OnDravaRioSDKFullyStarted` runs when `StartAnalyticsTracking` finishes.
 */
namespace DravaRio {
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Text;
  using System.Text.RegularExpressions;
  using SimpleJSON;
  using System.Timers;
  using com.adjust.sdk;
  using com.adjust.sdk.purchase;
  using UnityEngine;
  using UnityEngine.Networking;



  public class DravaRioSDK : MonoBehaviour{


    /// <summary>
    /// Lazily finds or creates the single SDK object. A found scene instance is used as is.
    /// Otherwise a new GameObject carrying this component and a TPTimeKeeper is built and kept
    /// alive across scene loads.
    /// </summary>
    public static DravaRioSDK Instance {
      get {
        if (_instance == null) {
          // A DravaRioSDK already placed in the scene takes priority over creating a new one, so
          // only one instance handles the Unity callbacks.
          _instance = FindObjectOfType(typeof(DravaRioSDK)) as DravaRioSDK;
          if (_instance == null) {
            //init with game objects
            GameObject obj = new GameObject("DravaRioSDK", typeof(DravaRioSDK),typeof(TPTimeKeeper));
            _instance = obj.GetComponent<DravaRioSDK>();
            DontDestroyOnLoad(_instance.gameObject);
          }
        }
        return _instance;

      }

    }

    static DravaRioSDK _instance = null;
    /// <summary>
    /// Becomes true only at the end of StartAnalyticsTracking. TrackDeeplinkTriggered checks it to
    /// decide whether to send at once or to queue.
    /// </summary>
    public bool AnalyticsTrackingStarted { get; private set; }
    private IAnalyticsTracker _swrveTracker;
    private IAnalyticsTracker _awsTracker;
    private IAttributionTracker _attributionTracker;

    private bool _firstTimeLaunch;
    /// <summary>
    /// Attribution data held until analytics tracking starts. StartAnalyticsTracking replays it
    /// once and then clears it.
    /// </summary>
    private AdjustAttribution _adjustAttributionChangedData;
    public static Action<AdjustAttribution> OnAttributionChanged;
    /// <summary>
    /// Static backing delegate for OnDravaRioSDKFullyStarted, so handlers survive across instances
    /// and are not cleared after they are invoked.
    /// </summary>
    private static Action _onDravaRioSDKFullyStarted = null;

    /// <summary>
    /// A callback that gets invoked when all DravaRio services is fully initialized and registered.
    /// </summary>
    public static event Action OnDravaRioSDKFullyStarted {
      add{
        _onDravaRioSDKFullyStarted += value;
      }
      remove{
        // The null check keeps removal from running against a delegate that has no subscribers.
        if (null != _onDravaRioSDKFullyStarted) {
          _onDravaRioSDKFullyStarted -= value;
        }
      }
    }


    #region OnApplicationFocus

    /// <summary>
    /// Unity focus message, forwarded only to `_awsTracker` when it is set.
    /// </summary>
    void OnApplicationFocus (bool focus){
        if (null != _awsTracker) {
        _awsTracker.OnApplicationFocus(focus);
      }
    }

    #endregion


    #region Analytics

    /// <summary>
    /// Copies the static IsFirstLaunch, which Initialize sets, so this gives a meaningful value
    /// only after Initialize has run.
    /// </summary>
    private void InitializeAnalytics() {
      _firstTimeLaunch = IsFirstLaunch;
    }

    /// <summary>
    /// Runs at most once per session, because AnalyticsTrackingStarted is set below and every later
    /// call returns early. The fully-started callback is invoked only from here, so anything queued
    /// on OnDravaRioSDKFullyStarted waits until this point.
    /// </summary>
    private void StartAnalyticsTracking(string playerId, bool playerIdSetAsSwrveUserId) {
      if (AnalyticsTrackingStarted) {
        TPLogger.LogWarning("[Analytics] Game Start already tracked - not sending this time", true);
        return;
      }

      // Start building default custom parameters
      Dictionary<string, string> customMessageData = new Dictionary<string, string>() {
        {"first_time_launch", _firstTimeLaunch.ToString().ToLower()},
        {"install_mode", Application.installMode.ToString()},
        {"device_family",TPDeviceInfo.AndroidNativeInfo.deviceFamily}
      };

      // Writes 0 under the first-launch PlayerPrefs key only when this session started as a first
      // launch.
      if (_firstTimeLaunch) {
        PlayerPrefs.SetInt("tp.omniata.firstlaunch", 0);
      }

      // track -------------------------
      if (null != _awsTracker) {
        _awsTracker.TrackAppStart(playerId, playerIdSetAsSwrveUserId, customMessageData);
      }

      if (null != _swrveTracker) {
        _swrveTracker.TrackAppStart(playerId, playerIdSetAsSwrveUserId, customMessageData);
      }

      string latestJsonPayload = NativeUtils.TrackingIsReady();
      // Attribution data that arrived before tracking started is sent now, after the app-start
      // events, so it follows them in each tracker.
      if (null != _adjustAttributionChangedData) {
        TrackAttributionChanged(_adjustAttributionChangedData);
        _adjustAttributionChangedData = null;
      }

      AnalyticsTrackingStarted = true;

      // Execute the delegate once game start is tracked.
      if (null != _onDravaRioSDKFullyStarted) {
        _onDravaRioSDKFullyStarted();
      }
    }

    /// <summary>
    /// Converts a push-notification JSON object into a flat string dictionary and sends it to
    /// `_awsTracker` only, as "crm.push.open".
    /// </summary>
    private void TrackPushNotifInteraction(string jsonPayload) {
      JSONClass jsonOb;
      try {
        jsonOb = JSON.Parse(jsonPayload).AsObject;
      }
      catch {
        TPLogger.LogWarning("EvveTecSDK.Analytics.TrackPushNotifInteraction - Failed to deserialize pending push pushnotification for tracking: " + jsonPayload, true);
        return;
      }

      Dictionary<string, string> dictData = new Dictionary<string, string>();
      foreach (var pair in jsonOb) {
        // Each JSON value is cast to a string, so nested values arrive as their string form.
        dictData.Add(pair.Key, (string)pair.Value);
      }

      if (null != _awsTracker) {
        _awsTracker.TrackCustomEvent("crm.push.open", dictData);
      }
    }

    private void TrackAppRatingInteraction(string message, bool hasCompletedRating) {
      if (null != _awsTracker) {
        _awsTracker.TrackAppRatingInteraction(message);
      }
    }

    /// <summary>
    /// Adds step data and timing to customData. The caller's dictionary is modified in place when
    /// one is passed. Timing values are differences of TPUtils.GetCurrentEpocTime stored as strings
    /// in PlayerPrefs.
    /// </summary>
    public void TrackFtueStep(string step, int stepNumber, int ftueVersion,
      Dictionary<string, string> customData = null, bool isCrmEvent = true) {
      string ftueStartTime = PlayerPrefs.GetString("tp.omniata.ftuestarttime", string.Empty); ;
      string ftueLastProgress = PlayerPrefs.GetString("tp.omniata.ftuelastrogresstime", string.Empty);
      if (null == customData) {
        customData = new Dictionary<string, string>();
      }
      customData["step"] = step;
      customData["step_number"] = stepNumber.ToString();
      customData["ftue_version"] = ftueVersion.ToString();

      // On the very first step no start time is stored yet, so that call records it and sends no
      // time_since_start. For example, a stored start of 1000 and a current time of 1030 give
      // "30".
      if (!string.IsNullOrEmpty(ftueStartTime)) {
        double startTime = double.Parse(ftueStartTime);
        customData["time_since_start"] = (TPUtils.GetCurrentEpocTime() - startTime).ToString();
      }
      else {
        PlayerPrefs.SetString("tp.omniata.ftuestarttime", TPUtils.GetCurrentEpocTime().ToString());
      }
      if (!string.IsNullOrEmpty(ftueLastProgress)) {
        double lastProgTime = double.Parse(ftueLastProgress);
        customData["time_since_last"] = (TPUtils.GetCurrentEpocTime() - lastProgTime).ToString();
      }

      // The last-progress time is rewritten on every call, so time_since_last always measures from
      // the previous step.
      PlayerPrefs.SetString("tp.omniata.ftuelastrogresstime", TPUtils.GetCurrentEpocTime().ToString());

      if (null != _awsTracker) {
        _awsTracker.TrackFtueStep(customData);
      }

      if (isCrmEvent && null != _swrveTracker) {
        _swrveTracker.TrackFtueStep(customData);
      }
    }

    public void TrackFtueCompleted(Dictionary<string, string> customData = null,
      bool isCrmEvent = true) {
      // The attribution tracker gets a tutorial-complete event with no data. customData, which may
      // be null, goes unchanged to the other trackers.
      if (null != _attributionTracker) {
        _attributionTracker.TrackTutorialComplete();
      }
      if (null != _awsTracker) {
        _awsTracker.TrackFtueCompleted(customData);
      }

      if (isCrmEvent && null != _swrveTracker) {
        _swrveTracker.TrackFtueCompleted(customData);
      }
    }

    public void TrackGameProgression(string newLevel, Dictionary<string, string> customData = null,
      bool isCrmEvent = true) {
      // The level is stored locally before any tracker is called, so it is recorded even when no
      // tracker is set.
      TPLocalData.CurrentLevel = newLevel;
      if (null == customData) {
        customData = new Dictionary<string, string>();
      }
      customData["current_level"] = newLevel;

      if (null != _attributionTracker) {
        _attributionTracker.TrackLevelProgressEvent(newLevel);
      }

      if (null != _awsTracker) {
        _awsTracker.TrackGameProgression(customData);
      }

      if (isCrmEvent && null != _swrveTracker) {
        _swrveTracker.TrackGameProgression(customData);
      }
    }

    public enum ConnectedNetworks {
      Facebook,
      GooglePlay,
      GameCenter,
      Twitter,
      Instagram,
      Other
    }

    public void TrackConnect(ConnectedNetworks network, string rewardId = "", string action = "",
      List<EconomyWrapper> rewards = null, Dictionary<string, string> customData = null,
      bool isCrmEvent = true) {
      if (null == customData) {
        customData = new Dictionary<string, string>();
      }

      // The enum name is lowercased, so GooglePlay is sent as "googleplay".
      customData["network"] = network.ToString().ToLower();
      if (!string.IsNullOrEmpty(rewardId)) {
        customData["reward_id"] = rewardId;
      }
      if (!string.IsNullOrEmpty(action)) {
        customData["action"] = action;
      }

      if (null != _awsTracker) {
        _awsTracker.TrackConnect(customData, rewards);
      }

      if (isCrmEvent && null != _swrveTracker) {
        _swrveTracker.TrackConnect(customData, rewards);
      }
    }

    public void TrackClaimedReward(string rewardType, string rewardId, List<EconomyWrapper> rewards,
      int consecutiveDays = 0, Dictionary<string, string> customData = null, bool isCrmEvent = true) {
      if (null == customData) {
        customData = new Dictionary<string, string>();
      }
      customData["type"] = rewardType;
      // rewardId must not be null, since ToString is called on it. consecutive_days is always
      // sent, as "0" by default.
      customData["reward_id"] = rewardId.ToString();
      customData["consecutive_days"] = consecutiveDays.ToString();

      if (null != _awsTracker) {
        _awsTracker.TrackClaimedReward(rewards, customData);
      }

      if (isCrmEvent && null != _swrveTracker) {
        _swrveTracker.TrackClaimedReward(rewards, customData);
      }
    }

    public enum IapStoreActions {
      Open,
      Close
    }

    /// <summary>
    /// Returns -1 for Open. For Close it returns the seconds since the last Open, measured with
    /// Time.realtimeSinceStartup. An Open at 12.5 followed by a Close at 40.0 gives 27.5, sent as
    /// time_spent.
    /// </summary>
    public float TrackIapStore(IapStoreActions action, string locationInGame,
      Dictionary<string, string> customData = null, bool isCrmEvent = true) {
      // Start building default custom parameters
      if (null == customData) {
        customData = new Dictionary<string, string>();
      }
      customData["action"] = action.ToString().ToLower();
      customData["location"] = locationInGame;

      if (action == IapStoreActions.Open) {
        _storeOpenTime = Time.realtimeSinceStartup;
        if (null != _awsTracker) {
          _awsTracker.TrackIapStore(customData, false);
        }

        if (isCrmEvent && null != _swrveTracker) {
          _swrveTracker.TrackIapStore(customData, false);
        }
      }
      else{
        // _storeOpenTime starts at -1, so a Close with no earlier Open yields realtimeSinceStartup
        // + 1.
        float storeTime = Time.realtimeSinceStartup - _storeOpenTime;
        customData["time_spent"] = storeTime.ToString();
        if (null != _awsTracker) {
          _awsTracker.TrackIapStore(customData, true);
        }

        if (isCrmEvent && null != _swrveTracker) {
          _swrveTracker.TrackIapStore(customData, true);
        }
   
        return storeTime;
      }
      return -1;
    }
    private float _storeOpenTime = -1;

    /// <summary>
    /// Sends to both trackers with no CRM flag. product_id and quantity are always set, even to ""
    /// and "0". location is added only when it is non-empty.
    /// </summary>
    public void TrackGameCurrencyChange(string action, List<EconomyWrapper> economicChange, string itemName = "",
      int itemQuantity = 0, string locationInGame = "", Dictionary<string, string> customData = null) {
      if (null == customData) {
        customData = new Dictionary<string, string>();
      }
      customData["action"] = action;
      customData["product_id"] = itemName;
      customData["quantity"] = itemQuantity.ToString();
      if (!string.IsNullOrEmpty(locationInGame)) {
        customData["location"] = locationInGame;
      }

      if (null != _awsTracker) {
        _awsTracker.TrackGameCurrencyChange(economicChange, customData);
      }

      if (null != _swrveTracker) {
        _swrveTracker.TrackGameCurrencyChange(economicChange, customData);
      }
    }

    public enum IapTrackingTypes {
      Success,
      SuccessAutoDetermineTestMode,
      PurchaseFailed,
      VerificationFailed,
      TestPurchase,
      UnmatchedTransaction,
      VerificationConflict
    }

    /// <summary>
    /// The verification state decides what the attribution tracker receives. A passed receipt
    /// becomes a revenue event. Any other state becomes a custom event named after the state. The
    /// other two trackers always get the full purchase.
    /// </summary>
    public void TrackIAP(IapTrackingTypes trackingType, double localRevAmount,
      string currencyIsoCode, string sku, string receiptData, string transactionId, string locationInGame = "",
      List<EconomyWrapper> rewards = null, Dictionary<string, string> customData = null) {

      // May rewrite trackingType to TestPurchase, and returns the dictionary that is used from
      // here on; this is never null even when customData was.
      customData = SetupCommonPurchaseData(transactionId, locationInGame, customData, ref trackingType, out ADJPVerificationState receiptVerificationState);

      if (receiptVerificationState == ADJPVerificationState.ADJPVerificationStatePassed) {
        if (null != _attributionTracker) {
          // Track with Adjust
          _attributionTracker.TrackIAP(trackingType, localRevAmount,
            currencyIsoCode, sku, transactionId);
        }
      }
      else {
        var eventCustomData = new Dictionary<string, string>();
        if (null != customData) {
          eventCustomData = customData;
        }
        // Only pass the verification message if present
        if (null != customData && customData.ContainsKey("receipt_verification_message")) {
          eventCustomData["receipt_verification_message"] = customData["receipt_verification_message"];
        }
        if (null != _attributionTracker) {
          // The custom event name is the enum member's name, as produced by ToString on the
          // verification state.
          _attributionTracker.TrackCustomEvent(receiptVerificationState.ToString(), eventCustomData);
        }
      }

      // Other trackers
      if (null != _awsTracker) {
        // These trackers receive trackingType after any TestPurchase rewrite done by
        // SetupCommonPurchaseData.
        _awsTracker.TrackIAP(trackingType, localRevAmount, currencyIsoCode, sku, receiptData, transactionId, customData, rewards);
      }

      if (null != _swrveTracker) {
        _swrveTracker.TrackIAP(trackingType, localRevAmount, currencyIsoCode, sku, receiptData, transactionId, customData, rewards);
      }
    }

    /// <summary>
    /// Normalises purchase data shared by TrackIAP. It ensures a dictionary exists, adds a
    /// non-empty location, reads the verification state and marks purchases whose transaction id
    /// does not look like a store id as test purchases.
    /// </summary>
    private static Dictionary<string, string> SetupCommonPurchaseData(string transactionId, string locationInGame, Dictionary<string, string> customData, ref IapTrackingTypes trackingType, out ADJPVerificationState receiptVerificationState) {
      if (null == customData) {
        customData = new Dictionary<string, string>();
      }
      if(!string.IsNullOrEmpty(locationInGame)) {
        customData["location"] = locationInGame;
      }

      // With no receipt_verification_status key, the receipt counts as passed.
      receiptVerificationState = ADJPVerificationState.ADJPVerificationStatePassed;
      if (customData.ContainsKey("receipt_verification_status")) {
        // The stored string must be an exact ADJPVerificationState member name; otherwise
        // Enum.Parse throws and the purchase is not tracked.
        receiptVerificationState = (ADJPVerificationState)Enum.Parse(typeof(ADJPVerificationState), customData["receipt_verification_status"]);
      }

      // Test purchase will be auto detected
      if (string.IsNullOrEmpty(transactionId) || !Regex.IsMatch(transactionId, "^GPA.")) {
        if (trackingType == IapTrackingTypes.Success || trackingType == IapTrackingTypes.SuccessAutoDetermineTestMode) {
          trackingType = IapTrackingTypes.TestPurchase;
        }
      }

      return customData;
    }

    public enum CSEventNames {
      session_begin,
      session_end,
      conversation_started,
      conversation_reply,
      completed_survey
    }

    /// <summary>
    /// Customer-support events go to the attribution tracker and `_awsTracker` only;
    /// `_swrveTracker` never receives them.
    /// </summary>
    public void TrackCSEvent(CSEventNames eventType, Dictionary<string, string> customData = null) {
      if (null != _attributionTracker) {
        _attributionTracker.TrackCSEvent(eventType, customData);
      }

      if (null != _awsTracker) {
        _awsTracker.TrackCSEvent(eventType, customData);
      }
    }

    public enum AdEventNames {
      ad_view,
      ad_clicked,
      ad_completed,
      ad_skipped,
      rewarded_video_init_failure,
      interstitial_init_failure
    }

    public enum AdTypes {
      RewardedVideo,
      Interstitial,
      Offerwall
    }
    static string _adPlacementFlag = string.Empty;

    private bool autoTrackAdAnalytics = true;
    /// <summary>
    /// The attribution tracker always gets the action and ad type together with `_adPlacementFlag`,
    /// not the caller's placement. The other trackers are reached only when autoTrackAdAnalytics is
    /// true, and `_swrveTracker` also needs isCrmEvent.
    /// </summary>
    public void TrackAdEvent(AdEventNames action, AdTypes adType, string locationInGame,
      string placementId = "", string adNetwork = "", string rewardId = "", List<EconomyWrapper> rewards = null,
      Dictionary<string, string> customData = null, bool isCrmEvent = true) {
      if (null != _attributionTracker) {
        _attributionTracker.TrackAdEvent(action, adType, _adPlacementFlag);
      }

      if (autoTrackAdAnalytics) {

        if (null != _awsTracker) {
          _awsTracker.TrackAdEvent(action, adType, locationInGame, placementId,
            adNetwork, rewardId, rewards, customData);
        }


        if (autoTrackAdAnalytics && null != _swrveTracker && isCrmEvent) {
          _swrveTracker.TrackAdEvent(action, adType, locationInGame, placementId,
            adNetwork, rewardId, rewards, customData);
        }
      }
    }

    /// <summary>
    /// customData is passed unchanged to all three trackers; no default keys are added.
    /// </summary>
    public void TrackCustomEvent(string eventName, Dictionary<string, string> customData, bool isCrmEvent = true) {
      if (null != _attributionTracker) {
        _attributionTracker.TrackCustomEvent(eventName, customData);
      }

      // default custom data parameters not necessary
      if (null != _awsTracker) {
       _awsTracker.TrackCustomEvent(eventName, customData);
    }

      if (isCrmEvent && null != _swrveTracker) {
        _swrveTracker.TrackCustomEvent(eventName, customData);
      }
    }

    public void TrackCustomEvent(string eventName, bool isCrmEvent = true) {
      // A fresh empty dictionary is used so the trackers never receive null.
      TrackCustomEvent(eventName, new Dictionary<string, string>(), isCrmEvent);
    }

    /// <summary>
    /// Sends only a signal with no data; each tracker reads the current properties itself.
    /// </summary>
    public void TrackPlayerPropertyUpdate() {
      if (null != _awsTracker) {
        _awsTracker.TrackUserPropertyUpdate();
      }

      if (null != _swrveTracker) {
        _swrveTracker.TrackUserPropertyUpdate();
      }
    }

    /// <summary>
    /// Sent only to the attribution tracker, keyed by the caller's event token.
    /// </summary>
    public void TrackCustomAttributionEvent(string eventToken, string eventName, Dictionary<string, string> eventData) {
      if (null != _attributionTracker) {
         _attributionTracker.TrackEventWithToken(eventToken, eventName, eventData);
      }
    }

    /// <summary>
    /// Subscribers to OnAttributionChanged are told first, even when attribution is null, and only
    /// then does a null value end the method. The same dictionary collects data for both trackers
    /// in turn.
    /// </summary>
    public void TrackAttributionChanged(AdjustAttribution attribution) {
      if (null != OnAttributionChanged) {
        OnAttributionChanged(attribution);
      }
      Dictionary<string, string> customMessageData = new Dictionary<string, string>();
      if (null == attribution) {
        return;
      }

      if (null != _awsTracker) {
        // Only non-empty attribution fields are copied, so the data `_awsTracker` receives has at
        // most seven keys.
        if (!string.IsNullOrEmpty(attribution.adgroup)) {
          customMessageData["adgroup"] = attribution.adgroup;
        }
        if (!string.IsNullOrEmpty(attribution.campaign)) {
          customMessageData["campaign"] = attribution.campaign;
        }
        if (!string.IsNullOrEmpty(attribution.clickLabel)) {
          customMessageData["clickLabel"] = attribution.clickLabel;
        }
        if (!string.IsNullOrEmpty(attribution.creative)) {
          customMessageData["creative"] = attribution.creative;
        }
        if (!string.IsNullOrEmpty(attribution.network)) {
          customMessageData["network"] = attribution.network;
        }
        if (!string.IsNullOrEmpty(attribution.trackerName)) {
          customMessageData["trackerName"] = attribution.trackerName;
        }
        if (!string.IsNullOrEmpty(attribution.trackerToken)) {
          customMessageData["trackerToken"] = attribution.trackerToken;
        }

        _awsTracker.TrackAttributionChanged(customMessageData);
      }

      if (null != _swrveTracker) {
        // The referrer id is the network, or network and campaign joined by a dot. Network "netA"
        // with campaign "spring" gives "netA.spring". A campaign without a network adds nothing,
        // and `_swrveTracker` is then skipped.
        StringBuilder referrerId = new StringBuilder();
        if (!string.IsNullOrEmpty(attribution.network)) {
          referrerId.Append(attribution.network);
          if (!string.IsNullOrEmpty(attribution.campaign)) {
            referrerId.Append("." + attribution.campaign);
          }
        }

        if (referrerId.Length > 0) {
          // When `_awsTracker` is set, this dictionary already holds its attribution fields, so
          // `_swrveTracker` receives them alongside swrve.referrer_id.
          customMessageData["swrve.referrer_id"] = referrerId.ToString();
          _swrveTracker.TrackAttributionChanged(customMessageData);
        }
      }
    }

    /// <summary>
    /// Parses a link into a route, a scheme and query parameters, stores the route as a player
    /// property and sends a link event to every tracker. fullUrl must not be null.
    /// </summary>
    public void TrackDeeplinkTriggered(string fullUrl, bool isDeferred) {
      string deepLinkLabel, eventName;
      if (isDeferred) {
        deepLinkLabel = "last_link_deferred";
        eventName = "link.deferred";
      }
      else {
        deepLinkLabel = "last_link_deep";
        eventName = "link.deep";

        // A direct link wrapped in an adj_deeplink parameter is replaced by everything after that
        // marker, URL-unescaped. Deferred links are never unwrapped.
        if (fullUrl.Contains("adj_deeplink=")) {
          fullUrl = fullUrl.Substring(fullUrl.IndexOf("adj_deeplink=") + ("adj_deeplink=").Length);
          fullUrl = UnityEngine.WWW.UnEscapeURL(fullUrl);
        }
      }

      Match m = Regex.Match(fullUrl, @"(?<=:\/\/)[\w.\/]+");
      string deeplink = m.Value;
      if (!string.IsNullOrEmpty(deeplink)) {
        SetPlayerCustomProperty(deepLinkLabel, deeplink);
      }

      // The scheme is everything before the first colon, "game" in the example above.
      Match scheme = Regex.Match(fullUrl, @"[^:]+");
      string schemeStr = scheme.Value;
      Dictionary<string, string> eventData = new Dictionary<string, string> {
          {"route", deeplink},
          {"scheme", schemeStr}
        };
      // The query is everything after the first "?". Its values are not unescaped.
      m = Regex.Match(fullUrl, @"(?<=\?).+");
      string query = m.Value;
      if (!string.IsNullOrEmpty(query)) {
        string[] pairs = query.Split('&');
        foreach (string pair in pairs) {
          string[] param = pair.Split('=');
          // A pair without "=" gets an empty value, and only the text before a second "=" is kept.
          // A repeated key, or a key named route or scheme, overwrites the earlier entry.
          eventData[param[0]] = param.Length > 1 ? param[1] : string.Empty;
        }
      }

      // The link event is queued until tracking has fully started, so it reaches the trackers
      // after the app-start event; once started, it is sent at once. The handler is never unsubscribed.
      Action trackLink = () => {
        if (null != _attributionTracker) {
          _attributionTracker.TrackCustomEvent(eventName, eventData);
        }

        if (null != _swrveTracker) {
          _swrveTracker.TrackCustomEvent(eventName, eventData);
        }

        if (null != _awsTracker) {
          _awsTracker.TrackCustomEvent(eventName, eventData);
        }
      };
      if (AnalyticsTrackingStarted) {
        trackLink();
      }
      else {
        OnDravaRioSDKFullyStarted += trackLink;
      }
    }
    #endregion


    #region Device Registration
    private string _tpdid = string.Empty;
    /// <summary>
    /// The id from this session's registration takes precedence; until that exists, the locally
    /// persisted id is returned.
    /// </summary>
    public string Tpdid {

      get {
        if (string.IsNullOrEmpty(_tpdid)) {
          return TPLocalData.Tpdid;
        }
        else {
          return _tpdid;
        }
      }
    }

    public bool IsTestDevice {
      get {
        // True if either the persisted flag or the flag from this session's registration is set.
        return TPLocalData.HasPersistedTestDeviceFlag || _testDevice;
      }
    }

    /// <summary>
    /// A callback that gets invoked when device is completed registering with the DravaRio system.
    /// </summary>
    public static event Action<RegistrationResponse> OnDeviceRegistrationComplete;

    /// <summary>
    /// Registers the device providing tracking data along with TpApiKey
    /// </summary>
    void RegisterDevice() {
      RegistrationData regData = new RegistrationData();
      regData.tpdid = Tpdid;
      regData.device_name = TPDeviceInfo.DeviceName;
      regData.device_model = TPDeviceInfo.DeviceModel;
      regData.platform = "android";
      // Falls back to the install key when no advertising id is available.
      regData.primary_id = string.IsNullOrEmpty(TPDeviceInfo.Gaid) ? TPDeviceInfo.InstallKey : TPDeviceInfo.Gaid;
      regData.secondary_id = TPDeviceInfo.AndroidId;

      // The routine runs synchronously up to its first yield, so with connectivity the request is
      // already sent when RegisterDevice returns.
      StartCoroutine(RegisterDeviceRoutine(regData));
    }

    IEnumerator RegisterDeviceRoutine(RegistrationData regData) {
      float registrationStartTime = 0f;
      float registrationEndTime = 0f;
      int retryAttempts = 0;
      float currentRetryInterval = 5;


      // Polls connectivity every 5 seconds. After the second wait (about 10 s),
      // _pendingRegistration is cleared so initialization can go on while this loop keeps polling.
      // After the twelfth wait (about 60 s), listeners get null and registration stops.
      while (Application.internetReachability == NetworkReachability.NotReachable) {
        TPLogger.LogWarning(String.Format("Device Registration internet connectivity failure, attempt {0}. Retrying device registration in 5 seconds...", retryAttempts + 1), false);
        yield return new WaitForSeconds(currentRetryInterval);
        if (retryAttempts == 1) {
          TPLogger.LogWarning("Device Registration connectivity timeout level 1 - continuing init without registration info", false);
          _pendingRegistration = false;
        }
        else if (retryAttempts == 11) {
          if (null != OnDeviceRegistrationComplete) {
            OnDeviceRegistrationComplete(null);
          }
          TPLogger.LogWarning("Device Registration connectivity timeout level 2 - stopping registration attempts completely", false);
          yield break;
        }
        retryAttempts += 1;
      }

      WWWForm form = new WWWForm();
      form.AddField("placeholder", "none"); // Workaround for early versions of Unity that seemed to ignore empty POST requests

      TPLogger.Log("Registering device with properties:\n" + regData.ToJson(), false);
      TransmitRegData trData = new TransmitRegData(regData);
      byte[] transmitData = Encoding.UTF8.GetBytes(trData.ToJson());

      // Assigning uploadHandler below replaces the body built from the form, so the raw JSON bytes
      // from TransmitRegData are what is posted.
      using (UnityWebRequest webRequest = UnityWebRequest.Post(DravaRioSDK.Instance.AppConfig.RegistrationEndpoint, form)) {
        UploadHandlerRaw uploadHandler = new UploadHandlerRaw(transmitData);
        webRequest.uploadHandler = uploadHandler;
        webRequest.SetRequestHeader("x-api-key", AppConfig.TpApiKey);
        // The start and end times give the round-trip duration, in realtime seconds, stored in the
        // response.
        registrationStartTime = Time.realtimeSinceStartup;
        yield return webRequest.Send();
        // Only transport failures take this branch. Any other response is decoded below, and a
        // body that fails to decode is reported as null.
        if (webRequest.isNetworkError) {
          TPLogger.LogWarning("Registration failed:\n" + webRequest.error, false);
          registrationEndTime = Time.realtimeSinceStartup;
          if (null != OnDeviceRegistrationComplete) {
            OnDeviceRegistrationComplete(null);
          }
        }
        else {
          registrationEndTime = Time.realtimeSinceStartup;
          string responseData = webRequest.downloadHandler.text;
          string jsonString = null;
          try {
            // The response is first read as a TransmitRegData envelope; its
            // DecodedDataAsJsonString holds the JSON for the actual RegistrationResponse.
            jsonString = JsonUtility.FromJson<TransmitRegData>(responseData).DecodedDataAsJsonString;
          }
          catch (Exception) {
            jsonString = null;
          }
          if (string.IsNullOrEmpty(jsonString)) {
            TPLogger.LogWarning("Error decoding device registration response: " + responseData, false);
            if (null != OnDeviceRegistrationComplete) {
              OnDeviceRegistrationComplete(null);
            }
            _pendingRegistration = false;
            yield break;
          }

          TPLogger.Log("Registration JSON reponse:" + jsonString, false);
          RegistrationResponse rr = null;
          try {
            rr = JsonUtility.FromJson<RegistrationResponse>(jsonString);
          }
          catch (Exception) {
            rr = null;
          }

          // Only a response carrying a non-empty id updates the session fields, the persisted
          // copies and the player properties. Otherwise listeners still receive rr, which may be
          // null.
          if (null != rr && !string.IsNullOrEmpty(rr.tpdid)) {
            rr.duration = (registrationEndTime - registrationStartTime);
            _tpdid = rr.tpdid;
            _testDevice = rr.test_device;
            TPLocalData.Tpdid = _tpdid;
            TPLocalData.HasPersistedTestDeviceFlag = _testDevice;

            SetPlayerCustomProperty("tpdid", _tpdid);
            SetPlayerCustomProperty("test_device", _testDevice.ToString());

            if (!string.IsNullOrEmpty(rr.message)) {
              TPLogger.Log("Registration message: " + rr.message, false);
            }
            if (!string.IsNullOrEmpty(rr.error)) {
              TPLogger.Log("Registration error: " + rr.error, false);
            }

            // The test-device alert appears only outside sandbox mode.
            if (!AppConfig.SandboxMode && _testDevice) {
              NativeUtils.ShowNativeAlert(new DialogConfig("Test Device", "This device is currently registered as a test device on DravaRio's system", "Ok", string.Empty));
            }
          }
          else {
            TPLogger.LogWarning("Returned TPDID is empty", false);
          }

          if (null != OnDeviceRegistrationComplete) {
            OnDeviceRegistrationComplete(rr);
          }
        }
        // Clearing this releases InternalInitializeRoutine after both the network-error path and
        // the decoded-response path.
        _pendingRegistration = false;

      }
    }

    /// <summary>
    /// Starts true so InternalInitializeRoutine waits when no id is stored. It is cleared by the
    /// connectivity timeout, by a decode failure or when the request finishes.
    /// </summary>
    private bool _pendingRegistration = true;
    private bool _testDevice = false;

    #endregion


    /// <summary>
    /// Gets the player properties for DravaRio
    /// </summary>
    /// <value>Object containing DravaRio managed player properties</value>
    public static PlayerProperties PlayerProperties { get; private set; }

    /// <summary>
    /// Gets the DravaRioSDKConfig. Default SDK settings for initialization.
    /// </summary>
    /// <value>The SDK configuration.</value>
    public DravaRioSDKConfig AppConfig { get; private set; }

    /// <summary>
    /// Gets a value indicating whether this is first launch of this app.
    /// </summary>
    /// <value><c>true</c> if is first launch; otherwise, <c>false</c>.</value>
    public static bool IsFirstLaunch { get; private set; }

    /// <summary>
    /// Initializes the SDK
    /// </summary>
    public void Initialize() {
      // Without a config nothing else runs: no device info, no registration and no Adjust setup.
      AppConfig = DravaRioSDKConfig.LoadFromResources();
      if (null == AppConfig) {
        TPLogger.LogError("SDK not configured - exiting EvveTec SDK init", true);
        return;
      }

      // Copies the first-launch flag into the static IsFirstLaunch, which InitializeAnalytics
      // later reads.
      IsFirstLaunch = TPLocalData.IsFirstLaunch;

      // Get device info
      TPDeviceInfo.SetDeviceInfo();

      //Register device with DravaRio system
      RegisterDevice();

      Debug.LogError("TP -INIT");
      // Initialize TP service API
      StartCoroutine(InternalInitializeRoutine());
    }

    /// <summary>
    /// Sets a player custom property to be used and exposed to all services
    /// integrated via DravaRio
    /// </summary>
    /// <param name="customPropertyName">Property name.</param>
    /// <param name="propertyValue">Property value.</param>
    public static void SetPlayerCustomProperty(string customPropertyName, string propertyValue) {
      // Null or empty values throw, so callers must supply text. The registration routine, for
      // example, passes "True" or "False" for test_device.
      if (string.IsNullOrEmpty(propertyValue)) {
        throw new ArgumentException("Provided PlayerProperty can not be null or empty");
      }

      // Creates the property store on demand, so this works before Initialize has set it up.
      if (null == PlayerProperties) {
        PlayerProperties = new PlayerProperties();
      }

      // Persists only when the key is new or its value changed. Setting the same value twice
      // writes storage once.
      bool shouldPersist = !(PlayerProperties.customProperties.ContainsKey(customPropertyName) &&
                             PlayerProperties.customProperties[customPropertyName].Equals(propertyValue));

      PlayerProperties.customProperties[customPropertyName] = propertyValue;

      if (shouldPersist) {
        PlayerProperties.PersistCustomProperties();
      }
    }

    /// <summary>
    /// Determines if the SDK is running in sandbox mode or not.
    /// Returns true when no SDK config is loaded.
    /// </summary>
    /// <value><c>true</c> if sandbox mode; otherwise, <c>false</c>.</value>
    public bool SandboxMode {
      get {
        // With no config loaded, the SDK is treated as sandbox.
        return (null == AppConfig) ? true : AppConfig.SandboxMode;
      }
    }

    IEnumerator InternalInitializeRoutine() {
      // Covers the case where a config loaded but reports itself invalid. Adjust is then never set
      // up.
      if (null == AppConfig || !AppConfig.IsValid) {
        TPLogger.LogError("DravaRio SDK config invalid. Please configure before use!", true);
        yield break;
      }

      // Persisted properties are loaded before any wait, so they are in place before later
      // property updates, such as those from registration, are applied.
      SetupPlayerProperties();

      // If no tpdid was found locally, wait until device regsitration completes
      if (string.IsNullOrEmpty(Tpdid)) {
        // Polls once per frame until registration ends or hits its first connectivity timeout.
        // This happens only when no id is stored yet.
        while (_pendingRegistration == true) {
          yield return null;
        }
      }


      GameObject adjObj = new GameObject("Adjust", typeof(Adjust));
      Adjust adjust = adjObj.GetComponent<Adjust>();
      // Adjust buffers events only outside sandbox mode.
      adjust.eventBuffering = (!SandboxMode);
      DontDestroyOnLoad(adjust.gameObject);

      // Setup Adjust revenue tracking
      GameObject adjPurchaseObj = new GameObject("AdjustPurchase", typeof(AdjustPurchase));
      DontDestroyOnLoad(adjPurchaseObj);

      // The attribution tracker exists only from here on, so attribution calls made earlier are
      // skipped by their null checks.
      _attributionTracker = new AdjustTracker();
      _attributionTracker.Initialize();
      _attributionTracker.TrackAppLaunch();

      Global.isTPInitialized = true;
      Debug.LogError("INIT ::" + Global.isTPInitialized);
    }

    /// <summary>
    /// Reuses an existing property object, for example one created by an early
    /// SetPlayerCustomProperty call, and loads the persisted properties into it.
    /// </summary>
    void SetupPlayerProperties() {
      if (null == PlayerProperties) {
        PlayerProperties = new PlayerProperties();
      }

      PlayerProperties.LoadPersistedPlayerProperties();
    }
  }
}
