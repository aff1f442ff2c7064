/*
 * Pauses gameplay and runs the pause menu as one state of the menu state machine. OnEnter freezes
 * time, shows the pause menu and HUD, mutes sound effects, hides collectable coins, and may open
 * the daily quest screen with an onboarding prompt. OnExit hides the menu and resets its animator,
 * and unmutes effects only when isGamePause is already false. The Escape key (polled in Update)
 * and buttons 0 and 4 go through OnBack, which closes open popups or settings first and otherwise
 * resumes play in InGameState. Button 1 retries the level, 2 opens settings, and 3 leaves for city
 * selection through a cloud transition.
 */
using UnityEngine;

public class PauseMenuState : MenuState
{
    

    public GameObject pauseMenu;
    /// <summary>
    /// Static and shared with other code; OnExit reads it, so exiting after a resume (false)
    /// restores effects, while exiting with it still true leaves them muted.
    /// </summary>
    public static bool isGamePause;
    /// <summary>
    /// Set by retry or exit to city selection, after which every button and back request on this
    /// component returns early.
    /// </summary>
    bool isMenuButtonClicked;

    void Awake()
    {
        // Starts disabled so Update does not poll Escape until OnEnter enables the component.
        this.enabled = false;
        stateID = StateID.PauseMenuState;
    }

