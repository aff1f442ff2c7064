/*
 * Keeps player progress, unlocks, tutorial flags, offer state and other counters in Unity's
 * PlayerPrefs store, each behind a static property that reads or writes one key on every access
 * with no cached copy, so any code touching the same property shares the same state. Booleans go
 * through PlayerPrefsX with a false default. Most integers are written as Shuffle(value) and read
 * back through GetSecureInt or GetSecureInt2, while a few integers and all strings use PlayerPrefs
 * directly. No setter here calls PlayerPrefs.Save directly. A Start method copies the instance's
 * cityID into a shared key, and ReverseString is a standalone string helper.
 */
using UnityEngine;

public partial class Global : MonoBehaviour
{
    /// <summary>
    /// Booleans go through PlayerPrefsX because PlayerPrefs has only int, float and string setters.
    /// The key here is a string literal that matches the property name, so renaming the property
    /// leaves saved data alone, but editing the literal orphans the old value.
    /// </summary>
    public static bool isAutoCookerPurchasedForBubbleTea
    {
        get { return PlayerPrefsX.GetBool("isAutoCookerPurchasedForBubbleTea", false); }
        set
        {
            PlayerPrefsX.SetBool("isAutoCookerPurchasedForBubbleTea", value);
        }
    }
    /// <summary>
    /// The setter stores Shuffle(value), not value, and the getter reads the same key through
    /// GetSecureInt with 0 as default. Any other code touching this key must use the same pair, not
    /// plain PlayerPrefs.GetInt or SetInt. The key comes from nameof, so renaming the property also
    /// renames the key, and existing players would fall back to 0. An increment such as
    /// NoOfBubbleTeaServed++ does a full read through GetSecureInt, adds one, and writes Shuffle of
    /// the new total.
    /// </summary>
    public static int NoOfBubbleTeaServed { get { return GetSecureInt(nameof(NoOfBubbleTeaServed), 0); } set { PlayerPrefs.SetInt(nameof(NoOfBubbleTeaServed), Shuffle(value)); } }
    /// <summary>
    /// Kept under its own key. Nothing here links it to the total above, so callers must update
    /// each count themselves.
    /// </summary>
    public static int NoOfBubbleTeaFortuneCookiesServed { get { return GetSecureInt(nameof(NoOfBubbleTeaFortuneCookiesServed), 0); } set { PlayerPrefs.SetInt(nameof(NoOfBubbleTeaFortuneCookiesServed), Shuffle(value)); } }

    public static bool Islevel_1_BubbleteaOnboardingDone //level 1 Onboarding tutorial
    {
        // The stored key has no underscore after the 1, unlike the property name. Code reading
        // this flag by key must use that literal, and changing it would reset the flag to false
        // for existing saves.
        get { return PlayerPrefsX.GetBool("Islevel_1BubbleteaOnboardingDone", false); }
        set { PlayerPrefsX.SetBool("Islevel_1BubbleteaOnboardingDone", value); }
    }
    public static bool Islevel_18_BubbleteaOnboardingDone // level 18 Onboarding tutorial
    {
        // This key matches the property name exactly, unlike the level 1 flag above.
        get { return PlayerPrefsX.GetBool("Islevel_18_BubbleteaOnboardingDone", false); }
        set { PlayerPrefsX.SetBool("Islevel_18_BubbleteaOnboardingDone", value); }
    }

    public static bool Islevel_1_FishAndOnboardingDone//level 1 Onboarding tutorial
    {
        get { return PlayerPrefsX.GetBool("Islevel_1_FishAndOnboardingDone", false); }
        set { PlayerPrefsX.SetBool("Islevel_1_FishAndOnboardingDone", value); }
    }

    /// <summary>
    /// Per-dish served counters use the same Shuffle write and GetSecureInt read, each with 0 as
    /// its default.
    /// </summary>
    public static  int NoOfCherryTartServed { get { return GetSecureInt(nameof(NoOfCherryTartServed), 0); } set { PlayerPrefs.SetInt(nameof(NoOfCherryTartServed), Shuffle(value)); } }
    public static  int NoOfCodServed { get { return GetSecureInt(nameof(NoOfCodServed), 0); } set { PlayerPrefs.SetInt(nameof(NoOfCodServed), Shuffle(value)); } }
    public static  int NoOfCrumpetServed { get { return GetSecureInt(nameof(NoOfCrumpetServed), 0); } set { PlayerPrefs.SetInt(nameof(NoOfCrumpetServed), Shuffle(value)); } }

