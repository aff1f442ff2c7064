/*
 * Matches an item dropped on a customer against that customer's order bubbles and, on a match,
 * books the sale. CheckProduct walks the customer's extra child objects from the last one down and
 * reads each bubble's order ID. It then takes one of two item paths: a prepared product carrying
 * ProductManager, or a soda, soup or cookie item carrying ProductDetails. The product, soda and
 * soup paths add price and XP to both CustomerHandler records, trim the order list and extend the
 * waiting time; once nothing is owed they mark the customer served, work out the tip, raise
 * Global, quest and achievement counters, and either send the customer off or offer cookies. Every
 * path clears the shared selection fields and sets matched, which the final block uses to restore
 * customer scales.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class SandwichKitchenManager : MonoBehaviour
{
    // Check for Right Product and Customer
    void CheckProduct(Transform customer, Transform item)
    {
        // Children up to customerDefaultChildCount belong to the customer itself, and anything
        // beyond them is treated as a possible order bubble. A customer with no extra children has
        // nothing to match, so the method goes straight to the final matched check.
        if (customer.childCount > CustomerHandler.customerDefaultChildCount)
        {
            // Walks the extra children from the newest down to index customerDefaultChildCount
            // inclusive; with a default count of 3 and 5 children, i takes 4 and then 3. The loop
            // does not stop after a match. Unity's Destroy only takes effect at the end of the
            // frame, so a bubble destroyed below keeps its index for the rest of the loop.
            for (int i = customer.childCount - 1; i > CustomerHandler.customerDefaultChildCount -1; i--)
            {
                // Only children that carry ProductDetails count as order bubbles; any other extra
                // child is skipped.
                if (customer.GetChild(i).GetComponent<ProductDetails>() != null)
                {
                    // The bubble's ID is the product the customer is waiting for, and every branch
                    // below compares the dropped item against it.
                    int customerOrderID = customer.GetChild(i).GetComponent<ProductDetails>().ID;
                    // priceForSandwich, xp and tipAmt start at zero for each bubble. tipAmt stays
                    // zero unless the tip test passes. The soda, soup and cookie branches reuse
                    // priceForSandwich for their own item's price.
                    int priceForSandwich = 0;
                    int xp = 0;
                    int tipAmt = 0;
                    // Items with a ProductManager are assembled products; any other item is tried
                    // as a plain ProductDetails in the else branch further down.
                    if (item.GetComponent<ProductManager>())
                    {
                        // The ID must match and the product must also be flagged prepared. A
                        // matching but unprepared item falls through with nothing booked and
                        // matched left untouched.
                        if (item.GetComponent<ProductManager>().productID == customerOrderID)
                        {
                            if(item.GetComponent<ProductManager>().isItemPrepared)
                            {
                                // customerLaterPhase becomes true only when the waiting bar's
                                // vertical local scale is above 0.5; for example, 0.6 gives true
                                // and exactly 0.5 gives false.
                                bool customerLaterPhase = false;
                                if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > 0.5f)
                                    customerLaterPhase = true;
                                // The daily quest hears about the serve before any price, counter
                                // or order list is changed.
                                DailyQuestManager.OnEventForQuest(item.GetComponent<ProductManager>(), e_Quest_Type.Serve, customerLaterPhase);

                                // For every ID from 133 to 185, the item's holder is freed before
                                // the sale is booked. A plate on the parent is reset; failing
                                // that, a frying pan is reset. If the parent has neither, nothing
                                // is reset. IDs outside that range skip this step entirely.
                                switch (customerOrderID)
                                {
                                    // sandwich / veggie sandwich
                                    case 133:
                                    case 134:
                                    case 135:
                                    case 136:
                                    case 137:
                                    case 138:
                                    case 139:
                                    case 140:
                                    case 141:
                                    case 142:
                                    case 143:
                                    case 144:
                                    case 145:
                                    case 146:
                                    case 147:
                                    case 148:
                                    case 149:
                                    case 150:
                                    case 151:
                                    case 152:
                                    case 153:
                                    case 154:
                                    case 155:
                                    case 156:
                                    case 157:
                                    case 158:
                                    case 159:
                                    case 160:
                                    case 161:
                                    case 162:
                                    case 163:
                                    case 164:
                                    case 165:
                                    case 166:
                                    case 167:
                                    case 168:
                                    case 169:
                                    case 170:
                                    case 171:
                                    case 172:
                                    case 173:
                                    case 174:
                                    case 175:
                                    case 176:
                                    case 177:
                                    case 178:
                                    case 179:
                                    case 180:
                                    case 181:
                                    case 182:
                                    case 183:
                                    case 184:
                                    case 185:
                                        // item.parent must exist here, because GetComponent is
                                        // called on it without a null check.
                                        if (item.parent.GetComponent<PlateDetails>())
                                            item.parent.GetComponent<PlateDetails>().ResetPlate();
                                            else if (item.parent.GetComponent<FryingPanDetails>())
                                                item.parent.GetComponent<FryingPanDetails>().ResetAfterPuttingInRightPlace();
                                        break;
                                }

                                // A subset of the 133–185 range also raises the cheese-sandwich
                                // tally in Global. IDs in that range that are not listed here are
                                // served without touching the tally.
                                switch (customerOrderID)
                                {
                                    case 133:
                                    case 136:
                                    case 137:
                                    case 138:
                                    case 139:
                                    case 140:
                                    case 148:
                                    case 149:
                                    case 150:
                                    case 151:
                                    case 152:
                                    case 153:
                                    case 154:
                                    case 155:
                                    case 156:
                                    case 157:
                                    case 167:
                                    case 170:
                                    case 171:
                                    case 172:
                                    case 173:
                                    case 174:
                                    case 175:
                                    case 176:
                                    case 177:
                                    case 178:
                                    case 179:
                                    case 180:
                                    case 181:
                                    case 182:
                                    case 184:
                                    case 185:
                                        {
                                            Global.NoOfSandwichWithCheesServedInSandwichStreet++;
                                        }
                                        break;
                                }

                            // Burst counter for served items. Only the serve that finds the
                            // counter at zero schedules ChecknoOfSandwichIn3Seconds three seconds
                            // later through MonoBehaviour.Invoke. Every serve, including that
                            // first one, adds one, so while the counter is nonzero no second check
                            // is scheduled.
                            if (Global.TotalNoOfSandWichServedIn3Sec == 0)
                                        Invoke("ChecknoOfSandwichIn3Seconds", 3);
                                    Global.TotalNoOfSandWichServedIn3Sec += 1;

                                    // Every matched product counts as a main dish, whether or not
                                    // it finishes the order.
                                    Global.NoOfMainDishesServedInSandwichStreet++;

                                    // customerNumber from the CustomerID component indexes both
                                    // CustomerHandler arrays. customerDetails holds the live
                                    // values this method lowers, such as items still owed and
                                    // waiting time. customerDetailsForTotal keeps the full ordered
                                    // count and the full waiting time, which are used as the cap
                                    // and for the tip and summary figures.
                                    int customerNumber = customer.GetComponent<CustomerID>().ID;
                                    priceForSandwich = item.GetComponent<ProductManager>().productPrice;
                                    xp = item.GetComponent<ProductManager>().XP;
                                    // Bill and XP are added to both records at once, so the two
                                    // stay equal for these fields.
                                    CustomerHandler.instance.customerDetails[customerNumber].BillAmount += priceForSandwich;
                                    CustomerHandler.instance.customerDetails[customerNumber].XP += xp;

                                    CustomerHandler.instance.customerDetailsForTotal[customerNumber].BillAmount += priceForSandwich;
                                    CustomerHandler.instance.customerDetailsForTotal[customerNumber].XP += xp;

                                    SoundManager.instance.PlaySFX(SoundState.SFX_FOOD_DELIVERY);

                                    // NumberOfItemOrdered is the count still owed. If it is
                                    // already zero on entry, the removal and waiting-time steps
                                    // are skipped and the count stays zero, so the completion
                                    // block below still runs.
                                    int currentItemOrdered = CustomerHandler.instance.customerDetails[customerNumber].NumberOfItemOrdered;

                                    if (currentItemOrdered > 0)
                                    {
                                        // Removes the first entry in ItemID equal to the served
                                        // ID, searching only the first currentItemOrdered entries.
                                        // If none of them matches, the list is left as it is, but
                                        // the count below is still lowered by one.
                                        for (int i1 = 0; i1 < currentItemOrdered; i1++)
                                        {
                                            if (CustomerHandler.instance.customerDetails[customerNumber].ItemID[i1] == customerOrderID)
                                            {
                                                CustomerHandler.instance.customerDetails[customerNumber].ItemID.RemoveAt(i1);
                                                break;

                                            }
                                        }

                                        // Lower Number Of Item
                                        currentItemOrdered--;

                                        // While items remain, the customer gets extra patience
                                        // from increaseWaitingTime, indexed by how many are left;
                                        // serving one of three leaves 2, so increaseWaitingTime[2]
                                        // is added. increaseBy carries the same bonus to
                                        // MoveCustomer scaled by decreamentAmount. The live
                                        // WaitingTime is then capped at the full WaitingTime; for
                                        // example, a total of 40 and a live 35 plus 10 gives 45,
                                        // which is cut back to 40.
                                        if (currentItemOrdered != 0)
                                        {
                                            CustomerHandler.instance.customerDetails[customerNumber].WaitingTime += increaseWaitingTime[currentItemOrdered];
                                            customer.GetComponent<MoveCustomer>().increaseBy = increaseWaitingTime[currentItemOrdered] * customer.GetComponent<MoveCustomer>().decreamentAmount;
                                            if (CustomerHandler.instance.customerDetails[customerNumber].WaitingTime > CustomerHandler.instance.customerDetailsForTotal[customerNumber].WaitingTime)
                                                CustomerHandler.instance.customerDetails[customerNumber].WaitingTime = CustomerHandler.instance.customerDetailsForTotal[customerNumber].WaitingTime;
                                        }

                                        // Writes the lowered count back, so later serves and the
                                        // totalItemsServed figure below see one item fewer.
                                        CustomerHandler.instance.customerDetails[customerNumber].NumberOfItemOrdered = currentItemOrdered;
                                    }

                                    // Completion is reached when the last owed item has just been
                                    // served, or when the count was already zero on entry.
                                    if (currentItemOrdered == 0)
                                    {
                                        // Lifetime and per-location served counters rise once per
                                        // completed customer, not once per item.
                                        Global.totalNoOfCustomersServed++;
                                        Global.NoOfCustomersServedInSandwichStreet++;
                                        // Quest counters move only when all four conditions hold:
                                        // quest eligibility, an internet connection,
                                        // levelCompletedForQuest in PlayerPrefs at 6 or more, and
                                        // quest onboarding done. The same four-part test guards
                                        // every CustomQuestManager update in this method.
                                        if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                        {
                                            CustomQuestManager.totalCustServed++;
                                            // totalCustServedInLoc rises only when the active
                                            // quest's location entry equals the current
                                            // Global.cityID.
                                            if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                                                CustomQuestManager.totalCustServedInLoc++;
                                            // Reads the total ordered count, because the live
                                            // count is already zero at this point; a customer who
                                            // ordered 2 or more items counts here.
                                            if (CustomerHandler.instance.customerDetailsForTotal[customerNumber].NumberOfItemOrdered >= 2)
                                            {
                                                // The per-location two-or-more counter compares the
                                                // quest location entry with e_Location.IndianFood,
                                                // while served2orMoreOrder rises regardless of
                                                // location.
                                                if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == (int)e_Location.IndianFood)
                                                    CustomQuestManager.served2orMoreOrderInLoc++;
                                                CustomQuestManager.served2orMoreOrder++;
                                            }
                                        }
                                        // These three achievement checks run once per completed
                                        // customer, after the served counters above have been
                                        // raised, so they see the new totals.
                                        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serveACustomers);
                                        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve700Customers);
                                        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve1500Customers);

                                        // Calculate Tip
                                        if ((((CustomerHandler.instance.customerDetailsForTotal[customerNumber].WaitingTime / 2f)) < CustomerHandler.instance.customerDetails[customerNumber].WaitingTime))
                                        {
                                            // The tip is a flat 4 when more than half of the full
                                            // waiting time is still left. With a total of 30, a
                                            // remaining 20 beats 15 and earns 4, while a remaining
                                            // 10 leaves tipAmt at 0.
                                            int tipAmount = 4;
                                            tipAmt = tipAmount;
                                        }
                                        

                                        // Both records are flagged served and given the same tip,
                                        // written on either side of the quick-serve quest check.
                                        CustomerHandler.instance.customerDetails[customerNumber].IsServed = true;
                                        CustomerHandler.instance.customerDetailsForTotal[customerNumber].IsServed = true;
                                        CustomerHandler.instance.customerDetails[customerNumber].TipAmount = tipAmt;
                                        // Elapsed waiting is the full time minus what remains. A
                                        // customer finished within 3 units, for example a total of
                                        // 30 with 27.5 remaining, counts toward the quick-serve
                                        // quest counters, provided the four-part quest gate also
                                        // holds.
                                        if (CustomerHandler.instance.customerDetailsForTotal[customerNumber].WaitingTime - CustomerHandler.instance.customerDetails[customerNumber].WaitingTime <= 3f && CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                        {
                                            if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == (int)e_Location.IndianFood)
                                                CustomQuestManager.servedWithin3SecInLoc++;
                                            CustomQuestManager.servedWithin3Sec++;
                                        }
                                        CustomerHandler.instance.customerDetailsForTotal[customerNumber].TipAmount = tipAmt;

                                        // Level and lifetime tip totals are raised before the tip
                                        // achievements below are checked, so those checks include
                                        // this customer's tip.
                                        Global.tipEarnedInCurrentLevel += tipAmt;
                                        Global.noOfCustomersServedInCurrentLevel++;

                                        Global.totalTipsEarned += tipAmt;
                                        // Only customers who actually tipped raise the tipper
                                        // counters; a zero tip skips both the quest counters and
                                        // the per-level tipper count.
                                        if (tipAmt > 0)
                                        {
                                            if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                            {
                                                CustomQuestManager.noOfCustGaveTips++;
                                                if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                                                    CustomQuestManager.noOfCustGaveTipsInLoc++;
                                            }
                                            Global.noOfCustomerWhoPayedTipInALevel++;
                                        }
                                        // The per-level received-tip total is added even when
                                        // tipAmt is zero, which leaves it unchanged.
                                        Global.totalTipRecievedInALevel += tipAmt;
                                    
                                        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn1000CoinsInTips);
                                        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn3000CoinsInTips);
                                        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Earn20000Coins);

                                        // Daily quests receive the tip, and as coins they receive
                                        // the price of this last item plus the tip. Prices of
                                        // items served earlier in the same order are not part of
                                        // that sum.
                                        DailyQuestManager.OnEventForQuest(tipAmt, e_Quest_Activity_Type.TipsCollect);
                                        DailyQuestManager.OnEventForQuest(priceForSandwich + tipAmt, e_Quest_Activity_Type.CoinsCollect);

                                        // Play Audio
                                        MoveCustomer moveCustomer = customer.GetComponent<MoveCustomer>();

                                        // Half the time, at random, the customer speaks. Voice 4
                                        // plays while the animator's layer 0 is in the Normal or
                                        // NoExpression state, and voice 5 plays in any other
                                        // state, so customerVoices needs at least six entries.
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

                                        // A customer whose animator is in Angry or Furious when
                                        // served counts toward the angry-customer quest counters,
                                        // behind the usual quest gate.
                                        if (moveCustomer.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Angry") || moveCustomer.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Furious"))
                                        {
                                            if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                            {
                                                if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == (int)e_Location.IndianFood)
                                                    CustomQuestManager.totalNoOfAngryCustServedInLoc++;
                                                CustomQuestManager.totalNoOfAngryCustServed++;
                                            }
                                        }

                                        // A correct delivery clears the wrong-delivery flag.
                                        wrongDelivery = false;

                                        // Sweet Delivery
                                        if (moveCustomer.customerOrderedSpecialItem != null)
                                        {
                                            // A customer with a special item slot stays instead of
                                            // leaving. Cookies are spawned when the special item
                                            // has not been ordered yet and is not both timed out
                                            // and served. Only ItemId 188 has an action; any other
                                            // ID spawns nothing. Without a slot, the customer
                                            // leaves in the else branch.
                                            if ((!moveCustomer.customerOrderedSpecialItem[0].IsTimeOver || !moveCustomer.customerOrderedSpecialItem[0].IsServed) && !moveCustomer.customerOrderedSpecialItem[0].IsOrdered)
                                            {
                                                switch (moveCustomer.customerOrderedSpecialItem[0].ItemId)
                                                {
                                                    case 188:
                                                        // Cookies
                                                        moveCustomer.InstantiateCookies();
                                                        break;
                                                }
                                            }
                                            // The glasses and kid tallies are raised in both the
                                            // staying and the leaving branch. A kid also triggers
                                            // a mission check right after the kid count rises.
                                            if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
                                                Global.noOfCustomerServedWearingGlasses++;

                                            
                                            if (customer.GetComponent<CustomerCharacterstics>().isKid)
                                            {
                                                Global.noOfKidServedInSandwichStreetALevel++;
                                                MissionSystemManager.instance.CheckMissions();
                                            }
                                            
                                             }
                                        else
                                        {
                                            // For a leaving customer, Random.Range(0, 2) with int
                                            // bounds excludes 2, so randomDecision is 0 or 1 and
                                            // picks one of the first two customerGoingTarget
                                            // entries as the exit.
                                            int randomDecision = UnityEngine.Random.Range(0, 2);
                                            moveCustomer.isGoing = true;
                                            // Uses the same three-second burst pattern as the item
                                            // counter, but counts customers who leave; only the
                                            // first one in a window schedules
                                            // CheckNoOfCustomerServedIn3Secs.
                                            if (Global.totalNoOfClientsServedIn3SecondsInSandwich == 0)
                                                Invoke("CheckNoOfCustomerServedIn3Secs", 3);
                                            Global.totalNoOfClientsServedIn3SecondsInSandwich += 1;

                                            if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
                                                Global.noOfCustomerServedWearingGlasses++;
                                           
                                            
                                            if (customer.GetComponent<CustomerCharacterstics>().isKid)
                                            {
                                                Global.noOfKidServedInSandwichStreetALevel++;
                                                MissionSystemManager.instance.CheckMissions();
                                            }
                                            

                                            // Every sprite of this customer is moved back to its
                                            // default sorting layer, looked up by
                                            // moveCustomer.customerNumber, before the exit target
                                            // is set.
                                            for (int i1 = 0; i1 < GameManager.instance.customerSpriteHandler[moveCustomer.customerNumber].sprites.Length; i1++)
                                            {
                                                GameManager.instance.customerSpriteHandler[moveCustomer.customerNumber].sprites[i1].sortingLayerName = Global.defaultCharacterLayer[moveCustomer.customerNumber];
                                            }
                                            // isGoing is set before the target, and both must be
                                            // set for the customer to head to the chosen exit.
                                            moveCustomer.target = moveCustomer.customerGoingTarget[randomDecision];
                                        }

                                        // CheckAllCoinsCollected runs before delayInDelivery and
                                        // tipAmount are written. Anything it reads from those two
                                        // Global fields therefore still holds the previous
                                        // completed customer's values.
                                        CheckAllCoinsCollected();
                                        // delayInDelivery is the elapsed wait for this customer,
                                        // full waiting time minus what remains; a total of 30 with
                                        // 18 left gives 12.
                                        Global.delayInDelivery = (CustomerHandler.instance.customerDetailsForTotal[customerNumber].WaitingTime - CustomerHandler.instance.customerDetails[customerNumber].WaitingTime);
                                        Global.tipAmount = tipAmt;
                                    }
                                    // These summary values are written on every match, not only at
                                    // completion. totalItemsServed is total ordered minus still
                                    // owed, so 3 ordered with 1 left gives 2.
                                    Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal[customerNumber].NumberOfItemOrdered;
                                    Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal[customerNumber].NumberOfItemOrdered - CustomerHandler.instance.customerDetails[customerNumber].NumberOfItemOrdered;
                                    // orderedItemsList takes the ItemName collection from the live
                                    // record, not from the total record.
                                    Global.orderedItemsList =  CustomerHandler.instance.customerDetails[customerNumber].ItemName;

                                    // The product object stays active while its children are
                                    // switched off rather than destroyed; the ProductDetails
                                    // branches destroy their children instead.
                                    item.gameObject.SetActive(true);
                                    ResetCustomerOrderScale();
                                    for (int i1 = 0; i1 < item.childCount; i1++)
                                    {
                                        item.GetChild(i1).gameObject.SetActive(false);
                                    }
                                    // Destroys the matched order bubble. Because destruction is
                                    // deferred, the child count does not shrink during the rest of
                                    // this loop.
                                    Destroy(customer.GetChild(i).transform.gameObject);
                                    
                                    // Clears the drag selection. selectedObject is set back to the
                                    // stored scaleX and scaleY and then destroyed, the stored
                                    // scale is zeroed, doScale is raised and the reference is
                                    // dropped.
                                    isItemSelected = false;
                                    if (selectedObject != null)
                                    {
                                        selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                                        Destroy(selectedObject);
                                        scaleX = 0;
                                        scaleY = 0;
                                        doScale = true;
                                        selectedObject = null;
                                    }
                                    // matched drives the scale restore at the end of the method.
                                    matched = true;
                                    // ProductManager.Reset runs last, after every read of
                                    // productID, productPrice and XP above.
                                    item.GetComponent<ProductManager>().Reset();
                                }
                            
                        }
                    }
                    else if (item.GetComponent<ProductDetails>())
                    {
                        // ProductDetails items are routed by the bubble's order ID, and each case
                        // also requires the item's own ID to match. A soda dropped on a soup
                        // bubble therefore changes nothing and leaves matched alone.
                        switch (customerOrderID)
                        {
                            case (int)CustomerOrder.Soda:
                                if (item.GetComponent<ProductDetails>().ID == (int)CustomerOrder.Soda)
                                {
                                    // Uses the same later-phase rule as the product path: true
                                    // only above 0.5 of the waiting bar's vertical scale.
                                    bool customerLaterPhase = false;
                                    if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > 0.5f)
                                        customerLaterPhase = true;
                                    DailyQuestManager.OnEventForQuest(item.GetComponent<ProductDetails>(), e_Quest_Type.Serve, customerLaterPhase);
                                    int customerNumber = customer.GetComponent<CustomerID>().ID;
                                    // The price comes from ProductDetails.price instead of
                                    // ProductManager.productPrice, and it goes to both records
                                    // just as in the product path.
                                    priceForSandwich = item.GetComponent<ProductDetails>().price;
                                    xp = item.GetComponent<ProductDetails>().XP;
                                    CustomerHandler.instance.customerDetails[customerNumber].BillAmount += priceForSandwich;
                                    CustomerHandler.instance.customerDetailsForTotal[customerNumber].BillAmount += priceForSandwich;
                                    CustomerHandler.instance.customerDetails[customerNumber].XP += xp;
                                    CustomerHandler.instance.customerDetailsForTotal[customerNumber].XP += xp;

                                    // Drinks have their own level and lifetime counters, plus
                                    // quest counters behind the four-part gate.
                                    Global.totalNoOfDrinksServedInSandwichStreet++;
                                    Global.totalNoOfDrinksServed++;
                                    if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                    {
                                        CustomQuestManager.totalDrinksServed++;
                                        // The per-location drink counter rises only when the quest
                                        // location entry equals Global.cityID.
                                        if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                                            CustomQuestManager.totalDrinksServedInLoc++;
                                    }
                                        


                                    SoundManager.instance.PlaySFX(SoundState.SFX_MAIN_BEVERAGE_DELIVERY);

                                    // Up to the completion block, the bookkeeping mirrors the
                                    // product path. The first matching ItemID is removed, the
                                    // count drops by one, and while items remain
                                    // increaseWaitingTime[remaining] is added and capped at the
                                    // full waiting time.
                                    int currentItemOrdered = CustomerHandler.instance.customerDetails[customerNumber].NumberOfItemOrdered;

                                    if (currentItemOrdered > 0)
                                    {
                                        for (int i1 = 0; i1 < currentItemOrdered; i1++)
                                        {
                                            if (CustomerHandler.instance.customerDetails[customerNumber].ItemID[i1] == customerOrderID)
                                            {
                                                CustomerHandler.instance.customerDetails[customerNumber].ItemID.RemoveAt(i1);
                                                break;

                                            }
                                        }


                                        // Lower Number Of Item
                                        currentItemOrdered--;
                                        // Skipping this block when the count hits zero also keeps
                                        // increaseWaitingTime from being read at index 0 on the
                                        // final item.
                                        if (currentItemOrdered != 0)
                                        {
                                            CustomerHandler.instance.customerDetails[customerNumber].WaitingTime += increaseWaitingTime[currentItemOrdered];
                                            customer.GetComponent<MoveCustomer>().increaseBy = increaseWaitingTime[currentItemOrdered] * customer.GetComponent<MoveCustomer>().decreamentAmount;
                                            if (CustomerHandler.instance.customerDetails[customerNumber].WaitingTime > CustomerHandler.instance.customerDetailsForTotal[customerNumber].WaitingTime)
                                                CustomerHandler.instance.customerDetails[customerNumber].WaitingTime = CustomerHandler.instance.customerDetailsForTotal[customerNumber].WaitingTime;
                                        }

                                        CustomerHandler.instance.customerDetails[customerNumber].NumberOfItemOrdered = currentItemOrdered;
                                    }

                                    // Completion for a soda uses the same counters, tip rule and
                                    // exit logic as the product path. Here the quick-serve quest
                                    // check comes after the tip counters, and none of those
                                    // counters are among the values it reads.
                                    if (currentItemOrdered == 0)
                                    {
                                        Global.totalNoOfCustomersServed++;
                                        Global.NoOfCustomersServedInSandwichStreet++;
                                        if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                        {
                                            CustomQuestManager.totalCustServed++;
                                            if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                                                CustomQuestManager.totalCustServedInLoc++;
                                            if (CustomerHandler.instance.customerDetailsForTotal[customerNumber].NumberOfItemOrdered >= 2)
                                            {
                                                if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == (int)e_Location.IndianFood)
                                                    CustomQuestManager.served2orMoreOrderInLoc++;
                                                CustomQuestManager.served2orMoreOrder++;
                                            }
                                        }
                                        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serveACustomers);
                                        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve700Customers);
                                        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve1500Customers);

                                        // Calculate Tip
                                        if ((((CustomerHandler.instance.customerDetailsForTotal[customerNumber].WaitingTime / 2f)) < CustomerHandler.instance.customerDetails[customerNumber].WaitingTime))
                                        {
                                            // Flat 4 tip when more than half the full waiting time
                                            // remains. A total of 20 with 11 remaining gives 4;
                                            // with exactly 10 remaining it gives 0, because the
                                            // test is a strict less-than.
                                            int tipAmount = 4;
                                            tipAmt = tipAmount;
                                        }
                                       

                                        CustomerHandler.instance.customerDetails[customerNumber].IsServed = true;
                                        CustomerHandler.instance.customerDetailsForTotal[customerNumber].IsServed = true;
                                        CustomerHandler.instance.customerDetails[customerNumber].TipAmount = tipAmt;
                                        CustomerHandler.instance.customerDetailsForTotal[customerNumber].TipAmount = tipAmt;

                                        Global.tipEarnedInCurrentLevel += tipAmt;
                                        Global.noOfCustomersServedInCurrentLevel++;

                                        Global.totalTipsEarned += tipAmt;
                                        if (tipAmt > 0)
                                        {
                                            if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                            {
                                                CustomQuestManager.noOfCustGaveTips++;
                                                if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                                                    CustomQuestManager.noOfCustGaveTipsInLoc++;
                                            }
                                            Global.noOfCustomerWhoPayedTipInALevel++;
                                        }
                                        Global.totalTipRecievedInALevel += tipAmt;

                                        // Quick-serve quest counters rise when elapsed waiting is
                                        // at most 3; a total of 20 with 17 left counts, while 16.5
                                        // left does not.
                                        if (CustomerHandler.instance.customerDetailsForTotal[customerNumber].WaitingTime - CustomerHandler.instance.customerDetails[customerNumber].WaitingTime <= 3f && CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                        {
                                            if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == (int)e_Location.IndianFood)
                                                CustomQuestManager.servedWithin3SecInLoc++;
                                            CustomQuestManager.servedWithin3Sec++;
                                            
                                        }

                                        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn1000CoinsInTips);
                                        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn3000CoinsInTips);
                                        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Earn20000Coins);

                                        DailyQuestManager.OnEventForQuest(tipAmt, e_Quest_Activity_Type.TipsCollect);
                                        // Coins for the daily quest are this soda's price plus any
                                        // tip.
                                        DailyQuestManager.OnEventForQuest(priceForSandwich + tipAmt, e_Quest_Activity_Type.CoinsCollect);
                                        // Play Audio
                                        MoveCustomer moveCustomer = customer.GetComponent<MoveCustomer>();
                                        // Voice choice is the same as in the product path: a
                                        // random half of serves speak, using voice 4 or 5
                                        // depending on the animator state.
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

                                        if (moveCustomer.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Angry") || moveCustomer.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Furious"))
                                        {
                                            if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                            {

                                                if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == (int)e_Location.IndianFood)
                                                    CustomQuestManager.totalNoOfAngryCustServedInLoc++;
                                                CustomQuestManager.totalNoOfAngryCustServed++;
                                            }
                                        }

                                        // Clears the wrong-delivery flag for this correct drink
                                        // delivery.
                                        wrongDelivery = false;

                                        // Sweet Delivery
                                        if (moveCustomer.customerOrderedSpecialItem != null)
                                        {
                                            // Cookies are offered on the same condition as in the
                                            // product path, and the customer stays when the
                                            // special item slot exists.
                                            if ((!moveCustomer.customerOrderedSpecialItem[0].IsTimeOver || !moveCustomer.customerOrderedSpecialItem[0].IsServed) && !moveCustomer.customerOrderedSpecialItem[0].IsOrdered)
                                            {
                                                switch (moveCustomer.customerOrderedSpecialItem[0].ItemId)
                                                {
                                                    case 188:
                                                        // Cookies
                                                        moveCustomer.InstantiateCookies();
                                                        break;
                                                }
                                            }
                                            if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
                                                Global.noOfCustomerServedWearingGlasses++;
                                            
                                            if (customer.GetComponent<CustomerCharacterstics>().isKid)
                                            {
                                                Global.noOfKidServedInSandwichStreetALevel++;
                                                MissionSystemManager.instance.CheckMissions();
                                            }
                                            
                                        }
                                        else
                                        {
                                            
                                            // The exit is picked at random between the first two
                                            // customerGoingTarget entries, as in the product path.
                                            int randomDecision = UnityEngine.Random.Range(0, 2);
                                            moveCustomer.isGoing = true;
                                            if (Global.totalNoOfClientsServedIn3SecondsInSandwich == 0)
                                                Invoke("CheckNoOfCustomerServedIn3Secs", 3);
                                            Global.totalNoOfClientsServedIn3SecondsInSandwich += 1;
                                            if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
                                                Global.noOfCustomerServedWearingGlasses++;
                                            
                                            if (customer.GetComponent<CustomerCharacterstics>().isKid)
                                            {
                                                Global.noOfKidServedInSandwichStreetALevel++;
                                                MissionSystemManager.instance.CheckMissions();
                                            }
                                           
                                            for (int i1 = 0; i1 < GameManager.instance.customerSpriteHandler[moveCustomer.customerNumber].sprites.Length; i1++)
                                            {
                                                GameManager.instance.customerSpriteHandler[moveCustomer.customerNumber].sprites[i1].sortingLayerName = Global.defaultCharacterLayer[moveCustomer.customerNumber];
                                            }
                                            moveCustomer.target = moveCustomer.customerGoingTarget[randomDecision];
                                          

                                        }
                                        
                                        CheckAllCoinsCollected();
                                        // Elapsed wait and tip are stored in Global after the coin
                                        // check, in the same order as the product path.
                                        Global.delayInDelivery = (CustomerHandler.instance.customerDetailsForTotal[customerNumber].WaitingTime - CustomerHandler.instance.customerDetails[customerNumber].WaitingTime);
                                        Global.tipAmount = tipAmt;
                                    }
                                    Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal[customerNumber].NumberOfItemOrdered;
                                    Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal[customerNumber].NumberOfItemOrdered - CustomerHandler.instance.customerDetails[customerNumber].NumberOfItemOrdered;
                                    Global.orderedItemsList = CustomerHandler.instance.customerDetails[customerNumber].ItemName;
                                    // itemServed records a fixed label for this path, which the
                                    // product path does not set.
                                    Global.itemServed = "Cola";

                                    item.gameObject.SetActive(true);
                                    ResetCustomerOrderScale();
                                    for (int i1 = 0; i1 < item.childCount; i1++)
                                    {
                                        // Children of the drink object are destroyed outright,
                                        // unlike the product path, which only deactivates them.
                                        Destroy(item.GetChild(i1).gameObject);
                                    }
                                    Destroy(customer.GetChild(i).transform.gameObject);
                                    
                                    isItemSelected = false;
                                    // itemSelected is the dispenser-side object. Its grandparent's
                                    // BeverageManager is told which dispenser delivered, using
                                    // BeverageDispenser.ID, and then the object is shown again
                                    // with its sprite on before the reference is dropped. When it
                                    // is non-null it must have both a parent and a grandparent.
                                    if (itemSelected != null)
                                    {
                                        itemSelected.transform.parent.parent.GetComponent<BeverageManager>().ResetAfterRightDelivery(itemSelected.GetComponent<BeverageDispenser>().ID);
                                        itemSelected.SetActive(true);
                                        itemSelected.GetComponent<SpriteRenderer>().enabled = true;
                                        itemSelected = null;
                                    }

                                    // The drag copy is restored, destroyed and forgotten exactly
                                    // as in the product path.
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
                            // Soup follows the soda bookkeeping but plays the appetizer sound and
                            // raises no drink counters.
                            case (int)CustomerOrder.Soup:
                                if (item.GetComponent<ProductDetails>().ID == (int)CustomerOrder.Soup)
                                {
                                    bool customerLaterPhase = false;
                                    if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > 0.5f)
                                        customerLaterPhase = true;
                                    DailyQuestManager.OnEventForQuest(item.GetComponent<ProductDetails>(), e_Quest_Type.Serve, customerLaterPhase);
                                    int customerNumber = customer.GetComponent<CustomerID>().ID;
                                    // Price and XP come from the soup's ProductDetails and are
                                    // added to both records.
                                    priceForSandwich = item.GetComponent<ProductDetails>().price;
                                    xp = item.GetComponent<ProductDetails>().XP;
                                    CustomerHandler.instance.customerDetails[customerNumber].BillAmount += priceForSandwich;
                                    CustomerHandler.instance.customerDetailsForTotal[customerNumber].BillAmount += priceForSandwich;
                                    CustomerHandler.instance.customerDetails[customerNumber].XP += xp;
                                    CustomerHandler.instance.customerDetailsForTotal[customerNumber].XP += xp;


                                    SoundManager.instance.PlaySFX(SoundState.SFX_SELECT_APPETIZER);

                                    // Soup uses the same removal step: the first matching ItemID
                                    // goes, then the owed count drops by one even if no entry
                                    // matched.
                                    int currentItemOrdered = CustomerHandler.instance.customerDetails[customerNumber].NumberOfItemOrdered;

                                    if (currentItemOrdered > 0)
                                    {
                                        for (int i1 = 0; i1 < currentItemOrdered; i1++)
                                        {
                                            if (CustomerHandler.instance.customerDetails[customerNumber].ItemID[i1] == customerOrderID)
                                            {
                                                CustomerHandler.instance.customerDetails[customerNumber].ItemID.RemoveAt(i1);
                                                break;

                                            }
                                        }


                                        // Lower Number Of Item
                                        currentItemOrdered--;

                                        // Same remaining-count bonus as the other paths. With two
                                        // items left, increaseWaitingTime[2] is added, mirrored
                                        // into increaseBy and capped at the full waiting time.
                                        if (currentItemOrdered != 0)
                                        {
                                            CustomerHandler.instance.customerDetails[customerNumber].WaitingTime += increaseWaitingTime[currentItemOrdered];
                                            customer.GetComponent<MoveCustomer>().increaseBy = increaseWaitingTime[currentItemOrdered] * customer.GetComponent<MoveCustomer>().decreamentAmount;

                                            if (CustomerHandler.instance.customerDetails[customerNumber].WaitingTime > CustomerHandler.instance.customerDetailsForTotal[customerNumber].WaitingTime)
                                                CustomerHandler.instance.customerDetails[customerNumber].WaitingTime = CustomerHandler.instance.customerDetailsForTotal[customerNumber].WaitingTime;
                                        }

                                        CustomerHandler.instance.customerDetails[customerNumber].NumberOfItemOrdered = currentItemOrdered;
                                    }

                                    // Completion for soup runs the same served, quest,
                                    // achievement, tip and exit steps as the soda path.
                                    if (currentItemOrdered == 0)
                                    {
                                        Global.totalNoOfCustomersServed++;
                                        Global.NoOfCustomersServedInSandwichStreet++;
                                        if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                        {
                                            CustomQuestManager.totalCustServed++;
                                            if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                                                CustomQuestManager.totalCustServedInLoc++;
                                            if (CustomerHandler.instance.customerDetailsForTotal[customerNumber].NumberOfItemOrdered >= 2)
                                            {
                                                if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == (int)e_Location.IndianFood)
                                                    CustomQuestManager.served2orMoreOrderInLoc++;
                                                CustomQuestManager.served2orMoreOrder++;
                                            }
                                        }
                                        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serveACustomers);
                                        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve700Customers);
                                        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve1500Customers);

                                        // Calculate Tip
                                        if ((((CustomerHandler.instance.customerDetailsForTotal[customerNumber].WaitingTime / 2f)) < CustomerHandler.instance.customerDetails[customerNumber].WaitingTime))
                                        {
                                            // The flat tip of 4 applies only when the remaining
                                            // waiting time exceeds half the full time.
                                            int tipAmount = 4;
                                            tipAmt = tipAmount;
                                        }

                                        

                                        CustomerHandler.instance.customerDetails[customerNumber].IsServed = true;
                                        CustomerHandler.instance.customerDetailsForTotal[customerNumber].IsServed = true;
                                        CustomerHandler.instance.customerDetails[customerNumber].TipAmount = tipAmt;
                                        CustomerHandler.instance.customerDetailsForTotal[customerNumber].TipAmount = tipAmt;

                                        Global.tipEarnedInCurrentLevel += tipAmt;
                                        Global.noOfCustomersServedInCurrentLevel++;

                                        Global.totalTipsEarned += tipAmt;
                                        if (tipAmt > 0)
                                        {
                                            if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                            {
                                                CustomQuestManager.noOfCustGaveTips++;
                                                if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                                                    CustomQuestManager.noOfCustGaveTipsInLoc++;
                                            }
                                            Global.noOfCustomerWhoPayedTipInALevel++;
                                        }
                                        Global.totalTipRecievedInALevel += tipAmt;
                                        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn1000CoinsInTips);
                                        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn3000CoinsInTips);
                                        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Earn20000Coins);
                                        // Daily quests get the tip, and as coins they get the soup
                                        // price plus the tip.
                                        DailyQuestManager.OnEventForQuest(tipAmt, e_Quest_Activity_Type.TipsCollect);
                                        DailyQuestManager.OnEventForQuest(priceForSandwich + tipAmt, e_Quest_Activity_Type.CoinsCollect);
                                        // moveCustomer is fetched once here, because the voice,
                                        // the angry-customer check and the special-item branch all
                                        // read it.
                                        MoveCustomer moveCustomer = customer.GetComponent<MoveCustomer>();
                                        // Play Audio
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

                                        if (moveCustomer.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Angry") || moveCustomer.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Furious"))
                                        {
                                            if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                            {

                                                if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == (int)e_Location.IndianFood)
                                                    CustomQuestManager.totalNoOfAngryCustServedInLoc++;
                                                CustomQuestManager.totalNoOfAngryCustServed++;
                                            }
                                        }

                                        // Clears the wrong-delivery flag for this correct soup
                                        // delivery.
                                        wrongDelivery = false;

                                        // Sweet Delivery
                                        if (moveCustomer.customerOrderedSpecialItem != null)
                                        {

                                            // Cookies are offered on the same condition as the
                                            // other paths when the customer has a special item
                                            // slot.
                                            if ((!moveCustomer.customerOrderedSpecialItem[0].IsTimeOver || !moveCustomer.customerOrderedSpecialItem[0].IsServed) && !moveCustomer.customerOrderedSpecialItem[0].IsOrdered)
                                            {
                                                switch (moveCustomer.customerOrderedSpecialItem[0].ItemId)
                                                {
                                                    case 188:
                                                        // Cookies
                                                        moveCustomer.InstantiateCookies();
                                                        break;
                                                }
                                            }
                                            if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
                                                Global.noOfCustomerServedWearingGlasses++;
                                           
                                            if (customer.GetComponent<CustomerCharacterstics>().isKid)
                                            {
                                                Global.noOfKidServedInSandwichStreetALevel++;
                                                MissionSystemManager.instance.CheckMissions();
                                            }
                                            
                                        }
                                        else
                                        {
                                            // A leaving customer picks exit 0 or 1 at random, and
                                            // its sprites are reset to the default layer before
                                            // the target is set.
                                            int randomDecision = UnityEngine.Random.Range(0, 2);
                                            moveCustomer.isGoing = true;
                                            if (Global.totalNoOfClientsServedIn3SecondsInSandwich == 0)
                                                Invoke("CheckNoOfCustomerServedIn3Secs", 3);
                                            Global.totalNoOfClientsServedIn3SecondsInSandwich += 1;
                                            if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
                                                Global.noOfCustomerServedWearingGlasses++;
                                           
                                            if (customer.GetComponent<CustomerCharacterstics>().isKid)
                                            {
                                                Global.noOfKidServedInSandwichStreetALevel++;
                                                MissionSystemManager.instance.CheckMissions();
                                            }
                                           
                                            for (int i1 = 0; i1 < GameManager.instance.customerSpriteHandler[moveCustomer.customerNumber].sprites.Length; i1++)
                                            {
                                                GameManager.instance.customerSpriteHandler[moveCustomer.customerNumber].sprites[i1].sortingLayerName = Global.defaultCharacterLayer[moveCustomer.customerNumber];
                                            }
                                            moveCustomer.target = moveCustomer.customerGoingTarget[randomDecision];
                                           
                                        }
                                        CheckAllCoinsCollected();
                                        Global.delayInDelivery = (CustomerHandler.instance.customerDetailsForTotal[customerNumber].WaitingTime - CustomerHandler.instance.customerDetails[customerNumber].WaitingTime);
                                        Global.tipAmount = tipAmt;
                                    }
                                    Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal[customerNumber].NumberOfItemOrdered;
                                    Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal[customerNumber].NumberOfItemOrdered - CustomerHandler.instance.customerDetails[customerNumber].NumberOfItemOrdered;
                                    Global.orderedItemsList = CustomerHandler.instance.customerDetails[customerNumber].ItemName;
                                    // itemServed gets this path's fixed label.
                                    Global.itemServed = "soup";

                                    item.gameObject.SetActive(true);
                                    ResetCustomerOrderScale();
                                    for (int i1 = 0; i1 < item.childCount; i1++)
                                    {
                                        Destroy(item.GetChild(i1).gameObject);
                                    }
                                    // The matched soup bubble is destroyed; the destruction takes
                                    // effect at end of frame.
                                    Destroy(customer.GetChild(i).transform.gameObject);
                                    isItemSelected = false;
                                    // For soup, the selected object is hidden, the
                                    // PotatoWedgesManager on its grandparent is reset, and its
                                    // parent's sprite renderer is turned back on before the
                                    // reference is dropped.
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

                                    // ResetCustomerOrderScale runs a second time in this branch,
                                    // after matched is set, and the final block calls it once
                                    // more.
                                    ResetCustomerOrderScale();
                                }
                                break;

                            // Cookies are the special item. They are booked only when the customer
                            // has a special item slot whose item was ordered and has not timed
                            // out. Unlike the other paths, this branch never touches ItemID,
                            // NumberOfItemOrdered or the order bubble, so serving cookies never
                            // completes a customer.
                            case (int)e_SandwichKitchen.SandwichKitchen_ChocochipCookies:
                                if (item.GetComponent<ProductDetails>().ID == (int)e_SandwichKitchen.SandwichKitchen_ChocochipCookies)
                                {
                                    bool customerLaterPhase = false;
                                    if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > 0.5f)
                                        customerLaterPhase = true;
                                    DailyQuestManager.OnEventForQuest(item.GetComponent<ProductDetails>(), e_Quest_Type.Serve, customerLaterPhase);
                                    // The analytics event fires as soon as the IDs match, before
                                    // the special-item conditions below are checked.
                                    AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.special_item_sold);
                                    MoveCustomer moveCustomer = customer.GetComponent<MoveCustomer>();
                                    if (moveCustomer.customerOrderedSpecialItem != null)
                                    {
                                        if (moveCustomer.customerOrderedSpecialItem[0].IsOrdered && !moveCustomer.customerOrderedSpecialItem[0].IsTimeOver)
                                        {
                                            // The special-item flags index CustomerHandler with
                                            // moveCustomer.customerID, while the bill and XP below
                                            // use the ID from the CustomerID component.
                                            moveCustomer.customerOrderedSpecialItem[0].IsServed = true;
                                            CustomerHandler.instance.customerDetails[moveCustomer.customerID].IsServedSpecialItem = true;
                                            CustomerHandler.instance.customerDetailsForTotal[moveCustomer.customerID].IsServedSpecialItem = true;
                                            Global.noOfCookiesServed += 1;
                                            int customerNumber = customer.GetComponent<CustomerID>().ID;
                                            // Cookie price and XP go to both records, in the same
                                            // way as the other items.
                                            priceForSandwich = item.GetComponent<ProductDetails>().price;
                                            xp = item.GetComponent<ProductDetails>().XP;
                                            CustomerHandler.instance.customerDetails[customerNumber].BillAmount += priceForSandwich;
                                            CustomerHandler.instance.customerDetailsForTotal[customerNumber].BillAmount += priceForSandwich;
                                            CustomerHandler.instance.customerDetails[customerNumber].XP += xp;
                                            CustomerHandler.instance.customerDetailsForTotal[customerNumber].XP += xp;
                                            wrongDelivery = false;

                                            SoundManager.instance.PlaySFX(SoundState.SFX_SELECT_APPETIZER);

                                            // The special item is destroyed only after its bill
                                            // and XP have been booked.
                                            moveCustomer.DestroySpecialItem();
                                            // Summary values are refreshed, but since the owed
                                            // count is unchanged, totalItemsServed keeps the same
                                            // figure the last regular serve produced.
                                            Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal[customerNumber].NumberOfItemOrdered;
                                            Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal[customerNumber].NumberOfItemOrdered - CustomerHandler.instance.customerDetails[customerNumber].NumberOfItemOrdered;
                                            Global.orderedItemsList = CustomerHandler.instance.customerDetails[customerNumber].ItemName;
                                            Global.itemServed = "cookies";
                                        }
                                    }
                                    // Whether or not the special item was booked, the cookie item
                                    // is cleared, the selection is reset and matched is set.
                                    item.gameObject.SetActive(true);
                                    ResetCustomerOrderScale();
                                    for (int i1 = 0; i1 < item.childCount; i1++)
                                    {
                                        Destroy(item.GetChild(i1).gameObject);
                                    }
                                    isItemSelected = false;
                                    if (itemSelected != null)
                                    {
                                        itemSelected.SetActive(false);
                                        // The cookie tray here is the selected object's direct
                                        // parent, which carries SpecialItem2, one level closer
                                        // than the soda and soup managers.
                                        itemSelected.transform.parent.GetComponent<SpecialItem2>().ResetAfterRightDelivery();
                                        itemSelected.GetComponent<SpriteRenderer>().enabled = true;
                                        itemSelected = null;
                                    }

                                    // The drag copy is restored, destroyed and forgotten as in the
                                    // other paths.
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
        }

        // This method only ever sets matched to true. When it is true, every entry in
        // scaleCustomers is returned to its stored original X and Y scale with Z forced to 1, the
        // scaled-customer reference is cleared, and the order scale is reset once more.
        if (matched)
        {
            for (int i = 0; i < scaleCustomers.Length; i++)
            {
                // Z is always written as 1 here, whatever the customer's previous Z scale was.
                scaleCustomers[i].customerobj.localScale = new Vector3(scaleCustomers[i].originalScaleX, scaleCustomers[i].originalScaleY, 1);
                customerScaledObj = null;
            }
            ResetCustomerOrderScale();
        }      
    }
}
