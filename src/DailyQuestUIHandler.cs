/*
 * Runs a slide-in panel with three tabs, for daily quests, achievements and missions, on top of
 * the city selection or level selection screens, and registers it with the menu system as the
 * quest UI state. Awake builds the achievement rows and, outside the main-menu scene, one set of
 * mission rows for the current city; Start then fills every tab and its red badge. Opening and
 * closing both go through the OpenDailyQuest coroutine, which toggles isUIActive, swaps menu
 * states and picks the first tab, often steered by onboarding flags in Global and by the
 * OnBoarding singleton. The top reward bar keeps a per-slot status string in DailyQuestManager
 * where '0' means not reached, '1' reached but unpaid and '2' paid; ResetTopProgressBar promotes
 * slots and OnHUDClaim pays them out. Each tab keeps its own badge flag, and
 * SetGeneralNotification lights the main badge when any of the three is set.
 */
using System;
using System.Collections;
using System.Linq;
using ArabicSupport;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The static Instance handle is claimed in Awake and OnEnable when it is empty and set to null in
/// OnDisable, so other code reaches the panel through it only while the panel is enabled. Daily
/// quest rows are destroyed and rebuilt on each refresh of that tab, while achievement and mission
/// rows are built once in Awake and only refreshed afterwards.
/// </summary>
public class DailyQuestUIHandler : MenuState
{

    #region DALILY QUEST UI :
    /// <summary>
    /// Root of the whole quest system. EnableDailyQuest shows or hides it from the onboarding
    /// progress flags, and ShowOnBoardingForDailyQuest starts prompts only while it is active in
    /// the hierarchy.
    /// </summary>
    [HeaderAttribute("GENERAL UI:")]
    public GameObject go_DailyQuestSystem;

    /// <summary>
    /// Full-screen backdrop behind the panel. OpenDailyQuest turns it on and tints it when opening,
    /// and turns it off 0.3 s of real time after the close animation is triggered.
    /// </summary>
    public  GameObject              questBGScreen;
    /// <summary>
    /// Tab roots; SetSelectedPage hides all three and then activates the one named by mCurrentPage.
    /// </summary>
    public  GameObject              go_DailyQuest;
    public  GameObject              go_Achievements;
    public  GameObject              go_Missions;
    /// <summary>
    /// Set in Awake from whether the active scene's name contains "MainMenu". In that scene mission
    /// rows are not built, EnableMissions and the mission badge check return at once, and Update
    /// runs the delayed daily quest onboarding countdown.
    /// </summary>
    bool               isMainMenuScene;
    /// <summary>
    /// Receives the "DailyQuestIn" and "DailyQuestOut" triggers from OpenDailyQuest.
    /// </summary>
    public  Animator   _dailyQuestAnimator;
    /// <summary>
    /// True while the panel is open; written only by OpenDailyQuest. OnBack closes the panel
    /// through it, and ShowOnBoardingForDailyQuest uses it to choose between a claim prompt inside
    /// the open panel and a prompt that asks the player to open it first.
    /// </summary>
    [HideInInspector] public bool isUIActive;

    //public variables
    public enum     eQuestPage { DailyQuest, Achievements, Missions };
    /// <summary>
    /// Tab currently shown. The tab click handlers return early when it already matches, and
    /// UpdateAchievementsUI and UpdateMissionsUI copy it into Global.newScreenTab.
    /// </summary>
    [HideInInspector] public   eQuestPage mCurrentPage;
    
    private     static QuestHandler _instance;


    /// <summary>
    /// Set by Awake or OnEnable when empty and cleared in OnDisable.
    /// </summary>
    public  static DailyQuestUIHandler      Instance;

    /// <summary>
    /// Badge state per tab, written by SetNotificationVisibility, SetAchievementsNotification and
    /// SetMissionsNotification; SetGeneralNotification turns the main badge on when any of the
    /// three is true.
    /// </summary>
    private         bool    isQuestNotify;
    private         bool    isAchievementNotify;
    private         bool    isMissionNotifiy;
    /// <summary>
    /// Pop-up opened by ShowUnclaimedQuestUI when DailyQuestManager requests it on enable; the back
    /// key closes it before anything else, unless onboarding is running.
    /// </summary>
    public          GameObject      go_UnClaimedQuestUI;


    #endregion DALILY QUEST UI :
    
    #region DAILY QUEST GENERAL UI:
    [HeaderAttribute("DAILY QUEST UI:")]
    public  GameObject  go_DailyQuestPrefab;   
    /// <summary>
    /// Row prefabs for the daily quest list; the Arabic variant is used when
    /// Global.oldLanguageSelected is exactly "Arabic", and either one is instantiated under
    /// go_DailyQuestGrid.
    /// </summary>
    public  GameObject  go_DailyQuestPrefab_arabic;
    public  GameObject  go_DailyQuestGrid;
    public  Transform   trans_coinPos;
    public  Transform   trans_germPos;
    public  ScrollRect  questScrollView;
    /// <summary>
    /// Daily quest rows currently in the grid. InitilaizeDailyQuest destroys them all and allocates
    /// one new row per quest on every refresh of the tab, so the array length matches
    /// DailyQuestManager.list_DailyQuest.Count as it was at that moment.
    /// </summary>
    public  GameObject[]    questUIObjects;
    /// <summary>
    /// Four mutually exclusive states of the daily quest tab; EnableQuestUI turns all of them off
    /// and then turns exactly one back on.
    /// </summary>
    public  GameObject  go_NoInternet;
    public  GameObject  go_QuestDisabled;
    public  GameObject  go_AllQuestCompleted;
    public  GameObject  go_QuestUI;
    /// <summary>
    /// When assigned, opening the panel hides this object and disables CitySelectionState; when
    /// left empty, the level selection screen is the one hidden instead, and closing restores
    /// whichever was hidden.
    /// </summary>
    public  GameObject  go_ObjectToDisbaleOnDisplayingDailyQuest;
    /// <summary>
    /// Greyed-out daily quest buttons, shown whenever DailyQuestManager.isDailyQuestEnabled is
    /// anything other than 1.
    /// </summary>
    public  GameObject[]  go_DailyQuestGrayButtons;
    bool                showOnBoarding;
    /// <summary>
    /// Stops the main-menu countdown in Update once ShowOnBoardingForDailyQuest has passed its
    /// internet and feature-flag checks; EnableDailyQuest sets it back to false.
    /// </summary>
    bool                OnBoardingShown = false;
    #endregion DAILY QUEST GENERAL UI:

    #region TOP PART UI:
    /// <summary>
    /// The bar's fill goes from 0 to 1 as the overall claimed quest count goes from 0 to 50; see
    /// ResetTopProgressBar.
    /// </summary>
    [HeaderAttribute("DAILY QUEST HUD:")]
    public  Image   img_HUDProgressBar;
    /// <summary>
    /// One glow per top bar slot, indexed like the status string; a lit glow marks a slot that is
    /// reached but not yet paid.
    /// </summary>
    public  GameObject[]    RewardGlowImages;
    /// <summary>
    /// Both timer labels receive the same string from UpdateRefreshTimer.
    /// </summary>
    public  Text    txt_QuestRefreshTimer;
    public  Text    txt_TimerAllQuestComplete;
    public  GameObject  go_HUDClaimButton_Green;
    public  GameObject  go_HUDClaimButton_Gray;
    
    /// <summary>
    /// Effect shown during the grand reward animation; while it is active the back key is ignored.
    /// </summary>
    public  GameObject  go_PopUpEffect;
    /// <summary>
    /// Pop-up that GrandRewardAnimation fills with amounts; while it is open the back key acts like
    /// its OK button.
    /// </summary>
    public  GameObject  go_GrandRewardPopUp;
    public  GameObject  go_GrandRewardNotification;
    /// <summary>
    /// The length of the clip playing on layer 0 of this animator sets both waits in
    /// GrandRewardAnimation.
    /// </summary>
    public  Animator    anim_PopUpAnimator;
    /// <summary>
    /// Start points for reward particles. OnHUDClaim uses index i for slot i, and
    /// OnGrandRewardOkClick uses the index of the grand reward entry it pays, so once the grand
    /// timer has run out this array needs as many entries as the HUD server data list.
    /// </summary>
    public  Transform[] _ParticleStartPos;
    public  Transform   trans_ParticleTarget_coin;
    public  Transform   trans_ParticleTarget_gem;
    public  Text        txt_grandRewardCoin;
    public  Text        txt_grandRewardGem;
    public  Sprite      spr_CoinIcon;
    public  Sprite      spr_GemIcon;


    /// <summary>
    /// Icons for the regular top bar slots, one per HUD data entry except the last two;
    /// SetTopBarValues chooses a coin or gem sprite for each.
    /// </summary>
    public  Image[]     img_TopBarRewardImages;
    /// <summary>
    /// Texts in the grand reward box opened by OnGrandRewardBoxClick: the normal amounts come from
    /// the last HUD data entry and the bonus amounts are the difference between the second-to-last
    /// and the last entry.
    /// </summary>
    [Space(20)]
    public  Text        txt_grandRewardNotificationCoin_Normal;
    public  Text        txt_grandRewardNotificationCoin_Bonus;
    public  Text        txt_grandRewardNotificationGem_Bonus;
    public  Text        txt_grandRewardNotificationGem_Normal;
    public  Text        txt_GrandRewardTimer;
    public  GameObject  btn_GrandRewardGray;
    /// <summary>
    /// Offer and expiry parts of the grand reward box; SetGrandRewardBoxNotificationVisibility
    /// swaps them when the grand reward timer crosses zero.
    /// </summary>
    public  GameObject  go_OfferTag,go_ExipredImg,go_ExpiresInText,go_ExpiredText;  
    /// <summary>
    /// Threshold labels; ResetTopProgressBar writes one label per value in
    /// arr_iTopBarClaimProgressValues, so this array must be at least that long.
    /// </summary>
    public  Text[]      txt_TopRewardProgression;
    /// <summary>
    /// Whether the grand reward box is open. Only OnGrandRewardBoxClick flips it, and calling that
    /// method is also how the other methods close the box.
    /// </summary>
    bool                isGrandBoxNotificationVisible;
    /// <summary>
    /// Badges on the buttons that open the panel, driven by daily quests that are completed but not
    /// claimed.
    /// </summary>
    public  GameObject[]    go_NotificationOnQuestButton;
    /// <summary>
    /// Combined badge for all three tabs, set by SetGeneralNotification.
    /// </summary>
    public  GameObject  go_NotificationMain;
    #endregion TOP PART UI:
    
    #region ACHIEVEMENT UI PART :
    /// <summary>
    /// The achievement prefabs are also instantiated for mission rows in InitilaizeMissions, so
    /// both lists share the UIForAchievement layout.
    /// </summary>
    [HeaderAttribute("ACHIEVEMENTS UI:")]
    [Space(20)]
    public  GameObject  go_AchievementsPrefab;
    public  GameObject  go_AchievementsPrefab_Arabic;
    public  GameObject  go_AchievementsGrid;
    public  GameObject[]    go_AchievementsNotification;
    public  ScrollRect       achievementScroller;
    /// <summary>
    /// Rebuilt in Awake with one entry per CustomAchievementsManager.noOfAchievements; each entry
    /// holds references to the parts of one instantiated row.
    /// </summary>
    public  AchievementUI[] _achievementsUI;
    #endregion  ACHIEVEMENT UI PART :

    #region MISSION UI PART:
    /// <summary>
    /// Mission rows are created under this grid; in the main-menu scene none are created.
    /// </summary>
    [HeaderAttribute("MISSION UI :")]
    [Space(20)]
    public GameObject go_MissionsGrid;

    /// <summary>
    /// Shown while the mission page is disabled, which is the case in the main-menu scene.
    /// </summary>
    public GameObject[] go_MissionsGrayButton;
    public GameObject[] go_MissionsNotification;
    public ScrollRect missionScroller;
    /// <summary>
    /// Only index 0 is created, sized for the city in Global.cityID at Awake time; in the main-menu
    /// scene the array keeps its Inspector value.
    /// </summary>
    public MissionsUI[] _missionsUI;
    /// <summary>
    /// False in the main-menu scene and true everywhere else; SetMissionGrayImage shows the grey
    /// buttons from its inverse.
    /// </summary>
    bool isEnableMissionPage;
    /// <summary>
    /// Seconds of unscaled time that Update waits in the main-menu scene before it first tries the
    /// daily quest onboarding. It is not reset, so after it reaches zero the attempt repeats each
    /// frame until OnBoardingShown becomes true.
    /// </summary>
    private float _timer = 5f;


    #endregion MISSION UI PART:

    #region QUEST GENERAL UI PART :


    /// <summary>
    /// OnEnable runs after Awake on the first activation and again each time the object is
    /// re-enabled. ShowUnclaimedQuestUI clears DailyQuestManager.b_isShowUnlockedPopUp, so the
    /// pop-up opens once per request rather than on every enable.
    /// </summary>
    private void OnEnable()
    {
        if (Instance == null)
        {
            Instance = this;
        }


        if (DailyQuestManager.Instance.b_isShowUnlockedPopUp)
        {
            ShowUnclaimedQuestUI();
        }

    }

    /// <summary>
    /// The order matters: EnableDailyQuest first decides whether the quest root is visible and
    /// schedules onboarding, then come the daily quest badge, the achievement rows and finally the
    /// missions, which return at once in the main-menu scene. Start runs after Awake, so the rows
    /// these calls fill already exist.
    /// </summary>
    void Start()
    {
        EnableDailyQuest();
        checkForEnablingNotificationBasedOnQuest();
        EnableAchievementsUI();
        EnableMissions();
    }


    void Awake()
    {
        // stateID lets MenuSystem.changeState address this panel as StateID.QuestUIState.
        stateID = StateID.QuestUIState;
        if (Instance == null)
        {
            Instance = this;
        }

        // The scene check has to come before InitilaizeMissions, which reads isMainMenuScene to
        // decide whether any mission rows are built.
        if (SceneManager.GetActiveScene().name.Contains("MainMenu"))
        {

            isMainMenuScene = true;
        }
        else
        {
            isMainMenuScene = false;
        }
        InitilaizeMissions();
        InitilaizeAchievementsData();
    }

    /// <summary>
    /// Clears the static handle so other code finds no panel while this one is disabled; OnEnable
    /// claims it again on re-activation.
    /// </summary>
    private void OnDisable()
    {
        if (Instance)
        {
            Instance = null;
        }
    }



    /// <summary>
    /// Entering or leaving this state through MenuSystem does nothing here; showing and hiding the
    /// panel is handled in OpenDailyQuest.
    /// </summary>
    public override void OnEnter()
    {
        
    }


    public override void OnExit()
    {
       
    }

    /// <summary>
    /// Back handling in priority order: running onboarding blocks it, then the unclaimed pop-up,
    /// the grand reward effect and pop-up, the city stat screen and the store each close or absorb
    /// the key before the panel does. Only when none of those is open and the panel is up does the
    /// key reach the panel itself.
    /// </summary>
    public override void OnBack()
    {
        if (OnBoarding.instance.onBoardingPlaying)
        {
            return;

        }
        if (go_UnClaimedQuestUI.activeInHierarchy)
        {

            CloseUnlockedQuestUI();
            return;
        }
        else if (go_PopUpEffect.activeInHierarchy)
            return;

        else if (go_GrandRewardPopUp.activeInHierarchy)
        {
            // The OK handler flies the reward particles and resets the top bar, so pressing back
            // counts the same as tapping OK.
            OnGrandRewardOkClick();
            return;

        }


        //close the stat screen first 
        else if ((CitySelectionState.instance && CitySelectionState.instance.stats!=null &&
            CitySelectionState.instance.stats.statScreen != null) && CitySelectionState.instance.stats.statScreen.activeInHierarchy)
        {
            CitySelectionState.instance.OnBack();
        }


        //close store menu first
        else if (MenuSystem.instance.gameObject.GetComponent<StoreMenuState>().isActiveAndEnabled)
        {
            // StoreMenuState sits on the MenuSystem object; while it is active and enabled it
            // takes the back key before this panel.
            MenuSystem.instance.gameObject.GetComponent<StoreMenuState>().OnBack();
        }


        else if (isUIActive)
        {
            // When the panel is open, the first back press closes the grand reward box if it is
            // showing, and the next one closes the panel.
            if (isGrandBoxNotificationVisible)
                OnGrandRewardBoxClick();
            else
                OnClickShowUIButton();
        }


    }