    /// <summary>
    /// Unlock state is kept as an integer, not a bool, and reads as 0 until written. The value that
    /// means unlocked is up to the callers.
    /// </summary>
    public static  int FishAndChipsHandCutChipsUnlock { get { return GetSecureInt(nameof(FishAndChipsHandCutChipsUnlock), 0); } set { PlayerPrefs.SetInt(nameof(FishAndChipsHandCutChipsUnlock), Shuffle(value)); } }
    public static  int FishAndChipsMustardUnlock { get { return GetSecureInt(nameof(FishAndChipsMustardUnlock), 0); } set { PlayerPrefs.SetInt(nameof(FishAndChipsMustardUnlock), Shuffle(value)); } }
    public static  int FishAndChipsMushyBeansUnlock { get { return GetSecureInt(nameof(FishAndChipsMushyBeansUnlock), 0); } set { PlayerPrefs.SetInt(nameof(FishAndChipsMushyBeansUnlock), Shuffle(value)); } }
    public static  int FishAndChipsFoodWarmerUnlock { get { return GetSecureInt(nameof(FishAndChipsFoodWarmerUnlock), 0); } set { PlayerPrefs.SetInt(nameof(FishAndChipsFoodWarmerUnlock), Shuffle(value)); } }
    public static  int FishAndChipsCrumpetUnlock { get { return GetSecureInt(nameof(FishAndChipsCrumpetUnlock), 0); } set { PlayerPrefs.SetInt(nameof(FishAndChipsCrumpetUnlock), Shuffle(value)); } }
    /// <summary>
    /// Because the key comes from nameof, it carries the spelling CherryTrat. Changing that
    /// spelling in the property name also changes the key and drops saved unlock state.
    /// </summary>
    public static  int FishAndChipsCherryTratUnlock { get { return GetSecureInt(nameof(FishAndChipsCherryTratUnlock), 0); } set { PlayerPrefs.SetInt(nameof(FishAndChipsCherryTratUnlock), Shuffle(value)); } }

    /// <summary>
    /// Unlike the counters above, this one passes 8 as the default to GetSecureInt, so a save that
    /// never wrote it starts from 8 rather than 0.
    /// </summary>
    public static  int FishAndChipsCherryTratCount { get { return GetSecureInt(nameof(FishAndChipsCherryTratCount), 8); } set { PlayerPrefs.SetInt(nameof(FishAndChipsCherryTratCount), Shuffle(value)); } }


    public static  string LevelsPlayedAlpine
    {
        // Stored as a raw string with no Shuffle step, and an unset key reads as an empty string.
        // Any caller that parses it must handle that empty case; the format is whatever the writer
        // chose.
        get { return PlayerPrefs.GetString(nameof(LevelsPlayedAlpine), string.Empty); }
        set { PlayerPrefs.SetString(nameof(LevelsPlayedAlpine), value); }
    }
    public static  string TotalLevelsPlayedAlpine
    {
        // A separate key from LevelsPlayedAlpine; nothing here keeps the two strings in step.
        get { return PlayerPrefs.GetString(nameof(TotalLevelsPlayedAlpine), string.Empty); }
        set { PlayerPrefs.SetString(nameof(TotalLevelsPlayedAlpine), value); }
    }

    public static  bool TeachBratwurstDone
    {
        // Tutorial completion flags like this read false until set, so the tutorial counts as not
        // done on a fresh save.
        get { return PlayerPrefsX.GetBool("TeachBratwurstDone", false); }
        set { PlayerPrefsX.SetBool("TeachBratwurstDone", value); }
    }
    public static  bool TeachRostiDone
    {
        get { return PlayerPrefsX.GetBool("TeachRostiDone", false); }
        set { PlayerPrefsX.SetBool("TeachRostiDone", value); }
    }


    /// <summary>
    /// The Alpine counters follow the same Shuffle and GetSecureInt pattern, all with 0 as default.
    /// </summary>
    public static  int NoOfLevelsCompleted3StarsAlpine { get { return GetSecureInt(nameof(NoOfLevelsCompleted3StarsAlpine), 0); } set { PlayerPrefs.SetInt(nameof(NoOfLevelsCompleted3StarsAlpine), Shuffle(value)); } }
    public static  int NoOfPotSServed { get { return GetSecureInt(nameof(NoOfPotSServed), 0); } set { PlayerPrefs.SetInt(nameof(NoOfPotSServed), Shuffle(value)); } }
    public static  int NoOfCustomersServedIn7SecondsAlpine { get { return GetSecureInt(nameof(NoOfCustomersServedIn7SecondsAlpine), 0); } set { PlayerPrefs.SetInt(nameof(NoOfCustomersServedIn7SecondsAlpine), Shuffle(value)); } }
    public static  int NoOfBlackForestCakeServed { get { return GetSecureInt(nameof(NoOfBlackForestCakeServed), 0); } set { PlayerPrefs.SetInt(nameof(NoOfBlackForestCakeServed), Shuffle(value)); } }

