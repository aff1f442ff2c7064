/*
 * Runs the level-play screen as a MenuState: Awake registers the singleton, switches the component
 * off and parks the gameplay objects, and OnEnter later switches it on, which is also what lets
 * Unity run Start for the first time. Start reads LevelData, fills the HUD labels, resets the
 * per-level tallies, copies the current city's sprites into its kitchen managers through
 * AssignSprites, and starts DisplayLevelGoals to show the goal panel.
 * PlayDisableLevelGoalAnimation then counts unscaled time and reruns DisplayLevelGoals in its hide
 * mode, which activates the customer handler and game manager, starts the city's kitchen and
 * tutorials, and records the attempt. OnBack, driven by Escape in Update, closes the top popup or
 * pauses. Most state is shared through static Global fields indexed by Global.cityID.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
public class InGameState : MenuState
{
	/// <summary>
	/// Only touched in the demo-level branch of Start, where it is hidden so the goal text can take
	/// its space.
	/// </summary>
	public GameObject coinImgFromLevelGoal;
	/// <summary>
	/// In the demo level this object's RectTransform is given a fixed size and position, but only
	/// when both this field and coinImgFromLevelGoal are assigned.
	/// </summary>
	public GameObject targetObjFromLevelGoal;
	/// <summary>
	/// Lazy singleton accessor that hides the base class's instance member with new. It returns the
	/// cached _instance and otherwise searches the scene with FindObjectOfType. If no InGameState
	/// exists it returns null, and each later call searches again until one is found.
	/// </summary>
	public static new InGameState instance 
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<InGameState>();
			}
			return _instance;
		}
	}
	/// <summary>
	/// Static flag set to true in OnEnter; nothing in this class sets it back to false.
	/// </summary>
	public static bool isPlayerPlaying = false;
	public Sprite SeasonalKitchenSprite;
		/// <summary>
		/// Key into BundleScript.spriteDictForEvent; Start uses it to replace KitchenImage's sprite
		/// when city 6 is played during a clicked seasonal event.
		/// </summary>
		public string SeasonalKitchenSpriteName;
		public GameObject InGameFrame;
				/// <summary>
				/// Its sprite is swapped for the seasonal kitchen sprite at the end of Start, under
				/// the city 6 seasonal condition only.
				/// </summary>
				public SpriteRenderer KitchenImage;

	public GameObject gamePlay;
	/// <summary>
	/// Closed by OnBack through DisableRefillPopupNotPurchased when the back key is pressed while
	/// it is active.
	/// </summary>
	public GameObject refillPopup;
	public GameObject refillButton;
	public Text refillButtonGemCostText;
	public Transform refillPopupPos;
	/// <summary>
	/// Kept inactive from Awake until the goal panel has been dismissed, so that play starts only
	/// once DisplayLevelGoals runs in its hide mode.
	/// </summary>
	public GameObject gameManager;
	/// <summary>
	/// Activated together with gameManager immediately before CustomerHandler.instance.StartLevel
	/// is called, so customers only begin arriving after the goal panel closes.
	/// </summary>
	public GameObject customerHandler;
	/// <summary>
	/// Turned on by EnableRefillPlusButton when the current city's special item stock is zero or
	/// below; no code in this class turns it off again.
	/// </summary>
	public GameObject refillSpecialItem2;
	/// <summary>
	/// OnEnter and OnExit toggle this object and its parent together, because an active child is
	/// still hidden while its parent is inactive.
	/// </summary>
	public GameObject inGameHUD;
	public GameObject missionButton;
	/// <summary>
	/// The goal panel: shown after the wait in DisplayLevelGoals, given a "disable" trigger once
	/// the unscaled delay has passed, hidden by the hide pass, and then rebound so the next show
	/// starts from the default pose.
	/// </summary>
	public GameObject levelGoalDisplay;
	/// <summary>
	/// Turned on in Start and off when the hide pass finishes. While it is active in the hierarchy,
	/// OnBack ignores the back key, so pausing is impossible during the goal intro.
	/// </summary>
	public GameObject bgOverlay;
	public Text levelNoText;
	public Text levelGoalText;
	public Text totalCustomerRemainingLabel;
	public Text remainingTimeLabel;
	/// <summary>
	/// Hidden for the demo level in OnEnter. Its Button is made interactable again once play starts
	/// in the hide pass of DisplayLevelGoals.
	/// </summary>
	public GameObject pauseBtn;
	/// <summary>
	/// In challenge mode and during a seasonal event, OnEnter hides every child of this object and
	/// shows the first child of TicketHUD in their place.
	/// </summary>
	public GameObject StarHUD;
	/// <summary>
	/// Only its first child is ever toggled: it is shown for challenge or seasonal play, and hidden
	/// again otherwise when it was left on.
	/// </summary>
	public GameObject TicketHUD;
	public Animator tomatoAnimator;
	public Animator cheeseAnimator;
	public Animator oliveAnimator;
	public static bool isFromGamePlay;
	/// <summary>
	/// These two images are given the seasonal ticket sprites in OnEnter when a seasonal event was
	/// clicked.
	/// </summary>
	public GameObject goldTicketDisable;
	public GameObject goldTicketEnable;
	public Sprite SeasonalEventTicketGrey;
	public string SeasonalEventTicketGreyName;
	public Sprite SeasonalEventTicket;
	public string SeasonalEventTicketName;
	
	
	/// <summary>
	/// Handle of the latest DisplayLevelGoals coroutine. It is overwritten each time a show or hide
	/// pass starts, and the hide pass passes it to StopCoroutine at its end, when it refers to that
	/// hide pass itself.
	/// </summary>
	private Coroutine displayGoal;
	/// <summary>
	/// Screen size in pixels, captured at the start of ComputeSize; the aspect ratio used for the
	/// camera and hand positions is width divided by height.
	/// </summary>
	private float targetWidth;
	private float targetHeight;
	
	/// <summary>
	/// Backing field for instance; Awake fills it only if the lazy getter has not already found an
	/// object.
	/// </summary>
	private static InGameState _instance;
	/// <summary>
	/// Receives the "IsCelebrate" trigger 0.2 seconds of scaled time after the goal panel appears.
	/// </summary>
	public Animator levelGoalPizzaGirl;
	public Transform mainGamePlayObject;
	/// <summary>
	/// Seconds of unscaled time gathered by PlayDisableLevelGoalAnimation. It goes back to 0 once
	/// the delay is reached, so the next goal panel starts counting from zero.
	/// </summary>
	private float counter = 0;
	/// <summary>
	/// Unity calls Awake before Start. Because it sets enabled to false, Unity also holds Start
	/// back until something enables the component again, which OnEnter does.
	/// </summary>
	void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
		}
		// With the component disabled, Update does not poll the back key until this state has been
		// entered.
		enabled = false;
		// Tags the component so the menu system's state switching can identify it as the in-game
		// state.
		stateID = StateID.InGameState;
		// Both objects are checked for null because they are inspector references that may be left
		// unassigned; once parked here they wait for the hide pass of DisplayLevelGoals.
		if (customerHandler != null)
		{
			customerHandler.SetActive(false);
		}
		if (gameManager != null)
		{
			gameManager.SetActive(false);
		}
	}

	/// <summary>
	/// Entry hook from MenuState, run every time the game switches into this state, whereas Start
	/// runs only once. It resets flags, sizes the camera, configures the challenge and seasonal
	/// HUD, chooses which HUD to show, marks or requests tutorials for the current city, and
	/// refreshes the achievements UI.
	/// </summary>
	public override void OnEnter()
	{
		isPlayerPlaying = true;
		// Clears the level-click flag, since the level has now been entered.
		MenuSystem.isLevelClicked = false;
		// Stops the device activity spinner that may still be showing from loading.
		Handheld.StopActivityIndicator();
		// Checks the stock now, so the refill plus button is already correct when the HUD appears.
		EnableRefillPlusButton();
		// Runs before the HUD is shown, so the camera size and tutorial hand positions already
		// suit the screen's aspect ratio.
		ComputeSize();
		Global.isGrillEmptyFor5Sec = false;
		// Challenge mode needs the city's challenge to be both enabled and unlocked, and the level
		// must not have been started from the city play button. Start and DisplayLevelGoals repeat
		// this same three-part test when they choose the level number and the attempt slot.
		if (Global.isChallengeEnabled[Global.cityID] == true && Global.isChallangeUnlocked [Global.cityID] == true && CitySelectionState.isPlayButtonClicked == false) 
		{
			// Leaving the slackers topic whenever a challenge level is entered, whatever the date.
			TopicsAndProperties.TopicsManager.GetInstance ().UnsubscribeToTopic (new string[]{
				"challenge_mode_slackers"
			});
			// Without a stored trigger time there is no way to measure elapsed days, so the topic
			// switch below is skipped.
			if (string.IsNullOrEmpty (Global.ChallengeTriggerTime) == false) 
			{
				// Convert.ToDateTime parses with the current culture, so the stored string has to
				// be in a format that culture reads.
				DateTime challengeTriggerTime = Convert.ToDateTime (Global.ChallengeTriggerTime);
				// Year 1 is the year of DateTime.MinValue, so this rejects a parsed default.
				// Server time and an internet connection are both required, because the elapsed
				// days are measured against the server clock and not the device clock.
				if (Global.cityIDForEnableChallenge != -1 && challengeTriggerTime.Year != 1 && MenuSystem.CheckInternetConnection () && string.IsNullOrEmpty (Global.ServerTime) == false) {
					DateTime serverTime = Convert.ToDateTime (Global.ServerTime);
					TimeSpan dayDiff = serverTime - challengeTriggerTime;
					// Compares a double for exact equality: a trigger at 10:00 and server time at
					// 10:00 three days later gives TotalDays 3.0 and switches topics, while a
					// server time one minute later gives about 3.0007 and does not.
					if (dayDiff.TotalDays >= 0 && dayDiff.TotalDays == 3) {
						TopicsAndProperties.TopicsManager.GetInstance ().SubscribeToTopic ("challenge_mode_last_day_engagers");
						TopicsAndProperties.TopicsManager.GetInstance ().UnsubscribeToTopic (new string[]{ "challenge_mode_last_day_slackers" });
					}
				}
			}
			// Challenge levels hide all star slots and show the ticket, taking the place of the
			// star display.
			for(int index = 0; index < StarHUD.transform.childCount; index++)
			{
				StarHUD.transform.GetChild(index).gameObject.SetActive(false);
			}
			TicketHUD.transform.GetChild(0).gameObject.SetActive(true);
		} 
		else if(TicketHUD.transform.GetChild(0).gameObject.activeSelf)
		{
			// Outside challenge mode the ticket is turned off if an earlier challenge left it on;
			// the seasonal block below may turn it on again.
			TicketHUD.transform.GetChild(0).gameObject.SetActive(false);
		}

		// Checked after the challenge block, so a seasonal event shows the ticket even when that
		// block has just hidden it.
		if (SeasonalEventManager.IsSeasonalEventClicked == 1) 
		{
			for(int index = 0; index < StarHUD.transform.childCount; index++)
			{
				StarHUD.transform.GetChild(index).gameObject.SetActive(false);
			}
			TicketHUD.transform.GetChild(0).gameObject.SetActive(true);
			// Each image is assigned twice. The second assignment, from
			// BundleScript.spriteDictForEvent, is the one that remains, and indexing that
			// dictionary with a name it lacks throws KeyNotFoundException.
			goldTicketDisable.GetComponent<Image>().sprite = SeasonalEventTicketGrey;
			goldTicketDisable.GetComponent<Image>().sprite = BundleScript.spriteDictForEvent[SeasonalEventTicketGreyName];
			goldTicketEnable.GetComponent<Image>().sprite = SeasonalEventTicket;
			goldTicketEnable.GetComponent<Image>().sprite = BundleScript.spriteDictForEvent[SeasonalEventTicketName];
		}



		// The mission button stays hidden until both the mission and the achievement onboarding
		// are done; OnEnter does not show it again when they are.
		if (Global.isMissionOnBoardingDone == false || Global.isAchievementOnBoardingDone == false ) {
			missionButton.SetActive (false);
		}
		// Enabling the component restarts Update's back-key polling. On the first entry it also
		// lets Unity call Start on the following frame.
		enabled = true;
		Global.isGamePlayState = true;
		gamePlay.SetActive(true);
		// While the boost popup is open, the menu HUD stays visible instead of the in-game HUD;
		// otherwise the in-game HUD replaces it, and each HUD's parent is toggled along with it.
		if (BoostUIHandler.instance.BoostPopUp.activeSelf) 
		{
			if (CitySelectionState.instance != null) 
			{
				Debug.LogError("Enabling Menu HUD");
				CitySelectionState.instance.menuHUD.transform.parent.gameObject.SetActive (true);
				CitySelectionState.instance.menuHUD.SetActive (true);
			}
		} 
		else 
		{
			inGameHUD.transform.parent.gameObject.SetActive (true);
			inGameHUD.SetActive(true);
			CitySelectionState.instance.menuHUD.transform.parent.gameObject.SetActive (false);
			CitySelectionState.instance.menuHUD.SetActive (false);
		}

		// Re-shows the collectable coin container if it was hidden while it still held coins, so
		// that leftover coins become visible again.
		if (GenerateCollectableCoins.instance.parentObj != null && GenerateCollectableCoins.instance.parentObj.childCount > 0 && !GenerateCollectableCoins.instance.parentObj.gameObject.activeSelf) 
		{
			GenerateCollectableCoins.instance.parentObj.gameObject.SetActive(true);
		}

		// SFX are unmuted only when the player's sound setting is on; otherwise they stay muted.
		if(Global.isSfxOn)
		{
			SoundManager.instance.MuteAllSFXFromList(false);
		}
		// Marks an onboarding as playing when neither the pasta nor the coffee tutorial is done,
		// before any city-specific checks run.
		if (Global.isPastaOnBoardingDone == false && Global.isCoffeeOnBoardingDone == false) {
			OnBoarding.instance.onBoardingPlaying = true;
		}
		// Per-city tutorial setup. Each case sets OnBoarding.instance.onBoardingPlaying when the
		// current level is the one that introduces an unfinished tutorial, and several cases first
		// mark tutorials as done when the player's progress already passed them, so that replaying
		// an early level does not reopen them.
		switch (Global.cityID) 
		{
		case 0:
			// The trigger levels are read from the unlockLevel of product upgrades 1 and 2 for
			// this city, not written here as numbers.
			if (Global.isGarlicBreadOnBoardingDone == false && Global.levelNumber == UpgradeManager.productUpgradePerCity [Global.cityID].productUpgrade [1].unlockLevel) 
			{
				OnBoarding.instance.onBoardingPlaying = true;
			}
			if (Global.isLemonTeaOnBoardingDone == false && Global.levelNumber == UpgradeManager.productUpgradePerCity [Global.cityID].productUpgrade [2].unlockLevel) 
			{
				OnBoarding.instance.onBoardingPlaying = true;
			}
			break;
		case 3:
			// The thresholds add up: progress above 1 finishes the first-order tutorial, above 4
			// adds both glaze flags, and above 7 adds meringue. For example, a latest unlocked
			// level of 5 marks three flags done and leaves the meringue tutorial free to fire at
			// level 7.
			if (Global.latestLevelUnlocked[3] > 1) 
			{
				Global.isBakerFirstOrderOnBoardingDone = true;
			}
			if (Global.latestLevelUnlocked[3] > 4) 
			{
				Global.isBakerGlazeButterCakeOnBoardingDone = true;
				Global.isBakerFirstOrderOnBoardingDone = true;
				Global.IsGlazeUnlockingOnBoardingDone = true;
			}
			if (Global.latestLevelUnlocked[3] > 7) 
			{
				Global.IsMeringueForGarnishingOnBoardingDone = true;
				Global.isBakerGlazeButterCakeOnBoardingDone = true;
				Global.isBakerFirstOrderOnBoardingDone = true;
				Global.IsGlazeUnlockingOnBoardingDone = true;
			}
			// These tests run after the progress-based marking above, so only tutorials still
			// unfinished can set the playing flag.
			if (Global.isBakerFirstOrderOnBoardingDone == false && Global.levelNumber == 1) 
			{
				OnBoarding.instance.onBoardingPlaying = true;
			}
			if (Global.isBakerGlazeButterCakeOnBoardingDone == false && Global.levelNumber == 4) 
			{
				OnBoarding.instance.onBoardingPlaying = true;
			}
			if (Global.IsGlazeUnlockingOnBoardingDone == false && Global.levelNumber == 4) 
			{
				OnBoarding.instance.onBoardingPlaying = true;
			}
			if (Global.IsMeringueForGarnishingOnBoardingDone == false && Global.levelNumber == 7) 
			{
				OnBoarding.instance.onBoardingPlaying = true;
			}
			break;
		case 6:
			// An else-if chain, so at most one of the three city 6 tutorials is flagged per entry,
			// checked in the order shown.
			if (Global.isMashPotatoOnBoardingDone == false && Global.levelNumber == 1) 
			{
				OnBoarding.instance.onBoardingPlaying = true;
			} 
			else if (Global.isMacNCheeseOnBoardingDone == false && Global.levelNumber == UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[6].unlockLevel) 
			{
				OnBoarding.instance.onBoardingPlaying = true;
			} 
			else if (Global.isCornDogOnBoardingDone == false && Global.levelNumber == UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[9].unlockLevel) 
			{
				OnBoarding.instance.onBoardingPlaying = true;
			}
			break;
		case 8:
			// Waffle city tutorials sit at levels 1, 5, 15 and 25; because of the else-if chain
			// only the current level's tutorial can match.
			if (Global.isLevel_1_OnboardingInWaffleStreetDone == false && Global.levelNumber == 1) 
			{
				OnBoarding.instance.onBoardingPlaying = true;
			} 
			else if (Global.isLevel_5_OnboardingInWaffleStreetDone == false && Global.levelNumber == 5) 
			{
				OnBoarding.instance.onBoardingPlaying = true;
			} 
			else if (Global.isLevel_15_OnboardingInWaffleStreetDone == false && Global.levelNumber == 15) 
			{
				OnBoarding.instance.onBoardingPlaying = true;
			} 
			else if (Global.isLevel_25_OnboardingInWaffleStreetDone == false && Global.levelNumber == 25) 
			{
				OnBoarding.instance.onBoardingPlaying = true;
			}
			break;
		
		case 9:
			// Progress beyond level 1 finishes the first ice cream tutorial, so only a first-time
			// play of level 1 flags it.
			if (Global.latestLevelUnlocked [9] > 1) 
			{
				Global.IsLevel1_IceCreamStreetOnboardinDone = true;
			}
			if (Global.IsLevel1_IceCreamStreetOnboardinDone == false && Global.levelNumber == 1) 
			{
				OnBoarding.instance.onBoardingPlaying = true;
			}
			break;
		case 10:
			// Levels past 1 and past 18 mark the matching bubble tea tutorials done. At level 18
			// the tutorial also sets disableTimer while it plays.
			if (Global.latestLevelUnlocked [10] > 1) {
				Global.Islevel_1_BubbleteaOnboardingDone = true;
			}
			if (Global.latestLevelUnlocked [10] > 18) {
				Global.Islevel_18_BubbleteaOnboardingDone = true;
			}
			if (Global.Islevel_1_BubbleteaOnboardingDone == false && Global.levelNumber == 1) {
				OnBoarding.instance.onBoardingPlaying = true;
			} else if (Global.Islevel_18_BubbleteaOnboardingDone == false && Global.levelNumber == 18) {
				OnBoarding.instance.onBoardingPlaying = true;
				OnBoarding.instance.disableTimer = true;
			}
			break;
		case 11:
			// The tutorial counts as done if the player has unlocked beyond level 1 or is
			// currently playing a later level.
			if (Global.latestLevelUnlocked [11] > 1 || Global.levelNumber > 1) {
				Global.Islevel_1_FishAndOnboardingDone = true;
			}
			if (Global.Islevel_1_FishAndOnboardingDone == false && Global.levelNumber == 1) {
				OnBoarding.instance.onBoardingPlaying = true;
			}
			break;
		case 12:
			// Two independent tutorials, at level 1 and at level 12, each marked done by progress
			// or by the current level before it is tested.
			if (Global.latestLevelUnlocked [12] > 1 || Global.levelNumber > 1) {
				Global.TeachBratwurstDone = true;
			}
			if (Global.TeachBratwurstDone == false && Global.levelNumber == 1) {
				OnBoarding.instance.onBoardingPlaying = true;
			}
			if (Global.latestLevelUnlocked [12] > 12 || Global.levelNumber > 12) {
				Global.TeachRostiDone = true;
			}
			if (Global.TeachRostiDone == false && Global.levelNumber == 12) {
				OnBoarding.instance.onBoardingPlaying = true;
			}
			break;
		// Cities 13 and 15 to 23 have no onboarding setup in this switch.
		case 13:
			break;
		case 14:
			// A first play of level 1 flags the tutorial. Playing any later level with the flag
			// still unset marks both the gameplay and the level-result tutorials done instead.
			if (Global.IsSpaceStreetGamePlayBoardingDone == false && Global.levelNumber == 1) 
			{
				OnBoarding.instance.onBoardingPlaying = true;
			}
			if (Global.IsSpaceStreetGamePlayBoardingDone == false && Global.levelNumber > 1) 
			{
				Global.IsSpaceStreetGamePlayBoardingDone = true;
				Global.IsSpaceStreetLevelResultBoardingDone = true;
			}
			break;
		case 15:
			break;
		case 16:
			break;
		case 17:
			break;
		case 18:
			break;
		case 19:
			break;
		case 20:
			break;
		case 21:
			break;
		case 22:
			break;
		case 23:
			break;
		}
		// Refreshes the achievements and quest display held on the same GameObject, so the data is
		// current when the mission button is used.
		GetComponent<AchievementsState>().UpdateUI();
		GetComponent<AchievementsState>().SetQuestUI();
		// Takes a snapshot of the XP total at level start; code elsewhere can compare against it
		// after the level.
		Global.earnedXP = Global.totalXPEarned;
		// The demo level hides pause and missions; OnBack also refuses to pause while
		// OpenDemoLevel is set.
		if (ServerDataHandler.OpenDemoLevel) {
			pauseBtn.SetActive(false);
			missionButton.SetActive(false);
		}
	}

	/// <summary>
	/// Undoes the parts of OnEnter that the HUD needs: it disables the component, which stops
	/// Update's back-key polling, clears the gameplay flag and hides the in-game HUD with its
	/// parent. It does not deactivate gameManager or customerHandler.
	/// </summary>
	public override void OnExit()
	{
		enabled = false;
		Global.isGamePlayState = false;
		inGameHUD.transform.parent.gameObject.SetActive (false);
		inGameHUD.SetActive(false);
	}

	/// <summary>
	/// Handles back/Escape by working through a priority list. Certain onboarding steps come first.
	/// Otherwise the first visible popup is closed: notification, text popup, mini store, Chinese
	/// New Year offer, boost popup, then refill popup. If none is open and the goal overlay is
	/// gone, the game pauses.
	/// </summary>
	public override void OnBack()
	{
		// Not exclusive: after leaving for the level-result hand tutorial, the checks below still
		// run in the same call.
		if(OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.LevelResultHandOnBoarding)
		{
			GetComponent<LevelResultState>().ExitInGame();
		}
		// During a skippable onboarding the back key acts as a tap through Global.isTapped and
		// does nothing else.
		if(OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.onBoardingIsSkippable)
		{
			Global.isTapped = true;
		}
		else
		{
			// When back is disabled, the key is consumed without any effect.
			if(MenuSystem.isBackDisabled)
			{

			}
			else
			{
				// The notification popup has the highest priority of all the popups.
				if (MainMenuState.instance.notificationPopUp.activeSelf)
				{
					MainMenuState.instance.DisableNotificationPopUp();
				}
				else if(MainMenuState.instance.textPopUp.activeInHierarchy)
				{
					// Closing the text popup also clears its text. Time.timeScale is restored to 1
					// only when the boost popup is not showing, so time stays as it is while that
					// popup is up.
					MainMenuState.instance.textPopUp.SetActive(false);
					MainMenuState.instance.popupText.text = string.Empty;
					// SFX are unmuted afterwards only when the player's sound setting is on.
					if (BoostUIHandler.instance.BoostPopUp.activeSelf == false) 
					{
						Time.timeScale = 1;
					}
					if (Global.isSfxOn) 
					{
						SoundManager.instance.MuteAllSFXFromList (false);
					}
				}
				else if (MiniStoreScript.instance != null && (MainMenuState.instance.notificationPopUp.activeSelf || MiniStoreScript.instance.transform.GetChild (0).gameObject.activeSelf)) 
				{
					// The mini store branch also accepts a visible notification popup, although
					// the first branch has already handled that case.
					if (MainMenuState.instance.notificationPopUp.activeSelf) 
					{
						MainMenuState.instance.DisableNotificationPopUp ();
					}
					else if (MiniStoreScript.instance.transform.GetChild (0).gameObject.activeSelf) 
					{
						// DisableMiniStore is called with true on this path; time resumes unless
						// the boost popup is open.
						SoundManager.instance.PlaySFX (SoundState.SFX_BUTTON_TAP);
						MiniStoreScript.instance.DisableMiniStore (true);
						if (BoostUIHandler.instance.BoostPopUp.activeSelf == false) 
						{
							Time.timeScale = 1;
						}
					}
				}
				else if (ChineseNewYearEvent.instance.chineseOfferPopUp.activeSelf) 
				{
					// The event offer popup is closed with its flag set to true.
					ChineseNewYearEvent.instance.DisableChineseOfferPopUp (true);
				}
				else if (BoostUIHandler.instance != null && BoostUIHandler.instance.BoostPopUp.activeSelf) 
				{
					// The boost popup is reached only when no notification, text popup or mini
					// store is visible.
					SoundManager.instance.PlaySFX (SoundState.SFX_BUTTON_TAP);
					BoostUIHandler.instance.DisableBoostPopUp ();
				}
				else if (MiniStoreScript.instance != null && (MainMenuState.instance.notificationPopUp.activeSelf || MiniStoreScript.instance.transform.GetChild (0).gameObject.activeSelf)) 
				{
					if (MainMenuState.instance.notificationPopUp.activeSelf) 
					{
						MainMenuState.instance.DisableNotificationPopUp ();
					}
					else if (MiniStoreScript.instance.transform.GetChild (0).gameObject.activeSelf) 
					{
						SoundManager.instance.PlaySFX (SoundState.SFX_BUTTON_TAP);
						MiniStoreScript.instance.DisableMiniStore ();
						Time.timeScale = 1;
					}
				}
				else if(refillPopup.activeSelf)
				{
					// Closing the refill popup this way also re-checks the plus button and
					// re-enables the city's dustbin collider.
					DisableRefillPopupNotPurchased ();
				}
				else if(bgOverlay.activeInHierarchy)
				{

				}
				else if(OnBoarding.instance.onBoardingPlaying == false || (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.onBoardingIsSkippable == false))
				{
					// Reached only when no popup is open, the goal overlay is gone, and either no
					// onboarding is playing or the one playing cannot be skipped. Pausing further
					// requires the game manager to be interruptable and the level not to be the
					// demo.
					if(GameManager.instance.isInterruptable && ServerDataHandler.OpenDemoLevel == false)
					{
						OnClickPauseButton();
					}
				}
			}
		}
	}
	/// <summary>
	/// Unity calls Start once, on the first frame after the component is first enabled, which here
	/// follows the first OnEnter. It sets up the level's labels, music, counters and sprites, and
	/// starts the goal panel sequence.
	/// </summary>
	void Start()
	{
		
		enabled = true;
		// The overlay stays on until the goal panel's hide pass, which blocks the pause path in
		// OnBack for that time.
		bgOverlay.SetActive(true);
		MissionSystemManager.instance.missionRelatedToLevelsInPerInGameSession = true;
		// Must run first: levelTarget, maxCustomer and levelTimer are all read from LevelData
		// further down.
		LevelData.ReadFromFile();
		// The demo level shows the goal text's first child and blanks the text instead of showing
		// a numeric target.
		if (ServerDataHandler.OpenDemoLevel == true) {
			if (levelGoalText.transform.childCount > 0) {
				levelGoalText.transform.GetChild (0).gameObject.SetActive (true);
				levelGoalText.text = string.Empty;
			}

		} else {
			// The goal label shows only the first entry of levelTarget.
			levelGoalText.text = LevelData.levelTarget[0].ToString();
		}

		// Any exception thrown while setting up the labels ends up in the empty catch below, so
		// the music, counter resets and coroutines after it still run; labels not yet set keep
		// their previous text.
		try
		{
			if (ServerDataHandler.OpenDemoLevel == true) {
				// With the coin image hidden, the target object is given a fixed size and position
				// so it fills the space left free.
				if (coinImgFromLevelGoal != null && targetObjFromLevelGoal != null) {
					coinImgFromLevelGoal.SetActive (false);
					targetObjFromLevelGoal.GetComponent<RectTransform> ().sizeDelta = new Vector2 (168, 36.9f);
					targetObjFromLevelGoal.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-0.8f, -55.5f);
				}
				// For Arabic, ArabicFixer.Fix is applied and a MiddleLeft label is flipped to
				// MiddleRight; any other alignment is left as it is.
				if (Global.oldLanguageSelected == "Arabic") {
					levelNoText.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("tutorial"), false, false);
					if (levelNoText.alignment == TextAnchor.MiddleLeft) {
						levelNoText.alignment = TextAnchor.MiddleRight;
					}
				}

				else {
					levelNoText.text = Localization.Get ("tutorial");
				}
			} 
			else if (Global.isChallangeUnlocked[Global.cityID] && Global.isChallengeEnabled[Global.cityID] && CitySelectionState.isPlayButtonClicked==false) {
				if (Global.oldLanguageSelected == "Arabic") {
					levelNoText.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("level") + " " + Global.challangeLevelNumber, false, false);
					if (levelNoText.alignment == TextAnchor.MiddleLeft) {
						levelNoText.alignment = TextAnchor.MiddleRight;
					}
				}

				else {
					levelNoText.text = Localization.Get ("level") + " " + Global.challangeLevelNumber;
				}
			}
			else if(SeasonalEventManager.EventParticipated && SeasonalEventManager.isSeasonalEventRunning && SeasonalEventManager.IsSeasonalEventClicked == 1)
			{
				// A seasonal event level shows seasonalEventLevelNo, but only when the event is
				// running, has been joined and was clicked.
				if (Global.oldLanguageSelected == "Arabic") {
					levelNoText.text = ArabicSupport.ArabicFixer.Fix(Localization.Get ("level") + " "+Global.seasonalEventLevelNo, false, false);
					if (levelNoText.alignment == TextAnchor.MiddleLeft) {
						levelNoText.alignment = TextAnchor.MiddleRight;
					}
				}

				else {
					levelNoText.text = Localization.Get ("level") + " "+Global.seasonalEventLevelNo;
				}
			} 
			else {
				// The normal case shows Global.levelNumber after the localized "level" word.
				if (Global.oldLanguageSelected == "Arabic") {
					levelNoText.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("level") + " " + Global.levelNumber, false, false);
					if (levelNoText.alignment == TextAnchor.MiddleLeft) {
						levelNoText.alignment = TextAnchor.MiddleRight;
					}
				}

				else {
					levelNoText.text = Localization.Get ("level") + " " + Global.levelNumber;
				}
			}

			// The remaining-customer label starts at the level's maximum customer count.
			totalCustomerRemainingLabel.text = LevelData.maxCustomer.ToString();
			float time = LevelData.levelTimer;
			// A negative timer leaves the label unchanged. The cast applies before the division:
			// 125.7 seconds becomes 125, giving 125/60 = 2 and 125%60 = 5, shown as "02:05".
			if (time >= 0)
			{
				int min = (int)time/60;
				int sec = (int)time%60;
				remainingTimeLabel.text = string.Format("{0:00}:{1:00}", min,sec);
			}
		}
		catch(Exception e)
		{

		}

		// Starts the gameplay background music; city 6 later adds its own background sound once
		// the goal panel is dismissed.
		SoundManager.instance.PlayBGSound(SoundState.BG_MUSIC_GAMEPLAY);
		// Every per-level tally and flag goes back to zero or false here, so counts from the
		// previous level do not carry into this one.
		Global.noOfPastaServedInALevel = 0;
		Global.noOfCustomerWhoPayedTipInALevel = 0;
		Global.isCustomerLost = false;
		Global.noOfCoffeeServedIn3Seconds = 0;
		Global.noOfCoffeeServedIn5Seconds = 0;
		Global.noOfCustomersLostInALevel = 0;
		Global.noOfGreenTeaServedIn8Seconds = 0;
		Global.discardDishesIntoDustbinInALevel = 0;
		Global.isDishBurned = false;
		Global.noOfTofuServedIn7Seconds = 0;
		Global.noOfPuddingServedIn2Seconds = 0;
		Global.isDishBurned = false;
		Global.noOfWaffleMade3In7Seconds = 0;
		Global.noOfRedVelvetHotChocolateServe3In3Seconds = 0;
		Global.noOfWaffleStreetWaffleServe3In3Seconds = 0;
		Global.NoOf3SmoothiesIn15SecInIceCream = 0;
		Global.NoOfIceCreamIn10Seconds = 0;

		// With back disabled, the level was reached behind the cloud transition. SceneDisplay
		// clears the clouds after 0.5 seconds and the goal panel waits 3 seconds. Otherwise the
		// clouds are hidden at once and the panel waits only 0.5 seconds.
		if (MenuSystem.isBackDisabled) 
		{
			StartCoroutine(AssignSprites());
			Invoke("SceneDisplay", 0.5f);
			// The handle is kept in displayGoal; the hide pass that runs later overwrites it.
			displayGoal = StartCoroutine (DisplayLevelGoals (true, 3));
		} 
		else 
		{
			// AssignSprites has no yield before its final wait, so all of its sprite assignments
			// finish inside this call, before the rest of Start runs.
			StartCoroutine(AssignSprites());
			MenuSystem.instance.cloudObject.transform.parent.gameObject.SetActive (false);
			MenuSystem.instance.cloudObject.SetActive (false);
			displayGoal = StartCoroutine (DisplayLevelGoals (true, 0.5f));
		}
		// The seasonal kitchen sprite applies only to city 6. A missing key in spriteDictForEvent
		// throws at this point, outside the try block.
		if (Global.cityID == 6 && SeasonalEventManager.IsSeasonalEventClicked == 1) {
			KitchenImage.sprite = (BundleScript.spriteDictForEvent [SeasonalKitchenSpriteName]);
		}
	}

	/// <summary>
	/// Called by name through Invoke in Start, so renaming the method breaks that call without any
	/// compiler error.
	/// </summary>
	void SceneDisplay()
	{
		MenuSystem.instance.CloudStateTransition(1);
	}

	/// <summary>
	/// Runs only while the component is enabled, between OnEnter and OnExit. On Android the
	/// hardware back button arrives as KeyCode.Escape, so it goes through OnBack too.
	/// </summary>
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			OnBack();
		}
	}

	/// <summary>
	/// Two-mode coroutine. With isDisplay true it shows the goal panel, plays the start sound,
	/// triggers the celebration and starts the unscaled countdown. With isDisplay false it hides
	/// the panel and starts actual play: objects, kitchen, tutorials, attempt count and saves.
	/// waitTime is measured in scaled time.
	/// </summary>
	IEnumerator DisplayLevelGoals (bool isDisplay, float waitTime)
	{
		
		// WaitForSeconds follows Time.timeScale, so at a time scale of 0 this wait does not
		// finish.
		yield return new WaitForSeconds (waitTime);
		levelGoalDisplay.SetActive(isDisplay);

		if (!isDisplay) 
		{
			// Acts as a guard for whether a tutorial has already been shown: it starts true, and
			// each tutorial that is shown sets it to false, so at most one of the later tutorials
			// in a case is shown. The surrounding if is entered every time because the value is
			// true at that point.
			bool isOnBoardingSkippable = true;
			if (isOnBoardingSkippable) 
			{
				// Both objects are activated before StartLevel is called, so the customer flow
				// begins with the game manager already active.
				customerHandler.SetActive (true);
				gameManager.SetActive (true);
				CustomerHandler.instance.StartLevel ();
				// Per-city start of play: most cities begin preparing their main beverage, start
				// their auto cooker if the player owns one, and may open one tutorial.
				switch (Global.cityID) {
				case 0:
					// The white sauce tutorial also stops the timer and disables the dustbin
					// collider. It leaves the guard as it is, so one of the tutorials below can
					// still be shown in the same start.
					if (Global.WhiteSaucePastaUnlocked == 1 && Global.isWhitePastaOnBoardingDone == false && isOnBoardingSkippable) 
					{
						OnBoarding.instance.disableTimer = true;
						OnBoarding.instance.onBoardingPlaying = true;
						OnBoarding.instance.DisplayInGameOnBoarding (InGameBoardingIDs.youCanServeWhiteSaucePasta);
						KitchenManager.instance.dustbin.GetComponent<BoxCollider> ().enabled = false;
					}
					// If basil and cheese are both unlocked with their tutorials pending, basil is
					// shown and the guard stops the cheese check.
					if (Global.isBasilUnlocked == true && Global.isBasilUnlockedOnBoardingDone == false && isOnBoardingSkippable) 
					{
						OnBoarding.instance.onBoardingPlaying = true;
						OnBoarding.instance.DisplayInGameOnBoarding (InGameBoardingIDs.basilIntro);
						isOnBoardingSkippable = false;
					}
					if (Global.Ingredient2Unlocked == 1 && Global.isCheeseUnlockedOnBoardingDone == false && isOnBoardingSkippable) 
					{
						OnBoarding.instance.onBoardingPlaying = true;
						OnBoarding.instance.DisplayInGameOnBoarding (InGameBoardingIDs.canAddCheese);
						isOnBoardingSkippable = false;
					}
					if (Global.Ingredient3Unlocked == 1 && Global.isOlivesUnlockedOnBoardingDone == false && isOnBoardingSkippable) 
					{
						OnBoarding.instance.onBoardingPlaying = true;
						OnBoarding.instance.DisplayInGameOnBoarding (InGameBoardingIDs.canAddOlives);
						isOnBoardingSkippable = false;
					}
					// The cheesecake tutorial message depends on whether the bruschetta tutorial
					// is done; the bruschetta branch below mirrors this the other way round.
					if (Global.IsSpecialItem_2_Unlocked == 1 && Global.isCheeseCakeOnBoardingDone == false && isOnBoardingSkippable) 
					{
						OnBoarding.instance.onBoardingPlaying = true;
						if(Global.isBruschettaOnBoardingDone)
						{
							OnBoarding.instance.DisplayInGameOnBoarding (InGameBoardingIDs.onceCheeseCakeMsg);
						}
						else
						{
							OnBoarding.instance.DisplayInGameOnBoarding (InGameBoardingIDs.youCanServeCheeseCake);
						}
						isOnBoardingSkippable = false;
					}
					if (Global.SideBeverage2Unlocked == 1 && Global.isPeachTeaOnBoardingDone == false && isOnBoardingSkippable) 
					{
						OnBoarding.instance.onBoardingPlaying = true;
						OnBoarding.instance.DisplayInGameOnBoarding (InGameBoardingIDs.peachTeaUnlocked);
						isOnBoardingSkippable = false;
					}
					if (Global.IsSpecialItem_1_Unlocked == 1 && Global.isBruschettaOnBoardingDone == false && isOnBoardingSkippable) 
					{
						OnBoarding.instance.onBoardingPlaying = true;
						if(Global.isCheeseCakeOnBoardingDone)
						{
							OnBoarding.instance.DisplayInGameOnBoarding (InGameBoardingIDs.onceBruschettaMsg);
						}
						else
						{
							OnBoarding.instance.DisplayInGameOnBoarding (InGameBoardingIDs.youCanServeBruschetta);
						}
						isOnBoardingSkippable = false;
					}
					// City 0 starts preparing the beverage only after the coffee tutorial is done,
					// while the other cities start it without such a check.
					if (Global.isCoffeeOnBoardingDone) 
					{
						KitchenManager.instance.StartPreparingMainBeverage ();

					}

					// The auto cooker starts only when the player has it enabled for pasta.
					if (Global.isAutoCookerEnabledForPasta)
					{
						AutoCookerManager.instance.StartBoth();
					}
					break;
				case 1:
					// City 1 starts the beverage first and then flags the first-order tutorial on
					// level 1.
					PizzaKitchenManager.instance.StartPreparingMainBeverage();
					if (Global.levelNumber == 1 && !Global.isPizzaFirstOrderOnBoardingDone) {
						OnBoarding.instance.onBoardingPlaying = true;
					}
					break;
				case 2:
					MaxiconKitchenManager.instance.StartPreparingMainBeverage();
					if (Global.isAutoCookerEnabledForMaxicon) 
					{
						AutoCookerManager.instance.StartBoth();
					}
					break;
				case 3:
					BakeryKitchenManager.instance.StartPreparingMainBeverage();
					// The meringue tutorial fires on any level at or above the unlock level of
					// ingredient upgrade 4 until it is done, not only on that exact level.
					if (Global.IsMeringueForGarnishingOnBoardingDone == false && Global.levelNumber >= UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade [4].unlockLevel && isOnBoardingSkippable) 
					{
						OnBoarding.instance.onBoardingPlaying = true;
						OnBoarding.instance.DisplayInGameOnBoarding (InGameBoardingIDs.WeCanAddMeringue);
						isOnBoardingSkippable = false;
					}

					break;
				case 4:


					SandwichKitchenManager.instance.StartPreparingMainBeverage();
					break;
				case 5:

					AsianKitchenManager.instance.StartPreparingMainBeverage();
					if (Global.isAutoCookerEnabledForAsian) 
					{
						AutoCookerManager.instance.StartBoth();
					}


					break;
				case 6:

					BBQKitchenManager.instance.StartPreparingMainBeverage();
					// The grilled corn tutorial triggers at or above the unlock level of
					// ingredient upgrade 3 and is displayed directly.
					if (Global.isGrilledCornOnBoardingDone == false && Global.levelNumber >=  UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade [3].unlockLevel && isOnBoardingSkippable) 
					{
						OnBoarding.instance.DisplayInGameOnBoarding (InGameBoardingIDs.grilledCornIntro);
						isOnBoardingSkippable = false;
					}
					if (Global.isAutoOvenEnabledForBBQ) 
					{
						// The mac and cheese coroutine is started on this component, so it stops
						// if this GameObject is deactivated or destroyed.
						StartCoroutine(BBQKitchenManager.instance.MacNCheeseManager.PrepareMacNCheeseAuto ());
					}

					break;
				case 7:
					BreakfastKitchenManager.instance.StartPreparingMainBeverage();
					if (Global.isAutoCookerEnabledForBreakfast)
					{
						AutoCookerManager.instance.StartBoth();	
					}
					break;
				case 8:
					WaffleKitchenManager.instance.StartPreparingMainBeverage();
					// Needs progress no higher than 5, the level 5 tutorial still pending, and a
					// level at or above the unlock level of appliance upgrade 4.
					if (Global.latestLevelUnlocked [8] <= 5 && Global.isLevel_5_OnboardingInWaffleStreetDone == false && Global.levelNumber >= UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade [4].unlockLevel && isOnBoardingSkippable) 
					{

						OnBoarding.instance.onBoardingPlaying = true;
						OnBoarding.instance.DisplayInGameOnBoarding (InGameBoardingIDs.DomePlate);
						isOnBoardingSkippable = false;
					}
					break;
					
				case 9:
					// The fridge tutorial is tied to level 3 exactly.
					if (Global.IsIceCreamStreetFridgeOnboardingDone == false && Global.levelNumber == 3 && isOnBoardingSkippable) {
						OnBoarding.instance.DisplayInGameOnBoarding (InGameBoardingIDs.ShowFridgeOnboarding);
					}
					if (Global.isAutoCookerEnabledForIceCream) 
					{
						IcecreamKitchenManager.startCandyFlossMaker = true;
						CandyFlossMaker.instance.StartNow ();
					}
					break;
				case 10:
					// Repeats OnEnter's bubble tea tests. On level 18 it also opens the pretzel
					// oven tutorial.
					if (Global.Islevel_1_BubbleteaOnboardingDone == false && Global.levelNumber == 1) 
					{
						OnBoarding.instance.onBoardingPlaying = true;
					} 
					else if (Global.Islevel_18_BubbleteaOnboardingDone == false && Global.levelNumber == 18) 
					{
						OnBoarding.instance.onBoardingPlaying = true;
						OnBoarding.instance.DisplayInGameOnBoarding (InGameBoardingIDs.TapOnPretzelOven);
					}
					if (Global.isAutoCookerEnabledForBubbleTea) 
					{
						// The steamer target is set to 1 before automatic steaming starts.
						BubbleTeaKitchenManager.targetBobaSteamer = 1;
						BubbleTeaKitchenManager.instance.StartAutomaticallyBobaSteamer ();
					}
					break;
				case 11:
					if (Global.Islevel_1_FishAndOnboardingDone == false && Global.levelNumber == 1) {
						OnBoarding.instance.onBoardingPlaying = true;
					}
					FishAndChipsKitchenManager.instance.StartPreparingMainBeverage();
					break;
				case 12:
					// The Alpine auto cooker starts the roller animation and the sausage slots 0,
					// 1 and 2 one after another.
					if (Global.isAutoCookerEnabledForAlpine) 
					{
						AlpineKitchenManager.targetSausageMaker = 1;
						AutoCookerManager.instance.StartAnimForRoller ();
						AutoCookerManager.instance.StartAlpineSausage (0);
						AutoCookerManager.instance.StartAlpineSausage (1);
						AutoCookerManager.instance.StartAlpineSausage (2);
					}
					break;

				case 13:
					TapasKitchenManager.instance.StartPreparingMainBeverage();
					if (Global.isAutoCookerEnabledForTapas) 
					{
						// The croquette coroutine also runs on this component and stops with it.
						StartCoroutine(TapasKitchenManager.instance.croquetteFyerManager.PrepareCroquetteAuto ());
					}
					break;

				case 14:
					SpaceStreetKitchenManager.instance.StartPreparingMainBeverage ();
					if (Global.isAutoCookerEnabledForSpaceStreet) {
						AutoCookerManager.instance.StartBoth ();
					}
					break;
				// Cities 15 to 23 start nothing here.
				case 15:
					break;
				case 16:
					break;
				case 17:
					break;
				case 18:
					break;
				case 19:
					break;
				case 20:
					break;
				case 21:
					break;
				case 22:
					break;
				case 23:
					break;
				}
			}
			
			// Clearing the overlay lets OnBack pause again, and the tap counters are reset so
			// OnClickStartLevel counts from zero for this level.
			bgOverlay.SetActive(false);
			Global.tapCount = 0;
			Global.tappedInside = false;
			// Counts the levels started since the player's last level-up.
			Global.levelPlayedSincePlayerLevelUp ++;
			// displayGoal now holds the handle of this hide pass, because
			// PlayDisableLevelGoalAnimation stored it when starting the pass.
			StopCoroutine(displayGoal);
			// Rebind returns the panel's Animator to its default state, so the next time the panel
			// is shown its animation starts from the beginning.
			levelGoalDisplay.GetComponent<Animator>().Rebind();
			pauseBtn.GetComponent<Button>().interactable = true;
			missionButton.transform.GetChild(0).GetComponent<Button>().interactable = true;

			// The attempt is recorded only when the city already has an entry in the dictionary.
			if (Global.levelAttemptCountPerCity.ContainsKey (Global.cityID)) 
			{
				if (Global.isChallangeUnlocked [Global.cityID] && Global.isChallengeEnabled [Global.cityID] && CitySelectionState.isPlayButtonClicked == false) 
				{
					// The challenge number is turned into a slot within the city by subtracting
					// cityID times that city's challenge count: if that count were 10, challenge
					// 23 in city 2 would use slot 23 - 20 = 3.
					Global.levelAttemptCountPerCity [Global.cityID] [GameManager.challangeLevelNumber - (Global.cityID * Global.totalChallengeLevelsPerCity [Global.cityID])]++;
				} 
				else if (SeasonalEventManager.isSeasonalEventRunning && SeasonalEventManager.IsSeasonalEventClicked == 1) 
				{
					// Seasonal levels use seasonalEventLevelNumber directly as the slot, without
					// any offset.
					Global.levelAttemptCountPerCity [Global.cityID] [GameManager.seasonalEventLevelNumber]++;
				}
				else 
				{
					// Same offset rule for normal levels, using GameManager.levelNumber and
					// totalLevelsPerCity.
					Global.levelAttemptCountPerCity [Global.cityID] [GameManager.levelNumber - (Global.cityID * Global.totalLevelsPerCity [Global.cityID])]++;
				}
			}

			// Both the normal and the challenge city details are saved, whichever mode was played.
			Global.SaveCityDetails ();
			Global.SaveChallengeCityDetails ();

			// The first level played in a city stores the current local time as a string and saves
			// it; later levels leave an existing value untouched.
			if(string.IsNullOrEmpty(Global.dailyBonusTimer[Global.cityID]) == true)
			{
				// DateTime.Now.ToString uses the current culture's format, so the stored text
				// follows the device's locale.
				Global.dailyBonusTimer[Global.cityID] = DateTime.Now.ToString();
				Global.SaveDailyBonus(Global.cityID);
			}
		} 
		else 
		{
			// The analytics event for starting the second level is sent once, and the flag blocks
			// any repeat.
			if (Global.levelNumber == 2 && Global.IsFTUE021_SecondLevelStart == false) 
			{
				Global.IsFTUE021_SecondLevelStart = true;
				AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.ftue_l1_second_level_start);
			}
			// Start sound first, then 0.2 seconds of scaled time before the celebration trigger.
			SoundManager.instance.PlaySFX(SoundState.SFX_GAME_START);
			yield return new WaitForSeconds (0.2f);
			levelGoalPizzaGirl.SetTrigger("IsCelebrate");
			// The panel stays up for 2 seconds of unscaled time before it is dismissed.
			StartCoroutine (PlayDisableLevelGoalAnimation (2f));
		}
	}

	/// <summary>
	/// Counts the delay with Time.unscaledDeltaTime, so it keeps running while timeScale is 0.
	/// Until the delay is reached, each frame it starts a new copy of itself: at 60 frames per
	/// second a 2-second delay is about 120 chained coroutines. After that it triggers the panel's
	/// exit animation and starts the hide pass.
	/// </summary>
	private IEnumerator PlayDisableLevelGoalAnimation (float delay) 
	{
		// Waiting for the end of the frame makes each chained step add one frame's unscaled delta.
		yield return new WaitForEndOfFrame ();
		counter += Time.unscaledDeltaTime;
		// While the counter is below the delay, the next copy carries on the count through the
		// shared counter field.
		if (counter < delay) 
		{
			StartCoroutine (PlayDisableLevelGoalAnimation (delay));
		} 
		else 
		{
			levelGoalDisplay.GetComponent<Animator>().SetTrigger("disable");
			// The hide pass waits 0.3 seconds of scaled time, so it does not finish while the time
			// scale is 0.
			displayGoal = StartCoroutine (DisplayLevelGoals (false, 0.3f));
			// Resetting the counter lets a later goal panel count its delay again from zero.
			counter = 0;
			// City 6 starts its BBQ background sound only now, when play is about to begin;
			// OnClickPauseButton stops it again.
			if(Global.cityID == 6)
			{
				SoundManager.instance.PlayBGSound (SoundState.SFX_BBQ_BG);
			}
		}
	}

	/// <summary>
	/// Pauses by switching the menu system to PauseMenuState, stopping city 6's BBQ background
	/// sound first and playing the tap sound.
	/// </summary>
	public void OnClickPauseButton()
	{
		if(Global.cityID == 6)
		{
			SoundManager.instance.StopBBQBG();
		}
		SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
		MenuSystem.instance.changeState(StateID.PauseMenuState,true);
	}
	/// <summary>
	/// Counts taps on the goal screen and remembers whether the last one was inside; the hide pass
	/// resets both when play starts.
	/// </summary>
	public void OnClickStartLevel(bool tapInside)
	{
		// Incremented on each call, so the count grows with every tap until it is reset.
		Global.tapCount++;
		Global.tappedInside = tapInside;
	}

	/// <summary>
	/// During an onboarding the mission screen opens only when the current onboarding ID's enum
	/// name contains "achievement" or "mission"; the substring test is case sensitive. Otherwise
	/// the disabled-tap sound plays and nothing changes.
	/// </summary>
	public void OnClickMissionButton()
	{
		if (OnBoarding.instance.onBoardingPlaying && ((OnBoarding.instance.currentBoardingID.ToString().Contains("achievement") == false) && (OnBoarding.instance.currentBoardingID.ToString().Contains("mission") == false) )) 
		{

			SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);

		} 
		else 
		{
			SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
			MenuSystem.instance.changeState(StateID.AchievementState, true);
			// The quest source fields are set after the state change and only when quests are
			// active for the player.
			if (Global.shouldActivateQuestForPlayer == true) 
			{
				Global.questSourceScreen = "InGame";
				Global.questFTUE = false;
				Global.questNotification = false;
			}
		}

	}
	//refill
	public void EnableRefillPlusButton()
	{
		// Shows the refill plus button when the current city's special item count is zero or
		// below. From city 7 on the item must also be unlocked. City 3 and cities 15 to 23 have no
		// check, and the method only ever activates the button.
		switch (Global.cityID) {
		case 0:
			if (Global.SI_2_Count <= 0) {
				if (!refillSpecialItem2.activeSelf) {
					refillSpecialItem2.SetActive (true);
				}
			}
			break;
		
		case 1:
			if (Global.ChocolateTruffleCount <= 0) {
				if (!refillSpecialItem2.activeSelf) {
					refillSpecialItem2.SetActive (true);
				}
			}
			break;
		case 2:
			if (Global.ChurrosCount <= 0) {
				if (!refillSpecialItem2.activeSelf) {
					refillSpecialItem2.SetActive (true);
				}
			}
			break;
		
		case 4:
			if (Global.CookiesCount <= 0) {
				if (!refillSpecialItem2.activeSelf) {
					refillSpecialItem2.SetActive (true);
				}
			}
			break;
		case 5:
			if (Global.AsianPuddingCount <= 0) {
				if (!refillSpecialItem2.activeSelf) {
					refillSpecialItem2.SetActive (true);
				}
			}
			break;
		case 6:
			if (Global.BBQKeyLimePieCount <= 0) {
				if (!refillSpecialItem2.activeSelf) {
					refillSpecialItem2.SetActive (true);
				}
			}
			break;
		case 7:
			// For this and the later cities, a locked item never shows the button even when its
			// count is zero.
			if (Global.BreakfastDanishPastryUnlock == 1) {
				if (Global.BreakfastDanishPastryCount <= 0) {
					if (!refillSpecialItem2.activeSelf) {
						refillSpecialItem2.SetActive (true);
					}
				}
			}
			break;
		
		case 8:
			if (Global.CupCakeUnlocked == 1) {
				if (Global.CupCakeCount <= 0) {
					if (!refillSpecialItem2.activeSelf) {
						refillSpecialItem2.SetActive (true);
					}
				}
			}
			break;
		
		case 9:
			if (Global.CakePopUnlock != 0) {
				if (Global.CakePopCount <= 0) {
					if (!refillSpecialItem2.activeSelf) {
						refillSpecialItem2.SetActive (true);
					}
				}
			}
			break;
		
		case 10:
			if (Global.BubbleTeaFortuneCookiesUnlock != 0) {
				if (Global.BubbleTeaFortuneCookiesCount <= 0) {
					if (!refillSpecialItem2.activeSelf) {
						refillSpecialItem2.SetActive (true);
					}
				}
			}
			break;
		case 11:
			if (Global.FishAndChipsCherryTratUnlock != 0) {
				if (Global.FishAndChipsCherryTratCount <= 0) {
					if (!refillSpecialItem2.activeSelf) {
						refillSpecialItem2.SetActive (true);
					}
				}
			}
			break;
		
		case 12:
			if (Global.AlpineBlackForestCakeUnlocked != 0) {
				if (Global.AlpineBlackForestCakeCount <= 0) {
					if (!refillSpecialItem2.activeSelf) {
						refillSpecialItem2.SetActive (true);
					}
				}
			}
			break;
		
		case 13:
			if (Global.IsTapasTresLechesCakeUnlock != 0) {
				if (Global.TapasTresLechesCakeCount <= 0) {
					if (!refillSpecialItem2.activeSelf) {
						refillSpecialItem2.SetActive (true);
					}
				}
			}
			break;
		
		case 14:
			if (Global.TessaractChurrosUnlocked != 0) {
				if (Global.TessaractChurrosCount <= 0) {
					if (!refillSpecialItem2.activeSelf) {
						refillSpecialItem2.SetActive (true);
					}
				}
			}
			break;
		case 15:
			break;
		case 16:
			break;
		case 17:
			break;
		case 18:
			break;
		case 19:
			break;
		case 20:
			break;
		case 21:
			break;
		case 22:
			break;
		case 23:
			break;
		}

	}

	/// <summary>
	/// Back-out path of the refill popup: it hides the popup, re-checks the plus button, and for
	/// cities 2 to 14 re-enables that kitchen's dustbin collider. Cities 0 and 1 and cities 15 to
	/// 23 do nothing beyond the first two steps.
	/// </summary>
	public void DisableRefillPopupNotPurchased()
	{
		refillPopup.SetActive (false);
		// Runs after the popup is hidden, so a count that is still zero leaves the plus button
		// visible.
		EnableRefillPlusButton ();
		switch (Global.cityID) {
		case 0:
			break;

		case 1:
			break;
		case 2:
			// Each kitchen manager is null-checked because only the current city's manager may
			// exist in the scene.
			if(MaxiconKitchenManager.instance != null)
			{
				MaxiconKitchenManager.instance.EnableDustBinCollider();
			}
			break;
		case 3:
			if(BakeryKitchenManager.instance != null)
			{
				BakeryKitchenManager.instance.EnableDustBinCollider();
			}
			break;
		case 4:
			if(SandwichKitchenManager.instance != null)
			{
				SandwichKitchenManager.instance.EnableDustBinCollider();
			}
			break;
		case 5:
			if(AsianKitchenManager.instance != null)
			{
				AsianKitchenManager.instance.EnableDustBinCollider();
			}
			break;
		case 6:
			if(BBQKitchenManager.instance != null)
			{
				BBQKitchenManager.instance.EnableDustBinCollider();
			}
			break;
		case 7:
			if(BreakfastKitchenManager.instance != null)
			{
				BreakfastKitchenManager.instance.EnableDustBinCollider();
			}
			break;
		case 8:
			if(WaffleKitchenManager.instance != null)
			{
				WaffleKitchenManager.instance.EnableDustBinCollider();
			}
			break;
		
		case 9:
			if(IcecreamKitchenManager.instance != null)
			{
				IcecreamKitchenManager.instance.EnableDustBinCollider();
			}
			break;
		case 10:
			if(BubbleTeaKitchenManager.instance != null)
			{
				BubbleTeaKitchenManager.instance.EnableDustBinCollider();
			}
			break;
		case 11:
			if(FishAndChipsKitchenManager.instance != null)
			{
				FishAndChipsKitchenManager.instance.EnableDustBinCollider();
			}
			break;
		case 12:
			if(AlpineKitchenManager.instance != null)
			{
				AlpineKitchenManager.instance.EnableDustBinCollider();
			}
			break;
		case 13:
			if(TapasKitchenManager.instance != null)
			{
				TapasKitchenManager.instance.EnableDustBinCollider();
			}
			break;
		case 14:
			if(SpaceStreetKitchenManager.instance != null) 
			{
				SpaceStreetKitchenManager.instance.EnableDustBinCollider();
			}
			break;
		case 15:
			break;
		case 16:
			break;
		case 17:
			break;
		case 18:
			break;
		case 19:
			break;
		case 20:
			break;
		case 21:
			break;
		case 22:
			break;
		case 23:
			break;
		}
	}

	/// <summary>
	/// Picks the orthographic camera size and the tutorial hand positions from the screen's aspect
	/// ratio. Ratios are compared as strings cut to four characters, which truncates and does not
	/// round. An unmatched ratio leaves the camera size as it was, except in city 14, which has a
	/// fallback value.
	/// </summary>
	public void ComputeSize()
	{
		// Screen.height and Screen.width are in pixels, so the ratio is width over height.
		targetHeight = Screen.height;
		targetWidth = Screen.width;
		// These strings come from float.ToString and use the current culture's decimal separator.
		// The literal strings "1.59", "1.50" and "1.42" match only where that separator is a
		// period.
		string widthRatio15 = 1.5f.ToString();
		string widthRatio16 = 1.6f.ToString();
		string widthRatio178 = 1.7777778f.ToString();
		string widthRatio133 = 1.3333334f.ToString();
		string widthRatio170 = 1.7066667f.ToString();
		string widthRatio166 = 1.6666666f.ToString();
		string widthRatio159 = "1.59";
		string widthRatio150 = "1.50";
		string widthRatio160 = 1.6f.ToString();
		string widthRatio142 = "1.42";
		string widthRatio1777 = 1.7777778f.ToString();
		string widthRatio2055 = 2.0555556f.ToString();

		float FindRatio = 1.7777778f;
		float WidthRatio = (targetWidth / targetHeight) / FindRatio;
		// Strings longer than three characters are cut to four. 1.5f and 1.6f print as "1.5" and
		// "1.6" and stay that length, while 1.7777778f becomes "1.77" and 1.3333334f becomes
		// "1.33".
		if (widthRatio15.Length > 3)
			widthRatio15 = widthRatio15.Substring(0, 4);
		if (widthRatio16.Length > 3)
			widthRatio16 = widthRatio16.Substring(0, 4);
		if (widthRatio178.Length > 3)
			widthRatio178 = widthRatio178.Substring(0, 4);
		if (widthRatio133.Length > 3)
			widthRatio133 = widthRatio133.Substring(0, 4);
		if (widthRatio170.Length > 3)
			widthRatio170 = widthRatio170.Substring(0, 4);

		if (widthRatio166.Length > 3)
			widthRatio166 = widthRatio166.Substring(0, 4);
		if (widthRatio160.Length > 3)
			widthRatio160 = widthRatio160.Substring(0, 4);
		if (widthRatio142.Length > 3)
			widthRatio142 = widthRatio142.Substring(0, 4);
		if (widthRatio1777.Length > 3)
			widthRatio1777 = widthRatio1777.Substring(0, 4);
		if (widthRatio2055.Length > 3)
			widthRatio2055 = widthRatio2055.Substring(0, 4);
		// widthRatio16 is overwritten with "1.60", while widthRatio160 stays "1.6". A 1280x800
		// screen, whose ratio prints as "1.6", therefore matches widthRatio160 and not
		// widthRatio16.
		widthRatio16="1.60";
		// Cut the same way: 1920x1080 gives a string starting "1.77" and 2048x1536 one starting
		// "1.33", so a screen matches when its first four characters match.
		string aspectRatio = (targetWidth / targetHeight).ToString();

		if(aspectRatio.Length > 3){
			aspectRatio = aspectRatio.Substring(0,2 + 2);
		}
		// In city 0 at 16:9 the right-hand hand of tutorial objects 70 and 78 is moved. These are
		// independent ifs, so both move when both are active.
		if (Global.cityID == 0 && aspectRatio.Equals(widthRatio1777)) 
		{
			// Entries are looked up by index in inGameOnBoardingObjs and the hand by child name,
			// so a renamed child makes Find return null.
			if(OnBoarding.instance.inGameOnBoardingObjs[70].activeSelf)
			{
				OnBoarding.instance.inGameOnBoardingObjs[70].transform.Find("Tapping_Hand_Right").GetComponent<RectTransform>().anchoredPosition= new Vector2 (335f,-70f);
			}
			if(OnBoarding.instance.inGameOnBoardingObjs[78].activeSelf)
			{
				OnBoarding.instance.inGameOnBoardingObjs[78].transform.Find("Tapping_Hand_Right").GetComponent<RectTransform>().anchoredPosition= new Vector2 (335f,-70f);
			}
		}

		// City 1 moves the hand of whichever of tutorial objects 92, 103 or 112 is active first;
		// 16:9 uses one position and every other ratio another.
		if (Global.cityID == 1) {
			if (aspectRatio.Equals (widthRatio1777)) 
			{
				if(OnBoarding.instance.inGameOnBoardingObjs[92].activeSelf) 
				{
					OnBoarding.instance.inGameOnBoardingObjs[92].transform.Find("Tapping_Hand_Right").GetComponent<RectTransform>().anchoredPosition= new Vector2 (-185f,-133f);
				}
				else if(OnBoarding.instance.inGameOnBoardingObjs[103].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[103].transform.Find("Tapping_Hand_Right").GetComponent<RectTransform>().anchoredPosition= new Vector2 (-185f,-133f);
				}
				else if(OnBoarding.instance.inGameOnBoardingObjs[112].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[112].transform.Find("Tapping_Hand_Right").GetComponent<RectTransform>().anchoredPosition= new Vector2 (-185f,-133f);
				}
			}
			else 
			{
				if(OnBoarding.instance.inGameOnBoardingObjs[92].activeSelf) 
				{
					OnBoarding.instance.inGameOnBoardingObjs[92].transform.Find("Tapping_Hand_Right").GetComponent<RectTransform>().anchoredPosition= new Vector2 (-202f,-137f);
				}
				else if(OnBoarding.instance.inGameOnBoardingObjs[103].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[103].transform.Find("Tapping_Hand_Right").GetComponent<RectTransform>().anchoredPosition= new Vector2 (-202f,-137f);
				}
				else if(OnBoarding.instance.inGameOnBoardingObjs[112].activeSelf)
				{
					// Object 112 has its own position at ratios "1.6" and "1.66".
					if(aspectRatio.Equals(widthRatio160) || aspectRatio.Equals(widthRatio166) )
					{
						OnBoarding.instance.inGameOnBoardingObjs[112].transform.Find("Tapping_Hand_Right").GetComponent<RectTransform>().anchoredPosition= new Vector2 (-196f,-140f);
					}
					else
					{
						OnBoarding.instance.inGameOnBoardingObjs[112].transform.Find("Tapping_Hand_Right").GetComponent<RectTransform>().anchoredPosition= new Vector2 (-202f,-137f);
					}
				}
			}
		}

		// City 14 has its own camera table. Unlike the general chain below, a ratio that matches
		// nothing still sets 5.6, and the general chain skips the camera for this city.
		if (Global.cityID == 14) 
		{
			if (aspectRatio.Equals (widthRatio15)) 
			{
				Camera.main.orthographicSize = 6.5f;
			}
			else if (aspectRatio.Equals (widthRatio16)) 
			{
				Camera.main.orthographicSize = 6.3f;
			}
			else if (aspectRatio.Equals (widthRatio178)) 
			{
				Camera.main.orthographicSize = 6;
			} 
			else if (aspectRatio.Equals (widthRatio133)) 
			{
				Camera.main.orthographicSize = 7.5f;
			} 
			else if (aspectRatio.Equals (widthRatio170)) 
			{
				Camera.main.orthographicSize = 5.8f;
			}
			else if (aspectRatio.Equals (widthRatio166)) 
			{
				Camera.main.orthographicSize = 6f;
			}
			else if (aspectRatio.Equals (widthRatio160)) 
			{
				Camera.main.orthographicSize = 6.2f;
			}
			else if (aspectRatio.Equals(widthRatio142))
			{
				Camera.main.orthographicSize = 6.9f;
			}
			else if (aspectRatio.Equals(widthRatio1777))
			{
				Camera.main.orthographicSize = 5.6f;
			}
			else if (aspectRatio.Equals(widthRatio2055))
			{
				Camera.main.orthographicSize = 5.5f;
			}
			else 
			{
				// Fallback size for city 14 when no listed ratio matches.
				Camera.main.orthographicSize = 5.6f;
			}
		}

		// General chain, which stops at the first match: non-14 cities get a camera size by ratio,
		// with city 12 often larger, and city 0 gets hand positions for the first active tutorial
		// object. A 1280x800 screen falls through to widthRatio160 and gets 5.6, or 6 in city 12.
		if (
			aspectRatio.Equals (widthRatio15) ||
			aspectRatio.Equals (widthRatio150)
			) 
		{
			// This city 14 guard keeps the general chain from overriding the camera size that city
			// 14's own table has set.
			if (Global.cityID != 14) {
				if(Global.cityID == 12)
				{
					Camera.main.orthographicSize = 6.3f;
				}
				else
				{
					Camera.main.orthographicSize = 5.9f;
				}
			}

			// Only the first active of objects 70, 78 and 32 to 35 is moved, because the tests
			// form an else-if chain.
			if (Global.cityID == 0) {
				if(OnBoarding.instance.inGameOnBoardingObjs[70].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[70].transform.Find("Tapping_Hand_Right").GetComponent<RectTransform>().anchoredPosition= new Vector2 (350f,-70f);
				}
				else if(OnBoarding.instance.inGameOnBoardingObjs[78].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[78].transform.Find("Tapping_Hand_Right").GetComponent<RectTransform>().anchoredPosition= new Vector2 (350f,-70f);
				}
				else if(OnBoarding.instance.inGameOnBoardingObjs[32].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[32].transform.Find("Tapping_Hand_Left").GetComponent<RectTransform>().anchoredPosition= new Vector2 (57f,45f);
				}
				else if(OnBoarding.instance.inGameOnBoardingObjs[33].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[33].transform.Find("Tapping_Hand_Left").GetComponent<RectTransform>().anchoredPosition= new Vector2 (57f,45f);
				}
				else if(OnBoarding.instance.inGameOnBoardingObjs[34].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[34].transform.Find("Tapping_Hand_Left").GetComponent<RectTransform>().anchoredPosition= new Vector2 (57f,45f);
				}
				else if(OnBoarding.instance.inGameOnBoardingObjs[35].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[35].transform.Find("Tapping_Hand_Left").GetComponent<RectTransform>().anchoredPosition= new Vector2 (57f,45f);
				}
			}
		} 
		else if (
			aspectRatio.Equals (widthRatio16)
			|| aspectRatio.Equals (widthRatio159)
			|| aspectRatio.Equals ("1.60")
			) 
		{
			// Accepts "1.60" in two forms and "1.59"; a float ratio of exactly 1.6 prints as "1.6"
			// and is not caught here.
			if (Global.cityID != 14) {
				if(Global.cityID == 12)
				{
					Camera.main.orthographicSize = 6f;
				}
				else
				{
					Camera.main.orthographicSize = 5.6f;
				}
			}
			if (Global.cityID == 0) {
				if(OnBoarding.instance.inGameOnBoardingObjs[70].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[70].transform.Find("Tapping_Hand_Right").GetComponent<RectTransform>().anchoredPosition= new Vector2 (350f,-70f);
				}
				else if(OnBoarding.instance.inGameOnBoardingObjs[78].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[78].transform.Find("Tapping_Hand_Right").GetComponent<RectTransform>().anchoredPosition= new Vector2 (350f,-70f);
				}
				else if(OnBoarding.instance.inGameOnBoardingObjs[32].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[32].transform.Find("Tapping_Hand_Left").GetComponent<RectTransform>().anchoredPosition= new Vector2 (62f,34f);
				}
				else if(OnBoarding.instance.inGameOnBoardingObjs[33].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[33].transform.Find("Tapping_Hand_Left").GetComponent<RectTransform>().anchoredPosition= new Vector2 (62f,34f);
				}
				else if(OnBoarding.instance.inGameOnBoardingObjs[34].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[34].transform.Find("Tapping_Hand_Left").GetComponent<RectTransform>().anchoredPosition= new Vector2 (62f,34f);
				}
				else if(OnBoarding.instance.inGameOnBoardingObjs[35].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[35].transform.Find("Tapping_Hand_Left").GetComponent<RectTransform>().anchoredPosition= new Vector2 (62f,34f);
				}
			}
		} 
		else if (aspectRatio.Equals (widthRatio178))
		{
			// 16:9 gives every non-14 city size 5.3, with no special case for city 12.
			if (Global.cityID != 14) {
				Camera.main.orthographicSize = 5.3f;
			} 

			if (Global.cityID == 0) {
				if(OnBoarding.instance.inGameOnBoardingObjs[70].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[70].transform.Find("Tapping_Hand_Right").GetComponent<RectTransform>().anchoredPosition= new Vector2 (335f,-70f);
				}
				else if(OnBoarding.instance.inGameOnBoardingObjs[78].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[78].transform.Find("Tapping_Hand_Right").GetComponent<RectTransform>().anchoredPosition= new Vector2 (335f,-70f);
				}
				else if(OnBoarding.instance.inGameOnBoardingObjs[32].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[32].transform.Find("Tapping_Hand_Left").GetComponent<RectTransform>().anchoredPosition= new Vector2 (74f,20f);
				}
				else if(OnBoarding.instance.inGameOnBoardingObjs[33].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[33].transform.Find("Tapping_Hand_Left").GetComponent<RectTransform>().anchoredPosition= new Vector2 (74f,20f);
				}
				else if(OnBoarding.instance.inGameOnBoardingObjs[34].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[34].transform.Find("Tapping_Hand_Left").GetComponent<RectTransform>().anchoredPosition= new Vector2 (74f,20f);
				}
				else if(OnBoarding.instance.inGameOnBoardingObjs[35].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[35].transform.Find("Tapping_Hand_Left").GetComponent<RectTransform>().anchoredPosition= new Vector2 (74f,20f);
				}
			}
		} 
		else if (aspectRatio.Equals (widthRatio133)) 
		{
			// The 4:3 ratio, "1.33", gets the largest general size, 6.65.
			if (Global.cityID != 14) {
				Camera.main.orthographicSize = 6.65f;
			}
			if(Global.cityID == 0)
			{
				if(OnBoarding.instance.inGameOnBoardingObjs[70].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[70].transform.Find("Tapping_Hand_Right").GetComponent<RectTransform>().anchoredPosition= new Vector2 (360f,-70f);
				}
				else if(OnBoarding.instance.inGameOnBoardingObjs[32].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[32].transform.Find("Tapping_Hand_Left").GetComponent<RectTransform>().anchoredPosition= new Vector2 (56f,81f);
				}
				else if(OnBoarding.instance.inGameOnBoardingObjs[33].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[33].transform.Find("Tapping_Hand_Left").GetComponent<RectTransform>().anchoredPosition= new Vector2 (56f,81f);
				}
				else if(OnBoarding.instance.inGameOnBoardingObjs[34].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[34].transform.Find("Tapping_Hand_Left").GetComponent<RectTransform>().anchoredPosition= new Vector2 (56f,81f);
				}
				else if(OnBoarding.instance.inGameOnBoardingObjs[35].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[35].transform.Find("Tapping_Hand_Left").GetComponent<RectTransform>().anchoredPosition= new Vector2 (56f,81f);
				}
			}
		} 
		else if (aspectRatio.Equals (widthRatio170)) 
		{
			// A ratio printing as "1.70" gets the smallest general size, 5.2.
			if (Global.cityID != 14) {
				Camera.main.orthographicSize = 5.2f;
			}
			if(Global.cityID == 0)
			{
				if(OnBoarding.instance.inGameOnBoardingObjs[70].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[70].transform.Find("Tapping_Hand_Right").GetComponent<RectTransform>().anchoredPosition= new Vector2 (350f,-70f);
				}
				else if(OnBoarding.instance.inGameOnBoardingObjs[78].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[78].transform.Find("Tapping_Hand_Right").GetComponent<RectTransform>().anchoredPosition= new Vector2 (350f,-70f);
				}
				else if(OnBoarding.instance.inGameOnBoardingObjs[32].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[32].transform.Find("Tapping_Hand_Left").GetComponent<RectTransform>().anchoredPosition= new Vector2 (55f,14f);
				}
				else if(OnBoarding.instance.inGameOnBoardingObjs[33].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[33].transform.Find("Tapping_Hand_Left").GetComponent<RectTransform>().anchoredPosition= new Vector2 (55f,14f);
				}
				else if(OnBoarding.instance.inGameOnBoardingObjs[34].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[34].transform.Find("Tapping_Hand_Left").GetComponent<RectTransform>().anchoredPosition= new Vector2 (55f,14f);
				}
				else if(OnBoarding.instance.inGameOnBoardingObjs[35].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[35].transform.Find("Tapping_Hand_Left").GetComponent<RectTransform>().anchoredPosition= new Vector2 (55f,14f);
				}
			}
		} 
		else if(aspectRatio.Equals(widthRatio166))
		{
			// A ratio printing as "1.66", such as 5:3, uses the same size as 16:9.
			if (Global.cityID != 14) {
				Camera.main.orthographicSize = 5.3f;
			}
			if(Global.cityID == 0)
			{
				if(OnBoarding.instance.inGameOnBoardingObjs[70].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[70].transform.Find("Tapping_Hand_Right").GetComponent<RectTransform>().anchoredPosition= new Vector2 (350f,-70f);
				}
				else if(OnBoarding.instance.inGameOnBoardingObjs[78].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[78].transform.Find("Tapping_Hand_Right").GetComponent<RectTransform>().anchoredPosition= new Vector2 (350f,-70f);
				}
				else if(OnBoarding.instance.inGameOnBoardingObjs[32].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[32].transform.Find("Tapping_Hand_Left").GetComponent<RectTransform>().anchoredPosition= new Vector2 (56f,23.2f);
				}
				else if(OnBoarding.instance.inGameOnBoardingObjs[33].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[33].transform.Find("Tapping_Hand_Left").GetComponent<RectTransform>().anchoredPosition= new Vector2 (56f,23.2f);
				}
				else if(OnBoarding.instance.inGameOnBoardingObjs[34].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[34].transform.Find("Tapping_Hand_Left").GetComponent<RectTransform>().anchoredPosition= new Vector2 (56f,23.2f);
				}
				else if(OnBoarding.instance.inGameOnBoardingObjs[35].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[35].transform.Find("Tapping_Hand_Left").GetComponent<RectTransform>().anchoredPosition= new Vector2 (56f,23.2f);
				}
			}
		}
		else if (aspectRatio.Equals (widthRatio160))
		{
			// Reached by a ratio that prints as exactly "1.6", e.g. 1280x800 or 1920x1200.
			if (Global.cityID != 14) {

				if(Global.cityID == 12)
				{
					Camera.main.orthographicSize = 6f;
				}
				else
				{
					Camera.main.orthographicSize = 5.6f;
				}
			}
			if(Global.cityID == 0)
			{
				if(OnBoarding.instance.inGameOnBoardingObjs[70].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[70].transform.Find("Tapping_Hand_Right").GetComponent<RectTransform>().anchoredPosition= new Vector2 (360f,-70f);
				}
				else if(OnBoarding.instance.inGameOnBoardingObjs[78].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[78].transform.Find("Tapping_Hand_Right").GetComponent<RectTransform>().anchoredPosition= new Vector2 (360f,-70f);
				}
				else if(OnBoarding.instance.inGameOnBoardingObjs[32].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[32].transform.Find("Tapping_Hand_Left").GetComponent<RectTransform>().anchoredPosition= new Vector2 (56f,23.2f);
				}
				else if(OnBoarding.instance.inGameOnBoardingObjs[33].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[33].transform.Find("Tapping_Hand_Left").GetComponent<RectTransform>().anchoredPosition= new Vector2 (56f,23.2f);
				}
				else if(OnBoarding.instance.inGameOnBoardingObjs[34].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[34].transform.Find("Tapping_Hand_Left").GetComponent<RectTransform>().anchoredPosition= new Vector2 (56f,23.2f);
				}
				else if(OnBoarding.instance.inGameOnBoardingObjs[35].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[35].transform.Find("Tapping_Hand_Left").GetComponent<RectTransform>().anchoredPosition= new Vector2 (56f,23.2f);
				}
			}
		}
		else if (aspectRatio.Equals (widthRatio142)) 
		{
			// Matches only a culture that writes the literal "1.42" with a period.
			if (Global.cityID != 14) {
				Camera.main.orthographicSize = 6.5f;
			}
			if(Global.cityID == 0)
			{
				if(OnBoarding.instance.inGameOnBoardingObjs[70].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[70].transform.Find("Tapping_Hand_Right").GetComponent<RectTransform>().anchoredPosition= new Vector2 (56f,81f);
				}
				else if(OnBoarding.instance.inGameOnBoardingObjs[78].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[78].transform.Find("Tapping_Hand_Right").GetComponent<RectTransform>().anchoredPosition= new Vector2 (56f,81f);
				}
				else if(OnBoarding.instance.inGameOnBoardingObjs[32].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[32].transform.Find("Tapping_Hand_Left").GetComponent<RectTransform>().anchoredPosition= new Vector2 (56f,81f);
				}
				else if(OnBoarding.instance.inGameOnBoardingObjs[33].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[33].transform.Find("Tapping_Hand_Left").GetComponent<RectTransform>().anchoredPosition= new Vector2 (56f,81f);
				}
				else if(OnBoarding.instance.inGameOnBoardingObjs[34].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[34].transform.Find("Tapping_Hand_Left").GetComponent<RectTransform>().anchoredPosition= new Vector2 (56f,81f);
				}
				else if(OnBoarding.instance.inGameOnBoardingObjs[35].activeSelf)
				{
					OnBoarding.instance.inGameOnBoardingObjs[35].transform.Find("Tapping_Hand_Left").GetComponent<RectTransform>().anchoredPosition= new Vector2 (56f,81f);
				}
			}
		}
	}
	/// <summary>
	/// Copies the current city's sprites from Game.spriteDict into the kitchen managers' sprite
	/// arrays by name, after starting Game.instance.ChangeSprite. Any name missing from the
	/// dictionary throws KeyNotFoundException, which ends this coroutine at that point. Cities 0, 1
	/// and 6 and cities 15 to 23 assign nothing here.
	/// </summary>
	private IEnumerator AssignSprites()
	{
		// City 2's branch. Several loops use fixed counts of 12, 3 and 4, so the arrays involved
		// must have at least that many entries.
		if (Global.cityID == 2) 
		{
			// ChangeSprite runs as its own coroutine; the rest of this branch carries on without
			// waiting for it.
			StartCoroutine(Game.instance.ChangeSprite (Global.cityID));

			MaxiconKitchenManager.instance.shadowGlassSprites = Game.spriteDict [Global.cityID] [MaxiconKitchenManager.instance.shadowGlassSpritesName];
			MaxiconKitchenManager.instance.churrosShadowSprites = Game.spriteDict [Global.cityID] [MaxiconKitchenManager.instance.churrosShadowSpritesName];


			// The food warmer sprites are filled for every name here, and the first four are
			// written again in the loop of four below.
			for (int index = 0; index < MaxiconKitchenManager.instance.foodWarmerSpritesNames.Length; index++)
			{
				MaxiconKitchenManager.instance.foodWarmerSprites[index] = Game.spriteDict[Global.cityID][MaxiconKitchenManager.instance.foodWarmerSpritesNames[index]];
			}
			// The outer count comes from the quesadilla combinations, and the same index is used
			// in the chimichanga and steak combination arrays.
			for (int index0 = 0; index0 < MaxiconKitchenManager.instance.fryingPanQuesadillaCombination.Length; index0++)
			{
				for (int index = 0; index < MaxiconKitchenManager.instance.fryingPanQuesadillaCombination[index0].sprite.Length; index++) 
				{
					MaxiconKitchenManager.instance.fryingPanQuesadillaCombination[index0].sprite[index] = Game.spriteDict[Global.cityID][MaxiconKitchenManager.instance.fryingPanQuesadillaCombination[index0].spriteName[index]];
				}

				for (int index1 = 0; index1 < MaxiconKitchenManager.instance.fryingPanChickenChimichangaCombination[index0].sprite.Length; index1++) 
				{
					MaxiconKitchenManager.instance.fryingPanChickenChimichangaCombination[index0].sprite[index1] = Game.spriteDict[Global.cityID][MaxiconKitchenManager.instance.fryingPanChickenChimichangaCombination[index0].spriteName[index1]];
				}

				for (int index = 0; index < MaxiconKitchenManager.instance.fryingPanChickenSteakCombination[index0].sprite.Length; index++) 
				{
					MaxiconKitchenManager.instance.fryingPanChickenSteakCombination[index0].sprite[index] = Game.spriteDict[Global.cityID][MaxiconKitchenManager.instance.fryingPanChickenSteakCombination[index0].spriteName[index]];
				}
			}


			// Fixed count of 12 frying pan sprites, not taken from the arrays' lengths.
			for (int index = 0; index < 12; index++)
			{
				MaxiconKitchenManager.instance.fryingPanSprites[index] = Game.spriteDict[Global.cityID][MaxiconKitchenManager.instance.fryingPanSpritesNames[index]];
			}

			for (int index = 0; index < 3; index++)
			{
				MaxiconKitchenManager.instance.churrosDeliverySprite[index] = Game.spriteDict[Global.cityID][MaxiconKitchenManager.instance.churrosDeliverySpriteNames[index]];
			}

			// Index 0 to 3 fills the food sprites, then reuses the same index for the shared
			// potato wedge fryer, appetizer and cola arrays.
			for (int index = 0; index < 4; index++) 
			{
				MaxiconKitchenManager.instance.cornDelivarySprite[index] = Game.spriteDict[Global.cityID][MaxiconKitchenManager.instance.cornDelivarySpriteNames[index]];
				MaxiconKitchenManager.instance.smoothieDeliverySprite[index] = Game.spriteDict[Global.cityID][MaxiconKitchenManager.instance.smoothieDeliverySpriteNames[index]];
				MaxiconKitchenManager.instance.plateSprites[index] = Game.spriteDict[Global.cityID][MaxiconKitchenManager.instance.plateSpritesNames[index]];
				MaxiconKitchenManager.instance.quesadillaSprites[index] = Game.spriteDict[Global.cityID][MaxiconKitchenManager.instance.quesadillaSpritesNames[index]];
				MaxiconKitchenManager.instance.chickensteakSprites[index] = Game.spriteDict[Global.cityID][MaxiconKitchenManager.instance.chickensteakSpritesNames[index]];
				MaxiconKitchenManager.instance.chimichangaSprites[index] = Game.spriteDict[Global.cityID][MaxiconKitchenManager.instance.chimichangaSpritesNames[index]];
				MaxiconKitchenManager.instance.sourcreamSprites[index] = Game.spriteDict[Global.cityID][MaxiconKitchenManager.instance.sourcreamSpritesNames[index]];
				MaxiconKitchenManager.instance.saladSprites[index] = Game.spriteDict[Global.cityID][MaxiconKitchenManager.instance.saladSpritesNames[index]];
				MaxiconKitchenManager.instance.riceSprites[index] = Game.spriteDict[Global.cityID][MaxiconKitchenManager.instance.riceSpritesNames[index]];
				
				MaxiconKitchenManager.instance.foodWarmerSprites[index] = Game.spriteDict[Global.cityID][MaxiconKitchenManager.instance.foodWarmerSpritesNames[index]];

				// The fryer's frying and idle sprites are both looked up from the names stored on
				// the same entry.
				string fryerFryingSpriteName = PotatoWedgesManager.instance.fryerSprite [index].fryerFryingSpriteName;
				string fryerIdleSpriteName = PotatoWedgesManager.instance.fryerSprite [index].fryerIdleSpriteName;

				PotatoWedgesManager.instance.fryerSprite[index].fryerFrying = Game.spriteDict [Global.cityID] [fryerFryingSpriteName];
				PotatoWedgesManager.instance.fryerSprite[index].fryerIdle = Game.spriteDict [Global.cityID] [fryerIdleSpriteName];

				fryerFryingSpriteName = PotatoWedgesManager.instance.appetizerUpgrade[index].spriteName;

				// Every slot of the appetizer upgrade gets the same sprite, the one named by that
				// upgrade's single spriteName.
				for (int itr = 0; itr < PotatoWedgesManager.instance.appetizerUpgrade [index].sprite.Length; itr++) 
				{
					PotatoWedgesManager.instance.appetizerUpgrade[index].sprite[itr] = Game.spriteDict [Global.cityID] [fryerFryingSpriteName];
				}

				for (int itr = 0; itr < BeverageManager.instance.colaSprites [index].spriteName.Length; itr++) 
				{
					BeverageManager.instance.colaSprites[index].sprites[itr] = Game.spriteDict [Global.cityID] [BeverageManager.instance.colaSprites[index].spriteName[itr]];
				}
			}

			// Each special item 2 upgrade's sprite array is filled with the one sprite named by
			// that upgrade.
			for(int index = 0; index < SpecialItem2.instance.specialItem2UpgradeSprites.specialItem2Upgrade.Length; index++)
			{
				string specialItem2UpgradeSpriteName = SpecialItem2.instance.specialItem2UpgradeSprites.specialItem2Upgrade[index].spriteName;
				for (int itr = 0; itr < SpecialItem2.instance.specialItem2UpgradeSprites.specialItem2Upgrade[index].sprites.Length; itr++) 
				{
					SpecialItem2.instance.specialItem2UpgradeSprites.specialItem2Upgrade[index].sprites[itr] = Game.spriteDict [Global.cityID] [specialItem2UpgradeSpriteName];
				}
			}

			// The renderers show the delivery sprite for the current upgrade level of product
			// upgrade 2: upgradeLevel 1 picks churrosDeliverySpriteNames[1] for every renderer.
			string item2UpgradeSpriteName = MaxiconKitchenManager.instance.churrosDeliverySpriteNames[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel];
			for (int index = 0; index < SpecialItem2.instance.specialItem2SpriteRenderer.Length; index++) 
			{
				SpecialItem2.instance.specialItem2SpriteRenderer [index].sprite = Game.spriteDict [Global.cityID] [item2UpgradeSpriteName];
			}
		} 
		else if (Global.cityID == 3) 
		{
			// City 3's branch: bakery shadows, cake layers and plates, plus the shared fryer, cola
			// and special item arrays.
			StartCoroutine(Game.instance.ChangeSprite (Global.cityID));
			BakeryKitchenManager.instance.donutShadowSprite = Game.spriteDict [Global.cityID] [BakeryKitchenManager.donutShadowSpriteName];
			BakeryKitchenManager.instance.cupShadowSprite = Game.spriteDict [Global.cityID] [BakeryKitchenManager.cupShadowSpriteName];
			// Only the square-cake key is tested before both burnt sprites, the square and the
			// round one, are assigned.
			if(Game.spriteDict [Global.cityID].ContainsKey(BakeryKitchenManager.squareCakeBurntSpriteName))
			{
				BakeryKitchenManager.instance.squareCakeBurntSprite = Game.spriteDict [Global.cityID] [BakeryKitchenManager.squareCakeBurntSpriteName];
				BakeryKitchenManager.instance.roundCakeBurntSprite = Game.spriteDict [Global.cityID] [BakeryKitchenManager.roundCakeBurntSpriteName];
			}
			for (int index = 0; index < BakeryKitchenManager.donutDeliverySpriteName.Length; index++) 
			{
				BakeryKitchenManager.instance.donutDeliverySprite[index] = Game.spriteDict [Global.cityID] [BakeryKitchenManager.donutDeliverySpriteName[index]];
			}
				
			// hotChocolateDeliverySprite.Length sets the count for every per-index array in this
			// loop, including the shared fryer and cola ones.
			for (int index = 0; index < BakeryKitchenManager.instance.hotChocolateDeliverySprite.Length; index++) 
			{
				BakeryKitchenManager.instance.hotChocolateDeliverySprite [index] = Game.spriteDict [Global.cityID] [BakeryKitchenManager.hotChocolateDeliverySpriteName [index]];
				BakeryKitchenManager.instance.waffleDeliverySprite [index] = Game.spriteDict [Global.cityID] [BakeryKitchenManager.waffleDeliverySpriteName [index]];
				BakeryKitchenManager.instance.squareCakeBaseSprite [index] = Game.spriteDict [Global.cityID] [BakeryKitchenManager.squareCakeBaseSpriteName [index]];
				BakeryKitchenManager.instance.mSquareCakeBaseSprite [index] = Game.spriteDict [Global.cityID] [BakeryKitchenManager.mSquareCakeBaseSpriteName [index]];
				BakeryKitchenManager.instance.roundCakeBaseSprite [index] = Game.spriteDict [Global.cityID] [BakeryKitchenManager.roundCakeBaseSpriteName [index]];
				BakeryKitchenManager.instance.mRoundCakeBaseSprite [index] = Game.spriteDict [Global.cityID] [BakeryKitchenManager.mRoundCakeBaseSpriteName [index]];
				BakeryKitchenManager.instance.squareCakeBaseCookedSprite [index] = Game.spriteDict [Global.cityID] [BakeryKitchenManager.squareCakeBaseCookedSpriteName [index]];
				BakeryKitchenManager.instance.mSquareCakeBaseCookedSprite [index] = Game.spriteDict [Global.cityID] [BakeryKitchenManager.mSquareCakeBaseCookedSpriteName [index]];
				BakeryKitchenManager.instance.roundCakeBaseCookedSprite [index] = Game.spriteDict [Global.cityID] [BakeryKitchenManager.roundCakeBaseCookedSpriteName [index]];
				BakeryKitchenManager.instance.mRoundCakeBaseCookedSprite [index] = Game.spriteDict [Global.cityID] [BakeryKitchenManager.mRoundCakeBaseCookedSpriteName [index]];
				BakeryKitchenManager.instance.butterCreamSquareSprite [index] = Game.spriteDict [Global.cityID] [BakeryKitchenManager.butterCreamSquareSpriteName [index]];
				BakeryKitchenManager.instance.mButterCreamSquareSprite [index] = Game.spriteDict [Global.cityID] [BakeryKitchenManager.mButterCreamSquareSpriteName [index]];
				BakeryKitchenManager.instance.glazeSquareSprite [index] = Game.spriteDict [Global.cityID] [BakeryKitchenManager.glazeSquareSpriteName [index]];
				BakeryKitchenManager.instance.glazeSquareCookedSprite [index] = Game.spriteDict [Global.cityID] [BakeryKitchenManager.glazeSquareCookedSpriteName [index]];
				BakeryKitchenManager.instance.mGlazeSquareSprite [index] = Game.spriteDict [Global.cityID] [BakeryKitchenManager.mGlazeSquareSpriteName [index]];
				BakeryKitchenManager.instance.mGlazeSquareCookedSprite [index] = Game.spriteDict [Global.cityID] [BakeryKitchenManager.mGlazeSquareCookedSpriteName [index]];
				BakeryKitchenManager.instance.strawberrySquareSprite [index] = Game.spriteDict [Global.cityID] [BakeryKitchenManager.strawberrySquareSpriteName [index]];
				BakeryKitchenManager.instance.pineappleSprite [index] = Game.spriteDict [Global.cityID] [BakeryKitchenManager.pineappleSpriteName [index]];
				BakeryKitchenManager.instance.roundPineappleSprite [index] = Game.spriteDict [Global.cityID] [BakeryKitchenManager.roundPineappleSpriteName [index]];
				BakeryKitchenManager.instance.cherrySprite [index] = Game.spriteDict [Global.cityID] [BakeryKitchenManager.cherrySpriteName [index]];
				BakeryKitchenManager.instance.kiwiSprite [index] = Game.spriteDict [Global.cityID] [BakeryKitchenManager.kiwiSpriteName [index]];
				BakeryKitchenManager.instance.roundKiwiSprite [index] = Game.spriteDict [Global.cityID] [BakeryKitchenManager.roundKiwiSpriteName [index]];
				BakeryKitchenManager.instance.butterCreamRoundSprite [index] = Game.spriteDict [Global.cityID] [BakeryKitchenManager.butterCreamRoundSpriteName [index]];
				BakeryKitchenManager.instance.mButterCreamRoundSprite [index] = Game.spriteDict [Global.cityID] [BakeryKitchenManager.mButterCreamRoundSpriteName [index]];
				BakeryKitchenManager.instance.glazeRoundSprite [index] = Game.spriteDict [Global.cityID] [BakeryKitchenManager.glazeRoundSpriteName [index]];
				BakeryKitchenManager.instance.glazeRoundCookedSprite [index] = Game.spriteDict [Global.cityID] [BakeryKitchenManager.glazeRoundCookedSpriteName [index]];
				BakeryKitchenManager.instance.mGlazeRoundSprite [index] = Game.spriteDict [Global.cityID] [BakeryKitchenManager.mGlazeRoundSpriteName [index]];
				BakeryKitchenManager.instance.mGlazeRoundCookedSprite [index] = Game.spriteDict [Global.cityID] [BakeryKitchenManager.mGlazeRoundCookedSpriteName [index]];
				BakeryKitchenManager.instance.strawberryRoundSprite [index] = Game.spriteDict [Global.cityID] [BakeryKitchenManager.strawberryRoundSpriteName [index]];


				string fryerFryingSpriteName = PotatoWedgesManager.instance.fryerSprite [index].fryerFryingSpriteName;
				string fryerIdleSpriteName = PotatoWedgesManager.instance.fryerSprite [index].fryerIdleSpriteName;

				PotatoWedgesManager.instance.fryerSprite[index].fryerFrying = Game.spriteDict [Global.cityID] [fryerFryingSpriteName];
				PotatoWedgesManager.instance.fryerSprite[index].fryerIdle = Game.spriteDict [Global.cityID] [fryerIdleSpriteName];

				fryerFryingSpriteName = PotatoWedgesManager.instance.appetizerUpgrade[index].spriteName;

				for (int itr = 0; itr < PotatoWedgesManager.instance.appetizerUpgrade [index].sprite.Length; itr++) 
				{
					PotatoWedgesManager.instance.appetizerUpgrade[index].sprite[itr] = Game.spriteDict [Global.cityID] [fryerFryingSpriteName];
				}

				for (int itr = 0; itr < BeverageManager.instance.colaSprites [index].spriteName.Length; itr++) 
				{
					BeverageManager.instance.colaSprites[index].sprites[itr] = Game.spriteDict [Global.cityID] [BeverageManager.instance.colaSprites[index].spriteName[itr]];
				}
			}

			for(int index = 0; index < SpecialItem2.instance.specialItem2UpgradeSprites.specialItem2Upgrade.Length; index++)
			{
				string specialItem2UpgradeSpriteName = SpecialItem2.instance.specialItem2UpgradeSprites.specialItem2Upgrade[index].spriteName;
				for (int itr = 0; itr < SpecialItem2.instance.specialItem2UpgradeSprites.specialItem2Upgrade[index].sprites.Length; itr++) 
				{
					SpecialItem2.instance.specialItem2UpgradeSprites.specialItem2Upgrade[index].sprites[itr] = Game.spriteDict [Global.cityID] [specialItem2UpgradeSpriteName];
				}
			}

			// Product upgrade 2's level picks the donut delivery sprite shown by every special
			// item renderer.
			string item2UpgradeSpriteName = BakeryKitchenManager.donutDeliverySpriteName[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel];
			for (int index = 0; index < SpecialItem2.instance.specialItem2SpriteRenderer.Length; index++) 
			{
				SpecialItem2.instance.specialItem2SpriteRenderer [index].sprite = Game.spriteDict [Global.cityID] [item2UpgradeSpriteName];
			}


			// Plate sprites are single values, assigned once after the loops.
			BakeryKitchenManager.instance.squareCakeBasePlate = Game.spriteDict [Global.cityID] [BakeryKitchenManager.squareCakeBasePlateSpriteName];
			BakeryKitchenManager.instance.mSquareCakeBasePlate = Game.spriteDict [Global.cityID] [BakeryKitchenManager.mSquareCakeBasePlateSpriteName];

			BakeryKitchenManager.instance.roundCakeBasePlate = Game.spriteDict [Global.cityID] [BakeryKitchenManager.roundCakeBasePlateSpriteName];
			BakeryKitchenManager.instance.mRoundCakeBasePlate = Game.spriteDict [Global.cityID] [BakeryKitchenManager.mRoundCakeBasePlateSpriteName];
		} 
		else if (Global.cityID == 4) 
		{
			// City 4's branch: sandwich layers in raw, cooked and burnt forms, plus the shared
			// fryer and cola arrays.
			StartCoroutine(Game.instance.ChangeSprite (Global.cityID));

			SandwichKitchenManager.instance.basePlateSprite = Game.spriteDict [Global.cityID] [SandwichKitchenManager.basePlateSpriteName];

			for (int index = 0; index < SandwichKitchenManager.cookiesDeliverySpriteName.Length; index++) 
			{
				SandwichKitchenManager.instance.cookiesDeliverySprite[index] = Game.spriteDict [Global.cityID] [SandwichKitchenManager.cookiesDeliverySpriteName[index]];
			}

			// colaDeliverySpriteName.Length sets the count for all the sandwich ingredient arrays
			// as well.
			for (int index = 0; index < SandwichKitchenManager.colaDeliverySpriteName.Length; index++) 
			{
				SandwichKitchenManager.instance.grillSprites[index] = Game.spriteDict[Global.cityID][SandwichKitchenManager.grillSpritesName[index]];
				SandwichKitchenManager.instance.soupDeliverySprite[index] = Game.spriteDict [Global.cityID] [SandwichKitchenManager.soupDeliverySpriteName[index]];
				SandwichKitchenManager.instance.colaDeliverySprite [index] = Game.spriteDict [Global.cityID] [SandwichKitchenManager.colaDeliverySpriteName [index]];
				SandwichKitchenManager.instance.breadSprites [index] = Game.spriteDict [Global.cityID] [SandwichKitchenManager.breadSpritesName [index]];
				SandwichKitchenManager.instance.breadSpritesCooked [index] = Game.spriteDict [Global.cityID] [SandwichKitchenManager.breadSpritesCookedName [index]];
				SandwichKitchenManager.instance.breadSpritesBurnt [index] = Game.spriteDict [Global.cityID] [SandwichKitchenManager.breadSpritesBurntName [index]];
				SandwichKitchenManager.instance.downBreadSprites [index] = Game.spriteDict [Global.cityID] [SandwichKitchenManager.downBreadSpritesName [index]];
				SandwichKitchenManager.instance.downBreadSpritesCooked [index] = Game.spriteDict [Global.cityID] [SandwichKitchenManager.downBreadSpritesCookedName [index]];
				SandwichKitchenManager.instance.downBreadSpritesBurnt [index] = Game.spriteDict [Global.cityID] [SandwichKitchenManager.downBreadSpritesBurntName [index]];
				SandwichKitchenManager.instance.cheeseSprites [index] = Game.spriteDict [Global.cityID] [SandwichKitchenManager.cheeseSpritesName [index]];
				SandwichKitchenManager.instance.cheeseSpritesCooked [index] = Game.spriteDict [Global.cityID] [SandwichKitchenManager.cheeseSpritesCookedName [index]];
				SandwichKitchenManager.instance.cheeseSpritesBurnt [index] = Game.spriteDict [Global.cityID] [SandwichKitchenManager.cheeseSpritesBurntName [index]];
				SandwichKitchenManager.instance.avocadoSprites [index] = Game.spriteDict [Global.cityID] [SandwichKitchenManager.avocadoSpritesName [index]];
				SandwichKitchenManager.instance.avocadoSpritesCooked [index] = Game.spriteDict [Global.cityID] [SandwichKitchenManager.avocadoSpritesCookedName [index]];
				SandwichKitchenManager.instance.avocadoSpritesBurnt [index] = Game.spriteDict [Global.cityID] [SandwichKitchenManager.avocadoSpritesBurntName [index]];
				SandwichKitchenManager.instance.tomatoSprites [index] = Game.spriteDict [Global.cityID] [SandwichKitchenManager.tomatoSpritesName [index]];
				SandwichKitchenManager.instance.tomatoSpritesCooked [index] = Game.spriteDict [Global.cityID] [SandwichKitchenManager.tomatoSpritesCookedName [index]];
				SandwichKitchenManager.instance.tomatoSpritesBurnt [index] = Game.spriteDict [Global.cityID] [SandwichKitchenManager.tomatoSpritesBurntName [index]];
				SandwichKitchenManager.instance.lettuceSprites [index] = Game.spriteDict [Global.cityID] [SandwichKitchenManager.lettuceSpritesName [index]];
				SandwichKitchenManager.instance.lettuceSpritesCooked [index] = Game.spriteDict [Global.cityID] [SandwichKitchenManager.lettuceSpritesCookedName [index]];
				SandwichKitchenManager.instance.lettuceSpritesBurnt [index] = Game.spriteDict [Global.cityID] [SandwichKitchenManager.lettuceSpritesBurntName [index]];
				SandwichKitchenManager.instance.hamSprites [index] = Game.spriteDict [Global.cityID] [SandwichKitchenManager.hamSpritesName [index]];
				SandwichKitchenManager.instance.hamSpritesCooked [index] = Game.spriteDict [Global.cityID] [SandwichKitchenManager.hamSpritesCookedName [index]];
				SandwichKitchenManager.instance.hamSpritesBurnt [index] = Game.spriteDict [Global.cityID] [SandwichKitchenManager.hamSpritesBurntName [index]];
				SandwichKitchenManager.instance.onionSprites [index] = Game.spriteDict [Global.cityID] [SandwichKitchenManager.onionSpritesName [index]];
				SandwichKitchenManager.instance.onionSpritesCooked [index] = Game.spriteDict [Global.cityID] [SandwichKitchenManager.onionSpritesCookedName [index]];
				SandwichKitchenManager.instance.onionSpritesBurnt [index] = Game.spriteDict [Global.cityID] [SandwichKitchenManager.onionSpritesBurntName [index]];


				string fryerFryingSpriteName = PotatoWedgesManager.instance.fryerSprite [index].fryerFryingSpriteName;
				string fryerIdleSpriteName = PotatoWedgesManager.instance.fryerSprite [index].fryerIdleSpriteName;

				PotatoWedgesManager.instance.fryerSprite[index].fryerFrying = Game.spriteDict [Global.cityID] [fryerFryingSpriteName];
				PotatoWedgesManager.instance.fryerSprite[index].fryerIdle = Game.spriteDict [Global.cityID] [fryerIdleSpriteName];

				fryerFryingSpriteName = PotatoWedgesManager.instance.appetizerUpgrade[index].spriteName;

				for (int itr = 0; itr < PotatoWedgesManager.instance.appetizerUpgrade [index].sprite.Length; itr++) 
				{
					PotatoWedgesManager.instance.appetizerUpgrade[index].sprite[itr] = Game.spriteDict [Global.cityID] [fryerFryingSpriteName];
				}

				for (int itr = 0; itr < BeverageManager.instance.colaSprites [index].spriteName.Length; itr++) 
				{
					BeverageManager.instance.colaSprites[index].sprites[itr] = Game.spriteDict [Global.cityID] [BeverageManager.instance.colaSprites[index].spriteName[itr]];
				}

				// The same cup shadow is assigned on every pass of the loop, so the result equals
				// a single assignment.
				SandwichKitchenManager.instance.colaCupShadow = Game.spriteDict [Global.cityID] [SandwichKitchenManager.colaCupShadowname];
			}

			for(int index = 0; index < SpecialItem2.instance.specialItem2UpgradeSprites.specialItem2Upgrade.Length; index++)
			{
				string specialItem2UpgradeSpriteName = SpecialItem2.instance.specialItem2UpgradeSprites.specialItem2Upgrade[index].spriteName;
				for (int itr = 0; itr < SpecialItem2.instance.specialItem2UpgradeSprites.specialItem2Upgrade[index].sprites.Length; itr++) 
				{
					SpecialItem2.instance.specialItem2UpgradeSprites.specialItem2Upgrade[index].sprites[itr] = Game.spriteDict [Global.cityID] [specialItem2UpgradeSpriteName];
				}
			}

			// Product upgrade 2's level picks the cookies delivery sprite for the special item
			// renderers.
			string item2UpgradeSpriteName = SandwichKitchenManager.cookiesDeliverySpriteName[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel];
			for (int index = 0; index < SpecialItem2.instance.specialItem2SpriteRenderer.Length; index++) 
			{
				SpecialItem2.instance.specialItem2SpriteRenderer [index].sprite = Game.spriteDict [Global.cityID] [item2UpgradeSpriteName];
			}
		}
		else if (Global.cityID == 5) 
		{
			// City 5's branch: pan combinations, dishes, tea and pudding, then the shared cola and
			// fryer arrays.
			StartCoroutine(Game.instance.ChangeSprite (Global.cityID));
			AsianKitchenManager.instance.shadow = Game.spriteDict [Global.cityID] [AsianKitchenManager.shadowName];
			for (int index = 0; index < AsianKitchenManager.fryingPanSpritesName.Length; index++)
			{
				AsianKitchenManager.instance.fryingPanSprites[index] = Game.spriteDict[Global.cityID][AsianKitchenManager.fryingPanSpritesName[index]];
			}

			// The inner count comes from the tofu combination's names and is also used for the
			// fish and steak combinations.
			for (int index0 = 0; index0 < AsianKitchenManager.instance.fryingPanTofuCombination.Length; index0++) 
			{
				for (int index = 0; index < AsianKitchenManager.instance.fryingPanTofuCombination[index0].spriteName.Length; index++) 
				{
						AsianKitchenManager.instance.fryingPanTofuCombination[index0].sprite[index] = Game.spriteDict[Global.cityID][AsianKitchenManager.instance.fryingPanTofuCombination[index0].spriteName[index]];
						AsianKitchenManager.instance.fryingPanFishCombination[index0].sprite[index] = Game.spriteDict[Global.cityID][AsianKitchenManager.instance.fryingPanFishCombination[index0].spriteName[index]];
						AsianKitchenManager.instance.fryingPanSteakCombination[index0].sprite[index] = Game.spriteDict[Global.cityID][AsianKitchenManager.instance.fryingPanSteakCombination[index0].spriteName[index]];
				}
			}
			// The length of the dumpling delivery array sets the count for all ten arrays in this
			// loop.
			for (int index = 0; index < AsianKitchenManager.instance.dumplingDelivarySprite.Length; index++) 
			{
				AsianKitchenManager.instance.dumplingDelivarySprite[index] = Game.spriteDict[Global.cityID][AsianKitchenManager.dumplingDelivarySpriteName[index]];
				AsianKitchenManager.instance.greenTeaDeliverySprite[index] = Game.spriteDict[Global.cityID][AsianKitchenManager.greenTeaDeliverySpriteName[index]];
				AsianKitchenManager.instance.plateSprites[index] = Game.spriteDict[Global.cityID][AsianKitchenManager.plateSpritesName[index]];
				AsianKitchenManager.instance.tofuSprites[index] = Game.spriteDict[Global.cityID][AsianKitchenManager.tofuSpritesName[index]];
				AsianKitchenManager.instance.fishSprites[index] = Game.spriteDict[Global.cityID][AsianKitchenManager.fishSpritesName[index]];
				AsianKitchenManager.instance.steakSprites[index] = Game.spriteDict[Global.cityID][AsianKitchenManager.steakSpritesName[index]];
				AsianKitchenManager.instance.teaPotSprites[index] = Game.spriteDict[Global.cityID][AsianKitchenManager.teaPotSpritesName[index]];
				AsianKitchenManager.instance.bokchoySprites[index] = Game.spriteDict[Global.cityID][AsianKitchenManager.bokchoySpritesName[index]];
				AsianKitchenManager.instance.soygravySprites[index] = Game.spriteDict[Global.cityID][AsianKitchenManager.soygravySpritesName[index]];
				AsianKitchenManager.instance.noodlesSprites[index] = Game.spriteDict[Global.cityID][AsianKitchenManager.noodlesSpritesName[index]];

			}
            for (int index = 0; index < AsianKitchenManager.instance.puddingDeliverySprite.Length; index++)
            {
                AsianKitchenManager.instance.puddingDeliverySprite[index] = Game.spriteDict[Global.cityID][AsianKitchenManager.puddingDeliverySpriteName[index]];
            }
            // The cola array's length also sets how many fryer and appetizer entries are filled.
            for (int index = 0; index < BeverageManager.instance.colaSprites.Length; index++) 
			{
				for (int itr = 0; itr < BeverageManager.instance.colaSprites [index].spriteName.Length; itr++) 
				{
					BeverageManager.instance.colaSprites [index].sprites [itr] = Game.spriteDict [Global.cityID] [BeverageManager.instance.colaSprites [index].spriteName [itr]];
				}

				string fryerFryingSpriteName = PotatoWedgesManager.instance.fryerSprite [index].fryerFryingSpriteName;
				string fryerIdleSpriteName = PotatoWedgesManager.instance.fryerSprite [index].fryerIdleSpriteName;

				PotatoWedgesManager.instance.fryerSprite[index].fryerFrying = Game.spriteDict [Global.cityID] [fryerFryingSpriteName];
				PotatoWedgesManager.instance.fryerSprite[index].fryerIdle = Game.spriteDict [Global.cityID] [fryerIdleSpriteName];

				fryerFryingSpriteName = PotatoWedgesManager.instance.appetizerUpgrade[index].spriteName;

				for (int itr = 0; itr < PotatoWedgesManager.instance.appetizerUpgrade [index].sprite.Length; itr++) 
				{
					PotatoWedgesManager.instance.appetizerUpgrade[index].sprite[itr] = Game.spriteDict [Global.cityID] [fryerFryingSpriteName];
				}
			}
			// Product upgrade 2's level picks the pudding sprite name for the special item
			// renderers.
			string item2UpgradeSpriteName = AsianKitchenManager.puddingSpriteName[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel];
			for (int index = 0; index < SpecialItem2.instance.specialItem2SpriteRenderer.Length; index++) 
			{
				SpecialItem2.instance.specialItem2SpriteRenderer [index].sprite = Game.spriteDict [Global.cityID] [item2UpgradeSpriteName];
			}

			// Runs after all sprites are in place, so the manager can switch its items to the
			// current upgrade level.
			AsianKitchenManager.instance.ChangeItemSpriteAccordingToUpgradeLevel ();
		}
		else if (Global.cityID == 7)
		{
			// In city 7 these two sprites are assigned before ChangeSprite is started, unlike the
			// other branches.
			BreakfastKitchenManager.instance.shadowGlassSprites = Game.spriteDict [Global.cityID] [BreakfastKitchenManager.instance.shadowGlassSpritesName];
			BreakfastKitchenManager.instance.storageEggSprites = Game.spriteDict [Global.cityID] [BreakfastKitchenManager.instance.storageEggSpritesName];
			StartCoroutine(Game.instance.ChangeSprite (Global.cityID));
			for (int index = 0; index < BreakfastKitchenManager.instance.fryingPanSpritesName.Length; index++)
			{
				BreakfastKitchenManager.instance.fryingPanSprites[index] = Game.spriteDict[Global.cityID][BreakfastKitchenManager.instance.fryingPanSpritesName[index]];
			}

			for (int index0 = 0; index0 < BreakfastKitchenManager.instance.fryingPanBaconCombination.Length; index0++) 
			{
				
				for (int index = 0; index < BreakfastKitchenManager.instance.fryingPanBaconCombination[index0].spriteName.Length; index++)
				{
					BreakfastKitchenManager.instance.fryingPanBaconCombination[index0].sprite[index] = Game.spriteDict[Global.cityID][BreakfastKitchenManager.instance.fryingPanBaconCombination[index0].spriteName[index]];
					BreakfastKitchenManager.instance.fryingPanEggCombination[index0].sprite[index] = Game.spriteDict[Global.cityID][BreakfastKitchenManager.instance.fryingPanEggCombination[index0].spriteName[index]];
					BreakfastKitchenManager.instance.fryingPanSausageCombination[index0].sprite[index] = Game.spriteDict[Global.cityID][BreakfastKitchenManager.instance.fryingPanSausageCombination[index0].spriteName[index]];
				}
			}

			for (int index = 0; index < BreakfastKitchenManager.instance.pancakeDelivarySpriteNames.Length; index++) 
			{
				BreakfastKitchenManager.instance.foodWarmerSprites[index] = Game.spriteDict[Global.cityID][BreakfastKitchenManager.instance.foodWarmerSpritesName[index]];
				BreakfastKitchenManager.instance.pancakeDelivarySprite[index] = Game.spriteDict [Global.cityID] [BreakfastKitchenManager.instance.pancakeDelivarySpriteNames[index]];
				BreakfastKitchenManager.instance.orangeJuiceDeliverySprite[index] = Game.spriteDict [Global.cityID] [BreakfastKitchenManager.instance.orangeJuiceDeliverySpriteNames[index]];
				BreakfastKitchenManager.instance.danishPastryDeliverySprite[index] = Game.spriteDict [Global.cityID] [BreakfastKitchenManager.instance.danishPastryDeliverySpriteNames[index]];
				BreakfastKitchenManager.instance.plateSprites[index] = Game.spriteDict [Global.cityID] [BreakfastKitchenManager.instance.plateSpritesNames[index]];
				BreakfastKitchenManager.instance.breakfastEggSprites[index] = Game.spriteDict [Global.cityID] [BreakfastKitchenManager.instance.breakfastEggSpritesNames[index]];
				BreakfastKitchenManager.instance.friedTomatoeskSprites[index] = Game.spriteDict [Global.cityID] [BreakfastKitchenManager.instance.friedTomatoesSpritesNames[index]];
				BreakfastKitchenManager.instance.toastSprites[index] = Game.spriteDict [Global.cityID] [BreakfastKitchenManager.instance.toastSpritesNames[index]];
				BreakfastKitchenManager.instance.sausageSprites[index] = Game.spriteDict [Global.cityID] [BreakfastKitchenManager.instance.sauasageSpritesNames[index]];
				BreakfastKitchenManager.instance.baconSprites[index] = Game.spriteDict [Global.cityID] [BreakfastKitchenManager.instance.baconSpritesNames[index]];
				BreakfastKitchenManager.instance.bakedBeansSprites [index] = Game.spriteDict [Global.cityID] [BreakfastKitchenManager.instance.bakedBeansSpritesNames [index]];
			}

			for (int index = 0; index < BeverageManager.instance.colaSprites.Length; index++) 
			{
				for (int itr = 0; itr < BeverageManager.instance.colaSprites [index].spriteName.Length; itr++) 
				{
					BeverageManager.instance.colaSprites [index].sprites [itr] = Game.spriteDict [Global.cityID] [BeverageManager.instance.colaSprites [index].spriteName [itr]];
				}

				string fryerFryingSpriteName = PotatoWedgesManager.instance.fryerSprite [index].fryerFryingSpriteName;
				string fryerIdleSpriteName = PotatoWedgesManager.instance.fryerSprite [index].fryerIdleSpriteName;

				PotatoWedgesManager.instance.fryerSprite[index].fryerFrying = Game.spriteDict [Global.cityID] [fryerFryingSpriteName];
				PotatoWedgesManager.instance.fryerSprite[index].fryerIdle = Game.spriteDict [Global.cityID] [fryerIdleSpriteName];

				fryerFryingSpriteName = PotatoWedgesManager.instance.appetizerUpgrade[index].spriteName;

				for (int itr = 0; itr < PotatoWedgesManager.instance.appetizerUpgrade [index].sprite.Length; itr++) 
				{
					PotatoWedgesManager.instance.appetizerUpgrade[index].sprite[itr] = Game.spriteDict [Global.cityID] [fryerFryingSpriteName];
				}
			}

			// City 7 picks the Danish pastry sprite from product upgrade 0's level, not upgrade
			// 2's.
			string item2UpgradeSpriteName = BreakfastKitchenManager.instance.danishPastryDeliverySpriteNames[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel];
			for (int index = 0; index < SpecialItem2.instance.specialItem2SpriteRenderer.Length; index++) 
			{
				SpecialItem2.instance.specialItem2SpriteRenderer [index].sprite = Game.spriteDict [Global.cityID] [item2UpgradeSpriteName];
			}

			// As in city 5, the final call switches the items to the current upgrade level once
			// the arrays are filled.
			BreakfastKitchenManager.instance.ChangeItemSpriteAccordingToUpgradeLevel ();
		} 
		else if (Global.cityID == 8) 
		{
			// City 8's branch: waffle toppings, syrups, storage and the waffle maker's sprites.
			StartCoroutine(Game.instance.ChangeSprite (Global.cityID));
			// The red velvet delivery array's length sets the count for all the waffle and
			// WaffleMaker arrays in this loop.
			for (int index = 0; index < WaffleKitchenManager.instance.redVelvetChocolateDeliverySprite.Length; index++) 
			{
				WaffleKitchenManager.instance.redVelvetChocolateDeliverySprite[index] = Game.spriteDict [Global.cityID] [WaffleKitchenManager.redVelvetChocolateDeliverySpriteName[index]];
				WaffleKitchenManager.instance.cupCakeDeliverySprite[index] = Game.spriteDict [Global.cityID] [WaffleKitchenManager.cupCakeDeliverySpriteName[index]];
				WaffleKitchenManager.instance.vanilaDeliverySprite[index] = Game.spriteDict [Global.cityID] [WaffleKitchenManager.vanilaDeliverySpriteName[index]];
				WaffleKitchenManager.instance.chocolateDeliverySprite[index] = Game.spriteDict [Global.cityID] [WaffleKitchenManager.chocolateDeliverySpriteName[index]];
				WaffleKitchenManager.instance.plateSprites[index] = Game.spriteDict [Global.cityID] [WaffleKitchenManager.plateSpritesName[index]];
				WaffleKitchenManager.instance.strawberrySprite[index] = Game.spriteDict [Global.cityID] [WaffleKitchenManager.strawberrySpriteName[index]];
				WaffleKitchenManager.instance.strawberryOverPlateSprite[index] = Game.spriteDict [Global.cityID] [WaffleKitchenManager.strawberryOverPlateSpriteName[index]];
				WaffleKitchenManager.instance.bananaSprite[index] = Game.spriteDict [Global.cityID] [WaffleKitchenManager.bananaSpriteName[index]];
				WaffleKitchenManager.instance.bananaOverPlateSprite[index] = Game.spriteDict [Global.cityID] [WaffleKitchenManager.bananaOverPlateSpriteName[index]];
				WaffleKitchenManager.instance.blackberrySprite[index] = Game.spriteDict [Global.cityID] [WaffleKitchenManager.blackberrySpriteName[index]];
				WaffleKitchenManager.instance.blackberryOverPlateSprite[index] = Game.spriteDict [Global.cityID] [WaffleKitchenManager.blackberryOverPlateSpriteName[index]];
				WaffleKitchenManager.instance.icecreamSprite[index] = Game.spriteDict [Global.cityID] [WaffleKitchenManager.icecreamSpriteName[index]];
				WaffleKitchenManager.instance.strawberrySyrupSpriteOnWaffle[index] = Game.spriteDict [Global.cityID] [WaffleKitchenManager.strawberrySyrupSpriteOnWaffleName[index]];
				WaffleKitchenManager.instance.strawberrySyrupSpriteOnIcecream[index] = Game.spriteDict [Global.cityID] [WaffleKitchenManager.strawberrySyrupSpriteOnIcecreamName[index]];
				WaffleKitchenManager.instance.strawberrySyrupPickerSprite[index] = Game.spriteDict [Global.cityID] [WaffleKitchenManager.strawberrySyrupPickerSpriteName[index]];
				WaffleKitchenManager.instance.blueberrySyrupSpriteOnWaffle[index] = Game.spriteDict [Global.cityID] [WaffleKitchenManager.blueberrySyrupSpriteOnWaffleName[index]];
				WaffleKitchenManager.instance.blueberrySyrupSpriteOnIcecream[index] = Game.spriteDict [Global.cityID] [WaffleKitchenManager.blueberrySyrupSpriteOnIcecreamName[index]];
				WaffleKitchenManager.instance.blueberrySyrupPickerSprite[index] = Game.spriteDict [Global.cityID] [WaffleKitchenManager.blueberrySyrupPickerSpriteName[index]];
				WaffleKitchenManager.instance.chocolateSyrupSpriteOnWaffle[index] = Game.spriteDict [Global.cityID] [WaffleKitchenManager.chocolateSyrupSpriteOnWaffleName[index]];
				WaffleKitchenManager.instance.chocolateSyrupSpriteOniceceam[index] = Game.spriteDict [Global.cityID] [WaffleKitchenManager.chocolateSyrupSpriteOniceceamName[index]];
				WaffleKitchenManager.instance.chocolateSyrupPickerSprite[index] = Game.spriteDict [Global.cityID] [WaffleKitchenManager.chocolateSyrupPickerSpriteName[index]];
				WaffleKitchenManager.instance.mappleSyrupSpriteOnWaffle[index] = Game.spriteDict [Global.cityID] [WaffleKitchenManager.mappleSyrupSpriteOnWaffleName[index]];
				WaffleKitchenManager.instance.mappleSyrupSpriteOnIcecream[index] = Game.spriteDict [Global.cityID] [WaffleKitchenManager.mappleSyrupSpriteOnIcecreamName[index]];
				WaffleKitchenManager.instance.mappleSyrupPickerSprite[index] = Game.spriteDict [Global.cityID] [WaffleKitchenManager.mappleSyrupPickerSpriteName[index]];
				WaffleKitchenManager.instance.storageTopSprite[index] = Game.spriteDict [Global.cityID] [WaffleKitchenManager.storageTopSpriteName[index]];
				WaffleKitchenManager.instance.storageBaseSprite[index] = Game.spriteDict [Global.cityID] [WaffleKitchenManager.storageBaseSpriteName[index]];
				WaffleMaker.instance.waffleOpenSprite[index] = Game.spriteDict [Global.cityID] [WaffleMaker.waffleOpenSpriteName[index]];
				WaffleMaker.instance.waffleCloseSprite[index] = Game.spriteDict [Global.cityID] [WaffleMaker.waffleCloseSpriteName[index]];
				WaffleMaker.instance.waffleBaseSprite[index] = Game.spriteDict [Global.cityID] [WaffleMaker.waffleBaseSpriteName[index]];
				WaffleMaker.instance.wafflesOverSlabSprite[index] = Game.spriteDict [Global.cityID] [WaffleMaker.wafflesOverSlabSpriteName[index]];
				WaffleMaker.instance.wafflesOverM_PlateSprite[index] = Game.spriteDict [Global.cityID] [WaffleMaker.cwafflesOverM_PlateSpriteName[index]];
			}
			// Single shadow sprites, assigned once outside the loop.
			WaffleKitchenManager.instance.wafflecupcakeShadow = Game.spriteDict [Global.cityID] [WaffleKitchenManager.cupcakeShadow];
			WaffleKitchenManager.instance.wafflegalassShade = Game.spriteDict [Global.cityID] [WaffleKitchenManager.galassShade];
			for (int index = 0; index < BeverageManager.instance.colaSprites.Length; index++) 
			{
				for (int itr = 0; itr < BeverageManager.instance.colaSprites [index].spriteName.Length; itr++) 
				{
					BeverageManager.instance.colaSprites [index].sprites [itr] = Game.spriteDict [Global.cityID] [BeverageManager.instance.colaSprites [index].spriteName [itr]];
				}
			}
			// City 8 picks the cupcake delivery sprite from product upgrade 3's level.
			string item2UpgradeSpriteName = WaffleKitchenManager.cupCakeDeliverySpriteName[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[3].upgradeLevel];
			for (int index = 0; index < SpecialItem2.instance.specialItem2SpriteRenderer.Length; index++) 
			{
				SpecialItem2.instance.specialItem2SpriteRenderer [index].sprite = Game.spriteDict [Global.cityID] [item2UpgradeSpriteName];
			}
		} 
		else if (Global.cityID == 9) 
		{
			// City 9's branch: candy floss, ice cream makers, flavours, toppings and smoothies.
			StartCoroutine(Game.instance.ChangeSprite (Global.cityID));
			IcecreamKitchenManager.instance.flossOnConeSprite = Game.spriteDict [Global.cityID] [IcecreamKitchenManager.flossOnConeSpriteName];
			IcecreamKitchenManager.instance.candyFlossmakerAutocooker = Game.spriteDict [Global.cityID] [IcecreamKitchenManager.candyFlossmakerAutocookerName];
			// The cake pop delivery array's length sets the count for every array in this loop.
			for (int index = 0; index < IcecreamKitchenManager.instance.cakepopDeliverySprite.Length; index++) 
			{
				IcecreamKitchenManager.instance.candyFlossMakerSprite[index] = Game.spriteDict [Global.cityID] [IcecreamKitchenManager.candyFlossMakerSpriteName[index]];
				IcecreamKitchenManager.instance.candyFlossConeSprite[index] = Game.spriteDict [Global.cityID] [IcecreamKitchenManager.candyFlossConeSpriteName[index]];
				IcecreamKitchenManager.instance.IcecreamMakerTwoUnlockUpgradeSprite[index] = Game.spriteDict [Global.cityID] [IcecreamKitchenManager.IcecreamMakerTwoUnlockUpgradeSpriteName[index]];
				IcecreamKitchenManager.instance.IcecreamMakerThreeUnlockUpgradeSprite[index] = Game.spriteDict [Global.cityID] [IcecreamKitchenManager.IcecreamMakerThreeUnlockUpgradeSpriteName[index]];
				IcecreamKitchenManager.instance.IcecreamMakerFourUnlockUpgradeSprite[index] = Game.spriteDict [Global.cityID] [IcecreamKitchenManager.IcecreamMakerFourUnlockUpgradeSpriteName[index]];
				IcecreamKitchenManager.instance.overflowIcecreamSprites[index] = Game.spriteDict [Global.cityID] [IcecreamKitchenManager.overflowIcecreamSpriteName[index]];
				IcecreamKitchenManager.instance.lavenderIcecreamSprite[index] = Game.spriteDict [Global.cityID] [IcecreamKitchenManager.lavenderIcecreamSpriteName[index]];
				IcecreamKitchenManager.instance.raspberryIcecreamSprite[index] = Game.spriteDict [Global.cityID] [IcecreamKitchenManager.raspberryIcecreamSpriteName[index]];
				IcecreamKitchenManager.instance.matchaIcecreamSprite[index] = Game.spriteDict [Global.cityID] [IcecreamKitchenManager.matchaIcecreamSpriteName[index]];
				IcecreamKitchenManager.instance.caramelIcecreamSprite[index] = Game.spriteDict [Global.cityID] [IcecreamKitchenManager.caramelIcecreamSpriteName[index]];
				IcecreamKitchenManager.instance.sourPatchSprite[index] = Game.spriteDict [Global.cityID] [IcecreamKitchenManager.sourPatchSpriteName[index]];
				IcecreamKitchenManager.instance.toffeePopcornSprite[index] = Game.spriteDict [Global.cityID] [IcecreamKitchenManager.toffeePopcornSpriteName[index]];
				IcecreamKitchenManager.instance.waferCigarSprite[index] = Game.spriteDict [Global.cityID] [IcecreamKitchenManager.waferCigarSpriteName[index]];
				IcecreamKitchenManager.instance.crystalizedFlowerSprite[index] = Game.spriteDict [Global.cityID] [IcecreamKitchenManager.crystalizedFlowerSpriteName[index]];
				IcecreamKitchenManager.instance.chocotaleCandySprite[index] = Game.spriteDict [Global.cityID] [IcecreamKitchenManager.chocotaleCandySpriteName[index]];
				IcecreamKitchenManager.instance.spearmintSmoothieSprite[index] = Game.spriteDict [Global.cityID] [IcecreamKitchenManager.spearmintSmoothieSpriteName[index]];
				IcecreamKitchenManager.instance.forestBerrySmoothieSprite[index] = Game.spriteDict [Global.cityID] [IcecreamKitchenManager.forestBerrySmoothieSpriteName[index]];
				IcecreamKitchenManager.instance.roseSmoothieSprite[index] = Game.spriteDict [Global.cityID] [IcecreamKitchenManager.roseSmoothieSpriteName[index]];
				IcecreamKitchenManager.instance.cakepopDeliverySprite[index] = Game.spriteDict [Global.cityID] [IcecreamKitchenManager.cakepopDeliverySpriteName[index]];
			}
			// The smoothie dispenser sprites are filled in a loop of their own length.
			for (int index = 0; index < IcecreamKitchenManager.instance.smoothiDispneser.Length; index++) 
			{
				IcecreamKitchenManager.instance.smoothiDispneser[index] = Game.spriteDict [Global.cityID] [IcecreamKitchenManager.smoothiDispneserName[index]];
			}

			for (int index = 0; index < BeverageManager.instance.colaSprites.Length; index++) 
			{
				for (int itr = 0; itr < BeverageManager.instance.colaSprites [index].spriteName.Length; itr++) 
				{
					BeverageManager.instance.colaSprites [index].sprites [itr] = Game.spriteDict [Global.cityID] [BeverageManager.instance.colaSprites [index].spriteName [itr]];
				}
			}
			// City 9 picks the cake pop sprite from product upgrade 3's level.
			string item2UpgradeSpriteName = IcecreamKitchenManager.cakepopDeliverySpriteName[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[3].upgradeLevel];
			for (int index = 0; index < SpecialItem2.instance.specialItem2SpriteRenderer.Length; index++) 
			{
				SpecialItem2.instance.specialItem2SpriteRenderer [index].sprite = Game.spriteDict [Global.cityID] [item2UpgradeSpriteName];
			}
		} 
		else if (Global.cityID == 10) 
		{
			// The pretzel oven object is activated before its sprites are assigned, and only when
			// the pretzel is unlocked.
			if(Global.BubbleTeaPretzelUnlock != 0)
			{
				BubbleTeaKitchenManager.instance.pretzelOvenMaker.SetActive(true);
			}
			// City 10's branch: juice and tea flavours, cups, the juice maker, the pretzel oven
			// and the boba steamer.
			StartCoroutine(Game.instance.ChangeSprite (Global.cityID));
			for (int index = 0; index < BubbleTeaKitchenManager.instance.blueberry_BlackberryJuiceSprite.Length; index++) 
			{
				BubbleTeaKitchenManager.instance.blueberry_BlackberryJuiceSprite[index] = Game.spriteDict [Global.cityID] [BubbleTeaKitchenManager.instance.blueberry_BlackberryJuiceSpriteName[index]];
				BubbleTeaKitchenManager.instance.coconut_VanilaSpriteJuiceSprite[index] = Game.spriteDict [Global.cityID] [BubbleTeaKitchenManager.instance.coconut_VanilaSpriteJuiceSpriteName[index]];
				BubbleTeaKitchenManager.instance.strawberry_RaspberrySpriteJuiceSprite[index] = Game.spriteDict [Global.cityID] [BubbleTeaKitchenManager.instance.strawberry_RaspberrySpriteJuiceSpriteName[index]];
				BubbleTeaKitchenManager.instance.taro_LavenderSpriteJuiceSprite[index] = Game.spriteDict [Global.cityID] [BubbleTeaKitchenManager.instance.taro_LavenderSpriteJuiceSpriteName[index]];
				BubbleTeaKitchenManager.instance.lime_MatchaSpriteJuiceSprite[index] = Game.spriteDict [Global.cityID] [BubbleTeaKitchenManager.instance.lime_MatchaSpriteJuiceSpriteName[index]];
				BubbleTeaKitchenManager.instance.mango_PassionFruitSpriteJuiceSprite[index] = Game.spriteDict [Global.cityID] [BubbleTeaKitchenManager.instance.mango_PassionFruitSpriteJuiceSpriteName[index]];
				BubbleTeaKitchenManager.instance.blueberry_BlackberryTeaSprite[index] = Game.spriteDict [Global.cityID] [BubbleTeaKitchenManager.instance.blueberry_BlackberryTeaSpriteName[index]];
				BubbleTeaKitchenManager.instance.coconut_VanilaSpriteTeaSprite[index] = Game.spriteDict [Global.cityID] [BubbleTeaKitchenManager.instance.coconut_VanilaSpriteTeaSpriteName[index]];
				BubbleTeaKitchenManager.instance.strawberry_RaspberrySpriteTeaSprite[index] = Game.spriteDict [Global.cityID] [BubbleTeaKitchenManager.instance.strawberry_RaspberrySpriteTeaSpriteName[index]];
				BubbleTeaKitchenManager.instance.taro_LavenderSpriteTeaSprite[index] = Game.spriteDict [Global.cityID] [BubbleTeaKitchenManager.instance.taro_LavenderSpriteTeaSpriteName[index]];
				BubbleTeaKitchenManager.instance.lime_MatchaSpriteTeaSprite[index] = Game.spriteDict [Global.cityID] [BubbleTeaKitchenManager.instance.lime_MatchaSpriteTeaSpriteName[index]];
				BubbleTeaKitchenManager.instance.mango_PassionFruitSpriteTeaSprite[index] = Game.spriteDict [Global.cityID] [BubbleTeaKitchenManager.instance.mango_PassionFruitSpriteTeaSpriteName[index]];
				BubbleTeaKitchenManager.instance.bobaWithTeaSprite[index] = Game.spriteDict [Global.cityID] [BubbleTeaKitchenManager.instance.bobaWithTeaSpriteName[index]];
				BubbleTeaKitchenManager.instance.whippedCreamWithTeaSprite[index] = Game.spriteDict [Global.cityID] [BubbleTeaKitchenManager.instance.whippedCreamWithTeaSpriteName[index]];
				BubbleTeaKitchenManager.instance.fruitgarnishWithTeaSprite[index] = Game.spriteDict [Global.cityID] [BubbleTeaKitchenManager.instance.fruitgarnishWithTeaSpriteName[index]];
				BubbleTeaKitchenManager.instance.cupsDeliverSprite[index] = Game.spriteDict [Global.cityID] [BubbleTeaKitchenManager.instance.cupsDeliverSpriteName[index]];
				BubbleTeaKitchenManager.instance.balloonDeliverSprite[index] = Game.spriteDict [Global.cityID] [BubbleTeaKitchenManager.instance.balloonDeliverSpriteName[index]];
				BubbleTeaKitchenManager.instance.lolipopDeliverySprite[index] = Game.spriteDict [Global.cityID] [BubbleTeaKitchenManager.instance.lolipopDeliverySpriteName[index]];
				BubbleTeaKitchenManager.instance.popcornDeliverySprite[index] = Game.spriteDict [Global.cityID] [BubbleTeaKitchenManager.instance.popcornDeliverySpriteName[index]];
				BubbleTeaKitchenManager.instance.glassEmptySprite[index] = Game.spriteDict [Global.cityID] [BubbleTeaKitchenManager.instance.glassEmptySpriteName[index]];
				BubbleTeaKitchenManager.instance.glassfilledSprite[index] = Game.spriteDict [Global.cityID] [BubbleTeaKitchenManager.instance.glassfilledSpriteName[index]];
				JuiceMaker.instance.juicemakerbaseSprite[index] = Game.spriteDict [Global.cityID] [JuiceMaker.instance.juicemakerbaseSpriteName[index]];
				JuiceMaker.instance.juicemakerEmptySprite[index] = Game.spriteDict [Global.cityID] [JuiceMaker.instance.juicemakerEmptySpriteName[index]];
				JuiceMaker.instance.juicemakerFillSprite[index] = Game.spriteDict [Global.cityID] [JuiceMaker.instance.juicemakerFillSpriteName[index]];
				
				// PretzelOvenMaker.instance is null-checked, since the oven object may not be
				// active.
				if (PretzelOvenMaker.instance != null)
				{
					PretzelOvenMaker.instance.pretzelSprite[index] = Game.spriteDict [Global.cityID] [PretzelOvenMaker.instance.pretzelSpriteName[index]];
				}
				// BobaSteamer.instance is not null-checked, unlike the pretzel oven.
				BobaSteamer.instance.bobaSteamerSprite[index] = Game.spriteDict [Global.cityID] [BobaSteamer.instance.bobaSteamerSpriteName[index]];
				BobaSteamer.instance.bobaSteamerSwitchOFFSprite[index] = Game.spriteDict [Global.cityID] [BobaSteamer.instance.bobaSteamerSwitchOFFSpriteName[index]];
			}
			// Single steamer and picker sprites, assigned once after the loop.
			BobaSteamer.instance.autoCookerbobaSteamerSprite = Game.spriteDict [Global.cityID] [BobaSteamer.instance.autoCookerbobaSteamerSpriteName];
			BobaSteamer.instance.bobaPicker = Game.spriteDict [Global.cityID] [BobaSteamer.instance.bobaPickerName];
			for (int index = 0; index < BubbleTeaKitchenManager.instance.fortuneCakeDeliverySprite.Length; index++) 
			{
				BubbleTeaKitchenManager.instance.fortuneCakeDeliverySprite[index] = Game.spriteDict [Global.cityID] [BubbleTeaKitchenManager.instance.fortuneCakeDeliverySpriteName[index]];
			}
			// City 10 picks the fortune cake sprite from product upgrade 5's level.
			string item2UpgradeSpriteName = BubbleTeaKitchenManager.instance.fortuneCakeDeliverySpriteName[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[5].upgradeLevel];
			for (int index = 0; index < SpecialItem2.instance.specialItem2SpriteRenderer.Length; index++) 
			{
				SpecialItem2.instance.specialItem2SpriteRenderer [index].sprite = Game.spriteDict [Global.cityID] [item2UpgradeSpriteName];
			}
		}
		else if (Global.cityID == 11)
		{
			
			// City 11's branch: pan, sauces, cod, crumpets, chips, beer batter and shadows.
			StartCoroutine(Game.instance.ChangeSprite (Global.cityID));
			// The frying pan array's length sets the count for the CrumpetPanmaker and
			// HandCutChipsFryer arrays as well.
			for (int index = 0; index < FishAndChipsKitchenManager.instance.fryingPanSprites.Length; index++) 
			{
				FishAndChipsKitchenManager.instance.fryingPanSprites[index] = Game.spriteDict [Global.cityID] [FishAndChipsKitchenManager.fryingPanSpritesName[index]];
				FishAndChipsKitchenManager.instance.ketchupDeliverySprite[index] = Game.spriteDict [Global.cityID] [FishAndChipsKitchenManager.ketchupDeliverySpriteName[index]];
				FishAndChipsKitchenManager.instance.codCookedSprites[index] = Game.spriteDict[Global.cityID][FishAndChipsKitchenManager.codCookedSpritesName[index]];
				FishAndChipsKitchenManager.instance.plateSprites[index] = Game.spriteDict [Global.cityID] [FishAndChipsKitchenManager.plateSpritesName[index]];
				FishAndChipsKitchenManager.instance.mustaredDeliverySprites[index] = Game.spriteDict [Global.cityID] [FishAndChipsKitchenManager.mustaredDeliverySpritesName[index]];
				FishAndChipsKitchenManager.instance.mushyBeansDeliverySprites[index] = Game.spriteDict [Global.cityID] [FishAndChipsKitchenManager.mushyBeansDeliverySpritesName[index]];
				FishAndChipsKitchenManager.instance.ciderDeliverySprites[index] = Game.spriteDict [Global.cityID] [FishAndChipsKitchenManager.ciderDeliverySpritesName[index]];
				FishAndChipsKitchenManager.instance.ketchupSprite[index] = Game.spriteDict [Global.cityID] [FishAndChipsKitchenManager.ketchupSpriteName[index]];
				FishAndChipsKitchenManager.instance.mustaredSprites[index] = Game.spriteDict [Global.cityID] [FishAndChipsKitchenManager.mustaredSpritesName[index]];
				CrumpetPanmaker.instance.crumpetPanSprite[index] = Game.spriteDict [Global.cityID] [CrumpetPanmaker.crumpetPanSpriteName[index]];
				CrumpetPanmaker.instance.crumpetSprite[index] = Game.spriteDict [Global.cityID] [CrumpetPanmaker.crumpetSpriteName[index]];
				HandCutChipsFryer.instance.handCutChipsSprite[index] = Game.spriteDict [Global.cityID] [HandCutChipsFryer.handCutChipsSpriteName[index]];
				HandCutChipsFryer.instance.deepFryerOffSprite[index] = Game.spriteDict [Global.cityID] [HandCutChipsFryer.deepFryerOffSpriteName[index]];
				HandCutChipsFryer.instance.deepFryerOnSprite[index] = Game.spriteDict [Global.cityID] [HandCutChipsFryer.deepFryerOnSpriteName[index]];
			}

			for (int index = 0; index < BeverageManager.instance.colaSprites.Length; index++) 
			{
				for (int itr = 0; itr < BeverageManager.instance.colaSprites [index].spriteName.Length; itr++) 
				{
					BeverageManager.instance.colaSprites [index].sprites [itr] = Game.spriteDict [Global.cityID] [BeverageManager.instance.colaSprites [index].spriteName [itr]];
				}
			}

			// Product upgrade 2's level picks the cherry tart sprite name, which is also reused
			// below.
			string item2UpgradeSpriteName = FishAndChipsKitchenManager.cherryTratDeliverySpriteName[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel];
			for (int index = 0; index < SpecialItem2.instance.specialItem2SpriteRenderer.Length; index++) 
			{
				SpecialItem2.instance.specialItem2SpriteRenderer [index].sprite = Game.spriteDict [Global.cityID] [item2UpgradeSpriteName];
			}

			// Every cherry tart delivery slot gets the same sprite, the one for the current
			// upgrade level.
			for (int index = 0; index < FishAndChipsKitchenManager.instance.cherryTratDeliverySprite.Length; index++) 
			{
				FishAndChipsKitchenManager.instance.cherryTratDeliverySprite[index] = Game.spriteDict [Global.cityID] [item2UpgradeSpriteName];
			}

			// Each beer batter entry fills two arrays: the plain batter sprites and those with
			// cod.
			for (int index1 = 0; index1 < FishAndChipsKitchenManager.instance.beerbatter.Length; index1++) 
			{
				for (int index = 0; index < FishAndChipsKitchenManager.instance.beerbatter[index1].beerbatterSprite.Length; index++)
				{
					FishAndChipsKitchenManager.instance.beerbatter[index1].beerbatterSprite [index] = Game.spriteDict [Global.cityID] [FishAndChipsKitchenManager.instance.beerbatter [index1].beerbatterSpriteName [index]];
				}

				for (int index = 0; index < FishAndChipsKitchenManager.instance.beerbatter[index1].beerbatterSpriteWithCod.Length;index++)
				{
					FishAndChipsKitchenManager.instance.beerbatter[index1].beerbatterSpriteWithCod [index] = Game.spriteDict [Global.cityID] [FishAndChipsKitchenManager.instance.beerbatter [index1].beerbatterSpriteWithCodName [index]];
				}

			}
			// Single shadow sprites, assigned once.
			FishAndChipsKitchenManager.instance.crumpetShadow = Game.spriteDict [Global.cityID] [FishAndChipsKitchenManager.crumpetShadowName];
			FishAndChipsKitchenManager.instance.ciderShadow = Game.spriteDict [Global.cityID] [FishAndChipsKitchenManager.ciderShadowName];
			FishAndChipsKitchenManager.instance.CodOnPlateShadow = Game.spriteDict [Global.cityID] [FishAndChipsKitchenManager.codOnPlateShadowName];
			FishAndChipsKitchenManager.instance.ciderShadowCallout = Game.spriteDict [Global.cityID] [FishAndChipsKitchenManager.ciderShadowNameCallout];
			FishAndChipsKitchenManager.instance.cherryTartShadow = Game.spriteDict [Global.cityID] [FishAndChipsKitchenManager.cherryTartShadowName];
			for (int index0 = 0; index0 < FishAndChipsKitchenManager.instance.fryingPanCodCombination.Length; index0++) 
			{
				for (int index = 0; index < FishAndChipsKitchenManager.instance.fryingPanCodCombination[index0].sprite.Length; index++) 
				{
					FishAndChipsKitchenManager.instance.fryingPanCodCombination[index0].sprite[index] = Game.spriteDict[Global.cityID][FishAndChipsKitchenManager.instance.fryingPanCodCombination[index0].spriteName[index]];
				}
			}
		}
		else if (Global.cityID == 12)
		{
			
			// City 12's branch: dishes, sauces, sausages, fondue and the black forest cake
			// renderers.
			StartCoroutine(Game.instance.ChangeSprite (Global.cityID));
			AlpineKitchenManager.instance.potatoSkinsPlateSprite = Game.spriteDict [Global.cityID] [AlpineKitchenManager.potatoSkinsPlateSpriteName];
			AlpineKitchenManager.instance.fonduePlateSprite = Game.spriteDict[Global.cityID][AlpineKitchenManager.fonduePlateSpriteName];
			// The plate array's length sets the count for the more than thirty per-index arrays in
			// this loop.
			for (int index = 0; index < AlpineKitchenManager.instance.plateSprites.Length; index++)
			{
				
				AlpineKitchenManager.instance.plateSprites[index] = Game.spriteDict[Global.cityID][AlpineKitchenManager.plateSpritesName[index]];
				AlpineKitchenManager.instance.potatoDeliverySprites[index] = Game.spriteDict [Global.cityID] [AlpineKitchenManager.potatoDeliverySpritesName[index]];
				AlpineKitchenManager.instance.fryingPanSprites[index] = Game.spriteDict [Global.cityID] [AlpineKitchenManager.fryingPanSpritesName[index]];
				AlpineKitchenManager.instance.pretzelBunTopDeliverySprite[index] = Game.spriteDict [Global.cityID] [AlpineKitchenManager.pretzelBunTopDeliverySpriteName[index]];
				AlpineKitchenManager.instance.pretzelBunBottomDeliverySprite[index] = Game.spriteDict [Global.cityID] [AlpineKitchenManager.pretzelBunBottomDeliverySpriteName[index]];
				AlpineKitchenManager.instance.rostiDeliverySprite[index] = Game.spriteDict [Global.cityID] [AlpineKitchenManager.rostiDeliverySpriteName[index]];
				AlpineKitchenManager.instance.ketchupDeliverySprite[index] = Game.spriteDict [Global.cityID] [AlpineKitchenManager.ketchupDeliverySpriteName[index]];
				AlpineKitchenManager.instance.mustardSauceDeliverySprite[index] = Game.spriteDict [Global.cityID] [AlpineKitchenManager.mustardSauceDeliverySpriteName[index]];
				AlpineKitchenManager.instance.currySauceDeliverySprite[index] = Game.spriteDict [Global.cityID] [AlpineKitchenManager.currySauceDeliverySpriteName[index]];
				AlpineKitchenManager.instance.ketchupOnTraySprite[index] = Game.spriteDict [Global.cityID] [AlpineKitchenManager.ketchupOnTraySpriteName[index]];
				AlpineKitchenManager.instance.mustardSauceOnTraySprite[index] = Game.spriteDict [Global.cityID] [AlpineKitchenManager.mustardSauceOnTraySpriteName[index]];
				AlpineKitchenManager.instance.currySauceOnTraySprite[index] = Game.spriteDict [Global.cityID] [AlpineKitchenManager.currySauceOnTraySpriteName[index]];
				AlpineKitchenManager.instance.sauerkrautDeliverySprite[index] = Game.spriteDict [Global.cityID] [AlpineKitchenManager.sauerkrautDeliverySpriteName[index]];
				AlpineKitchenManager.instance.sauerkrautSpoonDeliverySprite[index] = Game.spriteDict [Global.cityID] [AlpineKitchenManager.sauerkrautSpoonDeliverySpriteName[index]];
				AlpineKitchenManager.instance.susageDeliverySprite[index] = Game.spriteDict [Global.cityID] [AlpineKitchenManager.susageDeliverySpriteName[index]];
				AlpineKitchenManager.instance.chocolateFondueDeliverySprite[index] = Game.spriteDict [Global.cityID] [AlpineKitchenManager.chocolateFondueDeliverySpriteName[index]];
				AlpineKitchenManager.instance.rostiPanSprites[index] = Game.spriteDict [Global.cityID] [AlpineKitchenManager.rostiPanSpritesName[index]];
				AlpineKitchenManager.instance.sausageRawSprite[index] = Game.spriteDict [Global.cityID] [AlpineKitchenManager.sausageRawSpriteName[index]];
				AlpineKitchenManager.instance.sausagePanSprite[index] = Game.spriteDict [Global.cityID] [AlpineKitchenManager.sausagePanSpriteName[index]];
				AlpineKitchenManager.instance.sausageMakerSprite[index] = Game.spriteDict [Global.cityID] [AlpineKitchenManager.sausageMakerSpriteName[index]];
				AlpineKitchenManager.instance.tableTopSprite[index] = Game.spriteDict [Global.cityID] [AlpineKitchenManager.tableTopSpriteName[index]];
				AlpineKitchenManager.instance.plateStackSprite[index] = Game.spriteDict [Global.cityID] [AlpineKitchenManager.plateStackSpriteName[index]];
				AlpineKitchenManager.instance.rostiPanSprite[index] = Game.spriteDict [Global.cityID] [AlpineKitchenManager.rostiPanSpriteName[index]];
				AlpineKitchenManager.instance.sausageSprite[index] = Game.spriteDict [Global.cityID] [AlpineKitchenManager.sausageSpriteName[index]];
				AlpineKitchenManager.instance.pretzelBunTopSprite[index] = Game.spriteDict [Global.cityID] [AlpineKitchenManager.pretzelBunTopSpriteName[index]];
				AlpineKitchenManager.instance.pretzelBunBottomSprite[index] = Game.spriteDict [Global.cityID] [AlpineKitchenManager.pretzelBunBottomSpriteName[index]];
				AlpineKitchenManager.instance.potatoSkinsSprite[index] = Game.spriteDict [Global.cityID] [AlpineKitchenManager.potatoSkinsSpriteName[index]];
				AlpineKitchenManager.instance.ketchupSprite[index] = Game.spriteDict [Global.cityID] [AlpineKitchenManager.ketchupSpriteName[index]];
				AlpineKitchenManager.instance.schorleSprite[index] = Game.spriteDict [Global.cityID] [AlpineKitchenManager.schorleSpriteName[index]];
				AlpineKitchenManager.instance.mustardSprite[index] = Game.spriteDict [Global.cityID] [AlpineKitchenManager.mustardSpriteName[index]];
				AlpineKitchenManager.instance.sauerkrautSprite[index] = Game.spriteDict [Global.cityID] [AlpineKitchenManager.sauerkrautSpriteName[index]];
				AlpineKitchenManager.instance.rostiSprite[index] = Game.spriteDict [Global.cityID] [AlpineKitchenManager.rostiSpriteName[index]];
				AlpineKitchenManager.instance.cheeseSprite[index] = Game.spriteDict [Global.cityID] [AlpineKitchenManager.cheeseSpriteName[index]];
				AlpineKitchenManager.instance.cheeseDeliverySprite[index] = Game.spriteDict [Global.cityID] [AlpineKitchenManager.cheeseDeliverySpriteName[index]];
				AlpineKitchenManager.instance.currySauceSprite[index] = Game.spriteDict [Global.cityID] [AlpineKitchenManager.currySauceSpriteName[index]];
				AlpineKitchenManager.instance.fondueSprite[index] = Game.spriteDict [Global.cityID] [AlpineKitchenManager.fondueSpriteName[index]];



				// This loop is nested inside the plate loop, so the renderers are set again on
				// each outer pass with the same result.
				for (int index1 = 0; index1 < SpecialItem2.instance.specialItem2SpriteRenderer.Length; index1++) 
				{
					// The renderer index is appended to the name: at upgrade level 1, renderer 2
					// uses blackForestCakeSpriteName[1] followed by "2".
					string item2UpgradeSpriteName = AlpineKitchenManager.blackForestCakeSpriteName[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel];
					item2UpgradeSpriteName += index1;
					SpecialItem2.instance.specialItem2SpriteRenderer [index1].sprite = Game.spriteDict [Global.cityID] [item2UpgradeSpriteName];
				}
			}

			// Fixed count of three black forest delivery sprites.
			for (int index = 0; index < 3; index++) 
			{
				AlpineKitchenManager.instance.blackForestDeliverySprite[index] = Game.spriteDict [Global.cityID] [AlpineKitchenManager.blackForestDeliverySpriteName[index]];
			}

			// Each sausage and rosti pan combination fills its sprite array from its own names.
			for (int index0 = 0; index0 < AlpineKitchenManager.instance.fryingPanSausageCombination.Length; index0++)
			{
				for (int index = 0; index < AlpineKitchenManager.instance.fryingPanSausageCombination [index0].sprite.Length; index++)
				{
					AlpineKitchenManager.instance.fryingPanSausageCombination[index0].sprite [index] = Game.spriteDict [Global.cityID] [AlpineKitchenManager.instance.fryingPanSausageCombination[index0].spriteName [index]];
				}
			}

			for (int index0 = 0; index0 < AlpineKitchenManager.instance.fryingPanRostiCombination.Length; index0++)
			{
				for (int index = 0; index < AlpineKitchenManager.instance.fryingPanRostiCombination [index0].sprite.Length; index++)
				{
					AlpineKitchenManager.instance.fryingPanRostiCombination [index0].sprite [index] = Game.spriteDict [Global.cityID] [AlpineKitchenManager.instance.fryingPanRostiCombination [index0].spriteName [index]];
				}
			}
		}
		else if (Global.cityID == 13)
		{
			// City 13's branch: tapas dishes, pans, the tres leches cake, dispensers and the four
			// fresca managers.
			StartCoroutine(Game.instance.ChangeSprite (Global.cityID));
			// The plate array's length sets the count for all twelve arrays in this loop.
			for (int index = 0; index < TapasKitchenManager.instance.plateSprites.Length; index++) 
			{
                TapasKitchenManager.instance.plateSprites[index] = Game.spriteDict[Global.cityID][TapasKitchenManager.plateSpritesNames[index]];
				TapasKitchenManager.instance.plateSpritesLeft[index] = Game.spriteDict[Global.cityID][TapasKitchenManager.plateSpritesLeftNames[index]];
				TapasKitchenManager.instance.foodWarmerSprites [index] = Game.spriteDict [Global.cityID] [TapasKitchenManager.foodWarmerSpritesNames [index]];
				TapasKitchenManager.instance.calamariSprites [index] = Game.spriteDict [Global.cityID] [TapasKitchenManager.calamariSpritesNames [index]];
				TapasKitchenManager.instance.padronPepperSprites [index] = Game.spriteDict [Global.cityID] [TapasKitchenManager.padronPepperSpritesNames [index]];
				TapasKitchenManager.instance.patatasBravasSprites [index] = Game.spriteDict [Global.cityID] [TapasKitchenManager.patatasBravasSpritesNames [index]];
				TapasKitchenManager.instance.chorizoSprites [index] = Game.spriteDict [Global.cityID] [TapasKitchenManager.chorizoSpritesNames [index]];
				TapasKitchenManager.instance.lemonSliceSprites [index] = Game.spriteDict [Global.cityID] [TapasKitchenManager.lemonSliceSpritesNames [index]];
				TapasKitchenManager.instance.chilliAioliSprites [index] = Game.spriteDict [Global.cityID] [TapasKitchenManager.chilliAioliSpritesNames [index]];
				TapasKitchenManager.instance.croquetteSprites [index] = Game.spriteDict [Global.cityID] [TapasKitchenManager.croquetteSpritesNames [index]];
				TapasKitchenManager.instance.bechamelSauceSprites [index] = Game.spriteDict [Global.cityID] [TapasKitchenManager.bechamelSauceSpritesNames [index]];
				TapasKitchenManager.instance.marinatedOliveSprites [index] = Game.spriteDict [Global.cityID] [TapasKitchenManager.marinatedOliveSpritesNames [index]];

			}

			for (int index = 0; index < TapasKitchenManager.fryingPanSpritesNames.Length; index++)
			{
				TapasKitchenManager.instance.fryingPanSprites[index] = Game.spriteDict[Global.cityID][TapasKitchenManager.fryingPanSpritesNames[index]];
			}

			// As in city 12, the renderer index is appended to the name picked by product upgrade
			// 4's level.
			for (int index1 = 0; index1 < SpecialItem2.instance.specialItem2SpriteRenderer.Length; index1++)
			{
				string item2UpgradeSpriteName = TapasKitchenManager.tresLechesCakeSpriteName[UpgradeManager.productUpgradePerCity [Global.cityID].productUpgrade [4].upgradeLevel];
				item2UpgradeSpriteName += index1;
				SpecialItem2.instance.specialItem2SpriteRenderer [index1].sprite = Game.spriteDict [Global.cityID] [item2UpgradeSpriteName];
			}

			for (int index = 0; index < 3; index++) 
			{
				TapasKitchenManager.instance.tresLechesCakeDeliverySprite[index] = Game.spriteDict [Global.cityID] [TapasKitchenManager.tresLechesCakeDeliverySpriteNames [index]];
			}

			// The appetizer upgrade count also indexes colaSprites and fryerSprite, and the cola
			// sprites are filled again by the next loop.
			for (int index0 = 0; index0 < PotatoWedgesManager.instance.appetizerUpgrade.Length; index0++) 
			{
				for (int index1 = 0; index1 < BeverageManager.instance.colaSprites [index0].spriteName.Length; index1++) 
				{
					BeverageManager.instance.colaSprites [index0].sprites [index1] = Game.spriteDict [Global.cityID] [BeverageManager.instance.colaSprites [index0].spriteName [index1]];
				}

				string fryerFryingSpriteName = PotatoWedgesManager.instance.fryerSprite [index0].fryerFryingSpriteName;
				string fryerIdleSpriteName = PotatoWedgesManager.instance.fryerSprite [index0].fryerIdleSpriteName;

				PotatoWedgesManager.instance.fryerSprite[index0].fryerFrying = Game.spriteDict [Global.cityID] [fryerFryingSpriteName];
				PotatoWedgesManager.instance.fryerSprite[index0].fryerIdle = Game.spriteDict [Global.cityID] [fryerIdleSpriteName];

				fryerFryingSpriteName = PotatoWedgesManager.instance.appetizerUpgrade [index0].spriteName;

				for (int index = 0; index < PotatoWedgesManager.instance.appetizerUpgrade [index0].sprite.Length; index++) 
				{
					PotatoWedgesManager.instance.appetizerUpgrade[index0].sprite[index] = Game.spriteDict [Global.cityID] [fryerFryingSpriteName];
				}
			}

			for (int index = 0; index < BeverageManager.instance.colaSprites.Length; index++) 
			{
				for (int itr = 0; itr < BeverageManager.instance.colaSprites [index].spriteName.Length; itr++) 
				{
					BeverageManager.instance.colaSprites [index].sprites [itr] = Game.spriteDict [Global.cityID] [BeverageManager.instance.colaSprites [index].spriteName [itr]];
				}
			}

			// Each fresca dispenser array is filled in a loop of its own length.
			for (int index = 0; index < TapasKitchenManager.instance.cucumberFreskaDispenserSprite.Length; index++) 
			{
				TapasKitchenManager.instance.cucumberFreskaDispenserSprite[index] = Game.spriteDict [Global.cityID] [TapasKitchenManager.cucumberFreskaDispenserSpriteName[index]];
			}

			for (int index = 0; index < TapasKitchenManager.instance.pineappleFreskaDispenserSprite.Length; index++) 
			{
				TapasKitchenManager.instance.pineappleFreskaDispenserSprite[index] = Game.spriteDict [Global.cityID] [TapasKitchenManager.pineappleFreskaDispenserSpriteName[index]];
			}

			for (int index = 0; index < TapasKitchenManager.instance.tamarindFreskaDispenserSprite.Length; index++) 
			{
				TapasKitchenManager.instance.tamarindFreskaDispenserSprite[index] = Game.spriteDict [Global.cityID] [TapasKitchenManager.tamarindFreskaDispenserSpriteName[index]];
			}

			for (int index = 0; index < TapasKitchenManager.instance.WatermelonFreskaDispenserSprite.Length; index++) 
			{
				TapasKitchenManager.instance.WatermelonFreskaDispenserSprite[index] = Game.spriteDict [Global.cityID] [TapasKitchenManager.WatermelonDispenserSpriteName[index]];
			}

			// Each fresca manager keeps its own colaSprites, filled like the shared beverage ones.
			for (int index = 0; index < TapasKitchenManager.instance.cucumberFrescaManager.colaSprites.Length; index++) 
			{
				for (int itr = 0; itr < TapasKitchenManager.instance.cucumberFrescaManager.colaSprites [index].spriteName.Length; itr++) 
				{
					TapasKitchenManager.instance.cucumberFrescaManager.colaSprites [index].sprites [itr] = Game.spriteDict [Global.cityID] [TapasKitchenManager.instance.cucumberFrescaManager.colaSprites [index].spriteName [itr]];
				}
			}

			for (int index = 0; index < TapasKitchenManager.instance.pineappleFrescaManager.colaSprites.Length; index++) 
			{
				for (int itr = 0; itr < TapasKitchenManager.instance.pineappleFrescaManager.colaSprites [index].spriteName.Length; itr++) 
				{
					TapasKitchenManager.instance.pineappleFrescaManager.colaSprites [index].sprites [itr] = Game.spriteDict [Global.cityID] [TapasKitchenManager.instance.pineappleFrescaManager.colaSprites [index].spriteName [itr]];
				}
			}

			for (int index = 0; index < TapasKitchenManager.instance.tamarindFrescaManager.colaSprites.Length; index++) 
			{
				for (int itr = 0; itr < TapasKitchenManager.instance.tamarindFrescaManager.colaSprites [index].spriteName.Length; itr++) 
				{
					TapasKitchenManager.instance.tamarindFrescaManager.colaSprites [index].sprites [itr] = Game.spriteDict [Global.cityID] [TapasKitchenManager.instance.tamarindFrescaManager.colaSprites [index].spriteName [itr]];
				}
			}

			for (int index = 0; index < TapasKitchenManager.instance.watermelonFrescaManager.colaSprites.Length; index++) 
			{
				for (int itr = 0; itr < TapasKitchenManager.instance.watermelonFrescaManager.colaSprites [index].spriteName.Length; itr++) 
				{
					TapasKitchenManager.instance.watermelonFrescaManager.colaSprites [index].sprites [itr] = Game.spriteDict [Global.cityID] [TapasKitchenManager.instance.watermelonFrescaManager.colaSprites [index].spriteName [itr]];
				}
			}

			// The calamari, padron pepper, patatas bravas and chorizo pan combinations are each
			// filled from their own names.
			for (int index0 = 0; index0 < TapasKitchenManager.instance.fryingPanCalamariCombination.Length; index0++)
			{
				for (int index = 0; index < TapasKitchenManager.instance.fryingPanCalamariCombination[index0].sprite.Length; index++) 
				{
					TapasKitchenManager.instance.fryingPanCalamariCombination[index0].sprite[index] = Game.spriteDict[Global.cityID][TapasKitchenManager.instance.fryingPanCalamariCombination[index0].spriteName[index]];
				}
			}

			for (int index0 = 0; index0 < TapasKitchenManager.instance.fryingPanPadronPepperCombination.Length; index0++)
			{
				for (int index = 0; index < TapasKitchenManager.instance.fryingPanPadronPepperCombination[index0].sprite.Length; index++) 
				{
					TapasKitchenManager.instance.fryingPanPadronPepperCombination[index0].sprite[index] = Game.spriteDict[Global.cityID][TapasKitchenManager.instance.fryingPanPadronPepperCombination[index0].spriteName[index]];
				}
			}

			for (int index0 = 0; index0 < TapasKitchenManager.instance.fryingPanPatatasBravasCombination.Length; index0++)
			{
				for (int index = 0; index < TapasKitchenManager.instance.fryingPanPatatasBravasCombination[index0].sprite.Length; index++) 
				{
					TapasKitchenManager.instance.fryingPanPatatasBravasCombination[index0].sprite[index] = Game.spriteDict[Global.cityID][TapasKitchenManager.instance.fryingPanPatatasBravasCombination[index0].spriteName[index]];
				}
			}
			for (int index0 = 0; index0 < TapasKitchenManager.instance.fryingPanChickenChorizoCombination.Length; index0++)
			{
				for (int index = 0; index < TapasKitchenManager.instance.fryingPanChickenChorizoCombination[index0].sprite.Length; index++) 
				{
					TapasKitchenManager.instance.fryingPanChickenChorizoCombination[index0].sprite[index] = Game.spriteDict[Global.cityID][TapasKitchenManager.instance.fryingPanChickenChorizoCombination[index0].spriteName[index]];
				}
			}
		} 
		else if (Global.cityID == 14) 
		{
			// City 14's branch follows the same layout as city 2, with the same fixed counts of
			// 12, 3 and 4.
			StartCoroutine(Game.instance.ChangeSprite (Global.cityID));
			SpaceStreetKitchenManager.instance.shadowGlassSprites = Game.spriteDict [Global.cityID] [SpaceStreetKitchenManager.instance.shadowGlassSpritesName];
			SpaceStreetKitchenManager.instance.churrosShadowSprites = Game.spriteDict [Global.cityID] [SpaceStreetKitchenManager.instance.churrosShadowSpritesName];

			for (int index = 0; index < SpaceStreetKitchenManager.instance.foodWarmerSpritesNames.Length; index++)
			{
				SpaceStreetKitchenManager.instance.foodWarmerSprites[index] = Game.spriteDict[Global.cityID][SpaceStreetKitchenManager.instance.foodWarmerSpritesNames[index]];
			}
			// The star steak combination's length sets the count; the same index is used for the
			// burrito and crab combinations.
			for (int index0 = 0; index0 < SpaceStreetKitchenManager.instance.fryingPanStarSteakCombination.Length; index0++)
			{
				for (int index = 0; index < SpaceStreetKitchenManager.instance.fryingPanStarSteakCombination[index0].sprite.Length; index++) 
				{
                    SpaceStreetKitchenManager.instance.fryingPanStarSteakCombination[index0].sprite[index] = Game.spriteDict[Global.cityID][SpaceStreetKitchenManager.instance.fryingPanStarSteakCombination[index0].spriteName[index]];
                }
				for (int index = 0; index < SpaceStreetKitchenManager.instance.fryingPanAstroBurritoCombination[index0].sprite.Length; index++) 
				{
					SpaceStreetKitchenManager.instance.fryingPanAstroBurritoCombination[index0].sprite[index] = Game.spriteDict[Global.cityID][SpaceStreetKitchenManager.instance.fryingPanAstroBurritoCombination[index0].spriteName[index]];
				}
				
				for (int index = 0; index < SpaceStreetKitchenManager.instance.fryingPanGrilledSpaceCrabCombination[index0].sprite.Length; index++) 
				{
					SpaceStreetKitchenManager.instance.fryingPanGrilledSpaceCrabCombination[index0].sprite[index] = Game.spriteDict[Global.cityID][SpaceStreetKitchenManager.instance.fryingPanGrilledSpaceCrabCombination[index0].spriteName[index]];
				}
			}

			// Fixed count of 12 frying pan sprites, as in city 2.
			for (int index = 0; index < 12; index++)
			{
				SpaceStreetKitchenManager.instance.fryingPanSprites[index] = Game.spriteDict[Global.cityID][SpaceStreetKitchenManager.instance.fryingPanSpritesNames[index]];
			}

			for (int index = 0; index < 3; index++)
			{
				SpaceStreetKitchenManager.instance.tessaractChurrosDeliverySprite[index] = Game.spriteDict[Global.cityID][SpaceStreetKitchenManager.instance.tessaractChurrosDeliverySpriteNames[index]];
			}

			// Index 0 to 3 fills the space dishes, plates and food warmers, plus the shared fryer,
			// appetizer and cola arrays.
			for (int index = 0; index < 4; index++) 
			{
				SpaceStreetKitchenManager.instance.spaceKababDelivarySprite[index] = Game.spriteDict [Global.cityID] [SpaceStreetKitchenManager.instance.spaceKababDelivarySpriteNames [index]];
                SpaceStreetKitchenManager.instance.neutronZingDeliverySprite[index] = Game.spriteDict[Global.cityID][SpaceStreetKitchenManager.instance.neutronZingDeliverySpriteNames[index]];
                SpaceStreetKitchenManager.instance.spacePlateSprites[index] = Game.spriteDict [Global.cityID] [SpaceStreetKitchenManager.instance.spacePlateSpritesNames [index]];
				SpaceStreetKitchenManager.instance.starSteakSprites[index] = Game.spriteDict [Global.cityID] [SpaceStreetKitchenManager.instance.starSteakSpritesNames [index]];
				SpaceStreetKitchenManager.instance.GrilledSpaceCrabSprites[index] = Game.spriteDict [Global.cityID] [SpaceStreetKitchenManager.instance.GrilledSpaceCrabSpritesNames [index]];
				SpaceStreetKitchenManager.instance.astroBurritoSprites [index] = Game.spriteDict [Global.cityID] [SpaceStreetKitchenManager.instance.astroBurritoSpritesNames [index]];
				SpaceStreetKitchenManager.instance.ranceSauceSprites[index] = Game.spriteDict [Global.cityID] [SpaceStreetKitchenManager.instance.ranceSauceSpritesNames [index]];
				SpaceStreetKitchenManager.instance.spaceSaladSprites[index] = Game.spriteDict [Global.cityID] [SpaceStreetKitchenManager.instance.spaceSaladSpritesNames [index]];
				SpaceStreetKitchenManager.instance.whiteRiceWithChopStickSprites[index] = Game.spriteDict [Global.cityID] [SpaceStreetKitchenManager.instance.whiteRiceWithChopStickSpritesNames [index]];
				SpaceStreetKitchenManager.instance.foodWarmerSprites [index] = Game.spriteDict [Global.cityID] [SpaceStreetKitchenManager.instance.foodWarmerSpritesNames [index]];
				SpaceStreetKitchenManager.instance.plate_M[index] = Game.spriteDict[Global.cityID][SpaceStreetKitchenManager.instance.plate_M_SpriteName[index]];
				SpaceStreetKitchenManager.instance.plate_L[index] = Game.spriteDict[Global.cityID][SpaceStreetKitchenManager.instance.plate_L_SpriteName[index]];
				SpaceStreetKitchenManager.instance.plate_R[index] = Game.spriteDict[Global.cityID][SpaceStreetKitchenManager.instance.plate_R_SpriteName[index]];

				string fryerFryingSpriteName = PotatoWedgesManager.instance.fryerSprite[index].fryerFryingSpriteName;
				string fryerIdleSpriteName = PotatoWedgesManager.instance.fryerSprite[index].fryerIdleSpriteName;

				PotatoWedgesManager.instance.fryerSprite[index].fryerFrying = Game.spriteDict[Global.cityID][fryerFryingSpriteName];
				PotatoWedgesManager.instance.fryerSprite[index].fryerIdle = Game.spriteDict[Global.cityID][fryerIdleSpriteName];

				fryerFryingSpriteName = PotatoWedgesManager.instance.appetizerUpgrade[index].spriteName;

				for (int itr = 0; itr < PotatoWedgesManager.instance.appetizerUpgrade[index].sprite.Length; itr++)
				{
					PotatoWedgesManager.instance.appetizerUpgrade[index].sprite[itr] = Game.spriteDict[Global.cityID][fryerFryingSpriteName];
				}

				for (int itr = 0; itr < BeverageManager.instance.colaSprites[index].spriteName.Length; itr++) 
				{
					BeverageManager.instance.colaSprites[index].sprites[itr] = Game.spriteDict [Global.cityID] [BeverageManager.instance.colaSprites[index].spriteName[itr]];
				}
			}
			// Each special item 2 upgrade gets the sprite its name refers to, as in cities 2 to 4.
			for (int index = 0; index < SpecialItem2.instance.specialItem2UpgradeSprites.specialItem2Upgrade.Length; index++)
			{
				string specialItem2UpgradeSpriteName = SpecialItem2.instance.specialItem2UpgradeSprites.specialItem2Upgrade[index].spriteName;
				for (int itr = 0; itr < SpecialItem2.instance.specialItem2UpgradeSprites.specialItem2Upgrade[index].sprites.Length; itr++)
				{
					SpecialItem2.instance.specialItem2UpgradeSprites.specialItem2Upgrade[index].sprites[itr] = Game.spriteDict[Global.cityID][specialItem2UpgradeSpriteName];
				}
			}

			// Product upgrade 2's level picks the tessaract churros sprite for every special item
			// renderer.
			string item2UpgradeSpriteName = SpaceStreetKitchenManager.instance.tessaractChurrosDeliverySpriteNames[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel];
			for (int index = 0; index < SpecialItem2.instance.specialItem2SpriteRenderer.Length; index++)
			{
				SpecialItem2.instance.specialItem2SpriteRenderer[index].sprite = Game.spriteDict[Global.cityID][item2UpgradeSpriteName];
			}
		}
		else if (Global.cityID == 15)
		{
		}
		else if (Global.cityID == 16)
		{
		}
		else if (Global.cityID == 17)
		{
		}
		else if (Global.cityID == 18)
		{
		}
		else if (Global.cityID == 19)
		{
		}
		else if (Global.cityID == 20)
		{
		}
		else if (Global.cityID == 21)
		{
		}
		else if (Global.cityID == 22)
		{
		}
		else if (Global.cityID == 23)
		{
		}
		// The only yield, reached after every assignment, so all sprites are in place by the time
		// StartCoroutine in Start returns.
		yield return new WaitForEndOfFrame ();
	}
}
