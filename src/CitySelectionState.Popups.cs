/*
 * These are the popup and button handlers of the city selection menu. A popup is shown by
 * activating it and its parent while deactivating the city map canvas and its parent, and it is
 * hidden by reversing both pairs. ShowAllLevelsCompletePopUp counts star ratings for the current
 * city's levels and sends a one-time analytics event per completed city. It then picks a plain
 * completion message or a three-star message, gated by per-city flags saved through Global;
 * DisableAllLevelComplete sets the three-star flag. Two coroutines drive countdown labels: one
 * runs until a challenge trigger time and then unlocks that city's challenge, the other clears a
 * location discount eight hours after it starts. Reward claims add to GameManager.TG, fill
 * Global's currency-source fields and send a currency_sourced event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ArabicSupport;
using Miveria;
using DravaRio;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;


public partial class CitySelectionState : MenuState {

	
	// Method to Enable or Disable all level complete pop up on click button city map screen
	public void ShowAllLevelsCompletePopUp() {
		// Proceeds when the all-levels-complete flag is set and no daily reward, level-up or
		// onboarding is in progress, or when onboarding is at the city map movement step.
		if ((Global.allLevelComplete && !Global.isShowingDailyReward && !Global.isPlayerLevelUp && !OnBoarding.instance.onBoardingPlaying)
		    || (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.cityMapScreenMovement)) {
			// The start index is the city ID times that city's level count; for example, city 2
			// with 20 levels scans indices 40 through 59 of starsAchievedPerLevel.
			int levelToCheck = Global.cityID * Global.totalLevelsPerCity[Global.cityID];
			// Counts levels in this city that have exactly three stars.
			int worldComplete = 0;
			// Counts levels in this city that have one, two or three stars.
			int worldcomplete = 0;
			for (int i = levelToCheck; i < Global.totalLevelsPerCity[Global.cityID] + levelToCheck; i++) {
				// A value of zero, or any value other than 1 to 3, adds to neither count.
				switch (Global.starsAchievedPerLevel[i]) {
					case 3:
						worldComplete++;
						worldcomplete++;
						break;
					case 2:
					case 1:
						worldcomplete++;
						break;
					default:
						break;
				}
			}
			// For city 14, a count exactly ten below the city's total is raised to the full total.
			// For example, with 40 levels, 30 starred levels become 40, while 29 or 31 stay as
			// they are.
			if (Global.cityID == 14) {
				if (worldcomplete == Global.totalLevelsPerCity[Global.cityID] - 10) {
					worldcomplete = Global.totalLevelsPerCity[Global.cityID];
				}
				if (worldComplete == Global.totalLevelsPerCity[Global.cityID] - 10) {
					worldComplete = Global.totalLevelsPerCity[Global.cityID];
				}
			}
			// Nothing further happens unless every level of the city has at least one star.
			if (worldcomplete == Global.totalLevelsPerCity[Global.cityID]) {
				
				// Each city ID has its own seg_container slot: cities 0 to 5 use slots 6 to 11,
				// and cities 6 to 14 use slots 24 to 32. A set slot stops the event from being
				// sent again. Any other city ID skips analytics but still reaches the popup logic
				// below.
				switch (Global.cityID) {
					
					case 0:
						if (!Global.seg_container[ 6 ]) {
							Global.seg_container[ 6 ] = true;
							Global.seg_temp_container[ 6 ] = true;
							// The same event goes to AnalyticsManager as an enum and to
							// DravaRioSDK as the enum's name string; every case below repeats this
							// pattern.
							AnalyticsManager.instance.SendAnalyticsEvent( AnalyticsManager.AnalyticsEventName.Seg_city_completed_1 );
							DravaRioSDK.Instance.TrackCustomEvent( AnalyticsManager.AnalyticsEventName.Seg_city_completed_1.ToString() );
						}
						break;
					
					case 1:
						if (!Global.seg_container[ 7 ]) {
							Global.seg_container[ 7 ] = true;
							Global.seg_temp_container[ 7 ] = true;
							AnalyticsManager.instance.SendAnalyticsEvent( AnalyticsManager.AnalyticsEventName.Seg_city_completed_2 );
							DravaRioSDK.Instance.TrackCustomEvent( AnalyticsManager.AnalyticsEventName.Seg_city_completed_2.ToString() );
						}
						break;
					
					case 2:
						if (!Global.seg_container[ 8 ]) {
							Global.seg_container[ 8 ] = true;
							Global.seg_temp_container[ 8 ] = true;
							AnalyticsManager.instance.SendAnalyticsEvent( AnalyticsManager.AnalyticsEventName.Seg_city_completed_3 );
							DravaRioSDK.Instance.TrackCustomEvent( AnalyticsManager.AnalyticsEventName.Seg_city_completed_3.ToString() );
						}
						break;
					
					case 3:
						if (!Global.seg_container[ 9 ]) {
							Global.seg_container[ 9 ] = true;
							Global.seg_temp_container[ 9 ] = true;
							AnalyticsManager.instance.SendAnalyticsEvent( AnalyticsManager.AnalyticsEventName.Seg_city_completed_4 );
							DravaRioSDK.Instance.TrackCustomEvent( AnalyticsManager.AnalyticsEventName.Seg_city_completed_4.ToString() );
						}
						break;
					
					case 4:
						if (!Global.seg_container[ 10 ]) {
							Global.seg_container[ 10 ] = true;
							Global.seg_temp_container[ 10 ] = true;
							AnalyticsManager.instance.SendAnalyticsEvent( AnalyticsManager.AnalyticsEventName.Seg_city_completed_5 );
							DravaRioSDK.Instance.TrackCustomEvent( AnalyticsManager.AnalyticsEventName.Seg_city_completed_5.ToString() );
						}
						break;
					
					case 5:
						if (!Global.seg_container[ 11 ]) {
							Global.seg_container[ 11 ] = true;
							Global.seg_temp_container[ 11 ] = true;
							AnalyticsManager.instance.SendAnalyticsEvent( AnalyticsManager.AnalyticsEventName.Seg_city_completed_6 );
							DravaRioSDK.Instance.TrackCustomEvent( AnalyticsManager.AnalyticsEventName.Seg_city_completed_6.ToString() );
						}
						break;
					
					case 6:
						if (!Global.seg_container[ 24 ]) {
							Global.seg_container[ 24 ] = true;
							Global.seg_temp_container[ 24 ] = true;
							AnalyticsManager.instance.SendAnalyticsEvent( AnalyticsManager.AnalyticsEventName.Seg_city_completed_7 );
							DravaRioSDK.Instance.TrackCustomEvent( AnalyticsManager.AnalyticsEventName.Seg_city_completed_7.ToString() );
						}
						break;
					
					case 7:
						if (!Global.seg_container[ 25 ]) {
							Global.seg_container[ 25 ] = true;
							Global.seg_temp_container[ 25 ] = true;
							AnalyticsManager.instance.SendAnalyticsEvent( AnalyticsManager.AnalyticsEventName.Seg_city_completed_8 );
							DravaRioSDK.Instance.TrackCustomEvent( AnalyticsManager.AnalyticsEventName.Seg_city_completed_8.ToString() );
						}
						break;
					
					case 8:
						if (!Global.seg_container[ 26 ]) {
							Global.seg_container[ 26 ] = true;
							Global.seg_temp_container[ 26 ] = true;
							AnalyticsManager.instance.SendAnalyticsEvent( AnalyticsManager.AnalyticsEventName.Seg_city_completed_9 );
							DravaRioSDK.Instance.TrackCustomEvent( AnalyticsManager.AnalyticsEventName.Seg_city_completed_9.ToString() );
						}
						break;
					
					case 9:
						if (!Global.seg_container[ 27 ]) {
							Global.seg_container[ 27 ] = true;
							Global.seg_temp_container[ 27 ] = true;
							AnalyticsManager.instance.SendAnalyticsEvent( AnalyticsManager.AnalyticsEventName.Seg_city_completed_10 );
							DravaRioSDK.Instance.TrackCustomEvent( AnalyticsManager.AnalyticsEventName.Seg_city_completed_10.ToString() );
						}
						break;
					
					case 10:
						if (!Global.seg_container[ 28 ]) {
							Global.seg_container[ 28 ] = true;
							Global.seg_temp_container[ 28 ] = true;
							AnalyticsManager.instance.SendAnalyticsEvent( AnalyticsManager.AnalyticsEventName.Seg_city_completed_11 );
							DravaRioSDK.Instance.TrackCustomEvent( AnalyticsManager.AnalyticsEventName.Seg_city_completed_11.ToString() );
						}
						break;
					
					case 11:
						if (!Global.seg_container[ 29 ]) {
							Global.seg_container[ 29 ] = true;
							Global.seg_temp_container[ 29 ] = true;
							AnalyticsManager.instance.SendAnalyticsEvent( AnalyticsManager.AnalyticsEventName.Seg_city_completed_12 );
							DravaRioSDK.Instance.TrackCustomEvent( AnalyticsManager.AnalyticsEventName.Seg_city_completed_12.ToString() );
						}
						break;
					
					case 12:
						if (!Global.seg_container[ 30 ]) {
							Global.seg_container[ 30 ] = true;
							Global.seg_temp_container[ 30 ] = true;
							AnalyticsManager.instance.SendAnalyticsEvent( AnalyticsManager.AnalyticsEventName.Seg_city_completed_13 );
							DravaRioSDK.Instance.TrackCustomEvent( AnalyticsManager.AnalyticsEventName.Seg_city_completed_13.ToString() );
						}
						break;
					
					case 13:
						if (!Global.seg_container[ 31 ]) {
							Global.seg_container[ 31 ] = true;
							Global.seg_temp_container[ 31 ] = true;
							AnalyticsManager.instance.SendAnalyticsEvent( AnalyticsManager.AnalyticsEventName.Seg_city_completed_14 );
							DravaRioSDK.Instance.TrackCustomEvent( AnalyticsManager.AnalyticsEventName.Seg_city_completed_14.ToString() );
						}
						break;
					
					
					case 14:
						if (!Global.seg_container[ 32 ]) {
							Global.seg_container[ 32 ] = true;
							Global.seg_temp_container[ 32 ] = true;
							AnalyticsManager.instance.SendAnalyticsEvent( AnalyticsManager.AnalyticsEventName.Seg_city_completed_15 );
							DravaRioSDK.Instance.TrackCustomEvent( AnalyticsManager.AnalyticsEventName.Seg_city_completed_15.ToString() );
						}
						break;
				}
				// Plain completion branch: shown only once per city, and only while not every
				// level has three stars and the three-star flag is still unset.
				if (!Global.lastLevelPopUpShowedPerCity[Global.cityID] && worldComplete != Global.totalLevelsPerCity[Global.cityID]
				    && !Global.lastLevelPopUpShowedPerCityWithAll3StarComplete[Global.cityID]) {
					allLevelsCompletePopUpStars[0].SetActive(false);
					// Invoke finds the method by its name string after 0.2 seconds, so renaming
					// SetAllLevelCompletePopUpGirlAnimation would silently stop the animation.
					Invoke("SetAllLevelCompletePopUpGirlAnimation", 0.2f);
					// City 14 uses the onboarding106New key and every other city uses
					// onboarding106. In both, [City Name] is replaced with the localized name from
					// cityKeys.
					if (Global.cityID == 14) {
						// Arabic text is reshaped by ArabicFixer, and a middle-left label is
						// switched to middle-right. Nothing here switches it back for other
						// languages.
						if (Global.oldLanguageSelected == "Arabic") {
							allLevelsCompletePopUpText.text = ArabicFixer.Fix(
								Localization.ReplaceLocalize("onboarding106New", "[City Name]", Localization.Get(cityKeys[Global.cityID])), false, false);
							if (allLevelsCompletePopUpText.alignment == TextAnchor.MiddleLeft) {
								allLevelsCompletePopUpText.alignment = TextAnchor.MiddleRight;
							}
						} else {
							allLevelsCompletePopUpText.text = Localization.ReplaceLocalize("onboarding106New", "[City Name]", Localization.Get(cityKeys[Global.cityID]));
						}
						
					} else {
						if (Global.oldLanguageSelected == "Arabic") {
							allLevelsCompletePopUpText.text = ArabicFixer.Fix(
								Localization.ReplaceLocalize("onboarding106", "[City Name]", Localization.Get(cityKeys[Global.cityID])), false, false);
							if (allLevelsCompletePopUpText.alignment == TextAnchor.MiddleLeft) {
								allLevelsCompletePopUpText.alignment = TextAnchor.MiddleRight;
							}
						} else {
							allLevelsCompletePopUpText.text = Localization.ReplaceLocalize("onboarding106", "[City Name]", Localization.Get(cityKeys[Global.cityID]));
						}
					}
					
					// Shows the popup pair and hides the map pair, following the same toggle order
					// as every other popup in this class.
					allLevelsCompletedPopUp.transform.parent.gameObject.SetActive(true);
					allLevelsCompletedPopUp.SetActive(true);
					CityMapScreenCanvas.transform.parent.gameObject.SetActive(false);
					CityMapScreenCanvas.SetActive(false);
					SoundManager.instance.PlaySFX(SoundState.SFX_FIREWORK);
					// The flag is set before the saves below so that the plain popup stays
					// suppressed for this city after a restart.
					Global.lastLevelPopUpShowedPerCity[Global.cityID] = true;
					Global.SaveCityDetails();
					Global.SaveChallengeCityDetails();
					SoundManager.instance.PlaySFX( SoundState.SFX_GREAT_WIN );
					SoundManager.instance.PlaySFX(SoundState.SFX_FIREWORK);
			    } else if (!Global.lastLevelPopUpShowedPerCityWithAll3StarComplete[Global.cityID] && worldComplete == Global.totalLevelsPerCity[Global.cityID]) {
			    	// City 14 uses the spaceStreetAllLevelCompleteText key and every other city
			    	// uses onboarding110.
			    	if (Global.cityID == 14) {
						if (Global.oldLanguageSelected == "Arabic") {
							allLevelsCompletePopUpText.text = ArabicFixer.Fix(Localization.ReplaceLocalize("spaceStreetAllLevelCompleteText", "[City Name]",
								Localization.Get(cityKeys[Global.cityID])), false, false);
							if (allLevelsCompletePopUpText.alignment == TextAnchor.MiddleLeft) {
								allLevelsCompletePopUpText.alignment = TextAnchor.MiddleRight;
							}
						} else {
							allLevelsCompletePopUpText.text = Localization.ReplaceLocalize("spaceStreetAllLevelCompleteText", "[City Name]",
								Localization.Get(cityKeys[Global.cityID]));
						}
					} else {
						if (Global.oldLanguageSelected == "Arabic") {
							allLevelsCompletePopUpText.text = ArabicFixer.Fix(Localization.ReplaceLocalize("onboarding110", "[City Name]", Localization.Get(cityKeys[Global.cityID])), false, false);
							if (allLevelsCompletePopUpText.alignment == TextAnchor.MiddleLeft) {
								allLevelsCompletePopUpText.alignment = TextAnchor.MiddleRight;
							}
						} else {
							allLevelsCompletePopUpText.text = Localization.ReplaceLocalize("onboarding110", "[City Name]", Localization.Get(cityKeys[Global.cityID]));
						} 
					}
				    
					SoundManager.instance.PlaySFX( SoundState.SFX_GREAT_WIN );

					Invoke("SetAllLevelCompletePopUpGirlAnimation", 0.2f);
					
					allLevelsCompletedPopUp.transform.parent.gameObject.SetActive(true);
					allLevelsCompletedPopUp.SetActive(true);
					CityMapScreenCanvas.transform.parent.gameObject.SetActive(false);
					CityMapScreenCanvas.SetActive(false);
					
					Global.SaveCityDetails();
					Global.SaveChallengeCityDetails();
					SoundManager.instance.PlaySFX(SoundState.SFX_FIREWORK);
					SoundManager.instance.PlaySFX(SoundState.SFX_GREAT_WIN);

				}
			}

		}

		// Set at the end of every call, whether or not any popup was shown.
		ischeckforSpaceStreetOnBoarding = true;
	}

	/// <summary>
	/// The trigger names must match parameters in the two animators' controllers; it is reached
	/// only through the delayed Invoke calls above.
	/// </summary>
	private void SetAllLevelCompletePopUpGirlAnimation() {
		allLevelCompletePopUpPizzaGirlAnimator.SetTrigger("IsLevelComplete");
		allLevelCompletePopUpPizzaBoyAnimator.SetTrigger("AllLevelComplete");
	}
	
	// Method to disable all level complete pop up
	public void DisableAllLevelComplete() {
		SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
		// Closing either version of the popup sets the three-star flag for the city. Once that
		// flag is set, both branches of ShowAllLevelsCompletePopUp are skipped for this city.
		if (allLevelsCompletedPopUp.activeSelf) {
			Global.lastLevelPopUpShowedPerCityWithAll3StarComplete[Global.cityID] = true;
			allLevelsCompletedPopUp.transform.parent.gameObject.SetActive(false);
			allLevelsCompletedPopUp.SetActive(false);
			CityMapScreenCanvas.transform.parent.gameObject.SetActive(true);
			CityMapScreenCanvas.SetActive(true);
			Global.SaveCityDetails();
			PBManager.instance.SaveRegenPopUpData();
		}
		// Cleared even when no popup was open, so ShowAllLevelsCompletePopUp's first condition
		// fails until something sets the flag again.
		Global.allLevelComplete = false;
		ShowCruiseRoyaleOnBoarding();
	}
	
	// Method used to open the achievement screen
	public void OnClickCustomAchievementButton() {
		// Cleared before the guards, so it is false even when the click is ignored.
		CanHideCityselection = false;
		// Clicks are ignored while either onboarding is running or back navigation is disabled.
		if (isbubbleTeaOnboardingEnabled) {
			return;
		}
		if (isSpaceStreetOnBoardingEnabled) {
			return;
		}
		if (MenuSystem.isBackDisabled) {
			return;
		}
		SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
		// The static flag must be set before the state change so that AchievementsState can read
		// where it came from.
		AchievementsState.fromCitySelectionState = true;
		MenuSystem.instance.changeState(StateID.AchievementState, true);
	}
	
	// Method to call when click achievement button
	public void OnClickAchievementButton() {
		if (isbubbleTeaOnboardingEnabled) {
			return;
		}
		if (isSpaceStreetOnBoardingEnabled) {
			return;
		}
		// When friend sorting is active on the city screen, the sorter is reset at its current
		// index before leaving.
		if (FacebookFriendDisplaySorter.instance != null && FacebookFriendDisplaySorter.instance.isSort &&
		    MenuSystem.instance.CurrentStateID == StateID.CitySelectionState) {
			FacebookFriendDisplaySorter.instance.ReSet(FacebookFriendDisplaySorter.instance.currentIndex);
		}
		// Achievements are added again only when online, but the achievement display is requested
		// either way.
		if (MenuSystem.CheckInternetConnection()) {
			GPAchievementManager.instance.AddAchivementAgain();
		}
		GooglePlayServices.instance.DisplayAchievement();
	}
	
	// Method to call when click google play login button
	public void OnClickGooglePlayLogin() {
		SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
		// Without a connection, the no-internet popup is shown instead of starting the login.
		if (!MenuSystem.CheckInternetConnection()) {
			MainMenuState.instance.ShowNoInternetPopup();
		} else {
			GooglePlayServices.instance.LogIn();
		}
	}

	// Method to enable offer button call from SessionHandler
	public void EnableOfferButton() {
		if (SessionHandler.instance.IsOfferAvailable() && MenuSystem.CheckInternetConnection() && !ServerDataConfigHandler.IsStarterPackExpired) {
		}
	}
	
	//Method called on click customer support pop up previous button
	public void DisableCustomerSupportPopup() {
		SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
		// When the menu is in level selection and MenuSystem carries a LevelSelection component,
		// that state's OnEnter runs again to refresh it.
		if (MenuSystem.instance.CurrentStateID == StateID.LevelSelectionState &&
		    MenuSystem.instance.GetComponent<LevelSelection>()) {
			MenuSystem.instance.GetComponent<LevelSelection>().OnEnter();
		}
		customerSupportPopup.transform.parent.gameObject.SetActive(false);
		customerSupportPopup.SetActive(false);
		// The map is restored only if the canvas reference is assigned.
		if (CityMapScreenCanvas != null) {
			CityMapScreenCanvas.transform.parent.gameObject.SetActive(true);
			CityMapScreenCanvas.SetActive(true);
		}
		// The Cruise Royale onboarding check runs only when PlayerExperience.PL is at least 7 and
		// the menu is in city selection.
		if (PlayerExperience.PL >= 7 && MenuSystem.instance.CurrentStateID == StateID.CitySelectionState) {
			ShowCruiseRoyaleOnBoarding();
		}
		if (MenuSystem.instance.CurrentStateID == StateID.CitySelectionState) {
			// The offer pack check and ShowLocationDiscount run only in city selection, after the
			// map has been restored.
			PitchSystem.instance.CheckOfferPackTriggerCondition();
			ShowLocationDiscount( 6 );	
		}
	}
	
	// Method used to enable customer support popup canvas
	public void EnableCustomerSupportPopup() {
		customerSupportPopup.transform.parent.gameObject.SetActive(true);
		customerSupportPopup.SetActive(true);
		if (CityMapScreenCanvas != null) {
			CityMapScreenCanvas.transform.parent.gameObject.SetActive(false);
			CityMapScreenCanvas.SetActive(false);
		}
		// The for-sale text is localized only when the popup opens from city selection.
		if (MenuSystem.instance.CurrentStateID == StateID.CitySelectionState) {
			LocalLizeForSaletext();
		}
	}
	
	//Method to call when click Facebook button
	public void OnClickFBButton() {
		if (isbubbleTeaOnboardingEnabled) {
			return;
		}
		if (isSpaceStreetOnBoardingEnabled) {
			return;
		}
		if (MenuSystem.isBackDisabled) {
			return;
		}
		// Uses the same sorter reset as OnClickAchievementButton, before switching to CareerState.
		if (FacebookFriendDisplaySorter.instance != null && FacebookFriendDisplaySorter.instance.isSort &&
		    MenuSystem.instance.CurrentStateID == StateID.CitySelectionState) {
			FacebookFriendDisplaySorter.instance.ReSet(FacebookFriendDisplaySorter.instance.currentIndex);
		}
		SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
		MenuSystem.instance.changeState(StateID.CareerState, true);
	}
	
	//Method to set friends UI if any friend available
	private void SetFriendsUI() {
		// Friend UI is built only when online and when the leaderboard list has at least one
		// entry.
		if (MenuSystem.CheckInternetConnection()) {
			if (FacebookManager.playerLeaderBoardList.Count > 0) {
				FacebookManager.instance.SetCityFriendsUI();
			}
		}
	}
	

	//Method to check welcome back reward called from SessionHandler
	private void CheckWelcomeBackReward() {
		// An empty previous session start time skips the check entirely.
		if (!string.IsNullOrEmpty(SessionHandler.instance.previousWeekDaySessionData.sessionStartTime)) {
			// Shown once per isFifteenDayRewardChecked when the last session started at least 17
			// days ago. For example, a session 20 days ago gives 20, which is at least 17.
			// Convert.ToDateTime throws a FormatException on a string it cannot parse.
			if ((DateTime.Now - Convert.ToDateTime(SessionHandler.instance.previousWeekDaySessionData.sessionStartTime)).TotalDays >= 17 && !isFifteenDayRewardChecked) {
				isFifteenDayRewardChecked = true;
				welcomeBackRewardPopUp.transform.parent.gameObject.SetActive(true);
				welcomeBackRewardPopUp.SetActive(true);
				CityMapScreenCanvas.transform.parent.gameObject.SetActive(false);
				CityMapScreenCanvas.SetActive(false);
			}
		}
	}
	
	//Method to call when click welcome back reward button
	public void OnClickClaimWelcomeBackReward() {
		// Cleared first so that the UpdateTreasury call at the end refreshes the HUD.
		MainMenuState.dontUpdateHUD = false;
		SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
		welcomeBackRewardPopUp.transform.parent.gameObject.SetActive(false);
		welcomeBackRewardPopUp.SetActive(false);
		CityMapScreenCanvas.transform.parent.gameObject.SetActive(true);
		CityMapScreenCanvas.SetActive(true);
		// The amount goes to GameManager.TG. The currency-source fields are then filled in, with
		// gc at zero, pc equal to the amount and the literal string "null" for unused ids, before
		// currency_sourced is sent.
		GameManager.TG += Global.welcomeBackRewardAmount;
		Global.sourceType = "Welcome Back Reward";
		Global.gcSourced = "0";
		Global.pcSourced = Global.welcomeBackRewardAmount.ToString();
		Global.gcSourcedDouble = 0;
		Global.pcSourcedDouble = (double) Global.welcomeBackRewardAmount;
		Global.monetizedGCCollection = Global.monetizedGCCollection;
		Global.monetizedPCCollection += Global.welcomeBackRewardAmount;
		Global.sourceName = "null";
		Global.offerID = "null";
		Global.pitchResult = "null";
		Global.pitchID = "null";
		AnalyticsManager.instance.SendAnalyticsEvent( AnalyticsManager.AnalyticsEventName.currency_sourced );
		MainMenuState.instance.UpdateTreasury();
	}
	
	//Method to Re localize all city names on language change
	public void ReLocalizeCityNames() {
		// Each city refreshes either its unlocked or its locked name labels. citiesUnlocked must
		// have at least as many entries as cities.
		for (int i = 0; i < cities.Length; i++) {
			if (Global.citiesUnlocked[i]) {
				cities[i].unlockedCityName.CheckLocalization();
				cities[i].unlockedStreetName.CheckLocalization();
			} else {
				cities[i].lockedCityName.CheckLocalization();
				cities[i].lockedStreetName.CheckLocalization();
			}
		}

		// Shared labels outside the city list are refreshed as well.
		discountTagOffText.CheckLocalization();
		underConstructiontext.CheckLocalization();
		newQuestAvailableText.CheckLocalization();
		menuHUDCoinOfferLabel.CheckLocalization();
		menuHUDGemOfferLabel.CheckLocalization();
		thanksgivingBestValue.CheckLocalization();
		chineseOfferBestValue.CheckLocalization();
		cyberMondayBestValue.CheckLocalization();
		christmasOfferBestValue.CheckLocalization();
	}
	
	//Called on click carnival announcement timer button
	public void DisplayCarnivalAnnouncementPopup() {
		SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
		// The seasonal event popup takes priority; the carnival timer popup shows only when no
		// seasonal timer is allowed.
		if (SeasonalEventManager.instance.canShowAnnouncementTimerForSeasonalEvent) {
			SeasonalEventAnnouncementPopUp.transform.parent.gameObject.SetActive(true);
			SeasonalEventAnnouncementPopUp.SetActive(true);
		} else {
			carnivalAnouncementTimerPopup.transform.parent.gameObject.SetActive(true);
			carnivalAnouncementTimerPopup.SetActive(true);
		}
	}
	
	//Called on click carnival announcement timer popup close button
	public void CloseCarnivalAnnouncementPopup() {
		SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
		// Only the popup is deactivated; its parent and the city map canvas are left as they are.
		carnivalAnouncementTimerPopup.SetActive(false);
	}
	
	//Flag to check whether carnival announcement popup is showing first time for the month
	public static bool isAnnouncingFirstTimeForTheMonth {
		get {
			// Stored in PlayerPrefsX and reads as true when the key has never been written.
			return PlayerPrefsX.GetBool("isAnnouncingFirstTimeForTheMonth", true);
		}
		set {
			PlayerPrefsX.SetBool("isAnnouncingFirstTimeForTheMonth", value);
		}
	}

	//Method to load carnival announcement start time
	public void LoadAnnouncementStartTime() {
		// Loads the saved date, month, year and time into Global before the challenge time is
		// read.
		Global.LoadDate();
		Global.LoadMonth();
		Global.LoadYear();
		Global.LoadTime();
		// A cityIDForEnableChallenge of -1 or an empty trigger time means no challenge is
		// scheduled. Otherwise the window runs from three days before the trigger up to the
		// trigger itself; for example, a noon trigger on day 10 opens at noon on day 7.
		if (Global.cityIDForEnableChallenge != -1 && !string.IsNullOrEmpty(Global.ChallengeTriggerTime)) {
			startDateCarnivalAnnouncement = Convert.ToDateTime(Global.ChallengeTriggerTime).AddDays(-3);
			endDateCarnivalAnnouncement = Convert.ToDateTime(Global.ChallengeTriggerTime);
			// Server time is used when online and the device clock when offline; the coroutine
			// starts only while now is inside the window.
			if (MenuSystem.CheckInternetConnection()) {
				if (startDateCarnivalAnnouncement <= SessionHandler.instance.currentTimeFromServer && SessionHandler.instance.currentTimeFromServer < endDateCarnivalAnnouncement) {
					canShowAnnouncementTimer = true;
					StartCoroutine(CheckForAnnouncementPopupAndTimer());
				}
			} else {
				if (startDateCarnivalAnnouncement <= DateTime.Now && DateTime.Now < endDateCarnivalAnnouncement) {
					canShowAnnouncementTimer = true;
					StartCoroutine(CheckForAnnouncementPopupAndTimer());
				}
			}
		}
	}
	
	//Method to check for carnival announcement popup and timer
	private IEnumerator CheckForAnnouncementPopupAndTimer() {
		// The timer button always appears. The popup opens automatically only while the first-time
		// flag is true, and the flag is then cleared.
		carnivalAnouncementTimerButton.SetActive(true);
		if (isAnnouncingFirstTimeForTheMonth) {
			carnivalAnouncementTimerPopup.SetActive(true);
			isAnnouncingFirstTimeForTheMonth = false;
		}
		while (canShowAnnouncementTimer) {
			// The label updates every 0.2 seconds, and the time source is chosen again on each
			// tick.
			yield return new WaitForSeconds(0.2f);
			TimeSpan remaingTime;
			if (MenuSystem.CheckInternetConnection()) {
				remaingTime = endDateCarnivalAnnouncement - SessionHandler.instance.currentTimeFromServer;
			} else {
				remaingTime = endDateCarnivalAnnouncement - DateTime.Now;
			}
			var day = remaingTime.Days;
			var hour = remaingTime.Hours;
			var min = remaingTime.Minutes;
			var sec = remaingTime.Seconds;
			// Seconds are left out of the label. For example, 2 days, 5 hours, 13 minutes and 40
			// seconds displays as "2d:5h:13m".
			var timeRemaining = day + "d:" + hour + "h:" + min + "m";
			carnivalAnouncementTimerText.text = timeRemaining;
			carnivalAnouncementTimerTextForPopup.text = timeRemaining;
			// TimeSpan parts share one sign, so the loop ends once the remainder reaches zero or
			// goes negative. The first-time flag is reset for the next announcement.
			if (day <= 0 && hour <= 0 && min <= 0 && sec <= 0) {
				canShowAnnouncementTimer = false;
				isAnnouncingFirstTimeForTheMonth = true;
				carnivalAnouncementTimerButton.SetActive(false);
				// The challenge is unlocked and saved only when online; offline, the countdown
				// ends without unlocking it.
				if (Global.cityIDForEnableChallenge != -1 && MenuSystem.CheckInternetConnection()) {
					Global.isChallangeUnlocked[Global.cityIDForEnableChallenge] = true;
					Global.SaveChallengeCityDetails();
					settingChallengeUI();
				}
			}
		}
	}
	
	//Method to load location discount time
	private IEnumerator LocationDiscountTimer() {
		// Runs until the start time string is empty; the expiry branch clears it, which ends the
		// loop.
		while (!string.IsNullOrEmpty(Global.LocationDiscountStartTimeNew)) {
			yield return new WaitForSeconds(1f);
			// The discount expires eight hours after its start. For example, a start at 09:00
			// expires at 17:00, and at 12:30 the label reads "0d:4h:30m".
			var expiryTime = Convert.ToDateTime(Global.LocationDiscountStartTimeNew).AddHours(8);
			var remaingTime = expiryTime - DateTime.Now;
			var day = remaingTime.Days;
			var hour = remaingTime.Hours;
			var min = remaingTime.Minutes;
			var sec = remaingTime.Seconds;
			var timeRemaining = day + "d:" + hour + "h:" + min + "m";
			cityUnlockPopUpDiscountTimer.text = timeRemaining;
			// Days are not checked. Expiry hides the for-sale tag and the timer and records that
			// the discount has expired.
			if (hour <= 0 && min <= 0 && sec <= 0) {
				forSaleDiscountTag.SetActive(false);
				Global.LocationDiscountStartTimeNew = string.Empty;
				cityUnlockPopUpDiscountTimerObject.SetActive(false);
				Global.IsLocationDiscountTimerExpiredNew = true;
			}
		}
	}
	
	//Call on click HotAirBalloon prefab
	public void OnClickHotAirBalloon() {
		// Plays the disabled-tap sound and reuses the city-not-unlocked popup with an empty name
		// and the hot air balloon description.
		SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
		cityNotImplementedName.text = string.Empty;
		if (Global.oldLanguageSelected == "Arabic") {
			cityNotImplementedDesc.text = ArabicFixer.Fix(Localization.Get("hotAirBaloonDesc"), false, false);
			if (cityNotImplementedDesc.alignment == TextAnchor.MiddleLeft) {
				cityNotImplementedDesc.alignment = TextAnchor.MiddleRight;
			}
		} else {
			cityNotImplementedDesc.text = Localization.Get("hotAirBaloonDesc");
		}

		cityNotUnlockedPopUp.transform.parent.gameObject.SetActive(true);
		cityNotUnlockedPopUp.SetActive(true);
		CityMapScreenCanvas.transform.parent.gameObject.SetActive(false);
		CityMapScreenCanvas.SetActive(false);
	}
	
	//Method to call when click fresh user reward claim button
	public void OnClickClaimForFreshUserRewardPopup() {
		// Returns early once the reward is granted; the flag is set only after the grant and the
		// analytics steps.
		if (Global.isFreshUserAwardedWithGems) {
			return;
		}
		SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
		// Follows the same TG and currency-source steps as the welcome back reward, but the
		// treasury refreshes before the analytics event is sent.
		GameManager.TG += Global.gemValueForFreshUserReward;
		MainMenuState.instance.UpdateTreasury();
		Global.sourceType = "Fresh User Reward";
		Global.gcSourced = "0";
		Global.pcSourced = Global.gemValueForFreshUserReward.ToString();
		Global.gcSourcedDouble = 0;
		Global.pcSourcedDouble = (double) Global.gemValueForFreshUserReward;
		Global.monetizedGCCollection = Global.monetizedGCCollection;
		Global.monetizedPCCollection += Global.gemValueForFreshUserReward;
		Global.sourceName = "null";
		Global.offerID = "null";
		Global.pitchResult = "null";
		Global.pitchID = "null";
		AnalyticsManager.instance.SendAnalyticsEvent( AnalyticsManager.AnalyticsEventName.currency_sourced ); 
		Global.isFreshUserAwardedWithGems = true;
		// The popup closes 0.2 seconds later through Invoke by method name.
		Invoke("DisableFreshUserRewardPopup", 0.2f);
	}
	
	// Method to disable fresh user reward pop upon cancel button click
	public void DisableFreshUserRewardPopup() {
		freshUserGemRewardPopup.transform.parent.gameObject.SetActive(false);
		freshUserGemRewardPopup.SetActive(false);
		CityMapScreenCanvas.transform.parent.gameObject.SetActive(true);
		CityMapScreenCanvas.SetActive(true);
	}
	
	// Method to enable fresh user reward pop up canvas
	public void EnableFreshUserRewardPopup() {
		// Shown only to a fresh user who has not yet received the gems, while the server switch is
		// on and the welcoming onboarding is not finished.
		if (Global.isFreshUser && !Global.isFreshUserAwardedWithGems && Global.isFreshUserRewardSwitchOn && !Global.isWelcomingOnBoardingDone) {
			freshUserGemRewardPopup.transform.parent.gameObject.SetActive(true);
			freshUserGemRewardPopup.SetActive(true);
			CityMapScreenCanvas.transform.parent.gameObject.SetActive(false);
			CityMapScreenCanvas.SetActive(false);
		}
	}
	
	// Method to load data loss reward and show it in MenuBoard popup
	public void EnableDataLossRewardPopUp() {
		// Requires the reward not yet given, a previous login mode other than the string "null",
		// and the server flag set. The label shows the reward amount.
		if (!Global.isRewardGivenForDataLoss && !PBManager.PreviousPBLoginMode.Equals("null") && Global.dataLossRewardEnableOnServer) {
			dataLossRewardGemsText.text = Global.gemValueForDataLossReward.ToString();
			dataLossRewardPopUp.transform.parent.gameObject.SetActive(true);
			dataLossRewardPopUp.SetActive(true);
			CityMapScreenCanvas.transform.parent.gameObject.SetActive(false);
			CityMapScreenCanvas.SetActive(false);
		}
	}
	
	// Method to disable data loss reward popup
	public void DisableDataLossRewardPopup() {
		// Only hides the popup and restores the map; it does not change isRewardGivenForDataLoss.
		dataLossRewardPopUp.transform.parent.gameObject.SetActive(false);
		dataLossRewardPopUp.SetActive(false);
		CityMapScreenCanvas.transform.parent.gameObject.SetActive(true);
		CityMapScreenCanvas.SetActive(true);
	}
}
