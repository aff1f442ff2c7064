using System.Collections;
using UnityEngine;

/// <summary>
/// The player's touch in alpine street: press, drag, release and the slide-back finish, on the
/// pattern of the fish and chips kitchen. The sausage maker makes raw sausages, which roast in the
/// pans; grated potato fries into rosti in the rosti pans; plates come from the plate stack and
/// take the pretzel bun, the sausage or rosti, the sauces, sauerkraut and cheese. The potato oven
/// fills its own plates with potato skins, which take the dipping sauces; the schorle, the fondue
/// and the black forest cake are handed over as they are. Deliveries are settled by CheckProduct.
/// Level 1 leads through the bratwurst (TeachBratwurst), level 12 through the rosti (TeachRosti,
/// the cheese put on it in its pan): each hint moves on as the player does what it asks.
/// </summary>
public partial class AlpineKitchenManager : MonoBehaviour
{
    /*
     *	Function for Mouse down
     */
    public void OnMouseDownCustom()
    {
        playPlatePutDownSound = false;
        shouldPlaySFX = false;
        if (resultScreen.activeSelf)
            return;

        /*
         *	Item selection is done on OnMouseDown; OnMouseDrag and OnMouseUp move and drop what is selected here.
         */
        Global.isTapped = true;
        // The physics raycast from the camera picks the tapped collider, so every tappable station
        // needs a 3D collider with the name tested below.
        Ray mouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit rhit;
        if (Physics.Raycast(mouseRay, out rhit))
        {
            // The refill button of the black forest cake tray. The refill popup opens only if both
            // the press and the release land on it.
            if (rhit.collider.gameObject == refillSpecialItem)
            {
                isRefillButtonPressed = true;
            }

            // The background overlay blocks all kitchen input while it is shown.
            if (rhit.collider.gameObject.name.Equals("BG Overlay"))
            {
                return;
            }

            /*
             *	Disables refill popup if clicked elsewhere
             */
            if (!rhit.collider.gameObject.name.Equals("Refill_Popup") && InGameState.instance.refillPopup.activeSelf)
            {
                InGameState.instance.DisableRefillPopupNotPurchased();
            }

            /*
             *	If can't go to Customer and Appliance /when customer is going at the time
             */
            if (!GameManager.canGoInside && !rhit.collider.gameObject.name.Equals("Coin_Gold"))
                return;

            if (selectedObject == null)
            {
                if (rhit.collider.gameObject == sausageMaker)
                {
                    // The sausage maker starts on a tap, unless it is making sausages already.
                    if (TutorialAllows(InGameBoardingIDs.WeWillNeedToPrepareSausage) && sausageTimerCounter <= 0)
                    {
                        StartCoroutine(MakeSausages());
                        SoundManager.instance.PlaySFX(SoundState.SFX_PICK2);
                        KitchenShared.NextHint(InGameBoardingIDs.WeWillNeedToPrepareSausage, InGameBoardingIDs.ItWillTakeAMoment);
                    }
                }
                else if (rhit.collider.gameObject.name.Contains("SausageRaw"))
                {
                    // Each tap puts the raw sausage into the first empty pan.
                    if (TutorialAllows(InGameBoardingIDs.SausageIsNowReadyTapToCook))
                    {
                        if (PutInPan(fryingPan, 0, "SausageCooking", fryingPanSausageCombination[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0].upgradeLevel]))
                        {
                            rhit.collider.gameObject.SetActive(false);
                            // A sausage from the auto cooker: its pan makes the next one.
                            if (Global.isAutoCookerEnabledForAlpine && rhit.collider.transform.parent.parent.GetComponent<AutoCookerManager>())
                            {
                                AutoCookerManager.instance.StartAlpineSausage(System.Array.IndexOf(AutoCookerManager.instance.alpineSausagePans, rhit.collider.transform.parent));
                            }
                            KitchenShared.NextHint(InGameBoardingIDs.SausageIsNowReadyTapToCook, InGameBoardingIDs.WaitUntilItIsRoasted);
                        }
                    }
                }
                else if (rhit.collider.gameObject.name.Equals("Rosti_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[6].upgradeLevel))
                {
                    // The grated potato: each tap puts one into the first empty rosti pan.
                    if (TutorialAllows(InGameBoardingIDs.TapaOnGratedPotatoToStartCooking))
                    {
                        if (PutInPan(rostiPan, 5, "RostiCooking", fryingPanRostiCombination[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[6].upgradeLevel]))
                        {
                            KitchenShared.NextHint(InGameBoardingIDs.TapaOnGratedPotatoToStartCooking, InGameBoardingIDs.ItWillBeCookedInFewSeconds);
                        }
                    }
                }
                else if (rhit.collider.gameObject.name.Equals("PotatoOven"))
                {
                    // The potato oven bakes a batch onto its empty plates, unless it is baking one.
                    if (!OnBoarding.instance.onBoardingPlaying)
                    {
                        PotatoOven.instance.StartingPotatoOven();
                    }
                }
                else if (rhit.collider.gameObject.name.Equals("Coin_Gold"))
                {
                    Transform target = rhit.collider.gameObject.transform.parent;
                    GameObject coinObj = rhit.collider.gameObject;
                    CoinValue coinValue = coinObj.GetComponent<CoinValue>();
                    GenerateCollectableCoins.instance.isMenuHUD = false;
                    // The four coin spots C1 to C4 all spawn 10 fly-to-HUD coins. The amount
                    // actually awarded comes from CoinValue.amount below.
                    if (coinObj.transform.parent.transform.name.Equals("C1"))
                    {
                        GenerateCollectableCoins.instance.GenerateCoinsInGame(10, rhit.collider.gameObject.transform.position, targetPosForCollectable.position);
                    }
                    else if (coinObj.transform.parent.transform.name.Equals("C2"))
                    {
                        GenerateCollectableCoins.instance.GenerateCoinsInGame(10, rhit.collider.gameObject.transform.position, targetPosForCollectable.position);
                    }
                    else if (coinObj.transform.parent.transform.name.Equals("C3"))
                    {
                        GenerateCollectableCoins.instance.GenerateCoinsInGame(10, rhit.collider.gameObject.transform.position, targetPosForCollectable.position);
                    }
                    else if (coinObj.transform.parent.transform.name.Equals("C4"))
                    {
                        GenerateCollectableCoins.instance.GenerateCoinsInGame(10, rhit.collider.gameObject.transform.position, targetPosForCollectable.position);
                    }

                    // playing SFX
                    SoundManager.instance.PlaySFX(SoundState.SFX_COIN_PICK);

                    for (int i = 0; i < CustomerSpawnHandler.instance.placeDetails.Count; i++)
                    {
                        // The coin is matched to its seat by the parent transform.
                        if (CustomerSpawnHandler.instance.placeDetails[i].PlaceTransform == target)
                        {
                            GameManager.coinsCollected += coinValue.amount;
                            PlayerExperience.PX += coinValue.XP;
                            Global.totalXPEarned += coinValue.XP;
                            // Coins picked up in seat order 0, 1, 2, 3 raise coinIndex one step at
                            // a time, and any other order resets it to -1.
                            if (coinValue.placeID == coinIndex + 1)
                            {
                                coinIndex = coinValue.placeID;
                            }
                            else
                            {
                                coinIndex = -1;
                            }
                            if (coinIndex == 3)
                            {
                                Global.isCollectMoneyOf4PeopleFromLeftToRight = true;
                                MissionSystemManager.instance.CheckMissions();
                            }
                            //Calculate XP
                            PlayerExperience.CalculatePlayerExperience();
                            // This frees the seat for the next customer and marks the coin as
                            // collected so that customer's record is closed.
                            CustomerSpawnHandler.instance.placeDetails[i].IsBusy = false;
                            CustomerSpawnHandler.instance.placeDetails[i].PlaceTransform = target;
                            CustomerHandler.instance.customerDetails[CustomerSpawnHandler.instance.placeDetails[i].CustomerID].IsCoinCollected = true;
                            coinValue.amount = 0;
                            coinValue.placeID = -1;
                            coinObj.SetActive(false);
                            if (coinObj.transform.GetChild(0).gameObject.activeSelf)
                            {
                                coinObj.transform.GetChild(0).gameObject.SetActive(false);
                            }

                            // To reset customer index in placeDetails
                            CustomerSpawnHandler.instance.placeDetails[i].CustomerID = -1;
                            break;
                        }
                    }
                }
            }

            switch (inputType)
            {
                case InputType.SelectAndPut:
                    // Names containing "Plate" are the slab plates. "PlateChunk" is the stack that
                    // hands out new plates, and it is handled separately.
                    if (rhit.collider.gameObject.name.Contains("Plate") && !rhit.collider.gameObject.name.Contains("PlateChunk"))
                    {
                        if (selectedObject != null && !selectedObject.name.Contains("Item"))
                        {
                            PutSelectedToTarget(rhit.collider.transform.GetChild(0).GetComponent<ProductManager>());
                        }
                        else
                        {
                            // A plate can be picked up only if it holds something, either a
                            // recorded sprite name or a visible sprite.
                            if (!string.IsNullOrEmpty(rhit.collider.transform.GetChild(0).GetComponent<ProductManager>().spriteName) || rhit.collider.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite != null)
                            {
                                rhit.collider.transform.GetComponent<SpriteRenderer>().enabled = false;
                                SelectItemFromSlab(rhit.collider.transform.GetChild(0));
                            }
                        }
                    }
                    else if (rhit.collider.gameObject.name.Equals("PlateChunk_" + UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[3].upgradeLevel))
                    {
                        if (TutorialAllows(InGameBoardingIDs.TapHereOnPlate, InGameBoardingIDs.PlacePlateHere))
                        {
                            ApplianceUpgrade applianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[2];
                            int slabCapacity = applianceUpgrade.capacity[applianceUpgrade.upgradeLevel];
                            // A new plate goes to the first active, empty and unlocked slab.
                            for (int i = 0; i < slabCapacity; i++)
                            {
                                if (slab[i].gameObject.activeSelf)
                                {
                                    Transform t = slab[i].transform;
                                    bool isEmpty = t.GetComponent<PlateDetails>().isEmpty;
                                    bool isUnlocked = t.GetComponent<PlateDetails>().isUnlocked;
                                    if (isEmpty && isUnlocked)
                                    {
                                        t.GetComponent<PlateDetails>().isEmpty = false;
                                        t.Find("Item").gameObject.SetActive(true);
                                        t.Find("Item").GetComponent<SpriteRenderer>().enabled = true;
                                        t.Find("Item").GetComponent<SpriteRenderer>().sprite = rhit.collider.gameObject.GetComponent<SpriteRenderer>().sprite;
                                        t.Find("Item").GetComponent<ProductManager>().canPutIngredients = true;
                                        SoundManager.instance.PlaySFX(SoundState.SFX_PLATE_PUT_DOWN);
                                        KitchenShared.NextHint(InGameBoardingIDs.TapHereOnPlate, InGameBoardingIDs.TapHereToTakeOnePretzelBun);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else if (rhit.collider.gameObject.name.Equals("PretzelBun_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel))
                    {
                        // The pretzel bun: picked up as a copy of the bun on the tray, which stays.
                        if (selectedObject == null && TutorialAllows(InGameBoardingIDs.TapHereToTakeOnePretzelBun, InGameBoardingIDs.PlacePretzelBunHere))
                        {
                            SelectCopy(rhit.collider.gameObject);
                            KitchenShared.NextHint(InGameBoardingIDs.TapHereToTakeOnePretzelBun, InGameBoardingIDs.PlacePretzelBunHere);
                        }
                    }
                    else if (rhit.collider.gameObject.name.Equals("Ketchup_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[3].upgradeLevel))
                    {
                        if (selectedObject == null && TutorialAllows(InGameBoardingIDs.CustomerAlsoWantsKetchup, InGameBoardingIDs.PlaceKetchupHere))
                        {
                            SelectSauce(ketchupChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[3].upgradeLevel], ketchupShadow);
                            KitchenShared.NextHint(InGameBoardingIDs.CustomerAlsoWantsKetchup, InGameBoardingIDs.PlaceKetchupHere);
                        }
                    }
                    else if (rhit.collider.gameObject.name.Equals("Mustard_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[4].upgradeLevel))
                    {
                        if (selectedObject == null && !OnBoarding.instance.onBoardingPlaying)
                        {
                            SelectSauce(mustardChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[4].upgradeLevel], mustardsauceShadow);
                        }
                    }
                    else if (rhit.collider.gameObject.name.Equals("Curry_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[8].upgradeLevel))
                    {
                        if (selectedObject == null && !OnBoarding.instance.onBoardingPlaying)
                        {
                            SelectSauce(curryChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[8].upgradeLevel], currysauceShadow);
                        }
                    }
                    else if (rhit.collider.gameObject.name.Equals("Cheese_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[7].upgradeLevel))
                    {
                        // Cheese: picked up as a copy, the cheese on the board stays.
                        if (selectedObject == null && TutorialAllows(InGameBoardingIDs.GratedPotatoIsReadyNowWeCanPutCheese, InGameBoardingIDs.PlaceCheeseHere))
                        {
                            SelectCopy(rhit.collider.gameObject);
                            KitchenShared.NextHint(InGameBoardingIDs.GratedPotatoIsReadyNowWeCanPutCheese, InGameBoardingIDs.PlaceCheeseHere);
                        }
                    }
                    else if (rhit.collider.gameObject.name.Equals("Sauerkraut_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel))
                    {
                        // Sauerkraut: a spoonful (the chunk's second object) is picked up.
                        if (selectedObject == null && !OnBoarding.instance.onBoardingPlaying)
                        {
                            SelectCopy(sauerkrautChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel].obj[1]);
                        }
                    }
                    else if (IsCooked(rhit.collider.gameObject.name))
                    {
                        // To select a roasted (or burnt) sausage or rosti from its pan
                        if (selectedObject == null && TutorialAllows(InGameBoardingIDs.TakeSausageFromPan, InGameBoardingIDs.PlaceSausageHere, InGameBoardingIDs.PlacePlateHere))
                        {
                            mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                            moved = false;
                            // It is moved itself rather than copied. itemPos keeps the spot it came
                            // from so it can be sent back.
                            itemPos = rhit.collider.transform.position;
                            selectedObject = rhit.collider.gameObject;
                            scaleX = rhit.collider.transform.localScale.x;
                            scaleY = rhit.collider.transform.localScale.y;
                            selectedObject.transform.position = Camera.main.ScreenToWorldPoint(mousePositionPressed);
                            // isIngredientInHand tells the pan it was lifted.
                            rhit.collider.transform.parent.GetComponent<FryingPanDetails>().isIngredientInHand = true;
                            SoundManager.instance.PlaySFX(SoundState.SFX_PICK2);
                            KitchenShared.NextHint(InGameBoardingIDs.TakeSausageFromPan, InGameBoardingIDs.PlaceSausageHere);
                        }
                    }
                    else if (rhit.collider.gameObject.name.Equals("PotatoSkins"))
                    {
                        // A plate of the potato oven: a dipping sauce held goes on it, else the
                        // potato skins on it are picked up.
                        if (!OnBoarding.instance.onBoardingPlaying)
                        {
                            ProductManager pm = rhit.collider.GetComponent<ProductManager>();
                            if (selectedObject != null && IsDippingSauce(selectedObject) && pm.productID != -1)
                            {
                                PutSelectedToTarget(pm);
                            }
                            else if (selectedObject == null && pm.productID != -1)
                            {
                                SelectItemFromSlab(rhit.collider.transform);
                            }
                        }
                    }
                    else if (rhit.collider.gameObject.name.Contains("DustBin"))
                    {
                        if (!OnBoarding.instance.onBoardingPlaying)
                        {
                            HandleDustBin();
                        }
                    }
                    else if (rhit.collider.gameObject.name.Equals("Schorle_" + UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel))
                    {
                        if (selectedObject == null && !OnBoarding.instance.onBoardingPlaying)
                        {
                            SelectProduct(rhit.collider.gameObject, (int)FoodCategoryAndIDs.FoodIDs.Gespritzter, UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0]);
                            SoundManager.instance.PlaySFX(SoundState.SFX_MAIN_BEVERAGE_SELECT);
                        }
                    }
                    else if (rhit.collider.gameObject.name.Equals("Fondue_" + UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[1].upgradeLevel))
                    {
                        if (selectedObject == null && !OnBoarding.instance.onBoardingPlaying)
                        {
                            SelectProduct(rhit.collider.gameObject, (int)FoodCategoryAndIDs.FoodIDs.Cocktail, UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[1]);
                            SoundManager.instance.PlaySFX(SoundState.SFX_PICK3);
                        }
                    }
                    else if (rhit.collider.gameObject.name.Contains("Customer"))
                    {
                        // Tapping a customer while holding a product delivers it at once. If
                        // nothing matches, the source item and the copy are restored.
                        if (isItemSelected)
                        {
                            Transform t = rhit.collider.transform;
                            if (canMatchWithCustomers)
                            {
                                CheckProduct(t, itemSelected.transform);
                            }
                            canMatchWithCustomers = false;
                            if (!matched)
                            {
                                EnableItem();
                                if (selectedObject != null)
                                {
                                    selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                                    Destroy(selectedObject);
                                    scaleX = 0;
                                    scaleY = 0;
                                    doScale = true;
                                    selectedObject = null;
                                }
                            }
                            else
                            {
                                DeliveredItemPlaced();
                            }
                            matched = false;
                        }
                    }
                    else if (rhit.collider.gameObject.name.Equals("SpecialItem Parent"))
                    {
                        // The black forest cake tray: its pieces are the children of SpecialItem2.
                        if (!OnBoarding.instance.onBoardingPlaying && selectedObject == null && Global.AlpineBlackForestCakeUnlocked != 0 && Global.AlpineBlackForestCakeCount != 0)
                        {
                            // The next piece is taken from the end of the tray, at childCount minus
                            // the pieces left. With 6 children and 4 left, this is child 2.
                            int childIndex = rhit.collider.transform.childCount - Global.AlpineBlackForestCakeCount;
                            if (childIndex < 0)
                            {
                                childIndex = 0;
                            }
                            Transform t = rhit.collider.transform.GetChild(childIndex);
                            SelectProduct(t.gameObject, (int)FoodCategoryAndIDs.FoodIDs.BlackForestCake, UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2]);
                            selectedObject.name = "SpecialItem2";
                            SpecialItem2.instance.selectedPeace = t;
                            itemSelected.GetComponent<SpriteRenderer>().enabled = false;
                            SoundManager.instance.PlaySFX(SoundState.SFX_SELECT_APPETIZER);
                            // The shadow under the picked piece is hidden and the next piece's
                            // shadow is shown, unless this was the last slot.
                            SpecialItem2.instance.shadowObj[childIndex].gameObject.SetActive(false);
                            if (childIndex < SpecialItem2.instance.shadowObj.Length - 1)
                            {
                                SpecialItem2.instance.shadowObj[childIndex + 1].gameObject.SetActive(true);
                            }
                        }
                    }
                    else
                    {
                        if (selectedObject != null)
                        {
                            // A sausage or rosti from a pan is kept in hand when something unknown
                            // is tapped. Anything else held is dropped and its source shown again.
                            if (!IsCooked(selectedObject.name))
                            {
                                EnableItem();
                                canMatchWithCustomers = false;
                                selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                                Destroy(selectedObject);
                                scaleX = 0;
                                scaleY = 0;
                                doScale = true;
                                selectedObject = null;
                            }
                        }
                    }
                    break;
            }
        }

        if (selectedObject != null)
        {
            // The cake takes its delivery sprite from the product's upgrade level when picked up,
            // so the dragged copy looks like what will be served.
            if (selectedObject.name.Equals("SpecialItem2"))
            {
                selectedObject.GetComponent<SpriteRenderer>().sprite = blackForestDeliverySprite[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel];
            }
        }

        // The flag is put back to true so the next gesture starts from the no-delivery state.
        wrongDelivery = true;
        if (selectedObject != null)
        {
            // destinationPos is where TraverseBack will return the object if it is dropped
            // somewhere invalid.
            destinationPos = selectedObject.transform.position;
            if (selectedObject.GetComponent<SpriteRenderer>())
            {
                selectedObject.GetComponent<SpriteRenderer>().sortingOrder = 14;
            }
        }
    }

    /// <summary>
    /// While a tutorial plays, only what its current hint (one of steps) asks for may be done.
    /// </summary>
    static bool TutorialAllows(params InGameBoardingIDs[] steps)
    {
        return !OnBoarding.instance.onBoardingPlaying || System.Array.IndexOf(steps, OnBoarding.instance.currentBoardingID) >= 0;
    }

    /// <summary>
    /// The sausage maker makes raw sausages over its appliance's (1) preparation time; then as many
    /// as it holds wait by the pans, each tapped into a pan.
    /// </summary>
    IEnumerator MakeSausages()
    {
        ApplianceUpgrade applianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[1];
        sausageTimerCounter = applianceUpgrade.preprationTime[applianceUpgrade.upgradeLevel];
        while (sausageTimerCounter > 0)
        {
            yield return null;
            sausageTimerCounter -= Time.deltaTime;
        }
        sausageTimerCounter = 0;
        for (int i = 0; i < applianceUpgrade.capacity[applianceUpgrade.upgradeLevel]; i++)
        {
            sausageRaw[i].GetComponent<SpriteRenderer>().sprite = sausageRawSprite[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0].upgradeLevel];
            sausageRaw[i].SetActive(true);
        }
        SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_READY);
        KitchenShared.NextHint(InGameBoardingIDs.ItWillTakeAMoment, InGameBoardingIDs.SausageIsNowReadyTapToCook);
    }

    /// <summary>
    /// Puts one raw sausage or grated potato into the first empty, unlocked pan of pans, as many
    /// pans as the capacity of its pan appliance; false if none is free.
    /// </summary>
    bool PutInPan(Transform[] pans, int appliance, string dish, FryingPanIngredientsCombinations combination)
    {
        ApplianceUpgrade applianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[appliance];
        int capacity = applianceUpgrade.capacity[applianceUpgrade.upgradeLevel];
        for (int j = 0; j < capacity; j++)
        {
            if (pans[j].gameObject.activeSelf)
            {
                FryingPanDetails panDetails = pans[j].GetComponent<FryingPanDetails>();
                if (panDetails.IsEmpty && panDetails.IsUnlocked)
                {
                    // Clearing wrongDelivery keeps the fallback sounds from playing over the
                    // pickup sound.
                    wrongDelivery = false;
                    SoundManager.instance.PlaySFX(SoundState.SFX_PICK2);
                    panDetails.enabled = true;
                    panDetails.startNow();
                    pans[j].GetChild(0).gameObject.SetActive(true);
                    pans[j].GetChild(0).gameObject.name = dish;
                    // Sprite 0 of the combination of the ingredient's level is the raw one.
                    pans[j].GetChild(0).GetComponent<SpriteRenderer>().sprite = combination.sprite[0];
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// A roasted (or burnt) sausage or rosti in its pan.
    /// </summary>
    static bool IsCooked(string name)
    {
        return name.Equals("SausageCooked") || name.Equals("RostiCooked") || name.Equals("Sausage_Burnt") || name.Equals("Rosti_Burnt");
    }

    /// <summary>
    /// The cheese put on a rosti in its pan (the dish's child "Cheese") comes off with it: true if
    /// there was some.
    /// </summary>
    static bool TakeCheeseOff(GameObject dish)
    {
        Transform cheese = dish.transform.Find("Cheese");
        bool hadCheese = cheese != null && cheese.gameObject.activeSelf;
        if (hadCheese)
        {
            cheese.gameObject.SetActive(false);
        }
        return hadCheese;
    }

    /// <summary>
    /// Ketchup, mustard and curry sauce: the sauces the potato skins are dipped in.
    /// </summary>
    static bool IsDippingSauce(GameObject held)
    {
        IngredientDetails details = held.GetComponent<IngredientDetails>();
        return details != null && (details.ID == 91 || details.ID == 92 || details.ID == 96);
    }

    /// <summary>
    /// An ingredient picked up as a copy of source, which stays where it is.
    /// </summary>
    void SelectCopy(GameObject source)
    {
        mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
        moved = false;
        selectedObject = Instantiate(source, source.transform.position, Quaternion.identity);
        scaleX = selectedObject.transform.localScale.x;
        scaleY = selectedObject.transform.localScale.y;
        selectedObject.transform.position = Camera.main.ScreenToWorldPoint(mousePositionPressed);
        SoundManager.instance.PlaySFX(SoundState.SFX_PICK2);
    }

    /// <summary>
    /// A sauce bottle picked up: the bottle poured (the chunk's second object) is copied and tilted,
    /// the bottle on the tray and its shadow hide until AlpineKitchenManagerUpdate shows them again
    /// once it is let go.
    /// </summary>
    void SelectSauce(IngredientChunk chunk, GameObject shadow)
    {
        mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
        moved = false;
        selectedObject = Instantiate(chunk.obj[1], chunk.obj[1].transform.position, Quaternion.identity);
        selectedObject.transform.localEulerAngles = new Vector3(0, 0, -150);
        scaleX = selectedObject.transform.localScale.x;
        scaleY = selectedObject.transform.localScale.y;
        shadow.SetActive(false);
        chunk.obj[0].GetComponent<SpriteRenderer>().enabled = false;
        SoundManager.instance.PlaySFX(SoundState.SFX_PICK2);
    }

    /// <summary>
    /// The schorle, the fondue or a piece of cake handed over: a copy is dragged, the source (which
    /// CheckProduct takes as the product) gets the product's id and its price at its upgrade level.
    /// </summary>
    void SelectProduct(GameObject source, int productID, ProductUpgrade productUpgrade)
    {
        source.GetComponent<ProductDetails>().ID = productID;
        source.GetComponent<ProductDetails>().price = productUpgrade.price[productUpgrade.upgradeLevel];
        mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
        moved = false;
        selectedObject = Instantiate(source, source.transform.position, Quaternion.identity);
        scaleX = selectedObject.transform.localScale.x;
        scaleY = selectedObject.transform.localScale.y;
        selectedObject.transform.position = Camera.main.ScreenToWorldPoint(mousePositionPressed);
        isItemSelected = true;
        itemSelected = source;
        canMatchWithCustomers = true;
    }

    /*
     * Function for Mouse Drag
     */
    public void OnMouseDragCustom()
    {
        if (resultScreen.activeSelf || !GameManager.canGoInside)
            return;
        switch (inputType)
        {
            case InputType.SelectAndPut:
                if (selectedObject != null)
                {
                    mousePositionMoved1 = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                    // offsetY raises the object above the finger so it stays in view.
                    mousePositionMoved = new Vector3(Input.mousePosition.x, Input.mousePosition.y + offsetY, scaleOffset);
                    // The object follows the pointer only after the pointer has left the press
                    // point.
                    if (mousePositionMoved1 != mousePositionPressed)
                    {
                        moved = true;
                        shouldPlaySFX = true;
                        Vector3 pos = Camera.main.ScreenToWorldPoint(mousePositionMoved);
                        selectedObject.transform.position = new Vector3(pos.x, pos.y, pos.z);
                        if (selectedObject.GetComponent<SpriteRenderer>())
                        {
                            // A held plate or product is drawn above the ingredients.
                            selectedObject.GetComponent<SpriteRenderer>().sortingOrder = isItemSelected ? 18 : 14;
                        }
                    }

                    // Reset the original scale of customer
                    ResetCustomerOrderScale();

                    // The dustbin shows its open lid only while a forward ray from the dragged
                    // object hits its collider.
                    RaycastHit hit2;
                    if (Physics.Raycast(selectedObject.transform.position, Vector3.forward, out hit2))
                    {
                        if (hit2.collider.name.Equals("DustBin"))
                        {
                            dustbin.transform.Find("open").gameObject.SetActive(true);
                            dustbin.transform.Find("close").gameObject.SetActive(false);
                        }
                        else
                        {
                            dustbin.transform.Find("open").gameObject.SetActive(false);
                            dustbin.transform.Find("close").gameObject.SetActive(true);
                        }
                    }

                    // An ingredient over a plate that does not hold it yet enlarges that plate by
                    // 0.05 above its resting scale to show it will accept the drop.
                    if (selectedObject.GetComponent<IngredientDetails>())
                    {
                        RaycastHit hit;
                        if (Physics.Raycast(selectedObject.transform.position, Vector3.forward, out hit))
                        {
                            if (hit.collider.gameObject.name.Contains("Plate") && !hit.collider.gameObject.name.Contains("PlateChunk") && hit.collider.GetComponent<PlateDetails>())
                            {
                                ResetPlateScale();
                                if (!hit.collider.transform.GetChild(0).GetComponent<ProductManager>().ingredientIDs.Contains(selectedObject.GetComponent<IngredientDetails>().ID))
                                {
                                    hit.collider.gameObject.transform.localScale = new Vector3(platesOrignalScale + 0.05f, platesOrignalScale + 0.05f, hit.collider.gameObject.transform.localScale.z);
                                }
                                scaledPlatformPlate = hit.collider.gameObject.transform;
                            }
                            else
                            {
                                ResetPlateScale();
                            }
                        }
                    }

                    /*
                     *	For scaling customer
                     */
                    RaycastHit hit3;
                    if (Physics.Raycast(selectedObject.transform.position, Vector3.forward, out hit3))
                    {
                        if (hit3.collider.gameObject.name.Contains("Customer"))
                        {
                            // Every customer is put back to its original scale before one is
                            // enlarged, so at most one customer is highlighted at a time.
                            ResetCustomerOrderScale();
                            for (int i = 0; i < scaleCustomers.Length; i++)
                            {
                                scaleCustomers[i].customerobj.localScale = new Vector3(scaleCustomers[i].originalScaleX, scaleCustomers[i].originalScaleY, 1f);
                            }
                            scaledObj = CheckProductDelivery(hit3.collider.gameObject.transform, selectedObject.transform);
                            if (scaledObj != null && scaledObj.isScaleCustomer)
                            {
                                for (int i = 0; i < scaleCustomers.Length; i++)
                                {
                                    if (scaleCustomers[i].customerobj == hit3.collider.transform)
                                    {
                                        scaleCustomers[i].customerobj.localScale = new Vector3(scaleCustomers[i].originalScaleX + 0.035f, scaleCustomers[i].originalScaleY + 0.035f, 1);
                                        customerScaledObj = scaleCustomers[i].customerobj;
                                    }
                                }
                            }
                        }
                        else if (scaledObj != null)
                        {
                            if (scaledObj.objTransform != null)
                            {
                                scaledObj.objTransform.transform.localScale = new Vector3(scaledObj.originalScale, scaledObj.originalScale, scaledObj.objTransform.transform.localScale.z);
                                ResetCustomerOrderScale();
                                if (customerScaledObj != null)
                                {
                                    for (int i = 0; i < scaleCustomers.Length; i++)
                                    {
                                        scaleCustomers[i].customerobj.localScale = new Vector3(scaleCustomers[i].originalScaleX, scaleCustomers[i].originalScaleY, 1);
                                        customerScaledObj = null;
                                    }
                                }
                                scaledObj = null;
                            }
                        }
                    }
                }
                break;
        }
    }

    /*
     * Function for mouse up
     */
    public void OnMouseUpCustom()
    {
        dustbin.transform.Find("open").gameObject.SetActive(false);
        dustbin.transform.Find("close").gameObject.SetActive(true);
        Global.isTapped = false;
        switch (inputType)
        {
            case InputType.SelectAndPut:
                // moved is set only by a drag that left the press point, so a tap with no movement
                // goes to the else branch and never drops anything.
                if (moved)
                {
                    // The ray starts at z of -5 and reaches 5 units forward, under the dragged
                    // object.
                    Vector3 origin = new Vector3(selectedObject.transform.position.x, selectedObject.transform.position.y, -5.0f);
                    if (Physics.Raycast(origin, Vector3.forward, out hit1, 5.0f))
                    {
                        if (!hit1.collider.gameObject.name.Equals("Refill_Popup") && InGameState.instance.refillPopup.activeSelf)
                        {
                            InGameState.instance.DisableRefillPopupNotPurchased();
                        }
                        OpenRefillPopup(hit1.collider.gameObject);

                        if (hit1.collider.gameObject.name.Contains("Plate") && !hit1.collider.gameObject.name.Contains("PlateChunk"))
                        {
                            if (selectedObject != null)
                            {
                                ProductManager pm = hit1.collider.gameObject.transform.GetChild(0).GetComponent<ProductManager>();
                                if (!isItemSelected && !selectedObject.name.Contains("_Burnt")
                                    && selectedObject.GetComponent<IngredientDetails>() != null
                                    && !pm.ingredientIDs.Contains(selectedObject.GetComponent<IngredientDetails>().ID)
                                    && pm.canPutIngredients == true)
                                {
                                    PutSelectedToTarget(pm);
                                    if (selectedObject != null)
                                    {
                                        // The plate did not take it.
                                        shouldMove = true;
                                    }
                                }
                                else
                                {
                                    shouldMove = true;
                                }
                            }
                        }
                        else if (hit1.collider.gameObject.name.Equals("PotatoSkins"))
                        {
                            // A dipping sauce dropped on the potato skins of a potato oven plate.
                            ProductManager pm = hit1.collider.GetComponent<ProductManager>();
                            if (selectedObject != null && IsDippingSauce(selectedObject) && pm.productID != -1
                                && !pm.ingredientIDs.Contains(selectedObject.GetComponent<IngredientDetails>().ID))
                            {
                                PutSelectedToTarget(pm);
                            }
                            if (selectedObject != null)
                            {
                                shouldMove = true;
                            }
                        }
                        else if (hit1.collider.gameObject.name.Equals("RostiCooked"))
                        {
                            // Cheese dropped on a fried rosti melts on it in its pan, and goes on the
                            // plate with it.
                            Transform cheese = hit1.collider.transform.Find("Cheese");
                            if (selectedObject.GetComponent<IngredientDetails>() != null && selectedObject.GetComponent<IngredientDetails>().ID == 95 && cheese != null && !cheese.gameObject.activeSelf)
                            {
                                cheese.gameObject.SetActive(true);
                                DestroySelected();
                                SoundManager.instance.PlaySFX(SoundState.SFX_ON_PLATE);
                                KitchenShared.NextHint(InGameBoardingIDs.PlaceCheeseHere, InGameBoardingIDs.PlacePlateHere);
                            }
                            else
                            {
                                checkWithPlate = false;
                                resetSelected();
                            }
                        }
                        else if (hit1.collider.gameObject.name.Contains("Customer"))
                        {
                            Transform t = hit1.collider.transform;
                            MoveCustomer mc = t.GetComponent<MoveCustomer>();
                            if (!mc.isComing && !mc.isGoing && canMatchWithCustomers)
                            {
                                if (selectedObject.GetComponent<ProductManager>() != null || selectedObject.GetComponent<ProductDetails>() != null)
                                {
                                    CheckProduct(t, itemSelected.transform);
                                }
                            }
                            canMatchWithCustomers = false;
                            if (!matched)
                            {
                                if (selectedObject != null)
                                {
                                    checkWithPlate = false;
                                    resetSelected();
                                }
                            }
                            else
                            {
                                DeliveredItemPlaced();
                                ResetCustomerOrderScale();
                            }
                            matched = false;
                        }
                        else if (hit1.collider.gameObject.name.Contains("DustBin"))
                        {
                            HandleDustBin();
                        }
                        else if (selectedObject != null)
                        {
                            checkWithPlate = false;
                            resetSelected();
                        }
                    }
                    else if (selectedObject != null)
                    {
                        checkWithPlate = false;
                        resetSelected();
                    }
                }
                else
                {
                    EnableItem();
                    Ray ray2 = Camera.main.ScreenPointToRay(Input.mousePosition);
                    RaycastHit hit2;
                    if (Physics.Raycast(ray2, out hit2))
                    {
                        if (!hit2.collider.gameObject.name.Equals("Refill_Popup") && InGameState.instance.refillPopup.activeSelf)
                        {
                            InGameState.instance.DisableRefillPopupNotPurchased();
                        }
                        OpenRefillPopup(hit2.collider.gameObject);
                    }

                    if (selectedObject != null)
                    {
                        checkWithPlate = false;
                        resetSelected();
                    }
                }
                break;
        }
        moved = false;
        matched = false;
        isRefillButtonPressed = false;

        // When no black forest cake is left, the refill button is shown and the first tray shadow is hidden.
        if (Global.AlpineBlackForestCakeUnlocked != 0 && Global.AlpineBlackForestCakeCount <= 0)
        {
            if (!refillSpecialItem.activeSelf)
            {
                refillSpecialItem.SetActive(true);
                InGameState.instance.ComputeSize();
            }
            SpecialItem2.instance.shadowObj[0].SetActive(false);
        }

        ResetPlateScale();

        // This achievement check runs on every release, because a drag release is the only regular
        // point where this controller checks play time.
        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.playFor1HourStraight);

        // TraverseBack slides the object back and then calls OnMouseUpCustom1. Starting it here,
        // instead of restoring at once, is what gives the return animation.
        if (shouldMove)
        {
            shouldMove = false;
            StartCoroutine(TraverseBack());
        }
    }

    /// <summary>
    /// This is the second half of a release, reached after TraverseBack: the held item has slid
    /// back to where it was taken. The source is shown again and the copy thrown away, or the
    /// sausage or rosti put back in its pan.
    /// </summary>
    public void OnMouseUpCustom1()
    {
        // Clearing doScale here stops AlpineKitchenManagerUpdate from taking the returned object
        // for a new selection.
        doScale = false;

        if (selectedObject != null)
        {
            /*
             *	Reset the plate scale
             */
            ResetPlateScale();

            /*
             * To reset the scale of normal objects
             */
            if (scaledObj != null)
            {
                if (scaledObj.objTransform != null)
                {
                    scaledObj.objTransform.transform.localScale = new Vector3(scaledObj.originalScale, scaledObj.originalScale, scaledObj.objTransform.transform.localScale.z);
                    scaledObj = null;
                }
            }

            // The held object is sorted before it is returned, so the sound choice below knows
            // whether a plate, a product or an ingredient came back.
            bool isPlate = selectedObject.GetComponent<ProductManager>();
            bool isProduct = selectedObject.GetComponent<ProductDetails>();
            bool isIngredient = selectedObject.GetComponent<IngredientDetails>();

            EnableItem();
            canMatchWithCustomers = false;
            if (selectedObject != null)
            {
                resetSelected1();
            }

            moved = false;
            matched = false;

            // Fallback sounds play only when nothing counted as a delivery, because a delivery
            // clears wrongDelivery.
            if (wrongDelivery)
            {
                if (isPlate && playPlatePutDownSound)
                {
                    SoundManager.instance.PlaySFX(SoundState.SFX_PLATE_PUT_DOWN);
                }
                if (isProduct)
                {
                    SoundManager.instance.PlaySFX(SoundState.SFX_GLASS_RETURN);
                }
                if (isIngredient && shouldPlaySFX)
                {
                    SoundManager.instance.PlaySFX(SoundState.SFX_PICK1);
                }
            }
            // These flags apply to a single gesture and are cleared so the next press starts
            // fresh.
            shouldPlaySFX = false;
            wrongDelivery = true;
            playPlatePutDownSound = false;
        }
    }

    /// <summary>
    /// Opens the black forest cake refill popup when the press and the release were both on the
    /// refill button.
    /// </summary>
    void OpenRefillPopup(GameObject released)
    {
        if (isRefillButtonPressed && released == refillSpecialItem)
        {
            InGameState.instance.refillPopup.SetActive(true);
            InGameState.instance.refillPopup.transform.localPosition = InGameState.instance.refillPopupPos.localPosition;
            InGameState.instance.refillButton.SetActive(true);
            InGameState.instance.refillButtonGemCostText.text = UpgradeManager.refillCostBlackForestCake[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel].ToString();
            refillSpecialItem.SetActive(false);
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        }
    }

    /*
     * Function to enable the item
     */
    public void EnableItem()
    {
        // Puts the hidden source item back: plate or cake shadow. It then clears the selection.
        if (itemSelected != null)
        {
            if (itemSelected.transform.name.Equals("Item"))
            {
                itemSelected.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
            }
            if (SpecialItem2.instance.selectedPeace == itemSelected.transform)
            {
                // The cake shadow index is total pieces minus pieces left, clamped at 0.
                int childIndex = SpecialItem2.instance.transform.childCount - Global.AlpineBlackForestCakeCount;
                if (childIndex < 0)
                {
                    childIndex = 0;
                }
                SpecialItem2.instance.shadowObj[childIndex].gameObject.SetActive(true);
                if (childIndex < SpecialItem2.instance.shadowObj.Length - 1)
                {
                    SpecialItem2.instance.shadowObj[childIndex + 1].gameObject.SetActive(false);
                }
                SpecialItem2.instance.selectedPeace = null;
                SoundManager.instance.PlaySFX(SoundState.SFX_PICK1);
            }

            itemSelected.SetActive(true);
            itemSelected.GetComponent<SpriteRenderer>().enabled = true;
            itemSelected = null;
        }
        isItemSelected = false;
    }

    /// <summary>
    /// After a delivery CheckProduct has put back what stays (the schorle, the fondue, the cake
    /// tray): the slab under a delivered plate is empty again, a potato oven plate served makes the
    /// oven ready for the next batch, and the selection is cleared.
    /// </summary>
    void DeliveredItemPlaced()
    {
        if (itemSelected != null && itemSelected.transform.name.Equals("Item"))
        {
            itemSelected.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
            itemSelected.GetComponent<SpriteRenderer>().sprite = null;
        }
        if (itemSelected != null && itemSelected.transform.name.Equals("PotatoSkins"))
        {
            PotatoOven.instance.ResetpotatoOven();
        }
        itemSelected = null;
        isItemSelected = false;
    }

    /*
     *	Select Item From Slab Functionality
     */
    void SelectItemFromSlab(Transform itemSelected)
    {
        // To handle select over select
        if (selectedObject == null)
        {
            // The plate is copied for dragging and the original is hidden. The saved scale is the
            // original's, so the copy gets the slab scale back when it is restored.
            mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
            moved = false;
            selectedObject = Instantiate(itemSelected.gameObject);
            selectedObject.transform.position = itemSelected.position;
            scaleX = itemSelected.localScale.x;
            scaleY = itemSelected.localScale.y;
            this.itemSelected = itemSelected.gameObject;
            this.itemSelected.transform.position = itemSelected.position;
            this.itemSelected.SetActive(false);
            isItemSelected = true;
            canMatchWithCustomers = true;
            if (selectedObject.GetComponent<SpriteRenderer>().sprite != null)
            {
                // The put-down sound on release is allowed only for plates that had a sprite when
                // picked up.
                playPlatePutDownSound = true;
                SoundManager.instance.PlaySFX(SoundState.SFX_PLATE_PICK_UP);
                // A held plate is drawn at sorting order 18, with its active food at 19 so it
                // stays on top of it.
                selectedObject.GetComponent<SpriteRenderer>().sortingOrder = 18;
                for (int i = 0; i < selectedObject.transform.childCount; i++)
                {
                    if (selectedObject.transform.GetChild(i).gameObject.activeSelf && selectedObject.transform.GetChild(i).GetComponent<SpriteRenderer>())
                    {
                        selectedObject.transform.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = 19;
                    }
                }
            }
        }
    }

    /*
     * Function To Put Item into Target
     */
    void PutSelectedToTarget(ProductManager pm)
    {
        ProductManager.added = false;

        // The ingredient is added to the plate's product state first, before the dragged copy is
        // destroyed.
        if (selectedObject.GetComponent<IngredientDetails>() && !selectedObject.name.Contains("_Burnt"))
        {
            pm.SetPlateItemsForAlpine(selectedObject.GetComponent<IngredientDetails>().ID);
        }

        if (ProductManager.added)
        {
            int ingredientID = selectedObject.GetComponent<IngredientDetails>().ID;
            if (IsCooked(selectedObject.name))
            {
                // A rosti takes the cheese put on it in its pan along to the plate.
                if (TakeCheeseOff(selectedObject))
                {
                    pm.SetPlateItemsForAlpine(95);
                }
                // Taken from a pan, the pan is free again.
                selectedObject.transform.parent.GetComponent<FryingPanDetails>().ResetAfterPuttingInRightPlace();
                selectedObject.transform.position = itemPos;
                selectedObject.GetComponent<SpriteRenderer>().sprite = null;
                selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                scaleX = 0;
                scaleY = 0;
                doScale = true;
                selectedObject = null;
                /* Play SFX */
                SoundManager.instance.PlaySFX(SoundState.SFX_ON_PLATE);
            }
            else
            {
                DestroySelected();
            }

            // The bratwurst tutorial moves on as the bun, the sausage and the ketchup go on the
            // plate, the rosti tutorial as the rosti does.
            switch (ingredientID)
            {
                case 94:
                    KitchenShared.NextHint(InGameBoardingIDs.PlacePlateHere, InGameBoardingIDs.RostiIsReadyToServe);
                    break;
                case 89:
                    KitchenShared.NextHint(InGameBoardingIDs.PlacePretzelBunHere, InGameBoardingIDs.TakeSausageFromPan);
                    break;
                case 88:
                    KitchenShared.NextHint(InGameBoardingIDs.PlaceSausageHere, InGameBoardingIDs.CustomerAlsoWantsKetchup);
                    break;
                case 91:
                    KitchenShared.NextHint(InGameBoardingIDs.PlaceKetchupHere, InGameBoardingIDs.BratwurstIsReadyToServe);
                    break;
            }
        }

        pm.matched = false;
        // Clearing the shared added flag and checkWithPlate stops resetSelected from treating a
        // later release as a plate drop.
        ProductManager.added = false;
        checkWithPlate = false;
    }

    /*
     * Function to do all resetting code...
     */
    void resetSelected()
    {
        // A sausage or rosti from a pan never gets destroyed on release. It is always marked to
        // slide back through TraverseBack.
        if (IsCooked(selectedObject.name))
        {
            shouldMove = true;
        }
        else
        {
            // Other items are destroyed only if a plate just accepted them. Otherwise they slide
            // back.
            if (ProductManager.added && checkWithPlate)
            {
                ProductManager.added = false;
                checkWithPlate = false;
                DestroySelected();
            }
            else
            {
                shouldMove = true;
            }
            ResetPlateScale();
        }
    }

    void resetSelected1()
    {
        // A sausage or rosti dropped in the wrong place goes back to its pan, where it keeps
        // cooking.
        if (IsCooked(selectedObject.name))
        {
            selectedObject.transform.parent.GetComponent<FryingPanDetails>().ResetAfterPuttingInWrongPlace();
            SoundManager.instance.PlaySFX(SoundState.SFX_PICK1);
            selectedObject.transform.position = itemPos;
            selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
            scaleX = 0;
            scaleY = 0;
            selectedObject = null;
            doScale = true;
        }
        else
        {
            DestroySelected();
        }
    }

    /// <summary>
    /// The plate enlarged under a dragged ingredient goes back to its resting scale.
    /// </summary>
    void ResetPlateScale()
    {
        if (scaledPlatformPlate != null)
        {
            scaledPlatformPlate.localScale = new Vector3(platesOrignalScale, platesOrignalScale, scaledPlatformPlate.localScale.z);
            scaledPlatformPlate = null;
        }
    }

    /*
     * Function to Destroy the selected Gameobject
     */
    public void DestroySelected()
    {
        KitchenShared.DestroySelected(ref selectedObject, ref scaleX, ref scaleY, ref doScale, slab, platesOrignalScale);
    }

    /// <summary>
    /// This gives the hover feedback for a drag over a customer. It enlarges the matching order
    /// bubble and reports which transform to shrink back later.
    /// </summary>
    ScaledDeliveryItems CheckProductDelivery(Transform customer, Transform item)
    {
        ScaledDeliveryItems scaledObject = new ScaledDeliveryItems();

        // When the customer has no order bubbles, the returned object has a null objTransform and
        // isScaleCustomer is false, so callers leave the customer unscaled.
        if (customer.childCount > CustomerHandler.customerDefaultChildCount)
        {
            for (int i = customer.childCount - 1; i > CustomerHandler.customerDefaultChildCount - 1; i--)
            {
                if (customer.GetChild(i).gameObject.activeSelf)
                {
                    int itemID = customer.GetChild(i).GetComponent<ProductDetails>().ID;
                    // deliveryItemOrignalScale is ordered: 0 plates, 1 schorle, 2 fondue, 3 black
                    // forest cake.
                    int scaleIndex = -1;
                    if (item.GetComponent<ProductManager>())
                    {
                        if (item.GetComponent<ProductManager>().productID == itemID)
                        {
                            scaleIndex = 0;
                        }
                    }
                    else if (item.GetComponent<ProductDetails>() && item.GetComponent<ProductDetails>().ID == itemID)
                    {
                        switch (itemID)
                        {
                            case (int)FoodCategoryAndIDs.FoodIDs.Gespritzter:
                                scaleIndex = 1;
                                break;
                            case (int)FoodCategoryAndIDs.FoodIDs.Cocktail:
                                scaleIndex = 2;
                                break;
                            case (int)FoodCategoryAndIDs.FoodIDs.BlackForestCake:
                                scaleIndex = 3;
                                break;
                        }
                    }
                    if (scaleIndex != -1)
                    {
                        // The hovered bubble is enlarged by scaleOnDrag each frame, capped at its
                        // base scale plus maxScaledSizeOfDeliveryItem.
                        float x = Mathf.Clamp(customer.GetChild(i).transform.localScale.x * scaleOnDrag, deliveryItemOrignalScale[scaleIndex], deliveryItemOrignalScale[scaleIndex] + maxScaledSizeOfDeliveryItem);
                        float y = Mathf.Clamp(customer.GetChild(i).transform.localScale.y * scaleOnDrag, deliveryItemOrignalScale[scaleIndex], deliveryItemOrignalScale[scaleIndex] + maxScaledSizeOfDeliveryItem);
                        customer.GetChild(i).transform.localScale = new Vector3(x, y, customer.GetChild(i).transform.localScale.z);
                        scaledObject.objTransform = customer.GetChild(i).transform;
                        scaledObject.originalScale = deliveryItemOrignalScale[scaleIndex];
                        scaledObject.isScaleCustomer = true;
                    }
                }
            }
        }
        return scaledObject;
    }

    /*
     *	 Function to handle dustbin and discard the selected item
     */
    public void HandleDustBin()
    {
        // Dumping clears wrongDelivery first so the fallback release sounds do not play over the
        // dump sound.
        if (selectedObject != null)
        {
            wrongDelivery = false;
            SoundManager.instance.PlaySFX(SoundState.SFX_DUST_BIN_DUMP);
            int coinsLost = 0;
            if (selectedObject.GetComponent<IngredientDetails>())
            {
                // An ingredient costs its price at its upgrade level.
                int ingredientID = selectedObject.GetComponent<IngredientDetails>().ID;
                foreach (IngredientUpgrade ingredientUpgrades in UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade)
                {
                    if (ingredientUpgrades.ingredientID == ingredientID)
                    {
                        coinsLost = ingredientUpgrades.price[ingredientUpgrades.upgradeLevel];
                    }
                }
                if (IsCooked(selectedObject.name))
                {
                    // Its pan is free again, a rosti's cheese gone with it.
                    TakeCheeseOff(selectedObject);
                    selectedObject.transform.parent.GetComponent<FryingPanDetails>().ResetAfterPuttingInRightPlace();
                    selectedObject.transform.position = itemPos;
                    selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                    scaleX = 0;
                    scaleY = 0;
                    doScale = true;
                    selectedObject = null;
                }
                else
                {
                    DestroySelected();
                }
            }
            else if (selectedObject.name.Contains("SpecialItem2"))
            {
                coinsLost = selectedObject.GetComponent<ProductDetails>().price;
                itemSelected.SetActive(false);
                itemSelected.transform.parent.GetComponent<SpecialItem2>().ResetAfterRightDelivery();
                itemSelected.GetComponent<SpriteRenderer>().enabled = true;
                itemSelected = null;
                isItemSelected = false;
                DestroySelected();
                canMatchWithCustomers = false;
            }
            else if (selectedObject.GetComponent<ProductDetails>())
            {
                // The schorle or the fondue: only the copy goes, the source stays.
                coinsLost = selectedObject.GetComponent<ProductDetails>().price;
                itemSelected = null;
                isItemSelected = false;
                DestroySelected();
                canMatchWithCustomers = false;
            }
            else if (selectedObject.GetComponent<ProductManager>() && itemSelected != null)
            {
                // A plate is emptied and goes. Its dish costs what it would have sold for.
                coinsLost = itemSelected.GetComponent<ProductManager>().productPrice;
                for (int k = 0; k < itemSelected.transform.childCount; k++)
                {
                    itemSelected.transform.GetChild(k).gameObject.SetActive(false);
                }
                itemSelected.transform.parent.GetComponent<PlateDetails>().ResetPlate();
                itemSelected.GetComponent<ProductManager>().Reset();
                itemSelected.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                itemSelected.GetComponent<SpriteRenderer>().sprite = null;
                itemSelected.SetActive(true);
                if (itemSelected.transform.name.Equals("PotatoSkins"))
                {
                    PotatoOven.instance.ResetpotatoOven();
                }
                itemSelected = null;
                isItemSelected = false;
                DestroySelected();
            }

            // Dumping with no coins collected sets the flag for the zero-coins discard achievement.
            // The amount is shown with a minus sign and stored in GameManager.coinsLost.
            if (GameManager.coinsCollected <= 0)
            {
                Global.isDishDumpInDustbinWhileEarningZero = true;
                GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.discardAnyDishWhileYouHave0CoinsInALevel);
            }
            Global.discardDishesIntoDustbinInALevel++;
            scoreDeduction.text = "-" + coinsLost;
            scoreDeductionAnimator.SetTrigger("DeductTrigger");
            GameManager.coinsLost = coinsLost;
        }
        // The discard achievements are checked after every dustbin tap, even when nothing was held.
        CustomAchievementsManager.instance.CheckAchievements(CustomAchievementsIDs.discard10DishesIntoTheRecycleBinInOneLevel);
        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.discard10DishesIntoTheRecycleBinInOneLevel);
    }

    IEnumerator TraverseBack()
    {
        if (selectedObject != null)
        {
            // The object moves at Global.traverseBackSpeed units per second and stops within 0.05
            // of destinationPos. Only x and y are compared. The player may take it on the way (and
            // serve it), which ends the slide.
            while (selectedObject != null && Vector2.Distance((Vector2)selectedObject.transform.position, destinationPos) > 0.05f)
            {
                selectedObject.transform.position = Vector2.MoveTowards(selectedObject.transform.position, destinationPos, Time.deltaTime * Global.traverseBackSpeed);
                yield return new WaitForEndOfFrame();
            }
            // The release steps wait until the object has arrived, so sources are shown again only
            // after the slide ends.
            OnMouseUpCustom1();
        }
    }
}
