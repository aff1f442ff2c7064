/*
 * Checks whether an item delivered to a customer fills one of that customer's open order slots,
 * and records the result when it does. CheckProduct walks the customer's extra children, the order
 * slots, from last to first. Items with a ProductManager are matched by productID; items with
 * ProductDetails are matched by a fixed ID in each drink or cupcake case. A match adds price and
 * XP to the customer's two CustomerHandler records, removes one order entry, then either extends
 * the customer's wait or completes the order. Each match also clears the drag selection and sets
 * matched, which restores scaled customers at the end.
 */
using System; using System.Collections; using System.Collections.Generic; using System.Linq; using UnityEngine; using UnityEngine.UI;

public partial class WaffleKitchenManager : MonoBehaviour
{
/// <summary>
/// ตรวจสอบสินค้าที่ลูกค้าสั่งกับสินค้าที่ผู้เล่นเสิร์ฟ
/// </summary>
/// <param name="customer">ข้อมูลลูกค้า</param>
/// <param name="item">สินค้าที่ผู้เล่นเสิร์ฟ</param>
private void CheckProduct(Transform customer, Transform item)
{
    // Children up to customerDefaultChildCount belong to the customer; each child beyond that
    // count is an order slot with a ProductDetails. With no extra children, nothing is matched
    // here. The final matched block can still run, because this method only ever sets matched to
    // true and never back to false.
    if (customer.childCount > CustomerHandler.customerDefaultChildCount)
    {
        // Visits order slots from the last child down to index customerDefaultChildCount. Example:
        // a default count of 3 with 5 children visits index 4, then 3. The loop does not stop
        // after a match. Unity's Destroy takes effect at the end of the frame, so later iterations
        // still see the same childCount and indices.
        for (int j = customer.childCount - 1; j > CustomerHandler.customerDefaultChildCount - 1; j--)
        {
            // The slot's ID is the order being tested. It is read once per slot and drives the
            // match test and every per-ID switch below.
            int id = customer.GetChild(j).GetComponent<ProductDetails>().ID;
            // Tip, coins and XP start at zero for each slot. A slot that does not match, or an
            // order that is still open, therefore reports no tip to the totals below.
            int tipAmount = 0;
            int productCoin = 0;
            int productXP = 0;
            // Two kinds of item are handled. Items with a ProductManager are matched by productID,
            // and some of them sit under a PlateDetails parent. Items with a ProductDetails are
            // matched case by case in the else branch. An item with neither component is ignored,
            // and matched is left as it was.
            if (item.GetComponent<ProductManager>())
            {
                // A match requires the item's productID to equal this slot's ID exactly.
                // Everything from here to the Reset call runs once for each slot that matches.
                if (item.GetComponent<ProductManager>().productID == id)
                {
                    bool isQuestProgress = false;

                    // A serve counts toward daily quest progress only while the waiting bar's
                    // localScale.y is above 0.5. For example, 0.6 counts but 0.5 does not. The
                    // serve is still reported either way, with this flag attached.
                    if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > 0.5f)
                    {
                        isQuestProgress = true;

                    }
                    // The serve is reported before any record-keeping, so the daily quest sees
                    // every correct serve, including partial ones that leave the order open.
                    DailyQuestManager.OnEventForQuest<ProductManager, e_Quest_Type>(item.GetComponent<ProductManager>(), e_Quest_Type.Serve, isQuestProgress);

                    // The first switch cleans up the item's plate by ID. The listed IDs reset the
                    // parent PlateDetails and clear the item's sprite. Any other ID goes straight
                    // on to the onboarding switch with the plate left as it is.
                    switch (id)
                    {
                        // IDs in this group also feed the three-serves-in-three-seconds counter.
                        // They are listed in several runs, and their order in the case list has no
                        // effect.
                        case 288:
                        case 289:
                        case 290:
                        case 291:
                        case 292:
                        case 293:
                        case 294:
                        case 296:
                        case 297:
                        case 298:
                        case 299:
                        case 300:
                        case 301:
                        case 302:
                        case 352:
                        case 353:
                        case 354:
                        case 355:
                        case 356:
                        case 357:
                        case 358:
                        case 360:
                        case 361:
                        case 362:
                        case 363:
                        case 364:
                        case 365:
                        case 366:
                        case 272:
                        case 273:
                        case 274:
                        case 275:
                        case 276:
                        case 277:
                        case 278:
                        case 336:
                        case 337:
                        case 338:
                        case 339:
                        case 340:
                        case 341:
                        case 342:
                            {
                                // Resetting through item.parent requires every item with these IDs
                                // to be parented to an object that has a PlateDetails. The sprite
                                // is cleared only when one is set, using Unity's implicit bool
                                // check on the object.
                                item.parent.GetComponent<PlateDetails>().ResetPlate();
                                if(item.GetComponent<SpriteRenderer>().sprite)
                                item.GetComponent<SpriteRenderer>().sprite = null;

                                // The first serve in the group opens a three-second window. When
                                // the counter is zero, the check method is scheduled by name, and
                                // every serve then adds to the same counter. Invoke resolves the
                                // string at run time, so renaming that method without changing the
                                // string breaks the call without a compile error.
                                if (Global.noOfWaffleStreetWaffleServe3In3Seconds == 0)
                                {
                                    Invoke("CheckServe3WafflesIn3Seconds", 3f);
                                }
                                // The counter goes up on every serve in this group, including the
                                // one that opened the window. For example, three quick serves
                                // leave it at 3.
                                Global.noOfWaffleStreetWaffleServe3In3Seconds++;
                            }
                            break;

                        // These IDs only reset the plate and clear the sprite. They take no part
                        // in the timed counter.
                        case 312:
                        case 313:
                        case 314:
                        case 315:
                        case 316:
                        case 317:
                        case 318:
                            {
                                // This needs the same PlateDetails parent as the group above.
                                // Without it, the GetComponent result is null and the call fails
                                // before any record-keeping happens.
                                item.parent.GetComponent<PlateDetails>().ResetPlate();
                                if(item.GetComponent<SpriteRenderer>().sprite)
                                item.GetComponent<SpriteRenderer>().sprite = null;
                            }
                            break;
                    }

                    // The second switch closes in-game onboarding steps. A case acts only when the
                    // current onboarding step, the playing flag and the level number all match.
                    // Serving the same item on any other level, or outside the tutorial, does
                    // nothing here.
                    switch (id)
                    {

                        case (int)e_customer_ordered_waffleID.Waffle:

                            // All three conditions must hold. The step ID alone is not enough,
                            // because onBoardingPlaying may already be false once the step has
                            // been shown and cleared.
                            if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.ServeWaffleToCustomer && OnBoarding.instance.onBoardingPlaying && Global.levelNumber == 1)
                            {
                                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.ServeWaffleToCustomer);
                                // startTime is moved back so the level clock resumes as if only
                                // timeBeforeOnBoarding plus two had passed. Example: Time.time 50
                                // and timeBeforeOnBoarding 10 give startTime 38, an elapsed time
                                // of 12. The time spent in the tutorial is not counted.
                                CustomerHandler.instance.startTime = Time.time - OnBoarding.instance.timeBeforeOnBoarding - 2;
                                // The timer is turned back on and the onboarding flag is cleared
                                // before the Global done flag is set. The same step cannot fire
                                // again on a later serve.
                                OnBoarding.instance.disableTimer = false;
                                OnBoarding.instance.onBoardingPlaying = false;
                                Global.isLevel_1_OnboardingInWaffleStreetDone = true;
                                // The dustbin collider is switched back on only when the tutorial
                                // step completes. Until then it stays in whatever state the
                                // onboarding left it.
                                dustbin.GetComponent<BoxCollider>().enabled = true;
                            }
                            break;

                        // This case works like the level 1 step, using the level 15 step ID, the
                        // level number 15 and its own Global flag.
                        case (int)e_customer_ordered_waffleID.True_belgian_waffle:

                            if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.ServeWaffleToCustomer_level15 && OnBoarding.instance.onBoardingPlaying && Global.levelNumber == 15)
                            {
                                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.ServeWaffleToCustomer_level15);
                                CustomerHandler.instance.startTime = Time.time - OnBoarding.instance.timeBeforeOnBoarding - 2;
                                OnBoarding.instance.disableTimer = false;
                                OnBoarding.instance.onBoardingPlaying = false;
                                Global.isLevel_15_OnboardingInWaffleStreetDone = true;
                                dustbin.GetComponent<BoxCollider>().enabled = true;
                            }
                            break;

                        // ID 312 also appears in the cleanup switch above, and both switches run
                        // for the same serve. Here it closes the level 25 step, which uses the ice
                        // cream dish step ID.
                        case 312:

                            if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.DragIceCreamDishToCustomer && OnBoarding.instance.onBoardingPlaying && Global.levelNumber == 25)
                            {
                                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.DragIceCreamDishToCustomer);
                                CustomerHandler.instance.startTime = Time.time - OnBoarding.instance.timeBeforeOnBoarding - 2;
                                OnBoarding.instance.disableTimer = false;
                                OnBoarding.instance.onBoardingPlaying = false;

