/*
 * Stores the game's running statistics, per-street unlock states and one-time flags in Unity
 * PlayerPrefs, each exposed as a static property of Global so any code can read or update it
 * without an instance. Integers are written as Shuffle(value) with PlayerPrefs.SetInt and read
 * back through GetSecureInt2 or GetSecureInt, so the number under a key is whatever Shuffle
 * returned, not the plain value. Booleans go through PlayerPrefsX with false as the default, and
 * gameStartTime is the one float, stored directly. There is no caching: every property access is a
 * fresh PlayerPrefs call, so Global.totalTipsEarned += 5 does one read and one write. Only
 * totalNoOfDrinksServed writes during a read; no setter calls PlayerPrefs.Save.
 */
using UnityEngine;


public partial class Global
{
    /// <summary>
    /// Pattern for most counters that follow: the getter passes the key and a default of 0 to
    /// GetSecureInt2, and the setter stores Shuffle(value) under the same key string. The key
    /// string is what locates saved data, so renaming it leaves earlier saves behind under the old
    /// key. Any code that writes one of these keys directly with PlayerPrefs.SetInt must also pass
    /// the value through Shuffle to match what the setter stores.
    /// </summary>
    public static int totalNoOfRedPastaServed                           { get { return GetSecureInt2("totalNoOfRedPastaServed", 0); }    set { PlayerPrefs.SetInt("totalNoOfRedPastaServed", Shuffle(value)); } }

    public static int totalNoOfWhitePastaServed                         { get { return GetSecureInt2("totalNoOfWhitePastaServed", 0); }  set { PlayerPrefs.SetInt("totalNoOfWhitePastaServed", Shuffle(value)); } }

    public static int totalNoOfCoffeeServed                             { get { return GetSecureInt2("totalNoOfCoffeeServed", 0); }  set { PlayerPrefs.SetInt("totalNoOfCoffeeServed", Shuffle(value)); } }

    /// <summary>
    /// A getter that can write. If the stored drinks count reads as 0, it copies the current coffee
    /// count into this key, then reads the key again and returns that. Example: there is no drinks
    /// key yet and totalNoOfCoffeeServed is 12. The first read stores Shuffle(12) here and returns
    /// what the key now reads as. Later reads skip the copy for as long as the value stays nonzero.
    /// </summary>
    public static int totalNoOfDrinksServed { get {
            // Zero covers both a key never written and a count deliberately set to 0. So setting
            // this property to 0 makes the next read reseed it from the coffee count, and while
            // coffee is also 0 every read repeats the write.
            if( GetSecureInt2("totalNoOfDrinksServed", 0) == 0 )
            {
                // Goes through the totalNoOfCoffeeServed getter, so the copied value is decoded
                // first and then passed through Shuffle, the same as a value given to this
                // property's setter.
                PlayerPrefs.SetInt("totalNoOfDrinksServed", Shuffle(totalNoOfCoffeeServed));
            }                       return GetSecureInt2("totalNoOfDrinksServed", 0); }  set { PlayerPrefs.SetInt("totalNoOfDrinksServed", Shuffle(value)); } }

    /// <summary>
    /// A separate key from totalNoOfDrinksServed. Neither property updates the other, so a drink
    /// counted through one is not reflected in the other.
    /// </summary>
    public static int totalNoOfDrinksServedInSandwichStreet             { get { return GetSecureInt2("totalNoOfDrinksServedInSandwichStreet", 0); }  set { PlayerPrefs.SetInt("totalNoOfDrinksServedInSandwichStreet", Shuffle(value)); } }

    /// <summary>
    /// The key repeats the property name exactly as spelled, and saved values are found only by
    /// that exact string.
    /// </summary>
    public static int totalNooFSpeakersOwned { get { return GetSecureInt2("totalNooFSpeakersOwned", 0); } set { PlayerPrefs.SetInt("totalNooFSpeakersOwned", Shuffle(value)); } }
    
    public static int totalNoOfCheeseCakeServed { get { return GetSecureInt2("totalNoOfCheeseCakeServed", 0); } set { PlayerPrefs.SetInt("totalNoOfCheeseCakeServed", Shuffle(value)); } }

    public static int totalNoOfChocolateTruffleServed { get { return GetSecureInt2("totalNoOfChocolateTruffleServed", 0); } set { PlayerPrefs.SetInt("totalNoOfChocolateTruffleServed", Shuffle(value));} }

    public static int totalNoCustomersLost                              { get { return GetSecureInt2("totalNoCustomersLost", 0); }   set { PlayerPrefs.SetInt("totalNoCustomersLost", Shuffle(value)); } }

    public static int totalTipsEarned                                   { get { return GetSecureInt2("totalTipsEarned", 0); }        set { PlayerPrefs.SetInt("totalTipsEarned", Shuffle(value)); } }