    /// <summary>
    /// This area has four independent auto-cooker keys: timer end, enabled, unlocked and purchased.
    /// Setting one never changes another, so callers must keep them consistent.
    /// </summary>
    public static bool isAutoCookerPurchasedTimerEndAlpine
    {
        get { return PlayerPrefsX.GetBool("isAutoCookerPurchasedTimerEndAlpine", false); }
        set
        {
            PlayerPrefsX.SetBool("isAutoCookerPurchasedTimerEndAlpine", value);
        }
    }
    public static bool isAutoCookerEnabledForAlpine
    {
        get { return PlayerPrefsX.GetBool("isAutoCookerEnabledForAlpine", false); }
        set
        {
            PlayerPrefsX.SetBool("isAutoCookerEnabledForAlpine", value);
        }
    }
    public static bool isAutoCookerUnlockedForAlpine
    {
        get { return PlayerPrefsX.GetBool("isAutoCookerUnlockedForAlpine", false); }
        set
        {
            PlayerPrefsX.SetBool("isAutoCookerUnlockedForAlpine", value);
        }
    }
    /// <summary>
    /// Purchased is stored apart from enabled and unlocked. A true here says nothing about the
    /// other two flags.
    /// </summary>
    public static bool isAutoCookerPurchasedForAlpine
    {
        get { return PlayerPrefsX.GetBool("isAutoCookerPurchasedForAlpine", false); }
        set
        {
            PlayerPrefsX.SetBool("isAutoCookerPurchasedForAlpine", value);
        }
    }

    /// <summary>
    /// Alpine item unlocks are integers read with a default of 0, like the other areas' unlock
    /// values.
    /// </summary>
    public static  int AlpineShorleUnlock { get { return GetSecureInt(nameof(AlpineShorleUnlock), 0); } set { PlayerPrefs.SetInt(nameof(AlpineShorleUnlock), Shuffle(value)); } }
    public static  int AlpineMustardSauceUnlock { get { return GetSecureInt(nameof(AlpineMustardSauceUnlock), 0); } set { PlayerPrefs.SetInt(nameof(AlpineMustardSauceUnlock), Shuffle(value)); } }
    public static  int AlpineSauerkrautUnlock { get { return GetSecureInt(nameof(AlpineSauerkrautUnlock), 0); } set { PlayerPrefs.SetInt(nameof(AlpineSauerkrautUnlock), Shuffle(value)); } }
    public static  int AlpineRostiUnlock { get { return GetSecureInt(nameof(AlpineRostiUnlock), 0); } set { PlayerPrefs.SetInt(nameof(AlpineRostiUnlock), Shuffle(value)); } }
    public static  int AlpineCheeseUnlock { get { return GetSecureInt(nameof(AlpineCheeseUnlock), 0); } set { PlayerPrefs.SetInt(nameof(AlpineCheeseUnlock), Shuffle(value)); } }
    public static  int AlpineFondueUnlock { get { return GetSecureInt(nameof(AlpineFondueUnlock), 0); } set { PlayerPrefs.SetInt(nameof(AlpineFondueUnlock), Shuffle(value)); } }
    public static  int AlpineCurrySauceUnlock { get { return GetSecureInt(nameof(AlpineCurrySauceUnlock), 0); } set { PlayerPrefs.SetInt(nameof(AlpineCurrySauceUnlock), Shuffle(value)); } }
    public static  int AlpineBlackForestCakeUnlocked { get { return GetSecureInt(nameof(AlpineBlackForestCakeUnlocked), 0); } set { PlayerPrefs.SetInt(nameof(AlpineBlackForestCakeUnlocked), Shuffle(value)); } }

    /// <summary>
    /// Passes 8 as the default, matching the other Count properties rather than the 0 used by the
    /// unlock values.
    /// </summary>
    public static  int AlpineBlackForestCakeCount { get { return GetSecureInt(nameof(AlpineBlackForestCakeCount), 8); } set { PlayerPrefs.SetInt(nameof(AlpineBlackForestCakeCount), Shuffle(value)); } }

    /// <summary>
    /// Each seasonal offer has its own over flag. All read false until set, so an offer counts as
    /// live on a fresh save.
    /// </summary>
    public static bool IsThanksGivingOfferOver
    {
        get { return PlayerPrefsX.GetBool("IsThanksGivingOfferOver", false); }
        set
        {
            PlayerPrefsX.SetBool("IsThanksGivingOfferOver", value);
        }
    }

    public static bool IsChineseEventOfferOver
    {
        get { return PlayerPrefsX.GetBool("IsChineseEventOfferOver", false); }
        set
        {
            PlayerPrefsX.SetBool("IsChineseEventOfferOver", value);
        }
    }

    public static bool IsCyberMondayOfferOver
    {
        get { return PlayerPrefsX.GetBool("IsCyberMondayOfferOver", false); }
        set
        {
            PlayerPrefsX.SetBool("IsCyberMondayOfferOver", value);
        }
    }


    /// <summary>
    /// The Thanksgiving and Chinese event offers each keep separate flags for the first automatic
    /// show and for the shows at 24, 48 and 72 hours. Each show can be marked done on its own; none
    /// of these setters touches another flag.
    /// </summary>
    public static bool IsThanksGivingOfferAutoShownOnce
    {
        get { return PlayerPrefsX.GetBool("IsThanksGivingOfferAutoShownOnce", false); }
        set
        {
            PlayerPrefsX.SetBool("IsThanksGivingOfferAutoShownOnce", value);
        }
    }

