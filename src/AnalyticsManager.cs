/*
 * Sends gameplay analytics events to Amazon Mobile Analytics, Firebase and Facebook from one
 * persistent singleton component, and can also write event rows to a local CSV file that is handed
 * to a native Android mail call. A caller passes an AnalyticsEventName to SendAnalyticsEvent. That
 * method clamps shared level counters in Global, builds four custom metrics and four custom
 * attributes for the event, and passes them to the Amazon and Firebase senders; Facebook only
 * receives events whose names contain "Seg_". Nearly every value is read from static game state
 * (Global, GameManager, CitySelectionState and others) at the moment of the call, so callers must
 * set those statics before firing the event. Awake also derives numeric tracker parts from the
 * device identifier and applies the system language to the localization settings.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Amazon.MobileAnalytics;
using Facebook.Unity;
using Firebase.Analytics;
using Amazon.MobileAnalytics.MobileAnalyticsManager;
using System.Linq;
using System.Text;
using System.IO;


public class AnalyticsManager : MonoBehaviour {
	/// <summary>
	/// Each flag gates one sender: this one is checked in SendAnalyticsEventForAmazon, the Facebook
	/// flag in both Facebook methods, and the Firebase flag in SendFirebaseEvent. They are static,
	/// so they apply to every instance.
	/// </summary>
	public static bool enableAmazonAnalytics=true;
	public static bool enableFlurryAnalytics=false;
	public static bool enableFacebookAnalytics=true;
	public static bool enableAppsflyerAnalytics=false;
	public static bool enableFirebaseAnalytics=true;

    /// <summary>
    /// Zero-based city index for challenge_bought_in; it is sent with one added, and it replaces
    /// the current city for that event only.
    /// </summary>
    public static int cityIdForChallengeBoughtIn;

    /// <summary>
    /// Set by the first Awake and kept for the life of the app.
    /// </summary>
    public static AnalyticsManager instance;

    /// <summary>
    /// Holds "click" until Savecsv stores the full CSV path here; MailTo passes whatever this
    /// holds.
    /// </summary>
    public static string pathformail = "click";

    /// <summary>
    /// Exact names compared against Application.systemLanguage in ResettingLanguage; a match is
    /// used unchanged as the Localization language.
    /// </summary>
    string[] totalLanguages = { "English", "Chinese", "German", "Spanish", "French", "Indonesian", "Italian", "Japanese", "Korean", "Portuguese", "Russian", "Arabic" };
    Dictionary<string, string> paramDict = new Dictionary<string, string>();
	Dictionary<string, string> paramDictFlurry = new Dictionary<string, string> ();
	/// <summary>
	/// Reassigned with a new dictionary on every Facebook call, so no keys carry over between
	/// events.
	/// </summary>
	Dictionary<string, object> paramForFB= new Dictionary<string, object>();

    [HideInInspector]
    public string eventFired;
    CustomEvent[] customEvent = new CustomEvent[171];
    /// <summary>
    /// Attempt count for the current level within its city. In challenge mode (challenge unlocked
    /// and enabled for the city, and the play button not clicked), it uses the challenge level
    /// number and the city's challenge-level total; otherwise it uses the normal level number and
    /// level total. Subtracting cityID × total turns a global level number into an index into the
    /// city's array: for cityID 2, 40 levels per city and levelNumber 85, the index is 85 − 80 = 5.
    /// </summary>
    int attemptCount
    {
        get
        {
			if (Global.isChallangeUnlocked [Global.cityID] && Global.isChallengeEnabled [Global.cityID] && !CitySelectionState.isPlayButtonClicked) {
				return Global.levelAttemptCountPerCity [Global.cityID] [GameManager.challangeLevelNumber - (Global.cityID * Global.totalChallengeLevelsPerCity [Global.cityID])];
			} else {
				return Global.levelAttemptCountPerCity [Global.cityID] [GameManager.levelNumber - (Global.cityID * Global.totalLevelsPerCity [Global.cityID])];
			}
        }
    }

    /// <summary>
    /// Classifies the outcome for level_attempt and challenge_level_attempt from
    /// LevelResultState.isLevelFailed on the menu system. A failure seen while the result screen is
    /// current is LevelFailed. A failure seen in any other state, including the pause menu, is
    /// LevelAbandoned. No failure flag gives LevelCleared.
    /// </summary>
    string attemptResult
    {
        get
        {
			if (MenuSystem.instance.GetComponent<LevelResultState> ().isLevelFailed)
            {
                if (MenuSystem.instance.CurrentStateID == StateID.LevelResultState)
                {
                    return "LevelFailed";
                }
                else if (MenuSystem.instance.CurrentStateID == StateID.PauseMenuState)
                {
                    return "LevelAbandoned";
                }
				else
				{
					return "LevelAbandoned";
				}
            }
            else
                return "LevelCleared";
        }
    }

	/// <summary>
	/// Appended to Application.persistentDataPath to form the CSV location.
	/// </summary>
	string filePath = "/Saved_data.csv";
	/// <summary>
	/// Values are joined with this separator and no quoting, so a value that contains a comma adds
	/// a column when the file is read back.
	/// </summary>
	string delimiter = ",";
	/// <summary>
	/// The first instance becomes the shared instance, survives scene loads and applies the system
	/// language. CalculateTrackerID runs for every instance, including later duplicates, but it
	/// does nothing once the first tracker part is non-zero.
	/// </summary>
	void Awake()
	{
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad (this);
            ResettingLanguage();

		}
		CalculateTrackerID ();
	}


	#region SEND ANALYTICS EVENT
	/// <summary>
	/// Entry point for every event. It clamps Global.levelNoForAnalytics and Global.levelNumber
	/// into 1..40 before any sender reads them, so 0 becomes 1 and 55 becomes 40. The shared
	/// globals themselves are changed, so the clamped values stay in place after the call.
	/// </summary>
	public void SendAnalyticsEvent(AnalyticsEventName eventName)
	{
		if(Global.levelNoForAnalytics> 40)
		{
			Global.levelNoForAnalytics = 40;
		}
		if(Global.levelNoForAnalytics <= 0)
		{
			Global.levelNoForAnalytics = 1;
		}
        if(Global.levelNumber <=0)
        {
            Global.levelNumber = 1;
        }
        if(Global.levelNumber >40)
        {
            Global.levelNumber = 40;
        }
        // A null SKU or currency code is replaced by the text "null", so the IAP attribute slots
        // never hold null; each attribute is later passed through ToString().
        if(InAppPurchaseScript.productSKU == null)
        {
            InAppPurchaseScript.productSKU="null";
        }
        if (Global.IAPCurrencyCode == null)
        {
            Global.IAPCurrencyCode = "null";
        }
        // The device model stored here is sent as device_make by all three senders.
        FacebookAnalytics.playerStatus = SystemInfo.deviceModel;

			UnityEngine.Debug.LogError ("*** EVENT NAME :::" + eventName);

			// Amazon and Firebase receive the per-event custom values, while the Facebook method
			// uses fixed placeholders and filters by name itself. Each sender catches its own
			// exceptions, so a failure in the first does not stop the second.
			SendAnalyticsEventForAmazonAndFirebase (eventName);
			SendAnalyticsEventForFacebook (eventName);
	}
	#endregion

	/// <summary>
	/// Turns the digits of the device identifier into up to four doubles stored in
	/// Global.udidForAmazonaPart1..4, which app_launch sends as its metrics. It only runs while
	/// part 1 is still 0, so a value stored earlier is reused.
	/// </summary>
	public void CalculateTrackerID()
	{
		if(Global.udidForAmazonaPart1 == 0)
		{
			string uniqueID = null;
			// Keeps only the decimal digits of the identifier and drops letters and dashes.
			uniqueID = new string(SystemInfo.deviceUniqueIdentifier.ToCharArray().Where(c => Char.IsDigit(c)).ToArray());
			
			// Inserts a '|' after every 8 digits; each insert shifts later positions by one, hence
			// the + i. With 19 digits there are 2 full parts, so separators go at 8 and 17, giving
			// 12345678|90123456|789. With exactly 16 digits the second index is 17, which equals
			// the new length, so no trailing separator is added.
			int partLenght = 8;
			int totalParts = uniqueID.Length / partLenght;
			for (int i = 0; i < totalParts; i++)
			{
				var currentIndex = partLenght * (i + 1) + i;
				if (currentIndex < uniqueID.Length)
				{
					uniqueID = uniqueID.Insert(currentIndex, "|");
				}
			}
			
			// Each part is parsed as a double. Parts beyond the fourth are parsed but not stored,
			// and with fewer than four parts the remaining globals keep their earlier values.
			var parts = uniqueID.Split('|');
			
			for (int i = 0; i < parts.Length; i++)
			{
				var number = Double.Parse(parts[i]);
				switch (i)
				{
					case 0:
					Global.udidForAmazonaPart1 = number;
					break;
					case 1:
					Global.udidForAmazonaPart2 = number;
					break;
					case 2:
					Global.udidForAmazonaPart3 = number;
					break;
					case 3:
					Global.udidForAmazonaPart4 = number;
					break;
					default:
					break;
				}
			}
		}
	}
	/// <summary>
	/// Builds one CSV row of eleven columns: the event name, then up to ten values taken from s, a
	/// ';'-separated list of key:value pairs. Only the text between the first and second ':' of
	/// each pair is kept, so "city:3;level:7" gives eventName, 3, 7 and eight empty columns.
	/// </summary>
	public void localDBStringFormator(string eventName, string s)
	{
		//split by ';' then by ':'		

		string [] currentLine = new string[11];
		// Unused columns are empty strings, so the joined line always has eleven fields.
		for (int i = 0; i < currentLine.Length; i++) {
			currentLine [i] = string.Empty;
		}
		currentLine [0] = eventName;
		var split = s.Split (';');

		for (int i = 0; i < split.Length; i++) {
			currentLine [i + 1] = split [i].Split (':') [1];	
		}

		Savecsv(currentLine);
	}
	/// <summary>
	/// Writes the row as one comma-joined line to the CSV file, appending when the file exists and
	/// creating it otherwise. It then records the full path in pathformail for MailTo.
	/// </summary>
	private void Savecsv(string[] currentLine){

        StringBuilder csvFile;
        if (System.IO.File.Exists(Application.persistentDataPath + filePath))
        {
            csvFile = new StringBuilder();
            csvFile.AppendLine(string.Join(delimiter, currentLine));
            System.IO.File.AppendAllText(Application.persistentDataPath + filePath, csvFile.ToString());
        }
        else
        {
            csvFile = new StringBuilder();
            csvFile.AppendLine(string.Join(delimiter, currentLine));
            System.IO.File.WriteAllText(Application.persistentDataPath + filePath, csvFile.ToString());
        }
        pathformail = Application.persistentDataPath + filePath;
	}
	/// <summary>
	/// Calls a static sendMail method on a native Android class, passing a subject, a recipient, a
	/// title and the path in pathformail. Until Savecsv has run, that path is still "click".
	/// AndroidJavaClass needs the Android player.
	/// </summary>
	public void MailTo()
	{
		AndroidJavaClass jc = new AndroidJavaClass ("com.solvalor.android.AndroidNative");
		jc.CallStatic ("sendMail","Subject to send","analytics.team@mail.example","LDData",pathformail);
	}

    /// <summary>
    /// Applies the device language to Localization and SettingScript only when the device is not
    /// set to English. Localization.language is set only when the device language differs from
    /// Global.SystemOldlanguage or none is stored; on later calls with the same device language,
    /// only the enum mapping below runs.
    /// </summary>
    public void ResettingLanguage()
    {
        string systemNativeLanguage = Application.systemLanguage.ToString();
        if (systemNativeLanguage != "English")
        {
            // NOW THE LANGUAGE IS DETECTED IS NOT ENGLISH
            if (systemNativeLanguage != Global.SystemOldlanguage|| Global.SystemOldlanguage == null)
            {
                Global.SystemOldlanguage = systemNativeLanguage;
                // Names in totalLanguages are used as they are. Unity's ChineseTraditional and
                // ChineseSimplified map to Chinese, and the other Arabic spellings map to Arabic.
                // Any other language is recorded in SystemOldlanguage but leaves the earlier
                // selection in place.
                if (totalLanguages.Contains(systemNativeLanguage))
                {
                    Global.oldLanguageSelected = systemNativeLanguage;
                    Localization.language = systemNativeLanguage;

                }
                else if (systemNativeLanguage == "ChineseTraditional" || systemNativeLanguage == "ChineseSimplified")
                {
                    Global.oldLanguageSelected = "Chinese";
                    Localization.language = "Chinese";

                }
                else if (systemNativeLanguage == SystemLanguage.Arabic.ToString() || systemNativeLanguage == "cibarA" || systemNativeLanguage.Contains("عربى"))
                {
                    Global.oldLanguageSelected = "Arabic";
                    Localization.language = "Arabic";

                }
            }

            // Maps the stored language name to the Languages enum used by the settings. A name not
            // listed leaves SettingScript.languageSelected unchanged. setlanguageOnce is set only
            // on this non-English path.
            switch (Global.oldLanguageSelected)
            {
                case "English":
                    SettingScript.languageSelected = Languages.ENGLISH;
                    break;
                case "Chinese":
                    SettingScript.languageSelected = Languages.CHINESE;
                    break;

                case "German":
                    SettingScript.languageSelected
                     = Languages.GERMAN;
                    break;
                case "Spanish":
                    SettingScript.languageSelected
                     = Languages.SPANISH;
                    break;
                case "French":
                    SettingScript.languageSelected
                     = Languages.FRENCH;
                    break;
                case "Indonesian":
                    SettingScript.languageSelected
                     = Languages.INDONESIAN;
                    break;

                case "Italian":
                    SettingScript.languageSelected
                     = Languages.ITALIAN;
                    break;
                case "Japanese":
                    SettingScript.languageSelected
                     = Languages.JAPANESE;
                    break;
                case "Korean":
                    SettingScript.languageSelected
                     = Languages.KOREAN;
                    break;
                case "Portuguese":
                    SettingScript.languageSelected
                     = Languages.PORTUGUESE;
                    break;
                case "Russian":
                    SettingScript.languageSelected
                     = Languages.RUSSIAN;
                    break;
                case "Arabic":
                    SettingScript.languageSelected
                     = Languages.ARABIC;
                    break;

            }
            Global.setlanguageOnce = true;
        }
    }
    #region PER PLATFORM EVENT TRACKING
    /// <summary>
    /// Collects event-specific values into four metric slots and four attribute slots, then passes
    /// them, with a city number and a level number, to the Amazon and Firebase senders. Any
    /// exception here, such as a failed double.Parse of the SKU values, is logged and neither
    /// sender is called.
    /// </summary>
    public void SendAnalyticsEventForAmazonAndFirebase(AnalyticsEventName eventName)
	{
		try
		{
		List<double> _metricValues=new List<double>();
		List<string> _attribValues=new List<string>();
		// Cities are sent 1-based, so Global.cityID 0 goes out as 1. The level defaults to the
		// clamped levelNoForAnalytics; challenge events and a few others replace one or both
		// values.
		int _currentCityID=(Global.cityID+1);
		int _currentLevelNo=Global.levelNoForAnalytics;

            // Exactly four slots are created, with defaults 0 and "null". SendFirebaseEvent reads
            // indexes 0 to 3 directly, so cases must only write into these indexes and never
            // shrink the lists.
            for (int i = 0; i < 4; i++)
            {
                _metricValues.Add(0);
                _attribValues.Add("null");
            }
            switch (eventName)
			{
			case AnalyticsEventName.currency_sunk:
                    _metricValues[0] = Global.gcSunkDouble;
                    _metricValues[1] = Global.pcSunkDouble;
                    _attribValues[0] = Global.sinkType;
                    _attribValues[1] = Global.upgradeName;
                    _attribValues[2] = (Global.itemCurrentUpgradeLevel).ToString();

                    UnityEngine.Debug.LogError("*****************************");
                    UnityEngine.Debug.LogError("SUNK :" + Global.upgradeName+"::::::::::"+( Global.itemCurrentUpgradeLevel));
				break;
			case AnalyticsEventName.currency_sourced:
					_metricValues[0] = Global.gcSourcedDouble;//in double
					_metricValues[1] = Global.pcSourcedDouble;//in double
				UnityEngine.Debug.LogError("EVENT TYPE :"+Global.sourceType);
				UnityEngine.Debug.LogError("******************");
					_attribValues[0] = Global.sourceType;//curruncy type("GC","PC")
					_attribValues[1] = Global.sourceName;// source type
					_attribValues[2] = Global.pitchID;
					_attribValues[3] = Global.offerID;
				break;
			// Reports the city stored in cityIdForChallengeBoughtIn rather than the current city,
			// so the caller must set that static first.
			case AnalyticsEventName.challenge_bought_in:
					_metricValues[0] = (cityIdForChallengeBoughtIn+1);
					_attribValues[0] = Global.isSeasonalEventBoughtIn.ToString();
				_currentCityID=cityIdForChallengeBoughtIn+1;
                _currentLevelNo = Global.challangeLevelNumber;
				break;
			case AnalyticsEventName.challenge_completed:
				_metricValues[0] = (Global.cityIDForEnableChallenge+1);
				_metricValues[1] = CitySelectionState.timeFromChallengeUnlockedForAnalytic;
				_metricValues[2] = Global.challengeCoinRewarded[Global.cityID];
				_metricValues[3] = Global.challengeGemRewarded[Global.cityID];
				_currentCityID=Global.cityIDForEnableChallenge+1;
                _currentLevelNo = Global.challangeLevelNumber;
				break;
			case AnalyticsEventName.challenge_level_attempt:
				_metricValues[0] =(Global.cityIDForEnableChallenge+1);
				_metricValues[1] = CitySelectionState.timeFromChallengeUnlockedForAnalytic;
				_metricValues[2] = attemptCount;
				_attribValues[0] =attemptResult;
				_attribValues[1] = Global.challangeLevelNumber.ToString();
				_currentCityID= Global.cityIDForEnableChallenge+1;
                _currentLevelNo = Global.challangeLevelNumber;
				break;
			// Recomputes the tracker parts first, which does nothing once part 1 is set, so the
			// parts are filled on the very first launch event.
			case AnalyticsEventName.app_launch:
					CalculateTrackerID();
					_metricValues[0] = Global.udidForAmazonaPart1;
					_metricValues[1] = Global.udidForAmazonaPart2;
					_metricValues[2] = Global.udidForAmazonaPart3;
					_metricValues[3] = Global.udidForAmazonaPart4;
					_attribValues[0] = Global.launchSource;// way by which app was launched
					_attribValues[1] = Global.notificationType;// type of notification sent
				_attribValues[2] = Application.installerName;
				_attribValues[3] = AESEncryption.isModPlayer.ToString();
				break;
			case AnalyticsEventName.level_attempt:
					_metricValues[0] =(Global.cityID+1);
					_metricValues[1] = Global.levelNumber;
					_metricValues[2] = Global.gcSourcedDouble;
					_metricValues[3] = Global.earnedStars;
					_attribValues[0] =attemptResult;
                    _currentLevelNo = Global.levelNumber;
				break;
			case AnalyticsEventName.fb_login:
            case AnalyticsEventName.gplay_login:
            case AnalyticsEventName.gamecenter_login:
                    _attribValues[1] = Global.invokedFromState;
				break;
			case AnalyticsEventName.fb_invitee_join:
            _metricValues[1] = Global.FBFriendsCount;
					break;
			case AnalyticsEventName.fb_invite_send:
					_metricValues[0] = Global.noOfFriendsInvited;
					_metricValues[1] = Global.noOfInvitesUsed;
				break;
			case AnalyticsEventName.store_screen_shown:
					_attribValues[0] =  Global.invokedFromState;
					_attribValues[1] = Global.ctaSource;
					_attribValues[2] = Global.newScreenTab; 
				break;
			case AnalyticsEventName.store_iap_cta_tapped:
					// The SKU values are stored as text; a value that is not a number throws, and
					// the catch below drops the whole event.
					_metricValues[0] =double.Parse( Global.sKUGCValue);
					_metricValues[1] =double.Parse( Global.sKUPCValue);
					_attribValues[0] = InAppPurchaseScript.productSKU;
					break;
			case AnalyticsEventName.food_truck_festival_enabled:
					// Acquisition source and medium are joined with '|' into a single attribute.
					_attribValues[0] = AndroidNative.instance.acquisitionSource + "|" + AndroidNative.instance.medium;
					
					break;
			case AnalyticsEventName.exp_register_player:
					_attribValues[0] = Global.experimentID;
					_attribValues[1] = Global.bucketID;
				break;
			case AnalyticsEventName.pitch_action_taken:
					_attribValues[0] = Global.pitchID;
					_attribValues[1] = Global.pitchResult;
					_attribValues[2] =  Global.offerID;
					_attribValues[3] =  Global.skuOfProduct;
				break;
			case AnalyticsEventName.iap_gp_transaction_initated:
			case AnalyticsEventName.iap_gp_transaction_succesful:
			case AnalyticsEventName.iap_gp_transaction_failed:
			case AnalyticsEventName.iap_gp_double_verification_initiated:
			case AnalyticsEventName.iap_gp_double_verification_succesful:
			case AnalyticsEventName.iap_gp_double_verification_failed:
					_attribValues[0] = InAppPurchaseScript.productSKU;
					_attribValues[1] = Application.installerName;
					_attribValues[2] = Global.IAPCurrencyCode;
				break;

				case AnalyticsEventName.android_write_permission_dismissed:
					_metricValues[0] = ServerDataHandler.gameSession;
					_attribValues[0] = "WRITE_EXTERNAL_STORAGE";
					 _attribValues[1] = Global.writePermissionStatus;
				break; 
				case AnalyticsEventName.incent_video_playback_finished:
				case AnalyticsEventName.incent_install_offerwall_opened:
					 _attribValues[0] = Global.sourceName;
					_attribValues[1] = Global.placementName;
				break;
				case AnalyticsEventName.conflict_resolution_gamesave_selected:
					_metricValues[0] = Global.NumberOfTimesErrorPopUpShown;
					_attribValues[0] = GoogleCloudSave.conflictDataOptionChosen;
				break;
			case AnalyticsEventName.party_bus_screen_shown:
				_metricValues[3] = Global.partyBusLevel;
				_attribValues[0] = Global.sourceName;
				_attribValues[1] = Global.partyBusStatus;
				break;
			case AnalyticsEventName.party_bus_funded:
				// 1. Total no. of times bus has been funded .... Global.noOfPartyBusFunded
				// 2. Total coins offered ....CoinToGemConverter.instance.coinsRequired
				// 3. Total gems offered ....CoinToGemConverter.instance.gemsRequired
				_metricValues[0] = Global.noOfPartyBusFunded;
				_metricValues[1] = CoinToGemConverter.instance.coinsRequired;
				_metricValues[2] = CoinToGemConverter.instance.gemsRequired;
				_metricValues[3] = Global.partyBusLevel;
				break;
			case AnalyticsEventName.party_bus_reward_claimed:
				// 1. Total no. of times bus reward has been claimed .... Global.noOfPartyBusRewared
				// 2. Total coins got.... CoinToGemConverter.instance.coinsOffered
				// 3. Total gems got....CoinToGemConverter.instance.gemsOffered
				_metricValues[0] = Global.noOfPartyBusRewared;
				_metricValues[1] = CoinToGemConverter.instance.coinsOffered;
				_metricValues[2] = CoinToGemConverter.instance.gemsOffered;
				_metricValues[3] = Global.partyBusLevel;
				_attribValues[0] = CoinToGemConverter.instance.coinsRequired.ToString();
				_attribValues[1] = CoinToGemConverter.instance.gemsRequired.ToString();
				_attribValues[2] = CoinToGemConverter.timeInMinForAnalytic.ToString();
				break;
				case AnalyticsEventName.mission_cleared:
				_attribValues[0] =Global.missionName;
				_attribValues[1] = Global.missionID.ToString();
			    break;
				case AnalyticsEventName.achievement_cleared:
				_attribValues[0] = Global.achievementName;
				_attribValues[1] = Global.achievementID.ToString();
			    break;
			case AnalyticsEventName.special_item_purchased:
			case AnalyticsEventName.special_item_sold:
				// When the play button has not been clicked, the item event is reported against
				// the challenge level, and attribute 1 is "True" in that case.
				if(!CitySelectionState.isPlayButtonClicked)
				{
					_currentLevelNo = Global.challangeLevelNumber;
				}
				_attribValues[0] = (!CitySelectionState.isPlayButtonClicked).ToString();
				break;
			default:
				break;
			}
		// Both senders receive the same lists: Amazon iterates them by count, Firebase reads them
		// by fixed index.
		SendAnalyticsEventForAmazon(eventName,_currentCityID,_currentLevelNo, _metricValues, _attribValues);
		SendFirebaseEvent(eventName,_currentCityID,_currentLevelNo, _metricValues, _attribValues);
			}
		catch(Exception e)
		{
			UnityEngine.Debug.LogError("Analytics Call Exception:"+e.Message);
		}
	}

    /// <summary>
    /// Builds an Amazon Mobile Analytics CustomEvent named after the enum value, adds the shared
    /// player-state fields, then adds custom_metric_1..n and custom_attrib_1..n from the lists (n
    /// is 4 as called here), and hands it to AWSAnalytics. It returns without sending when the flag
    /// is off or the client is not initialized. fbid is always the text "null" here.
    /// </summary>
    void SendAnalyticsEventForAmazon(AnalyticsEventName eventName, int cityID, int levelNo, List<double> _metricValues, List<string> _attribValues)
    {
        try
        {
            if(enableAmazonAnalytics)
            {
                if (!AWSAnalytics.isAmazonInitialized)
                {
                    return;
                }
                CustomEvent customEvent = null;
                customEvent = new CustomEvent(eventName.ToString());
                customEvent.AddAttribute("udid", SystemInfo.deviceUniqueIdentifier.ToString());
                customEvent.AddAttribute("fbid", "null");
                customEvent.AddMetric("content_city_number", cityID);
				customEvent.AddMetric("content_level_number", levelNo);
				customEvent.AddMetric("player_level", PlayerExperience.PL);
                customEvent.AddMetric("achievement_count", Global.achievementCompletedCount);
                customEvent.AddMetric("mission_count", Global.missionCompletedCount);
                customEvent.AddMetric("wallet_balance_gc", GameManager.TC);
                customEvent.AddMetric("wallet_balance_pc", GameManager.TG);
                customEvent.AddMetric("days_retained", DailyRewardSystem.GetDaysRetainedDouble());
                customEvent.AddMetric("session_count", Global.SessionCount);
                // lifetime_seconds adds the stored lifetime session time to the time since startup
                // and truncates to int; current_session_seconds uses the time since startup alone.
                customEvent.AddMetric("lifetime_seconds", ((int)(Global.LifeTimeSessionTime + Time.realtimeSinceStartup)));
                customEvent.AddMetric("current_session_seconds", (int)Time.realtimeSinceStartup);
                customEvent.AddMetric("total_friend_count", Global.FBFriendsCount);
                customEvent.AddMetric("monetized_gc", Global.monetizedGCCollection);
                customEvent.AddMetric("monetized_pc", Global.monetizedPCCollection);
                customEvent.AddAttribute("device_make",FacebookAnalytics.playerStatus);

                // Names are 1-based while list indexes are 0-based, so slot 0 is sent as
                // custom_metric_1.
                for (int i = 1; i <= _metricValues.Count; i++)
                {
                    customEvent.AddMetric("custom_metric_" + i, _metricValues[i - 1]);
                }
                for (int i = 1; i <= _attribValues.Count; i++)
                {
                    customEvent.AddAttribute("custom_attrib_" + i, _attribValues[i - 1].ToString());
                }
                AWSAnalytics.instance.SendAmazonEvent(customEvent);
            }

        }
        catch (Exception e)
        {
            Debug.Log("Amazon analytics Exception:\t" + e.Message);
        }
	}

	/// <summary>
	/// Sends only events whose names contain "Seg_", and only after the Facebook SDK is
	/// initialized. It uses the same field names as the other senders, but every value is a string
	/// and the custom fields are fixed at "0" and "null", because no per-event values reach this
	/// method. Unlike Amazon and Firebase, content_city_number here is the 0-based Global.cityID
	/// and fbid is FacebookManager.userId.
	/// </summary>
	public void SendAnalyticsEventForFacebook(AnalyticsEventName eventName)
	{
		try{
			if(enableFacebookAnalytics)
			{	
                if (!FB.IsInitialized||!eventName.ToString().Contains("Seg_"))
                {
                    return;
                }
                paramForFB = new Dictionary<string, object>();
				paramForFB["udid"] = SystemInfo.deviceUniqueIdentifier.ToString();
				paramForFB["fbid"] = FacebookManager.userId;
				paramForFB["content_city_number"] =Global.cityID.ToString() ;
				paramForFB["content_level_number"] = Global.levelNoForAnalytics.ToString();
				paramForFB["player_level"] = PlayerExperience.PL.ToString();
				paramForFB["achievement_count"] = Global.achievementCompletedCount.ToString();
				paramForFB["mission_count"] =  Global.missionCompletedCount.ToString();
				paramForFB["wallet_balance_gc"] =GameManager.TC.ToString();
				paramForFB["wallet_balance_pc"] =GameManager.TG.ToString();
				paramForFB["days_retained"] =DailyRewardSystem.GetDaysRetainedDouble().ToString();
				paramForFB["session_count"] =Global.SessionCount.ToString();
				paramForFB["lifetime_seconds"] = ((int)(Global.LifeTimeSessionTime + Time.realtimeSinceStartup)).ToString();
				paramForFB["current_session_seconds"] =((int)Time.realtimeSinceStartup).ToString();
				paramForFB["total_friend_count"] =Global.FBFriendsCount.ToString();
				paramForFB["monetized_gc"] =Global.monetizedGCCollection.ToString();
				paramForFB["monetized_pc"] =Global.monetizedPCCollection.ToString();
				paramForFB["device_make"] =FacebookAnalytics.playerStatus;

				paramForFB["custom_metric_1"] ="0";
				paramForFB["custom_metric_2"] ="0";
				paramForFB["custom_metric_3"] ="0";
				paramForFB["custom_metric_4"] ="0";
			
				paramForFB["custom_attrib_1"] = "null";
				paramForFB["custom_attrib_2"] = "null";
				paramForFB["custom_attrib_3"] = "null";
				paramForFB["custom_attrib_4"] = "null";

				// The null second argument means no value-to-sum is sent with the event.
				FB.LogAppEvent(eventName.ToString(), null,paramForFB);
			}

		}
		catch(Exception e)
		{
			Debug.LogError("Facebook analytics Exception:\t"+e.Message);
		}
	}

	#region  firebase

	/// <summary>
	/// Logs the event to Firebase with 25 string parameters: the shared player-state fields, then
	/// the four metrics and four attributes by fixed index, so both lists must hold at least four
	/// items. It refreshes device_make itself, and returns when the flag is off or Firebase is not
	/// initialized.
	/// </summary>
	void SendFirebaseEvent(AnalyticsEventName eventName, int cityID, int levelNo, List<double>  _metricValues, List<string>  _attribValues)
	{
		try{
			FacebookAnalytics.playerStatus= SystemInfo.deviceModel;
			if(enableFirebaseAnalytics){
            if (!FirebaseAnalyticsEvents.isFirebaseInitialized)
            {
                return;
            }
            FirebaseAnalytics.LogEvent(eventName.ToString(), 
					new Parameter("udid", SystemInfo.deviceUniqueIdentifier.ToString()),
					new Parameter("fbid", "null"),
					new Parameter("content_city_number", cityID.ToString()),
						new Parameter("content_level_number",  levelNo.ToString()),
						new Parameter("player_level", PlayerExperience.PL.ToString()),
						new Parameter("achievement_count",  Global.achievementCompletedCount.ToString()),
						new Parameter("mission_count",Global.missionCompletedCount.ToString()),
						new Parameter("wallet_balance_gc", GameManager.TC.ToString()),
						new Parameter("wallet_balance_pc", GameManager.TG.ToString()),
						new Parameter("days_retained", DailyRewardSystem.GetDaysRetainedDouble().ToString()),
						new Parameter("session_count", Global.SessionCount.ToString()),
						new Parameter("lifetime_seconds", ((int)(Global.LifeTimeSessionTime + Time.realtimeSinceStartup)).ToString()),
						new Parameter("current_session_seconds",((int)Time.realtimeSinceStartup).ToString()),
						new Parameter("total_friend_count", Global.FBFriendsCount.ToString()),
						new Parameter("monetized_gc", Global.monetizedGCCollection.ToString()),
						new Parameter("monetized_pc", Global.monetizedPCCollection.ToString()),
						new Parameter("device_make", FacebookAnalytics.playerStatus),
						new Parameter("custom_metric_1",_metricValues[0].ToString()),
						new Parameter("custom_metric_2", _metricValues[1].ToString()),
						new Parameter("custom_metric_3",_metricValues[2].ToString()),
						new Parameter("custom_metric_4", _metricValues[3].ToString()),
						new Parameter("custom_attrib_1", _attribValues[0].ToString()),
						new Parameter("custom_attrib_2", _attribValues[1].ToString()),
						new Parameter("custom_attrib_3", _attribValues[2].ToString()),
						new Parameter("custom_attrib_4", _attribValues[3].ToString()));
			}

		}
		catch(Exception e)
		{
			Debug.LogError("Exception FireBase Analytics:  " + e.Message);
		}
	}
	#endregion

    #endregion

    /// <summary>
    /// Logs an ad event to Facebook with a single ad_type parameter. Unlike
    /// SendAnalyticsEventForFacebook, it accepts any event name, applies no "Seg_" filter, adds
    /// none of the shared fields, and has no exception handling of its own.
    /// </summary>
    public void LogFacebookAdEvent(string eventName, string adType)
    {
		Debug.LogError("==> LogFacebookAdEvent  : " + eventName +"\t\tAd type  : "+adType+"\nenableFacebookAnalytics  : " + enableFacebookAnalytics+"\nFB.IsInitialized  : "+FB.IsInitialized);

		if(enableFacebookAnalytics&&FB.IsInitialized)
        {
            paramForFB = new Dictionary<string, object>();
            paramForFB["ad_type"] = adType;
            FB.LogAppEvent(eventName, null, paramForFB);
        }
		
    }
   
	/// <summary>
	/// Each member name is sent as the event name through ToString(), so renaming a member changes
	/// the reported event. Names containing "Seg_" are also forwarded to Facebook. Members without
	/// a case in SendAnalyticsEventForAmazonAndFirebase go out with only the shared fields and the
	/// default custom values.
	/// </summary>
	public enum AnalyticsEventName
	{
		currency_sunk,
		currency_sourced,
		ftue_l1_app_start,
		ftue_l1_level_start,
		ftue_l1_first_prompt ,
		ftue_l1_second_prompt,
		ftue_l1_pasta_placed,
		ftue_l1_sauce_placed ,
		ftue_l1_sauce_cooked,
		ftue_l1_mix_done,
		ftue_l1_served_to_customer ,
		ftue_l1_tip_picked_up,
		ftue_l1_coffee_prompt_shown,
		ftue_l1_coffee_ready ,
		ftue_l1_coffee_served,
		ftue_l1_level1_cleared,
		ftue_l1_achievements_opened ,
		ftue_l1_achievement_reward_claimed,
		ftue_l1_second_level_start ,
		ftue_l1_first_upgrade_prompt1 ,
		ftue_l1_first_upgrade_done,
		ftue_l1_second_level_clear ,
		ftue_l1_second_upgrade_done,
		ftue_l1_white_sauce_pasta_prompt ,
		ftue_l1_whitesaucepasta_done,
		ftue_l2_taponpizzabase_done ,
		ftue_l2_put_some_cheese_done,
		ftue_l2_put_it_in_the_oven_dragStart,
		ftue_l2_put_it_in_the_oven_done ,
		ftue_l2_pizza_baking_done,
		ftue_l2_pizza_serve_to_customer_dragStart ,
		ftue_l2_pizza_serve_to_customer_done,
		ftue_l2_collect_tip_done,
		ftue_l2_start_making_chicken_wings_done ,
		ftue_l2_tap_on_pizzaBase2_done,
		ftue_l2_put_some_cheese2_done,
		ftue_l2_put_it_in_the_oven2_dragStart,
		ftue_l2_put_it_in_the_oven2_done ,
		ftue_l2_pizza_baking2_done,
		ftue_l2_pizza2_drag_to_empty_slot_dragStart ,
		ftue_l2_pizza2_drag_to_empty_slot_done,
		ftue_l2_pizza2_serve_to_customer_dragStart ,
		ftue_l2_pizza2_serve_to_customer_done,
		ftue_l2_tap_on_pizzaBase3_done,
		ftue_l2_put_some_cheese3_done,
		ftue_l2_add_some_tomato_sauce_done,
		ftue_l2_put_it_in_the_oven3_dragStart,
		ftue_l2_put_it_in_the_oven3_done,
		ftue_l2_pizza_baking3_done,
		ftue_l2_pizzaservetocustomer3_done,
		ftue_l1_nonLinear_retry_first_level,
		ftue_L1_nonLinear_go_home_at_level1_end,
		ftue_l1_nonLinear_levelUp,
		ftue_l1_nonLinear_mission,
		ftue_l1_nonLinear_sauce_burnt_prompt_shown,
		ftue_l1_nonLinear_sauce_burnt_completed,
		ftue_l2_nonLinear_pizzaBurned,
		daily_reward_shown,
		missions_and_achievements_shown,
		upgrade_screen_shown,
		settings_screen_shown,
		location_stat_screen_shown,
		exterior_upgrade_screen_shown,
		exterior_upgrade_item_selected,
		store_screen_shown,
		store_iap_cta_tapped,
		incent_video_playback_finished,
		incent_install_offerwall_opened,
		app_launch,
		level_attempt,
		fb_login,
		gplay_login,
		gamecenter_login,
		fb_invite_send,
		fb_invitee_join,
		achievement_cleared,
		mission_cleared,
		challenge_completed,
		challenge_level_attempt,
		challenge_bought_in,
		food_truck_festival_enabled,
		Seg_challenge_eligible_city1,
		Seg_challenge_eligible_city2,
		Seg_challenge_eligible_city3,
		Seg_challenge_eligible_city4,
		Seg_challenge_eligible_city5,
		Seg_challenge_eligible_city6,
		Seg_challenge_eligible_city7,
		Seg_challenge_eligible_city8,
		Seg_challenge_eligible_city9,
		Seg_challenge_eligible_city10,
		Seg_challenge_eligible_city11,
		Seg_challenge_eligible_city12,
		Seg_challenge_eligible_city13,
		Seg_challenge_eligible_city14,
		Seg_challenge_eligible_city15,
		Seg_city_completed_1,
		Seg_city_completed_2,
		Seg_city_completed_3,
		Seg_city_completed_4,
		Seg_city_completed_5,
		Seg_city_completed_6,
		Seg_city_completed_7,
		Seg_city_completed_8,
		Seg_city_completed_9,
		Seg_city_completed_10,
		Seg_city_completed_11,
		Seg_city_completed_12,
		Seg_city_completed_13,
		Seg_city_completed_14,
		Seg_city_completed_15,
		Seg_deviceType_tablet  ,
		Seg_deviceType_phone,
		Seg_deviceType_unknown,
		Seg_playerType_spender,
		Seg_playerType_repeatSpender,
		Seg_playerType_bigSpender,
		Seg_facebook_loggedIn,
		Seg_facebook_invited,
		Seg_party_bus_unlocked,
		exp_register_player,
		pitch_action_taken, 
		android_write_permission_dismissed,
		iap_gp_transaction_initated,
		iap_gp_transaction_succesful,
		iap_gp_transaction_failed,
		iap_gp_double_verification_initiated,
		iap_gp_double_verification_succesful,
		iap_gp_double_verification_failed,
		ow_engagement_1,
		ow_engagement_2,
		ow_engagement_3,
		conflict_resolution_gamesave_selected,
		not_internet_popup,
		party_bus_ftue_started,
		party_bus_ftue_done,
		party_bus_screen_shown,
		party_bus_funded,
		party_bus_reward_claimed,
		special_item_purchased,
		special_item_sold,
		Seg_retention_d1_passed,
		Seg_retention_d3_passed,
		Seg_retention_d7_passed,
		Seg_retention_d14_passed,
		Seg_retention_d30_passed,
		Seg_retention_d60_passed,
		Seg_retention_d90_passed,
		Seg_retention_d180_passed,
		Seg_retention_d360_passed,
        ad_impression,
        ad_click
	}
}
