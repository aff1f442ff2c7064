/*
 * Holds the game's shared state as static members of one partial class. Plain fields last only for
 * the session, while properties read and write Unity PlayerPrefs (directly or through
 * PlayerPrefsX) on every access and return a default when a key is absent. Some setters do more
 * than store: one stamps server time, one mirrors a value into Monetization, and several register
 * their key with DailyQuestManager. SaveQuestData, LoadQuestData and ResetQuestData move
 * CustomQuestManager's arrays to and from per-index keys, and each does nothing unless both
 * shouldActivateQuestForPlayer and CustomQuestManager.isEligibleForQuest are true. Several
 * integers pass through Shuffle before storage and Unshuffle after reading, so those keys must
 * only be touched through the matching calls.
 */
using UnityEngine;
using System;
using Firebase;
using Firebase.Analytics;
using System.Net.NetworkInformation;
using TopicsAndProperties;

/// <summary>
/// This class contain all the global value
/// </summary>
public partial class Global {
    /// <summary>
    /// A const value is compiled into every place that uses it, so changing it means rebuilding
    /// those users as well; a static field would not have that requirement.
    /// </summary>
    public const bool analyticsEnabled = true;
    /// <summary>
    /// Quest arrays below are sized from totalCitiesImplemented, not from this constant, so
    /// changing this count does not resize them.
    /// </summary>
    public const int totalNumberOfCities = 24;
    /// <summary>
    /// These plain statics are not persisted: they start at their type defaults (false, null, 0) on
    /// every launch and are lost when the app closes.
    /// </summary>
    public static bool isSpecialOfferStarterPackAutoPitch;
    public static string offerNameForSpecialOffer;
    public static bool isCapTVEnabled;
    public static string notificationType;
    public static string nextAction;
    public static string sKUGCValue;
    public static string sKUPCValue;
    public static bool isTPInitialized;
    public static int tempPurchasesDone;

    /// <summary>
    /// Each get and set goes straight to PlayerPrefsX with nothing cached, so the flag survives
    /// restarts and reads false until it has been set once.
    /// </summary>
    public static bool IsPartyBusInfoOnBoardingDone {
        get
        {
            return PlayerPrefsX.GetBool("IsPartyBusInfoOnBoardingDone", false);
        }
        set
        {
            PlayerPrefsX.SetBool("IsPartyBusInfoOnBoardingDone", value);
        }
    }

    /// <summary>
    /// Session-only value, unlike the persisted isRewardGivenForDataLoss below; the two are stored
    /// separately and nothing here keeps them in step.
    /// </summary>
    public static bool dataLossRewardEnableOnServer;

    public static bool isRewardGivenForDataLoss {
        get
        {
            return PlayerPrefsX.GetBool("isRewardGivenForDataLoss", false); ;
        }
        set
        {
            PlayerPrefsX.SetBool("isRewardGivenForDataLoss", value);
        }
    }

    public static bool isTPGameProgressionFiredForPastaLocationCompleted {
        get
        {
            return PlayerPrefsX.GetBool("isTPGameProgressionFiredForPastaLocationCompleted", false);
        }
        set
        {
            PlayerPrefsX.SetBool("isTPGameProgressionFiredForPastaLocationCompleted", value);
        }
    }

    public static bool IsAllDataPushedToPB {
        get
        {
            return PlayerPrefsX.GetBool("IsAllDataPushedToPB", false);
        }
        set
        {
            PlayerPrefsX.SetBool("IsAllDataPushedToPB", value);
        }
    }

    public static bool BubbleteaunlockonboardingDone {
        get {
            return PlayerPrefsX.GetBool("BubbleteaunlockonboardingDone", false);
        }
        set {
            PlayerPrefsX.SetBool("BubbleteaunlockonboardingDone", value);
        }
    }


    /// <summary>
    /// Setting true stores the flag and then stamps the current server time into both
    /// PropertiesManager and LastPartyStartTime; setting false only clears the flag and leaves the
    /// last start time as it was. SessionHandler.instance and PropertiesManager must be available
    /// whenever true is assigned.
    /// </summary>
    public static bool IsPartyBusOnBoardingDone
    {
        get
        {
            return PlayerPrefsX.GetBool("IsPartyBusOnBoardingDone", false);
        }
        set
        {
            PlayerPrefsX.SetBool("IsPartyBusOnBoardingDone", value);
            if (value)
            {
                // The time is read once, so both receivers get the identical string; it is
                // whatever CurrentTimeFromServer's ToString produces.
                string time = SessionHandler.instance.CurrentTimeFromServer.ToString();
                PropertiesManager.GetInstance().SetLastPartyStartTime(time);
                LastPartyStartTime = time;
            }
        }
    }

    /// <summary>
    /// Returns an empty string until a party start time has been stored, so any caller that parses
    /// this value must handle that case.
    /// </summary>
    public static string LastPartyStartTime
    {
        get
        {
            return PlayerPrefs.GetString("LastPartyStartTime", string.Empty);
        }
        set
        {
            PlayerPrefs.SetString("LastPartyStartTime", value);
        }
    }

    /// <summary>
    /// Falls back to "English" when no language has been stored yet.
    /// </summary>
    public static string userSelectedLanguage {
        get {
            return PlayerPrefs.GetString("userSelectedLanguage", "English");
        }
        set {
            PlayerPrefs.SetString("userSelectedLanguage", value);
        }
    }