    public static int totalNoOfDishesBurned                             { get { return GetSecureInt2("totalNoOfDishesBurned", 0); }  set { PlayerPrefs.SetInt("totalNoOfDishesBurned", Shuffle(value)); } }

    /// <summary>
    /// A streak counter in name only: the property just stores and returns a number. Nothing here
    /// resets it to 0 when a customer is lost, so it returns to 0 only when something assigns that.
    /// </summary>
    public static int noOfLevelsClearedWithoutLosingCustomerConsecutively { get { return GetSecureInt2("noOfLevelsClearedWithoutLosingCustomerConsecutively", 0); } set { PlayerPrefs.SetInt("noOfLevelsClearedWithoutLosingCustomerConsecutively", Shuffle(value)); } }

    /// <summary>
    /// Stored under a key ending in ForBBQ while the property name ends in BBQ. The key, not the
    /// property name, is what identifies existing saves.
    /// </summary>
    public static int noOfLevelsClearedWithoutLosingCustomerConsecutivelyBBQ { get { return GetSecureInt2("noOfLevelsClearedWithoutLosingCustomerConsecutivelyForBBQ", 0); } set { PlayerPrefs.SetInt("noOfLevelsClearedWithoutLosingCustomerConsecutivelyForBBQ", Shuffle(value)); } }


    public static int totalNoOfGarlicBreadServed                        { get { return GetSecureInt2("totalNoOfGarlicBreadServed", 0); } set { PlayerPrefs.SetInt("totalNoOfGarlicBreadServed", Shuffle(value)); } }

    public static int noOfLevelsClearedWithTipFromAllCustomers { get { return GetSecureInt2("noOfLevelsClearedWithTipFromAllCustomers", 0); } set { PlayerPrefs.SetInt("noOfLevelsClearedWithTipFromAllCustomers", Shuffle(value));} }

    /// <summary>
    /// Pattern for the flags: the getter passes false as the default to PlayerPrefsX.GetBool, and
    /// the setter hands the value to PlayerPrefsX.SetBool under the same key. Unlike the integer
    /// properties, there is no Shuffle step on this path.
    /// </summary>
    public static bool isPitchingSystemVariableSet
    {
        get { return PlayerPrefsX.GetBool("isPitchingSystemVariableSet", false); }
        set { PlayerPrefsX.SetBool("isPitchingSystemVariableSet", value); }
    }

    /// <summary>
    /// Kept under its own key, independent of isPitchingSystemVariableSet. Setting either flag
    /// leaves the other as it was.
    /// </summary>
    public static bool canShowPitchingSystem
    {
        get { return PlayerPrefsX.GetBool("canShowPitchingSystem", false); }
        set { PlayerPrefsX.SetBool("canShowPitchingSystem",value); }
    }


    public static int totalNoOfCheesePastaServed                        { get { return GetSecureInt2("totalNoOfCheesePastaServed", 0); }    set { PlayerPrefs.SetInt("totalNoOfCheesePastaServed", Shuffle(value)); } }

    public static int totalNoOfCoinsEarnedFromServingPasta              { get { return GetSecureInt2("totalNoOfCoinsEarnedFromServingPasta", 0); }   set { PlayerPrefs.SetInt("totalNoOfCoinsEarnedFromServingPasta", Shuffle(value)); } }

    public static int totalNoOfCoinsEarnedFromServingCheeseCake         { get { return GetSecureInt2("totalNoOfCoinsEarnedFromServingCheeseCake", 0); }   set { PlayerPrefs.SetInt("totalNoOfCoinsEarnedFromServingCheeseCake", Shuffle(value)); } }

    /// <summary>
    /// A plain stored total. Nothing here derives playerXPLevel from it, so the two change only
    /// when each is assigned.
    /// </summary>
    public static int totalXPEarned                                     { get { return GetSecureInt2("totalXPEarned", 0); }    set { PlayerPrefs.SetInt("totalXPEarned", Shuffle(value)); } }

    /// <summary>
    /// Stored independently of totalXPEarned under its own key, with the same Shuffle-on-write and
    /// GetSecureInt2-on-read handling and a default of 0.
    /// </summary>
    public static int playerXPLevel                                     { get { return GetSecureInt2("playerXPLevel", 0); }    set { PlayerPrefs.SetInt("playerXPLevel", Shuffle(value)); } }

    public static int noOfLevelClearedConsecutivelyWith3Stars           { get { return GetSecureInt2("noOfLevelClearedConsecutivelyWith3Stars", 0); }    set { PlayerPrefs.SetInt("noOfLevelClearedConsecutivelyWith3Stars", Shuffle(value)); } }

    public static int noOfLevelClearedConsecutivelyByServingAllPasta    { get { return GetSecureInt2("noOfLevelClearedConsecutivelyByServingAllPasta", 0); }    set { PlayerPrefs.SetInt("noOfLevelClearedConsecutivelyByServingAllPasta", Shuffle(value)); } }

