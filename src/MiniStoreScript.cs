/*
 * Runs a two-offer mini store popup. Start wires the two buttons and subscribes to the
 * ServerIAPHandler data and purchase events. GetDataForLocalisedStrings then fills prices, reward
 * totals, sprites and SKUs from the "iapMSData" array, where index 0 feeds the first offer and
 * index 1 the second. A tap goes through OnPurchase, which copies the chosen SKU and rewards into
 * InAppPurchaseScript and Global statics. A coroutine then waits for the tap sound to end before
 * buying. PurchaseSuccess reports analytics and spawns collectables, and ProcessComplete hides the
 * store and briefly raises the purchased flag.
 */
using SimpleJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using DravaRio;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class MiniStoreScript : MonoBehaviour
{
    /// <summary>
    /// Only the first Awake assigns this; later instances leave it pointing at the first one.
    /// </summary>
    public static MiniStoreScript instance = null;

    public Button firstOffer;
    public Button secondOffer;

    public Text buttonOnePrice;
    public Text buttonTwoPrice;

    public Text coinOneText;
    public Text coinTwoText;
    public Text gemOneText;
    public Text gemTwoText;
    public Text titleText;
    public Text subTitleText;
    public Text infoText;
    public Text lableOneText;
    public Text lableTwoText;

    public Image gemOneImage;
    public Image coinOneImage;
    public Image bgOneImage;
    public Image labelOneImage;
    public Image gemTwoImage;
    public Image coinTwoImage;
    public Image bgTwoImage;
    public Image labelTwoImage;

    /// <summary>
    /// Assigned only by GetDataForLocalisedStrings and kept static, so DisplayMiniStore can reapply
    /// the last received prices each time the store opens.
    /// </summary>
    public static string priceStringOne;
    public static string priceStringTwo;

    /// <summary>
    /// Reward totals from GetDataForLocalisedStrings, read back by OnPurchase and PurchaseSuccess
    /// using the same 0/1 offer index.
    /// </summary>
    public static int coinsOne;
    public static int gemsOne;
    public static int coinsTwo;
    public static int gemsTwo;

    /// <summary>
    /// Set by OnPurchaseComplete to whichever offer SKU matches the completed product.
    /// </summary>
    private string skuBought;
    /// <summary>
    /// These stay null until GetDataForLocalisedStrings has run, so a tap before data arrives buys
    /// with a null SKU.
    /// </summary>
    private string skuOne;
    private string skuTwo;

    /// <summary>
    /// True from ProcessComplete until SetPackPurchase clears it about one second later.
    /// </summary>
    public static bool isMiniStorePackPurchased;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    /// <summary>
    /// Detaches the handlers added in Start; Start runs once per component, so re-enabling the
    /// object does not attach them again.
    /// </summary>
    void OnDisable()
    {
        ServerIAPHandler.Instance.GetData -= GetDataForLocalisedStrings;
        ServerIAPHandler.Instance.PurchaseComplete -= OnPurchaseComplete;
    }
    // Use this for initialization
    void Start()
    {
        // Each button passes its offer index, which must line up with positions 0 and 1 in
        // "iapMSData".
        firstOffer.onClick.AddListener(() =>
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
            OnPurchase(0);
        });
        secondOffer.onClick.AddListener(() =>
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
            OnPurchase(1);
        });

        ServerIAPHandler.Instance.GetData += GetDataForLocalisedStrings;
        ServerIAPHandler.Instance.PurchaseComplete += OnPurchaseComplete;
    }
    /// <summary>
    /// Handler for the GetData event: reads both offers from the node and pushes text, sprites and
    /// SKUs into the UI, matching images by sprite name from the supplied list.
    /// </summary>
    void GetDataForLocalisedStrings(JSONNode node, List<Sprite> sprites)
    {
        // Without "iapMSData" nothing is touched and the previous values remain.
        if (node["iapMSData"] != null)
        {
            priceStringOne = (string)node["iapMSData"][0]["price"];
            priceStringTwo = (string)node["iapMSData"][1]["price"];

            // Total = base reward × multiplier + bonus; for example coinRewarded "100",
            // offerMultipier "2" and offerCoinRewarded "50" give 100 × 2 + 50 = 250. int.Parse
            // throws on a non-numeric string, which stops the rest of this handler before texts,
            // sprites and SKUs are set.
            coinsOne = int.Parse((string)node["iapMSData"][0]["coinRewarded"]) * int.Parse((string)node["iapMSData"][0]["offerMultipier"]) + int.Parse((string)node["iapMSData"][0]["offerCoinRewarded"]);
            coinsTwo = int.Parse((string)node["iapMSData"][1]["coinRewarded"]) * int.Parse((string)node["iapMSData"][1]["offerMultipier"]) + int.Parse((string)node["iapMSData"][1]["offerCoinRewarded"]);
            gemsOne = int.Parse((string)node["iapMSData"][0]["gemRewarded"]) * int.Parse((string)node["iapMSData"][0]["offerMultipier"]) + int.Parse((string)node["iapMSData"][0]["offerGemRewarded"]);
            gemsTwo = int.Parse((string)node["iapMSData"][1]["gemRewarded"]) * int.Parse((string)node["iapMSData"][1]["offerMultipier"]) + int.Parse((string)node["iapMSData"][1]["offerGemRewarded"]);

            coinOneText.text = coinsOne.ToString();
            gemOneText.text = gemsOne.ToString();

            coinTwoText.text = coinsTwo.ToString();
            gemTwoText.text = gemsTwo.ToString();


            // List.Find returns null when no sprite has a matching name, leaving the image without
            // a sprite.
            gemOneImage.sprite = sprites.Find(s => s.name == node["iapMSData"][0]["gemImageName"].Value);
            gemTwoImage.sprite = sprites.Find(s => s.name == node["iapMSData"][1]["gemImageName"].Value);
            coinOneImage.sprite = sprites.Find(s => s.name == node["iapMSData"][0]["coinImageName"].Value);
            coinTwoImage.sprite = sprites.Find(s => s.name == node["iapMSData"][1]["coinImageName"].Value);
            bgOneImage.sprite = sprites.Find(s => s.name == node["iapMSData"][0]["bgImageName"].Value);
            bgTwoImage.sprite = sprites.Find(s => s.name == node["iapMSData"][1]["bgImageName"].Value);
            labelOneImage.sprite = sprites.Find(s => s.name == node["iapMSData"][0]["labelImageName"].Value);
            labelTwoImage.sprite = sprites.Find(s => s.name == node["iapMSData"][1]["labelImageName"].Value);

            skuOne = node["iapMSData"][0]["skuName"].Value;
            skuTwo = node["iapMSData"][1]["skuName"].Value;

            // An empty price leaves the button's existing text as it was.
            if (!string.IsNullOrEmpty(priceStringOne))
            {
                buttonOnePrice.text = priceStringOne;
            }

            if (!string.IsNullOrEmpty(priceStringTwo))
            {
                buttonTwoPrice.text = priceStringTwo;
            }

        }
    }
    /// <summary>
    /// Compares the product id ordinally against both SKUs in the event's node; when neither
    /// matches, skuBought keeps its earlier value.
    /// </summary>
    void OnPurchaseComplete(JSONNode node, PurchaseEventArgs args, PurchasedProduct product)
    {
        if (string.Equals(args.purchasedProduct.definition.id, node["iapMSData"][0]["skuName"].Value, StringComparison.Ordinal))
        {
            skuBought = node["iapMSData"][0]["skuName"].Value;
        }
        if (string.Equals(args.purchasedProduct.definition.id, node["iapMSData"][1]["skuName"].Value, StringComparison.Ordinal))
        {
            skuBought = node["iapMSData"][1]["skuName"].Value;
        }
    }
    /// <summary>
    /// Reapplies cached prices, then shows the popup; an open in-game refill popup is hidden so the
    /// two do not overlap.
    /// </summary>
    public void DisplayMiniStore()
    {
        if (!string.IsNullOrEmpty(priceStringOne))
        {
            buttonOnePrice.text = priceStringOne;
        }

        if (!string.IsNullOrEmpty(priceStringTwo))
        {
            buttonTwoPrice.text = priceStringTwo;
        }

        // The visible state is the first child plus this object's own Image; both disable methods
        // turn these off again.
        transform.GetChild(0).gameObject.SetActive(true);
        GetComponent<Image>().enabled = true;

        if (InGameState.instance != null && InGameState.instance.refillPopup.activeSelf)
        {
            InGameState.instance.refillPopup.SetActive(false);
        }
    }

    /// <summary>
    /// Closes the popup with a tap sound. In game it resumes time only when the boost popup is not
    /// open, so an open boost popup keeps the game paused, and it unmutes the listed SFX either
    /// way.
    /// </summary>
    public void DisableMiniStore()
    {
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        transform.GetChild(0).gameObject.SetActive(false);
        GetComponent<Image>().enabled = false;

        // In the slot machine state, the back button hidden elsewhere is shown again.
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            if (!BoostUIHandler.instance.BoostPopUp.activeSelf)
            {
                Time.timeScale = 1;

            }
            SoundManager.instance.MuteAllSFXFromList(false);
        }

        if (MenuSystem.instance.CurrentStateID == StateID.SlotMachineState)
        {
            CoinToGemConverter.instance.slotMachineState.backButton.SetActive(true);
        }
    }
    /// <summary>
    /// Variant whose flag decides only whether the tap sound plays. After closing, it may chain
    /// into a seasonal offer popup and rebuilds the IAP menu offers.
    /// </summary>
    public void DisableMiniStore(bool val)
    {

        if (val)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        }

        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            if (!BoostUIHandler.instance.BoostPopUp.activeSelf)
            {
                Time.timeScale = 1;

            }
            SoundManager.instance.MuteAllSFXFromList(false);
        }
        transform.GetChild(0).gameObject.SetActive(false);
        GetComponent<Image>().enabled = false;

        // The order sets priority: Thanksgiving (only outside its cooldown), then Cyber Monday,
        // Christmas, and Chinese New Year. The first match shows its popup with
        // isNotEnoughCurrencyPitch set to true; when none match, the flag is cleared. A
        // GetOfferDay result of -1 skips that offer.
        if (MainMenuState.instance.thanksGivingEvent.IsTriggerConditionReachedForThanksGivingEvent() && !Global.IsThanksGivingOfferCooldownPeriodOn)
        {
            MainMenuState.instance.isNotEnoughCurrencyPitch = true;
            MainMenuState.instance.thanksGivingEvent.DisplayThanksGivingPopUp();
        }
        else if (MainMenuState.instance.thanksGivingEvent.IsTriggerConditionReachedForCyberMondayEvent())
        {
            MainMenuState.instance.isNotEnoughCurrencyPitch = true;
            MainMenuState.instance.thanksGivingEvent.DisplayCyberMondayPopUp();
        }
        else if (ChristmasOffer.instance.GetOfferDay() != -1)
        {
            MainMenuState.instance.isNotEnoughCurrencyPitch = true;
            ChristmasOffer.instance.DisplayChristmasOfferPopUp();
        }
        else if (ChineseNewYearEvent.instance.GetOfferDay() != -1)
        {
            MainMenuState.instance.isNotEnoughCurrencyPitch = true;
            ChineseNewYearEvent.instance.DisplayChineseOfferPopUp();
        }

        else
        {
            MainMenuState.instance.isNotEnoughCurrencyPitch = false;
        }

        // Resets the shown-once flag and the previous list before re-parsing the server JSON, so
        // CheckCascadeData builds the menu offers from an empty starting state.
        IAPMenuUIElements.OfferShownOnce = false;
        InAppPurchaseScript.instance.iAPMenuUIElements.prevFinalList = new List<JSONNode>();
        InAppPurchaseScript.instance.iAPMenuUIElements.CheckCascadeData(JSON.Parse(ServerIAPHandler.Instance.serverControlJSONData), ServerIAPHandler.AssetBundleSprites, false);

        if (MenuSystem.instance.CurrentStateID == StateID.SlotMachineState)
        {
            CoinToGemConverter.instance.slotMachineState.backButton.SetActive(true);
        }
    }
    /// <summary>
    /// Starts a purchase for offer index val. Without internet it shows a popup and returns before
    /// any purchase state, timer or loading screen is set.
    /// </summary>
    void OnPurchase(int val)
    {

        if (!MenuSystem.CheckInternetConnection())
        {
            MainMenuState.instance.ShowNoInternetPopup();
            return;
        }
        InAppPurchaseScript.instance.isOperationTimerStart = true;
        InAppPurchaseScript.instance.operationStartTime = SessionHandler.instance.currentTimeFromServer;
        InAppPurchaseScript.instance.thanksGivingEvent.loadingScreen.SetActive(true);

        // Initializes the SDK here when the global flag says it has not been initialized yet.
        if (!Global.isTPInitialized)
        {
            Debug.LogError("init tp mini store");
            DravaRioSDK.Instance.Initialize();
        }

        // Any value other than 0 selects the second offer.
        if (val == 0)
        {
            
            InAppPurchaseScript.productSKU = skuOne;
            Global.sKUGCValue = coinsOne.ToString();
            Global.sKUPCValue = gemsOne.ToString();
        }
        else
        {
            InAppPurchaseScript.productSKU = skuTwo;
            Global.sKUGCValue = coinsTwo.ToString();
            Global.sKUPCValue = gemsTwo.ToString();
        }

        // tapItemSKU mirrors productSKU until PurchaseSuccess overwrites it and finally clears it.
        InAppPurchaseScript.tapItemSKU = InAppPurchaseScript.productSKU;
        AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.iap_gp_transaction_initated);
        AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.store_iap_cta_tapped);
        StartCoroutine(PurchaseAfterSound());
    }

    /// <summary>
    /// Defers BuyConsumable until the SFX source stops, so the store flow starts after the tap
    /// sound; while that source keeps playing, the purchase waits.
    /// </summary>
    private IEnumerator PurchaseAfterSound()
    {
        yield return new WaitUntil(() => !SoundManager.instance.sfxSource.isPlaying);
        ServerIAPHandler.Instance.BuyConsumable(InAppPurchaseScript.productSKU);
    }
    /// <summary>
    /// Called with the offer index (same 0/1 convention as OnPurchase) and the purchased SKU. It
    /// fills the analytics globals, selects the pack to grant, and spawns 10 coin and 10 gold
    /// collectables flying from the offer's parent to the target positions.
    /// </summary>
    public void PurchaseSuccess(int val, string str)
    {
        InAppPurchaseScript.tapItemSKU = str;
        InAppPurchaseScript.product_id = InAppPurchaseScript.tapItemSKU;

        Global.sourceType = "IAP Purchase";
        Global.sourceName = "SKU_" + InAppPurchaseScript.tapItemSKU;
        Global.pitchID = "Mini Store";

        if (val == 0)
        {
            InAppPurchaseScript.instance.isInApp = true;
            Global.gcSourced = coinsOne.ToString();
            Global.pcSourced = gemsOne.ToString();
            Global.gcSourcedDouble = coinsOne;
            Global.pcSourcedDouble = gemsOne;
            // Incremented before the switch below, so a first purchase reaches it as 1.
            Global.noOfPurchasesDone++;
            Global.skuOfProduct = InAppPurchaseScript.tapItemSKU;
            Global.offerID = "null";
            Global.pitchResult = "Purchase Successful";
            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.pitch_action_taken);
            InAppPurchaseScript.instance.packRequested = PackRequested.combo_pack_cms_5;

            GenerateCollectableCoins.instance.GenerateCoins(10, this.firstOffer.transform.parent.position, InAppPurchaseScript.instance.coinTargetPos.position);
            GenerateCollectableCoins.instance.GenerateGolds(10, this.firstOffer.transform.parent.position, InAppPurchaseScript.instance.goldTargetPos.position);
        }
        else
        {
            InAppPurchaseScript.instance.isInApp = true;
            Global.gcSourced = coinsTwo.ToString();
            Global.pcSourced = gemsTwo.ToString();
            Global.gcSourcedDouble = coinsTwo;
            Global.pcSourcedDouble = gemsTwo;
            Global.noOfPurchasesDone++;
            Global.skuOfProduct = InAppPurchaseScript.tapItemSKU;
            Global.offerID = "null";
            Global.pitchResult = "Purchase Successful";
            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.pitch_action_taken);
            InAppPurchaseScript.instance.packRequested = PackRequested.combo_pack_cms_10;

            GenerateCollectableCoins.instance.GenerateCoins(10, this.secondOffer.transform.parent.position, InAppPurchaseScript.instance.coinTargetPos.position);
            GenerateCollectableCoins.instance.GenerateGolds(10, this.secondOffer.transform.parent.position, InAppPurchaseScript.instance.goldTargetPos.position);
        }
        AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.iap_gp_transaction_succesful);
        AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sourced);

        InAppPurchaseScript.instance.thanksGivingEvent.loadingScreen.SetActive(false);
        InAppPurchaseScript.instance.isOperationTimerStart = false;
        // Verification runs only when IAPPrice is non-empty and not the literal "null"; any
        // exception is swallowed so the success flow continues.
        if (!string.IsNullOrEmpty(Global.IAPPrice) && !Global.IAPPrice.Equals("null"))
        {
            try
            {
                //double verification
                com.adjust.sdk.purchase.AdjustPurchase.VerifyPurchaseAndroid(InAppPurchaseScript.purchasedSKU, InAppPurchaseScript.purchaseToken, InAppPurchaseScript.payLoad, InAppPurchaseScript.instance.VerificationInfoDelegate, "AdjustPurchase");
                AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.iap_gp_double_verification_initiated);
            }

            catch (Exception)
            {
                //must be not android build needs to build on device
            }
        }

        // Marks the player as a payer on every successful mini store purchase.
        InAppPurchaseScript.typeOfPayer = TypeOfPayer.Payer;
        InAppPurchaseScript.SetTypeOfPayer();

        // Segment events fire only at exactly 1, 2 and 5 purchases, using flags 15, 16 and 17.
        // Each flag is checked first, so an event is sent once. Other counts, such as a third
        // purchase, send nothing.
        switch (Global.noOfPurchasesDone)
        {
            case 1:
                if (!Global.seg_container[15])
                {
                    Global.seg_container[15] = true;
                    Global.seg_temp_container[15] = true;
                    AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.Seg_playerType_spender);
                    DravaRioSDK.Instance.TrackCustomEvent(AnalyticsManager.AnalyticsEventName.Seg_playerType_spender.ToString(), null, true);
                }
                break;
            case 2:
                if (!Global.seg_container[16])
                {
                    Global.seg_container[16] = true;
                    Global.seg_temp_container[16] = true;
                    AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.Seg_playerType_repeatSpender);
                    DravaRioSDK.Instance.TrackCustomEvent(AnalyticsManager.AnalyticsEventName.Seg_playerType_repeatSpender.ToString(), null, true);
                }
                break;
            case 5:
                if (!Global.seg_container[17])
                {
                    Global.seg_container[17] = true;
                    Global.seg_temp_container[17] = true;
                    AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.Seg_playerType_bigSpender);
                    DravaRioSDK.Instance.TrackCustomEvent(AnalyticsManager.AnalyticsEventName.Seg_playerType_bigSpender.ToString(), null, true);
                }
                break;
        }

        // Cleared so the next tap does not inherit this SKU.
        InAppPurchaseScript.tapItemSKU = string.Empty;
    }
    /// <summary>
    /// Waits half a second, then hands the pack to UpdateCoinsAndGoldAfterAnim.
    /// </summary>
    private IEnumerator UpdateOnSuccess(PackRequested pack)
    {
        yield return new WaitForSeconds(0.5f);

        InAppPurchaseScript.instance.UpdateCoinsAndGoldAfterAnim(pack);
    }
    /// <summary>
    /// Invoke looks the method up by its name string, so renaming SetPackPurchase silently stops
    /// the flag from being reset. The parameterless DisableMiniStore also plays the tap sound.
    /// </summary>
    public void ProcessComplete()
    {
        isMiniStorePackPurchased = true;
        Invoke("SetPackPurchase", 1);
        DisableMiniStore();


        InAppPurchaseScript.instance.thanksGivingEvent.loadingScreen.SetActive(false);
    }
    private void SetPackPurchase()
    {
        // Calls GetOfferDay and discards the result before clearing the flag.
        ChineseNewYearEvent.instance.GetOfferDay();

        isMiniStorePackPurchased = false;
    }
}
