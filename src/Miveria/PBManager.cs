using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Miveria.MiniJSON;
using Miveria.Internal;
using Miveria.Internal.Modules.AppData;

namespace Miveria
{
	/// <summary>
	/// The app data read from the backend at login: key ("-1", a restaurant index, or a feature
	/// name such as "properties") to the saved text.
	/// </summary>
	public class PBAppState
	{
		public Dictionary<string, string> entries = new Dictionary<string, string>();
	}

	/// <summary>
	/// The game's link to the Miveria backend, one per app (DontDestroyOnLoad). It logs the player
	/// in (guest by device id, or Facebook), reads the saved app data once per login and applies it
	/// to the device (or asks the player when both differ), and posts every record the game saves,
	/// one key at a time, while saveDataCalled is set.
	/// </summary>
	public class PBManager : MonoBehaviour
	{
		public const string GUID_FORMAT_STRING = "D";
		public const string DEFAULT_DATE_FORMAT = "yyyy-MM-dd HH:mm:ss";
		public const string DEFAULT_BASE_URL = "https://api.miveria.example/";

		public static class OP_STATUS
		{
			public const int SUCCESS = 0;
		}

		public static PBManager instance;
		public static PBUser User;
		public static bool isPBError = false;
		// Set while posts are on their way; callers wait for it to clear.
		public static bool saveDataCalled = false;
		// False until the app data of the logged-in user has been read; set false to read it again.
		public static bool FetchAppData = false;
		public static PBAppState appStateSavedInCloud = new PBAppState();

		public string base_url = DEFAULT_BASE_URL;
		public string app_id = "APP_ID_PLACEHOLDER";
		public string secret_key = "SECRET_KEY_PLACEHOLDER";
		public float notification_poll_interval = 60f;
		public int notification_msg_limit = 100;
		public bool isSceneLoadCalled = false;
		// The global record read from the backend (key "-1" plus "properties").
		public PBGameData pBGameData = new PBGameData();

		// Records waiting to be posted, by key.
		private Dictionary<string, string> allKeyDictionary = new Dictionary<string, string>();
		private bool isLoggedIn = false;
		private bool isConflictShown = false;

		/// <summary>
		/// "guest", "fb", or "null" before the first login on this device.
		/// </summary>
		public static string PreviousPBLoginMode
		{
			get { return PlayerPrefs.GetString("PreviousPBLoginMode", "null"); }
			set { PlayerPrefs.SetString("PreviousPBLoginMode", value); }
		}

		void Awake()
		{
			if (instance != null && instance != this)
			{
				Destroy(gameObject);
				return;
			}
			instance = this;
			DontDestroyOnLoad(gameObject);
		}

		public static string GetDeviceUniqueID()
		{
			return SystemInfo.deviceUniqueIdentifier;
		}

		#region Login

		/// <summary>
		/// Logs User in, reads its app data if not read yet, sends what is waiting, then moves on
		/// from the Splash scene (or gives the Facebook login reward in game).
		/// </summary>
		public IEnumerator CallLogin()
		{
			BaseResponse reply = null;
			isLoggedIn = false;
			// A new login (after Settings' reset too) moves on from the Splash again.
			isSceneLoadCalled = false;
			new AppDataRequest(BaseRequest.REQ_TYPE.HTTP_POST, "user/{0}/{1}/login", User, r => reply = r).Execute();
			yield return new WaitUntil(() => reply != null);
			if (reply.status != OP_STATUS.SUCCESS)
			{
				OnPBError(reply);
				yield break;
			}
			isPBError = false;
			PreviousPBLoginMode = User.mode;
			isConflictShown = false;
			if (!FetchAppData)
			{
				FetchAppData = true;
				yield return StartCoroutine(FetchCloudData());
				if (isPBError)
				{
					// Read again on the retry.
					FetchAppData = false;
					yield break;
				}
			}
			isLoggedIn = true;
			PostAllKeyDictionaryToCloud();

			// The guest profile was only used to carry the device over; its data moves to Facebook.
			if (User.mode == "guest" && FacebookManager.removeDataForGuestProfile)
			{
				ResetDataForGuest();
			}
			else if (SceneManager.GetActiveScene().name == "Splash")
			{
				if (!isSceneLoadCalled)
				{
					isSceneLoadCalled = true;
					ServerDataHandler.instance.LoadNextScene();
				}
			}
			else if (User.mode == "fb" && !isConflictShown)
			{
				FacebookManager.instance.CheckFBLoginReward();
			}
		}

