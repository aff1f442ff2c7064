namespace DravaRio {
  using System;
  using System.Collections.Generic;
  using System.Text;
  using UnityEngine;

  /// <summary>
  /// Settings of the SDK, read from the text resource "DravaRioSDKConfig" (JSON with these fields).
  /// </summary>
  [Serializable]
  public class DravaRioSDKConfig {
    public string RegistrationEndpoint;
    public string TpApiKey;
    public bool SandboxMode;

    public bool IsValid {
      get { return !string.IsNullOrEmpty(RegistrationEndpoint) && !string.IsNullOrEmpty(TpApiKey); }
    }

    /// <summary>
    /// Null when the resource is missing.
    /// </summary>
    public static DravaRioSDKConfig LoadFromResources() {
      TextAsset configText = Resources.Load<TextAsset>("DravaRioSDKConfig");
      return null == configText ? null : JsonUtility.FromJson<DravaRioSDKConfig>(configText.text);
    }
  }

  /// <summary>
  /// What the device registration sends.
  /// </summary>
  [Serializable]
  public class RegistrationData {
    public string tpdid;
    public string device_name;
    public string device_model;
    public string platform;
    public string primary_id;
    public string secondary_id;

    public string ToJson() {
      return JsonUtility.ToJson(this);
    }
  }

  /// <summary>
  /// The registration answer, decoded from the TransmitRegData wrapper.
  /// </summary>
  [Serializable]
  public class RegistrationResponse {
    public string tpdid;
    public bool test_device;
    public string message;
    public string error;
    public float duration;
  }

  /// <summary>
  /// The registration wire format both ways: {"data": "&lt;Base64 of the UTF-8 JSON&gt;"}.
  /// </summary>
  [Serializable]
  public class TransmitRegData {
    public string data;

    // For JsonUtility when it reads a response.
    TransmitRegData() {
    }

    public TransmitRegData(RegistrationData regData) {
      data = Convert.ToBase64String(Encoding.UTF8.GetBytes(regData.ToJson()));
    }

    public string ToJson() {
      return JsonUtility.ToJson(this);
    }

    /// <summary>
    /// Empty when data is missing or not Base64.
    /// </summary>
    public string DecodedDataAsJsonString {
      get {
        try {
          return Encoding.UTF8.GetString(Convert.FromBase64String(data));
        }
        catch (Exception) {
          return string.Empty;
        }
      }
    }
  }

  /// <summary>
  /// The player's custom properties, kept in PlayerPrefs "tp.playerproperties" as parallel lists.
  /// </summary>
  public class PlayerProperties {
    public Dictionary<string, string> customProperties = new Dictionary<string, string>();

    [Serializable]
    class SavedProperties {
      public List<string> keys = new List<string>();
      public List<string> values = new List<string>();
    }

    public void PersistCustomProperties() {
      SavedProperties saved = new SavedProperties();
      foreach (KeyValuePair<string, string> pair in customProperties) {
        saved.keys.Add(pair.Key);
        saved.values.Add(pair.Value);
      }
      PlayerPrefs.SetString("tp.playerproperties", JsonUtility.ToJson(saved));
    }

    public void LoadPersistedPlayerProperties() {
      string json = PlayerPrefs.GetString("tp.playerproperties", string.Empty);
      if (string.IsNullOrEmpty(json)) {
        return;
      }
      SavedProperties saved = JsonUtility.FromJson<SavedProperties>(json);
      for (int i = 0; i < saved.keys.Count; i++) {
        customProperties[saved.keys[i]] = saved.values[i];
      }
    }
  }

  /// <summary>
  /// A currency change handed to the trackers with an event.
  /// </summary>
  public class EconomyWrapper {
  }

  /// <summary>
  /// An analytics service the SDK forwards its events to.
  /// </summary>
  public interface IAnalyticsTracker {
    void OnApplicationFocus(bool focus);
    void TrackAppStart(string playerId, bool playerIdSetAsSwrveUserId, Dictionary<string, string> customData);
    void TrackCustomEvent(string eventName, Dictionary<string, string> customData);
    void TrackAppRatingInteraction(string message);
    void TrackFtueStep(Dictionary<string, string> customData);
    void TrackFtueCompleted(Dictionary<string, string> customData);
    void TrackGameProgression(Dictionary<string, string> customData);
    void TrackConnect(Dictionary<string, string> customData, List<EconomyWrapper> rewards);
    void TrackClaimedReward(List<EconomyWrapper> rewards, Dictionary<string, string> customData);
    void TrackIapStore(Dictionary<string, string> customData, bool isClosed);
    void TrackGameCurrencyChange(List<EconomyWrapper> economicChange, Dictionary<string, string> customData);
    void TrackIAP(DravaRioSDK.IapTrackingTypes trackingType, double localRevAmount, string currencyIsoCode, string sku,
      string receiptData, string transactionId, Dictionary<string, string> customData, List<EconomyWrapper> rewards);
    void TrackCSEvent(DravaRioSDK.CSEventNames eventType, Dictionary<string, string> customData);
    void TrackAdEvent(DravaRioSDK.AdEventNames action, DravaRioSDK.AdTypes adType, string locationInGame, string placementId,
      string adNetwork, string rewardId, List<EconomyWrapper> rewards, Dictionary<string, string> customData);
    void TrackUserPropertyUpdate();
    void TrackAttributionChanged(Dictionary<string, string> customData);
  }

  /// <summary>
  /// The install-attribution service the SDK forwards its events to.
  /// </summary>
  public interface IAttributionTracker {
    void Initialize();
    void TrackAppLaunch();
    void TrackTutorialComplete();
    void TrackLevelProgressEvent(string newLevel);
    void TrackIAP(DravaRioSDK.IapTrackingTypes trackingType, double localRevAmount, string currencyIsoCode, string sku, string transactionId);
    void TrackCustomEvent(string eventName, Dictionary<string, string> customData);
    void TrackCSEvent(DravaRioSDK.CSEventNames eventType, Dictionary<string, string> customData);
    void TrackAdEvent(DravaRioSDK.AdEventNames action, DravaRioSDK.AdTypes adType, string placement);
    void TrackEventWithToken(string eventToken, string eventName, Dictionary<string, string> eventData);
  }

  /// <summary>
  /// The Adjust attribution tracker. The config holds no Adjust event tokens, so events are logged
  /// with their data rather than sent.
  /// </summary>
  public class AdjustTracker : IAttributionTracker {
    public void Initialize() { TPLogger.Log("[Adjust] initialized", false); }
    public void TrackAppLaunch() { TPLogger.Log("[Adjust] app launch", false); }
    public void TrackTutorialComplete() { TPLogger.Log("[Adjust] tutorial complete", false); }
    public void TrackLevelProgressEvent(string newLevel) { TPLogger.Log("[Adjust] level " + newLevel, false); }
    public void TrackIAP(DravaRioSDK.IapTrackingTypes trackingType, double localRevAmount, string currencyIsoCode, string sku, string transactionId) {
      TPLogger.Log(string.Format("[Adjust] iap {0} {1} {2} {3} {4}", trackingType, localRevAmount, currencyIsoCode, sku, transactionId), false);
    }
    public void TrackCustomEvent(string eventName, Dictionary<string, string> customData) { Track(eventName, customData); }
    public void TrackCSEvent(DravaRioSDK.CSEventNames eventType, Dictionary<string, string> customData) { Track(eventType.ToString(), customData); }
    public void TrackAdEvent(DravaRioSDK.AdEventNames action, DravaRioSDK.AdTypes adType, string placement) {
      TPLogger.Log(string.Format("[Adjust] ad {0} {1} {2}", action, adType, placement), false);
    }
    public void TrackEventWithToken(string eventToken, string eventName, Dictionary<string, string> eventData) { Track(eventName + " (" + eventToken + ")", eventData); }

    void Track(string eventName, Dictionary<string, string> data) {
      StringBuilder text = new StringBuilder("[Adjust] event " + eventName);
      if (null != data) {
        foreach (KeyValuePair<string, string> pair in data) {
          text.Append(" " + pair.Key + "=" + pair.Value);
        }
      }
      TPLogger.Log(text.ToString(), false);
    }
  }

  /// <summary>
  /// SDK log lines; the flag marks lines the SDK always shows.
  /// </summary>
  public static class TPLogger {
    public static void Log(string message, bool alwaysShow) { Debug.Log("[DravaRio] " + message); }
    public static void LogWarning(string message, bool alwaysShow) { Debug.LogWarning("[DravaRio] " + message); }
    public static void LogError(string message, bool alwaysShow) { Debug.LogError("[DravaRio] " + message); }
  }

  /// <summary>
  /// Device identity sent with the registration. There is no advertising id off a phone; the
  /// device's stable id stands for it as the primary id, so a wipe of the app's data (which drops
  /// the install key, a GUID made on first use) keeps the device's registration.
  /// </summary>
  public static class TPDeviceInfo {
    public class NativeInfo {
      public string deviceFamily;
    }

    public static NativeInfo AndroidNativeInfo = new NativeInfo();
    public static string DeviceName { get; private set; }
    public static string DeviceModel { get; private set; }
    public static string Gaid { get; private set; }
    public static string AndroidId { get; private set; }

    public static string InstallKey {
      get {
        if (!PlayerPrefs.HasKey("tp.installkey")) {
          PlayerPrefs.SetString("tp.installkey", Guid.NewGuid().ToString());
        }
        return PlayerPrefs.GetString("tp.installkey");
      }
    }

    public static void SetDeviceInfo() {
      DeviceName = SystemInfo.deviceName;
      DeviceModel = SystemInfo.deviceModel;
      Gaid = SystemInfo.deviceUniqueIdentifier;
      AndroidId = SystemInfo.deviceUniqueIdentifier;
      AndroidNativeInfo.deviceFamily = SystemInfo.deviceType.ToString().ToLower();
    }
  }

  /// <summary>
  /// What the SDK keeps between launches, in PlayerPrefs.
  /// </summary>
  public static class TPLocalData {
    public static string CurrentLevel {
      get { return PlayerPrefs.GetString("tp.currentlevel", string.Empty); }
      set { PlayerPrefs.SetString("tp.currentlevel", value); }
    }

    public static string Tpdid {
      get { return PlayerPrefs.GetString("tp.tpdid", string.Empty); }
      set { PlayerPrefs.SetString("tp.tpdid", value); }
    }

    public static bool HasPersistedTestDeviceFlag {
      get { return PlayerPrefs.GetInt("tp.testdevice", 0) == 1; }
      set { PlayerPrefs.SetInt("tp.testdevice", value ? 1 : 0); }
    }

    /// <summary>
    /// True until StartAnalyticsTracking writes 0 to "tp.omniata.firstlaunch".
    /// </summary>
    public static bool IsFirstLaunch {
      get { return PlayerPrefs.GetInt("tp.omniata.firstlaunch", 1) == 1; }
    }
  }

  public static class TPUtils {
    /// <summary>
    /// Seconds since 1970-01-01 UTC.
    /// </summary>
    public static double GetCurrentEpocTime() {
      return (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
    }
  }

  public class DialogConfig {
    public string title;
    public string message;
    public string positiveButton;
    public string negativeButton;

    public DialogConfig(string title, string message, string positiveButton, string negativeButton) {
      this.title = title;
      this.message = message;
      this.positiveButton = positiveButton;
      this.negativeButton = negativeButton;
    }
  }

  /// <summary>
  /// The native side: no push payload waits off a phone, and an alert is written to the log.
  /// </summary>
  public static class NativeUtils {
    public static string TrackingIsReady() {
      return string.Empty;
    }

    public static void ShowNativeAlert(DialogConfig config) {
      TPLogger.Log("Alert: " + config.title + " - " + config.message + " [" + config.positiveButton + "]", true);
    }
  }

  /// <summary>
  /// Sits on the SDK's object beside DravaRioSDK.
  /// </summary>
  public class TPTimeKeeper : MonoBehaviour {
  }
}
