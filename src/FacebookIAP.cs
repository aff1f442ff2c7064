/*
 * Sells coin and gem packs through the Facebook SDK's canvas payment and grants their contents in
 * two steps. ParseIAPData fills static pack tables from a JSON string, and Start copies those
 * amounts into the shop labels, so parsing must happen before this component starts. A purchase
 * call stores the pack name and opens the payment dialog. A completed payment passes that name to
 * CheckCallBack, which records the pack, sets the global sourced values and starts the coin or
 * gold fly animation. Balances change only when UpdateCoinsAndGoldAfterAnim is later called with
 * the recorded pack, and that call clears the pending pack and the flags.
 */
using UnityEngine;
using Facebook.Unity;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// Holds the amounts one pack grants; both a coin-pack entry and a gem-pack entry can carry both
/// currencies.
/// </summary>
public class PurchaseValue
{
    public int coins;
    public int gems;
}

public class FacebookIAP : MonoBehaviour
{
    /// <summary>
    /// Destination of flying coins. coinStartPoswithGold is used as the coin start only when both
    /// currencies animate at once.
    /// </summary>
    public Transform coinTargetPos;
    public Transform coinStartPoswithGold;

    //  Gold Transforms
    public Transform goldStartPos;
    /// <summary>
    /// Destination of flying gold. goldStartPos is used as the gold start only when both currencies
    /// animate together.
    /// </summary>
    public Transform goldTargetPos;
    //  Gold Transforms

    public string[] coinPackName;
    public string[] gemPackname;

    /// <summary>
    /// Name of the pack whose payment is in progress. It is set before each payment call and read
    /// in payCallback, so starting a second payment before the first returns replaces it.
    /// </summary>
    private string currentProductName;

    //  Gold Anims
    public bool isGoldHUDAnim;
    /// <summary>
    /// Set by CoinLerpAnim to show which currency is flying toward the HUD; both flags are cleared
    /// once the grant is applied.
    /// </summary>
    public bool isCoinHUDAnim;
    //  Gold Anims

    public Transform[] coinStartPos;

    /// <summary>
    /// True from a completed payment until its contents are granted.
    /// </summary>
    public bool isInApp;

    public Text[] priceLabel;

    public Text[] coinValueText;
    public Text[] gemValueText;

    /// <summary>
    /// These tables are static, so they outlive scene changes and can be filled before any instance
    /// exists. Slot i belongs to pack i + 1 in the purchase and callback switches.
    /// </summary>
    public static PurchaseValue[] purchaseValueForCoinPack;
    public static PurchaseValue[] purchaseValueForGemPack;

    private static FacebookIAP _instance;

    /// <summary>
    /// The pack waiting to be granted; it is Default when nothing is pending.
    /// </summary>
    public PackRequested packRequested;

