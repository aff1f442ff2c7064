/*
 * Applies the reward for one purchased pack. UpdateCoinsAndGoldAfterAnim takes the requested pack,
 * adds its coins and gems to GameManager.TC, GameManager.TG and the lifetime totals in Global, and
 * shows a localized popup. Amounts come from the purchaseValueForCoinPack and
 * purchaseValueForGemPack tables, from server offer data in SessionHandler, from constants in
 * code, from MiniStoreScript, or from the cascade element in purchasedElement. Event packs can add
 * a percentage bonus chosen by the ChristmasOffer or ChineseNewYearEvent day and by payer type,
 * while regular packs can grant their base amounts a second time while a Thanksgiving or Cyber
 * Monday offer applies. The isTransactionPending flag picks restore wording over thank-you
 * wording, and the method clears it, packRequested and the HUD animation flags at the end, so it
 * must run once per purchase after those flags are set.
 */
using Miveria;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using DG.Tweening;
using SimpleJSON;

/// <summary>
/// 
/// This class holds all the amounts being purchased
/// And, what should happen when item is bought or purchased
/// </summary>
public partial class InAppPurchaseScript : MonoBehaviour  {


    /// <summary>
    /// Works in two stages. First, a switch on requestID credits the pack's amounts and picks a
    /// popup. Then a shared tail updates payer-conversion flags for the holiday offers, refreshes
    /// the grid and the treasury, and clears the purchase state. The tail runs for every value, so
    /// a requestID with no case here, such as PackRequested.Default, grants nothing but still
    /// resets isTransactionPending, packRequested and the HUD flags.
    /// </summary>
    public void UpdateCoinsAndGoldAfterAnim(PackRequested requestID)
    {
        
        // Index into payerType for the Christmas and Chinese offer tables: 1 when the player is a
        // NonPayer and 0 for any other payer type. For example, a NonPayer buying on day 12 reads
        // offerDay[12].payerType[1].
        int type = 0;
        if (typeOfPayer.Equals(TypeOfPayer.NonPayer))
        {
            type = 1;
        }

        // The event day is read once, before the switch, so every branch below compares and
        // indexes with the same value. Several branches skip their offer lookup when the value is
        // -1. Wherever the value is used as an index into offerDay, the table must hold at least
        // dayCount + 1 entries or the lookup throws. Both event instances are touched on every
        // call, including plain pack purchases, so both must exist when this method runs.
        int dayCount = ChristmasOffer.instance.GetOfferDay();
        // The Chinese cases use this day in the same way, with a threshold of 3 where the
        // Christmas cases use 10.
        int chineseOfferDayCount = ChineseNewYearEvent.instance.GetOfferDay();
        // There is no default case, so an unlisted value goes straight to the shared tail. Every
        // event case below first credits the full base amounts and only then decides on a bonus,
        // so a failed offer check still leaves the base grant in place.
        switch (requestID)
        {
            // Christmas coin pack 2 uses coin-table slot 1, the same slot as coinpack2 and
            // starter_coin_pack. Changing that entry changes all three rewards.
            case PackRequested.christmasOffer_coinpack2:
                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForCoinPack[1].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForCoinPack[1].gems;
                GameManager.TC += purchaseValueForCoinPack[1].coins;
                GameManager.TG += purchaseValueForCoinPack[1].gems;
                // The bonus path is open only to NonPayers from day 10 on, where type is 1. Payers
                // and earlier days, including -1, go to the else branch and get only the base
                // grant.
                if (dayCount >= 10 && typeOfPayer.Equals(TypeOfPayer.NonPayer))
                {
                    // The pack must match the first store-only slot of today's NonPayer entry. If
                    // the day lists another pack there, nothing further happens in this case: no
                    // bonus and no popup, even for a pending restore.
                    if (PackRequested.christmasOffer_coinpack2.Equals(ChristmasOffer.instance.offerDay[dayCount].payerType[type].offerPackInStoreOnly[0]))
                    {
                        // The counter is raised only when the bonus is actually granted.
                        ChristmasOffer.OfferBuyCounterDuringChristmas++;
                        // The bonus percent comes from store-only slot 0, the same index used for
                        // the pack check.
                        int percent = ChristmasOffer.instance.offerDay[dayCount].payerType[type].storeOnlyOfferPercent[0];
                        // The analytics offer id is set before the bonus is applied, and it stays
                        // in Global after this method returns.
                        Global.offerID = "nonpayer_3usd_double_payout_offer";


                        // The bonus is a percentage of the base, truncated by integer division.
                        // For example, 5000 coins at 100 percent gives _c = 5000, so 10000 coins
                        // arrive in total, and 333 gems at 50 percent gives _g = 166. A product
                        // above int.MaxValue wraps in an unchecked context.
                        int _c = purchaseValueForCoinPack[1].coins * percent / 100;
                        int _g = purchaseValueForCoinPack[1].gems * percent / 100;
                        GameManager.TC += _c;
                        GameManager.TG += _g;
                        Global.totalCoinsEarnedThroughoutTheGame += _c;
                        Global.totalGemsEarnedThroughoutTheGame += _g;
                        // A pending transaction shows the restore popup quoting the base coin
                        // amount. A live purchase shows the thank-you popup quoting only the bonus
                        // _c, not the total.
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForCoinPack[1].coins + " " + Localization.Get("coins"));
                        else
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + _c + " " + Localization.Get("coins"));
                    }
                }
                else
                {
                    // Outside the bonus path, a popup appears only for a pending restore; a normal
                    // purchase gets no message from this method.
                    if (isTransactionPending)
                        MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForCoinPack[1].coins + " " + Localization.Get("coins"));
                }
                break;
            // Chinese counterpart of the case above: the same coin slot 1 and payer rule, but with
            // a day threshold of 3 and the ChineseNewYearEvent tables.
            case PackRequested.chineseOffer_coinPack2:
                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForCoinPack[1].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForCoinPack[1].gems;
                GameManager.TC += purchaseValueForCoinPack[1].coins;
                GameManager.TG += purchaseValueForCoinPack[1].gems;

                // NonPayers from day 3 on take the bonus path, again with type 1.
                if (chineseOfferDayCount >= 3 && typeOfPayer.Equals(TypeOfPayer.NonPayer))
                {
                    // Same slot rule as the Christmas version: a mismatch leaves only the base
                    // grant and shows no popup.
                    if (PackRequested.chineseOffer_coinPack2.Equals(ChineseNewYearEvent.instance.offerDay[chineseOfferDayCount].payerType[type].offerPackInStoreOnly[0]))
                    {
                        ChristmasOffer.OfferBuyCounterDuringChristmas++;
                        // The percent comes from the same store-only index 0 as the pack check.
                        int percent = ChineseNewYearEvent.instance.offerDay[chineseOfferDayCount].payerType[type].storeOnlyOfferPercent[0];
                        // Uses the same analytics id string as the Christmas coin pack 2 bonus.
                        Global.offerID = "nonpayer_3usd_double_payout_offer";


                        // Example: 5000 coins at 150 percent gives _c = 7500, for 12500 in total.
                        int _c = purchaseValueForCoinPack[1].coins * percent / 100;
                        int _g = purchaseValueForCoinPack[1].gems * percent / 100;
                        GameManager.TC += _c;
                        GameManager.TG += _g;
                        Global.totalCoinsEarnedThroughoutTheGame += _c;
                        Global.totalGemsEarnedThroughoutTheGame += _g;
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForCoinPack[1].coins + " " + Localization.Get("coins"));
                        else
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + _c + " " + Localization.Get("coins"));
                    }
                }
                else
                {
                    // Payers, days below 3 and day -1 all land here.
                    if (isTransactionPending)
                        MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForCoinPack[1].coins + " " + Localization.Get("coins"));
                }
                break;
            // Christmas coin pack 3 uses coin slot 2, which it shares with coinpack3. Unlike pack
            // 2, it branches on payer type first, and each side reads a different list: payers use
            // store-only slot 2, while NonPayers use regular offer slot 0.
            case PackRequested.christmasOffer_coinpack3:
                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForCoinPack[2].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForCoinPack[2].gems;
                GameManager.TC += purchaseValueForCoinPack[2].coins;
                GameManager.TG += purchaseValueForCoinPack[2].gems;


                // Payer side: type is 0 here, so payerType[0] is read.
                if (!typeOfPayer.Equals(TypeOfPayer.NonPayer))
                {
                    // Payers need day 17 or later. Days 0 to 16 and day -1 go to the inner else.
                    if (dayCount >= 17)
                    {
                        // Store-only slot 2 of the payer list belongs to this coin pack; slot 3 of
                        // the same list is checked by christmasOffer_gempack3.
                        if (PackRequested.christmasOffer_coinpack3.Equals(ChristmasOffer.instance.offerDay[dayCount].payerType[type].offerPackInStoreOnly[2]))
                        {
                            ChristmasOffer.OfferBuyCounterDuringChristmas++;
                            // The percent is taken from the matching store-only index 2.
                            int percent = ChristmasOffer.instance.offerDay[dayCount].payerType[type].storeOnlyOfferPercent[2];
                            Global.offerID = "payer_5usd_double_payout_offer";


                            // Example: 12000 coins and 10 gems at 100 percent add another 12000
                            // coins and 10 gems.
                            int _c = purchaseValueForCoinPack[2].coins * percent / 100;
                            int _g = purchaseValueForCoinPack[2].gems * percent / 100;
                            GameManager.TC += _c;
                            GameManager.TG += _g;
                            Global.totalCoinsEarnedThroughoutTheGame += _c;
                            Global.totalGemsEarnedThroughoutTheGame += _g;
                            if (isTransactionPending)
                                MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForCoinPack[2].coins + " " + Localization.Get("coins"));
                            else
                                MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + _c + " " + Localization.Get("coins"));
                        }
                    }
                    else
                    {
                        // A payer who buys before day 17, or when there is no event day, gets a
                        // restore popup only.
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForCoinPack[2].coins + " " + Localization.Get("coins"));
                    }
                }
                else
                {
                    // The NonPayer side accepts any active day, including days below 10, because
                    // only -1 is excluded.
                    if (dayCount != -1)
                    {
                        // NonPayers are checked against the regular offerPack list here, not the
                        // store-only list that the day-10 packs use.
                        if (PackRequested.christmasOffer_coinpack3.Equals(ChristmasOffer.instance.offerDay[dayCount].payerType[type].offerPack[0]))
                        {
                            ChristmasOffer.OfferBuyCounterDuringChristmas++;
                            // The percent comes from offerPercent[0], which pairs with
                            // offerPack[0].
                            int percent = ChristmasOffer.instance.offerDay[dayCount].payerType[type].offerPercent[0];
                            Global.offerID = "nonpayer_5usd_double_payout_offer";


                            // Example: 12000 coins at 50 percent gives _c = 6000.
                            int _c = purchaseValueForCoinPack[2].coins * percent / 100;
                            int _g = purchaseValueForCoinPack[2].gems * percent / 100;
                            GameManager.TC += _c;
                            GameManager.TG += _g;
                            Global.totalCoinsEarnedThroughoutTheGame += _c;
                            Global.totalGemsEarnedThroughoutTheGame += _g;
                            if (isTransactionPending)
                                MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForCoinPack[2].coins + " " + Localization.Get("coins"));
                            else
                                MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + _c + " " + Localization.Get("coins"));
                        }
                    }
                    else
                    {
                        // On day -1, only a pending restore gets a popup.
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForCoinPack[2].coins + " " + Localization.Get("coins"));
                    }
                }
                break;
            // Chinese coin pack 3 reuses coin slot 2. Only NonPayers reach the offer logic, and
            // the outer if has no else, so a payer buying this pack receives the base grant and no
            // popup from this case, pending or not.
            case PackRequested.chineseOffer_coinPack3:
                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForCoinPack[2].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForCoinPack[2].gems;
                GameManager.TC += purchaseValueForCoinPack[2].coins;
                GameManager.TG += purchaseValueForCoinPack[2].gems;


                if (typeOfPayer.Equals(TypeOfPayer.NonPayer))
                {
                    // Any Chinese event day other than -1 qualifies.
                    if (chineseOfferDayCount != -1)
                    {
                        if (PackRequested.chineseOffer_coinPack3.Equals(ChineseNewYearEvent.instance.offerDay[chineseOfferDayCount].payerType[type].offerPackInStoreOnly[0]))
                        {
                            // Raises the Chinese event counter, which is separate from the
                            // Christmas one.
                            ChineseNewYearEvent.OfferBuyCounterDuringChineseEvent++;
                            int percent = ChineseNewYearEvent.instance.offerDay[chineseOfferDayCount].payerType[type].offerPercent[0];
                            Global.offerID = "nonpayer_5usd_double_payout_offer";


                            // Example: 8000 coins at 100 percent adds another 8000.
                            int _c = purchaseValueForCoinPack[2].coins * percent / 100;
                            int _g = purchaseValueForCoinPack[2].gems * percent / 100;
                            GameManager.TC += _c;
                            GameManager.TG += _g;
                            Global.totalCoinsEarnedThroughoutTheGame += _c;
                            Global.totalGemsEarnedThroughoutTheGame += _g;
                            if (isTransactionPending)
                                MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForCoinPack[2].coins + " " + Localization.Get("coins"));
                            else
                                MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + _c + " " + Localization.Get("coins"));
                        }
                    }
                    else
                    {
                        // On day -1: base grant, plus a restore popup when pending.
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForCoinPack[2].coins + " " + Localization.Get("coins"));
                    }
                }
                break;
            // Christmas coin pack 4 uses coin slot 3, with a bonus only for payers from day 10. It
            // checks store-only slot 0 of payerType[0]. That is a different list from the slot 0
            // that christmasOffer_coinpack2 checks in payerType[1], so the two packs never compete
            // for the same entry.
            case PackRequested.christmasOffer_coinpack4:
                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForCoinPack[3].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForCoinPack[3].gems;

                GameManager.TC += purchaseValueForCoinPack[3].coins;
                GameManager.TG += purchaseValueForCoinPack[3].gems;
                // Payers from day 10 qualify; NonPayers and earlier days drop to the else branch.
                if (dayCount >= 10 && !typeOfPayer.Equals(TypeOfPayer.NonPayer))
                {
                    if (PackRequested.christmasOffer_coinpack4.Equals(ChristmasOffer.instance.offerDay[dayCount].payerType[type].offerPackInStoreOnly[0]))
                    {
                        ChristmasOffer.OfferBuyCounterDuringChristmas++;
                        // The percent comes from store-only index 0 of the payer list.
                        int percent = ChristmasOffer.instance.offerDay[dayCount].payerType[type].storeOnlyOfferPercent[0];
                        Global.offerID = "payer_10usd_double_payout_offer";



                        // Example: 30000 coins at 100 percent gives _c = 30000, so 60000 arrive in
                        // total.
                        int _c = purchaseValueForCoinPack[3].coins * percent / 100;
                        int _g = purchaseValueForCoinPack[3].gems * percent / 100;
                        GameManager.TC += _c;
                        GameManager.TG += _g;
                        Global.totalCoinsEarnedThroughoutTheGame += _c;
                        Global.totalGemsEarnedThroughoutTheGame += _g;
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForCoinPack[3].coins + " " + Localization.Get("coins"));
                        else
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + _c + " " + Localization.Get("coins"));
                    }
                }
                else
                {
                    // NonPayers and days below 10 reach this popup only when the transaction is
                    // pending.
                    if (isTransactionPending)
                        MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForCoinPack[3].coins + " " + Localization.Get("coins"));
                }
                break;
            // Chinese coin pack 4 uses coin slot 3, for payers from day 3. It checks store-only
            // slot 2 of payerType[0], rather than slot 0 as in the Christmas version.
            case PackRequested.chineseOffer_coinPack4:
                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForCoinPack[3].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForCoinPack[3].gems;

                GameManager.TC += purchaseValueForCoinPack[3].coins;
                GameManager.TG += purchaseValueForCoinPack[3].gems;
                if (chineseOfferDayCount >= 3 && !typeOfPayer.Equals(TypeOfPayer.NonPayer))
                {
                    if (PackRequested.chineseOffer_coinPack4.Equals(ChineseNewYearEvent.instance.offerDay[chineseOfferDayCount].payerType[type].offerPackInStoreOnly[2]))
                    {
                        // Counts toward the Chinese event counter.
                        ChineseNewYearEvent.OfferBuyCounterDuringChineseEvent++;
                        // The percent comes from store-only index 2, matching the pack slot
                        // checked above.
                        int percent = ChineseNewYearEvent.instance.offerDay[chineseOfferDayCount].payerType[type].storeOnlyOfferPercent[2];
                        Global.offerID = "payer_10usd_double_payout_offer";

                        // Example: 30000 coins at 50 percent gives _c = 15000.
                        int _c = purchaseValueForCoinPack[3].coins * percent / 100;
                        int _g = purchaseValueForCoinPack[3].gems * percent / 100;
                        GameManager.TC += _c;
                        GameManager.TG += _g;
                        Global.totalCoinsEarnedThroughoutTheGame += _c;
                        Global.totalGemsEarnedThroughoutTheGame += _g;
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForCoinPack[3].coins + " " + Localization.Get("coins"));
                        else
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + _c + " " + Localization.Get("coins"));
                    }
                }
                else
                {
                    // NonPayers and days 0 to 2 receive only the base grant here.
                    if (isTransactionPending)
                        MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForCoinPack[3].coins + " " + Localization.Get("coins"));
                }
                break;
            // Christmas coin pack 5 uses coin slot 4, shared with coinpack5. It applies to payers
            // on any active day and checks regular offerPack[0] of payerType[0].
            case PackRequested.christmasOffer_coinpack5:
                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForCoinPack[4].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForCoinPack[4].gems;

                GameManager.TC += purchaseValueForCoinPack[4].coins;
                GameManager.TG += purchaseValueForCoinPack[4].gems;
                // Day -1 or a NonPayer skips the bonus; there is no day threshold.
                if (dayCount != -1 && !typeOfPayer.Equals(TypeOfPayer.NonPayer))
                {
                    if (PackRequested.christmasOffer_coinpack5.Equals(ChristmasOffer.instance.offerDay[dayCount].payerType[type].offerPack[0]))
                    {
                        // The offer id comes from SetOfferIDForThanksgivingAnalytics instead of a
                        // literal, unlike Christmas coin packs 2 to 4.
                        SetOfferIDForThanksgivingAnalytics();
                        ChristmasOffer.OfferBuyCounterDuringChristmas++;
                        // Regular offerPercent[0] pairs with offerPack[0].
                        int percent = ChristmasOffer.instance.offerDay[dayCount].payerType[type].offerPercent[0];
                        // Example: 80000 coins at 100 percent gives _c = 80000.
                        int _c = purchaseValueForCoinPack[4].coins * percent / 100;
                        int _g = purchaseValueForCoinPack[4].gems * percent / 100;
                        GameManager.TC += _c;
                        GameManager.TG += _g;
                        Global.totalCoinsEarnedThroughoutTheGame += _c;
                        Global.totalGemsEarnedThroughoutTheGame += _g;
                       
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForCoinPack[4].coins + " " + Localization.Get("coins"));
                        else
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + _c + " " + Localization.Get("coins"));
                    }
                }
                else
                {
                    if (isTransactionPending)
                        MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForCoinPack[4].coins + " " + Localization.Get("coins"));
                }
                break;
            // Chinese coin pack 5 uses coin slot 4 with no payer test, so both payer types can
            // reach the bonus. type still selects which payerType list is checked.
            case PackRequested.chineseOffer_coinPack5:
                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForCoinPack[4].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForCoinPack[4].gems;

                GameManager.TC += purchaseValueForCoinPack[4].coins;
                GameManager.TG += purchaseValueForCoinPack[4].gems;
                // Only day -1 skips the offer lookup.
                if (chineseOfferDayCount != -1)
                {
                    // Checks regular offerPack[0] for the player's own payer type.
                    if (PackRequested.chineseOffer_coinPack5.Equals(ChineseNewYearEvent.instance.offerDay[chineseOfferDayCount].payerType[type].offerPack[0]))
                    {
                        SetOfferIDForThanksgivingAnalytics();
                        ChineseNewYearEvent.OfferBuyCounterDuringChineseEvent++;
                        // The percent comes from offerPercent[0].
                        int percent = ChineseNewYearEvent.instance.offerDay[chineseOfferDayCount].payerType[type].offerPercent[0];
                        // Example: 80000 coins at 25 percent gives _c = 20000.
                        int _c = purchaseValueForCoinPack[4].coins * percent / 100;
                        int _g = purchaseValueForCoinPack[4].gems * percent / 100;
                        GameManager.TC += _c;
                        GameManager.TG += _g;
                        Global.totalCoinsEarnedThroughoutTheGame += _c;
                        Global.totalGemsEarnedThroughoutTheGame += _g;
                      
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForCoinPack[4].coins + " " + Localization.Get("coins"));
                        else
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + _c + " " + Localization.Get("coins"));
                    }
                }
                else
                {
                    if (isTransactionPending)
                        MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForCoinPack[4].coins + " " + Localization.Get("coins"));
                }
                break;
            // Chinese coin pack 6 uses coin slot 6, shared with coinpack6. It applies to payers
            // only, on any active day, and checks store-only slot 0.
            case PackRequested.chineseOffer_coinPack6:
                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForCoinPack[6].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForCoinPack[6].gems;
                GameManager.TC += purchaseValueForCoinPack[6].coins;
                GameManager.TG += purchaseValueForCoinPack[6].gems;
                if (chineseOfferDayCount != -1 && !typeOfPayer.Equals(TypeOfPayer.NonPayer))
                {
                    // This is store-only slot 0 of payerType[0]. Slot 2 of the same list is
                    // checked by chineseOffer_coinPack4, and slot 1 by chineseOffer_gemPack6.
                    if (PackRequested.chineseOffer_coinPack6.Equals(ChineseNewYearEvent.instance.offerDay[chineseOfferDayCount].payerType[type].offerPackInStoreOnly[0]))
                    {
                        SetOfferIDForThanksgivingAnalytics();
                        ChineseNewYearEvent.OfferBuyCounterDuringChineseEvent++;
                        // The percent comes from the matching store-only index 0.
                        int percent = ChineseNewYearEvent.instance.offerDay[chineseOfferDayCount].payerType[type].storeOnlyOfferPercent[0];
                        // Coins times percent must stay within int range before the division by
                        // 100. For example, 10,000,000 coins at 300 percent is 3,000,000,000,
                        // which does not fit.
                        int _c = purchaseValueForCoinPack[6].coins * percent / 100;
                        int _g = purchaseValueForCoinPack[6].gems * percent / 100;
                        GameManager.TC += _c;
                        GameManager.TG += _g;
                        Global.totalCoinsEarnedThroughoutTheGame += _c;
                        Global.totalGemsEarnedThroughoutTheGame += _g;
                     
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForCoinPack[6].coins + " " + Localization.Get("coins"));
                        else
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + _c + " " + Localization.Get("coins"));
                    }
                }
                else
                {
                    if (isTransactionPending)
                        MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForCoinPack[6].coins + " " + Localization.Get("coins"));
                }
                break;
            // Christmas gem pack 2 uses gem slot 1, for NonPayers from day 10, with store-only
            // slot 1. Any coins in that gem-table slot are still credited, but the popups quote
            // gems only.
            case PackRequested.christmasOffer_gempack2:
                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForGemPack[1].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForGemPack[1].gems;
                GameManager.TC += purchaseValueForGemPack[1].coins;
                GameManager.TG += purchaseValueForGemPack[1].gems;
                if (dayCount >= 10 && typeOfPayer.Equals(TypeOfPayer.NonPayer))
                {
                    // Store-only slot 1 of the NonPayer list; slot 0 of that list belongs to
                    // christmasOffer_coinpack2.
                    if (PackRequested.christmasOffer_gempack2.Equals(ChristmasOffer.instance.offerDay[dayCount].payerType[type].offerPackInStoreOnly[1]))
                    {
                        ChristmasOffer.OfferBuyCounterDuringChristmas++;
                        // Percent index 1 pairs with pack index 1.
                        int percent = ChristmasOffer.instance.offerDay[dayCount].payerType[type].storeOnlyOfferPercent[1];
                        Global.offerID = "nonpayer_3usd_double_payout_offer";


                        // Example: 50 gems at 100 percent gives _g = 50, and 25 gems at 50 percent
                        // gives 12 because integer division drops the half.
                        int _c = purchaseValueForGemPack[1].coins * percent / 100;
                        int _g = purchaseValueForGemPack[1].gems * percent / 100;
                        GameManager.TC += _c;
                        GameManager.TG += _g;
                        Global.totalCoinsEarnedThroughoutTheGame += _c;
                        Global.totalGemsEarnedThroughoutTheGame += _g;
                        // Gem packs quote gems: the base gem amount on restore, and the bonus _g
                        // otherwise.
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForGemPack[1].gems + " " + Localization.Get("gems"));
                        else
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + _g + " " + Localization.Get("gems"));
                    }
                }
                else
                {
                    if (isTransactionPending)
                        MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForGemPack[1].gems + " " + Localization.Get("gems"));
                }
                break;
            // Chinese gem pack 2 uses gem slot 1, for NonPayers from day 3, with store-only slot
            // 1.
            case PackRequested.chineseOffer_gemPack2:
                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForGemPack[1].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForGemPack[1].gems;
                GameManager.TC += purchaseValueForGemPack[1].coins;
                GameManager.TG += purchaseValueForGemPack[1].gems;
                if (chineseOfferDayCount >= 3 && typeOfPayer.Equals(TypeOfPayer.NonPayer))
                {
                    if (PackRequested.chineseOffer_gemPack2.Equals(ChineseNewYearEvent.instance.offerDay[chineseOfferDayCount].payerType[type].offerPackInStoreOnly[1]))
                    {
                        ChineseNewYearEvent.OfferBuyCounterDuringChineseEvent++;
                        // The percent comes from store-only index 1.
                        int percent = ChineseNewYearEvent.instance.offerDay[chineseOfferDayCount].payerType[type].storeOnlyOfferPercent[1];
                        Global.offerID = "nonpayer_3usd_double_payout_offer";

                        // Example: 40 gems at 100 percent gives _g = 40.
                        int _c = purchaseValueForGemPack[1].coins * percent / 100;
                        int _g = purchaseValueForGemPack[1].gems * percent / 100;
                        GameManager.TC += _c;
                        GameManager.TG += _g;
                        Global.totalCoinsEarnedThroughoutTheGame += _c;
                        Global.totalGemsEarnedThroughoutTheGame += _g;
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForGemPack[1].gems + " " + Localization.Get("gems"));
                        else
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + _g + " " + Localization.Get("gems"));
                    }
                }
                else
                {
                    if (isTransactionPending)
                        MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForGemPack[1].gems + " " + Localization.Get("gems"));
                }
                break;
            // Christmas gem pack 3 uses gem slot 2, shared with gempack3 and starter_gem_pack.
            // Payers use store-only slot 3 from day 17, while NonPayers use regular offerPack[1]
            // on any active day.
            case PackRequested.christmasOffer_gempack3:
                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForGemPack[2].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForGemPack[2].gems;
                GameManager.TC += purchaseValueForGemPack[2].coins;
                GameManager.TG += purchaseValueForGemPack[2].gems;
                if (!typeOfPayer.Equals(TypeOfPayer.NonPayer))
                {
                    // Same day-17 threshold as christmasOffer_coinpack3.
                    if (dayCount >= 17)
                    {
                        if (PackRequested.christmasOffer_gempack3.Equals(ChristmasOffer.instance.offerDay[dayCount].payerType[type].offerPackInStoreOnly[3]))
                        {
                            ChristmasOffer.OfferBuyCounterDuringChristmas++;
                            // The percent comes from store-only index 3.
                            int percent = ChristmasOffer.instance.offerDay[dayCount].payerType[type].storeOnlyOfferPercent[3];
                            Global.offerID = "payer_5usd_double_payout_offer";


                            // Example: 150 gems at 100 percent adds another 150.
                            int _c = purchaseValueForGemPack[2].coins * percent / 100;
                            int _g = purchaseValueForGemPack[2].gems * percent / 100;
                            GameManager.TC += _c;
                            GameManager.TG += _g;
                            Global.totalCoinsEarnedThroughoutTheGame += _c;
                            Global.totalGemsEarnedThroughoutTheGame += _g;
                            if (isTransactionPending)
                                MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForGemPack[2].gems + " " + Localization.Get("gems"));
                            else
                                MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + _g + " " + Localization.Get("gems"));
                        }
                    }
                    else
                    {
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForGemPack[2].gems + " " + Localization.Get("gems"));
                    }
                }
                else
                {
                    // NonPayers qualify on any day other than -1.
                    if (dayCount != -1)
                    {
                        // Regular offer slot 1; slot 0 of this list is checked by
                        // christmasOffer_coinpack3.
                        if (PackRequested.christmasOffer_gempack3.Equals(ChristmasOffer.instance.offerDay[dayCount].payerType[type].offerPack[1]))
                        {
                            ChristmasOffer.OfferBuyCounterDuringChristmas++;
                            // offerPercent[1] pairs with offerPack[1].
                            int percent = ChristmasOffer.instance.offerDay[dayCount].payerType[type].offerPercent[1];
                            Global.offerID = "nonpayer_5usd_double_payout_offer";


                            // Example: 150 gems at 50 percent gives _g = 75.
                            int _c = purchaseValueForGemPack[2].coins * percent / 100;
                            int _g = purchaseValueForGemPack[2].gems * percent / 100;
                            GameManager.TC += _c;
                            GameManager.TG += _g;
                            Global.totalCoinsEarnedThroughoutTheGame += _c;
                            Global.totalGemsEarnedThroughoutTheGame += _g;
                            if (isTransactionPending)
                                MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForGemPack[2].gems + " " + Localization.Get("gems"));
                            else
                                MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + _g + " " + Localization.Get("gems"));
                        }
                    }
                    else
                    {
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForGemPack[2].gems + " " + Localization.Get("gems"));
                    }
                }

                break;
            // Chinese gem pack 3 uses gem slot 2 and is for NonPayers only. As with
            // chineseOffer_coinPack3, a payer receives the base grant without any popup from this
            // case.
            case PackRequested.chineseOffer_gemPack3:
                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForGemPack[2].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForGemPack[2].gems;
                GameManager.TC += purchaseValueForGemPack[2].coins;
                GameManager.TG += purchaseValueForGemPack[2].gems;
                if (typeOfPayer.Equals(TypeOfPayer.NonPayer))
                {
                    // Only day -1 skips the lookup.
                    if (chineseOfferDayCount != -1)
                    {
                        if (PackRequested.chineseOffer_gemPack3.Equals(ChineseNewYearEvent.instance.offerDay[chineseOfferDayCount].payerType[type].offerPackInStoreOnly[1]))
                        {
                            // Raises the Chinese event counter.
                            ChineseNewYearEvent.OfferBuyCounterDuringChineseEvent++;
                            int percent = ChineseNewYearEvent.instance.offerDay[chineseOfferDayCount].payerType[type].offerPercent[1];
                            Global.offerID = "nonpayer_5usd_double_payout_offer";


                            // Example: 150 gems at 100 percent gives _g = 150.
                            int _c = purchaseValueForGemPack[2].coins * percent / 100;
                            int _g = purchaseValueForGemPack[2].gems * percent / 100;
                            GameManager.TC += _c;
                            GameManager.TG += _g;
                            Global.totalCoinsEarnedThroughoutTheGame += _c;
                            Global.totalGemsEarnedThroughoutTheGame += _g;
                            if (isTransactionPending)
                                MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForGemPack[2].gems + " " + Localization.Get("gems"));
                            else
                                MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + _g + " " + Localization.Get("gems"));
                        }
                    }
                    else
                    {
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForGemPack[2].gems + " " + Localization.Get("gems"));
                    }
                }

                break;
            // Christmas gem pack 4 uses gem slot 3, for payers from day 10, with store-only slot 1
            // of payerType[0].
            case PackRequested.christmasOffer_gempack4:
                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForGemPack[3].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForGemPack[3].gems;
                GameManager.TC += purchaseValueForGemPack[3].coins;
                GameManager.TG += purchaseValueForGemPack[3].gems;
                if (dayCount >= 10 && !typeOfPayer.Equals(TypeOfPayer.NonPayer))
                {
                    if (PackRequested.christmasOffer_gempack4.Equals(ChristmasOffer.instance.offerDay[dayCount].payerType[type].offerPackInStoreOnly[1]))
                    {
                        ChristmasOffer.OfferBuyCounterDuringChristmas++;
                        // The percent comes from store-only index 1.
                        int percent = ChristmasOffer.instance.offerDay[dayCount].payerType[type].storeOnlyOfferPercent[1];
                        Global.offerID = "payer_10usd_double_payout_offer";


                        // Example: 400 gems at 100 percent gives _g = 400.
                        int _c = purchaseValueForGemPack[3].coins * percent / 100;
                        int _g = purchaseValueForGemPack[3].gems * percent / 100;
                        GameManager.TC += _c;
                        GameManager.TG += _g;
                        Global.totalCoinsEarnedThroughoutTheGame += _c;
                        Global.totalGemsEarnedThroughoutTheGame += _g;
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForGemPack[3].gems + " " + Localization.Get("gems"));
                        else
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + _g + " " + Localization.Get("gems"));
                    }
                }
                else
                {
                    if (isTransactionPending)
                        MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForGemPack[3].gems + " " + Localization.Get("gems"));
                }
                break;
            // Christmas gem pack 5 uses gem slot 4, for payers on any active day, with regular
            // offerPack[1].
            case PackRequested.christmasOffer_gempack5:
                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForGemPack[4].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForGemPack[4].gems;
                GameManager.TC += purchaseValueForGemPack[4].coins;
                GameManager.TG += purchaseValueForGemPack[4].gems;
                if (dayCount != -1 && !typeOfPayer.Equals(TypeOfPayer.NonPayer))
                {
                    // Slot 1 of the payer's regular list; slot 0 belongs to
                    // christmasOffer_coinpack5.
                    if (PackRequested.christmasOffer_gempack5.Equals(ChristmasOffer.instance.offerDay[dayCount].payerType[type].offerPack[1]))
                    {
                        // The offer id is set through SetOfferIDForThanksgivingAnalytics, as for
                        // Christmas coin pack 5.
                        SetOfferIDForThanksgivingAnalytics();
                        ChristmasOffer.OfferBuyCounterDuringChristmas++;
                        // The percent comes from offerPercent[1].
                        int percent = ChristmasOffer.instance.offerDay[dayCount].payerType[type].offerPercent[1];
                        // Example: 1000 gems at 100 percent gives _g = 1000.
                        int _c = purchaseValueForGemPack[4].coins * percent / 100;
                        int _g = purchaseValueForGemPack[4].gems * percent / 100;
                        GameManager.TC += _c;
                        GameManager.TG += _g;
                        Global.totalCoinsEarnedThroughoutTheGame += _c;
                        Global.totalGemsEarnedThroughoutTheGame += _g;
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForGemPack[4].gems + " " + Localization.Get("gems"));
                        else
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + _g + " " + Localization.Get("gems"));
                    }
                }
                else
                {
                    if (isTransactionPending)
                        MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForGemPack[4].gems + " " + Localization.Get("gems"));
                }
                break;
            // Chinese gem pack 5 uses gem slot 4 with no payer test, so type alone decides which
            // list is compared.
            case PackRequested.chineseOffer_gemPack5:
                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForGemPack[4].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForGemPack[4].gems;
                GameManager.TC += purchaseValueForGemPack[4].coins;
                GameManager.TG += purchaseValueForGemPack[4].gems;
                if (chineseOfferDayCount != -1)
                {
                    // Checks regular offerPack[1] for the current payer type.
                    if (PackRequested.chineseOffer_gemPack5.Equals(ChineseNewYearEvent.instance.offerDay[chineseOfferDayCount].payerType[type].offerPack[1]))
                    {
                        SetOfferIDForThanksgivingAnalytics();
                        ChineseNewYearEvent.OfferBuyCounterDuringChineseEvent++;
                        // The percent comes from offerPercent[1].
                        int percent = ChineseNewYearEvent.instance.offerDay[chineseOfferDayCount].payerType[type].offerPercent[1];
                        // Example: 1000 gems at 20 percent gives _g = 200.
                        int _c = purchaseValueForGemPack[4].coins * percent / 100;
                        int _g = purchaseValueForGemPack[4].gems * percent / 100;
                        GameManager.TC += _c;
                        GameManager.TG += _g;
                        Global.totalCoinsEarnedThroughoutTheGame += _c;
                        Global.totalGemsEarnedThroughoutTheGame += _g;
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForGemPack[4].gems + " " + Localization.Get("gems"));
                        else
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + _g + " " + Localization.Get("gems"));
                    }
                }
                else
                {
                    if (isTransactionPending)
                        MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForGemPack[4].gems + " " + Localization.Get("gems"));
                }
                break;
            // Chinese gem pack 6 uses gem slot 6, shared with gempack6. It applies to payers only
            // and checks store-only slot 1.
            case PackRequested.chineseOffer_gemPack6:
                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForGemPack[6].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForGemPack[6].gems;
                GameManager.TC += purchaseValueForGemPack[6].coins;
                GameManager.TG += purchaseValueForGemPack[6].gems;
                if (chineseOfferDayCount != -1 && !typeOfPayer.Equals(TypeOfPayer.NonPayer))
                {
                    if (PackRequested.chineseOffer_gemPack6.Equals(ChineseNewYearEvent.instance.offerDay[chineseOfferDayCount].payerType[type].offerPackInStoreOnly[1]))
                    {
                        SetOfferIDForThanksgivingAnalytics();
                        ChineseNewYearEvent.OfferBuyCounterDuringChineseEvent++;
                        // The percent comes from store-only index 1.
                        int percent = ChineseNewYearEvent.instance.offerDay[chineseOfferDayCount].payerType[type].storeOnlyOfferPercent[1];
                        // Example: 5000 gems at 100 percent gives _g = 5000.
                        int _c = purchaseValueForGemPack[6].coins * percent / 100;
                        int _g = purchaseValueForGemPack[6].gems * percent / 100;
                        GameManager.TC += _c;
                        GameManager.TG += _g;
                        Global.totalCoinsEarnedThroughoutTheGame += _c;
                        Global.totalGemsEarnedThroughoutTheGame += _g;
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForGemPack[6].gems + " " + Localization.Get("gems"));
                        else
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + _g + " " + Localization.Get("gems"));
                    }
                }
                else
                {
                    if (isTransactionPending)
                        MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForGemPack[6].gems + " " + Localization.Get("gems"));
                }
                break;
            // Starter coin pack: a plain grant from coin slot 1 with no event or payer logic. A
            // popup appears only on a pending restore.
            case PackRequested.starter_coin_pack:
                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForCoinPack[1].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForCoinPack[1].gems;
                GameManager.TC += purchaseValueForCoinPack[1].coins;
                GameManager.TG += purchaseValueForCoinPack[1].gems;
                if (isTransactionPending)
                    MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + " " + purchaseValueForCoinPack[1].coins + " " + Localization.Get("coins"));
                break;
            // Regular coin pack 1 uses coin slot 0. During the Thanksgiving window it can grant
            // its base amounts a second time. ActiveOfferID 0 selects this pack; the other regular
            // packs use 1 for pack 2, 2 for pack 4, 3 for pack 5 and 4 for pack 6, and pack 3 has
            // no offer.
            case PackRequested.coinpack1:
                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForCoinPack[0].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForCoinPack[0].gems;
                GameManager.TC += purchaseValueForCoinPack[0].coins;
                GameManager.TG += purchaseValueForCoinPack[0].gems;
                // Outer gate: the Thanksgiving trigger condition. If it is not met, only the popup
                // for pending restores remains.
                if (thanksGivingEvent.IsTriggerConditionReachedForThanksGivingEvent())
                {
                    // All three conditions must hold: this pack is the active offer, the
                    // Thanksgiving popup has been auto-shown once, and no cooldown is running. The
                    // tail of this method switches the cooldown on after a NonPayer's purchase in
                    // the window, so later purchases fail this test while that cooldown stays on.
                    if (Global.ActiveOfferID.Equals(0) && thanksGivingEvent.IsThanksgivingPopUpAutoShownOnce() && !Global.IsThanksGivingOfferCooldownPeriodOn)
                    {
                        // The second grant repeats the base amounts, so the total is twice the
                        // slot value: 1000 coins in the slot means 2000 arrive.
                        Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForCoinPack[0].coins;
                        Global.totalGemsEarnedThroughoutTheGame += purchaseValueForCoinPack[0].gems;
                        GameManager.TC += purchaseValueForCoinPack[0].coins;
                        GameManager.TG += purchaseValueForCoinPack[0].gems;
                        // The analytics id is set only on the second-grant path.
                        Global.offerID = "nonpayer_1usd_double_payout_offer";
                        // The thank-you popup quotes the base amount, not the total of both
                        // grants.
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForCoinPack[0].coins + " " + Localization.Get("coins"));
                        else
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + purchaseValueForCoinPack[0].coins + " " + Localization.Get("coins"));
                    }
                    else
                    {
                        // Inside the window but with the offer conditions unmet: base grant only.
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForCoinPack[0].coins + " " + Localization.Get("coins"));
                    }
                }
                else
                {
                    if (isTransactionPending)
                        MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForCoinPack[0].coins + " " + Localization.Get("coins"));
                }
                break;
            // Regular coin pack 2 uses coin slot 1 and is offered when ActiveOfferID is 1.
            case PackRequested.coinpack2:
                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForCoinPack[1].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForCoinPack[1].gems;
                GameManager.TC += purchaseValueForCoinPack[1].coins;
                GameManager.TG += purchaseValueForCoinPack[1].gems;
                if (thanksGivingEvent.IsTriggerConditionReachedForThanksGivingEvent())
                {
                    if (Global.ActiveOfferID.Equals(1) && thanksGivingEvent.IsThanksgivingPopUpAutoShownOnce() && !Global.IsThanksGivingOfferCooldownPeriodOn)
                    {
                        Global.offerID = "nonpayer_3usd_double_payout_offer";
                        // Second grant of slot 1; for example, 5000 coins become 10000.
                        Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForCoinPack[1].coins;
                        Global.totalGemsEarnedThroughoutTheGame += purchaseValueForCoinPack[1].gems;
                        GameManager.TC += purchaseValueForCoinPack[1].coins;
                        GameManager.TG += purchaseValueForCoinPack[1].gems;
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForCoinPack[1].coins + " " + Localization.Get("coins"));
                        else
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + purchaseValueForCoinPack[1].coins + " " + Localization.Get("coins"));
                    }
                    else
                    {
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForCoinPack[1].coins + " " + Localization.Get("coins"));
                    }
                }
                else
                {
                    if (isTransactionPending)
                        MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForCoinPack[1].coins + " " + Localization.Get("coins"));
                }
                break;
            // Regular coin pack 3 uses coin slot 2 and has no offer logic at all, only the
            // pending-restore popup.
            case PackRequested.coinpack3:
                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForCoinPack[2].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForCoinPack[2].gems;
                GameManager.TC += purchaseValueForCoinPack[2].coins;
                GameManager.TG += purchaseValueForCoinPack[2].gems;
                if (isTransactionPending)
                    MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForCoinPack[2].coins + " " + Localization.Get("coins"));

                break;
            // Regular coin pack 4 uses coin slot 3 and is offered when ActiveOfferID is 2.
            case PackRequested.coinpack4:
                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForCoinPack[3].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForCoinPack[3].gems;
                GameManager.TC += purchaseValueForCoinPack[3].coins;
                GameManager.TG += purchaseValueForCoinPack[3].gems;
                if (thanksGivingEvent.IsTriggerConditionReachedForThanksGivingEvent())
                {
                    if (Global.ActiveOfferID.Equals(2) && thanksGivingEvent.IsThanksgivingPopUpAutoShownOnce() && !Global.IsThanksGivingOfferCooldownPeriodOn)
                    {
                        Global.offerID = "nonpayer_10usd_double_payout_offer";
                        // Second grant of slot 3.
                        Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForCoinPack[3].coins;
                        Global.totalGemsEarnedThroughoutTheGame += purchaseValueForCoinPack[3].gems;
                        GameManager.TC += purchaseValueForCoinPack[3].coins;
                        GameManager.TG += purchaseValueForCoinPack[3].gems;
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForCoinPack[3].coins + " " + Localization.Get("coins"));
                        else
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + purchaseValueForCoinPack[3].coins + " " + Localization.Get("coins"));
                    }
                    else
                    {
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForCoinPack[3].coins + " " + Localization.Get("coins"));
                    }
                }
                else
                {
                    if (isTransactionPending)
                        MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForCoinPack[3].coins + " " + Localization.Get("coins"));
                }
                break;
            // Regular coin pack 5 uses coin slot 4 and is offered when ActiveOfferID is 3. It has
            // an extra cap: ThanksGivingEvent.LimitFor20DollarIAPPurchase must be above zero.
            case PackRequested.coinpack5:
                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForCoinPack[4].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForCoinPack[4].gems;
                GameManager.TC += purchaseValueForCoinPack[4].coins;
                GameManager.TG += purchaseValueForCoinPack[4].gems;
                if (thanksGivingEvent.IsTriggerConditionReachedForThanksGivingEvent())
                {
                    if (Global.ActiveOfferID.Equals(3) && thanksGivingEvent.IsThanksgivingPopUpAutoShownOnce() && !Global.IsThanksGivingOfferCooldownPeriodOn)
                    {
                        // Cap check: once the static limit is 0 or less, purchases in the window
                        // receive only the base grant.
                        if (ThanksGivingEvent.LimitFor20DollarIAPPurchase > 0)
                        {
                            Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForCoinPack[4].coins;
                            Global.totalGemsEarnedThroughoutTheGame += purchaseValueForCoinPack[4].gems;
                            // The offer id is set through SetOfferIDForThanksgivingAnalytics on
                            // this capped path.
                            SetOfferIDForThanksgivingAnalytics();
                            GameManager.TC += purchaseValueForCoinPack[4].coins;
                            GameManager.TG += purchaseValueForCoinPack[4].gems;
                            // Each capped second grant uses up one unit of the shared limit;
                            // gempack5 draws from the same counter.
                            ThanksGivingEvent.LimitFor20DollarIAPPurchase--;
                            // Records that a capped purchase has happened; this method only ever
                            // sets the flag to true.
                            if (!Global.Is20DollarIapPurchasedOnce)
                                Global.Is20DollarIapPurchasedOnce = true;
                            // When the last unit is used (for example, the limit drops from 1 to
                            // 0), all Thanksgiving offer UI and the extra labels on every coin and
                            // gem pack are hidden together.
                            if (ThanksGivingEvent.LimitFor20DollarIAPPurchase <= 0)
                            {
                                thanksGivingEvent.thanksGivingOfferPopUp.SetActive(false);
                                thanksGivingEvent.thanksGivingEventDecorations.SetActive(false);
                                thanksGivingEvent.thanksGivingOfferButton.SetActive(false);
                                thanksGivingEvent.thanksGivingBG.SetActive(false);
                                // The loops cover whatever length the label arrays have; an empty
                                // array hides nothing.
                                for (int i = 0; i < iAPMenuUIElements.coinPackExtraLabel.Length; i++)
                                    iAPMenuUIElements.coinPackExtraLabel[i].SetActive(false);
                                for (int i = 0; i < iAPMenuUIElements.gemPackExtraLabel.Length; i++)
                                    iAPMenuUIElements.gemPackExtraLabel[i].SetActive(false);
                                thanksGivingEvent.menuHUDCoinOffer.SetActive(false);
                                thanksGivingEvent.menuHUDGemOffer.SetActive(false);
                            }

                            // Both popups quote the base slot amount.
                            if (isTransactionPending)
                                MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForCoinPack[4].coins + " " + Localization.Get("coins"));
                            else
                                MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + purchaseValueForCoinPack[4].coins + " " + Localization.Get("coins"));
                        }
                        else
                        {
                            // Cap exhausted: restore popup only.
                            if (isTransactionPending)
                                MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForCoinPack[4].coins + " " + Localization.Get("coins"));
                        }
                    }
                    else
                    {
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForCoinPack[4].coins + " " + Localization.Get("coins"));
                    }
                }
                else
                {
                    if (isTransactionPending)
                        MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForCoinPack[4].coins + " " + Localization.Get("coins"));
                }
                break;
            // Regular coin pack 6 uses coin slot 6 and follows the Cyber Monday window instead. It
            // needs ActiveOfferID 4 and the Cyber Monday auto-shown flag, and there is no cooldown
            // check.
            case PackRequested.coinpack6:
                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForCoinPack[6].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForCoinPack[6].gems;
                GameManager.TC += purchaseValueForCoinPack[6].coins;
                GameManager.TG += purchaseValueForCoinPack[6].gems;
                if (thanksGivingEvent.IsTriggerConditionReachedForCyberMondayEvent())
                {
                    if (Global.ActiveOfferID.Equals(4) && Global.IsCyberMondayOfferAutoShownOnce)
                    {
                        // Second grant of slot 6.
                        Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForCoinPack[6].coins;
                        Global.totalGemsEarnedThroughoutTheGame += purchaseValueForCoinPack[6].gems;
                        GameManager.TC += purchaseValueForCoinPack[6].coins;
                        GameManager.TG += purchaseValueForCoinPack[6].gems;
                        // Analytics id for the Cyber Monday second grant.
                        Global.offerID = "cybermonday_100usd_double_payout_offer";
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForCoinPack[6].coins + " " + Localization.Get("coins"));
                        else
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + purchaseValueForCoinPack[6].coins + " " + Localization.Get("coins"));
                    }
                    else
                    {
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForCoinPack[6].coins + " " + Localization.Get("coins"));
                    }
                }
                else
                {
                    if (isTransactionPending)
                        MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForCoinPack[6].coins + " " + Localization.Get("coins"));
                }
                break;
            // Starter gem pack: a plain grant from gem slot 2, the slot also used by gempack3 and
            // christmasOffer_gempack3.
            case PackRequested.starter_gem_pack:
                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForGemPack[2].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForGemPack[2].gems;
                GameManager.TC += purchaseValueForGemPack[2].coins;
                GameManager.TG += purchaseValueForGemPack[2].gems;
                if (isTransactionPending)
                    MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForGemPack[2].gems + " " + Localization.Get("gems"));
                break;
            // Regular gem pack 1 uses gem slot 0 and mirrors coin pack 1: ActiveOfferID 0 and the
            // same three Thanksgiving conditions.
            case PackRequested.gempack1:
                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForGemPack[0].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForGemPack[0].gems;
                GameManager.TC += purchaseValueForGemPack[0].coins;
                GameManager.TG += purchaseValueForGemPack[0].gems;
                if (thanksGivingEvent.IsTriggerConditionReachedForThanksGivingEvent())
                {
                    if (Global.ActiveOfferID.Equals(0) && thanksGivingEvent.IsThanksgivingPopUpAutoShownOnce() && !Global.IsThanksGivingOfferCooldownPeriodOn)
                    {
                        Global.offerID = "nonpayer_1usd_double_payout_offer";
                        // Second grant; for example, 20 gems in the slot give 40 in total.
                        Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForGemPack[0].coins;
                        Global.totalGemsEarnedThroughoutTheGame += purchaseValueForGemPack[0].gems;
                        GameManager.TC += purchaseValueForGemPack[0].coins;
                        GameManager.TG += purchaseValueForGemPack[0].gems;
                        // The popups quote the base gem amount.
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForGemPack[0].gems + " " + Localization.Get("gems"));
                        else
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + purchaseValueForGemPack[0].gems + " " + Localization.Get("gems"));
                    }
                    else
                    {
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForGemPack[0].gems + " " + Localization.Get("gems"));

                    }
                }
                else
                {
                    if (isTransactionPending)
                        MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForGemPack[0].gems + " " + Localization.Get("gems"));

                }
                break;
            // Regular gem pack 2 uses gem slot 1 and is offered when ActiveOfferID is 1.
            case PackRequested.gempack2:
                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForGemPack[1].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForGemPack[1].gems;
                GameManager.TC += purchaseValueForGemPack[1].coins;
                GameManager.TG += purchaseValueForGemPack[1].gems;
                if (thanksGivingEvent.IsTriggerConditionReachedForThanksGivingEvent())
                {
                    if (Global.ActiveOfferID.Equals(1) && thanksGivingEvent.IsThanksgivingPopUpAutoShownOnce() && !Global.IsThanksGivingOfferCooldownPeriodOn)
                    {
                        Global.offerID = "nonpayer_3usd_double_payout_offer";
                        // Second grant of slot 1.
                        Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForGemPack[1].coins;
                        Global.totalGemsEarnedThroughoutTheGame += purchaseValueForGemPack[1].gems;
                        GameManager.TC += purchaseValueForGemPack[1].coins;
                        GameManager.TG += purchaseValueForGemPack[1].gems;
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForGemPack[1].gems + " " + Localization.Get("gems"));
                        else
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + purchaseValueForGemPack[1].gems + " " + Localization.Get("gems"));
                    }
                    else
                    {
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForGemPack[1].gems + " " + Localization.Get("gems"));
                    }
                }
                else
                {
                    if (isTransactionPending)
                        MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForGemPack[1].gems + " " + Localization.Get("gems"));
                }
                break;
            // Regular gem pack 3 uses gem slot 2 and has no offer logic, like coin pack 3.
            case PackRequested.gempack3:
                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForGemPack[2].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForGemPack[2].gems;
                GameManager.TC += purchaseValueForGemPack[2].coins;
                GameManager.TG += purchaseValueForGemPack[2].gems;
                if (isTransactionPending)
                    MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForGemPack[2].gems + " " + Localization.Get("gems"));
                break;
            // Regular gem pack 4 uses gem slot 3 and is offered when ActiveOfferID is 2.
            case PackRequested.gempack4:
                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForGemPack[3].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForGemPack[3].gems;
                GameManager.TC += purchaseValueForGemPack[3].coins;
                GameManager.TG += purchaseValueForGemPack[3].gems;
                if (thanksGivingEvent.IsTriggerConditionReachedForThanksGivingEvent())
                {
                    if (Global.ActiveOfferID.Equals(2) && thanksGivingEvent.IsThanksgivingPopUpAutoShownOnce() && !Global.IsThanksGivingOfferCooldownPeriodOn)
                    {
                        Global.offerID = "nonpayer_10usd_double_payout_offer";
                        // Second grant of slot 3.
                        Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForGemPack[3].coins;
                        Global.totalGemsEarnedThroughoutTheGame += purchaseValueForGemPack[3].gems;
                        GameManager.TC += purchaseValueForGemPack[3].coins;
                        GameManager.TG += purchaseValueForGemPack[3].gems;
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForGemPack[3].gems + " " + Localization.Get("gems"));
                        else
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + purchaseValueForGemPack[3].gems + " " + Localization.Get("gems"));
                    }
                    else
                    {
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForGemPack[3].gems + " " + Localization.Get("gems"));
                    }
                }
                else
                {
                    if (isTransactionPending)
                        MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForGemPack[3].gems + " " + Localization.Get("gems"));
                }
                break;
            // Regular gem pack 5 uses gem slot 4 and is offered when ActiveOfferID is 3. It shares
            // the LimitFor20DollarIAPPurchase cap with coin pack 5.
            case PackRequested.gempack5:
                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForGemPack[4].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForGemPack[4].gems;
                GameManager.TC += purchaseValueForGemPack[4].coins;
                GameManager.TG += purchaseValueForGemPack[4].gems;
                if (thanksGivingEvent.IsTriggerConditionReachedForThanksGivingEvent())
                {
                    if (Global.ActiveOfferID.Equals(3) && thanksGivingEvent.IsThanksgivingPopUpAutoShownOnce() && !Global.IsThanksGivingOfferCooldownPeriodOn)
                    {
                        // Same cap test as coin pack 5.
                        if (ThanksGivingEvent.LimitFor20DollarIAPPurchase > 0)
                        {
                            SetOfferIDForThanksgivingAnalytics();
                            Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForGemPack[4].coins;
                            Global.totalGemsEarnedThroughoutTheGame += purchaseValueForGemPack[4].gems;
                            // Consumes one unit of the shared cap; a coin pack 5 purchase and a
                            // gem pack 5 purchase each take one unit.
                            ThanksGivingEvent.LimitFor20DollarIAPPurchase--;
                            if (!Global.Is20DollarIapPurchasedOnce)
                                Global.Is20DollarIapPurchasedOnce = true;
                            // Hides the Thanksgiving UI and the pack labels once the cap reaches
                            // zero.
                            if (ThanksGivingEvent.LimitFor20DollarIAPPurchase <= 0)
                            {
                                thanksGivingEvent.thanksGivingOfferPopUp.SetActive(false);
                                thanksGivingEvent.thanksGivingEventDecorations.SetActive(false);
                                thanksGivingEvent.thanksGivingOfferButton.SetActive(false);
                                thanksGivingEvent.thanksGivingBG.SetActive(false);
                                for (int i = 0; i < iAPMenuUIElements.coinPackExtraLabel.Length; i++)
                                    iAPMenuUIElements.coinPackExtraLabel[i].SetActive(false);
                                for (int i = 0; i < iAPMenuUIElements.gemPackExtraLabel.Length; i++)
                                    iAPMenuUIElements.gemPackExtraLabel[i].SetActive(false);
                                thanksGivingEvent.menuHUDCoinOffer.SetActive(false);
                                thanksGivingEvent.menuHUDGemOffer.SetActive(false);
                            }
                            // The Global totals were raised before the cap step and GameManager.TC
                            // and TG after it. Both receive the slot amount once more in this
                            // branch.
                            GameManager.TC += purchaseValueForGemPack[4].coins;
                            GameManager.TG += purchaseValueForGemPack[4].gems;
                            if (isTransactionPending)
                                MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForGemPack[4].gems + " " + Localization.Get("gems"));
                            else
                                MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + purchaseValueForGemPack[4].gems + " " + Localization.Get("gems"));
                        }
                        else
                        {
                            if (isTransactionPending)
                                MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForGemPack[4].gems + " " + Localization.Get("gems"));
                        }
                    }
                    else
                    {
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForGemPack[4].gems + " " + Localization.Get("gems"));
                    }
                }
                else
                {
                    if (isTransactionPending)
                        MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForGemPack[4].gems + " " + Localization.Get("gems"));
                }
                if (isTransactionPending)
                    MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForGemPack[4].gems + " " + Localization.Get("gems"));
                break;

            // Regular gem pack 6 uses gem slot 6 and the Cyber Monday offer with ActiveOfferID 4.
            case PackRequested.gempack6:
                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForGemPack[6].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForGemPack[6].gems;
                GameManager.TC += purchaseValueForGemPack[6].coins;
                GameManager.TG += purchaseValueForGemPack[6].gems;
                if (thanksGivingEvent.IsTriggerConditionReachedForCyberMondayEvent())
                {
                    if (Global.ActiveOfferID.Equals(4) && Global.IsCyberMondayOfferAutoShownOnce)
                    {
                        // Second grant of slot 6.
                        Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForGemPack[6].coins;
                        Global.totalGemsEarnedThroughoutTheGame += purchaseValueForGemPack[6].gems;
                        GameManager.TC += purchaseValueForGemPack[6].coins;
                        GameManager.TG += purchaseValueForGemPack[6].gems;
                        Global.offerID = "cybermonday_100usd_double_payout_offer";
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForGemPack[6].gems + " " + Localization.Get("gems"));
                        else
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + purchaseValueForGemPack[6].gems + " " + Localization.Get("gems"));
                    }
                    else
                    {
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForGemPack[6].gems + " " + Localization.Get("gems"));
                    }
                }
                else
                {
                    if (isTransactionPending)
                        MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + purchaseValueForGemPack[6].gems + " " + Localization.Get("gems"));
                }
                break;
            // Combo pack 1 reads both its coins and its gems from coin-table slot 5, which
            // easterOffer_comboPack also reads. It has no event or payer conditions.
            case PackRequested.combopack1:
                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForCoinPack[5].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForCoinPack[5].gems;
                GameManager.TC += purchaseValueForCoinPack[5].coins;
                GameManager.TG += purchaseValueForCoinPack[5].gems;
                     
                    Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForCoinPack[5].coins;
                    Global.totalGemsEarnedThroughoutTheGame += purchaseValueForCoinPack[5].gems;
                    GameManager.TC += purchaseValueForCoinPack[5].coins;
                    GameManager.TG += purchaseValueForCoinPack[5].gems;
                    if (isTransactionPending)
                        MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + " " + purchaseValueForCoinPack[5].coins * 2 + " " + Localization.Get("coins") + " & " + purchaseValueForCoinPack[5].gems * 2 + " " + Localization.Get("gems"));
                    else
                        MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + purchaseValueForCoinPack[5].coins + " " + Localization.Get("coins") + " & " + purchaseValueForCoinPack[5].gems + " " + Localization.Get("gems"));
                
                break;
            // The Easter combo pack also draws on coin slot 5, and both of its popups quote twice
            // the slot amounts.
            case PackRequested.easterOffer_comboPack:
                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForCoinPack[5].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForCoinPack[5].gems;
                GameManager.TC += purchaseValueForCoinPack[5].coins;
                GameManager.TG += purchaseValueForCoinPack[5].gems;
                
                    Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForCoinPack[5].coins;
                    Global.totalGemsEarnedThroughoutTheGame += purchaseValueForCoinPack[5].gems;
                    GameManager.TC += purchaseValueForCoinPack[5].coins;
                    GameManager.TG += purchaseValueForCoinPack[5].gems;
                
                    GameManager.TC += purchaseValueForCoinPack[5].coins;
                    GameManager.TG += purchaseValueForCoinPack[5].gems;
                if (isTransactionPending)
                    MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + " " + purchaseValueForCoinPack[5].coins * 2 + " " + Localization.Get("coins") + " & " + purchaseValueForCoinPack[5].gems * 2 + " " + Localization.Get("gems"));
                else
                    MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + purchaseValueForCoinPack[5].coins * 2 + " " + Localization.Get("coins") + " & " + purchaseValueForCoinPack[5].gems * 2 + " " + Localization.Get("gems"));
                break;
            // Starter coin pack 1 uses coin slot 7. Both popups quote half the slot's coins,
            // truncated: 5000 shows as 2500, and so does 5001.
            case PackRequested.starter_coin_pack1:
                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForCoinPack[7].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForCoinPack[7].gems;
                GameManager.TC += purchaseValueForCoinPack[7].coins;
                GameManager.TG += purchaseValueForCoinPack[7].gems;
                if (isTransactionPending)
                    MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + " " + purchaseValueForCoinPack[7].coins / 2 + " " + Localization.Get("coins"));
                else
                    MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + purchaseValueForCoinPack[7].coins / 2 + " " + Localization.Get("coins"));
                break;
            // Starter gem pack 1 uses gem slot 7 and quotes half its gems; for example, 100 shows
            // as 50.
            case PackRequested.starter_gem_pack1:
                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForGemPack[7].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForGemPack[7].gems;
                GameManager.TC += purchaseValueForGemPack[7].coins;
                GameManager.TG += purchaseValueForGemPack[7].gems;
                if (isTransactionPending)
                    MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + " " + purchaseValueForGemPack[7].gems / 2 + " " + Localization.Get("gems"));
                else
                    MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + purchaseValueForGemPack[7].gems / 2 + " " + Localization.Get("gems"));
                break;
            // Offer coin pack 1 uses coin slot 8 and quotes half its coins.
            case PackRequested.offer_coin_pack1:
                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForCoinPack[8].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForCoinPack[8].gems;
                GameManager.TC += purchaseValueForCoinPack[8].coins;
                GameManager.TG += purchaseValueForCoinPack[8].gems;
                if (isTransactionPending)
                    MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + " " + purchaseValueForCoinPack[8].coins / 2 + " " + Localization.Get("coins"));
                else
                    MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + purchaseValueForCoinPack[8].coins / 2 + " " + Localization.Get("coins"));

                break;
            // Offer coin pack 2 uses coin slot 9, the highest coin index read here, so the coin
            // table needs at least 10 entries.
            case PackRequested.offer_coin_pack2:
                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForCoinPack[9].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForCoinPack[9].gems;
                GameManager.TC += purchaseValueForCoinPack[9].coins;
                GameManager.TG += purchaseValueForCoinPack[9].gems;
                if (isTransactionPending)
                    MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + " " + purchaseValueForCoinPack[9].coins / 2 + " " + Localization.Get("coins"));
                else
                    MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + purchaseValueForCoinPack[9].coins / 2 + " " + Localization.Get("coins"));

                break;
            // Offer gem pack 1 uses gem slot 8 and quotes half its gems.
            case PackRequested.offer_gem_pack1:
                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForGemPack[8].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForGemPack[8].gems;
                GameManager.TC += purchaseValueForGemPack[8].coins;
                GameManager.TG += purchaseValueForGemPack[8].gems;
                if (isTransactionPending)
                    MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + " " + purchaseValueForGemPack[8].gems / 2 + " " + Localization.Get("gems"));
                else
                    MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + purchaseValueForGemPack[8].gems / 2 + " " + Localization.Get("gems"));

                break;
            // Offer gem pack 2 uses gem slot 9, so the gem table also needs at least 10 entries.
            case PackRequested.offer_gem_pack2:
                Global.totalCoinsEarnedThroughoutTheGame += purchaseValueForGemPack[9].coins;
                Global.totalGemsEarnedThroughoutTheGame += purchaseValueForGemPack[9].gems;
                GameManager.TC += purchaseValueForGemPack[9].coins;
                GameManager.TG += purchaseValueForGemPack[9].gems;
                if (isTransactionPending)
                    MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + " " + purchaseValueForGemPack[9].gems / 2 + " " + Localization.Get("gems"));
                else
                    MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + purchaseValueForGemPack[9].gems / 2 + " " + Localization.Get("gems"));
                break;
            // Starter offer for NonPayers, priced from the server config entry nonPayerData[0].
            case PackRequested.npu_starter_offer:
                // One-time bookkeeping: while the terminated flag stays set, later starter
                // purchases skip this block. The started flag is cleared and the offer name is
                // recorded.
                if (!Global.IsPeriodicOfferTerminatedEventSent)
                {
                    Global.IsPeriodicOfferTerminatedEventSent = true;
                    Global.IsPeriodicOfferStartedEventSent = false;
                    Global.offerNameForSpecialOffer = "install_starter_pack";
                }
                // offerPercent has no local declaration, so this writes a class member that keeps
                // the value after the method ends.
                offerPercent = SessionHandler.instance.serverDataConfigHandler.nonPayerData[0].coin_multiplier;
                // gemPercent, coin, gem, extraCoins and extraGems are declared in this case but
                // scoped to the whole switch block, and later cases assign them without declaring
                // them. Removing or moving these declarations breaks those cases at compile time.
                int gemPercent = SessionHandler.instance.serverDataConfigHandler.nonPayerData[0].gem_multiplier;
                // Multipliers are percentages: coin_Amount 10000 with coin_multiplier 200 gives
                // 20000, and with 150 gives 15000. Truncation applies, so 333 at 50 gives 166.
                int coin = SessionHandler.instance.serverDataConfigHandler.nonPayerData[0].coin_Amount * offerPercent / 100;
                int gem = SessionHandler.instance.serverDataConfigHandler.nonPayerData[0].gem_Amount * gemPercent / 100;
                GameManager.TC += coin;
                GameManager.TG += gem;
                Global.totalCoinsEarnedThroughoutTheGame += coin;
                Global.totalGemsEarnedThroughoutTheGame += gem;
                int extraCoins = coin;
                // The gems shown are the part above the base. gem_Amount 50 at 200 percent gives
                // gem 100 and extraGems 50; at 100 percent extraGems is 0, and below 100 it goes
                // negative.
                int extraGems = gem - SessionHandler.instance.serverDataConfigHandler.nonPayerData[0].gem_Amount;
                // offerType picks the popup wording: 0 quotes coins, 1 quotes gems, and 2 and 3
                // quote both. Any other value shows no popup, but the amounts have already been
                // credited.
                switch (SessionHandler.instance.serverDataConfigHandler.nonPayerData[0].offerType)
                {
                    case 0:
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + " " + extraCoins + " " + Localization.Get("coins"));
                        else
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + extraCoins + " " + Localization.Get("coins"));
                        break;
                    case 1:
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + " " + extraGems + " " + Localization.Get("gems"));
                        else
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + extraGems + " " + Localization.Get("gems"));
                        break;
                    case 2:
                    case 3:
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + " " + extraCoins + " " + Localization.Get("coins") + " & " + extraGems + " " + Localization.Get("gems"));
                        else
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + extraCoins + " " + Localization.Get("coins") + " & " + extraGems + " " + Localization.Get("gems"));
                        break;
                }
                break;
            // The fortnightly and monthly NonPayer offers share one block and read the same
            // nonPayerData[0] entry as the starter offer, without the one-time flags.
            case PackRequested.npu_fortnightly_offer:
            case PackRequested.npu_monthly_offer:
                // Variables declared in the starter case are reused here by assignment only.
                offerPercent = SessionHandler.instance.serverDataConfigHandler.nonPayerData[0].coin_multiplier;
                gemPercent = SessionHandler.instance.serverDataConfigHandler.nonPayerData[0].gem_multiplier;
                coin = SessionHandler.instance.serverDataConfigHandler.nonPayerData[0].coin_Amount * offerPercent / 100;
                gem = SessionHandler.instance.serverDataConfigHandler.nonPayerData[0].gem_Amount * gemPercent / 100;
                GameManager.TC += coin;
                GameManager.TG += gem;
                Global.totalCoinsEarnedThroughoutTheGame += coin;
                Global.totalGemsEarnedThroughoutTheGame += gem;
                extraCoins = coin;
                // Same base subtraction as in the starter case: an 80-gem base at 150 percent
                // gives 120 gems and extraGems 40.
                extraGems = gem - SessionHandler.instance.serverDataConfigHandler.nonPayerData[0].gem_Amount;
                // Same offerType mapping; an unknown value grants the amounts with no popup.
                switch (SessionHandler.instance.serverDataConfigHandler.nonPayerData[0].offerType)
                {
                    case 0:
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + " " + extraCoins + " " + Localization.Get("coins"));
                        else
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + extraCoins + " " + Localization.Get("coins"));
                        break;
                    case 1:
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + " " + extraGems + " " + Localization.Get("gems"));
                        else
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + extraGems + " " + Localization.Get("gems"));
                        break;
                    case 2:
                    case 3:
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + " " + extraCoins + " " + Localization.Get("coins") + " & " + extraGems + " " + Localization.Get("gems"));
                        else
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + extraCoins + " " + Localization.Get("coins") + " & " + extraGems + " " + Localization.Get("gems"));
                        break;
                }
                break;
            // Payer monthly offer 1 uses payerData[0].
            case PackRequested.pu_monthly_offer1:
                offerPercent = SessionHandler.instance.serverDataConfigHandler.payerData[0].coin_multiplier;
                gemPercent = SessionHandler.instance.serverDataConfigHandler.payerData[0].gem_multiplier;
                // Example: coin_Amount 50000 at 150 percent gives 75000.
                coin = SessionHandler.instance.serverDataConfigHandler.payerData[0].coin_Amount * offerPercent / 100;
                gem = SessionHandler.instance.serverDataConfigHandler.payerData[0].gem_Amount * gemPercent / 100;
                GameManager.TC += coin;
                GameManager.TG += gem;
                Global.totalCoinsEarnedThroughoutTheGame += coin;
                Global.totalGemsEarnedThroughoutTheGame += gem;
                // Payer offers quote only the added coins: 75000 minus the 50000 base is 25000.
                extraCoins = coin - SessionHandler.instance.serverDataConfigHandler.payerData[0].coin_Amount;
                extraGems = gem - SessionHandler.instance.serverDataConfigHandler.payerData[0].gem_Amount;
                // offerType, read from the same payerData entry, decides the wording.
                switch (SessionHandler.instance.serverDataConfigHandler.payerData[0].offerType)
                {
                    case 0:
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + " " + extraCoins + " " + Localization.Get("coins"));
                        else
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + extraCoins + " " + Localization.Get("coins"));
                        break;
                    case 1:
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + " " + extraGems + " " + Localization.Get("gems"));
                        else
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + extraGems + " " + Localization.Get("gems"));
                        break;
                    case 2:
                    case 3:
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + " " + extraCoins + " " + Localization.Get("coins") + " & " + extraGems + " " + Localization.Get("gems"));
                        else
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + extraCoins + " " + Localization.Get("coins") + " & " + extraGems + " " + Localization.Get("gems"));
                        break;
                }
                break;
            // Payer monthly offer 2 uses payerData[1].
            case PackRequested.pu_monthly_offer2:
                offerPercent = SessionHandler.instance.serverDataConfigHandler.payerData[1].coin_multiplier;
                gemPercent = SessionHandler.instance.serverDataConfigHandler.payerData[1].gem_multiplier;
                // Example: 100000 coins at 200 percent gives 200000 and extraCoins 100000.
                coin = SessionHandler.instance.serverDataConfigHandler.payerData[1].coin_Amount * offerPercent / 100;
                gem = SessionHandler.instance.serverDataConfigHandler.payerData[1].gem_Amount * gemPercent / 100;
                GameManager.TC += coin;
                GameManager.TG += gem;
                Global.totalCoinsEarnedThroughoutTheGame += coin;
                Global.totalGemsEarnedThroughoutTheGame += gem;
                extraCoins = coin - SessionHandler.instance.serverDataConfigHandler.payerData[1].coin_Amount;
                extraGems = gem - SessionHandler.instance.serverDataConfigHandler.payerData[1].gem_Amount;
                switch (SessionHandler.instance.serverDataConfigHandler.payerData[1].offerType)
                {
                    case 0:
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + " " + extraCoins + " " + Localization.Get("coins"));
                        else
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + extraCoins + " " + Localization.Get("coins"));
                        break;
                    case 1:
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + " " + extraGems + " " + Localization.Get("gems"));
                        else
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + extraGems + " " + Localization.Get("gems"));
                        break;
                    case 2:
                    case 3:
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + " " + extraCoins + " " + Localization.Get("coins") + " & " + extraGems + " " + Localization.Get("gems"));
                        else
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + extraCoins + " " + Localization.Get("coins") + " & " + extraGems + " " + Localization.Get("gems"));
                        break;
                }
                break;
            // Payer monthly offer 3 uses payerData[2], the highest payer index read, so payerData
            // needs at least 3 entries.
            case PackRequested.pu_monthly_offer3:
                offerPercent = SessionHandler.instance.serverDataConfigHandler.payerData[2].coin_multiplier;
                gemPercent = SessionHandler.instance.serverDataConfigHandler.payerData[2].gem_multiplier;
                // Example: 250000 at 120 percent gives 300000, of which 50000 is shown as extra.
                coin = SessionHandler.instance.serverDataConfigHandler.payerData[2].coin_Amount * offerPercent / 100;
                gem = SessionHandler.instance.serverDataConfigHandler.payerData[2].gem_Amount * gemPercent / 100;
                GameManager.TC += coin;
                GameManager.TG += gem;
                Global.totalCoinsEarnedThroughoutTheGame += coin;
                Global.totalGemsEarnedThroughoutTheGame += gem;
                extraCoins = coin - SessionHandler.instance.serverDataConfigHandler.payerData[2].coin_Amount;
                extraGems = gem - SessionHandler.instance.serverDataConfigHandler.payerData[2].gem_Amount;
                switch (SessionHandler.instance.serverDataConfigHandler.payerData[2].offerType)
                {
                    case 0:
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + " " + extraCoins + " " + Localization.Get("coins"));
                        else
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + extraCoins + " " + Localization.Get("coins"));
                        break;
                    case 1:
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + " " + extraGems + " " + Localization.Get("gems"));
                        else
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + extraGems + " " + Localization.Get("gems"));
                        break;
                    case 2:
                    case 3:
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + " " + extraCoins + " " + Localization.Get("coins") + " & " + extraGems + " " + Localization.Get("gems"));
                        else
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + extraCoins + " " + Localization.Get("coins") + " & " + extraGems + " " + Localization.Get("gems"));
                        break;
                }
                break;

            // Payer fortnightly offer 1 reads payerData[0], the same entry as monthly offer 1, so
            // the two grant identical amounts under the same config.
            case PackRequested.pu_fortnightly_offer1:
                offerPercent = SessionHandler.instance.serverDataConfigHandler.payerData[0].coin_multiplier;
                gemPercent = SessionHandler.instance.serverDataConfigHandler.payerData[0].gem_multiplier;
                coin = SessionHandler.instance.serverDataConfigHandler.payerData[0].coin_Amount * offerPercent / 100;
                gem = SessionHandler.instance.serverDataConfigHandler.payerData[0].gem_Amount * gemPercent / 100;
                GameManager.TC += coin;
                GameManager.TG += gem;
                Global.totalCoinsEarnedThroughoutTheGame += coin;
                Global.totalGemsEarnedThroughoutTheGame += gem;
                extraCoins = coin - SessionHandler.instance.serverDataConfigHandler.payerData[0].coin_Amount;
                extraGems = gem - SessionHandler.instance.serverDataConfigHandler.payerData[0].gem_Amount;
                switch (SessionHandler.instance.serverDataConfigHandler.payerData[0].offerType)
                {
                    case 0:
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + " " + extraCoins + " " + Localization.Get("coins"));
                        else
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + extraCoins + " " + Localization.Get("coins"));
                        break;
                    case 1:
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + " " + extraGems + " " + Localization.Get("gems"));
                        else
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + extraGems + " " + Localization.Get("gems"));
                        break;
                    case 2:
                    case 3:
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + " " + extraCoins + " " + Localization.Get("coins") + " & " + extraGems + " " + Localization.Get("gems"));
                        else
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + extraCoins + " " + Localization.Get("coins") + " & " + extraGems + " " + Localization.Get("gems"));
                        break;
                }
                break;
            // Fortnightly offer 2 shares payerData[1] with monthly offer 2.
            case PackRequested.pu_fortnightly_offer2:
                offerPercent = SessionHandler.instance.serverDataConfigHandler.payerData[1].coin_multiplier;
                gemPercent = SessionHandler.instance.serverDataConfigHandler.payerData[1].gem_multiplier;
                coin = SessionHandler.instance.serverDataConfigHandler.payerData[1].coin_Amount * offerPercent / 100;
                gem = SessionHandler.instance.serverDataConfigHandler.payerData[1].gem_Amount * gemPercent / 100;
                GameManager.TC += coin;
                GameManager.TG += gem;
                Global.totalCoinsEarnedThroughoutTheGame += coin;
                Global.totalGemsEarnedThroughoutTheGame += gem;
                extraCoins = coin - SessionHandler.instance.serverDataConfigHandler.payerData[1].coin_Amount;
                extraGems = gem - SessionHandler.instance.serverDataConfigHandler.payerData[1].gem_Amount;
                switch (SessionHandler.instance.serverDataConfigHandler.payerData[1].offerType)
                {
                    case 0:
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + " " + extraCoins + " " + Localization.Get("coins"));
                        else
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + extraCoins + " " + Localization.Get("coins"));
                        break;
                    case 1:
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + " " + extraGems + " " + Localization.Get("gems"));
                        else
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + extraGems + " " + Localization.Get("gems"));
                        break;
                    case 2:
                    case 3:
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + " " + extraCoins + " " + Localization.Get("coins") + " & " + extraGems + " " + Localization.Get("gems"));
                        else
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + extraCoins + " " + Localization.Get("coins") + " & " + extraGems + " " + Localization.Get("gems"));
                        break;
                }
                break;
            // Fortnightly offer 3 shares payerData[2] with monthly offer 3.
            case PackRequested.pu_fortnightly_offer3:
                offerPercent = SessionHandler.instance.serverDataConfigHandler.payerData[2].coin_multiplier;
                gemPercent = SessionHandler.instance.serverDataConfigHandler.payerData[2].gem_multiplier;
                coin = SessionHandler.instance.serverDataConfigHandler.payerData[2].coin_Amount * offerPercent / 100;
                gem = SessionHandler.instance.serverDataConfigHandler.payerData[2].gem_Amount * gemPercent / 100;
                GameManager.TC += coin;
                GameManager.TG += gem;
                Global.totalCoinsEarnedThroughoutTheGame += coin;
                Global.totalGemsEarnedThroughoutTheGame += gem;
                extraCoins = coin - SessionHandler.instance.serverDataConfigHandler.payerData[2].coin_Amount;
                extraGems = gem - SessionHandler.instance.serverDataConfigHandler.payerData[2].gem_Amount;
                switch (SessionHandler.instance.serverDataConfigHandler.payerData[2].offerType)
                {
                    case 0:
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + " " + extraCoins + " " + Localization.Get("coins"));
                        else
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + extraCoins + " " + Localization.Get("coins"));
                        break;
                    case 1:
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + " " + extraGems + " " + Localization.Get("gems"));
                        else
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + extraGems + " " + Localization.Get("gems"));
                        break;
                    case 2:
                    case 3:
                        if (isTransactionPending)
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + " " + extraCoins + " " + Localization.Get("coins") + " & " + extraGems + " " + Localization.Get("gems"));
                        else
                            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + extraCoins + " " + Localization.Get("coins") + " & " + extraGems + " " + Localization.Get("gems"));
                        break;
                }
                break;
            // Anniversary packs use fixed amounts and percents written in code instead of the
            // tables or the server config. Here 15000 * 200 / 100 = 30000 coins are credited; gem
            // is 0 * 100 / 100, so no gems are added.
            case PackRequested.coin_pack2_npu_anniversary_offer:
                offerPercent = 200;
                gemPercent = 100;
                coin = 15000 * offerPercent / 100;
                gem = 0 * gemPercent / 100;
                GameManager.TC += coin;
                GameManager.TG += gem;
                Global.totalCoinsEarnedThroughoutTheGame += coin;
                Global.totalGemsEarnedThroughoutTheGame += gem;
                // OfferBuyCount is a class member raised by every anniversary pack.
                OfferBuyCount++;
                // The popup quotes only the extra: 30000 - 15000 = 15000 coins.
                extraCoins = coin - 15000;
                extraGems = gem;
                if (isTransactionPending)
                    MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + " " + extraCoins + " " + Localization.Get("coins"));
                else
                    MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + extraCoins + " " + Localization.Get("coins"));
                break;
            // 35000 at 200 percent credits 70000 coins, and the extra shown is 35000.
            case PackRequested.coin_pack3_npu_anniversary_offer:
                offerPercent = 200;
                gemPercent = 100;
                coin = 35000 * offerPercent / 100;
                gem = 0 * gemPercent / 100;
                GameManager.TC += coin;
                GameManager.TG += gem;
                Global.totalCoinsEarnedThroughoutTheGame += coin;
                Global.totalGemsEarnedThroughoutTheGame += gem;
                OfferBuyCount++;
                extraCoins = coin - 35000;
                extraGems = gem;
                if (isTransactionPending)
                    MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + " " + extraCoins + " " + Localization.Get("coins"));
                else
                    MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + extraCoins + " " + Localization.Get("coins"));
                break;
            // 100000 at 200 percent credits 200000 coins, and the extra shown is 100000.
            case PackRequested.coin_pack4_pu_anniversary_offer:
                offerPercent = 200;
                gemPercent = 100;
                coin = 100000 * offerPercent / 100;
                gem = 0 * gemPercent / 100;
                GameManager.TC += coin;
                GameManager.TG += gem;
                Global.totalCoinsEarnedThroughoutTheGame += coin;
                Global.totalGemsEarnedThroughoutTheGame += gem;
                OfferBuyCount++;
                extraCoins = coin - 100000;
                extraGems = gem;
                if (isTransactionPending)
                    MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + " " + extraCoins + " " + Localization.Get("coins"));
                else
                    MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + extraCoins + " " + Localization.Get("coins"));
                break;
            // 1000000 at 300 percent: the product 300000000 stays within int range and gives
            // 3000000 coins, with 2000000 shown as extra.
            case PackRequested.coin_pack6_pu_anniversary_offer:
                offerPercent = 300;
                gemPercent = 100;
                coin = 1000000 * offerPercent / 100;
                gem = 0 * gemPercent / 100;
                GameManager.TC += coin;
                GameManager.TG += gem;
                Global.totalCoinsEarnedThroughoutTheGame += coin;
                Global.totalGemsEarnedThroughoutTheGame += gem;
                OfferBuyCount++;
                extraCoins = coin - 1000000;
                extraGems = gem;
                if (isTransactionPending)
                    MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + " " + extraCoins + " " + Localization.Get("coins"));
                else
                    MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + extraCoins + " " + Localization.Get("coins"));
                break;
            // Gem pack, so coin is 0. 60 at 200 percent credits 120 gems, with 60 shown as extra.
            case PackRequested.gem_pack3_npu_anniversary_offer:
                offerPercent = 100;
                gemPercent = 200;
                coin = 0 * offerPercent / 100;
                gem = 60 * gemPercent / 100;
                GameManager.TC += coin;
                GameManager.TG += gem;
                Global.totalCoinsEarnedThroughoutTheGame += coin;
                Global.totalGemsEarnedThroughoutTheGame += gem;
                OfferBuyCount++;
                extraCoins = coin;
                extraGems = gem - 60;
                if (isTransactionPending)
                    MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + " " + extraGems + " " + Localization.Get("gems"));
                else
                    MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + extraGems + " " + Localization.Get("gems"));
                break;
            // 300 at 200 percent credits 600 gems, with an extra of 300.
            case PackRequested.gem_pack4_pu_anniversary_offer:
                offerPercent = 100;
                gemPercent = 200;
                coin = 0 * offerPercent / 100;
                gem = 300 * gemPercent / 100;
                GameManager.TC += coin;
                GameManager.TG += gem;
                Global.totalCoinsEarnedThroughoutTheGame += coin;
                Global.totalGemsEarnedThroughoutTheGame += gem;
                OfferBuyCount++;
                extraCoins = coin;
                extraGems = gem - 300;
                if (isTransactionPending)
                    MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + " " + extraGems + " " + Localization.Get("gems"));
                else
                    MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + extraGems + " " + Localization.Get("gems"));
                break;
            // 125 at 200 percent credits 250 gems, with an extra of 125.
            case PackRequested.gem_pack5_npu_anniversary_offer:
                offerPercent = 100;
                gemPercent = 200;
                coin = 0 * offerPercent / 100;
                gem = 125 * gemPercent / 100;
                GameManager.TC += coin;
                GameManager.TG += gem;
                Global.totalCoinsEarnedThroughoutTheGame += coin;
                Global.totalGemsEarnedThroughoutTheGame += gem;
                OfferBuyCount++;
                extraCoins = coin;
                extraGems = gem - 125;
                if (isTransactionPending)
                    MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + " " + extraGems + " " + Localization.Get("gems"));
                else
                    MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + extraGems + " " + Localization.Get("gems"));
                break;
            // 5000 at 300 percent credits 15000 gems, with an extra of 10000.
            case PackRequested.gem_pack6_pu_anniversary_offer:
                offerPercent = 100;
                gemPercent = 300;
                coin = 0 * offerPercent / 100;
                gem = 5000 * gemPercent / 100;
                GameManager.TC += coin;
                GameManager.TG += gem;
                Global.totalCoinsEarnedThroughoutTheGame += coin;
                Global.totalGemsEarnedThroughoutTheGame += gem;
                OfferBuyCount++;
                extraCoins = coin;
                extraGems = gem - 5000;
                if (isTransactionPending)
                    MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + " " + extraGems + " " + Localization.Get("gems"));
                else
                    MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + extraGems + " " + Localization.Get("gems"));
                break;
            // The combo credits both currencies: 100000 coins at 300 percent give 300000 (extra
            // 200000), and 750 gems at 300 percent give 2250 (extra 1500). The popup quotes both
            // extras.
            case PackRequested.combo_pack_pu_anniversary_offer:
                offerPercent = 300;
                gemPercent = 300;
                coin = 100000 * offerPercent / 100;
                gem = 750 * gemPercent / 100;
                GameManager.TC += coin;
                GameManager.TG += gem;
                Global.totalCoinsEarnedThroughoutTheGame += coin;
                Global.totalGemsEarnedThroughoutTheGame += gem;
                OfferBuyCount++;
                extraCoins = coin - 100000;
                extraGems = gem - 750;
                if (isTransactionPending)
                    MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + " " + extraCoins + " " + Localization.Get("coins") + " & " + extraGems + " " + Localization.Get("gems"));
                else
                    MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + extraCoins + " " + Localization.Get("coins") + " & " + extraGems + " " + Localization.Get("gems"));
                break;

            // Mini-store combo packs take their amounts from MiniStoreScript statics and show no
            // popup here, whatever isTransactionPending is. ProcessComplete is called only after
            // both currencies are credited.
            case PackRequested.combo_pack_cms_5:
                GameManager.TC += MiniStoreScript.coinsOne;
                GameManager.TG += MiniStoreScript.gemsOne;
                Global.totalCoinsEarnedThroughoutTheGame += MiniStoreScript.coinsOne;
                Global.totalGemsEarnedThroughoutTheGame += MiniStoreScript.gemsOne;
                MiniStoreScript.instance.ProcessComplete();
                break;
            // The second mini-store combo uses the coinsTwo and gemsTwo values.
            case PackRequested.combo_pack_cms_10:
                GameManager.TC += MiniStoreScript.coinsTwo;
                GameManager.TG += MiniStoreScript.gemsTwo;
                Global.totalCoinsEarnedThroughoutTheGame += MiniStoreScript.coinsTwo;
                Global.totalGemsEarnedThroughoutTheGame += MiniStoreScript.gemsTwo;
                MiniStoreScript.instance.ProcessComplete();
                break;
            // Server-driven cascade pack: the amounts come from purchasedElement, which must be
            // set and must hold numeric strings. int.Parse throws a FormatException on non-numeric
            // text and an ArgumentNullException on a null string.
            case PackRequested.cascade:
                {
                    // Cascade multipliers are whole factors with no division by 100: coinRewarded
                    // 500 and offerCoinMultipier 2 give 1000 coins.
                    offerPercent = int.Parse(purchasedElement.offerCoinMultipier);
                    gemPercent = int.Parse(purchasedElement.offerGemMultipier);
                    coin = int.Parse(purchasedElement.coinRewarded) * offerPercent;
                    gem = int.Parse(purchasedElement.gemRewarded) * gemPercent;
                    // presentCascadeSKU, presentCascadeCoins and presentCascadeGems record this
                    // purchase in class members and keep it after purchasedElement is cleared
                    // below.
                    presentCascadeSKU = purchasedElement.skuName;
                    presentCascadeCoins = coin;
                    presentCascadeGems = gem;
                    GameManager.TC += coin;
                    GameManager.TG += gem;
                    Global.totalCoinsEarnedThroughoutTheGame += coin;
                    Global.totalGemsEarnedThroughoutTheGame += gem;
                    // Every entry whose id matches is decremented; the loop does not stop at the
                    // first match.
                    List<IAPElementData> list = IAPMenuUIElements.elementDataList.list;
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (list[i].id == purchasedElement.id)
                        {
                            Debug.LogError(purchasedElement.id);
                            // maxCount is stored as a string, so 3 becomes 2 after parsing,
                            // decrementing and converting back. There is no floor, so 0 becomes
                            // -1.
                            int maxCont = int.Parse(list[i].maxCount);
                            maxCont--;
                            IAPMenuUIElements.elementDataList.list[i].maxCount=maxCont.ToString();
                            // SaveOfferData runs once per matching entry, right after that entry
                            // changes.
                            PBManager.instance.SaveOfferData();
                        }
                    }
                    // The extras are the part above the base: 1000 - 500 = 500 coins, and a factor
                    // of 1 leaves 0.
                    extraCoins = coin - int.Parse(purchasedElement.coinRewarded);
                    extraGems = gem - int.Parse(purchasedElement.gemRewarded);
                    // The message parts default to empty, so a side with no extra drops out of the
                    // text.
                    string coinStr = string.Empty,gemStr=string.Empty,and=string.Empty;
                    // When both sides are positive they are joined with &, giving text such as 500
                    // coins&20 gems. If both extras are zero or negative, only the greeting
                    // remains.
                    if(extraCoins>0 && extraGems>0)
                    {
                        coinStr = extraCoins.ToString() + " " + Localization.Get("coins");
                        gemStr= extraGems.ToString() + " " + Localization.Get("gems");
                        and = "&";
                    }
                    else if (extraCoins >0)
                    {
                        coinStr = extraCoins.ToString() + " " + Localization.Get("coins");
                    }
                    else if(extraGems>0)
                    {
                        gemStr = extraGems.ToString() + " " + Localization.Get("gems");
                    }
                    // The pieces are concatenated with no added spacing around the ampersand.
                    if (isTransactionPending)
                        MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("purchaseRestored"), Localization.Get("purchaseRestoredDesc") + " " + coinStr + and + gemStr);
                    else
                        MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("tyForPurchasing") + " " + coinStr + and + gemStr);
                   
                    // Cleared after use, so a later cascade request needs a new purchasedElement
                    // before it reaches this case.
                    purchasedElement = null;
                    // prevFinalList is replaced with an empty list before CheckCascadeData runs,
                    // so the rebuild starts without the previous list.
                    iAPMenuUIElements.prevFinalList = new List<JSONNode>();
                    // Rebuilds the cascade entries from the server JSON string in
                    // ServerIAPHandler, parsed fresh here, together with the asset bundle sprites.
                    iAPMenuUIElements.CheckCascadeData(JSON.Parse(ServerIAPHandler.Instance.serverControlJSONData), ServerIAPHandler.AssetBundleSprites,true);
                }
                break;
        }
        // Shared tail: runs after every case, including unmatched ones.
        iAPMenuUIElements.SetGrid();
        // typeOfPayer is read before SetTypeOfPayer runs below, so any change that call makes is
        // not seen by this check.
        if (typeOfPayer.Equals(TypeOfPayer.NonPayer))
        {
            // Thanksgiving takes priority: if both windows apply, only this branch runs.
            if (thanksGivingEvent.IsTriggerConditionReachedForThanksGivingEvent() && thanksGivingEvent.IsThanksgivingPopUpAutoShownOnce())
            {
                // Marks the conversion and starts the cooldown that the regular packs' offer test
                // checks.
                Global.IsThanksGivingOfferConvertedPayer = true;
                Global.IsThanksGivingOfferCooldownPeriodOn = true;
                // The cooldown start is stored as the string form of the server time.
                Global.ThanksGivingOfferCoolDownStartTime = SessionHandler.instance.currentTimeFromServer.ToString();
                // The popup and its background are hidden only if the popup is showing.
                if (thanksGivingEvent.thanksGivingOfferPopUp.activeSelf)
                {
                    thanksGivingEvent.thanksGivingOfferPopUp.SetActive(false);
                    thanksGivingEvent.thanksGivingBG.SetActive(false);
                }
                thanksGivingEvent.SetThanksGivingOfferButton();
            }
            else if (thanksGivingEvent.IsTriggerConditionReachedForCyberMondayEvent() 
                     && Global.IsCyberMondayOfferAutoShownOnce)
            {
                // Cyber Monday conversion sets the same converted flag but starts no cooldown.
                Global.IsThanksGivingOfferConvertedPayer = true;
                thanksGivingEvent.SetCyberMondayOfferButton();
            }
        }
        // Called only after the conversion flags above are set.
        SetTypeOfPayer();

        // Clearing the flag here means the next call shows thank-you wording unless the flag is
        // set again before then.
        isTransactionPending = false;
        // The treasury refresh comes after every grant in this call.
        MainMenuState.instance.UpdateTreasury();
        isInApp = false;
        // Resets packRequested to Default, a value that no case of the switch handles.
        packRequested = PackRequested.Default;
        isGoldHUDAnim = false;
        isCoinHUDAnim = false;
        StoreMenuState.instance.SetChristmasOfferLabel();

    }
}
