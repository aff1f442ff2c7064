/*
 * Keeps a static per-city table of mission state, fills it from a JSON document, and completes
 * missions when gameplay checks pass. ParsingJsonMissionData appends one MissionUI array per
 * missionDataKey entry, so a city ID indexes the outer list and a zero-based mission number
 * indexes the array. Most checks compare a counter or flag with a mission's targetProgress, mark
 * it unlocked, report it through ReportMissionCleared, reset partial progress, and then persist it
 * with SaveMissions. ClaimMissionReward later marks an unlocked mission claimed and pays its
 * coins. SetDataForMissionsOnSelectingDeviceData reloads the flags for the current city using the
 * same key formats SaveMissions writes.
 */
using System.Collections.Generic;
using UnityEngine;

using MiniJSON;
using System;

public partial class NewMissionManager : MonoBehaviour
{
	/// <summary>
	/// The outer index is the city ID, which equals the key's position in missionDataKey when
	/// parsing starts from an empty list. The inner index is the zero-based mission number. Every
	/// check below changes these entries in place, and because MissionUI is a class, anything
	/// holding an entry sees the change.
	/// </summary>
	public static List<MissionUI[]> _newMissionLIst = new List<MissionUI[]>();

	/// <summary>
	/// Runtime state of one mission. targetProgress, title, description, xp, coins and cheatValue
	/// come from the JSON. isUnlocked, isClaimed and currentProgress change during play and are
	/// what SaveMissions writes. Most completions set currentProgress equal to targetProgress.
	/// </summary>
	[System.Serializable]
	public class MissionUI
	{
		/// <summary>
		/// Taken from Enum.GetValues by the entry's position in its city's JSON list, so the nth
		/// entry gets the nth value in the order that call returns.
		/// </summary>
		public Mission MissionID;
		public bool isUnlocked;
		public bool isClaimed;
		public int currentProgress;
		/// <summary>
		/// Read from the JSON key "cheat value", which is written with a space.
		/// </summary>
		public int cheatValue;
		public int targetProgress;
		public string title;
		public string description;
		public int xp;
		public int coins;
	}

    /// <summary>
    /// Spawn points for the reward coin and XP effects. While onboarding plays, ClaimMissionReward
    /// uses the first element of startMissionPosition instead of the transforms it is passed.
    /// </summary>
    [System.Serializable]
    public class StartMissionPosition_1
    {
        public Transform coin;
        public Transform xp;
    }

	#region CONTROLLER

    	/// <summary>
    	/// One root JSON key per city, in city-ID order. Each key's position becomes its city
    	/// index, for example 7 is "Breakfast_Missions" and 13 is "TapasStreet_Missions". The 15
    	/// entries line up with the 15-slot per-city target tables below.
    	/// </summary>
    	private static string[] missionDataKey =
            { "Missions","Pizza_Missions","Mexican_Missions", "Bakery_Missions", "Sandwich_Missions",
            "AsianCafe_Missions", "BBQ_Missions", "Breakfast_Missions", "Waffle_Missions",
            "Icecream_Missions", "BubbleTea_Missions", "FishAndChips_Missions", "AlpineStreet_Missions", "TapasStreet_Missions", "SpaceStreet_Missions"  };