    /// <summary>
    /// Session-only flag; the persisted values around it are unaffected by it here.
    /// </summary>
    public static bool skipSaveWhenReset;
    /// <summary>
    /// Starts at 1 rather than 0, like locationNoForAnalytics below, while the other analytics
    /// counters here start at 0.
    /// </summary>
    public static int levelNoForAnalytics {
        get {
            return PlayerPrefs.GetInt("levelNoForAnalytics", 1);
        }
        set {
            PlayerPrefs.SetInt("levelNoForAnalytics", value);
        }
    }

    public static int challengeCountForAnalytics {
        get {
            return PlayerPrefs.GetInt("challengeCountForAnalytics", 0);
        }
        set {
            PlayerPrefs.SetInt("challengeCountForAnalytics", value);
        }
    }

    public static int totalOffersCompleted {
        get {
            return PlayerPrefs.GetInt("totalOffersCompleted", 0);
        }
        set {
            PlayerPrefs.SetInt("totalOffersCompleted", value);
        }
    }

    public static int statPastaLevel {
        get {
            return PlayerPrefs.GetInt("statPastaLevel", 0);
        }
        set {
            PlayerPrefs.SetInt("statPastaLevel", value);
        }
    }

    public static int totalPartiesStarted {
        get {
            return PlayerPrefs.GetInt("totalPartiesStarted", 0);
        }
        set {
            PlayerPrefs.SetInt("totalPartiesStarted", value);
        }
    }

    /// <summary>
    /// Stored as a float, so summed amounts carry float rounding. The getter reads only the stored
    /// value.
    /// </summary>
    public static float totalUsdSpentOnIap
    {
        get
        {
            return PlayerPrefs.GetFloat("totalUsdSpentOnIap", 0);
        }
        set
        {
            PlayerPrefs.SetFloat("totalUsdSpentOnIap", value);
            // The setter keeps Monetization's TotalUsdSpentOnIap in step with the stored value, so
            // assigning through this property rather than writing the key directly keeps both
            // copies equal.
            Monetization.GetInstance().TotalUsdSpentOnIap = value;
        }
    }

    public static int locationNoForAnalytics
    {
        get
        {
            return PlayerPrefs.GetInt("locationNoForAnalytics", 1);
        }
        set
        {
            PlayerPrefs.SetInt("locationNoForAnalytics", value);
        }
    }



    public static string achievementName;
    public static string missionName;
    public static int achievementID;
    public static int missionID;
    /// <summary>
    /// These challenge values from the server are session-only and read 0 until assigned.
    /// </summary>
    public static int challengeCoinCostFromServer;
    public static int challengeGemCostFromServer;
    public static int challengeCoinRewardFromServer;
    public static int challengeGemRewardFromServer;
    public static int challengeCityIDFromServer;

    public static string installSource;
    public static string placementName;
    public static string isAdAvailable;

    /// <summary>
    /// Session-only field, separate from the persisted setlanguageOnce further down; the two names
    /// differ only in letter case.
    /// </summary>
    public static bool setLanguageOnce;
    public static bool isTablet;
    public static bool isGamePlayState;
    /// <summary>
    /// Quest-related flags are persisted and read false until set; shouldActivateQuestForPlayer
    /// gates every quest save, load and reset below.
    /// </summary>
    public static bool isLowPayoutQuestBucket {
        get {
            return PlayerPrefsX.GetBool("isLowPayoutQuestBucket", false);
        }
        set {
            PlayerPrefsX.SetBool("isLowPayoutQuestBucket", value);
        }
    }

    public static bool shouldActivateQuestForPlayer {
        get {
            return PlayerPrefsX.GetBool("shouldActivateQuestForPlayer", false);
        }
        set {
            PlayerPrefsX.SetBool("shouldActivateQuestForPlayer", value);
        }
    }

    public static bool isPlayerEligibleForQuestSetOnce {
        get {
            return PlayerPrefsX.GetBool("isPlayerEligibleForQuestSetOnce", false);
        }
        set {
            PlayerPrefsX.SetBool("isPlayerEligibleForQuestSetOnce", value);
        }
    }


    /// <summary>
    /// Session-only gameplay state, reset to defaults on each launch.
    /// </summary>
    public static bool pluginsInitialized;
    public static int levelNumber;
    public static int challangeLevelNumber;
    public static int seasonalEventLevelNo;
    public static int totalNoOfCustomers;
    public static int noOfCustomersLostInALevel;
    public static bool pizzaFirstOrder;
    public static bool pizzaUnlockCheese;
    public static int challangeElapsedTime;
    public static string challangeStartTime;
    public static int specificQuestLocationIndex;
    /// <summary>
    /// Session-only copies, separate from the persisted isGoogleplayLoggedinOnce and
    /// isGoogleplayLoggedinOnceFreenCoin properties further down.
    /// </summary>
    public static bool isGoogleplayLoggedinOnceLocal;
    public static bool isGoogleplayLoggedinOnceFreenCoinLocal;

    /// <summary>
    /// Three independent persisted flags, each under its own key and each false until set.
    /// </summary>
    public static bool ow_engagement_1 {
        get {
            return PlayerPrefsX.GetBool("ow_engagement_1", false);
        }
        set {
            PlayerPrefsX.SetBool("ow_engagement_1", value);
        }
    }

