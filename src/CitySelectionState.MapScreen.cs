using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System;
using ArabicSupport;
using Facebook.Unity;

public partial class CitySelectionState : MenuState
{
	public void CheckChallengeTrigger()
	{
		SessionHandler.instance.CheckChallengeOver();
		PlayerExperience.CalculatePlayerExperience();
		PlayerExperience.SetHUDValue();

		if (Global.citiesDownloaded[2])
		{
			if (Game.myBundle[2] == null)
			{
				Game.instance.StartLoadingBundle(2);
			}
		}
		if (Global.citiesDownloaded[3])
		{
			if (Game.myBundle[3] == null)
			{
				Game.instance.StartLoadingBundle(3);
			}
		}
		if (Global.citiesDownloaded[4])
		{
			if (Game.myBundle[4] == null)
			{
				Game.instance.StartLoadingBundle(4);
			}
		}
		if (Global.citiesDownloaded[5])
		{
			if (Game.myBundle[5] == null)
			{
				Game.instance.StartLoadingBundle(5);
			}
		}
		if (Global.citiesDownloaded[7])
		{
			if (Game.myBundle[7] == null)
			{
				Game.instance.StartLoadingBundle(7);
			}
		}
		if (Global.citiesDownloaded[8])
		{
			if (Game.myBundle[8] == null)
			{
				Game.instance.StartLoadingBundle(8);
			}
		}
		if (Global.citiesDownloaded[9])
		{
			if (Game.myBundle[9] == null)
			{
				Game.instance.StartLoadingBundle(9);
			}
		}
		if (Global.citiesDownloaded[10])
		{
			if (Game.myBundle[10] == null)
			{
				Game.instance.StartLoadingBundle(10);
			}
		}
		if (Global.citiesDownloaded[11])
		{
			if (Game.myBundle[11] == null)
			{
				Game.instance.StartLoadingBundle(11);
			}
		}
		if (Global.citiesDownloaded[12])
		{
			if (Game.myBundle[12] == null)
			{
				Game.instance.StartLoadingBundle(12);
			}
		}
		if (Global.citiesDownloaded[13])
		{
			if (Game.myBundle[13] == null)
			{
				Game.instance.StartLoadingBundle(13);
			}
		}


		LocalLizeForSaletext();
		LocalizeChallangeText(-1);

		if (Global.cityIDForEnableChallenge != -1)
		{
			StartCoroutine(DisableCityNameOnCityChallenge());
		}
	}

	IEnumerator DisableCityNameOnCityChallenge()
	{
		bool temp = false;
		if (Global.cityIDForEnableChallenge != -1)
		{
			if (Global.isChallangeUnlocked[Global.cityIDForEnableChallenge])
			{
				temp = true;
			}
		}
		yield return new WaitUntil(() =>
		{
			bool tempForUpadte = true;
			return temp == tempForUpadte;
		});
		if (Global.cityIDForEnableChallenge != -1)
		{
			carnivalAnouncementTimerButton.SetActive(false);
			Global.ChallengeFirstTime = false;
		}
	}

	public void LoadGame()
	{
		menuHUD.transform.parent.gameObject.SetActive(true);
		menuHUD.SetActive(true);
		SetFortuneWheel(Global.isCasinoEnabled);
		Global.LoadLFiredUnlock();
		Global.LoadLFiredEnable();
		Global.LoadLFiredCompleted();
		Global.LoadChallTotCoins();
		Global.LoadChallTotGems();
		citySelectionObj.transform.parent.gameObject.SetActive(true);
		citySelectionObj.SetActive(true);
		SetFriendsUI();
		Global.LoadDate();
		Global.LoadTime();
		Global.LoadMonth();
		Global.LoadYear();
		Global.LoadChallangeTimer();
		CheckChallengeTrigger();
		GetCityIDForEnableChallenge();
		settingChallengeUI();
		CheckCities();
		if (MenuSystem.CheckInternetConnection() && FB.IsLoggedIn)
		{
			if (FacebookManager.playerLeaderBoardList.Count <= 0)
			{
				FacebookManager.instance.GetFriendScore();
			}
		}
	}

