/*
 * Handles a prepared item dropped on a waiting customer by comparing it with each order icon the
 * customer carries. A match pays the item's price and XP into the customer's records, shortens the
 * remaining order, and updates many statistics, quest and achievement counters. Items with a
 * ProductManager follow one path; items with only a ProductDetails follow one of three ID-specific
 * paths. The per-customer state lives in two parallel CustomerHandler lists: customerDetails holds
 * what is still outstanding, and customerDetailsForTotal keeps the full order and full waiting
 * time. The last order item served completes the customer, settles the tip and sends them away or
 * starts a special-item order; every match then clears the selection fields and restores customer
 * scales.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Facebook.Unity;
using System;

public partial class AsianKitchenManager : MonoBehaviour
{
    /// <summary>
    /// Check the products matchs the order
    /// </summary>
    private void CheckProduct(Transform customer, Transform item)
    {
        // loop through order items
        if (customer.childCount > CustomerHandler.customerDefaultChildCount)
        {
            // Walks the customer's children from the last one down to index
            // customerDefaultChildCount, so only the order icons added beyond the default children
            // are compared. For example, with 3 default children and 5 in all, indexes 4 and 3 are
            // checked. Destroy later in the loop is deferred by Unity to the end of the frame, so
            // childCount and the indexes stay valid while the loop runs.
            for (int itemCnt = customer.childCount - 1; itemCnt > CustomerHandler.customerDefaultChildCount - 1; itemCnt--)
            {
                // get the productID from customer's ordered item 
                int orderedItemID = customer.GetChild(itemCnt).GetComponent<ProductDetails>().ID;
                // tip, coins and _xp restart at zero for each order icon checked, so a value from
                // one icon never carries into the next.
                int tip = 0;
                int coins = 0;
                int _xp = 0;

                // The item's component decides the path: a ProductManager means a dish from a
                // plate, and otherwise a ProductDetails means one of the IDs handled in the switch
                // further down.
                if (item.GetComponent<ProductManager>())
                {
                    // The plate dish counts as a match only when its productID equals the ID on
                    // this order icon; on a mismatch nothing here changes.
                    if (item.GetComponent<ProductManager>().productID == orderedItemID)
                    {
                        // It's a match
                        bool timeNotOver = false;
                        // The waiting bar's vertical scale is taken as the share of patience left,
                        // so anything above 0.5 is reported to the daily quest as served in time.
                        if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > 0.5f)
                        {
                            timeNotOver = true;
                        }

                        // The serve event goes to the daily quests before any bill or counter
                        // changes, so it fires for every match, including matches that do not
                        // complete the order.
                        DailyQuestManager.OnEventForQuest<ProductManager, e_Quest_Type>(item.GetComponent<ProductManager>(), e_Quest_Type.Serve, timeNotOver);

                        // Every plate-dish ID from 189 through 212 resets the plate that holds the
                        // item. This frees the plate for reuse, and IDs outside that range leave
                        // it alone.
                        switch (orderedItemID)
                        {
                            case 189:
                            case 190:
                            case 191:
                            case 192:
                            case 193:
                            case 194:
                            case 195:
                            case 196:
                            case 197:
                            case 198:
                            case 199:
                            case 200:
                            case 201:
                            case 202:
                            case 203:
                            case 204:
                            case 205:
                            case 206:
                            case 207:
                            case 208:
                            case 209:
                            case 210:
                            case 211:
                            case 212:
                                item.parent.GetComponent<PlateDetails>().ResetPlate();
                                break;
                        }

                        //No of Tofu dishes served in Asian stream
                        switch (orderedItemID)
                        {
                            // These IDs share one short serving window. The zero check below lets
                            // only the first serve of a window schedule the delayed check.
                            case 189:
                            case 192:
                            case 193:
                            case 194:
                            case 201:
                            case 202:
                            case 203:
                            case 210:
                                // A zero count means no window is open, so this serve schedules
                                // CheckNoOfTofuServedIn7Seconds to run 7 seconds later. Later
                                // serves within the window only raise the count the check will
                                // read.
                                if (Global.noOfTofuServedIn7Seconds == 0)
                                {
                                    Invoke("CheckNoOfTofuServedIn7Seconds", 7);
                                }
                                Global.noOfTofuServedIn7Seconds++;
                                break;
                        }

                        //Asian Fish
                        switch (orderedItemID)
                        {
                            // A separate set of IDs feeds the fish counter. Some IDs, such as 194
                            // or 197, appear in more than one of these switches and bump each
                            // matching counter.
                            case 204:
                            case 205:
                            case 206:
                            case 211:
                            case 195:
                            case 196:
                            case 197:
                            case 190:
                                Global.NoOfAsianFishServed++;
                                break;
                        }

                        //Soy gravy dish served
                        switch (orderedItemID)
                        {
                            // Each ID in this list raises the soy gravy counter once per serve,
                            // whatever other counters it also touched above.
                            case 200:
                            case 201:
                            case 203:
                            case 204:
                            case 206:
                            case 207:
                            case 209:
                            case 210:
                            case 211:
                            case 212:
                            case 194:
                            case 197:
                                Global.NoOfAsianSoyGravyServed++;
                                break;
                        }

                        // Every matched plate dish raises the main-dish counter, whatever its ID.
                        Global.NoOfMainDishesServedInAsianStreat++;

                        // get the customer ID
                        int customerID = customer.GetComponent<CustomerID>().ID;

                        // get the PRODUCT'S price and xp
						coins = item.GetComponent<ProductManager>().productPrice;
                        // Price and XP come from the served item's ProductManager, not from the
                        // order icon. These are the values credited to the customer below.
                        _xp = item.GetComponent<ProductManager>().XP;

                        // get the customer ID detail and add it with matched product value 
                        CustomerHandler.instance.customerDetails[customerID].BillAmount += coins;
                        // The same amounts go to both records. customerDetails tracks the live
                        // bill, and customerDetailsForTotal keeps the totals used by the summary
                        // fields set later.
                        CustomerHandler.instance.customerDetails[customerID].XP += _xp;
                        CustomerHandler.instance.customerDetailsForTotal[customerID].BillAmount += coins;
                        CustomerHandler.instance.customerDetailsForTotal[customerID].XP += _xp;

                        // sound effect
                        SoundManager.instance.PlaySFX(SoundState.SFX_FOOD_DELIVERY);

                        // when products match the order
                        // get the number of items the customer ordered
                        int itemOrdered = CustomerHandler.instance.customerDetails[customerID].NumberOfItemOrdered;
                        // A customer whose outstanding count is already zero skips removal and the
                        // waiting-time bonus, but still drops into the completion block below.
                        if (itemOrdered > 0)
                        {
                            // search the item index to be removed
                            for (int checkItem = 0; checkItem < itemOrdered; checkItem++)
                            {
                                // Only the first entry in ItemID equal to the served ID is
                                // removed. If the customer ordered the same dish twice, one copy
                                // stays outstanding.
                                if (CustomerHandler.instance.customerDetails[customerID].ItemID[checkItem] == orderedItemID)
                                {
                                    // if product and id  matches remove 
                                    CustomerHandler.instance.customerDetails[customerID].ItemID.RemoveAt(checkItem);
                                    break;
                                }
                            }

                            // The count drops by one even if no entry was found in ItemID. It
                            // therefore counts serves rather than removals.
                            itemOrdered--;

                            // While items remain, the customer gets extra patience taken from
                            // increaseWaitingTime at the new remaining count. For example, 3
                            // ordered and 1 served adds increaseWaitingTime[2].
                            if (itemOrdered != 0)
                            {
                                //Increase WaitingTime
                                CustomerHandler.instance.customerDetails[customerID].WaitingTime = CustomerHandler.instance.customerDetails[customerID].WaitingTime + increaseWaitingTime[itemOrdered];
                                // increaseBy converts the same bonus into the waiting bar's units
                                // by multiplying it with the customer's decreamentAmount.
                                // MoveCustomer can then grow the bar by the matching amount.
                                customer.GetComponent<MoveCustomer>().increaseBy = increaseWaitingTime[itemOrdered] * customer.GetComponent<MoveCustomer>().decreamentAmount;

                                // The remaining waiting time is capped at the customer's full
                                // waiting time. For example, full 20, remaining 18 and a bonus of
                                // 5 gives 23, which is cut back to 20.
                                if (CustomerHandler.instance.customerDetails[customerID].WaitingTime > CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime)
                                    CustomerHandler.instance.customerDetails[customerID].WaitingTime = CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime;
                            }

                            // The new outstanding count is written back here. A later serve then
                            // starts from it, and the served-item summary below subtracts it from
                            // the full order.
                            CustomerHandler.instance.customerDetails[customerID].NumberOfItemOrdered = itemOrdered;
                        }

                        // Reaching zero means the last ordered item was just served. Everything
                        // from here to the end of this block runs once per customer.
                        if (itemOrdered == 0)
                        {
                            Global.totalNoOfCustomersServed++;

                            Global.NoOfCustomersServedInAsiaStreat++;

                            // Custom quest counters only change when the player is eligible,
                            // online, has 6 or more completed levels recorded in PlayerPrefs and
                            // has finished quest onboarding.
                            if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                            {
                                CustomQuestManager.totalCustServed++;
								
                            // Both sides of this comparison read the quest's target location
                            // through Global.specificQuestLocationIndex. The location counter only
                            // rises when that target is the current city.
                            if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                            {
                                CustomQuestManager.totalCustServedInLoc++;
                            }

                            // The full order size from customerDetailsForTotal decides the
                            // multi-item quest. The live count is already zero at this point.
                            if (CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered >= 2)
							{
                                // This location check compares with the Asian city category rather
                                // than the current city ID, unlike the customers-served check just
                                // above.
                                if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == (int)CityCategory.Asian)
                                {
                                    CustomQuestManager.served2orMoreOrderInLoc++;
                                }

                                CustomQuestManager.served2orMoreOrder++;
							}
                            }

                            // All three customer-count achievements are checked on every completed
                            // customer, after the global served counters above have been raised.
                            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serveACustomers);
                            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve700Customers);
                            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve1500Customers);


                            // check the customer waited less than half of the waiting time
                            if ((CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime / 2) < CustomerHandler.instance.customerDetails[customerID].WaitingTime)
                            {
                                // The tip is a fixed 4 coins, given when more than half of the
                                // full waiting time remains. For example, full 20 and remaining 12
                                // passes because 10 < 12, while remaining 10 does not.
                                int setTip = 4;

                                tip = setTip;
                                Global.noOfCustomersGaveTipInALevel++;
                                // Once the number of tipping customers this level reaches the
                                // number of customer records, the all-tips flag is set and
                                // missions are re-evaluated right away.
                                if (Global.noOfCustomersGaveTipInALevel >= CustomerHandler.instance.customerDetails.Count)
                                {
                                    Global.isCollectTipFromEveryCustomerInAsian = true;
                                    MissionSystemManager.instance.CheckMissions();
                                }
                            }

                            // after serving the customer
                            CustomerHandler.instance.customerDetails[customerID].IsServed = true;
                            // Both records are marked served, so either list reports this customer
                            // as done.
                            CustomerHandler.instance.customerDetailsForTotal[customerID].IsServed = true;

                            // This quest gate checks eligibility, connectivity and the
                            // completed-level count only. It runs before the tip is stored.
                            if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6)
                            {
                                // Elapsed time is full waiting time minus remaining; 10 - 7 equals
                                // 3. For example, full 20 and remaining 18 gives 2, which counts
                                // as a fast serve.
                                if (CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime - CustomerHandler.instance.customerDetails[customerID].WaitingTime <= (10 - 7))
								{
                                    if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == (int)CityCategory.Asian)
                                    {
                                        CustomQuestManager.servedWithin3SecInLoc++;
                                    }
                                    CustomQuestManager.servedWithin3Sec++;
								}
                            }

                            // The tip is stored on both records even when it is 0. This overwrites
                            // any earlier value for this customer.
                            CustomerHandler.instance.customerDetails[customerID].TipAmount = tip;

                            CustomerHandler.instance.customerDetailsForTotal[customerID].TipAmount = tip;
                            // The level and lifetime tip totals grow by the tip, and the level's
                            // served count grows by one whether or not a tip was paid.
                            Global.tipEarnedInCurrentLevel = Global.tipEarnedInCurrentLevel + tip;
                            Global.noOfCustomersServedInCurrentLevel++;
                            Global.totalTipsEarned = Global.totalTipsEarned + tip;
                            // Only a non-zero tip raises the tipper counters. Customers outside
                            // the tip window add nothing here.
                            if (tip > 0)
                            {
                                if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                {
                                    CustomQuestManager.noOfCustGaveTips++;

                                    if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                                    {
                                        CustomQuestManager.noOfCustGaveTipsInLoc++;
                                    }
                                }

                                // This counter rises once per tipping customer, apart from
                                // noOfCustomersGaveTipInALevel raised at the tip decision above.
                                Global.noOfCustomerWhoPayedTipInALevel++;
                            }

                            // totalTipRecievedInALevel is raised again by the same tip, next to
                            // tipEarnedInCurrentLevel above.
                            Global.totalTipRecievedInALevel = Global.totalTipRecievedInALevel + tip;

                            // Only the price of the dish that completed the order is added here,
                            // not the full bill of a multi-item customer.
                            Global.totalNoOfCoinsEarnedFromServingPasta = Global.totalNoOfCoinsEarnedFromServingPasta + coins;

                            // Tip and coin achievements are checked after all tip totals above are
                            // updated, so they see this customer's tip.
                            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn1000CoinsInTips);
                            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn3000CoinsInTips);
                            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Earn20000Coins);

                            // Daily quests receive the tip and then the price plus tip. A
                            // completing dish of 10 coins with a tip of 4 reports 4 and 14.
                            DailyQuestManager.OnEventForQuest(tip, e_Quest_Activity_Type.TipsCollect);
                            DailyQuestManager.OnEventForQuest(coins + tip, e_Quest_Activity_Type.CoinsCollect);


                            // The customer's MoveCustomer drives the voice, the animator checks
                            // and the exit or special-item step below.
                            MoveCustomer mc = customer.GetComponent<MoveCustomer>();

                            // A voice line plays only when RandomBoolean returns true. Index 4 is
                            // used in the Normal or NoExpression animator state, and index 5 in
                            // any other state.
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

                            // An Angry or Furious animator state at the moment of completion
                            // counts toward the angry-customer quests.
                            if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6)
                            {
                                if (mc.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Angry") || mc.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Furious"))
                                {
                                    if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == (int)CityCategory.Asian)
                                    {
                                        CustomQuestManager.totalNoOfAngryCustServedInLoc++;
                                    }

                                    CustomQuestManager.totalNoOfAngryCustServed++;
                                }
                            }


                            // A correct delivery clears wrongDelivery before the customer either
                            // stays for a special item or leaves.
                            wrongDelivery = false;
                            //Special item code---
                            if (mc.customerOrderedSpecialItem != null)
                            {
                                // Only the first entry of the special item list is examined.
                                SpecialItemDetail details = mc.customerOrderedSpecialItem[0];

                                // A special item already ordered, or already served after its time
                                // ran out, leaves the customer as they are. Otherwise ID 215 makes
                                // the customer order a pudding, and they stay instead of leaving.
                                if ((details.IsTimeOver && details.IsServed) || details.IsOrdered)
                                {
                                    // dont change customer state
                                }
                                else
                                {
                                    switch (details.ItemId)
                                    {
                                        case 215:
                                            mc.InstantiatePudding();
                                            break;
                                    }
                                }

                                // Glasses are counted on both paths, whether the customer stays or
                                // leaves.
                                if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
                                {
                                    Global.noOfCustomerServedWearingGlasses++;
                                }
                            }
                            else
                            {
                                // With integer arguments Random.Range excludes its upper bound, so
                                // this picks exit target 0 or 1.
                                int goingLocationNo = UnityEngine.Random.Range(0, 2);
                                mc.isGoing = true;

                                if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
                                {
                                    Global.noOfCustomerServedWearingGlasses++;
                                }

                                // Before leaving, each sprite of this customer's model is moved
                                // back to its default sorting layer, indexed by the customer's
                                // model number.
                                for (int i = 0; i < GameManager.instance.customerSpriteHandler[mc.customerNumber].sprites.Length; i++)
                                {
                                    GameManager.instance.customerSpriteHandler[mc.customerNumber].sprites[i].sortingLayerName = Global.defaultCharacterLayer[mc.customerNumber];//changing the sorting layer as default for all sprites and child   
                                }

                                // Setting target together with isGoing above sends the customer
                                // toward the chosen exit.
                                mc.target = mc.customerGoingTarget[goingLocationNo];
                            }

                            // Coin collection is checked after the customer is marked served and
                            // has their tip, so the check sees this customer's final state.
                            CheckAllCoinsCollected();

                            // The delay is full waiting time minus remaining. For example, full 20
                            // and remaining 12 gives 8.
                            Global.delayInDelivery = CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime - CustomerHandler.instance.customerDetails[customerID].WaitingTime;
                            Global.tipAmount = tip;
                        }

                        // These summary values are refreshed on every match, not only on
                        // completion. totalItemsServed is the full count minus the outstanding
                        // count; for example, 3 ordered and 1 left gives 2.
                        Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered;
                        Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered - CustomerHandler.instance.customerDetails[customerID].NumberOfItemOrdered;
                        Global.orderedItemsList = CustomerHandler.instance.customerDetails[customerID].ItemName;

                        //if matched, no need to move/destroy/return item
                        item.gameObject.SetActive(true);

                        // The enlarged order display is returned to normal size once the item is
                        // consumed.
                        ResetCustomerOrderScale();

                        //hide all child (ITEM ENLARGE IMAGE FILE)
                        for (int i = 0; i < item.childCount; i++)
                        {
                            // Child objects of a plate dish are hidden, not destroyed, because the
                            // item itself is kept and reset below.
                            item.GetChild(i).gameObject.SetActive(false);
                        }

                        // destroy the matched item
                        Destroy(customer.GetChild(itemCnt).transform.gameObject);

                        // The drag state ends, so the next touch starts a fresh selection.
                        isItemSelected = false;

                        if (selectedObject != null)
                        {
                            // The selected copy gets its stored x and y scale back before it is
                            // destroyed. scaleX and scaleY are then zeroed and doScale is set for
                            // the next selection.
                            selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z); ;
                            Destroy(selectedObject);
                            scaleX = 0;
                            scaleY = 0;
                            doScale = true;
                            selectedObject = null;
                        }
                        // matched is only ever set to true in this method. It triggers the
                        // customer scale reset at the end.
                        matched = true;
                        // The plate dish's ProductManager is reset last, after every read of its
                        // price, XP and ID above.
                        item.GetComponent<ProductManager>().Reset();
                    }
                }
                else if (item.GetComponent<ProductDetails>())
                {
                    // Items with only ProductDetails are handled by the order icon's ID. Each case
                    // also requires the item's own ID to be equal, so any other pairing does
                    // nothing.
                    switch (orderedItemID)
                    {
                        case 213:
                            if (item.GetComponent<ProductDetails>().ID == 213)
                            {
                                // Follows the same steps as the plate-dish branch, with the
                                // beverage counters, the beverage sound and the beverage dispenser
                                // reset in place of the dish-specific counters.
                                bool timeNotOver = false;
                                if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > 0.5f)
                                {
                                    timeNotOver = true;
                                }

                                DailyQuestManager.OnEventForQuest<ProductDetails, e_Quest_Type>(item.GetComponent<ProductDetails>(), e_Quest_Type.Serve, timeNotOver);

                                // get the customer ID
                                int customerID = customer.GetComponent<CustomerID>().ID;

                                // get the PRODUCT'S price and xp
                                coins = item.GetComponent<ProductDetails>().price;
                                _xp = item.GetComponent<ProductDetails>().XP;

                                // get the customer ID detail and add it with matched product value 
                                CustomerHandler.instance.customerDetails[customerID].BillAmount += coins;
                                CustomerHandler.instance.customerDetailsForTotal[customerID].BillAmount += coins;
                                CustomerHandler.instance.customerDetails[customerID].XP += _xp;
                                CustomerHandler.instance.customerDetailsForTotal[customerID].XP += _xp;

                                // The drinks counter rises on every serve of this item, while the
                                // quest drink counters below also require the quest gate.
                                Global.totalNoOfDrinksServed++;

                                if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                {
                                    CustomQuestManager.totalDrinksServed++;


                                    if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                                    {
                                        CustomQuestManager.totalDrinksServedInLoc++;
                                    }
                                }

                                // The first serve of a window schedules
                                // CheckNoOfGreenTeaServedIn8Seconds after 8 seconds. Later serves
                                // only add to the count.
                                if (Global.noOfGreenTeaServedIn8Seconds == 0)
                                {
                                    Invoke("CheckNoOfGreenTeaServedIn8Seconds", 8);
                                }
                                Global.noOfGreenTeaServedIn8Seconds++;

                                // sound effect
                                SoundManager.instance.PlaySFX(SoundState.SFX_MAIN_BEVERAGE_DELIVERY);

                                // when products match the order
                                // get the number of items the customer ordered
                                int itemOrdered = CustomerHandler.instance.customerDetails[customerID].NumberOfItemOrdered;
                                // Same removal, bonus and cap as in the plate-dish branch. The
                                // index into increaseWaitingTime is the count left after this
                                // serve.
                                if (itemOrdered > 0)
                                {
                                    // search the item index to be removed
                                    for (int checkItem = 0; checkItem < itemOrdered; checkItem++)
                                    {
                                        if (CustomerHandler.instance.customerDetails[customerID].ItemID[checkItem] == orderedItemID)
                                        {
                                            // if product and id  matches remove 
                                            CustomerHandler.instance.customerDetails[customerID].ItemID.RemoveAt(checkItem);
                                            break;
                                        }
                                    }

                                    // The count drops even if ItemID held no entry for this ID.
                                    itemOrdered--;

                                    if (itemOrdered != 0)
                                    {
                                        //Increase WaitingTime
                                        CustomerHandler.instance.customerDetails[customerID].WaitingTime = CustomerHandler.instance.customerDetails[customerID].WaitingTime + increaseWaitingTime[itemOrdered];
                                        customer.GetComponent<MoveCustomer>().increaseBy = increaseWaitingTime[itemOrdered] * customer.GetComponent<MoveCustomer>().decreamentAmount;

                                        if (CustomerHandler.instance.customerDetails[customerID].WaitingTime > CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime)
                                            CustomerHandler.instance.customerDetails[customerID].WaitingTime = CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime;
                                    }

                                    CustomerHandler.instance.customerDetails[customerID].NumberOfItemOrdered = itemOrdered;
                                }

                                // Completion steps match the plate-dish branch, except that coins
                                // are not added to the pasta earnings total here.
                                if (itemOrdered == 0)
                                {
                                    Global.totalNoOfCustomersServed++;

                                    Global.NoOfCustomersServedInAsiaStreat++;

                                    if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                    {
                                        CustomQuestManager.totalCustServed++;
                                        if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                                        {
                                            CustomQuestManager.totalCustServedInLoc++;
                                        }

                                        if (CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered >= 2)
                                        {
                                            if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == (int)CityCategory.Asian)
                                            {
                                                CustomQuestManager.served2orMoreOrderInLoc++;
                                            }

                                            CustomQuestManager.served2orMoreOrder++;
                                        }
                                    }

                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serveACustomers);
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve700Customers);
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve1500Customers);

                                    // check the customer waited less than half of the waiting time
                                    if ((CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime / 2) < CustomerHandler.instance.customerDetails[customerID].WaitingTime)
                                    {

                                        // Same fixed tip of 4, given when more than half of the
                                        // full waiting time remains.
                                        int setTip = 4;

                                        tip = setTip;
                                        Global.noOfCustomersGaveTipInALevel++;
                                        if (Global.noOfCustomersGaveTipInALevel >= CustomerHandler.instance.customerDetails.Count)
                                        {
                                            Global.isCollectTipFromEveryCustomerInAsian = true;
                                            MissionSystemManager.instance.CheckMissions();
                                        }
                                    }

                                    // after serving the customer
                                    CustomerHandler.instance.customerDetails[customerID].IsServed = true;
                                    CustomerHandler.instance.customerDetailsForTotal[customerID].IsServed = true;
                                    // The live record's tip is stored before the fast-serve check,
                                    // and the total record's tip after it. Both end with the same
                                    // value.
                                    CustomerHandler.instance.customerDetails[customerID].TipAmount = tip;

                                    // Unlike the plate-dish branch, this fast-serve check also
                                    // requires quest onboarding to be done.
                                    if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                    {
                                        if (CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime - CustomerHandler.instance.customerDetails[customerID].WaitingTime <= (10 - 7))
                                        {
                                            if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == (int)CityCategory.Asian)
                                            {
                                                CustomQuestManager.servedWithin3SecInLoc++;
                                            }
                                            CustomQuestManager.servedWithin3Sec++;
                                        }
                                    }

                                    CustomerHandler.instance.customerDetailsForTotal[customerID].TipAmount = tip;
                                    Global.tipEarnedInCurrentLevel = Global.tipEarnedInCurrentLevel + tip;
                                    Global.noOfCustomersServedInCurrentLevel++;
                                    Global.totalTipsEarned = Global.totalTipsEarned + tip;
                                    if (tip > 0)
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
                                    Global.totalTipRecievedInALevel = Global.totalTipRecievedInALevel + tip;

                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn1000CoinsInTips);
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn3000CoinsInTips);
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Earn20000Coins);

                                    DailyQuestManager.OnEventForQuest(tip, e_Quest_Activity_Type.TipsCollect);
                                    DailyQuestManager.OnEventForQuest(coins + tip, e_Quest_Activity_Type.CoinsCollect);


                                    MoveCustomer mc = customer.GetComponent<MoveCustomer>();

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

                                    if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                    {
                                        if (mc.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Angry") || mc.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Furious"))
                                        {
                                            if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == (int)CityCategory.Asian)
                                            {
                                                CustomQuestManager.totalNoOfAngryCustServedInLoc++;
                                            }

                                            CustomQuestManager.totalNoOfAngryCustServed++;
                                        }
                                    }

                                    // Same stay-or-leave decision as in the plate-dish branch,
                                    // based on the first special item entry.
                                    wrongDelivery = false;
                                    //Special item code---
                                    if (mc.customerOrderedSpecialItem != null)
                                    {
                                        SpecialItemDetail details = mc.customerOrderedSpecialItem[0];

                                        if ((details.IsTimeOver && details.IsServed) || details.IsOrdered)
                                        {
                                            // dont change customer state
                                        }
                                        else
                                        {
                                            switch (details.ItemId)
                                            {
                                                case 215:
                                                    mc.InstantiatePudding();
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
                                        // Picks exit target 0 or 1, since the upper bound is
                                        // excluded for integers.
                                        int goingLocationNo = UnityEngine.Random.Range(0, 2);
                                        mc.isGoing = true;

                                        if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
                                        {
                                            Global.noOfCustomerServedWearingGlasses++;
                                        }

                                        for (int i = 0; i < GameManager.instance.customerSpriteHandler[mc.customerNumber].sprites.Length; i++)
                                        {
                                            GameManager.instance.customerSpriteHandler[mc.customerNumber].sprites[i].sortingLayerName = Global.defaultCharacterLayer[mc.customerNumber];//changing the sorting layer as default for all sprites and child   
                                        }

                                        mc.target = mc.customerGoingTarget[goingLocationNo];
                                    }

                                    CheckAllCoinsCollected();

                                    Global.delayInDelivery = CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime - CustomerHandler.instance.customerDetails[customerID].WaitingTime;
                                    Global.tipAmount = tip;
                                }

                                // Refreshed on every match of this item. itemServed names the item
                                // for whatever reads these globals.
                                Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered;
                                Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered - CustomerHandler.instance.customerDetails[customerID].NumberOfItemOrdered;
                                Global.orderedItemsList = CustomerHandler.instance.customerDetails[customerID].ItemName;
                                Global.itemServed = "green_tea";

                                //if matched, no need to move/destroy/return item
                                item.gameObject.SetActive(true);

                                ResetCustomerOrderScale();

                                //destroy all child (ITEM ENLARGE IMAGE FILE)
                                for (int i = 0; i < item.childCount; i++)
                                {
                                    // Unlike the plate-dish branch, the item's children are
                                    // destroyed, not hidden.
                                    Destroy(item.GetChild(i).gameObject);
                                }

                                // destroy the matched item
                                Destroy(customer.GetChild(itemCnt).transform.gameObject);

                                // Ends the drag before the dispenser that produced the drink is
                                // reset.
                                isItemSelected = false;

                                if (itemSelected != null)
                                {
                                    // The grandparent BeverageManager is reset with the
                                    // dispenser's ID, so only that dispenser is cleared. The
                                    // selected object is then re-shown with its sprite enabled.
                                    itemSelected.transform.parent.parent.GetComponent<BeverageManager>().ResetAfterRightDelivery(itemSelected.GetComponent<BeverageDispenser>().ID);
                                    itemSelected.SetActive(true);
                                    itemSelected.GetComponent<SpriteRenderer>().enabled = true;
                                    itemSelected = null;
                                }

                                if (selectedObject != null)
                                {
                                    selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z); ;
                                    Destroy(selectedObject);
                                    scaleX = 0;
                                    scaleY = 0;
                                    doScale = true;
                                    selectedObject = null;
                                }
                                // matched drives the customer scale reset at the end of the
                                // method.
                                matched = true;
                            }
                            break;
                        // Follows the same pattern as the previous case, with the dumpling
                        // counter, its own sound and a different station reset.
                        case 214:
                            if (item.GetComponent<ProductDetails>().ID == 214)
                            {
                                bool timeNotOver = false;


                                if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > 0.5f)
                                {
                                    timeNotOver = true;
                                }

                                DailyQuestManager.OnEventForQuest<ProductDetails, e_Quest_Type>(item.GetComponent<ProductDetails>(), e_Quest_Type.Serve, timeNotOver);

                                // get the customer ID
                                int customerID = customer.GetComponent<CustomerID>().ID;

                                // get the PRODUCT'S price and xp
                                coins = item.GetComponent<ProductDetails>().price;
                                _xp = item.GetComponent<ProductDetails>().XP;

                                // get the customer ID detail and add it with matched product value 
                                CustomerHandler.instance.customerDetails[customerID].BillAmount += coins;
                                CustomerHandler.instance.customerDetailsForTotal[customerID].BillAmount += coins;
                                CustomerHandler.instance.customerDetails[customerID].XP += _xp;
                                CustomerHandler.instance.customerDetailsForTotal[customerID].XP += _xp;

                                // This counter rises on every serve of this item, whether or not
                                // it completes the order.
                                Global.NoOfDumplingDishesServed++;

                                // sound effect
                                SoundManager.instance.PlaySFX(SoundState.SFX_ASIAN_DUMPLING_VESSEL_PICK);

                                // when products match the order
                                // get the number of items the customer ordered
                                int itemOrdered = CustomerHandler.instance.customerDetails[customerID].NumberOfItemOrdered;
                                // Same removal, waiting-time bonus and cap as in the earlier
                                // branches.
                                if (itemOrdered > 0)
                                {
                                    // search the item index to be removed
                                    for (int checkItem = 0; checkItem < itemOrdered; checkItem++)
                                    {
                                        if (CustomerHandler.instance.customerDetails[customerID].ItemID[checkItem] == orderedItemID)
                                        {
                                            // if product and id  matches remove 
                                            CustomerHandler.instance.customerDetails[customerID].ItemID.RemoveAt(checkItem);
                                            break;
                                        }
                                    }

                                    // The count drops by one even if no matching ItemID entry
                                    // existed.
                                    itemOrdered--;

                                    if (itemOrdered != 0)
                                    {
                                        //Increase WaitingTime
                                        CustomerHandler.instance.customerDetails[customerID].WaitingTime = CustomerHandler.instance.customerDetails[customerID].WaitingTime + increaseWaitingTime[itemOrdered];
                                        customer.GetComponent<MoveCustomer>().increaseBy = increaseWaitingTime[itemOrdered] * customer.GetComponent<MoveCustomer>().decreamentAmount;

                                        if (CustomerHandler.instance.customerDetails[customerID].WaitingTime > CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime)
                                            CustomerHandler.instance.customerDetails[customerID].WaitingTime = CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime;
                                    }

                                    CustomerHandler.instance.customerDetails[customerID].NumberOfItemOrdered = itemOrdered;
                                }

                                // Completion steps as before, including the fixed tip, quest
                                // gates, voice line and exit or special-item step.
                                if (itemOrdered == 0)
                                {
                                    Global.totalNoOfCustomersServed++;

                                    Global.NoOfCustomersServedInAsiaStreat++;

                                    if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                    {
                                        CustomQuestManager.totalCustServed++;

                                        if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                                        {
                                            CustomQuestManager.totalCustServedInLoc++;
                                        }

                                        if (CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered >= 2)
                                        {
                                            if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == (int)CityCategory.Asian)
                                            {
                                                CustomQuestManager.served2orMoreOrderInLoc++;
                                            }

                                            CustomQuestManager.served2orMoreOrder++;
                                        }
                                    }

                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serveACustomers);
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve700Customers);
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve1500Customers);


                                    // check the customer waited less than half of the waiting time
                                    if ((CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime / 2) < CustomerHandler.instance.customerDetails[customerID].WaitingTime)
                                    {
                                        // Fixed tip of 4 when more than half of the full waiting
                                        // time remains.
                                        int setTip = 4;

                                        tip = setTip;
                                        Global.noOfCustomersGaveTipInALevel++;
                                        if (Global.noOfCustomersGaveTipInALevel >= CustomerHandler.instance.customerDetails.Count)
                                        {
                                            Global.isCollectTipFromEveryCustomerInAsian = true;
                                            MissionSystemManager.instance.CheckMissions();
                                        }
                                    }

                                    // after serving the customer
                                    CustomerHandler.instance.customerDetails[customerID].IsServed = true;
                                    CustomerHandler.instance.customerDetailsForTotal[customerID].IsServed = true;
                                    // Both tip fields are written together here, right after
                                    // IsServed, before the level totals grow.
                                    CustomerHandler.instance.customerDetails[customerID].TipAmount = tip;
                                    CustomerHandler.instance.customerDetailsForTotal[customerID].TipAmount = tip;
                                    Global.tipEarnedInCurrentLevel = Global.tipEarnedInCurrentLevel + tip;
                                    Global.noOfCustomersServedInCurrentLevel++;
                                    Global.totalTipsEarned = Global.totalTipsEarned + tip;
                                    if (tip > 0)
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
                                    Global.totalTipRecievedInALevel = Global.totalTipRecievedInALevel + tip;

                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn1000CoinsInTips);
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn3000CoinsInTips);
                                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Earn20000Coins);

                                    DailyQuestManager.OnEventForQuest(tip, e_Quest_Activity_Type.TipsCollect);
                                    DailyQuestManager.OnEventForQuest(coins + tip, e_Quest_Activity_Type.CoinsCollect);

                                    MoveCustomer mc = customer.GetComponent<MoveCustomer>();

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

                                    if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                    {
                                        if (mc.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Angry") || mc.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Furious"))
                                        {
                                            if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == (int)CityCategory.Asian)
                                            {
                                                CustomQuestManager.totalNoOfAngryCustServedInLoc++;
                                            }
                                            CustomQuestManager.totalNoOfAngryCustServed++;
                                        }
                                    }

                                    // A correct delivery clears wrongDelivery before the
                                    // stay-or-leave step.
                                    wrongDelivery = false;
                                    //Special item code---
                                    if (mc.customerOrderedSpecialItem != null)
                                    {
                                        SpecialItemDetail details = mc.customerOrderedSpecialItem[0];

                                        if ((details.IsTimeOver && details.IsServed) || details.IsOrdered)
                                        {
                                            // dont change customer state
                                        }
                                        else
                                        {
                                            switch (details.ItemId)
                                            {
                                                case 215:
                                                    mc.InstantiatePudding();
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
                                        int goingLocationNo = UnityEngine.Random.Range(0, 2);
                                        mc.isGoing = true;

                                        if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
                                        {
                                            Global.noOfCustomerServedWearingGlasses++;
                                        }

                                        for (int i = 0; i < GameManager.instance.customerSpriteHandler[mc.customerNumber].sprites.Length; i++)
                                        {
                                            GameManager.instance.customerSpriteHandler[mc.customerNumber].sprites[i].sortingLayerName = Global.defaultCharacterLayer[mc.customerNumber];//changing the sorting layer as default for all sprites and child   
                                        }

                                        mc.target = mc.customerGoingTarget[goingLocationNo];
                                    }

                                    CheckAllCoinsCollected();

                                    Global.delayInDelivery = CustomerHandler.instance.customerDetailsForTotal[customerID].WaitingTime - CustomerHandler.instance.customerDetails[customerID].WaitingTime;
                                    Global.tipAmount = tip;
                                }

                                Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered;
                                Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered - CustomerHandler.instance.customerDetails[customerID].NumberOfItemOrdered;
                                Global.orderedItemsList = CustomerHandler.instance.customerDetails[customerID].ItemName;
                                // itemServed is set to the label for this item type after the
                                // count summary is refreshed.
                                Global.itemServed = "dumpling";

                                //if matched, no need to move/destroy/return item
                                item.gameObject.SetActive(true);

                                ResetCustomerOrderScale();

                                //destroy all child (ITEM ENLARGE IMAGE FILE)
                                for (int i = 0; i < item.childCount; i++)
                                {
                                    // The item's children are destroyed, as in the beverage
                                    // branch.
                                    Destroy(item.GetChild(i).gameObject);
                                }

                                // destroy the matched item
                                Destroy(customer.GetChild(itemCnt).transform.gameObject);

                                isItemSelected = false;



                                // The selected object is hidden, its grandparent
                                // PotatoWedgesManager is reset, and the parent's sprite is
                                // re-enabled before the reference is cleared.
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
                                    Destroy(selectedObject);
                                    scaleX = 0;
                                    scaleY = 0;
                                    doScale = true;
                                    selectedObject = null;
                                }
                                // matched is set before a second call to reset the order display.
                                matched = true;
                                ResetCustomerOrderScale();
                            }
                            break;
                        // This case handles the special item the customer ordered after completing
                        // the main order. It has no effect on NumberOfItemOrdered, so it never
                        // completes or re-completes a customer.
                        case 215:
                            if (item.GetComponent<ProductDetails>().ID == 215)
                            {
                                bool timeNotOver = false;


                                if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > 0.5f)
                                {
                                    timeNotOver = true;
                                }

                                DailyQuestManager.OnEventForQuest<ProductDetails, e_Quest_Type>(item.GetComponent<ProductDetails>(), e_Quest_Type.Serve, timeNotOver);

                                // The analytics event and the daily quest event are sent before
                                // checking whether the special order is still valid, so they fire
                                // for any delivery of this ID.
                                AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.special_item_sold);

                                MoveCustomer mc = customer.GetComponent<MoveCustomer>();

                                // Credit is given only while the first special entry is ordered
                                // and its time is not over. If this check fails, no bill, XP or
                                // counter changes, yet the cleanup below still runs and matched is
                                // set.
                                if (mc.customerOrderedSpecialItem != null && mc.customerOrderedSpecialItem[0].IsOrdered && !mc.customerOrderedSpecialItem[0].IsTimeOver)
                                {
                                    // The served flag goes on the special entry and on both
                                    // customer records. Here the records are indexed by
                                    // mc.customerID rather than the CustomerID component.
                                    mc.customerOrderedSpecialItem[0].IsServed = true;
                                    CustomerHandler.instance.customerDetails[mc.customerID].IsServedSpecialItem = true;
                                    CustomerHandler.instance.customerDetailsForTotal[mc.customerID].IsServedSpecialItem = true;

                                    // The first pudding of a window schedules
                                    // CheckNoOfPuddingServedIn2Seconds after 2 seconds. Later
                                    // serves only add to the count.
                                    if (Global.noOfPuddingServedIn2Seconds == 0)
                                    {
                                        Invoke("CheckNoOfPuddingServedIn2Seconds", 2);
                                    }
                                    Global.noOfPuddingServedIn2Seconds++;


                                    Global.NoOfAsianPuddingServed++;


                                    // get the customer ID
                                    int customerID = customer.GetComponent<CustomerID>().ID;

                                    // get the PRODUCT'S price and xp
                                    coins = item.GetComponent<ProductDetails>().price;
                                    _xp = item.GetComponent<ProductDetails>().XP;

                                    // get the customer ID detail and add it with matched product value 
                                    CustomerHandler.instance.customerDetails[customerID].BillAmount += coins;
                                    CustomerHandler.instance.customerDetailsForTotal[customerID].BillAmount += coins;
                                    CustomerHandler.instance.customerDetails[customerID].XP += _xp;
                                    CustomerHandler.instance.customerDetailsForTotal[customerID].XP += _xp;


                                    // wrongDelivery is cleared only when the special order was
                                    // valid and credited.
                                    wrongDelivery = false;
                                    // sound effect
                                    SoundManager.instance.PlaySFX(SoundState.SFX_SELECT_APPETIZER);

                                    // The customer's special item display is removed after the
                                    // bill is updated.
                                    mc.DestroySpecialItem();

                                    // The summary values are refreshed from the main order counts.
                                    // The special item does not change these counts.
                                    Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered;
                                    Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal[customerID].NumberOfItemOrdered - CustomerHandler.instance.customerDetails[customerID].NumberOfItemOrdered;
                                    Global.orderedItemsList = CustomerHandler.instance.customerDetails[customerID].ItemName;
                                    Global.itemServed = "pudding";
                                }

                                //if matched, no need to move/destroy/return item
                                item.gameObject.SetActive(true);

                                // The order display reset, child destruction and selection cleanup
                                // run even when the special order was not credited.
                                ResetCustomerOrderScale();

                                //destroy all child (ITEM ENLARGE IMAGE FILE)
                                for (int i = 0; i < item.childCount; i++)
                                {
                                    Destroy(item.GetChild(i).gameObject);
                                }

                                isItemSelected = false;

                                // The selected object is hidden, and its parent's SpecialItem2 is
                                // reset before the sprite is re-enabled and the reference cleared.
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
                                matched = true;
                            }
                            break;
                    }
                }
            }
        }

        // Runs after all order icons have been checked, whenever any match has set matched. This
        // method never sets matched back to false.
        if (matched)
        {

            // Each entry in scaleCustomers gets its stored original x and y scale back, with z
            // forced to 1. customerScaledObj is cleared as well.
            for (int c = 0; c < scaleCustomers.Length; c++)
            {
                scaleCustomers[c].customerobj.localScale = new Vector3(scaleCustomers[c].originalScaleX, scaleCustomers[c].originalScaleY, 1);
                customerScaledObj = null;
            }

            // The order display is reset one final time after the customer scales are restored.
            ResetCustomerOrderScale();
        }
    }
}
