/*
 * Settles the delivery of one kitchen item to one waiting customer. CheckProduct scans the
 * customer's order entries from the last child down. When an entry's ID matches the item, it bills
 * the customer, shrinks the pending order and updates quest, achievement and level counters. Once
 * nothing is left, it decides on a tip and either releases the customer or keeps them for a
 * special item. Two records per customer stay in step: customerDetails holds what is still pending
 * and customerDetailsForTotal holds the whole order, and several results are differences between
 * them. Shared selection fields are cleared here, and a set matched flag restores customer scaling
 * at the end.
 */
using UnityEngine;
using DG.Tweening;

public partial class BubbleTeaKitchenManager : MonoBehaviour
{
    /// <summary>
    /// Takes the customer object, whose children beyond the first customerDefaultChildCount are
    /// order entries each carrying ProductDetails, and the delivered item. The branch depends only
    /// on the item: a ProductManager on the item wins, otherwise a ProductDetails on its first
    /// child, otherwise a ProductDetails on the item itself. The customer must carry MoveCustomer,
    /// CustomerID and CustomerCharacterstics, and the CustomerHandler, SoundManager and GameManager
    /// instances must exist. Nothing is returned; the outcome shows in matched and in the
    /// CustomerHandler records.
    /// </summary>
    private void CheckProduct(Transform customer, Transform item)
    {
        //Kitchen product
        if (customer.childCount > CustomerHandler.customerDefaultChildCount)
        {
            //Order is shown with more than or equal 1 item for a customer
            for (int j = customer.childCount - 1; j > CustomerHandler.customerDefaultChildCount - 1; j--)
            {
                // Reads the ID of order entry j. The loop runs from the last child down to index
                // customerDefaultChildCount inclusive. With a default count of 2 and 5 children it
                // checks 4, 3 and 2, and a customer with no extra children is skipped entirely.
                int itemToDeliver = (customer.GetChild(j).GetComponent<ProductDetails>().ID);
                //Right item is deliver to the customer
                int price = 0,value = 0,tipAmount=0;
                // The ProductManager test picks the branch before any ID is compared, so an item
                // with a ProductManager never reaches the ProductDetails branches, even when its
                // ID fails to match.
                if (item.GetComponent<ProductManager>())
                {
                    // Any productID equal to the order entry is accepted here. The switch below
                    // only adds work for one range, and every other matching ID is still billed
                    // and counted.
                    if (item.GetComponent<ProductManager>().productID == itemToDeliver)
                    {
                        var angryEventQuest = false;
                        // The flag handed to the serve quest depends only on the waiting bar's
                        // local Y scale: 0.7 sets it, while 0.5 or less leaves it false.
                        if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > .5f)
                        {
                            angryEventQuest = true;
                        }
                        // The serve quest event fires before billing, with the item's
                        // ProductManager as payload.
                        DailyQuestManager.OnEventForQuest<ProductManager,e_Quest_Type>(item.GetComponent<ProductManager>(),e_Quest_Type.Serve, angryEventQuest);
                        // Cases 476 through 523 share one body. A matching ID outside that range
                        // skips the plate reset and sprite clearing and carries on with billing.
                        switch (itemToDeliver)
                        {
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
                                // Each serve in this range raises the global count by one, whether
                                // or not it completes the order.
                                Global.NoOfBubbleTeaServed++;
                                // The 5 second Invoke is only scheduled while the counter is 0, so
                                // the first serve in a window starts the timer and later ones only
                                // add to the counter. Invoke finds the method by its string name
                                // on this component, so renaming that method breaks the call
                                // without a compile error.
                                if (Global.noOfServe3BubbleTeasIn5Seconds == 0)
                                {
                                    Invoke("Serve3BubbleTeasOfAnyFlavourIn5Seconds",5f);
                                }
                                // Incremented after the check above, so the serve that starts the
                                // timer counts as the first of the window; three quick serves
                                // leave the counter at 3.
                                Global.noOfServe3BubbleTeasIn5Seconds++;
                                // The item's parent must carry PlateDetails. ResetPlate runs only
                                // for this range, while isEmpty on the same plate is set for every
                                // ProductManager match further down.
                                item.transform.parent.GetComponent<PlateDetails>().ResetPlate();
                                // The sprite is cleared only when one is set. The item must have a
                                // SpriteRenderer, or reading its sprite throws.
                                if (item.GetComponent<SpriteRenderer>().sprite)
                                {
                                    item.GetComponent<SpriteRenderer>().sprite = null;
                                }
                                break;
                        }

                        // Only this ID can end the onboarding step tested below, and only when
                        // that step is current, onboarding is playing and the level number is 1.
                        if (itemToDeliver == 480)
                        {
                            if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.ServerLimeTeaToCustomer &&
                                OnBoarding.instance.onBoardingPlaying && Global.levelNumber==1)
                            {
                                // The step is hidden before the timer fields are changed.
                                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.ServerLimeTeaToCustomer);
                                // startTime is moved back so that Time.time - startTime equals
                                // timeBeforeOnBoarding plus 2. With Time.time 50 and
                                // timeBeforeOnBoarding 10, startTime becomes 38 and 50 - 38 = 12.
                                CustomerHandler.instance.startTime = Time.time - OnBoarding.instance.timeBeforeOnBoarding - 2;
                                // Turning the timer back on and clearing onBoardingPlaying make
                                // the condition above false afterwards, so this block runs only
                                // once.
                                OnBoarding.instance.disableTimer = false;
                                OnBoarding.instance.onBoardingPlaying = false;
                                // Records in Global that this level 1 onboarding step is finished.
                                Global.Islevel_1_BubbleteaOnboardingDone = true;
                                // The dustbin's BoxCollider is enabled here, when the step ends;
                                // dustbin must carry a BoxCollider.
                                dustbin.GetComponent<BoxCollider>().enabled = true;
                                }
                        }
                        // id indexes both customerDetails and customerDetailsForTotal, so each
                        // must hold an entry at that index.
                        var id = customer.GetComponent<CustomerID>().ID;
                        // Price and XP are read from the ProductManager before Reset is called at
                        // the end of this block. They are then added equally to the pending and
                        // total records.
                        price = item.GetComponent<ProductManager>().productPrice;
                        value = item.GetComponent<ProductManager>().XP;
                        CustomerHandler.instance.customerDetails[id].BillAmount += price;
                        CustomerHandler.instance.customerDetails[id].XP += value;
                        CustomerHandler.instance.customerDetailsForTotal[id].BillAmount += price;
                        CustomerHandler.instance.customerDetailsForTotal[id].XP += value;
                        // The food delivery sound plays for every ProductManager match, finished
                        // or not.
                        SoundManager.instance.PlaySFX(SoundState.SFX_FOOD_DELIVERY);
                        // count is the number of items still pending before this serve. If it is
                        // already 0, the removal block is skipped.
                        int count = CustomerHandler.instance.customerDetails[id].NumberOfItemOrdered;
                        if (count > 0)
                        {
                            //Removing item which is served
                            for (int i = 0; i < count; i++)
                            {
                                // Only the first entry with the served ID is removed, so a
                                // customer who ordered the same ID twice keeps one. The scan
                                // covers ItemID indices 0 to count - 1.
                                if (CustomerHandler.instance.customerDetails[id].ItemID[i] == itemToDeliver)
                                {
                                    CustomerHandler.instance.customerDetails[id].ItemID.RemoveAt(i);
                                    break;
                                }
                            }
                            // count now holds the items still pending after this serve: 3 pending
                            // before gives 2.
                            count--;
                            // Extra waiting time is granted only while items remain; the last
                            // serve goes to the completion block instead.
                            if (count != 0)
                            {
                                //New waiting time for customer wating for more than 1 item
                                CustomerHandler.instance.customerDetails[id].WaitingTime += increaseWaitingTime[count];
                                // The bonus is indexed by items left. With 2 left, WaitingTime
                                // grows by increaseWaitingTime[2], so increaseWaitingTime needs an
                                // entry for the largest remaining count. increaseBy stores the
                                // same bonus on MoveCustomer, scaled by its decreamentAmount: a
                                // bonus of 5 with decreamentAmount 0.1 gives 0.5.
                                customer.GetComponent<MoveCustomer>().increaseBy = increaseWaitingTime[count] * customer.GetComponent<MoveCustomer>().decreamentAmount;
                                // The pending WaitingTime is capped at the full waiting time.
                                // Total 30, pending 25 and a bonus of 8 give 33, which is cut back
                                // to 30; increaseBy is not capped.
                                if (CustomerHandler.instance.customerDetails[id].WaitingTime
                                    > CustomerHandler.instance.customerDetailsForTotal[id].WaitingTime)
                                {
                                    CustomerHandler.instance.customerDetails[id].WaitingTime =
                                        CustomerHandler.instance.customerDetailsForTotal[id].WaitingTime;
                                }
                            }
                            // The reduced count is written back, so the next serve for this
                            // customer starts from it.
                            CustomerHandler.instance.customerDetails[id].NumberOfItemOrdered = count;
                        }

                        // True both when this serve emptied the order and when count was already 0
                        // on entry, since the block above then left it at 0.
                        if (count == 0)
                        {
                            //All order has been served to the customer
                            Global.totalNoOfCustomersServed++;
                            // This branch counts the customer in NoOfCustomersServedInTexMex,
                            // while the ProductDetails branches below use
                            // NoOfCustomersServedInAsiaStreat.
                            Global.NoOfCustomersServedInTexMex++;
                            // Custom-quest counters move only when all four conditions hold. &&
                            // stops at the first false operand, so the connection check runs only
                            // for eligible players. GetInt returns 0 for a missing key, which
                            // fails the >= 6 test.
                            if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                    {
                                    
                                        CustomQuestManager.totalCustServed++;
                                        // totalCustServed counts every finished order under the
                                        // gate. The location counter also needs the quest location
                                        // at specificQuestLocationIndex to equal the current
                                        // cityID.
                                        if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                                        {
                                            CustomQuestManager.totalCustServedInLoc++;
                                        }
                                        // The two-or-more test reads the total record, because the
                                        // pending count is already 0 here: an order of 3 counts,
                                        // an order of 1 does not.
                                        if (CustomerHandler.instance.customerDetailsForTotal[id].NumberOfItemOrdered >= 2)
                                        {
                                            // Here the quest location is compared with the literal
                                            // 10 rather than with cityID.
                                            if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 10)
                                            {
                                                CustomQuestManager.served2orMoreOrderInLoc++;
                                            }
                                            CustomQuestManager.served2orMoreOrder++;
                                        }
                                    }

                            // A tip is given when more than half of the full waiting time is still
                            // pending. Total 30 and pending 20 give 15 < 20, so a tip; pending 15
                            // gives 15 < 15, which is false, so no tip.
                            if (CustomerHandler.instance.customerDetailsForTotal[id].WaitingTime / 2 <
                                CustomerHandler.instance.customerDetails[id].WaitingTime)
                            {
                                //Customer gives tip
                                int tip = 4;
                                // This branch pays a fixed tip of 4, while the ProductDetails
                                // branches pay merchandiseTipAmount.
                                tipAmount = tip;
                                Global.noOfCustomersGaveTipInALevel++;
                            }
                            // Both records are marked served and given the same tip, so either one
                            // can be read for this customer afterwards.
                            CustomerHandler.instance.customerDetails[id].IsServed = true;
                            CustomerHandler.instance.customerDetailsForTotal[id].IsServed = true;
                            CustomerHandler.instance.customerDetails[id].TipAmount = tipAmount;
                            CustomerHandler.instance.customerDetailsForTotal[id].TipAmount = tipAmount;
                            // tipEarnedInCurrentLevel, totalTipsEarned and
                            // totalTipRecievedInALevel all grow by the same tip, which may be 0.
                            Global.tipEarnedInCurrentLevel += tipAmount;

                            // Counted once per finished customer, with or without a tip.
                            Global.noOfCustomersServedInCurrentLevel++;
                            
                            // A quick serve is one that used no more than 3 units of waiting time.
                            // Total 30 and pending 28 give 2, which counts; pending 26 gives 4,
                            // which does not. The same four-part quest gate applies.
                            if (CustomerHandler.instance.customerDetailsForTotal[id].WaitingTime - CustomerHandler.instance.customerDetails[id].WaitingTime <= 3 && CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                            {
                                // The literal 10 is again the location test for the in-location
                                // variant.
                                if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 10)
                                {
                                    CustomQuestManager.servedWithin3SecInLoc++;
                                }
                                CustomQuestManager.servedWithin3Sec++;
                            }
                            
                            Global.totalTipsEarned += tipAmount;
                            // Only a positive tip counts toward the tip quests and toward the
                            // per-level count of paying customers.
                            if (tipAmount > 0)
                            {
                                      // Same quest gate as above; the location variant of this
                                      // counter compares with cityID, not with the literal 10.
                                      if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                        {
                                            CustomQuestManager.noOfCustGaveTips++;
                                            if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                                            {
                                                CustomQuestManager.noOfCustGaveTipsInLoc++;
                                            }
                                        }
                                // Counted outside the quest gate, so it moves even for players who
                                // are not eligible for quests.
                                Global.noOfCustomerWhoPayedTipInALevel++;
                            }

                            Global.totalTipRecievedInALevel += tipAmount;
                           
                    
                            // The tips quest is told the tip even when it is 0.
                            DailyQuestManager.OnEventForQuest<int,e_Quest_Activity_Type>(tipAmount, e_Quest_Activity_Type.TipsCollect,false);
                            // The coins quest gets the price of this last item plus the tip, not
                            // the whole bill. Price 12 and tip 4 report 16, even if earlier items
                            // raised BillAmount further.
                            DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(price + tipAmount, e_Quest_Activity_Type.CoinsCollect, false);
                            
                            //Customer happy voice is played
                            MoveCustomer mc = customer.GetComponent<MoveCustomer>();

                            // Whether a voice plays at all depends on RandomBoolean. Voice 4 goes
                            // with the Normal or NoExpression state of animator layer 0, and voice
                            // 5 with any other state, so customerVoices needs at least 6 entries.
                            if (GameManager.instance.RandomBoolean())
                            {
                                if (mc.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Normal") || mc.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("NoExpression"))
                                {
                                    SoundManager.instance.PlayCustomerVoice(mc.customerVoices[4]);
                                }
                                else
                                {
                                    SoundManager.instance.PlayCustomerVoice(mc.customerVoices[5]);
                                }
                            }
                            // A customer still in the Angry or Furious state on layer 0 when
                            // served counts toward the angry-customer quest counters, under the
                            // usual gate.
                            if (mc.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Angry") || mc.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Furious"))
                            {
                                if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                {
                                    
                                    // The in-location angry counter again uses the literal 10 as
                                    // its location test.
                                    if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 10)
                                    {
                                        CustomQuestManager.totalNoOfAngryCustServedInLoc++;
                                    }
                                    CustomQuestManager.totalNoOfAngryCustServed++;
                                }
                            }
                            //fortune coockie
                            wrongDelivery = false;
                            // wrongDelivery is cleared above for every finished order. A customer
                            // whose special item list is non-null is not released here: isGoing
                            // and target are left alone, and the special item may be spawned
                            // instead.
                            if (mc.customerOrderedSpecialItem != null)
                            {
                                // Only the first entry is read, so a non-null list must hold at
                                // least one item.
                                SpecialItemDetail specialItem = mc.customerOrderedSpecialItem[0];
                                // The inner block is skipped only when the special item is both
                                // timed out and served. It then spawns something only if the item
                                // has not been ordered yet.
                                if (specialItem.IsTimeOver == false || specialItem.IsServed ==false)
                                {
                                    if (!specialItem.IsOrdered)
                                    {
                                                    // ItemId 530 is the only case that calls
                                                    // InstantiateFortuneCookies; any other ItemId does
                                                    // nothing here.
                                                    switch (specialItem.ItemId)
                                                    {
                                                        case 530:
                                              mc.InstantiateFortuneCookies();
                                              break;
                                        }
                                    }
                                }
                                // The glasses counter rises in both the kept path and the released
                                // path.
                                if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
                                {
                                    Global.noOfCustomerServedWearingGlasses++;
                                }
                            }
                            else
                            {
                                        
                                // Random.Range with integers excludes the upper bound, so exitTargetIndex is 0
                                // or 1. This picks one of the first two exit targets, so
                                // customerGoingTarget needs at least 2 entries.
                                int exitTargetIndex = Random.Range(0, 2);
                                // isGoing and the new target below mark the customer as leaving
                                // through MoveCustomer.
                                mc.isGoing = true;
                                // This counter is raised only in this branch, once for every
                                // released customer.
                                Global.noOfBreakfastCustomerServeIn1Seconds++;
                                if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
                                {
                                    Global.noOfCustomerServedWearingGlasses++;
                                }
                                // Each sprite of this customer's sprite handler is put back on the
                                // default sorting layer. customerNumber indexes both
                                // GameManager.customerSpriteHandler and
                                // Global.defaultCharacterLayer.
                                for (int i = 0;
                                    i < GameManager.instance.customerSpriteHandler[mc.customerNumber].sprites.Length;
                                    i++)
                                {
                                    GameManager.instance.customerSpriteHandler[mc.customerNumber].sprites[i]
                                        .sortingLayerName = Global.defaultCharacterLayer[mc.customerNumber];
                                }
                                // Uses the index picked above, so the target is always
                                // customerGoingTarget[0] or customerGoingTarget[1].
                                mc.target = mc.customerGoingTarget[exitTargetIndex];
                            }
                            // Runs once the customer has been kept or released, on both paths.
                            CheckAllCoinsCollected();
                            // delayInDelivery is the waiting time used up: total 30 and pending 20
                            // give 10.
                            Global.delayInDelivery = CustomerHandler.instance.customerDetailsForTotal[id].WaitingTime -
                                                     CustomerHandler.instance.customerDetails[id].WaitingTime;
                            // Global.tipAmount keeps only the most recent finished customer's tip.
                            Global.tipAmount = tipAmount;
                        }
                        // These run on every match, finished or not: 3 ordered with 1 still
                        // pending gives totalItemsOrdered 3 and totalItemsServed 2.
                        Global.totalItemsOrdered =
                            CustomerHandler.instance.customerDetailsForTotal[id].NumberOfItemOrdered;
                        Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal[id].NumberOfItemOrdered -
                                                  CustomerHandler.instance.customerDetails[id].NumberOfItemOrdered;
                        // orderedItemsList receives the pending record's ItemName as it stands.
                        Global.orderedItemsList = CustomerHandler.instance.customerDetails[id].ItemName;
                        //Enable the original item which is served
                        item.gameObject.SetActive(true);
                        // The order scale is reset right after the item is shown again, and once
                        // more in the final block.
                        ResetCustomerOrderScale();
                        // The plate is flagged empty for every ProductManager match, including IDs
                        // outside the range reset above.
                        item.transform.parent.GetComponent<PlateDetails>().isEmpty = true;
                        //Disable the item and child of the order's item
                        for (int i = 0; i < item.childCount; i++)
                            item.GetChild(i).gameObject.SetActive(false);
                        // Unity destroys the order entry at the end of the frame, so
                        // customer.childCount does not drop while this loop keeps running.
                        Destroy(customer.GetChild(j).transform.gameObject);
                        // The selection flag is cleared before the selected copy is handled below.
                        isItemSelected = false;
                        if (selectedObject != null)
                        {
                            // The saved scaleX and scaleY are applied before the copy is
                            // destroyed. Both are then zeroed, and doScale is set back to true.
                            selectedObject.transform.localScale = new Vector3(scaleX, scaleY,
                                selectedObject.transform.localScale.z);
                            Destroy(selectedObject);
                            scaleX = 0;
                            scaleY = 0;
                            doScale = true;
                            selectedObject = null;
                        }

