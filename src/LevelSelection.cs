/*
 * Drives the level-selection map of a state-based menu. On entry it loads saved star progress and
 * picks one of three maps: the regular city map, a weekly challenge map or a seasonal event map.
 * It then colours each level button, moves a glow to the next playable level, scrolls the map to
 * it and animates the truck jumping from the last played level to the next one. OnEnter is the
 * main path and calls the reward, progression, onboarding, offer and friend helpers in a fixed
 * order; OnExit hides the screens and disables Update again. Level positions exist both as a
 * 0-based index within a city and as a flat index into the shared per-level arrays, computed as
 * cityID times that city's level count plus the local index. Almost all progress lives in the
 * static Global class and other managers' singletons, so the order in which state is loaded,
 * checked and saved matters.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using TopicsAndProperties;

/// <summary>
/// MenuState supplies stateID and the OnEnter, OnExit and OnBack hooks the menu system calls on
/// state changes. Sibling states such as UpgradeMenuState, InGameState and AchievementsState are
/// fetched with GetComponent on this object, so they must sit on the same GameObject.
/// </summary>
public class LevelSelection : MenuState
{
    [SerializeField]
    public Sprite[] cityMapTruckSprite = new Sprite[6];
    public GameObject go_NewsFeedPopUp;
    public GameObject spaceStreetToolTip;
    public Text txt_ToolTipInSpaceSreetDescription;
	public GameObject partyBusBanner;
	public Image partyBusRewardCameRefTruckImg;
	/// <summary>
	/// Static so code outside this instance can write the formatted remaining challenge time.
	/// Update and OnEnter copy it into levelSelectChallangerTimer only when it is non-empty; an
	/// empty string leaves the label as it was.
	/// </summary>
	public static string challengeTimeRemaining = string.Empty;

	/// <summary>
	/// Extra objects that OnEnter switches on while a seasonal event is running and has been
	/// opened; nothing in this class switches them off again.
	/// </summary>
	public GameObject[] SeasonalExtraGameObjects;
	public Animator Light1AnimatorForEvent;
	public Animator Light2AnimatorForEvent;
	/// <summary>
	/// Controllers that OnEnter swaps onto both light animators, depending on whether the challenge
	/// map or the seasonal event map is shown.
	/// </summary>
	public RuntimeAnimatorController challengeAnimator;
	public RuntimeAnimatorController seasonalEventAnimator;

	public GameObject BackButton;
	public GameObject AchievementButton;
	public LevelButtonSpriteForEvent levelButtonSpriteForEvent;
	public LevelImageForChangeColorForEvent[] levelImageForChangeColorForEvent;

    /// <summary>
    /// Copies each configured colour onto its paired image; every entry of
    /// levelImageForChangeColorForEvent needs its images reference set.
    /// </summary>
    private void ChangeBgColorForSeasonalEvent()
    {
		for (int i = 0; i < levelImageForChangeColorForEvent.Length; i++) 
		{
			levelImageForChangeColorForEvent[i].images.color = levelImageForChangeColorForEvent[i].color;
		}
    }
    /// <summary>
    /// Starts disabled so Update, with its back-key and timer handling, runs only between OnEnter,
    /// which sets enabled to true, and OnExit, which clears it. The tooltip text is filled here and
    /// again on every entry.
    /// </summary>
    private void Awake()
    {
        this.enabled = false;
        stateID = StateID.LevelSelectionState;
        SetToolTipValue();
    }

    /// <summary>
    /// Because Awake disables the component, Unity calls Start only when it is first enabled, which
    /// is the first OnEnter. A pending level-up is shown then through a coroutine owned by this
    /// component.
    /// </summary>
    void Start()
    {
        if (Global.isPlayerLevelUp)
        {
            StartCoroutine(MainMenuState.instance.ShowPlayerLevelUp());
        }
    } 
    /// <summary>
    /// One entry per level button of the regular map, indexed by the 0-based level within the
    /// current city. Each holds the truck object, star objects and truck sprite that
    /// CheckLevelProgression and TruckTeleportEffect work with.
    /// </summary>
    public LevelDetails[] levelDetails;
    /// <summary>
    /// Shared by the challenge map and the seasonal event map. The seasonal code reads indices 0 to
    /// 14, and the challenge code reads as many entries as the array holds.
    /// </summary>
    public LevelDetails[] challengeLevelDetails;

    public GameObject levelSelectScreen;
    public GameObject levelSelectChallangeScreen;
    public GameObject dailyQuestSystemScreen;
    public GameObject menuHUD;
    public GameObject upgradeButton;
    public GameObject exteriorUpgradeButton;
    public Sprite disabledButtonSprite;
    public Sprite enabledButtonSprite;
    public Sprite unlockedButtonSprite;
    /// <summary>
    /// Static arrays refilled by GameObject.FindGameObjectsWithTag on each progression pass. They
    /// are indexed by level position, so they rely on the returned order matching the level order
    /// and on having at least as many entries as the matching detail array.
    /// </summary>
    public static GameObject[] levelButtons;
    public static GameObject[] levelButtonsChallenge;

    /// <summary>
    /// One glow, one smoke and one teleport object are reparented to whichever button or truck is
    /// current instead of existing per level. The code that moves them keeps their previous
    /// localPosition, so their offsets persist across moves.
    /// </summary>
    public Transform levelGlow;
    public Transform smokeEffect;
    public Transform foodTruckObj;
    public Transform arrowPointer;
    public ParticleSystem teleportEffect;
    public GameObject exteriorUpgradeButtonHighlightObject;
    public Text exteriorUpgradeButtonHighlightObjectText;
    public Text tutorialExteriorUpgradeButtonHighlightObjectText;
    public GameObject exteriorChallengeUpgradeButtonHighlightObject;
    public Text exteriorChallengeUpgradeButtonHighlightObjectText;
    private float arrowPosOffset = 65f;
    public ParticleSystem challengeCompletedParticle;
    public GameObject challengeRewardPopup;
    public GameObject SeasonalEventRewardPopup;
    public Text challengeRewardCoinText;
    public Text challengeRewardGemText;
    public Text seasonalEventRewardCoinText;
    public Text seasonalEventRewardGemText;
    public Transform challengeRewardCoinTarget;
    public Transform challengeRewardGemTarget;
    public GameObject productObjects;

    /// <summary>
    /// Set by either firework coroutine once it starts. OnEnter checks it, so the fireworks start
    /// from OnEnter at most once for this instance; nothing in this class resets it.
    /// </summary>
    private bool playParticleOnce;

    public Text levelSelectChallangerTimer;
    /// <summary>
    /// SelectLevel re-enables this scroll rect when a tap completes one of the level-tap onboarding
    /// steps.
    /// </summary>
    public ScrollRect levelSelectionScrollRect;
    public FbFriendUI fbFriendUI;
    /// <summary>
    /// OnEnter builds the friend buckets only on the first entry that has a connection; later
    /// online entries call SetFriendPictures instead.
    /// </summary>
    public bool isFriendSet;
    public Button[] iapButtons;
    public GameObject locationDiscountPopUp;
    public Text locationDiscountPopUpTimer;
    public Sprite SeasonalEventCandyGrey;
    public string SeasonalEventCandyGreyName;
    public Sprite SeasonalEventCandyCol;
    public string SeasonalEventCandyColName;
    public ThanksGivingEvent thanksGivingEvent;
    public GameObject GiftBox;
    private int maxFriendsToBeShownPerCity = 3;
    /// <summary>
    /// Lets Update reset the map scroll position once, on the first frame the onboarding object it
    /// checks is active on city 0.
    /// </summary>
    private bool setOnce = true;

    /// <summary>
    /// Grants the reward for the challenge city stored in Global.cityIDForEnableChallenge once
    /// every challenge level there has at least one star. Challenge levels use a flat array whose
    /// first index for a city is cityID times that city's challenge level count; with 15 levels per
    /// city, city 3 would span indices 45 to 59. A stored value of -1 means no challenge is
    /// pending, and the method does nothing.
    /// </summary>
    void CheckChallengeCompleted()
    {
        if (Global.cityIDForEnableChallenge != -1)
        {
            // Saved challenge stars are reloaded first so a level just finished in play is
            // counted.
            Global.LoadChallangeStarsAchievedPerLevel();
            int startIndex = Global.cityIDForEnableChallenge * Global.totalChallengeLevelsPerCity[Global.cityIDForEnableChallenge];
            int endIndex = startIndex + Global.totalChallengeLevelsPerCity[Global.cityIDForEnableChallenge];
            int count = 0;
            for (int i = startIndex; i < endIndex; i++)
            {
                if (Global.starsAchievedPerChallangeLevel[i] > 0)
                {
                    count++;
                }
            }
            Debug.LogError("Index : "+ count+ "::::: Total Levels :"+ Global.totalChallengeLevelsPerCity[Global.cityIDForEnableChallenge]);
            // Every level must be cleared; a partial count leaves all flags unchanged, so the
            // check repeats on the next entry.
            if (count == Global.totalChallengeLevelsPerCity[Global.cityIDForEnableChallenge])
            {
                // Coins and gems go straight into the GameManager totals. UpdateTreasury, further
                // down, refreshes the displayed balances after the analytics fields are filled.
                GameManager.TC += Global.challengeCoinRewarded[Global.cityIDForEnableChallenge];
                GameManager.TG += Global.challengeGemRewarded[Global.cityIDForEnableChallenge];

                Debug.LogError("Challenge Mode Completed");
                
                Global.challengeCountForAnalytics++;
                PropertiesManager.GetInstance().SetPlayerTotalChallengesCleared(Global.challengeCountForAnalytics);
                Miveria.PBManager.instance.SavePropertiesData();

                // The currency_sourced event sent below reads these Global fields, so they must
                // all be set before SendAnalyticsEvent is called.
                Global.sourceType = "Challenge Mode Reward";

                Global.gcSourced = Global.challengeCoinRewarded[Global.cityIDForEnableChallenge].ToString();
                Global.pcSourced = Global.challengeGemRewarded[Global.cityIDForEnableChallenge].ToString();

                Global.gcSourcedDouble = Global.challengeCoinRewarded[Global.cityIDForEnableChallenge];
                Global.pcSourcedDouble = Global.challengeGemRewarded[Global.cityIDForEnableChallenge];

                Global.monetizedGCCollection += Global.challengeCoinRewarded[Global.cityIDForEnableChallenge];
                Global.monetizedPCCollection += Global.challengeGemRewarded[Global.cityIDForEnableChallenge];

                Global.sourceName = ""+ CitySelectionState.cityNamesForAnalytics[Global.cityIDForEnableChallenge];
                Global.offerID = "null";
                Global.pitchResult = "null";
                Global.pitchID = "" + Global.challengeCountForAnalytics;

                AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sourced);

                MainMenuState.instance.UpdateTreasury();

                // The reward popup is opened here directly, without the three-second firework
                // sequence that EnableChallengeCompletedParticle runs first.
                challengeRewardPopup.transform.parent.gameObject.SetActive(true);
                challengeRewardPopup.SetActive(true);
                challengeRewardPopup.GetComponent<Canvas>().sortingOrder = 53;
                productObjects.SetActive(true);
                challengeRewardCoinText.text = Global.challengeCoinRewarded[Global.cityIDForEnableChallenge].ToString();
                challengeRewardGemText.text = Global.challengeGemRewarded[Global.cityIDForEnableChallenge].ToString();
                // Closes the challenge for this city: it is marked completed, its timer is
                // stopped, cached level data is dropped, it is disabled and locked, and its reward
                // is marked claimed. Because CheckChallengeCompleted runs before the map choice in
                // OnEnter, the same entry then falls through to the regular map.
                Global.isChallangeCompleted[Global.cityIDForEnableChallenge] = true;
                Global.IsChallengeTimerStarted = false;
                Global.levelGamedata = null;
                Global.isChallengeEnabled[Global.cityIDForEnableChallenge] = false;

                Global.isChallangeUnlocked[Global.cityIDForEnableChallenge] = false;

                CitySelectionState.IsChallengeForCurrentWeekCompleted = true;
                Global.isChallangeRewardClaimed[Global.cityIDForEnableChallenge] = true;
                AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.challenge_completed);
                // Resetting to -1 is what stops the reward from being granted twice. The three
                // saves that follow persist the timer and both city records with that state.
                Global.cityIDForEnableChallenge = -1;
                Global.SaveChallangeTimer();
                Global.SaveCityDetails();
                Global.SaveChallengeCityDetails();
                
            }
        }
       
    }

    /// <summary>
    /// Runs only while enabled, which is between OnEnter and OnExit. The Escape key check routes
    /// the platform back button through OnBack.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnBack();
        }
        // One-time scroll reset to the first stop of scrollXPos on city 0 while a particular
        // onboarding object is active. The object is taken from OnBoarding's array by a fixed
        // index, so that array must contain it.
        if (Global.cityID == 0 && setOnce && OnBoarding.instance.inGameOnBoardingObjs[263].activeSelf)
        {
            scrollGrid.GetComponent<RectTransform>().localPosition = new Vector2(scrollXPos[0], scrollGrid.GetComponent<RectTransform>().localPosition.y);
            setOnce = false;
        }
        if (!string.IsNullOrEmpty(challengeTimeRemaining))
        {
            levelSelectChallangerTimer.text = challengeTimeRemaining;
        }
    }

    /// <summary>
    /// Shows the party-bus banner once after the coin-to-gem converter's end time has passed,
    /// comparing against the server time rather than the device clock. SeenBanner is set as the
    /// banner opens, so later entries hide the banner until that flag is cleared elsewhere.
    /// </summary>
    public void CheckForConverterTimerEnd()
    {
        // A start time equal to default(DateTime) counts as never started, and the banner stays
        // hidden.
        if (CoinToGemConverter.ConverterTimerStaredTime != default(DateTime))
        {
            if (CoinToGemConverter.ConverterTimerEndTime < SessionHandler.instance.currentTimeFromServer && !CoinToGemConverter.SeenBanner)
            {
                // The banner's AudioSource follows the sound-effects setting. PlayOneShot below is
                // still called either way and is silent while muted.
                if (Global.isSfxOn)
                {
                    partyBusBanner.GetComponent<AudioSource>().mute = false;
                }
                else
                {
                    partyBusBanner.GetComponent<AudioSource>().mute = true;
                }
                // Global.partyBusLevel selects the truck picture and must be a valid index into
                // cityMapTruckSprite.
                partyBusRewardCameRefTruckImg.sprite = cityMapTruckSprite[Global.partyBusLevel];
                partyBusBanner.SetActive(true);
                CoinToGemConverter.SeenBanner = true;
                partyBusBanner.GetComponent<AudioSource>().PlayOneShot(partyBusBanner.GetComponent<AudioSource>().clip);
            }
            else
            {
                partyBusBanner.SetActive(false);
            }
        }
        else
        {
            partyBusBanner.SetActive(false);
        }
    }

    /// <summary>
    /// Called by the menu system each time this state becomes active. In order, it refreshes
    /// tooltip, banner and offers, grants any finished challenge reward, then chooses and fills one
    /// of the three maps. It then updates friends, upgrades and achievements, queues onboarding
    /// steps, and finally, only when no onboarding is playing, opens holiday offers and the daily
    /// quest.
    /// </summary>
    public override void OnEnter()
    {
        SetToolTipValue();
        CheckForConverterTimerEnd();
        EnableOfferButton();
        InGameState.isPlayerPlaying = false;

		// IsSeasonalEventClicked equal to 1 means the player opened the event; ClaimSeasonalReward
		// sets it back to 0.
		if (SeasonalEventManager.isSeasonalEventRunning && SeasonalEventManager.IsSeasonalEventClicked == 1) 
		{
			for (int i = 0; i < SeasonalExtraGameObjects.Length; i++)
			{
				SeasonalExtraGameObjects[i].SetActive (true);
			}
		}
        CloudLoadingTextScript.isBackPressedForLoading = false;
        PlayerExperience.CalculatePlayerExperience();
        if (!string.IsNullOrEmpty(challengeTimeRemaining))
        {
            levelSelectChallangerTimer.text = challengeTimeRemaining;
        }
        // Stops the platform activity indicator left running by the previous screen transition.
        Handheld.StopActivityIndicator();
        Global.LatestPlayedCityID = Global.cityID;
        SetExteriorUpgradeButtonIndicator();

        CustSupport.SavePlayerLostData();
        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.playFor1HourStraight);
        // Enabling here starts Update; on the first entry it also triggers Start.
        this.enabled = true;
        menuHUD.transform.parent.gameObject.SetActive(true);
        menuHUD.SetActive(true);
        // Must run before the map choice below. Granting the reward disables and locks the city's
        // challenge, so a challenge that was just finished falls through to the regular map.
        CheckChallengeCompleted();

        // The daily quest screen reference is optional; the check lets the screen work without it.
        if (dailyQuestSystemScreen)
        {
            dailyQuestSystemScreen.SetActive(true);
        }
        // The challenge map needs the city's challenge unlocked and enabled and the play button
        // not marked clicked. The seasonal map needs a running event that the player opened. When
        // both hold, the inner test gives the seasonal event precedence.
        if ((Global.isChallangeUnlocked[Global.cityID] && Global.isChallengeEnabled[Global.cityID] && !CitySelectionState.isPlayButtonClicked) || (SeasonalEventManager.isSeasonalEventRunning && SeasonalEventManager.IsSeasonalEventClicked == 1))
        {
			if (SeasonalEventManager.isSeasonalEventRunning && SeasonalEventManager.IsSeasonalEventClicked == 1)
			{
				if (Light1AnimatorForEvent !=null || Light2AnimatorForEvent != null) 
				{
					Light1AnimatorForEvent.runtimeAnimatorController = seasonalEventAnimator;
					Light2AnimatorForEvent.runtimeAnimatorController = seasonalEventAnimator;
				}
				// Event stars and the saved truck position are loaded before
				// CheckSeasonalEventLevelProgression reads and rewrites them.
				Global.LoadEventStarsAchievedPerLevel();
				Global.LoadEventCurrentLevelOfCities();
				levelSelectChallangeScreen.transform.parent.gameObject.SetActive(true);
				levelSelectChallangeScreen.SetActive(true);
				CheckSeasonalEventLevelProgression();
				// The coroutine waits 0.5 seconds and does nothing unless the event is marked
				// completed, so it can be started on each entry until it has fired once.
				if(!playParticleOnce)
				{
					StartCoroutine(EnableSeasonalEventCompletedParticle());
				}
			}
			else
			{
				// Challenge stars and the saved challenge truck position are loaded before
				// CheckChallengeLevelProgression reads them.
				Global.LoadChallangeStarsAchievedPerLevel();
				Global.LoadChallangeCurrentLevelOfCities();
				levelSelectChallangeScreen.transform.parent.gameObject.SetActive(true);
				levelSelectChallangeScreen.SetActive(true);
				CheckChallengeLevelProgression();
				if (Light1AnimatorForEvent !=null || Light2AnimatorForEvent != null) 
				{
					Light1AnimatorForEvent.runtimeAnimatorController = challengeAnimator;
					Light2AnimatorForEvent.runtimeAnimatorController = challengeAnimator;
				}
				if(!playParticleOnce)
				{
					StartCoroutine(EnableChallengeCompletedParticle());
				}
			}
        }
        else
        {
            // Regular map: stars and saved truck positions are loaded first, since
            // CheckLevelProgression both reads and rewrites currentLevelNo and nextLevelNo.
            Global.LoadStarsAchievedPerLevel();
            Global.LoadCurrentLevelOfCities();
            levelSelectScreen.transform.parent.gameObject.SetActive(true);
            levelSelectScreen.SetActive(true);
            CheckLevelProgression();
        }

        // Friend data needs a connection. Offline entries skip both branches and leave isFriendSet
        // unchanged, so the first online entry still builds the buckets.
        if (MenuSystem.CheckInternetConnection())
        {
            if (!isFriendSet)
            {
                SetFriendUI();
                isFriendSet = true;
            }
            else
            {
                SetFriendPictures();
            }
        }
        // The sibling upgrade state refreshes its lock and item data on every entry, so balances
        // changed by a challenge reward above are already included.
        GetComponent<UpgradeMenuState>().CheckLockedItems();
        GetComponent<UpgradeMenuState>().UpdateUpgradeItems();
        SoundManager.instance.PlayBGSound(SoundState.BG_MUSIC_MAIN);

        // Re-tests every locked custom achievement by casting its array index to the ID enum, so
        // the enum order must match the achievement array. Results are saved once after the loop,
        // and the achievements UI is then refreshed.
        for (int i = 0; i < CustomAchievementsManager.noOfAchievements; i++)
        {
            if (!CustomAchievementsManager.customAchievements[i].isUnlocked)
            {
                CustomAchievementsManager.instance.CheckAchievements((CustomAchievementsIDs)i);
            }
        }
        CustomAchievementsManager.instance.SaveCustomAchievements();
        GetComponent<AchievementsState>().UpdateUI();

        // City 0 onboarding when no level-up is pending: the first true branch wins, in the order
        // achievement, mission, upgrade, quest, exterior upgrade. The upgrade step also needs more
        // than two levels unlocked and at least the coin cost at index 1 of appliance upgrade 2
        // for this city.
        if (!Global.isPlayerLevelUp && Global.cityID == 0)
        {
            if (!Global.isAchievementOnBoardingDone && CustomAchievementsManager.customAchievements[0].isUnlocked)
            {
                OnBoarding.instance.onBoardingPlaying = true;
                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.achievementTapOnMissionBtn);

                if (!DailyQuestUIHandler.Instance.go_DailyQuestSystem.activeInHierarchy)
                {
                    DailyQuestUIHandler.Instance.go_DailyQuestSystem.SetActive(true);
                }
            }
            else if (!Global.isMissionOnBoardingDone && Global.showOnBoardingForMissions && Global.isLetsStartCookingOnBoardingDone)
            {
                OnBoarding.instance.onBoardingPlaying = true;
                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.missionTapHereMsg1);
            }
            else if (!Global.isUpgradeScreenOnBoardingDone && Global.latestLevelUnlocked[Global.cityID] > 2 && GameManager.TC >= UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[2].upgradeCostCoins[1])
            {
                OnBoarding.instance.onBoardingPlaying = true;
                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.tapHereForUpgrade);
            }
            else if (!Global.IsQuestActivatedOnBoardingDone)
            {
                if (CustomQuestManager.isEligibleForQuest)
                {
                    OnBoarding.instance.onBoardingPlaying = true;
                    OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.YouWillGet3QuestsEveryday);
                }
                else if (!Global.isExteriorUpgradeOnBoardingDone && Global.latestLevelUnlocked[Global.cityID] > 4)
                {
                    OnBoarding.instance.onBoardingPlaying = true;
                    OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.tapHereForExteriorUpgrade);
                }
            }
            else if (!Global.isExteriorUpgradeOnBoardingDone && Global.latestLevelUnlocked[Global.cityID] > 4)
            {
                OnBoarding.instance.onBoardingPlaying = true;
                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.tapHereForExteriorUpgrade);
            }
        }
        // Both upgrade buttons stay hidden until the upgrade-screen onboarding is complete.
        if (Global.isUpgradeScreenOnBoardingDone)
        {
            upgradeButton.SetActive(true);
            exteriorUpgradeButton.SetActive(true);
        }
        else
        {
            upgradeButton.SetActive(false);
            exteriorUpgradeButton.SetActive(false);
        }

        // Saved challenge timers are loaded first. Then, for each city whose challenge is unlocked
        // and has a non-empty saved timer, the city-selection timer coroutine is started for the
        // current city while that state reports no timer started; the coroutine runs on this
        // component.
        Global.LoadChallangeTimer();

        for(int i = 0; i < Global.isChallangeUnlocked.Length; i++)
        {
            if(Global.isChallangeUnlocked[i] && !CitySelectionState.instance.isChallangedtimerstarted && !string.IsNullOrEmpty(Global.challangeTimer[i]))
            {
				CitySelectionState.instance.isChallangedtimerRunning = true;
                StartCoroutine(CitySelectionState.instance.StartChallangeTimer(Global.cityID));
            }
        }

        // Starter pack eligibility, only without onboarding: city 0 must have more than one level
        // unlocked, and either 19 or more unlocked or at least one day played. For example, 5
        // levels unlocked on day 0 gives nothing, and the same on day 1 qualifies.
        if (!OnBoarding.instance.onBoardingPlaying)
        {
            if(Global.latestLevelUnlocked[0] > 1)
            {
                if(Global.latestLevelUnlocked[0] >= 19 || Global.noOfDaysPlayerPlayed >= 1)
                {
                    PitchSystem.canShowStarterPack = true;
                }
            }
        }
        // Offers the discount popup for location index 6; the method also requires the player to
        // be on city 0.
        ShowLocationDiscountPopUp(6);    //-- locationIndex--

        // Opens the quest screen automatically at most once per run. isQuestShownOnce is static
        // and set only here, and the call goes through button 4 of OnClickLevelSelectionEvents.
        if (CustomQuestManager.isEligibleForQuest && Global.autoEnableQuestPopup && !isQuestShownOnce && Global.IsQuestActivatedOnBoardingDone && Global.IsQuestClaimedOnBoardingDone && MenuSystem.instance.CurrentStateID != StateID.AchievementState && !AchievementsState.isQuestOpenedOnce)
        {
            // The flag is set before the call, so an early return inside the handler still counts
            // as shown.
            isQuestShownOnce = true;
            OnClickLevelSelectionEvents(4);
        }

        // Onboarding flags are derived from progress, so players who already advanced skip these
        // steps. A player level above 1 marks the welcome done, and a star on flat index 1, which
        // is city 0's second level, marks the cooking step done.
        if (PlayerExperience.PL > 1)
        {
            Global.isWelcomingOnBoardingDone = true;
        }
        if (Global.starsAchievedPerLevel[1] > 0)
        {
            Global.isLetsStartCookingOnBoardingDone = true;
        }
        // Welcome prompt on city 0. Marking the play button as clicked makes the challenge tests
        // in this class evaluate false while it runs.
        if (!Global.isWelcomingOnBoardingDone && Global.cityID == 0)
        {
            OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.LevelSelectionTapLevel1);
            OnBoarding.instance.onBoardingPlaying = true;
            CitySelectionState.isPlayButtonClicked = true;
        }
        // Second-level prompt: city 0's first level is cleared, the second is not, and the
        // achievement onboarding is done. The map is scrolled back to the first stop before the
        // prompt shows.
        if (Global.cityID == 0 && !Global.isLetsStartCookingOnBoardingDone && Global.starsAchievedPerLevel[0] > 0 && Global.starsAchievedPerLevel[1] <= 0 && Global.isAchievementOnBoardingDone)
        {
            SetScrollPosition(0);
            OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.LevelSelectionTapLevel2);
            OnBoarding.instance.onBoardingPlaying = true;
            CitySelectionState.isPlayButtonClicked = true;
        }
        // Outside city 0, the quest prompt can start here after the city-0 checks above.
        if (Global.cityID != 0 && CustomQuestManager.isEligibleForQuest && !Global.IsQuestActivatedOnBoardingDone)
        {
            OnBoarding.instance.onBoardingPlaying = true;
            OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.YouWillGet3QuestsEveryday);
        }

        // Holiday offer popups are considered only when no onboarding step was started above; each
        // call decides for itself whether its popup is due.
        if (!OnBoarding.instance.onBoardingPlaying)
        {
            thanksGivingEvent.AutoEnableThanksgivingOfferPopUp();
            thanksGivingEvent.AutoEnableThanksgivingOfferPopUpAfter24Hours();
            thanksGivingEvent.AutoEnableThanksgivingOfferPopUpAfter48Hours();
            thanksGivingEvent.AutoEnableThanksgivingOfferPopUpAfter72Hours();
            thanksGivingEvent.AutoEnableCyberMondayOfferPopUp();
        }
		if (!OnBoarding.instance.onBoardingPlaying)
		{
			int offerDay = ChristmasOffer.instance.GetOfferDay();
			offerDay = ChineseNewYearEvent.instance.GetOfferDay();
        }
		// The gift box is hidden once every level in that area is completed, if the reference is
		// set.
		if (Global.IsSpaceStreetAllLevelsCompleted && GiftBox != null) 
		{
			GiftBox.SetActive (false);
		}
        // The daily quest opens last and only without onboarding, so it is not opened over a
        // prompt.
        if (!OnBoarding.instance.onBoardingPlaying)
        {
            if (DailyQuestUIHandler.Instance)
            {
                DailyQuestUIHandler.Instance.EnableDailyQuest();
            }
        }
    }

    /// <summary>
    /// Replays the tooltip animation from its start: Rebind resets the animator on the tooltip's
    /// first child before it is enabled. Nothing happens when the tooltip is missing or all levels
    /// there are completed.
    /// </summary>
    public void ShowToolTip()
    {
        if (spaceStreetToolTip != null && !Global.IsSpaceStreetAllLevelsCompleted)
        {
            spaceStreetToolTip.transform.GetChild(0).gameObject.GetComponent<Animator>().Rebind();
            spaceStreetToolTip.transform.GetChild(0).gameObject.GetComponent<Animator>().enabled = true;
            
            SetToolTipValue();
        }
    }
    /// <summary>
    /// Also reached from OnBack while the news feed is active.
    /// </summary>
    public void CloseSpaceStreetNewsFeed()
    {
        go_NewsFeedPopUp.SetActive(false);
    }
    /// <summary>
    /// Sums the stars earned across city 14's block of the flat star array, starting at 14 times
    /// that city's level count, and shows the total out of 90. For example, three levels with 3, 2
    /// and 1 stars give the text 6/90. At 90 or more the tooltip is hidden. It returns early when
    /// the text reference is unset, which also skips the hide.
    /// </summary>
    void SetToolTipValue()
    {
        if(txt_ToolTipInSpaceSreetDescription == null)
        {
            return;
        }
        int startIndex = 14 * Global.totalLevelsPerCity[14];
        int count = 0;
        for (int i = startIndex; i < startIndex + Global.totalLevelsPerCity[14]; i++)
        {
            if (Global.starsAchievedPerLevel[i] > 0)
            {
                count += Global.starsAchievedPerLevel[i];
            }
        }
        if( count >= 90)
        {
            spaceStreetToolTip.SetActive(false);
        }
        txt_ToolTipInSpaceSreetDescription.text = "" + count + "/90";
    }
    /// <summary>
    /// Shows the given location's discount popup once. The location must still be locked, the
    /// player level must reach its unlock level, the player must be on city 0 and a discount must
    /// be available. The start time is stored as a DateTime string for LocationDiscountTimer, and
    /// IsLocationDiscountShownNew stops the popup from appearing again.
    /// </summary>
    private void ShowLocationDiscountPopUp(int locationIndex)
    {
        if (!Global.citiesUnlocked[locationIndex] && PlayerExperience.PL >= Global.unlockCityExperienceLevel[locationIndex] && !Global.IsLocationDiscountShownNew && Global.cityID == 0 && Global.isDiscountAvailableForCity)
        {
            Global.LocationDiscountStartTimeNew = DateTime.Now.ToString();
            StartCoroutine(LocationDiscountTimer());
            locationDiscountPopUp.transform.parent.gameObject.SetActive(true);
            locationDiscountPopUp.SetActive(true);
            Global.IsLocationDiscountShownNew = true;
        }
    }
    /// <summary>
    /// The tap sound plays on every call; the popup and its parent are closed only when the popup
    /// is showing.
    /// </summary>
    public void DisableLocationDiscountPopUp()
    {
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        if (locationDiscountPopUp.activeSelf)
        {
            locationDiscountPopUp.transform.parent.gameObject.SetActive(false);
            locationDiscountPopUp.SetActive(false);
        }
    }

    /// <summary>
    /// Builds the regular map from saved stars. A level counts as unlocked when the level before it
    /// has at least one star; local level 0 needs nothing. Unlocked levels with stars get the
    /// enabled sprite. The single unlocked level without stars gets the unlocked sprite, becomes
    /// nextLevelNo and receives the glow and the scroll. Locked levels get the disabled sprite. The
    /// truck is then placed and, if it is behind nextLevelNo, animated forward.
    /// </summary>
    void CheckLevelProgression()
    {
        // Looked up again on every pass. The indexing below assumes one button per level, in level
        // order.
        levelButtons = GameObject.FindGameObjectsWithTag("Level Button City 1");

        // First flat index of this city. For example, with 40 levels per city, city 2 starts at
        // 80, so local level 5 reads starsAchievedPerLevel[85].
        int startIndex = Global.cityID * Global.totalLevelsPerCity[Global.cityID];
        for (int i = startIndex; i < levelDetails.Length + startIndex; i++)
        {
            // Every truck and star is reset first so nothing from the previous entry remains.
            levelDetails[i - startIndex].truckObj.SetActive(false);
            for (int j = 0; j < 3; j++)
            {
                levelDetails[i - startIndex].starsAchieved[j].SetActive(false);
            }
            
            // Turns on as many star objects as stars earned; the saved value must be 0 to 3,
            // matching the three star objects.
            int imageLength = Global.starsAchievedPerLevel[i];
            for (int j = 0; j < imageLength; j++)
            {
                levelDetails[i - startIndex].starsAchieved[j].SetActive(true);
            }


            //0-index based
            if (i - startIndex != 0)
            {
                int starInt = 0;
                // The unlock test reads the previous flat index. It stays inside this city because
                // local index 0 takes the else branch below.
                if (Global.starsAchievedPerLevel[i - 1] > starInt)
                {
                    if (levelButtons[i - startIndex] != null)
                    {
                        if (Global.starsAchievedPerLevel[i] > starInt)
                        {
                            levelButtons[i - startIndex].GetComponent<Image>().sprite = enabledButtonSprite;
                            //for 14 level
                            int tempIndex = startIndex + Global.totalLevelsPerCity[Global.cityID] - 1;
                            // For city 14 the last level is taken as local index 29 rather than
                            // the configured count minus one. Clearing that level scrolls to it
                            // and hides the glow, smoke and truck.
                            if (Global.cityID == 14)
                            {
                                tempIndex = startIndex + 30 - 1;
                            }
                            if (i == tempIndex)
                            {
                                SetScrollPosition(i - startIndex);
                                levelGlow.gameObject.SetActive(false);
                                smokeEffect.gameObject.SetActive(false);
                                levelDetails[i - startIndex].truckObj.SetActive(false);
                            }
                        }
                        else
                        {
                            // Only one level can reach this branch: a level without stars locks
                            // the level after it. If every level has stars, nextLevelNo keeps its
                            // saved value.
                            levelButtons[i - startIndex].GetComponent<Image>().sprite = unlockedButtonSprite;

                            Global.nextLevelNo[Global.cityID] = i - startIndex;
                            Vector2 tempPos = Vector2.zero;
                            // The glow keeps its local offset when moved under the button's
                            // parent, and SetAsFirstSibling draws it behind the button.
                            tempPos = new Vector2(levelGlow.localPosition.x, levelGlow.localPosition.y);
                            levelGlow.SetParent(levelButtons[i - startIndex].transform.parent);
                            levelGlow.SetAsFirstSibling();
                            levelGlow.localPosition = tempPos;
                            levelGlow.gameObject.SetActive(true);
                            SetScrollPosition(i - startIndex);
                        }
                    }
                    // disabledStars are shown for unlocked levels and hidden for locked ones.
                    levelDetails[i - startIndex].disabledStars.SetActive(true);
                }
                else
                {
                    if (Global.cityID == 14)
                    {
                        if (i < 30)
                        {
                            if (levelButtons[i - startIndex] != null)
                            {
                                levelButtons[i - startIndex].GetComponent<Image>().sprite = disabledButtonSprite;
                            }
                        }
                    }
                    else
                    {
                        if (levelButtons[i - startIndex] != null)
                        {
                            levelButtons[i - startIndex].GetComponent<Image>().sprite = disabledButtonSprite;
                        }
                    }
                    levelDetails[i - startIndex].disabledStars.SetActive(false);
                    levelDetails[i - startIndex].truckObj.SetActive(false);
                }
            }
            else
            {
                // Local index 0 has no previous level and counts as unlocked.
                int starInt = 0;
                if (levelButtons[i - startIndex] != null)
                {
                    if (Global.starsAchievedPerLevel[i] > starInt)
                    {
                        levelButtons[i - startIndex].GetComponent<Image>().sprite = enabledButtonSprite;
                        levelDetails[i - startIndex].truckObj.SetActive(false);
                    }
                    else
                    {
                        levelButtons[i - startIndex].GetComponent<Image>().sprite = unlockedButtonSprite;

                        // Nothing cleared yet, so both truck indices reset to 0. The glow is
                        // skipped while onboarding runs, but the map still scrolls to the start.
                        Global.nextLevelNo[Global.cityID] = Global.currentLevelNo[Global.cityID] = 0;
                        if (!OnBoarding.instance.onBoardingPlaying)
                        {
                            Vector2 tempPos = Vector2.zero;
                            tempPos = new Vector2(levelGlow.localPosition.x, levelGlow.localPosition.y);
                            levelGlow.SetParent(levelButtons[i - startIndex].transform.parent);
                            levelGlow.SetAsFirstSibling();
                            levelGlow.localPosition = tempPos;
                            levelGlow.gameObject.SetActive(true);
                        }
                        SetScrollPosition(0);
                    }
                }
                levelDetails[i - startIndex].disabledStars.SetActive(true);
            }
        }
        // Level count that marks the end of the map: the configured count, or 30 for city 14.
        int tempLevelIndex = Global.totalLevelsPerCity[Global.cityID];
        if (Global.cityID == 14)
        {
            tempLevelIndex = 30;
        }
        // The truck is hidden when CitySelectionState.levelCompleted or currentLevelNo already
        // equals that count.
        if (CitySelectionState.levelCompleted != tempLevelIndex)
        {
            if (Global.currentLevelNo[Global.cityID] != tempLevelIndex)
            {
                // When the truck is behind nextLevelNo, it is placed one level before it so the
                // teleport covers a single step. For example, current 2 and next 5 puts it on 4
                // and then animates it to 5. With nextLevelNo at 0 the truck stays where it was.
                if (Global.currentLevelNo[Global.cityID] != Global.nextLevelNo[Global.cityID])
                {
                    if (Global.nextLevelNo[Global.cityID] > 0)
                    {
                        Global.currentLevelNo[Global.cityID] = Global.nextLevelNo[Global.cityID] - 1;
                    }
                }
                Vector2 tempPos = Vector2.zero;
                tempPos = new Vector2(smokeEffect.localPosition.x, smokeEffect.localPosition.y);
                // The smoke moves under the current truck and keeps its local offset, so it
                // follows the truck.
                smokeEffect.SetParent(levelDetails[Global.currentLevelNo[Global.cityID]].truckObj.transform);
                smokeEffect.localPosition = tempPos;
                levelDetails[Global.currentLevelNo[Global.cityID]].truckObj.SetActive(true);

                // The teleport effect sits on the truck's parent, 26 units above the truck. City 9
                // uses 130 units instead, sets its sprite on the child named HotAir_Ballon_A and
                // hides the smoke.
                teleportEffect.transform.SetParent(levelDetails[Global.currentLevelNo[Global.cityID]].truckObj.transform.parent);
                if (Global.cityID == 9)
                {
                    Transform transform = levelDetails[Global.currentLevelNo[Global.cityID]].truckObj.transform;
                    tempPos = new Vector2(transform.localPosition.x, transform.localPosition.y + 130f);
                    levelDetails[Global.currentLevelNo[Global.cityID]].truckObj.transform.Find("HotAir_Ballon_A").GetComponent<Image>().sprite = levelDetails[Global.currentLevelNo[Global.cityID]].truckImage;
                    smokeEffect.gameObject.SetActive(false);
                }
                else
                {
                    levelDetails[Global.currentLevelNo[Global.cityID]].truckObj.GetComponent<Image>().sprite = levelDetails[Global.currentLevelNo[Global.cityID]].truckImage;
                    tempPos = new Vector2(levelDetails[Global.currentLevelNo[Global.cityID]].truckObj.transform.localPosition.x, levelDetails[Global.currentLevelNo[Global.cityID]].truckObj.transform.localPosition.y + 26f);
                    smokeEffect.gameObject.SetActive(true);
                }
                teleportEffect.transform.localPosition = tempPos;
                tempPos = new Vector2(0f, arrowPosOffset);

                // Only a gap between current and next starts the animation. The coroutine then
                // sets currentLevelNo to nextLevelNo and saves it.
                if (Global.currentLevelNo[Global.cityID] != Global.nextLevelNo[Global.cityID])
                {
                    StartCoroutine(TruckTeleportEffect());
                }
            }
            else
            {
                // currentLevelNo already at the end value: the truck and effects are hidden and
                // nothing animates.
                smokeEffect.gameObject.SetActive(false);
                levelDetails[Global.currentLevelNo[Global.cityID]].truckObj.SetActive(false);
                teleportEffect.gameObject.SetActive(false);
            }
        }
        else
        {
            // Finished city: the truck at the stored index is hidden, then both indices are set to
            // the end value.
            smokeEffect.gameObject.SetActive(false);
            levelDetails[Global.currentLevelNo[Global.cityID]].truckObj.SetActive(false);
            teleportEffect.gameObject.SetActive(false);
            Global.currentLevelNo[Global.cityID] = tempLevelIndex;
            Global.nextLevelNo[Global.cityID] = tempLevelIndex;
        }
        // The item callouts are attached to the level buttons found above, so this call must
        // follow the tag lookup.
        SetItemUnlockUI(Global.cityID);
    }

	/// <summary>
	/// Same unlock rules as the regular map, but for a fixed set of 15 event levels (indices 0 to
	/// 14) read from Global.starsAchievedPerSeasonalEvent. The truck uses its own seasonal current
	/// and next indices. Button and marker sprites are fetched from the event sprite dictionary by
	/// name, so every name used must be present there.
	/// </summary>
	void CheckSeasonalEventLevelProgression()
	{
		levelButtonsChallenge = GameObject.FindGameObjectsWithTag("Challange Level Button City 1");

		int startIndex = 0 ;
			for (int i = startIndex; i < 15; i++)
			{
				challengeLevelDetails[i - startIndex].truckObj.SetActive(false);
				// Each level starts with the grey marker on child 1 of its disabledStars object
				// and switches to the coloured marker once it has a star.
				challengeLevelDetails[i - startIndex].disabledStars.transform.GetChild(1).GetComponent<Image>().sprite = BundleScript.spriteDictForEvent[SeasonalEventCandyGreyName];

				challengeLevelDetails[i - startIndex].starsAchieved[0].SetActive(false);
			
				if (Global.starsAchievedPerSeasonalEvent [i] > 0) 
				{
					challengeLevelDetails [i - startIndex].disabledStars.transform.GetChild (1).GetComponent<Image> ().sprite = BundleScript.spriteDictForEvent [SeasonalEventCandyColName];
				}
				//0-index based
				if (i - startIndex != 0) 
				{
					if (Global.starsAchievedPerSeasonalEvent[i - 1] > 0)
					{
						if (levelButtonsChallenge [i - startIndex] != null)
						{
							if (Global.starsAchievedPerSeasonalEvent [i] > 0) 
							{
								levelButtonsChallenge [i - startIndex].GetComponent<Image> ().sprite = BundleScript.spriteDictForEvent [levelButtonSpriteForEvent.enableButtonName];
								// Index 14 is the last event level. Clearing it scrolls there and
								// hides the glow, smoke and truck.
								if (i == 14)
								{
									SetScrollPositionForChallangeLevel (i - startIndex);
									levelGlow.gameObject.SetActive (false);
									smokeEffect.gameObject.SetActive (false);
									challengeLevelDetails[i - startIndex].truckObj.SetActive(false);
								}
							}
							else
							{
								levelButtonsChallenge [i - startIndex].GetComponent<Image> ().sprite = BundleScript.spriteDictForEvent [levelButtonSpriteForEvent.unlockButtonName];

								// As on the regular map, only the first unlocked level without a
								// star becomes the event's next level.
								Global.seasonalEventNextLevelNo = i-startIndex;
								Vector2 tempPos = Vector2.zero;
								tempPos = new Vector2 (levelGlow.localPosition.x, levelGlow.localPosition.y);
								levelGlow.SetParent (levelButtonsChallenge [i - startIndex].transform.parent);
								levelGlow.SetAsFirstSibling ();
								levelGlow.localPosition = tempPos;
								levelGlow.gameObject.SetActive (true);
								SetScrollPositionForChallangeLevel (i-startIndex);
							}
						}
						challengeLevelDetails[i - startIndex].disabledStars.SetActive(true);
					}
					else
					{
						if (levelButtonsChallenge [i - startIndex] != null)
						{
							levelButtonsChallenge[i - startIndex].GetComponent<Image>().sprite = BundleScript.spriteDictForEvent[levelButtonSpriteForEvent.disableButtonName];
						}

						challengeLevelDetails[i - startIndex].disabledStars.SetActive(false);
						challengeLevelDetails[i - startIndex].truckObj.SetActive(false);
					}
				}
				else
				{
					if (levelButtonsChallenge [i - startIndex] != null) 
					{
						if (Global.starsAchievedPerSeasonalEvent [i] > 0) 
						{
							levelButtonsChallenge [i - startIndex].GetComponent<Image> ().sprite = BundleScript.spriteDictForEvent [levelButtonSpriteForEvent.enableButtonName];
							challengeLevelDetails[i - startIndex].truckObj.SetActive(false);
						}
						else
						{
							levelButtonsChallenge [i - startIndex].GetComponent<Image> ().sprite = BundleScript.spriteDictForEvent [levelButtonSpriteForEvent.unlockButtonName];

							// No event level cleared yet: both seasonal indices reset to 0.
							Global.seasonalEventNextLevelNo = Global.seasonalEventCurrentLevelNo = 0;
							if (!OnBoarding.instance.onBoardingPlaying)
							{
								Vector2 tempPos = Vector2.zero;
								tempPos = new Vector2 (levelGlow.localPosition.x, levelGlow.localPosition.y);
								levelGlow.SetParent (levelButtonsChallenge [i - startIndex].transform.parent);
								levelGlow.SetAsFirstSibling ();
								levelGlow.localPosition = tempPos;
								levelGlow.gameObject.SetActive (true);
							}
							SetScrollPositionForChallangeLevel (0);
						}
					}

					challengeLevelDetails[i - startIndex].disabledStars.SetActive(true);
				}
			}

		// A current index of 15 means every event level is done. Otherwise the truck is placed one
		// step behind the next level and animated, as on the regular map.
		if (Global.seasonalEventCurrentLevelNo != 15) {
			if (Global.seasonalEventCurrentLevelNo != Global.seasonalEventNextLevelNo) {
				if (Global.seasonalEventNextLevelNo > 0) {
					Global.seasonalEventCurrentLevelNo = Global.seasonalEventNextLevelNo - 1;
				}
			}
			Vector2 tempPos = Vector2.zero;
			tempPos = new Vector2 (smokeEffect.localPosition.x, smokeEffect.localPosition.y);
			smokeEffect.SetParent (challengeLevelDetails [Global.seasonalEventCurrentLevelNo].truckObj.transform);
			smokeEffect.localPosition = tempPos;
			challengeLevelDetails [Global.seasonalEventCurrentLevelNo].truckObj.SetActive (true);

			// The effect sits 26 units above the truck, or 130 for city 9, which also hides the
			// smoke. Unlike the other maps, no truck sprite is assigned here.
			tempPos = new Vector2 (challengeLevelDetails [Global.seasonalEventCurrentLevelNo].truckObj.transform.localPosition.x, challengeLevelDetails [Global.seasonalEventCurrentLevelNo].truckObj.transform.localPosition.y + 26f);
			teleportEffect.transform.SetParent (challengeLevelDetails [Global.seasonalEventCurrentLevelNo].truckObj.transform.parent);
			if (Global.cityID == 9) {
				Transform transform = challengeLevelDetails [Global.seasonalEventCurrentLevelNo].truckObj.transform;
				tempPos = new Vector2 (transform.localPosition.x, transform.localPosition.y + 130f);
				smokeEffect.gameObject.SetActive (false);
			} 
			else 
			{
				smokeEffect.gameObject.SetActive (true);
			}
			teleportEffect.transform.localPosition = tempPos;
			tempPos = new Vector2 (0f, arrowPosOffset);

			if (Global.seasonalEventCurrentLevelNo != Global.seasonalEventNextLevelNo) {
				StartCoroutine (SeasonalEventTruckTeleportEffect ());
			}
		} 
		else 
		{
			smokeEffect.gameObject.SetActive(false);
			challengeLevelDetails[Global.seasonalEventCurrentLevelNo].truckObj.SetActive(false);
			teleportEffect.gameObject.SetActive(false);
		}
	}

    /// <summary>
    /// Challenge version of the map pass. Each challenge level has a single star marker, and a
    /// level unlocks when the previous challenge level has a star. The truck uses
    /// challangeCurrentLevelNo and challangeNextLevelNo of the current city. The first flat index
    /// is cityID times that city's challenge level count.
    /// </summary>
    void CheckChallengeLevelProgression()
    {
        levelButtonsChallenge = GameObject.FindGameObjectsWithTag("Challange Level Button City 1");
        int startIndex = Global.cityID * Global.totalChallengeLevelsPerCity[Global.cityID];
        for (int i = startIndex; i < challengeLevelDetails.Length + startIndex; i++)
        {
            
            challengeLevelDetails[i - startIndex].truckObj.SetActive(false);
            
            challengeLevelDetails[i - startIndex].starsAchieved[0].SetActive(false);
            // The one star marker turns on once the level has any star.
            if (Global.starsAchievedPerChallangeLevel[i] > 0)
            {
                
                challengeLevelDetails[i - startIndex].starsAchieved[0].SetActive(true);
            }
            //0-index based
            if (i - startIndex != 0)
            {
                if (Global.starsAchievedPerChallangeLevel[i - 1] > 0)
                {
                    if (levelButtonsChallenge[i - startIndex] != null)
                    {
                        if (Global.starsAchievedPerChallangeLevel[i] > 0)
                        {
                            levelButtonsChallenge[i - startIndex].GetComponent<Image>().sprite = enabledButtonSprite;
                            // Last challenge level of the city cleared: scroll to it and hide the
                            // glow, smoke and truck.
                            if (i == startIndex + Global.totalChallengeLevelsPerCity[Global.cityID] - 1)
                            {
                                SetScrollPositionForChallangeLevel(i - startIndex);
                                levelGlow.gameObject.SetActive(false);
                                smokeEffect.gameObject.SetActive(false);
                                challengeLevelDetails[i - startIndex].truckObj.SetActive(false);
                            }
                        }
                        else
                        {
                            levelButtonsChallenge[i - startIndex].GetComponent<Image>().sprite = unlockedButtonSprite;

                            Global.challangeNextLevelNo[Global.cityID] = i - startIndex;
                            Vector2 tempPos = Vector2.zero;
                            tempPos = new Vector2(levelGlow.localPosition.x, levelGlow.localPosition.y);
                            levelGlow.SetParent(levelButtonsChallenge[i - startIndex].transform.parent);
                            levelGlow.SetAsFirstSibling();
                            levelGlow.localPosition = tempPos;
                            levelGlow.gameObject.SetActive(true);
                            SetScrollPositionForChallangeLevel(i - startIndex);
                        }
                    }
                    challengeLevelDetails[i - startIndex].disabledStars.SetActive(true);
                }
                else
                {
                    if (levelButtonsChallenge[i - startIndex] != null)
                    {
                        levelButtonsChallenge[i - startIndex].GetComponent<Image>().sprite = disabledButtonSprite;
                    }

                    challengeLevelDetails[i - startIndex].disabledStars.SetActive(false);
                    challengeLevelDetails[i - startIndex].truckObj.SetActive(false);
                }
            }
            else
            {
                if (levelButtonsChallenge[i - startIndex] != null)
                {
                    if (Global.starsAchievedPerChallangeLevel[i] > 0)
                    {
                        levelButtonsChallenge[i - startIndex].GetComponent<Image>().sprite = enabledButtonSprite;
                        challengeLevelDetails[i - startIndex].truckObj.SetActive(false);
                    }
                    else
                    {
                        levelButtonsChallenge[i - startIndex].GetComponent<Image>().sprite = unlockedButtonSprite;

                        // No challenge level cleared yet: both challenge truck indices reset to 0.
                        Global.challangeNextLevelNo[Global.cityID] = Global.challangeCurrentLevelNo[Global.cityID] = 0;
                        if (!OnBoarding.instance.onBoardingPlaying)
                        {
                            Vector2 tempPos = Vector2.zero;
                            tempPos = new Vector2(levelGlow.localPosition.x, levelGlow.localPosition.y);
                            levelGlow.SetParent(levelButtonsChallenge[i - startIndex].transform.parent);
                            levelGlow.SetAsFirstSibling();
                            levelGlow.localPosition = tempPos;
                            levelGlow.gameObject.SetActive(true);
                        }
                        SetScrollPositionForChallangeLevel(0);
                    }
                }
                challengeLevelDetails[i - startIndex].disabledStars.SetActive(true);
            }
        }
        // A current index equal to the level count means the challenge map is finished, and the
        // truck is hidden.
        if (Global.challangeCurrentLevelNo[Global.cityID] != Global.totalChallengeLevelsPerCity[Global.cityID])
        {
            if (Global.challangeCurrentLevelNo[Global.cityID] != Global.challangeNextLevelNo[Global.cityID])
            {
                if (Global.challangeNextLevelNo[Global.cityID] > 0)
                {
                    Global.challangeCurrentLevelNo[Global.cityID] = Global.challangeNextLevelNo[Global.cityID] - 1;
                }


            }
            Vector2 tempPos = Vector2.zero;
            tempPos = new Vector2(smokeEffect.localPosition.x, smokeEffect.localPosition.y);
            smokeEffect.SetParent(challengeLevelDetails[Global.challangeCurrentLevelNo[Global.cityID]].truckObj.transform);
            smokeEffect.localPosition = tempPos;
            challengeLevelDetails[Global.challangeCurrentLevelNo[Global.cityID]].truckObj.SetActive(true);
            if (Global.cityID == 9)
            {
                challengeLevelDetails[Global.challangeCurrentLevelNo[Global.cityID]].truckObj.transform.Find("HotAir_Ballon_A").GetComponent<Image>().sprite = challengeLevelDetails[Global.challangeCurrentLevelNo[Global.cityID]].truckImage;
                smokeEffect.gameObject.SetActive(false);
            }
            else
            {
                challengeLevelDetails[Global.challangeCurrentLevelNo[Global.cityID]].truckObj.GetComponent<Image>().sprite = challengeLevelDetails[Global.challangeCurrentLevelNo[Global.cityID]].truckImage;
                smokeEffect.gameObject.SetActive(true);
            }
            // The effect offset is taken after the sprite is set: 26 units above the truck,
            // replaced by 130 for city 9.
            tempPos = new Vector2(challengeLevelDetails[Global.challangeCurrentLevelNo[Global.cityID]].truckObj.transform.localPosition.x, challengeLevelDetails[Global.challangeCurrentLevelNo[Global.cityID]].truckObj.transform.localPosition.y + 26f);
            teleportEffect.transform.SetParent(challengeLevelDetails[Global.challangeCurrentLevelNo[Global.cityID]].truckObj.transform.parent);
            if (Global.cityID == 9)
            {
                Transform transform = challengeLevelDetails[Global.challangeCurrentLevelNo[Global.cityID]].truckObj.transform;
                tempPos = new Vector2(transform.localPosition.x, transform.localPosition.y + 130f);
            }
            teleportEffect.transform.localPosition = tempPos;
            tempPos = new Vector2(0f, arrowPosOffset);

            if (Global.challangeCurrentLevelNo[Global.cityID] != Global.challangeNextLevelNo[Global.cityID])
            {
                StartCoroutine(ChallangeTruckTeleportEffect());
            }
        }
        else
        {
            smokeEffect.gameObject.SetActive(false);
            challengeLevelDetails[Global.challangeCurrentLevelNo[Global.cityID]].truckObj.SetActive(false);
            teleportEffect.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Animates the truck from currentLevelNo to nextLevelNo and commits the move. Timeline: 0.5 s,
    /// then a wait until back is enabled again (skipped during onboarding), 0.2 s, a poof at the
    /// old level, 1.2 s, the index update and a poof at the new level, 0.1 s, the truck shown, then
    /// the effect's duration before cleanup. Global.SaveCurrentLevelOfCities is called only as the
    /// last step.
    /// </summary>
    IEnumerator TruckTeleportEffect()
    {
        yield return new WaitForSeconds(0.5f);
        if (!OnBoarding.instance.onBoardingPlaying)
        {
            yield return new WaitUntil(()=> !MenuSystem.isBackDisabled);
        }

        yield return new WaitForSeconds(0.2f);
        teleportEffect.gameObject.SetActive(true);
        teleportEffect.Play();

        // The poof sound plays only while this state is still current, no level-up is pending and
        // back is enabled; the visual effect plays regardless.
        if (MenuSystem.instance.CurrentStateID == StateID.LevelSelectionState && !Global.isPlayerLevelUp && !MenuSystem.isBackDisabled)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_TRUCK_POOF);
        }
        levelDetails[Global.currentLevelNo[Global.cityID]].truckObj.SetActive(false);
        yield return new WaitForSeconds(1.2f);
        // From here the in-memory current index already points at the new level, before the save
        // at the end.
        Global.currentLevelNo[Global.cityID] = Global.nextLevelNo[Global.cityID];
        Vector2 tempPos = Vector2.zero;
        tempPos = new Vector2(levelDetails[Global.currentLevelNo[Global.cityID]].truckObj.transform.localPosition.x, levelDetails[Global.currentLevelNo[Global.cityID]].truckObj.transform.localPosition.y + 26f);
        teleportEffect.transform.SetParent(levelDetails[Global.nextLevelNo[Global.cityID]].truckObj.transform.parent);
        if (Global.cityID == 9)
        {
            Transform transform = levelDetails[Global.currentLevelNo[Global.cityID]].truckObj.transform;
            tempPos = new Vector2(transform.localPosition.x, transform.localPosition.y + 130f);
        }
        teleportEffect.transform.localPosition = tempPos;
        teleportEffect.gameObject.SetActive(true);
        teleportEffect.Stop();
        teleportEffect.Play();
        if (MenuSystem.instance.CurrentStateID == StateID.LevelSelectionState && !Global.isPlayerLevelUp && !MenuSystem.isBackDisabled)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_TRUCK_POOF);
        }
        yield return new WaitForSeconds(0.1f);
        tempPos = new Vector2(smokeEffect.localPosition.x, smokeEffect.localPosition.y);
        smokeEffect.SetParent(levelDetails[Global.currentLevelNo[Global.cityID]].truckObj.transform);
        smokeEffect.localPosition = tempPos;
        tempPos = new Vector2(0f, arrowPosOffset);
        levelDetails[Global.currentLevelNo[Global.cityID]].truckObj.SetActive(true);
        if (Global.cityID == 9)
        {
            levelDetails[Global.currentLevelNo[Global.cityID]].truckObj.transform.Find("HotAir_Ballon_A").GetComponent<Image>().sprite = levelDetails[Global.currentLevelNo[Global.cityID]].truckImage;
            smokeEffect.gameObject.SetActive(false);
        }
        else
        {
            levelDetails[Global.currentLevelNo[Global.cityID]].truckObj.GetComponent<Image>().sprite = levelDetails[Global.currentLevelNo[Global.cityID]].truckImage;
            smokeEffect.gameObject.SetActive(true);
        }
        // Waits one full run of the particle system before stopping and hiding it.
        yield return new WaitForSeconds(teleportEffect.main.duration);
        teleportEffect.Stop();
        teleportEffect.gameObject.SetActive(false);
        // Hides the first other truck still active, such as the one at the old index; break stops
        // after one.
        for (int i = 0; i < levelDetails.Length; i++)
        {
            if (levelDetails[i].truckObj.activeSelf && i != Global.currentLevelNo[Global.cityID])
            {
                levelDetails[i].truckObj.SetActive(false);
                break;
            }
        }
        Global.SaveCurrentLevelOfCities();
    }

	/// <summary>
	/// Event-map version of the truck animation on challengeLevelDetails using the seasonal
	/// indices. It waits for back to be enabled in every case, including onboarding, and saves with
	/// SaveEventCurrentLevelOfCities at the end.
	/// </summary>
	IEnumerator SeasonalEventTruckTeleportEffect()
	{
		yield return new WaitForSeconds(0.5f);
		yield return new WaitUntil(() => !MenuSystem.isBackDisabled);

		yield return new WaitForSeconds(0.2f);
		teleportEffect.gameObject.SetActive(true);
		teleportEffect.Play();

		if (MenuSystem.instance.CurrentStateID == StateID.LevelSelectionState && !Global.isPlayerLevelUp && !MenuSystem.isBackDisabled)
		{
			SoundManager.instance.PlaySFX(SoundState.SFX_TRUCK_POOF);
		}
		challengeLevelDetails[Global.seasonalEventCurrentLevelNo].truckObj.SetActive(false);
		yield return new WaitForSeconds(1.2f);
		// The seasonal current index moves to the next index before the new effect position is
		// computed.
		Global.seasonalEventCurrentLevelNo = Global.seasonalEventNextLevelNo;
		Vector2 tempPos = Vector2.zero;
		tempPos = new Vector2(challengeLevelDetails[Global.seasonalEventCurrentLevelNo].truckObj.transform.localPosition.x, challengeLevelDetails[Global.seasonalEventCurrentLevelNo].truckObj.transform.localPosition.y + 26f);
		teleportEffect.transform.SetParent(challengeLevelDetails[Global.seasonalEventNextLevelNo].truckObj.transform.parent);
		if (Global.cityID == 9)
		{

			Transform transform = challengeLevelDetails[Global.seasonalEventCurrentLevelNo].truckObj.transform;
			tempPos = new Vector2(transform.localPosition.x, transform.localPosition.y - 26f);
		}
		teleportEffect.transform.localPosition = tempPos;
		teleportEffect.gameObject.SetActive(true);
		teleportEffect.Stop();
		teleportEffect.Play();
		if (MenuSystem.instance.CurrentStateID == StateID.LevelSelectionState && !Global.isPlayerLevelUp && !MenuSystem.isBackDisabled)
		{
			SoundManager.instance.PlaySFX(SoundState.SFX_TRUCK_POOF);
		}
		yield return new WaitForSeconds(0.1f);
		tempPos = new Vector2(smokeEffect.localPosition.x, smokeEffect.localPosition.y);
		smokeEffect.SetParent(challengeLevelDetails [Global.seasonalEventCurrentLevelNo].truckObj.transform);
		smokeEffect.localPosition = tempPos;
		if (Global.cityID == 9) 
		{
			smokeEffect.gameObject.SetActive (false);
		}
		else 
		{
			smokeEffect.gameObject.SetActive (true);
		}
		tempPos = new Vector2(0f, arrowPosOffset);
		challengeLevelDetails[Global.seasonalEventCurrentLevelNo].truckObj.SetActive(true);

		yield return new WaitForSeconds(teleportEffect.main.duration);
		teleportEffect.Stop();
		teleportEffect.gameObject.SetActive(false);
		for (int i = 0; i < challengeLevelDetails.Length; i++)
		{
			if (challengeLevelDetails[i].truckObj.activeSelf && i != Global.seasonalEventCurrentLevelNo)
			{
				challengeLevelDetails[i].truckObj.SetActive(false);
				break;
			}
		}
		Global.SaveEventCurrentLevelOfCities();
	}

    /// <summary>
    /// Challenge-map version of the truck animation for the current city. It waits for back to be
    /// enabled in every case and saves the challenge truck index at the end.
    /// </summary>
    IEnumerator ChallangeTruckTeleportEffect()
    {
        yield return new WaitForSeconds(0.5f);
        yield return new WaitUntil(() => !MenuSystem.isBackDisabled);

        yield return new WaitForSeconds(0.2f);
        teleportEffect.gameObject.SetActive(true);
        teleportEffect.Play();

        if (MenuSystem.instance.CurrentStateID == StateID.LevelSelectionState && !Global.isPlayerLevelUp && !MenuSystem.isBackDisabled)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_TRUCK_POOF);
        }
        challengeLevelDetails[Global.challangeCurrentLevelNo[Global.cityID]].truckObj.SetActive(false);
        yield return new WaitForSeconds(1.2f);
        // The challenge current index moves to the next index before the new effect position is
        // computed.
        Global.challangeCurrentLevelNo[Global.cityID] = Global.challangeNextLevelNo[Global.cityID];
        Vector2 tempPos = Vector2.zero;
        tempPos = new Vector2(challengeLevelDetails[Global.challangeCurrentLevelNo[Global.cityID]].truckObj.transform.localPosition.x, challengeLevelDetails[Global.challangeCurrentLevelNo[Global.cityID]].truckObj.transform.localPosition.y + 26f);
        teleportEffect.transform.SetParent(challengeLevelDetails[Global.challangeNextLevelNo[Global.cityID]].truckObj.transform.parent);
        if (Global.cityID == 9)
        {
            Transform transform = challengeLevelDetails[Global.challangeCurrentLevelNo[Global.cityID]].truckObj.transform;
            tempPos = new Vector2(transform.localPosition.x, transform.localPosition.y + 130f);
        }
        teleportEffect.transform.localPosition = tempPos;
        teleportEffect.gameObject.SetActive(true);
        teleportEffect.Stop();
        teleportEffect.Play();
        if (MenuSystem.instance.CurrentStateID == StateID.LevelSelectionState && !Global.isPlayerLevelUp && !MenuSystem.isBackDisabled)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_TRUCK_POOF);
        }
        yield return new WaitForSeconds(0.1f);
        tempPos = new Vector2(smokeEffect.localPosition.x, smokeEffect.localPosition.y);
        smokeEffect.SetParent(challengeLevelDetails[Global.challangeCurrentLevelNo[Global.cityID]].truckObj.transform);
        smokeEffect.localPosition = tempPos;
        tempPos = new Vector2(0f, arrowPosOffset);
        challengeLevelDetails[Global.challangeCurrentLevelNo[Global.cityID]].truckObj.SetActive(true);
        if (Global.cityID == 9)
        {
            challengeLevelDetails[Global.challangeCurrentLevelNo[Global.cityID]].truckObj.transform.Find("HotAir_Ballon_A").GetComponent<Image>().sprite = challengeLevelDetails[Global.challangeCurrentLevelNo[Global.cityID]].truckImage;
            smokeEffect.gameObject.SetActive(false);
        }
        else
        {
            challengeLevelDetails[Global.challangeCurrentLevelNo[Global.cityID]].truckObj.GetComponent<Image>().sprite = challengeLevelDetails[Global.challangeCurrentLevelNo[Global.cityID]].truckImage;
            smokeEffect.gameObject.SetActive(true);
        }
        yield return new WaitForSeconds(teleportEffect.main.duration);
        teleportEffect.Stop();
        teleportEffect.gameObject.SetActive(false);
        for (int i = 0; i < challengeLevelDetails.Length; i++)
        {
            if (challengeLevelDetails[i].truckObj.activeSelf && i != Global.challangeCurrentLevelNo[Global.cityID])
            {
                challengeLevelDetails[i].truckObj.SetActive(false);
                break;
            }
        }
        Global.SaveChallangeCurrentLevelOfCities();
    }
    /// <summary>
    /// Queues the cooking onboarding step after one second, only while onboarding is playing and
    /// that step is not yet done.
    /// </summary>
    public void InvokeOnBoarding()
    {
        if (!Global.isLetsStartCookingOnBoardingDone && OnBoarding.instance.onBoardingPlaying)
        {
            StartCoroutine(OnBoarding.instance.DisplayOnBoardingAfterDelay(InGameBoardingIDs.letsStartCooking, 1f));
        }
    }
    #region ScrollPosition
    /// <summary>
    /// Grid x stops for city 14's map, chosen by SetScrollPositionFor14 from the 1-based level
    /// number.
    /// </summary>
    private float[] scrollXPosCity14 = new float[] { 1807f, 1225f, 624f, -22f, -693f, -1382f, -1807f };

    /// <summary>
    /// Picks a stop from the 1-based level: 1 to 4 use entry 0, 5 to 10 entry 1, 11 to 14 entry 2,
    /// 15 to 18 entry 3, 19 to 24 entry 4, 25 to 27 entry 5, and 28 or more entry 6. For example,
    /// levelID 16 is level 17 and gives -22. The grid keeps its y position.
    /// </summary>
    private void SetScrollPositionFor14(int levelID)
    {
        Vector2 tempPos = Vector2.zero;
        if (levelID + 1 >= 28)
        {
            tempPos = new Vector2(scrollXPosCity14[6], scrollGrid.GetComponent<RectTransform>().localPosition.y);
        }
        else if (levelID + 1 >= 25)
        {
            tempPos = new Vector2(scrollXPosCity14[5], scrollGrid.GetComponent<RectTransform>().localPosition.y);
        }
        else if (levelID + 1 >= 19)
        {
            tempPos = new Vector2(scrollXPosCity14[4], scrollGrid.GetComponent<RectTransform>().localPosition.y);
        }
        else if (levelID + 1 >= 15)
        {
            tempPos = new Vector2(scrollXPosCity14[3], scrollGrid.GetComponent<RectTransform>().localPosition.y);
        }
        else if (levelID + 1 >= 11)
        {
            tempPos = new Vector2(scrollXPosCity14[2], scrollGrid.GetComponent<RectTransform>().localPosition.y);
        }
        else if (levelID + 1 >= 5)
        {
            tempPos = new Vector2(scrollXPosCity14[1], scrollGrid.GetComponent<RectTransform>().localPosition.y);
        }
        else
        {
            tempPos = new Vector2(scrollXPosCity14[0], scrollGrid.GetComponent<RectTransform>().localPosition.y);
        }
        scrollGrid.GetComponent<RectTransform>().localPosition = tempPos;
    }

    public RectTransform scrollGrid;
    public RectTransform challangeScrollGrid;
    /// <summary>
    /// Grid x stops for the regular maps; SetScrollPosition mixes these entries with a few literal
    /// positions.
    /// </summary>
    private float[] scrollXPos = new float[] { 2377f, 1865f, 1380f, 1100f, -50f, -450f, -800f, -1500f, -2280f };

    private float[] challangeScrollXPos = new float[] { 727f, 364f, -171f, -663f };

    /// <summary>
    /// Scrolls the regular map so a level is in view by setting the grid's local x from a threshold
    /// table on the 1-based level, keeping y. City 14 uses its own table. For example, levelID 20
    /// is level 21, which first matches the 19 threshold and gives scrollXPos[4], -50. levelID 2
    /// gives scrollXPos[0], 2377, and level 38 or above gives -2400.
    /// </summary>
    private void SetScrollPosition(int levelID)
    {
        if (Global.cityID == 14)
        {
            SetScrollPositionFor14(levelID);
        }
        else
        {
            Vector2 tempPos = Vector2.zero;
            if (levelID + 1 >= 38)
            {
                tempPos = new Vector2(-2400f, scrollGrid.GetComponent<RectTransform>().localPosition.y);
            }
            else if (levelID + 1 >= 35)
            {
                // Levels 35 to 37 and 33 to 34 sit 100 and 150 units right of the last table stop,
                // giving -2180 and -2130.
                tempPos = new Vector2(scrollXPos[8] + 100f, scrollGrid.GetComponent<RectTransform>().localPosition.y);
            }
            else if (levelID + 1 >= 33)
            {
                tempPos = new Vector2(scrollXPos[8] + 150f, scrollGrid.GetComponent<RectTransform>().localPosition.y);
            }
            else if (levelID + 1 >= 30)
            {
                tempPos = new Vector2(scrollXPos[7], scrollGrid.GetComponent<RectTransform>().localPosition.y);
            }
            else if (levelID + 1 >= 29)
            {
                tempPos = new Vector2(scrollXPos[7] + 100f, scrollGrid.GetComponent<RectTransform>().localPosition.y);
            }
            else if (levelID + 1 >= 26)
            {
                tempPos = new Vector2(scrollXPos[6], scrollGrid.GetComponent<RectTransform>().localPosition.y);
            }
            else if (levelID + 1 >= 24)
            {
                tempPos = new Vector2(scrollXPos[5], scrollGrid.GetComponent<RectTransform>().localPosition.y);
            }
            else if (levelID + 1 >= 19)
            {
                tempPos = new Vector2(scrollXPos[4], scrollGrid.GetComponent<RectTransform>().localPosition.y);
            }
            else if (levelID + 1 >= 18)
            {
                // Levels 18 and 15 to 17 use the literal positions 198 and 650, between table
                // entries 3 and 4.
                tempPos = new Vector2(198f, scrollGrid.GetComponent<RectTransform>().localPosition.y);
            }
            else if (levelID + 1 >= 15)
            {
                tempPos = new Vector2(650f, scrollGrid.GetComponent<RectTransform>().localPosition.y);
            }
            else if (levelID + 1 >= 13)
            {
                tempPos = new Vector2(scrollXPos[3], scrollGrid.GetComponent<RectTransform>().localPosition.y);
            }
            else if (levelID + 1 >= 11)
            {
                tempPos = new Vector2(scrollXPos[2], scrollGrid.GetComponent<RectTransform>().localPosition.y);
            }
            else if (levelID + 1 >= 5)
            {
                tempPos = new Vector2(scrollXPos[1], scrollGrid.GetComponent<RectTransform>().localPosition.y);
            }
            else
            {
                tempPos = new Vector2(scrollXPos[0], scrollGrid.GetComponent<RectTransform>().localPosition.y);
            }
            scrollGrid.GetComponent<RectTransform>().localPosition = tempPos;
        }
    }

    /// <summary>
    /// Thresholds here use the 0-based index: 0 to 2 gives 727, 3 to 7 gives 364, 8 to 12 gives
    /// -171, and 13 or more gives -663. The challenge grid keeps its y position.
    /// </summary>
    private void SetScrollPositionForChallangeLevel(int levelID)
    {
        Vector2 tempPos = Vector2.zero;
        if (levelID >= 13)
        {
            tempPos = new Vector2(challangeScrollXPos[3], challangeScrollGrid.GetComponent<RectTransform>().localPosition.y);
        }
        else if (levelID >= 8)
        {
            tempPos = new Vector2(challangeScrollXPos[2], challangeScrollGrid.GetComponent<RectTransform>().localPosition.y);
        }
        else if (levelID >= 3)
        {
            tempPos = new Vector2(challangeScrollXPos[1], challangeScrollGrid.GetComponent<RectTransform>().localPosition.y);
        }
        else
        {
            tempPos = new Vector2(challangeScrollXPos[0], challangeScrollGrid.GetComponent<RectTransform>().localPosition.y);
        }
        challangeScrollGrid.GetComponent<RectTransform>().localPosition = tempPos;
    }

    #endregion


    /// <summary>
    /// Called when the menu leaves this state. It hides the banner, stops Update and parks the
    /// shared teleport effect above the current truck of the map that was shown, using the same 26
    /// or 130 unit offsets. Both map screens and their parents are then hidden, and the daily quest
    /// screen is hidden unless stateID equals InGameState.
    /// </summary>
    public override void OnExit()
    {
		partyBusBanner.SetActive (false);
        this.enabled = false;

        if (Global.isChallangeUnlocked[Global.cityID] && Global.isChallengeEnabled[Global.cityID] && !CitySelectionState.isPlayButtonClicked)
        {
            teleportEffect.transform.localPosition = new Vector2(challengeLevelDetails[Global.challangeCurrentLevelNo[Global.cityID]].truckObj.transform.localPosition.x, challengeLevelDetails[Global.challangeCurrentLevelNo[Global.cityID]].truckObj.transform.localPosition.y + 26f);

            if (Global.cityID == 9)
            {
                Transform transform = challengeLevelDetails[Global.challangeCurrentLevelNo[Global.cityID]].truckObj.transform;
                Vector2 tempPos = new Vector2(transform.localPosition.x, transform.localPosition.y + 130f);
                teleportEffect.transform.localPosition = tempPos;
            }
        }
        else
        {
            int tempLevelIndex = Global.totalLevelsPerCity[Global.cityID];
            if (Global.cityID == 14)
            {
                tempLevelIndex = 30;
            }
            // On the regular map, the effect is only moved while the city is not finished.
            if (CitySelectionState.levelCompleted != tempLevelIndex)
            {
                teleportEffect.transform.localPosition = new Vector2(levelDetails[Global.currentLevelNo[Global.cityID]].truckObj.transform.localPosition.x, levelDetails[Global.currentLevelNo[Global.cityID]].truckObj.transform.localPosition.y + 26f);
                if (Global.cityID == 9)
                {
                    Transform transform = levelDetails[Global.currentLevelNo[Global.cityID]].truckObj.transform;
                    Vector2 tempPos = new Vector2(transform.localPosition.x, transform.localPosition.y + 130f);
                    teleportEffect.transform.localPosition = tempPos;
                }
            }
        }
        levelSelectScreen.transform.parent.gameObject.SetActive(false);
        levelSelectScreen.SetActive(false);
        levelSelectChallangeScreen.transform.parent.gameObject.SetActive(false);
        levelSelectChallangeScreen.SetActive(false);
        if (dailyQuestSystemScreen && stateID != StateID.InGameState)
		{
            dailyQuestSystemScreen.SetActive(false);
        }
    }

    /// <summary>
    /// Handles one back press by closing the topmost item in a fixed priority list. Each branch
    /// closes one thing and returns, so repeated presses remove popups one at a time. Only when
    /// nothing is open does it dismiss a level-up screen or go back to city selection. The first
    /// five checks come before the back-disabled test, so they still work while
    /// MenuSystem.isBackDisabled is set.
    /// </summary>
    public override void OnBack()
    {
        // Set on every press, including presses that only close a popup.
        CloudLoadingTextScript.isBackPressedForLoading = true;
        if (CitySelectionState.instance.ChallangeModeFineshPopup.activeSelf)
        {
            CitySelectionState.instance.closeChallengeOverPopUp();
            return;
        }
        if (go_NewsFeedPopUp && go_NewsFeedPopUp.activeInHierarchy)
        {
            CloseSpaceStreetNewsFeed();
            return;
        }
        // Each link in this chain is null-checked, so a missing ad manager or popup skips the
        // branch.
        if (AdManager.instance != null && AdManager.instance.cappedTVObjects.NextAdAvailablePopup != null && AdManager.instance.cappedTVObjects.NextAdAvailablePopup.activeSelf)
        {
            AdManager.instance.DisableCapTVAdPopup();
            return;
        }
        if (Global.cityID == 0 && locationDiscountPopUp.activeSelf)
        {
            DisableLocationDiscountPopUp();
            return;
        }
        if (DailyQuestUIHandler.Instance.isUIActive)
        {
            DailyQuestUIHandler.Instance.OnClickShowUIButton();
            return;
        }
        if (MenuSystem.isBackDisabled)
        {
            return;
        }
        // For the holiday offer popups, a notification open on top is closed first, and the offer
        // closes on the next press.
        if (ChristmasOffer.instance.christmasOfferPopUp.activeSelf)
        {
            if (MainMenuState.instance.notificationPopUp.activeSelf)
            {
                MainMenuState.instance.DisableNotificationPopUp();
                return;
            }
            ChristmasOffer.instance.DisableChristmasOfferPopUp();
            return;
        }
        if (ChineseNewYearEvent.instance.chineseOfferPopUp.activeSelf)
        {
            if (MainMenuState.instance.notificationPopUp.activeSelf)
            {
                MainMenuState.instance.DisableNotificationPopUp();
                return;
            }
            ChineseNewYearEvent.instance.DisableChineseOfferPopUp(false);
            return;
        }
        // When the mini store exists, an open notification is closed before the store panel on
        // child 0.
        if (MiniStoreScript.instance != null)
        {
            if (MainMenuState.instance.notificationPopUp.activeSelf)
            {
                MainMenuState.instance.DisableNotificationPopUp();
                return;
            }
            if (MiniStoreScript.instance.transform.GetChild(0).gameObject.activeSelf)
            {
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                MiniStoreScript.instance.DisableMiniStore(false);
                return;
            }
        }
        if (CitySelectionState.instance.customerSupportPopup.activeSelf)
        {
            CitySelectionState.instance.DisableCustomerSupportPopup();
            return;
        }
        if (ChineseNewYearEvent.instance.chineseOfferEventEndPopup.activeSelf)
        {
            ChineseNewYearEvent.instance.DisableEventOverPopUp();
            return;
        }
        if (ChristmasOffer.instance.christmasOfferEventEndPopup.activeSelf)
        {
            ChristmasOffer.instance.DisableEventOverPopUp();
            return;
        }
        // Back on a reward popup claims the reward instead of only dismissing it.
        if (challengeRewardPopup.activeSelf)
        {
            ClaimChallangeReward();
            return;
        }
		// The seasonal reward is claimed this way only on cities 0 and 1.
		if (Global.cityID == 0 && SeasonalEventRewardPopup.activeSelf || (Global.cityID == 1 && SeasonalEventRewardPopup.activeSelf)) {
			ClaimSeasonalReward ();
			return;
        }
        // While onboarding plays, a press only sets Global.isTapped; the popups checked below
        // cannot be closed with back then.
        if (OnBoarding.instance.onBoardingPlaying)
        {
            Global.isTapped = true;
            return;
        }
        if (thanksGivingEvent.thanksGivingOfferPopUp.activeSelf)
        {
            thanksGivingEvent.DisableThanksGivingPopUp();
            return;
        }
        if (thanksGivingEvent.cyberMondayOfferPopUp.activeSelf)
        {
            thanksGivingEvent.DisableCyberMondayPopUp();
            return;
        }
        if (MenuSystem.instance.starterPack.activeSelf)
        {
            MenuSystem.instance.DisableStarterPack();
            return;
        }
        if (MainMenuState.instance.notificationPopUp.activeSelf)
        {
            MainMenuState.instance.DisableNotificationPopUp();
            return;
        }
        if (!OnBoarding.instance.onBoardingPlaying)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
            // A visible level-up screen is dismissed instead of leaving the state.
            if (Global.isPlayerLevelUp || MainMenuState.instance.playerLevelUpScreen.activeSelf || MainMenuState.instance.newCityUnlockLevelUpScreen.activeSelf)
            {
                MenuSystem.instance.GetComponent<MainMenuState>().DisableLevelUpScreen();
            }
            else
            {
                MenuSystem.instance.CloudStateTransition(StateID.CitySelectionState);
            }
        }
    }
    // level selection references
    public void SelectLevel(int levelNo)
    {
        // Starts a level from a 0-based button index on the map that is shown. Each map needs the
        // previous level cleared. On the regular map GameManager.levelNumber is the flat index, so
        // starsAchievedPerLevel[levelNumber - 1] is the level before it. For example, city 1 with
        // 40 levels and levelNo 4 gives Global.levelNumber 5 and GameManager.levelNumber 44, and
        // play starts only if flat level 43 has a star. Local level 0 needs no star. Locked taps
        // and taps during a level-up play the disabled sound.
        if ((Global.isChallangeUnlocked[Global.cityID] && Global.isChallengeEnabled[Global.cityID] && !CitySelectionState.isPlayButtonClicked) || (SeasonalEventManager.isSeasonalEventRunning && SeasonalEventManager.IsSeasonalEventClicked == 1))
        {
            // Challenge and seasonal levels need a connection. An offline tap shows a
            // notification, sets challengeOfflinePopupActive and returns.
            if (!MenuSystem.CheckInternetConnection())
            {
                CitySelectionState.challengeOfflinePopupActive = true;
                MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get( "oops"), Localization.Get( "onlineToParticipateInChallenge"));
                return;
            }
        }
        
        // Outside demo mode, taps while back is disabled or with a negative index are ignored
        // unless onboarding is playing.
        if (! ServerDataHandler.OpenDemoLevel) 
		{
			if (MenuSystem.isBackDisabled || levelNo < 0) 
			{
				if (!OnBoarding.instance.onBoardingPlaying) {
					return;
				}
			}
        }

        // isLevelClicked is set even when the level turns out to be locked below.
        MenuSystem.isLevelClicked = true;
        if (!Global.isPlayerLevelUp)
        {
            // Per-level counters are reset and the play overlay is shown before the lock check, so
            // they also change for locked taps.
            Global.noOfCustomersServedInCurrentLevel = 0;
            Global.tipEarnedInCurrentLevel = 0;
            GetComponent<InGameState>().bgOverlay.SetActive(true);
            // Numbering per mode: challenge keeps a 1-based number in Global and a flat index in
            // GameManager, the seasonal event a 1-based and a 0-based number, and the regular map
            // a 1-based number plus the flat index.
            if ((Global.isChallengeEnabled[Global.cityID] && Global.isChallengeEnabled[Global.cityID] && !CitySelectionState.isPlayButtonClicked))
            {
                Global.challangeLevelNumber = levelNo + 1;
                GameManager.challangeLevelNumber = levelNo + Global.cityID * Global.totalChallengeLevelsPerCity[Global.cityID];
            }
            else if (SeasonalEventManager.isSeasonalEventRunning && SeasonalEventManager.IsSeasonalEventClicked == 1)
            {
				Global.seasonalEventLevelNo = levelNo + 1;
				GameManager.seasonalEventLevelNumber = levelNo;
            }
            else
            {
                Global.levelNumber = levelNo + 1;
                Global.levelNoForAnalytics = levelNo + 1;
                GameManager.levelNumber = levelNo + Global.cityID * Global.totalLevelsPerCity[Global.cityID];
            }
            // checking is level unlocked or no
            if (levelNo != 0)
            {
                // Tapping the second level during the LevelSelectionTapLevel2 prompt ends that
                // onboarding step; the lock check below still decides whether the level plays.
                if (levelNo == 1)
                {
                    if (!OnBoarding.instance.onBoardingPlaying || OnBoarding.instance.currentBoardingID == InGameBoardingIDs.LevelSelectionTapLevel2)
                    {
                        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                        if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.LevelSelectionTapLevel2)
                        {
                            levelSelectionScrollRect.enabled = true;
                            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.LevelSelectionTapLevel2);
                            Global.isLetsStartCookingOnBoardingDone = true;
                            OnBoarding.instance.onBoardingPlaying = false;
                        }
                    }
                }
                if ((Global.isChallengeEnabled[Global.cityID] && Global.isChallangeUnlocked[Global.cityID] && !CitySelectionState.isPlayButtonClicked) || (SeasonalEventManager.isSeasonalEventRunning && SeasonalEventManager.IsSeasonalEventClicked == 1))
                {
					if (SeasonalEventManager.isSeasonalEventRunning && SeasonalEventManager.IsSeasonalEventClicked == 1) 
					{
						// The seasonal lock check reads the previous event level directly from the
						// 0-based number.
						if (Global.starsAchievedPerSeasonalEvent[GameManager.seasonalEventLevelNumber - 1] > 0) 
						{
							SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
							Global.isGamePlayState = true;
							MenuSystem.instance.CloudStateTransition(StateID.InGameState);
							StartCoroutine(SoundManager.instance.GraduallyReduceBGVol());
							// loadDelay records the moment loading started using real time, which
							// is unaffected by time scale.
							Global.loadDelay = Time.realtimeSinceStartup;
							// Analytics properties use 1-based city and level numbers.
							PropertiesManager.GetInstance().SetLastLocationPlayed(Global.cityID + 1);
							PropertiesManager.GetInstance().SetLastLevelPlayed(levelNo + 1);
						}
						else 
						{
							SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
						}
					}
					else 
					{
						if (Global.starsAchievedPerChallangeLevel[GameManager.challangeLevelNumber - 1] > 0) 
						{
							SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
							Global.isGamePlayState = true;
							MenuSystem.instance.CloudStateTransition(StateID.InGameState);
							StartCoroutine(SoundManager.instance.GraduallyReduceBGVol());
							Global.loadDelay = Time.realtimeSinceStartup;
							PropertiesManager.GetInstance().SetLastLocationPlayed(Global.cityID + 1);
							PropertiesManager.GetInstance().SetLastLevelPlayed(levelNo + 1);
						}
						else 
						{
							SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
						}
					}
                }
                else
                {
                    int starInt = 0;
                    if (Global.starsAchievedPerLevel[GameManager.levelNumber - 1] > starInt)
                    {
                        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                        Global.isGamePlayState = true;
                        MenuSystem.instance.CloudStateTransition(StateID.InGameState);
                        StartCoroutine(SoundManager.instance.GraduallyReduceBGVol());
                        Global.loadDelay = Time.realtimeSinceStartup;
                        PropertiesManager.GetInstance().SetLastLocationPlayed(Global.cityID + 1);
                        PropertiesManager.GetInstance().SetLastLevelPlayed(levelNo + 1);
                    }
                    else
                    {
                        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
                    }
                }
            }
            else
            {
                // Level 0 plays whenever no onboarding runs, or when the
                // LevelSelectionTapLevel1Again step asks for it, which this tap then completes. In
                // demo mode the state change and analytics calls are skipped, while
                // isGamePlayState and loadDelay are still set.
                if (!OnBoarding.instance.onBoardingPlaying || OnBoarding.instance.currentBoardingID == InGameBoardingIDs.LevelSelectionTapLevel1Again)
                {
                    SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                    if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.LevelSelectionTapLevel1Again)
                    {
                        levelSelectionScrollRect.enabled = true;
                        OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.LevelSelectionTapLevel1Again);
                        Global.isWelcomingOnBoardingDone = true;
                        OnBoarding.instance.onBoardingPlaying = false;
                    }
                    Global.isGamePlayState = true;
                    if (!ServerDataHandler.OpenDemoLevel)
                    {
                        MenuSystem.instance.CloudStateTransition(StateID.InGameState);
                        StartCoroutine(SoundManager.instance.GraduallyReduceBGVol());
                        PropertiesManager.GetInstance().SetLastLocationPlayed(Global.cityID + 1);
                        PropertiesManager.GetInstance().SetLastLevelPlayed(levelNo + 1);
                    }
                    Global.loadDelay = Time.realtimeSinceStartup;
                }
            }
        }
        else
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
        }
    }

    /// <summary>
    /// Dispatches the map's HUD buttons by index: 0 enables the settings script, 1 opens the
    /// upgrade state, 2 does nothing, 3 returns to city selection, 4 opens achievements and quests,
    /// and 5 opens exterior upgrades. During onboarding only the listed steps let a tap through,
    /// and during a level-up a tap only plays the disabled sound.
    /// </summary>
    public void OnClickLevelSelectionEvents(int buttonIndex)
    {
        if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.missionTapHereMsg1)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        }

        CloudLoadingTextScript.isBackPressedForLoading = true;
        // While back is disabled, the only action is a pending automatic quest popup, which is
        // consumed and opens the achievement state directly.
        if (MenuSystem.isBackDisabled)
        {
            if (Global.autoEnableQuestPopup)
            {
                Global.autoEnableQuestPopup = false;
                MenuSystem.instance.changeState(StateID.AchievementState, true);
            }
            return;
        }
        // The friend sorter is reset to its current index only while this state is current.
        if (FacebookFriendDisplaySorter.instance != null && FacebookFriendDisplaySorter.instance.isSort && MenuSystem.instance.CurrentStateID == StateID.LevelSelectionState)
        {
            FacebookFriendDisplaySorter.instance.ReSet(FacebookFriendDisplaySorter.instance.currentIndex);
        }
        if (!OnBoarding.instance.onBoardingPlaying || (OnBoarding.instance.onBoardingPlaying && ((OnBoarding.instance.currentBoardingID == InGameBoardingIDs.achievementTapOnMissionBtn && !Global.isAchievementOnBoardingDone) ||
                                                OnBoarding.instance.currentBoardingID == InGameBoardingIDs.missionTapHereMsg1 || OnBoarding.instance.currentBoardingID == InGameBoardingIDs.tapHereForUpgrade
                                                || OnBoarding.instance.currentBoardingID == InGameBoardingIDs.tapHereForExteriorUpgrade || OnBoarding.instance.currentBoardingID == InGameBoardingIDs.TapOnTheTrohpyToSeeYourQuests || OnBoarding.instance.currentBoardingID == InGameBoardingIDs.TapOnTheTrophyToClaimYour1stQuest)))
        {
            if (!Global.isPlayerLevelUp)
            {
                // Open notification and text popups are closed and their texts cleared before the
                // switch.
                if (MainMenuState.instance.notificationPopUp.activeInHierarchy)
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

                // During onboarding the tap sound is left to the onboarding branches.
                if (!OnBoarding.instance.onBoardingPlaying)
                {
                    SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                }

                switch (buttonIndex)
                {
                    case 0:
                        MenuSystem.instance.GetComponent<SettingScript>().enabled = true;
                        break;
                    case 1:
                        MenuSystem.instance.changeState(StateID.UpgradeMenuState, true);
                        break;
                    case 2:
                        break;
                    case 3:
                        // The flag is set before the transition so city selection loads with it.
                        Global.loadCitySelectionState = true;
                        MenuSystem.instance.CloudStateTransition(StateID.CitySelectionState);
                        break;
                    case 4:
                        // The opening screen decides questSourceScreen: Level_Selection from this
                        // state, or Level_Result while the result screen is showing.
                        if (MenuSystem.instance.CurrentStateID == StateID.LevelSelectionState)
                        {
                            AchievementsState.comefromLevelSelection = true;
                            if (Global.shouldActivateQuestForPlayer && Global.IsQuestActivatedOnBoardingDone && Global.IsQuestClaimedOnBoardingDone)
                            {
                                Global.questSourceScreen = "Level_Selection";
                                Global.questFTUE = false;
                                Global.questNotification = false;
                            }
                        }
                        else
                        {
                            AchievementsState.comefromLevelSelection = false;
                            if (Global.shouldActivateQuestForPlayer && MenuSystem.instance.GetComponent<LevelResultState>().resultScreen.activeSelf)
                            {
                                Global.questSourceScreen = "Level_Result";
                                Global.questFTUE = false;
                                Global.questNotification = false;
                            }
                        }

                        // During the achievement onboarding step, onBoardingPlaying stays true
                        // across the state change so the branch at the end of this case runs.
                        if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.achievementTapOnMissionBtn && !Global.isAchievementOnBoardingDone)
                        {
                            OnBoarding.instance.onBoardingPlaying = true;
                        }
                        MenuSystem.instance.changeState(StateID.AchievementState, true);
                        // Tapping the trophy during the first quest prompt finishes it and chains
                        // the next prompt, using the offline variant without a connection. The
                        // chain continues only when the screen was opened from level selection.
                        if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.TapOnTheTrohpyToSeeYourQuests)
                        {
                            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.TapOnTheTrohpyToSeeYourQuests);
                            Global.IsQuestActivatedOnBoardingDone = true;
                            OnBoarding.instance.onBoardingPlaying = false;
                            if (Global.shouldActivateQuestForPlayer)
                            {
                                Global.questSourceScreen = "Level_Selection";
                                Global.questFTUE = true;
                                Global.questNotification = false;
                            }
                            if (MenuSystem.CheckInternetConnection() && AchievementsState.comefromLevelSelection)
                            {
                                OnBoarding.instance.onBoardingPlaying = true;
                                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.EachQuestBarShows);
                            }
                            else if (!MenuSystem.CheckInternetConnection() && AchievementsState.comefromLevelSelection)
                            {
                                OnBoarding.instance.onBoardingPlaying = true;
                                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.EachQuestBarShowsOffline);
                            }
                        }
                        // The claim-quest prompt ends here and the onboarding ID is reset to its
                        // default.
                        if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.TapOnTheTrophyToClaimYour1stQuest)
                        {
                            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.TapOnTheTrophyToClaimYour1stQuest);
                            Global.IsQuestClaimedOnBoardingDone = true;
                            OnBoarding.instance.onBoardingPlaying = false;
                            OnBoarding.instance.currentBoardingID = InGameBoardingIDs.defaultID;
                            if (Global.shouldActivateQuestForPlayer)
                            {
                                Global.questSourceScreen = "Level_Selection";
                                Global.questFTUE = true;
                                Global.questNotification = false;
                            }
                        }
                        // Mission onboarding: selects category 1, turns off the Button on every
                        // claim button's first child, and shows the claim prompt after one second.
                        if (OnBoarding.instance.onBoardingPlaying && (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.achievementTapOnMissionBtn && !Global.isAchievementOnBoardingDone))
                        {
                            MenuSystem.instance.GetComponent<AchievementsState>().OnClickAchievementCategoryType(1);
                            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.achievementTapOnMissionBtn);
                            for (int i = 0; i < MenuSystem.instance.GetComponent<AchievementsState>().achievementUI.Length; i++)
                            {
                                MenuSystem.instance.GetComponent<AchievementsState>().achievementUI[i].claimButtonObject.transform.GetChild(0).GetComponent<Button>().enabled = false;
                            }
                            StartCoroutine(OnBoarding.instance.DisplayOnBoardingAfterDelay(InGameBoardingIDs.achievementClaimBtn, 1f));
                        }

                        break;
                    case 5:
                        // The exterior-upgrade prompt is hidden before the state change when that
                        // step is playing.
                        if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.tapHereForExteriorUpgrade && OnBoarding.instance.onBoardingPlaying)
                        {
                            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.tapHereForExteriorUpgrade);
                        }
                        MenuSystem.instance.changeState(StateID.ExteriorUpgradeState, true);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
            }
        }
    }

    /// <summary>
    /// A truck tap plays the latest unlocked level of the active mode; the stored values are
    /// 1-based, hence the minus one. Challenge is tested before the seasonal event here.
    /// </summary>
    public void OnClickTruck()
    {
		if (Global.isChallangeUnlocked [Global.cityID] && Global.isChallengeEnabled [Global.cityID] && !CitySelectionState.isPlayButtonClicked) {
			SelectLevel (Global.latestChallangeLevelUnlocked [Global.cityID] - 1);
		}
		else if (SeasonalEventManager.isSeasonalEventRunning && SeasonalEventManager.IsSeasonalEventClicked == 1)
		{
			SelectLevel (Global.LatestSeasonalEventLevelUnlocked - 1);
		}

		else {
			SelectLevel (Global.latestLevelUnlocked [Global.cityID] - 1);
		}
    }

    /// <summary>
    /// Shows the exclamation marks when at least one exterior upgrade of the current city can be
    /// bought with the current coins and gems. The loop stops at the first match, so the count is
    /// only 0 or 1.
    /// </summary>
    public void SetExteriorUpgradeButtonIndicator()
    {
        int totalUpgradeAvail = 0;
        for (int i = 0; i < UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade.Length; i++)
        {
            InteriorUpgrade interiorUpgrades = UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[i];
            int upgradeLevel = interiorUpgrades.upgradeLevel;
            int maxUpgradeLevel = interiorUpgrades.maxUpgradeLevel;

            // Only upgrades below their maximum are tested, and costs are read at upgradeLevel +
            // 1. For example, an upgrade at level 2 compares the costs at index 3, so each cost
            // list needs maxUpgradeLevel + 1 entries.
            if (upgradeLevel < maxUpgradeLevel)
            {
                if (interiorUpgrades.upgradeCostCoins[upgradeLevel + 1] <= GameManager.TC && interiorUpgrades.upgradeCostGolds[upgradeLevel + 1] <= GameManager.TG)
                {
                    totalUpgradeAvail++;
                    break;
                }
            }
        }
        if (totalUpgradeAvail == 0)
        {
            exteriorUpgradeButtonHighlightObject.SetActive(false);
            exteriorChallengeUpgradeButtonHighlightObject.SetActive(false);
        }
        else
        {
            exteriorUpgradeButtonHighlightObject.SetActive(true);
            // City 0 also updates the tutorial copy of the indicator text.
            if (Global.cityID == 0)
            {
                tutorialExteriorUpgradeButtonHighlightObjectText.text = "!";
            }
            exteriorUpgradeButtonHighlightObjectText.text = "!";

            exteriorChallengeUpgradeButtonHighlightObject.SetActive(true);
            exteriorChallengeUpgradeButtonHighlightObjectText.text = "!";
        }
    }

    /// <summary>
    /// Closes the challenge reward popup and its parent, sets loadCitySelectionStateFromIngame and
    /// moves to city selection. ClaimChallangeReward calls it by name through Invoke.
    /// </summary>
    public void DisableChallangeRewardPopup()
    {
        challengeRewardPopup.transform.parent.gameObject.SetActive(false);
        challengeRewardPopup.SetActive(false);
        Global.loadCitySelectionStateFromIngame = true;
        MenuSystem.instance.CloudStateTransition(StateID.CitySelectionState);
    }

	/// <summary>
	/// Seasonal counterpart of DisableChallangeRewardPopup, called by name from
	/// ClaimSeasonalReward.
	/// </summary>
	public void DisableSeasonalRewardPopup()
	{
		SeasonalEventRewardPopup.transform.parent.gameObject.SetActive(false);
		SeasonalEventRewardPopup.SetActive(false);
		Global.loadCitySelectionStateFromIngame = true;
		MenuSystem.instance.CloudStateTransition(StateID.CitySelectionState);
	}

	/// <summary>
	/// Shows the seasonal reward popup with the configured coin and gem amounts, only while the
	/// event is marked completed.
	/// </summary>
	public void EnableSeasonalEventRewardPopup()
	{
		if (Global.isSeasonalEventCompleted) 
		{
			SeasonalEventRewardPopup.transform.parent.gameObject.SetActive (true);
			SeasonalEventRewardPopup.SetActive (true);
			SeasonalEventRewardPopup.GetComponent<Canvas> ().sortingOrder = 53;
			productObjects.SetActive (true);
			seasonalEventRewardCoinText.text = Global.seasonalEventCoinRewarded.ToString ();
			seasonalEventRewardGemText.text = Global.seasonalEventGemRewarded.ToString ();
		}
	}

    /// <summary>
    /// Shows the current city's challenge reward popup with that city's coin and gem amounts, only
    /// while its challenge is marked completed.
    /// </summary>
    public void EnableChallangeRewardPopup()
    {
        if (Global.isChallangeCompleted[Global.cityID])
        {
            challengeRewardPopup.transform.parent.gameObject.SetActive(true);
            challengeRewardPopup.SetActive(true);
            challengeRewardPopup.GetComponent<Canvas>().sortingOrder = 53;
            productObjects.SetActive(true);
            challengeRewardCoinText.text = Global.challengeCoinRewarded[Global.cityID].ToString();
            challengeRewardGemText.text = Global.challengeGemRewarded[Global.cityID].ToString();
        }

    }

	/// <summary>
	/// Claims the seasonal reward. It resets IsSeasonalEventClicked so the next OnEnter shows the
	/// regular map, hides the challenge stats panel when on city selection, clears the challenge
	/// timer flag and closes the popup after 0.5 seconds. Invoke finds the method by its name
	/// string, so renaming DisableSeasonalRewardPopup breaks the call. Any exception inside the
	/// block is caught and discarded.
	/// </summary>
	public void ClaimSeasonalReward()
	{
		try {
			if (Global.isSeasonalEventCompleted)
			{
				SeasonalEventManager.IsSeasonalEventClicked = 0;
				SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
				if (MenuSystem.instance.CurrentStateID == StateID.CitySelectionState)
				{
					CitySelectionState.instance.stats.challangestatScreen.SetActive(false);
					FacebookManager.instance.SetCityFriendsUI();
				}
				Global.IsChallengeTimerStarted = false;
				Invoke("DisableSeasonalRewardPopup", 0.5f);
			}
		}
		catch (Exception)
		{
		}
	}

    /// <summary>
    /// Claims the current city's challenge reward. It unsubscribes from the five challenge-mode
    /// topics, and on city selection hides the stats panel and the city's challenge image and shows
    /// its level count again. The popup then closes after 0.5 seconds through Invoke by name, so
    /// the method name must stay DisableChallangeRewardPopup. Exceptions inside are caught and
    /// discarded.
    /// </summary>
    public void ClaimChallangeReward()
    {
        try
        {
            if (Global.isChallangeCompleted[Global.cityID])
            {
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                TopicsManager.GetInstance().UnsubscribeToTopic(new string[] { "challenge_mode_engagers", "challenge_mode_slackers", "challenge_mode_avoiders", "challenge_mode_last_day_engagers", "challenge_mode_last_day_slackers" });
                if (MenuSystem.instance.CurrentStateID == StateID.CitySelectionState)
                {

                    CitySelectionState.instance.stats.challangestatScreen.SetActive(false);
					CitySelectionState.instance.cities[Global.cityID].challangeImage.SetActive(false);
					FacebookManager.instance.SetCityFriendsUI();
                    CitySelectionState.instance.cities[Global.cityID].totalLevelsText.transform.parent.transform.gameObject.SetActive(true);

                }
                Global.IsChallengeTimerStarted = false;
                Invoke("DisableChallangeRewardPopup", 0.5f);
            }
        }
        catch (Exception)
        {
        }
        
    }

    /// <summary>
    /// Public entry points for starting the fireworks from elsewhere; they skip the
    /// playParticleOnce check that OnEnter applies.
    /// </summary>
    public void CallChallengeParticleCoroutine()
    {
        StartCoroutine(EnableChallengeCompletedParticle());
    }

	public void CallSeasonalEventParticleCoroutine()
	{
		StartCoroutine(EnableSeasonalEventCompletedParticle());
	}
	/// <summary>
	/// Waits 0.5 seconds and ends there unless the event is completed. Otherwise it plays the
	/// fireworks with sound for 3 seconds, hides them and opens the seasonal reward popup.
	/// </summary>
	IEnumerator EnableSeasonalEventCompletedParticle()
	{
		yield return new WaitForSeconds(0.5f);
		if (Global.isSeasonalEventCompleted)
		{
			challengeCompletedParticle.transform.parent.gameObject.SetActive(true);
			challengeCompletedParticle.gameObject.SetActive(true);
			challengeCompletedParticle.Play();
			// Set as soon as the fireworks start, so an OnEnter during the 3-second wait does not
			// start them again.
			playParticleOnce = true;
			SoundManager.instance.PlaySFX(SoundState.SFX_FIREWORK);
			yield return new WaitForSeconds(3f);
			challengeCompletedParticle.Stop();
			challengeCompletedParticle.transform.parent.gameObject.SetActive(false);
			challengeCompletedParticle.gameObject.SetActive(false);
			EnableSeasonalEventRewardPopup();
		}
	}

    /// <summary>
    /// Same sequence as the seasonal version, for the current city's challenge, ending in the
    /// challenge reward popup.
    /// </summary>
    IEnumerator EnableChallengeCompletedParticle()
    {
        yield return new WaitForSeconds(0.5f);
        if(Global.isChallangeCompleted[Global.cityID])
        {
            challengeCompletedParticle.transform.parent.gameObject.SetActive(true);
            challengeCompletedParticle.gameObject.SetActive(true);
            SoundManager.instance.PlaySFX(SoundState.SFX_FIREWORK);
            challengeCompletedParticle.Play();
            playParticleOnce = true;
            yield return new WaitForSeconds(3f);
            challengeCompletedParticle.Stop();
            challengeCompletedParticle.transform.parent.gameObject.SetActive(false);
            challengeCompletedParticle.gameObject.SetActive(false);
            EnableChallangeRewardPopup();
        }
        
    }
    private void SetFriendPictures()
    {
    }
    /// <summary>
    /// Draws with the integer UnityEngine.Random.Range, whose upper bound is exclusive, and records
    /// a new value in textID. On a repeat, textID is cleared once it holds max values, and another
    /// draw from 0 follows.
    /// </summary>
    private int GetRandomNo(int min, int max)
    {
        int randomVal = UnityEngine.Random.Range(min, max);
        if (!textID.Contains(randomVal))
        {
            textID.Add(randomVal);
        }
        else
        {
            if (textID.Count == max)
            {
                textID.Clear();
            }
            GetRandomNo(0, max);
        }

        return randomVal;
    }


    /// <summary>
    /// Values already drawn by GetRandomNo.
    /// </summary>
    private List<int> textID = new List<int>();

    /// <summary>
    /// Rebuilds CareerState.levelPlayerList for the current city. Every existing list is cleared,
    /// then each of the city's friends is put into the bucket for the level they reached. Cities 0
    /// to 23 choose a static friend list by case, and any other ID leaves the buckets empty.
    /// </summary>
    private void SetFriendUI()
    {
        for (int i = 0; i < CareerState.levelPlayerList.Length; i++)
        {
            if (CareerState.levelPlayerList[i] != null)
            {
                CareerState.levelPlayerList[i].Clear();
            }
        }

        switch (Global.cityID)
        {
            case 0:
                for (int i = 0; i < FacebookManager.city1Friends.Count; i++)
                {
                    SortPlayerListAccordingToLevelReached(FacebookManager.city1Friends[i].levelReached, FacebookManager.city1Friends[i]);
                    SetFriendPictures();
                }
                break;
            case 1:
                for (int i = 0; i < FacebookManager.city2Friends.Count; i++)
                {
                    SortPlayerListAccordingToLevelReached(FacebookManager.city2Friends[i].levelReached, FacebookManager.city2Friends[i]);
                    SetFriendPictures();
                }
                break;
            case 2:
                for (int i = 0; i < FacebookManager.city3Friends.Count; i++)
                {
                    SortPlayerListAccordingToLevelReached(FacebookManager.city3Friends[i].levelReached, FacebookManager.city3Friends[i]);
                    SetFriendPictures();
                }
                break;
            case 3:
                for (int i = 0; i < FacebookManager.city4Friends.Count; i++)
                {
                    SortPlayerListAccordingToLevelReached(FacebookManager.city4Friends[i].levelReached, FacebookManager.city4Friends[i]);
                    SetFriendPictures();
                }
                break;
            case 4:
                for (int i = 0; i < FacebookManager.city5Friends.Count; i++)
                {
                    SortPlayerListAccordingToLevelReached(FacebookManager.city5Friends[i].levelReached, FacebookManager.city5Friends[i]);
                    SetFriendPictures();
                }
                break;
            case 5:
                for (int i = 0; i < FacebookManager.city6Friends.Count; i++)
                {
                    SortPlayerListAccordingToLevelReached(FacebookManager.city6Friends[i].levelReached, FacebookManager.city6Friends[i]);
                    SetFriendPictures();
                }
                break;
            case 6:
                for (int i = 0; i < FacebookManager.city7Friends.Count; i++)
                {
                    SortPlayerListAccordingToLevelReached(FacebookManager.city7Friends[i].levelReached, FacebookManager.city7Friends[i]);
                    SetFriendPictures();
                }
                break;
            case 7:
                for (int i = 0; i < FacebookManager.city8Friends.Count; i++)
                {
                    SortPlayerListAccordingToLevelReached(FacebookManager.city8Friends[i].levelReached, FacebookManager.city8Friends[i]);
                    SetFriendPictures();
                }
                break;
            case 8:
                for (int i = 0; i < FacebookManager.city9Friends.Count; i++)
                {
                    SortPlayerListAccordingToLevelReached(FacebookManager.city9Friends[i].levelReached, FacebookManager.city9Friends[i]);
                    SetFriendPictures();
                }
                break;
            case 9:
                for (int i = 0; i < FacebookManager.city10Friends.Count; i++)
                {
                    SortPlayerListAccordingToLevelReached(FacebookManager.city10Friends[i].levelReached, FacebookManager.city10Friends[i]);
                    SetFriendPictures();
                }
                break;
            case 10:
                for (int i = 0; i < FacebookManager.city11Friends.Count; i++)
                {
                    SortPlayerListAccordingToLevelReached(FacebookManager.city11Friends[i].levelReached, FacebookManager.city11Friends[i]);
                    SetFriendPictures();
                }
                break;
            case 11:
                for (int i = 0; i < FacebookManager.city12Friends.Count; i++)
                {
                    SortPlayerListAccordingToLevelReached(FacebookManager.city12Friends[i].levelReached, FacebookManager.city12Friends[i]);
                    SetFriendPictures();
                }
                break;
            case 12:
                for (int i = 0; i < FacebookManager.city13Friends.Count; i++)
                {
                    SortPlayerListAccordingToLevelReached(FacebookManager.city13Friends[i].levelReached, FacebookManager.city13Friends[i]);
                    SetFriendPictures();
                }
                break;
            case 13:
                for (int i = 0; i < FacebookManager.city14Friends.Count; i++)
                {
                    SortPlayerListAccordingToLevelReached(FacebookManager.city14Friends[i].levelReached, FacebookManager.city14Friends[i]);
                    SetFriendPictures();
                }
                break;
            case 14:
                for (int i = 0; i < FacebookManager.city15Friends.Count; i++)
                {
                    SortPlayerListAccordingToLevelReached(FacebookManager.city15Friends[i].levelReached, FacebookManager.city15Friends[i]);
                    SetFriendPictures();
                }
                break;
            case 15:
                for (int i = 0; i < FacebookManager.city16Friends.Count; i++)
                {
                    SortPlayerListAccordingToLevelReached(FacebookManager.city16Friends[i].levelReached, FacebookManager.city16Friends[i]);
                    SetFriendPictures();
                }
                break;
            case 16:
                for (int i = 0; i < FacebookManager.city17Friends.Count; i++)
                {
                    SortPlayerListAccordingToLevelReached(FacebookManager.city17Friends[i].levelReached, FacebookManager.city17Friends[i]);
                    SetFriendPictures();
                }
                break;
            case 17:
                for (int i = 0; i < FacebookManager.city18Friends.Count; i++)
                {
                    SortPlayerListAccordingToLevelReached(FacebookManager.city18Friends[i].levelReached, FacebookManager.city18Friends[i]);
                    SetFriendPictures();
                }
                break;
            case 18:
                for (int i = 0; i < FacebookManager.city19Friends.Count; i++)
                {
                    SortPlayerListAccordingToLevelReached(FacebookManager.city19Friends[i].levelReached, FacebookManager.city19Friends[i]);
                    SetFriendPictures();
                }
                break;
            case 19:
                for (int i = 0; i < FacebookManager.city20Friends.Count; i++)
                {
                    SortPlayerListAccordingToLevelReached(FacebookManager.city20Friends[i].levelReached, FacebookManager.city20Friends[i]);
                    SetFriendPictures();
                }
                break;
            case 20:
                for (int i = 0; i < FacebookManager.city21Friends.Count; i++)
                {
                    SortPlayerListAccordingToLevelReached(FacebookManager.city21Friends[i].levelReached, FacebookManager.city21Friends[i]);
                    SetFriendPictures();
                }
                break;
            case 21:
                for (int i = 0; i < FacebookManager.city22Friends.Count; i++)
                {
                    SortPlayerListAccordingToLevelReached(FacebookManager.city22Friends[i].levelReached, FacebookManager.city22Friends[i]);
                    SetFriendPictures();
                }
                break;
            case 22:
                for (int i = 0; i < FacebookManager.city23Friends.Count; i++)
                {
                    SortPlayerListAccordingToLevelReached(FacebookManager.city23Friends[i].levelReached, FacebookManager.city23Friends[i]);
                    SetFriendPictures();
                }
                break;
            case 23:
                for (int i = 0; i < FacebookManager.city23Friends.Count; i++)
                {
                    SortPlayerListAccordingToLevelReached(FacebookManager.city23Friends[i].levelReached, FacebookManager.city23Friends[i]);
                    SetFriendPictures();
                }
                break;
            default:
                break;
        }

    }
    /// <summary>
    /// Downloads a profile picture and fills one friend slot. The slot index is mirrored within a
    /// group of three by the friend's position: position 0 adds 2, position 1 keeps it, and
    /// position 2 subtracts 2. For example, index 3 at position 0 fills slot 5.
    /// </summary>
    public IEnumerator ConverUrlToTexture(string url, int index, int levelReached, int friendIndexInLevel, string name)
    {
        WWW www = new WWW(url);
        yield return www;

        switch (friendIndexInLevel)
        {
            case 0:
                index = index + 2;
                break;
            case 1:
                break;
            case 2:
                index = index - 2;
                break;
        }

        // name, profilePics and their parents are indexed by the remapped slot, so fbFriendUI
        // needs that many slots.
        fbFriendUI.name[index].text = name;
        fbFriendUI.profilePics[index].transform.parent.gameObject.SetActive(true);
        fbFriendUI.profilePics[index].gameObject.SetActive(true);
        fbFriendUI.profilePics[index].texture = www.texture;
    }

    public ItemUnlockDetails itemUnlockDetails;
    public Sprite autoCookerCallOutImg;
    /// <summary>
    /// Places the callouts that mark item unlocks on the regular map. It counts cleared levels into
    /// stars, picks the city's list of 1-based unlock levels and its sprite and transform tweaks,
    /// and shows a callout on each unlock level still more than one level ahead. For example, with
    /// 3 levels cleared, the level 4 callout hides because 4 &lt; 4 is false, and the level 8
    /// callout shows on levelButtons[7].
    /// </summary>
    public void SetItemUnlockUI(int cityID)
    {
        //stars count
        int stars = 0;
        // First flat index of the current city, as in CheckLevelProgression.
        int startIndex = Global.cityID * Global.totalLevelsPerCity[Global.cityID];
        for (int i = startIndex; i < startIndex + Global.totalLevelsPerCity[Global.cityID]; i++)
        {
            int starInt = Global.starsAchievedPerLevel[i];
            // Counts cleared levels, not stars: 1, 2 or 3 stars each add one, and anything else
            // adds nothing.
            switch (starInt)
            {
                case 1:
                    stars++;
                    break;
                case 2:
                    stars++;
                    break;
                case 3:
                    stars++;
                    break;
                default:
                    break;
            }
        }

        // Six zeros by default, so an unhandled cityID hides the first six callouts, since stars +
        // 1 is never below 0.
        int[] levelNo = new int[6];

        switch (cityID)
        {
            // Each case sets the city's 1-based unlock levels, copies sprites from Game.spriteDict
            // for the city by name where found, and adjusts scale or rotation of particular
            // images. Names not found keep the sprite already stored.
            case 0:
                levelNo = new int[] { 4, 8, 11, 12, 18, 22 };
                itemUnlockDetails.itemUnlockImage[0].rectTransform.localScale = new Vector3(1, 1.4f, 1);
                itemUnlockDetails.itemUnlockImage[0].rectTransform.localEulerAngles = new Vector3(0f, 0, 0);
                break;
            case 1:
                levelNo = new int[] { 5, 9, 13, 15, 20, 23};
                break;
            case 2:
                levelNo = new int[] { 6, 9, 16, 22, 23, 25 };
                for (int i = 0; i < itemUnlockDetails.itemSpritesName.Length; i++)
                {
                    if (Game.spriteDict[Global.cityID].ContainsKey(itemUnlockDetails.itemSpritesName[i]))
                    {
                        if (i == 0)
                        {
                            itemUnlockDetails.itemUnlockImage[0].rectTransform.localScale = new Vector3(1, 1f, 1);
                            itemUnlockDetails.itemUnlockImage[0].rectTransform.localEulerAngles = new Vector3(0f, 0, 0);
                        }
                        itemUnlockDetails.itemSprites[i] = Game.spriteDict[Global.cityID][itemUnlockDetails.itemSpritesName[i]];

                    }
                }
                break;
            case 3:
                levelNo = new int[] { 4, 7, 12, 18, 24, 25, 29 };
                for (int i = 0; i < itemUnlockDetails.itemSpritesName.Length; i++)
                {
                    if (Game.spriteDict[Global.cityID].ContainsKey(itemUnlockDetails.itemSpritesName[i]))
                    {
                        if (i == 0)
                        {
                            itemUnlockDetails.itemUnlockImage[0].rectTransform.localScale = new Vector3(1, 1.4f, 1);
                            itemUnlockDetails.itemUnlockImage[0].rectTransform.localEulerAngles = new Vector3(0f, 0, 0);
                        }
                        if (i == 6)
                        {
                            itemUnlockDetails.itemUnlockImage[6].rectTransform.localScale = new Vector3(1, 1f, 1f);
                            itemUnlockDetails.itemUnlockImage[6].rectTransform.localEulerAngles = new Vector3(0f, 0, 0);
                        }
                        itemUnlockDetails.itemSprites[i] = Game.spriteDict[Global.cityID][itemUnlockDetails.itemSpritesName[i]];

                    }
                }
                break;
            case 4:
                levelNo = new int[] { 4, 7, 11, 16, 21, 37 };
                for (int i = 0; i < itemUnlockDetails.itemSpritesName.Length; i++)
                {
                    if (Game.spriteDict[Global.cityID].ContainsKey(itemUnlockDetails.itemSpritesName[i]))
                    {
                        if (i == 0)
                        {
                            itemUnlockDetails.itemUnlockImage[0].rectTransform.localScale = new Vector3(1, 1f, 1);
                            itemUnlockDetails.itemUnlockImage[0].rectTransform.localEulerAngles = new Vector3(0f, 0, -26f);
                        }
                        itemUnlockDetails.itemSprites[i] = Game.spriteDict[Global.cityID][itemUnlockDetails.itemSpritesName[i]];
                    }
                }
                break;
            case 5:
                levelNo = new int[] { 5, 8, 18, 26, 31, 34 };
                for (int i = 0; i < itemUnlockDetails.itemSpritesName.Length; i++)
                {
                    if (Game.spriteDict[Global.cityID].ContainsKey(itemUnlockDetails.itemSpritesName[i]))
                    {
                        if (i == 0)
                        {
                            itemUnlockDetails.itemUnlockImage[i].rectTransform.localScale = new Vector3(1, 1f, 1);
                        }
                        else if (i == 5)
                        {
                            itemUnlockDetails.itemUnlockImage[i].rectTransform.localScale = new Vector3(0.65f, 1f, 1);
                        }
                        itemUnlockDetails.itemSprites[i] = Game.spriteDict[Global.cityID][itemUnlockDetails.itemSpritesName[i]];
                    }
                }
                break;
            case 6:
                // City 6 assigns the stored sprites straight to the images, without the dictionary
                // lookup.
                levelNo = new int[] { 3, 5, 7, 9, 11, 15, 17, 20, 22, 27, 30 };
                for (int i = 0; i < itemUnlockDetails.itemSpritesName.Length; i++)
                {
                    if (i == 0)
                    {
                        itemUnlockDetails.itemUnlockImage[i].transform.localScale = new Vector3(1, 1, 1);
                    }
                    if (i == 5)
                    {
                        itemUnlockDetails.itemUnlockImage[i].transform.localScale = new Vector3(1f, 0.7f, 1);
                    }
                    itemUnlockDetails.itemUnlockImage[i].sprite = itemUnlockDetails.itemSprites[i];
                }
                break;
            case 7:
                levelNo = new int[] { 4, 6, 16, 26, 28, 30 };
                for (int i = 0; i < itemUnlockDetails.itemSpritesName.Length; i++)
                {
                    if (Game.spriteDict[Global.cityID].ContainsKey(itemUnlockDetails.itemSpritesName[i]))
                    {
                        if (i == 0)
                        {
                            Debug.LogError("gy");
                            itemUnlockDetails.itemUnlockImage[0].rectTransform.localScale = new Vector3(1, 1f, 1);
                            itemUnlockDetails.itemUnlockImage[0].rectTransform.localEulerAngles = new Vector3(0f, 0, 0);
                        }
                        itemUnlockDetails.itemSprites[i] = Game.spriteDict[Global.cityID][itemUnlockDetails.itemSpritesName[i]];

                    }
                }
                break;
            case 8:
                levelNo = new int[] { 3, 5, 7, 10, 15, 18, 22, 25, 34 };
                for (int i = 0; i < itemUnlockDetails.itemSpritesName.Length; i++)
                {
                    if (i == 0)
                    {
                        itemUnlockDetails.itemUnlockImage[0].rectTransform.localScale = new Vector3(1, 1f, 1);
                    }
                    if (Game.spriteDict[Global.cityID].ContainsKey(itemUnlockDetails.itemSpritesName[i]))
                    {
                        itemUnlockDetails.itemSprites[i] = Game.spriteDict[Global.cityID][itemUnlockDetails.itemSpritesName[i]];
                    }
                }
                break;
            case 9:
                levelNo = new int[] { 3, 5, 7, 12, 17, 20, 23, 27, 28, 35 };
                for (int i = 0; i < itemUnlockDetails.itemSpritesName.Length; i++)
                {
                    if (Game.spriteDict[Global.cityID].ContainsKey(itemUnlockDetails.itemSpritesName[i]))
                    {
                        itemUnlockDetails.itemSprites[i] = Game.spriteDict[Global.cityID][itemUnlockDetails.itemSpritesName[i]];

                    }
                    if (i == 0 || i == 3 || i == 7)
                    {
                        itemUnlockDetails.itemUnlockImage[i].rectTransform.localScale = new Vector3(1, 1f, 1);
                        itemUnlockDetails.itemUnlockImage[i].transform.localRotation = Quaternion.Euler(0f, 0, -17f);
                    }
                    if (i == 5)
                    {
                        itemUnlockDetails.itemUnlockImage[i].rectTransform.localScale = new Vector3(1, 1f, 1);
                        itemUnlockDetails.itemUnlockImage[i].transform.localRotation = Quaternion.Euler(0f, 0, -45f);
                    }
                }
                break;
            case 10:
                levelNo = new int[] { 3, 5, 7, 10, 13, 15, 18, 20, 23, 27, 28, 30 };

                itemUnlockDetails.itemUnlockImage[10].rectTransform.localScale = new Vector3(1.34f, 1.34f, 1.34f);
                itemUnlockDetails.itemUnlockImage[10].rectTransform.localEulerAngles = new Vector3(0f, -7f, -17.5f);

                itemUnlockDetails.itemUnlockImage[5].rectTransform.localEulerAngles = new Vector3(0f, 0, -30);

                for (int i = 0; i < itemUnlockDetails.itemSpritesName.Length; i++)
                {
                    itemUnlockDetails.itemUnlockImage[i].rectTransform.localScale = Vector3.one;
                    if (Game.spriteDict[Global.cityID].ContainsKey(itemUnlockDetails.itemSpritesName[i]))
                    {
                        itemUnlockDetails.itemSprites[i] = Game.spriteDict[Global.cityID][itemUnlockDetails.itemSpritesName[i]];

                    }
                }
                break;
            case 11:
                levelNo = new int[] { 3, 6, 8, 9, 13, 18};
                for (int i = 0; i < itemUnlockDetails.itemSpritesName.Length; i++)
                {
                    itemUnlockDetails.itemUnlockImage[i].rectTransform.localScale = Vector3.one;
                    if (Game.spriteDict[Global.cityID].ContainsKey(itemUnlockDetails.itemSpritesName[i]))
                    {
                        itemUnlockDetails.itemSprites[i] = Game.spriteDict[Global.cityID][itemUnlockDetails.itemSpritesName[i]];

                    }

                    if (i == 1)
                    {
                        itemUnlockDetails.itemUnlockImage[i].transform.localRotation = Quaternion.Euler(0f, 0, -7.43f);
                    }
                    if (i == 2)
                    {
                        itemUnlockDetails.itemUnlockImage[i].transform.localRotation = Quaternion.Euler(0f, 0, 12f);
                    }
					if (i == 3) 
					{
						itemUnlockDetails.itemUnlockImage[i].transform.localRotation = Quaternion.Euler(26f, -15f, -1f);
					}
					if (i == 4)
					{
						itemUnlockDetails.itemUnlockImage[i].transform.localRotation = Quaternion.Euler(0f, 0, -20.5f);
					}
					if (i == 5)
					{
						itemUnlockDetails.itemUnlockImage[i].transform.localRotation = Quaternion.Euler(0f, 0, -26.61f);
					}
                }
                break;
            case 12:
                levelNo = new int[] { 3, 5, 7, 12, 19, 25, 28, 30};
                for (int i = 0; i < itemUnlockDetails.itemSpritesName.Length; i++)
                {
                    if (Game.spriteDict[Global.cityID].ContainsKey(itemUnlockDetails.itemSpritesName[i]))
                    {
                        itemUnlockDetails.itemSprites[i] = Game.spriteDict[Global.cityID][itemUnlockDetails.itemSpritesName[i]];

                    }

                    if (i == 0)
                    {
                        itemUnlockDetails.itemUnlockImage[i].rectTransform.localScale = new Vector3(1.12f, 1.12f, 1.12f);
                        itemUnlockDetails.itemUnlockImage[i].transform.localRotation = Quaternion.Euler(0f, 0f, -15.026f);
                    }
					if (i == 1)
					{
						itemUnlockDetails.itemUnlockImage[i].rectTransform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
						itemUnlockDetails.itemUnlockImage[i].transform.localRotation = Quaternion.Euler(0f, 0f, 4.629f);
					}
					if (i == 2)
					{
						itemUnlockDetails.itemUnlockImage[i].rectTransform.localScale = new Vector3(1.26f, 1.26f, 1.26f);
						itemUnlockDetails.itemUnlockImage[i].transform.localRotation = Quaternion.Euler(0f, 0f, 10f);
					}
					if (i == 3)
					{
						itemUnlockDetails.itemUnlockImage[i].rectTransform.localScale = new Vector3(1.28f, 1.28f, 1.28f);
						itemUnlockDetails.itemUnlockImage[i].transform.localRotation = Quaternion.Euler(0f, 0f, -2f);
					}
					if (i == 4)
					{
						itemUnlockDetails.itemUnlockImage[i].rectTransform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
						itemUnlockDetails.itemUnlockImage[i].transform.localRotation = Quaternion.Euler(0f, 0f, -4.629f);
					}
					if (i == 5)
					{
						itemUnlockDetails.itemUnlockImage[i].rectTransform.localScale = new Vector3(1.15f, 1.15f, 1.15f);
						itemUnlockDetails.itemUnlockImage[i].transform.localRotation = Quaternion.Euler(0f, 0f, -32f);
					}
					if (i == 6)
					{
						itemUnlockDetails.itemUnlockImage[i].rectTransform.localScale = new Vector3(1.15f, 1.15f, 1.15f);
					}
					if (i == 7)
					{
						itemUnlockDetails.itemUnlockImage[i].rectTransform.localScale = new Vector3(1.16f, 1.16f, 1.16f);
					}
                }
                break;
            case 13:
                levelNo = new int[] { 3, 7, 10, 13, 17, 20, 24, 28, 30};
                for (int i = 0; i < itemUnlockDetails.itemSpritesName.Length; i++)
                {
                    if (Game.spriteDict[Global.cityID].ContainsKey(itemUnlockDetails.itemSpritesName[i]))
                    {
                        itemUnlockDetails.itemSprites[i] = Game.spriteDict[Global.cityID][itemUnlockDetails.itemSpritesName[i]];
                    }
                    if (i == 1)
                    {
                        itemUnlockDetails.itemUnlockImage[i].rectTransform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
                        itemUnlockDetails.itemUnlockImage[i].transform.localRotation = Quaternion.Euler(0f, 0, -14f);
                    }
					if (i == 2)
					{
						itemUnlockDetails.itemUnlockImage[i].rectTransform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
					}
                    if (i == 3)
                    {
                        itemUnlockDetails.itemUnlockImage[i].rectTransform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
						itemUnlockDetails.itemUnlockImage[i].transform.localRotation = Quaternion.Euler(0f, 0, -13f);
                    }
                    if (i == 4)
                    {
                        itemUnlockDetails.itemUnlockImage[i].rectTransform.localScale = new Vector3(1.12f, 1.12f, 1.12f);
						itemUnlockDetails.itemUnlockImage[i].transform.localRotation = Quaternion.Euler(0f, 0, -13f);
                    }
                    if (i == 5)
                    {
                        itemUnlockDetails.itemUnlockImage[i].rectTransform.localScale = new Vector3(1.18f, 1.18f, 1.18f);
                        itemUnlockDetails.itemUnlockImage[i].transform.localRotation = Quaternion.Euler(0f, 0, 0);
                    }
                    if (i == 6)
                    {
                        itemUnlockDetails.itemUnlockImage[i].rectTransform.localScale = new Vector3(0.92f, 0.92f, 0.92f);
                        itemUnlockDetails.itemUnlockImage[i].transform.localRotation = Quaternion.Euler(0f, 0, 0);
                    }
                    if (i == 7)
                    {
                        itemUnlockDetails.itemUnlockImage[i].rectTransform.localScale = new Vector3(1.15f, 1.15f, 1.15f);
                        itemUnlockDetails.itemUnlockImage[i].transform.localRotation = Quaternion.Euler(0f, 0, 0);
                    }
					if (i == 8)
					{
						itemUnlockDetails.itemUnlockImage[i].rectTransform.localScale = new Vector3(-1.12f, 1.15f, 1f);
                        itemUnlockDetails.itemUnlockImage[i].transform.localRotation = Quaternion.Euler(20f, -38, -1.2f);
					}
                }
                break;
            case 14:
                // City 14 has six unlock levels and only swaps sprites, with no transform tweaks.
                levelNo = new int[] { 6, 9, 12, 15, 16, 18 };
                for (int i = 0; i < itemUnlockDetails.itemSpritesName.Length; i++)
                {
                    if (Game.spriteDict[Global.cityID].ContainsKey(itemUnlockDetails.itemSpritesName[i]))
                    {
                        itemUnlockDetails.itemSprites[i] = Game.spriteDict[Global.cityID][itemUnlockDetails.itemSpritesName[i]];
                    }
                }
                break;
            default:
                break;
        }

        // Callout i belongs to unlock level levelNo[i]. itemUnlockParent, itemUnlockImage and
        // itemSprites need at least as many entries as the longest list, which is 12 for city 10.
        for (int i = 0; i < levelNo.Length; i++)
        {
            if (stars+1 < levelNo[i])
            {
                itemUnlockDetails.itemUnlockParent[i].gameObject.SetActive(true);
                // The callout moves under the button of that level (index N - 1), offset to (40,
                // 50) with z scale 0.
                itemUnlockDetails.itemUnlockParent[i].SetParent(levelButtons[levelNo[i] - 1].transform);
                itemUnlockDetails.itemUnlockParent[i].localPosition = new Vector3(40, 50, itemUnlockDetails.itemUnlockParent[i].localPosition.z);
                itemUnlockDetails.itemUnlockParent[i].localScale = new Vector3(1, 1, 0);
                itemUnlockDetails.itemUnlockImage[i].sprite = itemUnlockDetails.itemSprites[i];
                itemUnlockDetails.itemUnlockImage[i].preserveAspect = true;
            }
            else
            {
                itemUnlockDetails.itemUnlockParent[i].gameObject.SetActive(false);
            }
        }
        // Per-city overrides: some callouts get the auto-cooker picture, and one callout, usually
        // the last, is hidden once that city's special item is unlocked. For city 1 the hidden one
        // is index 3 of 6, the level 15 callout.
        if (cityID == 0)
        {
            Image img = itemUnlockDetails.itemUnlockParent[4].GetComponent<Image>();
            img.sprite = autoCookerCallOutImg;
            if (Global.IsSpecialItem_2_Unlocked != 0)
            {
                itemUnlockDetails.itemUnlockParent[levelNo.Length - 1].gameObject.SetActive(false);
            }
        }
        if (cityID == 1 && Global.ChocolateTruffleUnlocked != 0)
        {
            itemUnlockDetails.itemUnlockParent[levelNo.Length - 3].gameObject.SetActive(false);
        }
        if (cityID == 2)
        {
            Image img = itemUnlockDetails.itemUnlockParent[3].GetComponent<Image>();
            img.sprite = autoCookerCallOutImg;
            if (Global.ChurrosUnlocked != 0)
            {
                itemUnlockDetails.itemUnlockParent[levelNo.Length - 1].gameObject.SetActive(false);
            }
        }
        // City 3 hides index 5 of its 7 callouts, the level 25 one.
        if (cityID == 3 && Global.DonutUnlocked != 0)
        {
            itemUnlockDetails.itemUnlockParent[levelNo.Length - 2].gameObject.SetActive(false);
        }
        if (cityID == 4 && Global.CookiesUnlocked != 0)
        {
            itemUnlockDetails.itemUnlockParent[levelNo.Length - 1].gameObject.SetActive(false);
        }
        if (cityID == 5)
        {
            Image img = itemUnlockDetails.itemUnlockParent[4].GetComponent<Image>();
            img.sprite = autoCookerCallOutImg;

            if (Global.AsianPuddingUnlocked != 0)
            {
                itemUnlockDetails.itemUnlockParent[levelNo.Length - 1].gameObject.SetActive(false);
            }
        }
        if (cityID == 6 && Global.BBQKeyLimePieUnlock != 0)
        {
            itemUnlockDetails.itemUnlockParent[levelNo.Length - 1].gameObject.SetActive(false);
        }
        if (cityID == 7)
        {
            Image img = itemUnlockDetails.itemUnlockParent[4].GetComponent<Image>();
            img.sprite = autoCookerCallOutImg;

            if (Global.BreakfastDanishPastryUnlock != 0)
            {
                itemUnlockDetails.itemUnlockParent[levelNo.Length - 1].gameObject.SetActive(false);
            }
        }
        if (cityID == 8 && Global.CupCakeUnlocked != 0)
        {
            itemUnlockDetails.itemUnlockParent[levelNo.Length - 1].gameObject.SetActive(false);
        }
        if (cityID == 9)
        {
            Image img = itemUnlockDetails.itemUnlockParent[8].GetComponent<Image>();
            img.sprite = autoCookerCallOutImg;

            if (Global.CakePopUnlock != 0)
            {
                itemUnlockDetails.itemUnlockParent[levelNo.Length - 1].gameObject.SetActive(false);
            }

            // City 9 also resizes callout 8 and moves callout 5 to a fixed local position.
            itemUnlockDetails.itemUnlockParent[8].GetComponent<RectTransform>().sizeDelta = new Vector2(72f, 60f);
            itemUnlockDetails.itemUnlockParent[5].localPosition = new Vector3(57f, 27f, 0f);
        }
        if (cityID == 10)
        {
            Image img = itemUnlockDetails.itemUnlockParent[10].GetComponent<Image>();
            img.sprite = autoCookerCallOutImg;
            if (Global.BubbleTeaFortuneCookiesUnlock != 0)
            {
                itemUnlockDetails.itemUnlockParent[levelNo.Length - 1].gameObject.SetActive(false);
            }
            itemUnlockDetails.itemUnlockParent[3].localPosition = new Vector3(55f, 25f, 0f);
            itemUnlockDetails.itemUnlockParent[7].localPosition = new Vector3(55f, 25f, 0f);
        }
        if (cityID == 11 )
        {
            if (Global.FishAndChipsCherryTratUnlock != 0)
            {
                itemUnlockDetails.itemUnlockParent[levelNo.Length - 1].gameObject.SetActive(false);
            }
        }
        if (cityID == 12)
        {
            if (Global.AlpineBlackForestCakeUnlocked != 0)
            {
                itemUnlockDetails.itemUnlockParent[levelNo.Length - 1].gameObject.SetActive(false);
            }
        }
        if (cityID == 13)
        {
            Image img = itemUnlockDetails.itemUnlockParent[8].GetComponent<Image>();
            img.sprite = autoCookerCallOutImg;
            if (Global.isAutoCookerUnlockedForTapas)
            {
                itemUnlockDetails.itemUnlockParent[levelNo.Length - 1].gameObject.SetActive(false);
            }
        }
        if (cityID == 14)
        {
            Image img = itemUnlockDetails.itemUnlockParent[4].GetComponent<Image>();
            img.sprite = autoCookerCallOutImg;

            if (Global.TessaractChurrosUnlocked != 0)
            {
                itemUnlockDetails.itemUnlockParent[levelNo.Length - 1].gameObject.SetActive(false);
            }
        }

        // Image positions and sizes are applied last, after every per-city change above.
        SetUnlockImagePosition();
    }

    /// <summary>
    /// Applies the stored local position and size to each callout image; the x and y of the second
    /// list become width and height. Both lists and itemUnlockImage must be at least as long as
    /// itemUnlockImageXYPos, which drives the loop.
    /// </summary>
    private void SetUnlockImagePosition()
    {
        for (int i = 0; i <= itemUnlockDetails.itemUnlockImageXYPos.Length - 1; i++)
        {
            itemUnlockDetails.itemUnlockImage[i].GetComponent<RectTransform>().localPosition = new Vector2(itemUnlockDetails.itemUnlockImageXYPos[i].x, itemUnlockDetails.itemUnlockImageXYPos[i].y);
            itemUnlockDetails.itemUnlockImage[i].GetComponent<RectTransform>().sizeDelta = new Vector2(itemUnlockDetails.itemUnlockImageHeightWidth[i].x, itemUnlockDetails.itemUnlockImageHeightWidth[i].y);
        }
    }

    /// <summary>
    /// Adds a friend to the bucket for their reached level. Only levels 0 to 39 are accepted, a
    /// friend already in the bucket is skipped, and the bucket list must already exist.
    /// </summary>
    void SortPlayerListAccordingToLevelReached(int levelReached, PlayerFbData playerFBData)
    {
        if (levelReached >= 0 && levelReached < 40)
        {
            if (!CareerState.levelPlayerList[levelReached].Contains(playerFBData))
            {
                CareerState.levelPlayerList[levelReached].Add(playerFBData);
            }
        }
    }

    /// <summary>
    /// Counts down an 8-hour window from the stored start time, refreshing the label every 0.1
    /// seconds as days, hours and minutes. For example, a 10:00 start checked at 15:30 shows
    /// 0d:2h:30m. After expiry every part is zero or negative, so the start time is cleared and the
    /// loop ends.
    /// </summary>
    IEnumerator LocationDiscountTimer()
    {
        while (!string.IsNullOrEmpty(Global.LocationDiscountStartTimeNew))
        {
            yield return new WaitForSeconds(0.1f);
            // Expiry is recomputed from the stored string on each tick. The string is written with
            // DateTime.ToString and parsed with Convert.ToDateTime, both under the current
            // culture.
            DateTime expiryTime = Convert.ToDateTime(Global.LocationDiscountStartTimeNew).AddHours(8f);
            TimeSpan remaingTime = expiryTime - DateTime.Now;
            int day = remaingTime.Days;
            int hour = remaingTime.Hours;
            int min = remaingTime.Minutes;
            int sec = remaingTime.Seconds;
            // Seconds are used only for the end test and are not shown.
            string timeRemaining = "" + day + "d:" + hour + "h:" + min + "m";
            locationDiscountPopUpTimer.text = timeRemaining;
            if (hour <= 0 && min <= 0 && sec <= 0)
            {
                Global.LocationDiscountStartTimeNew = string.Empty;
            }
        }
    }
    public GameObject gems30;
    /// <summary>
    /// When no offer is available or there is no connection, the offer button of the shown map is
    /// hidden; an available online offer changes nothing here. No button is shown by this method.
    /// </summary>
    public void EnableOfferButton()
    {
        if (SessionHandler.instance.IsOfferAvailable() && MenuSystem.CheckInternetConnection())
        {
        }
        else
        {
            // The challenge offer button is hidden when the challenge map rules hold, otherwise
            // the regular one.
            if (Global.isChallangeUnlocked[Global.cityID] && Global.isChallengeEnabled[Global.cityID] && !CitySelectionState.isPlayButtonClicked)
            {
                offerChallengeButton.SetActive(false);

            }
            else
            {
                offerButton.SetActive(false);
            }
        }
    }

    public GameObject offerButton;
    public GameObject offerChallengeButton;

    /// <summary>
    /// Shows gems30 and rebinds its animator so the animation restarts from the beginning.
    /// </summary>
    public void OnTap30LevelToolTip()
    {
        gems30.SetActive(true);
        gems30.GetComponent<Animator>().Rebind();
    }
    /// <summary>
    /// Static, so the automatic quest popup in OnEnter appears at most once per run across all
    /// instances; only OnEnter sets it.
    /// </summary>
    public static bool isQuestShownOnce;
}