    public static int noOfAnyLevelClearedWithoutLosingCustomer          { get { return GetSecureInt2("noOfAnyLevelClearedWithoutLosingCustomer", 0); }   set { PlayerPrefs.SetInt("noOfAnyLevelClearedWithoutLosingCustomer", Shuffle(value)); } }

    /// <summary>
    /// Not computed from the per-source totals such as totalCoinsCollectedFromDailyReward or
    /// totalCoinsCollectedByCompletingTask. Each of those has its own key and changes only through
    /// its own setter.
    /// </summary>
    public static int totalCoinsEarnedThroughoutTheGame                 { get { return GetSecureInt2("totalCoinsEarnedThroughoutTheGame", 0); }   set { PlayerPrefs.SetInt("totalCoinsEarnedThroughoutTheGame", Shuffle(value)); } }

    public static int totalGemsEarnedThroughoutTheGame                  { get { return GetSecureInt2("totalGemsEarnedThroughoutTheGame", 0); }   set { PlayerPrefs.SetInt("totalGemsEarnedThroughoutTheGame", Shuffle(value)); } }

    /// <summary>
    /// A separate key from noOfDaysPlayerPlayed. The two day counters are stored and read
    /// independently, with neither derived from the other.
    /// </summary>
    public static int totalNoOfConsecutiveDaysPlayed                    { get { return GetSecureInt2("totalNoOfConsecutiveDaysPlayed", 0); }   set { PlayerPrefs.SetInt("totalNoOfConsecutiveDaysPlayed", Shuffle(value)); } }

    public static int noOfLevelsClearedWithAllCheeseCakeServed          { get { return GetSecureInt2("noOfLevelsClearedWithAllCheeseCakeServed", 0); }   set { PlayerPrefs.SetInt("noOfLevelsClearedWithAllCheeseCakeServed", Shuffle(value)); } }

    public static int noOfDaysPlayerPlayed                              { get { return GetSecureInt2("noOfDaysPlayerPlayed", 0); }   set { PlayerPrefs.SetInt("noOfDaysPlayerPlayed", Shuffle(value)); } }

    public static int totalNoOfChickenWingsServed                       { get { return GetSecureInt2("totalNoOfChickenWingsServed", 0); }   set { PlayerPrefs.SetInt("totalNoOfChickenWingsServed", Shuffle(value)); } }

    public static int TotalNoOfPeachIcedTeaServed                       { get { return GetSecureInt2("TotalNoOfPeachIcedTeaServed", 0); }   set { PlayerPrefs.SetInt("TotalNoOfPeachIcedTeaServed", Shuffle(value)); } }

    /// <summary>
    /// The only float here. It is written and read straight through PlayerPrefs with no Shuffle and
    /// no secure getter, and defaults to 0.0f when the key is missing.
    /// </summary>
    public static float gameStartTime { get { return PlayerPrefs.GetFloat("gameStartTime", 0.0f); }   set { PlayerPrefs.SetFloat("gameStartTime", value); } }

    public static int totalCoinsCollectedFromDailyReward { get { return GetSecureInt2("totalCoinsCollectedFromDailyReward", 0); }   set { PlayerPrefs.SetInt("totalCoinsCollectedFromDailyReward", Shuffle(value)); } }

    public static int totalGemsCollectedFromDailReward { get { return GetSecureInt2("totalGemsCollectedFromDailReward", 0); }   set { PlayerPrefs.SetInt("totalGemsCollectedFromDailReward", Shuffle(value)); } }

    /// <summary>
    /// Spent totals are kept apart from the earned totals above. No property here stores a balance
    /// derived from them.
    /// </summary>
    public static int totalCoinsSpent                                   { get { return GetSecureInt2("totalCoinsSpent", 0); }   set { PlayerPrefs.SetInt("totalCoinsSpent", Shuffle(value)); } }

    public static int totalGemsSpent                                    { get { return GetSecureInt2("totalGemsSpent", 0); }   set { PlayerPrefs.SetInt("totalGemsSpent", Shuffle(value)); } }

    public static int totalNoOfTimesLevelFailed                         { get { return GetSecureInt2("totalNoOfTimesLevelFailed", 0); }   set { PlayerPrefs.SetInt("totalNoOfTimesLevelFailed", Shuffle(value)); } }

    public static int noOfLevelClearedWithoutBurningDish                { get { return GetSecureInt2("noOfLevelClearedWithoutBurningDish", 0); }   set { PlayerPrefs.SetInt("noOfLevelClearedWithoutBurningDish", Shuffle(value)); } }

    /// <summary>
    /// The in-a-row counter has a different key from noOfLevelClearedWithoutBurningDish. Both are
    /// plain stored counters, so this one only goes back to 0 when something sets it.
    /// </summary>
    public static int noOfLevelClearedWithoutBurningDishInARow          { get { return GetSecureInt2("noOfLevelClearedWithoutBurningDishInARow", 0); }   set { PlayerPrefs.SetInt("noOfLevelClearedWithoutBurningDishInARow", Shuffle(value)); } }