    /// <summary>
    /// Independent of the first-show flag above. Setting this one leaves
    /// IsThanksGivingOfferAutoShownOnce unchanged.
    /// </summary>
    public static bool IsThanksGivingOfferAutoShownOnceAfter24Hours
    {
        get { return PlayerPrefsX.GetBool("IsThanksGivingOfferAutoShownOnceAfter24Hours", false); }
        set
        {
            PlayerPrefsX.SetBool("IsThanksGivingOfferAutoShownOnceAfter24Hours", value);
        }
    }

    public static bool IsThanksGivingOfferAutoShownOnceAfter48Hours
    {
        get { return PlayerPrefsX.GetBool("IsThanksGivingOfferAutoShownOnceAfter48Hours", false); }
        set
        {
            PlayerPrefsX.SetBool("IsThanksGivingOfferAutoShownOnceAfter48Hours", value);
        }
    }
    public static bool IsThanksGivingOfferAutoShownOnceAfter72Hours
    {
        get { return PlayerPrefsX.GetBool("IsThanksGivingOfferAutoShownOnceAfter72Hours", false); }
        set
        {
            PlayerPrefsX.SetBool("IsThanksGivingOfferAutoShownOnceAfter72Hours", value);
        }
    }

    public static bool IsChineseEventOfferAutoShownOnce
    {
        get { return PlayerPrefsX.GetBool("IsChineseEventOfferAutoShownOnce", false); }
        set
        {
            PlayerPrefsX.SetBool("IsChineseEventOfferAutoShownOnce", value);
        }
    }

    public static bool IsChineseEventOfferAutoShownOnceAfter24Hours
    {
        get { return PlayerPrefsX.GetBool("IsChineseEventOfferAutoShownOnceAfter24Hours", false); }
        set
        {
            PlayerPrefsX.SetBool("IsChineseEventOfferAutoShownOnceAfter24Hours", value);
        }
    }

    public static bool IsChineseEventOfferAutoShownOnceAfter48Hours
    {
        get { return PlayerPrefsX.GetBool("IsChineseEventOfferAutoShownOnceAfter48Hours", false); }
        set
        {
            PlayerPrefsX.SetBool("IsChineseEventOfferAutoShownOnceAfter48Hours", value);
        }
    }

    public static bool IsChineseEventOfferAutoShownOnceAfter72Hours
    {
        get { return PlayerPrefsX.GetBool("IsChineseEventOfferAutoShownOnceAfter72Hours", false); }
        set
        {
            PlayerPrefsX.SetBool("IsChineseEventOfferAutoShownOnceAfter72Hours", value);
        }
    }

    /// <summary>
    /// The Cyber Monday offer has only the first-show flag, with no 24, 48 or 72 hour variants.
    /// </summary>
    public static bool IsCyberMondayOfferAutoShownOnce
    {
        get { return PlayerPrefsX.GetBool("IsCyberMondayOfferAutoShownOnce", false); }
        set
        {
            PlayerPrefsX.SetBool("IsCyberMondayOfferAutoShownOnce", value);
        }
    }

    /// <summary>
    /// Works alongside ThanksGivingOfferCoolDownStartTime further down. This flag and that string
    /// are separate keys and are not cleared or set together here.
    /// </summary>
    public static bool IsThanksGivingOfferCooldownPeriodOn
    {
        get { return PlayerPrefsX.GetBool("IsThanksGivingOfferCooldownPeriodOn", false); }
        set
        {
            PlayerPrefsX.SetBool("IsThanksGivingOfferCooldownPeriodOn", value);
        }
    }

    public static bool IsChineseEventOfferCooldownPeriodOn
    {
        get { return PlayerPrefsX.GetBool("IsChineseEventOfferCooldownPeriodOn", false); }
        set
        {
            PlayerPrefsX.SetBool("IsChineseEventOfferCooldownPeriodOn", value);
        }
    }



    /// <summary>
    /// Read false by default. Setting it does not change the purchase counters or flags below.
    /// </summary>
    public static bool IsThanksGivingOfferConvertedPayer
    {
        get { return PlayerPrefsX.GetBool("IsThanksGivingOfferConvertedPayer", false); }
        set
        {
            PlayerPrefsX.SetBool("IsThanksGivingOfferConvertedPayer", value);
        }
    }

    public static bool IsChineseEventOfferConvertedPayer
    {
        get { return PlayerPrefsX.GetBool("IsChineseEventOfferConvertedPayer", false); }
        set
        {
            PlayerPrefsX.SetBool("IsChineseEventOfferConvertedPayer", value);
        }
    }

    /// <summary>
    /// The count is shuffled like other counters, while Is20DollarIapPurchasedOnce below is a plain
    /// bool. The two are written separately, so code recording a purchase must update both if it
    /// needs both.
    /// </summary>
    public static int NumberOfTimes20DollarIAPPurchased { get { return GetSecureInt(nameof(NumberOfTimes20DollarIAPPurchased), 0); } set { PlayerPrefs.SetInt(nameof(NumberOfTimes20DollarIAPPurchased), Shuffle(value)); } }

