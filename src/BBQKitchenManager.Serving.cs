using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Linq;

public partial class BBQKitchenManager : MonoBehaviour {

	/// <summary>
	/// Returns nothing; every result is a side effect on shared records, static counters and this
	/// manager's fields, with matched driving the scale reset at the end. The customer must carry
	/// MoveCustomer, CustomerID and CustomerCharacterstics components, and each order child past
	/// the default count must carry ProductDetails. Otherwise a GetComponent lookup returns null
	/// and the next member access throws.
	/// </summary>
	private void CheckProduct (Transform customer, Transform item)
	{
		// A customer with no children beyond the default count has no pending order entries, so
		// nothing is compared and only the final matched check runs.
		if(customer.childCount > CustomerHandler.customerDefaultChildCount)
		{
			// Scans order children from the last index down to customerDefaultChildCount. For
			// example, with a default of 3 and childCount 5 it visits indices 4 and then 3. There
			// is no break after a match, so later children are still compared. Unity's Destroy
			// only takes effect at the end of the frame, so childCount and the child indices stay
			// stable while this loop runs.
			for(int count = customer.childCount - 1; count > CustomerHandler.customerDefaultChildCount-1; count --)
			{
				// The ID on the order child is the value every branch below compares the delivered
				// item against and switches on.
				int customerProductID = customer.GetChild(count).GetComponent<ProductDetails> ().ID;
				// These locals are reset for every order child. tipAmount stays 0 unless the tip
				// rule fires, so a late serve records a tip of 0 rather than a leftover value.
				int itemPrice = 0;
				int itemXP = 0;
				// tipAmount is the single value later written to both customer records, the level
				// and lifetime totals, and the daily-quest events.
				int tipAmount = 0;
				// Items with a ProductManager take this branch even if they also have
				// ProductDetails; only items without one fall through to the ProductDetails
				// switch.
				if(item.GetComponent<ProductManager>())
				{
					// A match needs the item's productID to equal the order child's ID exactly;
					// otherwise this order child is skipped and the scan moves on.
					if(item.GetComponent<ProductManager>().productID == customerProductID)
					{
						// Recorded before any state changes so the quest sees the bar as it was
						// when the item arrived.
						bool greenBarOnFirstCheck = false;
						// A waiting bar more than half full counts as the green state. A y scale
						// of 0.6 gives true and 0.5 gives false, because the comparison is strict.
						if (customer.GetComponent<MoveCustomer> ().waitingBar.transform.localScale.y > 0.5f)
						{
							greenBarOnFirstCheck = true;
						}

						// CHECK FOR QUEST
						DailyQuestManager.OnEventForQuest<ProductManager, e_Quest_Type>(item.GetComponent<ProductManager>(), e_Quest_Type.Serve, greenBarOnFirstCheck);

						// For every ID in this list the item's parent must hold a PlateDetails
						// component. A null parent or a missing component throws here before any
						// billing happens.
						switch (customerProductID)
						{
						case 216:
						case 217:
						case 218:
						case 219:
						case 221:
						case 222:
						case 223:
						case 224:
						case 225:
						case 226:
						case 227:
						case 228:
						case 229:
						case 230:
						case 231:
						case 232:
						case 233:
						case 234:
						case 235:
						case 236:
						case 237:
						case 238:
						case 239:
							// ResetPlate runs before the item is billed or reset, while
							// item.parent still points at the plate.
							item.parent.GetComponent<PlateDetails>().ResetPlate();
							break;
						}
						
						// A second switch over the same ID, so one serve can fall into several of
						// these groups; 216 and 222 to 224, 233 and 234 all advance this counter.
						switch (customerProductID)
						{
						case 222:
						case 223:
						case 224:
						case 233:
						case 234:
						case 216:
							// A lifetime counter, raised once per matching item; it is not limited
							// to a customer's final item.
							Global.NoOfBBQPorkChopServed++;
							break;
						}

						// Timed burst counters. A delayed check is scheduled only when the counter
						// reads 0, so the first serve in a burst starts the timer and later serves
						// only add to the count. Invoke looks the method up by its string name, so
						// renaming those methods silently stops the timer.
						switch (customerProductID)
						{
						case 219:
						case 231:
							// Counter at 0 means no window is open yet; the check method is
							// scheduled to run 6 seconds from now.
							if (Global.noOfBBQCornDogsServe3In6Seconds == 0)
							{
								Invoke ("CheckNoOfBBQCornDogsServe3In6Seconds", 6);
							}
							Global.noOfBBQCornDogsServe3In6Seconds ++;
							break;

						case 221:
						case 232:
							if (Global.noOfBBQMac_N_CheeseServe3In6Seconds == 0)
							{
								// Same pattern as the first group, with its own counter and its
								// own 6-second delayed check.
								Invoke("CheckNoOfBBQMac_N_CheeseServe3In6Seconds", 6);
							}
							Global.noOfBBQMac_N_CheeseServe3In6Seconds ++;
							// When the global auto-oven flag is set, preparation of the next batch
							// starts right after a serve from this group.
							if (Global.isAutoOvenEnabledForBBQ)
							{
								// The coroutine runs on this MonoBehaviour, so it halts if this
								// object is disabled or destroyed before it finishes.
								StartCoroutine(MacNCheeseManager.PrepareMacNCheeseAuto());
							}
							break;

						case 223:
						case 233:
							// This group uses a 10-second window instead of 6; 223 and 233 also
							// advanced the counter in the switch above.
							if (Global.noOfBBQPork_N_ZucchiniServedIn10Seconds == 0)
							{
								Invoke("CheckNoOfBBQPork_N_ZucchiniServedIn10Seconds", 10);
							}
							Global.noOfBBQPork_N_ZucchiniServedIn10Seconds ++;
							break;
						}
						// Onboarding hooks. Each step fires only when OnBoarding's current step
						// equals the one named in its condition and onboarding is still playing,
						// so serving these IDs outside the tutorial changes no onboarding state.
						switch (customerProductID)
	                    {
	                        case 217:
			                    // The step for ID 217 keeps onBoardingPlaying true. It sets the
			                    // second-customer flag and then moves the step to defaultID, so
			                    // the tutorial carries on without re-entering this branch.
			                    if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.serveMashPotatoToCustomer && OnBoarding.instance.onBoardingPlaying)
			                    {
			                        OnBoarding.instance.disableTimer = false;
									// Moves the customer spawner's start time back so it acts as
									// if timeBeforeOnBoarding plus 2 seconds have already passed.
									// For example, Time.time 50 and timeBeforeOnBoarding 5 give
									// startTime 43.
									CustomerHandler.instance.startTime = Time.time - OnBoarding.instance.timeBeforeOnBoarding - 2f;
									OnBoarding.instance.spawnSecondCustomerForOnBoarding = true;
			                        OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.serveMashPotatoToCustomer);
			                        // Clearing the step to defaultID stops the same condition from
			                        // matching on a later serve of 217.
			                        OnBoarding.instance.currentBoardingID = InGameBoardingIDs.defaultID;
			                    }
			                    break;

						    case 216:
		                        // Serving 216 at this step closes onboarding: playing is switched
		                        // off and the second-customer flag is cleared. currentBoardingID
		                        // is left unchanged here, but the onBoardingPlaying check prevents
		                        // a second trigger.
		                        if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.servePorkChopToCustomer && OnBoarding.instance.onBoardingPlaying)
								{
									Global.isMashPotatoOnBoardingDone = true;
									OnBoarding.instance.orderedPorkChopsFirstTime = false;
									OnBoarding.instance.onBoardingPlaying = false;
									OnBoarding.instance.spawnSecondCustomerForOnBoarding = false;
									OnBoarding.instance.disableTimer = false;
		                            // The dustbin collider is turned back on here and in the two
		                            // steps below, so it accepts drops again once onboarding ends.
		                            dustbin.GetComponent<BoxCollider>().enabled = true;
									CustomerHandler.instance.startTime = Time.time - OnBoarding.instance.timeBeforeOnBoarding - 2f;
	                                Global.isMashPotatoOnBoardingDone = true;
									OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.servePorkChopToCustomer);
								}
							   	break;
							
							case 231:
		                        // Same closing pattern for ID 231: it clears its first-time order
		                        // flag, stops onboarding, marks its global done flag, re-enables
		                        // the dustbin and moves the spawner's start time back.
		                        if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.serveCornDogToCustomer && OnBoarding.instance.onBoardingPlaying)
		                        {
			                        OnBoarding.instance.orderedCornDogFirstTime = false;
			                        OnBoarding.instance.onBoardingPlaying = false;
			                        Global.isCornDogOnBoardingDone = true;
		                            OnBoarding.instance.disableTimer = false;
		                            dustbin.GetComponent<BoxCollider>().enabled = true;
									CustomerHandler.instance.startTime = Time.time - OnBoarding.instance.timeBeforeOnBoarding - 2f;
	                                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.serveCornDogToCustomer);
		                        }
							   	break;

