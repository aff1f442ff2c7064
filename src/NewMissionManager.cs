/*
 * Keeps each city's missions, stored in _newMissionLIst by city index and then by mission slot, in
 * step with PlayerPrefs. It loads, resets and counts the unlocked, claimed and progress values,
 * and clears a mission once its progress reaches its target. Progress enters through
 * AddMissionProgress, which saves the mission and then calls CheckMissionSetForAllCity to unlock,
 * report and save it. CheckMission re-runs that check over a city's locked missions and adds timed
 * serving checks for two cities. Loading, resetting and saving build the same keys, whose shape
 * depends on the city index, so changing one place means changing all of them.
 */
using System;
using UnityEngine;


public partial class NewMissionManager : MonoBehaviour
{

    #region missionManager stuff here
    /// <summary>
    /// Set by the first Awake to run; a later instance never replaces it.
    /// </summary>
    public static NewMissionManager Instance;


    public static Mission[] MissionDataArray;

    public StartMissionPosition_1[] startMissionPosition;

    /// <summary>
    /// Gates LoadMission's PlayerPrefs read: while true, LoadMission only counts and applies cheat
    /// values to what is already in memory. Nothing in this file sets it.
    /// </summary>
    public static bool isMissionLoaded = false;
    public Transform coinTargetPos;
    public Transform xpTragetPos;
    public bool missionRelatedToLevelsInPerInGameSession;
    public bool claimMissionRewardClicked;

    /// <summary>
    /// Fraction of the current city's missions that are unlocked, from 0 to 1, written by
    /// LoadMission.
    /// </summary>
    public static float missionCompletedProgress;
    public static int totalNoOfRedPastaServed = 0;

    [Header("Mission Details")]
    public static int missionID;
    public static string MIssionName;
    public static int MaxCity;
    #endregion

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    static string strSaveData;

    /// <summary>
    /// Loads one city's missions and recounts how many are done. Global.missionCompletedCount is
    /// zeroed first and only grows when id is Global.cityID, so loading another city gives a
    /// fraction of 0.
    /// </summary>
    public static void LoadMission(int id)
    {

        Global.missionCompletedCount = 0;
        for (int i = 0; i < _newMissionLIst[id].Length; i++)
        {
            if (!NewMissionManager.isMissionLoaded)
            {
                // Keys use 1-based numbers. City index 10, slot 0 gives "MissionIsUnlocked_111".
                // Index 13 or 14, slot 0 gives "MissionIsUnlocked14_1" or "MissionIsUnlocked15_1".
                // Index 2, slot 0 gives "MissionIsUnlocked31". Saving must build the same strings.
                if (id == 10)
                {
                    _newMissionLIst[id][i].isUnlocked = PlayerPrefsX.GetBool("MissionIsUnlocked_" + (id + 1) + "" + (i + 1), false);
                    _newMissionLIst[id][i].isClaimed = PlayerPrefsX.GetBool("MissionIsClaimed_" + (id + 1) + "" + (i + 1), false);
                    _newMissionLIst[id][i].currentProgress = PlayerPrefs.GetInt("MissionCurrentProgress_" + (id + 1) + "" + (i + 1), 0);
                }
                else if (id == 13 || id == 14)
                {
                    _newMissionLIst[id][i].isUnlocked = PlayerPrefsX.GetBool("MissionIsUnlocked" + (id + 1) + "_" + (i + 1), false);
                    _newMissionLIst[id][i].isClaimed = PlayerPrefsX.GetBool("MissionIsClaimed" + (id + 1) + "_" + (i + 1), false);
                    _newMissionLIst[id][i].currentProgress = PlayerPrefs.GetInt("MissionCurrentProgress" + (id + 1) + "_" + (i + 1), 0);
                }
                else
                {
                    _newMissionLIst[id][i].isUnlocked = PlayerPrefsX.GetBool("MissionIsUnlocked" + (id + 1) + "" + (i + 1), false);
                    _newMissionLIst[id][i].isClaimed = PlayerPrefsX.GetBool("MissionIsClaimed" + (id + 1) + "" + (i + 1), false);
                    _newMissionLIst[id][i].currentProgress = PlayerPrefs.GetInt("MissionCurrentProgress" + (id + 1) + "" + (i + 1), 0);
                }
            }
            if (Global.cityID == id && _newMissionLIst[id][i].isUnlocked)
            {
                Global.missionCompletedCount++;
            }
			// With cheats on, every mission's target is replaced by its cheatValue, whether or not
			// prefs were read.
			if (Global.isCheatEnabled) {
				_newMissionLIst [id] [i].targetProgress = _newMissionLIst [id] [i].cheatValue;
			}
        }

        // Example: 3 unlocked out of 12 gives 0.25. An empty array gives 0/0, which is NaN in
        // float division.
        missionCompletedProgress = (float)Global.missionCompletedCount / (float)_newMissionLIst[id].Length;

    }