		/// <summary>
		/// Logs in as the given Facebook (or other) profile; a profile the backend does not know yet
		/// starts from this device's data, which is then pushed in full.
		/// </summary>
		public void CheckProfileExists(string mode, string id)
		{
			PBUser user = new PBUser(mode, id);
			new AppDataRequest(BaseRequest.REQ_TYPE.HTTP_GET, "user/{0}/{1}/exists", user, reply =>
			{
				if (reply.status != OP_STATUS.SUCCESS)
				{
					OnPBError(reply);
					return;
				}
				User = user;
				if (!(bool)((Dictionary<string, object>)reply.raw_data)["exists"])
				{
					FetchAppData = true;
					Global.IsAllDataPushedToPB = false;
					if (!Global.listOfKeysToBePushedtoCloud.Contains(-1))
						Global.listOfKeysToBePushedtoCloud.Add(-1);
				}
				StartCoroutine(CallLogin());
			}).Execute();
		}

		public void Logout(PBUser user, Action onDone)
		{
			isLoggedIn = false;
			new AppDataRequest(BaseRequest.REQ_TYPE.HTTP_POST, "user/{0}/{1}/logout", user, reply =>
			{
				if (onDone != null)
					onDone();
			}).Execute();
		}

		void OnPBError(BaseResponse reply)
		{
			isPBError = true;
			Debug.LogError("Miveria error: " + reply.Message);
			if (SceneManager.GetActiveScene().name == "Splash")
				ServerDataHandler.instance.ShowErrorPopUp();
			else if (MenuSystem.instance != null)
				MenuSystem.instance.loadingScreen.SetActive(false);
		}

		#endregion

		#region Reading the cloud data

		/// <summary>
		/// Reads every saved key. With no global record nothing is applied and the device's data
		/// stays. When the device differs from the record the player chooses a side in the sync
		/// popup (on Splash this waits for the choice); otherwise the record is applied.
		/// </summary>
		IEnumerator FetchCloudData()
		{
			BaseResponse reply = null;
			new AppDataRequest(BaseRequest.REQ_TYPE.HTTP_GET, "appdata/{0}/{1}", User, r => reply = r).Execute();
			yield return new WaitUntil(() => reply != null);
			if (reply.status != OP_STATUS.SUCCESS)
			{
				OnPBError(reply);
				yield break;
			}
			appStateSavedInCloud.entries.Clear();
			object appData;
			if (((Dictionary<string, object>)reply.raw_data).TryGetValue("app_data", out appData) && appData != null)
			{
				foreach (KeyValuePair<string, object> kvp in (Dictionary<string, object>)appData)
				{
					appStateSavedInCloud.entries[kvp.Key] = (string)kvp.Value;
					// A record queued before the login is older than the cloud's; the save loop
					// queues the key again from the live data once the cloud side is settled.
					allKeyDictionary.Remove(kvp.Key);
				}
			}
			string json;
			// A grant support wrote for the player ("KEY|json|..."); CustSupport applies it on the
			// level map and then clears it here.
			if (appStateSavedInCloud.entries.TryGetValue("customerSupport", out json))
				Global.FirebaseMessage = json;
			if (!appStateSavedInCloud.entries.TryGetValue("-1", out json))
				yield break;

			pBGameData = JsonUtility.FromJson<PBGameData>(json);
			ParsePropertiesData(pBGameData);
			if (GoogleCloudSave.instance.IsLocalDataDifferent(pBGameData))
			{
				isConflictShown = true;
				if (SceneManager.GetActiveScene().name == "Splash")
				{
					GoogleCloudSave.instance.OnClickApplyCalled = false;
					GoogleCloudSave.instance.SetResetSyncPopUpForPB(pBGameData);
					GoogleCloudSave.instance.resetSyncPopUp.SetActive(true);
					yield return new WaitUntil(() => GoogleCloudSave.instance.OnClickApplyCalled);
				}
				else
				{
					// MenuSystem.OnClickApply applies the side the player picks.
					MenuSystem.instance.SetCloudSyncPopUpUIInCitySelection(pBGameData);
					MenuSystem.instance.resetSyncPopUp.transform.parent.gameObject.SetActive(true);
					MenuSystem.instance.resetSyncPopUp.SetActive(true);
				}
			}
			else
			{
				GoogleCloudSave.instance.WriteCloudPBGameDataToLocal(pBGameData);
				ParseCityData();
				ParseAllDataAfterCheckingConflict();
			}
		}