							case 232:
		                        // The step for ID 232 is keyed on serveRootBeerToCustomer but
		                        // clears orderedMacCheeseFirstTime and sets
		                        // isMacNCheeseOnBoardingDone; the other steps follow the same
		                        // pattern.
		                        if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.serveRootBeerToCustomer && OnBoarding.instance.onBoardingPlaying)
		                        {
									OnBoarding.instance.orderedMacCheeseFirstTime = false;
									OnBoarding.instance.onBoardingPlaying = false;
			                        Global.isMacNCheeseOnBoardingDone = true;
		                            OnBoarding.instance.disableTimer = false;
		                            dustbin.GetComponent<BoxCollider>().enabled = true;
									CustomerHandler.instance.startTime = Time.time - OnBoarding.instance.timeBeforeOnBoarding - 2f;
	                                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.serveRootBeerToCustomer);
		                        }
	                            // Runs for every match on 232, whether or not the onboarding
	                            // condition held, so a 232 serve also counts toward the drink
	                            // totals.
	                            Global.totalNoOfDrinksServed ++;
	                            // Quest counters advance only if all four gates pass: quest
	                            // eligibility, an internet check, PlayerPrefs
	                            // levelCompletedForQuest of at least 6, and quest onboarding done.
	                            // PlayerPrefs.GetInt returns 0 for a missing key, so a fresh
	                            // profile fails the third gate.
	                            if(CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest") >= 6  && Global.IsQuestActivatedOnBoardingDone)
	                            {
	                                CustomQuestManager.totalDrinksServed++;
	                                // The in-location counter advances only when the quest's
	                                // target location, picked by
	                                // Global.specificQuestLocationIndex, equals the current city
	                                // ID.
	                                if(CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
	                                {
	                                    CustomQuestManager.totalDrinksServedInLoc++;
	                                }
	                            }
								// ID 232 shares the burst counter and 6-second check used by ID
								// 220 in the ProductDetails branch, so serves of either ID count
								// toward the same window.
								if (Global.noOfBBQRootBeersServe3In6Seconds == 0)
								{
									Invoke("CheckNoOfBBQRootBeersServe3In6Seconds", 6);
								}
								Global.noOfBBQRootBeersServe3In6Seconds ++;
							   	break;
	                    }
	                    // The CustomerID value indexes both customerDetails and
	                    // customerDetailsForTotal, so it must be within range of both lists.
	                    int customerID = customer.GetComponent<CustomerID>().ID;
	                    itemPrice = item.GetComponent<ProductManager> ().productPrice;
	                    itemXP = item.GetComponent<ProductManager>().XP;

						// Price and XP are added to both records. The ForTotal record's
						// NumberOfItemOrdered and WaitingTime are never changed in this method;
						// they serve as the full-order reference for the comparisons below.
						CustomerHandler.instance.customerDetails[customerID].BillAmount += itemPrice;
						CustomerHandler.instance.customerDetails[customerID].XP += itemXP;
						CustomerHandler.instance.customerDetailsForTotal[customerID].BillAmount += itemPrice;
						CustomerHandler.instance.customerDetailsForTotal[customerID].XP += itemXP;
						// Sound placeholder
						SoundManager.instance.PlaySFX (SoundState.SFX_FOOD_DELIVERY);
						// itemNumber starts as the number of items this customer still waits for,
						// according to the running record.
						int itemNumber = CustomerHandler.instance.customerDetails [customerID].NumberOfItemOrdered;
						if (itemNumber > 0)
						{
							// Removes only the first ItemID entry equal to the served ID, so with
							// [216, 216, 219] serving 216 leaves [216, 219]. The loop bound is the
							// pending count, so ItemID must hold at least that many entries. If
							// none matches, nothing is removed but the count below still drops by
							// one.
							for (int indexToBeRemoved = 0; indexToBeRemoved < itemNumber; indexToBeRemoved ++)
							{
								if (CustomerHandler.instance.customerDetails [customerID].ItemID [indexToBeRemoved] == customerProductID)
								{
									CustomerHandler.instance.customerDetails [customerID].ItemID.RemoveAt (indexToBeRemoved);
									break;
								}
							}
							// After the decrement, itemNumber is the number of items still
							// pending, and it also indexes increaseWaitingTime.
							itemNumber --;
							if (itemNumber != 0)
							{
								// Each partial serve buys extra time based on how many items
								// remain. With 3 ordered, serving one leaves 2, so WaitingTime
								// grows by increaseWaitingTime[2]. MoveCustomer's increaseBy gets
								// the same amount scaled by its decreamentAmount, so the bar grows
								// in step.
								CustomerHandler.instance.customerDetails [customerID].WaitingTime += increaseWaitingTime [itemNumber];
								customer.GetComponent<MoveCustomer> ().increaseBy = increaseWaitingTime [itemNumber] * customer.GetComponent<MoveCustomer> ().decreamentAmount;
								// Caps the running waiting time at the order's full waiting time.
								// For example, 25 remaining plus a bonus of 10 against a full 30
								// is clamped to 30.
								if (CustomerHandler.instance.customerDetails [customerID].WaitingTime > CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime)
								{
									CustomerHandler.instance.customerDetails [customerID].WaitingTime = CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime;
								}
							}
							// The running record keeps the new pending count; the ForTotal record
							// keeps the original.
							CustomerHandler.instance.customerDetails [customerID].NumberOfItemOrdered = itemNumber;
						}
						// Also true when the running count was already 0 on entry, because the
						// block above is then skipped. In that case a further match finalises the
						// customer again and the counters below rise a second time.
						if (itemNumber == 0)
						{
	                        // The lifetime customers-served counter rises once per finalised
	                        // customer, before the achievement checks below read it.
	                        Global.totalNoOfCustomersServed ++;
	                        if(CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest") >= 6 && Global.IsQuestActivatedOnBoardingDone)
	                        {
	                            CustomQuestManager.totalCustServed++;
	                            if(CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
	                            {
	                                CustomQuestManager.totalCustServedInLoc++;
	                            }
	                            // Counts customers whose full order, taken from the ForTotal
	                            // record, had two or more items.
	                            if(CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered >= 2)
	                            {
	                                // This check compares the quest location with the fixed value
	                                // 6 rather than Global.cityID, unlike the customers-served
	                                // check just above it.
	                                if(CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 6)
	                                {
	                                    CustomQuestManager.served2orMoreOrderInLoc ++ ;
	                                }
	                                CustomQuestManager.served2orMoreOrder ++;
	                            }
	                        }

							// Raised on every finalised customer in this method, whatever the
							// city.
							Global.NoOfCustomersServedInAsiaStreat ++;

							// Achievement checks run after the served counters were raised, so
							// they see the new totals.
							GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serveACustomers);
							GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve700Customers);
							GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve1500Customers);
							// A tip is earned only when more than half of the order's full waiting
							// time is left. With a full time of 40, a remaining 25 passes (20 <
							// 25) and a remaining 18 fails. This is the same halfway line as the
							// green-bar test above.
							if (CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime / 2f < CustomerHandler.instance.customerDetails[customerID].WaitingTime)
							{
								int numberOfItemOrdered = CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered;
								int amount = 0;
								// A customer whose full order had more than one item gets the
								// fixed multi-item tip, whichever ID was served last.
								if (numberOfItemOrdered > 1)
								{
									amount = moreThanOneItemOrderdTipAmount;
								}
								else
								{
									// A single-item order tips by the served ID. An ID not listed
									// here leaves amount at 0, yet the tipper counter below still
									// advances.
									switch (customerProductID)
									{
										case 216:
											amount = porkChopTipAmount;
											break;

										case 222:
										case 223:
										case 224:
										case 233:
										case 234:
											amount = porkChopCombinationTipAmount;
											break;

										case 217:
										case 218:
											amount = sideTrayWith_1_TipAmount;
											break;

										case 225:
										case 226:
										case 227:
										case 228:
										case 229:
										case 230:
											amount = sideTrayWith_2_TipAmount;
											break;

										case 235:
										case 236:
										case 237:
										case 238:
											amount = sideTrayWith_3_TipAmount;
											break;

										case 239:
											amount = sideTrayWith_4_TipAmount;
											break;

										case 219:
											amount = cornDogTipAmount;
											break;
										
										case 221:
											amount = macNCheeseTipAmount;
											break;
										
										case 232:
											amount = McRbTipAmount;
											break;
										
										case 231:
											amount = CdGzTipAmount;
											break;
									}
								}
								// tipAmount is the value recorded and summed from here on; it
								// stays 0 when the halfway test above failed.
								tipAmount = amount;
								// Counts tipping customers in this level. Once the count reaches
								// the number of entries in customerDetails (for example the 8th
								// tipper with 8 records), the flag is set and missions are
								// rechecked. Later tippers set the flag again and trigger another
								// check.
								Global.noOfCustomersGaveTipInALevel ++;
								if (Global.noOfCustomersGaveTipInALevel >= CustomerHandler.instance.customerDetails.Count)
								{
									Global.isCollectTipFromEveryCustomerInBBQ = true;
									MissionSystemManager.instance.CheckMissions();
								}
							}
	                        // Both records are marked served so later readers of either list see
	                        // the customer as finished.
	                        CustomerHandler.instance.customerDetails[customerID].IsServed = true;
	                        CustomerHandler.instance.customerDetailsForTotal[customerID].IsServed = true;

	                        // Served-fast quest: elapsed time is full waiting time minus
	                        // remaining, and it must be at most 3. For example, 40 − 38 = 2
	                        // passes. Unlike the other quest gates here, this one does not test
	                        // IsQuestActivatedOnBoardingDone.
	                        if(CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest") >= 6 && ((CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime - CustomerHandler.instance.customerDetails[customerID].WaitingTime) <= 3))
	                        {
                                if(CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 6)
	                            {
	                                CustomQuestManager.servedWithin3SecInLoc++;
	                            }
	                            CustomQuestManager.servedWithin3Sec ++;
	                        }
	                        // The tip is stored in both records even when it is 0, replacing any
	                        // earlier value.
	                        CustomerHandler.instance.customerDetails[customerID].TipAmount = tipAmount;
	                        CustomerHandler.instance.customerDetailsForTotal[customerID].TipAmount = tipAmount;
	                        // The level and lifetime tip totals, along with the level's served
	                        // counter, are raised once per finalised customer.
	                        Global.tipEarnedInCurrentLevel += tipAmount;
	                        Global.noOfCustomersServedInCurrentLevel ++;
	                        Global.totalTipsEarned += tipAmount;
							// Tipper counters rise only for a positive tip, while the totals above
							// also take zero tips.
							if (tipAmount > 0)
							{
								// Same four-gate quest check as for drinks; the in-location count
								// again compares the target location with the current city.
								if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest") >= 6 && Global.IsQuestActivatedOnBoardingDone)
								{
	                                CustomQuestManager.noOfCustGaveTips++;
	                                if(CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
		                            {
		                                CustomQuestManager.noOfCustGaveTipsInLoc++;
		                            }
	                            }

								Global.noOfCustomerWhoPayedTipInALevel ++;
							}
							// Adds the tip to the level total even when it is 0, so the sum
							// matches tipEarnedInCurrentLevel.
							Global.totalTipRecievedInALevel += tipAmount;
	                        // Adds only the price of the last item, because this block runs once
	                        // per customer on the final serve and itemPrice holds that item's
	                        // price.
	                        Global.totalNoOfCoinsEarnedFromServingPasta += itemPrice;
							// Achivement Check for Earning 1000/3000/20000 Coins
							GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn1000CoinsInTips);
							// The coin and tip achievements are checked after every total above
							// has been raised.
							GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn3000CoinsInTips);
							GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Earn20000Coins);

							//for Daily Quest
							DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(tipAmount, e_Quest_Activity_Type.TipsCollect,false);
							// The coins event reports the final item's price plus the tip. For
							// example, a price of 30 with a tip of 10 reports 40 while the tips
							// event reports 10.
							DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(itemPrice + tipAmount, e_Quest_Activity_Type.CoinsCollect,false);

							// Cached because the voice, quest and leave steps below all read the
							// same MoveCustomer.
							MoveCustomer customer_ = customer.GetComponent<MoveCustomer>();

							// Sound placeholder - Customer Tip Voice
							if (GameManager.instance.RandomBoolean())
							{
								// Half the time a voice plays. Animator layer 0 in state Normal or
								// NoExpression picks voice index 4, any other state picks 5, so
								// customerVoices needs at least 6 entries.
								if (customer_.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Normal") || customer_.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("NoExpression"))
								{
									SoundManager.instance.PlayCustomerVoice (customer_.customerVoices [4]);	
								}
								else
								{
									SoundManager.instance.PlayCustomerVoice (customer_.customerVoices [5]);	
								}
							}
							
	                        //for quest nOfAngryCustServ
							if(CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest") >= 6)
	                        {
								// The angry-customer quest counts serves while layer 0 is in the
								// Angry or Furious state. This gate does not test
								// IsQuestActivatedOnBoardingDone.
								if (customer_.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Angry") || customer_.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Furious"))
								{
	                                if(CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 6)
	                                {
	                                    CustomQuestManager.totalNoOfAngryCustServedInLoc++;
	                                }
	                                CustomQuestManager.totalNoOfAngryCustServed++;
								}
							}
							// Clears the wrong-delivery flag on every finalised serve in this
							// branch.
							wrongDelivery = false;

							// A customer with a special-item list stays at the counter and is not
							// sent away. Only element 0 is read. When that item is not yet ordered
							// and its ID is 240, the special item is created; the condition lets
							// this happen unless the item is both timed out and served.
							if (customer_.customerOrderedSpecialItem != null) {
								SpecialItemDetail specialItem = customer_.customerOrderedSpecialItem [0];
								if (!specialItem.IsTimeOver || !specialItem.IsServed) {
									if (!specialItem.IsOrdered) {
										int itemId = specialItem.ItemId;
										switch (itemId) {
										case 240:
											customer_.InstantiateKeyLimePie ();
											break;										
										}
									}
								}
								// The glasses counter is raised in both the staying path and the
								// leaving path.
								if (customer.GetComponent<CustomerCharacterstics> ().isWearingGlasses) {
									Global.noOfCustomerServedWearingGlasses++;
								}
							} else {
								// Random.Range with integer bounds excludes the upper bound, so
								// heartEyes is 0 or 1 and customerGoingTarget must hold at least
								// two targets.
								int heartEyes = Random.Range (0, 2);
								// isGoing set here, together with the new target below, starts the
								// customer's exit.
								customer_.isGoing = true;
								if (customer.GetComponent<CustomerCharacterstics> ().isWearingGlasses) {
									Global.noOfCustomerServedWearingGlasses++;
								}

								// Resets the sorting layer of every sprite in this customer's
								// sprite handler to the default layer stored for the same
								// customerNumber, so the leaving customer draws on its usual
								// layer.
								for (int sprites = 0; sprites < GameManager.instance.customerSpriteHandler [customer_.customerNumber].sprites.Length; sprites++) {
									GameManager.instance.customerSpriteHandler [customer_.customerNumber].sprites [sprites].GetComponent<SpriteRenderer> ().sortingLayerName = Global.defaultCharacterLayer [customer_.customerNumber];
								}
								customer_.target = customer_.customerGoingTarget [heartEyes];
							}
							// Runs after the customer's bill and tip are recorded, so the coin
							// check sees this customer's finished state.
							CheckAllCoinsCollected ();

							// The delay is the full waiting time minus what remains; for example
							// 40 − 25 gives 15. It is stored with the tip for other readers.
							Global.delayInDelivery = CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime-CustomerHandler.instance.customerDetails [customerID].WaitingTime;
							Global.tipAmount = tipAmount;
						}
						// These summary globals are written on every matching serve, partial or
						// final. For example, 3 ordered with 1 still pending gives
						// totalItemsServed 2.
						Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered;
						Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered-CustomerHandler.instance.customerDetails[customerID].NumberOfItemOrdered;
						// orderedItemsList takes the running record's ItemName.
						Global.orderedItemsList = CustomerHandler.instance.customerDetails[customerID].ItemName;
						// Called on every match, before the item and order child are cleared.
						ResetCustomerOrderScale ();
						// For ProductManager items the children are only deactivated, whereas the
						// ProductDetails branches destroy them.
						for (int index = 0; index < item.childCount; index ++)
						{
							item.GetChild (index).gameObject.SetActive (false);
						}

	                    //Only Appetezer
						if(item.parent != null)
						if (item.parent.GetComponent<PlateDetails> ())
						{
							// The item object is left active when its parent plate's ID is 4 or 5
							// and deactivated for every other plate ID. When the item has no
							// parent or no PlateDetails, its active state is left as it is.
							if (item.parent.GetComponent<PlateDetails> ().ID != 4 && item.parent.GetComponent<PlateDetails> ().ID != 5)
							{
								item.GetComponent<ProductManager> ().gameObject.SetActive (false);
							}
							else
							{
								item.GetComponent<ProductManager> ().gameObject.SetActive (true);	
							}
						}	
						// Removes the matched order child at the end of the frame, which is why
						// the scan's indices stay valid for the rest of the loop.
						Destroy(customer.GetChild(count).transform.gameObject);
						isItemSelected = false;
						// The dragged copy gets its saved scale back before it is destroyed.
						// scaleX and scaleY are then zeroed and doScale is set so the next
						// selection captures fresh values.
						if (selectedObject != null)
						{
							selectedObject.transform.localScale = new Vector3(scaleX,scaleY,selectedObject.transform.localScale.z);
							Destroy (selectedObject);
							scaleX = 0;
							scaleY = 0;
							doScale = true;
							selectedObject = null;
						}
						// Setting matched makes the end of this method restore every scaled
						// customer.
						matched = true;
                        // Reset runs after the productID comparison. The scan continues, so any
                        // later order child is compared against the item's state after this reset.
                        item.GetComponent<ProductManager>().Reset();

						// itemSelected is dereferenced without a null check, so it must be set
						// whenever a ProductManager item matches.
						if (itemSelected.transform.parent != null)
						{
							// Only a selection whose parent's name contains "Tray" is re-enabled
							// and re-priced.
							if (itemSelected.transform.parent.name.Contains("Tray"))
							{
								itemSelected.SetActive(true);
								// Reads entry 3 of the current city's appliance upgrades and
								// assigns that upgrade's preprationTime at its current
								// upgradeLevel to the selection's productPrice.
								ApplianceUpgrade upgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[3];
								itemSelected.GetComponent<ProductManager>().productPrice = upgrade.preprationTime[upgrade.upgradeLevel];
							}
						}
					}
				}
				else if (item.GetComponent<ProductDetails> ())
				{
					// Items without a ProductManager are matched by order ID. Each case also
					// requires the item's own ProductDetails.ID to equal the order ID, and any
					// other order ID leaves the item unmatched.
					switch (customerProductID)
					{
						//~~Beverages
						case 220:
							// Case 220 follows the same steps as the ProductManager branch:
							// green-bar quest event, billing, order-list bookkeeping and
							// finalising. The tip is a fixed rootBeerTipAmount, and this path does
							// not advance Global.noOfCustomersGaveTipInALevel.
							if (item.GetComponent<ProductDetails> ().ID == 220)
							{
								bool greenBarOnFirstCheck = false;
								if (customer.GetComponent<MoveCustomer> ().waitingBar.transform.localScale.y > 0.5f)
								{
									greenBarOnFirstCheck = true;
								}
								Debug.LogError("ROOT BEER :" + 220);
								// CHECK FOR QUEST
								DailyQuestManager.OnEventForQuest<ProductDetails, e_Quest_Type>(item.GetComponent<ProductDetails>(), e_Quest_Type.Serve, greenBarOnFirstCheck);


								// The customer's ID is resolved again inside each case because
								// this switch has no shared setup.
								int customerID = customer.GetComponent<CustomerID>().ID;
								// Price and XP come from ProductDetails here rather than
								// ProductManager.
								itemPrice = item.GetComponent<ProductDetails>().price;
								itemXP = item.GetComponent<ProductDetails>().XP;
								CustomerHandler.instance.customerDetails[customerID].BillAmount += itemPrice;
								CustomerHandler.instance.customerDetailsForTotal[customerID].BillAmount += itemPrice;
								CustomerHandler.instance.customerDetails[customerID].XP += itemXP;
								CustomerHandler.instance.customerDetailsForTotal[customerID].XP += itemXP;
                                // Each 220 serve counts as a drink, with the same four-gate quest
                                // counters used for ID 232.
                                Global.totalNoOfDrinksServed ++;
                                if(CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest") >= 6  && Global.IsQuestActivatedOnBoardingDone)
                                {
                                    CustomQuestManager.totalDrinksServed++;
                                    if(CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                                    {
                                        CustomQuestManager.totalDrinksServedInLoc++;
                                    }
                                }
								// Sound placeholder
								SoundManager.instance.PlaySFX (SoundState.SFX_MAIN_BEVERAGE_DELIVERY);
								// Shares the burst counter and delayed check with 232, so mixed
								// serves of the two IDs fill one 6-second window.
								if (Global.noOfBBQRootBeersServe3In6Seconds == 0)
								{
									Invoke("CheckNoOfBBQRootBeersServe3In6Seconds", 6);
								}
								Global.noOfBBQRootBeersServe3In6Seconds ++;
								// Same pending-list bookkeeping as above: remove the first
								// matching ItemID, decrement the count, add increaseWaitingTime
								// for the remainder and clamp to the full waiting time.
								int itemNumber = CustomerHandler.instance.customerDetails [customerID].NumberOfItemOrdered;
								if (itemNumber > 0)
								{
									for (int indexToBeRemoved = 0; indexToBeRemoved < itemNumber; indexToBeRemoved ++)
									{
										if (CustomerHandler.instance.customerDetails [customerID].ItemID [indexToBeRemoved] == customerProductID)
										{
											CustomerHandler.instance.customerDetails [customerID].ItemID.RemoveAt (indexToBeRemoved);
											break;
										}
									}
									itemNumber --;
									if (itemNumber != 0)
									{
										// For example, with 2 ordered, serving one leaves 1, so
										// increaseWaitingTime[1] is added and then capped at the
										// ForTotal waiting time.
										CustomerHandler.instance.customerDetails [customerID].WaitingTime += increaseWaitingTime [itemNumber];
										customer.GetComponent<MoveCustomer> ().increaseBy = increaseWaitingTime [itemNumber] * customer.GetComponent<MoveCustomer> ().decreamentAmount;
										if (CustomerHandler.instance.customerDetails [customerID].WaitingTime > CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime)
										{
											CustomerHandler.instance.customerDetails [customerID].WaitingTime = CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime;
										}
									}
									CustomerHandler.instance.customerDetails [customerID].NumberOfItemOrdered = itemNumber;
								}
								// Finalising a 220 customer follows the ProductManager path except
								// for the fixed tip and the missing tipper-count mission check.
								if (itemNumber == 0)
								{
	                                Global.totalNoOfCustomersServed ++;
	                                if(CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest") >= 6 && Global.IsQuestActivatedOnBoardingDone)
	                                {
	                                    CustomQuestManager.totalCustServed++;
	                                    if(CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
	                                    {
	                                        CustomQuestManager.totalCustServedInLoc++;
	                                    }
	                                    if(CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered >= 2)
	                                    {
	                                        if(CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 6)
	                                        {
	                                            CustomQuestManager.served2orMoreOrderInLoc ++ ;
	                                        }
	                                        CustomQuestManager.served2orMoreOrder ++;
	                                    }
	                                }

									Global.NoOfCustomersServedInAsiaStreat ++;

									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serveACustomers);
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve700Customers);
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve1500Customers);
									// More than half the full waiting time left earns
									// rootBeerTipAmount, whatever the size of the order.
									if (CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime / 2f < CustomerHandler.instance.customerDetails[customerID].WaitingTime)
									{
										int amount = rootBeerTipAmount;
										tipAmount = amount;
									}
	                                CustomerHandler.instance.customerDetails[customerID].IsServed = true;
	                                CustomerHandler.instance.customerDetailsForTotal[customerID].IsServed = true;
	                                // The running record's TipAmount is set before the served-fast
	                                // quest check and the ForTotal one after it. Both receive the
	                                // same value, so the order does not change the result.
	                                CustomerHandler.instance.customerDetails[customerID].TipAmount = tipAmount;

	                                if(CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest") >= 6 && Global.IsQuestActivatedOnBoardingDone && ((CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime - CustomerHandler.instance.customerDetails[customerID].WaitingTime) <= 3))
	                                {
	                                    // Same fixed-value-6 location test as elsewhere; this
	                                    // served-fast gate does include the
	                                    // IsQuestActivatedOnBoardingDone check.
	                                    if(CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 6)
	                                    {
	                                        CustomQuestManager.servedWithin3SecInLoc++;
	                                    }
	                                    CustomQuestManager.servedWithin3Sec ++;
                                	}
	                                CustomerHandler.instance.customerDetailsForTotal[customerID].TipAmount = tipAmount;
	                                // The tip is added to the level and lifetime totals once per
	                                // finalised customer, even when it is 0.
	                                Global.tipEarnedInCurrentLevel += tipAmount;
	                                Global.noOfCustomersServedInCurrentLevel ++;
	                                Global.totalTipsEarned += tipAmount;
									if (tipAmount > 0)
									{
										if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest") >= 6 && Global.IsQuestActivatedOnBoardingDone)
										{
	                                        CustomQuestManager.noOfCustGaveTips++;
	                                        if(CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
	                                        {
	                                            CustomQuestManager.noOfCustGaveTipsInLoc++;
	                                        }
	                                    }

										Global.noOfCustomerWhoPayedTipInALevel ++;
									}
									Global.totalTipRecievedInALevel += tipAmount;
									// Achivement Check for Earning 1000/3000/20000 Coins
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn1000CoinsInTips);
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn3000CoinsInTips);
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Earn20000Coins);
									//for Daily Quest
									DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(tipAmount, e_Quest_Activity_Type.TipsCollect,false);
									// As before, the coins event gets the final item's price plus
									// the tip.
									DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(itemPrice + tipAmount, e_Quest_Activity_Type.CoinsCollect,false);
									MoveCustomer customer_ = customer.GetComponent<MoveCustomer>();
									// Sound placeholder - Customer Tip Voice
									if (GameManager.instance.RandomBoolean())
									{
										// Voice choice follows the same Normal/NoExpression rule
										// as above, again using indices 4 and 5.
										if (customer_.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Normal") || customer_.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("NoExpression"))
										{
											SoundManager.instance.PlayCustomerVoice (customer_.customerVoices [4]);	
										}
										else
										{
											SoundManager.instance.PlayCustomerVoice (customer_.customerVoices [5]);	
										}
									}
									//for quest nOfAngryCustServ
									if(CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest") >= 6  && Global.IsQuestActivatedOnBoardingDone)
	                                {
										// This angry-customer gate includes
										// IsQuestActivatedOnBoardingDone, unlike the one in the
										// ProductManager branch.
										if (customer_.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Angry") || customer_.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Furious"))
										{
	                                        if(CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 6)
	                                        {
	                                            CustomQuestManager.totalNoOfAngryCustServedInLoc++;
	                                        }
	                                        CustomQuestManager.totalNoOfAngryCustServed++;
										}
									}
									wrongDelivery = false;

									// A customer with a special-item list stays; anyone else is
									// sent to one of two exit targets, picked at random.
									if (customer_.customerOrderedSpecialItem != null) {
										SpecialItemDetail specialItem = customer_.customerOrderedSpecialItem [0];
										if (!specialItem.IsTimeOver || !specialItem.IsServed) {
											if (!specialItem.IsOrdered) {
												int itemId = specialItem.ItemId;
												switch (itemId) {
												case 240:
													customer_.InstantiateKeyLimePie ();
													break;
												}
											}
										}
										if (customer.GetComponent<CustomerCharacterstics> ().isWearingGlasses) {
											Global.noOfCustomerServedWearingGlasses++;
										}
									} else {
										int heartEyes = Random.Range (0, 2);
										customer_.isGoing = true;
										if (customer.GetComponent<CustomerCharacterstics> ().isWearingGlasses) {
											Global.noOfCustomerServedWearingGlasses++;
										}
										for (int sprites = 0; sprites < GameManager.instance.customerSpriteHandler [customer_.customerNumber].sprites.Length; sprites++) {
											GameManager.instance.customerSpriteHandler [customer_.customerNumber].sprites [sprites].GetComponent<SpriteRenderer> ().sortingLayerName = Global.defaultCharacterLayer [customer_.customerNumber];
										}
										customer_.target = customer_.customerGoingTarget [heartEyes];
									}
									// The coin check runs only for a finalised customer, after the
									// bill and tip are recorded.
									CheckAllCoinsCollected ();
									// The delay is the full waiting time minus what remains, kept
									// for readers outside this method.
									Global.delayInDelivery = CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime-CustomerHandler.instance.customerDetails [customerID].WaitingTime;
									Global.tipAmount = tipAmount;
								}
								// The summary globals are updated on every 220 match, including
								// partial serves.
								Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered;
								Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered-CustomerHandler.instance.customerDetails[customerID].NumberOfItemOrdered;
								Global.orderedItemsList = CustomerHandler.instance.customerDetails[customerID].ItemName;
								// itemServed is a fixed label for this case and replaces any
								// earlier value.
								Global.itemServed = "green_tea";
								// The delivered object is kept active and its children are
								// destroyed instead, unlike the ProductManager path, which
								// deactivates them.
								item.gameObject.SetActive(true);
								ResetCustomerOrderScale ();
								for (int index = 0; index < item.childCount; index ++)
								{
									Destroy (item.GetChild (index).gameObject);
								}
								// The order child is destroyed at the end of the frame, as in the
								// other branches.
								Destroy(customer.GetChild(count).transform.gameObject);
								isItemSelected = false;
								// The selection must sit two levels below an object with
								// BeverageManager and carry a BeverageDispenser. The dispenser
								// with that ID is reset before the selection is shown again and
								// the reference is cleared.
								if (itemSelected != null)
								{
									itemSelected.transform.parent.parent.GetComponent<BeverageManager> ().ResetAfterRightDelivery (itemSelected.GetComponent<BeverageDispenser> ().ID);
									itemSelected.SetActive (true);
									itemSelected.GetComponent <SpriteRenderer> ().enabled = true;
									itemSelected = null;
								}
								if (selectedObject != null)
								{
									// Restores the dragged copy's saved scale, destroys it and
									// clears the scale bookkeeping, as in the ProductManager
									// branch.
									selectedObject.transform.localScale = new Vector3(scaleX,scaleY,selectedObject.transform.localScale.z);
									Destroy (selectedObject);
									scaleX = 0;
									scaleY = 0;
									doScale = true;
									selectedObject = null;
								}
								// Marks a match so the customer scales are restored at the end.
								matched = true;
							}
							break;
						
						// Case 241 follows the 220 flow with these differences: the merchandise
						// tip, its own sound, NoOfCustomersServedInAsiaStreat raised before the
						// quest check, the tipper-count mission check, and no drink counter, burst
						// window or served-fast quest counter.
						case 241: // LOLIPOP
							if (item.GetComponent<ProductDetails> ().ID == 241){
								bool greenBarOnFirstCheck = false;
								// Same green-bar test: a waiting bar more than half full marks the
								// quest event as served early.
								if (customer.GetComponent<MoveCustomer> ().waitingBar.transform.localScale.y > 0.5f)
								{
									greenBarOnFirstCheck = true;
								}

								// CHECK FOR QUEST
								DailyQuestManager.OnEventForQuest<ProductDetails, e_Quest_Type>(item.GetComponent<ProductDetails>(), e_Quest_Type.Serve, greenBarOnFirstCheck);

								int customerID = customer.GetComponent<CustomerID>().ID;
								itemPrice = item.GetComponent<ProductDetails>().price;
								itemXP = item.GetComponent<ProductDetails>().XP;
								CustomerHandler.instance.customerDetails[customerID].BillAmount += itemPrice;
								CustomerHandler.instance.customerDetailsForTotal[customerID].BillAmount += itemPrice;
								CustomerHandler.instance.customerDetails[customerID].XP += itemXP;
								CustomerHandler.instance.customerDetailsForTotal[customerID].XP += itemXP;
								// Sound placeholder
								SoundManager.instance.PlaySFX (SoundState.SFX_BBQ_LOLLIPOP_PICK);
								// Same pending-list bookkeeping and clamped waiting-time bonus as
								// the other cases.
								int itemNumber = CustomerHandler.instance.customerDetails [customerID].NumberOfItemOrdered;
								if (itemNumber > 0)
								{
									for (int indexToBeRemoved = 0; indexToBeRemoved < itemNumber; indexToBeRemoved ++)
									{
										if (CustomerHandler.instance.customerDetails [customerID].ItemID [indexToBeRemoved] == customerProductID)
										{
											CustomerHandler.instance.customerDetails [customerID].ItemID.RemoveAt (indexToBeRemoved);
											break;
										}
									}
									itemNumber --;
									if (itemNumber != 0)
									{
										CustomerHandler.instance.customerDetails [customerID].WaitingTime += increaseWaitingTime [itemNumber];
										customer.GetComponent<MoveCustomer> ().increaseBy = increaseWaitingTime [itemNumber] * customer.GetComponent<MoveCustomer> ().decreamentAmount;
										if (CustomerHandler.instance.customerDetails [customerID].WaitingTime > CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime)
										{
											CustomerHandler.instance.customerDetails [customerID].WaitingTime = CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime;
										}
									}
									CustomerHandler.instance.customerDetails [customerID].NumberOfItemOrdered = itemNumber;
								}
								// Finalising a 241 customer raises the served and location
								// counters first, then runs the achievement checks.
								if (itemNumber == 0)
								{
	                                Global.totalNoOfCustomersServed ++;
									Global.NoOfCustomersServedInAsiaStreat ++;
	                                if(CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest") >= 6 && Global.IsQuestActivatedOnBoardingDone)
	                                {
	                                    CustomQuestManager.totalCustServed++;
	                                    if(CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
	                                    {
	                                        CustomQuestManager.totalCustServedInLoc++;
	                                    }
	                                    if(CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered >= 2)
	                                    {
	                                        if(CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 6)
	                                        {
	                                            CustomQuestManager.served2orMoreOrderInLoc ++ ;
	                                        }
	                                        CustomQuestManager.served2orMoreOrder ++;
	                                    }
	                                }
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serveACustomers);
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve700Customers);
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve1500Customers);
									// More than half the waiting time left gives the fixed
									// merchandise tip and raises the level's tipper count.
									// Reaching the number of customerDetails entries sets the
									// all-tipped flag and rechecks missions.
									if (CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime / 2f < CustomerHandler.instance.customerDetails[customerID].WaitingTime)
									{
										int amount = merchandiseTipAmount;
										tipAmount = amount;
										Global.noOfCustomersGaveTipInALevel ++;
										if (Global.noOfCustomersGaveTipInALevel >= CustomerHandler.instance.customerDetails.Count)
										{
											Global.isCollectTipFromEveryCustomerInBBQ = true;
											MissionSystemManager.instance.CheckMissions();
										}
									}
	                                // Both records are marked served and given the same tip, which
	                                // may be 0.
	                                CustomerHandler.instance.customerDetails[customerID].IsServed = true;
	                                CustomerHandler.instance.customerDetailsForTotal[customerID].IsServed = true;
	                                CustomerHandler.instance.customerDetails[customerID].TipAmount = tipAmount;
	                                CustomerHandler.instance.customerDetailsForTotal[customerID].TipAmount = tipAmount;
	                                Global.tipEarnedInCurrentLevel += tipAmount;
	                                Global.noOfCustomersServedInCurrentLevel ++;
	                                Global.totalTipsEarned += tipAmount;
									// Tipper counters advance only for a positive tip.
									if (tipAmount > 0)
									{
										if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest") >= 6 && Global.IsQuestActivatedOnBoardingDone)
										{
	                                        CustomQuestManager.noOfCustGaveTips++;
	                                        if(CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
	                                        {
	                                            CustomQuestManager.noOfCustGaveTipsInLoc++;
	                                        }
	                                    }

										Global.noOfCustomerWhoPayedTipInALevel ++;
									}
									Global.totalTipRecievedInALevel += tipAmount;
									// Achivement Check for Earning 1000/3000/20000 Coins
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn1000CoinsInTips);
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn3000CoinsInTips);
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Earn20000Coins);
									//for Daily Quest
									DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(tipAmount, e_Quest_Activity_Type.TipsCollect,false);
									// The coins event again reports the final item's price plus
									// the tip.
									DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(itemPrice + tipAmount, e_Quest_Activity_Type.CoinsCollect,false);

									MoveCustomer customer_ = customer.GetComponent<MoveCustomer>();
									// Sound placeholder - Customer Tip Voice
									if (GameManager.instance.RandomBoolean()) {
										// Voice index 4 plays for Normal or NoExpression,
										// otherwise 5, on a random half of serves.
										if (customer_.customerAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Normal") || customer_.customerAnimator.GetCurrentAnimatorStateInfo (0).IsName ("NoExpression")) {
											SoundManager.instance.PlayCustomerVoice (customer_.customerVoices [4]);
										}
										else
										{
											SoundManager.instance.PlayCustomerVoice (customer_.customerVoices [5]);	
										}
									}

									//for quest nOfAngryCustServ
									if(CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest") >= 6  && Global.IsQuestActivatedOnBoardingDone)
	                                {
										// Angry or Furious on layer 0 counts toward the
										// angry-customer quest, behind all four gates.
										if (customer_.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Angry") || customer_.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Furious"))
										{
	                                        if(CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 6)
	                                        {
	                                            CustomQuestManager.totalNoOfAngryCustServedInLoc++;
	                                        }
	                                        CustomQuestManager.totalNoOfAngryCustServed++;
										}
									}

									wrongDelivery = false;

									// Same stay-or-leave decision as in the other cases, keyed on
									// whether the customer has a special-item list.
									if (customer_.customerOrderedSpecialItem != null) {
										SpecialItemDetail specialItem = customer_.customerOrderedSpecialItem [0];
										if (!specialItem.IsTimeOver || !specialItem.IsServed) {
											if (!specialItem.IsOrdered) {
												int itemId = specialItem.ItemId;
												switch (itemId) {
												case 240:
													customer_.InstantiateKeyLimePie ();
													break;										
												}
											}
										}
										if (customer.GetComponent<CustomerCharacterstics> ().isWearingGlasses) {
											Global.noOfCustomerServedWearingGlasses++;
										}
									} else {
										int heartEyes = Random.Range (0, 2);
										customer_.isGoing = true;
										if (customer.GetComponent<CustomerCharacterstics> ().isWearingGlasses) {
											Global.noOfCustomerServedWearingGlasses++;
										}
										for (int sprites = 0; sprites < GameManager.instance.customerSpriteHandler [customer_.customerNumber].sprites.Length; sprites++) {
											GameManager.instance.customerSpriteHandler [customer_.customerNumber].sprites [sprites].GetComponent<SpriteRenderer> ().sortingLayerName = Global.defaultCharacterLayer [customer_.customerNumber];
										}
										customer_.target = customer_.customerGoingTarget [heartEyes];
									}
									CheckAllCoinsCollected ();
									// The delay is full minus remaining waiting time, stored with
									// the tip.
									Global.delayInDelivery = CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime-CustomerHandler.instance.customerDetails [customerID].WaitingTime;
									Global.tipAmount = tipAmount;
								}
								Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered;
								Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered-CustomerHandler.instance.customerDetails[customerID].NumberOfItemOrdered;
								Global.orderedItemsList = CustomerHandler.instance.customerDetails[customerID].ItemName;
								// The label for this case replaces any earlier itemServed value.
								Global.itemServed = "Lollipop";
								item.gameObject.SetActive(true);
								ResetCustomerOrderScale ();
								// The item's children are destroyed and the item itself stays
								// active for reuse.
								for (int index = 0; index < item.childCount; index ++)
								{
									Destroy (item.GetChild (index).gameObject);
								}
								Destroy(customer.GetChild(count).transform.gameObject);
								isItemSelected = false;
								// Only the reference is cleared; the selected object itself is
								// neither hidden nor reset in this case.
								if (itemSelected != null)
								{
									itemSelected = null;
								}
								if (selectedObject != null)
								{
									selectedObject.transform.localScale = new Vector3(scaleX,scaleY,selectedObject.transform.localScale.z);
									Destroy (selectedObject);
									// Setting count to 0 here makes the loop's decrement produce
									// −1, which ends the scan as long as customerDefaultChildCount
									// is not negative. It runs only when a dragged copy exists.
									count = 0;
									scaleX = 0;
									scaleY = 0;
									doScale = true;
									selectedObject = null;
								}
								matched = true;
								ResetCustomerOrderScale ();
							}
							break;
						
						// Case 242 repeats the 241 flow exactly, except that no sound effect is
						// played.
						case 242: // MUG
							if (item.GetComponent<ProductDetails> ().ID == 242){
								bool greenBarOnFirstCheck = false;
								if (customer.GetComponent<MoveCustomer> ().waitingBar.transform.localScale.y > 0.5f)
								{
									greenBarOnFirstCheck = true;
								}

								// CHECK FOR QUEST
								DailyQuestManager.OnEventForQuest<ProductDetails, e_Quest_Type>(item.GetComponent<ProductDetails>(), e_Quest_Type.Serve, greenBarOnFirstCheck);

								// Billing goes to both records, as in every matching case.
								int customerID = customer.GetComponent<CustomerID>().ID;
								itemPrice = item.GetComponent<ProductDetails>().price;
								itemXP = item.GetComponent<ProductDetails>().XP;
								CustomerHandler.instance.customerDetails[customerID].BillAmount += itemPrice;
								CustomerHandler.instance.customerDetailsForTotal[customerID].BillAmount += itemPrice;
								CustomerHandler.instance.customerDetails[customerID].XP += itemXP;
								CustomerHandler.instance.customerDetailsForTotal[customerID].XP += itemXP;
								// Same pending-list bookkeeping; an order with several entries of
								// 242 loses one per serve.
								int itemNumber = CustomerHandler.instance.customerDetails [customerID].NumberOfItemOrdered;
								if (itemNumber > 0)
								{
									for (int indexToBeRemoved = 0; indexToBeRemoved < itemNumber; indexToBeRemoved ++)
									{
										if (CustomerHandler.instance.customerDetails [customerID].ItemID [indexToBeRemoved] == customerProductID)
										{
											CustomerHandler.instance.customerDetails [customerID].ItemID.RemoveAt (indexToBeRemoved);
											break;
										}
}
									itemNumber --;
									if (itemNumber != 0)
									{
										CustomerHandler.instance.customerDetails [customerID].WaitingTime += increaseWaitingTime [itemNumber];
										customer.GetComponent<MoveCustomer> ().increaseBy = increaseWaitingTime [itemNumber] * customer.GetComponent<MoveCustomer> ().decreamentAmount;
										if (CustomerHandler.instance.customerDetails [customerID].WaitingTime > CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime)
										{
											CustomerHandler.instance.customerDetails [customerID].WaitingTime = CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime;
										}
									}
									CustomerHandler.instance.customerDetails [customerID].NumberOfItemOrdered = itemNumber;
								}
								if (itemNumber == 0)
								{
	                                Global.totalNoOfCustomersServed ++;
									Global.NoOfCustomersServedInAsiaStreat ++;
	                                if(CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest") >= 6 && Global.IsQuestActivatedOnBoardingDone)
	                                {
	                                    CustomQuestManager.totalCustServed++;
	                                    if(CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
	                                    {
	                                        CustomQuestManager.totalCustServedInLoc++;
	                                    }
	                                    if(CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered >= 2)
	                                    {
	                                        if(CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 6)
	                                        {
	                                            CustomQuestManager.served2orMoreOrderInLoc ++ ;
	                                        }
	                                        CustomQuestManager.served2orMoreOrder ++;
	                                    }
	                                }
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serveACustomers);
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve700Customers);
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve1500Customers);
									// Same halfway tip rule with the merchandise tip and
									// tipper-count mission check.
									if (CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime / 2f < CustomerHandler.instance.customerDetails[customerID].WaitingTime)
									{
										int amount = merchandiseTipAmount;
										tipAmount = amount;
										Global.noOfCustomersGaveTipInALevel ++;
										if (Global.noOfCustomersGaveTipInALevel >= CustomerHandler.instance.customerDetails.Count)
										{
											Global.isCollectTipFromEveryCustomerInBBQ = true;
											MissionSystemManager.instance.CheckMissions();
										}
									}
	                                CustomerHandler.instance.customerDetails[customerID].IsServed = true;
	                                CustomerHandler.instance.customerDetailsForTotal[customerID].IsServed = true;
	                                CustomerHandler.instance.customerDetails[customerID].TipAmount = tipAmount;
	                                CustomerHandler.instance.customerDetailsForTotal[customerID].TipAmount = tipAmount;
	                                Global.tipEarnedInCurrentLevel += tipAmount;
	                                Global.noOfCustomersServedInCurrentLevel ++;
	                                Global.totalTipsEarned += tipAmount;
									if (tipAmount > 0)
									{
										if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest") >= 6 && Global.IsQuestActivatedOnBoardingDone)
										{
	                                        CustomQuestManager.noOfCustGaveTips++;
	                                        if(CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
	                                        {
	                                            CustomQuestManager.noOfCustGaveTipsInLoc++;
	                                        }
	                                    }

										Global.noOfCustomerWhoPayedTipInALevel ++;
									}
									Global.totalTipRecievedInALevel += tipAmount;
									// Achivement Check for Earning 1000/3000/20000 Coins
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn1000CoinsInTips);
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn3000CoinsInTips);
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Earn20000Coins);
									//for Daily Quest
									DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(tipAmount, e_Quest_Activity_Type.TipsCollect,false);
									DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(itemPrice + tipAmount, e_Quest_Activity_Type.CoinsCollect,false);

									MoveCustomer customer_ = customer.GetComponent<MoveCustomer>();
									// Sound placeholder - Customer Tip Voice
									if (GameManager.instance.RandomBoolean()) {
										if (customer_.customerAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Normal") || customer_.customerAnimator.GetCurrentAnimatorStateInfo (0).IsName ("NoExpression")) {
											SoundManager.instance.PlayCustomerVoice (customer_.customerVoices [4]);
										}
										else
										{
											SoundManager.instance.PlayCustomerVoice (customer_.customerVoices [5]);	
										}
									}

									//for quest nOfAngryCustServ
									if(CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest") >= 6  && Global.IsQuestActivatedOnBoardingDone)
	                                {
										if (customer_.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Angry") || customer_.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Furious"))
										{
	                                        if(CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 6)
	                                        {
	                                            CustomQuestManager.totalNoOfAngryCustServedInLoc++;
	                                        }
	                                        CustomQuestManager.totalNoOfAngryCustServed++;
										}
									}
									wrongDelivery = false;

									if (customer_.customerOrderedSpecialItem != null) {
										SpecialItemDetail specialItem = customer_.customerOrderedSpecialItem [0];
										if (!specialItem.IsTimeOver || !specialItem.IsServed) {
											if (!specialItem.IsOrdered) {
												int itemId = specialItem.ItemId;
												switch (itemId) {
												case 240:
													customer_.InstantiateKeyLimePie ();
													break;
												}
											}
										}
										if (customer.GetComponent<CustomerCharacterstics> ().isWearingGlasses) {
											Global.noOfCustomerServedWearingGlasses++;
										}
									} else {
										int heartEyes = Random.Range (0, 2);
										customer_.isGoing = true;
										if (customer.GetComponent<CustomerCharacterstics> ().isWearingGlasses) {
											Global.noOfCustomerServedWearingGlasses++;
										}
										for (int sprites = 0; sprites < GameManager.instance.customerSpriteHandler [customer_.customerNumber].sprites.Length; sprites++) {
											GameManager.instance.customerSpriteHandler [customer_.customerNumber].sprites [sprites].GetComponent<SpriteRenderer> ().sortingLayerName = Global.defaultCharacterLayer [customer_.customerNumber];
										}
										customer_.target = customer_.customerGoingTarget [heartEyes];
									}
									CheckAllCoinsCollected ();
									Global.delayInDelivery = CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime-CustomerHandler.instance.customerDetails [customerID].WaitingTime;
									Global.tipAmount = tipAmount;
								}
								Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered;
								Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered-CustomerHandler.instance.customerDetails[customerID].NumberOfItemOrdered;
								Global.orderedItemsList = CustomerHandler.instance.customerDetails[customerID].ItemName;
								// This case's own label for itemServed.
								Global.itemServed = "Mug";
								item.gameObject.SetActive(true);
								ResetCustomerOrderScale ();
								for (int index = 0; index < item.childCount; index ++)
								{
									Destroy (item.GetChild (index).gameObject);
								}
								Destroy(customer.GetChild(count).transform.gameObject);
								isItemSelected = false;
								if (itemSelected != null)
								{
									itemSelected = null;
								}
								if (selectedObject != null)
								{
									selectedObject.transform.localScale = new Vector3(scaleX,scaleY,selectedObject.transform.localScale.z);
									Destroy (selectedObject);
									// Same early end of the scan as in 241 when a dragged copy was
									// present.
									count = 0;
									scaleX = 0;
									scaleY = 0;
									doScale = true;
									selectedObject = null;
								}
								matched = true;
								ResetCustomerOrderScale ();
							}
							break;

						// Case 243 repeats the 241 flow, including the same sound state.
						case 243: // COTTON CANDY
							if (item.GetComponent<ProductDetails> ().ID == 243){
								bool greenBarOnFirstCheck = false;
								if (customer.GetComponent<MoveCustomer> ().waitingBar.transform.localScale.y > 0.5f)
								{
									greenBarOnFirstCheck = true;
								}

								// CHECK FOR QUEST
								DailyQuestManager.OnEventForQuest<ProductDetails, e_Quest_Type>(item.GetComponent<ProductDetails>(), e_Quest_Type.Serve, greenBarOnFirstCheck);

								int customerID = customer.GetComponent<CustomerID>().ID;
								itemPrice = item.GetComponent<ProductDetails>().price;
								itemXP = item.GetComponent<ProductDetails>().XP;
								CustomerHandler.instance.customerDetails[customerID].BillAmount += itemPrice;
								CustomerHandler.instance.customerDetailsForTotal[customerID].BillAmount += itemPrice;
								CustomerHandler.instance.customerDetails[customerID].XP += itemXP;
								CustomerHandler.instance.customerDetailsForTotal[customerID].XP += itemXP;
								// Sound placeholder
								SoundManager.instance.PlaySFX (SoundState.SFX_BBQ_LOLLIPOP_PICK);
								int itemNumber = CustomerHandler.instance.customerDetails [customerID].NumberOfItemOrdered;
								if (itemNumber > 0)
								{
									for (int indexToBeRemoved = 0; indexToBeRemoved < itemNumber; indexToBeRemoved ++)
									{
										if (CustomerHandler.instance.customerDetails [customerID].ItemID [indexToBeRemoved] == customerProductID)
										{
											CustomerHandler.instance.customerDetails [customerID].ItemID.RemoveAt (indexToBeRemoved);
											break;
										}
									}
									itemNumber --;
									if (itemNumber != 0)
									{
										CustomerHandler.instance.customerDetails [customerID].WaitingTime += increaseWaitingTime [itemNumber];
										customer.GetComponent<MoveCustomer> ().increaseBy = increaseWaitingTime [itemNumber] * customer.GetComponent<MoveCustomer> ().decreamentAmount;
										if (CustomerHandler.instance.customerDetails [customerID].WaitingTime > CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime)
										{
											CustomerHandler.instance.customerDetails [customerID].WaitingTime = CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime;
										}
									}
									CustomerHandler.instance.customerDetails [customerID].NumberOfItemOrdered = itemNumber;
								}
								if (itemNumber == 0)
								{
	                                Global.totalNoOfCustomersServed ++;
									Global.NoOfCustomersServedInAsiaStreat ++;
	                                if(CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest") >= 6 && Global.IsQuestActivatedOnBoardingDone)
	                                {
	                                    CustomQuestManager.totalCustServed++;
	                                    if(CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
	                                    {
	                                        CustomQuestManager.totalCustServedInLoc++;
	                                    }
	                                    if(CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered >= 2)
	                                    {
	                                        if(CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 6)
	                                        {
	                                            CustomQuestManager.served2orMoreOrderInLoc ++ ;
	                                        }
	                                        CustomQuestManager.served2orMoreOrder ++;
	                                    }
	                                }
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serveACustomers);
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve700Customers);
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve1500Customers);
									// Same halfway tip rule; for example, a full time of 30 with
									// 16 remaining passes because 15 < 16.
									if (CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime / 2f < CustomerHandler.instance.customerDetails[customerID].WaitingTime)
									{
										int amount = merchandiseTipAmount;
										tipAmount = amount;
										Global.noOfCustomersGaveTipInALevel ++;
										if (Global.noOfCustomersGaveTipInALevel >= CustomerHandler.instance.customerDetails.Count)
										{
											Global.isCollectTipFromEveryCustomerInBBQ = true;
											MissionSystemManager.instance.CheckMissions();
										}
									}
	                                CustomerHandler.instance.customerDetails[customerID].IsServed = true;
	                                CustomerHandler.instance.customerDetailsForTotal[customerID].IsServed = true;
	                                CustomerHandler.instance.customerDetails[customerID].TipAmount = tipAmount;
	                                CustomerHandler.instance.customerDetailsForTotal[customerID].TipAmount = tipAmount;
	                                Global.tipEarnedInCurrentLevel += tipAmount;
	                                Global.noOfCustomersServedInCurrentLevel ++;
	                                Global.totalTipsEarned += tipAmount;
									if (tipAmount > 0)
									{
										if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest") >= 6 && Global.IsQuestActivatedOnBoardingDone)
										{
	                                        CustomQuestManager.noOfCustGaveTips++;
	                                        if(CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
	                                        {
	                                            CustomQuestManager.noOfCustGaveTipsInLoc++;
	                                        }
	                                    }
										Global.noOfCustomerWhoPayedTipInALevel ++;
									}
									Global.totalTipRecievedInALevel += tipAmount;
									// Achivement Check for Earning 1000/3000/20000 Coins
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn1000CoinsInTips);
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn3000CoinsInTips);
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Earn20000Coins);
								
									//for Daily Quest
									DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(tipAmount, e_Quest_Activity_Type.TipsCollect,false);
									DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(itemPrice + tipAmount, e_Quest_Activity_Type.CoinsCollect,false);

									MoveCustomer customer_ = customer.GetComponent<MoveCustomer>();
									// Sound placeholder - Customer Tip Voice
									if (GameManager.instance.RandomBoolean()) {
										if (customer_.customerAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Normal") || customer_.customerAnimator.GetCurrentAnimatorStateInfo (0).IsName ("NoExpression")) {
											SoundManager.instance.PlayCustomerVoice (customer_.customerVoices [4]);
										}
										else
										{
											SoundManager.instance.PlayCustomerVoice (customer_.customerVoices [5]);	
										}
									}

									//for quest nOfAngryCustServ

									if(CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest") >= 6  && Global.IsQuestActivatedOnBoardingDone)
	                                {
										if (customer_.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Angry") || customer_.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Furious"))
										{
	                                        if(CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 6)
	                                        {
	                                            CustomQuestManager.totalNoOfAngryCustServedInLoc++;
	                                        }
	                                        CustomQuestManager.totalNoOfAngryCustServed++;
										}
									}
									wrongDelivery = false;

									if (customer_.customerOrderedSpecialItem != null) {
										SpecialItemDetail specialItem = customer_.customerOrderedSpecialItem [0];
										if (!specialItem.IsTimeOver || !specialItem.IsServed) {
											if (!specialItem.IsOrdered) {
												int itemId = specialItem.ItemId;
												switch (itemId) {
												case 240:
													customer_.InstantiateKeyLimePie ();
													break;										
												}
											}
										}
										if (customer.GetComponent<CustomerCharacterstics> ().isWearingGlasses) {
											Global.noOfCustomerServedWearingGlasses++;
										}
									} else {
										int heartEyes = Random.Range (0, 2);
										customer_.isGoing = true;
										if (customer.GetComponent<CustomerCharacterstics> ().isWearingGlasses) {
											Global.noOfCustomerServedWearingGlasses++;
										}
										for (int sprites = 0; sprites < GameManager.instance.customerSpriteHandler [customer_.customerNumber].sprites.Length; sprites++) {
											GameManager.instance.customerSpriteHandler [customer_.customerNumber].sprites [sprites].GetComponent<SpriteRenderer> ().sortingLayerName = Global.defaultCharacterLayer [customer_.customerNumber];
										}
										customer_.target = customer_.customerGoingTarget [heartEyes];
									}
									CheckAllCoinsCollected ();
									Global.delayInDelivery = CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime-CustomerHandler.instance.customerDetails [customerID].WaitingTime;
									Global.tipAmount = tipAmount;
								}
								Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered;
								Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered-CustomerHandler.instance.customerDetails[customerID].NumberOfItemOrdered;
								Global.orderedItemsList = CustomerHandler.instance.customerDetails[customerID].ItemName;
								// This case's own label for itemServed.
								Global.itemServed = "cotton_candy";
								item.gameObject.SetActive(true);
								ResetCustomerOrderScale ();
								for (int index = 0; index < item.childCount; index ++)
								{
									Destroy (item.GetChild (index).gameObject);
								}
								Destroy(customer.GetChild(count).transform.gameObject);
								isItemSelected = false;
								if (itemSelected != null)
								{
									itemSelected = null;
								}
								if (selectedObject != null)
								{
									selectedObject.transform.localScale = new Vector3(scaleX,scaleY,selectedObject.transform.localScale.z);
									Destroy (selectedObject);
									// Same early end of the scan as in the two cases above.
									count = 0;
									scaleX = 0;
									scaleY = 0;
									doScale = true;
									selectedObject = null;
								}
								matched = true;
								ResetCustomerOrderScale ();
							}
							break;

						// Case 244 repeats the 242 flow: merchandise tip and no sound effect on
						// delivery.
						case 244: // CAP
							if (item.GetComponent<ProductDetails> ().ID == 244){
								bool greenBarOnFirstCheck = false;
								if (customer.GetComponent<MoveCustomer> ().waitingBar.transform.localScale.y > 0.5f)
								{
									greenBarOnFirstCheck = true;
								}

								// CHECK FOR QUEST
								DailyQuestManager.OnEventForQuest<ProductDetails, e_Quest_Type>(item.GetComponent<ProductDetails>(), e_Quest_Type.Serve, greenBarOnFirstCheck);

								int customerID = customer.GetComponent<CustomerID>().ID;
								itemPrice = item.GetComponent<ProductDetails>().price;
								itemXP = item.GetComponent<ProductDetails>().XP;
								CustomerHandler.instance.customerDetails[customerID].BillAmount += itemPrice;
								CustomerHandler.instance.customerDetailsForTotal[customerID].BillAmount += itemPrice;
								CustomerHandler.instance.customerDetails[customerID].XP += itemXP;
								CustomerHandler.instance.customerDetailsForTotal[customerID].XP += itemXP;
								int itemNumber = CustomerHandler.instance.customerDetails [customerID].NumberOfItemOrdered;
								if (itemNumber > 0)
								{
									for (int indexToBeRemoved = 0; indexToBeRemoved < itemNumber; indexToBeRemoved ++)
									{
										if (CustomerHandler.instance.customerDetails [customerID].ItemID [indexToBeRemoved] == customerProductID)
										{
											CustomerHandler.instance.customerDetails [customerID].ItemID.RemoveAt (indexToBeRemoved);
											break;
										}
									}
									itemNumber --;
									if (itemNumber != 0)
									{
										CustomerHandler.instance.customerDetails [customerID].WaitingTime += increaseWaitingTime [itemNumber];
										customer.GetComponent<MoveCustomer> ().increaseBy = increaseWaitingTime [itemNumber] * customer.GetComponent<MoveCustomer> ().decreamentAmount;
										if (CustomerHandler.instance.customerDetails [customerID].WaitingTime > CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime)
										{
											CustomerHandler.instance.customerDetails [customerID].WaitingTime = CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime;
										}
									}
									CustomerHandler.instance.customerDetails [customerID].NumberOfItemOrdered = itemNumber;
								}
								if (itemNumber == 0)
								{
	                                Global.totalNoOfCustomersServed ++;
									Global.NoOfCustomersServedInAsiaStreat ++;
	                                if(CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest") >= 6 && Global.IsQuestActivatedOnBoardingDone)
	                                {
	                                    CustomQuestManager.totalCustServed++;
	                                    if(CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
	                                    {
	                                        CustomQuestManager.totalCustServedInLoc++;
	                                    }
	                                    if(CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered >= 2)
	                                    {
	                                        if(CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 6)
	                                        {
	                                            CustomQuestManager.served2orMoreOrderInLoc ++ ;
	                                        }
	                                        CustomQuestManager.served2orMoreOrder ++;
	                                    }
	                                }
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serveACustomers);
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve700Customers);
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve1500Customers);
									// Same halfway tip rule and tipper-count mission check as
									// cases 241 to 243.
									if (CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime / 2f < CustomerHandler.instance.customerDetails[customerID].WaitingTime)
									{
										int amount = merchandiseTipAmount;
										tipAmount = amount;
										Global.noOfCustomersGaveTipInALevel ++;
										if (Global.noOfCustomersGaveTipInALevel >= CustomerHandler.instance.customerDetails.Count)
										{
											Global.isCollectTipFromEveryCustomerInBBQ = true;
											MissionSystemManager.instance.CheckMissions();
										}
									}
	                                CustomerHandler.instance.customerDetails[customerID].IsServed = true;
	                                CustomerHandler.instance.customerDetailsForTotal[customerID].IsServed = true;
	                                CustomerHandler.instance.customerDetails[customerID].TipAmount = tipAmount;
	                                CustomerHandler.instance.customerDetailsForTotal[customerID].TipAmount = tipAmount;
	                                Global.tipEarnedInCurrentLevel += tipAmount;
	                                Global.noOfCustomersServedInCurrentLevel ++;
	                                Global.totalTipsEarned += tipAmount;
									if (tipAmount > 0)
									{
										if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest") >= 6 && Global.IsQuestActivatedOnBoardingDone)
										{
	                                        CustomQuestManager.noOfCustGaveTips++;
	                                        if(CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
	                                        {
	                                            CustomQuestManager.noOfCustGaveTipsInLoc++;
	                                        }
	                                    }

										Global.noOfCustomerWhoPayedTipInALevel ++;
									}
									Global.totalTipRecievedInALevel += tipAmount;
									// Achivement Check for Earning 1000/3000/20000 Coins
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn1000CoinsInTips);
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn3000CoinsInTips);
									GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Earn20000Coins);
								
									//for Daily Quest
									DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(tipAmount, e_Quest_Activity_Type.TipsCollect,false);
									DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(itemPrice + tipAmount, e_Quest_Activity_Type.CoinsCollect,false);

									MoveCustomer customer_ = customer.GetComponent<MoveCustomer>();
									// Sound placeholder - Customer Tip Voice
									if (GameManager.instance.RandomBoolean()) {
										if (customer_.customerAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Normal") || customer_.customerAnimator.GetCurrentAnimatorStateInfo (0).IsName ("NoExpression")) {
											SoundManager.instance.PlayCustomerVoice (customer_.customerVoices [4]);
										}
										else
										{
											SoundManager.instance.PlayCustomerVoice (customer_.customerVoices [5]);	
										}
									}

									//for quest nOfAngryCustServ
									if(CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest") >= 6  && Global.IsQuestActivatedOnBoardingDone)
	                                {
										if (customer_.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Angry") || customer_.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Furious"))
										{
	                                        if(CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 6)
	                                        {
	                                            CustomQuestManager.totalNoOfAngryCustServedInLoc++;
	                                        }
	                                        CustomQuestManager.totalNoOfAngryCustServed++;
										}
									}
									wrongDelivery = false;

									if (customer_.customerOrderedSpecialItem != null) {
										SpecialItemDetail specialItem = customer_.customerOrderedSpecialItem [0];
										if (!specialItem.IsTimeOver || !specialItem.IsServed) {
											if (!specialItem.IsOrdered) {
												int itemId = specialItem.ItemId;
												switch (itemId) {
												case 240:
													customer_.InstantiateKeyLimePie ();
													break;										
												}
											}
										}
										if (customer.GetComponent<CustomerCharacterstics> ().isWearingGlasses) {
											Global.noOfCustomerServedWearingGlasses++;
										}
									} else {
										int heartEyes = Random.Range (0, 2);
										customer_.isGoing = true;
										if (customer.GetComponent<CustomerCharacterstics> ().isWearingGlasses) {
											Global.noOfCustomerServedWearingGlasses++;
										}
										for (int sprites = 0; sprites < GameManager.instance.customerSpriteHandler [customer_.customerNumber].sprites.Length; sprites++) {
											GameManager.instance.customerSpriteHandler [customer_.customerNumber].sprites [sprites].GetComponent<SpriteRenderer> ().sortingLayerName = Global.defaultCharacterLayer [customer_.customerNumber];
										}
										customer_.target = customer_.customerGoingTarget [heartEyes];
									}
									CheckAllCoinsCollected ();
									Global.delayInDelivery = CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime-CustomerHandler.instance.customerDetails [customerID].WaitingTime;
									Global.tipAmount = tipAmount;
								}
								Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered;
								Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered-CustomerHandler.instance.customerDetails[customerID].NumberOfItemOrdered;
								Global.orderedItemsList = CustomerHandler.instance.customerDetails[customerID].ItemName;
								// This case's own label for itemServed.
								Global.itemServed = "cap";
								item.gameObject.SetActive(true);
								ResetCustomerOrderScale ();
								for (int index = 0; index < item.childCount; index ++)
								{
									Destroy (item.GetChild (index).gameObject);
								}
								Destroy(customer.GetChild(count).transform.gameObject);
								isItemSelected = false;
								if (itemSelected != null)
								{
									itemSelected = null;
								}
								if (selectedObject != null)
								{
									selectedObject.transform.localScale = new Vector3(scaleX,scaleY,selectedObject.transform.localScale.z);
									Destroy (selectedObject);
									// Same early end of the scan when a dragged copy exists.
									count = 0;
									scaleX = 0;
									scaleY = 0;
									doScale = true;
									selectedObject = null;
								}
								matched = true;
								ResetCustomerOrderScale ();
							}
							break;
						//~~Beverages
						
						//~~Special Items
						case 240:
						// Case 240 credits the customer only while element 0 of their special-item
						// list is ordered and not timed out. It never decrements
						// NumberOfItemOrdered, never destroys the order child and never finalises
						// the customer.
						if (item.GetComponent<ProductDetails> ().ID == 240)
						{
								bool greenBarOnFirstCheck = false;
								if (customer.GetComponent<MoveCustomer> ().waitingBar.transform.localScale.y > 0.5f)
								{
									greenBarOnFirstCheck = true;
								}

								// CHECK FOR QUEST
								DailyQuestManager.OnEventForQuest<ProductDetails, e_Quest_Type>(item.GetComponent<ProductDetails>(), e_Quest_Type.Serve, greenBarOnFirstCheck);

								//~ Analytics
								AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.special_item_sold);

							// The daily-quest and analytics events above fire on every matching
							// 240 delivery, before these checks decide whether the customer is
							// actually credited.
							MoveCustomer findCustomer = customer.GetComponent<MoveCustomer> ();
							if (findCustomer.customerOrderedSpecialItem != null)
							{
								if (findCustomer.customerOrderedSpecialItem [0].IsOrdered)
								{
									if(!findCustomer.customerOrderedSpecialItem[0].IsTimeOver)
									{
										// The served flags use MoveCustomer.customerID while
										// billing uses the CustomerID component, so both must
										// point at the same record.
										findCustomer.customerOrderedSpecialItem[0].IsServed = true;
										CustomerHandler.instance.customerDetails[findCustomer.customerID].IsServedSpecialItem = true;
										CustomerHandler.instance.customerDetailsForTotal[findCustomer.customerID].IsServedSpecialItem = true;

										int customerID = customer.GetComponent<CustomerID>().ID;
										itemPrice = item.GetComponent<ProductDetails> ().price;
										itemXP = item.GetComponent<ProductDetails>().XP;
										CustomerHandler.instance.customerDetails[customerID].BillAmount += itemPrice;
										CustomerHandler.instance.customerDetailsForTotal[customerID].BillAmount += itemPrice;
										CustomerHandler.instance.customerDetails[customerID].XP += itemXP;
										CustomerHandler.instance.customerDetailsForTotal[customerID].XP += itemXP;
										// wrongDelivery is cleared only when the special item is
										// credited.
										wrongDelivery = false;
										SoundManager.instance.PlaySFX (SoundState.SFX_SELECT_APPETIZER);
										// Removes the customer's special item once it is credited.
										findCustomer.DestroySpecialItem ();
										// The summary globals are written from the unchanged
										// pending count, so a special item does not change
										// totalItemsServed.
										Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered;
										Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered-CustomerHandler.instance.customerDetails[customerID].NumberOfItemOrdered;
										Global.orderedItemsList = CustomerHandler.instance.customerDetails[customerID].ItemName;
										Global.itemServed = "MiniKeyLimePie";
									}
								}
							}			
							// The clean-up below runs whenever the IDs match, even if the special
							// order was not credited, and matched is set in both cases.
							item.gameObject.SetActive(true);
							ResetCustomerOrderScale ();
							for (int index = 0; index < item.childCount; index ++)
							{
								Destroy (item.GetChild (index).gameObject);
							}
							isItemSelected = false;
							if (itemSelected != null)
							{
								// The selection is hidden, its parent's SpecialItem2 is reset, and
								// its sprite renderer is turned back on before the reference is
								// cleared. The selection must therefore sit under an object with
								// SpecialItem2.
								itemSelected.SetActive (false);
								itemSelected.transform.parent.GetComponent<SpecialItem2> ().ResetAfterRightDelivery ();
								itemSelected.GetComponent <SpriteRenderer> ().enabled = true;
								itemSelected = null;
							}
							if (selectedObject != null)
							{
								selectedObject.transform.localScale = new Vector3(scaleX,scaleY,selectedObject.transform.localScale.z);
								Destroy (selectedObject);
								scaleX = 0;
								scaleY = 0;
								doScale = true;
								selectedObject = null;
							}
							matched = true;
						}
						break; 
						//~~Special Items
					}
				}
			}
		}
		// matched is a class field that this method only ever sets to true. Because nothing here
		// clears it, a value left over from an earlier call also triggers this block.
		if (matched)
		{
			// Every entry in scaleCustomers gets its stored original X and Y scale back with Z set
			// to 1. customerScaledObj is cleared on each pass, which has the same effect as
			// clearing it once.
			for (int count = 0; count < scaleCustomers.Length; count ++)
			{
				scaleCustomers [count].customerobj.localScale = new Vector3(scaleCustomers [count].originalScaleX,scaleCustomers [count].originalScaleY,1);
				customerScaledObj = null;
			}
			// Runs once more after the customer scales are restored, so the order display is also
			// reset after the last match.
			ResetCustomerOrderScale ();
		}
	}
}
