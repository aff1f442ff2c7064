/*
 * Handles the kitchen's dustbin, customer order icon scales, the boba steamer timer and a few
 * appliance start-ups for the bubble tea level. HandleDustBin works out what kind of item the
 * player is holding from its name. It shows and records the coin penalty, returns the source
 * appliance, plate or slot to a usable state, and clears the shared selection fields
 * (selectedObject, itemSelected, scaleX/scaleY, doScale). The steamer code uses the static fields
 * bobaSteamerTimer, targetBobaSteamer and bobatimerForLight. These are shared between a manual
 * tick (StartBobaSteamer) and an autocooker tick (StartBobaSteamerAutocooker) that runs by
 * InvokeRepeating, and each has its own stop-and-reset method that cancels its invoke by name.
 * CheckAllCoinsCollected pauses the game with Time.timeScale once three coins are on the board
 * during the coin-collection onboarding.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class BubbleTeaKitchenManager : MonoBehaviour
{
	/// <summary>
	/// Counts the coins that are both active and have a CoinValue placeID other than -1. Only when
	/// the count is exactly three does it start the delayed onboarding and mark onboarding as
	/// playing, with its timer disabled and its start time recorded. Two coins, or four, trigger
	/// nothing, and once the onboarding flag is done the whole check is skipped.
	/// </summary>
	private void CheckAllCoinsCollected()
	{
		if (!Global.isCollectAllCoinsOnBoardingDone)
		{
			int placedCoinCount = 0;
			for (int i = 0; i < CustomerSpawnHandler.instance.coinObj.Length; i++)
			{
				// Every entry in coinObj must carry a CoinValue component, or GetComponent returns
				// null and this line throws.
				if (CustomerSpawnHandler.instance.coinObj[i].GetComponent<CoinValue>().placeID != -1 && CustomerSpawnHandler.instance.coinObj[i].gameObject.activeSelf)
				{
					placedCoinCount++;
				}
			}
			if (placedCoinCount == 3 && !Global.isCollectAllCoinsOnBoardingDone)
			{
				base.StartCoroutine(this.DelayCoinCollect());
				OnBoarding.instance.onBoardingPlaying = true;
				OnBoarding.instance.disableTimer = true;
				OnBoarding.instance.timeBeforeOnBoarding = Time.time;
			}
		}
	}

	/// <summary>
	/// Starts the collect-all-coins onboarding with a 1 second delay, then freezes scaled time a
	/// quarter second later. Nothing here sets Time.timeScale back, so the code that ends this
	/// onboarding must restore it.
	/// </summary>
	private IEnumerator DelayCoinCollect()
	{
		base.StartCoroutine(OnBoarding.instance.DisplayOnBoardingAfterDelay(InGameBoardingIDs.collectAllCoins, 1f));
		yield return new WaitForSeconds(0.25f);
		Time.timeScale = 0f;
		yield break;
	}

	/// <summary>
	/// Does nothing when nothing is selected. Otherwise it tests the selected object's name against
	/// each substring in turn, and the first match wins, so a name containing both "_Juice" and
	/// "Item" is handled as a juice. A name that matches no branch leaves selectedObject selected.
	/// Matched branches count the discard, fire the zero-coins achievement check when
	/// coinsCollected is 0 or less, show "-price" with the deduct animation, assign (not add)
	/// GameManager.coinsLost, destroy the object and clear the selection.
	/// </summary>
	public void HandleDustBin()
	{
		if (this.selectedObject != null)
		{
			this.wrongDelivery = false;
			SoundManager.instance.PlaySFX(SoundState.SFX_DUST_BIN_DUMP);
			if (this.selectedObject.name.Contains("_Juice"))
			{
				this.selectedObject.GetComponent<SpriteRenderer>().sprite = null;
				int id = this.selectedObject.GetComponent<IngredientDetails>().ID;
				int juiceMakerIndex = 0;
				// The ingredient upgrade ID is taken from the juice's name and overrides the
				// IngredientDetails ID, e.g. "Coconut_Vanila_Juice" gives 3. If no name matches,
				// the component's ID is used as it is.
				if (this.selectedObject.name.Contains("Blueberry_blackberry_Juice"))
				{
					juiceMakerIndex = 0;
					id = 6;
				}
				else if (this.selectedObject.name.Contains("Coconut_Vanila_Juice"))
				{
					juiceMakerIndex = 1;
					id = 3;
				}
				else if (this.selectedObject.name.Contains("Strawberry_Raspberry_Juice"))
				{
					juiceMakerIndex = 2;
					id = 7;
				}
				else if (this.selectedObject.name.Contains("Taro_Lavender_Juice"))
				{
					juiceMakerIndex = 3;
					id = 2;
				}
				else if (this.selectedObject.name.Contains("Lime_Matcha_Juice"))
				{
					juiceMakerIndex = 4;
					id = 1;
				}
				else if (this.selectedObject.name.Contains("Mango_PassionFruit_Juice"))
				{
					juiceMakerIndex = 5;
					id = 4;
				}
				// The juice maker to reopen is found through ingredientobject's parent
				// JuiceDetails, so ingredientobject must still point at the held juice's source
				// here. It is cleared only after the maker is marked ready, its empty jug shown
				// and isItemReady cleared.
				JuiceMaker.instance.isjuiceMakersReady[this.ingredientobject.transform.parent.GetComponent<JuiceDetails>().ID] = true;
				JuiceMaker.instance.juiceMakers[this.ingredientobject.transform.parent.GetComponent<JuiceDetails>().ID].juiceMakerJuiceEmpty.SetActive(true);
				this.ingredientobject.transform.parent.GetComponent<JuiceDetails>().isItemReady = false;
				this.ingredientobject = null;
				// The penalty is the ingredient's price at its current upgrade level in the
				// current city. For example, upgradeLevel 2 reads price[2].
				IngredientUpgrade ingredientUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[id];
				if (GameManager.coinsCollected <= 0)
				{
					Global.isDishDumpInDustbinWhileEarningZero = true;
					GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.discardAnyDishWhileYouHave0CoinsInALevel);
				}
				Global.discardDishesIntoDustbinInALevel++;
				this.scoreDeduction.text = "-" + ingredientUpgrade.price[ingredientUpgrade.upgradeLevel];
				this.scoreDeductionAnimator.SetTrigger("DeductTrigger");
				GameManager.coinsLost = ingredientUpgrade.price[ingredientUpgrade.upgradeLevel];
				// Each destroying branch ends the same way: scaleX/scaleY are zeroed and doScale
				// raised after the object is removed, so the next selection starts from a clean
				// scale state.
				this.selectedObject.transform.localScale = new Vector3(this.scaleX, this.scaleY, this.selectedObject.transform.localScale.z);
				UnityEngine.Object.Destroy(this.selectedObject);
				this.scaleX = 0f;
				this.scaleY = 0f;
				this.doScale = true;
				this.selectedObject = null;
			}
			else if (this.selectedObject.name.Contains("Fruit_Garnish_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel) || this.selectedObject.name.Contains("WhippedCream_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0].upgradeLevel))
			{
				this.selectedObject.GetComponent<SpriteRenderer>().sprite = null;
				int id = this.selectedObject.GetComponent<IngredientDetails>().ID;
				if (this.selectedObject.name.Contains("Fruit_Garnish_"))
				{
					id = 5;
				}
				else if (this.selectedObject.name.Contains("WhippedCream_"))
				{
					id = 0;
				}
				if (this.selectedObject.name.Contains("WhippedCream_"))
				{
					// Discarding whipped cream brings the spoon back onto the ice cream.
					this.whipperedcreamSpoonOnIcecream.SetActive(true);
				}
				IngredientUpgrade ingredientUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[id];
				if (GameManager.coinsCollected <= 0)
				{
					Global.isDishDumpInDustbinWhileEarningZero = true;
					GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.discardAnyDishWhileYouHave0CoinsInALevel);
				}
				Global.discardDishesIntoDustbinInALevel++;
				this.scoreDeduction.text = "-" + ingredientUpgrade.price[ingredientUpgrade.upgradeLevel];
				this.scoreDeductionAnimator.SetTrigger("DeductTrigger");
				GameManager.coinsLost = ingredientUpgrade.price[ingredientUpgrade.upgradeLevel];
				this.selectedObject.transform.localScale = new Vector3(this.scaleX, this.scaleY, this.selectedObject.transform.localScale.z);
				UnityEngine.Object.Destroy(this.selectedObject);
				this.scaleX = 0f;
				this.scaleY = 0f;
				this.doScale = true;
				this.selectedObject = null;
			}
			else if (this.selectedObject.name.Contains("Boba_"))
			{
				if (GameManager.coinsCollected <= 0)
				{
					Global.isDishDumpInDustbinWhileEarningZero = true;
					GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.discardAnyDishWhileYouHave0CoinsInALevel);
				}
				Global.discardDishesIntoDustbinInALevel++;
				this.scoreDeductionAnimator.SetTrigger("DeductTrigger");
				if (this.selectedObject.name.Contains("Boba_"))
				{
					if (this.selectedObject.name.Contains("1"))
					{
						BobaSteamer.instance.boba[0].SetActive(false);
						BobaSteamer.instance.boba[0].GetComponent<SpriteRenderer>().enabled = true;
						BobaSteamer.instance.boba[0].GetComponent<BoxCollider>().enabled = true;
					}
					else if (this.selectedObject.name.Contains("2"))
					{
						BobaSteamer.instance.boba[1].SetActive(false);
						BobaSteamer.instance.boba[1].GetComponent<SpriteRenderer>().enabled = true;
						BobaSteamer.instance.boba[1].GetComponent<BoxCollider>().enabled = true;
					}
					else if (this.selectedObject.name.Contains("3"))
					{
						BobaSteamer.instance.boba[2].SetActive(false);
						BobaSteamer.instance.boba[2].GetComponent<SpriteRenderer>().enabled = true;
						BobaSteamer.instance.boba[2].GetComponent<BoxCollider>().enabled = true;
					}
				}
				this.scoreDeduction.text = "-" + 3;
				this.scoreDeductionAnimator.SetTrigger("DeductTrigger");
				GameManager.coinsLost = 3;
				this.selectedObject.transform.localScale = new Vector3(this.scaleX, this.scaleY, this.selectedObject.transform.localScale.z);
				UnityEngine.Object.Destroy(this.selectedObject);
				this.scaleX = 0f;
				this.scaleY = 0f;
				this.doScale = true;
				this.selectedObject = null;
				// With the autocooker on, the target time becomes 1 and any running autocooker
				// invoke is cancelled before restarting. Otherwise StartAutomaticallyBobaSteamer
				// would add a second repeating invoke and the steamer would tick twice as often.
				if (Global.isAutoCookerEnabledForBubbleTea)
				{
					BubbleTeaKitchenManager.targetBobaSteamer = 1f;
					base.CancelInvoke("StartBobaSteamerAutocooker");
					this.StartAutomaticallyBobaSteamer();
				}
			}
			else if (this.selectedObject.name.Contains("SpecialItem2"))
			{
				if (GameManager.coinsCollected <= 0)
				{
					Global.isDishDumpInDustbinWhileEarningZero = true;
					GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.discardAnyDishWhileYouHave0CoinsInALevel);
				}
				Global.discardDishesIntoDustbinInALevel++;
				this.scoreDeduction.text = "-" + this.selectedObject.GetComponent<ProductDetails>().price;
				this.scoreDeductionAnimator.SetTrigger("DeductTrigger");
				GameManager.coinsLost = this.selectedObject.GetComponent<ProductDetails>().price;
				this.itemSelected.SetActive(false);
				this.itemSelected.transform.parent.GetComponent<SpecialItem2>().ResetAfterRightDelivery();
				this.itemSelected.GetComponent<SpriteRenderer>().enabled = true;
				this.itemSelected = null;
				this.isItemSelected = false;
				this.selectedObject.transform.localScale = new Vector3(this.scaleX, this.scaleY, this.selectedObject.transform.localScale.z);
				UnityEngine.Object.Destroy(this.selectedObject);
				this.scaleX = 0f;
				this.scaleY = 0f;
				this.doScale = true;
				this.selectedObject = null;
				this.canMatchWithCustomers = false;
			}
			else if (this.selectedObject.name.Contains("Pretzel"))
			{
				if (GameManager.coinsCollected <= 0)
				{
					Global.isDishDumpInDustbinWhileEarningZero = true;
					GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.discardAnyDishWhileYouHave0CoinsInALevel);
				}
				Global.discardDishesIntoDustbinInALevel++;
				this.scoreDeduction.text = "-" + this.selectedObject.transform.GetChild(0).GetComponent<ProductDetails>().price;
				this.scoreDeductionAnimator.SetTrigger("DeductTrigger");
				GameManager.coinsLost = this.selectedObject.transform.GetChild(0).GetComponent<ProductDetails>().price;
				this.itemSelected.SetActive(false);
				this.itemSelected.GetComponent<SpriteRenderer>().enabled = true;
				this.itemSelected = null;
				this.isItemSelected = false;
				this.selectedObject.transform.localScale = new Vector3(this.scaleX, this.scaleY, this.selectedObject.transform.localScale.z);
				UnityEngine.Object.Destroy(this.selectedObject);
				this.scaleX = 0f;
				this.scaleY = 0f;
				this.doScale = true;
				this.selectedObject = null;
				this.canMatchWithCustomers = false;
			}
			else if (this.selectedObject.name.Contains("Baloon_"))
			{
				if (GameManager.coinsCollected <= 0)
				{
					Global.isDishDumpInDustbinWhileEarningZero = true;
					GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.discardAnyDishWhileYouHave0CoinsInALevel);
				}
				Global.discardDishesIntoDustbinInALevel++;
				this.scoreDeduction.text = "-" + this.selectedObject.GetComponent<ProductDetails>().price;
				this.scoreDeductionAnimator.SetTrigger("DeductTrigger");
				GameManager.coinsLost = this.selectedObject.GetComponent<ProductDetails>().price;
				this.itemSelected = null;
				this.isItemSelected = false;
				UnityEngine.Object.Destroy(this.selectedObject);
				this.scaleX = 0f;
				this.scaleY = 0f;
				this.doScale = true;
				this.selectedObject = null;
				this.canMatchWithCustomers = false;
			}
			else if (this.selectedObject.name.Contains("Popcorn_"))
			{
				if (GameManager.coinsCollected <= 0)
				{
					Global.isDishDumpInDustbinWhileEarningZero = true;
					GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.discardAnyDishWhileYouHave0CoinsInALevel);
				}
				Global.discardDishesIntoDustbinInALevel++;
				this.scoreDeduction.text = "-" + this.selectedObject.GetComponent<ProductDetails>().price;
				this.scoreDeductionAnimator.SetTrigger("DeductTrigger");
				GameManager.coinsLost = this.selectedObject.GetComponent<ProductDetails>().price;
				this.itemSelected = null;
				this.isItemSelected = false;
				UnityEngine.Object.Destroy(this.selectedObject);
				this.scaleX = 0f;
				this.scaleY = 0f;
				this.doScale = true;
				this.selectedObject = null;
				this.canMatchWithCustomers = false;
			}
			else if (this.selectedObject.name.Contains("Lolipop_"))
			{
				if (GameManager.coinsCollected <= 0)
				{
					Global.isDishDumpInDustbinWhileEarningZero = true;
					GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.discardAnyDishWhileYouHave0CoinsInALevel);
				}
				Global.discardDishesIntoDustbinInALevel++;
				this.scoreDeduction.text = "-" + this.selectedObject.GetComponent<ProductDetails>().price;
				this.scoreDeductionAnimator.SetTrigger("DeductTrigger");
				GameManager.coinsLost = this.selectedObject.GetComponent<ProductDetails>().price;
				this.itemSelected = null;
				this.isItemSelected = false;
				UnityEngine.Object.Destroy(this.selectedObject);
				this.scaleX = 0f;
				this.scaleY = 0f;
				this.doScale = true;
				this.selectedObject = null;
				this.canMatchWithCustomers = false;
			}
			else if (this.selectedObject.name.Contains("Cup_"))
			{
				if (GameManager.coinsCollected <= 0)
				{
					Global.isDishDumpInDustbinWhileEarningZero = true;
					GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.discardAnyDishWhileYouHave0CoinsInALevel);
				}
				Global.discardDishesIntoDustbinInALevel++;
				this.scoreDeduction.text = "-" + this.selectedObject.GetComponent<ProductDetails>().price;
				this.scoreDeductionAnimator.SetTrigger("DeductTrigger");
				GameManager.coinsLost = this.selectedObject.GetComponent<ProductDetails>().price;
				this.itemSelected = null;
				this.isItemSelected = false;
				UnityEngine.Object.Destroy(this.selectedObject);
				this.scaleX = 0f;
				this.scaleY = 0f;
				this.doScale = true;
				this.selectedObject = null;
				this.canMatchWithCustomers = false;
			}
			else if (this.selectedObject.name.Contains("Item") && this.itemSelected != null)
			{
				// Restores the source slot to empty: no sprite, active, juice flag off, every
				// child hidden, and both the item's and its parent's renderers shown.
				this.itemSelected.GetComponent<SpriteRenderer>().sprite = null;
				this.itemSelected.SetActive(true);
				this.itemSelected.GetComponent<ProductManager>().isjuicefilled = false;
				for (int i = 0; i < this.itemSelected.transform.childCount; i++)
				{
					this.itemSelected.transform.GetChild(i).gameObject.SetActive(false);
				}
				this.itemSelected.GetComponent<SpriteRenderer>().enabled = true;
				this.itemSelected.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
				if (GameManager.coinsCollected <= 0)
				{
					Global.isDishDumpInDustbinWhileEarningZero = true;
					GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.discardAnyDishWhileYouHave0CoinsInALevel);
				}
				Global.discardDishesIntoDustbinInALevel++;
				// A product with no ingredients is charged the current level's capacity value of
				// appliance upgrade 1. Otherwise the charge is itemSelected's productPrice. The
				// ingredient list is read from selectedObject, but the price from itemSelected.
				if (this.selectedObject.GetComponent<ProductManager>().ingredientIDs.Count <= 0)
				{
					this.scoreDeduction.text = "-" + UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[1].capacity[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[1].upgradeLevel];
				}
				else
				{
					this.scoreDeduction.text = "-" + this.itemSelected.GetComponent<ProductManager>().productPrice;
				}
				this.scoreDeductionAnimator.SetTrigger("DeductTrigger");
				if (this.selectedObject.GetComponent<ProductManager>().ingredientIDs.Count <= 0)
				{
					GameManager.coinsLost = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[1].capacity[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[1].upgradeLevel];
				}
				else
				{
					GameManager.coinsLost = this.itemSelected.GetComponent<ProductManager>().productPrice;
				}
				// The plate and product are reset only after the price has been read from
				// itemSelected above.
				this.itemSelected.transform.parent.GetComponent<PlateDetails>().ResetPlate();
				this.itemSelected.GetComponent<ProductManager>().Reset();
				this.itemSelected = null;
				this.isItemSelected = false;
				this.selectedObject.transform.localScale = new Vector3(this.scaleX, this.scaleY, this.selectedObject.transform.localScale.z);
				UnityEngine.Object.Destroy(this.selectedObject);
				this.scaleX = 0f;
				this.scaleY = 0f;
				this.doScale = true;
				this.selectedObject = null;
			}
		}
	}

	/// <summary>
	/// Turns the dustbin's BoxCollider on; DisableDustBinCollider below turns it off. The dustbin
	/// must have a BoxCollider.
	/// </summary>
	public void EnableDustBinCollider()
	{
		this.dustbin.GetComponent<BoxCollider>().enabled = true;
	}

	public void DisableDustBinCollider()
	{
		this.dustbin.GetComponent<BoxCollider>().enabled = false;
	}

	/// <summary>
	/// For every customer with a non-empty customerDetail list, resets each order icon's scale from
	/// deliveryItemOrignalScale, using its ProductDetails ID. IDs 373, 374 and 476–523 use [0]; 524
	/// and 525 use [3]; 526 uses [2]; 527 uses [4]. Children named "528" and "530" use [2] and [1].
	/// Any other child keeps its scale, and z is always set to 1.
	/// </summary>
	private void ResetCustomerOrderScale()
	{
		for (int i = 0; i < CustomerHandler.instance.Customers.Length; i++)
		{
			if (CustomerHandler.instance.Customers[i].GetComponent<MoveCustomer>().customerDetail != null && CustomerHandler.instance.Customers[i].GetComponent<MoveCustomer>().customerDetail.Count > 0)
			{
				// Order icons sit after the customer's first customerDefaultChildCount children,
				// so the loop walks down from the last child and stops at that count. A customer
				// with no extra children is skipped. Every child it visits must have
				// ProductDetails.
				for (int j = CustomerHandler.instance.Customers[i].childCount - 1; j >= CustomerHandler.customerDefaultChildCount; j--)
				{
					int ID = CustomerHandler.instance.Customers[i].GetChild(j).gameObject.GetComponent<ProductDetails>().ID;
					switch (ID)
					{
					case 373:
					case 374:
					case 476:
					case 477:
					case 478:
					case 479:
					case 480:
					case 481:
					case 482:
					case 483:
					case 484:
					case 485:
					case 486:
					case 487:
					case 488:
					case 489:
					case 490:
					case 491:
					case 492:
					case 493:
					case 494:
					case 495:
					case 496:
					case 497:
					case 498:
					case 499:
					case 500:
					case 501:
					case 502:
					case 503:
					case 504:
					case 505:
					case 506:
					case 507:
					case 508:
					case 509:
					case 510:
					case 511:
					case 512:
					case 513:
					case 514:
					case 515:
					case 516:
					case 517:
					case 518:
					case 519:
					case 520:
					case 521:
					case 522:
					case 523:
						CustomerHandler.instance.Customers[i].GetChild(j).localScale = new Vector3(this.deliveryItemOrignalScale[0], this.deliveryItemOrignalScale[0], 1f);
						break;
					}
					switch (ID)
					{
					case 524:
						CustomerHandler.instance.Customers[i].GetChild(j).localScale = new Vector3(this.deliveryItemOrignalScale[3], this.deliveryItemOrignalScale[3], 1f);
						break;
					case 525:
						CustomerHandler.instance.Customers[i].GetChild(j).localScale = new Vector3(this.deliveryItemOrignalScale[3], this.deliveryItemOrignalScale[3], 1f);
						break;
					case 526:
						CustomerHandler.instance.Customers[i].GetChild(j).localScale = new Vector3(this.deliveryItemOrignalScale[2], this.deliveryItemOrignalScale[2], 1f);
						break;
					case 527:
						CustomerHandler.instance.Customers[i].GetChild(j).localScale = new Vector3(this.deliveryItemOrignalScale[4], this.deliveryItemOrignalScale[4], 1f);
						break;
					}
					// These two cases match on the GameObject's name, not its ProductDetails ID,
					// so an icon must be named exactly "528" or "530" to be scaled here.
					if (CustomerHandler.instance.Customers[i].GetChild(j).gameObject.name == 528.ToString())
					{
						CustomerHandler.instance.Customers[i].GetChild(j).localScale = new Vector3(this.deliveryItemOrignalScale[2], this.deliveryItemOrignalScale[2], 1f);
					}
					if (CustomerHandler.instance.Customers[i].GetChild(j).gameObject.name == 530.ToString())
					{
						CustomerHandler.instance.Customers[i].GetChild(j).localScale = new Vector3(this.deliveryItemOrignalScale[1], this.deliveryItemOrignalScale[1], 1f);
					}
				}
			}
		}
	}

	/// <summary>
	/// Applies the same scale mapping to a single customer. customerID must be a valid index into
	/// Customers.
	/// </summary>
	public void ResetCustomerOrderScale(int customerID)
	{
		if (CustomerHandler.instance.Customers[customerID].GetComponent<MoveCustomer>().customerDetail != null && CustomerHandler.instance.Customers[customerID].GetComponent<MoveCustomer>().customerDetail.Count > 0)
		{
			for (int i = CustomerHandler.instance.Customers[customerID].childCount - 1; i >= CustomerHandler.customerDefaultChildCount; i--)
			{
				int ID = CustomerHandler.instance.Customers[customerID].GetChild(i).gameObject.GetComponent<ProductDetails>().ID;
				switch (ID)
				{
				case 373:
				case 374:
				case 476:
				case 477:
				case 478:
				case 479:
				case 480:
				case 481:
				case 482:
				case 483:
				case 484:
				case 485:
				case 486:
				case 487:
				case 488:
				case 489:
				case 490:
				case 491:
				case 492:
				case 493:
				case 494:
				case 495:
				case 496:
				case 497:
				case 498:
				case 499:
				case 500:
				case 501:
				case 502:
				case 503:
				case 504:
				case 505:
				case 506:
				case 507:
				case 508:
				case 509:
				case 510:
				case 511:
				case 512:
				case 513:
				case 514:
				case 515:
				case 516:
				case 517:
				case 518:
				case 519:
				case 520:
				case 521:
				case 522:
				case 523:
					CustomerHandler.instance.Customers[customerID].GetChild(i).localScale = new Vector3(this.deliveryItemOrignalScale[0], this.deliveryItemOrignalScale[0], 1f);
					break;
				}
				switch (ID)
				{
				case 524:
					CustomerHandler.instance.Customers[customerID].GetChild(i).localScale = new Vector3(this.deliveryItemOrignalScale[3], this.deliveryItemOrignalScale[3], 1f);
					break;
				case 525:
					CustomerHandler.instance.Customers[customerID].GetChild(i).localScale = new Vector3(this.deliveryItemOrignalScale[3], this.deliveryItemOrignalScale[3], 1f);
					break;
				case 526:
					CustomerHandler.instance.Customers[customerID].GetChild(i).localScale = new Vector3(this.deliveryItemOrignalScale[2], this.deliveryItemOrignalScale[2], 1f);
					break;
				case 527:
					CustomerHandler.instance.Customers[customerID].GetChild(i).localScale = new Vector3(this.deliveryItemOrignalScale[4], this.deliveryItemOrignalScale[4], 1f);
					break;
				}
				if (CustomerHandler.instance.Customers[customerID].GetChild(i).gameObject.name == 528.ToString())
				{
					CustomerHandler.instance.Customers[customerID].GetChild(i).localScale = new Vector3(this.deliveryItemOrignalScale[2], this.deliveryItemOrignalScale[2], 1f);
				}
				if (CustomerHandler.instance.Customers[customerID].GetChild(i).gameObject.name == 530.ToString())
				{
					CustomerHandler.instance.Customers[customerID].GetChild(i).localScale = new Vector3(this.deliveryItemOrignalScale[1], this.deliveryItemOrignalScale[1], 1f);
				}
			}
		}
	}

	private void EnablePlateParticle()
	{
	}

	public void DisableAllParticles()
	{
	}

	private IEnumerator StopParticle(int id)
	{
		yield return new WaitForSeconds(1f);
		yield break;
	}

	private void DisablePlateParticle()
	{
	}

	/// <summary>
	/// LightTime is steamer progress in fifths of the target, yet it is compared with
	/// targetBobaSteamer divided by 1, 2, 3, 4 and 4.5. With target 10, LightTime 3 passes the 2.5
	/// test but not 3.33, so lights 0 and 1 turn on. Lights are only ever switched on here, and
	/// greenlight needs at least five entries.
	/// </summary>
	private void Checktimerlight(float LightTime)
	{
		if (LightTime >= BubbleTeaKitchenManager.targetBobaSteamer / 1f)
		{
			for (int i = 0; i < 5; i++)
			{
				if (!BobaSteamer.instance.greenlight[i].activeSelf)
				{
					BobaSteamer.instance.greenlight[i].SetActive(true);
				}
			}
			return;
		}
		if (LightTime >= BubbleTeaKitchenManager.targetBobaSteamer / 2f)
		{
			for (int j = 0; j < 4; j++)
			{
				if (!BobaSteamer.instance.greenlight[j].activeSelf)
				{
					BobaSteamer.instance.greenlight[j].SetActive(true);
				}
			}
			return;
		}
		if (LightTime >= BubbleTeaKitchenManager.targetBobaSteamer / 3f)
		{
			for (int k = 0; k < 3; k++)
			{
				if (!BobaSteamer.instance.greenlight[k].activeSelf)
				{
					BobaSteamer.instance.greenlight[k].SetActive(true);
				}
			}
			return;
		}
		if (LightTime >= BubbleTeaKitchenManager.targetBobaSteamer / 4f)
		{
			BobaSteamer.instance.greenlight[0].SetActive(true);
			BobaSteamer.instance.greenlight[1].SetActive(true);
			return;
		}
		if (LightTime >= BubbleTeaKitchenManager.targetBobaSteamer / 4.5f)
		{
			BobaSteamer.instance.greenlight[0].SetActive(true);
		}
	}

	/// <summary>
	/// Shows and plays the steam particle, starts the steam sound and calls
	/// StartBobaSteamerAutocooker at once and then every 0.5 s. Any earlier autocooker invoke must
	/// be cancelled first, or the two repeats stack.
	/// </summary>
	public void StartAutomaticallyBobaSteamer()
	{
		BobaSteamer.instance.bobasteamparticle.gameObject.SetActive(true);
		BobaSteamer.instance.bobasteamparticle.Play();
		SoundManager.instance.BobaSteamerSFX(true);
		base.InvokeRepeating("StartBobaSteamerAutocooker", 0f, 0.5f);
	}

	/// <summary>
	/// Each tick adds 0.5 and lights progress while the timer is in (0, target]. At the target, it
	/// fills the first empty slot of three and stops the autocooker once all three are full. Lights
	/// and timers then reset for the next cycle. With target 1 this is two ticks per boba, so the
	/// steamer stops after 3 s from empty. If all slots are already full when a cycle ends, none is
	/// added and it stops.
	/// </summary>
	public void StartBobaSteamerAutocooker()
	{
		BubbleTeaKitchenManager.bobaSteamerTimer += 0.5f;
		if (BubbleTeaKitchenManager.bobaSteamerTimer > 0f && BubbleTeaKitchenManager.bobaSteamerTimer <= BubbleTeaKitchenManager.targetBobaSteamer)
		{
			BubbleTeaKitchenManager.bobatimerForLight = BubbleTeaKitchenManager.bobaSteamerTimer / (BubbleTeaKitchenManager.targetBobaSteamer / 5f);
			this.Checktimerlight(BubbleTeaKitchenManager.bobatimerForLight);
		}
		if (BubbleTeaKitchenManager.bobaSteamerTimer >= BubbleTeaKitchenManager.targetBobaSteamer)
		{
			// Filling and the all-full check are separate loops, so the boba added on this tick
			// counts toward the full check.
			bool allBobaSlotsFilled = true;
			for (int i = 0; i < 3; i++)
			{
				if (!BobaSteamer.instance.boba[i].activeSelf)
				{
					BobaSteamer.instance.boba[i].SetActive(true);
					break;
				}
			}
			for (int j = 0; j < 3; j++)
			{
				if (!BobaSteamer.instance.boba[j].activeSelf)
				{
					allBobaSlotsFilled = false;
					break;
				}
			}
			if (allBobaSlotsFilled)
			{
				this.StopAndresetSteamerAutocooker();
			}
			for (int k = 0; k < 5; k++)
			{
				if (BobaSteamer.instance.greenlight[k].activeSelf)
				{
					BobaSteamer.instance.greenlight[k].SetActive(false);
				}
			}
			BubbleTeaKitchenManager.bobaSteamerTimer = 0f;
			BubbleTeaKitchenManager.bobatimerForLight = 0f;
		}
	}

	/// <summary>
	/// Manual steamer tick, also adding 0.5 per call. Lights run only while the timer is below the
	/// target. At the target, the first empty slot is filled with a drop sound and counted; every
	/// third boba reports to the mission system and resets the count. With all three slots full, no
	/// boba is added or counted, but the timer and lights still reset.
	/// </summary>
	public void StartBobaSteamer()
	{
		BubbleTeaKitchenManager.bobaSteamerTimer += 0.5f;
		if (BubbleTeaKitchenManager.bobaSteamerTimer > 0f && BubbleTeaKitchenManager.bobaSteamerTimer < BubbleTeaKitchenManager.targetBobaSteamer)
		{
			BubbleTeaKitchenManager.bobatimerForLight = BubbleTeaKitchenManager.bobaSteamerTimer / (BubbleTeaKitchenManager.targetBobaSteamer / 5f);
			this.Checktimerlight(BubbleTeaKitchenManager.bobatimerForLight);
		}
		if (BubbleTeaKitchenManager.bobaSteamerTimer >= BubbleTeaKitchenManager.targetBobaSteamer)
		{
			for (int i = 0; i < 3; i++)
			{
				if (!BobaSteamer.instance.boba[i].activeSelf)
				{
					SoundManager.instance.PlaySFX(SoundState.SFX_DROP_WAFFLE_ICECREAM_ON_PLATE);
					BobaSteamer.instance.boba[i].SetActive(true);
					this.bobaTimerCounter += 1f;
					if (this.bobaTimerCounter >= 3f)
					{
						MissionSystemManager.instance.BobaWithoutTakingFinger();
						this.bobaTimerCounter = 0f;
					}
					break;
				}
			}
			for (int j = 0; j < 5; j++)
			{
				if (BobaSteamer.instance.greenlight[j].activeSelf)
				{
					BobaSteamer.instance.greenlight[j].SetActive(false);
				}
			}
			BubbleTeaKitchenManager.bobaSteamerTimer = 0f;
			BubbleTeaKitchenManager.bobatimerForLight = 0f;
			// During the hold-the-steamer onboarding step, finishing a boba moves onboarding to
			// the drag-to-glass step and stops the steamer.
			if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.WhileHolding)
			{
				OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.WhileHolding);
				OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.DragBobaToGlass);
				this.StopAndresetSteamer();
			}
		}
	}

	/// <summary>
	/// Stops the autocooker: sound and particle off, its named invoke cancelled, lights off, timers
	/// zeroed. Unlike StopAndresetSteamer, it leaves bobaTimerCounter and the switch-off object
	/// alone.
	/// </summary>
	private void StopAndresetSteamerAutocooker()
	{
		SoundManager.instance.BobaSteamerSFX(false);
		BobaSteamer.instance.bobasteamparticle.gameObject.SetActive(false);
		BobaSteamer.instance.bobasteamparticle.Stop();
		base.CancelInvoke("StartBobaSteamerAutocooker");
		for (int i = 0; i < 5; i++)
		{
			if (BobaSteamer.instance.greenlight[i].activeSelf)
			{
				BobaSteamer.instance.greenlight[i].SetActive(false);
			}
		}
		BubbleTeaKitchenManager.bobaSteamerTimer = 0f;
		BubbleTeaKitchenManager.bobatimerForLight = 0f;
	}

	/// <summary>
	/// Stops a manual steamer run by cancelling the "StartBobaSteamer" invoke. It also zeroes the
	/// three-in-a-row counter and shows the switch-off object along with the usual sound, particle,
	/// light and timer reset.
	/// </summary>
	private void StopAndresetSteamer()
	{
		SoundManager.instance.BobaSteamerSFX(false);
		this.bobaTimerCounter = 0f;
		BobaSteamer.instance.bobasteamparticle.gameObject.SetActive(false);
		BobaSteamer.instance.bobasteamparticle.Stop();
		BobaSteamer.instance.bobaSteamerSwitchOFF.SetActive(true);
		base.CancelInvoke("StartBobaSteamer");
		for (int i = 0; i < 5; i++)
		{
			if (BobaSteamer.instance.greenlight[i].activeSelf)
			{
				BobaSteamer.instance.greenlight[i].SetActive(false);
			}
		}
		BubbleTeaKitchenManager.bobaSteamerTimer = 0f;
		BubbleTeaKitchenManager.bobatimerForLight = 0f;
	}

	/// <summary>
	/// Starts the oven only when PretzelOvenMaker allows it. If the tap-on-oven onboarding step is
	/// showing, it is hidden and onboarding is marked as no longer playing.
	/// </summary>
	private void StartPretzelOven()
	{
		if (PretzelOvenMaker.instance.canStartpretzelOven)
		{
			PretzelOvenMaker.instance.StartingPretzelOven();
			if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.TapOnPretzelOven)
			{
				OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.TapOnPretzelOven);
				OnBoarding.instance.onBoardingPlaying = false;
			}
		}
	}

	/// <summary>
	/// Runs only for a juice maker marked ready and clears that flag straight away, so another tap
	/// before the maker is set ready again (as HandleDustBin does) starts no second ingredient
	/// animation.
	/// </summary>
	private void StartBlender(int id)
	{
		if (JuiceMaker.instance.isjuiceMakersReady[id])
		{
			base.StartCoroutine(this.AnimnateInregrdientPicker(JuiceMaker.instance.juiceMakers[id].paritcledrag.transform, id));
			JuiceMaker.instance.isjuiceMakersReady[id] = false;
		}
	}
}