    public static bool ow_engagement_2 {
        get {
            return PlayerPrefsX.GetBool("ow_engagement_2", false);
        }
        set {
            PlayerPrefsX.SetBool("ow_engagement_2", value);
        }
    }

    public static bool ow_engagement_3 {
        get {
            return PlayerPrefsX.GetBool("ow_engagement_3", false);
        }
        set {
            PlayerPrefsX.SetBool("ow_engagement_3", value);
        }
    }

    /// <summary>
    /// Persisted flags read false until set on this device.
    /// </summary>
    public static bool isFreshUser {
        get {
            return PlayerPrefsX.GetBool("isFreshUser", false);
        }
        set {
            PlayerPrefsX.SetBool("isFreshUser", value);
        }
    }

    public static bool isFreshUserAwardedWithGems {
        get {
            return PlayerPrefsX.GetBool("isFreshUserAwardedWithGems", false);
        }
        set {
            PlayerPrefsX.SetBool("isFreshUserAwardedWithGems", value);
        }
    }

    /// <summary>
    /// The default is the four-letter string "null", not a null reference, so an unset bucket must
    /// be tested by comparing with that string.
    /// </summary>
    public static string bucketID {
        get {
            return PlayerPrefs.GetString("bucketID", "null");
        }
        set {
            PlayerPrefs.SetString("bucketID", value);
        }
    }

    /// <summary>
    /// Seasonal event numbers here are session-only, while the seasonal flags that follow persist
    /// and read false until set.
    /// </summary>
    public static int seasonalEventCurrentLevelNo;
    public static bool isSeasonalEventEnabled {
        get {
            return PlayerPrefsX.GetBool("isSeasonalEventEnabled", false);
        }
        set {
            PlayerPrefsX.SetBool("isSeasonalEventEnabled", value);
        }
    }

    public static bool isSeasonalEventUnlocked {
        get {
            return PlayerPrefsX.GetBool("isSeasonalEventUnlocked", false);
        }
        set {
            PlayerPrefsX.SetBool("isSeasonalEventUnlocked", value);
        }
    }

    public static bool isSeasonalEventCompleted {
        get {
            return PlayerPrefsX.GetBool("isSeasonalEventCompleted", false);
        }
        set {
            PlayerPrefsX.SetBool("isSeasonalEventCompleted", value);
        }
    }

    public static bool isSeasonalRewardRecieved {
        get {
            return PlayerPrefsX.GetBool("isSeasonalRewardRecieved", false);
        }
        set {
            PlayerPrefsX.SetBool("isSeasonalRewardRecieved", value);
        }
    }

    public static bool isSeasonalEventRewardClaimed {
        get {
            return PlayerPrefsX.GetBool("isSeasonalEventRewardClaimed", false);
        }
        set {
            PlayerPrefsX.SetBool("isSeasonalEventRewardClaimed", value);
        }
    }

    public static int seasonalEventNextLevelNo;
    /// <summary>
    /// The setter stores Shuffle(value) while the getter reads through GetSecureInt with a default
    /// of 1, so the key must only be written through this property for reads to match.
    /// </summary>
    public static int LatestSeasonalEventLevelUnlocked {
        get {
            return GetSecureInt("LatestSeasonalEventLevelUnlocked", 1);
        }
        set {
            PlayerPrefs.SetInt("LatestSeasonalEventLevelUnlocked", Shuffle(value));
        }
    }

    /// <summary>
    /// Persisted flag, separate from the session field setLanguageOnce near the top.
    /// </summary>
    public static bool setlanguageOnce {
        get {
            return PlayerPrefsX.GetBool("setlanguageOnce", false);
        }
        set {
            PlayerPrefsX.SetBool("setlanguageOnce", value);
        }
    }


    /// <summary>
    /// Unlike bucketID and experimentID, the default here is a real null reference, so callers must
    /// null-check before using the string.
    /// </summary>
    public static string SystemOldlanguage {
        get {
            return PlayerPrefs.GetString("SystemOldlanguage", null);
        }
        set {
            PlayerPrefs.SetString("SystemOldlanguage", value);
        }
    }

    /// <summary>
    /// As with bucketID, the default is the literal string "null".
    /// </summary>
    public static string experimentID {
        get {
            return PlayerPrefs.GetString("experimentID", "null");
        }
        set {
            PlayerPrefs.SetString("experimentID", value);
        }
    }

    /// <summary>
    /// Starts at 1 and is not persisted.
    /// </summary>
    public static float loadDelay = 1;

    /// <summary>
    /// Each daily-quest setter writes the flag and then registers its key name with
    /// DailyQuestManager, so DailyQuestManager.Instance must exist whenever one of them is
    /// assigned.
    /// </summary>
    public static bool showOnBoardingForDailyQuest {
        get {
            return PlayerPrefsX.GetBool("showOnBoardingForDailyQuest", false);
        }
        set {
            PlayerPrefsX.SetBool("showOnBoardingForDailyQuest", value);
            // Only the key name and the BoolVal type are passed, not the value itself; the stored
            // value stays in PlayerPrefsX.
            DailyQuestManager.Instance.setPlayerPrefInDictionary("showOnBoardingForDailyQuest", e_DailyQuest_PlayerPrefType.BoolVal);
        }
    }