    public static int totalCoinsCollectedByCompletingTask               { get { return GetSecureInt2("totalCoinsCollectedByCompletingTask", 0); }   set { PlayerPrefs.SetInt("totalCoinsCollectedByCompletingTask", Shuffle(value)); } }

    public static bool showOnBoardingForMissions
    {
        get { return PlayerPrefsX.GetBool("showOnBoardingForMissions", false); }
        set { PlayerPrefsX.SetBool("showOnBoardingForMissions", value); }
    }

    public static bool isEarnedFromStoreFreeSection
    {
        get { return PlayerPrefsX.GetBool("isEarnedFromStoreFreeSection", false); }
        set { PlayerPrefsX.SetBool("isEarnedFromStoreFreeSection", value); }
    }

    public static int totalNumberOfItemsUnlocked                        { get { return GetSecureInt2("totalNumberOfItemsUnlocked", 0); }   set { PlayerPrefs.SetInt("totalNumberOfItemsUnlocked", Shuffle(value)); } }

    /// <summary>
    /// Holds an int count but is stored under the key isRedPastaSauceBurnt. Since the name and key
    /// differ, look up saved data by the key string.
    /// </summary>
    public static int totalNumberOfRedPastaSauceBurnt                   { get { return GetSecureInt2("isRedPastaSauceBurnt", 0); }   set { PlayerPrefs.SetInt("isRedPastaSauceBurnt", Shuffle(value)); } }

    /// <summary>
    /// Nothing here resets this at a day boundary; it returns whatever was last written.
    /// </summary>
    public static int noOfLevelCompletedInADay                          { get { return GetSecureInt2("noOfLevelCompletedInADay", 0); }   set { PlayerPrefs.SetInt("noOfLevelCompletedInADay", Shuffle(value)); } }

    public static int noOfCustomerServedWearingGlasses                  { get { return GetSecureInt2("noOfCustomerServedWearingGlasses", 0); }   set { PlayerPrefs.SetInt("noOfCustomerServedWearingGlasses", Shuffle(value)); } }

    public static int noOfHappyCustomer                                 { get { return GetSecureInt2("noOfHappyCustomer", 0); }   set { PlayerPrefs.SetInt("noOfHappyCustomer", Shuffle(value)); } }

    /// <summary>
    /// Auto-cooker state is split into Unlocked, Enabled and Purchased flags, each under its own
    /// key with a default of false. These properties enforce no order between them, so any
    /// combination, such as Enabled without Unlocked, can be stored.
    /// </summary>
    public static bool isAutoCookerUnlockedForPasta
    {
        get { return PlayerPrefsX.GetBool("isAutoCookerUnlockedForPasta", false); }
        set { PlayerPrefsX.SetBool("isAutoCookerUnlockedForPasta", value); }
    }

    public static bool isAutoCookerUnlockedForMaxicon
    {
        get { return PlayerPrefsX.GetBool("isAutoCookerUnlockedForMaxicon", false); }
        set { PlayerPrefsX.SetBool("isAutoCookerUnlockedForMaxicon", value); }
    }

    public static bool isAutoCookerUnlockedForAsian
    {
        get { return PlayerPrefsX.GetBool("isAutoCookerUnlockedForAsian", false); }
        set { PlayerPrefsX.SetBool("isAutoCookerUnlockedForAsian", value); }
    }


    /// <summary>
    /// The BBQ equivalent of the Unlocked flags above, named for an oven rather than a cooker and
    /// stored under its own key.
    /// </summary>
    public static bool isAutoOvenUnlockedForBBQ
    {
        get { return PlayerPrefsX.GetBool("isAutoOvenUnlockedForBBQ", false); }
        set { PlayerPrefsX.SetBool("isAutoOvenUnlockedForBBQ", value); }
    }

    /// <summary>
    /// Enabled flags are stored apart from the Unlocked flags. Turning one on does not set or
    /// require the other here.
    /// </summary>
    public static bool isAutoCookerEnabledForPasta
    {
        get { return PlayerPrefsX.GetBool("isAutoCookerEnabledForPasta", false); }
        set { PlayerPrefsX.SetBool("isAutoCookerEnabledForPasta", value); }
    }

    public static bool isAutoCookerEnabledForMaxicon
    {
        get { return PlayerPrefsX.GetBool("isAutoCookerEnabledForMaxicon", false); }
        set { PlayerPrefsX.SetBool("isAutoCookerEnabledForMaxicon", value); }
    }

    public static bool isAutoCookerEnabledForAsian
    {
        get { return PlayerPrefsX.GetBool("isAutoCookerEnabledForAsian", false); }
        set { PlayerPrefsX.SetBool("isAutoCookerEnabledForAsian", value); }
    }

    public static bool isAutoOvenEnabledForBBQ
    {
        get { return PlayerPrefsX.GetBool("isAutoOvenEnabledForBBQ", false); }
        set { PlayerPrefsX.SetBool("isAutoOvenEnabledForBBQ", value); }
    }


