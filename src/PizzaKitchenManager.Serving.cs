/*
 * Settles a drop of a held item onto a waiting customer. CheckProduct compares the dropped item
 * against each order icon hanging under the customer. On a match it adds the item's price and XP
 * to two parallel records in CustomerHandler: customerDetails holds the running values and
 * customerDetailsForTotal keeps the originals and caps. It then removes the ID from the
 * outstanding order and tops up the waiting time. When the last item lands, it pays a tip, updates
 * Global, quest and achievement counters, and either starts a special-item order or sends the
 * customer walking off. The fields matched, wrongDelivery, isItemSelected, selectedObject,
 * itemSelected, scaleX and scaleY are shared with the rest of the class and are cleared here after
 * a successful serve.
 */
using DG.Tweening;
using UnityEngine;
using System;

public partial class PizzaKitchenManager : MonoBehaviour
{
	/// <summary>
	/// Entry point for one drop: customer is the customer's root transform and item is the dropped
	/// object. The method expects the customer to carry CustomerID, MoveCustomer and
	/// CustomerCharacterstics, and every order icon child to carry ProductDetails. Nothing is
	/// returned; the outcome is left in the shared fields and in matched, which this method only
	/// ever sets to true and which also drives the rescale at the end.
	/// </summary>
	private void CheckProduct(Transform customer, Transform item)
	{
		// Children with index below customerDefaultChildCount belong to the customer itself;
		// anything above that count is an order icon. With a default of 3 and childCount 5 there
		// are two icons, at indexes 3 and 4. With no icons the whole loop is skipped and only the
		// final matched check runs.
		if (customer.childCount > CustomerHandler.customerDefaultChildCount)
		{
			// Walks the icons from the last one back down to index customerDefaultChildCount, so 5
			// children with a default of 3 visits i = 4 and then 3. The loop does not break after
			// a match, so the remaining icons are still compared against the same item.
			for (int i = customer.childCount - 1; i > CustomerHandler.customerDefaultChildCount - 1; i--)
			{
				// The ordered ID comes from the icon, not from the customer record, so each icon's
				// ProductDetails.ID must agree with the IDs stored in customerDetails.ItemID.
				int customerSelectedItemID = customer.GetChild(i).GetComponent<ProductDetails>().ID;
				// Amount, XP and TipAmount start at zero on every icon. TipAmount stays zero
				// unless this serve completes the order and the time rule below grants a tip.
				int Amount = 0;
				int XP = 0;
				int TipAmount = 0;

				// Items carrying a ProductManager take this branch first, so an item that also has
				// ProductDetails never reaches the ProductDetails branch below.
				if (item.GetComponent<ProductManager>())
				{
					// A match needs both the same ID and isItemPrepared. An unprepared item with
					// the right ID falls through without changing any state or setting matched.
					if (item.GetComponent<ProductManager>().productID == customerSelectedItemID && item.GetComponent<ProductManager>().isItemPrepared == true)
					{
						bool isCustomerAngryInPizzaServing = false;
						// The flag sent with the Serve quest event is true when the waiting bar's
						// vertical scale is above 0.5 and false otherwise, including exactly 0.5.
						if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > 0.5f) {
							isCustomerAngryInPizzaServing = true;
						}
						DailyQuestManager.OnEventForQuest<ProductManager, e_Quest_Type>(item.GetComponent<ProductManager>(), e_Quest_Type.Serve, isCustomerAngryInPizzaServing);
						// For the listed IDs the container the item sits in is released. A
						// PlateDetails parent is checked first and reset; otherwise a PizzaOven
						// parent is told the item went to the right place. Any other ID, or any
						// other parent, leaves the holder untouched.
						switch (customerSelectedItemID)
						{
							case 12: case 13: case 14: case 15: case 16: case 17: case 18: case 19: case 20:
							case 21: case 22: case 26: case 27: case 28: case 29: case 30: case 31: case 32:
							case 33: case 34: case 35: case 36: case 37: case 38:
								if (item.parent.GetComponent<PlateDetails>()) {
									item.parent.GetComponent<PlateDetails>().ResetPlate();
								}
								else if (item.parent.GetComponent<PizzaOven>())
								{
									item.parent.GetComponent<PizzaOven>().ResetAfterPuttingInRightPlace();
								}
								break;
						}
						// Per-ID serve statistics. IDs 0 to 3 set Global.itemServed and bump the
						// counters shown. IDs 5 and 6 only bump the white counter and keep
						// whatever itemServed already held. Any ID not listed changes nothing in
						// this switch.
						switch (customerSelectedItemID)
						{
							case 0:
							Global.itemServed = "pasta_redsauce";
							Global.totalNoOfRedPastaServed ++; 
							break;
							case 1:
							Global.totalNoOfCheesePastaServed ++; 
							Global.totalNoOfRedPastaServed ++; 
							Global.itemServed = "pasta_redsauce_cheese";
							break;
							case 2:
							Global.totalNoOfRedPastaServed ++; 
							Global.itemServed = "pasta_redsauce_olive"; 
							break;
							case 3:
							Global.totalNoOfRedPastaServed ++; 
							Global.totalNoOfCheesePastaServed ++; 
							Global.itemServed="pasta_redsauce_olive_cheese"; 
							break;
							case 5:
							Global.totalNoOfWhitePastaServed ++; 
							break;
							case 6:
							Global.totalNoOfWhitePastaServed ++; 
							break;
						}

						// A counter at zero opens a timing window: the first serve schedules the
						// named check 5 seconds later, and later serves inside the window only add
						// to the count. Invoke finds the method by its string name on this
						// component, so renaming that method means changing the string too.
						if (Global.noOfPizzaServedIn5Seconds == 0) {
							Invoke ("ChecknoOfPizzaServedIn5Seconds", 5f);
						}
						// The same scheme with a 10-second window. Both counters rise on every
						// serve in this branch, so a serve can fall inside both windows at once.
						if (Global.noOfPizzaServedIn10Seconds == 0) {
							Invoke ("CheckNoOfPizzaServedIn10Seconds", 10f);
						}
						Global.noOfPizzaServedIn5Seconds ++;
						Global.noOfPizzaServedIn10Seconds ++;
						// CustomerID.ID is the index into both customerDetails and
						// customerDetailsForTotal, so both arrays must be at least that long.
						int customerId = customer.GetComponent<CustomerID>().ID;
						Amount = item.GetComponent<ProductManager>().productPrice; 
						XP = item.GetComponent<ProductManager>().XP; 
						// Price and XP are added to both records. For example, an item with price
						// 12 and XP 3 served to a customer with a bill of 20 leaves BillAmount 32
						// in each record, provided both held 20 before.
						CustomerHandler.instance.customerDetails[customerId].BillAmount += Amount;
						CustomerHandler.instance.customerDetails[customerId].XP += XP;
						CustomerHandler.instance.customerDetailsForTotal[customerId].BillAmount += Amount;
						CustomerHandler.instance.customerDetailsForTotal[customerId].XP += XP;
						SoundManager.instance.PlaySFX(SoundState.SFX_FOOD_DELIVERY);
						// NumberOfItemOrdered in customerDetails is the count still outstanding.
						// The same field in customerDetailsForTotal keeps the original count,
						// which is used further down for the served totals and the two-or-more
						// quest.
						int numberOfItemOrdered = CustomerHandler.instance.customerDetails[customerId].NumberOfItemOrdered;
						if (numberOfItemOrdered > 0)
						{
							// Only the first ItemID entry equal to the served ID is removed, so a
							// customer who ordered the same ID twice needs two separate serves.
							// The scan is bounded by the outstanding count, not by the list's
							// length.
							for (int j = 0; j < numberOfItemOrdered; j++) {
								if (CustomerHandler.instance.customerDetails[customerId].ItemID[j] == customerSelectedItemID)
								{
									CustomerHandler.instance.customerDetails[customerId].ItemID.RemoveAt(j);
									break;
								}
							}
							// The outstanding count drops by one even if the scan above found no
							// matching ID to remove.
							numberOfItemOrdered--;
							if (numberOfItemOrdered != 0) {
								// When items remain, the remaining count picks the bonus. A 3-item
								// order served once leaves 2, which adds increaseWaitingTime[2] to
								// WaitingTime. The same bonus times decreamentAmount is handed to
								// MoveCustomer as increaseBy for the bar. increaseWaitingTime must
								// have an entry for every possible remaining count.
								CustomerHandler.instance.customerDetails [customerId].WaitingTime += increaseWaitingTime [numberOfItemOrdered];
								customer.GetComponent<MoveCustomer> ().increaseBy = increaseWaitingTime [numberOfItemOrdered] * customer.GetComponent<MoveCustomer> ().decreamentAmount;
								// WaitingTime never goes above the customer's starting WaitingTime
								// stored in customerDetailsForTotal. With a total of 30, a current
								// 26 and a bonus of 8, the result is clamped to 30.
								if (CustomerHandler.instance.customerDetails [customerId].WaitingTime > CustomerHandler.instance.customerDetailsForTotal [customerId].WaitingTime) {
									CustomerHandler.instance.customerDetails [customerId].WaitingTime = CustomerHandler.instance.customerDetailsForTotal [customerId].WaitingTime;
								}
							}
							// The decremented count is written back here, so the next serve of
							// this customer starts from it.
							CustomerHandler.instance.customerDetails [customerId].NumberOfItemOrdered = numberOfItemOrdered;
						}
						// Zero remaining means the order is complete and the customer is settled.
						// This also holds when the count was already zero on entry, because the
						// block above is then skipped.
						if (numberOfItemOrdered == 0)
						{
							Global.totalNoOfCustomersServed ++;
							// Custom quest counters move only when all four gates pass: quest
							// eligibility, a live internet check, the levelCompletedForQuest
							// preference being at least 6, and quest onboarding being done. The
							// internet check is called again each time this condition is tested
							// below.
							if (CustomQuestManager.isEligibleForQuest == true && MenuSystem.CheckInternetConnection ()  && (PlayerPrefs.GetInt ("levelCompletedForQuest", 0) >= 6) && (Global.IsQuestActivatedOnBoardingDone == true))
							{
								CustomQuestManager.totalCustServed++;
								// The in-location counter compares the active quest location with
								// Global.cityID. specificQuestLocationIndex must be a valid index
								// into specificQuestLocation.
								if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
								{
									CustomQuestManager.totalCustServedInLoc ++;
								}
								// The original order size from customerDetailsForTotal decides the
								// two-or-more quest. A customer who ordered 2 and has just
								// received the second item counts here.
								if (CustomerHandler.instance.customerDetailsForTotal[customerId].NumberOfItemOrdered >= 2)
								{
									// This in-location counter compares the quest location with
									// the literal 1 rather than with Global.cityID.
									if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 1)
									{
										CustomQuestManager.served2orMoreOrderInLoc ++;
									}
									CustomQuestManager.served2orMoreOrder++;
								}
							}
							// The achievement checks run after totalNoOfCustomersServed has been
							// incremented, so they see the updated total.
							GPAchievementManager.instance.CheckGPAchievement (GPAchievementID.serveACustomers);
							GPAchievementManager.instance.CheckGPAchievement (GPAchievementID.serve700Customers);
							GPAchievementManager.instance.CheckGPAchievement (GPAchievementID.serve1500Customers);
							// A flat tip of 4 is granted when the remaining WaitingTime is more
							// than half the starting value. With a total of 30, remaining 20 tips
							// because 15 < 20, while remaining 15 or 12 gives nothing. Time added
							// by the top-ups above counts toward this.
							if (CustomerHandler.instance.customerDetailsForTotal [customerId].WaitingTime / 2 < CustomerHandler.instance.customerDetails [customerId].WaitingTime)
							{
								int tip = 4;
								TipAmount = tip;
							}
							// Both records are marked served, and the tip (0 or 4) is stored in
							// both.
							CustomerHandler.instance.customerDetails[customerId].IsServed = true;
							CustomerHandler.instance.customerDetailsForTotal[customerId].IsServed = true;
							CustomerHandler.instance.customerDetails[customerId].TipAmount = TipAmount;
							CustomerHandler.instance.customerDetailsForTotal[customerId].TipAmount = TipAmount;
							Global.tipEarnedInCurrentLevel += TipAmount;
							Global.noOfCustomersServedInCurrentLevel++;
							// Elapsed waiting is the starting value minus the remaining value. A
							// total of 30 with 28 remaining gives 2, which counts as served within
							// 3, provided the same four quest gates pass.
							if (CustomerHandler.instance.customerDetailsForTotal [customerId].WaitingTime - CustomerHandler.instance.customerDetails [customerId].WaitingTime <= 3 && CustomQuestManager.isEligibleForQuest == true && MenuSystem.CheckInternetConnection () && (PlayerPrefs.GetInt ("levelCompletedForQuest", 0) >= 6) && (Global.IsQuestActivatedOnBoardingDone == true))
							{
								if (CustomQuestManager.specificQuestLocation [Global.specificQuestLocationIndex] == 1) {
									CustomQuestManager.servedWithin3SecInLoc ++;
								}
								CustomQuestManager.servedWithin3Sec ++;
							}
							// Tip totals are added here regardless of whether a tip was paid, so a
							// TipAmount of 0 leaves them unchanged.
							Global.totalTipsEarned += TipAmount;
							// Only a paid tip counts a tipping customer, both in the gated quest
							// counters and in the per-level Global counter.
							if (TipAmount > 0)
							{
								if (CustomQuestManager.isEligibleForQuest == true && MenuSystem.CheckInternetConnection () && (PlayerPrefs.GetInt ("levelCompletedForQuest", 0) >= 6) && (Global.IsQuestActivatedOnBoardingDone == true))
								{
									CustomQuestManager.noOfCustGaveTips++;
									if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
									{
										CustomQuestManager.noOfCustGaveTipsInLoc++;
									}
								}
								Global.noOfCustomerWhoPayedTipInALevel++;
							}
							Global.totalTipRecievedInALevel += TipAmount;
							// Amount at this point is the price of the item that completed the
							// order, not the whole bill, because Amount is reset for every icon.
							Global.totalNoOfCoinsEarnedFromServingPasta += Amount;
							GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn1000CoinsInTips);
							GPAchievementManager.instance.CheckGPAchievement (GPAchievementID.earn3000CoinsInTips);
							GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Earn20000Coins);
							// The daily quest events receive the tip alone and then price plus
							// tip. A completing item priced 12 with a tip of 4 reports 4 and then
							// 16.
							DailyQuestManager.OnEventForQuest<int,e_Quest_Activity_Type>(TipAmount, e_Quest_Activity_Type.TipsCollect);
							DailyQuestManager.OnEventForQuest<int,e_Quest_Activity_Type>(Amount+TipAmount, e_Quest_Activity_Type.CoinsCollect);
							// The same MoveCustomer is used below for the voice, animator checks,
							// the special item and the walk-out.
							MoveCustomer moveCust = customer.GetComponent<MoveCustomer>();
							// Half the time, as decided by RandomBoolean, a voice line plays.
							// Index 4 is used when the animator's base layer is in Normal or
							// NoExpression, and index 5 for any other state. customerVoices
							// therefore needs at least six entries.
							if (GameManager.instance.RandomBoolean())
								{
									if (moveCust.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Normal") || moveCust.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("NoExpression"))
									{
										SoundManager.instance.PlayCustomerVoice(moveCust.customerVoices[4]);
									}
									else
									{
										SoundManager.instance.PlayCustomerVoice(moveCust.customerVoices[5]);
									}
								}
					
								// Reads the animator state again, after the voice choice.
								// Customers in Angry or Furious are counted for the gated quests.
								if (moveCust.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Angry") || moveCust.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Furious"))
								{
									if (CustomQuestManager.isEligibleForQuest == true && MenuSystem.CheckInternetConnection () && (PlayerPrefs.GetInt ("levelCompletedForQuest", 0) >= 6) && (Global.IsQuestActivatedOnBoardingDone == true))
									{
										if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 1)
										{
											CustomQuestManager.totalNoOfAngryCustServedInLoc++;
										}
										CustomQuestManager.totalNoOfAngryCustServed ++;
									}
								}
								// A completed serve clears wrongDelivery.
								wrongDelivery = false;

							// First-pizza tutorial. If the previous step was not the
							// place-it-on-the-table message, the tutorial advances to the
							// collect-money message. Otherwise this serve was the second tutorial
							// pizza and the tutorial is closed.
							if (OnBoarding.instance.onBoardingPlaying == true && OnBoarding.instance.pizzaOrderedFirstTime == true) {

									if (OnBoarding.instance.previousBoardingID != InGameBoardingIDs.pizzaInAdvancePlaceItOnTheTableTopMsg) {
										OnBoarding.instance.HideInGameOnBoarding (InGameBoardingIDs.roundPizzaReadyToServeMsg);
										OnBoarding.instance.ToggleDragAnimation ();
										OnBoarding.instance.DisplayInGameOnBoarding (InGameBoardingIDs.roundPizzacollectMoneyMsg);
										if (Global.IsFTUE035_L2_FTUEPizzaServeToCustomer_Done == false) {
											Global.IsFTUE035_L2_FTUEPizzaServeToCustomer_Done = true;
											AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.ftue_l2_pizza_serve_to_customer_done);
										}
									} else {
										// Closing the tutorial restores the normal flow: timer
										// enabled, no forced second customer, flags cleared,
										// dustbin collider enabled again, and the step ID reset to
										// default.
										OnBoarding.instance.HideInGameOnBoarding (InGameBoardingIDs.pizzaInAdvanceAnotherCustomerMsg);
										OnBoarding.instance.disableTimer = false;
										OnBoarding.instance.spawnSecondCustomerForOnBoarding = false;
										Global.isPizzaFirstOrderOnBoardingDone = true;
										OnBoarding.instance.onBoardingPlaying = false;
										OnBoarding.instance.pizzaOrderedFirstTime = false;
										dustbin.GetComponent<BoxCollider> ().enabled = true;
										OnBoarding.instance.previousBoardingID = InGameBoardingIDs.defaultID;
										// Sets the level start time so the elapsed time resumes
										// from where it stood before the tutorial, plus 2 seconds.
										// With Time.time at 100 and timeBeforeOnBoarding 40,
										// startTime becomes 58, and Time.time minus startTime
										// reads 42.
										CustomerHandler.instance.startTime = Time.time - OnBoarding.instance.timeBeforeOnBoarding - 2f;
										if (Global.IsFTUE048_L2_FTUEPizza2ServeToCustomer_Done == false)
										{
											Global.IsFTUE048_L2_FTUEPizza2ServeToCustomer_Done = true;
											AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.ftue_l2_pizza2_serve_to_customer_done);
										}
									}

							}
							// Completes the olive pizza tutorial only while its serve-to-customer
							// step is the current one. It ends the tutorial the same way the
							// first-pizza branch does and records the one-time analytics flag.
							if (OnBoarding.instance.onBoardingPlaying == true && OnBoarding.instance.pizzaBakeWithOliveTutorial == true && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.tomatoSaucePizzaServeToTheCustomerMsg) {
										isPizzaWithOliveServedToCustomer = true;
										OnBoarding.instance.HideInGameOnBoarding (InGameBoardingIDs.tomatoSaucePizzaServeToTheCustomerMsg);
										OnBoarding.instance.disableTimer = false;
										Global.isPizzaBakeWithOliveOnBoardingDone = true;
										OnBoarding.instance.onBoardingPlaying = false;
										OnBoarding.instance.pizzaBakeWithOliveTutorial = false;
										dustbin.GetComponent<BoxCollider> ().enabled = true;
										OnBoarding.instance.previousBoardingID = InGameBoardingIDs.defaultID;
										CustomerHandler.instance.startTime = Time.time - OnBoarding.instance.timeBeforeOnBoarding - 2f;
										if (Global.IsFTUE055_L2_FTUEPizzaServeToCustomer3_Done == false) {
											Global.IsFTUE055_L2_FTUEPizzaServeToCustomer3_Done = true;
											// Slot 3 of ftue_temp_container is set together with
											// the one-time analytics flag, so it is set on the
											// first completion only.
											Global.ftue_temp_container [3] = true;
											AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.ftue_l2_pizzaservetocustomer3_done);
										}
							}
							// A customer with a special item list stays and may be offered the
							// special item instead of walking off. Only the first entry of the
							// list is read.
							if (moveCust.customerOrderedSpecialItem != null)
							{
								SpecialItemDetail sp_details = moveCust.customerOrderedSpecialItem[0];
								// This passes unless the special item is both timed out and
								// served. When it has not been ordered yet, its ItemId picks which
								// spawn method runs, and any ID other than 10, 11 or 25 spawns
								// nothing.
								if (sp_details.IsTimeOver == false || sp_details.IsServed == false)
								{
									if (sp_details.IsOrdered == false)
									{
										switch (sp_details.ItemId)
										{
										case 10:
											moveCust.InstantiateBruschetta();
											break;
										case 11:
											moveCust.InstantiateCheeseCake();
											break;
										case 25:
											moveCust.InstantiateChocolateTruffle();
											break;
										}
                                    }
								}if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
								{
									// In this path the glasses counter rises whether or not a
									// special item was spawned.
									Global.noOfCustomerServedWearingGlasses ++;
								}
							}
							else
							{
								// Random.Range with integer bounds excludes the upper bound, so
								// afterFoodPayment is 0 or 1. That selects one of the first two
								// customerGoingTarget entries as the exit.
								int afterFoodPayment = UnityEngine.Random.Range(0, 2);
								// isGoing marks the customer as leaving. The target set at the end
								// of this block decides where it walks.
								moveCust.isGoing = true;
								// Same windowed counting as the pizza counters, over 3 seconds,
								// but counting customers who leave rather than items.
								if (Global.noOfCustomerServedIn3Seconds == 0)
								{
									Invoke("CheckNoOfCustomerServedIn3Secs", 3f);
								}
								Global.noOfCustomerServedIn3Seconds ++;
								if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
								{
									Global.noOfCustomerServedWearingGlasses ++;
								}
								// Every sprite in this customer's sprite set is moved back to the
								// default sorting layer stored for that customer number.
								for (int i1 = 0; i1 < GameManager.instance.customerSpriteHandler[moveCust.customerNumber].sprites.Length; i1++)
								{
									GameManager.instance.customerSpriteHandler[moveCust.customerNumber].sprites[i1].sortingLayerName = Global.defaultCharacterLayer[moveCust.customerNumber];
                                }
                                moveCust.target = moveCust.customerGoingTarget[afterFoodPayment];
							}
							// Runs on every completed order, after the customer's served flag and
							// tip have been stored.
							CheckAllCoinsCollected();
							// delayInDelivery is the waiting time used up. A total of 30 with 18
							// remaining gives 12.
							Global.delayInDelivery = CustomerHandler.instance.customerDetailsForTotal [customerId].WaitingTime-CustomerHandler.instance.customerDetails [customerId].WaitingTime;
							Global.tipAmount = TipAmount;
						}
						// These three Globals are refreshed on every matched serve, not just the
						// final one. With 3 ordered and 1 still outstanding, totalItemsServed is 3
						// - 1 = 2.
						Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal [customerId].NumberOfItemOrdered;
						Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal [customerId].NumberOfItemOrdered-CustomerHandler.instance.customerDetails [customerId].NumberOfItemOrdered;
						Global.orderedItemsList = CustomerHandler.instance.customerDetails [customerId].ItemName;
						// The dropped item is made active again before the matched order icon is
						// destroyed.
						item.gameObject.SetActive(true);
                        ResetCustomerOrderScale();
						// Destroy is applied at the end of the frame, so the remaining lower-index
						// children keep their positions for the rest of this loop.
						Destroy(customer.GetChild(i).transform.gameObject);
						isItemSelected = false;
						// A held drag copy is first restored to the saved scaleX and scaleY and
						// then destroyed. The saved scale is cleared and doScale is set, ready for
						// the next selection.
						if (selectedObject != null)
						{
							selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
							Destroy(selectedObject);
							scaleX = 0;
							scaleY = 0;
							doScale = true;
							selectedObject = null;
						}
						// Recording the match lets the code after the loop restore the customers'
						// scales.
						matched = true;
						// The ProductManager is reset only after every counter and record above
						// has read its price, XP and ID.
						item.GetComponent<ProductManager>().Reset();
					}
				}
				else if (item.GetComponent<ProductDetails>())
				{
                    // Items without ProductManager are matched by the ordered ID. Only IDs 23, 24
                    // and 25 are handled, and each case also requires the dropped item's own
                    // ProductDetails.ID to equal the ordered one.
                    switch(customerSelectedItemID) { 
                        case 23:
                            if (item.GetComponent<ProductDetails>().ID == 23)
                            {
                                // The same waiting-bar rule as the pizza branch: the flag is true
                                // above 0.5.
                                bool customerIsAngry = false;
						        if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > 0.5f) {
							        customerIsAngry = true;
						        }
						        DailyQuestManager.OnEventForQuest<ProductDetails, e_Quest_Type>(item.GetComponent<ProductDetails>(), e_Quest_Type.Serve, customerIsAngry);
                                int customerId = customer.GetComponent<CustomerID>().ID;
						        Amount = item.GetComponent<ProductDetails>().price;
						        XP = item.GetComponent<ProductDetails>().XP;
						        CustomerHandler.instance.customerDetails[customerId].BillAmount += Amount;
						        CustomerHandler.instance.customerDetailsForTotal[customerId].BillAmount += Amount;
						        CustomerHandler.instance.customerDetails[customerId].XP += XP;
						        CustomerHandler.instance.customerDetailsForTotal[customerId].XP += XP;
                                // Drink counters and the drink quest counters rise on every
                                // matching serve, not only when the order completes.
                                Global.totalNoOfDrinksServed ++;
								if (CustomQuestManager.isEligibleForQuest == true && MenuSystem.CheckInternetConnection () && (PlayerPrefs.GetInt ("levelCompletedForQuest", 0) >= 6) == true && (Global.IsQuestActivatedOnBoardingDone == true))
								{
									CustomQuestManager.totalDrinksServed++;
									if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
									{
										CustomQuestManager.totalDrinksServedInLoc++;
									}
								}
						        Global.TotalNoOfPeachIcedTeaServed ++;
								// Same windowed counting, with a 7-second check started by the
								// first serve that finds the counter at zero.
								if (Global.noOfLemonIcedTeaServedIn7Seconds == 0) {
									Invoke ("ChecknoOfLemonIcedTeaServedIn7Seconds", 7f);
								}
								Global.noOfLemonIcedTeaServedIn7Seconds ++;
						        SoundManager.instance.PlaySFX(SoundState.SFX_SIDE_BEVERAGE_SELECT);
						        // The removal, countdown and waiting-time top-up repeat the pizza
						        // branch: one matching ID is removed, the count drops by one, and
						        // the remaining count indexes increaseWaitingTime, clamped to the
						        // starting time.
						        int numberOfItemOrdered = CustomerHandler.instance.customerDetails[customerId].NumberOfItemOrdered;
						        if (numberOfItemOrdered > 0)
						        {
							        for (int j = 0; j < numberOfItemOrdered; j++)
							        {
								        if (CustomerHandler.instance.customerDetails[customerId].ItemID[j] == customerSelectedItemID)
								        {
									        CustomerHandler.instance.customerDetails[customerId].ItemID.RemoveAt(j);
									        break;
								        }
							        }
							        numberOfItemOrdered--;
							        if (numberOfItemOrdered != 0) {
								        CustomerHandler.instance.customerDetails [customerId].WaitingTime += increaseWaitingTime [numberOfItemOrdered];
								        customer.GetComponent<MoveCustomer> ().increaseBy = increaseWaitingTime [numberOfItemOrdered] * customer.GetComponent<MoveCustomer> ().decreamentAmount;
								        if (CustomerHandler.instance.customerDetails [customerId].WaitingTime > CustomerHandler.instance.customerDetailsForTotal [customerId].WaitingTime) {
									        CustomerHandler.instance.customerDetails [customerId].WaitingTime = CustomerHandler.instance.customerDetailsForTotal [customerId].WaitingTime;
								        }
							        }
							        CustomerHandler.instance.customerDetails [customerId].NumberOfItemOrdered = numberOfItemOrdered;
						        }
						        // Settlement matches the pizza branch except that there is no
						        // coin-from-serving counter and no tutorial handling.
						        if (numberOfItemOrdered == 0)
						        {
							        Global.totalNoOfCustomersServed ++;
							        if (CustomQuestManager.isEligibleForQuest == true && MenuSystem.CheckInternetConnection () && (PlayerPrefs.GetInt ("levelCompletedForQuest", 0) >= 6) == true && (Global.IsQuestActivatedOnBoardingDone == true)) {
								        CustomQuestManager.totalCustServed++;
								        if (CustomQuestManager.specificQuestLocation [Global.specificQuestLocationIndex] == Global.cityID) {
									        CustomQuestManager.totalCustServedInLoc++;
								        }
								        if (CustomerHandler.instance.customerDetailsForTotal [customerId].NumberOfItemOrdered >= 2) {
									        if (CustomQuestManager.specificQuestLocation [Global.specificQuestLocationIndex] == 1) {
										        CustomQuestManager.served2orMoreOrderInLoc++;
									        }
									        CustomQuestManager.served2orMoreOrder++;
								        }
							        }
							        GPAchievementManager.instance.CheckGPAchievement (GPAchievementID.serveACustomers);
							        GPAchievementManager.instance.CheckGPAchievement (GPAchievementID.serve700Customers);
							        GPAchievementManager.instance.CheckGPAchievement (GPAchievementID.serve1500Customers);
							        if (CustomerHandler.instance.customerDetailsForTotal [customerId].WaitingTime / 2 < CustomerHandler.instance.customerDetails [customerId].WaitingTime)
							        {
								        int tip = 4;
								        TipAmount = tip;
							        }
							        CustomerHandler.instance.customerDetails[customerId].IsServed = true;
							        CustomerHandler.instance.customerDetailsForTotal[customerId].IsServed = true;
							        CustomerHandler.instance.customerDetails[customerId].TipAmount = TipAmount;
							        CustomerHandler.instance.customerDetailsForTotal[customerId].TipAmount = TipAmount;
							        Global.tipEarnedInCurrentLevel += TipAmount;
							        Global.noOfCustomersServedInCurrentLevel ++;
							        if (CustomerHandler.instance.customerDetailsForTotal [customerId].WaitingTime - CustomerHandler.instance.customerDetails [customerId].WaitingTime <= 3 && CustomQuestManager.isEligibleForQuest == true && MenuSystem.CheckInternetConnection () && (PlayerPrefs.GetInt ("levelCompletedForQuest", 0) >= 6) == true && (Global.IsQuestActivatedOnBoardingDone == true))
							        {
								        if (CustomQuestManager.specificQuestLocation [Global.specificQuestLocationIndex] == 1) {
									        CustomQuestManager.servedWithin3SecInLoc ++;
								        }
								        CustomQuestManager.servedWithin3Sec ++;
							        }
							        Global.totalTipsEarned += TipAmount;
							        if (TipAmount > 0)
							        {
								        if (CustomQuestManager.isEligibleForQuest == true && MenuSystem.CheckInternetConnection () && (PlayerPrefs.GetInt ("levelCompletedForQuest", 0) >= 6) == true && (Global.IsQuestActivatedOnBoardingDone == true))
								        {
									        CustomQuestManager.noOfCustGaveTips++;
									        if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
									        {
										        CustomQuestManager.noOfCustGaveTipsInLoc++;
									        }
								        }
								        Global.noOfCustomerWhoPayedTipInALevel++;
							        }
							        Global.totalTipRecievedInALevel += TipAmount;
							        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn1000CoinsInTips);
							        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn3000CoinsInTips);
							        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Earn20000Coins);
							        DailyQuestManager.OnEventForQuest<int,e_Quest_Activity_Type>(TipAmount, e_Quest_Activity_Type.TipsCollect);
							        DailyQuestManager.OnEventForQuest<int,e_Quest_Activity_Type>(Amount+TipAmount, e_Quest_Activity_Type.CoinsCollect);
							        MoveCustomer moveCust = customer.GetComponent<MoveCustomer>();
							        if (GameManager.instance.RandomBoolean())
							        {
								        if (moveCust.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Normal") || moveCust.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("NoExpression"))
								        {
									        SoundManager.instance.PlayCustomerVoice(moveCust.customerVoices[4]);
								        }
								        else
								        {
									        SoundManager.instance.PlayCustomerVoice(moveCust.customerVoices[5]);
								        }
							        }
							        if (moveCust.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Angry") || moveCust.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Furious")) {
								        if (CustomQuestManager.isEligibleForQuest == true && MenuSystem.CheckInternetConnection () && (PlayerPrefs.GetInt ("levelCompletedForQuest", 0) >= 6) == true && (Global.IsQuestActivatedOnBoardingDone == true))
								        {
									        if (CustomQuestManager.specificQuestLocation [Global.specificQuestLocationIndex] == 1) {
										        CustomQuestManager.totalNoOfAngryCustServedInLoc++;
									        }
									        CustomQuestManager.totalNoOfAngryCustServed++;
								        }
							        }
							        wrongDelivery = false;
							        if (moveCust.customerOrderedSpecialItem != null)
							        {
								        SpecialItemDetail sp_details = moveCust.customerOrderedSpecialItem[0];
								        if (sp_details.IsTimeOver == false || sp_details.IsServed == false)
								        {
									        if (sp_details.IsOrdered == false)
									        {
										        switch (sp_details.ItemId)
										        {
										        case 10:
											        moveCust.InstantiateBruschetta();
											        break;
										        case 11:
											        moveCust.InstantiateCheeseCake();
											        break;
										        case 25:
											        moveCust.InstantiateChocolateTruffle();
											        break;
										        }
									        }
								        }
								        if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
								        {
									        Global.noOfCustomerServedWearingGlasses ++;
								        }
							        }
							        else
							        {
								        int afterFoodPayment = UnityEngine.Random.Range(0, 2);
								        moveCust.isGoing = true;
								        if (Global.noOfCustomerServedIn3Seconds == 0)
								        {
									        Invoke("CheckNoOfCustomerServedIn3Secs", 3f);
								        }
								        Global.noOfCustomerServedIn3Seconds ++;
								        if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
								        {
									        Global.noOfCustomerServedWearingGlasses ++;
								        }
								        for (int i1 = 0; i1 < GameManager.instance.customerSpriteHandler[moveCust.customerNumber].sprites.Length; i1++)
								        {
										        GameManager.instance.customerSpriteHandler[moveCust.customerNumber].sprites[i1].sortingLayerName = Global.defaultCharacterLayer[moveCust.customerNumber];
                                        }
								        moveCust.target = moveCust.customerGoingTarget[afterFoodPayment];
							        }
							        CheckAllCoinsCollected();
							        Global.delayInDelivery = CustomerHandler.instance.customerDetailsForTotal [customerId].WaitingTime-CustomerHandler.instance.customerDetails [customerId].WaitingTime;
							        Global.tipAmount = TipAmount;
						        }
						        Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal [customerId].NumberOfItemOrdered;
						        Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal [customerId].NumberOfItemOrdered-CustomerHandler.instance.customerDetails [customerId].NumberOfItemOrdered;
						        Global.orderedItemsList = CustomerHandler.instance.customerDetails [customerId].ItemName;
						        // In this branch itemServed is set after settlement, on every
						        // matching serve.
						        Global.itemServed = "lemon_iced_tea";
						        item.gameObject.SetActive(true);
                                ResetCustomerOrderScale();
						        Destroy(customer.GetChild(i).transform.gameObject);
						        isItemSelected = false;
						        // The held source object is handed back to its dispenser. The
						        // BeverageManager two levels up resets that dispenser's slot,
						        // identified by the BeverageDispenser ID, and the object is shown
						        // again.
						        if (itemSelected != null)
						        {
							        itemSelected.transform.parent.parent.GetComponent<BeverageManager>().ResetAfterRightDelivery(itemSelected.GetComponent<BeverageDispenser>().ID);
							        itemSelected.SetActive(true);
							        itemSelected.GetComponent<SpriteRenderer>().enabled = true;
							        itemSelected = null;
						        }
						        if (selectedObject != null)
						        {
							        selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
							        Destroy(selectedObject);
							        scaleX = 0;
							        scaleY = 0;
							        doScale = true;
							        selectedObject = null;
						        }
						        matched = true;
								// Set once and never cleared here.
								if (Global.IsFTUECustomer02CoffeeDragSuccessEventRegistered == false) {
									Global.IsFTUECustomer02CoffeeDragSuccessEventRegistered = true;
								}
					        }
					        break;
				        case 24:
					        // Same pattern as the drink case, with its own 8-second window.
					        // Settlement here records no served-within-3 quest counter.
					        if (item.GetComponent<ProductDetails>().ID == 24)
					        {
						        bool customerIsAngry = false;
						        if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > 0.5f) {
							        customerIsAngry = true;
						        }
						        DailyQuestManager.OnEventForQuest<ProductDetails, e_Quest_Type>(item.GetComponent<ProductDetails>(), e_Quest_Type.Serve, customerIsAngry);
						        int customerId = customer.GetComponent<CustomerID>().ID;
						        Amount = item.GetComponent<ProductDetails>().price;
						        XP = item.GetComponent<ProductDetails>().XP;
						        CustomerHandler.instance.customerDetails[customerId].BillAmount += Amount;
						        CustomerHandler.instance.customerDetailsForTotal[customerId].BillAmount += Amount;
						        CustomerHandler.instance.customerDetails[customerId].XP += XP;
						        CustomerHandler.instance.customerDetailsForTotal[customerId].XP += XP;
						        Global.totalNoOfChickenWingsServed ++;
						        if (Global.noOfChickenWingsServedIn8Seconds == 0) {
							        Invoke ("ChecknoOfChickenWingsServedIn8Seconds", 8f);
						        }
						        Global.noOfChickenWingsServedIn8Seconds ++;
						        // Played on every matching serve in this case, before the order
						        // count changes.
						        SoundManager.instance.PlaySFX(SoundState.SFX_MAIN_BEVERAGE_DELIVERY);
						        int numberOfItemOrdered = CustomerHandler.instance.customerDetails[customerId].NumberOfItemOrdered;
						        if (numberOfItemOrdered > 0)
						        {
							        for (int j = 0; j < numberOfItemOrdered; j++)
							        {
								        if (CustomerHandler.instance.customerDetails[customerId].ItemID[j] == customerSelectedItemID)
								        {
									        CustomerHandler.instance.customerDetails[customerId].ItemID.RemoveAt(j);
									        break;
								        }
							        }
							        numberOfItemOrdered--;
							        if (numberOfItemOrdered != 0) {
								        CustomerHandler.instance.customerDetails [customerId].WaitingTime += increaseWaitingTime [numberOfItemOrdered];
								        customer.GetComponent<MoveCustomer> ().increaseBy = increaseWaitingTime [numberOfItemOrdered] * customer.GetComponent<MoveCustomer> ().decreamentAmount;
								        if (CustomerHandler.instance.customerDetails [customerId].WaitingTime > CustomerHandler.instance.customerDetailsForTotal [customerId].WaitingTime) {
									        CustomerHandler.instance.customerDetails [customerId].WaitingTime = CustomerHandler.instance.customerDetailsForTotal [customerId].WaitingTime;
								        }
							        }
							        CustomerHandler.instance.customerDetails [customerId].NumberOfItemOrdered = numberOfItemOrdered;
						        }
						        if (numberOfItemOrdered == 0)
						        {
							        Global.totalNoOfCustomersServed ++;
							        if (CustomQuestManager.isEligibleForQuest == true && MenuSystem.CheckInternetConnection () && (PlayerPrefs.GetInt ("levelCompletedForQuest", 0) >= 6) == true && (Global.IsQuestActivatedOnBoardingDone == true)) {
								        CustomQuestManager.totalCustServed++;
								        if (CustomQuestManager.specificQuestLocation [Global.specificQuestLocationIndex] == Global.cityID) {
									        CustomQuestManager.totalCustServedInLoc++;
								        }
								        if (CustomerHandler.instance.customerDetailsForTotal [customerId].NumberOfItemOrdered >= 2) {
									        if (CustomQuestManager.specificQuestLocation [Global.specificQuestLocationIndex] == 1) {
										        CustomQuestManager.served2orMoreOrderInLoc++;
									        }
									        CustomQuestManager.served2orMoreOrder++;
								        }
							        }
							        GPAchievementManager.instance.CheckGPAchievement (GPAchievementID.serveACustomers);
							        GPAchievementManager.instance.CheckGPAchievement (GPAchievementID.serve700Customers);
							        GPAchievementManager.instance.CheckGPAchievement (GPAchievementID.serve1500Customers);
							        if (CustomerHandler.instance.customerDetailsForTotal [customerId].WaitingTime / 2 < CustomerHandler.instance.customerDetails [customerId].WaitingTime)
							        {
								        int tip = 4;
								        TipAmount = tip;
							        }
							        CustomerHandler.instance.customerDetails[customerId].IsServed = true;
							        CustomerHandler.instance.customerDetailsForTotal[customerId].IsServed = true;
							        CustomerHandler.instance.customerDetails[customerId].TipAmount = TipAmount;
							        CustomerHandler.instance.customerDetailsForTotal[customerId].TipAmount = TipAmount;
							        Global.tipEarnedInCurrentLevel += TipAmount;
							        Global.noOfCustomersServedInCurrentLevel ++;
							        Global.totalTipsEarned += TipAmount;
							        if (TipAmount > 0)
							        {
								        if (CustomQuestManager.isEligibleForQuest == true && MenuSystem.CheckInternetConnection () && (PlayerPrefs.GetInt ("levelCompletedForQuest", 0) >= 6) == true && (Global.IsQuestActivatedOnBoardingDone == true))
								        {
									        CustomQuestManager.noOfCustGaveTips++;
									        if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
									        {
										        CustomQuestManager.noOfCustGaveTipsInLoc++;
									        }
								        }
								        Global.noOfCustomerWhoPayedTipInALevel++;
							        }
							        Global.totalTipRecievedInALevel += TipAmount;
							        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn1000CoinsInTips);
							        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn3000CoinsInTips);
							        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Earn20000Coins);
							        DailyQuestManager.OnEventForQuest<int,e_Quest_Activity_Type>(TipAmount, e_Quest_Activity_Type.TipsCollect);
							        DailyQuestManager.OnEventForQuest<int,e_Quest_Activity_Type>(Amount+TipAmount, e_Quest_Activity_Type.CoinsCollect);
							        MoveCustomer moveCust = customer.GetComponent<MoveCustomer>();
							        if (GameManager.instance.RandomBoolean())
							        {
								        if (moveCust.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Normal") || moveCust.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("NoExpression"))
								        {
									        SoundManager.instance.PlayCustomerVoice(moveCust.customerVoices[4]);
								        }
								        else
								        {
									        SoundManager.instance.PlayCustomerVoice(moveCust.customerVoices[5]);
								        }
							        }
							        if (moveCust.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Angry") || moveCust.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Furious"))
							        {
								        if (CustomQuestManager.isEligibleForQuest == true && MenuSystem.CheckInternetConnection () && (PlayerPrefs.GetInt ("levelCompletedForQuest", 0) >= 6) == true && (Global.IsQuestActivatedOnBoardingDone == true))
								        {
									        if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 1)
									        {
										        CustomQuestManager.totalNoOfAngryCustServedInLoc++;
									        }
									        CustomQuestManager.totalNoOfAngryCustServed ++;
								        }
							        }
							        wrongDelivery = false;
							        if (moveCust.customerOrderedSpecialItem != null)
							        {
								        SpecialItemDetail sp_details = moveCust.customerOrderedSpecialItem[0];
								        if (sp_details.IsTimeOver == false || sp_details.IsServed == false)
								        {
									        if (sp_details.IsOrdered == false)
									        {
										        switch (sp_details.ItemId)
										        {
										        case 10:
											        moveCust.InstantiateBruschetta();
											        break;
										        case 11:
											        moveCust.InstantiateCheeseCake();
											        break;
										        case 25:
											        moveCust.InstantiateChocolateTruffle();
											        break;
										        }
									        }
								        }
								        if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
								        {
									        Global.noOfCustomerServedWearingGlasses ++;
								        }
							        }
							        else
							        {
								        int afterFoodPayment = UnityEngine.Random.Range(0, 2);
								        moveCust.isGoing = true;
								        if (Global.noOfCustomerServedIn3Seconds == 0)
								        {
									        Invoke("CheckNoOfCustomerServedIn3Secs", 3f);
								        }
								        Global.noOfCustomerServedIn3Seconds ++;
								        if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
								        {
									        Global.noOfCustomerServedWearingGlasses ++;
								        }
								        for (int i1 = 0; i1 < GameManager.instance.customerSpriteHandler[moveCust.customerNumber].sprites.Length; i1++)
								        {
										        GameManager.instance.customerSpriteHandler[moveCust.customerNumber].sprites[i1].sortingLayerName = Global.defaultCharacterLayer[moveCust.customerNumber];
                                        }
								        moveCust.target = moveCust.customerGoingTarget[afterFoodPayment];
							        }
							        CheckAllCoinsCollected();
							        Global.delayInDelivery = CustomerHandler.instance.customerDetailsForTotal [customerId].WaitingTime-CustomerHandler.instance.customerDetails [customerId].WaitingTime;
							        Global.tipAmount = TipAmount;
						        }
						        Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal [customerId].NumberOfItemOrdered;
						        Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal [customerId].NumberOfItemOrdered-CustomerHandler.instance.customerDetails [customerId].NumberOfItemOrdered;
						        Global.orderedItemsList = CustomerHandler.instance.customerDetails [customerId].ItemName;
						        Global.itemServed = "garlic_bread";
						        item.gameObject.SetActive(true);
                                ResetCustomerOrderScale();
						        Destroy(customer.GetChild(i).transform.gameObject);
						        isItemSelected = false;
						        // Unlike the drink case, the held object is hidden.
						        // PotatoWedgesManager two levels up is reset, and the parent's
						        // sprite renderer is re-enabled.
						        if (itemSelected != null)
						        {
							        itemSelected.SetActive(false);
							        itemSelected.transform.parent.parent.GetComponent<PotatoWedgesManager>().ResetAfterRightDelivery();
							        itemSelected.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
							        itemSelected = null;
						        }
						        if (selectedObject != null)
						        {
							        selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
							        Destroy(selectedObject);
							        scaleX = 0;
							        scaleY = 0;
							        doScale = true;
							        selectedObject = null;
						        }
						        matched = true;
						        // ResetCustomerOrderScale already ran above in this case and runs
						        // again here.
						        ResetCustomerOrderScale();
					        }
					        break;
                        case 25:
                            // Settles the special item only. The regular order count, the waiting
                            // time and the order icons are left unchanged.
                            if (item.GetComponent<ProductDetails>().ID == 25)
                            {
                                bool customerIsAngry = false;
						        if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > 0.5f) {
							        customerIsAngry = true;
						        }
						        DailyQuestManager.OnEventForQuest<ProductDetails, e_Quest_Type>(item.GetComponent<ProductDetails>(), e_Quest_Type.Serve, customerIsAngry);
						        // The analytics event and the Serve quest event fire on any
						        // matching drop, even if the special item below is not credited.
						        AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.special_item_sold);
                                MoveCustomer moveCustomer = customer.GetComponent<MoveCustomer>();
                                // Credit is given only when the customer has a special item list
                                // whose first entry is ordered and not timed out.
                                if(moveCustomer.customerOrderedSpecialItem != null && moveCustomer.customerOrderedSpecialItem[0].IsOrdered == true && moveCustomer.customerOrderedSpecialItem[0].IsTimeOver == false)
                                {
                                    moveCustomer.customerOrderedSpecialItem[0].IsServed = true;
                                    CustomerHandler.instance.customerDetails[moveCustomer.customerID].IsServedSpecialItem = true;
                                    CustomerHandler.instance.customerDetailsForTotal[moveCustomer.customerID].IsServedSpecialItem = true;
                                    Global.totalNoOfChocolateTruffleServed ++;
									Global.noOfChocolateTruffleServedInALevel ++;
									// Missions are rechecked only when at least one truffle was
									// ordered in this level.
									if (Global.noOfChocolateTruffleOrderedInALevel > 0) {
										MissionSystemManager.instance.CheckMissions ();
									}
                                    int customerId = customer.GetComponent<CustomerID>().ID;
                                    Amount = item.GetComponent<ProductDetails>().price;
                                    XP = item.GetComponent<ProductDetails>().XP;
                                    CustomerHandler.instance.customerDetails[customerId].BillAmount += Amount;
                                    CustomerHandler.instance.customerDetailsForTotal[customerId].BillAmount += Amount;
                                    CustomerHandler.instance.customerDetails[customerId].XP += XP;
                                    CustomerHandler.instance.customerDetailsForTotal[customerId].XP += XP;
                                    wrongDelivery = false;
                                    SoundManager.instance.PlaySFX(SoundState.SFX_SELECT_APPETIZER);
                                    // Removal of the special item display is left to MoveCustomer.
                                    moveCustomer.DestroySpecialItem();
                                    Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal [customerId].NumberOfItemOrdered;
						            Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal [customerId].NumberOfItemOrdered-CustomerHandler.instance.customerDetails [customerId].NumberOfItemOrdered;
						            Global.orderedItemsList = CustomerHandler.instance.customerDetails [customerId].ItemName;
									Global.itemServed = "chocolate_truffle";
                                }
						        // This cleanup and matched = true run for any matching ID, even
						        // when the special item was not credited.
						        item.gameObject.SetActive(true); 
                                ResetCustomerOrderScale();
                                isItemSelected = false;
                                if (itemSelected != null)
						        {
							        itemSelected.SetActive(false);
							        // The held object is hidden and the SpecialItem2 on its parent
							        // is reset. Its own sprite renderer is re-enabled so it shows
							        // when it is next activated.
							        itemSelected.transform.parent.GetComponent<SpecialItem2>().ResetAfterRightDelivery();
							        itemSelected.GetComponent<SpriteRenderer>().enabled = true;
							        itemSelected = null;
						        }
						        if (selectedObject != null)
						        {
							        selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
							        Destroy(selectedObject);
							        scaleX = 0;
							        scaleY = 0;
							        doScale = true;
							        selectedObject = null;
						        }
						        matched = true;
                            }
						
						break;    
                    }
				}
			}
		}
		// After any match, every entry in scaleCustomers returns to its stored original X and Y
		// scale with Z set to 1, and customerScaledObj is cleared.
		if (matched)
		{
			for (int i = 0; i < scaleCustomers.Length; i++)
			{
				scaleCustomers[i].customerobj.localScale = new Vector3(scaleCustomers[i].originalScaleX, scaleCustomers[i].originalScaleY, 1f);
				customerScaledObj = null;
			}
			ResetCustomerOrderScale();
		}
	}
}
