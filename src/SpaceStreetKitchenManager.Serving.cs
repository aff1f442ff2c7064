/*
 * Decides what happens when a carried item is dropped on a customer in the space-street kitchen,
 * matching it against the order icons attached as extra children of the customer's transform. A
 * match bills the customer, records XP, extends or caps their patience, and updates daily quests,
 * achievements, missions and many counters on Global. Clearing the last icon finishes the
 * customer, who then either leaves or waits for a special item. It works on state shared across
 * this partial class: matched, isItemSelected, selectedObject, itemSelected, scaleX, scaleY,
 * doScale and wrongDelivery. It ends by restoring scaled customers when the matched flag is set.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class SpaceStreetKitchenManager : MonoBehaviour
{
	/// <summary>
	/// Handles two kinds of item: one carrying a ProductManager (the plated dishes) and one
	/// carrying only a ProductDetails (the drink, kebab and special item). ProductManager is
	/// checked first, so an item with both components takes the main-dish path. It only ever sets
	/// matched to true and never clears it. The block after the loop therefore also runs when
	/// matched was left true by an earlier call.
	/// </summary>
	private void CheckProduct(Transform customer, Transform item)
    {
        // Children up to customerDefaultChildCount belong to the customer itself. Any further
        // children are order icons, so a customer with no pending icons skips straight to the
        // matched check at the end.
        if (customer.childCount > CustomerHandler.customerDefaultChildCount)
        {
            // The loop runs from the last child down so that destroying a matched icon does not
            // shift the indices still to be visited. It does not stop after a match, but the
            // matched item is cleared (its ID reset), so it fills only one icon.
            for (int customerIndex = customer.childCount - 1; 
                customerIndex > CustomerHandler.customerDefaultChildCount - 1; customerIndex--)
            {
                // Every child past the default ones is expected to carry a ProductDetails
                // component. A child without one makes this line throw before any comparison is
                // made.
                int productId =
                    customer.GetChild(customerIndex).GetComponent<ProductDetails>().ID;
                // tip starts at zero for every icon visited. It only becomes non-zero when this
                // serve finishes the whole order quickly enough.
                int tip = 0;
          
                // The two-step check (component present, then productID equal) means a
                // ProductManager item only reacts to the icon whose ID matches its own productID.
                if (item.GetComponent<ProductManager>())
                {
                    if (item.GetComponent<ProductManager>().productID == productId)
                    {
	                    // A serve counts as quick while the waiting bar's vertical scale is still
	                    // above 0.5. That is, more than half of the bar remains.
	                    bool _IsQuickServe = false;
	                    if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > 0.5f)
	                    {
		                    _IsQuickServe = true;
	                    }
	                    
	                    // Only this main-dish path passes the served item itself to the Serve
	                    // quest. The other branches pass a freshly made ProductDetails with a
	                    // fixed ID instead.
	                    DailyQuestManager.OnEventForQuest<ProductManager, e_Quest_Type>(item.GetComponent<ProductManager>(), e_Quest_Type.Serve, _IsQuickServe);
                        // IDs 650 to 673 are plated: the plate under the item is reset. This needs
                        // the item's parent to carry PlateDetails. An ID outside this range leaves
                        // the plate untouched.
                        switch (productId)
                        {
                            case 650:
                            case 651:
                            case 652:
                            case 653:
                            case 654:
                            case 655:
                            case 656:
                            case 657:
                            case 658:
                            case 659:
                            case 660:
                            case 661:
	                        case 662:
	                        case 663:
	                        case 664:
	                        case 665:
	                        case 666:
	                        case 667:
	                        case 668:
	                        case 669:
	                        case 670:
	                        case 671:
	                        case 672:
							case 673:

                                // ResetPlate runs before billing, so the plate is freed even
                                // though the item object itself stays active further down.
                                item.parent.GetComponent<PlateDetails>().ResetPlate();
		                        // Within the plated range, only IDs 666 to 673 feed the six-second
		                        // counter. The inner break exits only this inner switch, and the
		                        // outer break follows.
		                        switch (productId)
		                        {
			                        case 666:
			                        case 667:
			                        case 668:
			                        case 669:
			                        case 670:
			                        case 671:
			                        case 672:
			                        case 673:
				                        
				                        // The first serve in a burst, made while the counter is
				                        // zero, schedules the check six seconds later. Serves made
				                        // while the counter is already above zero only add to it
				                        // and do not schedule another check.
				                        if (Global.noOfAstroBurritoServedIn6Seconds == 0)
				                        {
					                        Invoke(nameof(CheckNoOfAstroBurritoServedIn6Seconds),6);
				                        }
				                        Global.noOfAstroBurritoServedIn6Seconds ++;
				                        break;
		                        }
		                        break;
                        }
						
	                    // Second pass over the same ID for timed counters. 650 to 657 feed both
	                    // steak counters, while 658 to 665 are listed but change nothing.
	                    switch (productId)
	                    {
		                    case 650:
		                    case 651:
		                    case 652:
		                    case 653:
		                    case 654:
		                    case 655:
		                    case 656:
		                    case 657:
			                    // Same windowing as the burrito counter: only the serve that finds
			                    // the counter at zero schedules the four-second check.
			                    if (Global.noOfStartSteakServedIn4Seconds == 0)
			                    {
				                    Invoke(nameof(CheckNoOfStartSteakServedIn4Seconds),4);
			                    }

			                    Global.noOfStartSteakServedIn4Seconds++;
			                    Global.noOfStartSteakServedIn10Seconds ++;

			                    // The ten-second counter has no timer of its own here. Its check
			                    // runs at once each time the count is 4 or more, so the 4th, 5th
			                    // and later steak serves all call it.
			                    if (Global.noOfStartSteakServedIn10Seconds >= 4)
			                    {
				                    CheckNoOfStartSteakServedIn10Seconds();
			                    }
			                    break;
		                    case 658:
		                    case 659:
		                    case 660:
		                    case 661:
		                    case 662:
		                    case 663:
		                    case 664:
		                    case 665:
								break;
	                    }

	                    // Counts every matched ProductManager serve, plated or not, and whether or
	                    // not it finishes the customer.
	                    Global.NoOfMainDishesServedInSpaceStreet++;
                       
                        // customerId indexes both detail lists. customerDetails holds the running
                        // values, such as remaining items and remaining waiting time, while
                        // customerDetailsForTotal keeps the full order's values used as caps and
                        // totals.
                        int customerId = customer.GetComponent<CustomerID>().ID;
                        int price = item.GetComponent<ProductManager>().productPrice;
                        int customeXP = item.GetComponent<ProductManager>().XP;

                        // Bill and XP are added to both lists on every matched item, not only on
                        // the last one.
                        CustomerHandler.instance.customerDetails[customerId].BillAmount += price;
                        CustomerHandler.instance.customerDetails[customerId].XP += customeXP;
                        CustomerHandler.instance.customerDetailsForTotal[customerId].BillAmount += price;
                        CustomerHandler.instance.customerDetailsForTotal[customerId].XP += customeXP;
                        SoundManager.instance.PlaySFX(SoundState.SFX_FOOD_DELIVERY);
                        // size is how many items the customer still wants before this serve. If it
                        // is already zero, the removal and patience steps are skipped and the
                        // customer is treated as finished below.
                        int size = CustomerHandler.instance.customerDetails[customerId].NumberOfItemOrdered;
                        if (size > 0)
                        {
                            // Removes only the first ItemID equal to productId. With duplicates,
                            // such as two orders of the same dish, one serve takes away just one
                            // entry.
                            for (int i = 0; i < size; i++)
                            {
                                if (CustomerHandler.instance.customerDetails[customerId].ItemID[i] == productId)
                                {
                                    CustomerHandler.instance.customerDetails[customerId].ItemID.RemoveAt(i);
                                    break;
                                }
                            }

                            // The remaining count drops by one even if no ItemID matched in the
                            // loop above.
                            size--;
                            if (size != 0)
                            {
                                // The bonus comes from increaseWaitingTime, indexed by the items
                                // still left. For example, with 3 ordered and one served, size is
                                // 2, so increaseWaitingTime[2] is added. increaseWaitingTime needs
                                // at least as many entries as the largest remaining count.
                                CustomerHandler.instance.customerDetails[customerId].WaitingTime +=
                                    increaseWaitingTime[size];
                                // increaseBy is the same bonus expressed in the customer's bar
                                // units, that is the bonus times decreamentAmount.
                                customer.GetComponent<MoveCustomer>().increaseBy = 
                                    increaseWaitingTime[size] * customer.GetComponent<MoveCustomer>().decreamentAmount;

                                // Patience is capped at the full waiting time stored in
                                // customerDetailsForTotal, so repeated bonuses can never push the
                                // bar past its starting length.
                                if (CustomerHandler.instance.customerDetails[customerId].WaitingTime >
                                    CustomerHandler.instance.customerDetailsForTotal[customerId].WaitingTime)
                                {
                                    CustomerHandler.instance.customerDetails[customerId].WaitingTime =
                                        CustomerHandler.instance.customerDetailsForTotal[customerId].WaitingTime;
                                }
                            }
                            // The new remaining count is written back only when there was
                            // something left to serve.
                            CustomerHandler.instance.customerDetails[customerId].NumberOfItemOrdered = size;
                        }

                        // Reached when this serve cleared the last wanted item, or when the count
                        // was already zero on entry.
                        if (size == 0)
                        {
                            // Served-customer counters rise before the achievement checks, so the
                            // checks see the new totals.
                            Global.totalNoOfCustomersServed++;
                            Global.NoOfCustomerServedInSpaceStreet++;
                            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serveACustomers);
                            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve700Customers);
                            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve1500Customers);

                            // A tip is given only if more than half the patience is left. For
                            // example, with a total of 60 and 35 remaining, 60 / 2 = 30 < 35, so a
                            // tip is given. With 25 remaining, no tip is given.
                            if (CustomerHandler.instance.customerDetailsForTotal[customerId].WaitingTime / 2 <
                                CustomerHandler.instance.customerDetails[customerId].WaitingTime)
                            {
                                // The tip is a fixed 4 coins.
                                int randomTip = 4;
                                tip = randomTip;
                                Global.noOfCustomersGaveTipInALevel++;
	                           
	                            // When the number of tipping customers reaches the number of
	                            // entries in customerDetails, the tip-from-everyone flag is set
	                            // and missions are re-checked. Each later tipping customer
	                            // triggers the check again.
	                            if (Global.noOfCustomersGaveTipInALevel >= CustomerHandler.instance.customerDetails.Count)
	                            {
		                            Global.isCollectTipFromEveryCustomerInSpaceStreet = true;
		                            MissionSystemManager.instance.CheckMissions();
	                            }
                            }

                            // Both lists are marked served and given the same tip, so later reads
                            // of either list agree.
                            CustomerHandler.instance.customerDetails[customerId].IsServed = true;
                            CustomerHandler.instance.customerDetailsForTotal[customerId].IsServed = true;
                            CustomerHandler.instance.customerDetails[customerId].TipAmount = tip;
                            CustomerHandler.instance.customerDetailsForTotal[customerId].TipAmount = tip;
                            Global.tipEarnedInCurrentLevel += tip;
                            Global.noOfCustomersServedInCurrentLevel++;
                            Global.totalTipsEarned += tip;
                            // Customers who were served without a tip add to the served counter
                            // but not to this one.
                            if (tip > 0)
                            {
                                Global.noOfCustomerWhoPayedTipInALevel++;
                            }
                            Global.totalTipRecievedInALevel += tip;
                            // Only the price of the final item is added here, and only on this
                            // main-dish path. Earlier items of the same order are billed above but
                            // not added to this total.
                            Global.totalNoOfCoinsEarnedFromServingPasta += price;
                            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn1000CoinsInTips);
                            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn3000CoinsInTips);
                            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Earn20000Coins);

                            // The quest events fire only when the customer is finished. Coins are
                            // the last item's price plus the tip. For example, a price of 20 with
                            // a tip of 4 reports 24.
                            DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(tip, e_Quest_Activity_Type.TipsCollect, false);
                            DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(price + tip, e_Quest_Activity_Type.CoinsCollect, false);

                            var customerGameObj = customer.GetComponent<MoveCustomer>();
                            // Half the time, roughly, a reaction voice plays. Voice 4 is used when
                            // animator layer 0 is in the Normal or NoExpression state, and voice 5
                            // otherwise, so customerVoices needs at least six entries.
                            if (GameManager.instance.RandomBoolean())
	                        {
		                        if (customerGameObj.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Normal") || customerGameObj.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("NoExpression"))
		                        {
			                        SoundManager.instance.PlayCustomerVoice(customerGameObj.customerVoices[4]);

		                        }
		                        else
		                        {
			                        SoundManager.instance.PlayCustomerVoice(customerGameObj.customerVoices[5]);

		                        }
	                        }

                            // Any earlier wrong-delivery state is cleared once a customer is fully
                            // served.
                            wrongDelivery = false;
                            // A customer with a special-item list stays and does not get isGoing.
                            // One without a list is sent away at once to one of two exit targets.
                            if (customerGameObj.customerOrderedSpecialItem != null)
                            {
                                SpecialItemDetail splItem =
                                    customerGameObj.customerOrderedSpecialItem[0];
                                // This test fails only when the special item is both timed out and
                                // served. In every other state the churros can still be offered if
                                // they are not yet ordered.
                                if ((splItem.IsTimeOver == false) || (splItem.IsServed == false))
                                {
                                    if (splItem.IsOrdered == false)
                                    {
                                        int specialItemId = splItem.ItemId;
                                        switch (specialItemId)
                                        {
                                            // Only ID 674 creates anything. Any other special ID
                                            // falls through with no effect.
                                            case 674: // Tessract churros
                                                customerGameObj.InstantiateTessaractChurros();
                                                break;
                                        }
                                    }
                                }

                                // The glasses counter is raised in both the staying and the
                                // leaving branch, so each finished customer wearing glasses is
                                // counted once.
                                if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
	                            {
		                            Global.noOfCustomerServedWearingGlasses++;
	                            }
                            }
                            else
                            {
	                            // Random.Range with int arguments excludes the upper bound, so
	                            // random is 0 or 1 and customerGoingTarget needs at least two
	                            // entries.
	                            var random = Random.Range(0, 2);
	                            customerGameObj.isGoing = true;
	                            if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
	                            {
		                            Global.noOfCustomerServedWearingGlasses++;
	                            }
	                            // Every sprite of this customer model goes back to its default
	                            // sorting layer before walking off. Global.defaultCharacterLayer
	                            // is indexed by the same customerNumber.
	                            for (int a = 0; a < GameManager.instance.customerSpriteHandler[customerGameObj.customerNumber].sprites.Length; a ++)
	                            {
		                            GameManager.instance.customerSpriteHandler[customerGameObj.customerNumber].sprites[a].sortingLayerName = Global.defaultCharacterLayer[customerGameObj.customerNumber];	
	                            }
								customerGameObj.target = customerGameObj.customerGoingTarget[random];
							}
                            // CheckAllCoinsCollected runs after the served flags and tip are
                            // stored, so it sees this customer as served.
                            CheckAllCoinsCollected();
                            // Delay is the patience used up. For example, a total of 60 with 35
                            // remaining gives 25.
                            Global.delayInDelivery = CustomerHandler.instance.customerDetailsForTotal[customerId].WaitingTime -
                                                     CustomerHandler.instance.customerDetails[customerId].WaitingTime;
                            Global.tipAmount = tip;
                        }
                        // The totals are refreshed on every matched serve, finished or not. For
                        // example, with 3 ordered and 1 still wanted, the served count is 3 - 1 =
                        // 2.
                        Global.totalItemsOrdered =
                            CustomerHandler.instance.customerDetailsForTotal[customerId].NumberOfItemOrdered;
                        Global.totalItemsServed =
                            CustomerHandler.instance.customerDetailsForTotal[customerId].NumberOfItemOrdered - CustomerHandler.instance.customerDetails[customerId].NumberOfItemOrdered;
                        Global.orderedItemsList = CustomerHandler.instance.customerDetails[customerId].ItemName;
                        // The item object stays in use and is reactivated. On this path its
                        // children are only hidden, whereas the other branches destroy them.
                        item.gameObject.SetActive(true);

                        // Order-icon scaling is reset before the matched icon is destroyed.
                        ResetCustomerOrderScale();

                        for (int l = 0; l < item.childCount; l++)
                        {
                            item.GetChild(l).gameObject.SetActive(false);
                        }

                        // Destroy takes effect at the end of the frame, so childCount does not
                        // change while the loop continues downward.
                        Destroy(customer.GetChild(customerIndex).transform.gameObject);
                        isItemSelected = false;
                        // Restores the dragged copy's recorded scale, then destroys it. scaleX and
                        // scaleY go back to zero and doScale is re-armed so the next selection can
                        // record fresh values.
                        if (selectedObject != null)
                        {
                            selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                            Destroy(selectedObject);
                            scaleX = 0;
                            scaleY = 0;
                            doScale = true;
                            selectedObject = null;
                        }

                        // Setting matched here is what triggers the customer-scale restore after
                        // the loop.
                        matched = true;
                        // Reset is called last, after every read of productID, productPrice and XP
                        // above.
                        item.GetComponent<ProductManager>().Reset();
                    }
                }
	            else if (item.GetComponent<ProductDetails>())
	            {
		            // The switch selects on the customer's icon ID, and each case also requires
		            // the item's own ID to equal it. An item whose ID differs from the icon leaves
		            // this icon alone and the loop moves on.
		            switch (productId)
		            {
			            case 649:
				            if (item.GetComponent<ProductDetails>().ID == 649)
				            {
					            bool _IsQuickServe = false;
					            if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > 0.5f)
					            {
						            _IsQuickServe = true;
					            }
	                    
					            // The Serve quest receives a new ProductDetails carrying ID 273,
					            // not the served item.
					            DailyQuestManager.OnEventForQuest<ProductDetails, e_Quest_Type>(new ProductDetails(){ID = 273}, e_Quest_Type.Serve, _IsQuickServe);
					    
					            int customerId = customer.GetComponent<CustomerID>().ID;
					            int price = item.GetComponent<ProductDetails>().price;
					            int customeXP = item.GetComponent<ProductDetails>().XP;

					            CustomerHandler.instance.customerDetails[customerId].BillAmount += price;
					            CustomerHandler.instance.customerDetailsForTotal[customerId].BillAmount += price;
					            CustomerHandler.instance.customerDetails[customerId].XP += customeXP;
					            CustomerHandler.instance.customerDetailsForTotal[customerId].XP += customeXP;
					            // Drink serves always count, whether or not they finish the
					            // customer. The seven-second counter uses the same first-serve
					            // scheduling as the others.
					            Global.totalNoOfDrinksServed++;
					            if (Global.noOfNeutronZingServedIn7Seconds == 0)
					            {
						            Invoke(nameof(CheckNoOfNeotronZingServedIn7Seconds),7);
					            }
					            Global.noOfNeutronZingServedIn7Seconds ++;
					            
					            // A different delivery sound from the main dishes.
					            SoundManager.instance.PlaySFX(SoundState.SFX_MAIN_BEVERAGE_DELIVERY);
					            int size = CustomerHandler.instance.customerDetails[customerId].NumberOfItemOrdered;
					            if (size > 0)
					            {
						            // Searches ItemID for the literal 649 rather than productId.
						            // The two are equal here because this case was chosen by
						            // productId.
						            for (int i = 0; i < size; i++)
						            {
							            if (CustomerHandler.instance.customerDetails[customerId].ItemID[i] == 649)
							            {
								            CustomerHandler.instance.customerDetails[customerId].ItemID.RemoveAt(i);
								            break;
							            }
						            }

						            // The remaining count drops even if no entry was removed,
						            // mirroring the main-dish path.
						            size--;
						            if (size != 0)
						            {
							            CustomerHandler.instance.customerDetails[customerId].WaitingTime +=
								            increaseWaitingTime[size];
							            customer.GetComponent<MoveCustomer>().increaseBy = 
								            increaseWaitingTime[size] * customer.GetComponent<MoveCustomer>().decreamentAmount;

							            if (CustomerHandler.instance.customerDetails[customerId].WaitingTime >
							                CustomerHandler.instance.customerDetailsForTotal[customerId].WaitingTime)
							            {
								            CustomerHandler.instance.customerDetails[customerId].WaitingTime =
									            CustomerHandler.instance.customerDetailsForTotal[customerId].WaitingTime;
							            }
						            }
						            CustomerHandler.instance.customerDetails[customerId].NumberOfItemOrdered = size;
					            }

					            // From here the finishing steps match the main-dish path, except
					            // that the pasta coin total is not updated.
					            if (size == 0)
					            {
						            Global.totalNoOfCustomersServed++;
						            // Like the main-dish branch, the drink and kebab branches
						            // also increase NoOfCustomerServedInSpaceStreet. The main-dish
						            // branch also increases NoOfMainDishesServedInSpaceStreet
						            // on every serve.
						            Global.NoOfCustomerServedInSpaceStreet++;
						            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serveACustomers);
						            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve700Customers);
						            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve1500Customers);


						            // Same rule as before: a fixed tip of 4 when more than half
						            // the patience remains.
						            if (CustomerHandler.instance.customerDetailsForTotal[customerId].WaitingTime / 2 <
						                CustomerHandler.instance.customerDetails[customerId].WaitingTime)
						            {
							            int randomTip = 4;
							            tip = randomTip;
							            Global.noOfCustomersGaveTipInALevel++;
	                           
							            if (Global.noOfCustomersGaveTipInALevel >= CustomerHandler.instance.customerDetails.Count)
							            {
								            Global.isCollectTipFromEveryCustomerInSpaceStreet = true;
								            MissionSystemManager.instance.CheckMissions();
							            }
						            }

						            CustomerHandler.instance.customerDetails[customerId].IsServed = true;
						            CustomerHandler.instance.customerDetailsForTotal[customerId].IsServed = true;
						            CustomerHandler.instance.customerDetails[customerId].TipAmount = tip;
						            CustomerHandler.instance.customerDetailsForTotal[customerId].TipAmount = tip;
						            Global.tipEarnedInCurrentLevel += tip;
						            Global.noOfCustomersServedInCurrentLevel++;
						            Global.totalTipsEarned += tip;
						            if (tip > 0)
						            {
							            Global.noOfCustomerWhoPayedTipInALevel++;
						            }
						            Global.totalTipRecievedInALevel += tip;
						            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn1000CoinsInTips);
						            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn3000CoinsInTips);
						            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Earn20000Coins);
						    
						            DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(tip, e_Quest_Activity_Type.TipsCollect, false);
						            DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(price + tip, e_Quest_Activity_Type.CoinsCollect, false);

						            // Same voice choice: indices 4 or 5, depending on the animator
						            // state.
						            var customerGameObj = customer.GetComponent<MoveCustomer>();
						            if (GameManager.instance.RandomBoolean())
						            {
							            if (customerGameObj.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Normal") || customerGameObj.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("NoExpression"))
							            {
								            SoundManager.instance.PlayCustomerVoice(customerGameObj.customerVoices[4]);

							            }
							            else
							            {
								            SoundManager.instance.PlayCustomerVoice(customerGameObj.customerVoices[5]);

							            }
						            }

						            wrongDelivery = false;
						            // Same split: a customer with a special-item list stays, and
						            // one without leaves toward target 0 or 1.
						            if (customerGameObj.customerOrderedSpecialItem != null)
						            {
							            SpecialItemDetail splItem =
								            customerGameObj.customerOrderedSpecialItem[0];
							            if ((splItem.IsTimeOver == false) || (splItem.IsServed == false))
							            {
								            if (splItem.IsOrdered == false)
								            {
									            int specialItemId = splItem.ItemId;
									            switch (specialItemId)
									            {
										            case 674: // Tessract churros
											            customerGameObj.InstantiateTessaractChurros();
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
							            var random = Random.Range(0, 2);
							            customerGameObj.isGoing = true;
							            if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
							            {
								            Global.noOfCustomerServedWearingGlasses++;
							            }
							            for (int a = 0; a < GameManager.instance.customerSpriteHandler[customerGameObj.customerNumber].sprites.Length; a ++)
							            {
								            GameManager.instance.customerSpriteHandler[customerGameObj.customerNumber].sprites[a].sortingLayerName = Global.defaultCharacterLayer[customerGameObj.customerNumber];	
							            }
							            customerGameObj.target = customerGameObj.customerGoingTarget[random];
						            }
						            // Runs only when this drink finished the order.
						            CheckAllCoinsCollected();
						            Global.delayInDelivery = CustomerHandler.instance.customerDetailsForTotal[customerId].WaitingTime -
						                                     CustomerHandler.instance.customerDetails[customerId].WaitingTime;
						            Global.tipAmount = tip;
					            }
					            // Order totals refresh for every matched drink, even a mid-order
					            // one.
					            Global.totalItemsOrdered =
						            CustomerHandler.instance.customerDetailsForTotal[customerId].NumberOfItemOrdered;
					            Global.totalItemsServed =
						            CustomerHandler.instance.customerDetailsForTotal[customerId].NumberOfItemOrdered - CustomerHandler.instance.customerDetails[customerId].NumberOfItemOrdered;
					            Global.orderedItemsList = CustomerHandler.instance.customerDetails[customerId].ItemName;
					            // itemServed is set on this branch and on the kebab and churros
					            // branches. The main-dish path never sets it, so it keeps whatever
					            // value it had.
					            Global.itemServed = "Neutron_Zing";
					            item.gameObject.SetActive(true);

					            ResetCustomerOrderScale();

					            for (int l = 0; l < item.childCount; l++)
					            {
						            // The item's children are destroyed, unlike the main-dish path
						            // where they are only hidden.
						            Destroy(item.GetChild(l).gameObject);
					            }

					            Destroy(customer.GetChild(customerIndex).transform.gameObject);
					            isItemSelected = false;
					            // The selected cup is handed back to the BeverageManager two
					            // levels up, along with its dispenser ID, then shown again with
					            // its renderer enabled. The cup needs both a BeverageDispenser
					            // component and that grandparent.
					            if (itemSelected != null)
					            {
						            itemSelected.transform.parent.parent
							            .GetComponent<BeverageManager>().ResetAfterRightDelivery(itemSelected.GetComponent<BeverageDispenser>().ID);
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

					            // Neither the item nor a ProductManager is reset here. Only the
					            // children and the selection state are cleared.
					            matched = true;
				            }
				            break;
			            case 648:
				            if (item.GetComponent<ProductDetails>().ID == 648)
				            {
					            bool _IsQuickServe = false;
					            if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > 0.5f)
					            {
						            _IsQuickServe = true;
					            }
	                    
					            // As with drinks, the quest gets a new ProductDetails carrying ID
					            // 274 rather than the served item.
					            DailyQuestManager.OnEventForQuest<ProductDetails, e_Quest_Type>(new ProductDetails(){ID = 274}, e_Quest_Type.Serve, _IsQuickServe);
					    
					            int customerId = customer.GetComponent<CustomerID>().ID;
					            int price = item.GetComponent<ProductDetails>().price;
					            int customeXP = item.GetComponent<ProductDetails>().XP;

					            CustomerHandler.instance.customerDetails[customerId].BillAmount += price;
					            CustomerHandler.instance.customerDetailsForTotal[customerId].BillAmount += price;
					            CustomerHandler.instance.customerDetails[customerId].XP += customeXP;
					            CustomerHandler.instance.customerDetailsForTotal[customerId].XP += customeXP;
					            // The kebab counter rises on every serve. There is no timed window
					            // for this item.
					            Global.NoOfSpaceKababServed++;
					            SoundManager.instance.PlaySFX(SoundState.SFX_SELECT_APPETIZER);
					            int size = CustomerHandler.instance.customerDetails[customerId].NumberOfItemOrdered;
					            if (size > 0)
					            {
						            for (int i = 0; i < size; i++)
						            {
							            // Removes the first 648 in the order list, and size drops
							            // afterward regardless.
							            if (CustomerHandler.instance.customerDetails[customerId].ItemID[i] == 648)
							            {
								            CustomerHandler.instance.customerDetails[customerId].ItemID.RemoveAt(i);
								            break;
							            }
						            }

						            size--;
						            if (size != 0)
						            {
							            CustomerHandler.instance.customerDetails[customerId].WaitingTime +=
								            increaseWaitingTime[size];
							            customer.GetComponent<MoveCustomer>().increaseBy = 
								            increaseWaitingTime[size] * customer.GetComponent<MoveCustomer>().decreamentAmount;

							            if (CustomerHandler.instance.customerDetails[customerId].WaitingTime >
							                CustomerHandler.instance.customerDetailsForTotal[customerId].WaitingTime)
							            {
								            CustomerHandler.instance.customerDetails[customerId].WaitingTime =
									            CustomerHandler.instance.customerDetailsForTotal[customerId].WaitingTime;
							            }
						            }
						            CustomerHandler.instance.customerDetails[customerId].NumberOfItemOrdered = size;
					            }

					            if (size == 0)
					            {
						            Global.totalNoOfCustomersServed++;
						            Global.NoOfCustomerServedInSpaceStreet++;
						            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serveACustomers);
						            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve700Customers);
						            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve1500Customers);

						            // Tip rule unchanged: 4 coins if the remaining patience
						            // exceeds half of the total.
						            if (CustomerHandler.instance.customerDetailsForTotal[customerId].WaitingTime / 2 <
						                CustomerHandler.instance.customerDetails[customerId].WaitingTime)
						            {
							            int randomTip = 4;
							            tip = randomTip;
							            Global.noOfCustomersGaveTipInALevel++;
	                           
							            if (Global.noOfCustomersGaveTipInALevel >= CustomerHandler.instance.customerDetails.Count)
							            {
								            Global.isCollectTipFromEveryCustomerInSpaceStreet = true;
								            MissionSystemManager.instance.CheckMissions();
							            }
						            }

						            CustomerHandler.instance.customerDetails[customerId].IsServed = true;
						            CustomerHandler.instance.customerDetailsForTotal[customerId].IsServed = true;
						            CustomerHandler.instance.customerDetails[customerId].TipAmount = tip;
						            CustomerHandler.instance.customerDetailsForTotal[customerId].TipAmount = tip;
						            Global.tipEarnedInCurrentLevel += tip;
						            Global.noOfCustomersServedInCurrentLevel++;
						            Global.totalTipsEarned += tip;
						            if (tip > 0)
						            {
							            Global.noOfCustomerWhoPayedTipInALevel++;
						            }
						            Global.totalTipRecievedInALevel += tip;
						            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn1000CoinsInTips);
						            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn3000CoinsInTips);
						            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Earn20000Coins);
						    
						            DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(tip, e_Quest_Activity_Type.TipsCollect, false);
						            DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(price + tip, e_Quest_Activity_Type.CoinsCollect, false);

						            var customerGameObj = customer.GetComponent<MoveCustomer>();
						            if (GameManager.instance.RandomBoolean())
						            {
							            if (customerGameObj.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Normal") || customerGameObj.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("NoExpression"))
							            {
								            SoundManager.instance.PlayCustomerVoice(customerGameObj.customerVoices[4]);

							            }
							            else
							            {
								            SoundManager.instance.PlayCustomerVoice(customerGameObj.customerVoices[5]);

							            }
						            }

						            wrongDelivery = false;
						            // Special-item handling follows the other branches: an
						            // existing list keeps the customer, otherwise they leave.
						            if (customerGameObj.customerOrderedSpecialItem != null)
						            {
							            SpecialItemDetail splItem =
								            customerGameObj.customerOrderedSpecialItem[0];
							            if ((splItem.IsTimeOver == false) || (splItem.IsServed == false))
							            {
								            if (splItem.IsOrdered == false)
								            {
									            int specialItemId = splItem.ItemId;
									            switch (specialItemId)
									            {
										            case 674: // Tessract churros
											            customerGameObj.InstantiateTessaractChurros();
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
							            var random = Random.Range(0, 2);
							            customerGameObj.isGoing = true;
							            if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
							            {
								            Global.noOfCustomerServedWearingGlasses++;
							            }
							            for (int a = 0; a < GameManager.instance.customerSpriteHandler[customerGameObj.customerNumber].sprites.Length; a ++)
							            {
								            GameManager.instance.customerSpriteHandler[customerGameObj.customerNumber].sprites[a].sortingLayerName = Global.defaultCharacterLayer[customerGameObj.customerNumber];	
							            }
							            customerGameObj.target = customerGameObj.customerGoingTarget[random];
						            }
						            CheckAllCoinsCollected();
						            Global.delayInDelivery = CustomerHandler.instance.customerDetailsForTotal[customerId].WaitingTime -
						                                     CustomerHandler.instance.customerDetails[customerId].WaitingTime;
						            Global.tipAmount = tip;
					            }
					            Global.totalItemsOrdered =
						            CustomerHandler.instance.customerDetailsForTotal[customerId].NumberOfItemOrdered;
					            Global.totalItemsServed =
						            CustomerHandler.instance.customerDetailsForTotal[customerId].NumberOfItemOrdered - CustomerHandler.instance.customerDetails[customerId].NumberOfItemOrdered;
					            Global.orderedItemsList = CustomerHandler.instance.customerDetails[customerId].ItemName;
					            // Recorded for display alongside the refreshed order totals.
					            Global.itemServed = "Space_Kabab";
					            item.gameObject.SetActive(true);
					            ResetCustomerOrderScale();

					            for (int l = 0; l < item.childCount; l++)
					            {
						            Destroy(item.GetChild(l).gameObject);
					            }

					            Destroy(customer.GetChild(customerIndex).transform.gameObject);
					            isItemSelected = false;
					            // The kebab selection is hidden, PotatoWedgesManager on its
					            // grandparent is reset, and the parent's renderer is re-enabled.
					            // The object and its renderer are restored in different places
					            // than in the drink path.
					            if (itemSelected != null)
					            {
						            itemSelected.SetActive(false);
						            itemSelected.transform.parent.transform.parent
							            .GetComponent<PotatoWedgesManager>().ResetAfterRightDelivery();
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
					            // ResetCustomerOrderScale runs a second time here, after matched
					            // is set.
					            ResetCustomerOrderScale();

				            }
					            break;
			            case 674:
				            // The special item bypasses the order list entirely:
				            // NumberOfItemOrdered and ItemID are not touched, so it can never
				            // finish a customer.
				            if (item.GetComponent<ProductDetails>().ID == 674)
				            {
					            bool _IsQuickServe = false;
					            if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > 0.5f)
					            {
						            _IsQuickServe = true;
					            }
	                    
					            // The quest and the analytics event fire even when the checks
					            // below reject the serve.
					            DailyQuestManager.OnEventForQuest<ProductDetails, e_Quest_Type>(new ProductDetails(){ID = 275}, e_Quest_Type.Serve, _IsQuickServe);
					    
					            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.special_item_sold);
					            MoveCustomer customerObject = customer.GetComponent<MoveCustomer>();
					            // Billing only happens when the customer's first special entry is
					            // ordered and not timed out. Otherwise the item is still consumed
					            // and matched set, but nothing is billed or counted.
					            if ((customerObject.customerOrderedSpecialItem != null) && customerObject.customerOrderedSpecialItem[0].IsOrdered && !customerObject.customerOrderedSpecialItem[0].IsTimeOver)
					            {
						            customerObject.customerOrderedSpecialItem[0].IsServed = true;
						            // IsServedSpecialItem is keyed by MoveCustomer.customerID,
						            // while billing uses the CustomerID component's ID. Both must
						            // refer to the same customer slot.
						            CustomerHandler.instance.customerDetails[customerObject.customerID].IsServedSpecialItem = true;
						            CustomerHandler.instance.customerDetailsForTotal[customerObject.customerID].IsServedSpecialItem = true;
						            Global.NoOfTessaractChurrosServed++;
						            int customerId = customer.GetComponent<CustomerID>().ID;
						            int price = item.GetComponent<ProductDetails>().price;
						            int customeXP = item.GetComponent<ProductDetails>().XP;

						            CustomerHandler.instance.customerDetails[customerId].BillAmount += price;
						            CustomerHandler.instance.customerDetailsForTotal[customerId].BillAmount += price;
						            CustomerHandler.instance.customerDetails[customerId].XP += customeXP;
						            CustomerHandler.instance.customerDetailsForTotal[customerId].XP += customeXP;
						            // tip is still zero on this path, so TipsCollect receives 0
						            // and CoinsCollect receives just the price.
						            DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(tip, e_Quest_Activity_Type.TipsCollect, false);
						            DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(price + tip, e_Quest_Activity_Type.CoinsCollect, false);

						            wrongDelivery = false;
						            SoundManager.instance.PlaySFX(SoundState.SFX_SELECT_APPETIZER);
						            // The special icon is removed through DestroySpecialItem. The
						            // order icon at customerIndex is not destroyed in this branch.
						            customerObject.DestroySpecialItem();
						            Global.totalItemsOrdered =
							            CustomerHandler.instance.customerDetailsForTotal[customerId].NumberOfItemOrdered;
						            Global.totalItemsServed =
							            CustomerHandler.instance.customerDetailsForTotal[customerId].NumberOfItemOrdered - CustomerHandler.instance.customerDetails[customerId].NumberOfItemOrdered;
						            Global.orderedItemsList = CustomerHandler.instance.customerDetails[customerId].ItemName;
						            Global.itemServed = "Tessaract_Churros";
					            }

					            item.gameObject.SetActive(true);

					            ResetCustomerOrderScale();

					            for (int l = 0; l < item.childCount; l++)
					            {
						            Destroy(item.GetChild(l).gameObject);
					            }

					            isItemSelected = false;
					            if (itemSelected != null)
					            {
						            // Hides the selection, resets the SpecialItem2 on its parent,
						            // and re-enables the object's own renderer.
						            itemSelected.SetActive(false);
						            itemSelected.transform.parent
							            .GetComponent<SpecialItem2>().ResetAfterRightDelivery();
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

					            // Set even when the order check above failed, so the end-of-method
					            // scale restore still runs.
					            matched = true;

				            }
				            break;
		            }
	            }
            }
        }

        // matched is a field, so this block reacts to any earlier true value as well as to a match
        // in this call.
        if (matched)
        {
	        // Every registered customer returns to its stored original X and Y scale, with Z
	        // forced to 1. customerScaledObj is cleared on each pass, so it ends null whenever
	        // scaleCustomers is non-empty.
	        for (int i = 0; i < scaleCustomers.Length; i ++)
	        {
		        scaleCustomers[i].customerobj.localScale = new Vector3(scaleCustomers[i].originalScaleX, scaleCustomers[i].originalScaleY, 1);
		        customerScaledObj = null;	
	        }
            // The order scale is reset once more after the customers are restored.
            ResetCustomerOrderScale();
        }
    }
}