    public override void OnEnter()
    {
        this.enabled = true;
        Global.isGamePlayState = true;
        // A time scale of zero stops time-scaled updates and physics while paused; OnBack and
        // button 3 set it back to 1.
        Time.timeScale = 0;
        pauseMenu.transform.parent.gameObject.SetActive(true);
        pauseMenu.SetActive(true);
        isGamePause = true;
        SoundManager.instance.MuteAllSFXFromList(true);
        CitySelectionState.instance.menuHUD.transform.parent.gameObject.SetActive(true);
        CitySelectionState.instance.menuHUD.SetActive(true);

        // Coins are hidden only when their parent exists and has at least one child.
        if (GenerateCollectableCoins.instance.parentObj != null && GenerateCollectableCoins.instance.parentObj.childCount > 0)
        {
            GenerateCollectableCoins.instance.parentObj.gameObject.SetActive(false);
        }
        if (MenuSystem.instance && Global.isAchievementOnBoardingDone && DailyQuestManager.isDailyQuestEnabled == 1)
        {
            MenuSystem.instance.gameObject.GetComponent<LevelSelection>().dailyQuestSystemScreen.SetActive(true);
            // Sorting order 75 draws the daily quest canvas above the pause menu; OnExit and
            // button 2 return it to 55.
            MenuSystem.instance.gameObject.GetComponent<LevelSelection>().dailyQuestSystemScreen.GetComponent<Canvas>().sortingOrder = 75;

            // Only one prompt is shown, checked in this order: achievement, then missions, then
            // the daily quest's own onboarding.
            if (!Global.isAchievementOnBoardingDone && CustomAchievementsManager.customAchievements[0].isUnlocked)
            {
                OnBoarding.instance.onBoardingPlaying = true;
                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.achievementTapOnMissionBtn);
            }
            else if (!Global.isMissionOnBoardingDone && Global.showOnBoardingForMissions && Global.isLetsStartCookingOnBoardingDone)
            {
                OnBoarding.instance.onBoardingPlaying = true;
                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.missionTapHereMsg1);
            }
            else
            {
                if (DailyQuestUIHandler.Instance)
                    DailyQuestUIHandler.Instance.ShowOnBoardingForDailyQuest();
            }
        }
    }

    public override void OnExit()
    {
        this.enabled = false;
        Global.isGamePlayState = false;
        pauseMenu.transform.parent.gameObject.SetActive(false);
        pauseMenu.SetActive(false);
        // Rebind resets the animator, so the next open plays the menu animation from its default
        // state.
        pauseMenu.GetComponent<Animator>().Rebind();
        if (Global.isSfxOn && !isGamePause)
        {
            SoundManager.instance.MuteAllSFXFromList(false);
        }
        if (MenuSystem.instance)
        {
            MenuSystem.instance.gameObject.GetComponent<LevelSelection>().dailyQuestSystemScreen.SetActive(false);
            MenuSystem.instance.gameObject.GetComponent<LevelSelection>().dailyQuestSystemScreen.GetComponent<Canvas>().sortingOrder = 55;
        }
    }

    public override void OnBack()
    {
        // Back requests are handled in priority order: notification popup, settings (language
        // popup first), a blocking daily quest UI, and only then resume.
        if(isMenuButtonClicked)
            return;
        if(MainMenuState.instance.notificationPopUp.activeSelf)
        {
            MainMenuState.instance.DisableNotificationPopUp();
            return;
        }
        if (MenuSystem.instance.GetComponent<SettingScript>().enabled)
        {
            if (MenuSystem.instance.GetComponent<SettingScript>().languageSelectPopup.activeSelf)
            {
                MenuSystem.instance.GetComponent<SettingScript>().OnCloseLanguageSelectionPopUp();
            }
            else
            {
                GetComponent<SettingScript>().OnSettingsBack();
            }
        }
        else if(MenuSystem.instance.GetComponent<LevelSelection>().dailyQuestSystemScreen != null && MenuSystem.instance.GetComponent<LevelSelection>().dailyQuestSystemScreen.activeInHierarchy && DailyQuestUIHandler.Instance.isUIActive == true)
        {
            return;
        }
        else
        {
            Time.timeScale = 1;
            isGamePause = false;
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
            MenuSystem.instance.changeState(StateID.InGameState);
        }
       
    }


    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape is ignored while a sync, loading or reset popup is showing or onboarding is
            // playing.
            if(MenuSystem.instance.dataSyncInProgressPopUp.activeSelf || MenuSystem.instance.loadingScreen.activeSelf || MenuSystem.instance.resetSyncPopUp.activeSelf || OnBoarding.instance.onBoardingPlaying)
                return;
            OnBack();
        }
    }

    /// <summary>
    /// buttonIndex values: 0 and 4 resume, 1 retries, 2 opens settings, 3 exits to city selection;
    /// any other value does nothing.
    /// </summary>
    public void OnClickPauseScreenEvents(int buttonIndex)
    {
        if(isMenuButtonClicked)
            return;
        switch (buttonIndex)
        {
            case 0:
                OnBack();
                // When cityID is 6, resuming also starts the SFX_BBQ_BG background sound.
                if (Global.cityID == 6)
                {
                    SoundManager.instance.PlayBGSound(SoundState.SFX_BBQ_BG);
                }
                break;

            case 4:
                OnBack();
                break;

            case 1:
                if(OnBoarding.instance.onBoardingPlaying)
                {
                    OnBoarding.instance.HideInGameOnBoarding(OnBoarding.instance.currentBoardingID);
                    OnBoarding.instance.onBoardingPlaying = false;
                }
                isGamePause = false;
                pauseMenu.transform.parent.gameObject.SetActive(false);
                pauseMenu.SetActive(false);
                // Set before Retry so further taps or Escape presses during the retry are ignored.
                isMenuButtonClicked = true;
                MenuSystem.instance.GetComponent<LevelResultState>().Retry();
                break;

            case 2:
                pauseMenu.transform.parent.gameObject.SetActive(false);
                pauseMenu.SetActive(false);
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                // With SettingScript enabled, a later OnBack is handled by the settings branch
                // instead of resuming.
                MenuSystem.instance.GetComponent<SettingScript>().enabled = true;
                if (MenuSystem.instance)
                {
                    MenuSystem.instance.gameObject.GetComponent<LevelSelection>().dailyQuestSystemScreen.SetActive(false);
                    MenuSystem.instance.gameObject.GetComponent<LevelSelection>().dailyQuestSystemScreen.GetComponent<Canvas>().sortingOrder = 55;
                }
                break;

            case 3:
                if (OnBoarding.instance.onBoardingPlaying)
                {
                    OnBoarding.instance.HideInGameOnBoarding(OnBoarding.instance.currentBoardingID);
                    OnBoarding.instance.onBoardingPlaying = false;
                }
                isMenuButtonClicked = true;
                // A challenge attempt is logged when the city's challenge is unlocked and enabled
                // and the play button was not clicked, or when a seasonal event is running and was
                // clicked; every other case logs a normal level attempt.
                if (Global.isChallangeUnlocked[Global.cityID] && Global.isChallengeEnabled[Global.cityID] && !CitySelectionState.isPlayButtonClicked)
                {
                    AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.challenge_level_attempt);
                }
                else if (SeasonalEventManager.isSeasonalEventRunning && SeasonalEventManager.IsSeasonalEventClicked == 1)
                {
                    AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.challenge_level_attempt);
                }
                else
                {
                    Debug.Log("Global.levelNumber:\t" + Global.levelNumber);
                    Debug.Log("in pause screen");
                    AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.level_attempt);
                }
                Time.timeScale = 1;
                isGamePause = false;
                MenuSystem.instance.GetComponent<InGameState>().inGameHUD.transform.parent.gameObject.SetActive(false);
                MenuSystem.instance.GetComponent<InGameState>().inGameHUD.SetActive(false);
                // This flag marks the transition into city selection as coming from gameplay,
                // before CloudStateTransition(0) starts the switch.
                Global.loadCitySelectionStateFromIngame = true;
                Global.isGamePlayState = false;
                MenuSystem.instance.CloudStateTransition(0);
                break;
        }
    }


}