                        // matched is only ever set to true in this method, and it drives the
                        // scaling reset at the end.
                        matched = true;
                        // isjuicefilled is cleared and Reset runs last, after productPrice and XP
                        // have already been read.
                        item.GetComponent<ProductManager>().isjuicefilled = false;
                        item.GetComponent<ProductManager>().Reset();
                    }
                }
                else if (item.transform.childCount > 0 && item.GetChild(0).gameObject.GetComponent<ProductDetails>() )
                {
                    // This branch handles items whose first child carries ProductDetails, and only
                    // order ID 528. The child's own ID must also be 528; any other order ID falls
                    // to default.
                    switch (itemToDeliver)
                    {
                        case 528:
                            if (item.GetChild(0).gameObject.GetComponent<ProductDetails>().ID == 528)
                            {
                                var angryEventQuest = false;
                                // Same waiting-bar test as before: a local Y scale above 0.5 sets
                                // the flag.
                                if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > .5f)
                                {
                                    angryEventQuest = true;
                                }
                                // The serve quest receives a new ProductDetails carrying ID 258,
                                // not the delivered child's component, so the quest sees only that
                                // ID.
                                DailyQuestManager.OnEventForQuest<ProductDetails,e_Quest_Type>(new ProductDetails(){ID = 258},e_Quest_Type.Serve, angryEventQuest);
                                //Right item is deliver to the customer
                                var id = customer.GetComponent<CustomerID>().ID;
                                // Price and XP come from the first child's ProductDetails, not
                                // from the item itself.
                                price = item.GetChild(0).gameObject.GetComponent<ProductDetails>().price;
                                value = item.GetChild(0).gameObject.GetComponent<ProductDetails>().XP;
                                CustomerHandler.instance.customerDetails[id].BillAmount += price;
                                CustomerHandler.instance.customerDetailsForTotal[id].BillAmount += price;
                                CustomerHandler.instance.customerDetails[id].XP += value;
                                CustomerHandler.instance.customerDetailsForTotal[id].XP += value;
                                // The milkshake sound plays here rather than the food delivery
                                // sound of the ProductManager branch.
                                SoundManager.instance.PlaySFX(SoundState.SFX_MILKSHAKE_SERVED);
                                // The pending-order steps below repeat those of the ProductManager
                                // branch, but match on the first child's ID.
                                int count = CustomerHandler.instance.customerDetails[id].NumberOfItemOrdered;
                                if (count > 0)
                                {
                                    //Removing item which is served
                                    for (int i = 0; i < count; i++)
                                    {
                                        // The search stops at the first ItemID equal to the
                                        // child's ID.
                                        if (CustomerHandler.instance.customerDetails[id].ItemID[i] ==
                                            item.GetChild(0).gameObject.GetComponent<ProductDetails>().ID)
                                        {
                                            CustomerHandler.instance.customerDetails[id].ItemID.RemoveAt(i);
                                            break;
                                        }
                                    }

                                    // count becomes the items left: 2 pending becomes 1.
                                    count--;
                                    if (count != 0)
                                    {
                                        //New waiting time for customer wating for more than 1 item
                                        CustomerHandler.instance.customerDetails[id].WaitingTime +=
                                            increaseWaitingTime[count];
                                        // increaseBy again equals the bonus times
                                        // decreamentAmount: a bonus of 4 with decreamentAmount
                                        // 0.25 gives 1.
                                        customer.GetComponent<MoveCustomer>().increaseBy =
                                            increaseWaitingTime[count] *
                                            customer.GetComponent<MoveCustomer>().decreamentAmount;
                                        // Capped at the full waiting time: total 20, pending 18
                                        // and a bonus of 6 give 24, which is cut to 20.
                                        if (CustomerHandler.instance.customerDetails[id].WaitingTime
                                            > CustomerHandler.instance.customerDetailsForTotal[id].WaitingTime)
                                        {
                                            CustomerHandler.instance.customerDetails[id].WaitingTime =
                                                CustomerHandler.instance.customerDetailsForTotal[id].WaitingTime;
                                        }
                                    }

                                    // The new pending count is stored for the next serve.
                                    CustomerHandler.instance.customerDetails[id].NumberOfItemOrdered = count;
                                }

                                // This completion block differs from the ProductManager one in the
                                // served counter name, the achievement checks and the tip amount.
                                if (count == 0)
                                {
                                    //All order has been served to the customer
                                    Global.totalNoOfCustomersServed++;
                                    // Finished customers here count toward
                                    // NoOfCustomersServedInAsiaStreat.
                                    Global.NoOfCustomersServedInAsiaStreat++;
                                    // Same four-part quest gate as in the ProductManager branch.
                                    if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                    {
                                        
                                        CustomQuestManager.totalCustServed++;
                                        if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                                        {
                                            CustomQuestManager.totalCustServedInLoc++;
                                        }
                                        // Two-or-more orders are judged from the total record's
                                        // item count.
                                        if (CustomerHandler.instance.customerDetailsForTotal[id].NumberOfItemOrdered >= 2)
                                        {
                                            if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 10)
                                            {
                                                CustomQuestManager.served2orMoreOrderInLoc++;
                                            }
                                            CustomQuestManager.served2orMoreOrder++;
                                        }
                                    }

                                    // Each finished order asks GPAchievementManager to check these
                                    // three customer-count achievements; the ProductManager branch
                                    // makes no such calls.
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serveACustomers);
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve700Customers);
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve1500Customers);

                                    // Tip test as before: total 40 and pending 25 give 20 < 25, so
                                    // merchandiseTipAmount is paid.
                                    if (CustomerHandler.instance.customerDetailsForTotal[id].WaitingTime / 2 <
                                        CustomerHandler.instance.customerDetails[id].WaitingTime)
                                    {
                                        //Customer gives tip
                                        int tip = merchandiseTipAmount;
                                        // The tip is whatever merchandiseTipAmount holds at this
                                        // moment.
                                        tipAmount = tip;
                                        Global.noOfCustomersGaveTipInALevel++;
                                    }

                                    // Both records are marked served and get the same tip.
                                    CustomerHandler.instance.customerDetails[id].IsServed = true;
                                    CustomerHandler.instance.customerDetailsForTotal[id].IsServed = true;
                                    CustomerHandler.instance.customerDetails[id].TipAmount = tipAmount;
                                    CustomerHandler.instance.customerDetailsForTotal[id].TipAmount = tipAmount;
                                    // The three tip totals all grow by this tip, which may be 0.
                                    Global.tipEarnedInCurrentLevel += tipAmount;

                                    Global.noOfCustomersServedInCurrentLevel++;
                                    Global.totalTipsEarned += tipAmount;
                                    // Only a positive tip reaches the tip quests and the
                                    // paying-customer counter.
                                    if (tipAmount > 0)
                                    {
                                        if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                        {
                                            CustomQuestManager.noOfCustGaveTips++;
                                            if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                                            {
                                                CustomQuestManager.noOfCustGaveTipsInLoc++;
                                            }
                                        }
                                        // Counted even when the quest gate fails.
                                        Global.noOfCustomerWhoPayedTipInALevel++;
                                    }

                                    Global.totalTipRecievedInALevel += tipAmount;

                                    // Tip and coin achievements are checked after the tip totals
                                    // have been updated.
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn1000CoinsInTips);
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn3000CoinsInTips);
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Earn20000Coins);
                                    DailyQuestManager.OnEventForQuest<int,e_Quest_Activity_Type>(tipAmount, e_Quest_Activity_Type.TipsCollect,false);
                                    // Coins reported are this item's price plus the tip: price 8
                                    // and tip 5 report 13.
                                    DailyQuestManager.OnEventForQuest<int,e_Quest_Activity_Type>(price + tipAmount, e_Quest_Activity_Type.CoinsCollect,false);
                                    //Customer happy voice is played
                                    MoveCustomer mc = customer.GetComponent<MoveCustomer>();

                                    // The voice is optional and picked by animator state, as in
                                    // the ProductManager branch.
                                    if (GameManager.instance.RandomBoolean())
                                    {
                                        if (mc.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Normal") || mc.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("NoExpression"))
                                        {
                                            SoundManager.instance.PlayCustomerVoice(mc.customerVoices[4]);
                                        }
                                        else
                                        {
                                            SoundManager.instance.PlayCustomerVoice(mc.customerVoices[5]);
                                        }
                                    }

                                    // Angry or Furious customers count toward the angry-serve
                                    // quest counters when the gate passes.
                                    if (mc.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Angry") || mc.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Furious"))
                                    {
                                        if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                        {
                                            
                                            if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 10)
                                            {
                                                CustomQuestManager.totalNoOfAngryCustServedInLoc++;
                                            }
                                            CustomQuestManager.totalNoOfAngryCustServed++;
                                        }
                                    }
                                    //fortune coockie
                                    wrongDelivery = false;
                                    // A non-null special item list keeps the customer here instead
                                    // of releasing them.
                                    if (mc.customerOrderedSpecialItem != null)
                                    {
                                        // The first list entry must exist when the list is
                                        // non-null.
                                        SpecialItemDetail specialItem = mc.customerOrderedSpecialItem[0];
                                        // Skipped only when the special item is both timed out and
                                        // already served.
                                        if (specialItem.IsTimeOver == false || specialItem.IsServed ==false)
                                        {
                                            if (!specialItem.IsOrdered)
                                            {
                                                // Only ItemId 530 spawns the cookies.
                                                switch (specialItem.ItemId)
                                                {
                                                    case 530:
                                                        mc.InstantiateFortuneCookies();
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
                                        
                                        int exitTargetIndex = Random.Range(0, 2);
                                        // This branch does not raise
                                        // noOfBreakfastCustomerServeIn1Seconds when it releases
                                        // the customer.
                                        mc.isGoing = true;
                                        if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
                                        {
                                            Global.noOfCustomerServedWearingGlasses++;
                                        }
                                        // Resets every sprite of this customer to the default
                                        // sorting layer for its customerNumber.
                                        for (int i = 0;
                                            i < GameManager.instance.customerSpriteHandler[mc.customerNumber].sprites.Length;
                                            i++)
                                        {
                                            GameManager.instance.customerSpriteHandler[mc.customerNumber].sprites[i]
                                                .sortingLayerName = Global.defaultCharacterLayer[mc.customerNumber];
                                        }
                                        // The exit target is taken from the first two entries of
                                        // customerGoingTarget.
                                        mc.target = mc.customerGoingTarget[exitTargetIndex];
                                    }
                                    // The coin check runs after the customer has been kept or
                                    // released.
                                    CheckAllCoinsCollected();
                                    // delayInDelivery: total 40 minus pending 25 gives 15.
                                    Global.delayInDelivery =
                                        CustomerHandler.instance.customerDetailsForTotal[id].WaitingTime -
                                        CustomerHandler.instance.customerDetails[id].WaitingTime;
                                    // Stores the latest finished customer's tip globally.
                                    Global.tipAmount = tipAmount;
                                }

                                // These run for every match in this branch: an order of 2 with 1
                                // pending gives 2 ordered and 1 served.
                                Global.totalItemsOrdered =
                                    CustomerHandler.instance.customerDetailsForTotal[id].NumberOfItemOrdered;
                                Global.totalItemsServed =
                                    CustomerHandler.instance.customerDetailsForTotal[id].NumberOfItemOrdered -
                                    CustomerHandler.instance.customerDetails[id].NumberOfItemOrdered;
                                // The pending record's ItemName is passed on unchanged.
                                Global.orderedItemsList = CustomerHandler.instance.customerDetails[id].ItemName;
                                // Each ProductDetails case records its own fixed label in
                                // itemServed; this one is "Pretzel".
                                Global.itemServed = "Pretzel";
                                //Enable the original item which is served
                                item.gameObject.SetActive(true);
                                // The order scale is reset once the item is visible again.
                                ResetCustomerOrderScale();
                                // The order entry is destroyed at frame end, and the item's
                                // children are left untouched in this case.
                                Destroy(customer.GetChild(j).transform.gameObject);
                                // The selection flag is dropped for this delivery.
                                isItemSelected = false;
                                // itemSelected must be set here, because it is hidden and its
                                // SpriteRenderer is re-enabled before the null test below.
                                itemSelected.SetActive(false);
                                itemSelected.GetComponent<SpriteRenderer>().enabled = true;
                                // The reference is cleared after use.
                                if (itemSelected != null)
                                {
                                    itemSelected = null;
                                }

                                if (selectedObject != null)
                                {
                                    // Restores the saved scale before destroying the selected
                                    // copy.
                                    selectedObject.transform.localScale = new Vector3(scaleX, scaleY,
                                        selectedObject.transform.localScale.z);
                                    Destroy(selectedObject);
                                    // Setting j to 0 ends the scan after this entry. The loop's
                                    // j-- makes it -1, which fails j > customerDefaultChildCount -
                                    // 1 whenever that count is 0 or more. This happens only when a
                                    // selected copy existed.
                                    j = 0;
                                    scaleX = 0;
                                    scaleY = 0;
                                    doScale = true;
                                    selectedObject = null;
                                }

                                // Marks the delivery as matched for the final scaling reset.
                                matched = true;
                                // ResetCustomerOrderScale runs twice in this case, once above and
                                // once here.
                                ResetCustomerOrderScale();
                            }
                            break;
                        default:
                         break;
                    }
                }
                else if (item.GetComponent<ProductDetails>())
                {
                    // Every delivery that reaches this branch logs its ID through Debug.LogError,
                    // before any matching.
                    Debug.LogError("Product ID:" +item.GetComponent<ProductDetails>().ID);
                    // Each case needs both the order entry and the delivered item to carry that
                    // ID; unlisted IDs fall to default and change nothing.
                    switch (itemToDeliver)
                    {
                        case 524:
                            // The delivered item's own ID must be 524, the same as the order
                            // entry.
                            if (item.GetComponent<ProductDetails>().ID ==
                                524)
                            {
                                var angryEventQuest = false;
                                // The quest flag is set when the waiting bar's Y scale is above
                                // 0.5.
                                if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > .5f)
                                {
                                    angryEventQuest = true;
                                }

                                // The quest payload is a new ProductDetails with ID 255, not the
                                // delivered component.
                                DailyQuestManager.OnEventForQuest<ProductDetails,e_Quest_Type>(new ProductDetails(){ID = 255},e_Quest_Type.Serve, angryEventQuest);
                                //Right item is deliver to the customer
                                var id = customer.GetComponent<CustomerID>().ID;
                                // Price and XP are read from the item's own ProductDetails.
                                price = item.GetComponent<ProductDetails>().price;
                                value = item.GetComponent<ProductDetails>().XP;
                                CustomerHandler.instance.customerDetails[id].BillAmount += price;
                                CustomerHandler.instance.customerDetailsForTotal[id].BillAmount += price;
                                CustomerHandler.instance.customerDetails[id].XP += value;
                                CustomerHandler.instance.customerDetailsForTotal[id].XP += value;
                                // The milkshake sound plays for this case as well.
                                SoundManager.instance.PlaySFX(SoundState.SFX_MILKSHAKE_SERVED);
                                // Pending-count handling from here on matches the first-child
                                // branch, but compares ItemID entries with the item's own ID.
                                int count = CustomerHandler.instance.customerDetails[id].NumberOfItemOrdered;
                                if (count > 0)
                                {
                                    //Removing item which is served
                                    for (int i = 0; i < count; i++)
                                    {
                                        // The first matching ItemID is removed and the search
                                        // stops.
                                        if (CustomerHandler.instance.customerDetails[id].ItemID[i] ==
                                            item.GetComponent<ProductDetails>().ID)
                                        {
                                            CustomerHandler.instance.customerDetails[id].ItemID.RemoveAt(i);
                                            break;
                                        }
                                    }

                                    // count falls to the items left: 1 pending becomes 0 and goes
                                    // straight to completion without a bonus.
                                    count--;
                                    if (count != 0)
                                    {
                                        //New waiting time for customer wating for more than 1 item
                                        CustomerHandler.instance.customerDetails[id].WaitingTime +=
                                            increaseWaitingTime[count];
                                        // increaseBy holds the bonus scaled by decreamentAmount,
                                        // for MoveCustomer.
                                        customer.GetComponent<MoveCustomer>().increaseBy =
                                            increaseWaitingTime[count] *
                                            customer.GetComponent<MoveCustomer>().decreamentAmount;
                                        // The pending waiting time never exceeds the total after
                                        // the bonus.
                                        if (CustomerHandler.instance.customerDetails[id].WaitingTime
                                            > CustomerHandler.instance.customerDetailsForTotal[id].WaitingTime)
                                        {
                                            CustomerHandler.instance.customerDetails[id].WaitingTime =
                                                CustomerHandler.instance.customerDetailsForTotal[id].WaitingTime;
                                        }
                                    }

                                    // The reduced count is saved to the pending record.
                                    CustomerHandler.instance.customerDetails[id].NumberOfItemOrdered = count;
                                }

                                // Runs when nothing is left pending for this customer.
                                if (count == 0)
                                {
                                    //All order has been served to the customer
                                    Global.totalNoOfCustomersServed++;
                                    // Counted under NoOfCustomersServedInAsiaStreat, like the
                                    // other ProductDetails cases.
                                    Global.NoOfCustomersServedInAsiaStreat++;
                                    // Custom-quest counters below need the same four conditions as
                                    // elsewhere.
                                    if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                    {
                                        
                                        CustomQuestManager.totalCustServed++;
                                        if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                                        {
                                            CustomQuestManager.totalCustServedInLoc++;
                                        }
                                        // An order of 2 or more items, read from the total record,
                                        // raises served2orMoreOrder.
                                        if (CustomerHandler.instance.customerDetailsForTotal[id].NumberOfItemOrdered >= 2)
                                        {
                                            if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 10)
                                            {
                                                CustomQuestManager.served2orMoreOrderInLoc++;
                                            }
                                            CustomQuestManager.served2orMoreOrder++;
                                        }
                                    }

                                    // The three customer-count achievements are checked for every
                                    // finished customer in this case.
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serveACustomers);
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve700Customers);
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve1500Customers);

                                    // Tip test: total 24 and pending 13 give 12 < 13, so a tip;
                                    // pending 12 gives none.
                                    if (CustomerHandler.instance.customerDetailsForTotal[id].WaitingTime / 2 <
                                        CustomerHandler.instance.customerDetails[id].WaitingTime)
                                    {
                                        //Customer gives tip
                                        int tip = merchandiseTipAmount;
                                        // The tip comes from merchandiseTipAmount.
                                        tipAmount = tip;
                                        Global.noOfCustomersGaveTipInALevel++;
                                    }

                                    // The served flag and the tip are copied into both records.
                                    CustomerHandler.instance.customerDetails[id].IsServed = true;
                                    CustomerHandler.instance.customerDetailsForTotal[id].IsServed = true;
                                    CustomerHandler.instance.customerDetails[id].TipAmount = tipAmount;
                                    CustomerHandler.instance.customerDetailsForTotal[id].TipAmount = tipAmount;
                                    Global.tipEarnedInCurrentLevel += tipAmount;

                                    Global.noOfCustomersServedInCurrentLevel++;
                                    // The tip, possibly 0, is added to the running totals.
                                    Global.totalTipsEarned += tipAmount;
                                    // Tip quests and the paying-customer count need a tip above 0.
                                    if (tipAmount > 0)
                                    {
                                        if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                        {
                                            CustomQuestManager.noOfCustGaveTips++;
                                            if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                                            {
                                                CustomQuestManager.noOfCustGaveTipsInLoc++;
                                            }
                                        }
                                        // This per-level counter ignores the quest gate.
                                        Global.noOfCustomerWhoPayedTipInALevel++;
                                    }

                                    Global.totalTipRecievedInALevel += tipAmount;
                                       
                                    // Achievement checks follow the tip updates.
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn1000CoinsInTips);
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn3000CoinsInTips);
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Earn20000Coins);
                                    DailyQuestManager.OnEventForQuest<int,e_Quest_Activity_Type>(tipAmount, e_Quest_Activity_Type.TipsCollect,false);
                                    // The coins quest gets price plus tip: price 10 with no tip
                                    // reports 10.
                                    DailyQuestManager.OnEventForQuest<int,e_Quest_Activity_Type>(price + tipAmount, e_Quest_Activity_Type.CoinsCollect,false);
                                    //Customer happy voice is played
                                    MoveCustomer mc = customer.GetComponent<MoveCustomer>();

                                    // Optional voice, chosen by the layer 0 animator state.
                                    if (GameManager.instance.RandomBoolean())
                                    {
                                        if (mc.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Normal") || mc.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("NoExpression"))
                                        {
                                            SoundManager.instance.PlayCustomerVoice(mc.customerVoices[4]);
                                        }
                                        else
                                        {
                                            SoundManager.instance.PlayCustomerVoice(mc.customerVoices[5]);
                                        }
                                    }

                                    // Angry-serve quest counters move only under the quest gate.
                                    if (mc.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Angry") || mc.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Furious"))
                                    {
                                        if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                        {
                                            
                                            if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 10)
                                            {
                                                CustomQuestManager.totalNoOfAngryCustServedInLoc++;
                                            }
                                            CustomQuestManager.totalNoOfAngryCustServed++;
                                        }
                                    }
                                    //fortune coockie
                                    wrongDelivery = false;
                                    // The customer is kept when a special item list exists.
                                    if (mc.customerOrderedSpecialItem != null)
                                    {
                                        // Reads the first special item only.
                                        SpecialItemDetail specialItem = mc.customerOrderedSpecialItem[0];
                                        // Proceeds unless the special item is both timed out and
                                        // served.
                                        if (specialItem.IsTimeOver == false || specialItem.IsServed ==false)
                                        {
                                            if (!specialItem.IsOrdered)
                                            {
                                                // Cookies are spawned for ItemId 530 only.
                                                switch (specialItem.ItemId)
                                                {
                                                    case 530:
                                                        mc.InstantiateFortuneCookies();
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
                                        
                                        int exitTargetIndex = Random.Range(0, 2);
                                        // The customer is marked as leaving in MoveCustomer.
                                        mc.isGoing = true;
                                        if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
                                        {
                                            Global.noOfCustomerServedWearingGlasses++;
                                        }
                                        // Sorting layers of the customer's sprites go back to the
                                        // default for its customerNumber.
                                        for (int i = 0;
                                            i < GameManager.instance.customerSpriteHandler[mc.customerNumber].sprites.Length;
                                            i++)
                                        {
                                            GameManager.instance.customerSpriteHandler[mc.customerNumber].sprites[i]
                                                .sortingLayerName = Global.defaultCharacterLayer[mc.customerNumber];
                                        }
                                        // Picks exit target 0 or 1 from customerGoingTarget.
                                        mc.target = mc.customerGoingTarget[exitTargetIndex];
                                    }
                                    // The coin check follows the keep-or-release step.
                                    CheckAllCoinsCollected();
                                    // The difference between total and pending waiting time is the
                                    // delay reported.
                                    Global.delayInDelivery =
                                        CustomerHandler.instance.customerDetailsForTotal[id].WaitingTime -
                                        CustomerHandler.instance.customerDetails[id].WaitingTime;
                                    Global.tipAmount = tipAmount;
                                }

                                // The ordered and served totals are updated for every match in
                                // this case, complete or not.
                                Global.totalItemsOrdered =
                                    CustomerHandler.instance.customerDetailsForTotal[id].NumberOfItemOrdered;
                                Global.totalItemsServed =
                                    CustomerHandler.instance.customerDetailsForTotal[id].NumberOfItemOrdered -
                                    CustomerHandler.instance.customerDetails[id].NumberOfItemOrdered;
                                // Passes on the pending ItemName list as it stands.
                                Global.orderedItemsList = CustomerHandler.instance.customerDetails[id].ItemName;
                                // Label recorded for this case is "balloon".
                                Global.itemServed = "balloon";
                                //Enable the original item which is served
                                item.gameObject.SetActive(true);
                                // The order scale is reset after the item is shown again.
                                ResetCustomerOrderScale();
                                //Disable the item and child of the order's item
                                for (int i = 0; i < item.childCount; i++)
                                    Destroy(item.GetChild(i).gameObject);
                                // Unlike the ProductManager branch, the item's children were
                                // destroyed above rather than deactivated, and the order entry is
                                // removed too.
                                Destroy(customer.GetChild(j).transform.gameObject);
                                // The item is no longer selected.
                                isItemSelected = false;
                                // itemSelected is only cleared here, without the hide and re-show
                                // done in the 528 case.
                                if (itemSelected != null)
                                {
                                    itemSelected = null;
                                }

                                // The selected copy's saved scale is restored before it is
                                // destroyed.
                                if (selectedObject != null)
                                {
                                    selectedObject.transform.localScale = new Vector3(scaleX, scaleY,
                                        selectedObject.transform.localScale.z);
                                    Destroy(selectedObject);
                                    // j set to 0 stops the order scan after this entry.
                                    j = 0;
                                    scaleX = 0;
                                    scaleY = 0;
                                    doScale = true;
                                    selectedObject = null;
                                }

                                // matched drives the final scaling reset.
                                matched = true;
                                // A second order-scale reset for this case.
                                ResetCustomerOrderScale();
                            }

                            // Ends case 524 whether or not the IDs matched.
                            break;
                        case 525:
                            // The delivered item's ID must also be 525.
                            if (item.GetComponent<ProductDetails>().ID ==
                                525)
                            {
                                var angryEventQuest = false;
                                // The waiting bar above half scale sets the quest flag.
                                if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > .5f)
                                {
                                    angryEventQuest = true;
                                }
                                // The quest payload is a new ProductDetails with ID 256.
                                DailyQuestManager.OnEventForQuest<ProductDetails,e_Quest_Type>(new ProductDetails(){ID = 256},e_Quest_Type.Serve, angryEventQuest);
                                //Right item is deliver to the customer
                                var id = customer.GetComponent<CustomerID>().ID;
                                // Price and XP come from the item's ProductDetails.
                                price = item.GetComponent<ProductDetails>().price;
                                value = item.GetComponent<ProductDetails>().XP;
                                CustomerHandler.instance.customerDetails[id].BillAmount += price;
                                CustomerHandler.instance.customerDetailsForTotal[id].BillAmount += price;
                                CustomerHandler.instance.customerDetails[id].XP += value;
                                CustomerHandler.instance.customerDetailsForTotal[id].XP += value;
                                // The same milkshake sound as the other ProductDetails cases.
                                SoundManager.instance.PlaySFX(SoundState.SFX_MILKSHAKE_SERVED);
                                // count starts as the items pending before this serve.
                                int count = CustomerHandler.instance.customerDetails[id].NumberOfItemOrdered;
                                if (count > 0)
                                {
                                    //Removing item which is served
                                    for (int i = 0; i < count; i++)
                                    {
                                        // Removes the first ItemID matching 525's delivered ID and
                                        // stops.
                                        if (CustomerHandler.instance.customerDetails[id].ItemID[i] ==
                                            item.GetComponent<ProductDetails>().ID)
                                        {
                                            CustomerHandler.instance.customerDetails[id].ItemID.RemoveAt(i);
                                            break;
                                        }
                                    }

                                    // One item fewer is pending: 3 becomes 2.
                                    count--;
                                    if (count != 0)
                                    {
                                        //New waiting time for customer wating for more than 1 item
                                        CustomerHandler.instance.customerDetails[id].WaitingTime +=
                                            increaseWaitingTime[count];
                                        // The bonus times decreamentAmount goes to increaseBy.
                                        customer.GetComponent<MoveCustomer>().increaseBy =
                                            increaseWaitingTime[count] *
                                            customer.GetComponent<MoveCustomer>().decreamentAmount;
                                        // The pending time is capped at the total waiting time.
                                        if (CustomerHandler.instance.customerDetails[id].WaitingTime
                                            > CustomerHandler.instance.customerDetailsForTotal[id].WaitingTime)
                                        {
                                            CustomerHandler.instance.customerDetails[id].WaitingTime =
                                                CustomerHandler.instance.customerDetailsForTotal[id].WaitingTime;
                                        }
                                    }

                                    // Stores the new pending count.
                                    CustomerHandler.instance.customerDetails[id].NumberOfItemOrdered = count;
                                }

                                // Completion for case 525.
                                if (count == 0)
                                {
                                    //All order has been served to the customer
                                    Global.totalNoOfCustomersServed++;
                                    // AsiaStreat served counter.
                                    Global.NoOfCustomersServedInAsiaStreat++;
                                    // Quest gate of four conditions, checked left to right.
                                    if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                    {
                                        
                                        CustomQuestManager.totalCustServed++;
                                        if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                                        {
                                            CustomQuestManager.totalCustServedInLoc++;
                                        }
                                        // Two-or-more orders are judged from the total record.
                                        if (CustomerHandler.instance.customerDetailsForTotal[id].NumberOfItemOrdered >= 2)
                                        {
                                            if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 10)
                                            {
                                                CustomQuestManager.served2orMoreOrderInLoc++;
                                            }
                                            CustomQuestManager.served2orMoreOrder++;
                                        }
                                    }
                                    
                                    // Customer-count achievement checks.
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serveACustomers);
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve700Customers);
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve1500Customers);

                                    // Tip when pending is above half the total: total 50 and
                                    // pending 30 give 25 < 30, so a tip.
                                    if (CustomerHandler.instance.customerDetailsForTotal[id].WaitingTime / 2 <
                                        CustomerHandler.instance.customerDetails[id].WaitingTime)
                                    {
                                        //Customer gives tip
                                        int tip = merchandiseTipAmount;
                                        // Takes merchandiseTipAmount as the tip.
                                        tipAmount = tip;
                                        Global.noOfCustomersGaveTipInALevel++;
                                    }

                                    // Served and tip are mirrored in both records.
                                    CustomerHandler.instance.customerDetails[id].IsServed = true;
                                    CustomerHandler.instance.customerDetailsForTotal[id].IsServed = true;
                                    CustomerHandler.instance.customerDetails[id].TipAmount = tipAmount;
                                    CustomerHandler.instance.customerDetailsForTotal[id].TipAmount = tipAmount;
                                    Global.tipEarnedInCurrentLevel += tipAmount;

                                    Global.noOfCustomersServedInCurrentLevel++;
                                    // Running tip totals grow by the tip.
                                    Global.totalTipsEarned += tipAmount;
                                    // Positive tips only, for the tip quests.
                                    if (tipAmount > 0)
                                    {
                                        if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                        {
                                            CustomQuestManager.noOfCustGaveTips++;
                                            if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                                            {
                                                CustomQuestManager.noOfCustGaveTipsInLoc++;
                                            }
                                        }
                                        // Counts paying customers for the level, gate or not.
                                        Global.noOfCustomerWhoPayedTipInALevel++;
                                    }

                                    Global.totalTipRecievedInALevel += tipAmount;

                                    // Tip and coin achievement checks.
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn1000CoinsInTips);
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn3000CoinsInTips);
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Earn20000Coins);
                                    DailyQuestManager.OnEventForQuest<int,e_Quest_Activity_Type>(tipAmount, e_Quest_Activity_Type.TipsCollect,false);
                                    // Price plus tip goes to the coins quest.
                                    DailyQuestManager.OnEventForQuest<int,e_Quest_Activity_Type>(price + tipAmount, e_Quest_Activity_Type.CoinsCollect,false);
                                    //Customer happy voice is played
                                    MoveCustomer mc = customer.GetComponent<MoveCustomer>();

                                    // Voice 4 or 5, if RandomBoolean allows one.
                                    if (GameManager.instance.RandomBoolean())
                                    {
                                        if (mc.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Normal") || mc.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("NoExpression"))
                                        {
                                            SoundManager.instance.PlayCustomerVoice(mc.customerVoices[4]);
                                        }
                                        else
                                        {
                                            SoundManager.instance.PlayCustomerVoice(mc.customerVoices[5]);
                                        }
                                    }

                                    // Angry or Furious at serve time counts for the quests.
                                    if (mc.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Angry") || mc.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Furious"))
                                    {
                                        if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                        {
                                            
                                            if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 10)
                                            {
                                                CustomQuestManager.totalNoOfAngryCustServedInLoc++;
                                            }
                                            CustomQuestManager.totalNoOfAngryCustServed++;
                                        }
                                    }
                                    //fortune coockie
                                    wrongDelivery = false;
                                    // A special item list keeps the customer in place.
                                    if (mc.customerOrderedSpecialItem != null)
                                    {
                                        // The first special item entry is the one checked.
                                        SpecialItemDetail specialItem = mc.customerOrderedSpecialItem[0];
                                        // Runs unless the item is both timed out and served.
                                        if (specialItem.IsTimeOver == false || specialItem.IsServed ==false)
                                        {
                                            if (!specialItem.IsOrdered)
                                            {
                                                // Only 530 leads to InstantiateFortuneCookies.
                                                switch (specialItem.ItemId)
                                                {
                                                    case 530:
                                                        mc.InstantiateFortuneCookies();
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
                                        
                                        int exitTargetIndex = Random.Range(0, 2);
                                        // Releases the customer through MoveCustomer.
                                        mc.isGoing = true;
                                        if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
                                        {
                                            Global.noOfCustomerServedWearingGlasses++;
                                        }
                                        // Sprite sorting layers are reset for this customer.
                                        for (int i = 0;
                                            i < GameManager.instance.customerSpriteHandler[mc.customerNumber].sprites.Length;
                                            i++)
                                        {
                                            GameManager.instance.customerSpriteHandler[mc.customerNumber].sprites[i]
                                                .sortingLayerName = Global.defaultCharacterLayer[mc.customerNumber];
                                        }
                                        // Exit target from the first two entries.
                                        mc.target = mc.customerGoingTarget[exitTargetIndex];
                                    }
                                    // Coin check after release or keep.
                                    CheckAllCoinsCollected();
                                    // Delay equals total minus pending waiting time.
                                    Global.delayInDelivery =
                                        CustomerHandler.instance.customerDetailsForTotal[id].WaitingTime -
                                        CustomerHandler.instance.customerDetails[id].WaitingTime;
                                    Global.tipAmount = tipAmount;
                                }

                                // Ordered and served totals for this customer.
                                Global.totalItemsOrdered =
                                    CustomerHandler.instance.customerDetailsForTotal[id].NumberOfItemOrdered;
                                Global.totalItemsServed =
                                    CustomerHandler.instance.customerDetailsForTotal[id].NumberOfItemOrdered -
                                    CustomerHandler.instance.customerDetails[id].NumberOfItemOrdered;
                                // Pending ItemName list copied to Global.
                                Global.orderedItemsList = CustomerHandler.instance.customerDetails[id].ItemName;
                                // Label recorded for this case is "VanilaMilkShake".
                                Global.itemServed = "VanilaMilkShake";
                                //Enable the original item which is served
                                item.gameObject.SetActive(true);
                                // Order scale reset.
                                ResetCustomerOrderScale();
                                //Disable the item and child of the order's item
                                for (int i = 0; i < item.childCount; i++)
                                    Destroy(item.GetChild(i).gameObject);
                                // The matched order entry is destroyed at frame end.
                                Destroy(customer.GetChild(j).transform.gameObject);
                                // Selection flag cleared.
                                isItemSelected = false;
                                // itemSelected reference dropped.
                                if (itemSelected != null)
                                {
                                    itemSelected = null;
                                }

                                // Selected copy restored to its saved scale and destroyed.
                                if (selectedObject != null)
                                {
                                    selectedObject.transform.localScale = new Vector3(scaleX, scaleY,
                                        selectedObject.transform.localScale.z);
                                    Destroy(selectedObject);
                                    // Stops the order scan after this entry.
                                    j = 0;
                                    scaleX = 0;
                                    scaleY = 0;
                                    doScale = true;
                                    selectedObject = null;
                                }

                                // Matched for the final reset.
                                matched = true;
                                // Second order-scale reset.
                                ResetCustomerOrderScale();
                            }

                            // Ends case 525.
                            break;
                        case 526:
                            // The delivered item's ID must also be 526.
                            if (item.GetComponent<ProductDetails>().ID ==
                                526)
                            {
                                var angryEventQuest = false;
                                // The quest flag depends on the waiting bar's Y scale exceeding
                                // 0.5.
                                if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > .5f)
                                {
                                    angryEventQuest = true;
                                }
                                // The quest payload is a new ProductDetails with ID 257.
                                DailyQuestManager.OnEventForQuest<ProductDetails,e_Quest_Type>(new ProductDetails(){ID = 257},e_Quest_Type.Serve, angryEventQuest);
                                //Right item is deliver to the customer
                                var id = customer.GetComponent<CustomerID>().ID;
                                // Price and XP read from the delivered item's ProductDetails.
                                price = item.GetComponent<ProductDetails>().price;
                                value = item.GetComponent<ProductDetails>().XP;
                                CustomerHandler.instance.customerDetails[id].BillAmount += price;
                                CustomerHandler.instance.customerDetailsForTotal[id].BillAmount += price;
                                CustomerHandler.instance.customerDetails[id].XP += value;
                                CustomerHandler.instance.customerDetailsForTotal[id].XP += value;
                                // The milkshake sound again.
                                SoundManager.instance.PlaySFX(SoundState.SFX_MILKSHAKE_SERVED);
                                // Items pending before this serve.
                                int count = CustomerHandler.instance.customerDetails[id].NumberOfItemOrdered;
                                if (count > 0)
                                {
                                    //Removing item which is served
                                    for (int i = 0; i < count; i++)
                                    {
                                        // First matching ItemID is removed.
                                        if (CustomerHandler.instance.customerDetails[id].ItemID[i] ==
                                            item.GetComponent<ProductDetails>().ID)
                                        {
                                            CustomerHandler.instance.customerDetails[id].ItemID.RemoveAt(i);
                                            break;
                                        }
                                    }

                                    // One fewer pending item.
                                    count--;
                                    if (count != 0)
                                    {
                                        //New waiting time for customer wating for more than 1 item
                                        CustomerHandler.instance.customerDetails[id].WaitingTime +=
                                            increaseWaitingTime[count];
                                        // The scaled bonus goes to MoveCustomer.increaseBy.
                                        customer.GetComponent<MoveCustomer>().increaseBy =
                                            increaseWaitingTime[count] *
                                            customer.GetComponent<MoveCustomer>().decreamentAmount;
                                        // Pending waiting time is capped at the total.
                                        if (CustomerHandler.instance.customerDetails[id].WaitingTime
                                            > CustomerHandler.instance.customerDetailsForTotal[id].WaitingTime)
                                        {
                                            CustomerHandler.instance.customerDetails[id].WaitingTime =
                                                CustomerHandler.instance.customerDetailsForTotal[id].WaitingTime;
                                        }
                                    }

                                    // Pending count saved.
                                    CustomerHandler.instance.customerDetails[id].NumberOfItemOrdered = count;
                                }

                                // Completion for case 526.
                                if (count == 0)
                                {
                                    //All order has been served to the customer
                                    Global.totalNoOfCustomersServed++;
                                    // AsiaStreat served counter.
                                    Global.NoOfCustomersServedInAsiaStreat++;
                                    // Same quest gate.
                                    if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                    {
                                        
                                        CustomQuestManager.totalCustServed++;
                                        if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                                        {
                                            CustomQuestManager.totalCustServedInLoc++;
                                        }
                                        // Two-or-more orders read from the total record.
                                        if (CustomerHandler.instance.customerDetailsForTotal[id].NumberOfItemOrdered >= 2)
                                        {
                                            if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 10)
                                            {
                                                CustomQuestManager.served2orMoreOrderInLoc++;
                                            }
                                            CustomQuestManager.served2orMoreOrder++;
                                        }
                                    }
                                    // Customer-count achievements checked.
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serveACustomers);
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve700Customers);
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve1500Customers);

                                    // Tip when more than half the time remains: total 16 and
                                    // pending 9 give 8 < 9.
                                    if (CustomerHandler.instance.customerDetailsForTotal[id].WaitingTime / 2 <
                                        CustomerHandler.instance.customerDetails[id].WaitingTime)
                                    {
                                        //Customer gives tip
                                        int tip = merchandiseTipAmount;
                                        // merchandiseTipAmount is the tip.
                                        tipAmount = tip;
                                        Global.noOfCustomersGaveTipInALevel++;
                                    }

                                    // Both records marked served with the tip.
                                    CustomerHandler.instance.customerDetails[id].IsServed = true;
                                    CustomerHandler.instance.customerDetailsForTotal[id].IsServed = true;
                                    CustomerHandler.instance.customerDetails[id].TipAmount = tipAmount;
                                    CustomerHandler.instance.customerDetailsForTotal[id].TipAmount = tipAmount;
                                    Global.tipEarnedInCurrentLevel += tipAmount;

                                    Global.noOfCustomersServedInCurrentLevel++;
                                    // Tip totals updated.
                                    Global.totalTipsEarned += tipAmount;
                                    // Tip quests only for a positive tip.
                                    if (tipAmount > 0)
                                    {
                                        if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                        {
                                            CustomQuestManager.noOfCustGaveTips++;
                                            if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                                            {
                                                CustomQuestManager.noOfCustGaveTipsInLoc++;
                                            }
                                        }
                                        // Paying-customer count, outside the gate.
                                        Global.noOfCustomerWhoPayedTipInALevel++;
                                    }

                                    Global.totalTipRecievedInALevel += tipAmount;

                                    // Achievement checks after the tip totals.
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn1000CoinsInTips);
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn3000CoinsInTips);
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Earn20000Coins);
                                    DailyQuestManager.OnEventForQuest<int,e_Quest_Activity_Type>(tipAmount, e_Quest_Activity_Type.TipsCollect,false);
                                    // Coins quest gets price plus tip.
                                    DailyQuestManager.OnEventForQuest<int,e_Quest_Activity_Type>(price + tipAmount, e_Quest_Activity_Type.CoinsCollect,false);
                                    //Customer happy voice is played
                                    MoveCustomer mc = customer.GetComponent<MoveCustomer>();

                                    // Optional voice by animator state.
                                    if (GameManager.instance.RandomBoolean())
                                    {
                                        if (mc.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Normal") || mc.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("NoExpression"))
                                        {
                                            SoundManager.instance.PlayCustomerVoice(mc.customerVoices[4]);
                                        }
                                        else
                                        {
                                            SoundManager.instance.PlayCustomerVoice(mc.customerVoices[5]);
                                        }
                                    }

                                    // Angry-serve quest counters.
                                    if (mc.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Angry") || mc.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Furious"))
                                    {
                                        if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                        {
                                            
                                            if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 10)
                                            {
                                                CustomQuestManager.totalNoOfAngryCustServedInLoc++;
                                            }
                                            CustomQuestManager.totalNoOfAngryCustServed++;
                                        }
                                    }
                                    //fortune coockie
                                    wrongDelivery = false;
                                    // The customer stays when a special item list exists.
                                    if (mc.customerOrderedSpecialItem != null)
                                    {
                                        // First special item read.
                                        SpecialItemDetail specialItem = mc.customerOrderedSpecialItem[0];
                                        // Skipped only if timed out and served.
                                        if (specialItem.IsTimeOver == false || specialItem.IsServed ==false)
                                        {
                                            if (!specialItem.IsOrdered)
                                            {
                                                // Cookies only for ItemId 530.
                                                switch (specialItem.ItemId)
                                                {
                                                    case 530:
                                                        mc.InstantiateFortuneCookies();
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
                                        
                                        int exitTargetIndex = Random.Range(0, 2);
                                        // Customer marked as leaving.
                                        mc.isGoing = true;
                                        if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
                                        {
                                            Global.noOfCustomerServedWearingGlasses++;
                                        }
                                        // Sprite sorting layers reset.
                                        for (int i = 0;
                                            i < GameManager.instance.customerSpriteHandler[mc.customerNumber].sprites.Length;
                                            i++)
                                        {
                                            GameManager.instance.customerSpriteHandler[mc.customerNumber].sprites[i]
                                                .sortingLayerName = Global.defaultCharacterLayer[mc.customerNumber];
                                        }
                                        // Exit target 0 or 1.
                                        mc.target = mc.customerGoingTarget[exitTargetIndex];
                                    }
                                    // Coin check.
                                    CheckAllCoinsCollected();
                                    // Delay is the waiting time used.
                                    Global.delayInDelivery =
                                        CustomerHandler.instance.customerDetailsForTotal[id].WaitingTime -
                                        CustomerHandler.instance.customerDetails[id].WaitingTime;
                                    Global.tipAmount = tipAmount;
                                }

                                // Ordered and served totals updated on every match.
                                Global.totalItemsOrdered =
                                    CustomerHandler.instance.customerDetailsForTotal[id].NumberOfItemOrdered;
                                Global.totalItemsServed =
                                    CustomerHandler.instance.customerDetailsForTotal[id].NumberOfItemOrdered -
                                    CustomerHandler.instance.customerDetails[id].NumberOfItemOrdered;
                                // Pending ItemName list copied.
                                Global.orderedItemsList = CustomerHandler.instance.customerDetails[id].ItemName;
                                // Label recorded for this case is "Lolipop".
                                Global.itemServed = "Lolipop";
                                //Enable the original item which is served
                                item.gameObject.SetActive(true);
                                // Order scale reset.
                                ResetCustomerOrderScale();
                                //Disable the item and child of the order's item
                                for (int i = 0; i < item.childCount; i++)
                                    Destroy(item.GetChild(i).gameObject);
                                // Order entry destroyed.
                                Destroy(customer.GetChild(j).transform.gameObject);
                                // Selection flag cleared.
                                isItemSelected = false;
                                // itemSelected cleared.
                                if (itemSelected != null)
                                {
                                    itemSelected = null;
                                }

                                // Selected copy restored and destroyed.
                                if (selectedObject != null)
                                {
                                    selectedObject.transform.localScale = new Vector3(scaleX, scaleY,
                                        selectedObject.transform.localScale.z);
                                    Destroy(selectedObject);
                                    // Ends the scan after this entry.
                                    j = 0;
                                    scaleX = 0;
                                    scaleY = 0;
                                    doScale = true;
                                    selectedObject = null;
                                }

                                // Matched for the final reset.
                                matched = true;
                                // Second order-scale reset.
                                ResetCustomerOrderScale();
                            }

                            // Ends case 526.
                            break;
                        case 527:
                            // The delivered item's ID must also be 527.
                            if (item.GetComponent<ProductDetails>().ID ==
                                527)
                            {
                                var angryEventQuest = false;
                                // Waiting bar above half scale sets the quest flag.
                                if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > .5f)
                                {
                                    angryEventQuest = true;
                                }
                                // The quest payload is a new ProductDetails with ID 259.
                                DailyQuestManager.OnEventForQuest<ProductDetails,e_Quest_Type>(new ProductDetails(){ID = 259},e_Quest_Type.Serve, angryEventQuest);
                                //Right item is deliver to the customer
                                var id = customer.GetComponent<CustomerID>().ID;
                                // Price and XP from the delivered ProductDetails.
                                price = item.GetComponent<ProductDetails>().price;
                                value = item.GetComponent<ProductDetails>().XP;
                                CustomerHandler.instance.customerDetails[id].BillAmount += price;
                                CustomerHandler.instance.customerDetailsForTotal[id].BillAmount += price;
                                CustomerHandler.instance.customerDetails[id].XP += value;
                                CustomerHandler.instance.customerDetailsForTotal[id].XP += value;
                                // Milkshake sound.
                                SoundManager.instance.PlaySFX(SoundState.SFX_MILKSHAKE_SERVED);
                                // Items pending before this serve.
                                int count = CustomerHandler.instance.customerDetails[id].NumberOfItemOrdered;
                                if (count > 0)
                                {
                                    //Removing item which is served
                                    for (int i = 0; i < count; i++)
                                    {
                                        // The first matching ItemID is removed.
                                        if (CustomerHandler.instance.customerDetails[id].ItemID[i] ==
                                            item.GetComponent<ProductDetails>().ID)
                                        {
                                            CustomerHandler.instance.customerDetails[id].ItemID.RemoveAt(i);
                                            break;
                                        }
                                    }

                                    // Pending count lowered by one.
                                    count--;
                                    if (count != 0)
                                    {
                                        //New waiting time for customer wating for more than 1 item
                                        CustomerHandler.instance.customerDetails[id].WaitingTime +=
                                            increaseWaitingTime[count];
                                        // The scaled bonus is stored in increaseBy.
                                        customer.GetComponent<MoveCustomer>().increaseBy =
                                            increaseWaitingTime[count] *
                                            customer.GetComponent<MoveCustomer>().decreamentAmount;
                                        // Pending time capped at the total.
                                        if (CustomerHandler.instance.customerDetails[id].WaitingTime
                                            > CustomerHandler.instance.customerDetailsForTotal[id].WaitingTime)
                                        {
                                            CustomerHandler.instance.customerDetails[id].WaitingTime =
                                                CustomerHandler.instance.customerDetailsForTotal[id].WaitingTime;
                                        }
                                    }

                                    // Pending count saved.
                                    CustomerHandler.instance.customerDetails[id].NumberOfItemOrdered = count;
                                }

                                // Completion for case 527.
                                if (count == 0)
                                {
                                    //All order has been served to the customer
                                    Global.totalNoOfCustomersServed++;
                                    // AsiaStreat served counter.
                                    Global.NoOfCustomersServedInAsiaStreat++;
                                    // Four-part quest gate.
                                    if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                    {
                                        
                                        CustomQuestManager.totalCustServed++;
                                        if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                                        {
                                            CustomQuestManager.totalCustServedInLoc++;
                                        }
                                        // Two-or-more orders from the total record.
                                        if (CustomerHandler.instance.customerDetailsForTotal[id].NumberOfItemOrdered >= 2)
                                        {
                                            if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 10)
                                            {
                                                CustomQuestManager.served2orMoreOrderInLoc++;
                                            }
                                            CustomQuestManager.served2orMoreOrder++;
                                        }
                                    }
                                    // Customer-count achievements.
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serveACustomers);
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve700Customers);
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve1500Customers);

                                    // Tip test: total 10 and pending 6 give 5 < 6, a tip; pending
                                    // 5 gives none.
                                    if (CustomerHandler.instance.customerDetailsForTotal[id].WaitingTime / 2 <
                                        CustomerHandler.instance.customerDetails[id].WaitingTime)
                                    {
                                        //Customer gives tip
                                        int tip = merchandiseTipAmount;
                                        // Tip from merchandiseTipAmount.
                                        tipAmount = tip;
                                        Global.noOfCustomersGaveTipInALevel++;
                                    }

                                    // Served and tip mirrored in both records.
                                    CustomerHandler.instance.customerDetails[id].IsServed = true;
                                    CustomerHandler.instance.customerDetailsForTotal[id].IsServed = true;
                                    CustomerHandler.instance.customerDetails[id].TipAmount = tipAmount;
                                    CustomerHandler.instance.customerDetailsForTotal[id].TipAmount = tipAmount;
                                    Global.tipEarnedInCurrentLevel += tipAmount;

                                    Global.noOfCustomersServedInCurrentLevel++;
                                    // Tip totals updated.
                                    Global.totalTipsEarned += tipAmount;
                                    // Tip quests need a tip above 0.
                                    if (tipAmount > 0)
                                    {
                                        if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                        {
                                            CustomQuestManager.noOfCustGaveTips++;
                                            if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                                            {
                                                CustomQuestManager.noOfCustGaveTipsInLoc++;
                                            }
                                        }
                                        // Paying-customer count.
                                        Global.noOfCustomerWhoPayedTipInALevel++;
                                    }

                                    Global.totalTipRecievedInALevel += tipAmount;

                                    // Achievement checks.
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn1000CoinsInTips);
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn3000CoinsInTips);
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Earn20000Coins);
                                    DailyQuestManager.OnEventForQuest<int,e_Quest_Activity_Type>(tipAmount, e_Quest_Activity_Type.TipsCollect,false);
                                    // Coins quest gets price plus tip.
                                    DailyQuestManager.OnEventForQuest<int,e_Quest_Activity_Type>(price + tipAmount, e_Quest_Activity_Type.CoinsCollect,false);
                                    //Customer happy voice is played
                                    MoveCustomer mc = customer.GetComponent<MoveCustomer>();

                                    // Optional voice.
                                    if (GameManager.instance.RandomBoolean())
                                    {
                                        if (mc.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Normal") || mc.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("NoExpression"))
                                        {
                                            SoundManager.instance.PlayCustomerVoice(mc.customerVoices[4]);
                                        }
                                        else
                                        {
                                            SoundManager.instance.PlayCustomerVoice(mc.customerVoices[5]);
                                        }
                                    }

                                    // Angry-serve counters.
                                    if (mc.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Angry") || mc.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Furious"))
                                    {
                                        if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                        {
                                            
                                            if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 10)
                                            {
                                                CustomQuestManager.totalNoOfAngryCustServedInLoc++;
                                            }
                                            CustomQuestManager.totalNoOfAngryCustServed++;
                                        }
                                    }
                                    //fortune coockie
                                    wrongDelivery = false;
                                    // The customer is kept when a special item list exists.
                                    if (mc.customerOrderedSpecialItem != null)
                                    {
                                        // First special item read.
                                        SpecialItemDetail specialItem = mc.customerOrderedSpecialItem[0];
                                        // Skipped only if timed out and served.
                                        if (specialItem.IsTimeOver == false || specialItem.IsServed ==false)
                                        {
                                            if (!specialItem.IsOrdered)
                                            {
                                                // Cookies only for 530.
                                                switch (specialItem.ItemId)
                                                {
                                                    case 530:
                                                        mc.InstantiateFortuneCookies();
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
                                        
                                        int exitTargetIndex = Random.Range(0, 2);
                                        // Customer marked as leaving.
                                        mc.isGoing = true;
                                        if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
                                        {
                                            Global.noOfCustomerServedWearingGlasses++;
                                        }
                                        // Sprite layers reset.
                                        for (int i = 0;
                                            i < GameManager.instance.customerSpriteHandler[mc.customerNumber].sprites.Length;
                                            i++)
                                        {
                                            GameManager.instance.customerSpriteHandler[mc.customerNumber].sprites[i]
                                                .sortingLayerName = Global.defaultCharacterLayer[mc.customerNumber];
                                        }
                                        // Exit target 0 or 1.
                                        mc.target = mc.customerGoingTarget[exitTargetIndex];
                                    }
                                    // Coin check.
                                    CheckAllCoinsCollected();
                                    // Delay computed from the two waiting times.
                                    Global.delayInDelivery =
                                        CustomerHandler.instance.customerDetailsForTotal[id].WaitingTime -
                                        CustomerHandler.instance.customerDetails[id].WaitingTime;
                                    Global.tipAmount = tipAmount;
                                }

                                // Totals updated on every match.
                                Global.totalItemsOrdered =
                                    CustomerHandler.instance.customerDetailsForTotal[id].NumberOfItemOrdered;
                                Global.totalItemsServed =
                                    CustomerHandler.instance.customerDetailsForTotal[id].NumberOfItemOrdered -
                                    CustomerHandler.instance.customerDetails[id].NumberOfItemOrdered;
                                // Pending ItemName list copied.
                                Global.orderedItemsList = CustomerHandler.instance.customerDetails[id].ItemName;
                                // Label recorded for this case is "popcorn".
                                Global.itemServed = "popcorn";
                                //Enable the original item which is served
                                item.gameObject.SetActive(true);
                                // Order scale reset.
                                ResetCustomerOrderScale();
                                //Disable the item and child of the order's item
                                for (int i = 0; i < item.childCount; i++)
                                    Destroy(item.GetChild(i).gameObject);
                                // Order entry destroyed.
                                Destroy(customer.GetChild(j).transform.gameObject);
                                // Selection flag cleared.
                                isItemSelected = false;
                                // itemSelected cleared.
                                if (itemSelected != null)
                                {
                                    itemSelected = null;
                                }

                                // Selected copy restored and destroyed.
                                if (selectedObject != null)
                                {
                                    selectedObject.transform.localScale = new Vector3(scaleX, scaleY,
                                        selectedObject.transform.localScale.z);
                                    Destroy(selectedObject);
                                    // Ends the scan after this entry.
                                    j = 0;
                                    scaleX = 0;
                                    scaleY = 0;
                                    doScale = true;
                                    selectedObject = null;
                                }

                                // Matched for the final reset.
                                matched = true;
                                // Second order-scale reset.
                                ResetCustomerOrderScale();
                            }

                            // Ends case 527.
                            break;
                        case 530:
                            // Case 530 needs the delivered item's ID to be 530 too, but billing
                            // below depends on the customer's special item state rather than on
                            // the order list.
                            if (item.GetComponent<ProductDetails>().ID ==
                                530)
                            {
                                var angryEventQuest = false;
                                // Same waiting-bar test for the quest flag.
                                if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > .5f)
                                {
                                    angryEventQuest = true;
                                }
                                // The quest payload is a new ProductDetails with ID 260.
                                DailyQuestManager.OnEventForQuest<ProductDetails,e_Quest_Type>(new ProductDetails(){ID = 260},e_Quest_Type.Serve, angryEventQuest);
                                // The special_item_sold analytics event is sent on every 530
                                // match, before the ordered and time checks below.
                                AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName
                                    .special_item_sold);
                                // mc is fetched before the check so its special item list can be
                                // tested.
                                MoveCustomer mc = customer.GetComponent<MoveCustomer>();
                                // Billing happens only when a special item exists, was ordered and
                                // has not timed out. Otherwise the item is still cleared below and
                                // matched is still set.
                                if (mc.customerOrderedSpecialItem != null &&
                                    mc.customerOrderedSpecialItem[0].IsOrdered && !mc.customerOrderedSpecialItem[0].IsTimeOver)
                                {
                                    // The special item and both records are flagged as served; the
                                    // records are indexed by MoveCustomer.customerID here.
                                    mc.customerOrderedSpecialItem[0].IsServed = true;
                                    CustomerHandler.instance.customerDetails[mc.customerID].IsServedSpecialItem =
                                        true;
                                    CustomerHandler.instance.customerDetailsForTotal[mc.customerID]
                                        .IsServedSpecialItem = true;
                                    // Billing below indexes the records with the CustomerID
                                    // component's ID instead.
                                    var id = customer.GetComponent<CustomerID>().ID;
                                    price = item.GetComponent<ProductDetails>().price;
                                    value = item.GetComponent<ProductDetails>().XP;
                                    CustomerHandler.instance.customerDetails[id].BillAmount += price;
                                    CustomerHandler.instance.customerDetailsForTotal[id].BillAmount += price;
                                    CustomerHandler.instance.customerDetails[id].XP += value;
                                    CustomerHandler.instance.customerDetailsForTotal[id].XP += value;
                                    // In this case wrongDelivery is cleared only inside the
                                    // billing block.
                                    wrongDelivery = false;
                                    // The appetizer selection sound marks this serve.
                                    SoundManager.instance.PlaySFX(SoundState.SFX_SELECT_APPETIZER);
                                    // DestroySpecialItem is the only removal call in this case,
                                    // and it runs only when billing does.
                                    mc.DestroySpecialItem();
                                    // Counts fortune cookies served, only when billed.
                                    Global.NoOfBubbleTeaFortuneCookiesServed++;
                                    // NumberOfItemOrdered is not changed in this case, so
                                    // totalItemsServed reports earlier serves: 3 ordered with 1
                                    // pending gives 2.
                                    Global.totalItemsOrdered =
                                        CustomerHandler.instance.customerDetailsForTotal[id].NumberOfItemOrdered;
                                    Global.totalItemsServed =
                                        CustomerHandler.instance.customerDetailsForTotal[id].NumberOfItemOrdered -
                                        CustomerHandler.instance.customerDetails[id].NumberOfItemOrdered;
                                    // Pending ItemName list copied unchanged.
                                    Global.orderedItemsList = CustomerHandler.instance.customerDetails[id].ItemName;
                                    // Label recorded for this case is "fortune_cookies".
                                    Global.itemServed = "fortune_cookies";
                                }

                                //Enable the original item which is served
                                item.gameObject.SetActive(true);
                                // Order scale reset after the item is shown.
                                ResetCustomerOrderScale();
                                //Disable the item and child of the order's item
                                for (int i = 0; i < item.childCount; i++)
                                    Destroy(item.GetChild(i).gameObject);
                                // Selection flag cleared.
                                isItemSelected = false;
                                if (itemSelected != null)
                                {
                                    // itemSelected's parent must carry SpecialItem2. itemSelected
                                    // is hidden, the parent's ResetAfterRightDelivery runs and its
                                    // SpriteRenderer is turned back on before the reference is
                                    // cleared.
                                    itemSelected.SetActive(false);
                                    itemSelected.transform.parent.GetComponent<SpecialItem2>().ResetAfterRightDelivery();
                                    itemSelected.GetComponent<SpriteRenderer>().enabled = true;
                                    itemSelected = null;
                                }

                                // No j = 0 here, and the order entry at j is not destroyed in this
                                // case.
                                if (selectedObject != null)
                                {
                                    // Saved scale is restored before the selected copy is
                                    // destroyed.
                                    selectedObject.transform.localScale = new Vector3(scaleX, scaleY,
                                        selectedObject.transform.localScale.z);
                                    Destroy(selectedObject);
                                    scaleX = 0;
                                    scaleY = 0;
                                    doScale = true;
                                    selectedObject = null;
                                }

                                // matched is set even when the billing block was skipped, so the
                                // final scaling reset still runs.
                                matched = true;
                            }

                            // Ends case 530.
                            break;
                        default:
                            break;
                    }
                }
            }
        }
        // Runs after the scan, including for customers with no order entries, whenever matched is
        // true.
        if (matched) //Finally, if customer item is matched with the creation then UI scaling is done for the customer and their items
        {
            // Every scaleCustomers entry gets its stored X and Y back with Z forced to 1; clearing
            // customerScaledObj inside the loop has the same result as clearing it once.
            for (int i = 0; i < scaleCustomers.Length; i++)
            {
                scaleCustomers[i].customerobj.localScale = new Vector3( scaleCustomers[i].originalScaleX,  scaleCustomers[i].originalScaleY, 1);
                customerScaledObj = null;
            }
            // The order scale is reset once more after the customers are restored.
            ResetCustomerOrderScale();
        }

    }

}	
