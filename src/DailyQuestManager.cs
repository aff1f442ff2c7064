/*
 * Runs a timed daily quest cycle kept in PlayerPrefs. At start it checks eligibility and, if no
 * cycle exists yet, stamps start, reset and grand-reward times. A per-second coroutine then
 * rebuilds the quests once the server clock passes the reset time. Each rebuild pays out completed
 * but unclaimed quests and earned milestones, picks qualifying cities, sorts their unlocked items
 * into per-city dictionaries and fills six slots in a fixed order: cook, serve, customer mood,
 * then three activity quests. Selectors favour the item with the lowest stored repeat count.
 * Gameplay reports progress through the static OnEventForQuest, and many PlayerPrefs writes are
 * mirrored into a typed dictionary and followed by a save.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
/// <summary>
/// Singleton MonoBehaviour found through Instance. The quest list and city indices are static so
/// the static OnEventForQuest can use them. Several static setters and OnEventForQuest call through
/// the private instance field, and only the Instance getter assigns it, so Instance must be read
/// once before those run.
/// </summary>
public class DailyQuestManager : MonoBehaviour
{

    #region Daily Quest

    /// <summary>
    /// Parsed form of str_QuestResetTimer, which the coroutine compares with server time every
    /// second. ResetQuestData and SetQuestDataOnGameStart reparse it after the string changes; if
    /// it went stale, the coroutine would keep seeing a past time and reset on every tick.
    /// </summary>
    private DateTime time_QuestResetTimer;
    /// <summary>
    /// Set by CheckForOldQuestClaimStatusOnResetting when a reset had to auto-claim a completed
    /// quest or pay an earned milestone. When true, that method may restart the milestone track and
    /// shows the unclaimed-rewards UI.
    /// </summary>
    private bool b_IsUnclaimedQuestAvaliableOnResettingQuest;
    /// <summary>
    /// Set true by setLatestUnlockedCity when any city qualifies; burn-item and activity selection
    /// then use iPreviousCityForQuest. Nothing in this class sets it back to false.
    /// </summary>
    private bool b_IsPreviousCityAvalaible;

    /// <summary>
    /// Raised after a reset paid out rewards the player had not claimed; this class only sets it
    /// and never lowers it.
    /// </summary>
    [HideInInspector]
    public bool b_isShowUnlockedPopUp;

    #region Ingredients and POructs in Cities

    //for QUE 0 - Main Dish
    private Dictionary<string, Dictionary<string, IngredientUpgrade>> dic_MainDishes;
    //for QUE 1 - Burn Dish
    private Dictionary<string, Dictionary<string, IngredientUpgrade>> dic_BurnDishes;
    //for QUE 2 - Main Dish with side
    private Dictionary<string, Dictionary<string, IngredientUpgrade>> dic_SideDishes_Main;
    //for QUE 2 - Appetizers with side
    private Dictionary<string, Dictionary<string, IngredientUpgrade>> dic_SideDishes_Appetizers;
    //for QUE 3 - Beverages
    private Dictionary<string, Dictionary<string, System.Object>> dic_Beverages;
    //for QUE 3 - Appetizers
    private Dictionary<string, Dictionary<string, System.Object>> dic_Appetizers;
    //for QUE 3 - Merchandises
    private Dictionary<string, Dictionary<string, ProductUpgrade>> dic_Merchandises;
    //for QUE 3 - SpecialItems
    private Dictionary<string, Dictionary<string, ProductUpgrade>> dic_SpecialItems;


    #endregion


    #region Timer
    /// <summary>
    /// Time left until the grand-reward deadline, refreshed by the coroutine and clamped to zero
    /// once passed. A value of zero or less makes the reset payout use the second-to-last HUD
    /// reward entry instead of the last. It is TimeSpan.Zero until the first tick.
    /// </summary>
    [HideInInspector]
    public System.TimeSpan differenceInGrandRewardTimer = System.TimeSpan.Zero;
    /// <summary>
    /// Time left until the next quest reset, recomputed each second from time_QuestResetTimer and
    /// the server clock, and formatted as hh:mm:ss for the UI.
    /// </summary>
    System.TimeSpan differenceInTime = System.TimeSpan.Zero;
    #endregion

    int iTotalQuestPerDay = 6;//List is 6.
    /// <summary>
    /// Overall-claim counts at which top-bar milestones are reached;
    /// str_DailyQuestTopBarClaimStatus holds one character per entry. Index 4 (50) is both the cap
    /// applied in ClaimQuest and the count at which a reset restarts the track.
    /// </summary>
    [HideInInspector]
    public int[] arr_iTopBarClaimProgressValues = new int[] { 5, 10, 20, 35, 50 };

    /// <summary>
    /// Typed snapshot of each PlayerPrefs key written through setPlayerPrefInDictionary, holding
    /// the value as a string with its type tag. A later write to the same key replaces the entry.
    /// </summary>
    [HideInInspector]
    public Dictionary<string, DailyQuestPlayerPrefData> _playerPrefValues = new Dictionary<string, DailyQuestPlayerPrefData>();

    /// <summary>
    /// Index of the city whose items feed most quests; -1 means no city has qualified yet. Set by
    /// setLatestUnlockedCity and also used as the row index into the server reward tables.
    /// </summary>
    public static int iLatestCityForQuest = -1;
    /// <summary>
    /// The city that was latest before the most recent update in setLatestUnlockedCity.
    /// getPreviousCityLevelToComplete replaces -1 with iLatestCityForQuest.
    /// </summary>
    public static int iPreviousCityForQuest = -1;
    public static float DailyQuestABWeightage = 0f;
    /// <summary>
    /// Slot layout built by AssignQuestBasedOnServerData: 0 cook, 1 serve, 2 customer mood, 3
    /// activity (possibly a level in the previous city), 4 and 5 rotating activities.
    /// DeserlizeDailyQuestDataFromPlayerpref replaces the whole list with loaded data.
    /// </summary>
    public static List<DailyQuest> list_DailyQuest = new List<DailyQuest>();


    #region Singleton
    private static DailyQuestManager instance = null;
    /// <summary>
    /// Resolved lazily. The first read searches the scene with FindObjectOfType and caches the
    /// result. If no object exists it returns null and searches again on the next read.
    /// </summary>
    public static DailyQuestManager Instance
    {

        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<DailyQuestManager>();
            }
            return instance;
        }
    }
    #endregion

    #region PlayerpRef

    /// <summary>
    /// Start of the current cycle, stored as DateTime.ToString() text. An empty value means no
    /// cycle has started and makes SetQuestDataOnGameStart run first-time setup. The setter also
    /// mirrors the value into _playerPrefValues, which starts a save.
    /// </summary>
    string str_QuestStartTimer
    {
        get
        {
            return PlayerPrefs.GetString("Quest_StartTime", string.Empty);
        }
        set
        {
            PlayerPrefs.SetString("Quest_StartTime", value);
            setPlayerPrefInDictionary("Quest_StartTime", e_DailyQuest_PlayerPrefType.StringVal);
        }
    }
    /// <summary>
    /// End of the current cycle; ResetQuestData writes server time plus seven minutes. It is
    /// written with the current culture's ToString and read back with DateTime.Parse, so both must
    /// run under the same culture.
    /// </summary>
    string str_QuestResetTimer
    {
        get
        {
            return PlayerPrefs.GetString("Quest_ResetTime", string.Empty);
        }
        set
        {
            PlayerPrefs.SetString("Quest_ResetTime", value);
            setPlayerPrefInDictionary("Quest_ResetTime", e_DailyQuest_PlayerPrefType.StringVal);
        }
    }
    /// <summary>
    /// Deadline for the grand milestone reward, written by SetTimerForGrandReward as server time
    /// plus a day count taken from server data.
    /// </summary>
    string str_QuestGrandRewardTimer
    {
        get
        {
            return PlayerPrefs.GetString("Quest_GrandRewardTime", string.Empty);
        }
        set
        {
            PlayerPrefs.SetString("Quest_GrandRewardTime", value);
            setPlayerPrefInDictionary("Quest_GrandRewardTime", e_DailyQuest_PlayerPrefType.StringVal);
        }

    }


    /// <summary>
    /// Per-player fraction in [0, 1]; Unity's float Random.Range includes both ends. A new random
    /// value is drawn on every read but stored only the first time, so later reads return the saved
    /// value. The random value also serves as the GetFloat fallback.
    /// </summary>
    public static float PlayerPercentage
    {

        get
        {
            float randomValue = UnityEngine.Random.Range(0f, 1f);
            if (!PlayerPrefs.HasKey("Player_Percentage_UserBase"))
            {
                PlayerPrefs.SetFloat("Player_Percentage_UserBase", randomValue);
                instance.setPlayerPrefInDictionary("Player_Percentage_UserBase", e_DailyQuest_PlayerPrefType.floatVal);
            }
            return PlayerPrefs.GetFloat("Player_Percentage_UserBase", randomValue);
        }
        set
        {
            PlayerPrefs.SetFloat("Player_Percentage_UserBase", value);
            instance.setPlayerPrefInDictionary("Player_Percentage_UserBase", e_DailyQuest_PlayerPrefType.floatVal);
        }

    }


    /// <summary>
    /// 1 when daily quests are on and 0 when off, set by checkQuestEnabledOrNot. Unlike the other
    /// setters it does not mirror into _playerPrefValues, so writing it starts no save.
    /// </summary>
    public static int isDailyQuestEnabled
    {

        get
        {
            return PlayerPrefs.GetInt("Quest_IsEligible", 0);
        }
        set
        {

            PlayerPrefs.SetInt("Quest_IsEligible", value);
        }
    }

    /// <summary>
    /// Quests claimed in the current cycle. ResetQuestData sets it back to 0 and ClaimQuest adds
    /// one per claim.
    /// </summary>
    public static int iTotalQuestClaimedPerDay
    {

        get
        {
            return PlayerPrefs.GetInt("Quest_ClaimedTodayQuest", 0);
        }
        set
        {

            PlayerPrefs.SetInt("Quest_ClaimedTodayQuest", value);
            instance.setPlayerPrefInDictionary("Quest_ClaimedTodayQuest", e_DailyQuest_PlayerPrefType.intVal);
        }
    }
    /// <summary>
    /// Quests claimed across cycles, which drives the top-bar milestones. ClaimQuest caps it at
    /// arr_iTopBarClaimProgressValues[4]; a reset that finds it at or above that cap sets it to 0.
    /// </summary>
    public static int iTotalQuestClaimedOverAll
    {

        get
        {
            return PlayerPrefs.GetInt("Quest_ClaimedTotalQuest", 0);
        }
        set
        {

            PlayerPrefs.SetInt("Quest_ClaimedTotalQuest", value);
            instance.setPlayerPrefInDictionary("Quest_ClaimedTotalQuest", e_DailyQuest_PlayerPrefType.intVal);
        }
    }

    /// <summary>
    /// One character per milestone, default "00000". A reset turns every '1' into '2' and pays that
    /// milestone's reward, so '1' marks an earned but unpaid milestone and '2' a paid one.
    /// </summary>
    public static string str_DailyQuestTopBarClaimStatus
    {
        get
        {
            return PlayerPrefs.GetString("str_DailyQuestTopBarClaimStatus", "00000");
        }
        set
        {

            PlayerPrefs.SetString("str_DailyQuestTopBarClaimStatus", value);
            instance.setPlayerPrefInDictionary("str_DailyQuestTopBarClaimStatus", e_DailyQuest_PlayerPrefType.StringVal);
        }
    }

    #endregion


    /// <summary>
    /// Enables quests only when some unlocked city has reached level 7 and the server flag is on. A
    /// false server flag forces 0 whatever the level check found.
    /// </summary>
    public void checkQuestEnabledOrNot()
    {

        isDailyQuestEnabled = CheckAnyCityUnlockedLevel7() ? 1 : 0;
        if (!Global.isDailyQuestEnabledFromServer)
        {
            isDailyQuestEnabled = 0;
        }
    }

    /// <summary>
    /// Scans cities 0 through Global.totalCitiesImplemented inclusive, so the unlocked and
    /// latest-level arrays need at least totalCitiesImplemented + 1 entries. Returns true at the
    /// first unlocked city whose latest unlocked level is 7 or more.
    /// </summary>
    bool CheckAnyCityUnlockedLevel7()
    {
        bool _isLevel7Crossed = false;
        for (int i = 0; i <= Global.totalCitiesImplemented; i++)
        {

            if (_isLevel7Crossed)
            {
                continue;
            }

            if (Global.citiesUnlocked[i] && Global.latestLevelUnlocked[i] >= 7)
            {
                _isLevel7Crossed = true;
                break;
            }
        }

        return _isLevel7Crossed;

    }


    /// <summary>
    /// Entry point after loaded data is restored; DeserlizeDailyQuestDataFromPlayerpref invokes it.
    /// The UI is refreshed before the enabled check so it can react to both states. A disabled
    /// result stops here without starting the timer. Each call that gets past the check starts
    /// another CheckForResettingQuestData coroutine.
    /// </summary>
    public void SetQuestDataOnGameStart()
    {

        checkQuestEnabledOrNot();
        if (DailyQuestUIHandler.Instance)
        {
            DailyQuestUIHandler.Instance.EnableDailyQuest();
        }

        if (isDailyQuestEnabled == 0)
        {
            return;
        }

        // No saved start time means first run. It sets the grand-reward deadline, then does a full
        // reset, which also writes the start and reset times that the parse below needs.
        if (string.IsNullOrEmpty(str_QuestStartTimer))
        {
            SetTimerForGrandReward();
            ResetQuestData();
        }

        Debug.LogError("START TIME :" + str_QuestStartTimer + "::END TIME:" + str_QuestResetTimer + "::SERVER TIME" + SessionHandler.instance.currentTimeFromServer);
        // DateTime.Parse throws on an empty string, so a saved start time without a saved reset
        // time would stop this method here.
        time_QuestResetTimer = DateTime.Parse(str_QuestResetTimer);
        StartCoroutine(CheckForResettingQuestData());
    }

    /// <summary>
    /// Reads the second-to-last HUD entry's strRewardType, splits it on '/' and parses the second
    /// part as a day count. A value such as "G/7" gives a deadline seven days after the current
    /// server time. It needs at least two entries and a '/' in that text, or the index, the split
    /// access or the parse throws.
    /// </summary>
    public void SetTimerForGrandReward()
    {
        int _totalSize = DailyQuestServerHandler.Instance._dailyQuestHudServerData.Count;
        int localSizeOfGrandReward = int.Parse(DailyQuestServerHandler.Instance._dailyQuestHudServerData[_totalSize - 2].strRewardType.Split('/')[1]);
        str_QuestGrandRewardTimer = SessionHandler.instance.currentTimeFromServer.AddDays(localSizeOfGrandReward).ToString();
    }

    /// <summary>
    /// Starts a new cycle, and the order matters. Times are stamped first and the daily claim count
    /// is zeroed. The cached reset time is reparsed so the coroutine does not fire again next
    /// second. Old quests are then settled, which may claim and count rewards, and only after that
    /// are new quests picked.
    /// </summary>
    private void ResetQuestData()
    {
        //for 7 minutes
        str_QuestStartTimer = SessionHandler.instance.currentTimeFromServer.ToString();
        str_QuestResetTimer = SessionHandler.instance.currentTimeFromServer.AddMinutes(7).ToString();

        iTotalQuestClaimedPerDay = 0;

        time_QuestResetTimer = DateTime.Parse(str_QuestResetTimer);
        CheckForOldQuestClaimStatusOnResetting();
        QuestPickLogic();

    }

    /// <summary>
    /// Settles the cycle that is ending. Completed quests the player never claimed are claimed
    /// automatically, every quest is reset, and earned milestones are paid. The unclaimed-rewards
    /// UI is shown if anything was paid.
    /// </summary>
    void CheckForOldQuestClaimStatusOnResetting()
    {
        b_IsUnclaimedQuestAvaliableOnResettingQuest = false;

        // An empty or null list returns before the milestone string is examined, so earned
        // milestones are not paid on that reset.
        if (list_DailyQuest == null || list_DailyQuest.Count <= 0)
        {
            return;
        }

        foreach (DailyQuest _quest in list_DailyQuest)
        {
            // ClaimRewardforQuest adds the coins and gems and marks the quest claimed. ClaimQuest
            // then raises the claim counters and may show onboarding, which the line after the
            // loop turns off again.
            if (_quest.m_bIsCompleted && !_quest.m_bIsClaimed)
            {
                ClaimRewardforQuest(_quest);
                ClaimQuest(_quest);
                b_IsUnclaimedQuestAvaliableOnResettingQuest = true;
            }
            // Every quest is reset, claimed or not, because QuestPickLogic rebuilds the whole list
            // after this method.
            _quest.ResetDailyQuestData();
        }

        //Is done for Showing only one time OnBoarding
        Global.showOnBoardingForDailyQuest = false;

        // Walks the milestone string; each '1' becomes '2' and pays a HUD reward entry. Positions
        // before the last pay entry i. The last position pays the last entry, or the
        // second-to-last once the grand timer is zero. Example: "11100" becomes "22200" and pays
        // entries 0, 1 and 2.
        char[] charsOfString = str_DailyQuestTopBarClaimStatus.ToCharArray();
        for (int i = 0; i < charsOfString.Length; i++)
        {
            if (charsOfString[i] == '1')
            {
                charsOfString[i] = '2';
                b_IsUnclaimedQuestAvaliableOnResettingQuest = true;
                Debug.LogError("Unclaimed*******");
                if (i == charsOfString.Length - 1)
                {
                    int _grandRewardIndex = DailyQuestServerHandler.Instance._dailyQuestHudServerData.Count - 1;
                    // Uses the value the coroutine computed on its last tick. Before the first
                    // tick it is TimeSpan.Zero, which selects the second-to-last entry.
                    if (Instance.differenceInGrandRewardTimer.TotalMilliseconds <= 0)
                    {
                        _grandRewardIndex = _grandRewardIndex - 1;
                    }
                    GameManager.TC = GameManager.TC + DailyQuestServerHandler.Instance._dailyQuestHudServerData[_grandRewardIndex].iCoinReward;
                    GameManager.TG = GameManager.TG + DailyQuestServerHandler.Instance._dailyQuestHudServerData[_grandRewardIndex].iGemReward;
                }
                else
                {
                    GameManager.TC = GameManager.TC + DailyQuestServerHandler.Instance._dailyQuestHudServerData[i].iCoinReward;
                    GameManager.TG = GameManager.TG + DailyQuestServerHandler.Instance._dailyQuestHudServerData[i].iGemReward;
                }
            }
        }

        // The modified characters are written back through the property, which also mirrors the
        // key and starts a save. The treasury display is refreshed after the coin and gem changes
        // above.
        string converted = new string(charsOfString);
        str_DailyQuestTopBarClaimStatus = converted;
        MainMenuState.instance.UpdateTreasury();

        if (b_IsUnclaimedQuestAvaliableOnResettingQuest)
        {
            // When the overall count has reached the final milestone, the track restarts: all
            // milestones are cleared, the count is zeroed and a new grand-reward deadline is set.
            // This runs only when something was paid in this reset.
            if (iTotalQuestClaimedOverAll >= arr_iTopBarClaimProgressValues[4])
            {
                str_DailyQuestTopBarClaimStatus = "00000";
                iTotalQuestClaimedOverAll = 0;
                SetTimerForGrandReward();
            }
            // Set whenever this reset paid anything, even when the track did not restart.
            b_isShowUnlockedPopUp = true;
            if (DailyQuestUIHandler.Instance)
            {
                DailyQuestUIHandler.Instance.SetNotificationVisibility(false);
                DailyQuestUIHandler.Instance.ShowUnclaimedQuestUI();
            }
        }
    }


    /// <summary>
    /// Rebuilds the quest list. The selectors run in slot order because each one appends its slot
    /// only when the list length equals that slot's index; running them out of order would read a
    /// missing index and throw.
    /// </summary>
    void AssignQuestBasedOnServerData()
    {
        if (list_DailyQuest == null)
        {
            list_DailyQuest = new List<DailyQuest>();
        }

        // After clearing, each selector below appends a new DailyQuest rather than reusing an old
        // one.
        if (list_DailyQuest.Count > 0)
        {
            list_DailyQuest.Clear();
        }

        // The item dictionaries must be filled before any selector runs, because the selectors
        // read them by city key.
        CollectAllUnlockedDishesBasedOnCity();
        SelectCookTypeQuestFromServerData();
        SelectServeTypeQuestFromServerData();
        SelectCustomerMoodTypeQuestFromServerData();
        SelectActivityTypeFromServer();                 //Always Check Activity Type in Last Only Because Burn Type Execute Some Logic
        // Saves the new list. The UI is refreshed only when quests are enabled and the daily-quest
        // page is currently showing.
        SerlizeDataAndSaveInPlayerPref();

        if (isDailyQuestEnabled == 1 && DailyQuestUIHandler.Instance)
        {
            if (DailyQuestUIHandler.Instance.isUIActive)
            {
                if (DailyQuestUIHandler.Instance.mCurrentPage == DailyQuestUIHandler.eQuestPage.DailyQuest)
                {
                    DailyQuestUIHandler.Instance.EnableQuestUI();
                }
            }
        }
    }
    /// <summary>
    /// Fills slot 0 with a cook quest. It tries the server's cook entries in order and keeps the
    /// first whose selector accepts an item. The chosen entry's data then sets the title, target
    /// and reward.
    /// </summary>
    void SelectCookTypeQuestFromServerData()
    {
        int _index = 0;

        // A persistent counter advanced by one on every call. The modulo keeps _index inside the
        // cook list, so a counter of 7 with 3 entries gives 1. An empty cook list makes the modulo
        // throw.
        int _autoItrate = PlayerPrefs.GetInt("CookTypeQuestNo", 0);
        _index = _autoItrate % DailyQuestServerHandler.Instance.lis_CookTypeDatas.Count;
        _autoItrate = _autoItrate + 1;
        PlayerPrefs.SetInt("CookTypeQuestNo", _autoItrate);
        setPlayerPrefInDictionary("CookTypeQuestNo", e_DailyQuest_PlayerPrefType.intVal);


        DailyQuestServerData _questForService = null;
        bool _isAnyDataAvaliable = false;
        //for 0 Index
        DailyQuest _questToFiltered = null;

        // The cook slot is index 0. An empty list gets a new quest; otherwise the existing first
        // quest is refilled.
        if (list_DailyQuest.Count == 0)
        {
            _questToFiltered = new DailyQuest();
            list_DailyQuest.Add(_questToFiltered);
        }
        else
        {
            _questToFiltered = list_DailyQuest[0];
        }


        // Retries whole passes until some entry is accepted. Selectors reject an item whose new
        // repeat count exceeds PickLogicChange_Cook, unless that count is 1, so each failed pass
        // raises the counter by one. Example: the best item's new count is 3 and the counter is 1,
        // so passes fail at 1 and 2 and succeed at 3.
        while (_questForService == null)
        {
            foreach (DailyQuestServerData _quest in DailyQuestServerHandler.Instance.lis_CookTypeDatas)
            {
                _isAnyDataAvaliable = false;
                // Selectors write ingredient, product and side fields before their final accept
                // test. The slot is therefore reset before each try, to discard what a rejected
                // entry left behind.
                _questToFiltered.ResetDailyQuestData();

                switch (_quest.mActivityType)
                {
                    case e_Quest_Activity_Type.MainDish:
                        _isAnyDataAvaliable = SelectMainDishBasedOnQuestType(_questToFiltered, _quest.mQuestType);
                        break;
                    case e_Quest_Activity_Type.MainDishWithSides:
                        _isAnyDataAvaliable = SelectMainDishWithSidesBasedOnQuestType(_questToFiltered, _quest.mQuestType);
                        break;
                    case e_Quest_Activity_Type.Appetizer:
                        _isAnyDataAvaliable = SelectAppetizersBasedOnQuestType(_questToFiltered, _quest.mQuestType);
                        break;
                    case e_Quest_Activity_Type.AppetizerWithSides:
                        _isAnyDataAvaliable = SelectAppetizersWithSidesBasedOnQuestType(_questToFiltered, _quest.mQuestType);
                        break;
                }

                if (_isAnyDataAvaliable)
                {
                    _questForService = _quest;
                    break;
                }
            }
            if (_questForService == null)
            {
                PlayerPrefs.SetInt("PickLogicChange_" + e_Quest_Type.Cook.ToString(), PlayerPrefs.GetInt("PickLogicChange_" + e_Quest_Type.Cook.ToString()) + 1);
                setPlayerPrefInDictionary("PickLogicChange_" + e_Quest_Type.Cook.ToString(), e_DailyQuest_PlayerPrefType.intVal);
            }
        }

        // Quest IDs are the slot position plus one. The cook slot has no customer-mood activity.
        _questToFiltered.m_iQuestID = 1;
        _questToFiltered.mCustomerMoodActivity = e_Quest_Activity_Type.none;
        _questToFiltered.mQuestType = e_Quest_Type.Cook;
        SetQuestQueueData(_questToFiltered, _questForService);
    }

    /// <summary>
    /// Copies a server entry onto a filled slot. The selector has already set m_iQuestRepeatCount,
    /// a 1-based tier that picks both the target count and the reward from the latest city's row of
    /// the reward table. Only one of coins or gems is set; the other stays 0.
    /// </summary>
    void SetQuestQueueData(DailyQuest mQue, DailyQuestServerData _data)
    {
        mQue.mActivityType = _data.mActivityType;
        mQue.m_strTitleKey = _data.str_Title;
        mQue.m_strDescriptionKey = _data.str_Description;
        mQue.m_bIsClaimed = false;
        mQue.m_bIsCompleted = false;
        mQue.m_cityID = iLatestCityForQuest;

        mQue.m_bIsCoinReward = _data.isCoinReward;
        mQue.m_iCoinRewards = 0;
        mQue.m_iGemRewards = 0;

        // Counts above the number of tiers wrap instead of clamping. A count of 5 with 3 tiers
        // becomes RepeatQuestNo(5, 3) = 2, so tier index 1 is used.
        if (mQue.m_iQuestRepeatCount > _data.arr_iTargetCount.Length)
        {
            mQue.m_iQuestRepeatCount = RepeatQuestNo(mQue.m_iQuestRepeatCount, _data.arr_iTargetCount.Length);
        }

        if (mQue.m_bIsCoinReward)
        {
            // Reward rows are indexed by iLatestCityForQuest, so it must not be -1 here.
            // setLatestUnlockedCity calls the selectors only when it is above -1.
            mQue.m_iCoinRewards = _data.arr_iRewardValues[iLatestCityForQuest][mQue.m_iQuestRepeatCount - 1];
        }
        else
        {
            mQue.m_iGemRewards = _data.arr_iRewardValues[iLatestCityForQuest][mQue.m_iQuestRepeatCount - 1];
        }

        mQue.m_iTarget = _data.arr_iTargetCount[mQue.m_iQuestRepeatCount - 1];
    }

    /// <summary>
    /// Maps a positive count onto 1..maxCount cyclically: 6 with a max of 3 gives 3, and 7 gives 1.
    /// A zero maxCount makes the modulo throw.
    /// </summary>
    int RepeatQuestNo(int no, int maxCount)
    {
        int result = no % maxCount;
        if (result == 0)
        {
            return maxCount;
        }
        return result;
    }
    /// <summary>
    /// Fills slot 1 with a serve quest in the same way as the cook slot, with beverages,
    /// merchandise and special items added to the possible activities. It expects slot 0 to exist
    /// already.
    /// </summary>
    void SelectServeTypeQuestFromServerData()
    {
        DailyQuestServerData _questForService = null;
        bool _isAnyDataAvaliable = false;

        //for 1 Index
        DailyQuest _questToFiltered = null;

        // Appended only when exactly one slot exists; otherwise the existing second quest is
        // refilled.
        if (list_DailyQuest.Count == 1)
        {
            _questToFiltered = new DailyQuest();
            list_DailyQuest.Add(_questToFiltered);
        }
        else
        {
            _questToFiltered = list_DailyQuest[1];
        }


        // Same retry scheme as the cook slot, but failed passes raise PickLogicChange_Serve, so
        // cook and serve loosen independently.
        while (_questForService == null)
        {
            foreach (DailyQuestServerData _quest in DailyQuestServerHandler.Instance.lis_ServeTypeDatas)
            {
                _isAnyDataAvaliable = false;
                _questToFiltered.ResetDailyQuestData();

                switch (_quest.mActivityType)
                {
                    case e_Quest_Activity_Type.MainDish:
                        _isAnyDataAvaliable = SelectMainDishBasedOnQuestType(_questToFiltered, _quest.mQuestType);
                        break;
                    case e_Quest_Activity_Type.MainDishWithSides:
                        _isAnyDataAvaliable = SelectMainDishWithSidesBasedOnQuestType(_questToFiltered, _quest.mQuestType);
                        break;
                    case e_Quest_Activity_Type.Appetizer:
                        _isAnyDataAvaliable = SelectAppetizersBasedOnQuestType(_questToFiltered, _quest.mQuestType);
                        break;
                    case e_Quest_Activity_Type.AppetizerWithSides:
                        _isAnyDataAvaliable = SelectAppetizersWithSidesBasedOnQuestType(_questToFiltered, _quest.mQuestType);
                        break;


                    case e_Quest_Activity_Type.Beverages:
                        _isAnyDataAvaliable = SelectBeveragesBasedOnQuestType(_questToFiltered, _quest.mQuestType);
                        break;
                    case e_Quest_Activity_Type.Merchandise:
                        _isAnyDataAvaliable = SelectMerchandiseItemsBasedOnQuestType(_questToFiltered, _quest.mQuestType);
                        break;
                    case e_Quest_Activity_Type.specialItems:
                        _isAnyDataAvaliable = SelectSpecialItemBasedOnQuestType(_questToFiltered, _quest.mQuestType);
                        break;
                }

                if (_isAnyDataAvaliable)
                {
                    _questForService = _quest;
                    break;
                }
            }
            if (_questForService == null)
            {
                PlayerPrefs.SetInt("PickLogicChange_" + e_Quest_Type.Serve.ToString(), PlayerPrefs.GetInt("PickLogicChange_" + e_Quest_Type.Serve.ToString()) + 1);
                setPlayerPrefInDictionary("PickLogicChange_" + e_Quest_Type.Serve.ToString(), e_DailyQuest_PlayerPrefType.intVal);
            }
        }

        _questToFiltered.m_iQuestID = 2;
        _questToFiltered.mQuestType = e_Quest_Type.Serve;
        _questToFiltered.mCustomerMoodActivity = e_Quest_Activity_Type.none;
        SetQuestQueueData(_questToFiltered, _questForService);
    }
    /// <summary>
    /// Fills slot 2 with a customer-mood quest. Entries with plain happy or angry activities are
    /// accepted at once by SelectCustomerMoodTypeQuest. Other entries depend on an item selector
    /// chosen by the entry's mood activity.
    /// </summary>
    void SelectCustomerMoodTypeQuestFromServerData()
    {
        DailyQuestServerData _questForService = null;
        bool _isAnyDataAvaliable = false;

        //for 2 Index
        DailyQuest _questToFiltered = null;

        if (list_DailyQuest.Count == 2)
        {
            _questToFiltered = new DailyQuest();
            list_DailyQuest.Add(_questToFiltered);
        }
        else
        {
            _questToFiltered = list_DailyQuest[2];
        }

        // Same retry scheme; failed passes raise PickLogicChange_CustomerMood.
        while (_questForService == null)
        {
            foreach (DailyQuestServerData _quest in DailyQuestServerHandler.Instance.lis_CustomerMoodTypeDatas)
            {
                _questToFiltered.ResetDailyQuestData();

                // Passing the entry's activity lets the item selectors build repeat-count keys
                // that differ from the cook and serve keys for the same item.
                _isAnyDataAvaliable = SelectCustomerMoodTypeQuest(_questToFiltered, _quest.mQuestType, _quest.mActivityType, _quest.mCustomerMoodActivityType);
                if (_isAnyDataAvaliable)
                {
                    _questForService = _quest;
                    break;
                }
            }
            if (_questForService == null)
            {
                PlayerPrefs.SetInt("PickLogicChange_" + e_Quest_Type.CustomerMood.ToString(), PlayerPrefs.GetInt("PickLogicChange_" + e_Quest_Type.CustomerMood.ToString()) + 1);
                setPlayerPrefInDictionary("PickLogicChange_" + e_Quest_Type.CustomerMood.ToString(), e_DailyQuest_PlayerPrefType.intVal);
            }
        }

        _questToFiltered.m_iQuestID = 3;
        // Unlike the cook and serve slots, this slot stores the entry's mood activity.
        _questToFiltered.mCustomerMoodActivity = _questForService.mCustomerMoodActivityType;
        _questToFiltered.mQuestType = e_Quest_Type.CustomerMood;
        SetQuestQueueData(_questToFiltered, _questForService);
    }

    /// <summary>
    /// Fills slot 3, pads the list to six and fills slots 4 and 5 with activity quests. Activity
    /// entry 0 is used for completing a level in the previous city. Rotating picks use entries 1
    /// and up, tracked by the persistent ActivityTypeQuestNo counter.
    /// </summary>
    void SelectActivityTypeFromServer()
    {
        DailyQuest _mQue = null;

        if (list_DailyQuest.Count == 3)
        {
            _mQue = new DailyQuest();
            list_DailyQuest.Add(_mQue);
        }
        else
        {
            _mQue = list_DailyQuest[3];
        }

        DailyQuestServerData _mActivityData = null;
        bool _isAnyActivityAvaliable = false;

        bool _isCityLevelToCompleteFound = false;
        // Writes a level target and city onto slot 3 as a side effect, even when it returns false.
        // The false path below overwrites the target.
        _isCityLevelToCompleteFound = getPreviousCityLevelToComplete(_mQue);

        // Level-completion path: the target and city stay as getPreviousCityLevelToComplete set
        // them, and only the repeat tier and the reward are filled here.
        if (_isCityLevelToCompleteFound)
        {
            _mActivityData = DailyQuestServerHandler.Instance.lis_ActivityTypeDatas[0];//For NEW USER
            // The selector's return value is ignored on this path. It supplies the repeat tier
            // through m_iQuestRepeatCount.
            SelectActivityBasedOnQuest(_mQue, _mActivityData.mActivityType);
            _mQue.m_bIsCoinReward = _mActivityData.isCoinReward;
            _mQue.m_iCoinRewards = 0;
            _mQue.m_iGemRewards = 0;

            // Here counts above the number of tiers are clamped to the last tier rather than
            // wrapped, so a count of 5 with 3 tiers becomes 3.
            if (_mQue.m_iQuestRepeatCount > _mActivityData.arr_iTargetCount.Length)
            {
                _mQue.m_iQuestRepeatCount = _mActivityData.arr_iTargetCount.Length;
            }

            if (_mQue.m_bIsCoinReward)
            {
                // The reward row comes from the quest's city, which is the city whose level must
                // be completed, not necessarily the latest city.
                _mQue.m_iCoinRewards = _mActivityData.arr_iRewardValues[_mQue.m_cityID][_mQue.m_iQuestRepeatCount - 1];
            }
            else
            {
                _mQue.m_iGemRewards = _mActivityData.arr_iRewardValues[_mQue.m_cityID][_mQue.m_iQuestRepeatCount - 1];
            }

        }

        if (!_isCityLevelToCompleteFound)
        {
            // The default of 1 keeps entry 0 out of rotation. The wrap after this block keeps the
            // stored counter below the entry count for later calls.
            int _autoItrate = PlayerPrefs.GetInt("ActivityTypeQuestNo", 1);
            if (_autoItrate == 0)        //Activity 0 --> Specific Level Full Complete is already entered in Quest From Previous City
            {
                _autoItrate++;
            }
            _mActivityData = DailyQuestServerHandler.Instance.lis_ActivityTypeDatas[_autoItrate];
            // No retry on this path: whatever the selector returns, slot 3 takes this entry.
            SelectActivityBasedOnQuest(_mQue, _mActivityData.mActivityType);

            _autoItrate++;
            PlayerPrefs.SetInt("ActivityTypeQuestNo", _autoItrate);
            setPlayerPrefInDictionary("ActivityTypeQuestNo", e_DailyQuest_PlayerPrefType.intVal);

            // A city still at -1 falls back to the latest city. tempCity below additionally maps a
            // remaining -1 to 0, so the reward row index is valid.
            if (_mQue.m_cityID == -1)
            {
                _mQue.m_cityID = iLatestCityForQuest;
            }
            _mQue.m_bIsCoinReward = _mActivityData.isCoinReward;
            _mQue.m_iCoinRewards = 0;
            _mQue.m_iGemRewards = 0;

            if (_mQue.m_iQuestRepeatCount > _mActivityData.arr_iTargetCount.Length)
            {
                _mQue.m_iQuestRepeatCount = _mActivityData.arr_iTargetCount.Length;
            }
            var tempCity = _mQue.m_cityID;
            if (tempCity == -1)
            {
                tempCity = 0;
            }

            if (_mQue.m_bIsCoinReward)
            {
                _mQue.m_iCoinRewards = _mActivityData.arr_iRewardValues[tempCity][_mQue.m_iQuestRepeatCount - 1];
            }
            else
            {
                _mQue.m_iGemRewards = _mActivityData.arr_iRewardValues[tempCity][_mQue.m_iQuestRepeatCount - 1];
            }

            _mQue.m_iTarget = _mActivityData.arr_iTargetCount[_mQue.m_iQuestRepeatCount - 1];
        }


        _mQue.m_iQuestID = 4;
        _mQue.mQuestType = e_Quest_Type.Activity;
        _mQue.m_strTitleKey = _mActivityData.str_Title;
        _mQue.m_strDescriptionKey = _mActivityData.str_Description;
        _mQue.mActivityType = _mActivityData.mActivityType;
        _mQue.m_bIsClaimed = false;
        _mQue.m_bIsCompleted = false;


        // Re-reads the counter just advanced and wraps it to 1 once it reaches the entry count, so
        // the first lookup in the loop below stays in range.
        int _autoItrate2 = PlayerPrefs.GetInt("ActivityTypeQuestNo", 1);
        if (_autoItrate2 >= DailyQuestServerHandler.Instance.lis_ActivityTypeDatas.Count)
        {
            PlayerPrefs.SetInt("ActivityTypeQuestNo", 1);
            _autoItrate2 = PlayerPrefs.GetInt("ActivityTypeQuestNo", 1);
        }

        // Pads the list to six slots. With four slots filled, this adds two blank quests whose IDs
        // come out as 5 and 6, because each ID is the list length after adding.
        if (list_DailyQuest.Count < 6)
        {
            for (int i = list_DailyQuest.Count; i < 6; i++)
            {
                DailyQuest mQuest = new DailyQuest();
                list_DailyQuest.Add(mQuest);
                mQuest.m_iQuestID = list_DailyQuest.Count;
            }
        }
        _mQue = null;

        // i = 0 fills the second-to-last slot and i = 1 the last. Each attempt consumes one entry
        // of the rotation whether or not it succeeds, and the counter wraps back to 1, skipping
        // entry 0. Example: with 5 entries and a counter of 4, entry 4 is used and 1 is stored.
        for (int i = 0; i < 2; i++)
        {
            do
            {
                _mQue = list_DailyQuest[list_DailyQuest.Count - (2 - i)];

                _autoItrate2 = PlayerPrefs.GetInt("ActivityTypeQuestNo", 1);
                _mActivityData = DailyQuestServerHandler.Instance.lis_ActivityTypeDatas[_autoItrate2];
                // The do-while repeats only when the selector rejects the activity, which happens
                // for burn quests with no burnable item; other activity types return true.
                _isAnyActivityAvaliable = SelectActivityBasedOnQuest(_mQue, _mActivityData.mActivityType);

                _autoItrate2++;
                if (_autoItrate2 >= DailyQuestServerHandler.Instance.lis_ActivityTypeDatas.Count)
                {
                    _autoItrate2 = 1;
                }
                PlayerPrefs.SetInt("ActivityTypeQuestNo", _autoItrate2);
                setPlayerPrefInDictionary("ActivityTypeQuestNo", e_DailyQuest_PlayerPrefType.intVal);
            }
            while (!_isAnyActivityAvaliable);

            // These fields are set after the loop, from the entry that was finally accepted.
            _mQue.mActivityType = _mActivityData.mActivityType;
            _mQue.mQuestType = e_Quest_Type.Activity;
            _mQue.m_bIsClaimed = false;
            _mQue.m_bIsCompleted = false;
            _mQue.m_bIsCoinReward = _mActivityData.isCoinReward;

            _mQue.m_strTitleKey = _mActivityData.str_Title;
            _mQue.m_strDescriptionKey = _mActivityData.str_Description;
            _mQue.m_iCoinRewards = 0;
            _mQue.m_iGemRewards = 0;
            // As in slot 3, a -1 city falls back to the latest city and then to 0 for the reward
            // row.
            if (_mQue.m_cityID == -1)
            {
                _mQue.m_cityID = iLatestCityForQuest;
            }
            var tempCity = _mQue.m_cityID;
            if (tempCity == -1)
            {
                tempCity = 0;
            }

            // Clamped rather than wrapped, as in slot 3.
            if (_mQue.m_iQuestRepeatCount > _mActivityData.arr_iTargetCount.Length)
            {
                _mQue.m_iQuestRepeatCount = _mActivityData.arr_iTargetCount.Length;
            }

            if (_mQue.m_bIsCoinReward)
            {
                _mQue.m_iCoinRewards = _mActivityData.arr_iRewardValues[tempCity][_mQue.m_iQuestRepeatCount - 1];
            }
            else
            {
                _mQue.m_iGemRewards = _mActivityData.arr_iRewardValues[tempCity][_mQue.m_iQuestRepeatCount - 1];
            }

            // The target is the tier's count from server data, whereas slot 3's level-completion
            // path keeps a level number.
            _mQue.m_iTarget = _mActivityData.arr_iTargetCount[_mQue.m_iQuestRepeatCount - 1];

        }



    }


    /// <summary>
    /// Finds the next level to complete in the previous city and writes it, with the city, onto the
    /// quest as the target. Returns true only when the level is below the city's level total and is
    /// 7 or higher; for city 14 it must also be below 30.
    /// </summary>
    bool getPreviousCityLevelToComplete(DailyQuest mQue)
    {
        // On the first cycle there is no previous city yet, so the latest city stands in.
        if (iPreviousCityForQuest == -1)
        {
            iPreviousCityForQuest = iLatestCityForQuest;
        }

        // getLevelNoForCity counts played levels starting from -1, so adding 2 gives count + 1.
        // With 9 played levels it returns 8 and the target is 10.
        int _newLevelTocomplete = getLevelNoForCity(iPreviousCityForQuest) + 2;//For Level 0 and Level 1 complted in special city
        int _cityId = iPreviousCityForQuest;

        // While the played count is within the previous city's total, that city is used. Otherwise
        // the loop below switches to the first unlocked city whose level total exceeds that count,
        // provided the count is at least 7. The target stays count + 2.
        if (getLevelNoForCity(iPreviousCityForQuest) <= Global.totalLevelsPerCity[iPreviousCityForQuest])
        {
            _newLevelTocomplete = getLevelNoForCity(iPreviousCityForQuest) + 2;
        }
        else
        {
            for (int i = 0; i < Global.citiesUnlocked.Length; i++)
            {
                if (i > Global.totalCitiesImplemented)
                {
                    break;
                }

                if (!Global.citiesUnlocked[i])
                {
                    continue;
                }

                if (getLevelNoForCity(iPreviousCityForQuest) >= 7 && getLevelNoForCity(iPreviousCityForQuest) < Global.totalLevelsPerCity[i])
                {
                    _newLevelTocomplete = getLevelNoForCity(iPreviousCityForQuest) + 2;
                    _cityId = i;
                    break;
                }
            }
        }

        mQue.m_iTarget = _newLevelTocomplete;
        mQue.m_cityID = _cityId;


        // Example: target 10 in a city of 20 levels passes, target 6 fails the minimum of 7, and
        // city 14 with target 30 fails its cap.
        if (_newLevelTocomplete < Global.totalLevelsPerCity[_cityId] && !((_cityId == 14 && _newLevelTocomplete >= 30) || _newLevelTocomplete < 7))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Counts levels with stars in a city, starting from -1, so no starred level gives -1 and one
    /// gives 0. The first flat index is cityID times that city's level total; city 2 with 20 levels
    /// starts at index 40.
    /// </summary>
    int getLevelNoForCity(int cityID)
    {
        int _levelStarted = -1;
        int _zeroLevelID = (cityID) * Global.totalLevelsPerCity[cityID];

        // City 14 scans a fixed 30 levels and counts only three-star levels. Every other city
        // scans its full level total and counts any level with one to three stars.
        if (cityID == 14)
        {
            for (int iCounter = _zeroLevelID; iCounter < _zeroLevelID + 30; ++iCounter)
            {
                int _starsAchieved = Global.starsAchievedPerLevel[iCounter];
                if (_starsAchieved == 3)
                {
                    _levelStarted++;
                }
            }
        }
        else
        {
            for (int iCounter = _zeroLevelID; iCounter < _zeroLevelID + Global.totalLevelsPerCity[cityID]; ++iCounter)
            {
                int _starsAchieved = Global.starsAchievedPerLevel[iCounter];
                if (_starsAchieved == 3)
                {
                    _levelStarted++;
                }
                else if (_starsAchieved == 2)
                {
                    _levelStarted++;
                }
                else if (_starsAchieved == 1)
                {
                    _levelStarted++;
                }
            }
        }
        return _levelStarted;
    }

    /// <summary>
    /// Counts a claim: the overall count rises but is held at the final milestone value, the daily
    /// count rises, the list is saved and onboarding may be shown. It does not pay or mark the
    /// quest; ClaimRewardforQuest does that.
    /// </summary>
    public void ClaimQuest(DailyQuest _quest)
    {
        iTotalQuestClaimedOverAll += 1;
        if (iTotalQuestClaimedOverAll > arr_iTopBarClaimProgressValues[4])
        {
            iTotalQuestClaimedOverAll = arr_iTopBarClaimProgressValues[4];
        }

        iTotalQuestClaimedPerDay += 1;

        SerlizeDataAndSaveInPlayerPref();

        // Onboarding is shown at the first milestone if that onboarding has not happened. The
        // final-milestone onboarding is considered only when the first check fails.
        if (!Global.isDailyQuestClaimProgressReward &&
           iTotalQuestClaimedOverAll >= arr_iTopBarClaimProgressValues[0])
        {
            Global.showOnBoardingForDailyQuest = true;
            DailyQuestUIHandler.Instance.ShowOnBoardingForDailyQuest();
        }
        else if (!Global.isDailyQuestClaimOnGrandReward && iTotalQuestClaimedOverAll >= arr_iTopBarClaimProgressValues[4])
        {
            Global.showOnBoardingForDailyQuest = true;
            DailyQuestUIHandler.Instance.ShowOnBoardingForDailyQuest();
        }

    }

    /// <summary>
    /// Pays a quest: marks it claimed and adds both reward fields, one of which SetQuestQueueData
    /// left at 0, then refreshes the treasury and saves.
    /// </summary>
    void ClaimRewardforQuest(DailyQuest _quest)
    {
        _quest.m_bIsClaimed = true;
        GameManager.TC = GameManager.TC + _quest.m_iCoinRewards;
        GameManager.TG = GameManager.TG + _quest.m_iGemRewards;

        MainMenuState.instance.UpdateTreasury();
        SerlizeDataAndSaveInPlayerPref();
    }

    /// <summary>
    /// Runs for the life of this object, once per real-time second. It resets the quests when the
    /// reset time has passed, then pushes the reset countdown and the grand-reward countdown to the
    /// UI when the UI exists.
    /// </summary>
    IEnumerator CheckForResettingQuestData()
    {

        string _remainingTime = string.Empty;
        while (true)
        {

            // The difference is taken before any reset. On the tick that resets, the displayed
            // countdown is therefore the old, non-positive span, and the next tick shows the new
            // one.
            differenceInTime = time_QuestResetTimer - SessionHandler.instance.currentTimeFromServer;
            if (differenceInTime.TotalSeconds <= 0)
            {
                ResetQuestData();
            }

            if (DailyQuestUIHandler.Instance)
            {
                // Only hours, minutes and seconds are shown, so a span of a day or more would lose
                // its days; the seven-minute cycle stays well under that.
                _remainingTime = string.Format(
                    "{0}:{1}:{2}", //" hh:mm:ss ",
                    differenceInTime.Hours.ToString("00"),
                    differenceInTime.Minutes.ToString("00"),
                    differenceInTime.Seconds.ToString("00"));

                DailyQuestUIHandler.Instance.UpdateRefreshTimer(_remainingTime);
            }

            // Parsing the grand-reward time throws on an empty or malformed string. The catch
            // swallows it, leaving the grand timer and its UI unchanged for that tick.
            try
            {

                // Fills an empty reset string with the device's local time rather than server
                // time; time_QuestResetTimer is not reparsed here.
                if (string.IsNullOrEmpty(str_QuestResetTimer))
                {
                    str_QuestResetTimer = DateTime.Now.ToString();//added for safety purpose
                }

                differenceInGrandRewardTimer = System.DateTime.Parse(str_QuestGrandRewardTimer) - SessionHandler.instance.currentTimeFromServer;

                // Clamping to zero makes the UI show 00d:00h:00m:00s and makes the reset payout
                // choose the second-to-last reward entry.
                if (Instance.differenceInGrandRewardTimer.TotalMilliseconds <= 0)
                {
                    differenceInGrandRewardTimer = System.TimeSpan.Zero;
                }

                if (DailyQuestUIHandler.Instance)
                {

                    _remainingTime = string.Format(
                        "{0}d:{1}h:{2}m:{3}s",//" dd:hh:mm:ss ",
                        differenceInGrandRewardTimer.Days.ToString("00"),
                        differenceInGrandRewardTimer.Hours.ToString("00"),
                        differenceInGrandRewardTimer.Minutes.ToString("00"),
                        differenceInGrandRewardTimer.Seconds.ToString("00"));

                    DailyQuestUIHandler.Instance.UpdateGrandRewardTimer(_remainingTime);
                }
            }
            catch (Exception)
            {

            }

            // WaitForSecondsRealtime keeps the loop ticking while Time.timeScale is 0.
            yield return new WaitForSecondsRealtime(1);
        }

    }

    /// <summary>
    /// Mirrors one PlayerPrefs key into _playerPrefValues by reading back the value just written,
    /// in the form its type tag names, as a string. It replaces any existing entry and then starts
    /// a save, so every mirrored write starts its own save coroutine.
    /// </summary>
    public void setPlayerPrefInDictionary(string key, e_DailyQuest_PlayerPrefType type)
    {
        if (_playerPrefValues == null)
        {
            _playerPrefValues = new Dictionary<string, DailyQuestPlayerPrefData>();
        }

        DailyQuestPlayerPrefData _data = new DailyQuestPlayerPrefData();
        _data.mType = type;
        switch (type)
        {
            case e_DailyQuest_PlayerPrefType.intVal:
                _data.str_SavedValue = PlayerPrefs.GetInt(key).ToString();
                break;
            case e_DailyQuest_PlayerPrefType.StringVal:
                _data.str_SavedValue = PlayerPrefs.GetString(key);
                break;
            case e_DailyQuest_PlayerPrefType.BoolVal:
                _data.str_SavedValue = PlayerPrefsX.GetBool(key).ToString();
                break;
            case e_DailyQuest_PlayerPrefType.floatVal:
                _data.str_SavedValue = PlayerPrefs.GetFloat(key).ToString();
                break;
        }

        // Replace-or-add keeps one entry per key, holding the latest value.
        if (_playerPrefValues.ContainsKey(key))
        {
            _playerPrefValues[key] = _data;
        }
        else
        {
            _playerPrefValues.Add(key, _data);
        }
        SerlizeDataAndSaveInPlayerPref();
    }

    /// <summary>
    /// Hands the current quest list to DailyQuestServerHandler's save coroutine. The coroutine runs
    /// on this object, so it stops if this object's GameObject is deactivated or destroyed.
    /// </summary>
    void SerlizeDataAndSaveInPlayerPref()
    {
        StartCoroutine(DailyQuestServerHandler.Instance.SaveDailyQuestData(list_DailyQuest));
    }

    /// <summary>
    /// Loading entry point. It polls ReadDailyQuestData once per frame until it returns true,
    /// replaces the static list with the loaded quests, then calls SetQuestDataOnGameStart by name
    /// 0.1 seconds later.
    /// </summary>
    public IEnumerator DeserlizeDailyQuestDataFromPlayerpref()
    {
        yield return new WaitUntil(() => DailyQuestServerHandler.Instance.ReadDailyQuestData());
        list_DailyQuest = DailyQuestServerHandler.Instance._quest;
        Invoke("SetQuestDataOnGameStart", 0.1f);
    }
    /// <summary>
    /// Picks cities and, when one qualifies, rebuilds all quests.
    /// </summary>
    void QuestPickLogic()
    {
        setLatestUnlockedCity();
    }

    /// <summary>
    /// Walks unlocked cities in index order. Each city whose latest unlocked level is between 7 and
    /// 100 moves the current latest city into previous and becomes latest. Example: if cities 0, 2
    /// and 3 qualify, previous ends as 2 and latest as 3. If only city 0 qualifies on a later
    /// cycle, both end as 0.
    /// </summary>
    void setLatestUnlockedCity()
    {
        int _minValueForUnlockedCheck = 100;

        for (int i = 0; i < Global.citiesUnlocked.Length; i++)
        {
            if (i > Global.totalCitiesImplemented)
            {
                break;
            }

            if (!Global.citiesUnlocked[i])
            {
                continue;
            }

            if (Global.latestLevelUnlocked[i] <= _minValueForUnlockedCheck && Global.latestLevelUnlocked[i] >= 7)
            {
                Debug.LogError("Latest Level Unlocked:::" + Global.latestLevelUnlocked[i] + ":::::CITY ID ::" + i);
                iPreviousCityForQuest = iLatestCityForQuest;
                iLatestCityForQuest = i;
                b_IsPreviousCityAvalaible = true;
            }
        }

        // The static indices survive between cycles, so once any city has qualified, this branch
        // keeps rebuilding even if none qualifies later. While latest is -1 the list is not
        // rebuilt.
        if (iLatestCityForQuest > -1)
        {
            AssignQuestBasedOnServerData();
        }
        else
        {
            Debug.LogError(" QUEST SYSTEM DISABLED");
        }
    }

    /// <summary>
    /// Rebuilds the per-city item dictionaries for the previous and latest cities. Each unlocked
    /// item, meaning one whose unlock level is at or below the city's latest unlocked level, gets a
    /// city-local ID by subtracting a per-city offset from its raw ID. That ID decides its category
    /// and its key from the localisation helpers.
    /// </summary>
    void CollectAllUnlockedDishesBasedOnCity()
    {
        // Each outer dictionary is created once and cleared on later calls, so selectors never see
        // items from an earlier cycle.
        if (dic_MainDishes == null)
        {
            dic_MainDishes = new Dictionary<string, Dictionary<string, IngredientUpgrade>>();
        }
        else
        {
            dic_MainDishes.Clear();
        }

        if (dic_BurnDishes == null)
        {
            dic_BurnDishes = new Dictionary<string, Dictionary<string, IngredientUpgrade>>();
        }
        else
        {
            dic_BurnDishes.Clear();
        }

        if (dic_SideDishes_Main == null)
        {
            dic_SideDishes_Main = new Dictionary<string, Dictionary<string, IngredientUpgrade>>();
        }
        else
        {
            dic_SideDishes_Main.Clear();
        }

        if (dic_Beverages == null)
        {
            dic_Beverages = new Dictionary<string, Dictionary<string, object>>();
        }
        else
        {
            dic_Beverages.Clear();
        }


        if (dic_Appetizers == null)
        {
            dic_Appetizers = new Dictionary<string, Dictionary<string, object>>();
        }
        else
        {
            dic_Appetizers.Clear();
        }

        if (dic_SideDishes_Appetizers == null)
        {
            dic_SideDishes_Appetizers = new Dictionary<string, Dictionary<string, IngredientUpgrade>>();
        }
        else
        {
            dic_SideDishes_Appetizers.Clear();
        }

        if (dic_Merchandises == null)
        {
            dic_Merchandises = new Dictionary<string, Dictionary<string, ProductUpgrade>>();
        }
        else
        {
            dic_Merchandises.Clear();
        }

        if (dic_SpecialItems == null)
        {
            dic_SpecialItems = new Dictionary<string, Dictionary<string, ProductUpgrade>>();
        }
        else
        {
            dic_SpecialItems.Clear();
        }

        // Scratch dictionaries reused for each city. They are cleared at the start of each city
        // and copied into new dictionaries when stored, so clearing them does not empty stored
        // data.
        System.Collections.Generic.Dictionary<string, IngredientUpgrade> _ingredientsMainDishes = new Dictionary<string, IngredientUpgrade>();
        System.Collections.Generic.Dictionary<string, IngredientUpgrade> _ingredientsBurnDishes = new Dictionary<string, IngredientUpgrade>();
        System.Collections.Generic.Dictionary<string, IngredientUpgrade> _ingredientsSideDishes = new Dictionary<string, IngredientUpgrade>();
        System.Collections.Generic.Dictionary<string, System.Object> _productAndIngredientBeverages = new Dictionary<string, object>();
        System.Collections.Generic.Dictionary<string, System.Object> _productAndIngredientAppetizers = new Dictionary<string, object>();
        System.Collections.Generic.Dictionary<string, ProductUpgrade> _productMerchandise = new Dictionary<string, ProductUpgrade>();
        System.Collections.Generic.Dictionary<string, ProductUpgrade> _productSpecialItem = new Dictionary<string, ProductUpgrade>();
        System.Collections.Generic.Dictionary<string, IngredientUpgrade> _sidesForAppetizers = new Dictionary<string, IngredientUpgrade>();

        int _unlockedLevel = 0;
        // Holds the city-local ID: the raw ingredient or product ID minus the offset used in each
        // case.
        int _ingUpgradeId;

        for (int cityI = 0; cityI <= Global.totalCitiesImplemented; cityI++)
        {
            // Only the previous and latest cities are collected; when both are the same index, the
            // city is visited once.
            if (cityI != iPreviousCityForQuest && cityI != iLatestCityForQuest)
            {
                continue;
            }
            Debug.LogError("*********************************QUEST CITY DATA : " + cityI + "  LEVEL UNLOCKED :" + Global.latestLevelUnlocked[cityI] + "***************************");
            _ingredientsMainDishes.Clear();
            _ingredientsSideDishes.Clear();
            _productAndIngredientBeverages.Clear();
            _productAndIngredientAppetizers.Clear();
            _productMerchandise.Clear();
            _productSpecialItem.Clear();
            _sidesForAppetizers.Clear();
            _ingredientsBurnDishes.Clear();
            string _str_ProuctIngredientName = string.Empty;

            // Items whose unlock level is above this value are left out of every category.
            _unlockedLevel = Global.latestLevelUnlocked[cityI];
            switch (cityI)
            {
                // City 0 uses raw ingredient IDs with no offset. Ingredients 1 and 5 are main
                // dishes and also burn items, stored under the separate burn keys redSauce and
                // whiteSauce. Ingredients 0 and 4 are left out, and the rest are sides.
                case 0:
                    foreach (IngredientUpgrade data in UpgradeManager.ingredientUpgardePerCity[cityI].ingredientUpgrade)
                    {
                        _ingUpgradeId = data.ingredientID;
                        if (data.unlockLevel <= _unlockedLevel)
                        {
                            if (_ingUpgradeId == 1 || _ingUpgradeId == 5)
                            {
                                _str_ProuctIngredientName = getLocalisationKeyBasedOnIngredient(_ingUpgradeId, cityI);

                                _ingredientsMainDishes.Add(_str_ProuctIngredientName, data);
                                if (_ingUpgradeId == 1)
                                {
                                    _str_ProuctIngredientName = "redSauce";
                                }
                                else
                                {
                                    _str_ProuctIngredientName = "whiteSauce";
                                }

                                _ingredientsBurnDishes.Add(_str_ProuctIngredientName, data);
                            }
                            else if (_ingUpgradeId != 0 && _ingUpgradeId != 4)
                            {
                                _str_ProuctIngredientName = getLocalisationKeyBasedOnIngredient(_ingUpgradeId, cityI);
                                _ingredientsSideDishes.Add(_str_ProuctIngredientName, data);
                            }
                        }
                    }

                    // City 0 products are matched on raw IDs: 4 goes to beverages as coffee, 7 to
                    // appetizers as garlicBread and 11 to special items as cheeseCake, using the
                    // product key helper's indices 0, 1 and 5.
                    foreach (ProductUpgrade data in UpgradeManager.productUpgradePerCity[cityI].productUpgrade)
                    {
                        _ingUpgradeId = data.productID;
                        if (data.unlockLevel <= _unlockedLevel)
                        {
                            if (data.productID == 4)
                            {
                                _str_ProuctIngredientName = getLocalisationKeyBasedOnProducts(0, cityI);
                                _productAndIngredientBeverages.Add(_str_ProuctIngredientName, data);
                            }
                            if (_ingUpgradeId == 7)
                            {
                                _str_ProuctIngredientName = getLocalisationKeyBasedOnProducts(1, cityI);
                                _productAndIngredientAppetizers.Add(_str_ProuctIngredientName, data);
                            }
                            if (_ingUpgradeId == 11)
                            {
                                _str_ProuctIngredientName = getLocalisationKeyBasedOnProducts(5, cityI);
                                _productSpecialItem.Add(_str_ProuctIngredientName, data);
                            }
                        }
                    }
                    break;
                // City 1 uses ingredient offset 7, so raw ID 8 becomes 1 and is keyed as
                // squareBase/pizza. Local 0 to 2 are main dishes and burn items, 3 is left out,
                // and the rest are sides.
                case 1:
                    foreach (IngredientUpgrade data in UpgradeManager.ingredientUpgardePerCity[cityI].ingredientUpgrade)
                    {
                        _ingUpgradeId = data.ingredientID - 7;
                        if (data.unlockLevel <= _unlockedLevel)
                        {

                            _str_ProuctIngredientName = getLocalisationKeyBasedOnIngredient(_ingUpgradeId, cityI);
                            if (_ingUpgradeId == 0 || _ingUpgradeId == 1 || _ingUpgradeId == 2)
                            {
                                _ingredientsBurnDishes.Add(_str_ProuctIngredientName, data);
                                _ingredientsMainDishes.Add(_str_ProuctIngredientName, data);
                            }
                            else if (_ingUpgradeId != 3)
                            {
                                _ingredientsSideDishes.Add(_str_ProuctIngredientName, data);
                            }
                        }
                    }

                    // City 1 products use offset 23, so raw 23, 24 and 25 become a beverage, an
                    // appetizer and a special item.
                    foreach (ProductUpgrade data in UpgradeManager.productUpgradePerCity[cityI].productUpgrade)
                    {
                        _ingUpgradeId = data.productID - 23;
                        if (data.unlockLevel <= _unlockedLevel)
                        {
                            _str_ProuctIngredientName = getLocalisationKeyBasedOnProducts(_ingUpgradeId, cityI);
                            if (_ingUpgradeId == 0)
                            {
                                _productAndIngredientBeverages.Add(_str_ProuctIngredientName, data);
                            }
                            if (_ingUpgradeId == 1)
                            {
                                _productAndIngredientAppetizers.Add(_str_ProuctIngredientName, data);
                            }
                            if (_ingUpgradeId == 2)
                            {
                                _productSpecialItem.Add(_str_ProuctIngredientName, data);
                            }
                        }
                    }
                    break;
                // City 2 uses offset 14. Local 0 to 2 are main and burn items, and every other
                // local ID is a side.
                case 2:
                    foreach (IngredientUpgrade data in UpgradeManager.ingredientUpgardePerCity[cityI].ingredientUpgrade)
                    {
                        _ingUpgradeId = data.ingredientID - 14;
                        if (data.unlockLevel <= _unlockedLevel)
                        {
                            _str_ProuctIngredientName = getLocalisationKeyBasedOnIngredient(_ingUpgradeId, cityI);
                            if (_ingUpgradeId == 0 || _ingUpgradeId == 1 || _ingUpgradeId == 2)
                            {
                                _ingredientsBurnDishes.Add(_str_ProuctIngredientName, data);
                                _ingredientsMainDishes.Add(_str_ProuctIngredientName, data);
                            }
                            else
                            {
                                _ingredientsSideDishes.Add(_str_ProuctIngredientName, data);
                            }
                        }
                    }

                    // Products use offset 63, with local 0, 1 and 2 becoming a beverage, an
                    // appetizer and a special item. The same three-way split recurs in cities 1 to
                    // 5, 11 and 14 with their own offsets.
                    foreach (ProductUpgrade data in UpgradeManager.productUpgradePerCity[cityI].productUpgrade)
                    {
                        _ingUpgradeId = data.productID - 63;
                        if (data.unlockLevel <= _unlockedLevel)
                        {
                            _str_ProuctIngredientName = getLocalisationKeyBasedOnProducts(_ingUpgradeId, cityI);
                            if (_ingUpgradeId == 0)
                            {
                                _productAndIngredientBeverages.Add(_str_ProuctIngredientName, data);
                            }
                            if (_ingUpgradeId == 1)
                            {
                                _productAndIngredientAppetizers.Add(_str_ProuctIngredientName, data);
                            }
                            if (_ingUpgradeId == 2)
                            {
                                _productSpecialItem.Add(_str_ProuctIngredientName, data);
                            }
                        }
                    }
                    break;
                // City 3 uses offset 20. Local 0 and 1 are main dishes with the burn keys
                // sqCakeBase and roundCakeBase, 2 is left out, and the rest are sides.
                case 3:
                    foreach (IngredientUpgrade data in UpgradeManager.ingredientUpgardePerCity[cityI].ingredientUpgrade)
                    {
                        _ingUpgradeId = data.ingredientID - 20;
                        if (data.unlockLevel <= _unlockedLevel)
                        {
                            _str_ProuctIngredientName = getLocalisationKeyBasedOnIngredient(_ingUpgradeId, cityI);
                            if (_ingUpgradeId == 1 || _ingUpgradeId == 0)
                            {
                                _ingredientsMainDishes.Add(_str_ProuctIngredientName, data);
                                if (_ingUpgradeId == 1)
                                {
                                    _str_ProuctIngredientName = "roundCakeBase";
                                }
                                else
                                {
                                    _str_ProuctIngredientName = "sqCakeBase";
                                }
                                _ingredientsBurnDishes.Add(_str_ProuctIngredientName, data);
                            }
                            else if (_ingUpgradeId != 2)
                            {
                                _ingredientsSideDishes.Add(_str_ProuctIngredientName, data);
                            }
                        }
                    }

                    // City 3 products use offset 130.
                    foreach (ProductUpgrade data in UpgradeManager.productUpgradePerCity[cityI].productUpgrade)
                    {
                        _ingUpgradeId = data.productID - 130;
                        if (data.unlockLevel <= _unlockedLevel)
                        {
                            _str_ProuctIngredientName = getLocalisationKeyBasedOnProducts(_ingUpgradeId, cityI);
                            if (_ingUpgradeId == 0)
                            {
                                _productAndIngredientBeverages.Add(_str_ProuctIngredientName, data);
                            }
                            if (_ingUpgradeId == 1)
                            {
                                _productAndIngredientAppetizers.Add(_str_ProuctIngredientName, data);
                            }
                            if (_ingUpgradeId == 2)
                            {
                                _productSpecialItem.Add(_str_ProuctIngredientName, data);
                            }
                        }
                    }
                    break;
                // City 4 uses offset 28. Local 0 is the only main and burn item, 5 is left out,
                // and the rest are sides. Products use offset 186.
                case 4:
                    foreach (IngredientUpgrade data in UpgradeManager.ingredientUpgardePerCity[cityI].ingredientUpgrade)
                    {
                        _ingUpgradeId = data.ingredientID - 28;
                        if (data.unlockLevel <= _unlockedLevel)
                        {
                            _str_ProuctIngredientName = getLocalisationKeyBasedOnIngredient(_ingUpgradeId, cityI);
                            if (_ingUpgradeId == 0)
                            {
                                _ingredientsMainDishes.Add(_str_ProuctIngredientName, data);
                                _ingredientsBurnDishes.Add(_str_ProuctIngredientName, data);
                            }
                            else if (_ingUpgradeId != 5)
                            {
                                _ingredientsSideDishes.Add(_str_ProuctIngredientName, data);
                            }
                        }
                    }

                    foreach (ProductUpgrade data in UpgradeManager.productUpgradePerCity[cityI].productUpgrade)
                    {
                        _ingUpgradeId = data.productID - 186;
                        if (data.unlockLevel <= _unlockedLevel)
                        {
                            _str_ProuctIngredientName = getLocalisationKeyBasedOnProducts(_ingUpgradeId, cityI);
                            if (_ingUpgradeId == 0)
                            {
                                _productAndIngredientBeverages.Add(_str_ProuctIngredientName, data);
                            }
                            if (_ingUpgradeId == 1)
                            {
                                _productAndIngredientAppetizers.Add(_str_ProuctIngredientName, data);
                            }
                            if (_ingUpgradeId == 2)
                            {
                                _productSpecialItem.Add(_str_ProuctIngredientName, data);
                            }
                        }
                    }
                    break;
                // City 5 uses offset 35, with local 0 to 2 as main and burn items. Sides here are
                // keyed by the item's ingredientName, not by the localisation key used elsewhere.
                case 5:
                    foreach (IngredientUpgrade data in UpgradeManager.ingredientUpgardePerCity[cityI].ingredientUpgrade)
                    {
                        _ingUpgradeId = data.ingredientID - 35;
                        if (data.unlockLevel <= _unlockedLevel)
                        {
                            _str_ProuctIngredientName = getLocalisationKeyBasedOnIngredient(_ingUpgradeId, cityI);
                            if (_ingUpgradeId == 0 || _ingUpgradeId == 1 || _ingUpgradeId == 2)
                            {
                                _ingredientsMainDishes.Add(_str_ProuctIngredientName, data);
                                _ingredientsBurnDishes.Add(_str_ProuctIngredientName, data);
                            }
                            else
                            {
                                _ingredientsSideDishes.Add(data.ingredientName, data);
                            }
                        }
                    }

                    // City 5 products use offset 213.
                    foreach (ProductUpgrade data in UpgradeManager.productUpgradePerCity[cityI].productUpgrade)
                    {
                        _ingUpgradeId = data.productID - 213;
                        if (data.unlockLevel <= _unlockedLevel)
                        {
                            _str_ProuctIngredientName = getLocalisationKeyBasedOnProducts(_ingUpgradeId, cityI);
                            if (_ingUpgradeId == 0)
                            {
                                _productAndIngredientBeverages.Add(_str_ProuctIngredientName, data);
                            }
                            if (_ingUpgradeId == 1)
                            {
                                _productAndIngredientAppetizers.Add(_str_ProuctIngredientName, data);
                            }
                            if (_ingUpgradeId == 2)
                            {
                                _productSpecialItem.Add(_str_ProuctIngredientName, data);
                            }
                        }
                    }
                    break;
                // City 6 uses offset 41. Local 0 is a main and burn item, 6 goes to appetizers and
                // 4 to beverages, which is why those dictionaries hold object values. Local 3, 5
                // and 7 are sides, and anything else is dropped.
                case 6:
                    foreach (IngredientUpgrade data in UpgradeManager.ingredientUpgardePerCity[cityI].ingredientUpgrade)
                    {
                        _ingUpgradeId = data.ingredientID - 41;
                        if (data.unlockLevel <= _unlockedLevel)
                        {
                            _str_ProuctIngredientName = getLocalisationKeyBasedOnIngredient(_ingUpgradeId, cityI);
                            if (_ingUpgradeId == 0)
                            {
                                _ingredientsBurnDishes.Add(_str_ProuctIngredientName, data);
                                _ingredientsMainDishes.Add(_str_ProuctIngredientName, data);
                            }
                            else if (_ingUpgradeId == 6)
                            {
                                _productAndIngredientAppetizers.Add(_str_ProuctIngredientName, data);
                            }
                            else if (_ingUpgradeId == 4)
                            {
                                _productAndIngredientBeverages.Add(_str_ProuctIngredientName, data);
                            }
                            else if (_ingUpgradeId == 3 || _ingUpgradeId == 5 || _ingUpgradeId == 7)
                            {
                                _ingredientsSideDishes.Add(_str_ProuctIngredientName, data);
                            }
                        }
                    }

                    // City 6 products use offset 240. Local 0 is a special item and 1 to 4 are
                    // merchandise; no products become beverages or appetizers here.
                    foreach (ProductUpgrade data in UpgradeManager.productUpgradePerCity[cityI].productUpgrade)
                    {
                        _ingUpgradeId = data.productID - 240;
                        if (data.unlockLevel <= _unlockedLevel)
                        {
                            _str_ProuctIngredientName = getLocalisationKeyBasedOnProducts(_ingUpgradeId, cityI);
                            if (_ingUpgradeId == 0)
                            {
                                _productSpecialItem.Add(_str_ProuctIngredientName, data);
                            }
                            if (_ingUpgradeId == 3 || _ingUpgradeId == 4 || _ingUpgradeId == 2 || _ingUpgradeId == 1)
                            {
                                _productMerchandise.Add(_str_ProuctIngredientName, data);
                            }
                        }
                    }
                    break;
                // City 7 uses offset 51. Local 0, 3 and 4 are main and burn items, and every other
                // local ID is a side.
                case 7:
                    foreach (IngredientUpgrade data in UpgradeManager.ingredientUpgardePerCity[cityI].ingredientUpgrade)
                    {
                        _ingUpgradeId = data.ingredientID - 51;
                        if (data.unlockLevel <= _unlockedLevel)
                        {
                            _str_ProuctIngredientName = getLocalisationKeyBasedOnIngredient(_ingUpgradeId, cityI);

                            if (_ingUpgradeId == 0 || _ingUpgradeId == 3 || _ingUpgradeId == 4)
                            {
                                _ingredientsMainDishes.Add(_str_ProuctIngredientName, data);
                                _ingredientsBurnDishes.Add(_str_ProuctIngredientName, data);
                            }
                            else
                            {
                                _ingredientsSideDishes.Add(_str_ProuctIngredientName, data);
                            }
                        }
                    }

                    // City 7 products are matched on raw IDs 246, 247 and 245, not on the offset
                    // value. The beverage is keyed by productName, so the key computed just before
                    // it is not used.
                    foreach (ProductUpgrade data in UpgradeManager.productUpgradePerCity[cityI].productUpgrade)
                    {
                        _ingUpgradeId = data.productID - 245;
                        if (data.unlockLevel <= _unlockedLevel)
                        {
                            _str_ProuctIngredientName = getLocalisationKeyBasedOnProducts(_ingUpgradeId, cityI);

                            if (data.productID == 246)
                            {
                                _str_ProuctIngredientName = getLocalisationKeyBasedOnProducts(2, cityI);
                                _productAndIngredientBeverages.Add(data.productName, data);
                            }
                            if (data.productID == 247)
                            {
                                _str_ProuctIngredientName = getLocalisationKeyBasedOnProducts(1, cityI);
                                _productAndIngredientAppetizers.Add(_str_ProuctIngredientName, data);
                            }
                            if (data.productID == 245)
                            {
                                _str_ProuctIngredientName = getLocalisationKeyBasedOnProducts(0, cityI);
                                _productSpecialItem.Add(_str_ProuctIngredientName, data);
                            }
                        }
                    }
                    break;
                // City 8 uses offset 57. Local 1, 5 and 6 are main dishes but not burn items, so
                // this city adds nothing to the burn dictionary. Local 0 and 8 are left out, and
                // the rest are sides.
                case 8:
                    foreach (IngredientUpgrade data in UpgradeManager.ingredientUpgardePerCity[cityI].ingredientUpgrade)
                    {
                        _ingUpgradeId = data.ingredientID - 57;
                        if (data.unlockLevel <= _unlockedLevel)
                        {
                            _str_ProuctIngredientName = getLocalisationKeyBasedOnIngredient(_ingUpgradeId, cityI);
                            if (_ingUpgradeId == 1 || _ingUpgradeId == 6 || _ingUpgradeId == 5)
                            {
                                _ingredientsMainDishes.Add(_str_ProuctIngredientName, data);
                            }
                            else if (_ingUpgradeId != 0 && _ingUpgradeId != 8)
                            {
                                _ingredientsSideDishes.Add(_str_ProuctIngredientName, data);
                            }
                        }
                    }

                    // City 8 products use offset 247; local 0 is a beverage and 3 a special item.
                    foreach (ProductUpgrade data in UpgradeManager.productUpgradePerCity[cityI].productUpgrade)
                    {
                        _ingUpgradeId = data.productID - 247;
                        if (data.unlockLevel <= _unlockedLevel)
                        {
                            _str_ProuctIngredientName = getLocalisationKeyBasedOnProducts(_ingUpgradeId, cityI);
                            if (_ingUpgradeId == 0)
                            {
                                _productAndIngredientBeverages.Add(_str_ProuctIngredientName, data);
                            }
                            if (_ingUpgradeId == 3)
                            {
                                _productSpecialItem.Add(_str_ProuctIngredientName, data);
                            }
                        }
                    }
                    break;
                // City 9 uses offset 66. Local 1, 3, 5 and 7 are main and burn items, 0 is left
                // out, and the rest are sides. Products use offset 251, with local 0 to 2 as
                // beverages and 3 as a special item.
                case 9:
                    foreach (IngredientUpgrade data in UpgradeManager.ingredientUpgardePerCity[cityI].ingredientUpgrade)
                    {
                        _ingUpgradeId = data.ingredientID - 66;
                        if (data.unlockLevel <= _unlockedLevel)
                        {
                            _str_ProuctIngredientName = getLocalisationKeyBasedOnIngredient(_ingUpgradeId, cityI);
                            if (_ingUpgradeId == 1 || _ingUpgradeId == 7 || _ingUpgradeId == 5 || _ingUpgradeId == 3)
                            {
                                _ingredientsMainDishes.Add(_str_ProuctIngredientName, data);
                                _ingredientsBurnDishes.Add(_str_ProuctIngredientName, data);
                            }
                            else if (_ingUpgradeId != 0)
                            {
                                _ingredientsSideDishes.Add(_str_ProuctIngredientName, data);
                            }
                        }
                    }

                    foreach (ProductUpgrade data in UpgradeManager.productUpgradePerCity[cityI].productUpgrade)
                    {
                        _ingUpgradeId = data.productID - 251;
                        if (data.unlockLevel <= _unlockedLevel)
                        {
                            _str_ProuctIngredientName = getLocalisationKeyBasedOnProducts(_ingUpgradeId, cityI);
                            if (_ingUpgradeId == 0 || _ingUpgradeId == 1 || _ingUpgradeId == 2)
                            {
                                _productAndIngredientBeverages.Add(_str_ProuctIngredientName, data);
                            }
                            if (_ingUpgradeId == 3)
                            {
                                _productSpecialItem.Add(_str_ProuctIngredientName, data);
                            }
                        }
                    }
                    break;
                // City 10 uses offset 76. Local 1 to 4, 6 and 7 are main dishes with no burn
                // entry, and the rest (0 and 5) are sides.
                case 10:
                    foreach (IngredientUpgrade data in UpgradeManager.ingredientUpgardePerCity[cityI].ingredientUpgrade)
                    {
                        _ingUpgradeId = data.ingredientID - 76;
                        if (data.unlockLevel <= _unlockedLevel)
                        {
                            _str_ProuctIngredientName = getLocalisationKeyBasedOnIngredient(_ingUpgradeId, cityI);
                            if (_ingUpgradeId == 1 || _ingUpgradeId == 2 || _ingUpgradeId == 3 || _ingUpgradeId == 4 || _ingUpgradeId == 6 || _ingUpgradeId == 7)
                            {
                                _ingredientsMainDishes.Add(_str_ProuctIngredientName, data);
                            }
                            else
                            {
                                _ingredientsSideDishes.Add(_str_ProuctIngredientName, data);
                            }
                        }
                    }

                    // City 10 products use offset 255. Local 3 is an appetizer, 5 a special item,
                    // and 0, 1, 2 and 4 are merchandise.
                    foreach (ProductUpgrade data in UpgradeManager.productUpgradePerCity[cityI].productUpgrade)
                    {
                        _ingUpgradeId = data.productID - 255;
                        if (data.unlockLevel <= _unlockedLevel)
                        {
                            _str_ProuctIngredientName = getLocalisationKeyBasedOnProducts(_ingUpgradeId, cityI);
                            if (_ingUpgradeId == 3)
                            {
                                _productAndIngredientAppetizers.Add(_str_ProuctIngredientName, data);
                            }
                            if (_ingUpgradeId == 5)
                            {
                                _productSpecialItem.Add(_str_ProuctIngredientName, data);
                            }
                            if (_ingUpgradeId == 1 || _ingUpgradeId == 2 || _ingUpgradeId == 4 || _ingUpgradeId == 0)
                            {
                                _productMerchandise.Add(_str_ProuctIngredientName, data);
                            }
                        }
                    }
                    break;
                // City 11 uses offset 84. Local 1 is a main and burn item, added only if its key
                // is not already present; 2 goes to appetizers, and the rest are sides. Products
                // use offset 261 with the usual three-way split.
                case 11:
                    foreach (IngredientUpgrade data in UpgradeManager.ingredientUpgardePerCity[cityI].ingredientUpgrade)
                    {
                        _ingUpgradeId = data.ingredientID - 84;
                        if (data.unlockLevel <= _unlockedLevel)
                        {
                            _str_ProuctIngredientName = getLocalisationKeyBasedOnIngredient(_ingUpgradeId, cityI);
                            if (_ingUpgradeId == 1)
                            {
                                if (!_ingredientsMainDishes.ContainsKey(_str_ProuctIngredientName))
                                {
                                    _ingredientsMainDishes.Add(_str_ProuctIngredientName, data);
                                }
                                if (!_ingredientsBurnDishes.ContainsKey(_str_ProuctIngredientName))
                                {
                                    _ingredientsBurnDishes.Add(_str_ProuctIngredientName, data);
                                }
                            }
                            else if (_ingUpgradeId == 2)
                            {
                                _productAndIngredientAppetizers.Add(_str_ProuctIngredientName, data);
                            }
                            else
                            {
                                _ingredientsSideDishes.Add(_str_ProuctIngredientName, data);
                            }
                        }
                    }

                    foreach (ProductUpgrade data in UpgradeManager.productUpgradePerCity[cityI].productUpgrade)
                    {
                        _ingUpgradeId = data.productID - 261;
                        if (data.unlockLevel <= _unlockedLevel)
                        {
                            _str_ProuctIngredientName = getLocalisationKeyBasedOnProducts(_ingUpgradeId, cityI);
                            if (_ingUpgradeId == 0)
                            {
                                _productAndIngredientBeverages.Add(_str_ProuctIngredientName, data);
                            }
                            if (_ingUpgradeId == 1)
                            {
                                _productAndIngredientAppetizers.Add(_str_ProuctIngredientName, data);
                            }
                            if (_ingUpgradeId == 2)
                            {
                                _productSpecialItem.Add(_str_ProuctIngredientName, data);
                            }
                        }
                    }
                    break;
                // City 12 uses offset 88. Local 0 and 6 are main and burn items, 2 is an
                // appetizer, and 1 and 7 are kept out of sides. Local 3 and 4 land in both the
                // sides and the appetizer-sides dictionaries, because the last check is a separate
                // if.
                case 12:
                    foreach (IngredientUpgrade data in UpgradeManager.ingredientUpgardePerCity[cityI].ingredientUpgrade)
                    {
                        _ingUpgradeId = data.ingredientID - 88;
                        if (data.unlockLevel <= _unlockedLevel)
                        {
                            _str_ProuctIngredientName = getLocalisationKeyBasedOnIngredient(_ingUpgradeId, cityI);
                            if (_ingUpgradeId == 6 || _ingUpgradeId == 0)
                            {
                                _ingredientsBurnDishes.Add(_str_ProuctIngredientName, data);
                                _ingredientsMainDishes.Add(_str_ProuctIngredientName, data);
                            }
                            else if (_ingUpgradeId == 2)
                            {
                                _productAndIngredientAppetizers.Add(_str_ProuctIngredientName, data);
                            }
                            else if (_ingUpgradeId != 7 && _ingUpgradeId != 1)
                            {
                                _ingredientsSideDishes.Add(_str_ProuctIngredientName, data);
                            }
                            if (_ingUpgradeId == 3 || _ingUpgradeId == 4)
                            {
                                _sidesForAppetizers.Add(_str_ProuctIngredientName, data);
                            }
                        }
                    }

                    // City 12 products use offset 264; local 2 is a special item, and 0 and 1 are
                    // merchandise.
                    foreach (ProductUpgrade data in UpgradeManager.productUpgradePerCity[cityI].productUpgrade)
                    {
                        _ingUpgradeId = data.productID - 264;
                        if (data.unlockLevel <= _unlockedLevel)
                        {
                            _str_ProuctIngredientName = getLocalisationKeyBasedOnProducts(_ingUpgradeId, cityI);
                            if (_ingUpgradeId == 2)
                            {
                                _productSpecialItem.Add(_str_ProuctIngredientName, data);
                            }
                            if (_ingUpgradeId == 1 || _ingUpgradeId == 0)
                            {
                                _productMerchandise.Add(_str_ProuctIngredientName, data);
                            }
                        }
                    }
                    break;
                // City 13 uses offset 97. Local 0 and 4 are main and burn items, 8 is an
                // appetizer, 7 goes only to appetizer sides, and every other local ID is a side.
                case 13:
                    foreach (IngredientUpgrade data in UpgradeManager.ingredientUpgardePerCity[cityI].ingredientUpgrade)
                    {
                        _ingUpgradeId = data.ingredientID - 97;
                        if (data.unlockLevel <= _unlockedLevel)
                        {
                            _str_ProuctIngredientName = getLocalisationKeyBasedOnIngredient(_ingUpgradeId, cityI);
                            if (_ingUpgradeId == 0 || _ingUpgradeId == 4)
                            {
                                _ingredientsMainDishes.Add(_str_ProuctIngredientName, data);
                                _ingredientsBurnDishes.Add(_str_ProuctIngredientName, data);
                            }
                            else if (_ingUpgradeId == 8)
                            {
                                _productAndIngredientAppetizers.Add(_str_ProuctIngredientName, data);
                            }
                            else if (_ingUpgradeId != 7)
                            {
                                _ingredientsSideDishes.Add(_str_ProuctIngredientName, data);
                            }
                            else if (_ingUpgradeId == 7)
                            {
                                _sidesForAppetizers.Add(_str_ProuctIngredientName, data);
                            }
                        }
                    }

                    // City 13 products use offset 267; local 0 to 3 are beverages and 5 a special
                    // item.
                    foreach (ProductUpgrade data in UpgradeManager.productUpgradePerCity[cityI].productUpgrade)
                    {
                        _ingUpgradeId = data.productID - 267;
                        if (data.unlockLevel <= _unlockedLevel)
                        {
                            _str_ProuctIngredientName = getLocalisationKeyBasedOnProducts(_ingUpgradeId, cityI);
                            if (_ingUpgradeId == 0 || _ingUpgradeId == 2 || _ingUpgradeId == 1 || _ingUpgradeId == 3)
                            {
                                _productAndIngredientBeverages.Add(_str_ProuctIngredientName, data);
                            }
                            if (_ingUpgradeId == 5)
                            {
                                _productSpecialItem.Add(_str_ProuctIngredientName, data);
                            }
                        }
                    }
                    break;
                // City 14 uses offset 106; local 0 to 2 are main and burn items, and the rest are
                // sides. Products use offset 273 with the usual three-way split.
                case 14:
                    foreach (IngredientUpgrade data in UpgradeManager.ingredientUpgardePerCity[cityI].ingredientUpgrade)
                    {
                        _ingUpgradeId = data.ingredientID - 106;
                        if (data.unlockLevel <= _unlockedLevel)
                        {
                            _str_ProuctIngredientName = getLocalisationKeyBasedOnIngredient(_ingUpgradeId, cityI);
                            if (_ingUpgradeId == 0 || _ingUpgradeId == 1 || _ingUpgradeId == 2)
                            {
                                _ingredientsMainDishes.Add(_str_ProuctIngredientName, data);
                                _ingredientsBurnDishes.Add(_str_ProuctIngredientName, data);
                            }
                            else
                            {
                                _ingredientsSideDishes.Add(_str_ProuctIngredientName, data);
                            }
                        }
                    }

                    foreach (ProductUpgrade data in UpgradeManager.productUpgradePerCity[cityI].productUpgrade)
                    {
                        _ingUpgradeId = data.productID - 273;
                        if (data.unlockLevel <= _unlockedLevel)
                        {
                            _str_ProuctIngredientName = getLocalisationKeyBasedOnProducts(_ingUpgradeId, cityI);
                            if (_ingUpgradeId == 0)
                            {
                                _productAndIngredientBeverages.Add(_str_ProuctIngredientName, data);
                            }
                            if (_ingUpgradeId == 1)
                            {
                                _productAndIngredientAppetizers.Add(_str_ProuctIngredientName, data);
                            }
                            if (_ingUpgradeId == 2)
                            {
                                _productSpecialItem.Add(_str_ProuctIngredientName, data);
                            }
                        }
                    }
                    break;
            }

            // The CITY_<index> key format must match the one the selectors build from
            // iLatestCityForQuest or iPreviousCityForQuest.
            string _cityName = "CITY_" + cityI;
            // Only the latest city's items are stored for the cook, serve and mood selectors. A
            // previous city that differs from the latest contributes burn items alone.
            if (cityI == iLatestCityForQuest)
            {
                // The scratch dictionary must be copied because it is cleared for the next city.
                // Storing it directly would leave every city pointing at the same object, which is
                // later emptied.
                Dictionary<string, IngredientUpgrade> _ingMainDishes = new Dictionary<string, IngredientUpgrade>(_ingredientsMainDishes);
                dic_MainDishes.Add(_cityName, _ingMainDishes);

                Dictionary<string, IngredientUpgrade> _ingSideDishes = new Dictionary<string, IngredientUpgrade>(_ingredientsSideDishes);
                dic_SideDishes_Main.Add(_cityName, _ingSideDishes);

                Dictionary<string, System.Object> _proBeverages = new Dictionary<string, System.Object>(_productAndIngredientBeverages);
                dic_Beverages.Add(_cityName, _proBeverages);

                Dictionary<string, System.Object> _proAppetizers = new Dictionary<string, System.Object>(_productAndIngredientAppetizers);
                dic_Appetizers.Add(_cityName, _proAppetizers);

                Dictionary<string, ProductUpgrade> _proMerchandise = new Dictionary<string, ProductUpgrade>(_productMerchandise);
                dic_Merchandises.Add(_cityName, _proMerchandise);

                Dictionary<string, ProductUpgrade> _proSpecialItem = new Dictionary<string, ProductUpgrade>(_productSpecialItem);
                dic_SpecialItems.Add(_cityName, _proSpecialItem);

                Dictionary<string, IngredientUpgrade> _proIngAppetizers = new Dictionary<string, IngredientUpgrade>(_sidesForAppetizers);
                dic_SideDishes_Appetizers.Add(_cityName, _proIngAppetizers);
            }


            // Burn items are stored for both cities, because SelectBurnDishBasedOnQuestType reads
            // the previous city when b_IsPreviousCityAvalaible is set.
            Dictionary<string, IngredientUpgrade> _burnDish = new Dictionary<string, IngredientUpgrade>(_ingredientsBurnDishes);
            dic_BurnDishes.Add(_cityName, _burnDish);

        }
    }


    /// <summary>
    /// Maps a city-local ingredient ID to its localisation key for that city; a pair with no
    /// mapping returns string.Empty. Keys must stay unique within one category of one city, because
    /// the collector adds them with Dictionary.Add, which throws on a repeated key.
    /// </summary>
    string getLocalisationKeyBasedOnIngredient(int _itemID, int cityID)
    {
        string _productIngredientName = string.Empty;
        switch (cityID)
        {
            // City 0 uses raw IDs, matching the collector, which does not ask for 0 or 4.
            case 0:

                if (_itemID == 1)
                {
                    _productIngredientName = "redSaucePasta";
                }
                else if (_itemID == 5)
                {
                    _productIngredientName = "WhiteSaucePasta";
                }
                else if (_itemID == 3)
                {
                    _productIngredientName = "olives";
                }
                else if (_itemID == 2)
                {
                    _productIngredientName = "cheese";
                }
                else if (_itemID == 6)
                {
                    _productIngredientName = "tomatoes";
                }

                break;
            case 1:
                if (_itemID == 0)
                {
                    _productIngredientName = "roundBase/pizza";
                }
                else if (_itemID == 1)
                {
                    _productIngredientName = "squareBase/pizza";
                }
                else if (_itemID == 2)
                {
                    _productIngredientName = "triangleBase/pizza";
                }
                else if (_itemID == 3)
                {
                    _productIngredientName = "cheese";
                }
                else if (_itemID == 4)
                {
                    _productIngredientName = "olives";
                }
                else if (_itemID == 6)
                {
                    _productIngredientName = "jalapenoPeppers";
                }
                else if (_itemID == 5)
                {
                    _productIngredientName = "pepproni";
                }


                break;
            // City 2 keys follow the collector's split: local 0 to 2 are the main dishes and 3 to
            // 5 the sides.
            case 2:
                if (_itemID == 0)
                {
                    _productIngredientName = "quesadilla";
                }
                else if (_itemID == 1)
                {
                    _productIngredientName = "chickenSteak";
                }
                else if (_itemID == 2)
                {
                    _productIngredientName = "chimiChanga";
                }
                else if (_itemID == 3)
                {
                    _productIngredientName = "sourCream";
                }
                else if (_itemID == 5)
                {
                    _productIngredientName = "rice";
                }
                else if (_itemID == 4)
                {
                    _productIngredientName = "salad";
                }



                break;

            // City 3 maps local 0 and 1 to the cake main dishes. Local 2, which the collector
            // leaves out, has no key here.
            case 3:
                if (_itemID == 1)
                {
                    _productIngredientName = "roundCake";
                }
                else if (_itemID == 0)
                {
                    _productIngredientName = "squareCake";
                }
                else if (_itemID == 3)
                {
                    _productIngredientName = "glaze";
                }
                else if (_itemID == 4)
                {
                    _productIngredientName = "raspberry";
                }
                else if (_itemID == 5)
                {
                    _productIngredientName = "orange";
                }
                else if (_itemID == 6)
                {
                    _productIngredientName = "cherry";
                }
                else if (_itemID == 7)
                {
                    _productIngredientName = "chocoButtons";
                }



                break;
            case 4:
                if (_itemID == 0)
                {
                    _productIngredientName = "bread";
                }
                else if (_itemID == 2)
                {
                    _productIngredientName = "avocado";
                }
                else if (_itemID == 1)
                {
                    _productIngredientName = "cheese";
                }
                else if (_itemID == 4)
                {
                    _productIngredientName = "lettuce";
                }
                else if (_itemID == 6)
                {
                    _productIngredientName = "onion";
                }
                else if (_itemID == 3)
                {
                    _productIngredientName = "tomato";
                }



                break;
            case 5:
                if (_itemID == 0)
                {
                    _productIngredientName = "tofu";
                }
                else if (_itemID == 3)
                {
                    _productIngredientName = "bokChoy";
                }
                else if (_itemID == 1)
                {
                    _productIngredientName = "fish";
                }
                else if (_itemID == 5)
                {
                    _productIngredientName = "noodles";
                }
                else if (_itemID == 4)
                {
                    _productIngredientName = "soyGravy";
                }
                else if (_itemID == 2)
                {
                    _productIngredientName = "steak";
                }



                break;
            // In city 6, local 4 (rootBeer) is the ingredient filed under beverages and 6
            // (macAndCheese) the one filed under appetizers.
            case 6:
                if (_itemID == 0)
                {
                    _productIngredientName = "porkChops";
                }
                else if (_itemID == 6)
                {
                    _productIngredientName = "macAndCheese";
                }
                else if (_itemID == 4)
                {
                    _productIngredientName = "rootBeer";
                }
                else if (_itemID == 3)
                {
                    _productIngredientName = "grilledCorn";
                }
                else if (_itemID == 5)
                {
                    _productIngredientName = "grilledPotato";
                }
                else if (_itemID == 7)
                {
                    _productIngredientName = "artisanBread";
                }



                break;
            case 7:
                if (_itemID == 0)
                {
                    _productIngredientName = "egg";
                }
                else if (_itemID == 3)
                {
                    _productIngredientName = "bacon";
                }
                else if (_itemID == 5)
                {
                    _productIngredientName = "bakedBeans";
                }
                else if (_itemID == 1)
                {
                    _productIngredientName = "friedTomatoes";
                }
                else if (_itemID == 4)
                {
                    _productIngredientName = "sausage";
                }
                else if (_itemID == 2)
                {
                    _productIngredientName = "toast";
                }



                break;
            // In city 8, local 1, 5 and 6 are the main dishes. Local 0 has no key, and 8 is mapped
            // but left out by the collector.
            case 8:
                if (_itemID == 1)
                {
                    _productIngredientName = "chocolateSyrup/waffle";
                }
                else if (_itemID == 2)
                {
                    _productIngredientName = "bananas";
                }
                else if (_itemID == 3)
                {
                    _productIngredientName = "strawberries";
                }
                else if (_itemID == 4)
                {
                    _productIngredientName = "blackberries";
                }
                else if (_itemID == 5)
                {
                    _productIngredientName = "strawberrySyrup/waffle";
                }
                else if (_itemID == 6)
                {
                    _productIngredientName = "mapleSyrup/waffle";
                }
                else if (_itemID == 7)
                {
                    _productIngredientName = "iceCream";
                }
                else if (_itemID == 8)
                {
                    _productIngredientName = "blueberrySyrup/waffle";
                }



                break;
            case 9:
                if (_itemID == 5)
                {
                    _productIngredientName = "caramelIceCream";
                }
                else if (_itemID == 1)
                {
                    _productIngredientName = "lavenderIceCream";
                }
                else if (_itemID == 7)
                {
                    _productIngredientName = "matchaIceCream";
                }
                else if (_itemID == 3)
                {
                    _productIngredientName = "raspberryIceCream";
                }
                else if (_itemID == 2)
                {
                    _productIngredientName = "sourPatch";
                }
                else if (_itemID == 4)
                {
                    _productIngredientName = "toffeePopcorn";
                }
                else if (_itemID == 6)
                {
                    _productIngredientName = "waferCigar";
                }
                else if (_itemID == 8)
                {
                    _productIngredientName = "chocolateCandy";
                }
                else if (_itemID == 9)
                {
                    _productIngredientName = "crystalizedFlower";
                }


                break;
            case 10:
                if (_itemID == 0)
                {
                    _productIngredientName = "btwhippedcream";
                }
                else if (_itemID == 1)
                {
                    _productIngredientName = "btlimeandmatchatea";
                }
                else if (_itemID == 2)
                {
                    _productIngredientName = "bttaroandlavendertea";
                }
                else if (_itemID == 3)
                {
                    _productIngredientName = "btcoconutandvanillatea";
                }
                else if (_itemID == 4)
                {
                    _productIngredientName = "btmangoandpassionfruittea";
                }
                else if (_itemID == 5)
                {
                    _productIngredientName = "btfruitgarnish";
                }
                else if (_itemID == 6)
                {
                    _productIngredientName = "btblueberryandblackberrytea";
                }
                else if (_itemID == 7)
                {
                    _productIngredientName = "btstrawberryandraspberrytea";
                }


                break;
            // In city 11, local 2 (handCutChips) is the ingredient filed under appetizers.
            case 11:
                if (_itemID == 1)
                {
                    _productIngredientName = "cod";
                }
                else if (_itemID == 0)
                {
                    _productIngredientName = "ketchup";
                }
                else if (_itemID == 2)
                {
                    _productIngredientName = "handCutChips";
                }
                else if (_itemID == 3)
                {
                    _productIngredientName = "musturd";
                }
                else if (_itemID == 4)
                {
                    _productIngredientName = "mushyBeans";
                }
                break;
            // In city 12, local 3 and 4 (ketchup, musturd) are the keys also filed as appetizer
            // sides.
            case 12:
                if (_itemID == 0)
                {
                    _productIngredientName = "sausage";
                }
                else if (_itemID == 7)
                {
                    _productIngredientName = "cheese";
                }
                else if (_itemID == 8)
                {
                    _productIngredientName = "currySauce";
                }
                else if (_itemID == 3)
                {
                    _productIngredientName = "ketchup";
                }
                else if (_itemID == 4)
                {
                    _productIngredientName = "musturd";
                }
                else if (_itemID == 1)
                {
                    _productIngredientName = "pretzelBun";
                }
                else if (_itemID == 6)
                {
                    _productIngredientName = "rosti";
                }
                else if (_itemID == 5)
                {
                    _productIngredientName = "sauerkraut";
                }
                else if (_itemID == 2)
                {
                    _productIngredientName = "potatoSkins";
                }
                break;

            // In city 13, local 7 (bechamelSauce) goes only to appetizer sides and 8 (croquette)
            // to appetizers.
            case 13:
                if (_itemID == 0)
                {
                    _productIngredientName = "calamari";
                }
                else if (_itemID == 4)
                {
                    _productIngredientName = "chorizo";
                }
                else if (_itemID == 8)
                {
                    _productIngredientName = "croquette";
                }
                else if (_itemID == 7)
                {
                    _productIngredientName = "bechamelSauce";
                }
                else if (_itemID == 6)
                {
                    _productIngredientName = "chilliAioli";
                }
                else if (_itemID == 3)
                {
                    _productIngredientName = "lemonSlice";
                }
                else if (_itemID == 2)
                {
                    _productIngredientName = "marinatedOlives";
                }
                else if (_itemID == 5)
                {
                    _productIngredientName = "padronPeppers";
                }
                else if (_itemID == 1)
                {
                    _productIngredientName = "patatasBravas";
                }
                break;

            case 14:
                if (_itemID == 0)
                {
                    _productIngredientName = "starSteak";
                }
                else if (_itemID == 1)
                {
                    _productIngredientName = "spaceCrab";
                }
                else if (_itemID == 2)
                {
                    _productIngredientName = "astroBurrito";
                }
                else if (_itemID == 3)
                {
                    _productIngredientName = "ranchSauce";
                }
                else if (_itemID == 4)
                {
                    _productIngredientName = "spaceSalad";
                }
                else if (_itemID == 5)
                {
                    _productIngredientName = "whiteRice";
                }
                break;
        }

        return _productIngredientName;
    }

    /// <summary>
    /// Maps a city-local product ID to its localisation key; unmapped pairs return string.Empty.
    /// The collector passes the local ID, except in cities 0 and 7, which pass fixed indices chosen
    /// from raw product IDs.
    /// </summary>
    string getLocalisationKeyBasedOnProducts(int _itemID, int cityID)
    {
        string _productIngredientName = string.Empty;
        switch (cityID)
        {
            // Indices 0, 1 and 5 are the ones city 0's collector asks for.
            case 0:

                if (_itemID == 0)
                {
                    _productIngredientName = "coffee";
                }
                else if (_itemID == 5)
                {
                    _productIngredientName = "cheeseCake";
                }
                else if (_itemID == 1)
                {
                    _productIngredientName = "garlicBread";
                }

                break;
            case 1:

                if (_itemID == 0)
                {
                    _productIngredientName = "peachIceTea";
                }
                else if (_itemID == 1)
                {
                    _productIngredientName = "chickenWings";
                }
                else if (_itemID == 2)
                {
                    _productIngredientName = "chocoTruffles";
                }


                break;
            case 2:

                if (_itemID == 0)
                {
                    _productIngredientName = "strawberrySmoothie";
                }
                else if (_itemID == 1)
                {
                    _productIngredientName = "corn";
                }
                else if (_itemID == 2)
                {
                    _productIngredientName = "churros";
                }
                break;

            case 3:
                if (_itemID == 0)
                {
                    _productIngredientName = "hotChoco";
                }
                else if (_itemID == 1)
                {
                    _productIngredientName = "waffle";
                }
                else if (_itemID == 2)
                {
                    _productIngredientName = "donut";
                }
                break;

            case 4:
                if (_itemID == 0)
                {
                    _productIngredientName = "cola";
                }
                else if (_itemID == 1)
                {
                    _productIngredientName = "soup";
                }
                else if (_itemID == 2)
                {
                    _productIngredientName = "cookies";
                }
                break;
            case 5:
                if (_itemID == 0)
                {
                    _productIngredientName = "greenTea";
                }
                else if (_itemID == 1)
                {
                    _productIngredientName = "dumpling";
                }
                else if (_itemID == 2)
                {
                    _productIngredientName = "pudding";
                }
                break;
            case 6:
                if (_itemID == 0)
                {
                    _productIngredientName = "miniKeyLimePie";
                }
                else if (_itemID == 1)
                {
                    _productIngredientName = "swirlyLollipops";
                }
                else if (_itemID == 2)
                {
                    _productIngredientName = "mugs";
                }
                else if (_itemID == 3)
                {
                    _productIngredientName = "cottonCandy";
                }
                else if (_itemID == 4)
                {
                    _productIngredientName = "caps";
                }
                break;
            // The collector asks for indices 2, 1 and 0 for raw products 246, 247 and 245, though
            // the beverage is stored under its productName.
            case 7:
                if (_itemID == 0)
                {
                    _productIngredientName = "danishPastry";
                }
                else if (_itemID == 1)
                {
                    _productIngredientName = "pancake";
                }
                else if (_itemID == 2)
                {
                    _productIngredientName = "orangeJuice";
                }
                break;
            case 8:
                if (_itemID == 0)
                {
                    _productIngredientName = "redVelvetHotChocolate";
                }
                else if (_itemID == 1)
                {
                    _productIngredientName = "vanillaMilkshake";
                }
                else if (_itemID == 2)
                {
                    _productIngredientName = "chocolateMilkshake";
                }
                else if (_itemID == 3)
                {
                    _productIngredientName = "cupCake";
                }
                break;
            case 9:
                if (_itemID == 0)
                {
                    _productIngredientName = "spearmintSmoothie";
                }
                else if (_itemID == 1)
                {
                    _productIngredientName = "roseSmoothie";
                }
                else if (_itemID == 2)
                {
                    _productIngredientName = "forestBerrySmoothie";
                }
                else if (_itemID == 3)
                {
                    _productIngredientName = "cakePop";
                }
                break;
            // Indices 0 to 5 cover merchandise 0 to 2 and 4, appetizer 3 and special item 5.
            case 10:
                if (_itemID == 0)
                {
                    _productIngredientName = "btballoon";
                }
                else if (_itemID == 1)
                {
                    _productIngredientName = "btcups";
                }
                else if (_itemID == 2)
                {
                    _productIngredientName = "btlollipop";
                }
                else if (_itemID == 3)
                {
                    _productIngredientName = "btpretzel";
                }
                else if (_itemID == 4)
                {
                    _productIngredientName = "btpopcorn";
                }
                else if (_itemID == 5)
                {
                    _productIngredientName = "btfortunecookies";
                }
                break;
            case 11:
                if (_itemID == 0)
                {
                    _productIngredientName = "cider";
                }
                else if (_itemID == 1)
                {
                    _productIngredientName = "crumpets";
                }
                else if (_itemID == 2)
                {
                    _productIngredientName = "cherryBakewellTarts";
                }
                break;
            case 12:
                if (_itemID == 0)
                {
                    _productIngredientName = "schorle";
                }
                else if (_itemID == 1)
                {
                    _productIngredientName = "fondue";
                }
                else if (_itemID == 2)
                {
                    _productIngredientName = "blackForestCake";
                }
                break;
            case 13:

                if (_itemID == 0)
                {
                    _productIngredientName = "cucumberFresca";
                }
                else if (_itemID == 1)
                {
                    _productIngredientName = "pineappleFresca";
                }
                else if (_itemID == 2)
                {
                    _productIngredientName = "tamarindFresca";
                }
                else if (_itemID == 4)
                {
                    _productIngredientName = "tresLechesCake";
                }
                else if (_itemID == 3)
                {
                    _productIngredientName = "watermelonFresca";
                }
                break;
            case 14:
                if (_itemID == 0)
                {
                    _productIngredientName = "neutronZing";
                }
                else if (_itemID == 1)
                {
                    _productIngredientName = "spaceKebab";
                }
                else if (_itemID == 2)
                {
                    _productIngredientName = "tessaractChurros";
                }
                break;
        }
        return _productIngredientName;
    }


    /// <summary>
    /// Picks the main dish with the lowest repeat count in the latest city and writes it onto the
    /// quest. It accepts the pick only if the new count is 1 or does not exceed
    /// PickLogicChange_&lt;quest type&gt;, and on acceptance sets both counters to the new count.
    /// Example: counts A = 2 and B = 0 pick B with new count 1, which is accepted.
    /// </summary>
    bool SelectMainDishBasedOnQuestType(DailyQuest quest, e_Quest_Type mQuestType, e_Quest_Activity_Type mType = e_Quest_Activity_Type.none)
    {
        Dictionary<string, IngredientUpgrade> _ingredients = new Dictionary<string, IngredientUpgrade>();
        string _cityName = "CITY_" + iLatestCityForQuest;
        string _playerPrefKey = string.Empty;
        int _iRepeatCount = 0;



        if (dic_MainDishes.TryGetValue(_cityName, out _ingredients))
        {
            IngredientUpgrade ingredientUpgarade = null;
            IngredientUpgrade actualIngredientUpgarade = null;
            string _str_ActualProductName = string.Empty;
            foreach (KeyValuePair<string, IngredientUpgrade> _ing in _ingredients)
            {

                ingredientUpgarade = _ing.Value;
                // The repeat-count key is the prefix, quest type, activity, city index and
                // ingredient ID, with the last two joined without a separator.
                _playerPrefKey = "M_RepeatCount_" + mQuestType.ToString() + "_" + mType.ToString() + "_" + iLatestCityForQuest + string.Empty + ingredientUpgarade.ingredientID;
                _iRepeatCount = PlayerPrefs.GetInt(_playerPrefKey, 0);

                // A strict less-than keeps the earlier item on ties, so dictionary enumeration
                // order decides between equal counts.
                if (actualIngredientUpgarade != null)
                {
                    string tempPPKey = "M_RepeatCount_" + mQuestType.ToString() + "_" + mType.ToString() + "_" + iLatestCityForQuest + string.Empty + actualIngredientUpgarade.ingredientID;
                    int _TEMP_iRepeatCount = PlayerPrefs.GetInt(tempPPKey, 0);

                    if (_iRepeatCount < _TEMP_iRepeatCount)
                    {
                        actualIngredientUpgarade = ingredientUpgarade;
                        _str_ActualProductName = _ing.Key;
                    }
                }
                else
                {
                    actualIngredientUpgarade = ingredientUpgarade;
                    _str_ActualProductName = _ing.Key;
                }
            }

            // Only the chosen item's count is advanced, and the new value is saved only if it is
            // accepted below.
            if (actualIngredientUpgarade != null)
            {
                _playerPrefKey = "M_RepeatCount_" + mQuestType.ToString() + "_" + mType.ToString() + "_" + iLatestCityForQuest + string.Empty + actualIngredientUpgarade.ingredientID;
                _iRepeatCount = PlayerPrefs.GetInt(_playerPrefKey, 0);
                _iRepeatCount += 1;

                if (quest != null)
                {
                    quest.m_iIngredientID = actualIngredientUpgarade.ingredientID;
                    quest.m_sIngredientName = _str_ActualProductName;
                    // The tier comes from TargetCount_<key>, default 1. In this class only
                    // OnEventForQuest raises that value, once each time a quest with this key is
                    // completed, so repeated completions move the item to higher target tiers.
                    quest.m_iQuestRepeatCount = PlayerPrefs.GetInt("TargetCount_" + _playerPrefKey, 1);
                    quest.m_sPlayerPrefToChange = "TargetCount_" + _playerPrefKey;
                }
            }
            else//NO ITEM AVAILABLE
            {
                return false;
            }
        }
        else
        {
            return false;
        }

        // Acceptance test shared by most selectors. A first pick always passes, and later picks
        // pass once the retry loop has raised PickLogicChange to the new count. Example: a new
        // count of 3 fails at 1 and 2 and passes at 3.
        int oldPickValueTemp = PlayerPrefs.GetInt("PickLogicChange_" + mQuestType.ToString());
        if (_iRepeatCount == 1 || oldPickValueTemp >= _iRepeatCount)
        {
            PlayerPrefs.SetInt(_playerPrefKey, _iRepeatCount);
            setPlayerPrefInDictionary(_playerPrefKey, e_DailyQuest_PlayerPrefType.intVal);

            PlayerPrefs.SetInt("PickLogicChange_" + mQuestType.ToString(), _iRepeatCount);
            setPlayerPrefInDictionary("PickLogicChange_" + mQuestType.ToString(), e_DailyQuest_PlayerPrefType.intVal);
            return true;
        }
        else
        {
            return false;
        }

    }

    /// <summary>
    /// Chooses the burn item with the lowest repeat count and records the city on the quest. It
    /// uses the previous city when b_IsPreviousCityAvalaible is set, otherwise the latest city.
    /// There is no PickLogicChange test: the count always advances and is saved, and the method
    /// returns true whenever the city has a burn item.
    /// </summary>
    bool SelectBurnDishBasedOnQuestType(DailyQuest quest, e_Quest_Type mQuestType, e_Quest_Activity_Type mType = e_Quest_Activity_Type.none)
    {
        Debug.LogError("QUEST TYPE :" + mQuestType.ToString() + "::ACTIVITY ::" + mType);

        Dictionary<string, IngredientUpgrade> _ingredients = new Dictionary<string, IngredientUpgrade>();
        string _cityName = "CITY_" + iLatestCityForQuest;
        quest.m_cityID = iLatestCityForQuest;
        if (b_IsPreviousCityAvalaible)
        {
            _cityName = "CITY_" + iPreviousCityForQuest;
            quest.m_cityID = iPreviousCityForQuest;
        }

        string _playerPrefKey = string.Empty;

        if (dic_BurnDishes.TryGetValue(_cityName, out _ingredients))
        {

            IngredientUpgrade _ingredientUpgarade = null;
            string _itemName = string.Empty;
            IngredientUpgrade actualIngredientUpgarade = null;
            int _TEMP_iRepeatCount = 0;

            foreach (KeyValuePair<string, IngredientUpgrade> _ing in _ingredients)
            {
                _ingredientUpgarade = _ing.Value;
                // The key embeds iLatestCityForQuest even when the items come from the previous
                // city.
                _playerPrefKey = "M_RepeatCount_" + mQuestType.ToString() + "_" + mType.ToString() + "_" + iLatestCityForQuest + string.Empty + _ingredientUpgarade.ingredientID;
                _TEMP_iRepeatCount = PlayerPrefs.GetInt(_playerPrefKey, 0);

                if (actualIngredientUpgarade != null)
                {
                    string tempPPKey = "M_RepeatCount_" + mQuestType.ToString() + "_" + mType.ToString() + "_" + iLatestCityForQuest + string.Empty + actualIngredientUpgarade.ingredientID;
                    int _iRepeatCount = PlayerPrefs.GetInt(tempPPKey, 0);

                    if (_TEMP_iRepeatCount < _iRepeatCount)
                    {
                        actualIngredientUpgarade = _ingredientUpgarade;
                        _itemName = _ing.Key;
                    }
                }
                else
                {
                    actualIngredientUpgarade = _ingredientUpgarade;
                    _itemName = _ing.Key;
                }
            }

            if (actualIngredientUpgarade != null)
            {
                _playerPrefKey = "M_RepeatCount_" + mQuestType.ToString() + "_" + mType.ToString() + "_" + iLatestCityForQuest + string.Empty + actualIngredientUpgarade.ingredientID;
                _TEMP_iRepeatCount = PlayerPrefs.GetInt(_playerPrefKey, 0);
                _TEMP_iRepeatCount += 1;

                PlayerPrefs.SetInt(_playerPrefKey, _TEMP_iRepeatCount);
                setPlayerPrefInDictionary(_playerPrefKey, e_DailyQuest_PlayerPrefType.intVal);

                if (quest != null)
                {
                    quest.m_iIngredientID = actualIngredientUpgarade.ingredientID;
                    quest.m_sIngredientName = _itemName;
                    quest.m_iQuestRepeatCount = PlayerPrefs.GetInt("TargetCount_" + _playerPrefKey, 1);
                    quest.m_sPlayerPrefToChange = "TargetCount_" + _playerPrefKey;
                }
            }
            else
            {
                return false;
            }

        }
        else
        {
            return false;
        }


        return true;
    }

    /// <summary>
    /// Works like the main-dish selector but over every main-and-side pair of the latest city, with
    /// one repeat count per pair keyed by both IDs. The chosen side is added to the quest's side
    /// lists once.
    /// </summary>
    bool SelectMainDishWithSidesBasedOnQuestType(DailyQuest quest, e_Quest_Type mQuestType, e_Quest_Activity_Type mType = e_Quest_Activity_Type.none)
    {
        Dictionary<string, IngredientUpgrade> _ingredientsMainDishes = new Dictionary<string, IngredientUpgrade>();
        Dictionary<string, IngredientUpgrade> _ingredientsSideDishes = new Dictionary<string, IngredientUpgrade>();
        string _cityName = "CITY_" + iLatestCityForQuest;

        string _playerPrefKey = string.Empty;
        int _iRepeatCount = 0;


        if (dic_MainDishes.TryGetValue(_cityName, out _ingredientsMainDishes) &&
           dic_SideDishes_Main.TryGetValue(_cityName, out _ingredientsSideDishes))
        {

            IngredientUpgrade _ingredientUpgarade = null;
            IngredientUpgrade _ingredientUpgarade_SideDish = null;
            IngredientUpgrade actualIngredientUpgarade = null;
            IngredientUpgrade actualIngredientUpgarade_SideDish = null;
            string _str_ActualProductName = string.Empty;
            string _str_ActualProductName_SideDish = string.Empty;
            CityStateID currentCity = (CityStateID)iLatestCityForQuest;

            foreach (KeyValuePair<string, IngredientUpgrade> _ing in _ingredientsMainDishes)
            {
                _ingredientUpgarade = _ing.Value;

                foreach (KeyValuePair<string, IngredientUpgrade> _ingSide in _ingredientsSideDishes)
                {
                    _ingredientUpgarade_SideDish = _ingSide.Value;

                    // Only the Italy value has pair rules: main 1 with side 6, and main 5 with
                    // side 2 or 3, are skipped. Other cities allow every pair.
                    switch (currentCity)
                    {
                        case CityStateID.Italy:
                            {
                                if (_ingredientUpgarade.ingredientID == 1 && _ingredientUpgarade_SideDish.ingredientID == 6)
                                {
                                    // Inside the switch, continue moves to the next side and skips
                                    // the pair entirely, while the break below only leaves the
                                    // switch.
                                    continue;
                                }
                                if (_ingredientUpgarade.ingredientID == 5)
                                {
                                    if (_ingredientUpgarade_SideDish.ingredientID == 2 || _ingredientUpgarade_SideDish.ingredientID == 3)
                                    {
                                        continue;
                                    }
                                }
                                break;
                            }
                    }



                    _playerPrefKey = "MS_RepeatCount_" + mQuestType.ToString() + "_" + mType.ToString() + "_" + iLatestCityForQuest + string.Empty + _ingredientUpgarade.ingredientID + "_" + _ingredientUpgarade_SideDish.ingredientID;
                    _iRepeatCount = PlayerPrefs.GetInt(_playerPrefKey, 0);

                    if (actualIngredientUpgarade != null)
                    {
                        string tempPPKey = "MS_RepeatCount_" + mQuestType.ToString() + "_" + mType.ToString() + "_" + iLatestCityForQuest + string.Empty + actualIngredientUpgarade.ingredientID + "_" + actualIngredientUpgarade_SideDish.ingredientID;
                        int _TEMP_iRepeatCount = PlayerPrefs.GetInt(tempPPKey, 0);

                        if (_iRepeatCount < _TEMP_iRepeatCount)
                        {
                            actualIngredientUpgarade = _ingredientUpgarade;
                            actualIngredientUpgarade_SideDish = _ingredientUpgarade_SideDish;
                            _str_ActualProductName_SideDish = _ingSide.Key;
                            _str_ActualProductName = _ing.Key;
                        }
                    }
                    else
                    {
                        actualIngredientUpgarade = _ingredientUpgarade;
                        actualIngredientUpgarade_SideDish = _ingredientUpgarade_SideDish;
                        _str_ActualProductName_SideDish = _ingSide.Key;
                        _str_ActualProductName = _ing.Key;
                    }
                }

            }

            if (actualIngredientUpgarade != null)
            {
                _playerPrefKey = "MS_RepeatCount_" + mQuestType.ToString() + "_" + mType.ToString() + "_" + iLatestCityForQuest + string.Empty + actualIngredientUpgarade.ingredientID + "_" + actualIngredientUpgarade_SideDish.ingredientID;
                _iRepeatCount = PlayerPrefs.GetInt(_playerPrefKey, 0);
                _iRepeatCount += 1;

                if (quest != null)
                {
                    quest.m_iIngredientID = actualIngredientUpgarade.ingredientID;
                    quest.m_sIngredientName = _str_ActualProductName;
                    // The side lists are not cleared here, and a side ID already in the list is
                    // not added twice.
                    if (!quest.m_ListSidesID.Contains(actualIngredientUpgarade_SideDish.ingredientID))
                    {
                        quest.m_ListSidesID.Add(actualIngredientUpgarade_SideDish.ingredientID);
                        quest.m_ListSidesName.Add(_str_ActualProductName_SideDish);
                    }
                    quest.m_iQuestRepeatCount = PlayerPrefs.GetInt("TargetCount_" + _playerPrefKey, 1);
                    quest.m_sPlayerPrefToChange = "TargetCount_" + _playerPrefKey;
                }
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }

        int oldPickValueTemp = PlayerPrefs.GetInt("PickLogicChange_" + mQuestType.ToString());
        if (_iRepeatCount == 1 || oldPickValueTemp >= _iRepeatCount)
        {
            PlayerPrefs.SetInt(_playerPrefKey, _iRepeatCount);
            setPlayerPrefInDictionary(_playerPrefKey, e_DailyQuest_PlayerPrefType.intVal);

            PlayerPrefs.SetInt("PickLogicChange_" + mQuestType.ToString(), _iRepeatCount);
            setPlayerPrefInDictionary("PickLogicChange_" + mQuestType.ToString(), e_DailyQuest_PlayerPrefType.intVal);
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Unlike the other selectors, this one does no lowest-count search. It takes the last item in
    /// enumeration order, sets its count to the stored count + 1 and applies the shared acceptance
    /// test. An empty dictionary leaves the product null and returns false.
    /// </summary>
    bool SelectSpecialItemBasedOnQuestType(DailyQuest quest, e_Quest_Type mQuestType, e_Quest_Activity_Type mType = e_Quest_Activity_Type.none)
    {
        Dictionary<string, ProductUpgrade> _products = new Dictionary<string, ProductUpgrade>();
        string _cityName = "CITY_" + iLatestCityForQuest;

        string _playerPrefKey = string.Empty;
        int _iRepeatCount = 0;

        if (dic_SpecialItems.TryGetValue(_cityName, out _products))
        {

            ProductUpgrade _productUpgarade = null;
            string _itemName = string.Empty;
            foreach (KeyValuePair<string, ProductUpgrade> _product in _products)
            {
                _productUpgarade = _product.Value;
                _itemName = _product.Key;
                _playerPrefKey = "SI_RepeatCount_" + mQuestType.ToString() + "_" + mType.ToString() + "_" + iLatestCityForQuest + string.Empty + _productUpgarade.productID;
                _iRepeatCount = PlayerPrefs.GetInt(_playerPrefKey) + 1;
            }


            if (_productUpgarade != null)
            {
                if (quest != null)
                {
                    quest.m_iProductID = _productUpgarade.productID;
                    quest.m_sProductName = _itemName;
                    quest.m_iQuestRepeatCount = PlayerPrefs.GetInt("TargetCount_" + _playerPrefKey, 1);
                    quest.m_sPlayerPrefToChange = "TargetCount_" + _playerPrefKey;
                }
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }

        int oldPickValueTemp = PlayerPrefs.GetInt("PickLogicChange_" + mQuestType.ToString());
        if (_iRepeatCount == 1 || oldPickValueTemp >= _iRepeatCount)
        {
            PlayerPrefs.SetInt(_playerPrefKey, _iRepeatCount);
            setPlayerPrefInDictionary(_playerPrefKey, e_DailyQuest_PlayerPrefType.intVal);

            PlayerPrefs.SetInt("PickLogicChange_" + mQuestType.ToString(), _iRepeatCount);
            setPlayerPrefInDictionary("PickLogicChange_" + mQuestType.ToString(), e_DailyQuest_PlayerPrefType.intVal);
            return true;
        }
        else
        {
            return false;
        }

    }

    /// <summary>
    /// Lowest-count merchandise pick for the latest city, keyed with the MER_ prefix and using the
    /// shared acceptance test.
    /// </summary>
    bool SelectMerchandiseItemsBasedOnQuestType(DailyQuest quest, e_Quest_Type mQuestType, e_Quest_Activity_Type mType = e_Quest_Activity_Type.none)
    {
        Dictionary<string, ProductUpgrade> _products = new Dictionary<string, ProductUpgrade>();
        string _cityName = "CITY_" + iLatestCityForQuest;

        string _playerPrefKey = string.Empty;
        int _iRepeatCount = 0;

        if (dic_Merchandises.TryGetValue(_cityName, out _products))
        {
            ProductUpgrade _productUpgarade = null;
            ProductUpgrade actualProductUpgarade = null;
            string _itemName = string.Empty;

            foreach (KeyValuePair<string, ProductUpgrade> _product in _products)
            {
                _productUpgarade = _product.Value;
                _playerPrefKey = "MER_RepeatCount_" + mQuestType.ToString() + "_" + mType.ToString() + "_" + iLatestCityForQuest + string.Empty + _productUpgarade.productID;
                _iRepeatCount = PlayerPrefs.GetInt(_playerPrefKey, 0);


                if (actualProductUpgarade != null)
                {
                    string tempPPKey = "MER_RepeatCount_" + mQuestType.ToString() + "_" + mType.ToString() + "_" + iLatestCityForQuest + string.Empty + actualProductUpgarade.productID;
                    int _TEMP_iRepeatCount = PlayerPrefs.GetInt(tempPPKey, 0);

                    if (_iRepeatCount < _TEMP_iRepeatCount)
                    {
                        actualProductUpgarade = _productUpgarade;
                        _itemName = _product.Key;
                    }
                }
                else
                {
                    actualProductUpgarade = _productUpgarade;
                    _itemName = _product.Key;
                }
            }


            if (actualProductUpgarade != null)
            {
                _playerPrefKey = "MER_RepeatCount_" + mQuestType.ToString() + "_" + mType.ToString() + "_" + iLatestCityForQuest + string.Empty + actualProductUpgarade.productID;
                _iRepeatCount = PlayerPrefs.GetInt(_playerPrefKey, 0);
                _iRepeatCount += 1;

                if (quest != null)
                {
                    quest.m_iProductID = actualProductUpgarade.productID;
                    quest.m_sProductName = _itemName;
                    quest.m_iQuestRepeatCount = PlayerPrefs.GetInt("TargetCount_" + _playerPrefKey, 1);
                    quest.m_sPlayerPrefToChange = "TargetCount_" + _playerPrefKey;
                }
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }

        int oldPickValueTemp = PlayerPrefs.GetInt("PickLogicChange_" + mQuestType.ToString());
        if (_iRepeatCount == 1 || oldPickValueTemp >= _iRepeatCount)
        {
            PlayerPrefs.SetInt(_playerPrefKey, _iRepeatCount);
            setPlayerPrefInDictionary(_playerPrefKey, e_DailyQuest_PlayerPrefType.intVal);

            PlayerPrefs.SetInt("PickLogicChange_" + mQuestType.ToString(), _iRepeatCount);
            setPlayerPrefInDictionary("PickLogicChange_" + mQuestType.ToString(), e_DailyQuest_PlayerPrefType.intVal);
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Beverages may be products or ingredients, so the values are stored as object and told apart
    /// per entry. In the final choice, a product pick takes precedence over an ingredient pick.
    /// </summary>
    bool SelectBeveragesBasedOnQuestType(DailyQuest quest, e_Quest_Type mQuestType, e_Quest_Activity_Type mType = e_Quest_Activity_Type.none)
    {
        Dictionary<string, System.Object> _productsAndIngredients = new Dictionary<string, System.Object>();
        string _cityName = "CITY_" + iLatestCityForQuest;

        string _playerPrefKey = string.Empty;
        int _iRepeatCount = 0;

        if (dic_Beverages.TryGetValue(_cityName, out _productsAndIngredients))
        {

            ProductUpgrade _productUpgarade = null;
            ProductUpgrade actualProductUpgarade = null;
            IngredientUpgrade _ingredientUpgarade = null;
            IngredientUpgrade actualIngredientUpgarade = null;
            string _itemName = string.Empty;

            foreach (KeyValuePair<string, System.Object> _object in _productsAndIngredients)
            {

                // KeyValuePair.ToString gives "[key, value]". The part after the last comma holds
                // the value's ToString text, and the value counts as a product when that text
                // contains "Product", as a non-overridden type name such as ProductUpgrade would.
                string[] _splittedArray = _object.ToString().Split(',');
                if (_splittedArray[_splittedArray.Length - 1].Contains("Product"))
                {
                    _productUpgarade = (ProductUpgrade)_object.Value;
                    _playerPrefKey = "BEV_RepeatCount_" + mQuestType.ToString() + "_" + mType.ToString() + "_" + iLatestCityForQuest + string.Empty + _productUpgarade.productID;
                    _iRepeatCount = PlayerPrefs.GetInt(_playerPrefKey, 0);

                    if (actualProductUpgarade != null)
                    {
                        string tempPPKey = "BEV_RepeatCount_" + mQuestType.ToString() + "_" + mType.ToString() + "_" + iLatestCityForQuest + string.Empty + actualProductUpgarade.productID;
                        int _TEMP_iRepeatCount = PlayerPrefs.GetInt(tempPPKey, 0);

                        if (_iRepeatCount < _TEMP_iRepeatCount)
                        {
                            actualProductUpgarade = _productUpgarade;
                            _itemName = _object.Key;
                        }
                    }
                    else
                    {
                        actualProductUpgarade = _productUpgarade;
                        _itemName = _object.Key;
                    }
                }
                else
                {
                    _ingredientUpgarade = (IngredientUpgrade)_object.Value;
                    _playerPrefKey = "BEV_RepeatCount_" + mQuestType.ToString() + "_" + mType.ToString() + "_" + iLatestCityForQuest + string.Empty + _ingredientUpgarade.ingredientID;
                    _iRepeatCount = PlayerPrefs.GetInt(_playerPrefKey, 0);

                    if (actualProductUpgarade != null)
                    {
                        string tempPPKey = "BEV_RepeatCount_" + mQuestType.ToString() + "_" + mType.ToString() + "_" + iLatestCityForQuest + string.Empty + actualIngredientUpgarade.ingredientID;
                        int _TEMP_iRepeatCount = PlayerPrefs.GetInt(tempPPKey, 0);

                        if (_iRepeatCount < _TEMP_iRepeatCount)
                        {
                            actualIngredientUpgarade = _ingredientUpgarade;
                            _itemName = _object.Key;
                        }
                    }
                    else
                    {
                        actualIngredientUpgarade = _ingredientUpgarade;
                        _itemName = _object.Key;
                    }
                }

            }

            // A product pick is used first; the ingredient pick is used only when no product was
            // found.
            if (actualProductUpgarade != null)
            {
                _playerPrefKey = "BEV_RepeatCount_" + mQuestType.ToString() + "_" + mType.ToString() + "_" + iLatestCityForQuest + string.Empty + actualProductUpgarade.productID;
                _iRepeatCount = PlayerPrefs.GetInt(_playerPrefKey, 0);
                _iRepeatCount += 1;

                if (quest != null)
                {
                    quest.m_iProductID = actualProductUpgarade.productID;
                    quest.m_sProductName = _itemName;
                    quest.m_iQuestRepeatCount = PlayerPrefs.GetInt("TargetCount_" + _playerPrefKey, 1);
                    quest.m_sPlayerPrefToChange = "TargetCount_" + _playerPrefKey;
                }
            }
            else if (actualIngredientUpgarade != null)
            {
                _playerPrefKey = "BEV_RepeatCount_" + mQuestType.ToString() + "_" + mType.ToString() + "_" + iLatestCityForQuest + string.Empty + actualIngredientUpgarade.ingredientID;
                _iRepeatCount = PlayerPrefs.GetInt(_playerPrefKey, 0);
                _iRepeatCount += 1;

                if (quest != null)
                {
                    quest.m_iIngredientID = actualIngredientUpgarade.ingredientID;
                    quest.m_sIngredientName = _itemName;
                    quest.m_iQuestRepeatCount = PlayerPrefs.GetInt("TargetCount_" + _playerPrefKey, 1);
                    quest.m_sPlayerPrefToChange = "TargetCount_" + _playerPrefKey;
                }
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }

        int oldPickValueTemp = PlayerPrefs.GetInt("PickLogicChange_" + mQuestType.ToString());

        // Strictly greater here, unlike the greater-or-equal in the other selectors, so a counter
        // equal to the new count is rejected. A new count of 3 passes only once PickLogicChange
        // reaches 4.
        if (_iRepeatCount == 1 || oldPickValueTemp > _iRepeatCount)
        {
            PlayerPrefs.SetInt(_playerPrefKey, _iRepeatCount);
            setPlayerPrefInDictionary(_playerPrefKey, e_DailyQuest_PlayerPrefType.intVal);

            PlayerPrefs.SetInt("PickLogicChange_" + mQuestType.ToString(), _iRepeatCount);
            setPlayerPrefInDictionary("PickLogicChange_" + mQuestType.ToString(), e_DailyQuest_PlayerPrefType.intVal);
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Appetizer pick over mixed products and ingredients. It uses the same type test and
    /// product-first rule as beverages, the A_ key prefix and the greater-or-equal acceptance test.
    /// </summary>
    bool SelectAppetizersBasedOnQuestType(DailyQuest quest, e_Quest_Type mQuestType, e_Quest_Activity_Type mType = e_Quest_Activity_Type.none)
    {
        Debug.LogError("QUEST TYPE :" + mQuestType.ToString());
        Dictionary<string, System.Object> _productsAndIngredients = new Dictionary<string, System.Object>();
        string _cityName = "CITY_" + iLatestCityForQuest;

        string _playerPrefKey = string.Empty;
        int _iRepeatCount = 0;

        if (dic_Appetizers.TryGetValue(_cityName, out _productsAndIngredients))
        {

            ProductUpgrade _productUpgarade = null;
            ProductUpgrade actualProductUpgarade = null;
            IngredientUpgrade _ingredientUpgarade = null;
            IngredientUpgrade actualIngredientUpgarade = null;
            string _itemName = string.Empty;

            foreach (KeyValuePair<string, System.Object> _object in _productsAndIngredients)
            {

                string[] _splittedArray = _object.ToString().Split(',');
                if (_splittedArray[_splittedArray.Length - 1].Contains("Product"))
                {
                    _productUpgarade = (ProductUpgrade)_object.Value;
                    _playerPrefKey = "A_RepeatCount_" + mQuestType.ToString() + "_" + mType.ToString() + "_" + iLatestCityForQuest + string.Empty + _productUpgarade.productID;
                    _iRepeatCount = PlayerPrefs.GetInt(_playerPrefKey, 0);

                    if (actualProductUpgarade != null)
                    {
                        string tempPPKey = "A_RepeatCount_" + mQuestType.ToString() + "_" + mType.ToString() + "_" + iLatestCityForQuest + string.Empty + actualProductUpgarade.productID;
                        int _TEMP_iRepeatCount = PlayerPrefs.GetInt(tempPPKey, 0);

                        if (_iRepeatCount < _TEMP_iRepeatCount)
                        {
                            actualProductUpgarade = _productUpgarade;
                            _itemName = _object.Key;
                        }
                    }
                    else
                    {
                        actualProductUpgarade = _productUpgarade;
                        _itemName = _object.Key;
                    }
                }
                else
                {
                    _ingredientUpgarade = (IngredientUpgrade)_object.Value;
                    _playerPrefKey = "A_RepeatCount_" + mQuestType.ToString() + "_" + mType.ToString() + "_" + iLatestCityForQuest + string.Empty + _ingredientUpgarade.ingredientID;
                    _iRepeatCount = PlayerPrefs.GetInt(_playerPrefKey, 0);

                    if (actualProductUpgarade != null)
                    {
                        string tempPPKey = "A_RepeatCount_" + mQuestType.ToString() + "_" + mType.ToString() + "_" + iLatestCityForQuest + string.Empty + actualIngredientUpgarade.ingredientID;
                        int _TEMP_iRepeatCount = PlayerPrefs.GetInt(tempPPKey, 0);

                        if (_iRepeatCount < _TEMP_iRepeatCount)
                        {
                            actualIngredientUpgarade = _ingredientUpgarade;
                            _itemName = _object.Key;
                        }
                    }
                    else
                    {
                        actualIngredientUpgarade = _ingredientUpgarade;
                        _itemName = _object.Key;
                    }
                }

            }

            if (actualProductUpgarade != null)
            {
                _playerPrefKey = "A_RepeatCount_" + mQuestType.ToString() + "_" + mType.ToString() + "_" + iLatestCityForQuest + string.Empty + actualProductUpgarade.productID;
                _iRepeatCount = PlayerPrefs.GetInt(_playerPrefKey, 0);
                _iRepeatCount += 1;

                if (quest != null)
                {
                    quest.m_iProductID = actualProductUpgarade.productID;
                    quest.m_sProductName = _itemName;
                    quest.m_iQuestRepeatCount = PlayerPrefs.GetInt("TargetCount_" + _playerPrefKey, 1);
                    quest.m_sPlayerPrefToChange = "TargetCount_" + _playerPrefKey;
                }
            }
            else if (actualIngredientUpgarade != null)
            {
                _playerPrefKey = "A_RepeatCount_" + mQuestType.ToString() + "_" + mType.ToString() + "_" + iLatestCityForQuest + string.Empty + actualIngredientUpgarade.ingredientID;
                _iRepeatCount = PlayerPrefs.GetInt(_playerPrefKey, 0);
                _iRepeatCount += 1;

                if (quest != null)
                {
                    quest.m_sIngredientName = _itemName;
                    quest.m_iIngredientID = actualIngredientUpgarade.ingredientID;
                    quest.m_iQuestRepeatCount = PlayerPrefs.GetInt("TargetCount_" + _playerPrefKey, 1);
                    quest.m_sPlayerPrefToChange = "TargetCount_" + _playerPrefKey;
                }
            }
            else
            {
                return false;
            }

        }
        else
        {
            return false;
        }

        int oldPickValueTemp = PlayerPrefs.GetInt("PickLogicChange_" + mQuestType.ToString());
        if (_iRepeatCount == 1 || oldPickValueTemp >= _iRepeatCount)
        {
            PlayerPrefs.SetInt(_playerPrefKey, _iRepeatCount);
            setPlayerPrefInDictionary(_playerPrefKey, e_DailyQuest_PlayerPrefType.intVal);

            PlayerPrefs.SetInt("PickLogicChange_" + mQuestType.ToString(), _iRepeatCount);
            setPlayerPrefInDictionary("PickLogicChange_" + mQuestType.ToString(), e_DailyQuest_PlayerPrefType.intVal);
            return true;
        }
        else
        {
            return false;
        }


    }

    /// <summary>
    /// Appetizer-and-side pick: every appetizer, product or ingredient, is paired with every
    /// appetizer side of the latest city, with one AS_ repeat count per pair. The collector fills
    /// appetizer sides only for cities 12 and 13, so elsewhere there are no pairs and the result is
    /// false.
    /// </summary>
    bool SelectAppetizersWithSidesBasedOnQuestType(DailyQuest quest, e_Quest_Type mQuestType, e_Quest_Activity_Type mType = e_Quest_Activity_Type.none)
    {
        Dictionary<string, System.Object> _productsAndIngredients = new Dictionary<string, System.Object>();
        Dictionary<string, IngredientUpgrade> _ingredientsSideDishes = new Dictionary<string, IngredientUpgrade>();
        string _cityName = "CITY_" + iLatestCityForQuest;


        string _playerPrefKey = string.Empty;
        int _iRepeatCount = 0;

        if (dic_Appetizers.TryGetValue(_cityName, out _productsAndIngredients) &&
           dic_SideDishes_Appetizers.TryGetValue(_cityName, out _ingredientsSideDishes))
        {

            ProductUpgrade _productUpgarade = null;
            ProductUpgrade actualProductUpgarade = null;
            IngredientUpgrade _ingredientUpgarade = null;
            IngredientUpgrade actualIngredientUpgarade = null;
            IngredientUpgrade _ingredientUpgarade_SideDish = null;
            IngredientUpgrade actualIngredientUpgarade_SideDish = null;
            string _ingPrdName = string.Empty;
            string _sidesIngName = string.Empty;

            foreach (KeyValuePair<string, System.Object> _object in _productsAndIngredients)
            {

                string[] _splittedArray = _object.ToString().Split(',');
                if (_splittedArray[_splittedArray.Length - 1].Contains("Product"))
                {
                    _productUpgarade = (ProductUpgrade)_object.Value;
                    foreach (KeyValuePair<string, IngredientUpgrade> _sidesObject in _ingredientsSideDishes)
                    {
                        _ingredientUpgarade_SideDish = _sidesObject.Value;

                        _playerPrefKey = "AS_RepeatCount_" + mQuestType.ToString() + "_" + mType.ToString() + "_" + iLatestCityForQuest + string.Empty + _productUpgarade.productID + "_" + _ingredientUpgarade_SideDish.ingredientID;
                        _iRepeatCount = PlayerPrefs.GetInt(_playerPrefKey, 0);
                        if (actualProductUpgarade != null)
                        {
                            string tempPPKey = "AS_RepeatCount_" + mQuestType.ToString() + "_" + mType.ToString() + "_" + iLatestCityForQuest + string.Empty + actualProductUpgarade.productID + "_" + actualIngredientUpgarade_SideDish.ingredientID;
                            int _TEMP_iRepeatCount = PlayerPrefs.GetInt(tempPPKey, 0);

                            if (_iRepeatCount < _TEMP_iRepeatCount)
                            {
                                actualProductUpgarade = _productUpgarade;
                                actualIngredientUpgarade_SideDish = _ingredientUpgarade_SideDish;
                                _ingPrdName = _object.Key;
                                _sidesIngName = _sidesObject.Key;
                            }
                        }
                        else
                        {
                            actualIngredientUpgarade_SideDish = _ingredientUpgarade_SideDish;
                            actualProductUpgarade = _productUpgarade;
                            _ingPrdName = _object.Key;
                            _sidesIngName = _sidesObject.Key;
                        }
                    }

                }
                else
                {
                    _ingredientUpgarade = (IngredientUpgrade)_object.Value;

                    foreach (KeyValuePair<string, IngredientUpgrade> _sidesObject in _ingredientsSideDishes)
                    {
                        _ingredientUpgarade_SideDish = _sidesObject.Value;

                        _playerPrefKey = "AS_RepeatCount_" + mQuestType.ToString() + "_" + mType.ToString() + "_" + iLatestCityForQuest + string.Empty + _ingredientUpgarade.ingredientID + "_" + _ingredientUpgarade_SideDish.ingredientID;
                        _iRepeatCount = PlayerPrefs.GetInt(_playerPrefKey, 0);

                        if (actualProductUpgarade != null)
                        {
                            string tempPPKey = "AS_RepeatCount_" + mQuestType.ToString() + "_" + mType.ToString() + "_" + iLatestCityForQuest + string.Empty + actualIngredientUpgarade.ingredientID + "_" + actualIngredientUpgarade_SideDish.ingredientID;
                            int _TEMP_iRepeatCount = PlayerPrefs.GetInt(tempPPKey, 0);

                            if (_iRepeatCount < _TEMP_iRepeatCount)
                            {
                                actualIngredientUpgarade = _ingredientUpgarade;
                                actualIngredientUpgarade_SideDish = _ingredientUpgarade_SideDish;
                                _ingPrdName = _object.Key;
                                _sidesIngName = _sidesObject.Key;
                            }
                        }
                        else
                        {
                            actualIngredientUpgarade = _ingredientUpgarade;
                            actualIngredientUpgarade_SideDish = _ingredientUpgarade_SideDish;
                            _ingPrdName = _object.Key;
                            _sidesIngName = _sidesObject.Key;
                        }
                    }

                }
            }


            if (actualProductUpgarade != null)
            {
                _playerPrefKey = "AS_RepeatCount_" + mQuestType.ToString() + "_" + mType.ToString() + "_" + iLatestCityForQuest + string.Empty + actualProductUpgarade.productID + "_" + actualIngredientUpgarade_SideDish.ingredientID;
                _iRepeatCount = PlayerPrefs.GetInt(_playerPrefKey, 0);
                _iRepeatCount += 1;

                if (quest != null)
                {
                    quest.m_iProductID = actualProductUpgarade.productID;
                    quest.m_sProductName = _ingPrdName;
                    quest.m_iQuestRepeatCount = PlayerPrefs.GetInt("TargetCount_" + _playerPrefKey, 1);
                    quest.m_sPlayerPrefToChange = "TargetCount_" + _playerPrefKey;
                    if (!quest.m_ListSidesID.Contains(actualIngredientUpgarade_SideDish.ingredientID))
                    {
                        quest.m_ListSidesID.Add(actualIngredientUpgarade_SideDish.ingredientID);
                        quest.m_ListSidesName.Add(_sidesIngName);
                    }
                }
            }
            else if (actualIngredientUpgarade != null)
            {
                _playerPrefKey = "AS_RepeatCount_" + mQuestType.ToString() + "_" + mType.ToString() + "_" + iLatestCityForQuest + string.Empty + actualIngredientUpgarade.ingredientID + "_" + actualIngredientUpgarade_SideDish.ingredientID;
                _iRepeatCount = PlayerPrefs.GetInt(_playerPrefKey, 0);
                _iRepeatCount += 1;

                if (quest != null)
                {
                    quest.m_iIngredientID = actualIngredientUpgarade.ingredientID;
                    quest.m_sIngredientName = _ingPrdName;
                    quest.m_iQuestRepeatCount = PlayerPrefs.GetInt("TargetCount_" + _playerPrefKey, 1);
                    quest.m_sPlayerPrefToChange = "TargetCount_" + _playerPrefKey;
                    if (!quest.m_ListSidesID.Contains(actualIngredientUpgarade_SideDish.ingredientID))
                    {
                        quest.m_ListSidesID.Add(actualIngredientUpgarade_SideDish.ingredientID);
                        quest.m_ListSidesName.Add(_sidesIngName);
                    }
                }
            }
            else
            {
                return false;
            }

        }
        else
        {
            return false;
        }
        int oldPickValueTemp = PlayerPrefs.GetInt("PickLogicChange_" + mQuestType.ToString());
        if (_iRepeatCount == 1 || oldPickValueTemp >= _iRepeatCount)
        {
            PlayerPrefs.SetInt(_playerPrefKey, _iRepeatCount);
            setPlayerPrefInDictionary(_playerPrefKey, e_DailyQuest_PlayerPrefType.intVal);

            PlayerPrefs.SetInt("PickLogicChange_" + mQuestType.ToString(), _iRepeatCount);
            setPlayerPrefInDictionary("PickLogicChange_" + mQuestType.ToString(), e_DailyQuest_PlayerPrefType.intVal);
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Plain happy or angry activities are accepted without choosing an item. Other moods clear the
    /// side lists and delegate to the item selector named by the mood activity. The mood's own
    /// activity type is passed along, so its repeat-count keys differ from those of cook and serve
    /// quests.
    /// </summary>
    bool SelectCustomerMoodTypeQuest(DailyQuest quest,
                                     e_Quest_Type mQuestType, e_Quest_Activity_Type mActivityType,
                                     e_Quest_Activity_Type mActivityForCustomerMood = e_Quest_Activity_Type.none)
    {
        if (mActivityType == e_Quest_Activity_Type.HappyCustomers || mActivityType == e_Quest_Activity_Type.AngryCustomers)
        {
            string _cm_ppKey = "CM_RepeatCount_" + mQuestType.ToString() + "_" + iLatestCityForQuest + string.Empty + mActivityType.ToString();
            int _cm_count = PlayerPrefs.GetInt(_cm_ppKey, 0);
            return true;
        }
        else
        {
            bool _isSpecificMoodMeet = false;
            quest.m_ListSidesID.Clear();
            quest.m_ListSidesName.Clear();
            // A mood activity not listed leaves the result false, so that server entry is passed
            // over.
            switch (mActivityForCustomerMood)
            {
                case e_Quest_Activity_Type.MainDish:
                    _isSpecificMoodMeet = SelectMainDishBasedOnQuestType(quest, mQuestType, mActivityType);
                    break;
                case e_Quest_Activity_Type.MainDishWithSides:
                    _isSpecificMoodMeet = SelectMainDishWithSidesBasedOnQuestType(quest, mQuestType, mActivityType);
                    break;
                case e_Quest_Activity_Type.Appetizer:
                    _isSpecificMoodMeet = SelectAppetizersBasedOnQuestType(quest, mQuestType, mActivityType);
                    break;
                case e_Quest_Activity_Type.AppetizerWithSides:
                    _isSpecificMoodMeet = SelectAppetizersWithSidesBasedOnQuestType(quest, mQuestType, mActivityType);
                    break;
                case e_Quest_Activity_Type.Beverages:
                    _isSpecificMoodMeet = SelectBeveragesBasedOnQuestType(quest, mQuestType, mActivityType);
                    break;
                case e_Quest_Activity_Type.Merchandise:
                    _isSpecificMoodMeet = SelectMerchandiseItemsBasedOnQuestType(quest, mQuestType, mActivityType);
                    break;
                case e_Quest_Activity_Type.specialItems:
                    _isSpecificMoodMeet = SelectSpecialItemBasedOnQuestType(quest, mQuestType, mActivityType);
                    break;

            }
            return _isSpecificMoodMeet;
        }
    }

    /// <summary>
    /// Sets the repeat tier for an activity quest. Each call raises a counter keyed by the activity
    /// name (plus the previous city for level completion), but the tier itself comes from
    /// TargetCount_&lt;key&gt;, default 1. Burn items delegate to the burn selector and return its
    /// result; every other type returns true.
    /// </summary>
    bool SelectActivityBasedOnQuest(DailyQuest quest, e_Quest_Activity_Type mActivityType)
    {
        int _currentCityID = iLatestCityForQuest;
        if (b_IsPreviousCityAvalaible)
        {
            _currentCityID = iPreviousCityForQuest;
        }

        bool _isCorrectQueValue = true;
        string _ppKey = string.Empty + mActivityType.ToString(); // PP key Change Not needeed
        int _count = 0;

        switch (mActivityType)
        {
            // Records the previous city on the quest so that the level event is matched in that
            // city.
            case e_Quest_Activity_Type.SpecificLevelComplete:
                _ppKey = _ppKey + "_" + iPreviousCityForQuest;
                _count = PlayerPrefs.GetInt(_ppKey, 0) + 1;
                PlayerPrefs.SetInt(_ppKey, _count);
                setPlayerPrefInDictionary(_ppKey, e_DailyQuest_PlayerPrefType.intVal); //PP key Change Not needeed

                quest.m_cityID = iPreviousCityForQuest;
                break;
            case e_Quest_Activity_Type.Serve:
                _count = PlayerPrefs.GetInt(_ppKey, 0) + 1;//get saved value and add by 1
                PlayerPrefs.SetInt(_ppKey, _count);
                setPlayerPrefInDictionary(_ppKey, e_DailyQuest_PlayerPrefType.intVal);
                break;
            case e_Quest_Activity_Type.CoinsCollect:
                _count = PlayerPrefs.GetInt(_ppKey, 0) + 1;
                PlayerPrefs.SetInt(_ppKey, _count);
                setPlayerPrefInDictionary(_ppKey, e_DailyQuest_PlayerPrefType.intVal);
                break;
            // The burn selector sets m_iQuestRepeatCount and its own TargetCount key, so that
            // value is copied back unchanged below.
            case e_Quest_Activity_Type.BurnItems:

                _isCorrectQueValue = SelectBurnDishBasedOnQuestType(quest, e_Quest_Type.Activity, e_Quest_Activity_Type.BurnItems);
                _count = quest.m_iQuestRepeatCount;
                break;
            case e_Quest_Activity_Type.CompleteLevelGlobal:
                _count = PlayerPrefs.GetInt(_ppKey, 0) + 1;
                PlayerPrefs.SetInt(_ppKey, _count);
                setPlayerPrefInDictionary(_ppKey, e_DailyQuest_PlayerPrefType.intVal);
                break;
            case e_Quest_Activity_Type.TipsCollect:
                _count = PlayerPrefs.GetInt(_ppKey, 0) + 1;
                PlayerPrefs.SetInt(_ppKey, _count);
                setPlayerPrefInDictionary(_ppKey, e_DailyQuest_PlayerPrefType.intVal);
                break;
            case e_Quest_Activity_Type.ContinuousLevelComplete:

                _count = PlayerPrefs.GetInt(_ppKey, 0) + 1;
                PlayerPrefs.SetInt(_ppKey, _count);
                setPlayerPrefInDictionary(_ppKey, e_DailyQuest_PlayerPrefType.intVal);

                // Continuous-level quests count only levels in this city; OnEventForQuest matches
                // it against Global.cityID.
                if (b_IsPreviousCityAvalaible)
                {
                    quest.m_cityID = iPreviousCityForQuest;
                }
                else
                {
                    quest.m_cityID = iLatestCityForQuest;
                }
                break;
            case e_Quest_Activity_Type.TipsFromCustomers:
                _count = PlayerPrefs.GetInt(_ppKey, 0) + 1;
                PlayerPrefs.SetInt(_ppKey, _count);
                setPlayerPrefInDictionary(_ppKey, e_DailyQuest_PlayerPrefType.intVal);
                break;
            case e_Quest_Activity_Type.LevelCompleteWithoutLosingCustomers:
                _count = PlayerPrefs.GetInt(_ppKey, 0) + 1;
                PlayerPrefs.SetInt(_ppKey, _count);
                setPlayerPrefInDictionary(_ppKey, e_DailyQuest_PlayerPrefType.intVal);
                break;

        }

        // Every non-burn activity, including any type missing from the switch, reads its tier from
        // TargetCount_<key> with a default of 1.
        if (mActivityType != e_Quest_Activity_Type.BurnItems)
        {
            _count = PlayerPrefs.GetInt("TargetCount_" + _ppKey, 1);
            quest.m_sPlayerPrefToChange = "TargetCount_" + _ppKey;//PP key Change Not needeed
        }
        quest.m_iQuestRepeatCount = _count;
        return _isCorrectQueValue;
    }

    /// <summary>
    /// Static entry point for gameplay events. T is the item (ProductManager, ProductDetails, an
    /// int amount or level, or IngredientUpgrade), and U is either an e_Quest_Type for cook or
    /// serve or an e_Quest_Activity_Type; the runtime type of each picks the branch. Afterwards it
    /// refreshes the notification, saves and flags onboarding when something is complete.
    /// </summary>
    public static void OnEventForQuest<T, U>(T questItem, U questType, bool isHappy = false)
    {
        // Events are dropped while quests are off, without a connection, before onboarding or
        // outside play; dropped events are not queued.
        if (isDailyQuestEnabled == 0 || !MenuSystem.CheckInternetConnection() || questItem == null)
        {
            return;
        }

        if (!Global.isDailyQuestGeneralOnBoardingDone)
        {
            return;
        }

        if (!CitySelectionState.isPlayButtonClicked)
        {
            return;
        }

        // The type checks use GetType, so U must be exactly one of the two enums. Other types skip
        // both branches but still reach the save below.
        if (questType.GetType() == typeof(e_Quest_Type))
        {
            e_Quest_Type _questTypeLocal = (e_Quest_Type)(object)questType;

            ProductManager _productManager = null;
            ProductDetails _productDetails = null;
            int _intItem = 0;
            int _paramIntTempTypeCheck = 0;

            // _paramIntTempTypeCheck records the item kind: 1 for ProductManager, 2 for
            // ProductDetails, 3 for int, and 0 when none matched.
            if (questItem.GetType() == typeof(ProductManager))
            {
                _productManager = (ProductManager)(object)questItem;
                _paramIntTempTypeCheck = 1;
            }
            else if (questItem.GetType() == typeof(ProductDetails))
            {
                _productDetails = (ProductDetails)(object)questItem;
                _paramIntTempTypeCheck = 2;
            }
            else if (questItem.GetType() == typeof(int))
            {
                _intItem = (int)(object)questItem;
                _paramIntTempTypeCheck = 3;
            }

            DailyQuest _quest = null;
            DailyQuest _quest_Cum = null;

            switch (_questTypeLocal)
            {
                case e_Quest_Type.Cook:
                    _quest = list_DailyQuest[0];

                    // Cook quests that are claimed, completed or in another city ignore the event.
                    if (_quest.m_bIsClaimed || _quest.m_bIsCompleted || _quest.m_cityID != Global.cityID)
                    {
                        break;
                    }

                    if (_productManager != null)
                    {

                        bool isConditionMeet = false;
                        int _ingID = _quest.m_iIngredientID;
                        int listCount = 0;
                        // Without sides, one check passes with sidesID -1. With sides, each side
                        // is checked separately and every one must pass, since listCount is
                        // compared with the side count.
                        if (_quest.m_ListSidesID.Count == 0)
                        {
                            isConditionMeet = instance.checkIsConditionMeetForCook(_quest, _productManager, _ingID, -1);
                            if (isConditionMeet)
                            {
                                listCount = listCount + 1;
                            }
                        }
                        else
                        {
                            foreach (int _sidesID in _quest.m_ListSidesID)
                            {
                                int _sidesIDTemp = _sidesID;
                                isConditionMeet = instance.checkIsConditionMeetForCook(_quest, _productManager, _ingID, _sidesIDTemp);
                                if (isConditionMeet)
                                {
                                    listCount = listCount + 1;
                                }
                                isConditionMeet = false;
                            }
                        }
                        isConditionMeet = false;

                        if ((_quest.m_ListSidesID.Count == 0 && listCount > 0)
                            || (_quest.m_ListSidesID.Count > 0 && listCount >= _quest.m_ListSidesID.Count))
                        {
                            _quest.m_iProgression += 1;

                            // On completion TargetCount_<key> is raised (the default of 1 becomes
                            // 2), so the next selection of the same item uses the next tier.
                            // Progression is not clamped to the target here.
                            if (_quest.m_iTarget <= _quest.m_iProgression)
                            {
                                _quest.m_bIsCompleted = true;

                                int _ConutTemp = PlayerPrefs.GetInt(_quest.m_sPlayerPrefToChange, 1) + 1;
                                PlayerPrefs.SetInt(_quest.m_sPlayerPrefToChange, _ConutTemp);

                            }
                        }

                    }
                    else if (_productDetails != null)
                    {
                        bool isConditionMeet = false;
                        // In city 7 the quest holds the upgrade product IDs while events carry
                        // different product IDs, so fixed pairs are compared: 246 with 248, 247
                        // with 249, and 245 with 271.
                        if (_quest.m_cityID == 7)
                        {
                            isConditionMeet = ((_quest.m_iProductID == 246 && _productDetails.ID == 248)
                                                || (_quest.m_iProductID == 247 && _productDetails.ID == 249)
                                                    || (_quest.m_iProductID == 245 && _productDetails.ID == 271)) ? true : false;
                        }
                        else if (_quest.m_iProductID == _productDetails.ID)
                        {
                            isConditionMeet = true;
                        }

                        if (isConditionMeet)
                        {
                            _quest.m_iProgression += 1;

                            if (_quest.m_iTarget <= _quest.m_iProgression)
                            {
                                _quest.m_bIsCompleted = true;
                                int _ConutTemp = PlayerPrefs.GetInt(_quest.m_sPlayerPrefToChange, 1) + 1;
                                PlayerPrefs.SetInt(_quest.m_sPlayerPrefToChange, _ConutTemp);

                            }
                        }

                    }

                    break;
                case e_Quest_Type.Serve:

                    // Serve slot. The mood slot is checked afterwards for the same event even when
                    // this slot is claimed or completed.
                    _quest = list_DailyQuest[1];

                    if (!_quest.m_bIsClaimed && !_quest.m_bIsCompleted && _quest.m_cityID == Global.cityID)
                    {

                        if (_paramIntTempTypeCheck == 1)
                        {
                            int _ingID = _quest.m_iIngredientID;

                            bool isConditionMeet = false;
                            int listCount = 0;
                            if (_quest.m_ListSidesID.Count == 0)
                            {
                                isConditionMeet = instance.checkIsConditionMeetForServe(_quest, _productManager, _ingID, -1);
                                if (isConditionMeet)
                                {
                                    listCount = listCount + 1;
                                }
                            }
                            else
                            {
                                foreach (int _sidesID in _quest.m_ListSidesID)
                                {
                                    int _sidesIDTemp = _sidesID;
                                    isConditionMeet = instance.checkIsConditionMeetForServe(_quest, _productManager, _ingID, _sidesIDTemp);
                                    if (isConditionMeet)
                                    {
                                        listCount = listCount + 1;
                                    }
                                    isConditionMeet = false;
                                }
                            }
                            if ((_quest.m_ListSidesID.Count == 0 && listCount > 0)
                                || (_quest.m_ListSidesID.Count > 0 && listCount >= _quest.m_ListSidesID.Count))
                            {
                                _quest.m_iProgression += 1;

                                if (_quest.m_iTarget <= _quest.m_iProgression)
                                {
                                    _quest.m_bIsCompleted = true;
                                    int _ConutTemp = PlayerPrefs.GetInt(_quest.m_sPlayerPrefToChange, 1) + 1;
                                    PlayerPrefs.SetInt(_quest.m_sPlayerPrefToChange, _ConutTemp);
                                }
                            }

                        }
                        else if (_paramIntTempTypeCheck == 2)
                        {
                            bool isConditionMeet = false;
                            // A product quest is recognised by a product ID other than -1;
                            // otherwise only the city 6 ingredient case can match a ProductDetails
                            // event.
                            if (_quest.m_iProductID != -1)
                            {
                                if (_quest.m_cityID == 7)
                                {
                                    isConditionMeet = ((_quest.m_iProductID == 246 && _productDetails.ID == 248)
                                                            || (_quest.m_iProductID == 247 && _productDetails.ID == 249)
                                                                || (_quest.m_iProductID == 245 && _productDetails.ID == 271)) ? true : false;
                                }
                                else if (_quest.m_cityID == 8)
                                {
                                    // City 8 pairs: product 247 matches event 368, and 250 matches
                                    // 371.
                                    isConditionMeet = ((_quest.m_iProductID == 247 && _productDetails.ID == 368)
                                                            || (_quest.m_iProductID == 250 && _productDetails.ID == 371)) ? true : false;
                                }
                                else if (_quest.m_iProductID == _productDetails.ID)
                                {
                                    isConditionMeet = true;
                                }
                            }


                            else if (_quest.m_iIngredientID != -1 && _quest.m_cityID == 6)
                            {
                                // Ingredient 45 in city 6 is local ID 4 after the collector's
                                // offset of 41, the one ingredient filed under beverages there. It
                                // matches event product 220.
                                isConditionMeet = (_quest.m_iIngredientID == 45 && _productDetails.ID == 220) ? true : false;
                            }


                            if (isConditionMeet)
                            {
                                _quest.m_iProgression += 1;

                                if (_quest.m_iTarget <= _quest.m_iProgression)
                                {
                                    _quest.m_bIsCompleted = true;
                                    int _ConutTemp = PlayerPrefs.GetInt(_quest.m_sPlayerPrefToChange, 1) + 1;
                                    PlayerPrefs.SetInt(_quest.m_sPlayerPrefToChange, _ConutTemp);
                                }
                            }

                        }

                    }

                    // The mood slot counts a serve when its activity is happy-with-other-activity
                    // and isHappy is true, or angry-with-other-activity and isHappy is false. Its
                    // city test reads the serve slot's city.
                    _quest_Cum = list_DailyQuest[2];
                    if ((_quest_Cum.mActivityType == e_Quest_Activity_Type.HappyCustomers_withOtherActivity && isHappy)
                        || (_quest_Cum.mActivityType == e_Quest_Activity_Type.AngryCustomers_withOtherActivity && !isHappy))
                    {
                        if (!_quest_Cum.m_bIsClaimed && !_quest_Cum.m_bIsCompleted && _quest.m_cityID == Global.cityID)
                        {
                            if (_paramIntTempTypeCheck == 1)
                            {
                                int _ingID = _quest_Cum.m_iIngredientID;

                                bool isConditionMeet = false;
                                int listCount = 0;
                                if (_quest_Cum.m_ListSidesID.Count == 0)
                                {
                                    isConditionMeet = instance.checkIsConditionMeetForServe(_quest_Cum, _productManager, _ingID, -1);
                                    if (isConditionMeet)
                                    {
                                        listCount = listCount + 1;
                                    }
                                }
                                else
                                {
                                    foreach (int _sidesID in _quest_Cum.m_ListSidesID)
                                    {
                                        int _sidesIDTemp = _sidesID;
                                        isConditionMeet = instance.checkIsConditionMeetForServe(_quest_Cum, _productManager, _ingID, _sidesIDTemp);
                                        if (isConditionMeet)
                                        {
                                            listCount = listCount + 1;
                                        }
                                        isConditionMeet = false;
                                    }
                                }
                                if ((_quest_Cum.m_ListSidesID.Count == 0 && listCount > 0)
                                    || (_quest_Cum.m_ListSidesID.Count > 0 && listCount >= _quest_Cum.m_ListSidesID.Count))
                                {
                                    _quest_Cum.m_iProgression += 1;

                                    if (_quest_Cum.m_iTarget <= _quest_Cum.m_iProgression)
                                    {
                                        _quest_Cum.m_bIsCompleted = true;

                                        int _ConutTemp = PlayerPrefs.GetInt(_quest_Cum.m_sPlayerPrefToChange, 1) + 1;
                                        PlayerPrefs.SetInt(_quest_Cum.m_sPlayerPrefToChange, _ConutTemp);

                                    }
                                }

                            }
                            else if (_paramIntTempTypeCheck == 2)
                            {
                                bool isConditionMeet = false;
                                if (_quest_Cum.m_iProductID != -1)
                                {
                                    if (_quest_Cum.m_cityID == 7)
                                    {
                                        isConditionMeet = ((_quest_Cum.m_iProductID == 246 && _productDetails.ID == 248)
                                                                || (_quest_Cum.m_iProductID == 247 && _productDetails.ID == 249)
                                                                    || (_quest_Cum.m_iProductID == 245 && _productDetails.ID == 271)) ? true : false;
                                    }
                                    else if (_quest_Cum.m_cityID == 8)
                                    {
                                        isConditionMeet = ((_quest_Cum.m_iProductID == 247 && _productDetails.ID == 368)
                                                            || (_quest_Cum.m_iProductID == 250 && _productDetails.ID == 371)) ? true : false;
                                    }
                                    else if (_quest_Cum.m_iProductID == _productDetails.ID)
                                    {
                                        isConditionMeet = true;
                                    }
                                }
                                else if (_quest_Cum.m_iIngredientID != -1 && _quest_Cum.m_cityID == 6)
                                {
                                    isConditionMeet = (_quest_Cum.m_iIngredientID == 45 && _productDetails.ID == 220) ? true : false;
                                }

                                if (isConditionMeet)
                                {
                                    _quest_Cum.m_iProgression += 1;

                                    if (_quest_Cum.m_iTarget <= _quest_Cum.m_iProgression)
                                    {
                                        _quest_Cum.m_bIsCompleted = true;
                                        int _ConutTemp = PlayerPrefs.GetInt(_quest_Cum.m_sPlayerPrefToChange, 1) + 1;
                                        PlayerPrefs.SetInt(_quest_Cum.m_sPlayerPrefToChange, _ConutTemp);
                                    }
                                }
                            }

                        }
                    }

                    break;
            }
        }
        else if (questType.GetType() == typeof(e_Quest_Activity_Type))
        {
            // Int items carry an amount or a level number; any other item type leaves -1.
            int _smallItem = -1;

            if (questItem.GetType() == typeof(int))
            {
                _smallItem = (int)(object)questItem;
            }

            e_Quest_Activity_Type _questTypeLocal = (e_Quest_Activity_Type)(object)questType;

            // Activity events check slots 3 onward, so the cook, serve and mood slots are not
            // touched here. Claimed or completed quests are skipped.
            for (int i = 3; i < list_DailyQuest.Count; i++)// __for Que Activity Type --> Not for Cook and Serve
            {
                DailyQuest _quest = list_DailyQuest[i];

                if (_quest.m_bIsClaimed || _quest.m_bIsCompleted)
                {
                    continue;
                }

                switch (_questTypeLocal)
                {
                    // One level-complete event can advance three kinds of quest: a specific level,
                    // a continuous run and a global level count.
                    case e_Quest_Activity_Type.SpecificLevelComplete:

                        // Completes at once, without progression, when the finished level is the
                        // target level in the quest's city.
                        if (_quest.mActivityType == e_Quest_Activity_Type.SpecificLevelComplete && _quest.m_iTarget == Global.levelNumber && Global.cityID == _quest.m_cityID)
                        {
                            _quest.m_bIsCompleted = true;
                            int _ConutTemp = PlayerPrefs.GetInt(_quest.m_sPlayerPrefToChange, 1) + 1;
                            PlayerPrefs.SetInt(_quest.m_sPlayerPrefToChange, _ConutTemp);
                        }

                        // Keeps the run of level numbers. A level one above the last extends the
                        // run, any other level starts a new run, and a level already in the run is
                        // ignored. Example: [4, 5] then 6 gives 3; [4, 5] then 8 gives [8], so 1.
                        if (_quest.mActivityType == e_Quest_Activity_Type.ContinuousLevelComplete && !_quest.m_iLevelNumberForContinuousLevelCount.Contains(_smallItem)
                            && _quest.m_cityID == Global.cityID)
                        {
                            if (_quest.m_iLevelNumberForContinuousLevelCount.Count > 0)
                            {
                                int _lastLevel = _quest.m_iLevelNumberForContinuousLevelCount[_quest.m_iLevelNumberForContinuousLevelCount.Count - 1];
                                if (_lastLevel == _smallItem - 1)
                                {
                                    _quest.m_iLevelNumberForContinuousLevelCount.Add(_smallItem);
                                }
                                else
                                {
                                    _quest.m_iLevelNumberForContinuousLevelCount.Clear();
                                    _quest.m_iLevelNumberForContinuousLevelCount.Add(_smallItem);
                                }
                            }
                            else
                            {
                                _quest.m_iLevelNumberForContinuousLevelCount.Add(_smallItem);
                            }


                            _quest.m_iProgression = _quest.m_iLevelNumberForContinuousLevelCount.Count;

                            if (_quest.m_iProgression >= _quest.m_iTarget)
                            {
                                _quest.m_bIsCompleted = true;
                                int _ConutTemp = PlayerPrefs.GetInt(_quest.m_sPlayerPrefToChange, 1) + 1;
                                PlayerPrefs.SetInt(_quest.m_sPlayerPrefToChange, _ConutTemp);
                            }
                        }

                        // Counts distinct level numbers in any city; repeating a level adds
                        // nothing.
                        if (_quest.mActivityType == e_Quest_Activity_Type.CompleteLevelGlobal && !_quest.m_iLevelNumberForContinuousLevelCount.Contains(_smallItem))
                        {
                            _quest.m_iLevelNumberForContinuousLevelCount.Add(_smallItem);
                            _quest.m_iProgression = _quest.m_iLevelNumberForContinuousLevelCount.Count;

                            if (_quest.m_iTarget <= _quest.m_iProgression)
                            {
                                _quest.m_bIsCompleted = true;
                                int _ConutTemp = PlayerPrefs.GetInt(_quest.m_sPlayerPrefToChange, 1) + 1;
                                PlayerPrefs.SetInt(_quest.m_sPlayerPrefToChange, _ConutTemp);
                            }
                        }

                        break;
                    case e_Quest_Activity_Type.LevelCompleteWithoutLosingCustomers:
                        // The same distinct-level count, fed by its own event type.
                        if (_quest.mActivityType == e_Quest_Activity_Type.LevelCompleteWithoutLosingCustomers && !_quest.m_iLevelNumberForContinuousLevelCount.Contains(_smallItem))
                        {
                            _quest.m_iLevelNumberForContinuousLevelCount.Add(_smallItem);
                            _quest.m_iProgression = _quest.m_iLevelNumberForContinuousLevelCount.Count;

                            if (_quest.m_iTarget <= _quest.m_iProgression)
                            {
                                _quest.m_bIsCompleted = true;
                                int _ConutTemp = PlayerPrefs.GetInt(_quest.m_sPlayerPrefToChange, 1) + 1;
                                PlayerPrefs.SetInt(_quest.m_sPlayerPrefToChange, _ConutTemp);
                            }
                        }

                        break;
                    case e_Quest_Activity_Type.TipsCollect:
                        // Adds the reported amount and clamps at the target on completion.
                        // Example: target 500, progress 450 and a tip of 80 give 530, which is
                        // then set to 500.
                        if (_quest.mActivityType == e_Quest_Activity_Type.TipsCollect)
                        {
                            _quest.m_iProgression = _quest.m_iProgression + _smallItem;

                            if (_quest.m_iTarget <= _quest.m_iProgression)
                            {
                                _quest.m_bIsCompleted = true;
                                _quest.m_iProgression = _quest.m_iTarget;
                                int _ConutTemp = PlayerPrefs.GetInt(_quest.m_sPlayerPrefToChange, 1) + 1;
                                PlayerPrefs.SetInt(_quest.m_sPlayerPrefToChange, _ConutTemp);

                            }
                        }

                        // A tip event also counts as one occurrence for TipsFromCustomers quests,
                        // whatever the amount.
                        if (_quest.mActivityType == e_Quest_Activity_Type.TipsFromCustomers)
                        {
                            _quest.m_iProgression += 1;

                            if (_quest.m_iTarget <= _quest.m_iProgression)
                            {
                                _quest.m_bIsCompleted = true;
                                _quest.m_iProgression = _quest.m_iTarget;

                                int _ConutTemp = PlayerPrefs.GetInt(_quest.m_sPlayerPrefToChange, 1) + 1;
                                PlayerPrefs.SetInt(_quest.m_sPlayerPrefToChange, _ConutTemp);

                            }
                        }

                        break;
                    case e_Quest_Activity_Type.CoinsCollect:
                        // Coins add the reported amount, clamped at the target like tips.
                        if (_quest.mActivityType == e_Quest_Activity_Type.CoinsCollect)
                        {
                            _quest.m_iProgression = _quest.m_iProgression + _smallItem;

                            if (_quest.m_iTarget <= _quest.m_iProgression)
                            {
                                _quest.m_bIsCompleted = true;
                                _quest.m_iProgression = _quest.m_iTarget;

                                int _ConutTemp = PlayerPrefs.GetInt(_quest.m_sPlayerPrefToChange, 1) + 1;
                                PlayerPrefs.SetInt(_quest.m_sPlayerPrefToChange, _ConutTemp);

                            }
                        }
                        break;
                    case e_Quest_Activity_Type.Serve:
                        // Each serve activity event adds one, clamped at the target.
                        if (_quest.mActivityType == e_Quest_Activity_Type.Serve)
                        {
                            _quest.m_iProgression += 1;

                            if (_quest.m_iTarget <= _quest.m_iProgression)
                            {
                                _quest.m_bIsCompleted = true;
                                _quest.m_iProgression = _quest.m_iTarget;

                                int _ConutTemp = PlayerPrefs.GetInt(_quest.m_sPlayerPrefToChange, 1) + 1;
                                PlayerPrefs.SetInt(_quest.m_sPlayerPrefToChange, _ConutTemp);

                            }
                        }

                        break;
                    // Burn events must carry an IngredientUpgrade. The quest advances only when
                    // its ingredient ID matches, and progression is not clamped.
                    case e_Quest_Activity_Type.BurnItems:
                        IngredientUpgrade tempIngItem = null;

                        if (questItem.GetType() == typeof(IngredientUpgrade))
                        {
                            tempIngItem = (IngredientUpgrade)(object)questItem;
                        }

                        DailyQuest tempQuest = _quest;
                        if (tempIngItem != null && tempQuest.m_iIngredientID == tempIngItem.ingredientID)
                        {
                            tempQuest.m_iProgression += 1;

                            if (tempQuest.m_iTarget <= tempQuest.m_iProgression)
                            {
                                tempQuest.m_bIsCompleted = true;

                                int _ConutTemp = PlayerPrefs.GetInt(_quest.m_sPlayerPrefToChange, 1) + 1;
                                PlayerPrefs.SetInt(_quest.m_sPlayerPrefToChange, _ConutTemp);
                            }
                        }

                        break;
                }
            }
        }

        // Runs after every event that passed the entry checks, whether or not any quest changed:
        // notification check, save, then the onboarding flag.
        if (DailyQuestUIHandler.Instance)
        {
            DailyQuestUIHandler.Instance.checkForEnablingNotificationBasedOnQuest();
        }
        instance.SerlizeDataAndSaveInPlayerPref();

        // Until claim onboarding is done, any completed quest turns the onboarding flag on; it is
        // not turned off here.
        if (!Global.isDailyQuestClaimOnBoardingDone)
        {
            foreach (DailyQuest _qustToCheck in list_DailyQuest)
            {
                if (_qustToCheck.m_bIsCompleted)
                {
                    Global.showOnBoardingForDailyQuest = true;
                }
            }
        }
    }

    /// <summary>
    /// Checks a cooked product against a cook quest. Cities 12 to 14 shift both IDs by 2 and city
    /// 11 by 1 before comparing with ProductManager.ingredientIDs, so city 13 ingredient 97 is
    /// looked up as 99. The main ID must be present. Cities 1, 3 and 4 then only need the side
    /// present; the others also need the last added ingredient to be the main or the side.
    /// </summary>
    bool checkIsConditionMeetForCook(DailyQuest _questToCheck, ProductManager _productManager, int ingredientID, int sidesID)
    {
        bool _isConditionMeet = false;

        if (_questToCheck.m_cityID == 14 || _questToCheck.m_cityID == 13 || _questToCheck.m_cityID == 12)
        {
            ingredientID += 2;
            if (sidesID != -1)
            {
                sidesID += 2;
            }
        }
        else if (_questToCheck.m_cityID == 11)
        {
            ingredientID += 1;
            if (sidesID != -1)
            {
                sidesID += 1;
            }
        }

        if (_productManager.ingredientIDs.Contains(ingredientID))
        {
            bool _isSidesAvailable = sidesID == -1 || _productManager.ingredientIDs.Contains(sidesID);

            if (_questToCheck.m_cityID == 1 || _questToCheck.m_cityID == 3 || _questToCheck.m_cityID == 4)
            {
                _isConditionMeet = _isSidesAvailable;
            }
            else
            {
                // Reading the last element is safe because the Contains check above guarantees at
                // least one ingredient.
                int _lastIngredientID = _productManager.ingredientIDs[_productManager.ingredientIDs.Count - 1];
                _isConditionMeet = (_lastIngredientID == ingredientID || _lastIngredientID == sidesID) && _isSidesAvailable;
            }
        }

        return _isConditionMeet;
    }

    /// <summary>
    /// Serve check: it applies the same ID shifts as the cook check, after which the main and the
    /// side only need to be present, in any order.
    /// </summary>
    bool checkIsConditionMeetForServe(DailyQuest _questToCheck, ProductManager _productManager, int ingredientID, int sidesID)
    {
        bool _isConditionMeet = false;

        if (_questToCheck.m_cityID == 14 || _questToCheck.m_cityID == 13 || _questToCheck.m_cityID == 12)
        {
            ingredientID += 2;
            if (sidesID != -1)
            {
                sidesID += 2;
            }
        }
        else if (_questToCheck.m_cityID == 11)
        {
            ingredientID += 1;
            if (sidesID != -1)
            {
                sidesID += 1;
            }
        }

        if (_productManager.ingredientIDs.Contains(ingredientID))
        {
            if (sidesID == -1 || _productManager.ingredientIDs.Contains(sidesID))
            {
                _isConditionMeet = true;
            }
        }

        return _isConditionMeet;
    }

    /// <summary>
    /// Called on a level failure. It clears the run of every open continuous-level quest in the
    /// current city, so the next level completion starts a run of 1.
    /// </summary>
    public void ClearContinuousLevelCountOnLevelFail()
    {
        for (int i = 3; i < list_DailyQuest.Count; i++)
        {
            DailyQuest _quest = list_DailyQuest[i];

            if (_quest.m_bIsClaimed || _quest.m_bIsCompleted)
            {
                continue;
            }

            if (_quest.mActivityType == e_Quest_Activity_Type.ContinuousLevelComplete && _quest.m_cityID == Global.cityID)
            {
                _quest.m_iLevelNumberForContinuousLevelCount.Clear();
            }
        }
    }

    #endregion
}
