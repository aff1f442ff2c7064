/*
 * Decides which city gets the weekly challenge enabled and runs the city selection screen's button
 * handlers and upgrade indicators. GetCityIDForEnableChallenge resets the city highlights and,
 * when Global.cityIDForEnableChallenge is -1, picks a city. On the first run it prefers the latest
 * unlocked city; later it takes new challenge cities first, then a shuffled order once every
 * challenge has been completed, and otherwise a round robin. It stores the choice, calls
 * CalculateChallengeEnableDate and sends analytics events at most once per city. All of this state
 * lives in Global static fields, persisted through its Save methods and PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections.Generic;
using DravaRio;

public partial class CitySelectionState : MenuState {

    /// <summary>
    /// Selection retries by moving an index forward and calling itself again, so each retry re-runs
    /// the early exits, the highlight reset and the list building from the top.
    /// </summary>
    public void GetCityIDForEnableChallenge()
    {
        // Leaves everything unchanged when a seasonal event conflicts, this week's challenge is
        // already completed, or the session's challenge expired while offline.
        if (SeasonalEventManager.isConflictsWithChallenge || IsChallengeForCurrentWeekCompleted || SessionHandler.IsChallengeExpiredWithoutInternet)
        {
            return;
        }
        for (int i = 0; i < Global.citiesUnlocked.Length; i++)
        {
            if (i <= Global.totalCitiesImplemented)
            {
                if (MenuSystem.instance.CurrentStateID == StateID.CitySelectionState)
                {
                    cities[i].cityHighlight.SetActive(false);
                }
            }
        }
        if (MenuSystem.instance.CurrentStateID.Equals(StateID.CitySelectionState))
        {
            cities[Global.LatestUnlockedCityID].cityHighlight.SetActive(true);
        }
        // Players with PlayerExperience.PL below 3 stop here, after the highlights are set but
        // before any challenge city is chosen.
        if (PlayerExperience.PL < 3)
        {
            return;
        }
        string cityUnlockedAndChallengeNotCompleted = string.Empty;
        string cityUnlockedRefactor = string.Empty;
        for (int i = 0; i < Global.citiesUnlocked.Length; i++)
        {
            if (Global.citiesUnlocked[i] && !Global.isChallangeCompleted[i] && !Global.isChallengeEnabled[i] && i <= Global.totalCitiesImplementedForChallengeMode)
            {
                cityUnlockedAndChallengeNotCompleted += i + ",";
            }
            if (Global.citiesUnlocked[i] && !Global.isChallangeCompleted[i] && !Global.isChallengeEnabled[i] && i <= Global.totalCitiesImplemented)
            {
                cityUnlockedRefactor += i + ",";
            }
            // The test reads Global.cityID rather than i. So when the current city's challenge is
            // enabled, every index still false is set to true, with one save per changed index.
            if (Global.isChallengeEnabled[Global.cityID] && !Global.Lfirebase_Enabled[i])
            {
                Global.Lfirebase_Enabled[i] = true;
                Global.SaveLFiredEnable();
            }
        }

        if (MenuSystem.instance.CurrentStateID == StateID.CitySelectionState && Global.cityIDForEnableChallenge != -1 && !string.IsNullOrEmpty(Global.ChallengeTriggerTime) && cities[Global.cityIDForEnableChallenge].challangeButton != null && !cities[Global.cityIDForEnableChallenge].challangeButton.activeSelf)
        {
            DateTime lastSavedTime = Convert.ToDateTime(Global.ChallengeTriggerTime);
            if ((SessionHandler.instance.currentTimeFromServer - lastSavedTime).TotalDays > 6)
            {
                Global.ChallengeTriggerTime = string.Empty;
            }
        }
        // Recalculates the enable date whenever a city is chosen but no trigger time is stored,
        // including right after the clear above.
        if (string.IsNullOrEmpty(Global.ChallengeTriggerTime) && Global.cityIDForEnableChallenge != -1)
        {
            CalculateChallengeEnableDate();
        }

        if(Global.cityIDForEnableChallenge == -1)
        {
            int cityIDForEnableChallenge = -1;
            // A city unlocked through customer support forces city 0 and restarts the round robin
            // at index 0.
            if (Global.ChallengeFirstTime)
            {
                if (CustSupport.isCityUnlockedUsingCustomerSupport)
                {
                    Global.RoundRobinIndexForChallenge = 0;
                    cityIDForEnableChallenge = 0;
                }
                else
                {
                    bool isLatestLevelUnlockedCityEligibleForChalleng = false;
                  
                    // Linear search for the latest unlocked city in the eligible array. If it is
                    // absent, the first eligible entry is used instead.
                    for (int i = 0; i < citiesEligibleForChallengeArray.Length; i++)
                    {
                        if (citiesEligibleForChallengeArray[i] == Global.LatestUnlockedCityID)
                        {
                            isLatestLevelUnlockedCityEligibleForChalleng = true;
                            break;
                        }
                    }
                    if (isLatestLevelUnlockedCityEligibleForChalleng)
                    {
                        cityIDForEnableChallenge = Global.LatestUnlockedCityID;
                    }
                    else
                    {
                        Global.RoundRobinIndexForChallenge = 0;
                        cityIDForEnableChallenge = citiesEligibleForChallengeArray[Global.RoundRobinIndexForChallenge];
                    }
                }  
            }
            else
            {
                // Cities waiting in newChallengeCities take priority. The call sets
                // cityIndexForChallenge as a side effect, and the early return skips the analytics
                // block below.
                if (IsNewChallengeCityImplemented() && cityIndexForChallenge != -1)
                {
                    Global.cityIDForEnableChallenge = cityIndexForChallenge;
                    if (Global.cityIDForEnableChallenge != -1)
                    {
                        CalculateChallengeEnableDate();
                    }
                    return;
                }
                // The return value is not used. What matters is that the call may latch
                // Global.IsAllChallengeCompleteOnce, which the next line reads.
                AreAllCityChallengesComplete();
                if (Global.IsAllChallengeCompleteOnce)
                {
                    // Clears every completion flag and star count, sets every challenge's latest
                    // level back to 1, and saves all of it. This happens on each pass through this
                    // branch while the latch stays set.
                    for (int i = 0; i < Global.isChallangeCompleted.Length; i++)
                    {
                        Global.isChallangeCompleted[i] = false;
                    }
                    for (int i = 0; i < Global.latestChallangeLevelUnlocked.Length; i++)
                    {
                        Global.latestChallangeLevelUnlocked[i] = 1;
                    }
                    for(int i = 0; i < Global.starsAchievedPerChallangeLevel.Length; i++)
                    {
                        Global.starsAchievedPerChallangeLevel[i] = 0;
                    }
                    Global.SaveChallangeStarsAchievedPerLevel();
                    Global.SaveChallengeCityDetails();
                    // Reshuffles when the shuffled order has been used up or its first slot still
                    // holds -1, meaning it was never filled.
                    if (Global.UniqueIndexForRandomChallenge >= Global.randomCitiesChallengeArray.Length || Global.randomCitiesChallengeArray[0] == -1)
                    {
                        Global.UniqueIndexForRandomChallenge = 0;
                        FillRandomIndexListForChallenge();
                    }
                    // Skips a completed or locked city by advancing the index and recursing.
                    // Because the completion flags were just cleared, only locked cities are
                    // skipped here. Example: order {3,1,4}, index 0, city 3 locked: the index
                    // becomes 1 and the recursive call tries city 1.
                    if (Global.isChallangeCompleted[Global.randomCitiesChallengeArray[Global.UniqueIndexForRandomChallenge]] || !Global.citiesUnlocked[Global.randomCitiesChallengeArray[Global.UniqueIndexForRandomChallenge]])
                    {
                        Global.UniqueIndexForRandomChallenge++;
                        GetCityIDForEnableChallenge();
                        return;
                    }
                    Global.cityIDForEnableChallenge = Global.randomCitiesChallengeArray[Global.UniqueIndexForRandomChallenge];
                    Global.UniqueIndexForRandomChallenge++;
                    if (Global.cityIDForEnableChallenge != -1)
                    {
                        CalculateChallengeEnableDate();
                    }
                    return;
                }
                else
                {
                    // Same skip for the round robin, but with wraparound. With 5 eligible cities,
                    // index 4 skipped becomes 5, which wraps to 0 before the recursive call.
                    if (Global.isChallangeCompleted[citiesEligibleForChallengeArray[Global.RoundRobinIndexForChallenge]] || !Global.citiesUnlocked[citiesEligibleForChallengeArray[Global.RoundRobinIndexForChallenge]])
                    {
                        Global.RoundRobinIndexForChallenge++;
                        if (Global.RoundRobinIndexForChallenge >= citiesEligibleForChallengeArray.Length)
                        {
                            Global.RoundRobinIndexForChallenge = 0;
                        }
                        GetCityIDForEnableChallenge();
                        return;
                    }
                    // Takes the current entry and advances the index with wraparound, so the next
                    // selection starts after this city.
                    cityIDForEnableChallenge = citiesEligibleForChallengeArray[Global.RoundRobinIndexForChallenge];
                    Global.RoundRobinIndexForChallenge++;
                    if (Global.RoundRobinIndexForChallenge >= citiesEligibleForChallengeArray.Length)
                    {
                        Global.RoundRobinIndexForChallenge = 0;
                    }
                }
            }

            // The pick is stored only when it lies between 0 and
            // Global.totalCitiesImplementedForChallengeMode. Otherwise
            // Global.cityIDForEnableChallenge stays -1.
            if (cityIDForEnableChallenge <= Global.totalCitiesImplementedForChallengeMode && cityIDForEnableChallenge >= 0)
            {
                Global.cityIDForEnableChallenge = cityIDForEnableChallenge;
                if (Global.cityIDForEnableChallenge != -1)
                {
                    CalculateChallengeEnableDate();
                }
            }
            // cid is the slot in seg_container and seg_temp_container. City 6 uses slot 23, and
            // every other city uses its own index.
            int cid = 0;
            if (!string.IsNullOrEmpty(cityUnlockedAndChallengeNotCompleted))
            {
                string[] cityrefactor = cityUnlockedRefactor.Split(',');
                for(int i = 0; i < cityrefactor.Length; i++)
                {
                    if (!string.IsNullOrEmpty(cityrefactor[i]))
                    {
                        int cityID = int.Parse(cityrefactor[i]);
                        // The inner work runs only while a challenge city is chosen. Trailing
                        // empty entries left by Split are skipped above.
                        if (cityID >= 0 && Global.cityIDForEnableChallenge != -1)
                        {
                            if (cityID == 6)
                            {
                                cid = 23;
                            }
                            else
                            {
                                cid = cityID;
                            }
                            // Each city's event is sent at most once, guarded by both its
                            // Lfirebase_Unlocked flag and its container slot. Cities above 14 get
                            // their flags set but no event.
                            if (!Global.Lfirebase_Unlocked[cityID] && !Global.seg_container[cid])
                            {
                                Global.seg_container[cid] = true;
                                Global.seg_temp_container[cid] = true;
                                switch (cityID)
                                {
                                    case 0:
                                        DravaRioSDK.Instance.TrackCustomEvent(AnalyticsManager.AnalyticsEventName.Seg_challenge_eligible_city1.ToString(), null, true);
                                        break;
                                    case 1:
                                        DravaRioSDK.Instance.TrackCustomEvent(AnalyticsManager.AnalyticsEventName.Seg_challenge_eligible_city2.ToString(), null, true);
                                        break;
                                    case 2:
                                        DravaRioSDK.Instance.TrackCustomEvent(AnalyticsManager.AnalyticsEventName.Seg_challenge_eligible_city3.ToString(), null, true);
                                        break;
                                    case 3:
                                        DravaRioSDK.Instance.TrackCustomEvent(AnalyticsManager.AnalyticsEventName.Seg_challenge_eligible_city4.ToString(), null, true);
                                        break;
                                    case 4:
                                        DravaRioSDK.Instance.TrackCustomEvent(AnalyticsManager.AnalyticsEventName.Seg_challenge_eligible_city5.ToString(), null, true);
                                        break;
                                    case 5:
                                        DravaRioSDK.Instance.TrackCustomEvent(AnalyticsManager.AnalyticsEventName.Seg_challenge_eligible_city6.ToString(), null, true);
                                        break;
                                    case 6:
                                        DravaRioSDK.Instance.TrackCustomEvent(AnalyticsManager.AnalyticsEventName.Seg_challenge_eligible_city7.ToString(), null, true);
                                        break;
                                    case 7:
                                        DravaRioSDK.Instance.TrackCustomEvent(AnalyticsManager.AnalyticsEventName.Seg_challenge_eligible_city8.ToString(), null, true);
                                        break;
                                    case 8:
                                        DravaRioSDK.Instance.TrackCustomEvent(AnalyticsManager.AnalyticsEventName.Seg_challenge_eligible_city9.ToString(), null, true);
                                        break;
                                    case 9:
                                        DravaRioSDK.Instance.TrackCustomEvent(AnalyticsManager.AnalyticsEventName.Seg_challenge_eligible_city10.ToString(), null, true);
                                        break;
                                    case 10:
                                        DravaRioSDK.Instance.TrackCustomEvent(AnalyticsManager.AnalyticsEventName.Seg_challenge_eligible_city11.ToString(), null, true);
                                        break;
                                    case 11:
                                        DravaRioSDK.Instance.TrackCustomEvent(AnalyticsManager.AnalyticsEventName.Seg_challenge_eligible_city12.ToString(), null, true);
                                        break;
                                    case 12:
                                        DravaRioSDK.Instance.TrackCustomEvent(AnalyticsManager.AnalyticsEventName.Seg_challenge_eligible_city13.ToString(), null, true);
                                        break;
                                    case 13:
                                        DravaRioSDK.Instance.TrackCustomEvent(AnalyticsManager.AnalyticsEventName.Seg_challenge_eligible_city14.ToString(), null, true);
                                        break;
                                    case 14:
                                        DravaRioSDK.Instance.TrackCustomEvent(AnalyticsManager.AnalyticsEventName.Seg_challenge_eligible_city15.ToString(), null, true);
                                        break;
                                }
                            }
                            // Marked and saved for every parsed city while a challenge city is
                            // chosen, including cities that sent no event just now.
                            Global.Lfirebase_Unlocked[cityID] = true;
                            Global.SaveLFiredUnlock(cityID);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Builds a random ordering of the eligible cities by rejection sampling.
    /// UnityEngine.Random.Range with int arguments excludes its maximum, so every index from 0 to
    /// Length-1 can be drawn. A duplicate draw undoes the step with i--, so the loop only finishes
    /// if the eligible entries are distinct.
    /// </summary>
    private void FillRandomIndexListForChallenge()
    {
        List<int> randomIndexList = new List<int>();
        for (int i = 0; i < citiesEligibleForChallengeArray.Length; i++)
        {
            int randomIndex = UnityEngine.Random.Range(0, citiesEligibleForChallengeArray.Length);
            if (!randomIndexList.Contains(citiesEligibleForChallengeArray[randomIndex]))
            {
                randomIndexList.Add(citiesEligibleForChallengeArray[randomIndex]);
            }
            else
            {
                i--;
            }
        }
        // If the list length still differs from the eligible array, the whole fill is redone from
        // scratch.
        if (randomIndexList.Count != citiesEligibleForChallengeArray.Length)
        {
            FillRandomIndexListForChallenge();
            return;
        }
        // Copies as many entries as Global.randomCitiesChallengeArray holds, so that array must
        // not be longer than the eligible array.
        for (int i = 0; i < Global.randomCitiesChallengeArray.Length; i++)
        {
            Global.randomCitiesChallengeArray[i] = randomIndexList[i];
        }
    }
    /// <summary>
    /// Returns true for the first new city whose shown flag is false. It sets
    /// cityIndexForChallenge, marks the flag at that list position and removes the city from the
    /// list. Returns false when the list is empty or every flag is set.
    /// </summary>
    private bool IsNewChallengeCityImplemented()
    {
        if (newChallengeCities.newChallengeCityList.Count > 0)
        {
            for (int i = 0; i < newChallengeCities.newChallengeCityList.Count; i++)
            {
                if (!Global.isChallengeShownForNewCity[i])
                {
                    cityIndexForChallenge = newChallengeCities.newChallengeCityList[i];
                    Global.isChallengeShownForNewCity[i] = true;
                    newChallengeCities.newChallengeCityList.RemoveAt(i);
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Once latched, this returns true without recounting, so numberOfCitiesUnlocked keeps its last
    /// value. Example: eligible {0,1,2} with 0 and 1 unlocked gives 2; completion flags set at 0
    /// and 1 give 2, so the latch is set.
    /// </summary>
    private bool AreAllCityChallengesComplete()
    {
        if (Global.IsAllChallengeCompleteOnce)
        {
            return true;
        }
        int numberOfCitiesChallengeCompleted = 0;
        numberOfCitiesUnlocked = 0;
        for (int i = 0; i < citiesEligibleForChallengeArray.Length; i++)
        {
            if (Global.citiesUnlocked[citiesEligibleForChallengeArray[i]])
            {
                numberOfCitiesUnlocked++;
            }
        }
        // Completion flags are counted only up to Global.totalCitiesImplementedForChallengeMode,
        // while unlocks are counted over the eligible array.
        for (int i = 0; i < Global.isChallangeCompleted.Length; i++)
        {
            if (i > Global.totalCitiesImplementedForChallengeMode)
            {
                break;
            }
            if (Global.isChallangeCompleted[i])
            {
                numberOfCitiesChallengeCompleted++;
            }
        }

        if (numberOfCitiesChallengeCompleted == numberOfCitiesUnlocked)
        {
            Global.IsAllChallengeCompleteOnce = true;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Writes 0 to PlayerPrefs keys built as prefix plus index, such as
    /// "starsChallangeAchievedPerLevel3". The in-memory Global arrays are left unchanged, and their
    /// lengths only set how many keys are written.
    /// </summary>
    public void resettingChallengeDate()
    {
        for (int i = 0; i < Global.starsAchievedPerChallangeLevel.Length; i++)
        {
            PlayerPrefs.SetInt("starsChallangeAchievedPerLevel" + i, 0);
        }
        for (int i = 0; i < Global.totalCoinsEarnedPerChallengeLocation.Length; i++)
        {
            PlayerPrefs.SetInt("totalCoinsEarnedPerChallengeLocation" + i, 0);
        }

        for (int i = 0; i < Global.totalGemsEarnedPerChallengeLocation.Length; i++)
        {
            PlayerPrefs.SetInt("totalGemsEarnedPerChallengeLocation" + i, 0);
        }
    }
	
	// Handlers
	public void OnClickSettingButton () {
        // Taps are ignored while either onboarding flow runs or back navigation is disabled.
        if (isbubbleTeaOnboardingEnabled)
        {
            return;
        }
        if(isSpaceStreetOnBoardingEnabled)
        {
            return;
        }
        if (MenuSystem.isBackDisabled)
        {
            return;
        }
        // Resets the friend sorter at its current index before settings open, but only on the city
        // selection screen.
        if (FacebookFriendDisplaySorter.instance != null && FacebookFriendDisplaySorter.instance.isSort && MenuSystem.instance.CurrentStateID == StateID.CitySelectionState)
        {
            FacebookFriendDisplaySorter.instance.ReSet(FacebookFriendDisplaySorter.instance.currentIndex);
        }

        // Settings open when no onboarding plays, or when the current step is one of the listed
        // ones. The achievement mission step counts only while achievement onboarding is not done.
        if (!OnBoarding.instance.onBoardingPlaying || (OnBoarding.instance.onBoardingPlaying && (((OnBoarding.instance.currentBoardingID == InGameBoardingIDs.achievementTapOnMissionBtn
            && !Global.isAchievementOnBoardingDone)) || (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.missionTapHereMsg1 || OnBoarding.instance.currentBoardingID == InGameBoardingIDs.tapHereForUpgrade
            || OnBoarding.instance.currentBoardingID == InGameBoardingIDs.tapHereForExteriorUpgrade)))) {
            // Nothing opens during a player level-up. Any open notification or text popup is
            // hidden and its text cleared before settings are enabled.
            if (!Global.isPlayerLevelUp) {
                if (MainMenuState.instance.notificationPopUp.activeInHierarchy) {
                    MainMenuState.instance.notificationPopUp.SetActive(false);
                    MainMenuState.instance.notificationText.text = string.Empty;
                    MainMenuState.instance.notificationTitleText.text = string.Empty;
                }
                if (MainMenuState.instance.textPopUp.activeInHierarchy) {
                    MainMenuState.instance.textPopUp.SetActive(false);
                    MainMenuState.instance.popupText.text = string.Empty;
                }
                SoundManager.instance.PlaySFX (SoundState.SFX_BUTTON_TAP);
                // Settings open by enabling the SettingScript component on the MenuSystem object.
                MenuSystem.instance.GetComponent<SettingScript>().enabled = true;
            }
		}
	}

	/// <summary>
	/// Each loader sets exactly one of the four Global.load flags to true, and they are all set
	/// before CloudStateTransition(0) runs.
	/// </summary>
	public void LoadInteriorUpgradeScreen () {
		SoundManager.instance.PlaySFX (SoundState.SFX_BUTTON_TAP);
		Global.loadInteriorUpgradeScreen = true;
		Global.loadLevelSelectionScreen = false;
        Global.loadCitySelectionState = false;
		Global.loadExteriorUpgradeScreen = false;
		MenuSystem.instance.CloudStateTransition (0);
	}
	
	public void LoadExteriorUpgradeScreen () {
		SoundManager.instance.PlaySFX (SoundState.SFX_BUTTON_TAP);
		Global.loadExteriorUpgradeScreen = true;
		Global.loadLevelSelectionScreen = false;
        Global.loadCitySelectionState = false;
		Global.loadInteriorUpgradeScreen = false;
		MenuSystem.instance.CloudStateTransition (0);
	}

	/// <summary>
	/// Only sets the flags, with no sound and no transition, so the caller must start the
	/// transition itself.
	/// </summary>
	public void LoadLevelSelectionScreen () {
		Global.loadLevelSelectionScreen = true;
        Global.loadCitySelectionState = false;
		Global.loadExteriorUpgradeScreen = false;
		Global.loadInteriorUpgradeScreen = false;
	}
	
	/// <summary>
	/// The scene name is one-based: cityIndex 0 loads "City1". The scene must be included in the
	/// build for SceneManager.LoadScene to find it.
	/// </summary>
	public void LoadNextScene (int cityIndex) {
		SceneManager.LoadScene("City"+(cityIndex+1));
	}

	/// <summary>
	/// Scans the current city's exteriorUpgradePerCity entry and stops at the first affordable
	/// upgrade, so the count ends at 0 or 1. Any upgrade below its max level marks the set as not
	/// completed.
	/// </summary>
	public void SetExteriorUpgradeButtonIndicatorOnStatScreen(){
        int numberOfUpgradeAffordable = 0;
        bool isExteiorUpgradesCompleted = true;
		for (int i = 0; i < UpgradeManager.exteriorUpgradePerCity [Global.cityID].interiorUpgrade.Length; i++) {
			InteriorUpgrade interiorUpgrade = UpgradeManager.exteriorUpgradePerCity [Global.cityID].interiorUpgrade [i];
			int upgradeLevel = interiorUpgrade.upgradeLevel;
			int maxUpgradeLevel = interiorUpgrade.maxUpgradeLevel;
			if (upgradeLevel < maxUpgradeLevel) {
                isExteiorUpgradesCompleted = false;
				// Uses the cost of the next level. Example: level 2 with max 5 reads index 3, so
				// each cost array needs maxUpgradeLevel + 1 entries. The coin cost is compared
				// with GameManager.TC and the gold cost with GameManager.TG.
				if (interiorUpgrade.upgradeCostCoins [upgradeLevel + 1] <= GameManager.TC && interiorUpgrade.upgradeCostGolds [upgradeLevel + 1] <= GameManager.TG) {
					
					numberOfUpgradeAffordable++;
					break;
				}
			}
		}
		if (numberOfUpgradeAffordable == 0) {
			stats.exteriorUpgradeIndicator.SetActive (false);
			stats.exteriorUpgradeButtonAnimator.enabled = false;
		} else {
            // Shown only when upgrade-screen onboarding is done and the city's latest unlocked
            // level is above 2. Otherwise the indicator keeps its previous state.
            if (Global.isUpgradeScreenOnBoardingDone && Global.latestLevelUnlocked[Global.cityID] > 2)
            {
                stats.exteriorUpgradeIndicator.SetActive(true);
                stats.exteriorUpgradeButtonAnimator.enabled = true;
            }
		}
        // Fully upgraded cities always end with the indicator and its animator off, whatever
        // happened above.
        if (isExteiorUpgradesCompleted)
        {
            stats.exteriorUpgradeIndicator.SetActive(false);
            stats.exteriorUpgradeButtonAnimator.enabled = false;
        }
	}

	/// <summary>
	/// Combines ingredient, product and appliance upgrades into one indicator. Each loop breaks at
	/// its first affordable upgrade, so the count ends between 0 and 3.
	/// </summary>
	public void SetFoodUpgradeButtonIndicatorOnStatScreen(){
        int numberOfUpgradeAffordable = 0;
        bool isFoodUpgradesCompleted = true;
		for (int i = 0; i < UpgradeManager.ingredientUpgardePerCity [Global.cityID].ingredientUpgrade.Length; i++) {
			IngredientUpgrade ingredientUpgrade = UpgradeManager.ingredientUpgardePerCity [Global.cityID].ingredientUpgrade [i];
			int upgradeLevel = ingredientUpgrade.upgradeLevel;
			int maxUpgradeLevel = ingredientUpgrade.maxUpgradeLevel;
			if (upgradeLevel < maxUpgradeLevel) {
                isFoodUpgradesCompleted = false;
                if (ingredientUpgrade.upgradeCostCoins [upgradeLevel + 1] <= GameManager.TC && ingredientUpgrade.upgradeCostGolds [upgradeLevel + 1] <= GameManager.TG) {
					
					numberOfUpgradeAffordable++;
					break;
				}
			}
		}
		for (int i = 0; i < UpgradeManager.productUpgradePerCity [Global.cityID].productUpgrade.Length; i++) {
			int productUpgradeIndex = i;
			// City 0 skips product upgrades 2, 3 and 4 entirely, so they count neither toward
			// affordability nor toward completion.
			if(Global.cityID == 0){
				if(i == 2 || i == 3 || i == 4){
					productUpgradeIndex = -1;
				}
			}
			if (productUpgradeIndex != -1) {
				ProductUpgrade productUpgrade = UpgradeManager.productUpgradePerCity [Global.cityID].productUpgrade [productUpgradeIndex];
				int upgradeLevel = productUpgrade.upgradeLevel;
				int maxUpgradeLevel = productUpgrade.maxUpgradeLevel;
				if (upgradeLevel < maxUpgradeLevel) {
                    isFoodUpgradesCompleted = false;
                    if (productUpgrade.upgradeCostCoins [upgradeLevel + 1] <= GameManager.TC && productUpgrade.upgradeCostGolds [upgradeLevel + 1] <= GameManager.TG) {
					
						numberOfUpgradeAffordable++;
						break;
					}
				}
			}
		}
		for (int i = 0; i < UpgradeManager.applianceUpgradePerCity [Global.cityID].applianceUpgrade.Length; i++) {
			ApplianceUpgrade applianceUpgrade = UpgradeManager.applianceUpgradePerCity [Global.cityID].applianceUpgrade [i];
			int upgradeLevel = applianceUpgrade.upgradeLevel;
			int maxUpgradeLevel = applianceUpgrade.maxUpgradeLevel;
			if (upgradeLevel < maxUpgradeLevel) {
                isFoodUpgradesCompleted = false;
                if (applianceUpgrade.upgradeCostCoins [upgradeLevel + 1] <= GameManager.TC && applianceUpgrade.upgradeCostGolds [upgradeLevel + 1] <= GameManager.TG) {
					
					numberOfUpgradeAffordable++;
					break;
				}
			}
		}
		if (numberOfUpgradeAffordable == 0) {
			stats.foodUpgradeIndicator.SetActive (false);
			stats.foodUpgradeButtonAnimator.enabled = false;
		} else {
            // Unlike the exterior check, either condition here is enough: onboarding done or
            // latest level above 2.
            if (Global.isUpgradeScreenOnBoardingDone || Global.latestLevelUnlocked[Global.cityID] > 2)
            {
                stats.foodUpgradeIndicator.SetActive(true);
                stats.foodUpgradeButtonAnimator.enabled = true;
            }
		}
        // Fully upgraded cities always end with the food indicator and its animator off.
        if (isFoodUpgradesCompleted)
        {
            stats.foodUpgradeIndicator.SetActive(false);
            stats.foodUpgradeButtonAnimator.enabled = false;
        }
    }
}
