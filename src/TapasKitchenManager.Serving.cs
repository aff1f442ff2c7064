/*
 * Settles a drop of a dragged item onto a customer. CheckProduct compares the item with each order
 * bubble under the customer. On a match it credits price and XP to the customer's live and total
 * detail records and updates the static quest, achievement, mission and analytics tallies.
 * ProductManager items cover the plate group and the croquette group; items with only
 * ProductDetails cover four frescas and the Tres Leches special. Finishing an order computes a
 * tip, then either spawns a Tres Leches offer or sends the customer to an exit. Each match clears
 * the drag-selection fields and finally restores every scaleCustomers entry.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;


public partial class TapasKitchenManager : MonoBehaviour
{
	/// <summary>
	/// Runs for one dropped item against one customer. Children at indices at or above
	/// CustomerHandler.customerDefaultChildCount are treated as order bubbles, each with a
	/// ProductDetails whose ID is the ordered product. customerDetails holds the live order and is
	/// decremented as items are served. customerDetailsForTotal keeps the original order and serves
	/// as the reference. Both are indexed by the customer's ID, so that ID must be a valid index
	/// into both.
	/// </summary>
	private void CheckProduct(Transform customer, Transform item)
	{
		// A customer with no more than the default number of children has no order bubbles, so the
		// scan is skipped and only the matched check at the end runs.
		if (customer.childCount > CustomerHandler.customerDefaultChildCount)
		{
			// Scans bubbles from the last child down to the first order index. For example, with a
			// default count of 3 and 5 children, it visits i = 4 and then i = 3.
			for (int i = customer.childCount - 1; i > CustomerHandler.customerDefaultChildCount - 1; i--)
			{
				int customerOrderId = customer.GetChild(i).GetComponent<ProductDetails>().ID; // Getting id of the customer order.
				// Rewards restart at zero for every bubble, so tip is non-zero only when this
				// bubble's serve completes the order and passes the patience check.
				int earnedCoins = 0;
				int xP = 0;
				int tip = 0;

				// Items carrying ProductManager take this branch. The else-if below looks at
				// ProductDetails only when no ProductManager is present.
				if (item.GetComponent<ProductManager>())
				{
					// Only a matching product id reaches the switch; a mismatch falls to the else
					// and continues with the next bubble.
					if (item.GetComponent<ProductManager>().productID == customerOrderId) // check matched the order.
					{
						bool isBooster = false;

						// The serve counts as a booster when the waiting bar's vertical scale is
						// still above 0.5. This flag is passed with the daily quest Serve event.
						if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > 0.5f)
						{
							isBooster = true;
						}

						DailyQuestManager.OnEventForQuest<ProductManager, e_Quest_Type>(item.GetComponent<ProductManager>(), e_Quest_Type.Serve, isBooster);

						// The order id also picks the handling group. An id that matches the item
						// but appears in neither case list gets only the quest event above and
						// leaves the bubble in place.
						switch (customerOrderId)
						{

							case (int)TapasTypes.ACarbonaraPasta:
							case (int)TapasTypes.ALasagna:
							case (int)TapasTypes.AMacNCheese:
							case (int)TapasTypes.AMuniaEhlPasta:
							case (int)TapasTypes.AOliveRedPasta:
							case (int)TapasTypes.ARavioli:
							case (int)TapasTypes.ASeashellPasta:
							case (int)TapasTypes.ASphagettiBolognese:
							case (int)TapasTypes.AAglioOlioPasta:
							case (int)TapasTypes.ARigatoniPasta:
							case (int)TapasTypes.APenneBolognese:
							case (int)TapasTypes.ACheeseLasagna:
							case (int)TapasTypes.AMeatLasagna:
							case (int)TapasTypes.ALemonHotPasta:
							case (int)TapasTypes.AArrabiataMacaroni:
							case (int)TapasTypes.ACucumberMint:
							case (int)TapasTypes.AOreoSmoothie:
							case (int)TapasTypes.ALemon7Up:
							case (int)TapasTypes.AStarbucks:
							case (int)TapasTypes.ASprite:
							case (int)TapasTypes.ACoke:
							case (int)TapasTypes.AHollandTomatoSoup:
							case (int)TapasTypes.PotatoWedges:
							case (int)TapasTypes.ALemonPasta:
							case (int)TapasTypes.ACarbonaraPenne:
							case (int)TapasTypes.ACheeseRavioli:
							case (int)TapasTypes.AMeatRavioli:
							case (int)TapasTypes.ABeefLasagna:
							case (int)TapasTypes.AChickenLasagna:
							case (int)TapasTypes.ACheesySeashell:
							case (int)TapasTypes.ATomatoHerbs:
							case (int)TapasTypes.APestoRigatoni:
							case (int)TapasTypes.ADrPepper:
							case (int)TapasTypes.AVanillaShake:
							case (int)TapasTypes.AChickenSoup:

								// This group clears the plate the item sits on, through the
								// PlateDetails on the item's parent, before any crediting.
								item.parent.GetComponent<PlateDetails>().ResetPlate();

								int customerID = customer.GetComponent<CustomerID>().ID;
								// Price and XP are added to both records, so the live bill and the
								// total bill grow by the same amounts.
								earnedCoins = item.GetComponent<ProductManager>().productPrice;
								xP = item.GetComponent<ProductManager>().XP;
								CustomerHandler.instance.customerDetails[customerID].BillAmount += earnedCoins;
								CustomerHandler.instance.customerDetails[customerID].XP += xP;

								CustomerHandler.instance.customerDetailsForTotal[customerID].BillAmount += earnedCoins;
								CustomerHandler.instance.customerDetailsForTotal[customerID].XP += xP;

								SoundManager.instance.PlaySFX(SoundState.SFX_FOOD_DELIVERY);
								// itemsOrdered is the live count of unserved items. If it is
								// already zero here, the removal block is skipped and the code
								// goes straight into the all-served block below.
								int itemsOrdered = CustomerHandler.instance.customerDetails[customerID].NumberOfItemOrdered;
								if (itemsOrdered > 0) // If all the items not served.
								{
									
									// Removes only the first ItemID entry equal to the served id,
									// so with two identical items ordered one serve removes one of
									// them. The loop is bounded by itemsOrdered, so ItemID must
									// hold at least that many entries.
									for (int j = 0; j < itemsOrdered; j++)
									{
										if (CustomerHandler.instance.customerDetails[customerID].ItemID[j] == customerOrderId)
										{
											CustomerHandler.instance.customerDetails[customerID].ItemID.RemoveAt(j);
											break;
										}
									}
									itemsOrdered--;

									// While items remain, patience is topped up by
									// increaseWaitingTime indexed by the count left. The same
									// amount, scaled by decreamentAmount, is handed to
									// MoveCustomer as increaseBy. WaitingTime is then clamped so
									// it never exceeds the original total. Example: 3 ordered, one
									// served leaves 2, adding increaseWaitingTime[2].
									if (itemsOrdered != 0)
									{
										CustomerHandler.instance.customerDetails[customerID].WaitingTime += increaseWaitingTime[itemsOrdered];
										customer.GetComponent<MoveCustomer>().increaseBy = increaseWaitingTime[itemsOrdered] * customer.GetComponent<MoveCustomer>().decreamentAmount;
										if (CustomerHandler.instance.customerDetails[customerID].WaitingTime > CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime) 
										{
											CustomerHandler.instance.customerDetails[customerID].WaitingTime = CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime;
										}
									}
									CustomerHandler.instance.customerDetails[customerID].NumberOfItemOrdered = itemsOrdered;
									
								}
								// Entered once the live count is zero, meaning this serve finished
								// the customer's order.
								if (itemsOrdered == 0) // If all the items are served.
								{
									// The first completed order while the counter is zero
									// schedules CheckNoOfCustomerServedIn8Seconds by name through
									// Invoke, 8 seconds later. While the counter is non-zero,
									// further completions only increment it.
									if (Global.noOfCustomerServerdInTapasIn8Secs == 0)
									{
										Invoke("CheckNoOfCustomerServedIn8Seconds", 8.0f);
									}
									Global.noOfCustomerServerdInTapasIn8Secs++;
									Global.totalNoOfCustomersServed++;
									// Quest tallies update only when the player is quest-eligible
									// and online, PlayerPrefs levelCompletedForQuest is at least
									// 6, and quest onboarding is done. The per-location counters
									// also require the current specificQuestLocation entry to
									// equal cityID.
									if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection())
									{
										if (PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6)
										{
											if (Global.IsQuestActivatedOnBoardingDone)
											{
												CustomQuestManager.totalCustServed++;
												if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
												{
													CustomQuestManager.totalCustServedInLoc++;
												}
												// The total record keeps the original order size, so
												// this counts customers who ordered two or more
												// items. Its per-location part compares the location
												// entry with 2.
												if (CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered >= 2)
												{
													if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 2)
													{
														CustomQuestManager.served2orMoreOrderInLoc++;
													}
													CustomQuestManager.served2orMoreOrder++;
												}
											}
										}
										
									}
									// Achievement checks for customers served run after the served
									// counters above have been incremented.
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serveACustomers);
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve700Customers);
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve1500Customers);
									// A tip is paid only when the remaining WaitingTime is above
									// half of the original. Its size depends only on the original
									// item count n: (12 - (n - 1)) * n. So 1 item gives 12, 2
									// items give 22 and 3 items give 30.
									if (CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime / 2 < CustomerHandler.instance.customerDetails[customerID].WaitingTime)
									{
										int tipMultiple = 12;
										int noOfItems = CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered;
										tip = (tipMultiple - (noOfItems - 1)) * noOfItems; // formulae for calculating tip.
														
										Global.noOfCustomersGaveTipInALevel++;

										// Once the number of tipping customers reaches the size of
										// customerDetails, the flag for collecting a tip from
										// every customer is set and missions are re-evaluated.
										if (Global.noOfCustomersGaveTipInALevel >= CustomerHandler.instance.customerDetails.Count)
										{
											Global.isCollectTipFromEveryCustomerInTapas = true;
											MissionSystemManager.instance.CheckMissions();
										}
									}
									

									// The served flag and the tip are written to both records. The
									// tip stays 0 when the patience check failed.
									CustomerHandler.instance.customerDetails[customerID].IsServed = true;
									CustomerHandler.instance.customerDetailsForTotal[customerID].IsServed = true;
									CustomerHandler.instance.customerDetails[customerID].TipAmount = tip;
									CustomerHandler.instance.customerDetailsForTotal[customerID].TipAmount = tip;

									// Level and lifetime tip totals receive the tip even when it
									// is zero. Only the payer counters below require tip > 0.
									Global.tipEarnedInCurrentLevel += tip;
									Global.noOfCustomersServedInCurrentLevel++;
									if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection())
									{
										if (PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6)
										{
											// Elapsed waiting is the original minus the remaining
											// WaitingTime. A difference of 3 or less counts as a
											// quick serve, with the per-location part keyed on
											// location entry 2.
											if (CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime - CustomerHandler.instance.customerDetails[customerID].WaitingTime <= 3)
											{
												if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 2)
												{
													CustomQuestManager.servedWithin3SecInLoc++;
												}
												CustomQuestManager.servedWithin3Sec++;
											}
										}
										
									}
									Global.totalTipsEarned += tip;
								
									if (tip > 0)
									{
										if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection())
										{
											if (PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6)
											{
												if (Global.IsQuestActivatedOnBoardingDone)
												{
													CustomQuestManager.noOfCustGaveTips++;
													if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
													{
														CustomQuestManager.noOfCustGaveTipsInLoc++;
													}
												}
											}
										}
										Global.noOfCustomerWhoPayedTipInALevel++;
									}
									Global.totalTipRecievedInALevel += tip;
									Global.totalNoOfCoinsEarnedFromServingPasta += earnedCoins;

									// These tip and coin achievement checks come after the tip
									// totals above have been added.
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn1000CoinsInTips);
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn3000CoinsInTips);
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Earn20000Coins);

									// The daily quest gets the tip alone for TipsCollect and price
									// plus tip for CoinsCollect. Example: a price of 20 with a tip
									// of 12 reports 12 and 32.
									DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(tip, e_Quest_Activity_Type.TipsCollect);
									DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(earnedCoins + tip, e_Quest_Activity_Type.CoinsCollect);

									MoveCustomer CMove = customer.GetComponent<MoveCustomer>();

									// When GameManager.RandomBoolean returns true, the customer
									// speaks. It uses voice 4 if the animator's base layer is in
									// Normal or NoExpression and voice 5 for any other state, so
									// customerVoices needs at least six entries.
									if (GameManager.instance.RandomBoolean())
									{
										if (CMove.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Normal") || CMove.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("NoExpression"))
										{
											SoundManager.instance.PlayCustomerVoice(CMove.customerVoices[4]);
										}
										else
										{
											SoundManager.instance.PlayCustomerVoice(CMove.customerVoices[5]);
										}
										
									}

									if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection())
									{
										if (PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6)
										{
											// Counts customers who were in the Angry or Furious
											// animator state at the moment their order was
											// completed.
											if (CMove.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Angry") || CMove.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Furious"))
											{
												if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 2)
												{
													CustomQuestManager.totalNoOfAngryCustServedInLoc++;
												}
												CustomQuestManager.totalNoOfAngryCustServed++;
											}
										}
										
									}


									// A correct, order-completing serve clears wrongDelivery.
									wrongDelivery = false;

									// A customer with a special-item list is not sent away here.
									// The cake offer spawns only if the first entry is not yet
									// ordered, is either not timed out or not served, and is Tres
									// Leches. Otherwise the customer just stays.
									if (CMove.customerOrderedSpecialItem != null) // Spawning Tres leches cake.
									{
										if ((!CMove.customerOrderedSpecialItem[0].IsTimeOver || !CMove.customerOrderedSpecialItem[0].IsServed) && CMove.customerOrderedSpecialItem[0].IsOrdered == false)
										{
											if (CMove.customerOrderedSpecialItem[0].ItemId == (int)TapasTypes.ATresLeches) // Tres leches orders
											{
												CMove.InstantiateTresLechesCake();
											}
										}
									
										if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses == true)
										{
											Global.noOfCustomerServedWearingGlasses++;
										}
									}
									else // Sending customer home without Tres Leches cake.
									{
										// Random.Range with int bounds excludes the maximum, so a
										// is 0 or 1 and picks one of the two customerGoingTarget
										// exits.
										int a = Random.Range(0, 2);
										CMove.isGoing = true;
										if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses == true)
										{
											Global.noOfCustomerServedWearingGlasses++;
										}
										// Puts every sprite of this customer's sprite handler back
										// on its default sorting layer for customerNumber before
										// the customer walks to the exit.
										for (int i1 = 0; i1 < GameManager.instance.customerSpriteHandler[CMove.customerNumber].sprites.Length; i1++)
										{
											GameManager.instance.customerSpriteHandler[CMove.customerNumber].sprites[i1].sortingLayerName = Global.defaultCharacterLayer[CMove.customerNumber];
										}
										CMove.target = CMove.customerGoingTarget[a];
									}
									// Runs whether the customer stays for a cake offer or leaves.
									CheckAllCoinsCollected();

									// Last-serve details kept in Global. The delay is the original
									// minus the remaining WaitingTime, and tipAmount may be 0.
									Global.delayInDelivery = CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime - CustomerHandler.instance.customerDetails[customerID].WaitingTime;
									Global.tipAmount = tip;
								}
								// These run for every matching serve, not only the last. Items
								// served is the original count minus the live count, so 3 ordered
								// with 1 left gives 2.
								Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered;
								Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered - CustomerHandler.instance.customerDetails[customerID].NumberOfItemOrdered;
								Global.orderedItemsList = CustomerHandler.instance.customerDetails[customerID].ItemName;

								// The drag source is reactivated and its children are only hidden
								// in this group, unlike the drink branch, which destroys them.
								item.gameObject.SetActive(true);
								ResetCustomerOrderScale();
								for (int childIndex = 0; childIndex < item.childCount; childIndex++)
								{
									item.GetChild(childIndex).gameObject.SetActive(false);
								}
								// Unity's Destroy takes effect at the end of the frame, so this
								// bubble is still counted in customer.childCount for the rest of
								// the loop.
								Destroy(customer.GetChild(i).transform.gameObject);// removing the information when gets matched
								isItemSelected = false;
								// The dragged copy gets its scale back from scaleX and scaleY
								// before it is destroyed. Those values are then zeroed and doScale
								// is set for the next drag.
								if (selectedObject != null)
								{
									selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
									Destroy(selectedObject); // removing the dragable object
									scaleX = 0;
									scaleY = 0;
									doScale = true;
									selectedObject = null;
								}

								// matched triggers the customer scale reset after the loop.
								// ProductManager.Reset then clears the source item.
								matched = true;
								item.GetComponent<ProductManager>().Reset();
								// This break leaves only the switch; the for loop goes on to any
								// remaining bubbles.
								break;
							case (int)TapasTypes.Croquette:
							case (int)TapasTypes.CroquetteWithBechamelSauce:
								// The croquette group follows the same crediting, removal and tip
								// flow as above, but plays the appetizer sound and calls no plate
								// reset.
								int CIDfish = customer.GetComponent<CustomerID>().ID;

								earnedCoins = item.GetComponent<ProductManager>().productPrice;
								xP = item.GetComponent<ProductManager>().XP;
								CustomerHandler.instance.customerDetails[CIDfish].BillAmount += earnedCoins;
								CustomerHandler.instance.customerDetailsForTotal[CIDfish].BillAmount += earnedCoins;
								CustomerHandler.instance.customerDetails[CIDfish].XP += xP;
								CustomerHandler.instance.customerDetailsForTotal[CIDfish].XP += xP;
								SoundManager.instance.PlaySFX(SoundState.SFX_SELECT_APPETIZER);
								// With the auto cooker enabled, the PrepareCroquetteAuto coroutine
								// is started on croquetteFyerManager for each croquette served.
								if (Global.isAutoCookerEnabledForTapas)
								{
									StartCoroutine(croquetteFyerManager.PrepareCroquetteAuto());
								}
								int itemsLeftCroquette = CustomerHandler.instance.customerDetails[CIDfish].NumberOfItemOrdered;
								// Same bookkeeping as the plate group: remove one matching ItemID,
								// decrement, then extend and clamp patience while items remain.
								if (itemsLeftCroquette > 0) // If all the items not served.
								{
									for (int j = 0; j < itemsLeftCroquette; j++)
									{
										if (CustomerHandler.instance.customerDetails[CIDfish].ItemID[j] == customerOrderId)
										{
											CustomerHandler.instance.customerDetails[CIDfish].ItemID.RemoveAt(j);
											break;
										}
									}
									itemsLeftCroquette--;

									if (itemsLeftCroquette != 0)
									{
										CustomerHandler.instance.customerDetails[CIDfish].WaitingTime += increaseWaitingTime[itemsLeftCroquette];
										customer.GetComponent<MoveCustomer>().increaseBy = increaseWaitingTime[itemsLeftCroquette] * customer.GetComponent<MoveCustomer>().decreamentAmount;
										if (CustomerHandler.instance.customerDetails[CIDfish].WaitingTime > CustomerHandler.instance.customerDetailsForTotal[CIDfish].WaitingTime)
										{
											CustomerHandler.instance.customerDetails[CIDfish].WaitingTime = CustomerHandler.instance.customerDetailsForTotal[CIDfish].WaitingTime;
										}
									}
									CustomerHandler.instance.customerDetails[CIDfish].NumberOfItemOrdered = itemsLeftCroquette;
								}
								if (itemsLeftCroquette == 0) // If all the items are served.
								{
									
									// Starts the same 8-second window check as the plate group
									// when its counter is zero.
									if (Global.noOfCustomerServerdInTapasIn8Secs == 0)
									{
										Invoke("CheckNoOfCustomerServedIn8Seconds", 8.0f);
									}
									Global.noOfCustomerServerdInTapasIn8Secs++;
									Global.totalNoOfCustomersServed++;
									if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection())
									{
										if (PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6)
										{
											if (Global.IsQuestActivatedOnBoardingDone)
											{
												CustomQuestManager.totalCustServed++;
												if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
												{
													CustomQuestManager.totalCustServedInLoc++;
												}
												if (CustomerHandler.instance.customerDetailsForTotal[CIDfish].NumberOfItemOrdered >= 2)
												{
													if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 2)
													{
														CustomQuestManager.served2orMoreOrderInLoc++;
													}
													CustomQuestManager.served2orMoreOrder++;
												}
											}
										}
										
									}
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serveACustomers);
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve700Customers);
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve1500Customers);
									// Same tip rule with multiple 12, so a lone croquette order
									// pays 12 and two items pay 22.
									if (CustomerHandler.instance.customerDetailsForTotal[CIDfish].WaitingTime / 2 < CustomerHandler.instance.customerDetails[CIDfish].WaitingTime)
									{
										int tipMultiple = 12;
										int noOfItems = CustomerHandler.instance.customerDetailsForTotal[CIDfish].NumberOfItemOrdered;
										tip = (tipMultiple - (noOfItems - 1)) * noOfItems; // formulae for calculating tip.

									
										Global.noOfCustomersGaveTipInALevel++;

										if (Global.noOfCustomersGaveTipInALevel >= CustomerHandler.instance.customerDetails.Count)
										{
											Global.isCollectTipFromEveryCustomerInTapas = true;
											MissionSystemManager.instance.CheckMissions();
										}
									}
									CustomerHandler.instance.customerDetails[CIDfish].IsServed = true;
									CustomerHandler.instance.customerDetailsForTotal[CIDfish].IsServed = true;
									CustomerHandler.instance.customerDetails[CIDfish].TipAmount = tip;
									CustomerHandler.instance.customerDetailsForTotal[CIDfish].TipAmount = tip;

									Global.tipEarnedInCurrentLevel += tip;
									Global.noOfCustomersServedInCurrentLevel++;
									// The lifetime tip total is updated here before the payer
									// check, again even for a zero tip.
									Global.totalTipsEarned += tip;
									if (tip > 0)
									{
										if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection())
										{
											if (PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6)
											{
												if (Global.IsQuestActivatedOnBoardingDone)
												{
													CustomQuestManager.noOfCustGaveTips++;
													if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
													{
														CustomQuestManager.noOfCustGaveTipsInLoc++;
													}
												}
											}
										}
										Global.noOfCustomerWhoPayedTipInALevel++;
									}
									Global.totalTipRecievedInALevel += tip;

									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn1000CoinsInTips);
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn3000CoinsInTips);
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Earn20000Coins);

									DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(tip, e_Quest_Activity_Type.TipsCollect);
									DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(earnedCoins + tip, e_Quest_Activity_Type.CoinsCollect);

									MoveCustomer CMove = customer.GetComponent<MoveCustomer>();
									if (GameManager.instance.RandomBoolean())
									{
										if (CMove.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Normal") || CMove.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("NoExpression"))
										{
											SoundManager.instance.PlayCustomerVoice(CMove.customerVoices[4]);
										}
										else
										{
											SoundManager.instance.PlayCustomerVoice(CMove.customerVoices[5]);
										}
										
									}

									if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection())
									{
										if (PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6)
										{
											if (Global.IsQuestActivatedOnBoardingDone)
											{
												// The per-location angry tally in this group
												// compares the location entry with 13.
												if (CMove.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Angry") || CMove.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Furious"))
												{
													if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 13)
													{
														CustomQuestManager.totalNoOfAngryCustServedInLoc++;
													}
													CustomQuestManager.totalNoOfAngryCustServed++;
												}
											}
										}
										
									}


									wrongDelivery = false;
									// Same stay-or-leave choice as above, driven by whether the
									// customer has a special-item list.
									if (CMove.customerOrderedSpecialItem != null) // Spawning Tres leches cake.
									{
										if ((!CMove.customerOrderedSpecialItem[0].IsTimeOver || !CMove.customerOrderedSpecialItem[0].IsServed) && CMove.customerOrderedSpecialItem[0].IsOrdered == false)
										{
											if (CMove.customerOrderedSpecialItem[0].ItemId == (int)TapasTypes.ATresLeches) // Tres leches orders
											{
												CMove.InstantiateTresLechesCake();
											}
										}
									}
									else // Sending customer home without Tres Leches cake.
									{
										int a = Random.Range(0, 2);
										CMove.isGoing = true;
										// Leaving customers here also increment
										// noOfCustomerServedIn3Seconds. The first one, while it is
										// zero, schedules CheckNoOfCustomerServedIn8Secs 3 seconds
										// later.
										if (Global.noOfCustomerServedIn3Seconds == 0)
										{
											Invoke("CheckNoOfCustomerServedIn8Secs", 3.0f);
										}
										Global.noOfCustomerServedIn3Seconds++;
										for (int i1 = 0; i1 < GameManager.instance.customerSpriteHandler[CMove.customerNumber].sprites.Length; i1++)
										{
											GameManager.instance.customerSpriteHandler[CMove.customerNumber].sprites[i1].sortingLayerName = Global.defaultCharacterLayer[CMove.customerNumber];
										}
										CMove.target = CMove.customerGoingTarget[a];
									}
									CheckAllCoinsCollected();

									Global.delayInDelivery = CustomerHandler.instance.customerDetailsForTotal[CIDfish].WaitingTime - CustomerHandler.instance.customerDetails[CIDfish].WaitingTime;
									Global.tipAmount = tip;
								}
								Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal[CIDfish].NumberOfItemOrdered;
								Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal[CIDfish].NumberOfItemOrdered - CustomerHandler.instance.customerDetails[CIDfish].NumberOfItemOrdered;
								Global.orderedItemsList = CustomerHandler.instance.customerDetails[CIDfish].ItemName;
								// Sets the analytics name of the served item. The bechamel variant
								// also opens a 5-second counter window, scheduling its check only
								// while the counter is zero.
								switch (customerOrderId)
								{
									case (int)TapasTypes.Croquette:
										Global.itemServed = "croquette";
										break;
									case (int)TapasTypes.CroquetteWithBechamelSauce:
										Global.itemServed = "croquette_bechamelsauce";
										if (Global.noOfCroquetteServerdWithBechamelSauce == 0)
										{
											Invoke("CheckOnOfCroquetteServedWithBechamelSauceIn5Secs", 5.0f);
										}
										Global.noOfCroquetteServerdWithBechamelSauce++;
										break;
								}
								item.gameObject.SetActive(true);//Activaring dragable object
								ResetCustomerOrderScale();
								Destroy(customer.GetChild(i).transform.gameObject);// removing the information when gets matched
								isItemSelected = false;
								// When an item is still selected, it is hidden and the
								// PotatoWedgesManager on its grandparent is reset. Its parent's
								// SpriteRenderer is then re-enabled.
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
									Destroy(selectedObject); // removing the dragable object
									scaleX = 0;
									scaleY = 0;
									doScale = true;
									selectedObject = null;
								}
								matched = true;
								ResetCustomerOrderScale();

								break;
						}
					}
					else
					{
						// A ProductManager item whose id differs from this bubble skips it and
						// tries the next bubble.
						continue;
					}
				}
				else if (item.GetComponent<ProductDetails>())//If case is Drinks
				{
					switch (customerOrderId)
					{
						case (int)TapasTypes.ACucFresca:
						case (int)TapasTypes.APFFresca:
						case (int)TapasTypes.ATamarindFresca:
						case (int)TapasTypes.AWateMelonFresca:
							// Only an exact id match with this fresca bubble is credited;
							// otherwise the case breaks without touching the order.
							if (item.GetComponent<ProductDetails>().ID == customerOrderId)
							{
								bool isBooster = false;

								if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > 0.5f)
								{
									isBooster = true;
								}

								// The quest Serve event receives a new ProductDetails with a fixed
								// id per fresca, rather than the dropped item itself.
								ProductDetails tempProduct = new ProductDetails();
								if (customerOrderId == (int)TapasTypes.ACucFresca)
								{
									tempProduct.ID = 267; //List of drinks starts from 267
								}
								if (customerOrderId == (int)TapasTypes.APFFresca)
								{
									tempProduct.ID = 268;
								}
								if (customerOrderId == (int)TapasTypes.ATamarindFresca)
								{
									tempProduct.ID = 269;
								}
								if (customerOrderId == (int)TapasTypes.AWateMelonFresca)
								{
									tempProduct.ID = 270;
								}

								DailyQuestManager.OnEventForQuest<ProductDetails, e_Quest_Type>(tempProduct, e_Quest_Type.Serve, isBooster);



								int CIDdrink = customer.GetComponent<CustomerID>().ID;

								// Drinks read price and XP from ProductDetails, since they have no
								// ProductManager.
								earnedCoins = item.GetComponent<ProductDetails>().price;
								xP = item.GetComponent<ProductDetails>().XP;
								CustomerHandler.instance.customerDetails[CIDdrink].BillAmount += earnedCoins;
								CustomerHandler.instance.customerDetailsForTotal[CIDdrink].BillAmount += earnedCoins;
								CustomerHandler.instance.customerDetails[CIDdrink].XP += xP;
								CustomerHandler.instance.customerDetailsForTotal[CIDdrink].XP += xP;
								// Counts every fresca served, not only those that complete an
								// order. The drink quest tallies follow the same gating as the
								// customer ones.
								Global.totalNoOfDrinksServed++;
								if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection())
								{
									if (PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6)
									{
										if (Global.IsQuestActivatedOnBoardingDone)
										{
											CustomQuestManager.totalDrinksServed++;
											if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
											{
												CustomQuestManager.totalDrinksServedInLoc++;
											}
										}
									}
									
								}
								SoundManager.instance.PlaySFX(SoundState.SFX_MAIN_BEVERAGE_DELIVERY);
								// Same removal, patience top-up and clamp as the food groups,
								// using the live count of unserved items.
								int itemsLeftFresca = CustomerHandler.instance.customerDetails[CIDdrink].NumberOfItemOrdered;
								if (itemsLeftFresca > 0) // If all the items not served.
								{
									
									for (int j = 0; j < itemsLeftFresca; j++)
									{
										if (CustomerHandler.instance.customerDetails[CIDdrink].ItemID[j] == customerOrderId)
										{
											CustomerHandler.instance.customerDetails[CIDdrink].ItemID.RemoveAt(j);
											break;
										}
									}
									itemsLeftFresca--;

									if (itemsLeftFresca != 0)
									{
										CustomerHandler.instance.customerDetails[CIDdrink].WaitingTime += increaseWaitingTime[itemsLeftFresca];
										customer.GetComponent<MoveCustomer>().increaseBy = increaseWaitingTime[itemsLeftFresca] * customer.GetComponent<MoveCustomer>().decreamentAmount;
										if (CustomerHandler.instance.customerDetails[CIDdrink].WaitingTime > CustomerHandler.instance.customerDetailsForTotal[CIDdrink].WaitingTime)
										{
											CustomerHandler.instance.customerDetails[CIDdrink].WaitingTime = CustomerHandler.instance.customerDetailsForTotal[CIDdrink].WaitingTime;
										}
									}
									CustomerHandler.instance.customerDetails[CIDdrink].NumberOfItemOrdered = itemsLeftFresca;
								}
								if (itemsLeftFresca == 0) // If all the items are served.
								{
								
									if (Global.noOfCustomerServerdInTapasIn8Secs == 0)
									{
										Invoke("CheckNoOfCustomerServedIn8Seconds", 8.0f);
									}
									Global.noOfCustomerServerdInTapasIn8Secs++;
									Global.totalNoOfCustomersServed++;
									if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection())
									{
										if (PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6)
										{
											if (Global.IsQuestActivatedOnBoardingDone)
											{
												CustomQuestManager.totalCustServed++;
												if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
												{
													CustomQuestManager.totalCustServedInLoc++;
												}

												if (CustomerHandler.instance.customerDetailsForTotal[CIDdrink].NumberOfItemOrdered >= 2)
												{
													if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 2)
													{
														CustomQuestManager.served2orMoreOrderInLoc++;
													}
													CustomQuestManager.served2orMoreOrder++;
												}
											}
										}
										
									}
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serveACustomers);
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve700Customers);
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve1500Customers);
									//Tip to be given in case of serving before half of the waiting time is over
									if (CustomerHandler.instance.customerDetailsForTotal[CIDdrink].WaitingTime / 2 < CustomerHandler.instance.customerDetails[CIDdrink].WaitingTime)
									{
										// Drinks use multiple 15: 1 item gives 15, 2 items give 28
										// and 3 items give 39.
										int tipMultiple = 15;
										int noOfItems = CustomerHandler.instance.customerDetailsForTotal[CIDdrink].NumberOfItemOrdered;
										tip = (tipMultiple - (noOfItems - 1)) * noOfItems; // formulae for calculating tip.
														
										Global.noOfCustomersGaveTipInALevel++;

										if (Global.noOfCustomersGaveTipInALevel >= CustomerHandler.instance.customerDetails.Count)
										{
											Global.isCollectTipFromEveryCustomerInTapas = true;
											MissionSystemManager.instance.CheckMissions();
										}

									}
								

									CustomerHandler.instance.customerDetails[CIDdrink].IsServed = true;
									CustomerHandler.instance.customerDetailsForTotal[CIDdrink].IsServed = true;
									// The live record's TipAmount is set here and the total
									// record's after the quick-serve tally, so both end with the
									// same tip.
									CustomerHandler.instance.customerDetails[CIDdrink].TipAmount = tip;
									if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection())
									{
										if (PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6)
										{
											if (Global.IsQuestActivatedOnBoardingDone)
											{
												if (CustomerHandler.instance.customerDetailsForTotal[CIDdrink].WaitingTime - CustomerHandler.instance.customerDetails[CIDdrink].WaitingTime <= 3)
												{
													if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 2)
													{
														CustomQuestManager.servedWithin3SecInLoc++;
													}
													CustomQuestManager.servedWithin3Sec++;
												}
											}
										}
										
									}
									CustomerHandler.instance.customerDetailsForTotal[CIDdrink].TipAmount = tip;
									Global.tipEarnedInCurrentLevel += tip;
									Global.noOfCustomersServedInCurrentLevel++;
									Global.totalTipsEarned += tip;
									if (tip > 0)
									{
										if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection())
										{
											if (PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6)
											{
												if (Global.IsQuestActivatedOnBoardingDone)
												{
													CustomQuestManager.noOfCustGaveTips++;
													if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
													{
														CustomQuestManager.noOfCustGaveTipsInLoc++;
													}
												}
											}
										}
										Global.noOfCustomerWhoPayedTipInALevel++;
									}
									Global.totalTipRecievedInALevel += tip;
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn1000CoinsInTips);
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn3000CoinsInTips);
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Earn20000Coins);

									DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(tip, e_Quest_Activity_Type.TipsCollect);
									DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(earnedCoins + tip, e_Quest_Activity_Type.CoinsCollect);

									MoveCustomer CMove = customer.GetComponent<MoveCustomer>();
									if (GameManager.instance.RandomBoolean())
									{
										if (CMove.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Normal") || CMove.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("NoExpression"))
										{
											SoundManager.instance.PlayCustomerVoice(CMove.customerVoices[4]);
										}
										else
										{
											SoundManager.instance.PlayCustomerVoice(CMove.customerVoices[5]);
										}

									}

									if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection())
									{
										if (PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6)
										{
											if (Global.IsQuestActivatedOnBoardingDone)
											{
												if (CMove.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Angry") || CMove.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Furious"))
												{
													if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 2)
													{
														CustomQuestManager.totalNoOfAngryCustServedInLoc++;
													}
													CustomQuestManager.totalNoOfAngryCustServed++;
												}
											}
										}
										
									}

									wrongDelivery = false;
									// Same stay-or-leave choice as the food groups. Customers
									// wearing glasses are counted on both paths.
									if (CMove.customerOrderedSpecialItem != null) // Spawning Tres leches cake
									{
										if ((!CMove.customerOrderedSpecialItem[0].IsTimeOver  || !CMove.customerOrderedSpecialItem[0].IsServed) && CMove.customerOrderedSpecialItem[0].IsOrdered == false)
										{
											if (CMove.customerOrderedSpecialItem[0].ItemId == (int)TapasTypes.ATresLeches) // Tres leches orders
											{
												CMove.InstantiateTresLechesCake();
											}
										}

										if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses == true)
										{
											Global.noOfCustomerServedWearingGlasses++;
										}
									}
									else // Sending customer home
									{
										int a = Random.Range(0, 2);
										CMove.isGoing = true;
										if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses == true)
										{
											Global.noOfCustomerServedWearingGlasses++;
										}
										for (int i1 = 0; i1 < GameManager.instance.customerSpriteHandler[CMove.customerNumber].sprites.Length; i1++)
										{
											GameManager.instance.customerSpriteHandler[CMove.customerNumber].sprites[i1].sortingLayerName = Global.defaultCharacterLayer[CMove.customerNumber];
										}
										CMove.target = CMove.customerGoingTarget[a];
									}
									CheckAllCoinsCollected();

									Global.delayInDelivery = CustomerHandler.instance.customerDetailsForTotal[CIDdrink].WaitingTime - CustomerHandler.instance.customerDetails[CIDdrink].WaitingTime;
									Global.tipAmount = tip;
								}
								Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal[CIDdrink].NumberOfItemOrdered;
								Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal[CIDdrink].NumberOfItemOrdered - CustomerHandler.instance.customerDetails[CIDdrink].NumberOfItemOrdered;
								Global.orderedItemsList = CustomerHandler.instance.customerDetails[CIDdrink].ItemName;
								// Records the analytics name of the served drink. Only cucumber
								// fresca also increments NoOfCucumberFrescaServed.
								switch (customerOrderId)
								{
									case (int)TapasTypes.ACucFresca:
										Global.itemServed = "cucumber_fresca";
										Global.NoOfCucumberFrescaServed++;
										break;
									case (int)TapasTypes.APFFresca:
										Global.itemServed = "pineapple_fresca";
										break;
									case (int)TapasTypes.ATamarindFresca:
										Global.itemServed = "tamarind_fresca";
										break;
									case (int)TapasTypes.AWateMelonFresca:
										Global.itemServed = "watermelon_fresca";
										break;
								}
								item.gameObject.SetActive(true);//Activaring dragable object
								ResetCustomerOrderScale();
								for (int childIndex = 0; childIndex < item.childCount; childIndex++)
								{
									Destroy(item.GetChild(childIndex).gameObject);//Destroying all child objects as child objects might be generated by dragging
								}
								Destroy(customer.GetChild(i).transform.gameObject);// removing the information when gets matched
								isItemSelected = false;
								// When an item is still selected, each fresca resets its own
								// manager with its slot index 0 to 3. The selected object is then
								// shown again with its sprite enabled, rather than hidden as in
								// the food groups.
								if (itemSelected != null)
								{
									switch (customerOrderId)
									{
										case (int)TapasTypes.ACucFresca:
											cucumberFrescaManager.ResetAfterRightDelivery(0);
											break;
										case (int)TapasTypes.APFFresca:
											pineappleFrescaManager.ResetAfterRightDelivery(1);
											break;
										case (int)TapasTypes.ATamarindFresca:
											tamarindFrescaManager.ResetAfterRightDelivery(2);
											break;
										case (int)TapasTypes.AWateMelonFresca:
											watermelonFrescaManager.ResetAfterRightDelivery(3);
											break;
									}
									itemSelected.SetActive(true);
									itemSelected.GetComponent<SpriteRenderer>().enabled = true;
									itemSelected = null;
								}
								if (selectedObject != null)
								{
									selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
									Destroy(selectedObject); // removing the dragable object
									scaleX = 0;
									scaleY = 0;
									doScale = true;
									selectedObject = null;
								}
								matched = true;
							}
							// Reached whether or not the fresca matched; a mismatch leaves the
							// bubble and the order untouched.
							break;
						// The Serve quest event and the special_item_sold analytics event fire as
						// soon as the item is Tres Leches, before the special-item state is
						// checked.
						case (int)TapasTypes.ATresLeches: //Special Item
							if (item.GetComponent<ProductDetails>().ID == (int)TapasTypes.ATresLeches)
							{
								bool isBooster = false;

								if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > 0.5f)
								{
									isBooster = true;
								}

								DailyQuestManager.OnEventForQuest<ProductDetails, e_Quest_Type>(new ProductDetails(){ID = 272}, e_Quest_Type.Serve, isBooster); //Tres Leches is 272
								
								AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.special_item_sold);
								MoveCustomer cust = customer.GetComponent<MoveCustomer>();
								// Credit happens only while the special item is marked ordered and
								// not timed out. It is then flagged served on the item and in both
								// records, keyed by MoveCustomer.customerID.
								if (cust.customerOrderedSpecialItem != null && cust.customerOrderedSpecialItem[0].IsOrdered == true && cust.customerOrderedSpecialItem[0].IsTimeOver == false)
								{
									cust.customerOrderedSpecialItem[0].IsServed = true;
									CustomerHandler.instance.customerDetails[cust.customerID].IsServedSpecialItem = true;
									CustomerHandler.instance.customerDetailsForTotal[cust.customerID].IsServedSpecialItem = true;

									int customerID = customer.GetComponent<CustomerID>().ID;

									earnedCoins = item.GetComponent<ProductDetails>().price;
									xP = item.GetComponent<ProductDetails>().XP;
									CustomerHandler.instance.customerDetails[customerID].BillAmount += earnedCoins;
									CustomerHandler.instance.customerDetailsForTotal[customerID].BillAmount += earnedCoins;
									CustomerHandler.instance.customerDetails[customerID].XP += xP;
									CustomerHandler.instance.customerDetailsForTotal[customerID].XP += xP;

									// tip is never set in this branch, so TipsCollect reports 0
									// and CoinsCollect reports only the cake price.
									DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(tip, e_Quest_Activity_Type.TipsCollect);
									DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(earnedCoins + tip, e_Quest_Activity_Type.CoinsCollect);
									wrongDelivery = false;
									SoundManager.instance.PlaySFX(SoundState.SFX_SELECT_APPETIZER);
									cust.DestroySpecialItem();
									#region Generating Analytics Event
									// NumberOfItemOrdered is not changed in this branch, so
									// totalItemsServed reflects only the regular items served so
									// far.
									Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered;

									Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered - CustomerHandler.instance.customerDetails[customerID].NumberOfItemOrdered;

									Global.orderedItemsList = CustomerHandler.instance.customerDetails[customerID].ItemName;
									Global.itemServed = "tresLechesCake";
									#endregion
								}

								// The drag source is restored and the selection is cleared even
								// when the special-item condition above failed. In that case
								// nothing is credited.
								item.gameObject.SetActive(true);//Activaring dragable object
								ResetCustomerOrderScale();
								for (int childIndex = 0; childIndex < item.childCount; childIndex++)
								{
									Destroy(item.GetChild(childIndex).gameObject);//Destroying all child objects as child objects might be generated by dragging
								}
								isItemSelected = false;
								// SpecialItem2 on the selected object's parent is reset, and the
								// selected object is hidden with its sprite re-enabled.
								if (itemSelected != null)
								{
									itemSelected.SetActive(false);
									itemSelected.transform.parent.GetComponent<SpecialItem2>().ResetAfterRightDelivery();
									itemSelected.GetComponent<SpriteRenderer>().enabled = true;
									itemSelected = null;
								}
								if (selectedObject != null)
								{
									selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
									Destroy(selectedObject); // removing the dragable object
									scaleX = 0;
									scaleY = 0;
									doScale = true;
									selectedObject = null;
								}
								// matched is set for any Tres Leches drop onto a Tres Leches
								// bubble, whether or not the cake was credited.
								matched = true;
							}
							break;
					}
				}
			}
		}

		// After a match, every scaleCustomers entry gets its original X and Y scale back with Z
		// forced to 1. customerScaledObj is cleared and the order bubbles are rescaled.
		if (matched)
		{
			for (int i = 0; i < scaleCustomers.Length; i++)
			{
				scaleCustomers[i].customerobj.localScale = new Vector3(scaleCustomers[i].originalScaleX, scaleCustomers[i].originalScaleY, 1);
				customerScaledObj = null;
			}
			ResetCustomerOrderScale();
		}

		
	}
}