		/// <summary>
		/// Writes every restaurant record read from the cloud to the device.
		/// </summary>
		public void ParseCityData()
		{
			foreach (KeyValuePair<string, string> entry in appStateSavedInCloud.entries)
			{
				int cityIndex;
				if (!int.TryParse(entry.Key, out cityIndex) || cityIndex < 0)
					continue;
				if (cityIndex < 12)
					GoogleCloudSave.instance.WriteCloudCityDataToLocal(JsonUtility.FromJson<SaveCityForPB>(entry.Value), cityIndex);
				else
					GoogleCloudSave.instance.WriteCloudCityAfterBubbleTeaDataToLocal(JsonUtility.FromJson<SaveCityAfterBubbleTeaForPB>(entry.Value), cityIndex);
			}
		}

		/// <summary>
		/// Writes the feature records read from the cloud (party bus, offers, popups, Space Street,
		/// daily quests) to the device, once the cloud side has been chosen or matches.
		/// </summary>
		public void ParseAllDataAfterCheckingConflict()
		{
			Dictionary<string, object> data = Record("partyBus");
			if (data != null)
			{
				CoinToGemConverter.IsGoingFirstTime = (bool)data["isGoingFirstTime"];
				CoinToGemConverter.IsCoolDownPeriodOn = (bool)data["isCoolDownPeriodOn"];
				CoinToGemConverter.CanClaimConvertedReward = (bool)data["canClaimConvertedReward"];
				CoinToGemConverter.PartiesDay = Convert.ToInt32(data["partiesDay"]);
				Global.noOfPartyBusFunded = Convert.ToInt32(data["noOfPartyBusFunded"]);
				Global.LastPartyStartTime = (string)data["lastPartyStartTime"];
				Global.lastPartyClaimTime = (string)data["lastPartyClaimTime"];
			}
			data = Record("offer");
			if (data != null)
			{
				ChineseNewYearEvent.OfferBuyCounterDuringChineseEvent = Convert.ToInt32(data["offerBuyCounterDuringChineseEvent"]);
				ChineseNewYearEvent.IsChineseEventOfferShownOnce = (bool)data["isChineseEventOfferShownOnce"];
				ChineseNewYearEvent.ChineseOfferEventOverPopupShown = (bool)data["chineseOfferEventOverPopupShown"];
			}
			string json;
			if (appStateSavedInCloud.entries.TryGetValue("regenPopUp", out json))
			{
				CitySelectionState.regenPopUpData = JsonUtility.FromJson<SaveRegenPopUpDatas>(json);
				bool[] shown = CitySelectionState.regenPopUpData.lastLevelPopUpShowedPerCityWithAll3StarComplete;
				for (int i = 0; i < shown.Length && i < Global.lastLevelPopUpShowedPerCityWithAll3StarComplete.Length; i++)
					Global.lastLevelPopUpShowedPerCityWithAll3StarComplete[i] = shown[i];
				Global.SaveCityDetails();
			}
			if (appStateSavedInCloud.entries.TryGetValue("spaceStreet", out json))
			{
				CitySelectionState.spaceStreetData = JsonUtility.FromJson<SpaceStreetData>(json);
				Global.IsSpaceStreetAllLevelsCompleted = CitySelectionState.spaceStreetData.isAllLevelsCompleted;
			}
			if (appStateSavedInCloud.entries.TryGetValue("dailyQuest", out json) && DailyQuestServerHandler.Instance != null)
			{
				ParseDailyQuestData(JsonUtility.FromJson<DailyQuestPBSaveData>(json));
			}
		}

		Dictionary<string, object> Record(string key)
		{
			string json;
			if (!appStateSavedInCloud.entries.TryGetValue(key, out json))
				return null;
			return Json.Deserialize(json) as Dictionary<string, object>;
		}

		/// <summary>
		/// The player properties are kept beside the global record; they fill its analytics fields.
		/// </summary>
		void ParsePropertiesData(PBGameData gameData)
		{
			Dictionary<string, object> data = Record("properties");
			if (data == null)
				return;
			gameData.firstLaunchDate = (string)data["firstLaunchDate"];
			gameData.sessionCount = Convert.ToInt32(data["sessionCount"]);
			gameData.totalChallengesBoughtin = Convert.ToInt32(data["totalChallengesBoughtin"]);
			gameData.challengeCountForAnalytics = Convert.ToInt32(data["challengeCountForAnalytics"]);
			gameData.totalOffersCompleted = Convert.ToInt32(data["totalOffersCompleted"]);
			gameData.statPastaLevel = Convert.ToInt32(data["statPastaLevel"]);
			gameData.totalPartiesStarted = Convert.ToInt32(data["totalPartiesStarted"]);
			gameData.lastPartyStartTime = (string)data["lastPartyStartTime"];
			gameData.lastPartyClaimTime = (string)data["lastPartyClaimTime"];
			gameData.totalUsdSpentOnIap = Convert.ToSingle(data["totalUsdSpentOnIap"]);
			gameData.iapData = JsonUtility.FromJson<IapData>((string)data["iapData"]);
		}