    public void Update()
    {
        // Unity reports the Android back button as Escape, so both routes end in OnBack.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnBack();
        }

        // Runs only in the main-menu scene until onboarding has been shown; unscaled time keeps
        // the countdown going even when Time.timeScale is 0.
        if (isMainMenuScene && !OnBoardingShown)
        {
            _timer -= Time.unscaledDeltaTime;
            if (_timer <= 0)
            {
                // Waits for the city selection screen to report no active pop-up, so the prompt
                // does not open on top of another dialog.
                if (CitySelectionState.instance.IsNoPopUpActive())
                {
                    ShowOnBoardingForDailyQuest();
                }
            }
        }
    }

    /// <summary>
    /// Guards OpenDailyQuest against repeated taps: it is set false on every accepted open or
    /// close, and nothing in this class sets it back except enableInput, which must run before the
    /// next toggle is accepted.
    /// </summary>
    [HideInInspector] public bool isInputEnabled = true;

    public void enableInput()
    {
        isInputEnabled = true;
    }
    /// <summary>
    /// Toggles the panel. Closing plays the out animation, re-enables the screen that was hidden
    /// and returns MenuSystem to backID; opening plays the in animation, hides the screen
    /// underneath, switches MenuSystem to QuestUIState and chooses the first tab, then
    /// SetSelectedPage fills that tab.
    /// </summary>
    System.Collections.IEnumerator OpenDailyQuest()
    {
        // While the city map movement onboarding step runs, the tap is dropped without touching
        // isInputEnabled.
        if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.cityMapScreenMovement)
        {
            yield break;
        }
        if (!isInputEnabled)
        {
            yield break;
        }
        // The lock stays on until enableInput is called, so a second tap during the animation is
        // dropped.
        isInputEnabled = false;
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);

        if (isUIActive)
        {
            isUIActive = false;
            _dailyQuestAnimator.SetTrigger("DailyQuestOut");
            // Which screen is restored depends on the layout: with
            // go_ObjectToDisbaleOnDisplayingDailyQuest assigned it is the city selection screen,
            // otherwise the level selection screen, and each is restored only if MenuSystem is
            // still in the matching state.
            if (go_ObjectToDisbaleOnDisplayingDailyQuest)
            {
                if (MenuSystem.instance.CurrentStateID == StateID.CitySelectionState)
                {
                    go_ObjectToDisbaleOnDisplayingDailyQuest.SetActive(true);
                    MenuSystem.instance.gameObject.GetComponent<CitySelectionState>().enabled = true;
                }
            }
            else
            {

                if (MenuSystem.instance.CurrentStateID == StateID.LevelSelectionState)
                {
                    MenuSystem.instance.gameObject.GetComponent<LevelSelection>().levelSelectScreen.SetActive(true);
                    MenuSystem.instance.gameObject.GetComponent<LevelSelection>().enabled = true;

                }
            }
            // MenuSystem is switched back before the 0.3 s wait; the backdrop is switched off only
            // after the wait.
            MenuSystem.instance.changeState(backID, false);
            // WaitForSecondsRealtime counts real time, so the wait ends even when Time.timeScale
            // is 0.
            yield return new WaitForSecondsRealtime(0.3f);
            questBGScreen.SetActive(false);
        }
        else
        {
            isUIActive = true;
            _dailyQuestAnimator.SetTrigger("DailyQuestIn");
            questBGScreen.SetActive(true);
            // The default tint is opaque dark grey; it is replaced by black at 70% alpha only when
            // no object to disable is assigned and the current state is not level selection.
            questBGScreen.GetComponent<Image>().color = new Color(0.3f,0.3f,0.3f,1);
            if (go_ObjectToDisbaleOnDisplayingDailyQuest)
            {
                if (MenuSystem.instance.CurrentStateID == StateID.CitySelectionState)
                {

                    go_ObjectToDisbaleOnDisplayingDailyQuest.SetActive(false);
                    MenuSystem.instance.gameObject.GetComponent<CitySelectionState>().enabled = false;

                }

            }

            
            else
            {
                if (MenuSystem.instance.CurrentStateID == StateID.LevelSelectionState)
                {
                    MenuSystem.instance.gameObject.GetComponent<LevelSelection>().levelSelectScreen.SetActive(false);
                    MenuSystem.instance.gameObject.GetComponent<LevelSelection>().enabled = false;

                }
                else
                {
                    questBGScreen.GetComponent<Image>().color = new Color(0, 0, 0 , 0.7f);
                }
            }



            // CurrentStateID still names the state the panel opened over while the hide steps
            // above run, which is why they come before this switch. The switch is skipped when the
            // panel is already the current state.
            if (MenuSystem.instance.CurrentStateID != StateID.QuestUIState)
                MenuSystem.instance.changeState(StateID.QuestUIState, true);

            // isDailyQuestEnabled is an int flag; a value of 0 opens the Achievements tab, and
            // OnClickQuest also refuses the daily quest tab while it is 0.
            if(DailyQuestManager.isDailyQuestEnabled == 0)
            {
                mCurrentPage = eQuestPage.Achievements;
            }
            else             mCurrentPage = eQuestPage.DailyQuest;

            // Any pending onboarding step forces onBoardingPlaying to true here, so the branch
            // below runs even if the flag was off: the achievement step at
            // achievementTapOnMissionBtn, or mission and daily quest steps when their Global show
            // flags are set.
            if ((OnBoarding.instance.currentBoardingID == InGameBoardingIDs.achievementTapOnMissionBtn && !Global.isAchievementOnBoardingDone) ||
                (!Global.isMissionOnBoardingDone && Global.showOnBoardingForMissions) ||
                (!Global.isDailyQuestGeneralOnBoardingDone && Global.showOnBoardingForDailyQuest) ||
                (!Global.isDailyQuestClaimOnBoardingDone && Global.showOnBoardingForDailyQuest)
                )
            {
                
                OnBoarding.instance.onBoardingPlaying = true;
            }

            // The first matching branch wins. Each picks a tab, hides the prompt that asked the
            // player to open the panel and queues the next prompt after the given delay through
            // DisplayOnBoardingAfterDelay.
            if (OnBoarding.instance.onBoardingPlaying)
            {
                if (!Global.isAchievementOnBoardingDone && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.achievementTapOnMissionBtn)
                {
                    mCurrentPage = eQuestPage.Achievements;
                    OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.achievementTapOnMissionBtn);
                    StartCoroutine(OnBoarding.instance.DisplayOnBoardingAfterDelay(InGameBoardingIDs.achievementClaimBtn, 1f));

                }
                else if (!Global.isMissionOnBoardingDone)
                {
                    mCurrentPage = eQuestPage.Achievements;
                    OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.missionTapHereMsg1);
                    StartCoroutine(OnBoarding.instance.DisplayOnBoardingAfterDelay(InGameBoardingIDs.missionTapHereMsg2, 0.5f));
                }
                else if (!Global.isDailyQuestGeneralOnBoardingDone && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.dailyQuestEnable)
                {
                    mCurrentPage = eQuestPage.DailyQuest;

                    OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.dailyQuestEnable);
                    StartCoroutine(OnBoarding.instance.DisplayOnBoardingAfterDelay(InGameBoardingIDs.dailyQuestScroller, 0.5f));
                }
                else if (!Global.isDailyQuestClaimOnBoardingDone && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.dailyQuestClaimEnable)
                {
                    mCurrentPage = eQuestPage.DailyQuest;

                    OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.dailyQuestClaimEnable);
                    StartCoroutine(OnBoarding.instance.DisplayOnBoardingAfterDelay(InGameBoardingIDs.dailyQuestClaim, 0.5f));
                }

                else if (!Global.isDailyQuestClaimProgressReward && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.dailyQuestRewardClaimOpen)
                {
                    mCurrentPage = eQuestPage.DailyQuest;

                    OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.dailyQuestRewardClaimOpen);
                    StartCoroutine(OnBoarding.instance.DisplayOnBoardingAfterDelay(InGameBoardingIDs.dailyQuestRewardClaim, 0.5f));
                }

                else if (!Global.isDailyQuestClaimOnGrandReward && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.dailyQuestGrandRewardClaimOpen)
                {
                    mCurrentPage = eQuestPage.DailyQuest;

                    OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.dailyQuestGrandRewardClaimOpen);
                    StartCoroutine(OnBoarding.instance.DisplayOnBoardingAfterDelay(InGameBoardingIDs.dailyQuestGrandRewardClaim, 0.5f));
                }
                else if (!Global.isDailyQuestGeneralOnBoardingDone)
                    mCurrentPage = eQuestPage.Achievements;


            }

            // SetSelectedPage reads mCurrentPage as chosen above and fills that tab.
            SetSelectedPage();
        }
    }

    /// <summary>
    /// Button entry point; all gating, such as onboarding and the input lock, happens inside the
    /// coroutine.
    /// </summary>
    public void OnClickShowUIButton()
    {
        StartCoroutine(OpenDailyQuest());
    }

    /// <summary>
    /// Advances the tap-through onboarding prompts inside the panel. The general chain runs
    /// dailyQuestScroller, dailyQuestRewardSection, dailyQuestGrandRewardSection, dailyQuestTimer,
    /// dailyQuestGoto, and the claim chain runs dailyQuestClaim, dailyQuestClaim_ins1,
    /// dailyQuestClaim_ins2. Each tap hides the current prompt and queues the next 0.05 s later; a
    /// step not listed here is ignored.
    /// </summary>
    public void OnBoardingClick()
    {
        
            Debug.LogError("ONBOARDI:");
        if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.dailyQuestScroller)
        {
            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.dailyQuestScroller);
            StartCoroutine(OnBoarding.instance.DisplayOnBoardingAfterDelay(InGameBoardingIDs.dailyQuestRewardSection, 0.05f));
        }

        else if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.dailyQuestRewardSection)
        {
            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.dailyQuestRewardSection);
            StartCoroutine(OnBoarding.instance.DisplayOnBoardingAfterDelay(InGameBoardingIDs.dailyQuestGrandRewardSection, 0.05f));

        }

        else if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.dailyQuestGrandRewardSection)
        {
            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.dailyQuestGrandRewardSection);
            StartCoroutine(OnBoarding.instance.DisplayOnBoardingAfterDelay(InGameBoardingIDs.dailyQuestTimer, 0.05f));

        }

        else if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.dailyQuestTimer)
        {


            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.dailyQuestTimer);
            StartCoroutine(OnBoarding.instance.DisplayOnBoardingAfterDelay(InGameBoardingIDs.dailyQuestGoto, 0.05f));


        }
        else  if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.dailyQuestClaim)
        {
            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.dailyQuestClaim);
            StartCoroutine(OnBoarding.instance.DisplayOnBoardingAfterDelay(InGameBoardingIDs.dailyQuestClaim_ins1, 0.05f));

        }

        else if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.dailyQuestClaim_ins1)
        {
            // onBoardingPlaying is cleared before dailyQuestClaim_ins2 is queued, so that last
            // prompt shows while OnBack no longer treats onboarding as running.
            OnBoarding.instance.onBoardingPlaying = false;
            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.dailyQuestClaim_ins1);
            StartCoroutine(OnBoarding.instance.DisplayOnBoardingAfterDelay(InGameBoardingIDs.dailyQuestClaim_ins2, 0.05f));

        }

        else if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.dailyQuestGrandRewardInstruction)
        {
            // The grand reward instruction started by OnGrandRewardOkClick ends here with no
            // follow-up prompt.
            OnBoarding.instance.onBoardingPlaying = false;
            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.dailyQuestGrandRewardInstruction);

        }
    }
    
    /// <summary>
    /// Hides all three tab roots first so that only the selected one stays active; each case then
    /// refreshes its content from the managers.
    /// </summary>
    private  void SetSelectedPage()
    {
        go_DailyQuest.SetActive(false);
        go_Achievements.SetActive(false);
        go_Missions.SetActive(false);
        switch(mCurrentPage)
        {
            case eQuestPage.DailyQuest:
                // Starts a background connectivity check, while EnableQuestUI below reads
                // MenuSystem.CheckInternetConnection() straight away. ResetTopProgressBar
                // refreshes the bar and glows before the list is rebuilt.
                MenuSystem.CheckInternetConnectionInSeperateThread();
                go_DailyQuest.SetActive(true);
                ResetTopProgressBar();
                EnableQuestUI();
                break;
            case eQuestPage.Achievements:
                go_Achievements.SetActive(true);
                EnableAchievementsUI();
                break;
            case eQuestPage.Missions:
                go_Missions.SetActive(true);
                EnableMissions();
                break;
        }
    }

    /// <summary>
    /// Refuses to switch when the tab is already selected or when the daily quest feature flag is
    /// 0.
    /// </summary>
    public void OnClickQuest()
    {
        if ((mCurrentPage == eQuestPage.DailyQuest)|| DailyQuestManager.isDailyQuestEnabled == 0)
        {
            return;
        }
        Debug.LogError("QUEST DISABLED :"+Global.isDailyQuestEnabledFromServer);
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        mCurrentPage = eQuestPage.DailyQuest;
        SetSelectedPage();
    }

    public void OnClickAchievements()
    {
        if ((mCurrentPage == eQuestPage.Achievements))
        {
            return;
        }
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        mCurrentPage = eQuestPage.Achievements;
        SetSelectedPage();
    }

    /// <summary>
    /// The Missions tab switches even in the main-menu scene, where EnableMissions returns without
    /// touching any rows.
    /// </summary>
    public void OnClickMissions()
    {
        if ((mCurrentPage == eQuestPage.Missions))
        {
            return;
        }
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        mCurrentPage = eQuestPage.Missions;
        SetSelectedPage();
    }

    /// <summary>
    /// The main badge is the OR of the three per-tab flags; each per-tab setter calls this after
    /// updating its own flag.
    /// </summary>
    void SetGeneralNotification()
    {
        if (isQuestNotify || isMissionNotifiy || isAchievementNotify)
        {
            go_NotificationMain.SetActive(true);
        }
        else
        {
            go_NotificationMain.SetActive(false);
        }
    }
    #endregion QUEST GENERAL UI PART :

    #region UNCLAIMED QUEST UI:
    /// <summary>
    /// Clears the manager's request before showing, so OnEnable does not reopen the pop-up on the
    /// next activation.
    /// </summary>
    public void ShowUnclaimedQuestUI()
    {
        DailyQuestManager.Instance.b_isShowUnlockedPopUp = false;
        go_UnClaimedQuestUI.SetActive(true);
    }

    public void CloseUnlockedQuestUI()
    {
        go_UnClaimedQuestUI.SetActive(false);
    }
    #endregion UNCLAIMED QUEST UI:

    #region DAILY QUEST UI :

    /// <summary>
    /// Decides whether the quest root is visible. In the main-menu scene it stays hidden until both
    /// achievement and mission onboarding are done. Elsewhere it is shown unless achievement
    /// onboarding is pending and the first custom achievement is still locked; the second check can
    /// only hide what the first one showed.
    /// </summary>
    public void EnableDailyQuest()
    {
        if (isMainMenuScene && (!Global.isAchievementOnBoardingDone || !Global.isMissionOnBoardingDone))
        {
            go_DailyQuestSystem.SetActive(false);
        }
        else
        {
            go_DailyQuestSystem.SetActive(true);
        }
        // Example: outside the main menu, with achievement onboarding pending, the root stays
        // visible while customAchievements[0].isUnlocked is true and is hidden while it is false.
        if(!isMainMenuScene && (!Global.isAchievementOnBoardingDone && !CustomAchievementsManager.customAchievements[0].isUnlocked))
        {
            go_DailyQuestSystem.SetActive(false);
        }
        // Re-arms the one-shot onboarding attempt: in the main-menu scene Update's countdown picks
        // it up, elsewhere the coroutine below tries after 0.5 s of real time.
        OnBoardingShown = false;
        if (!isMainMenuScene)
        {
           
            StartCoroutine(EnableOnBoardingAfterDelay(0.5f));
        }

    }

    IEnumerator EnableOnBoardingAfterDelay(float delayTime)
    {
        yield return new WaitForSecondsRealtime(delayTime);
        ShowOnBoardingForDailyQuest();
    }


    /// <summary>
    /// Hides the quest screen held by LevelSelection and sets its Canvas sorting order to 55. Both
    /// steps go through the LevelSelection component on the MenuSystem object, so that component
    /// must be present whenever MenuSystem.instance exists.
    /// </summary>
    public void DisableDailyQuestInPausePage()
    {
        if (MenuSystem.instance)
        {
            MenuSystem.instance.gameObject.GetComponent<LevelSelection>().dailyQuestSystemScreen.SetActive(false);
            MenuSystem.instance.gameObject.GetComponent<LevelSelection>().dailyQuestSystemScreen.GetComponent<Canvas>().sortingOrder = 55;
        }
    }

    /// <summary>
    /// Starts the next unfinished daily quest onboarding step. With no internet, or with the
    /// feature flag at 0, it returns without setting OnBoardingShown, so in the main-menu scene
    /// Update calls it again on the next frame. Steps run in the order general, claim, progress
    /// reward, grand reward; the last two show the in-panel claim prompt when the panel is open and
    /// otherwise the prompt to open it, which OpenDailyQuest later swaps for the in-panel one.
    /// </summary>
    public void ShowOnBoardingForDailyQuest()
    {
        if (!MenuSystem.CheckInternetConnection() || DailyQuestManager.isDailyQuestEnabled == 0)
            return;

        OnBoardingShown = true;
        // A flag value of 1 with general onboarding pending turns on the Global show flag; in this
        // class only OnHUDClaim clears it again.
        if (DailyQuestManager.isDailyQuestEnabled == 1  && !Global.isDailyQuestGeneralOnBoardingDone)
        {
            Global.showOnBoardingForDailyQuest = true;
        }


        // Nothing starts while another onboarding step runs or while the quest root is inactive in
        // the hierarchy.
        if (!OnBoarding.instance.onBoardingPlaying && Global.showOnBoardingForDailyQuest && go_DailyQuestSystem.activeInHierarchy)
        {

            if (!Global.isDailyQuestGeneralOnBoardingDone)
            {
                OnBoarding.instance.onBoardingPlaying = true;
                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.dailyQuestEnable);
            }
            else if (!Global.isDailyQuestClaimOnBoardingDone)
            {
                OnBoarding.instance.onBoardingPlaying = true;
                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.dailyQuestClaimEnable);
            }
            else if (!Global.isDailyQuestClaimProgressReward)
            {
                OnBoarding.instance.onBoardingPlaying = true;
                if (isUIActive)
                {
                    OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.dailyQuestRewardClaim);
                }
                else
                {
                    OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.dailyQuestRewardClaimOpen);
                }

            }
            else if (!Global.isDailyQuestClaimOnGrandReward)
            {
                OnBoarding.instance.onBoardingPlaying = true;
                if (isUIActive)
                {
                    OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.dailyQuestGrandRewardClaim);
                }
                else
                {
                    OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.dailyQuestGrandRewardClaimOpen);
                }
              
            }
        }
    }

   
    #region VIEW DAILY QUEST:
    /// <summary>
    /// Rebuilds the daily quest rows: every existing row is destroyed and a fresh row is
    /// instantiated under the grid for each quest in DailyQuestManager.list_DailyQuest, from the
    /// Arabic prefab when that language is selected. Destroy takes effect after the current Update
    /// loop, so for that frame the old and new rows sit in the grid together.
    /// </summary>
    void InitilaizeDailyQuest()
    {
        // An empty array skips the destroy loop; the allocation below runs either way, and with
        // zero quests the new array is empty as well.
        if (questUIObjects.Length > 0)
        {
            foreach (GameObject obj in questUIObjects)
            {
                Destroy(obj);
            }
            questUIObjects = null;
        }
        questUIObjects = new GameObject[DailyQuestManager.list_DailyQuest.Count];
        for (int i = 0; i < questUIObjects.Length; i++)
        {
            GameObject ob = null;
            if (Global.oldLanguageSelected == "Arabic")
            {
                ob = Instantiate(go_DailyQuestPrefab_arabic, go_DailyQuestGrid.transform);
            }
            else
            {
                ob = Instantiate(go_DailyQuestPrefab, go_DailyQuestGrid.transform);
            }
            questUIObjects[i] = ob;
        }
    }

    /// <summary>
    /// Refreshes the whole daily quest tab. It hides the purchase loading screen shown by
    /// OnRetryInternetConnection, rebuilds rows, sets top bar icons and grey buttons, then shows
    /// exactly one of four panels, checked in order: feature disabled, no internet, every quest
    /// claimed today, or the list itself, which GenerateQuest fills. Last, it closes an open grand
    /// reward box and scrolls the list to the top.
    /// </summary>
    public void EnableQuestUI()
    {
        if(InAppPurchaseScript.instance!=null)
        {
            InAppPurchaseScript.instance.thanksGivingEvent.loadingScreen.SetActive(false);
        }
        InitilaizeDailyQuest();
      
        SetTopBarValues();
        SetDailyQuestGrayImage();
        go_QuestDisabled.SetActive(false);
        go_NoInternet.SetActive(false);
        go_AllQuestCompleted.SetActive(false);
        go_QuestUI.SetActive(false);
        if (DailyQuestManager.isDailyQuestEnabled == 0)
        {
            go_QuestDisabled.SetActive(true);
        }

        else if (!MenuSystem.CheckInternetConnection())
        {
            go_NoInternet.SetActive(true);
        }

        else if (DailyQuestManager.iTotalQuestClaimedPerDay >= DailyQuestManager.list_DailyQuest.Count)
        {
            go_AllQuestCompleted.SetActive(true);
        }
        else
        {

            go_QuestUI.SetActive(true);
            GenerateQuest();
        }

        // OnGrandRewardBoxClick flips the flag, so calling it while the box is open closes it; it
        // also plays the tap sound.
        if (isGrandBoxNotificationVisible)
            OnGrandRewardBoxClick();
        // A verticalNormalizedPosition of 1 is the top of the ScrollRect.
        questScrollView.verticalNormalizedPosition = 1f;

    }

    /// <summary>
    /// Each grey button is shown unless the feature flag is exactly 1.
    /// </summary>
    void SetDailyQuestGrayImage()
    {
        foreach(GameObject img in go_DailyQuestGrayButtons)
        {
            if(DailyQuestManager.isDailyQuestEnabled ==1)
            {
                img.SetActive(false);
            }
            else
            {
                img.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Retry from the no-internet panel: restarts the background check and rebuilds the tab after a
    /// delay, 1 s with the purchase loading screen shown when InAppPurchaseScript exists, otherwise
    /// 0.1 s. EnableQuestUI hides that loading screen again when it runs.
    /// </summary>
    public void OnRetryInternetConnection()
    {
        MenuSystem.CheckInternetConnectionInSeperateThread();
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        if(InAppPurchaseScript.instance!=null)
        {
            InAppPurchaseScript.instance.thanksGivingEvent.loadingScreen.SetActive(true);
            StartCoroutine(enableUIAfterDelay(1f));


        }
        else
        {
            StartCoroutine(enableUIAfterDelay(0.1f));
        }
        
    }

    /// <summary>
    /// Counts real time, so the retry still completes while Time.timeScale is 0.
    /// </summary>
    IEnumerator enableUIAfterDelay(float delayTime)
    {
        yield return new WaitForSecondsRealtime(delayTime);
        EnableQuestUI();
    }


    /// <summary>
    /// Binds each row to its DailyQuest through UIForDailyQuest and reorders the grid: claimed
    /// quests move to the bottom, completed but unclaimed ones move to the top, and the rest keep
    /// their place. Rows beyond the list count are hidden, which happens when the list is shorter
    /// than the array built by InitilaizeDailyQuest.
    /// </summary>
    public void GenerateQuest()
    {
        Debug.LogError("DailyQuestManager.list_DailyQuest.Count:\t" + DailyQuestManager.list_DailyQuest.Count);
        int UICount = DailyQuestManager.list_DailyQuest.Count;
        for (int i = 0; i < questUIObjects.Length; i++)
        {
            if (i >= UICount)
            {
                questUIObjects[i].SetActive(false);
                continue;
            }
            questUIObjects[i].SetActive(true);


            DailyQuest quest = DailyQuestManager.list_DailyQuest[i];
            
            questUIObjects[i].GetComponent<UIForDailyQuest>().SetDailyQuestDatas(quest);
            // Rows are moved in index order, so among several completed quests the last one
            // processed ends on top. Example: with quests 0 and 2 completed and unclaimed the grid
            // reads 2, 0, 1, 3, 4.
            if (quest.m_bIsClaimed)
            {
                SetAsLastSiblingsForQuest(i);

            }
            else if (quest.m_bIsCompleted)
            {
                SetAsFirstSiblingsForQuest(i);
            }
        }
    }



    public void SetAsLastSiblingsForQuest(int objectToChange)
    {
        questUIObjects[objectToChange].GetComponent<Transform>().SetAsLastSibling();
    }

    public void SetAsFirstSiblingsForQuest(int objectToChange)
    {
        questUIObjects[objectToChange].GetComponent<Transform>().SetAsFirstSibling();
    }
    
    #endregion VIEW DAILY QUEST:


    #region GRAND REWARD UI PART:

    /// <summary>
    /// Gives each regular top bar slot a coin icon when its HUD entry has a positive coin reward
    /// and a gem icon otherwise. The last two HUD entries are left out; the grand reward code reads
    /// those two as its amounts. Example: with 6 entries, slots 0 to 3 get icons.
    /// </summary>
    void SetTopBarValues()
    {
        for (int i = 0; i < DailyQuestServerHandler.Instance._dailyQuestHudServerData.Count - 2; i++)
        {
            DailyQuestHUDUIHandler curData = DailyQuestServerHandler.Instance._dailyQuestHudServerData[i];

            if(curData.iCoinReward>0)
            {
                img_TopBarRewardImages[i].sprite = spr_CoinIcon;
            }
            else
            {
                img_TopBarRewardImages[i].sprite = spr_GemIcon;
            }
        }
    }
    /// <summary>
    /// Recomputes the top bar from DailyQuestManager.iTotalQuestClaimedOverAll. A slot counts as
    /// reached when its threshold in arr_iTopBarClaimProgressValues is at or below the clamped
    /// total; reached slots move from '0' to '1' in the status string, '1' slots glow, and the grey
    /// claim button hides when any glow is lit.
    /// </summary>
    public void ResetTopProgressBar()
    {
        int _iTotalQuestClaimedOverAll = DailyQuestManager.iTotalQuestClaimedOverAll;
        int waterLimit = 50;
        if (_iTotalQuestClaimedOverAll > waterLimit)
        {
            _iTotalQuestClaimedOverAll = waterLimit;
        }
        // Multiplying by 1.0f forces float division; with integer division every total below 50
        // would fill to 0. Example: 20 claimed gives 0.4, and 73 is clamped to 50 and gives 1.
        float amout = ((_iTotalQuestClaimedOverAll * 1.0f) / (waterLimit * 1.0f));
        img_HUDProgressBar.fillAmount = amout;


        for (int i = 0; i < DailyQuestManager.Instance.arr_iTopBarClaimProgressValues.Length; i++)
        {
            txt_TopRewardProgression[i].text = "" + DailyQuestManager.Instance.arr_iTopBarClaimProgressValues[i];
        }


        int numberOfRewardUnlocked = 0;
        // The count is used as a prefix length in the loop below, which matches the reached slots
        // only when the thresholds are ascending. Example: thresholds 10, 20, 30, 40, 50 and a
        // total of 25 give 2, so slots 0 and 1 are processed.
        var temp = DailyQuestManager.Instance.arr_iTopBarClaimProgressValues.Where(arrVal => _iTotalQuestClaimedOverAll >= arrVal);
        numberOfRewardUnlocked = temp.Count();
        

        bool isGlowImageActive = false;
        var statusArray = DailyQuestManager.str_DailyQuestTopBarClaimStatus.ToCharArray();
        // Slots past the reached count keep whatever glow state they had; the status string needs
        // at least that many characters.
        for (int i = 0; i < numberOfRewardUnlocked; i++)
        {
            if (statusArray[i] == '0')
            {
                statusArray[i] = '1';

            }
            // A '2' slot, already paid, falls to the else branch and has its glow turned off.
            if (statusArray[i] == '1')
            {
                RewardGlowImages[i].SetActive(true);
                isGlowImageActive = true;
            }
            else
            {

                RewardGlowImages[i].SetActive(false);
            }
        }

        string newtatus = new string(statusArray);
        // Writes the promoted string back so that OnHUDClaim finds the new '1' slots.
        DailyQuestManager.str_DailyQuestTopBarClaimStatus = newtatus;

        if (isGlowImageActive)
        {
            go_HUDClaimButton_Gray.SetActive(false);
        }

        else
        {
            go_HUDClaimButton_Gray.SetActive(true);
        }
        // Refreshes the daily quest badge after each recompute.
        checkForEnablingNotificationBasedOnQuest();

    }

    //called when clicked on the button
    public void OnHUDClaim()
    {
       
            // OnHUDClaim pays every slot that is reached but unpaid. If the reward claim or grand
            // reward claim onboarding step is current, the tap also ends onboarding, clears
            // Global.showOnBoardingForDailyQuest and marks that step done before the payout.
            if (OnBoarding.instance.onBoardingPlaying)
            {
            
                if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.dailyQuestRewardClaim || OnBoarding.instance.currentBoardingID == InGameBoardingIDs.dailyQuestGrandRewardClaim)
                {
                    OnBoarding.instance.onBoardingPlaying = false;
                    Global.showOnBoardingForDailyQuest = false;
                if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.dailyQuestRewardClaim)
              {
                Global.isDailyQuestClaimProgressReward = true;

                    OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.dailyQuestRewardClaim);
                     }
                    else if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.dailyQuestGrandRewardClaim)
                        {
                        Global.isDailyQuestClaimOnGrandReward = true;

                    OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.dailyQuestGrandRewardClaim);


                        }

                }
            


            }
        


        // Each '1' slot becomes '2'. Regular slots fly 10 coin particles and/or 10 gem particles
        // from their start point toward the HUD targets; the last slot starts GrandRewardAnimation
        // instead. Example: with status "11200" and 3 quests, slots 0 and 1 pass 4 and 5 as the
        // last argument and the string becomes "22200".
        var statusArray = DailyQuestManager.str_DailyQuestTopBarClaimStatus.ToCharArray();

        for (int i = 0; i < statusArray.Length; i++)
        {
            //rewardclaimed
            if (statusArray[i] == '1')
            {
                statusArray[i] = '2';
                if (i != statusArray.Length - 1)
                {

                    if (DailyQuestServerHandler.Instance._dailyQuestHudServerData[i].iCoinReward > 0)
                    {
                        GenerateCollectableCoins.instance.GenerateCoinsForQuest(10, _ParticleStartPos[i].position,
                          trans_ParticleTarget_coin.position, DailyQuestManager.list_DailyQuest.Count + i + 1);
                    }
                    if (DailyQuestServerHandler.Instance._dailyQuestHudServerData[i].iGemReward > 0)
                    {
                        GenerateCollectableCoins.instance.GenerateGoldForQuest(10, _ParticleStartPos[i].position,
                          trans_ParticleTarget_gem.position, DailyQuestManager.list_DailyQuest.Count + i + 1);
                    }
                }
                else
                {
                    Debug.LogError("GRAND REWARD");
                    StartCoroutine(GrandRewardAnimation());


                }

            }
        }
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        // The treasury display is refreshed after the particles are queued; the string is then
        // written back, and ResetTopProgressBar turns the paid slots' glows off.
        MainMenuState.instance.UpdateTreasury();
        string newtatus = new string(statusArray);
        DailyQuestManager.str_DailyQuestTopBarClaimStatus = newtatus;
        ResetTopProgressBar();
    }


    /// <summary>
    /// Plays the grand reward sequence: closes the box if open, plays the grand sound and shows the
    /// effect, waits 90% of the current clip on layer 0 of anim_PopUpAnimator, fills the pop-up
    /// amounts, shows the pop-up, waits a further 9% of the clip, then hides the effect and
    /// rebuilds the daily quest tab. Both waits read the clip playing at that moment, so the
    /// animator must be playing a clip on layer 0 when they run.
    /// </summary>
    IEnumerator GrandRewardAnimation()
    {
        if (isGrandBoxNotificationVisible)
            OnGrandRewardBoxClick();


        SoundManager.instance.PlaySFX(SoundState.SFX_Claim_Grand_Reward);

        go_PopUpEffect.SetActive(true);


        yield return new WaitForSecondsRealtime(anim_PopUpAnimator.GetCurrentAnimatorClipInfo(0)[0].clip.length * 0.9f);
        int length = DailyQuestServerHandler.Instance._dailyQuestHudServerData.Count;
        // Once the grand reward timer has run out the last HUD entry is shown; while it is still
        // running the second-to-last entry is shown, which is the pair that OnGrandRewardBoxClick
        // compares.
        if (DailyQuestManager.Instance.differenceInGrandRewardTimer.TotalMilliseconds <= 0)
        {
            txt_grandRewardCoin.text = "" + DailyQuestServerHandler.Instance._dailyQuestHudServerData[length - 1].iCoinReward;
            txt_grandRewardGem.text = "" + DailyQuestServerHandler.Instance._dailyQuestHudServerData[length - 1].iGemReward;

        }
        else
        {
            txt_grandRewardCoin.text = "" + DailyQuestServerHandler.Instance._dailyQuestHudServerData[length - 2].iCoinReward;
            txt_grandRewardGem.text = "" + DailyQuestServerHandler.Instance._dailyQuestHudServerData[length - 2].iGemReward;

        }

        go_GrandRewardPopUp.SetActive(true);
        yield return new WaitForSecondsRealtime(anim_PopUpAnimator.GetCurrentAnimatorClipInfo(0)[0].clip.length * 0.09f);
        go_PopUpEffect.SetActive(false);
        EnableQuestUI();
    }

    /// <summary>
    /// Finishes the grand reward: flies 20 coins and 20 gems from the start point of the entry that
    /// was shown, zeroes the overall claimed count, restarts the grand reward timer, resets all
    /// five slots to "00000" and redraws the bar. Example: with 6 HUD entries and the timer still
    /// running, length becomes 5, so start point 4 is used with quest count + 5; after expiry it is
    /// start point 5 with quest count + 6.
    /// </summary>
    public void OnGrandRewardOkClick()
    {
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        int length = DailyQuestServerHandler.Instance._dailyQuestHudServerData.Count;
        if (DailyQuestManager.Instance.differenceInGrandRewardTimer.TotalMilliseconds > 0)
        {
            length--;
        }

        GenerateCollectableCoins.instance.GenerateCoinsForQuest(20, _ParticleStartPos[length - 1].position,
       trans_ParticleTarget_coin.position, DailyQuestManager.list_DailyQuest.Count + length);
        GenerateCollectableCoins.instance.GenerateGoldForQuest(20, _ParticleStartPos[length - 1].position,
              trans_ParticleTarget_gem.position, DailyQuestManager.list_DailyQuest.Count + length);

        go_GrandRewardPopUp.SetActive(false);
        // Setting the count to 0 before ResetTopProgressBar drops the bar fill to 0, and every
        // slot starts again from '0'.
        DailyQuestManager.iTotalQuestClaimedOverAll = 0;

        DailyQuestManager.Instance.SetTimerForGrandReward();

        DailyQuestManager.str_DailyQuestTopBarClaimStatus = "00000";
        ResetTopProgressBar();

        // When Global.isDailyQuestGrandRewardInstruction is set, onboarding restarts with the
        // instruction prompt that OnBoardingClick later closes.
        if (Global.isDailyQuestGrandRewardInstruction)
        {
            OnBoarding.instance.onBoardingPlaying = true;
            OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.dailyQuestGrandRewardInstruction);

        }


    }



    /// <summary>
    /// Toggles the grand reward box. On opening, the normal amounts are the last HUD entry and the
    /// bonus amounts are the second-to-last minus the last, so 300 and 200 coins show "+100" and
    /// "200". The grey button hides only when the status string is exactly "11111", meaning every
    /// slot reached and none paid.
    /// </summary>
    public void OnGrandRewardBoxClick()
    {
        isGrandBoxNotificationVisible = !isGrandBoxNotificationVisible;
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);

        if (isGrandBoxNotificationVisible)
        {
            int length = DailyQuestServerHandler.Instance._dailyQuestHudServerData.Count;
            txt_grandRewardNotificationCoin_Bonus.text = "+" + (DailyQuestServerHandler.Instance._dailyQuestHudServerData[length - 2].iCoinReward - DailyQuestServerHandler.Instance._dailyQuestHudServerData[length - 1].iCoinReward);
            txt_grandRewardNotificationCoin_Normal.text = "" + DailyQuestServerHandler.Instance._dailyQuestHudServerData[length - 1].iCoinReward;

            txt_grandRewardNotificationGem_Bonus.text = "+" + (DailyQuestServerHandler.Instance._dailyQuestHudServerData[length - 2].iGemReward - DailyQuestServerHandler.Instance._dailyQuestHudServerData[length - 1].iGemReward);
            txt_grandRewardNotificationGem_Normal.text = "" + DailyQuestServerHandler.Instance._dailyQuestHudServerData[length - 1].iGemReward;

            if (DailyQuestManager.str_DailyQuestTopBarClaimStatus == "11111")
                btn_GrandRewardGray.SetActive(false);
            else
                btn_GrandRewardGray.SetActive(true);


        }
        // Visibility follows the flag, so the same call both opens and closes the box.
        go_GrandRewardNotification.SetActive(isGrandBoxNotificationVisible);


    }

    /// <summary>
    /// Takes an already formatted string; the list header and the all-completed panel show the same
    /// countdown.
    /// </summary>
    public void UpdateRefreshTimer(string _remainingTime)
    {
        txt_QuestRefreshTimer.text = "" + _remainingTime;
        txt_TimerAllQuestComplete.text = "" + _remainingTime;
    }

    /// <summary>
    /// The expiry parts are re-checked on each tick, but only while the box is open.
    /// </summary>
    public void UpdateGrandRewardTimer(string _remainingTime)
    {
        txt_GrandRewardTimer.text = "" + _remainingTime;
        if (isGrandBoxNotificationVisible)
        {
            SetGrandRewardBoxNotificationVisibility();
        }


    }

    /// <summary>
    /// Swaps the offer and expired parts when the timer crosses zero. The active state of
    /// go_OfferTag acts as a latch, so each side is applied once per change rather than on every
    /// tick.
    /// </summary>
    void SetGrandRewardBoxNotificationVisibility()
    {
        if (DailyQuestManager.Instance.differenceInGrandRewardTimer.TotalSeconds <= 0)
        {
            if (go_OfferTag.activeInHierarchy)
            {
                go_OfferTag.SetActive(false);

                go_ExpiredText.SetActive(true);
                go_ExpiresInText.SetActive(false);
                go_ExipredImg.SetActive(true);
            }
        }
        else
        {
            if (go_OfferTag.activeInHierarchy == false)
            {
                go_OfferTag.SetActive(true);

                go_ExpiredText.SetActive(false);
                go_ExpiresInText.SetActive(true);
                go_ExipredImg.SetActive(false);
            }

        }
    }

    #endregion GRAND REWARD UI PART:

    #region NOTIFICATION :
    /// <summary>
    /// The daily quest badge is on when any quest is completed and not yet claimed; an empty list
    /// turns it off.
    /// </summary>
    public void checkForEnablingNotificationBasedOnQuest()
    {
        bool isAnyQuestUnClaimed = false;
        foreach (DailyQuest quest in DailyQuestManager.list_DailyQuest)
        {
            if (quest.m_bIsCompleted && !quest.m_bIsClaimed)
            {
                isAnyQuestUnClaimed = true;
            }
        }
        SetNotificationVisibility(isAnyQuestUnClaimed);
    }

    /// <summary>
    /// Sets every button badge, records the flag for the main badge, then recomputes the main
    /// badge.
    /// </summary>
    public void SetNotificationVisibility(bool isVisible)
    {
        foreach (GameObject notify in go_NotificationOnQuestButton)
        {
            notify.SetActive(isVisible);
        }

        isQuestNotify = isVisible;
        SetGeneralNotification();
    }
    #endregion NOTIFICATION :

    #endregion DAILY QUEST UI :

    #region ACHIEVEMENTS UI :

    /// <summary>
    /// Builds one row per achievement under the achievements grid and copies references to its
    /// parts from the row's UIForAchievement into a new AchievementUI, with the row id set to the
    /// achievement index. It runs once from Awake, so rows keep the prefab chosen for the language
    /// at that time.
    /// </summary>
    private void InitilaizeAchievementsData()
    {
        _achievementsUI = new AchievementUI[CustomAchievementsManager.noOfAchievements];
        for (int i = 0; i < _achievementsUI.Length; i++)
        {
            GameObject ob = null;
            if (Global.oldLanguageSelected == "Arabic")
            {
                ob = Instantiate(go_AchievementsPrefab_Arabic, go_AchievementsGrid.transform);
            }
            else
            {
                ob = Instantiate(go_AchievementsPrefab, go_AchievementsGrid.transform);
            }
            // AchievementUI only collects references to objects on the instantiated row; text and
            // buttons are set later through these references.
            _achievementsUI[i] = new AchievementUI();
            ob.GetComponent<UIForAchievement>().achievementUI.id = i;
            _achievementsUI[i].achievementUIObject = ob;
            _achievementsUI[i].achievementProgressBar=ob.GetComponent<UIForAchievement>().achievementUI.achievementProgressBar;
           _achievementsUI[i].claimButtonObject= ob.GetComponent<UIForAchievement>().achievementUI.claimButtonObject;
            _achievementsUI[i].claimButtonGrey = ob.GetComponent<UIForAchievement>().achievementUI.claimButtonGrey;

            _achievementsUI[i].claimInfoObject = ob.GetComponent<UIForAchievement>().achievementUI.claimInfoObject;
            _achievementsUI[i].currentProgressText = ob.GetComponent<UIForAchievement>().achievementUI.currentProgressText;
            _achievementsUI[i].descriptionText = ob.GetComponent<UIForAchievement>().achievementUI.descriptionText;
            _achievementsUI[i].titleText = ob.GetComponent<UIForAchievement>().achievementUI.titleText;
            _achievementsUI[i].rewardText = ob.GetComponent<UIForAchievement>().achievementUI.rewardText;
            _achievementsUI[i].statusText = ob.GetComponent<UIForAchievement>().achievementUI.statusText;
            _achievementsUI[i].tickObject = ob.GetComponent<UIForAchievement>().achievementUI.tickObject;
            _achievementsUI[i].xpText = ob.GetComponent<UIForAchievement>().achievementUI.xpText;
       
        }
    }
    /// <summary>
    /// Refreshes each achievement row from CustomAchievementsManager.customAchievements at the same
    /// index. Titles and descriptions come from the keys "ach" and "achDesc" plus the 1-based
    /// index, so row 0 reads "ach1"; in Arabic the text goes through ArabicFixer and left-aligned
    /// labels are flipped to right-aligned. Claimed rows show "completed" with a tick and move to
    /// the bottom; unlocked unclaimed rows get an active claim button, move to the top and turn the
    /// badge on; locked rows get the grey button.
    /// </summary>
    public void UpdateAchievementsUI()
    {
        // Records the visible tab in Global.newScreenTab; on the daily quest tab the value is left
        // unchanged.
        if (mCurrentPage == eQuestPage.Missions)
        {
            Global.newScreenTab = "MissionsTab";
        }
        else if (mCurrentPage == eQuestPage.Achievements)
        {
            Global.newScreenTab = "AchievementsTab";
        }
        bool isEnableNotification = false;
        for (int i = 0; i < _achievementsUI.Length; i++)
        {
            //title
            if (Global.oldLanguageSelected == "Arabic")
            {
                _achievementsUI[i].titleText.text = ArabicFixer.Fix(Localization.Get("ach" + (i + 1)), false, false);
                if (_achievementsUI[i].titleText.alignment == TextAnchor.MiddleLeft)
                {
                    _achievementsUI[i].titleText.alignment = TextAnchor.MiddleRight;
                }
            }
            else
            {
                _achievementsUI[i].titleText.text = Localization.Get("ach" + (i + 1));

            }
            //description
            if (Global.oldLanguageSelected == "Arabic")
            {
                _achievementsUI[i].descriptionText.text = ArabicFixer.Fix(Localization.Get("achDesc" + (i + 1)), false, false);
                if (_achievementsUI[i].descriptionText.alignment == TextAnchor.MiddleLeft)
                {
                    _achievementsUI[i].descriptionText.alignment = TextAnchor.MiddleRight;
                }
            }
            else
            {
                _achievementsUI[i].descriptionText.text = Localization.Get("achDesc" + (i + 1));
            }
            _achievementsUI[i].xpText.text = CustomAchievementsManager.customAchievements[i].xp.ToString();
            _achievementsUI[i].rewardText.text = CustomAchievementsManager.customAchievements[i].coins.ToString();
            // Rows 55 and 56 get their progress text from AssignAchivementCity7 instead of from
            // the stored progress.
            if (i >= 55 && i < 57)
            {
                AssignAchivementCity7(i);
            }
            else
            {
                _achievementsUI[i].currentProgressText.text = string.Concat(CustomAchievementsManager.customAchievements[i].currentProgress, "/", CustomAchievementsManager.customAchievements[i].targetProgress);
            }

            if (CustomAchievementsManager.customAchievements[i].isClaimed)
            {
                if (Global.oldLanguageSelected == "Arabic")
                {
                    _achievementsUI[i].statusText.text = ArabicFixer.Fix(Localization.Get("completed"), false, false);
                    if (_achievementsUI[i].statusText.alignment == TextAnchor.MiddleLeft)
                    {
                        _achievementsUI[i].statusText.alignment = TextAnchor.MiddleRight;
                    }
                }
                else
                {
                    _achievementsUI[i].statusText.text = Localization.Get("completed");
                }
                _achievementsUI[i].tickObject.SetActive(true);
                _achievementsUI[i].claimInfoObject.SetActive(false);
                _achievementsUI[i].claimButtonObject.SetActive(false);
                // Rows are moved in index order, so later claimed rows end lower and later
                // unlocked rows end higher.
                _achievementsUI[i].achievementUIObject.transform.SetAsLastSibling();

            }
            else
            {
                if (Global.oldLanguageSelected == "Arabic")
                {
                    _achievementsUI[i].statusText.text = ArabicFixer.Fix(Localization.Get("reward"), false, false);
                    if (_achievementsUI[i].statusText.alignment == TextAnchor.MiddleLeft)
                    {
                        _achievementsUI[i].statusText.alignment = TextAnchor.MiddleRight;
                    }
                }
                else
                {
                    _achievementsUI[i].statusText.text = Localization.Get("reward");
                }
                _achievementsUI[i].tickObject.SetActive(false);
                _achievementsUI[i].claimInfoObject.SetActive(true);
                _achievementsUI[i].claimButtonObject.SetActive(CustomAchievementsManager.customAchievements[i].isUnlocked);
                _achievementsUI[i].claimButtonGrey.SetActive(!CustomAchievementsManager.customAchievements[i].isUnlocked);
                if (CustomAchievementsManager.customAchievements[i].isUnlocked)
                {
                    _achievementsUI[i].achievementUIObject.transform.SetAsFirstSibling();
                    isEnableNotification = true;
                }
            }


            // The same two rows also take their bar fill from AssignAchivementCity7; each call
            // there rewrites both the text and the bar.
            if (i >= 55 && i < 57)
            {
                AssignAchivementCity7(i);
            }
            else
            {
                // The float casts give a fractional fill; Image.fillAmount is clamped to the 0 to
                // 1 range.
                _achievementsUI[i].achievementProgressBar.fillAmount = ((float)CustomAchievementsManager.customAchievements[i].currentProgress / (float)CustomAchievementsManager.customAchievements[i].targetProgress);
            }

        }
        SetAchievementsNotification(isEnableNotification);
    }

    /// <summary>
    /// Computes progress for achievement rows 55 and 56: while the achievement is locked the count
    /// comes from CustomAchievementsManager.instance.CalculateStarsPerCity, and once unlocked it is
    /// set to the target. Row 55 clamps the count to the target and stores it in the achievement's
    /// currentProgress, while row 56 shows the raw count and leaves currentProgress alone. Both
    /// bars use the unclamped count.
    /// </summary>
    private void AssignAchivementCity7(int id)
    {
      
        int tempCount = 0;
        switch (id)
        {
            case 55:
                if (!CustomAchievementsManager.customAchievements[id].isUnlocked)
                {
                    tempCount = CustomAchievementsManager.instance.CalculateStarsPerCity(5);
                }
                else
                {
                    tempCount = CustomAchievementsManager.customAchievements[id].targetProgress;
                }

                // Example: a target of 30 and a count of 34 store 30 and show "30/30"; the bar
                // gets 34/30, which Image.fillAmount clamps to 1.
                if (tempCount >= CustomAchievementsManager.customAchievements[id].targetProgress)
                {
                    CustomAchievementsManager.customAchievements[id].currentProgress = CustomAchievementsManager.customAchievements[id].targetProgress;
                }
                else
                {
                    CustomAchievementsManager.customAchievements[id].currentProgress = tempCount;
                }

                _achievementsUI[id].currentProgressText.text = string.Concat(CustomAchievementsManager.customAchievements[id].currentProgress, "/", CustomAchievementsManager.customAchievements[id].targetProgress);
                _achievementsUI[id].achievementProgressBar.fillAmount = ((float)tempCount / (float)CustomAchievementsManager.customAchievements[id].targetProgress);
                break;
            case 56:
                if (!CustomAchievementsManager.customAchievements[id].isUnlocked)
                {

                    tempCount = CustomAchievementsManager.instance.CalculateStarsPerCity(-1);
                }
                else
                {
                    tempCount = CustomAchievementsManager.customAchievements[id].targetProgress;
                }

                // Example: a target of 30 and a count of 34 show "34/30" here.
                _achievementsUI[id].currentProgressText.text = string.Concat(tempCount, "/", CustomAchievementsManager.customAchievements[id].targetProgress);

                _achievementsUI[id].achievementProgressBar.fillAmount = ((float)tempCount / (float)CustomAchievementsManager.customAchievements[id].targetProgress);
                break;



        }
    }
    #region NOTIFICATION :
    /// <summary>
    /// Same rule as the badge logic in UpdateAchievementsUI, unlocked and not claimed, but read
    /// from the data alone over as many entries as there are rows.
    /// </summary>
    public void checkForEnablingNotificationBasedOnAchievements()
    {
        bool isAnyQuestUnClaimed = false;
        for (int i = 0; i < _achievementsUI.Length; i++)
        {
            if (CustomAchievementsManager.customAchievements[i].isUnlocked && !CustomAchievementsManager.customAchievements[i].isClaimed)
            {
                isAnyQuestUnClaimed = true;
            }
        }
        SetAchievementsNotification(isAnyQuestUnClaimed);
    }
    /// <summary>
    /// Sets every achievement badge, records the flag, then recomputes the main badge.
    /// </summary>
    void SetAchievementsNotification(bool isShowNotification)
    {
        foreach (GameObject notify in go_AchievementsNotification)
        {
            notify.SetActive(isShowNotification);
        }
        isAchievementNotify = isShowNotification;
        SetGeneralNotification();
    }

    #endregion NOTIFICATION :
    /// <summary>
    /// UpdateAchievementsUI already sets the badge while filling rows; the check that follows sets
    /// it again from the data before the list is scrolled to the top.
    /// </summary>
    private void EnableAchievementsUI()
    {
        UpdateAchievementsUI();
        checkForEnablingNotificationBasedOnAchievements();
        achievementScroller.verticalNormalizedPosition = 1f;

    }

    #endregion ACHIEVEMENTS UI :
    #region MISSIONS::

    /// <summary>
    /// Grey mission buttons show while the mission page is disabled.
    /// </summary>
    void SetMissionGrayImage()
    {
        foreach (GameObject img in go_MissionsGrayButton)
        {
            img.SetActive(!isEnableMissionPage);
        }
    }
    /// <summary>
    /// In the main-menu scene the page is disabled and greyed and no rows are created. Elsewhere a
    /// single set is created with one row per mission of Global.cityID, using the achievement
    /// prefab under the missions grid and copying the same part references as the achievements.
    /// UpdateMissionsUI later indexes these rows by the city current at that time, so the row count
    /// matches only while Global.cityID is unchanged.
    /// </summary>
    private void InitilaizeMissions()
    {
        if(isMainMenuScene)
        {
            isEnableMissionPage = false;
            SetMissionGrayImage();
            return;
        }

        isEnableMissionPage = true;
        SetMissionGrayImage();
        _missionsUI = new MissionsUI[1];
        _missionsUI[0] = new MissionsUI();
        for (int i=0;i<_missionsUI.Length;i++)
        {
            // Global.cityID is read here at Awake time and sizes the row array.
            _missionsUI[i].missionUIItems = new MissionsUIItems[NewMissionManager._newMissionLIst[Global.cityID].Length];
            for (int j = 0; j < _missionsUI[i].missionUIItems.Length; j++)
            {
                GameObject ob = null;
                if (Global.oldLanguageSelected == "Arabic")
                {
                    ob = Instantiate(go_AchievementsPrefab_Arabic, go_MissionsGrid.transform);
                }
                
                else
                {
                    ob = Instantiate(go_AchievementsPrefab, go_MissionsGrid.transform);
                }
                _missionsUI[i].missionUIItems[j] = new MissionsUIItems();
                // The row id is the mission index within the city.
                ob.GetComponent<UIForAchievement>().achievementUI.id = j;
                _missionsUI[i].missionUIItems[j].missionUIObject = ob;
                _missionsUI[i].missionUIItems[j].achievementProgressBar = ob.GetComponent<UIForAchievement>().achievementUI.achievementProgressBar;
                _missionsUI[i].missionUIItems[j].claimButtonObject = ob.GetComponent<UIForAchievement>().achievementUI.claimButtonObject;
                _missionsUI[i].missionUIItems[j].claimButtonGrey = ob.GetComponent<UIForAchievement>().achievementUI.claimButtonGrey;
                _missionsUI[i].missionUIItems[j].claimInfoObject = ob.GetComponent<UIForAchievement>().achievementUI.claimInfoObject;
                _missionsUI[i].missionUIItems[j].currentProgressText = ob.GetComponent<UIForAchievement>().achievementUI.currentProgressText;
                _missionsUI[i].missionUIItems[j].descriptionText = ob.GetComponent<UIForAchievement>().achievementUI.descriptionText;
                _missionsUI[i].missionUIItems[j].rewardText = ob.GetComponent<UIForAchievement>().achievementUI.rewardText;
                _missionsUI[i].missionUIItems[j].statusText = ob.GetComponent<UIForAchievement>().achievementUI.statusText;
                _missionsUI[i].missionUIItems[j].tickObject = ob.GetComponent<UIForAchievement>().achievementUI.tickObject;
                _missionsUI[i].missionUIItems[j].titleText = ob.GetComponent<UIForAchievement>().achievementUI.titleText;
                _missionsUI[i].missionUIItems[j].xpText = ob.GetComponent<UIForAchievement>().achievementUI.xpText;
            }

        }
        
    }
    /// <summary>
    /// Refreshes the Missions tab and does nothing in the main-menu scene. If the mission
    /// onboarding step missionTapHereMsg2 is showing, it ends onboarding, hides the prompt and
    /// marks mission onboarding done. MissionSystemManager.CheckMissions runs before the rows are
    /// redrawn.
    /// </summary>
    public void EnableMissions()
    {
        if (isMainMenuScene)
            return;

        if(OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.missionTapHereMsg2)
        {
            OnBoarding.instance.onBoardingPlaying = false;
            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.missionTapHereMsg2);
            Global.isMissionOnBoardingDone = true;
        }
        MissionSystemManager.instance.CheckMissions();
        UpdateMissionsUI(_missionsUI[0].missionUIItems, Global.cityID);
        checkForEnablingNotificationBasedOnMissions();
        missionScroller.verticalNormalizedPosition = 1f;
    }

    /// <summary>
    /// Activates the row and sets its localized title and description from keys formed as prefix
    /// plus 1-based index, so "city1mission" with index 0 reads "city1mission1".
    /// </summary>
    private void SetMissionsLocalisation(MissionsUIItems missionUIItems, string _title, string _des, int index)
    {
        missionUIItems.missionUIObject.SetActive(true);

        if (Global.oldLanguageSelected == "Arabic")
        {
                missionUIItems.titleText.text = ArabicFixer.Fix(Localization.Get(_title + (index + 1)), false, false);
                if (missionUIItems.titleText.alignment == TextAnchor.MiddleLeft)
                {
                    missionUIItems.titleText.alignment = TextAnchor.MiddleRight;
                }
            
        }
        else
        {
            missionUIItems.titleText.text = Localization.Get(_title + (index + 1));

        }
        //description
        if (Global.oldLanguageSelected == "Arabic")
        {
            missionUIItems.descriptionText.text = ArabicFixer.Fix(Localization.Get(_des + (index + 1)), false, false);
            if (missionUIItems.descriptionText.alignment == TextAnchor.MiddleLeft)
            {
                missionUIItems.descriptionText.alignment = TextAnchor.MiddleRight;
            }
        }
        else
        {
            missionUIItems.descriptionText.text = Localization.Get(_des + (index + 1));
        }
    }

    /// <summary>
    /// Claimed layout: "completed" status, a tick, no claim info and no claim button, with the row
    /// moved to the bottom.
    /// </summary>
    private void SetMissionsClaimedPart(MissionsUIItems missionsUIItems)
    {
        if (Global.oldLanguageSelected == "Arabic")
        {
            missionsUIItems.statusText.text = ArabicFixer.Fix(Localization.Get("completed"), false, false);
            if (missionsUIItems.statusText.alignment == TextAnchor.MiddleLeft)
            {
                missionsUIItems.statusText.alignment = TextAnchor.MiddleRight;
            }
        }
        else
        {
            missionsUIItems.statusText.text = Localization.Get("completed");
        }
        missionsUIItems.tickObject.SetActive(true);
        missionsUIItems.claimInfoObject.SetActive(false);
        missionsUIItems.claimButtonObject.SetActive(false);
        missionsUIItems.missionUIObject.transform.SetAsLastSibling();
    }
        /// <summary>
        /// Unclaimed layout for status, tick and info only; the caller sets the claim and grey
        /// buttons from isUnlocked.
        /// </summary>
        private void SetMissionNotClaimedPart(MissionsUIItems missionsUIItems)
    {
        if (Global.oldLanguageSelected == "Arabic")
        {
            missionsUIItems.statusText.text = ArabicFixer.Fix(Localization.Get("reward"), false, false);
            if (missionsUIItems.statusText.alignment == TextAnchor.MiddleLeft)
            {
                missionsUIItems.statusText.alignment = TextAnchor.MiddleRight;
            }
        }
        else
        {
            missionsUIItems.statusText.text = Localization.Get("reward");
        }
        missionsUIItems.tickObject.SetActive(false);
        missionsUIItems.claimInfoObject.SetActive(true);

        
    }
    /// <summary>
    /// Fills mission rows for the given city index, 0 to 14; any other index leaves the rows as
    /// they are and turns the badge off. Case 0 uses the helper methods, and the other cases repeat
    /// the same steps inline with their own key prefix. Each row shows xp, coins and current/target
    /// progress; claimed rows drop to the bottom, while unlocked unclaimed rows rise to the top and
    /// light the badge.
    /// </summary>
    private void UpdateMissionsUI(MissionsUIItems[] missionUIItems,int missionUISetIndex)
    {

        if (mCurrentPage == eQuestPage.Missions)
        {
            Global.newScreenTab = "MissionsTab";
        }
        else if (mCurrentPage == eQuestPage.Achievements)
        {
            Global.newScreenTab = "AchievementsTab";
        }
        bool isEnableNotification = false;
        switch (missionUISetIndex)
        {
            case 0:
                // Rows are read by j up to the city's mission count, so missionUIItems must hold
                // at least that many entries.
                for (int j = 0; j < NewMissionManager._newMissionLIst[missionUISetIndex].Length; j++)
                {
                    SetMissionsLocalisation(missionUIItems[j], "city1mission", "city1missionDesc", j);

                    missionUIItems[j].xpText.text = NewMissionManager._newMissionLIst[missionUISetIndex][j].xp.ToString();
                    missionUIItems[j].rewardText.text = NewMissionManager._newMissionLIst[missionUISetIndex][j].coins.ToString();
                    missionUIItems[j].currentProgressText.text = string.Concat(NewMissionManager._newMissionLIst[missionUISetIndex][j].currentProgress, "/", NewMissionManager._newMissionLIst[missionUISetIndex][j].targetProgress);

                    if (NewMissionManager._newMissionLIst[missionUISetIndex][j].isClaimed)
                    {
                        SetMissionsClaimedPart(missionUIItems[j]);

                    }
                    else
                    {
                        SetMissionNotClaimedPart(missionUIItems[j]);
                        missionUIItems[j].claimButtonObject.SetActive(NewMissionManager._newMissionLIst[missionUISetIndex][j].isUnlocked);
                        missionUIItems[j].claimButtonGrey.SetActive(!NewMissionManager._newMissionLIst[missionUISetIndex][j].isUnlocked);
                        if (NewMissionManager._newMissionLIst[missionUISetIndex][j].isUnlocked)
                        {
                            missionUIItems[j].missionUIObject.transform.SetAsFirstSibling();
                            isEnableNotification = true;
                        }
                    }
                    // The fill uses float division of current progress by target progress.
                    missionUIItems[j].achievementProgressBar.fillAmount = ((float)NewMissionManager._newMissionLIst[missionUISetIndex][j].currentProgress / (float)NewMissionManager._newMissionLIst[missionUISetIndex][j].targetProgress);

                }
                break;
            // City index 1 reads keys with the prefixes "city2mission" and "city2missionDesc", so
            // its first row uses "city2mission1".
            case 1:
                for (int j = 0; j < NewMissionManager._newMissionLIst[missionUISetIndex].Length; j++)
                {
                    missionUIItems[j].missionUIObject.SetActive(true);

                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[j].titleText.text = ArabicFixer.Fix(Localization.Get("city2mission" + (j + 1)), false, false);
                        if (missionUIItems[j].titleText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[j].titleText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[j].titleText.text = Localization.Get("city2mission" + (j + 1));

                    }
                    //description
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[j].descriptionText.text = ArabicFixer.Fix(Localization.Get("city2missionDesc" + (j + 1)), false, false);
                        if (missionUIItems[j].descriptionText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[j].descriptionText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[j].descriptionText.text = Localization.Get("city2missionDesc" + (j + 1));
                    }

                    missionUIItems[j].xpText.text = NewMissionManager._newMissionLIst[missionUISetIndex][j].xp.ToString();
                    missionUIItems[j].rewardText.text = NewMissionManager._newMissionLIst[missionUISetIndex][j].coins.ToString();
                    missionUIItems[j].currentProgressText.text = string.Concat(NewMissionManager._newMissionLIst[missionUISetIndex][j].currentProgress, "/", NewMissionManager._newMissionLIst[missionUISetIndex][j].targetProgress);
                    if (NewMissionManager._newMissionLIst[missionUISetIndex][j].isClaimed)
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[j].statusText.text = ArabicFixer.Fix(Localization.Get("completed"), false, false);
                            if (missionUIItems[j].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[j].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[j].statusText.text = Localization.Get("completed");
                        }
                        missionUIItems[j].tickObject.SetActive(true);
                        missionUIItems[j].claimInfoObject.SetActive(false);
                        missionUIItems[j].claimButtonObject.SetActive(false);
                        missionUIItems[j].missionUIObject.transform.SetAsLastSibling();

                    }
                    else
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[j].statusText.text = ArabicFixer.Fix(Localization.Get("reward"), false, false);
                            if (missionUIItems[j].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[j].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[j].statusText.text = Localization.Get("reward");
                        }
                        missionUIItems[j].tickObject.SetActive(false);
                        missionUIItems[j].claimInfoObject.SetActive(true);
                        missionUIItems[j].claimButtonObject.SetActive(NewMissionManager._newMissionLIst[missionUISetIndex][j].isUnlocked);
                        missionUIItems[j].claimButtonGrey.SetActive(!NewMissionManager._newMissionLIst[missionUISetIndex][j].isUnlocked);
                        if (NewMissionManager._newMissionLIst[missionUISetIndex][j].isUnlocked)
                        {
                            missionUIItems[j].missionUIObject.transform.SetAsFirstSibling();
                            isEnableNotification = true;
                        }
                    }

                    missionUIItems[j].achievementProgressBar.fillAmount = ((float)NewMissionManager._newMissionLIst[missionUISetIndex][j].currentProgress / (float)NewMissionManager._newMissionLIst[missionUISetIndex][j].targetProgress);
                }
                break;
            // City index 2 uses the "city3mission" and "city3missionDesc" prefixes.
            case 2:
                for (int j = 0; j <NewMissionManager._newMissionLIst[missionUISetIndex].Length; j++)
                {
                    missionUIItems[j].missionUIObject.SetActive(true);

                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[j].titleText.text = ArabicFixer.Fix(Localization.Get("city3mission" + (j + 1)), false, false);
                        if (missionUIItems[j].titleText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[j].titleText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[j].titleText.text = Localization.Get("city3mission" + (j + 1));

                    }
                    //description
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[j].descriptionText.text = ArabicFixer.Fix(Localization.Get("city3missionDesc" + (j + 1)), false, false);
                        if (missionUIItems[j].descriptionText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[j].descriptionText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[j].descriptionText.text = Localization.Get("city3missionDesc" + (j + 1));
                    }

                    missionUIItems[j].xpText.text = NewMissionManager._newMissionLIst[missionUISetIndex][j].xp.ToString();
                    missionUIItems[j].rewardText.text = NewMissionManager._newMissionLIst[missionUISetIndex][j].coins.ToString();
                    missionUIItems[j].currentProgressText.text = string.Concat(NewMissionManager._newMissionLIst[missionUISetIndex][j].currentProgress, "/", NewMissionManager._newMissionLIst[missionUISetIndex][j].targetProgress);

                    if (NewMissionManager._newMissionLIst[missionUISetIndex][j].isClaimed)
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[j].statusText.text = ArabicFixer.Fix(Localization.Get("completed"), false, false);
                            if (missionUIItems[j].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[j].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[j].statusText.text = Localization.Get("completed");
                        }
                        missionUIItems[j].tickObject.SetActive(true);
                        missionUIItems[j].claimInfoObject.SetActive(false);
                        missionUIItems[j].claimButtonObject.SetActive(false);
                        missionUIItems[j].missionUIObject.transform.SetAsLastSibling();

                    }
                    else
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[j].statusText.text = ArabicFixer.Fix(Localization.Get("reward"), false, false);
                            if (missionUIItems[j].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[j].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[j].statusText.text = Localization.Get("reward");
                        }
                        missionUIItems[j].tickObject.SetActive(false);
                        missionUIItems[j].claimInfoObject.SetActive(true);
                        missionUIItems[j].claimButtonObject.SetActive(NewMissionManager._newMissionLIst[missionUISetIndex][j].isUnlocked);
                        missionUIItems[j].claimButtonGrey.SetActive(!NewMissionManager._newMissionLIst[missionUISetIndex][j].isUnlocked);
                        if (NewMissionManager._newMissionLIst[missionUISetIndex][j].isUnlocked)
                        {
                            missionUIItems[j].missionUIObject.transform.SetAsFirstSibling();
                            isEnableNotification = true;
                        }
                    }

                    missionUIItems[j].achievementProgressBar.fillAmount = ((float)NewMissionManager._newMissionLIst[missionUISetIndex][j].currentProgress / (float)NewMissionManager._newMissionLIst[missionUISetIndex][j].targetProgress);
                }
                break;
            // City index 3 uses the "city4mission" prefixes; here the grey button is set before
            // the claim button, which gives the same result since they are separate objects.
            case 3:
                for (int j = 0; j < NewMissionManager._newMissionLIst[missionUISetIndex].Length; j++)
                {
                    missionUIItems[j].missionUIObject.SetActive(true);

                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[j].titleText.text = ArabicFixer.Fix(Localization.Get("city4mission" + (j + 1)), false, false);
                        if (missionUIItems[j].titleText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[j].titleText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[j].titleText.text = Localization.Get("city4mission" + (j + 1));

                    }
                    //description
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[j].descriptionText.text = ArabicFixer.Fix(Localization.Get("city4missionDesc" + (j + 1)), false, false);
                        if (missionUIItems[j].descriptionText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[j].descriptionText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[j].descriptionText.text = Localization.Get("city4missionDesc" + (j + 1));
                    }

                    missionUIItems[j].xpText.text = NewMissionManager._newMissionLIst[missionUISetIndex][j].xp.ToString();
                    missionUIItems[j].rewardText.text = NewMissionManager._newMissionLIst[missionUISetIndex][j].coins.ToString();
                    missionUIItems[j].currentProgressText.text = string.Concat(NewMissionManager._newMissionLIst[missionUISetIndex][j].currentProgress, "/", NewMissionManager._newMissionLIst[missionUISetIndex][j].targetProgress);
                    if (NewMissionManager._newMissionLIst[missionUISetIndex][j].isClaimed)
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[j].statusText.text = ArabicFixer.Fix(Localization.Get("completed"), false, false);
                            if (missionUIItems[j].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[j].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[j].statusText.text = Localization.Get("completed");
                        }
                        missionUIItems[j].tickObject.SetActive(true);
                        missionUIItems[j].claimInfoObject.SetActive(false);
                        missionUIItems[j].claimButtonObject.SetActive(false);
                        missionUIItems[j].missionUIObject.transform.SetAsLastSibling();

                    }
                    else
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[j].statusText.text = ArabicFixer.Fix(Localization.Get("reward"), false, false);
                            if (missionUIItems[j].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[j].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[j].statusText.text = Localization.Get("reward");
                        }
                        missionUIItems[j].tickObject.SetActive(false);
                        missionUIItems[j].claimInfoObject.SetActive(true);
                        missionUIItems[j].claimButtonGrey.SetActive(!NewMissionManager._newMissionLIst[missionUISetIndex][j].isUnlocked);
                        missionUIItems[j].claimButtonObject.SetActive(NewMissionManager._newMissionLIst[missionUISetIndex][j].isUnlocked);
                        if (NewMissionManager._newMissionLIst[missionUISetIndex][j].isUnlocked)
                        {
                            missionUIItems[j].missionUIObject.transform.SetAsFirstSibling();
                            isEnableNotification = true;
                        }
                    }
                    missionUIItems[j].achievementProgressBar.fillAmount = ((float)NewMissionManager._newMissionLIst[missionUISetIndex][j].currentProgress / (float)NewMissionManager._newMissionLIst[missionUISetIndex][j].targetProgress);
                }
                break;
            // City index 4 uses the "city5mission" prefixes.
            case 4:
                for (int j = 0; j < NewMissionManager._newMissionLIst[missionUISetIndex].Length; j++)
                {
                    missionUIItems[j].missionUIObject.SetActive(true);

                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[j].titleText.text = ArabicFixer.Fix(Localization.Get("city5mission" + (j + 1)), false, false);
                        if (missionUIItems[j].titleText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[j].titleText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[j].titleText.text = Localization.Get("city5mission" + (j + 1));

                    }
                    //description
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[j].descriptionText.text = ArabicFixer.Fix(Localization.Get("city5missionDesc" + (j + 1)), false, false);
                        if (missionUIItems[j].descriptionText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[j].descriptionText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[j].descriptionText.text = Localization.Get("city5missionDesc" + (j + 1));
                    }

                    missionUIItems[j].xpText.text = NewMissionManager._newMissionLIst[missionUISetIndex][j].xp.ToString();
                    missionUIItems[j].rewardText.text = NewMissionManager._newMissionLIst[missionUISetIndex][j].coins.ToString();
                    missionUIItems[j].currentProgressText.text = string.Concat(NewMissionManager._newMissionLIst[missionUISetIndex][j].currentProgress, "/", NewMissionManager._newMissionLIst[missionUISetIndex][j].targetProgress);

                    if (NewMissionManager._newMissionLIst[missionUISetIndex][j].isClaimed)
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[j].statusText.text = ArabicFixer.Fix(Localization.Get("completed"), false, false);
                            if (missionUIItems[j].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[j].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[j].statusText.text = Localization.Get("completed");
                        }
                        missionUIItems[j].tickObject.SetActive(true);
                        missionUIItems[j].claimInfoObject.SetActive(false);
                        missionUIItems[j].claimButtonObject.SetActive(false);
                        missionUIItems[j].missionUIObject.transform.SetAsLastSibling();

                    }
                    else
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[j].statusText.text = ArabicFixer.Fix(Localization.Get("reward"), false, false);
                            if (missionUIItems[j].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[j].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[j].statusText.text = Localization.Get("reward");
                        }
                        missionUIItems[j].tickObject.SetActive(false);
                        missionUIItems[j].claimInfoObject.SetActive(true);
                        missionUIItems[j].claimButtonObject.SetActive(NewMissionManager._newMissionLIst[missionUISetIndex][j].isUnlocked);
                        missionUIItems[j].claimButtonGrey.SetActive(!NewMissionManager._newMissionLIst[missionUISetIndex][j].isUnlocked);
                        if (NewMissionManager._newMissionLIst[missionUISetIndex][j].isUnlocked)
                        {
                            missionUIItems[j].missionUIObject.transform.SetAsFirstSibling();
                            isEnableNotification = true;
                        }
                    }

                    missionUIItems[j].achievementProgressBar.fillAmount = ((float)NewMissionManager._newMissionLIst[missionUISetIndex][j].currentProgress / (float)NewMissionManager._newMissionLIst[missionUISetIndex][j].targetProgress);
                }
                break;
            // City index 5 uses the "city6mission" prefixes.
            case 5:
                for (int j = 0; j < NewMissionManager._newMissionLIst[missionUISetIndex].Length; j++)
                {
                    missionUIItems[j].missionUIObject.SetActive(true);

                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[j].titleText.text = ArabicFixer.Fix(Localization.Get("city6mission" + (j + 1)), false, false);
                        if (missionUIItems[j].titleText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[j].titleText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[j].titleText.text = Localization.Get("city6mission" + (j + 1));

                    }
                    //description
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[j].descriptionText.text = ArabicFixer.Fix(Localization.Get("city6missionDesc" + (j + 1)), false, false);
                        if (missionUIItems[j].descriptionText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[j].descriptionText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[j].descriptionText.text = Localization.Get("city6missionDesc" + (j + 1));
                    }

                    missionUIItems[j].xpText.text = NewMissionManager._newMissionLIst[missionUISetIndex][j].xp.ToString();
                    missionUIItems[j].rewardText.text = NewMissionManager._newMissionLIst[missionUISetIndex][j].coins.ToString();
                    missionUIItems[j].currentProgressText.text = string.Concat(NewMissionManager._newMissionLIst[missionUISetIndex][j].currentProgress, "/", NewMissionManager._newMissionLIst[missionUISetIndex][j].targetProgress);
                    if (NewMissionManager._newMissionLIst[missionUISetIndex][j].isClaimed)
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[j].statusText.text = ArabicFixer.Fix(Localization.Get("completed"), false, false);
                            if (missionUIItems[j].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[j].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[j].statusText.text = Localization.Get("completed");
                        }
                        missionUIItems[j].tickObject.SetActive(true);
                        missionUIItems[j].claimInfoObject.SetActive(false);
                        missionUIItems[j].claimButtonObject.SetActive(false);
                        missionUIItems[j].missionUIObject.transform.SetAsLastSibling();

                    }
                    else
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[j].statusText.text = ArabicFixer.Fix(Localization.Get("reward"), false, false);
                            if (missionUIItems[j].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[j].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[j].statusText.text = Localization.Get("reward");
                        }
                        missionUIItems[j].tickObject.SetActive(false);
                        missionUIItems[j].claimInfoObject.SetActive(true);
                        missionUIItems[j].claimButtonGrey.SetActive(!NewMissionManager._newMissionLIst[missionUISetIndex][j].isUnlocked);

                        missionUIItems[j].claimButtonObject.SetActive(NewMissionManager._newMissionLIst[missionUISetIndex][j].isUnlocked);
                        if (NewMissionManager._newMissionLIst[missionUISetIndex][j].isUnlocked)
                        {
                            missionUIItems[j].missionUIObject.transform.SetAsFirstSibling();
                            isEnableNotification = true;
                        }
                    }

                    missionUIItems[j].achievementProgressBar.fillAmount = ((float)NewMissionManager._newMissionLIst[missionUISetIndex][j].currentProgress / (float)NewMissionManager._newMissionLIst[missionUISetIndex][j].targetProgress);
                }
                break;
            // City index 6 uses the "city7mission" prefixes.
            case 6:
                for (int j = 0; j < NewMissionManager._newMissionLIst[missionUISetIndex].Length; j++)
                {
                    missionUIItems[j].missionUIObject.SetActive(true);

                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[j].titleText.text = ArabicFixer.Fix(Localization.Get("city7mission" + (j + 1)), false, false);
                        if (missionUIItems[j].titleText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[j].titleText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[j].titleText.text = Localization.Get("city7mission" + (j + 1));

                    }
                    //description
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[j].descriptionText.text = ArabicFixer.Fix(Localization.Get("city7missionDesc" + (j + 1)), false, false);
                        if (missionUIItems[j].descriptionText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[j].descriptionText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[j].descriptionText.text = Localization.Get("city7missionDesc" + (j + 1));
                    }

                    missionUIItems[j].xpText.text = NewMissionManager._newMissionLIst[missionUISetIndex][j].xp.ToString();
                    missionUIItems[j].rewardText.text = NewMissionManager._newMissionLIst[missionUISetIndex][j].coins.ToString();
                    missionUIItems[j].currentProgressText.text = string.Concat(NewMissionManager._newMissionLIst[missionUISetIndex][j].currentProgress, "/", NewMissionManager._newMissionLIst[missionUISetIndex][j].targetProgress);

                    if (NewMissionManager._newMissionLIst[missionUISetIndex][j].isClaimed)
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[j].statusText.text = ArabicFixer.Fix(Localization.Get("completed"), false, false);
                            if (missionUIItems[j].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[j].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[j].statusText.text = Localization.Get("completed");
                        }
                        missionUIItems[j].tickObject.SetActive(true);
                        missionUIItems[j].claimInfoObject.SetActive(false);
                        missionUIItems[j].claimButtonObject.SetActive(false);
                        missionUIItems[j].missionUIObject.transform.SetAsLastSibling();

                    }
                    else
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[j].statusText.text = ArabicFixer.Fix(Localization.Get("reward"), false, false);
                            if (missionUIItems[j].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[j].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[j].statusText.text = Localization.Get("reward");
                        }
                        missionUIItems[j].tickObject.SetActive(false);
                        missionUIItems[j].claimInfoObject.SetActive(true);
                        missionUIItems[j].claimButtonObject.SetActive(NewMissionManager._newMissionLIst[missionUISetIndex][j].isUnlocked);
                        missionUIItems[j].claimButtonGrey.SetActive(!NewMissionManager._newMissionLIst[missionUISetIndex][j].isUnlocked);
                        if (NewMissionManager._newMissionLIst[missionUISetIndex][j].isUnlocked)
                        {
                            missionUIItems[j].missionUIObject.transform.SetAsFirstSibling();
                            isEnableNotification = true;
                        }
                    }

                    missionUIItems[j].achievementProgressBar.fillAmount = ((float)NewMissionManager._newMissionLIst[missionUISetIndex][j].currentProgress / (float)NewMissionManager._newMissionLIst[missionUISetIndex][j].targetProgress);
                }
                break;
            // City index 7 uses the "city8mission" prefixes; the badge flag is set before the row
            // moves, with the same result.
            case 7:
                for (int j = 0; j < NewMissionManager._newMissionLIst[missionUISetIndex].Length; j++)
                {
                    missionUIItems[j].missionUIObject.SetActive(true);

                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[j].titleText.text = ArabicFixer.Fix(Localization.Get("city8mission" + (j + 1)), false, false);
                        if (missionUIItems[j].titleText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[j].titleText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[j].titleText.text = Localization.Get("city8mission" + (j + 1));

                    }
                    //description
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[j].descriptionText.text = ArabicFixer.Fix(Localization.Get("city8missionDesc" + (j + 1)), false, false);
                        if (missionUIItems[j].descriptionText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[j].descriptionText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[j].descriptionText.text = Localization.Get("city8missionDesc" + (j + 1));
                    }

                    missionUIItems[j].xpText.text = NewMissionManager._newMissionLIst[missionUISetIndex][j].xp.ToString();
                    missionUIItems[j].rewardText.text = NewMissionManager._newMissionLIst[missionUISetIndex][j].coins.ToString();
                    missionUIItems[j].currentProgressText.text = string.Concat(NewMissionManager._newMissionLIst[missionUISetIndex][j].currentProgress, "/", NewMissionManager._newMissionLIst[missionUISetIndex][j].targetProgress);
                    if (NewMissionManager._newMissionLIst[missionUISetIndex][j].isClaimed)
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[j].statusText.text = ArabicFixer.Fix(Localization.Get("completed"), false, false);
                            if (missionUIItems[j].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[j].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[j].statusText.text = Localization.Get("completed");
                        }
                        missionUIItems[j].tickObject.SetActive(true);
                        missionUIItems[j].claimInfoObject.SetActive(false);
                        missionUIItems[j].claimButtonObject.SetActive(false);
                        missionUIItems[j].missionUIObject.transform.SetAsLastSibling();

                    }
                    else
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[j].statusText.text = ArabicFixer.Fix(Localization.Get("reward"), false, false);
                            if (missionUIItems[j].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[j].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[j].statusText.text = Localization.Get("reward");
                        }
                        missionUIItems[j].tickObject.SetActive(false);
                        missionUIItems[j].claimInfoObject.SetActive(true);

                        missionUIItems[j].claimButtonObject.SetActive(NewMissionManager._newMissionLIst[missionUISetIndex][j].isUnlocked);
                        missionUIItems[j].claimButtonGrey.SetActive(!NewMissionManager._newMissionLIst[missionUISetIndex][j].isUnlocked);
                        if (NewMissionManager._newMissionLIst[missionUISetIndex][j].isUnlocked)
                        {
                            isEnableNotification = true;
                            missionUIItems[j].missionUIObject.transform.SetAsFirstSibling();
                        }
                    }

                    missionUIItems[j].achievementProgressBar.fillAmount = ((float)NewMissionManager._newMissionLIst[missionUISetIndex][j].currentProgress / (float)NewMissionManager._newMissionLIst[missionUISetIndex][j].targetProgress);
                }
                break;
            // City index 8 uses the "city9mission" prefixes.
            case 8:
                for (int j = 0; j < NewMissionManager._newMissionLIst[missionUISetIndex].Length; j++)
                {
                    missionUIItems[j].missionUIObject.SetActive(true);

                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[j].titleText.text = ArabicFixer.Fix(Localization.Get("city9mission" + (j + 1)), false, false);
                        if (missionUIItems[j].titleText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[j].titleText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[j].titleText.text = Localization.Get("city9mission" + (j + 1));

                    }
                    //description
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[j].descriptionText.text = ArabicFixer.Fix(Localization.Get("city9missionDesc" + (j + 1)), false, false);
                        if (missionUIItems[j].descriptionText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[j].descriptionText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[j].descriptionText.text = Localization.Get("city9missionDesc" + (j + 1));
                    }

                    missionUIItems[j].xpText.text = NewMissionManager._newMissionLIst[missionUISetIndex][j].xp.ToString();
                    missionUIItems[j].rewardText.text = NewMissionManager._newMissionLIst[missionUISetIndex][j].coins.ToString();
                    missionUIItems[j].currentProgressText.text = string.Concat(NewMissionManager._newMissionLIst[missionUISetIndex][j].currentProgress, "/", NewMissionManager._newMissionLIst[missionUISetIndex][j].targetProgress);
                    if (NewMissionManager._newMissionLIst[missionUISetIndex][j].isClaimed)
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[j].statusText.text = ArabicFixer.Fix(Localization.Get("completed"), false, false);
                            if (missionUIItems[j].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[j].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[j].statusText.text = Localization.Get("completed");
                        }
                        missionUIItems[j].tickObject.SetActive(true);
                        missionUIItems[j].claimInfoObject.SetActive(false);
                        missionUIItems[j].claimButtonObject.SetActive(false);
                        missionUIItems[j].missionUIObject.transform.SetAsLastSibling();

                    }
                    else
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[j].statusText.text = ArabicFixer.Fix(Localization.Get("reward"), false, false);
                            if (missionUIItems[j].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[j].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[j].statusText.text = Localization.Get("reward");
                        }
                        missionUIItems[j].tickObject.SetActive(false);
                        missionUIItems[j].claimInfoObject.SetActive(true);
                        missionUIItems[j].claimButtonGrey.SetActive(!NewMissionManager._newMissionLIst[missionUISetIndex][j].isUnlocked);

                        missionUIItems[j].claimButtonObject.SetActive(NewMissionManager._newMissionLIst[missionUISetIndex][j].isUnlocked);
                        if (NewMissionManager._newMissionLIst[missionUISetIndex][j].isUnlocked)
                        {
                            missionUIItems[j].missionUIObject.transform.SetAsFirstSibling();
                            isEnableNotification = true;
                        }
                    }

                    missionUIItems[j].achievementProgressBar.fillAmount = ((float)NewMissionManager._newMissionLIst[missionUISetIndex][j].currentProgress / (float)NewMissionManager._newMissionLIst[missionUISetIndex][j].targetProgress);
                }
                break;
            // City index 9 uses the "city10mission" prefixes.
            case 9:
                for (int j = 0; j < NewMissionManager._newMissionLIst[missionUISetIndex].Length; j++)
                {
                    missionUIItems[j].missionUIObject.SetActive(true);

                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[j].titleText.text = ArabicFixer.Fix(Localization.Get("city10mission" + (j + 1)), false, false);
                        if (missionUIItems[j].titleText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[j].titleText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[j].titleText.text = Localization.Get("city10mission" + (j + 1));

                    }
                    //description
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[j].descriptionText.text = ArabicFixer.Fix(Localization.Get("city10missionDesc" + (j + 1)), false, false);
                        if (missionUIItems[j].descriptionText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[j].descriptionText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[j].descriptionText.text = Localization.Get("city10missionDesc" + (j + 1));
                    }

                    missionUIItems[j].xpText.text = NewMissionManager._newMissionLIst[missionUISetIndex][j].xp.ToString();
                    missionUIItems[j].rewardText.text = NewMissionManager._newMissionLIst[missionUISetIndex][j].coins.ToString();
                    missionUIItems[j].currentProgressText.text = string.Concat(NewMissionManager._newMissionLIst[missionUISetIndex][j].currentProgress, "/", NewMissionManager._newMissionLIst[missionUISetIndex][j].targetProgress);
                    if (NewMissionManager._newMissionLIst[missionUISetIndex][j].isClaimed)
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[j].statusText.text = ArabicFixer.Fix(Localization.Get("completed"), false, false);
                            if (missionUIItems[j].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[j].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[j].statusText.text = Localization.Get("completed");
                        }
                        missionUIItems[j].tickObject.SetActive(true);
                        missionUIItems[j].claimInfoObject.SetActive(false);
                        missionUIItems[j].claimButtonObject.SetActive(false);
                        missionUIItems[j].missionUIObject.transform.SetAsLastSibling();

                    }
                    else
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[j].statusText.text = ArabicFixer.Fix(Localization.Get("reward"), false, false);
                            if (missionUIItems[j].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[j].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[j].statusText.text = Localization.Get("reward");
                        }
                        missionUIItems[j].tickObject.SetActive(false);
                        missionUIItems[j].claimInfoObject.SetActive(true);
                        missionUIItems[j].claimButtonObject.SetActive(NewMissionManager._newMissionLIst[missionUISetIndex][j].isUnlocked);
                        missionUIItems[j].claimButtonGrey.SetActive(!NewMissionManager._newMissionLIst[missionUISetIndex][j].isUnlocked);
                        if (NewMissionManager._newMissionLIst[missionUISetIndex][j].isUnlocked)
                        {
                            missionUIItems[j].missionUIObject.transform.SetAsFirstSibling();
                            isEnableNotification = true;
                        }
                    }

                    missionUIItems[j].achievementProgressBar.fillAmount = ((float)NewMissionManager._newMissionLIst[missionUISetIndex][j].currentProgress / (float)NewMissionManager._newMissionLIst[missionUISetIndex][j].targetProgress);
                }
                break;
            // City index 10 uses the "city11mission" prefixes.
            case 10:
                for (int j = 0; j < NewMissionManager._newMissionLIst[missionUISetIndex].Length; j++)
                {
                    missionUIItems[j].missionUIObject.SetActive(true);

                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[j].titleText.text = ArabicFixer.Fix(Localization.Get("city11mission" + (j + 1)), false, false);
                        if (missionUIItems[j].titleText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[j].titleText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[j].titleText.text = Localization.Get("city11mission" + (j + 1));

                    }
                    //description
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[j].descriptionText.text = ArabicFixer.Fix(Localization.Get("city11missionDesc" + (j + 1)), false, false);
                        if (missionUIItems[j].descriptionText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[j].descriptionText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[j].descriptionText.text = Localization.Get("city11missionDesc" + (j + 1));
                    }

                    missionUIItems[j].xpText.text = NewMissionManager._newMissionLIst[missionUISetIndex][j].xp.ToString();
                    missionUIItems[j].rewardText.text = NewMissionManager._newMissionLIst[missionUISetIndex][j].coins.ToString();
                    missionUIItems[j].currentProgressText.text = string.Concat(NewMissionManager._newMissionLIst[missionUISetIndex][j].currentProgress, "/", NewMissionManager._newMissionLIst[missionUISetIndex][j].targetProgress);

                    if (NewMissionManager._newMissionLIst[missionUISetIndex][j].isClaimed)
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[j].statusText.text = ArabicFixer.Fix(Localization.Get("completed"), false, false);
                            if (missionUIItems[j].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[j].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[j].statusText.text = Localization.Get("completed");
                        }
                        missionUIItems[j].tickObject.SetActive(true);
                        missionUIItems[j].claimInfoObject.SetActive(false);
                        missionUIItems[j].claimButtonObject.SetActive(false);
                        missionUIItems[j].missionUIObject.transform.SetAsLastSibling();

                    }
                    else
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[j].statusText.text = ArabicFixer.Fix(Localization.Get("reward"), false, false);
                            if (missionUIItems[j].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[j].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[j].statusText.text = Localization.Get("reward");
                        }
                        missionUIItems[j].tickObject.SetActive(false);
                        missionUIItems[j].claimInfoObject.SetActive(true);
                        missionUIItems[j].claimButtonObject.SetActive(NewMissionManager._newMissionLIst[missionUISetIndex][j].isUnlocked);
                        missionUIItems[j].claimButtonGrey.SetActive(!NewMissionManager._newMissionLIst[missionUISetIndex][j].isUnlocked);
                        if (NewMissionManager._newMissionLIst[missionUISetIndex][j].isUnlocked)
                        {
                            missionUIItems[j].missionUIObject.transform.SetAsFirstSibling();
                            isEnableNotification = true;
                        }
                    }

                    missionUIItems[j].achievementProgressBar.fillAmount = ((float)NewMissionManager._newMissionLIst[missionUISetIndex][j].currentProgress / (float)NewMissionManager._newMissionLIst[missionUISetIndex][j].targetProgress);
                }
                break;
            // City index 11 uses the "city12mission" prefixes.
            case 11:
                for (int j = 0; j < NewMissionManager._newMissionLIst[missionUISetIndex].Length; j++)
                {
                    missionUIItems[j].missionUIObject.SetActive(true);

                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[j].titleText.text = ArabicFixer.Fix(Localization.Get("city12mission" + (j + 1)), false, false);
                        if (missionUIItems[j].titleText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[j].titleText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[j].titleText.text = Localization.Get("city12mission" + (j + 1));

                    }
                    //description
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[j].descriptionText.text = ArabicFixer.Fix(Localization.Get("city12missionDesc" + (j + 1)), false, false);
                        if (missionUIItems[j].descriptionText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[j].descriptionText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[j].descriptionText.text = Localization.Get("city12missionDesc" + (j + 1));
                    }

                    missionUIItems[j].xpText.text = NewMissionManager._newMissionLIst[missionUISetIndex][j].xp.ToString();
                    missionUIItems[j].rewardText.text = NewMissionManager._newMissionLIst[missionUISetIndex][j].coins.ToString();
                    missionUIItems[j].currentProgressText.text = string.Concat(NewMissionManager._newMissionLIst[missionUISetIndex][j].currentProgress, "/", NewMissionManager._newMissionLIst[missionUISetIndex][j].targetProgress);
                    if (NewMissionManager._newMissionLIst[missionUISetIndex][j].isClaimed)
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[j].statusText.text = ArabicFixer.Fix(Localization.Get("completed"), false, false);
                            if (missionUIItems[j].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[j].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[j].statusText.text = Localization.Get("completed");
                        }
                        missionUIItems[j].tickObject.SetActive(true);
                        missionUIItems[j].claimInfoObject.SetActive(false);
                        missionUIItems[j].claimButtonObject.SetActive(false);
                        missionUIItems[j].missionUIObject.transform.SetAsLastSibling();

                    }
                    else
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[j].statusText.text = ArabicFixer.Fix(Localization.Get("reward"), false, false);
                            if (missionUIItems[j].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[j].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[j].statusText.text = Localization.Get("reward");
                        }
                        missionUIItems[j].tickObject.SetActive(false);
                        missionUIItems[j].claimInfoObject.SetActive(true);
                        missionUIItems[j].claimButtonObject.SetActive(NewMissionManager._newMissionLIst[missionUISetIndex][j].isUnlocked);
                        missionUIItems[j].claimButtonGrey.SetActive(!NewMissionManager._newMissionLIst[missionUISetIndex][j].isUnlocked);
                        if (NewMissionManager._newMissionLIst[missionUISetIndex][j].isUnlocked)
                        {
                            missionUIItems[j].missionUIObject.transform.SetAsFirstSibling();
                            isEnableNotification = true;
                        }
                    }

                    missionUIItems[j].achievementProgressBar.fillAmount = ((float)NewMissionManager._newMissionLIst[missionUISetIndex][j].currentProgress / (float)NewMissionManager._newMissionLIst[missionUISetIndex][j].targetProgress);
                }
                break;
            // City index 12 uses the "city13mission" prefixes.
            case 12:
                for (int j = 0; j < NewMissionManager._newMissionLIst[missionUISetIndex].Length; j++)
                {
                    missionUIItems[j].missionUIObject.SetActive(true);

                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[j].titleText.text = ArabicFixer.Fix(Localization.Get("city13mission" + (j + 1)), false, false);
                        if (missionUIItems[j].titleText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[j].titleText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[j].titleText.text = Localization.Get("city13mission" + (j + 1));

                    }
                    //description
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[j].descriptionText.text = ArabicFixer.Fix(Localization.Get("city13missionDesc" + (j + 1)), false, false);
                        if (missionUIItems[j].descriptionText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[j].descriptionText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[j].descriptionText.text = Localization.Get("city13missionDesc" + (j + 1));
                    }

                    missionUIItems[j].xpText.text = NewMissionManager._newMissionLIst[missionUISetIndex][j].xp.ToString();
                    missionUIItems[j].rewardText.text = NewMissionManager._newMissionLIst[missionUISetIndex][j].coins.ToString();
                    missionUIItems[j].currentProgressText.text = string.Concat(NewMissionManager._newMissionLIst[missionUISetIndex][j].currentProgress, "/", NewMissionManager._newMissionLIst[missionUISetIndex][j].targetProgress);
                    if (NewMissionManager._newMissionLIst[missionUISetIndex][j].isClaimed)
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[j].statusText.text = ArabicFixer.Fix(Localization.Get("completed"), false, false);
                            if (missionUIItems[j].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[j].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[j].statusText.text = Localization.Get("completed");
                        }
                        missionUIItems[j].tickObject.SetActive(true);
                        missionUIItems[j].claimInfoObject.SetActive(false);
                        missionUIItems[j].claimButtonObject.SetActive(false);
                        missionUIItems[j].missionUIObject.transform.SetAsLastSibling();

                    }
                    else
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[j].statusText.text = ArabicFixer.Fix(Localization.Get("reward"), false, false);
                            if (missionUIItems[j].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[j].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[j].statusText.text = Localization.Get("reward");
                        }
                        missionUIItems[j].tickObject.SetActive(false);
                        missionUIItems[j].claimInfoObject.SetActive(true);
                        missionUIItems[j].claimButtonObject.SetActive(NewMissionManager._newMissionLIst[missionUISetIndex][j].isUnlocked);
                        missionUIItems[j].claimButtonGrey.SetActive(!NewMissionManager._newMissionLIst[missionUISetIndex][j].isUnlocked);
                        if (NewMissionManager._newMissionLIst[missionUISetIndex][j].isUnlocked)
                        {
                            missionUIItems[j].missionUIObject.transform.SetAsFirstSibling();
                            isEnableNotification = true;
                        }
                    }

                    missionUIItems[j].achievementProgressBar.fillAmount = ((float)NewMissionManager._newMissionLIst[missionUISetIndex][j].currentProgress / (float)NewMissionManager._newMissionLIst[missionUISetIndex][j].targetProgress);
                }
                break;
            // City index 13 uses the "city14mission" prefixes.
            case 13:
                for (int j = 0; j < NewMissionManager._newMissionLIst[missionUISetIndex].Length; j++)
                {
                    missionUIItems[j].missionUIObject.SetActive(true);

                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[j].titleText.text = ArabicFixer.Fix(Localization.Get("city14mission" + (j + 1)), false, false);
                        if (missionUIItems[j].titleText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[j].titleText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[j].titleText.text = Localization.Get("city14mission" + (j + 1));

                    }
                    //description
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[j].descriptionText.text = ArabicFixer.Fix(Localization.Get("city14missionDesc" + (j + 1)), false, false);
                        if (missionUIItems[j].descriptionText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[j].descriptionText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[j].descriptionText.text = Localization.Get("city14missionDesc" + (j + 1));
                    }

                    missionUIItems[j].xpText.text = NewMissionManager._newMissionLIst[missionUISetIndex][j].xp.ToString();
                    missionUIItems[j].rewardText.text = NewMissionManager._newMissionLIst[missionUISetIndex][j].coins.ToString();
                    missionUIItems[j].currentProgressText.text = string.Concat(NewMissionManager._newMissionLIst[missionUISetIndex][j].currentProgress, "/", NewMissionManager._newMissionLIst[missionUISetIndex][j].targetProgress);
                    if (NewMissionManager._newMissionLIst[missionUISetIndex][j].isClaimed)
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[j].statusText.text = ArabicFixer.Fix(Localization.Get("completed"), false, false);
                            if (missionUIItems[j].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[j].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[j].statusText.text = Localization.Get("completed");
                        }
                        missionUIItems[j].tickObject.SetActive(true);
                        missionUIItems[j].claimInfoObject.SetActive(false);
                        missionUIItems[j].claimButtonObject.SetActive(false);
                        missionUIItems[j].missionUIObject.transform.SetAsLastSibling();

                    }
                    else
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[j].statusText.text = ArabicFixer.Fix(Localization.Get("reward"), false, false);
                            if (missionUIItems[j].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[j].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[j].statusText.text = Localization.Get("reward");
                        }
                        missionUIItems[j].tickObject.SetActive(false);
                        missionUIItems[j].claimInfoObject.SetActive(true);
                        missionUIItems[j].claimButtonObject.SetActive(NewMissionManager._newMissionLIst[missionUISetIndex][j].isUnlocked);
                        missionUIItems[j].claimButtonGrey.SetActive(!NewMissionManager._newMissionLIst[missionUISetIndex][j].isUnlocked);
                        if (NewMissionManager._newMissionLIst[missionUISetIndex][j].isUnlocked)
                        {
                            missionUIItems[j].missionUIObject.transform.SetAsFirstSibling();
                            isEnableNotification = true;
                        }
                    }

                    missionUIItems[j].achievementProgressBar.fillAmount = ((float)NewMissionManager._newMissionLIst[missionUISetIndex][j].currentProgress / (float)NewMissionManager._newMissionLIst[missionUISetIndex][j].targetProgress);
                }
                break;
            // City index 14 uses the "city15mission" prefixes and is the last index handled.
            case 14:
                for (int j = 0; j < NewMissionManager._newMissionLIst[missionUISetIndex].Length; j++)
                {
                    missionUIItems[j].missionUIObject.SetActive(true);

                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[j].titleText.text = ArabicFixer.Fix(Localization.Get("city15mission" + (j + 1)), false, false);
                        if (missionUIItems[j].titleText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[j].titleText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[j].titleText.text = Localization.Get("city15mission" + (j + 1));

                    }
                    //description
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        missionUIItems[j].descriptionText.text = ArabicFixer.Fix(Localization.Get("city15missionDesc" + (j + 1)), false, false);
                        if (missionUIItems[j].descriptionText.alignment == TextAnchor.MiddleLeft)
                        {
                            missionUIItems[j].descriptionText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        missionUIItems[j].descriptionText.text = Localization.Get("city15missionDesc" + (j + 1));
                    }

                    missionUIItems[j].xpText.text = NewMissionManager._newMissionLIst[missionUISetIndex][j].xp.ToString();
                    missionUIItems[j].rewardText.text = NewMissionManager._newMissionLIst[missionUISetIndex][j].coins.ToString();
                    missionUIItems[j].currentProgressText.text = string.Concat(NewMissionManager._newMissionLIst[missionUISetIndex][j].currentProgress, "/", NewMissionManager._newMissionLIst[missionUISetIndex][j].targetProgress);
                    if (NewMissionManager._newMissionLIst[missionUISetIndex][j].isClaimed)
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[j].statusText.text = ArabicFixer.Fix(Localization.Get("completed"), false, false);
                            if (missionUIItems[j].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[j].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[j].statusText.text = Localization.Get("completed");
                        }
                        missionUIItems[j].tickObject.SetActive(true);
                        missionUIItems[j].claimInfoObject.SetActive(false);
                        missionUIItems[j].claimButtonObject.SetActive(false);
                        missionUIItems[j].missionUIObject.transform.SetAsLastSibling();

                    }
                    else
                    {
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            missionUIItems[j].statusText.text = ArabicFixer.Fix(Localization.Get("reward"), false, false);
                            if (missionUIItems[j].statusText.alignment == TextAnchor.MiddleLeft)
                            {
                                missionUIItems[j].statusText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            missionUIItems[j].statusText.text = Localization.Get("reward");
                        }
                        missionUIItems[j].tickObject.SetActive(false);
                        missionUIItems[j].claimInfoObject.SetActive(true);
                        missionUIItems[j].claimButtonObject.SetActive(NewMissionManager._newMissionLIst[missionUISetIndex][j].isUnlocked);
                        missionUIItems[j].claimButtonGrey.SetActive(!NewMissionManager._newMissionLIst[missionUISetIndex][j].isUnlocked);
                        if (NewMissionManager._newMissionLIst[missionUISetIndex][j].isUnlocked)
                        {
                            missionUIItems[j].missionUIObject.transform.SetAsFirstSibling();
                            isEnableNotification = true;
                        }
                    }

                    missionUIItems[j].achievementProgressBar.fillAmount = ((float)NewMissionManager._newMissionLIst[missionUISetIndex][j].currentProgress / (float)NewMissionManager._newMissionLIst[missionUISetIndex][j].targetProgress);
                }
                break;

        }
        // The badge follows whether any row above was unlocked and unclaimed.
        SetMissionsNotification(isEnableNotification);

    }
    #region NOTIFICATION :
    /// <summary>
    /// The mission badge is on when any mission of the current city is unlocked and unclaimed. In
    /// the main-menu scene it returns without changing the badge. Every case runs the same loop on
    /// Global.cityID, and a city index outside 0 to 14 leaves the flag false.
    /// </summary>
    public void checkForEnablingNotificationBasedOnMissions()
    {
        if (isMainMenuScene)
            return;
        bool isAnyQuestUnClaimed = false;
        switch (Global.cityID)
        {
            case 0:
                for (int i = 0; i < NewMissionManager._newMissionLIst[Global.cityID].Length; i++)
                {
                    if (NewMissionManager._newMissionLIst[Global.cityID][i].isUnlocked && !NewMissionManager._newMissionLIst[Global.cityID][i].isClaimed)
                    {
                        isAnyQuestUnClaimed = true;
                    }
                }
                break;
            case 1:
                for (int i = 0; i < NewMissionManager._newMissionLIst[Global.cityID].Length; i++)
                {
                    if (NewMissionManager._newMissionLIst[Global.cityID][i].isUnlocked && !NewMissionManager._newMissionLIst[Global.cityID][i].isClaimed)
                    {
                        isAnyQuestUnClaimed = true;
                    }
                }
                break;
            case 2:
                for (int i = 0; i < NewMissionManager._newMissionLIst[Global.cityID].Length; i++)
                {
                    if (NewMissionManager._newMissionLIst[Global.cityID][i].isUnlocked && !NewMissionManager._newMissionLIst[Global.cityID][i].isClaimed)
                    {
                        isAnyQuestUnClaimed = true;
                    }
                }
                break;
            case 3:
                for (int i = 0; i < NewMissionManager._newMissionLIst[Global.cityID].Length; i++)
                {
                    if (NewMissionManager._newMissionLIst[Global.cityID][i].isUnlocked && !NewMissionManager._newMissionLIst[Global.cityID][i].isClaimed)
                    {
                        isAnyQuestUnClaimed = true;
                    }
                }
                break;
            case 4:
                for (int i = 0; i < NewMissionManager._newMissionLIst[Global.cityID].Length; i++)
                {
                    if (NewMissionManager._newMissionLIst[Global.cityID][i].isUnlocked && !NewMissionManager._newMissionLIst[Global.cityID][i].isClaimed)
                    {
                        isAnyQuestUnClaimed = true;
                    }
                }
                break;
            case 5:
                for (int i = 0; i < NewMissionManager._newMissionLIst[Global.cityID].Length; i++)
                {
                    if (NewMissionManager._newMissionLIst[Global.cityID][i].isUnlocked && !NewMissionManager._newMissionLIst[Global.cityID][i].isClaimed)
                    {
                        isAnyQuestUnClaimed = true;
                    }
                }
                break;
            case 6:
                for (int i = 0; i < NewMissionManager._newMissionLIst[Global.cityID].Length; i++)
                {
                    if (NewMissionManager._newMissionLIst[Global.cityID][i].isUnlocked && !NewMissionManager._newMissionLIst[Global.cityID][i].isClaimed)
                    {
                        isAnyQuestUnClaimed = true;
                    }
                }
                break;
            case 7:
                for (int i = 0; i < NewMissionManager._newMissionLIst[Global.cityID].Length; i++)
                {
                    if (NewMissionManager._newMissionLIst[Global.cityID][i].isUnlocked && !NewMissionManager._newMissionLIst[Global.cityID][i].isClaimed)
                    {
                        isAnyQuestUnClaimed = true;
                    }
                }
                break;
            case 8:
                for (int i = 0; i < NewMissionManager._newMissionLIst[Global.cityID].Length; i++)
                {
                    if (NewMissionManager._newMissionLIst[Global.cityID][i].isUnlocked && !NewMissionManager._newMissionLIst[Global.cityID][i].isClaimed)
                    {
                        isAnyQuestUnClaimed = true;
                    }
                }
                break;
            case 9:
                for (int i = 0; i < NewMissionManager._newMissionLIst[Global.cityID].Length; i++)
                {
                    if (NewMissionManager._newMissionLIst[Global.cityID][i].isUnlocked && !NewMissionManager._newMissionLIst[Global.cityID][i].isClaimed)
                    {
                        isAnyQuestUnClaimed = true;
                    }
                }
                break;
            case 10:
                for (int i = 0; i < NewMissionManager._newMissionLIst[Global.cityID].Length; i++)
                {
                    if (NewMissionManager._newMissionLIst[Global.cityID][i].isUnlocked && !NewMissionManager._newMissionLIst[Global.cityID][i].isClaimed)
                    {
                        isAnyQuestUnClaimed = true;
                    }
                }
                break;
            case 11:
                for (int i = 0; i < NewMissionManager._newMissionLIst[Global.cityID].Length; i++)
                {
                    if (NewMissionManager._newMissionLIst[Global.cityID][i].isUnlocked && !NewMissionManager._newMissionLIst[Global.cityID][i].isClaimed)
                    {
                        isAnyQuestUnClaimed = true;
                    }
                }
                break;
            case 12:
                for (int i = 0; i < NewMissionManager._newMissionLIst[Global.cityID].Length; i++)
                {
                    if (NewMissionManager._newMissionLIst[Global.cityID][i].isUnlocked && !NewMissionManager._newMissionLIst[Global.cityID][i].isClaimed)
                    {
                        isAnyQuestUnClaimed = true;
                    }
                }
                break;
            case 13:
                for (int i = 0; i < NewMissionManager._newMissionLIst[Global.cityID].Length; i++)
                {
                    if (NewMissionManager._newMissionLIst[Global.cityID][i].isUnlocked && !NewMissionManager._newMissionLIst[Global.cityID][i].isClaimed)
                    {
                        isAnyQuestUnClaimed = true;
                    }
                }
                break;
            case 14:
                for (int i = 0; i < NewMissionManager._newMissionLIst[Global.cityID].Length; i++)
                {
                    if (NewMissionManager._newMissionLIst[Global.cityID][i].isUnlocked && !NewMissionManager._newMissionLIst[Global.cityID][i].isClaimed)
                    {
                        isAnyQuestUnClaimed = true;
                    }
                }
                break;
        }
        
        SetMissionsNotification(isAnyQuestUnClaimed);
    }
    /// <summary>
    /// Sets every mission badge, records the flag, then recomputes the main badge; being public, it
    /// lets other code push a value directly.
    /// </summary>
    public void SetMissionsNotification(bool isShowNotification)
    {
        foreach (GameObject notify in go_MissionsNotification)
        {
            notify.SetActive(isShowNotification);
        }
        isMissionNotifiy = isShowNotification;
        SetGeneralNotification();
    }
    #endregion NOTIFICATION :
    #endregion MISSIONS:
}
