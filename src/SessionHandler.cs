/*
 * Keeps a persistent object that records play sessions, runs a clock seeded from a server response
 * and applies that response's settings to shared game state. Start restores the stored weekday and
 * weekend session records, SaveSessionData updates them and CalculateOptimalTime turns them into a
 * delay in seconds for a notification. GetServerTime waits for canGetTimeFromServer, then sets
 * Global.ServerTime and many static switches, runs CheckChallengeOver and, on the Splash scene,
 * starts the party bus and offer sheet coroutines; a failed request or no connection falls back to
 * bundled config. SetCurrentServerTime and Update advance the clock that IsOfferAvailable and
 * CurrentTimeFromServer read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using static PlayerExperience;
using Miveria;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using TopicsAndProperties;
using MiniJSON;
using UnityEngine.Purchasing;

/// <summary>
/// Session handler.
/// Handles session data, server time and server configuration
/// </summary>

public class SessionHandler : MonoBehaviour
{
    /// <summary>
    /// The session being played now; Start stamps its start time and SaveSessionData fills in its
    /// length before comparing it with the two stored records.
    /// </summary>
    public SessionData currentSession = new SessionData();
    /// <summary>
    /// Stored reference session for weekday notifications, restored from PlayerPrefs by
    /// LoadPreviousSessionData. SessionData is a class, so after SaveSessionData assigns
    /// currentSession here both fields point at the same object rather than a copy.
    /// </summary>
    public SessionData previousWeekDaySessionData = new SessionData();
    /// <summary>
    /// Stored reference session for weekend notifications; SaveSessionData replaces it with the
    /// weekday record after more than seven days, or with the current session when a longer session
    /// happens on a Saturday or Sunday.
    /// </summary>
    public SessionData previousWeekEndSessionData = new SessionData();
    /// <summary>
    /// Holds the date and time chosen by the most recent CalculateOptimalTime call that got past
    /// its fallback check.
    /// </summary>
    public DateTime optimalTime;
    /// <summary>
    /// Set on the first successful date parse in GetServerTime so that SetCurrentServerTime is
    /// started only once, even when the request runs again later.
    /// </summary>
    public static bool isServerTimeFetched;
    public RandomGenerator randomGenerator;
    private static SessionHandler _instance = null;
    /// <summary>
    /// Never assigned in this class, so it must be set on the component before the fallback and
    /// config sheet paths call its read and set methods.
    /// </summary>
    public ServerDataConfigHandler serverDataConfigHandler;

    /// <summary>
    /// Filled from the isMiniStoreEnabled key of the server response and left unchanged when that
    /// key is missing or null.
    /// </summary>
    public static bool isMiniStoreEnabled;

    public static SessionHandler instance
    {
        get
        {
            // Falls back to a scene search while the field is still null, for example when a
            // caller asks before Awake has run; the result stays null if no such component exists
            // in the loaded scenes.
            if (_instance == null)
            {
                _instance = FindObjectOfType<SessionHandler>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Raw text of the last successful response, used only as the input to the JSON parse.
    /// </summary>
    private string serverResponse = string.Empty;
    /// <summary>
    /// Gate for GetServerTime, which waits and does nothing until another caller sets this to true.
    /// </summary>
    public static bool canGetTimeFromServer = false;
    /// <summary>
    /// serverDate holds the server time shifted to local time and serverDateUTC the unshifted
    /// value; both are snapshots taken at fetch time and do not tick.
    /// </summary>
    public DateTime serverDate;
    public DateTime serverDateUTC;

    /// <summary>
    /// These two are seeded from serverDate and serverDateUTC at each fetch and then advanced one
    /// second at a time by SetCurrentServerTime, or by Update while the time scale is zero.
    /// </summary>
    public DateTime currentTimeFromServer;    //local time
    public DateTime currentTimeFromServerUTC;


    private void Awake()
    {
        //Only one instance of sessionhandler is allowed to run at any given time 
        if (_instance == null)
        {
            // The first instance to wake becomes _instance; a later one leaves the field unchanged
            // but is still marked below to survive scene loads.
            _instance = this;
        }

        // Keeps the object, its running coroutines and its ticking clock alive across scene
        // changes, such as leaving Splash.
        DontDestroyOnLoad(gameObject);

        // Turns off the Unity logger for the whole app, so the Debug.Log and Debug.LogError calls
        // in this class and elsewhere print nothing.
        Debug.unityLogger.logEnabled = false;

    }

    private int tick = 0;
    /// <summary>
    /// Unscaled time of the last one-second step that Update made while the game was held at a zero
    /// time scale.
    /// </summary>
    private float unscaleTime;

    private void OnApplicationPause(bool pause)
    {
        // Runs on resume, not on pause, and stores the short date from CurrentTimeFromServer,
        // which is the device date when no connection is reported.
        if (!pause)
        {
            TopicsAndProperties.PropertiesManager.GetInstance().SetLastActiveDate(CurrentTimeFromServer.ToShortDateString());
        }
    }

    /// <summary>
    /// Load previous session data from PlayerPrefs
    /// </summary>
    private void LoadPreviousSessionData()
    {
        // A missing key returns an empty string, so on a first run the empty records from the
        // field initializers stay in place.
        string weekDaySession = PlayerPrefs.GetString("previousWeekDaySessionData");
        string weekEndSession = PlayerPrefs.GetString("previousWeekEndSessionData");
        if (!string.IsNullOrEmpty(weekDaySession))
        {
            // JsonUtility builds a new SessionData from the JSON that SaveSessionData wrote under
            // the same key.
            previousWeekDaySessionData = JsonUtility.FromJson<SessionData>(weekDaySession);
        }

        if (!string.IsNullOrEmpty(weekEndSession))
        {
            previousWeekEndSessionData = JsonUtility.FromJson<SessionData>(weekEndSession);
        }

    }

    /// <summary>
    /// The session data which is to be used in next round of notification
    /// is chosen as follows.
    /// 1. If current round of notification is more than 24 hrs compared to current one,
    /// then the data is stored as a session data for next notification
    /// 2. Data is saved in PlayerPrefs.
    /// </summary>
    public void SaveSessionData()
    {
        // Any exception from the date conversions below is swallowed by the empty catch, and
        // PlayerPrefs keep the previous records for that call.
        try
        {
            // Covers a call before Start has stamped the start time, so the length below comes out
            // near zero instead of failing to parse.
            if (string.IsNullOrEmpty(currentSession.sessionStartTime))
            {
                currentSession.sessionStartTime = DateTime.Now.ToString();
            }

            // The length is stored as TimeSpan text, such as 00:12:30.5000000 for twelve and a
            // half minutes; a length of a day or more gains a leading day count, as in 1.02:00:00.
            currentSession.sessionLength = (DateTime.Now - Convert.ToDateTime(currentSession.sessionStartTime)).ToString();

            // On a first save the empty stored records are pointed at the current session itself,
            // so every difference below is zero and the current session becomes both references.
            if (string.IsNullOrEmpty(previousWeekDaySessionData.sessionStartTime))
            {
                previousWeekDaySessionData = currentSession;
            }

            if (string.IsNullOrEmpty(previousWeekEndSessionData.sessionStartTime))
            {
                previousWeekEndSessionData = currentSession;
            }

            // Start differences are measured in days; a stored weekday start two days and one hour
            // before the current start gives about 2.04 days.
            TimeSpan dayStartTimeDifference = (Convert.ToDateTime(currentSession.sessionStartTime) - Convert.ToDateTime(previousWeekDaySessionData.sessionStartTime));
            // Each length string parses as a time of day on the same date, so subtracting them
            // yields the difference in length; 00:20:00 against 00:12:30 gives 450 seconds.
            TimeSpan daySessionLengthDifference = (Convert.ToDateTime(currentSession.sessionLength) - Convert.ToDateTime(previousWeekDaySessionData.sessionLength));
            TimeSpan weekendStartTimeDifference = (Convert.ToDateTime(currentSession.sessionStartTime) - Convert.ToDateTime(previousWeekEndSessionData.sessionStartTime));
            TimeSpan weekendSessionLengthDifference = (Convert.ToDateTime(currentSession.sessionLength) - Convert.ToDateTime(previousWeekEndSessionData.sessionLength));

            // for weekday notification
            if (dayStartTimeDifference.TotalDays > 1 || daySessionLengthDifference.TotalSeconds > 0)
            {
                previousWeekDaySessionData = currentSession;
            }

            //for weekend notification
            if (weekendStartTimeDifference.TotalDays > 7)
            {
                previousWeekEndSessionData = previousWeekDaySessionData;
            }
            else if (weekendSessionLengthDifference.TotalSeconds > 0)
            {
                if (DateTime.Now.DayOfWeek == DayOfWeek.Saturday || DateTime.Now.DayOfWeek == DayOfWeek.Sunday)
                {
                    previousWeekEndSessionData = currentSession;
                }
            }

            // The first string holds the weekday record and the second the weekend record; each
            // goes to the key that LoadPreviousSessionData reads back.
            string weekendSessionData = JsonUtility.ToJson(previousWeekDaySessionData);
            string weekDaySessionData = JsonUtility.ToJson(previousWeekEndSessionData);

            PlayerPrefs.SetString("previousWeekDaySessionData", weekendSessionData);
            PlayerPrefs.SetString("previousWeekEndSessionData", weekDaySessionData);
        }
        catch (Exception e)
        {

        }
    }

    /// <summary>
    /// Returns the whole seconds from now until the stored time of day on dateToNotify. The result
    /// is negative when that moment has already passed, and the cast drops any fraction. Both
    /// stored start times must parse with the current culture.
    /// </summary>
    public int CalculateOptimalTime(DateTime dateToNotify)
    {
        // Until both references hold a start time, a fixed fallback delay is returned and
        // optimalTime is left unchanged.
        if (string.IsNullOrEmpty(previousWeekDaySessionData.sessionStartTime) || string.IsNullOrEmpty(previousWeekEndSessionData.sessionStartTime))
        {
            return 8640000;
        }

        DateTime weekendSessionTime;
        DateTime weekdaySessionTime;

        // These strings were written by DateTime.Now.ToString, so parsing them with the current
        // culture reads them back under the same device settings.
        weekdaySessionTime = Convert.ToDateTime(previousWeekDaySessionData.sessionStartTime);
        weekendSessionTime = Convert.ToDateTime(previousWeekEndSessionData.sessionStartTime);

        // Splitting on spaces puts the designator at index 2, as in "03/14/2024 02:05:00 PM" giving
        // [date, time, "PM"].
        string[] weekEndSessionDate = weekendSessionTime.ToString("MM/dd/yyyy hh:mm:ss tt", CultureInfo.InvariantCulture).Split(' ');
        string[] weekDaySessionDate = weekdaySessionTime.ToString("MM/dd/yyyy hh:mm:ss tt", CultureInfo.InvariantCulture).Split(' ');
        // Joins the notify date, the stored time of day and the designator. For example,
        // 03/16/2024 with 02:05:00 and "PM" gives "03/16/2024 02:05:00 PM", and this is parsed
        // back with the invariant culture.
        string weekendOptimalTime = dateToNotify.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture) + " " + weekEndSessionDate[1] + " " + weekEndSessionDate[2];
        string weekdayOptimalTime = dateToNotify.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture) + " " + weekDaySessionDate[1] + " " + weekDaySessionDate[2];
        DateTime weekendOptimalTimeToBeSent = DateTime.ParseExact(weekendOptimalTime, "MM/dd/yyyy hh:mm:ss tt", CultureInfo.InvariantCulture);
        DateTime weekDayOptimalTimeToBeSent = DateTime.ParseExact(weekdayOptimalTime, "MM/dd/yyyy hh:mm:ss tt", CultureInfo.InvariantCulture);
        // Both candidates carry dateToNotify's date, so this tests the day of week of
        // dateToNotify: a Saturday or Sunday uses the weekend record's time of day, any other day
        // the weekday record's.
        if (weekendOptimalTimeToBeSent.DayOfWeek == DayOfWeek.Saturday || weekendOptimalTimeToBeSent.DayOfWeek == DayOfWeek.Sunday)
        {
            optimalTime = weekendOptimalTimeToBeSent;
        }
        else
        {
            optimalTime = weekDayOptimalTimeToBeSent;
        }

        // For example, an optimalTime of 14:05 and a clock at 13:05 on the same day give 3600
        // seconds.
        TimeSpan remainingTimeForScheduling = optimalTime - DateTime.Now;
        double remainingTimeForSchedulingInSeconds = remainingTimeForScheduling.TotalSeconds;

        return (int)remainingTimeForSchedulingInSeconds;
    }


    // Use this for initialization
    private void Start()
    {
        // Stored records are loaded before the new start is stamped; SaveSessionData later
        // compares this fresh start against them.
        LoadPreviousSessionData();
        currentSession.sessionStartTime = DateTime.Now.ToString();
    }

    /// <summary>
    /// Treats the value as seconds since the Unix epoch and returns a UTC DateTime; 86400 gives
    /// midnight UTC one day after the epoch, and negative values count back before it.
    /// </summary>
    public DateTime FromUnixTime(long unixTime)
    {
        var epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        return epoch.AddSeconds(unixTime);
    }

    public IEnumerator GetServerTime()
    {

        // Polls each frame until canGetTimeFromServer becomes true; nothing below runs before
        // that.
        yield return new WaitUntil(
            () =>
            canGetTimeFromServer == true
            );
        Debug.LogError("Download Server Data::");
        // With no connection reported, the request is skipped entirely and the offline branch at
        // the bottom runs instead.
        if (MenuSystem.CheckInternetConnection())
        {
            string url = "https://timeservice.example/services/index.php";
            // The using block disposes the request once the response has been handled, after the
            // JSON handling and coroutine starts below.
            using (UnityWebRequest _unityWebRequest = UnityWebRequest.Get(url))
            {
                yield return _unityWebRequest.SendWebRequest();

                // An HTTP error status and a network failure take the same fallback, which unlike
                // the offline branch runs neither CheckChallengeOver nor the daily quest download.
                if (_unityWebRequest.isHttpError || _unityWebRequest.isNetworkError)
                {
                    Debug.LogError("DownloadFailed");

                    LoadDefaultDataWhenDownloadingFails();
                }
                else
                {
                    serverResponse = _unityWebRequest.downloadHandler.text;
                    try
                    {
                        // If the text is not a JSON object the cast gives null and the first
                        // ContainsKey throws, which lands in the catch and loads the defaults;
                        // settings already applied before any exception stay in place.
                        Dictionary<string, object> dict = Json.Deserialize(serverResponse) as Dictionary<string, object>;
                        if (dict.ContainsKey("date") && dict["date"] != null)
                        {
                            // The server date is treated as UTC: the unshifted value becomes
                            // serverDateUTC, and adding the device's UTC offset gives the local
                            // time stored in Global.ServerTime, so 12:00 with an offset of +02:00
                            // becomes 14:00.
                            DateTime tempDate = Convert.ToDateTime(dict["date"].ToString());
                            serverDateUTC = DateTime.ParseExact(tempDate.ToString("MM/dd/yyyy HH:mm:ss"), "MM/dd/yyyy HH:mm:ss", CultureInfo.CurrentCulture);
                            currentTimeFromServerUTC = serverDateUTC;
                            var timezone = TimeZone.CurrentTimeZone;
                            tempDate = tempDate + timezone.GetUtcOffset(tempDate);

                            Global.ServerTime = tempDate.ToString("MM/dd/yyyy HH:mm:ss");

                            // The free spin and quest times are seeded only while empty, so later
                            // fetches do not move them.
                            if (string.IsNullOrEmpty(Global.serverTimeForFreeSpin))
                            {
                                Global.serverTimeForFreeSpin = tempDate.ToString("MM/dd/yyyy HH:mm:ss");
                            }

                            if (string.IsNullOrEmpty(Global.serverTimeForQuest))
                            {
                                Global.serverTimeForQuest = tempDate.ToString("MM/dd/yyyy HH:mm:ss");
                            }

                            AchievementsState.currentServerDateTimeForQuest = tempDate;

                            // serverDate is parsed back from the Global.ServerTime string, so the
                            // clock seed and the stored string agree to the second.
                            serverDate = DateTime.ParseExact(Global.ServerTime, "MM/dd/yyyy HH:mm:ss", CultureInfo.CurrentCulture);
                            currentTimeFromServer = serverDate;
                            
                            // Only the first successful fetch starts the ticking coroutine; later
                            // fetches reset the clock values above and the running coroutine keeps
                            // advancing them.
                            if (!isServerTimeFetched)
                            {
                                isServerTimeFetched = true;
                                StartCoroutine(SetCurrentServerTime());
                            }
                        }

                        if (dict.ContainsKey("android_isGameUpdateAvailable") && dict["android_isGameUpdateAvailable"] != null)
                        {
                            Global.isUpdateAvailableForAndroid = Convert.ToBoolean(dict["android_isGameUpdateAvailable"].ToString());
                        }

                        // An update forces the popup only when the installed version code is lower
                        // than the server build, for example 41 against 42; otherwise the flag is
                        // cleared and the popup disabled, which also lets the IAP handler below be
                        // created.
                        if (Global.isUpdateAvailableForAndroid)
                        {
                            if (dict.ContainsKey("currentBuildVersionCode_android") && dict["currentBuildVersionCode_android"] != null)
                            {
                                int buildVersion = int.Parse(dict["currentBuildVersionCode_android"].ToString());

                                if (ServerDataHandler.instance.applicationCurrentVersionCode < buildVersion)
                                {
                                    // stop everything & game should not proceed until he updates
                                    ServerDataHandler.instance.ShowUpdatePopUp();
                                }
                                else
                                {
                                    Global.isUpdateAvailableForAndroid = false;
                                    ServerDataHandler.instance.DisableUpdatePopUp();
                                }

                            }

                        }

                        if (dict.ContainsKey("serverIAPControlVersion") && dict["serverIAPControlVersion"] != null)
                        {
                            ServerIAPHandler.serverControlFileLiveVersion = dict["serverIAPControlVersion"].ToString();
                        }

                        // When both keys are present, the _1 value is read second and wins.
                        if (dict.ContainsKey("serverIAPControlVersion_1") && dict["serverIAPControlVersion_1"] != null)
                        {
                            ServerIAPHandler.serverControlFileLiveVersion = dict["serverIAPControlVersion_1"].ToString();
                        }

                        // A new IAP handler object is created only when none exists yet and no
                        // update is pending.
                        if (ServerIAPHandler.Instance == null && !Global.isUpdateAvailableForAndroid)
                        {
                            Debug.LogError("SERVER IAP ::");
                            GameObject serverIAP = new GameObject();
                            serverIAP.AddComponent<ServerIAPHandler>();
                            serverIAP.name = "ServerIAPHandler";
                        }
                        else
                        {
                            Debug.LogError("SERVER IAP :: FALSE");
                        }

                        if (dict.ContainsKey("DailyQuest_Available") && dict["DailyQuest_Available"] != null)
                        {
                            Global.isDailyQuestEnabledFromServer = Convert.ToBoolean(dict["DailyQuest_Available"].ToString());
                        }

                        // The quest download starts only when the version key is present and the
                        // enable flag, possibly just set above, is true.
                        if (dict.ContainsKey("DailyQuestVersion") && dict["DailyQuestVersion"] != null)
                        {
                            DailyQuestServerHandler.str_DailyQuestServerVersionNumber = dict["DailyQuestVersion"].ToString();

                            if (Global.isDailyQuestEnabledFromServer)
                            {
                                DailyQuestServerHandler.Instance.DownloadDataFromServer();
                            }
                        }

                        if (dict.ContainsKey("DailyQuestABTestingWeightage"))
                        {
                            // Parsed with the current culture, so the decimal separator must match
                            // the device setting; a value that fails to parse jumps to the catch.
                            DailyQuestManager.DailyQuestABWeightage = float.Parse(dict["DailyQuestABTestingWeightage"].ToString());
                        }

                        if (dict.ContainsKey("LevelFailedBooster_Available") && dict["LevelFailedBooster_Available"] != null)
                        {
                            Global.isBoosterEnabledFromServer = Convert.ToBoolean(dict["LevelFailedBooster_Available"].ToString());
                        }

                        // Runs before challenge_trigger_date is read, so it checks the previously
                        // stored trigger time against the Global.ServerTime just set above.
                        CheckChallengeOver();

                        if (dict.ContainsKey("challenge_trigger_date") && dict["challenge_trigger_date"] != null)
                        {
                            DateTime tempDate = Convert.ToDateTime(dict["challenge_trigger_date"].ToString());

                            // A changed trigger date resets the offline expiry flag and stores the
                            // new trigger, its day, month and year, and a fixed start time string
                            // that reads 2:0:0 PM.
                            if (!Global.ChallengeTriggerTime.Equals(tempDate.ToString("MM/dd/yyyy HH:mm:ss")))
                            {
                                IsChallengeExpiredWithoutInternet = false;
                                Global.ChallengeTriggerTime = tempDate.ToString("MM/dd/yyyy HH:mm:ss");
                                Global.challangeStartDate = tempDate.Day;
                                Global.challangeStartMonth = tempDate.Month;
                                Global.challangeStartYear = tempDate.Year;
                                Global.challangeStartTime = (2 + ":" + 0 + ":" + 0 + " " + "PM").ToString();
                                Global.SaveTime();
                                Global.SaveYear();
                                Global.SaveMonth();
                                Global.SaveDate();
                            }

                            // The end is always four days after the stored trigger, so a trigger
                            // at 14:00:00 ends four days later at 14:00:00; a new end value clears
                            // the weekly completion flag.
                            DateTime tempEndTime = Convert.ToDateTime(Global.ChallengeTriggerTime).AddDays(4);

                            if (!Global.ChallengeEndTime.Equals(tempEndTime.ToString()))
                            {
                                Global.ChallengeEndTime = tempEndTime.ToString();

                                if (CitySelectionState.IsChallengeForCurrentWeekCompleted)
                                {
                                    CitySelectionState.IsChallengeForCurrentWeekCompleted = false;
                                }
                            }
                        }

                        if (dict.ContainsKey("isMiniStoreEnabled") && dict["isMiniStoreEnabled"] != null)
                        {
                            isMiniStoreEnabled = Convert.ToBoolean(dict["isMiniStoreEnabled"].ToString());
                        }

                        if (dict.ContainsKey("android_rate") && dict["android_rate"] != null)
                        {
                            // The raw value goes to Convert.ToBoolean here, so a JSON boolean or a
                            // number converts directly, while the keys converted through ToString
                            // accept a boolean but not a number.
                            Global.isRateEnabledFromServer = Convert.ToBoolean(dict["android_rate"]);
                        }

                        if (dict.ContainsKey("android_offer") && dict["android_offer"] != null)
                        {
                            Global.isOfferEnableFromServer = Convert.ToBoolean(dict["android_offer"]);
                        }

                        if (dict.ContainsKey("android_offerweek") && dict["android_offerweek"] != null)
                        {
                            Global.offerWeekOnServer = dict["android_offerweek"].ToString();
                        }

                        if (dict.ContainsKey("android_starterpack") && dict["android_starterpack"] != null)
                        {
                            Global.isStarterPackSwitchOn = Convert.ToBoolean(dict["android_starterpack"]);
                        }

                        if (dict.ContainsKey("android_ad_enabled") && dict["android_ad_enabled"] != null)
                        {
                            Global.isAdEnabledFromServer = Convert.ToBoolean(dict["android_ad_enabled"]);
                        }

                        if (dict.ContainsKey("android_offerwall_enabled") && dict["android_offerwall_enabled"] != null)
                        {
                            Global.isOfferWallEnabledFromServer = Convert.ToBoolean(dict["android_offerwall_enabled"]);
                        }

                        if (dict.ContainsKey("android_reward_gems_for_fresh_user") && dict["android_reward_gems_for_fresh_user"] != null)
                        {
                            Global.isFreshUserRewardSwitchOn = Convert.ToBoolean(dict["android_reward_gems_for_fresh_user"]);
                        }

                        if (dict.ContainsKey("android_isDiscountAvailableForCity") && dict["android_isDiscountAvailableForCity"] != null)
                        {
                            Global.isDiscountAvailableForCity = Convert.ToBoolean(dict["android_isDiscountAvailableForCity"].ToString());
                        }

                        if (dict.ContainsKey("android_iapOperationTimeOut"))
                        {
                            InAppPurchaseScript.operationTimeOutValue = int.Parse(dict["android_iapOperationTimeOut"].ToString());
                        }

                        // This block can only raise skipMaintenance from false; while it is true,
                        // the server value is not read.
                        if (!Global.skipMaintenance && dict.ContainsKey("android_skipMaintenance") && dict["android_skipMaintenance"] != null)
                        {
                            Global.skipMaintenance = Convert.ToBoolean(dict["android_skipMaintenance"].ToString());
                        }

                        if (dict.ContainsKey("android_isMaintenanceEnabledOnServer") && dict["android_isMaintenanceEnabledOnServer"] != null)
                        {
                            Global.isMaintenanceEnabledOnServer = Convert.ToBoolean(dict["android_isMaintenanceEnabledOnServer"].ToString());
                        }

                        //chinese offers
                        if (dict.ContainsKey("isChineseNewYearEnabledOnServer_android") && dict["isChineseNewYearEnabledOnServer_android"] != null)
                        {
                            Global.isChineseOfferEnabledOnServer = Convert.ToBoolean(dict["isChineseNewYearEnabledOnServer_android"].ToString());
                        }

                        //Thanks Giving
                        if (dict.ContainsKey("isThanksGivingEnabledOnServer_android") && dict["isThanksGivingEnabledOnServer_android"] != null)
                        {
                            Global.isThanksGivingEnabledOnServer = Convert.ToBoolean(dict["isThanksGivingEnabledOnServer_android"].ToString());
                        }

                        //CyberMonday Event
                        if (dict.ContainsKey("isCyberMondayEnabledOnServer_android") && dict["isCyberMondayEnabledOnServer_android"] != null)
                        {
                            Global.isCyberMondayEnabledOnServer = Convert.ToBoolean(dict["isCyberMondayEnabledOnServer_android"].ToString());
                        }


                        //christmas Event
                        if (dict.ContainsKey("isChristmasOfferAvailable_android") && dict["isChristmasOfferAvailable_android"] != null)
                        {
                            Global.isChristmasOfferEnabledOnServer = Convert.ToBoolean(dict["isChristmasOfferAvailable_android"].ToString());
                        }

                        if (dict.ContainsKey("isCapTVEnabled_android") && dict["isCapTVEnabled_android"] != null)
                        {
                            Global.isCapTVEnabled = Convert.ToBoolean(dict["isCapTVEnabled_android"].ToString());
                        }

                        if (dict.ContainsKey("rewardAmountForCapTV_android") && dict["rewardAmountForCapTV_android"] != null)
                        {
                            Global.rewardAmountForCapTV = int.Parse(dict["rewardAmountForCapTV_android"].ToString());
                        }

                        if (dict.ContainsKey("android_OfferStartDate") && dict["android_OfferStartDate"] != null)
                        {
                            ChineseNewYearEvent.startDateChineseEvent = dict["android_OfferStartDate"].ToString();
                        }

                        if (dict.ContainsKey("android_OfferEndDate") && dict["android_OfferEndDate"] != null)
                        {
                            ChineseNewYearEvent.endDateChineseEvent = dict["android_OfferEndDate"].ToString();
                        }

                        //data loss reward
                        if (dict.ContainsKey("android_dataLossRewardEnableOnServer") && dict["android_dataLossRewardEnableOnServer"] != null)
                        {
                            Global.dataLossRewardEnableOnServer = Convert.ToBoolean(dict["android_dataLossRewardEnableOnServer"].ToString());
                        }

                        if (dict.ContainsKey("android_dataLossReward") && dict["android_dataLossReward"] != null)
                        {
                            Global.gemValueForDataLossReward = int.Parse(dict["android_dataLossReward"].ToString());
                        }

                        RandomGenerator.RandomRangeGenerate();

                        // Server buckets can only switch an active quest off or keep it on; a
                        // player whose flag is already false is not re-enabled here. Low payout
                        // players read bucket A, all others bucket B.
                        if (Global.shouldActivateQuestForPlayer)
                        {
                            if (Global.isLowPayoutQuestBucket)
                            {
                                if (dict.ContainsKey("android_isQuestAvailableBucketA") && dict["android_isQuestAvailableBucketA"] != null)
                                {
                                    Global.shouldActivateQuestForPlayer = Convert.ToBoolean(dict["android_isQuestAvailableBucketA"].ToString());
                                }
                            }
                            else
                            {
                                if (dict.ContainsKey("android_isQuestAvailableBucketB") && dict["android_isQuestAvailableBucketB"] != null)
                                {
                                    Global.shouldActivateQuestForPlayer = Convert.ToBoolean(dict["android_isQuestAvailableBucketB"].ToString());
                                }
                            }
                        }

                        // Zero acts as a not-yet-loaded marker: setting it to -1 first means this
                        // block runs only while the value is zero, so the challenge city, costs
                        // and rewards are read at that point only.
                        if (Global.carnivalChallengeRewardMultipierInPercent == 0)
                        {
                            Global.carnivalChallengeRewardMultipierInPercent = -1;

                            if (dict.ContainsKey("challengeCityID"))
                            {
                                Global.cityIDForEnableChallengeOnServer = int.Parse(dict["challengeCityID"].ToString());
                            }
                        
                            // Each slot gets the same single server value; with a length of 3 and
                            // a challengeCoinCost of 500, the array becomes 500, 500, 500. The
                            // loop is bounded by the coin cost array, so the other three arrays
                            // need at least as many slots.
                            for (int i = 0; i < Global.challengeCoinCost.Length; i++)
                            {
                                if (dict.ContainsKey("challengeCoinCost"))
                                {
                                    Global.challengeCoinCost[i] = int.Parse(dict["challengeCoinCost"].ToString());
                                }

                                if (dict.ContainsKey("challengeGemCost"))
                                {
                                    Global.challengeGemCost[i] = int.Parse(dict["challengeGemCost"].ToString());
                                }

                                if (dict.ContainsKey("challengeCoinReward"))
                                {
                                    Global.challengeCoinRewarded[i] = int.Parse(dict["challengeCoinReward"].ToString());
                                }

                                if (dict.ContainsKey("challengeGemReward"))
                                {
                                    Global.challengeGemRewarded[i] = int.Parse(dict["challengeGemReward"].ToString());
                                }

                            }
                        }

                        // The config sheets are only checked while the Splash scene is active;
                        // fetches from other scenes leave the loaded offer and party bus data as
                        // they are.
                        if (SceneManager.GetActiveScene().name == "Splash")
                        {
                            StartCoroutine(CheckPartyBusConfigSheet(dict));
                            StartCoroutine(CheckOfferConfigSheet(dict));
                        }

                        // Handles a refresh started from settings: the flag is cleared first and
                        // the FB UI update runs five seconds later. Invoke finds the method by its
                        // name string, so renaming SetFBUIWithDelay breaks this without a compile
                        // error.
                        if (Global.m_bIsRefreshFromSettings)
                        {
                            Global.m_bIsRefreshFromSettings = false;
                            Invoke("SetFBUIWithDelay", 5f);
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogError("GetServerTime Error =" + e.Message);
                        LoadDefaultDataWhenDownloadingFails();
                    }
                }
            }
        }
        else
        {
            // For No Internet Connection
            // Cases for challenge timer states.

            //1. Challenge timer can be re-activated even if the internet connection is not there.
            CheckChallengeOver();

            Global.ServerTime = string.Empty; // Empty ServerTime means no Internet Connection :)
            serverDataConfigHandler.ReadOfferConfigFromResources();
            serverDataConfigHandler.ReadPartyConfigFromResources();

            if (ServerIAPHandler.Instance == null && !Global.isUpdateAvailableForAndroid)
            {
                GameObject serverIAP = new GameObject();
                serverIAP.AddComponent<ServerIAPHandler>();
                serverIAP.name = "ServerIAPHandler";
            }

            if (Global.m_bIsRefreshFromSettings)
            {
                Global.m_bIsRefreshFromSettings = false;
                Invoke("SetFBUIWithDelay", 5f);
            }

            // No response was read on this path, so the daily quest flag is whatever an earlier
            // fetch or other code left.
            if (Global.isDailyQuestEnabledFromServer)
            {
                DailyQuestServerHandler.Instance.DownloadDataFromServer();
            }
        }

    }

    private void LoadDefaultDataWhenDownloadingFails()
    {
        // Same marker the offline branch uses: an empty Global.ServerTime makes CheckChallengeOver
        // fall back to the device clock when a connection is reported.
        Global.ServerTime = string.Empty;
        serverDataConfigHandler.ReadOfferConfigFromResources();
        serverDataConfigHandler.ReadPartyConfigFromResources();

        if (ServerIAPHandler.Instance == null && !Global.isUpdateAvailableForAndroid)
        {
            GameObject serverIAP = new GameObject();
            serverIAP.AddComponent<ServerIAPHandler>();
            serverIAP.name = "ServerIAPHandler";
        }

        if (Global.m_bIsRefreshFromSettings)
        {
            Global.m_bIsRefreshFromSettings = false;
            Invoke("SetFBUIWithDelay", 5f);
        }
    }

    /// <summary>
    /// Reached only by name through Invoke, five seconds after a settings refresh.
    /// </summary>
    private void SetFBUIWithDelay()
    {
        ServerDataHandler.instance.SetFBUI();
    }


    /// <summary>
    /// Runs for the life of the object once started; each pass adds exactly one second to both
    /// clocks, however long the wait actually took. WaitForSeconds uses scaled time, so the loop
    /// stalls while Time.timeScale is zero and Update takes over.
    /// </summary>
    private IEnumerator SetCurrentServerTime()
    {
        while (true)
        {
            currentTimeFromServer = currentTimeFromServer.AddSeconds(1);
            currentTimeFromServerUTC = currentTimeFromServerUTC.AddSeconds(1);

            yield return new WaitForSeconds(1f);
        }
    }

    private void Update()
    {
        // While the time scale is zero, adds one second for each unscaled second passed, at most
        // one per frame; with the last step at unscaled 10.0, the next comes on the first frame at
        // 11.0 or later.
        if ((Time.timeScale == 0f) && ((unscaleTime + 1f) <= Time.unscaledTime))
        {
            unscaleTime = Time.unscaledTime;
            {
                currentTimeFromServer = currentTimeFromServer.AddSeconds(1);
                currentTimeFromServerUTC = currentTimeFromServerUTC.AddSeconds(1);
            }
        }
    }

    /// <summary>
    /// Set when the enabled challenge's window has passed while its timer was started; this class
    /// sets it but never clears it.
    /// </summary>
    public static bool isChallengeExpired;

    /// <summary>
    /// Persisted through PlayerPrefsX under the key shown, so it survives restarts; it is set on a
    /// device-clock expiry and cleared when the server sends a new trigger date.
    /// </summary>
    public static bool IsChallengeExpiredWithoutInternet
    {
        get { return PlayerPrefsX.GetBool("IsChallengeExpiredPopUpShown", false); }
        set { PlayerPrefsX.SetBool("IsChallengeExpiredPopUpShown", value); }
    }

    /// <summary>
    /// Walks city indexes 0 through totalCitiesImplemented inclusive, so citiesUnlocked needs one
    /// more entry than that count. Each unlocked city is saved to the cloud, and every index,
    /// locked or not, waits until PBManager.saveDataCalled is false before moving on.
    /// </summary>
    public IEnumerator SaveCityDataFromCS()
    {
        for (int i = 0; i <= Global.totalCitiesImplemented; i++)
        {
            if (Global.citiesUnlocked[i])
            {
                GoogleCloudSave.instance.SaveCityDataOnCloud(i);
            }

            yield return new WaitUntil(() => !PBManager.saveDataCalled);
        }
    }

    /// <summary>
    /// Static, so the stored challenge details load once per app run, on the first
    /// CheckChallengeOver call.
    /// </summary>
    private static bool isChallengeDetailsLoaded = false;

    public void CheckChallengeOver()
    {

        if (!isChallengeDetailsLoaded)
        {
            Global.LoadChallengeCityDetails();
            isChallengeDetailsLoaded = true;
        }

        // Every city except the enabled challenge city is locked and disabled first; the checks
        // below then decide the enabled city.
        for (int i = 0; i < Global.isChallangeUnlocked.Length; i++)
        {
            if (i != Global.cityIDForEnableChallenge)
            {
                Global.isChallangeUnlocked[i] = false;
                Global.isChallengeEnabled[i] = false;
            }
        }

        if (!string.IsNullOrEmpty(Global.ChallengeTriggerTime))
        {
            DateTime timeStart = Convert.ToDateTime(Global.ChallengeTriggerTime);

            // Year 1 is DateTime's minimum year, so a default value skips the checks. With no
            // connection reported the window check is skipped entirely, and only the locking above
            // and the save below take effect.
            if (Global.cityIDForEnableChallenge != -1 && timeStart.Year != 1 && MenuSystem.CheckInternetConnection())
            {
                if (!string.IsNullOrEmpty(Global.ServerTime))
                {
                    DateTime timeEnd = Convert.ToDateTime(Global.ServerTime);
                    TimeSpan ts = timeEnd - timeStart;

                    // The challenge stays open for four days from the trigger: 2.83 days after it
                    // the city unlocks, while 4.04 days after it the challenge expires.
                    if (ts.TotalDays >= 0 && ts.TotalDays < 4)
                    {
                        Global.isChallangeUnlocked[Global.cityIDForEnableChallenge] = true;

                        TopicsManager.GetInstance().SubscribeToTopic("challenge_mode_avoiders");
                    }
                    else
                    {
                        // Only a challenge whose timer was started is marked expired; either way
                        // the five challenge topics are unsubscribed and the city is locked.
                        if (Global.IsChallengeTimerStarted)
                        {
                            isChallengeExpired = true;
                        }

                        TopicsManager.GetInstance().UnsubscribeToTopic(new[] { "challenge_mode_engagers",
                            "challenge_mode_slackers", "challenge_mode_avoiders", "challenge_mode_last_day_engagers", "challenge_mode_last_day_slackers" });

                        Global.isChallangeUnlocked[Global.cityIDForEnableChallenge] = false;
                        Global.isChallengeEnabled[Global.cityIDForEnableChallenge] = false;
                    }
                }
                else
                {
                    // Offline Work
                    //1. Check for time difference
                    TimeSpan ts = DateTime.Now - timeStart;

                    // Reached when a connection is reported but no server time was fetched. The
                    // device clock only decides expiry here, including a clock set before the
                    // trigger; this branch never unlocks the city, and the expiry is also
                    // persisted.
                    if (ts.TotalDays < 0 || ts.TotalDays >= 4)
                    {
                        if (Global.IsChallengeTimerStarted)
                        {
                            IsChallengeExpiredWithoutInternet = true;
                            isChallengeExpired = true;
                        }

                        TopicsManager.GetInstance().UnsubscribeToTopic(new[] { "challenge_mode_engagers",
                            "challenge_mode_slackers", "challenge_mode_avoiders", "challenge_mode_last_day_engagers", "challenge_mode_last_day_slackers" });

                        Global.isChallangeUnlocked[Global.cityIDForEnableChallenge] = false;
                        Global.isChallengeEnabled[Global.cityIDForEnableChallenge] = false;
                    }
                }
            }
        }

        // Saves on every path, including when only the other cities were locked.
        Global.SaveChallengeCityDetails();
    }


    /// <summary>
    /// Loads the party bus sheet from the versioned server folder, the encrypted cache file or the
    /// bundled resources. When the versions already match, no yield is reached, so the data is
    /// applied during the StartCoroutine call itself.
    /// </summary>
    public IEnumerator CheckPartyBusConfigSheet(Dictionary<string, object> serverDict)
    {
        if (serverDict != null)
        {
            if (serverDict.ContainsKey("currentPartyBusConfigVersion") && serverDict["currentPartyBusConfigVersion"] != null)
            {
                Global.currentPartyBusConfigVersionOnServer = serverDict["currentPartyBusConfigVersion"].ToString();
            }

            // When both keys are present, the _Android value is read second and wins.
            if (serverDict.ContainsKey("currentPartyBusConfigVersion_Android") && serverDict["currentPartyBusConfigVersion_Android"] != null)
            {
                Global.currentPartyBusConfigVersionOnServer = serverDict["currentPartyBusConfigVersion_Android"].ToString();
            }
        }


        string path = Application.persistentDataPath + "/PartyBus_Sheet.txt";

        // A change of encryption deletes the cache so that old bytes are not decrypted with the
        // current key; the flag is then cleared.
        if (ServerDataConfigHandler.IsEncryptionChangedForPartyBus)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }

            ServerDataConfigHandler.IsEncryptionChangedForPartyBus = false;
        }

        // A download happens only when the server version differs from the one recorded for the
        // cache; the URL is the base address, the version and the file name, so version 12 reads
        // from a folder named 12.
        if (!Global.currentPartyBusConfigVersionOnServer.Equals(ServerDataConfigHandler.CurrentPartyBusConfigVersion))
        {
            string newUrl = serverDataConfigHandler.partyBusConfigSheetUrl + Global.currentPartyBusConfigVersionOnServer + "/PartyBus_Sheet.txt";
            Debug.Log("New URL" + newUrl);

            using (UnityWebRequest www = UnityWebRequest.Get(newUrl))
            {
                yield return www.Send();
                // On a network or HTTP failure the encrypted cache is used first, then the
                // bundled resources.
                if (www.isNetworkError || www.isHttpError)
                {
                    if (File.Exists(path))
                    {
                        string responseJson = string.Empty;

                        // The cache holds encrypted bytes, which are decrypted with the configured
                        // key before being applied as JSON text.
                        RijndaleEnc enc = new RijndaleEnc();
                        byte[] encryptedDataIn = File.ReadAllBytes(path);

                        responseJson = enc.Decrypt(encryptedDataIn, ConfigCSharp.ConfigResponse.JsonEncryptionKey);

                        serverDataConfigHandler.SetPartyBusData(responseJson);
                    }
                    else
                    {
                        serverDataConfigHandler.ReadPartyConfigFromResources();
                    }
                }
                else
                {
                    // On success the old cache is removed, the new text applied, its version
                    // recorded and the text stored encrypted, so the next run with the same
                    // version reads the file instead of downloading.
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }

                    serverDataConfigHandler.SetPartyBusData(www.downloadHandler.text);
                    ServerDataConfigHandler.CurrentPartyBusConfigVersion = Global.currentPartyBusConfigVersionOnServer;

                    RijndaleEnc enc = new RijndaleEnc();
                    byte[] encryptedString = enc.Encrypt(www.downloadHandler.text, ConfigCSharp.ConfigResponse.JsonEncryptionKey);
                    File.WriteAllBytes(path, encryptedString);
                }
            }
        }
        else
        {
            // Matching versions read the encrypted cache, and with no cache file the bundled
            // config is used.
            if (File.Exists(path))
            {
                string responseJson = string.Empty;

                RijndaleEnc enc = new RijndaleEnc();
                byte[] encryptedDataIn = File.ReadAllBytes(path);

                responseJson = enc.Decrypt(encryptedDataIn, ConfigCSharp.ConfigResponse.JsonEncryptionKey);

                serverDataConfigHandler.SetPartyBusData(responseJson);
            }
            else
            {
                serverDataConfigHandler.ReadPartyConfigFromResources();
            }
        }
    }

    /// <summary>
    /// Loads the offer sheet the same way as the party bus sheet, but from a fixed URL without the
    /// version; the version is only compared to decide whether to download.
    /// </summary>
    public IEnumerator CheckOfferConfigSheet(Dictionary<string, object> serverDict)
    {
        if (serverDict != null)
        {
            // Also stores the offer type, trigger date and the starter pack and periodic switches
            // that IsOfferAvailable reads, where a trigger date of -1 means no periodic offer.
            if (serverDict.ContainsKey("currentOfferConfigVersionOnServer") && serverDict["currentOfferConfigVersionOnServer"] != null)
            {
                Global.currentOfferConfigVersionOnServer = serverDict["currentOfferConfigVersionOnServer"].ToString();
            }

            if (serverDict.ContainsKey("currentOfferType") && serverDict["currentOfferType"] != null)
            {
                Global.currentOfferType = serverDict["currentOfferType"].ToString();
            }

            if (serverDict.ContainsKey("currentOfferTriggerDate") && serverDict["currentOfferTriggerDate"] != null)
            {
                Global.currentOfferTriggerDate = serverDict["currentOfferTriggerDate"].ToString();
            }

            if (serverDict.ContainsKey("isStarterPackEnabledOnServer") && serverDict["isStarterPackEnabledOnServer"] != null)
            {
                Global.isStarterPackEnabledOnServer = Convert.ToBoolean(serverDict["isStarterPackEnabledOnServer"].ToString());
            }

            if (serverDict.ContainsKey("isPeriodicOfferEnabledOnServer") && serverDict["isPeriodicOfferEnabledOnServer"] != null)
            {
                Global.isPeriodicOfferEnabledOnServer = Convert.ToBoolean(serverDict["isPeriodicOfferEnabledOnServer"].ToString());
            }
        }

        string path = Application.persistentDataPath + "/Offer_Sheet.txt";

        if (ServerDataConfigHandler.IsEncryptionChangedForOffer)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }

            ServerDataConfigHandler.IsEncryptionChangedForOffer = false;
        }

        if (!Global.currentOfferConfigVersionOnServer.Equals(ServerDataConfigHandler.CurrentOfferConfigVersion))
        {

            using (UnityWebRequest www = UnityWebRequest.Get(serverDataConfigHandler.offerConfigSheetUrl))
            {
                yield return www.Send();
                if (www.isNetworkError || www.isHttpError)
                {
                    if (File.Exists(path))
                    {
                        string responseJson = string.Empty;

                        RijndaleEnc enc = new RijndaleEnc();
                        byte[] encryptedDataIn = File.ReadAllBytes(path);

                        responseJson = enc.Decrypt(encryptedDataIn, ConfigCSharp.ConfigResponse.JsonEncryptionKey);

                        serverDataConfigHandler.SetOfferData(responseJson);
                    }
                    else
                    {
                        serverDataConfigHandler.ReadOfferConfigFromResources();
                    }
                }
                else
                {
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }

                    serverDataConfigHandler.SetOfferData(www.downloadHandler.text);
                    ServerDataConfigHandler.CurrentOfferConfigVersion = Global.currentOfferConfigVersionOnServer;

                    RijndaleEnc enc = new RijndaleEnc();
                    byte[] encryptedString = enc.Encrypt(www.downloadHandler.text, ConfigCSharp.ConfigResponse.JsonEncryptionKey);
                    File.WriteAllBytes(path, encryptedString);
                }
            }
        }
        else
        {
            if (File.Exists(path))
            {
                string responseJson = string.Empty;

                RijndaleEnc enc = new RijndaleEnc();
                byte[] encryptedDataIn = File.ReadAllBytes(path);

                responseJson = enc.Decrypt(encryptedDataIn, ConfigCSharp.ConfigResponse.JsonEncryptionKey);

                serverDataConfigHandler.SetOfferData(responseJson);
            }
            else
            {
                serverDataConfigHandler.ReadOfferConfigFromResources();
            }
        }
    }

    /// <summary>
    /// Decides whether a special offer is live for a player at PL 3 or above, setting event flags
    /// and offer names as side effects. Non-payers get the starter pack and then possibly a
    /// periodic offer; other players only the periodic offer. The timed paths need an entry at
    /// index 0 in nonPayerData or payerData.
    /// </summary>
    public bool IsOfferAvailable()
    {
        // Refreshes typeOfPayer before the branches below read it.
        InAppPurchaseScript.SetTypeOfPayer();

        if (PlayerExperience.PL >= 3)
        {
            if (InAppPurchaseScript.typeOfPayer.Equals(TypeOfPayer.NonPayer))
            {
                if (Global.isStarterPackEnabledOnServer)
                {
                    // The first call for a non-payer shows the starter pack, stamps its start with
                    // the server clock, marks it shown and returns true; later calls take the
                    // timed path.
                    if (!ServerDataConfigHandler.IsStarterPackShownOnce)
                    {
                        ServerDataConfigHandler.IsStarterPackShownOnce = true;

                        ServerDataConfigHandler.StarterPackStartTime1 = instance.currentTimeFromServer.ToString();
                        MenuSystem.instance.EnableStarterPack();
                        Global.isSpecialOfferStarterPackAutoPitch = true;
                        if (!Global.IsPeriodicOfferStartedEventSent)
                        {
                            Global.IsPeriodicOfferStartedEventSent = true;
                            Global.IsPeriodicOfferTerminatedEventSent = false;
                            Global.offerNameForSpecialOffer = "install_starter_pack";
                        }

                        return true;
                    }
                    else
                    {
                        // An empty or "null" stored start is replaced with the current server
                        // clock, which restarts the window now.
                        if (string.IsNullOrEmpty(ServerDataConfigHandler.StarterPackStartTime1) || ServerDataConfigHandler.StarterPackStartTime1 == "null")
                        {
                            ServerDataConfigHandler.StarterPackStartTime1 = instance.currentTimeFromServer.ToString();
                        }

                        // Live while the remaining time is above zero and at most the valid days;
                        // a start at midnight with 3 valid days ends three days later, so a day
                        // and a half in, 1.5 days remain and the result is true.
                        DateTime timeStart = Convert.ToDateTime(ServerDataConfigHandler.StarterPackStartTime1);
                        DateTime timeEnd = timeStart.AddDays(serverDataConfigHandler.nonPayerData[0].numberOfDaysOfferValid);
                        TimeSpan ts = timeEnd - instance.currentTimeFromServer;

                        if (ts.TotalDays > 0 && ts.TotalDays <= serverDataConfigHandler.nonPayerData[0].numberOfDaysOfferValid)
                        {
                            return true;
                        }
                        else
                        {
                            if (!ServerDataConfigHandler.IsStarterPackExpired)
                            {
                                ServerDataConfigHandler.IsStarterPackExpired = true;
                            }

                            if (!Global.IsPeriodicOfferTerminatedEventSent)
                            {
                                Global.IsPeriodicOfferTerminatedEventSent = true;
                                Global.IsPeriodicOfferStartedEventSent = false;
                                Global.offerNameForSpecialOffer = "install_starter_pack";
                            }

                            if (!Global.currentOfferTriggerDate.Equals("-1")) // Means we will check for the periodic offer
                            {
                                // The periodic offer follows an expired starter pack only when its
                                // trigger comes more than four days after the starter pack ended;
                                // a trigger six days after that end with 7 payer days gives 5 days
                                // remaining two days in, so the result is true.
                                DateTime timeStartLocal = Convert.ToDateTime(Global.currentOfferTriggerDate);

                                ts = timeStartLocal - timeEnd;

                                if (ts.TotalDays > 4)
                                {
                                    timeEnd = timeStartLocal.AddDays(serverDataConfigHandler.payerData[0].numberOfDaysOfferValid);
                                    TimeSpan tsOfferEnd = timeEnd - instance.currentTimeFromServer;
                                    if (tsOfferEnd.TotalDays > 0 && tsOfferEnd.TotalDays < serverDataConfigHandler.payerData[0].numberOfDaysOfferValid)
                                    {

                                        return true;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // Other players only see the periodic offer, live while remaining days are above
                // zero and strictly below the valid days, so the exact trigger moment itself is
                // excluded.
                if (Global.isPeriodicOfferEnabledOnServer)
                {
                    if (!Global.currentOfferTriggerDate.Equals("-1"))
                    {
                        DateTime timeStart = Convert.ToDateTime(Global.currentOfferTriggerDate);
                        DateTime timeEnd = timeStart.AddDays(serverDataConfigHandler.payerData[0].numberOfDaysOfferValid);
                        TimeSpan ts = timeEnd - instance.currentTimeFromServer;

                        if (ts.TotalDays > 0 && ts.TotalDays < serverDataConfigHandler.payerData[0].numberOfDaysOfferValid)
                        {
                            // The started flag and offer name are set only on the first live call,
                            // and the terminated flag is reset so the end can be flagged later;
                            // the name is monthly for the Monthly type and fortnight for any
                            // other.
                            if (!Global.IsPeriodicOfferStartedEventSent)
                            {
                                Global.IsPeriodicOfferStartedEventSent = true;
                                Global.IsPeriodicOfferTerminatedEventSent = false;

                                if (InAppPurchaseScript.typeOfPayer.Equals(TypeOfPayer.NonPayer))
                                {
                                    if (Global.currentOfferType.Equals("Monthly"))
                                    {
                                        Global.offerNameForSpecialOffer = "monthly_npu";
                                    }
                                    else
                                    {
                                        Global.offerNameForSpecialOffer = "fortnight_npu";
                                    }
                                }
                                else
                                {
                                    if (Global.currentOfferType.Equals("Monthly"))
                                    {
                                        Global.offerNameForSpecialOffer = "monthly_pu";
                                    }
                                    else
                                    {
                                        Global.offerNameForSpecialOffer = "fortnight_pu";
                                    }
                                }
                            }

                            return true;
                        }
                        else
                        {
                            // Mirrors the start: on the first call after the window, the
                            // terminated flag is set and the started flag reset, with the same
                            // offer name rules.
                            if (!Global.IsPeriodicOfferTerminatedEventSent)
                            {
                                Global.IsPeriodicOfferTerminatedEventSent = true;
                                Global.IsPeriodicOfferStartedEventSent = false;

                                if (InAppPurchaseScript.typeOfPayer.Equals(TypeOfPayer.NonPayer))
                                {
                                    if (Global.currentOfferType.Equals("Monthly"))
                                    {
                                        Global.offerNameForSpecialOffer = "monthly_npu";
                                    }
                                    else
                                    {
                                        Global.offerNameForSpecialOffer = "fortnight_npu";
                                    }
                                }
                                else
                                {
                                    if (Global.currentOfferType.Equals("Monthly"))
                                    {
                                        Global.offerNameForSpecialOffer = "monthly_pu";
                                    }
                                    else
                                    {
                                        Global.offerNameForSpecialOffer = "fortnight_pu";
                                    }
                                }
                            }

                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Returns the ticking server clock while a connection is reported and the device's local time
    /// otherwise; before the first successful fetch the field starts from DateTime's default value.
    /// </summary>
    public DateTime CurrentTimeFromServer
    {
        get
        {
            if (MenuSystem.CheckInternetConnection())
            {
                return currentTimeFromServer;
            }
            else
            {
                return DateTime.Now;
            }
        }
    }
}

/// <summary>
/// JsonUtility needs the Serializable attribute and public fields to write and read this class in
/// SaveSessionData and LoadPreviousSessionData.
/// </summary>
[Serializable]
public class SessionData
{
    /// <summary>
    /// Local start time as written by DateTime.ToString with the current culture.
    /// </summary>
    public string sessionStartTime;

    /// <summary>
    /// Session length as TimeSpan text, such as 00:12:30.5000000.
    /// </summary>
    public string sessionLength;
}