		/// <summary>
		/// Puts the saved quests and their preference values back, so DailyQuestServerHandler
		/// reads these instead of its local file.
		/// </summary>
		void ParseDailyQuestData(DailyQuestPBSaveData saveData)
		{
			DailyQuestServerHandler handler = DailyQuestServerHandler.Instance;
			handler._quest = saveData.m_Quest;
			handler._questdic.Clear();
			for (int i = 0; i < saveData.mKeys.Count; i++)
			{
				string key = saveData.mKeys[i];
				DailyQuestPlayerPrefData value = saveData.mValues[i];
				handler._questdic[key] = value;
				switch (value.mType)
				{
					case e_DailyQuest_PlayerPrefType.intVal:
						PlayerPrefs.SetInt(key, int.Parse(value.str_SavedValue));
						break;
					case e_DailyQuest_PlayerPrefType.StringVal:
						PlayerPrefs.SetString(key, value.str_SavedValue);
						break;
					case e_DailyQuest_PlayerPrefType.BoolVal:
						PlayerPrefsX.SetBool(key, value.str_SavedValue == "True");
						break;
					case e_DailyQuest_PlayerPrefType.floatVal:
						PlayerPrefs.SetFloat(key, float.Parse(value.str_SavedValue));
						break;
				}
			}
			handler.isDataLoadedFromPB = true;
		}

		#endregion

		#region Saving

		/// <summary>
		/// Queues the record of key: "appData" takes the global record (key "-1"), "cityData" the
		/// restaurant record GameData holds for that index. Then sends what is queued.
		/// </summary>
		public void PostAppData(string type, string key)
		{
			if (type == "appData")
				allKeyDictionary[key] = JsonUtility.ToJson(GameData.instance.pBGameData);
			else if (int.Parse(key) < 12)
				allKeyDictionary[key] = JsonUtility.ToJson(GameData.instance.city);
			else
				allKeyDictionary[key] = JsonUtility.ToJson(GameData.instance.saveCityAfterBubbleTeaForPB);
			PostAllKeyDictionaryToCloud();
		}

		/// <summary>
		/// Sends every queued record unless a send is already running (that one picks up new
		/// records) or the player is not logged in yet (they wait for the login).
		/// </summary>
		public void PostAllKeyDictionaryToCloud()
		{
			if (saveDataCalled || !isLoggedIn || allKeyDictionary.Count == 0)
				return;
			saveDataCalled = true;
			StartCoroutine(PostAll());
		}

		IEnumerator PostAll()
		{
			bool failed = false;
			while (allKeyDictionary.Count > 0)
			{
				string key = null;
				foreach (string k in allKeyDictionary.Keys)
				{
					key = k;
					break;
				}
				string value = allKeyDictionary[key];
				BaseResponse reply = null;
				new AppDataRequest(BaseRequest.REQ_TYPE.HTTP_POST, "appdata/{0}/{1}/save", User, r => reply = r)
					.Add("key", key).Add("value", value).Execute();
				yield return new WaitUntil(() => reply != null);
				if (reply.status != OP_STATUS.SUCCESS)
				{
					failed = true;
					isPBError = true;
					break;
				}
				// A newer record queued while this one was on its way stays queued.
				string queued;
				if (allKeyDictionary.TryGetValue(key, out queued) && queued == value)
					allKeyDictionary.Remove(key);
				int cityIndex;
				if (int.TryParse(key, out cityIndex))
					Global.listOfKeysToBePushedtoCloud.Remove(cityIndex);
			}
			if (!failed && Global.listOfKeysToBePushedtoCloud.Count == 0)
				Global.IsAllDataPushedToPB = true;
			Global.SaveCloudSaveList();
			saveDataCalled = false;
		}

		void SaveRecord(string key, Dictionary<string, object> data)
		{
			allKeyDictionary[key] = Json.Serialize(data);
			PostAllKeyDictionaryToCloud();
		}

