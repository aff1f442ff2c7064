/*
 * Runs the store's special-offer grid and the purchase flow for offer packs. Offers come from
 * three sources: event data through SetEventUI, per-payer server config through SetOfferUI, and a
 * prioritised cascade list through SetCascadeData and CheckCascadeData. A repeating coroutine
 * re-runs CheckCascadeData once menus and level screens have cleared. Each source builds
 * OfferStack prefabs under gridSpecialOfferPack's children and fills in their texts and multiplier
 * badges. PurchaseOffer records the expected reward, starts a timeout that Update counts and
 * passes the SKU to Purchaser. A PurchaseSuccess overload then books the currency, sends analytics
 * and tags spender segments, while per-offer start dates, counts and expiry persist in
 * elementDataList.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CompleteProject;
using SimpleJSON;
using DravaRio;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The slot layout is fixed. gridSpecialOfferPack child 0 is the stack SetEventUI changes in place,
/// children 1 to 4 receive stacks from SetEventUI and SetOfferUI, and the cascade path fills
/// children from 0 upward. The purchase handlers find the on-screen stack by its list index, so
/// list order must match slot order or the reward animation starts from the wrong card.
/// </summary>
public class IAPMenuUIElements : MonoBehaviour
{
    /// <summary>
    /// Price texts indexed by pack slot; entry 5 is the combo price that SetEventUI fills from the
    /// store product or from a fixed fallback string.
    /// </summary>
    public Text[] priceLabel;
    public Text[] coinValueText;
    public Text[] gemValueText;
    public Text[] starterCoinValueText;
    public Text[] starterGemValueText;
    public Text[] comboCoinValueText;
    public Text[] comboGemValueText;

    public Text coinOfferPrice;
    public Text gemsOfferPrice;

    public Transform[] coinStartPos;
    public Transform coinStartPoswithGold;
    public Transform goldStartPos;

    public GameObject starterPackExtraCoinLabel;
    public GameObject starterPackExtraGemLabel;
    public GameObject[] offerPackExtraCoinLabel;
    public GameObject[] offerPackExtraGemLabel;

    public GameObject coinTabOfferEnds;
    public GameObject gemTabOfferEnds;

    public Text iapCoinTabTimerText;
    public Text iapGemTabTimerText;
    public Text[] starterPackPrice;
    public Text[] offerPackPrice;

    /// <summary>
    /// Seconds a purchase may stay pending before Update hides the loading screen and shows the
    /// server issue popup. Only focused, unscaled seconds are counted, so time spent with the app
    /// out of focus does not bring the timeout closer.
    /// </summary>
    public static int operationTimeOutValue = 60;
    public GameObject[] coinPackExtraLabel;
    public GameObject[] gemPackExtraLabel;
    public GameObject thanksGivingDecoration;
    public GameObject chineseEventDecoration;

    public Text likeDisabledText;
    public Text inviteDisabledText;

    public Text freeCoinRewardText;
    public Text freeCoinRewardDisabledText;

    /// <summary>
    /// Parent whose children act as fixed slots. Stacks are parented into a slot rather than into
    /// the grid itself, and SetGrid counts the active slots to decide whether scrolling is needed.
    /// </summary>
    public RectTransform gridSpecialOfferPack;
    public ScrollRect specialOfferScrollRect;

    public IAPElement[] coinElements;
    public IAPElement[] gemElements;

    public IAPExtraSlot[] elementExtraSlot;
    /// <summary>
    /// Id of the stored offer element that CheckCascadeData has just marked expired while it still
    /// had a positive count. Empty means nothing is pending; the value is cleared once the matching
    /// entry's end popup has been handled.
    /// </summary>
    private string isItemExpired = string.Empty;

    /// <summary>
    /// Server time at which PurchaseOffer started the current purchase; Update adds the counted
    /// seconds to it to measure the timeout.
    /// </summary>
    private DateTime operationStartTime;
    private DateTime operationTimer;

    /// <summary>
    /// Set true by PurchaseOffer and set false by either PurchaseSuccess overload or by the
    /// timeout; Update counts seconds only while it is true.
    /// </summary>
    [HideInInspector]
    public bool isOperationTimerStart;

    /// <summary>
    /// Stacks built by SetEventUI and SetOfferUI. PurchaseSuccess(string, string) reads entries 0
    /// to 2 to place the reward animation, so those indices must correspond to payerData entries 0
    /// to 2, or to nonPayerData entry 0.
    /// </summary>
    public List<OfferStack> offerStackList;

    /// <summary>
    /// Stacks built for the chosen cascade list, in the same order as that list. The element
    /// overload of PurchaseSuccess uses its index argument to pick the stack the reward animation
    /// starts from.
    /// </summary>
    public List<OfferStack> offerStackElements;
    /// <summary>
    /// Cascade entries parsed into OfferStackElement objects, kept in the same order as
    /// offerStackElements. SetEventStackValues clears this list when index 0 arrives, so every
    /// rebuild starts it fresh.
    /// </summary>
    public List<OfferStackElement> offerStackElementData;
    /// <summary>
    /// Payer type captured when a purchase starts, so the type before the purchase is still
    /// available after the purchase changes it.
    /// </summary>
    public TypeOfPayer previousTypeOfPayer;

    /// <summary>
    /// Localized store prices for the non-payer offers, where the literal string "null" means not
    /// loaded yet. SetOfferStackValues reads index 2 for Monthly, 1 for Fortnightly and 0
    /// otherwise, and while entry 0 is "null" it shows the server default price instead.
    /// </summary>
    public static string[] nonPayerOfferLocalizedPrices = new string[3] { "null", "null", "null" };
    /// <summary>
    /// Payer prices indexed by offer slot 0 to 2. Only entry 0 of the monthly array is tested for
    /// the "null" marker before either the monthly or the fortnightly array is read.
    /// </summary>
    public static string[] payerMonthlyOfferLocalizedPrices = new string[3] { "null", "null", "null" };
    public static string[] payerFortnightlyOfferLocalizedPrices = new string[3] { "null", "null", "null" };
    /// <summary>
    /// Details of the popup most recently shown, parsed from its JSON node in ShowPopup.
    /// </summary>
    public static PopupDetails presentPopupDetails;
    /// <summary>
    /// Seconds DisplayPopup waits before showing a popup. It starts at 1 and ShowPopup sets it to
    /// 0, so only popups queued before the first display get the delay.
    /// </summary>
    public static int launchTime = 1;
    /// <summary>
    /// Handle to the polling CheckOfferChanges coroutine, static so it is shared by every instance.
    /// SetCascadeData stops the old handle before starting a new one, which keeps at most one
    /// poller running.
    /// </summary>
    public static Coroutine offerCoroutine = null;
    /// <summary>
    /// The literal "null" means the combo store price is unknown; SetEventUI then shows the fixed
    /// "$49.99" label instead of querying the store.
    /// </summary>
    public static string defaultSummerOfferLocalizedPrice = "null";

    /// <summary>
    /// Cascade list chosen on the previous run. CheckLists compares against it to skip popups and
    /// rebuilds when nothing has changed; ShowIcon empties it to force the next comparison to
    /// differ.
    /// </summary>
    public List<JSONNode> prevFinalList = new List<JSONNode>();
    /// <summary>
    /// Holds the last priority list that passed ValidateList.
    /// </summary>
    private List<JSONNode> modifiedList = null;
    /// <summary>
    /// Per-offer state shared by all instances: start date, remaining count and expired flag, keyed
    /// by offer id. Every change here is followed by PBManager.SaveOfferData.
    /// </summary>
    public static IAPElementList elementDataList = new IAPElementList();
    /// <summary>
    /// Popup component, looked up from the event popup object on the first ShowPopup call and
    /// reused afterwards.
    /// </summary>
    private ServerAutoPopup popUpData;

    private Vector3 gridPos;

    private int offerPercent;

    /// <summary>
    /// Unscaled time at which Update last counted a second.
    /// </summary>
    private float unscaleTime;
    /// <summary>
    /// Number of whole seconds counted since the purchase timer started; Update adds it to
    /// operationStartTime.
    /// </summary>
    private int tick;

    /// <summary>
    /// Index of the cascade priority currently shown, persisted in PlayerPrefs with a default of 0
    /// so it survives restarts. CheckCascadeData compares it with the newly chosen priority to
    /// decide whether popups are reset and whether the grid is rebuilt.
    /// </summary>
    public int CascadePriority
    {
        get { return PlayerPrefs.GetInt("CascadePriorityVal", 0); }
        set { PlayerPrefs.SetInt("CascadePriorityVal", value); }
    }

    /// <summary>
    /// Gate that lets ShowPopup display at most one popup. It stays set until ResetPopupData or the
    /// icon button clears it.
    /// </summary>
    public static bool OfferShownOnce { get; set; }

    private void Awake()
    {
        // Records the grid's starting local position at load time, before any rebuild moves it.
        gridPos = gridSpecialOfferPack.localPosition;
    }

    private void Start()
    {
        // SetGrid returns early until InAppPurchaseScript and its iAPMenuUIElements exist, so this
        // first call may do nothing.
        SetGrid();
    }

    /// <summary>
    /// Rebuilds the event offer slots for the current event day and the player's payer type. Day -1
    /// restores the default combo in child 0; days above 12 leave everything as it is. Otherwise
    /// coin and gem stacks are created in slots 1 to 4 from the day's config, and payers past day 4
    /// also get the child-0 combo reconfigured.
    /// </summary>
    public void SetEventUI()
    {
        // Past day 12 nothing is torn down, so the stacks from the last rebuild remain on screen.
        if (ChineseNewYearEvent.instance.GetOfferDay() > 12)
        {
            return;
        }
        // Non-combo stacks are destroyed and their slots hidden. The combo stack in child 0
        // survives because it is reconfigured in place rather than recreated.
        for (int i = 0; i < offerStackList.Count; i++)
        {
            if (offerStackList[i])
            {
                if (!offerStackList[i].sku.Contains("combo"))
                {
                    offerStackList[i].transform.parent.gameObject.SetActive(false);
                    Destroy(offerStackList[i].gameObject);
                }
            }
        }

        // Cleared after the loop so that destroyed entries do not linger; every branch below adds
        // only the stacks it sets up.
        offerStackList.Clear();

        if (ChineseNewYearEvent.instance.GetOfferDay() == -1)
        {
            // With day -1, child 0 reverts to the default combo: the first badge is on for both
            // currencies, the amounts are 200,000 coins and 1,500 gems, and the timer and limit
            // are hidden. "N0" adds group separators for the current culture, for example
            // "200,000" in English.
            gridSpecialOfferPack.GetChild(0).GetComponent<OfferStack>().sku = "combo";
            gridSpecialOfferPack.GetChild(0).GetComponent<OfferStack>().coinMultiplierObjects[1].SetActive(false);
            gridSpecialOfferPack.GetChild(0).GetComponent<OfferStack>().coinMultiplierObjects[0].SetActive(true);
            gridSpecialOfferPack.GetChild(0).GetComponent<OfferStack>().gemMultiplierObjects[1].SetActive(false);
            gridSpecialOfferPack.GetChild(0).GetComponent<OfferStack>().gemMultiplierObjects[0].SetActive(true);

            gridSpecialOfferPack.GetChild(0).GetComponent<OfferStack>().coinBonusAmountText.text = 200000.ToString("N0");
            gridSpecialOfferPack.GetChild(0).GetComponent<OfferStack>().gemBonusAmountText.text = 1500.ToString("N0");

            gridSpecialOfferPack.GetChild(0).GetComponent<OfferStack>().transform.Find("Timer").gameObject.SetActive(false);
            gridSpecialOfferPack.GetChild(0).GetComponent<OfferStack>().limit.gameObject.SetActive(false);

            // The store's localized price is read only once the sentinel shows prices have loaded;
            // otherwise the fixed label is used so the card never shows an empty price.
            if (defaultSummerOfferLocalizedPrice != "null")
            {
                priceLabel[5].text = Purchaser.storeController.products.WithStoreSpecificID("combo_packn").metadata.localizedPriceString;
            }
            else
            {
                priceLabel[5].text = "$49.99";
            }

            return;
        }
        // Without a connection no stacks are created, so only the child-0 combo can remain in the
        // grid.
        if (MenuSystem.CheckInternetConnection())
        {
            switch (InAppPurchaseScript.typeOfPayer)
            {
                case TypeOfPayer.NonPayer:
                    // Non-payers read the length of the second payerType entry's store-only values
                    // for today's offer day.
                    int count = ChineseNewYearEvent.instance.offerDay[ChineseNewYearEvent.instance.GetOfferDay()].payerType[1].storeOnlyOfferValue.Length;

                    // Clamped to 4 because slots 1 to 4 are the only targets. For example, 6
                    // configured values give 4 stacks: even indices get the coin prefab and odd
                    // indices get the gem prefab.
                    count = Mathf.Clamp(count, 0, 4);

                    for (int i = 0; i < count; i++)
                    {
                        GameObject offer = null;

                        switch (i)
                        {
                            case 0:
                                offer =
                                    Instantiate(SessionHandler.instance.serverDataConfigHandler.specialOfferCoinObject,
                                        Vector3.zero, Quaternion.identity);
                                break;
                            case 1:
                                offer =
                                    Instantiate(SessionHandler.instance.serverDataConfigHandler.specialOfferGemObject,
                                        Vector3.zero, Quaternion.identity);
                                break;
                            case 2:
                                offer =
                                    Instantiate(SessionHandler.instance.serverDataConfigHandler.specialOfferCoinObject,
                                        Vector3.zero, Quaternion.identity);
                                break;
                            case 3:
                                offer =
                                    Instantiate(SessionHandler.instance.serverDataConfigHandler.specialOfferGemObject,
                                        Vector3.zero, Quaternion.identity);
                                break;
                        }

                        // The slot is switched on and its placeholder image hidden, so only the
                        // offer card shows.
                        gridSpecialOfferPack.GetChild(i + 1).gameObject.SetActive(true);
                        if (gridSpecialOfferPack.GetChild(i + 1).GetComponent<Image>())
                        {
                            gridSpecialOfferPack.GetChild(i + 1).GetComponent<Image>().enabled = false;
                        }

                        // SetParent keeps the world position by default, so the anchored position
                        // and scale are set again afterwards. This makes the card sit the same way
                        // in every slot.
                        offer.transform.SetParent(gridSpecialOfferPack.GetChild(i + 1));
                        offer.transform.GetComponent<RectTransform>().anchoredPosition = new Vector3(79f, 140.45f, 1f);
                        offer.transform.localScale = Vector3.one;

                        // Recorded so that the next rebuild can destroy the card and the purchase
                        // handlers can find it by index.
                        offerStackList.Add(offer.GetComponent<OfferStack>());
                    }

                    break;
                case TypeOfPayer.Payer:
                case TypeOfPayer.OfferConvertedPayer:
                    // Payers read the first payerType entry's in-store offer packs for today's
                    // offer day.
                    count = ChineseNewYearEvent.instance.offerDay[ChineseNewYearEvent.instance.GetOfferDay()].payerType[0].offerPackInStoreOnly.Length;

                    // After day 4, payers get the child-0 combo switched to its second SKU with
                    // the second badges, 300,000 coins, 2,250 gems, and the timer and limit shown.
                    // The limit text is 10 minus OfferBuyCount, so 3 earlier buys display "7".
                    if (ChineseNewYearEvent.instance.GetOfferDay() > 4)
                    {
                        gridSpecialOfferPack.GetChild(0).GetComponent<OfferStack>().sku = "combo_pack_pu_anniversary_offer";
                        gridSpecialOfferPack.GetChild(0).GetComponent<OfferStack>().coinMultiplierObjects[1].SetActive(true);
                        gridSpecialOfferPack.GetChild(0).GetComponent<OfferStack>().coinMultiplierObjects[0].SetActive(false);
                        gridSpecialOfferPack.GetChild(0).GetComponent<OfferStack>().gemMultiplierObjects[1].SetActive(true);
                        gridSpecialOfferPack.GetChild(0).GetComponent<OfferStack>().gemMultiplierObjects[0].SetActive(false);

                        gridSpecialOfferPack.GetChild(0).GetComponent<OfferStack>().coinBonusAmountText.text = 300000.ToString("N0");
                        gridSpecialOfferPack.GetChild(0).GetComponent<OfferStack>().gemBonusAmountText.text = 2250.ToString("N0");
                        gridSpecialOfferPack.GetChild(0).GetComponent<OfferStack>().transform.Find("Timer").gameObject.SetActive(true);
                        gridSpecialOfferPack.GetChild(0).GetComponent<OfferStack>().limit.gameObject.SetActive(true);
                        gridSpecialOfferPack.GetChild(0).GetComponent<OfferStack>().offerLimit.text =
                            (10 - InAppPurchaseScript.OfferBuyCount).ToString();

                        // Added before the instantiated stacks, so this combo takes index 0 of
                        // offerStackList.
                        offerStackList.Add(gridSpecialOfferPack.GetChild(0).GetComponent<OfferStack>());
                        if (defaultSummerOfferLocalizedPrice != "null")
                        {
                            priceLabel[5].text = Purchaser.storeController.products
                                .WithStoreSpecificID("combo_pack_pu_anniversary_offer").metadata
                                .localizedPriceString;
                        }
                        else
                        {
                            priceLabel[5].text = "$49.99";
                        }
                    }

                    // Clamped like the non-payer case so the slot index i + 1 never goes past
                    // child 4.
                    count = Mathf.Clamp(count, 0, 4);

                    for (int i = 0; i < count; i++)
                    {
                        GameObject offer = null;

                        switch (i)
                        {
                            case 0:
                                offer =
                                    Instantiate(SessionHandler.instance.serverDataConfigHandler.specialOfferCoinObject,
                                        Vector3.zero, Quaternion.identity);
                                break;
                            case 1:
                                offer =
                                    Instantiate(SessionHandler.instance.serverDataConfigHandler.specialOfferGemObject,
                                        Vector3.zero, Quaternion.identity);
                                break;
                            case 2:
                                offer =
                                    Instantiate(SessionHandler.instance.serverDataConfigHandler.specialOfferCoinObject,
                                        Vector3.zero, Quaternion.identity);
                                break;
                            case 3:
                                offer =
                                    Instantiate(SessionHandler.instance.serverDataConfigHandler.specialOfferGemObject,
                                        Vector3.zero, Quaternion.identity);
                                break;
                        }

                        gridSpecialOfferPack.GetChild(i + 1).gameObject.SetActive(true);
                        if (gridSpecialOfferPack.GetChild(i + 1).GetComponent<Image>())
                        {
                            gridSpecialOfferPack.GetChild(i + 1).GetComponent<Image>().enabled = false;
                        }

                        offer.transform.SetParent(gridSpecialOfferPack.GetChild(i + 1));
                        offer.transform.GetComponent<RectTransform>().anchoredPosition = new Vector3(79f, 140.45f, 1f);
                        offer.transform.localScale = Vector3.one;

                        offerStackList.Add(offer.GetComponent<OfferStack>());
                    }

                    break;
            }
        }
    }

    /// <summary>
    /// Fills a cascade stack from one JSON entry: it parses the entry into an OfferStackElement,
    /// sets the multiplier badges, timer, purchase limit, amounts, price and SKU.
    /// InstantiateCascadeList calls it in list order, so offerStackElementData ends up in the same
    /// order as offerStackElements.
    /// </summary>
    private void SetEventStackValues(OfferStack stack, int index, JSONNode node)
    {
        if (index == 0)
        {
            // Index 0 marks the start of a rebuild, so the previous data is dropped before
            // anything is added.
            offerStackElementData.Clear();
        }

        // JsonUtility maps fields by name, so the entry's keys must match OfferStackElement's
        // field names; unmatched keys are ignored.
        OfferStackElement offerStackElement = JsonUtility.FromJson<OfferStackElement>(node.ToString(3));
        offerStackElementData.Add(offerStackElement);

        // Multipliers.
        if (stack.coinMultiplierObjects.Length > 0)
        {
            // A multiplier of "1" hides both badges and "2" shows the first. Any other string,
            // such as "3", shows the second. The Length check skips prefabs that have no badges;
            // when badges exist, at least two are expected.
            if (offerStackElement.offerCoinMultipier == "1")
            {
                stack.coinMultiplierObjects[0].SetActive(false);
                stack.coinMultiplierObjects[1].SetActive(false);
            }
            else if (offerStackElement.offerCoinMultipier == "2")
            {
                stack.coinMultiplierObjects[0].SetActive(true);
                stack.coinMultiplierObjects[1].SetActive(false);
            }
            else
            {
                stack.coinMultiplierObjects[0].SetActive(false);
                stack.coinMultiplierObjects[1].SetActive(true);
            }
        }
        // Same badge rule as for coins, driven by the gem multiplier string.
        if (stack.gemMultiplierObjects.Length > 0)
        {
            if (offerStackElement.offerGemMultipier == "1")
            {
                stack.gemMultiplierObjects[0].SetActive(false);
                stack.gemMultiplierObjects[1].SetActive(false);
            }
            else if (offerStackElement.offerGemMultipier == "2")
            {
                stack.gemMultiplierObjects[0].SetActive(true);
                stack.gemMultiplierObjects[1].SetActive(false);
            }
            else
            {
                stack.gemMultiplierObjects[0].SetActive(false);
                stack.gemMultiplierObjects[1].SetActive(true);
            }
        }

        // bool.Parse accepts only "true" or "false" in any letter case, so any other showTimer
        // value throws. The toggle targets the timer text's grandparent container.
        stack.timerText.transform.parent.parent.gameObject.SetActive(bool.Parse(offerStackElement.showTimer));
        if (stack.limit)
        {
            stack.limit.SetActive(bool.Parse(offerStackElement.showCount));
            // The sibling text shows the total as "/" plus maxCount, while offerLimit shows the
            // remaining count stored for the same id. If no stored element matches, offerLimit
            // keeps the prefab's text.
            stack.offerLimit.transform.parent.GetChild(0).GetComponent<Text>().text = "/" + offerStackElement.maxCount;

            for (int i = 0; i < elementDataList.list.Count; i++)
            {
                if (elementDataList.list[i].id == offerStackElement.id)
                {
                    stack.offerLimit.text = elementDataList.list[i].maxCount;
                }
            }
        }
        if (stack.coinBonusAmountText)
        {
            // Bonus equals reward times multiplier plus the extra offer amount. For example,
            // coinRewarded "1000", multiplier "2" and offerCoinRewarded "500" show 2500. Every one
            // of these strings must parse as an integer.
            stack.coinBonusAmountText.text = (int.Parse(offerStackElement.coinRewarded) * int.Parse(offerStackElement.offerCoinMultipier) + int.Parse(offerStackElement.offerCoinRewarded)).ToString();
        }
        if (stack.gemBonusAmountText)
        {
            stack.gemBonusAmountText.text = (int.Parse(offerStackElement.gemRewarded) * int.Parse(offerStackElement.offerGemMultipier) + int.Parse(offerStackElement.offerGemRewarded)).ToString();
        }

        if (stack.coinAmountText)
        {
            stack.coinAmountText.text = offerStackElement.coinRewarded;
        }
        if (stack.gemAmountText)
        {
            stack.gemAmountText.text = offerStackElement.gemRewarded;
        }

        // The stack's SKU comes from the entry's skuName, so a purchase started from this card
        // uses that exact identifier.
        stack.buyPrice.text = offerStackElement.price;
        stack.sku = offerStackElement.skuName;
    }

    /// <summary>
    /// Rebuilds the offer slots from the server config for the player's payer type. Each config
    /// entry becomes a stack in slot j + 1 whose prefab is chosen by offerType, and
    /// SetOfferStackValues then fills it.
    /// </summary>
    public void SetOfferUI()
    {
        // Previous stacks are destroyed first so that slots are not filled twice.
        for (int i = 0; i < offerStackList.Count; i++)
        {
            Destroy(offerStackList[i].gameObject);
        }

        // Nothing is built unless an offer is available and the device is online; in that case the
        // slots keep whatever was shown before.
        if (SessionHandler.instance.IsOfferAvailable() && MenuSystem.CheckInternetConnection())
        {
            switch (InAppPurchaseScript.typeOfPayer)
            {
                case TypeOfPayer.NonPayer:
                    for (int j = 0; j < SessionHandler.instance.serverDataConfigHandler.nonPayerData.Length; j++)
                    {
                        GameObject offer = null;

                        // offerType 0 is coin, 1 is gem, 2 is combo and 3 is bonus. Any other
                        // value leaves offer null and the parenting below would throw, so the
                        // config must stay within 0 to 3.
                        switch (SessionHandler.instance.serverDataConfigHandler.nonPayerData[j].offerType)
                        {
                            case 2:
                                offer = Instantiate(SessionHandler.instance.serverDataConfigHandler.specialOfferComboObject, Vector3.zero, Quaternion.identity);
                                break;
                            case 0:
                                offer = Instantiate(SessionHandler.instance.serverDataConfigHandler.specialOfferCoinObject, Vector3.zero, Quaternion.identity);
                                break;
                            case 1:
                                offer = Instantiate(SessionHandler.instance.serverDataConfigHandler.specialOfferGemObject, Vector3.zero, Quaternion.identity);
                                break;
                            case 3:
                                offer = Instantiate(SessionHandler.instance.serverDataConfigHandler.specialOfferBonusObject, Vector3.zero, Quaternion.identity);
                                break;
                        }

                        gridSpecialOfferPack.GetChild(j + 1).gameObject.SetActive(true);
                        // The Image is fetched without a check here, so every slot used by this
                        // path must carry an Image component.
                        gridSpecialOfferPack.GetChild(j + 1).GetComponent<Image>().enabled = false;
                        offer.transform.SetParent(gridSpecialOfferPack.GetChild(j + 1));
                        offer.transform.GetComponent<RectTransform>().anchoredPosition = new Vector3(79f, 140.45f, 1f);
                        offer.transform.localScale = Vector3.one;

                        offerStackList.Add(offer.GetComponent<OfferStack>());

                        SetOfferStackValues(offer.GetComponent<OfferStack>(), j, TypeOfPayer.NonPayer);
                    }
                    break;
                case TypeOfPayer.Payer:
                case TypeOfPayer.OfferConvertedPayer:
                    for (int k = 0; k < SessionHandler.instance.serverDataConfigHandler.payerData.Length; k++)
                    {
                        GameObject offer = null;

                        switch (SessionHandler.instance.serverDataConfigHandler.payerData[k].offerType)
                        {
                            case 2:
                                offer = Instantiate(SessionHandler.instance.serverDataConfigHandler.specialOfferComboObject, Vector3.zero, Quaternion.identity);
                                break;
                            case 0:
                                offer = Instantiate(SessionHandler.instance.serverDataConfigHandler.specialOfferCoinObject, Vector3.zero, Quaternion.identity);
                                break;
                            case 1:
                                offer = Instantiate(SessionHandler.instance.serverDataConfigHandler.specialOfferGemObject, Vector3.zero, Quaternion.identity);
                                break;
                            case 3:
                                offer = Instantiate(SessionHandler.instance.serverDataConfigHandler.specialOfferBonusObject, Vector3.zero, Quaternion.identity);
                                break;
                        }

                        gridSpecialOfferPack.GetChild(k + 1).gameObject.SetActive(true);
                        gridSpecialOfferPack.GetChild(k + 1).GetComponent<Image>().enabled = false;
                        offer.transform.SetParent(gridSpecialOfferPack.GetChild(k + 1));
                        offer.transform.GetComponent<RectTransform>().anchoredPosition = new Vector3(79f, 140.45f, 1f);
                        offer.transform.localScale = Vector3.one;

                        offerStackList.Add(offer.GetComponent<OfferStack>());

                        // Both payer types pass Payer, which SetOfferStackValues handles in the
                        // same branch as OfferConvertedPayer.
                        SetOfferStackValues(offer.GetComponent<OfferStack>(), k, TypeOfPayer.Payer);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Fills one stack's price, SKU, amounts, bonus amounts and multiplier badges from the config
    /// entry at offerDataIndex. The multiplier is a percentage: the bonus shown is amount times
    /// multiplier over 100, using integer division.
    /// </summary>
    private void SetOfferStackValues(OfferStack offerStack, int offerDataIndex, TypeOfPayer typeOfPayer)
    {
        switch (typeOfPayer)
        {
            case TypeOfPayer.NonPayer:
                // Non-payer prices ignore offerDataIndex and select by the current offer type, so
                // every non-payer slot shows the same localized price.
                if (nonPayerOfferLocalizedPrices[0] != "null")
                {
                    switch (Global.currentOfferType)
                    {
                        case "Monthly":
                            offerStack.buyPrice.text = nonPayerOfferLocalizedPrices[2];
                            break;
                        case "Fortnightly":
                            offerStack.buyPrice.text = nonPayerOfferLocalizedPrices[1];
                            break;
                        default:
                            offerStack.buyPrice.text = nonPayerOfferLocalizedPrices[0];
                            break;
                    }
                }
                else
                {
                    offerStack.buyPrice.text =
                        SessionHandler.instance.serverDataConfigHandler.nonPayerData[offerDataIndex]
                            .offer_DefaultPrice;
                }
                offerStack.sku = SessionHandler.instance.serverDataConfigHandler.nonPayerData[offerDataIndex].offer_Sku;

                // Coin fields are written only when coin_IsEnabled is 1; otherwise the prefab's
                // texts stay. For example, coin_Amount 5000 with multiplier 200 shows 5000 and a
                // bonus of 10000. Multipliers other than 100, 200 or 300 leave the badges as they
                // were.
                if (SessionHandler.instance.serverDataConfigHandler.nonPayerData[offerDataIndex].coin_IsEnabled == 1)
                {
                    offerStack.coinAmountText.text =
                        SessionHandler.instance.serverDataConfigHandler.nonPayerData[offerDataIndex].coin_Amount.ToString();
                    offerStack.coinBonusAmountText.text =
                        ((SessionHandler.instance.serverDataConfigHandler.nonPayerData[offerDataIndex].coin_Amount *
                          SessionHandler.instance.serverDataConfigHandler.nonPayerData[offerDataIndex]
                              .coin_multiplier) / 100).ToString();
                    switch (SessionHandler.instance.serverDataConfigHandler.nonPayerData[offerDataIndex].coin_multiplier)
                    {
                        case 100:
                            offerStack.coinMultiplierObjects[0].SetActive(false);
                            offerStack.coinMultiplierObjects[1].SetActive(false);
                            break;
                        case 200:
                            offerStack.coinMultiplierObjects[0].SetActive(true);
                            offerStack.coinMultiplierObjects[1].SetActive(false);
                            break;
                        case 300:
                            offerStack.coinMultiplierObjects[0].SetActive(false);
                            offerStack.coinMultiplierObjects[1].SetActive(true);
                            break;
                    }
                }
                // Same rule for gems: the bonus is gem_Amount times gem_multiplier over 100, so 60
                // gems at 300 show a bonus of 180.
                if (SessionHandler.instance.serverDataConfigHandler.nonPayerData[offerDataIndex].gem_IsEnabled == 1)
                {
                    offerStack.gemAmountText.text =
                        SessionHandler.instance.serverDataConfigHandler.nonPayerData[offerDataIndex].gem_Amount.ToString();
                    offerStack.gemBonusAmountText.text =
                        ((SessionHandler.instance.serverDataConfigHandler.nonPayerData[offerDataIndex].gem_Amount *
                          SessionHandler.instance.serverDataConfigHandler.nonPayerData[offerDataIndex].gem_multiplier) /
                         100).ToString();
                    switch (SessionHandler.instance.serverDataConfigHandler.nonPayerData[offerDataIndex].gem_multiplier)
                    {
                        case 100:
                            offerStack.gemMultiplierObjects[0].SetActive(false);
                            offerStack.gemMultiplierObjects[1].SetActive(false);
                            break;
                        case 200:
                            offerStack.gemMultiplierObjects[0].SetActive(true);
                            offerStack.gemMultiplierObjects[1].SetActive(false);
                            break;
                        case 300:
                            offerStack.gemMultiplierObjects[0].SetActive(false);
                            offerStack.gemMultiplierObjects[1].SetActive(true);
                            break;
                    }
                }

                break;
            case TypeOfPayer.Payer:
            case TypeOfPayer.OfferConvertedPayer:
                // Payer prices are indexed by slot, so offerDataIndex must be 0 to 2 to stay
                // inside the three-entry arrays. An unknown offer type falls back to the server
                // default price.
                if (payerMonthlyOfferLocalizedPrices[0] != "null")
                {
                    switch (Global.currentOfferType)
                    {
                        case "Monthly":
                            offerStack.buyPrice.text = payerMonthlyOfferLocalizedPrices[offerDataIndex];
                            break;
                        case "Fortnightly":
                            offerStack.buyPrice.text = payerFortnightlyOfferLocalizedPrices[offerDataIndex];
                            break;
                        default:
                            offerStack.buyPrice.text = SessionHandler.instance.serverDataConfigHandler.payerData[offerDataIndex]
                                .offer_DefaultPrice;
                            break;
                    }
                }
                else
                {
                    offerStack.buyPrice.text =
                        SessionHandler.instance.serverDataConfigHandler.payerData[offerDataIndex]
                            .offer_DefaultPrice;
                }

                offerStack.sku = SessionHandler.instance.serverDataConfigHandler.payerData[offerDataIndex].offer_Sku;

                // Same coin fill as the non-payer branch, reading payerData at the slot's index.
                if (SessionHandler.instance.serverDataConfigHandler.payerData[offerDataIndex].coin_IsEnabled == 1)
                {
                    offerStack.coinAmountText.text =
                        SessionHandler.instance.serverDataConfigHandler.payerData[offerDataIndex].coin_Amount.ToString();
                    offerStack.coinBonusAmountText.text =
                        ((SessionHandler.instance.serverDataConfigHandler.payerData[offerDataIndex].coin_Amount *
                          SessionHandler.instance.serverDataConfigHandler.payerData[offerDataIndex].coin_multiplier) /
                         100).ToString();
                    switch (SessionHandler.instance.serverDataConfigHandler.payerData[offerDataIndex].coin_multiplier)
                    {
                        case 100:
                            offerStack.coinMultiplierObjects[0].SetActive(false);
                            offerStack.coinMultiplierObjects[1].SetActive(false);
                            break;
                        case 200:
                            offerStack.coinMultiplierObjects[0].SetActive(true);
                            offerStack.coinMultiplierObjects[1].SetActive(false);
                            break;
                        case 300:
                            offerStack.coinMultiplierObjects[0].SetActive(false);
                            offerStack.coinMultiplierObjects[1].SetActive(true);
                            break;
                    }
                }
                if (SessionHandler.instance.serverDataConfigHandler.payerData[offerDataIndex].gem_IsEnabled == 1)
                {
                    offerStack.gemAmountText.text =
                        SessionHandler.instance.serverDataConfigHandler.payerData[offerDataIndex].gem_Amount.ToString();
                    offerStack.gemBonusAmountText.text =
                        ((SessionHandler.instance.serverDataConfigHandler.payerData[offerDataIndex].gem_Amount * 
                          SessionHandler.instance.serverDataConfigHandler.payerData[offerDataIndex].gem_multiplier) /
                         100).ToString();
                    switch (SessionHandler.instance.serverDataConfigHandler.payerData[offerDataIndex].gem_multiplier)
                    {
                        case 100:
                            offerStack.gemMultiplierObjects[0].SetActive(false);
                            offerStack.gemMultiplierObjects[1].SetActive(false);
                            break;
                        case 200:
                            offerStack.gemMultiplierObjects[0].SetActive(true);
                            offerStack.gemMultiplierObjects[1].SetActive(false);
                            break;
                        case 300:
                            offerStack.gemMultiplierObjects[0].SetActive(false);
                            offerStack.gemMultiplierObjects[1].SetActive(true);
                            break;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Entry point for an offer button. It plays the tap sound, clears the "Added" flag that a
    /// successful purchase sets again, captures the payer type and server start time, starts the
    /// timeout, shows the loading screen and then runs the purchase coroutine.
    /// </summary>
    public void PurchaseOffer(string sku)
    {
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        PlayerPrefsX.SetBool("Added", false);
        // From here on, Update counts seconds until a PurchaseSuccess overload or the timeout
        // clears this flag.
        isOperationTimerStart = true;
        previousTypeOfPayer = InAppPurchaseScript.typeOfPayer;

        operationStartTime = SessionHandler.instance.currentTimeFromServer;

        InAppPurchaseScript.instance.thanksGivingEvent.loadingScreen.SetActive(true);
        StartCoroutine(ItemPurchaseEventTriggered(sku));
    }

    /// <summary>
    /// Sets the pending SKU, records the currency this SKU should grant in Global.sKUGCValue and
    /// Global.sKUPCValue, sends the start analytics and asks Purchaser to buy it. SKUs not listed
    /// in the switch leave the previous expected values in place.
    /// </summary>
    private IEnumerator ItemPurchaseEventTriggered(string sku)
    {
        // The DravaRio SDK is initialized on demand when the global flag shows it has not been.
        if (!Global.isTPInitialized)
        {
            Debug.LogError("init tp iap ui elements");
            DravaRioSDK.Instance.Initialize();
        }

        // Waiting for the tap sound to finish means the store call does not cut the sound off.
        yield return new WaitUntil(() => !SoundManager.instance.sfxSource.isPlaying);

        try
        {
            InAppPurchaseScript.productSKU = sku;

            switch (sku)
            {
                // The non-payer offers all map to config entry 0. The total is amount plus amount
                // times multiplier over 100: for example, coin_Amount 10000 at multiplier 200
                // gives 10000 + 20000 = 30000.
                case "combo_pack_npu_starter_offern":
                case "combo_pack_npu_fortnightly_offern":
                case "combo_pack_npu_monthly_offern":
                    offerPercent = SessionHandler.instance.serverDataConfigHandler.nonPayerData[0].coin_multiplier;
                    var gemPercent = SessionHandler.instance.serverDataConfigHandler.nonPayerData[0].gem_multiplier;
                    var inAppCoin = SessionHandler.instance.serverDataConfigHandler.nonPayerData[0].coin_Amount *
                                    offerPercent / 100;
                    var inAppGem = SessionHandler.instance.serverDataConfigHandler.nonPayerData[0].gem_Amount * gemPercent / 100;

                    var totalCoin = SessionHandler.instance.serverDataConfigHandler.nonPayerData[0].coin_Amount + inAppCoin;
                    Global.sKUGCValue = (totalCoin).ToString();
                    Global.sKUPCValue =
                        ((SessionHandler.instance.serverDataConfigHandler.nonPayerData[0].gem_Amount + inAppGem))
                        .ToString();
                    break;

                // Each payer SKU maps to its config slot: offer1 to entry 0, offer2 to entry 1 and
                // offer3 to entry 2, for both the monthly and fortnightly variants, using the same
                // total formula.
                case "combo_pack_pu_monthly_offer1n":
                    offerPercent = SessionHandler.instance.serverDataConfigHandler.payerData[0].coin_multiplier;
                    gemPercent = SessionHandler.instance.serverDataConfigHandler.payerData[0].gem_multiplier;
                    inAppCoin = SessionHandler.instance.serverDataConfigHandler.payerData[0].coin_Amount *
                                offerPercent / 100;
                    inAppGem = SessionHandler.instance.serverDataConfigHandler.payerData[0].gem_Amount * gemPercent / 100;

                    Global.sKUGCValue =
                        (SessionHandler.instance.serverDataConfigHandler.payerData[0].coin_Amount + inAppCoin)
                        .ToString();
                    Global.sKUPCValue =
                        ((SessionHandler.instance.serverDataConfigHandler.payerData[0].gem_Amount + inAppGem))
                        .ToString();

                    break;
                case "combo_pack_pu_monthly_offer2n":
                    offerPercent = SessionHandler.instance.serverDataConfigHandler.payerData[1].coin_multiplier;
                    gemPercent = SessionHandler.instance.serverDataConfigHandler.payerData[1].gem_multiplier;
                    inAppCoin = SessionHandler.instance.serverDataConfigHandler.payerData[1].coin_Amount *
                                offerPercent / 100;
                    inAppGem = SessionHandler.instance.serverDataConfigHandler.payerData[1].gem_Amount * gemPercent / 100;

                    Global.sKUGCValue =
                        (SessionHandler.instance.serverDataConfigHandler.payerData[1].coin_Amount + inAppCoin)
                        .ToString();
                    Global.sKUPCValue =
                        ((SessionHandler.instance.serverDataConfigHandler.payerData[1].gem_Amount + inAppGem))
                        .ToString();
                    break;
                case "combo_pack_pu_monthly_offer3n":
                    offerPercent = SessionHandler.instance.serverDataConfigHandler.payerData[2].coin_multiplier;
                    gemPercent = SessionHandler.instance.serverDataConfigHandler.payerData[2].gem_multiplier;
                    inAppCoin = SessionHandler.instance.serverDataConfigHandler.payerData[2].coin_Amount *
                                offerPercent / 100;
                    inAppGem = SessionHandler.instance.serverDataConfigHandler.payerData[2].gem_Amount * gemPercent / 100;

                    Global.sKUGCValue =
                        (SessionHandler.instance.serverDataConfigHandler.payerData[2].coin_Amount + inAppCoin)
                        .ToString();
                    Global.sKUPCValue =
                        ((SessionHandler.instance.serverDataConfigHandler.payerData[2].gem_Amount + inAppGem))
                        .ToString();

                    break;
                case "combo_pack_pu_fortnightly_offer1n":
                    offerPercent = SessionHandler.instance.serverDataConfigHandler.payerData[0].coin_multiplier;
                    gemPercent = SessionHandler.instance.serverDataConfigHandler.payerData[0].gem_multiplier;
                    inAppCoin = SessionHandler.instance.serverDataConfigHandler.payerData[0].coin_Amount *
                                offerPercent / 100;
                    inAppGem = SessionHandler.instance.serverDataConfigHandler.payerData[0].gem_Amount * gemPercent / 100;

                    Global.sKUGCValue =
                        (SessionHandler.instance.serverDataConfigHandler.payerData[0].coin_Amount + inAppCoin)
                        .ToString();
                    Global.sKUPCValue =
                        ((SessionHandler.instance.serverDataConfigHandler.payerData[0].gem_Amount + inAppGem))
                        .ToString();

                    break;
                case "combo_pack_pu_fortnightly_offer2n":
                    offerPercent = SessionHandler.instance.serverDataConfigHandler.payerData[1].coin_multiplier;
                    gemPercent = SessionHandler.instance.serverDataConfigHandler.payerData[1].gem_multiplier;
                    inAppCoin = SessionHandler.instance.serverDataConfigHandler.payerData[1].coin_Amount *
                                offerPercent / 100;
                    inAppGem = SessionHandler.instance.serverDataConfigHandler.payerData[1].gem_Amount * gemPercent / 100;

                    Global.sKUGCValue =
                        (SessionHandler.instance.serverDataConfigHandler.payerData[1].coin_Amount + inAppCoin)
                        .ToString();
                    Global.sKUPCValue =
                        ((SessionHandler.instance.serverDataConfigHandler.payerData[1].gem_Amount + inAppGem))
                        .ToString();
                    break;
                case "combo_pack_pu_fortnightly_offer3n":
                    offerPercent = SessionHandler.instance.serverDataConfigHandler.payerData[2].coin_multiplier;
                    gemPercent = SessionHandler.instance.serverDataConfigHandler.payerData[2].gem_multiplier;
                    inAppCoin = SessionHandler.instance.serverDataConfigHandler.payerData[2].coin_Amount *
                                offerPercent / 100;
                    inAppGem = SessionHandler.instance.serverDataConfigHandler.payerData[2].gem_Amount * gemPercent / 100;

                    Global.sKUGCValue =
                        (SessionHandler.instance.serverDataConfigHandler.payerData[2].coin_Amount + inAppCoin)
                        .ToString();
                    Global.sKUPCValue =
                        ((SessionHandler.instance.serverDataConfigHandler.payerData[2].gem_Amount + inAppGem))
                        .ToString();

                    break;

                // These SKUs use fixed amounts instead of config values; the total is base plus
                // bonus, so 15000 + 30000 gives 45000 coins and zero gems.
                case "coin_pack2_npu_picnic_offner":
                    offerPercent = 200;
                    inAppCoin = 30000;
                    inAppGem = 0;

                    Global.sKUGCValue = (15000 + inAppCoin).ToString();
                    Global.sKUPCValue = "0";

                    break;
                case "coin_pack3_npu_picnic_ofnfer":
                    offerPercent = 200;
                    inAppCoin = 70000;
                    inAppGem = 0;

                    Global.sKUGCValue = (35000 + inAppCoin).ToString();
                    Global.sKUPCValue = "0";

                    break;
                case "coin_pack4_pu_picnic_ofnfer":
                    offerPercent = 200;
                    inAppCoin = 200000;
                    inAppGem = 0;

                    Global.sKUGCValue = (100000 + inAppCoin).ToString();
                    Global.sKUPCValue = "0";

                    break;
                case "coin_pack6_pu_picnic_offner":
                    offerPercent = 300;
                    inAppCoin = 3000000;
                    inAppGem = 0;

                    Global.sKUGCValue = (1000000 + inAppCoin).ToString();
                    Global.sKUPCValue = "0";

                    break;
                // Fixed gem SKUs work the same way, for example 60 + 120 gives 180 gems with zero
                // coins.
                case "gem_pack3_npu_picnic_ofnfer":
                    gemPercent = 200;
                    inAppGem = 120;
                    inAppCoin = 0;

                    Global.sKUGCValue = "0";
                    Global.sKUPCValue = (60 + inAppGem).ToString();

                    break;
                case "gem_pack4_pu_picnic_offner":
                    gemPercent = 200;
                    inAppGem = 600;
                    inAppCoin = 0;

                    Global.sKUGCValue = "0";
                    Global.sKUPCValue = (300 + inAppGem).ToString();

                    break;
                case "gem_pack5_npu_picnic_ofnfer":
                    gemPercent = 200;
                    inAppGem = 250;
                    inAppCoin = 0;

                    Global.sKUGCValue = "0";
                    Global.sKUPCValue = (125 + inAppGem).ToString();

                    break;
                case "gem_pack6_pu_picnic_offner":
                    gemPercent = 300;
                    inAppGem = 15000;
                    inAppCoin = 0;

                    Global.sKUGCValue = "0";
                    Global.sKUPCValue = (5000 + inAppGem).ToString();

                    break;
                // The fixed combo grants both currencies: 100,000 + 300,000 gives 400,000 coins
                // and 750 + 2,250 gives 3,000 gems.
                case "combo_pack_pu_picnic_offner":
                    gemPercent = 300;
                    inAppGem = 2250;

                    offerPercent = 300;
                    inAppCoin = 300000;

                    Global.sKUGCValue = (100000 + inAppCoin).ToString();
                    Global.sKUPCValue = (750 + inAppGem).ToString();

                    break;
            }

            // Kept so that PurchaseSuccess can still find the SKU when it is called with a null
            // sku.
            InAppPurchaseScript.tapItemSKU = InAppPurchaseScript.productSKU;

            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.iap_gp_transaction_initated);
            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.store_iap_cta_tapped);
            // Nothing here waits for the store result. The loading screen and timer stay active
            // until a PurchaseSuccess overload or Update's timeout clears them.
            Purchaser.instance.BuyConsumable(sku);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Books a completed purchase of an event or config offer. The config SKUs are matched by name;
    /// any stack whose SKU equals sku is then matched by reading its badges and amount texts. Both
    /// paths set the sourced currency globals, increment the purchase count and start the reward
    /// animation. Verification, segment analytics and clean-up follow for every call.
    /// </summary>
    public void PurchaseSuccess(string sku, string receipt)
    {
        // A null sku keeps the value ItemPurchaseEventTriggered stored, so the source name and the
        // switch below still refer to the pending purchase.
        if (sku != null)
        {
            InAppPurchaseScript.tapItemSKU = sku;
        }

        // Marks the purchase as applied; PurchaseOffer resets this flag when a new purchase
        // starts.
        PlayerPrefsX.SetBool("Added", true);
        Global.sourceType = "IAP Purchase";
        Global.sourceName = "SKU_" + InAppPurchaseScript.tapItemSKU;

        if (InAppPurchaseScript.tapItemSKU != null)
        {
            switch (InAppPurchaseScript.tapItemSKU)
            {
                case "combo_pack_npu_starter_offern":
                case "combo_pack_npu_fortnightly_offern":
                case "combo_pack_npu_monthly_offern":
                    InAppPurchaseScript.instance.isInApp = true;
                    // Recomputes the same totals as ItemPurchaseEventTriggered, now for the
                    // sourced globals: the string forms feed analytics and the numeric forms are
                    // kept alongside.
                    offerPercent = SessionHandler.instance.serverDataConfigHandler.nonPayerData[0].coin_multiplier;
                    var gemPercent = SessionHandler.instance.serverDataConfigHandler.nonPayerData[0].gem_multiplier;
                    var inAppCoin = SessionHandler.instance.serverDataConfigHandler.nonPayerData[0].coin_Amount *
                                        offerPercent / 100;
                    var inAppGem = SessionHandler.instance.serverDataConfigHandler.nonPayerData[0].gem_Amount * gemPercent /
                                    100;

                    var totalCoin = SessionHandler.instance.serverDataConfigHandler.nonPayerData[0].coin_Amount + inAppCoin;
                    Global.gcSourced = (totalCoin).ToString();
                    Global.pcSourced =
                        ((SessionHandler.instance.serverDataConfigHandler.nonPayerData[0].gem_Amount + inAppGem))
                        .ToString();

                    Global.gcSourcedDouble = totalCoin;
                    // The gem total is cast to int for the numeric global, while the coin total is
                    // stored as computed.
                    Global.pcSourcedDouble = (int)((SessionHandler.instance.serverDataConfigHandler.nonPayerData[0].gem_Amount + inAppGem));

                    Global.noOfPurchasesDone++;

                    //for pitch
                    InAppPurchaseScript.instance.packRequested = PackRequested.npu_starter_offer;
                    PitchSystem.IsPurchasedHigherThanStarterPack = true;
                    Global.pitchResult = "null";

                    // The animation starts at stack 0. offerType 1 animates gems only, 0 animates
                    // coins only, and 2 or 3 animate both; other types skip the animation.
                    // offerStackList must hold at least one stack here.
                    switch (SessionHandler.instance.serverDataConfigHandler.nonPayerData[0].offerType)
                    {
                        case 1:
                            InAppPurchaseScript.instance.CoinLerpAnim(offerStackList[0].gameObject.transform.position, false, true);
                            break;
                        case 0:
                            InAppPurchaseScript.instance.CoinLerpAnim(offerStackList[0].gameObject.transform.position, true, false);
                            break;
                        case 2:
                        case 3:
                            InAppPurchaseScript.instance.CoinLerpAnim(offerStackList[0].gameObject.transform.position, true, true);
                            break;
                    }
                    break;

                case "combo_pack_pu_monthly_offer1n":
                    InAppPurchaseScript.instance.isInApp = true;
                    offerPercent = SessionHandler.instance.serverDataConfigHandler.payerData[0].coin_multiplier;
                    gemPercent = SessionHandler.instance.serverDataConfigHandler.payerData[0].gem_multiplier;
                    inAppCoin = SessionHandler.instance.serverDataConfigHandler.payerData[0].coin_Amount * offerPercent / 100;
                    inAppGem = SessionHandler.instance.serverDataConfigHandler.payerData[0].gem_Amount * gemPercent / 100;

                    Global.gcSourced =
                        (SessionHandler.instance.serverDataConfigHandler.payerData[0].coin_Amount + inAppCoin)
                        .ToString();
                    Global.pcSourced =
                        ((SessionHandler.instance.serverDataConfigHandler.payerData[0].gem_Amount + inAppGem))
                        .ToString();

                    Global.gcSourcedDouble = (SessionHandler.instance.serverDataConfigHandler.payerData[0].coin_Amount + inAppCoin);
                    Global.pcSourcedDouble = (int)((SessionHandler.instance.serverDataConfigHandler.payerData[0].gem_Amount + inAppGem));

                    Global.noOfPurchasesDone++;
                    //for pitch
                    InAppPurchaseScript.instance.packRequested = PackRequested.pu_monthly_offer1;
                    PitchSystem.IsPurchasedHigherThanStarterPack = true;
                    Global.pitchResult = "null";

                    // Payer slot 0 animates from stack 0, using the same offerType rule.
                    switch (SessionHandler.instance.serverDataConfigHandler.payerData[0].offerType)
                    {
                        case 1:
                            InAppPurchaseScript.instance.CoinLerpAnim(offerStackList[0].gameObject.transform.position, false, true);
                            break;
                        case 0:
                            InAppPurchaseScript.instance.CoinLerpAnim(offerStackList[0].gameObject.transform.position, true, false);
                            break;
                        case 2:
                        case 3:
                            InAppPurchaseScript.instance.CoinLerpAnim(offerStackList[0].gameObject.transform.position, true, true);
                            break;
                    }
                    break;

                case "combo_pack_pu_monthly_offer2n":
                    InAppPurchaseScript.instance.isInApp = true;
                    offerPercent = SessionHandler.instance.serverDataConfigHandler.payerData[1].coin_multiplier;
                    gemPercent = SessionHandler.instance.serverDataConfigHandler.payerData[1].gem_multiplier;
                    inAppCoin = SessionHandler.instance.serverDataConfigHandler.payerData[1].coin_Amount * offerPercent / 100;
                    inAppGem = SessionHandler.instance.serverDataConfigHandler.payerData[1].gem_Amount * gemPercent / 100;

                    Global.gcSourced =
                        (SessionHandler.instance.serverDataConfigHandler.payerData[1].coin_Amount + inAppCoin)
                        .ToString();
                    Global.pcSourced =
                        ((SessionHandler.instance.serverDataConfigHandler.payerData[1].gem_Amount + inAppGem))
                        .ToString();

                    Global.gcSourcedDouble = (SessionHandler.instance.serverDataConfigHandler.payerData[1].coin_Amount + inAppCoin);
                    Global.pcSourcedDouble = (int)((SessionHandler.instance.serverDataConfigHandler.payerData[1].gem_Amount + inAppGem));

                    Global.noOfPurchasesDone++;
                    //for pitch
                    InAppPurchaseScript.instance.packRequested = PackRequested.pu_monthly_offer2;
                    PitchSystem.IsPurchasedHigherThanStarterPack = true;
                    Global.pitchResult = "null";

                    // Slot 1 animates from stack 1, so offerStackList must hold at least two
                    // stacks for this SKU.
                    switch (SessionHandler.instance.serverDataConfigHandler.payerData[1].offerType)
                    {
                        case 1:
                            InAppPurchaseScript.instance.CoinLerpAnim(offerStackList[1].gameObject.transform.position, false, true);
                            break;
                        case 0:
                            InAppPurchaseScript.instance.CoinLerpAnim(offerStackList[1].gameObject.transform.position, true, false);
                            break;
                        case 2:
                        case 3:
                            InAppPurchaseScript.instance.CoinLerpAnim(offerStackList[1].gameObject.transform.position, true, true);
                            break;
                    }
                    break;

                case "combo_pack_pu_monthly_offer3n":
                    InAppPurchaseScript.instance.isInApp = true;
                    offerPercent = SessionHandler.instance.serverDataConfigHandler.payerData[2].coin_multiplier;
                    gemPercent = SessionHandler.instance.serverDataConfigHandler.payerData[2].gem_multiplier;
                    inAppCoin = SessionHandler.instance.serverDataConfigHandler.payerData[2].coin_Amount * offerPercent / 100;
                    inAppGem = SessionHandler.instance.serverDataConfigHandler.payerData[2].gem_Amount * gemPercent / 100;

                    Global.gcSourced =
                        (SessionHandler.instance.serverDataConfigHandler.payerData[2].coin_Amount + inAppCoin)
                        .ToString();
                    Global.pcSourced =
                        ((SessionHandler.instance.serverDataConfigHandler.payerData[2].gem_Amount + inAppGem))
                        .ToString();

                    Global.gcSourcedDouble = (SessionHandler.instance.serverDataConfigHandler.payerData[2].coin_Amount + inAppCoin);
                    Global.pcSourcedDouble = (int)((SessionHandler.instance.serverDataConfigHandler.payerData[2].gem_Amount + inAppGem));

                    Global.noOfPurchasesDone++;
                    //for pitch
                    InAppPurchaseScript.instance.packRequested = PackRequested.pu_monthly_offer3;
                    PitchSystem.IsPurchasedHigherThanStarterPack = true;
                    Global.pitchResult = "null";

                    // Slot 2 animates from stack 2, so three stacks must exist.
                    switch (SessionHandler.instance.serverDataConfigHandler.payerData[2].offerType)
                    {
                        case 1:
                            InAppPurchaseScript.instance.CoinLerpAnim(offerStackList[2].gameObject.transform.position, false, true);
                            break;
                        case 0:
                            InAppPurchaseScript.instance.CoinLerpAnim(offerStackList[2].gameObject.transform.position, true, false);
                            break;
                        case 2:
                        case 3:
                            InAppPurchaseScript.instance.CoinLerpAnim(offerStackList[2].gameObject.transform.position, true, true);
                            break;
                    }
                    break;

                case "combo_pack_pu_fortnightly_offer1n":
                    InAppPurchaseScript.instance.isInApp = true;
                    offerPercent = SessionHandler.instance.serverDataConfigHandler.payerData[0].coin_multiplier;
                    gemPercent = SessionHandler.instance.serverDataConfigHandler.payerData[0].gem_multiplier;
                    inAppCoin = SessionHandler.instance.serverDataConfigHandler.payerData[0].coin_Amount * offerPercent / 100;
                    inAppGem = SessionHandler.instance.serverDataConfigHandler.payerData[0].gem_Amount * gemPercent / 100;

                    Global.gcSourced =
                        (SessionHandler.instance.serverDataConfigHandler.payerData[0].coin_Amount + inAppCoin)
                        .ToString();
                    Global.pcSourced =
                        ((SessionHandler.instance.serverDataConfigHandler.payerData[0].gem_Amount + inAppGem))
                        .ToString();

                    Global.gcSourcedDouble = (SessionHandler.instance.serverDataConfigHandler.payerData[0].coin_Amount + inAppCoin);
                    Global.pcSourcedDouble = (int)((SessionHandler.instance.serverDataConfigHandler.payerData[0].gem_Amount + inAppGem));

                    Global.noOfPurchasesDone++;
                    //for pitch
                    InAppPurchaseScript.instance.packRequested = PackRequested.pu_fortnightly_offer1;
                    PitchSystem.IsPurchasedHigherThanStarterPack = true;
                    Global.pitchResult = "null";

                    switch (SessionHandler.instance.serverDataConfigHandler.payerData[0].offerType)
                    {
                        case 1:
                            InAppPurchaseScript.instance.CoinLerpAnim(offerStackList[0].gameObject.transform.position, false, true);
                            break;
                        case 0:
                            InAppPurchaseScript.instance.CoinLerpAnim(offerStackList[0].gameObject.transform.position, true, false);
                            break;
                        case 2:
                        case 3:
                            InAppPurchaseScript.instance.CoinLerpAnim(offerStackList[0].gameObject.transform.position, true, true);
                            break;
                    }
                    break;
                case "combo_pack_pu_fortnightly_offer2n":
                    InAppPurchaseScript.instance.isInApp = true;
                    offerPercent = SessionHandler.instance.serverDataConfigHandler.payerData[1].coin_multiplier;
                    gemPercent = SessionHandler.instance.serverDataConfigHandler.payerData[1].gem_multiplier;
                    inAppCoin = SessionHandler.instance.serverDataConfigHandler.payerData[1].coin_Amount * offerPercent / 100;
                    inAppGem = SessionHandler.instance.serverDataConfigHandler.payerData[1].gem_Amount * gemPercent / 100;

                    Global.gcSourced =
                        (SessionHandler.instance.serverDataConfigHandler.payerData[1].coin_Amount + inAppCoin)
                        .ToString();
                    Global.pcSourced =
                        ((SessionHandler.instance.serverDataConfigHandler.payerData[1].gem_Amount + inAppGem))
                        .ToString();

                    Global.gcSourcedDouble = (SessionHandler.instance.serverDataConfigHandler.payerData[1].coin_Amount + inAppCoin);
                    Global.pcSourcedDouble = (int)((SessionHandler.instance.serverDataConfigHandler.payerData[1].gem_Amount + inAppGem));

                    Global.noOfPurchasesDone++;
                    //for pitch
                    InAppPurchaseScript.instance.packRequested = PackRequested.pu_fortnightly_offer2;
                    PitchSystem.IsPurchasedHigherThanStarterPack = true;
                    Global.pitchResult = "null";

                    switch (SessionHandler.instance.serverDataConfigHandler.payerData[1].offerType)
                    {
                        case 1:
                            InAppPurchaseScript.instance.CoinLerpAnim(offerStackList[1].gameObject.transform.position, false, true);
                            break;
                        case 0:
                            InAppPurchaseScript.instance.CoinLerpAnim(offerStackList[1].gameObject.transform.position, true, false);
                            break;
                        case 2:
                        case 3:
                            InAppPurchaseScript.instance.CoinLerpAnim(offerStackList[1].gameObject.transform.position, true, true);
                            break;
                    }
                    break;
                case "combo_pack_pu_fortnightly_offer3n":
                    InAppPurchaseScript.instance.isInApp = true;
                    offerPercent = SessionHandler.instance.serverDataConfigHandler.payerData[2].coin_multiplier;
                    gemPercent = SessionHandler.instance.serverDataConfigHandler.payerData[2].gem_multiplier;
                    inAppCoin = SessionHandler.instance.serverDataConfigHandler.payerData[2].coin_Amount * offerPercent / 100;
                    inAppGem = SessionHandler.instance.serverDataConfigHandler.payerData[2].gem_Amount * gemPercent / 100;

                    Global.gcSourced =
                        (SessionHandler.instance.serverDataConfigHandler.payerData[2].coin_Amount + inAppCoin)
                        .ToString();
                    Global.pcSourced =
                        ((SessionHandler.instance.serverDataConfigHandler.payerData[2].gem_Amount + inAppGem))
                        .ToString();

                    Global.gcSourcedDouble = (SessionHandler.instance.serverDataConfigHandler.payerData[2].coin_Amount + inAppCoin);
                    Global.pcSourcedDouble = (int)((SessionHandler.instance.serverDataConfigHandler.payerData[2].gem_Amount + inAppGem));

                    Global.noOfPurchasesDone++;
                    //for pitch
                    InAppPurchaseScript.instance.packRequested = PackRequested.pu_fortnightly_offer3;
                    PitchSystem.IsPurchasedHigherThanStarterPack = true;
                    Global.pitchResult = "null";

                    switch (SessionHandler.instance.serverDataConfigHandler.payerData[2].offerType)
                    {
                        case 1:
                            InAppPurchaseScript.instance.CoinLerpAnim(offerStackList[2].gameObject.transform.position, false, true);
                            break;
                        case 0:
                            InAppPurchaseScript.instance.CoinLerpAnim(offerStackList[2].gameObject.transform.position, true, false);
                            break;
                        case 2:
                        case 3:
                            InAppPurchaseScript.instance.CoinLerpAnim(offerStackList[2].gameObject.transform.position, true, true);
                            break;
                    }
                    break;
            }

            // Generic path for any visible stack whose SKU matches, excluding starter SKUs.
            // Amounts are taken from what the card shows rather than from config, so the reward
            // matches the card's texts.
            for (int i = 0; i < offerStackList.Count; i++)
            {
                if (offerStackList[i].sku == sku && !sku.Contains("starter"))
                {
                    InAppPurchaseScript.instance.isInApp = true;
                    int coinMultiplier = 100;
                    int gemMultiplier = 100;
                    int jinAppCoin = 0;
                    int jinAppGem = 0;

                    // The multiplier is read back from the visible badge: the second badge means
                    // 300, the first means 200 and neither means 100. This mirrors how the setters
                    // chose the badges.
                    if (offerStackList[i].coinMultiplierObjects.Length > 0)
                    {
                        if (offerStackList[i].coinMultiplierObjects[1].activeSelf)
                        {
                            coinMultiplier = 300;
                        }
                        else if (offerStackList[i].coinMultiplierObjects[0].activeSelf)
                        {
                            coinMultiplier = 200;
                        }
                        else
                        {
                            coinMultiplier = 100;
                        }
                    }
                    if (offerStackList[i].gemMultiplierObjects.Length > 0)
                    {
                        if (offerStackList[i].gemMultiplierObjects[1].activeInHierarchy)
                        {
                            gemMultiplier = 300;
                        }
                        else if (offerStackList[i].gemMultiplierObjects[0].activeInHierarchy)
                        {
                            gemMultiplier = 200;
                        }
                        else
                        {
                            gemMultiplier = 100;
                        }
                    }

                    int coin = 0;
                    int gem = 0;
                    // Commas are stripped before parsing, so "5,000" becomes 5000; an empty or
                    // missing text leaves the amount at 0.
                    if (offerStackList[i].coinAmountText && offerStackList[i].coinAmountText.text.Replace(",", string.Empty) != string.Empty)
                    {
                        coin = int.Parse(offerStackList[i].coinAmountText.text.Replace(",", string.Empty));
                    }
                    if (offerStackList[i].gemAmountText && offerStackList[i].gemAmountText.text.Replace(",", string.Empty) != string.Empty)
                    {
                        gem = int.Parse(offerStackList[i].gemAmountText.text.Replace(",", string.Empty));
                    }

                    // With coin 5000 and the first badge active, the bonus is 5000 × 200 / 100 =
                    // 10000, so 15000 coins are sourced.
                    jinAppCoin = coin * coinMultiplier / 100;
                    jinAppGem = gem * gemMultiplier / 100;

                    Global.gcSourced = (coin + jinAppCoin).ToString();
                    Global.pcSourced = (gem + jinAppGem).ToString();

                    Global.gcSourcedDouble = (coin + jinAppCoin);
                    Global.pcSourcedDouble = (int)((gem + jinAppGem));

                    Global.noOfPurchasesDone++;
                    bool coinCheck = false;
                    bool gemCheck = false;
                    // A SKU containing "coin" animates coins only and one containing "gem"
                    // animates gems only; any other SKU animates both.
                    if (sku.Contains("coin"))
                    {
                        coinCheck = true;
                    }
                    else if (sku.Contains("gem"))
                    {
                        gemCheck = true;
                    }
                    else
                    {
                        coinCheck = true;
                        gemCheck = true;
                    }

                    // Enum.Parse throws unless sku is exactly the name of a PackRequested member,
                    // so stack SKUs reaching this path must match enum names.
                    InAppPurchaseScript.instance.packRequested = (PackRequested)Enum.Parse(typeof(PackRequested), sku);
                    InAppPurchaseScript.instance.CoinLerpAnim(offerStackList[i].gameObject.transform.position, coinCheck, gemCheck);
                }
            }
        }

        // The offer and pitch markers are cleared so that later analytics do not attribute to this
        // offer.
        Global.offerID = "null";
        Global.pitchResult = "null";
        AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.iap_gp_transaction_succesful);

        // Verification runs only when a price string is set and is not the literal "null". Any
        // exception thrown during the call is swallowed, so the rest of the success flow always
        // continues.
        if (!string.IsNullOrEmpty(Global.IAPPrice) && !Global.IAPPrice.Equals("null"))
        {
            try
            {
                double dollarAmount = InAppPurchaseScript.instance.CurrencyToDouble(Global.IAPPrice);

                Dictionary<string, string> additionalDetails = new Dictionary<string, string>()
                {
                    { "Sku", InAppPurchaseScript.purchasedSKU },
                    { "OrderID", InAppPurchaseScript.transaction_id }
                };
                com.adjust.sdk.purchase.AdjustPurchase.VerifyPurchaseAndroid(InAppPurchaseScript.purchasedSKU, 
                    InAppPurchaseScript.purchaseToken, 
                    InAppPurchaseScript.payLoad, 
                    InAppPurchaseScript.instance.VerificationInfoDelegate, 
                    "AdjustPurchase");

                AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.iap_gp_double_verification_initiated);
            }
            catch (Exception)
            {
                //Do Nothing
            }
        }

        // Purchase counts 1, 2 and 5 each fire one segment event. The flag at the given index
        // keeps each event to a single send, and counts in between send nothing.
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

        // Ends the pending state: it hides the loading screen, stops the timeout, plays the
        // success sound and refreshes the treasury. tapItemSKU is cleared last, after everything
        // above has read it.
        InAppPurchaseScript.instance.thanksGivingEvent.loadingScreen.SetActive(false);
        isOperationTimerStart = false;
        SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_PURCHASE_SUCCESS);

        MainMenuState.instance.UpdateTreasury();

        InAppPurchaseScript.tapItemSKU = string.Empty;
    }

    /// <summary>
    /// Books a completed cascade purchase described by an OfferStackElement. Unlike the other
    /// overload, the multipliers here are plain factors, not percentages. The reward animation
    /// starts from offerStackElements at the given index.
    /// </summary>
    public void PurchaseSuccess(int index, string receipt, OfferStackElement element)
    {
        // A null skuName keeps the pending SKU from ItemPurchaseEventTriggered for the source
        // name.
        if (element.skuName != null)
        {
            InAppPurchaseScript.tapItemSKU = element.skuName;
        }

        PlayerPrefsX.SetBool("Added", true);
        Global.sourceType = "IAP Purchase";
        Global.sourceName = "SKU_" + InAppPurchaseScript.tapItemSKU;

        int gemPercent = 0;
        if (InAppPurchaseScript.tapItemSKU != null)
        {
            InAppPurchaseScript.instance.isInApp = true;
            // The total is reward plus reward times factor: coinRewarded "1000" with multiplier
            // "2" gives 1000 + 2000 = 3000 coins. All these fields must parse as integers.
            offerPercent = int.Parse(element.offerCoinMultipier);
            gemPercent = int.Parse(element.offerGemMultipier);
            int inAppCoin = int.Parse(element.coinRewarded) * offerPercent;
            int inAppGem = int.Parse(element.gemRewarded) * gemPercent;

            Global.gcSourced = (int.Parse(element.coinRewarded) + inAppCoin).ToString();
            Global.pcSourced = (int.Parse(element.gemRewarded) + inAppGem).ToString();
            
            Global.gcSourcedDouble = (int.Parse(element.coinRewarded) + inAppCoin);
            Global.pcSourcedDouble = (int.Parse(element.gemRewarded) + inAppGem);
            
            Global.noOfPurchasesDone++;

            bool coinCheck = false;
            bool gemCheck = false;
            // Each currency animates only when its base reward is above zero, so a gem-only entry
            // animates gems alone.
            if (int.Parse(element.coinRewarded) > 0)
            {
                coinCheck = true;
            }
            if(int.Parse(element.gemRewarded) > 0)
            {
                gemCheck = true;
            }

            // Marks the purchase as a cascade pack and stores the element for code that reads
            // purchasedElement later.
            InAppPurchaseScript.instance.packRequested = PackRequested.cascade;
            InAppPurchaseScript.instance.purchasedElement = element;
            InAppPurchaseScript.instance.CoinLerpAnim(offerStackElements[index].gameObject.transform.position, coinCheck, gemCheck);
            Global.pitchResult = "null";
        }

        Global.offerID = "null";
        Global.pitchResult = "null";

        AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.iap_gp_transaction_succesful);

        string multiplierText = string.Empty;
        if (offerPercent > 0)
        {
            multiplierText += string.Empty + offerPercent + "x Coins ";
        }
        if(gemPercent > 0)
        {
            multiplierText += string.Empty + gemPercent + "x Gems";
        }
        // The source is set again from the element's own SKU before currency_sourced is sent; the
        // other overload does not send that event.
        Global.sourceType = "IAP Purchase";
        Global.sourceName = "SKU_" + element.skuName;
        AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sourced);

        if (!string.IsNullOrEmpty(Global.IAPPrice) && !Global.IAPPrice.Equals("null"))
        {
            try
            {
                double dollarAmount = InAppPurchaseScript.instance.CurrencyToDouble(Global.IAPPrice);

                Dictionary<string, string> additionalDetails = new Dictionary<string, string>()
                {
                    { "Sku", InAppPurchaseScript.purchasedSKU },
                    { "OrderID", InAppPurchaseScript.transaction_id }
                };
                com.adjust.sdk.purchase.AdjustPurchase.VerifyPurchaseAndroid(InAppPurchaseScript.purchasedSKU,
                    InAppPurchaseScript.purchaseToken,
                    InAppPurchaseScript.payLoad,
                    InAppPurchaseScript.instance.VerificationInfoDelegate,
                    "AdjustPurchase");

                AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.iap_gp_double_verification_initiated);
            }
            catch (Exception)
            {
                //Do Nothing
            }
        }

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

        InAppPurchaseScript.instance.thanksGivingEvent.loadingScreen.SetActive(false);
        isOperationTimerStart = false;
        SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_PURCHASE_SUCCESS);

        MainMenuState.instance.UpdateTreasury();

        InAppPurchaseScript.tapItemSKU = string.Empty;
    }

    /// <summary>
    /// Purchase timeout. While the app is focused and a purchase is pending, one tick is counted
    /// per elapsed unscaled second. When the counted seconds reach operationTimeOutValue, the
    /// loading screen is hidden and the server issue popup is shown.
    /// </summary>
    private void Update()
    {
        if (Application.isFocused && isOperationTimerStart)
        {
            // Comparing against the last counted time makes ticks whole seconds regardless of
            // frame rate or time scale.
            if (unscaleTime + 1f <= Time.unscaledTime)
            {
                unscaleTime = Time.unscaledTime;
                tick++;
                operationTimer = operationStartTime.AddSeconds(tick);

                // The difference equals tick seconds, so with the default of 60 the popup appears
                // after 60 counted seconds.
                if ((operationTimer - operationStartTime).TotalSeconds >= operationTimeOutValue)
                {
                    tick = 0;
                    isOperationTimerStart = false;
                    InAppPurchaseScript.instance.thanksGivingEvent.loadingScreen.SetActive(false);
                    MainMenuState.instance.ShowIAPServerIssuePopUp();
                }
            }
        }
    }

    /// <summary>
    /// Resets the grid's scroll position and turns scrolling on only when enough slots are active.
    /// It is called from Start and after each cascade rebuild.
    /// </summary>
    public void SetGrid()
    {
        // InAppPurchaseScript.instance == null (null) happens due to script execution order dependency.
        if (InAppPurchaseScript.instance == null)
        {
            return;
        }

        if (InAppPurchaseScript.instance.iAPMenuUIElements == null)
        {
            return;
        }

        // An inactive object is left untouched; the next call after activation applies the layout.
        if (!gameObject.activeSelf)
            return;

        if (gridSpecialOfferPack == null)
            return;

        if (gridSpecialOfferPack.GetComponent<RectTransform>() == null)
            return;

        // Moving the content back to zero makes the grid start from its first slot after a
        // rebuild.
        gridSpecialOfferPack.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        int count = 0;
        for (int i = 0, l = gridSpecialOfferPack.transform.childCount; i < l; i++)
        {
            if (gridSpecialOfferPack.transform.GetChild(i).gameObject.activeSelf)
            {
                count++;
            }
        }

        // Fewer than 4 active slots fit without scrolling, so 3 active children disable the
        // ScrollRect and 4 or more enable it.
        if (count < 4)
        {
            specialOfferScrollRect.enabled = false;
        }
        else
        {
            specialOfferScrollRect.enabled = true;
        }
    }

    /// <summary>
    /// Entry point for fresh server data. It restarts the polling coroutine on the
    /// ServerIAPHandler's MonoBehaviour, skips the Splash scene, and otherwise evaluates the
    /// cascade with instantiate set to true.
    /// </summary>
    public void SetCascadeData(JSONNode node, List<Sprite> sprites)
    {
        if (ServerIAPHandler.Instance)
        {
            try
            {
                // Stopping the old handle before starting a new one keeps exactly one poller
                // running. Running it on the handler's MonoBehaviour means it does not depend on
                // this object being active.
                if (offerCoroutine == null)
                {
                    offerCoroutine = ServerIAPHandler.Instance.GetMonoBehaviour().StartCoroutine(CheckOfferChanges());
                }
                else
                {
                    ServerIAPHandler.Instance.GetMonoBehaviour().StopCoroutine(offerCoroutine);
                    offerCoroutine = ServerIAPHandler.Instance.GetMonoBehaviour().StartCoroutine(CheckOfferChanges());
                }
            }
            catch (Exception e)
            {
                // A failure to start the poller is logged, and the cascade check below still runs.
                Debug.LogError("Can't start coroutine for Server Control Refresh : " + e.Message);
            }
        }
        if (SceneManager.GetActiveScene().name.Equals("Splash"))
        {
            return;
        }

        CheckCascadeData(node, sprites, true);
    }

    /// <summary>
    /// Picks the lowest priority whose entries are all currently valid, marks stored offers as
    /// expired, and rebuilds the grid and popups when the chosen list differs from the previous
    /// one. With instantiate false, the grid is rebuilt only if the chosen priority changed.
    /// </summary>
    public void CheckCascadeData(JSONNode node, List<Sprite> sprites, bool instantiate)
    {
        if (node == null)
        {
            return;
        }
        // A string-valued offerData stops here. A missing key passes this test because its Value
        // is empty, and the null comparison below then catches it.
        if(!string.IsNullOrEmpty(node["offerData"].Value))
        {
            return;
        }
        if(node["offerData"] == null)
        {
            return;
        }

        instantiate = true;

        var mainList = node["offerData"];
        int i = 0;

        // Priorities are scanned from 0 upward to the highest one present. For example, with
        // priorities 0, 1 and 2, if 0 fails and 1 passes, i ends at 1. If none pass, i ends at the
        // highest priority plus 1 and finalList stays empty.
        int maxPriority = GetNoOfPriorities(mainList);
        List<JSONNode> finalList = new List<JSONNode>();
        for (; i <= maxPriority; i++)
        {
            var list = mainList;

            var presentPriorityList = GetPriorityList(i, list);
            if (ValidateList(presentPriorityList, i))
            {
                finalList = presentPriorityList;
                break;
            }

            // finalList is still empty at this point, so All is true for every element and each
            // stored element is checked for expiry.
            var elementList = elementDataList.list.FindAll(x => finalList.All(y => y["id"] == x.id));
            for (int j = 0; j < elementList.Count; j++)
            {
                if (!elementList[j].isExpired)
                {
                    for (int k = 0; k < list.AsArray.Count; k++)
                    {
                        if (list[k]["id"] == elementList[j].id)
                        {
                            DateTime endTime = new DateTime();
                            // An endDate containing "-1" means there is no fixed end; the end is
                            // then startDate plus validDays, for example a start of the 1st with 7
                            // days ends on the 8th.
                            if (!list[k]["endDate"].ToString().Contains("-1"))
                            {
                                endTime = DateTime.Parse(list[k]["endDate"]);
                            }
                            else
                            {
                                endTime = DateTime.Parse(list[k]["startDate"]).AddDays(int.Parse(list[k]["validDays"]));
                            }
                            if (endTime <= SessionHandler.instance.currentTimeFromServer)
                            {
                                elementList[j].isExpired = true;
                                // Only elements with purchases left are flagged for the end popup;
                                // a used-up offer expires without one.
                                if (int.Parse(elementList[j].maxCount) > 0)
                                {
                                    isItemExpired = elementList[j].id;
                                }
                            }
                        }
                    }
                }
            }

            // For the flagged id, the end popup text is localized from the entry's offerEndPopup
            // key. It is shown only when the event offer was shown once and its end popup has not
            // yet been shown. The offer data is then saved and the flag cleared.
            if (!string.IsNullOrEmpty(isItemExpired))
            {
                for (int k = 0; k < list.AsArray.Count; k++)
                {
                    if (list[k]["id"] == isItemExpired)
                    {
                        if (!list[k]["offerEndPopup"].ToString().Contains("-1"))
                        {
                            if (ChineseNewYearEvent.IsChineseEventOfferShownOnce && !ChineseNewYearEvent.ChineseOfferEventOverPopupShown)
                            {
                                ChineseNewYearEvent.instance.chineseOfferEventEndPopup.transform.GetChild(0).GetChild(1)
                                    .GetComponent<Text>().text =
                                    ServerControlLocalization.Get(list[k]["offerEndPopup"].Value.ToString());
                                ChineseNewYearEvent.instance.EnableEventOverPopUp();
                            }
                        }

                        Miveria.PBManager.instance.SaveOfferData();
                        isItemExpired = string.Empty;
                        break;
                    }
                }
            }
        }

        // Popups and the grid are touched only when the chosen list differs from the previous one,
        // so repeated polls with unchanged data do nothing.
        if (!CheckLists(finalList, prevFinalList))
        {
            if (instantiate)
            {
                // A different priority closes the current popup and hides the icon and tags before
                // new popups are queued. The priority is saved before the rebuild.
                if (CascadePriority != i)
                {
                    ResetPopupData();
                }

                CheckPopupData(finalList);

                CascadePriority = i;
                InstantiateCascadeList(finalList);
            }
            else
            {
                // On polls, popups are rechecked whenever the list changed, but the grid is
                // rebuilt only when the priority itself changed.
                if (CascadePriority != i)
                {
                    ResetPopupData();
                }

                CheckPopupData(finalList);

                if (CascadePriority != i)
                {
                    CascadePriority = i;
                    InstantiateCascadeList(finalList);
                }
            }
        }

        // Stored even when unchanged, so the next call compares against this run.
        prevFinalList = finalList;
    }

    /// <summary>
    /// Lists are equal only when they have the same count and each pair of nodes has the same Value
    /// string; two empty lists are equal.
    /// </summary>
    private bool CheckLists(List<JSONNode> listOne, List<JSONNode> listTwo)
    {
        bool result = true;
        if (listOne.Count != listTwo.Count)
        {
            return false;
        }

        for (int i = 0; i < listOne.Count; i++)
        {
            if (listOne[i].Value.ToString() != listTwo[i].Value.ToString())
            {
                result = false;
            }
        }

        return result;
    }

    /// <summary>
    /// Queues a delayed popup for every entry that names a popup id other than "-1" and has
    /// showPopUp set to true. Each popup runs on the handler's MonoBehaviour, not on this one.
    /// </summary>
    private void CheckPopupData(List<JSONNode> finalList)
    {
        for (int i = 0; i < finalList.Count; i++)
        {
            if (finalList[i]["popUpId"] != "-1")
            {
                if (ServerIAPHandler.Instance && bool.Parse(finalList[i]["showPopUp"]))
                {
                    ServerIAPHandler.Instance.GetMonoBehaviour().StartCoroutine(DisplayPopup(finalList[i], finalList[i]["popUpId"]));
                }
            }
        }
    }

    /// <summary>
    /// Replaces the cascade stacks. Old stacks are destroyed and their slots hidden, then one
    /// prefab per entry is placed in slot i, counting from 0, and filled by SetEventStackValues.
    /// The scroll state is refreshed afterwards.
    /// </summary>
    private void InstantiateCascadeList(List<JSONNode> finalList)
    {
        // Only the first slots up to the old stack count are hidden, and the bounds checks skip
        // slots the grid does not have.
        for (int j = 0; j < offerStackElements.Count; j++)
        {
            if (offerStackElements[j] != null && offerStackElements[j].gameObject != null)
            {
                Destroy(offerStackElements[j].gameObject);
            }

            if (gridSpecialOfferPack != null && gridSpecialOfferPack.childCount > j && gridSpecialOfferPack.GetChild(j) != null)
            {
                gridSpecialOfferPack.GetChild(j).gameObject.SetActive(false);
            }
        }

        offerStackElements.Clear();

        for (int i = 0; i < finalList.Count; i++)
        {
            GameObject temp = null;
            // The type string selects the prefab: "bonus", "gemAndCoin", "gem" or "coin". Every
            // entry must use one of these, because temp is used unconditionally below.
            if (finalList[i]["type"] == "bonus")
            {
                temp =
                    Instantiate(
                        SessionHandler.instance.serverDataConfigHandler.specialOfferBonusObject,
                        Vector3.zero, Quaternion.identity);
            }
            if (finalList[i]["type"] == "gemAndCoin")
            {
                temp =
                    Instantiate(
                        SessionHandler.instance.serverDataConfigHandler.specialOfferComboObject,
                        Vector3.zero, Quaternion.identity);
            }
            if (finalList[i]["type"] == "gem")
            {
                temp =
                    Instantiate(
                        SessionHandler.instance.serverDataConfigHandler.specialOfferGemObject,
                        Vector3.zero, Quaternion.identity);
            }
            if (finalList[i]["type"] == "coin")
            {
                temp =
                    Instantiate(
                        SessionHandler.instance.serverDataConfigHandler.specialOfferCoinObject,
                        Vector3.zero, Quaternion.identity);
            }
            // When there are more entries than slots, the extra stacks are still created and added
            // but stay unparented.
            if (gridSpecialOfferPack != null && gridSpecialOfferPack.childCount > i && gridSpecialOfferPack.GetChild(i) != null)
            {
                gridSpecialOfferPack.GetChild(i).gameObject.SetActive(true);
                if (gridSpecialOfferPack.GetChild(i).GetComponent<Image>())
                {
                    gridSpecialOfferPack.GetChild(i).GetComponent<Image>().enabled = false;
                }

                temp.transform.SetParent(gridSpecialOfferPack.GetChild(i));
            }

            temp.transform.GetComponent<RectTransform>().anchoredPosition = new Vector3(79f, 140.45f, 1f);
            temp.transform.localScale = Vector3.one;

            // Added before filling, so the stack's index in offerStackElements equals its list
            // index i.
            offerStackElements.Add(temp.GetComponent<OfferStack>());
            SetEventStackValues(temp.GetComponent<OfferStack>(), i, finalList[i]);
        }

        SetGrid();
    }

    /// <summary>
    /// Waits launchTime seconds, then until no daily reward is showing and the IAP elements exist,
    /// and only then shows the popup. This keeps popups from appearing over those screens.
    /// </summary>
    private IEnumerator DisplayPopup(JSONNode node, string popUpID)
    {
        yield return new WaitForSeconds(launchTime);
        yield return new WaitUntil(() => !Global.isShowingDailyReward);
        yield return new WaitUntil(() => InAppPurchaseScript.instance.iAPMenuUIElements != null);

        ShowPopup(node, popUpID);
    }

    /// <summary>
    /// Shows the event offer button with the named sprite from the asset bundle list and replaces
    /// its click action. When showPopup is false, a click opens the store on in-app tab 3.
    /// Otherwise a click clears the popup gate and the previous list and re-runs the cascade check,
    /// so the popup can appear again.
    /// </summary>
    public void ShowIcon(string sprite, bool showPopup)
    {
        ChineseNewYearEvent.instance.chineseOfferButton.transform.GetChild(4).GetChild(0).GetComponent<Image>().sprite =
            ServerIAPHandler.AssetBundleSprites.Find(s => s.name == sprite);
        ChineseNewYearEvent.instance.chineseOfferButton.SetActive(true);
        // Listeners are removed first so that repeated calls do not stack up actions.
        ChineseNewYearEvent.instance.chineseOfferButton.GetComponent<Button>().onClick.RemoveAllListeners();
        if (!showPopup)
        {
            ChineseNewYearEvent.instance.chineseOfferButton.GetComponent<Button>().onClick.AddListener(() =>
            {
                if (StoreMenuState.instance)
                {
                    StoreMenuState.instance.OnClickStoreState();
                    StoreMenuState.instance.OnClickChooseInApp(3);
                }

                return;
            });
        }
        else
        {
            ChineseNewYearEvent.instance.chineseOfferButton.GetComponent<Button>().onClick.AddListener(() =>
            {
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                OfferShownOnce = false;
                // Emptying the previous list makes CheckLists report a change, so CheckPopupData
                // runs again on the next check.
                prevFinalList = new List<JSONNode>();
                CheckCascadeData(JSON.Parse(ServerIAPHandler.Instance.serverControlJSONData), ServerIAPHandler.AssetBundleSprites, false);
                return;
            });
        }
    }

    /// <summary>
    /// Shows the auto popup for popUpID using the localized popup data. It may also show the offer
    /// icon and HUD tags, choose a pitch id, enforce show-once rules and display the popup when the
    /// current state allows it.
    /// </summary>
    public void ShowPopup(JSONNode node, string popUpID)
    {
        // From the first popup on, later DisplayPopup calls stop waiting before they show.
        launchTime = 0;

        if (popUpData == null)
        {
            popUpData = ChineseNewYearEvent.instance.chineseOfferPopUp.GetComponent<ServerAutoPopup>();
        }

        var localizedJSON = JSON.Parse(ServerIAPHandler.Instance.serverControlLocalizedJSON);

        var popupData = localizedJSON["autoPopupData"];
        for (int j = 0; j < popupData.AsArray.Count; j++)
        {
            if (popupData[j]["id"] == popUpID)
            {
                // A popup start date of "-1" inherits the offer's start date, and the popup entry
                // then replaces node for all checks below.
                if (popupData[j]["startDate"].Value.Contains("-1"))
                {
                    popupData[j]["startDate"] = node["startDate"];
                }

                node = popupData[j];
                if (bool.Parse(popupData[j]["showIcon"]))
                {
                    bool showPopup = bool.Parse(popupData[j]["showWhenIconClicked"]);
                    string iconImage = popupData[j]["iconImage"];
                    ShowIcon(iconImage, showPopup);

                    // Ids containing "Offer" or "offer" also switch on the coin and gem offer tags
                    // in the menu HUD and, when present, in the slot machine state.
                    if (node["id"].Value.Contains("Offer") || node["id"].Value.Contains("offer"))
                    {
                        if (ChineseNewYearEvent.instance != null)
                        {
                            ChineseNewYearEvent.instance.menuHUDCoinOffer.SetActive(true);
                            ChineseNewYearEvent.instance.menuHUDGemOffer.SetActive(true);
                        }
                        if (MenuSystem.instance.GetComponent<SlotMachineState>())
                        {
                            MenuSystem.instance.GetComponent<SlotMachineState>().menuHUDCoinOfferTag.SetActive(true);
                            MenuSystem.instance.GetComponent<SlotMachineState>().menuHUDGemOfferTag.SetActive(true);

                        }
                    }

                }
            }
        }

        // Nothing is shown during onboarding, but the icon and tags above have already been set
        // up.
        if (OnBoarding.instance.onBoardingPlaying)
            return;

        // A purchase count that was zeroed is restored from the temporary count, so the segment
        // thresholds keep counting correctly.
        if (Global.tempPurchasesDone != 0 && Global.noOfPurchasesDone == 0)
        {
            Global.noOfPurchasesDone = Global.tempPurchasesDone;
        }

        // The pitch id depends on whether a popup has already been shown this cycle and whether
        // the not-enough-currency pitch is active.
        if (!OfferShownOnce && !MainMenuState.instance.isNotEnoughCurrencyPitch)
        {
            Global.pitchID = "Special Offer Cta";
        }
        else if (OfferShownOnce)
        {
            Global.pitchID = "Auto Popup Pitch";
        }
        else
        {
            Global.pitchID = "Not Enough Currency Pitch";
        }

        // When showOnLaunch is false, each id is shown at most once ever: a PlayerPrefs key per id
        // records it, written as "True" before the popup is displayed.
        if (!bool.Parse(node["showOnLaunch"]))
        {
            if (isOfferShown(node["id"]))
                return;

            PlayerPrefs.SetString("isOfferShown_" + (string)node["id"], true.ToString());
        }

        // Only one popup is shown per cycle, until OfferShownOnce is cleared.
        if (OfferShownOnce)
            return;

        OfferShownOnce = true;
        presentPopupDetails = JsonUtility.FromJson<PopupDetails>(node.ToString());

        // The popup is displayed only when this object is inactive and the menu is not in the
        // in-game state; otherwise the gate is still set and nothing appears.
        if (!gameObject.activeSelf && MenuSystem.instance.CurrentStateID != StateID.InGameState)
            popUpData.DisplayPopUp(node, ServerIAPHandler.AssetBundleSprites);
    }

    /// <summary>
    /// Reads the per-id PlayerPrefs flag, defaulting to "False"; the stored text must parse as a
    /// bool.
    /// </summary>
    bool isOfferShown(string id)
    {
        return bool.Parse(PlayerPrefs.GetString("isOfferShown_" + id, false.ToString()));
    }

    /// <summary>
    /// Closes an open event popup, clears the popup gate and hides the event button and all offer
    /// tags, so a new priority starts with no leftovers.
    /// </summary>
    public void ResetPopupData()
    {
        if (ChineseNewYearEvent.instance != null)
        {
            var chineseOfferPopup = ChineseNewYearEvent.instance.chineseOfferPopUp.GetComponent<ServerAutoPopup>();
            if (chineseOfferPopup.gameObject.activeSelf)
            {
                chineseOfferPopup.DisablePopup(false);
            }

            OfferShownOnce = false;

            ChineseNewYearEvent.instance.chineseOfferButton.SetActive(false);
            ChineseNewYearEvent.instance.menuHUDCoinOffer.SetActive(false);
            ChineseNewYearEvent.instance.menuHUDGemOffer.SetActive(false);

            if (MenuSystem.instance.GetComponent<SlotMachineState>())
            {
                MenuSystem.instance.GetComponent<SlotMachineState>().menuHUDCoinOfferTag.SetActive(false);
                MenuSystem.instance.GetComponent<SlotMachineState>().menuHUDGemOfferTag.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Returns the entries whose priority equals val, in array order. The nodes are shared with the
    /// source array, so later edits also change the parsed JSON.
    /// </summary>
    private List<JSONNode> GetPriorityList(int val, JSONNode node)
    {
        List<JSONNode> returnList = new List<JSONNode>();

        for (int i = 0; i < node.AsArray.Count; i++)
        {
            if (int.Parse(node[i]["priority"]) == val)
            {
                returnList.Add(node[i]);
            }
        }

        return returnList;
    }

    /// <summary>
    /// Returns the highest priority in the array, starting from 0. An empty array or all-negative
    /// priorities give 0.
    /// </summary>
    private int GetNoOfPriorities(JSONNode node)
    {
        int returnInt = 0;

        for (int i = 0; i < node.AsArray.Count; i++)
        {
            if (int.Parse(node[i]["priority"]) > returnInt)
            {
                returnInt = int.Parse(node[i]["priority"]);
            }
        }

        return returnInt;
    }

    /// <summary>
    /// True only when the list is non-empty and every entry is live now: started, within validDays,
    /// player level at least minLevel, count left above zero, and today on the frequency cycle.
    /// Along the way it creates and saves missing stored elements and fills "-1" start dates in the
    /// shared JSON nodes.
    /// </summary>
    private bool ValidateList(List<JSONNode> presentPriority, int priorityVal)
    {
        int returnVal = 0;
        DateTime currentTime = SessionHandler.instance.currentTimeFromServer;

        for (int i = 0; i < presentPriority.Count; i++)
        {
            int minLevel = int.Parse(presentPriority[i]["minLevel"]);
            DateTime startDate = new DateTime();
            int maxCount = 1;
            // TryParse writes 0 to maxCount when parsing fails, so the initial 1 does not survive
            // a bad value.
            int.TryParse(presentPriority[i]["maxCount"], out maxCount);

            // A start date of "-1" means it is tracked locally. Without a stored element, the
            // current time becomes the start, but an element is stored only once the player
            // reaches minLevel. Starter packs already marked expired are stored with a count of 0.
            if (presentPriority[i]["startDate"] == "-1")
            {
                var localElement = elementDataList.list.Find(x => x.id == presentPriority[i]["id"]);
                if (localElement == null)
                {
                    if (PlayerExperience.PL >= minLevel)
                    {
                        IAPElementData dataElement = new IAPElementData();
                        dataElement.id = presentPriority[i]["id"];
                        dataElement.startDate = currentTime.ToString();
                        dataElement.maxCount = presentPriority[i]["maxCount"];
                        dataElement.isExpired = false;

                        if (dataElement.id.Contains("starterPack"))
                        {
                            if (ServerDataConfigHandler.IsStarterPackExpired)
                            {
                                dataElement.maxCount = "0";
                                maxCount = 0;
                            }
                        }
                        elementDataList.list.Add(dataElement);
                        Miveria.PBManager.instance.SaveOfferData();
                    }
                    // The node receives the current time even below minLevel, so the date checks
                    // below always have a start to work from.
                    presentPriority[i]["startDate"] = currentTime.ToString();
                }
                else
                {
                    presentPriority[i]["startDate"] = localElement.startDate;
                }
            }

            // When no start date is set, startDate stays at DateTime's default, the earliest date.
            if (!presentPriority[i]["startDate"].Equals("-1"))
            {
                startDate = DateTime.Parse(presentPriority[i]["startDate"]);
            }

            // A validDays of -1 or an empty value becomes 1,000,000 days, which in practice never
            // ends.
            int validDays = -1;
            if (!string.IsNullOrEmpty(presentPriority[i]["validDays"]))
            {
                validDays = int.Parse(presentPriority[i]["validDays"]);
            }

            // Whole days since the start; a future start makes this negative, and the check below
            // rejects it.
            int diffDays = (currentTime - startDate).Days;

            int frequency = int.Parse(presentPriority[i]["frequency"]);

            if (validDays == -1)
            {
                validDays = 1000000;
            }

            // A maxCount of -1 means unlimited, so 100,000,000 is used. Any other value is
            // replaced by the stored remaining count, and a stored empty count becomes 1.
            if (maxCount == -1)
            {
                maxCount = 100000000;
            }
            else
            {
                IAPElementData dataElement = elementDataList.list.Find(x => x.id == presentPriority[i]["id"]);
                if (dataElement != null)
                {
                    if (!string.IsNullOrEmpty(dataElement.maxCount))
                    {
                        maxCount = int.Parse(dataElement.maxCount);
                    }
                    else
                    {
                        maxCount = 1;
                    }
                }
                else
                {
                    // An offer seen for the first time at or above minLevel is stored with its end
                    // time checked. An endDate of "-1" means start plus validDays, and an end
                    // already past marks the element expired immediately.
                    if (PlayerExperience.PL >= minLevel)
                    {
                        IAPElementData newDataElement = new IAPElementData();
                        newDataElement.id = presentPriority[i]["id"];
                        newDataElement.startDate = presentPriority[i]["startDate"];
                        newDataElement.maxCount = presentPriority[i]["maxCount"];
                        newDataElement.isExpired = false;
                        DateTime endTime = new DateTime();
                        if (!presentPriority[i]["endDate"].ToString().Contains("-1"))
                        {
                            endTime = DateTime.Parse(presentPriority[i]["endDate"]);
                        }
                        else
                        {
                            endTime = DateTime.Parse(presentPriority[i]["startDate"]).AddDays(int.Parse(presentPriority[i]["validDays"]));
                        }
                        if (endTime <= SessionHandler.instance.currentTimeFromServer)
                        {
                            newDataElement.isExpired = true;
                        }
                        elementDataList.list.Add(newDataElement);
                        Miveria.PBManager.instance.SaveOfferData();
                    }
                }
            }

            // For example, frequency 7 with a start 14 days ago passes because 14 % 7 is 0, while
            // 15 days ago fails. A frequency of 1 passes on every day in range.
            if (startDate <= currentTime && currentTime <= startDate.AddDays(validDays) &&
                PlayerExperience.PL >= minLevel && maxCount > 0 && diffDays >= 0 && diffDays % frequency == 0)
            {
                returnVal++;
            }
        }

        // An empty list returns false, so the scan moves on to the next priority instead of
        // choosing nothing.
        if (presentPriority.Count == returnVal)
        {
            if (presentPriority.Count == 0)
            {
                return false;
            }
            modifiedList = presentPriority;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Polls for offer changes until stopped. Each round waits until the Splash scene is gone and
    /// the menu exists, then until gameplay, level results and level-up screens have cleared,
    /// pauses one second and re-runs the cascade check without forcing a rebuild.
    /// </summary>
    private IEnumerator CheckOfferChanges()
    {
        while (true)
        {
            yield return new WaitUntil(() => SceneManager.GetActiveScene().name != "Splash");
            yield return new WaitUntil(() => MenuSystem.instance != null);
            // The in-game and result waits apply only when the IAP elements are registered;
            // otherwise the loop goes straight on to the level-up checks.
            if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
            {
                if (InAppPurchaseScript.instance && MenuSystem.instance && InAppPurchaseScript.instance.iAPMenuUIElements)
                {
                    yield return new WaitUntil(() => !(MenuSystem.instance.CurrentStateID == StateID.InGameState));
                    if (MenuSystem.instance)
                    {
                        yield return new WaitUntil(() => !(MenuSystem.instance.CurrentStateID == StateID.LevelResultState));
                    }
                }
            }
            if (MainMenuState.instance)
            {
                yield return new WaitUntil(() => !MainMenuState.instance.playerLevelUpScreen.activeSelf);
                if (MenuSystem.instance)
                {
                    yield return new WaitUntil(() => !MainMenuState.instance.newCityUnlockLevelUpScreen.activeSelf);
                }
            }

            // A one-second pause between rounds also keeps the loop from running every frame once
            // every wait passes immediately.
            yield return new WaitForSeconds(1);
            if (ServerIAPHandler.Instance)
            {
                // Re-parses the stored server JSON each round, so data updated by the handler is
                // picked up on the next poll.
                CheckCascadeData(JSON.Parse(ServerIAPHandler.Instance.serverControlJSONData), ServerIAPHandler.AssetBundleSprites, false);
            }
        }
    }
}
