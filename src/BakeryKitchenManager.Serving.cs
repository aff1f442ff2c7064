using UnityEngine;

public partial class BakeryKitchenManager : MonoBehaviour
{
    public static float[] increaseWaitingTime = new float[3] { 0, 10, 15 };

    /// <summary>
    /// Hands a dragged item to a customer and, on a match, bills it, updates counters and clears
    /// the selection. The customer's children past customerDefaultChildCount are its order bubbles,
    /// and each bubble holds a ProductDetails ID. Items with a ProductManager are the cakes (66 to
    /// 129), served once baked from a plate or straight from the oven. Items with only
    /// ProductDetails are the hot chocolate (130), the waffle (131) and the donut (132).
    /// </summary>
    private void CheckProduct(Transform customer, Transform item)
    {
        // A customer with no children past the default count has nothing left to order, so only
        // the matched reset at the end can run.
        if (customer.childCount > CustomerHandler.customerDefaultChildCount)
        {
            // Walks the order bubbles from the last child down, so the lower indices stay valid
            // while a matched bubble is destroyed.
            for (int i = customer.childCount - 1; i > CustomerHandler.customerDefaultChildCount - 1; i--)
            {
                int customerSelectedItemID = customer.GetChild(i).GetComponent<ProductDetails>().ID;

                // Cakes carry a ProductManager and are matched by productID. They count only once
                // baked (isItemPrepared).
                if (item.GetComponent<ProductManager>())
                {
                    if (item.GetComponent<ProductManager>().productID == customerSelectedItemID && item.GetComponent<ProductManager>().isItemPrepared == true)
                    {
                        bool isCustomerAngry = false;
                        if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > 0.5f)
                        {
                            isCustomerAngry = true;
                        }
                        DailyQuestManager.OnEventForQuest<ProductManager, e_Quest_Type>(item.GetComponent<ProductManager>(), e_Quest_Type.Serve, isCustomerAngry);
                        // The holder must be freed so the next cake can be put there: a plate is
                        // emptied, an oven opened again.
                        if (item.parent.GetComponent<PlateDetails>())
                        {
                            item.parent.GetComponent<PlateDetails>().ResetPlate();
                        }
                        else if (item.parent.GetComponent<PizzaOven>())
                        {
                            item.parent.GetComponent<PizzaOven>().ResetAfterPuttingInRightPlace();
                        }

                        // The first cake served in a window schedules the mission check that reads
                        // the counter when the window closes.
                        if (Global.noOfCakeServedIn5Seconds == 0)
                        {
                            Invoke("Serve2CakesIn5Seconds", 5f);
                        }
                        if (Global.TotalNoOfCakesServedIn8Sec == 0)
                        {
                            Invoke("Serve4cakesin8seconds", 8f);
                        }
                        Global.noOfCakeServedIn5Seconds++;
                        Global.TotalNoOfCakesServedIn8Sec++;
                        SoundManager.instance.PlaySFX(SoundState.SFX_FOOD_DELIVERY);
                        // Only the cakes add to the main dish coin total, once the order is complete.
                        int Amount = item.GetComponent<ProductManager>().productPrice;
                        if (PayForItem(customer, customerSelectedItemID, Amount, item.GetComponent<ProductManager>().XP))
                        {
                            Global.totalNoOfCoinsEarnedFromServingPasta += Amount;
                        }

                        // The first cake tutorial (and level 4's glazed cake tutorial) ends when its
                        // cake reaches the customer; the level clock goes on as if the tutorial had
                        // not paused it.
                        InGameBoardingIDs served = OnBoarding.instance.currentBoardingID;
                        if (OnBoarding.instance.onBoardingPlaying && (served == InGameBoardingIDs.DragCakeToCustomer || served == InGameBoardingIDs.DragCakeToCustomerAgain))
                        {
                            OnBoarding.instance.HideInGameOnBoarding(served);
                            OnBoarding.instance.disableTimer = false;
                            if (served == InGameBoardingIDs.DragCakeToCustomer)
                            {
                                Global.isBakerFirstOrderOnBoardingDone = true;
                            }
                            else
                            {
                                Global.isBakerGlazeButterCakeOnBoardingDone = true;
                            }
                            OnBoarding.instance.onBoardingPlaying = false;
                            dustbin.GetComponent<BoxCollider>().enabled = true;
                            OnBoarding.instance.currentBoardingID = InGameBoardingIDs.defaultID;
                            CustomerHandler.instance.startTime = Time.time - OnBoarding.instance.timeBeforeOnBoarding - 2f;
                        }

                        // The served cake leaves its holder: the plate shows again and the cake's
                        // data is cleared for the next one.
                        ResetCustomerOrderScale();
                        Destroy(customer.GetChild(i).transform.gameObject);
                        isItemSelected = false;
                        itemSelected = null;
                        if (item.parent.GetComponent<SpriteRenderer>())
                        {
                            item.parent.GetComponent<SpriteRenderer>().enabled = true;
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
                        item.GetComponent<ProductManager>().Reset();
                        ShowCakeLayers(item);
                        item.gameObject.SetActive(false);
                        SetBakeryOvenOnOffLight();
                    }
                }
                else if (item.GetComponent<ProductDetails>())
                {
                    // The hot chocolate, the waffle and the donut are matched by an exact
                    // ProductDetails ID. A wrong item for the bubble falls through and changes
                    // nothing.
                    switch (customerSelectedItemID)
                    {
                        case 130:
                            if (item.GetComponent<ProductDetails>().ID == 130)
                            {
                                bool customerIsAngry = false;
                                if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > 0.5f)
                                {
                                    customerIsAngry = true;
                                }
                                DailyQuestManager.OnEventForQuest<ProductDetails, e_Quest_Type>(item.GetComponent<ProductDetails>(), e_Quest_Type.Serve, customerIsAngry);
                                Global.totalNoOfDrinksServed++;
                                if (CustomQuestManager.isEligibleForQuest == true && MenuSystem.CheckInternetConnection() && (PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6) == true && (Global.IsQuestActivatedOnBoardingDone == true))
                                {
                                    CustomQuestManager.totalDrinksServed++;
                                    if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                                    {
                                        CustomQuestManager.totalDrinksServedInLoc++;
                                    }
                                }
                                if (Global.noOfHotCholteServedIn5sec == 0)
                                {
                                    Invoke("Serve2GlassesOfHotChocolateIn5seconds", 5f);
                                }
                                Global.noOfHotCholteServedIn5sec++;
                                SoundManager.instance.PlaySFX(SoundState.SFX_SIDE_BEVERAGE_SELECT);
                                PayForItem(customer, customerSelectedItemID, item.GetComponent<ProductDetails>().price, item.GetComponent<ProductDetails>().XP);
                                item.gameObject.SetActive(true);
                                ResetCustomerOrderScale();
                                Destroy(customer.GetChild(i).transform.gameObject);
                                isItemSelected = false;
                                if (itemSelected != null)
                                {
                                    // The cup is freed through its BeverageManager two levels up,
                                    // which starts the next hot chocolate.
                                    itemSelected.transform.parent.parent.GetComponent<BeverageManager>().ResetAfterRightDelivery(itemSelected.GetComponent<BeverageDispenser>().ID);
                                    itemSelected.SetActive(true);
                                    itemSelected.GetComponent<SpriteRenderer>().enabled = true;
                                    itemSelected = null;
                                }
                                DestroySelected();
                                matched = true;
                            }
                            break;
                        case 131:
                            if (item.GetComponent<ProductDetails>().ID == 131)
                            {
                                bool customerIsAngry = false;
                                if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > 0.5f)
                                {
                                    customerIsAngry = true;
                                }
                                DailyQuestManager.OnEventForQuest<ProductDetails, e_Quest_Type>(item.GetComponent<ProductDetails>(), e_Quest_Type.Serve, customerIsAngry);
                                SoundManager.instance.PlaySFX(SoundState.SFX_MAIN_BEVERAGE_DELIVERY);
                                PayForItem(customer, customerSelectedItemID, item.GetComponent<ProductDetails>().price, item.GetComponent<ProductDetails>().XP);
                                item.gameObject.SetActive(true);
                                ResetCustomerOrderScale();
                                Destroy(customer.GetChild(i).transform.gameObject);
                                isItemSelected = false;
                                if (itemSelected != null)
                                {
                                    // The waffle's plate is freed through the PotatoWedgesManager
                                    // two levels up, and the empty plate shows again.
                                    itemSelected.SetActive(false);
                                    itemSelected.transform.parent.parent.GetComponent<PotatoWedgesManager>().ResetAfterRightDelivery();
                                    itemSelected.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                                    itemSelected = null;
                                }
                                DestroySelected();
                                matched = true;
                            }
                            break;
                        case 132:
                            // The donut is the special item: it never touches the order list and
                            // only settles the special item, after which the customer leaves.
                            if (item.GetComponent<ProductDetails>().ID == 132)
                            {
                                bool customerIsAngry = false;
                                if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > 0.5f)
                                {
                                    customerIsAngry = true;
                                }
                                DailyQuestManager.OnEventForQuest<ProductDetails, e_Quest_Type>(item.GetComponent<ProductDetails>(), e_Quest_Type.Serve, customerIsAngry);
                                AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.special_item_sold);
                                MoveCustomer moveCustomer = customer.GetComponent<MoveCustomer>();
                                // The donut is billed only when it was ordered and its time has not
                                // run out; otherwise the selection is still cleared below.
                                if (moveCustomer.customerOrderedSpecialItem != null && moveCustomer.customerOrderedSpecialItem[0].IsOrdered == true && moveCustomer.customerOrderedSpecialItem[0].IsTimeOver == false)
                                {
                                    moveCustomer.customerOrderedSpecialItem[0].IsServed = true;
                                    CustomerHandler.instance.customerDetails[moveCustomer.customerID].IsServedSpecialItem = true;
                                    CustomerHandler.instance.customerDetailsForTotal[moveCustomer.customerID].IsServedSpecialItem = true;
                                    int customerId = customer.GetComponent<CustomerID>().ID;
                                    CustomerHandler.instance.customerDetails[customerId].BillAmount += item.GetComponent<ProductDetails>().price;
                                    CustomerHandler.instance.customerDetailsForTotal[customerId].BillAmount += item.GetComponent<ProductDetails>().price;
                                    CustomerHandler.instance.customerDetails[customerId].XP += item.GetComponent<ProductDetails>().XP;
                                    CustomerHandler.instance.customerDetailsForTotal[customerId].XP += item.GetComponent<ProductDetails>().XP;
                                    wrongDelivery = false;
                                    SoundManager.instance.PlaySFX(SoundState.SFX_SELECT_APPETIZER);
                                    moveCustomer.DestroySpecialItem();
                                    Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal[customerId].NumberOfItemOrdered;
                                    Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal[customerId].NumberOfItemOrdered - CustomerHandler.instance.customerDetails[customerId].NumberOfItemOrdered;
                                    Global.orderedItemsList = CustomerHandler.instance.customerDetails[customerId].ItemName;
                                }
                                item.gameObject.SetActive(true);
                                ResetCustomerOrderScale();
                                isItemSelected = false;
                                if (itemSelected != null)
                                {
                                    // The tray is the donut's direct parent; it takes the piece off
                                    // the stock.
                                    itemSelected.SetActive(false);
                                    itemSelected.transform.parent.GetComponent<SpecialItem2>().ResetAfterRightDelivery();
                                    itemSelected.GetComponent<SpriteRenderer>().enabled = true;
                                    itemSelected = null;
                                }
                                DestroySelected();
                                matched = true;
                            }
                            break;
                    }
                }
            }
        }
        if (matched)
        {
            // On a match every tracked customer goes back to its original scale.
            for (int i = 0; i < scaleCustomers.Length; i++)
            {
                scaleCustomers[i].customerobj.localScale = new Vector3(scaleCustomers[i].originalScaleX, scaleCustomers[i].originalScaleY, 1f);
                customerScaledObj = null;
            }
            ResetCustomerOrderScale();
        }
    }

    /// <summary>
    /// Bills one ordered item to the customer and takes it off the order. When the whole order is
    /// served, the tip and the served counters are settled and the customer is either offered the
    /// donut or sent away. Returns whether the order is complete.
    /// </summary>
    bool PayForItem(Transform customer, int customerSelectedItemID, int Amount, int XP)
    {
        int TipAmount = 0;
        int customerId = customer.GetComponent<CustomerID>().ID;
        // customerDetails is the live copy drawn down as items are served; customerDetailsForTotal
        // keeps the original order, which the tip and delay maths compare against.
        CustomerHandler.instance.customerDetails[customerId].BillAmount += Amount;
        CustomerHandler.instance.customerDetails[customerId].XP += XP;
        CustomerHandler.instance.customerDetailsForTotal[customerId].BillAmount += Amount;
        CustomerHandler.instance.customerDetailsForTotal[customerId].XP += XP;
        int numberOfItemOrdered = CustomerHandler.instance.customerDetails[customerId].NumberOfItemOrdered;
        if (numberOfItemOrdered > 0)
        {
            // Only the first matching ID is removed, so an order holding the same item twice
            // needs two serves.
            for (int j = 0; j < numberOfItemOrdered; j++)
            {
                if (CustomerHandler.instance.customerDetails[customerId].ItemID[j] == customerSelectedItemID)
                {
                    CustomerHandler.instance.customerDetails[customerId].ItemID.RemoveAt(j);
                    break;
                }
            }
            numberOfItemOrdered--;
            if (numberOfItemOrdered != 0)
            {
                // Serving part of the order gives the customer more patience, capped at the
                // original total.
                CustomerHandler.instance.customerDetails[customerId].WaitingTime += increaseWaitingTime[numberOfItemOrdered];
                customer.GetComponent<MoveCustomer>().increaseBy = increaseWaitingTime[numberOfItemOrdered] * customer.GetComponent<MoveCustomer>().decreamentAmount;
                if (CustomerHandler.instance.customerDetails[customerId].WaitingTime > CustomerHandler.instance.customerDetailsForTotal[customerId].WaitingTime)
                {
                    CustomerHandler.instance.customerDetails[customerId].WaitingTime = CustomerHandler.instance.customerDetailsForTotal[customerId].WaitingTime;
                }
            }
            CustomerHandler.instance.customerDetails[customerId].NumberOfItemOrdered = numberOfItemOrdered;
        }
        if (numberOfItemOrdered == 0)
        {
            Global.totalNoOfCustomersServed++;
            if (CustomQuestManager.isEligibleForQuest == true && MenuSystem.CheckInternetConnection() && (PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6) && (Global.IsQuestActivatedOnBoardingDone == true))
            {
                CustomQuestManager.totalCustServed++;
                if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                {
                    CustomQuestManager.totalCustServedInLoc++;
                }
                if (CustomerHandler.instance.customerDetailsForTotal[customerId].NumberOfItemOrdered >= 2)
                {
                    if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                    {
                        CustomQuestManager.served2orMoreOrderInLoc++;
                    }
                    CustomQuestManager.served2orMoreOrder++;
                }
            }
            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serveACustomers);
            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve700Customers);
            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve1500Customers);
            // A flat tip of 4 is paid when more than half the original patience is left.
            if (CustomerHandler.instance.customerDetailsForTotal[customerId].WaitingTime / 2 < CustomerHandler.instance.customerDetails[customerId].WaitingTime)
            {
                TipAmount = 4;
            }
            CustomerHandler.instance.customerDetails[customerId].IsServed = true;
            CustomerHandler.instance.customerDetailsForTotal[customerId].IsServed = true;
            CustomerHandler.instance.customerDetails[customerId].TipAmount = TipAmount;
            CustomerHandler.instance.customerDetailsForTotal[customerId].TipAmount = TipAmount;
            Global.tipEarnedInCurrentLevel += TipAmount;
            Global.noOfCustomersServedInCurrentLevel++;
            if (CustomerHandler.instance.customerDetailsForTotal[customerId].WaitingTime - CustomerHandler.instance.customerDetails[customerId].WaitingTime <= 3 && CustomQuestManager.isEligibleForQuest == true && MenuSystem.CheckInternetConnection() && (PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6) && (Global.IsQuestActivatedOnBoardingDone == true))
            {
                if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                {
                    CustomQuestManager.servedWithin3SecInLoc++;
                }
                CustomQuestManager.servedWithin3Sec++;
            }
            Global.totalTipsEarned += TipAmount;
            if (TipAmount > 0)
            {
                if (CustomQuestManager.isEligibleForQuest == true && MenuSystem.CheckInternetConnection() && (PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6) && (Global.IsQuestActivatedOnBoardingDone == true))
                {
                    CustomQuestManager.noOfCustGaveTips++;
                    if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                    {
                        CustomQuestManager.noOfCustGaveTipsInLoc++;
                    }
                }
                Global.noOfCustomerWhoPayedTipInALevel++;
            }
            Global.totalTipRecievedInALevel += TipAmount;
            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn1000CoinsInTips);
            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn3000CoinsInTips);
            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Earn20000Coins);
            DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(TipAmount, e_Quest_Activity_Type.TipsCollect);
            DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(Amount + TipAmount, e_Quest_Activity_Type.CoinsCollect);
            MoveCustomer moveCust = customer.GetComponent<MoveCustomer>();
            // The voice line plays on about half of the serves: voice 4 for a calm face, 5
            // otherwise.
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
            if (moveCust.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Angry") || moveCust.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Furious"))
            {
                if (CustomQuestManager.isEligibleForQuest == true && MenuSystem.CheckInternetConnection() && (PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6) && (Global.IsQuestActivatedOnBoardingDone == true))
                {
                    if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                    {
                        CustomQuestManager.totalNoOfAngryCustServedInLoc++;
                    }
                    CustomQuestManager.totalNoOfAngryCustServed++;
                }
            }
            wrongDelivery = false;
            // A customer who still has the donut to be offered stays for it; the others leave.
            if (moveCust.customerOrderedSpecialItem != null)
            {
                SpecialItemDetail sp_details = moveCust.customerOrderedSpecialItem[0];
                if (sp_details.IsTimeOver == false || sp_details.IsServed == false)
                {
                    if (sp_details.IsOrdered == false && sp_details.ItemId == 132)
                    {
                        moveCust.InstantiateDonut();
                    }
                }
                if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
                {
                    Global.noOfCustomerServedWearingGlasses++;
                }
            }
            else
            {
                // Random.Range on integers excludes the upper bound, so this picks exit 0 or 1.
                int afterFoodPayment = UnityEngine.Random.Range(0, 2);
                moveCust.isGoing = true;
                if (Global.noOfCustomerServedIn3Seconds == 0)
                {
                    Invoke("CheckNoOfCustomerServedIn3Secs", 3f);
                }
                Global.noOfCustomerServedIn3Seconds++;
                if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
                {
                    Global.noOfCustomerServedWearingGlasses++;
                }
                for (int i1 = 0; i1 < GameManager.instance.customerSpriteHandler[moveCust.customerNumber].sprites.Length; i1++)
                {
                    GameManager.instance.customerSpriteHandler[moveCust.customerNumber].sprites[i1].sortingLayerName = Global.defaultCharacterLayer[moveCust.customerNumber];
                }
                moveCust.target = moveCust.customerGoingTarget[afterFoodPayment];
            }
            CheckAllCoinsCollected();
            Global.delayInDelivery = CustomerHandler.instance.customerDetailsForTotal[customerId].WaitingTime - CustomerHandler.instance.customerDetails[customerId].WaitingTime;
            Global.tipAmount = TipAmount;
        }
        // These globals describe the last serve for whoever reads them next.
        Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal[customerId].NumberOfItemOrdered;
        Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal[customerId].NumberOfItemOrdered - CustomerHandler.instance.customerDetails[customerId].NumberOfItemOrdered;
        Global.orderedItemsList = CustomerHandler.instance.customerDetails[customerId].ItemName;
        return numberOfItemOrdered == 0;
    }

    /// <summary>
    /// Enlarges the order a customer holds that matches the dragged item. Reports which child was
    /// scaled and its base size.
    /// </summary>
    ScaledDeliveryItems CheckProductDelivery(Transform customer, Transform item)
    {
        ScaledDeliveryItems scaledItems = new ScaledDeliveryItems();
        if (customer.childCount > CustomerHandler.customerDefaultChildCount)
        {
            for (int i = customer.childCount - 1; i > CustomerHandler.customerDefaultChildCount - 1; i--)
            {
                if (customer.GetChild(i).gameObject.activeSelf)
                {
                    var productID = customer.GetChild(i).GetComponent<ProductDetails>().ID;
                    // A baked cake grows the bubble of its own ID; the hot chocolate, the waffle and
                    // the donut the bubble of theirs. The growth is clamped, so repeated calls
                    // during one drag do not compound.
                    bool isMatch = item.GetComponent<ProductManager>() ? item.GetComponent<ProductManager>().isItemPrepared && item.GetComponent<ProductManager>().productID == productID
                        : item.GetComponent<ProductDetails>() && item.GetComponent<ProductDetails>().ID == productID;
                    if (isMatch)
                    {
                        float scaleX = Mathf.Clamp(customer.GetChild(i).transform.localScale.x * scaleOnDrag, deliveryItemOrignalScale[0], deliveryItemOrignalScale[0] * scaleOnDrag);
                        float scaleY = Mathf.Clamp(customer.GetChild(i).transform.localScale.y * scaleOnDrag, deliveryItemOrignalScale[0], deliveryItemOrignalScale[0] * scaleOnDrag);
                        customer.GetChild(i).transform.localScale = new Vector3(scaleX, scaleY, customer.GetChild(i).transform.localScale.z);
                        scaledItems.objTransform = customer.GetChild(i).transform;
                        scaledItems.originalScale = deliveryItemOrignalScale[0];
                        scaledItems.isScaleCustomer = true;
                    }
                }
            }
        }
        return scaledItems;
    }

    /// <summary>
    /// Shows a cake as its ProductManager holds it: the item draws the base (square or round, baked
    /// or not) and each child with IngredientDetails is a layer shown when that ingredient is on,
    /// in the sprite of its shape and upgrade level. An empty item shows nothing.
    /// </summary>
    void ShowCakeLayers(Transform item)
    {
        ProductManager cake = item.GetComponent<ProductManager>();
        bool round = cake.ingredientIDs.Contains(21);
        bool baked = cake.isItemPrepared;
        IngredientUpgrade[] upgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade;
        int level = upgrade[round ? 1 : 0].upgradeLevel;
        item.GetComponent<SpriteRenderer>().sprite = cake.ingredientIDs.Count == 0 ? null
            : round ? (baked ? roundCakeBaseCookedSprite[level] : roundCakeBaseSprite[level]) : (baked ? squareCakeBaseCookedSprite[level] : squareCakeBaseSprite[level]);
        for (int i = 0; i < item.childCount; i++)
        {
            IngredientDetails layer = item.GetChild(i).GetComponent<IngredientDetails>();
            if (layer == null)
            {
                continue;
            }
            item.GetChild(i).gameObject.SetActive(cake.ingredientIDs.Contains(layer.ID));
            // The ingredient's place in the city's table (ID less 20) is its upgrade slot.
            level = upgrade[layer.ID - 20].upgradeLevel;
            Sprite sprite = null;
            switch (layer.ID)
            {
                case 22:
                    sprite = round ? butterCreamRoundSprite[level] : butterCreamSquareSprite[level];
                    break;
                case 23:
                    sprite = round ? (baked ? glazeRoundCookedSprite[level] : glazeRoundSprite[level]) : (baked ? glazeSquareCookedSprite[level] : glazeSquareSprite[level]);
                    break;
                case 24:
                    sprite = round ? strawberryRoundSprite[level] : strawberrySquareSprite[level];
                    break;
                case 25:
                    sprite = round ? roundPineappleSprite[level] : pineappleSprite[level];
                    break;
                case 26:
                    sprite = cherrySprite[level];
                    break;
                case 27:
                    sprite = round ? roundKiwiSprite[level] : kiwiSprite[level];
                    break;
            }
            item.GetChild(i).GetComponent<SpriteRenderer>().sprite = sprite;
            item.GetChild(i).GetComponent<SpriteRenderer>().enabled = true;
        }
        item.GetComponent<SpriteRenderer>().enabled = true;
    }

    void ResetCustomerOrderScale()
    {
        KitchenShared.ResetCustomerOrderScale(deliveryItemOrignalScale);
    }

    private void CheckAllCoinsCollected()
    {
        KitchenShared.CheckAllCoinsCollected(this);
    }

    public void DestroySelected()
    {
        KitchenShared.DestroySelected(ref selectedObject, ref scaleX, ref scaleY, ref doScale, slab, platesOrignalScale);
    }

    void Serve2CakesIn5Seconds()
    {
        MissionSystemManager.instance.Serve2CakesIn5Seconds();
    }

    void Serve4cakesin8seconds()
    {
        MissionSystemManager.instance.Serve4cakesin8seconds();
    }

    void Serve2GlassesOfHotChocolateIn5seconds()
    {
        MissionSystemManager.instance.Serve2GlassesOfHotChocolateIn5seconds();
    }

    void CheckNoOfCustomerServedIn3Secs()
    {
        CustomAchievementsManager.instance.CheckCustomerServedIn3Sec();
    }
}