    /// <summary>
    /// Loads the missions of all cities.
    /// </summary>
    public static void LoadAllmission()
    {
        // Unlike LoadMission, this does not check isMissionLoaded, count completions or apply
        // cheat values.
        for (int cityId = 0; cityId < _newMissionLIst.Count; cityId++)
        {
            for (int tmp = 0; tmp < _newMissionLIst[cityId].Length; tmp++)
            {
                if (cityId == 10)
                {
                    _newMissionLIst[cityId][tmp].isUnlocked = PlayerPrefsX.GetBool("MissionIsUnlocked_" + (cityId + 1) + "" + (tmp + 1), false);
                    _newMissionLIst[cityId][tmp].isClaimed = PlayerPrefsX.GetBool("MissionIsClaimed_" + (cityId + 1) + "" + (tmp + 1), false);
                    _newMissionLIst[cityId][tmp].currentProgress = PlayerPrefs.GetInt("MissionCurrentProgress_" + (cityId + 1) + "" + (tmp + 1), 0);
                }
                else if (cityId == 13 || cityId == 14)
                {
                    _newMissionLIst[cityId][tmp].isUnlocked = PlayerPrefsX.GetBool("MissionIsUnlocked" + (cityId + 1) + "_" + (tmp + 1), false);
                    _newMissionLIst[cityId][tmp].isClaimed = PlayerPrefsX.GetBool("MissionIsClaimed" + (cityId + 1) + "_" + (tmp + 1), false);
                    _newMissionLIst[cityId][tmp].currentProgress = PlayerPrefs.GetInt("MissionCurrentProgress" + (cityId + 1) + "_" + (tmp + 1), 0);
                }
                else
                {
                    _newMissionLIst[cityId][tmp].isUnlocked = PlayerPrefsX.GetBool("MissionIsUnlocked" + (cityId + 1) + "" + (tmp + 1), false);
                    _newMissionLIst[cityId][tmp].isClaimed = PlayerPrefsX.GetBool("MissionIsClaimed" + (cityId + 1) + "" + (tmp + 1), false);
                    _newMissionLIst[cityId][tmp].currentProgress = PlayerPrefs.GetInt("MissionCurrentProgress" + (cityId + 1) + "" + (tmp + 1), 0);
                }
            }
        }
    }

    /// <summary>
    /// Only the current city's row (Global.cityID) is touched, and every other index is skipped.
    /// Empty slots get a fresh MissionUI before being cleared and written back as locked, unclaimed
    /// and at zero.
    /// </summary>
    public static void ResetMissions()
    {
        for (int i = 0; i < _newMissionLIst.Count; i++)
        {
            if(i==Global.cityID)
            {
                for (int j = 0; j < _newMissionLIst[i].Length; j++)
                {
                    if (_newMissionLIst[i][j] == null)
                    {
                        _newMissionLIst[i][j] = new MissionUI();
                    }
                    _newMissionLIst[i][j].isUnlocked = false;
                    _newMissionLIst[i][j].isClaimed = false;
                    _newMissionLIst[i][j].currentProgress = 0;


                    // Same key shapes as LoadMission, so a reset is what the next load reads back.
                    if (i == 10)
                    {
                        PlayerPrefsX.SetBool("MissionIsUnlocked_" + (i + 1) + "" + (j + 1), _newMissionLIst[i][j].isUnlocked);
                        PlayerPrefsX.SetBool("MissionIsClaimed_" + (i + 1) + "" + (j + 1), _newMissionLIst[i][j].isClaimed);
                        PlayerPrefs.SetInt("MissionCurrentProgress_" + (i + 1) + "" + (j + 1), _newMissionLIst[i][j].currentProgress);
                    }
                    else if (i == 13 || i == 14)
                    {
                        PlayerPrefsX.SetBool("MissionIsUnlocked" + (i + 1) + "_" + (j + 1), _newMissionLIst[i][j].isUnlocked);
                        PlayerPrefsX.SetBool("MissionIsClaimed" + (i + 1) + "_" + (j + 1), _newMissionLIst[i][j].isClaimed);
                        PlayerPrefs.SetInt("MissionCurrentProgress" + (i + 1) + "_" + (j + 1), _newMissionLIst[i][j].currentProgress);
                    }
                    else
                    {
                        PlayerPrefsX.SetBool("MissionIsUnlocked" + (i + 1) + "" + (j + 1), _newMissionLIst[i][j].isUnlocked);
                        PlayerPrefsX.SetBool("MissionIsClaimed" + (i + 1) + "" + (j + 1), _newMissionLIst[i][j].isClaimed);
                        PlayerPrefs.SetInt("MissionCurrentProgress" + (i + 1) + "" + (j + 1), _newMissionLIst[i][j].currentProgress);
                    }
                }
            }
            
        }
    }