	IEnumerator SetCityUI()
	{
		yield return new WaitForSeconds(0.01f);
		CheckCities();
	}

	public void OnDownloadCityLoadCityName()
	{
		if (Global.oldLanguageSelected == "Arabic")
		{
			downloadPopupHeader.text = ArabicFixer.Fix(Localization.Get(cityKeys[Global.cityID]),false,false);
			if (downloadPopupHeader.alignment == TextAnchor.MiddleLeft)
			{
				downloadPopupHeader.alignment = TextAnchor.MiddleRight;
			}
		}
		else
		{
			downloadPopupHeader.text = Localization.Get(cityKeys[Global.cityID]);
		}
	}
	public void OnClickCruiseRoyale()
	{
		if (MenuSystem.isBackDisabled && Global.isCruiseRoyaleOnBoardingDone)
		{
			return;
		}

		if (!MenuSystem.HasConnection())
		{
			SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
			cointogemconverter.errorPopUp.SetActive(true);
			cointogemconverter.errorPopUp.GetComponent<Canvas>().sortingOrder = 75;
			return;
		}

		SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
		MenuSystem.instance.changeState(StateID.SlotMachineState, false);
		if (!Global.isCruiseRoyaleOnBoardingDone)
		{
			OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.takeATripOnCruiseRoyaleMsg);
			OnBoarding.instance.onBoardingPlaying = false;
		}
	}

	public void OnClickCruiseRoyaleInfo()
	{
		SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
		cruiseRoyaleInfoPopUp.transform.parent.gameObject.SetActive(true);
		cruiseRoyaleInfoPopUp.SetActive(true);
		CityMapScreenCanvas.transform.parent.gameObject.SetActive(false);
		CityMapScreenCanvas.SetActive(false);
		if (Global.oldLanguageSelected == "Arabic")
		{
			cruiseRoyaleUnlockInfo.text = ArabicFixer.Fix(Localization.Get("reqExpLvl") +
			" " + Global.unlockCasinoExperienceLevel + " " + Localization.Get("toUnlock"),false,false);
			if (cruiseRoyaleUnlockInfo.alignment == TextAnchor.MiddleLeft)
			{
				cruiseRoyaleUnlockInfo.alignment = TextAnchor.MiddleRight;
			}
		}
		else
		{
			cruiseRoyaleUnlockInfo.text = Localization.Get("reqExpLvl") +
			" " + Global.unlockCasinoExperienceLevel + " " + Localization.Get("toUnlock");
		}
	}

	public void OnClickCloseCruiseRoyale()
	{
		cruiseRoyaleInfoPopUp.transform.parent.gameObject.SetActive(false);
		cruiseRoyaleInfoPopUp.SetActive(false);
		CityMapScreenCanvas.transform.parent.gameObject.SetActive(true);
		CityMapScreenCanvas.SetActive(true);
		SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
	}
	public void ShowCruiseRoyaleOnBoarding()
	{
		if (Global.isCasinoEnabled && !Global.allLevelComplete)
		{
			if (!Global.isCruiseRoyaleOnBoardingDone && PlayerExperience.PL >= Global.unlockCasinoExperienceLevel && !Global.isShowingDailyReward && !Global.isPlayerLevelUp)
			{
				cruiseRoyalePlayButton.SetActive(true);
				cruiseRoyaleLockButton.SetActive(false);
				cruiseRoyaleShipImage.gameObject.SetActive(true);
				cruiseRoyaleShipImage.sprite = coloredCasinoShip;
				OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.takeATripOnCruiseRoyaleMsg);
				OnBoarding.instance.onBoardingPlaying = true;
			}
			else if (PlayerExperience.PL >= Global.unlockCasinoExperienceLevel && Global.isCruiseRoyaleOnBoardingDone)
			{
				cruiseRoyaleShipImage.gameObject.SetActive(true);
				cruiseRoyaleShipImage.sprite = coloredCasinoShip;
				cruiseRoyalePlayButton.SetActive(true);
				cruiseRoyaleLockButton.SetActive(false);
			}
		}
		else if (PlayerExperience.PL >= Global.unlockCasinoExperienceLevel && Global.isCruiseRoyaleOnBoardingDone)
		{
			cruiseRoyaleShipImage.gameObject.SetActive(true);
			cruiseRoyaleShipImage.sprite = coloredCasinoShip;
			cruiseRoyalePlayButton.SetActive(true);
			cruiseRoyaleLockButton.SetActive(false);
		}
	}

	public void ShowOnBoarding()
	{
		if (!Global.isWelcomingOnBoardingDone && !Global.isShowingDailyReward)
		{
			tutorialCity.nameText.text = cities[Global.cityID].name;
			tutorialCity.allStarsAchievedText.text = CalculateStarsAchieved(Global.cityID) + "/" + (Global.totalLevelsPerCity[Global.cityID] * 3);
			tutorialCity.totalLevelsText.text = levelUnlockCount[Global.cityID] + "/" + Global.totalLevelsPerCity[Global.cityID];
			if (SettingScript.languageSelected.Equals(Languages.ENGLISH) || Global.oldLanguageSelected.Equals("English"))
            {         
				foodonboarding.SetActive(true);
				foodonboardingText.SetActive(true);
			}
			else
            {
				foodonboardingText.SetActive(false);
				foodonboarding.SetActive(true);
			}
		}
	}
	public void WelcomingOnBoarding()
	{
		if (!Global.isWelcomingOnBoardingDone)
		{
			Global.isTapped = true;
		}
	}
	public override void OnBack()
	{
		if (MainMenuState.instance)
		{
			if (MainMenuState.instance.multipleDeviceOnlinePopUp.activeInHierarchy)
			{
				return;
			}
		}

		if (MiniStoreScript.instance != null)
		{
			if (MainMenuState.instance.notificationPopUp.activeSelf)
			{
				MainMenuState.instance.DisableNotificationPopUp();
				back = true;
				return;
			}
			if (MiniStoreScript.instance.transform.GetChild(0).gameObject.activeSelf)
			{
				back = true;
				SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
				MiniStoreScript.instance.DisableMiniStore(false);
				return;
			}
		}

		if (AdManager.instance != null && AdManager.instance.cappedTVObjects.NextAdAvailablePopup != null && AdManager.instance.cappedTVObjects.NextAdAvailablePopup.activeSelf)
		{
			AdManager.instance.DisableCapTVAdPopup();
			back = true;
			return;
		}

		if (MenuSystem.instance.starterPack.activeSelf)
		{
			if (MainMenuState.instance.notificationPopUp.activeSelf)
			{
				MainMenuState.instance.DisableNotificationPopUp();
				back = true;
				return;
			}
			MenuSystem.instance.DisableStarterPack();
			back = true;
			return;
		}
		if (ChristmasOffer.instance.christmasOfferPopUp.activeSelf)
		{
			if (MainMenuState.instance.notificationPopUp.activeSelf)
			{
				MainMenuState.instance.DisableNotificationPopUp();
				back = true;
				return;
			}
			if (SeasonalEventManager.instance.EventEndPopUp != null)
			{
				if (SeasonalEventManager.instance.EventEndPopUp.activeSelf)
				{
					back = true;
					SeasonalEventManager.instance.EventEndPopUp.SetActive(false);
					return;
				}
			}
			ChristmasOffer.instance.DisableChristmasOfferPopUp();
			back = true;
			return;
		}
		if (ChineseNewYearEvent.instance.chineseOfferPopUp.activeSelf)
		{
			if (MainMenuState.instance.notificationPopUp.activeSelf)
			{
				MainMenuState.instance.DisableNotificationPopUp();
				back = true;
				return;
			}
			if (SeasonalEventManager.instance.EventEndPopUp != null)
			{
				if (SeasonalEventManager.instance.EventEndPopUp.activeSelf)
				{
					back = true;
					SeasonalEventManager.instance.EventEndPopUp.SetActive(false);
					return;
				}
			}
			ChineseNewYearEvent.instance.DisableChineseOfferPopUp(false);
			back = true;
			return;
		}
		if (ChineseNewYearEvent.instance.chineseOfferEventEndPopup.activeSelf)
		{
			ChineseNewYearEvent.instance.DisableEventOverPopUp();
			back = true;
			return;
		}
		if (ChristmasOffer.instance.christmasOfferEventEndPopup.activeSelf)
		{
			ChristmasOffer.instance.DisableEventOverPopUp();
			back = true;
			return;
		}

		if (thanksGivingEvent.eventOverPopUp.activeSelf)
		{
			thanksGivingEvent.thanksGivingBG.SetActive(false);
			thanksGivingEvent.eventOverPopUp.SetActive(false);
			back = true;
			return;
		}
		if (challengeRewardPopup.activeSelf)
		{
			back = true;
			ClickOnChallengeRewardPopUp();
			return;
		}
		if (freshUserGemRewardPopup.activeSelf)
		{
			back = true;
			OnClickClaimForFreshUserRewardPopup();
			return;
		}
		if (dataLossRewardPopUp.activeSelf)
		{
			back = true;
			OnClickClaimForDataLossRewardPopup();
			return;
		}
		if (customerSupportPopup.activeSelf)
		{
			back = true;
			DisableCustomerSupportPopup();
			return;
		}
		if (carnivalAnouncementTimerPopup.activeSelf)
		{
			back = true;
			CloseCarnivalAnnouncementPopup();
			return;
		}
		if (SeasonalEventManager.instance.seasonalEventAnnouncementPopUp1 != null)
		{
			if (SeasonalEventManager.instance.seasonalEventAnnouncementPopUp1.activeSelf)
			{
				back = true;
				SeasonalEventManager.instance.seasonalEventAnnouncementPopUp1.transform.parent.gameObject.SetActive(false);
				SeasonalEventManager.instance.seasonalEventAnnouncementPopUp1.SetActive(false);
				SeasonalEventManager.instance.CityMapCanvas.transform.parent.gameObject.SetActive(true);
				SeasonalEventManager.instance.CityMapCanvas.SetActive(true);
				return;
			}
		}
		if (SeasonalEventManager.instance.HalloweenParticipatePopup != null)
		{
			if (SeasonalEventManager.instance.HalloweenParticipatePopup.activeSelf)
			{
				back = true;
				SeasonalEventManager.instance.HalloweenParticipatePopup.transform.parent.gameObject.SetActive(false);
				SeasonalEventManager.instance.HalloweenParticipatePopup.SetActive(false);
				SeasonalEventManager.instance.CityMapCanvas.transform.parent.gameObject.SetActive(true);
				SeasonalEventManager.instance.CityMapCanvas.SetActive(true);
				return;
			}
		}
		if (SeasonalEventManager.instance.EventEndPopUp != null)
		{
			if (SeasonalEventManager.instance.EventEndPopUp.activeSelf)
			{
				back = true;
				SeasonalEventManager.instance.EventEndPopUp.transform.parent.gameObject.SetActive(false);
				SeasonalEventManager.instance.EventEndPopUp.SetActive(false);
				SeasonalEventManager.instance.CityMapCanvas.transform.parent.gameObject.SetActive(true);
				SeasonalEventManager.instance.CityMapCanvas.SetActive(true);
				return;
			}
		}
		if (MainMenuState.instance.notificationPopUp.activeSelf)
		{
			if (loadingScreen.activeSelf)
			{
				loadingScreen.SetActive(false);
			}
			MainMenuState.instance.DisableNotificationPopUp();
			back = true;
			return;
		}
		if (ChallangeModeFineshPopup.activeSelf)
		{
			back = true;
			closeChallengeOverPopUp();
			return;
		}
		if (MenuSystem.isBackDisabled)
		{
			return;
		}
		if (OnBoarding.instance.onBoardingPlaying)
		{
			Global.isTapped = true;
			back = true;
			return;
		}
		if (welcomeBackRewardPopUp.activeSelf)
		{
			OnClickClaimWelcomeBackReward();
			back = true;
			return;
		}
		if (DailyRewardSystem.instance.dailyRewardPopUp.activeSelf)
		{
			DailyRewardSystem.instance.ClaimAmount();
			back = true;
			return;
		}



		if (PitchSystem.instance.offerPopup.activeSelf)
		{
			back = true;
			PitchSystem.instance.offerPopup.transform.parent.gameObject.SetActive(false);
			PitchSystem.instance.offerPopup.SetActive(false);
			PitchSystem.instance.CityMapCanvas.transform.parent.gameObject.SetActive(true);
			PitchSystem.instance.CityMapCanvas.SetActive(true);
			return;
		}
		if (PitchSystem.instance.starterPack.activeSelf)
		{
			back = true;
			PitchSystem.instance.starterPack.transform.parent.gameObject.SetActive(false);
			PitchSystem.instance.starterPack.SetActive(false);
			PitchSystem.instance.CityMapCanvas.transform.parent.gameObject.SetActive(true);
			PitchSystem.instance.CityMapCanvas.SetActive(true);
			return;
		}
		if (Global.isPlayerLevelUp || MainMenuState.instance.playerLevelUpScreen.activeSelf || MainMenuState.instance.newCityUnlockLevelUpScreen.activeSelf)
		{
			SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
			MainMenuState.instance.DisableLevelUpScreen();
			back = true;
			return;
		}
		if (allLevelsCompletedPopUp.activeSelf)
		{
			DisableAllLevelComplete();
			back = true;
			return;
		}
		if (MainMenuState.instance.textPopUp.activeInHierarchy)
		{
			MainMenuState.instance.DisableTextPopUp();
			back = true;
			return;
		}
		if (cities[Global.cityID].challangeModepopup.activeSelf)
		{
			cities[Global.cityID].challangeModepopup.transform.parent.gameObject.SetActive(false);
			cities[Global.cityID].challangeModepopup.SetActive(false);
			CityMapScreenCanvas.transform.parent.gameObject.SetActive(true);
			CityMapScreenCanvas.SetActive(true);
			cities[Global.cityID].challangeModepopupProducts.SetActive(false);
			back = true;
			return;
		}
		if (stats.levelRewardPopUp.activeSelf)
		{
			OnClickCloseHelpPopUp();
			back = true;
			return;
		}
		if (stats.statScreen.activeSelf)
		{
			OnClickHideStatButton();
			back = true;
			return;
		}
		if (cityNotUnlockedPopUp.activeSelf)
		{
			OnClickCloseCityNotUnlockedPopUp();
			back = true;
			return;
		}
		if (cityUnlockInfoObjects.cityLockedPopUp.activeSelf)
		{
			OnClickCloseCityNotUnlockedPopUp();
			back = true;
			return;
		}
		if (downloadCityPopup.activeSelf)
		{
			SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
			Game.instance.StopLoadingBundle(Global.cityID);
			downloadCityPopup.transform.parent.gameObject.SetActive(false);
			downloadCityPopup.SetActive(false);
			CityMapScreenCanvas.transform.parent.gameObject.SetActive(true);
			CityMapScreenCanvas.SetActive(true);
			back = true;
			return;
		}
		if (cruiseRoyaleInfoPopUp.activeSelf)
		{
			OnClickCloseCruiseRoyale();
			back = true;
			return;
		}
		if (thanksGivingEvent.thanksGivingOfferPopUp.activeSelf)
		{
			thanksGivingEvent.DisableThanksGivingPopUp();
			back = true;
			return;
		}
		if (thanksGivingEvent.cyberMondayOfferPopUp.activeSelf)
		{
			thanksGivingEvent.DisableCyberMondayPopUp();
			back = true;
			return;
		}
		if (DailyQuestUIHandler.Instance.isUIActive)
		{
			DailyQuestUIHandler.Instance.OnClickShowUIButton();
			back = true;
			return;
		}
		if (MenuSystem.instance.GetComponent<SettingScript>().enabled)
		{
			if (MenuSystem.instance.GetComponent<SettingScript>().languageSelectPopup.activeSelf)
			{
				MenuSystem.instance.GetComponent<SettingScript>().OnCloseLanguageSelectionPopUp();
				back = true;
				return;
			}
			else
			{
				GetComponent<SettingScript>().OnSettingsBack();
				back = true;
				return;
			}
		}

	}

	public override void OnExit()
	{
		base.enabled = false;
		mainMenuScreen.SetActive(false);
		if (CanHideCityselection)
		{
			citySelectionObj.transform.parent.gameObject.SetActive(false);
			citySelectionObj.SetActive(false);
		}
		if (allLevelsCompletedPopUp.activeSelf)
        {
			allLevelsCompletedPopUp.transform.parent.gameObject.SetActive(false);
			allLevelsCompletedPopUp.SetActive(false);
			CityMapScreenCanvas.transform.parent.gameObject.SetActive(true);
			CityMapScreenCanvas.SetActive(true);
        }
	}


	void Update()
	{
		if (!isAudioOn)
		{
			isAudioOn = true;
			SoundManager.instance.PlayBGSound(SoundState.BG_MUSIC_MAIN);
		}
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (MenuSystem.isBackDisabled)
			{
				return;
			}
			if (MenuSystem.instance.dataSyncInProgressPopUp.activeSelf)
			{
				return;
			}
			if (MenuSystem.instance.loadingScreen.activeSelf)
			{
				return;
			}
			if (MenuSystem.instance.resetSyncPopUp.activeSelf)
			{
				return;
			}
			OnBack();
			if (!back)
			{
				if (exitValue < 1)
				{
					exitValue = 1;
					SessionHandler.instance.SaveSessionData();
					Invoke("ResetExitValue", 3);
					string message;
					if (Global.oldLanguageSelected == "Arabic")
                    {
						message = ArabicFixer.Fix(Localization.Get("pressAgainToExit"),false,false);
					}
					else
                    {
						message = Localization.Get("pressAgainToExit");
					}
					if (Global.oldLanguageSelected == "Arabic")
					{
					    message = "pressAgainToExit";
					    showToast(message);
					}
                    else
                    {
					    showToast(message);
					}
				}

				else
				{
					CancelInvoke("resetExitValue");
					AndroidNative.instance.CancelToast();					
					Invoke("ExitGame", 1f);
				}
			}
			back = false;
		}