    public static bool isAutoCookerPurchasedForMaxicon
    {
        get { return PlayerPrefsX.GetBool("isAutoCookerPurchasedForMaxicon", false); }
        set { PlayerPrefsX.SetBool("isAutoCookerPurchasedForMaxicon", value); }
    }

    public static bool isAutoCookerPurchasedForAsian
    {
        get { return PlayerPrefsX.GetBool("isAutoCookerPurchasedForAsian", false); }
        set { PlayerPrefsX.SetBool("isAutoCookerPurchasedForAsian", value); }
    }

    /// <summary>
    /// The only Purchased flag whose key has no street suffix. It does not share storage with the
    /// per-street Purchased flags, so setting it leaves those unchanged.
    /// </summary>
    public static bool isAutoCookerPurchased
    {
        get { return PlayerPrefsX.GetBool("isAutoCookerPurchased", false); }
        set { PlayerPrefsX.SetBool("isAutoCookerPurchased", value); }
    }


    public static bool isAutoOvenPurchasedForBBQ
    {
        get { return PlayerPrefsX.GetBool("isAutoOvenPurchasedForBBQ", false); }
        set { PlayerPrefsX.SetBool("isAutoOvenPurchasedForBBQ", value); }
    }

    /// <summary>
    /// Timer-end flags follow the same PlayerPrefsX pattern. The key without a suffix and each
    /// suffixed key are separate entries, one per variant.
    /// </summary>
    public static bool isAutoCookerPurchasedTimerEnd
    {
        get { return PlayerPrefsX.GetBool("isAutoCookerPurchasedTimerEnd", false); }
        set { PlayerPrefsX.SetBool("isAutoCookerPurchasedTimerEnd", value); }
    }

    public static bool isAutoCookerPurchasedTimerEndTexMex
    {
        get { return PlayerPrefsX.GetBool("isAutoCookerPurchasedTimerEndTexMex", false); }
        set { PlayerPrefsX.SetBool("isAutoCookerPurchasedTimerEndTexMex", value); }
    }

    public static bool isAutoOvenPurchasedTimerEndBBQ
    {
        get { return PlayerPrefsX.GetBool("isAutoOvenPurchasedTimerEndBBQ", false); }
        set { PlayerPrefsX.SetBool("isAutoOvenPurchasedTimerEndBBQ", value); }
    }

    public static bool isAutoCookerPurchasedTimerEndAsian
    {
        get { return PlayerPrefsX.GetBool("isAutoCookerPurchasedTimerEndAsian", false); }
        set { PlayerPrefsX.SetBool("isAutoCookerPurchasedTimerEndAsian", value); }
    }




    #region Pizza Street

    /// <summary>
    /// The pizza unlock values use short keys and are read through GetSecureInt instead of
    /// GetSecureInt2, while the setter still stores Shuffle(value). The type is int with a default
    /// of 0, not a bool.
    /// </summary>
    public static int PizzaOliveUnlocked
    {
        get { return GetSecureInt("POU", 0); }
        set
        {
            PlayerPrefs.SetInt("POU", Shuffle(value));
        }
    }

    public static int PizzaJalapenoUnlocked
    {
        get { return GetSecureInt("PJU", 0); }
        set
        {
            PlayerPrefs.SetInt("PJU", Shuffle(value));
        }
    }

    public static int PizzaPepperoniUnlocked
    {
        get { return GetSecureInt("PPU", 0); }
        set
        {
            PlayerPrefs.SetInt("PPU", Shuffle(value));
        }
    }

    

    /// <summary>
    /// Unlike the neighbouring pizza unlock values, this one is a PlayerPrefsX bool rather than a
    /// shuffled int.
    /// </summary>
    public static bool isChickenWingsUnlockedPizzaStreet        { get { return PlayerPrefsX.GetBool("isChickenWingsUnlockedPizzaStreet", false); } set { PlayerPrefsX.SetBool("isChickenWingsUnlockedPizzaStreet", value); } }

    public static int PizzaBaseTriangleUnlocked
    {
        get { return GetSecureInt("TPBU", 0); }
        set
        {
            PlayerPrefs.SetInt("TPBU", Shuffle(value));
        }
    }
    
    /// <summary>
    /// Written on one line, but it behaves the same as the multi-line pizza unlock properties,
    /// using GetSecureInt and Shuffle under its short key.
    /// </summary>
    public static int PizzaBaseSquareUnlocked { get { return GetSecureInt("SPBU", 0); } set { PlayerPrefs.SetInt("SPBU", Shuffle(value)); } }

    #endregion

    #region Bakery Street

    /// <summary>
    /// Uses a short key and GetSecureInt, the same as the pizza unlock values.
    /// </summary>
    public static int ChocolateTruffleUnlocked { get { return GetSecureInt("CTU", 0); } set { PlayerPrefs.SetInt("CTU", Shuffle(value)); } }

