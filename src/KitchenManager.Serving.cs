/*
 * Checks whether an item dropped on a customer matches one of that customer's open order bubbles,
 * and books the sale when it does. Bubbles are read from the customer's last child down and
 * matched by ID: a ProductManager's productID for plated pasta, or a ProductDetails.ID for coffee,
 * iced teas, garlic bread and the two special items. A match adds price and XP to two
 * CustomerHandler records indexed by the customer's ID. customerDetails tracks what is still open
 * and the remaining patience. customerDetailsForTotal keeps the original totals. Serving the last
 * open item settles the tip, counters, quests and achievements, then either lets a special item be
 * offered or sends the customer away.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class KitchenManager : MonoBehaviour
{
    /// <summary>
    /// customer must hold its customerDefaultChildCount fixed children first, followed by one child
    /// per open order bubble; item is the object dropped on it. Nothing is returned. Results go
    /// into the two CustomerHandler records, many Global counters, CustomQuestManager counters, and
    /// this class's fields matched, wrongDelivery, isItemSelected, selectedObject, itemSelected,
    /// scaleX, scaleY and doScale.
    /// </summary>
    private void CheckProduct(Transform customer, Transform item)
    {
        // Children past customerDefaultChildCount are the order bubbles. With no bubble open the
        // whole search is skipped, and only the matched block at the end can still run.
        if (customer.childCount > CustomerHandler.customerDefaultChildCount)
        {
            // Walks the bubbles from the last child down to index customerDefaultChildCount. With
            // a default count of 3 and 5 children, i takes the values 4 and then 3. Unity's
            // Destroy takes effect only at the end of the frame, so destroying a served bubble
            // inside the loop does not shift the indices still to be visited.
            for (int i = customer.childCount - 1; i > CustomerHandler.customerDefaultChildCount - 1; i--)
            {
                // Every child past the default count must carry a ProductDetails, or this line
                // throws. Its ID is the ordered product's number, the same number that the
                // customer's ItemID entries and the switch cases below compare against.
                int customerOrderIndex = customer.GetChild(i).GetComponent<ProductDetails>().ID;
                // These are set per bubble, so a price or tip worked out for one bubble is not
                // carried into the check of the next one. tipAmount stays 0 unless the order is
                // completed with enough patience left.
                int roundCoin = 0;
                int coin = 0;
                int tipAmount = 0;

                // A ProductManager marks a plated pasta dish; any other item is tried as a single
                // product through its ProductDetails. If the item has neither component, this
                // bubble is left untouched.
                if (item.GetComponent<ProductManager>())
                {
                    // check if it is a product
                    if (item.GetComponent<ProductManager>().productID == customerOrderIndex)
                    {
                        // Daily quests are told whether the customer's waiting bar is still more
                        // than half full, judged from its y scale. A scale of 0.6 gives true; 0.5
                        // or less gives false.
                        bool isWaitingStarted = false;
                        if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > 0.5f)
                        {
                            isWaitingStarted = true;
                        }
                        DailyQuestManager.OnEventForQuest<ProductManager, e_Quest_Type>(item.GetComponent<ProductManager>(), e_Quest_Type.Serve, isWaitingStarted);

                        // Only the pasta ids listed here have their plate cleared, through the
                        // PlateDetails found on the item's parent. Any other productID skips this
                        // step, so the item must sit under a PlateDetails for these ids.
                        switch (customerOrderIndex)
                        {
                            case 0:   // red sauce pasta
                            case 1:
                            case 2:
                            case 3:
                            case 5:   // White pasta
                            case 6:
                                item.parent.GetComponent<PlateDetails>().ResetPlate();
                                break;
                        }

                        // Lifetime recipe counters. Ids 1 and 3 each count as both a red-sauce and
                        // a cheese pasta, and ids 5 and 6 as white pasta. itemServed gets a recipe
                        // name for ids 0 to 3 only.
                        switch (customerOrderIndex)
                        {
                            case 0:   // red sauce pasta
                                Global.itemServed = "pasta_redsauce";
                                Global.totalNoOfRedPastaServed++;
                                break;
                            case 1:
                                Global.totalNoOfCheesePastaServed++;
                                Global.totalNoOfRedPastaServed++;
                                Global.itemServed = "pasta_redsauce_cheese";
                                break;
                            case 2:
                                Global.totalNoOfRedPastaServed++;
                                Global.itemServed = "pasta_redsauce_olive";
                                break;
                            case 3:
                                Global.totalNoOfRedPastaServed++;
                                Global.totalNoOfCheesePastaServed++;
                                Global.itemServed = "pasta_redsauce_olive_cheese";
                                break;
                            case 5:   // White pasta
                                Global.totalNoOfWhitePastaServed++;
                                break;
                            case 6:
                                Global.totalNoOfWhitePastaServed++;
                                break;
                        }

                        // The level's pasta count rises for every matched plate, whatever the
                        // recipe and whether or not the order is finished.
                        Global.noOfPastaServedInALevel++;

                        // CustomerID.ID indexes both CustomerHandler lists. Both entries receive
                        // the same price and XP, so the live record and the totals record agree on
                        // the bill.
                        int ID = customer.GetComponent<CustomerID>().ID;

                        coin = item.GetComponent<ProductManager>().productPrice;
                        int XP = item.GetComponent<ProductManager>().XP;

                        CustomerHandler.instance.customerDetails[ID].BillAmount += coin;
                        CustomerHandler.instance.customerDetails[ID].XP += XP;

                        CustomerHandler.instance.customerDetailsForTotal[ID].BillAmount += coin;
                        CustomerHandler.instance.customerDetailsForTotal[ID].XP += XP;

                        // The plate sound plays for every matched pasta, before any completion
                        // logic runs.
                        SoundManager.instance.PlaySFX(SoundState.SFX_PLATE_PUT_DOWN);

                        // In customerDetails, NumberOfItemOrdered is the count still open.
                        // customerDetailsForTotal keeps the count as first ordered, and the two
                        // are compared further down to give the number served.
                        int ordersCount = CustomerHandler.instance.customerDetails[ID].NumberOfItemOrdered;

                        if (ordersCount > 0)
                        {
                            // Only the first ItemID entry equal to the served id is removed. A
                            // customer who ordered the same pasta twice therefore keeps one entry
                            // for the second plate.
                            for (int o = 0; o < ordersCount; o++)
                            {
                                if (CustomerHandler.instance.customerDetails[ID].ItemID[o] == customerOrderIndex)
                                {
                                    CustomerHandler.instance.customerDetails[ID].ItemID.RemoveAt(o);
                                    break;
                                }
                            }
                            // The open count falls by one for each served item. Reaching zero
                            // marks the order complete and triggers the completion block below.
                            ordersCount--;

                            // While items remain open, the customer gains extra patience. The
                            // amount comes from increaseWaitingTime, indexed by how many items
                            // remain, and MoveCustomer.increaseBy receives the same amount
                            // multiplied by decreamentAmount. With three items ordered and one
                            // served, ordersCount is 2 and increaseWaitingTime[2] is added. The
                            // array must be long enough for the largest remaining count.
                            if (ordersCount != 0)
                            {
                                CustomerHandler.instance.customerDetails[ID].WaitingTime += increaseWaitingTime[ordersCount];
                                customer.GetComponent<MoveCustomer>().increaseBy = increaseWaitingTime[ordersCount] * customer.GetComponent<MoveCustomer>().decreamentAmount;

                                // Caps the extended waiting time at the customer's original total.
                                // Serving can therefore restore patience, but never beyond where
                                // it started.
                                if (CustomerHandler.instance.customerDetails[ID].WaitingTime > CustomerHandler.instance.customerDetailsForTotal[ID].WaitingTime)
                                {
                                    CustomerHandler.instance.customerDetails[ID].WaitingTime = CustomerHandler.instance.customerDetailsForTotal[ID].WaitingTime;
                                }
                            }
                            // The reduced count is written back after the cap, so the next call
                            // and the summary lines below see it.
                            CustomerHandler.instance.customerDetails[ID].NumberOfItemOrdered = ordersCount;

                        }
                        // if items ordered are all served or only one is ordered
                        if (ordersCount == 0)
                        {
                            // The lifetime customer count rises once per completed order,
                            // whichever item finished it.
                            Global.totalNoOfCustomersServed++;

                            // Custom quest counters only move when four conditions hold: the
                            // player is eligible, is online, has a stored levelCompletedForQuest
                            // of at least 6, and has finished quest onboarding. The same four-part
                            // test gates every quest counter in this method, and it is
                            // re-evaluated each time, including the connection check.
                            if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                            {
                                CustomQuestManager.totalCustServed++;
                                // The location-specific count rises only when the quest location
                                // stored at specificQuestLocationIndex equals the current cityID.
                                if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                                {
                                    CustomQuestManager.totalCustServedInLoc++;
                                }

                                // Uses the original order size from the totals record, because the
                                // live count is already zero at this point. A customer who ordered
                                // two items and received both gives 2 here and counts toward the
                                // two-or-more quest.
                                if (CustomerHandler.instance.customerDetailsForTotal[ID].NumberOfItemOrdered >= 2)
                                {
                                    if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 0)
                                    {
                                        CustomQuestManager.served2orMoreOrderInLoc++;
                                    }
                                    CustomQuestManager.served2orMoreOrder++;
                                }
                            }

                            // The three customer-count achievements are checked on every completed
                            // order. What each one tests is decided inside GPAchievementManager.
                            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serveACustomers);
                            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve700Customers);
                            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve1500Customers);
                            // add tip amount
                            if (CustomerHandler.instance.customerDetailsForTotal[ID].WaitingTime / 2 < CustomerHandler.instance.customerDetails[ID].WaitingTime)
                            {
                                // half time remaining output
                                int res = 4;
                                // A flat tip of 4 is paid when more than half of the customer's
                                // patience is left. With a total waiting time of 20 and 12
                                // remaining, the test is 10 < 12, so the tip is 4. With 10
                                // remaining the test fails and the tip stays 0.
                                tipAmount = res;
                            }

                            // Both records are marked served and given the same tip, so either
                            // record can be read later for this customer's result.
                            CustomerHandler.instance.customerDetails[ID].IsServed = true;
                            CustomerHandler.instance.customerDetailsForTotal[ID].IsServed = true;

                            CustomerHandler.instance.customerDetails[ID].TipAmount = tipAmount;
                            CustomerHandler.instance.customerDetailsForTotal[ID].TipAmount = tipAmount;

                            // The tip is added to the level total even when it is 0. The level's
                            // served-customer count rises once per completed order.
                            Global.tipEarnedInCurrentLevel += tipAmount;
                            Global.noOfCustomersServedInCurrentLevel++;

                            // The quick-serve quest counts customers whose total waiting time
                            // minus remaining time is at most 3. With a total of 20 and 18
                            // remaining the difference is 2, which counts; with 16 remaining the
                            // difference is 4, which does not.
                            if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone && (CustomerHandler.instance.customerDetailsForTotal[ID].WaitingTime - CustomerHandler.instance.customerDetails[ID].WaitingTime <= 3))
                            {
                                if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 0)
                                {
                                    CustomQuestManager.servedWithin3SecInLoc++;
                                }
                                CustomQuestManager.servedWithin3Sec++;
                            }

                            // This total rises once per completed customer on the pasta path.
                            // noOfPastaServedInALevel, by contrast, rises once per plate.
                            Global.totalNoOfPastaServed++;
                            Global.totalTipsEarned += tipAmount;

                            // Tip-related counters move only when a tip was actually earned.
                            // Customers served after half their patience ran out are left out of
                            // them.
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
                                Global.noOfCustomerWhoPayedTipInALevel++;
                            }

                            Global.totalTipRecievedInALevel += tipAmount;

                            // coin here is the price of the plate that completed the order. It is
                            // added to the pasta coin total, and the coin and tip achievements are
                            // then checked.
                            Global.totalNoOfCoinsEarnedFromServingPasta += coin;
                            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn1000CoinsInTips);
                            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn3000CoinsInTips);
                            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Earn20000Coins);
                            // Daily quests get the tip on its own and the coin plus tip. With a
                            // price of 10 and a tip of 4, the coin quest receives 14; with no tip
                            // it receives 10.
                            DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(tipAmount, e_Quest_Activity_Type.TipsCollect, false);
                            DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(coin + tipAmount, e_Quest_Activity_Type.CoinsCollect, false);

                            MoveCustomer moveCustomer = customer.GetComponent<MoveCustomer>();

                            // A voice line plays only when RandomBoolean returns true. Voice 4 is
                            // used while the customer's base animator layer is in the Normal or
                            // NoExpression state, and voice 5 for any other state. customerVoices
                            // therefore needs at least six entries.
                            if (GameManager.instance.RandomBoolean())
                            {
                                if (moveCustomer.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Normal") || moveCustomer.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("NoExpression"))
                                {
                                    SoundManager.instance.PlayCustomerVoice(moveCustomer.customerVoices[4]);
                                }
                                else
                                {
                                    SoundManager.instance.PlayCustomerVoice(moveCustomer.customerVoices[5]);
                                }
                            }

                            // The animator state is read at this moment, so a customer still
                            // showing Angry or Furious when the order completes counts as an angry
                            // customer served.
                            if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                            {
                                if (moveCustomer.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Angry") || moveCustomer.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Furious"))
                                {
                                    if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 0)
                                    {
                                        CustomQuestManager.totalNoOfAngryCustServedInLoc++;
                                    }
                                    CustomQuestManager.totalNoOfAngryCustServed++;
                                }
                            }

                            // A completed correct delivery clears wrongDelivery.
                            wrongDelivery = false;

                            // On Boarding If Pasta Was Ordered First Time
                            if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.orderedPastaFirstTime)
                            {
                                // Ends the first pasta onboarding step: the drop hint is hidden,
                                // the drag animation is toggled, and the first-earning message is
                                // shown. orderedPastaFirstTime is then cleared so this step runs
                                // only once.
                                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.dropPastaHereMsg);
                                OnBoarding.instance.ToggleDragAnimation();
                                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.firstEarningMsg);
                                OnBoarding.instance.orderedPastaFirstTime = false;
                            }

                            // A non-null special item list keeps the customer at the counter and
                            // may offer a dessert. Without one, the else branch sends the customer
                            // away.
                            if (moveCustomer.customerOrderedSpecialItem != null)
                            {
                                // Only the first entry of the list is read, so a non-null list
                                // must hold at least one item.
                                SpecialItemDetail special_item_obj = moveCustomer.customerOrderedSpecialItem[0];
                                // A dessert is spawned when it has not been ordered yet and has
                                // not both timed out and been served. Ids 10 and 11 each have
                                // their own spawn call on MoveCustomer; any other id spawns
                                // nothing.
                                if ((!special_item_obj.IsTimeOver || !special_item_obj.IsServed) && !special_item_obj.IsOrdered)
                                {
                                    switch (special_item_obj.ItemId)
                                    {
                                        case 10:    // Bruscetta ID
                                            moveCustomer.InstantiateBruschetta();
                                            break;
                                        case 11:    // Cheese_cake ID
                                            moveCustomer.InstantiateCheeseCake();
                                            break;
                                    }
                                }
                                // Customers wearing glasses are counted on both paths, whether
                                // they stay for a special item or leave.
                                if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
                                {
                                    Global.noOfCustomerServedWearingGlasses++;
                                }
                            }
                            else
                            {
                                // Random.Range with int bounds excludes the upper bound, so
                                // randomIndex is 0 or 1. customerGoingTarget must therefore hold
                                // at least two entries.
                                int randomIndex = Random.Range(0, 2);
                                moveCustomer.isGoing = true;

                                // The 3-second check is scheduled only by the first leaving
                                // customer while the counter is zero. Later customers inside that
                                // window just raise the counter that
                                // CheckNoOfCustomerServedIn3Secs will read.
                                if (Global.noOfCustomerServedIn3Seconds == 0)
                                {
                                    Invoke("CheckNoOfCustomerServedIn3Secs", 3.0f);
                                }
                                Global.noOfCustomerServedIn3Seconds++;
                                if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
                                {
                                    Global.noOfCustomerServedWearingGlasses++;
                                }
                                // Moves every sprite of this customer's character back to its
                                // default sorting layer, looked up by customerNumber in both
                                // GameManager's handler list and Global.defaultCharacterLayer.
                                for (int k = 0; k < GameManager.instance.customerSpriteHandler[moveCustomer.customerNumber].sprites.Length; k++)
                                {
                                    GameManager.instance.customerSpriteHandler[moveCustomer.customerNumber].sprites[k].sortingLayerName = Global.defaultCharacterLayer[moveCustomer.customerNumber];
                                }
                                // Setting the target after isGoing sends the customer toward one
                                // of the two exits chosen above.
                                moveCustomer.target = moveCustomer.customerGoingTarget[randomIndex];
                            }

                            // Runs after the served flags, tip and counters for this customer have
                            // been stored.
                            CheckAllCoinsCollected();

                            // The time this customer waited is the total waiting time minus the
                            // remaining time. With 20 and 12, delayInDelivery is 8.
                            Global.delayInDelivery = CustomerHandler.instance.customerDetailsForTotal[ID].WaitingTime - CustomerHandler.instance.customerDetails[ID].WaitingTime;
                            Global.tipAmount = tipAmount;
                        }
                        // These summaries are set on every pasta match, not only on completion.
                        // With 3 items ordered and 1 still open, totalItemsOrdered is 3 and
                        // totalItemsServed is 2.
                        Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal[ID].NumberOfItemOrdered;
                        Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal[ID].NumberOfItemOrdered - CustomerHandler.instance.customerDetails[ID].NumberOfItemOrdered;
                        // orderedItemsList takes the live record's ItemName, as kept by
                        // CustomerHandler.
                        Global.orderedItemsList = CustomerHandler.instance.customerDetails[ID].ItemName;

                        // enable holder of plate
                        item.transform.parent.GetComponent<SpriteRenderer>().enabled = true;

                        // The served object stays active. Its contents are cleared by
                        // ProductManager.Reset at the end of this branch.
                        item.gameObject.SetActive(true);
                        // reset if customer order not filled
                        ResetCustomerOrderScale();

                        // Removes the satisfied bubble. The customer's child count drops by one
                        // once the frame ends.
                        Destroy(customer.GetChild(i).transform.gameObject);

                        // Clears the drag state. selectedObject's scale is set back from scaleX
                        // and scaleY before it is destroyed. The stored scale values are then
                        // zeroed and doScale set to true.
                        isItemSelected = false;
                        if (selectedObject != null)
                        {
                            selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                            Destroy(selectedObject);
                            scaleX = 0.0f;
                            scaleY = 0.0f;
                            doScale = true;
                            selectedObject = null;
                        }

                        // matched makes the final block restore every customer's scale once the
                        // loop is over.
                        matched = true;

                        // The first-time-user analytics event fires only for a red-sauce pasta (id
                        // 0), and only once, because the Global flag is set before the event is
                        // sent.
                        if (customerOrderIndex == 0 && !Global.IsFTUECustomer01CookedPastaDragSuccessEventRegistered)
                        {
                            Global.IsFTUECustomer01CookedPastaDragSuccessEventRegistered = true;
                            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.ftue_l1_served_to_customer);
                        }

                        // reset plate after its served
                        item.GetComponent<ProductManager>().Reset();
                    }
                }
                else if (item.GetComponent<ProductDetails>())
                {
                    // check if it is a single product
                    switch (customerOrderIndex)
                    {
                        case 4:    // coffee
                        case 8:    // the iced teas (lemon, peach), served as the coffee is
                        case 9:

                            // Single items are matched by ProductDetails.ID, the same on the
                            // bubble and the item: coffee 4, the iced teas 8 and 9.
                            if (item.GetComponent<ProductDetails>().ID == customerOrderIndex)
                            {
                                // Same waiting-bar test as the pasta branch: true while the bar's
                                // y scale is above 0.5.
                                bool isWaitingStarted = false;
                                if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > 0.5f)
                                {
                                    isWaitingStarted = true;
                                }
                                DailyQuestManager.OnEventForQuest<ProductDetails, e_Quest_Type>(item.GetComponent<ProductDetails>(), e_Quest_Type.Serve, isWaitingStarted);

                                // Drinks bill exactly like pasta: the same price and XP go into
                                // both the live record and the totals record for this customer.
                                int ID = customer.GetComponent<CustomerID>().ID;

                                coin = item.GetComponent<ProductDetails>().price;
                                int XP = item.GetComponent<ProductDetails>().XP;

                                CustomerHandler.instance.customerDetails[ID].BillAmount += coin;
                                CustomerHandler.instance.customerDetailsForTotal[ID].BillAmount += coin;
                                CustomerHandler.instance.customerDetails[ID].XP += XP;
                                CustomerHandler.instance.customerDetailsForTotal[ID].XP += XP;

                                // Every matched drink counts here, whether coffee or one of the
                                // iced teas.
                                Global.totalNoOfDrinksServed++;

                                if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                {
                                    CustomQuestManager.totalDrinksServed++;
                                    if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                                    {
                                        CustomQuestManager.totalDrinksServedInLoc++;
                                    }
                                }

                                // The coffee's own counts; an iced tea counts as a drink only.
                                if (customerOrderIndex == 4)
                                {
                                    // Two timed windows run side by side for coffee. The first
                                    // coffee served while a counter is zero schedules that
                                    // counter's check, at 3 and at 5 seconds. Each coffee then
                                    // raises both counters.
                                    if (Global.noOfCoffeeServedIn3Seconds == 0)
                                    {
                                        Invoke("ChecknoOfCoffeeServedIn3Seconds", 3.0f);
                                    }

                                    if (Global.noOfCoffeeServedIn5Seconds == 0)
                                    {
                                        Invoke("CheckNoOfCoffeeServedIn5Seconds", 5.0f);
                                    }
                                    Global.noOfCoffeeServedIn3Seconds++;
                                    Global.noOfCoffeeServedIn5Seconds++;

                                    Global.totalNoOfCoffeeServed++;
                                    // gpAchievement entry 11 is tested for unlock before the
                                    // 200-cup check is made. The 500-cup check runs for every
                                    // coffee.
                                    if (!GPAchievementManager.instance.gpAchievement[11].isUnlocked)
                                    {
                                        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve200CupsOfCoffee);
                                    }
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve500CupsOfCoffee);
                                }

                                SoundManager.instance.PlaySFX(SoundState.SFX_MAIN_BEVERAGE_DELIVERY);

                                // Same open-item bookkeeping as the pasta branch: remove the first
                                // matching ItemID, lower the count, extend and cap patience while
                                // items remain, and write the count back.
                                int ordersCount = CustomerHandler.instance.customerDetails[ID].NumberOfItemOrdered;

                                if (ordersCount > 0)
                                {
                                    for (int o = 0; o < ordersCount; o++)
                                    {
                                        // The coffee branch removes the first entry equal to the
                                        // drink's id, following the same rules as the pasta branch.
                                        if (CustomerHandler.instance.customerDetails[ID].ItemID[o] == customerOrderIndex)
                                        {
                                            CustomerHandler.instance.customerDetails[ID].ItemID.RemoveAt(o);
                                            break;
                                        }
                                    }

                                    // Zero after this decrement means the drink finished the
                                    // order.
                                    ordersCount--;
                                    if (ordersCount != 0)
                                    {
                                        // Extra patience is indexed by the remaining count, as for
                                        // pasta. One drink served out of three ordered adds
                                        // increaseWaitingTime[2].
                                        CustomerHandler.instance.customerDetails[ID].WaitingTime += increaseWaitingTime[ordersCount];
                                        customer.GetComponent<MoveCustomer>().increaseBy = increaseWaitingTime[ordersCount] * customer.GetComponent<MoveCustomer>().decreamentAmount;

                                        if (CustomerHandler.instance.customerDetails[ID].WaitingTime > CustomerHandler.instance.customerDetailsForTotal[ID].WaitingTime)
                                        {
                                            CustomerHandler.instance.customerDetails[ID].WaitingTime = CustomerHandler.instance.customerDetailsForTotal[ID].WaitingTime;
                                        }
                                    }
                                    CustomerHandler.instance.customerDetails[ID].NumberOfItemOrdered = ordersCount;
                                }
                                // On Boarding If Lemon Tea Was Ordered First Time: it ends with the tea
                                // served; the rest of the order is made as usual.
                                if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.orderedLemonTeaFirstTime)
                                {
                                    // This onboarding step ends before the completion test, so it
                                    // finishes even if the customer still waits for other items.
                                    // Clearing onBoardingPlaying and disableTimer hands control
                                    // back to the normal game flow.
                                    OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.dropLemonTeaHere);
                                    OnBoarding.instance.orderedLemonTeaFirstTime = false;
                                    OnBoarding.instance.onBoardingPlaying = false;
                                    OnBoarding.instance.disableTimer = false;
                                    Global.isLemonTeaOnBoardingDone = true;
                                    // Shifts startTime so that Time.time minus startTime equals
                                    // timeBeforeOnBoarding plus 2 at this moment. With Time.time
                                    // at 50 and timeBeforeOnBoarding at 10, startTime becomes 38.
                                    CustomerHandler.instance.startTime = Time.time - OnBoarding.instance.timeBeforeOnBoarding - 2.0f;
                                }
                                if (ordersCount == 0)
                                {
                                    // Completion for drinks follows the pasta path step by step,
                                    // but adds nothing to the pasta coin total.
                                    Global.totalNoOfCustomersServed++;

                                    if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                    {
                                        CustomQuestManager.totalCustServed++;
                                        if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                                        {
                                            CustomQuestManager.totalCustServedInLoc++;
                                        }

                                        if (CustomerHandler.instance.customerDetailsForTotal[ID].NumberOfItemOrdered >= 2)
                                        {
                                            if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 0)
                                            {
                                                CustomQuestManager.served2orMoreOrderInLoc++;
                                            }
                                            CustomQuestManager.served2orMoreOrder++;
                                        }
                                    }

                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serveACustomers);
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve700Customers);
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve1500Customers);

                                    // add tip amount
                                    if (CustomerHandler.instance.customerDetailsForTotal[ID].WaitingTime / 2 < CustomerHandler.instance.customerDetails[ID].WaitingTime)
                                    {
                                        // half time remaining output
                                        int res = 4;
                                        // Same half-patience tip as for pasta: with a total of 30
                                        // and 16 remaining, the test is 15 < 16, so the tip is 4.
                                        tipAmount = res;
                                    }

                                    CustomerHandler.instance.customerDetails[ID].IsServed = true;
                                    CustomerHandler.instance.customerDetailsForTotal[ID].IsServed = true;

                                    CustomerHandler.instance.customerDetails[ID].TipAmount = tipAmount;
                                    CustomerHandler.instance.customerDetailsForTotal[ID].TipAmount = tipAmount;

                                    Global.tipEarnedInCurrentLevel += tipAmount;

                                    // Quick-serve quest, as for pasta: the total minus remaining
                                    // waiting time must be 3 or less.
                                    if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone && (CustomerHandler.instance.customerDetailsForTotal[ID].WaitingTime - CustomerHandler.instance.customerDetails[ID].WaitingTime <= 3))
                                    {
                                        if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 0)
                                        {
                                            CustomQuestManager.servedWithin3SecInLoc++;
                                        }
                                        CustomQuestManager.servedWithin3Sec++;
                                    }

                                    Global.noOfCustomersServedInCurrentLevel++;
                                    Global.totalTipsEarned += tipAmount;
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

                                        Global.noOfCustomerWhoPayedTipInALevel++;
                                    }
                                    Global.totalTipRecievedInALevel += tipAmount;

                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn1000CoinsInTips);
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn3000CoinsInTips);
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Earn20000Coins);
                                    // Daily quests receive the tip and the drink price plus tip,
                                    // as in the pasta branch.
                                    DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(tipAmount, e_Quest_Activity_Type.TipsCollect, false);
                                    DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(coin + tipAmount, e_Quest_Activity_Type.CoinsCollect, false);

                                    MoveCustomer moveCustomer = customer.GetComponent<MoveCustomer>();

                                    if (GameManager.instance.RandomBoolean())
                                    {
                                        // The same random voice choice as for pasta, driven by the
                                        // current base-layer animator state.
                                        if (moveCustomer.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Normal") || moveCustomer.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("NoExpression"))
                                        {
                                            SoundManager.instance.PlayCustomerVoice(moveCustomer.customerVoices[4]);
                                        }
                                        else
                                        {
                                            SoundManager.instance.PlayCustomerVoice(moveCustomer.customerVoices[5]);
                                        }
                                    }

                                    if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                    {
                                        if (moveCustomer.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Angry") || moveCustomer.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Furious"))
                                        {
                                            if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 0)
                                            {
                                                CustomQuestManager.totalNoOfAngryCustServedInLoc++;
                                            }
                                            CustomQuestManager.totalNoOfAngryCustServed++;
                                        }
                                    }
                                    // The completed order clears wrongDelivery.
                                    wrongDelivery = false;

                                    // On Boarding If Coffee Was Ordered First Time
                                    if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.orderedCoffeeFirstTime)
                                    {
                                        // Finishing the coffee onboarding also marks pasta
                                        // onboarding done and stops the second onboarding
                                        // customer. It re-enables the dustbin's collider and
                                        // shifts startTime exactly as the lemon tea step does.
                                        OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.dropCoffeeHereMsg);
                                        OnBoarding.instance.orderedCoffeeFirstTime = false;
                                        OnBoarding.instance.onBoardingPlaying = false;
                                        OnBoarding.instance.disableTimer = false;
                                        OnBoarding.instance.spawnSecondCustomerForOnBoarding = false;
                                        Global.isCoffeeOnBoardingDone = true;
                                        Global.isPastaOnBoardingDone = true;
                                        CustomerHandler.instance.startTime = Time.time - OnBoarding.instance.timeBeforeOnBoarding - 2.0f;
                                        dustbin.GetComponent<BoxCollider>().enabled = true;
                                    }

                                    // Same stay-or-leave decision as for pasta, driven by the
                                    // customer's special item list.
                                    if (moveCustomer.customerOrderedSpecialItem != null)
                                    {
                                        SpecialItemDetail special_item_obj = moveCustomer.customerOrderedSpecialItem[0];
                                        if ((!special_item_obj.IsTimeOver || !special_item_obj.IsServed) && !special_item_obj.IsOrdered)
                                        {
                                            switch (special_item_obj.ItemId)
                                            {
                                                case 10:    // Bruscetta ID
                                                    moveCustomer.InstantiateBruschetta();
                                                    break;
                                                case 11:    // Cheese_cake ID
                                                    moveCustomer.InstantiateCheeseCake();
                                                    break;
                                            }
                                        }
                                        if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
                                        {
                                            Global.noOfCustomerServedWearingGlasses++;
                                        }
                                    }
                                    else
                                    {
                                        // randomIndex is 0 or 1, choosing one of the first two
                                        // exit targets.
                                        int randomIndex = Random.Range(0, 2);
                                        moveCustomer.isGoing = true;
                                        // The first leaving customer while the counter is zero
                                        // schedules the 3-second check.
                                        if (Global.noOfCustomerServedIn3Seconds == 0)
                                        {
                                            Invoke("CheckNoOfCustomerServedIn3Secs", 3.0f);
                                        }
                                        Global.noOfCustomerServedIn3Seconds++;
                                        if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
                                        {
                                            Global.noOfCustomerServedWearingGlasses++;
                                        }
                                        for (int k = 0; k < GameManager.instance.customerSpriteHandler[moveCustomer.customerNumber].sprites.Length; k++)
                                        {
                                            GameManager.instance.customerSpriteHandler[moveCustomer.customerNumber].sprites[k].sortingLayerName = Global.defaultCharacterLayer[moveCustomer.customerNumber];
                                        }
                                        moveCustomer.target = moveCustomer.customerGoingTarget[randomIndex];
                                    }

                                    CheckAllCoinsCollected();

                                    // Waiting time used, as for pasta: total minus remaining.
                                    Global.delayInDelivery = CustomerHandler.instance.customerDetailsForTotal[ID].WaitingTime - CustomerHandler.instance.customerDetails[ID].WaitingTime;
                                    Global.tipAmount = tipAmount;
                                }

                                // Set on every drink match. With 2 ordered and none open,
                                // totalItemsOrdered and totalItemsServed are both 2.
                                Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal[ID].NumberOfItemOrdered;
                                Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal[ID].NumberOfItemOrdered - CustomerHandler.instance.customerDetails[ID].NumberOfItemOrdered;

                                Global.orderedItemsList = CustomerHandler.instance.customerDetails[ID].ItemName;
                                // itemServed is set to the same name for ids 4, 8 and 9.
                                Global.itemServed = "expresso_coffee";

                                // The delivered item stays active; only its children are removed
                                // below.
                                item.gameObject.SetActive(true);

                                // reset if customer order not filled
                                ResetCustomerOrderScale();
                                // destroy the instance of the prefab delievered
                                for (int c = 0; c < item.childCount; c++)
                                {
                                    // Destroy is deferred to the end of the frame, so childCount
                                    // does not shrink while this loop runs and every child is
                                    // visited.
                                    Destroy(item.GetChild(c).gameObject);
                                }
                                // Removes the satisfied drink bubble from the customer.
                                Destroy(customer.GetChild(i).transform.gameObject);

                                isItemSelected = false;

                                if (itemSelected != null)
                                {
                                    // The beverage station is reset by the dispenser ID of the
                                    // dragged cup, which must sit two levels under a
                                    // BeverageManager (an iced tea's under its IcedTea, as the bin
                                    // resets it).
                                    if (customerOrderIndex == 4)
                                    {
                                        // The coffee's station is reset through the
                                        // BeverageManager two levels up, using the dragged cup's
                                        // BeverageDispenser ID. Any other drink id uses IcedTea
                                        // and IcedTeaDispencer instead, so the dragged object must
                                        // carry the matching component.
                                        itemSelected.transform.parent.parent.GetComponent<BeverageManager>().ResetAfterRightDelivery(itemSelected.GetComponent<BeverageDispenser>().ID);
                                    }
                                    else
                                    {
                                        itemSelected.transform.parent.parent.GetComponent<IcedTea>().ResetAfterRightDelivery(itemSelected.GetComponent<IcedTeaDispencer>().ID);
                                    }
                                    // The dragged cup is shown again after its station is reset.
                                    itemSelected.SetActive(true);
                                    // A dragged object named exactly "Item" gets its parent's
                                    // sprite shown again; any other name gets its own sprite
                                    // shown.
                                    if (itemSelected.transform.name.Equals("Item"))
                                    {
                                        itemSelected.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                                    }
                                    else
                                    {
                                        itemSelected.GetComponent<SpriteRenderer>().enabled = true;
                                    }
                                    // Clearing itemSelected means a later call will not reset the
                                    // station a second time.
                                    itemSelected = null;
                                }
                                // Same drag-state clearing as the pasta branch.
                                if (selectedObject != null)
                                {
                                    selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                                    Destroy(selectedObject);
                                    scaleX = 0.0f;
                                    scaleY = 0.0f;
                                    doScale = true;
                                    selectedObject = null;
                                }

                                // Triggers the scale restore after the loop.
                                matched = true;

                                // This analytics event is sent once, on the first drink match of
                                // any of ids 4, 8 or 9, because the flag is set before sending.
                                if (!Global.IsFTUECustomer02CoffeeDragSuccessEventRegistered)
                                {
                                    Global.IsFTUECustomer02CoffeeDragSuccessEventRegistered = true;
                                    AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.ftue_l1_coffee_served);
                                }
                            }
                            break;
                        case 7:  // garlic bread

                            // Garlic bread is matched against the fixed id 7 rather than against
                            // customerOrderIndex; the case label already guarantees the two are
                            // equal here.
                            if (item.GetComponent<ProductDetails>().ID == 7)
                            {
                                bool isWaitingStarted = false;
                                if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > 0.5f)
                                {
                                    isWaitingStarted = true;
                                }
                                DailyQuestManager.OnEventForQuest<ProductDetails, e_Quest_Type>(item.GetComponent<ProductDetails>(), e_Quest_Type.Serve, isWaitingStarted);

                                int ID = customer.GetComponent<CustomerID>().ID;

                                // Price and XP come from ProductDetails and go into both records,
                                // as for drinks.
                                coin = item.GetComponent<ProductDetails>().price;
                                int XP = item.GetComponent<ProductDetails>().XP;

                                CustomerHandler.instance.customerDetails[ID].BillAmount += coin;
                                CustomerHandler.instance.customerDetailsForTotal[ID].BillAmount += coin;
                                CustomerHandler.instance.customerDetails[ID].XP += XP;
                                CustomerHandler.instance.customerDetailsForTotal[ID].XP += XP;

                                // Garlic bread has both a lifetime count and a level count, and
                                // both rise on every matched serve.
                                Global.totalNoOfGarlicBreadServed++;
                                Global.noOfGarlicBreadServedInALevel++;

                                SoundManager.instance.PlaySFX(SoundState.SFX_PLATE_ON_WOOD);

                                // Open-item bookkeeping as in the other branches, searching ItemID
                                // for id 7.
                                int ordersCount = CustomerHandler.instance.customerDetails[ID].NumberOfItemOrdered;

                                if (ordersCount > 0)
                                {
                                    for (int o = 0; o < ordersCount; o++)
                                    {
                                        if (CustomerHandler.instance.customerDetails[ID].ItemID[o] == 7)
                                        {
                                            CustomerHandler.instance.customerDetails[ID].ItemID.RemoveAt(o);
                                            break;
                                        }
                                    }

                                    ordersCount--;
                                    if (ordersCount != 0)
                                    {
                                        // One garlic bread served out of two ordered leaves
                                        // ordersCount at 1 and adds increaseWaitingTime[1] before
                                        // the cap.
                                        CustomerHandler.instance.customerDetails[ID].WaitingTime += increaseWaitingTime[ordersCount];
                                        customer.GetComponent<MoveCustomer>().increaseBy = increaseWaitingTime[ordersCount] * customer.GetComponent<MoveCustomer>().decreamentAmount;

                                        if (CustomerHandler.instance.customerDetails[ID].WaitingTime > CustomerHandler.instance.customerDetailsForTotal[ID].WaitingTime)
                                        {
                                            CustomerHandler.instance.customerDetails[ID].WaitingTime = CustomerHandler.instance.customerDetailsForTotal[ID].WaitingTime;
                                        }
                                    }
                                    CustomerHandler.instance.customerDetails[ID].NumberOfItemOrdered = ordersCount;
                                }
                                if (ordersCount == 0)
                                {
                                    // The completed order follows the same tip, quest, achievement
                                    // and voice steps as for pasta and drinks.
                                    Global.totalNoOfCustomersServed++;

                                    if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                    {
                                        CustomQuestManager.totalCustServed++;
                                        if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                                        {
                                            CustomQuestManager.totalCustServedInLoc++;
                                        }

                                        if (CustomerHandler.instance.customerDetailsForTotal[ID].NumberOfItemOrdered >= 2)
                                        {
                                            if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 0)
                                            {
                                                CustomQuestManager.served2orMoreOrderInLoc++;
                                            }
                                            CustomQuestManager.served2orMoreOrder++;
                                        }
                                    }

                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serveACustomers);
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve700Customers);
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve1500Customers);

                                    // add tip amount
                                    if (CustomerHandler.instance.customerDetailsForTotal[ID].WaitingTime / 2 < CustomerHandler.instance.customerDetails[ID].WaitingTime)
                                    {
                                        // half time remaining output
                                        int res = 4;
                                        // Tip of 4 when more than half the patience remains;
                                        // otherwise 0.
                                        tipAmount = res;
                                    }

                                    CustomerHandler.instance.customerDetails[ID].IsServed = true;
                                    CustomerHandler.instance.customerDetailsForTotal[ID].IsServed = true;

                                    CustomerHandler.instance.customerDetails[ID].TipAmount = tipAmount;
                                    CustomerHandler.instance.customerDetailsForTotal[ID].TipAmount = tipAmount;

                                    Global.tipEarnedInCurrentLevel += tipAmount;

                                    Global.noOfCustomersServedInCurrentLevel++;
                                    Global.totalTipsEarned += tipAmount;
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

                                        Global.noOfCustomerWhoPayedTipInALevel++;
                                    }

                                    Global.totalTipRecievedInALevel += tipAmount;

                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn1000CoinsInTips);
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn3000CoinsInTips);
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Earn20000Coins);
                                    DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(tipAmount, e_Quest_Activity_Type.TipsCollect, false);
                                    DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(coin + tipAmount, e_Quest_Activity_Type.CoinsCollect, false);

                                    MoveCustomer moveCustomer = customer.GetComponent<MoveCustomer>();

                                    if (GameManager.instance.RandomBoolean())
                                    {
                                        if (moveCustomer.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Normal") || moveCustomer.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("NoExpression"))
                                        {
                                            SoundManager.instance.PlayCustomerVoice(moveCustomer.customerVoices[4]);
                                        }
                                        else
                                        {
                                            SoundManager.instance.PlayCustomerVoice(moveCustomer.customerVoices[5]);
                                        }
                                    }

                                    if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                    {
                                        if (moveCustomer.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Angry") || moveCustomer.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Furious"))
                                        {
                                            if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 0)
                                            {
                                                CustomQuestManager.totalNoOfAngryCustServedInLoc++;
                                            }
                                            CustomQuestManager.totalNoOfAngryCustServed++;
                                        }
                                    }
                                    wrongDelivery = false;

                                    // On Boarding If Garlic Bread Was Ordered First Time
                                    if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.orderedGarlicBreadFirstTime)
                                    {
                                        // Ends the garlic bread onboarding step. Unlike the coffee
                                        // step, it leaves orderedGarlicBreadFirstTime as it is; it
                                        // re-enables the dustbin's collider and shifts startTime
                                        // by the same rule.
                                        OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.dropGarlicBreadMsg);

                                        OnBoarding.instance.onBoardingPlaying = false;
                                        Global.isGarlicBreadOnBoardingDone = true;

                                        OnBoarding.instance.disableTimer = false;
                                        dustbin.GetComponent<BoxCollider>().enabled = true;
                                        CustomerHandler.instance.startTime = Time.time - OnBoarding.instance.timeBeforeOnBoarding - 2.0f;
                                    }

                                    // Stay for a special item, or leave, as in the other branches.
                                    if (moveCustomer.customerOrderedSpecialItem != null)
                                    {
                                        SpecialItemDetail special_item_obj = moveCustomer.customerOrderedSpecialItem[0];
                                        if ((!special_item_obj.IsTimeOver || !special_item_obj.IsServed) && !special_item_obj.IsOrdered)
                                        {
                                            switch (special_item_obj.ItemId)
                                            {
                                                case 10:    // Bruscetta ID
                                                    moveCustomer.InstantiateBruschetta();
                                                    break;
                                                case 11:    // Cheese_cake ID
                                                    moveCustomer.InstantiateCheeseCake();
                                                    break;
                                            }
                                        }
                                        if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
                                        {
                                            Global.noOfCustomerServedWearingGlasses++;
                                        }
                                    }
                                    else
                                    {
                                        int randomIndex = Random.Range(0, 2);
                                        moveCustomer.isGoing = true;

                                        if (Global.noOfCustomerServedIn3Seconds == 0)
                                        {
                                            Invoke("CheckNoOfCustomerServedIn3Secs", 3.0f);
                                        }
                                        Global.noOfCustomerServedIn3Seconds++;
                                        if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
                                        {
                                            Global.noOfCustomerServedWearingGlasses++;
                                        }
                                        for (int k = 0; k < GameManager.instance.customerSpriteHandler[moveCustomer.customerNumber].sprites.Length; k++)
                                        {
                                            GameManager.instance.customerSpriteHandler[moveCustomer.customerNumber].sprites[k].sortingLayerName = Global.defaultCharacterLayer[moveCustomer.customerNumber];
                                        }
                                        moveCustomer.target = moveCustomer.customerGoingTarget[randomIndex];
                                    }

                                    CheckAllCoinsCollected();

                                    // Waiting time used by this customer, stored for the result
                                    // display.
                                    Global.delayInDelivery = CustomerHandler.instance.customerDetailsForTotal[ID].WaitingTime - CustomerHandler.instance.customerDetails[ID].WaitingTime;
                                    Global.tipAmount = tipAmount;
                                }

                                Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal[ID].NumberOfItemOrdered;
                                Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal[ID].NumberOfItemOrdered - CustomerHandler.instance.customerDetails[ID].NumberOfItemOrdered;
                                Global.orderedItemsList = CustomerHandler.instance.customerDetails[ID].ItemName;
                                // Set on every garlic bread match, completed or not.
                                Global.itemServed = "garlic_bread";
                                item.gameObject.SetActive(true);

                                // reset if customer order not filled
                                ResetCustomerOrderScale();
                                // destroy the instance of the prefab delievered
                                for (int c = 0; c < item.childCount; c++)
                                {
                                    // Removes each child of the delivered item; because Destroy is
                                    // deferred, every child is reached.
                                    Destroy(item.GetChild(c).gameObject);
                                }
                                Destroy(customer.GetChild(i).transform.gameObject);
                                isItemSelected = false;

                                if (itemSelected != null)
                                {
                                    // The dragged garlic bread is hidden, and its source is reset
                                    // through the PotatoWedgesManager two levels up, so it must
                                    // sit there. The parent's sprite is then shown again.
                                    itemSelected.SetActive(false);
                                    itemSelected.transform.parent.transform.parent.GetComponent<PotatoWedgesManager>().ResetAfterRightDelivery();
                                    itemSelected.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                                    itemSelected = null;
                                }
                                if (selectedObject != null)
                                {
                                    // Same drag-state clearing as the other branches.
                                    selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                                    Destroy(selectedObject);
                                    scaleX = 0.0f;
                                    scaleY = 0.0f;
                                    doScale = true;
                                    selectedObject = null;
                                }
                                matched = true;
                                ResetCustomerOrderScale();
                            }
                            break;
                        case 10:   // bruschetta - special item, served as the cheese cake is
                        case 11:   //cheese cake - special item
                            // Bruschetta (10) and cheese cake (11) are matched by
                            // ProductDetails.ID, just as drinks are.
                            if (item.GetComponent<ProductDetails>().ID == customerOrderIndex)
                            {
                                bool isWaitingStarted = false;
                                if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > 0.5f)
                                {
                                    isWaitingStarted = true;
                                }
                                DailyQuestManager.OnEventForQuest<ProductDetails, e_Quest_Type>(item.GetComponent<ProductDetails>(), e_Quest_Type.Serve, isWaitingStarted);
                                // The special-item analytics event is sent on every ID match,
                                // before the check on whether the item was still payable.
                                AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.special_item_sold);

                                MoveCustomer moveCustomer = customer.GetComponent<MoveCustomer>();
                                // Payment needs a special item list whose first entry was ordered
                                // and has not timed out. Otherwise the dragged item is still
                                // cleaned up and matched is still set, but no price, XP or served
                                // flag is recorded.
                                if (moveCustomer.customerOrderedSpecialItem != null && moveCustomer.customerOrderedSpecialItem[0].IsOrdered && !moveCustomer.customerOrderedSpecialItem[0].IsTimeOver)
                                {
                                    moveCustomer.customerOrderedSpecialItem[0].IsServed = true;
                                    // Here the index comes from moveCustomer.customerID, while
                                    // CustomerID.ID is used below. Both index the same two
                                    // CustomerHandler lists.
                                    CustomerHandler.instance.customerDetails[moveCustomer.customerID].IsServedSpecialItem = true;
                                    CustomerHandler.instance.customerDetailsForTotal[moveCustomer.customerID].IsServedSpecialItem = true;

                                    // Only cheese cake has its own counters and coin total;
                                    // bruschetta only adds to the bill.
                                    if (customerOrderIndex == 11)
                                    {
                                        Global.totalNoOfCheeseCakeServed++;
                                        Global.noOfCheeseCakeServedInALevel++;
                                    }

                                    int ID = customer.GetComponent<CustomerID>().ID;

                                    coin = item.GetComponent<ProductDetails>().price;
                                    int XP = item.GetComponent<ProductDetails>().XP;

                                    CustomerHandler.instance.customerDetails[ID].BillAmount += coin;
                                    CustomerHandler.instance.customerDetailsForTotal[ID].BillAmount += coin;
                                    CustomerHandler.instance.customerDetails[ID].XP += XP;
                                    CustomerHandler.instance.customerDetailsForTotal[ID].XP += XP;

                                    if (customerOrderIndex == 11)
                                    {
                                        Global.totalNoOfCoinsEarnedFromServingCheeseCake += coin;
                                    }
                                    // A paid special item clears wrongDelivery without touching
                                    // the open item count.
                                    wrongDelivery = false;

                                    SoundManager.instance.PlaySFX(SoundState.SFX_SELECT_APPETIZER);

                                    // On a paid serve the customer removes its special item. This
                                    // branch does not destroy customer.GetChild(i).
                                    moveCustomer.DestroySpecialItem();

                                    // Special items leave NumberOfItemOrdered unchanged, so
                                    // totalItemsServed reflects the main order only. With 2
                                    // ordered and 1 open, it is 1.
                                    Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal[ID].NumberOfItemOrdered;
                                    Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal[ID].NumberOfItemOrdered - CustomerHandler.instance.customerDetails[ID].NumberOfItemOrdered;

                                    Global.orderedItemsList = CustomerHandler.instance.customerDetails[ID].ItemName;
                                    // itemServed is set to the same name for ids 10 and 11.
                                    Global.itemServed = "cheese_cake";
                                }
                                // The delivered item stays active whether or not it was paid for.
                                item.gameObject.SetActive(true);
                                // reset if customer order not filled
                                ResetCustomerOrderScale();

                                // destroy the instance of the prefab delievered
                                for (int c = 0; c < item.childCount; c++)
                                {
                                    Destroy(item.GetChild(c).gameObject);
                                }

                                isItemSelected = false;
                                if (itemSelected != null)
                                {
                                    // The dragged special item is hidden before its source is
                                    // reset.
                                    itemSelected.SetActive(false);
                                    // The cheese cake source is reset through a SpecialItem2 on
                                    // its direct parent (the bruschetta's through a SpecialItem1).
                                    if (customerOrderIndex == 11)
                                    {
                                        itemSelected.transform.parent.GetComponent<SpecialItem2>().ResetAfterRightDelivery();
                                    }
                                    else
                                    {
                                        itemSelected.transform.parent.GetComponent<SpecialItem1>().ResetAfterRightDelivery();
                                    }
                                    // The dragged object's own sprite is shown again, and
                                    // itemSelected is cleared.
                                    itemSelected.GetComponent<SpriteRenderer>().enabled = true;
                                    itemSelected = null;
                                }
                                if (selectedObject != null)
                                {
                                    // Same drag-state clearing as the other branches.
                                    selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                                    Destroy(selectedObject);
                                    scaleX = 0.0f;
                                    scaleY = 0.0f;
                                    doScale = true;
                                    selectedObject = null;
                                }

                                // Set on any ID match, paid or not, so the scale restore below
                                // runs either way.
                                matched = true;
                            }
                            break;
                    }
                }
            }
        }

        // Runs after the search whenever matched is true, including when no bubble was open.
        if (matched)
        {
            // Every entry in scaleCustomers gets its stored original x and y scale back, with z
            // set to 1, undoing whatever scale had been applied to those customers.
            for (int i = 0; i < scaleCustomers.Length; i++)
            {
                scaleCustomers[i].customerobj.localScale = new Vector3(scaleCustomers[i].originalScaleX, scaleCustomers[i].originalScaleY, 1.0f);
                // Cleared on each pass, so no customer stays recorded as scaled once the loop has
                // run at least once.
                customerScaledObj = null;
            }

            // reset if customer order not filled
            ResetCustomerOrderScale();
        }
    }
}
