/*
 * Handles the failure and verification ends of an in-app purchase and reports purchases to
 * analytics. When a purchase fails, purchaseFailedEvent stops the operation timer, hides the
 * loading screen, may report a pitch action, resets the shared Global pitch fields and sends a
 * failure event. While isOperationTimerStart is set, Update advances a one-second counter and
 * shows a server-issue popup once operationTimeOutValue seconds have passed.
 * VerificationInfoDelegate takes the Adjust verification result, grants items only on a pass, and
 * reports the outcome to DravaRio using the static purchase fields. AmazonMonitizationEvent tags
 * offer-linked SKUs and records a monetization event with AWS Mobile Analytics.
 */
using System;
using Amazon.MobileAnalytics;
using DravaRio;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using com.adjust.sdk;
using com.adjust.sdk.purchase;

public partial class InAppPurchaseScript : MonoBehaviour
{
    /// <summary>
    /// errorCode and errorMessage are not read here. Any exception from the UI or analytics calls
    /// is caught and logged, so it never leaves this callback.
    /// </summary>
    public void purchaseFailedEvent(int errorCode, string errorMessage)
    {
        try
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
            // Clearing the flag keeps Update from later showing the server-issue popup for an
            // operation that has already ended.
            isOperationTimerStart = false;
            thanksGivingEvent.loadingScreen.SetActive(false);
            Global.skuOfProduct = "null";
            // Pitch analytics run only while the starter pack timer is still going. pitchID is
            // taken from the enabled menu state first, with city select ahead of store, and
            // otherwise from the active scene name.
            if (PitchSystem.IsStarterPackTimerEnded == false)
            {
                if (CitySelectionState.instance.enabled)
                {
                    Global.pitchID = "City select";
                }
                else if (StoreMenuState.instance.enabled)
                {
                    Global.pitchID = "store";
                }
                else
                {
                    // Scenes City1 through City15 map to "Level Select". Any other scene leaves
                    // pitchID at whatever value it already held.
                    switch (SceneManager.GetActiveScene().name)
                    {
                        case "City1":
                        case "City2":
                        case "City3":
                        case "City4":
                        case "City5":
                        case "City6":
                        case "City7":
                        case "City8":
                        case "City9":
                        case "City10":
                        case "City11":
                        case "City12":
                        case "City13":
                        case "City14":
                        case "City15":
                            Global.pitchID = "Level Select";
                            break;
                        default:
                            break;
                    }
                }
                // pitch_action_taken is sent only when PitchSystem.instance exists and either the
                // starter pack or the offer popup object is active. The Global result, offer and
                // SKU fields are assigned just before the send.
                if ((PitchSystem.instance != null && PitchSystem.instance.starterPack.activeSelf) || (PitchSystem.instance != null && PitchSystem.instance.offerPopup.activeSelf))
                {
                    Global.pitchResult = "Purchase Failed";
                    Global.offerID = "double";
                    Global.skuOfProduct = "null";
                    AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.pitch_action_taken);
                }
            }
            // The pitch fields are reset to the string "null" on every path through the try block,
            // before the generic failure event is sent.
            Global.pitchID = "null";
            Global.offerID = "null";
            Global.pitchResult = "null";
            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.iap_gp_transaction_failed);
        }
        catch (Exception e)
        {
            Debug.Log("Exception:\t" + e.Message);
        }
    }



    public static string tapItemSKU = string.Empty;

    //SKU's of IAP items

    public static string SKU_coinpack1 = "coin_pack5";
    /// <summary>
    /// Several field suffixes differ from the product numbers in their values; for example,
    /// SKU_coinpack1 holds "coin_pack5" and SKU_coinpack2 holds "coin_pack1". The offer checks
    /// below compare against the fields, so changing a value changes which product each offer slot
    /// matches.
    /// </summary>
    public static string SKU_coinpack2 = "coin_pack1";
    public static string SKU_coinpack3 = "coin_pack2";
    public static string SKU_coinpack4 = "coin_pack3";
    public static string SKU_coinpack5 = "coin_pack4";
    public static string SKU_coinpack6 = "coin_pack6";
    public static string SKU_gempack1 = "gem_pack1";
    public static string SKU_gempack2 = "gem_pack2";
    public static string SKU_gempack3 = "gem_pack3";
    public static string SKU_gempack4 = "gem_pack5";
    public static string SKU_gempack5 = "gem_pack4";
    public static string SKU_gempack6 = "gem_pack6";

    //Price of IAP items

    public static string[] localizedPriceValue = new string[] {"null", "null", "null", "null", "null", "null", "null", "null", "null", "null", "null", "null", "null",
        "null", "null", "null", "null", "null", "null", "null", "null", "null", "null", "null", "null", "null" };

    //CurrencyCode of IAP

    static string currencyCodeValue = "null";

    /// <summary>
    /// Appends "double_offer_" to productID when the SKU matches its offer slot and that offer's
    /// conditions hold. The slots are: packs 1 to 0, 2 to 1, 4 to 2, 5 to 3, 6 to 4. For example,
    /// SKU_coinpack2 with ActiveOfferID 1, the Thanksgiving trigger reached and the popup
    /// auto-shown once becomes "coin_pack1double_offer_". Packs 3 have no branch and are never
    /// tagged.
    /// </summary>
    void AmazonMonitizationEvent(double quantity, double itemPrice, string productID, string itemPriceFormatted, string storeName, string transactionID, string currency)
    {
        if (productID == SKU_coinpack1)
        {
            if (thanksGivingEvent.IsTriggerConditionReachedForThanksGivingEvent())
            {
                if (Global.ActiveOfferID.Equals(0) && thanksGivingEvent.IsThanksgivingPopUpAutoShownOnce())
                {
                    productID = productID + "double_offer_";
                }
            }
        }
        else if (productID == SKU_coinpack2)
        {
            if (thanksGivingEvent.IsTriggerConditionReachedForThanksGivingEvent())
            {
                if (Global.ActiveOfferID.Equals(1) && thanksGivingEvent.IsThanksgivingPopUpAutoShownOnce())
                {
                    productID = productID + "double_offer_";
                }
               
            }
        }
        else if (productID == SKU_coinpack4)
        {
            if (thanksGivingEvent.IsTriggerConditionReachedForThanksGivingEvent())
            {
               
                if (Global.ActiveOfferID.Equals(2) && thanksGivingEvent.IsThanksgivingPopUpAutoShownOnce())
                {
                    productID = productID + "double_offer_";
                }
            }
        }
        else if (productID == SKU_coinpack5)
        {
            if (thanksGivingEvent.IsTriggerConditionReachedForThanksGivingEvent())
            {
                if (Global.ActiveOfferID.Equals(3) && thanksGivingEvent.IsThanksgivingPopUpAutoShownOnce())
                {
                    productID = productID + "double_offer_";
                }
            }
        }
        else if (productID == SKU_coinpack6)
        {
            // Slot 4 uses the Cyber Monday trigger and the Global auto-shown flag instead of the
            // Thanksgiving checks.
            if (thanksGivingEvent.IsTriggerConditionReachedForCyberMondayEvent())
            {
                if (Global.ActiveOfferID.Equals(4) && Global.IsCyberMondayOfferAutoShownOnce)
                {
                    productID = productID + "double_offer_";
                }
            }
        }
        else if (productID == SKU_gempack1)
        {
            if (thanksGivingEvent.IsTriggerConditionReachedForThanksGivingEvent())
            {
                if (Global.ActiveOfferID.Equals(0) && thanksGivingEvent.IsThanksgivingPopUpAutoShownOnce())
                {
                    productID = productID + "double_offer_";
                }
            }
        }
        else if (productID == SKU_gempack2)
        {
            if (thanksGivingEvent.IsTriggerConditionReachedForThanksGivingEvent())
            {
                if (Global.ActiveOfferID.Equals(1) && thanksGivingEvent.IsThanksgivingPopUpAutoShownOnce())
                {
                    productID = productID + "double_offer_";
                }
            }
        }
        else if (productID == SKU_gempack4)
        {
            if (thanksGivingEvent.IsTriggerConditionReachedForThanksGivingEvent())
            {
                if (Global.ActiveOfferID.Equals(2) && thanksGivingEvent.IsThanksgivingPopUpAutoShownOnce())
                {
                    productID = productID + "double_offer_";
                }
            }
        }
        else if (productID == SKU_gempack5)
        {
            if (thanksGivingEvent.IsTriggerConditionReachedForThanksGivingEvent())
            {
                if (Global.ActiveOfferID.Equals(3) && thanksGivingEvent.IsThanksgivingPopUpAutoShownOnce())
                {
                    productID = productID + "double_offer_";
                }
            }
        }
        else if (productID == SKU_gempack6)
        {
            if (thanksGivingEvent.IsTriggerConditionReachedForCyberMondayEvent())
            {
                if (Global.ActiveOfferID.Equals(4) && Global.IsCyberMondayOfferAutoShownOnce)
                {
                    productID = productID + "double_offer_";
                }
            }
        }

        Debug.Log("--quantity:\t" + quantity);
        Debug.Log("--itemPrice:\t" + itemPrice);
        Debug.Log("--productID:\t" + productID);
        Debug.Log("--itemPriceFormatted:\t" + itemPriceFormatted);
        Debug.Log("--storeName:\t" + storeName);
        Debug.Log("--transactionID:\t" + transactionID);
        Debug.Log("--currency:\t" + currency);

        // Every argument is copied into the event unchanged, except productID, which may already
        // carry the offer tag from above.
        Amazon.MobileAnalytics.MobileAnalyticsManager.MonetizationEvent monetizationEvent = new Amazon.MobileAnalytics.MobileAnalyticsManager.MonetizationEvent();

        monetizationEvent.Quantity = quantity;
        monetizationEvent.ItemPrice = itemPrice;
        monetizationEvent.ProductId = productID;
        monetizationEvent.ItemPriceFormatted = itemPriceFormatted;
        monetizationEvent.Store = storeName;
        monetizationEvent.TransactionId = transactionID;
        monetizationEvent.Currency = currency;

        Debug.Log("--monetizationEvent.Quantity:\t" + monetizationEvent.Quantity);
        Debug.Log("--monetizationEvent.ItemPrice:\t" + monetizationEvent.ItemPrice);
        Debug.Log("--monetizationEvent.ProductId:\t" + monetizationEvent.ProductId);
        Debug.Log("--monetizationEvent.ItemPriceFormatted:\t" + monetizationEvent.ItemPriceFormatted);
        Debug.Log("--monetizationEvent.Store:\t" + monetizationEvent.Store);
        Debug.Log("--monetizationEvent.TransactionId:\t" + monetizationEvent.TransactionId);
        Debug.Log("--monetizationEvent.Currency:\t" + monetizationEvent.Currency);
        AWSAnalytics.instance.analyticsManager.RecordEvent(monetizationEvent);
    }

    void Update()
    {
        // A tick fires at most once per unscaled second, and only while the app is focused.
        // unscaleTime is set to the current time rather than advanced by one, so a long unfocused
        // gap or a long frame still adds a single tick.
        if (Application.isFocused && isOperationTimerStart && ((unscaleTime + 1) <= Time.unscaledTime))
        {
            unscaleTime = Time.unscaledTime;
            tick++;
            // operationTimer is derived from tick, so the check below amounts to tick >=
            // operationTimeOutValue. With the default of 60, the popup appears on the 60th tick.
            operationTimer = operationStartTime.AddSeconds(tick);
            if ((operationTimer - operationStartTime).TotalSeconds >= operationTimeOutValue)
            {
                // tick is reset so the next operation counts from zero. Clearing the flag makes
                // the popup show only once per timeout.
                tick = 0;
                isOperationTimerStart = false;
                thanksGivingEvent.loadingScreen.SetActive(false);
                MainMenuState.instance.ShowIAPServerIssuePopUp();
            }
        }
    }

    /// <summary>
    /// originalJson and purchasedSKU are passed to both DravaRio TrackIAP calls below, so they need
    /// to hold the current purchase before verification completes.
    /// </summary>
    public static string originalJson = string.Empty;

    public static string purchasedSKU = string.Empty;

    public static string purchaseToken = string.Empty;

    public static string payLoad = string.Empty;

    /// <summary>
    /// The number of focused seconds Update counts before it hides the loading screen and shows the
    /// server-issue popup.
    /// </summary>
    public static int operationTimeOutValue = 60;

    /// <summary>
    /// activeIAPValue is computed before the branch. If Global.IAPPrice fails to parse, the
    /// exception leaves this method before either branch runs, so nothing is granted or tracked.
    /// Any state other than Passed is handled as a failure.
    /// </summary>
    public void VerificationInfoDelegate(ADJPVerificationInfo verificationInfo)
    {
        double activeIAPValue = CurrencyToDouble(Global.IAPPrice);

        if (verificationInfo.VerificationState != ADJPVerificationState.ADJPVerificationStatePassed)
        {
            // On failure the timer and loading screen are cleared just as in purchaseFailedEvent,
            // so Update does not also raise the timeout popup.
            isOperationTimerStart = false;
            thanksGivingEvent.loadingScreen.SetActive(false);
            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.iap_gp_double_verification_failed);
            Debug.Log("FADJPVerificationStateFailed");
            DravaRioSDK.Instance.TrackIAP(DravaRioSDK.IapTrackingTypes.VerificationFailed, activeIAPValue, Global.IAPCurrencyCode, purchasedSKU, originalJson, transaction_id);
        }
        else
        {
            Debug.Log("Verification Passed");
            // The grant happens before the success analytics and DravaRio tracking, so the
            // player still receives the items if either of those calls throws.
            AddCoinOrGems();
            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.iap_gp_double_verification_succesful);
            DravaRioSDK.Instance.TrackIAP(DravaRioSDK.IapTrackingTypes.SuccessAutoDetermineTestMode, activeIAPValue, Global.IAPCurrencyCode, purchasedSKU, originalJson, transaction_id);
        }
    }

    /// <summary>
    /// Double.Parse uses the current culture. It throws on null, on empty text and on text such as
    /// a price with a currency symbol. For example, "4.99" gives 4.99 only where '.' is the decimal
    /// separator.
    /// </summary>
    public double CurrencyToDouble(string currentCurency)
    {
        return Double.Parse(currentCurency);
    }

}
