/*
 * Delivers a held item to a customer and settles the result. CheckProduct walks the customer's
 * order children from last to first and compares each ordered ID with the delivered item. On a
 * match it books bill and XP into two parallel customer records and removes the ID from the
 * pending list. When nothing is left pending, it finishes the customer: it decides the tip, sets
 * the served flags, moves level, quest and achievement counters, plays a voice line, and then
 * either keeps the customer for a special item or sends it away. Dishes carrying ProductManager
 * take one branch; juice, pancakes and the special item, which carry ProductDetails, take per-ID
 * cases. Selection state is shared with the rest of the class through fields such as matched,
 * wrongDelivery, isItemSelected, itemSelected, selectedObject, scaleX, scaleY and doScale, and
 * timed counters are shared through Global and checked later by Invoke.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public partial class BreakfastKitchenManager : MonoBehaviour
{
    //++++++++++++++++++++++++SERVE CUSTOMER+++++++++++++++++++++++++
    void CheckProduct(Transform customer, Transform item)
    {
        // The customer's first customerDefaultChildCount children are its fixed parts, and any
        // child beyond them is an order ticket. With no extra children the whole search is skipped
        // and only the matched block at the end runs.
        if (customer.childCount > CustomerHandler.customerDefaultChildCount)
        {
            // Walks the order tickets from the last child down to index customerDefaultChildCount.
            // For a default count of 3 and 5 children, i takes 4 and then 3. Unity defers Destroy
            // on a GameObject to the end of the frame, so destroying a matched ticket below does
            // not shift the indices this loop still has to visit.
            for (int i = customer.childCount - 1; i > CustomerHandler.customerDefaultChildCount - 1; i--)
            {
                // Every order ticket must carry ProductDetails. Its ID is what the customer
                // ordered, and every branch below compares it with the delivered item's own ID.
                int customerOrderID = customer.GetChild(i).GetComponent<ProductDetails>().ID;
                // These are reset for each order ticket. tipAmount stays 0 unless the tip rule
                // fires on the item that completes the customer's order.
                int billAmount = 0;
                int XPAmount = 0;
                int tipAmount = 0;

                // A ProductManager on the item marks a plated dish. Items without it fall through
                // to the ProductDetails branch, which handles juice, pancakes and the special item
                // by explicit case; any other ordered ID matches nothing there.
                if (item.GetComponent<ProductManager>())
                {
                    // Only an exact ID match counts. A different dish leaves the customer, the
                    // counters and the item untouched for this ticket, and the loop moves on to
                    // the next one.
                    if (item.GetComponent<ProductManager>().productID == customerOrderID)
                    {
                        bool combo = false;
                        // The combo flag depends on how full the waiting bar still is. A bar at y
                        // scale 0.6 gives combo true; a bar at exactly 0.5 stays false because the
                        // test is strict.
                        if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > 0.5f)
                        {
                            combo = true;
                        }

                        // The daily quest is told about the serve before any bill, removal or tip
                        // step runs, so it is reported for every matched dish, whether or not the
                        // dish completes the order.
                        DailyQuestManager.OnEventForQuest(item.GetComponent<ProductManager>(), e_Quest_Type.Serve, combo);
                        // Three separate switches run in turn on the same ordered ID, so one ID
                        // can reset its plate and also feed a timed counter.
                        switch (customerOrderID)
                        {
                            //empty plate after serving
                            case (int)Breakfast.bf_eggs1:
                            // For the dish IDs listed in this switch, the plate under the item is
                            // cleared. This relies on the item's parent carrying PlateDetails. IDs
                            // not listed keep their plate as it is.
                            case (int)Breakfast.bf_eggs2:
                            case (int)Breakfast.bf_eggs3:
                            case (int)Breakfast.bf_HG1:
                            case (int)Breakfast.bf_HG2:
                            case (int)Breakfast.bf_HG3:
                            case (int)Breakfast.bf_HG4:
                            case (int)Breakfast.bf_HG5:
                            case (int)Breakfast.bf_HG6:
                            case (int)Breakfast.bf_HG7:
                            // The literal IDs 257 to 270 sit beside the named enum values. IDs 264
                            // to 270 also appear in the six-second counter further down, so a
                            // change to that range touches both switches.
                            case 257:
                            case 258:
                            case 259:
                            case 260:
                            case 261:
                            case 262:
                            case 263:
                            case 264:
                            case 265:
                            case 266:
                            case 267:
                            case 268:
                            case 269:
                            case 270:
                                // The reset targets the parent plate, not the delivered item, so
                                // the item's own state is handled separately further down.
                                item.parent.GetComponent<PlateDetails>().ResetPlate();
                                break;
                        }

                        switch (customerOrderID)
                        {
                            // This counter covers the HG dishes and bf_eggs1. bf_eggs2 feeds
                            // neither timed counter, and 257 to 263 only reach the plate reset.
                            case (int)Breakfast.bf_HG1:
                            case (int)Breakfast.bf_HG2:
                            case (int)Breakfast.bf_HG3:
                            case (int)Breakfast.bf_HG4:
                            case (int)Breakfast.bf_HG5:
                            case (int)Breakfast.bf_HG6:
                            case (int)Breakfast.bf_HG7:
                            case (int)Breakfast.bf_eggs1:
                                // Only the serve that finds the counter at zero schedules
                                // CheckNoOfBreakfastServe2EggIn3Seconds, four seconds later; each
                                // later serve before then just adds one. Serving at t=0 and t=2
                                // leaves the counter at 2 when the check runs at t=4.
                                if (Global.noOfBreakfast2EggsServeIn3Seconds == 0)
                                {
                                    Invoke("CheckNoOfBreakfastServe2EggIn3Seconds", 4);
                                }
                                Global.noOfBreakfast2EggsServeIn3Seconds++;
                                break;
                        }
                        switch (customerOrderID)
                        {
                            case 264:
                            case 265:
                            case 266:
                            case 267:
                            case 268:
                            case 269:
                            case 270:
                            case (int)Breakfast.bf_eggs3:
                                // This is the same pattern for bf_eggs3 and IDs 264 to 270, with a
                                // six-second delay. The first serve into an empty counter calls
                                // Invoke with 6, and the rest only increment.
                                if (Global.noOfBreakfast4SausageServeIn6Seconds == 0)
                                {
                                    Invoke("CheckNoOfBreakfastServe4SausageIn6Seconds", 6);
                                }
                                Global.noOfBreakfast4SausageServeIn6Seconds++;
                                break;
                        }

                        // customerID indexes two parallel lists. customerDetails holds the values
                        // that run down for this customer, such as the pending item count and the
                        // remaining wait. customerDetailsForTotal keeps the starting totals, which
                        // are used as caps and to count items served. Both lists get the same bill
                        // and XP.
                        int customerID = customer.GetComponent<CustomerID>().ID;
                        // Price and XP are read from the delivered item's ProductManager, not from
                        // the order ticket, and they are added once per matched item.
                        billAmount = item.GetComponent<ProductManager>().productPrice;
                        XPAmount = item.GetComponent<ProductManager>().XP;
                        CustomerHandler.instance.customerDetails[customerID].BillAmount += billAmount;
                        CustomerHandler.instance.customerDetails[customerID].XP += XPAmount;
                        CustomerHandler.instance.customerDetailsForTotal[customerID].BillAmount += billAmount;
                        CustomerHandler.instance.customerDetailsForTotal[customerID].XP += XPAmount;

                        // Each item kind has its own delivery sound; dishes use SFX_FOOD_DELIVERY.
                        SoundManager.instance.PlaySFX(SoundState.SFX_FOOD_DELIVERY);

                        // In customerDetails, NumberOfItemOrdered is the count still pending.
                        // ItemID holds the pending IDs, and it is searched only within its first
                        // noOfPendingOrder entries.
                        int noOfPendingOrder = CustomerHandler.instance.customerDetails[customerID].NumberOfItemOrdered;

                        // When the pending count is already zero, nothing is removed and nothing
                        // is decremented, yet the block below still runs and treats the customer
                        // as finished.
                        if (noOfPendingOrder > 0)
                        {
                            for (int j = 0; j < noOfPendingOrder; j++)
                            {
                                // Only the first equal ID is removed, so a customer who ordered
                                // the same dish twice keeps one copy pending. For example, ItemID
                                // [5, 9, 5] with 5 served becomes [9, 5].
                                if (CustomerHandler.instance.customerDetails[customerID].ItemID[j] == customerOrderID)
                                {
                                    CustomerHandler.instance.customerDetails[customerID].ItemID.RemoveAt(j);
                                    break;
                                }
                            }
                            // The count drops by one after the search, whether or not the loop
                            // removed an entry.
                            noOfPendingOrder--;

                            if (noOfPendingOrder != 0)
                            {
                                // Each partial delivery adds waiting time, looked up by how many
                                // items are still pending. increaseWaitingTime therefore needs an
                                // entry at every remaining count that can occur. For example,
                                // three ordered and one served leaves 2, so WaitingTime grows by
                                // increaseWaitingTime[2].
                                CustomerHandler.instance.customerDetails[customerID].WaitingTime += increaseWaitingTime[noOfPendingOrder];
                                // MoveCustomer gets the same bonus multiplied by its
                                // decreamentAmount, which keeps its bar increment tied to the
                                // WaitingTime added here.
                                customer.GetComponent<MoveCustomer>().increaseBy = increaseWaitingTime[noOfPendingOrder] * customer.GetComponent<MoveCustomer>().decreamentAmount;
                                // The remaining wait is capped at the customer's starting total.
                                // With a total of 20, a remaining 18 plus a bonus of 5 gives 23,
                                // which is cut back to 20.
                                if (CustomerHandler.instance.customerDetails[customerID].WaitingTime > CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime)
                                {
                                    CustomerHandler.instance.customerDetails[customerID].WaitingTime = CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime;
                                }
                            }
                            // The reduced count is written back to the record. The local copy is
                            // what decides below whether the customer is finished.
                            CustomerHandler.instance.customerDetails[customerID].NumberOfItemOrdered = noOfPendingOrder;
                        }
                        // From here on the customer's whole order is complete. This block sets the
                        // tip, the served flags, the level and quest counters, the exit or
                        // special-item step and the delivery summary for this customer.
                        if (noOfPendingOrder == 0)
                        {            // update total no of customers served
                            // These global counters grow once per finished customer, not once per
                            // item.
                            Global.totalNoOfCustomersServed++;
                            Global.NoOfCustomersServedInBreakfast++;
                            // Custom quest counters move only when all four hold: the quest is
                            // eligible, an internet check passes, the stored
                            // levelCompletedForQuest value is at least 6, and onboarding is done.
                            // This eligibility test recurs throughout the method.
                            if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                            {
                                CustomQuestManager.totalCustServed++;
                                // The in-location count needs the quest location at
                                // specificQuestLocationIndex to equal the current cityID.
                                if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                                    CustomQuestManager.totalCustServedInLoc++;
                                // This uses the original order size from customerDetailsForTotal,
                                // because the running count is now zero. A customer who ordered
                                // two or more items counts toward served2orMoreOrder. The
                                // in-location variant here compares the quest location with 7
                                // rather than with cityID.
                                if (CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered >= 2)
                                {
                                    if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 7)
                                        CustomQuestManager.served2orMoreOrderInLoc++;
                                    CustomQuestManager.served2orMoreOrder++;
                                }
                            }
                            //GLOBAL CUSTOMER SETTINGS
                            if (CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime / 2f < CustomerHandler.instance.customerDetails[customerID].WaitingTime)
                            {
                                // A tip of 4 is paid when more than half of the total waiting time
                                // is still left. With a total of 20, a remaining 12 gives a tip
                                // because 10 < 12; a remaining 10 does not, because the test is
                                // strict.
                                tipAmount = 4;
                                Global.noOfCustomersGaveTipInALevel++;
                                // Once the number of tipping customers in the level reaches the
                                // number of entries in customerDetails, the all-tipped flag is set
                                // and missions are checked again right away.
                                if (Global.noOfCustomersGaveTipInALevel >= CustomerHandler.instance.customerDetails.Count)
                                {
                                    Global.isCollectTipFromEveryCustomer = true;
                                    MissionSystemManager.instance.CheckMissions();
                                }

                            }
                            // Both records are marked served, so either list reads this customer
                            // as complete.
                            CustomerHandler.instance.customerDetails[customerID].IsServed = true;
                            CustomerHandler.instance.customerDetailsForTotal[customerID].IsServed = true;

                            //set tipamount in customer details
                            CustomerHandler.instance.customerDetails[customerID].TipAmount = tipAmount;
                            // The tip is stored in both records even when it is 0, so a customer
                            // who did not tip still carries a defined TipAmount.
                            CustomerHandler.instance.customerDetailsForTotal[customerID].TipAmount = tipAmount;
                            // Level totals rise once per finished customer: the tip earned this
                            // level and the count of customers served this level.
                            Global.tipEarnedInCurrentLevel += tipAmount;
                            Global.noOfCustomersServedInCurrentLevel++;
                            DailyQuestManager.OnEventForQuest(tipAmount, e_Quest_Activity_Type.TipsCollect);
                            // The coins event sends the price of the item just delivered plus the
                            // tip, not the customer's accumulated BillAmount. For example, a last
                            // item priced 10 with a tip of 4 reports 14.
                            DailyQuestManager.OnEventForQuest((billAmount + tipAmount), e_Quest_Activity_Type.CoinsCollect);
                            // A quick serve means at most 3 seconds of the total waiting time were
                            // used up. A total of 20 with 17.5 left gives 2.5 and counts; 16 left
                            // gives 4 and does not.
                            if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 &&
                                (CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime - CustomerHandler.instance.customerDetails[customerID].WaitingTime) <= 3f)
                            {
                                if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 7)
                                    CustomQuestManager.servedWithin3SecInLoc++;
                                CustomQuestManager.servedWithin3Sec++;
                            }

                            //***********achievement variables
                            Global.totalTipsEarned += tipAmount;
                            // Tip counters move only for customers who actually tipped.
                            // totalTipRecievedInALevel below adds the amount either way, which is
                            // 0 when there was no tip.
                            if (tipAmount > 0)
                            {
                                if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                {
                                    CustomQuestManager.noOfCustGaveTips++;
                                    if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                                        CustomQuestManager.noOfCustGaveTipsInLoc++;
                                }
                                Global.noOfCustomerWhoPayedTipInALevel++;
                            }
                            // The level tip total is added after the tip-counting block, and
                            // totalTipsEarned was already raised just above.
                            Global.totalTipRecievedInALevel += tipAmount;

                            //end..........
                            Global.totalNoOfCoinsEarnedFromServingPasta += billAmount;
                            // The customer's MoveCustomer drives both the farewell voice and the
                            // choice below between staying for a special item and leaving.
                            MoveCustomer customerGoing = customer.GetComponent<MoveCustomer>();
                            // When RandomBoolean returns true, a voice line plays: entry 4 of
                            // customerVoices if animator layer 0 is in the Normal or NoExpression
                            // state, entry 5 for any other state. customerVoices must have at
                            // least six entries.
                            if (GameManager.instance.RandomBoolean())
                            {
                                if (customerGoing.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Normal") ||
                                customerGoing.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("NoExpression"))
                                {
                                    SoundManager.instance.PlayCustomerVoice(customerGoing.customerVoices[4]);
                                }
                                else
                                {
                                    SoundManager.instance.PlayCustomerVoice(customerGoing.customerVoices[5]);
                                }
                            }
                            // A customer in the Angry or Furious state on layer 0 at the moment of
                            // serving counts as an angry customer served. The in-location counter
                            // again compares the location with 7.
                            if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6)
                            {
                                if (customerGoing.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Angry") ||
                                customerGoing.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Furious"))
                                {
                                    if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 7)
                                        CustomQuestManager.totalNoOfAngryCustServedInLoc++;
                                    CustomQuestManager.totalNoOfAngryCustServed++;
                                }
                            }
                            // A correct delivery clears wrongDelivery, a field shared with the
                            // rest of the class.
                            wrongDelivery = false;
                            // A customer with a special-item list stays at the counter: isGoing is
                            // not set and no exit target is picked in this branch. Only the first
                            // entry of the list is looked at.
                            if (customerGoing.customerOrderedSpecialItem != null) //customer is waiting for special item
                            {
                                var item1 = customerGoing.customerOrderedSpecialItem[0];
                                // This condition is false only when the special item has both
                                // timed out and been served. In any other state the code goes on
                                // to the IsOrdered check.
                                if (!item1.IsTimeOver || !item1.IsServed) //if time not over or has not been served then
                                {
                                    if (item1.IsOrdered) //if we have already taken special item
                                    {

                                    }
                                    else
                                    {
                                        // For a special item not yet ordered, its ItemId picks
                                        // what to spawn. Only REELBASEDGAME has a case, so any
                                        // other ID spawns nothing.
                                        var itemID = item1.ItemId;
                                        switch (itemID)
                                        {
                                            case (int)SpecialItemName.REELBASEDGAME:
                                                customerGoing.InstantiateDanishPastry();
                                                break;
                                        }
                                    }
                                }
                                // The glasses counter is raised here and in the leaving branch, so
                                // each finished customer with glasses counts once, whichever way
                                // it goes.
                                if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
                                {
                                    Global.noOfCustomerServedWearingGlasses++;
                                }
                            }
                            else
                            {
                                // Random.Range with int bounds excludes the upper bound, so random
                                // is 0 or 1. It picks one of the first two entries of
                                // customerGoingTarget, which is assigned after isGoing and the
                                // sorting layers are set.
                                int random = Random.Range(0, 2);
                                customerGoing.isGoing = true;
                                // This uses the same timed-counter pattern as the dishes. The
                                // first finished customer into an empty counter schedules
                                // CheckNoOfBreakfastCustomerServeIn1Seconds two seconds later, and
                                // the rest only increment.
                                if (Global.noOfBreakfastCustomerServeIn1Seconds == 0)
                                {
                                    Invoke("CheckNoOfBreakfastCustomerServeIn1Seconds", 2);
                                }
                                Global.noOfBreakfastCustomerServeIn1Seconds++;

                                if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
                                {
                                    Global.noOfCustomerServedWearingGlasses++;
                                }
                                // Each sprite in this customer's sprite handler gets back the
                                // default sorting layer stored for its customerNumber. Both arrays
                                // are indexed by customerNumber and must cover it.
                                for (int k = 0; k < GameManager.instance.customerSpriteHandler[customerGoing.customerNumber].sprites.Length; k++)
                                {
                                    GameManager.instance.customerSpriteHandler[customerGoing.customerNumber].sprites[k].sortingLayerName = Global.defaultCharacterLayer[customerGoing.customerNumber];
                                }
                                customerGoing.target = customerGoing.customerGoingTarget[random];
                            }
                            // CheckAllCoinsCollected is called only after the served flags and the
                            // tip have been set on both records.
                            CheckAllCoinsCollected();
                            // delayInDelivery is the waiting time used up. A total of 20 with 12
                            // left gives 8. Global.tipAmount keeps this customer's tip alongside
                            // it.
                            Global.delayInDelivery = CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime - CustomerHandler.instance.customerDetails[customerID].WaitingTime;
                            Global.tipAmount = tipAmount;
                        }
                        // These summary globals are refreshed on every matched dish, not only the
                        // last one. With 3 ordered and 2 still pending, totalItemsOrdered is 3 and
                        // totalItemsServed is 1.
                        Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered;
                        Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered - CustomerHandler.instance.customerDetails[customerID].NumberOfItemOrdered;
                        Global.orderedItemsList = CustomerHandler.instance.customerDetails[customerID].ItemName;
                        // The delivered dish is kept and re-enabled, and its children are switched
                        // off. The ProductDetails branches destroy the item's children instead.
                        item.gameObject.SetActive(true);
                        ResetCustomerOrderScale();
                        for (int j = 0; j < item.childCount; j++)
                        {
                            item.GetChild(j).gameObject.SetActive(false);
                        }
                        // Removes the matched order ticket from the customer. The destruction
                        // takes effect at the end of the frame.
                        Destroy(customer.GetChild(i).transform.gameObject);
                        isItemSelected = false;

                        // selectedObject is set back to the stored scaleX and scaleY and then
                        // destroyed. After that the stored scale is cleared to 0, doScale goes
                        // back to true, and the reference is dropped.
                        if (selectedObject != null)
                        {
                            selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                            Destroy(selectedObject);
                            scaleX = 0;
                            scaleY = 0;
                            doScale = true;
                            selectedObject = null;
                        }
                        // matched tells the block after the loop to restore the customers' scale.
                        matched = true;
                        // Reset is called on the item's ProductManager last, after its price, XP
                        // and ID have been read.
                        item.GetComponent<ProductManager>().Reset();
                    }
                }
                else if (item.GetComponent<ProductDetails>())
                {
                    // Non-dish items are handled by ordered ID. Each case also checks that the
                    // item's own ProductDetails ID equals the ordered ID, so a juice given against
                    // a pancake order matches nothing.
                    switch (customerOrderID)
                    {
                        case (int)Drinks.OrangeJuice:
                            if (item.GetComponent<ProductDetails>().ID == (int)Drinks.OrangeJuice)
                            {
                                bool combo = false;
                                // The combo rule is the same as for dishes: the waiting bar's y
                                // scale must be above 0.5.
                                if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > 0.5f)
                                {
                                    combo = true;
                                }

                                DailyQuestManager.OnEventForQuest(item.GetComponent<ProductDetails>(), e_Quest_Type.Serve, combo);

                                // Bill and XP come from the item's ProductDetails price and XP,
                                // and are booked into both customer records as in the dish branch.
                                int customerID = customer.GetComponent<CustomerID>().ID;
                                billAmount = item.GetComponent<ProductDetails>().price;
                                XPAmount = item.GetComponent<ProductDetails>().XP;
                                CustomerHandler.instance.customerDetails[customerID].BillAmount += billAmount;
                                CustomerHandler.instance.customerDetailsForTotal[customerID].BillAmount += billAmount;
                                CustomerHandler.instance.customerDetails[customerID].XP += XPAmount;
                                CustomerHandler.instance.customerDetailsForTotal[customerID].XP += XPAmount;
                                // totalNoOfDrinksServed counts every matched juice, not only those
                                // that finish an order.
                                Global.totalNoOfDrinksServed++;
                                if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                {
                                    CustomQuestManager.totalDrinksServed++;
                                    if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                                        CustomQuestManager.totalDrinksServedInLoc++;
                                }
                                // Juice has its own two-second window. The first juice into an
                                // empty counter schedules CheckNoOfBreakfastServe2JuiceIn2Seconds.
                                if (Global.noOfBreakfast2JuiceServeIn2Seconds == 0)
                                {
                                    Invoke("CheckNoOfBreakfastServe2JuiceIn2Seconds", 2);
                                }
                                Global.noOfBreakfast2JuiceServeIn2Seconds++;
                                SoundManager.instance.PlaySFX(SoundState.SFX_MAIN_BEVERAGE_DELIVERY);

                                // Pending removal, the waiting-time bonus and the cap follow the
                                // same steps as the dish branch, but the search in ItemID looks
                                // for the OrangeJuice value.
                                int noOfPendingOrder = CustomerHandler.instance.customerDetails[customerID].NumberOfItemOrdered;

                                if (noOfPendingOrder > 0)
                                {
                                    for (int j = 0; j < noOfPendingOrder; j++)
                                    {
                                        if (CustomerHandler.instance.customerDetails[customerID].ItemID[j] == (int)Drinks.OrangeJuice)
                                        {
                                            CustomerHandler.instance.customerDetails[customerID].ItemID.RemoveAt(j);
                                            break;
                                        }
                                    }
                                    noOfPendingOrder--;
                                    if (noOfPendingOrder != 0)
                                    {
                                        // The extra wait is again looked up by the remaining count
                                        // and capped at the starting total held in
                                        // customerDetailsForTotal.
                                        CustomerHandler.instance.customerDetails[customerID].WaitingTime += increaseWaitingTime[noOfPendingOrder];
                                        customer.GetComponent<MoveCustomer>().increaseBy = increaseWaitingTime[noOfPendingOrder] * customer.GetComponent<MoveCustomer>().decreamentAmount;
                                        if (CustomerHandler.instance.customerDetails[customerID].WaitingTime > CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime)
                                        {
                                            CustomerHandler.instance.customerDetails[customerID].WaitingTime = CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime;
                                        }
                                    }
                                    CustomerHandler.instance.customerDetails[customerID].NumberOfItemOrdered = noOfPendingOrder;
                                }
                                // Finishing a customer with a juice follows the dish branch, with
                                // achievement checks added.
                                if (noOfPendingOrder == 0)
                                {            // update total no of customers served
                                    Global.totalNoOfCustomersServed++;
                                    Global.NoOfCustomersServedInBreakfast++;
                                    if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                    {
                                        CustomQuestManager.totalCustServed++;
                                        if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                                            CustomQuestManager.totalCustServedInLoc++;
                                        if (CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered >= 2)
                                        {
                                            if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 7)
                                                CustomQuestManager.served2orMoreOrderInLoc++;
                                            CustomQuestManager.served2orMoreOrder++;
                                        }
                                    }
                                    // The three customer-count achievements are checked after the
                                    // served counters have gone up for this customer.
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serveACustomers);
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve700Customers);
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve1500Customers);
                                    //GLOBAL CUSTOMER SETTINGS
                                    if (CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime / 2f < CustomerHandler.instance.customerDetails[customerID].WaitingTime)
                                    {
                                        // This is the same tip rule: more than half of the total
                                        // waiting time still left gives a tip of 4.
                                        tipAmount = 4;
                                        Global.noOfCustomersGaveTipInALevel++;
                                        if (Global.noOfCustomersGaveTipInALevel >= CustomerHandler.instance.customerDetails.Count)
                                        {
                                            Global.isCollectTipFromEveryCustomer = true;
                                            MissionSystemManager.instance.CheckMissions();
                                        }
                                    }
                                    CustomerHandler.instance.customerDetails[customerID].IsServed = true;
                                    CustomerHandler.instance.customerDetailsForTotal[customerID].IsServed = true;

                                    //set tipamount in customer details
                                    CustomerHandler.instance.customerDetails[customerID].TipAmount = tipAmount;
                                    // This quick-serve test requires onboarding to be done as well
                                    // as eligibility, an internet check and a stored level of at
                                    // least 6. At most 3 seconds of waiting may have been used.
                                    if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 &&
                                        (Global.IsQuestActivatedOnBoardingDone && CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime - CustomerHandler.instance.customerDetails[customerID].WaitingTime <= 3f))
                                    {
                                        if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 7)
                                            CustomQuestManager.servedWithin3SecInLoc++;
                                        CustomQuestManager.servedWithin3Sec++;

                                    }
                                    CustomerHandler.instance.customerDetailsForTotal[customerID].TipAmount = tipAmount;

                                    Global.tipEarnedInCurrentLevel += tipAmount;
                                    Global.noOfCustomersServedInCurrentLevel++;
                                    Global.totalTipsEarned += tipAmount;
                                    if (tipAmount > 0)
                                    {
                                        if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                        {
                                            CustomQuestManager.noOfCustGaveTips++;
                                            if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                                                CustomQuestManager.noOfCustGaveTipsInLoc++;
                                        }

                                        Global.noOfCustomerWhoPayedTipInALevel++;
                                    }
                                    Global.totalTipRecievedInALevel += tipAmount;
                                    //end..........
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn1000CoinsInTips);
                                    // Tip and coin achievements are checked after this customer's
                                    // tip has been added to the tip totals.
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn3000CoinsInTips);
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Earn20000Coins);

                                    DailyQuestManager.OnEventForQuest(tipAmount, e_Quest_Activity_Type.TipsCollect);
                                    DailyQuestManager.OnEventForQuest((billAmount + tipAmount), e_Quest_Activity_Type.CoinsCollect);
                                    // The MoveCustomer lookup comes after the quest events; the
                                    // voice, the angry count and the exit decision below all read
                                    // it.
                                    MoveCustomer customerGoing = customer.GetComponent<MoveCustomer>();

                                    if (GameManager.instance.RandomBoolean())
                                    {
                                        if (customerGoing.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Normal") ||
                                            customerGoing.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("NoExpression"))
                                        {
                                            SoundManager.instance.PlayCustomerVoice(customerGoing.customerVoices[4]);
                                        }
                                        else
                                        {
                                            SoundManager.instance.PlayCustomerVoice(customerGoing.customerVoices[5]);
                                        }
                                    }
                                    if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                    {
                                        if (customerGoing.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Angry") ||
                                        customerGoing.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Furious"))
                                        {
                                            if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 7)
                                                CustomQuestManager.totalNoOfAngryCustServedInLoc++;
                                            CustomQuestManager.totalNoOfAngryCustServed++;
                                        }
                                    }
                                    wrongDelivery = false;
                                    // A customer with a special-item list stays, and a special
                                    // item is spawned only when it has not yet been ordered and is
                                    // not both timed out and served.
                                    if (customerGoing.customerOrderedSpecialItem != null) //customer is waiting for special item
                                    {
                                        var item1 = customerGoing.customerOrderedSpecialItem[0];
                                        if (!item1.IsTimeOver || !item1.IsServed) //if time not over or has not been served then
                                        {
                                            if (item1.IsOrdered) //if we have already taken special item
                                            {
                                            }
                                            else
                                            {
                                                var itemID = item1.ItemId;
                                                switch (itemID)
                                                {
                                                    case (int)SpecialItemName.REELBASEDGAME:
                                                        customerGoing.InstantiateDanishPastry();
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

                                        // A leaving customer picks exit 0 or 1, starts the
                                        // one-second customer counter and gets its default sorting
                                        // layers back, as in the dish branch.
                                        int random = Random.Range(0, 2);
                                        customerGoing.isGoing = true;
                                        if (Global.noOfBreakfastCustomerServeIn1Seconds == 0)
                                        {
                                            Invoke("CheckNoOfBreakfastCustomerServeIn1Seconds", 2);
                                        }
                                        Global.noOfBreakfastCustomerServeIn1Seconds++;
                                        if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
                                        {
                                            Global.noOfCustomerServedWearingGlasses++;
                                        }
                                        for (int k = 0; k < GameManager.instance.customerSpriteHandler[customerGoing.customerNumber].sprites.Length; k++)
                                        {
                                            GameManager.instance.customerSpriteHandler[customerGoing.customerNumber].sprites[k].sortingLayerName = Global.defaultCharacterLayer[customerGoing.customerNumber];
                                        }
                                        customerGoing.target = customerGoing.customerGoingTarget[random];
                                    }
                                    CheckAllCoinsCollected();
                                    // delayInDelivery and Global.tipAmount are set only when this
                                    // juice finished the customer.
                                    Global.delayInDelivery = CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime - CustomerHandler.instance.customerDetails[customerID].WaitingTime;
                                    Global.tipAmount = tipAmount;
                                }
                                // These summary values are refreshed on every matched juice,
                                // whether or not the order is complete.
                                Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered;
                                Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered - CustomerHandler.instance.customerDetails[customerID].NumberOfItemOrdered;
                                Global.orderedItemsList = CustomerHandler.instance.customerDetails[customerID].ItemName;
                                // itemServed records a fixed label for the product delivered in
                                // this branch.
                                Global.itemServed = "orange_juice";
                                item.gameObject.SetActive(true);
                                ResetCustomerOrderScale();
                                // The item's children are destroyed rather than hidden, and the
                                // item itself is re-enabled.
                                for (int j = 0; j < item.childCount; j++)
                                {
                                    Destroy(item.GetChild(j).gameObject);
                                }
                                // The matched order ticket is removed at the end of the frame.
                                Destroy(customer.GetChild(i).transform.gameObject);
                                isItemSelected = false;
                                // itemSelected sits two levels below a BeverageManager. That
                                // manager is reset with the ID from the BeverageDispenser on
                                // itemSelected, then the object is shown again and its sprite
                                // enabled before the reference is cleared.
                                if (itemSelected != null)
                                {
                                    itemSelected.transform.parent.parent.GetComponent<BeverageManager>().ResetAfterRightDelivery(itemSelected.GetComponent<BeverageDispenser>().ID);
                                    itemSelected.SetActive(true);
                                    itemSelected.GetComponent<SpriteRenderer>().enabled = true;
                                    itemSelected = null;
                                }
                                if (selectedObject != null)
                                {
                                    // The selected object gets its stored scale back before it is
                                    // destroyed, and the stored values go back to 0 with doScale
                                    // true.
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
                        case (int)Breakfast.bf_pancake3:
                            // Pancake delivery follows the juice branch. It uses a seven-second
                            // window for its counter and raises NoOfBreakfastPanCakeServed once
                            // for each pancake matched.
                            if (item.GetComponent<ProductDetails>().ID == (int)Breakfast.bf_pancake3)
                            {
                                bool combo = false;
                                if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > 0.5f)
                                {
                                    combo = true;
                                }

                                DailyQuestManager.OnEventForQuest(item.GetComponent<ProductDetails>(), e_Quest_Type.Serve, combo);

                                int customerID = customer.GetComponent<CustomerID>().ID;
                                billAmount = item.GetComponent<ProductDetails>().price;
                                XPAmount = item.GetComponent<ProductDetails>().XP;
                                CustomerHandler.instance.customerDetails[customerID].BillAmount += billAmount;
                                CustomerHandler.instance.customerDetailsForTotal[customerID].BillAmount += billAmount;
                                CustomerHandler.instance.customerDetails[customerID].XP += XPAmount;
                                CustomerHandler.instance.customerDetailsForTotal[customerID].XP += XPAmount;
                                if (Global.noOfBreakfast2PancakeServeIn7Seconds == 0)
                                {
                                    Invoke("CheckNoOfBreakfastServe2PancakeIn7Seconds", 7);
                                }
                                Global.noOfBreakfast2PancakeServeIn7Seconds++;
                                Global.NoOfBreakfastPanCakeServed++;
                                SoundManager.instance.PlaySFX(SoundState.SFX_SELECT_APPETIZER);

                                // Pending removal searches ItemID for the bf_pancake3 value, then
                                // the remaining count picks the waiting-time bonus as in the other
                                // branches.
                                int noOfPendingOrder = CustomerHandler.instance.customerDetails[customerID].NumberOfItemOrdered;

                                if (noOfPendingOrder > 0)
                                {
                                    for (int j = 0; j < noOfPendingOrder; j++)
                                    {
                                        if (CustomerHandler.instance.customerDetails[customerID].ItemID[j] == (int)Breakfast.bf_pancake3)
                                        {
                                            CustomerHandler.instance.customerDetails[customerID].ItemID.RemoveAt(j);
                                            break;
                                        }
                                    }
                                    noOfPendingOrder--;
                                    if (noOfPendingOrder != 0)
                                    {
                                        CustomerHandler.instance.customerDetails[customerID].WaitingTime += increaseWaitingTime[noOfPendingOrder];
                                        customer.GetComponent<MoveCustomer>().increaseBy = increaseWaitingTime[noOfPendingOrder] * customer.GetComponent<MoveCustomer>().decreamentAmount;
                                        if (CustomerHandler.instance.customerDetails[customerID].WaitingTime > CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime)
                                        {
                                            CustomerHandler.instance.customerDetails[customerID].WaitingTime = CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime;
                                        }
                                    }
                                    CustomerHandler.instance.customerDetails[customerID].NumberOfItemOrdered = noOfPendingOrder;
                                }
                                // When this pancake finishes the order, the customer is settled
                                // with the same served, quest and tip steps as the juice branch.
                                if (noOfPendingOrder == 0)
                                {            // update total no of customers served
                                    Global.totalNoOfCustomersServed++;
                                    // This path counts toward the breakfast customer counter,
                                    // as do the dish and juice paths.
                                    Global.NoOfCustomersServedInBreakfast++;
                                    if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                    {
                                        CustomQuestManager.totalCustServed++;
                                        if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                                            CustomQuestManager.totalCustServedInLoc++;
                                        if (CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered >= 2)
                                        {
                                            if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 7)
                                                CustomQuestManager.served2orMoreOrderInLoc++;
                                            CustomQuestManager.served2orMoreOrder++;
                                        }
                                    }
                                    //GLOBAL CUSTOMER SETTINGS
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serveACustomers);
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve700Customers);
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve1500Customers);
                                    if (CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime / 2f < CustomerHandler.instance.customerDetails[customerID].WaitingTime)
                                    {
                                        // A remaining wait above half of the total gives a tip of
                                        // 4. With a total of 30 and 16 left, 15 < 16 gives the
                                        // tip.
                                        tipAmount = 4;
                                        Global.noOfCustomersGaveTipInALevel++;
                                        if (Global.noOfCustomersGaveTipInALevel >= CustomerHandler.instance.customerDetails.Count)
                                        {
                                            Global.isCollectTipFromEveryCustomer = true;
                                        }
                                    }
                                    CustomerHandler.instance.customerDetails[customerID].IsServed = true;
                                    CustomerHandler.instance.customerDetailsForTotal[customerID].IsServed = true;

                                    //set tipamount in customer details
                                    CustomerHandler.instance.customerDetails[customerID].TipAmount = tipAmount;
                                    CustomerHandler.instance.customerDetailsForTotal[customerID].TipAmount = tipAmount;
                                    Global.tipEarnedInCurrentLevel += tipAmount;
                                    Global.noOfCustomersServedInCurrentLevel++;
                                    //***********achievement variables
                                    Global.totalTipsEarned += tipAmount;
                                    if (tipAmount > 0)
                                    {
                                        if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                        {
                                            CustomQuestManager.noOfCustGaveTips++;
                                            if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                                                CustomQuestManager.noOfCustGaveTipsInLoc++;
                                        }
                                        Global.noOfCustomerWhoPayedTipInALevel++;
                                    }
                                    Global.totalTipRecievedInALevel += tipAmount;
                                    //end..........
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn1000CoinsInTips);
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn3000CoinsInTips);
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Earn20000Coins);

                                    DailyQuestManager.OnEventForQuest(tipAmount, e_Quest_Activity_Type.TipsCollect);
                                    DailyQuestManager.OnEventForQuest((billAmount + tipAmount), e_Quest_Activity_Type.CoinsCollect);
                                    // MoveCustomer is read here for the voice line, the angry
                                    // count and the choice between staying and leaving.
                                    MoveCustomer customerGoing = customer.GetComponent<MoveCustomer>();

                                    if (GameManager.instance.RandomBoolean())
                                    {
                                        if (customerGoing.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Normal") ||
                                            customerGoing.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("NoExpression"))
                                        {
                                            SoundManager.instance.PlayCustomerVoice(customerGoing.customerVoices[4]);
                                        }
                                        else
                                        {
                                            SoundManager.instance.PlayCustomerVoice(customerGoing.customerVoices[5]);
                                        }
                                    }
                                    if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                    {
                                        if (customerGoing.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Angry") ||
                                        customerGoing.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Furious"))
                                        {
                                            if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 7)
                                                CustomQuestManager.totalNoOfAngryCustServedInLoc++;
                                            CustomQuestManager.totalNoOfAngryCustServed++;
                                        }
                                    }
                                    wrongDelivery = false;
                                    // A customer with a special-item list stays at the counter;
                                    // otherwise it leaves toward a random one of its first two
                                    // exit targets.
                                    if (customerGoing.customerOrderedSpecialItem != null) //customer is waiting for special item
                                    {
                                        var item1 = customerGoing.customerOrderedSpecialItem[0];
                                        if (!item1.IsTimeOver || !item1.IsServed) //if time not over or has not been served then
                                        {
                                            if (item1.IsOrdered) //if we have already taken special item
                                            {
                                            }
                                            else
                                            {
                                                var itemID = item1.ItemId;
                                                switch (itemID)
                                                {
                                                    case (int)SpecialItemName.REELBASEDGAME:
                                                        customerGoing.InstantiateDanishPastry();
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

                                        // Only a customer who leaves starts or raises the
                                        // one-second customer counter.
                                        int random = Random.Range(0, 2);
                                        customerGoing.isGoing = true;
                                        if (Global.noOfBreakfastCustomerServeIn1Seconds == 0)
                                        {
                                            Invoke("CheckNoOfBreakfastCustomerServeIn1Seconds", 2);
                                        }
                                        Global.noOfBreakfastCustomerServeIn1Seconds++;
                                        if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
                                        {
                                            Global.noOfCustomerServedWearingGlasses++;
                                        }
                                        for (int k = 0; k < GameManager.instance.customerSpriteHandler[customerGoing.customerNumber].sprites.Length; k++)
                                        {
                                            GameManager.instance.customerSpriteHandler[customerGoing.customerNumber].sprites[k].sortingLayerName = Global.defaultCharacterLayer[customerGoing.customerNumber];
                                        }
                                        customerGoing.target = customerGoing.customerGoingTarget[random];
                                    }
                                    CheckAllCoinsCollected();
                                    Global.delayInDelivery = CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime - CustomerHandler.instance.customerDetails[customerID].WaitingTime;
                                    Global.tipAmount = tipAmount;
                                }
                                // These summary values are refreshed on each matched pancake.
                                Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered;
                                Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered - CustomerHandler.instance.customerDetails[customerID].NumberOfItemOrdered;
                                Global.orderedItemsList = CustomerHandler.instance.customerDetails[customerID].ItemName;
                                Global.itemServed = "pancake";
                                item.gameObject.SetActive(true);
                                ResetCustomerOrderScale();
                                for (int j = 0; j < item.childCount; j++)
                                {
                                    Destroy(item.GetChild(j).gameObject);
                                }
                                // The order ticket is destroyed; the deletion happens at the end
                                // of the frame.
                                Destroy(customer.GetChild(i).transform.gameObject);
                                isItemSelected = false;
                                // For a pancake, itemSelected is hidden, the PotatoWedgesManager
                                // two levels up is reset, and the sprite on its direct parent is
                                // re-enabled before the reference is cleared.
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
                                ResetCustomerOrderScale();
                            }
                            break;
                        case (int)SpecialItemName.REELBASEDGAME:
                            // The special item is booked only when the customer has a special-item
                            // list whose first entry was ordered and has not timed out. Otherwise
                            // the item is still cleared below and matched is still set, but no
                            // bill, XP or served flag is recorded.
                            if (item.GetComponent<ProductDetails>().ID == (int)SpecialItemName.REELBASEDGAME)
                            {
                                bool combo = false;
                                if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > 0.5f)
                                {
                                    combo = true;
                                }

                                DailyQuestManager.OnEventForQuest(item.GetComponent<ProductDetails>(), e_Quest_Type.Serve, combo);
                                // The quest report and the analytics event fire before the order
                                // state is checked, so both are sent even when the conditions
                                // below fail.
                                AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.special_item_sold);
                                MoveCustomer customerGoing = customer.GetComponent<MoveCustomer>();
                                if (customerGoing.customerOrderedSpecialItem != null
                                    && customerGoing.customerOrderedSpecialItem[0].IsOrdered
                                    && !customerGoing.customerOrderedSpecialItem[0].IsTimeOver)
                                {
                                    // The special item is marked served in three places: the
                                    // MoveCustomer entry and both detail records. The records are
                                    // indexed here by MoveCustomer.customerID, while the bill
                                    // below uses the CustomerID component's ID.
                                    customerGoing.customerOrderedSpecialItem[0].IsServed = true;
                                    CustomerHandler.instance.customerDetails[customerGoing.customerID].IsServedSpecialItem = true;
                                    CustomerHandler.instance.customerDetailsForTotal[customerGoing.customerID].IsServedSpecialItem = true;

                                    // Bill and XP for the special item go into both records, as
                                    // for any other product.
                                    int customerID = customer.GetComponent<CustomerID>().ID;
                                    billAmount = item.GetComponent<ProductDetails>().price;
                                    XPAmount = item.GetComponent<ProductDetails>().XP;
                                    CustomerHandler.instance.customerDetails[customerID].BillAmount += billAmount;
                                    CustomerHandler.instance.customerDetailsForTotal[customerID].BillAmount += billAmount;
                                    CustomerHandler.instance.customerDetails[customerID].XP += XPAmount;
                                    CustomerHandler.instance.customerDetailsForTotal[customerID].XP += XPAmount;
                                    wrongDelivery = false;
                                    SoundManager.instance.PlaySFX(SoundState.SFX_SELECT_APPETIZER);
                                    // The special item is booked without touching the pending
                                    // count or the order tickets, so serving it does not by itself
                                    // finish the customer.
                                    customerGoing.DestroySpecialItem();
                                    // The summary globals are refreshed only when the special item
                                    // was booked.
                                    Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered;
                                    Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered - CustomerHandler.instance.customerDetails[customerID].NumberOfItemOrdered;
                                    Global.orderedItemsList = CustomerHandler.instance.customerDetails[customerID].ItemName;
                                    Global.itemServed = "danish_pastry";
                                }

                                // The cleanup from here on runs whether or not the special item
                                // was booked.
                                item.gameObject.SetActive(true);
                                ResetCustomerOrderScale();
                                for (int j = 0; j < item.childCount; j++)
                                {
                                    Destroy(item.GetChild(j).gameObject);
                                }
                                isItemSelected = false;
                                // The selected special item is hidden, its parent SpecialItem2 is
                                // reset, and its own sprite is re-enabled before the reference is
                                // cleared.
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
                                    Destroy(selectedObject);
                                    scaleX = 0;
                                    scaleY = 0;
                                    doScale = true;
                                    selectedObject = null;
                                }
                                // Setting matched makes the block after the loop restore the
                                // customers' scale, even if nothing was booked for the special
                                // item.
                                matched = true;
                            }
                            break;
                    }
                }
            }
        }
        // matched is a class field set by any branch above that accepted a delivery; within this
        // method it is only ever set to true.
        if (matched)
        {
            //reset the scaling
            for (int i = 0; i < scaleCustomers.Length; i++)
            {
                // Each entry in scaleCustomers gets its stored original X and Y scale back, with z
                // set to 1, and customerScaledObj is cleared.
                scaleCustomers[i].customerobj.localScale = new Vector3(scaleCustomers[i].originalScaleX, scaleCustomers[i].originalScaleY, 1);
                customerScaledObj = null;
            }
            // The order scale is reset once more after all the customer scales have been restored.
            ResetCustomerOrderScale();
        }
    }
    //+++++++++++++++++SERVE CUSTOMER +++++++++++++++++++++++++++++
}