                                Global.isLevel_25_OnboardingInWaffleStreetDone = true;
                                dustbin.GetComponent<BoxCollider>().enabled = true;
                            }
                            break;
                    }


                    // serverCustomerID comes from the CustomerID component and indexes both
                    // customerDetails and customerDetailsForTotal. The first record tracks what is
                    // still open: items remaining and waiting time left. The second holds the
                    // customer's totals and is never decremented here.
                    int serverCustomerID = customer.GetComponent<CustomerID>().ID;


                    // Price and XP are read from the served item, not from the order slot. They
                    // are added to both records so the open record and the totals agree on bill
                    // and XP.
                    productCoin = item.GetComponent<ProductManager>().productPrice;
                    productXP = item.GetComponent<ProductManager>().XP;
                    CustomerHandler.instance.customerDetails[serverCustomerID].BillAmount += productCoin;
                    CustomerHandler.instance.customerDetails[serverCustomerID].XP += productXP;

                    CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].BillAmount += productCoin;
                    CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].XP += productXP;

                    SoundManager.instance.PlaySFX(SoundState.SFX_FOOD_DELIVERY);

                    // The order count is read from the open record. A count of zero or less skips
                    // the whole reduction. NoOfOrder then keeps that value, so a count of exactly
                    // zero still enters the completion block below.
                    int NoOfOrder = CustomerHandler.instance.customerDetails[serverCustomerID].NumberOfItemOrdered;
                    if (NoOfOrder > 0)
                    {
                        // Removes the first ItemID equal to the served ID, then stops, so a
                        // customer who ordered the same item twice keeps one copy. The scan is
                        // bounded by NumberOfItemOrdered, not ItemID.Count. If nothing matches,
                        // nothing is removed, but the count below still drops by one.
                        for (int ItemReduce = 0; ItemReduce < NoOfOrder; ItemReduce++)
                        {
                            if (CustomerHandler.instance.customerDetails[serverCustomerID].ItemID[ItemReduce] == id)
                            {
                                CustomerHandler.instance.customerDetails[serverCustomerID].ItemID.RemoveAt(ItemReduce);
                                break;
                            }
                        }

                        // One item has been served. For example, 3 ordered becomes 2 remaining.
                        NoOfOrder--;

                        // While items remain, the customer gets extra patience chosen by how many
                        // are left. With 2 left, increaseWaitingTime[2] is added to WaitingTime
                        // and also passed to MoveCustomer as increaseBy, multiplied by its
                        // decreamentAmount. The array needs an entry at every count that can
                        // remain.
                        if (NoOfOrder != 0)
                        {
                            CustomerHandler.instance.customerDetails[serverCustomerID].WaitingTime += increaseWaitingTime[NoOfOrder];

                            customer.GetComponent<MoveCustomer>().increaseBy = increaseWaitingTime[NoOfOrder] * customer.GetComponent<MoveCustomer>().decreamentAmount;

                            // The bonus is capped at the customer's total waiting time, so
                            // remaining patience never exceeds the starting value. Example: total
                            // 40, remaining 35, bonus 10 gives 45, which is clamped to 40.
                            if (CustomerHandler.instance.customerDetails[serverCustomerID].WaitingTime > CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].WaitingTime)
                            {
                                CustomerHandler.instance.customerDetails[serverCustomerID].WaitingTime = CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].WaitingTime;
                            }
                        }

                        // The new count is written back only inside this branch, so the open
                        // record changes only when its count was positive.
                        CustomerHandler.instance.customerDetails[serverCustomerID].NumberOfItemOrdered = NoOfOrder;
                    }

                    //Customer Order Complete
                    if (NoOfOrder == 0)
                    {
                        // The customer is counted in the served totals once, here, when the last
                        // open item is filled. Partial serves never reach this block.
                        Global.totalNoOfCustomersServed++;
                        Global.NoOfCustomersServedInTexMex++;
                        // Custom quest counters update only when all four conditions hold: the
                        // player is eligible, online, has 6 or more under levelCompletedForQuest
                        // in PlayerPrefs, and has finished quest onboarding. The same gate guards
                        // every CustomQuestManager update in this method.
                        if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                        {
                            CustomQuestManager.totalCustServed++;
                            // The location version of the counter also goes up when the active
                            // quest location equals the current cityID.
                            if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                            {
                                CustomQuestManager.totalCustServedInLoc++;
                            }

                            // Multi-item orders are judged from the totals record, because the
                            // open record's count is already zero at this point. Here the location
                            // check compares against the literal 8 rather than cityID.
                            if (CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].NumberOfItemOrdered >= 2)
                            {
                                if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 8)
                                {
                                    CustomQuestManager.served2orMoreOrderInLoc++;
                                }
                                CustomQuestManager.served2orMoreOrder++;

                            }
                        }

                        // A tip is paid only when more than half of the customer's patience is
                        // left. Example: total 40 and remaining 25 gives 20 < 25, so the tip is 4.
                        // With 20 or less remaining, tipAmount stays 0.
                        if (CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].WaitingTime / 2f < CustomerHandler.instance.customerDetails[serverCustomerID].WaitingTime)
                        {
                            int tip = 4;    //waffle item
                            tipAmount = tip;

                            Global.noOfCustomersGaveTipInALevel++;
                        }

                        // Both records are marked served and given the same tip, so code reading
                        // either one sees the finished order.
                        CustomerHandler.instance.customerDetails[serverCustomerID].IsServed = true;
                        CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].IsServed = true;
                        CustomerHandler.instance.customerDetails[serverCustomerID].TipAmount = tipAmount;

                        CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].TipAmount = tipAmount;

                        // The same tipAmount is added to several Global totals. With no tip these
                        // additions are zero, but the served-customer count still goes up.
                        Global.tipEarnedInCurrentLevel += tipAmount;
                        Global.noOfCustomersServedInCurrentLevel++;

                        // Tips and coins go to the daily quest only on completion. The coins
                        // reported are the final item's price plus the tip, so a price of 10 with
                        // a tip of 4 reports 14.
                        DailyQuestManager.OnEventForQuest(tipAmount, e_Quest_Activity_Type.TipsCollect);
                        DailyQuestManager.OnEventForQuest(productCoin + tipAmount, e_Quest_Activity_Type.CoinsCollect);

                        // Fast-serve quest: the patience used is total minus remaining, and 3 or
                        // less counts. Example: total 40 and remaining 38 is 2 used, which counts.
                        // Patience bonuses from earlier items raise the remaining value, which
                        // lowers the figure measured here.
                        if (CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].WaitingTime - CustomerHandler.instance.customerDetails[serverCustomerID].WaitingTime <= 3f)
                        {
                            if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                            {
                                if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 8)
                                {
                                    CustomQuestManager.servedWithin3SecInLoc++;
                                }
                                CustomQuestManager.servedWithin3Sec++;
                            }
                        }

                        // The lifetime tip total and the per-level tip totals are updated
                        // together. The tipping-customer counters below change only when a tip was
                        // actually paid.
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
                        // Added even when zero. This per-level total and tipEarnedInCurrentLevel
                        // above both grow by the same amount on every completion.
                        Global.totalTipRecievedInALevel += tipAmount;

                        // The customer's MoveCustomer is fetched once and used for voice, mood,
                        // special item and exit handling below.
                        MoveCustomer customerObj = customer.GetComponent<MoveCustomer>();

                        // A voice line plays only when RandomBoolean returns true. Clip 4 plays
                        // when animator layer 0 is in the Normal or NoExpression state, and clip 5
                        // plays for any other state. customerVoices needs at least six entries.
                        if (GameManager.instance.RandomBoolean())
                        {
                            if (customerObj.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Normal") || customerObj.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("NoExpression"))
                            {
                                SoundManager.instance.PlayCustomerVoice(customerObj.customerVoices[4]);
                            }
                            else
                            {
                                SoundManager.instance.PlayCustomerVoice(customerObj.customerVoices[5]);
                            }
                        }

                        // A customer who is Angry or Furious on layer 0 when the order completes
                        // counts toward the angry-customer quest. The mood is read as it is in
                        // this frame.
                        if (customerObj.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Angry") || customerObj.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Furious"))
                        {
                            if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                            {
                                if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 8)
                                {
                                    CustomQuestManager.totalNoOfAngryCustServedInLoc++;
                                }
                                CustomQuestManager.totalNoOfAngryCustServed++;
                            }
                        }
                        // A successful completion clears the wrong-delivery flag.
                        wrongDelivery = false;

                        // A customer with a special-item list stays instead of leaving. Only entry
                        // 0 is checked. A cupcake is spawned when that item is not yet ordered and
                        // is not both timed out and served.
                        if (customerObj.customerOrderedSpecialItem != null)
                        {
                            SpecialItemDetail specialItemObj = customerObj.customerOrderedSpecialItem[0];
                            // This condition is false only when the item is both timed out and
                            // served. Either one alone still lets the order check below run.
                            if (!specialItemObj.IsTimeOver || !specialItemObj.IsServed)
                            {
                                if (!specialItemObj.IsOrdered)
                                {
                                    int Id = specialItemObj.ItemId;

                                    // Cup_cake is the only special item handled here. Any other
                                    // ItemId leaves the customer waiting with nothing spawned.
                                    switch (Id)
                                    {
                                        case (int)SpecialItemID.Cup_cake:
                                            customerObj.InstantiateCupCake();
                                            break;
                                    }
                                }
                            }

                            // Customers wearing glasses are counted in both branches, whether they
                            // stay for a special item or leave.
                            if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
                            {
                                Global.noOfCustomerServedWearingGlasses++;
                            }
                        }
                        else
                        {
                            // Random.Range with ints excludes the upper bound, so random is 0 or 1
                            // and picks one of the first two exit targets. customerGoingTarget
                            // needs at least two entries.
                            int random = UnityEngine.Random.Range(0, 2);

                            // isGoing marks the customer as leaving. The counter next to it goes
                            // up only in this plate path; the drink paths do not touch it.
                            customerObj.isGoing = true;
                            Global.noOfBreakfastCustomerServeIn1Seconds++;

                            if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
                            {
                                Global.noOfCustomerServedWearingGlasses++;
                            }

                            // Every sprite in this customer's handler entry is moved back to the
                            // default sorting layer for its customerNumber. Both arrays are
                            // indexed by that number and must have an entry for it.
                            for (int customerSprite = 0; customerSprite < GameManager.instance.customerSpriteHandler[customerObj.customerNumber].sprites.Length; customerSprite++)
                            {
                                GameManager.instance.customerSpriteHandler[customerObj.customerNumber].sprites[customerSprite].sortingLayerName = Global.defaultCharacterLayer[customerObj.customerNumber];

                            }

                            // The exit target is set after the sorting layers are restored, so the
                            // customer walks away on its default layer.
                            customerObj.target = customerObj.customerGoingTarget[random];
                        }

                        // Called only after both records are marked served and the exit or special
                        // item has been decided.
                        CheckAllCoinsCollected();

                        // The delay is the patience used, total minus remaining. For example, 40
                        // and 28 give 12. Global.tipAmount keeps this completion's tip, or 0 when
                        // none was paid.
                        Global.delayInDelivery = CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].WaitingTime - CustomerHandler.instance.customerDetails[serverCustomerID].WaitingTime;
                        Global.tipAmount = tipAmount;

                    }

                    // These fields are set on every match, complete or not. totalItemsServed is
                    // items ordered minus items still open; for example, 3 ordered with 1 open
                    // gives 2.
                    Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].NumberOfItemOrdered;
                    Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].NumberOfItemOrdered - CustomerHandler.instance.customerDetails[serverCustomerID].NumberOfItemOrdered;
                    // orderedItemsList comes from the open record's ItemName. The ItemID list
                    // trimmed above plays no part here.
                    Global.orderedItemsList = CustomerHandler.instance.customerDetails[serverCustomerID].ItemName;

                    // The served item is made active again and its children are only deactivated,
                    // so it stays in place for reuse. The drink paths destroy the item's children
                    // instead.
                    item.gameObject.SetActive(true);

                    ResetCustomerOrderScale();

                    for (int Child = 0; Child < item.childCount; Child++)
                    {
                        item.GetChild(Child).gameObject.SetActive(false);
                    }

                    // Destroys the matched order slot. Because Destroy takes effect at the end of
                    // the frame, j and childCount stay valid for the rest of the loop.
                    Destroy(customer.GetChild(j).transform.gameObject);
                    isItemSelected = false;
                    // The dragged copy is set back to its stored scale before Destroy. scaleX and
                    // scaleY then return to 0 and doScale to true, so the next selection starts
                    // from clean values.
                    if (selectedObject != null)
                    {
                        selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                        Destroy(selectedObject);
                        scaleX = 0;
                        scaleY = 0;
                        doScale = true;
                        selectedObject = null;
                    }
                    // matched is a field read by the final block. Reset is called last, after
                    // productPrice, XP and productID have all been read from the item.
                    matched = true;
                    item.GetComponent<ProductManager>().Reset();
                }
            }
            else if (item.GetComponent<ProductDetails>())
            {
                // Drink and cupcake path: a case is picked by the order slot's ID, and each case
                // also requires the item's ProductDetails.ID to equal a fixed number. Both must
                // agree for the serve to count. Otherwise nothing changes for that slot.
                switch (id)
                {
                    case (int)e_customer_ordered_drinkID.Vanilla_shake:

                        // Follows the same flow as the plate path, using 369 for both the item
                        // check and the order entry removed. It adds drink counters, the milkshake
                        // sound, achievement checks and a tip of merchandiseTipAmount.
                        if (item.GetComponent<ProductDetails>().ID == 369)
                        {
                            bool isQuestProgress = false;

                            if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > 0.5f)
                            {
                                isQuestProgress = true;

                            }
                            DailyQuestManager.OnEventForQuest<ProductDetails, e_Quest_Type>(item.GetComponent<ProductDetails>(), e_Quest_Type.Serve, isQuestProgress);

                            // This counter and the drink totals below go up on every matching
                            // shake, whether or not it completes the order.
                            Global.NoOfVanillaShakesServed++;
                            int serverCustomerID = customer.GetComponent<CustomerID>().ID;

                            productCoin = item.GetComponent<ProductDetails>().price;
                            productXP = item.GetComponent<ProductDetails>().XP;

                            CustomerHandler.instance.customerDetails[serverCustomerID].BillAmount += productCoin;
                            CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].BillAmount += productCoin;

                            CustomerHandler.instance.customerDetails[serverCustomerID].XP += productXP;
                            CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].XP += productXP;

                            SoundManager.instance.PlaySFX(SoundState.SFX_MILKSHAKE_SERVED);


                            // The global drink total goes up unconditionally. The quest drink
                            // counters go up only behind the usual four-part gate.
                            Global.totalNoOfDrinksServed++;
                            if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                            {
                                CustomQuestManager.totalDrinksServed++;
                                if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                                {
                                    CustomQuestManager.totalDrinksServedInLoc++;
                                }
                            }
                            // Order reduction, the patience bonus and the cap work as in the plate
                            // path, with 369 as the entry removed.
                            int NoOfOrder = CustomerHandler.instance.customerDetails[serverCustomerID].NumberOfItemOrdered;

                            if (NoOfOrder > 0)
                            {
                                for (int ItemReduce = 0; ItemReduce < NoOfOrder; ItemReduce++)
                                {
                                    if (CustomerHandler.instance.customerDetails[serverCustomerID].ItemID[ItemReduce] == 369)
                                    {
                                        CustomerHandler.instance.customerDetails[serverCustomerID].ItemID.RemoveAt(ItemReduce);
                                        break;
                                    }
                                }

                                NoOfOrder--;

                                if (NoOfOrder != 0)
                                {
                                    CustomerHandler.instance.customerDetails[serverCustomerID].WaitingTime += increaseWaitingTime[NoOfOrder];

                                    customer.GetComponent<MoveCustomer>().increaseBy = increaseWaitingTime[NoOfOrder] * customer.GetComponent<MoveCustomer>().decreamentAmount;

                                    if (CustomerHandler.instance.customerDetails[serverCustomerID].WaitingTime > CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].WaitingTime)
                                    {
                                        CustomerHandler.instance.customerDetails[serverCustomerID].WaitingTime = CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].WaitingTime;

                                    }
                                }

                                CustomerHandler.instance.customerDetails[serverCustomerID].NumberOfItemOrdered = NoOfOrder;
                            }


                            //Customer Order Complete
                            if (NoOfOrder == 0)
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

                                    if (CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].NumberOfItemOrdered >= 2)
                                    {
                                        if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 8)
                                        {
                                            CustomQuestManager.served2orMoreOrderInLoc++;
                                        }
                                        CustomQuestManager.served2orMoreOrder++;

                                    }
                                }

                                // The customer achievements are checked on each completed drink
                                // order, after the served totals above have been incremented.
                                GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serveACustomers);
                                GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve700Customers);
                                GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve1500Customers);

                                // Uses the same half-patience rule as plated items, but the tip
                                // comes from the merchandiseTipAmount field instead of a literal.
                                if (CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].WaitingTime / 2f < CustomerHandler.instance.customerDetails[serverCustomerID].WaitingTime)
                                {
                                    int tip = merchandiseTipAmount;   //milk shake item
                                    tipAmount = tip;

                                    Global.noOfCustomersGaveTipInALevel++;
                                }

                                CustomerHandler.instance.customerDetails[serverCustomerID].IsServed = true;
                                CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].IsServed = true;
                                CustomerHandler.instance.customerDetails[serverCustomerID].TipAmount = tipAmount;
                                CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].TipAmount = tipAmount;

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

                                // The tip and coin achievements are checked after the tip totals
                                // have been updated.
                                GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn1000CoinsInTips);
                                GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn3000CoinsInTips);
                                GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Earn20000Coins);


                                DailyQuestManager.OnEventForQuest(tipAmount, e_Quest_Activity_Type.TipsCollect);
                                DailyQuestManager.OnEventForQuest(productCoin + tipAmount, e_Quest_Activity_Type.CoinsCollect);

                                MoveCustomer customerObj = customer.GetComponent<MoveCustomer>();

                                if (GameManager.instance.RandomBoolean())
                                {
                                    if (customerObj.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Normal") || customerObj.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("NoExpression"))
                                    {
                                        SoundManager.instance.PlayCustomerVoice(customerObj.customerVoices[4]);
                                    }
                                    else
                                    {
                                        SoundManager.instance.PlayCustomerVoice(customerObj.customerVoices[5]);
                                    }
                                }

                                if (customerObj.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Angry") || customerObj.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Furious"))
                                {
                                    if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                    {
                                        if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 8)
                                        {
                                            CustomQuestManager.totalNoOfAngryCustServedInLoc++;
                                        }
                                        CustomQuestManager.totalNoOfAngryCustServed++;
                                    }
                                }
                                wrongDelivery = false;

                                // Special-item and exit handling match the plate path, except that
                                // no extra counter goes up when the customer leaves.
                                if (customerObj.customerOrderedSpecialItem != null)
                                {
                                    SpecialItemDetail specialItemObj = customerObj.customerOrderedSpecialItem[0];
                                    if (!specialItemObj.IsTimeOver || !specialItemObj.IsServed)
                                    {
                                        if (!specialItemObj.IsOrdered)
                                        {
                                            int Id = specialItemObj.ItemId;

                                            switch (Id)
                                            {
                                                case (int)SpecialItemID.Cup_cake:
                                                    customerObj.InstantiateCupCake();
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
                                    int random = UnityEngine.Random.Range(0, 2);

                                    customerObj.isGoing = true;

                                    if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
                                    {
                                        Global.noOfCustomerServedWearingGlasses++;
                                    }

                                    for (int customerSprite = 0; customerSprite < GameManager.instance.customerSpriteHandler[customerObj.customerNumber].sprites.Length; customerSprite++)
                                    {
                                        GameManager.instance.customerSpriteHandler[customerObj.customerNumber].sprites[customerSprite].sortingLayerName = Global.defaultCharacterLayer[customerObj.customerNumber];

                                    }

                                    customerObj.target = customerObj.customerGoingTarget[random];
                                }

                                CheckAllCoinsCollected();

                                Global.delayInDelivery = CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].WaitingTime - CustomerHandler.instance.customerDetails[serverCustomerID].WaitingTime;
                                Global.tipAmount = tipAmount;
                            }

                            // The shared summary fields are filled as before, and itemServed is
                            // set to a fixed name for this drink.
                            Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].NumberOfItemOrdered;
                            Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].NumberOfItemOrdered - CustomerHandler.instance.customerDetails[serverCustomerID].NumberOfItemOrdered;
                            Global.orderedItemsList = CustomerHandler.instance.customerDetails[serverCustomerID].ItemName;
                            Global.itemServed = "VanilaMilkShake";

                            item.gameObject.SetActive(true);

                            ResetCustomerOrderScale();

                            // The item's children are destroyed rather than deactivated. The slot
                            // and the drag copy are then cleared. itemSelected is only dropped
                            // here, without any reset call.
                            for (int Child = 0; Child < item.childCount; Child++)
                            {
                                Destroy(item.GetChild(Child).gameObject);
                            }

                            Destroy(customer.GetChild(j).transform.gameObject);
                            isItemSelected = false;
                            if (itemSelected != null)
                            {
                                itemSelected = null;
                            }
                            if (selectedObject != null)
                            {
                                selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                                Destroy(selectedObject);
                                j = 0;
                                scaleX = 0;
                                scaleY = 0;
                                doScale = true;
                                selectedObject = null;
                            }
                            matched = true;
                            // ResetCustomerOrderScale runs a second time in this case, after
                            // matched has been set.
                            ResetCustomerOrderScale();

                        }
                        break;
                    // Chocolate shake case: it follows the vanilla case, with 370 as the fixed ID,
                    // its own itemServed name, and no per-drink served counter.
                    case (int)e_customer_ordered_drinkID.Chocolate_shake:

                        if (item.GetComponent<ProductDetails>().ID == 370)
                        {
                            bool isQuestProgress = false;

                            if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > 0.5f)
                            {
                                isQuestProgress = true;

                            }
                            DailyQuestManager.OnEventForQuest<ProductDetails, e_Quest_Type>(item.GetComponent<ProductDetails>(), e_Quest_Type.Serve, isQuestProgress);

                            int serverCustomerID = customer.GetComponent<CustomerID>().ID;

                            productCoin = item.GetComponent<ProductDetails>().price;
                            productXP = item.GetComponent<ProductDetails>().XP;

                            CustomerHandler.instance.customerDetails[serverCustomerID].BillAmount += productCoin;
                            CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].BillAmount += productCoin;

                            CustomerHandler.instance.customerDetails[serverCustomerID].XP += productXP;
                            CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].XP += productXP;


                            SoundManager.instance.PlaySFX(SoundState.SFX_MILKSHAKE_SERVED);


                            Global.totalNoOfDrinksServed++;
                            if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                            {
                                CustomQuestManager.totalDrinksServed++;
                                if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                                {
                                    CustomQuestManager.totalDrinksServedInLoc++;
                                }
                            }
                            // The entry removed is 370, and as before the count drops by one even
                            // when no entry matches.
                            int NoOfOrder = CustomerHandler.instance.customerDetails[serverCustomerID].NumberOfItemOrdered;

                            if (NoOfOrder > 0)
                            {
                                for (int ItemReduce = 0; ItemReduce < NoOfOrder; ItemReduce++)
                                {
                                    if (CustomerHandler.instance.customerDetails[serverCustomerID].ItemID[ItemReduce] == 370)
                                    {
                                        CustomerHandler.instance.customerDetails[serverCustomerID].ItemID.RemoveAt(ItemReduce);
                                        break;
                                    }
                                }

                                NoOfOrder--;

                                if (NoOfOrder != 0)
                                {
                                    CustomerHandler.instance.customerDetails[serverCustomerID].WaitingTime += increaseWaitingTime[NoOfOrder];

                                    customer.GetComponent<MoveCustomer>().increaseBy = increaseWaitingTime[NoOfOrder] * customer.GetComponent<MoveCustomer>().decreamentAmount;

                                    if (CustomerHandler.instance.customerDetails[serverCustomerID].WaitingTime > CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].WaitingTime)
                                    {
                                        CustomerHandler.instance.customerDetails[serverCustomerID].WaitingTime = CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].WaitingTime;

                                    }
                                }

                                CustomerHandler.instance.customerDetails[serverCustomerID].NumberOfItemOrdered = NoOfOrder;
                            }

                            //Customer Order Complete
                            if (NoOfOrder == 0)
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


                                    if (CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].NumberOfItemOrdered >= 2)
                                    {
                                        if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 8)
                                        {
                                            CustomQuestManager.served2orMoreOrderInLoc++;
                                        }
                                        CustomQuestManager.served2orMoreOrder++;

                                    }
                                }

                                GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serveACustomers);
                                GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve700Customers);
                                GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve1500Customers);

                                if (CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].WaitingTime / 2f < CustomerHandler.instance.customerDetails[serverCustomerID].WaitingTime)
                                {
                                    // merchandiseTipAmount is shared with the vanilla case, so
                                    // changing that field changes the tip for both shakes.
                                    int tip = merchandiseTipAmount;   //chocolate milk shake item
                                    tipAmount = tip;

                                    Global.noOfCustomersGaveTipInALevel++;
                                }

                                CustomerHandler.instance.customerDetails[serverCustomerID].IsServed = true;
                                CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].IsServed = true;
                                CustomerHandler.instance.customerDetails[serverCustomerID].TipAmount = tipAmount;
                                CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].TipAmount = tipAmount;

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

                                DailyQuestManager.OnEventForQuest(tipAmount, e_Quest_Activity_Type.TipsCollect);
                                DailyQuestManager.OnEventForQuest(productCoin + tipAmount, e_Quest_Activity_Type.CoinsCollect);

                                MoveCustomer customerObj = customer.GetComponent<MoveCustomer>();

                                if (GameManager.instance.RandomBoolean())
                                {
                                    if (customerObj.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Normal") || customerObj.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("NoExpression"))
                                    {
                                        SoundManager.instance.PlayCustomerVoice(customerObj.customerVoices[4]);
                                    }
                                    else
                                    {
                                        SoundManager.instance.PlayCustomerVoice(customerObj.customerVoices[5]);
                                    }
                                }

                                if (customerObj.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Angry") || customerObj.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Furious"))
                                {
                                    if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                    {
                                        if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 8)
                                        {
                                            CustomQuestManager.totalNoOfAngryCustServedInLoc++;
                                        }
                                        CustomQuestManager.totalNoOfAngryCustServed++;
                                    }
                                }
                                wrongDelivery = false;

                                if (customerObj.customerOrderedSpecialItem != null)
                                {
                                    SpecialItemDetail specialItemObj = customerObj.customerOrderedSpecialItem[0];
                                    if (!specialItemObj.IsTimeOver || !specialItemObj.IsServed)
                                    {
                                        if (!specialItemObj.IsOrdered)
                                        {
                                            int Id = specialItemObj.ItemId;

                                            switch (Id)
                                            {
                                                case (int)SpecialItemID.Cup_cake:
                                                    customerObj.InstantiateCupCake();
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
                                    int random = UnityEngine.Random.Range(0, 2);

                                    customerObj.isGoing = true;

                                    if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
                                    {
                                        Global.noOfCustomerServedWearingGlasses++;
                                    }

                                    for (int customerSprite = 0; customerSprite < GameManager.instance.customerSpriteHandler[customerObj.customerNumber].sprites.Length; customerSprite++)
                                    {
                                        GameManager.instance.customerSpriteHandler[customerObj.customerNumber].sprites[customerSprite].sortingLayerName = Global.defaultCharacterLayer[customerObj.customerNumber];

                                    }

                                    customerObj.target = customerObj.customerGoingTarget[random];
                                }

                                CheckAllCoinsCollected();

                                Global.delayInDelivery = CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].WaitingTime - CustomerHandler.instance.customerDetails[serverCustomerID].WaitingTime;
                                Global.tipAmount = tipAmount;

                            }

                            Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].NumberOfItemOrdered;
                            Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].NumberOfItemOrdered - CustomerHandler.instance.customerDetails[serverCustomerID].NumberOfItemOrdered;
                            Global.orderedItemsList = CustomerHandler.instance.customerDetails[serverCustomerID].ItemName;
                            Global.itemServed = "ChocolateMilkShake";

                            item.gameObject.SetActive(true);

                            ResetCustomerOrderScale();

                            for (int Child = 0; Child < item.childCount; Child++)
                            {
                                Destroy(item.GetChild(Child).gameObject);
                            }

                            Destroy(customer.GetChild(j).transform.gameObject);
                            isItemSelected = false;
                            if (itemSelected != null)
                            {
                                itemSelected = null;
                            }
                            if (selectedObject != null)
                            {
                                selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                                Destroy(selectedObject);
                                j = 0;
                                scaleX = 0;
                                scaleY = 0;
                                doScale = true;
                                selectedObject = null;
                            }
                            matched = true;
                            ResetCustomerOrderScale();

                        }
                        break;
                    case (int)e_customer_ordered_drinkID.Red_velvet_hot_chocolate:

                        // Red velvet hot chocolate case: fixed ID 368. It uses its own timed
                        // counter, a different delivery sound and the TexMex served counter, and
                        // it resets the drink dispenser after delivery.
                        if (item.GetComponent<ProductDetails>().ID == 368)
                        {
                            bool isQuestProgress = false;

                            if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > 0.5f)
                            {
                                isQuestProgress = true;

                            }
                            DailyQuestManager.OnEventForQuest<ProductDetails, e_Quest_Type>(item.GetComponent<ProductDetails>(), e_Quest_Type.Serve, isQuestProgress);

                            // Opens its own three-second window, following the same pattern as the
                            // plate group. The first serve schedules the check by name, and every
                            // serve adds to this drink's counter.
                            if (Global.noOfRedVelvetHotChocolateServe3In3Seconds == 0)
                            {
                                Invoke("CheckServe3RedVelvetHotChocolateIn3Seconds", 3f);
                            }
                            Global.noOfRedVelvetHotChocolateServe3In3Seconds++;

                            int serverCustomerID = customer.GetComponent<CustomerID>().ID;

                            productCoin = item.GetComponent<ProductDetails>().price;
                            productXP = item.GetComponent<ProductDetails>().XP;

                            CustomerHandler.instance.customerDetails[serverCustomerID].BillAmount += productCoin;
                            CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].BillAmount += productCoin;

                            CustomerHandler.instance.customerDetails[serverCustomerID].XP += productXP;
                            CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].XP += productXP;

                            SoundManager.instance.PlaySFX(SoundState.SFX_MAIN_BEVERAGE_DELIVERY);

                            Global.totalNoOfDrinksServed++;
                            if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                            {
                                CustomQuestManager.totalDrinksServed++;
                                if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                                {
                                    CustomQuestManager.totalDrinksServedInLoc++;
                                }
                            }
                            // Order reduction, the bonus and the cap work as in the other paths,
                            // with 368 as the entry removed.
                            int NoOfOrder = CustomerHandler.instance.customerDetails[serverCustomerID].NumberOfItemOrdered;

                            if (NoOfOrder > 0)
                            {
                                for (int ItemReduce = 0; ItemReduce < NoOfOrder; ItemReduce++)
                                {
                                    if (CustomerHandler.instance.customerDetails[serverCustomerID].ItemID[ItemReduce] == 368)
                                    {
                                        CustomerHandler.instance.customerDetails[serverCustomerID].ItemID.RemoveAt(ItemReduce);
                                        break;
                                    }
                                }

                                NoOfOrder--;
                                if (NoOfOrder != 0)
                                {
                                    CustomerHandler.instance.customerDetails[serverCustomerID].WaitingTime += increaseWaitingTime[NoOfOrder];

                                    customer.GetComponent<MoveCustomer>().increaseBy = increaseWaitingTime[NoOfOrder] * customer.GetComponent<MoveCustomer>().decreamentAmount;

                                    if (CustomerHandler.instance.customerDetails[serverCustomerID].WaitingTime > CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].WaitingTime)
                                    {
                                        CustomerHandler.instance.customerDetails[serverCustomerID].WaitingTime = CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].WaitingTime;

                                    }
                                }

                                CustomerHandler.instance.customerDetails[serverCustomerID].NumberOfItemOrdered = NoOfOrder;
                            }

                            //Customer Order Complete
                            if (NoOfOrder == 0)
                            {

                                Global.totalNoOfCustomersServed++;
                                Global.NoOfCustomersServedInTexMex++;

                                if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                {
                                    CustomQuestManager.totalCustServed++;
                                    if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                                    {
                                        CustomQuestManager.totalCustServedInLoc++;
                                    }


                                    if (CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].NumberOfItemOrdered >= 2)
                                    {
                                        if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 8)
                                        {
                                            CustomQuestManager.served2orMoreOrderInLoc++;
                                        }

                                        else
                                            CustomQuestManager.served2orMoreOrder++;
                                    }
                                }
                                GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serveACustomers);
                                GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve700Customers);
                                GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve1500Customers);

                                // Uses the half-patience rule with the literal tip of 4.
                                if (CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].WaitingTime / 2f < CustomerHandler.instance.customerDetails[serverCustomerID].WaitingTime)
                                {
                                    int tip = 4;  //hot chocolate item
                                    tipAmount = tip;


                                }



                                CustomerHandler.instance.customerDetails[serverCustomerID].IsServed = true;
                                CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].IsServed = true;
                                CustomerHandler.instance.customerDetails[serverCustomerID].TipAmount = tipAmount;
                                // The fast-serve check sits between the two TipAmount writes. It
                                // reads only waiting times, so its position does not change either
                                // tip value.
                                if (CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].WaitingTime - CustomerHandler.instance.customerDetails[serverCustomerID].WaitingTime <= 3f)
                                {
                                    if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                    {
                                        if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 8)
                                        {
                                            CustomQuestManager.servedWithin3SecInLoc++;
                                        }

                                        else
                                            CustomQuestManager.servedWithin3Sec++;
                                    }
                                }
                                CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].TipAmount = tipAmount;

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

                                DailyQuestManager.OnEventForQuest(tipAmount, e_Quest_Activity_Type.TipsCollect);
                                DailyQuestManager.OnEventForQuest(productCoin + tipAmount, e_Quest_Activity_Type.CoinsCollect);

                                MoveCustomer customerObj = customer.GetComponent<MoveCustomer>();

                                if (GameManager.instance.RandomBoolean())
                                {
                                    if (customerObj.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Normal") || customerObj.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("NoExpression"))
                                    {
                                        SoundManager.instance.PlayCustomerVoice(customerObj.customerVoices[4]);
                                    }
                                    else
                                    {
                                        SoundManager.instance.PlayCustomerVoice(customerObj.customerVoices[5]);
                                    }
                                }


                                if (customerObj.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Angry") || customerObj.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Furious"))
                                {
                                    if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone)
                                    {
                                        if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 8)
                                        {
                                            CustomQuestManager.totalNoOfAngryCustServedInLoc++;
                                        }
                                        else
                                            CustomQuestManager.totalNoOfAngryCustServed++;
                                    }
                                }
                                wrongDelivery = false;

                                if (customerObj.customerOrderedSpecialItem != null)
                                {
                                    SpecialItemDetail specialItemObj = customerObj.customerOrderedSpecialItem[0];
                                    if (!specialItemObj.IsTimeOver || !specialItemObj.IsServed)
                                    {
                                        if (!specialItemObj.IsOrdered)
                                        {
                                            int Id = specialItemObj.ItemId;

                                            switch (Id)
                                            {
                                                case (int)SpecialItemID.Cup_cake:
                                                    customerObj.InstantiateCupCake();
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
                                    int random = UnityEngine.Random.Range(0, 2);

                                    customerObj.isGoing = true;

                                    if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
                                    {
                                        Global.noOfCustomerServedWearingGlasses++;
                                    }

                                    for (int customerSprite = 0; customerSprite < GameManager.instance.customerSpriteHandler[customerObj.customerNumber].sprites.Length; customerSprite++)
                                    {
                                        GameManager.instance.customerSpriteHandler[customerObj.customerNumber].sprites[customerSprite].sortingLayerName = Global.defaultCharacterLayer[customerObj.customerNumber];

                                    }

                                    customerObj.target = customerObj.customerGoingTarget[random];
                                }

                                CheckAllCoinsCollected();
                                Global.delayInDelivery = CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].WaitingTime - CustomerHandler.instance.customerDetails[serverCustomerID].WaitingTime;
                                Global.tipAmount = tipAmount;

                            }

                            Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].NumberOfItemOrdered;
                            Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].NumberOfItemOrdered - CustomerHandler.instance.customerDetails[serverCustomerID].NumberOfItemOrdered;
                            Global.orderedItemsList = CustomerHandler.instance.customerDetails[serverCustomerID].ItemName;
                            Global.itemServed = "redvelvet_chocllate";

                            item.gameObject.SetActive(true);

                            ResetCustomerOrderScale();

                            for (int Child = 0; Child < item.childCount; Child++)
                            {
                                Destroy(item.GetChild(Child).gameObject);
                            }

                            // The order slot is destroyed only after the shared summary fields
                            // have been read from the records.
                            Destroy(customer.GetChild(j).transform.gameObject);
                            isItemSelected = false;
                            // The dispenser this drink came from is handed back. Its grandparent's
                            // BeverageManager receives ResetAfterRightDelivery with the dispenser
                            // ID, and the object and its sprite are shown again before the
                            // reference is dropped. itemSelected needs a grandparent with a
                            // BeverageManager and a BeverageDispenser of its own.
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

                        }
                        break;
                    // Cupcake case: a special item, not a regular order entry. It never changes
                    // NumberOfItemOrdered, the tip or the completion state. It leaves order slot j
                    // in place and removes the customer's special item through MoveCustomer
                    // instead.
                    case (int)e_customer_ordered_drinkID.CupCake:

                        if (item.GetComponent<ProductDetails>().ID == 371)
                        {
                            bool isQuestProgress = false;

                            if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > 0.5f)
                            {
                                isQuestProgress = true;

                            }
                            DailyQuestManager.OnEventForQuest<ProductDetails, e_Quest_Type>(item.GetComponent<ProductDetails>(), e_Quest_Type.Serve, isQuestProgress);

                            // The analytics event and cupcake counter fire whenever the IDs match,
                            // before the check on whether the customer's special order is still
                            // open.
                            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.special_item_sold);
                            Global.NoOfCupCakesServed++;

                            MoveCustomer customerObj = customer.GetComponent<MoveCustomer>();
                            // A cupcake is only paid for when the customer has a special-item list
                            // whose entry 0 was ordered and has not timed out. Otherwise the item
                            // is still cleared below and matched is still set, but no price, XP or
                            // served flag is recorded.
                            if (customerObj.customerOrderedSpecialItem != null && customerObj.customerOrderedSpecialItem[0].IsOrdered && !customerObj.customerOrderedSpecialItem[0].IsTimeOver)    //changed
                            {
                                customerObj.customerOrderedSpecialItem[0].IsServed = true;
                                // The special-item flags are indexed by MoveCustomer.customerID,
                                // while the bill lines below use the CustomerID component's ID.
                                CustomerHandler.instance.customerDetails[customerObj.customerID].IsServedSpecialItem = true;
                                CustomerHandler.instance.customerDetailsForTotal[customerObj.customerID].IsServedSpecialItem = true;

                                int serverCustomerID = customer.GetComponent<CustomerID>().ID;

                                productCoin = item.GetComponent<ProductDetails>().price;
                                productXP = item.GetComponent<ProductDetails>().XP;

                                CustomerHandler.instance.customerDetails[serverCustomerID].BillAmount += productCoin;
                                CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].BillAmount += productCoin;

                                CustomerHandler.instance.customerDetails[serverCustomerID].XP += productXP;
                                CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].XP += productXP;


                                wrongDelivery = false;

                                SoundManager.instance.PlaySFX(SoundState.SFX_SELECT_APPETIZER);

                                customerObj.DestroySpecialItem();


                                // The summary fields are filled only for a paid cupcake. Their
                                // item counts are unaffected, because this case never changes
                                // NumberOfItemOrdered.
                                Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].NumberOfItemOrdered;
                                Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal[serverCustomerID].NumberOfItemOrdered - CustomerHandler.instance.customerDetails[serverCustomerID].NumberOfItemOrdered;
                                Global.orderedItemsList = CustomerHandler.instance.customerDetails[serverCustomerID].ItemName;
                                Global.itemServed = "cup_cake";
                            }

                            item.gameObject.SetActive(true);

                            ResetCustomerOrderScale();

                            for (int Child = 0; Child < item.childCount; Child++)
                            {
                                Destroy(item.GetChild(Child).gameObject);
                            }
                          
                            isItemSelected = false;
                            // The selected special item is hidden and its parent SpecialItem2 is
                            // reset. Its sprite renderer is then turned back on while the object
                            // itself stays inactive.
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

        // Once any match has occurred, every scaleCustomers entry gets its original X and Y scale
        // back, with Z set to 1. customerScaledObj is set to null on each pass, so it ends null
        // whenever the array is not empty.
        if (matched == true)
        {
            for (int scaledCustomer = 0; scaledCustomer < scaleCustomers.Length; scaledCustomer++)
            {
                scaleCustomers[scaledCustomer].customerobj.localScale = new Vector3(scaleCustomers[scaledCustomer].originalScaleX, scaleCustomers[scaledCustomer].originalScaleY, 1);
                customerScaledObj = null;
            }
            // Runs after every customer's scale is restored, which makes it the last step of a
            // matched call.
            ResetCustomerOrderScale();
        }
    }
}
}