    /// <summary>
    /// The start time is kept as an unvalidated string, empty when unset. Code computing a cooldown
    /// from it must parse it in the same format it was written in and handle the empty value.
    /// </summary>
    public static string ThanksGivingOfferCoolDownStartTime
    {
        get { return PlayerPrefs.GetString(nameof(ThanksGivingOfferCoolDownStartTime), string.Empty); }
        set { PlayerPrefs.SetString(nameof(ThanksGivingOfferCoolDownStartTime), value); }
    }

    public static string ChineseEventOfferCoolDownStartTime
    {
        get { return PlayerPrefs.GetString(nameof(ChineseEventOfferCoolDownStartTime), string.Empty); }
        set { PlayerPrefs.SetString(nameof(ChineseEventOfferCoolDownStartTime), value); }
    }

    /// <summary>
    /// Tracks the event above independently of the Chinese event's own flag below.
    /// </summary>
    public static bool Is20DollarIapPurchasedOnce
    {
        get { return PlayerPrefsX.GetBool("Is20DollarIapPurchasedOnce", false); }
        set
        {
            PlayerPrefsX.SetBool("Is20DollarIapPurchasedOnce", value);
        }
    }

    public static bool Is20DollarIapPurchasedOnceChineseEvent
    {
        get { return PlayerPrefsX.GetBool("Is20DollarIapPurchasedOnceChineseEvent", false); }
        set
        {
            PlayerPrefsX.SetBool("Is20DollarIapPurchasedOnceChineseEvent", value);
        }
    }

    /// <summary>
    /// Falls back to 2 rather than 0 when the key has never been written.
    /// </summary>
    [HideInInspector]
    public static int ActiveOfferID{ get { return GetSecureInt(nameof(ActiveOfferID), 2); } set { PlayerPrefs.SetInt(nameof(ActiveOfferID), Shuffle(value)); } }


    /// <summary>
    /// Once true, nothing in this class sets it back to false.
    /// </summary>
    public static bool IsAllChallengeCompleteOnce
    {
        get { return PlayerPrefsX.GetBool("IsAllChallengeCompleteOnce", false); }
        set
        {
            PlayerPrefsX.SetBool("IsAllChallengeCompleteOnce", value);
        }
    }

    /// <summary>
    /// Shuffled like the other counters, with 0 as default.
    /// </summary>
    public static int NumberOfTimesErrorPopUpShown { get { return GetSecureInt(nameof(NumberOfTimesErrorPopUpShown), 0); } set { PlayerPrefs.SetInt(nameof(NumberOfTimesErrorPopUpShown), Shuffle(value)); } }

    /// <summary>
    /// The party bus values use plain PlayerPrefs.GetInt and SetInt with no Shuffle step, so the
    /// stored integer is value itself. These keys must not be mixed with the GetSecureInt readers
    /// used for other counters.
    /// </summary>
    public static int noOfPartyBusFunded
    {
        get
        {
            return PlayerPrefs.GetInt(nameof(noOfPartyBusFunded), 0);
        }
        set
        {
            PlayerPrefs.SetInt(nameof(noOfPartyBusFunded), value);
        }

    }

    /// <summary>
    /// Plain integer under a nameof key, so renaming the property changes the key.
    /// </summary>
    public static int noOfPartyBusRewared
    {
        get
        {
            return PlayerPrefs.GetInt(nameof(noOfPartyBusRewared), 0);
        }
        set
        {
            PlayerPrefs.SetInt(nameof(noOfPartyBusRewared), value);
        }

    }

    /// <summary>
    /// The key literal is lastPartyClaimTim, which differs from the property name. Any code reading
    /// it by key must use that exact string. The value is an unvalidated string that reads empty
    /// until set.
    /// </summary>
    public static string lastPartyClaimTime
    {
        get { return PlayerPrefs.GetString("lastPartyClaimTim", string.Empty); }
        set
        {
            PlayerPrefs.SetString("lastPartyClaimTim", value);
        }
    }


    /// <summary>
    /// Plain integer with 0 as default, stored without Shuffle like the other party bus values.
    /// </summary>
    public static int partyBusLevel
    {
        get
        {
            return PlayerPrefs.GetInt(nameof(partyBusLevel), 0);
        }
        set
        {
            PlayerPrefs.SetInt(nameof(partyBusLevel), value);
        }
    }


    /// <summary>
    /// These flags let analytics events be sent once per save. A caller checks the flag, sends the
    /// event, then sets it true, and nothing here resets it.
    /// </summary>
    public static bool IsPeriodicOfferStartedEventSent {
        get
        {
            return PlayerPrefsX.GetBool("IsPeriodicOfferStartedEventSent", false);
        }
        set
        {
            PlayerPrefsX.SetBool("IsPeriodicOfferStartedEventSent", value);
        }
    }
    