	/// <summary>
	/// Sets the analytics mission globals and sends mission_cleared for a 1-based mission number.
	/// strSaveData is formatted before any guard runs, so index 7 with title "Serve" always gives
	/// "L1_M007_Serve". After that, a negative index, an empty title or the literal text "null"
	/// returns before the globals are set or the event is sent.
	/// </summary>
	private static void ReportMissionCleared(int index, string name)
	{
		strSaveData = string.Format ("L1_M{0:000}_{1}", index, name);
		if (index < 0) {
			return;
		}
		if (string.IsNullOrEmpty (name)) {
			return;
		}
		if (name == "null") {
			return;
		}
		Global.missionID = index;
        Global.missionName = name;
        AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.mission_cleared);
	}

	/// <summary>
	/// Completes the mission when the caller's timed counter has reached targetProgress. Otherwise
	/// the counter is reset to 0 through the ref parameter. Example: with target 4, a counter of 3
	/// becomes 0 and progress becomes 0; a counter of 4 on a locked mission unlocks it with
	/// progress 4. While the demo level is open nothing runs, including the save.
	/// </summary>
	public static void CheckNumberofItemsServedInTime(int mycityID, Mission mission, ref int timetoserve)
	{
		if (!ServerDataHandler.OpenDemoLevel) {
			if (timetoserve >= _newMissionLIst [mycityID] [(int)mission].targetProgress && !_newMissionLIst [mycityID] [(int)mission].isUnlocked) {
				_newMissionLIst [mycityID] [(int)mission].isUnlocked = true;
				_newMissionLIst [mycityID] [(int)mission].currentProgress = _newMissionLIst [mycityID] [(int)mission].targetProgress;
				// ReportMissionCleared expects a 1-based mission number, hence the + 1.
				ReportMissionCleared ((int)mission + 1, _newMissionLIst [mycityID] [(int)mission].title);
			} else {
				// This else also runs once the mission is already unlocked, because it pairs with
				// the combined condition, so the counter is zeroed on every later call too.
				timetoserve = 0;
			}
			// A locked mission never keeps partial progress here; anything below target drops to
			// 0.
			if (!_newMissionLIst [mycityID] [(int)mission].isUnlocked && _newMissionLIst [mycityID] [(int)mission].currentProgress < _newMissionLIst [mycityID] [(int)mission].targetProgress) {
				_newMissionLIst [mycityID] [(int)mission].currentProgress = 0;
			}
			SaveMissions (mycityID, (int)mission);
		}
	}

	/// <summary>
	/// Mission index per city ID, in the same positions as missionDataKey, with -1 for cities that
	/// have no such mission. Example: city 4 maps to mission index 10, and city 6 maps to index 0.
	/// </summary>
	static int[] arrayForSadCustomerTarget = new int[] { -1, -1, -1, 4, 10, -1, 0, 13, -1, -1, -1, -1, -1, -1, -1 };
	/// <summary>
	/// Acts only when the passed mission is the one mapped for the city. It completes a locked
	/// mission when Global.isCustomerWentSad is false; otherwise a locked mission below target is
	/// reset to 0. SaveMissions runs even when the mission does not match, and then re-writes the
	/// stored values unchanged.
	/// </summary>
	public static void CheckMissionForSadCustomer(int mycityID, Mission mission)		// customer who go sad
	{
		if ((int)mission == arrayForSadCustomerTarget [mycityID]) {
			if (!Global.isCustomerWentSad) {
				if (!_newMissionLIst [mycityID] [(int)mission].isUnlocked) {
					_newMissionLIst [mycityID] [(int)mission].isUnlocked = true;
					_newMissionLIst [mycityID] [(int)mission].currentProgress = _newMissionLIst [mycityID] [(int)mission].targetProgress;
					ReportMissionCleared ((int)mission + 1, _newMissionLIst [mycityID] [(int)mission].title);
				}
			}
			if (_newMissionLIst [mycityID] [(int)mission].currentProgress < _newMissionLIst [mycityID] [(int)mission].targetProgress) {
				if (!_newMissionLIst [mycityID] [(int)mission].isUnlocked) {
					_newMissionLIst [mycityID] [(int)mission].isUnlocked = false;
					_newMissionLIst [mycityID] [(int)mission].currentProgress = 0;
				}
			}
		}
		SaveMissions (mycityID, (int)mission);
	}

	/// <summary>
	/// Only city 7 (Breakfast_Missions) has a mapped mission here, at index 2; every other city
	/// holds -1.
	/// </summary>
	static int[] arrayForServeallCustomerTarget = new int[] { -1, -1, -1, -1, -1, -1, -1, 2, -1, -1, -1, -1, -1, -1, -1 };
	/// <summary>
	/// Same flow as CheckMissionForSadCustomer, except that completion requires
	/// Global.isCustomerLost to be false.
	/// </summary>
	public static void CheckMissionForServeAllCustomerForCity(int mycityID, Mission missionid)  //serve customer without losing before time ends
	{
		if ((int)missionid == arrayForServeallCustomerTarget [mycityID]) {
			if (!Global.isCustomerLost) {
				if (!_newMissionLIst [mycityID] [(int)missionid].isUnlocked) {
					_newMissionLIst [mycityID] [(int)missionid].isUnlocked = true;
					_newMissionLIst [mycityID] [(int)missionid].currentProgress = _newMissionLIst [mycityID] [(int)missionid].targetProgress;
					ReportMissionCleared ((int)missionid + 1, _newMissionLIst [mycityID] [(int)missionid].title);
				}
			} 
			if (_newMissionLIst [mycityID] [(int)missionid].currentProgress < _newMissionLIst [mycityID] [(int)missionid].targetProgress) {
				if (!_newMissionLIst [mycityID] [(int)missionid].isUnlocked) {
					_newMissionLIst [mycityID] [(int)missionid].isUnlocked = false;
					_newMissionLIst [mycityID] [(int)missionid].currentProgress = 0;
				}
			}
		}
		SaveMissions (mycityID, (int)missionid);

	}
	/// <summary>
	/// City 7 maps to mission index 10, the same slot used by arrayForEmptyGrillTarget, so either
	/// of the two checks can complete that mission.
	/// </summary>
	static int[] arrayForEmptyEggpanTarget = new int[] { -1, -1, -1, -1, -1, -1, -1, 10, -1, -1, -1, -1, -1, -1, -1 };
	/// <summary>
	/// Completes the mapped mission when Global.isBreakfastEggPanEmptyFor6Sec is false; otherwise
	/// it follows the same reset-and-save flow as the other table-driven checks.
	/// </summary>
	public static void CheckMissionForEmptyEggPan (int mycityID, Mission missionid)    //Make sure egg pan is empty for X seconds
	{
		if ((int)missionid == arrayForEmptyEggpanTarget [mycityID]) {
			if (!Global.isBreakfastEggPanEmptyFor6Sec) {
				if (!_newMissionLIst [mycityID] [(int)missionid].isUnlocked) {
					_newMissionLIst [mycityID] [(int)missionid].isUnlocked = true;
					_newMissionLIst [mycityID] [(int)missionid].currentProgress = _newMissionLIst [mycityID] [(int)missionid].targetProgress;
					ReportMissionCleared ((int)missionid + 1, _newMissionLIst [mycityID] [(int)missionid].title);
				}
			} 
			if (_newMissionLIst [mycityID] [(int)missionid].currentProgress < _newMissionLIst [mycityID] [(int)missionid].targetProgress) {
				if (!_newMissionLIst [mycityID] [(int)missionid].isUnlocked) {
					_newMissionLIst [mycityID] [(int)missionid].isUnlocked = false;
					_newMissionLIst [mycityID] [(int)missionid].currentProgress = 0;
				}
			}
		}
		SaveMissions (mycityID, (int)missionid);
	}
	static int[] arrayForEmptyGrillTarget = new int[] { -1, -1, -1, -1, -1, -1, -1, 10, -1, -1, -1, -1, -1, -1, -1 };
	/// <summary>
	/// Completes the mapped mission when Global.isGrillEmptyFor5Sec is false. It shares city 7,
	/// index 10 with the egg-pan check.
	/// </summary>
	public static void CheckMissionForEmptyGrill(int mycityID, Mission missionid) //Make sure grill is empty for X seconds
	{
		if ((int)missionid == arrayForEmptyGrillTarget [mycityID]) {
			if (!Global.isGrillEmptyFor5Sec) {
				if (!_newMissionLIst [mycityID] [(int)missionid].isUnlocked) {
					_newMissionLIst [mycityID] [(int)missionid].isUnlocked = true;
					_newMissionLIst [mycityID] [(int)missionid].currentProgress = _newMissionLIst [mycityID] [(int)missionid].targetProgress;
					ReportMissionCleared ((int)missionid + 1, _newMissionLIst [mycityID] [(int)missionid].title);
				}
			} 
			if (_newMissionLIst [mycityID] [(int)missionid].currentProgress < _newMissionLIst [mycityID] [(int)missionid].targetProgress) {
				if (!_newMissionLIst [mycityID] [(int)missionid].isUnlocked) {
					_newMissionLIst [mycityID] [(int)missionid].isUnlocked = false;
					_newMissionLIst [mycityID] [(int)missionid].currentProgress = 0;
				}
			}
		}
		SaveMissions (mycityID, (int)missionid);
	}

	/// <summary>
	/// Counts the pieces of the '|'-separated Global.LevelsPlayedAlpine. Progress is the piece
	/// count minus one, and the mission completes when the pieces exceed 5, or 2 with cheats
	/// enabled. Example: "a|b|c|d|e|f" gives 6 pieces and progress 5, and 6 &gt; 5 completes it;
	/// "a|b|c" gives progress 2 and stays locked without cheats. A null or empty string leaves
	/// progress at 0.
	/// </summary>
	public static void CheckMissionForCustomerForAlpine(int mycityID, Mission missionid)
	{
		bool missionStatus = false;
		int currentProgress = 0;
		if (!string.IsNullOrEmpty (Global.LevelsPlayedAlpine)) {
			string[] arr = Global.LevelsPlayedAlpine.Split ('|');
			currentProgress = arr.Length - 1;
			int levelsCount = 0; 
			if (Global.isCheatEnabled) {
				levelsCount = 2;
			} else {
				levelsCount = 5;
			}
			if (arr.Length > levelsCount) {
				missionStatus = true;
			}
		}

		if (missionStatus && !_newMissionLIst [mycityID] [(int)missionid].isUnlocked) {
			_newMissionLIst [mycityID] [(int)missionid].isUnlocked = true;
			_newMissionLIst [mycityID] [(int)missionid].currentProgress = _newMissionLIst [mycityID] [(int)missionid].targetProgress;
			ReportMissionCleared ((int)missionid + 1, _newMissionLIst [mycityID] [(int)missionid].title);
		}

		if (_newMissionLIst [mycityID] [(int)missionid].currentProgress < _newMissionLIst [mycityID] [(int)missionid].targetProgress) {
			if (!_newMissionLIst [mycityID] [(int)missionid].isUnlocked) {
				_newMissionLIst [mycityID] [(int)missionid].isUnlocked = false;
				// Unlike the other checks, a locked mission here keeps the computed level count
				// instead of being reset to 0.
				_newMissionLIst [mycityID] [(int)missionid].currentProgress = currentProgress;
			}

		}
		SaveMissions (mycityID, (int)missionid);
	}
	/// <summary>
	/// Writes isUnlocked, isClaimed and currentProgress under keys built from 1-based city and
	/// mission numbers. Most cities join the numbers directly: city 2, mission 3 gives
	/// "MissionIsUnlocked34". City 10 puts "_" after the name, so mission 1 gives
	/// "MissionIsUnlocked_112". Cities 13 and 14 put "_" between the numbers, so mission 12 of city
	/// 13 gives "MissionIsUnlocked14_13". SetDataForMissionsOnSelectingDeviceData rebuilds these
	/// same keys, so the two must change together.
	/// </summary>
	public static void SaveMissions(int cityID, int missionId)
	{
        if (cityID == 10)
        {
            PlayerPrefsX.SetBool("MissionIsUnlocked_" + (cityID + 1) + "" + (missionId + 1), _newMissionLIst[cityID][missionId].isUnlocked);
            PlayerPrefsX.SetBool("MissionIsClaimed_" + (cityID + 1) + "" + (missionId + 1), _newMissionLIst[cityID][missionId].isClaimed);
            PlayerPrefs.SetInt("MissionCurrentProgress_" + (cityID + 1) + "" + (missionId + 1), _newMissionLIst[cityID][missionId].currentProgress);
        }
        else if(cityID == 13 || cityID == 14)
        {
            PlayerPrefsX.SetBool("MissionIsUnlocked" + (cityID + 1) + "_" + (missionId + 1), _newMissionLIst[cityID][missionId].isUnlocked);
            PlayerPrefsX.SetBool("MissionIsClaimed" + (cityID + 1) + "_" + (missionId + 1), _newMissionLIst[cityID][missionId].isClaimed);
            PlayerPrefs.SetInt("MissionCurrentProgress" + (cityID + 1) + "_" + (missionId + 1), _newMissionLIst[cityID][missionId].currentProgress);
        }else{
            PlayerPrefsX.SetBool("MissionIsUnlocked" + (cityID + 1) + "" + (missionId + 1), _newMissionLIst[cityID][missionId].isUnlocked);
            PlayerPrefsX.SetBool("MissionIsClaimed" + (cityID + 1) + "" + (missionId + 1), _newMissionLIst[cityID][missionId].isClaimed);
            PlayerPrefs.SetInt("MissionCurrentProgress" + (cityID + 1) + "" + (missionId + 1), _newMissionLIst[cityID][missionId].currentProgress);
        }
	}

	/// <summary>
	/// Makes no check of its own: a locked mission is completed on every call. On a mission that is
	/// already unlocked, it overwrites currentProgress with CurrentProgress, which defaults to 0.
	/// </summary>
	public static void ServeCodsandPotsIn5Seconds(int mycityID, Mission missionid,int CurrentProgress = 0)
	{
		if (!_newMissionLIst [mycityID] [(int)missionid].isUnlocked) {
			_newMissionLIst [mycityID] [(int)missionid].isUnlocked = true;
			_newMissionLIst [mycityID] [(int)missionid].currentProgress = _newMissionLIst [mycityID] [(int)missionid].targetProgress;
			ReportMissionCleared ((int)missionid + 1, _newMissionLIst [mycityID] [(int)missionid].title);
		} else {
			_newMissionLIst [mycityID] [(int)missionid].currentProgress = CurrentProgress;
		}
		SaveMissions (mycityID, (int)missionid);
	}
	#endregion

	/// <summary>
	/// Builds the table from a MiniJSON document whose root object holds one array per
	/// missionDataKey entry. The dictionary indexer is used, so every key must be present. Each
	/// city gets an array sized to its JSON list, and LoadMission runs for that city once its
	/// entries are filled. The list is appended to, so city indices match missionDataKey only when
	/// it starts empty.
	/// </summary>
	public static void ParsingJsonMissionData(string JsnFile)
    {
        MissionDataArray = (Mission[])Enum.GetValues(typeof(Mission));
        Dictionary<string, object> dict = MiniJSON.Json.Deserialize(JsnFile) as Dictionary<string, object>;
		List<object> missionList = new List<object>();

        for (int mission = 0; mission < missionDataKey.Length; mission++)
        {
            if (dict[missionDataKey[mission]] != null)
            {
                missionList = dict[missionDataKey[mission]] as List<object>;
            }
            _newMissionLIst.Add(new MissionUI[missionList.Count]);
            int missionIndex = 0;
            if (dict[missionDataKey[mission]] != null)
            {
                foreach (object data in missionList)
                {
                    // Each element is read as a JSON object. Recognised keys fill fields and all
                    // others are ignored. A MissionUI is created on the first recognised key, so
                    // an element with none of them leaves its slot null.
                    Dictionary<string, object> dataDict = data as Dictionary<string, object>;
                    foreach (KeyValuePair<string, object> pair in dataDict)
                    {
                        switch (pair.Key)
                        {
                            case "mission_title":
                                if (_newMissionLIst[mission][missionIndex] == null)
                                {
                                    _newMissionLIst[mission][missionIndex] = new MissionUI();
                                }
                                // MissionID is assigned only when the element has a mission_title
                                // key.
                                _newMissionLIst[mission][missionIndex].MissionID = MissionDataArray[missionIndex];
                                _newMissionLIst[mission][missionIndex].title = pair.Value.ToString();
                                break;
                            case "mission_value":
                                if (_newMissionLIst[mission][missionIndex] == null)
                                {
                                    _newMissionLIst[mission][missionIndex] = new MissionUI();
                                }
                                // The value is parsed as text, so it must be a whole number; a
                                // value such as 5.5, or text that is not an integer, throws
                                // FormatException.
                                _newMissionLIst[mission][missionIndex].targetProgress = int.Parse(pair.Value.ToString());
                                break;
                            case "mission_description":
                                if (_newMissionLIst[mission][missionIndex] == null)
                                {
                                    _newMissionLIst[mission][missionIndex] = new MissionUI();
                                }
                                _newMissionLIst[mission][missionIndex].description = pair.Value.ToString();
                                break;
                            case "mission_xp":
                                if (_newMissionLIst[mission][missionIndex] == null)
                                {
                                    _newMissionLIst[mission][missionIndex] = new MissionUI();
                                }
                                _newMissionLIst[mission][missionIndex].xp = int.Parse(pair.Value.ToString());
                                break;
                            case "mission_coins":
                                if (_newMissionLIst[mission][missionIndex] == null)
                                {
                                    _newMissionLIst[mission][missionIndex] = new MissionUI();
                                }
                                _newMissionLIst[mission][missionIndex].coins = int.Parse(pair.Value.ToString());
                                break;
                            case "cheat value":
                                if (_newMissionLIst[mission][missionIndex] == null)
                                {
                                    _newMissionLIst[mission][missionIndex] = new MissionUI();
                                }
                                _newMissionLIst[mission][missionIndex].cheatValue = int.Parse(pair.Value.ToString());
                                break;
                        }
                    }
                    // Advances once per list element whether or not any key matched, which keeps
                    // array positions aligned with the JSON order.
                    missionIndex++;
                }
            }
            LoadMission(mission);
        }
	}

    /// <summary>
    /// Reloads isUnlocked and isClaimed from PlayerPrefs for the current city (Global.cityID) only,
    /// creating any missing MissionUI first. Other cities and currentProgress are left as they are.
    /// prefix and separator rebuild the three key formats that SaveMissions writes, and false is
    /// the default for a key that was never saved.
    /// </summary>
    public static void SetDataForMissionsOnSelectingDeviceData()
    {
        for (int city = 0; city < _newMissionLIst.Count; city++)
        {
            if (city != Global.cityID)
            {
                continue;
            }
            for (int mission = 0; mission < _newMissionLIst[city].Length; mission++)
            {
                if (_newMissionLIst[city][mission] == null)
                {
                    _newMissionLIst[city][mission] = new MissionUI();
                }
                string separator = "";
                string prefix = "";
                if (city == 10)
                {
                    prefix = "_";
                }
                else if (city == 13 || city == 14)
                {
                    separator = "_";
                }
                _newMissionLIst[city][mission].isUnlocked = PlayerPrefsX.GetBool("MissionIsUnlocked" + prefix + (city + 1) + separator + (mission + 1), false);
                _newMissionLIst[city][mission].isClaimed = PlayerPrefsX.GetBool("MissionIsClaimed" + prefix + (city + 1) + separator + (mission + 1), false);
            }
        }
    }

    /// <summary>
    /// Pays out an unlocked mission of the current city. While Global.isPlayerLevelUp is set and
    /// the level-up screen is active, it only plays the disabled sound and returns. Otherwise
    /// claimMissionRewardClicked is set before the unlock test, so it is set even for a locked
    /// mission. A claimed mission adds its coins to Global.totalCoinsCollectedByCompletingTask, is
    /// saved, and spawns coin and XP effects toward coinTargetPos and xpTragetPos.
    /// </summary>
    public void ClaimMissionReward(int missionSetID, Transform coinStartPos, Transform xpStartPos)
    {
        if (Global.isPlayerLevelUp)
        {
            if (MainMenuState.instance.playerLevelUpScreen.activeSelf)
            {
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
                return;
            }
        }

        claimMissionRewardClicked = true;

        if (OnBoarding.instance.onBoardingPlaying)
        {
            // During onboarding, the caller's transforms are replaced by the first configured
            // start-position pair.
            coinStartPos = startMissionPosition[0].coin;
            xpStartPos = startMissionPosition[0].xp;
        }

        int cityID = Global.cityID;
        int missionSetID_1 = missionSetID;

        if (_newMissionLIst[cityID][missionSetID].isUnlocked)
        {
			// The CoffeeLand mission FTUE event fires once, because the flag is set just before
			// the event and blocks later claims.
			if (cityID == (int)CityID.L1_CoffeeLand && !Global.IsFTUENonLinear_MissionFTUE) {
				Global.IsFTUENonLinear_MissionFTUE = true;
				AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.ftue_l1_nonLinear_mission);
			}

			_newMissionLIst[cityID][missionSetID].isClaimed = true;
			Global.totalCoinsCollectedByCompletingTask += _newMissionLIst [cityID] [ missionSetID].coins;
            SaveMissions(cityID, missionSetID);
            GenerateCollectableCoins.instance.GenerateCoinsForMission(2, coinStartPos.position, coinTargetPos.position,0, missionSetID_1);
            GenerateCollectableCoins.instance.GenerateXPForMission(2, xpStartPos.position, xpTragetPos.position, 0, missionSetID_1);

            SoundManager.instance.PlaySFX(SoundState.SFX_REWARD_CLAIM);
            if (!Global.isMissionOnBoardingDone)
            {
                Global.isMissionOnBoardingDone = true;
            }
        }
        else
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
        }
		// These run after both branches, so a refused claim still refreshes the achievements
		// screen, checks the three achievements and saves the current city to the cloud.
		MenuSystem.instance.GetComponent<AchievementsState>().UpdateUI();

		GPAchievementManager.instance.CheckGPAchievement (GPAchievementID.earn1000CoinsFromCompletedTasks);
		GPAchievementManager.instance.CheckGPAchievement (GPAchievementID.Earn20000Coins);
		GPAchievementManager.instance.CheckGPAchievement (GPAchievementID.Earn10000CoinsForCompletedMissions);
		GoogleCloudSave.instance.SaveCityDataOnCloud (Global.cityID);

    }


    //coffee farm mission complete


    public static void CheckfreeCoinErnedFromStore()
    {
        // Completes mission index 2 of CoffeeLand, reported as number 3, when
        // Global.isEarnedFromStoreFreeSection is set. It also raises
        // Global.showOnBoardingForMissions.
        if (Global.isEarnedFromStoreFreeSection )
        {
            if (!_newMissionLIst[(int)CityID.L1_CoffeeLand][2].isUnlocked)
            {
                _newMissionLIst[0][2].isUnlocked = true;
                _newMissionLIst[0][2].currentProgress = _newMissionLIst[0][2].targetProgress;
                Global.showOnBoardingForMissions = true;
                ReportMissionCleared(3, _newMissionLIst[0][2].title);
            }
           
        }

	    // Runs whether or not the store flag is set: a locked mission at or below target is reset
	    // to 0.
	    if (!_newMissionLIst[(int)CityID.L1_CoffeeLand][2].isUnlocked && _newMissionLIst[0][2].currentProgress <= _newMissionLIst[0][2].targetProgress)
            {   
            _newMissionLIst[(int)CityID.L1_CoffeeLand][2].currentProgress = 0;
            }
    }

    //pizzaland mission complete
    public static void CheckMissionForPurchaseUpgradeWortthAtleat4000CoinsPizza(Mission missionID)
    {
		// Works on city 1 only. While the passed mission is locked, UnlockCity2Mission completes
		// Mission9 of city 1.
		if (!_newMissionLIst [1] [(int)missionID].isUnlocked) {
			UnlockCity2Mission (1, Mission.Mission9);
        }

        if (!_newMissionLIst[1][(int)missionID].isUnlocked)
        {
            if (_newMissionLIst[1][(int)missionID].currentProgress < _newMissionLIst[1][(int)missionID].targetProgress)
            {
                _newMissionLIst[1][(int)missionID].isUnlocked = false;
                _newMissionLIst[1][(int)missionID].currentProgress = 0;

            }
        }
        SaveMissions(Global.cityID, (int)missionID);
    }

    //Tapas Street Mission Complete
    public static void Serve4CustomerIn8SecondsTapas()
    {
        // Fixed to city 13 (TapasStreet_Missions), mission index 12, reported as number 13. The
        // served-in-8-seconds counter is cleared whenever this call does not complete the mission,
        // including after the mission is already unlocked.
        if (Global.noOfCustomerServerdInTapasIn8Secs >= _newMissionLIst[13][12].targetProgress && !_newMissionLIst[13][12].isUnlocked)
        {
            _newMissionLIst[13][12].isUnlocked = true;
            _newMissionLIst[13][12].currentProgress = _newMissionLIst[13][12].targetProgress;
            ReportMissionCleared(13, _newMissionLIst[13][12].title);
        }
        else
        {
            Global.noOfCustomerServerdInTapasIn8Secs = 0;
        }
        if (_newMissionLIst[13][12].currentProgress < _newMissionLIst[13][12].targetProgress)
        {
            if (!_newMissionLIst[13][12].isUnlocked)
            {
                _newMissionLIst[13][12].isUnlocked = false;
                _newMissionLIst[13][12].currentProgress = 0;
            }
        }
        SaveMissions(13, 12);
    }

    //Tapas Street Mission Complete
    public static void Server4CroquetteWithBechamelSauceIn5Secs(int cityID, Mission Missionid)
    {
        // Same threshold-or-reset flow, comparing Global.noOfCroquetteServerdWithBechamelSauce
        // with the passed mission's target.
        if (Global.noOfCroquetteServerdWithBechamelSauce >= _newMissionLIst[cityID][(int)Missionid].targetProgress && !_newMissionLIst[cityID][(int)Missionid].isUnlocked)
        {
            _newMissionLIst[cityID][(int)Missionid].isUnlocked = true;
            _newMissionLIst[cityID][(int)Missionid].currentProgress = _newMissionLIst[cityID][(int)Missionid].targetProgress;
            ReportMissionCleared((int)Missionid + 1, _newMissionLIst[cityID][(int)Missionid].title);
        }
        else
        {
            Global.noOfCroquetteServerdWithBechamelSauce = 0;
        }
        if (_newMissionLIst[cityID][(int)Missionid].currentProgress < _newMissionLIst[cityID][(int)Missionid].targetProgress)
        {
            if (!_newMissionLIst[cityID][(int)Missionid].isUnlocked)
            {
                _newMissionLIst[cityID][(int)Missionid].isUnlocked = false;
                _newMissionLIst[cityID][(int)Missionid].currentProgress = 0;
            }
        }
        SaveMissions(cityID, (int)Missionid);
    }


    //Server 4 clients in 7 seconds in alpine
    public static void Serve4ClientsIn7SecondsInAlpine()
    {
        // City 12 is the AlpineStreet_Missions entry. Mission index 15 is reported as number 16.
        int cityID = 12;

        if (Global.NoOfCustomersServedIn7SecondsAlpine >= _newMissionLIst[cityID][15].targetProgress && !_newMissionLIst[cityID][15].isUnlocked)
        {
            _newMissionLIst[cityID][15].isUnlocked = true;
            _newMissionLIst[cityID][15].currentProgress = _newMissionLIst[cityID][15].targetProgress;
            ReportMissionCleared(16, _newMissionLIst[cityID][15].title);
        }
        else
        {
            Global.NoOfCustomersServedIn7SecondsAlpine = 0;
        }

        if (_newMissionLIst[cityID][15].currentProgress < _newMissionLIst[cityID][15].targetProgress)
        {
            if (!_newMissionLIst[cityID][15].isUnlocked)
            {
                _newMissionLIst[cityID][15].isUnlocked = false;
                _newMissionLIst[cityID][15].currentProgress = 0;
            }
        }


        SaveMissions(cityID, 15);

    }

    //Server 4 sandwich in 3 seconds
    public static void Serve4SandwichIn3Seconds()
    {
        int cityID = (int)CityID.L5_Deli;

        // The threshold is the literal 4, not targetProgress, and the locked-progress reset below
        // also compares with 4. Example: 3 sandwiches in the window resets the counter and
        // progress to 0; 4 unlocks the mission and sets progress to targetProgress.
        if (Global.TotalNoOfSandWichServedIn3Sec >= 4 && !_newMissionLIst[cityID][17].isUnlocked)
        {
            _newMissionLIst[cityID][17].isUnlocked = true;
            _newMissionLIst[cityID][17].currentProgress = _newMissionLIst[cityID][17].targetProgress;
            ReportMissionCleared(18, _newMissionLIst[cityID][17].title);
        }
        else
        {
            Global.TotalNoOfSandWichServedIn3Sec = 0;
        }

        if (_newMissionLIst[cityID][17].currentProgress < 4)
        {
            if (!_newMissionLIst[cityID][17].isUnlocked)
            {
                _newMissionLIst[cityID][17].isUnlocked = false;
                _newMissionLIst[cityID][17].currentProgress = 0;
            }
        }


        SaveMissions(cityID, 17);

    }

    //Server 3 smoothies in 15s
    public static void Serve3SmoothiesIn15Sec()
    {
        // City 9 is the Icecream_Missions entry. Index 20 is the slot that is tested and saved,
        // while completion goes through UnlockCity2Mission with Mission.Mission21.
        int cityID = 9;

		if (Global.NoOf3SmoothiesIn15SecInIceCream >= _newMissionLIst[cityID][20].targetProgress && !_newMissionLIst[cityID][20].isUnlocked)
        {
			UnlockCity2Mission (cityID, Mission.Mission21);
        }
        else
        {
            Global.NoOf3SmoothiesIn15SecInIceCream = 0;
        }

        if (!_newMissionLIst[cityID][20].isUnlocked && _newMissionLIst[cityID][20].currentProgress < _newMissionLIst[cityID][20].targetProgress)
        {
            _newMissionLIst[cityID][20].currentProgress = 0;
        }
        

        SaveMissions(cityID, 20);
    }

    //Server Boba Without taking finger
    public static void BobaWithoutTakingFinger()
    {
        // City 10 (BubbleTea_Missions), index 1. The first call completes it with progress fixed
        // at 1 rather than targetProgress, and it is saved under city 10's "_" key format.
        int cityID = 10;
        if (!_newMissionLIst[cityID][1].isUnlocked)
        {
            _newMissionLIst[cityID][1].isUnlocked = true;
            _newMissionLIst[cityID][1].currentProgress = 1;
            ReportMissionCleared(2, _newMissionLIst[cityID][1].title);
        }
        if (!_newMissionLIst[cityID][1].isUnlocked)
        {
            _newMissionLIst[cityID][1].currentProgress = 0;
        }

        SaveMissions(cityID, 1);
    }




    /// <summary>
    /// Counts how many of interior upgrades 7, 10, 11 and 13 of the current city are at level 2 or
    /// higher, giving 0 to 4, and tests the count against Pizzaland mission index 19. Example:
    /// levels 2, 3, 1 and 0 give a count of 2. With target 3 the mission stays locked and its
    /// progress becomes 2; with target 2 it unlocks.
    /// </summary>
    private void ChecktipAmountLevel()
    {
        int count = 0;
        if (UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[7].upgradeLevel >= 2)    //Pizza Tip
            count++;
        if (UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[10].upgradeLevel >= 2)    //Pizza Tip2
            count++;
        if (UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[11].upgradeLevel >= 2)    //Pizza Tip3
            count++;
        if (UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[13].upgradeLevel >= 2)    //Pizza Tip5
            count++;

		if (count >= _newMissionLIst [(int)CityID.L2_Pizzaland] [19].targetProgress) {
			if (!_newMissionLIst [(int)CityID.L2_Pizzaland] [19].isUnlocked) {
				UnlockCity2Mission ((int)CityID.L2_Pizzaland, Mission.Mission20);
            }
        }


        if (_newMissionLIst[(int)CityID.L2_Pizzaland][19].currentProgress < _newMissionLIst[(int)CityID.L2_Pizzaland][19].targetProgress)
        {
            if (!_newMissionLIst[(int)CityID.L2_Pizzaland][19].isUnlocked)
            {
                _newMissionLIst[(int)CityID.L2_Pizzaland][19].isUnlocked = false;
                _newMissionLIst[(int)CityID.L2_Pizzaland][19].currentProgress = count;

            }
        }

    }
       
    //Unlocking Missoon
    private void UnlockCity1Mission(int CityID, Mission MissionID,bool mbStatus)
    {
        // Same completion as UnlockCity2Mission, plus setting Global.showOnBoardingForMissions to
        // mbStatus.
        _newMissionLIst[CityID][(int)MissionID].isUnlocked = true;
        _newMissionLIst[CityID][(int)MissionID].currentProgress = _newMissionLIst[CityID][(int)MissionID].targetProgress;
        ReportMissionCleared((int)MissionID + 1, _newMissionLIst[CityID][(int)MissionID].title);
        Global.showOnBoardingForMissions = mbStatus;
    }

    private static void UnlockCity2Mission(int CityID, Mission MissionID)
    {

        // Neither checks isUnlocked nor saves. The callers test the lock first and, where they
        // persist, call SaveMissions afterwards.
        _newMissionLIst[CityID][(int)MissionID].isUnlocked = true;
        _newMissionLIst[CityID][(int)MissionID].currentProgress = _newMissionLIst[CityID][(int)MissionID].targetProgress;
        ReportMissionCleared((int)MissionID + 1, _newMissionLIst[CityID][(int)MissionID].title);
    }

}

