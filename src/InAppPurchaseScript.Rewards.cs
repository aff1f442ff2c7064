/*
 * Credits bought currency to shared global totals after an in-app purchase, sets the offer id used
 * for analytics, and plays the reward fly-in animation. AddCoinOrGems reads the static product_id
 * and transaction_id. It matches the id first against fixed offer ids, then against store SKUs,
 * mini-store packs and a one-shot cascade pack, and adds base plus bonus amounts to
 * Global.monetizedGCCollection and Global.monetizedPCCollection before reporting the price.
 * Several branches overwrite the instance field offerPercent and Global.offerID, so later readers
 * see the values from the last purchase. CoinLerpAnim picks where the animated coins start from
 * whichever event popup or offer panel is showing, and records which HUD counters should animate.
 */
using System;
using CompleteProject;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class InAppPurchaseScript : MonoBehaviour
{
	/// <summary>
	/// Static, so every instance and caller shares one current product id. It must be set before
	/// AddCoinOrGems runs, because every branch there compares against it, and an id that matches
	/// nothing credits no currency.
	/// </summary>
	public static string product_id { get; set; }

	/// <summary>
	/// Shared in the same way as product_id; it is read only when the purchase price is reported at
	/// the end of AddCoinOrGems.
	/// </summary>
	public static string transaction_id { get; set; }

	/// <summary>
	/// Picks Global.offerID by event priority: thanksgiving first, then an active Christmas offer
	/// day, then an active Chinese New Year offer day. The first active event decides, even when
	/// several overlap.
	/// </summary>
	private void SetOfferIDForThanksgivingAnalytics()
	{
		// Both conditions must hold: the thanksgiving trigger must be reached and its popup must
		// already have auto-shown once.
		if (thanksGivingEvent.IsTriggerConditionReachedForThanksGivingEvent() && thanksGivingEvent.IsThanksgivingPopUpAutoShownOnce())
		{
			// Offer-converted and ordinary payers get different ids here; any other payer type
			// leaves whatever offerID already held.
			switch (typeOfPayer)
			{
			case TypeOfPayer.OfferConvertedPayer:
				Global.offerID = "offerconvertedpayer_20usd_double_payout_offer";
				break;
			case TypeOfPayer.Payer:
				Global.offerID = "payer_20usd_double_payout_offer";
				break;
			}
			// Returning here stops the Christmas and Chinese New Year checks below from
			// overwriting the id.
			return;
		}
		// Any value other than -1 is treated as a running offer day.
		if (ChristmasOffer.instance.GetOfferDay() != -1)
		{
			// During this event both payer types share one id; other payer types leave offerID
			// unchanged.
			switch (typeOfPayer)
			{
			case TypeOfPayer.OfferConvertedPayer:
			case TypeOfPayer.Payer:
				Global.offerID = "payer_20usd_double_payout_offer";
				break;
			}
			return;
		}
		if (ChineseNewYearEvent.instance.GetOfferDay() != -1)
		{
			switch (typeOfPayer)
			{
			case TypeOfPayer.OfferConvertedPayer:
			case TypeOfPayer.Payer:
				Global.offerID = "payer_20usd_double_payout_offer";
				break;
			}
		}
		else
		{
			// Reached only when no event is active, because the thanksgiving and Christmas
			// branches return before this point and the Chinese New Year branch sits in the
			// matching if.
			Global.offerID = "null";
		}
	}

	/// <summary>
	/// Runs two independent if-chains in sequence. The first matches fixed starter, offer and event
	/// ids; the second matches mini-store packs, the SKU fields and the cascade pack. Table entries
	/// in purchaseValueForCoinPack and purchaseValueForGemPack carry both coins and gems, so a coin
	/// pack can also grant gems. An id that matches neither chain adds nothing, but the cascade
	/// state is still cleared and the price is still reported.
	/// </summary>
	public void AddCoinOrGems()
	{
		// Starter and plain offer packs credit one table entry unchanged; the index picks the
		// entry, for example starter_coin_pack uses coin entry 1.
		if (product_id == "starter_coin_pack")
		{
			Global.monetizedGCCollection += purchaseValueForCoinPack[1].coins;
			Global.monetizedPCCollection += purchaseValueForCoinPack[1].gems;
		}
		else if (product_id == "starter_gem_pack")
		{
			Global.monetizedGCCollection += purchaseValueForGemPack[2].coins;
			Global.monetizedPCCollection += purchaseValueForGemPack[2].gems;
		}
		else if (product_id == "combo_pack")
		{
			// Doubles both amounts of coin entry 5; for example, an entry of 4000 coins and 20
			// gems credits 8000 and 40.
			Global.monetizedGCCollection += purchaseValueForCoinPack[5].coins * 2;
			Global.monetizedPCCollection += purchaseValueForCoinPack[5].gems * 2;
		}
		else if (product_id == "starter_coin_pack1")
		{
			Global.monetizedGCCollection += purchaseValueForCoinPack[7].coins;
			Global.monetizedPCCollection += purchaseValueForCoinPack[7].gems;
		}
		else if (product_id == "starter_gem_pack1")
		{
			Global.monetizedGCCollection += purchaseValueForGemPack[7].coins;
			Global.monetizedPCCollection += purchaseValueForGemPack[7].gems;
		}
		else if (product_id == "offer_coin_pack1")
		{
			Global.monetizedGCCollection += purchaseValueForCoinPack[8].coins;
			Global.monetizedPCCollection += purchaseValueForCoinPack[8].gems;
		}
		else if (product_id == "offer_coin_pack2")
		{
			Global.monetizedGCCollection += purchaseValueForCoinPack[9].coins;
			Global.monetizedPCCollection += purchaseValueForCoinPack[9].gems;
		}
		else if (product_id == "offer_gem_pack1")
		{
			Global.monetizedGCCollection += purchaseValueForGemPack[8].coins;
			Global.monetizedPCCollection += purchaseValueForGemPack[8].gems;
		}
		else if (product_id == "offer_gem_pack2")
		{
			Global.monetizedGCCollection += purchaseValueForGemPack[9].coins;
			Global.monetizedPCCollection += purchaseValueForGemPack[9].gems;
		}
		else if (product_id == "coin_pack1_christmas_offer")
		{
			// Integer arithmetic multiplies first and then truncates. With 1500 coins and
			// offerPercent 30, the bonus is 1500*30/100 = 450, so 1950 coins are added; 15 gems
			// give 450/100 = 4 extra gems. The product must stay within int range.
			int bonusCoins = purchaseValueForCoinPack[1].coins * offerPercent / 100;
			int bonusGems = purchaseValueForCoinPack[1].gems * offerPercent / 100;
			// None of the Christmas, Chinese New Year or Easter branches set offerPercent, so it
			// must already hold the active event's percentage when this method runs.
			Global.monetizedGCCollection += purchaseValueForCoinPack[1].coins + bonusCoins;
			Global.monetizedPCCollection += purchaseValueForCoinPack[1].gems + bonusGems;
		}
		else if (product_id == "coin_pack2_christmas_offer")
		{
			int bonusCoins = purchaseValueForCoinPack[2].coins * offerPercent / 100;
			int bonusGems = purchaseValueForCoinPack[2].gems * offerPercent / 100;
			Global.monetizedGCCollection += purchaseValueForCoinPack[2].coins + bonusCoins;
			Global.monetizedPCCollection += purchaseValueForCoinPack[2].gems + bonusGems;
		}
		else if (product_id == "coin_pack3_christmas_offer")
		{
			int bonusCoins = purchaseValueForCoinPack[3].coins * offerPercent / 100;
			int bonusGems = purchaseValueForCoinPack[3].gems * offerPercent / 100;
			Global.monetizedGCCollection += purchaseValueForCoinPack[3].coins + bonusCoins;
			Global.monetizedPCCollection += purchaseValueForCoinPack[3].gems + bonusGems;
		}
		else if (product_id == "coin_pack4_christmas_offer")
		{
			int bonusCoins = purchaseValueForCoinPack[4].coins * offerPercent / 100;
			int bonusGems = purchaseValueForCoinPack[4].gems * offerPercent / 100;
			Global.monetizedGCCollection += purchaseValueForCoinPack[4].coins + bonusCoins;
			Global.monetizedPCCollection += purchaseValueForCoinPack[4].gems + bonusGems;
		}
		else if (product_id == "gem_pack2_christmas_offer")
		{
			// Gem offer names do not line up with table indices: gem_pack2 reads gem entry 1,
			// gem_pack3 reads entry 2, gem_pack5 reads entry 3 and gem_pack4 reads entry 4.
			int bonusCoins = purchaseValueForGemPack[1].coins * offerPercent / 100;
			int bonusGems = purchaseValueForGemPack[1].gems * offerPercent / 100;
			Global.monetizedGCCollection += purchaseValueForGemPack[1].coins + bonusCoins;
			Global.monetizedPCCollection += purchaseValueForGemPack[1].gems + bonusGems;
		}
		else if (product_id == "gem_pack3_christmas_offer")
		{
			int bonusCoins = purchaseValueForGemPack[2].coins * offerPercent / 100;
			int bonusGems = purchaseValueForGemPack[2].gems * offerPercent / 100;
			Global.monetizedGCCollection += purchaseValueForGemPack[2].coins + bonusCoins;
			Global.monetizedPCCollection += purchaseValueForGemPack[2].gems + bonusGems;
		}
		else if (product_id == "gem_pack5_christmas_offer")
		{
			int bonusCoins = purchaseValueForGemPack[3].coins * offerPercent / 100;
			int bonusGems = purchaseValueForGemPack[3].gems * offerPercent / 100;
			Global.monetizedGCCollection += purchaseValueForGemPack[3].coins + bonusCoins;
			Global.monetizedPCCollection += purchaseValueForGemPack[3].gems + bonusGems;
		}
		else if (product_id == "gem_pack4_christmas_offer")
		{
			int bonusCoins = purchaseValueForGemPack[4].coins * offerPercent / 100;
			int bonusGems = purchaseValueForGemPack[4].gems * offerPercent / 100;
			Global.monetizedGCCollection += purchaseValueForGemPack[4].coins + bonusCoins;
			Global.monetizedPCCollection += purchaseValueForGemPack[4].gems + bonusGems;
		}
		else if (product_id == "coin_pack1_cny_offer")
		{
			int bonusCoins = purchaseValueForCoinPack[1].coins * offerPercent / 100;
			int bonusGems = purchaseValueForCoinPack[1].gems * offerPercent / 100;
			Global.monetizedGCCollection += purchaseValueForCoinPack[1].coins + bonusCoins;
			Global.monetizedPCCollection += purchaseValueForCoinPack[1].gems + bonusGems;
		}
		else if (product_id == "coin_pack2_easter_offer")
		{
			int bonusCoins = purchaseValueForCoinPack[2].coins * offerPercent / 100;
			int bonusGems = purchaseValueForCoinPack[2].gems * offerPercent / 100;
			Global.monetizedGCCollection += purchaseValueForCoinPack[2].coins + bonusCoins;
			Global.monetizedPCCollection += purchaseValueForCoinPack[2].gems + bonusGems;
		}
		else if (product_id == "coin_pack3_easter_offer")
		{
			int bonusCoins = purchaseValueForCoinPack[3].coins * offerPercent / 100;
			int bonusGems = purchaseValueForCoinPack[3].gems * offerPercent / 100;
			Global.monetizedGCCollection += purchaseValueForCoinPack[3].coins + bonusCoins;
			Global.monetizedPCCollection += purchaseValueForCoinPack[3].gems + bonusGems;
		}
		else if (product_id == "coin_pack4_easter_offer")
		{
			int bonusCoins = purchaseValueForCoinPack[4].coins * offerPercent / 100;
			int bonusGems = purchaseValueForCoinPack[4].gems * offerPercent / 100;
			Global.monetizedGCCollection += purchaseValueForCoinPack[4].coins + bonusCoins;
			Global.monetizedPCCollection += purchaseValueForCoinPack[4].gems + bonusGems;
		}
		else if (product_id == "coin_pack6_easter_offer")
		{
			// Pack 6 offers read entry 6 in both tables, the same entries SKU_coinpack6 and
			// SKU_gempack6 use below.
			int bonusCoins = purchaseValueForCoinPack[6].coins * offerPercent / 100;
			int bonusGems = purchaseValueForCoinPack[6].gems * offerPercent / 100;
			Global.monetizedGCCollection += purchaseValueForCoinPack[6].coins + bonusCoins;
			Global.monetizedPCCollection += purchaseValueForCoinPack[6].gems + bonusGems;
		}
		else if (product_id == "gem_pack2_cny_offer")
		{
			int bonusCoins = purchaseValueForGemPack[1].coins * offerPercent / 100;
			int bonusGems = purchaseValueForGemPack[1].gems * offerPercent / 100;
			Global.monetizedGCCollection += purchaseValueForGemPack[1].coins + bonusCoins;
			Global.monetizedPCCollection += purchaseValueForGemPack[1].gems + bonusGems;
		}
		else if (product_id == "gem_pack3_easter_offer")
		{
			int bonusCoins = purchaseValueForGemPack[2].coins * offerPercent / 100;
			int bonusGems = purchaseValueForGemPack[2].gems * offerPercent / 100;
			Global.monetizedGCCollection += purchaseValueForGemPack[2].coins + bonusCoins;
			Global.monetizedPCCollection += purchaseValueForGemPack[2].gems + bonusGems;
		}
		else if (product_id == "gem_pack5_easter_offer")
		{
			int bonusCoins = purchaseValueForGemPack[3].coins * offerPercent / 100;
			int bonusGems = purchaseValueForGemPack[3].gems * offerPercent / 100;
			Global.monetizedGCCollection += purchaseValueForGemPack[3].coins + bonusCoins;
			Global.monetizedPCCollection += purchaseValueForGemPack[3].gems + bonusGems;
		}
		else if (product_id == "gem_pack4_easter_offer")
		{
			int bonusCoins = purchaseValueForGemPack[4].coins * offerPercent / 100;
			int bonusGems = purchaseValueForGemPack[4].gems * offerPercent / 100;
			Global.monetizedGCCollection += purchaseValueForGemPack[4].coins + bonusCoins;
			Global.monetizedPCCollection += purchaseValueForGemPack[4].gems + bonusGems;
		}
		else if (product_id == "gem_pack6_easter_offer")
		{
			int bonusCoins = purchaseValueForGemPack[6].coins * offerPercent / 100;
			int bonusGems = purchaseValueForGemPack[6].gems * offerPercent / 100;
			Global.monetizedGCCollection += purchaseValueForGemPack[6].coins + bonusCoins;
			Global.monetizedPCCollection += purchaseValueForGemPack[6].gems + bonusGems;
		}
		else if (product_id == "combo_pack_npu_starter_offern")
		{
			// Server-configured offers take their amounts from nonPayerData or payerData instead
			// of the local tables, and each records its own offerID. Coins use coin_multiplier and
			// gems use gem_multiplier as percentages: coin_Amount 10000 with a multiplier of 50
			// adds 10000 + 5000 = 15000 coins.
			Global.offerID = "starter_pack_v1_npu";
			// Assigns the instance field, so the server multiplier stays in offerPercent after
			// this method returns and is what later percentage-based branches read unless it is
			// set again.
			offerPercent = SessionHandler.instance.serverDataConfigHandler.nonPayerData[0].coin_multiplier;
			int gemMultiplier = SessionHandler.instance.serverDataConfigHandler.nonPayerData[0].gem_multiplier;
			int bonusCoins = SessionHandler.instance.serverDataConfigHandler.nonPayerData[0].coin_Amount * offerPercent / 100;
			int bonusGems = SessionHandler.instance.serverDataConfigHandler.nonPayerData[0].gem_Amount * gemMultiplier / 100;
			Global.monetizedGCCollection += SessionHandler.instance.serverDataConfigHandler.nonPayerData[0].coin_Amount + bonusCoins;
			Global.monetizedPCCollection += SessionHandler.instance.serverDataConfigHandler.nonPayerData[0].gem_Amount + bonusGems;
		}
		else if (product_id == "combo_pack_npu_fortnightly_offern")
		{
			Global.offerID = "periodic_offer_v1_fortnight_npu";
			offerPercent = SessionHandler.instance.serverDataConfigHandler.nonPayerData[0].coin_multiplier;
			int gemMultiplier = SessionHandler.instance.serverDataConfigHandler.nonPayerData[0].gem_multiplier;
			int bonusCoins = SessionHandler.instance.serverDataConfigHandler.nonPayerData[0].coin_Amount * offerPercent / 100;
			int bonusGems = SessionHandler.instance.serverDataConfigHandler.nonPayerData[0].gem_Amount * gemMultiplier / 100;
			Global.monetizedGCCollection += SessionHandler.instance.serverDataConfigHandler.nonPayerData[0].coin_Amount + bonusCoins;
			Global.monetizedPCCollection += SessionHandler.instance.serverDataConfigHandler.nonPayerData[0].gem_Amount + bonusGems;
		}
		else if (product_id == "combo_pack_npu_monthly_offern")
		{
			Global.offerID = "periodic_offer_v1_monthly_npu";
			offerPercent = SessionHandler.instance.serverDataConfigHandler.nonPayerData[0].coin_multiplier;
			int gemMultiplier = SessionHandler.instance.serverDataConfigHandler.nonPayerData[0].gem_multiplier;
			int bonusCoins = SessionHandler.instance.serverDataConfigHandler.nonPayerData[0].coin_Amount * offerPercent / 100;
			int bonusGems = SessionHandler.instance.serverDataConfigHandler.nonPayerData[0].gem_Amount * gemMultiplier / 100;
			Global.monetizedGCCollection += SessionHandler.instance.serverDataConfigHandler.nonPayerData[0].coin_Amount + bonusCoins;
			Global.monetizedPCCollection += SessionHandler.instance.serverDataConfigHandler.nonPayerData[0].gem_Amount + bonusGems;
		}
		else if (product_id == "combo_pack_pu_monthly_offer1n")
		{
			// Payer offers 1n, 2n and 3n map to payerData entries 0, 1 and 2. The monthly and
			// fortnightly variants read the same entries and differ only in the offerID they
			// record.
			Global.offerID = "periodic_offer_v1_monthly_pu";
			offerPercent = SessionHandler.instance.serverDataConfigHandler.payerData[0].coin_multiplier;
			int gemMultiplier = SessionHandler.instance.serverDataConfigHandler.payerData[0].gem_multiplier;
			int bonusCoins = SessionHandler.instance.serverDataConfigHandler.payerData[0].coin_Amount * offerPercent / 100;
			int bonusGems = SessionHandler.instance.serverDataConfigHandler.payerData[0].gem_Amount * gemMultiplier / 100;
			Global.monetizedGCCollection += SessionHandler.instance.serverDataConfigHandler.payerData[0].coin_Amount + bonusCoins;
			Global.monetizedPCCollection += SessionHandler.instance.serverDataConfigHandler.payerData[0].gem_Amount + bonusGems;
		}
		else if (product_id == "combo_pack_pu_monthly_offer2n")
		{
			Global.offerID = "periodic_offer_v1_monthly_pu";
			offerPercent = SessionHandler.instance.serverDataConfigHandler.payerData[1].coin_multiplier;
			int gemMultiplier = SessionHandler.instance.serverDataConfigHandler.payerData[1].gem_multiplier;
			int bonusCoins = SessionHandler.instance.serverDataConfigHandler.payerData[1].coin_Amount * offerPercent / 100;
			int bonusGems = SessionHandler.instance.serverDataConfigHandler.payerData[1].gem_Amount * gemMultiplier / 100;
			Global.monetizedGCCollection += SessionHandler.instance.serverDataConfigHandler.payerData[1].coin_Amount + bonusCoins;
			Global.monetizedPCCollection += SessionHandler.instance.serverDataConfigHandler.payerData[1].gem_Amount + bonusGems;
		}
		else if (product_id == "combo_pack_pu_monthly_offer3n")
		{
			Global.offerID = "periodic_offer_v1_monthly_pu";
			offerPercent = SessionHandler.instance.serverDataConfigHandler.payerData[2].coin_multiplier;
			int gemMultiplier = SessionHandler.instance.serverDataConfigHandler.payerData[2].gem_multiplier;
			int bonusCoins = SessionHandler.instance.serverDataConfigHandler.payerData[2].coin_Amount * offerPercent / 100;
			int bonusGems = SessionHandler.instance.serverDataConfigHandler.payerData[2].gem_Amount * gemMultiplier / 100;
			Global.monetizedGCCollection += SessionHandler.instance.serverDataConfigHandler.payerData[2].coin_Amount + bonusCoins;
			Global.monetizedPCCollection += SessionHandler.instance.serverDataConfigHandler.payerData[2].gem_Amount + bonusGems;
		}
		else if (product_id == "combo_pack_pu_fortnightly_offer1n")
		{
			Global.offerID = "periodic_offer_v1_fortnight_pu";
			offerPercent = SessionHandler.instance.serverDataConfigHandler.payerData[0].coin_multiplier;
			int gemMultiplier = SessionHandler.instance.serverDataConfigHandler.payerData[0].gem_multiplier;
			int bonusCoins = SessionHandler.instance.serverDataConfigHandler.payerData[0].coin_Amount * offerPercent / 100;
			int bonusGems = SessionHandler.instance.serverDataConfigHandler.payerData[0].gem_Amount * gemMultiplier / 100;
			Global.monetizedGCCollection += SessionHandler.instance.serverDataConfigHandler.payerData[0].coin_Amount + bonusCoins;
			Global.monetizedPCCollection += SessionHandler.instance.serverDataConfigHandler.payerData[0].gem_Amount + bonusGems;
		}
		else if (product_id == "combo_pack_pu_fortnightly_offer2n")
		{
			Global.offerID = "periodic_offer_v1_fortnight_pu";
			offerPercent = SessionHandler.instance.serverDataConfigHandler.payerData[1].coin_multiplier;
			int gemMultiplier = SessionHandler.instance.serverDataConfigHandler.payerData[1].gem_multiplier;
			int bonusCoins = SessionHandler.instance.serverDataConfigHandler.payerData[1].coin_Amount * offerPercent / 100;
			int bonusGems = SessionHandler.instance.serverDataConfigHandler.payerData[1].gem_Amount * gemMultiplier / 100;
			Global.monetizedGCCollection += SessionHandler.instance.serverDataConfigHandler.payerData[1].coin_Amount + bonusCoins;
			Global.monetizedPCCollection += SessionHandler.instance.serverDataConfigHandler.payerData[1].gem_Amount + bonusGems;
		}
		else if (product_id == "combo_pack_pu_fortnightly_offer3n")
		{
			Global.offerID = "periodic_offer_v1_fortnight_pu";
			offerPercent = SessionHandler.instance.serverDataConfigHandler.payerData[2].coin_multiplier;
			int bonusCoins = SessionHandler.instance.serverDataConfigHandler.payerData[2].coin_Amount * offerPercent / 100;
			int bonusGems = SessionHandler.instance.serverDataConfigHandler.payerData[2].gem_Amount * offerPercent / 100;
			Global.monetizedGCCollection += SessionHandler.instance.serverDataConfigHandler.payerData[2].coin_Amount + bonusCoins;
			Global.monetizedPCCollection += SessionHandler.instance.serverDataConfigHandler.payerData[2].gem_Amount + bonusGems;
		}
		else if (product_id == "coin_pack2_npu_picnic_offner")
		{
			// Picnic offers use fixed amounts rather than table or server values: 15000 base plus
			// 30000 bonus adds 45000 coins, and the gem total stays the same.
			Global.offerID = "coin_pack2_npu_picnic_offer";
			int bonusCoins = 30000;
			int bonusGems = 0;
			Global.monetizedGCCollection += 15000 + bonusCoins;
			Global.monetizedPCCollection = Global.monetizedPCCollection;
		}
		else if (product_id == "coin_pack3_npu_picnic_ofnfer")
		{
			Global.offerID = "coin_pack3_npu_picnic_offer";
			int bonusCoins = 70000;
			int bonusGems = 0;
			Global.monetizedGCCollection += 35000 + bonusCoins;
			Global.monetizedPCCollection = Global.monetizedPCCollection;
		}
		else if (product_id == "coin_pack4_pu_picnic_ofnfer")
		{
			Global.offerID = "coin_pack4_pu_picnic_offer";
			int bonusCoins = 200000;
			int bonusGems = 0;
			Global.monetizedGCCollection += 100000 + bonusCoins;
			Global.monetizedPCCollection = Global.monetizedPCCollection;
		}
		else if (product_id == "coin_pack6_pu_picnic_offner")
		{
			Global.offerID = "coin_pack6_pu_picnic_offer";
			int bonusCoins = 3000000;
			int bonusGems = 0;
			Global.monetizedGCCollection += 1000000 + bonusCoins;
			Global.monetizedPCCollection = Global.monetizedPCCollection;
		}
		else if (product_id == "gem_pack3_npu_picnic_ofnfer")
		{
			// Gem picnic offers mirror the coin ones: 60 base plus 120 bonus adds 180 gems, and
			// coins stay as they were.
			Global.offerID = "gem_pack3_npu_picnic_offer";
			int bonusGems = 120;
			int bonusCoins = 0;
			Global.monetizedGCCollection = Global.monetizedGCCollection;
			Global.monetizedPCCollection += 60 + bonusGems;
		}
		else if (product_id == "gem_pack4_pu_picnic_offner")
		{
			Global.offerID = "gem_pack4_pu_picnic_offer";
			int bonusGems = 600;
			int bonusCoins = 0;
			Global.monetizedGCCollection = Global.monetizedGCCollection;
			Global.monetizedPCCollection += 300 + bonusGems;
		}
		else if (product_id == "gem_pack5_npu_picnic_ofnfer")
		{
			Global.offerID = "gem_pack5_npu_picnic_offer";
			int bonusGems = 250;
			int bonusCoins = 0;
			Global.monetizedGCCollection = Global.monetizedGCCollection;
			Global.monetizedPCCollection += 125 + bonusGems;
		}
		else if (product_id == "gem_pack6_pu_picnic_offner")
		{
			Global.offerID = "gem_pack6_pu_picnic_offer";
			int bonusGems = 15000;
			int bonusCoins = 0;
			Global.monetizedGCCollection = Global.monetizedGCCollection;
			Global.monetizedPCCollection += 5000 + bonusGems;
		}
		else if (product_id == "combo_pack_pu_picnic_offner")
		{
			// The only fixed-amount offer that credits both currencies: 100000 + 300000 = 400000
			// coins and 750 + 2250 = 3000 gems.
			Global.offerID = "combo_pack_pu_picnic_offer";
			int bonusGems = 2250;
			int bonusCoins = 300000;
			Global.monetizedGCCollection += 100000 + bonusCoins;
			Global.monetizedPCCollection += 750 + bonusGems;
		}
		// Runs whether or not the first chain matched, so an id present in both chains would be
		// credited twice. Product ids must stay distinct across the two chains.
		if (product_id == Purchaser.Mini_Store_1)
		{
			// Mini-store amounts are static fields on MiniStoreScript and are read at purchase
			// time, so they must already hold the current pack's values.
			Global.monetizedGCCollection += MiniStoreScript.coinsOne;
			Global.monetizedPCCollection += MiniStoreScript.gemsOne;
		}
		else if (product_id == Purchaser.Mini_Store_2)
		{
			Global.monetizedGCCollection += MiniStoreScript.coinsTwo;
			Global.monetizedPCCollection += MiniStoreScript.gemsTwo;
		}
		else if (product_id == SKU_coinpack1)
		{
			Global.monetizedGCCollection += purchaseValueForCoinPack[0].coins;
			Global.monetizedPCCollection += purchaseValueForCoinPack[0].gems;
		}
		else if (product_id == SKU_coinpack2)
		{
			Global.monetizedGCCollection += purchaseValueForCoinPack[1].coins;
			Global.monetizedPCCollection += purchaseValueForCoinPack[1].gems;
		}
		else if (product_id == SKU_coinpack3)
		{
			Global.monetizedGCCollection += purchaseValueForCoinPack[2].coins;
			Global.monetizedPCCollection += purchaseValueForCoinPack[2].gems;
		}
		else if (product_id == SKU_coinpack4)
		{
			Global.monetizedGCCollection += purchaseValueForCoinPack[3].coins;
			Global.monetizedPCCollection += purchaseValueForCoinPack[3].gems;
		}
		else if (product_id == SKU_coinpack5)
		{
			Global.monetizedGCCollection += purchaseValueForCoinPack[4].coins;
			Global.monetizedPCCollection += purchaseValueForCoinPack[4].gems;
		}
		else if (product_id == SKU_coinpack6)
		{
			Global.monetizedGCCollection += purchaseValueForCoinPack[6].coins;
			Global.monetizedPCCollection += purchaseValueForCoinPack[6].gems;
		}
		else if (product_id == SKU_gempack1)
		{
			Global.monetizedGCCollection += purchaseValueForGemPack[0].coins;
			Global.monetizedPCCollection += purchaseValueForGemPack[0].gems;
		}
		else if (product_id == SKU_gempack2)
		{
			Global.monetizedGCCollection += purchaseValueForGemPack[1].coins;
			Global.monetizedPCCollection += purchaseValueForGemPack[1].gems;
		}
		else if (product_id == SKU_gempack3)
		{
			Global.monetizedGCCollection += purchaseValueForGemPack[2].coins;
			Global.monetizedPCCollection += purchaseValueForGemPack[2].gems;
		}
		else if (product_id == SKU_gempack4)
		{
			Global.monetizedGCCollection += purchaseValueForGemPack[3].coins;
			Global.monetizedPCCollection += purchaseValueForGemPack[3].gems;
		}
		else if (product_id == SKU_gempack5)
		{
			Global.monetizedGCCollection += purchaseValueForGemPack[4].coins;
			Global.monetizedPCCollection += purchaseValueForGemPack[4].gems;
		}
		else if (product_id == SKU_gempack6)
		{
			Global.monetizedGCCollection += purchaseValueForGemPack[6].coins;
			Global.monetizedPCCollection += purchaseValueForGemPack[6].gems;
		}
		else if (product_id == presentCascadeSKU)
		{
			Global.monetizedGCCollection += presentCascadeCoins;
			Global.monetizedPCCollection += presentCascadeGems;
		}
		// Cleared after every call, matched or not, so cascade amounts credit at most one purchase
		// and must be set again before the next one.
		presentCascadeSKU = string.Empty;
		presentCascadeCoins = 0;
		presentCascadeGems = 0;
		// Every product gets this source tag, even one that matched no branch.
		Global.sourceType = "IAP Purchase";
		// Price reporting is skipped when the price string is empty, null or the literal text
		// "null".
		if (!string.IsNullOrEmpty(Global.IAPPrice) && !Global.IAPPrice.Equals("null"))
		{
			// Currency has already been credited at this point. The empty catch stops a parse or
			// reporting exception from reaching the caller; in that case no event is sent.
			try
			{
				// Turns the store's formatted price string into a number. The raw string, store
				// name, transaction id and currency code are passed alongside it.
				double argValueDouble = CurrencyToDouble(Global.IAPPrice);
				AmazonMonitizationEvent(1.0, argValueDouble, product_id, Global.IAPPrice, storeName, transaction_id, Global.IAPCurrencyCode);
			}
			catch (Exception)
			{
			}
		}
	}

	public void AppsFlyerRecieptValidatedSuccessfully(string response)
	{
	}

	public void AppsFlyerRecieptValidationFailed(string error)
	{
	}

	/// <summary>
	/// Spawns ten coins or gold pieces that fly to the HUD targets. The start point follows a fixed
	/// priority: the main-menu offer panel while the IAP screen is hidden, then a visible
	/// thanksgiving or cyber monday popup, then Christmas or Chinese New Year offers outside the
	/// store menu, and last the shared IAP point or the caller's startPos. The first matching
	/// context wins, even if its flags end up spawning nothing.
	/// </summary>
	public void CoinLerpAnim(Vector3 startPos, bool isCoin, bool isGold)
	{
		Debug.LogError("Lerp Anim");
		// Needs an available offer, the active scene named MainMenu and the store's IAP screen
		// hidden; if any of these fails, the event checks below are tried instead.
		if (PitchSystem.IsOfferAvailable && (SceneManager.GetActiveScene().name.Equals("MainMenu") && !MenuSystem.instance.GetComponent<StoreMenuState>().iapScreen.activeSelf))
		{
			// While the starter pack timer runs, coins and gold start from the starter pack value
			// labels; after it ends, packRequested chooses the offer pack label.
			if (!PitchSystem.IsStarterPackTimerEnded)
			{
				if (isCoin)
				{
					GenerateCollectableCoins.instance.GenerateCoins(10, PitchSystem.instance.starterCoinPackValue.transform.position, coinTargetPos.position);
				}
				if (isGold)
				{
					GenerateCollectableCoins.instance.GenerateGolds(10, PitchSystem.instance.starterGemPackValue.transform.position, goldTargetPos.position);
				}
			}
			else
			{
				// Each offer pack spawns only its own currency. If packRequested names none of the
				// four packs, nothing spawns, but the HUD flags are still set.
				if (isCoin && packRequested == PackRequested.offer_coin_pack1)
				{
					GenerateCollectableCoins.instance.GenerateCoins(10, PitchSystem.instance.offerPackCoinValue[0].transform.position, coinTargetPos.position);
				}
				if (isCoin && packRequested == PackRequested.offer_coin_pack2)
				{
					GenerateCollectableCoins.instance.GenerateCoins(10, PitchSystem.instance.offerPackCoinValue[1].transform.position, coinTargetPos.position);
				}
				if (isGold && packRequested == PackRequested.offer_gem_pack1)
				{
					GenerateCollectableCoins.instance.GenerateGolds(10, PitchSystem.instance.offerPackGemValue[0].transform.position, goldTargetPos.position);
				}
				if (isGold && packRequested == PackRequested.offer_gem_pack2)
				{
					GenerateCollectableCoins.instance.GenerateGolds(10, PitchSystem.instance.offerPackGemValue[1].transform.position, goldTargetPos.position);
				}
			}
		}
		else if (thanksGivingEvent.IsTriggerConditionReachedForThanksGivingEvent() && thanksGivingEvent.thanksGivingOfferPopUp.activeSelf)
		{
			if (isCoin)
			{
				GenerateCollectableCoins.instance.GenerateCoins(10, thanksGivingEvent.thanksGivingOfferPackCoinValue.transform.position, coinTargetPos.position);
			}
			if (isGold)
			{
				GenerateCollectableCoins.instance.GenerateGolds(10, thanksGivingEvent.thanksGivingOfferPackGemValue.transform.position, goldTargetPos.position);
			}
		}
		else if (thanksGivingEvent.IsTriggerConditionReachedForCyberMondayEvent() && thanksGivingEvent.cyberMondayOfferPopUp.activeSelf)
		{
			if (isCoin)
			{
				GenerateCollectableCoins.instance.GenerateCoins(10, thanksGivingEvent.cyberMondayOfferPackCoinValue.transform.position, coinTargetPos.position);
			}
			if (isGold)
			{
				GenerateCollectableCoins.instance.GenerateGolds(10, thanksGivingEvent.cyberMondayOfferPackGemValue.transform.position, goldTargetPos.position);
			}
		}
		else if (ChristmasOffer.instance.GetOfferDay() != -1 && MenuSystem.instance.CurrentStateID != StateID.StoreMenuState)
		{
			if (isCoin)
			{
				GenerateCollectableCoins.instance.GenerateCoins(10, ChristmasOffer.instance.christmasOfferPackCoinValue.transform.position, coinTargetPos.position);
			}
			if (isGold)
			{
				GenerateCollectableCoins.instance.GenerateGolds(10, ChristmasOffer.instance.christmasOfferPackGemValue.transform.position, goldTargetPos.position);
			}
		}
		else if (ChineseNewYearEvent.instance.GetOfferDay() != -1 && MenuSystem.instance.CurrentStateID != StateID.StoreMenuState)
		{
			if (isCoin)
			{
				GenerateCollectableCoins.instance.GenerateCoins(10, ChineseNewYearEvent.instance.chineseOfferPackCoinValue.transform.position, coinTargetPos.position);
			}
			if (isGold)
			{
				GenerateCollectableCoins.instance.GenerateGolds(10, ChineseNewYearEvent.instance.chineseOfferPackGemValue.transform.position, goldTargetPos.position);
			}
		}
		else if (isCoin && isGold)
		{
			GenerateCollectableCoins.instance.GenerateCoins(10, iAPMenuUIElements.coinStartPoswithGold.position, coinTargetPos.position);
			GenerateCollectableCoins.instance.GenerateGolds(10, iAPMenuUIElements.coinStartPoswithGold.position, goldTargetPos.position);
		}
		else
		{
			// startPos is used only in this last fallback.
			if (isCoin)
			{
				GenerateCollectableCoins.instance.GenerateCoins(10, startPos, coinTargetPos.position);
			}
			if (isGold)
			{
				GenerateCollectableCoins.instance.GenerateGolds(10, startPos, goldTargetPos.position);
			}
		}
		// Set whichever branch ran, including one that spawned nothing, so these flags always
		// reflect the isGold and isCoin arguments of the latest call.
		isGoldHUDAnim = isGold;
		isCoinHUDAnim = isCoin;
	}
}
