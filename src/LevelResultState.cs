/*
 * Runs the end-of-level result screen as one state of the menu state machine. OnEnter counts the
 * stars, or the single ticket, that gameplay left lit, and decides pass or fail from that count.
 * It then updates saved progress, unlocks, mission counters, achievements, analytics and win/lose
 * streaks, and lays the screen out, mirrored for Arabic. The player leaves through Retry, which
 * reloads the city scene, through ExitInGame, which picks the next menu from upgrade and star
 * totals, or through OnClickCitySelectionButton and CitySelectionStateButton, which reset the
 * kitchen and return to city selection. Most state lives in static Global fields and manager
 * singletons; isLevelFailed must be true on entry, and the exit handlers set it back.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
using ArabicSupport;
using Facebook.Unity;
using TopicsAndProperties;
using DravaRio;
using System;
using System.Collections.Generic;
using Miveria;

public class LevelResultState : MenuState
{
    /// <summary>
    /// Starts each result as failed. OnEnter only ever clears it, when it finds at least one star
    /// or ticket. Retry, ExitInGame and OnClickCitySelectionButton put it back to true, so a
    /// zero-star result shows as failed only if one of them ran after the previous win.
    /// </summary>
    [HideInInspector]
	public bool isLevelFailed = true;

    /// <summary>
    /// Static gate so Update plays the game-over sound once per result screen. Retry, ExitInGame
    /// and CitySelectionStateButton clear it for the next level.
    /// </summary>
    public static bool isSoundPlayed = false;

    /// <summary>
    /// Reward popup opened by Show30GemsReward once every Space Street level has three stars. While
    /// it is open, OnBack claims it instead of leaving the screen.
    /// </summary>
    public GameObject city15RewardScreen;
    public GameObject bonusHelpButton;

    /// <summary>
    /// In a seasonal event, OnEnter and the failure branch replace these images with sprites looked
    /// up by the matching *Name field in BundleScript.spriteDictForEvent. Each name must therefore
    /// be a key of that dictionary, or the lookup throws KeyNotFoundException.
    /// </summary>
    public Image BlankWinningPrize;
    public Image WinningPrize;
    public Sprite CandyBlank;
    public string CandyBlankName;
    public Sprite CandyPrize;
    public string CandyPrizeName;
    public Sprite CandyRed;
    public string CandyRedName;    

    public GameObject gameplay;

    public GameObject bgOverlay;    
    
    public GameObject resultScreen;    
    /// <summary>
    /// Indexed in step with GameManager.instance.goldStar and starParticles. Star j on screen
    /// reflects gold star j in play, so all three arrays need at least as many entries as the most
    /// stars a level can give.
    /// </summary>
    public GameObject[] resultScreenStars;
    public GameObject ChallengeResultTicketEnb;
    public ParticleSystem levelSuccessParticle;
    /// <summary>
    /// DisplayStars plays starParticles[i] for each star it reveals, using the same index as
    /// resultScreenStars.
    /// </summary>
    public ParticleSystem[] starParticles;
    public ParticleSystem[] fireWorkParticles;
    public ParticleSystem TicketParticles;
    public Text totalBalanceLabel;
    public Text scoreLabel;
    public Text levelStatus;
    public Text tipsEarned;
    public Text customersServed;
    /// <summary>
    /// The *Lable and *Text fields below are only flipped for right-to-left layout in OnEnter;
    /// their values are set elsewhere.
    /// </summary>
    [Space]
    public Text scoreText;
    public Text tipsEarnedLable;
    public Text customersServedLable;
    public Text totalBalanceText;
    public Text youEarnedText;
    public Text rewardAmount;
    public Image levelRibben;
    public Sprite levelRibbenRed;
    public Button missionButton;

    /// <summary>
    /// False until the first OnEnter completes. The first entry plays the result animator and
    /// reveals stars through the DisplayStars coroutine. Every later entry turns the animator off,
    /// lights the stars directly and re-enables the mission button. OnExit does not reset it.
    /// </summary>
    bool isAnimatedOnce = false;
    public Text bonusAmountLabel;
    public Image bonusLockImage;
    public Text bonusStatusLabel;
    public Text bonusInfoPopupLabel;
    public GameObject bonusInfoPopup;

    public GameObject RateUspopup;

    /// <summary>
    /// Compared against 3 in ExitInGame; when it has reached 3 and the player earned two or more
    /// stars, the rate popup opens and the count goes back to 0.
    /// </summary>
    static int count = 0;

    /// <summary>
    /// ExitInGame routes to the exterior upgrade screen when the level number is a multiple of this
    /// value. With 5, levels 5, 10 and 15 qualify, provided the interior upgrades are not all at
    /// maximum.
    /// </summary>
    int countForNavigationToExteriorUpgradeScreen = 5; // Set 5 to navigate to exterior upgrde else set 4;
    /// <summary>
    /// Seconds DisplayStars waits, through Invoke, before SaveLevelData queues the cloud push.
    /// </summary>
    float saveDataTimeInterval = 2.0f;
    /// <summary>
    /// Reset to 0 at the start of every OnEnter. It ends at 0–3 in normal play and at 0–1 in ticket
    /// mode, where only the gold ticket counts. ExitInGame later reads it to decide on the rate
    /// popup.
    /// </summary>
    int starAchieved = 0;

    // Used to display result screen items via code.
    [Space]
    public GameObject[] startDisable;
    /// <summary>
    /// The single ticket or candy placeholder shown in ticket mode in place of the startDisable
    /// stars. On failure its sprite is swapped for the red ticket or red candy.
    /// </summary>
    public GameObject challengeStartTicketDisable;
    public GameObject earning;
    public GameObject tips;
    public GameObject customersSvd;
    public GameObject Bonus;
    public GameObject totalEarnings;
    public GameObject levelCleared;
    public GameObject levelcldEmpty;
    public GameObject earnedEmpty;
    public GameObject totalBalanceEmpty;

    string[] arr = new string[0];
    string[] arr1 = new string[0];
    string[] arr2 = new string[0];
    string[] arr3 = new string[0];
    string[] arr4 = new string[0];

    // Red star and red ticket.
    public Sprite[] redStarSilheoute;
    public Sprite redTicketSilheoute;

    public Button resultScreenNextButton;
    public GameObject buttonsParent;
    /// <summary>
    /// Makes the buttons' Animator play only on the first OnEnter. This class never sets it back to
    /// false, so later results show the buttons without the intro animation.
    /// </summary>
    bool isResultButtonAnimated;

    public GameObject menuHUD;

    public Image retryButton;
    public Image homeButton;
    public Sprite greyButton;

    bool isQuestConditionChecked = false;
    /// <summary>
    /// Static, so a rate-popup request raised on one result survives until an OnEnter where no
    /// onboarding is playing. That OnEnter shows the popup and clears the flag.
    /// </summary>
    public static bool shouldrateuspopupShown = false;


    /// <summary>
    /// Looked up again by child name on every CheckPitchButtonState call rather than assigned in
    /// the inspector.
    /// </summary>
    GameObject pitchOfferButton;

    /// <summary>
    /// Update plays the game-over sound only while this is true. CitySelectionStateButton sets it
    /// false, and this class never sets it back.
    /// </summary>
    bool playSound = true;

    /// <summary>
    /// Count of consecutive results with at least one star. It is kept in PlayerPrefs under its own
    /// key, so it survives restarts, and reads 0 when never set. CheckPitchButtonState updates it
    /// and clears it when an offer is shown.
    /// </summary>
    public static int WinStreak
    {
        get
        {
            return PlayerPrefs.GetInt("PitchWinStreak", 0);
        }
        set
        {
            PlayerPrefs.SetInt("PitchWinStreak", value);
        }
    }

    /// <summary>
    /// Count of consecutive zero-star results, stored the same way as WinStreak. Each win resets it
    /// to 0.
    /// </summary>
    public static int LoseStreak
    {
        get
        {
            return PlayerPrefs.GetInt("PitchLoseStreak", 0);
        }
        set
        {
            PlayerPrefs.SetInt("PitchLoseStreak", value);
        }
    }

    /// <summary>
    /// Ensures the attempt analytics event in OnEnter is sent once for this component's lifetime.
    /// This class never clears it, so re-entering the result screen does not resend it.
    /// </summary>
    bool isLevelAttemptFired = false;

    /// <summary>
    /// Disabled at start so Update, with its Escape handling and game-over sound, does nothing
    /// until OnEnter enables the component. OnExit disables it again. stateID is how the menu state
    /// machine identifies this state.
    /// </summary>
    void Awake()
    {
        enabled = false;
        stateID = StateID.LevelResultState;
    }

    /// <summary>
    /// Shows the result-screen explanation only if it has not been completed and no other
    /// onboarding is running. Setting onBoardingPlaying first makes the other onboarding checks,
    /// and OnBack, treat the screen as busy.
    /// </summary>
    public void CheckForLevelResultOnBoarding()
    {
        if (!Global.IsSpaceStreetLevelResultBoardingDone && !OnBoarding.instance.onBoardingPlaying)
        {
            OnBoarding.instance.onBoardingPlaying = true;
            OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.levelResultExplanation);
        }
    }

    /// <summary>
    /// Entry point when the state machine switches to the result screen; it may run more than once
    /// for the same level. The order matters: stars are counted before progress, unlocks and
    /// analytics use starAchieved, and isLevelFailed is decided by that count before the pass/fail
    /// branches.
    /// </summary>
    public override void OnEnter()
    {
        Debug.LogError("==> LEVEL COMPLETE STARTS <==");
        // Demo levels hide the bonus help button.
        if (ServerDataHandler.OpenDemoLevel && bonusHelpButton != null)
        {
            bonusHelpButton.SetActive(false);
        }
        PlayerExperience.CalculatePlayerExperience();
        // Until the achievement onboarding is done the next button ignores taps, so that
        // onboarding can lead the player.
        if (!Global.isAchievementOnBoardingDone)
        {
            resultScreenNextButton.enabled = false;
        }
        SoundManager.instance.StopBBQBG();
        if (Global.cityID == 9)
        {
            IcecreamKitchenManager.instance.ResetIcecreamAudio();
        }

        // Serving fewer customers than the level had marks a customer as lost. Mission counters
        // below read this flag, and OnEnter never clears it.
        if (Global.noOfCustomersServedInCurrentLevel < Global.totalNoOfCustomers)
        {
            Global.isCustomerLost = true;
        }

        // Ticket-mode test, used repeatedly in this class. Because && binds tighter than ||, it
        // reads: challenge enabled and unlocked for this city and the level not started through
        // the play button, or a seasonal event running and chosen. Ticket mode hides the star
        // placeholders and the bonus row and shows the single ticket placeholder.
        if (Global.isChallengeEnabled[Global.cityID] && Global.isChallangeUnlocked[Global.cityID] && !CitySelectionState.isPlayButtonClicked || (SeasonalEventManager.isSeasonalEventRunning && SeasonalEventManager.IsSeasonalEventClicked == 1))
        {
            for (int x = 0; x < startDisable.Length; x++)
            {
                startDisable[x].SetActive(false);
            }
            // Seasonal levels show candy instead of the ticket; the final sprite comes from the
            // event bundle lookup by name.
            if(SeasonalEventManager.isSeasonalEventRunning && SeasonalEventManager.IsSeasonalEventClicked == 1)
            {
                BlankWinningPrize.GetComponent<Image>().sprite = CandyBlank;
                BlankWinningPrize.GetComponent<Image>().sprite = BundleScript.spriteDictForEvent[CandyBlankName];
                WinningPrize.GetComponent<Image>().sprite = CandyPrize;
                WinningPrize.GetComponent<Image>().sprite = BundleScript.spriteDictForEvent[CandyPrizeName];                
            }
            challengeStartTicketDisable.SetActive(true);
            Bonus.gameObject.SetActive(false);
        }
        else
        {
            // Normal mode shows every star placeholder.
            for (int x = 0; x < startDisable.Length; x++)
            {
                startDisable[x].SetActive(true);
            }
        }
        // From here Update runs, for the Escape key and the game-over sound.
        enabled = true;

        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.playFor1HourStraight);

        // City-specific missions that inspect the kitchen before it is reset: an empty grill in
        // city 4, an empty egg pan in city 7.
        if (Global.cityID == 4)
        {
            MissionSystemManager.instance.CheckMissionForEmptyGrill();
        }
        else if (Global.cityID == 7)
        {
            MissionSystemManager.instance.CheckMissionForEmptyEggPan(Mission.Mission11);
        }

        // Re-entry path: the animation already ran, so the animator is switched off and onboarding
        // and the mission button are handled directly.
        if (isAnimatedOnce)
        {
            resultScreen.GetComponent<Animator>().enabled = false;
            if (!ServerDataHandler.OpenDemoLevel)
            {
                // Onboarding prompts wait while a player level-up is pending, so the two screens
                // do not overlap.
                if (!Global.isPlayerLevelUp)
                {
                    // Achievement onboarding has priority; mission onboarding appears only once
                    // the first cooking onboarding is done and missions are flagged to show it.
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
                }
                missionButton.interactable = true;           
            }
        }
        else
        {
            // First-entry path: the animator will play the intro. Each listed element gets an X
            // scale of -1 for Arabic or +1 otherwise, which mirrors the layout. Where a label sits
            // inside a flipped container, its own -1 cancels the parent's, so the text still reads
            // normally.
            resultScreen.GetComponent<Animator>().enabled = true;            
            if (Global.oldLanguageSelected == "Arabic")
            {
                levelStatus.transform.parent.localScale = new Vector3(-1, 1, 1);
                resultScreen.transform.localScale = bonusInfoPopup.transform.localScale = buttonsParent.transform.localScale = new Vector3(-1, 1, 1);
                earning.transform.localScale = customersSvd.transform.localScale = tips.transform.localScale = new Vector3(-1, 1, 1);
                Bonus.transform.localScale = missionButton.transform.parent.parent.localScale = totalEarnings.transform.localScale = new Vector3(-1, 1, 1);
                totalBalanceLabel.transform.localScale = scoreLabel.transform.localScale = new Vector3(-1, 1, 1);
                tipsEarned.transform.localScale = customersServed.transform.localScale = new Vector3(-1, 1, 1);
                scoreText.transform.localScale = tipsEarnedLable.transform.localScale = new Vector3(-1, 1, 1);
                customersServedLable.transform.localScale = youEarnedText.transform.localScale = totalBalanceText.transform.localScale = new Vector3(-1, 1, 1);
                bonusAmountLabel.transform.localScale = bonusStatusLabel.transform.localScale = new Vector3(-1, 1, 1);
                bonusHelpButton.transform.localScale = rewardAmount.transform.localScale = new Vector3(-1, 1, 1);

            }
            else
            {
                // Scales are set back to +1 explicitly because an earlier Arabic session may have
                // left them at -1.
                levelStatus.transform.parent.localScale = new Vector3(1, 1, 1);
                resultScreen.transform.localScale = bonusInfoPopup.transform.localScale = buttonsParent.transform.localScale = new Vector3(1, 1, 1);
                earning.transform.localScale = customersSvd.transform.localScale = tips.transform.localScale = new Vector3(1, 1, 1);
                Bonus.transform.localScale = missionButton.transform.parent.parent.localScale = totalEarnings.transform.localScale = new Vector3(1, 1, 1);
                totalBalanceLabel.transform.localScale = tipsEarned.transform.localScale = new Vector3(1, 1, 1);
                scoreLabel.transform.localScale = customersServed.transform.localScale = new Vector3(1, 1, 1);
                scoreText.transform.localScale = customersServedLable.transform.localScale = tipsEarnedLable.transform.localScale = new Vector3(1, 1, 1);
                totalBalanceText.transform.localScale = youEarnedText.transform.localScale = new Vector3(1, 1, 1);
                bonusAmountLabel.transform.localScale = bonusStatusLabel.transform.localScale = new Vector3(1, 1, 1);
                bonusHelpButton.transform.localScale = rewardAmount.transform.localScale = new Vector3(1, 1, 1);
            }
        }

        // Drops queued gameplay sound effects and halves background volume for the result screen.
        // The exit handlers restore it with DecreaseBGVolume(1).
        SoundManager.instance.RemoveAllSFXFromList();
        SoundManager.instance.DecreaseBGVolume(0.5f);

        // Pasta city: hides sauce onboarding hints that may still be showing from gameplay.
        if (Global.cityID == 0)
        {
            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.sauceBurnedMsg);
            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.dropSauceInDustbinMsg);
        }

        // Cleared before counting so a re-entry does not add to the previous count.
        starAchieved = 0;
        bgOverlay.SetActive(true);
        resultScreen.transform.parent.gameObject.SetActive(true);
        resultScreen.SetActive(true);

        // Customers are shown as served/total, e.g. 7 served of 10 gives "7/10".
        tipsEarned.text = Global.tipEarnedInCurrentLevel.ToString();
        customersServed.text = Global.noOfCustomersServedInCurrentLevel.ToString() + "/" + Global.totalNoOfCustomers.ToString();

        // Cities 2, 3 and 14 record whether any dish or ingredient was left on the counter, each
        // in its own Global flag, then run the mission check.
        if (Global.cityID == 2)
        {
            Global.isDontLeaveAnyDishOrIngredienBehindAtEndOfLevel = MaxiconKitchenManager.instance.CheckForDishRemainAtLevelEnd();
            MissionSystemManager.instance.CheckMissions();
        }
        else if (Global.cityID == 3)
        {
            Global.isDontLeaveAnyDishOrIngredienBehindAtEndOfLevelInCity4 = BakeryKitchenManager.instance.CheckForDishRemainAtLevelEnd();
            MissionSystemManager.instance.CheckMissions();
        }
        else if(Global.cityID == 14)
        {
            Global.isDontLeaveAnyDishOrIngredienBehindAtEndOfLevelInSpaceStreet = SpaceStreetKitchenManager.instance.CheckForDishRemainAtLevelEnd();
            MissionSystemManager.instance.CheckMissions();
        }

        // All star images start hidden. On the first entry DisplayStars reveals them one by one;
        // on re-entries the counting loop below lights them directly.
        for (int i = 0; i < resultScreenStars.Length; i++)
        {
            resultScreenStars[i].SetActive(false);
        }

        // Star counting. In ticket mode an active gold ticket counts as one star. Otherwise each
        // active goldStar[j] counts and lights resultScreenStars[j] on re-entry. For example, gold
        // stars 0 and 1 lit gives starAchieved 2 and clears isLevelFailed.
        if (Global.isChallengeEnabled[Global.cityID] && Global.isChallangeUnlocked[Global.cityID] && !CitySelectionState.isPlayButtonClicked || (SeasonalEventManager.isSeasonalEventRunning && SeasonalEventManager.IsSeasonalEventClicked == 1))
        {
            if (InGameState.instance.goldTicketEnable.activeSelf)
            {
                starAchieved++;
                isLevelFailed = false;
                if (isAnimatedOnce)
                {
                    ChallengeResultTicketEnb.SetActive(true);
                }
            }
        }
        else
        {
            for (int j = 0; j < GameManager.instance.goldStar.Length; j++)
            {
                if (GameManager.instance.goldStar[j].activeSelf)
                {
                    starAchieved++;
                    isLevelFailed = false;
                    if (isAnimatedOnce)
                    {
                        resultScreenStars[j].SetActive(true);
                    }
                }
            }
        }


        // One-time progression event for clearing pasta level 40 or later. The flag is set before
        // sending, so it fires once per saved game.
        if (starAchieved > 0)
        {
            if (!Global.isTPGameProgressionFiredForPastaLocationCompleted)
            {
                if (Global.cityID == 0 && Global.levelNumber >= 40)
                {
                    Global.isTPGameProgressionFiredForPastaLocationCompleted = true;
                    Dictionary<string, string> customData = new Dictionary<string, string>();
                    DravaRioSDK.Instance.TrackGameProgression("completed_first_location", customData, true);
                }
            }
        }

        // The earning-booster ad is checked once per result screen; Retry, ExitInGame and
        // OnClickCitySelectionButton clear isAdShownOnResultScreen for the next result.
        if (starAchieved > 0)
        {
            if (!AdManager.instance.isAdShownOnResultScreen)
            {
                AdManager.instance.isAdShownOnResultScreen = true;
                AdManager.instance.CheckAdStatus(AdPlacement.Level_Earning_Booster);
            }

            //Firebase First Game Over Event
            if (!Global.IsFTUEFirstGameOverEventRegistered)
            {
                // Each first-time funnel event below sets its Global flag before sending, so it is
                // sent once even if OnEnter runs again.
                Global.IsFTUEFirstGameOverEventRegistered = true;
                AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.ftue_l1_level1_cleared);
            }

            // Second-level event fires when level 2 is cleared in any city, since no city test is
            // made here.
            if (Global.levelNumber == 2 && !Global.IsFTUE025_SecondLevelClear)
            {
                Global.IsFTUE025_SecondLevelClear = true;
                AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.ftue_l1_second_level_clear);
            }

            // Engagement events for clearing pasta levels 6, 9 and 16, each sent once.
            if (Global.cityID == 0 && Global.levelNumber == 6 && !Global.ow_engagement_1)
            {
                Global.ow_engagement_1 = true;
                AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.ow_engagement_1);
            }

            if (Global.cityID == 0 && Global.levelNumber == 9 && !Global.ow_engagement_2)
            {
                Global.ow_engagement_2 = true;
                AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.ow_engagement_2);
            }

            if (Global.cityID == 0 && Global.levelNumber == 16 && !Global.ow_engagement_3)
            {
                Global.ow_engagement_3 = true;
                AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.ow_engagement_3);
            }
        }

        // The reveal coroutine runs only on the first entry with at least one star; isAnimatedOnce
        // turns true just below, so re-entries skip it.
        if (starAchieved > 0 && !isAnimatedOnce)
        {
            StartCoroutine(DisplayStars(starAchieved));
        }


        if (!isAnimatedOnce)
        {
            isAnimatedOnce = true;
            // The mission button stays off through the first animation; the re-entry path turns it
            // back on.
            missionButton.interactable = false;
        }

        // Runs on every entry, win or loss, so each call moves the win/lose streaks.
        CheckPitchButtonState(starAchieved);
        //Mission

        if (starAchieved > 0)
        {
            // Customer-related missions per city, run only after a pass.
            if (Global.cityID == 3)
            {
                MissionSystemManager.instance.CheckMissionForSadCustomer();
            }
            else if (Global.cityID == 4)
            {
                // Repeats the enclosing city 4 test.
                if (Global.cityID == 4)
                {
                    MissionSystemManager.instance.CheckMissionForSadCustomerForCity5();
                }
            }
            else if (Global.cityID == 6)
            {
                Debug.LogError(" ============================brkfast city problem7");
                MissionSystemManager.instance.CheckMissionForSadCustomerForCity7();
            }
            else if (Global.cityID == 7)
            {
                MissionSystemManager.instance.CheckMissionForSadCustomerForCity8();

                // Breakfast city sets the lost-customer flag again before its serve-all mission
                // check.
                if (Global.noOfCustomersServedInCurrentLevel < Global.totalNoOfCustomers)
                {
                    Global.isCustomerLost = true;
                }
                MissionSystemManager.instance.CheckMissionForServeAllCustomerForCity8();
            }
            else if (Global.cityID == 12)
            {
                // Alpine keeps a list of levels cleared with every customer served, as "N|"
                // entries. Clearing levels 3 and then 4 gives "3|4|". Any Alpine pass that loses a
                // customer empties the list and sets the lost flag.
                if (Global.noOfCustomersServedInCurrentLevel == Global.totalNoOfCustomers)
                {
                    if (!Global.LevelsPlayedAlpine.Contains(GameManager.levelNumber + "|"))
                    {
                        Global.LevelsPlayedAlpine = Global.LevelsPlayedAlpine + GameManager.levelNumber + "|";
                    }
                }
                else
                {
                    Global.LevelsPlayedAlpine = string.Empty;
                    Global.isCustomerLost = true;
                }

                MissionSystemManager.instance.CheckMissionForCustomerForAlpine();
            }
        }

       // Analytics
		Global.gcSourced = GameManager.coinsCollected.ToString();
		// Analytics fields for this level's currency: coins collected as text and as a number, no
		// premium currency. Ticket or event rewards below may overwrite them.
		Global.pcSourced = "0";
        Global.gcSourcedDouble = GameManager.coinsCollected;
        Global.pcSourcedDouble = 0;
        // Stores the difference between the current XP total and the value earnedXP held before
        // this line.
        Global.earnedXP = Global.totalXPEarned - Global.earnedXP;
		Global.earnedStars = starAchieved;

        // Attempt event, once per component. In ticket mode starAchieved is at most 1, so the < 2
        // test always passes there; in normal play 0–3 stars always pass the < 4 test.
        if (!isLevelAttemptFired)
        {            
            if (Global.isChallangeUnlocked[Global.cityID] && Global.isChallengeEnabled[Global.cityID] && !CitySelectionState.isPlayButtonClicked)
            {
                if (starAchieved < 2)
                {
                    AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.challenge_level_attempt);
                }
            }
            else if (SeasonalEventManager.isSeasonalEventRunning && SeasonalEventManager.IsSeasonalEventClicked == 1)
            {
                if (starAchieved < 2)
                {
                    AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.challenge_level_attempt);
                }
            }
            else
            {
                if (starAchieved < 4)
                {
                    Debug.Log("Global.levelNumber:\t" + Global.levelNumber);
                    AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.level_attempt);
                }
            }
            // Set after any branch so a later entry cannot send the attempt event again.
            isLevelAttemptFired = true;
        }      
       
        // Three stars outside ticket mode add "cityStateID_levelNumber" to that city's all-star
        // list and raise the city's all-star count, once per distinct level. Replaying an already
        // three-starred level finds the key in the list and changes nothing.
        if (starAchieved == 3)
        {
            // Runs only outside ticket mode, the exact negation of the ticket-mode test used
            // elsewhere.
            if (!(Global.isChallengeEnabled[Global.cityID] && Global.isChallangeUnlocked[Global.cityID] && !CitySelectionState.isPlayButtonClicked || (SeasonalEventManager.isSeasonalEventRunning && SeasonalEventManager.IsSeasonalEventClicked == 1)))
            {
                // The first three-star level of a city creates its list.
                if (!Global.levelAllStars.ContainsKey(Global.cityID))
                {                    
                    List<string> levelNos = new List<string>();
                    levelNos.Add(CitySelectionState.instance.cityStateID + "_" + GameManager.levelNumber);                    
                    Global.levelAllStars.Add(Global.cityID, levelNos);
                    Global.allStarLevelsCountPerCity[Global.cityID] += 1;
                }
                else
                {
                    List<string> levelNos = new List<string>();
                    levelNos = Global.levelAllStars[Global.cityID];                    
                    if (!levelNos.Contains(CitySelectionState.instance.cityStateID + "_" + GameManager.levelNumber))
                    {
                        levelNos.Add(CitySelectionState.instance.cityStateID + "_" + GameManager.levelNumber);                        
                        Global.levelAllStars[Global.cityID] = levelNos;
                        Global.allStarLevelsCountPerCity[Global.cityID] += 1;
                    }
                }                
            }
            // MissionLogic- This code will run if player is playing the level without exiting the game.
            if (MissionSystemManager.instance.missionRelatedToLevelsInPerInGameSession)
            {
                // The consecutive three-star count grows only while levels are played within one
                // session; any result with fewer stars resets it to 0, with or without a session.
                Global.noOfLevelClearedConsecutivelyWith3Stars++;
            }
        }
        else
        {
            Global.noOfLevelClearedConsecutivelyWith3Stars = 0;
        }

        // Recounts cleared levels for this city before the best-star record below is updated, so
        // it reads the stored value from before this result.
        CalculateLevelsCompleted();
        // Best result is stored only when it improves. Ticket and seasonal levels store 1, the
        // most a ticket gives. Normal levels store the new count: a stored 2 becomes 3 after a
        // three-star run, while a one-star replay leaves 2.
        if (Global.isChallengeEnabled[Global.cityID] && Global.isChallangeUnlocked[Global.cityID] && !CitySelectionState.isPlayButtonClicked || (SeasonalEventManager.isSeasonalEventRunning && SeasonalEventManager.IsSeasonalEventClicked == 1))
        {
            if(SeasonalEventManager.isSeasonalEventRunning && SeasonalEventManager.IsSeasonalEventClicked == 1)
            {
                if (Global.starsAchievedPerSeasonalEvent[GameManager.seasonalEventLevelNumber] < starAchieved)
                {
                    Global.starsAchievedPerSeasonalEvent[GameManager.seasonalEventLevelNumber] = 1;
                    Global.SaveEventStarsAchievedPerLevel();
                }
            }
            else
            {
                if (Global.starsAchievedPerChallangeLevel[GameManager.challangeLevelNumber] < starAchieved)
                {
                    Global.starsAchievedPerChallangeLevel[GameManager.challangeLevelNumber] = 1;
                    Global.SaveChallangeStarsAchievedPerLevel();
                }
            }
        }
        else
        {
            if (Global.starsAchievedPerLevel[GameManager.levelNumber] < starAchieved)
            {
                Global.starsAchievedPerLevel[GameManager.levelNumber] = starAchieved;
                Global.SaveStarsAchievedPerLevel();
            }
        }

        // The buttons' intro animation plays on the first result only; later entries switch its
        // Animator off.
        if (!isResultButtonAnimated)
        {
            isResultButtonAnimated = true;
            buttonsParent.GetComponent<Animator>().enabled = true;
        }
        else
        {
            buttonsParent.GetComponent<Animator>().enabled = false;
        }

        // Requests server time when online and none is cached yet.
        if (MenuSystem.CheckInternetConnection() && string.IsNullOrEmpty(Global.ServerTime))
        {
            Debug.LogError("DATE TIME URL ::7");
            StartCoroutine(SessionHandler.instance.GetServerTime());
        }

        //Rate Us Pop up Conditon

        if (!Global.IsRatingPopUpShown && Global.isRateEnabledFromServer)
        {

            // Asks for the rate popup after pasta level 5 when that is also the latest pasta level
            // unlocked, and only if rating is enabled from the server and was never shown.
            if (Global.cityID == 0)
            {
                if (Global.latestLevelUnlocked[(int)WorldTypeID.PastaStreet] == 5 && Global.levelNumber == 5)
                {
                    shouldrateuspopupShown = true;

                }

            }

        }
        // Failure: red ribbon, red "level failed" text, red placeholders and failure counters. The
        // buttons are shown at once here, since DisplayStars does not run without stars.
        if (isLevelFailed)
        {
            buttonsParent.SetActive(true);
            levelRibben.sprite = levelRibbenRed;

            // Arabic text is run through ArabicFixer, and left-aligned text is moved to the right;
            // other alignments are kept.
            if (Global.oldLanguageSelected == "Arabic")
            {
                levelStatus.text = ArabicFixer.Fix(Localization.Get("levelFailed"), false, false);
                if (levelStatus.alignment == TextAnchor.MiddleLeft)
                    levelStatus.alignment = TextAnchor.MiddleRight;
            }
            else
            {
                levelStatus.text = Localization.Get("levelFailed");
            }

            levelStatus.color = new Color(1f, 0f, 0f);

            // ========Challenge Mode.
            if (Global.isChallangeUnlocked[Global.cityID] && Global.isChallengeEnabled[Global.cityID] && !CitySelectionState.isPlayButtonClicked || (SeasonalEventManager.isSeasonalEventRunning && SeasonalEventManager.IsSeasonalEventClicked == 1))
            {
                // Seasonal failure shows the red candy from the event bundle, challenge failure
                // the red ticket.
                if (SeasonalEventManager.isSeasonalEventRunning && SeasonalEventManager.IsSeasonalEventClicked == 1)
                {
                    challengeStartTicketDisable.GetComponent<Image>().sprite = CandyRed;
                    challengeStartTicketDisable.GetComponent<Image>().sprite = BundleScript.spriteDictForEvent[CandyRedName];
                    challengeStartTicketDisable.SetActive(true);
                }
                else
                {
                    challengeStartTicketDisable.GetComponent<Image>().sprite = redTicketSilheoute;
                    challengeStartTicketDisable.SetActive(true);
                }
            }
            else
            {
                // Normal failure replaces each star placeholder i with red silhouette i, so
                // redStarSilheoute needs at least as many entries as startDisable. The daily
                // quest's run of consecutive levels is also cleared.
                for (int i = 0; i < startDisable.Length; i++)
                {
                    startDisable[i].GetComponent<Image>().sprite = redStarSilheoute[i];
                }
                challengeStartTicketDisable.SetActive(false);

                ///QUEST LOGIC 
                DailyQuestManager.Instance.ClearContinuousLevelCountOnLevelFail();
            }

            // Counts failures only within a session of levels; any pass resets the count to 0.
            if (MissionSystemManager.instance.missionRelatedToLevelsInPerInGameSession)
            {
                Global.totalNoOfTimesLevelFailed++;
            }

            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.loseALevel3TimesInARow);
            buttonsParent.SetActive(true);
        }
        else
        {
            // Pass in ticket mode: the title names the event or challenge level, progress unlocks,
            // and completing the last level grants the reward.
            if (Global.isChallangeUnlocked[Global.cityID] && Global.isChallengeEnabled[Global.cityID] && !CitySelectionState.isPlayButtonClicked || (SeasonalEventManager.isSeasonalEventRunning && SeasonalEventManager.IsSeasonalEventClicked == 1))
            {
                if (SeasonalEventManager.isSeasonalEventRunning && SeasonalEventManager.IsSeasonalEventClicked == 1)
                {
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        levelStatus.text = ArabicFixer.Fix(Localization.Get("level") + " " + Global.seasonalEventLevelNo + " " + Localization.Get("completed"), false, false);
                        if (levelStatus.alignment == TextAnchor.MiddleLeft)
                            levelStatus.alignment = TextAnchor.MiddleRight;
                    }
                    else
                    {
                        levelStatus.text = Localization.Get("level") + " " + Global.seasonalEventLevelNo + " " + Localization.Get("completed");
                    }
                    // Any pass clears the running failure count.
                    Global.totalNoOfTimesLevelFailed = 0;
                    // Seasonal unlock is capped at 15 and advances only when the frontier level is
                    // cleared. With latest unlocked 4, clearing level 4 makes it 5, while
                    // replaying level 2 leaves it at 4.
                    if (Global.LatestSeasonalEventLevelUnlocked < 15)
                    {
                        if(Global.seasonalEventLevelNo >= Global.LatestSeasonalEventLevelUnlocked)
                        {
                            Global.LatestSeasonalEventLevelUnlocked += 1;
                        }                        
                    }

                    // Every level number divisible by 15 completes the event if its reward is
                    // still unclaimed, e.g. level 15. The event is switched off, coins and gems
                    // are credited and reported, the event state is reset, the reward particles
                    // start, and the city details are saved.
                    if (Global.seasonalEventLevelNo % 15 == 0 && !Global.isSeasonalEventRewardClaimed)
                    {                        
                        Global.isSeasonalEventCompleted = true;
                        Global.levelGamedata = null;
                        Global.isSeasonalEventEnabled = false;
                        Global.isSeasonalEventUnlocked = false;
                        // Retry, home and next are disabled and greyed so the player leaves
                        // through the reward popup; ExitInGame and OnBack claim it when it is
                        // open.
                        retryButton.GetComponent<Button>().interactable = false;
                        homeButton.GetComponent<Button>().interactable = false;
                        resultScreenNextButton.interactable = false;
                        retryButton.sprite = greyButton;
                        homeButton.sprite = greyButton;                                                
                        GameManager.TC += Global.seasonalEventCoinRewarded;
                        GameManager.TG += Global.seasonalEventGemRewarded;
                            Global.sourceType = "Seasonal Event Reward";
						Global.gcSourced = Global.seasonalEventCoinRewarded.ToString();
						Global.pcSourced = Global.seasonalEventGemRewarded.ToString();
                        Global.gcSourcedDouble = Global.seasonalEventCoinRewarded;
                        Global.pcSourcedDouble = Global.seasonalEventGemRewarded;
                        Global.monetizedGCCollection += Global.seasonalEventCoinRewarded;
                        Global.monetizedPCCollection += Global.seasonalEventGemRewarded;
                            Global.sourceName = string.Empty + CitySelectionState.cityNamesForAnalytics[Global.cityID];
							Global.offerID = "null";
							Global.pitchResult = "null";
							Global.pitchID = "null";
                            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sourced);
                            MainMenuState.instance.UpdateTreasury();
                        // Claimed flag is set before the particle coroutine starts, so another
                        // pass at a multiple of 15 grants nothing.
                        Global.isSeasonalEventRewardClaimed = true;
                        if (SeasonalEventManager.instance != null)
                        {
                            SeasonalEventManager.instance.ResetSeasonalVariable();
                        }
                        GetComponent<LevelSelection>().CallSeasonalEventParticleCoroutine();                       
                        Global.SaveCityDetails();
                    }
                }
                else
                {
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        levelStatus.text = ArabicFixer.Fix(Localization.Get("level") + " " + Global.challangeLevelNumber + " " + Localization.Get("completed"), false, false);
                        if (levelStatus.alignment == TextAnchor.MiddleLeft)
                            levelStatus.alignment = TextAnchor.MiddleRight;
                    }
                    else
                    {
                        levelStatus.text = Localization.Get("level") + " " + Global.challangeLevelNumber + " " + Localization.Get("completed");
                    }
                    Global.totalNoOfTimesLevelFailed = 0;
                    
                    // Challenge unlock works like the main levels: the per-city latest challenge
                    // level rises by one only when the frontier level is cleared and more levels
                    // remain.
                    if (Global.latestChallangeLevelUnlocked[Global.cityID] < Global.totalChallengeLevelsPerCity[Global.cityID])
                    {
                        if (Global.challangeLevelNumber >= Global.latestChallangeLevelUnlocked[Global.cityID])
                        {
                            Global.latestChallangeLevelUnlocked[Global.cityID]++;
                        }
                        
                    }


                    // Completes the challenge when the level number is a multiple of the city's
                    // challenge count, e.g. 10 of 10, or when unlocking passed the end. The
                    // reward, looked up by cityIDForEnableChallenge, is granted once per claimed
                    // flag.
                    if (Global.challangeLevelNumber % Global.totalChallengeLevelsPerCity[Global.cityID] == 0 || Global.latestChallangeLevelUnlocked[Global.cityID] > Global.totalChallengeLevelsPerCity[Global.cityID])
                    {
                        if (!Global.isChallangeRewardClaimed[Global.cityIDForEnableChallenge])
                        {
                            Global.isChallangeCompleted[Global.cityID] = true;
                            Global.IsChallengeTimerStarted = false;
                            Global.levelGamedata = null;
                            // The challenge is switched off for the city it was enabled for, which
                            // need not be the city just played.
                            Global.isChallengeEnabled[Global.cityIDForEnableChallenge] = false;
                            Global.isChallangeUnlocked[Global.cityIDForEnableChallenge] = false;
                            CitySelectionState.IsChallengeForCurrentWeekCompleted = true;

                            if (CitySelectionState.IsChallengeForCurrentWeekCompleted)
                            {
                                // Moves the next challenge trigger 14 days after the stored one,
                                // parsing and writing it as text with Convert.ToDateTime and
                                // ToString.
                                if (!String.IsNullOrEmpty(Global.ChallengeTriggerTime))
                                {
                                    Global.ChallengeTriggerTime = Convert.ToDateTime(Global.ChallengeTriggerTime).AddDays(14).ToString();
                                }
                            }
                            // Exit buttons are greyed so the player leaves through the challenge
                            // reward popup.
                            retryButton.GetComponent<Button>().interactable = false;
                            homeButton.GetComponent<Button>().interactable = false;
                            resultScreenNextButton.interactable = false;
                            retryButton.sprite = greyButton;
                            homeButton.sprite = greyButton;

                            // Challenges cleared are counted and saved to player properties; the
                            // same count also becomes the pitch id in the currency event.
                            Global.challengeCountForAnalytics++;
                            PropertiesManager.GetInstance().SetPlayerTotalChallengesCleared(Global.challengeCountForAnalytics);
                            PBManager.instance.SavePropertiesData();

                            GameManager.TC += Global.challengeCoinRewarded[Global.cityIDForEnableChallenge];
                            GameManager.TG += Global.challengeGemRewarded[Global.cityIDForEnableChallenge];
                            Global.sourceType = "Challenge Mode Reward";
                                Global.gcSourced = Global.challengeCoinRewarded[Global.cityIDForEnableChallenge].ToString();
								Global.pcSourced = Global.challengeGemRewarded[Global.cityIDForEnableChallenge].ToString();
                            Global.gcSourcedDouble = Global.challengeCoinRewarded[Global.cityIDForEnableChallenge];
                            Global.pcSourcedDouble = Global.challengeGemRewarded[Global.cityIDForEnableChallenge];
                            Global.monetizedGCCollection += Global.challengeCoinRewarded[Global.cityIDForEnableChallenge];
                            Global.monetizedPCCollection += Global.challengeGemRewarded[Global.cityIDForEnableChallenge];
                                Global.sourceName = string.Empty + CitySelectionState.cityNamesForAnalytics[Global.cityIDForEnableChallenge];
								Global.offerID = "null";
								Global.pitchResult = "null";
								Global.pitchID = string.Empty + Global.challengeCountForAnalytics;
                            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sourced);
                            MainMenuState.instance.UpdateTreasury();
                            // Marked claimed before the popup particles start, so the reward
                            // cannot be granted again.
                            Global.isChallangeRewardClaimed[Global.cityIDForEnableChallenge] = true;
                            GetComponent<LevelSelection>().CallChallengeParticleCoroutine();


                            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.challenge_completed);
                            // After the reward no challenge city remains selected; later in
                            // OnEnter the -1 makes the reported challenge clearance 0.
                            Global.cityIDForEnableChallenge = -1;
                            Global.SaveChallangeTimer();
                            Global.SaveCityDetails();
                            Global.SaveChallengeCityDetails();
                            // Seasonal conflict flags are cleared once the challenge ends.
                            if (SeasonalEventManager.isConflictsWithChallenge)
                            {
                                SeasonalEventManager.isConflictsWithChallenge = false;
                            }

                            if (SeasonalEventManager.UpdateSenarioConflits)
                            {
                                SeasonalEventManager.UpdateSenarioConflits = false;
                            }
                        }
                    }
                }
            }
            else
            {
                // Pass in normal mode: the demo level says "tutorial completed"; other levels show
                // their number.
                if (ServerDataHandler.OpenDemoLevel)
                {
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        levelStatus.text = ArabicFixer.Fix(Localization.Get("tutorial") + " " + Localization.Get("completed"), false, false);
                        if (levelStatus.alignment == TextAnchor.MiddleLeft)
                            levelStatus.alignment = TextAnchor.MiddleRight;
                    }
                    else
                    {
                        levelStatus.text = Localization.Get("tutorial") + " " + Localization.Get("completed");
                    }
                }
                else
                {
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        levelStatus.text = ArabicFixer.Fix(Localization.Get("level") + " " + Global.levelNumber + " " + Localization.Get("completed"), false, false);
                        if (levelStatus.alignment == TextAnchor.MiddleLeft)
                            levelStatus.alignment = TextAnchor.MiddleRight;
                    }
                    else
                    {
                        levelStatus.text = Localization.Get("level") + " " + Global.levelNumber + " " + Localization.Get("completed");
                    }
                }

                Global.totalNoOfTimesLevelFailed = 0;
                // Main-level unlock: the latest level for the city rises by one only when the
                // frontier level is cleared and it is below the city total. With a total of 40 and
                // latest 7, clearing level 7 makes it 8. The challenge city is then chosen again.
                if (Global.latestLevelUnlocked[Global.cityID] < Global.totalLevelsPerCity[Global.cityID])
                {
                    if (Global.levelNumber >= Global.latestLevelUnlocked[Global.cityID])
                    {
                        Global.latestLevelUnlocked[Global.cityID]++;
                        CitySelectionState.instance.GetCityIDForEnableChallenge();
                    }

                }                
                // Saves the city details straight after the unlock.
                Global.SaveCityDetails();
                
                // Global level index used by quests: the level number plus the city id times that
                // city's level count. For city 2 with 40 levels, level 5 gives 85.
                int currentLevelNumber = Global.levelNumber + (Global.cityID * Global.totalLevelsPerCity[Global.cityID]);
                DailyQuestManager.OnEventForQuest(currentLevelNumber, e_Quest_Activity_Type.SpecificLevelComplete);
            }
           
            //Mission
             if (!Global.isCustomerLost && MissionSystemManager.instance.missionRelatedToLevelsInPerInGameSession)
             {
                    // NEW MISSION IMPLEMENTATION (Current complete level is -1 is new complete level with respect to bakerStreet)
                    if (Global.cityID == 6)
                    {
                        // BBQ keeps its own count of consecutive levels without losing a customer;
                        // every city also adds to the any-level count.
                        Global.noOfLevelsClearedWithoutLosingCustomerConsecutivelyBBQ++;
                    }
                    else
                    {
                        Global.noOfLevelsClearedWithoutLosingCustomerConsecutively++;
                    }
                    Global.noOfAnyLevelClearedWithoutLosingCustomer++;
             }

            // Serving at least as many pasta dishes as were ordered extends the all-pasta run
            // within a session; serving fewer resets it, with or without a session.
            if (Global.noOfPastaServedInALevel >= Global.noOfPastaOrderedInALevel)
            {
                // MissionLogic- This code will run if player is playing the level without exiting the game.
                if (MissionSystemManager.instance.missionRelatedToLevelsInPerInGameSession)
                {
                    Global.noOfLevelClearedConsecutivelyByServingAllPasta++;
                }
            }
            else
            {
                Global.noOfLevelClearedConsecutivelyByServingAllPasta = 0;
            }


            // Cheesecake levels count only when at least one cheesecake was ordered; levels
            // without one do not reset the count.
            if (Global.noOfCheeseCakeOrderedInALevel > 0 && Global.noOfCheeseCakeServedInALevel >= Global.noOfCheeseCakeOrderedInALevel)
            {
                if (MissionSystemManager.instance.missionRelatedToLevelsInPerInGameSession)
                {
                    Global.noOfLevelsClearedWithAllCheeseCakeServed++;
                }
            }

            // A pass without a burned dish extends the no-burn counts and checks the 5, 15 and 30
            // in-a-row achievements; a burn resets the in-a-row count.
            if (!Global.isDishBurned)
            {
                if (MissionSystemManager.instance.missionRelatedToLevelsInPerInGameSession)
                {
                    Global.noOfLevelClearedWithoutBurningDish++;
                    Global.noOfLevelClearedWithoutBurningDishInARow++;
                }
                GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.complete15LevelsWithoutBurningDishInARow);
                GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.complete30LevelsWithoutBurningDishInARow);
                GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.complete5LevelsWithoutBurningDishInARow);
            }
            else
            {
                Global.noOfLevelClearedWithoutBurningDishInARow = 0;
            }
        }

        // Runs for passes and failures alike: all tips received extends the tip count in session,
        // anything less resets it.
        if (Global.totalTipRecievedInALevel >= Global.totalTipPayableInALevel)
        {
            if (MissionSystemManager.instance.missionRelatedToLevelsInPerInGameSession)
            {
                Global.noOfLevelsClearedWithTipFromAllCustomers++;
            }
        }
        else
        {
            Global.noOfLevelsClearedWithTipFromAllCustomers = 0;
        }
       
        // Don't lose any customer while playing last two levels of every location(Mission)
        if (!Global.isCustomerLost)
        {
            // Tapas city counts levels cleared without losing a customer in session. This also
            // runs on a failure, since isCustomerLost alone decides it.
            if (MissionSystemManager.instance.missionRelatedToLevelsInPerInGameSession && Global.cityID == 13)
            {
                Global.noOfLevelsClearedWithoutLosingCustomerTapas++;
            }
        }

        // Progress is saved before the achievement and mission checks read it.
        Global.SaveCityDetails();
        Global.SaveChallengeCityDetails();
        // Only achievements still locked are checked. Each index is cast to CustomAchievementsIDs,
        // so the enum must follow the achievement array order.
        for (int i = 0; i < CustomAchievementsManager.noOfAchievements; i++)
        {
            if (!CustomAchievementsManager.customAchievements[i].isUnlocked)
            {
                CustomAchievementsManager.instance.CheckAchievements((CustomAchievementsIDs)i);
            }
        }

       
        CustomAchievementsManager.instance.SaveCustomAchievements();

        // Missions are checked after all the counters above have changed.
        MissionSystemManager.instance.CheckMissions();

        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Complete200Levels);
        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.complete20LevelsInADay);
        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.completeEveryLevelInPastaStreetWith3Stars);
        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.CompleteAllLevelsInBakerStreetWith3Stars);
        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.CompleteAllLevelsinSandwichStreetWith3Stars);
        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.CompleteAllLevelsInAsianStreetWith3Stars);
        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Complete250LevelsWith3Stars);
        GetComponent<AchievementsState>().UpdateUI();
        // Clearing the session flag last means a re-entry of this screen adds nothing more to the
        // session counters.
        MissionSystemManager.instance.missionRelatedToLevelsInPerInGameSession = false;



        // Posts the score only when logged in to Facebook and online.
        if (FB.IsLoggedIn && MenuSystem.CheckInternetConnection())
        {
            FacebookManager.instance.PostScore();
        }
        // The rate popup replaces the menu HUD and marks rating as shown. It waits if onboarding
        // is playing; the static request stays set until then.
        if (shouldrateuspopupShown && !OnBoarding.instance.onBoardingPlaying)
        {
            menuHUD.transform.parent.gameObject.SetActive(false);
            menuHUD.SetActive(false);
            RateUspopup.transform.parent.gameObject.SetActive(true);
            RateUspopup.SetActive(true);
            Global.IsRatingPopUpShown = true;
            shouldrateuspopupShown = false;
        }
       

        // Reports how many cities are unlocked to player properties.
        int unlockedLocations = 0;
        for (int i = 0; i < Global.citiesUnlocked.Length; i++)
        {
            if (Global.citiesUnlocked[i])
            {
                unlockedLocations++;
            }
        }
        PropertiesManager.GetInstance().SetPlayerTotalLocationsOpened(unlockedLocations);


        // Challenge clearance is the number of cleared levels in the challenge city's slice of the
        // star array. A city id of 3 with 10 challenge levels reads indices 30 to 39. No challenge
        // city reports 0.
        if (Global.cityIDForEnableChallenge != -1)
        {
            Global.LoadChallangeStarsAchievedPerLevel();
            int beginIndex = Global.cityIDForEnableChallenge * Global.totalChallengeLevelsPerCity[Global.cityIDForEnableChallenge];
            int endIndex = beginIndex + Global.totalChallengeLevelsPerCity[Global.cityIDForEnableChallenge];
            int clearanceCount = 0;
            for (int i = beginIndex; i < endIndex; i++)
            {
                if (Global.starsAchievedPerChallangeLevel[i] > 0)
                {
                    clearanceCount++;
                }
            }
            PropertiesManager.GetInstance().SetChallengeModeClearance(clearanceCount);
            PBManager.instance.SavePropertiesData();
        }
        else
        {
            PropertiesManager.GetInstance().SetChallengeModeClearance(0);
            PBManager.instance.SavePropertiesData();
        }

        // Pasta stat is the latest unlocked level minus one, i.e. the highest level reached before
        // the current frontier.
        if (Global.cityID == 0)
        {
            PropertiesManager.GetInstance().SetStatPastaLevel(Global.latestLevelUnlocked[0] - 1);
        }

        // The first five entries of the star array, pasta levels 1 to 5, decide the FTUE topic:
        // any zero subscribes the device, five cleared levels unsubscribe it.
        bool firstFiveLevelIncomplete = false;
        for (int i = 0; i < 5; i++)
        {
            if (Global.starsAchievedPerLevel[i] == 0)
            {
                firstFiveLevelIncomplete = true;
            }
        }
        Debug.LogError("firstFiveLevelIncomplete  : " + firstFiveLevelIncomplete);
        if (firstFiveLevelIncomplete)
        {
            TopicsManager.GetInstance().SubscribeToTopic("topic-ftue-incomplete");
        }
        else
        {
            TopicsManager.GetInstance().UnsubscribeToTopic("topic-ftue-incomplete");            
        }
        //condition_3(space street first level)
        if (Global.cityID == 14)
        {
            // Space Street: counts three-star levels from the city's start index over
            // numberOfLevelsInSpaceStreet entries. When all are three-starred and the reward is
            // unclaimed, the reward popup opens.
            int completedLevel = 0;
            int initialLevelIndex = Global.cityID * Global.totalLevelsPerCity[Global.cityID];
            for (int i = initialLevelIndex; i < initialLevelIndex + Global.numberOfLevelsInSpaceStreet; i++)
            {
                int starsAchievedPerLevel = Global.starsAchievedPerLevel[i];
                if (starsAchievedPerLevel == 3)
                {
                    completedLevel++;

                }            
                
            }
            if (completedLevel == Global.numberOfLevelsInSpaceStreet && !Global.IsSpaceStreetAllLevelsCompleted)
            {
                Show30GemsReward();
            }
        }


        // Quest UI is refreshed on every entry.
        GetComponent<AchievementsState>().SetQuestUI();

        // Quest onboarding waits for any level-up and for the Space Street reward popup to close.
        if (!Global.isPlayerLevelUp && city15RewardScreen != null)
        {
            if (!city15RewardScreen.activeSelf)
            {
                ShowQuestOnboarding();
            }
        }
        Debug.LogError("==> LEVEL COMPLETE ENDS <==");

    }

    /// <summary>
    /// Opens the Space Street reward popup; the reward is granted only when the player claims it.
    /// </summary>
    public void Show30GemsReward()
    {
        city15RewardScreen.SetActive(true);

    }

    /// <summary>
    /// Grants 20 gems to the treasury, refreshes its display and saves Space Street data. The
    /// completed flag stops OnEnter from opening the popup again.
    /// </summary>
    public void Claim30GemsReward()
    {
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        Global.IsSpaceStreetAllLevelsCompleted = true;
        city15RewardScreen.SetActive(false);
        GameManager.TG += 20;
        MainMenuState.instance.UpdateTreasury();
        PBManager.instance.SaveSpaceStreetData();
      
    }


    /// <summary>
    /// Shows the first-quest-completed onboarding once quest activation onboarding is done and
    /// claiming is not. It stops at the first unlocked quest, so the prompt appears at most once
    /// per call.
    /// </summary>
    public void ShowQuestOnboarding()
    {
        if (Global.IsQuestActivatedOnBoardingDone && !Global.IsQuestClaimedOnBoardingDone)
        {
            for (int i = 0; i < CustomQuestManager.currentQuest.Length; i++)
            {
                if (Global.isQuestUnlocked[i])
                {
                    OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.GreatWorkCompletedFirstQuest);
                    OnBoarding.instance.onBoardingPlaying = true;
                    break;
                }
            }
        }
    }
   
    /// <summary>
    /// Counts the city's levels that have 1, 2 or 3 stars over the slice starting at cityID times
    /// the level count. With stars 3, 0, 1 the count is 2; any other value is ignored.
    /// </summary>
    void CalculateLevelsCompleted()
    {
        int initialLevelIndex = Global.cityID * Global.totalLevelsPerCity[Global.cityID];
        CitySelectionState.levelCompleted = 0;
        for (int i = initialLevelIndex; i < initialLevelIndex + Global.totalLevelsPerCity[Global.cityID]; i++)
        {
            if (Global.starsAchievedPerLevel[i] == 3)
                CitySelectionState.levelCompleted += 1;
            else if (Global.starsAchievedPerLevel[i] == 2)
                CitySelectionState.levelCompleted += 1;
            else if (Global.starsAchievedPerLevel[i] == 1)
                CitySelectionState.levelCompleted += 1;
        }
    }

    /// <summary>
    /// Reveals stars after the screen opens. Each star is lit and its particles play, then a 0.3 s
    /// wait, then its numbered sound; the third also plays the win jingle. Ticket mode shows the
    /// ticket and always uses the third-star sound. Sound names are parsed into SoundState, so each
    /// must exist.
    /// </summary>
    IEnumerator DisplayStars(int starsAchieved)
    {
        if (Global.isChallengeEnabled[Global.cityID] && Global.isChallangeUnlocked[Global.cityID] && !CitySelectionState.isPlayButtonClicked || (SeasonalEventManager.isSeasonalEventRunning && SeasonalEventManager.IsSeasonalEventClicked == 1))
        {
            ChallengeResultTicketEnb.SetActive(true);
            TicketParticles.Play();
            string SFXState = "SFX_STAR_ACHIEVED_" + 3;
            yield return new WaitForSeconds(0.3f);
            SoundManager.instance.PlaySFX((SoundState)Enum.Parse(typeof(SoundState), SFXState));
            SoundManager.instance.PlaySFX(SoundState.SFX_WIN_3_STARS);

        }
        else
        {
            for (int i = 0; i < starsAchieved; i++)
            {
                resultScreenStars[i].SetActive(true);
                starParticles[i].Play();
                string SFXState = "SFX_STAR_ACHIEVED_" + (i + 1);
                yield return new WaitForSeconds(0.3f);
                SoundManager.instance.PlaySFX((SoundState)Enum.Parse(typeof(SoundState), SFXState));
                if (i == 2)
                {
                    SoundManager.instance.PlaySFX(SoundState.SFX_WIN_3_STARS);
                }
            }
        }

        // The buttons appear only after the last star, and the cloud save is queued 2 seconds
        // later.
        buttonsParent.SetActive(true);
        Invoke("SaveLevelData", saveDataTimeInterval);
    }

    /// <summary>
    /// Queues -1 in the list of keys to push to the cloud, only once however many results trigger
    /// it.
    /// </summary>
    void SaveLevelData()
    {
        if (!Global.listOfKeysToBePushedtoCloud.Contains(-1))
        {
            Global.listOfKeysToBePushedtoCloud.Add(-1);
        }
    }

    /// <summary>
    /// Replays the level: it resets level counters and the city's kitchen, marks the next result as
    /// failed by default, switches to InGameState and reloads the city scene. The order is kept:
    /// the state changes before the scene loads.
    /// </summary>
    public void Retry()
    {
        if (MenuSystem.isBackDisabled)
        {
            return;
        }

        AdManager.instance.isAdShownOnResultScreen = false;
        isQuestConditionChecked = false;

        // The level-up block and the first-level retry event apply only while the result screen is
        // the current state.
        if (Global.isPlayerLevelUp && MenuSystem.instance.CurrentStateID == StateID.LevelResultState)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
            return;
        }

        if (MenuSystem.instance.CurrentStateID == StateID.LevelResultState && Global.levelNumber == 1 && !Global.IsFTUENonLinear_RetryFirstLevel)
        {
            Global.IsFTUENonLinear_RetryFirstLevel = true;
            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.ftue_l1_nonLinear_retry_first_level);
        }

        // Hides the success particles if still playing so they do not carry into the next level.
        if (levelSuccessParticle.isPlaying)
        {
            levelSuccessParticle.transform.parent.gameObject.SetActive(false);
            levelSuccessParticle.gameObject.SetActive(false);
            levelSuccessParticle.Stop();
        }

        GetComponent<InGameState>().bgOverlay.SetActive(true);
        Global.noOfCustomersServedInCurrentLevel = 0;
        Global.tipEarnedInCurrentLevel = 0;
        GameManager.instance.ResetCoinLabel();

	
        // Resets the kitchen of the current city; ids 15 to 23 reset nothing. Bakery also counts
        // an immediate replay and re-checks missions.
        switch (Global.cityID)
        {
            case 0:
                KitchenManager.instance.ResetProgress();
                break;
            case 1:
                PizzaKitchenManager.instance.ResetProgress();
                break;
            case 2:
                MaxiconKitchenManager.instance.ResetProgress();
                break;
            case 3:
                BakeryKitchenManager.instance.ResetProgress();
                Global.RepetALevelRightAfterPlayingIt++;
                MissionSystemManager.instance.CheckMissions();
                break;
            case 4:
                SandwichKitchenManager.instance.ResetProgress();
                break;
            case 5:
                AsianKitchenManager.instance.ResetProgress();
                break;
            case 6:
                BBQKitchenManager.instance.ResetProgress();
                break;
            case 7:
                BreakfastKitchenManager.instance.ResetProgress();
                break;
            case 8:
                WaffleKitchenManager.instance.ResetProgress();
                break;
            case 9:
                IcecreamKitchenManager.instance.ResetProgress();
                break;
            case 10:
                BubbleTeaKitchenManager.instance.ResetProgress();
                break;
            case 11:
                FishAndChipsKitchenManager.instance.ResetProgress();
                break;
            case 12:
                AlpineKitchenManager.instance.ResetProgress();
                break;
            case 13:
                TapasKitchenManager.instance.ResetProgress();
                break;
            case 14:
                SpaceStreetKitchenManager.instance.ResetProgress();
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

        if (GameManager.instance.currentCustomerDetails != null)
        {
            GameManager.instance.currentCustomerDetails.Clear();
        }

        SoundManager.instance.RemoveAllSFXFromList();
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        // Makes the next result start as failed until OnEnter finds a star.
        if (!isLevelFailed)
        {
            isLevelFailed = true;
        }

        isSoundPlayed = false;
        GetComponent<MenuSystem>().changeState(StateID.InGameState, false);

        SoundManager.instance.StopBGSound();
        SoundManager.instance.DecreaseBGVolume(1);
        //Reset game data and values
        System.GC.Collect();
        // Real time at load start, kept for measuring the load delay.
        Global.loadDelay = Time.realtimeSinceStartup;
        MenuSystem.isBackDisabled = false;
        // Scene names are "City" plus the id plus one: city 0 loads "City1", city 14 loads
        // "City15".
        SceneManager.LoadScene("City" + (Global.cityID + 1));
    }

    /// <summary>
    /// Leaves through the settings reset handler; ExitInGame invokes it one second after the demo
    /// level's cloud animation starts.
    /// </summary>
    public void GotoLevelSection()
    {
		GetComponent<SettingScript>().OnClickReset();
    }


    /// <summary>
    /// Next button handler. Early returns come first: daily quest onboarding, the demo level, back
    /// disabled, a pending level-up, an open challenge or seasonal reward popup, an open rate
    /// popup. Otherwise it resets the kitchen, unlocks items for the next level after a pass, and
    /// picks the next menu from upgrade and star totals.
    /// </summary>
    public void ExitInGame()
    {

        // Before daily quest onboarding is done, an enabled daily quest sends the player straight
        // to city selection.
        if (!Global.isDailyQuestGeneralOnBoardingDone)
        {
            DailyQuestManager.Instance.checkQuestEnabledOrNot();

            if (DailyQuestManager.isDailyQuestEnabled == 1)
            {
                DailyQuestManager.Instance.SetQuestDataOnGameStart();
                OnClickCitySelectionButton();
                return;
            }

        }

        // The demo level closes with the cloud animation and leaves one second later.
        if (ServerDataHandler.OpenDemoLevel)
        {
            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.LevelResultHandOnBoarding);
            OnBoarding.instance.onBoardingPlaying = false;
            GetComponent<MenuSystem>().cloudObject.transform.parent.gameObject.SetActive(true);
            GetComponent<MenuSystem>().cloudObject.SetActive(true);
            GetComponent<MenuSystem>().cloudAnimator.SetTrigger("CloudClose");
            MenuSystem.isBackDisabled = false;
            Invoke("GotoLevelSection", 1);
            return;
        }
        isQuestConditionChecked = false;
        if (MenuSystem.isBackDisabled)
        {
            return;
        }

        AdManager.instance.isAdShownOnResultScreen = false;
        if (Global.isPlayerLevelUp)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
            return;
        }
        // An open reward popup is claimed first, and the player stays on this screen.
        if (GetComponent<LevelSelection>().challengeRewardPopup.activeSelf)
        {
            GetComponent<LevelSelection>().ClaimChallangeReward();
            return;
        }

        if (Global.cityID == 0 && GetComponent<LevelSelection>().SeasonalEventRewardPopup.activeSelf)
        {
            GetComponent<LevelSelection>().ClaimSeasonalReward();
            return;
        }

        // The first tap after the rate popup only closes it and brings back the menu HUD.
        if (Global.cityID == 0 && RateUspopup!=null  && RateUspopup.activeSelf)
        {
            RateUspopup.transform.parent.gameObject.SetActive(false);
            RateUspopup.SetActive(false);
            menuHUD.transform.parent.gameObject.SetActive(true);
            menuHUD.SetActive(true);
            return;
        }

        if (levelSuccessParticle.isPlaying)
        {
            levelSuccessParticle.transform.parent.gameObject.SetActive(false);
            levelSuccessParticle.gameObject.SetActive(false);
            levelSuccessParticle.Stop();
        }
        Global.noOfCustomersServedInCurrentLevel = 0;
        Global.tipEarnedInCurrentLevel = 0;
        switch (Global.cityID)
        {
            case 0:
                KitchenManager.instance.ResetProgress();
                break;
            case 1:
                PizzaKitchenManager.instance.ResetProgress();
                break;
            case 2:
                MaxiconKitchenManager.instance.ResetProgress();
                break;
            case 3:
                BakeryKitchenManager.instance.ResetProgress();
                break;
            case 4:
                SandwichKitchenManager.instance.ResetProgress();
                break;
            case 5:
                AsianKitchenManager.instance.ResetProgress();
                break;
            case 6:
                BBQKitchenManager.instance.ResetProgress();
                break;
            case 7:
                BreakfastKitchenManager.instance.ResetProgress();
                break;
            case 8:
                WaffleKitchenManager.instance.ResetProgress();
                break;
            case 9:
                IcecreamKitchenManager.instance.ResetProgress();
                break;
            case 10:
                BubbleTeaKitchenManager.instance.ResetProgress();
                break;
            case 11:
                FishAndChipsKitchenManager.instance.ResetProgress();
                break;
            case 12:
                AlpineKitchenManager.instance.ResetProgress();
                break;
            case 13:
                TapasKitchenManager.instance.ResetProgress();
                break;
            case 14:
                SpaceStreetKitchenManager.instance.ResetProgress();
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

        if (GameManager.instance.currentCustomerDetails != null)
        {
            GameManager.instance.currentCustomerDetails.Clear();
        }

        isSoundPlayed = false;
        // After a pass, the city's kitchen unlocks items for the next level before isLevelFailed
        // is reset.
        if (!isLevelFailed)
        {
            switch (Global.cityID)
            {
                case 0:
                    KitchenManager.instance.CheckForItemUnlocking(Global.levelNumber + 1);
                    break;
                case 1:
                    PizzaKitchenManager.instance.CheckForItemUnlocking(Global.levelNumber + 1);
                    break;
                case 2:
                    MaxiconKitchenManager.instance.CheckForItemUnlocking(Global.levelNumber + 1);
                    break;
                case 3:
                    BakeryKitchenManager.instance.CheckForItemUnlocking(Global.levelNumber + 1);
                    break;
                case 4:
                    SandwichKitchenManager.instance.CheckForItemUnlocking(Global.levelNumber + 1);
                    break;
                case 5:
                    AsianKitchenManager.instance.CheckForItemUnlocking(Global.levelNumber + 1);
                    break;
                case 6:
                    BBQKitchenManager.instance.CheckForItemUnlocking(Global.levelNumber + 1);
                    break;
                case 7:
                    BreakfastKitchenManager.instance.CheckForItemUnlocking(Global.levelNumber + 1);
                    break;
                case 8:
                    WaffleKitchenManager.instance.CheckForItemUnlocking(Global.levelNumber + 1);
                    break;
                case 9:
                    IcecreamKitchenManager.instance.CheckForItemUnlocking(Global.levelNumber + 1);
                    break;
                case 10:
                    BubbleTeaKitchenManager.instance.CheckForItemUnlocking(Global.levelNumber + 1);
                    break;
                case 11:
                    FishAndChipsKitchenManager.instance.CheckForItemUnlocking(Global.levelNumber + 1);
                    break;
                case 12:
                    AlpineKitchenManager.instance.CheckForItemUnlocking(Global.levelNumber + 1);
                    break;
                case 13:
                    TapasKitchenManager.instance.CheckForItemUnlocking(Global.levelNumber + 1);
                    break;
                case 14:
                    SpaceStreetKitchenManager.instance.CheckForItemUnlocking(Global.levelNumber + 1);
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
            isLevelFailed = true;
        }
        GameManager.instance.ResetCoinLabel();

        SoundManager.instance.RemoveAllSFXFromList();
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);


        // Pasta upgrade onboarding goes to the upgrade menu only when Pizza Street is past level 1
        // and the coins cover the level-1 cost of the third pasta appliance; otherwise it goes to
        // level selection.
        if (!Global.isUpgradeScreenOnBoardingDone && Global.cityID == 0 && !ServerDataHandler.OpenDemoLevel) //city 0
        {
            if (Global.latestLevelUnlocked[(int)WorldTypeID.PizzaStreet] > 1 && GameManager.TC >= UpgradeManager.applianceUpgradePerCity[(int)WorldTypeID.PastaStreet].applianceUpgrade[2].upgradeCostCoins[1])
            {
                GetComponent<MenuSystem>().changeState(StateID.UpgradeMenuState, false);
            }
            else
            {
                GetComponent<MenuSystem>().changeState(StateID.LevelSelectionState, false);
            }
        }
        else
        {
            // Three checks follow: ingredients, products and appliances, each at maximum upgrade
            // level. Any item below its maximum makes the result false.
            bool isIngredientUpgradeToMaxLevel = true;
            for (int i = 0; i < UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade.Length; i++)
            {
                if (UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[i].upgradeLevel != UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[i].maxUpgradeLevel)
                {
                    isIngredientUpgradeToMaxLevel = false;
                    break;
                }
            }
            bool isProductUpgradeToMaxLevel = true;
            for (int i = 0; i < UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade.Length; i++)
            {
                // Products with id 8, 9 or 10 are left out of the product check.
                int productId = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[i].productID;
                if (productId != 8 && productId != 9 && productId != 10)
                {
                    if (UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[i].upgradeLevel != UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[i].maxUpgradeLevel)
                    {
                        isProductUpgradeToMaxLevel = false;
                        break;
                    }
                }
            }
            bool isApplianceUpgradedToMaxLevel = true;
            for (int i = 0; i < UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade.Length; i++)
            {
                if (UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[i].upgradeLevel != UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[i].maxUpgradeLevel)
                {
                    isApplianceUpgradedToMaxLevel = false;
                    break;
                }
            }

            // Get the auto cooker status
            switch (Global.cityID)
            {
                // An auto cooker or oven that is unlocked, not bought and whose timer has not
                // ended counts as an appliance below maximum, which sends the player to the
                // upgrade menu.
                case 0:
                    GetComponent<UpgradeMenuState>().CheckForAutoCookerUnlocked();
                    if (Global.isAutoCookerUnlockedForPasta && !Global.isAutoCookerPurchased && !Global.isAutoCookerPurchasedTimerEnd)
                        isApplianceUpgradedToMaxLevel = false;
                    break;
                case 2:
                    GetComponent<UpgradeMenuState>().CheckForAutoCookerUnlockedTexMex();
                    if (Global.isAutoCookerUnlockedForMaxicon && !Global.isAutoCookerPurchasedForMaxicon && !Global.isAutoCookerPurchasedTimerEndTexMex)
                        isApplianceUpgradedToMaxLevel = false;
                    break;
                
                case 5:
                    GetComponent<UpgradeMenuState>().CheckForAutoCookerUnlockedAsian();
                    if (Global.isAutoCookerUnlockedForAsian && !Global.isAutoCookerPurchasedForAsian && !Global.isAutoCookerPurchasedTimerEndAsian)
                        isApplianceUpgradedToMaxLevel = false;
                    break;
                case 6:
                    GetComponent<UpgradeMenuState>().CheckForAutoOvenUnlockedBBQ();
                    if (Global.isAutoOvenUnlockedForBBQ && !Global.isAutoOvenPurchasedForBBQ && !Global.isAutoOvenPurchasedTimerEndBBQ)
                        isApplianceUpgradedToMaxLevel = false;
                    break;
                case 7:
                    GetComponent<UpgradeMenuState>().CheckForAutoCookerUnlockedBreakFast();
                    if (Global.isAutoCookerUnlockedForBreakFast && !Global.isAutoCookerPurchasedForBreakFast && !Global.isAutoCookerPurchasedTimerEndBreakFast)
                        isApplianceUpgradedToMaxLevel = false;
                    break;
                case 9:
                    GetComponent<UpgradeMenuState>().CheckForAutoCookerUnlockedIceCream();
                    if (Global.isAutoCookerUnlockedForIceCream && !Global.isAutoCookerPurchasedForIceCream && !Global.isAutoCookerPurchasedTimerEndIceCream)
                        isApplianceUpgradedToMaxLevel = false;
                    break;
                case 10:
                    GetComponent<UpgradeMenuState>().CheckForAutoCookerUnlockedBubbleTea();
                    if (Global.isAutoCookerUnlockedForBubbleTea && !Global.isAutoCookerPurchasedForBubbleTea && !Global.isAutoCookerPurchasedTimerEndBubbleTea)
                        isApplianceUpgradedToMaxLevel = false;
                    break;
                case 12:
                    GetComponent<UpgradeMenuState>().CheckForAutoCookerUnlockedAlpine();
                    if (Global.isAutoCookerUnlockedForAlpine && !Global.isAutoCookerPurchasedForAlpine && !Global.isAutoCookerPurchasedTimerEndAlpine)
                        isApplianceUpgradedToMaxLevel = false;
                    break;                    
                case 13:
                    GetComponent<UpgradeMenuState>().CheckForAutoCookerUnlockedTapas();
                    if (Global.isAutoCookerUnlockedForTapas && !Global.isAutoCookerPurchasedForTapas && !Global.isAutoCookerPurchasedTimerEndTapas)
                        isApplianceUpgradedToMaxLevel = false;
                    break;
                case 14:
                    GetComponent<UpgradeMenuState>().CheckForAutoCookerUnlockedSpaceStreet();
                    if (Global.isAutoCookerUnlockedForSpaceStreet && !Global.isAutoCookerPurchasedForSpaceStreet && !Global.isAutoCookerPurchasedTimerEndSpaceStreet)
                        isApplianceUpgradedToMaxLevel = false;
                    break;
                default:
                    break;
            }

            // Interior upgrades, read from the exterior list, decide whether the exterior screen
            // is offered.
            bool isInteriorUpgradeToMaxLevel = true;
            for (int i = 0; i < UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade.Length; i++)
            {
                if (UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[i].upgradeLevel != UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[i].maxUpgradeLevel)
                {
                    isInteriorUpgradeToMaxLevel = false;
                    break;
                }
            }

            // Same star tally as CalculateLevelsCompleted, plus a count of three-star levels. With
            // stars 3, 2, 0 it gives 2 levels with stars and 1 finished.
            int initialLevelIndex = Global.cityID * Global.totalLevelsPerCity[Global.cityID];
            int starsCompleted = 0;
            int levelFinished = 0;
            for (int i = initialLevelIndex; i < initialLevelIndex + Global.totalLevelsPerCity[Global.cityID]; i++)
            {
                if (Global.starsAchievedPerLevel[i] == 3)
                {
                    levelFinished++;
                    starsCompleted++;
                }
                else if (Global.starsAchievedPerLevel[i] == 2)
                {
                    starsCompleted++;
                }
                else if (Global.starsAchievedPerLevel[i] == 1)
                {
                    starsCompleted++;
                }
            }


            // Space Street: a tally exactly 10 below the city total is treated as the full total
            // for both counts.
            if (Global.cityID == 14)
            {
                if(starsCompleted == Global.totalLevelsPerCity[Global.cityID] - 10)
                {
                    starsCompleted = Global.totalLevelsPerCity[Global.cityID];
                }
                if (levelFinished == Global.totalLevelsPerCity[Global.cityID] - 10)
                {
                    levelFinished = Global.totalLevelsPerCity[Global.cityID];
                }
            }
            bool isStateChanged = false;
            // All levels starred, or all three-starred, with that popup not yet shown, sends a
            // play-button session outside a seasonal event to city selection with allLevelComplete
            // set.
            if ((starsCompleted == Global.totalLevelsPerCity[Global.cityID] && !Global.lastLevelPopUpShowedPerCity[Global.cityID]) || (!Global.lastLevelPopUpShowedPerCityWithAll3StarComplete[Global.cityID] && levelFinished == Global.totalLevelsPerCity[Global.cityID]))
            {
                if (CitySelectionState.isPlayButtonClicked)
                {
                    if(!SeasonalEventManager.isSeasonalEventRunning || SeasonalEventManager.IsSeasonalEventClicked != 1)
                    {
                        Global.allLevelComplete = true;
                        CitySelectionStateButton();
                        isStateChanged = true;
                    }
                    
                }
            }
            // Normal-mode routing: exterior upgrade on every fifth level with interiors not maxed
            // (Space Street uses the upgrade menu), city selection when everything is maxed and
            // every level unlocked, level selection when everything is maxed, otherwise the
            // upgrade menu.
            if (!isStateChanged && !Global.isChallengeEnabled[Global.cityID])
            {
                if (!(SeasonalEventManager.isSeasonalEventRunning && SeasonalEventManager.EventParticipated && SeasonalEventManager.IsSeasonalEventClicked == 1))
                {
                    if (Global.levelNumber % countForNavigationToExteriorUpgradeScreen == 0 && !isInteriorUpgradeToMaxLevel)
                    {
                        if (Global.cityID == 14)
                        {
                            GetComponent<MenuSystem>().changeState(StateID.UpgradeMenuState, false);
                        }
                        else
                        {
                            GetComponent<MenuSystem>().changeState(StateID.ExteriorUpgradeState, false);
                        }
                    }
                    else if (isIngredientUpgradeToMaxLevel && isProductUpgradeToMaxLevel && isApplianceUpgradedToMaxLevel)
                    {
                        if (Global.latestLevelUnlocked[Global.cityID] > Global.totalLevelsPerCity[Global.cityID])
                        {
                            CitySelectionStateButton();
                        }
                        else
                        {
                            GetComponent<MenuSystem>().changeState(StateID.LevelSelectionState, false);
                        }
                    }
                    else
                    {
                        GetComponent<MenuSystem>().changeState(StateID.UpgradeMenuState, false);
                    }
                    isStateChanged = true;
                }
            }


            // Event and challenge routing: the last event or challenge level goes to level
            // selection. Other levels follow the same fifth-level and upgrade rules, using the
            // event or challenge level number.
            if (!isStateChanged)
            {
                if (SeasonalEventManager.isSeasonalEventRunning && SeasonalEventManager.EventParticipated && SeasonalEventManager.IsSeasonalEventClicked == 1)
                {
                    if (Global.seasonalEventLevelNo % 15 == 0)
                    {
                        GetComponent<MenuSystem>().changeState(StateID.LevelSelectionState, false);
                    }
                    else
                    {
                        if (Global.seasonalEventLevelNo % countForNavigationToExteriorUpgradeScreen == 0 && !isInteriorUpgradeToMaxLevel)
                        {
                            GetComponent<MenuSystem>().changeState(StateID.ExteriorUpgradeState, false);
                        }
                        else if (isIngredientUpgradeToMaxLevel && isProductUpgradeToMaxLevel && isApplianceUpgradedToMaxLevel)
                        {
                            GetComponent<MenuSystem>().changeState(StateID.LevelSelectionState, false);
                        }
                        else
                        {
                            GetComponent<MenuSystem>().changeState(StateID.UpgradeMenuState, false);
                        }
                    }
                }
                else
                {
                    // Challenge levels divisible by the city's challenge count go to level
                    // selection, e.g. level 10 of 10.
                    if (Global.challangeLevelNumber % Global.totalChallengeLevelsPerCity[Global.cityID] == 0)
                    {
                        GetComponent<MenuSystem>().changeState(StateID.LevelSelectionState, false);
                    }
                    else
                    {
                        if (Global.challangeLevelNumber % countForNavigationToExteriorUpgradeScreen == 0 && !isInteriorUpgradeToMaxLevel)
                        {
                            GetComponent<MenuSystem>().changeState(StateID.ExteriorUpgradeState, false);
                        }
                        else if (isIngredientUpgradeToMaxLevel && isProductUpgradeToMaxLevel && isApplianceUpgradedToMaxLevel)
                        {
                            GetComponent<MenuSystem>().changeState(StateID.LevelSelectionState, false);
                        }
                        else
                        {
                            GetComponent<MenuSystem>().changeState(StateID.UpgradeMenuState, false);
                        }
                    }
                }
            }
        }

        // The rate popup opens once when the latest level unlocked reaches 6; after that it needs
        // count at 3 or more and two or more stars. This runs after the state change above.
        if (Global.latestLevelUnlocked[Global.cityID] >= 6 && !Global.Enable_count == true)
        {
            RateUspopup.transform.parent.gameObject.SetActive(true);
            RateUspopup.SetActive(true);
            Global.Enable_count = true;
        }
        else
        {
            if (count >= 3 && starAchieved >= 2)
            {
                RateUspopup.transform.parent.gameObject.SetActive(true);
                RateUspopup.SetActive(true);
                count = 0;
            }
        }
        // Restores background volume halved in OnEnter.
        SoundManager.instance.DecreaseBGVolume(1);
    }

    /// <summary>
    /// Home button: it returns early when back is disabled or a level-up is pending, sends the
    /// first-level go-home event once, sets allLevelComplete under the same rule as ExitInGame,
    /// unlocks next-level items after a pass, then leaves through CitySelectionStateButton.
    /// </summary>
    public void OnClickCitySelectionButton()
    {
        if (MenuSystem.isBackDisabled)
        {
            return;
        }

        AdManager.instance.isAdShownOnResultScreen = false;
        isQuestConditionChecked = false;
        if (Global.isPlayerLevelUp)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
            return;
        }

		if (Global.levelNumber == 1 && !Global.IsFTUENonLinear_GoHomeAtLevel1End)
		{
			Global.IsFTUENonLinear_GoHomeAtLevel1End = true;
			AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.ftue_L1_nonLinear_go_home_at_level1_end);
		}

        int initialLevelIndex = Global.cityID * Global.totalLevelsPerCity[Global.cityID];
        int starsCompleted = 0;
        int levelFinished = 0;
        for (int i = initialLevelIndex; i < initialLevelIndex + Global.totalLevelsPerCity[Global.cityID]; i++)
        {
            if (Global.starsAchievedPerLevel[i] == 3)
            {
                levelFinished++;
                starsCompleted++;
            }
            else if (Global.starsAchievedPerLevel[i] == 2)
            {
                starsCompleted++;
            }
            else if (Global.starsAchievedPerLevel[i] == 1)
            {
                starsCompleted++;
            }
        }

        // All levels starred, or all three-starred, with that popup unshown, flags
        // allLevelComplete for play-button sessions outside seasonal events.
        if ((starsCompleted == Global.totalLevelsPerCity[Global.cityID] && !Global.lastLevelPopUpShowedPerCity[Global.cityID])
            || (!Global.lastLevelPopUpShowedPerCityWithAll3StarComplete[Global.cityID] && levelFinished == Global.totalLevelsPerCity[Global.cityID]))
        {
            if (CitySelectionState.isPlayButtonClicked)
            {
                if (!SeasonalEventManager.isSeasonalEventRunning || SeasonalEventManager.IsSeasonalEventClicked != 1)
                {
                    Global.allLevelComplete = true;
                }
            }            
        }

        if (!isLevelFailed)
        {
            switch (Global.cityID)
            {
                case 0:
                    KitchenManager.instance.CheckForItemUnlocking(Global.levelNumber + 1);
                    break;
                case 1:
                    PizzaKitchenManager.instance.CheckForItemUnlocking(Global.levelNumber + 1);
                    break;
                case 2:
                    MaxiconKitchenManager.instance.CheckForItemUnlocking(Global.levelNumber + 1);
                    break;
                case 3:
                    BakeryKitchenManager.instance.CheckForItemUnlocking(Global.levelNumber + 1);
                    break;
                case 4:
                    SandwichKitchenManager.instance.CheckForItemUnlocking(Global.levelNumber + 1);
                    break;
                case 5:
                    AsianKitchenManager.instance.CheckForItemUnlocking(Global.levelNumber + 1);
                    break;
                case 6:
                    BBQKitchenManager.instance.CheckForItemUnlocking(Global.levelNumber + 1);
                    break;
                case 7:
                    BreakfastKitchenManager.instance.CheckForItemUnlocking(Global.levelNumber + 1);
                    break;
                case 8:
                    WaffleKitchenManager.instance.CheckForItemUnlocking(Global.levelNumber + 1);
                    break;
                case 9:
                    IcecreamKitchenManager.instance.CheckForItemUnlocking(Global.levelNumber + 1);
                    break;
                case 10:
                    BubbleTeaKitchenManager.instance.CheckForItemUnlocking(Global.levelNumber + 1);
                    break;
                case 11:
                    FishAndChipsKitchenManager.instance.CheckForItemUnlocking(Global.levelNumber + 1);
                    break;
                case 12:
                    AlpineKitchenManager.instance.CheckForItemUnlocking(Global.levelNumber + 1);
                    break;
                case 13:
                    TapasKitchenManager.instance.CheckForItemUnlocking(Global.levelNumber + 1);
                    break;
                case 14:
                    SpaceStreetKitchenManager.instance.CheckForItemUnlocking(Global.levelNumber + 1);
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

            isLevelFailed = true;
        }
        CitySelectionStateButton();
    }

    /// <summary>
    /// Shared exit to city selection, also used from ExitInGame. It resets counters, particles, the
    /// kitchen and customer details, and turns off the game-over sound for this component.
    /// </summary>
    public void CitySelectionStateButton()
    {
        Global.noOfCustomersServedInCurrentLevel = 0;
        Global.tipEarnedInCurrentLevel = 0;
        if (levelSuccessParticle.isPlaying)
        {
            levelSuccessParticle.transform.parent.gameObject.SetActive(false);
            levelSuccessParticle.gameObject.SetActive(false);
            levelSuccessParticle.Stop();
        }

        playSound = false;
        GameManager.instance.ResetCoinLabel();
        switch (Global.cityID)
        {
            case 0:
                KitchenManager.instance.ResetProgress();
                break;
            case 1:
                PizzaKitchenManager.instance.ResetProgress();
                break;
            case 2:
                MaxiconKitchenManager.instance.ResetProgress();
                break;
            case 3:
                BakeryKitchenManager.instance.ResetProgress();
                break;
            case 4:
                SandwichKitchenManager.instance.ResetProgress();
                break;
            case 5:
                AsianKitchenManager.instance.ResetProgress();
                break;
            case 6:
                BBQKitchenManager.instance.ResetProgress();
                break;
            case 7:
                BreakfastKitchenManager.instance.ResetProgress();
                break;
            case 8:
                WaffleKitchenManager.instance.ResetProgress();
                break;
            case 9:
                IcecreamKitchenManager.instance.ResetProgress();
                break;
            case 10:
                BubbleTeaKitchenManager.instance.ResetProgress();
                break;
            case 11:
                FishAndChipsKitchenManager.instance.ResetProgress();
                break;
            case 12:
                AlpineKitchenManager.instance.ResetProgress();
                break;
            case 13:
                TapasKitchenManager.instance.ResetProgress();
                break;
            case 14:
                SpaceStreetKitchenManager.instance.ResetProgress();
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

        if (GameManager.instance.currentCustomerDetails != null)
        {
            GameManager.instance.currentCustomerDetails.Clear();
        }


        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        isSoundPlayed = false;
        // Called from the pause menu, the level counts as an abandoned attempt. The attempt event
        // goes out with the stars lit so far, or with none in ticket mode.
        if (MenuSystem.instance.CurrentStateID == StateID.PauseMenuState)
        {
			Global.gcSourced = GameManager.coinsCollected.ToString();
			Global.pcSourced = "0";
            Global.gcSourcedDouble = GameManager.coinsCollected;
            Global.pcSourcedDouble = 0;
            Global.earnedXP = Global.totalXPEarned - Global.earnedXP;
			Global.earnedStars = 0;
            if(Global.isChallangeUnlocked[Global.cityID] && Global.isChallengeEnabled[Global.cityID] && !CitySelectionState.isPlayButtonClicked)
            {
                AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.challenge_level_attempt);
            }
            else if(SeasonalEventManager.isSeasonalEventRunning && SeasonalEventManager.IsSeasonalEventClicked == 1)
            {
                AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.challenge_level_attempt);
            }
            else
            {
                for (int i = 0; i < GameManager.instance.goldStar.Length; i++)
                {
                    if (GameManager.instance.goldStar[i].activeSelf)
                    {
                        Global.earnedStars++;
                    }
                }
                Debug.Log("Global.levelNumber:\t" + Global.levelNumber);
                Debug.Log("in pause screen2");
                AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.level_attempt);
            }
        }
        SoundManager.instance.RemoveAllSFXFromList();
        SoundManager.instance.StopBGSound();

        // Tells city selection it was reached from gameplay, then starts the cloud transition.
        Global.loadCitySelectionStateFromIngame = true;
        MenuSystem.instance.CloudStateTransition(0);
    }

    /// <summary>
    /// Hides the result screen, overlay and gameplay and disables Update. Rebind puts the animator
    /// back to its defaults so the next first entry can replay it.
    /// </summary>
    public override void OnExit()
    {
        enabled = false;
        if (AdManager.instance.coinParticle != null)
        {
            AdManager.instance.coinParticle.SetActive(false);
        }
        bgOverlay.SetActive(false);
        resultScreen.transform.parent.gameObject.SetActive(false);
        resultScreen.SetActive(false);
        resultScreen.GetComponent<Animator>().Rebind();
        gameplay.SetActive(false);
    }

    /// <summary>
    /// Back or Escape closes the topmost thing first: an onboarding step (only marks a tap), the
    /// Space Street reward, the ad cap popup, a notification, reward popups, the level-up screen,
    /// the bonus info popup. With none of these open, it runs ExitInGame.
    /// </summary>
    public override void OnBack()
    {
        if (OnBoarding.instance.onBoardingPlaying)
        {
            Global.isTapped = true;
            return;
        }

        if(city15RewardScreen.activeSelf)
        {
            Claim30GemsReward();
            return;
        }

        if (AdManager.instance != null && AdManager.instance.cappedTVObjects.NextAdAvailablePopup != null && AdManager.instance.cappedTVObjects.NextAdAvailablePopup.activeSelf)
        {
            AdManager.instance.DisableCapTVAdPopup();
            return;
        }

        if (MainMenuState.instance.notificationPopUp.activeSelf)
        {
            MainMenuState.instance.DisableNotificationPopUp();
            return;
        }
        if (MenuSystem.instance.GetComponent<LevelSelection>().SeasonalEventRewardPopup != null && MenuSystem.instance.GetComponent<LevelSelection>().SeasonalEventRewardPopup.activeSelf)
        {
            MenuSystem.instance.GetComponent<LevelSelection>().ClaimSeasonalReward();
        }
        else if (MenuSystem.instance.GetComponent<LevelSelection>().challengeRewardPopup != null && MenuSystem.instance.GetComponent<LevelSelection>().challengeRewardPopup.activeSelf)
        {
            MenuSystem.instance.GetComponent<LevelSelection>().ClaimChallangeReward();
        }      
        else if (Global.isPlayerLevelUp || MainMenuState.instance.playerLevelUpScreen.activeSelf || MainMenuState.instance.newCityUnlockLevelUpScreen.activeSelf)
        {
            MenuSystem.instance.GetComponent<MainMenuState>().DisableLevelUpScreen();
        }
        else if (bonusInfoPopup.activeSelf)
        {
            OnClickBonusHelp(0);
        }
        else
        {
            ExitInGame();
        }
    }

    /// <summary>
    /// Runs only while enabled, from OnEnter until OnExit.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnBack();
        }
        // Plays the game-over sound once per result, only after a failure and while playSound
        // holds; isSoundPlayed is set on wins too, so a win plays nothing here.
        if (resultScreen.activeInHierarchy && !isSoundPlayed && playSound)
        {
            if (isLevelFailed)
            {
                SoundManager.instance.PlaySFX(SoundState.SFX_GAMEOVER);
            }

            isSoundPlayed = true;
        }
    }


    /// <summary>
    /// 0 closes the bonus info popup, 1 opens it; other values only play the tap sound.
    /// </summary>
    public void OnClickBonusHelp(int i)
    {
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        switch (i)
        {
            // close
            case 0:
                bonusInfoPopup.SetActive(false);
                break;
            // open
            case 1:
                bonusInfoPopup.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Updates the persistent streaks and may show the offer button. With winStreak fixed at 0, any
    /// star counts as a win. Online, a fifth straight win or second straight loss clears both
    /// streaks and shows the button when an offer day is active. Offline, the streaks keep growing
    /// until a check runs online.
    /// </summary>
    void CheckPitchButtonState(int stars)
    {
        int winStreak = 0;

        // Transform.Find returns null if no child has this name, and reading .gameObject from it
        // then throws.
        pitchOfferButton = resultScreen.transform.Find("ChineseEventOfferButton").gameObject;

        if (stars > winStreak)
        {
            WinStreak++;
            LoseStreak = 0;
        }
        else
        {
            LoseStreak++;
            WinStreak = 0;
        }
        if (MenuSystem.CheckInternetConnection())
        {
            if (WinStreak >= 5 || LoseStreak >= 2)
            {
                WinStreak = 0;
                LoseStreak = 0;
                if (pitchOfferButton && ChineseNewYearEvent.instance.GetOfferDay() != -1)
                {
                    pitchOfferButton.SetActive(true);

                    // A click listener is added each time the button is shown; tapping opens the
                    // offer popup.
                    pitchOfferButton.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        ChineseNewYearEvent.instance.DisplayChineseOfferPopUp();
                    });
                }
            }
        }
    }
}
