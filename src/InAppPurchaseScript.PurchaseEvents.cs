/*
 * Picks the store product and the coin and gem amounts to report when a player taps a coin or gem
 * slot in the shop, then starts the store purchase. A tap on a gem slot enters through
 * PurchaseGemItem, which plays the tap sound, checks the connection, records the operation start
 * time, shows the loading screen and starts the gem coroutine. Each coroutine waits for the tap
 * sound to stop, works out the payer index and the current Christmas offer day, and then checks
 * the slot's cases in order: starter or offer pack, no event, flash sale, regular offer, plain
 * pack. The chosen SKU goes into the shared productSKU and tapItemSKU fields and the amounts into
 * Global.sKUGCValue and Global.sKUPCValue. Analytics events are sent before
 * Purchaser.instance.BuyConsumable, and any exception sends a failed-transaction event instead.
 */
using CompleteProject;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public partial class InAppPurchaseScript : MonoBehaviour
{
    /// <summary>
    /// Event trigger when coin item is selected
    /// </summary>
    /// <param name="index"></param>
    private IEnumerator CoinItemPurchaseEventTriggered(int index)
    {
        // Initialization is started here but not awaited; only the sound wait below separates it
        // from the purchase call.
        if (!Global.isTPInitialized)
        {
            // This method only reads Global.isTPInitialized and never sets it, so every coin tap
            // made while the flag is false logs this error and calls Initialize again.
            Debug.LogError("init tp iap coin");
            // Nothing is returned or checked here. The selection and purchase below run the same
            // way after this call.
            DravaRio.DravaRioSDK.Instance.Initialize();
        }

        // Wait for the tap sound to finish before the store purchase starts. Everything after this
        // runs a frame or more later than the tap, so offer state is read at that later moment.
        yield return new WaitUntil(() => !SoundManager.instance.sfxSource.isPlaying);

        // Any exception during product selection, such as an offer day or pack index outside its
        // array, skips BuyConsumable and logs a failed transaction instead.
        try
        {
            // The offer tables index payerType with 0 for paying players and 1 for non-payers.
            int payer = 0;
            // Any payer type other than NonPayer keeps index 0, so every value that is not
            // NonPayer reads the paying-player entries of the offer tables.
            if (typeOfPayer.Equals(TypeOfPayer.NonPayer))
            {
                payer = 1;
            }
            // A value of -1 means no offer day is running. Any other value is used directly as an
            // index into offerDay, so it must be within that array.
            int christmas = ChristmasOffer.instance.GetOfferDay();
            // -1 stands for no Chinese New Year offer day, the same convention GetOfferDay uses
            // for christmas. Every Chinese branch below compares against this local value.
            int chinese = -1;
            // An index outside 0..6 matches no case. productSKU and the Global amounts then keep
            // the values from the previous tap.
            switch (index)
            {
                // Slot 0 never looks at the payer type, the offer days or PitchSystem. It always
                // sells the first plain pack, and sKUPCValue is written as "0" even if table entry
                // 0 holds gems.
                case 0:
                    productSKU = SKU_coinpack1;
                    Global.sKUGCValue = purchaseValueForCoinPack[0].coins.ToString();
                    Global.sKUPCValue = "0";
                    break;
                // Only non-payers can get a sale in coin slot 1, because both offer tests below
                // require NonPayer. Payers always reach the final else and buy the plain second
                // pack. The Christmas test comes first, so a Christmas day of 10 or more takes
                // this slot before the Chinese test is reached.
                case 1:

                    // Flash sales start from offer day 10 in this branch and apply only to
                    // non-payers. Other days and payers fall through to the plain pack.
                    if (christmas >= 10 && typeOfPayer.Equals(TypeOfPayer.NonPayer))
                    {
                        //Christmas Offer Flash Sale
                        if (PackRequested.christmasOffer_coinpack2.Equals(ChristmasOffer.instance.offerDay[christmas].payerType[payer].offerPackInStoreOnly[0]))
                        {
                            // offerPercent is a field of the class, not a local, so the percent
                            // read here is still held after this tap ends and until another sale
                            // branch overwrites it.
                            offerPercent = ChristmasOffer.instance.offerDay[christmas].payerType[payer].storeOnlyOfferPercent[0];
                            // Bonus is a percentage of the base amount. With integer values, 1000
                            // coins at 25 gives 250, so 1250 is reported. Division truncates, so
                            // 333 at 10 gives 33.
                            var offerCoin = (purchaseValueForCoinPack[1].coins * offerPercent) / 100;
                            // Gems get the same percent bonus. A pack whose table entry has 0 gems
                            // still reports 0 here, the same as the plain pack's forced "0".
                            var offerGem = (purchaseValueForCoinPack[1].gems * offerPercent) / 100;
                            Global.sKUGCValue = ((purchaseValueForCoinPack[1].coins) + (offerCoin)).ToString();
                            Global.sKUPCValue = ((purchaseValueForCoinPack[1].gems) + (offerGem)).ToString();
                        }
                        else
                        {
                            // Reached on a non-payer flash-sale day when the day's first
                            // store-only entry names some other pack. The plain second pack and
                            // its base coins are sold.
                            productSKU = SKU_coinpack2;
                            Global.sKUGCValue = purchaseValueForCoinPack[1].coins.ToString();
                            Global.sKUPCValue = "0";
                        }
                    }
                    else if (chinese >= 3 && typeOfPayer.Equals(TypeOfPayer.NonPayer))
                    {

                        //Chinese Offer Flash Sale

                        if (PackRequested.chineseOffer_coinPack2.Equals(ChineseNewYearEvent.instance.offerDay[chinese].payerType[payer].offerPackInStoreOnly[0]))
                        {
                            // The Chinese sale reads store-only position 0, the same position the
                            // Christmas test above uses, but from the ChineseNewYearEvent tables.
                            offerPercent = ChineseNewYearEvent.instance.offerDay[chinese].payerType[payer].storeOnlyOfferPercent[0];
                            var offerCoin = (purchaseValueForCoinPack[1].coins * offerPercent) / 100;
                            var offerGem = (purchaseValueForCoinPack[1].gems * offerPercent) / 100;

                            // Unlike the plain pack, the sale SKU reports both the boosted coins
                            // and the boosted gems.
                            productSKU = ChineseOffer_SKU_coinpack2;
                            Global.sKUGCValue = ((purchaseValueForCoinPack[1].coins) + (offerCoin)).ToString();
                            Global.sKUPCValue = ((purchaseValueForCoinPack[1].gems) + (offerGem)).ToString();
                        }
                        else
                        {
                            // Reached when the Chinese day's first store-only entry is a different
                            // pack.
                            productSKU = SKU_coinpack2;
                            Global.sKUGCValue = purchaseValueForCoinPack[1].coins.ToString();
                            Global.sKUPCValue = "0";
                        }
                    }
                    else
                    {
                        // Covers payers on any day and non-payers on days below 10 with no Chinese
                        // day. For example, a non-payer with christmas 5 fails the first test
                        // because 5 is below 10, fails the Chinese test because chinese is -1, and
                        // lands here.
                        productSKU = SKU_coinpack2;
                        Global.sKUGCValue = purchaseValueForCoinPack[1].coins.ToString();
                        Global.sKUPCValue = "0";
                    }
                    break;
                // The tests run in a fixed order: the starter pack first, then the no-event case,
                // then payers, and non-payers last. The first test that matches decides the SKU,
                // so the starter pack overrides any holiday sale in this slot.
                case 2:
                    // The starter coin pack replaces slot 2 only while the starter timer is still
                    // running. Once it ends, slots 3 and 4 switch to the offer packs instead.
                    if (PitchSystem.IsOfferAvailable && PitchSystem.IsStarterPackTimerEnded == false)
                    {
                        // Only the SKU changes for the starter pack. sKUPCValue is still forced to
                        // "0".
                        productSKU = SKU_starter_coin_pack1;
                        // Starter and offer packs take their amounts from table entries 7, 8 and
                        // 9, not from the slot index.
                        Global.sKUGCValue = purchaseValueForCoinPack[7].coins.ToString();
                        Global.sKUPCValue = "0";
                    }
                    else if (christmas == -1 && chinese == -1)
                    {
                        // With no offer day running, payer type does not matter and the plain
                        // third pack is sold.
                        productSKU = SKU_coinpack3;
                        Global.sKUGCValue = purchaseValueForCoinPack[2].coins.ToString();
                        Global.sKUPCValue = "0";
                    }
                    else if (!typeOfPayer.Equals(TypeOfPayer.NonPayer))
                    {
                        // For payers, the Christmas store-only sale in slot 3 begins from day 17,
                        // later than the day-10 threshold used by other slots.
                        if (christmas >= 17)    //Christmas Flash Sale
                        {
                            // Each slot checks its own fixed position in offerPackInStoreOnly or
                            // offerPack. The pack configured for that day must match exactly, or
                            // the plain SKU is sold.
                            if (PackRequested.christmasOffer_coinpack3.Equals(ChristmasOffer.instance.offerDay[christmas].payerType[payer].offerPackInStoreOnly[2]))
                            {
                                // Store-only position 2 supplies both the pack match and its
                                // percent. For example, with coins 2000, gems 0 and a percent of
                                // 30, the bonus is 600 coins, so "2600" and "0" are reported.
                                offerPercent = ChristmasOffer.instance.offerDay[christmas].payerType[payer].storeOnlyOfferPercent[2];
                                var offerCoin = (purchaseValueForCoinPack[2].coins * offerPercent) / 100;
                                var offerGem = (purchaseValueForCoinPack[2].gems * offerPercent) / 100;

                                productSKU = ChristmasOffer_SKU_coinpack3;
                                Global.sKUGCValue = ((purchaseValueForCoinPack[2].coins) + (offerCoin)).ToString();
                                Global.sKUPCValue = ((purchaseValueForCoinPack[2].gems) + (offerGem)).ToString();
                            }
                            else
                            {
                                // Reached on a payer day of 17 or more when store-only position 2
                                // names a different pack.
                                productSKU = SKU_coinpack3;
                                Global.sKUGCValue = purchaseValueForCoinPack[2].coins.ToString();
                                Global.sKUPCValue = "0";
                            }
                        }
                        else
                        {
                            // Payers on Christmas days 0 to 16 get the plain pack. For example, a
                            // payer with christmas 12 passes the payer test but fails 12 >= 17 and
                            // lands here.
                            productSKU = SKU_coinpack3;
                            Global.sKUGCValue = purchaseValueForCoinPack[2].coins.ToString();
                            Global.sKUPCValue = "0";
                        }
                    }
                    else
                    {
                        //Christmas Offer
                        if (christmas != -1 && PackRequested.christmasOffer_coinpack3.Equals(ChristmasOffer.instance.offerDay[christmas].payerType[payer].offerPack[0]))
                        {
                            // Non-payers use the regular offerPack list at position 0 here, not
                            // the store-only list, and any Christmas day counts, not only day 10
                            // and later. The christmas != -1 test before && short-circuits, so
                            // offerDay is never indexed with -1.
                            offerPercent = ChristmasOffer.instance.offerDay[christmas].payerType[payer].offerPercent[0];
                            var offerCoin = (purchaseValueForCoinPack[2].coins * offerPercent) / 100;
                            var offerGem = (purchaseValueForCoinPack[2].gems * offerPercent) / 100;

                            productSKU = ChristmasOffer_SKU_coinpack3;
                            Global.sKUGCValue = ((purchaseValueForCoinPack[2].coins) + (offerCoin)).ToString();
                            Global.sKUPCValue = ((purchaseValueForCoinPack[2].gems) + (offerGem)).ToString();
                        }
                        //Chinese offer
                        else if (chinese != -1 && PackRequested.chineseOffer_coinPack3.Equals(ChineseNewYearEvent.instance.offerDay[chinese].payerType[payer].offerPackInStoreOnly[0]))
                        {
                            // Reached only when the Christmas test above failed, so a matching
                            // Christmas offer always wins over the Chinese one for non-payers in
                            // this slot.
                            offerPercent = ChineseNewYearEvent.instance.offerDay[chinese].payerType[payer].offerPercent[0];
                            var offerCoin = (purchaseValueForCoinPack[2].coins * offerPercent) / 100;
                            var offerGem = (purchaseValueForCoinPack[2].gems * offerPercent) / 100;

                            productSKU = ChineseOffer_SKU_coinpack3;
                            Global.sKUGCValue = ((purchaseValueForCoinPack[2].coins) + (offerCoin)).ToString();
                            Global.sKUPCValue = ((purchaseValueForCoinPack[2].gems) + (offerGem)).ToString();
                        }
                        else
                        {
                            // Non-payers whose offer day names neither holiday pack get the plain
                            // third pack with its base coins.
                            productSKU = SKU_coinpack3;
                            Global.sKUGCValue = purchaseValueForCoinPack[2].coins.ToString();
                            Global.sKUPCValue = "0";
                        }
                    }
                    break;
                // This slot mirrors slot 2. The offer pack is sold once the starter timer has
                // ended, and the holiday sales here are open to payers only.
                case 3:

                    // Runs only after the starter timer has ended, the opposite condition to slot
                    // 2.
                    if (PitchSystem.IsOfferAvailable && PitchSystem.IsStarterPackTimerEnded)
                    {
                        // Offer pack 1 reads entry 8 of the coin table and offer pack 2 reads
                        // entry 9, so the table needs at least ten entries for the slots that sell
                        // them.
                        productSKU = SKU_offer_coin_pack1;
                        Global.sKUGCValue = purchaseValueForCoinPack[8].coins.ToString();
                        Global.sKUPCValue = "0";
                    }
                    else if (christmas == -1 && chinese == -1)
                    {
                        // With no event running, payer type does not matter and the plain fourth
                        // pack is sold.
                        productSKU = SKU_coinpack4;
                        Global.sKUGCValue = purchaseValueForCoinPack[3].coins.ToString();
                        Global.sKUPCValue = "0";
                    }
                    else if (christmas >= 10 && !typeOfPayer.Equals(TypeOfPayer.NonPayer))     //Christmas Flash Sale
                    {
                        // Payers from Christmas day 10 onward match against store-only position 0.
                        // A non-payer on Christmas day 12 fails this test and the Chinese test,
                        // and reaches the plain pack in the final else.
                        if (PackRequested.christmasOffer_coinpack4.Equals(ChristmasOffer.instance.offerDay[christmas].payerType[payer].offerPackInStoreOnly[0]))
                        {
                            offerPercent = ChristmasOffer.instance.offerDay[christmas].payerType[payer].storeOnlyOfferPercent[0];
                            var offerCoin = (purchaseValueForCoinPack[3].coins * offerPercent) / 100;
                            var offerGem = (purchaseValueForCoinPack[3].gems * offerPercent) / 100;

                            // The Christmas SKU is sold only on an exact match of the day's
                            // store-only entry; the bonus uses the same truncating percent math as
                            // the other sale branches.
                            productSKU = ChristmasOffer_SKU_coinpack4;
                            Global.sKUGCValue = ((purchaseValueForCoinPack[3].coins) + (offerCoin)).ToString();
                            Global.sKUPCValue = ((purchaseValueForCoinPack[3].gems) + (offerGem)).ToString();
                        }
                        else
                        {
                            // Reached by payers on day 10 or later when store-only position 0
                            // names a different pack.
                            productSKU = SKU_coinpack4;
                            Global.sKUGCValue = purchaseValueForCoinPack[3].coins.ToString();
                            Global.sKUPCValue = "0";
                        }
                    }
                    else if (chinese >= 3 && !typeOfPayer.Equals(TypeOfPayer.NonPayer))   //Chinese Offer Flash Sale
                    {
                        // The Chinese flash sale for this slot checks store-only position 2 and
                        // reads its percent from the same position.
                        if (PackRequested.chineseOffer_coinPack4.Equals(ChineseNewYearEvent.instance.offerDay[chinese].payerType[payer].offerPackInStoreOnly[2]))
                        {
                            offerPercent = ChineseNewYearEvent.instance.offerDay[chinese].payerType[payer].storeOnlyOfferPercent[2];
                            var offerCoin = (purchaseValueForCoinPack[3].coins * offerPercent) / 100;
                            var offerGem = (purchaseValueForCoinPack[3].gems * offerPercent) / 100;

                            productSKU = ChineseOffer_SKU_coinpack4;
                            Global.sKUGCValue = ((purchaseValueForCoinPack[3].coins) + (offerCoin)).ToString();
                            Global.sKUPCValue = ((purchaseValueForCoinPack[3].gems) + (offerGem)).ToString();
                        }
                        else
                        {
                            // Reached when the Chinese day's store-only position 2 names another
                            // pack.
                            productSKU = SKU_coinpack4;
                            Global.sKUGCValue = purchaseValueForCoinPack[3].coins.ToString();
                            Global.sKUPCValue = "0";
                        }
                    }
                    else
                    {
                        // Non-payers always end here unless the offer pack applied, since both
                        // sale tests above require a paying player.
                        productSKU = SKU_coinpack4;
                        Global.sKUGCValue = purchaseValueForCoinPack[3].coins.ToString();
                        Global.sKUPCValue = "0";
                    }
                    break;
                // There is no separate no-event test in this slot. With christmas and chinese both
                // -1, every test below fails and the final else sells the plain fifth pack.
                case 4:
                    if (PitchSystem.IsOfferAvailable && PitchSystem.IsStarterPackTimerEnded)
                    {
                        // Reads entry 9 of the coin table, the highest index used in this file.
                        productSKU = SKU_offer_coin_pack2;
                        Global.sKUGCValue = purchaseValueForCoinPack[9].coins.ToString();
                        Global.sKUPCValue = "0";
                    }
                    else if (christmas != -1 && !typeOfPayer.Equals(TypeOfPayer.NonPayer))
                    {
                        //Christmas Offer
                        if (PackRequested.christmasOffer_coinpack5.Equals(ChristmasOffer.instance.offerDay[christmas].payerType[payer].offerPack[0]))
                        {
                            // This is the payers' regular Christmas offer, using offerPack
                            // position 0. Non-payers check the same position in slot 2, but each
                            // reads its own payerType entry, so the two never compete.
                            offerPercent = ChristmasOffer.instance.offerDay[christmas].payerType[payer].offerPercent[0];
                            var offerCoin = (purchaseValueForCoinPack[4].coins * offerPercent) / 100;
                            var offerGem = (purchaseValueForCoinPack[4].gems * offerPercent) / 100;

                            // The Christmas fifth-pack SKU reports the base amounts from table
                            // entry 4 plus their percent bonus.
                            productSKU = ChristmasOffer_SKU_coinpack5;
                            Global.sKUGCValue = ((purchaseValueForCoinPack[4].coins) + (offerCoin)).ToString();
                            Global.sKUPCValue = ((purchaseValueForCoinPack[4].gems) + (offerGem)).ToString();
                        }
                        else
                        {
                            // Reached by payers on a Christmas day whose offerPack position 0
                            // names another pack.
                            productSKU = SKU_coinpack5;
                            Global.sKUGCValue = purchaseValueForCoinPack[4].coins.ToString();
                            Global.sKUPCValue = "0";
                        }
                    }
                    else if (chinese != -1)
                    {
                        // This test does not check payer type, so any player reaches it when the
                        // payer Christmas branch above was not taken and a Chinese day is set.
                        if (PackRequested.chineseOffer_coinPack5.Equals(ChineseNewYearEvent.instance.offerDay[chinese].payerType[payer].offerPack[0]))
                        {
                            offerPercent = ChineseNewYearEvent.instance.offerDay[chinese].payerType[payer].offerPercent[0];
                            var offerCoin = (purchaseValueForCoinPack[4].coins * offerPercent) / 100;
                            var offerGem = (purchaseValueForCoinPack[4].gems * offerPercent) / 100;

                            productSKU = ChineseOffer_SKU_coinpack5;
                            Global.sKUGCValue = ((purchaseValueForCoinPack[4].coins) + (offerCoin)).ToString();
                            Global.sKUPCValue = ((purchaseValueForCoinPack[4].gems) + (offerGem)).ToString();
                        }
                        else
                        {
                            // Reached when the Chinese day's offerPack position 0 names another
                            // pack.
                            productSKU = SKU_coinpack5;
                            Global.sKUGCValue = purchaseValueForCoinPack[4].coins.ToString();
                            Global.sKUPCValue = "0";
                        }
                    }
                    else
                    {
                        // Non-payers on a Christmas day with no Chinese day land here, because the
                        // Christmas test above is for payers only.
                        productSKU = SKU_coinpack5;
                        Global.sKUGCValue = purchaseValueForCoinPack[4].coins.ToString();
                        Global.sKUPCValue = "0";
                    }
                    break;
                // The combo slot never consults the Christmas day. Only the Chinese day value
                // chooses between the plain combo and the Easter sale.
                case 5:

                    // Slot 5 is the combo pack. With no event running it reports coins only.
                    if (chinese == -1)
                    {
                        // The combo pack reports only the coins from table entry 5; sKUPCValue is
                        // set to "0" even though the sale branch below does add gems.
                        productSKU = SKU_combo_pack;
                        Global.sKUGCValue = purchaseValueForCoinPack[5].coins.ToString();
                        Global.sKUPCValue = "0";
                    }
                    else if (chinese != -1 && !typeOfPayer.Equals(TypeOfPayer.NonPayer) && chinese >= 7)
                    {
                        //Easter Offer
                        if (PackRequested.easterOffer_comboPack.Equals(ChineseNewYearEvent.instance.offerDay[chinese].payerType[payer].offerPackInStoreOnly[3]))
                        {
                            // The Easter sale reads the ChineseNewYearEvent tables at store-only
                            // position 3, and is open only to payers from day 7 onward.
                            offerPercent = ChineseNewYearEvent.instance.offerDay[chinese].payerType[payer].storeOnlyOfferPercent[3];
                            var offerCoin = (purchaseValueForCoinPack[5].coins * offerPercent) / 100;
                            var offerGem = (purchaseValueForCoinPack[5].gems * offerPercent) / 100;
                            // Both amounts come from coin table entry 5 with the same truncating
                            // percent bonus.
                            productSKU = Easter_SKU_combo_pack;
                            Global.sKUGCValue = ((purchaseValueForCoinPack[5].coins) + (offerCoin)).ToString();
                            Global.sKUPCValue = ((purchaseValueForCoinPack[5].gems) + (offerGem)).ToString();
                        }
                        else
                        {
                            // Reached by payers on day 7 or later when store-only position 3 names
                            // a different pack.
                            productSKU = SKU_combo_pack;
                            Global.sKUGCValue = purchaseValueForCoinPack[5].coins.ToString();
                            Global.sKUPCValue = "0";
                        }
                    }
                    else
                    {
                        productSKU = SKU_combo_pack;
                        Global.sKUGCValue = purchaseValueForCoinPack[5].coins.ToString();
                    }
                    break;

                // Gem slot 6 follows the same pattern, so a Christmas day alone never changes
                // either slot 6.
                case 6:

                    // Slot 6 has no Christmas handling; only the Chinese New Year sale can change
                    // it.
                    if (chinese == -1)
                    {
                        productSKU = SKU_coinpack6;
                        Global.sKUGCValue = purchaseValueForCoinPack[6].coins.ToString();
                        Global.sKUPCValue = "0";
                    }
                    else if (chinese != -1 && !typeOfPayer.Equals(TypeOfPayer.NonPayer))//For chinese new year - flashsale
                    {
                        // The coin slot 6 flash sale for payers checks store-only position 0, with
                        // no minimum day beyond chinese being set.
                        if (PackRequested.chineseOffer_coinPack6.Equals(ChineseNewYearEvent.instance.offerDay[chinese].payerType[payer].offerPackInStoreOnly[0]))
                        {
                            offerPercent = ChineseNewYearEvent.instance.offerDay[chinese].payerType[payer].storeOnlyOfferPercent[0];
                            var offerCoin = (purchaseValueForCoinPack[6].coins * offerPercent) / 100;
                            var offerGem = (purchaseValueForCoinPack[6].gems * offerPercent) / 100;

                            productSKU = ChineseOffer_SKU_coinpack6;
                            Global.sKUGCValue = ((purchaseValueForCoinPack[6].coins) + (offerCoin)).ToString();
                            Global.sKUPCValue = ((purchaseValueForCoinPack[6].gems) + (offerGem)).ToString();
                        }
                        else
                        {
                            // Reached when the Chinese day's store-only position 0 names another
                            // pack.
                            productSKU = SKU_coinpack6;
                            Global.sKUGCValue = purchaseValueForCoinPack[6].coins.ToString();
                            Global.sKUPCValue = "0";
                        }
                    }
                    else
                    {
                        // Non-payers on a Chinese day land here, because the sale test above
                        // requires a paying player.
                        productSKU = SKU_coinpack6;
                        Global.sKUGCValue = purchaseValueForCoinPack[6].coins.ToString();
                        Global.sKUPCValue = "0";
                    }

                    break;
            }
            // Record the final SKU for the tapped item before analytics and the purchase call, so
            // both refer to the same product.
            tapItemSKU = productSKU;

            // Both events are sent before BuyConsumable, so they are logged even if the store
            // purchase later fails.
            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.iap_gp_transaction_initated);
            // These two events run only if the switch finished without throwing. An exception in
            // the selection skips them, so only the failed event is sent.
            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.store_iap_cta_tapped);

            // -- For Offline start pack offer
            if (PitchSystem.IsOfferAvailable)
            {
                // The flag is rewritten on every tap, so it shows only whether
                // PitchSystem.IsOfferAvailable was true when the latest purchase started, not when
                // the slot was first shown.
                iAPClickedWhenOfferAvailable = true;
            }
            else
            {
                iAPClickedWhenOfferAvailable = false;
            }

            // Starts the store purchase for the SKU chosen above. The amounts in Global.sKUGCValue
            // and sKUPCValue must already be set by this point.
            Purchaser.instance.BuyConsumable(productSKU);
        }
        catch (Exception e)
        {
            // Only the message is logged; the stack trace is dropped.
            Debug.Log("There's an error while purchasing the item :" + e.Message);
            // If BuyConsumable itself throws, the initiated and tapped events have already been
            // sent, so the log holds both them and this failed event. A failure during selection
            // sends only this one.
            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.iap_gp_transaction_failed);
        }
    }

    #region OnClick Functions
    /// <summary>
    /// Entry point for gem slot taps. The tap sound plays first, and the coroutine waits for it to
    /// end.
    /// </summary>
    public void PurchaseGemItem(int itemIndex)              /* For Gem*/
    {
        // The sound starts before the connection check, so the tap is heard even when offline. The
        // coroutine later waits on this same sfxSource to finish.
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        // Without a connection, show the popup and leave before any purchase state is changed.
        if (!MenuSystem.CheckInternetConnection())
        {
            //   / * popup for no internet */
            MainMenuState.instance.ShowNoInternetPopup();

            // Returning here skips the Added flag, the operation timer, the loading screen and the
            // coroutine, so a later tap starts over cleanly.
            return;
        }
        // Clears the "Added" flag before a new purchase attempt starts.
        PlayerPrefsX.SetBool("Added", false);
        // Marks the start of the operation using server time rather than device time.
        isOperationTimerStart = true;
        // Both fields stay set after this method returns. Nothing in this file resets them.
        operationStartTime = SessionHandler.instance.currentTimeFromServer;

        // The loading screen is shown before the coroutine starts. The coroutine itself never
        // hides it.
        thanksGivingEvent.loadingScreen.SetActive(true);
        // Unity runs the coroutine at once up to its first yield, so the initialization check runs
        // inside this call. Nothing here blocks a second tap while one coroutine is still waiting;
        // each one writes the same productSKU and Global fields, and the last to run decides what
        // is stored.
        StartCoroutine(GemItemPurchaseEventTriggered(itemIndex));
    }


    /// <summary>
    /// Gem counterpart of the coin handler. It picks the SKU and the reported coin and gem amounts
    /// per slot, using the same payer and offer rules.
    /// </summary>
    private IEnumerator GemItemPurchaseEventTriggered(int index)
    {
        // Same check as the coin path, but logged at normal level. The flag is only read here, so
        // each gem tap while it is false calls Initialize again.
        if (!Global.isTPInitialized)
        {
            Debug.Log("init tp iap gem");
            // The call's result is not checked, and the steps below run the same way after it.
            DravaRio.DravaRioSDK.Instance.Initialize();
        }

        // Wait for the tap sound to finish before the store purchase starts.
        yield return new WaitUntil(() => !SoundManager.instance.sfxSource.isPlaying);

        // The yield stays outside this try because C# does not allow yield return inside a try
        // block that has a catch clause. As a result, the try guards only the selection, analytics
        // and purchase call, and it all runs in the same frame once the sound has stopped.
        try
        {
            // payerType index: 0 for payers, 1 for non-payers.
            int payer = 0;
            // Any payer type other than NonPayer reads index 0 of payerType.
            if (typeOfPayer.Equals(TypeOfPayer.NonPayer))
            {
                payer = 1;
            }
            // A value of -1 means no Christmas offer day. Otherwise it indexes offerDay directly.
            int christmas = ChristmasOffer.instance.GetOfferDay();
            // -1 stands for no Chinese New Year offer day; the Chinese branches below compare
            // against this local value.
            int chinese = -1;
            switch (index)
            {
                // Gem slot 0 ignores every offer and always sells the first plain gem pack,
                // reporting no coins.
                case 0:
                    productSKU = SKU_gempack1;
                    Global.sKUGCValue = "0";
                    Global.sKUPCValue = purchaseValueForGemPack[0].gems.ToString();

                    break;
                // Unlike coin slot 1, this slot checks the no-event case first. The flash sales
                // after it are for non-payers only, so payers always get the plain second gem pack
                // here.
                case 1:

                    // With no event running, slot 1 sells the plain gem pack.
                    if (christmas == -1 && chinese == -1)
                    {
                        productSKU = SKU_gempack2;
                        Global.sKUGCValue = "0";
                        Global.sKUPCValue = purchaseValueForGemPack[1].gems.ToString();
                    }
                    else if (christmas >= 10 && typeOfPayer.Equals(TypeOfPayer.NonPayer))  //Christmas - Flash sale
                    {
                        // Non-payers from Christmas day 10 match against store-only position 1.
                        // Coin slot 1 uses position 0 of the same list, so the coin sale and the
                        // gem sale each have their own place in it.
                        if (PackRequested.christmasOffer_gempack2.Equals(ChristmasOffer.instance.offerDay[christmas].payerType[payer].offerPackInStoreOnly[1]))
                        {
                            offerPercent = ChristmasOffer.instance.offerDay[christmas].payerType[payer].storeOnlyOfferPercent[1];
                            // Gem packs can also report coins when a sale adds a coin bonus. For
                            // example, 0 coins stays 0, while 500 gems at 20 percent becomes 600.
                            var offerCoin = (purchaseValueForGemPack[1].coins * offerPercent) / 100;
                            var offerGem = (purchaseValueForGemPack[1].gems * offerPercent) / 100;

                            // Unlike the plain gem pack, the sale SKU can report coins as well,
                            // taken from the gem table's coins field.
                            productSKU = ChristmasOffer_SKU_gempack2;
                            Global.sKUGCValue = ((purchaseValueForGemPack[1].coins) + (offerCoin)).ToString();
                            Global.sKUPCValue = ((purchaseValueForGemPack[1].gems) + (offerGem)).ToString();
                        }
                        else
                        {
                            // Reached when store-only position 1 names another pack on a non-payer
                            // flash-sale day.
                            productSKU = SKU_gempack2;
                            Global.sKUGCValue = "0";
                            Global.sKUPCValue = purchaseValueForGemPack[1].gems.ToString();
                        }
                    }
                    else if (chinese >= 3 && typeOfPayer.Equals(TypeOfPayer.NonPayer))   //Chinese new year - flashsale
                    {
                        // The Chinese gem sale uses store-only position 1 for both the match and
                        // the percent.
                        if (PackRequested.chineseOffer_gemPack2.Equals(ChineseNewYearEvent.instance.offerDay[chinese].payerType[payer].offerPackInStoreOnly[1]))
                        {
                            offerPercent = ChineseNewYearEvent.instance.offerDay[chinese].payerType[payer].storeOnlyOfferPercent[1];
                            var offerCoin = (purchaseValueForGemPack[1].coins * offerPercent) / 100;
                            var offerGem = (purchaseValueForGemPack[1].gems * offerPercent) / 100;

                            productSKU = ChineseOffer_SKU_gempack2;
                            Global.sKUGCValue = ((purchaseValueForGemPack[1].coins) + (offerCoin)).ToString();
                            Global.sKUPCValue = ((purchaseValueForGemPack[1].gems) + (offerGem)).ToString();
                        }
                        else
                        {
                            // Reached when the Chinese day's store-only position 1 names another
                            // pack.
                            productSKU = SKU_gempack2;
                            Global.sKUGCValue = "0";
                            Global.sKUPCValue = purchaseValueForGemPack[1].gems.ToString();
                        }
                    }
                    else
                    {
                        // Payers, and non-payers before Christmas day 10 with no Chinese day, buy
                        // the plain second gem pack here.
                        productSKU = SKU_gempack2;
                        Global.sKUGCValue = "0";
                        Global.sKUPCValue = purchaseValueForGemPack[1].gems.ToString();
                    }
                    break;
                // Same order as coin slot 2: the starter pack first, then no event, then payers,
                // then non-payers.
                case 2:
                    // The starter gem pack replaces slot 2 only while the starter timer is still
                    // running.
                    if (PitchSystem.IsOfferAvailable && PitchSystem.IsStarterPackTimerEnded == false)
                    {
                        // The starter gem pack reads entry 7 of the gem table, like the starter
                        // coin pack reads entry 7 of the coin table.
                        productSKU = SKU_starter_gem_pack1;
                        Global.sKUGCValue = "0";
                        Global.sKUPCValue = purchaseValueForGemPack[7].gems.ToString();
                    }
                    else if (christmas == -1 && chinese == -1)
                    {
                        // With no offer day running, payer type does not matter.
                        productSKU = SKU_gempack3;
                        Global.sKUGCValue = "0";
                        Global.sKUPCValue = purchaseValueForGemPack[2].gems.ToString();
                    }
                    else if (!typeOfPayer.Equals(TypeOfPayer.NonPayer))
                    {
                        // The payers' Christmas gem sale in slot 2 begins from day 17 and uses
                        // store-only position 3.
                        if (christmas >= 17)    // Christmas Flash Sale
                        {
                            if (PackRequested.christmasOffer_gempack3.Equals(ChristmasOffer.instance.offerDay[christmas].payerType[payer].offerPackInStoreOnly[3]))
                            {
                                // Store-only position 3 gives the percent. For example, gems 1000
                                // at 15 gives a bonus of 150, so "1150" is reported.
                                offerPercent = ChristmasOffer.instance.offerDay[christmas].payerType[payer].storeOnlyOfferPercent[3];
                                var offerCoin = (purchaseValueForGemPack[2].coins * offerPercent) / 100;
                                var offerGem = (purchaseValueForGemPack[2].gems * offerPercent) / 100;

                                productSKU = ChristmasOffer_SKU_gempack3;
                                Global.sKUGCValue = ((purchaseValueForGemPack[2].coins) + (offerCoin)).ToString();
                                Global.sKUPCValue = ((purchaseValueForGemPack[2].gems) + (offerGem)).ToString();
                            }
                            else
                            {
                                // Reached by payers on day 17 or later when store-only position 3
                                // names another pack.
                                productSKU = SKU_gempack3;
                                Global.sKUGCValue = "0";
                                Global.sKUPCValue = purchaseValueForGemPack[2].gems.ToString();
                            }
                        }
                        else
                        {
                            // Payers on Christmas days 0 to 16, and payers with only a Chinese day
                            // set, get the plain third gem pack.
                            productSKU = SKU_gempack3;
                            Global.sKUGCValue = "0";
                            Global.sKUPCValue = purchaseValueForGemPack[2].gems.ToString();
                        }
                    }
                    else
                    {
                        // Christmas Offer
                        if (christmas != -1)
                        {
                            // Non-payers use offerPack position 1 here, while coin slot 2 uses
                            // position 0, so the coin and gem regular offers sit side by side in
                            // the same list.
                            if (PackRequested.christmasOffer_gempack3.Equals(ChristmasOffer.instance.offerDay[christmas].payerType[payer].offerPack[1]))
                            {
                                offerPercent = ChristmasOffer.instance.offerDay[christmas].payerType[payer].offerPercent[1];
                                var offerCoin = (purchaseValueForGemPack[2].coins * offerPercent) / 100;
                                var offerGem = (purchaseValueForGemPack[2].gems * offerPercent) / 100;

                                productSKU = ChristmasOffer_SKU_gempack3;
                                Global.sKUGCValue = ((purchaseValueForGemPack[2].coins) + (offerCoin)).ToString();
                                Global.sKUPCValue = ((purchaseValueForGemPack[2].gems) + (offerGem)).ToString();
                            }
                            else
                            {
                                // Reached on a non-payer Christmas day when offerPack position 1
                                // names another pack.
                                productSKU = SKU_gempack3;
                                Global.sKUGCValue = "0";
                                Global.sKUPCValue = purchaseValueForGemPack[2].gems.ToString();
                            }
                        }
                        //Chinese offer
                        else if (chinese != -1)
                        {
                            // The pack is matched against offerPackInStoreOnly[1], while the
                            // percent is read from offerPercent[1].
                            if (PackRequested.chineseOffer_gemPack3.Equals(ChineseNewYearEvent.instance.offerDay[chinese].payerType[payer].offerPackInStoreOnly[1]))
                            {
                                offerPercent = ChineseNewYearEvent.instance.offerDay[chinese].payerType[payer].offerPercent[1];
                                var offerCoin = (purchaseValueForGemPack[2].coins * offerPercent) / 100;
                                var offerGem = (purchaseValueForGemPack[2].gems * offerPercent) / 100;

                                productSKU = ChineseOffer_SKU_gempack3;
                                Global.sKUGCValue = ((purchaseValueForGemPack[2].coins) + (offerCoin)).ToString();
                                Global.sKUPCValue = ((purchaseValueForGemPack[2].gems) + (offerGem)).ToString();
                            }
                            else
                            {
                                // Reached when the Chinese day's store-only position 1 names
                                // another pack.
                                productSKU = SKU_gempack3;
                                Global.sKUGCValue = "0";
                                Global.sKUPCValue = purchaseValueForGemPack[2].gems.ToString();
                            }
                        }
                        else
                        {
                            productSKU = SKU_gempack3;
                            Global.sKUGCValue = "0";
                            Global.sKUPCValue = purchaseValueForGemPack[2].gems.ToString();
                        }
                    }
                    break;
                // The offer gem pack takes this slot once the starter timer has ended; otherwise
                // only a payer Christmas flash sale can change it, and this slot has no Chinese
                // branch.
                case 3:
                    // The offer gem pack is sold only after the starter timer has ended.
                    if (PitchSystem.IsOfferAvailable && PitchSystem.IsStarterPackTimerEnded)
                    {
                        // Reads entry 8 of the gem table, so the table needs at least nine entries
                        // here and ten for slot 4.
                        productSKU = SKU_offer_gem_pack1;
                        Global.sKUGCValue = "0";
                        Global.sKUPCValue = purchaseValueForGemPack[8].gems.ToString();
                    }
                    else if (christmas == -1 && chinese == -1)
                    {
                        productSKU = SKU_gempack4;
                        Global.sKUGCValue = "0";
                        Global.sKUPCValue = purchaseValueForGemPack[3].gems.ToString();
                    }
                    else if (christmas >= 10 && !typeOfPayer.Equals(TypeOfPayer.NonPayer))   //Christmas Offer - Flash Sale
                    {
                        // Payers from Christmas day 10 match against store-only position 1. Gem
                        // slot 1 checks the same position for non-payers, but each reads its own
                        // payerType entry.
                        if (PackRequested.christmasOffer_gempack4.Equals(ChristmasOffer.instance.offerDay[christmas].payerType[payer].offerPackInStoreOnly[1]))
                        {
                            offerPercent = ChristmasOffer.instance.offerDay[christmas].payerType[payer].storeOnlyOfferPercent[1];
                            var offerCoin = (purchaseValueForGemPack[3].coins * offerPercent) / 100;
                            var offerGem = (purchaseValueForGemPack[3].gems * offerPercent) / 100;

                            productSKU = ChristmasOffer_SKU_gempack4;
                            Global.sKUGCValue = ((purchaseValueForGemPack[3].coins) + (offerCoin)).ToString();
                            Global.sKUPCValue = ((purchaseValueForGemPack[3].gems) + (offerGem)).ToString();
                        }
                        else
                        {
                            // Reached by payers on day 10 or later when store-only position 1
                            // names another pack.
                            productSKU = SKU_gempack4;
                            Global.sKUGCValue = "0";
                            Global.sKUPCValue = purchaseValueForGemPack[3].gems.ToString();
                        }
                    }
                    else
                    {
                        // Non-payers on any offer day, and payers before Christmas day 10, get the
                        // plain fourth gem pack.
                        productSKU = SKU_gempack4;
                        Global.sKUGCValue = "0";
                        Global.sKUPCValue = purchaseValueForGemPack[3].gems.ToString();
                    }
                    break;
                // Unlike coin slot 4, this slot has an explicit no-event test before the holiday
                // offers.
                case 4:
                    if (PitchSystem.IsOfferAvailable && PitchSystem.IsStarterPackTimerEnded)
                    {
                        productSKU = SKU_offer_gem_pack2;
                        Global.sKUGCValue = "0";
                        Global.sKUPCValue = purchaseValueForGemPack[9].gems.ToString();
                    }
                    else if (christmas == -1 && chinese == -1)
                    {
                        productSKU = SKU_gempack5;
                        Global.sKUGCValue = "0";
                        Global.sKUPCValue = purchaseValueForGemPack[4].gems.ToString();
                    }
                    else if (christmas != -1 && !typeOfPayer.Equals(TypeOfPayer.NonPayer))//Christmas Offer
                    {
                        // Payers on any Christmas day match offerPack position 1. This is the same
                        // position gem slot 2 uses for non-payers, under a different payerType
                        // entry.
                        if (PackRequested.christmasOffer_gempack5.Equals(ChristmasOffer.instance.offerDay[christmas].payerType[payer].offerPack[1]))
                        {
                            offerPercent = ChristmasOffer.instance.offerDay[christmas].payerType[payer].offerPercent[1];
                            var offerCoin = (purchaseValueForGemPack[4].coins * offerPercent) / 100;
                            var offerGem = (purchaseValueForGemPack[4].gems * offerPercent) / 100;

                            productSKU = ChristmasOffer_SKU_gempack5;
                            Global.sKUGCValue = ((purchaseValueForGemPack[4].coins) + (offerCoin)).ToString();
                            Global.sKUPCValue = ((purchaseValueForGemPack[4].gems) + (offerGem)).ToString();
                        }
                        else
                        {
                            // Reached by payers on a Christmas day whose offerPack position 1
                            // names another pack.
                            productSKU = SKU_gempack5;
                            Global.sKUGCValue = "0";
                            Global.sKUPCValue = purchaseValueForGemPack[4].gems.ToString();
                        }
                    }
                    else if (chinese != -1)
                    {
                        // This test does not check payer type, so any player reaches it when the
                        // payer Christmas branch was not taken and a Chinese day is set.
                        if (PackRequested.chineseOffer_gemPack5.Equals(ChineseNewYearEvent.instance.offerDay[chinese].payerType[payer].offerPack[1]))
                        {
                            offerPercent = ChineseNewYearEvent.instance.offerDay[chinese].payerType[payer].offerPercent[1];
                            var offerCoin = (purchaseValueForGemPack[4].coins * offerPercent) / 100;
                            var offerGem = (purchaseValueForGemPack[4].gems * offerPercent) / 100;

                            productSKU = ChineseOffer_SKU_gempack5;
                            Global.sKUGCValue = ((purchaseValueForGemPack[4].coins) + (offerCoin)).ToString();
                            Global.sKUPCValue = ((purchaseValueForGemPack[4].gems) + (offerGem)).ToString();
                        }
                        else
                        {
                            // Reached when the Chinese day's offerPack position 1 names another
                            // pack.
                            productSKU = SKU_gempack5;
                            Global.sKUGCValue = "0";
                            Global.sKUPCValue = purchaseValueForGemPack[4].gems.ToString();
                        }
                    }
                    else
                    {
                        // Non-payers on a Christmas day with no Chinese day land here, because the
                        // Christmas offer above is for payers only.
                        productSKU = SKU_gempack5;
                        Global.sKUGCValue = "0";
                        Global.sKUPCValue = purchaseValueForGemPack[4].gems.ToString();
                    }
                    break;
                // Gem slot 5 sells the combo pack, so amounts come from the coin pack table entry
                // 5, not the gem table.
                case 5:

                    // The combo logic is the same as coin slot 5, so both shop tabs sell the same
                    // combo SKU with the same reported amounts.
                    if (chinese == -1)
                    {
                        productSKU = SKU_combo_pack;
                        Global.sKUGCValue = purchaseValueForCoinPack[5].coins.ToString();
                        Global.sKUPCValue = "0";
                    }
                    else if (chinese != -1 && !typeOfPayer.Equals(TypeOfPayer.NonPayer) && chinese >= 7)
                    {
                        //Easter Offer
                        if (PackRequested.easterOffer_comboPack.Equals(ChineseNewYearEvent.instance.offerDay[chinese].payerType[payer].offerPackInStoreOnly[3]))
                        {
                            // Same Easter test as the coin tab: payers from Chinese day 7,
                            // store-only position 3, amounts from coin table entry 5.
                            offerPercent = ChineseNewYearEvent.instance.offerDay[chinese].payerType[payer].storeOnlyOfferPercent[3];
                            var offerCoin = (purchaseValueForCoinPack[5].coins * offerPercent) / 100;
                            var offerGem = (purchaseValueForCoinPack[5].gems * offerPercent) / 100;
                            productSKU = Easter_SKU_combo_pack;
                            Global.sKUGCValue = ((purchaseValueForCoinPack[5].coins) + (offerCoin)).ToString();
                            Global.sKUPCValue = ((purchaseValueForCoinPack[5].gems) + (offerGem)).ToString();
                        }
                        else
                        {
                            // Reached by payers on day 7 or later when store-only position 3 names
                            // a different pack.
                            productSKU = SKU_combo_pack;
                            Global.sKUGCValue = purchaseValueForCoinPack[5].coins.ToString();
                            Global.sKUPCValue = "0";
                        }
                    }
                    else
                    {
                        // Covers non-payers and payers before day 7 while a Chinese day is set.
                        // Only the coins from table entry 5 are reported.
                        productSKU = SKU_combo_pack;
                        Global.sKUGCValue = purchaseValueForCoinPack[5].coins.ToString();
                        Global.sKUPCValue = "0";
                    }

                    break;
                // The Christmas day has no effect on this slot; only a Chinese day with a paying
                // player can change the SKU.
                case 6:

                    // Slot 6 has no Christmas handling; only the Chinese New Year sale can change
                    // it.
                    if (chinese == -1)
                    {
                        productSKU = SKU_gempack6;
                        Global.sKUGCValue = "0";
                        Global.sKUPCValue = purchaseValueForGemPack[6].gems.ToString();
                    }
                    else if (chinese != -1 && !typeOfPayer.Equals(TypeOfPayer.NonPayer))//For chinese new year - flashsale
                    {
                        // The gem slot 6 sale uses store-only position 1, while coin slot 6 uses
                        // position 0.
                        if (PackRequested.chineseOffer_gemPack6.Equals(ChineseNewYearEvent.instance.offerDay[chinese].payerType[payer].offerPackInStoreOnly[1]))
                        {
                            offerPercent = ChineseNewYearEvent.instance.offerDay[chinese].payerType[payer].storeOnlyOfferPercent[1];
                            var offerCoin = (purchaseValueForGemPack[6].coins * offerPercent) / 100;
                            var offerGem = (purchaseValueForGemPack[6].gems * offerPercent) / 100;

                            productSKU = ChineseOffer_SKU_gempack6;
                            Global.sKUGCValue = ((purchaseValueForGemPack[6].coins) + (offerCoin)).ToString();
                            Global.sKUPCValue = ((purchaseValueForGemPack[6].gems) + (offerGem)).ToString();
                        }
                        else
                        {
                            // Reached when the Chinese day's store-only position 1 names another
                            // pack.
                            productSKU = SKU_gempack6;
                            Global.sKUGCValue = "0";
                            Global.sKUPCValue = purchaseValueForGemPack[6].gems.ToString();
                        }
                    }
                    else
                    {
                        // Non-payers on a Chinese day land here, because the sale test above
                        // requires a paying player.
                        productSKU = SKU_gempack6;
                        Global.sKUGCValue = "0";
                        Global.sKUPCValue = purchaseValueForGemPack[6].gems.ToString();
                    }

                    break;
            }

            // Record the final SKU before analytics and the purchase call.
            tapItemSKU = productSKU;
            // These are the same two events the coin path sends. They are skipped if the switch
            // threw, and they still count if BuyConsumable fails.
            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.iap_gp_transaction_initated);
            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.store_iap_cta_tapped);

            // -- For Offline start pack offer
            if (PitchSystem.IsOfferAvailable)
            {
                // The flag is rewritten on each gem tap, so only the latest attempt's offer state
                // is kept.
                iAPClickedWhenOfferAvailable = true;
            }
            else
            {
                iAPClickedWhenOfferAvailable = false;
            }

            // Only the SKU is passed to the store call. The reported amounts reach the rest of the
            // program through the Global fields set in the switch above.
            Purchaser.instance.BuyConsumable(productSKU);
        }
        catch (Exception)
        {
            // A failure is reported to analytics only; the exception is not logged here.
            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.iap_gp_transaction_failed);
        }
    }
    #endregion
}