    public static bool IsPeriodicOfferTerminatedEventSent {
        get
        {
            return PlayerPrefsX.GetBool("IsPeriodicOfferTerminatedEventSent", false);
        }
        set
        {
            PlayerPrefsX.SetBool("IsPeriodicOfferTerminatedEventSent", value);
        }
    }

    //TAPAS CITY
    public static  int IsTapasLemonSliceUnlock { get { return GetSecureInt(nameof(IsTapasLemonSliceUnlock), 0); } set { PlayerPrefs.SetInt(nameof(IsTapasLemonSliceUnlock), Shuffle(value)); } }
    /// <summary>
    /// Tapas unlock values follow the same integer unlock pattern as the other areas, with 0 as
    /// default.
    /// </summary>
    public static  int IsTapasPineappleFrescaUnlock { get { return GetSecureInt(nameof(IsTapasPineappleFrescaUnlock), 0); } set { PlayerPrefs.SetInt(nameof(IsTapasPineappleFrescaUnlock), Shuffle(value)); } }
    public static  int IsTapasChorizoUnlock { get { return GetSecureInt(nameof(IsTapasChorizoUnlock), 0); } set { PlayerPrefs.SetInt(nameof(IsTapasChorizoUnlock), Shuffle(value)); } }
    /// <summary>
    /// The key literal spells Taramind while the property spells Tamarind. The literal is what is
    /// stored, so it must stay as is to keep existing saves.
    /// </summary>
    public static  int IsTapasTamarindFrescaUnlock { get { return GetSecureInt("IsTapasTaramindFrescaUnlock", 0); } set { PlayerPrefs.SetInt("IsTapasTaramindFrescaUnlock", Shuffle(value)); } }
    public static  int IsTapasWatermelonFrescaUnlock { get { return GetSecureInt(nameof(IsTapasWatermelonFrescaUnlock), 0); } set { PlayerPrefs.SetInt(nameof(IsTapasWatermelonFrescaUnlock), Shuffle(value)); } }
    public static  int IsTapasPadronPepperUnlock { get { return GetSecureInt(nameof(IsTapasPadronPepperUnlock), 0); } set { PlayerPrefs.SetInt(nameof(IsTapasPadronPepperUnlock), Shuffle(value)); } }
    public static  int IsTapasChilliAioliUnlock { get { return GetSecureInt(nameof(IsTapasChilliAioliUnlock), 0); } set { PlayerPrefs.SetInt(nameof(IsTapasChilliAioliUnlock), Shuffle(value)); } }
    public static  int IsTapasCroquetteUnlock { get { return GetSecureInt(nameof(IsTapasCroquetteUnlock), 0); } set { PlayerPrefs.SetInt(nameof(IsTapasCroquetteUnlock), Shuffle(value)); } }
    public static  int IsTapasBechamelSauceUnlock { get { return GetSecureInt(nameof(IsTapasBechamelSauceUnlock), 0); } set { PlayerPrefs.SetInt(nameof(IsTapasBechamelSauceUnlock), Shuffle(value)); } }
    public static  int IsTapasTresLechesCakeUnlock { get { return GetSecureInt(nameof(IsTapasTresLechesCakeUnlock), 0); } set { PlayerPrefs.SetInt(nameof(IsTapasTresLechesCakeUnlock), Shuffle(value)); } }

    

    /// <summary>
    /// The four Tapas auto-cooker keys are independent, as in the Alpine group, and none of their
    /// setters touches another.
    /// </summary>
    public static bool isAutoCookerUnlockedForTapas
    {
        get { return PlayerPrefsX.GetBool("isAutoCookerUnlockedForTapas", false); }
        set
        {
            PlayerPrefsX.SetBool("isAutoCookerUnlockedForTapas", value);
        }
    }
    public static bool isAutoCookerEnabledForTapas
    {
        get { return PlayerPrefsX.GetBool("isAutoCookerEnabledForTapas", false); }
        set
        {
            PlayerPrefsX.SetBool("isAutoCookerEnabledForTapas", value);
        }
    }
    public static bool isAutoCookerPurchasedForTapas
    {
        get { return PlayerPrefsX.GetBool("isAutoCookerPurchasedForTapas", false); }
        set
        {
            PlayerPrefsX.SetBool("isAutoCookerPurchasedForTapas", value);
        }
    }
    public static bool isAutoCookerPurchasedTimerEndTapas
    {
        get { return PlayerPrefsX.GetBool("isAutoCookerPurchasedTimerEndTapas", false); }
        set
        {
            PlayerPrefsX.SetBool("isAutoCookerPurchasedTimerEndTapas", value);
        }
    }

    


    /// <summary>
    /// Passes 8 as the default, like the other Count properties.
    /// </summary>
    public static  int TapasTresLechesCakeCount { get { return GetSecureInt(nameof(TapasTresLechesCakeCount), 8); } set { PlayerPrefs.SetInt(nameof(TapasTresLechesCakeCount), Shuffle(value)); } }

