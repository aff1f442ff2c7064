/*
 * Holds party-bus and offer settings that arrive as JSON with one top-level array per sheet,
 * turning each array element into a typed object through JsonUtility. SetPartyBusData fills
 * partyBusConfig from one sheet. SetOfferData chooses its non-payer and payer sheets from the
 * payer type, the persisted starter-pack flag and Global.currentOfferType. Static properties keep
 * versions and flags in PlayerPrefs, so every instance and later sessions see the same values. The
 * two Resources readers pass bundled JSON text through these same parsers.
 */
using UnityEngine;
using SimpleJSON;

/// <summary>
/// JsonUtility fills fields by exact name match with the sheet's keys, so renaming a field silently
/// leaves it at its default.
/// </summary>
[System.Serializable]
public class PartyBusConfig
{
    public int coinCost;
    public int payoutGem;
    public int targetSession;
    public float coolDownTimeInHours;
}

/// <summary>
/// Fields are grouped by prefix into offer, coin, gem and autoCooker parts; each group is filled
/// from the same flat sheet row.
/// </summary>
[System.Serializable]
public class OfferData
{
    public string offerTitle;
    public int numberOfDaysOfferValid;
    public string offer_DefaultPrice;
    public int priority;
    public int offerType;

    //offer
    public int offer_Tile_BG;
    public int offer_Image;
    public string offer_Sku;
    public int offer_Tag;

    //coin
    public int coin_IsEnabled;
    public int coin_Amount;
    public int coin_Tile_BG;
    public int coin_Image;
    public string coin_Sku;
    public string offer_Coin_Sku;
    public int coin_multiplier;

    //gem
    public int gem_IsEnabled;
    public int gem_Amount;
    public int gem_Tile_BG;
    public int gem_Image;
    public string offer_Gem_Sku;
    public string gem_Sku;
    public int gem_multiplier;

    //autoCooker
    public int autoCooker_IsEnabled;
    public int autoCooker_InitialCost;
    public int autoCooker_OfferCost;
    public int autoCooker_Tile_BG;
    public int autoCooker_Image;
    public string autoCooker_AvailabilityText;
}

[CreateAssetMenu(menuName = "Scriptable Objects/ServerConfigHandler")]
public class ServerDataConfigHandler : ScriptableObject {

    public string partyBusConfigSheetUrl;
    public string offerConfigSheetUrl;

    public PartyBusConfig[] partyBusConfig;

    public OfferData[] payerData;
    public OfferData[] nonPayerData;

    /// <summary>
    /// Before anything is stored, the getter returns the literal text "null", not a null reference,
    /// so callers must compare against that string.
    /// </summary>
    public static string CurrentPartyBusConfigVersion {
        get { return PlayerPrefs.GetString("CurrentPartyBusConfigVersion", "null"); }
        set { PlayerPrefs.SetString("CurrentPartyBusConfigVersion", value); }
    }
    public static string CurrentOfferConfigVersion {
        get { return PlayerPrefs.GetString("CurrentOfferConfigVersion", "null"); }
        set { PlayerPrefs.SetString("CurrentOfferConfigVersion", value); }
    }
    public static string StarterPackStartTime1 {
        get { return PlayerPrefs.GetString("StarterPackStartTime1", "null"); }
        set { PlayerPrefs.SetString("StarterPackStartTime1", value); }
    }
    public static bool IsStarterPackShownOnce {
        get { return PlayerPrefsX.GetBool("IsStarterPackShownOnce", false); }
        set { PlayerPrefsX.SetBool("IsStarterPackShownOnce", value); }
    }
    /// <summary>
    /// The setter saves the flag and then asks the menu, if one exists, to re-check its offer
    /// button, so every assignment has that side effect.
    /// </summary>
    public static bool IsStarterPackExpired {
        get { return PlayerPrefsX.GetBool("IsStarterPackExpired", false); }
        set { PlayerPrefsX.SetBool("IsStarterPackExpired", value);
            if (MenuSystem.instance != null) {
                MenuSystem.instance.CheckOfferButton();
            }
        }
    }


