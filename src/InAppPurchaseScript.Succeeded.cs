/*
 * Handles a successful in-app purchase callback. It works out which SKU was bought, writes that
 * pack's coin and gem amounts into shared Global fields, raises the purchase counter and
 * PitchSystem flags, starts the reward animation and sends analytics. Control first picks the
 * pitch location, then runs a switch over offer, seasonal, starter and combo SKUs, then an if/else
 * chain over the standard packs. Both lookups read the same purchaseValueForCoinPack and
 * purchaseValueForGemPack tables by index. Afterwards it starts Adjust purchase verification when
 * a price is known, fires spender-segment events on the first, second and fifth purchase, and
 * resets per-purchase state for the next callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DravaRio;
using com.adjust.sdk.purchase;

public partial class InAppPurchaseScript : MonoBehaviour
{
	/// <summary>
	/// Entry point for a completed purchase. The sku argument may be null; in that case the SKU
	/// already stored in tapItemSKU is used. The receipt argument is never read here. The method
	/// ends by setting tapItemSKU to string.Empty, so tapItemSKU must be set again before the next
	/// purchase for a null sku to mean anything.
	/// </summary>
	public void purchaseSucceededEvent(String sku, String receipt)
	{
		// Hides the loading overlay before any other work, so it is already hidden even if a later
		// step throws. It is hidden a second time at the end of the method.
		thanksGivingEvent.loadingScreen.SetActive(false);
		// Only null is checked, so an empty sku string still replaces the stored tapItemSKU.
		if (sku != null)
		{
			tapItemSKU = sku;
		}
		// Stored before any SKU is matched, so the flag is set even when the SKU belongs to none
		// of the packs below.
		PlayerPrefsX.SetBool ("Added", true);   //To add the coin accordingly

		// These source fields describe the purchase to the analytics events sent later. A null
		// tapItemSKU yields just "SKU_", because C# concatenation treats null as empty.
		Global.sourceType = "IAP Purchase";
		Global.sourceName = "SKU_" + tapItemSKU;
		// Set before any CoinLerpAnim call below, so it is already in place when the reward
		// animation starts.
		GenerateCollectableCoins.instance.isMenuHUD = true;

		// The pitch location is recorded unless both of these hold: a ThanksGiving or Cyber Monday
		// trigger is reached, and the menu HUD coin offer is showing. In that one case
		// Global.pitchID keeps whatever value it already had.
		if (!((thanksGivingEvent.IsTriggerConditionReachedForThanksGivingEvent () ||
			thanksGivingEvent.IsTriggerConditionReachedForCyberMondayEvent()) &&
			thanksGivingEvent.menuHUDCoinOffer.activeSelf == true)) {
			// City selection is checked before the store, so if both states are enabled the pitch
			// is recorded as "City Select".
			if (CitySelectionState.instance.enabled) {
				Global.pitchID = "City Select";
			} else if (StoreMenuState.instance.enabled) {
				Global.pitchID = "Store";
			} else {
				// With neither menu state enabled, the active scene's name decides. Only the
				// fifteen scenes City1 to City15 map to "Level Select".
				Scene activeScene = SceneManager.GetActiveScene ();
				switch (activeScene.name) {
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
				// Any other scene leaves pitchID unchanged rather than clearing it.
				default:
					break;
				}
			}
		}

		// A null SKU means neither the callback nor an earlier tap supplied one. Then nothing is
		// granted, no purchase analytics are sent, and only the common cleanup at the end runs. An
		// empty string passes this check.
		if (tapItemSKU != null) {
			// This switch matches offer, seasonal, starter and combo SKUs. The standard coin and
			// gem packs are matched by the if/else chain after it, which runs whether or not a
			// case here matched. Each case fills the four Global amount fields, increments
			// noOfPurchasesDone, records packRequested and starts the reward animation.
			switch (tapItemSKU) {
			// Grants the plain amounts of coin table entry 1 with no offer bonus, and marks the
			// starter pack as bought.
			case SKU_starter_coin_pack:
				isInApp = true;
				Global.gcSourced = purchaseValueForCoinPack [1].coins.ToString ();
				Global.pcSourced = purchaseValueForCoinPack [1].gems.ToString ();
				Global.gcSourcedDouble = purchaseValueForCoinPack [1].coins;
				Global.pcSourcedDouble = purchaseValueForCoinPack [1].gems;
				Global.noOfPurchasesDone += 1;
				packRequested = PackRequested.starter_coin_pack;
				PitchSystem.IsPurchasedStarterPack = true;
				Global.skuOfProduct = tapItemSKU;
				// Every coin pack passes the flags (true, false), gem packs pass (false, true) and
				// combo packs pass (true, true). The first argument is the start position slot for
				// that pack.
				CoinLerpAnim (iAPMenuUIElements.coinStartPos [1].position, true, false);

				// Reset to the literal string "null", not a null reference. The same reset is
				// repeated once more after the switch.
				Global.offerID = "null";
				Global.pitchResult = "null";
				break;
			// Seasonal offers add offerPercent percent on top of the base pack. The bonus uses
			// integer division, which truncates. Example: 150 coins at offerPercent 33 gives 4950
			// / 100 = 49, so 199 coins are granted. The gem bonus is computed the same way.
			case ChristmasOffer_SKU_coinpack2:
				isInApp = true;
				// The multiplication comes before the division, so nothing is lost until the final
				// step. The product of coins and offerPercent must still fit in an int.
				int chirstmasCoinPercentageBasedOnSKU_coinpack2 = purchaseValueForCoinPack [1].coins * offerPercent / 100;
				int chirstmasGemPercentageBasedOnSKU_coinpack2 = purchaseValueForCoinPack [1].gems * offerPercent / 100;
				int calculatedChristmasCoinDouble_coinpack2 = purchaseValueForCoinPack [1].coins + chirstmasCoinPercentageBasedOnSKU_coinpack2;
				Global.gcSourced = calculatedChristmasCoinDouble_coinpack2.ToString ();
				Global.pcSourced = (purchaseValueForCoinPack [1].gems + chirstmasGemPercentageBasedOnSKU_coinpack2).ToString ();
				Global.gcSourcedDouble = purchaseValueForCoinPack [1].coins + chirstmasCoinPercentageBasedOnSKU_coinpack2;
				Global.pcSourcedDouble = purchaseValueForCoinPack [1].gems + chirstmasGemPercentageBasedOnSKU_coinpack2;
				Global.noOfPurchasesDone += 1;
				packRequested = PackRequested.christmasOffer_coinpack2;
				Global.pitchResult = "null";
				CoinLerpAnim (iAPMenuUIElements.coinStartPos [1].position, true, false);
				break;
			// Same bonus calculation over coin table entry 1 as the Christmas pack 2 case. Only
			// packRequested differs.
			case ChineseOffer_SKU_coinpack2:
				isInApp = true;
				int chineseCoinPercentageBasedOnSKU_coinpack2 = purchaseValueForCoinPack [1].coins * offerPercent / 100;
				int chineseGemPercentageBasedOnSKU_coinpack2 = purchaseValueForCoinPack [1].gems * offerPercent / 100;
				Global.gcSourced = (purchaseValueForCoinPack [1].coins + chineseCoinPercentageBasedOnSKU_coinpack2).ToString ();
				Global.pcSourced = (purchaseValueForCoinPack [1].gems + chineseGemPercentageBasedOnSKU_coinpack2).ToString ();
				Global.gcSourcedDouble = purchaseValueForCoinPack [1].coins + chineseCoinPercentageBasedOnSKU_coinpack2;
				Global.pcSourcedDouble = purchaseValueForCoinPack [1].gems + chineseGemPercentageBasedOnSKU_coinpack2;
				Global.noOfPurchasesDone += 1;
				packRequested = PackRequested.chineseOffer_coinPack2;
				Global.pitchResult = "null";
				CoinLerpAnim (iAPMenuUIElements.coinStartPos [1].position, true, false);
				break;
			// Pack 3 offers read coin table entry 2. Unlike the pack 2 offers, they mark a
			// purchase above the starter pack.
			case ChristmasOffer_SKU_coinpack3:
				isInApp = true;
				int chirstmasCoinPercentageBasedOnSKU_coinpack3 = purchaseValueForCoinPack [2].coins * offerPercent / 100;
				int chirstmasGemPercentageBasedOnSKU_coinpack3 = purchaseValueForCoinPack [2].gems * offerPercent / 100;
				Global.gcSourced = (purchaseValueForCoinPack [2].coins + chirstmasCoinPercentageBasedOnSKU_coinpack3).ToString ();
				Global.pcSourced = (purchaseValueForCoinPack [2].gems + chirstmasGemPercentageBasedOnSKU_coinpack3).ToString ();
				Global.gcSourcedDouble = purchaseValueForCoinPack [2].coins + chirstmasCoinPercentageBasedOnSKU_coinpack3;
				Global.pcSourcedDouble = purchaseValueForCoinPack [2].gems + chirstmasGemPercentageBasedOnSKU_coinpack3;
				Global.noOfPurchasesDone += 1;
				packRequested = PackRequested.christmasOffer_coinpack3;
				PitchSystem.IsPurchasedHigherThanStarterPack = true;
				Global.pitchResult = "null";
				CoinLerpAnim (iAPMenuUIElements.coinStartPos [2].position, true, false);
				break;
			case ChineseOffer_SKU_coinpack3:
				isInApp = true;
				int chineseCoinPercentageBasedOnSKU_coinpack3 = purchaseValueForCoinPack [2].coins * offerPercent / 100;
				int chineseGemPercentageBasedOnSKU_coinpack3 = purchaseValueForCoinPack [2].gems * offerPercent / 100;
				Global.gcSourced = (purchaseValueForCoinPack [2].coins + chineseCoinPercentageBasedOnSKU_coinpack3).ToString ();
				Global.pcSourced = (purchaseValueForCoinPack [2].gems + chineseGemPercentageBasedOnSKU_coinpack3).ToString ();
				Global.gcSourcedDouble = purchaseValueForCoinPack [2].coins + chineseCoinPercentageBasedOnSKU_coinpack3;
				Global.pcSourcedDouble = purchaseValueForCoinPack [2].gems + chineseGemPercentageBasedOnSKU_coinpack3;
				Global.noOfPurchasesDone += 1;
				packRequested = PackRequested.chineseOffer_coinPack3;
				PitchSystem.IsPurchasedHigherThanStarterPack = true;
				Global.pitchResult = "null";
				CoinLerpAnim (iAPMenuUIElements.coinStartPos [2].position, true, false);
				break;
			// Pack 4 offers read coin table entry 3 and start the animation from slot 3.
			case ChristmasOffer_SKU_coinpack4:
				isInApp = true;
				int chirstmasCoinPercentageBasedOnSKU_coinpack4 = purchaseValueForCoinPack [3].coins * offerPercent / 100;
				int chirstmasGemPercentageBasedOnSKU_coinpack4 = purchaseValueForCoinPack [3].gems * offerPercent / 100;
				Global.gcSourced = (purchaseValueForCoinPack [3].coins + chirstmasCoinPercentageBasedOnSKU_coinpack4).ToString ();
				Global.pcSourced = (purchaseValueForCoinPack [3].gems + chirstmasGemPercentageBasedOnSKU_coinpack4).ToString ();
				Global.gcSourcedDouble = purchaseValueForCoinPack [3].coins + chirstmasCoinPercentageBasedOnSKU_coinpack4;
				Global.pcSourcedDouble = purchaseValueForCoinPack [3].gems + chirstmasGemPercentageBasedOnSKU_coinpack4;
				Global.noOfPurchasesDone += 1;
				packRequested = PackRequested.christmasOffer_coinpack4;
				PitchSystem.IsPurchasedHigherThanStarterPack = true;
				Global.pitchResult = "null";
				CoinLerpAnim (iAPMenuUIElements.coinStartPos [3].position, true, false);
				break;
			case ChineseOffer_SKU_coinpack4:
				isInApp = true;
				int chineseCoinPercentageBasedOnSKU_coinpack4 = purchaseValueForCoinPack [3].coins * offerPercent / 100;
				int chineseGemPercentageBasedOnSKU_coinpack4 = purchaseValueForCoinPack [3].gems * offerPercent / 100;
				Global.gcSourced = (purchaseValueForCoinPack [3].coins + chineseCoinPercentageBasedOnSKU_coinpack4).ToString ();
				Global.pcSourced = (purchaseValueForCoinPack [3].gems + chineseGemPercentageBasedOnSKU_coinpack4).ToString ();
				Global.gcSourcedDouble = purchaseValueForCoinPack [3].coins + chineseCoinPercentageBasedOnSKU_coinpack4;
				Global.pcSourcedDouble = purchaseValueForCoinPack [3].gems + chineseGemPercentageBasedOnSKU_coinpack4;
				Global.noOfPurchasesDone += 1;
				packRequested = PackRequested.chineseOffer_coinPack4;
				PitchSystem.IsPurchasedHigherThanStarterPack = true;
				Global.pitchResult = "null";
				CoinLerpAnim (iAPMenuUIElements.coinStartPos [3].position, true, false);
				break;
			// Pack 5 offers read coin table entry 4 and start the animation from slot 4.
			case ChristmasOffer_SKU_coinpack5:
				isInApp = true;
				int chirstmasCoinPercentageBasedOnSKU_coinpack5 = purchaseValueForCoinPack [4].coins * offerPercent / 100;
				int chirstmasGemPercentageBasedOnSKU_coinpack5 = purchaseValueForCoinPack [4].gems * offerPercent / 100;
				Global.gcSourced = (purchaseValueForCoinPack [4].coins + chirstmasCoinPercentageBasedOnSKU_coinpack5).ToString ();
				Global.pcSourced = (purchaseValueForCoinPack [4].gems + chirstmasGemPercentageBasedOnSKU_coinpack5).ToString ();
				Global.gcSourcedDouble = purchaseValueForCoinPack [4].coins + chirstmasCoinPercentageBasedOnSKU_coinpack5;
				Global.pcSourcedDouble = purchaseValueForCoinPack [4].gems + chirstmasGemPercentageBasedOnSKU_coinpack5;
				Global.noOfPurchasesDone += 1;
				packRequested = PackRequested.christmasOffer_coinpack5;
				PitchSystem.IsPurchasedHigherThanStarterPack = true;
				Global.pitchResult = "null";
				CoinLerpAnim (iAPMenuUIElements.coinStartPos [4].position, true, false);
				break;
			case ChineseOffer_SKU_coinpack5:
				isInApp = true;
				int chineseCoinPercentageBasedOnSKU_coinpack5 = purchaseValueForCoinPack [4].coins * offerPercent / 100;
				int chineseGemPercentageBasedOnSKU_coinpack5 = purchaseValueForCoinPack [4].gems * offerPercent / 100;
				Global.gcSourced = (purchaseValueForCoinPack [4].coins + chineseCoinPercentageBasedOnSKU_coinpack5).ToString ();
				Global.pcSourced = (purchaseValueForCoinPack [4].gems + chineseGemPercentageBasedOnSKU_coinpack5).ToString ();
				Global.gcSourcedDouble = purchaseValueForCoinPack [4].coins + chineseCoinPercentageBasedOnSKU_coinpack5;
				Global.pcSourcedDouble = purchaseValueForCoinPack [4].gems + chineseGemPercentageBasedOnSKU_coinpack5;
				Global.noOfPurchasesDone += 1;
				packRequested = PackRequested.chineseOffer_coinPack5;
				PitchSystem.IsPurchasedHigherThanStarterPack = true;
				Global.pitchResult = "null";
				CoinLerpAnim (iAPMenuUIElements.coinStartPos [4].position, true, false);
				break;
			// Pack 6 reads entry 6, not 5, because coin table entry 5 holds the combo pack amounts
			// used further down. Only the Chinese offer has a pack 6 case in this switch.
			case ChineseOffer_SKU_coinpack6:
				isInApp = true;
				int chineseCoinPercentageBasedOnSKU_coinpack6 = purchaseValueForCoinPack [6].coins * offerPercent / 100;
				int chineseGemPercentageBasedOnSKU_coinpack6 = purchaseValueForCoinPack [6].gems * offerPercent / 100;
				Global.gcSourced = (purchaseValueForCoinPack [6].coins + chineseCoinPercentageBasedOnSKU_coinpack6).ToString ();
				Global.pcSourced = (purchaseValueForCoinPack [6].gems + chineseGemPercentageBasedOnSKU_coinpack6).ToString ();
				Global.gcSourcedDouble = purchaseValueForCoinPack [6].coins + chineseCoinPercentageBasedOnSKU_coinpack6;
				Global.pcSourcedDouble = purchaseValueForCoinPack [6].gems + chineseGemPercentageBasedOnSKU_coinpack6;
				Global.noOfPurchasesDone += 1;
				packRequested = PackRequested.chineseOffer_coinPack6;
				PitchSystem.IsPurchasedHigherThanStarterPack = true;
				Global.pitchResult = "null";
				CoinLerpAnim (iAPMenuUIElements.coinStartPos [6].position, true, false);
				break;
			// Grants the plain amounts of gem table entry 2, the same entry gem pack 3 uses, with
			// no bonus.
			case SKU_starter_gem_pack:
				isInApp = true;
				Global.gcSourced = purchaseValueForGemPack [2].coins.ToString ();
				Global.pcSourced = purchaseValueForGemPack [2].gems.ToString ();
				Global.gcSourcedDouble = purchaseValueForGemPack [2].coins;
				Global.pcSourcedDouble = purchaseValueForGemPack [2].gems;
				Global.noOfPurchasesDone += 1;
				packRequested = PackRequested.starter_gem_pack;
				PitchSystem.IsPurchasedStarterPack = true;
				Global.skuOfProduct = tapItemSKU;
				// A pitch success is reported only while the starter pack timer is still running.
				// The pitch_action_taken event is sent while offerID and pitchResult hold these
				// values; both are reset to "null" a few lines later.
				if (!PitchSystem.IsStarterPackTimerEnded) {
					Global.pitchResult = "Purchase Successful";
					Global.offerID = "double";
					AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.pitch_action_taken);
				}
				// The animation starts from gem slot 2, matching the table entry used above.
				CoinLerpAnim (iAPMenuUIElements.coinStartPos [2].position, false, true);

				Global.offerID = "null";
				Global.pitchResult = "null";
				break;
			// Applies the offerPercent bonus to gem table entry 1. Example: 500 gems at 20 percent
			// adds 100, granting 600.
			case ChristmasOffer_SKU_gempack2:
				isInApp = true;
				int chirstmasCoinPercentageBasedOnSKU_gempack2 = purchaseValueForGemPack [1].coins * offerPercent / 100;
				int chirstmasGemPercentageBasedOnSKU_gempack2 = purchaseValueForGemPack [1].gems * offerPercent / 100;
				Global.gcSourced = (purchaseValueForGemPack [1].coins + chirstmasCoinPercentageBasedOnSKU_gempack2).ToString ();
				Global.pcSourced = (purchaseValueForGemPack [1].gems + chirstmasGemPercentageBasedOnSKU_gempack2).ToString ();
				Global.gcSourcedDouble = purchaseValueForGemPack [1].coins + chirstmasCoinPercentageBasedOnSKU_gempack2;
				Global.pcSourcedDouble = purchaseValueForGemPack [1].gems + chirstmasGemPercentageBasedOnSKU_gempack2;
				Global.noOfPurchasesDone += 1;
				packRequested = PackRequested.christmasOffer_gempack2;
				Global.pitchResult = "null";
				CoinLerpAnim (iAPMenuUIElements.coinStartPos [1].position, false, true);
				break;
			// Gem pack 3 offers leave IsPurchasedHigherThanStarterPack unchanged, unlike coin pack
			// 3 offers. Among gem offers, only pack 4 and above set it.
			case ChristmasOffer_SKU_gempack3:
				isInApp = true;
				int chirstmasCoinPercentageBasedOnSKU_gempack3 = purchaseValueForGemPack [2].coins * offerPercent / 100;
				int chirstmasGemPercentageBasedOnSKU_gempack3 = purchaseValueForGemPack [2].gems * offerPercent / 100;
				Global.gcSourced = (purchaseValueForGemPack [2].coins + chirstmasCoinPercentageBasedOnSKU_gempack3).ToString ();
				Global.pcSourced = (purchaseValueForGemPack [2].gems + chirstmasGemPercentageBasedOnSKU_gempack3).ToString ();
				Global.gcSourcedDouble = purchaseValueForGemPack [2].coins + chirstmasCoinPercentageBasedOnSKU_gempack3;
				Global.pcSourcedDouble = purchaseValueForGemPack [2].gems + chirstmasGemPercentageBasedOnSKU_gempack3;
				Global.noOfPurchasesDone += 1;
				packRequested = PackRequested.christmasOffer_gempack3;
				Global.pitchResult = "null";
				CoinLerpAnim (iAPMenuUIElements.coinStartPos [2].position, false, true);
				break;
			// Reads gem table entry 3 and marks a purchase above the starter pack.
			case ChristmasOffer_SKU_gempack4:
				isInApp = true;
				int chirstmasCoinPercentageBasedOnSKU_gempack4 = purchaseValueForGemPack [3].coins * offerPercent / 100;
				int chirstmasGemPercentageBasedOnSKU_gempack4 = purchaseValueForGemPack [3].gems * offerPercent / 100;
				Global.gcSourced = (purchaseValueForGemPack [3].coins + chirstmasCoinPercentageBasedOnSKU_gempack4).ToString ();
				Global.pcSourced = (purchaseValueForGemPack [3].gems + chirstmasGemPercentageBasedOnSKU_gempack4).ToString ();
				Global.gcSourcedDouble = purchaseValueForGemPack [3].coins + chirstmasCoinPercentageBasedOnSKU_gempack4;
				Global.pcSourcedDouble = purchaseValueForGemPack [3].gems + chirstmasGemPercentageBasedOnSKU_gempack4;
				Global.noOfPurchasesDone += 1;
				packRequested = PackRequested.christmasOffer_gempack4;
				PitchSystem.IsPurchasedHigherThanStarterPack = true;
				Global.pitchResult = "null";
				CoinLerpAnim (iAPMenuUIElements.coinStartPos [3].position, false, true);
				break;
			// Reads gem table entry 4 and marks a purchase above the starter pack.
			case ChristmasOffer_SKU_gempack5:
				isInApp = true;
				int chirstmasCoinPercentageBasedOnSKU_gempack5 = purchaseValueForGemPack [4].coins * offerPercent / 100;
				int chirstmasGemPercentageBasedOnSKU_gempack5 = purchaseValueForGemPack [4].gems * offerPercent / 100;
				Global.gcSourced = (purchaseValueForGemPack [4].coins + chirstmasCoinPercentageBasedOnSKU_gempack5).ToString ();
				Global.pcSourced = (purchaseValueForGemPack [4].gems + chirstmasGemPercentageBasedOnSKU_gempack5).ToString ();
				Global.gcSourcedDouble = purchaseValueForGemPack [4].coins + chirstmasCoinPercentageBasedOnSKU_gempack5;
				Global.pcSourcedDouble = purchaseValueForGemPack [4].gems + chirstmasGemPercentageBasedOnSKU_gempack5;
				Global.noOfPurchasesDone += 1;
				packRequested = PackRequested.christmasOffer_gempack5;
				PitchSystem.IsPurchasedHigherThanStarterPack = true;
				Global.pitchResult = "null";
				CoinLerpAnim (iAPMenuUIElements.coinStartPos [4].position, false, true);
				break;
			// Same calculation as the Christmas gem pack 2 case over gem table entry 1. Only
			// packRequested differs.
			case ChineseOffer_SKU_gempack2:
				isInApp = true;
				int chineseCoinPercentageBasedOnSKU_gempack2 = purchaseValueForGemPack [1].coins * offerPercent / 100;
				int chineseGemPercentageBasedOnSKU_gempack2 = purchaseValueForGemPack [1].gems * offerPercent / 100;
				Global.gcSourced = (purchaseValueForGemPack [1].coins + chineseCoinPercentageBasedOnSKU_gempack2).ToString ();
				Global.pcSourced = (purchaseValueForGemPack [1].gems + chineseGemPercentageBasedOnSKU_gempack2).ToString ();
				Global.gcSourcedDouble = purchaseValueForGemPack [1].coins + chineseCoinPercentageBasedOnSKU_gempack2;
				Global.pcSourcedDouble = purchaseValueForGemPack [1].gems + chineseGemPercentageBasedOnSKU_gempack2;
				Global.noOfPurchasesDone += 1;
				packRequested = PackRequested.chineseOffer_gemPack2;
				Global.pitchResult = "null";
				CoinLerpAnim (iAPMenuUIElements.coinStartPos [1].position, false, true);
				break;
			// Like the Christmas gem pack 3 case, this leaves IsPurchasedHigherThanStarterPack as
			// it was.
			case ChineseOffer_SKU_gempack3:
				isInApp = true;
				int chineseCoinPercentageBasedOnSKU_gempack3 = purchaseValueForGemPack [2].coins * offerPercent / 100;
				int chineseGemPercentageBasedOnSKU_gempack3 = purchaseValueForGemPack [2].gems * offerPercent / 100;
				Global.gcSourced = (purchaseValueForGemPack [2].coins + chineseCoinPercentageBasedOnSKU_gempack3).ToString ();
				Global.pcSourced = (purchaseValueForGemPack [2].gems + chineseGemPercentageBasedOnSKU_gempack3).ToString ();
				Global.gcSourcedDouble = purchaseValueForGemPack [2].coins + chineseCoinPercentageBasedOnSKU_gempack3;
				Global.pcSourcedDouble = purchaseValueForGemPack [2].gems + chineseGemPercentageBasedOnSKU_gempack3;
				Global.noOfPurchasesDone += 1;
				packRequested = PackRequested.chineseOffer_gemPack3;
				Global.pitchResult = "null";
				CoinLerpAnim (iAPMenuUIElements.coinStartPos [2].position, false, true);
				break;
			case ChineseOffer_SKU_gempack4:
				isInApp = true;
				int chineseCoinPercentageBasedOnSKU_gempack4 = purchaseValueForGemPack [3].coins * offerPercent / 100;
				int chineseGemPercentageBasedOnSKU_gempack4 = purchaseValueForGemPack [3].gems * offerPercent / 100;
				Global.gcSourced = (purchaseValueForGemPack [3].coins + chineseCoinPercentageBasedOnSKU_gempack4).ToString ();
				Global.pcSourced = (purchaseValueForGemPack [3].gems + chineseGemPercentageBasedOnSKU_gempack4).ToString ();
				Global.gcSourcedDouble = purchaseValueForGemPack [3].coins + chineseCoinPercentageBasedOnSKU_gempack4;
				Global.pcSourcedDouble = purchaseValueForGemPack [3].gems + chineseGemPercentageBasedOnSKU_gempack4;
				Global.noOfPurchasesDone += 1;
				packRequested = PackRequested.chineseOffer_gemPack4;
				PitchSystem.IsPurchasedHigherThanStarterPack = true;
				Global.pitchResult = "null";
				CoinLerpAnim (iAPMenuUIElements.coinStartPos [3].position, false, true);
				break;
			case ChineseOffer_SKU_gempack5:
				isInApp = true;
				int chineseCoinPercentageBasedOnSKU_gempack5 = purchaseValueForGemPack [4].coins * offerPercent / 100;
				int chineseGemPercentageBasedOnSKU_gempack5 = purchaseValueForGemPack [4].gems * offerPercent / 100;
				Global.gcSourced = (purchaseValueForGemPack [4].coins + chineseCoinPercentageBasedOnSKU_gempack5).ToString ();
				Global.pcSourced = (purchaseValueForGemPack [4].gems + chineseGemPercentageBasedOnSKU_gempack5).ToString ();
				Global.gcSourcedDouble = purchaseValueForGemPack [4].coins + chineseCoinPercentageBasedOnSKU_gempack5;
				Global.pcSourcedDouble = purchaseValueForGemPack [4].gems + chineseGemPercentageBasedOnSKU_gempack5;
				Global.noOfPurchasesDone += 1;
				packRequested = PackRequested.chineseOffer_gemPack5;
				PitchSystem.IsPurchasedHigherThanStarterPack = true;
				Global.pitchResult = "null";
				CoinLerpAnim (iAPMenuUIElements.coinStartPos [4].position, false, true);
				break;
			// Reads gem table entry 6, skipping entry 5, and animates from slot 6.
			case ChineseOffer_SKU_gempack6:
				isInApp = true;
				int chineseCoinPercentageBasedOnSKU_gempack6 = purchaseValueForGemPack [6].coins * offerPercent / 100;
				int chineseGemPercentageBasedOnSKU_gempack6 = purchaseValueForGemPack [6].gems * offerPercent / 100;
				Global.gcSourced = (purchaseValueForGemPack [6].coins + chineseCoinPercentageBasedOnSKU_gempack6).ToString ();
				Global.pcSourced = (purchaseValueForGemPack [6].gems + chineseGemPercentageBasedOnSKU_gempack6).ToString ();
				Global.gcSourcedDouble = purchaseValueForGemPack [6].coins + chineseCoinPercentageBasedOnSKU_gempack6;
				Global.pcSourcedDouble = purchaseValueForGemPack [6].gems + chineseGemPercentageBasedOnSKU_gempack6;
				Global.noOfPurchasesDone += 1;
				packRequested = PackRequested.chineseOffer_gemPack6;
				PitchSystem.IsPurchasedHigherThanStarterPack = true;
				Global.pitchResult = "null";
				CoinLerpAnim (iAPMenuUIElements.coinStartPos [6].position, false, true);
				break;
			// Grants both currencies from coin table entry 5 with no bonus. The (true, true) flags
			// animate both.
			case SKU_combo_pack:
				isInApp = true;
				Global.gcSourced = purchaseValueForCoinPack [5].coins.ToString ();
				Global.pcSourced = purchaseValueForCoinPack [5].gems.ToString ();
				Global.gcSourcedDouble = purchaseValueForCoinPack [5].coins;
				Global.pcSourcedDouble = purchaseValueForCoinPack [5].gems;
				Global.noOfPurchasesDone += 1;
				packRequested = PackRequested.combopack1;
				PitchSystem.IsPurchasedHigherThanStarterPack = true;
				// PurchasedIAP_ID acts as a high-water mark: every branch only ever raises it.
				// Example: a stored 39 stays 39 after a combo purchase, while a stored 4 becomes
				// 12.
				if(PitchSystem.PurchasedIAP_ID < 12)
				{
					PitchSystem.PurchasedIAP_ID = 12;
				}
				Global.offerID = "null";
				Global.pitchResult = "null";
				CoinLerpAnim (iAPMenuUIElements.coinStartPos [4].position, true, true);
				break;
			// Grants exactly the same amounts as the regular combo pack, but raises
			// PurchasedIAP_ID to at least 39 instead of 12.
			case Easter_SKU_combo_pack:
				isInApp = true;
				Global.gcSourced = purchaseValueForCoinPack [5].coins.ToString ();
				Global.pcSourced = purchaseValueForCoinPack [5].gems.ToString ();
				Global.gcSourcedDouble = purchaseValueForCoinPack [5].coins;
				Global.pcSourcedDouble = purchaseValueForCoinPack [5].gems;
				Global.noOfPurchasesDone += 1;
				packRequested = PackRequested.easterOffer_comboPack;
				PitchSystem.IsPurchasedHigherThanStarterPack = true;
				if(PitchSystem.PurchasedIAP_ID < 39)
				{
					PitchSystem.PurchasedIAP_ID = 39;
				}
				Global.offerID = "null";
				Global.pitchResult = "null";
				CoinLerpAnim (iAPMenuUIElements.coinStartPos [4].position, true, true);
				break;
			// Reads coin table entry 7 but animates from start position 2. For starter and offer
			// packs, the table index and the start slot do not always match.
			case SKU_starter_coin_pack1:
				isInApp = true;
				Global.gcSourced = purchaseValueForCoinPack [7].coins.ToString ();
				Global.pcSourced = purchaseValueForCoinPack [7].gems.ToString ();
				Global.gcSourcedDouble = purchaseValueForCoinPack [7].coins;
				Global.pcSourcedDouble = purchaseValueForCoinPack [7].gems;
				Global.noOfPurchasesDone += 1;
				packRequested = PackRequested.starter_coin_pack1;
				PitchSystem.IsPurchasedStarterPack = true;
				Global.skuOfProduct = tapItemSKU;
				// Reported as a pitch success only when a PitchSystem instance exists and its
				// starter pack popup is active. With no instance, the analytics step is skipped
				// and the grant still happens.
				if (PitchSystem.instance != null) {
					if (PitchSystem.instance.starterPack.activeSelf) {
						Global.pitchResult = "Purchase Successful";
						Global.offerID = "double";
						AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.pitch_action_taken);
					}
				}
				CoinLerpAnim (iAPMenuUIElements.coinStartPos [2].position, true, false);

				Global.offerID = "null";
				Global.pitchResult = "null";
				break;
			// Offer coin packs read coin table entries 8 and 9. They report a pitch success only
			// while the offer popup is active.
			case SKU_offer_coin_pack1:
				isInApp = true;
				Global.gcSourced = purchaseValueForCoinPack [8].coins.ToString ();
				Global.pcSourced = purchaseValueForCoinPack [8].gems.ToString ();
				Global.gcSourcedDouble = purchaseValueForCoinPack [8].coins;
				Global.pcSourcedDouble = purchaseValueForCoinPack [8].gems;
				Global.noOfPurchasesDone += 1;
				packRequested = PackRequested.offer_coin_pack1;
				PitchSystem.IsPurchasedStarterPack = true;
				Global.skuOfProduct = tapItemSKU;
				if (PitchSystem.instance != null) {
					if (PitchSystem.instance.offerPopup.activeSelf) {
						Global.pitchResult = "Purchase Successful";
						Global.offerID = "double";
						AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.pitch_action_taken);
					}
				}
				CoinLerpAnim (iAPMenuUIElements.coinStartPos [3].position, true, false);

				Global.offerID = "null";
				Global.pitchResult = "null";
				break;
			// Same as offer coin pack 1, but reads entry 9 and animates from slot 4.
			case SKU_offer_coin_pack2:
				isInApp = true;
				Global.gcSourced = purchaseValueForCoinPack [9].coins.ToString ();
				Global.pcSourced = purchaseValueForCoinPack [9].gems.ToString ();
				Global.gcSourcedDouble = purchaseValueForCoinPack [9].coins;
				Global.pcSourcedDouble = purchaseValueForCoinPack [9].gems;
				Global.noOfPurchasesDone += 1;
				packRequested = PackRequested.offer_coin_pack2;
				PitchSystem.IsPurchasedStarterPack = true;
				Global.skuOfProduct = tapItemSKU;
				if (PitchSystem.instance != null) {
					if (PitchSystem.instance.offerPopup.activeSelf) {
						Global.pitchResult = "Purchase Successful";
						Global.offerID = "double";
						AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.pitch_action_taken);
					}
				}
				CoinLerpAnim (iAPMenuUIElements.coinStartPos [4].position, true, false);

				Global.offerID = "null";
				Global.pitchResult = "null";
				break;
			// Offer gem packs read gem table entries 8 and 9, with the same offer popup check as
			// the offer coin packs.
			case SKU_offer_gem_pack1:
				isInApp = true;
				Global.gcSourced = purchaseValueForGemPack [8].coins.ToString ();
				Global.pcSourced = purchaseValueForGemPack [8].gems.ToString ();
				Global.gcSourcedDouble = purchaseValueForGemPack [8].coins;
				Global.pcSourcedDouble = purchaseValueForGemPack [8].gems;
				Global.noOfPurchasesDone += 1;
				packRequested = PackRequested.offer_gem_pack1;
				PitchSystem.IsPurchasedStarterPack = true;
				Global.skuOfProduct = tapItemSKU;
				if (PitchSystem.instance != null) {
					if (PitchSystem.instance.offerPopup.activeSelf) {
						Global.pitchResult = "Purchase Successful";
						Global.offerID = "double";
						AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.pitch_action_taken);
					}
				}
				CoinLerpAnim (iAPMenuUIElements.coinStartPos [3].position, false, true);

				Global.offerID = "null";
				Global.pitchResult = "null";
				break;
			// Reads gem table entry 9 and animates from gem slot 4.
			case SKU_offer_gem_pack2:
				isInApp = true;
				Global.gcSourced = purchaseValueForGemPack [9].coins.ToString ();
				Global.pcSourced = purchaseValueForGemPack [9].gems.ToString ();
				Global.gcSourcedDouble = purchaseValueForGemPack [9].coins;
				Global.pcSourcedDouble = purchaseValueForGemPack [9].gems;
				Global.noOfPurchasesDone += 1;
				packRequested = PackRequested.offer_gem_pack2;
				PitchSystem.IsPurchasedStarterPack = true;
				Global.skuOfProduct = tapItemSKU;
				if (PitchSystem.instance != null) {
					if (PitchSystem.instance.offerPopup.activeSelf) {
						Global.pitchResult = "Purchase Successful";
						Global.offerID = "double";
						AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.pitch_action_taken);
					}
				}
				CoinLerpAnim (iAPMenuUIElements.coinStartPos [4].position, false, true);

				Global.offerID = "null";
				Global.pitchResult = "null";
				break;
			// Reads gem table entry 7 and animates from slot 2. The pitch check uses the starter
			// pack popup, not the timer used by the first starter gem pack.
			case SKU_starter_gem_pack1:
				isInApp = true;
				Global.gcSourced = purchaseValueForGemPack [7].coins.ToString ();
				Global.pcSourced = purchaseValueForGemPack [7].gems.ToString ();
				Global.gcSourcedDouble = purchaseValueForGemPack [7].coins;
				Global.pcSourcedDouble = purchaseValueForGemPack [7].gems;
				Global.noOfPurchasesDone += 1;
				packRequested = PackRequested.starter_gem_pack1;
				PitchSystem.IsPurchasedStarterPack = true;
				Global.skuOfProduct = tapItemSKU;
				if (PitchSystem.instance != null) {
					if (PitchSystem.instance.starterPack.activeSelf) {
						Global.pitchResult = "Purchase Successful";
						Global.offerID = "double";
						AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.pitch_action_taken);
					}
				}
				CoinLerpAnim (iAPMenuUIElements.coinStartPos [2].position, false, true);

				Global.offerID = "null";
				Global.pitchResult = "null";
				break;
			}
			// Cleared again after the switch, so the events below never carry the "double" offer
			// or "Purchase Successful" result, even when no case matched.
			Global.offerID = "null";
			Global.pitchResult = "null";

			//Developer facing events
			AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.iap_gp_transaction_succesful);

			// Standard packs are compared by value. Coin packs 1 to 5 map to coin table entries 0
			// to 4 and coin pack 6 to entry 6; gem packs follow the same pattern in the gem table.
			// Each branch raises PurchasedIAP_ID to its own rank: 0 to 5 for coins, 6 to 11 for
			// gems.
			if (tapItemSKU == SKU_coinpack1) {
				isInApp = true;
				Global.gcSourced = purchaseValueForCoinPack [0].coins.ToString ();
				Global.pcSourced = purchaseValueForCoinPack [0].gems.ToString ();
				Global.gcSourcedDouble = purchaseValueForCoinPack [0].coins;
				Global.pcSourcedDouble = purchaseValueForCoinPack [0].gems;
				Global.noOfPurchasesDone += 1;
				packRequested = PackRequested.coinpack1;

				Global.offerID = "null";
				Global.pitchResult = "null";
				// Only a negative stored id is raised to 0, so coin pack 1 never lowers an
				// existing rank.
				if( PitchSystem.PurchasedIAP_ID < 0)
				{
					PitchSystem.PurchasedIAP_ID = 0;
				}

				CoinLerpAnim (iAPMenuUIElements.coinStartPos [0].position, true, false);

			}

			//Coin pack 2
			else if (tapItemSKU == SKU_coinpack2) {
				isInApp = true;
				Global.gcSourced = purchaseValueForCoinPack [1].coins.ToString ();
				Global.pcSourced = purchaseValueForCoinPack [1].gems.ToString ();
				Global.gcSourcedDouble = purchaseValueForCoinPack [1].coins;
				Global.pcSourcedDouble = purchaseValueForCoinPack [1].gems;
				Global.noOfPurchasesDone += 1;
				packRequested = PackRequested.coinpack2;

				// Example: a stored id of 3 stays 3 when coin pack 2 (rank 1) is bought, while a
				// stored 0 becomes 1.
				if( PitchSystem.PurchasedIAP_ID < 1)
				{
					PitchSystem.PurchasedIAP_ID = 1;
				}

				Global.offerID = "null";
				Global.pitchResult = "null";
				CoinLerpAnim (iAPMenuUIElements.coinStartPos [1].position, true, false);

			}

			//Coin pack 3
			else if (tapItemSKU == SKU_coinpack3) {
				isInApp = true;
				Global.gcSourced = purchaseValueForCoinPack [2].coins.ToString ();
				Global.pcSourced = purchaseValueForCoinPack [2].gems.ToString ();
				Global.gcSourcedDouble = purchaseValueForCoinPack [2].coins;
				Global.pcSourcedDouble = purchaseValueForCoinPack [2].gems;
				Global.noOfPurchasesDone += 1;
				packRequested = PackRequested.coinpack3;

				// From coin pack 3 upward, the purchase counts as above the starter pack.
				PitchSystem.IsPurchasedHigherThanStarterPack = true;

				if( PitchSystem.PurchasedIAP_ID < 2)
				{
					PitchSystem.PurchasedIAP_ID = 2;
				}

				Global.offerID = "null";
				Global.pitchResult = "null";
				CoinLerpAnim (iAPMenuUIElements.coinStartPos [2].position, true, false);


			}

			//Coin pack 4
			else if (tapItemSKU == SKU_coinpack4) {
				isInApp = true;
				Global.gcSourced = purchaseValueForCoinPack [3].coins.ToString ();
				Global.pcSourced = purchaseValueForCoinPack [3].gems.ToString ();
				Global.gcSourcedDouble = purchaseValueForCoinPack [3].coins;
				Global.pcSourcedDouble = purchaseValueForCoinPack [3].gems;
				Global.noOfPurchasesDone += 1;
				packRequested = PackRequested.coinpack4;

				// Rank 3 and coin table entry 3 belong to coin pack 4.
				PitchSystem.IsPurchasedHigherThanStarterPack = true;

				if( PitchSystem.PurchasedIAP_ID < 3)
				{
					PitchSystem.PurchasedIAP_ID = 3;
				}
				Global.offerID = "null";
				Global.pitchResult = "null";
				CoinLerpAnim (iAPMenuUIElements.coinStartPos [3].position, true, false);

			}

			//Coin pack 5
			else if (tapItemSKU == SKU_coinpack5) {
				isInApp = true;
				Global.gcSourced = purchaseValueForCoinPack [4].coins.ToString ();
				Global.pcSourced = purchaseValueForCoinPack [4].gems.ToString ();
				Global.gcSourcedDouble = purchaseValueForCoinPack [4].coins;
				Global.pcSourcedDouble = purchaseValueForCoinPack [4].gems;
				Global.noOfPurchasesDone += 1;
				packRequested = PackRequested.coinpack5;

				// Rank 4 and coin table entry 4 belong to coin pack 5.
				PitchSystem.IsPurchasedHigherThanStarterPack = true;

				if( PitchSystem.PurchasedIAP_ID < 4)
				{
					PitchSystem.PurchasedIAP_ID = 4;
				}
				Global.offerID = "null";
				Global.pitchResult = "null";
				CoinLerpAnim (iAPMenuUIElements.coinStartPos [4].position, true, false);

			}

			//Coin pack 6
			else if (tapItemSKU == SKU_coinpack6) {
				// Coin pack 6 reads entry 6 but takes rank 5; coin table entry 5 is left to the
				// combo pack.
				isInApp = true;
				Global.gcSourced = purchaseValueForCoinPack [6].coins.ToString ();
				Global.pcSourced = purchaseValueForCoinPack [6].gems.ToString ();
				Global.gcSourcedDouble = purchaseValueForCoinPack [6].coins;
				Global.pcSourcedDouble = purchaseValueForCoinPack [6].gems;
				Global.noOfPurchasesDone += 1;
				packRequested = PackRequested.coinpack6;

				PitchSystem.IsPurchasedHigherThanStarterPack = true;

				if( PitchSystem.PurchasedIAP_ID < 5)
				{
					PitchSystem.PurchasedIAP_ID = 5;
				}

				Global.offerID = "null";
				Global.pitchResult = "null";
				CoinLerpAnim (iAPMenuUIElements.coinStartPos [6].position, true, false);

			}
			// GEMS

			//Gem pack 1
			else if (tapItemSKU == SKU_gempack1) {
				// Gem ranks continue after the coin ranks, starting at 6. Every standard gem pack
				// therefore outranks every standard coin pack in PurchasedIAP_ID.
				isInApp = true;
				Global.gcSourced = purchaseValueForGemPack [0].coins.ToString ();
				Global.pcSourced = purchaseValueForGemPack [0].gems.ToString ();
				Global.gcSourcedDouble = purchaseValueForGemPack [0].coins;
				Global.pcSourcedDouble = purchaseValueForGemPack [0].gems;
				Global.noOfPurchasesDone += 1;
				packRequested = PackRequested.gempack1;

				if( PitchSystem.PurchasedIAP_ID < 6)
				{
					PitchSystem.PurchasedIAP_ID = 6;
				}
				Global.offerID = "null";
				Global.pitchResult = "null";
				CoinLerpAnim (iAPMenuUIElements.coinStartPos [0].position, false, true);

			}

			//Gem pack 2
			else if (tapItemSKU == SKU_gempack2) {
				// Gem pack 2 reads gem table entry 1 and takes rank 7.
				isInApp = true;

				Global.gcSourced = purchaseValueForGemPack [1].coins.ToString ();
				Global.pcSourced = purchaseValueForGemPack [1].gems.ToString ();
				Global.gcSourcedDouble = purchaseValueForGemPack [1].coins;
				Global.pcSourcedDouble = purchaseValueForGemPack [1].gems;
				Global.noOfPurchasesDone += 1;
				packRequested = PackRequested.gempack2;

				if( PitchSystem.PurchasedIAP_ID < 7)
				{
					PitchSystem.PurchasedIAP_ID = 7;
				}
				Global.offerID = "null";
				Global.pitchResult = "null";
				CoinLerpAnim (iAPMenuUIElements.coinStartPos [1].position, false, true);


			}

			//Gem pack 3
			else if (tapItemSKU == SKU_gempack3) {
				// Unlike coin pack 3, this branch leaves IsPurchasedHigherThanStarterPack
				// unchanged. Among standard gem packs, only 4 to 6 set it.
				isInApp = true;
				Global.gcSourced = purchaseValueForGemPack [2].coins.ToString ();
				Global.pcSourced = purchaseValueForGemPack [2].gems.ToString ();
				Global.gcSourcedDouble = purchaseValueForGemPack [2].coins;
				Global.pcSourcedDouble = purchaseValueForGemPack [2].gems;
				Global.noOfPurchasesDone += 1;
				packRequested = PackRequested.gempack3;

				if( PitchSystem.PurchasedIAP_ID < 8)
				{
					PitchSystem.PurchasedIAP_ID = 8;
				}
				Global.offerID = "null";
				Global.pitchResult = "null";
				CoinLerpAnim (iAPMenuUIElements.coinStartPos [2].position, false, true);


			}

			//Gem pack 4
			else if (tapItemSKU == SKU_gempack4) {
				// Gem pack 4 is the first standard gem pack that counts as above the starter pack.
				isInApp = true;
				Global.gcSourced = purchaseValueForGemPack [3].coins.ToString ();
				Global.pcSourced = purchaseValueForGemPack [3].gems.ToString ();
				Global.gcSourcedDouble = purchaseValueForGemPack [3].coins;
				Global.pcSourcedDouble = purchaseValueForGemPack [3].gems;
				Global.noOfPurchasesDone += 1;
				packRequested = PackRequested.gempack4;

				PitchSystem.IsPurchasedHigherThanStarterPack = true;

				if( PitchSystem.PurchasedIAP_ID < 9)
				{
					PitchSystem.PurchasedIAP_ID = 9;
				}

				Global.offerID = "null";
				Global.pitchResult = "null";
				CoinLerpAnim (iAPMenuUIElements.coinStartPos [3].position, false, true);

			}

			//Gem pack 5
			else if (tapItemSKU == SKU_gempack5) {
				// Gem pack 5 reads gem table entry 4 and takes rank 10.
				isInApp = true;
				Global.gcSourced = purchaseValueForGemPack [4].coins.ToString ();
				Global.pcSourced = purchaseValueForGemPack [4].gems.ToString ();
				Global.gcSourcedDouble = purchaseValueForGemPack [4].coins;
				Global.pcSourcedDouble = purchaseValueForGemPack [4].gems;
				Global.noOfPurchasesDone += 1;
				packRequested = PackRequested.gempack5;
				PitchSystem.IsPurchasedHigherThanStarterPack = true;

				if( PitchSystem.PurchasedIAP_ID < 10)
				{
					PitchSystem.PurchasedIAP_ID = 10;
				}

				Global.offerID = "null";
				Global.pitchResult = "null";
				CoinLerpAnim (iAPMenuUIElements.coinStartPos [4].position, false, true);

			}

			//Gem pack 6
			else if (tapItemSKU == SKU_gempack6) {
				// Gem pack 6 reads gem table entry 6, skipping entry 5, and takes the highest
				// standard rank, 11.
				isInApp = true;
				Global.gcSourced = purchaseValueForGemPack [6].coins.ToString ();
				Global.pcSourced = purchaseValueForGemPack [6].gems.ToString ();
				Global.gcSourcedDouble = purchaseValueForGemPack [6].coins;
				Global.pcSourcedDouble = purchaseValueForGemPack [6].gems;
				Global.noOfPurchasesDone += 1;
				packRequested = PackRequested.gempack6;

				PitchSystem.IsPurchasedHigherThanStarterPack = true;

				if( PitchSystem.PurchasedIAP_ID < 11)
				{
					PitchSystem.PurchasedIAP_ID = 11;
				}
				Global.offerID = "null";
				Global.pitchResult = "null";
				CoinLerpAnim (iAPMenuUIElements.coinStartPos [6].position, false, true);

			}

			// Reassigned from tapItemSKU, which has not changed since the start of the method,
			// right before currency_sourced is sent.
			Global.sourceType = "IAP Purchase";
			Global.sourceName = "SKU_" + tapItemSKU;

			// Sent once per call, after whichever branch set the amount fields. If no branch
			// matched, the amount fields still hold their earlier values.
			AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.currency_sourced);

			// Verification runs only when a price string is present and is not the literal "null".
			if (!string.IsNullOrEmpty (Global.IAPPrice) && !Global.IAPPrice.Equals ("null")) {
				// Any exception from the price conversion or the verification call is caught and
				// dropped, so the segment events and cleanup below still run.
				try {
					// Convert to double
					double currencyConvertedPrice = CurrencyToDouble (Global.IAPPrice);

					// Verify the purchase with Adjust
					Dictionary<string, string> callbackParameters = new Dictionary<string, string> ();
					// purchasedSKU, transaction_id, purchaseToken and payLoad are only read in
					// this method, so they must already describe the current purchase when it
					// runs.
					callbackParameters.Add ("Sku", purchasedSKU);
					callbackParameters.Add ("OrderID", transaction_id);
					// Starts Android purchase verification through the Adjust purchase SDK. Its
					// result arrives through VerificationInfoDelegate, and the initiated event
					// below is sent without waiting for it.
					AdjustPurchase.VerifyPurchaseAndroid (purchasedSKU, purchaseToken, payLoad, VerificationInfoDelegate, "AdjustPurchase");
					AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.iap_gp_double_verification_initiated);
				} catch (Exception) {}
			}

			// Segment events fire only when the counter equals exactly 1, 2 or 5 after this
			// purchase; counts such as 3 or 6 send nothing. A counter that skips a value, for
			// example going from 4 straight past 5, never fires that segment.
			switch (Global.noOfPurchasesDone) {
			case 1:
				// Slot 15 marks the first purchase. Both the persistent and temporary containers
				// are set before the events go to analytics and DravaRioSDK, and a slot already
				// true blocks resending.
				if (!Global.seg_container [15]) {
					Global.seg_container [15] = true;
					Global.seg_temp_container [15] = true;
					AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.Seg_playerType_spender);
					DravaRioSDK.Instance.TrackCustomEvent (AnalyticsManager.AnalyticsEventName.Seg_playerType_spender.ToString (), null, true);
				}
				break;
			case 2:
				// Slot 16 marks the second purchase, with the same guard against resending.
				if (!Global.seg_container [16]) {
					Global.seg_container [16] = true;
					Global.seg_temp_container [16] = true;
					AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.Seg_playerType_repeatSpender);
					DravaRioSDK.Instance.TrackCustomEvent (AnalyticsManager.AnalyticsEventName.Seg_playerType_repeatSpender.ToString (), null, true);
				}
				break;
			case 5:
				// Slot 17 fires when the counter goes from 4 to 5, guarded the same way.
				if (!Global.seg_container [17]) {
					Global.seg_container [17]= true;
					Global.seg_temp_container [17] = true;
					AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.Seg_playerType_bigSpender);
					DravaRioSDK.Instance.TrackCustomEvent (AnalyticsManager.AnalyticsEventName.Seg_playerType_bigSpender.ToString (), null, true);
				}
				break;
			}
		}
		
		// Runs on every call, including one with a null SKU, so the overlay is always hidden when
		// the method returns normally.
		thanksGivingEvent.loadingScreen.SetActive(false);
		// Cleared for every outcome of this method, matched SKU or not.
		isOperationTimerStart = false;
		// The success sound plays and the treasury display refreshes after the amounts above have
		// been set, including calls where no pack matched.
		SoundManager.instance.PlaySFX (SoundState.SFX_ITEM_PURCHASE_SUCCESS);
		MainMenuState.instance.UpdateTreasury();
		// Cleared to string.Empty, not null. A later call with a null sku will pass the null check
		// above carrying this empty value.
		tapItemSKU = string.Empty;
		// Records the server time of this purchase as a string. This needs SessionHandler.instance
		// to be available at this point.
		TopicsAndProperties.PropertiesManager.GetInstance().SetLastPurchaseTime(SessionHandler.instance.currentTimeFromServer.ToString());
	}
}