#region 


[System.Serializable]
public class ScaleCustomersPizza
{
    public float originalScaleX;
    public float originalScaleY;
    public Transform customerobj;
}
[System.Serializable]
public class ScaledDeliveryItemsPizza
{
    public Transform objTransform;
    public float originalScale;
    public bool isScaleCustomer;
}

/// <summary>
/// Each chunk class wraps one GameObject array so that it can be an element of a serialized array.
/// </summary>
[System.Serializable]
public class PizzaCheeseChunk
{
    public GameObject[] obj;
}
[System.Serializable]
public class PizzaPepperoniChunk
{
    public GameObject[] obj;
}
[System.Serializable]
public class PizzaJalapenoChunk
{
    public GameObject[] obj;
}
[System.Serializable]
public class PizzaOliveChunk
{
    public GameObject[] obj;
}

/// <summary>
/// The wrapper classes form a jagged sprite table that Unity's serializer can store, since it does
/// not serialize nested arrays directly.
/// </summary>
[System.Serializable]
public class PizzaProductSprite
{
    public PizzaProductSpriteCombination[] productSpriteCombination;
}
[System.Serializable]
public class PizzaProductSpriteCombination
{
    public Sprite[] sprite;
}

[System.Serializable]
public class PizzaMainDishDeliverySprite
{
    public PizzaMainDishDeliveryDishCombinations[] mainDishDeliveryDishCombinations;
}

[System.Serializable]
public class PizzaMainDishDeliveryDishCombinations
{
    public Sprite[] sprite;
}
#endregion
