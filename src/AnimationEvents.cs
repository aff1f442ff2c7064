/*
 * Parameterless public methods that animations or UI can call as a sequence plays. They toggle
 * HUD, loading and cloud objects, play sounds, start onboarding and level-up displays, and load
 * the first city scene. Most act through shared singletons such as MenuSystem, OnBoarding,
 * SoundManager and CitySelectionState, and through static Global flags, so what they do depends on
 * the current menu state. Several clear MenuSystem.isBackDisabled to re-enable back navigation
 * once a transition ends; LoadCityForDemoLevel sets it instead.
 */
using UnityEngine;

public class AnimationEvents:MonoBehaviour {

	public SoundManagerForSplash soundManagerForSplashObj;
	public AudioClip cloudWoosh;
	public GameObject loadingObject;
	public GameObject tipsObject;

	public GameObject[] stars;
	public LevelSelection levelselection;

    public void DisableToolTipAnimator()
    {
        // Assumes the tool tip's first child carries the Animator; without one, GetComponent
        // returns null and this throws.
        levelselection.spaceStreetToolTip.transform.GetChild(0).gameObject.GetComponent<Animator>().enabled = false;
    }

    public void LevelResultAnimationEnd()
    {
        MenuSystem.isBackDisabled = false;
        if (MenuSystem.instance.CurrentStateID != StateID.CitySelectionState)
        {
            
            // In city 0, while the rate-us popup is showing, the HUD is left hidden instead of
            // being shown over it.
            if (Global.cityID == 0 && MenuSystem.instance.GetComponent<LevelResultState>() &&
                MenuSystem.instance.GetComponent<LevelResultState>().RateUspopup.activeSelf)
            {
                return;
            }
            CitySelectionState.instance.menuHUD.transform.parent.gameObject.SetActive(true);
            CitySelectionState.instance.menuHUD.SetActive(true);
        }
    }
    public void Disable30Gems()
    {
        levelselection.gems30.SetActive(false);
    }

	public void ShowOnBoardingOfHand(){
	}

	public void ShowPlayerLevelUp()
	{ 
		// The level-up display runs only outside city selection and only while
		// Global.isPlayerLevelUp is set.
		if (MenuSystem.instance.CurrentStateID != StateID.CitySelectionState && Global.isPlayerLevelUp)
		{	
			StartCoroutine(MainMenuState.instance.ShowPlayerLevelUp());
		} 
	}

	public void ShowMissionOrAchievementOnBoarding()
	{
		if (MenuSystem.instance.CurrentStateID != StateID.CitySelectionState)
		{
			if(MenuSystem.instance.GetComponent<LevelResultState>())
				MenuSystem.instance.GetComponent<LevelResultState>().resultScreenNextButton.enabled = true;
			// A pending level-up blocks both onboardings; otherwise achievement onboarding takes
			// priority over mission onboarding.
			if (!Global.isPlayerLevelUp)
			{

				// Requires customAchievements to hold at least one entry.
				if (!Global.isAchievementOnBoardingDone && CustomAchievementsManager.customAchievements[0].isUnlocked)
				{
					OnBoarding.instance.onBoardingPlaying = true;
					OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.achievementTapOnMissionBtn);
				}
				else if (!Global.isMissionOnBoardingDone && Global.showOnBoardingForMissions)
				{
					OnBoarding.instance.onBoardingPlaying = true;
					OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.missionTapHereMsg1);
				}
			}
		}

		// The mission button is re-enabled outside city selection even when a level-up blocked
		// onboarding above.
		if (MenuSystem.instance.CurrentStateID != StateID.CitySelectionState)
		if(MenuSystem.instance.GetComponent<LevelResultState>())
			MenuSystem.instance.GetComponent<LevelResultState>().missionButton.interactable = true;
	
	}

	public void PlayHUDCoinAddSound(){
		SoundManager.instance.PlaySFX (SoundState.SFX_COIN_ADD_HUD);
	}
	public void PlayHUDGemAddSound(){
		SoundManager.instance.PlaySFX (SoundState.SFX_GEM_ADD_HUD);
	}
	public void PlayHUDXPAddSound(){
		SoundManager.instance.PlaySFX (SoundState.SFX_XP_ADD_HUD);
	}


	public void StartStateTransition(){
		MenuSystem.instance.StartStateTransition ();
	}
	public void DisableCloudObject(){	
		MenuSystem.isBackDisabled = false;
		
		MenuSystem.instance.cloudObject.transform.parent.gameObject.SetActive(false);

        MenuSystem.instance.cloudObject.SetActive(false);
        
		
	}
	public void HideHourGlass(){
		OnBoarding.instance.hourGlassObject.SetActive (false);
	}


	public void EnableLoading(){
		// Tips are shown only for English; the loading object is shown for every language.
		if (Global.oldLanguageSelected.Equals("English"))
		{
			MenuSystem.instance.tipsObj.SetActive (true);
		}
		MenuSystem.instance.loadingObj.SetActive (true);
		
		
	}

	public void DisableLoading(){
		MenuSystem.instance.tipsObj.SetActive (false);
		MenuSystem.instance.loadingObj.SetActive (false);
	}
	public void FewSecondsBeforeDisableCloud(){
		MenuSystem.isBackDisabled = false;
	}

	public void PlaySoundStar1 ()
	{
		// Each star sound checks that the index exists, the object is set and it is active; mute
		// follows the SFX setting at the moment of play.
		if (stars.Length > 0 && stars [0] != null && stars [0].activeSelf) {
						stars [0].GetComponent<AudioSource> ().mute = !Global.isSfxOn;
						stars [0].GetComponent<AudioSource> ().Play ();
				}
	}
	public void PlaySoundStar2 ()
	{
		if (stars.Length > 1 && stars [1] != null && stars [1].activeSelf) {
						stars [1].GetComponent<AudioSource> ().mute = !Global.isSfxOn;
						stars [1].GetComponent<AudioSource> ().Play ();
				}
	}

	public void QuestAnimationOver(){
		Global.dailyQuestAnimationOver = true;
	}

	public void PlaySoundStar3 ()
	{
		if (stars.Length > 2 && stars [2] != null && stars [2].activeSelf) {
						stars [2].GetComponent<AudioSource> ().mute = !Global.isSfxOn;
						stars [2].GetComponent<AudioSource> ().Play ();
				}
	}

	public void LoadCityForDemoLevel(){
		Global.isGamePlayState = true;
		MenuSystem.isBackDisabled = true;
		 
		// The flag keeps the level-start analytics event to one send for as long as it stays set.
		if(!Global.IsFTUEGoaLShownEventRegistered)
		{
			Global.IsFTUEGoaLShownEventRegistered = true;
			AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.ftue_l1_level_start);
		}
		// Loads City1 by name, replacing the current scene.
		UnityEngine.SceneManagement.SceneManager.LoadScene("City1");
	}

	public void PlayCloudSound(){
		// Skips silently when the splash sound manager or clip is unassigned.
		if(soundManagerForSplashObj != null && cloudWoosh != null){
			soundManagerForSplashObj.sfxSource.PlayOneShot(cloudWoosh);
		}
	}
}