#if UNITY_ANDROID
		InitPlugins.instance.CheckGoogleplayLoggIn();
#endif

		if (!Global.IsSpaceStreetTripOnBoardingDone && !OnboardingSpaceCallOnce && Global.unlockCityExperienceLevel[14] == 1 && ischeckforSpaceStreetOnBoarding && !Global.citiesUnlocked[14] && !OnBoarding.instance.onBoardingPlaying)
        {
			if (IsNoPopUpActive())
			{
				SpaceStreetOnBoarding(true);
				OnboardingSpaceCallOnce = true;
			}
        }
		
	}

	public bool IsNoPopUpActive()
    {
		if (DailyRewardSystem.instance.dailyRewardPopUp.activeSelf ||
		   carnivalAnouncementTimerPopup.activeSelf
		   || freshUserGemRewardPopup.activeSelf || dataLossRewardPopUp.activeSelf
		   || MainMenuState.instance.notificationPopUp.activeSelf
		   || welcomeBackRewardPopUp.activeSelf
		   || (SeasonalEventManager.instance.EventEndPopUp != null && SeasonalEventManager.instance.EventEndPopUp.activeSelf)
		   || (SeasonalEventManager.instance.seasonalEventAnnouncementPopUp1 != null && SeasonalEventManager.instance.seasonalEventAnnouncementPopUp1.activeSelf)
		   || ChineseNewYearEvent.instance.chineseBG.activeSelf
		   || ChineseNewYearEvent.instance.chineseOfferEventEndPopup.activeSelf
		   || MenuSystem.instance.starterPack.activeSelf
		   || allLevelsCompletedPopUp.activeSelf)
		{
			return false;
		}
        else
        {
			return true;
        }
    }
	private void ExitGame()
	{
		notificationManager.SetNotifications();
		#if UNITY_ANDROID
				System.Diagnostics.Process.GetCurrentProcess().Kill();
		#elif UNITY_IOS
				Application.Quit();
		#endif
	}
	void ResetExitValue()
	{
		exitValue = 0;
	}
	public void showToast(string msg)
	{
#if UNITY_ANDROID
		AndroidNative.instance.ShowToast(msg, true);
#elif UNITY_IOS
		MenuSystem.instance.IOSToast(true, msg,3);

#endif
	}



	public void CheckCities()
	{
		for (int i = 0; i < cities.Length; i++)
		{
			if (i <= Global.totalCitiesImplemented)
			{
				cities[i].nameText.text = cities[i].name;
				if (i > 0)
				{
					cities[i].lockedNameText.text = cities[i].name;
					cities[i].itemLocked.SetActive(!Global.citiesUnlocked[i]);
					cities[i].itemUnlocked.SetActive(Global.citiesUnlocked[i]);
					for (int j = 0; j < Global.isChallengeEnabled.Length; j++)
					{
						if (Global.isChallangeUnlocked[j] && Global.isChallengeEnabled[j])
						{
							for (int k = 0; k < 3; k++)
							{
								fbFriendUI.profilePics[k].gameObject.SetActive(false);
							}
							cities[j].challangeImage.SetActive(true);
						}
					}
					if (PlayerExperience.PL >= Global.unlockCityExperienceLevel[i] 
						&& i < Global.totalCitiesImplemented + 1)
					{
						cities[i].glowButton.SetActive(true);
						cities[i].glowButtonAnimator.enabled = true;
						cities[i].lockImage.sprite = cityAvailableLockImage;
						cities[i].truckForSaleText.gameObject.SetActive(true);
						cities[i].lockedCityBG.sprite = coloredCitySprites[i];
						cities[i].greyShadow.SetActive(false);
					}
				}





				if (i == 14)
				{
					cities[i].allStarsAchievedText.text = CalculateStarsAchieved(i) + "/" +
					90;
					cities[i].totalLevelsText.text = levelUnlockCount[i] + "/" +
					90;
				}
				else
				{
					cities[i].allStarsAchievedText.text = CalculateStarsAchieved(i) + "/" +
					(Global.totalLevelsPerCity[i] * 3);
					cities[i].totalLevelsText.text = levelUnlockCount[i] + "/" +
					Global.totalLevelsPerCity[i];
				}
			}


			cities[Global.LatestUnlockedCityID].cityHighlight.SetActive(true);
			Global.latestCityUnlocked = Global.LatestUnlockedCityID + 1;
		}
	}
	public void LocalLizeForSaletext()
	{
		for (int cityID = 0; cityID < Global.totalCitiesImplemented + 1; cityID++)
		{
			if (PlayerExperience.PL >= Global.unlockCityExperienceLevel[cityID] && cityID < Global.totalCitiesImplemented + 1)
			{
				if (cities[cityID].forsaleText != null)
				{
					if (!cities[cityID].forsaleText.activeSelf)
					{
						cities[cityID].forsaleText.SetActive(true);
					}
					if (Global.oldLanguageSelected == "Arabic")
					{
						cities[cityID].forsaleText.GetComponent<Text>().text = ArabicFixer.Fix(Localization.Get("forSale"), false, false);
						if (cities[cityID].forsaleText.GetComponent<Text>().alignment == TextAnchor.MiddleLeft)
						{
							cities[cityID].forsaleText.GetComponent<Text>().alignment = TextAnchor.MiddleRight;
						}
					}
					else
					{
						cities[cityID].forsaleText.GetComponent<Text>().text = Localization.Get("forSale");
					}

				}
			}
			else
			{
				if (cities[cityID].forsaleText != null)
				{
					if (cities[cityID].forsaleText.activeSelf)
					{
						cities[cityID].forsaleText.SetActive(false);
					}
				}
			}
		}
	}
	public int CalculateStarsAchieved(int cityID)
	{
		int startLevelIndex = cityID * Global.totalLevelsPerCity[cityID];
		int endLevelIndex = Global.totalLevelsPerCity[cityID] + startLevelIndex;
		int totalStars = 0;
		levelUnlockCount[cityID] = 0;
		for (int j = startLevelIndex; j < endLevelIndex; j++)
		{
			if (Global.starsAchievedPerLevel[j] != 0)
			{
				levelUnlockCount[cityID]++;
			}
			totalStars += Global.starsAchievedPerLevel[j];
		}
		return totalStars;
	}
}
