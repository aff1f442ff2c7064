/*
 * Drives the screen that lists achievements, the current city's missions and the daily quests for
 * the menu state machine. Awake builds one row per achievement and per mission of the current city
 * by instantiating a prefab into each grid slot. OnEnter pauses the match when the screen is
 * opened from gameplay and calls UpdateUI. OnBack, the Escape key and OnClickCloseButton return to
 * the state recorded on entry. UpdateUI has the managers re-check progress, then SetMissionsUI and
 * SetAchievementUI copy texts, rewards, progress bars and claim buttons into the rows and light
 * the claim badges. The quest countdown compares a server clock, advanced one second at a time by
 * SetCurrentServerTimeForQuest, with the stored start time; after 24 hours StartQuestTimer or
 * runTimerWhenTimeScaleZero collects unclaimed quest rewards, resets the quest data and starts a
 * new quest.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ArabicSupport;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
#pragma warning disable 0618
/// <summary>
/// Menu state registered as StateID.AchievementState in Awake. It starts disabled, so Update and
/// its Escape handling run only between OnEnter and OnExit. Many fields are static and are read or
/// written by the quest, mission and achievement managers, so changing them here affects those
/// classes as well.
/// </summary>
public class AchievementsState : MenuState
{
	/// <summary>
	/// Row prefab instantiated into each achievement and mission slot unless
	/// Global.oldLanguageSelected is "Arabic", in which case uiPrefabForArabic is used instead.
	/// Both prefabs need a UIForAchievement component, because Awake copies every widget reference
	/// from its achievementUI field.
	/// </summary>
	public GameObject uiPrefab;
	public GameObject uiPrefabForArabic;
	/// <summary>
	/// Backdrop that OnEnter hides while InGameState.isPlayerPlaying is set. OnBack shows it again
	/// when it returns to the match; OnClickCloseButton does not.
	/// </summary>
	public GameObject FakeBG;
	/// <summary>
	/// Reward for each of the three quest slots. At quest expiry a value below 10 is added to gems
	/// and a value of 10 or more is added to coins. After the reset, each slot's saved copy in
	/// PlayerPrefs is set to 0.
	/// </summary>
	public static int[] currentQuestRewardAmount = new int[3];
	public static int[] locationNoForSpecificQuest = new int[3];
	public static int[] targetNumberForQuest = new int[3];
	/// <summary>
	/// Seconds counted by SetCurrentServerTimeForQuest. The expiry code sets it back to 0 when it
	/// writes a new quest start time, and runTimerWhenTimeScaleZero copies it into preTick.
	/// </summary>
	public static int tick = 0;
	/// <summary>
	/// Gate for SetCurrentServerTimeForQuest. The coroutine waits until this becomes true and then
	/// sets it back to false, so each raise releases one waiting clock.
	/// </summary>
	public static bool waitForInitialization = false;
	/// <summary>
	/// Read and cleared by OnExit. When it is set and the player is eligible for quests, leaving
	/// the screen marks the first quest onboarding step as done.
	/// </summary>
	public static bool comefromLevelSelection = false;
	/// <summary>
	/// Optional city map. OnEnter hides it and its parent while this screen is open, and OnExit
	/// restores both.
	/// </summary>
	public GameObject CityMapScreen;
	/// <summary>
	/// Level selection panels. The one that matches CitySelectionState.isPlayButtonClicked is
	/// hidden on entry while an InGameState instance exists, and shown again on exit when no
	/// InGameState instance exists.
	/// </summary>
	public GameObject NormalLevelselection;
	public GameObject ChallengeLevelSelection;
	/// <summary>
	/// While this state is current, each timer pass rewrites questTimerText and giftBoxTimerText
	/// with the remaining quest time.
	/// </summary>
	public Text questTimerText, giftBoxProgressText, questGemsRewardText, giftBoxTimerText, gemsTextForHelpPopup, coinsTextForHelpPopup;
	/// <summary>
	/// One entry per achievement. Awake replaces the array, so any contents set in the inspector
	/// are discarded and each entry points at the widgets of the prefab instance in slot i.
	/// </summary>
	public AchievementUI[] achievementUI;
	/// <summary>
	/// Holds a single MissionsUI. Its missionUIItems array has one entry per mission of
	/// Global.cityID as it was when Awake ran.
	/// </summary>
	public MissionsUI[] missionUI;
	/// <summary>
	/// Quest rows indexed like the quest slots. The expiry code hides their claim buttons and
	/// empties their progress bars.
	/// </summary>
	public QuestUIItems[] questUI;
	public GameObject gameplay;
	public GameObject achievementScreen, levelSelectionScreen, challangelevelSelectionScreen, giftBoxAnimation, giftBoxProgressParent, giftBoxTickmark, giftBoxOpenButton, noInternetObject, notEligibleObject, questCompletedToolTip, loadingObject, comingSoonObject, giftBoxHelpPopup, errorPopup;
	/// <summary>
	/// categories, enableButtons and disableButtons are parallel arrays indexed by tab: 0 quests, 1
	/// achievements, 2 missions. claimIndicators uses slot 0 for achievements, slots 1 and 2 for
	/// missions, slot 3 for the city screen entry badge and slot 9 for quests. UpdateUI reads slot
	/// 9 directly, so the array needs at least ten entries.
	/// </summary>
	public GameObject[] categories, enableButtons, disableButtons, claimIndicators;
	/// <summary>
	/// Grids whose children are fixed slots. Row i is instantiated into child i, and the layout
	/// code resizes the grids to the slots that are visible.
	/// </summary>
	public RectTransform achievementGrid, missionGrid, dailyQuestGrid;
	public Image giftBoxFillAmount;
    /// <summary>
    /// Running totals used by StartQuestTimer's quest payout. They are set back to 0 only on the
    /// branch that credits them while this state is current. runTimerWhenTimeScaleZero declares
    /// locals with the same names and does not touch these fields.
    /// </summary>
    private static int gems = 0, coins = 0;
    public static bool fromCitySelectionState, fromMapScreen;
    /// <summary>
    /// Claim counters, which UpdateUI zeroes before each refresh. Each row pass adds at most 1
    /// because it stops at the first row with a visible claim button. preTick is -1 until
    /// runTimerWhenTimeScaleZero first copies tick into it.
    /// </summary>
    int achievementClaimIndicator, missionClaimIndicator, buttonIndicator, questClaimIndicator, preTick = -1, questCompletedNumber;
    /// <summary>
    /// State to return to. OnEnter copies it from backID, and OnBack and OnClickCloseButton pass it
    /// to changeState.
    /// </summary>
    StateID backStateID;

	/// <summary>
	/// Local positions of both grids captured in Awake. ResetScrollPosition restores them, and the
	/// layout steps use their y value as the base before shifting the grid.
	/// </summary>
	Vector2 achievementGridPos, missionGridPos;

	public static bool isQuestOpenedOnce = false;
	public static bool isAutoPopupShown = false;
	public GameObject missionHideObject;
	/// <summary>
	/// True while StartQuestTimer's loop owns the countdown, so SetCurrentServerTimeForQuest does
	/// not start a second loop. Both expiry paths clear it just before
	/// CustomQuestManager.instance.InitQuest runs.
	/// </summary>
	public bool isQuestTimerRunning;
	private string locationName;
	private string targetNumber;
	public static int coinsForQuest;
	public static int gemsForQuest;
	private int specialQuestInt;
	private bool setQuestIndicator;
	private static bool isQuestClearedFired;
	private float unscaleTime;
	private bool isRunningForTimer;
	/// <summary>
	/// Server-based clock for quests. SetCurrentServerTimeForQuest adds one second to it on every
	/// tick, and every remaining-time calculation subtracts the stored start time from it.
	/// </summary>
	public static System.DateTime currentServerDateTimeForQuest;
	/// <summary>
	/// Number of timer passes since the last quest reset, capped at 5. At expiry it chooses the
	/// Global.questLoadReason string and is then set back to 0.
	/// </summary>
	private static int counterForAnalyticsEvent = 0;
	
	/// <summary>
	/// Must run before the first UpdateUI, because it builds the row arrays and captures the grid
	/// positions. Rows are built only outside the AgreementScene, Splash and MainMenu scenes. In
	/// those three scenes the arrays keep their length but hold null entries.
	/// </summary>
	private void Awake ()
	{
		// Keeps the component disabled until OnEnter, so Escape does nothing here while another
		// state is showing.
		enabled = false;
		stateID = StateID.AchievementState;

		achievementGridPos = missionGridPos = Vector2.zero;

		// Captured before any scrolling, so ResetScrollPosition and the layout steps share a fixed
		// origin.
		achievementGridPos = achievementGrid.localPosition;
		missionGridPos = missionGrid.localPosition;

        // Sized from the manager's achievement count. achievementGrid must therefore have at least
        // that many children, because row i is parented to child i.
        achievementUI = new AchievementUI[CustomAchievementsManager.noOfAchievements];
        missionUI = new MissionsUI[1];
        missionUI[0] = new MissionsUI();

        //How much mission required in that City??????????????????
        switch (Global.cityID) {
            // Each case sizes the mission row array to the length of _newMissionLIst for that
            // city; for example, city 0 with five missions gets five rows. A city id outside 0 to
            // 14 matches no case and leaves missionUIItems unassigned.
            case 0:
                missionUI[0].missionUIItems = new MissionsUIItems[NewMissionManager._newMissionLIst[0].Length];
                break;
            case 1:
                missionUI[0].missionUIItems = new MissionsUIItems[NewMissionManager._newMissionLIst[1].Length];
                break;
            case 2:
                missionUI[0].missionUIItems = new MissionsUIItems[NewMissionManager._newMissionLIst[2].Length];
                break;
            case 3:
                missionUI[0].missionUIItems = new MissionsUIItems[NewMissionManager._newMissionLIst[3].Length];
                break;
            case 4:
                missionUI[0].missionUIItems = new MissionsUIItems[NewMissionManager._newMissionLIst[4].Length];
                break;
            case 5:
                missionUI[0].missionUIItems = new MissionsUIItems[NewMissionManager._newMissionLIst[5].Length];
                break;
            case 6:
                missionUI[0].missionUIItems = new MissionsUIItems[NewMissionManager._newMissionLIst[6].Length];
                break;
            case 7:
                missionUI[0].missionUIItems = new MissionsUIItems[NewMissionManager._newMissionLIst[7].Length];
                break;
            case 8:
                missionUI[0].missionUIItems = new MissionsUIItems[NewMissionManager._newMissionLIst[8].Length];
                break;
            case 9:
                missionUI[0].missionUIItems = new MissionsUIItems[NewMissionManager._newMissionLIst[9].Length];
                break;
            case 10:
                missionUI[0].missionUIItems = new MissionsUIItems[NewMissionManager._newMissionLIst[10].Length];
                break;
            case 11:
                missionUI[0].missionUIItems = new MissionsUIItems[NewMissionManager._newMissionLIst[11].Length];
                break;
            case 12:
                missionUI[0].missionUIItems = new MissionsUIItems[NewMissionManager._newMissionLIst[12].Length];
                break;
            case 13:
                missionUI[0].missionUIItems = new MissionsUIItems[NewMissionManager._newMissionLIst[13].Length];
                break;
            case 14:
                missionUI[0].missionUIItems = new MissionsUIItems[NewMissionManager._newMissionLIst[14].Length];
                break;
        }

        // The three nested name checks act as one condition: rows are built only when the active
        // scene is none of AgreementScene, Splash or MainMenu.
        if (!SceneManager.GetActiveScene().name.Equals("AgreementScene"))
            if(!SceneManager.GetActiveScene().name.Equals("Splash"))
                if (!SceneManager.GetActiveScene().name.Equals("MainMenu"))
                {
                    // achievementUIObject stores the grid slot, not the instance. The sibling
                    // reordering in SetAchievementUI therefore moves whole slots together with
                    // their content.
                    for (int i = 0; i < achievementUI.Length; i ++)
                    {
                        GameObject _obj = null;
                        // The language check is made once here. Rows built with one prefab keep it
                        // until the state object is created again.
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            _obj = Instantiate(uiPrefabForArabic, achievementGrid.transform.GetChild(i));

                        } else
                        {
                            _obj = Instantiate(uiPrefab, achievementGrid.transform.GetChild(i));
                        }
                        achievementUI[i] = new AchievementUI();

                        // The instance's id is set to the row index, which is the same index
                        // SetAchievementUI uses into CustomAchievementsManager.customAchievements.
                        _obj.GetComponent<UIForAchievement>().achievementUI.id = i;
                        achievementUI[i].achievementUIObject = achievementGrid.transform.GetChild(i).gameObject;

                        // Widget references are copied once, so later refreshes write to texts,
                        // bars and buttons without looking up the component again.
                        achievementUI[i].achievementProgressBar = _obj.GetComponent<UIForAchievement>().achievementUI.achievementProgressBar;
                        achievementUI[i].claimButtonObject = _obj.GetComponent<UIForAchievement>().achievementUI.claimButtonObject;
                        achievementUI[i].claimInfoObject = _obj.GetComponent<UIForAchievement>().achievementUI.claimInfoObject;
                        achievementUI[i].currentProgressText = _obj.GetComponent<UIForAchievement>().achievementUI.currentProgressText;
                        achievementUI[i].descriptionText = _obj.GetComponent<UIForAchievement>().achievementUI.descriptionText;
                        achievementUI[i].titleText = _obj.GetComponent<UIForAchievement>().achievementUI.titleText;
                        achievementUI[i].rewardText = _obj.GetComponent<UIForAchievement>().achievementUI.rewardText;
                        achievementUI[i].statusText = _obj.GetComponent<UIForAchievement>().achievementUI.statusText;
                        achievementUI[i].tickObject = _obj.GetComponent<UIForAchievement>().achievementUI.tickObject;
                        achievementUI[i].xpText = _obj.GetComponent<UIForAchievement>().achievementUI.xpText;

                        //changes for Arabic version
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            achievementUI[i].descriptionText.lineSpacing = 2;
                            achievementUI[i].descriptionText.fontSize = 15;
                            achievementUI[i].titleText.lineSpacing = 2;
                            achievementUI[i].titleText.fontSize = 20;
                        }
                    }

                    // Mission rows follow the same pattern inside missionGrid, which needs at
                    // least as many children as the city has missions.
                    for (int i = 0; i < missionUI[0].missionUIItems.Length; i++)
                    {
                        GameObject _obj = null;
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            _obj = Instantiate(uiPrefabForArabic, missionGrid.transform.GetChild(i));

                        }
                        else
                        {
                            _obj = Instantiate(uiPrefab, missionGrid.transform.GetChild(i));
                        }
                        missionUI[0].missionUIItems[i] = new MissionsUIItems();

                        // Mission rows reuse the achievement prefab and its UIForAchievement
                        // component. Their id is the mission's index within the current city, not
                        // a global mission number.
                        _obj.GetComponent<UIForAchievement>().achievementUI.id = i;
                        missionUI[0].missionUIItems[i].missionUIObject = missionGrid.transform.GetChild(i).gameObject;

                        missionUI[0].missionUIItems[i].achievementProgressBar = _obj.GetComponent<UIForAchievement>().achievementUI.achievementProgressBar;
                        missionUI[0].missionUIItems[i].claimButtonObject = _obj.GetComponent<UIForAchievement>().achievementUI.claimButtonObject;
                        missionUI[0].missionUIItems[i].claimInfoObject = _obj.GetComponent<UIForAchievement>().achievementUI.claimInfoObject;
                        missionUI[0].missionUIItems[i].currentProgressText = _obj.GetComponent<UIForAchievement>().achievementUI.currentProgressText;
                        missionUI[0].missionUIItems[i].descriptionText = _obj.GetComponent<UIForAchievement>().achievementUI.descriptionText;
                        missionUI[0].missionUIItems[i].rewardText = _obj.GetComponent<UIForAchievement>().achievementUI.rewardText;
                        missionUI[0].missionUIItems[i].statusText = _obj.GetComponent<UIForAchievement>().achievementUI.statusText;
                        missionUI[0].missionUIItems[i].tickObject = _obj.GetComponent<UIForAchievement>().achievementUI.tickObject;
                        missionUI[0].missionUIItems[i].titleText = _obj.GetComponent<UIForAchievement>().achievementUI.titleText;
                        missionUI[0].missionUIItems[i].xpText = _obj.GetComponent<UIForAchievement>().achievementUI.xpText;

                    }
                }
	}
	
	/// <summary>
	/// Called by the menu system when this state becomes current. The back state is read first
	/// because it decides whether the match is paused, which invokedFromState label is recorded and
	/// which screen stays visible behind. UpdateUI then refreshes all rows before the achievements
	/// tab is selected.
	/// </summary>
	public override void OnEnter()
	{
        // FakeBG is hidden only during active play; OnBack shows it again when returning to the
        // match.
        if (InGameState.isPlayerPlaying && FakeBG != null)
        {
            FakeBG.SetActive(false);
        }

        // A copy of backID kept for OnBack and OnClickCloseButton, which return to this state.
        backStateID = backID;
		if(CityMapScreen != null )
		{
            CityMapScreen.transform.parent.gameObject.SetActive(false);
            CityMapScreen.SetActive (false);
		}

		// missionHideObject is shown only in the MainMenu scene, where Awake built no mission
		// rows.
		if (SceneManager.GetActiveScene ().name.Equals ("MainMenu"))
		{
            missionHideObject.SetActive(true);
        }
		else
        {
            missionHideObject.SetActive(false);
        }

		// When quests are not active for the player, the parent of the quest tab button (tab 0) is
		// hidden. When they are active, this step changes nothing.
		if (Global.shouldActivateQuestForPlayer)
		{
		}
		else
		{
            enableButtons[0].transform.parent.gameObject.SetActive(false);
		}

		// Opening from a match freezes it with timeScale 0 and mutes sound effects. OnBack and
		// OnClickCloseButton undo both. While timeScale is 0, coroutines that wait with
		// WaitForSeconds, such as the quest clock, do not advance.
		if (backStateID == StateID.InGameState)
		{
			Time.timeScale = 0;
			SoundManager.instance.MuteAllSFXFromList (true);
			// Global.invokedFromState gets one of three labels, depending on whether the screen
			// was opened from gameplay, from the results screen or from anywhere else.
			Global.invokedFromState = "GamePlayScreen";
		}	
		else if(backStateID == StateID.LevelResultState)
			Global.invokedFromState = "GameOverScreen";
		else
			Global.invokedFromState = "LevelSelectScreen";
		
		// Enabling the component starts Update, so Escape now reaches OnBack.
		enabled = true;
		// Shows the menu HUD and its parent, and hides the in-game HUD when the menu system has an
		// InGameState component.
		CitySelectionState.instance.menuHUD.transform.parent.gameObject.SetActive(true);
		CitySelectionState.instance.menuHUD.SetActive (true);

		if(MenuSystem.instance.GetComponent<InGameState>() != null)
		{
			MenuSystem.instance.GetComponent<InGameState>().inGameHUD.transform.parent.gameObject.SetActive (false);
			MenuSystem.instance.GetComponent<InGameState>().inGameHUD.SetActive (false);
		}
		// Both grids are put back at their Awake positions before UpdateUI lays them out again.
		ResetScrollPosition();
		UpdateUI ();
		// newScreenTab is set after UpdateUI. The grid layout step inside this UpdateUI call
		// therefore sees the tab left over from the previous visit or tab click.
		Global.newScreenTab = "AchievementsTab";
		// Selects the achievements tab (index 1), which also sends the
		// missions_and_achievements_shown analytics event.
		SelectCategory(1);
		achievementScreen.transform.parent.gameObject.SetActive(true);
		achievementScreen.SetActive (true);

		// When returning to level selection, the challenge panel stays visible if the city's
		// challenge is unlocked and enabled and Play was not pressed, or if a seasonal event is
		// running and was selected. Otherwise the normal level panel stays visible. Gameplay is
		// hidden either way.
		if (backStateID == StateID.LevelSelectionState) {
			if (((Global.isChallangeUnlocked[Global.cityID] 
				   && Global.isChallengeEnabled[Global.cityID] 
				   && !CitySelectionState.isPlayButtonClicked) 
				   || (SeasonalEventManager.isSeasonalEventRunning && SeasonalEventManager.IsSeasonalEventClicked==1))) {
				challangelevelSelectionScreen.transform.parent.gameObject.SetActive(true);
				challangelevelSelectionScreen.SetActive(true);
			}
			else {
				levelSelectionScreen.transform.parent.gameObject.SetActive(true);
				levelSelectionScreen.SetActive (true);
			}
			gameplay.SetActive(false);
		}
		else if (backStateID == StateID.InGameState || backStateID == StateID.LevelResultState) {
			levelSelectionScreen.transform.parent.gameObject.SetActive(false);
			levelSelectionScreen.SetActive (false);
			if (challangelevelSelectionScreen.activeSelf) {
				challangelevelSelectionScreen.transform.parent.gameObject.SetActive (false);
				challangelevelSelectionScreen.SetActive (false);
			}
			gameplay.SetActive(true);
		}
		if (Global.isPlayerLevelUp)
		{
			// A pending level-up runs as a coroutine on MainMenuState, on top of this screen.
			StartCoroutine(MainMenuState.instance.ShowPlayerLevelUp());
		}

		// The expiry code sets this flag to true, and every entry clears it.
		Global.autoEnableQuestPopup = false;
		// While an InGameState instance exists, the level panel that Play or Challenge opened is
		// hidden. OnExit shows it again only when no InGameState instance exists.
		if (NormalLevelselection != null && InGameState.instance && CitySelectionState.isPlayButtonClicked) {
			NormalLevelselection.transform.parent.gameObject.SetActive(false);
			NormalLevelselection.SetActive(false);
		}
		
		if (ChallengeLevelSelection != null && InGameState.instance && !CitySelectionState.isPlayButtonClicked) {
			ChallengeLevelSelection.transform.parent.gameObject.SetActive(false);
			ChallengeLevelSelection.SetActive(false);
		}
	}

    /// <summary>
    /// Reverses the visibility changes made by OnEnter. It does not touch Time.timeScale or sound
    /// muting; OnBack and OnClickCloseButton restore those before they change state.
    /// </summary>
    public override void OnExit()
	{
		if(CityMapScreen != null )
		{
            CityMapScreen.transform.parent.gameObject.SetActive(true);
            CityMapScreen.SetActive (true);
		}
		enabled = false;
        // Both entry-source flags are cleared on every exit, so each visit has to set them again.
        fromCitySelectionState = false;
        fromMapScreen = false;
        achievementScreen.transform.parent.gameObject.SetActive(false);
		achievementScreen.SetActive(false);
		// Rebind resets the Animator, so the screen's animation starts from its initial state on
		// the next visit.
		achievementScreen.GetComponent<Animator>().Rebind();
    // Marks the first quest onboarding step as done once, then clears comefromLevelSelection
    // whether or not the step was marked.
    if(comefromLevelSelection) {
      if(CustomQuestManager.isEligibleForQuest && !Global.IsQuestActivatedOnBoardingDone1) {
        Global.IsQuestActivatedOnBoardingDone1 = true;
      }
      comefromLevelSelection = false;
    }
        // Re-shows the level panel that OnEnter or the level flow hid, but only outside a match.
        if (NormalLevelselection != null && !InGameState.instance && CitySelectionState.isPlayButtonClicked) {
			NormalLevelselection.transform.parent.gameObject.SetActive(true);
			NormalLevelselection.SetActive(true);
		}

		if (ChallengeLevelSelection != null && !InGameState.instance && !CitySelectionState.isPlayButtonClicked) {
			ChallengeLevelSelection.transform.parent.gameObject.SetActive(true);
			ChallengeLevelSelection.SetActive(true);
		}
	}

	/// <summary>
	/// Back handling, also reached through Escape in Update. Each call does one thing: it closes
	/// the level-up screen, the notification popup, the text popup, the gift box or the gift box
	/// help popup, checked in that order. Only when none of them is open does it leave for
	/// backStateID. While onboarding is playing, input is ignored.
	/// </summary>
	public override void OnBack()
	{
        if (OnBoarding.instance.onBoardingPlaying)
            return;

        // The level-up screen takes priority and consumes the press even when other popups are
        // open.
        if (Global.isPlayerLevelUp)
		{
			if (MainMenuState.instance.playerLevelUpScreen.activeSelf || MainMenuState.instance.newCityUnlockLevelUpScreen.activeSelf)
			{
				SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
				MenuSystem.instance.GetComponent<MainMenuState>().DisableLevelUpScreen();
				return;
			}
		}
        if (MainMenuState.instance.notificationPopUp.activeSelf)
        {
            MainMenuState.instance.DisableNotificationPopUp();
        }
        else if (MainMenuState.instance.textPopUp.activeSelf)
        {
            MainMenuState.instance.DisableTextPopUp();
        }
        else if (giftBoxAnimation.activeSelf)
        {
            CloseGiftBox();
        }
        else if (giftBoxHelpPopup.activeSelf)
        {
            CloseGiftboxHelpPopup();
        }
        else
        {
            // Leaving the screen plays the tap sound.
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
            // A pending level-up is started before the state change.
            if (Global.isPlayerLevelUp)
            {
                StartCoroutine(MainMenuState.instance.ShowPlayerLevelUp());
            }
            // Undoes the pause from OnEnter: the backdrop, timeScale 1, and sound effects, which
            // stay muted if sound effects are switched off in settings.
            if (backStateID == StateID.InGameState)
            {
                if (FakeBG != null)
                {
                    FakeBG.SetActive(true);
                }
                Time.timeScale = 1;
                if (Global.isSfxOn)
                {
                    SoundManager.instance.MuteAllSFXFromList(false);
                }
            }
            MenuSystem.instance.changeState(backStateID, false);
        }
	}

	/// <summary>
	/// Unity calls this whenever the component is enabled, including from OnEnter; the body is
	/// empty.
	/// </summary>
	public void OnEnable()
	{
	}
	
	/// <summary>
	/// Runs only while the component is enabled, which is between OnEnter and OnExit.
	/// </summary>
	private void Update ()
	{
		if(Input.GetKeyDown (KeyCode.Escape))
		{
            OnBack();
        }
	}

	/// <summary>
	/// One synchronous pass of the quest countdown, doing the same work StartQuestTimer does once
	/// per second. It has no timeScale check and does not wait. At expiry it pays out through local
	/// totals and sets sendEventNewQuestLoadAtTimeScaleZero; it does not show loadingObject.
	/// </summary>
	void runTimerWhenTimeScaleZero()
	{
		if (Global.shouldActivateQuestForPlayer)
		{
			// startQuestTimer is parsed before the emptiness check below, so it must already hold
			// text that Convert.ToDateTime can read.
			System.DateTime timerStartDate = System.Convert.ToDateTime(CustomQuestManager.startQuestTimer);
			// A quest lasts 24 hours from its stored start time.
			System.TimeSpan installTime = System.TimeSpan.FromHours(24);
			// Records the clock's tick count as seen by this pass.
			preTick = tick;
			// Counting proceeds only when online and with both the server time and the start time
			// set. When offline, the no-internet notice is shown instead. When online but one of
			// the strings is empty, the pass does nothing.
			if (MenuSystem.CheckInternetConnection() && !string.IsNullOrEmpty(Global.serverTimeForQuest) && !string.IsNullOrEmpty(CustomQuestManager.startQuestTimer))
			{
				System.TimeSpan elapsedTime;
				// Both branches compute elapsed time the same way: the server clock minus the
				// stored start.
				if (!CustomQuestManager.isCheatEnabledForQuest)
				{
					elapsedTime = currentServerDateTimeForQuest - timerStartDate;
                }
				else
				{
					elapsedTime = currentServerDateTimeForQuest - timerStartDate;
				}
				// Counts up to five passes since the last reset; the count later chooses the load
				// reason.
				if(counterForAnalyticsEvent < 5)
                {
                    counterForAnalyticsEvent++;
                }
				
				// TimeSpan.Hours is only the 0 to 23 part, so whole days are added back in. For
				// example, 1 day 2 h 5 min remaining gives hour 26 and the text "26h:05m:00s".
				System.TimeSpan remaingTime = installTime - elapsedTime;
				int hour = remaingTime.Hours + remaingTime.Days * 24;
				int min = remaingTime.Minutes;
				int sec = remaingTime.Seconds;
				string timeRemaining = string.Format("{0:00}h:{1:00}m:{2:00}s", hour, min, sec);
				// The texts are updated only while this screen is current. The "$" in the
				// localized template is replaced with the formatted time.
				if (MenuSystem.instance.CurrentStateID == StateID.AchievementState)
				{
					questTimerText.text = timeRemaining;
					string giftboxPopupText;
					if (Global.oldLanguageSelected == "Arabic")
					{
						giftboxPopupText = ArabicFixer.Fix(Localization.Get("questGiftboxPopupText1"));
					}
					else
					{
						giftboxPopupText = Localization.Get("questGiftboxPopupText1");
					}
					giftboxPopupText = giftboxPopupText.Replace("$", timeRemaining);
					giftBoxTimerText.text = giftboxPopupText;
				}

				// The quest counts as expired when no time component is positive. At exactly 24
				// hours elapsed all three are 0. Past that they turn negative (25 hours elapsed
				// gives hour -1), which also matches, and the display is rewritten as
				// "00h:00m:00s".
				if (hour <= 0 && min <= 0 && sec <= 0)
				{
					Global.autoEnableQuestPopup = true;
					hour = 0;
					min = 0;
					sec = 0;
					timeRemaining = string.Format("{0:00}h:{1:00}m:{2:00}s", hour, min, sec);
					if (MenuSystem.instance.CurrentStateID == StateID.AchievementState)
					{
						questTimerText.text = timeRemaining;
						string giftboxPopupText;
						if (Global.oldLanguageSelected == "Arabic")
						{
							giftboxPopupText = ArabicFixer.Fix(Localization.Get("questGiftboxPopupText1"));
						}
						else
						{
							giftboxPopupText = Localization.Get("questGiftboxPopupText1");
						}
						giftboxPopupText = giftboxPopupText.Replace("$", timeRemaining);
						giftBoxTimerText.text = giftboxPopupText;
					}
					// Clears the quest flags and empties the start time, so loops that test
					// isQuestStarted stop and AssignServerTime will accept a new start.
					CustomQuestManager.isQuestEnded = true;
					CustomQuestManager.isQuestStarted = false;
					CustomQuestManager.isQuestCalloutShown = false;
					CustomQuestManager.startQuestTimer = string.Empty;
					// Advances to the next usable quest location. If the index is on the last
					// entry it wraps to 0, then it takes the first entry from there that is not -1
					// and is not the old index. For example, with locations {2, -1, 5, 7} and old
					// index 3, it wraps and picks 0. With old index 1, it skips 1 and picks 2. If
					// nothing qualifies, the index keeps its wrapped or old value.
					int tempSpecificQuestLocation = Global.specificQuestLocationIndex;
					if (Global.specificQuestLocationIndex == CustomQuestManager.specificQuestLocation.Length - 1)
					{
						Global.specificQuestLocationIndex = 0;
					}
					for (int i = Global.specificQuestLocationIndex; i < CustomQuestManager.specificQuestLocation.Length; i++)
					{
						if (CustomQuestManager.specificQuestLocation[i] != -1 && tempSpecificQuestLocation != i)
						{
							Global.specificQuestLocationIndex = i;
							break;
						}
					}
					// These locals have the same names as the static fields, so this pass pays
					// only what it collects itself.
					int gems = 0, coins = 0;
					// Every slot that is unlocked but not yet claimed is claimed now. For example,
					// rewards 5, 200 and 3 in three such slots give 8 gems and 200 coins. The loop
					// bound is currentRunningQuests.Length, so currentQuest,
					// currentQuestRewardAmount and questUI must be at least that long.
					for (int i = 0; i < CustomQuestManager.currentRunningQuests.Length; i++)
					{
						if (CustomQuestManager.currentQuest[i].isUnlocked && !CustomQuestManager.currentQuest[i].isClaimed)
						{
							if (currentQuestRewardAmount[i] < 10)
							{
								gems = gems + currentQuestRewardAmount[i];
							}
							else
							{
								coins = coins + currentQuestRewardAmount[i];
							}
							CustomQuestManager.currentQuest[i].isClaimed = true;
							CustomQuestManager.currentQuest[i].isUnlocked = false;
							questUI[i].claimButtonObject.SetActive(false);
							questUI[i].achievementProgressBar.fillAmount = 0;
						}
					}
					// A full gift box that has not been claimed adds 500 coins and 2 gems, or 1
					// gem in the low-payout bucket. The earlier example becomes 700 coins and 10
					// gems. The box is then reset to empty with its progress showing.
					if (giftBoxFillAmount.fillAmount == 1 && !Global.isGiftBoxClaimed)
					{
						if (!Global.isLowPayoutQuestBucket)
						{
							coins = coins + 500;
							gems = gems + 2;
						}
						else
						{
							coins = coins + 500;
							gems = gems + 1;
						}
						Global.isGiftBoxClaimed = true;
						giftBoxFillAmount.fillAmount = 0;
						giftBoxOpenButton.SetActive(false);
                        giftBoxProgressParent.SetActive(true);
						giftBoxAnimation.SetActive(false);
					}
					// The totals are added to GameManager.TC and GameManager.TG and announced in a
					// popup only while this state is current.
					if (MenuSystem.instance.CurrentStateID == StateID.AchievementState)
					{
						GameManager.TC += coins;
						GameManager.TG += gems;

						if (coins > 0 || gems > 0)
						{
							MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("hurray"), Localization.Get("questClaimed") + "\n" + Localization.Get("youEarned") + " " + coins.ToString() + " " + Localization.Get("coins") + ", " + gems.ToString() + " " + Localization.Get("gems"));
						}
						coins = gems = 0;
					}
					// The completion tooltip is hidden and the city screen's quest callout is
					// shown again before Global.ResetQuestData clears the saved quest state.
					questCompletedToolTip.SetActive(false);
					if (CitySelectionState.instance.questCallout != null)
					{
						CitySelectionState.instance.questCallout.SetActive(true);
					}
					Global.ResetQuestData();
                    // The saved reward for each running slot is set to 0 so a restart does not
                    // restore the old amounts.
                    for (int i = 0; i < CustomQuestManager.currentRunningQuests.Length; i++)
                    {
                        PlayerPrefs.SetInt("currentQuestRewardAmount" + i, 0);
                    }
                    // When online, a new 24-hour window starts at the current server time and tick
                    // restarts at 0. The time is stored with ToString and read back with
                    // Convert.ToDateTime, both under the current culture, so the round trip
                    // depends on the culture staying the same.
                    if (MenuSystem.CheckInternetConnection())
					{
						if (CustomQuestManager.isCheatEnabledForQuest)
						{
                            tick = 0;
							Global.serverTimeForQuest = currentServerDateTimeForQuest.ToString();
							CustomQuestManager.startQuestTimer = currentServerDateTimeForQuest.ToString();
							timerStartDate = System.Convert.ToDateTime(CustomQuestManager.startQuestTimer);
						}
						else
						{
                            tick = 0;
							Global.serverTimeForQuest = currentServerDateTimeForQuest.ToString();
							CustomQuestManager.startQuestTimer = currentServerDateTimeForQuest.ToString();
							timerStartDate = System.Convert.ToDateTime(CustomQuestManager.startQuestTimer);
						}
					}
					// Cleared before InitQuest so a new countdown is allowed to start.
					isQuestTimerRunning = false;
					// Expiry on one of the first five passes since the last reset is reported as
					// bootup_newday_refresh; a later expiry is reported as runtime_refresh.
					if(counterForAnalyticsEvent < 5)
                    {
						Global.questLoadReason = "bootup_newday_refresh";
					}
					else
                    {
						Global.questLoadReason = "runtime_refresh";
					}
					counterForAnalyticsEvent = 0;
					// Loads the next quest, then flags that the reset happened in this synchronous
					// pass.
					CustomQuestManager.instance.InitQuest();
					sendEventNewQuestLoadAtTimeScaleZero = true;
				}
			}
			else
			{
				if (!MenuSystem.CheckInternetConnection())
				{
					noInternetObject.SetActive(true);
				}
			}
		}
	}
	/// <summary>
	/// Set at the end of runTimerWhenTimeScaleZero's expiry branch.
	/// </summary>
	bool sendEventNewQuestLoadAtTimeScaleZero;
	void DelayInSendEventAtTimeScaleZero()	
	{
    }
    /// <summary>
    /// Copies each achievement's texts, reward, progress and claim state into its row, reorders the
    /// slots, lights badge 0 and, on the achievements tab, resizes the grid to the visible rows.
    /// The whole body is inside a try whose catch discards any exception. A failure on one row
    /// therefore leaves that row and all later rows unchanged, and the caller is not told.
    /// </summary>
    public void SetAchievementUI()
	{
		try
		{
			// Row i reads localization keys numbered from 1; for example, row 0 uses ach1 and
			// achDesc1.
			for(int i = 0; i < achievementUI.Length; i++)
			{
				//use arabic fixer...for Arabic Version
				if (Global.oldLanguageSelected == "Arabic")
                {
					// Arabic text is passed through ArabicFixer.Fix, and a MiddleLeft alignment is
					// mirrored to MiddleRight. Any other alignment is left as it is.
					achievementUI[i].titleText.text = ArabicFixer.Fix(Localization.Get("ach" + (i + 1)), false, false);
					if (achievementUI[i].titleText.alignment == TextAnchor.MiddleLeft)
					{
						achievementUI[i].titleText.alignment = TextAnchor.MiddleRight;
					}
				}
				else
                {
					achievementUI[i].titleText.text = Localization.Get("ach" + (i + 1));
				}	
				
				if (Global.oldLanguageSelected == "Arabic")
				{
					achievementUI[i].descriptionText.text = ArabicFixer.Fix(Localization.Get("achDesc" + (i + 1)), false, false);
					if (achievementUI[i].descriptionText.alignment == TextAnchor.MiddleLeft)
					{
						achievementUI[i].descriptionText.alignment = TextAnchor.MiddleRight;
					}
				}
				else
				{
					achievementUI[i].descriptionText.text = Localization.Get("achDesc" + (i + 1));
				}
				
				
				achievementUI[i].xpText.text = CustomAchievementsManager.customAchievements[i].xp.ToString();
				achievementUI[i].rewardText.text = CustomAchievementsManager.customAchievements[i].coins.ToString();
				// Rows 55 and 56 take their progress from star counts in AssignAchivementCity7
				// rather than from stored progress. It is called here for the text and again below
				// for the bar.
				if(i >= 55 && i < 57)
				{
					AssignAchivementCity7 (i);
				}else
					achievementUI[i].currentProgressText.text = CustomAchievementsManager.customAchievements[i].currentProgress + "/" + CustomAchievementsManager.customAchievements[i].targetProgress;

				// Claimed rows show the tick, hide both claim widgets and move to the end of the
				// grid.
				if(CustomAchievementsManager.customAchievements[i].isClaimed)
				{
					if (Global.oldLanguageSelected == "Arabic")
					{
						achievementUI[i].statusText.text = ArabicFixer.Fix(Localization.Get("completed"), false, false);
						if (achievementUI[i].statusText.alignment == TextAnchor.MiddleLeft)
						{
							achievementUI[i].statusText.alignment = TextAnchor.MiddleRight;
						}
					}
					else
					{
						achievementUI[i].statusText.text = Localization.Get("completed");
					}
					achievementUI[i].tickObject.SetActive(true);
					achievementUI[i].claimInfoObject.SetActive(false);
					achievementUI[i].claimButtonObject.SetActive(false);
					// SetAsLastSibling runs in index order, so among claimed rows a higher index
					// ends up lower in the list.
					achievementUI[i].achievementUIObject.transform.SetAsLastSibling();
				}
				else
				{
					if (Global.oldLanguageSelected == "Arabic")
					{
						achievementUI[i].statusText.text = ArabicFixer.Fix(Localization.Get("reward"), false, false);
						if (achievementUI[i].statusText.alignment == TextAnchor.MiddleLeft)
						{
							achievementUI[i].statusText.alignment = TextAnchor.MiddleRight;
						}
					}
					else
					{
						achievementUI[i].statusText.text = Localization.Get("reward");
					}
					achievementUI[i].tickObject.SetActive(false);
					achievementUI[i].claimInfoObject.SetActive(true);
					// The claim button is visible only for rows that are unlocked but not yet
					// claimed; these are the rows the badge loop below looks for.
					achievementUI[i].claimButtonObject.SetActive(CustomAchievementsManager.customAchievements[i].isUnlocked);
					if(CustomAchievementsManager.customAchievements[i].isUnlocked)
					{
						// Claimable rows move to the top. Because later indexes move after earlier
						// ones, unlocked rows 2 and 5 end up in the order 5, then 2.
						achievementUI[i].achievementUIObject.transform.SetAsFirstSibling();
					}
				}
	
				if (i >= 55 && i < 57)
				{
					AssignAchivementCity7(i);
				}
				else
					achievementUI[i].achievementProgressBar.fillAmount = (float)CustomAchievementsManager.customAchievements[i].currentProgress/(float)CustomAchievementsManager.customAchievements[i].targetProgress;
			}
			
			// Sets badge 0 if any claim button is visible. The break keeps
			// achievementClaimIndicator at 1 or less per call.
			for(int i = 0; i < achievementUI.Length; i++)
			{
				if(achievementUI[i].claimButtonObject.activeSelf)
				{
					achievementClaimIndicator++;
					if(!claimIndicators[0].activeSelf)
						claimIndicators [0].SetActive(true);
					// The badge's last child carries its text, which is set to "!".
					claimIndicators [0].transform.GetChild (claimIndicators[0].transform.childCount-1).GetComponent<Text>().text = "!";
					break;
				}
			}
			
			// The layout step runs only on the achievements tab and not right after a claim click.
			// OnClickAchievementCategoryType clears that claim flag when the missions tab is
			// picked.
			if(Global.newScreenTab == "AchievementsTab" && !CustomAchievementsManager.instance.claimAchievementClicked)
			{
				// Each visible row takes 75.5 units. For example, with 60 slots and 50 visible,
				// the grid height becomes 50 × 75.5 = 3775 and its y moves 10 × 37.75 = 377.5 from
				// the stored y, which is half a row for each hidden slot.
				int totalActive = 0;
				float initialGrid = 75.5f;
				
				int totalGrid = achievementGrid.transform.childCount;
				for (int i = 0; i < totalGrid; i++)
				{
					if (achievementGrid.transform.GetChild(i).gameObject.activeSelf)
					{
						totalActive++;
					}
				}
				
				int totalDeactive = totalGrid - totalActive;
				
				// The ScrollRect two levels up is disabled while the grid is resized and moved,
				// and enabled again afterwards.
				achievementGrid.parent.parent.GetComponent<ScrollRect>().enabled = false;
				float gridXPos = achievementGridPos.y + totalDeactive * (initialGrid / 2);
				float currGridSize = totalActive * initialGrid;
				
				// Width is fixed at 100; only the height follows the visible row count.
				achievementGrid.sizeDelta = new Vector2(100f, currGridSize);
				achievementGrid.localPosition = new Vector3(achievementGrid.localPosition.x, gridXPos, achievementGrid.localPosition.z);
				
				achievementGrid.parent.parent.GetComponent<ScrollRect>().enabled = true;
			}
		}
		catch (Exception e)
		{}
	}

	/// <summary>
	/// Fills rows 55 and 56 from star totals instead of stored progress. Once one of these
	/// achievements is unlocked, its target is used as the count, so the row reads full without
	/// recounting stars.
	/// </summary>
	void AssignAchivementCity7(int id)
	{
		int toatl3StarCity7 = 0;
		switch (id)
		{
			// Counts stars with CalculateStarsPerCity(5) and caps the stored currentProgress at
			// the target, while the bar uses the uncapped value. For example, a target of 30 with
			// 34 stars shows "30/30", and the bar is set to 34/30.
			case 55:
				
				if (!CustomAchievementsManager.customAchievements[id].isUnlocked)
				{
					 toatl3StarCity7 = CustomAchievementsManager.instance.CalculateStarsPerCity(5);
				}else
				{
					toatl3StarCity7 = CustomAchievementsManager.customAchievements[id].targetProgress;
				}
				
				if (toatl3StarCity7 >= CustomAchievementsManager.customAchievements[id].targetProgress)
				{
					CustomAchievementsManager.customAchievements[id].currentProgress = CustomAchievementsManager.customAchievements[id].targetProgress;
				}else
				{
					CustomAchievementsManager.customAchievements[id].currentProgress = toatl3StarCity7;
				}
				
				achievementUI[id].currentProgressText.text = CustomAchievementsManager.customAchievements[id].currentProgress + "/" + CustomAchievementsManager.customAchievements[id].targetProgress;
				achievementUI[id].achievementProgressBar.fillAmount = (float)toatl3StarCity7 / (float)CustomAchievementsManager.customAchievements[id].targetProgress;
				break;
			// Counts stars with CalculateStarsPerCity(-1). The count is shown as it is and
			// currentProgress is not written, so 34 stars against a target of 30 reads "34/30".
			case 56:

				if (!CustomAchievementsManager.customAchievements[id].isUnlocked)
				{
					toatl3StarCity7 = CustomAchievementsManager.instance.CalculateStarsPerCity(-1);
				}
				else
				{
					toatl3StarCity7 = CustomAchievementsManager.customAchievements[id].targetProgress;
				}
				achievementUI[id].currentProgressText.text = toatl3StarCity7 + "/" + CustomAchievementsManager.customAchievements[id].targetProgress;
				achievementUI[id].achievementProgressBar.fillAmount = (float)toatl3StarCity7 / (float)CustomAchievementsManager.customAchievements[id].targetProgress;
				break;
		}
	}
	/// <summary>
	/// Fills the mission rows for one city. All slots are hidden first and only the city's missions
	/// are shown again, so unused slots stay hidden. missionUISetIndex chooses the mission data and
	/// the key prefix cityN, where N is the index plus 1. The row count comes from Global.cityID,
	/// so both must refer to the same city, as they do in UpdateUI's call.
	/// </summary>
	public void SetMissionsUI(MissionsUIItems[] missionUIItems, int missionUISetIndex)
	{
        if (DailyQuestUIHandler.Instance)
        {
            DailyQuestUIHandler.Instance.EnableMissions();
        }

        // Hides slots through missionUI[0], the array Awake built, whatever array the caller
        // passes in.
        for (int i = 0; i < missionUI[0].missionUIItems.Length; i++)
        {
            missionUI[0].missionUIItems[i].missionUIObject.SetActive(false);
        }

        switch (missionUISetIndex)
        {
			#region CITYWISE MISSIONS

		#region CITY - 1 MISSIONS

			// City index 0: the first row uses keys city1mission1 and city1missionDesc1, and later
			// rows count upward.
			case 0:
                // The loop bound comes from Global.cityID, so the missionUIItems passed in must
                // have at least that many entries.
                for (int i = 0; i < NewMissionManager._newMissionLIst[Global.cityID].Length ; i++)
                {
                    missionUIItems[i].missionUIObject.SetActive(true);
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[i].titleText.text = ArabicFixer.Fix(Localization.Get("city1mission" + (i + 1)), false, false);
                        if (missionUIItems[i].titleText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[i].titleText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[i].titleText.text = Localization.Get("city1mission" + (i + 1));
                    }
                    // The description follows the same Arabic rule as the title: the text is fixed
                    // with ArabicFixer.Fix and MiddleLeft becomes MiddleRight.
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[i].descriptionText.text = ArabicFixer.Fix(Localization.Get("city1missionDesc" + (i + 1)), false, false);
                        if (missionUIItems[i].descriptionText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[i].descriptionText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[i].descriptionText.text = Localization.Get("city1missionDesc" + (i + 1));
                    }
                    // XP and coin rewards are shown as plain numbers, with no localization.
                    missionUIItems[i].xpText.text = NewMissionManager._newMissionLIst[missionUISetIndex][i].xp.ToString();
                    missionUIItems[i].rewardText.text = NewMissionManager._newMissionLIst[missionUISetIndex][i].coins.ToString();
                    // Progress text has the form current/target, for example "3/5".
                    missionUIItems[i].currentProgressText.text = NewMissionManager._newMissionLIst[missionUISetIndex][i].currentProgress + "/" + NewMissionManager._newMissionLIst[missionUISetIndex][i].targetProgress;
                    // A claimed mission shows the tick, hides its claim widgets and moves its slot
                    // to the end of the grid.
                    if (NewMissionManager._newMissionLIst[missionUISetIndex][i].isClaimed)
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[i].statusText.text = ArabicFixer.Fix(Localization.Get("completed"), false, false);
                            if (missionUIItems[i].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[i].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[i].statusText.text = Localization.Get("completed");
                        }
                        missionUIItems[i].tickObject.SetActive(true);
                        missionUIItems[i].claimInfoObject.SetActive(false);
                        missionUIItems[i].claimButtonObject.SetActive(false);
                        missionUIItems[i].missionUIObject.transform.SetAsLastSibling();
                    }
                    else
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[i].statusText.text = ArabicFixer.Fix(Localization.Get("reward"), false, false);
                            if (missionUIItems[i].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[i].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[i].statusText.text = Localization.Get("reward");
                        }
                        missionUIItems[i].tickObject.SetActive(false);
                        missionUIItems[i].claimInfoObject.SetActive(true);
                        // The claim button shows only when the mission is unlocked and not yet
                        // claimed, and such a mission's slot moves to the top.
                        missionUIItems[i].claimButtonObject.SetActive(NewMissionManager._newMissionLIst[missionUISetIndex][i].isUnlocked);
                        if (NewMissionManager._newMissionLIst[missionUISetIndex][i].isUnlocked)
                        {
                            missionUIItems[i].missionUIObject.transform.SetAsFirstSibling();
                        }
                    }

                    // Fill is current divided by target; for example, 3 of 5 gives 0.6.
                    missionUIItems[i].achievementProgressBar.fillAmount = (float)NewMissionManager._newMissionLIst[missionUISetIndex][i].currentProgress / (float)NewMissionManager._newMissionLIst[missionUISetIndex][i].targetProgress;
                }

                break;
		#endregion


		#region CITY - 2 MISSIONS

			// City index 1 uses the prefix city2; for example, its third row reads city2mission3
			// and city2missionDesc3. The rest of the handling matches case 0.
			case 1:

                for (int i = 0; i < NewMissionManager._newMissionLIst[Global.cityID].Length; i++)
                {
                    missionUIItems[i].missionUIObject.SetActive(true);
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[i].titleText.text = ArabicFixer.Fix(Localization.Get("city2mission" + (i + 1)), false, false);
                        if (missionUIItems[i].titleText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[i].titleText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[i].titleText.text = Localization.Get("city2mission" + (i + 1));
                    }
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[i].descriptionText.text = ArabicFixer.Fix(Localization.Get("city2missionDesc" + (i + 1)), false, false);
                        if (missionUIItems[i].descriptionText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[i].descriptionText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[i].descriptionText.text = Localization.Get("city2missionDesc" + (i + 1));
                    }
                    missionUIItems[i].xpText.text = NewMissionManager._newMissionLIst[missionUISetIndex][i].xp.ToString();
                    missionUIItems[i].rewardText.text = NewMissionManager._newMissionLIst[missionUISetIndex][i].coins.ToString();
                    missionUIItems[i].currentProgressText.text = NewMissionManager._newMissionLIst[missionUISetIndex][i].currentProgress + "/" + NewMissionManager._newMissionLIst[missionUISetIndex][i].targetProgress;
                    if (NewMissionManager._newMissionLIst[missionUISetIndex][i].isClaimed)
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[i].statusText.text = ArabicFixer.Fix(Localization.Get("completed"), false, false);
                            if (missionUIItems[i].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[i].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[i].statusText.text = Localization.Get("completed");
                        }
                        missionUIItems[i].tickObject.SetActive(true);
                        missionUIItems[i].claimInfoObject.SetActive(false);
                        missionUIItems[i].claimButtonObject.SetActive(false);
                        missionUIItems[i].missionUIObject.transform.SetAsLastSibling();
                    }
                    else
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[i].statusText.text = ArabicFixer.Fix(Localization.Get("reward"), false, false);
                            if (missionUIItems[i].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[i].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[i].statusText.text = Localization.Get("reward");
                        }
                        missionUIItems[i].tickObject.SetActive(false);
                        missionUIItems[i].claimInfoObject.SetActive(true);
                        missionUIItems[i].claimButtonObject.SetActive(NewMissionManager._newMissionLIst[missionUISetIndex][i].isUnlocked);
                        if (NewMissionManager._newMissionLIst[missionUISetIndex][i].isUnlocked)
                        {
                            missionUIItems[i].missionUIObject.transform.SetAsFirstSibling();
                        }
                    }

                    missionUIItems[i].achievementProgressBar.fillAmount = (float)NewMissionManager._newMissionLIst[missionUISetIndex][i].currentProgress / (float)NewMissionManager._newMissionLIst[missionUISetIndex][i].targetProgress;
                }

                break;
		#endregion


		#region CITY - 3 MISSIONS

			// City index 2 reads keys city3missionN and city3missionDescN, with N counted from 1
			// for each row.
			case 2:

                for (int i = 0; i < NewMissionManager._newMissionLIst[Global.cityID].Length; i++)
                {
                    missionUIItems[i].missionUIObject.SetActive(true);
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[i].titleText.text = ArabicFixer.Fix(Localization.Get("city3mission" + (i + 1)), false, false);
                        if (missionUIItems[i].titleText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[i].titleText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[i].titleText.text = Localization.Get("city3mission" + (i + 1));
                    }
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[i].descriptionText.text = ArabicFixer.Fix(Localization.Get("city3missionDesc" + (i + 1)), false, false);
                        if (missionUIItems[i].descriptionText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[i].descriptionText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[i].descriptionText.text = Localization.Get("city3missionDesc" + (i + 1));
                    }
                    missionUIItems[i].xpText.text = NewMissionManager._newMissionLIst[missionUISetIndex][i].xp.ToString();
                    missionUIItems[i].rewardText.text = NewMissionManager._newMissionLIst[missionUISetIndex][i].coins.ToString();
                    missionUIItems[i].currentProgressText.text = NewMissionManager._newMissionLIst[missionUISetIndex][i].currentProgress + "/" + NewMissionManager._newMissionLIst[missionUISetIndex][i].targetProgress;
                    if (NewMissionManager._newMissionLIst[missionUISetIndex][i].isClaimed)
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[i].statusText.text = ArabicFixer.Fix(Localization.Get("completed"), false, false);
                            if (missionUIItems[i].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[i].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[i].statusText.text = Localization.Get("completed");
                        }
                        missionUIItems[i].tickObject.SetActive(true);
                        missionUIItems[i].claimInfoObject.SetActive(false);
                        missionUIItems[i].claimButtonObject.SetActive(false);
                        missionUIItems[i].missionUIObject.transform.SetAsLastSibling();
                    }
                    else
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[i].statusText.text = ArabicFixer.Fix(Localization.Get("reward"), false, false);
                            if (missionUIItems[i].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[i].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[i].statusText.text = Localization.Get("reward");
                        }
                        missionUIItems[i].tickObject.SetActive(false);
                        missionUIItems[i].claimInfoObject.SetActive(true);
                        missionUIItems[i].claimButtonObject.SetActive(NewMissionManager._newMissionLIst[missionUISetIndex][i].isUnlocked);
                        if (NewMissionManager._newMissionLIst[missionUISetIndex][i].isUnlocked)
                        {
                            missionUIItems[i].missionUIObject.transform.SetAsFirstSibling();
                        }
                    }

                    missionUIItems[i].achievementProgressBar.fillAmount = (float)NewMissionManager._newMissionLIst[missionUISetIndex][i].currentProgress / (float)NewMissionManager._newMissionLIst[missionUISetIndex][i].targetProgress;
                }

                break;
		#endregion


		#region CITY - 4 MISSIONS

			// Index 3 shows the fourth city. A city with six missions fills rows 0 to 5 from
			// city4mission1 to city4mission6.
			case 3:

                for (int i = 0; i < NewMissionManager._newMissionLIst[Global.cityID].Length; i++)
                {
                    missionUIItems[i].missionUIObject.SetActive(true);
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[i].titleText.text = ArabicFixer.Fix(Localization.Get("city4mission" + (i + 1)), false, false);
                        if (missionUIItems[i].titleText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[i].titleText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[i].titleText.text = Localization.Get("city4mission" + (i + 1));
                    }
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[i].descriptionText.text = ArabicFixer.Fix(Localization.Get("city4missionDesc" + (i + 1)), false, false);
                        if (missionUIItems[i].descriptionText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[i].descriptionText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[i].descriptionText.text = Localization.Get("city4missionDesc" + (i + 1));
                    }
                    missionUIItems[i].xpText.text = NewMissionManager._newMissionLIst[missionUISetIndex][i].xp.ToString();
                    missionUIItems[i].rewardText.text = NewMissionManager._newMissionLIst[missionUISetIndex][i].coins.ToString();
                    missionUIItems[i].currentProgressText.text = NewMissionManager._newMissionLIst[missionUISetIndex][i].currentProgress + "/" + NewMissionManager._newMissionLIst[missionUISetIndex][i].targetProgress;
                    if (NewMissionManager._newMissionLIst[missionUISetIndex][i].isClaimed)
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[i].statusText.text = ArabicFixer.Fix(Localization.Get("completed"), false, false);
                            if (missionUIItems[i].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[i].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[i].statusText.text = Localization.Get("completed");
                        }
                        missionUIItems[i].tickObject.SetActive(true);
                        missionUIItems[i].claimInfoObject.SetActive(false);
                        missionUIItems[i].claimButtonObject.SetActive(false);
                        missionUIItems[i].missionUIObject.transform.SetAsLastSibling();
                    }
                    else
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[i].statusText.text = ArabicFixer.Fix(Localization.Get("reward"), false, false);
                            if (missionUIItems[i].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[i].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[i].statusText.text = Localization.Get("reward");
                        }
                        missionUIItems[i].tickObject.SetActive(false);
                        missionUIItems[i].claimInfoObject.SetActive(true);
                        missionUIItems[i].claimButtonObject.SetActive(NewMissionManager._newMissionLIst[missionUISetIndex][i].isUnlocked);
                        if (NewMissionManager._newMissionLIst[missionUISetIndex][i].isUnlocked)
                        {
                            missionUIItems[i].missionUIObject.transform.SetAsFirstSibling();
                        }
                    }

                    missionUIItems[i].achievementProgressBar.fillAmount = (float)NewMissionManager._newMissionLIst[missionUISetIndex][i].currentProgress / (float)NewMissionManager._newMissionLIst[missionUISetIndex][i].targetProgress;
                }

                break;
		#endregion


		#region CITY - 5 MISSIONS

			// Index 4 differs from the other cases only in its key prefix, city5.
			case 4:

                for (int i = 0; i < NewMissionManager._newMissionLIst[Global.cityID].Length; i++)
                {
                    missionUIItems[i].missionUIObject.SetActive(true);
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[i].titleText.text = ArabicFixer.Fix(Localization.Get("city5mission" + (i + 1)), false, false);
                        if (missionUIItems[i].titleText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[i].titleText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[i].titleText.text = Localization.Get("city5mission" + (i + 1));
                    }
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[i].descriptionText.text = ArabicFixer.Fix(Localization.Get("city5missionDesc" + (i + 1)), false, false);
                        if (missionUIItems[i].descriptionText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[i].descriptionText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[i].descriptionText.text = Localization.Get("city5missionDesc" + (i + 1));
                    }
                    missionUIItems[i].xpText.text = NewMissionManager._newMissionLIst[missionUISetIndex][i].xp.ToString();
                    missionUIItems[i].rewardText.text = NewMissionManager._newMissionLIst[missionUISetIndex][i].coins.ToString();
                    missionUIItems[i].currentProgressText.text = NewMissionManager._newMissionLIst[missionUISetIndex][i].currentProgress + "/" + NewMissionManager._newMissionLIst[missionUISetIndex][i].targetProgress;
                    if (NewMissionManager._newMissionLIst[missionUISetIndex][i].isClaimed)
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[i].statusText.text = ArabicFixer.Fix(Localization.Get("completed"), false, false);
                            if (missionUIItems[i].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[i].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[i].statusText.text = Localization.Get("completed");
                        }
                        missionUIItems[i].tickObject.SetActive(true);
                        missionUIItems[i].claimInfoObject.SetActive(false);
                        missionUIItems[i].claimButtonObject.SetActive(false);
                        missionUIItems[i].missionUIObject.transform.SetAsLastSibling();
                    }
                    else
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[i].statusText.text = ArabicFixer.Fix(Localization.Get("reward"), false, false);
                            if (missionUIItems[i].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[i].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[i].statusText.text = Localization.Get("reward");
                        }
                        missionUIItems[i].tickObject.SetActive(false);
                        missionUIItems[i].claimInfoObject.SetActive(true);
                        missionUIItems[i].claimButtonObject.SetActive(NewMissionManager._newMissionLIst[missionUISetIndex][i].isUnlocked);
                        if (NewMissionManager._newMissionLIst[missionUISetIndex][i].isUnlocked)
                        {
                            missionUIItems[i].missionUIObject.transform.SetAsFirstSibling();
                        }
                    }

                    missionUIItems[i].achievementProgressBar.fillAmount = (float)NewMissionManager._newMissionLIst[missionUISetIndex][i].currentProgress / (float)NewMissionManager._newMissionLIst[missionUISetIndex][i].targetProgress;
                }

                break;
		#endregion


		#region CITY - 6 MISSIONS

			// Index 5 uses the prefix city6. In Arabic, title, description and status go through
			// ArabicFixer.Fix with both extra arguments false, as in the other cases.
			case 5:

                for (int i = 0; i < NewMissionManager._newMissionLIst[Global.cityID].Length; i++)
                {
                    missionUIItems[i].missionUIObject.SetActive(true);
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[i].titleText.text = ArabicFixer.Fix(Localization.Get("city6mission" + (i + 1)), false, false);
                        if (missionUIItems[i].titleText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[i].titleText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[i].titleText.text = Localization.Get("city6mission" + (i + 1));
                    }
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[i].descriptionText.text = ArabicFixer.Fix(Localization.Get("city6missionDesc" + (i + 1)), false, false);
                        if (missionUIItems[i].descriptionText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[i].descriptionText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[i].descriptionText.text = Localization.Get("city6missionDesc" + (i + 1));
                    }
                    missionUIItems[i].xpText.text = NewMissionManager._newMissionLIst[missionUISetIndex][i].xp.ToString();
                    missionUIItems[i].rewardText.text = NewMissionManager._newMissionLIst[missionUISetIndex][i].coins.ToString();
                    missionUIItems[i].currentProgressText.text = NewMissionManager._newMissionLIst[missionUISetIndex][i].currentProgress + "/" + NewMissionManager._newMissionLIst[missionUISetIndex][i].targetProgress;
                    if (NewMissionManager._newMissionLIst[missionUISetIndex][i].isClaimed)
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[i].statusText.text = ArabicFixer.Fix(Localization.Get("completed"), false, false);
                            if (missionUIItems[i].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[i].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[i].statusText.text = Localization.Get("completed");
                        }
                        missionUIItems[i].tickObject.SetActive(true);
                        missionUIItems[i].claimInfoObject.SetActive(false);
                        missionUIItems[i].claimButtonObject.SetActive(false);
                        missionUIItems[i].missionUIObject.transform.SetAsLastSibling();
                    }
                    else
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[i].statusText.text = ArabicFixer.Fix(Localization.Get("reward"), false, false);
                            if (missionUIItems[i].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[i].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[i].statusText.text = Localization.Get("reward");
                        }
                        missionUIItems[i].tickObject.SetActive(false);
                        missionUIItems[i].claimInfoObject.SetActive(true);
                        missionUIItems[i].claimButtonObject.SetActive(NewMissionManager._newMissionLIst[missionUISetIndex][i].isUnlocked);
                        if (NewMissionManager._newMissionLIst[missionUISetIndex][i].isUnlocked)
                        {
                            missionUIItems[i].missionUIObject.transform.SetAsFirstSibling();
                        }
                    }

                    missionUIItems[i].achievementProgressBar.fillAmount = (float)NewMissionManager._newMissionLIst[missionUISetIndex][i].currentProgress / (float)NewMissionManager._newMissionLIst[missionUISetIndex][i].targetProgress;
                }

                break;
		#endregion


		#region CITY - 7 MISSIONS

			// Index 6 uses the prefix city7. Its data comes from _newMissionLIst[6], the same list
			// Awake used to size the rows when the city was 6.
			case 6:

                for (int i = 0; i < NewMissionManager._newMissionLIst[Global.cityID].Length; i++)
                {
                    missionUIItems[i].missionUIObject.SetActive(true);
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[i].titleText.text = ArabicFixer.Fix(Localization.Get("city7mission" + (i + 1)), false, false);
                        if (missionUIItems[i].titleText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[i].titleText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[i].titleText.text = Localization.Get("city7mission" + (i + 1));
                    }
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[i].descriptionText.text = ArabicFixer.Fix(Localization.Get("city7missionDesc" + (i + 1)), false, false);
                        if (missionUIItems[i].descriptionText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[i].descriptionText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[i].descriptionText.text = Localization.Get("city7missionDesc" + (i + 1));
                    }
                    missionUIItems[i].xpText.text = NewMissionManager._newMissionLIst[missionUISetIndex][i].xp.ToString();
                    missionUIItems[i].rewardText.text = NewMissionManager._newMissionLIst[missionUISetIndex][i].coins.ToString();
                    missionUIItems[i].currentProgressText.text = NewMissionManager._newMissionLIst[missionUISetIndex][i].currentProgress + "/" + NewMissionManager._newMissionLIst[missionUISetIndex][i].targetProgress;
                    if (NewMissionManager._newMissionLIst[missionUISetIndex][i].isClaimed)
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[i].statusText.text = ArabicFixer.Fix(Localization.Get("completed"), false, false);
                            if (missionUIItems[i].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[i].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[i].statusText.text = Localization.Get("completed");
                        }
                        missionUIItems[i].tickObject.SetActive(true);
                        missionUIItems[i].claimInfoObject.SetActive(false);
                        missionUIItems[i].claimButtonObject.SetActive(false);
                        missionUIItems[i].missionUIObject.transform.SetAsLastSibling();
                    }
                    else
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[i].statusText.text = ArabicFixer.Fix(Localization.Get("reward"), false, false);
                            if (missionUIItems[i].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[i].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[i].statusText.text = Localization.Get("reward");
                        }
                        missionUIItems[i].tickObject.SetActive(false);
                        missionUIItems[i].claimInfoObject.SetActive(true);
                        missionUIItems[i].claimButtonObject.SetActive(NewMissionManager._newMissionLIst[missionUISetIndex][i].isUnlocked);
                        if (NewMissionManager._newMissionLIst[missionUISetIndex][i].isUnlocked)
                        {
                            missionUIItems[i].missionUIObject.transform.SetAsFirstSibling();
                        }
                    }

                    missionUIItems[i].achievementProgressBar.fillAmount = (float)NewMissionManager._newMissionLIst[missionUISetIndex][i].currentProgress / (float)NewMissionManager._newMissionLIst[missionUISetIndex][i].targetProgress;
                }

                break;
        #endregion


        #region CITY - 8 MISSIONS

			// Index 7 uses the prefix city8. Its status text is "completed" for claimed missions
			// and "reward" for all others.
			case 7:

                for (int i = 0; i < NewMissionManager._newMissionLIst[Global.cityID].Length; i++)
                {
                    missionUIItems[i].missionUIObject.SetActive(true);
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[i].titleText.text = ArabicFixer.Fix(Localization.Get("city8mission" + (i + 1)), false, false);
                        if (missionUIItems[i].titleText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[i].titleText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[i].titleText.text = Localization.Get("city8mission" + (i + 1));
                    }
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[i].descriptionText.text = ArabicFixer.Fix(Localization.Get("city8missionDesc" + (i + 1)), false, false);
                        if (missionUIItems[i].descriptionText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[i].descriptionText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[i].descriptionText.text = Localization.Get("city8missionDesc" + (i + 1));
                    }
                    missionUIItems[i].xpText.text = NewMissionManager._newMissionLIst[missionUISetIndex][i].xp.ToString();
                    missionUIItems[i].rewardText.text = NewMissionManager._newMissionLIst[missionUISetIndex][i].coins.ToString();
                    missionUIItems[i].currentProgressText.text = NewMissionManager._newMissionLIst[missionUISetIndex][i].currentProgress + "/" + NewMissionManager._newMissionLIst[missionUISetIndex][i].targetProgress;
                    if (NewMissionManager._newMissionLIst[missionUISetIndex][i].isClaimed)
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[i].statusText.text = ArabicFixer.Fix(Localization.Get("completed"), false, false);
                            if (missionUIItems[i].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[i].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[i].statusText.text = Localization.Get("completed");
                        }
                        missionUIItems[i].tickObject.SetActive(true);
                        missionUIItems[i].claimInfoObject.SetActive(false);
                        missionUIItems[i].claimButtonObject.SetActive(false);
                        missionUIItems[i].missionUIObject.transform.SetAsLastSibling();
                    }
                    else
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[i].statusText.text = ArabicFixer.Fix(Localization.Get("reward"), false, false);
                            if (missionUIItems[i].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[i].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[i].statusText.text = Localization.Get("reward");
                        }
                        missionUIItems[i].tickObject.SetActive(false);
                        missionUIItems[i].claimInfoObject.SetActive(true);
                        missionUIItems[i].claimButtonObject.SetActive(NewMissionManager._newMissionLIst[missionUISetIndex][i].isUnlocked);
                        if (NewMissionManager._newMissionLIst[missionUISetIndex][i].isUnlocked)
                        {
                            missionUIItems[i].missionUIObject.transform.SetAsFirstSibling();
                        }
                    }

                    missionUIItems[i].achievementProgressBar.fillAmount = (float)NewMissionManager._newMissionLIst[missionUISetIndex][i].currentProgress / (float)NewMissionManager._newMissionLIst[missionUISetIndex][i].targetProgress;
                }

                break;
        #endregion


        #region CITY - 9 MISSIONS

			// Index 8 uses the prefix city9. Slots beyond this city's mission count stay hidden
			// from the first loop.
			case 8:

                for (int i = 0; i < NewMissionManager._newMissionLIst[Global.cityID].Length; i++)
                {
                    missionUIItems[i].missionUIObject.SetActive(true);
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[i].titleText.text = ArabicFixer.Fix(Localization.Get("city9mission" + (i + 1)), false, false);
                        if (missionUIItems[i].titleText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[i].titleText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[i].titleText.text = Localization.Get("city9mission" + (i + 1));
                    }
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[i].descriptionText.text = ArabicFixer.Fix(Localization.Get("city9missionDesc" + (i + 1)), false, false);
                        if (missionUIItems[i].descriptionText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[i].descriptionText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[i].descriptionText.text = Localization.Get("city9missionDesc" + (i + 1));
                    }
                    missionUIItems[i].xpText.text = NewMissionManager._newMissionLIst[missionUISetIndex][i].xp.ToString();
                    missionUIItems[i].rewardText.text = NewMissionManager._newMissionLIst[missionUISetIndex][i].coins.ToString();
                    missionUIItems[i].currentProgressText.text = NewMissionManager._newMissionLIst[missionUISetIndex][i].currentProgress + "/" + NewMissionManager._newMissionLIst[missionUISetIndex][i].targetProgress;
                    if (NewMissionManager._newMissionLIst[missionUISetIndex][i].isClaimed)
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[i].statusText.text = ArabicFixer.Fix(Localization.Get("completed"), false, false);
                            if (missionUIItems[i].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[i].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[i].statusText.text = Localization.Get("completed");
                        }
                        missionUIItems[i].tickObject.SetActive(true);
                        missionUIItems[i].claimInfoObject.SetActive(false);
                        missionUIItems[i].claimButtonObject.SetActive(false);
                        missionUIItems[i].missionUIObject.transform.SetAsLastSibling();
                    }
                    else
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[i].statusText.text = ArabicFixer.Fix(Localization.Get("reward"), false, false);
                            if (missionUIItems[i].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[i].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[i].statusText.text = Localization.Get("reward");
                        }
                        missionUIItems[i].tickObject.SetActive(false);
                        missionUIItems[i].claimInfoObject.SetActive(true);
                        missionUIItems[i].claimButtonObject.SetActive(NewMissionManager._newMissionLIst[missionUISetIndex][i].isUnlocked);
                        if (NewMissionManager._newMissionLIst[missionUISetIndex][i].isUnlocked)
                        {
                            missionUIItems[i].missionUIObject.transform.SetAsFirstSibling();
                        }
                    }

                    missionUIItems[i].achievementProgressBar.fillAmount = (float)NewMissionManager._newMissionLIst[missionUISetIndex][i].currentProgress / (float)NewMissionManager._newMissionLIst[missionUISetIndex][i].targetProgress;
                }

                break;
		#endregion


		#region CITY - 10 MISSIONS

			// Index 9 uses the two-digit prefix city10; for example, row 0 reads city10mission1.
			case 9:

                for (int i = 0; i < NewMissionManager._newMissionLIst[Global.cityID].Length; i++)
                {
                    missionUIItems[i].missionUIObject.SetActive(true);
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[i].titleText.text = ArabicFixer.Fix(Localization.Get("city10mission" + (i + 1)), false, false);
                        if (missionUIItems[i].titleText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[i].titleText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[i].titleText.text = Localization.Get("city10mission" + (i + 1));
                    }
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[i].descriptionText.text = ArabicFixer.Fix(Localization.Get("city10missionDesc" + (i + 1)), false, false);
                        if (missionUIItems[i].descriptionText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[i].descriptionText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[i].descriptionText.text = Localization.Get("city10missionDesc" + (i + 1));
                    }
                    missionUIItems[i].xpText.text = NewMissionManager._newMissionLIst[missionUISetIndex][i].xp.ToString();
                    missionUIItems[i].rewardText.text = NewMissionManager._newMissionLIst[missionUISetIndex][i].coins.ToString();
                    missionUIItems[i].currentProgressText.text = NewMissionManager._newMissionLIst[missionUISetIndex][i].currentProgress + "/" + NewMissionManager._newMissionLIst[missionUISetIndex][i].targetProgress;
                    if (NewMissionManager._newMissionLIst[missionUISetIndex][i].isClaimed)
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[i].statusText.text = ArabicFixer.Fix(Localization.Get("completed"), false, false);
                            if (missionUIItems[i].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[i].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[i].statusText.text = Localization.Get("completed");
                        }
                        missionUIItems[i].tickObject.SetActive(true);
                        missionUIItems[i].claimInfoObject.SetActive(false);
                        missionUIItems[i].claimButtonObject.SetActive(false);
                        missionUIItems[i].missionUIObject.transform.SetAsLastSibling();
                    }
                    else
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[i].statusText.text = ArabicFixer.Fix(Localization.Get("reward"), false, false);
                            if (missionUIItems[i].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[i].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[i].statusText.text = Localization.Get("reward");
                        }
                        missionUIItems[i].tickObject.SetActive(false);
                        missionUIItems[i].claimInfoObject.SetActive(true);
                        missionUIItems[i].claimButtonObject.SetActive(NewMissionManager._newMissionLIst[missionUISetIndex][i].isUnlocked);
                        if (NewMissionManager._newMissionLIst[missionUISetIndex][i].isUnlocked)
                        {
                            missionUIItems[i].missionUIObject.transform.SetAsFirstSibling();
                        }
                    }

                    missionUIItems[i].achievementProgressBar.fillAmount = (float)NewMissionManager._newMissionLIst[missionUISetIndex][i].currentProgress / (float)NewMissionManager._newMissionLIst[missionUISetIndex][i].targetProgress;
                }

                break;
		#endregion


		#region CITY - 11 MISSIONS

			// Index 10 uses the prefix city11. Rows are ordered by claim state through the same
			// sibling moves as the other cases.
			case 10:

                for (int i = 0; i < NewMissionManager._newMissionLIst[Global.cityID].Length; i++)
                {
                    missionUIItems[i].missionUIObject.SetActive(true);
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[i].titleText.text = ArabicFixer.Fix(Localization.Get("city11mission" + (i + 1)), false, false);
                        if (missionUIItems[i].titleText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[i].titleText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[i].titleText.text = Localization.Get("city11mission" + (i + 1));
                    }
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[i].descriptionText.text = ArabicFixer.Fix(Localization.Get("city11missionDesc" + (i + 1)), false, false);
                        if (missionUIItems[i].descriptionText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[i].descriptionText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[i].descriptionText.text = Localization.Get("city11missionDesc" + (i + 1));
                    }
                    missionUIItems[i].xpText.text = NewMissionManager._newMissionLIst[missionUISetIndex][i].xp.ToString();
                    missionUIItems[i].rewardText.text = NewMissionManager._newMissionLIst[missionUISetIndex][i].coins.ToString();
                    missionUIItems[i].currentProgressText.text = NewMissionManager._newMissionLIst[missionUISetIndex][i].currentProgress + "/" + NewMissionManager._newMissionLIst[missionUISetIndex][i].targetProgress;
                    if (NewMissionManager._newMissionLIst[missionUISetIndex][i].isClaimed)
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[i].statusText.text = ArabicFixer.Fix(Localization.Get("completed"), false, false);
                            if (missionUIItems[i].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[i].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[i].statusText.text = Localization.Get("completed");
                        }
                        missionUIItems[i].tickObject.SetActive(true);
                        missionUIItems[i].claimInfoObject.SetActive(false);
                        missionUIItems[i].claimButtonObject.SetActive(false);
                        missionUIItems[i].missionUIObject.transform.SetAsLastSibling();
                    }
                    else
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[i].statusText.text = ArabicFixer.Fix(Localization.Get("reward"), false, false);
                            if (missionUIItems[i].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[i].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[i].statusText.text = Localization.Get("reward");
                        }
                        missionUIItems[i].tickObject.SetActive(false);
                        missionUIItems[i].claimInfoObject.SetActive(true);
                        missionUIItems[i].claimButtonObject.SetActive(NewMissionManager._newMissionLIst[missionUISetIndex][i].isUnlocked);
                        if (NewMissionManager._newMissionLIst[missionUISetIndex][i].isUnlocked)
                        {
                            missionUIItems[i].missionUIObject.transform.SetAsFirstSibling();
                        }
                    }

                    missionUIItems[i].achievementProgressBar.fillAmount = (float)NewMissionManager._newMissionLIst[missionUISetIndex][i].currentProgress / (float)NewMissionManager._newMissionLIst[missionUISetIndex][i].targetProgress;
                }

                break;
		#endregion


		#region CITY - 12 MISSIONS

			// Index 11 uses the prefix city12. Coins and XP come from the same _newMissionLIst
			// entry as the progress values.
			case 11:

                for (int i = 0; i < NewMissionManager._newMissionLIst[Global.cityID].Length; i++)
                {
                    missionUIItems[i].missionUIObject.SetActive(true);
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[i].titleText.text = ArabicFixer.Fix(Localization.Get("city12mission" + (i + 1)), false, false);
                        if (missionUIItems[i].titleText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[i].titleText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[i].titleText.text = Localization.Get("city12mission" + (i + 1));
                    }
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[i].descriptionText.text = ArabicFixer.Fix(Localization.Get("city12missionDesc" + (i + 1)), false, false);
                        if (missionUIItems[i].descriptionText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[i].descriptionText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[i].descriptionText.text = Localization.Get("city12missionDesc" + (i + 1));
                    }
                    missionUIItems[i].xpText.text = NewMissionManager._newMissionLIst[missionUISetIndex][i].xp.ToString();
                    missionUIItems[i].rewardText.text = NewMissionManager._newMissionLIst[missionUISetIndex][i].coins.ToString();
                    missionUIItems[i].currentProgressText.text = NewMissionManager._newMissionLIst[missionUISetIndex][i].currentProgress + "/" + NewMissionManager._newMissionLIst[missionUISetIndex][i].targetProgress;
                    if (NewMissionManager._newMissionLIst[missionUISetIndex][i].isClaimed)
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[i].statusText.text = ArabicFixer.Fix(Localization.Get("completed"), false, false);
                            if (missionUIItems[i].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[i].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[i].statusText.text = Localization.Get("completed");
                        }
                        missionUIItems[i].tickObject.SetActive(true);
                        missionUIItems[i].claimInfoObject.SetActive(false);
                        missionUIItems[i].claimButtonObject.SetActive(false);
                        missionUIItems[i].missionUIObject.transform.SetAsLastSibling();
                    }
                    else
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[i].statusText.text = ArabicFixer.Fix(Localization.Get("reward"), false, false);
                            if (missionUIItems[i].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[i].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[i].statusText.text = Localization.Get("reward");
                        }
                        missionUIItems[i].tickObject.SetActive(false);
                        missionUIItems[i].claimInfoObject.SetActive(true);
                        missionUIItems[i].claimButtonObject.SetActive(NewMissionManager._newMissionLIst[missionUISetIndex][i].isUnlocked);
                        if (NewMissionManager._newMissionLIst[missionUISetIndex][i].isUnlocked)
                        {
                            missionUIItems[i].missionUIObject.transform.SetAsFirstSibling();
                        }
                    }

                    missionUIItems[i].achievementProgressBar.fillAmount = (float)NewMissionManager._newMissionLIst[missionUISetIndex][i].currentProgress / (float)NewMissionManager._newMissionLIst[missionUISetIndex][i].targetProgress;
                }

                break;
		#endregion


		#region CITY - 13 MISSIONS

			// Index 12 uses the prefix city13; its bars use that city's current and target
			// progress.
			case 12:

                for (int i = 0; i < NewMissionManager._newMissionLIst[Global.cityID].Length; i++)
                {
                    missionUIItems[i].missionUIObject.SetActive(true);
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[i].titleText.text = ArabicFixer.Fix(Localization.Get("city13mission" + (i + 1)), false, false);
                        if (missionUIItems[i].titleText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[i].titleText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[i].titleText.text = Localization.Get("city13mission" + (i + 1));
                    }
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[i].descriptionText.text = ArabicFixer.Fix(Localization.Get("city13missionDesc" + (i + 1)), false, false);
                        if (missionUIItems[i].descriptionText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[i].descriptionText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[i].descriptionText.text = Localization.Get("city13missionDesc" + (i + 1));
                    }
                    missionUIItems[i].xpText.text = NewMissionManager._newMissionLIst[missionUISetIndex][i].xp.ToString();
                    missionUIItems[i].rewardText.text = NewMissionManager._newMissionLIst[missionUISetIndex][i].coins.ToString();
                    missionUIItems[i].currentProgressText.text = NewMissionManager._newMissionLIst[missionUISetIndex][i].currentProgress + "/" + NewMissionManager._newMissionLIst[missionUISetIndex][i].targetProgress;
                    if (NewMissionManager._newMissionLIst[missionUISetIndex][i].isClaimed)
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[i].statusText.text = ArabicFixer.Fix(Localization.Get("completed"), false, false);
                            if (missionUIItems[i].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[i].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[i].statusText.text = Localization.Get("completed");
                        }
                        missionUIItems[i].tickObject.SetActive(true);
                        missionUIItems[i].claimInfoObject.SetActive(false);
                        missionUIItems[i].claimButtonObject.SetActive(false);
                        missionUIItems[i].missionUIObject.transform.SetAsLastSibling();
                    }
                    else
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[i].statusText.text = ArabicFixer.Fix(Localization.Get("reward"), false, false);
                            if (missionUIItems[i].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[i].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[i].statusText.text = Localization.Get("reward");
                        }
                        missionUIItems[i].tickObject.SetActive(false);
                        missionUIItems[i].claimInfoObject.SetActive(true);
                        missionUIItems[i].claimButtonObject.SetActive(NewMissionManager._newMissionLIst[missionUISetIndex][i].isUnlocked);
                        if (NewMissionManager._newMissionLIst[missionUISetIndex][i].isUnlocked)
                        {
                            missionUIItems[i].missionUIObject.transform.SetAsFirstSibling();
                        }
                    }

                    missionUIItems[i].achievementProgressBar.fillAmount = (float)NewMissionManager._newMissionLIst[missionUISetIndex][i].currentProgress / (float)NewMissionManager._newMissionLIst[missionUISetIndex][i].targetProgress;
                }

                break;
		#endregion


		#region CITY - 14 MISSIONS

            // Index 13 uses the prefix city14. A mission that is both claimed and unlocked takes
            // the claimed branch and shows no claim button.
            case 13:

                for (int i = 0; i < NewMissionManager._newMissionLIst[Global.cityID].Length; i++)
                {
                    missionUIItems[i].missionUIObject.SetActive(true);
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[i].titleText.text = ArabicFixer.Fix(Localization.Get("city14mission" + (i + 1)), false, false);
                        if (missionUIItems[i].titleText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[i].titleText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[i].titleText.text = Localization.Get("city14mission" + (i + 1));
                    }
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[i].descriptionText.text = ArabicFixer.Fix(Localization.Get("city14missionDesc" + (i + 1)), false, false);
                        if (missionUIItems[i].descriptionText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[i].descriptionText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[i].descriptionText.text = Localization.Get("city14missionDesc" + (i + 1));
                    }
                    missionUIItems[i].xpText.text = NewMissionManager._newMissionLIst[missionUISetIndex][i].xp.ToString();
                    missionUIItems[i].rewardText.text = NewMissionManager._newMissionLIst[missionUISetIndex][i].coins.ToString();
                    missionUIItems[i].currentProgressText.text = NewMissionManager._newMissionLIst[missionUISetIndex][i].currentProgress + "/" + NewMissionManager._newMissionLIst[missionUISetIndex][i].targetProgress;
                    if (NewMissionManager._newMissionLIst[missionUISetIndex][i].isClaimed)
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[i].statusText.text = ArabicFixer.Fix(Localization.Get("completed"), false, false);
                            if (missionUIItems[i].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[i].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[i].statusText.text = Localization.Get("completed");
                        }
                        missionUIItems[i].tickObject.SetActive(true);
                        missionUIItems[i].claimInfoObject.SetActive(false);
                        missionUIItems[i].claimButtonObject.SetActive(false);
                        missionUIItems[i].missionUIObject.transform.SetAsLastSibling();
                    }
                    else
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[i].statusText.text = ArabicFixer.Fix(Localization.Get("reward"), false, false);
                            if (missionUIItems[i].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[i].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[i].statusText.text = Localization.Get("reward");
                        }
                        missionUIItems[i].tickObject.SetActive(false);
                        missionUIItems[i].claimInfoObject.SetActive(true);
                        missionUIItems[i].claimButtonObject.SetActive(NewMissionManager._newMissionLIst[missionUISetIndex][i].isUnlocked);
                        if (NewMissionManager._newMissionLIst[missionUISetIndex][i].isUnlocked)
                        {
                            missionUIItems[i].missionUIObject.transform.SetAsFirstSibling();
                        }
                    }

                    missionUIItems[i].achievementProgressBar.fillAmount = (float)NewMissionManager._newMissionLIst[missionUISetIndex][i].currentProgress / (float)NewMissionManager._newMissionLIst[missionUISetIndex][i].targetProgress;
                }

                break;
			#endregion


			#region CITY - 15 MISSIONS

			// Index 14, the last case, uses the prefix city15. Any larger index matches no case,
			// so every slot stays hidden.
			case 14:

                for (int i = 0; i < NewMissionManager._newMissionLIst[Global.cityID].Length; i++)
                {
                    missionUIItems[i].missionUIObject.SetActive(true);
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[i].titleText.text = ArabicFixer.Fix(Localization.Get("city15mission" + (i + 1)), false, false);
                        if (missionUIItems[i].titleText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[i].titleText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[i].titleText.text = Localization.Get("city15mission" + (i + 1));
                    }
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[i].descriptionText.text = ArabicFixer.Fix(Localization.Get("city15missionDesc" + (i + 1)), false, false);
                        if (missionUIItems[i].descriptionText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[i].descriptionText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[i].descriptionText.text = Localization.Get("city15missionDesc" + (i + 1));
                    }
                    missionUIItems[i].xpText.text = NewMissionManager._newMissionLIst[missionUISetIndex][i].xp.ToString();
                    missionUIItems[i].rewardText.text = NewMissionManager._newMissionLIst[missionUISetIndex][i].coins.ToString();
                    missionUIItems[i].currentProgressText.text = NewMissionManager._newMissionLIst[missionUISetIndex][i].currentProgress + "/" + NewMissionManager._newMissionLIst[missionUISetIndex][i].targetProgress;
                    if (NewMissionManager._newMissionLIst[missionUISetIndex][i].isClaimed)
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[i].statusText.text = ArabicFixer.Fix(Localization.Get("completed"), false, false);
                            if (missionUIItems[i].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[i].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[i].statusText.text = Localization.Get("completed");
                        }
                        missionUIItems[i].tickObject.SetActive(true);
                        missionUIItems[i].claimInfoObject.SetActive(false);
                        missionUIItems[i].claimButtonObject.SetActive(false);
                        missionUIItems[i].missionUIObject.transform.SetAsLastSibling();
                    }
                    else
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[i].statusText.text = ArabicFixer.Fix(Localization.Get("reward"), false, false);
                            if (missionUIItems[i].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[i].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[i].statusText.text = Localization.Get("reward");
                        }
                        missionUIItems[i].tickObject.SetActive(false);
                        missionUIItems[i].claimInfoObject.SetActive(true);
                        missionUIItems[i].claimButtonObject.SetActive(NewMissionManager._newMissionLIst[missionUISetIndex][i].isUnlocked);
                        if (NewMissionManager._newMissionLIst[missionUISetIndex][i].isUnlocked)
                        {
                            missionUIItems[i].missionUIObject.transform.SetAsFirstSibling();
                        }
                    }

                    missionUIItems[i].achievementProgressBar.fillAmount = (float)NewMissionManager._newMissionLIst[missionUISetIndex][i].currentProgress / (float)NewMissionManager._newMissionLIst[missionUISetIndex][i].targetProgress;
                }

                break;
			#endregion

			#endregion
		}



        // Sets badge 1 if any mission row can be claimed and writes "!" into badges 1 and 2. Only
        // badge 1 is switched on here; UpdateUI switches on badge 2 afterwards.
        for (int i = 0; i < missionUIItems.Length; i++)
        {
            if (missionUIItems[i].claimButtonObject.activeSelf)
            {
                missionClaimIndicator++;
                if (!claimIndicators[1].activeSelf)
                    claimIndicators[1].SetActive(true);
                claimIndicators[1].transform.GetChild(claimIndicators[1].transform.childCount - 1).GetComponent<Text>().text = "!";
                claimIndicators[2].transform.GetChild(claimIndicators[2].transform.childCount - 1).GetComponent<Text>().text = "!";
                break;
            }
        }

        // The missions layout step runs only on the missions tab and not right after a mission
        // claim click. It uses the same 75.5-unit row arithmetic as the achievement grid.
        if (Global.newScreenTab == "MissionsTab" && !NewMissionManager.Instance.claimMissionRewardClicked)
        {
            int totalActive = 0;
            float initialGrid = 75.5f;

            int totalGrid = missionGrid.transform.childCount;
            for (int i = 0; i < totalGrid; i++)
            {
                if (missionGrid.transform.GetChild(i).gameObject.activeSelf)
                {
                    totalActive++;
                }
            }

            int totalDeactive = totalGrid - totalActive;

            missionGrid.parent.parent.GetComponent<ScrollRect>().enabled = false;
            // For example, with 20 slots and 12 visible, the grid height becomes 906 and its y
            // moves 8 × 37.75 = 302 from the stored y.
            float gridXPos = missionGridPos.y + totalDeactive * (initialGrid / 2);
            float currGridSize = totalActive * initialGrid;

            missionGrid.sizeDelta = new Vector2(100f, currGridSize);
            missionGrid.localPosition = new Vector3(missionGrid.localPosition.x, gridXPos, missionGrid.localPosition.z);

            missionGrid.parent.parent.GetComponent<ScrollRect>().enabled = true;
        }
    }

	/// <summary>
	/// Central refresh, called by OnEnter and by the tab buttons. The order is: zero the counters,
	/// let the managers re-check missions, refill the mission rows (outside MainMenu), check locked
	/// achievements so newly met ones unlock before their rows are drawn, refresh quests if active,
	/// then set the badges from the counters the row passes produced.
	/// </summary>
	public void UpdateUI()
	{
		// The counters are zeroed first because SetMissionsUI and SetAchievementUI only ever add
		// to them.
		achievementClaimIndicator = missionClaimIndicator = questClaimIndicator = 0;
		MissionSystemManager.instance.CheckMissions();

		if (missionUI.Length > 0)
		{
			// Uses a substring match, so any scene whose name contains MainMenu skips the mission
			// rows.
			if (!SceneManager.GetActiveScene().name.Contains("MainMenu"))
			{
				SetMissionsUI(missionUI[0].missionUIItems, Global.cityID);
				// Logs the city id to the Unity console on each refresh.
				print("   " + Global.cityID);
			}
        }
        if (DailyQuestUIHandler.Instance)
        {
            DailyQuestUIHandler.Instance.UpdateAchievementsUI();
        }

        
        // Only achievements that are not yet unlocked are re-checked. Index i is cast to
        // CustomAchievementsIDs, so the enum values must line up with the array indices.
        for (int i = 0; i < CustomAchievementsManager.noOfAchievements; i++)
		{
			if (!CustomAchievementsManager.customAchievements[i].isUnlocked)
			{
				CustomAchievementsManager.instance.CheckAchievements((CustomAchievementsIDs)i);

			}
		}
		SetAchievementUI();

		if (Global.shouldActivateQuestForPlayer)
		{
			SetQuestUI();
			// Quest data is saved right after the quest rows are refreshed.
			Global.SaveQuestData();
		}


		// On the city screen, the entry badge in slot 3 counts achievements and quests only;
		// mission claims do not light it.
		if (MenuSystem.instance.CurrentStateID == StateID.CitySelectionState) 
		{
			buttonIndicator = achievementClaimIndicator + questClaimIndicator;
			if (buttonIndicator == 0) {
				claimIndicators [3].SetActive (false);
			} else {
                claimIndicators[3].SetActive(true);
                claimIndicators[3].transform.GetChild(claimIndicators[3].transform.childCount - 1).GetComponent<Text>().text = "!";
            }
		}
		else if (MenuSystem.instance.CurrentStateID != StateID.AchievementState)
		{
            // On any state other than this one and the city screen, and outside MainMenu, every
            // badge from slot 3 upward shows the sum of all three counters.
            if (claimIndicators.Length > 3)
            {
                if (SceneManager.GetActiveScene().name != "MainMenu")
                {
                    buttonIndicator = achievementClaimIndicator + missionClaimIndicator + questClaimIndicator;
                    for (int i = 3; i < claimIndicators.Length; i++)
                    {
                        if (buttonIndicator == 0)
                        {
                            claimIndicators[i].SetActive(false);
                        }
                        else
                        {
                            claimIndicators[i].SetActive(true);
                            claimIndicators[i].transform.GetChild(claimIndicators[i].transform.childCount - 1).GetComponent<Text>().text = "!";
                        }
                    }
                }
            }
		}

		// The per-tab badges follow their own counters. For example, missionClaimIndicator 1
		// switches on both mission badges, 1 and 2.
		if (achievementClaimIndicator == 0)
		{
			claimIndicators[0].SetActive(false);
		}
		else
		{
			claimIndicators[0].SetActive(true);
		}

		if (missionClaimIndicator == 0)
		{
			claimIndicators[1].SetActive(false);
			claimIndicators[2].SetActive(false);
		}
		else
		{
			claimIndicators[1].SetActive(true);
			claimIndicators[2].SetActive(true);
		}

		if (questClaimIndicator == 0)
		{
			claimIndicators[9].SetActive(false);
		}
		else
		{
			claimIndicators[9].SetActive(true);
		}
	}
	
  /// <summary>
  /// Reduced refresh for the city map. It refreshes achievements and, for eligible players, quests,
  /// then sets the entry badge when the city screen is current. Mission rows and
  /// missionClaimIndicator are left as they are. Quests here depend on
  /// CustomQuestManager.isEligibleForQuest rather than Global.shouldActivateQuestForPlayer.
  /// </summary>
  public void UpdateUIForCityMap() {
    // Only the two counters this method refills are zeroed.
    achievementClaimIndicator = questClaimIndicator = 0;

    for (int i = 0; i < CustomAchievementsManager.noOfAchievements; i++) {
      if (!CustomAchievementsManager.customAchievements[i].isUnlocked) {
        CustomAchievementsManager.instance.CheckAchievements((CustomAchievementsIDs)i);
      }
    }

    SetAchievementUI();

    if (CustomQuestManager.isEligibleForQuest) {
      SetQuestUI();
    }

    if (MenuSystem.instance.CurrentStateID == StateID.CitySelectionState) {
      buttonIndicator = achievementClaimIndicator + questClaimIndicator;
      if (buttonIndicator == 0) {
        claimIndicators[3].SetActive(false);
      } else {
        claimIndicators[3].SetActive(true);
        claimIndicators[3].transform.GetChild(claimIndicators[3].transform.childCount - 1).GetComponent<Text>().text = "!";
      }
    }
  }

	/// <summary>
	/// Shows the tab at index and its highlighted button, and hides the others with their plain
	/// buttons. Index 0 also resets both grids. Every call sends the
	/// missions_and_achievements_shown analytics event.
	/// </summary>
	public void SelectCategory (int index)
	{
        // If the first mission onboarding hint is showing, picking any tab hides it.
        if (OnBoarding.instance.onBoardingPlaying && !Global.isMissionOnBoardingDone && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.missionTapHereMsg1)
        {
            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.missionTapHereMsg1);
        }

        if (index == 0)
        {
            ResetScrollPosition();
        }

        for (int i = 0; i < categories.Length; i ++)
		{
			if(i == index)
			{
                categories[i].SetActive(true);
				enableButtons[i].SetActive(true);
				disableButtons[i].SetActive(false);
			}
			else
			{
                categories[i].SetActive(false);
				enableButtons[i].SetActive(false);
				disableButtons[i].SetActive(true);
			}
		}
        AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.missions_and_achievements_shown);
    }

	/// <summary>
	/// Tab button handler: 0 quests, 1 achievements, 2 missions. It sets Global.newScreenTab before
	/// UpdateUI, so the layout step for the chosen tab runs in this refresh. It also clears the
	/// other list's claim flag, so that list's layout is not skipped later.
	/// </summary>
	public void OnClickAchievementCategoryType (int buttonIndex)
	{
        // While the level-up screen is open, tab presses play the disabled sound and change
        // nothing.
        if (Global.isPlayerLevelUp && !OnBoarding.instance.onBoardingPlaying && MainMenuState.instance.playerLevelUpScreen.activeSelf)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
            return;
        }
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        switch (buttonIndex)
        {
			case 1:
				Global.newScreenTab = "AchievementsTab";
                NewMissionManager.Instance.claimMissionRewardClicked = false;
				break;
			case 2:
				CustomAchievementsManager.instance.claimAchievementClicked = false;

				// During mission onboarding, opening the missions tab completes the second hint
				// and marks mission onboarding as done.
				if(OnBoarding.instance.onBoardingPlaying && !Global.isMissionOnBoardingDone && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.missionTapHereMsg2)
				{
					OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.missionTapHereMsg2);
					OnBoarding.instance.onBoardingPlaying = false;
					Global.isMissionOnBoardingDone = true;
				}
                else if(OnBoarding.instance.currentBoardingID == InGameBoardingIDs.missionTapHereMsg2 && OnBoarding.instance.inGameOnBoardingObjs[68].activeSelf)
                {
                    OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.missionTapHereMsg2);
                    OnBoarding.instance.onBoardingPlaying = false;
                }

                Global.newScreenTab = "MissionsTab";
				break;
			case 0:
				Global.newScreenTab = "QuestsTab";
				break;
		}
		UpdateUI();
		SelectCategory (buttonIndex);
	}

	/// <summary>
	/// Close button. Unlike OnBack, it dismisses any notification or text popup and leaves in the
	/// same tap, clears the popup texts and does not re-show FakeBG. It does nothing while
	/// onboarding is playing, and it is blocked while the level-up screen is open.
	/// </summary>
	public void OnClickCloseButton()
	{
        if (OnBoarding.instance.onBoardingPlaying)
            return;

        if (Global.isPlayerLevelUp && MainMenuState.instance.playerLevelUpScreen.activeSelf)
		{
			SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
			return;
		}
        // The popups are checked with activeInHierarchy, so a popup under an inactive parent is
        // left as it is.
        if(MainMenuState.instance.notificationPopUp.activeInHierarchy)
        {
            MainMenuState.instance.notificationPopUp.SetActive(false);
            MainMenuState.instance.notificationText.text = string.Empty;
            MainMenuState.instance.notificationTitleText.text = string.Empty;
        }

        if (MainMenuState.instance.textPopUp.activeInHierarchy)
        {
            MainMenuState.instance.textPopUp.SetActive(false);
            MainMenuState.instance.popupText.text = string.Empty;
        }
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
		// Returning to a match restores timeScale 1 and, if sound effects are on, unmutes them.
		if (backStateID == StateID.InGameState)
		{
			Time.timeScale = 1;
			if (Global.isSfxOn)
            {
                SoundManager.instance.MuteAllSFXFromList(false);
            }
        }
			
		MenuSystem.instance.changeState(backStateID, false);
		// A pending level-up is started after the state change.
		if (Global.isPlayerLevelUp)
		{
			StartCoroutine(MainMenuState.instance.ShowPlayerLevelUp());
		}
	}
	
	/// <summary>
	/// Puts both grids back at the positions captured in Awake.
	/// </summary>
	void ResetScrollPosition()
	{
		achievementGrid.localPosition = achievementGridPos;
		missionGrid.localPosition = missionGridPos;
	}

	/// <summary>
	/// Called by UpdateUI and UpdateUIForCityMap; its body is empty.
	/// </summary>
	public void SetQuestUI()
	{
	}

	/// <summary>
	/// Called by OnBack while the gift box animation is active.
	/// </summary>
	public void CloseGiftBox()
	{
	}

	/// <summary>
	/// Clock coroutine. It waits for a server time string and for waitForInitialization to become
	/// true, then clears that flag. It starts StartQuestTimer if no countdown is running and a
	/// quest has started. From then on it adds one second per second to
	/// currentServerDateTimeForQuest and to tick. The loop has no exit, and WaitForSeconds follows
	/// Time.timeScale, so the clock stops while OnEnter has the game paused.
	/// </summary>
	IEnumerator SetCurrentServerTimeForQuest()
	{
		yield return new WaitUntil(() => !string.IsNullOrEmpty(Global.serverTimeForQuest));
        // The lambda compares the static flag with a local true, so it waits until
        // waitForInitialization is true.
        yield return new WaitUntil(() =>
		{
            bool _waitForInitialization = true;
            return waitForInitialization == _waitForInitialization;
        });
		// isRunningForTimer is set, and the gate is reset to false so that a later raise can
		// release another waiting clock.
		isRunningForTimer = true;
		waitForInitialization = false;
		if(!isQuestTimerRunning && CustomQuestManager.isQuestStarted)
			StartCoroutine(StartQuestTimer());
		while (true)
		{
            tick++;
			// The server clock is advanced locally rather than fetched again, so its accuracy
			// depends on the one-second waits actually running.
			currentServerDateTimeForQuest = currentServerDateTimeForQuest.AddSeconds(1);
			yield return new WaitForSeconds(1);
		}
	}

	public void RefreshQuest()
	{
	}

	/// <summary>
	/// Stores the current server time as the quest start, but only when online and no start is
	/// stored yet. Calling it during a running quest changes nothing. Both branches write the same
	/// values.
	/// </summary>
	public void AssignServerTime()
    {
		if (MenuSystem.CheckInternetConnection() && string.IsNullOrEmpty(CustomQuestManager.startQuestTimer))
		{
			if (CustomQuestManager.isCheatEnabledForQuest)
			{
				Global.serverTimeForQuest = currentServerDateTimeForQuest.ToString();
				CustomQuestManager.startQuestTimer = currentServerDateTimeForQuest.ToString();
			}
			else
			{
				Global.serverTimeForQuest = currentServerDateTimeForQuest.ToString();
				CustomQuestManager.startQuestTimer = currentServerDateTimeForQuest.ToString();
			}
		}
	}
	public void RestartTimer()
	{
	}
	/// <summary>
	/// Redraws the remaining time once, using the same arithmetic as the countdown. It does not
	/// check connectivity or handle expiry, so a time past zero prints negative parts, for example
	/// "-01h:00m:00s".
	/// </summary>
	public void UpdateTimer()
	{
		System.TimeSpan elapsedTime;
		System.DateTime timerStartDate = System.Convert.ToDateTime(CustomQuestManager.startQuestTimer);
		System.TimeSpan installTime = System.TimeSpan.FromHours(24);

		if (!CustomQuestManager.isCheatEnabledForQuest)
		{
			elapsedTime = currentServerDateTimeForQuest - timerStartDate;
		}
		else
		{
			elapsedTime = currentServerDateTimeForQuest - timerStartDate;
		}

		System.TimeSpan remaingTime = installTime - elapsedTime;
		int hour = remaingTime.Hours + remaingTime.Days * 24;
		int min = remaingTime.Minutes;
		int sec = remaingTime.Seconds;
		string timeRemaining = string.Format("{0:00}h:{1:00}m:{2:00}s", hour, min, sec);
		if (MenuSystem.instance.CurrentStateID == StateID.AchievementState)
		{
			questTimerText.text = timeRemaining;
			string giftboxPopupText;
			if (Global.oldLanguageSelected == "Arabic")
			{
				giftboxPopupText = ArabicFixer.Fix(Localization.Get("questGiftboxPopupText1"));
			}
			else
			{
				giftboxPopupText = Localization.Get("questGiftboxPopupText1");
			}
			giftboxPopupText = giftboxPopupText.Replace("$", timeRemaining);
			giftBoxTimerText.text = giftboxPopupText;
		}
	}

	/// <summary>
	/// Main countdown loop. It starts only when quests are active for the player and the game is
	/// not paused; otherwise the coroutine ends at once without retrying. It repeats once a second
	/// while a quest is started. Each pass matches runTimerWhenTimeScaleZero, except that at expiry
	/// it shows loadingObject, pays out through the static gems and coins fields, waits two seconds
	/// after InitQuest and leaves the loop.
	/// </summary>
	public IEnumerator StartQuestTimer()
	{
        if (Global.shouldActivateQuestForPlayer && Time.timeScale != 0f)
        {
			isQuestTimerRunning = true;
			// The loop condition is checked once per second, so a quest stopped elsewhere ends the
			// loop within a second.
			while (CustomQuestManager.isQuestStarted)
			{
				if (MenuSystem.CheckInternetConnection() && !string.IsNullOrEmpty(Global.serverTimeForQuest) && !string.IsNullOrEmpty(CustomQuestManager.startQuestTimer))
				{
					System.TimeSpan elapsedTime;
					System.DateTime timerStartDate = System.Convert.ToDateTime(CustomQuestManager.startQuestTimer);
					System.TimeSpan installTime = System.TimeSpan.FromHours(24);

					if (!CustomQuestManager.isCheatEnabledForQuest)
					{
						elapsedTime = currentServerDateTimeForQuest - timerStartDate;
					}
					else
					{
						elapsedTime = currentServerDateTimeForQuest - timerStartDate;
					}

					if(counterForAnalyticsEvent < 5)
                    {
                        counterForAnalyticsEvent++;
                    }
					
					System.TimeSpan remaingTime = installTime - elapsedTime;
					int hour = remaingTime.Hours + remaingTime.Days * 24;
					int min = remaingTime.Minutes;
					int sec = remaingTime.Seconds;
					string timeRemaining = string.Format("{0:00}h:{1:00}m:{2:00}s", hour, min, sec);
					if (MenuSystem.instance.CurrentStateID == StateID.AchievementState)
					{
						questTimerText.text = timeRemaining;
						string giftboxPopupText;
						if (Global.oldLanguageSelected == "Arabic")
						{
							giftboxPopupText = ArabicFixer.Fix(Localization.Get("questGiftboxPopupText1"));
						}
						else
						{
							giftboxPopupText = Localization.Get("questGiftboxPopupText1");
						}
						giftboxPopupText = giftboxPopupText.Replace("$", timeRemaining);
						giftBoxTimerText.text = giftboxPopupText;
					}

					if (hour <= 0 && min <= 0 && sec <= 0)
					{
						Global.autoEnableQuestPopup = true;
						hour = 0;
						min = 0;
						sec = 0;
						timeRemaining = string.Format("{0:00}h:{1:00}m:{2:00}s", hour, min, sec);
						if (MenuSystem.instance.CurrentStateID == StateID.AchievementState)
						{
							questTimerText.text = timeRemaining;
							string giftboxPopupText;
							if (Global.oldLanguageSelected == "Arabic")
							{
								giftboxPopupText = ArabicFixer.Fix(Localization.Get("questGiftboxPopupText1"));
							}
							else
							{
								giftboxPopupText = Localization.Get("questGiftboxPopupText1");
							}
							giftboxPopupText = giftboxPopupText.Replace("$", timeRemaining);
							giftBoxTimerText.text = giftboxPopupText;
						}
                        // The loading object is shown at expiry. This method does not hide it
                        // again; that is left to other code.
                        loadingObject.SetActive(true);
						CustomQuestManager.isQuestEnded = true;
						CustomQuestManager.isQuestStarted = false;
						CustomQuestManager.isQuestCalloutShown = false;
						CustomQuestManager.startQuestTimer = string.Empty;
						int tempSpecificQuestLocation = Global.specificQuestLocationIndex;
						if (Global.specificQuestLocationIndex == CustomQuestManager.specificQuestLocation.Length - 1)
						{
							Global.specificQuestLocationIndex = 0;
						}
						for (int i = Global.specificQuestLocationIndex; i < CustomQuestManager.specificQuestLocation.Length; i++)
						{
							if (CustomQuestManager.specificQuestLocation[i] != -1 && tempSpecificQuestLocation != i)
							{
								Global.specificQuestLocationIndex = i;
								break;
							}
						}
						// Rewards collected here add to the static totals, which persist between
						// calls.
						for (int i = 0; i < CustomQuestManager.currentRunningQuests.Length; i++)
						{
							if (CustomQuestManager.currentQuest[i].isUnlocked && !CustomQuestManager.currentQuest[i].isClaimed)
							{
								if (currentQuestRewardAmount[i] < 10)
								{
									gems = gems + currentQuestRewardAmount[i];
								}
								else
								{
									coins = coins + currentQuestRewardAmount[i];
								}
								CustomQuestManager.currentQuest[i].isClaimed = true;
								CustomQuestManager.currentQuest[i].isUnlocked = false;
                                questUI[i].claimButtonObject.SetActive(false);
                                questUI[i].achievementProgressBar.fillAmount = 0;
                            }
						}
						if (giftBoxFillAmount.fillAmount == 1 && !Global.isGiftBoxClaimed)
						{
							if (!Global.isLowPayoutQuestBucket)
							{
								coins = coins + 500;
								gems = gems + 2;
							}
							else
							{
								coins = coins + 500;
								gems = gems + 1;
							}
							Global.isGiftBoxClaimed = true;
							giftBoxFillAmount.fillAmount = 0;
							giftBoxOpenButton.SetActive(false);
                            giftBoxProgressParent.SetActive(true);
							giftBoxAnimation.SetActive(false);
						}
						// The static totals are credited and reset only while this screen is
						// current.
						if (MenuSystem.instance.CurrentStateID == StateID.AchievementState)
						{
							GameManager.TC += coins;
							GameManager.TG += gems;

							if (coins > 0 || gems > 0)
							{
								MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("hurray"), Localization.Get("questClaimed") + "\n" + Localization.Get("youEarned") + " " + coins.ToString() + " " + Localization.Get("coins") + ", " + gems.ToString() + " " + Localization.Get("gems"));
							}
							coins = gems = 0;
						}
                        questCompletedToolTip.SetActive(false);
						if (CitySelectionState.instance.questCallout != null)
						{
							CitySelectionState.instance.questCallout.SetActive(true);
						}
						Global.ResetQuestData();
                        for(int i = 0; i < CustomQuestManager.currentRunningQuests.Length; i++)
                        {
                            PlayerPrefs.SetInt("currentQuestRewardAmount" + i, 0);
                        }
						if (MenuSystem.CheckInternetConnection())
						{
							if (CustomQuestManager.isCheatEnabledForQuest)
							{
                                tick = 0;
								Global.serverTimeForQuest = currentServerDateTimeForQuest.ToString();
								CustomQuestManager.startQuestTimer = currentServerDateTimeForQuest.ToString();
								timerStartDate = System.Convert.ToDateTime(CustomQuestManager.startQuestTimer);
							}
							else
							{
                                tick = 0;
								Global.serverTimeForQuest = currentServerDateTimeForQuest.ToString();
								CustomQuestManager.startQuestTimer = currentServerDateTimeForQuest.ToString();
								timerStartDate = System.Convert.ToDateTime(CustomQuestManager.startQuestTimer);
							}
						}
						isQuestTimerRunning = false;
                        if (counterForAnalyticsEvent < 5)
                        {
							Global.questLoadReason = "bootup_newday_refresh";
						}
						else
                        {
							Global.questLoadReason = "runtime_refresh";
						}
						counterForAnalyticsEvent = 0;
						CustomQuestManager.instance.InitQuest();
						// Two seconds of scaled time pass after InitQuest before the loop is left.
						// This coroutine then ends and does not count down the new quest itself.
						yield return new WaitForSeconds(2);
						break;
					}
				}
				else
				{
					if (!MenuSystem.CheckInternetConnection())
					{
						noInternetObject.SetActive(true);
					}
				}
				// The one-second wait also runs when offline, so the no-internet notice is set
				// again each second until the connection returns.
				yield return new WaitForSeconds(1);
			}
		}
	}

	/// <summary>
	/// Opens the gift box help popup; OnBack and CloseGiftboxHelpPopup close it.
	/// </summary>
	public void OpenGiftboxHelpPopup()
	{
		SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
		giftBoxHelpPopup.SetActive(true);
	}

    /// <summary>
    /// Closes the help popup with a tap sound. OnBack calls this before it considers leaving the
    /// screen.
    /// </summary>
    public void CloseGiftboxHelpPopup()
    {
		SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
		giftBoxHelpPopup.SetActive(false);
    }
}