    #endregion

    #region Texmex Street

    /// <summary>
    /// In this region the keys equal the property names and are read through GetSecureInt.
    /// </summary>
    public static int ChickenSteakUnlocked
    {
        get { return GetSecureInt("ChickenSteakUnlocked", 0); }
        set { PlayerPrefs.SetInt("ChickenSteakUnlocked", Shuffle(value)); }
    }

    public static int ChimichangaUnlocked
    {
        get { return GetSecureInt("ChimichangaUnlocked", 0); }
        set { PlayerPrefs.SetInt("ChimichangaUnlocked", Shuffle(value)); }
    }

    public static int RiceUnlocked
    {
        get { return GetSecureInt("RiceUnlocked", 0); }
        set { PlayerPrefs.SetInt("RiceUnlocked", Shuffle(value)); }
    }

    public static int CornUnlocked
    {
        get { return GetSecureInt("CornUnlocked", 0); }
        set { PlayerPrefs.SetInt("CornUnlocked", Shuffle(value)); }
    }

    public static int ChurrosUnlocked
    {
        get { return GetSecureInt("ChurrosUnlocked", 0); }
        set { PlayerPrefs.SetInt("ChurrosUnlocked", Shuffle(value)); }
    }

    public static int DonutUnlocked
    {
        get { return GetSecureInt("DonutUnlocked", 0); }
        set { PlayerPrefs.SetInt("DonutUnlocked", Shuffle(value)); }
    }


    /// <summary>
    /// The key names a number and a city label, but the getter and setter never check either. The
    /// stored count is not capped at the number in the key and can grow past it.
    /// </summary>
    public static int NoOfCustomersServedInTexMex
    {
        get { return GetSecureInt("Serve500CustomersInCity3", 0); }
        set { PlayerPrefs.SetInt("Serve500CustomersInCity3", Shuffle(value)); }
    }

    public static int NoOfCustomerServedInSpaceStreet { get { return GetSecureInt("NoOfCustomerServedInSpaceStreet", 0); } set { PlayerPrefs.SetInt("NoOfCustomerServedInSpaceStreet", Shuffle(value)); } }

    /// <summary>
    /// Stored under a key that differs from the property name and contains a number. The value is
    /// not limited to that number.
    /// </summary>
    public static int NoOfChurrosServed
    {
        get { return GetSecureInt("Serve10Churros", 0); }
        set { PlayerPrefs.SetInt("Serve10Churros", Shuffle(value)); }
    }

    /// <summary>
    /// Read through GetSecureInt with a default of 0. The setter stores any int assigned, so it is
    /// not limited to 0 or 1.
    /// </summary>
    public static int MakeEverySingleDish
    {
        get { return GetSecureInt("MakeEverySingleDish", 0); }
        set { PlayerPrefs.SetInt("MakeEverySingleDish", Shuffle(value)); }
    }

    /// <summary>
    /// The key differs from the property name, and this key rather than the name locates existing
    /// saves.
    /// </summary>
    public static int NoOfCornDishesServed
    {
        get { return GetSecureInt("Serve100CornDishes", 0); }
        set { PlayerPrefs.SetInt("Serve100CornDishes", Shuffle(value)); }
    }

    /// <summary>
    /// The key differs from the property name. As with the other counters, no upper bound is
    /// applied on read or write.
    /// </summary>
    public static int NoOfMainDishesServedInTexMex
    {
        get { return GetSecureInt("Serve1000MainDishes", 0); }
        set { PlayerPrefs.SetInt("Serve1000MainDishes", Shuffle(value)); }
    }

    public static int NoOfTessaractChurrosServed
    {
        get { return GetSecureInt("NoOfTessaractChurrosServed", 0); }
        set { PlayerPrefs.SetInt("NoOfTessaractChurrosServed", Shuffle(value)); }
    }
    #endregion Texmex

    #region Lucky Spin
    
     /// <summary>
     /// Lucky spin state is two independent PlayerPrefsX flags. Setting isFirstSpinDone does not
     /// change isFirstSpinDoneThenResetForAd, or the other way round.
     /// </summary>
     public static bool isFirstSpinDone         { get { return PlayerPrefsX.GetBool("isFirstSpinDone", false); } set { PlayerPrefsX.SetBool("isFirstSpinDone", value); } }
    
    public static bool isFirstSpinDoneThenResetForAd
    {
        get { return PlayerPrefsX.GetBool("isFirstSpinDoneThenResetForAd", false); }
        set { PlayerPrefsX.SetBool("isFirstSpinDoneThenResetForAd", value); }
    }

    #endregion

    #region Bakery

    /// <summary>
    /// The bakery unlock values use short keys read through GetSecureInt, with the setter storing
    /// Shuffle(value) and a default of 0.
    /// </summary>
    public static int BakeryRoundCakeBaseUnlocked
    {
        get { return GetSecureInt("BRCBU", 0); }
        set { PlayerPrefs.SetInt("BRCBU", Shuffle(value)); }
    }

