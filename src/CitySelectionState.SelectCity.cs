/*
 * Handles a tap on a city in the city selection menu. It first filters taps by the back-disabled
 * and onboarding state, then records the chosen city in Global. A locked city may call
 * OnClickStatPlayButton and then returns, while an unlocked city sets cityStateID. During the
 * space-street onboarding step only city 14 gets through, and that tap ends onboarding.
 */
using UnityEngine;

public partial class CitySelectionState : MenuState
{
	public void OnSelectCity(int cityID)
	{
		// Outside onboarding, a disabled back state ignores every tap.
		if(MenuSystem.isBackDisabled && !OnBoarding.instance.onBoardingPlaying)
		{
			return;
		}
		if(OnBoarding.instance.onBoardingPlaying)
		{
			// While onboarding plays, only city 14 at the tapOnSpaceStreetUnlockBtn step passes,
			// and every other tap stops here.
			if(OnBoarding.instance.currentBoardingID != InGameBoardingIDs.tapOnSpaceStreetUnlockBtn || cityID != 14)
			{
				return;
			}
		}
		// Onboarding can only still be playing here for that exact step and city. The method
		// clears onboardingPlaying, so the switch below does set CITY14.
		if(OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.tapOnSpaceStreetUnlockBtn && cityID == 14)
		{
			OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.tapOnSpaceStreetUnlockBtn);
			OnBoarding.instance.onBoardingPlaying = false;
			Global.IsSpaceStreetTripOnBoardingDone = true;
			MenuSystem.isBackDisabled = false;
		}
		Global.cityID = cityID;
		Global.TempCityID = Global.cityID;
		// The analytics number is one-based, so cityID 0 reports 1.
		Global.locationNoForAnalytics = cityID + 1;

		if(!Global.citiesUnlocked[cityID])
		{
			SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
			// A locked city calls OnClickStatPlayButton when the tap-for-sale hint shows for city
			// 6, or once welcoming onboarding is done. It then returns with cityStateID unchanged.
			if(onboardingTapforsale.activeSelf && cityID == 6)
			{
				OnClickStatPlayButton();
			}else if(Global.isWelcomingOnBoardingDone)
			{
				OnClickStatPlayButton();
			}
			if(!Global.IsCityUnlockOnBoardingDone)
			{
				Global.IsCityUnlockOnBoardingDone = true;
			}
			return;
		}

		if(!Global.IsCityUnlockOnBoardingDone)
		{
			Global.IsCityUnlockOnBoardingDone = true;
		}
        // Cities 1 to 14 update cityStateID only when onboarding is not playing. Otherwise the
        // previous value stays.
        switch (cityID)
		{
			case 0:
				cityStateID = CityStateID.CITY0;
				break;
			case 1:
				if (!OnBoarding.instance.onBoardingPlaying)
				{
					cityStateID = CityStateID.CITY1;
				}
				break;
			case 2:
				if (!OnBoarding.instance.onBoardingPlaying)
				{
					cityStateID = CityStateID.CITY2;
				}
				break;
			case 3:
				if (!OnBoarding.instance.onBoardingPlaying)
				{
					cityStateID = CityStateID.CITY3;
				}
				break;
			case 4:
				if (!OnBoarding.instance.onBoardingPlaying)
				{
					cityStateID = CityStateID.CITY4;
				}
				break;
			case 5:
				if (!OnBoarding.instance.onBoardingPlaying)
				{
					cityStateID = CityStateID.CITY5;
				}
				break;
			case 6:
				if (!OnBoarding.instance.onBoardingPlaying)
				{
					cityStateID = CityStateID.CITY6;
				}
				break;
			case 7:
				if (!OnBoarding.instance.onBoardingPlaying)
				{
					cityStateID = CityStateID.CITY7;
				}
				break;
			case 8:
				if (!OnBoarding.instance.onBoardingPlaying)
				{
					cityStateID = CityStateID.CITY8;
				}
				break;
			case 9:
				if (!OnBoarding.instance.onBoardingPlaying)
				{
					cityStateID = CityStateID.CITY9;
				}
				break;
			case 10:
				if (!OnBoarding.instance.onBoardingPlaying)
				{
					cityStateID = CityStateID.CITY10;
				}
				break;
			case 11:
				if (!OnBoarding.instance.onBoardingPlaying)
				{
					cityStateID = CityStateID.CITY11;
				}
				break;
			case 12:
				if (!OnBoarding.instance.onBoardingPlaying)
				{
					cityStateID = CityStateID.CITY12;
				}
				break;
			case 13:
				if (!OnBoarding.instance.onBoardingPlaying)
				{
					cityStateID = CityStateID.CITY13;
				}
				break;
			case 14:
				if (!OnBoarding.instance.onBoardingPlaying)
				{
					cityStateID = CityStateID.CITY14;
				}
				break;
			// An ID with no case resets the state to NOWHERE.
			default:
				cityStateID = CityStateID.NOWHERE;
				break;
		}
	}
}