    /// <summary>
    /// The key literal matches the property's spelling, Wormer.
    /// </summary>
    public static bool isTapasFoodWormerUnlocked
    {
        get { return PlayerPrefsX.GetBool("isTapasFoodWormerUnlocked", false); }
        set
        {
            PlayerPrefsX.SetBool("isTapasFoodWormerUnlocked", value);
        }
    }
    /// <summary>
    /// Shuffled counter with 0 as default.
    /// </summary>
    public static  int NoOfCucumberFrescaServed { get { return GetSecureInt(nameof(NoOfCucumberFrescaServed), 0); } set { PlayerPrefs.SetInt(nameof(NoOfCucumberFrescaServed), Shuffle(value)); } }

    /// <summary>
    /// This getter reads through GetSecureInt2 where most counters use GetSecureInt, while the
    /// setter still writes Shuffle(value). Code reading these keys elsewhere must use GetSecureInt2
    /// to stay consistent with this property.
    /// </summary>
    public static  int noOfLevelsClearedWithoutLosingCustomerTapas { get { return GetSecureInt2(nameof(noOfLevelsClearedWithoutLosingCustomerTapas), 0); } set { PlayerPrefs.SetInt(nameof(noOfLevelsClearedWithoutLosingCustomerTapas), Shuffle(value)); } }
    public static  int noOfCroquetteServerdWithBechamelSauce { get { return GetSecureInt2(nameof(noOfCroquetteServerdWithBechamelSauce), 0); } set { PlayerPrefs.SetInt(nameof(noOfCroquetteServerdWithBechamelSauce), Shuffle(value)); } }

    /// <summary>
    /// Reads through GetSecureInt2 like the two counters above.
    /// </summary>
    public static int noOfCustomerServerdInTapasIn8Secs { get { return GetSecureInt2(nameof(noOfCustomerServerdInTapasIn8Secs), 0); } set { PlayerPrefs.SetInt(nameof(noOfCustomerServerdInTapasIn8Secs), Shuffle(value)); } }

    /// <summary>
    /// Builds the reversed string by walking the char array from the last index down to 0 and
    /// appending each char. For "abc", i runs 2, 1, 0 and appends c, b, a, returning "cba". An
    /// empty string skips the loop and returns string.Empty. A null argument throws
    /// NullReferenceException at ToCharArray. Reversal works on UTF-16 chars, not on user-visible
    /// characters.
    /// </summary>
    public static string ReverseString(string str)
    {
        string newString = string.Empty;
        char[] charArray = str.ToCharArray();

        // The loop bound comes from str.Length, which always equals charArray.Length, so every
        // index is in range.
        for (int i = str.Length - 1; i >= 0; i--)
        {
            newString += charArray[i];
        }

        return newString;
    }


    /// <summary>
    /// Unlike most booleans here, the key comes from nameof, so renaming the property changes the
    /// stored key.
    /// </summary>
    public static bool IsAgreementPopUpShown
    {
        get { return PlayerPrefsX.GetBool(nameof(IsAgreementPopUpShown), false); }
        set
        {
            PlayerPrefsX.SetBool(nameof(IsAgreementPopUpShown), value);
        }
    }


    //Space Street 
    public static int SpaceKababUnlocked { get { return GetSecureInt(nameof(SpaceKababUnlocked), 0); } set { PlayerPrefs.SetInt(nameof(SpaceKababUnlocked), Shuffle(value)); } }
    /// <summary>
    /// Space Street unlock values, read with 0 as default through GetSecureInt.
    /// </summary>
    public static int GrilledSpaceCrabUnlocked { get { return GetSecureInt(nameof(GrilledSpaceCrabUnlocked), 0); } set { PlayerPrefs.SetInt(nameof(GrilledSpaceCrabUnlocked), Shuffle(value)); } }
    public static int AstroBurritoUnlocked { get { return GetSecureInt(nameof(AstroBurritoUnlocked), 0); } set { PlayerPrefs.SetInt(nameof(AstroBurritoUnlocked), Shuffle(value)); } }
    public static int WhiteRiceWithChopStickUnlocked { get { return GetSecureInt(nameof(WhiteRiceWithChopStickUnlocked), 0); } set { PlayerPrefs.SetInt(nameof(WhiteRiceWithChopStickUnlocked), Shuffle(value)); } }
    public static int TessaractChurrosUnlocked { get { return GetSecureInt(nameof(TessaractChurrosUnlocked), 0); } set { PlayerPrefs.SetInt(nameof(TessaractChurrosUnlocked), Shuffle(value)); } }


    /// <summary>
    /// Combines GetSecureInt2 with a default of 8. The other Count properties pass the same 8 but
    /// read through GetSecureInt.
    /// </summary>
    public static int TessaractChurrosCount { get { return GetSecureInt2(nameof(TessaractChurrosCount), 8); } set { PlayerPrefs.SetInt(nameof(TessaractChurrosCount), Shuffle(value)); } }



