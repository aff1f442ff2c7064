/*
 * Runs the city stats screen's daily bonus and its help and locked-city pop-ups. Claiming pays the
 * current city's bonus, stores the claim time and starts a coroutine that counts down 24 hours,
 * updating the timer label and progress bar once per second. Per-city state lives in arrays
 * indexed by Global.cityID. The single dailyBonusCoroutine field is stopped before a new timer
 * starts and when the stats screen is hidden, so at most one coroutine writes to the shared stats
 * widgets.
 */
using System;
using System.Collections;
using ArabicSupport;
using UnityEngine;
using UnityEngine.UI;

public partial class CitySelectionState : MenuState
{
	/// <summary>
	/// Stopping the coroutine here keeps it from updating widgets on a screen that is no longer
	/// shown.
	/// </summary>
	public void HideStatScreen()
	{
		stats.statScreen.transform.parent.gameObject.SetActive(false);

		stats.statScreen.SetActive(false);
		CityMapScreenCanvas.transform.parent.gameObject.SetActive(true);
		CityMapScreenCanvas.SetActive(true);

		if (dailyBonusCoroutine != null)
		{
			StopCoroutine(dailyBonusCoroutine);
		}

		Global.invokedFromState = "CitySelectionScreen";
		Global.nextAction = "GoBackToCitySelection";
		AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.location_stat_screen_shown);
	}

	public void OnClickHideStatButton()
	{
		SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
		// During onboarding this button does not close the screen. If allLevelComplete is set, it
		// clears the flag so the cruise onboarding is shown once.
		if (!OnBoarding.instance.onBoardingPlaying)
		{
			HideStatScreen();
			return;
		}

		if (Global.allLevelComplete)
		{
			Global.allLevelComplete = false;
			ShowCruiseRoyaleOnBoarding();
		}
	}

	public void OnClickDailyBonusClaimButton()
	{
		SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
		stats.dailyBonusClaimButton.SetActive(false);
		stats.dailyBonusTimer.gameObject.SetActive(true);
		stats.dailyBonusTimerProgressBar.gameObject.SetActive(true);
		stats.dailyBonusTimerProgressBarBG.gameObject.SetActive(true);
		// The claim time is stored as DateTime.Now text in the current culture, and
		// StartDailyBonusTimer parses it back with Convert.ToDateTime.
		Global.dailyBonusTimer[Global.cityID] = DateTime.Now.ToString();
		Global.SaveDailyBonus();

		isDailyBonustimerEnd[Global.cityID] = false;

		Global.totalCoinsEarnedThroughoutTheGame += Global.dailyBonusAmount[Global.cityID];

		isDailyBonustimerstarted[Global.cityID] = false;
		GameManager.TC += Global.dailyBonusAmount[Global.cityID];
		MainMenuState.instance.UpdateTreasury();
		Global.sourceType = "Daily Location Reward";
		Global.gcSourced = Global.dailyBonusAmount[Global.cityID].ToString();
		Global.pcSourced = "0";
		Global.gcSourcedDouble = Global.dailyBonusAmount[Global.cityID];
		Global.pcSourcedDouble = 0;
		Global.monetizedGCCollection += Global.dailyBonusAmount[Global.cityID];
		Global.monetizedPCCollection += 0;
		Global.sourceName = string.Empty + cityNamesForAnalytics[Global.cityID];
		Global.offerID = "null";
		Global.pitchResult = "null";
		Global.pitchID = "null";
		AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sourced);

		// Claims in city 5 add to a running total, and missions are checked once it reaches 1000.
		// For example, with a bonus of 250 the check first happens on the fourth claim.
		if (Global.cityID == 5)
        {
			Global.TotalDailyCoinCollectInAsianStreat += Global.dailyBonusAmount[(Global.cityID)];
			if(Global.TotalDailyCoinCollectInAsianStreat >= 1000)
            {
				MissionSystemManager.instance.CheckMissions();
			}


		}
		MainMenuState.instance.UpdateTreasury();
		GenerateCollectableCoins.instance.GenerateCoins(10, stats.dailyBonusClaimButton.transform.position, InAppPurchaseScript.instance.coinTargetPos.position);

		if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.statsEarningInfo)
		{
			OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.statsEarningInfo);
			OnBoarding.instance.onBoardingPlaying = false;
		}

		// The flag must be true before the coroutine starts, because its loop ends as soon as the
		// flag is false.
		isDailyBonustimerRunning[Global.cityID] = true;
		if (dailyBonusCoroutine != null)
		{
			StopCoroutine(dailyBonusCoroutine);
		}

		dailyBonusCoroutine = null;
		dailyBonusCoroutine = StartDailyBonusTimer(Global.cityID);
		StartCoroutine(dailyBonusCoroutine);
	}

	public IEnumerator StartDailyBonusTimer(int cityID)
	{
		Debug.Log("cityID:\t" + cityID);
		while (isDailyBonustimerRunning[cityID])
		{
			if (!string.IsNullOrEmpty(Global.dailyBonusTimer[cityID]))
			{
				isDailyBonustimerstarted[cityID] = true;
				DateTime StartTime = Convert.ToDateTime(Global.dailyBonusTimer[cityID]);
				TimeSpan oneday;
				oneday = TimeSpan.FromHours(24);
				// Remaining time is 24h minus elapsed, and Days is folded into Hours. For example,
				// a claim made 90 minutes ago shows 22:30:00.
				TimeSpan TimeDifference = DateTime.Now - StartTime;
				TimeSpan getRemainTime = oneday - TimeDifference;
				int Hours = getRemainTime.Hours + getRemainTime.Days * 24;
				int Minutes = getRemainTime.Minutes;
				int Seconds = getRemainTime.Seconds;
				String TimeStr = String.Format("{0:00}:{1:00}:{2:00}", Hours, Minutes, Seconds);
				// This uses only the Hours, Minutes and Seconds parts of elapsed, so the fill is
				// the elapsed fraction of 86400 seconds. For example, 6 hours elapsed gives 0.25.
				float _CurrentTime = TimeDifference.Hours * 3600 + TimeDifference.Minutes * 60 + TimeDifference.Seconds;
				float _MaxTime = 86400;
				if (stats.dailyBonusTimer != null)
				{
					stats.dailyBonusTimer.text = TimeStr.ToString();
				}

				if (stats.dailyBonusTimerProgressBar != null)
				{
					stats.dailyBonusTimerProgressBar.fillAmount = _CurrentTime / _MaxTime;
				}

				// After 24 hours the remaining span is negative, so every component is zero or
				// below.
				if (Hours <= 0 && Minutes <= 0 && Seconds <= 0)
				{
					// The timer ends and the claim button reappears only when this city's bonus
					// differs from its default. Otherwise the loop keeps ticking, the button stays
					// hidden, and the timer widgets are hidden on every tick.
					if (Global.dailyBonusAmount[cityID] != defaultDailyBonusAmount[cityID])
					{						
						isDailyBonustimerEnd[cityID] = true;
						isDailyBonustimerRunning[cityID] = false;
						if (stats.dailyBonusClaimButton != null)
						{							
							stats.dailyBonusClaimButton.SetActive(true);
						}
					}
					else
					{
						if (stats.dailyBonusClaimButton != null)
						{
							stats.dailyBonusClaimButton.SetActive(false);
						}
					}

					if (stats.dailyBonusTimer != null)
					{
						stats.dailyBonusTimer.gameObject.SetActive(false);
					}

					if (stats.dailyBonusTimerProgressBar != null)
					{
						stats.dailyBonusTimerProgressBar.gameObject.SetActive(false);
					}
				}
			}

			// The countdown refreshes once per second for as long as the running flag stays true.
			yield return new WaitForSeconds(1f);
		}
	}

	public void OnClickShowHelpPopUp(int index)
	{
		SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);

		// The index picks the help text. Any other index leaves infoText as it was but still opens
		// the pop-up.
		switch (index)
		{
		case 0:
			// Arabic text is reshaped with ArabicFixer and switched to right alignment only if it
			// was left-aligned. Other languages do not reset the alignment.
			if (Global.oldLanguageSelected == "Arabic")
            {
				stats.infoText.text = ArabicFixer.Fix(Localization.Get("earnReward24hrs"), false, false);
                if (stats.infoText.alignment == TextAnchor.MiddleLeft)
                {
					stats.infoText.alignment = TextAnchor.MiddleRight;
				}

			}
			else
            {
				stats.infoText.text = Localization.Get("earnReward24hrs");
			}

			break;
		case 1:

			if (Global.oldLanguageSelected == "Arabic")
			{
				stats.infoText.text = ArabicFixer.Fix(Localization.Get("upgradeAdvantage"), false, false);
				if (stats.infoText.alignment == TextAnchor.MiddleLeft)
				{
					stats.infoText.alignment = TextAnchor.MiddleRight;
				}

			}
			else
			{
				stats.infoText.text = Localization.Get("upgradeAdvantage");

			}
			break;
		case 2:
			if (Global.oldLanguageSelected == "Arabic")
			{
				stats.infoText.text = ArabicFixer.Fix(Localization.Get("purchaseAndUpgradeTo"), false, false);
				if (stats.infoText.alignment == TextAnchor.MiddleLeft)
				{
					stats.infoText.alignment = TextAnchor.MiddleRight;
				}

			}
			else
			{
				stats.infoText.text = Localization.Get("purchaseAndUpgradeTo");
			}

			break;
		}

		stats.levelRewardPopUp.SetActive(true);
	}

	public void OnClickCloseHelpPopUp()
	{
		SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
		stats.levelRewardPopUp.SetActive(false);
	}

	public void OnClickCloseCityNotUnlockedPopUp()
	{
		SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);

		// Both locked-city pop-ups are closed and the map canvas is shown, whichever pop-up was
		// open.
		cityNotUnlockedPopUp.transform.parent.gameObject.SetActive(false);
		cityNotUnlockedPopUp.SetActive(false);
		CityMapScreenCanvas.transform.parent.gameObject.SetActive(true);
		CityMapScreenCanvas.SetActive(true);

		cityUnlockInfoObjects.cityLockedPopUp.transform.parent.gameObject.SetActive(false);
		cityUnlockInfoObjects.cityLockedPopUp.SetActive(false);
		CityMapScreenCanvas.transform.parent.gameObject.SetActive(true);
		CityMapScreenCanvas.SetActive(true);

		// If the pop-up came from tapping a locked city without enough currency, that flag is
		// consumed and the pending onboarding is not shown.
		if (PitchSystem.LockedCityTappedNotEnoughCurrency)
        {
			PitchSystem.LockedCityTappedNotEnoughCurrency = false;
		}
		else
        {
			if (Global.allLevelComplete)
			{
				Global.allLevelComplete = false;
				ShowCruiseRoyaleOnBoarding();
			}
		}
		
	}

	/// <summary>
	/// Plays the disabled-tap sound for buttons that cannot be used.
	/// </summary>
	public void PlayDisableSound()
	{
		SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
	}
}