    public static int BakeryGlazeUnlocked
    {
        get { return GetSecureInt("BGU", 0); }
        set { PlayerPrefs.SetInt("BGU", Shuffle(value)); }
    }

    public static int BakeryStrawberryUnlocked
    {
        get { return GetSecureInt("BSU", 0); }
        set { PlayerPrefs.SetInt("BSU", Shuffle(value)); }
    }

    public static int BakeryPineappleUnlocked
    {
        get { return GetSecureInt("BPU", 0); }
        set { PlayerPrefs.SetInt("BPU", Shuffle(value)); }
    }

    public static int BakeryCherryUnlocked
    {
        get { return GetSecureInt("BCU", 0); }
        set { PlayerPrefs.SetInt("BCU", Shuffle(value)); }
    }

    public static int BakeryKiwiUnlocked
    {
        get { return GetSecureInt("BKU", 0); }
        set { PlayerPrefs.SetInt("BKU", Shuffle(value)); }
    }

    /// <summary>
    /// A bool, unlike the int unlock values around it, so it uses PlayerPrefsX rather than Shuffle.
    /// </summary>
    public static bool isBakeryWaffleUnlocked
    {
        get { return PlayerPrefsX.GetBool("isBakeryWaffleUnlocked", false); }
        set { PlayerPrefsX.SetBool("isBakeryWaffleUnlocked", value); }
    }

    /// <summary>
    /// A counter in this region that reads through GetSecureInt2, not GetSecureInt like the unlock
    /// values beside it.
    /// </summary>
    public static int totalNoOfWaffleServed
    {
        get { return GetSecureInt2("totalNoOfWaffleServed", 0); }
        set { PlayerPrefs.SetInt("totalNoOfWaffleServed", Shuffle(value)); }
    }

    /// <summary>
    /// The property name and its key differ by one letter. The key string is the one saved data is
    /// found by.
    /// </summary>
    public static int RepetALevelRightAfterPlayingIt
    {
        get { return GetSecureInt2("RepeatALevelRightAfterPlayingIt", 0); }
        set { PlayerPrefs.SetInt("RepeatALevelRightAfterPlayingIt", Shuffle(value)); }
    }

    /// <summary>
    /// Separate from totalNoOfCakeBaked: noOfCakeServedWithCherry has its own key, and neither
    /// updates the other.
    /// </summary>
    public static int totalNoOfCakeBaked { get { return GetSecureInt2("totalNoOfCakeBaked", 0); } set { PlayerPrefs.SetInt("totalNoOfCakeBaked", Shuffle(value)); } }
        
    public static int noOfCakeServedWithCherry { get { return GetSecureInt2("noOfCakeServedWithCherry", 0); }   set { PlayerPrefs.SetInt("noOfCakeServedWithCherry", Shuffle(value)); } }

    #endregion

    #region City Unlock
    
    /// <summary>
    /// Defaults to false, so the getter reports false until the setter has been called with true.
    /// </summary>
    public static bool IsCityUnlockOnBoardingDone
    {
        get { return PlayerPrefsX.GetBool("IsCityUnlockOnBoardingDone", false); }
        set { PlayerPrefsX.SetBool("IsCityUnlockOnBoardingDone", value); }
    }
  
    #endregion

    #region Sandwhich Street

    /// <summary>
    /// The sandwich unlock values use keys equal to their property names, are read through
    /// GetSecureInt, and are stored as Shuffle(value).
    /// </summary>
    public static int SandwichAvocadoUnlocked
    {
        get { return GetSecureInt("SandwichAvocadoUnlocked", 0); }
        set { PlayerPrefs.SetInt("SandwichAvocadoUnlocked", Shuffle(value)); }
    }

    public static int SandwichTomatoUnlocked
    {
        get { return GetSecureInt("SandwichTomatoUnlocked", 0); }
        set { PlayerPrefs.SetInt("SandwichTomatoUnlocked", Shuffle(value)); }
    }

    public static int SandwichLettuceUnlocked
    {
        get { return GetSecureInt("SandwichLettuceUnlocked", 0); }
        set { PlayerPrefs.SetInt("SandwichLettuceUnlocked", Shuffle(value)); }
    }

    public static int SandwichHamUnlocked
    {
        get { return GetSecureInt("SandwichHamUnlocked", 0); }
        set { PlayerPrefs.SetInt("SandwichHamUnlocked", Shuffle(value)); }
    }

    public static int SandwichOnionUnlocked
    {
        get { return GetSecureInt("SandwichOnionUnlocked", 0); }
        set { PlayerPrefs.SetInt("SandwichOnionUnlocked", Shuffle(value)); }
    }

    public static int SoupUnlocked
    {
        get { return GetSecureInt("SoupUnlocked", 0); }
        set { PlayerPrefs.SetInt("SoupUnlocked", Shuffle(value)); }
    }