    public static bool isDailyQuestGeneralOnBoardingDone {
        get {
            return PlayerPrefsX.GetBool("isDailyQuestGeneralOnBoardingDone", false);
        }
        set {
            PlayerPrefsX.SetBool("isDailyQuestGeneralOnBoardingDone", value);
            DailyQuestManager.Instance.setPlayerPrefInDictionary("isDailyQuestGeneralOnBoardingDone", e_DailyQuest_PlayerPrefType.BoolVal);
        }
    }

    public static bool isDailyQuestClaimOnBoardingDone {
        get {
            return PlayerPrefsX.GetBool("isDailyQuestClaimOnBoardingDone", false);
        }
        set {
            PlayerPrefsX.SetBool("isDailyQuestClaimOnBoardingDone", value);
            DailyQuestManager.Instance.setPlayerPrefInDictionary("isDailyQuestClaimOnBoardingDone", e_DailyQuest_PlayerPrefType.BoolVal);
        }
    }

    public static bool isDailyQuestClaimProgressReward {
        get {
            return PlayerPrefsX.GetBool("isDailyQuestClaimProgressReward", false);
        }
        set {
            PlayerPrefsX.SetBool("isDailyQuestClaimProgressReward", value);
            DailyQuestManager.Instance.setPlayerPrefInDictionary("isDailyQuestClaimProgressReward", e_DailyQuest_PlayerPrefType.BoolVal);
        }
    }

    public static bool isDailyQuestClaimOnGrandReward {
        get {
            return PlayerPrefsX.GetBool("isDailyQuestClaimOnGrandReward", false);
        }
        set {
            PlayerPrefsX.SetBool("isDailyQuestClaimOnGrandReward", value);
            DailyQuestManager.Instance.setPlayerPrefInDictionary("isDailyQuestClaimOnGrandReward", e_DailyQuest_PlayerPrefType.BoolVal);
        }
    }

    /// <summary>
    /// The stored key is "isDailyQuestClaimOnGrandRewardInstruction", not the property name, so
    /// searching prefs by the property name will not find it.
    /// </summary>
    public static bool isDailyQuestGrandRewardInstruction {
        get {
            return PlayerPrefsX.GetBool("isDailyQuestClaimOnGrandRewardInstruction", false);
        }
        set {
            PlayerPrefsX.SetBool("isDailyQuestClaimOnGrandRewardInstruction", value);
            DailyQuestManager.Instance.setPlayerPrefInDictionary("isDailyQuestClaimOnGrandRewardInstruction", e_DailyQuest_PlayerPrefType.BoolVal);
        }
    }

    /// <summary>
    /// Defaults to true, so the popup is enabled until something stores false.
    /// </summary>
    public static bool autoEnableQuestPopup {
        get {
            return PlayerPrefsX.GetBool("autoEnableQuestPopup", true);
        }
        set {
            PlayerPrefsX.SetBool("autoEnableQuestPopup", value);
        }
    }

    public static bool isGiftBoxClaimed {
        get {
            return PlayerPrefsX.GetBool("isGiftBoxClaimed", false);
        }
        set {
            PlayerPrefsX.SetBool("isGiftBoxClaimed", value);
        }
    }

