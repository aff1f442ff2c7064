/*
 * Singleton MonoBehaviour for the in-app purchase menu that holds store product identifier
 * strings, purchase counters kept in PlayerPrefs, and the UI price and pack-value labels. On Start
 * it resets its menu flags and fills the price labels from the localizedPriceValue array, choosing
 * starter or fortnightly/monthly offer prices from the PitchSystem offer state. SetTypeOfPayer
 * classifies the player from Global purchase data and updates messaging topic subscriptions to
 * match, then sets the 20-dollar purchase limit at most once per run. PurchaseCoinItem checks
 * connectivity, starts the operation timer from server time and shows the loading screen before it
 * starts the purchase coroutine for the chosen item.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;
using System;  



public partial class InAppPurchaseScript : MonoBehaviour
{
    //Singleton
    private static InAppPurchaseScript _instance;

    /// <summary>
    /// Finds the first active InAppPurchaseScript in the scene on first access if Awake has not
    /// already set one; returns null when no such object exists.
    /// </summary>
    public static InAppPurchaseScript instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<InAppPurchaseScript>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Written only by SetTypeOfPayer, so it holds its default value until that method has run.
    /// </summary>
    public static TypeOfPayer typeOfPayer;

    public static string productSKU;

    public PackRequested packRequested;
    public bool isGoldHUDAnim;
    public bool isCoinHUDAnim;

    public const string SKU_combo_pack = "combo_pack";
    public const string SKU_starter_coin_pack = "starter_coin_pack";
    public const string SKU_starter_gem_pack = "starter_gem_pack";

    public const string SKU_starter_coin_pack1 = "starter_coin_pack1";
    public const string SKU_starter_gem_pack1 = "starter_gem_pack1";

    public const string SKU_offer_coin_pack1 = "offer_coin_pack1";
    public const string SKU_offer_coin_pack2 = "offer_coin_pack2";
    public const string SKU_offer_gem_pack1 = "offer_gem_pack1";
    public const string SKU_offer_gem_pack2 = "offer_gem_pack2";

    //Christmas Event Offers
    public const string ChristmasOffer_SKU_coinpack2 = "coin_pack1_christmas_offer";
    /// <summary>
    /// The numbers in these names differ from those in the values, e.g.
    /// ChristmasOffer_SKU_coinpack2 holds "coin_pack1_christmas_offer", so go by the value when
    /// matching a product.
    /// </summary>
    public const string ChristmasOffer_SKU_coinpack3 = "coin_pack2_christmas_offer"; 
    public const string ChristmasOffer_SKU_coinpack4 = "coin_pack3_christmas_offer";
    public const string ChristmasOffer_SKU_coinpack5 = "coin_pack4_christmas_offer";

    public const string ChristmasOffer_SKU_gempack2 = "gem_pack2_christmas_offer";
    public const string ChristmasOffer_SKU_gempack3 = "gem_pack3_christmas_offer";
    /// <summary>
    /// Here the numbers cross over: gempack4 holds gem_pack5 and gempack5 holds gem_pack4.
    /// </summary>
    public const string ChristmasOffer_SKU_gempack4 = "gem_pack5_christmas_offer";
    public const string ChristmasOffer_SKU_gempack5 = "gem_pack4_christmas_offer";

    //Chinease New Year Event Offers

    public const string ChineseOffer_SKU_coinpack2 = "coin_pack1_cny_offer";
    /// <summary>
    /// Apart from pack 2, these Chinese New Year constants hold easter_offer identifiers, and coin
    /// pack 2 and gem pack 2 hold cny_offer identifiers.
    /// </summary>
    public const string ChineseOffer_SKU_coinpack3 = "coin_pack2_easter_offer";
    public const string ChineseOffer_SKU_coinpack4 = "coin_pack3_easter_offer";
    public const string ChineseOffer_SKU_coinpack5 = "coin_pack4_easter_offer";
    public const string ChineseOffer_SKU_coinpack6 = "coin_pack6_easter_offer";

    public const string ChineseOffer_SKU_gempack2 = "gem_pack2_cny_offer";
    public const string ChineseOffer_SKU_gempack3 = "gem_pack3_easter_offer";
    public const string ChineseOffer_SKU_gempack4 = "gem_pack5_easter_offer";
    public const string ChineseOffer_SKU_gempack5 = "gem_pack4_easter_offer";
    public const string ChineseOffer_SKU_gempack6 = "gem_pack6_easter_offer";


    //London Easter Event Offers
    public const string Easter_SKU_combo_pack = "combo_pack_easter_offer";


    //Combo Pack
    public const string Combo_Pack_NPU_Starter_Offer = "combo_pack_npu_starter_offer";
    public const string Combo_Pack_NPU_FortNightly_Offer = "combo_pack_npu_fortnightly_offer";
    public const string Combo_Pack_NPU_Monthly_Offer = "combo_pack_npu_monthly_offer";
    public const string Combo_Pack_PU_FortNightly_Offer1 = "combo_pack_pu_fortnightly_offer1";
    public const string Combo_Pack_PU_FortNightly_Offer2 = "combo_pack_pu_fortnightly_offer2";
    public const string Combo_Pack_PU_FortNightly_Offer3 = "combo_pack_pu_fortnightly_offer3";
    public const string Combo_Pack_PU_Monthly_Offer1 = "combo_pack_pu_monthly_offer1";
    public const string Combo_Pack_PU_Monthly_Offer2 = "combo_pack_pu_monthly_offer2";
    public const string Combo_Pack_PU_Monthly_Offer3 = "combo_pack_pu_monthly_offer3";


    public IAPMenuUIElements iAPMenuUIElements;

    /// <summary>
    /// SetGameCurrencyValues reads the coin array at every coinValueText index plus 1 and 5, and
    /// the gem array at every gemValueText index plus 2 and 5, so each needs at least six entries
    /// and as many as its label array.
    /// </summary>
    public static PurchaseValue[] purchaseValueForCoinPack;
    public static PurchaseValue[] purchaseValueForGemPack;

    public Transform coinTargetPos;
    public Transform goldTargetPos;

    public bool isInApp;
    // For toggling the active ness of the IAPScene

    private bool iAPClickedWhenOfferAvailable;

    private string currencyCode;

    /// <summary>
    /// Set to the server's current time by PurchaseCoinItem when a purchase begins, together with
    /// isOperationTimerStart.
    /// </summary>
    public DateTime operationStartTime;
    private DateTime operationTimer;
    [HideInInspector]
    public bool isOperationTimerStart;

    public ThanksGivingEvent thanksGivingEvent;

    public OfferStackElement purchasedElement;

    private string presentCascadeSKU;
    private int presentCascadeCoins;
    private int presentCascadeGems;

    private int offerPercent;

    public static bool isTransactionPending;
    public static string storeName;
    public static string signature;

    private float unscaleTime;
    private int tick;

    /// <summary>
    /// Public and serialized, so a value assigned in the Inspector replaces this initializer.
    /// </summary>
    public string publicKey = "YOUR_STORE_PUBLIC_KEY";

    #region OFFER_COUNT_STATICS



    /// <summary>
    /// Stored under the key "SummerOfferBuyCount" and reads 0 when the key is absent.
    /// </summary>
    public static int OfferBuyCount
    {
        get
        {
            return PlayerPrefs.GetInt("SummerOfferBuyCount", 0);
        }
        set
        {
            PlayerPrefs.SetInt("SummerOfferBuyCount", value);
        }
    }

    /// <summary>
    /// Increased by SetTypeOfPayer once per call made on the same calendar day as LastPurchaseDate;
    /// nothing in this class resets it.
    /// </summary>
    public static int DayPurchaseCount
    {
        get
        {
            return PlayerPrefs.GetInt("SameDayPurchase", 0);
        }
        set
        {
            PlayerPrefs.SetInt("SameDayPurchase", value);
        }
    }

    /// <summary>
    /// Stored and parsed with the current culture's default date format; when no value is saved the
    /// getter returns the current time, so elapsed days count as zero.
    /// </summary>
    public static DateTime LastPurchaseDate
    {
        get
        {
            return DateTime.Parse(PlayerPrefs.GetString("LastPurchaseDate", System.DateTime.Now.ToString()));
        }
        set
        {
            // Stores the current time whatever value is assigned.
            PlayerPrefs.SetString("LastPurchaseDate", System.DateTime.Now.ToString());
        }
    }

    #endregion

    /// <summary>
    /// Static and not saved, so the 20-dollar limit is set at most once per app run.
    /// </summary>
    private static bool IsLimitOf20DollarPurchaseSet = false;

    /// <summary>
    /// The first instance to wake claims the singleton; later instances leave it unchanged and are
    /// not destroyed.
    /// </summary>
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    /// <summary>
    /// LocalizePrices needs iAPMenuUIElements assigned in the Inspector before Start runs.
    /// </summary>
    private void Start()
    {
        isInApp = false;
        packRequested = PackRequested.Default;
        isGoldHUDAnim = false;
        LocalizePrices();
    }

    public static void SetTypeOfPayer()
    {
        // The offer-converted flag takes precedence over the purchase count in setting
        // typeOfPayer.
        if (!Global.IsThanksGivingOfferConvertedPayer)
        {
            if (Global.noOfPurchasesDone >= 1)
            {
                typeOfPayer = TypeOfPayer.Payer;
            }
            else
            {
                typeOfPayer = TypeOfPayer.NonPayer;
          
                TopicsAndProperties.TopicsManager.GetInstance().SubscribeToTopic("monetization_non_buyers");
            }
        }
        else
        {
            typeOfPayer = TypeOfPayer.OfferConvertedPayer;
        }
        
        // For any buyer, the non-buyer and one-time topics are cleared first; the check for
        // exactly one purchase then subscribes to one-time again, so the one-time topic stays only
        // when the count is 1.
        if (Global.noOfPurchasesDone >= 1)
        {
            TopicsAndProperties.TopicsManager.GetInstance().UnsubscribeToTopic(new string[] { "monetization_non_buyers" });
            TopicsAndProperties.TopicsManager.GetInstance().UnsubscribeToTopic(new string[] { "monetization_one_time_buyers" });
            TopicsAndProperties.TopicsManager.GetInstance().SubscribeToTopic("monetization_buyers");
        }

        if(Global.noOfPurchasesDone == 1)
        {
            TopicsAndProperties.TopicsManager.GetInstance().SubscribeToTopic("monetization_low_volume_buyers");
            TopicsAndProperties.TopicsManager.GetInstance().SubscribeToTopic("monetization_one_time_buyers");
        }
        // Volume tiers: 1 purchase gets low, 3 to 6 get medium, 8 or more get high; counts of 2
        // and 7 change no volume topic, e.g. 2 leaves low as it was.
        if(Global.noOfPurchasesDone > 2 && Global.noOfPurchasesDone < 7)
        {
            TopicsAndProperties.TopicsManager.GetInstance().UnsubscribeToTopic(new string[] { "monetization_low_volume_buyers" });
            TopicsAndProperties.TopicsManager.GetInstance().SubscribeToTopic("monetization_medium_volume_buyers");
        }
        if(Global.noOfPurchasesDone > 7)
        {
            TopicsAndProperties.TopicsManager.GetInstance().UnsubscribeToTopic(new string[] { "monetization_low_volume_buyers" });
            TopicsAndProperties.TopicsManager.GetInstance().UnsubscribeToTopic(new string[] { "monetization_medium_volume_buyers" });
            TopicsAndProperties.TopicsManager.GetInstance().SubscribeToTopic("monetization_high_volume_buyers");
        }
        // Both sides are midnight dates formatted alike, so this matches when the last purchase
        // was on today's calendar date; the third matching call on that day subscribes to high
        // frequency.
        if(DateTime.Today.ToString("g") == LastPurchaseDate.Date.ToString("g"))
        {
            DayPurchaseCount++;
        
            if(DayPurchaseCount >= 3)
            {
                TopicsAndProperties.TopicsManager.GetInstance().SubscribeToTopic("monetization_high_frequency_buyers");
            }
        }   
        // TimeSpan.Days truncates to whole days, so 3 days 23 hours counts as 3.
        TimeSpan timeSpan = System.DateTime.Now - LastPurchaseDate;
        // All four holdout topics are cleared first so that at most one stays subscribed: the
        // else-if chain picks the largest exceeded threshold, e.g. 10 days gives d7 and exactly 3
        // days gives none.
        TopicsAndProperties.TopicsManager.GetInstance().UnsubscribeToTopic(new string[] { "monetization_d3_conversion_holdouts", "monetization_d7_conversion_holdouts", "monetization_d14_conversion_holdouts", "monetization_d30_conversion_holdouts" });
        if (timeSpan.Days > 30)
        {
            TopicsAndProperties.TopicsManager.GetInstance().SubscribeToTopic("monetization_d30_conversion_holdouts");
        }
        else if (timeSpan.Days > 14)
        {
            TopicsAndProperties.TopicsManager.GetInstance().SubscribeToTopic("monetization_d14_conversion_holdouts");
        }
        else if (timeSpan.Days > 7)
        {
            TopicsAndProperties.TopicsManager.GetInstance().SubscribeToTopic("monetization_d7_conversion_holdouts");
        }
        else if (timeSpan.Days > 3)
        {
            TopicsAndProperties.TopicsManager.GetInstance().SubscribeToTopic("monetization_d3_conversion_holdouts");
        }

        if (!string.IsNullOrEmpty(Global.ChallengeTriggerTime))
        {
            // Convert.ToDateTime throws FormatException on a string it cannot parse.
            System.DateTime challengeTriggerDateTime = Convert.ToDateTime(Global.ChallengeTriggerTime);
            // Year 1 is DateTime.MinValue, used here to skip an unset trigger time; the comparison
            // also needs a city ID other than -1, a connection and a known server time.
            if (Global.cityIDForEnableChallenge != -1 && challengeTriggerDateTime.Year != 1 && MenuSystem.CheckInternetConnection() && !string.IsNullOrEmpty(Global.ServerTime))
            {
                DateTime currentServerTime = Convert.ToDateTime(Global.ServerTime);
                System.TimeSpan timeOfLastTrigger = currentServerTime - challengeTriggerDateTime;
                // Subscribes only when the server time falls 0 to under 4 days after the trigger;
                // a trigger time in the future gives a negative span and is skipped.
                if (timeOfLastTrigger.TotalDays >= 0 && timeOfLastTrigger.TotalDays < 4)
                {
                   TopicsAndProperties.TopicsManager.GetInstance().SubscribeToTopic("challenge_moder_buyers");
                }
            }
        }
        // The purchase limit is set only while the 20-dollar purchase has never been made.
        if (!Global.Is20DollarIapPurchasedOnce)
        {
            SetLimitOf20DollarPurchase();
        }
    }

    /// <summary>
    /// Persisted under its own key, separate from the static per-run flag above.
    /// </summary>
    private static bool IsLimitOf20DollarPurchaseSetChineseEvent
    {
        get
        {
            return PlayerPrefsX.GetBool("IsLimitOf20DollarPurchaseSetChineseEvent", false);
        }
        set
        {
            PlayerPrefsX.SetBool("IsLimitOf20DollarPurchaseSetChineseEvent", value);
        }
    }
    /// <summary>
    /// Sets the limit to 5 for players with at least one purchase who are not offer-converted, and
    /// 4 for everyone else; the static flag stops later calls in the same run from changing it.
    /// </summary>
    private static void SetLimitOf20DollarPurchase()
    {
        if (!IsLimitOf20DollarPurchaseSet)
        {
            if (!Global.IsThanksGivingOfferConvertedPayer)
            {
                if (Global.noOfPurchasesDone >= 1)
                {
                    ThanksGivingEvent.LimitFor20DollarIAPPurchase = 5;
                }
                else
                {
                    ThanksGivingEvent.LimitFor20DollarIAPPurchase = 4;
                }
            }
            else
            {
                ThanksGivingEvent.LimitFor20DollarIAPPurchase = 4;
            }
            IsLimitOf20DollarPurchaseSet = true;
        }
    }

    public void LocalizePrices()
    {
        // Indexes localizedPriceValue by priceLabel position, so that array must be at least as
        // long as priceLabel, and at least 20 long because the offer checks below read up to index
        // 19.
        for (int i = 0; i < iAPMenuUIElements.priceLabel.Length; i++)
        {
            // Entries equal to the string "null" mark prices with no localized value and leave the
            // label's existing text.
            if (localizedPriceValue[i] != "null" && this.iAPMenuUIElements.priceLabel[i] != null)
            {
                iAPMenuUIElements.priceLabel[i].text = localizedPriceValue[i];
                    
            }
        }
        // For chinease new year event
        // Starter Pack Offer
       if(localizedPriceValue[14] != "null" && PitchSystem.IsOfferAvailable && !PitchSystem.IsStarterPackTimerEnded)
        {
            iAPMenuUIElements.priceLabel[2].text = localizedPriceValue[14];
            // The starter and offer banner labels are written only in the MainMenu scene.
            if (SceneManager.GetActiveScene().name.Equals("MainMenu"))
            {
                iAPMenuUIElements.starterPackPrice[0].text = localizedPriceValue[14];
            }
        }

        if (localizedPriceValue[15] != "null" && PitchSystem.IsOfferAvailable && !PitchSystem.IsStarterPackTimerEnded)
        {
            iAPMenuUIElements.priceLabel[9].text = localizedPriceValue[15];
            if (SceneManager.GetActiveScene().name.Equals("MainMenu"))
            {
                iAPMenuUIElements.starterPackPrice[1].text = localizedPriceValue[15];
            }
        }

        //Fornightly Offers
        if (localizedPriceValue[16] != "null" && PitchSystem.IsOfferAvailable && PitchSystem.IsStarterPackTimerEnded)
        {
            iAPMenuUIElements.priceLabel[3].text = localizedPriceValue[16];
            if (SceneManager.GetActiveScene().name.Equals("MainMenu"))
            {
                iAPMenuUIElements.offerPackPrice[0].text = localizedPriceValue[16];
            }
        }

        if (localizedPriceValue[17] != "null" && PitchSystem.IsOfferAvailable && PitchSystem.IsStarterPackTimerEnded)
        {
            iAPMenuUIElements.priceLabel[4].text = localizedPriceValue[17];
            if (SceneManager.GetActiveScene().name.Equals("MainMenu"))
            {
                iAPMenuUIElements.offerPackPrice[1].text = localizedPriceValue[17];
            }
        }

        // Monthly Offers
        if (localizedPriceValue[18] != "null" && PitchSystem.IsOfferAvailable && PitchSystem.IsStarterPackTimerEnded)
        {
            iAPMenuUIElements.priceLabel[10].text = localizedPriceValue[18];
            if (SceneManager.GetActiveScene().name.Equals("MainMenu"))
            {
                iAPMenuUIElements.offerPackPrice[2].text = localizedPriceValue[18];
            }
        }

        if (localizedPriceValue[19] != "null" && PitchSystem.IsOfferAvailable && PitchSystem.IsStarterPackTimerEnded)
        {
            iAPMenuUIElements.priceLabel[11].text = localizedPriceValue[19];
            if (SceneManager.GetActiveScene().name.Equals("MainMenu"))
            {
                iAPMenuUIElements.offerPackPrice[3].text = localizedPriceValue[19];
            }
        }


        // For summer event
        if (!localizedPriceValue[1].Equals("null"))
        {
            iAPMenuUIElements.coinOfferPrice.text = localizedPriceValue[1];
        }

        if (!localizedPriceValue[8].Equals("null"))
        {
            iAPMenuUIElements.gemsOfferPrice.text = localizedPriceValue[8];
        }

       
    }
    //Set the coin and gold values for each pack
    public void SetGameCurrencyValues()
    {
        // "N0" formats with group separators and no decimals, e.g. 12500 becomes "12,500" under an
        // en-US culture.
        for(int i=0; i< iAPMenuUIElements.coinValueText.Length; i++)
        {
            if(iAPMenuUIElements.coinValueText[i] != null)
            {
                iAPMenuUIElements.coinValueText[i].text = purchaseValueForCoinPack[i].coins.ToString("N0");
            }            
        }
        for (int i = 0; i < iAPMenuUIElements.gemValueText.Length; i++)
        {
            if (iAPMenuUIElements.gemValueText[i] != null)
            {
                iAPMenuUIElements.gemValueText[i].text = purchaseValueForGemPack[i].gems.ToString("N0");
            }
        }
        for (int i = 0; i < iAPMenuUIElements.comboCoinValueText.Length; i++)
        {
            // Every combo label shows coin pack 5 and gem pack 5; the loop runs over
            // comboCoinValueText's length and has no null check, so comboGemValueText must be at
            // least as long with no empty slots.
            iAPMenuUIElements.comboCoinValueText[i].text = purchaseValueForCoinPack[5].coins.ToString("N0");
            iAPMenuUIElements.comboGemValueText[i].text = purchaseValueForGemPack[5].gems.ToString("N0");
        }

        for (int i = 0; i < iAPMenuUIElements.starterCoinValueText.Length; i++)
        {
            // Starter labels show coin pack 1 but gem pack 2, and starterGemValueText must be at
            // least as long as starterCoinValueText.
            iAPMenuUIElements.starterCoinValueText[i].text = purchaseValueForCoinPack[1].coins.ToString("N0");
            iAPMenuUIElements.starterGemValueText[i].text = purchaseValueForGemPack[2].gems.ToString("N0");
        }
    }

    #region ----------Purchase Calls------------

    // Start Check before Purchase
    public void PurchaseCoinItem(int itemIndex)
    {
        // The tap sound plays before the connectivity check, so it also plays when the purchase is
        // refused.
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);

        if (!MenuSystem.CheckInternetConnection())
        {
            MainMenuState.instance.ShowNoInternetPopup();
            // Returning here leaves the operation timer and loading screen untouched when offline.
            return;
        }

        PlayerPrefsX.SetBool("Added", false);
        isOperationTimerStart = true;
        // Taken from server time rather than the device clock; isOperationTimerStart is set on the
        // line before it.
        operationStartTime = SessionHandler.instance.currentTimeFromServer;
        thanksGivingEvent.loadingScreen.SetActive(true);
        // The loading screen is shown before the coroutine starts so it covers the whole purchase
        // flow for itemIndex.
        StartCoroutine(CoinItemPurchaseEventTriggered(itemIndex));
    }
 #endregion ----------Purchase Calls------------
}
