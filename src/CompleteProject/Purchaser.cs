/*
 * Connects the game's shop to Unity IAP. It keeps the product ids, registers them with the store,
 * copies store prices into shared arrays, and turns each finished purchase into a reward call and
 * a spending record. Work starts when ServerIAPHandler raises GetData: the handler overwrites the
 * server-driven SKU fields, fills the InAppPurchaseScript and MiniStoreScript reward tables and
 * UI, and calls InitializePurchasing if no store controller exists yet. Unity IAP answers through
 * OnInitialized, which stores the controller and runs SetLocalizedPrices. Purchases return through
 * ProcessPurchase, either from the store or from ServerIAPHandler's PurchaseComplete event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using SimpleJSON;

using Miveria;
using TopicsAndProperties;

namespace CompleteProject
{
   /// <summary>
   /// Unity component that is also the IStoreListener passed to UnityPurchasing.Initialize, so the
   /// store calls OnInitialized, OnInitializeFailed, ProcessPurchase and OnPurchaseFailed on this
   /// object. Most state is in static fields, so every copy of the component reads and writes the
   /// same SKU names and the same store controller.
   /// </summary>
   public class Purchaser : MonoBehaviour, IStoreListener
   {
      /// <summary>
      /// Store controller handed over by OnInitialized, and null until initialization succeeds.
      /// GetDataForLocalisedStrings checks it to decide whether to start initialization, and
      /// IsInitialized requires it together with the extension provider.
      /// </summary>
      public static IStoreController m_StoreController;
      /// <summary>
      /// Set to the same controller as m_StoreController in OnInitialized, and public for other
      /// classes. It is null until the store has initialized.
      /// </summary>
      public static IStoreController storeController;
      /// <summary>
      /// Extension provider from OnInitialized. IsInitialized requires both this and
      /// m_StoreController before any purchase or price lookup is allowed.
      /// </summary>
      private static IExtensionProvider m_StoreExtensionProvider;

      /// <summary>
      /// Fixed product ids that never change at run time. InitializePurchasing registers each one
      /// as a consumable, and the dispatch chains in ProcessPurchase and BuyProductID compare the
      /// bought id against them without regard to case. Most also have a fixed slot in
      /// InAppPurchaseScript.localizedPriceValue that SetLocalizedPrices fills.
      /// </summary>
      public const string SKU_combo_pack = "combo_packn";
      public const string SKU_starter_coin_pack = "starter_coin_packn";
      public const string SKU_starter_gem_pack = "starter_gem_packn";
      public const string SKU_starter_coin_pack1 = "starter_coin_pack1n";
      public const string SKU_starter_gem_pack1 = "starter_gem_pack1n";
      public const string SKU_offer_coin_pack1 = "offer_coin_pack1n";
      public const string SKU_offer_coin_pack2 = "offer_coin_pack2n";
      public const string SKU_offer_gem_pack1 = "offer_gem_pack1n";
      public const string SKU_offer_gem_pack2 = "offer_gem_pack2n";

      /// <summary>
      /// This group is registered and dispatched to purchaseSucceededEvent, but SetLocalizedPrices
      /// copies no price for any of its ids.
      /// </summary>
      public const string ChristmasOffer_SKU_coinpack2 = "coin_pack1_christmas_offer";
      public const string ChristmasOffer_SKU_coinpack3 = "coin_pack2_christmas_offer";
      public const string ChristmasOffer_SKU_coinpack4 = "coin_pack3_christmas_offer";
      public const string ChristmasOffer_SKU_coinpack5 = "coin_pack4_christmas_offer";
      public const string ChristmasOffer_SKU_gempack2 = "gem_pack2_christmas_offer";
      public const string ChristmasOffer_SKU_gempack3 = "gem_pack3_christmas_offer";
      public const string ChristmasOffer_SKU_gempack4 = "gem_pack5_christmas_offer";
      public const string ChristmasOffer_SKU_gempack5 = "gem_pack4_christmas_offer";

      /// <summary>
      /// In this block, only the five coin ids and Easter_SKU_combo_pack get price slots in
      /// SetLocalizedPrices, at 20 to 25. The gem ids are registered and dispatched but are not
      /// priced.
      /// </summary>
      public const string ChineseOffer_SKU_coinpack2 = "coin_pack1_cny_offern";
      public const string ChineseOffer_SKU_coinpack3 = "coin_pack2_easter_offern";
      public const string ChineseOffer_SKU_coinpack4 = "coin_pack3_easter_offern";
      public const string ChineseOffer_SKU_coinpack5 = "coin_pack4_easter_offern";
      public const string ChineseOffer_SKU_coinpack6 = "coin_pack6_easter_offern";
      public const string ChineseOffer_SKU_gempack2 = "gem_pack2_cny_offern";
      public const string ChineseOffer_SKU_gempack3 = "gem_pack3_easter_offern";
      public const string ChineseOffer_SKU_gempack4 = "gem_pack5_easter_offern";
      public const string ChineseOffer_SKU_gempack5 = "gem_pack4_easter_offern";
      public const string ChineseOffer_SKU_gempack6 = "gem_pack6_easter_offern";
      public const string Easter_SKU_combo_pack = "combo_pack_easter_offern";

      /// <summary>
      /// Offer ids that are granted through iAPMenuUIElements.PurchaseSuccess instead of
      /// purchaseSucceededEvent. Their prices go into three-entry static arrays on
      /// IAPMenuUIElements: the NPU ids into nonPayerOfferLocalizedPrices, the fortnightly PU ids
      /// into payerFortnightlyOfferLocalizedPrices and the monthly PU ids into
      /// payerMonthlyOfferLocalizedPrices, each at index 0 to 2.
      /// </summary>
      public const string NPU_Starter_Offer = "combo_pack_npu_starter_offern";
      public const string NPU_FortNightly_Offer = "combo_pack_npu_fortnightly_offern";
      public const string NPU_Monthly_Offer = "combo_pack_npu_monthly_offern";
      public const string PU_FortNightly_Offer1 = "combo_pack_pu_fortnightly_offer1n";
      public const string PU_FortNightly_Offer2 = "combo_pack_pu_fortnightly_offer2n";
      public const string PU_FortNightly_Offer3 = "combo_pack_pu_fortnightly_offer3n";
      public const string PU_Monthly_Offer1 = "combo_pack_pu_monthly_offer1n";
      public const string PU_Monthly_Offer2 = "combo_pack_pu_monthly_offer2n";
      public const string PU_Monthly_Offer3 = "combo_pack_pu_monthly_offer3n";

      /// <summary>
      /// These ids are registered in InitializePurchasing, but they have no price slot and no named
      /// dispatch branch. A purchase of one reaches the offer-stack loop at the end of
      /// ProcessPurchase, and it is granted only if an offerStackElementData entry has the same
      /// skuName.
      /// </summary>
      public const string Coin_pack2_npu_anniversary_offer = "coin_pack2_npu_anniversary_offern";
      public const string Coin_pack3_npu_anniversary_offer = "coin_pack3_npu_anniversary_offenr";
      public const string Coin_pack4_pu_anniversary_offer = "coin_pack4_pu_anniversary_noffer";
      public const string Coin_pack6_pu_anniversary_offer = "coin_pack6_pu_anniversary_onffer";
      public const string Gem_pack3_npu_anniversary_offer = "gem_pack3_npu_anniversary_ofnfer";
      public const string Gem_pack4_pu_anniversary_offer = "gem_pack4_pu_anniversary_offenr";
      public const string Gem_pack5_npu_anniversary_offer = "gem_pack5_npu_anniversary_ofnfer";
      public const string Gem_pack6_pu_anniversary_offer = "gem_pack6_pu_anniversary_offenr";
      public const string Combo_pack_pu_anniversary_offer = "combo_pack_pu_anniversary_offner";

      //Picnic SKUs
      public const string coin_pack2_npu_picnic_offer = "coin_pack2_npu_picnic_offner";
      public const string coin_pack3_npu_picnic_offer = "coin_pack3_npu_picnic_ofnfer";
      public const string coin_pack4_pu_picnic_offer = "coin_pack4_pu_picnic_ofnfer";
      public const string coin_pack6_pu_picnic_offer = "coin_pack6_pu_picnic_offner";
      public const string gem_pack3_npu_picnic_offer = "gem_pack3_npu_picnic_ofnfer";
      public const string gem_pack4_pu_picnic_offer = "gem_pack4_pu_picnic_offner";
      public const string gem_pack5_npu_picnic_offer = "gem_pack5_npu_picnic_ofnfer";
      public const string gem_pack6_pu_picnic_offer = "gem_pack6_pu_picnic_offner";
      public const string combo_pack_pu_picnic_offer = "combo_pack_pu_picnic_offner";

      /// <summary>
      /// Mutable SKU names. These values are defaults that apply until GetDataForLocalisedStrings
      /// overwrites them from the server's iapCoinsData and iapGemsData arrays.
      /// InitializePurchasing reads them, so server data must arrive first for the store to
      /// register the server's ids. Each field takes its id from a fixed array position, not from
      /// its own number: SKU_coinpack1 comes from iapCoinsData[0], and SKU_coinpack6 comes from
      /// index 6.
      /// </summary>
      public static string SKU_coinpack1 = "coin_pack5";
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
      /// <summary>
      /// Mini-store SKUs, overwritten from iapMSData[0] and iapMSData[1]. BuyProductID maps them to
      /// MiniStoreScript.PurchaseSuccess with slot 0 or 1.
      /// </summary>
      public static string Mini_Store_1 = "combo_pack_cms_5";
      public static string Mini_Store_2 = "combo_pack_cms_10";

      /// <summary>
      /// The first Purchaser to run Start. Later copies leave it unchanged but still subscribe
      /// their own handlers.
      /// </summary>
      public static Purchaser instance;
      /// <summary>
      /// The last PurchasedProduct received from ServerIAPHandler's PurchaseComplete event,
      /// replaced on every such event.
      /// </summary>
      private PurchasedProduct Product = new PurchasedProduct();

      /// <summary>
      /// Purchase history kept as JSON under the PlayerPrefs key iap_data. Each get parses a new
      /// object, so changes to the returned value are kept only after it is assigned back through
      /// the setter, as ProcessPurchase does.
      /// </summary>
      public static IapData IapData
      {
         get
         {
            string jsonString = PlayerPrefs.GetString("iap_data", string.Empty);
            // A missing or empty key yields a new IapData, so the first purchase on a device
            // starts from that type's default list.
            if (string.IsNullOrEmpty(jsonString))
            {
               return new IapData();
            }
            return JsonUtility.FromJson<IapData>(jsonString);
         }
         set
         {
            // Each set serializes and writes the whole object again, replacing the previous
            // history string under the same key.
            string jsonString = JsonUtility.ToJson(value);
            PlayerPrefs.SetString("iap_data", jsonString);
         }
      }

      /// <summary>
      /// Removes the two handlers added in Start, so ServerIAPHandler does not call into a disabled
      /// or destroyed component. Start runs only once per component, so after a disable and enable
      /// cycle these handlers are not added again.
      /// </summary>
      private void OnDisable()
      {
         ServerIAPHandler.Instance.GetData -= GetDataForLocalisedStrings;
         ServerIAPHandler.Instance.PurchaseComplete -= OnPurchaseComplete;
      }

      private void Start()
      {
         // The first Purchaser becomes the shared instance. A second one does not replace it.
         if (instance == null)
         {
            instance = this;
         }
         // Events raised before this Start runs are not delivered here. The server SKU update and
         // store initialization therefore depend on ServerIAPHandler raising GetData after this
         // point, and reward granting depends on PurchaseComplete.
         ServerIAPHandler.Instance.GetData += GetDataForLocalisedStrings;
         ServerIAPHandler.Instance.PurchaseComplete += OnPurchaseComplete;
      }

      //--------------------------------------------------------------------------------------------------//
      private void OnPurchaseComplete(JSONNode node, PurchaseEventArgs args, PurchasedProduct product)
      {
         // This is the purchase path used by ServerIAPHandler. The product id is logged at error
         // level, the PurchasedProduct is kept in Product, and the store's event arguments go
         // through the same ProcessPurchase the store callback uses. Its return value is discarded
         // here.
         Debug.LogError(product.ID);
         Product = product;
         ProcessPurchase(args);
      }

      //-----------------------------------------------------------------------------------------------------------------------------------//
      private void GetDataForLocalisedStrings(JSONNode node, List<Sprite> sprites)
      {
         // Server data must carry iapMSData. Without it the method returns at once, so no SKU,
         // reward, UI or store-initialization step below runs for that event, and the defaults
         // stay in place. With it, both mini-store SKUs come from its first two entries.
         if (node["iapMSData"] != null)
         {
            Mini_Store_1 = node["iapMSData"][0]["skuName"].Value;
            Mini_Store_2 = node["iapMSData"][1]["skuName"].Value;
         }
         else
         {
            return;
         }
         // Coin and gem SKUs come from array positions 0 to 4 and 6. Position 5 is not read for a
         // SKU here; its entry is the one that later fills both the coin and the gem value at
         // index 5. Each server array is expected to hold at least seven entries.
         SKU_coinpack1 = node["iapCoinsData"][0]["skuName"].Value;
         SKU_coinpack2 = node["iapCoinsData"][1]["skuName"].Value;
         SKU_coinpack3 = node["iapCoinsData"][2]["skuName"].Value;
         SKU_coinpack4 = node["iapCoinsData"][3]["skuName"].Value;
         SKU_coinpack5 = node["iapCoinsData"][4]["skuName"].Value;
         SKU_coinpack6 = node["iapCoinsData"][6]["skuName"].Value;
         SKU_gempack1 = node["iapGemsData"][0]["skuName"].Value;
         SKU_gempack2 = node["iapGemsData"][1]["skuName"].Value;
         SKU_gempack3 = node["iapGemsData"][2]["skuName"].Value;
         SKU_gempack4 = node["iapGemsData"][3]["skuName"].Value;
         SKU_gempack5 = node["iapGemsData"][4]["skuName"].Value;
         SKU_gempack6 = node["iapGemsData"][6]["skuName"].Value;

         //Override values of old static class
         InAppPurchaseScript.SKU_coinpack1 = node["iapCoinsData"][0]["skuName"].Value;
         InAppPurchaseScript.SKU_coinpack2 = node["iapCoinsData"][1]["skuName"].Value;
         InAppPurchaseScript.SKU_coinpack3 = node["iapCoinsData"][2]["skuName"].Value;
         InAppPurchaseScript.SKU_coinpack4 = node["iapCoinsData"][3]["skuName"].Value;
         InAppPurchaseScript.SKU_coinpack5 = node["iapCoinsData"][4]["skuName"].Value;
         InAppPurchaseScript.SKU_coinpack6 = node["iapCoinsData"][6]["skuName"].Value;
         InAppPurchaseScript.SKU_gempack1 = node["iapGemsData"][0]["skuName"].Value;
         InAppPurchaseScript.SKU_gempack2 = node["iapGemsData"][1]["skuName"].Value;
         InAppPurchaseScript.SKU_gempack3 = node["iapGemsData"][2]["skuName"].Value;
         InAppPurchaseScript.SKU_gempack4 = node["iapGemsData"][3]["skuName"].Value;
         InAppPurchaseScript.SKU_gempack5 = node["iapGemsData"][4]["skuName"].Value;
         InAppPurchaseScript.SKU_gempack6 = node["iapGemsData"][6]["skuName"].Value;


         //-------------------------------------------------------------------------------------------------------//

         InAppPurchaseScript.purchaseValueForCoinPack = new PurchaseValue[node["iapCoinsData"].AsArray.Count];
         InAppPurchaseScript.purchaseValueForGemPack = new PurchaseValue[node["iapGemsData"].AsArray.Count];

         // Runs once per iapSlotTextData entry, so elementExtraSlot needs at least that many
         // elements. The texts are skipped while no InAppPurchaseScript instance exists, and they
         // are not stored for later.
         for (int i = 0; i < node["iapSlotTextData"].AsArray.Count; i++)
         {
            if (InAppPurchaseScript.instance)
            {
               InAppPurchaseScript.instance.iAPMenuUIElements.elementExtraSlot[i].title.text = node["iapSlotTextData"][i]["Title"].Value;
               InAppPurchaseScript.instance.iAPMenuUIElements.elementExtraSlot[i].subTitle.text = node["iapSlotTextData"][i]["SubTitle"].Value;
               InAppPurchaseScript.instance.iAPMenuUIElements.elementExtraSlot[i].buttonText.text = node["iapSlotTextData"][i]["ButtonText"].Value;
            }
         }
         // The mini-store header texts come from miniStoreTitle[0], and the two labels come from
         // the titleKey of each iapMSData entry. Nothing is set when no MiniStoreScript instance
         // exists.
         if (MiniStoreScript.instance)
         {
            MiniStoreScript.instance.titleText.text = node["miniStoreTitle"][0]["Title"].Value;
            MiniStoreScript.instance.subTitleText.text = node["miniStoreTitle"][0]["Description"].Value;
            MiniStoreScript.instance.infoText.text = node["miniStoreTitle"][0]["OfferInfo"].Value;
            MiniStoreScript.instance.lableOneText.text = node["iapMSData"][0]["titleKey"].Value;
            MiniStoreScript.instance.lableTwoText.text = node["iapMSData"][1]["titleKey"].Value;
         }
         // The same logic runs in two passes: j = 0 walks iapCoinsData and j = 1 walks
         // iapGemsData. The coin pass must come first, because it is the only place that creates
         // the PurchaseValue objects the gem pass then writes into.
         for (int j = 0; j < 2; j++)
         {
            string nodeName = "iapCoinsData";
            if (j == 0)
            {
               nodeName = "iapCoinsData";
            }
            else if (j == 1)
            {
               nodeName = "iapGemsData";
            }
            for (int i = 0; i < node[nodeName].AsArray.Count; i++)
            {
               if (j == 0)
               {
                  // The coin pass gives both arrays a new entry at the same index. The gem pass
                  // then finds an object at every gem index up to the coin count.
                  InAppPurchaseScript.purchaseValueForCoinPack[i] = new PurchaseValue();
                  InAppPurchaseScript.purchaseValueForGemPack[i] = new PurchaseValue();

                  // Coins granted = coinRewarded × offerMultipier + offerCoinRewarded. For
                  // example, "100", "2" and "50" give 100 × 2 + 50 = 250. Each field goes through
                  // int.Parse, so a missing or non-numeric value throws and stops the rest of the
                  // update, including store initialization.
                  InAppPurchaseScript.purchaseValueForCoinPack[i].coins = int.Parse((string)node[nodeName][i]["coinRewarded"]) * int.Parse((string)node[nodeName][i]["offerMultipier"]) + int.Parse((string)(node[nodeName][i]["offerCoinRewarded"]));
                  // Coin entry 5 also sets the coins of gem entry 5, so index 5 holds one pack
                  // that rewards both currencies.
                  if (i == 5)
                     InAppPurchaseScript.purchaseValueForGemPack[i].coins = int.Parse((string)node[nodeName][i]["coinRewarded"]) * int.Parse((string)node[nodeName][i]["offerMultipier"]) + int.Parse((string)(node[nodeName][i]["offerCoinRewarded"]));

                  // Only indices 0 to 6 get icon and background sprites. Entries past that get
                  // reward values only.
                  if (i < 7)
                  {
                     if (InAppPurchaseScript.instance)
                     {
                        // List.Find runs the lambda immediately, so the captured index is the
                        // current one. When no sprite has the given name, Find returns null and
                        // the image is left without a sprite.
                        InAppPurchaseScript.instance.iAPMenuUIElements.coinElements[i].coinOrGemImage.sprite = sprites.Find((Sprite s) => {
                           return s.name == node[nodeName][i]["coinImageName"].Value;
                        });
                        InAppPurchaseScript.instance.iAPMenuUIElements.coinElements[i].bg.sprite = sprites.Find((Sprite s) => {
                           return s.name == node[nodeName][i]["bgImageName"].Value;
                        });
                     }
                  }
               }
               if (j == 1)
               {
                  // Gems use the same formula with gemRewarded and offerGemRewarded. For example,
                  // "40" × "3" + "10" gives 130.
                  InAppPurchaseScript.purchaseValueForGemPack[i].gems = int.Parse((string)node[nodeName][i]["gemRewarded"]) * int.Parse((string)node[nodeName][i]["offerMultipier"]) + int.Parse((string)(node[nodeName][i]["offerGemRewarded"]));
                  // This mirrors the coin pass: gem entry 5 also sets the gems of coin entry 5,
                  // which completes the two-currency pack at that index.
                  if (i == 5)
                     InAppPurchaseScript.purchaseValueForCoinPack[i].gems = int.Parse((string)node[nodeName][i]["gemRewarded"]) * int.Parse((string)node[nodeName][i]["offerMultipier"]) + int.Parse((string)(node[nodeName][i]["offerGemRewarded"]));

                  if (i < 7)
                  {
                     if (InAppPurchaseScript.instance)
                     {
                        // Gem rows take their icon from gemImageName and their background from the
                        // shared bgImageName field.
                        InAppPurchaseScript.instance.iAPMenuUIElements.gemElements[i].coinOrGemImage.sprite = sprites.Find((Sprite s) => {
                           return s.name == node[nodeName][i]["gemImageName"].Value;
                        });
                        InAppPurchaseScript.instance.iAPMenuUIElements.gemElements[i].bg.sprite = sprites.Find((Sprite s) => {
                           return s.name == node[nodeName][i]["bgImageName"].Value;
                        });
                     }
                  }
               }
            }
         }

         // These calls run after the reward arrays and sprites above are rebuilt, so cascade data
         // and currency values use this event's data.
         if (InAppPurchaseScript.instance)
         {
            InAppPurchaseScript.instance.iAPMenuUIElements.SetCascadeData(node, sprites);
            InAppPurchaseScript.instance.SetGameCurrencyValues();
         }

         //------------------------------------------------------------------------------------------------------//
         if (Purchaser.m_StoreController == null)
         {
            InitializePurchasing();
         }
      }

      //------------------------------------------------------------------------------------------------------//
      public void InitializePurchasing()
      {
         // After a successful initialization, further calls do nothing. Before that, every call
         // builds and submits a new configuration.
         if (IsInitialized())
         {
            return;
         }

         // The builder collects every product definition before UnityPurchasing.Initialize is
         // called. Ids not added to it cannot be bought or priced through the resulting
         // controller.
         var product = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

         // Hands the Google Play public key from InAppPurchaseScript to the builder, so
         // InAppPurchaseScript.instance must already exist when this runs.
         product.Configure<IGooglePlayConfiguration>().SetPublicKey(InAppPurchaseScript.instance.publicKey);

         // The server-driven SKU fields are read at this moment, so GetDataForLocalisedStrings
         // must have updated them first. Every product is registered as consumable, so each can be
         // bought repeatedly.
         product.AddProduct(SKU_coinpack1, ProductType.Consumable);
         product.AddProduct(SKU_coinpack2, ProductType.Consumable);
         product.AddProduct(SKU_coinpack3, ProductType.Consumable);
         product.AddProduct(SKU_coinpack4, ProductType.Consumable);
         product.AddProduct(SKU_coinpack5, ProductType.Consumable);
         product.AddProduct(SKU_coinpack6, ProductType.Consumable);

         product.AddProduct(SKU_gempack1, ProductType.Consumable);
         product.AddProduct(SKU_gempack2, ProductType.Consumable);
         product.AddProduct(SKU_gempack3, ProductType.Consumable);
         product.AddProduct(SKU_gempack4, ProductType.Consumable);
         product.AddProduct(SKU_gempack5, ProductType.Consumable);
         product.AddProduct(SKU_gempack6, ProductType.Consumable);

         // The fixed constants are registered on every attempt, so the permanent, starter,
         // seasonal and offer packs are purchasable whatever the server data contains.
         product.AddProduct(SKU_combo_pack, ProductType.Consumable);

         product.AddProduct(SKU_starter_coin_pack, ProductType.Consumable);
         product.AddProduct(SKU_starter_gem_pack, ProductType.Consumable);
         product.AddProduct(SKU_starter_coin_pack1, ProductType.Consumable);
         product.AddProduct(SKU_starter_gem_pack1, ProductType.Consumable);


         product.AddProduct(SKU_offer_coin_pack1, ProductType.Consumable);
         product.AddProduct(SKU_offer_coin_pack2, ProductType.Consumable);
         product.AddProduct(SKU_offer_gem_pack1, ProductType.Consumable);
         product.AddProduct(SKU_offer_gem_pack2, ProductType.Consumable);

         product.AddProduct(ChristmasOffer_SKU_coinpack2, ProductType.Consumable);
         product.AddProduct(ChristmasOffer_SKU_coinpack3, ProductType.Consumable);
         product.AddProduct(ChristmasOffer_SKU_coinpack4, ProductType.Consumable);
         product.AddProduct(ChristmasOffer_SKU_coinpack5, ProductType.Consumable);
         product.AddProduct(ChristmasOffer_SKU_gempack2, ProductType.Consumable);
         product.AddProduct(ChristmasOffer_SKU_gempack3, ProductType.Consumable);
         product.AddProduct(ChristmasOffer_SKU_gempack4, ProductType.Consumable);
         product.AddProduct(ChristmasOffer_SKU_gempack5, ProductType.Consumable);

         product.AddProduct(ChineseOffer_SKU_coinpack2, ProductType.Consumable);
         product.AddProduct(ChineseOffer_SKU_coinpack3, ProductType.Consumable);
         product.AddProduct(ChineseOffer_SKU_coinpack4, ProductType.Consumable);
         product.AddProduct(ChineseOffer_SKU_coinpack5, ProductType.Consumable);
         product.AddProduct(ChineseOffer_SKU_coinpack6, ProductType.Consumable);
         product.AddProduct(ChineseOffer_SKU_gempack2, ProductType.Consumable);
         product.AddProduct(ChineseOffer_SKU_gempack3, ProductType.Consumable);
         product.AddProduct(ChineseOffer_SKU_gempack4, ProductType.Consumable);
         product.AddProduct(ChineseOffer_SKU_gempack5, ProductType.Consumable);
         product.AddProduct(ChineseOffer_SKU_gempack6, ProductType.Consumable);

         product.AddProduct(Easter_SKU_combo_pack, ProductType.Consumable);

         product.AddProduct(NPU_Starter_Offer, ProductType.Consumable);
         product.AddProduct(NPU_FortNightly_Offer, ProductType.Consumable);
         product.AddProduct(NPU_Monthly_Offer, ProductType.Consumable);
         product.AddProduct(PU_FortNightly_Offer1, ProductType.Consumable);
         product.AddProduct(PU_FortNightly_Offer2, ProductType.Consumable);
         product.AddProduct(PU_FortNightly_Offer3, ProductType.Consumable);
         product.AddProduct(PU_Monthly_Offer1, ProductType.Consumable);
         product.AddProduct(PU_Monthly_Offer2, ProductType.Consumable);
         product.AddProduct(PU_Monthly_Offer3, ProductType.Consumable);

         product.AddProduct(Gem_pack3_npu_anniversary_offer, ProductType.Consumable);
         product.AddProduct(Gem_pack4_pu_anniversary_offer, ProductType.Consumable);
         product.AddProduct(Gem_pack5_npu_anniversary_offer, ProductType.Consumable);
         product.AddProduct(Gem_pack6_pu_anniversary_offer, ProductType.Consumable);
         product.AddProduct(Coin_pack2_npu_anniversary_offer, ProductType.Consumable);
         product.AddProduct(Coin_pack3_npu_anniversary_offer, ProductType.Consumable);
         product.AddProduct(Coin_pack4_pu_anniversary_offer, ProductType.Consumable);
         product.AddProduct(Coin_pack6_pu_anniversary_offer, ProductType.Consumable);
         product.AddProduct(Combo_pack_pu_anniversary_offer, ProductType.Consumable);

         // Adds every skuName found under the four named sections of the full server JSON,
         // including offerData. Server-only products therefore become purchasable without a
         // constant here.
         string[] skus = ServerIAPHandler.Instance.GetSKUs(JSON.Parse(ServerIAPHandler.Instance.serverControlFullJSON), new string[] { "iapMSData", "iapCoinsData", "iapGemsData", "offerData" });

         for (int i = 0; i < skus.Length; i++)
         {
            product.AddProduct(skus[i], ProductType.Consumable);
         }

         // Starts asynchronous initialization. The result arrives later at OnInitialized or
         // OnInitializeFailed on this object.
         UnityPurchasing.Initialize(this, product);
      }

      /// <summary>
      /// OnInitialized sets the controller and the extension provider together, so if either is
      /// null, initialization has not succeeded.
      /// </summary>
      private bool IsInitialized()
      {
         return m_StoreController != null && m_StoreExtensionProvider != null;
      }

      //------------------------------------------------------------------------------------------------------//
      public void SetLocalizedPrices()
      {
         // Prices are read only after OnInitialized has stored the controller. Before that, the
         // method returns without touching any array.
         if (IsInitialized())
         {
            // Set localized price string to all SKUs.
            var products = m_StoreController.products;

            // If the store has no product collection, every price slot stays unchanged.
            if (products == null)
            {
               return;
            }

            // Sets InAppPurchaseScript.isTransactionPending as soon as one product has a receipt
            // other than the literal "Null" and a non-empty transaction id, then stops scanning.
            // Nothing in this method clears the flag.
            for (int i = 0, length = products.all.Length; i < length; i++)
            {
               if (products.all[i].receipt != "Null" && !string.IsNullOrEmpty(products.all[i].transactionID))
               {
                  InAppPurchaseScript.isTransactionPending = true;
                  break;
               }
            }

            // Each block looks the SKU up in the store's products and copies its localized price
            // string into a fixed slot, but only when the found definition id equals the SKU. Slot
            // layout in localizedPriceValue: 0 to 4 hold coin packs 1 to 5, 6 holds coin pack 6, 7
            // to 11 hold gem packs 1 to 5, 13 holds gem pack 6, 5 and 12 hold the combo pack, and
            // 14 to 25 hold the starter, offer and seasonal packs.
            if (products.WithStoreSpecificID(SKU_coinpack1).definition.id == SKU_coinpack1)
            {
               InAppPurchaseScript.localizedPriceValue[0] = products.WithStoreSpecificID(SKU_coinpack1).metadata.localizedPriceString;
            }

            if (products.WithStoreSpecificID(SKU_coinpack2).definition.id == SKU_coinpack2)
            {
               InAppPurchaseScript.localizedPriceValue[1] = products.WithStoreSpecificID(SKU_coinpack2).metadata.localizedPriceString;
            }

            if (products.WithStoreSpecificID(SKU_coinpack3).definition.id == SKU_coinpack3)
            {
               InAppPurchaseScript.localizedPriceValue[2] = products.WithStoreSpecificID(SKU_coinpack3).metadata.localizedPriceString;
            }

            if (products.WithStoreSpecificID(SKU_coinpack4).definition.id == SKU_coinpack4)
            {
               InAppPurchaseScript.localizedPriceValue[3] = products.WithStoreSpecificID(SKU_coinpack4).metadata.localizedPriceString;
            }

            if (products.WithStoreSpecificID(SKU_coinpack5).definition.id == SKU_coinpack5)
            {
               InAppPurchaseScript.localizedPriceValue[4] = products.WithStoreSpecificID(SKU_coinpack5).metadata.localizedPriceString;
            }

            if (products.WithStoreSpecificID(SKU_coinpack6).definition.id == SKU_coinpack6)
            {
               // Coin pack 6 writes slot 6. Slot 5 belongs to the combo pack.
               InAppPurchaseScript.localizedPriceValue[6] = products.WithStoreSpecificID(SKU_coinpack6).metadata.localizedPriceString;
            }

            //Gems
            if (products.WithStoreSpecificID(SKU_gempack1).definition.id == SKU_gempack1)
            {
               InAppPurchaseScript.localizedPriceValue[7] = products.WithStoreSpecificID(SKU_gempack1).metadata.localizedPriceString;
            }

            if (products.WithStoreSpecificID(SKU_gempack2).definition.id == SKU_gempack2)
            {
               InAppPurchaseScript.localizedPriceValue[8] = products.WithStoreSpecificID(SKU_gempack2).metadata.localizedPriceString;
            }

            if (products.WithStoreSpecificID(SKU_gempack3).definition.id == SKU_gempack3)
            {
               InAppPurchaseScript.localizedPriceValue[9] = products.WithStoreSpecificID(SKU_gempack3).metadata.localizedPriceString;
            }

            if (products.WithStoreSpecificID(SKU_gempack4).definition.id == SKU_gempack4)
            {
               InAppPurchaseScript.localizedPriceValue[10] = products.WithStoreSpecificID(SKU_gempack4).metadata.localizedPriceString;
            }

            if (products.WithStoreSpecificID(SKU_gempack5).definition.id == SKU_gempack5)
            {
               InAppPurchaseScript.localizedPriceValue[11] = products.WithStoreSpecificID(SKU_gempack5).metadata.localizedPriceString;
            }

            if (products.WithStoreSpecificID(SKU_gempack6).definition.id == SKU_gempack6)
            {
               // Gem pack 6 writes slot 13. Slot 12 is the combo pack's second slot.
               InAppPurchaseScript.localizedPriceValue[13] = products.WithStoreSpecificID(SKU_gempack6).metadata.localizedPriceString;
            }

            //Combo Pack
            if (products.WithStoreSpecificID(SKU_combo_pack).definition.id == SKU_combo_pack)
            {
               // The combo pack price fills two slots, 5 in the coin range and 12 in the gem
               // range, so both lists can show it.
               InAppPurchaseScript.localizedPriceValue[5] = products.WithStoreSpecificID(SKU_combo_pack).metadata.localizedPriceString;
               InAppPurchaseScript.localizedPriceValue[12] = products.WithStoreSpecificID(SKU_combo_pack).metadata.localizedPriceString;
            }

            // Only the starter ids ending in 1 are priced, at slots 14 and 15.
            // SKU_starter_coin_pack and SKU_starter_gem_pack get no slot.
            if (products.WithStoreSpecificID(SKU_starter_coin_pack1).definition.id == SKU_starter_coin_pack1)
            {
               InAppPurchaseScript.localizedPriceValue[14] = products.WithStoreSpecificID(SKU_starter_coin_pack1).metadata.localizedPriceString;
            }
            if (products.WithStoreSpecificID(SKU_starter_gem_pack1).definition.id == SKU_starter_gem_pack1)
            {
               InAppPurchaseScript.localizedPriceValue[15] = products.WithStoreSpecificID(SKU_starter_gem_pack1).metadata.localizedPriceString;
            }
            if (products.WithStoreSpecificID(SKU_offer_coin_pack1).definition.id == SKU_offer_coin_pack1)
            {
               InAppPurchaseScript.localizedPriceValue[16] = products.WithStoreSpecificID(SKU_offer_coin_pack1).metadata.localizedPriceString;
            }
            if (products.WithStoreSpecificID(SKU_offer_coin_pack2).definition.id == SKU_offer_coin_pack2)
            {
               InAppPurchaseScript.localizedPriceValue[17] = products.WithStoreSpecificID(SKU_offer_coin_pack2).metadata.localizedPriceString;
            }
            if (products.WithStoreSpecificID(SKU_offer_gem_pack1).definition.id == SKU_offer_gem_pack1)
            {
               InAppPurchaseScript.localizedPriceValue[18] = products.WithStoreSpecificID(SKU_offer_gem_pack1).metadata.localizedPriceString;
            }
            if (products.WithStoreSpecificID(SKU_offer_gem_pack2).definition.id == SKU_offer_gem_pack2)
            {
               InAppPurchaseScript.localizedPriceValue[19] = products.WithStoreSpecificID(SKU_offer_gem_pack2).metadata.localizedPriceString;
            }
            // The ChineseOffer coin ids 2 to 6 take slots 20 to 24, and Easter_SKU_combo_pack
            // takes slot 25.
            if (products.WithStoreSpecificID(ChineseOffer_SKU_coinpack2).definition.id == ChineseOffer_SKU_coinpack2)
            {
               InAppPurchaseScript.localizedPriceValue[20] = products.WithStoreSpecificID(ChineseOffer_SKU_coinpack2).metadata.localizedPriceString;
            }
            if (products.WithStoreSpecificID(ChineseOffer_SKU_coinpack3).definition.id == ChineseOffer_SKU_coinpack3)
            {
               InAppPurchaseScript.localizedPriceValue[21] = products.WithStoreSpecificID(ChineseOffer_SKU_coinpack3).metadata.localizedPriceString;
            }
            if (products.WithStoreSpecificID(ChineseOffer_SKU_coinpack4).definition.id == ChineseOffer_SKU_coinpack4)
            {
               InAppPurchaseScript.localizedPriceValue[22] = products.WithStoreSpecificID(ChineseOffer_SKU_coinpack4).metadata.localizedPriceString;
            }
            if (products.WithStoreSpecificID(ChineseOffer_SKU_coinpack5).definition.id == ChineseOffer_SKU_coinpack5)
            {
               InAppPurchaseScript.localizedPriceValue[23] = products.WithStoreSpecificID(ChineseOffer_SKU_coinpack5).metadata.localizedPriceString;
            }
            if (products.WithStoreSpecificID(ChineseOffer_SKU_coinpack6).definition.id == ChineseOffer_SKU_coinpack6)
            {
               InAppPurchaseScript.localizedPriceValue[24] = products.WithStoreSpecificID(ChineseOffer_SKU_coinpack6).metadata.localizedPriceString;
            }
            if (products.WithStoreSpecificID(Easter_SKU_combo_pack).definition.id == Easter_SKU_combo_pack)
            {
               InAppPurchaseScript.localizedPriceValue[25] = products.WithStoreSpecificID(Easter_SKU_combo_pack).metadata.localizedPriceString;
            }

            // Offer prices go to the static arrays on IAPMenuUIElements instead of
            // localizedPriceValue, indexed 0 to 2 within each offer group.
            if (products.WithStoreSpecificID(NPU_Starter_Offer).definition.id == NPU_Starter_Offer)
            {
               IAPMenuUIElements.nonPayerOfferLocalizedPrices[0] = products.WithStoreSpecificID(NPU_Starter_Offer).metadata.localizedPriceString;
            }
            if (products.WithStoreSpecificID(NPU_FortNightly_Offer).definition.id == NPU_FortNightly_Offer)
            {
               IAPMenuUIElements.nonPayerOfferLocalizedPrices[1] = products.WithStoreSpecificID(NPU_FortNightly_Offer).metadata.localizedPriceString;
            }
            if (products.WithStoreSpecificID(NPU_Monthly_Offer).definition.id == NPU_Monthly_Offer)
            {
               IAPMenuUIElements.nonPayerOfferLocalizedPrices[2] = products.WithStoreSpecificID(NPU_Monthly_Offer).metadata.localizedPriceString;
            }
            if (products.WithStoreSpecificID(PU_FortNightly_Offer1).definition.id == PU_FortNightly_Offer1)
            {
               IAPMenuUIElements.payerFortnightlyOfferLocalizedPrices[0] = products.WithStoreSpecificID(PU_FortNightly_Offer1).metadata.localizedPriceString;
            }
            if (products.WithStoreSpecificID(PU_FortNightly_Offer2).definition.id == PU_FortNightly_Offer2)
            {
               IAPMenuUIElements.payerFortnightlyOfferLocalizedPrices[1] = products.WithStoreSpecificID(PU_FortNightly_Offer2).metadata.localizedPriceString;
            }
            if (products.WithStoreSpecificID(PU_FortNightly_Offer3).definition.id == PU_FortNightly_Offer3)
            {
               IAPMenuUIElements.payerFortnightlyOfferLocalizedPrices[2] = products.WithStoreSpecificID(PU_FortNightly_Offer3).metadata.localizedPriceString;
            }
            if (products.WithStoreSpecificID(PU_Monthly_Offer1).definition.id == PU_Monthly_Offer1)
            {
               IAPMenuUIElements.payerMonthlyOfferLocalizedPrices[0] = products.WithStoreSpecificID(PU_Monthly_Offer1).metadata.localizedPriceString;
            }
            if (products.WithStoreSpecificID(PU_Monthly_Offer2).definition.id == PU_Monthly_Offer2)
            {
               IAPMenuUIElements.payerMonthlyOfferLocalizedPrices[1] = products.WithStoreSpecificID(PU_Monthly_Offer2).metadata.localizedPriceString;
            }
            if (products.WithStoreSpecificID(PU_Monthly_Offer3).definition.id == PU_Monthly_Offer3)
            {
               IAPMenuUIElements.payerMonthlyOfferLocalizedPrices[2] = products.WithStoreSpecificID(PU_Monthly_Offer3).metadata.localizedPriceString;
            }

            // The currency code for the whole store is taken from coin pack 1, so that product has
            // to be found for this line to succeed.
            Global.IAPCurrencyCode = products.WithStoreSpecificID(SKU_coinpack1).metadata.isoCurrencyCode;
            // Screen labels are refreshed last, after every price slot above has been written.
            if (InAppPurchaseScript.instance)
            {
               InAppPurchaseScript.instance.LocalizePrices();
            }
         }
      }

      /// <summary>
      /// Does nothing before initialization. No result is returned: success arrives later at
      /// ProcessPurchase and failure at OnPurchaseFailed.
      /// </summary>
      public void BuyConsumable(string id)
      {
         if (IsInitialized()) m_StoreController.InitiatePurchase(id);
      }

      /// <summary>
      /// Maps a product id to the same reward calls as ProcessPurchase, but passes the id itself as
      /// the second argument instead of a receipt. Comparison ignores case and the first matching
      /// branch wins. An id that matches no branch does nothing. Every branch calls through
      /// InAppPurchaseScript.instance or MiniStoreScript.instance, so the matching one must exist.
      /// </summary>
      void BuyProductID(string productId)
      {
         if (String.Equals(productId, SKU_coinpack1, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(SKU_coinpack1, productId);
         }
         //send event to unity to indicate a sku related with coinpack2 been bought;
         //do whatever things related with things specified productId bought.
         else if (String.Equals(productId, SKU_coinpack2, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(SKU_coinpack2, productId);
         }
         //send event to unity to indicate a sku related with coinpack3 been bought;
         //do whatever things related with things specified productId bought.
         else if (String.Equals(productId, SKU_coinpack3, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(SKU_coinpack3, productId);
         }
         //send event to unity to indicate a sku related with coinpack4 been bought;
         //do whatever things related with things specified productId bought.
         else if (String.Equals(productId, SKU_coinpack4, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(SKU_coinpack4, productId);
         }
         //send event to unity to indicate a sku related with coinpack5 been bought;
         //do whatever things related with things specified productId bought.
         else if (String.Equals(productId, SKU_coinpack5, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(SKU_coinpack5, productId);
         }
         else if (String.Equals(productId, SKU_coinpack6, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(SKU_coinpack6, productId);
         }
         //send event to unity to indicate a sku related with gempack1 been bought;
         else if (String.Equals(productId, SKU_gempack1, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(SKU_gempack1, productId);
         }
         //send event to unity to indicate a sku related with gempack2 been bought;
         //do whatever things related with things specified productId bought.
         else if (String.Equals(productId, SKU_gempack2, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(SKU_gempack2, productId);
         }
         //send event to unity to indicate a sku related with gempack3 been bought;
         //do whatever things related with things specified productId bought.
         else if (String.Equals(productId, SKU_gempack3, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(SKU_gempack3, productId);
         }
         //send event to unity to indicate a sku related with gempack4 been bought;
         //do whatever things related with things specified productId bought.
         else if (String.Equals(productId, SKU_gempack4, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(SKU_gempack4, productId);
         }
         //send event to unity to indicate a sku related with gempack5 been bought;
         //do whatever things related with things specified productId bought.
         else if (String.Equals(productId, SKU_gempack5, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(SKU_gempack5, productId);
         }
         else if (String.Equals(productId, SKU_gempack6, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(SKU_gempack6, productId);
         }

         else if (String.Equals(productId, SKU_starter_coin_pack, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(SKU_starter_coin_pack, productId);
         }
         else if (String.Equals(productId, SKU_starter_gem_pack, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(SKU_starter_gem_pack, productId);
         }
         else if (String.Equals(productId, SKU_starter_coin_pack1, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(SKU_starter_coin_pack1, productId);
         }
         else if (String.Equals(productId, SKU_starter_gem_pack1, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(SKU_starter_gem_pack1, productId);
         }

         else if (String.Equals(productId, SKU_offer_coin_pack1, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(SKU_offer_coin_pack1, productId);
         }
         else if (String.Equals(productId, SKU_offer_coin_pack2, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(SKU_offer_coin_pack2, productId);
         }
         else if (String.Equals(productId, SKU_offer_gem_pack1, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(SKU_offer_gem_pack1, productId);
         }
         else if (String.Equals(productId, SKU_offer_gem_pack2, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(SKU_offer_gem_pack2, productId);
         }

         else if (String.Equals(productId, ChristmasOffer_SKU_coinpack2, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(ChristmasOffer_SKU_coinpack2, productId);
         }
         else if (String.Equals(productId, ChristmasOffer_SKU_coinpack3, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(ChristmasOffer_SKU_coinpack3, productId);
         }
         else if (String.Equals(productId, ChristmasOffer_SKU_coinpack4, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(ChristmasOffer_SKU_coinpack4, productId);
         }
         else if (String.Equals(productId, ChristmasOffer_SKU_coinpack5, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(ChristmasOffer_SKU_coinpack5, productId);
         }
         else if (String.Equals(productId, ChristmasOffer_SKU_gempack2, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(ChristmasOffer_SKU_gempack2, productId);
         }
         else if (String.Equals(productId, ChristmasOffer_SKU_gempack3, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(ChristmasOffer_SKU_gempack3, productId);
         }
         else if (String.Equals(productId, ChristmasOffer_SKU_gempack4, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(ChristmasOffer_SKU_gempack4, productId);
         }
         else if (String.Equals(productId, ChristmasOffer_SKU_gempack5, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(ChristmasOffer_SKU_gempack5, productId);
         }


         else if (String.Equals(productId, ChineseOffer_SKU_coinpack2, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(ChineseOffer_SKU_coinpack2, productId);
         }
         else if (String.Equals(productId, ChineseOffer_SKU_coinpack3, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(ChineseOffer_SKU_coinpack3, productId);
         }
         else if (String.Equals(productId, ChineseOffer_SKU_coinpack4, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(ChineseOffer_SKU_coinpack4, productId);
         }
         else if (String.Equals(productId, ChineseOffer_SKU_coinpack5, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(ChineseOffer_SKU_coinpack5, productId);
         }
         else if (String.Equals(productId, ChineseOffer_SKU_coinpack6, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(ChineseOffer_SKU_coinpack6, productId);
         }
         else if (String.Equals(productId, ChineseOffer_SKU_gempack2, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(ChineseOffer_SKU_gempack2, productId);
         }
         else if (String.Equals(productId, ChineseOffer_SKU_gempack3, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(ChineseOffer_SKU_gempack3, productId);
         }
         else if (String.Equals(productId, ChineseOffer_SKU_gempack4, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(ChineseOffer_SKU_gempack4, productId);
         }
         else if (String.Equals(productId, ChineseOffer_SKU_gempack5, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(ChineseOffer_SKU_gempack5, productId);
         }
         else if (String.Equals(productId, ChineseOffer_SKU_gempack6, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(ChineseOffer_SKU_gempack6, productId);
         }
         else if (String.Equals(productId, SKU_combo_pack, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(SKU_combo_pack, productId);
         }
         else if (String.Equals(productId, Easter_SKU_combo_pack, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(Easter_SKU_combo_pack, productId);
         }
         else if (String.Equals(productId, NPU_Starter_Offer, StringComparison.OrdinalIgnoreCase))
         {
            // Offer ids are granted through iAPMenuUIElements.PurchaseSuccess instead of
            // purchaseSucceededEvent.
            InAppPurchaseScript.instance.iAPMenuUIElements.PurchaseSuccess(NPU_Starter_Offer, productId);
         }
         else if (String.Equals(productId, NPU_FortNightly_Offer, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.iAPMenuUIElements.PurchaseSuccess(NPU_FortNightly_Offer, productId);
         }
         else if (String.Equals(productId, NPU_Monthly_Offer, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.iAPMenuUIElements.PurchaseSuccess(NPU_Monthly_Offer, productId);
         }
         else if (String.Equals(productId, PU_Monthly_Offer1, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.iAPMenuUIElements.PurchaseSuccess(PU_Monthly_Offer1, productId);
         }
         else if (String.Equals(productId, PU_Monthly_Offer2, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.iAPMenuUIElements.PurchaseSuccess(PU_Monthly_Offer2, productId);
         }
         else if (String.Equals(productId, PU_Monthly_Offer3, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.iAPMenuUIElements.PurchaseSuccess(PU_Monthly_Offer3, productId);
         }
         else if (String.Equals(productId, PU_FortNightly_Offer1, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.iAPMenuUIElements.PurchaseSuccess(PU_FortNightly_Offer1, productId);
         }
         else if (String.Equals(productId, PU_FortNightly_Offer2, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.iAPMenuUIElements.PurchaseSuccess(PU_FortNightly_Offer2, productId);
         }
         else if (String.Equals(productId, PU_FortNightly_Offer3, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.iAPMenuUIElements.PurchaseSuccess(PU_FortNightly_Offer3, productId);
         }
         else if (String.Equals(productId, Mini_Store_1, StringComparison.OrdinalIgnoreCase))
         {
            // The mini-store slots are matched against the Mini_Store fields set from server data.
            // ProcessPurchase instead reads the SKUs from the stored server JSON.
            MiniStoreScript.instance.PurchaseSuccess(0, productId);
         }
         else if (String.Equals(productId, Mini_Store_2, StringComparison.OrdinalIgnoreCase))
         {
            MiniStoreScript.instance.PurchaseSuccess(1, productId);
         }
      }

      //-----------------------------------------------------------------------------------------------------------------------------------------//
      //  
      // --- IStoreListener
      //
      public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
      {
         // Stores the controller in both static fields and keeps the extension provider, which
         // makes IsInitialized true. It then copies store prices at once, so the shop has
         // localized prices as soon as the store is ready.
         m_StoreController = controller;
         storeController = controller;
         m_StoreExtensionProvider = extensions;
         SetLocalizedPrices();
      }

      /// <summary>
      /// Nothing is recorded, so IsInitialized stays false. BuyConsumable ignores requests and
      /// SetLocalizedPrices does nothing until a later GetData event finds no controller and calls
      /// InitializePurchasing again.
      /// </summary>
      public void OnInitializeFailed(InitializationFailureReason error)
      {
      }

      /// <summary>
      /// Called by Unity IAP for each purchase it delivers, and by OnPurchaseComplete. It saves
      /// price and receipt details in static fields, grants the reward by SKU, records the spend
      /// and returns Complete.
      /// </summary>
      public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
      {         
         // Parsed only for the mini-store branches below, which compare against this JSON's
         // iapMSData SKUs instead of the Mini_Store fields.
         JSONNode jsonData = JSON.Parse(ServerIAPHandler.Instance.serverControlJSONData);

         // The purchased product's currency and price overwrite whatever SetLocalizedPrices
         // stored, so Global holds the values of the latest purchase.
         Global.IAPCurrencyCode = args.purchasedProduct.metadata.isoCurrencyCode;
         Global.IAPPrice = args.purchasedProduct.metadata.localizedPrice.ToString();

         // Both static SKU fields get the same id. OnPurchaseFailed also sets productSKU, so after
         // either path it holds the latest product seen here.
         InAppPurchaseScript.purchasedSKU = args.purchasedProduct.definition.id;
         InAppPurchaseScript.productSKU = args.purchasedProduct.definition.id;

         // The receipt is unwrapped in three layers, and each layer is parsed from a string field
         // of the one before. The outer receipt gives Store and Payload, the payload gives json
         // and signature, and that json gives orderId, productId and purchaseToken, the shape of a
         // Google Play receipt from Unity IAP.
         SetResponseReciept setResponse = JsonUtility.FromJson<SetResponseReciept>(args.purchasedProduct.receipt);         
         InAppPurchaseScript.storeName = setResponse.Store;

         SetResponsePayload setResponsePayLoad = JsonUtility.FromJson<SetResponsePayload>(setResponse.Payload);
         InAppPurchaseScript.originalJson = setResponsePayLoad.json;

         SetResponseJSON setResponseJSON = JsonUtility.FromJson<SetResponseJSON>(setResponsePayLoad.json);
         // The signature, order id, product id, token and raw payload are kept in
         // InAppPurchaseScript statics after this method returns.
         InAppPurchaseScript.signature = setResponsePayLoad.signature;       
         InAppPurchaseScript.transaction_id = setResponseJSON.orderId;
         InAppPurchaseScript.product_id = setResponseJSON.productId;
         InAppPurchaseScript.purchaseToken = setResponseJSON.purchaseToken;
         InAppPurchaseScript.payLoad = setResponse.Payload;

         // In this dispatch chain, ids are compared without regard to case and the first match
         // wins. If server data gives a coin or gem SKU the same id as a later constant, the
         // earlier branch here grants the reward. The receipt string, not the id, is passed as the
         // second argument, and InAppPurchaseScript.instance must exist.
         if (String.Equals(args.purchasedProduct.definition.id, SKU_coinpack1, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(SKU_coinpack1, args.purchasedProduct.receipt);
         }
         //	send event to unity to indicate a sku related with coinpack2 been bought;
         //	do whatever things related with things specified productId bought.
         else if (String.Equals(args.purchasedProduct.definition.id, SKU_coinpack2, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(SKU_coinpack2, args.purchasedProduct.receipt);
         }
         //	send event to unity to indicate a sku related with coinpack3 been bought;
         //	do whatever things related with things specified productId bought.
         else if (String.Equals(args.purchasedProduct.definition.id, SKU_coinpack3, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(SKU_coinpack3, args.purchasedProduct.receipt);
         }
         //	send event to unity to indicate a sku related with coinpack4 been bought;
         //	do whatever things related with things specified productId bought.
         else if (String.Equals(args.purchasedProduct.definition.id, SKU_coinpack4, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(SKU_coinpack4, args.purchasedProduct.receipt);
         }
         //	send event to unity to indicate a sku related with coinpack5 been bought;
         //	do whatever things related with things specified productId bought.
         else if (String.Equals(args.purchasedProduct.definition.id, SKU_coinpack5, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(SKU_coinpack5, args.purchasedProduct.receipt);
         }
         else if (String.Equals(args.purchasedProduct.definition.id, SKU_coinpack6, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(SKU_coinpack6, args.purchasedProduct.receipt);
         }
         //	send event to unity to indicate a sku related with gempack1 been bought;
         else if (String.Equals(args.purchasedProduct.definition.id, SKU_gempack1, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(SKU_gempack1, args.purchasedProduct.receipt);
         }
         //	send event to unity to indicate a sku related with gempack2 been bought;
         //	do whatever things related with things specified productId bought.
         else if (String.Equals(args.purchasedProduct.definition.id, SKU_gempack2, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(SKU_gempack2, args.purchasedProduct.receipt);
         }
         //	send event to unity to indicate a sku related with gempack3 been bought;
         //	do whatever things related with things specified productId bought.
         else if (String.Equals(args.purchasedProduct.definition.id, SKU_gempack3, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(SKU_gempack3, args.purchasedProduct.receipt);
         }
         //	send event to unity to indicate a sku related with gempack4 been bought;
         //	do whatever things related with things specified productId bought.
         else if (String.Equals(args.purchasedProduct.definition.id, SKU_gempack4, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(SKU_gempack4, args.purchasedProduct.receipt);
         }
         //	send event to unity to indicate a sku related with gempack5 been bought;
         //	do whatever things related with things specified productId bought.
         else if (String.Equals(args.purchasedProduct.definition.id, SKU_gempack5, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(SKU_gempack5, args.purchasedProduct.receipt);
         }
         else if (String.Equals(args.purchasedProduct.definition.id, SKU_gempack6, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(SKU_gempack6, args.purchasedProduct.receipt);
         }

         else if (String.Equals(args.purchasedProduct.definition.id, SKU_starter_coin_pack, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(SKU_starter_coin_pack, args.purchasedProduct.receipt);
         }
         else if (String.Equals(args.purchasedProduct.definition.id, SKU_starter_gem_pack, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(SKU_starter_gem_pack, args.purchasedProduct.receipt);
         }
         else if (String.Equals(args.purchasedProduct.definition.id, SKU_starter_coin_pack1, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(SKU_starter_coin_pack1, args.purchasedProduct.receipt);
         }
         else if (String.Equals(args.purchasedProduct.definition.id, SKU_starter_gem_pack1, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(SKU_starter_gem_pack1, args.purchasedProduct.receipt);
         }

         else if (String.Equals(args.purchasedProduct.definition.id, SKU_offer_coin_pack1, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(SKU_offer_coin_pack1, args.purchasedProduct.receipt);
         }
         else if (String.Equals(args.purchasedProduct.definition.id, SKU_offer_coin_pack2, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(SKU_offer_coin_pack2, args.purchasedProduct.receipt);
         }
         else if (String.Equals(args.purchasedProduct.definition.id, SKU_offer_gem_pack1, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(SKU_offer_gem_pack1, args.purchasedProduct.receipt);
         }
         else if (String.Equals(args.purchasedProduct.definition.id, SKU_offer_gem_pack2, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(SKU_offer_gem_pack2, args.purchasedProduct.receipt);
         }

         else if (String.Equals(args.purchasedProduct.definition.id, ChristmasOffer_SKU_coinpack2, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(ChristmasOffer_SKU_coinpack2, args.purchasedProduct.receipt);
         }
         else if (String.Equals(args.purchasedProduct.definition.id, ChristmasOffer_SKU_coinpack3, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(ChristmasOffer_SKU_coinpack3, args.purchasedProduct.receipt);
         }
         else if (String.Equals(args.purchasedProduct.definition.id, ChristmasOffer_SKU_coinpack4, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(ChristmasOffer_SKU_coinpack4, args.purchasedProduct.receipt);
         }
         else if (String.Equals(args.purchasedProduct.definition.id, ChristmasOffer_SKU_coinpack5, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(ChristmasOffer_SKU_coinpack5, args.purchasedProduct.receipt);
         }
         else if (String.Equals(args.purchasedProduct.definition.id, ChristmasOffer_SKU_gempack2, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(ChristmasOffer_SKU_gempack2, args.purchasedProduct.receipt);
         }
         else if (String.Equals(args.purchasedProduct.definition.id, ChristmasOffer_SKU_gempack3, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(ChristmasOffer_SKU_gempack3, args.purchasedProduct.receipt);
         }
         else if (String.Equals(args.purchasedProduct.definition.id, ChristmasOffer_SKU_gempack4, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(ChristmasOffer_SKU_gempack4, args.purchasedProduct.receipt);
         }
         else if (String.Equals(args.purchasedProduct.definition.id, ChristmasOffer_SKU_gempack5, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(ChristmasOffer_SKU_gempack5, args.purchasedProduct.receipt);
         }

         else if (String.Equals(args.purchasedProduct.definition.id, ChineseOffer_SKU_coinpack2, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(ChineseOffer_SKU_coinpack2, args.purchasedProduct.receipt);
         }
         else if (String.Equals(args.purchasedProduct.definition.id, ChineseOffer_SKU_coinpack3, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(ChineseOffer_SKU_coinpack3, args.purchasedProduct.receipt);
         }
         else if (String.Equals(args.purchasedProduct.definition.id, ChineseOffer_SKU_coinpack4, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(ChineseOffer_SKU_coinpack4, args.purchasedProduct.receipt);
         }
         else if (String.Equals(args.purchasedProduct.definition.id, ChineseOffer_SKU_coinpack5, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(ChineseOffer_SKU_coinpack5, args.purchasedProduct.receipt);
         }
         else if (String.Equals(args.purchasedProduct.definition.id, ChineseOffer_SKU_coinpack6, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(ChineseOffer_SKU_coinpack6, args.purchasedProduct.receipt);
         }
         else if (String.Equals(args.purchasedProduct.definition.id, ChineseOffer_SKU_gempack2, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(ChineseOffer_SKU_gempack2, args.purchasedProduct.receipt);
         }
         else if (String.Equals(args.purchasedProduct.definition.id, ChineseOffer_SKU_gempack3, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(ChineseOffer_SKU_gempack3, args.purchasedProduct.receipt);
         }
         else if (String.Equals(args.purchasedProduct.definition.id, ChineseOffer_SKU_gempack4, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(ChineseOffer_SKU_gempack4, args.purchasedProduct.receipt);
         }
         else if (String.Equals(args.purchasedProduct.definition.id, ChineseOffer_SKU_gempack5, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(ChineseOffer_SKU_gempack5, args.purchasedProduct.receipt);
         }
         else if (String.Equals(args.purchasedProduct.definition.id, ChineseOffer_SKU_gempack6, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(ChineseOffer_SKU_gempack6, args.purchasedProduct.receipt);
         }
         else if (String.Equals(args.purchasedProduct.definition.id, SKU_combo_pack, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(SKU_combo_pack, args.purchasedProduct.receipt);
         }
         else if (String.Equals(args.purchasedProduct.definition.id, Easter_SKU_combo_pack, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.purchaseSucceededEvent(Easter_SKU_combo_pack, args.purchasedProduct.receipt);
         }
         else if (String.Equals(args.purchasedProduct.definition.id, NPU_Starter_Offer, StringComparison.OrdinalIgnoreCase))
         {
            // Offer purchases go to iAPMenuUIElements.PurchaseSuccess together with the receipt.
            InAppPurchaseScript.instance.iAPMenuUIElements.PurchaseSuccess(NPU_Starter_Offer, args.purchasedProduct.receipt);
         }
         else if (String.Equals(args.purchasedProduct.definition.id, NPU_FortNightly_Offer, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.iAPMenuUIElements.PurchaseSuccess(NPU_FortNightly_Offer, args.purchasedProduct.receipt);
         }
         else if (String.Equals(args.purchasedProduct.definition.id, NPU_Monthly_Offer, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.iAPMenuUIElements.PurchaseSuccess(NPU_Monthly_Offer, args.purchasedProduct.receipt);
         }
         else if (String.Equals(args.purchasedProduct.definition.id, PU_Monthly_Offer1, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.iAPMenuUIElements.PurchaseSuccess(PU_Monthly_Offer1, args.purchasedProduct.receipt);
         }
         else if (String.Equals(args.purchasedProduct.definition.id, PU_Monthly_Offer2, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.iAPMenuUIElements.PurchaseSuccess(PU_Monthly_Offer2, args.purchasedProduct.receipt);
         }
         else if (String.Equals(args.purchasedProduct.definition.id, PU_Monthly_Offer3, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.iAPMenuUIElements.PurchaseSuccess(PU_Monthly_Offer3, args.purchasedProduct.receipt);
         }
         else if (String.Equals(args.purchasedProduct.definition.id, PU_FortNightly_Offer1, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.iAPMenuUIElements.PurchaseSuccess(PU_FortNightly_Offer1, args.purchasedProduct.receipt);
         }
         else if (String.Equals(args.purchasedProduct.definition.id, PU_FortNightly_Offer2, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.iAPMenuUIElements.PurchaseSuccess(PU_FortNightly_Offer2, args.purchasedProduct.receipt);
         }
         else if (String.Equals(args.purchasedProduct.definition.id, PU_FortNightly_Offer3, StringComparison.OrdinalIgnoreCase))
         {
            InAppPurchaseScript.instance.iAPMenuUIElements.PurchaseSuccess(PU_FortNightly_Offer3, args.purchasedProduct.receipt);
         }
         else if (String.Equals(args.purchasedProduct.definition.id, jsonData["iapMSData"][0]["skuName"].Value, StringComparison.OrdinalIgnoreCase))
         {
            MiniStoreScript.instance.PurchaseSuccess(0, args.purchasedProduct.definition.id);
         }
         else if (String.Equals(args.purchasedProduct.definition.id, jsonData["iapMSData"][1]["skuName"].Value, StringComparison.OrdinalIgnoreCase))
         {
            MiniStoreScript.instance.PurchaseSuccess(1, args.purchasedProduct.definition.id);
         }
         else
         {
            // Any id not matched above is looked up in the offer stack. The loop does not stop at
            // the first match, so every element with the purchased skuName gets PurchaseSuccess
            // with its own index. An id found nowhere grants nothing, but it is still recorded
            // below.
            List<OfferStackElement> offerData = InAppPurchaseScript.instance.iAPMenuUIElements.offerStackElementData;
            for (int i = 0; i < offerData.Count; i++)
            {
               if (string.Equals(args.purchasedProduct.definition.id, offerData[i].skuName, StringComparison.OrdinalIgnoreCase))
               {
                  InAppPurchaseScript.instance.iAPMenuUIElements.PurchaseSuccess(i, args.purchasedProduct.receipt, offerData[i]);
               }
            }
         }

         // The recorded price is the USD figure from ServerIAPHandler.originalPriceInUsd, not the
         // store price. An id missing from that map is recorded as 0.
         float price = 0;
         if (ServerIAPHandler.Instance.originalPriceInUsd.ContainsKey(args.purchasedProduct.definition.id))
            price = ServerIAPHandler.Instance.originalPriceInUsd[args.purchasedProduct.definition.id];

         // Read, modify, write: the getter returns a new copy, the entry is appended with the
         // server time as a string, and assigning it back saves it to PlayerPrefs. Without the
         // assignment, the entry would be lost.
         IapData iapData = IapData;
         iapData.purchaseDataList.Add(new IapData.PurchaseData()
         {
            purchaseTime = SessionHandler.instance.CurrentTimeFromServer.ToString(),
            priceInUsd = price
         });
         IapData = iapData;
         // The running USD total grows by the same price. For example, 10 spent before plus 4.99
         // now gives about 14.99 as a float.
         Global.totalUsdSpentOnIap += price;

         // PropertiesManager gets the new total before PBManager saves, so the saved properties
         // include this purchase.
         TopicsAndProperties.PropertiesManager.GetInstance().SetPlayerTotalRevenue(Global.totalUsdSpentOnIap);

         Miveria.PBManager.instance.SavePropertiesData();
         // Complete tells Unity IAP the consumable is finished, so the store does not deliver this
         // transaction again. The reward calls above have already run by this point.
         return PurchaseProcessingResult.Complete;
      }

      /// <summary>
      /// Keeps the failed product's id in productSKU and reports the failure reason's enum name,
      /// with a code of 0, to InAppPurchaseScript.instance, which must exist.
      /// </summary>
      public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
      {
         InAppPurchaseScript.productSKU = product.definition.id;
         InAppPurchaseScript.instance.purchaseFailedEvent(0, failureReason.ToString());
      }
   }
}