    /// <summary>
    /// Does nothing unless id is Global.cityID. Unlike ResetMissions, it does not replace null
    /// slots, so a null entry would throw here.
    /// </summary>
    public static void ResetMissionsOfCity(int id)
    {

        for (int tmp = 0; tmp < _newMissionLIst[id].Length; tmp++)
        {
            if(id==Global.cityID)
            {

                _newMissionLIst[id][tmp].isUnlocked = false;
                _newMissionLIst[id][tmp].isClaimed = false;
                _newMissionLIst[id][tmp].currentProgress = 0;

                if (id == 10)
                {
                    PlayerPrefsX.SetBool("MissionIsUnlocked_" + (id + 1) + "" + (tmp + 1), _newMissionLIst[id][tmp].isUnlocked);
                    PlayerPrefsX.SetBool("MissionIsClaimed_" + (id + 1) + "" + (tmp + 1), _newMissionLIst[id][tmp].isClaimed);
                    PlayerPrefs.SetInt("MissionCurrentProgress_" + (id + 1) + "" + (tmp + 1), _newMissionLIst[id][tmp].currentProgress);
                }
                else if (id == 13 || id == 14)
                {
                    PlayerPrefsX.SetBool("MissionIsUnlocked" + (id + 1) + "_" + (tmp + 1), _newMissionLIst[id][tmp].isUnlocked);
                    PlayerPrefsX.SetBool("MissionIsClaimed" + (id + 1) + "_" + (tmp + 1), _newMissionLIst[id][tmp].isClaimed);
                    PlayerPrefs.SetInt("MissionCurrentProgress" + (id + 1) + "_" + (tmp + 1), _newMissionLIst[id][tmp].currentProgress);
                }
                else
                {
                    PlayerPrefsX.SetBool("MissionIsUnlocked" + (id + 1) + "" + (tmp + 1), _newMissionLIst[id][tmp].isUnlocked);
                    PlayerPrefsX.SetBool("MissionIsClaimed" + (id + 1) + "" + (tmp + 1), _newMissionLIst[id][tmp].isClaimed);
                    PlayerPrefs.SetInt("MissionCurrentProgress" + (id + 1) + "" + (tmp + 1), _newMissionLIst[id][tmp].currentProgress);
                }
            }
            
        }
    }


