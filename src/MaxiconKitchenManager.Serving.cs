/*
 * Matches an item the player drops on a customer against that customer's open orders and, on a
 * match, settles the bill, the order list, the waiting time, the statistics counters and the scene
 * objects. CheckProduct walks the customer's order children and splits on the component the
 * dropped item carries: a ProductManager item is checked by productID, while a ProductDetails item
 * goes through one of three cases for order IDs 63, 64 and 65. Each path writes to two parallel
 * CustomerHandler lists: customerDetails, whose order count and waiting time shrink as items are
 * served, and customerDetailsForTotal, which keeps the full order count and waiting time. It then
 * resets the selection fields this class shares across its other parts (isItemSelected,
 * itemSelected, selectedObject, scaleX, scaleY, doScale) and sets matched, which triggers the
 * customer scale reset at the end.
 */
using System;
using Facebook.Unity;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Linq;
using DG.Tweening.Plugins;
using DG.Tweening;

public partial class MaxiconKitchenManager : MonoBehaviour
{
	/// <summary>
	/// customer is the customer's transform, whose children past
	/// CustomerHandler.customerDefaultChildCount are order entries carrying ProductDetails, and
	/// item is the dropped object. Nothing is returned: results land in the CustomerHandler
	/// records, the static counters on Global and CustomQuestManager, and the matched field.
	/// </summary>
	private void CheckProduct(Transform customer, Transform item)
	{
		// With no children beyond the default count the customer has no open order entries, so the
		// loop is skipped and only the final matched check runs.
		if (customer.childCount > CustomerHandler.customerDefaultChildCount)
		{
			// Walks order children from the last index down to customerDefaultChildCount; with a
			// default count of 3 and 5 children, indices 4 and then 3 are checked. The loop does
			// not stop on a match, so every order child is compared against the same item.
			// Object.Destroy takes effect only at the end of the frame, so destroying an order
			// child below does not shift the indices still to be visited.
			for (int lenghtChildren = customer.childCount - 1; lenghtChildren > CustomerHandler.customerDefaultChildCount - 1; lenghtChildren--)
			{
				// The order child's ID decides which path can match. tipAmount, earningXp and
				// productPrice start from zero again for each child, so nothing carries over
				// between children.
				int ProductId = customer.GetChild(lenghtChildren).GetComponent<ProductDetails>().ID;
				int tipAmount = 0;
				int earningXp = 0;
				int productPrice = 0;

				// Check for product
				if (item.GetComponent<ProductManager>())
				{
					// A ProductManager item matches only when its productID equals this order
					// child's ID; on a mismatch nothing in this block runs for that child.
					if (item.GetComponent<ProductManager>().productID == ProductId)
					{
						// insideRedColor becomes true only when the waiting bar's vertical scale
						// is above 0.5, and it is passed to the daily quest serve event.
						bool insideRedColor = false;
						if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > 0.5f)
						{
							insideRedColor = true;
						}
						// Reported before any billing, so the serve quest event fires for every
						// match on this path, whatever happens afterwards.
						DailyQuestManager.OnEventForQuest(item.GetComponent<ProductManager>(), e_Quest_Type.Serve, insideRedColor);

						// For order IDs 39 through 62 the PlateDetails on the item's parent is
						// reset as soon as the match is known, so the item must sit under a plate
						// for these IDs; other IDs skip this call.
						switch (ProductId)
						{
							// Quesadilla part
							case 39:
							case 40:
							case 41:
							case 42:
							case 43:
							case 44:
							case 45:
							case 46:
							case 47:
							case 48:
							case 49:
							case 50:
							case 51:
							case 52:
							case 53:
							case 54:
							case 55:
							case 56:
							case 57:
							case 58:
							case 59:
							case 60:
							case 61:
							case 62:
								item.parent.GetComponent<PlateDetails>().ResetPlate();
								break;
						}
						// Timed serve counters: IDs 39 to 46 feed both quesadilla counters, IDs 55
						// to 62 feed the chimichanga counter, and 47 to 54 feed neither.
						switch (ProductId)
						{
							// Quesadilla part
							case 39:
							case 40:
							case 41:
							case 42:
							case 43:
							case 44:
							case 45:
							case 46:

								// Only the serve that finds the counter at zero schedules the
								// delayed check, so later serves inside the 4-second window add to
								// the same count instead of starting new timers. Three serves one
								// second apart, for example, schedule one call and raise the
								// counter to 3.
								if (Global.noOfQuesadillaServedIn4Seconds == 0)
								{
									Invoke("CheckNoOfQuesadillServedIn4Seconds", 4.0f);
								}
								// The 10-second window is tracked by its own counter and its own
								// delayed check, independent of the 4-second one.
								if (Global.noOfQuesadillaServedIn10Seconds == 0)
								{
									Invoke("CheckNoOfQuesadillServedIn10Seconds", 10.0f);
								}

								// Both counters rise on every serve of these IDs, including the
								// serve that scheduled the checks.
								Global.noOfQuesadillaServedIn4Seconds += 1;
								Global.noOfQuesadillaServedIn10Seconds += 1;
								break;

							case 55:
							case 56:
							case 57:
							case 58:
							case 59:
							case 60:
							case 61:
							case 62:
								// The same scheduling pattern as the quesadilla counters, with a
								// 6-second window.
								if (Global.noOfChimichangaServedIn6Seconds == 0)
								{
									Invoke("CheckNoOfChimichangaServedIn6Seconds", 6.0f);
								}
								Global.noOfChimichangaServedIn6Seconds += 1;
								break;


						}

						// Counted for every match on this path, whatever the product ID.
						Global.NoOfMainDishesServedInTexMex += 1;
						// curCusId indexes both CustomerHandler lists, so the customer's
						// CustomerID must be a valid index into each of them.
						int curCusId = customer.GetComponent<CustomerID>().ID;

						// Price and XP are added to both lists, so the running and the total
						// records carry the same bill and XP.
						productPrice = item.GetComponent<ProductManager>().productPrice;

						earningXp = item.GetComponent<ProductManager>().XP;
						CustomerHandler.instance.customerDetails[curCusId].BillAmount += productPrice;
						CustomerHandler.instance.customerDetails[curCusId].XP += earningXp;
						CustomerHandler.instance.customerDetailsForTotal[curCusId].BillAmount += productPrice;
						CustomerHandler.instance.customerDetailsForTotal[curCusId].XP += earningXp;

						SoundManager.instance.PlaySFX(SoundState.SFX_FOOD_DELIVERY);

						// For item served items picking from list 
						int orderArrayLength = CustomerHandler.instance.customerDetails[curCusId].NumberOfItemOrdered;

						// NumberOfItemOrdered in customerDetails is the count still outstanding.
						// When it is already zero it is left unchanged and the completion block
						// below still runs.
						if (orderArrayLength > 0)
						{
							// Removes only the first ItemID entry equal to the served ID, so an
							// order that holds the same product twice keeps the second entry.
							for (int q = 0; q < orderArrayLength; q++)
							{
								if (CustomerHandler.instance.customerDetails[curCusId].ItemID[q] == ProductId)
								{
									CustomerHandler.instance.customerDetails[curCusId].ItemID.RemoveAt(q);
									break;
								}
							}

							// After the decrement orderArrayLength is the number of items still
							// owed; for example, 3 ordered with one served leaves 2.
							orderArrayLength--;

							// For extra items increase waiting time
							if (orderArrayLength != 0)
							{
								// While items remain, the customer gains
								// increaseWaitingTime[remaining], so that array needs an entry for
								// every possible remaining count. With 2 left the waiting time
								// grows by increaseWaitingTime[2], and MoveCustomer.increaseBy is
								// set to that amount multiplied by its decreamentAmount.
								CustomerHandler.instance.customerDetails[curCusId].WaitingTime += increaseWaitingTime[orderArrayLength];
								customer.GetComponent<MoveCustomer>().increaseBy = (increaseWaitingTime[orderArrayLength] * customer.GetComponent<MoveCustomer>().decreamentAmount);
								// The bonus is capped at the full waiting time kept in
								// customerDetailsForTotal: with a total of 20, a remaining 18 plus
								// a bonus of 5 becomes 20, not 23.
								if (CustomerHandler.instance.customerDetails[curCusId].WaitingTime > CustomerHandler.instance.customerDetailsForTotal[curCusId].WaitingTime)
								{
									CustomerHandler.instance.customerDetails[curCusId].WaitingTime = CustomerHandler.instance.customerDetailsForTotal[curCusId].WaitingTime;
								}
							}

							// Writes the reduced outstanding count back to the running record.
							CustomerHandler.instance.customerDetails[curCusId].NumberOfItemOrdered = orderArrayLength;
						}

						// Zero outstanding means the whole order is served; from here the customer
						// is counted, tipped and, unless a special item is pending, sent away.
						if (orderArrayLength == 0)
						{
							Global.totalNoOfCustomersServed += 1;
							Global.NoOfCustomersServedInTexMex += 1;
							// Quest counters move only when the player is quest-eligible, online,
							// has a levelCompletedForQuest value of at least 6 in PlayerPrefs and
							// has finished quest onboarding.
							if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >=6 && Global.IsQuestActivatedOnBoardingDone)
							{
								CustomQuestManager.totalCustServed += 1;
								// The InLoc counters need the quest's current location, picked by
								// specificQuestLocationIndex, to equal the current cityID.
								if (CustomQuestManager.specificQuestLocation[(Global.specificQuestLocationIndex)] == Global.cityID)
								{
									CustomQuestManager.totalCustServedInLoc += 1;
								}
								// The total record is read here because the running count is
								// already zero; the multi-item quest counts orders that started
								// with 2 or more items. Its location counter compares against the
								// fixed value 2 instead of cityID.
								if (CustomerHandler.instance.customerDetailsForTotal[curCusId].NumberOfItemOrdered >= 2)
								{
									if (CustomQuestManager.specificQuestLocation[(Global.specificQuestLocationIndex)] == 2)
									{
										CustomQuestManager.served2orMoreOrderInLoc += 1;
									}
									CustomQuestManager.served2orMoreOrder += 1;

								}
							}
							// The serving achievements are checked after the served totals above
							// have been incremented.
							GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serveACustomers);
							GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve700Customers);
							GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve1500Customers);
							// After serving customer tip
							if (CustomerHandler.instance.customerDetailsForTotal[curCusId].WaitingTime / 2 < CustomerHandler.instance.customerDetails[curCusId].WaitingTime)
							{
								// The tip is a flat 4 when more than half of the full waiting time
								// is left: with a total of 20, 12 remaining earns it and 8
								// remaining does not.
								tipAmount = 4;

								// Once the number of tipping customers in this level reaches the
								// size of customerDetails, the every-customer tip flag is set and
								// missions are checked again.
								Global.noOfCustomersGaveTipInALevel += 1;
								if (Global.noOfCustomersGaveTipInALevel >= CustomerHandler.instance.customerDetails.Count)
                                {
									Global.isCollectTipFromEveryCustomerInMexican = true;
									MissionSystemManager.instance.CheckMissions();
                                }
							}
							// Both records are marked served and get the same tip, which stays
							// zero when the customer waited past half the time.
							CustomerHandler.instance.customerDetails[curCusId].IsServed = true;
							CustomerHandler.instance.customerDetailsForTotal[curCusId].IsServed = true;
							CustomerHandler.instance.customerDetails[curCusId].TipAmount = tipAmount;
							CustomerHandler.instance.customerDetailsForTotal[curCusId].TipAmount = tipAmount;
							// tipAmount is added to several level and lifetime totals below; with
							// no tip each of them simply gains zero.
							Global.tipEarnedInCurrentLevel = Global.tipEarnedInCurrentLevel + tipAmount;
							Global.noOfCustomersServedInCurrentLevel += 1;
							// Time spent waiting is the total minus the remaining time, and 3
							// seconds or less counts as a quick serve. This quest gate does not
							// include the onboarding flag.
							if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && (CustomerHandler.instance.customerDetailsForTotal[curCusId].WaitingTime - CustomerHandler.instance.customerDetails[curCusId].WaitingTime) <= 3.0f)
							{
								if (CustomQuestManager.specificQuestLocation[(Global.specificQuestLocationIndex)] == 2)
								{
									CustomQuestManager.servedWithin3SecInLoc += 1;
								}
								CustomQuestManager.servedWithin3Sec += 1;
							}
							Global.totalTipsEarned += tipAmount;
							// Tip-giver counters move only when a tip was actually earned.
							if (tipAmount > 0)
							{
								if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
								{
									CustomQuestManager.noOfCustGaveTips += 1;
									if (CustomQuestManager.specificQuestLocation[(Global.specificQuestLocationIndex)] == Global.cityID)
									{
										CustomQuestManager.noOfCustGaveTipsInLoc += 1;
									}
								}

								Global.noOfCustomerWhoPayedTipInALevel += 1;
							}
							Global.totalTipRecievedInALevel += tipAmount;
							// Only this path adds productPrice to the pasta coin total.
							Global.totalNoOfCoinsEarnedFromServingPasta += productPrice;
							GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn1000CoinsInTips);
							GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn3000CoinsInTips);
							GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Earn20000Coins);
							// The coins event reports price plus tip; a price of 10 with the tip
							// reports 14.
							DailyQuestManager.OnEventForQuest(tipAmount, e_Quest_Activity_Type.TipsCollect, false);
							DailyQuestManager.OnEventForQuest(productPrice + tipAmount, e_Quest_Activity_Type.CoinsCollect, false);

							// For animations
							MoveCustomer moveCust = customer.GetComponent<MoveCustomer>();
							// When GameManager's RandomBoolean returns true the customer speaks:
							// voice 4 when the animator's base layer is in the Normal or
							// NoExpression state, otherwise voice 5, so customerVoices needs at
							// least six entries.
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
							// Customers whose base layer is in the Angry or Furious state when the
							// order completes count toward the angry-customer quests; this gate
							// also leaves out the onboarding flag.
							if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6)
							{
								if (moveCust.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Angry") || moveCust.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Furious"))
								{
									if (CustomQuestManager.specificQuestLocation[(Global.specificQuestLocationIndex)] == 2)
									{
										CustomQuestManager.totalNoOfAngryCustServedInLoc += 1;
									}
									CustomQuestManager.totalNoOfAngryCustServed += 1;
								}
							}
							// wrongDelivery is cleared once an order is completed.
							wrongDelivery = false;
							// A customer with a special item list is not sent away here: only its
							// first entry is looked at, and that item is spawned when it has not
							// been ordered yet.
							if (moveCust.customerOrderedSpecialItem != null)
							{
								SpecialItemDetail curSpecialItem = moveCust.customerOrderedSpecialItem[0];
								// This condition holds unless the special item is both timed out
								// and served.
								if (!curSpecialItem.IsTimeOver || !curSpecialItem.IsServed)
								{
									if (!curSpecialItem.IsOrdered)
									{
										// Only ItemId 65 has a spawn action; any other special
										// item ID does nothing here.
										switch (curSpecialItem.ItemId)
										{
											case 65:
												moveCust.Instantiatechurros();
												break;
										}
									}
								}

                                // Customers wearing glasses are counted on both the stay and the
                                // leave paths.
                                if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
                                {
									Global.noOfCustomerServedWearingGlasses++;
                                }
                            }
							else
							{
								// Random.Range with integer arguments excludes the upper bound, so
								// randomIndex is 0 or 1 and customerGoingTarget needs at least two
								// entries.
								int randomIndex = UnityEngine.Random.Range(0, 2);
								moveCust.isGoing = true;

								// The same one-timer-per-window pattern, with a 3-second window
								// for served customers.
								if (Global.noOfCustomerServedIn3Seconds == 0)
								{
									Invoke("CheckNoOfCustomerServedIn3Secs", 3.0f);
								}
								Global.noOfCustomerServedIn3Seconds += 1;

								if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
								{
									Global.noOfCustomerServedWearingGlasses++;
								}
								// Every sprite in this customer's sprite handler returns to the
								// default sorting layer stored for its customerNumber.
								for (int y = 0; y < GameManager.instance.customerSpriteHandler[moveCust.customerNumber].sprites.Length; y++)
								{
									GameManager.instance.customerSpriteHandler[moveCust.customerNumber].sprites[y].sortingLayerName = Global.defaultCharacterLayer[moveCust.customerNumber];
								}

								// Setting target together with isGoing above starts the customer's
								// exit toward the chosen point.
								moveCust.target = moveCust.customerGoingTarget[randomIndex];
                            }

							// CheckAllCoinsCollected runs only after the served flags and tip have
							// been recorded for this customer.
							CheckAllCoinsCollected();

							// delayInDelivery is total minus remaining waiting time; a total of 20
							// with 12 left gives 8.
							Global.delayInDelivery = CustomerHandler.instance.customerDetailsForTotal[curCusId].WaitingTime - CustomerHandler.instance.customerDetails[curCusId].WaitingTime;
							Global.tipAmount = tipAmount;



						}

						// These summary values are written after every match, completed or not;
						// totalItemsServed is ordered minus still owed, so 3 ordered with 1 owed
						// gives 2.
						Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal[curCusId].NumberOfItemOrdered;
						Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal[curCusId].NumberOfItemOrdered - CustomerHandler.instance.customerDetails[curCusId].NumberOfItemOrdered;
						Global.orderedItemsList = CustomerHandler.instance.customerDetails[curCusId].ItemName;

						// Resetting prodcut to default
						item.gameObject.SetActive(true);

						// Reseting order scale
						ResetCustomerOrderScale();

						// Hide order items, because order is serverd
						for (int childLenght = 0; childLenght < item.childCount; childLenght++)
						{
							// On this path the item's children are only hidden, not destroyed, and
							// the item itself is set active again so it can be used again.
							item.GetChild(childLenght).gameObject.SetActive(false);
						}

						// Destroying Customer order as it is served
						UnityEngine.Object.Destroy(customer.GetChild(lenghtChildren).transform.gameObject);

						// Reseting item to default position
						isItemSelected = false;

						// The dragged copy gets its stored scale back before it is destroyed;
						// scaleX, scaleY and doScale are then reset together so the next selection
						// starts from the same state.
						if (selectedObject != null)
						{
							selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
							UnityEngine.Object.Destroy(selectedObject);
							scaleX = 0;
							scaleY = 0;
							doScale = true;
							selectedObject = null;
						}

						// matched drives the customer scale reset at the end of the method.
						matched = true;

						// ProductManager.Reset runs last, after productID, productPrice and XP
						// have already been read from it.
						item.GetComponent<ProductManager>().Reset();
					}
				} /* **** Bevrages, corns and potato wedges check ***** */
				else if (item.GetComponent<ProductDetails>())
				{
					// Items carrying only ProductDetails are matched first by the order child's ID
					// and then by the item's own ID, so each case needs both to agree.
					switch (ProductId)
					{
						case 63:
							if (item.GetComponent<ProductDetails>().ID == 63)
							{
								// Same waiting-bar flag as on the dish path, reported before any
								// billing.
								bool insideRedColor = false;
								if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > 0.5f)
								{
									insideRedColor = true;
								}
								DailyQuestManager.OnEventForQuest(item.GetComponent<ProductDetails>(), e_Quest_Type.Serve, insideRedColor);
								int curCustomerId = customer.GetComponent<CustomerID>().ID;

								/* ********* For bill ************* */
								productPrice = item.GetComponent<ProductDetails>().price;
								// Price and XP come from ProductDetails here and are added to both
								// records, as on the dish path.
								earningXp = item.GetComponent<ProductDetails>().XP;
								CustomerHandler.instance.customerDetails[curCustomerId].BillAmount += productPrice;
								CustomerHandler.instance.customerDetailsForTotal[curCustomerId].BillAmount += productPrice;

								/* ********* For xp *********** */
								CustomerHandler.instance.customerDetails[curCustomerId].XP += earningXp;
								CustomerHandler.instance.customerDetailsForTotal[curCustomerId].XP += earningXp;

								// The drink totals rise with every ID-63 match; the quest drink
								// counters use the full quest gate including onboarding.
								Global.totalNoOfDrinksServed += 1;
								if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
								{
									CustomQuestManager.totalDrinksServed += 1;
									if (CustomQuestManager.specificQuestLocation[(Global.specificQuestLocationIndex)] == Global.cityID)
									{
										CustomQuestManager.totalDrinksServedInLoc += 1;
									}
								}

								// A 7-second smoothie window with the same one-timer scheduling as
								// the other timed counters.
								if (Global.noOfSmoothiesServedIn7Seconds == 0)
								{
									Invoke("CheckNoOfSmoothiesServedIn7Seconds", 7.0f);
								}
								Global.noOfSmoothiesServedIn7Seconds += 1;
								SoundManager.instance.PlaySFX(SoundState.SFX_MAIN_BEVERAGE_DELIVERY);
								// Same removal, waiting bonus and cap as the dish path, with the
								// served ID fixed at 63.
								int orderArrayLength = CustomerHandler.instance.customerDetails[curCustomerId].NumberOfItemOrdered;

								if (orderArrayLength > 0)
								{
									// For Item serverd removing it from list 
									for (int q = 0; q < orderArrayLength; q++)
									{
										if (CustomerHandler.instance.customerDetails[curCustomerId].ItemID[q] == 63)
										{
											CustomerHandler.instance.customerDetails[curCustomerId].ItemID.RemoveAt(q);
											break;
										}
									}

									orderArrayLength--;

									// For extra items increase waiting time
									if (orderArrayLength != 0)
									{
										CustomerHandler.instance.customerDetails[curCustomerId].WaitingTime += increaseWaitingTime[orderArrayLength];
										customer.GetComponent<MoveCustomer>().increaseBy = (increaseWaitingTime[orderArrayLength] * customer.GetComponent<MoveCustomer>().decreamentAmount);
										if (CustomerHandler.instance.customerDetails[curCustomerId].WaitingTime > CustomerHandler.instance.customerDetailsForTotal[curCustomerId].WaitingTime)
										{
											CustomerHandler.instance.customerDetails[curCustomerId].WaitingTime = CustomerHandler.instance.customerDetailsForTotal[curCustomerId].WaitingTime;
										}
									}

									CustomerHandler.instance.customerDetails[curCustomerId].NumberOfItemOrdered = orderArrayLength;

								}
								// This completion block follows the dish path, except that the
								// pasta coin total is not touched and the quick-serve check also
								// needs onboarding.
								if (orderArrayLength == 0)
								{
									Global.totalNoOfCustomersServed += 1;
									Global.NoOfCustomersServedInTexMex += 1;
									if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
									{
										CustomQuestManager.totalCustServed += 1;
										if (CustomQuestManager.specificQuestLocation[(Global.specificQuestLocationIndex)] == Global.cityID)
										{
											CustomQuestManager.totalCustServedInLoc += 1;
										}
										if (CustomerHandler.instance.customerDetailsForTotal[curCustomerId].NumberOfItemOrdered >= 2)
										{
											if (CustomQuestManager.specificQuestLocation[(Global.specificQuestLocationIndex)] == 2)
											{
												CustomQuestManager.served2orMoreOrderInLoc += 1;
											}
											CustomQuestManager.served2orMoreOrder += 1;

										}
									}
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serveACustomers);
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve700Customers);
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve1500Customers);
									// After serving customer tip
									if (CustomerHandler.instance.customerDetailsForTotal[curCustomerId].WaitingTime / 2 < CustomerHandler.instance.customerDetails[curCustomerId].WaitingTime)
									{
										// The same tip rule: a flat 4 when more than half of the
										// full waiting time is left.
										tipAmount = 4;

										Global.noOfCustomersGaveTipInALevel += 1;
										if (Global.noOfCustomersGaveTipInALevel >= CustomerHandler.instance.customerDetails.Count)
                                        {
											Global.isCollectTipFromEveryCustomerInMexican = true;
											MissionSystemManager.instance.CheckMissions();
                                        }
									}

									// For bill
									CustomerHandler.instance.customerDetails[curCustomerId].IsServed = true;
									CustomerHandler.instance.customerDetailsForTotal[curCustomerId].IsServed = true;

									/* ********* For Tip ************* */
									CustomerHandler.instance.customerDetails[curCustomerId].TipAmount = tipAmount;

									// The quick-serve quest counts 3 seconds or less of waiting,
									// computed as the total minus the remaining waiting time.
									if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
									{
										if ((CustomerHandler.instance.customerDetailsForTotal[curCustomerId].WaitingTime - CustomerHandler.instance.customerDetails[curCustomerId].WaitingTime) <= 3.0f)
										{
											if (CustomQuestManager.specificQuestLocation[(Global.specificQuestLocationIndex)] == 2)
											{
												CustomQuestManager.servedWithin3SecInLoc += 1;
											}
											CustomQuestManager.servedWithin3Sec += 1;
										}
									}

									// The total record's tip is written after the quick-serve
									// check; both records still end up with the same value.
									CustomerHandler.instance.customerDetailsForTotal[curCustomerId].TipAmount = tipAmount;

									Global.tipEarnedInCurrentLevel = Global.tipEarnedInCurrentLevel + tipAmount;
									Global.noOfCustomersServedInCurrentLevel += 1;

									Global.totalTipsEarned += tipAmount;
									if (tipAmount > 0)
									{
										if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
										{
											CustomQuestManager.noOfCustGaveTips += 1;
											if (CustomQuestManager.specificQuestLocation[(Global.specificQuestLocationIndex)] == Global.cityID)
											{
												CustomQuestManager.noOfCustGaveTipsInLoc += 1;
											}
										}

										Global.noOfCustomerWhoPayedTipInALevel += 1;
									}
									Global.totalTipRecievedInALevel += tipAmount;
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn1000CoinsInTips);
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn3000CoinsInTips);
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Earn20000Coins);
									DailyQuestManager.OnEventForQuest(tipAmount, e_Quest_Activity_Type.TipsCollect, false);
									// Coins reported are price plus tip, the same as on the dish
									// path.
									DailyQuestManager.OnEventForQuest(productPrice + tipAmount, e_Quest_Activity_Type.CoinsCollect, false);


									// For animations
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
									if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
									{
										if (moveCust.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Angry") || moveCust.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Furious"))
										{
											if (CustomQuestManager.specificQuestLocation[(Global.specificQuestLocationIndex)] == 2)
											{
												CustomQuestManager.totalNoOfAngryCustServedInLoc += 1;
											}
											CustomQuestManager.totalNoOfAngryCustServed += 1;
										}
									}
									// wrongDelivery is cleared once an order is completed.
									wrongDelivery = false;
									// Deliver Special Items
									if (moveCust.customerOrderedSpecialItem != null)
									{
										SpecialItemDetail curSpecialItem = moveCust.customerOrderedSpecialItem[0];

										if (!curSpecialItem.IsTimeOver || !curSpecialItem.IsServed)
										{
											if (!curSpecialItem.IsOrdered)
											{
												switch (curSpecialItem.ItemId)
												{
													case 65:
														moveCust.Instantiatechurros();
														break;
												}
											}
										}
										if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
										{
											Global.noOfCustomerServedWearingGlasses++;
										}
									}
									else
									{
										// randomIndex is 0 or 1 and selects one of the two exit
										// targets.
										int randomIndex = UnityEngine.Random.Range(0, 2);
										moveCust.isGoing = true;
										if (Global.noOfCustomerServedIn3Seconds == 0)
										{
											Invoke("CheckNoOfCustomerServedIn3Secs", 3.0f);
										}
										Global.noOfCustomerServedIn3Seconds += 1;

										if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
										{
											Global.noOfCustomerServedWearingGlasses++;
										}
										for (int y = 0; y < GameManager.instance.customerSpriteHandler[moveCust.customerNumber].sprites.Length; y++)
										{
											GameManager.instance.customerSpriteHandler[moveCust.customerNumber].sprites[y].sortingLayerName = Global.defaultCharacterLayer[moveCust.customerNumber];
										}

										moveCust.target = moveCust.customerGoingTarget[randomIndex];
									}

									// The all-coins check runs after this customer's served flags
									// and tip are stored.
									CheckAllCoinsCollected();

									Global.delayInDelivery = CustomerHandler.instance.customerDetailsForTotal[curCustomerId].WaitingTime - CustomerHandler.instance.customerDetails[curCustomerId].WaitingTime;
									Global.tipAmount = tipAmount;

								}

								Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal[curCustomerId].NumberOfItemOrdered;
								Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal[curCustomerId].NumberOfItemOrdered - CustomerHandler.instance.customerDetails[curCustomerId].NumberOfItemOrdered;
								Global.orderedItemsList = CustomerHandler.instance.customerDetails[curCustomerId].ItemName;
								// itemServed names this serve next to the summary values written
								// just above.
								Global.itemServed = "strawberry_smoothie";

								// Resetting prodcut to default
								item.gameObject.SetActive(true);

								// Reseting order scale
								ResetCustomerOrderScale();

								// Destroy order items, because order is serverd
								for (int childLenght = 0; childLenght < item.childCount; childLenght++)
								{
									// Here the item's children are destroyed rather than hidden.
									UnityEngine.Object.Destroy(item.GetChild(childLenght).gameObject);
								}

								// Destroying Customer order as it is served
								UnityEngine.Object.Destroy(customer.GetChild(lenghtChildren).transform.gameObject);

								// Reseting item to default position
								isItemSelected = false;

								// The beverage object is handed back: the BeverageManager two
								// levels up resets with this dispenser's ID, and the object is
								// shown again before the reference is cleared.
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
									UnityEngine.Object.Destroy(selectedObject);
									scaleX = 0;
									scaleY = 0;
									doScale = true;
									selectedObject = null;
								}
								// matched triggers the customer scale reset at the end of the
								// method.
								matched = true;
							}
							break;
						case 64:
							// The ID-64 case follows the same flow as ID 63, with its own counter,
							// sound and reset target.
							if (item.GetComponent<ProductDetails>().ID == 64)
							{
								bool insideRedColor = false;
								if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > 0.5f)
								{
									insideRedColor = true;
								}
								DailyQuestManager.OnEventForQuest(item.GetComponent<ProductDetails>(), e_Quest_Type.Serve, insideRedColor);
								int curCustomerId = customer.GetComponent<CustomerID>().ID;

								/* ********* For bill ************* */
								productPrice = item.GetComponent<ProductDetails>().price;
								earningXp = item.GetComponent<ProductDetails>().XP;
								CustomerHandler.instance.customerDetails[curCustomerId].BillAmount += productPrice;
								CustomerHandler.instance.customerDetailsForTotal[curCustomerId].BillAmount += productPrice;

								/* ********* For xp *********** */
								CustomerHandler.instance.customerDetails[curCustomerId].XP += earningXp;
								CustomerHandler.instance.customerDetailsForTotal[curCustomerId].XP += earningXp;

								// Only the general corn counter moves; this case has no quest
								// counter for the dish itself.
								Global.NoOfCornDishesServed += 1;
								SoundManager.instance.PlaySFX(SoundState.SFX_SELECT_APPETIZER);
								// Same removal, waiting bonus and cap, with the served ID fixed at
								// 64.
								int orderArrayLength = CustomerHandler.instance.customerDetails[curCustomerId].NumberOfItemOrdered;

								if (orderArrayLength > 0)
								{
									// For Item serverd removing it from list 
									for (int q = 0; q < orderArrayLength; q++)
									{
										if (CustomerHandler.instance.customerDetails[curCustomerId].ItemID[q] == 64)
										{
											CustomerHandler.instance.customerDetails[curCustomerId].ItemID.RemoveAt(q);
											break;
										}
									}

									orderArrayLength--;

									// For extra items increase waiting time
									if (orderArrayLength != 0)
									{
										CustomerHandler.instance.customerDetails[curCustomerId].WaitingTime += increaseWaitingTime[orderArrayLength];
										customer.GetComponent<MoveCustomer>().increaseBy = (increaseWaitingTime[orderArrayLength] * customer.GetComponent<MoveCustomer>().decreamentAmount);
										if (CustomerHandler.instance.customerDetails[curCustomerId].WaitingTime > CustomerHandler.instance.customerDetailsForTotal[curCustomerId].WaitingTime)
										{
											CustomerHandler.instance.customerDetails[curCustomerId].WaitingTime = CustomerHandler.instance.customerDetailsForTotal[curCustomerId].WaitingTime;
										}
									}

									CustomerHandler.instance.customerDetails[curCustomerId].NumberOfItemOrdered = orderArrayLength;

								}
								// Completion mirrors the ID-63 case but has no quick-serve quest
								// check.
								if (orderArrayLength == 0)
								{
									Global.totalNoOfCustomersServed += 1;
									Global.NoOfCustomersServedInTexMex += 1;
									if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
									{
										CustomQuestManager.totalCustServed += 1;
										if (CustomQuestManager.specificQuestLocation[(Global.specificQuestLocationIndex)] == Global.cityID)
										{
											CustomQuestManager.totalCustServedInLoc += 1;
										}
										if (CustomerHandler.instance.customerDetailsForTotal[curCustomerId].NumberOfItemOrdered >= 2)
										{
											if (CustomQuestManager.specificQuestLocation[(Global.specificQuestLocationIndex)] == 2)
											{
												CustomQuestManager.served2orMoreOrderInLoc += 1;
											}
											CustomQuestManager.served2orMoreOrder += 1;

										}
									}
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serveACustomers);
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve700Customers);
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve1500Customers);
									// After serving customer tip
									if (CustomerHandler.instance.customerDetailsForTotal[curCustomerId].WaitingTime / 2 < CustomerHandler.instance.customerDetails[curCustomerId].WaitingTime)
									{
										// The same flat tip of 4 when more than half the waiting
										// time remains.
										tipAmount = 4;

										Global.noOfCustomersGaveTipInALevel += 1;
										if (Global.noOfCustomersGaveTipInALevel >= CustomerHandler.instance.customerDetails.Count)
                                        {
											Global.isCollectTipFromEveryCustomerInMexican = true;
											MissionSystemManager.instance.CheckMissions();
                                        }
									}

									// For bill
									CustomerHandler.instance.customerDetails[curCustomerId].IsServed = true;
									CustomerHandler.instance.customerDetailsForTotal[curCustomerId].IsServed = true;

									/* ********* For Tip ************* */
									CustomerHandler.instance.customerDetails[curCustomerId].TipAmount = tipAmount;
									CustomerHandler.instance.customerDetailsForTotal[curCustomerId].TipAmount = tipAmount;
									Global.tipEarnedInCurrentLevel = Global.tipEarnedInCurrentLevel + tipAmount;
									Global.noOfCustomersServedInCurrentLevel += 1;

									Global.totalTipsEarned += tipAmount;
									if (tipAmount > 0)
									{
										if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
										{
											CustomQuestManager.noOfCustGaveTips += 1;
											if (CustomQuestManager.specificQuestLocation[(Global.specificQuestLocationIndex)] == Global.cityID)
											{
												CustomQuestManager.noOfCustGaveTipsInLoc += 1;
											}
										}

										Global.noOfCustomerWhoPayedTipInALevel += 1;
									}
									Global.totalTipRecievedInALevel += tipAmount;
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn1000CoinsInTips);
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn3000CoinsInTips);
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Earn20000Coins);
									DailyQuestManager.OnEventForQuest(tipAmount, e_Quest_Activity_Type.TipsCollect, false);
									DailyQuestManager.OnEventForQuest(productPrice + tipAmount, e_Quest_Activity_Type.CoinsCollect, false);


									// For animations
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
									// Angry and Furious customers count toward the angry-customer
									// quests here, with the onboarding flag included in the gate.
									if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
									{
										if (moveCust.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Angry") || moveCust.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Furious"))
										{
											if (CustomQuestManager.specificQuestLocation[(Global.specificQuestLocationIndex)] == 2)
											{
												CustomQuestManager.totalNoOfAngryCustServedInLoc += 1;
											}
											CustomQuestManager.totalNoOfAngryCustServed += 1;
										}
									}
									wrongDelivery = false;
									// Deliver Special Items
									if (moveCust.customerOrderedSpecialItem != null)
									{
										SpecialItemDetail curSpecialItem = moveCust.customerOrderedSpecialItem[0];

										if (!curSpecialItem.IsTimeOver || !curSpecialItem.IsServed)
										{
											if (!curSpecialItem.IsOrdered)
											{
												switch (curSpecialItem.ItemId)
												{
													case 65:
														moveCust.Instantiatechurros();
														break;
												}
											}
										}
										if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
										{
											Global.noOfCustomerServedWearingGlasses++;
										}
									}
									else
									{
										// randomIndex is 0 or 1 and selects one of the two exit
										// targets.
										int randomIndex = UnityEngine.Random.Range(0, 2);
										moveCust.isGoing = true;
										if (Global.noOfCustomerServedIn3Seconds == 0)
										{
											Invoke("CheckNoOfCustomerServedIn3Secs", 3.0f);
										}
										Global.noOfCustomerServedIn3Seconds += 1;

										if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
										{
											Global.noOfCustomerServedWearingGlasses++;
										}
										for (int y = 0; y < GameManager.instance.customerSpriteHandler[moveCust.customerNumber].sprites.Length; y++)
										{
											GameManager.instance.customerSpriteHandler[moveCust.customerNumber].sprites[y].sortingLayerName = Global.defaultCharacterLayer[moveCust.customerNumber];
										}

										moveCust.target = moveCust.customerGoingTarget[randomIndex];
									}

									CheckAllCoinsCollected();

									Global.delayInDelivery = CustomerHandler.instance.customerDetailsForTotal[curCustomerId].WaitingTime - CustomerHandler.instance.customerDetails[curCustomerId].WaitingTime;
									Global.tipAmount = tipAmount;

								}

								Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal[curCustomerId].NumberOfItemOrdered;
								Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal[curCustomerId].NumberOfItemOrdered - CustomerHandler.instance.customerDetails[curCustomerId].NumberOfItemOrdered;
								Global.orderedItemsList = CustomerHandler.instance.customerDetails[curCustomerId].ItemName;
								// itemServed names this serve next to the summary values written
								// just above.
								Global.itemServed = "corn";

								// Resetting prodcut to default
								item.gameObject.SetActive(true);

								// Reseting order scale
								ResetCustomerOrderScale();

								// Destroy order items, because order is serverd
								for (int childLenght = 0; childLenght < item.childCount; childLenght++)
								{
									UnityEngine.Object.Destroy(item.GetChild(childLenght).gameObject);
								}

								// Destroying Customer order as it is served
								UnityEngine.Object.Destroy(customer.GetChild(lenghtChildren).transform.gameObject);

								// Reseting item to default position
								isItemSelected = false;

								// The selected object is hidden, the PotatoWedgesManager two
								// levels up resets, and the parent's SpriteRenderer is shown
								// again.
								if (itemSelected != null)
								{
									itemSelected.SetActive(false);
									itemSelected.transform.parent.transform.parent.GetComponent<PotatoWedgesManager>().ResetAfterRightDelivery();
									itemSelected.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
									itemSelected = null;
								}

								if (selectedObject != null)
								{
									selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
									UnityEngine.Object.Destroy(selectedObject);
									scaleX = 0;
									scaleY = 0;
									doScale = true;
									selectedObject = null;
								}
								matched = true;

								// ResetCustomerOrderScale runs a second time here, after matched
								// has been set.
								ResetCustomerOrderScale();
							}
							break;
						case 65:
							// The ID-65 case has no order-list or waiting-time step; it only
							// settles the customer's special item.
							if (item.GetComponent<ProductDetails>().ID == 65)
							{
								bool insideRedColor = false;
								if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > 0.5f)
								{
									insideRedColor = true;
								}
								// The serve quest event and the analytics event fire for any ID-65
								// match, before the check on whether the special item is still
								// open.
								DailyQuestManager.OnEventForQuest(item.GetComponent<ProductDetails>(), e_Quest_Type.Serve, insideRedColor);

								AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.special_item_sold);
								MoveCustomer moveCust = customer.GetComponent<MoveCustomer>();
								// Billing needs a first special item that is ordered and not timed
								// out; it is then marked served in MoveCustomer and in both
								// CustomerHandler records, which are indexed here by
								// moveCust.customerID.
								if (moveCust.customerOrderedSpecialItem != null)
								{
									if (moveCust.customerOrderedSpecialItem[0].IsOrdered && !moveCust.customerOrderedSpecialItem[0].IsTimeOver)
									{
										moveCust.customerOrderedSpecialItem[0].IsServed = true;
										CustomerHandler.instance.customerDetails[moveCust.customerID].IsServedSpecialItem = true;
										CustomerHandler.instance.customerDetailsForTotal[moveCust.customerID].IsServedSpecialItem = true;
										Global.NoOfChurrosServed += 1;
										// The bill uses the index from the CustomerID component,
										// while the served flags above use moveCust.customerID.
										int curCustomerId = customer.GetComponent<CustomerID>().ID;


										/* ********* For bill ************* */
										productPrice = item.GetComponent<ProductDetails>().price;
										earningXp = item.GetComponent<ProductDetails>().XP;
										CustomerHandler.instance.customerDetails[curCustomerId].BillAmount += productPrice;
										CustomerHandler.instance.customerDetailsForTotal[curCustomerId].BillAmount += productPrice;

										/* ********* For xp *********** */
										CustomerHandler.instance.customerDetails[curCustomerId].XP += earningXp;
										CustomerHandler.instance.customerDetailsForTotal[curCustomerId].XP += earningXp;

										// Deliver Special Items
										DailyQuestManager.OnEventForQuest(tipAmount, e_Quest_Activity_Type.TipsCollect, false);
										DailyQuestManager.OnEventForQuest(productPrice + tipAmount, e_Quest_Activity_Type.CoinsCollect, false);
										wrongDelivery = false;
										SoundManager.instance.PlaySFX(SoundState.SFX_SELECT_APPETIZER);

										// NumberOfItemOrdered is not changed here, so serving this
										// item never completes a customer's order by itself.
										moveCust.DestroySpecialItem();

										Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal[curCustomerId].NumberOfItemOrdered;
										Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal[curCustomerId].NumberOfItemOrdered - CustomerHandler.instance.customerDetails[curCustomerId].NumberOfItemOrdered;
										Global.orderedItemsList = CustomerHandler.instance.customerDetails[curCustomerId].ItemName;
										Global.itemServed = "churros";
									}

								}


								// Resetting prodcut to default
								item.gameObject.SetActive(true);

								// Reseting order scale
								ResetCustomerOrderScale();

								// Destroy order items, because order is serverd
								for (int childLenght = 0; childLenght < item.childCount; childLenght++)
								{
									// The reset below runs for every ID-65 match, even when the
									// special item was not billed.
									UnityEngine.Object.Destroy(item.GetChild(childLenght).gameObject);
								}

								// Reseting item to default position
								isItemSelected = false;

								// The object is hidden, the SpecialItem2 on its parent resets, and
								// its own SpriteRenderer is shown again.
								if (itemSelected != null)
								{
									itemSelected.SetActive(false);
									itemSelected.transform.parent.transform.GetComponent<SpecialItem2>().ResetAfterRightDelivery();
									itemSelected.GetComponent<SpriteRenderer>().enabled = true;
									itemSelected = null;
								}

								if (selectedObject != null)
								{
									selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
									UnityEngine.Object.Destroy(selectedObject);
									scaleX = 0;
									scaleY = 0;
									doScale = true;
									selectedObject = null;
								}
								// matched is set whenever the IDs agree, billed or not.
								matched = true;
							}
							break;
					}
				}
			}
		}
		// This method only ever sets matched to true, so a true value on entry also leads into the
		// reset.
		if (matched)
		{
			// Every entry in scaleCustomers returns to its originalScaleX and originalScaleY with
			// a z of 1, and customerScaledObj is cleared.
			for (int c = 0; c < scaleCustomers.Length; c++)
			{
				scaleCustomers[c].customerobj.localScale = new Vector3(scaleCustomers[c].originalScaleX, scaleCustomers[c].originalScaleY, 1.0f);
				customerScaledObj = null;
			}

			// The order scale is reset once more after the customers are restored.
			ResetCustomerOrderScale();
		}
	}
}