		public void SavePropertiesData()
		{
			Dictionary<string, object> data = new Dictionary<string, object>();
			data["firstLaunchDate"] = Global.FirstLaunchDate;
			data["sessionCount"] = Global.SessionCount;
			data["totalChallengesBoughtin"] = Global.totalChallengesBoughtin;
			data["challengeCountForAnalytics"] = Global.challengeCountForAnalytics;
			data["totalOffersCompleted"] = Global.totalOffersCompleted;
			data["statPastaLevel"] = Global.statPastaLevel;
			data["totalPartiesStarted"] = Global.totalPartiesStarted;
			data["lastPartyStartTime"] = Global.LastPartyStartTime;
			data["lastPartyClaimTime"] = Global.lastPartyClaimTime;
			data["totalUsdSpentOnIap"] = Global.totalUsdSpentOnIap;
			data["iapData"] = JsonUtility.ToJson(CompleteProject.Purchaser.IapData);
			SaveRecord("properties", data);
		}

		public void SavePartyBusData()
		{
			Dictionary<string, object> data = new Dictionary<string, object>();
			data["isGoingFirstTime"] = CoinToGemConverter.IsGoingFirstTime;
			data["isCoolDownPeriodOn"] = CoinToGemConverter.IsCoolDownPeriodOn;
			data["canClaimConvertedReward"] = CoinToGemConverter.CanClaimConvertedReward;
			data["partiesDay"] = CoinToGemConverter.PartiesDay;
			data["noOfPartyBusFunded"] = Global.noOfPartyBusFunded;
			data["lastPartyStartTime"] = Global.LastPartyStartTime;
			data["lastPartyClaimTime"] = Global.lastPartyClaimTime;
			SaveRecord("partyBus", data);
		}

		public void SaveOfferData()
		{
			Dictionary<string, object> data = new Dictionary<string, object>();
			data["offerBuyCounterDuringChineseEvent"] = ChineseNewYearEvent.OfferBuyCounterDuringChineseEvent;
			data["isChineseEventOfferShownOnce"] = ChineseNewYearEvent.IsChineseEventOfferShownOnce;
			data["chineseOfferEventOverPopupShown"] = ChineseNewYearEvent.ChineseOfferEventOverPopupShown;
			SaveRecord("offer", data);
		}

		public void SaveRegenPopUpData()
		{
			CitySelectionState.regenPopUpData.lastLevelPopUpShowedPerCityWithAll3StarComplete = Global.lastLevelPopUpShowedPerCityWithAll3StarComplete;
			allKeyDictionary["regenPopUp"] = JsonUtility.ToJson(CitySelectionState.regenPopUpData);
			PostAllKeyDictionaryToCloud();
		}

		public void SaveSpaceStreetData()
		{
			CitySelectionState.spaceStreetData.isAllLevelsCompleted = Global.IsSpaceStreetAllLevelsCompleted;
			allKeyDictionary["spaceStreet"] = JsonUtility.ToJson(CitySelectionState.spaceStreetData);
			PostAllKeyDictionaryToCloud();
		}

		public void SaveDailyQuestData(DailyQuestPBSaveData saveData)
		{
			allKeyDictionary["dailyQuest"] = JsonUtility.ToJson(saveData);
			PostAllKeyDictionaryToCloud();
		}

		#endregion

		#region Resets

		/// <summary>
		/// Deletes everything the current user has saved on the backend and drops what was read or
		/// queued.
		/// </summary>
		public void ResetDataCompletely()
		{
			allKeyDictionary.Clear();
			appStateSavedInCloud.entries.Clear();
			if (User != null)
				new AppDataRequest(BaseRequest.REQ_TYPE.HTTP_POST, "appdata/{0}/{1}/clear", User, null).Execute();
		}

		/// <summary>
		/// Deletes the guest profile's data once the player has moved to Facebook, then continues
		/// as the Facebook profile.
		/// </summary>
		public void ResetDataForGuest()
		{
			PBUser guest = new PBUser("guest", GetDeviceUniqueID());
			new AppDataRequest(BaseRequest.REQ_TYPE.HTTP_POST, "appdata/{0}/{1}/clear", guest, reply =>
			{
				FacebookManager.removeDataForGuestProfile = false;
				FetchAppData = false;
				CheckProfileExists("fb", FacebookManager.userId);
			}).Execute();
		}

		public void ClearCustomerSupportData()
		{
			if (User != null)
				new AppDataRequest(BaseRequest.REQ_TYPE.HTTP_POST, "appdata/{0}/{1}/clear", User, null)
					.Add("key", "customerSupport").Execute();
		}

		#endregion
	}
}