    /// <summary>
    /// Clears a mission once its progress has reached its target, as the per-mission checks do. A
    /// mission's kind is the start of its title. The kinds the game keeps a record of read it here:
    /// "Star Cook" the city's levels won with three stars, "Free Coins" a pack earned from the
    /// store's free section, "Upgrader" the kitchen upgrades bought in the city; AddMissionProgress
    /// counts the others where play produces them.
    /// </summary>
    public static void CheckMissionSetForAllCity(Mission missionid, int mycityID)
    {
        // The Mission enum value is the slot index inside the city's array.
        MissionUI mission = _newMissionLIst[mycityID][(int)missionid];
        // Already unlocked missions and those with no positive target are left alone, so a mission
        // is reported at most once while it stays unlocked.
        if (mission == null || mission.isUnlocked || mission.targetProgress <= 0)
        {
            return;
        }
        if (mission.title.StartsWith("Star Cook"))
        {
            // For these kinds, progress is overwritten from game state rather than added to, so
            // any amount AddMissionProgress gave them is replaced here.
            mission.currentProgress = Global.allStarLevelsCountPerCity[mycityID];
        }
        else if (mission.title.StartsWith("Free Coins"))
        {
            mission.currentProgress = Global.isEarnedFromStoreFreeSection ? 1 : 0;
        }
        else if (mission.title.StartsWith("Upgrader"))
        {
            mission.currentProgress = 0;
            // Sums upgrade levels across appliances, products and ingredients. For example, levels
            // 2, 1 and 3 give a progress of 6.
            foreach (ApplianceUpgrade upgrade in UpgradeManager.applianceUpgradePerCity[mycityID].applianceUpgrade) mission.currentProgress += upgrade.upgradeLevel;
            foreach (ProductUpgrade upgrade in UpgradeManager.productUpgradePerCity[mycityID].productUpgrade) mission.currentProgress += upgrade.upgradeLevel;
            foreach (IngredientUpgrade upgrade in UpgradeManager.ingredientUpgardePerCity[mycityID].ingredientUpgrade) mission.currentProgress += upgrade.upgradeLevel;
        }
        if (mission.currentProgress < mission.targetProgress)
        {
            return;
        }
        mission.isUnlocked = true;
        // Progress is clamped to the target, so a target of 10 with progress 12 is saved as 10.
        mission.currentProgress = mission.targetProgress;
        // The reported number is 1-based, so slot 0 is reported as mission 1.
        ReportMissionCleared((int)missionid + 1, mission.title);
        SaveMissions(mycityID, (int)missionid);
    }

    /// <summary>
    /// Raises the progress of the current city's missions of one kind: by a count, or, for a run
    /// (isRun), to the run's length when it is the longest yet. The demo level counts for none.
    /// </summary>
    public static void AddMissionProgress(string kind, int amount, bool isRun)
    {
        // Returns before touching any mission, so nothing counts during the demo level.
        if (ServerDataHandler.OpenDemoLevel)
        {
            return;
        }
        MissionUI[] missions = _newMissionLIst[Global.cityID];
        for (int i = 0; i < missions.Length; i++)
        {
            // Matching is by title prefix, so every locked mission whose title starts with kind
            // gets the same amount.
            if (missions[i] != null && !missions[i].isUnlocked && missions[i].title.StartsWith(kind))
            {
                // A run keeps the best value: current 5 with amount 3 stays 5. A count adds:
                // current 5 with amount 3 becomes 8.
                missions[i].currentProgress = isRun ? Mathf.Max(missions[i].currentProgress, amount) : missions[i].currentProgress + amount;
                // Saved before the check, so the raw progress persists even when the target is not
                // met; a mission that is cleared is saved again with its clamped value.
                SaveMissions(Global.cityID, i);
                CheckMissionSetForAllCity((Mission)i, Global.cityID);
            }
        }
    }

    /// <summary>
    /// Runs the clear check on each locked mission of the city. It then runs timed serving checks,
    /// but only during gameplay and only for city index 6 or 0.
    /// </summary>
    public void CheckMission(int mCityID)
    {
        for (int tmp = 0; tmp < _newMissionLIst[mCityID].Length; tmp++)
        {
            if (!_newMissionLIst[mCityID][tmp].isUnlocked)
            {
                CheckMissionSetForAllCity((Mission)tmp, mCityID);

            }


        }



        if(mCityID==6 && Global.isGamePlayState)
        {
			MissionSystemManager.instance.CheckNoOfBBQPork_N_ZucchiniServedIn10Seconds ();
			MissionSystemManager.instance.CheckNoOfBBQRootBeersServe3In6Seconds ();
			MissionSystemManager.instance.CheckNoOfBBQCornDogsServe3In6Seconds ();
			MissionSystemManager.instance.CheckNoOfBBQMac_N_CheeseServe3In6Seconds ();
        }

		if(mCityID==0 && Global.isGamePlayState)
        {
			// The Global counters are passed by ref, so CheckNumberofItemsServedInTime can change
			// them in place.
			CheckNumberofItemsServedInTime (mCityID, Mission.Mission12, ref Global.noOfCoffeeServedIn3Seconds);
			CheckNumberofItemsServedInTime (mCityID, Mission.Mission13, ref Global.noOfCoffeeServedIn5Seconds);
		}
    }

}