    /// <summary>
    /// Awake never stores the instance, so the first access searches the scene and later accesses
    /// reuse the result.
    /// </summary>
    public static FacebookIAP instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<FacebookIAP>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        // Keeps the shop object, with its pending pack and flags, alive across scene loads.
        DontDestroyOnLoad(this);
    }

    void Start()
    {
        isGoldHUDAnim = false;
        isInApp = false;

        SetGameCurrencyValues();
    }

    /// <summary>
    /// Assumes both tables are already parsed and hold at least as many entries as there are
    /// labels; otherwise the indexing fails here.
    /// </summary>
    private void SetGameCurrencyValues()
    {
        for (int i = 0; i < coinValueText.Length; i++)
        {
            coinValueText[i].text = purchaseValueForCoinPack[i].coins.ToString();
        }

        for (int i = 0; i < gemValueText.Length; i++)
        {
            gemValueText[i].text = purchaseValueForGemPack[i].gems.ToString();
        }

    }

    public static void ParseIAPData(string jsonString)
    {
        // MiniJSON returns nested dictionaries and lists. A top-level value that is not an object
        // leaves jsonObj null.
        Dictionary<string, object> jsonObj = Facebook.MiniJSON.Json.Deserialize(jsonString) as Dictionary<string, object>;

        List<object> JsonData = new List<object>();

        // Parsing happens only while both tables are unset, so the first call fixes the pack
        // values and later calls change nothing.
        if (purchaseValueForCoinPack == null && purchaseValueForGemPack == null)
        {
            // The IAP key must be present, because the dictionary indexer throws when it is
            // missing.
            if (jsonObj["IAP"] != null)
            {
                JsonData = jsonObj["IAP"] as List<object>;
            }

            // Each table gets one slot per IAP entry. For example, six entries give six coin-pack
            // slots and six gem-pack slots.
            purchaseValueForCoinPack = new PurchaseValue[JsonData.Count];
            purchaseValueForGemPack = new PurchaseValue[JsonData.Count];

            int count = 0;

            if (jsonObj["IAP"] != null)
            {
                foreach (object jsonEntry in JsonData)
                {
                    Dictionary<string, object> entry = jsonEntry as Dictionary<string, object>;

                    // Keys are read in the dictionary's enumeration order. coinpack_coins creates
                    // both slot objects, so it must be reached before the other three keys of an
                    // entry; otherwise their assignments land on a null slot.
                    foreach (KeyValuePair<string, object> keypair in entry)
                    {
                        switch (keypair.Key)
                        {
                            case "coinpack_coins":

                                purchaseValueForCoinPack[count] = new PurchaseValue();
                                purchaseValueForGemPack[count] = new PurchaseValue();

                                // Values are parsed from their text form, so a value whose text is
                                // not an integer, such as a fractional number, throws a
                                // FormatException.
                                purchaseValueForCoinPack[count].coins = int.Parse(keypair.Value.ToString());

                                break;
                            case "coinpack_gems":

                                purchaseValueForCoinPack[count].gems = int.Parse(keypair.Value.ToString());
                                break;
                            case "gempack_coins":

                                purchaseValueForGemPack[count].coins = int.Parse(keypair.Value.ToString());
                                break;
                            case "gempack_gems":

                                purchaseValueForGemPack[count].gems = int.Parse(keypair.Value.ToString());

                                break;
                            default:
                                break;
                        }
                    }
                    // The slot index follows the entry's position in the list, whatever keys the
                    // entry held; unknown keys are ignored.
                    count++;
                }
            }
        }
    }

    /// <summary>
    /// Indexes 0 to 5 each pick a pack name and its store page, then open the payment dialog for
    /// one unit; any other index does nothing. The outcome arrives later in payCallback.
    /// </summary>
    public void PurchaseCoinPack(int index)
    {
        switch (index)
        {
            case 0:
                {
                    // coinPackName entries must match the coinpack1 to coinpack6 cases in
                    // CheckCallBack, or a completed payment grants nothing.
                    currentProductName = coinPackName[0];

                    FB.Canvas.Pay("https://webgl.gamestore.example/third/opengraph/coinpack1.html", "purchaseitem", 1, null, null, null, null, null, payCallback);

                    break;
                }
            case 1:
                {
                    currentProductName = coinPackName[1];

                    FB.Canvas.Pay("https://webgl.gamestore.example/third/opengraph/coinpack2.html", "purchaseitem", 1, null, null, null, null, null, payCallback);

                    break;
                }
            case 2:
                {
                    currentProductName = coinPackName[2];

                    FB.Canvas.Pay("https://webgl.gamestore.example/third/opengraph/coinpack3.html", "purchaseitem", 1, null, null, null, null, null, payCallback);

                    break;
                }
            case 3:
                {
                    currentProductName = coinPackName[3];

                    FB.Canvas.Pay("https://webgl.gamestore.example/third/opengraph/coinpack4.html", "purchaseitem", 1, null, null, null, null, null, payCallback);

                    break;
                }
            case 4:
                {
                    currentProductName = coinPackName[4];

                    FB.Canvas.Pay("https://webgl.gamestore.example/third/opengraph/coinpack5.html", "purchaseitem", 1, null, null, null, null, null, payCallback);

                    break;
                }
            case 5:
                {
                    currentProductName = coinPackName[5];

                    FB.Canvas.Pay("https://webgl.gamestore.example/third/opengraph/coinpack6.html", "purchaseitem", 1, null, null, null, null, null, payCallback);

                    break;
                }
            default:
                break;
        }
    }

    /// <summary>
    /// Follows the same flow as PurchaseCoinPack, using gemPackname and the gem-pack store pages;
    /// its names must match the gempack cases in CheckCallBack.
    /// </summary>
    public void PurchaseGemPack(int index)
    {
        switch (index)
        {
            case 0:
                {
                    currentProductName = gemPackname[0];

                    FB.Canvas.Pay("https://webgl.gamestore.example/third/opengraph/gempack1.html", "purchaseitem", 1, null, null, null, null, null, payCallback);
                    break;
                }
            case 1:
                {
                    currentProductName = gemPackname[1];

                    FB.Canvas.Pay("https://webgl.gamestore.example/third/opengraph/gempack2.html", "purchaseitem", 1, null, null, null, null, null, payCallback);
                    break;
                }
            case 2:
                {
                    currentProductName = gemPackname[2];

                    FB.Canvas.Pay("https://webgl.gamestore.example/third/opengraph/gempack3.html", "purchaseitem", 1, null, null, null, null, null, payCallback);
                    break;
                }
            case 3:
                {
                    currentProductName = gemPackname[3];

                    FB.Canvas.Pay("https://webgl.gamestore.example/third/opengraph/gempack4.html", "purchaseitem", 1, null, null, null, null, null, payCallback);
                    break;
                }
            case 4:
                {
                    currentProductName = gemPackname[4];

                    FB.Canvas.Pay("https://webgl.gamestore.example/third/opengraph/gempack5.html", "purchaseitem", 1, null, null, null, null, null, payCallback);
                    break;
                }
            case 5:
                {
                    currentProductName = gemPackname[5];

                    FB.Canvas.Pay("https://webgl.gamestore.example/third/opengraph/gempack6.html", "purchaseitem", 1, null, null, null, null, null, payCallback);
                    break;
                }
            default:
                break;
        }
    }

    /// <summary>
    /// Dispatches on the stored pack name; a name that matches no case leaves all state unchanged.
    /// Each case marks a purchase as pending, writes values from the pack's table slot into the
    /// Global sourced fields, records the pack for the later grant and starts the fly animation
    /// from that pack's start point.
    /// </summary>
    public void CheckCallBack(string productName)
    {
        switch (productName)
        {
            case "coinpack1":
                {
                    isInApp = true;

                    // The sourced values are stored twice: as strings in gcSourced and pcSourced,
                    // and as numbers in the Double fields.
                    Global.gcSourced = purchaseValueForCoinPack[0].coins.ToString();
                    Global.pcSourced = purchaseValueForCoinPack[0].gems.ToString();

                    Global.gcSourcedDouble = purchaseValueForCoinPack[0].coins;
                    Global.pcSourcedDouble = purchaseValueForCoinPack[0].gems;

                    packRequested = PackRequested.coinpack1;

                    // Coin packs animate coins only (isCoin true, isGold false), starting from
                    // coinStartPos at the pack's index.
                    CoinLerpAnim(coinStartPos[0].position, true, false);

                    break;
                }

            case "coinpack2":
                {
                    isInApp = true;

                    Global.gcSourced = purchaseValueForCoinPack[1].coins.ToString();
                    Global.pcSourced = purchaseValueForCoinPack[1].gems.ToString();

                    Global.gcSourcedDouble = purchaseValueForCoinPack[1].coins;
                    Global.pcSourcedDouble = purchaseValueForCoinPack[1].gems;

                    packRequested = PackRequested.coinpack2;

                    CoinLerpAnim(coinStartPos[1].position, true, false);

                    break;
                }

            case "coinpack3":
                {
                    isInApp = true;

                    Global.gcSourced = purchaseValueForCoinPack[2].coins.ToString();
                    Global.pcSourced = purchaseValueForCoinPack[2].gems.ToString();

                    Global.gcSourcedDouble = purchaseValueForCoinPack[2].coins;
                    Global.pcSourcedDouble = purchaseValueForCoinPack[2].gems;

                    packRequested = PackRequested.coinpack3;

                    CoinLerpAnim(coinStartPos[2].position, true, false);
                    CoinLerpAnim(coinStartPos[2].position, true, false);

                    break;
                }

            case "coinpack4":
                {
                    isInApp = true;

                    Global.gcSourced = purchaseValueForCoinPack[3].coins.ToString();
                    Global.pcSourced = purchaseValueForCoinPack[3].gems.ToString();

                    Global.gcSourcedDouble = purchaseValueForCoinPack[3].coins;
                    Global.pcSourcedDouble = purchaseValueForCoinPack[3].gems;

                    packRequested = PackRequested.coinpack4;

                    CoinLerpAnim(coinStartPos[3].position, true, false);

                    break;
                }

            case "coinpack5":
                {
                    isInApp = true;

                    Global.gcSourced = purchaseValueForCoinPack[4].coins.ToString();
                    Global.pcSourced = purchaseValueForCoinPack[4].gems.ToString();

                    Global.gcSourcedDouble = purchaseValueForCoinPack[4].coins;
                    Global.pcSourcedDouble = purchaseValueForCoinPack[4].gems;

                    packRequested = PackRequested.coinpack5;

                    CoinLerpAnim(coinStartPos[4].position, true, false);

                    break;
                }

            case "coinpack6":
                {
                    isInApp = true;

                    Global.gcSourced = purchaseValueForCoinPack[5].coins.ToString();
                    Global.pcSourced = purchaseValueForCoinPack[5].gems.ToString();

                    Global.gcSourcedDouble = purchaseValueForCoinPack[5].coins;
                    Global.pcSourcedDouble = purchaseValueForCoinPack[5].gems;

                    packRequested = PackRequested.coinpack6;

                    CoinLerpAnim(coinStartPos[5].position, true, false);
                    CoinLerpAnim(coinStartPos[5].position, true, false);
                    break;
                }

            case "gempack1":
                {
                    isInApp = true;


                    Global.gcSourced = purchaseValueForGemPack[0].coins.ToString();
                    Global.pcSourced = purchaseValueForGemPack[0].coins.ToString();

                    Global.gcSourcedDouble = purchaseValueForGemPack[0].coins;
                    Global.pcSourcedDouble = purchaseValueForGemPack[0].coins;

                    packRequested = PackRequested.gempack1;

                    // Gem packs animate gold only, starting from the same per-index points as the
                    // coin packs.
                    CoinLerpAnim(coinStartPos[0].position, false, true);

                    break;
                }

            case "gempack2":
                {
                    isInApp = true;

                    Global.gcSourced = purchaseValueForGemPack[1].coins.ToString();
                    Global.pcSourced = purchaseValueForGemPack[1].coins.ToString();

                    Global.gcSourcedDouble = purchaseValueForGemPack[1].coins;
                    Global.pcSourcedDouble = purchaseValueForGemPack[1].coins;

                    packRequested = PackRequested.gempack2;

                    CoinLerpAnim(coinStartPos[1].position, false, true);

                    break;
                }

            case "gempack3":
                {
                    isInApp = true;

                    Global.gcSourced = purchaseValueForGemPack[2].coins.ToString();
                    Global.pcSourced = purchaseValueForGemPack[2].coins.ToString();

                    Global.gcSourcedDouble = purchaseValueForGemPack[2].coins;
                    Global.pcSourcedDouble = purchaseValueForGemPack[2].coins;

                    packRequested = PackRequested.gempack3;

                    CoinLerpAnim(coinStartPos[2].position, false, true);

                    break;
                }

            case "gempack4":
                {
                    isInApp = true;


                    Global.gcSourced = purchaseValueForGemPack[3].coins.ToString();
                    Global.pcSourced = purchaseValueForGemPack[3].coins.ToString();

                    Global.gcSourcedDouble = purchaseValueForGemPack[3].coins;
                    Global.pcSourcedDouble = purchaseValueForGemPack[3].coins;

                    packRequested = PackRequested.gempack4;
                    CoinLerpAnim(coinStartPos[3].position, false, true);

                    break;
                }

            case "gempack5":
                {
                    isInApp = true;


                    Global.gcSourced = purchaseValueForGemPack[4].coins.ToString();
                    Global.pcSourced = purchaseValueForGemPack[4].coins.ToString();

                    Global.gcSourcedDouble = purchaseValueForGemPack[4].coins;
                    Global.pcSourcedDouble = purchaseValueForGemPack[4].coins;

                    packRequested = PackRequested.gempack5;

                    CoinLerpAnim(coinStartPos[4].position, false, true);

                    break;
                }

            case "gempack6":
                {
                    isInApp = true;


                    Global.gcSourced = purchaseValueForGemPack[5].coins.ToString();
                    Global.pcSourced = purchaseValueForGemPack[5].coins.ToString();

                    Global.gcSourcedDouble = purchaseValueForGemPack[5].coins;
                    Global.pcSourcedDouble = purchaseValueForGemPack[5].coins;

                    packRequested = PackRequested.gempack6;

                    CoinLerpAnim(coinStartPos[5].position, false, true);

                    break;
                }

            default:
                break;
        }
    }

    /// <summary>
    /// Spawns ten flying pieces for each chosen currency through GenerateCollectableCoins. When
    /// both flags are set, coins and gold start from their own fixed points and startPos is
    /// ignored; otherwise each chosen currency starts at startPos. The flags are then stored so
    /// other code can tell which HUD counter is animating.
    /// </summary>
    void CoinLerpAnim(Vector3 startPos, bool isCoin, bool isGold)
    {
        if (isCoin && isGold)
        {
            GenerateCollectableCoins.instance.GenerateCoins(10, coinStartPoswithGold.position, coinTargetPos.position);
            GenerateCollectableCoins.instance.GenerateGolds(10, goldStartPos.position, goldTargetPos.position);
        }
        else
        {
            if (isCoin)
            {
                GenerateCollectableCoins.instance.GenerateCoins(10, startPos, coinTargetPos.position);
            }
            if (isGold)
            {
                GenerateCollectableCoins.instance.GenerateGolds(10, startPos, goldTargetPos.position);
            }
        }

        isGoldHUDAnim = isGold;
        isCoinHUDAnim = isCoin;
    }

    /// <summary>
    /// Applies the recorded pack. Its coin and gem amounts are added to the lifetime totals, to
    /// GameManager.TC and GameManager.TG, and to the monetized collections; for example, a
    /// coin-pack entry of 500 coins and 5 gems adds 500 and 5 to each pair. Default matches no case
    /// and changes no balance. Afterwards the pending pack and all flags are cleared, so calling
    /// again with packRequested, which is now Default, grants nothing.
    /// </summary>
    public void UpdateCoinsAndGoldAfterAnim(PackRequested requestID)
    {
        switch (requestID)
        {
            case PackRequested.coinpack1:

                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForCoinPack[0].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForCoinPack[0].gems;

                GameManager.TC += purchaseValueForCoinPack[0].coins;
                GameManager.TG += purchaseValueForCoinPack[0].gems;

                Global.monetizedGCCollection += purchaseValueForCoinPack[0].coins;
                Global.monetizedPCCollection += purchaseValueForCoinPack[0].gems;

                break;

            case PackRequested.coinpack2:

                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForCoinPack[1].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForCoinPack[1].gems;

                GameManager.TC += purchaseValueForCoinPack[1].coins;
                GameManager.TG += purchaseValueForCoinPack[1].gems;

                Global.monetizedGCCollection += purchaseValueForCoinPack[1].coins;
                Global.monetizedPCCollection += purchaseValueForCoinPack[1].gems;

                break;

            case PackRequested.coinpack3:

                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForCoinPack[2].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForCoinPack[2].gems;

                GameManager.TC += purchaseValueForCoinPack[2].coins;
                GameManager.TG += purchaseValueForCoinPack[2].gems;

                Global.monetizedGCCollection += purchaseValueForCoinPack[2].coins;
                Global.monetizedPCCollection += purchaseValueForCoinPack[2].gems;

                break;

            case PackRequested.coinpack4:

                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForCoinPack[3].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForCoinPack[3].gems;

                GameManager.TC += purchaseValueForCoinPack[3].coins;
                GameManager.TG += purchaseValueForCoinPack[3].gems;

                Global.monetizedGCCollection += purchaseValueForCoinPack[3].coins;
                Global.monetizedPCCollection += purchaseValueForCoinPack[3].gems;

                break;

            case PackRequested.coinpack5:

                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForCoinPack[4].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForCoinPack[4].gems;

                GameManager.TC += purchaseValueForCoinPack[4].coins;
                GameManager.TG += purchaseValueForCoinPack[4].gems;

                Global.monetizedGCCollection += purchaseValueForCoinPack[4].coins;
                Global.monetizedPCCollection += purchaseValueForCoinPack[4].gems;

                break;

            case PackRequested.coinpack6:

                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForCoinPack[5].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForCoinPack[5].gems;

                GameManager.TC += purchaseValueForCoinPack[5].coins;
                GameManager.TG += purchaseValueForCoinPack[5].gems;

                Global.monetizedGCCollection += purchaseValueForCoinPack[5].coins;
                Global.monetizedPCCollection += purchaseValueForCoinPack[5].gems;

                break;

            case PackRequested.gempack1:

                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForGemPack[0].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForGemPack[0].gems;

                GameManager.TC += purchaseValueForGemPack[0].coins;
                GameManager.TG += purchaseValueForGemPack[0].gems;


                Global.monetizedGCCollection += purchaseValueForGemPack[0].coins;
                Global.monetizedPCCollection += purchaseValueForGemPack[0].gems;

                break;

            case PackRequested.gempack2:

                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForGemPack[1].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForGemPack[1].gems;

                GameManager.TC += purchaseValueForGemPack[1].coins;
                GameManager.TG += purchaseValueForGemPack[1].gems;

                Global.monetizedGCCollection += purchaseValueForGemPack[1].coins;
                Global.monetizedPCCollection += purchaseValueForGemPack[1].gems;

                break;

            case PackRequested.gempack3:

                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForGemPack[2].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForGemPack[2].gems;

                GameManager.TC += purchaseValueForGemPack[2].coins;
                GameManager.TG += purchaseValueForGemPack[2].gems;

                Global.monetizedGCCollection += purchaseValueForGemPack[2].coins;
                Global.monetizedPCCollection += purchaseValueForGemPack[2].gems;

                break;

            case PackRequested.gempack4:

                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForGemPack[3].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForGemPack[3].gems;

                GameManager.TC += purchaseValueForGemPack[3].coins;
                GameManager.TG += purchaseValueForGemPack[3].gems;

                Global.monetizedGCCollection += purchaseValueForGemPack[3].coins;
                Global.monetizedPCCollection += purchaseValueForGemPack[3].gems;

                break;

            case PackRequested.gempack5:

                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForGemPack[4].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForGemPack[4].gems;

                GameManager.TC += purchaseValueForGemPack[4].coins;
                GameManager.TG += purchaseValueForGemPack[4].gems;

                Global.monetizedGCCollection += purchaseValueForGemPack[4].coins;
                Global.monetizedPCCollection += purchaseValueForGemPack[4].gems;

                break;

            case PackRequested.gempack6:

                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForGemPack[5].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForGemPack[5].gems;

                GameManager.TC += purchaseValueForGemPack[5].coins;
                GameManager.TG += purchaseValueForGemPack[5].gems;

                Global.monetizedGCCollection += purchaseValueForGemPack[5].coins;
                Global.monetizedPCCollection += purchaseValueForGemPack[5].gems;

                break;

            default:
                break;
        }
        // The treasury update runs for every request, including Default.
        MainMenuState.instance.UpdateTreasury();
        isInApp = false;
        packRequested = PackRequested.Default;

        isGoldHUDAnim = false;
        isCoinHUDAnim = false;

    }

    /// <summary>
    /// Grants only when the dialog was not cancelled and the result's status is completed. The
    /// cancel test comes first, so the status lookup is skipped for cancelled results.
    /// </summary>
    void payCallback(IPayResult response)
    {
        if (response.Cancelled == false && Convert.ToString(response.ResultDictionary["status"]) == "completed")
        {
            CheckCallBack(currentProductName);
        }
    }

    /// <summary>
    /// Immediate-mode GUI draws this button in a fixed screen rectangle on every GUI pass while the
    /// component is enabled, and each click sends a request.
    /// </summary>
    void OnGUI()
    {
        if (GUI.Button(new Rect(100, 200, 100, 50), "Send Request"))
        {
            SendRequest();
        }
    }

    /// <summary>
    /// Sends a game request with only the fixed message set and every other argument null; the
    /// result goes to appRequestCallback.
    /// </summary>
    public void SendRequest()
    {
        FB.AppRequest(
    "Come play this great game!",
    null,
    null,
    null,
    null,
    null,
    null,
        appRequestCallback);
    }

    public void appRequestCallback(IAppRequestResult response)
    {
    }

}