    /// <summary>
    /// These default to true when no value has been stored yet.
    /// </summary>
    public static bool IsEncryptionChangedForOffer
    {
        get { return PlayerPrefsX.GetBool("IsEncryptionChangedForOffer", true); }
        set { PlayerPrefsX.SetBool("IsEncryptionChangedForOffer", value); }
    }
    public static bool IsEncryptionChangedForPartyBus
    {
        get { return PlayerPrefsX.GetBool("IsEncryptionChangedForPartyBus", true); }
        set { PlayerPrefsX.SetBool("IsEncryptionChangedForPartyBus", value); }
    }

    public GameObject specialOfferComboObject;
    public GameObject specialOfferCoinObject;
    public GameObject specialOfferGemObject;
    public GameObject specialOfferBonusObject;



    

    public void SetPartyBusData(string data)
    {
        var N = JSON.Parse(data);
        JSONNode partyBusSheet = N["PartyBus_Sheet"];
        // The array is rebuilt at the sheet's length. Each element is written back to JSON text so
        // that JsonUtility can map it onto PartyBusConfig.
        partyBusConfig = new PartyBusConfig[partyBusSheet.Count];
        for (int i = 0; i < partyBusSheet.Count; i++)
        {
            partyBusConfig[i] = JsonUtility.FromJson<PartyBusConfig>(partyBusSheet[i].AsObject.ToString());
        }
    }

    public void SetOfferData(string data)
    {
        var N = JSON.Parse(data);
        // Any payer type other than NonPayer sets the expiry flag, which is persisted and also
        // refreshes the menu. Later calls then skip the starter-pack sheet even for a non-payer.
        if (InAppPurchaseScript.typeOfPayer != TypeOfPayer.NonPayer)
        {
            IsStarterPackExpired = true;
        }

        

        //non payer
        if (IsStarterPackExpired == false)
        {
            JSONNode offerSheet = N["SP_NonPayer"];
            nonPayerData = null;
            nonPayerData = new OfferData[offerSheet.Count];
            for (int i = 0; i < offerSheet.Count; i++)
            {
                nonPayerData[i] = JsonUtility.FromJson<OfferData>(offerSheet[i].AsObject.ToString());
            }
        }
        else
        {
            if (Global.currentOfferType.Equals("Monthly"))
            {

                JSONNode offerSheet = N["M_NonPayer"];
                nonPayerData = null;
                nonPayerData = new OfferData[offerSheet.Count];
                for (int i = 0; i < offerSheet.Count; i++)
                {
                    nonPayerData[i] = JsonUtility.FromJson<OfferData>(offerSheet[i].AsObject.ToString());
                }
            }
            else
            {
                JSONNode offerSheet = N["F_NonPayer"];
                nonPayerData = null;
                nonPayerData = new OfferData[offerSheet.Count];
                for (int i = 0; i < offerSheet.Count; i++)
                {
                    nonPayerData[i] = JsonUtility.FromJson<OfferData>(offerSheet[i].AsObject.ToString());
                }
            }
        }


        //payer
        if (Global.currentOfferType.Equals("Monthly"))
        {
            JSONNode offerSheet = N["M_Payer"];
            payerData = null;
            payerData = new OfferData[offerSheet.Count];
            for (int i = 0; i < offerSheet.Count; i++)
            {
                payerData[i] = JsonUtility.FromJson<OfferData>(offerSheet[i].AsObject.ToString());
            }
        }
        else
        {
            JSONNode offerSheet = N["F_Payer"];
            payerData = null;
            payerData = new OfferData[offerSheet.Count];
            for (int i = 0; i < offerSheet.Count; i++)
            {
                payerData[i] = JsonUtility.FromJson<OfferData>(offerSheet[i].AsObject.ToString());
            }
        }
        
        
    }

    public void ReadPartyConfigFromResources()
    {
        string stream = string.Empty;
        // If the asset is missing or is not a TextAsset, the cast yields null and reading text
        // throws a NullReferenceException.
        TextAsset handler = Resources.Load("PartyBus_Sheet") as TextAsset;
        stream = handler.text;
        SetPartyBusData(stream);
    }

    public void ReadOfferConfigFromResources()
    {
        string stream = string.Empty;
        // The bundled offer JSON goes through the same branching, so the payer state and offer
        // type at the time of the call decide which sheets are kept.
        TextAsset handler = Resources.Load("Offer_Sheet") as TextAsset;
        stream = handler.text;
        SetOfferData(stream);
    }
}