    /// <summary>
    /// Both guards must pass or nothing is written. Each array element goes to its own key built
    /// from a prefix and the index, so the array length at save time decides how many keys exist.
    /// isQuestClaimed, isQuestUnlocked and specificQuestLocationIndex, which LoadQuestData reads,
    /// are not written here.
    /// </summary>
    public static void SaveQuestData() {
        if(!shouldActivateQuestForPlayer) {
            return;
        }

        if(!CustomQuestManager.isEligibleForQuest) {
            return;
        }

        // With three running quests, for example, this writes "currentRunningQuests0",
        // "currentRunningQuests1" and "currentRunningQuests2", each holding a shuffled value.
        for(int i = 0;i < CustomQuestManager.currentRunningQuests.Length;i++) {
            PlayerPrefs.SetInt("currentRunningQuests" + i,Shuffle(CustomQuestManager.currentRunningQuests[i]));
        }
        for(int i = 0;i < CustomQuestManager.currentRunningQuestType.Length;i++) {
            PlayerPrefs.SetInt("currentRunningQuestType" + i,Shuffle(CustomQuestManager.currentRunningQuestType[i]));
        }
        // levelUnlocked and specificQuestLocation are stored as plain ints and
        // locationUnlockedForQuest as bools, while the quest ids and types are passed through
        // Shuffle; LoadQuestData reads each group back the same way.
        for(int i = 0;i < CustomQuestManager.levelUnlocked.Length;i++) {
            PlayerPrefs.SetInt("levelUnlocked" + i,CustomQuestManager.levelUnlocked[i]);
        }
        for(int i = 0;i < CustomQuestManager.locationUnlockedForQuest.Length;i++) {
            PlayerPrefsX.SetBool("locationUnlockedForQuest" + i,CustomQuestManager.locationUnlockedForQuest[i]);
        }
        for(int i = 0;i < CustomQuestManager.specificQuestLocation.Length;i++) {
            PlayerPrefs.SetInt("specificQuestLocation" + i,CustomQuestManager.specificQuestLocation[i]);
        }
        for(int i = 0;i < CustomQuestManager.completedClearCommonQuestID.Length;i++) {
            PlayerPrefs.SetInt("completedClearCommonQuestID" + i,Shuffle(CustomQuestManager.completedClearCommonQuestID[i]));
        }
        for(int i = 0;i < CustomQuestManager.completedClearSpecificQuestID.Length;i++) {
            PlayerPrefs.SetInt("completedClearSpecificQuestID" + i,Shuffle(CustomQuestManager.completedClearSpecificQuestID[i]));
        }
        for(int i = 0;i < CustomQuestManager.completedCollectCommonQuestID.Length;i++) {
            PlayerPrefs.SetInt("completedCollectCommonQuestID" + i,Shuffle(CustomQuestManager.completedCollectCommonQuestID[i]));
        }
        for(int i = 0;i < CustomQuestManager.completedCollectSpecificQuestID.Length;i++) {
            PlayerPrefs.SetInt("completedCollectSpecificQuestID" + i,Shuffle(CustomQuestManager.completedCollectSpecificQuestID[i]));
        }
        for(int i = 0;i < CustomQuestManager.completedServeCommonQuestID.Length;i++) {
            PlayerPrefs.SetInt("completedServeCommonQuestID" + i,Shuffle(CustomQuestManager.completedServeCommonQuestID[i]));
        }
        for(int i = 0;i < CustomQuestManager.completedServeSpecificQuestID.Length;i++) {
            PlayerPrefs.SetInt("completedServeSpecificQuestID" + i,Shuffle(CustomQuestManager.completedServeSpecificQuestID[i]));
        }
        // Flushes all the writes above to disk at once instead of waiting for Unity's own save.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Mirrors SaveQuestData under the same two guards. Arrays not reallocated here, such as
    /// currentRunningQuests and the completed-ID arrays, must already have their intended length,
    /// since it decides how many keys are read.
    /// </summary>
    public static void LoadQuestData() {
        if(!shouldActivateQuestForPlayer) {
            return;
        }

        if(!CustomQuestManager.isEligibleForQuest) {
            return;
        }

        for(int i = 0;i < CustomQuestManager.currentRunningQuests.Length;i++) {
            // A missing key yields -1, which goes through Unshuffle like any stored value.
            CustomQuestManager.currentRunningQuests[i] = Unshuffle(PlayerPrefs.GetInt("currentRunningQuests" + i,-1));
        }
        for(int i = 0;i < CustomQuestManager.currentRunningQuestType.Length;i++) {
            CustomQuestManager.currentRunningQuestType[i] = Unshuffle(PlayerPrefs.GetInt("currentRunningQuestType" + i,-1));
        }
        // These three arrays are rebuilt with totalCitiesImplemented + 1 slots before reading;
        // with 10 cities, for example, keys "levelUnlocked0" to "levelUnlocked10" are read and any
        // missing one gives -1.
        CustomQuestManager.levelUnlocked = new int[Global.totalCitiesImplemented + 1];
        for(int i = 0;i < CustomQuestManager.levelUnlocked.Length;i++) {
            CustomQuestManager.levelUnlocked[i] = PlayerPrefs.GetInt("levelUnlocked" + i,-1);
        }
        CustomQuestManager.locationUnlockedForQuest = new bool[Global.totalCitiesImplemented + 1];
        for(int i = 0;i < CustomQuestManager.locationUnlockedForQuest.Length;i++) {
            CustomQuestManager.locationUnlockedForQuest[i] = PlayerPrefsX.GetBool("locationUnlockedForQuest" + i,false);
        }
        CustomQuestManager.specificQuestLocation = new int[Global.totalCitiesImplemented + 1];
        for(int i = 0;i < CustomQuestManager.specificQuestLocation.Length;i++) {
            CustomQuestManager.specificQuestLocation[i] = PlayerPrefs.GetInt("specificQuestLocation" + i,-1);
        }
        // Both loops are bounded by CustomQuestManager.currentQuest.Length, so isQuestClaimed and
        // isQuestUnlocked must be at least that long or indexing throws.
        for(int i = 0;i < CustomQuestManager.currentQuest.Length;i++) {
            isQuestClaimed[i] = PlayerPrefsX.GetBool("isQuestClaimed" + i,false);
        }
        for(int i = 0;i < CustomQuestManager.currentQuest.Length;i++) {
            isQuestUnlocked[i] = PlayerPrefsX.GetBool("isQuestUnlocked" + i,false);
        }
        // Defaults to 0 when no index has been stored.
        specificQuestLocationIndex = PlayerPrefs.GetInt("specificQuestLocationIndex",0);
        for(int i = 0;i < CustomQuestManager.completedClearCommonQuestID.Length;i++) {
            CustomQuestManager.completedClearCommonQuestID[i] = Unshuffle(PlayerPrefs.GetInt("completedClearCommonQuestID" + i,-1));
        }
        for(int i = 0;i < CustomQuestManager.completedClearSpecificQuestID.Length;i++) {
            CustomQuestManager.completedClearSpecificQuestID[i] = Unshuffle(PlayerPrefs.GetInt("completedClearSpecificQuestID" + i,-1));
        }
        for(int i = 0;i < CustomQuestManager.completedCollectCommonQuestID.Length;i++) {
            CustomQuestManager.completedCollectCommonQuestID[i] = Unshuffle(PlayerPrefs.GetInt("completedCollectCommonQuestID" + i,-1));
        }
        for(int i = 0;i < CustomQuestManager.completedCollectSpecificQuestID.Length;i++) {
            CustomQuestManager.completedCollectSpecificQuestID[i] = Unshuffle(PlayerPrefs.GetInt("completedCollectSpecificQuestID" + i,-1));
        }
        for(int i = 0;i < CustomQuestManager.completedServeCommonQuestID.Length;i++) {
            CustomQuestManager.completedServeCommonQuestID[i] = Unshuffle(PlayerPrefs.GetInt("completedServeCommonQuestID" + i,-1));
        }
        for(int i = 0;i < CustomQuestManager.completedServeSpecificQuestID.Length;i++) {
            CustomQuestManager.completedServeSpecificQuestID[i] = Unshuffle(PlayerPrefs.GetInt("completedServeSpecificQuestID" + i,-1));
        }
        // Set once all quest data is in place, for AchievementsState to act on.
        AchievementsState.waitForInitialization = true;
    }

    /// <summary>
    /// Under the same two guards, puts quest progress back to a fresh state. Arrays are replaced in
    /// memory, but only locationUnlockedForQuest, isQuestClaimed, isQuestUnlocked and
    /// isGiftBoxClaimed are written to prefs here, so other stored quest keys keep their old values
    /// until SaveQuestData runs. PlayerPrefs.Save is not called.
    /// </summary>
    public static void ResetQuestData() {
        if(!shouldActivateQuestForPlayer) {
            return;
        }

        if(!CustomQuestManager.isEligibleForQuest) {
            return;
        }
        // CitySelectionState.instance itself must be non-null; only the callout object is checked.
        if(CitySelectionState.instance.questCallout != null) {
            CitySelectionState.instance.questCallout.SetActive(true);
        }
        // Fresh arrays are zero-filled: three quest slots and ten entries for each completed-ID
        // list, while LoadQuestData fills missing entries with -1 instead.
        CustomQuestManager.currentQuest = new Quest[3];
        CustomQuestManager.currentRunningQuests = new int[3];
        CustomQuestManager.currentRunningQuestType = new int[3];
        CustomQuestManager.levelUnlocked = new int[Global.totalCitiesImplemented + 1];
        CustomQuestManager.completedClearCommonQuestID = new int[10];
        CustomQuestManager.completedClearSpecificQuestID = new int[10];
        CustomQuestManager.completedCollectSpecificQuestID = new int[10];
        CustomQuestManager.completedCollectCommonQuestID = new int[10];
        CustomQuestManager.completedServeCommonQuestID = new int[10];
        CustomQuestManager.completedServeSpecificQuestID = new int[10];

        // locationUnlockedForQuest keeps its current length and is cleared in place; the
        // assignment inside the call both sets the element to false and passes false to be stored.
        for(int i = 0;i < CustomQuestManager.locationUnlockedForQuest.Length;i++) {
            PlayerPrefsX.SetBool("locationUnlockedForQuest" + i, CustomQuestManager.locationUnlockedForQuest[i] = false);
        }

        // Each counter has a global and an in-location form, and both are zeroed together.
        CustomQuestManager.totalNoOfAngryCustServed = 0;
        CustomQuestManager.totalNoOfAngryCustServedInLoc = 0;

        CustomQuestManager.totalDrinksServed = 0;
        CustomQuestManager.totalDrinksServedInLoc = 0;

        CustomQuestManager.uniqueLevels = 0;
        CustomQuestManager.uniqueLevelsInLoc = 0;

        CustomQuestManager.anyLevel = 0;
        CustomQuestManager.anyLevelInLoc = 0;

        //Level Update
        CustomQuestManager.totalCustServed = 0;
        CustomQuestManager.totalCustServedInLoc = 0;

        CustomQuestManager.served2orMoreOrder = 0;
        CustomQuestManager.served2orMoreOrderInLoc = 0;

        CustomQuestManager.servedWithin3Sec = 0;
        CustomQuestManager.servedWithin3SecInLoc = 0;

        CustomQuestManager.uniqueLevelsWith2Stars = 0;
        CustomQuestManager.uniqueLevelsWith2StarsInLoc = 0;

        CustomQuestManager.uniqueLevelsWith3Stars = 0;
        CustomQuestManager.uniqueLevelsWith3StarsInLoc = 0;

        CustomQuestManager.noOfCustGaveTips = 0;
        CustomQuestManager.noOfCustGaveTipsInLoc = 0;

        CustomQuestManager.uniqueLevelsCompletedWithoutMissingCust = 0;
        CustomQuestManager.uniqueLevelsCompletedWithoutMissingCustInLoc = 0;

        CustomQuestManager.tipsFromAllCustUniqueLevel = 0;
        CustomQuestManager.tipsFromAllCustInLocUniqueLevel = 0;

        // The string forms of the unique-level trackers are emptied along with their counters.
        CustomQuestManager.strUniqueLevels = string.Empty;
        CustomQuestManager.strTipsFromAllCustUniqueLevel = string.Empty;
        CustomQuestManager.strUniqueLevelsCompletedWithoutMissingCust = string.Empty;
        CustomQuestManager.strUniqueLevelsWith2Stars = string.Empty;
        CustomQuestManager.strUniqueLevelsWith3Stars = string.Empty;

        // Goes through the persisted property, so the cleared state is written to prefs.
        isGiftBoxClaimed = false;

        // Bounded by isQuestClaimed.Length, so isQuestUnlocked must be at least as long; each
        // cleared flag is written to prefs straight away.
        for(int i = 0;i < isQuestClaimed.Length;i++) {
            isQuestClaimed[i] = false;
            PlayerPrefsX.SetBool("isQuestClaimed" + i,isQuestClaimed[i]);
            isQuestUnlocked[i] = false;
            PlayerPrefsX.SetBool("isQuestUnlocked" + i,isQuestUnlocked[i]);
        }
    }

    /// <summary>
    /// Writes every entry, shuffled, under its own indexed key.
    /// </summary>
    public static void SavechalRemTimeForNotiInSec() {
        for(int i = 0;i < challangeRemaingTimeForNotifiInSec.Length;i++) {
            PlayerPrefs.SetInt("challangeRemaingTimeForNotifiInSec" + i,Shuffle(challangeRemaingTimeForNotifiInSec[i]));
        }
    }

    /// <summary>
    /// Writes just entry i, so i must be a valid index into the array.
    /// </summary>
    public static void SavechalRemTimeForNotiInSec(int i) {
        PlayerPrefs.SetInt("challangeRemaingTimeForNotifiInSec" + i,Shuffle(challangeRemaingTimeForNotifiInSec[i]));
    }

    public static void LoadchalRemTimeForNotiInSec() {
        for(int i = 0;i < challangeRemaingTimeForNotifiInSec.Length;i++) {
            // The default is Shuffle(0), so a missing key goes through Unshuffle in the same form
            // as a stored value.
            challangeRemaingTimeForNotifiInSec[i] = Unshuffle(PlayerPrefs.GetInt("challangeRemaingTimeForNotifiInSec" + i,Shuffle(0)));
        }
    }

    /// <summary>
    /// Dates are stored as plain strings, not shuffled; LoadnotificationDateForChallenge returns an
    /// empty string for any index never saved.
    /// </summary>
    public static void SavenotificationDateForChallenge() {
        for(int i = 0;i < notificationDateForChallenge.Length;i++) {
            PlayerPrefs.SetString("notificationDateForChallenge" + i,notificationDateForChallenge[i]);
        }
    }

    public static void SavenotificationDateForChallenge(int i) {
        PlayerPrefs.SetString("notificationDateForChallenge" + i,notificationDateForChallenge[i]);
    }

    public static void LoadnotificationDateForChallenge() {
        for(int i = 0;i < notificationDateForChallenge.Length;i++) {
            notificationDateForChallenge[i] = PlayerPrefs.GetString("notificationDateForChallenge" + i,string.Empty);
        }
    }
    public static bool tappedInside;
    /// <summary>
    /// Captured in local time when the class's static fields are first initialized, not when it is
    /// first read.
    /// </summary>
    private static DateTime savedDate = DateTime.Now;

    public static int upgradeItemID;
    public static int itemNextUpgradeLevel;
    public static int inviteCount;
    public static int noOfFriendsInvited;

    //Source Type and Name -> Analytics 
    public static string sourceType;    //e.g Scraper, Shop
    public static string sourceName;    // e.g normal scapper, offers
    public static string transitionType;     //e.g Page transition
    public static string newScreenTab;  // e.g Game Shop page, North American location

    /// <summary>
    /// Defaults to -1 when no city has been stored.
    /// </summary>
    public static int cityIDForEnableChallenge
    {
        get
        {
            return PlayerPrefs.GetInt("cityIDForEnableChallenge", (-1));
        }
        set
        {
            PlayerPrefs.SetInt("cityIDForEnableChallenge", value);
        }
    }
    /// <summary>
    /// Session-only quest analytics values; questGC and questPC start at 0.
    /// </summary>
    public static string questSourceScreen;
    public static string questLoadReason;
    public static int itemCurrentUpgradeLevel;

    public static bool questFTUE;
    public static bool questNotification;

    public static int questGC = 0;
    public static int questPC = 0;

    public static int questId;

    /// <summary>
    /// Stored as a plain int and reads 0 until set.
    /// </summary>
    public static int upgradeNotificationTime {
        get {
            return PlayerPrefs.GetInt("upgradeNotificationTime", 0);
        }
        set {
            PlayerPrefs.SetInt("upgradeNotificationTime", value);
        }
    }
    public static bool allLevelComplete;

    /// <summary>
    /// Session-only server switches, false until assigned.
    /// </summary>
    public static bool isStarterPackEnabledOnServer;
    public static bool isPeriodicOfferEnabledOnServer;

    public static bool isMaintenanceEnabledOnServer;
    /// <summary>
    /// Defaults to true, unlike most flags here.
    /// </summary>
    public static bool isGoogleplayLoggedinOnce {
        get {
            return PlayerPrefsX.GetBool("isGoogleplayLoggedinOnce", true);
        }
        set {
            PlayerPrefsX.SetBool("isGoogleplayLoggedinOnce", value);
        }
    }

    public static bool isGoogleplayLoggedinOnceFreenCoin {
        get {
            return PlayerPrefsX.GetBool("isGoogleplayLoggedinOnceFreenCoin", false);
        }
        set {
            PlayerPrefsX.SetBool("isGoogleplayLoggedinOnceFreenCoin", value);
        }
    }

    /// <summary>
    /// Stored under the short key "CFT" rather than the property name, and reads true until set.
    /// </summary>
    public static bool ChallengeFirstTime {
        get {
            return PlayerPrefsX.GetBool("CFT", true);
        }
        set {
            PlayerPrefsX.SetBool("CFT", value);
        }
    }

    /// <summary>
    /// Stored under "RUP" and reads true until set.
    /// </summary>
    public static bool Enable_count {
        get {
            return PlayerPrefsX.GetBool("RUP", true);
        }
        set {
            PlayerPrefsX.SetBool("RUP", value);
        }
    }

    /// <summary>
    /// Stored under "PLU" and reads false until set.
    /// </summary>
    public static bool isPlayerLevelUp {
        get {
            return PlayerPrefsX.GetBool("PLU", false);
        }
        set {
            PlayerPrefsX.SetBool("PLU", value);
        }
    }

    public static bool IsDemoLevelCompleted {
        get {
            return PlayerPrefsX.GetBool("IsDemoLevelCompleted", false);
        }
        set {
            PlayerPrefsX.SetBool("IsDemoLevelCompleted", value);
        }
    }

    /// <summary>
    /// Plain static float, not persisted.
    /// </summary>
    public static float totalSecondsForPlayerLevelUp = 0.2f;

    /// <summary>
    /// Each onboarding flag below is persisted under its own property name, reads false until set,
    /// and has no side effects.
    /// </summary>
    public static bool isPastaOnBoardingDone {
        get {
            return PlayerPrefsX.GetBool("isPastaOnBoardingDone", false);
        }
        set {
            PlayerPrefsX.SetBool("isPastaOnBoardingDone", value);
        }
    }

    public static bool isWhitePastaOnBoardingDone {
        get {
            return PlayerPrefsX.GetBool("isWhitePastaOnBoardingDone", false);
        }
        set {
            PlayerPrefsX.SetBool("isWhitePastaOnBoardingDone", value);
        }
    }

    public static bool isCoffeeOnBoardingDone {
        get {
            return PlayerPrefsX.GetBool("isCoffeeOnBoardingDone", false);
        }
        set {
            PlayerPrefsX.SetBool("isCoffeeOnBoardingDone", value);
        }
    }

    public static bool isGarlicBreadOnBoardingDone {
        get {
            return PlayerPrefsX.GetBool("isGarlicBreadOnBoardingDone", false);
        }
        set {
            PlayerPrefsX.SetBool("isGarlicBreadOnBoardingDone", value);
        }
    }

    public static bool isLevelUpOnBoardingDone {
        get {
            return PlayerPrefsX.GetBool("isLevelUpOnBoardingDone", false);
        }
        set {
            PlayerPrefsX.SetBool("isLevelUpOnBoardingDone", value);
        }
    }

    public static bool isBurnedPastaOnBoardingDone {
        get {
            return PlayerPrefsX.GetBool("isBurnedPastaOnBoardingDone", false);
        }
        set {
            PlayerPrefsX.SetBool("isBurnedPastaOnBoardingDone", value);
        }
    }

    public static bool isBasilUnlockedOnBoardingDone {
        get {
            return PlayerPrefsX.GetBool("isBasilUnlockedOnBoardingDone", false);
        }
        set {
            PlayerPrefsX.SetBool("isBasilUnlockedOnBoardingDone", value);
        }
    }

    public static bool isCheeseUnlockedOnBoardingDone {
        get {
            return PlayerPrefsX.GetBool("isCheeseUnlockedOnBoardingDone", false);
        }
        set {
            PlayerPrefsX.SetBool("isCheeseUnlockedOnBoardingDone", value);
        }
    }
    
    public static bool isOlivesUnlockedOnBoardingDone {
        get {
            return PlayerPrefsX.GetBool("isOlivesUnlockedOnBoardingDone", false);
        }
        set {
            PlayerPrefsX.SetBool("isOlivesUnlockedOnBoardingDone", value);
        }
    }

    public static bool isLemonTeaOnBoardingDone {
        get {
            return PlayerPrefsX.GetBool("isLemonTeaOnBoardingDone", false);
        }
        set {
            PlayerPrefsX.SetBool("isLemonTeaOnBoardingDone", value);
        }
    }

    public static bool isCheeseCakeOnBoardingDone {
        get {
            return PlayerPrefsX.GetBool("isCheeseCakeOnBoardingDone", false);
        }
        set {
            PlayerPrefsX.SetBool("isCheeseCakeOnBoardingDone", value);
        }
    }

    /// <summary>
    /// Like the flags above, false until stored and persisted under its own name.
    /// </summary>
    public static bool isRanOutOfCheeseOnBoardingDone {
        get {
            return PlayerPrefsX.GetBool("isRanOutOfCheeseOnBoardingDone", false);
        }
        set {
            PlayerPrefsX.SetBool("isRanOutOfCheeseOnBoardingDone", value);
        }
    }

    /// <summary>
    /// Last of the onboarding flags, with the same pattern: false until stored, no side effects.
    /// </summary>
    public static bool isRanOutOfBruschettaOnBoardingDone {
        get {
            return PlayerPrefsX.GetBool("isRanOutOfBruschettaOnBoardingDone", false);
        }
        set {
            PlayerPrefsX.SetBool("isRanOutOfBruschettaOnBoardingDone", value);
        }
    }
}