    public static int CookiesUnlocked
    {
        get { return GetSecureInt("CookiesUnlocked", 0); }
        set { PlayerPrefs.SetInt("CookiesUnlocked", Shuffle(value)); }
    }

    /// <summary>
    /// Passes 8 as the default to GetSecureInt2, where nearly all the other counters pass 0.
    /// </summary>
    public static int CookiesCount
    {
        get { return GetSecureInt2("CookiesCount", 8); }
        set { PlayerPrefs.SetInt("CookiesCount", Shuffle(value)); }
    }


    /// <summary>
    /// A served counter kept apart from CookiesCount. Changing one does not touch the other.
    /// </summary>
    public static int noOfCookiesServed { get { return GetSecureInt2("noOfCookiesServed", 0); }   set { PlayerPrefs.SetInt("noOfCookiesServed", Shuffle(value)); } }

    /// <summary>
    /// The customer counter for this street is read through GetSecureInt. It is separate from
    /// totalNoOfDrinksServedInSandwichStreet and the other sandwich counters.
    /// </summary>
    public static int NoOfCustomersServedInSandwichStreet
    {
        get { return GetSecureInt("NoOfCustomersServedInSandwichStreet", 0); }
        set { PlayerPrefs.SetInt("NoOfCustomersServedInSandwichStreet", Shuffle(value)); }
    }

    public static int NoOfMainDishesServedInSandwichStreet
    {
        get { return GetSecureInt("NoOfMainDishesServedInSandwichStreet", 0); }
        set { PlayerPrefs.SetInt("NoOfMainDishesServedInSandwichStreet", Shuffle(value)); }
    }

    /// <summary>
    /// The key repeats the property name exactly as spelled, so saves are looked up by that string.
    /// </summary>
    public static int NoOfSandwichWithCheesServedInSandwichStreet
    {
        get { return GetSecureInt("NoOfSandwichWithCheesServedInSandwichStreet", 0); }
        set { PlayerPrefs.SetInt("NoOfSandwichWithCheesServedInSandwichStreet", Shuffle(value)); }
    }

    #endregion

    #region Asian Street

    /// <summary>
    /// The Asian street unlock values follow the GetSecureInt and Shuffle pattern, with keys equal
    /// to the property names.
    /// </summary>
    public static int AsianPuddingUnlocked
    {
        get { return GetSecureInt("AsianPuddingUnlocked", 0); }
        set { PlayerPrefs.SetInt("AsianPuddingUnlocked", Shuffle(value)); }
    }

    public static int DumplingUnlocked
    {
        get { return GetSecureInt("DumplingUnlocked", 0); }
        set { PlayerPrefs.SetInt("DumplingUnlocked", Shuffle(value)); }
    }


    /// <summary>
    /// Defaults to 8 rather than 0, the same as CookiesCount.
    /// </summary>
    public static int AsianPuddingCount
    {
        get { return GetSecureInt2("AsianPuddingCount", 8); }
        set { PlayerPrefs.SetInt("AsianPuddingCount", Shuffle(value)); }
    }

    /// <summary>
    /// Stored with the Asian street values but under its own BBQ-named key, also defaulting to 8.
    /// </summary>
    public static int BBQKeyLimePieCount
    {
        get { return GetSecureInt2("BBQKeyLimePieCount", 8); }
        set { PlayerPrefs.SetInt("BBQKeyLimePieCount", Shuffle(value)); }
    }


    public static int FishUnlocked { get { return GetSecureInt("FishUnlocked", 0); } set { PlayerPrefs.SetInt("FishUnlocked", Shuffle(value)); } }

    public static int SteakUnlocked { get { return GetSecureInt("SteakUnlocked", 0); } set { PlayerPrefs.SetInt("SteakUnlocked", Shuffle(value)); } }

    /// <summary>
    /// Same pattern as the unlock values, with an int default of 0 under its own key.
    /// </summary>
    public static int SoyGravy { get { return GetSecureInt("SoyGravy", 0); } set { PlayerPrefs.SetInt("SoyGravy", Shuffle(value)); } }

    /// <summary>
    /// The key differs from the property name, and it is the key that locates existing saved
    /// values.
    /// </summary>
    public static int NoOfDumplingDishesServed
    {
        get { return GetSecureInt("ServeDumplingDishes", 0); }
        set { PlayerPrefs.SetInt("ServeDumplingDishes", Shuffle(value)); }
    }

    /// <summary>
    /// The key repeats the property name exactly as spelled and is read through GetSecureInt with a
    /// default of 0.
    /// </summary>
    public static int NoOfMainDishesServedInAsianStreat
    {
        get { return GetSecureInt("NoOfMainDishesServedInAsianStreat", 0); }
        set { PlayerPrefs.SetInt("NoOfMainDishesServedInAsianStreat", Shuffle(value)); }
    }

    #endregion
}