    /// <summary>
    /// Space Street has the same four independent auto-cooker keys as the Alpine and Tapas areas.
    /// </summary>
    public static bool isAutoCookerEnabledForSpaceStreet
    {
        get { return PlayerPrefsX.GetBool("isAutoCookerEnabledForSpaceStreet", false); }
        set
        {
            PlayerPrefsX.SetBool("isAutoCookerEnabledForSpaceStreet", value);
        }
    }
    /// <summary>
    /// This key comes from nameof while its neighbours use literals. Both give the same string
    /// today, but only this one changes if the property is renamed.
    /// </summary>
    public static bool isAutoCookerUnlockedForSpaceStreet
    {
        get { return PlayerPrefsX.GetBool(nameof(isAutoCookerUnlockedForSpaceStreet), false); }
        set
        {
            PlayerPrefsX.SetBool(nameof(isAutoCookerUnlockedForSpaceStreet), value);
        }
    }
    public static bool isAutoCookerPurchasedForSpaceStreet
    {
        get { return PlayerPrefsX.GetBool("isAutoCookerPurchasedForSpaceStreet", false); }
        set
        {
            PlayerPrefsX.SetBool("isAutoCookerPurchasedForSpaceStreet", value);
        }
    }
    public static bool isAutoCookerPurchasedTimerEndSpaceStreet
    {
        get { return PlayerPrefsX.GetBool("isAutoCookerPurchasedTimerEndSpaceStreet", false); }
        set
        {
            PlayerPrefsX.SetBool("isAutoCookerPurchasedTimerEndSpaceStreet", value);
        }
    }

    /// <summary>
    /// Reads false until set, so a fresh save treats the pop-up as not yet shown.
    /// </summary>
    public static bool isSpaceStreetUnlockedPopUpShown
    {
        get { return PlayerPrefsX.GetBool("isSpaceStreetUnlockedPopUpShown", false); }
        set
        {
            PlayerPrefsX.SetBool("isSpaceStreetUnlockedPopUpShown", value);
        }
    }


    /// <summary>
    /// A running total kept apart from the per-dish counter below. Each must be incremented by its
    /// own caller.
    /// </summary>
    public static int NoOfMainDishesServedInSpaceStreet { get { return GetSecureInt(nameof(NoOfMainDishesServedInSpaceStreet), 0); } set { PlayerPrefs.SetInt(nameof(NoOfMainDishesServedInSpaceStreet), Shuffle(value)); } }
    public static int NoOfSpaceKababServed { get { return GetSecureInt(nameof(NoOfSpaceKababServed), 0); } set { PlayerPrefs.SetInt(nameof(NoOfSpaceKababServed), Shuffle(value)); } }



    //on boarding for areas added in space street
    public static bool IsSpaceStreetTripOnBoardingDone
    {
        // The trip, gameplay and level result onboarding flags are separate keys, so each step can
        // be completed independently.
        get { return PlayerPrefsX.GetBool("IsSpaceStreetTripOnBoardingDone", false); }
        set { PlayerPrefsX.SetBool("IsSpaceStreetTripOnBoardingDone", value); }
    }

    public static bool IsSpaceStreetGamePlayBoardingDone
    {
        get { return PlayerPrefsX.GetBool("IsSpaceStreetGamePlayBoardingDone", false); }
        set { PlayerPrefsX.SetBool("IsSpaceStreetGamePlayBoardingDone", value); }
    }

    public static bool IsSpaceStreetLevelResultBoardingDone
    {
        get { return PlayerPrefsX.GetBool("IsSpaceStreetLevelResultBoardingDone", false); }
        set { PlayerPrefsX.SetBool("IsSpaceStreetLevelResultBoardingDone", value); }
    }

    /// <summary>
    /// Set only by callers, since nothing here derives it from level progress.
    /// </summary>
    public static bool IsSpaceStreetAllLevelsCompleted
    {
        get { return PlayerPrefsX.GetBool("IsSpaceStreetAllLevelsCompleted", false); }
        set { PlayerPrefsX.SetBool("IsSpaceStreetAllLevelsCompleted", value); }
    }

    /// <summary>
    /// Plain PlayerPrefs integer with default 0, written by Start below so static code can read a
    /// city ID without a reference to a Global instance.
    /// </summary>
    public static int TempCityID { get { return PlayerPrefs.GetInt(nameof(TempCityID), 0); } set { PlayerPrefs.SetInt(nameof(TempCityID), value); } }


    /// <summary>
    /// Unity calls Start once per enabled instance before its first Update. Every Global instance
    /// that starts overwrites TempCityID with its own cityID, so with several instances the last
    /// one to start wins. A read before any Start runs returns whatever value is already stored, or
    /// 0.
    /// </summary>
    private void Start()
    {
        TempCityID = cityID;
    }


    public static bool isBoosterEnabledForUser
    {
        // The stored key is BoosterForUser, not the property name. Code reading the flag by key
        // must use that literal.
        get { return PlayerPrefsX.GetBool("BoosterForUser", false); }
        set
        {
            PlayerPrefsX.SetBool("BoosterForUser", value);
        }
    }
}
